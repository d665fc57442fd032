/*
 * Returns whether a timer stored in PlayerPrefs as DateTime text has run out: true when the key is
 * missing or its time is now or past, false while it lies in the future.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

// chứa các thơ viện hỗ trợ cho trò chơi
public class SupportDecorate : MonoBehaviour
{
    void Start()
    {
    }
    public static bool CheckFinishTimeDecorate(string nameKey)
    {
        if (PlayerPrefs.HasKey(nameKey))
        {
            System.DateTime after = System.DateTime.Parse(PlayerPrefs.GetString(nameKey));
            if ((System.DateTime.Now - after).TotalMinutes >= 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        return true;
    }
}
