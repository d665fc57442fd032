// The volumes (0..1) that the game's audio sources take: sound effects (the Coke machine's loop too) at the player's
// sound setting (PlayerPrefs float "valeSound", which DoubleCoinAnimation and NotFireAnimation read through
// GameConstan.valeSound; full when never set), music at the player's music setting (PlayerPrefs float "valeMusic",
// full when never set; the pause menu switches the music object off instead).
using UnityEngine;

public static class SettingSoundMusic
{
    public static float volumSound = PlayerPrefs.GetFloat("valeSound", 1f);
    public static float volumSoundMax = volumSound;
    public static float volumMusic = PlayerPrefs.GetFloat("valeMusic", 1f);
}
