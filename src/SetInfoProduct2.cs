/*
 * Runs the confirm popup for buying one upgrade. OnEnable resets the popup and pops the panel in,
 * and Closed shrinks it out and deactivates it. Upgrade checks the level cap and the price for the
 * item's _typeName, raises and saves the level, and either charges coins and gems or consumes a
 * conversion flagged on dragProduct. After a purchase it refreshes the top bar and every entry in
 * UpgradeManage's productUpgrade2 list, and plays a scale-and-star effect on the matching entry.
 * If the price is not met, the convert popup from dragProduct is shown instead.
 */
using DG.Tweening;
using GameSupport;
using System;
using UnityEngine;
using UnityEngine.UI;

public class SetInfoProduct2 : MonoBehaviour
{
	public Product_Type2 _typeName;

	/// <summary>
	/// Time value written to the pan, hole-machine or coffee-machine timer when one of those is
	/// upgraded; the other types ignore it.
	/// </summary>
	public int setNew;

	public int _price;

	public int _priceGem;

	/// <summary>
	/// Reset on every opening and set only when Upgrade completes a purchase; it decides whether
	/// the refresh and effect run.
	/// </summary>
	private bool buySuccessful;

	public Text nameItem;

	public int idProductItem;

	[SerializeField]
	private GameObject buyCoin;

	[SerializeField]
	private GameObject buyGem;

	[SerializeField]
	private GameObject bgBlack;

	[SerializeField]
	private GameObject panelObject;

	[SerializeField]
	private Button btnUprgade;

	/// <summary>
	/// Its isBuyConvert flag lets a purchase go through without meeting the price and without a
	/// charge, and it supplies the convert popup when the price is not met.
	/// </summary>
	public DragProductUpgrade2 dragProduct;

	private void OnEnable()
	{
		bgBlack.SetActive(true);
		buySuccessful = false;
		btnUprgade.enabled = true;
		base.transform.localScale = Vector3.one;
		panelObject.transform.localScale = Vector3.zero;
		bgBlack.SetActive(true);
		// Starts from zero scale, overshoots to startScale with OutBack, then settles at
		// realScale. SetUpdate(true) lets the popup animate while the game is paused.
		panelObject.transform.DOScale(GameSupportUI.startScale, GameSupportUI.timeStart).SetEase(Ease.OutBack).SetUpdate(true)
			.OnComplete(delegate
			{
				panelObject.transform.DOScale(GameSupportUI.realScale, GameSupportUI.timeStart2).SetUpdate(true);
			});
	}

	public void Upgrade()
	{
		// The button is disabled before any check. The popup closes whatever the outcome, and an
		// early return at the level cap leaves the button disabled with nothing refreshed.
		btnUprgade.enabled = false;
		Closed();
		SoundManager.instance.SoundButtonClick();
		int upgradedLevel = 0;
		switch (_typeName)
		{
		case Product_Type2.PanDonut:
			// The cap is 3 pans, 4 dishes, and level 3 for every other type; at the cap the method
			// returns at once.
			if (GameSetting.Round_Pan_Num == 3)
			{
				return;
			}
			// Passes when both balances cover their prices, or when a conversion is pending. For
			// example, 500 coins and 0 gems against a price of 400 and 0 passes.
			if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || dragProduct.isBuyConvert)
			{
				GameSetting.Round_Pan_Num++;
				DonutData.SetValues("PanDonut", GameSetting.Round_Pan_Num);
				// Pans also take setNew as their new cook time, both saved and in memory.
				DonutData.SetValues("TimeDonut", setNew);
				DonutData.TimeDonutPan = setNew;
				// A pending conversion is consumed without charging, so it pays for exactly one
				// upgrade.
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
			}
			else
			{
				// Nothing is bought here, so buySuccessful stays false and the button is
				// re-enabled below unless the upgrade tutorial is running.
				dragProduct.ShowConvertPopup();
			}
			break;
		case Product_Type2.DishDonut:
			// Dishes count up from GameSetting.Dish_Bugger_Num; the rest of this case follows the
			// pan case without the timer.
			if (GameSetting.Dish_Bugger_Num == 4)
			{
				return;
			}
			if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || dragProduct.isBuyConvert)
			{
				GameSetting.Dish_Bugger_Num++;
				DonutData.SetValues("DishDonut", GameSetting.Dish_Bugger_Num);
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
		case Product_Type2.Vanilla:
			if (DonutData.VanillaUp == 3)
			{
				return;
			}
			if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || dragProduct.isBuyConvert)
			{
				DonutData.VanillaUp++;
				DonutData.SetValues("VanillaUp", DonutData.VanillaUp);
				if (!dragProduct.isBuyConvert)
				{
					GameConstan.BuyUpgrade(_price, _priceGem, true);
				}
				else
				{
					dragProduct.isBuyConvert = false;
				}
				buySuccessful = true;
				upgradedLevel = DonutData.VanillaUp;
			}
			else
			{
				dragProduct.ShowConvertPopup();
			}
			break;
		case Product_Type2.Chocolate:
			if (DonutData.ChocolateUp == 3)
			{
				return;
			}
			if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || dragProduct.isBuyConvert)
			{
				DonutData.ChocolateUp++;
				DonutData.SetValues("ChocolateUp", DonutData.ChocolateUp);
				if (!dragProduct.isBuyConvert)
				{
					GameConstan.BuyUpgrade(_price, _priceGem, true);
				}
				else
				{
					dragProduct.isBuyConvert = false;
				}
				buySuccessful = true;
				upgradedLevel = DonutData.ChocolateUp;
			}
			else
			{
				dragProduct.ShowConvertPopup();
			}
			break;
		case Product_Type2.ChocolateIcing:
			if (DonutData.ChocolateIcingUp == 3)
			{
				return;
			}
			if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || dragProduct.isBuyConvert)
			{
				DonutData.ChocolateIcingUp++;
				DonutData.SetValues("ChocolateIcingUp", DonutData.ChocolateIcingUp);
				if (!dragProduct.isBuyConvert)
				{
					GameConstan.BuyUpgrade(_price, _priceGem, true);
				}
				else
				{
					dragProduct.isBuyConvert = false;
				}
				buySuccessful = true;
				upgradedLevel = DonutData.ChocolateIcingUp;
			}
			else
			{
				dragProduct.ShowConvertPopup();
			}
			break;
		case Product_Type2.Sugar:
			if (DonutData.SugarUp == 3)
			{
				return;
			}
			if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || dragProduct.isBuyConvert)
			{
				DonutData.SugarUp++;
				DonutData.SetValues("SugarUp", DonutData.SugarUp);
				if (!dragProduct.isBuyConvert)
				{
					GameConstan.BuyUpgrade(_price, _priceGem, true);
				}
				else
				{
					dragProduct.isBuyConvert = false;
				}
				buySuccessful = true;
				upgradedLevel = DonutData.SugarUp;
			}
			else
			{
				dragProduct.ShowConvertPopup();
			}
			break;
		case Product_Type2.Jelly:
			if (DonutData.JellyUp == 3)
			{
				return;
			}
			if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || dragProduct.isBuyConvert)
			{
				DonutData.JellyUp++;
				DonutData.SetValues("JellyUp", DonutData.JellyUp);
				if (!dragProduct.isBuyConvert)
				{
					GameConstan.BuyUpgrade(_price, _priceGem, true);
				}
				else
				{
					dragProduct.isBuyConvert = false;
				}
				buySuccessful = true;
				upgradedLevel = DonutData.JellyUp;
			}
			else
			{
				dragProduct.ShowConvertPopup();
			}
			break;
		case Product_Type2.Swirl:
			if (DonutData.SwirlUp == 3)
			{
				return;
			}
			if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || dragProduct.isBuyConvert)
			{
				DonutData.SwirlUp++;
				DonutData.SetValues("SwirlUp", DonutData.SwirlUp);
				if (!dragProduct.isBuyConvert)
				{
					GameConstan.BuyUpgrade(_price, _priceGem, true);
				}
				else
				{
					dragProduct.isBuyConvert = false;
				}
				buySuccessful = true;
				upgradedLevel = DonutData.SwirlUp;
			}
			else
			{
				dragProduct.ShowConvertPopup();
			}
			break;
		case Product_Type2.Holes:
			if (DonutData.HoleUp == 3)
			{
				return;
			}
			if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || dragProduct.isBuyConvert)
			{
				DonutData.HoleUp++;
				DonutData.SetValues("HoleUp", DonutData.HoleUp);
				if (!dragProduct.isBuyConvert)
				{
					GameConstan.BuyUpgrade(_price, _priceGem, true);
				}
				else
				{
					dragProduct.isBuyConvert = false;
				}
				buySuccessful = true;
				upgradedLevel = DonutData.HoleUp;
			}
			else
			{
				dragProduct.ShowConvertPopup();
			}
			break;
		case Product_Type2.HoleMachine:
			if (DonutData.HoleMachineUp == 3)
			{
				return;
			}
			if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || dragProduct.isBuyConvert)
			{
				DonutData.HoleMachineUp++;
				DonutData.SetValues("HoleMachineUp", DonutData.HoleMachineUp);
				// The hole machine stores setNew as its new hole time, in the same way as pans.
				DonutData.SetValues("TimeHole", setNew);
				DonutData.TimeHole = setNew;
				if (!dragProduct.isBuyConvert)
				{
					GameConstan.BuyUpgrade(_price, _priceGem, true);
				}
				else
				{
					dragProduct.isBuyConvert = false;
				}
				buySuccessful = true;
				upgradedLevel = DonutData.HoleMachineUp;
			}
			else
			{
				dragProduct.ShowConvertPopup();
			}
			break;
		case Product_Type2.Coffe:
			if (DonutData.CoffeUp == 3)
			{
				return;
			}
			if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || dragProduct.isBuyConvert)
			{
				DonutData.CoffeUp++;
				DonutData.SetValues("CoffeUp", DonutData.CoffeUp);
				if (!dragProduct.isBuyConvert)
				{
					GameConstan.BuyUpgrade(_price, _priceGem, true);
				}
				else
				{
					dragProduct.isBuyConvert = false;
				}
				buySuccessful = true;
				upgradedLevel = DonutData.CoffeUp;
			}
			else
			{
				dragProduct.ShowConvertPopup();
			}
			break;
		case Product_Type2.CoffeMachine:
			if (DonutData.CoffeMachineUp == 3)
			{
				return;
			}
			if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || dragProduct.isBuyConvert)
			{
				DonutData.CoffeMachineUp++;
				DonutData.SetValues("CoffeMachineUp", DonutData.CoffeMachineUp);
				// The coffee machine stores setNew as its new coffee time.
				DonutData.SetValues("TimeCoffe", setNew);
				DonutData.TimeCoffe = setNew;
				if (!dragProduct.isBuyConvert)
				{
					GameConstan.BuyUpgrade(_price, _priceGem, true);
				}
				else
				{
					dragProduct.isBuyConvert = false;
				}
				buySuccessful = true;
				upgradedLevel = DonutData.CoffeMachineUp;
			}
			else
			{
				dragProduct.ShowConvertPopup();
			}
			break;
		}
		// Runs only after a level was raised, and ends with the button disabled.
		if (buySuccessful)
		{
			TopBarMap.instance.updateCoinGem();
			TopBarMap.instance.CheckUpgrade();
			UnityAnalyticsManager.Upgrade_made(5);
			for (int i = 0; i < UpgradeManage.intance.productUpgrade2.Length; i++)
			{
				// Entries for other products only refresh their state; the entry whose idProduct
				// matches idProductItem gets its new grade and the effect.
				if (UpgradeManage.intance.productUpgrade2[i].idProduct != idProductItem)
				{
					UpgradeManage.intance.productUpgrade2[i].updateState();
					continue;
				}
				UpgradeManage.intance.productUpgrade2[i].updateGrade();
				GameObject item = UpgradeManage.intance.productUpgrade2[i].gameObject;
				// The temporary Canvas draws the entry above its neighbours during the effect, and
				// isEffectUpgrade is held true until the cleanup below.
				item.AddComponent<Canvas>();
				item.GetComponent<Canvas>().overrideSorting = true;
				item.GetComponent<Canvas>().sortingOrder = 2;
				UpgradeManage.isEffectUpgrade = true;
				// Grows to 1.2 over 0.3 s, shrinks back over 0.3 s, then adds the star effect 20
				// units above the entry with a sound.
				LeanTween.scale(item, new Vector3(1.2f, 1.2f, 1f), 0.3f).setUseEstimatedTime(true).setEase(LeanTweenType.easeInBack)
					.setOnComplete((Action)delegate
					{
						LeanTween.scale(item, Vector3.one, 0.3f).setOnComplete((Action)delegate
						{
							GameObject starUpgrade = UnityEngine.Object.Instantiate(UIUpgradeHandle.Instance.FxUpgradeItem, Vector3.one, Quaternion.identity);
							starUpgrade.transform.parent = item.transform;
							starUpgrade.transform.localScale = Vector3.one;
							starUpgrade.transform.localPosition = new Vector3(0f, 20f, 0f);
							starUpgrade.SetActive(true);
							SoundManager.instance.Sound_Open_Gift();
							// The true argument makes the 1 s delay ignore time scale; afterwards
							// the star and the temporary Canvas are removed and isEffectUpgrade is
							// cleared.
							DOVirtual.DelayedCall(1f, delegate
							{
								UnityEngine.Object.Destroy(starUpgrade);
								UnityEngine.Object.Destroy(item.GetComponent<Canvas>());
								UpgradeManage.isEffectUpgrade = false;
							}, true);
						});
					});
			}
			UpgradeManage.intance.updateRecomentShow();
			btnUprgade.enabled = false;
		}
		else if (!TutorialUpgrade.isTutorial)
		{
			// While the upgrade tutorial runs the button stays disabled after a failed purchase.
			btnUprgade.enabled = true;
		}
	}

	public void Closed()
	{
		bgBlack.SetActive(false);
		// The panel shrinks to endScale and only then is the popup deactivated, so the next
		// activation runs OnEnable again.
		panelObject.transform.DOScale(GameSupportUI.endScale, GameSupportUI.timeClose).SetUpdate(true).OnComplete(delegate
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

	private bool OnCaculateCoinUpgrade()
	{
		int coin = GameConstan.GetCoin();
		int gem = GameConstan.GetGem();
		int coinGem = (gem - _priceGem) * GameConstan.exchangeRate;
		int extraGem = (_price - coin) / GameConstan.exchangeRate;
		if (GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem)
		{
			GameConstan.BuyUpgrade(_price, _priceGem, true);
			return true;
		}
		if (coin + coinGem >= _price)
		{
			GameConstan.BuyUpgrade(coin, extraGem + _priceGem, true);
			return true;
		}
		return false;
	}
}
