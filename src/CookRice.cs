/*
 * Plays the rice-cooking Spine animation, then shows the cooked rice portions and resets the pan
 * state. OnEnable picks the clip from GameSetting.PanSushiUp and doubles playback speed under fast
 * cooking. DoneCookRice clears the clip and deactivates the object, so the next enable starts
 * fresh.
 */
using Spine.Unity;
using UnityEngine;

public class CookRice : MonoBehaviour
{
	public SkeletonAnimation skeleton;

	protected GameManage _manage;

	private float timeAnim;

	protected GameManage Manage
	{
		get
		{
			if (_manage == null)
			{
				_manage = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameManage>();
			}
			return _manage;
		}
	}

	private void OnEnable()
	{
		timeAnim = GameSetting.TimeRice;
		if (GameConstan.fastCooking)
		{
			timeAnim = GameSetting.TimeRice / 2f;
			skeleton.timeScale = 2f;
		}
		// Values outside 1–3 leave the previous AnimationName in place.
		switch (GameSetting.PanSushiUp)
		{
		case 1:
			skeleton.AnimationName = "rise_1";
			break;
		case 2:
			skeleton.AnimationName = "rise_2";
			break;
		case 3:
			skeleton.AnimationName = "rise_3";
			break;
		}
	}

	public void DoneCookRice()
	{
		// Upgrade level 1 shows one rice slot and level 2 shows two; any other value shows all
		// three.
		if (GameSetting.PanSushiUp == 1)
		{
			ItemFood.intance.riceCook[0].SetActive(value: true);
		}
		else if (GameSetting.PanSushiUp == 2)
		{
			ItemFood.intance.riceCook[0].SetActive(value: true);
			ItemFood.intance.riceCook[1].SetActive(value: true);
		}
		else
		{
			ItemFood.intance.riceCook[0].SetActive(value: true);
			ItemFood.intance.riceCook[1].SetActive(value: true);
			ItemFood.intance.riceCook[2].SetActive(value: true);
		}
		Manage.SetState_Round_Pan["Meat0"] = 0;
		if (TutorialRes4.isTutorial && (bool)TutorialRes4.instance && GameSetting.Num_Levels == 131)
		{
			TutorialRes4.instance.SetStep(3);
		}
		skeleton.AnimationName = string.Empty;
		base.gameObject.SetActive(value: false);
	}
}
