/*
 * Shows a popup offering three sizes of the pack stored in IAPItem.typeIapCurrent: the base item
 * plus a ×3 and a ×5 version. Start registers the instance in the static intance field, runs
 * SetData, then slides the panel in from above. SetData gives each of the three iapItem slots its
 * IAPType and copies prices from GameSetting.localPriceArray. It passes each price text to
 * OnSetBestFit and writes the reward counts as the base amount times 1, 3 and 5. ClosedPopup hides
 * bgBlue, slides the panel back up and destroys it once that tween finishes.
 */
using UnityEngine;
using UnityEngine.UI;

public class IAPPackAfter : MonoBehaviour
{
    /// <summary>
    /// Background object that ClosedPopup switches off as soon as closing starts, before the
    /// slide-out tween runs.
    /// </summary>
    public GameObject bgBlue;

    /// <summary>
    /// Static handle set to the popup whose Start ran most recently, so other code can reach the
    /// open popup.
    /// </summary>
    public static IAPPackAfter intance;

    // IAPItem
    public IAPItem[] iapItem;

    // Text IAP Price
    public Text[] arrayPriceText;
    /// <summary>
    /// Coin packs fill only rewardCoin, gem packs fill only rewardGem, and the chef packs fill
    /// both; labels a branch does not touch keep their inspector text.
    /// </summary>
    public Text[] rewardCoin;
    public Text[] rewardGem;
    private static System.Action removeRedDotAction;

    // Start is called before the first frame update
    void Start()
    {
        // Destroy is deferred until the end of the frame, so the rest of Start still runs for this
        // object even when an older instance was already registered.
        if(intance != null)
        {
            Destroy(gameObject);
        }
        intance = this;

        // SetData runs before the tween starts, so the slots, prices and rewards are already
        // filled when the panel becomes visible.
        SetData();

        // tween
        transform.localScale = new Vector3(1f, 1f, 0f);
        // The panel starts 700 units above its resting spot and eases down to y = 0 over 0.4
        // seconds. easeOutBack overshoots a little and then settles. setUseEstimatedTime keeps the
        // tween running even when Time.timeScale is zero.
        transform.localPosition = new Vector3(0f, 700f, 0f);
        LeanTween.moveLocalY(gameObject, 0f, 0.4f).setUseEstimatedTime(true).setEase(LeanTweenType.easeOutBack).setOnComplete(() =>
        {
        });

        // The button-click sound plays on opening, so it sounds at the same moment the slide-in
        // begins.
        SoundManager.instance.SoundButtonClick();
    }

    public void ClosedPopup()
    {
        // The background disappears at once, while the panel itself takes 0.4 seconds to leave.
        bgBlue.SetActive(false);

        // This mirrors the opening tween: easeInBack pulls back slightly, then accelerates up to y
        // = 700 before the completion callback runs.
        LeanTween.moveLocalY(gameObject, 700f, 0.4f).setUseEstimatedTime(true).setEase(LeanTweenType.easeInBack).setOnComplete(() =>
        {
            // The check skips Destroy if the object has already been destroyed by the time the
            // tween completes.
            if (gameObject)
            {
                Destroy(gameObject);
            }
        });

        SoundManager.instance.SoundButtonClosed();
    }

    // set data
    private void SetData()
    {
        // Each case follows the same pattern: the base type plus its ×3 and ×5 types, three price
        // indices and one or two base reward amounts. An unmatched type reaches default, which
        // leaves every slot as it was in the inspector.
        switch (IAPItem.typeIapCurrent)
        {
            case IAPType.IAP_2500_COINS:
                // Worked example for IAP_2500_COINS: the slots become the base, ×3 and ×5 coin
                // packs, and the prices are read from indices 3, 15 and 16. If iapCoin1 were 2500,
                // the labels would show 2500, 7500 and 12500.
                iapItem[0].iapType = IAPType.IAP_2500_COINS;
                iapItem[1].iapType = IAPType.IAP_COIN_PACK1_X3;
                iapItem[2].iapType = IAPType.IAP_COIN_PACK1_X5;

                //set price text
                arrayPriceText[0].text = GameSetting.localPriceArray[3];
                arrayPriceText[1].text = GameSetting.localPriceArray[15];
                arrayPriceText[2].text = GameSetting.localPriceArray[16];

                // resize text botfit( only have $ or € )
                OnSetBestFit(arrayPriceText[0]);
                OnSetBestFit(arrayPriceText[1]);
                OnSetBestFit(arrayPriceText[2]);

                // Concatenating with "" turns the integer into its string form for the Text
                // component.
                rewardCoin[0].text = "" + GameSetting.iapCoin1;
                rewardCoin[1].text = "" + GameSetting.iapCoin1 * 3;
                rewardCoin[2].text = "" + GameSetting.iapCoin1 * 5;
                break;
            case IAPType.IAP_4500_COINS:
                // Same layout as the 2500-coin case, but it reads price indices 4, 17 and 18 and
                // multiplies iapCoin2.
                iapItem[0].iapType = IAPType.IAP_4500_COINS;
                iapItem[1].iapType = IAPType.IAP_COIN_PACK2_X3;
                iapItem[2].iapType = IAPType.IAP_COIN_PACK2_X5;

                //set price text
                arrayPriceText[0].text = GameSetting.localPriceArray[4];
                arrayPriceText[1].text = GameSetting.localPriceArray[17];
                arrayPriceText[2].text = GameSetting.localPriceArray[18];

                // resize text botfit( only have $ or € )
                OnSetBestFit(arrayPriceText[0]);
                OnSetBestFit(arrayPriceText[1]);
                OnSetBestFit(arrayPriceText[2]);

                rewardCoin[0].text = "" + GameSetting.iapCoin2;
                rewardCoin[1].text = "" + GameSetting.iapCoin2 * 3;
                rewardCoin[2].text = "" + GameSetting.iapCoin2 * 5;
                break;
            case IAPType.IAP_10000_COINS:
                // This case reads price indices 5, 19 and 20 and scales iapCoin3 by 1, 3 and 5.
                iapItem[0].iapType = IAPType.IAP_10000_COINS;
                iapItem[1].iapType = IAPType.IAP_COIN_PACK3_X3;
                iapItem[2].iapType = IAPType.IAP_COIN_PACK3_X5;

                //set price text
                arrayPriceText[0].text = GameSetting.localPriceArray[5];
                arrayPriceText[1].text = GameSetting.localPriceArray[19];
                arrayPriceText[2].text = GameSetting.localPriceArray[20];


                // resize text botfit( only have $ or € )
                OnSetBestFit(arrayPriceText[0]);
                OnSetBestFit(arrayPriceText[1]);
                OnSetBestFit(arrayPriceText[2]);

                rewardCoin[0].text = "" + GameSetting.iapCoin3;
                rewardCoin[1].text = "" + GameSetting.iapCoin3 * 3;
                rewardCoin[2].text = "" + GameSetting.iapCoin3 * 5;
                break;
            case IAPType.IAP_25_GEMS:
                // Gem packs use the low price indices 0 to 2 for their base items and write only
                // to rewardGem.
                iapItem[0].iapType = IAPType.IAP_25_GEMS;
                iapItem[1].iapType = IAPType.IAP_GEM_PACK1_X3;
                iapItem[2].iapType = IAPType.IAP_GEM_PACK1_X5;

                //set price text
                arrayPriceText[0].text = GameSetting.localPriceArray[0];
                arrayPriceText[1].text = GameSetting.localPriceArray[8];
                arrayPriceText[2].text = GameSetting.localPriceArray[9];

                // resize text botfit( only have $ or € )
                OnSetBestFit(arrayPriceText[0]);
                OnSetBestFit(arrayPriceText[1]);
                OnSetBestFit(arrayPriceText[2]);

                rewardGem[0].text = "" + GameSetting.iapGem1;
                rewardGem[1].text = "" + GameSetting.iapGem1 * 3;
                rewardGem[2].text = "" + GameSetting.iapGem1 * 5;
                break;
            case IAPType.IAP_45_GEMS:
                // This case reads price indices 1, 10 and 11 and scales iapGem2 by 1, 3 and 5.
                iapItem[0].iapType = IAPType.IAP_45_GEMS;
                iapItem[1].iapType = IAPType.IAP_GEM_PACK2_X3;
                iapItem[2].iapType = IAPType.IAP_GEM_PACK2_X5;

                //set price text
                arrayPriceText[0].text = GameSetting.localPriceArray[1];
                arrayPriceText[1].text = GameSetting.localPriceArray[10];
                arrayPriceText[2].text = GameSetting.localPriceArray[11];

                // resize text botfit( only have $ or € )
                OnSetBestFit(arrayPriceText[0]);
                OnSetBestFit(arrayPriceText[1]);
                OnSetBestFit(arrayPriceText[2]);

                rewardGem[0].text = "" + GameSetting.iapGem2;
                rewardGem[1].text = "" + GameSetting.iapGem2 * 3;
                rewardGem[2].text = "" + GameSetting.iapGem2 * 5;
                break;
            case IAPType.IAP_100_GEMS:
                // This case reads price indices 2, 12 and 13 and scales iapGem3 by 1, 3 and 5.
                iapItem[0].iapType = IAPType.IAP_100_GEMS;
                iapItem[1].iapType = IAPType.IAP_GEM_PACK3_X3;
                iapItem[2].iapType = IAPType.IAP_GEM_PACK3_X5;

                //set price text
                arrayPriceText[0].text = GameSetting.localPriceArray[2];
                arrayPriceText[1].text = GameSetting.localPriceArray[12];
                arrayPriceText[2].text = GameSetting.localPriceArray[13];

                // resize text botfit( only have $ or € )
                OnSetBestFit(arrayPriceText[0]);
                OnSetBestFit(arrayPriceText[1]);
                OnSetBestFit(arrayPriceText[2]);

                rewardGem[0].text = "" + GameSetting.iapGem3;
                rewardGem[1].text = "" + GameSetting.iapGem3 * 3;
                rewardGem[2].text = "" + GameSetting.iapGem3 * 5;
                break;
            case IAPType.IAP_JUNIOR_CHEF_PACK:
                // Chef packs give both currencies, so each slot shows a coin amount and a gem
                // amount scaled by the same multiplier.
                iapItem[0].iapType = IAPType.IAP_JUNIOR_CHEF_PACK;
                iapItem[1].iapType = IAPType.IAP_COIN_COMBO1_X3;
                iapItem[2].iapType = IAPType.IAP_COIN_COMBO1_X5;

                //set price text
                arrayPriceText[0].text = GameSetting.localPriceArray[6];
                arrayPriceText[1].text = GameSetting.localPriceArray[27];
                arrayPriceText[2].text = GameSetting.localPriceArray[28];

                // resize text botfit( only have $ or € )
                OnSetBestFit(arrayPriceText[0]);
                OnSetBestFit(arrayPriceText[1]);
                OnSetBestFit(arrayPriceText[2]);

                rewardCoin[0].text = "" + GameSetting.iapCoinPack1;
                rewardCoin[1].text = "" + GameSetting.iapCoinPack1 * 3;
                rewardCoin[2].text = "" + GameSetting.iapCoinPack1 * 5;

                // The gem amounts use the same ×1, ×3 and ×5 pattern. For example, if iapGemPack1
                // were 10, the labels would read 10, 30 and 50.
                rewardGem[0].text = "" + GameSetting.iapGemPack1;
                rewardGem[1].text = "" + GameSetting.iapGemPack1 * 3;
                rewardGem[2].text = "" + GameSetting.iapGemPack1 * 5;
                break;
            case IAPType.IAP_MASTER_CHEF_PACK:
                // This case reads price indices 7, 29 and 30 and scales both iapCoinPack2 and
                // iapGemPack2.
                iapItem[0].iapType = IAPType.IAP_MASTER_CHEF_PACK;
                iapItem[1].iapType = IAPType.IAP_COIN_COMBO2_X3;
                iapItem[2].iapType = IAPType.IAP_COIN_COMBO2_X5;

                //set price text
                arrayPriceText[0].text = GameSetting.localPriceArray[7];
                arrayPriceText[1].text = GameSetting.localPriceArray[29];
                arrayPriceText[2].text = GameSetting.localPriceArray[30];

                // resize text botfit( only have $ or € )
                OnSetBestFit(arrayPriceText[0]);
                OnSetBestFit(arrayPriceText[1]);
                OnSetBestFit(arrayPriceText[2]);

                rewardCoin[0].text = "" + GameSetting.iapCoinPack2;
                rewardCoin[1].text = "" + GameSetting.iapCoinPack2 * 3;
                rewardCoin[2].text = "" + GameSetting.iapCoinPack2 * 5;

                rewardGem[0].text = "" + GameSetting.iapGemPack2;
                rewardGem[1].text = "" + GameSetting.iapGemPack2 * 3;
                rewardGem[2].text = "" + GameSetting.iapGemPack2 * 5;
                break;
            case IAPType.IAP_SOUS_CHEF_PACK:
                // This case reads price indices 8, 31 and 32 and scales both iapCoinPack3 and
                // iapGemPack3.
                iapItem[0].iapType = IAPType.IAP_SOUS_CHEF_PACK;
                iapItem[1].iapType = IAPType.IAP_COIN_COMBO3_X3;
                iapItem[2].iapType = IAPType.IAP_COIN_COMBO3_X5;

                //set price text
                arrayPriceText[0].text = GameSetting.localPriceArray[8];
                arrayPriceText[1].text = GameSetting.localPriceArray[31];
                arrayPriceText[2].text = GameSetting.localPriceArray[32];

                // resize text botfit( only have $ or € )
                OnSetBestFit(arrayPriceText[0]);
                OnSetBestFit(arrayPriceText[1]);
                OnSetBestFit(arrayPriceText[2]);

                rewardCoin[0].text = "" + GameSetting.iapCoinPack3;
                rewardCoin[1].text = "" + GameSetting.iapCoinPack3 * 3;
                rewardCoin[2].text = "" + GameSetting.iapCoinPack3 * 5;

                rewardGem[0].text = "" + GameSetting.iapGemPack3;
                rewardGem[1].text = "" + GameSetting.iapGemPack3 * 3;
                rewardGem[2].text = "" + GameSetting.iapGemPack3 * 5;
                break;
            case IAPType.IAP_GEM_PACK1:
                // This case reads price indices 3, 14 and 15, which several coin and gem cases
                // also use, and scales iapGemPackGem1.
                iapItem[0].iapType = IAPType.IAP_GEM_PACK1;
                iapItem[1].iapType = IAPType.IAP_GEM_COMBO1_X3;
                iapItem[2].iapType = IAPType.IAP_GEM_COMBO1_X5;

                //set price text
                arrayPriceText[0].text = GameSetting.localPriceArray[3];
                arrayPriceText[1].text = GameSetting.localPriceArray[14];
                arrayPriceText[2].text = GameSetting.localPriceArray[15];

                // resize text botfit( only have $ or € )
                OnSetBestFit(arrayPriceText[0]);
                OnSetBestFit(arrayPriceText[1]);
                OnSetBestFit(arrayPriceText[2]);

                rewardGem[0].text = "" + GameSetting.iapGemPackGem1;
                rewardGem[1].text = "" + GameSetting.iapGemPackGem1 * 3;
                rewardGem[2].text = "" + GameSetting.iapGemPackGem1 * 5;
                break;
            case IAPType.IAP_GEM_PACK2:
                // This case reads price indices 4, 16 and 17 and scales iapGemPackGem2 by 1, 3 and
                // 5.
                iapItem[0].iapType = IAPType.IAP_GEM_PACK2;
                iapItem[1].iapType = IAPType.IAP_GEM_COMBO2_X3;
                iapItem[2].iapType = IAPType.IAP_GEM_COMBO2_X5;

                //set price text
                arrayPriceText[0].text = GameSetting.localPriceArray[4];
                arrayPriceText[1].text = GameSetting.localPriceArray[16];
                arrayPriceText[2].text = GameSetting.localPriceArray[17];

                // resize text botfit( only have $ or € )
                OnSetBestFit(arrayPriceText[0]);
                OnSetBestFit(arrayPriceText[1]);
                OnSetBestFit(arrayPriceText[2]);

                rewardGem[0].text = "" + GameSetting.iapGemPackGem2;
                rewardGem[1].text = "" + GameSetting.iapGemPackGem2 * 3;
                rewardGem[2].text = "" + GameSetting.iapGemPackGem2 * 5;
                break;
            case IAPType.IAP_GEM_PACK3:
                // This case reads price indices 5, 18 and 19 and scales iapGemPackGem3 by 1, 3 and
                // 5.
                iapItem[0].iapType = IAPType.IAP_GEM_PACK3;
                iapItem[1].iapType = IAPType.IAP_GEM_COMBO3_X3;
                iapItem[2].iapType = IAPType.IAP_GEM_COMBO3_X5;

                //set price text
                arrayPriceText[0].text = GameSetting.localPriceArray[5];
                arrayPriceText[1].text = GameSetting.localPriceArray[18];
                arrayPriceText[2].text = GameSetting.localPriceArray[19];

                // resize text botfit( only have $ or € )
                OnSetBestFit(arrayPriceText[0]);
                OnSetBestFit(arrayPriceText[1]);
                OnSetBestFit(arrayPriceText[2]);

                rewardGem[0].text = "" + GameSetting.iapGemPackGem3;
                rewardGem[1].text = "" + GameSetting.iapGemPackGem3 * 3;
                rewardGem[2].text = "" + GameSetting.iapGemPackGem3 * 5;
                break;
            default:
                break;
        }
    }

    //Set best fit for price have $ or € ( define position of text)
    private void OnSetBestFit(Text txtToSet)
    {
        // When the stored currency is exactly "$" or "€", best fit is turned off and the label
        // keeps its set font size. Any other currency string turns best fit on, so Unity shrinks
        // the text to fit the label's rect.
        if (GameSetting.IAP_Currency.Equals("$") || GameSetting.IAP_Currency.Equals("€"))
        {
            txtToSet.resizeTextForBestFit = false;
        }
        else
        {
            txtToSet.resizeTextForBestFit = true;
        }
    }
}
