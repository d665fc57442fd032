/*
 * Decides whether to show a decorate recommendation for a level by reading timestamps and flags
 * from PlayerPrefs. CheckRecomentDecorate first asks CheckRecomentNewDay, which returns true on a
 * new calendar day unless every unlocked decorate stage is full per CheckDecorateFull. Otherwise
 * it picks the five item names for the level's stage and lets CheckHasKeyTimeDecorate set the
 * shared isShowRecoment flag when any stored wait time has passed. SetKeyNewDay stamps the day and
 * sets one stage unlock flag. ConnectDB separately opens a SQLite connection into the public _conn
 * field.
 */
using UnityEngine;
using Mono.Data.Sqlite;
using System.Data;
using System;
using System.IO;

public class RecomentDecorate : MonoBehaviour
{
    /// <summary>
    /// Opened by ConnectDB; stays null if that setup throws before the connection is constructed.
    /// </summary>
    public SqliteConnection _conn;
    public SqliteCommand _cmd;
    public SqliteDataReader _reader;

    /// <summary>
    /// Overwritten by each Awake, so with several components it refers to the last one awakened.
    /// </summary>
    public static RecomentDecorate instance;
    /// <summary>
    /// PlayerPrefs key holding the last daily stamp as DateTime.ToString text in the current
    /// culture, read back with DateTime.Parse.
    /// </summary>
    private const string key_new_day = "key_new_day_decorate";


    private string path = string.Empty;
    /// <summary>
    /// Five name keys for the current stage; rebuilt on each CheckRecomentDecorate call.
    /// </summary>
    string[] List_Name_Key = new string[5];

    /// <summary>
    /// Result shared between CheckRecomentDecorate and CheckHasKeyTimeDecorate.
    /// </summary>
    private bool isShowRecoment;

    void Awake()
    {
        instance = this;
    }
    /// <summary>
    /// Opens _conn on the game database. The file lives under dataPath on non-Android platforms and
    /// persistentDataPath on Android, and is copied there first if missing. A path saved under
    /// PlayerPrefs key "PATH_DATABASE1.1.1" takes priority when that file exists. Any exception is
    /// only logged, leaving _conn null or unopened.
    /// </summary>
    void ConnectDB()
    {
        try
        {
            if (Application.platform != RuntimePlatform.Android)
            {
                path = Application.dataPath + "/" + GameConstan.dataName;
            }
            else
            {
                path = Application.persistentDataPath + "/" + GameConstan.dataName;
            }

            if (!File.Exists(path))
            {
                // Reads the database bundled inside the Android package through a jar:file URL;
                // the empty loop spins on the calling thread until the download finishes, then the
                // bytes are written to the local path.
                WWW load = new WWW("jar:file://" + Application.dataPath + "!/assets/" + GameConstan.dataName);
                while (!load.isDone) { }
                File.WriteAllBytes(path, load.bytes);
            }
            if (PlayerPrefs.HasKey("PATH_DATABASE1.1.1") && File.Exists(PlayerPrefs.GetString("PATH_DATABASE1.1.1")))
            {
                _conn = new SqliteConnection("URI=file:" + PlayerPrefs.GetString("PATH_DATABASE1.1.1"));
            }
            else
            {
                _conn = new SqliteConnection("URI=file:" + path);
            }
            _conn.Open();

        }
        catch (Exception ex)
        {
            Debug.Log(ex.ToString());
        }
    }
    /// <summary>
    /// trả giá trị phân decorate tại level chỉ định
    /// </summary>
    /// <param name="level">Level.</param>
    public bool CheckRecomentDecorate(int level)
    {
        // Must be cleared here because CheckHasKeyTimeDecorate only ever sets it to true, never
        // back to false.
        isShowRecoment = false;
        // A new-day recommendation wins; the per-item timers are then not checked at all.
        if(CheckRecomentNewDay())
        {
            return true;
        }

        List_Name_Key = new string[5];
        // Level bands pick the stage: below 16 burger, 16–40 cake, 41–70 Mexican, 71–100 donut,
        // 101–130 subway, 131–160 sushi, 161–190 pizza, 191–220 seafood, 221 and up cream. Each
        // band passes its own key prefix, e.g. level 50 uses "Dem4" with the Mexican names. The
        // prefixes don't follow band order: sushi uses "Dem3".
        if (level < 16)
        {
            List_Name_Key = new string[]{DecorateBurgerData._nameCar,DecorateBurgerData._nameChar,
                DecorateBurgerData._nameFlower,DecorateBurgerData._nameMachine,
                DecorateBurgerData._nameTable};
            CheckHasKeyTimeDecorate("Dem1",List_Name_Key);
        }
        else if (level < 41)
        {
            List_Name_Key = new string[]{DecorateCakeData._nameBag,DecorateCakeData._nameCrown,
                DecorateCakeData._nameFlower,DecorateCakeData._nameMachine,
                DecorateCakeData._nameTable};
            CheckHasKeyTimeDecorate("Dem2",List_Name_Key);
        }
        else if (level < 71)
        {
            List_Name_Key = new string[]{DecorateMexicanData._nameAnimal,DecorateMexicanData._nameChar,
                DecorateMexicanData._namePicture,DecorateMexicanData._nameTable,
                DecorateMexicanData._nameTree};
            CheckHasKeyTimeDecorate("Dem4",List_Name_Key);
        }
        else if (level < 101)
        {
            // Donut has four names; the literal "none" fills the fifth slot, so keys "Dem5none1"
            // to "Dem5none3" are looked up too.
            List_Name_Key = new string[]{DecorateDonutData._nameAnimal,DecorateDonutData._nameCandy,
                DecorateDonutData._nameTable,DecorateDonutData._nameTree,"none"};
            CheckHasKeyTimeDecorate("Dem5",List_Name_Key);
        }
        else if (level < 131)
        {
            List_Name_Key = new string[]{DecorateSubwayData._nameBox,DecorateSubwayData._nameCandy,
                DecorateSubwayData._nameTable,DecorateSubwayData._nameTree,
                DecorateSubwayData._nameMachine};
            CheckHasKeyTimeDecorate("Dem6",List_Name_Key);
        }
        else if (level < 161)
        {
            List_Name_Key = new string[]{DecorateSushiData._nameChar,DecorateSushiData._namePicture,
                DecorateSushiData._nameTable,DecorateSushiData._nameTree,DecorateSushiData._namePlant};
            CheckHasKeyTimeDecorate("Dem3",List_Name_Key);
        }
        else if (level < 191)
        {
            List_Name_Key = new string[]{DecoratePizzaData._nameDrink,DecoratePizzaData._namePicture,
                DecoratePizzaData._nameTable,DecoratePizzaData._nameTree,DecoratePizzaData._nameFood};
            CheckHasKeyTimeDecorate("Dem7",List_Name_Key);
        }
        else if (level < 221)
        {
            List_Name_Key = new string[]{DecorateSeafoodData._nameBottle,DecorateSeafoodData._namePicture,
                DecorateSeafoodData._nameTable,DecorateSeafoodData._nameTree,DecorateSeafoodData._nameChar};
            CheckHasKeyTimeDecorate("Dem8",List_Name_Key);

        }
        else
        {
            List_Name_Key = new string[]{DecorateCreamData._nameAnimal,DecorateCreamData._namePicture,
                DecorateCreamData._nameTable,DecorateCreamData._nameCandy,DecorateCreamData._nameFlower};
            CheckHasKeyTimeDecorate("Dem9",List_Name_Key);
        }
        return isShowRecoment;
    }
    /// <summary>
    /// For each name, checks the keys prefix + name + 1 to 3, e.g. "Dem1" + name + "2", and sets
    /// isShowRecoment when a stored time is now or earlier. Missing keys are skipped. Once the flag
    /// is set, each later inner loop breaks after its first slot, but the outer loop still runs to
    /// the end.
    /// </summary>
    void CheckHasKeyTimeDecorate(string keyTimeWait,string[] nameKey)
    {
        for (int i = 0; i < nameKey.Length; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                if (PlayerPrefs.HasKey(keyTimeWait + nameKey[i] + (j + 1)))
                {
                    // A stored value that DateTime.Parse cannot read throws out of the whole
                    // check.
                    DateTime time = System.DateTime.Parse(PlayerPrefs.GetString(keyTimeWait + nameKey[i] + (j + 1)));
                    // Zero or positive minutes means the stored time has been reached.
                    if ((System.DateTime.Now - time).TotalMinutes >= 0)
                    {
                        isShowRecoment = true;
                        break;
                    }
                }
                if(isShowRecoment)
                {
                    break;
                }
            }
        }
    }
    /// <summary>
    /// Returns true when not every unlocked stage is full and either no day stamp exists or the
    /// stamp's day or month differs from today. The first call writes the stamp and returns true;
    /// later calls never write it, so until SetKeyNewDay restamps, every call on another day
    /// returns true. The year isn't compared: a stamp of 5 March returns false on 5 March of any
    /// year.
    /// </summary>
    public bool CheckRecomentNewDay()
    {
        if (!CheckDecorateFull())
        {
            if (!PlayerPrefs.HasKey(key_new_day))
            {
                PlayerPrefs.SetString(key_new_day, System.DateTime.Now.ToString());
                return true;
            }
            else
            {
                DateTime dateSave = DateTime.Parse(PlayerPrefs.GetString(key_new_day));
                DateTime now = DateTime.Now;
                if (dateSave.Day != now.Day || dateSave.Month != now.Month)
                {
                    return true;
                }
            }
        }
        return false;

    }
    /// <summary>
    /// Restamps the day to now, then sets at most one unlock flag: the first branch whose manager
    /// instance tests true and whose flag is still absent. E.g. with FoodManager8's instance
    /// present but "UnlockDecorateCake" already set, the chain moves on to FoodManage1 and
    /// "UnlockDecorateMexican".
    /// </summary>
    public static void SetKeyNewDay()
    {
        PlayerPrefs.SetString(key_new_day, System.DateTime.Now.ToString());
        if (FoodManager8.intance && !PlayerPrefs.HasKey("UnlockDecorateCake"))
        {
            PlayerPrefs.SetInt("UnlockDecorateCake", 1);
        }
        else if (FoodManage1.instance && !PlayerPrefs.HasKey("UnlockDecorateMexican"))
        {
            PlayerPrefs.SetInt("UnlockDecorateMexican", 1);
        }
        else if (FoodManage2.instance && !PlayerPrefs.HasKey("UnlockDecorateDonut"))
        {
            PlayerPrefs.SetInt("UnlockDecorateDonut", 1);
        }
        else if (FoodManager7.intance && !PlayerPrefs.HasKey("UnlockDecorateSubway"))
        {
            PlayerPrefs.SetInt("UnlockDecorateSubway", 1);
        }
        else if (FoodManage4.instance && !PlayerPrefs.HasKey("UnlockDecorateSushi"))
        {
            PlayerPrefs.SetInt("UnlockDecorateSushi", 1);
        }
        else if (FoodManager6.instance && !PlayerPrefs.HasKey("UnlockDecoratePizza"))
        {
            PlayerPrefs.SetInt("UnlockDecoratePizza", 1);
        }
        else if (FoodManager5.instance && !PlayerPrefs.HasKey("UnlockDecorateSeafood"))
        {
            PlayerPrefs.SetInt("UnlockDecorateSeafood", 1);
        }
        else if (FoodManager9.instance && !PlayerPrefs.HasKey("UnlockDecorateCream"))
        {
            PlayerPrefs.SetInt("UnlockDecorateCream", 1);
        }
    }
    /// <summary>
    /// Returns true only when every stage up to the unlocked band is at its top decorate level: 15
    /// for each stage except donut, which counts as full at 12. Each band counts full stages and
    /// compares with how many stages it covers. E.g. unlocked level 80, with GetLevelOpen() above
    /// 41, checks burger, cake, Mexican and donut and needs countFull == 4.
    /// </summary>
    bool CheckDecorateFull()
    {
        int countFull = 0;
        if (GameConstan.GetLevelUnlock() < 16)
        {
            if (DecorateBurgerData.GetLevelDecorate() == 15)
            {
                return true;
            }
        }
        else if (GameConstan.GetLevelOpen() <= 41)
        {
            if (DecorateBurgerData.GetLevelDecorate() == 15)
            {
                countFull++;
            }
            if (DecorateCakeData.GetLevelDecorate() == 15)
            {
                countFull++;
            }
            if (countFull == 2)
            {
                return true;
            }
        }
        else if (GameConstan.GetLevelUnlock() < 71)
        {
            if (DecorateBurgerData.GetLevelDecorate() == 15)
            {
                countFull++;
            }
            if (DecorateCakeData.GetLevelDecorate() == 15)
            {
                countFull++;
            }
            if (DecorateMexicanData.GetLevelDecorate() == 15)
            {
                countFull++;
            }
            if (countFull == 3)
            {
                return true;
            }
        }
        else if (GameConstan.GetLevelUnlock() < 101)
        {
            if (DecorateBurgerData.GetLevelDecorate() == 15)
            {
                countFull++;
            }
            if (DecorateCakeData.GetLevelDecorate() == 15)
            {
                countFull++;
            }
            if (DecorateMexicanData.GetLevelDecorate() == 15)
            {
                countFull++;
            }
            if (DecorateDonutData.GetLevelDecorate() == 12)
            {
                countFull++;
            }
            if (countFull == 4)
            {
                return true;
            }
        }
        else if (GameConstan.GetLevelUnlock() < 131)
        {
            if (DecorateBurgerData.GetLevelDecorate() == 15)
            {
                countFull++;
            }
            if (DecorateCakeData.GetLevelDecorate() == 15)
            {
                countFull++;
            }
            if (DecorateMexicanData.GetLevelDecorate() == 15)
            {
                countFull++;
            }
            if (DecorateDonutData.GetLevelDecorate() == 12)
            {
                countFull++;
            }
            if (DecorateSubwayData.GetLevelDecorate() == 15)
            {
                countFull++;
            }
            if (countFull == 5)
            {
                return true;
            }
        }
        else if (GameConstan.GetLevelUnlock() < 161)
        {
            if (DecorateBurgerData.GetLevelDecorate() == 15)
            {
                countFull++;
            }
            if (DecorateCakeData.GetLevelDecorate() == 15)
            {
                countFull++;
            }
            if (DecorateMexicanData.GetLevelDecorate() == 15)
            {
                countFull++;
            }
            if (DecorateDonutData.GetLevelDecorate() == 12)
            {
                countFull++;
            }
            if (DecorateSubwayData.GetLevelDecorate() == 15)
            {
                countFull++;
            }
            if (DecorateSushiData.GetLevelDecorate() == 15)
            {
                countFull++;
            }
            
            if (countFull == 6)
            {
                return true;
            }
        }
        else if (GameConstan.GetLevelUnlock() < 191)
        {
            if (DecorateBurgerData.GetLevelDecorate() == 15)
            {
                countFull++;
            }
            if (DecorateCakeData.GetLevelDecorate() == 15)
            {
                countFull++;
            }
            if (DecorateMexicanData.GetLevelDecorate() == 15)
            {
                countFull++;
            }
            if (DecorateDonutData.GetLevelDecorate() == 12)
            {
                countFull++;
            }
            if (DecorateSubwayData.GetLevelDecorate() == 15)
            {
                countFull++;
            }
            if (DecorateSushiData.GetLevelDecorate() == 15)
            {
                countFull++;
            }
            if (DecoratePizzaData.GetLevelDecorate() == 15)
            {
                countFull++;
            }
            
            if (countFull == 7)
            {
                return true;
            }
        }
        else if (GameConstan.GetLevelUnlock() < 221)
        {
            if (DecorateBurgerData.GetLevelDecorate() == 15)
            {
                countFull++;
            }
            if (DecorateCakeData.GetLevelDecorate() == 15)
            {
                countFull++;
            }
            if (DecorateMexicanData.GetLevelDecorate() == 15)
            {
                countFull++;
            }
            if (DecorateDonutData.GetLevelDecorate() == 12)
            {
                countFull++;
            }
            if (DecorateSubwayData.GetLevelDecorate() == 15)
            {
                countFull++;
            }
            if (DecorateSushiData.GetLevelDecorate() == 15)
            {
                countFull++;
            }
            if (DecoratePizzaData.GetLevelDecorate() == 15)
            {
                countFull++;
            }
            if (DecorateSeafoodData.GetLevelDecorate() == 15)
            {
                countFull++;
            }
            
            if (countFull == 8)
            {
                return true;
            }
        }
        else
        {
            if (DecorateBurgerData.GetLevelDecorate() == 15)
            {
                countFull++;
            }
            if (DecorateCakeData.GetLevelDecorate() == 15)
            {
                countFull++;
            }
            if (DecorateMexicanData.GetLevelDecorate() == 15)
            {
                countFull++;
            }
            if (DecorateDonutData.GetLevelDecorate() == 12)
            {
                countFull++;
            }
            if (DecorateSubwayData.GetLevelDecorate() == 15)
            {
                countFull++;
            }
            if (DecorateSushiData.GetLevelDecorate() == 15)
            {
                countFull++;
            }
            if (DecoratePizzaData.GetLevelDecorate() == 15)
            {
                countFull++;
            }
            if (DecorateSeafoodData.GetLevelDecorate() == 15)
            {
                countFull++;
            }
            if (DecorateCreamData.GetLevelDecorate() == 15)
            {
                countFull++;
            }
            if (countFull == 9)
            {
                return true;
            }
        }
        // Reached when any checked stage is below its top level.
        return false;
    }
}
