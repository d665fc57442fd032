/*
 * Opens a sushi menu panel while the player holds a press on this object and closes it on release.
 * Pressing pauses the game through Time.timeScale, ends the day-two tutorial if a tutorial
 * instance exists, and dims the menu entries that the current food upgrade levels have not
 * unlocked. Update counts scaled time until five seconds pass and then raises
 * isShowingHandAnimation.
 */
using UnityEngine;

public class TapMenu : MonoBehaviour
{
    [SerializeField] private GameObject panelMenu;
    [SerializeField] private GameObject[] menuSushi;
    [SerializeField] private GameObject[] menuLock;
    public bool isShowingHandAnimation;
    public bool isCountTime;
    public float timecount;
    /// <summary>
    /// Set to this component in Start, so it stays null until this object has started.
    /// </summary>
    public static TapMenu intance;
    protected GameManage _manage;       // Store the instance of the GameManager
    protected GameManage Manage         // Property to return the GameManager instance from other scripts
    {
        get
        {
            // The GameManage is found once by the GameController tag and then cached for later
            // calls.
            if (_manage == null)
                _manage = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameManage>();
            return _manage;
        }
    }
    private void Start()
    {
        intance = this;
    }
    private void OnMouseDown()
    {
        // Presses are ignored before tutorial step 11, while paused or game over, and while the
        // gold popup is shown.
        if (TutorialRes4.isTutorial && TutorialRes4.CurrentStep < 11)
            return;
        if (GameSetting._gameState == GameSetting.GameState.isPause || GameSetting._gameState == GameSetting.GameState.isGameover)
        {
            return;
        }
        if (Manage.goldPopup.active)
        {
            return;
        }
        panelMenu.SetActive(true);
        // A time scale of 0 stops scaled time and deltaTime until OnMouseUp sets it back to 1.
        Time.timeScale = 0;
        if (TutorialRes4.instance)
        {
            TutorialRes4.instance.gameObject.SetActive(false);
            TutorialRes4.instance.FinishTutorial("TutorialDay2Res4");
        }
        // FoodID1 sets how many entries from index 0 stay usable: 1 keeps only index 0, 2 keeps 0
        // and 1, 3 keeps 0 to 2, 4 keeps 0 to 4, and 5 keeps all of them. Each locked entry is
        // faded to alpha 0.39 and its children are hidden.
        switch (GameSetting.FoodID1)
        {
            case 1:
                for (int i = 1; i < 9; i++)
                {
                    menuSushi[i].GetComponent<UnityEngine.UI.Image>().color = new Color(1, 1, 1, 0.39f);
                    foreach (Transform child in menuSushi[i].transform)
                    {
                        child.gameObject.SetActive(false);
                    }
                }
                break;
            case 2:
                for (int i = 2; i < 9; i++)
                {
                    menuSushi[i].GetComponent<UnityEngine.UI.Image>().color = new Color(1, 1, 1, 0.39f);
                    foreach (Transform child in menuSushi[i].transform)
                    {
                        child.gameObject.SetActive(false);
                    }

                }
                break;
            case 3:
                for (int i = 3; i < 9; i++)
                {
                    menuSushi[i].GetComponent<UnityEngine.UI.Image>().color = new Color(1, 1, 1, 0.39f);
                    foreach (Transform child in menuSushi[i].transform)
                    {
                        child.gameObject.SetActive(false);
                    }
                }
                break;
            case 4:
                for (int i = 5; i < 9; i++)
                {
                    menuSushi[i].GetComponent<UnityEngine.UI.Image>().color = new Color(1, 1, 1, 0.39f);
                    foreach (Transform child in menuSushi[i].transform)
                    {
                        child.gameObject.SetActive(false);
                    }
                }
                break;
            case 5:
                break;
        }
        // A FoodID2 below 2 also locks entries 8 and 9, so menuSushi needs at least ten entries.
        if (GameSetting.FoodID2 < 2)
        {
            for (int i = 8; i < 10; i++)
            {
                menuSushi[i].GetComponent<UnityEngine.UI.Image>().color = new Color(1, 1, 1, 0.39f);
                foreach (Transform child in menuSushi[i].transform)
                {
                    child.gameObject.SetActive(false);
                }
            }
        }
    }
    private void OnMouseUp()
    {
        // Release uses the same tutorial and game-state checks as the press, but not the gold
        // popup check.
        if (TutorialRes4.isTutorial && TutorialRes4.CurrentStep < 11)
            return;
        if (GameSetting._gameState == GameSetting.GameState.isPause || GameSetting._gameState == GameSetting.GameState.isGameover)
        {
            return;
        }
        panelMenu.SetActive(false);
        Time.timeScale = 1;
    }
    private void Update()
    {
        // Time.deltaTime is scaled, so no time builds up while the menu holds timeScale at 0. Once
        // the flag is set, counting stops.
        if (!isShowingHandAnimation)
        {
            timecount += Time.deltaTime;
        }
        if (timecount >= 5 && !isShowingHandAnimation)
        {
            isShowingHandAnimation = true;
        }
    }
}
