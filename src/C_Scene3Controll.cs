/*
 * Runs a timed shop level. Clothing shelves scroll left; a tap on an item dresses the lead
 * character, a tap on a weight removes it, and a tap on empty space makes her jump. Start and
 * f_Init pick the required suit, fill the item and weight pools, and lay out the floor, tule and
 * shelf pieces. After the intro, Update runs input, recycling and movement each frame until the
 * timer ends and f_End switches scene. Dressing sets the four flags of ml_need_obj. When all four
 * are true, f_Finish enables checkout, and the till animation stores a summed total in
 * C_CashBoxControll._money before loading the cashbox scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using OBTAVEL;
using OBTAVEL.Audio;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Random = UnityEngine.Random;

/// <summary>
/// Also acts as an IExternalLinkView. f_Init, f_Finish and f_ShowTask register it with
/// ExternalLinksManager, SendItemOnPanel, f_SendItem and OnDestroy unregister it, and Show toggles
/// the requirement list mv_List while the level is not finished.
/// </summary>
public class C_Scene3Controll : MonoBehaviour, IExternalLinkView
{
    /// <summary>
    /// Win flag for the round. f_End sets it to false on a time-out and f_EndProperty sets it to
    /// true after checkout. Being static, the value stays after SceneLoader switches scene.
    /// </summary>
    public static bool _win;
    /// <summary>
    /// Suit number the player must collect. f_Init parses it from field 0 of a random bottom sprite
    /// name. Every placed item whose mv_number_suit equals it gets need = true, with the extra hand
    /// matches listed in f_FillItemTop.
    /// </summary>
    public static int mv_need_suit;

    /// <summary>
    /// Length of a round in seconds, measured from mv_start_game_time. Update stops the controllers
    /// once Time.time minus that start reaches this value, and it checks for the hint at half of
    /// it.
    /// </summary>
    public float mv_gametime;
    /// <summary>
    /// Chance, from 0 to 1, that a shelf refill is forced to the required suit once count_instance
    /// passes 15. IncreasePercentItemRepeat adds 0.1 every 30 seconds with no upper clamp, and
    /// f_End sets it back to 0.3.
    /// </summary>
    [Range(0, 1)]
    public float mv_frequency_need_items;

    public GameObject mv_BottomBar;
    public GameObject mv_TopBar;
    public GameObject mv_Floor_Container;
    /// <summary>
    /// Floor piece prefab. f_Init clones it mv_count_floor times, and its world y is reused as the
    /// local y of every clone, also when f_ExchangeController recycles a piece.
    /// </summary>
    public GameObject mv_Floor;
    public GameObject mv_Tule_Container;
    public GameObject mv_Tule;
    public GameObject mv_TemplateObj;
	/// <summary>
	/// Speed buttons root. f_Play shows it when play starts and f_EndProperty hides it at the win.
	/// </summary>
	public GameObject speedControl;
	/// <summary>
	/// Parent whose first three children are the floor, tule and shelf strips. f_Play caches them,
	/// and f_MoveController translates all three by the same amount each frame.
	/// </summary>
	public GameObject mv_MoveGmo;
    /// <summary>
    /// Half-lists per top category, filled by f_GenerateLists from the matching full list. Random
    /// non-required picks and the isAll visibility check draw from these, not from the full lists.
    /// </summary>
    private List<Sprite> ml_Top1Half;
    private List<Sprite> ml_Top2Half;
    private List<Sprite> ml_Top3Half;
    private List<Sprite> ml_Top4Half;
    private List<Sprite> ml_Top5Half;

    /// <summary>
    /// One flag per body slot: index 0 head, 1 body, 2 boots, 3 hand. f_DressPerson writes the need
    /// state of each worn item here. f_Finish finishes the level when all four are true, and
    /// shelves whose part slot is already true show their items hidden and untappable.
    /// </summary>
    [NonSerialized, HideInInspector]
    public bool[] ml_need_obj = new bool[4];

    /// <summary>
    /// Full sprite lists per shelf category, set in the inspector. f_FindSprite searches them in
    /// declaration order, and names follow the underscore pattern read by f_Parse.
    /// </summary>
    public List<Sprite> ml_Top1Items = new List<Sprite>();
    public List<Sprite> ml_Top2Items = new List<Sprite>();
    public List<Sprite> ml_Top3Items = new List<Sprite>();
    public List<Sprite> ml_Top4Items = new List<Sprite>();
    public List<Sprite> ml_Top5Items = new List<Sprite>();
    /// <summary>
    /// Bottom sprites. Their names are looked up as suit + "_2", so for example suit 7 needs a
    /// sprite named 7_2.
    /// </summary>
    public List<Sprite> ml_BottomItems = new List<Sprite>();
    private List<Sprite> ml_BottomHalf = new List<Sprite>();
    /// <summary>
    /// Bottom shelf prefabs. Each round of the f_Init bottom loop clones every entry once, in list
    /// order.
    /// </summary>
    public List<GameObject> ml_BottomBars = new List<GameObject>();
    /// <summary>
    /// Top shelf prefabs. The list index decides how many copies f_Init makes per round: index 0
    /// gives 7, index 1 gives 14, every other index gives 4.
    /// </summary>
    public List<GameObject> ml_TopBars = new List<GameObject>();
    /// <summary>
    /// Every item placed on a shelf is appended here; the shown code only adds to this list.
    /// </summary>
    private List<GameObject> ml_InstanceObject = new List<GameObject>();

    /// <summary>
    /// Scroll speed in world units per second. The speed buttons keep it between 1 and 10, pause
    /// saves it and sets it to 0, and a time-out sets it to 3.
    /// </summary>
    public float speed;
    public C_Person mv_Peppa;
    public C_Person mv_George;
    public C_CheckOut mv_CheckOut;
    public C_Clock mv_Clock;
    /// <summary>
    /// False while a jump or drop coroutine runs, so taps are ignored until that coroutine sets it
    /// back to true.
    /// </summary>
    private bool jump_access = true;
    /// <summary>
    /// Starts true, so Update ignores input and movement during the intro until f_Play clears it.
    /// Pause, f_End and f_EndProperty set it to true again.
    /// </summary>
    private bool game_over = true;
    public GameObject mv_Girya;
    public GameObject mv_Dark;
    public GameObject mv_Giraff;
	public GameObject mv_Cassa;

    /// <summary>
    /// Requirement list shown at the start and at checkout. Each child holds the required item
    /// sprite as its first child, and f_SendItem moves those sprites onto the till.
    /// </summary>
    public GameObject mv_List;

    //Доступ к контейнерому вывода нужных айтемов 
    public RectTransform equipContainer;

    /// <summary>
    /// Set once f_Finish sees all four slots satisfied. After that, a time-out no longer triggers
    /// f_End, and Show no longer toggles mv_List.
    /// </summary>
    public bool game_over_realy { get; private set; }

    public int mv_count_floor;
    public int mv_count_tule;
    public int mv_count_bottom;
    public int mv_count_top;
    public int mv_count_items;
    public int mv_count_giryas;
    /// <summary>
    /// Time.time when play began. f_Pause adds each pause's length to it, so the remaining round
    /// time does not shrink while paused.
    /// </summary>
    public float mv_start_game_time { get; private set; }

    /// <summary>
    /// Hint flag. Update sets it at half time when fewer than two slots are satisfied, and only
    /// this class can set it.
    /// </summary>
    public bool isPodskazka { get; private set; }// подсказка

    /// <summary>
    /// Recycling pools for floor, tule, top and bottom pieces. f_ExchangeController walks each with
    /// its mv_num_*_exchange index and moves the entry at that index to the right end.
    /// </summary>
    private List<GameObject> ml_PoolFloor = new List<GameObject>();
    private List<GameObject> ml_PoolTule = new List<GameObject>();
    private List<GameObject> ml_PoolTopBar = new List<GameObject>();
    private List<GameObject> ml_PoolBottomBar = new List<GameObject>();
    public C_Switcher mv_switcher;

    /// <summary>
    /// Next x position, in the strip's local space, for the next piece of each strip. It only
    /// grows: each placement adds the piece width, minus an overlap, or a pair of half-widths.
    /// </summary>
    private float mv_bottom_start_x = -10f;
    private float mv_top_start_x = -10f;
    private float mv_floor_start_x = -13f;
    private float mv_tule_start_x = -10f;

    private RaycastHit hit;

    /// <summary>
    /// Set when the last placed piece of a strip has scrolled past its threshold. The next
    /// f_ExchangeController call then places one more piece and clears the flag.
    /// </summary>
    private bool can_exchange_top = false;
    private bool can_exchange_bottom = false;
    private bool can_exchange_floor = false;
    private bool can_exchange_tule = false;
    /// <summary>
    /// Starts as PlayingSound.Empty; pause and f_Finish call Stop on it.
    /// </summary>
    private PlayingSound f_sound = PlayingSound.Empty;
    /// <summary>
    /// Set by f_Finish, so any later f_RandomEvent run returns at once without scheduling anything.
    /// </summary>
    private bool stop_event = false;

    /// <summary>
    /// Ring indices into the four pools, wrapped to 0 when they pass the last element.
    /// </summary>
    private int mv_num_floor_exchange;
    private int mv_num_tule_exchange;
    private int mv_num_bottom_exchange;
    private int mv_num_top_exchange;

    /// <summary>
    /// Most recently created shelf instances, used as scratch while f_Init lays out the bottom and
    /// top strips.
    /// </summary>
    private GameObject gmo_bottom;
    private GameObject gmo_top;

    /// <summary>
    /// Item pool parent found by name in f_Init. Free items sit here with isBusy false, and the
    /// fill routines pick random children until one is not busy.
    /// </summary>
    public GameObject poolContainer;
    /// <summary>
    /// Weight pool parent. A weight is in use while active, and it is deactivated and reparented
    /// here when removed.
    /// </summary>
    private GameObject poolGirya;

    /// <summary>
    /// Last piece placed in each strip. f_ExchangeController compares its world x with a per-strip
    /// threshold to decide when to place the next piece.
    /// </summary>
    private Transform mv_last_transform_top;
    private Transform mv_last_transform_bottom;
    private Transform mv_last_transform_floor;
    private Transform mv_last_transform_tule;

    /// <summary>
    /// All leg renderers. Boots are drawn on every entry, and each gets the same sprite and
    /// position.
    /// </summary>
    public List<GameObject> ml_leg = new List<GameObject>();
    private Vector3 mv_currentClickDown;
    private Vector3 mv_currentClickUp;

    //юр лицо и тп
    public GameObject mv_head;
    public GameObject mv_body;
    public GameObject mv_thing;
    //облако
    public GameObject mv_oblako;

    /// <summary>
    /// Per-suit placement data for worn items, indexed by suit number minus one. For example, suit
    /// 12 reads entry 11, so the list needs an entry for every suit that can be worn.
    /// </summary>
    public List<C_Properties> ml_OnPeppaPositionItem = new List<C_Properties>();

    /// <summary>
    /// Counts every bottom fill and every top fill. Forcing the required suit is only possible once
    /// it exceeds 15, so the first pieces laid out in f_Init always use random picks.
    /// </summary>
    private int count_instance;
    /// <summary>
    /// Speed and game_over values saved when pausing and restored or checked when resuming.
    /// </summary>
    private float _curSpeed;
    private bool _wasGameOver;
    public bool isPaused { get; private set; }
    /// <summary>
    /// Set by the intro coroutine. Update starts f_Play on the next frame and clears it, so play
    /// starts once.
    /// </summary>
    private bool firstClick = false;

    private bool check_podskazka = false;//Чекаем нужна ли подсказка

    /// <summary>
    /// Current level. On C_Enums.Level.first, f_DressPerson refuses to replace a slot that already
    /// holds a required item.
    /// </summary>
    public static C_Enums.Level level;

    /// <summary>
    /// Last instance that ran f_Init; f_HippoGoDown reads mv_MoveGmo through it.
    /// </summary>
    public static C_Scene3Controll Instance = null;

    /// <summary>
    /// Time.time when the current pause started, used on resume to shift mv_start_game_time.
    /// </summary>
    private float time;

    /// <summary>
    /// Cached floor, tule and shelf strips, children 0, 1 and 2 of mv_MoveGmo. They stay null until
    /// f_Play runs, so f_MoveController must not run before it.
    /// </summary>
    private Transform floorMoove;
    private Transform tuleMoove;
    private Transform barsMoove;

    /// <summary>
    /// Tells the link manager that this view is not static.
    /// </summary>
    bool IExternalLinkView.IsStatic { get { return false; } }

    // Start is called before the first frame update
    void Start()
    {
        // Half-lists must exist before f_Init: the first bottom fills read ml_BottomHalf.Count,
        // and the top coroutines index the top half-lists.
        f_GenerateLists (ml_Top1Items, out ml_Top1Half);
        f_GenerateLists (ml_Top2Items, out ml_Top2Half);
        f_GenerateLists (ml_Top3Items, out ml_Top3Half);
        f_GenerateLists (ml_Top4Items, out ml_Top4Half);
        f_GenerateLists (ml_Top5Items, out ml_Top5Half);
        f_GenerateLists (ml_Top5Items, out ml_Top5Half);
        f_GenerateLists (ml_BottomItems, out ml_BottomHalf);
        f_Init ();
        // Records this scene under the LastScene key in PlayerPrefs.
        PlayerPrefs.SetString ("LastScene", "Scene3");
        // Started by name, so the voice intro runs while f_Init's pools are already built.
        StartCoroutine ("f_StartAnimation");
    }

    //увелич. процент нужных айтемов каждые 30
    private void IncreasePercentItemRepeat ()
    {
        // No clamp. Starting from 0.3, seven increments, about 210 seconds, give roughly 1.0,
        // after which nearly every refill past the first 15 uses the required suit.
        mv_frequency_need_items = mv_frequency_need_items + 0.1f;
    }

    //Метод для генерации списков с половинными комплектами
    public void f_GenerateLists (List<Sprite> items, out List<Sprite> half)
    {
        // Shuffles the full list, then removes the first items.Count / 2 entries and keeps the
        // rest. For example, 10 sprites keep 5 and 7 sprites keep 4, so an odd count keeps the
        // larger half.
        half = Utils.Shuffle (items, true);
        half.RemoveRange (0, items.Count / 2);
    }

    //Пауза
    public void f_Pause (bool active)
    {
        // Repeated calls with the same state do nothing, so saved speed and time are not
        // overwritten by a second pause.
        if (active == isPaused)
            return;
        if (active)
        {
            // Pausing freezes all DOTween tweens, sets speed to 0 so f_MoveController stops
            // translating, and forces game_over so Update skips input and the timer. The old speed
            // and game_over value are saved first for the resume.
            time = Time.time;
            isPaused = true;
            DOTween.PauseAll ();

            _curSpeed = speed;
            speed = 0;

            _wasGameOver = game_over;
            game_over = true;

            // Animators are disabled rather than slowed, because Time.timeScale is left untouched
            // by this pause.
            mv_Cassa.GetComponent<Animator> ().enabled = false;
            mv_Peppa.GetComponent<Animator> ().enabled = false;
            mv_Giraff.GetComponent<Animator> ().enabled = false;
            mv_switcher.GetComponent<Animator> ().enabled = false;
            mv_George.transform.GetChild (0).GetComponent<Animator> ().enabled = false;
            // Only the string-started f_RandomEvent is stopped; coroutines started by reference
            // keep running.
            StopCoroutine ("f_RandomEvent");

            f_sound.Stop ();
        }
        else
        {
            // Shifts the round start by the paused duration. For example, pausing at 40 s and
            // resuming at 55 s adds 15 s, so the remaining time is the same as at the pause.
            float diff = Time.time - time;
            mv_start_game_time += diff;

            isPaused = false;
            DOTween.PlayAll ();
            // A speed change made through SpeedUp or SpeedDown while paused is overwritten here by
            // the saved value.
            speed = _curSpeed;
            // game_over is cleared and random events restart only if play was running before the
            // pause and the level is unfinished or checkout is enabled. A pause during the intro
            // therefore leaves game_over true for f_Play to clear.
            if (!_wasGameOver && (!game_over_realy || mv_CheckOut.enabled))
            {
                StartCoroutine ("f_RandomEvent");
                game_over = false;
            }

            mv_Cassa.GetComponent<Animator> ().enabled = true;
            mv_Peppa.GetComponent<Animator> ().enabled = true;
            mv_switcher.GetComponent<Animator> ().enabled = true;
            mv_Giraff.GetComponent<Animator> ().enabled = true;
            mv_George.transform.GetChild (0).GetComponent<Animator> ().enabled = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Order matters: taps are handled first, then pieces are recycled, then strips move, all
        // only within the round time.
        if (!game_over)
        {
            if (Time.time - mv_start_game_time < mv_gametime)
            {
                f_ButtonController ();
                f_ExchangeController ();
                f_MoveController ();
            }
            else if (!game_over_realy)
            {
                // Runs once on time-out, because f_End immediately sets game_over and stops
                // further Update work. A finished level skips this branch, and then none of the
                // three controllers run either.
                speed = 3f;
                mv_Peppa.f_Animation (C_Enums.Action.Jump, false);
                mv_Peppa.f_Animation (C_Enums.Action.Idle, true);
                mv_Peppa.f_Animation (C_Enums.Action.Run, false);

                mv_George.f_Animation (C_Enums.Action.Jump, false);
                mv_George.f_Animation (C_Enums.Action.Idle, true);
                mv_George.f_Animation (C_Enums.Action.Run, false);
                StartCoroutine ("f_End");
            }

            // Hint check, done once past half time. For example, with mv_gametime 300, at 150 s
            // one satisfied slot sets isPodskazka, while two or more do not.
            if (!check_podskazka && Time.time - mv_start_game_time > mv_gametime / 2)
            {
                check_podskazka = true;
                //Показывать подсказку или нет
                int count_number_needs = 0;
                for (int i = 0; i < ml_need_obj.Length; i++)
                {
                    if (ml_need_obj [i])
                    {
                        count_number_needs++;
                    }
                }
                if (count_number_needs < 2)
                {
                    isPodskazka = true;
                }
            }
        }

        // Checked outside the game_over block, because game_over is still true when the intro sets
        // firstClick.
        if (firstClick)
        {
            StartCoroutine ("f_Play");
            firstClick = false;
        }
    }

    //увеличение скорости
    public void SpeedUp ()
    {
        // Steps by 1 up to 10; a value already at 10 or above stays unchanged.
        if (speed < 10)
            speed = speed + 1;
    }

    //уменьшение скорости
    public void SpeedDown ()
    {
        // Steps by 1 down to 1; at 1 or below it stays unchanged.
        if (speed > 1)
            speed = speed - 1;
    }

    //конец уровня. бар с айтемами останавливаеться в кассе.
    public void ChecoutAction ()
    {
        // Stops scrolling and switches both characters to the joy animation. f_EndProperty is
        // invoked after the delay returned by PlaySound for the laugh clip.
        speed = 0;
        mv_Peppa.f_Animation (C_Enums.Action.Jump, false);
        mv_Peppa.f_Animation (C_Enums.Action.Joy, true);
        mv_Peppa.f_Animation (C_Enums.Action.Run, false);

        mv_George.f_Animation (C_Enums.Action.Jump, false);
        mv_George.f_Animation (C_Enums.Action.Joy, true);
        mv_George.f_Animation (C_Enums.Action.Run, false);
        Invoke ("f_EndProperty", AudioController.PlaySound ("kidsShortLaughter"));
    }

    //Контроллер кнопок 
    void f_ButtonController ()
    {
        // Only the press frame of the left button or a touch counts. The 2D raycast with a zero
        // direction returns the collider under the pointer's world point.
        if (Input.GetMouseButtonDown (0))
        {
            RaycastHit2D hit = Physics2D.Raycast (Camera.main.ScreenToWorldPoint (Input.mousePosition),
                                                  Vector2.zero);
            if (!game_over)
            {
                // Weight and item taps are only accepted while no jump runs. The two tag checks
                // are independent, so a collider with neither tag consumes the tap without a jump.
                if (jump_access && hit.collider != null)
                {
                    if (hit.collider.CompareTag ("girya"))
                    {
                        // The weight goes back to its pool at once, and the jump-down animation
                        // locks taps for its 1.4 s.
                        f_HippoGoDown (hit.collider.gameObject);
                        StartCoroutine ("f_PeppaJumpDown");
                    }
                    if (hit.collider.CompareTag ("item"))
                    {
                        // The item is dressed 0.3 s after the tap, partway through the 0.6 s jump.
                        StartCoroutine (f_Dress (hit.collider.gameObject, 0.3f));
                    }
                }
                else if (!EventSystem.current.IsPointerOverGameObject () && jump_access)
                {
                    StartCoroutine ("f_PeppaJump");
                }
            }
        }
    }

    /// <summary>
    /// Starts the jump first, which clears jump_access at once, so further taps during the delay
    /// are ignored.
    /// </summary>
    IEnumerator f_Dress (GameObject gmo, float delayTime)
    {
        StartCoroutine ("f_PeppaJump");
        yield return new WaitForSeconds (delayTime);
        f_DressPerson (gmo);
    }

    //стартовая анимация
    IEnumerator f_StartAnimation ()
    {
        // Plays two voice clips in sequence, waiting for each to end, with the lead character in
        // the talk animation during the second. Then it flags Update to start play.
        yield return AudioController.Play ("dp - It's too late the shop will close soon").Group (StreamGroup.VOICE).Wait ();
        mv_Peppa.f_Animation (C_Enums.Action.Talk, true);
        yield return AudioController.Play ("pp - I can manage for 5 minutes").Group (StreamGroup.VOICE).Wait ();
        mv_Peppa.f_Animation (C_Enums.Action.Idle, true);
        mv_Peppa.f_Animation (C_Enums.Action.Talk, false);
        firstClick = true;
    }

    /// <summary>
    /// Makes the round live: shows the clock, starts running, clears game_over, caches the three
    /// moving strips and starts the clock, random events and the 30 s frequency increase.
    /// </summary>
    IEnumerator f_Play ()
    {
        mv_Clock.gameObject.SetActive (true);
        mv_Peppa.f_Animation (C_Enums.Action.Run, true);
        mv_Peppa.f_Animation (C_Enums.Action.Idle, false);

        game_over = false;

        floorMoove = mv_MoveGmo.transform.GetChild (0).transform;
        tuleMoove = mv_MoveGmo.transform.GetChild (1).transform;
        barsMoove = mv_MoveGmo.transform.GetChild (2).transform;

        StartCoroutine (mv_Clock.f_Rotate ());
        StartCoroutine ("f_RandomEvent");
        InvokeRepeating ("IncreasePercentItemRepeat", 30f, 30f);

        // The round timer starts here, not at scene load, so the intro does not use up play time.
        mv_start_game_time = Time.time;
        mv_Clock._attention = false;


        // The second character starts running 0.05 s after the first, and the speed buttons appear
        // at the same moment.
        yield return new WaitForSeconds (0.05f);
        mv_George.f_Animation (C_Enums.Action.Run, true);
        speedControl.SetActive (true);

    }


    /// <summary>
    /// Pops in each list entry's item sprite one after another, 0.25 s apart. Textures under 100 px
    /// in both width and height are scaled to 1.2, all others to 1. With four entries, the list
    /// stays up about 1 + 3 seconds before SendItemOnPanel.
    /// </summary>
    IEnumerator ShowItemsList ()
    {
        for (int i = 0; i < mv_List.transform.childCount; i++)
        {
            if (mv_List.transform.GetChild (i).GetChild (0).GetComponent<SpriteRenderer> ().sprite.texture.height < 100 && mv_List.transform.GetChild (i).GetChild (0).GetComponent<SpriteRenderer> ().sprite.texture.width < 100)
            {
                mv_List.transform.GetChild (i).GetChild (0).transform.DOScale (Vector3.one * 1.2f, 0.25f);
            }
            else
            {
                mv_List.transform.GetChild (i).GetChild (0).transform.DOScale (Vector3.one, 0.25f);
            }

            yield return new WaitForSeconds (0.25f);
        }

        yield return new WaitForSeconds (3);

        SendItemOnPanel ();
    }

    /// <summary>
    /// Copies each list entry's item sprite into the equipContainer child at the same index, so
    /// equipContainer needs at least as many children as mv_List. It then hides the list and
    /// unregisters the view.
    /// </summary>
    void SendItemOnPanel ()
    {
        //Активируем полосу с собранными айтемами, прячем туда все объекты
        equipContainer.gameObject.SetActive (true);
        for (int i = 0; i < mv_List.transform.childCount; i++)
        {
            RectTransform tempRT =
                (RectTransform) equipContainer.GetChild (i);
            tempRT.GetComponent<Image> ().sprite = mv_List.transform.GetChild (i).GetChild (0).GetComponent<SpriteRenderer> ().sprite;
            tempRT.transform.DOPunchScale (new Vector3 (1.5f, 1.5f, 0), 1, 2);
        }

        mv_List.SetActive (false);
        ExternalLinksManager.DeleteLink (this);
    }

    /// <summary>
    /// Time-out path: game_over blocks Update from starting this again. It waits for the closing
    /// voice line, marks a loss, stops the frequency increase and resets it before switching scene.
    /// </summary>
    IEnumerator f_End ()
    {
        game_over = true;
        yield return AudioController.Play ("dp - This shop is closing now").Group (StreamGroup.VOICE).Wait ();

        _win = false;
        CancelInvoke ("IncreasePercentItemRepeat");
        mv_frequency_need_items = 0.3f;
        SceneLoader.SwitchToScene (Scenes.ride_from_shop);
    }

    //проверка при каждом переносе айтема
    public void f_Finish ()
    {
        // Called after every dress and every finished jump. Nothing happens after the first
        // success, because game_over_realy then stays true.
        if (!game_over_realy)
        {
            int count_need_obj = 0;
            foreach (bool bl in ml_need_obj)
            {
                if (bl)
                {
                    count_need_obj++;
                }
            }
            //Нужный набор на смотрящем и добавленный в айтемы
            if (count_need_obj == 4)
            {
                // stop_event stays set, so a later resume from pause does not schedule switcher
                // events again.
                stop_event = true;
                StopCoroutine ("f_RandomEvent");
                StopCoroutine ("f_End");
                f_sound.Stop ();
                CancelInvoke ("IncreasePercentItemRepeat");
                mv_CheckOut.enabled = true;
                //подписка на отображение листа с результатами уровня, если отключили (по отжатию кнопки посмотреть требования )или первый раз то открываем
                ExternalLinksManager.AddLink (this);
                game_over_realy = true;
                mv_Clock._stop = true;
                mv_Clock.gameObject.SetActive (false);
            }
        }
    }

    /// <summary>
    /// Invoked after the checkout laugh. StopAllCoroutines cuts any running event on this
    /// behaviour, including a darkness event, so mv_Dark is hidden afterwards. It then counts a win
    /// in PlayerPrefs, with GetInt giving 0 for a missing key, and starts f_ShowTask.
    /// </summary>
    public void f_EndProperty ()
    {
        mv_oblako.SetActive (false);
        AudioController.PlaySound ("kidsShortLaughter");

        mv_Peppa.f_Animation (C_Enums.Action.Idle, true);
        mv_Peppa.f_Animation (C_Enums.Action.Joy, false);

        mv_George.f_Animation (C_Enums.Action.Idle, true);
        mv_George.f_Animation (C_Enums.Action.Joy, false);
        StopAllCoroutines ();
        mv_Dark.SetActive (false);
        game_over = true;

        _win = true;
        PlayerPrefs.SetInt ("Win", PlayerPrefs.GetInt ("Win") + 1);
        speedControl.SetActive (false);
        StartCoroutine ("f_ShowTask");
    }

    /// <summary>
    /// Brings the requirement list back over the till: it makes each entry's item visible and moves
    /// the list to x -0.6 while keeping y and z.
    /// </summary>
    IEnumerator f_ShowTask ()
    {
        //Активируем полосу с собранными айтемами, прячем туда все объекты
        for (int i = 0; i < mv_List.transform.childCount; i++)
        {
            mv_List.transform.GetChild (i).GetChild (0).gameObject.SetActive (true);
        }

        //Отображение Полосы внизу полноэкранника.
        mv_List.transform.localPosition =
            new Vector3 (-0.6f, mv_List.transform.localPosition.y, mv_List.transform.localPosition.z);
        mv_List.SetActive (true);
        ExternalLinksManager.AddLink (this);
        // Then fades each entry in. With alpha starting at 0, 13 steps of 0.08 reach 1.04, about
        // 0.13 s plus frame time per entry, with 0.2 s between entries. Pause holds the fade
        // before calling f_SendItem.
        yield return new WaitForSeconds (0.5f);

        for (int i = 0; i < mv_List.transform.childCount; i++)
        {
            while (mv_List.transform.GetChild (i).GetComponent<SpriteRenderer> ().color.a < 1)
            {
                mv_List.transform.GetChild (i).GetComponent<SpriteRenderer> ().color += new Color (0, 0, 0, 0.08f);
                while (isPaused)
                    yield return new WaitForEndOfFrame ();
                yield return new WaitForSeconds (0.01f);
            }

            yield return new WaitForSeconds (0.2f);
        }

        f_SendItem ();
    }

    /// <summary>
    /// Removes the worn clothes from the character and shows the body's parent sprite again. It
    /// resets the till text to 0 and raises its sorting order so the count draws above the items.
    /// </summary>
    void f_SendItem ()
    {
        mv_head.GetComponent<SpriteRenderer> ().enabled = false;
        mv_body.GetComponent<SpriteRenderer> ().enabled = false;
        mv_body.transform.parent.GetComponent<SpriteRenderer> ().enabled = true;
        mv_thing.GetComponent<SpriteRenderer> ().enabled = false;
        for (int i = 0; i < ml_leg.Count; i++)
        {
            ml_leg [i].GetComponent<SpriteRenderer> ().enabled = false;
        }
        int sum = 0;
        mv_CheckOut.text.text = sum.ToString ();

        mv_CheckOut.text.gameObject.GetComponent<MeshRenderer> ().sortingLayerName = "Default";
        mv_CheckOut.text.gameObject.GetComponent<MeshRenderer> ().sortingOrder = 15;

        // One DOTween sequence moves the list items onto the till in turn. The running total in
        // sum and the counter countMove are shared by all callbacks through closure capture.
        Sequence mySeq = DOTween.Sequence ();
        int countMove = 0;
        float distanceMove = 0;
        equipContainer.gameObject.SetActive (false);
        // List sprites move to the UI sorting layer so they draw above the scene while travelling
        // to the till.
        mv_List.GetComponent<SpriteRenderer> ().sortingLayerName = "UI";
        for (int i = 0; i < mv_List.transform.childCount; i++)
        {
            mv_List.transform.GetChild (i).GetComponent<SpriteRenderer> ().sortingLayerName = "UI";
            for (int j = 0; j < mv_List.transform.GetChild (i).childCount; j++)
            {
                mv_List.transform.GetChild (i).GetChild (j).GetComponent<SpriteRenderer> ().sortingLayerName = "UI";
            }
        }

        // A looping beep runs alongside the item moves, with the interval and loop count set on
        // the AudioController call.
        PlayingSound cardsound = AudioController.Play ("CheckoutBeep").Intervals (0, 1).Loops (8).Volume (0.3f).Start ();
        for (int i = 0; i < mv_List.transform.childCount; i++)
        {
            // Each iteration declares its own item and index, so every callback uses the entry of
            // its own step; index copies i because the for variable is shared across iterations.
            Transform item = mv_List.transform.GetChild (i).transform.GetChild (0);
            int index = i;
            item.parent = mv_CheckOut.transform.GetChild (1);
            // Sprites whose bounds centre lies below -0.5 in local units are placed 0.5 higher, at
            // (1, 0.5), so they line up with the others at (1, 0).
            if (item.gameObject.GetComponent<SpriteRenderer> ().sprite.bounds.center.y < -0.5f)
            {
                mySeq.Append (item.DOLocalMove (new Vector3 (1, 0.5f, 0), 0.5f)
                               .SetDelay (distanceMove)
                               .OnPlay (() =>
                               {
                                   // countMove counts finished moves, so when the fourth move
                                   // starts after three have completed, the list is hidden and the
                                   // view unregistered.
                                   if (countMove == 3)
                                   {
                                mv_List.SetActive (false);
                                ExternalLinksManager.DeleteLink (this);
                            }
                               })
                               .OnComplete (() =>
                               {
                                // Each arriving item adds Random.Range(3, 8), that is 3 to 7, to
                                // the total. Four items therefore total between 12 and 28.
                                countMove++;

                                sum += Random.Range (3, 8);
                                mv_CheckOut.text.text = sum.ToString ();

                                // The item slides linearly to local x 5.55 over 1.7 s, then is
                                // reparented under checkout child 0/2 and eased to its origin.
                                item.DOLocalMove (new Vector3 (5.55f, item.transform.localPosition.y, item.transform.localPosition.z), 1.7f).SetEase (Ease.Linear)
                                   .OnComplete (() =>
                                    {
                                       item.parent = mv_CheckOut.transform.GetChild (0).GetChild (2);
                                       item.DOLocalMove (Vector3.zero, 1f)
                                       .OnComplete (() =>
                                        {
                                           // After this item lands, the next list entry's item is
                                           // moved under checkout child 1.
                                           item = mv_List.transform.GetChild (index + 1).transform.GetChild (0);
                                           item.parent = mv_CheckOut.transform.GetChild (1);
                                       });
                                   });
                            }));
            }
            else
            {
                // Same path as above for items at the normal height, without the follow-up
                // reparenting.
                mySeq.Append (item.DOLocalMove (Vector3.zero + new Vector3 (1, 0, 0), 0.5f)
                               .SetDelay (distanceMove)
                               .OnPlay (() =>
                               {
                                   if (countMove == 3)
                                   {
                                mv_List.SetActive (false);
                                ExternalLinksManager.DeleteLink (this);
                            }
                               })
                               .OnComplete (() =>
                               {
                                countMove++;

                                sum += Random.Range (3, 8);
                                mv_CheckOut.text.text = sum.ToString ();

                                item.DOLocalMove (new Vector3 (5.55f, item.transform.localPosition.y, item.transform.localPosition.z), 1.7f).SetEase (Ease.Linear)
                                   .OnComplete (() =>
                                    {
                                       item.parent = mv_CheckOut.transform.GetChild (0).GetChild (2);
                                       item.DOLocalMove (Vector3.zero, 1f);
                                   });
                            }));
            }
            // Only the first move starts without delay; every later append waits 1.5 s before
            // starting.
            distanceMove = 1.5f;
        }

        // Three seconds after the last item, checkout child 0/3 rises to y 2.3. Its sorting order
        // then changes to 8 before it drops back to 1.67, so it comes down in front of the items.
        mySeq.Append (mv_CheckOut.transform.GetChild (0).GetChild (3).DOLocalMoveY (2.3f, 0.5f)
           .SetDelay (3)
           .OnComplete (() =>
            {
               mv_CheckOut.transform.GetChild (0).GetChild (3).GetComponent<SpriteRenderer> ().sortingOrder = 8;
               mv_CheckOut.transform.GetChild (0).GetChild (3).DOLocalMoveY (1.67f, 0.5f);
           }));

        // When the whole sequence ends, the total is handed to the cashbox scene through a static
        // field, and the scene switches one second later.
        mySeq.OnComplete (() =>
        {
            C_CashBoxControll._money = sum;
            Invoke ("f_NextLevel", 1);
        });
    }

    void f_NextLevel ()
    {
        // Sets speed to 0 before loading the cashbox scene.
        speed = 0;
        SceneLoader.SwitchToScene (Scenes.cashbox);
    }

    //метод запуска карусели
    void f_Init ()
    {
        // Runs from Start after the half-lists are built. PoolItems and PoolGirya must exist in
        // the scene, because every fill reparents into them.
        Instance = this;
        poolContainer = GameObject.Find ("PoolItems");
        poolGirya = GameObject.Find ("PoolGirya");

        // Picks a random bottom sprite and parses the text before the first underscore as the
        // required suit. For example, a name 12_2 gives 12.
        mv_need_suit = int.Parse (f_Parse (ml_BottomItems [Random.Range (0, ml_BottomItems.Count)].name) [0]);
        // The body's parent sprite stays visible only when the required suit is 1, the same rule
        // f_DressPerson applies when a body item is worn.
        if (mv_need_suit != 1)
            mv_body.transform.parent.GetComponent<SpriteRenderer> ().enabled = false;

        //generate View clothes for Patten on 
        mv_List.GetComponent<C_PatternClose> ().f_DressPattern (mv_need_suit);

        // The requirement list is shown and the view registered while the pools are being built
        // below.
        StartCoroutine ("ShowItemsList");
        ExternalLinksManager.AddLink(this);

        #region Инициализация Пула и экземпляров

        //Пул GameObjects с Items
        for (int i = 0; i < mv_count_items; i++)
        {
            // Item pool: the fills search random children for one with isBusy false, so
            // mv_count_items must exceed the number of slots filled at once or that search does
            // not end.
            GameObject gmo = Instantiate (mv_TemplateObj);
            gmo.transform.parent = poolContainer.transform;
        }

        //Пул GameObjects с Giryas
        for (int i = 0; i < mv_count_giryas; i++)
        {
            // Weight pool: the top fills pick a random inactive child, so at least one must be
            // inactive whenever a weight is placed.
            GameObject gmo = Instantiate (mv_Girya);
            gmo.transform.parent = poolGirya.transform;
        }

        for (int i = 0; i < mv_count_floor; i++)
        {
            // Lays floor pieces left to right from -13. Each next x adds 72% of the piece width,
            // so neighbours overlap by 28%. For example, a width of 4 gives a step of 2.88.
            GameObject gmo = Instantiate (mv_Floor);

            gmo.transform.parent = mv_Floor_Container.transform;
            gmo.transform.localPosition = new Vector3 (mv_floor_start_x, mv_Floor.transform.position.y, gmo.transform.position.z);
            mv_floor_start_x = mv_floor_start_x + gmo.transform.GetComponent<SpriteRenderer> ().bounds.size.x - gmo.transform.GetComponent<SpriteRenderer> ().bounds.size.x * 0.28f;
            ml_PoolFloor.Add (gmo);
            can_exchange_floor = false;
            mv_last_transform_floor = gmo.transform;
        }
        // Left true, so the first f_ExchangeController call already moves pool entry 0 to the
        // right end of the strip.
        can_exchange_floor = true;

        for (int i = 0; i < mv_count_tule; i++)
        {
            // Tule pieces use the same layout with a 7% overlap. For example, a width of 4 gives a
            // step of 3.72.
            GameObject gmo = Instantiate (mv_Tule);
            gmo.transform.parent = mv_Tule_Container.transform;

            gmo.transform.localPosition = new Vector3 (mv_tule_start_x, mv_Tule.transform.position.y, gmo.transform.position.z);
            mv_tule_start_x = mv_tule_start_x + gmo.transform.GetComponent<SpriteRenderer> ().bounds.size.x - gmo.transform.GetComponent<SpriteRenderer> ().bounds.size.x * 0.07f;
            ml_PoolTule.Add (gmo);
            can_exchange_tule = false;
            mv_last_transform_tule = gmo.transform;
        }
        // Also left true, so recycling starts on the first frame of play.
        can_exchange_tule = true;

        //Создание и заполнения нижней полки. По количеству интересующих нас вариантов
        for (int i = 0; i < mv_count_bottom; i++)
        {
            // Each round clones every bottom prefab in order, spaces them by 93% of their first
            // child's width and fills their slots right away.
            for (int j = 0; j < ml_BottomBars.Count; j++)
            {
                gmo_bottom = Instantiate (ml_BottomBars [j]);

                gmo_bottom.transform.parent = mv_BottomBar.transform;
                gmo_bottom.transform.localPosition = new Vector3 (mv_bottom_start_x, ml_BottomBars [j].transform.position.y, gmo_bottom.transform.position.z);
                mv_bottom_start_x = mv_bottom_start_x + gmo_bottom.transform.GetChild (0).GetComponent<SpriteRenderer> ().bounds.size.x - gmo_bottom.transform.GetChild (0).GetComponent<SpriteRenderer> ().bounds.size.x * 0.07f;
                ml_PoolBottomBar.Add (gmo_bottom);
                f_FillBottomItem (gmo_bottom);
                can_exchange_bottom = false;
                mv_last_transform_bottom = gmo_bottom.transform;
            }
        }

        can_exchange_bottom = true;

        //Создание и заполнения верхней полки. По особенным комплектам.
        int firstBar = Random.Range (0, ml_TopBars.Count);

        gmo_top = Instantiate (ml_TopBars [firstBar]);

        gmo_top.transform.parent = mv_TopBar.transform;
        gmo_top.transform.localPosition = new Vector3 (mv_top_start_x, ml_TopBars [firstBar].transform.position.y, gmo_top.transform.position.z);
        ml_PoolTopBar.Add (gmo_top);

        //Запуск метода (ожидание) заполнения вехней полки согл. ситуации
        StartCoroutine (f_FillTopItem (gmo_top));

        mv_last_transform_top = gmo_top.transform;
        can_exchange_top = false;

        for (int j = 0; j < mv_count_top; j++)
        {
            //по типам полок
            for (int i = 0; i < ml_TopBars.Count; i++)
            {
                int count;
                // Copies per prefab index and round. For example, with three prefabs and
                // mv_count_top 2, f_Init creates 1 + 2 × (7 + 14 + 4) = 51 top shelves.
                switch (i)
                {
                    case 0:
                        count = 7;
                    break;
                    case 1:
                        count = 14;
                    break;
                    default:
                        count = 4;
                    break;
                }

                for (int k = 0; k < count; k++)
                {
                    gmo_top = Instantiate (ml_TopBars [i]);

                    gmo_top.transform.parent = mv_TopBar.transform;
                    // Shelves touch edge to edge: the centre step is the new shelf's half-width
                    // plus the previous one's. For example, half-widths 2 and 3 give a step of 5.
                    mv_top_start_x = mv_top_start_x + gmo_top.transform.GetChild (0).GetComponent<SpriteRenderer> ().bounds.extents.x +

                                     mv_last_transform_top.transform.GetChild (0).GetComponent<SpriteRenderer> ().bounds.extents.x;

                    gmo_top.transform.localPosition = new Vector3 (mv_top_start_x, ml_TopBars [i].transform.position.y, gmo_top.transform.position.z);
                    ml_PoolTopBar.Add (gmo_top);

                    //Запуск метода (ожидание) заполнения вехней полки согл. ситуации
                    StartCoroutine (f_FillTopItem (gmo_top));

                    mv_last_transform_top = gmo_top.transform;
                    can_exchange_top = false;
                }
            }
        }
        can_exchange_top = true;
        #endregion
    }

    public void f_MoveController ()
    {
        // The distance is frame-rate independent. For example, at speed 5 and 60 fps each strip
        // moves about 0.083 units left per frame; speed 0 stops all three.
        Vector3 moveBy =  Vector3.left * ( speed *  Time.deltaTime );

        floorMoove.Translate(moveBy);
        tuleMoove.Translate(moveBy);
        barsMoove.Translate(moveBy);

        // The switcher only moves after f_RandomEvent has set _move.
        if (mv_switcher._move)
        {
            mv_switcher.f_Move();
        }
    }

    //Контроллер перемещения объектов в пуле между оп.. и переиспользование 
    public void f_ExchangeController ()
    {
        // i stays 0, so every recycled bottom and top piece takes its y from the first prefab of
        // its list.
        int i = 0;
        //Проверка доступности экземпляров из пула для использывания (bool)  
        #region CanExchange - move from the right side
        ////////BOTTOM
        if (can_exchange_bottom)
        {
            // Moves the pool entry at the index to the right end and appends the same object to
            // the list again. The list thus grows by one per recycle and the index wraps against
            // the new length, and the slots are refilled.
            GameObject gmo = ml_PoolBottomBar [mv_num_bottom_exchange];
            gmo.transform.localPosition = new Vector3 (mv_bottom_start_x, ml_BottomBars [i].transform.position.y, gmo.transform.position.z);
            float scale_bottom_x = gmo.transform.GetChild (0).GetComponent<SpriteRenderer> ().bounds.size.x;
            mv_bottom_start_x = mv_bottom_start_x + scale_bottom_x - scale_bottom_x * 0.07f;
            ml_PoolBottomBar.Add (gmo);
            f_FillBottomItem (gmo);
            mv_num_bottom_exchange = mv_num_bottom_exchange + 1;
            mv_last_transform_bottom = gmo.transform;
            can_exchange_bottom = false;

            if (mv_num_bottom_exchange > ml_PoolBottomBar.Count - 1)
            {
                mv_num_bottom_exchange = 0;
            }
        }
        //////TOP

        if (can_exchange_top)
        {
            // A shelf whose category slot is already satisfied, as reported by isEmptyBar, is
            // skipped. The flag stays true so the next frame tries the next pool entry.
            GameObject gmo = ml_PoolTopBar [mv_num_top_exchange];
            bool is_not_empty = false;

            switch (gmo.GetComponent<C_TopBarItem> ().bar)
            {
                #region topCases

                case C_Enums.topItems.bar1:
                is_not_empty = isEmptyBar (ml_Top1Half);
                break;
                case C_Enums.topItems.bar2:
                is_not_empty = isEmptyBar (ml_Top2Half);
                break;
                case C_Enums.topItems.bar3:
                is_not_empty = isEmptyBar (ml_Top3Half);
                break;
                case C_Enums.topItems.bar4:
                is_not_empty = isEmptyBar (ml_Top4Half);
                break;
                case C_Enums.topItems.bar5:
                is_not_empty = isEmptyBar (ml_Top5Half);
                break;
                    #endregion
            }

            if (is_not_empty)
            {
                mv_num_top_exchange = mv_num_top_exchange + 1;
                if (mv_num_top_exchange > ml_PoolTopBar.Count - 1)
                {
                    mv_num_top_exchange = 0;
                }
            }
            else
            {
                gmo.transform.parent = mv_TopBar.transform;
                // Uses sprite.bounds for the half-widths, the local sprite size without the
                // transform's scale, unlike f_Init.
                mv_top_start_x = mv_top_start_x + gmo.transform.GetChild (0).GetComponent<SpriteRenderer> ().sprite.bounds.extents.x +

                                 mv_last_transform_top.transform.GetChild (0).GetComponent<SpriteRenderer> ().sprite.bounds.extents.x;

                gmo.transform.localPosition = new Vector3 (mv_top_start_x, ml_TopBars [i].transform.position.y, gmo.transform.position.z);

                // As with the bottom pool, the recycled shelf is appended again, and its slots are
                // refilled over the next frames.
                ml_PoolTopBar.Add (gmo);
                //Запуск метода (ожидание) заполнения вехней полки согл. ситуации
                StartCoroutine (f_FillTopItem (gmo));
                mv_num_top_exchange = mv_num_top_exchange + 1;
                mv_last_transform_top = gmo.transform;
                can_exchange_top = false;
                if (mv_num_top_exchange > ml_PoolTopBar.Count - 1)
                {
                    mv_num_top_exchange = 0;
                }
            }
        }

        //Floor
        if (can_exchange_floor)
        {
            // Floor and tule recycle through a fixed-size ring: the leftmost piece in index order
            // jumps to the right end and the index wraps at the last element.
            GameObject gmo = ml_PoolFloor [mv_num_floor_exchange];

            gmo.transform.localPosition = new Vector3 (mv_floor_start_x, mv_Floor.transform.position.y, gmo.transform.position.z);
            mv_floor_start_x = mv_floor_start_x + gmo.transform.GetComponent<SpriteRenderer> ().bounds.size.x - gmo.transform.GetComponent<SpriteRenderer> ().bounds.size.x * 0.28f;
            can_exchange_floor = false;
            mv_num_floor_exchange = mv_num_floor_exchange + 1;
            mv_last_transform_floor = gmo.transform;

            if (mv_num_floor_exchange > ml_PoolFloor.Count - 1)
            {
                mv_num_floor_exchange = 0;
            }
        }

        //Tule
        if (can_exchange_tule)
        {
            GameObject gmo = ml_PoolTule [mv_num_tule_exchange];

            gmo.transform.localPosition = new Vector3 (mv_tule_start_x, mv_Tule.transform.position.y, gmo.transform.position.z);
            mv_tule_start_x = mv_tule_start_x + gmo.transform.GetComponent<SpriteRenderer> ().bounds.size.x - gmo.transform.GetComponent<SpriteRenderer> ().bounds.size.x * 0.07f;
            can_exchange_tule = false;
            mv_num_tule_exchange = mv_num_tule_exchange + 1;
            mv_last_transform_tule = gmo.transform;

            if (mv_num_tule_exchange > ml_PoolTule.Count - 1)
            {
                mv_num_tule_exchange = 0;
            }
        }

        //Проверка движения объекта. Чтобы определить, когда его запустить повторно
        if (mv_last_transform_top != null)
        {
            // Thresholds in world x: top below 15, bottom below 16, floor below 7, tule below 6.
            // For example, a last floor piece at x 6.9 gives 6.9 - 6 = 0.9 < 1, so a new floor
            // piece is placed on the next frame.
            if (mv_last_transform_top.position.x - 14f < 1f)
            {
                can_exchange_top = true;
            }
        }
        if (mv_last_transform_bottom != null)
        {
            if (mv_last_transform_bottom.position.x - 15f < 1f)
            {
                can_exchange_bottom = true;
            }
        }
        if (mv_last_transform_floor != null)
        {
            if (mv_last_transform_floor.position.x - 6f < 1f)
            {
                can_exchange_floor = true;
            }
        }
        if (mv_last_transform_tule != null)
        {
            if (mv_last_transform_tule.position.x - 5f < 1f)
            {
                can_exchange_tule = true;
            }
        }

        #endregion
    }

    //Проверка возможности добавления конкретной верхней полки.
    bool isEmptyBar (List<Sprite> ml_Top)
    {
        // Draws one random name from the given half-list and reads field 2 as the body part. It
        // returns that slot's flag, so true means the part is already collected; for example, part
        // 2 reads ml_need_obj[1].
        string str = ml_Top [Random.Range (0, ml_Top.Count)].name;
        string[] split = f_Parse (str);
        int num_bar = int.Parse (split [2]);
        return ml_need_obj [num_bar - 1];
    }

    //Метод заполнения верхней полки
    void f_FillItemTop (GameObject gmo, string str)
    {
        // Field 2 sets the body part and position type, field 0 sets the suit number. need is only
        // raised here; the callers clear it when an item goes back to the pool.
        string[] split = f_Parse (str);
        f_SetBodyPart (gmo, split [2]);
        gmo.GetComponent<C_StoreItem> ().mv_number_suit = int.Parse (split [0]);
        if (int.Parse (split [0]) == mv_need_suit)
        {
            gmo.GetComponent<C_StoreItem> ().need = true;
        }
        // For hand items (part 4), some required suits also accept one other suit number: 42 with
        // 31, 43 with 27, 45 with 5, 46 with 6.
        if (split [2] == "4")
        {
            switch (mv_need_suit)
            {
                case 42:
                if (int.Parse (split [0]) == 31)
                {
                    gmo.GetComponent<C_StoreItem> ().need = true;
                }
                break;
                case 43:
                if (int.Parse (split [0]) == 27)
                {
                    gmo.GetComponent<C_StoreItem> ().need = true;
                }
                break;
                case 45:
                if (int.Parse (split [0]) == 5)
                {
                    gmo.GetComponent<C_StoreItem> ().need = true;
                }
                break;
                case 46:
                if (int.Parse (split [0]) == 6)
                {
                    gmo.GetComponent<C_StoreItem> ().need = true;
                }
                break;
            }
        }
    }

    void f_SetBodyPart (GameObject gmo, string part)
    {
        // Maps part numbers 1 to 4 to head, body, boots and hand. Only boots are marked as a
        // bottom position, and any other number leaves the item's fields unchanged.
        switch (int.Parse (part))
        {
            case 1:
            gmo.GetComponent<C_StoreItem> ().typePos = C_Enums.typePos.top;
            gmo.GetComponent<C_StoreItem> ().body_part = C_Enums.typeItems.headdress;
            break;
            case 2:
            gmo.GetComponent<C_StoreItem> ().typePos = C_Enums.typePos.top;
            gmo.GetComponent<C_StoreItem> ().body_part = C_Enums.typeItems.body;
            break;
            case 3:
            gmo.GetComponent<C_StoreItem> ().typePos = C_Enums.typePos.bottom;
            gmo.GetComponent<C_StoreItem> ().body_part = C_Enums.typeItems.boots;
            break;
            case 4:
            gmo.GetComponent<C_StoreItem> ().typePos = C_Enums.typePos.top;
            gmo.GetComponent<C_StoreItem> ().body_part = C_Enums.typeItems.hand;
            break;
        }
    }

    //Метод parse для разделения спрайтов по комплектам
    public string[] f_Parse (string name)
    {
        // Splits on every underscore. For example, a name a_b_c gives three fields, and callers
        // read index 0 and index 2, so names need at least three fields for top items.
        return name.Split ('_');
    }

    //Заполнение нижней полки
    void f_FillBottomItem (GameObject gmo)
    {
        // Each bottom shelf holds a single suit in every slot. After 15 fills, a roll below
        // mv_frequency_need_items forces the required suit; otherwise it is a random number from 1
        // to the half-list count, for example 1 to 20 for 20 entries.
        count_instance ++;

        int suit = Random.Range (1, 41);
        float frec = Random.Range (0f, 1f);

        if (count_instance > 15 && frec < mv_frequency_need_items)
        {
            suit = mv_need_suit;
        }
        else
        {
            suit = Random.Range (1, ml_BottomHalf.Count + 1);
        }

        // Slots are the children of the shelf's child 0/0; each may already hold an item from the
        // previous pass.
        Transform temp_transform = gmo.transform.GetChild (0).GetChild (0);
        /*Количество столбцов*/
        int count = temp_transform.childCount;
        for (int j = 0; j < count; j++)
        {
            // Returns the old item to the pool: clears busy and need, stops its child animator,
            // tints the child black at half alpha, removes its collider, drops both sorting orders
            // to -15 and reparents it.
            if (temp_transform.GetChild (j).transform.childCount > 0)
            {
                Transform tr = temp_transform.GetChild (j).GetChild (0);
                tr.GetComponent<C_StoreItem> ().isBusy = false;
                tr.GetComponent<C_StoreItem> ().need = false;
                tr.GetChild (0).GetComponent<Animator> ().enabled = false;
                tr.GetChild (0).GetComponent<SpriteRenderer> ().color = new Vector4 (0, 0, 0, 0.5f);
                Destroy (tr.GetComponent<BoxCollider2D> ());
                tr.GetComponent<SpriteRenderer> ().sortingOrder = -15;
                tr.GetChild (0).GetComponent<SpriteRenderer> ().sortingOrder = -15;
                tr.parent = poolContainer.transform;
            }

            // Random retries until a free item is found; released items become candidates again in
            // the same loop.
            int rand = Random.Range (0, poolContainer.transform.childCount);
            while (poolContainer.transform.GetChild (rand).GetComponent<C_StoreItem> ().isBusy)
            {
                rand = Random.Range (0, poolContainer.transform.childCount);
            }
            C_StoreItem item =
                poolContainer.transform.GetChild (rand).GetComponent<C_StoreItem> ();
            item.isBusy = true;
            item.transform.localScale = Vector3.one;


            // The same sprite goes on the item and its first child. Bottom items are always boots,
            // so f_DressPerson puts them on the legs.
            Sprite spriteItem = f_FindSprite (suit + "_2");
            item.GetComponent<SpriteRenderer> ().sprite =  spriteItem ;
            item.transform.GetChild (0).GetComponent<SpriteRenderer> ().sprite = spriteItem;

            item.typePos = C_Enums.typePos.bottom;
            item.body_part = C_Enums.typeItems.boots;

            item.GetComponent<SpriteRenderer> ().sortingOrder = 6;
            item.transform.GetChild (0).GetComponent<SpriteRenderer> ().sortingOrder = 6;
            // The new collider is sized to the sprite and then enlarged by half, so taps slightly
            // outside the sprite still hit.
            BoxCollider2D box = item.gameObject.AddComponent<BoxCollider2D> ();
            box.size = box.size * 1.5f;
            item.mv_number_suit = suit;
            if (suit == mv_need_suit)
            {
                item.need = true;
            }

            ml_InstanceObject.Add (item.gameObject);

            // The item is positioned at the slot, then reparented so it scrolls with the shelf.
            item.transform.position = temp_transform.GetChild (j).position;
            item.transform.parent = temp_transform.GetChild (j);
            item.GetComponent<SpriteRenderer> ().enabled = true;
            item.transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = true;
        }
    }

    /// <summary>
    /// Fills one top shelf according to its category, yielding a frame per row so that large
    /// shelves spread the work over several frames. isAll comes from a separately drawn half-list
    /// name, and when that part's slot is already satisfied, the new items are hidden with their
    /// colliders disabled.
    /// </summary>
    IEnumerator f_FillTopItem (GameObject gmo)
    {
        bool isAll = false;
        count_instance++;

        switch (gmo.GetComponent<C_TopBarItem> ().bar)
        {
            #region topCases

            case C_Enums.topItems.bar1:
            // Category 1: a new sprite is chosen per row.
            int rows1 = gmo.transform.GetChild (0).childCount;
            int columns1 = gmo.transform.GetChild (0).transform.GetChild (0).childCount;
            for (int i = 0; i < rows1; i++)
            {
                yield return null;
                string str = ml_Top1Half [Random.Range (0, ml_Top1Half.Count)].name;
                string[] split = f_Parse (str);
                int part = int.Parse (split [2]);
                isAll = ml_need_obj [part - 1];
                float frec = Random.Range (0f, 1f);
                if (count_instance > 15 && frec < mv_frequency_need_items)
                {
                    // When forced, the last sprite in the full list whose suit field matches is
                    // used.
                    for (int h = 0; h < ml_Top1Items.Count; h++)
                    {
                        if (int.Parse (f_Parse (ml_Top1Items [h].name) [0]) == mv_need_suit)
                        {
                            str = ml_Top1Items [h].name;
                        }
                    }
                }
                else
                {
                    str = ml_Top1Half [Random.Range (0, ml_Top1Half.Count)].name;
                }

                for (int j = 0; j < columns1; j++)
                {
                    Transform temp_transform = gmo.transform.GetChild (0).GetChild (i).GetChild (j);
                    if (temp_transform.childCount > 0)
                    {
                        temp_transform = temp_transform.GetChild (0);
                        // A weight left in the slot is deactivated and returned to its pool; an
                        // item is released as in f_FillBottomItem.
                        if (temp_transform.CompareTag ("girya"))
                        {
                            temp_transform.gameObject.SetActive (false);
                            temp_transform.parent = poolGirya.transform;
                        }
                        else
                        {
                            C_StoreItem tempStore = temp_transform.GetComponent<C_StoreItem> ();
                            tempStore.isBusy = false;
                            tempStore.need = false;
                            temp_transform.GetChild (0).GetComponent<Animator> ().enabled = false;
                            temp_transform.GetChild (0).GetComponent<SpriteRenderer> ().color = new Vector4 (0, 0, 0, 0.5f);
                            Destroy (temp_transform.GetComponent<BoxCollider2D> ());
                            temp_transform.GetComponent<SpriteRenderer> ().sortingOrder = -15;
                            temp_transform.GetChild (0).GetComponent<SpriteRenderer> ().sortingOrder = -15;
                            temp_transform.parent = poolContainer.transform;
                        }
                    }

                    // Each slot has a 1 in 50 chance to hold a weight instead of an item.
                    int massive = Random.Range (0, 50);
                    if (massive == 33)
                    {
                        int rand = Random.Range (0, poolGirya.transform.childCount);
                        // Retries until an inactive weight is found, then activates it at the
                        // slot.
                        while (poolGirya.transform.GetChild (rand).gameObject.activeSelf)
                        {
                            rand = Random.Range (0, poolGirya.transform.childCount);
                        }
                        GameObject itemOne = poolGirya.transform.GetChild (rand).gameObject;
                        poolGirya.transform.GetChild (rand).gameObject.SetActive (true);
                        temp_transform = gmo.transform.GetChild (0).GetChild (i).GetChild (j);
                        itemOne.transform.position = temp_transform.position;
                        itemOne.transform.parent = temp_transform;
                    }
                    else
                    {
                        int rand = Random.Range (0, poolContainer.transform.childCount);
                        while (poolContainer.transform.GetChild (rand).GetComponent<C_StoreItem> ().isBusy)
                        {
                            rand = Random.Range (0, poolContainer.transform.childCount);
                        }
                        GameObject itemOne = poolContainer.transform.GetChild (rand).gameObject;
                        poolContainer.transform.GetChild (rand).GetComponent<C_StoreItem> ().isBusy = true;

                        Sprite s = f_FindSprite (str);
                        itemOne.GetComponent<SpriteRenderer> ().sprite = s ;
                        itemOne.transform.GetChild (0).GetComponent<SpriteRenderer> ().sprite = s;
                        BoxCollider2D cbox = itemOne.AddComponent<BoxCollider2D> ();
                        cbox.size = cbox.size * 1.3f;
                        f_FillItemTop (itemOne, str);

                        // Category 1 items are shown at half scale, with the collider enlarged by
                        // 30%.
                        itemOne.transform.localScale = new Vector3(0.5f,0.5f,0.5f) ;
                        ml_InstanceObject.Add (itemOne);
                        temp_transform = gmo.transform.GetChild (0).GetChild (i).GetChild (j);
                        itemOne.transform.position = temp_transform.position;
                        itemOne.transform.parent = temp_transform;

                        if (isAll)
                        {
                            itemOne.GetComponent<SpriteRenderer> ().enabled = false;
                            itemOne.transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = false;
                            cbox.enabled = false;

                        }
                        else
                        {
                            itemOne.GetComponent<SpriteRenderer> ().enabled = true;
                            itemOne.transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = true;
                        }
                    }
                }
            }
            break;
            #endregion
            #region topCases
            case C_Enums.topItems.bar2:
            int rows2 = gmo.transform.GetChild (0).childCount;
            int columns2 = gmo.transform.GetChild (0).transform.GetChild (0).childCount;
            // Category 2: one sprite is chosen for the whole shelf before the row loop, so every
            // slot shows the same item.
            string str2 = ml_Top2Half [Random.Range (0, ml_Top2Half.Count)].name;
            string[] split2 = f_Parse (str2);
            int part2 = int.Parse (split2 [2]);
            isAll = ml_need_obj [part2 - 1];

            float frec2 = Random.Range (0f, 1f);
            if (count_instance > 15 && frec2 < mv_frequency_need_items)
            {
                for (int h = 0; h < ml_Top2Items.Count; h++)
                {
                    if (int.Parse (f_Parse (ml_Top2Items [h].name) [0]) == mv_need_suit)
                    {
                        str2 = ml_Top2Items [h].name;
                    }
                }
            }
            else
            {
                str2 = ml_Top2Half [Random.Range (0, ml_Top2Half.Count)].name;
            }

            for (int i = 0; i < rows2; i++)
            {
                yield return null;
                for (int j = 0; j < columns2; j++)
                {
                    Transform temp_transform = gmo.transform.GetChild (0).GetChild (i).GetChild (j);
                    if (temp_transform.childCount > 0)
                    {
                        temp_transform = temp_transform.GetChild (0);
                        if (temp_transform.CompareTag ("girya"))
                        {
                            temp_transform.gameObject.SetActive (false);
                            temp_transform.parent = poolGirya.transform;
                        }
                        else
                        {
                            C_StoreItem tempStore = temp_transform.GetComponent<C_StoreItem> ();
                            tempStore.isBusy = false;
                            tempStore.need = false;
                            temp_transform.GetChild (0).GetComponent<Animator> ().enabled = false;
                            SpriteRenderer tempRenderer = temp_transform.GetChild (0).GetComponent<SpriteRenderer> ();
                            tempRenderer.color = new Vector4 (0, 0, 0, 0.5f);
                            Destroy (temp_transform.GetComponent<BoxCollider2D> ());
                            temp_transform.GetComponent<SpriteRenderer> ().sortingOrder = -15;
                            tempRenderer.sortingOrder = -15;
                            temp_transform.parent = poolContainer.transform;
                        }
                    }
                    int massive = Random.Range (0, 50);
                    if (massive == 33)
                    {
                        int rand = Random.Range (0, poolGirya.transform.childCount);
                        while (poolGirya.transform.GetChild (rand).gameObject.activeSelf)
                        {
                            rand = Random.Range (0, poolGirya.transform.childCount);
                        }
                        GameObject itemOne = poolGirya.transform.GetChild (rand).gameObject;
                        poolGirya.transform.GetChild (rand).gameObject.SetActive (true);
                        temp_transform = gmo.transform.GetChild (0).GetChild (i).GetChild (j);
                        itemOne.transform.position = temp_transform.position;
                        itemOne.transform.parent = temp_transform;
                    }
                    else
                    {
                        int rand = Random.Range (0, poolContainer.transform.childCount);

                        while (poolContainer.transform.GetChild (rand).GetComponent<C_StoreItem> ().isBusy)
                        {
                            rand = Random.Range (0, poolContainer.transform.childCount);
                        }
                        GameObject itemOne = poolContainer.transform.GetChild (rand).gameObject;
                        poolContainer.transform.GetChild (rand).GetComponent<C_StoreItem> ().isBusy = true;

                        f_FillItemTop (itemOne, str2);

                        SpriteRenderer rend = itemOne.GetComponent<SpriteRenderer> ();

                        Sprite sprItem = f_FindSprite (str2);

                        rend.sprite = sprItem;
                        itemOne.transform.GetChild (0).GetComponent<SpriteRenderer> ().sprite = sprItem;

                        // Textures under 100 px in both dimensions keep scale 1, larger ones are
                        // shrunk to 0.7; the collider grows 50% in width and 20% in height.
                        if(rend.sprite.texture.height < 100 && rend.sprite.texture.width < 100)
                        {
                            itemOne.transform.localScale = new  Vector3(1f,1f,1f) ;
                        }
                        else
                        {
                            itemOne.transform.localScale = new  Vector3(0.7f,0.7f,0.7f) ;
                        }

                        BoxCollider2D cbox = itemOne.AddComponent<BoxCollider2D> ();

                        cbox.size = new Vector2 (cbox.size.x * 1.5f, cbox.size.y * 1.2f);

                        ml_InstanceObject.Add (itemOne);
                        temp_transform = gmo.transform.GetChild (0).GetChild (i).GetChild (j);

                        itemOne.transform.position = temp_transform.position;
                        itemOne.transform.parent = temp_transform;

                        if (isAll)
                        {
                            itemOne.GetComponent<SpriteRenderer> ().enabled = false;
                            itemOne.transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = false;
                            itemOne.GetComponent<BoxCollider2D> ().enabled = false;
                        }
                        else
                        {
                            itemOne.GetComponent<SpriteRenderer> ().enabled = true;
                            itemOne.transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = true;
                        }
                    }
                }
            }
            break;
            #endregion
            #region topCases
            case C_Enums.topItems.bar3:
            // Category 3 sits one level deeper: rows are children of child 0/0, and each row's
            // anchor is its own child 0.
            int rows3 = gmo.transform.GetChild (0).transform.GetChild (0).childCount;
            int columns3 = gmo.transform.GetChild (0).transform.GetChild (0).GetChild (0).childCount;
            // Sorting order starts at -15 and rises by one per placed item across the whole shelf,
            // so later items draw above earlier ones.
            int layer = -15;
            string str3 = ml_Top3Half [Random.Range (0, ml_Top3Half.Count)].name;
            string[] split3 = f_Parse (str3);
            int part3 = int.Parse (split3 [2]);
            isAll = ml_need_obj [part3 - 1];
            yield return null;
            float frec3 = Random.Range (0f, 1f);

            if (count_instance > 15 && frec3 < mv_frequency_need_items)
            {
                for (int h = 0; h < ml_Top3Items.Count; h++)
                {
                    if (int.Parse (f_Parse (ml_Top3Items [h].name) [0]) == mv_need_suit)
                    {
                        str3 = ml_Top3Items [h].name;
                    }
                }
            }
            else
            {
                str3 = ml_Top3Half [Random.Range (0, ml_Top3Half.Count)].name;
            }

            for (int i = 0; i < rows3; i++)
            {
                yield return null;
                for (int j = 0; j < columns3; j++)
                {
                    // Every column of row i targets the same anchor, child 0 of that row. The
                    // columns therefore stack at one point, ordered by the rising layer, and
                    // category 3 places no weights.
                    Transform temp_transform = gmo.transform.GetChild (0).GetChild (0).GetChild (i).GetChild (0);
                    if (temp_transform.childCount > 0)
                    {
                        temp_transform = temp_transform.GetChild (0);
                        if (temp_transform.CompareTag ("girya"))
                        {
                            temp_transform.gameObject.SetActive (false);
                            temp_transform.parent = poolGirya.transform;
                        }
                        else
                        {
                            C_StoreItem tempStore = temp_transform.GetComponent<C_StoreItem> ();
                            tempStore.isBusy = false;
                            tempStore.need = false;
                            temp_transform.GetChild (0).GetComponent<Animator> ().enabled = false;
                            SpriteRenderer tempRenderer = temp_transform.GetChild (0).GetComponent<SpriteRenderer> ();
                            tempRenderer.color = new Vector4 (0, 0, 0, 0.5f);
                            Destroy (temp_transform.GetComponent<BoxCollider2D> ());
                            temp_transform.GetComponent<SpriteRenderer> ().sortingOrder = -15;
                            tempRenderer.sortingOrder = -15;
                            temp_transform.parent = poolContainer.transform;
                        }
                    }

                    int rand = Random.Range (0, poolContainer.transform.childCount);
                    while (poolContainer.transform.GetChild (rand).GetComponent<C_StoreItem> ().isBusy)
                    {
                        rand = Random.Range (0, poolContainer.transform.childCount);
                    }
                    GameObject itemOne = poolContainer.transform.GetChild (rand).gameObject;
                    poolContainer.transform.GetChild (rand).GetComponent<C_StoreItem> ().isBusy = true;

                    f_FillItemTop (itemOne, str3);

                    itemOne.transform.localScale = Vector3.one;

                    SpriteRenderer rendItem = itemOne.GetComponent<SpriteRenderer> ();

                    Sprite spr = f_FindSprite (str3);

                    rendItem.sprite = spr;
                    itemOne.transform.GetChild (0).GetComponent<SpriteRenderer> ().sprite = spr;

                    BoxCollider2D cbox = itemOne.AddComponent<BoxCollider2D> ();

                    rendItem.sortingOrder = layer;
                    ml_InstanceObject.Add (itemOne);
                    temp_transform = gmo.transform.GetChild (0).GetChild (0).GetChild (i).GetChild (0);

                    itemOne.transform.position = temp_transform.position;
                    itemOne.transform.parent = temp_transform;

                    if (isAll)
                    {
                        rendItem.enabled = false;
                        itemOne.transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = false;
                        cbox.enabled = false;
                    }
                    else
                    {
                        rendItem.enabled = true;
                        itemOne.transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = true;
                    }

                    layer++;
                }
            }
            break;
            #endregion
            #region topCases
            case C_Enums.topItems.bar4:
            Transform temp_transform4 = gmo.transform.GetChild (0);/*гмо = GameObject в пуле. которая назначается */
            // Category 4: rows are walked from last to first, and each slot's anchor is child 0 of
            // the column.
            int rows4 = temp_transform4.childCount;
            int columns4 = temp_transform4.GetChild (0).childCount;
            int layer4 = 0;

            for (int i = rows4 - 1; i > -1; i--)
            {
                // Layers restart at -13 per row and fall by one per column, so within a row the
                // first column draws on top. For example, three columns get -13, -14 and -15.
                layer4 = -13;
                string str4 = ml_Top4Half [Random.Range (0, ml_Top4Half.Count)].name;
                string[] split4 = f_Parse (str4);
                int part4 = int.Parse (split4 [2]);
                isAll = ml_need_obj [part4 - 1];
                yield return null;
                float frec4 = Random.Range (0f, 1f);
                // When forced, the first full-list name that starts with the suit number and an
                // underscore wins. Otherwise the random pick that decided isAll is kept.
                if (count_instance > 15 && frec4 < mv_frequency_need_items)
                {
                    for (int h = 0; h < ml_Top4Items.Count; h++)
                    {
                        if (ml_Top4Items [h].name.StartsWith (mv_need_suit + "_"))
                        {
                            str4 = ml_Top4Items [h].name;
                            break;
                        }
                    }
                }

                for (int j = 0; j < columns4; j++)
                {
                    Transform temp_transform = gmo.transform.GetChild (0).GetChild (i).GetChild (j).GetChild (0);
                    if (temp_transform.childCount > 0)
                    {
                        temp_transform = temp_transform.GetChild (0);
                        if (temp_transform.CompareTag ("girya"))
                        {
                            temp_transform.gameObject.SetActive (false);
                            temp_transform.parent = poolGirya.transform;
                        }
                        else
                        {
                            C_StoreItem tempStore = temp_transform.GetComponent<C_StoreItem> ();
                            tempStore.isBusy = false;
                            tempStore.need = false;
                            temp_transform.GetChild (0).GetComponent<Animator> ().enabled = false;
                            temp_transform.GetChild (0).GetComponent<SpriteRenderer> ().color = new Vector4 (0, 0, 0, 0.5f);
                            Destroy (temp_transform.GetComponent<BoxCollider2D> ());
                            temp_transform.GetComponent<SpriteRenderer> ().sortingOrder = -15;
                            temp_transform.parent = poolContainer.transform;
                        }
                    }

                    int rand = Random.Range (0, poolContainer.transform.childCount);
                    while (poolContainer.transform.GetChild (rand).GetComponent<C_StoreItem> ().isBusy)
                    {
                        rand = Random.Range (0, poolContainer.transform.childCount);
                    }
                    GameObject itemOne = poolContainer.transform.GetChild (rand).gameObject;
                    poolContainer.transform.GetChild (rand).GetComponent<C_StoreItem> ().isBusy = true;

                    f_FillItemTop (itemOne, str4);

                    itemOne.transform.localScale = Vector3.one;

                    SpriteRenderer r1 = itemOne.GetComponent<SpriteRenderer> ();
                    Sprite spr = f_FindSprite (str4);
                    r1.sprite = spr;
                    itemOne.transform.GetChild (0).GetComponent<SpriteRenderer> ().sprite = spr;
                    r1.sortingOrder = layer4;

                    BoxCollider2D cbox = itemOne.AddComponent<BoxCollider2D> ();
                    ml_InstanceObject.Add (itemOne);
                    temp_transform = gmo.transform.GetChild (0).GetChild (i).GetChild (j).GetChild (0);

                    itemOne.transform.position = temp_transform.position;
                    itemOne.transform.parent = temp_transform;

                    if (isAll)
                    {
                        r1.enabled = false;
                        itemOne.transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = false;
                        cbox.enabled = false;
                    }
                    else
                    {
                        r1.enabled = true;
                        itemOne.transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = true;
                    }

                    layer4--;
                }
            }
            break;
            #endregion
            #region topCases
            case C_Enums.topItems.bar5:
            Transform temp_transform5 = gmo.transform.GetChild (0);/*гмо - полка (которая назанчается при пуле). Назначается сам элемент, его трансформ еще раз */
            int rows5 = temp_transform5.childCount;
            int columns5 = temp_transform5.GetChild (0).childCount;
            // Category 5: a new random sprite per row, layers from -15 rising per column, and no
            // weights.
            int layer5 = -15;
            for (int i = 0; i < rows5; i++)
            {
                layer5 = -15;
                string str5 = ml_Top5Half [Random.Range (0, ml_Top5Half.Count)].name;
                yield return null;
                string[] split5 = f_Parse (str5);
                int part5 = int.Parse (split5 [2]);
                isAll = ml_need_obj [part5 - 1];

                float frec5 = Random.Range (0f, 1f);

                if (count_instance > 15 && frec5 < mv_frequency_need_items)
                {
                    // As in category 1, the last matching name in the full list wins when forced.
                    for (int h = 0; h < ml_Top5Items.Count; h++)
                    {
                        if (int.Parse (f_Parse (ml_Top5Items [h].name) [0]) == mv_need_suit)
                        {
                            str5 = ml_Top5Items [h].name;

                        }
                    }
                }
                else
                {
                    str5 = ml_Top5Half [Random.Range (0, ml_Top5Half.Count)].name;
                }

                for (int j = 0; j < columns5; j++)
                {
                    Transform temp_transform = gmo.transform.GetChild (0).GetChild (i).GetChild (j);

                    if (temp_transform.childCount > 0)
                    {
                        temp_transform = temp_transform.GetChild (0);
                        if (temp_transform.CompareTag ("girya"))
                        {
                            temp_transform.gameObject.SetActive (false);
                            temp_transform.parent = poolGirya.transform;
                        }
                        else
                        {
                            C_StoreItem tempStore = temp_transform.GetComponent<C_StoreItem> ();
                            tempStore.isBusy = false;
                            tempStore.need = false;
                            temp_transform.GetChild (0).gameObject.GetComponent<Animator> ().enabled = false;
                            temp_transform.GetChild (0).gameObject.GetComponent<SpriteRenderer> ().color = new Vector4 (0, 0, 0, 0.5f);
                            Destroy (temp_transform.GetComponent<BoxCollider2D> ());
                            temp_transform.GetComponent<SpriteRenderer> ().sortingOrder = -15;
                            temp_transform.GetChild (0).gameObject.GetComponent<SpriteRenderer> ().sortingOrder = -15;
                            temp_transform.parent = poolContainer.transform;
                        }
                    }

                    int rand = Random.Range (0, poolContainer.transform.childCount);
                    while (poolContainer.transform.GetChild (rand).GetComponent<C_StoreItem> ().isBusy)
                    {
                        rand = Random.Range (0, poolContainer.transform.childCount);
                    }
                    GameObject itemOne = poolContainer.transform.GetChild (rand).gameObject;
                    poolContainer.transform.GetChild (rand).GetComponent<C_StoreItem> ().isBusy = true;

                    f_FillItemTop (itemOne, str5);

                    itemOne.transform.localScale = Vector3.one;

                    SpriteRenderer rend = itemOne.GetComponent<SpriteRenderer> ();
                    Sprite spri = f_FindSprite (str5);
                    rend.sprite = spri;
                    SpriteRenderer r1 = itemOne.transform.GetChild (0).GetComponent<SpriteRenderer> ();
                    r1.sprite = spri;
                    rend.sortingOrder = layer5;

                    BoxCollider2D cbox = itemOne.AddComponent<BoxCollider2D> ();

                    ml_InstanceObject.Add (itemOne);
                    temp_transform = gmo.transform.GetChild (0).GetChild (i).GetChild (j);

                    itemOne.transform.position = temp_transform.position;
                    itemOne.transform.parent = temp_transform;

                    if (isAll)
                    {
                        rend.enabled = false;
                        r1.enabled = false;
                        cbox.enabled = false;
                    }
                    else
                    {
                        rend.enabled = true;
                        r1.enabled = true;
                    }
                    layer5++;
                }
            }
            break;
            #endregion
        }
    }

    //Поиск спрайта по имени из всех категорий
    Sprite f_FindSprite (string name)
    {
        // Searches the five top lists and then the bottom list for an exact name and returns the
        // first match, or null when no list holds the name.
        for (int i = 0; i < ml_Top1Items.Count; i++)
        {
            if (ml_Top1Items [i].name.Equals (name))
            {
                return ml_Top1Items [i];
            }
        }
        for (int i = 0; i < ml_Top2Items.Count; i++)
        {
            if (ml_Top2Items [i].name.Equals (name))
            {
                return ml_Top2Items [i];
            }
        }
        for (int i = 0; i < ml_Top3Items.Count; i++)
        {
            if (ml_Top3Items [i].name.Equals (name))
            {
                return ml_Top3Items [i];
            }
        }
        for (int i = 0; i < ml_Top4Items.Count; i++)
        {
            if (ml_Top4Items [i].name.Equals (name))
            {
                return ml_Top4Items [i];
            }
        }
        for (int i = 0; i < ml_Top5Items.Count; i++)
        {
            if (ml_Top5Items [i].name.Equals (name))
            {
                return ml_Top5Items [i];
            }
        }
        for (int i = 0; i < ml_BottomItems.Count; i++)
        {
            if (ml_BottomItems [i].name.Equals (name))
            {
                return ml_BottomItems [i];
            }
        }

        return null;
    }

    /// <summary>
    /// The 0.6 s jump holds the tap lock, and f_Finish is called once the jump lands.
    /// </summary>
    IEnumerator f_PeppaJump ()
    {
        jump_access = false;
        mv_Peppa.f_Animation (C_Enums.Action.Jump, true);
        yield return new WaitForSeconds (0.6f);
        mv_Peppa.f_Animation (C_Enums.Action.Jump, false);
        jump_access = true;
        f_Finish ();
    }

    /// <summary>
    /// Plays the second character's 0.6 s jump without touching the tap lock.
    /// </summary>
    IEnumerator f_GeorgeJump ()
    {
        mv_George.f_Animation (C_Enums.Action.Jump, true);
        yield return new WaitForSeconds (0.6f);
        mv_George.f_Animation (C_Enums.Action.Jump, false);
    }

    /// <summary>
    /// Holds the tap lock for 1.4 s. Down is cleared first and set after 0.5 s so that its
    /// animation starts mid-jump, and then the run resumes.
    /// </summary>
    IEnumerator f_PeppaJumpDown ()
    {
        jump_access = false;
        mv_Peppa.f_Animation (C_Enums.Action.Jump, true);
        mv_Peppa.f_Animation (C_Enums.Action.Run, false);
        mv_Peppa.f_Animation (C_Enums.Action.Down, false);
        yield return new WaitForSeconds (0.5f);
        mv_Peppa.f_Animation (C_Enums.Action.Down, true);
        yield return new WaitForSeconds (0.9f);
        mv_Peppa.f_Animation (C_Enums.Action.Jump, false);
        mv_Peppa.f_Animation (C_Enums.Action.Down, false);
        mv_Peppa.f_Animation (C_Enums.Action.Run, true);
        jump_access = true;
    }

    void f_ActiveSoundGood ()
    {
        // Random.Range(0, 2) returns 0 or 1, so each of the two praise clips has an even chance.
        int rand = Random.Range (0, 2);
        switch (rand)
        {
            case 0:
            AudioController.Play ("pp - Excellent").Group (StreamGroup.VOICE).Volume (0.6f).Start ();
            break;
            case 1:
            AudioController.Play ("dp - Well done").Group (StreamGroup.VOICE).Volume (0.6f).Start ();
            break;
        }
    }

    /// <summary>
    /// Puts the tapped item on the character by its body part and records in ml_need_obj whether it
    /// is required. A non-required item thus clears a slot that was satisfied, except on the first
    /// level, where a satisfied slot returns early and the item stays on its shelf.
    /// </summary>
    void f_DressPerson (GameObject item)
    {
        int equipSlot = 0;
        C_StoreItem store_obj = item.GetComponent<C_StoreItem> ();
        switch (item.GetComponent<C_StoreItem> ().body_part)
        {
            case C_Enums.typeItems.headdress:
            if (level == C_Enums.Level.first && ml_need_obj [0])
            {
                return;
            }
            mv_head.GetComponent<SpriteRenderer> ().sprite = item.GetComponent<SpriteRenderer> ().sprite;
            // Placement comes from ml_OnPeppaPositionItem at the item's suit number minus one.
            mv_head.transform.localPosition = ml_OnPeppaPositionItem [store_obj.mv_number_suit - 1].mp_head;
            mv_head.transform.localScale = ml_OnPeppaPositionItem [store_obj.mv_number_suit - 1].ms_head;
            equipSlot = 0;
            ml_need_obj [0] = store_obj.need;

            break;
            case C_Enums.typeItems.body:
            if (level == C_Enums.Level.first && ml_need_obj [1])
            {
                return;
            }
            mv_body.GetComponent<SpriteRenderer> ().sprite = item.GetComponent<SpriteRenderer> ().sprite;
            mv_body.transform.localPosition = ml_OnPeppaPositionItem [store_obj.mv_number_suit - 1].mp_body;
            mv_body.transform.localScale = ml_OnPeppaPositionItem [store_obj.mv_number_suit - 1].ms_body;

            if (store_obj.mv_number_suit == 1)
            {
                mv_body.transform.parent.GetComponent<SpriteRenderer> ().enabled = true;
            }
            else
            {
                mv_body.transform.parent.GetComponent<SpriteRenderer> ().enabled = false;
            }

            equipSlot = 1;
            ml_need_obj [1] = store_obj.need;

            break;
            case C_Enums.typeItems.boots:
            if (level == C_Enums.Level.first && ml_need_obj [2])
            {
                return;
            }
            // Boots update every leg with the same sprite and position; leg scale is left as is.
            for (int k = 0; k < ml_leg.Count; k++)
            {
                ml_leg [k].GetComponent<SpriteRenderer> ().sprite = item.GetComponent<SpriteRenderer> ().sprite;
                ml_leg [k].transform.localPosition = ml_OnPeppaPositionItem [store_obj.mv_number_suit - 1].mp_leg;
            }


            equipSlot = 3;
            ml_need_obj [2] = store_obj.need;
            break;
            case C_Enums.typeItems.hand:
            if (level == C_Enums.Level.first && ml_need_obj [3])
            {
                return;
            }
            mv_thing.GetComponent<SpriteRenderer> ().sprite = item.GetComponent<SpriteRenderer> ().sprite;
            mv_thing.transform.localPosition = ml_OnPeppaPositionItem [store_obj.mv_number_suit - 1].mp_thing;
            mv_thing.transform.localScale = ml_OnPeppaPositionItem [store_obj.mv_number_suit - 1].ms_thing;
            // The hand item keeps its current world x and y rotation and takes only the z angle
            // from the placement data.
            mv_thing.transform.localEulerAngles = new Vector3 (mv_thing.transform.eulerAngles.x, mv_thing.transform.eulerAngles.y, ml_OnPeppaPositionItem [store_obj.mv_number_suit - 1].mr_z);

            equipSlot = 2;
            ml_need_obj [3] = store_obj.need;
            break;
            default:
            equipSlot = -5;
            break;
        }
        // equipContainer order differs from ml_need_obj: head 0, body 1, hand 2, boots 3. Unknown
        // parts get -5 and skip the panel update.
        if (equipSlot > -1)
        {
            // A required item plays praise and a sound, punches its panel slot and shows that
            // slot's first child; any other item hides it.
            if (store_obj.need)
            {
                f_ActiveSoundGood ();
                AudioController.PlaySound ("GoodHitsTheTrolley", StreamGroup.FX, 0.55f, false);
                equipContainer.GetChild (equipSlot).DOPunchScale (new Vector3 (1.3f, 1.3f, 1), 0.5f, 2);
                equipContainer.GetChild (equipSlot).GetChild (0).gameObject.SetActive (true);
            }
            else
            {
                equipContainer.GetChild (equipSlot).GetChild (0).gameObject.SetActive (false);
            }
        }

        // The item returns to the pool as in the shelf fills and is reset to the pool origin. Then
        // the four slots are checked for a finish.
        store_obj.isBusy = false;
        Destroy (item.GetComponent<BoxCollider2D> ());
        store_obj.need = false;
        item.transform.GetChild (0).GetComponent<Animator> ().enabled = false;
        item.transform.GetChild (0).GetComponent<SpriteRenderer> ().color = new Vector4 (0, 0, 0, 0.5f);
        item.transform.parent = poolContainer.transform;
        item.GetComponent<SpriteRenderer> ().sortingOrder = -15;
        item.transform.GetChild (0).GetComponent<SpriteRenderer> ().sortingOrder = -15;
        item.transform.localPosition = Vector3.zero;
        f_Finish ();
    }

    /// <summary>
    /// After a random 5 to 15 s wait, a coin flip either sets the switcher moving or starts a new
    /// wait. This method does not start another wait once the switcher has moved.
    /// </summary>
    public IEnumerator f_RandomEvent ()
    {
        if (!stop_event)
        {
            float delay = Random.Range (5, 16);
            yield return new WaitForSeconds (delay);
            int rand = Random.Range (0, 2);
            switch (rand)
            {
                case 0:
                mv_switcher._move = true;
                break;
                case 1:
                StartCoroutine ("f_RandomEvent");
                break;
            }
        }
    }

    /// <summary>
    /// The second character jumps and the switch turns on. After 0.5 s the switch turns off and the
    /// scene goes dark for 3 s. The pause loops keep either step from finishing while paused, since
    /// WaitForSeconds keeps running because timeScale is unchanged.
    /// </summary>
    public IEnumerator f_GeorgeSwitchEvent ()
    {
        StartCoroutine ("f_GeorgeJump");
        mv_switcher.f_SwitchOn ();
        yield return new WaitForSeconds (0.5f);
        while (isPaused)
            yield return new WaitForEndOfFrame ();
        mv_switcher.f_SwitchOff ();
        mv_Dark.SetActive (true);
        yield return new WaitForSeconds (3f);
        while (isPaused)
            yield return new WaitForEndOfFrame ();
        mv_Dark.SetActive (false);

    }

    /// <summary>
    /// The tapped weight is deactivated and returned to its pool with sorting order -15 and a zero
    /// local position, so the top fills can reuse it.
    /// </summary>
    void f_HippoGoDown (GameObject girya)
    {
        jump_access = false;

        girya.transform.parent = Instance.mv_MoveGmo.transform.GetChild(0);
        girya.transform.parent = poolGirya.transform;
        girya.SetActive (false);

        girya.GetComponent<SpriteRenderer> ().sortingOrder = -15;
        girya.transform.localPosition = Vector3.zero;
        jump_access = true;
    }

    void IExternalLinkView.Show (bool param)
    {
        // Shows or hides the requirement list on the manager's request, but only before the level
        // is finished.
        if (!game_over_realy)
        {
            mv_List.SetActive (param);
        }
    }

    void OnDestroy ()
    {
        // Unregisters the view when this object is destroyed, for example on a scene switch.
        ExternalLinksManager.DeleteLink(this);
    }

}
