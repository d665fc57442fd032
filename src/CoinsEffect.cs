/*
 * A coin at an order slot pays its bonus either when tapped or on its own after one second. Each
 * path spawns a star effect aimed at the top bar, hides the coin, clears the slot's checkCus flag
 * and calls AddCoinTopbar. AddCoinTopbar shows a "+bonus" popup and adds coins and XP unless a buy
 * prompt is open. The tap and timed paths also ask GameManage for the next customer, while
 * ClickCoin does not.
 */
using UnityEngine;
using GameSupport;
using UnityEngine.EventSystems;
using Spine.Unity;


public class CoinsEffect : MonoBehaviour, IPointerDownHandler
{
    /// <summary>
    /// Index into Manage.ListOrders of this coin's order slot.
    /// </summary>
    public int id;

    public int bonus;
    public GameObject StarEffect;
    public GameObject Topbar;
    public GameObject spawnpoint;
    public SkeletonGraphic spineCoin;

    private AudioSource audio;

    protected GameManage _manage;

    Vector3 _newpos;

    /// <summary>
    /// Found once by the GameController tag, then cached.
    /// </summary>
    protected GameManage Manage
    {
        get
        {
            if (_manage == null)
                _manage = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameManage>();
            return _manage;
        }
    }

    void OnEnable()
    {
        // Outside the tutorial, or from tutorial step 6 on, the coin collects itself after one
        // second; earlier steps leave it until tapped.
        if (!TutorialController.isTutorial || (TutorialController.isTutorial && TutorialController.CurrentStep >= 6))
        {
            Invoke("DestroyCoins", 1f);
        }

        _newpos = transform.localPosition;


        audio = GetComponentInChildren<AudioSource>();
        audio.volume = SettingSoundMusic.volumSound;
        // Resetting the starting animation and re-initializing replays the coin animation on each
        // enable.
        spineCoin.startingAnimation = "coin";
        spineCoin.Initialize(true);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // The point from ScreenToWorldPoint only places the effect at spawn; it is then moved to
        // the coin's own position.
        Vector3 vec = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        GameObject go = Instantiate(StarEffect, new Vector3(vec.x, vec.y, 0), Quaternion.identity);
        go.transform.SetParent(Manage.transform);
        go.transform.position = transform.position;
        go.transform.localScale = Vector3.one;
        go.transform.GetChild(0).GetComponent<StarEffect>()._target = Topbar;
        gameObject.SetActive(false);
        Manage.ListOrders[id].GetComponent<ListOrder>().checkCus = false;
        SoundManager.instance.Sound_cash();
        // Cancelling drops the pending DestroyCoins so a tapped coin is not paid twice.
        CancelInvoke();
        AddCoinTopbar();
        GameManage.instance.isAddCustomer = false;
        GameManage.instance.AddCustomer();
    }

    /// <summary>
    /// Same as a tap, but with a given point and no request for a new customer.
    /// </summary>
    public void ClickCoin(Vector3 vec)
    {
        GameObject go = Instantiate(StarEffect, new Vector3(vec.x, vec.y, 0), Quaternion.identity);
        go.transform.SetParent(Manage.transform);
        go.transform.position = transform.position;
        go.transform.localScale = Vector3.one;
        go.transform.GetChild(0).GetComponent<StarEffect>()._target = Topbar;
        gameObject.SetActive(false);
        Manage.ListOrders[id].GetComponent<ListOrder>().checkCus = false;
        SoundManager.instance.Sound_cash();
        CancelInvoke();
        AddCoinTopbar();
    }


    public void DestroyCoins()
    {
        // While a lost or won screen exists or the buy-time prompt is open, the timed pickup does
        // nothing and the coin stays until tapped.
        if (GameLost.intance || GameWin.intance || GameManage.instance._CusBuyTime.active)
        {
            return;
        }

        // particle bằng tay.
        GameObject go = Instantiate(StarEffect);
        go.transform.SetParent(Manage.transform);
        go.transform.position = transform.position;
        go.transform.localScale = Vector3.one;
        go.transform.GetChild(0).GetComponent<StarEffect>()._target = Topbar;

        AddCoinTopbar();
        gameObject.SetActive(false);
        Manage.ListOrders[id].GetComponent<ListOrder>().checkCus = false;
        CancelInvoke();

        GameManage.instance.isAddCustomer = false;
        GameManage.instance.AddCustomer();
    }

    private void AddCoinTopbar()
    {
        // No coins are paid while a buy prompt is active, either GameManage's or the canvas
        // objects NeedBuyTime1 and NeedBuyCus1; GameObject.Find only finds active objects.
        if (Manage._CusBuy.active || Manage._CusBuyTime.active)
        {
            return;
        }

        GameObject cushion = GameObject.Find("Canvas/NeedBuyTime1");

        if (cushion)
        {
            return;
        }
        GameObject cushion1 = GameObject.Find("Canvas/NeedBuyCus1");

        if (cushion1)
        {
            return;
        }
        GameObject go =
            Instantiate(UIGamePlay.instance.coin_bonus, Vector3.one, Quaternion.identity);
        go.transform.parent = transform.parent;
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = transform.localPosition;
        BonusController bon = go.GetComponent<BonusController>();
        bon.textCoin.text = "+" + bonus;
        go.SetActive(true);
        // Both branches add the bonus to coins and XP; the LevelCoin branch also refreshes the
        // coin progress bar.
        GameSetting.numTip += bonus;
        if (GameSetting.LevelCoin())
        {
            GameSetting.Current_Coins += bonus;
            TopBar.instance.updateProgressCoin();
            TopBar.instance.updateProcessXP(bonus);
        }
        else
        {
            GameSetting.Current_Coins += bonus;
            TopBar.instance.updateProcessXP(bonus);
        }
    }
}
