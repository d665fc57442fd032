/*
 * Holds only a static tutorial flag that other code reads and sets.
 */
using UnityEngine;

public class TutorialVipEndless : MonoBehaviour
{
    public static bool isTutorial = false;
}
