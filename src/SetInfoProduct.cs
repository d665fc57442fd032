/*
 * Drives the upgrade popup for a single product. It opens with a two-stage scale animation, and
 * its Upgrade button spends coins and gems to raise that product's level in GameSetting and
 * PlayerPrefs. If a conversion purchase is flagged on DragProductUpgrade, that purchase is used
 * instead of charging. The Inspector fields choose the product (_typeName), its coin and gem
 * prices, the item to animate (idProductItem) and, for the pan and coke, a new cooking time
 * (setNew). After a successful purchase it refreshes the top bar, reports to analytics and updates
 * every entry in UpgradeManage's list. The entry whose id matches plays a pop-and-star effect.
 * When funds are short, DragProductUpgrade's convert popup is shown instead.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

public class SetInfoProduct : MonoBehaviour
{
	/// <summary>
	/// Selects the switch case in Upgrade. Only ten burger-map product types have a case. Any other
	/// type changes nothing and leaves buySuccessful false, so the button is enabled again outside
	/// the tutorial.
	/// </summary>
	public Product_Type _typeName;
	/// <summary>
	/// The new cooking time, written to TimeMeat for Round_Pan and to TimeSoda for Coke. The other
	/// cases ignore it.
	/// </summary>
	public int setNew;
	/// <summary>
	/// Both prices must be covered at the same time unless a conversion purchase is pending.
	/// </summary>
	public int _price;
	public int _priceGem;
	/// <summary>
	/// Reset on every enable. It decides whether the refresh and effect block at the end of Upgrade
	/// runs.
	/// </summary>
	private bool buySuccessful = false;
	public Text nameItem;
	/// <summary>
	/// Compared with each UpgradeManage.productUpgrade entry's idProduct to choose which list item
	/// gets the upgrade effect.
	/// </summary>
	public int idProductItem;
	[SerializeField] private GameObject bgBlack, panelObject;
    public Button btnUprgade;
    /// <summary>
    /// Its isBuyConvert flag marks a purchase already paid through conversion. Each branch that
    /// uses the flag clears it, except the tutorial branch of Round_Pan.
    /// </summary>
    public DragProductUpgrade dragProduct;

    /// <summary>
    /// on enable after create popup
    /// </summary> 
    private void OnEnable ()
    {
        
		// Upgrade disables the button to block repeated clicks, so it is enabled again every time
		// the popup opens.
		btnUprgade.enabled = true;
	    buySuccessful = false;
        transform.localScale = Vector3.one;
        // The panel starts at zero scale and grows to startScale with an overshooting OutBack
        // ease, then settles to realScale. SetUpdate(true) runs both tweens on unscaled time, so
        // they still play if Time.timeScale is 0.
        panelObject.transform.localScale = Vector3.zero;
        // Action scale panel
	    bgBlack.SetActive(true);
        panelObject.transform.DOScale(GameSupport.GameSupportUI.startScale, GameSupport.GameSupportUI.timeStart)
            .SetEase(Ease.OutBack).SetUpdate(true).OnComplete(() =>
		    {
			    panelObject.transform.DOScale(GameSupport.GameSupportUI.realScale, GameSupport.GameSupportUI.timeStart2).SetUpdate(true);
		    });
	}
    /// <summary>
    /// button Up grade
    /// </summary>
    public void Upgrade()
    {
        // The button stays disabled after a maxed-out early return or a successful buy. It is
        // enabled again at the end of this method only on failure outside the tutorial, or when
        // OnEnable runs again.
        btnUprgade.enabled = false;
        SoundManager.instance.SoundButtonClick();
		int levelOfNewItem = 0;
		string productNameForTrack = string.Empty;
        // Closing starts before the outcome is known. The close tween only deactivates the object
        // after it completes, so the rest of this method still runs fully in this call.
        Closed();
        switch (this._typeName)
        {
            //Map 1
            case Product_Type.Round_Pan:
                // The pan and dish stop at level 4, while the ingredient cases below stop at 3.
                // Returning here skips the refresh block and leaves the button disabled.
                if (GameSetting.Round_Pan_Num == 4){
                    return;
                }
                // Example: with _price 500, _priceGem 0, 400 coins and no pending conversion, the
                // test fails and the convert popup is shown instead of buying.
                if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || dragProduct.isBuyConvert)
                {
                    GameSetting.Round_Pan_Num++;
                    PlayerPrefs.SetInt("Pan1", GameSetting.Round_Pan_Num);
                    PlayerPrefs.SetInt("TimeMeat", setNew);
                    GameSetting.TimeMeat = setNew;
                    buySuccessful = true;
		            // During the tutorial the cost is always charged, even when isBuyConvert is
		            // set, and this branch leaves that flag unchanged.
		            if(TutorialUpgrade.isTutorial)
		            {
			            GameConstan.BuyUpgrade(_price, _priceGem, true);
		            }
		            else if(!dragProduct.isBuyConvert)
		            {
			            GameConstan.BuyUpgrade(_price, _priceGem, true);
		            }
		            else
		            {
			            dragProduct.isBuyConvert = false;
		            }
		            // Read after the increment, so going from level 1 to 2 reports 2.
		            levelOfNewItem = GameSetting.Round_Pan_Num;
					productNameForTrack = "Round Pan";
	            }
	            else
	            {
		            dragProduct.ShowConvertPopup();
	            }
	            break;
            case Product_Type.Dish_Bugger:
                if (GameSetting.Dish_Bugger_Num == 4)
                {
                    return;
                }
	            // Between tutorial steps 5 and 9 the dish upgrade is free: funds are not checked
	            // or charged, and the not-enough popup is hidden. The && short-circuits, so
	            // TutorialUpgrade.instance is only read while the tutorial is active.
	            if(TutorialUpgrade.isTutorial && TutorialUpgrade.instance.currentStep>=5 && TutorialUpgrade.instance.currentStep < 10)
	            {
		            GameSetting.Dish_Bugger_Num++;
		            PlayerPrefs.SetInt("Disk1", GameSetting.Dish_Bugger_Num);
		            buySuccessful = true;
		            dragProduct.isBuyConvert = false;
		            levelOfNewItem = GameSetting.Dish_Bugger_Num;
		            productNameForTrack = "Dish Bun";
		            dragProduct.uiPopupNotEnough.gameObject.SetActive(false);
	            }
	            else if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || dragProduct.isBuyConvert)
                {
                    GameSetting.Dish_Bugger_Num++;
                    PlayerPrefs.SetInt("Disk1", GameSetting.Dish_Bugger_Num);
                    buySuccessful = true;
	                if(!dragProduct.isBuyConvert)
	                {
		                GameConstan.BuyUpgrade(_price, _priceGem, true);
	                }
	                else
	                {
		                dragProduct.isBuyConvert = false;
		                
	                }
	                levelOfNewItem = GameSetting.Dish_Bugger_Num;
					productNameForTrack = "Dish Bun";
                }
	            else
	            {
		            dragProduct.ShowConvertPopup();
	            }

	            break;
            case Product_Type.Burger:
                // Ingredient upgrades stop at level 3.
                if (GameSetting.BurgerUp == 3)
                {
                    return;
                }
                if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || dragProduct.isBuyConvert)
                {
                    // The level is incremented before saving, so the stored value equals the new
                    // level that is tracked below.
                    GameSetting.BurgerUp++;
                    PlayerPrefs.SetInt("BurgerUp", GameSetting.BurgerUp);
                    if(!dragProduct.isBuyConvert)
                    {
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    }
                    else
                    {
                        dragProduct.isBuyConvert = false;
                    }
                    buySuccessful = true;
					levelOfNewItem = GameSetting.BurgerUp;
					productNameForTrack = "Bun";
                }
	            else
	            {
		            dragProduct.ShowConvertPopup();
	            }
	            break;
            case Product_Type.Meat:
                if (GameSetting.MeatUp == 3)
                {
                    return;
                }
                if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || dragProduct.isBuyConvert)
                {
                    GameSetting.MeatUp++;
                    PlayerPrefs.SetInt("MeatUp", GameSetting.MeatUp);
                    if (!dragProduct.isBuyConvert)
                    {
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    }
                    else
                    {
                        dragProduct.isBuyConvert = false;
                    }
                    buySuccessful = true;
					levelOfNewItem = GameSetting.MeatUp;
					productNameForTrack = "Meat";
                }
	            else
	            {
		            dragProduct.ShowConvertPopup();
	            }
	            break;
            case Product_Type.Tomato:
                if (GameSetting.TomatoUp == 3)
                {
                    return;
                }
                if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || dragProduct.isBuyConvert)
                {
                    GameSetting.TomatoUp++;
                    PlayerPrefs.SetInt("TomatoUp", GameSetting.TomatoUp);
                    if (!dragProduct.isBuyConvert)
                    {
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    }
                    else
                    {
                        dragProduct.isBuyConvert = false;
                    }

                    buySuccessful = true;
	                levelOfNewItem = GameSetting.TomatoUp;
					productNameForTrack = "Tomato";
                }
	            else
	            {
		            dragProduct.ShowConvertPopup();
	            }
	            break;
            case Product_Type.Bacon:
                if (GameSetting.BaconUp == 3)
                {
                    return;
                }
                if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem )|| dragProduct.isBuyConvert)
                {
                    GameSetting.BaconUp++;
                    PlayerPrefs.SetInt("BaconUp", GameSetting.BaconUp);
                    if (!dragProduct.isBuyConvert)
                    {
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    }
                    else
                    {
                        dragProduct.isBuyConvert = false;
                    }
                    buySuccessful = true;
	                levelOfNewItem = GameSetting.BaconUp;
					productNameForTrack = "Bacon";
                }
	            else
	            {
		            dragProduct.ShowConvertPopup();
	            }
	            break;
            case Product_Type.Coke:
                if (GameSetting.CokeUp == 3)
                {
                    return;
                }
                if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem ) || dragProduct.isBuyConvert)
                {
                    GameSetting.CokeUp++;
                    PlayerPrefs.SetInt("CokeUp", GameSetting.CokeUp);
                    // Coke is the only ingredient case that also updates a cooking time, using
                    // setNew for TimeSoda.
                    PlayerPrefs.SetInt("TimeSoda", setNew);
                    GameSetting.TimeSoda = setNew;
                    if (!dragProduct.isBuyConvert)
                    {
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    }
                    else
                    {
                        dragProduct.isBuyConvert = false;
                    }

                    buySuccessful = true;
	                levelOfNewItem = GameSetting.CokeUp;
					productNameForTrack = "Coke";
                }
	            else
	            {
		            dragProduct.ShowConvertPopup();
	            }
	            break;
            case Product_Type.Soda:
                if (GameSetting.SodaUp == 3)
                {
                    return;
                }
                if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || dragProduct.isBuyConvert)
                {
                    GameSetting.SodaUp++;
                    PlayerPrefs.SetInt("SodaUp", GameSetting.SodaUp);
                    if (!dragProduct.isBuyConvert)
                    {
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    }
                    else
                    {
                        dragProduct.isBuyConvert = false;
                    }

                    buySuccessful = true;
	                levelOfNewItem = GameSetting.SodaUp;
					productNameForTrack = "Soda";
                }
	            else
	            {
		            dragProduct.ShowConvertPopup();
	            }
	            break;
            case Product_Type.Chesse:
                if (GameSetting.CheeseUp == 3)
                {
                    return;
                }
                if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || dragProduct.isBuyConvert)
                {
                    GameSetting.CheeseUp++;
                    PlayerPrefs.SetInt("CheeseUp", GameSetting.CheeseUp);
                    if (!dragProduct.isBuyConvert)
                    {
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    }
                    else
                    {
                        dragProduct.isBuyConvert = false;
                    }

                    buySuccessful = true;
	                levelOfNewItem = GameSetting.CheeseUp;
					productNameForTrack = "Cheese";
                }
	            else
	            {
		            dragProduct.ShowConvertPopup();
	            }
	            break;
            case Product_Type.Lettuce:
                if (GameSetting.LettuceUp == 3)
                {
                    return;
                }
                if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || dragProduct.isBuyConvert)
                {
                    GameSetting.LettuceUp++;
                    PlayerPrefs.SetInt("LettuceUp", GameSetting.LettuceUp);
                    if (!dragProduct.isBuyConvert)
                    {
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    }
                    else
                    {
                        dragProduct.isBuyConvert = false;
                    }
                    buySuccessful = true;
	                levelOfNewItem = GameSetting.LettuceUp;
					productNameForTrack = "Lettuce";
                }
	            else
	            {
		            dragProduct.ShowConvertPopup();
	            }
	            break;
        }

        // The top-bar, analytics and list updates only run when one of the cases completed a
        // purchase.
        if (buySuccessful)
        {
	        // Passes the gem price first and the coin price second.
	        TrackEvent(productNameForTrack, _priceGem, _price, levelOfNewItem);
	        
            TopBarMap.instance.updateCoinGem();
            TopBarMap.instance.CheckUpgrade();
	        UnityAnalyticsManager.Upgrade_made(1);
            for (int j = 0; j < UpgradeManage.intance.productUpgrade.Length; j++)
            {
                // Only the entry with a matching id plays the effect. Every other entry just gets
                // updateState at the bottom of the loop.
                if (UpgradeManage.intance.productUpgrade[j].idProduct == idProductItem)
                {
                    UpgradeManage.intance.productUpgrade[j].updateGrade();
                    var item = UpgradeManage.intance.productUpgrade[j].gameObject;
                    // The added Canvas with overrideSorting and order 2 draws the item above its
                    // siblings during the effect. The delayed call below removes the Canvas again.
                    item.AddComponent<Canvas>();
                    item.GetComponent<Canvas>().overrideSorting = true;
                    item.GetComponent<Canvas>().sortingOrder = 2;
                    // Stays true for the whole effect, about 0.3s up, 0.3s back and then 1s, and
                    // is cleared in the delayed call.
                    UpgradeManage.isEffectUpgrade = true;
                    // Scales to 1.2 using estimated (unscaled) time with easeInBack, then back to
                    // 1 over 0.3s. The star only appears once both tweens have finished.
                    LeanTween.scale(item, new Vector3(1.2f, 1.2f, 1f), 0.3f).setUseEstimatedTime(true).setEase(LeanTweenType.easeInBack)
                        .setOnComplete(() =>
                        {
                            LeanTween.scale(item, Vector3.one, 0.3f).setOnComplete(() =>
                            {
                                var starUpgrade =
                                    Instantiate(UIUpgradeHandle.Instance.FxUpgradeItem, Vector3.one, Quaternion.identity);
                                // Assigning transform.parent keeps the world transform, so the
                                // local scale and position are set afterwards to place the star 20
                                // units above the item's origin.
                                starUpgrade.transform.parent = item.transform;
                                starUpgrade.transform.localScale = Vector3.one;
                                starUpgrade.transform.localPosition = new Vector3(0, 20, 0);
                                starUpgrade.SetActive(true);
                                SoundManager.instance.Sound_Open_Gift();
                                //Effect
                                DOVirtual.DelayedCall(1f, ()=>
                                {
                                    Destroy(starUpgrade);
                                    Destroy(item.GetComponent<Canvas>());
                                    UpgradeManage.isEffectUpgrade = false;
                                });
                            });
                        });
                }
                else {
                    UpgradeManage.intance.productUpgrade[j].updateState();
                }
            }
            // Runs once, after every list entry has been updated.
            UpgradeManage.intance.updateRecomentShow();
        }
        else if(!TutorialUpgrade.isTutorial)
        {
            // In the tutorial the button stays disabled after a failed attempt.
            btnUprgade.enabled = true;
        }      
    }

	private void TrackEvent(string product, int price1, int price2, int upgradedLevel)
	{
	}

    //Close Panel
    public void Closed()
	{
	    // The dark background hides at once, while the panel shrinks to endScale on unscaled time
	    // and deactivates the object when the tween completes.
	    bgBlack.SetActive(false);
		panelObject.transform.DOScale(GameSupport.GameSupportUI.endScale, GameSupport.GameSupportUI.timeClose)
		    .SetUpdate(true).OnComplete(() =>
		    {

			    gameObject.SetActive(false);
			});
		SoundManager.instance.SoundButtonClosed();
	}

    //Click Pop-Up if nocoin
    public void gemPopupShow()
    {
        // Opens the gem purchase popup through GameSetting.
        GameSetting.gemPopupShow();
    }
    public void coinsPopupShow()
    {
        GameSetting.gemPopupShow();
    }

    /// <summary>
    /// Turns spare gems into coins at exchangeRate when coins alone are short. Example: price 1000,
    /// 700 coins, 10 gems, gem price 0, rate 100 gives coinGem 1000. Since 700 + 1000 ≥ 1000, it
    /// charges all 700 coins plus extraGem 300 / 100 = 3 gems. The analytics event is sent on every
    /// call, even when the method returns false.
    /// </summary>
    bool OnCaculateCoinUpgrade()
    {
        int m_coin = GameConstan.GetCoin();
        int m_gem = GameConstan.GetGem();

        int coinGem = (m_gem - _priceGem) * GameConstan.exchangeRate;
        int extraGem = (_price - m_coin) / GameConstan.exchangeRate;
        Debug.Log ("robin upgrade _price"+_price);
        UnityAnalyticsManager.Coin_spending_upgrade((int)_price);
        if ((GameConstan.GetCoin () >= _price) && (GameConstan.GetGem () >= _priceGem)) {
            GameConstan.BuyUpgrade (_price, _priceGem, true);
            return true;
        } else if (m_coin + coinGem >= _price) {
            GameConstan.BuyUpgrade (m_coin, extraGem + _priceGem, true);
            return true;
        } else {
            return false;
        }


    }
}
