/*
 * Holds the data for one daily goal, which DailyItem.DailyCreat copies field by field onto a list
 * row.
 */
using UnityEngine;
using UnityEngine.UI;

public class DailyObject {
	public string name;
	public string content;
	public int level1;
	public int level2;
	public Image iconReward;
	public int reward1;
	public int reward2;
	public int reward3;
	public int scoreCurrent;
	public int levelDone;

	public DailyType dailyType;
    public int [] excludeID;
	/// <summary>
	/// Default reward for the parameterless constructor; the full constructor replaces it with the
	/// one passed in.
	/// </summary>
	public ModelReward reward= new ModelReward();
    public int unlockAt;
    public int IsEndLess;

    /// <summary>
    /// level2 comes after levelDoneObj rather than next to level1Obj, so callers must keep that
    /// order.
    /// </summary>
    public DailyObject(DailyType dailyTypeObj, string nameObj, string contentObj, int level1Obj,  int reward1Obj, int reward2Obj, int reward3Obj, int scoreCurrentObj, int levelDoneObj, int level2, int unlockAt,int IsEndLess, ModelReward reward){
		this.dailyType = dailyTypeObj;
		this.name = nameObj;
		this.content = contentObj;
		this.level1 = level1Obj;
		this.level2 = level2;
		this.reward1 = reward1Obj;
		this.reward2 = reward2Obj;
		this.reward3 = reward3Obj;
		this.scoreCurrent = scoreCurrentObj;
		this.levelDone = levelDoneObj;
        this.unlockAt = unlockAt;
        this.IsEndLess = IsEndLess;
        this.reward = reward;
    }

	public DailyObject(){		
	}
}
