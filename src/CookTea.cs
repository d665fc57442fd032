/*
 * Shows a tea machine brewing animation, then reveals a finished cup ready to be dragged. OnEnable
 * plays the brewing sound, picks the clip and speed from GameSetting.TeaMachineUp, hides the tea
 * image and lights teaLed. The done methods reverse this. They set the drag id to 35, take the cup
 * sprite from GameSetting.TeaUp and deactivate the machine.
 */
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public class CookTea : MonoBehaviour
{
	[SerializeField]
	private Image imageTea;

	[SerializeField]
	private Image imageCup;

	[SerializeField]
	private DragOderFood4 dragOrder;

	[SerializeField]
	private SkeletonAnimation skeleton;

	[SerializeField]
	private GameObject teaLed;

	public float timeAnim;

	public AudioSource audio;

	private int numberfix;

	private void OnEnable()
	{
		audio.volume = SettingSoundMusic.volumSound;
		audio.Play();
		// Higher machine levels play slower: 0.9, 0.8 and 0.7. Fast cooking doubles each of these
		// and halves timeAnim.
		switch (GameSetting.TeaMachineUp)
		{
		case 1:
			skeleton.AnimationName = "tea1";
			skeleton.timeScale = 0.9f;
			timeAnim = GameSetting.TimeTea;
			if (GameConstan.fastCooking)
			{
				timeAnim = GameSetting.TimeTea / 2f;
				skeleton.timeScale = 1.8f;
			}
			break;
		case 2:
			skeleton.timeScale = 0.8f;
			timeAnim = GameSetting.TimeTea;
			if (GameConstan.fastCooking)
			{
				timeAnim = GameSetting.TimeTea / 2f;
				skeleton.timeScale = 1.6f;
			}
			skeleton.AnimationName = "tea2";
			break;
		case 3:
			skeleton.timeScale = 0.7f;
			timeAnim = GameSetting.TimeTea;
			if (GameConstan.fastCooking)
			{
				timeAnim = GameSetting.TimeTea / 2f;
				skeleton.timeScale = 1.4f;
			}
			skeleton.AnimationName = "tea3";
			break;
		}
		imageTea.enabled = false;
		teaLed.SetActive(value: true);
	}

	public void DoneCookTea()
	{
		imageTea.enabled = true;
		dragOrder.idFood = 35;
		skeleton.AnimationName = string.Empty;
		imageCup.sprite = FoodManage4.instance.GetSPriteAtlas("tea", GameSetting.TeaUp);
		base.gameObject.SetActive(value: false);
		teaLed.SetActive(value: false);
		SoundManager.instance.Sound_dinkDone();
	}

	/// <summary>
	/// Same as DoneCookTea, but without the completion sound.
	/// </summary>
	public void DoneCookTeaFirst()
	{
		imageTea.enabled = true;
		dragOrder.idFood = 35;
		skeleton.AnimationName = string.Empty;
		imageCup.sprite = FoodManage4.instance.GetSPriteAtlas("tea", GameSetting.TeaUp);
		base.gameObject.SetActive(value: false);
		teaLed.SetActive(value: false);
	}
}
