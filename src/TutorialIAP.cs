/*
 * Finishing records completion in PlayerPrefs and destroys this object.
 */
using UnityEngine;

public class TutorialIAP : MonoBehaviour
{
	
	void Start()
	{
	}
	public void FinishTutorialIAP()
	{
		PlayerPrefs.SetInt("TutorialIAP", 1);
		Destroy(gameObject);
	}
}
