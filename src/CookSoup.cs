/*
 * Plays the soup pot animation and, when it is done, places soup bowls into free serving slots.
 * OnEnable picks the clip from GameSetting.PanSoupUp and speeds it up under fast cooking.
 * DoneCookSoup fills up to that many Manage.Fried slots and marks them taken in List_Fried. It
 * then sets the machine state back to 0 and hides itself.
 */
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public class CookSoup : MonoBehaviour
{
	[SerializeField]
	private SkeletonAnimation skeleton;

	private float timeAnim;

	protected GameManage _manage;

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
		timeAnim = GameSetting.TimeSoup;
		if (GameConstan.fastCooking)
		{
			timeAnim = GameSetting.TimeSoup / 2f;
			skeleton.timeScale = 2f;
		}
		switch (GameSetting.PanSoupUp)
		{
		case 1:
			skeleton.AnimationName = "supe_1";
			break;
		case 2:
			skeleton.AnimationName = "supe_2";
			break;
		case 3:
			skeleton.AnimationName = "supe_3";
			break;
		}
	}

	/// <summary>
	/// A slot is free when its List_Fried entry ("Fried0", "Fried1", …) is 0, and occupied slots
	/// are skipped. For example, at level 2 with Fried0 already taken, only Fried1 is filled. Each
	/// filled slot gets the soup sprite and idFood 33.
	/// </summary>
	public void DoneCookSoup()
	{
		if (GameSetting.PanSoupUp == 1)
		{
			if (Manage.List_Fried["Fried0"] == 0)
			{
				Manage.List_Fried["Fried0"] = 1;
				Manage.Fried[0].SetActive(value: true);
				Manage.Fried[0].GetComponent<Image>().sprite = FoodManage4.instance.GetSPriteAtlas("soup-1", GameSetting.PanSoupUp);
				Manage.Fried[0].GetComponent<DragOderFood4>().idFood = 33;
				LeanTween.scale(Manage.Fried[0], new Vector3(1.15f, 1.1f, 1f), 0.2f).setOnComplete((System.Action)delegate
				{
					LeanTween.scale(Manage.Fried[0], Vector3.one, 0.2f);
				});
			}
		}
		else if (GameSetting.PanSoupUp == 2)
		{
			for (int i = 0; i < 2; i++)
			{
				if (Manage.List_Fried["Fried" + i] == 0)
				{
					// Every iteration's lambda shares the loop variable, so the completion
					// callback needs this per-iteration copy to scale the right slot back.
					int index = i;
					Manage.List_Fried["Fried" + i] = 1;
					Manage.Fried[i].SetActive(value: true);
					Manage.Fried[i].GetComponent<Image>().sprite = FoodManage4.instance.GetSPriteAtlas("soup-1", GameSetting.PanSoupUp);
					Manage.Fried[i].GetComponent<DragOderFood4>().idFood = 33;
					LeanTween.scale(Manage.Fried[i], new Vector3(1.15f, 1.1f, 1f), 0.2f).setOnComplete((System.Action)delegate
					{
						LeanTween.scale(Manage.Fried[index], Vector3.one, 0.2f);
					});
				}
			}
		}
		else
		{
			// At level 3 the slots are filled without the bounce tween.
			for (int j = 0; j < 3; j++)
			{
				if (Manage.List_Fried["Fried" + j] == 0)
				{
					Manage.List_Fried["Fried" + j] = 1;
					Manage.Fried[j].SetActive(value: true);
					Manage.Fried[j].GetComponent<Image>().sprite = FoodManage4.instance.GetSPriteAtlas("soup-1", GameSetting.PanSoupUp);
					Manage.Fried[j].GetComponent<DragOderFood4>().idFood = 33;
				}
			}
		}
		Manage.StateMachine["Machine"] = 0;
		skeleton.AnimationName = string.Empty;
		base.gameObject.SetActive(value: false);
	}
}
