/*
 * Shows the stored cupcake count and, on a click, feeds one cupcake to the PlayerController child
 * of GameManage with the most _timeLeft. The count is a static shared by all instances, loaded in
 * Start with a default of 5 and saved to PlayerPrefs after each use.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CupCake : MonoBehaviour, IPointerClickHandler
{
    public Text textNumber;

    public static int numberCupCake;

    // Use this for initialization
    void Start()
    {
        numberCupCake = PlayerPrefsX.GetInt("numberCupCake", 5);

        textNumber.text = numberCupCake.ToString();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (numberCupCake > -1000)
        {
            PlayerController[] playerList = GameManage.instance.GetComponentsInChildren<PlayerController>();
            if (playerList.Length > 0)
            {
                int playerIndex = 0;
                // Starting at zero means only a player with positive _timeLeft can be picked; on a
                // tie the first one found wins.
                float maxTimeLeft = 0;
                for (int i = 0; i < playerList.Length; i++)
                {
                    if (playerList[i]._timeLeft > maxTimeLeft)
                    {
                        maxTimeLeft = playerList[i]._timeLeft;
                        playerIndex = i;
                    }
                }
                if (maxTimeLeft> 0f)
                {
                    // Clearing the chosen player's _timeLeft and calling cupcakeEat go together
                    // with a food sprite spawned at the pointer's world position and sent toward
                    // that player.
                    playerList[playerIndex]._timeLeft = 0;
                    if (GameSetting.LevelHeart())
                    {
                        playerList[playerIndex].isHeart = true;
                    }
                    Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                    GameObject food_cupcake = GameObject.Instantiate(UIGamePlay.instance.food_cupcake, new Vector3(pos.x, pos.y, 0), Quaternion.identity) as GameObject;
                    food_cupcake.transform.SetParent(this.transform);
                    food_cupcake.GetComponent<MoveFoodCupCake>()._target = playerList[playerIndex].transform;

                    playerList[playerIndex].cupcakeEat();
                    numberCupCake--;
                    updateCake();
                }
            }
        }
    }
    private void updateCake()
    {
        PlayerPrefs.SetInt("numberCupCake", numberCupCake);
        textNumber.text = numberCupCake.ToString();
    }
}
