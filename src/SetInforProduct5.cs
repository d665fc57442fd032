using GameSupport;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// A panel for one product upgrade. OnEnable animates it open, and Upgrade raises the matching
/// GameSetting level by one (at most to 3), saves the new level to PlayerPrefs and charges the
/// price. It then refreshes the top bar and the product list in UpgradeManage.
/// </summary>
public class SetInforProduct5 : MonoBehaviour
{
	/// <summary>
	/// Picks the branch of the switch in Upgrade, and so which GameSetting counter, PlayerPrefs key
	/// and event label are used.
	/// </summary>
	public Product_Type5 _typeName;
	/// <summary>
	/// Timing value that only the FishPan, ShrimpPan, ColaMachine and SoupMachine branches store,
	/// in both GameSetting and PlayerPrefs. The other branches ignore it.
	/// </summary>
	public int setNew;
    /// <summary>
    /// Coin cost. A purchase needs coins &gt;= _price and gems &gt;= _priceGem at the same time,
    /// unless dragProduct.isBuyConvert is set.
    /// </summary>
    public int _price;
    public int _priceGem;
    /// <summary>
    /// Reset on every OnEnable and set only when a branch of Upgrade completes a purchase. It
    /// decides between the success refresh and re-enabling the button.
    /// </summary>
    bool buySuccessful;
    public Text nameItem;
    /// <summary>
    /// Compared with idProduct on each entry of UpgradeManage.intance.productUpgrade5 to choose
    /// which entry gets updateGrade and the highlight effect.
    /// </summary>
    public int idProductItem;

    [SerializeField] private GameObject buyCoin;
	[SerializeField] private GameObject buyGem;
	[SerializeField] private GameObject bgBlack;
	[SerializeField] private GameObject panelObject;

    public Button btnUprgade;
	/// <summary>
	/// Its isBuyConvert flag lets a purchase pass without the balance check or a charge. Upgrade
	/// clears the flag after using it and calls ShowConvertPopup when funds are short.
	/// </summary>
	public DragProductUpgrade5 dragProduct;

    void OnEnable()
    {
        // Re-enabled here because Upgrade disables the button on click and turns it back on only
        // after a failed purchase outside the tutorial.
        btnUprgade.enabled = true;
        bgBlack.SetActive (true);
		buySuccessful = false;
		this.transform.localScale = Vector3.one;
		// The panel starts at zero scale so the tween can grow it: first to startScale with
		// OutBack, then to realScale. SetUpdate(true) runs both stages on unscaled time, so they
		// play even while Time.timeScale is 0.
		panelObject.transform.localScale = Vector3.zero;
		bgBlack.SetActive(true);
		panelObject.transform.DOScale (GameSupportUI.startScale, GameSupportUI.timeStart).SetEase (Ease.OutBack).SetUpdate (true).OnComplete (() => {
			panelObject.transform.DOScale (GameSupportUI.realScale, GameSupportUI.timeStart2).SetUpdate (true);
		});
    }

	public void Upgrade()
    {
        // Disabled first so repeated clicks can't start a second purchase while the panel is
        // closing.
        btnUprgade.enabled = false;
        SoundManager.instance.SoundButtonClick();
		int upgradedLevel = 0;
		string eventStr = string.Empty;
		// Closing starts before any check, so the panel shrinks away whether the purchase
		// succeeds, fails or hits the level cap.
		Closed();
		switch (_typeName) 
		{
		case Product_Type5.FishPan:
			// Level 3 is the cap. Returning here skips the button handling at the end, so the
			// button stays disabled until OnEnable runs again.
			if (GameSetting.Round_Pan_Num == 3) {
				return;
			}
			// Example: 500 coins and 2 gems against _price 300 and _priceGem 5 fails on gems, so
			// the else branch opens the convert popup instead.
			if ((GameConstan.GetCoin () >= _price && GameConstan.GetGem () >= _priceGem) || dragProduct.isBuyConvert) {
				GameSetting.Round_Pan_Num += 1;
				// Saved right after the increment, so the stored level matches
				// GameSetting.Round_Pan_Num.
				PlayerPrefs.SetInt ("FishPan", GameSetting.Round_Pan_Num);
				PlayerPrefs.SetInt ("TimeFish", setNew);
				GameSetting.TimeFish = setNew;
				// A converted purchase is not charged here. Clearing the flag makes the next
				// purchase pass the balance check again.
				if (!dragProduct.isBuyConvert) {
					GameConstan.BuyUpgrade (_price, _priceGem, true);
				} else {
					dragProduct.isBuyConvert = false;
				}
				buySuccessful = true;
				// The level after the increment: a pan going from 1 to 2 reports 2.
				upgradedLevel = GameSetting.Round_Pan_Num;
				eventStr = "Round Pan";
			} else {
				dragProduct.ShowConvertPopup ();
			}
			break;
		// Same steps as FishPan. The branches differ only in counter, PlayerPrefs key, event label
		// and whether setNew is stored.
		case Product_Type5.ShrimpPan:
			if (GameSetting.Square_Pan_Num == 3) {
				return;
			}
			if ((GameConstan.GetCoin () >= _price && GameConstan.GetGem () >= _priceGem)  || dragProduct.isBuyConvert) {
				GameSetting.Square_Pan_Num += 1;
				PlayerPrefs.SetInt ("ShrimpPan", GameSetting.Square_Pan_Num);
				PlayerPrefs.SetInt ("TimeShrimp", setNew);
				GameSetting.TimeShrimp = setNew;
				if (!dragProduct.isBuyConvert) {
					GameConstan.BuyUpgrade (_price, _priceGem, true);
				} else {
					dragProduct.isBuyConvert = false;
				}
				buySuccessful = true;
				upgradedLevel = GameSetting.Square_Pan_Num;
				eventStr = "Square Pan";
			} else {
				dragProduct.ShowConvertPopup ();
			}
			break;
		// This branch and the later ones, except ColaMachine and SoupMachine, leave setNew
		// untouched.
		case Product_Type5.FishPlate:
			if (GameSetting.Dish_Bugger_Num == 3) {
				return;
			}
			if ((GameConstan.GetCoin () >= _price && GameConstan.GetGem () >= _priceGem)  || dragProduct.isBuyConvert) {
				GameSetting.Dish_Bugger_Num += 1;
				PlayerPrefs.SetInt ("FishPlate", GameSetting.Dish_Bugger_Num);
				if (!dragProduct.isBuyConvert) {
					GameConstan.BuyUpgrade (_price, _priceGem, true);
				} else {
					dragProduct.isBuyConvert = false;
				}
				buySuccessful = true;
				upgradedLevel = GameSetting.Dish_Bugger_Num;
				eventStr = "Dish Bun";
			} else {
				dragProduct.ShowConvertPopup ();
			}
			break;
		case Product_Type5.ShrimpPlate:
			if (GameSetting.Dish_Hotdog_Num == 3) {
				return;
			}
			if ((GameConstan.GetCoin () >= _price && GameConstan.GetGem () >= _priceGem)  || dragProduct.isBuyConvert) {
				GameSetting.Dish_Hotdog_Num += 1;
				PlayerPrefs.SetInt ("ShrimpPlate", GameSetting.Dish_Hotdog_Num);
				if (!dragProduct.isBuyConvert) {
					GameConstan.BuyUpgrade (_price, _priceGem, true);
				} else {
					dragProduct.isBuyConvert = false;
				}
				buySuccessful = true;
				upgradedLevel = GameSetting.Dish_Hotdog_Num;
				eventStr = "Dish Hotdog";
			} else {
				dragProduct.ShowConvertPopup ();
			}
			break;
		case Product_Type5.Fish:
			if (GameSetting.FishUp == 3) {
				return;
			}
			if ((GameConstan.GetCoin () >= _price && GameConstan.GetGem () >= _priceGem)  || dragProduct.isBuyConvert) {
				GameSetting.FishUp += 1;
				PlayerPrefs.SetInt ("FishUp", GameSetting.FishUp);
				if (!dragProduct.isBuyConvert) {
					GameConstan.BuyUpgrade (_price, _priceGem, true);
				} else {
					dragProduct.isBuyConvert = false;
				}
				buySuccessful = true;
				upgradedLevel = GameSetting.FishUp;
				eventStr = "Bun";
			} else {
				dragProduct.ShowConvertPopup ();
			}
			break;
		case Product_Type5.Shrimp:
			if (GameSetting.ShrimpUp == 3) {
				return;
			}
			if ((GameConstan.GetCoin () >= _price && GameConstan.GetGem () >= _priceGem)  || dragProduct.isBuyConvert) {
				GameSetting.ShrimpUp += 1;
				PlayerPrefs.SetInt ("ShrimpUp", GameSetting.ShrimpUp);
				if (!dragProduct.isBuyConvert) {
					GameConstan.BuyUpgrade (_price, _priceGem, true);
				} else {
					dragProduct.isBuyConvert = false;
				}
				buySuccessful = true;
				upgradedLevel = GameSetting.ShrimpUp;
				eventStr = "Hotdog";
			} else {
				dragProduct.ShowConvertPopup ();
			}
			break;
		case Product_Type5.Salad:
			if (GameSetting.SaladsUp == 3) {
				return;
			}
			if ((GameConstan.GetCoin () >= _price && GameConstan.GetGem () >= _priceGem)  || dragProduct.isBuyConvert) {
				GameSetting.SaladsUp += 1;
				PlayerPrefs.SetInt ("SaladsUp", GameSetting.SaladsUp);
				if (!dragProduct.isBuyConvert) {
					GameConstan.BuyUpgrade (_price, _priceGem, true);
				} else {
					dragProduct.isBuyConvert = false;
				}
				buySuccessful = true;
				upgradedLevel = GameSetting.SaladsUp;
				eventStr = "Tomato";
			} else {
				dragProduct.ShowConvertPopup ();
			}
			break;
		case Product_Type5.Mazine:
			if (GameSetting.MazineUp == 3) {
				return;
			}
			if ((GameConstan.GetCoin () >= _price && GameConstan.GetGem () >= _priceGem)  || dragProduct.isBuyConvert) {
				GameSetting.MazineUp += 1;
				PlayerPrefs.SetInt ("MazineUp", GameSetting.MazineUp);
				if (!dragProduct.isBuyConvert) {
					GameConstan.BuyUpgrade (_price, _priceGem, true);
				} else {
					dragProduct.isBuyConvert = false;
				}
				buySuccessful = true;
				upgradedLevel = GameSetting.MazineUp;
				eventStr = "Ketchup";
			} else {
				dragProduct.ShowConvertPopup ();
			}
			break;
		// Besides the level, stores setNew under "TimeMachinCoke" and in GameSetting.TimeSoda.
		case Product_Type5.ColaMachine:
			if (GameSetting.CokeMachineUp == 3) {
				return;
			}
			if ((GameConstan.GetCoin () >= _price && GameConstan.GetGem () >= _priceGem)  || dragProduct.isBuyConvert) {
				GameSetting.CokeMachineUp += 1;
				PlayerPrefs.SetInt ("CokeMachineUp", GameSetting.CokeMachineUp);
				PlayerPrefs.SetInt ("TimeMachinCoke", setNew);
				GameSetting.TimeSoda = setNew;
				if (!dragProduct.isBuyConvert) {
					GameConstan.BuyUpgrade (_price, _priceGem, true);
				} else {
					dragProduct.isBuyConvert = false;
				}
				buySuccessful = true;
				upgradedLevel = GameSetting.CokeMachineUp;
				eventStr = "Coke";
			} else {
				dragProduct.ShowConvertPopup ();
			}
			break;
		case Product_Type5.Cola:
			if (GameSetting.Soda3Up == 3) {
				return;
			}
			if ((GameConstan.GetCoin () >= _price && GameConstan.GetGem () >= _priceGem)  || dragProduct.isBuyConvert) {
				GameSetting.Soda3Up += 1;
				PlayerPrefs.SetInt ("Soda3Up", GameSetting.Soda3Up);
				if (!dragProduct.isBuyConvert) {
					GameConstan.BuyUpgrade (_price, _priceGem, true);
				} else {
					dragProduct.isBuyConvert = false;
				}
				buySuccessful = true;
				upgradedLevel = GameSetting.Soda3Up;
				eventStr = "Soda";
			} else {
				dragProduct.ShowConvertPopup ();
			}
			break;
		case Product_Type5.Lemon:
			if (GameSetting.LemondUp == 3) {
				return;
			}
			if ((GameConstan.GetCoin () >= _price && GameConstan.GetGem () >= _priceGem)  || dragProduct.isBuyConvert) {
				GameSetting.LemondUp += 1;
				PlayerPrefs.SetInt ("LemondUp", GameSetting.LemondUp);
				if (!dragProduct.isBuyConvert) {
					GameConstan.BuyUpgrade (_price, _priceGem, true);
				} else {
					dragProduct.isBuyConvert = false;
				}
				buySuccessful = true;
				upgradedLevel = GameSetting.LemondUp;
				eventStr = "Cheese";
			} else {
				dragProduct.ShowConvertPopup ();
			}
			break;
		case Product_Type5.Lettuce:
			if (GameSetting.Lettuce2Up == 3) {
				return;
			}
			if ((GameConstan.GetCoin () >= _price && GameConstan.GetGem () >= _priceGem)  || dragProduct.isBuyConvert) {
				GameSetting.Lettuce2Up += 1;
				PlayerPrefs.SetInt ("Lettuce2Up", GameSetting.Lettuce2Up);
				if (!dragProduct.isBuyConvert) {
					GameConstan.BuyUpgrade (_price, _priceGem, true);
				} else {
					dragProduct.isBuyConvert = false;
				}
				buySuccessful = true;
				upgradedLevel = GameSetting.Lettuce2Up;
				eventStr = "Lettuce";
			} else {
				dragProduct.ShowConvertPopup ();
			}
			break;
		// Besides the level, stores setNew under "TimeSoup2" and in GameSetting.TimeSoup2.
		case Product_Type5.SoupMachine:
			if (GameSetting.SoupMachineUp == 3) {
				return;
			}
			if ((GameConstan.GetCoin () >= _price && GameConstan.GetGem () >= _priceGem)  || dragProduct.isBuyConvert) {
				GameSetting.SoupMachineUp += 1;
				PlayerPrefs.SetInt ("SoupMachineUp", GameSetting.SoupMachineUp);
				PlayerPrefs.SetInt ("TimeSoup2", setNew);
				GameSetting.TimeSoup2 = setNew;
				if (!dragProduct.isBuyConvert) {
					GameConstan.BuyUpgrade (_price, _priceGem, true);
				} else {
					dragProduct.isBuyConvert = false;
				}
				buySuccessful = true;
				upgradedLevel = GameSetting.SoupMachineUp;
				eventStr = "Machine";
			} else {
				dragProduct.ShowConvertPopup ();
			}
			break;
		case Product_Type5.Soup:
			if (GameSetting.SoupUp2 == 3) {
				return;
			}
			if ((GameConstan.GetCoin () >= _price && GameConstan.GetGem () >= _priceGem)  || dragProduct.isBuyConvert) {
				GameSetting.SoupUp2 += 1;
				PlayerPrefs.SetInt ("SoupUp2", GameSetting.SoupUp2);
				if (!dragProduct.isBuyConvert) {
					GameConstan.BuyUpgrade (_price, _priceGem, true);
				} else {
					dragProduct.isBuyConvert = false;
				}
				buySuccessful = true;
				upgradedLevel = GameSetting.SoupUp2;
				eventStr = "Fried";
			} else {
				dragProduct.ShowConvertPopup ();
			}
			break;
		}
		// eventStr and upgradedLevel are only meaningful here; on failure they keep their empty
		// and zero starting values.
		if (buySuccessful) {
			TrackEvent (eventStr, _priceGem, _price, upgradedLevel);
            TopBarMap.instance.updateCoinGem();
            TopBarMap.instance.CheckUpgrade();
            UnityAnalyticsManager.Upgrade_made(8);
			// Walks every entry. The one whose idProduct equals idProductItem gets updateGrade
			// plus the pop effect, and every other entry gets updateState.
			for (int i = 0; i < UpgradeManage.intance.productUpgrade5.Length; i++) {
				
				if (UpgradeManage.intance.productUpgrade5 [i].idProduct == idProductItem) {
					UpgradeManage.intance.productUpgrade5[i].updateGrade();

					var item = UpgradeManage.intance.productUpgrade5 [i].gameObject;
					// A Canvas with overrideSorting and sortingOrder 2 draws the item above its
					// siblings during the effect. The delayed call below destroys it again.
					item.AddComponent<Canvas> ();
					item.GetComponent<Canvas> ().overrideSorting = true;
					item.GetComponent<Canvas> ().sortingOrder = 2;
					// Stays true for the whole effect and is cleared in the delayed call about 1.6
					// seconds later.
					UpgradeManage.isEffectUpgrade = true;
					// Sequence: scale to 1.2 over 0.3 s with easeInBack, back to 1 over 0.3 s,
					// then spawn the star effect and play a sound. After 1 s the star and the
					// Canvas are destroyed.
					LeanTween.scale(item, new Vector3(1.2f,1.2f,1f), 0.3f).setUseEstimatedTime(true).setEase(LeanTweenType.easeInBack).setOnComplete(() => {
						LeanTween.scale(item, Vector3.one, .3f).setOnComplete(()=>{
						GameObject starUpgrade = Instantiate (UIUpgradeHandle.Instance.FxUpgradeItem, Vector3.one, Quaternion.identity);
						// Parenting comes first so the local scale and the offset of (0, 20, 0)
						// that follow are relative to the item.
						starUpgrade.transform.parent = item.transform;
						starUpgrade.transform.localScale = Vector3.one;
						starUpgrade.transform.localPosition = new Vector3(0f, 20f, 0f);
						starUpgrade.SetActive (true);
							SoundManager.instance.Sound_Open_Gift();
							// The true argument makes the 1 s delay ignore Time.timeScale, like
							// the panel tweens.
							DOVirtual.DelayedCall(1f,delegate{
								Destroy(starUpgrade);
								Destroy(item.GetComponent<Canvas> ());
								UpgradeManage.isEffectUpgrade = false;
							}, true);
						});
					});
				} else {
					UpgradeManage.intance.productUpgrade5[i].updateState();
				}
			}
            // Runs once after every entry has been refreshed.
            UpgradeManage.intance.updateRecomentShow();
        }
        else
        {
            // During the tutorial the button stays disabled after a failed purchase.
            if (!TutorialUpgrade.isTutorial)
            {
                btnUprgade.enabled = true;
            }
        }

    }

    /// <summary>
    /// Called only after a purchase succeeds, with the gem price as price1 and the coin price as
    /// price2.
    /// </summary>
    void TrackEvent(string product,int price1,int price2, int upgradedLevel)
    {
        
    }

    /// <summary>
    /// Hides the backdrop at once and shrinks the panel to endScale on unscaled time. Deactivating
    /// the GameObject in OnComplete means the next activation runs OnEnable and resets the panel.
    /// </summary>
    public void Closed()
	{
		bgBlack.SetActive (false);

		panelObject.transform.DOScale (GameSupportUI.endScale, GameSupportUI.timeClose).SetUpdate (true).OnComplete (() => {
			this.gameObject.SetActive(false);
		});
		SoundManager.instance.SoundButtonClosed ();
	}

	public void gemPopupShow()
	{
		GameSetting.gemPopupShow ();
	}

	public void coinsPopupShow()
	{
		GameSetting.gemPopupShow ();
	}

	/// <summary>
	/// Pays directly when both balances suffice. Otherwise it counts gems above _priceGem as coins
	/// at exchangeRate. Example with exchangeRate 10, 40 coins, 8 gems, _price 100 and _priceGem 2:
	/// toGem = 60, and 40 + 60 &gt;= 100, so it charges 40 coins and (100 - 40) / 10 + 2 = 8 gems.
	/// </summary>
	private bool OnCaculateCoinUpgrade()
	{
		int coins = GameConstan.GetCoin ();
		int gems = GameConstan.GetGem ();
		int toGem = (gems - _priceGem) * GameConstan.exchangeRate;
		int goldToBuy = (_price - coins) / GameConstan.exchangeRate;
		if (GameConstan.GetCoin () >= _price && GameConstan.GetGem () >= _priceGem) {
			GameConstan.BuyUpgrade (_price, _priceGem, true);
			return true;
		} else if (coins + toGem >= _price) {
			GameConstan.BuyUpgrade (coins, goldToBuy + _priceGem, true);
			return true;
		}

		return false;
	}
}
