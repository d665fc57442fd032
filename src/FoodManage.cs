using UnityEngine;
using Spine.Unity;

// The burger restaurant's scene: its order sprites, the burger on each dish, the bin, and the topping trays that
// the level's menu uses.
public class FoodManage : MonoBehaviour
{
    public static FoodManage instance;

    [SerializeField] private GameObject btnChesse, btnLettuce, btnBacon, btnTomato;

    public Sprite[] List_Burger;
    public Sprite imgCoca;
    public SkeletonGraphic[] SpineBurger;
    public SkeletonGraphic Trash;
    public GameObject[] List_Food_Order, List_Food;

    void Awake()
    {
        instance = this;
        List_Burger = new Sprite[5];
        for (int i = 0; i < List_Burger.Length; i++)
        {
            List_Burger[i] = Resources.Load<Sprite>("Upgrade/Up" + GameSetting.BurgerUp + "/burger" + (i + 1));
        }
        imgCoca = Resources.Load<Sprite>("Upgrade/Up" + GameSetting.SodaUp + "/soda");
    }

    void OnEnable()
    {
        // FoodID1: 1 cheese, 2 + lettuce, 3 + bacon, 4 + tomato
        btnChesse.SetActive(GameSetting.FoodID1 >= 1);
        btnLettuce.SetActive(GameSetting.FoodID1 >= 2);
        btnBacon.SetActive(GameSetting.FoodID1 >= 3);
        btnTomato.SetActive(GameSetting.FoodID1 >= 4);
    }
}
