/*
 * Sets up one restaurant's food station when the object is enabled. It reads unlock and upgrade
 * levels from GameSetting, shows or hides ingredient images and their lock overlays, and takes
 * each sprite from one of four upgrade atlases through GetSPriteAtlas. Unity calls Awake first,
 * which stores the static instance, then OnEnable for the ingredient setup, then Start. Start may
 * spawn a tutorial panel under "Canvas/Panel" and moves the trash bin on iPad-shaped screens.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.U2D;
public class FoodManage4 : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it points to whichever copy woke last; a second copy replaces the first.
    /// </summary>
    public static FoodManage4 instance;
    [SerializeField] private Image  tuna, salmon, avocado, wasabi, ginger, onion, plate, MachineSoup, MachineSushi,seaweed,boxSeaweed;
    [SerializeField] private Image[] rice;
    [SerializeField] private GameObject lockSalmon,lockAvocado,lockWasabi,lockGinger,lockOnion,lockSoup,lockSeaweed, lockDish2, lockDish3,lockDish4, trash;

    public GameObject tutorialGamePlay;
    public GameObject[] List_Food_Order;
    public GameObject[] List_Food;
    public SpriteAtlas[] spriteAtlasSushi;
    private void Awake()
    {
        instance = this;
    }
    private void OnEnable()
    {
       int dishNum= GameSetting.Dish_Bugger_Num;
        // A dish count of 4 is treated as 3 when choosing the plate atlas.
        if (dishNum == 4)
        {
            dishNum = 3;
        }
        MachineSushi.sprite  =  GetSPriteAtlas("panSushi",GameSetting.PanSushiUp);
        plate.sprite = GetSPriteAtlas("plate", dishNum);
        
        // Each higher FoodID1 tier unlocks one more ingredient and shows locks over those still
        // closed. Case 1 locks salmon, avocado and wasabi, and case 4 shows everything but
        // seaweed. Any value outside 1 to 5 leaves every image and lock as set in the scene.
        switch (GameSetting.FoodID1)
        {
            case 1: // tuna
                lockSalmon.SetActive(true);
                lockAvocado.SetActive(true);
                lockWasabi.SetActive(true);
                tuna.sprite = GetSPriteAtlas("tuna-item",GameSetting.TunaUp);
                break;
            case 2: // tuna - wasabi
                lockSalmon.SetActive(true);
                lockAvocado.SetActive(true);
                wasabi.gameObject.SetActive(true);
                tuna.sprite = GetSPriteAtlas("tuna-item", GameSetting.TunaUp);
                wasabi.sprite = GetSPriteAtlas("wasabi-item",GameSetting.WasabiUp);
                break;
            case 3: // tuna - wasabi -salmon
                lockAvocado.SetActive(true);
                wasabi.gameObject.SetActive(true);
                salmon.gameObject.SetActive(true);
                tuna.sprite = GetSPriteAtlas("tuna-item", GameSetting.TunaUp);
                wasabi.sprite = GetSPriteAtlas("wasabi-item", GameSetting.WasabiUp);
                salmon.sprite = GetSPriteAtlas("salmon-item",GameSetting.SalmonUp);
                break;
            case 4: // tuna - wasabi -salmon- avocado
                wasabi.gameObject.SetActive(true);
                salmon.gameObject.SetActive(true);
                avocado.gameObject.SetActive(true);
                tuna.sprite = GetSPriteAtlas("tuna-item", GameSetting.TunaUp);
                wasabi.sprite = GetSPriteAtlas("wasabi-item", GameSetting.WasabiUp);
                salmon.sprite = GetSPriteAtlas("salmon-item", GameSetting.SalmonUp);
                avocado.sprite = GetSPriteAtlas("avocado-item", GameSetting.AvocadoUp);
                break;
            case 5: // tuna - wasabi -salmon- avocado  - seaweed
                wasabi.gameObject.SetActive(true);
                salmon.gameObject.SetActive(true);
                avocado.gameObject.SetActive(true);
                seaweed.gameObject.SetActive(true);
                tuna.sprite = GetSPriteAtlas("tuna-item", GameSetting.TunaUp);
                wasabi.sprite = GetSPriteAtlas("wasabi-item", GameSetting.WasabiUp);
                salmon.sprite = GetSPriteAtlas("salmon-item", GameSetting.SalmonUp);
                avocado.sprite = GetSPriteAtlas("avocado-item", GameSetting.AvocadoUp);
                seaweed.sprite = GetSPriteAtlas("seaweed", GameSetting.SeaweedUp);
                // Only the top tier opens the seaweed box and hides its lock.
                boxSeaweed.gameObject.SetActive(true);
                lockSeaweed.SetActive(false);
                break;
            default:
                break;
        }

        // FoodID2 0 hides the soup machine and locks onion and soup, 1 opens soup only, and 2 adds
        // onion. Other values change nothing.
        switch (GameSetting.FoodID2)
        {
            case 0:
                lockOnion.SetActive(true);
                lockSoup.SetActive(true);
                MachineSoup.gameObject.SetActive(false);
                break;
            case 1:
                lockOnion.SetActive(true);
          
                MachineSoup.sprite = GetSPriteAtlas("panSoup",GameSetting.PanSoupUp);

                break;
            case 2:
                onion.gameObject.SetActive(true);
                onion.sprite = GetSPriteAtlas("onion-item", GameSetting.OnionUp);
              
                MachineSoup.sprite = GetSPriteAtlas("panSoup", GameSetting.PanSoupUp);

                break;
            default:
                break;
        }
    }
    
    /// <summary>
    /// Upgrade levels 0, 1 and 2 pick the atlas of that index. Any other value, including
    /// negatives, falls to index 3, so level 7 reads from spriteAtlasSushi[3]. The array therefore
    /// needs at least four atlases.
    /// </summary>
    public Sprite GetSPriteAtlas(string name,int indexUpgrade)
    {
        if (indexUpgrade == 0)
            return spriteAtlasSushi[0].GetSprite(name);
        if (indexUpgrade == 1)
            return spriteAtlasSushi[1].GetSprite(name);
        if (indexUpgrade == 2)
            return spriteAtlasSushi[2].GetSprite(name);
        return spriteAtlasSushi[3].GetSprite(name);
    }
    private void Start()
    {
        // Skipped in decorate mode. Otherwise one panel is spawned if either the seaweed or the
        // onion tutorial is still pending.
        if (!GameSetting.isDecorate)
        {
            if (TutorialController.HasTutorial("TutorialSeaweed") || TutorialController.HasTutorial("TutorialOnion"))
            {
                GameObject aa = Instantiate(tutorialGamePlay, Vector3.one, Quaternion.identity);
                // The parent is set after instantiation, so the scale is reset to one and both
                // offsets are zeroed, putting the panel's edges on its anchors.
                aa.transform.parent = GameObject.Find("Canvas/Panel").transform;
                aa.name = "TutorialRes4";
                aa.transform.localScale = Vector3.one;
                aa.GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);
                aa.GetComponent<RectTransform>().offsetMax = new Vector2(0, 0);
                aa.SetActive(true);
            }

        }
        // On iPad screens the trash bin moves to a fixed local position.
        if (GameSetting.ScreenIpad())
        {
            trash.transform.localPosition = new Vector3(470, -490, 1);
        }
    }
}
