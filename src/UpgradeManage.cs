/*
 * Drives the upgrade screen: on Start it resets shared game state, applies the music volume, shows
 * the decorate button once the saved level reaches 7, and half a second later highlights one
 * recommended upgrade item. GameSetting.Num_Levels falls into one of nine level bands. The same
 * bands choose both the DragProductUpgrade array the recommendation is taken from and the scene
 * LoadSceneDecorate opens. Navigation methods set GameSetting flags and then hand a build index to
 * GameSupportUI.OnLoadNextScene. The static intance field, set in Awake, lets other scripts reach
 * this screen.
 */
using DG.Tweening;
using GameSupport;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UpgradeManage : MonoBehaviour
{
	/// <summary>
	/// Set in Awake rather than Start, so other components in the same scene can already use it
	/// from their own Start.
	/// </summary>
	public static UpgradeManage intance = null;

	public List<int> listIndexRecoment = new List<int>();

	public AudioSource audio;

	public GameObject canvas;

	/// <summary>
	/// Each array holds the upgrade items of one level band, and updateRecomentShow reads only the
	/// current band's array: this one below 16, then productUpgrade8, 1, 2, 7, 4, 6 and 5 in order,
	/// and productUpgrade9 from 221 up.
	/// </summary>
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

	/// <summary>
	/// Static, so it outlives scene loads; Start clears it each time this screen opens.
	/// </summary>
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
		// Only the first touch is reported while this screen is open.
		Input.multiTouchEnabled = false;
		audio.volume = SettingSoundMusic.volumMusic;
		// Delayed by half a second instead of called here, so it runs after the Start of every
		// object loaded with the scene has finished.
		Invoke("updateRecomentShow", 0.5f);
		GameSetting.inGamePlay = false;
		// GetInt returns 0 when the key has never been saved, so on a fresh save the decorate
		// button stays hidden until level 7.
		if(PlayerPrefs.GetInt("Levels") >= 7)
		{
			btnDecorate.SetActive(true);
		}else{
			btnDecorate.SetActive(false);
		}
	}

	/// <summary>
	/// Returns to scene 2 with CheckShowLv set, while BackMapNormal does the same with it cleared.
	/// When the screen was not entered from the map, Num_Levels is reset from the saved Levels
	/// value.
	/// </summary>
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
	/// <summary>
	/// Opens the decorate scene for the current band: below 16 goes to scene 3, and each later band
	/// adds 2, up to scene 19 from level 221. For example, Num_Levels 50 is not below 41 but is
	/// below 71, so scene 7 loads.
	/// </summary>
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
			// Only the band from 71 to 100 sets both pan counts to 2 before loading.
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

	/// <summary>
	/// Parents a loading prefab to the object named Canvas and waits time seconds. It then starts
	/// the async load, passes the operation to the prefab's LoadingAnimation, and yields each frame
	/// until the load is done.
	/// </summary>
	private IEnumerator LoadNewScene(int time, int idScene)
	{
		GameObject loading = (UnityEngine.Object.Instantiate(Resources.Load("Prefab/loading")) as GameObject);
		// Assigning parent keeps the world transform, so local position and scale are reset next
		// to centre the prefab at scale 1 under the canvas.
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

	/// <summary>
	/// Loads the scene by build index through GameSupportUI.OnLoadNextScene.
	/// </summary>
	public void loadingDay(Transform transform, int timeAnimation, int nextScene)
	{
		GameSupportUI.OnLoadNextScene(nextScene);
	}

	/// <summary>
	/// Highlights the one upgrade item to recommend from the current band's array. An item is
	/// eligible when its indexRecoment is above 0, it is unlocked, and its iconBest object is
	/// inactive. The first loop finds the first eligible item, and the second moves to any eligible
	/// item with a smaller indexRecoment, so ties keep the earlier one. Example: with values 0, 3,
	/// 2, 5 and the last three eligible, the first loop gives index 1 and the second gives index 2.
	/// </summary>
	public void updateRecomentShow()
	{
		// Stays 0 when nothing is eligible, so each array needs at least one element; element 0 is
		// then re-checked before anything is shown.
		int recomentIndex = 0;
		if (GameSetting.Num_Levels < 16)
		{
			for (int i = 0; i < productUpgrade.Length; i++)
			{
				if (productUpgrade[i].indexRecoment > 0 && productUpgrade[i].unlock && !productUpgrade[i].iconBest.active)
				{
					recomentIndex = i;
					break;
				}
			}
			for (int j = 0; j < productUpgrade.Length; j++)
			{
				if (productUpgrade[j].indexRecoment < productUpgrade[recomentIndex].indexRecoment && productUpgrade[j].indexRecoment > 0 && productUpgrade[j].unlock && !productUpgrade[j].iconBest.active)
				{
					recomentIndex = j;
				}
			}
			// Guards the no-match case, where recomentIndex is still 0 and may not point at an
			// eligible item.
			if (productUpgrade[recomentIndex].indexRecoment > 0 && !productUpgrade[recomentIndex].iconBest.active)
			{
				productUpgrade[recomentIndex].recoment.SetActive(true);
				// Both price backgrounds switch to the recommend sprite to mark the chosen item.
				productUpgrade[recomentIndex].txtPrice.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprRecoment;
				productUpgrade[recomentIndex].txtPriceCoin.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprRecoment;
				productUpgrade[recomentIndex].SetStatusRecoment();
			}
		}
		else if (GameSetting.Num_Levels < 41)
		{
			// Same two-pass search as the first band, repeated here and in every later band with
			// that band's array.
			for (int k = 0; k < productUpgrade8.Length; k++)
			{
				if (productUpgrade8[k].indexRecoment > 0 && productUpgrade8[k].unlock && !productUpgrade8[k].iconBest.active)
				{
					recomentIndex = k;
					break;
				}
			}
			for (int l = 0; l < productUpgrade8.Length; l++)
			{
				if (productUpgrade8[l].indexRecoment < productUpgrade8[recomentIndex].indexRecoment && productUpgrade8[l].indexRecoment > 0 && productUpgrade8[l].unlock && !productUpgrade8[l].iconBest.active)
				{
					recomentIndex = l;
				}
			}
			if (productUpgrade8[recomentIndex].indexRecoment > 0 && !productUpgrade8[recomentIndex].iconBest.active)
			{
				productUpgrade8[recomentIndex].recoment.SetActive(true);
				productUpgrade8[recomentIndex].txtPrice.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprRecoment;
				productUpgrade8[recomentIndex].txtPriceCoin.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprRecoment;
				productUpgrade8[recomentIndex].SetStatusRecoment();
			}
		}
		else if (GameSetting.Num_Levels < 71)
		{
			for (int m = 0; m < productUpgrade1.Length; m++)
			{
				if (productUpgrade1[m].indexRecoment > 0 && productUpgrade1[m].unlock && !productUpgrade1[m].iconBest.active)
				{
					recomentIndex = m;
					break;
				}
			}
			for (int n = 0; n < productUpgrade1.Length; n++)
			{
				if (productUpgrade1[n].indexRecoment < productUpgrade1[recomentIndex].indexRecoment && productUpgrade1[n].indexRecoment > 0 && productUpgrade1[n].unlock && !productUpgrade1[n].iconBest.active)
				{
					recomentIndex = n;
				}
			}
			if (productUpgrade1[recomentIndex].indexRecoment > 0 && !productUpgrade1[recomentIndex].iconBest.active)
			{
				productUpgrade1[recomentIndex].recoment.SetActive(true);
				productUpgrade1[recomentIndex].txtPrice.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprRecoment;
				productUpgrade1[recomentIndex].txtPriceCoin.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprRecoment;
				productUpgrade1[recomentIndex].SetStatusRecoment();
			}
		}
		else if (GameSetting.Num_Levels < 101)
		{
			for (int i = 0; i < productUpgrade2.Length; i++)
			{
				if (productUpgrade2[i].indexRecoment > 0 && productUpgrade2[i].unlock && !productUpgrade2[i].iconBest.active)
				{
					recomentIndex = i;
					break;
				}
			}
			for (int j = 0; j < productUpgrade2.Length; j++)
			{
				if (productUpgrade2[j].indexRecoment < productUpgrade2[recomentIndex].indexRecoment && productUpgrade2[j].indexRecoment > 0 && productUpgrade2[j].unlock && !productUpgrade2[j].iconBest.active)
				{
					recomentIndex = j;
				}
			}
			if (productUpgrade2[recomentIndex].indexRecoment > 0 && !productUpgrade2[recomentIndex].iconBest.active)
			{
				productUpgrade2[recomentIndex].recoment.SetActive(true);
				productUpgrade2[recomentIndex].txtPrice.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprRecoment;
				productUpgrade2[recomentIndex].txtPriceCoin.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprRecoment;
				productUpgrade2[recomentIndex].SetStatusRecoment();
			}
		}
		else if (GameSetting.Num_Levels < 131)
		{
			for (int i = 0; i < productUpgrade7.Length; i++)
			{
				if (productUpgrade7[i].indexRecoment > 0 && productUpgrade7[i].unlock && !productUpgrade7[i].iconBest.active)
				{
					recomentIndex = i;
					break;
				}
			}
			for (int j = 0; j < productUpgrade7.Length; j++)
			{
				if (productUpgrade7[j].indexRecoment < productUpgrade7[recomentIndex].indexRecoment && productUpgrade7[j].indexRecoment > 0 && productUpgrade7[j].unlock && !productUpgrade7[j].iconBest.active)
				{
					recomentIndex = j;
				}
			}
			if (productUpgrade7[recomentIndex].indexRecoment > 0 && !productUpgrade7[recomentIndex].iconBest.active)
			{
				productUpgrade7[recomentIndex].recoment.SetActive(true);
				productUpgrade7[recomentIndex].txtPrice.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprRecoment;
				productUpgrade7[recomentIndex].txtPriceCoin.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprRecoment;
				productUpgrade7[recomentIndex].SetStatusRecoment();
			}
		}
		else if (GameSetting.Num_Levels < 161)
		{
			for (int i = 0; i < productUpgrade4.Length; i++)
			{
				if (productUpgrade4[i].indexRecoment > 0 && productUpgrade4[i].unlock && !productUpgrade4[i].iconBest.active)
				{
					recomentIndex = i;
					break;
				}
			}
			for (int j = 0; j < productUpgrade4.Length; j++)
			{
				if (productUpgrade4[j].indexRecoment < productUpgrade4[recomentIndex].indexRecoment && productUpgrade4[j].indexRecoment > 0 && productUpgrade4[j].unlock && !productUpgrade4[j].iconBest.active)
				{
					recomentIndex = j;
				}
			}
			if (productUpgrade4[recomentIndex].indexRecoment > 0 && !productUpgrade4[recomentIndex].iconBest.active)
			{
				productUpgrade4[recomentIndex].recoment.SetActive(true);
				productUpgrade4[recomentIndex].txtPrice.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprRecoment;
				productUpgrade4[recomentIndex].txtPriceCoin.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprRecoment;
				productUpgrade4[recomentIndex].SetStatusRecoment();
			}
		}
		else if (GameSetting.Num_Levels < 191)
		{
			for (int i = 0; i < productUpgrade6.Length; i++)
			{
				if (productUpgrade6[i].indexRecoment > 0 && productUpgrade6[i].unlock && !productUpgrade6[i].iconBest.active)
				{
					recomentIndex = i;
					break;
				}
			}
			for (int j = 0; j < productUpgrade6.Length; j++)
			{
				if (productUpgrade6[j].indexRecoment < productUpgrade6[recomentIndex].indexRecoment && productUpgrade6[j].indexRecoment > 0 && productUpgrade6[j].unlock && !productUpgrade6[j].iconBest.gameObject.active)
				{
					recomentIndex = j;
				}
			}
			if (productUpgrade6[recomentIndex].indexRecoment > 0 && !productUpgrade6[recomentIndex].iconBest.active)
			{
				productUpgrade6[recomentIndex].recoment.SetActive(true);
				productUpgrade6[recomentIndex].txtPrice.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprRecoment;
				productUpgrade6[recomentIndex].txtPriceCoin.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprRecoment;
				productUpgrade6[recomentIndex].SetStatusRecoment();
			}
		}
		else if (GameSetting.Num_Levels < 221)
		{
			for (int i = 0; i < productUpgrade5.Length; i++)
			{
				if (productUpgrade5[i].indexRecoment > 0 && productUpgrade5[i].unlock && !productUpgrade5[i].iconBest.active)
				{
					recomentIndex = i;
					break;
				}
			}
			for (int j = 0; j < productUpgrade5.Length; j++)
			{
				if (productUpgrade5[j].indexRecoment < productUpgrade5[recomentIndex].indexRecoment && productUpgrade5[j].indexRecoment > 0 && productUpgrade5[j].unlock && !productUpgrade5[j].iconBest.active)
				{
					recomentIndex = j;
				}
			}
			if (productUpgrade5[recomentIndex].indexRecoment > 0 && !productUpgrade5[recomentIndex].iconBest.active)
			{
				productUpgrade5[recomentIndex].recoment.SetActive(true);
				productUpgrade5[recomentIndex].txtPrice.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprRecoment;
				productUpgrade5[recomentIndex].txtPriceCoin.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprRecoment;
				productUpgrade5[recomentIndex].SetStatusRecoment();
			}
		}
		else
		{
			for (int i = 0; i < productUpgrade9.Length; i++)
			{
				if (productUpgrade9[i].indexRecoment > 0 && productUpgrade9[i].unlock && !productUpgrade9[i].iconBest.active)
				{
					recomentIndex = i;
					break;
				}
			}
			for (int j = 0; j < productUpgrade9.Length; j++)
			{
				if (productUpgrade9[j].indexRecoment < productUpgrade9[recomentIndex].indexRecoment && productUpgrade9[j].indexRecoment > 0 && productUpgrade9[j].unlock && !productUpgrade9[j].iconBest.active)
				{
					recomentIndex = j;
				}
			}
			if (productUpgrade9[recomentIndex].indexRecoment > 0 && !productUpgrade9[recomentIndex].iconBest.active)
			{
				productUpgrade9[recomentIndex].recoment.SetActive(true);
				productUpgrade9[recomentIndex].txtPrice.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprRecoment;
				// This last band switches only the txtPrice background sprite.
				productUpgrade9[recomentIndex].SetStatusRecoment();
			}
		}
		// Runs after every band, whether or not an item was highlighted.
		PlayerGameData.UpDataToCloud();
	}

	public void OnPauseUpgradeBGSound()
	{
		audio.Pause();
	}

	/// <summary>
	/// UnPause resumes from where Pause stopped, whereas Play would restart the clip from the
	/// beginning.
	/// </summary>
	public void OnPlayUpgradeBGSound()
	{
		audio.UnPause();
	}

	public void ShowShopPopup()
	{
		GameObject gameObject = (GameObject)Instantiate(Resources.Load("Prefab/gamePlay/IAPScreen"));
		gameObject.transform.parent = GameObject.Find("Canvas").transform;
		gameObject.transform.localPosition = new Vector3(0f, 0f, 0f);
		// Zero local scale leaves the popup invisible until something scales it up.
		gameObject.transform.localScale = new Vector3(0f, 0f, 0f);
	}
}
