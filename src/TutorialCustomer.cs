/*
 * Finishing resumes play, hides the object and saves completion under "TutorialCustomer".
 */
using UnityEngine;

public class TutorialCustomer : MonoBehaviour
{
	
	public static  bool isTutorial = false;
	public static  TutorialCustomer intance;
	
	void Start()
	{
		intance = this;
	}
	public void FinishTutorial()
	{
		isTutorial = false;
		GameSetting._gameState = GameSetting.GameState.isPlaying;
		gameObject.SetActive(false);
		PlayerPrefs.SetInt("TutorialCustomer", 1);
	}
}
