/*
 * Fills a shop screen's reward and price labels from values held in GameSetting. SetData writes
 * gem counts for the single gem offers and the four bundle offers, and hides any bundle row whose
 * reward is zero or less. Prices are written only once IAPControler reports that its
 * initialization is done; until then a waiting indicator is shown, so SetData must run again after
 * initialization for prices to appear. Each written price label then gets its best-fit setting
 * from the currency symbol.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class IAPInfo : MonoBehaviour
{
    public Text[] arrayCurrencyText;
    public Text[] arrayPriceText;
    public Text[] arrayPriceText1;
    [SerializeField] Text[] numReward;
    [SerializeField] Text[] numReward1;
    [SerializeField] Text[] numRewardBundles1;
    [SerializeField] Text[] numRewardBundles2;
    [SerializeField] Text[] numRewardBundles3;
    [SerializeField] Text[] numRewardBundles4;
    public Text priceStarterPack;
    public GameObject buttonBuyLife;
    public GameObject loadingObject;

    public GameObject popupErorrIAP;
    public GameObject loadingWaitIapInit;
    /// <summary>
    /// Static so any script can read it; SetData resets it to false each time the screen is filled.
    /// </summary>
    public static bool isBuyIAP = false;
    /// <summary>
    /// Refers to the last instance that ran Start or SetData, since both overwrite it.
    /// </summary>
    public static IAPInfo intance;

    // Start is called before the first frame update
    void Start()
    {
        intance = this;
        // With multi-touch off, Unity reports only one touch, so two shop buttons cannot be
        // pressed in the same gesture.
        Input.multiTouchEnabled = false;
    }
    public void SetData()
    {
        intance = this;
        isBuyIAP = false;

        popupErorrIAP.SetActive(false);
        // The six totals are matched to numReward by index: slots 0 to 2 get iapGem1 to iapGem3,
        // and slots 3 to 5 get the gem pack totals. A null label slot is skipped rather than
        // failing.
        int[] reward = { GameSetting.iapGem1, GameSetting.iapGem2, GameSetting.iapGem3, GameSetting.iapGemPackGem1, GameSetting.iapGemPackGem2, GameSetting.iapGemPackGem3 };
        for (int i = 0; i < numReward.Length; i++)
        {
            if (numReward[i])
            {
                numReward[i].text = "+" + reward[i];
            }
        }
        // The second label set repeats two of those totals, index 1 (iapGem2) and index 3
        // (iapGemPackGem1). These pair with the prices written to arrayPriceText1[0] and [1]
        // below.
        numReward1[0].text = "+" + reward[1];
        numReward1[1].text = "+" + reward[3];

        // Each bundle has eight reward slots, and slot i drives label numRewardBundles1[i], so
        // that array needs at least eight entries.
        int[] reward1 = { GameSetting.rewardIAPBundles1[0], GameSetting.rewardIAPBundles1[1], GameSetting.rewardIAPBundles1[2], GameSetting.rewardIAPBundles1[3],
        GameSetting.rewardIAPBundles1[4], GameSetting.rewardIAPBundles1[5], GameSetting.rewardIAPBundles1[6], GameSetting.rewardIAPBundles1[7]};
        for (int i = 0; i < reward1.Length; i++)
        {
            if (reward1[i] > 0)
            {
                numRewardBundles1[i].text = "+" + reward1[i];
                // The label's grandparent holds the whole reward row, so a slot worth 0 hides the
                // row instead of showing "+0".
                numRewardBundles1[i].transform.parent.parent.gameObject.SetActive(true);
            }
            else
            {
                numRewardBundles1[i].transform.parent.parent.gameObject.SetActive(false);
            }
        }
        int[] reward2 = { GameSetting.rewardIAPBundles2[0], GameSetting.rewardIAPBundles2[1], GameSetting.rewardIAPBundles2[2], GameSetting.rewardIAPBundles2[3],
        GameSetting.rewardIAPBundles2[4], GameSetting.rewardIAPBundles2[5], GameSetting.rewardIAPBundles2[6], GameSetting.rewardIAPBundles2[7]};
        for (int i = 0; i < reward2.Length; i++)
        {
            if (reward2[i] > 0)
            {
                numRewardBundles2[i].text = "+" + reward2[i];
                numRewardBundles2[i].transform.parent.parent.gameObject.SetActive(true);
            }
            else
            {
                numRewardBundles2[i].transform.parent.parent.gameObject.SetActive(false);
            }
        }
        // Bundles 3 and 4 show only slots 0 and 7 of their reward arrays and never hide rows, so a
        // zero reward shows as "+0".
        int[] reward3 = { GameSetting.rewardIAPBundles3[0], GameSetting.rewardIAPBundles3[7] };
        for (int i = 0; i < reward3.Length; i++)
        {
            if (numRewardBundles3[i])
            {
                numRewardBundles3[i].text = "+" + reward3[i];
            }
        }
        int[] reward4 = { GameSetting.rewardIAPBundles4[0], GameSetting.rewardIAPBundles4[7] };
        for (int i = 0; i < reward4.Length; i++)
        {
            if (numRewardBundles4[i])
            {
                numRewardBundles4[i].text = "+" + reward4[i];
            }
        }

        // localPriceArray is read only when IAPControler exists and isInitDone is true.
        if (IAPControler.instance && IAPControler.isInitDone)
        {
            IAPControler.instance.OnInitializedAgain();
            for (int i = 0; i < arrayPriceText.Length; i++)
            {

                if (arrayPriceText[i])
                {
                    // Label i shows localPriceArray[i], so the order of arrayPriceText must follow
                    // the order of the price array.
                    arrayPriceText[i].text = GameSetting.localPriceArray[i]; 
                    OnSetBestFit(arrayPriceText[i]);
                }
            }
            arrayPriceText1[0].text = GameSetting.localPriceArray[1];
            OnSetBestFit(arrayPriceText1[0]);
            arrayPriceText1[1].text = GameSetting.localPriceArray[3];
            OnSetBestFit(arrayPriceText1[1]);

            // Indices 20 to 23 are read directly, so localPriceArray needs at least 24 entries on
            // this path.
            arrayPriceText1[2].text = GameSetting.localPriceArray[20];
            OnSetBestFit(arrayPriceText1[2]);
            arrayPriceText1[3].text = GameSetting.localPriceArray[21];
            OnSetBestFit(arrayPriceText1[3]);
            arrayPriceText1[4].text = GameSetting.localPriceArray[22];
            OnSetBestFit(arrayPriceText1[4]);
            arrayPriceText1[5].text = GameSetting.localPriceArray[23];
            OnSetBestFit(arrayPriceText1[5]);
            loadingWaitIapInit.SetActive(false);
        }
        else
        {
            // Without initialization no price label is touched, and each keeps whatever text it
            // already held.
            loadingWaitIapInit.SetActive(true);
        }

    }

    /// <summary>
    /// Dollar or euro prices keep the label's fixed font size. Any other currency string turns on
    /// best fit, so Unity shrinks a longer local price until it fits the label.
    /// </summary>
    private void OnSetBestFit(Text txtToSet)
    {
        if(GameSetting.IAP_Currency.Equals("$")||GameSetting.IAP_Currency.Equals("€"))
        {
            txtToSet.resizeTextForBestFit = false;
        }
        else
        {
            txtToSet.resizeTextForBestFit = true;
        }    
    }


   
}
