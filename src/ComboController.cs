/*
 * Plays a popup for a combo of 3, 4 or 5, taking the animation, sound and coin reward from
 * GameSetting. After 2.5 seconds it pays the coins unless a win, lose or buy screen is up, then
 * destroys itself.
 */
using Spine.Unity;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ComboController : MonoBehaviour {

	public Text textCoin;
	public Text textCombo;
	public int numberCombo;
	public int numberCoins;
	public GameObject conbo;
	[SerializeField] private SkeletonAnimation animCombo;
	string combo3 = "idle3";
	string combo4 = "idle4";
	string combo5 = "idle5";
	[SerializeField] private AudioClip comboX3;
	[SerializeField] private AudioClip comboX4;
	[SerializeField] private AudioClip comboX5;
	[SerializeField] private AudioSource audio;

	// Use this for initialization
	void Start()
	{
		textCombo.text = "+" + numberCombo;
		// Other combo counts set no animation or clip and keep numberCoins as set in the
		// inspector.
		if (numberCombo == 3)
		{
			numberCoins = GameSetting.rewardCombo3;
			animCombo.state.SetAnimation(0, combo3, false);
			audio.clip = comboX3;
		}
		else if (numberCombo == 4)
		{
			numberCoins = GameSetting.rewardCombo4;
			animCombo.state.SetAnimation(0, combo4, false);
			audio.clip = comboX4;
		}
		else if (numberCombo == 5)
		{
			numberCoins = GameSetting.rewardCombo5;
			animCombo.state.SetAnimation(0, combo5, false);
			audio.clip = comboX5;
		}

		if (conbo)
		{
			// Pops the combo to 1.3 scale in 0.25 s, holds it two seconds, then shrinks it over
			// five, while the coin text rises to local y 400.
			LeanTween.scale(conbo, new Vector3(1.3f, 1.3f, 1), 0.25f).setOnComplete(() =>
			{
				LeanTween.scale(conbo, new Vector3(1.3f, 1.3f, 1), 2f).setOnComplete(() => { LeanTween.scale(conbo, Vector3.zero, 5f); });

				LeanTween.moveLocalY(textCoin.gameObject, 400, 0.5f).setEase(LeanTweenType.easeOutBack);
			});
		}

		StartCoroutine(DestroyObject());
		audio.volume = SettingSoundMusic.volumSound;
		audio.Play();
	}

	IEnumerator DestroyObject()
	{
		yield return new WaitForSeconds(2.5f);
		// The popup is destroyed either way, but coins are added only with no win or lose screen,
		// no active buy prompt and no active NeedBuyTime1 object.
		if (GameLost.intance == null && GameWin.intance == null && GameManage.instance._CusBuyTime.active == false && GameManage.instance._CusBuy.active == false)
		{
			GameObject cushion = GameObject.Find("Canvas/NeedBuyTime1");
			if (cushion == null)
			{
				GameSetting.Current_Coins += numberCoins;
				// numCombo keeps a separate tally of coins earned from combos.
				GameSetting.numCombo += numberCoins;
				TopBar.instance.updateProgressCoin();
			}


		}

		Destroy(gameObject);
	}


}
