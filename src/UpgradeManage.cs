using DG.Tweening;
using GameSupport;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UpgradeManage : MonoBehaviour
{
	public static UpgradeManage intance = null;

	public List<int> listIndexRecoment = new List<int>();

	public AudioSource audio;

	public GameObject canvas;

	public DragProductUpgrade[] productUpgrade;

	public DragProductUpgrade1[] productUpgrade1;

	public DragProductUpgrade2[] productUpgrade2;

	public DragProductUpgrade4[] productUpgrade4;

	public DragProductUpgrade5[] productUpgrade5;

	public DragProductUpgrade6[] productUpgrade6;

	public DragProductUpgrade7[] productUpgrade7;

	public DragProductUpgrade8[] productUpgrade8;

	public DragProductUpgrade9[] productUpgrade9;

	public GameObject PopupInfo;

	public GameObject btnDecorate;

	public static bool isEffectUpgrade;

	private void Awake()
	{
		intance = this;
	}

	private void Start()
	{
		isEffectUpgrade = false;
		DataManager.OnUnlockBackKey();
		GameData.gameState = GameState.START;
		Input.multiTouchEnabled = false;
		audio.volume = SettingSoundMusic.volumMusic;
		Invoke("updateRecomentShow", 0.5f);
		GameSetting.inGamePlay = false;
		if(PlayerPrefs.GetInt("Levels") >= 7)
		{
			btnDecorate.SetActive(true);
		}else{
			btnDecorate.SetActive(false);
		}
	}

	public void BackMap()
	{
		GameSetting.CheckShowLv = true;
		SoundManager.instance.SoundButtonClick();
		loadingDay(base.transform.root, 0, 2);
		if (!LoadData.fromMapScene)
		{
			GameSetting.Num_Levels = PlayerPrefs.GetInt("Levels");
		}
	}

	public void BackMapNormal()
	{
		GameSetting.CheckShowLv = false;
		SoundManager.instance.SoundButtonClick();
		loadingDay(base.transform.root, 0, 2);
		if (!LoadData.fromMapScene)
		{
			GameSetting.Num_Levels = PlayerPrefs.GetInt("Levels");
		}
	}
	public void LoadSceneDecorate()
	{
		GameSetting.isDecorate = true;
		SoundManager.instance.SoundButtonClick();
		if (GameSetting.Num_Levels < 16)
		{
			loadingDay(base.transform.root, 0, 3);
		}else if (GameSetting.Num_Levels < 41)
		{
			loadingDay(base.transform.root, 0, 5);
		}else if (GameSetting.Num_Levels < 71)
		{
			loadingDay(base.transform.root, 0, 7);
		}else if (GameSetting.Num_Levels < 101)
		{
			GameSetting.Round_Pan_Num = 2;
			GameSetting.Square_Pan_Num = 2;
            loadingDay(base.transform.root, 0, 9);
		}else if (GameSetting.Num_Levels < 131)
		{
			loadingDay(base.transform.root, 0, 11);
		}else if (GameSetting.Num_Levels < 161)
		{
			loadingDay(base.transform.root, 0, 13);
		}else if (GameSetting.Num_Levels < 191)
		{
			loadingDay(base.transform.root, 0, 15);
		}else if (GameSetting.Num_Levels < 221)
		{
			loadingDay(base.transform.root, 0, 17);
		}else{
			loadingDay(base.transform.root, 0, 19);
		}
	}

	private IEnumerator LoadNewScene(int time, int idScene)
	{
		GameObject loading = (UnityEngine.Object.Instantiate(Resources.Load("Prefab/loading")) as GameObject);
		loading.transform.parent = GameObject.Find("Canvas").transform;
		loading.transform.localPosition = Vector3.zero;
		loading.transform.localScale = Vector3.one;
		yield return new WaitForSeconds(time);
		AsyncOperation async = SceneManager.LoadSceneAsync(idScene);
		loading.GetComponentInChildren<LoadingAnimation>().async = async;
		while (!async.isDone)
		{
			yield return null;
		}
	}

	public void loadingDay(Transform transform, int timeAnimation, int nextScene)
	{
		GameSupportUI.OnLoadNextScene(nextScene);
	}

	public void updateRecomentShow()
	{
		int num = 0;
		if (GameSetting.Num_Levels < 16)
		{
			for (int i = 0; i < productUpgrade.Length; i++)
			{
				if (productUpgrade[i].indexRecoment > 0 && productUpgrade[i].unlock && !productUpgrade[i].iconBest.active)
				{
					num = i;
					break;
				}
			}
			for (int j = 0; j < productUpgrade.Length; j++)
			{
				if (productUpgrade[j].indexRecoment < productUpgrade[num].indexRecoment && productUpgrade[j].indexRecoment > 0 && productUpgrade[j].unlock && !productUpgrade[j].iconBest.active)
				{
					num = j;
				}
			}
			if (productUpgrade[num].indexRecoment > 0 && !productUpgrade[num].iconBest.active)
			{
				productUpgrade[num].recoment.SetActive(true);
				productUpgrade[num].txtPrice.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprRecoment;
				productUpgrade[num].txtPriceCoin.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprRecoment;
				productUpgrade[num].SetStatusRecoment();
			}
		}
		else if (GameSetting.Num_Levels < 41)
		{
			for (int k = 0; k < productUpgrade8.Length; k++)
			{
				if (productUpgrade8[k].indexRecoment > 0 && productUpgrade8[k].unlock && !productUpgrade8[k].iconBest.active)
				{
					num = k;
					break;
				}
			}
			for (int l = 0; l < productUpgrade8.Length; l++)
			{
				if (productUpgrade8[l].indexRecoment < productUpgrade8[num].indexRecoment && productUpgrade8[l].indexRecoment > 0 && productUpgrade8[l].unlock && !productUpgrade8[l].iconBest.active)
				{
					num = l;
				}
			}
			if (productUpgrade8[num].indexRecoment > 0 && !productUpgrade8[num].iconBest.active)
			{
				productUpgrade8[num].recoment.SetActive(true);
				productUpgrade8[num].txtPrice.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprRecoment;
				productUpgrade8[num].txtPriceCoin.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprRecoment;
				productUpgrade8[num].SetStatusRecoment();
			}
		}
		else if (GameSetting.Num_Levels < 71)
		{
			for (int m = 0; m < productUpgrade1.Length; m++)
			{
				if (productUpgrade1[m].indexRecoment > 0 && productUpgrade1[m].unlock && !productUpgrade1[m].iconBest.active)
				{
					num = m;
					break;
				}
			}
			for (int n = 0; n < productUpgrade1.Length; n++)
			{
				if (productUpgrade1[n].indexRecoment < productUpgrade1[num].indexRecoment && productUpgrade1[n].indexRecoment > 0 && productUpgrade1[n].unlock && !productUpgrade1[n].iconBest.active)
				{
					num = n;
				}
			}
			if (productUpgrade1[num].indexRecoment > 0 && !productUpgrade1[num].iconBest.active)
			{
				productUpgrade1[num].recoment.SetActive(true);
				productUpgrade1[num].txtPrice.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprRecoment;
				productUpgrade1[num].txtPriceCoin.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprRecoment;
				productUpgrade1[num].SetStatusRecoment();
			}
		}
		else if (GameSetting.Num_Levels < 101)
		{
			for (int num2 = 0; num2 < productUpgrade2.Length; num2++)
			{
				if (productUpgrade2[num2].indexRecoment > 0 && productUpgrade2[num2].unlock && !productUpgrade2[num2].iconBest.active)
				{
					num = num2;
					break;
				}
			}
			for (int num3 = 0; num3 < productUpgrade2.Length; num3++)
			{
				if (productUpgrade2[num3].indexRecoment < productUpgrade2[num].indexRecoment && productUpgrade2[num3].indexRecoment > 0 && productUpgrade2[num3].unlock && !productUpgrade2[num3].iconBest.active)
				{
					num = num3;
				}
			}
			if (productUpgrade2[num].indexRecoment > 0 && !productUpgrade2[num].iconBest.active)
			{
				productUpgrade2[num].recoment.SetActive(true);
				productUpgrade2[num].txtPrice.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprRecoment;
				productUpgrade2[num].txtPriceCoin.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprRecoment;
				productUpgrade2[num].SetStatusRecoment();
			}
		}
		else if (GameSetting.Num_Levels < 131)
		{
			for (int num4 = 0; num4 < productUpgrade7.Length; num4++)
			{
				if (productUpgrade7[num4].indexRecoment > 0 && productUpgrade7[num4].unlock && !productUpgrade7[num4].iconBest.active)
				{
					num = num4;
					break;
				}
			}
			for (int num5 = 0; num5 < productUpgrade7.Length; num5++)
			{
				if (productUpgrade7[num5].indexRecoment < productUpgrade7[num].indexRecoment && productUpgrade7[num5].indexRecoment > 0 && productUpgrade7[num5].unlock && !productUpgrade7[num5].iconBest.active)
				{
					num = num5;
				}
			}
			if (productUpgrade7[num].indexRecoment > 0 && !productUpgrade7[num].iconBest.active)
			{
				productUpgrade7[num].recoment.SetActive(true);
				productUpgrade7[num].txtPrice.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprRecoment;
				productUpgrade7[num].txtPriceCoin.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprRecoment;
				productUpgrade7[num].SetStatusRecoment();
			}
		}
		else if (GameSetting.Num_Levels < 161)
		{
			for (int num6 = 0; num6 < productUpgrade4.Length; num6++)
			{
				if (productUpgrade4[num6].indexRecoment > 0 && productUpgrade4[num6].unlock && !productUpgrade4[num6].iconBest.active)
				{
					num = num6;
					break;
				}
			}
			for (int num7 = 0; num7 < productUpgrade4.Length; num7++)
			{
				if (productUpgrade4[num7].indexRecoment < productUpgrade4[num].indexRecoment && productUpgrade4[num7].indexRecoment > 0 && productUpgrade4[num7].unlock && !productUpgrade4[num7].iconBest.active)
				{
					num = num7;
				}
			}
			if (productUpgrade4[num].indexRecoment > 0 && !productUpgrade4[num].iconBest.active)
			{
				productUpgrade4[num].recoment.SetActive(true);
				productUpgrade4[num].txtPrice.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprRecoment;
				productUpgrade4[num].txtPriceCoin.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprRecoment;
				productUpgrade4[num].SetStatusRecoment();
			}
		}
		else if (GameSetting.Num_Levels < 191)
		{
			for (int num8 = 0; num8 < productUpgrade6.Length; num8++)
			{
				if (productUpgrade6[num8].indexRecoment > 0 && productUpgrade6[num8].unlock && !productUpgrade6[num8].iconBest.active)
				{
					num = num8;
					break;
				}
			}
			for (int num9 = 0; num9 < productUpgrade6.Length; num9++)
			{
				if (productUpgrade6[num9].indexRecoment < productUpgrade6[num].indexRecoment && productUpgrade6[num9].indexRecoment > 0 && productUpgrade6[num9].unlock && !productUpgrade6[num9].iconBest.gameObject.active)
				{
					num = num9;
				}
			}
			if (productUpgrade6[num].indexRecoment > 0 && !productUpgrade6[num].iconBest.active)
			{
				productUpgrade6[num].recoment.SetActive(true);
				productUpgrade6[num].txtPrice.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprRecoment;
				productUpgrade6[num].txtPriceCoin.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprRecoment;
				productUpgrade6[num].SetStatusRecoment();
			}
		}
		else if (GameSetting.Num_Levels < 221)
		{
			for (int num10 = 0; num10 < productUpgrade5.Length; num10++)
			{
				if (productUpgrade5[num10].indexRecoment > 0 && productUpgrade5[num10].unlock && !productUpgrade5[num10].iconBest.active)
				{
					num = num10;
					break;
				}
			}
			for (int num11 = 0; num11 < productUpgrade5.Length; num11++)
			{
				if (productUpgrade5[num11].indexRecoment < productUpgrade5[num].indexRecoment && productUpgrade5[num11].indexRecoment > 0 && productUpgrade5[num11].unlock && !productUpgrade5[num11].iconBest.active)
				{
					num = num11;
				}
			}
			if (productUpgrade5[num].indexRecoment > 0 && !productUpgrade5[num].iconBest.active)
			{
				productUpgrade5[num].recoment.SetActive(true);
				productUpgrade5[num].txtPrice.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprRecoment;
				productUpgrade5[num].txtPriceCoin.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprRecoment;
				productUpgrade5[num].SetStatusRecoment();
			}
		}
		else
		{
			for (int num12 = 0; num12 < productUpgrade9.Length; num12++)
			{
				if (productUpgrade9[num12].indexRecoment > 0 && productUpgrade9[num12].unlock && !productUpgrade9[num12].iconBest.active)
				{
					num = num12;
					break;
				}
			}
			for (int num13 = 0; num13 < productUpgrade9.Length; num13++)
			{
				if (productUpgrade9[num13].indexRecoment < productUpgrade9[num].indexRecoment && productUpgrade9[num13].indexRecoment > 0 && productUpgrade9[num13].unlock && !productUpgrade9[num13].iconBest.active)
				{
					num = num13;
				}
			}
			if (productUpgrade9[num].indexRecoment > 0 && !productUpgrade9[num].iconBest.active)
			{
				productUpgrade9[num].recoment.SetActive(true);
				productUpgrade9[num].txtPrice.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprRecoment;
				productUpgrade9[num].SetStatusRecoment();
			}
		}
		PlayerGameData.UpDataToCloud();
	}

	public void OnPauseUpgradeBGSound()
	{
		audio.Pause();
	}

	public void OnPlayUpgradeBGSound()
	{
		audio.UnPause();
	}

	public void ShowShopPopup()
	{
		GameObject gameObject = (GameObject)Instantiate(Resources.Load("Prefab/gamePlay/IAPScreen"));
		gameObject.transform.parent = GameObject.Find("Canvas").transform;
		gameObject.transform.localPosition = new Vector3(0f, 0f, 0f);
		gameObject.transform.localScale = new Vector3(0f, 0f, 0f);
	}
}
