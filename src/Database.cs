using System.IO;
using UnityEngine;

// The game's database. Resetting it drops the copy kept beside the saves (the one copied out of the app package,
// or a newer one downloaded), so the next read takes the one shipped with the game again.
public static class Database
{
    public static void ResetDatabase()
    {
        string copy = Application.persistentDataPath + "/" + GameConstan.dataName;
        if (File.Exists(copy))
        {
            File.Delete(copy);
        }
    }
}
