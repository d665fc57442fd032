/*
 * Handles taps on one food item on a mat. A first tap plays a one-second animation and marks the
 * item finished. A tap on a finished item hands it to the first waiting dish. A second tap within
 * 0.3 seconds of the first throws the item into the recycle bin. The integer state picks the item:
 * 0 is an empty mat, and 4 to 11 give the sprites "sushi-1" to "sushi-8". Each dish's state is
 * kept in the shared GameManage dictionary SetState_ListDish_Bugger under keys "Bugger0",
 * "Bugger1" and so on. Two coroutines drive the animation, ResetTableSushi stops them and empties
 * the mat, and Update feeds the timer that separates a double tap from a single one.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.U2D;
using UnityEngine.UI;

/// <summary>
/// Each instance is one tappable item. What a tap does depends on state together with the isDone
/// and isRunAnimation flags, which the coroutines below change over time.
/// </summary>
public class ItemFood : MonoBehaviour, IPointerDownHandler
{
    /// <summary>
    /// Static reference that Start overwrites for every instance not named "hand", so it holds
    /// whichever such instance started last.
    /// </summary>
    public static ItemFood intance;
    /// <summary>
    /// The mat graphic. ResetTableSushi swaps its sprite back to the "mat" sprite at index 0 from
    /// FoodManage4.
    /// </summary>
    public Image image;
    public GameObject error;
    /// <summary>
    /// Start positions these objects according to GameSetting.PanSushiUp. Any value other than 1 or
    /// 2 touches indexes 0 to 2, so the array then needs at least three elements.
    /// </summary>
    public GameObject[] riceCook;
    /// <summary>
    /// Plays the item's animation. It is enabled only while RunAnimationSushi runs, and
    /// ResetTableSushi clears its controller.
    /// </summary>
    public Animator animate;
    /// <summary>
    /// Assigned to animate at the start of every animation, because ResetTableSushi sets the
    /// animator's controller to null.
    /// </summary>
    public RuntimeAnimatorController controllerAnim;
    /// <summary>
    /// 0 means empty, and taps are ignored. Values 4 to 11 choose sushi number state minus 3 (for
    /// example, 7 gives "sushi-4"). Any other nonzero value matches no branch in OnPointerDown and
    /// reaches only the double-tap checks at its end.
    /// </summary>
    public int state;
    /// <summary>
    /// Set true by RunAnimationSushi one second after a tap. While it is true, a tap serves the
    /// item to a dish instead of animating it.
    /// </summary>
    public bool isDone;
    /// <summary>
    /// True from 0.3 to 1 second after the animating tap. OnPointerDown drops every tap while it is
    /// set.
    /// </summary>
    public bool isRunAnimation;
    public bool isError;
    /// <summary>
    /// Supplies the sprites "sushi-1" to "sushi-8" that are put on a dish's sushi image when the
    /// item is served.
    /// </summary>
    public SpriteAtlas spriteAtlasSushi;

    /// <summary>
    /// Backing field for Manage. It stays empty until the first access.
    /// </summary>
    protected GameManage _manage;

    /// <summary>
    /// Lazy lookup. The first access finds the object tagged "GameController" and caches its
    /// GameManage component, and later accesses reuse it. If no object carries that tag,
    /// FindGameObjectWithTag returns null and the GetComponent call throws.
    /// </summary>
    protected GameManage Manage
    {
        get
        {
            // Unity's overloaded null check also treats a destroyed component as null, so a cached
            // manager that was destroyed is looked up again here.
            if (_manage == null)
            {
                _manage = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameManage>();
            }

            return _manage;
        }
    }

    /// <summary>
    /// Registers this instance in intance and lays out the riceCook objects, except for an object
    /// named "hand", which does neither.
    /// </summary>
    private void Start()
    {
        if (gameObject.name != "hand")
        {
            intance = this;
            // The count follows PanSushiUp: 1 moves one object, 2 moves two, and any other value
            // (including 0 or 3) moves three. Each count uses its own fixed local positions.
            if (GameSetting.PanSushiUp == 1)
            {
                riceCook[0].transform.localPosition = new Vector3(-188f, -185, 0);
            }
            else if (GameSetting.PanSushiUp == 2)
            {
                riceCook[0].transform.localPosition = new Vector3(-215f, -187, 0);
                riceCook[1].transform.localPosition = new Vector3(-182f, -168, 0);
            }
            else
            {
                // Default layout for three objects. It needs riceCook[2] to exist.
                riceCook[0].transform.localPosition = new Vector3(-208f, -190, 0);
                riceCook[1].transform.localPosition = new Vector3(-161f, -189, 0);
                riceCook[2].transform.localPosition = new Vector3(-182f, -168, 0);
            }

            return;
        }
    }

    /// <summary>
    /// Seconds since the timer was last zeroed by the single-tap branch of OnPointerDown, or since
    /// the component started. Nothing clamps it, so after a long idle it is simply large.
    /// </summary>
    float timeTap;

    /// <summary>
    /// Adds each frame's duration so that OnPointerDown can measure the gap between two taps
    /// against 0.3 seconds.
    /// </summary>
    private void Update()
    {
        timeTap += Time.deltaTime;
    }

    /// <summary>
    /// Dispatches a tap by state. For states 4 to 11, a finished item (isDone) is served to the
    /// first dish whose state is 1, 6, 7 or 8, and an unfinished item starts the two animation
    /// coroutines. Afterwards an unfinished tap either zeroes the tap timer (single tap) or, when
    /// it comes within 0.3 seconds of the previous one, discards the item. A discard may end the
    /// game, depending on the level mode.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {
        // Taps during the 0.3-to-1-second window of the animation and taps on an empty mat (state
        // 0) do nothing at all, not even the timer bookkeeping below.
        if (isRunAnimation || state == 0)
        {
            return;
        }

        // State 4 shows "sushi-1" on the dish, with food ids 1, 9, 17 or 25 depending on which
        // dish state matched.
        if (state == 4)
        {
            // The item has finished its one-second animation and is ready to be handed to a dish.
            if (isDone)
            {
                // Dishes are scanned in index order from 0 to Dish_Bugger_Num minus 1, and each
                // dish's state is tested against 1, 6, 7 and 8 in that order. The first dish that
                // matches is served, and break ends the scan, so at most one dish gets the item
                // per tap. If none matches, nothing changes and isDone stays true.
                for (int i = 0; i < GameSetting.Dish_Bugger_Num; i++)
                {
                    // Dish state 1 becomes 2. Across the four branches the mapping is 1→2, 6→3,
                    // 7→4 and 8→5, and the new dish state also picks the food-id band below.
                    if (this.Manage.SetState_ListDish_Bugger["Bugger" + i] == 1)
                    {
                        this.Manage.SetState_ListDish_Bugger["Bugger" + i] = 2;
                        // The dish's DragOderFood4 component receives the served item: its sushi
                        // image gets the sprite and is shown, and idFood records the food.
                        DragOderFood4 dragOderFood = this.Manage.ListDish_Bugger[i].GetComponent<DragOderFood4>();
                        dragOderFood.sushi.GetComponent<Image>().sprite = spriteAtlasSushi.GetSprite("sushi-1");
                        dragOderFood.sushi.SetActive(true);
                        // The id is (state − 3) + 8 × (new dish state − 2). Here 1 + 8 × 0 = 1; in
                        // the other blocks, state 9 with dish state 1 gives 6 + 0 = 6.
                        dragOderFood.idFood = 1;
                        // Empties the mat before the effects run. It sets state to 0 so that later
                        // taps are ignored until a new item is placed, and it stops any coroutine
                        // still running on this component.
                        ResetTableSushi();
                        SoundManager.instance.Sound_TapFood();
                        // Pulses the dish to 1.2 × 1.1 over 0.2 seconds, then back to normal size
                        // over another 0.2 seconds. The callback captures the loop variable i, and
                        // because break follows before the loop can increment it, the callback
                        // still reads the index of the served dish.
                        LeanTween.scale(Manage.Bugger[i].gameObject, new Vector3(1.2f, 1.1f, 1), 0.2f)
                            .setOnComplete(() =>
                            {
                                LeanTween.scale(Manage.Bugger[i].gameObject, Vector3.one,
                                    0.2f);
                            });
                        // Leaving the loop here both limits the tap to one dish and keeps i fixed
                        // for the pending tween callback.
                        break;
                    }

                    // Dish state 6 becomes 3, and the id moves up one band of 8: 1 + 8 × 1 = 9.
                    if (this.Manage.SetState_ListDish_Bugger["Bugger" + i] == 6)
                    {
                        this.Manage.SetState_ListDish_Bugger["Bugger" + i] = 3;
                        DragOderFood4 dragOderFood = this.Manage.ListDish_Bugger[i].GetComponent<DragOderFood4>();
                        dragOderFood.sushi.GetComponent<Image>().sprite = spriteAtlasSushi.GetSprite("sushi-1");
                        dragOderFood.sushi.SetActive(true);
                        dragOderFood.idFood = 9;
                        ResetTableSushi();
                        SoundManager.instance.Sound_TapFood();
                        LeanTween.scale(Manage.Bugger[i].gameObject, new Vector3(1.2f, 1.1f, 1), 0.2f)
                            .setOnComplete(() =>
                            {
                                LeanTween.scale(Manage.Bugger[i].gameObject, Vector3.one,
                                    0.2f);
                            });
                        break;
                    }

                    // Dish state 7 becomes 4, giving the id 1 + 8 × 2 = 17.
                    if (this.Manage.SetState_ListDish_Bugger["Bugger" + i] == 7)
                    {
                        this.Manage.SetState_ListDish_Bugger["Bugger" + i] = 4;
                        DragOderFood4 dragOderFood = this.Manage.ListDish_Bugger[i].GetComponent<DragOderFood4>();
                        dragOderFood.sushi.GetComponent<Image>().sprite = spriteAtlasSushi.GetSprite("sushi-1");
                        dragOderFood.sushi.SetActive(true);
                        dragOderFood.idFood = 17;
                        ResetTableSushi();
                        SoundManager.instance.Sound_TapFood();
                        LeanTween.scale(Manage.Bugger[i].gameObject, new Vector3(1.2f, 1.1f, 1), 0.2f)
                            .setOnComplete(() =>
                            {
                                LeanTween.scale(Manage.Bugger[i].gameObject, Vector3.one,
                                    0.2f);
                            });
                        break;
                    }

                    // Dish state 8 becomes 5, giving the id 1 + 8 × 3 = 25.
                    if (this.Manage.SetState_ListDish_Bugger["Bugger" + i] == 8)
                    {
                        this.Manage.SetState_ListDish_Bugger["Bugger" + i] = 5;
                        DragOderFood4 dragOderFood = this.Manage.ListDish_Bugger[i].GetComponent<DragOderFood4>();
                        dragOderFood.sushi.GetComponent<Image>().sprite = spriteAtlasSushi.GetSprite("sushi-1");
                        dragOderFood.sushi.SetActive(true);
                        dragOderFood.idFood = 25;
                        ResetTableSushi();
                        SoundManager.instance.Sound_TapFood();
                        LeanTween.scale(Manage.Bugger[i].gameObject, new Vector3(1.2f, 1.1f, 1), 0.2f)
                            .setOnComplete(() =>
                            {
                                LeanTween.scale(Manage.Bugger[i].gameObject, Vector3.one,
                                    0.2f);
                            });
                        break;
                    }
                }
            }
            else
            {
                // First tap on an unfinished item. RunAnimate blocks further taps after 0.3
                // seconds, and RunAnimationSushi marks the item finished after 1 second. Both are
                // started on this component, so ResetTableSushi can cancel them.
                StartCoroutine(RunAnimate());
                StartCoroutine(RunAnimationSushi());
            }
        }
        else if (state == 5)
        {
            // State 5 shows "sushi-2" on the dish, with food ids 2, 10, 18 or 26.
            if (isDone)
            {
                for (int i = 0; i < GameSetting.Dish_Bugger_Num; i++)
                {
                    if (this.Manage.SetState_ListDish_Bugger["Bugger" + i] == 1)
                    {
                        this.Manage.SetState_ListDish_Bugger["Bugger" + i] = 2;
                        DragOderFood4 dragOderFood = this.Manage.ListDish_Bugger[i].GetComponent<DragOderFood4>();
                        // Same id rule as state 4, offset by one: (5 − 3) + 8 × 0 = 2.
                        dragOderFood.sushi.GetComponent<Image>().sprite = spriteAtlasSushi.GetSprite("sushi-2");
                        dragOderFood.sushi.SetActive(true);
                        dragOderFood.idFood = 2;
                        ResetTableSushi();
                        SoundManager.instance.Sound_TapFood();
                        LeanTween.scale(Manage.Bugger[i].gameObject, new Vector3(1.2f, 1.1f, 1), 0.2f)
                            .setOnComplete(() =>
                            {
                                LeanTween.scale(Manage.Bugger[i].gameObject, Vector3.one,
                                    0.2f);
                            });
                        // Only this combination, a state-5 item served to a dish in state 1, moves
                        // the tutorial on to step 8.
                        if (TutorialRes4.isTutorial)
                        {
                            TutorialRes4.instance.SetStep(8);
                        }
                        break;
                    }

                    if (this.Manage.SetState_ListDish_Bugger["Bugger" + i] == 6)
                    {
                        this.Manage.SetState_ListDish_Bugger["Bugger" + i] = 3;
                        DragOderFood4 dragOderFood = this.Manage.ListDish_Bugger[i].GetComponent<DragOderFood4>();
                        dragOderFood.sushi.GetComponent<Image>().sprite = spriteAtlasSushi.GetSprite("sushi-2");
                        dragOderFood.sushi.SetActive(true);
                        // Dish state 6 becomes 3, giving the id 2 + 8 × 1 = 10.
                        dragOderFood.idFood = 10;
                        ResetTableSushi();
                        SoundManager.instance.Sound_TapFood();
                        LeanTween.scale(Manage.Bugger[i].gameObject, new Vector3(1.2f, 1.1f, 1), 0.2f)
                            .setOnComplete(() =>
                            {
                                LeanTween.scale(Manage.Bugger[i].gameObject, Vector3.one,
                                    0.2f);
                            });
                        break;
                    }

                    if (this.Manage.SetState_ListDish_Bugger["Bugger" + i] == 7)
                    {
                        this.Manage.SetState_ListDish_Bugger["Bugger" + i] = 4;
                        DragOderFood4 dragOderFood = this.Manage.ListDish_Bugger[i].GetComponent<DragOderFood4>();
                        dragOderFood.sushi.GetComponent<Image>().sprite = spriteAtlasSushi.GetSprite("sushi-2");
                        dragOderFood.sushi.SetActive(true);
                        dragOderFood.idFood = 18;
                        ResetTableSushi();
                        SoundManager.instance.Sound_TapFood();
                        LeanTween.scale(Manage.Bugger[i].gameObject, new Vector3(1.2f, 1.1f, 1), 0.2f)
                            .setOnComplete(() =>
                            {
                                LeanTween.scale(Manage.Bugger[i].gameObject, Vector3.one,
                                    0.2f);
                            });
                        break;
                    }

                    if (this.Manage.SetState_ListDish_Bugger["Bugger" + i] == 8)
                    {
                        this.Manage.SetState_ListDish_Bugger["Bugger" + i] = 5;
                        DragOderFood4 dragOderFood = this.Manage.ListDish_Bugger[i].GetComponent<DragOderFood4>();
                        dragOderFood.sushi.GetComponent<Image>().sprite = spriteAtlasSushi.GetSprite("sushi-2");
                        dragOderFood.sushi.SetActive(true);
                        dragOderFood.idFood = 26;
                        ResetTableSushi();
                        SoundManager.instance.Sound_TapFood();
                        LeanTween.scale(Manage.Bugger[i].gameObject, new Vector3(1.2f, 1.1f, 1), 0.2f)
                            .setOnComplete(() =>
                            {
                                LeanTween.scale(Manage.Bugger[i].gameObject, Vector3.one,
                                    0.2f);
                            });
                        break;
                    }
                }
            }
            else
            {
                // A first tap on an unfinished state-5 item animates it just as for state 4, using
                // the trigger "sushi2".
                StartCoroutine(RunAnimate());
                StartCoroutine(RunAnimationSushi());
            }
        }
        else if (state == 6)
        {
            // State 6 shows "sushi-3" on the dish, with food ids 3, 11, 19 or 27.
            if (isDone)
            {
                for (int i = 0; i < GameSetting.Dish_Bugger_Num; i++)
                {
                    if (this.Manage.SetState_ListDish_Bugger["Bugger" + i] == 1)
                    {
                        this.Manage.SetState_ListDish_Bugger["Bugger" + i] = 2;
                        DragOderFood4 dragOderFood = this.Manage.ListDish_Bugger[i].GetComponent<DragOderFood4>();
                        dragOderFood.sushi.GetComponent<Image>().sprite = spriteAtlasSushi.GetSprite("sushi-3");
                        dragOderFood.sushi.SetActive(true);
                        dragOderFood.idFood = 3;
                        ResetTableSushi();
                        SoundManager.instance.Sound_TapFood();
                        LeanTween.scale(Manage.Bugger[i].gameObject, new Vector3(1.2f, 1.1f, 1), 0.2f)
                            .setOnComplete(() =>
                            {
                                LeanTween.scale(Manage.Bugger[i].gameObject, Vector3.one,
                                    0.2f);
                            });
                        break;
                    }

                    if (this.Manage.SetState_ListDish_Bugger["Bugger" + i] == 6)
                    {
                        this.Manage.SetState_ListDish_Bugger["Bugger" + i] = 3;
                        DragOderFood4 dragOderFood = this.Manage.ListDish_Bugger[i].GetComponent<DragOderFood4>();
                        dragOderFood.sushi.GetComponent<Image>().sprite = spriteAtlasSushi.GetSprite("sushi-3");
                        dragOderFood.sushi.SetActive(true);
                        dragOderFood.idFood = 11;
                        ResetTableSushi();
                        SoundManager.instance.Sound_TapFood();
                        LeanTween.scale(Manage.Bugger[i].gameObject, new Vector3(1.2f, 1.1f, 1), 0.2f)
                            .setOnComplete(() =>
                            {
                                LeanTween.scale(Manage.Bugger[i].gameObject, Vector3.one,
                                    0.2f);
                            });
                        break;
                    }

                    if (this.Manage.SetState_ListDish_Bugger["Bugger" + i] == 7)
                    {
                        this.Manage.SetState_ListDish_Bugger["Bugger" + i] = 4;
                        DragOderFood4 dragOderFood = this.Manage.ListDish_Bugger[i].GetComponent<DragOderFood4>();
                        dragOderFood.sushi.GetComponent<Image>().sprite = spriteAtlasSushi.GetSprite("sushi-3");
                        dragOderFood.sushi.SetActive(true);
                        // Dish state 7 becomes 4, giving the id 3 + 8 × 2 = 19.
                        dragOderFood.idFood = 19;
                        ResetTableSushi();
                        SoundManager.instance.Sound_TapFood();
                        LeanTween.scale(Manage.Bugger[i].gameObject, new Vector3(1.2f, 1.1f, 1), 0.2f)
                            .setOnComplete(() =>
                            {
                                LeanTween.scale(Manage.Bugger[i].gameObject, Vector3.one,
                                    0.2f);
                            });
                        break;
                    }

                    if (this.Manage.SetState_ListDish_Bugger["Bugger" + i] == 8)
                    {
                        this.Manage.SetState_ListDish_Bugger["Bugger" + i] = 5;
                        DragOderFood4 dragOderFood = this.Manage.ListDish_Bugger[i].GetComponent<DragOderFood4>();
                        dragOderFood.sushi.GetComponent<Image>().sprite = spriteAtlasSushi.GetSprite("sushi-3");
                        dragOderFood.sushi.SetActive(true);
                        dragOderFood.idFood = 27;
                        ResetTableSushi();
                        SoundManager.instance.Sound_TapFood();
                        LeanTween.scale(Manage.Bugger[i].gameObject, new Vector3(1.2f, 1.1f, 1), 0.2f)
                            .setOnComplete(() =>
                            {
                                LeanTween.scale(Manage.Bugger[i].gameObject, Vector3.one,
                                    0.2f);
                            });
                        break;
                    }
                }
            }
            else
            {
                StartCoroutine(RunAnimate());
                StartCoroutine(RunAnimationSushi());
            }
        }
        else if (state == 7)
        {
            // State 7 shows "sushi-4" on the dish, with food ids 4, 12, 20 or 28.
            if (isDone)
            {
                for (int i = 0; i < GameSetting.Dish_Bugger_Num; i++)
                {
                    if (this.Manage.SetState_ListDish_Bugger["Bugger" + i] == 1)
                    {
                        this.Manage.SetState_ListDish_Bugger["Bugger" + i] = 2;
                        DragOderFood4 dragOderFood = this.Manage.ListDish_Bugger[i].GetComponent<DragOderFood4>();
                        dragOderFood.sushi.GetComponent<Image>().sprite = spriteAtlasSushi.GetSprite("sushi-4");
                        dragOderFood.sushi.SetActive(true);
                        dragOderFood.idFood = 4;
                        ResetTableSushi();
                        SoundManager.instance.Sound_TapFood();
                        LeanTween.scale(Manage.Bugger[i].gameObject, new Vector3(1.2f, 1.1f, 1), 0.2f)
                            .setOnComplete(() =>
                            {
                                LeanTween.scale(Manage.Bugger[i].gameObject, Vector3.one,
                                    0.2f);
                            });
                        break;
                    }

                    if (this.Manage.SetState_ListDish_Bugger["Bugger" + i] == 6)
                    {
                        this.Manage.SetState_ListDish_Bugger["Bugger" + i] = 3;
                        DragOderFood4 dragOderFood = this.Manage.ListDish_Bugger[i].GetComponent<DragOderFood4>();
                        dragOderFood.sushi.GetComponent<Image>().sprite = spriteAtlasSushi.GetSprite("sushi-4");
                        dragOderFood.sushi.SetActive(true);
                        dragOderFood.idFood = 12;
                        ResetTableSushi();
                        SoundManager.instance.Sound_TapFood();
                        LeanTween.scale(Manage.Bugger[i].gameObject, new Vector3(1.2f, 1.1f, 1), 0.2f)
                            .setOnComplete(() =>
                            {
                                LeanTween.scale(Manage.Bugger[i].gameObject, Vector3.one,
                                    0.2f);
                            });
                        break;
                    }

                    if (this.Manage.SetState_ListDish_Bugger["Bugger" + i] == 7)
                    {
                        this.Manage.SetState_ListDish_Bugger["Bugger" + i] = 4;
                        DragOderFood4 dragOderFood = this.Manage.ListDish_Bugger[i].GetComponent<DragOderFood4>();
                        dragOderFood.sushi.GetComponent<Image>().sprite = spriteAtlasSushi.GetSprite("sushi-4");
                        dragOderFood.sushi.SetActive(true);
                        dragOderFood.idFood = 20;
                        ResetTableSushi();
                        SoundManager.instance.Sound_TapFood();
                        LeanTween.scale(Manage.Bugger[i].gameObject, new Vector3(1.2f, 1.1f, 1), 0.2f)
                            .setOnComplete(() =>
                            {
                                LeanTween.scale(Manage.Bugger[i].gameObject, Vector3.one,
                                    0.2f);
                            });
                        break;
                    }

                    if (this.Manage.SetState_ListDish_Bugger["Bugger" + i] == 8)
                    {
                        this.Manage.SetState_ListDish_Bugger["Bugger" + i] = 5;
                        DragOderFood4 dragOderFood = this.Manage.ListDish_Bugger[i].GetComponent<DragOderFood4>();
                        dragOderFood.sushi.GetComponent<Image>().sprite = spriteAtlasSushi.GetSprite("sushi-4");
                        dragOderFood.sushi.SetActive(true);
                        // Dish state 8 becomes 5, giving the id 4 + 8 × 3 = 28.
                        dragOderFood.idFood = 28;
                        ResetTableSushi();
                        SoundManager.instance.Sound_TapFood();
                        LeanTween.scale(Manage.Bugger[i].gameObject, new Vector3(1.2f, 1.1f, 1), 0.2f)
                            .setOnComplete(() =>
                            {
                                LeanTween.scale(Manage.Bugger[i].gameObject, Vector3.one,
                                    0.2f);
                            });
                        break;
                    }
                }
            }
            else
            {
                StartCoroutine(RunAnimate());
                StartCoroutine(RunAnimationSushi());
            }
        }
        else if (state == 8)
        {
            // State 8 shows "sushi-5" on the dish, with food ids 5, 13, 21 or 29.
            if (isDone)
            {
                for (int i = 0; i < GameSetting.Dish_Bugger_Num; i++)
                {
                    if (this.Manage.SetState_ListDish_Bugger["Bugger" + i] == 1)
                    {
                        this.Manage.SetState_ListDish_Bugger["Bugger" + i] = 2;
                        DragOderFood4 dragOderFood = this.Manage.ListDish_Bugger[i].GetComponent<DragOderFood4>();
                        dragOderFood.sushi.GetComponent<Image>().sprite = spriteAtlasSushi.GetSprite("sushi-5");
                        dragOderFood.sushi.SetActive(true);
                        dragOderFood.idFood = 5;
                        ResetTableSushi();
                        SoundManager.instance.Sound_TapFood();
                        LeanTween.scale(Manage.Bugger[i].gameObject, new Vector3(1.2f, 1.1f, 1), 0.2f)
                            .setOnComplete(() =>
                            {
                                LeanTween.scale(Manage.Bugger[i].gameObject, Vector3.one,
                                    0.2f);
                            });
                        break;
                    }

                    if (this.Manage.SetState_ListDish_Bugger["Bugger" + i] == 6)
                    {
                        this.Manage.SetState_ListDish_Bugger["Bugger" + i] = 3;
                        DragOderFood4 dragOderFood = this.Manage.ListDish_Bugger[i].GetComponent<DragOderFood4>();
                        dragOderFood.sushi.GetComponent<Image>().sprite = spriteAtlasSushi.GetSprite("sushi-5");
                        dragOderFood.sushi.SetActive(true);
                        // Dish state 6 becomes 3, giving the id 5 + 8 × 1 = 13.
                        dragOderFood.idFood = 13;
                        ResetTableSushi();
                        SoundManager.instance.Sound_TapFood();
                        LeanTween.scale(Manage.Bugger[i].gameObject, new Vector3(1.2f, 1.1f, 1), 0.2f)
                            .setOnComplete(() =>
                            {
                                LeanTween.scale(Manage.Bugger[i].gameObject, Vector3.one,
                                    0.2f);
                            });
                        break;
                    }

                    if (this.Manage.SetState_ListDish_Bugger["Bugger" + i] == 7)
                    {
                        this.Manage.SetState_ListDish_Bugger["Bugger" + i] = 4;
                        DragOderFood4 dragOderFood = this.Manage.ListDish_Bugger[i].GetComponent<DragOderFood4>();
                        dragOderFood.sushi.GetComponent<Image>().sprite = spriteAtlasSushi.GetSprite("sushi-5");
                        dragOderFood.sushi.SetActive(true);
                        dragOderFood.idFood = 21;
                        ResetTableSushi();
                        SoundManager.instance.Sound_TapFood();
                        LeanTween.scale(Manage.Bugger[i].gameObject, new Vector3(1.2f, 1.1f, 1), 0.2f)
                            .setOnComplete(() =>
                            {
                                LeanTween.scale(Manage.Bugger[i].gameObject, Vector3.one,
                                    0.2f);
                            });
                        break;
                    }

                    if (this.Manage.SetState_ListDish_Bugger["Bugger" + i] == 8)
                    {
                        this.Manage.SetState_ListDish_Bugger["Bugger" + i] = 5;
                        DragOderFood4 dragOderFood = this.Manage.ListDish_Bugger[i].GetComponent<DragOderFood4>();
                        dragOderFood.sushi.GetComponent<Image>().sprite = spriteAtlasSushi.GetSprite("sushi-5");
                        dragOderFood.sushi.SetActive(true);
                        dragOderFood.idFood = 29;
                        ResetTableSushi();
                        SoundManager.instance.Sound_TapFood();
                        LeanTween.scale(Manage.Bugger[i].gameObject, new Vector3(1.2f, 1.1f, 1), 0.2f)
                            .setOnComplete(() =>
                            {
                                LeanTween.scale(Manage.Bugger[i].gameObject, Vector3.one,
                                    0.2f);
                            });
                        break;
                    }
                }
            }
            else
            {
                StartCoroutine(RunAnimate());
                StartCoroutine(RunAnimationSushi());
            }
        }
        else if (state == 9)
        {
            // State 9 shows "sushi-6" on the dish, with food ids 6, 14, 22 or 30.
            if (isDone)
            {
                for (int i = 0; i < GameSetting.Dish_Bugger_Num; i++)
                {
                    if (this.Manage.SetState_ListDish_Bugger["Bugger" + i] == 1)
                    {
                        this.Manage.SetState_ListDish_Bugger["Bugger" + i] = 2;
                        DragOderFood4 dragOderFood = this.Manage.ListDish_Bugger[i].GetComponent<DragOderFood4>();
                        dragOderFood.sushi.GetComponent<Image>().sprite = spriteAtlasSushi.GetSprite("sushi-6");
                        dragOderFood.sushi.SetActive(true);
                        dragOderFood.idFood = 6;
                        ResetTableSushi();
                        SoundManager.instance.Sound_TapFood();
                        LeanTween.scale(Manage.Bugger[i].gameObject, new Vector3(1.2f, 1.1f, 1), 0.2f)
                            .setOnComplete(() =>
                            {
                                LeanTween.scale(Manage.Bugger[i].gameObject, Vector3.one,
                                    0.2f);
                            });
                        break;
                    }

                    if (this.Manage.SetState_ListDish_Bugger["Bugger" + i] == 6)
                    {
                        this.Manage.SetState_ListDish_Bugger["Bugger" + i] = 3;
                        DragOderFood4 dragOderFood = this.Manage.ListDish_Bugger[i].GetComponent<DragOderFood4>();
                        dragOderFood.sushi.GetComponent<Image>().sprite = spriteAtlasSushi.GetSprite("sushi-6");
                        dragOderFood.sushi.SetActive(true);
                        dragOderFood.idFood = 14;
                        ResetTableSushi();
                        SoundManager.instance.Sound_TapFood();
                        LeanTween.scale(Manage.Bugger[i].gameObject, new Vector3(1.2f, 1.1f, 1), 0.2f)
                            .setOnComplete(() =>
                            {
                                LeanTween.scale(Manage.Bugger[i].gameObject, Vector3.one,
                                    0.2f);
                            });
                        break;
                    }

                    if (this.Manage.SetState_ListDish_Bugger["Bugger" + i] == 7)
                    {
                        this.Manage.SetState_ListDish_Bugger["Bugger" + i] = 4;
                        DragOderFood4 dragOderFood = this.Manage.ListDish_Bugger[i].GetComponent<DragOderFood4>();
                        dragOderFood.sushi.GetComponent<Image>().sprite = spriteAtlasSushi.GetSprite("sushi-6");
                        dragOderFood.sushi.SetActive(true);
                        dragOderFood.idFood = 22;
                        ResetTableSushi();
                        SoundManager.instance.Sound_TapFood();
                        LeanTween.scale(Manage.Bugger[i].gameObject, new Vector3(1.2f, 1.1f, 1), 0.2f)
                            .setOnComplete(() =>
                            {
                                LeanTween.scale(Manage.Bugger[i].gameObject, Vector3.one,
                                    0.2f);
                            });
                        break;
                    }

                    if (this.Manage.SetState_ListDish_Bugger["Bugger" + i] == 8)
                    {
                        this.Manage.SetState_ListDish_Bugger["Bugger" + i] = 5;
                        DragOderFood4 dragOderFood = this.Manage.ListDish_Bugger[i].GetComponent<DragOderFood4>();
                        dragOderFood.sushi.GetComponent<Image>().sprite = spriteAtlasSushi.GetSprite("sushi-6");
                        dragOderFood.sushi.SetActive(true);
                        // Dish state 8 becomes 5, giving the id 6 + 8 × 3 = 30.
                        dragOderFood.idFood = 30;
                        ResetTableSushi();
                        SoundManager.instance.Sound_TapFood();
                        LeanTween.scale(Manage.Bugger[i].gameObject, new Vector3(1.2f, 1.1f, 1), 0.2f)
                            .setOnComplete(() =>
                            {
                                LeanTween.scale(Manage.Bugger[i].gameObject, Vector3.one,
                                    0.2f);
                            });
                        break;
                    }
                }
            }
            else
            {
                StartCoroutine(RunAnimate());
                StartCoroutine(RunAnimationSushi());
            }
        }
        else if (state == 10)
        {
            // State 10 shows "sushi-7" on the dish, with food ids 7, 15, 23 or 31.
            if (isDone)
            {
                for (int i = 0; i < GameSetting.Dish_Bugger_Num; i++)
                {
                    if (this.Manage.SetState_ListDish_Bugger["Bugger" + i] == 1)
                    {
                        this.Manage.SetState_ListDish_Bugger["Bugger" + i] = 2;
                        DragOderFood4 dragOderFood = this.Manage.ListDish_Bugger[i].GetComponent<DragOderFood4>();
                        dragOderFood.sushi.GetComponent<Image>().sprite = spriteAtlasSushi.GetSprite("sushi-7");
                        dragOderFood.sushi.SetActive(true);
                        dragOderFood.idFood = 7;
                        ResetTableSushi();
                        SoundManager.instance.Sound_TapFood();
                        LeanTween.scale(Manage.Bugger[i].gameObject, new Vector3(1.2f, 1.1f, 1), 0.2f)
                            .setOnComplete(() =>
                            {
                                LeanTween.scale(Manage.Bugger[i].gameObject, Vector3.one,
                                    0.2f);
                            });
                        break;
                    }

                    if (this.Manage.SetState_ListDish_Bugger["Bugger" + i] == 6)
                    {
                        this.Manage.SetState_ListDish_Bugger["Bugger" + i] = 3;
                        DragOderFood4 dragOderFood = this.Manage.ListDish_Bugger[i].GetComponent<DragOderFood4>();
                        dragOderFood.sushi.GetComponent<Image>().sprite = spriteAtlasSushi.GetSprite("sushi-7");
                        dragOderFood.sushi.SetActive(true);
                        dragOderFood.idFood = 15;
                        ResetTableSushi();
                        SoundManager.instance.Sound_TapFood();
                        LeanTween.scale(Manage.Bugger[i].gameObject, new Vector3(1.2f, 1.1f, 1), 0.2f)
                            .setOnComplete(() =>
                            {
                                LeanTween.scale(Manage.Bugger[i].gameObject, Vector3.one,
                                    0.2f);
                            });
                        break;
                    }

                    if (this.Manage.SetState_ListDish_Bugger["Bugger" + i] == 7)
                    {
                        this.Manage.SetState_ListDish_Bugger["Bugger" + i] = 4;
                        DragOderFood4 dragOderFood = this.Manage.ListDish_Bugger[i].GetComponent<DragOderFood4>();
                        dragOderFood.sushi.GetComponent<Image>().sprite = spriteAtlasSushi.GetSprite("sushi-7");
                        dragOderFood.sushi.SetActive(true);
                        // Dish state 7 becomes 4, giving the id 7 + 8 × 2 = 23.
                        dragOderFood.idFood = 23;
                        ResetTableSushi();
                        SoundManager.instance.Sound_TapFood();
                        LeanTween.scale(Manage.Bugger[i].gameObject, new Vector3(1.2f, 1.1f, 1), 0.2f)
                            .setOnComplete(() =>
                            {
                                LeanTween.scale(Manage.Bugger[i].gameObject, Vector3.one,
                                    0.2f);
                            });
                        break;
                    }

                    if (this.Manage.SetState_ListDish_Bugger["Bugger" + i] == 8)
                    {
                        this.Manage.SetState_ListDish_Bugger["Bugger" + i] = 5;
                        DragOderFood4 dragOderFood = this.Manage.ListDish_Bugger[i].GetComponent<DragOderFood4>();
                        dragOderFood.sushi.GetComponent<Image>().sprite = spriteAtlasSushi.GetSprite("sushi-7");
                        dragOderFood.sushi.SetActive(true);
                        dragOderFood.idFood = 31;
                        ResetTableSushi();
                        SoundManager.instance.Sound_TapFood();
                        LeanTween.scale(Manage.Bugger[i].gameObject, new Vector3(1.2f, 1.1f, 1), 0.2f)
                            .setOnComplete(() =>
                            {
                                LeanTween.scale(Manage.Bugger[i].gameObject, Vector3.one,
                                    0.2f);
                            });
                        break;
                    }
                }
            }
            else
            {
                StartCoroutine(RunAnimate());
                StartCoroutine(RunAnimationSushi());
            }
        }
        else if (state == 11)
        {
            // State 11 is the last valid item: "sushi-8", with food ids 8, 16, 24 or 32.
            if (isDone)
            {
                for (int i = 0; i < GameSetting.Dish_Bugger_Num; i++)
                {
                    if (this.Manage.SetState_ListDish_Bugger["Bugger" + i] == 1)
                    {
                        this.Manage.SetState_ListDish_Bugger["Bugger" + i] = 2;
                        DragOderFood4 dragOderFood = this.Manage.ListDish_Bugger[i].GetComponent<DragOderFood4>();
                        dragOderFood.sushi.GetComponent<Image>().sprite = spriteAtlasSushi.GetSprite("sushi-8");
                        dragOderFood.sushi.SetActive(true);
                        dragOderFood.idFood = 8;
                        ResetTableSushi();
                        SoundManager.instance.Sound_TapFood();
                        LeanTween.scale(Manage.Bugger[i].gameObject, new Vector3(1.2f, 1.1f, 1), 0.2f)
                            .setOnComplete(() =>
                            {
                                LeanTween.scale(Manage.Bugger[i].gameObject, Vector3.one,
                                    0.2f);
                            });
                        break;
                    }

                    if (this.Manage.SetState_ListDish_Bugger["Bugger" + i] == 6)
                    {
                        this.Manage.SetState_ListDish_Bugger["Bugger" + i] = 3;
                        DragOderFood4 dragOderFood = this.Manage.ListDish_Bugger[i].GetComponent<DragOderFood4>();
                        dragOderFood.sushi.GetComponent<Image>().sprite = spriteAtlasSushi.GetSprite("sushi-8");
                        dragOderFood.sushi.SetActive(true);
                        dragOderFood.idFood = 16;
                        ResetTableSushi();
                        SoundManager.instance.Sound_TapFood();
                        LeanTween.scale(Manage.Bugger[i].gameObject, new Vector3(1.2f, 1.1f, 1), 0.2f)
                            .setOnComplete(() =>
                            {
                                LeanTween.scale(Manage.Bugger[i].gameObject, Vector3.one,
                                    0.2f);
                            });
                        break;
                    }

                    if (this.Manage.SetState_ListDish_Bugger["Bugger" + i] == 7)
                    {
                        this.Manage.SetState_ListDish_Bugger["Bugger" + i] = 4;
                        DragOderFood4 dragOderFood = this.Manage.ListDish_Bugger[i].GetComponent<DragOderFood4>();
                        dragOderFood.sushi.GetComponent<Image>().sprite = spriteAtlasSushi.GetSprite("sushi-8");
                        dragOderFood.sushi.SetActive(true);
                        dragOderFood.idFood = 24;
                        ResetTableSushi();
                        SoundManager.instance.Sound_TapFood();
                        LeanTween.scale(Manage.Bugger[i].gameObject, new Vector3(1.2f, 1.1f, 1), 0.2f)
                            .setOnComplete(() =>
                            {
                                LeanTween.scale(Manage.Bugger[i].gameObject, Vector3.one,
                                    0.2f);
                            });
                        break;
                    }

                    if (this.Manage.SetState_ListDish_Bugger["Bugger" + i] == 8)
                    {
                        this.Manage.SetState_ListDish_Bugger["Bugger" + i] = 5;
                        DragOderFood4 dragOderFood = this.Manage.ListDish_Bugger[i].GetComponent<DragOderFood4>();
                        dragOderFood.sushi.GetComponent<Image>().sprite = spriteAtlasSushi.GetSprite("sushi-8");
                        dragOderFood.sushi.SetActive(true);
                        // The highest id produced anywhere in this method: 8 + 8 × 3 = 32.
                        dragOderFood.idFood = 32;
                        ResetTableSushi();
                        SoundManager.instance.Sound_TapFood();
                        LeanTween.scale(Manage.Bugger[i].gameObject, new Vector3(1.2f, 1.1f, 1), 0.2f)
                            .setOnComplete(() =>
                            {
                                LeanTween.scale(Manage.Bugger[i].gameObject, Vector3.one,
                                    0.2f);
                            });
                        break;
                    }
                }
            }
            else
            {
                StartCoroutine(RunAnimate());
                StartCoroutine(RunAnimationSushi());
            }
        }

        // A finished item that found no waiting dish still has isDone set and stops here, so it is
        // neither discarded nor retimed.
        if (isDone)
        {
            return;
        }

        // Separates the two taps of a double tap. For example, after an idle spell timeTap is 5,
        // so the first tap zeroes it and returns. A second tap 0.2 seconds later sees about 0.2,
        // falls through and discards the item. A tap after 0.3 seconds but before 1 second has
        // already been dropped by the isRunAnimation guard.
        if (timeTap > 0.3f)
        {
            timeTap = 0;
            return;
        }

        // At tutorial step 9, a double tap only advances to step 10 and discards nothing. The
        // animation coroutines keep running, so the item still finishes.
        if (TutorialRes4.isTutorial && TutorialRes4.CurrentStep == 9)
        {
            TutorialRes4.instance.SetStep(10);
            return;
        }

        // The reset must come before the recycle-bin coroutine starts. StopAllCoroutines in
        // ResetTableSushi would otherwise stop it, since StartCoroutine here runs the enumerator
        // from Manage on this component.
        ResetTableSushi();
        // This coroutine lives on this component, so a later ResetTableSushi call on this item
        // cuts it short if it is still running.
        StartCoroutine(Manage.RecycleBinSpine());
        // In endless mode every discard ends the run, with the error type set to NoTrash first.
        if (GameSetting.isEndlessLv)
        {
            GameSetting.typeError = GameSetting.TypeError.NoTrash;
            TopBar.instance.CallGameLostEndless();
        }
        else if (GameSetting.LevelNoTrash())
        {
            // In levels where LevelNoTrash() is true, the loss is flagged as a play error before
            // the lost screen is called. In other levels, a discard costs nothing beyond the
            // emptied mat.
            GameLost.errorPlay = true;
            TopBar.instance.CallGameLost();
        }
    }

    /// <summary>
    /// Plays the item's animation for one second and then marks it ready to serve. The trigger name
    /// is "sushi" followed by state minus 3, so state 4 fires "sushi1" and state 11 fires "sushi8".
    /// </summary>
    IEnumerator RunAnimationSushi()
    {
        // Reassigned on every run because ResetTableSushi leaves the animator with no controller.
        animate.runtimeAnimatorController = controllerAnim;
        animate.enabled = true;
        // Reads state at call time. Since ResetTableSushi zeroes state, the trigger must be set
        // while the item is still present.
        animate.SetTrigger("sushi" + (state - 3));
        // If the item is discarded or reset during this wait, StopAllCoroutines ends the coroutine
        // here, and isDone never becomes true.
        yield return new WaitForSeconds(1);
        animate.enabled = false;
        // Restores the item's scale after the animator stops, in case the animation changed it.
        transform.localScale = Vector3.one;
        // Setting isDone and clearing isRunAnimation together reopens taps, and the next tap then
        // takes the serving path.
        isDone = true;
        isRunAnimation = false;
        // During the tutorial, a finished animation advances the tutorial to step 7.
        if (TutorialRes4.isTutorial)
        {
            TutorialRes4.instance.SetStep(7);
            yield break;
        }
    }

    /// <summary>
    /// Closes the tap window 0.3 seconds after the animating tap, which matches the double-tap
    /// threshold in OnPointerDown. A second tap can therefore still arrive as part of a discard,
    /// while later taps are ignored until RunAnimationSushi clears the flag at 1 second.
    /// </summary>
    IEnumerator RunAnimate()
    {
        yield return new WaitForSeconds(0.3f);
        isRunAnimation = true;
    }

    /// <summary>
    /// Returns the mat to an empty, idle item. It is called both after serving and at the start of
    /// a discard. StopAllCoroutines affects only coroutines started on this component, including
    /// the animation pair and any recycle-bin coroutine started here. The LeanTween scale on a
    /// served dish is driven by LeanTween rather than by a coroutine of this component, so the
    /// reset does not cut it off.
    /// </summary>
    public void ResetTableSushi()
    {
        StopAllCoroutines();
        // With state 0, the guard at the top of OnPointerDown ignores every tap until something
        // sets a new state.
        state = 0;
        isError = false;
        isDone = false;
        isRunAnimation = false;
        // RunAnimationSushi reassigns the controller and re-enables the animator, so both must be
        // cleared here to leave the mat still.
        animate.runtimeAnimatorController = null;
        animate.enabled = false;
        // Shows the empty-mat sprite "mat" at index 0, looked up through FoodManage4.instance,
        // which must exist whenever a reset happens.
        image.sprite = FoodManage4.instance.GetSPriteAtlas("mat", 0);
    }
}
