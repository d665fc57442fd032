/*
 * Shows a popup in one of two layouts: an update notice when GameConstan.isWhatNewShow is set and
 * isCommingSoon is not, and a coming-soon notice otherwise. OnEnable plays the open animation and
 * Start picks the layout. ClickOK and Close record the choice in PlayerPrefs and scale the popup
 * away.
 */
using DG.Tweening;
using GameSupport;
using System;
using UnityEngine;
using UnityEngine.UI;

public class WhatNew : MonoBehaviour
{
	public Text[] Lable;

	public Text[] ContentText;

	[SerializeField]
	private Text txtNewlv;

	private bool setColor;

	private float value;

	public GameObject[] icon;

	public GameObject[] textLable;

	public GameObject update;

	public GameObject great;

	public GameObject CancelUpdate;

	public GameObject CancelComing;

	public static bool isCommingSoon;

	public static WhatNew intance;

	public Image imgBlack;

	public GameObject panelObject;

	public string URL_link = "http://newsletter.example/signup";

	private void OnEnable()
	{
		LocalizationText.GetLanguage();
		base.transform.localScale = Vector3.one;
		panelObject.transform.localScale = Vector3.zero;
		imgBlack.gameObject.SetActive(true);
		// SetUpdate(true) runs these tweens on unscaled time, so the popup opens even while
		// Time.timeScale is 0.
		panelObject.transform.DOScale(GameSupportUI.startScale, GameSupportUI.timeStart).SetEase(Ease.OutBack).SetUpdate(true)
			.OnComplete(delegate
			{
				panelObject.transform.DOScale(GameSupportUI.realScale, GameSupportUI.timeStart2).SetUpdate(true);
			});
	}

	private void Start()
	{
		intance = this;
		Lable[2].text = "Version : " + PlayerPrefs.GetString("Version");
		if (!GameConstan.isWhatNewShow || isCommingSoon)
		{
			Lable[2].gameObject.SetActive(false);
			icon[1].SetActive(true);
			icon[2].SetActive(false);
			textLable[1].SetActive(true);
			update.SetActive(false);
			great.SetActive(true);
		}
		else if (GameConstan.isWhatNewShow)
		{
			Lable[2].gameObject.SetActive(true);
			icon[0].SetActive(true);
			icon[2].SetActive(true);
			textLable[0].SetActive(true);
			update.SetActive(true);
			great.SetActive(false);
		}
	}

	private void Update()
	{
		// Hides this popup whenever the bonus tutorial is showing.
		if(TutorialBonus.intance != null && TutorialBonus.intance.gameObject.active)
		{
			gameObject.SetActive(false);
		}
	}

	public void ClickOK(int i)
	{
		// The argument is replaced: the update layout opens the store page, and otherwise URL_link
		// opens.
		if (!GameConstan.isWhatNewShow)
		{
			i = 1;
		}
		else if (GameConstan.isWhatNewShow)
		{
			i = 0;
		}
		switch (i)
		{
		case 0:
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.cookit");
			break;
		case 1:
			Application.OpenURL(URL_link);
			break;
		}
		// Keyed by the saved version string, so each new version starts as unclicked.
		PlayerPrefs.SetInt("click_what_new" + PlayerPrefs.GetString("Version"), 1);
		PlayerPrefs.Save();
		Close(0);
	}

	public void Close(int i)
	{
		SoundManager.instance.SoundButtonClick();
		isCommingSoon = false;
		int clickCount = PlayerPrefs.GetInt("click_ComingSoon");
		// Only Close(1) counts toward click_ComingSoon; ClickOK closes with 0.
		if (i == 1)
		{
			clickCount++;
			PlayerPrefs.SetInt("click_ComingSoon", clickCount);
		}
		imgBlack.gameObject.SetActive(false);
		// The backdrop hides at once, while the panel deactivates only when the shrink finishes.
		base.transform.DOScale(GameSupportUI.endScale, GameSupportUI.timeClose).SetUpdate(true).OnComplete(delegate
		{
			base.gameObject.SetActive(false);
		});
		// Runs right away, not after the closing tween.
		if ((bool)MapController.instance)
		{
			MapController.instance.CheckWhatNew();
		}
	}
}
