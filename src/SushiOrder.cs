/*
 * Builds a sushi order picture once, in Start, from the numSushi code and the current upgrade
 * levels in GameSetting. The dish, wasabi and ginger sprites are always set, but which sushi
 * sprite is shown and whether the wasabi and ginger images are switched on both depend on
 * numSushi. Codes 1 to 32 form four blocks of eight sushi types: plain, with wasabi, with ginger,
 * and with both. The first two blocks take the sushi sprite from the FoodManage4 atlas, and the
 * last two load it from Resources.
 */
using UnityEngine;
using UnityEngine.UI;

public class SushiOrder : MonoBehaviour
{
    public int numSushi;
    public Image dish;
    public Image sushi;
    public Image wasabi;
    public Image ginger;
    // Use this for initialization
    void Start()
    {

        // The dish level comes from the dish upgrade setting, but dish-sushi is only requested up
        // to level 3, so a setting of 4 is clamped: 4 gives level 3, while 1 to 3 pass through
        // unchanged.
        int scriptDish = GameSetting.Dish_Bugger_Num;
        if (scriptDish == 4)
        {
            scriptDish = 3;
        }
        dish.sprite = FoodManage4.instance.GetSPriteAtlas("dish-sushi", scriptDish);
        // Wasabi and ginger get their upgraded sprites even when they stay hidden, so switching
        // one on below shows the right level.
        wasabi.sprite = FoodManage4.instance.GetSPriteAtlas("wasabi", GameSetting.WasabiUp);
        ginger.sprite = FoodManage4.instance.GetSPriteAtlas("ginger", GameSetting.GingerUp);
        // The sushi type is (numSushi - 1) % 8 + 1 and the block is (numSushi - 1) / 8. For
        // example, 27 gives type 3 in block 3, so it shows sushi-3 with both wasabi and ginger.
        // Codes outside 1 to 32 match no case and leave the sushi sprite and extras as they are.
        switch (numSushi)
        {
            // Codes 1 to 8 show the plain sushi of that type from the atlas at level 1 and switch
            // on no extras.
            case 1:
                sushi.sprite = FoodManage4.instance.GetSPriteAtlas("sushi-1", 1);
                break;
            case 2:
                sushi.sprite = FoodManage4.instance.GetSPriteAtlas("sushi-2", 1);
                break;
            case 3:
                sushi.sprite = FoodManage4.instance.GetSPriteAtlas("sushi-3", 1);
                break;
            case 4:
                sushi.sprite = FoodManage4.instance.GetSPriteAtlas("sushi-4", 1);
                break;
            case 5:
                sushi.sprite = FoodManage4.instance.GetSPriteAtlas("sushi-5", 1);
                break;
            case 6:
                sushi.sprite = FoodManage4.instance.GetSPriteAtlas("sushi-6", 1);
                break;
            case 7:
                sushi.sprite = FoodManage4.instance.GetSPriteAtlas("sushi-7", 1);
                break;
            case 8:
                sushi.sprite = FoodManage4.instance.GetSPriteAtlas("sushi-8", 1);
                break;
            // Codes 9 to 16 repeat types 1 to 8 with the same atlas sprites and also switch on the
            // wasabi image.
            case 9:
                sushi.sprite = FoodManage4.instance.GetSPriteAtlas("sushi-1", 1);
                wasabi.gameObject.SetActive(true);
                break;
            case 10:
                sushi.sprite = FoodManage4.instance.GetSPriteAtlas("sushi-2", 1);
                wasabi.gameObject.SetActive(true);
                break;
            case 11:
                sushi.sprite = FoodManage4.instance.GetSPriteAtlas("sushi-3", 1);
                wasabi.gameObject.SetActive(true);
                break;
            case 12:
                sushi.sprite = FoodManage4.instance.GetSPriteAtlas("sushi-4", 1);
                wasabi.gameObject.SetActive(true);
                break;
            case 13:
                sushi.sprite = FoodManage4.instance.GetSPriteAtlas("sushi-5", 1);
                wasabi.gameObject.SetActive(true);
                break;
            case 14:
                sushi.sprite = FoodManage4.instance.GetSPriteAtlas("sushi-6", 1);
                wasabi.gameObject.SetActive(true);
                break;
            case 15:
                sushi.sprite = FoodManage4.instance.GetSPriteAtlas("sushi-7", 1);
                wasabi.gameObject.SetActive(true);
                break;
            case 16:
                sushi.sprite = FoodManage4.instance.GetSPriteAtlas("sushi-8", 1);
                wasabi.gameObject.SetActive(true);
                break;
            // Codes 17 to 24 load the sushi sprite by path from the Restaurant4/Up1 resources
            // instead of the atlas, and switch on the ginger image.
            case 17:
                sushi.sprite = Resources.Load<Sprite>("Restaurant4/Up1/sushi-1");
                ginger.gameObject.SetActive(true);
                break;
            case 18:
                sushi.sprite = Resources.Load<Sprite>("Restaurant4/Up1/sushi-2");
                ginger.gameObject.SetActive(true);
                break;
            case 19:
                sushi.sprite = Resources.Load<Sprite>("Restaurant4/Up1/sushi-3");
                ginger.gameObject.SetActive(true);
                break;
            case 20:
                sushi.sprite = Resources.Load<Sprite>("Restaurant4/Up1/sushi-4");
                ginger.gameObject.SetActive(true);
                break;
            case 21:
                sushi.sprite = Resources.Load<Sprite>("Restaurant4/Up1/sushi-5");
                ginger.gameObject.SetActive(true);
                break;
            case 22:
                sushi.sprite = Resources.Load<Sprite>("Restaurant4/Up1/sushi-6");
                ginger.gameObject.SetActive(true);
                break;
            case 23:
                sushi.sprite = Resources.Load<Sprite>("Restaurant4/Up1/sushi-7");
                ginger.gameObject.SetActive(true);
                break;
            case 24:
                sushi.sprite = Resources.Load<Sprite>("Restaurant4/Up1/sushi-8");
                ginger.gameObject.SetActive(true);
                break;
            // Codes 25 to 32 use the same resource sprites as 17 to 24 and switch on both the
            // wasabi and ginger images.
            case 25:
                sushi.sprite = Resources.Load<Sprite>("Restaurant4/Up1/sushi-1");
                wasabi.gameObject.SetActive(true);
                ginger.gameObject.SetActive(true);
                break;
            case 26:
                sushi.sprite = Resources.Load<Sprite>("Restaurant4/Up1/sushi-2");
                wasabi.gameObject.SetActive(true);
                ginger.gameObject.SetActive(true);
                break;
            case 27:
                sushi.sprite = Resources.Load<Sprite>("Restaurant4/Up1/sushi-3");
                wasabi.gameObject.SetActive(true);
                ginger.gameObject.SetActive(true);
                break;
            case 28:
                sushi.sprite = Resources.Load<Sprite>("Restaurant4/Up1/sushi-4");
                wasabi.gameObject.SetActive(true);
                ginger.gameObject.SetActive(true);
                break;
            case 29:
                sushi.sprite = Resources.Load<Sprite>("Restaurant4/Up1/sushi-5");
                wasabi.gameObject.SetActive(true);
                ginger.gameObject.SetActive(true);
                break;
            case 30:
                sushi.sprite = Resources.Load<Sprite>("Restaurant4/Up1/sushi-6");
                wasabi.gameObject.SetActive(true);
                ginger.gameObject.SetActive(true);
                break;
            case 31:
                sushi.sprite = Resources.Load<Sprite>("Restaurant4/Up1/sushi-7");
                wasabi.gameObject.SetActive(true);
                ginger.gameObject.SetActive(true);
                break;
            case 32:
                sushi.sprite = Resources.Load<Sprite>("Restaurant4/Up1/sushi-8");
                wasabi.gameObject.SetActive(true);
                ginger.gameObject.SetActive(true);
                break;
        }
    }
}
