/*
 * Holds only a static tutorial flag and the latest enabled instance for other classes.
 */
using UnityEngine;

public class TutorialNoel : MonoBehaviour
{
    public static bool isTutorial = false;
    public static TutorialNoel intance;

    void OnEnable()
    {
        intance = this;
    }
}
