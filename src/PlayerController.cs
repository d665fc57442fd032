/*
 * Runs one customer from spawn to exit. OnEnable clears the last visit's state. The first Update
 * starts the walk in, and its arrival calls ShowOrder, which draws the order. Later Updates count
 * patience only while play is running and no tutorial or stop-time boost is active. The serve code
 * calls OrderSussuce for each dish and OrderDone at the end, which pays the tip and starts Leave.
 * When patience runs out, LeaveAngry clears the order and may end the level. Both paths walk back
 * to startPos and Hide; RemoveCharacter skips the walk.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

// A customer: walks to the ListOrder spot GameManage gives it (_target), orders up to three dishes from the
// level's menu (the IndexFood* lists LoadData fills from Menu<R>), waits GameSetting.TIME_CUS seconds
// (_timeLeft counts the time waited), takes the dishes the serve code (DragOderFood*/DragOrderFood*) hands it,
// then pays a tip with the coins of its ListOrder spot and leaves; when its patience runs out it leaves angry.
public class PlayerController : MonoBehaviour
{
    /// <summary>
    /// Static, so shared by every customer: the first one to pass two thirds of its patience sets
    /// it, and no other customer triggers the tutorial check. Nothing in this class clears it.
    /// </summary>
    public static bool hungry;

    /// <summary>
    /// Food ids counted from 1 into ListFoodOrder; 0 marks an empty slot.
    /// </summary>
    public int[] idFood = new int[3];
    public float _timeLeft;
    /// <summary>
    /// Only read for the tip in OrderDone; OnEnable zeroes it.
    /// </summary>
    public float timeCout;
    public bool isNoel;
    public bool isHeart;
    public GameObject MenuOrder;
    public Image timeBar;
    public Transform _target;
    public int indexCustomer;
    public float timeMove = 1f;

    private bool isMove;
    private bool isOrder;
    /// <summary>
    /// Where the walk in began; Leave walks back here.
    /// </summary>
    private Vector3 startPos;

    void OnEnable()
    {
        // Customers of the scene are turned off by Hide and enabled again, so every flag, timer
        // and slot from the last visit is cleared here.
        tag = "Player";
        isMove = false;
        isOrder = false;
        isHeart = false;
        _timeLeft = 0;
        timeCout = 0;
        for (int i = 0; i < idFood.Length; i++)
        {
            idFood[i] = 0;
        }
    }

    void Update()
    {
        // The walk starts once per enable. Only x moves to the spot's x; y and z stay where the
        // customer appeared.
        if (!isMove)
        {
            isMove = true;
            startPos = transform.position;
            transform.DOMove(new Vector3(_target.position.x, startPos.y, startPos.z), timeMove).OnComplete(ShowOrder);
            return;
        }
        // While the order isn't shown, the level is over, the game isn't playing, a tutorial runs
        // or the stop-time boost is on, the wait is frozen and the bar stays still.
        if (!isOrder || GameManage.instance._StateGame || GameSetting._gameState != GameSetting.GameState.isPlaying
            || GameSetting.isTutorial() || TutorialNoel.isTutorial || TutorialVipEndless.isTutorial || BoostStopTime.isUsed)
        {
            return;
        }
        _timeLeft += Time.deltaTime;
        // With TIME_CUS 30, after 10 s the bar is 1 - 10/30 ≈ 0.67 full.
        timeBar.fillAmount = 1f - _timeLeft / GameSetting.TIME_CUS;
        // Two thirds of the patience, e.g. 20 s of 30.
        if (!hungry && _timeLeft >= GameSetting.TIME_CUS * 2f / 3f)
        {
            hungry = true;
            CallTutorialCustomer();
        }
        if (_timeLeft >= GameSetting.TIME_CUS)
        {
            LeaveAngry();
        }
    }

    private void ShowOrder()
    {
        CreateOrder();
        for (int i = 0; i < idFood.Length; i++)
        {
            Transform slot = MenuOrder.transform.GetChild(i);
            // Slots with id 0 are hidden, and each shown slot takes sprite idFood-1, because ids
            // start at 1.
            slot.gameObject.SetActive(idFood[i] > 0);
            if (idFood[i] > 0)
            {
                slot.GetComponent<Image>().sprite = ListFoodOrder()[idFood[i] - 1].GetComponent<Image>().sprite;
            }
        }
        timeBar.fillAmount = 1f;
        MenuOrder.SetActive(true);
        isOrder = true;
    }

    // Dishes are drawn from the level's menu without putting them back; an empty menu is filled again by its
    // IndexFood*.ResetRandom. A drink or side that the menu only announces by its max column
    // (burger coke, sushi soups and tea) may take a free slot.
    private void CreateOrder()
    {
        // a restaurant's first-day tutorial (burger, cake, mexican, donut, deli, sushi, pizza, seafood, ice cream)
        // teaches one dish: its customer orders that
        int day1 = System.Array.IndexOf(new[] { 1, 16, 41, 71, 101, 131, 161, 191, 221 }, GameSetting.Num_Levels);
        // Example: level 16 gives day1 1, so its tutorial customer orders food 11.
        if (day1 >= 0 && GameSetting.isTutorial())
        {
            idFood[0] = new[] { 2, 11, 1, 1, 1, 2, 1, 1, 1 }[day1];
            return;
        }
        System.Action refill;
        List<int> menu = MenuFood(out refill);
        // The int Range excludes its max, so 1 to 3 dishes.
        int count = Random.Range(1, 4);
        for (int i = 0; i < count; i++)
        {
            if (menu.Count == 0)
            {
                refill();
            }
            // Still empty after refill: the customer orders fewer dishes.
            if (menu.Count == 0)
            {
                break;
            }
            int index = Random.Range(0, menu.Count);
            idFood[i] = menu[index];
            menu.RemoveAt(index);
        }
        // If nothing could be drawn, falls back to food 1, so every order has at least one dish.
        if (idFood[0] == 0)
        {
            idFood[0] = 1;
        }
        int extra = ExtraFood();
        // Only when the third slot is free, with a 1-in-2 chance. The extra goes in the first free
        // slot after the first dish, e.g. {5,0,0} becomes {5,extra,0}.
        if (extra > 0 && idFood[2] == 0 && Random.Range(0, 2) == 0)
        {
            idFood[idFood[1] == 0 ? 1 : 2] = extra;
        }
    }

    private static List<int> MenuFood(out System.Action refill)
    {
        // Each restaurant spans a level range: below 16, 16-40, 41-70, 71-100, 101-130, 131-160,
        // 161-190, 191-220, then 221 and up. For example, level 150 draws from IndexFood4.
        int level = GameSetting.Num_Levels;
        if (level < 16)
        {
            refill = () => IndexFood.instance.ResetRandom();
            return IndexFood.listOrderFood;
        }
        if (level < 41)
        {
            refill = IndexFood8.ResetRandom;
            return IndexFood8.listOrderFood;
        }
        if (level < 71)
        {
            refill = () => IndexFood2.instance.ResetRandom();
            return IndexFood2.listOrderFood;
        }
        if (level < 101)
        {
            refill = () => IndexFood3.instance.ResetRandom();
            return IndexFood3.listOrderFood;
        }
        if (level < 131)
        {
            refill = IndexFood7.ResetRandom;
            return IndexFood7.listOrderFood;
        }
        if (level < 161)
        {
            refill = () => IndexFood4.instance.ResetRandom();
            return IndexFood4.listOrderFood;
        }
        if (level < 191)
        {
            refill = IndexFood6.ResetRandom;
            return IndexFood6.listOrderFood;
        }
        if (level < 221)
        {
            refill = IndexFood1.ResetRandom;
            return IndexFood1.listOrderFood;
        }
        refill = IndexFood9.ResetRandom;
        return IndexFood9.listOrderFood;
    }

    private static int ExtraFood()
    {
        List<int> extra = new List<int>();
        // Extras exist only on levels below 16 (id 8) and levels 131-160 (ids 33-35). An item is
        // offered only while its max is above 0, and one is picked at random.
        if (GameSetting.Num_Levels < 16)
        {
            if (IndexFood.maxCoca > 0)
                extra.Add(8);
        }
        else if (GameSetting.Num_Levels >= 131 && GameSetting.Num_Levels < 161)
        {
            if (IndexFood4.maxSoup > 0)
                extra.Add(33);
            if (IndexFood4.maxSoup1 > 0)
                extra.Add(34);
            if (IndexFood4.maxTea > 0)
                extra.Add(35);
        }
        if (extra.Count == 0)
        {
            return 0;
        }
        return extra[Random.Range(0, extra.Count)];
    }

    // The order icons of the restaurant being played, one a food id.
    private static GameObject[] ListFoodOrder()
    {
        // The first manager found wins; with none of the others, FoodManager9.instance is used.
        if (FoodManage.instance)
            return FoodManage.instance.List_Food_Order;
        if (FoodManager8.intance)
            return FoodManager8.intance.List_Food_Order;
        if (FoodManage4.instance)
            return FoodManage4.instance.List_Food_Order;
        if (FoodManage1.instance)
            return FoodManage1.instance.List_Food_Order;
        if (FoodManage2.instance)
            return FoodManage2.instance.List_Food_Order;
        if (FoodManager7.intance)
            return FoodManager7.intance.List_Food_Order;
        if (FoodManager6.instance)
            return FoodManager6.instance.List_Food_Order;
        if (FoodManager5.instance)
            return FoodManager5.instance.List_Food_Order;
        return FoodManager9.instance.List_Food_Order;
    }

    public void OrderSussuce(int index, int idFood)
    {
        // Only swaps the slot's icon for the done sprite; idFood is left as it is.
        MenuOrder.transform.GetChild(index).GetComponent<Image>().sprite = UIGamePlay.instance.order_done;
    }

    public void cupcakeEat()
    {
        // Only refills the bar; _timeLeft is unchanged, so the next counting Update draws it from
        // the real wait again.
        timeBar.fillAmount = 1f;
    }

    public void OrderDone()
    {
        isOrder = false;
        _timeLeft = 0;
        GameSetting.Current_Cus++;
        GameManage.num_customer++;
        if (GameSetting.isEndlessLv)
        {
            GameSetting.numCusDone++;
        }
        if (!GameSetting.LevelCoin())
        {
            TopBar.instance.updateProgressCoin();
        }
        if (isHeart)
        {
            GameSetting.Current_Heart++;
            TopBar.instance.updateProgressHeart();
        }
        DailyTaskControl.OnAddScoreServeCustomer();
        // Each served customer has a PercentTotalWisk-in-100 chance of a bonus gem, e.g. 10 gives
        // 10 of the 100 values.
        if (Random.Range(0, 100) < GameSetting.PercentTotalWisk)
        {
            GameSetting.WiskEarnDecorate++;
            GameObject gem = Instantiate(UIGamePlay.instance.gem_bonus_decorate, transform.position, Quaternion.identity);
            gem.transform.SetParent(transform.parent);
            gem.transform.localScale = Vector3.one;
        }
        // Tip: 3 coins when the last dish came in the first third of the patience, 2 in the second, 1 after.
        ListOrder order = _target.GetComponent<ListOrder>();
        CoinsEffect coins = order.Coins.GetComponent<CoinsEffect>();
        coins.id = order.OrderID;
        // With TIME_CUS 30 and timeCout 12: 3*12/30 = 1.2, cut to 1, so the tip is 2. A wait of
        // TIME_CUS or more gives 0, which is raised to 1.
        coins.bonus = System.Math.Max(1, 3 - (int)(3f * timeCout / GameSetting.TIME_CUS));
        order.Coins.SetActive(true);
        Leave();
    }

    private void LeaveAngry()
    {
        isOrder = false;
        _timeLeft = 0;
        for (int i = 0; i < idFood.Length; i++)
        {
            idFood[i] = 0;
        }
        GameManage.num_customer++;
        // Frees the order spot on this path.
        _target.GetComponent<ListOrder>().checkCus = false;
        if (GameSetting.isEndlessLv)
        {
            GameSetting.typeError = GameSetting.TypeError.NoCusLeave;
            TopBar.instance.CallGameLostEndless();
        }
        else if (GameSetting.isFinish == 3 || GameSetting.isFinish == 6 || (GameSetting.isFinish >= 15 && GameSetting.isFinish <= 18))
        {
            GameSetting.typeError = GameSetting.TypeError.NoCusLeave;
            GameSetting.numTypeError = 1;
            TopBar.instance.CallGameLostGame();
        }
        Leave();
        // Called after Leave, so this customer is already off _List_Player.
        GameManage.instance.AddCustomer();
    }

    private void Leave()
    {
        MenuOrder.SetActive(false);
        GameManage.instance._List_Player.Remove(this);
        transform.DOMove(startPos, timeMove).OnComplete(Hide);
    }

    public void RemoveCharacter()
    {
        // Kills the walk tween first, so its pending OnComplete (ShowOrder or Hide) can't fire
        // after the removal.
        DOTween.Kill(transform);
        isOrder = false;
        _timeLeft = 0;
        MenuOrder.SetActive(false);
        GameManage.instance._List_Player.Remove(this);
        _target.GetComponent<ListOrder>().checkCus = false;
        Hide();
    }

    // The customers of the scene (GameManage.Player) come back later; a copy (VIP, Noel) is destroyed.
    private void Hide()
    {
        // A customer not in GameManage.Player is destroyed; a scene customer is only turned off,
        // so it can be enabled again.
        if (System.Array.IndexOf(GameManage.instance.Player, gameObject) < 0)
        {
            Destroy(gameObject);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    private void CallTutorialCustomer()
    {
        // Skipped in endless and decorate modes, once TutorialCustomer is saved, while a tutorial
        // is already open, and while the win or lose popup shows.
        if (GameSetting.isEndlessLv || GameSetting.isDecorate || PlayerPrefs.HasKey("TutorialCustomer")
            || TutorialCustomer.intance || GameManage.instance._gameWin.active || GameManage.instance._gameLose.active)
        {
            return;
        }
        // Pausing also stops every customer's patience, through the state check in Update.
        GameSetting._gameState = GameSetting.GameState.isPause;
        TutorialCustomer.isTutorial = true;
        GameObject tutorial = Instantiate(Resources.Load("Prefab/Tutorial/TutorialCustomer"), Vector3.one, Quaternion.identity) as GameObject;
        tutorial.transform.SetParent(GameManage.instance.transform);
        tutorial.transform.localPosition = Vector3.zero;
        tutorial.transform.localScale = Vector3.one;
    }
}
