/*
 * Builds the in-memory achievement table at startup and switches the shared achievement and
 * daily-task popup between its two tabs. Start opens a SQLite database through ConnectDB and
 * queries rows for each achievement type 1 to 61. It fills AchievementControl.listAchi with
 * thresholds, rewards, goals and localized text, then adds the saved score and completed level
 * from AchievementControl, UIDecorateControl or this class's UpgradeComplete. The click handlers
 * reorder canvases and toggle buttons and tabs on DailyTaskControl. State is shared through static
 * singletons (intance here, AchievementControl.intance, DailyTaskControl.intance) and the static
 * AchievementControl.listAchi array.
 */
using UnityEngine;
using Mono.Data.Sqlite;
using System.IO;
using UnityEngine.UI;


public class AchievementData : MonoBehaviour {

	/// <summary>
	/// Connection shared by ConnectDB and Start. Start opens it once, reuses it for all 61 queries
	/// and closes it when loading finishes.
	/// </summary>
	public SqliteConnection _conn;
	/// <summary>
	/// Replaced with a new command for every achievement type queried in Start.
	/// </summary>
	public SqliteCommand _cmd;
	/// <summary>
	/// Replaced by each query in Start, so after loading it holds only the reader of the last query
	/// (type 61).
	/// </summary>
	public SqliteDataReader _reader;


	/// <summary>
	/// Database file location chosen by ConnectDB for the current platform. It is empty until
	/// ConnectDB runs.
	/// </summary>
	private string path = string.Empty;

	public GameObject prefabItemAchievement;

	/// <summary>
	/// Popup root that Start activates only after every entry of AchievementControl.listAchi has
	/// been filled.
	/// </summary>
	[SerializeField]
	private GameObject achievementPopup;


	[SerializeField]
	private AchievementControl achievementControl;

	public GameObject achievementActive;
	public GameObject achievemenNormal;
	public Text numClaim;

	/// <summary>
	/// Singleton handle assigned in Awake. If more than one instance exists, the last one to wake
	/// wins.
	/// </summary>
	public static AchievementData intance;

	public string[] contentDB;

	void OnApplicationPause(bool isPause)
	{
		if(!isPause && !PlayerPrefs.HasKey("FirstClickAchi"))
		{
		}
	}

	void Awake()
	{
		// Set in Awake rather than Start so that other scripts' Start methods already see the
		// instance.
		intance = this;
	}

	/// <summary>
	/// Loads all 61 achievement definitions and their progress, then shows the popup. The order of
	/// steps matters: the language is set before any text lookup, the database is opened before the
	/// queries, and the popup is shown only after the table is complete.
	/// </summary>
	void Start()
	{
		
		
		// Seeds the claim counter only when the key is absent, so an existing count survives a
		// restart.
		if(!PlayerPrefs.HasKey("numberClaimAchi"))
		{
			PlayerPrefs.SetInt("numberClaimAchi",0);
		}
		// Loads the current language before the GetText calls inside the loop, so names and
		// content templates use that language.
		LocalizationText.GetLanguage();
		// One slot per achievement type. Type i is stored at index i-1, so type 1 goes to slot 0
		// and type 61 to slot 60.
		AchievementControl.listAchi =new AchievementObj[61];
		// Must run before the loop because every query uses _conn.
		ConnectDB();
		// Runs i from 1 through 61 inclusive, which matches the 61 slots allocated above.
		for(int i=1;i<62;i++)
		{
			// Created before the query, so the slot is non-null even when no row has this
			// TypeAchievement. Such an entry keeps whatever defaults AchievementObj gives it.
			AchievementControl.listAchi[i-1] = new AchievementObj();

			// The integer type is concatenated straight into the SQL text. For i = 7 the query
			// ends with TypeAchievement=7.
			string query1 = "select * from Achivement where TypeAchievement=" + i;
			_cmd = new SqliteCommand(query1, _conn);
			// Opens a fresh reader on each iteration of the outer loop.
			_reader = _cmd.ExecuteReader();
			// If several rows share the type, each one overwrites the previous, so the last row
			// read wins.
			while (_reader.Read())
			{

				// The display name comes from the localization key AchiNameType plus the type
				// number, not from the database row.
				AchievementControl.listAchi [i-1].name = LocalizationText.GetText("AchiNameType" + i);
				// Columns are read by position: 3 to 5 are the three levels, 6 to 8 the rewards, 9
				// to 11 the goals. Reordering the table's columns, or storing a non-integer in
				// them, breaks these reads.
				AchievementControl.listAchi [i-1].level1 = _reader.GetInt32 (3);
				AchievementControl.listAchi [i-1].level2 = _reader.GetInt32 (4);
				AchievementControl.listAchi [i-1].level3 = _reader.GetInt32 (5);
				AchievementControl.listAchi [i-1].reward1 = _reader.GetInt32 (6);
				AchievementControl.listAchi [i-1].reward2 = _reader.GetInt32 (7);
				AchievementControl.listAchi [i-1].reward3 = _reader.GetInt32 (8);
				AchievementControl.listAchi [i-1].goal1 = _reader.GetInt32 (9);
				AchievementControl.listAchi [i-1].goal2 = _reader.GetInt32 (10);
				AchievementControl.listAchi [i-1].goal3 = _reader.GetInt32 (11);
                string contentTam = null;
                // One localized template serves all three tiers. Only the numbers substituted into
                // it change.
                contentTam = LocalizationText.GetText("AchiContentType" + i);
				// In the template, placeholder {0} receives the tier's goal and {1} its level. For
				// example, goal1 = 50 and level1 = 2 put 50 where {0} appears and 2 where {1}
				// appears. Tiers 2 and 3 repeat this with their own goal and level.
				AchievementControl.listAchi [i-1].content [0] = string.Format(contentTam,AchievementControl.listAchi [i-1].goal1,AchievementControl.listAchi [i-1].level1);
				AchievementControl.listAchi [i-1].content [1] = string.Format(contentTam,AchievementControl.listAchi [i-1].goal2,AchievementControl.listAchi [i-1].level2);
				AchievementControl.listAchi [i-1].content [2] = string.Format(contentTam,AchievementControl.listAchi [i-1].goal3,AchievementControl.listAchi [i-1].level3);


				// Maps the loop number to its AchievementType, then fills the current score and
				// completed level. Most cases ask AchievementControl for stored value index 0.
				// Cases 10, 16, 18 and 41 to 49 compute their values differently.
				switch (i) {
				case 1:
					AchievementControl.listAchi [i-1].archivnetType = AchievementType.Type1;
					AchievementControl.listAchi [i-1].scoreCurrent = AchievementControl.GetScoreAchiment(AchievementType.Type1, 0);
					AchievementControl.listAchi [i-1].levelDone = AchievementControl.GetLevelDoneAchiment(AchievementType.Type1, 0);
					break;
				case 2:
					AchievementControl.listAchi [i-1].archivnetType = AchievementType.Type2;
					AchievementControl.listAchi [i-1].scoreCurrent = AchievementControl.GetScoreAchiment(AchievementType.Type2, 0);
					AchievementControl.listAchi [i-1].levelDone = AchievementControl.GetLevelDoneAchiment(AchievementType.Type2, 0);
					break;
				case 3:
					AchievementControl.listAchi [i-1].archivnetType = AchievementType.Type3;
					AchievementControl.listAchi [i-1].scoreCurrent = AchievementControl.GetScoreAchiment(AchievementType.Type3, 0);
					AchievementControl.listAchi [i-1].levelDone = AchievementControl.GetLevelDoneAchiment(AchievementType.Type3, 0);
					break;
				case 4:
					AchievementControl.listAchi [i-1].archivnetType = AchievementType.Type4;
					AchievementControl.listAchi [i-1].scoreCurrent = AchievementControl.GetScoreAchiment(AchievementType.Type4, 0);
					AchievementControl.listAchi [i-1].levelDone = AchievementControl.GetLevelDoneAchiment(AchievementType.Type4, 0);
					break;
				case 5:
					AchievementControl.listAchi [i-1].archivnetType = AchievementType.Type5;
					AchievementControl.listAchi [i-1].scoreCurrent = AchievementControl.GetScoreAchiment(AchievementType.Type5, 0);
					AchievementControl.listAchi [i-1].levelDone = AchievementControl.GetLevelDoneAchiment(AchievementType.Type5, 0);
					break;
				case 6:
					AchievementControl.listAchi [i-1].archivnetType = AchievementType.Type6;
					AchievementControl.listAchi [i-1].scoreCurrent = AchievementControl.GetScoreAchiment(AchievementType.Type6, 0);
					AchievementControl.listAchi [i-1].levelDone = AchievementControl.GetLevelDoneAchiment(AchievementType.Type6, 0);
					break;
				case 7:
					AchievementControl.listAchi [i-1].archivnetType = AchievementType.Type7;
					AchievementControl.listAchi [i-1].scoreCurrent = AchievementControl.GetScoreAchiment(AchievementType.Type7, 0);
					AchievementControl.listAchi [i-1].levelDone = AchievementControl.GetLevelDoneAchiment(AchievementType.Type7, 0);
					break;
				case 8:
					AchievementControl.listAchi [i-1].archivnetType = AchievementType.Type8;
					AchievementControl.listAchi [i-1].scoreCurrent = AchievementControl.GetScoreAchiment(AchievementType.Type8, 0);
					AchievementControl.listAchi [i-1].levelDone = AchievementControl.GetLevelDoneAchiment(AchievementType.Type8, 0);
					break;
				case 9:
					AchievementControl.listAchi [i-1].archivnetType = AchievementType.Type9;
					AchievementControl.listAchi [i-1].scoreCurrent = AchievementControl.GetScoreAchiment(AchievementType.Type9, 0);
					AchievementControl.listAchi [i-1].levelDone = AchievementControl.GetLevelDoneAchiment(AchievementType.Type9, 0);
					break;
				case 10:
					AchievementControl.listAchi [i-1].archivnetType = AchievementType.Type10;
					AchievementControl.listAchi [i-1].scoreCurrent = AchievementControl.GetScoreAchiment(AchievementType.Type10, 0);
					// Type 10 is the only case that also loads stored values 1 to 3 into
					// scoreCurrent1 to scoreCurrent3, next to the usual index-0 score.
					AchievementControl.listAchi [i-1].scoreCurrent1 = AchievementControl.GetScoreAchiment(AchievementType.Type10, 1);
					AchievementControl.listAchi [i-1].scoreCurrent2 = AchievementControl.GetScoreAchiment(AchievementType.Type10, 2);
					AchievementControl.listAchi [i-1].scoreCurrent3 = AchievementControl.GetScoreAchiment(AchievementType.Type10, 3);
					AchievementControl.listAchi [i-1].levelDone = AchievementControl.GetLevelDoneAchiment(AchievementType.Type10, 0);
					break;
				case 11:
					AchievementControl.listAchi [i-1].archivnetType = AchievementType.Type11;
					AchievementControl.listAchi [i-1].scoreCurrent = AchievementControl.GetScoreAchiment(AchievementType.Type11, 0);
					AchievementControl.listAchi [i-1].levelDone = AchievementControl.GetLevelDoneAchiment(AchievementType.Type11, 0);
					break;
				case 12:
					AchievementControl.listAchi [i-1].archivnetType = AchievementType.Type12;
					AchievementControl.listAchi [i-1].scoreCurrent = AchievementControl.GetScoreAchiment(AchievementType.Type12, 0);
					AchievementControl.listAchi [i-1].levelDone = AchievementControl.GetLevelDoneAchiment(AchievementType.Type12, 0);
					break;
				case 13:
					AchievementControl.listAchi [i-1].archivnetType = AchievementType.Type13;
					AchievementControl.listAchi [i-1].scoreCurrent = AchievementControl.GetScoreAchiment(AchievementType.Type13, 0);
					AchievementControl.listAchi [i-1].levelDone = AchievementControl.GetLevelDoneAchiment(AchievementType.Type13, 0);
					break;
				case 14:
					AchievementControl.listAchi [i-1].archivnetType = AchievementType.Type14;
					AchievementControl.listAchi [i-1].scoreCurrent = AchievementControl.GetScoreAchiment(AchievementType.Type14, 0);
					AchievementControl.listAchi [i-1].levelDone = AchievementControl.GetLevelDoneAchiment(AchievementType.Type14, 0);
					break;
				case 15:
					AchievementControl.listAchi [i-1].archivnetType = AchievementType.Type15;
					AchievementControl.listAchi [i-1].scoreCurrent = AchievementControl.GetScoreAchiment(AchievementType.Type15, 0);
					AchievementControl.listAchi [i-1].levelDone = AchievementControl.GetLevelDoneAchiment(AchievementType.Type15, 0);
					break;
				case 16:
					AchievementControl.listAchi [i-1].archivnetType = AchievementType.Type16;
					// The score here counts the restaurants that have every upgrade at level 3 or
					// above, so it ranges from 0 to 9. For example, if only shops 1 and 4 are
					// fully upgraded, the sum is 0+1+0+0+1+0+0+0+0 = 2.
					AchievementControl.listAchi[i-1].scoreCurrent = UpgradeComplete(1) + UpgradeComplete(2) + UpgradeComplete(3) +
						UpgradeComplete(4) + UpgradeComplete(5) + UpgradeComplete(6) + UpgradeComplete(7) + UpgradeComplete(8) + UpgradeComplete(9);
					AchievementControl.listAchi[i-1].levelDone = AchievementControl.GetLevelDoneAchiment(AchievementType.Type16, 0);
					break;
				case 17:
					AchievementControl.listAchi[i-1].archivnetType = AchievementType.Type17;
					AchievementControl.listAchi [i-1].scoreCurrent = AchievementControl.GetScoreAchiment(AchievementType.Type17, 0);
					AchievementControl.listAchi [i-1].levelDone = AchievementControl.GetLevelDoneAchiment(AchievementType.Type17, 0);
					break;
				case 18:
					AchievementControl.listAchi[i-1].archivnetType = AchievementType.Type18;
					// The score comes from the decoration total reported by UIDecorateControl, not
					// from a stored achievement value.
					AchievementControl.listAchi[i-1].scoreCurrent = UIDecorateControl.OnGetTotalDecorateDone();
					AchievementControl.listAchi [i-1].levelDone = AchievementControl.GetLevelDoneAchiment(AchievementType.Type18, 0);
					break;
				case 19:
					AchievementControl.listAchi[i-1].archivnetType = AchievementType.Type19;
					AchievementControl.listAchi [i-1].scoreCurrent = AchievementControl.GetScoreAchiment(AchievementType.Type19, 0);
					AchievementControl.listAchi [i-1].levelDone = AchievementControl.GetLevelDoneAchiment(AchievementType.Type19, 0);
					break;
				case 20:
					AchievementControl.listAchi[i-1].archivnetType = AchievementType.Type20;
					AchievementControl.listAchi [i-1].scoreCurrent = AchievementControl.GetScoreAchiment(AchievementType.Type20, 0);
					AchievementControl.listAchi [i-1].levelDone = AchievementControl.GetLevelDoneAchiment(AchievementType.Type20, 0);
					break;
				case 21:
					AchievementControl.listAchi[i-1].archivnetType = AchievementType.Type21;
					AchievementControl.listAchi [i-1].scoreCurrent = AchievementControl.GetScoreAchiment(AchievementType.Type21, 0);
					AchievementControl.listAchi [i-1].levelDone = AchievementControl.GetLevelDoneAchiment(AchievementType.Type21, 0);
					break;
				case 22:
					AchievementControl.listAchi[i-1].archivnetType = AchievementType.Type22;
					AchievementControl.listAchi [i-1].scoreCurrent = AchievementControl.GetScoreAchiment(AchievementType.Type22, 0);
					AchievementControl.listAchi [i-1].levelDone = AchievementControl.GetLevelDoneAchiment(AchievementType.Type22, 0);
					break;
				case 23:
					AchievementControl.listAchi[i-1].archivnetType = AchievementType.Type23;
					AchievementControl.listAchi[i-1].scoreCurrent = AchievementControl.GetScoreAchiment(AchievementType.Type23, 0);
					AchievementControl.listAchi [i-1].levelDone = AchievementControl.GetLevelDoneAchiment(AchievementType.Type23, 0);
					break;
				case 24:
					AchievementControl.listAchi[i-1].archivnetType = AchievementType.Type24;
					AchievementControl.listAchi[i-1].scoreCurrent = AchievementControl.GetScoreAchiment(AchievementType.Type24, 0);
					AchievementControl.listAchi [i-1].levelDone = AchievementControl.GetLevelDoneAchiment(AchievementType.Type24, 0);
					break;
				case 25:
					AchievementControl.listAchi[i-1].archivnetType = AchievementType.Type25;
					AchievementControl.listAchi [i-1].scoreCurrent = AchievementControl.GetScoreAchiment(AchievementType.Type25, 0);
					AchievementControl.listAchi [i-1].levelDone = AchievementControl.GetLevelDoneAchiment(AchievementType.Type25, 0);
					break;
				case 26:
					AchievementControl.listAchi[i-1].archivnetType = AchievementType.Type26;
					AchievementControl.listAchi [i-1].scoreCurrent = AchievementControl.GetScoreAchiment(AchievementType.Type26, 0);
					AchievementControl.listAchi [i-1].levelDone = AchievementControl.GetLevelDoneAchiment(AchievementType.Type26, 0);
					break;
				case 27:
					AchievementControl.listAchi[i-1].archivnetType = AchievementType.Type27;
					AchievementControl.listAchi [i-1].scoreCurrent = AchievementControl.GetScoreAchiment(AchievementType.Type27, 0);
					AchievementControl.listAchi [i-1].levelDone = AchievementControl.GetLevelDoneAchiment(AchievementType.Type27, 0);
					break;
				case 28:
					AchievementControl.listAchi[i-1].archivnetType = AchievementType.Type28;
					AchievementControl.listAchi [i-1].scoreCurrent = AchievementControl.GetScoreAchiment(AchievementType.Type28, 0);
					AchievementControl.listAchi [i-1].levelDone = AchievementControl.GetLevelDoneAchiment(AchievementType.Type28, 0);
					break;
				case 29:
					AchievementControl.listAchi[i-1].archivnetType = AchievementType.Type29;
					AchievementControl.listAchi[i-1].scoreCurrent = AchievementControl.GetScoreAchiment(AchievementType.Type29, 0);
					AchievementControl.listAchi [i-1].levelDone = AchievementControl.GetLevelDoneAchiment(AchievementType.Type29, 0);
					break;
				case 30:
					AchievementControl.listAchi[i-1].archivnetType = AchievementType.Type30;
					AchievementControl.listAchi[i-1].scoreCurrent = AchievementControl.GetScoreAchiment(AchievementType.Type30, 0);
					AchievementControl.listAchi [i-1].levelDone = AchievementControl.GetLevelDoneAchiment(AchievementType.Type30, 0);
					break;
				case 31:
					AchievementControl.listAchi[i-1].archivnetType = AchievementType.Type31;
					AchievementControl.listAchi[i-1].scoreCurrent = AchievementControl.GetScoreAchiment(AchievementType.Type31, 0);
					AchievementControl.listAchi [i-1].levelDone = AchievementControl.GetLevelDoneAchiment(AchievementType.Type31, 0);
					break;
				case 32:
					AchievementControl.listAchi[i-1].archivnetType = AchievementType.Type32;
					AchievementControl.listAchi[i-1].scoreCurrent = AchievementControl.GetScoreAchiment(AchievementType.Type32, 0);
					AchievementControl.listAchi [i-1].levelDone = AchievementControl.GetLevelDoneAchiment(AchievementType.Type32, 0);
					break;
				case 33:
					AchievementControl.listAchi[i-1].archivnetType = AchievementType.Type33;
					AchievementControl.listAchi[i-1].scoreCurrent = AchievementControl.GetScoreAchiment(AchievementType.Type33, 0);
					AchievementControl.listAchi [i-1].levelDone = AchievementControl.GetLevelDoneAchiment(AchievementType.Type33, 0);
					break;
				case 34:
					AchievementControl.listAchi[i-1].archivnetType = AchievementType.Type34;
					AchievementControl.listAchi[i-1].scoreCurrent = AchievementControl.GetScoreAchiment(AchievementType.Type34, 0);
					AchievementControl.listAchi [i-1].levelDone = AchievementControl.GetLevelDoneAchiment(AchievementType.Type34, 0);
					break;
				case 35:
					AchievementControl.listAchi[i-1].archivnetType = AchievementType.Type35;
					AchievementControl.listAchi[i-1].scoreCurrent = AchievementControl.GetScoreAchiment(AchievementType.Type35, 0);
					AchievementControl.listAchi [i-1].levelDone = AchievementControl.GetLevelDoneAchiment(AchievementType.Type35, 0);
					break;
				case 36:
					AchievementControl.listAchi[i-1].archivnetType = AchievementType.Type36;
					AchievementControl.listAchi[i-1].scoreCurrent = AchievementControl.GetScoreAchiment(AchievementType.Type36, 0);
					AchievementControl.listAchi [i-1].levelDone = AchievementControl.GetLevelDoneAchiment(AchievementType.Type36, 0);
					break;
				case 37:
					AchievementControl.listAchi[i-1].archivnetType = AchievementType.Type37;
					AchievementControl.listAchi [i-1].scoreCurrent = AchievementControl.GetScoreAchiment(AchievementType.Type37, 0);
					AchievementControl.listAchi [i-1].levelDone = AchievementControl.GetLevelDoneAchiment(AchievementType.Type37, 0);
					break;
				case 38:
					AchievementControl.listAchi[i-1].archivnetType = AchievementType.Type38;
					AchievementControl.listAchi[i-1].scoreCurrent = AchievementControl.GetScoreAchiment(AchievementType.Type38, 0);
					AchievementControl.listAchi [i-1].levelDone = AchievementControl.GetLevelDoneAchiment(AchievementType.Type38, 0);
					break;
				case 39:
					AchievementControl.listAchi[i-1].archivnetType = AchievementType.Type39;
					AchievementControl.listAchi[i-1].scoreCurrent = AchievementControl.GetScoreAchiment(AchievementType.Type39, 0);
					AchievementControl.listAchi [i-1].levelDone = AchievementControl.GetLevelDoneAchiment(AchievementType.Type39, 0);
					break;
				case 40:
					AchievementControl.listAchi[i-1].archivnetType = AchievementType.Type40;
					AchievementControl.listAchi[i-1].scoreCurrent = AchievementControl.GetScoreAchiment(AchievementType.Type40, 0);
					AchievementControl.listAchi [i-1].levelDone = AchievementControl.GetLevelDoneAchiment(AchievementType.Type40, 0);
					break;
				case 41:
					AchievementControl.listAchi[i-1].archivnetType = AchievementType.Type41;
					// For types 41 to 49, levelDone is read first because the score query depends
					// on it.
					AchievementControl.listAchi[i-1].levelDone = AchievementControl.GetLevelDoneAchiment(AchievementType.Type41, 0);
					// The tier passed on is the next unfinished one, capped at 3. levelDone 0
					// gives tier 1, levelDone 2 gives tier 3, and levelDone 3 still gives tier 3.
					if(AchievementControl.listAchi[i-1].levelDone<3)
					{
						// The first argument is this type's number minus 40, so type 41 passes 1
						// and type 49 passes 9.
						AchievementControl.listAchi[i-1].scoreCurrent=AchievementControl.OnCountLevelTier(1,AchievementControl.listAchi[i-1].levelDone+1);	
					}
					else
					{
						AchievementControl.listAchi[i-1].scoreCurrent=AchievementControl.OnCountLevelTier(1,3);
					}
					break;
				case 42:
					AchievementControl.listAchi[i-1].archivnetType = AchievementType.Type42;
					// Same pattern as type 41, with 2 as the first argument.
					AchievementControl.listAchi[i-1].levelDone = AchievementControl.GetLevelDoneAchiment(AchievementType.Type42, 0);
					if(AchievementControl.listAchi[i-1].levelDone<3)
					{
						AchievementControl.listAchi[i-1].scoreCurrent=AchievementControl.OnCountLevelTier(2,AchievementControl.listAchi[i-1].levelDone+1);	
					}
					else
					{
						AchievementControl.listAchi[i-1].scoreCurrent=AchievementControl.OnCountLevelTier(2,3);
					}
					break;
				case 43:
					AchievementControl.listAchi[i-1].archivnetType = AchievementType.Type43;
					AchievementControl.listAchi[i-1].levelDone = AchievementControl.GetLevelDoneAchiment(AchievementType.Type43, 0);
					if(AchievementControl.listAchi[i-1].levelDone<3)
					{
						AchievementControl.listAchi[i-1].scoreCurrent=AchievementControl.OnCountLevelTier(3,AchievementControl.listAchi[i-1].levelDone+1);	
					}
					else
					{
						AchievementControl.listAchi[i-1].scoreCurrent=AchievementControl.OnCountLevelTier(3,3);
					}
					break;
				case 44:
					AchievementControl.listAchi[i-1].archivnetType = AchievementType.Type44;
					AchievementControl.listAchi[i-1].levelDone = AchievementControl.GetLevelDoneAchiment(AchievementType.Type44, 0);
					if(AchievementControl.listAchi[i-1].levelDone<3)
					{
						AchievementControl.listAchi[i-1].scoreCurrent=AchievementControl.OnCountLevelTier(4,AchievementControl.listAchi[i-1].levelDone+1);	
					}
					else
					{
						AchievementControl.listAchi[i-1].scoreCurrent=AchievementControl.OnCountLevelTier(4,3);
					}
					break;
				case 45:
					AchievementControl.listAchi[i-1].archivnetType = AchievementType.Type45;
					AchievementControl.listAchi[i-1].levelDone = AchievementControl.GetLevelDoneAchiment(AchievementType.Type45, 0);
					if(AchievementControl.listAchi[i-1].levelDone<3)
					{
						AchievementControl.listAchi[i-1].scoreCurrent=AchievementControl.OnCountLevelTier(5,AchievementControl.listAchi[i-1].levelDone+1);	
					}
					else
					{
						AchievementControl.listAchi[i-1].scoreCurrent=AchievementControl.OnCountLevelTier(5,3);
					}
					break;
				case 46:
					AchievementControl.listAchi[i-1].archivnetType = AchievementType.Type46;
					AchievementControl.listAchi[i-1].levelDone = AchievementControl.GetLevelDoneAchiment(AchievementType.Type46, 0);
					if(AchievementControl.listAchi[i-1].levelDone<3)
					{
						AchievementControl.listAchi[i-1].scoreCurrent=AchievementControl.OnCountLevelTier(6,AchievementControl.listAchi[i-1].levelDone+1);	
					}
					else
					{
						AchievementControl.listAchi[i-1].scoreCurrent=AchievementControl.OnCountLevelTier(6,3);
					}
					break;
				case 47:
					AchievementControl.listAchi[i-1].archivnetType = AchievementType.Type47;
					AchievementControl.listAchi[i-1].levelDone = AchievementControl.GetLevelDoneAchiment(AchievementType.Type47, 0);
					if(AchievementControl.listAchi[i-1].levelDone<3)
					{
						AchievementControl.listAchi[i-1].scoreCurrent=AchievementControl.OnCountLevelTier(7,AchievementControl.listAchi[i-1].levelDone+1);	
					}
					else
					{
						AchievementControl.listAchi[i-1].scoreCurrent=AchievementControl.OnCountLevelTier(7,3);
					}
					break;
				case 48:
					AchievementControl.listAchi[i-1].archivnetType = AchievementType.Type48;
					AchievementControl.listAchi[i-1].levelDone = AchievementControl.GetLevelDoneAchiment(AchievementType.Type48, 0);
					if(AchievementControl.listAchi[i-1].levelDone<3)
					{
						AchievementControl.listAchi[i-1].scoreCurrent=AchievementControl.OnCountLevelTier(8,AchievementControl.listAchi[i-1].levelDone+1);	
					}
					else
					{
						AchievementControl.listAchi[i-1].scoreCurrent=AchievementControl.OnCountLevelTier(8,3);
					}
					break;
				case 49:
					AchievementControl.listAchi[i-1].archivnetType = AchievementType.Type49;
					AchievementControl.listAchi[i-1].levelDone = AchievementControl.GetLevelDoneAchiment(AchievementType.Type49, 0);
					if(AchievementControl.listAchi[i-1].levelDone<3)
					{
						AchievementControl.listAchi[i-1].scoreCurrent=AchievementControl.OnCountLevelTier(9,AchievementControl.listAchi[i-1].levelDone+1);	
					}
					else
					{
						AchievementControl.listAchi[i-1].scoreCurrent=AchievementControl.OnCountLevelTier(9,3);
					}
					break;
				case 50:
					AchievementControl.listAchi[i-1].archivnetType = AchievementType.Type50;
					// From type 50 onward every case returns to the plain stored score and level
					// at index 0.
					AchievementControl.listAchi [i-1].scoreCurrent = AchievementControl.GetScoreAchiment(AchievementType.Type50, 0);
					AchievementControl.listAchi [i-1].levelDone = AchievementControl.GetLevelDoneAchiment(AchievementType.Type50, 0);
					break;
				case 51:
					AchievementControl.listAchi[i-1].archivnetType = AchievementType.Type51;
					AchievementControl.listAchi [i-1].scoreCurrent = AchievementControl.GetScoreAchiment(AchievementType.Type51, 0);
					AchievementControl.listAchi [i-1].levelDone = AchievementControl.GetLevelDoneAchiment(AchievementType.Type51, 0);
					break;
				case 52:
					AchievementControl.listAchi[i-1].archivnetType = AchievementType.Type52;
					AchievementControl.listAchi [i-1].scoreCurrent = AchievementControl.GetScoreAchiment(AchievementType.Type52, 0);
					AchievementControl.listAchi [i-1].levelDone = AchievementControl.GetLevelDoneAchiment(AchievementType.Type52, 0);
					break;
				case 53:
					AchievementControl.listAchi[i-1].archivnetType = AchievementType.Type53;
					AchievementControl.listAchi [i-1].scoreCurrent = AchievementControl.GetScoreAchiment(AchievementType.Type53, 0);
					AchievementControl.listAchi [i-1].levelDone = AchievementControl.GetLevelDoneAchiment(AchievementType.Type53, 0);
					break;
				case 54:
					AchievementControl.listAchi[i-1].archivnetType = AchievementType.Type54;
					AchievementControl.listAchi [i-1].scoreCurrent = AchievementControl.GetScoreAchiment(AchievementType.Type54, 0);
					AchievementControl.listAchi [i-1].levelDone = AchievementControl.GetLevelDoneAchiment(AchievementType.Type54, 0);
					break;
				case 55:
					AchievementControl.listAchi[i-1].archivnetType = AchievementType.Type55;
					AchievementControl.listAchi [i-1].scoreCurrent = AchievementControl.GetScoreAchiment(AchievementType.Type55, 0);
					AchievementControl.listAchi [i-1].levelDone = AchievementControl.GetLevelDoneAchiment(AchievementType.Type55, 0);
					break;
				case 56:
					AchievementControl.listAchi[i-1].archivnetType = AchievementType.Type56;
					AchievementControl.listAchi [i-1].scoreCurrent = AchievementControl.GetScoreAchiment(AchievementType.Type56, 0);
					AchievementControl.listAchi [i-1].levelDone = AchievementControl.GetLevelDoneAchiment(AchievementType.Type56, 0);
					break;
				case 57:
					AchievementControl.listAchi[i-1].archivnetType = AchievementType.Type57;
					AchievementControl.listAchi [i-1].scoreCurrent = AchievementControl.GetScoreAchiment(AchievementType.Type57, 0);
					AchievementControl.listAchi [i-1].levelDone = AchievementControl.GetLevelDoneAchiment(AchievementType.Type57, 0);
					break;
				case 58:
					AchievementControl.listAchi[i-1].archivnetType = AchievementType.Type58;
					AchievementControl.listAchi [i-1].scoreCurrent = AchievementControl.GetScoreAchiment(AchievementType.Type58, 0);
					AchievementControl.listAchi [i-1].levelDone = AchievementControl.GetLevelDoneAchiment(AchievementType.Type58, 0);
					break;
				case 59:
					AchievementControl.listAchi[i-1].archivnetType = AchievementType.Type59;
					AchievementControl.listAchi [i-1].scoreCurrent = AchievementControl.GetScoreAchiment(AchievementType.Type59, 0);
					AchievementControl.listAchi [i-1].levelDone = AchievementControl.GetLevelDoneAchiment(AchievementType.Type59, 0);
					break;
				case 60:
					AchievementControl.listAchi[i-1].archivnetType = AchievementType.Type60;
					AchievementControl.listAchi [i-1].scoreCurrent = AchievementControl.GetScoreAchiment(AchievementType.Type60, 0);
					AchievementControl.listAchi [i-1].levelDone = AchievementControl.GetLevelDoneAchiment(AchievementType.Type60, 0);
					break;
				case 61:
					AchievementControl.listAchi[i-1].archivnetType = AchievementType.Type61;
					AchievementControl.listAchi [i-1].scoreCurrent = AchievementControl.GetScoreAchiment(AchievementType.Type61, 0);
					AchievementControl.listAchi [i-1].levelDone = AchievementControl.GetLevelDoneAchiment(AchievementType.Type61, 0);
					break;
				}

			}
		}
		// Closes the shared connection once, after all 61 types have been read.
		_conn.Close();
		// Closes only the reader from the final query, type 61.
		_reader.Close();

		// The popup becomes active only once the whole table is populated.
		achievementPopup.SetActive (true);
	}

	/// <summary>
	/// Opens the popup on the achievements tab and hands the tapped item's type to
	/// AchievementControl.OnSetChildOrder.
	/// </summary>
	public void onShowAchievement(AchievementItem item)
	{
		// Records the first visit once. The key is only created, never incremented.
		// OnApplicationPause checks the same key.
		if(!PlayerPrefs.HasKey("FirstClickAchi"))
		{
			PlayerPrefs.SetInt("FirstClickAchi",1);
		}

		SoundManager.instance.SoundButtonClick ();
		// Activates the popup and resets its scroll view before the tab is switched.
		AchievementControl.intance.ActivePopup ();
		AchievementControl.intance.FixScrollView ();
		// The higher sortingOrder (9 versus 8) draws the achievement canvas above the daily-task
		// canvas.
		DailyTaskControl.intance.achivement.GetComponent<Canvas>().sortingOrder=9;
		DailyTaskControl.intance.dailyTask.GetComponent<Canvas>().sortingOrder=8;
		// Index 1 of btnActive is the achievement button and index 0 the daily-task button.
		// Exactly one of them is left active.
		DailyTaskControl.intance.btnActive[1].SetActive (true);
		DailyTaskControl.intance.btnActive[0].SetActive(false);
		// Shows the achievement tab content and hides the daily-task content, matching the canvas
		// order set just above.
		DailyTaskControl.intance.tapDailyTask.SetActive (false);
		DailyTaskControl.intance.tapAchivement.SetActive (true);

		AchievementControl.intance.OnSetChildOrder (item.archivnetType);
		// Hides the daily goal progress, which belongs to the daily-task tab.
		DailyTaskControl.intance.OnDeactiveDailyGoalProgress ();
	}

	/// <summary>
	/// Mirror of onShowAchievement for the daily-task tab. Unlike that method and ClickButton, it
	/// does not set the FirstClickAchi key.
	/// </summary>
	public void onShowDailyGoal(DailyItem item)
	{
		SoundManager.instance.SoundButtonClick ();
		AchievementControl.intance.ActivePopup ();
		AchievementControl.intance.FixScrollView ();
		// Raises the daily-task canvas to 9 and lowers achievements to 8, the reverse of
		// onShowAchievement.
		DailyTaskControl.intance.dailyTask.GetComponent<Canvas>().sortingOrder=9;
		DailyTaskControl.intance.achivement.GetComponent<Canvas>().sortingOrder=8;
		DailyTaskControl.intance.btnActive[0].SetActive (true);
		DailyTaskControl.intance.btnActive[1].SetActive(false);
		DailyTaskControl.intance.tapDailyTask.SetActive (true);
		DailyTaskControl.intance.tapAchivement.SetActive (false);

		// Passes the tapped daily item's type to DailyTaskControl.OnSetChildOrder.
		DailyTaskControl.intance.OnSetChildOrder (item.dailyType);
		// Shows the daily goal progress, which onShowAchievement hides.
		DailyTaskControl.intance.OnActiveDailyGoalProgress ();
	}

	/// <summary>
	/// Handler for the main button that opens the popup. It chooses the starting tab from pending
	/// claim counts.
	/// </summary>
	public void ClickButton()
	{
		// Same one-time first-click marker that onShowAchievement sets.
		if(!PlayerPrefs.HasKey("FirstClickAchi"))
		{
			PlayerPrefs.SetInt("FirstClickAchi",1);
		}
		SoundManager.instance.SoundButtonClick ();
		Debug.Log("Daily_challenge_screen_opened ");
		// Reports the screen opening to analytics. The Debug.Log line above only writes to the
		// console.
		UnityAnalyticsManager.Daily_challenge_screen_opened ();
		AchievementControl.intance.ActivePopup ();
		AchievementControl.intance.FixScrollView ();
		// Both scroll views are reset because either tab may be the one shown.
		DailyTaskControl.intance.FixScrollView ();

		// Claimable daily tasks take priority: any positive numberClaimDaily opens the daily-task
		// tab, whatever the achievement count is.
		if(PlayerPrefsX.GetInt("numberClaimDaily",0)>0)
		{
			// Puts the daily-task canvas on top, with sortingOrder 9 over 8.
			DailyTaskControl.intance.dailyTask.GetComponent<Canvas>().sortingOrder=9;
			DailyTaskControl.intance.achivement.GetComponent<Canvas>().sortingOrder=8;
			DailyTaskControl.intance.btnActive[0].SetActive (true);
			DailyTaskControl.intance.btnActive[1].SetActive(false);
			DailyTaskControl.intance.tapDailyTask.SetActive (true);
			DailyTaskControl.intance.tapAchivement.SetActive (false);
			DailyTaskControl.intance.OnActiveDailyGoalProgress ();
		}
		else
		{
			// Reached only when no daily claims are pending. A positive achievement claim count
			// then opens the achievements tab.
			if(PlayerPrefsX.GetInt("numberClaimAchi",0)>0)
			{
				// Puts the achievement canvas on top, with the same button and tab switching as in
				// onShowAchievement.
				DailyTaskControl.intance.achivement.GetComponent<Canvas>().sortingOrder=9;
				DailyTaskControl.intance.dailyTask.GetComponent<Canvas>().sortingOrder=8;
				DailyTaskControl.intance.btnActive[1].SetActive (true);
				DailyTaskControl.intance.btnActive[0].SetActive(false);
				DailyTaskControl.intance.tapDailyTask.SetActive (false);
				DailyTaskControl.intance.tapAchivement.SetActive (true);
				DailyTaskControl.intance.OnDeactiveDailyGoalProgress ();
			}
			else
			{
				// With nothing claimable in either list, the popup falls back to the daily-task
				// tab.
				DailyTaskControl.intance.dailyTask.GetComponent<Canvas>().sortingOrder=9;
				DailyTaskControl.intance.achivement.GetComponent<Canvas>().sortingOrder=8;
				DailyTaskControl.intance.btnActive[0].SetActive (true);
				DailyTaskControl.intance.btnActive[1].SetActive (false);
				DailyTaskControl.intance.tapDailyTask.SetActive (true);
				DailyTaskControl.intance.tapAchivement.SetActive (false);
				DailyTaskControl.intance.OnActiveDailyGoalProgress ();
			}
		}

		// Reapplies the localized names in both lists each time the popup opens.
		AchievementControl.intance.TranslateAllName ();
		DailyTaskControl.intance.TranslateAllName ();
		// Logs the click as an analytics event with value 1.
		GameSetting.LogEvent ("Click_button_Achievement", 1f);
	}




	/// <summary>
	/// Returns 1 when every upgrade key of the given restaurant is at level 3 or higher, otherwise
	/// 0. Start adds the results for restaurants 1 to 9 to get the type 16 score.
	/// </summary>
	public int UpgradeComplete(int idRestaurant)
	{
		switch (idRestaurant) {
		case 1:
			// The first key below 3 ends the method with 0. A key that was never saved reads as 0
			// through the default argument and also counts as incomplete.
			for (int j = 0; j < KeyUpgrade.ListKeyUpradeShop1.Length; j++) {
				if (PlayerPrefsX.GetInt (KeyUpgrade.ListKeyUpradeShop1 [j], 0) < 3) {
					return 0;
				}
			}

			// A restaurant whose keys all passed breaks out of the switch and reaches the return
			// of 1. An empty key list also does.
			break;

		case 2:

			// Cases 2 through 9 repeat the case 1 check, each against its own
			// KeyUpgrade.ListKeyUpradeShop list.
			for (int j = 0; j < KeyUpgrade.ListKeyUpradeShop2.Length; j++) {
				if (PlayerPrefsX.GetInt (KeyUpgrade.ListKeyUpradeShop2 [j], 0) < 3) {
					return 0;
				}
			}
			break;

		case 3:


			for (int j = 0; j < KeyUpgrade.ListKeyUpradeShop3.Length; j++) {
				if (PlayerPrefsX.GetInt (KeyUpgrade.ListKeyUpradeShop3 [j], 0) < 3) {
					return 0;
				}
			}

			break;
		case 4:

			for (int j = 0; j < KeyUpgrade.ListKeyUpradeShop4.Length; j++) {
				if (PlayerPrefsX.GetInt (KeyUpgrade.ListKeyUpradeShop4 [j], 0) < 3) {
					return 0;
				}
			}
			break;

		case 5:

			for (int j = 0; j < KeyUpgrade.ListKeyUpradeShop5.Length; j++) {
				if (PlayerPrefsX.GetInt (KeyUpgrade.ListKeyUpradeShop5 [j], 0) < 3) {
					return 0;
				}
			}
			break;

		case 6:


			for (int j = 0; j < KeyUpgrade.ListKeyUpradeShop6.Length; j++) {
				if (PlayerPrefsX.GetInt (KeyUpgrade.ListKeyUpradeShop6 [j], 0) < 3) {
					return 0;
				}
			}

			break;

		case 7:

			for (int j = 0; j < KeyUpgrade.ListKeyUpradeShop7.Length; j++) {
				if (PlayerPrefsX.GetInt (KeyUpgrade.ListKeyUpradeShop7 [j], 0) < 3) {
					return 0;
				}
			}
			break;

		case 8:

			for (int j = 0; j < KeyUpgrade.ListKeyUpradeShop8.Length; j++) {
				if (PlayerPrefsX.GetInt (KeyUpgrade.ListKeyUpradeShop8 [j], 0) < 3) {
					return 0;
				}
			}

			break;
		case 9:

			for (int j = 0; j < KeyUpgrade.ListKeyUpradeShop9.Length; j++) {
				if (PlayerPrefsX.GetInt (KeyUpgrade.ListKeyUpradeShop9 [j], 0) < 3) {
					return 0;
				}
			}
			break;
		// An id outside 1 to 9 checks no keys and therefore also returns 1.
		default:
			break;
		}
		// Reached only when no key was below 3, or when the id matched no case.
		return 1;
	}

	/// <summary>
	/// Sums the saved star counts of the level range that belongs to the given restaurant. Levels
	/// with no saved value add 0.
	/// </summary>
	public int TotalStar(int idRestaurant)
	{
		// Stays 0 for ids outside 1 to 7, because the default case adds nothing.
		int count=0;
		switch (idRestaurant) {
		case 1:
			// Restaurant 1 covers levels 1 to 15 (15 levels) and restaurant 2 covers 16 to 40 (25
			// levels). Restaurants 3 to 6 each cover 30 levels, from 41 up to 160.
			for (int i = 1; i < 16; i++) {
				// Each star key is numberStar followed by the level number, for example
				// numberStar16 for the first level of restaurant 2.
				count = count + PlayerPrefsX.GetInt ("numberStar" + i, 0);
			}
			break;

		case 2:
			for (int i = 16; i < 41; i++) {
				count = count + PlayerPrefsX.GetInt ("numberStar" + i, 0);
			}
			break;

		case 3:
			for (int i = 41; i < 71; i++) {
				count = count + PlayerPrefsX.GetInt ("numberStar" + i, 0);
			}
			break;
		case 4:
			for (int i = 71; i < 101; i++) {
				count = count + PlayerPrefsX.GetInt ("numberStar" + i, 0);
			}
			break;
		case 5:
			for (int i = 101; i < 131; i++) {
				count = count + PlayerPrefsX.GetInt ("numberStar" + i, 0);
			}
			break;
		case 6:
			for (int i = 131; i < 161; i++) {
				count = count + PlayerPrefsX.GetInt ("numberStar" + i, 0);
			}
			break;
		case 7:
			// The only inclusive bound. Restaurant 7 covers levels 161 to 250, which is 90 levels.
			for (int i = 161; i <= 250; i++) {
				count = count + PlayerPrefsX.GetInt ("numberStar" + i, 0);
			}
			break;

		default:
			break;
		}
		return count;
	}

	// ket noi include cac file sqlite
	private void ConnectDB()
	{
		// Decides where the database file lives, copies it out of the packaged assets when it is
		// missing, and opens _conn. A saved path override takes precedence when its file exists.
		try {
			// Android uses the writable persistent data folder. Other platforms read the file next
			// to the application data.
			if(Application.platform!=RuntimePlatform.Android)
			{
				path = Application.dataPath +"/"+GameConstan.dataName;
			}
			else
			{
				path = Application.persistentDataPath + "/"+GameConstan.dataName;
			}
			// Copies the file only when none exists, so an existing file is never overwritten.
			if(!File.Exists(path))
			{
				// The jar:file URL with !/assets/ reads the copy packed inside the Android APK.
				WWW load = new WWW("jar:file://" + Application.dataPath + "!/assets/" +GameConstan.dataName);
				// Spins on the main thread until the WWW load finishes. The frame is blocked for
				// the whole read.
				while(!load.isDone){}
				// Writes the loaded bytes to the chosen path, so later runs skip the copy step.
				File.WriteAllBytes(path,load.bytes);
			}

			// A stored PATH_DATABASE1.1.1 path is used only if that file is actually present.
			// Otherwise the computed path is used.
			if (PlayerPrefs.HasKey("PATH_DATABASE1.1.1") && File.Exists(PlayerPrefs.GetString("PATH_DATABASE1.1.1")))
			{
				// Sqlite connection strings name the file with the URI=file: prefix.
				_conn = new SqliteConnection("URI=file:" +PlayerPrefs.GetString("PATH_DATABASE1.1.1"));
			}
			else
			{
				_conn = new SqliteConnection("URI=file:" + path);
			}
			// Opens the connection that Start then uses for every query.
			_conn.Open();
		} catch (System.Exception ex) {
			// Any failure is only logged and not rethrown, so Start carries on with whatever state
			// _conn was left in.
			Debug.Log(ex.ToString());
		}

	}
}
