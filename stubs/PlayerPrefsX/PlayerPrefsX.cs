// Stand-in for PlayerPrefsX, a community helper script beside PlayerPrefs. The game only reads ints and floats
// through it, from the same store as UnityEngine.PlayerPrefs (values it writes with PlayerPrefs.SetInt are read
// back here), so each read is handed on to PlayerPrefs.
using UnityEngine;

public static class PlayerPrefsX
{
    public static int GetInt(string key) { return PlayerPrefs.GetInt(key); }

    public static int GetInt(string key, int defaultValue) { return PlayerPrefs.GetInt(key, defaultValue); }

    public static float GetFloat(string key, float defaultValue) { return PlayerPrefs.GetFloat(key, defaultValue); }
}
