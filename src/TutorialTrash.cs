/*
 * Ends a tutorial: clears the flag, puts the game back in the playing state, stores
 * "TutorialTrash" and destroys the tutorial object.
 */
using UnityEngine;

public class TutorialTrash : MonoBehaviour
{
    public static bool isTutorial = false;
    public static TutorialTrash intance;

    void OnEnable()
    {
        intance = this;
    }

    public void FinishTutorial()
    {
        isTutorial = false;
        GameSetting._gameState = GameSetting.GameState.isPlaying;
        PlayerPrefs.SetInt("TutorialTrash", 1);
        Destroy(gameObject);
    }
}
