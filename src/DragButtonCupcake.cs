using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// The lollipop (cupcake) boost button of the gameplay screen (CupCake.cs is its older form): a tap gives one to
// the customer with the most _timeLeft (PlayerController.cupcakeEat). With none left it opens the buy popup
// (BuyBoostCake).
// It shows from level 8, whose tutorial (TutorialUseCake) brings it in.
public class DragButtonCupcake : MonoBehaviour, IPointerDownHandler
{
    public static DragButtonCupcake instance;

    public Text textNumber;
    public BuyBoostCake buyBoostCake;

    private void OnEnable()
    {
        instance = this;
        UpdateStateCupcake();
    }

    private void Start()
    {
        // Below level 8 the button stays hidden until the TutorialUseCake key exists.
        if (GameSetting.Num_Levels < 8 && !PlayerPrefs.HasKey("TutorialUseCake"))
        {
            gameObject.SetActive(false);
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (GameConstan.GetNumberCupcake() <= 0)
        {
            buyBoostCake.gameObject.SetActive(true);
            return;
        }
        PlayerController[] playerList = GameManage.instance.GetComponentsInChildren<PlayerController>();
        int playerIndex = 0;
        // Starting the maximum at 0 means customers with no time left are never picked. If nobody
        // has time left, nothing is spent. On a tie the earliest customer wins.
        float maxTimeLeft = 0;
        for (int i = 0; i < playerList.Length; i++)
        {
            if (playerList[i]._timeLeft > maxTimeLeft)
            {
                maxTimeLeft = playerList[i]._timeLeft;
                playerIndex = i;
            }
        }
        if (maxTimeLeft > 0f)
        {
            playerList[playerIndex]._timeLeft = 0;
            if (GameSetting.LevelHeart())
            {
                playerList[playerIndex].isHeart = true;
            }
            // The lollipop starts at the tap point and flies to the chosen customer.
            Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            GameObject food_cupcake = Instantiate(UIGamePlay.instance.food_cupcake, new Vector3(pos.x, pos.y, 0), Quaternion.identity);
            food_cupcake.transform.SetParent(this.transform);
            food_cupcake.GetComponent<MoveFoodCupCake>()._target = playerList[playerIndex].transform;

            playerList[playerIndex].cupcakeEat();
            GameConstan.AddNumberCupcake(-1);
            DailyTaskControl.DailyGoalUseLollipop();
            UpdateStateCupcake();
        }
    }

    public void UpdateStateCupcake()
    {
        textNumber.text = GameConstan.GetNumberCupcake().ToString();
    }
}
