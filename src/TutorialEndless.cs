/*
 * Runs a tutorial as soon as the object starts, showing one panel per step through ActiveTutorial.
 * SetStep handles steps 0 to 2, and FinishTutorial clears the flag and saves completion.
 */
using UnityEngine;

public class TutorialEndless : MonoBehaviour
{
    public static TutorialEndless instance;
    public GameObject[] Tutorial;
    public static  int CurrentStep;
	
    public static bool isTutorial=false;
	
    void Start()
	{
        instance = this;
        isTutorial = true;
        SetStep(0);
    }   
	
   public  void SetStep(int step)
    {
       
            // This is set before the switch, so a step outside 0 to 2 still becomes CurrentStep
            // but leaves the panels as they were.
            CurrentStep = step;
            switch (step)
            {
                case 0:
                    CurrentStep = 0;
                    ActiveTutorial(step);
                    break;
                case 1:
                    CurrentStep = 1;
                    ActiveTutorial(step);
                    break;
                case 2:
                    CurrentStep = 2;
                    ActiveTutorial(step);
                    break;
                default:
                    break;
            }

    }

   public void ActiveTutorial(int number)
   {
       // The panels are shown one at a time: the chosen one is activated first, then every other
       // entry is deactivated.
       Tutorial[number].SetActive(true);
       for (int i = 0; i < Tutorial.Length; i++)
       {
          if(i !=number)
          {
              Tutorial[i].SetActive(false);
             
          }; 
       }
   }

    public void FinishTutorial(string  style)
    {
        isTutorial = false;
        gameObject.SetActive(false);
        // The caller chooses the PlayerPrefs key, so one component can record completion for
        // different tutorials.
        PlayerPrefs.SetInt(style,1);
    }
}
