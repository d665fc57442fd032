using UnityEngine;

// A snapshot of the player's progress for the cloud save (Google Play Games saved games). The cloud save is an
// outside service: here the player is signed out, so nothing is uploaded and no cloud snapshot is ever downloaded.
public class PlayerGameData
{
    public int totalPlayerCoins;
    public int totalPlayerGems;
    public int completedLevels;

    public static void UpDataToCloud()
    {
        Debug.Log("Cloud save: signed out, progress not uploaded");
    }

    // Applies the downloaded cloud snapshot on this device; signed out, there is none.
    public static void SetGameData()
    {
        Debug.Log("Cloud save: signed out, no cloud data to apply");
    }
}
