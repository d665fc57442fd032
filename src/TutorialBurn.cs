/*
 * Registers itself as the static instance each time it is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialBurn : MonoBehaviour
{
	public static bool isTutorial = false;
	public static  TutorialBurn intance;
	public Button hand;
	
	void OnEnable()
	{
		intance = this;
	}

	void Start()
	{
	}

}
