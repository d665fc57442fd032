/*
 * Runs the confirm popup for buying one upgrade level of a product, cooking tool or machine,
 * capped at level 3. OnEnable resets the button and plays a two-step pop-in. Upgrade closes the
 * popup, then picks a branch from `_typeName`. That branch either charges coins and gems or uses a
 * pending convert purchase from `dragProduct`, then raises the shared level counter and saves it.
 * After a purchase it refreshes the top bar and the upgrade list, and plays a highlight effect on
 * the matching list item. Closed shrinks the panel and deactivates the object, so OnEnable runs
 * its reset again the next time the popup is shown.
 */
using System;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using GameSupport;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class SetInfoProduct1 : MonoBehaviour
{
	/// <summary>
	/// Both tweens use SetUpdate(true), so the pop-in still plays while the game's timeScale is
	/// zero. The panel eases with OutBack up to `startScale`, then settles to `realScale`.
	/// Re-enabling `btnUprgade` here undoes any disable left by an earlier Upgrade call.
	/// </summary>
	private void OnEnable()
	{
		this.btnUprgade.enabled = true;
		this.buySuccessful = false;
		base.transform.localScale = Vector3.one;
		this.panelObject.transform.localScale = Vector3.zero;
		this.bgBlack.SetActive(true);
		this.panelObject.transform.DOScale(GameSupportUI.startScale, GameSupportUI.timeStart).SetEase(Ease.OutBack).SetUpdate(true).OnComplete(delegate
		{
			this.panelObject.transform.DOScale(GameSupportUI.realScale, GameSupportUI.timeStart2).SetUpdate(true);
		});
	}

	public void Upgrade()
	{
		// Disabled at once so a second click cannot buy twice. It is re-enabled only at the end
		// when nothing was bought, or by the next OnEnable.
		this.btnUprgade.enabled = false;
		SoundManager.instance.SoundButtonClick();
		int upgradedLevel = 0;
		// The popup closes before the purchase is checked, so it closes whether the buy succeeds,
		// fails or hits the cap.
		this.Closed();
		switch (this._typeName)
		{
		case Product_Type1.Pan_Burrito:
		{
			// At level 3 the method returns before any charge and before the button is re-enabled
			// at the end. The button comes back on in OnEnable when the popup is shown again.
			if (GameSetting.Round_Pan_Num == 3)
			{
				return;
			}
			// A buy needs both balances covered; for example 500 coins and 2 gems against a 300
			// coin, 0 gem price passes. The `isBuyConvert` flag skips the balance check entirely.
			if ((GameConstan.GetCoin() >= this._price && GameConstan.GetGem() >= this._priceGem) || this.dragProduct.isBuyConvert)
			{
				GameSetting.Round_Pan_Num++;
				MexicanData.SetValues("PanBurrito", GameSetting.Round_Pan_Num);
				// Saves `setNew` under the pan's time key and mirrors it in the in-memory field,
				// so the new value is used without reloading saved data.
				MexicanData.SetValues("TimeBurrito", this.setNew);
				MexicanData.TimeBurrito = this.setNew;
				// With a convert purchase no currency is charged here, and the flag is cleared so
				// it pays for this one upgrade only. Later buys go back to the balance check.
				if (!this.dragProduct.isBuyConvert)
				{
					GameConstan.BuyUpgrade(this._price, this._priceGem, true);
				}
				else
				{
					this.dragProduct.isBuyConvert = false;
				}
				this.buySuccessful = true;
				upgradedLevel = GameSetting.Round_Pan_Num;
			}
			else
			{
				// When funds are short, the buy is handed to `dragProduct`'s convert popup. That
				// popup can set `isBuyConvert` so that a later Upgrade call succeeds without the
				// balance check.
				this.dragProduct.ShowConvertPopup();
			}
			break;
		}
		case Product_Type1.Pan_Taco:
		{
			if (GameSetting.Square_Pan_Num == 3)
			{
				return;
			}
			if ((GameConstan.GetCoin() >= this._price && GameConstan.GetGem() >= this._priceGem) || this.dragProduct.isBuyConvert)
			{
				GameSetting.Square_Pan_Num++;
				MexicanData.SetValues("PanTaco", GameSetting.Square_Pan_Num);
				MexicanData.SetValues("TimeTaco", this.setNew);
				MexicanData.TimeTaco = this.setNew;
				if (!this.dragProduct.isBuyConvert)
				{
					GameConstan.BuyUpgrade(this._price, this._priceGem, true);
				}
				else
				{
					this.dragProduct.isBuyConvert = false;
				}
				this.buySuccessful = true;
				upgradedLevel = GameSetting.Round_Pan_Num;
			}
			else
			{
				this.dragProduct.ShowConvertPopup();
			}
			break;
		}
		case Product_Type1.Dish_Burrito:
		{
			if (GameSetting.Dish_Bugger_Num == 3)
			{
				return;
			}
			if ((GameConstan.GetCoin() >= this._price && GameConstan.GetGem() >= this._priceGem) || this.dragProduct.isBuyConvert)
			{
				// The dish branches only raise and save the level; unlike the pan and machine
				// branches, they write no time value.
				GameSetting.Dish_Bugger_Num++;
				MexicanData.SetValues("DishBurrito", GameSetting.Dish_Bugger_Num);
				if (!this.dragProduct.isBuyConvert)
				{
					GameConstan.BuyUpgrade(this._price, this._priceGem, true);
				}
				else
				{
					this.dragProduct.isBuyConvert = false;
				}
				this.buySuccessful = true;
				upgradedLevel = GameSetting.Dish_Bugger_Num;
			}
			else
			{
				this.dragProduct.ShowConvertPopup();
			}
			break;
		}
		case Product_Type1.Dish_Taco:
		{
			if (GameSetting.Dish_Hotdog_Num == 3)
			{
				return;
			}
			if ((GameConstan.GetCoin() >= this._price && GameConstan.GetGem() >= this._priceGem) || this.dragProduct.isBuyConvert)
			{
				GameSetting.Dish_Hotdog_Num++;
				MexicanData.SetValues("DishTaco", GameSetting.Dish_Hotdog_Num);
				if (!this.dragProduct.isBuyConvert)
				{
					GameConstan.BuyUpgrade(this._price, this._priceGem, true);
				}
				else
				{
					this.dragProduct.isBuyConvert = false;
				}
				this.buySuccessful = true;
				upgradedLevel = GameSetting.Dish_Hotdog_Num;
			}
			else
			{
				this.dragProduct.ShowConvertPopup();
			}
			break;
		}
		case Product_Type1.Burrito:
		{
			if (MexicanData.BurritoUp == 3)
			{
				return;
			}
			if ((GameConstan.GetCoin() >= this._price && GameConstan.GetGem() >= this._priceGem) || this.dragProduct.isBuyConvert)
			{
				MexicanData.BurritoUp++;
				MexicanData.SetValues("BurritoUp", MexicanData.BurritoUp);
				if (!this.dragProduct.isBuyConvert)
				{
					GameConstan.BuyUpgrade(this._price, this._priceGem, true);
				}
				else
				{
					this.dragProduct.isBuyConvert = false;
				}
				this.buySuccessful = true;
				upgradedLevel = MexicanData.BurritoUp;
			}
			else
			{
				this.dragProduct.ShowConvertPopup();
			}
			break;
		}
		case Product_Type1.Taco:
		{
			if (MexicanData.TacoUp == 3)
			{
				return;
			}
			if ((GameConstan.GetCoin() >= this._price && GameConstan.GetGem() >= this._priceGem) || this.dragProduct.isBuyConvert)
			{
				MexicanData.TacoUp++;
				MexicanData.SetValues("TacoUp", MexicanData.TacoUp);
				if (!this.dragProduct.isBuyConvert)
				{
					GameConstan.BuyUpgrade(this._price, this._priceGem, true);
				}
				else
				{
					this.dragProduct.isBuyConvert = false;
				}
				this.buySuccessful = true;
				upgradedLevel = MexicanData.TacoUp;
			}
			else
			{
				this.dragProduct.ShowConvertPopup();
			}
			break;
		}
		case Product_Type1.Tomato:
		{
			if (MexicanData.TomatoUp == 3)
			{
				return;
			}
			if ((GameConstan.GetCoin() >= this._price && GameConstan.GetGem() >= this._priceGem) || this.dragProduct.isBuyConvert)
			{
				MexicanData.TomatoUp++;
				MexicanData.SetValues("TomatoUp", MexicanData.TomatoUp);
				if (!this.dragProduct.isBuyConvert)
				{
					GameConstan.BuyUpgrade(this._price, this._priceGem, true);
				}
				else
				{
					this.dragProduct.isBuyConvert = false;
				}
				this.buySuccessful = true;
				upgradedLevel = MexicanData.TomatoUp;
			}
			else
			{
				this.dragProduct.ShowConvertPopup();
			}
			break;
		}
		case Product_Type1.MeatBurrito:
		{
			if (MexicanData.MeatBurritoUp == 3)
			{
				return;
			}
			if ((GameConstan.GetCoin() >= this._price && GameConstan.GetGem() >= this._priceGem) || this.dragProduct.isBuyConvert)
			{
				MexicanData.MeatBurritoUp++;
				MexicanData.SetValues("MeatBurritoUp", MexicanData.MeatBurritoUp);
				if (!this.dragProduct.isBuyConvert)
				{
					GameConstan.BuyUpgrade(this._price, this._priceGem, true);
				}
				else
				{
					this.dragProduct.isBuyConvert = false;
				}
				this.buySuccessful = true;
				upgradedLevel = MexicanData.MeatBurritoUp;
			}
			else
			{
				this.dragProduct.ShowConvertPopup();
			}
			break;
		}
		case Product_Type1.MeatTaco:
		{
			if (MexicanData.MeatTacoUp == 3)
			{
				return;
			}
			if ((GameConstan.GetCoin() >= this._price && GameConstan.GetGem() >= this._priceGem) || this.dragProduct.isBuyConvert)
			{
				MexicanData.MeatTacoUp++;
				MexicanData.SetValues("MeatTacoUp", MexicanData.MeatTacoUp);
				if (!this.dragProduct.isBuyConvert)
				{
					GameConstan.BuyUpgrade(this._price, this._priceGem, true);
				}
				else
				{
					this.dragProduct.isBuyConvert = false;
				}
				this.buySuccessful = true;
				upgradedLevel = MexicanData.MeatTacoUp;
			}
			else
			{
				this.dragProduct.ShowConvertPopup();
			}
			break;
		}
		case Product_Type1.Cheese:
		{
			if (MexicanData.CheeseUp == 3)
			{
				return;
			}
			if ((GameConstan.GetCoin() >= this._price && GameConstan.GetGem() >= this._priceGem) || this.dragProduct.isBuyConvert)
			{
				MexicanData.CheeseUp++;
				MexicanData.SetValues("CheeseUp", MexicanData.CheeseUp);
				if (!this.dragProduct.isBuyConvert)
				{
					GameConstan.BuyUpgrade(this._price, this._priceGem, true);
				}
				else
				{
					this.dragProduct.isBuyConvert = false;
				}
				this.buySuccessful = true;
				upgradedLevel = MexicanData.CheeseUp;
			}
			else
			{
				this.dragProduct.ShowConvertPopup();
			}
			break;
		}
		case Product_Type1.Salad:
		{
			if (MexicanData.SaladUp == 3)
			{
				return;
			}
			if ((GameConstan.GetCoin() >= this._price && GameConstan.GetGem() >= this._priceGem) || this.dragProduct.isBuyConvert)
			{
				MexicanData.SaladUp++;
				MexicanData.SetValues("SaladUp", MexicanData.SaladUp);
				if (!this.dragProduct.isBuyConvert)
				{
					GameConstan.BuyUpgrade(this._price, this._priceGem, true);
				}
				else
				{
					this.dragProduct.isBuyConvert = false;
				}
				this.buySuccessful = true;
				upgradedLevel = MexicanData.SaladUp;
			}
			else
			{
				this.dragProduct.ShowConvertPopup();
			}
			break;
		}
		case Product_Type1.Soda:
		{
			if (MexicanData.SodaUp == 3)
			{
				return;
			}
			if ((GameConstan.GetCoin() >= this._price && GameConstan.GetGem() >= this._priceGem) || this.dragProduct.isBuyConvert)
			{
				MexicanData.SodaUp++;
				MexicanData.SetValues("SodaUp", MexicanData.SodaUp);
				if (!this.dragProduct.isBuyConvert)
				{
					GameConstan.BuyUpgrade(this._price, this._priceGem, true);
				}
				else
				{
					this.dragProduct.isBuyConvert = false;
				}
				this.buySuccessful = true;
				upgradedLevel = MexicanData.SodaUp;
			}
			else
			{
				this.dragProduct.ShowConvertPopup();
			}
			break;
		}
		case Product_Type1.Rice:
		{
			if (MexicanData.RiceUp == 3)
			{
				return;
			}
			if ((GameConstan.GetCoin() >= this._price && GameConstan.GetGem() >= this._priceGem) || this.dragProduct.isBuyConvert)
			{
				MexicanData.RiceUp++;
				MexicanData.SetValues("RiceUp", MexicanData.RiceUp);
				if (!this.dragProduct.isBuyConvert)
				{
					GameConstan.BuyUpgrade(this._price, this._priceGem, true);
				}
				else
				{
					this.dragProduct.isBuyConvert = false;
				}
				this.buySuccessful = true;
				upgradedLevel = MexicanData.RiceUp;
			}
			else
			{
				this.dragProduct.ShowConvertPopup();
			}
			break;
		}
		case Product_Type1.Guacamole:
		{
			if (MexicanData.GuacamolUp == 3)
			{
				return;
			}
			if ((GameConstan.GetCoin() >= this._price && GameConstan.GetGem() >= this._priceGem) || this.dragProduct.isBuyConvert)
			{
				MexicanData.GuacamolUp++;
				MexicanData.SetValues("GuacamolUp", MexicanData.GuacamolUp);
				if (!this.dragProduct.isBuyConvert)
				{
					GameConstan.BuyUpgrade(this._price, this._priceGem, true);
				}
				else
				{
					this.dragProduct.isBuyConvert = false;
				}
				this.buySuccessful = true;
				upgradedLevel = MexicanData.GuacamolUp;
			}
			else
			{
				this.dragProduct.ShowConvertPopup();
			}
			break;
		}
		case Product_Type1.SodaMachine:
		{
			if (MexicanData.SodaMachineUp == 3)
			{
				return;
			}
			if ((GameConstan.GetCoin() >= this._price && GameConstan.GetGem() >= this._priceGem) || this.dragProduct.isBuyConvert)
			{
				// Machine upgrades also store `setNew` under their own time key, the same way the
				// pan branches do.
				MexicanData.SodaMachineUp++;
				MexicanData.SetValues("SodaMachineUp", MexicanData.SodaMachineUp);
				MexicanData.SetValues("TimeSoda", this.setNew);
				MexicanData.TimeSoda = this.setNew;
				if (!this.dragProduct.isBuyConvert)
				{
					GameConstan.BuyUpgrade(this._price, this._priceGem, true);
				}
				else
				{
					this.dragProduct.isBuyConvert = false;
				}
				this.buySuccessful = true;
				upgradedLevel = MexicanData.SodaMachineUp;
			}
			else
			{
				this.dragProduct.ShowConvertPopup();
			}
			break;
		}
		case Product_Type1.GuacamoleMachine:
		{
			if (MexicanData.GuacamolMachineUp == 3)
			{
				return;
			}
			if ((GameConstan.GetCoin() >= this._price && GameConstan.GetGem() >= this._priceGem) || this.dragProduct.isBuyConvert)
			{
				MexicanData.GuacamolMachineUp++;
				MexicanData.SetValues("GuacamolMachineUp", MexicanData.GuacamolMachineUp);
				MexicanData.SetValues("TimeMachineGuacamol", this.setNew);
				MexicanData.TimeMachineGuacamol = this.setNew;
				if (!this.dragProduct.isBuyConvert)
				{
					GameConstan.BuyUpgrade(this._price, this._priceGem, true);
				}
				else
				{
					this.dragProduct.isBuyConvert = false;
				}
				this.buySuccessful = true;
				upgradedLevel = MexicanData.GuacamolMachineUp;
			}
			else
			{
				this.dragProduct.ShowConvertPopup();
			}
			break;
		}
		}
		// Runs only after a successful buy. The top bar's balances and upgrade badge are
		// refreshed, then every item in the upgrade list is updated against this product's id.
		if (this.buySuccessful)
		{
			TopBarMap.instance.updateCoinGem();
			TopBarMap.instance.CheckUpgrade();
			UnityAnalyticsManager.Upgrade_made(4);
			for (int i = 0; i < UpgradeManage.intance.productUpgrade1.Length; i++)
			{
				if (UpgradeManage.intance.productUpgrade1[i].idProduct == this.idProductItem)
				{
					UpgradeManage.intance.productUpgrade1[i].updateGrade();
					GameObject item = UpgradeManage.intance.productUpgrade1[i].gameObject;
					// A temporary Canvas with overrideSorting and order 2 draws the upgraded item
					// above its siblings during the effect. The Canvas is removed again when the
					// effect finishes.
					item.AddComponent<Canvas>();
					item.GetComponent<Canvas>().overrideSorting = true;
					item.GetComponent<Canvas>().sortingOrder = 2;
					// Stays true for the whole effect: from here, through both scale tweens, until
					// the 1 second delay ends.
					UpgradeManage.isEffectUpgrade = true;
					// setUseEstimatedTime(true) makes LeanTween run this tween on real time rather
					// than the scaled game clock.
					LeanTween.scale(item, new Vector3(1.2f, 1.2f, 1f), 0.3f).setUseEstimatedTime(true).setEase(LeanTweenType.easeInBack).setOnComplete(delegate
					{
						LeanTween.scale(item, Vector3.one, 0.3f).setOnComplete(delegate
						{
							GameObject starUpgrade = UnityEngine.Object.Instantiate<GameObject>(UIUpgradeHandle.Instance.FxUpgradeItem, Vector3.one, Quaternion.identity);
							starUpgrade.transform.parent = item.transform;
							starUpgrade.transform.localScale = Vector3.one;
							// The star effect is parented to the item and placed 20 units above
							// its centre in the item's local space.
							starUpgrade.transform.localPosition = new Vector3(0f, 20f, 0f);
							starUpgrade.SetActive(true);
							SoundManager.instance.Sound_Open_Gift();
							// The third argument makes DOVirtual ignore timeScale, so the effect
							// and Canvas are cleaned up after one real second.
							DOVirtual.DelayedCall(1f, delegate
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
					// Items that do not match the id only refresh their state, for example their
					// affordability against the new balances.
					UpgradeManage.intance.productUpgrade1[i].updateState();
				}
			}
			UpgradeManage.intance.updateRecomentShow();
			return;
		}
		// Reached only when no buy happened, including when the convert popup was shown instead.
		this.btnUprgade.enabled = true;
	}

	/// <summary>
	/// `bgBlack` hides at once, while the panel shrinks to `endScale`. The object deactivates only
	/// when the tween completes, and that deactivation lets OnEnable reset the popup on its next
	/// showing.
	/// </summary>
	public void Closed()
	{
		this.bgBlack.SetActive(false);
		this.panelObject.transform.DOScale(GameSupportUI.endScale, GameSupportUI.timeClose).SetUpdate(true).OnComplete(delegate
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
	/// Checks a coins-plus-gems payment and charges it. It first tries paying both prices outright.
	/// Otherwise it counts the gems left after `_priceGem` as coins at `exchangeRate`. If those
	/// coins cover the shortfall, it charges all current coins plus the gems needed for the gap.
	/// Example with rate 20, 80 coins, 10 gems, price 200 coins, 2 gems: coinGem = 8×20 = 160, and
	/// 80+160 ≥ 200. So it charges 80 coins and 120/20+2 = 8 gems.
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

	[SerializeField]
	private GameObject buyCoin;

	[SerializeField]
	private GameObject buyGem;

	[SerializeField]
	private GameObject bgBlack;

	[SerializeField]
	private GameObject panelObject;

	public Product_Type1 _typeName;

	/// <summary>
	/// Value written to the pan or machine time keys on upgrade; the dish and ingredient upgrades
	/// do not use it.
	/// </summary>
	public int setNew;

	public int _price;

	public int _priceGem;

	private bool buySuccessful;

	public Text nameItem;

	/// <summary>
	/// Matched against `idProduct` in `UpgradeManage.intance.productUpgrade1` to find which list
	/// item gets the upgrade effect.
	/// </summary>
	public int idProductItem;

	public Button btnUprgade;

	/// <summary>
	/// Supplies the `isBuyConvert` flag, which lets Upgrade skip the balance check and charge. It
	/// also supplies the popup shown when funds are short.
	/// </summary>
	public DragProductUpgrade1 dragProduct;
}
