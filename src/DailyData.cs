/*
 * Loads the daily-task definitions from a SQLite database into DailyTaskControl.listDaily when the
 * component awakes. Awake opens the connection through ConnectDB, queries task IDs 1 to 59 one at
 * a time, and fills each DailyObject from fixed column positions. It then adds a localized name
 * and the saved progress. ResetScore clears that progress in memory and deletes the per-type
 * PlayerPrefs keys.
 */
using UnityEngine;
using UnityEngine.UI;
using Mono.Data.Sqlite;
using Facebook.Unity;

public class DailyData : MonoBehaviour {

	public static DailyData intance;
	public SqliteConnection _conn;
	public SqliteCommand _cmd;
	public SqliteDataReader _reader;
	private string path = string.Empty;

	public GameObject prefabItemDailyGoal;
	public GameObject achievementActive;
	public GameObject achievemenNormal;

	[SerializeField]
	private GameObject dailyPopup;

	[SerializeField]
	private DailyTaskControl dailyControl;

	public Text numClaim;

	void Awake () {
		intance = this;
		LocalizationText.GetLanguage ();

		if (!PlayerPrefs.HasKey ("numberClaimDaily")) {
			PlayerPrefs.SetInt ("numberClaimDaily", 0);
		}

		// Slot i-1 holds task ID i, so ID 1 lands at index 0 and ID 59 at index 58; an ID with no
		// row keeps a default DailyObject.
		DailyTaskControl.listDaily = new DailyObject[59];
		ConnectDB ();

		for (int i = 1; i < 60; i++) {
			
			DailyTaskControl.listDaily [i - 1] = new DailyObject ();
			string queryString = "select * from DailyTask where ID=" + i;
			_cmd = new SqliteCommand(queryString, _conn);

			_reader = _cmd.ExecuteReader();
			while (_reader.Read()) {
				// Reward columns are read twice: column 3 feeds reward2 and reward.whisk, column 4
				// feeds reward1 and reward.coin, and column 5 feeds reward3 and reward.boostCake.
				DailyTaskControl.listDaily [i - 1].level1 = _reader.GetInt32 (2);
				DailyTaskControl.listDaily [i - 1].reward1 = _reader.GetInt32 (4);
				DailyTaskControl.listDaily [i - 1].reward2 = _reader.GetInt32 (3);
				DailyTaskControl.listDaily [i - 1].reward3 = _reader.GetInt32 (5);
				DailyTaskControl.listDaily [i - 1].reward.whisk = _reader.GetInt32 (3);
                DailyTaskControl.listDaily[i - 1].reward.coin = _reader.GetInt32(4);
				DailyTaskControl.listDaily [i - 1].reward.boostCake = _reader.GetInt32 (5);
				DailyTaskControl.listDaily [i - 1].reward.tickets = _reader.GetInt32 (6);

                if (_reader.FieldCount >= 6) {                    
                    // Column 8 is a comma-separated list of IDs, so "3,7" becomes {3, 7};
                    // int.Parse throws on any entry that is not a whole number.
                    string[] excludeIDString = _reader.GetString (8).Split (',');
					int[] excludeID = new int[excludeIDString.Length];
					for (int j = 0; j < excludeIDString.Length; j++) {
						excludeID [j] = int.Parse (excludeIDString [j]);
					}
					DailyTaskControl.listDaily [i - 1].excludeID = excludeID;
					DailyTaskControl.listDaily [i - 1].level2 = _reader.GetInt32 (7);
					DailyTaskControl.listDaily [i - 1].unlockAt = _reader.GetInt32 (9);
                    DailyTaskControl.listDaily[i - 1].IsEndLess = _reader.GetInt32(10);
				}

                string textTmp = LocalizationText.GetText("DailyGoalType" + i);
				// The localized template is filled with level2 as its first argument, so level2
				// must already be set from the row.
				DailyTaskControl.listDaily [i - 1].name = string.Format (textTmp, DailyTaskControl.listDaily [i - 1].level2);
				// The task ID doubles as the DailyType value, and that type is the key for the
				// saved score and level lookups.
				DailyType dailyType = (DailyType)i;
				DailyTaskControl.listDaily [i - 1].dailyType = dailyType;
				DailyTaskControl.listDaily [i - 1].scoreCurrent = DailyTaskControl.GetScoreDaily (dailyType);
				DailyTaskControl.listDaily [i - 1].levelDone = DailyTaskControl.GetLevelDoneDaily (dailyType);
			}
		}
		_conn.Close ();
		_reader.Close ();
	}

	/// <summary>
	/// Each deleted key is a prefix joined to the enum's name, for example "DailyScore" plus the
	/// type name; null slots are skipped.
	/// </summary>
	public void ResetScore()
	{
		int numberDaily = DailyTaskControl.listDaily.Length;
		for (int i = 1; i < 60; i++) {
			if (DailyTaskControl.listDaily [i - 1] == null)
				continue;
			DailyTaskControl.listDaily [i - 1].scoreCurrent = 0;
			DailyTaskControl.listDaily [i - 1].levelDone = 0;

            PlayerPrefs.DeleteKey ("DailyScore" + DailyTaskControl.listDaily [i - 1].dailyType);
			PlayerPrefs.DeleteKey ("DailyGoalAlert" + DailyTaskControl.listDaily [i - 1].dailyType);
			PlayerPrefs.DeleteKey ("DailyLevelDoneType" + DailyTaskControl.listDaily [i - 1].dailyType);
			PlayerPrefs.DeleteKey ("TaskNormalType" + DailyTaskControl.listDaily [i - 1].dailyType);
			PlayerPrefs.DeleteKey ("TaskEasyType" + DailyTaskControl.listDaily [i - 1].dailyType);
			PlayerPrefs.DeleteKey ("TaskHardType" + DailyTaskControl.listDaily [i - 1].dailyType);
			PlayerPrefs.DeleteKey ("RandomBoost" + DailyTaskControl.listDaily [i - 1].dailyType);
		}
	}

	private void ConnectDB()
	{
		try {
			// Android reads the database from persistentDataPath and other platforms from
			// dataPath. A missing file is fetched from the packaged assets and written to that
			// path first.
			if (Application.platform == RuntimePlatform.Android) {
				path = Application.persistentDataPath + "/" + GameConstan.dataName;
			} else {
				path = Application.dataPath + "/" + GameConstan.dataName;
			}
			if (!System.IO.File.Exists(path))
            {
                // Android only use WWW to read file
                WWW reader = new WWW("jar:file://" + Application.dataPath + "!/assets/" + GameConstan.dataName);
                // Spins until the WWW request finishes, blocking the caller until the bytes are
                // available.
                while (!reader.isDone) {

				}
				System.IO.File.WriteAllBytes(path, reader.bytes);            
			}

			// A path saved under this PlayerPrefs key is used only while that file still exists;
			// otherwise the default path is used.
			if (PlayerPrefs.HasKey ("PATH_DATABASE1.1.1") && System.IO.File.Exists (PlayerPrefs.GetString ("PATH_DATABASE1.1.1"))) {
				_conn = new SqliteConnection ("URI=file:" + PlayerPrefs.GetString ("PATH_DATABASE1.1.1"));
			} else {
				_conn = new SqliteConnection ("URI=file:" + path);
			}
			_conn.Open ();
		} catch (System.Exception ex) {
			Debug.Log (ex.ToString ());
		}
	}
}
