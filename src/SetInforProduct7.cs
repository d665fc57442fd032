/*
 * Runs a purchase popup for one upgrade level of the product picked by _typeName. On enable it
 * resets its state and grows the panel in two tween stages. Upgrade closes the popup first, then
 * checks the level cap and funds; or it accepts a pending conversion flag on dragProduct. On
 * success it raises the level in GameSetting, saves it to PlayerPrefs and charges the price. It
 * then refreshes the top bar and the UpgradeManage item list, and plays a pulse-and-star effect on
 * the matching item. When funds are short it opens the conversion popup instead.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class SetInforProduct7 : MonoBehaviour
{
	/// <summary>
	/// Chooses which switch branch Upgrade runs, and so which GameSetting counter and PlayerPrefs
	/// key change.
	/// </summary>
	public Product_Type7 _typeName;

	/// <summary>
	/// Only the pan and machine branches use this: it becomes their new time value, in GameSetting
	/// and PlayerPrefs alike.
	/// </summary>
	public int setNew;

	/// <summary>
	/// Coin cost; it is checked together with _priceGem, and both must be met unless a conversion
	/// is pending.
	/// </summary>
	public int _price;

	public int _priceGem;

	/// <summary>
	/// Cleared on every enable and set only by a branch that completes a purchase; it decides
	/// whether the refresh-and-effect step runs.
	/// </summary>
	private bool buySuccessful;

	public Text nameItem;

	/// <summary>
	/// Matched against idProduct of each UpgradeManage.intance.productUpgrade7 entry to pick the
	/// one that plays the effect.
	/// </summary>
	public int idProductItem;

	[SerializeField]
	private GameObject buyCoin;

	[SerializeField]
	private GameObject buyGem;

	/// <summary>
	/// Dim backdrop, shown on open and hidden as soon as Closed starts.
	/// </summary>
	[SerializeField]
	private GameObject bgBlack;

	[SerializeField]
	private GameObject panelObject;

	/// <summary>
	/// Disabled at the start of Upgrade so repeated taps cannot buy twice; re-enabled on open or
	/// after a failed buy outside the tutorial.
	/// </summary>
	public Button btnUprgade;

	/// <summary>
	/// Supplies isBuyConvert, which lets a buy skip the balance check, and ShowConvertPopup for
	/// short funds.
	/// </summary>
	public DragProductUpgrade7 dragProduct;

	private void OnEnable()
	{
		btnUprgade.enabled = true;

		bgBlack.SetActive(true);
		buySuccessful = false;
		// The panel starts at zero scale so the open tween grows it from nothing.
		transform.localScale = Vector3.one;
		panelObject.transform.localScale = Vector3.zero;
		bgBlack.SetActive(true);
		// Independent update keeps the tween running while Time.timeScale is zero. It overshoots
		// to startScale with OutBack, then settles at realScale.
		panelObject.transform.DOScale(GameSupport.GameSupportUI.startScale, GameSupport.GameSupportUI.timeStart).SetEase(Ease.OutBack).SetUpdate(isIndependentUpdate: true)
			.OnComplete(delegate
			{
				panelObject.transform.DOScale(GameSupport.GameSupportUI.realScale, GameSupport.GameSupportUI.timeStart2).SetUpdate(isIndependentUpdate: true);
			});
	}

	public void Upgrade()
	{
		// Stays disabled on every path except a failed buy outside the tutorial, including the
		// early returns at the level cap.
		btnUprgade.enabled = false;

		SoundManager.instance.SoundButtonClick();
		int upgradedLevel = 0;
		string eventStr = string.Empty;
		// The close tween starts before the purchase check, so the popup closes whether or not the
		// buy succeeds. The rest of this method still runs now, because deactivation waits for the
		// tween.
		Closed();
		// Every case follows one pattern: return at level 3, buy if funds suffice or a conversion
		// is pending, then increment, persist, and either charge or clear the flag. Example:
		// Round_Pan_Num 1, coins 500, _price 300, _priceGem 0 gives level 2, saved under
		// "SubwayPan", and BuyUpgrade(300, 0, true).
		switch (_typeName)
		{
		case Product_Type7.SubwayPan:
			if (GameSetting.Round_Pan_Num == 3)
			{
				return;
			}
			// && binds tighter than ||, so a set isBuyConvert bypasses both balance checks.
			if (GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem || dragProduct.isBuyConvert)
			{
				GameSetting.Round_Pan_Num++;
				PlayerPrefs.SetInt("SubwayPan", GameSetting.Round_Pan_Num);
				// The time value is written both to PlayerPrefs and to GameSetting, so the live
				// and saved values match.
				PlayerPrefs.SetInt("TimeBun7", setNew);
				GameSetting.TimeBun7 = setNew;
				// A conversion purchase charges nothing here. Clearing the flag makes the next
				// purchase check balances normally.
				if (!dragProduct.isBuyConvert)
				{
					GameConstan.BuyUpgrade(_price, _priceGem, true);
				}
				else
				{
					dragProduct.isBuyConvert = false;
				}
				buySuccessful = true;
				upgradedLevel = GameSetting.Round_Pan_Num;
				eventStr = "Round Pan";
			}
			else
			{
				// buySuccessful stays false, so only the button re-enable at the end can follow.
				dragProduct.ShowConvertPopup();
			}
			break;
		case Product_Type7.DonutPan:
			if (GameSetting.Square_Pan_Num == 3)
			{
				return;
			}
			if (GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem || dragProduct.isBuyConvert)
			{
				GameSetting.Square_Pan_Num++;
				PlayerPrefs.SetInt("DonutPan7", GameSetting.Square_Pan_Num);
				PlayerPrefs.SetInt("TimeDonut7", setNew);
				GameSetting.TimeDonut7 = setNew;
				if (!dragProduct.isBuyConvert)
				{
					GameConstan.BuyUpgrade(_price, _priceGem, true);
				}
				else
				{
					dragProduct.isBuyConvert = false;
				}
				buySuccessful = true;
				upgradedLevel = GameSetting.Square_Pan_Num;
				eventStr = "Square Pan";
			}
			else
			{
				dragProduct.ShowConvertPopup();
			}
			break;

		case Product_Type7.SubwayDish:
			if (GameSetting.Dish_Bugger_Num == 3)
			{
				return;
			}
			if (GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem || dragProduct.isBuyConvert)
			{
				GameSetting.Dish_Bugger_Num++;
				PlayerPrefs.SetInt("SubwayDish", GameSetting.Dish_Bugger_Num);
				if (!dragProduct.isBuyConvert)
				{
					GameConstan.BuyUpgrade(_price, _priceGem, true);
				}
				else
				{
					dragProduct.isBuyConvert = false;
				}
				buySuccessful = true;
				upgradedLevel = GameSetting.Dish_Bugger_Num;
			}
			else
			{
				dragProduct.ShowConvertPopup();
			}
			break;
		case Product_Type7.DonutDish:
			if (GameSetting.Dish_Hotdog_Num == 3)
			{
				return;
			}
			if (GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem || dragProduct.isBuyConvert)
			{
				GameSetting.Dish_Hotdog_Num++;
				PlayerPrefs.SetInt("DishDonut7", GameSetting.Dish_Hotdog_Num);
				if (!dragProduct.isBuyConvert)
				{
					GameConstan.BuyUpgrade(_price, _priceGem, true);
				}
				else
				{
					dragProduct.isBuyConvert = false;
				}
				buySuccessful = true;
				upgradedLevel = GameSetting.Dish_Hotdog_Num;
				eventStr = "Dish Hotdog";
			}
			else
			{
				dragProduct.ShowConvertPopup();
			}
			break;
		case Product_Type7.Bun:
			if (GameSetting.Bun7Up == 3)
			{
				return;
			}
			if (GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem || dragProduct.isBuyConvert)
			{
				GameSetting.Bun7Up++;
				PlayerPrefs.SetInt("Bun7Up", GameSetting.Bun7Up);
				if (!dragProduct.isBuyConvert)
				{
					GameConstan.BuyUpgrade(_price, _priceGem, true);
				}
				else
				{
					dragProduct.isBuyConvert = false;
				}
				buySuccessful = true;
				upgradedLevel = GameSetting.Bun7Up;
				eventStr = "Bun";
			}
			else
			{
				dragProduct.ShowConvertPopup();
			}
			break;
		case Product_Type7.Donut:
			if (GameSetting.Donut7Up == 3)
			{
				return;
			}
			if (GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem || dragProduct.isBuyConvert)
			{
				GameSetting.Donut7Up++;
				PlayerPrefs.SetInt("Donut7Up", GameSetting.Donut7Up);
				if (!dragProduct.isBuyConvert)
				{
					GameConstan.BuyUpgrade(_price, _priceGem, true);
				}
				else
				{
					dragProduct.isBuyConvert = false;
				}
				buySuccessful = true;
				upgradedLevel = GameSetting.Donut7Up;
				eventStr = "Hotdog";
			}
			else
			{
				dragProduct.ShowConvertPopup();
			}
			break;
		case Product_Type7.Salad:
			if (GameSetting.Salad7Up == 3)
			{
				return;
			}
			if (GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem || dragProduct.isBuyConvert)
			{
				GameSetting.Salad7Up++;
				PlayerPrefs.SetInt("Salad7Up", GameSetting.Salad7Up);
				if (!dragProduct.isBuyConvert)
				{
					GameConstan.BuyUpgrade(_price, _priceGem, true);
				}
				else
				{
					dragProduct.isBuyConvert = false;
				}
				buySuccessful = true;
				upgradedLevel = GameSetting.Salad7Up;
				eventStr = "Tomato";
			}
			else
			{
				dragProduct.ShowConvertPopup();
			}
			break;
		case Product_Type7.Meat:
			if (GameSetting.Meat7Up == 3)
			{
				return;
			}
			if (GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem || dragProduct.isBuyConvert)
			{
				GameSetting.Meat7Up++;
				PlayerPrefs.SetInt("Meat7Up", GameSetting.Meat7Up);
				if (!dragProduct.isBuyConvert)
				{
					GameConstan.BuyUpgrade(_price, _priceGem, true);
				}
				else
				{
					dragProduct.isBuyConvert = false;
				}
				buySuccessful = true;
				upgradedLevel = GameSetting.Meat7Up;
				eventStr = "Ketchup";
			}
			else
			{
				dragProduct.ShowConvertPopup();
			}
			break;
		case Product_Type7.ColaMachine:
			if (GameSetting.MachineSoda7Up == 3)
			{
				return;
			}
			if (GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem || dragProduct.isBuyConvert)
			{
				GameSetting.MachineSoda7Up++;
				PlayerPrefs.SetInt("MachineSoda7Up", GameSetting.MachineSoda7Up);
				PlayerPrefs.SetInt("TimeSoda7", setNew);
				GameSetting.TimeSoda7 = setNew;
				if (!dragProduct.isBuyConvert)
				{
					GameConstan.BuyUpgrade(_price, _priceGem, true);
				}
				else
				{
					dragProduct.isBuyConvert = false;
				}
				buySuccessful = true;
				upgradedLevel = GameSetting.MachineSoda7Up;
				eventStr = "Coke";
			}
			else
			{
				dragProduct.ShowConvertPopup();
			}
			break;
		case Product_Type7.Cola:
			if (GameSetting.Soda7Up == 3)
			{
				return;
			}
			if (GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem || dragProduct.isBuyConvert)
			{
				GameSetting.Soda7Up++;
				PlayerPrefs.SetInt("Soda7Up", GameSetting.Soda7Up);
				if (!dragProduct.isBuyConvert)
				{
					GameConstan.BuyUpgrade(_price, _priceGem, true);
				}
				else
				{
					dragProduct.isBuyConvert = false;
				}
				buySuccessful = true;
				upgradedLevel = GameSetting.Soda7Up;
				eventStr = "Soda";
			}
			else
			{
				dragProduct.ShowConvertPopup();
			}
			break;
		case Product_Type7.Cheese:
			if (GameSetting.Cheese7Up == 3)
			{
				return;
			}
			if (GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem || dragProduct.isBuyConvert)
			{
				GameSetting.Cheese7Up++;
				PlayerPrefs.SetInt("Cheese7Up", GameSetting.Cheese7Up);
				if (!dragProduct.isBuyConvert)
				{
					GameConstan.BuyUpgrade(_price, _priceGem, true);
				}
				else
				{
					dragProduct.isBuyConvert = false;
				}
				buySuccessful = true;
				upgradedLevel = GameSetting.Cheese7Up;
				eventStr = "Cheese";
			}
			else
			{
				dragProduct.ShowConvertPopup();
			}
			break;
		case Product_Type7.Tomato:
			if (GameSetting.Tomato7Up == 3)
			{
				return;
			}
			if (GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem || dragProduct.isBuyConvert)
			{
				GameSetting.Tomato7Up++;
				PlayerPrefs.SetInt("Tomato7Up", GameSetting.Tomato7Up);
				if (!dragProduct.isBuyConvert)
				{
					GameConstan.BuyUpgrade(_price, _priceGem, true);
				}
				else
				{
					dragProduct.isBuyConvert = false;
				}
				buySuccessful = true;
				upgradedLevel = GameSetting.Tomato7Up;
				eventStr = "Lettuce";
			}
			else
			{
				dragProduct.ShowConvertPopup();
			}
			break;
		case Product_Type7.SoupMachine:
			if (GameSetting.MachineSoup7Up == 3)
			{
				return;
			}
			if (GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem || dragProduct.isBuyConvert)
			{
				GameSetting.MachineSoup7Up++;
				PlayerPrefs.SetInt("MachineSoup7Up", GameSetting.MachineSoup7Up);
				PlayerPrefs.SetInt("TimeSoup7", setNew);
				GameSetting.TimeSoup7 = setNew;
				if (!dragProduct.isBuyConvert)
				{
					GameConstan.BuyUpgrade(_price, _priceGem, true);
				}
				else
				{
					dragProduct.isBuyConvert = false;
				}
				buySuccessful = true;
				upgradedLevel = GameSetting.MachineSoup7Up;
				eventStr = "Machine";
			}
			else
			{
				dragProduct.ShowConvertPopup();
			}
			break;
		case Product_Type7.Soup:
			if (GameSetting.Soup7Up == 3)
			{
				return;
			}
			if (GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem || dragProduct.isBuyConvert)
			{
				GameSetting.Soup7Up++;
				PlayerPrefs.SetInt("Soup7Up", GameSetting.Soup7Up);
				if (!dragProduct.isBuyConvert)
				{
					GameConstan.BuyUpgrade(_price, _priceGem, true);
				}
				else
				{
					dragProduct.isBuyConvert = false;
				}
				buySuccessful = true;
				upgradedLevel = GameSetting.Soup7Up;
				eventStr = "Fried";
			}
			else
			{
				dragProduct.ShowConvertPopup();
			}
			break;
		}

		// Every post-purchase refresh is gated here, after the level has been raised and saved.
		if (buySuccessful)
		{
			TrackEvent(eventStr, _priceGem, _price, upgradedLevel);
			TopBarMap.instance.updateCoinGem();
			TopBarMap.instance.CheckUpgrade();
			UnityAnalyticsManager.Upgrade_made(6);
			// Each productUpgrade7 entry is visited: the matching id gets updateGrade and the
			// effect, the others get updateState.
			for (int i = 0; i < UpgradeManage.intance.productUpgrade7.Length; i++)
			{
				if (UpgradeManage.intance.productUpgrade7[i].idProduct == idProductItem)
				{
					UpgradeManage.intance.productUpgrade7[i].updateGrade();

					var item = UpgradeManage.intance.productUpgrade7[i].gameObject;

					// An overriding Canvas with sortingOrder 2 draws the item above its siblings
					// during the pulse; it is destroyed once the effect ends.
					item.AddComponent<Canvas>();
					item.GetComponent<Canvas>().overrideSorting = true;
					item.GetComponent<Canvas>().sortingOrder = 2;
					// Stays true from the start of the pulse until the delayed cleanup, about 0.6
					// s of scaling plus 1 s.
					UpgradeManage.isEffectUpgrade = true;
					// Scales to 1.2 over 0.3 s with easeInBack on estimated time, then back to one
					// over 0.3 s before the star appears.
					LeanTween.scale(item, new Vector3(1.2f, 1.2f, 1f), 0.3f)
											.setUseEstimatedTime(true)
											.setEase(LeanTweenType.easeInBack)
											.setOnComplete(() =>
											{
												LeanTween.scale(item, Vector3.one, 0.3f)
											  .setOnComplete(() =>
											  {
												  // The star is parented to the item and placed 20
												  // units above its local origin.
												  GameObject starUpgrade = (GameObject)Instantiate(UIUpgradeHandle.Instance.FxUpgradeItem, Vector3.one,
												  Quaternion.identity);
												  starUpgrade.transform.parent = item.transform;
												  starUpgrade.transform.localScale = Vector3.one;
												  starUpgrade.transform.localPosition = new Vector3(0, 20, 0);
												  starUpgrade.SetActive(true);
												  SoundManager.instance.Sound_Open_Gift();

												  // After 1 second the star and the temporary Canvas
												  // are removed and the effect flag is cleared.
												  DOVirtual.DelayedCall(1, () =>
												  {
													  Destroy(starUpgrade);
													  Destroy(item.GetComponent<Canvas>());
													  UpgradeManage.isEffectUpgrade = false;
												  });
											  });
											});
				}
				else
				{
					UpgradeManage.intance.productUpgrade7[i].updateState();
				}
			}
			// Runs after the loop so the recommendation reflects every entry's updated state.
			UpgradeManage.intance.updateRecomentShow();
		}
		else if(!TutorialUpgrade.isTutorial)
		{
			btnUprgade.enabled = true;
		}
	}


	private void TrackEvent(string product, int price1, int price2, int upgradedLevel)
	{
	}

	/// <summary>
	/// Hides the backdrop at once and shrinks the panel to endScale on unscaled time. The root is
	/// deactivated only after the tween, and the next activation runs OnEnable again.
	/// </summary>
	public void Closed()
	{
		bgBlack.SetActive(false);
		panelObject.transform.DOScale(GameSupport.GameSupportUI.endScale, GameSupport.GameSupportUI.timeClose).SetUpdate(isIndependentUpdate: true).OnComplete(delegate
		{
			base.gameObject.SetActive(value: false);
		});
		SoundManager.instance.SoundButtonClosed();
	}

	public void gemPopupShow()
	{
		GameSetting.gemPopupShow();
	}

	public void coinsPopupShow()
	{
		GameSetting.gemPopupShow();
	}

	private bool OnCaculateCoinUpgrade()
	{
		bool result = false;
		int i_coin = GameConstan.GetCoin();
		int i_gem = GameConstan.GetGem();
		int coinGem = (i_gem - _priceGem) * GameConstan.exchangeRate;
		int extraGem = (_price - i_coin) / GameConstan.exchangeRate;
		if (GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem)
		{
			GameConstan.BuyUpgrade(_price, _priceGem, true);
			return true;
		}
		if (i_coin + coinGem >= _price)
		{
			GameConstan.BuyUpgrade(i_coin, extraGem + _priceGem, true);
			return true;
		}
		return result;
	}
}
