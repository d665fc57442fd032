/*
 * Runs the upgrade popup for one product of this stage. OnEnable pops the panel in. Upgrade closes
 * the panel and then raises the level of the product chosen by _typeName, but only while that
 * level is below 3 and the player can pay. A success saves the new level through CreamData,
 * charges through GameConstan unless dragProduct's isBuyConvert flag is set (that flag is cleared
 * instead), and refreshes the top bar and every entry of UpgradeManage's productUpgrade9 list. A
 * failure opens dragProduct's convert popup.
 */
using System;
using DG.Tweening;
using GameSupport;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class SetInforProduct9 : MonoBehaviour
{
	/// <summary>
	/// Resets state left over from the last use. It re-enables the button that Upgrade disabled and
	/// clears buySuccessful. It then grows the panel from zero to startScale with an OutBack ease
	/// and settles it at realScale. SetUpdate(true) lets both tweens run while Time.timeScale is
	/// zero.
	/// </summary>
	private void OnEnable()
	{
		this.btnUprgade.enabled = true;
		this.bgBlack.SetActive(true);
		this.buySuccessful = false;
		base.transform.localScale = Vector3.one;
		this.panelObject.transform.localScale = Vector3.zero;
		this.bgBlack.SetActive(true);
		this.panelObject.transform.DOScale(GameSupport.GameSupportUI.startScale, GameSupport.GameSupportUI.timeStart).SetEase(Ease.OutBack).SetUpdate(true).OnComplete(delegate
		{
			this.panelObject.transform.DOScale(GameSupport.GameSupportUI.realScale, GameSupport.GameSupportUI.timeStart2).SetUpdate(true);
		});
	}

	/// <summary>
	/// Each case follows the same pattern: stop if the level is already 3, check the price, then
	/// increment the level, save it under the case's key and record upgradedLevel and the event
	/// label. For example, a Cherry level of 1 becomes 2 and is saved as "CherryUp". A _typeName
	/// that matches no case leaves buySuccessful false and falls through to the failure branch.
	/// </summary>
	public void Upgrade()
	{
		// The button stays disabled for the rest of this call. Only a failed purchase outside the
		// tutorial turns it back on; otherwise OnEnable does so the next time the popup opens.
		this.btnUprgade.enabled = false;
		SoundManager.instance.SoundButtonClick();
		int upgradedLevel = 0;
		string eventStr = string.Empty;
		// The panel closes before the purchase is tried, so it closes on success, on failure and
		// on the max-level early return alike. Closed only deactivates this object when its tween
		// completes, so the rest of this method still runs.
		this.Closed();
		switch (this._typeName)
		{
		case Product_Type9.WafflePan:
			// Level 3 is the cap for every product. Returning here skips the tracking and refresh
			// below.
			if (GameSetting.Round_Pan_Num == 3)
			{
				return;
			}
			// Coins and gems must both cover their own price; there is no conversion between them
			// in this check. A pending isBuyConvert bypasses the price check entirely.
			if ((GameConstan.GetCoin() >= this._price && GameConstan.GetGem() >= this._priceGem) || this.dragProduct.isBuyConvert)
			{
				GameSetting.Round_Pan_Num++;
				CreamData.SetValues("PanWaffle", GameSetting.Round_Pan_Num);
				// Only the two pans and the beer machine also store setNew, both under a time key
				// and in CreamData's matching static field.
				CreamData.SetValues("TimeWaffle", this.setNew);
				CreamData.TimeWaffle = this.setNew;
				// A converted purchase consumes the flag and charges nothing here.
				if (this.dragProduct.isBuyConvert)
				{
					this.dragProduct.isBuyConvert = false;
				}
				else
				{
					GameConstan.BuyUpgrade(this._price, this._priceGem, true);
				}
				this.buySuccessful = true;
				upgradedLevel = GameSetting.Round_Pan_Num;
				eventStr = "Round Pan";
			}
			else
			{
				this.dragProduct.ShowConvertPopup();
			}
			break;
		case Product_Type9.CookiePan:
			if (GameSetting.Square_Pan_Num == 3)
			{
				return;
			}
			if ((GameConstan.GetCoin() >= this._price && GameConstan.GetGem() >= this._priceGem) || this.dragProduct.isBuyConvert)
			{
				GameSetting.Square_Pan_Num++;
				CreamData.SetValues("PanCookie", GameSetting.Square_Pan_Num);
				CreamData.SetValues("TimeCookie", this.setNew);
				CreamData.TimeCookie = this.setNew;
				if (this.dragProduct.isBuyConvert)
				{
					this.dragProduct.isBuyConvert = false;
				}
				else
				{
					GameConstan.BuyUpgrade(this._price, this._priceGem, true);
				}
				this.buySuccessful = true;
				upgradedLevel = GameSetting.Square_Pan_Num;
				eventStr = "Square Pan";
			}
			else
			{
				this.dragProduct.ShowConvertPopup();
			}
			break;
		case Product_Type9.WaffleDish:
			if (GameSetting.Dish_Bugger_Num == 3)
			{
				return;
			}
			if ((GameConstan.GetCoin() >= this._price && GameConstan.GetGem() >= this._priceGem) || this.dragProduct.isBuyConvert)
			{
				GameSetting.Dish_Bugger_Num++;
				CreamData.SetValues("DishWaffle", GameSetting.Dish_Bugger_Num);
				if (this.dragProduct.isBuyConvert)
				{
					this.dragProduct.isBuyConvert = false;
				}
				else
				{
					GameConstan.BuyUpgrade(this._price, this._priceGem, true);
				}
				this.buySuccessful = true;
				upgradedLevel = GameSetting.Dish_Bugger_Num;
				eventStr = "Dish Bun";
			}
			else
			{
				this.dragProduct.ShowConvertPopup();
			}
			break;
		case Product_Type9.CookieDish:
			if (GameSetting.Dish_Hotdog_Num == 3)
			{
				return;
			}
			if ((GameConstan.GetCoin() >= this._price && GameConstan.GetGem() >= this._priceGem) || this.dragProduct.isBuyConvert)
			{
				GameSetting.Dish_Hotdog_Num++;
				CreamData.SetValues("DishCookie", GameSetting.Dish_Hotdog_Num);
				if (this.dragProduct.isBuyConvert)
				{
					this.dragProduct.isBuyConvert = false;
				}
				else
				{
					GameConstan.BuyUpgrade(this._price, this._priceGem, true);
				}
				this.buySuccessful = true;
				upgradedLevel = GameSetting.Dish_Hotdog_Num;
				eventStr = "Dish Hotdog";
			}
			else
			{
				this.dragProduct.ShowConvertPopup();
			}
			break;
		case Product_Type9.Waffle:
			if (CreamData.WaffleUp == 3)
			{
				return;
			}
			if ((GameConstan.GetCoin() >= this._price && GameConstan.GetGem() >= this._priceGem) || this.dragProduct.isBuyConvert)
			{
				CreamData.WaffleUp++;
				CreamData.SetValues("WaffleUp", CreamData.WaffleUp);
				if (this.dragProduct.isBuyConvert)
				{
					this.dragProduct.isBuyConvert = false;
				}
				else
				{
					GameConstan.BuyUpgrade(this._price, this._priceGem, true);
				}
				this.buySuccessful = true;
				upgradedLevel = CreamData.WaffleUp;
				eventStr = "Bun";
			}
			else
			{
				this.dragProduct.ShowConvertPopup();
			}
			break;
		case Product_Type9.CookieDough:
			if (CreamData.CookieUp == 3)
			{
				return;
			}
			if ((GameConstan.GetCoin() >= this._price && GameConstan.GetGem() >= this._priceGem) || this.dragProduct.isBuyConvert)
			{
				CreamData.CookieUp++;
				CreamData.SetValues("CookieUp", CreamData.CookieUp);
				if (this.dragProduct.isBuyConvert)
				{
					this.dragProduct.isBuyConvert = false;
				}
				else
				{
					GameConstan.BuyUpgrade(this._price, this._priceGem, true);
				}
				this.buySuccessful = true;
				upgradedLevel = CreamData.CookieUp;
				eventStr = "Hotdog";
			}
			else
			{
				this.dragProduct.ShowConvertPopup();
			}
			break;
		case Product_Type9.Sauce:
			if (CreamData.SauceUp == 3)
			{
				return;
			}
			if ((GameConstan.GetCoin() >= this._price && GameConstan.GetGem() >= this._priceGem) || this.dragProduct.isBuyConvert)
			{
				CreamData.SauceUp++;
				CreamData.SetValues("SauceUp", CreamData.SauceUp);
				if (this.dragProduct.isBuyConvert)
				{
					this.dragProduct.isBuyConvert = false;
				}
				else
				{
					GameConstan.BuyUpgrade(this._price, this._priceGem, true);
				}
				this.buySuccessful = true;
				upgradedLevel = CreamData.SauceUp;
				eventStr = "Tomato";
			}
			else
			{
				this.dragProduct.ShowConvertPopup();
			}
			break;
		case Product_Type9.CreamWaffle:
			if (CreamData.CreamWaffleUp == 3)
			{
				return;
			}
			if ((GameConstan.GetCoin() >= this._price && GameConstan.GetGem() >= this._priceGem) || this.dragProduct.isBuyConvert)
			{
				CreamData.CreamWaffleUp++;
				CreamData.SetValues("CreamWaffleUp", CreamData.CreamWaffleUp);
				if (this.dragProduct.isBuyConvert)
				{
					this.dragProduct.isBuyConvert = false;
				}
				else
				{
					GameConstan.BuyUpgrade(this._price, this._priceGem, true);
				}
				this.buySuccessful = true;
				upgradedLevel = CreamData.CreamWaffleUp;
				eventStr = "Ketchup";
			}
			else
			{
				this.dragProduct.ShowConvertPopup();
			}
			break;
		case Product_Type9.BeerMachine:
			if (CreamData.BeerMachineUp == 3)
			{
				return;
			}
			if ((GameConstan.GetCoin() >= this._price && GameConstan.GetGem() >= this._priceGem) || this.dragProduct.isBuyConvert)
			{
				CreamData.BeerMachineUp++;
				CreamData.SetValues("BeerMachineUp", CreamData.BeerMachineUp);
				CreamData.SetValues("TimeBeer", this.setNew);
				CreamData.TimeBeer = this.setNew;
				if (this.dragProduct.isBuyConvert)
				{
					this.dragProduct.isBuyConvert = false;
				}
				else
				{
					GameConstan.BuyUpgrade(this._price, this._priceGem, true);
				}
				this.buySuccessful = true;
				upgradedLevel = CreamData.BeerMachineUp;
				eventStr = "Coke";
			}
			else
			{
				this.dragProduct.ShowConvertPopup();
			}
			break;
		case Product_Type9.Beer:
			if (CreamData.BeerUp == 3)
			{
				return;
			}
			if ((GameConstan.GetCoin() >= this._price && GameConstan.GetGem() >= this._priceGem) || this.dragProduct.isBuyConvert)
			{
				CreamData.BeerUp++;
				CreamData.SetValues("BeerUp", CreamData.BeerUp);
				if (this.dragProduct.isBuyConvert)
				{
					this.dragProduct.isBuyConvert = false;
				}
				else
				{
					GameConstan.BuyUpgrade(this._price, this._priceGem, true);
				}
				this.buySuccessful = true;
				upgradedLevel = CreamData.BeerUp;
				eventStr = "Soda";
			}
			else
			{
				this.dragProduct.ShowConvertPopup();
			}
			break;
		case Product_Type9.Cherry:
			if (CreamData.CherryUp == 3)
			{
				return;
			}
			if ((GameConstan.GetCoin() >= this._price && GameConstan.GetGem() >= this._priceGem) || this.dragProduct.isBuyConvert)
			{
				CreamData.CherryUp++;
				CreamData.SetValues("CherryUp", CreamData.CherryUp);
				if (this.dragProduct.isBuyConvert)
				{
					this.dragProduct.isBuyConvert = false;
				}
				else
				{
					GameConstan.BuyUpgrade(this._price, this._priceGem, true);
				}
				this.buySuccessful = true;
				upgradedLevel = CreamData.CherryUp;
				eventStr = "Cheese";
			}
			else
			{
				this.dragProduct.ShowConvertPopup();
			}
			break;
		case Product_Type9.CreamCookie:
			if (CreamData.CreamCookieUp == 3)
			{
				return;
			}
			if ((GameConstan.GetCoin() >= this._price && GameConstan.GetGem() >= this._priceGem) || this.dragProduct.isBuyConvert)
			{
				CreamData.CreamCookieUp++;
				CreamData.SetValues("CreamCookieUp", CreamData.CreamCookieUp);
				if (this.dragProduct.isBuyConvert)
				{
					this.dragProduct.isBuyConvert = false;
				}
				else
				{
					GameConstan.BuyUpgrade(this._price, this._priceGem, true);
				}
				this.buySuccessful = true;
				upgradedLevel = CreamData.CreamCookieUp;
				eventStr = "Lettuce";
			}
			else
			{
				this.dragProduct.ShowConvertPopup();
			}
			break;
		case Product_Type9.Chocolate:
			if (CreamData.ChocolateUp == 3)
			{
				return;
			}
			if ((GameConstan.GetCoin() >= this._price && GameConstan.GetGem() >= this._priceGem) || this.dragProduct.isBuyConvert)
			{
				CreamData.ChocolateUp++;
				CreamData.SetValues("ChocolateUp", CreamData.ChocolateUp);
				if (this.dragProduct.isBuyConvert)
				{
					this.dragProduct.isBuyConvert = false;
				}
				else
				{
					GameConstan.BuyUpgrade(this._price, this._priceGem, true);
				}
				this.buySuccessful = true;
				upgradedLevel = CreamData.ChocolateUp;
				eventStr = "Machine";
			}
			else
			{
				this.dragProduct.ShowConvertPopup();
			}
			break;
		case Product_Type9.Sprinkes:
			if (CreamData.SprinkesUp == 3)
			{
				return;
			}
			if ((GameConstan.GetCoin() >= this._price && GameConstan.GetGem() >= this._priceGem) || this.dragProduct.isBuyConvert)
			{
				CreamData.SprinkesUp++;
				CreamData.SetValues("SprinkesUp", CreamData.SprinkesUp);
				if (this.dragProduct.isBuyConvert)
				{
					this.dragProduct.isBuyConvert = false;
				}
				else
				{
					GameConstan.BuyUpgrade(this._price, this._priceGem, true);
				}
				this.buySuccessful = true;
				upgradedLevel = CreamData.SprinkesUp;
				eventStr = "Fried";
			}
			else
			{
				this.dragProduct.ShowConvertPopup();
			}
			break;
		}
		// The tracking, refresh and highlight steps run only after a purchase that actually went
		// through.
		if (this.buySuccessful)
		{
			this.TrackEvent(eventStr, this._priceGem, this._price, upgradedLevel);
			TopBarMap.instance.updateCoinGem();
			TopBarMap.instance.CheckUpgrade();
			UnityAnalyticsManager.Upgrade_made(9);
			// Every product entry is refreshed. The one whose idProduct matches idProductItem gets
			// its grade updated and the highlight; all the others only update their state.
			for (int i = 0; i < UpgradeManage.intance.productUpgrade9.Length; i++)
			{
				if (UpgradeManage.intance.productUpgrade9[i].idProduct == this.idProductItem)
				{
					UpgradeManage.intance.productUpgrade9[i].updateGrade();
					GameObject item = UpgradeManage.intance.productUpgrade9[i].gameObject;
					// The temporary Canvas, sorting order 2, lifts the item above its neighbours
					// during the effect. It is removed again in the delayed callback below.
					item.AddComponent<Canvas>();
					item.GetComponent<Canvas>().overrideSorting = true;
					item.GetComponent<Canvas>().sortingOrder = 2;
					// isEffectUpgrade stays true from here until the delayed callback one second
					// after the second scale tween ends.
					UpgradeManage.isEffectUpgrade = true;
					// The item grows to 1.2 over 0.3 s with easeInBack, shrinks back to 1 over 0.3
					// s, then gets the star effect. Only the first tween is set to use estimated
					// time.
					LeanTween.scale(item, new Vector3(1.2f, 1.2f, 1f), 0.3f).setUseEstimatedTime(true).setEase(LeanTweenType.easeInBack).setOnComplete(delegate()
					{
						LeanTween.scale(item, Vector3.one, 0.3f).setOnComplete(delegate()
						{
							// The effect is created at Vector3.one in world space and then
							// reparented. The local scale and the local position (0, 20, 0) are
							// set after parenting so that they are relative to the item.
							GameObject starUpgrade = UnityEngine.Object.Instantiate<GameObject>(UIUpgradeHandle.Instance.FxUpgradeItem, Vector3.one, Quaternion.identity);
							starUpgrade.transform.parent = item.transform;
							starUpgrade.transform.localScale = Vector3.one;
							starUpgrade.transform.localPosition = new Vector3(0f, 20f, 0f);
							starUpgrade.SetActive(true);
							SoundManager.instance.Sound_Open_Gift();
							// The final true makes DOTween's delay ignore the time scale, so the
							// cleanup still happens while the game is paused.
							DOVirtual.DelayedCall(1f, delegate()
							{
								UnityEngine.Object.Destroy(starUpgrade);
								UnityEngine.Object.Destroy(item.GetComponent<Canvas>());
								UpgradeManage.isEffectUpgrade = false;
							}, true);
						});
					});
				}
				else
				{
					UpgradeManage.intance.productUpgrade9[i].updateState();
				}
			}
			UpgradeManage.intance.updateRecomentShow();
		}
		else
		{
			// During the upgrade tutorial a failed purchase leaves the button disabled.
			if (TutorialUpgrade.isTutorial)
			{
				return;
			}
			this.btnUprgade.enabled = true;
		}
	}

	private void TrackEvent(string product, int price1, int price2, int upgradedLevel)
	{
	}

	/// <summary>
	/// Hides the dark backdrop at once, shrinks the panel to endScale, and deactivates this object
	/// only when that tween completes.
	/// </summary>
	public void Closed()
	{
		this.bgBlack.SetActive(false);
		this.panelObject.transform.DOScale(GameSupport.GameSupportUI.endScale, GameSupport.GameSupportUI.timeClose).SetUpdate(true).OnComplete(delegate
		{
			base.gameObject.SetActive(false);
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

	/// <summary>
	/// Pays the coin price with coins and tops up any coin shortfall with gems. For example, with
	/// coins 80, price 100, gems 5, gem price 2 and a rate of 10: spare gems are worth (5-2)*10=30
	/// coins. The first check fails because 80 &lt; 100, but 80+30 ≥ 100, so it charges all 80
	/// coins and (100-80)/10+2 = 4 gems. Integer division truncates the gem top-up, so a 25-coin
	/// shortfall at that rate also costs 2 extra gems.
	/// </summary>
	private bool OnCaculateCoinUpgrade()
	{
		int coin = GameConstan.GetCoin();
		int gem = GameConstan.GetGem();
		int coinGem = (gem - this._priceGem) * GameConstan.exchangeRate;
		int extraGem = (this._price - coin) / GameConstan.exchangeRate;
		if (GameConstan.GetCoin() >= this._price && GameConstan.GetGem() >= this._priceGem)
		{
			GameConstan.BuyUpgrade(this._price, this._priceGem, true);
			return true;
		}
		if (coin + coinGem >= this._price)
		{
			GameConstan.BuyUpgrade(coin, extraGem + this._priceGem, true);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Selects which case of Upgrade's switch runs.
	/// </summary>
	public Product_Type9 _typeName;

	/// <summary>
	/// The value Upgrade saves as the waffle, cookie or beer time when the matching product is
	/// upgraded.
	/// </summary>
	public int setNew;

	public int _price;

	public int _priceGem;

	/// <summary>
	/// Reset in OnEnable and set only by a successful branch of Upgrade.
	/// </summary>
	private bool buySuccessful;

	public Text nameItem;

	/// <summary>
	/// Compared with each productUpgrade9 entry's idProduct to pick the one to highlight.
	/// </summary>
	public int idProductItem;

	[SerializeField]
	private GameObject buyCoin;

	[SerializeField]
	private GameObject buyGem;

	[SerializeField]
	private GameObject bgBlack;

	[SerializeField]
	private GameObject panelObject;

	public Button btnUprgade;

	/// <summary>
	/// Supplies the isBuyConvert flag that lets a purchase through without charging, and the popup
	/// shown when the player cannot pay.
	/// </summary>
	public DragProductUpgrade9 dragProduct;
}
