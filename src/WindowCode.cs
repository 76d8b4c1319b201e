/*
 * Runs the game's pop-up windows: it plays their open and close animations on frame timers and
 * fills their child objects with player data for member selection, settings, preparation, results,
 * best score and rankings. All window state lives in static fields, so every instance of the
 * component works on one shared current window, reached as objectWindow[window_index].
 * updateWindow must be called every frame; it advances an open once window_open is set, and a
 * close once closeWindow has started it. When a close ends, the slot is reset and any queued
 * window in window_late_state is opened through setWindow. The fill-in methods look up fixed child
 * paths under the current window and need that window to exist.
 */
using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public partial class WindowCode : MonoBehaviour
{
    /// <summary>
    /// Window identifiers, each a multiple of 1000, with WINDOW_NULL (0) meaning no window.
    /// window_state and window_late_state hold these values, and updateWindow compares
    /// window_late_state against WINDOW_NULL to decide whether a queued window must be opened.
    /// </summary>
    [NonSerialized]
    public const int WINDOW_MAX = 48;
    [NonSerialized]
    public const int WINDOW_NULL = 0;
    [NonSerialized]
    public const int WINDOW_AGREEMENT = 1000;
    [NonSerialized]
    public const int WINDOW_INPUT_NAME = 2000;
    [NonSerialized]
    public const int WINDOW_CHECK_NAME = 3000;
    [NonSerialized]
    public const int WINDOW_SETTING = 4000;
    [NonSerialized]
    public const int WINDOW_AGREEMENT2 = 5000;
    [NonSerialized]
    public const int WINDOW_LAW = 6000;
    [NonSerialized]
    public const int WINDOW_MEMBER_LIST = 7000;
    [NonSerialized]
    public const int WINDOW_MEMBER = 8000;
    [NonSerialized]
    public const int WINDOW_MEMBER_SELECT = 9000;
    [NonSerialized]
    public const int WINDOW_PREPARATION = 10000;
    [NonSerialized]
    public const int WINDOW_BUY_HISTORY = 11000;
    [NonSerialized]
    public const int WINDOW_GACHA = 12000;
    [NonSerialized]
    public const int WINDOW_PAUSE = 13000;
    [NonSerialized]
    public const int WINDOW_WEAPON_LIST = 14000;
    [NonSerialized]
    public const int WINDOW_WEAPON_CHECK = 15000;
    [NonSerialized]
    public const int WINDOW_WEAPON_SUCCESS = 16000;
    [NonSerialized]
    public const int WINDOW_WEAPON_NO_COINS = 17000;
    [NonSerialized]
    public const int WINDOW_RANK_SELF = 18000;
    [NonSerialized]
    public const int WINDOW_RANK_GLOBAL = 19000;
    [NonSerialized]
    public const int WINDOW_SHARE = 20000;
    [NonSerialized]
    public const int WINDOW_SLOT_OPEN = 21000;
    [NonSerialized]
    public const int WINDOW_SLOT_OPEN_SUCCESS = 22000;
    [NonSerialized]
    public const int WINDOW_SLOT_OPEN_NO_GOLDS = 23000;
    [NonSerialized]
    public const int WINDOW_GACHA_NO_COINS = 24000;
    [NonSerialized]
    public const int WINDOW_SHOP_COINS = 25000;
    [NonSerialized]
    public const int WINDOW_SHOP_GOLDS = 26000;
    [NonSerialized]
    public const int WINDOW_SHOP_LIFES = 27000;
    [NonSerialized]
    public const int WINDOW_SHOP_COINS_BUY_SUCCESS = 28000;
    [NonSerialized]
    public const int WINDOW_SHOP_NO_GOLDS = 29000;
    [NonSerialized]
    public const int WINDOW_MONEY_LAW = 30000;
    [NonSerialized]
    public const int WINDOW_SHOP_GOLDS_BUY_SUCCESS = 31000;
    [NonSerialized]
    public const int WINDOW_SHOP_LIFES_BUY_SUCCESS = 32000;
    [NonSerialized]
    public const int WINDOW_BEST_SCORE = 33000;
    [NonSerialized]
    public const int WINDOW_RESULT = 34000;
    [NonSerialized]
    public const int WINDOW_MEMBER_SELECT_NG = 35000;
    [NonSerialized]
    public const int WINDOW_SHOP_LIFES_LOT_OF_FULL = 36000;
    [NonSerialized]
    public const int WINDOW_QUESTION = 37000;
    [NonSerialized]
    public const int WINDOW_NEW_KILL = 38000;
    [NonSerialized]
    public const int WINDOW_HELP0 = 39000;
    [NonSerialized]
    public const int WINDOW_HELP1 = 40000;
    [NonSerialized]
    public const int WINDOW_HELP2 = 41000;
    [NonSerialized]
    public const int WINDOW_HELP3 = 42000;
    [NonSerialized]
    public const int WINDOW_GACHA_NO_GOLDS = 43000;
    [NonSerialized]
    public const int WINDOW_GACHA_GET_GOLDS = 44000;
    [NonSerialized]
    public const int WINDOW_GACHA_SPECIAL_INFO = 45000;
    [NonSerialized]
    public const int WINDOW_GACHA_MEMBER_IN_SPECIAL = 46000;
    [NonSerialized]
    public const int WINDOW_SHARE2 = 47000;
    [NonSerialized]
    public const float MESSAGE_SPEED = 0.05f;
    /// <summary>
    /// Prefabs assigned in the Inspector, one per window slot; the array length WINDOW_MAX matches
    /// the objectWindow slots that the code indexes with window_index.
    /// </summary>
    public GameObject[] prefabWindow = new GameObject[WINDOW_MAX];
    /// <summary>
    /// Live window instances shared by every WindowCode component, because the array is static. A
    /// slot is null until a window is created in it, and it is set back to null when destroyWindow
    /// or a close in updateWindow destroys the instance.
    /// </summary>
    [NonSerialized]
    public static GameObject[] objectWindow = new GameObject[WINDOW_MAX];
    /// <summary>
    /// Sprites indexed by a 0/1 state; only the serialized slots are declared here.
    /// </summary>
    public Sprite[] leaderButtonSprite = new Sprite[2];
    /// <summary>
    /// Thumbnail shown in the member-select window when the chosen slot holds no member (id -1).
    /// </summary>
    public Sprite tumbernailOffSprite;
    /// <summary>
    /// Identifier of the window being shown; set back to WINDOW_NULL when a close finishes in
    /// updateWindow.
    /// </summary>
    [NonSerialized]
    public static int window_state = WINDOW_NULL;
    /// <summary>
    /// Window to open as soon as the current close finishes. Any value other than WINDOW_NULL makes
    /// updateWindow call setWindow with this value plus window_late_type and window_late_preload.
    /// </summary>
    [NonSerialized]
    public static int window_late_state = WINDOW_NULL;
    /// <summary>
    /// Flag object that updateLifeMoveInPreparationAndResult eases each frame; assigned by
    /// setLifeToOffInPreparationAndResult, which must run first.
    /// </summary>
    [NonSerialized]
    public static GameObject objectMoveFlag;
    /// <summary>
    /// Slot of the current window in objectWindow. Nearly every method here dereferences
    /// objectWindow[window_index], and updateWindow sets it to -1 after a close, so it must be set
    /// again before those methods are called.
    /// </summary>
    [NonSerialized]
    public static int window_index;
    /// <summary>
    /// Animation style of the current window, 0, 1 or 2; it selects the
    /// "window_open"/"window_close" clip suffix and how the open delays behave in updateWindow.
    /// </summary>
    [NonSerialized]
    public static int window_type;
    /// <summary>
    /// True while a close animation is running. It blocks a second closeWindow call from restarting
    /// the close and is cleared when updateWindow finishes the close.
    /// </summary>
    [NonSerialized]
    public static bool window_close;
    /// <summary>
    /// Seconds left in the close; closeWindow sets it to 0.25 and updateWindow counts it down by
    /// Time.deltaTime.
    /// </summary>
    [NonSerialized]
    public static float window_close_timer;
    /// <summary>
    /// True while an open is in progress; updateWindow reads the three open timers only while this
    /// is set.
    /// </summary>
    [NonSerialized]
    public static bool window_open;
    [NonSerialized]
    public static float window_open_timer;
    /// <summary>
    /// Set once the open animation has been started, so the clip is not restarted on later frames
    /// while the timers run down.
    /// </summary>
    [NonSerialized]
    public static bool window_open_wait;
    [NonSerialized]
    public static float window_open_wait_timer;
    /// <summary>
    /// Set once the delayed SetActive(true) for the window has been done in updateWindow.
    /// </summary>
    [NonSerialized]
    public static bool window_open_wait2;
    [NonSerialized]
    public static float window_open_wait_timer2;
    /// <summary>
    /// Queued arguments for the setWindow call that updateWindow makes when a close ends with
    /// window_late_state set.
    /// </summary>
    [NonSerialized]
    public static bool window_late_preload;
    [NonSerialized]
    public static int window_late_type;
    /// <summary>
    /// SmoothDamp velocities for objectMoveFlag on each axis; setLifeToOffInPreparationAndResult
    /// zeroes them so each move starts from rest.
    /// </summary>
    [NonSerialized]
    public static float move_flag_velocity_x;
    [NonSerialized]
    public static float move_flag_velocity_y;
    [NonSerialized]
    public static int dead_count;
    [NonSerialized]
    public static int dead_count_max;
    [NonSerialized]
    public static bool dead_count_end;
    [NonSerialized]
    public static float dead_stop_timer;
    /// <summary>
    /// Target value written by setDeadTargetInResult from a result index.
    /// </summary>
    [NonSerialized]
    public static float dead_target_x;
    [NonSerialized]
    public static float dead_position_x;
    /// <summary>
    /// Inspector-assigned sprite sets; the two-element button arrays are chosen by setItemButtons,
    /// index 0 when an item is set and 1 when not.
    /// </summary>
    public Sprite[] weaponSprite = new Sprite[19];
    public Sprite[] scoreButtonSprite = new Sprite[2];
    public Sprite[] expButtonSprite = new Sprite[2];
    public Sprite[] timeButtonSprite = new Sprite[2];
    public Sprite[] colorButtonSprite = new Sprite[2];
    public Sprite[] allButtonSprite = new Sprite[2];
    /// <summary>
    /// Member ids per selectable slot, read by setRectInMemberSelect; -1 marks a slot with no
    /// member.
    /// </summary>
    [NonSerialized]
    public static int[] member_select_array = new int[41];
    /// <summary>
    /// Index stored by setNewKillIndex for other code to read.
    /// </summary>
    [NonSerialized]
    public static int new_kill_index;
    /// <summary>
    /// Cached in Start; setRectInMemberSelect, the number drawing methods and updateWindow read
    /// sprites or call methods on it, so they need Start to have run first.
    /// </summary>
    MainProcessCode mainProcessCode;

    /// <summary>
    /// Finds the MainProcessCode component by its scene path once; if the object is missing, Find
    /// returns null and the GetComponent call throws here.
    /// </summary>
    public virtual void Start()
    {
        this.mainProcessCode = (MainProcessCode)GameObject.Find("System/MainProcessCode").GetComponent(typeof(MainProcessCode));
    }

    /// <summary>
    /// Chooses which animation style the next open or close uses; must be called before closeWindow
    /// or before an open is started, since both branch on window_type.
    /// </summary>
    public virtual void setType(int type)
    {
        WindowCode.window_type = type;
    }

    /// <summary>
    /// Starts closing the current window; the actual deactivation happens later in updateWindow
    /// once window_close_timer runs out.
    /// </summary>
    public virtual void closeWindow()
    {
        // Guard against re-entry: while a close is already running, further calls do nothing, so
        // the clip is not restarted and the timer not reset.
        if (!WindowCode.window_close)
        {
            // The ad view is hidden on every accepted call, even when window_type is not 0, 1 or
            // 2.
            IMobileSdkAdsUnityPlugin.setVisibility(MainProcessCode.adViewId, false);
            // Each type plays its own close clip from the start. If window_type is anything other
            // than 0, 1 or 2, no branch runs and window_close stays false, so no close happens.
            if (WindowCode.window_type == 0)
            {
                WindowCode.window_close = true;
                // 0.25 seconds is the time updateWindow waits before deactivating the window.
                WindowCode.window_close_timer = 0.25f;
                var animation = (Animation)WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim").GetComponent(typeof(Animation));
                // Speed 1 and time 0 rewind the clip so it plays forward from its first frame even
                // if it ran before.
                animation["window_close0"].speed = 1f;
                animation["window_close0"].time = 0f;
                animation.Play("window_close0");
            }

            if (WindowCode.window_type == 1)
            {
                WindowCode.window_close = true;
                WindowCode.window_close_timer = 0.25f;
                var animation = (Animation)WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim").GetComponent(typeof(Animation));
                animation["window_close1"].speed = 1f;
                animation["window_close1"].time = 0f;
                animation.Play("window_close1");
            }

            if (WindowCode.window_type == 2)
            {
                WindowCode.window_close = true;
                WindowCode.window_close_timer = 0.25f;
                var animation = (Animation)WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim").GetComponent(typeof(Animation));
                animation["window_close2"].speed = 1f;
                animation["window_close2"].time = 0f;
                animation.Play("window_close2");
            }
        }
    }

    /// <summary>
    /// Per-frame driver for the current window. An open runs through three countdowns:
    /// window_open_wait_timer delays the open clip, window_open_wait_timer2 delays activating the
    /// object, and window_open_timer ends the open phase. A close counts down window_close_timer,
    /// then hides or destroys the window, resets the shared state and opens any queued window.
    /// </summary>
    public virtual void updateWindow()
    {
        // Constant true used for the flag comparisons below.
        bool flag = true;

        if (WindowCode.window_open == flag)
        {
            // Type 2 windows skip both waits: the timers are zeroed every frame, so the clip and
            // the activation happen on the first update of the open.
            if (WindowCode.window_type == 2)
            {
                WindowCode.window_open_wait_timer = 0;
                WindowCode.window_open_wait_timer2 = 0;
            }
            // Counts down by real frame time; for example, a timer of 0.5 at 60 frames per second
            // reaches zero after about 30 frames.
            WindowCode.window_open_wait_timer -= Time.deltaTime * 1f;
            if (WindowCode.window_open_wait_timer <= 0)
            {
                // Runs once per open: window_open_wait latches so later frames do not restart the
                // clip.
                if (!WindowCode.window_open_wait)
                {
                    WindowCode.window_open_wait = true;
                    if (WindowCode.window_type == 0)
                    {
                        var animation = (Animation)WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim").GetComponent(typeof(Animation));
                        animation["window_open0"].speed = 1f;
                        animation["window_open0"].time = 0f;
                        animation.Play("window_open0");
                    }

                    if (WindowCode.window_type == 1)
                    {
                        var animation = (Animation)WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim").GetComponent(typeof(Animation));
                        animation["window_open1"].speed = 1f;
                        animation["window_open1"].time = 0f;
                        animation.Play("window_open1");
                    }

                    if (WindowCode.window_type == 2)
                    {
                        // Type 2 activates the object before playing the clip, since an inactive
                        // object does not play its Animation.
                        WindowCode.objectWindow[WindowCode.window_index].SetActive(true);
                        var animation = (Animation)WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim").GetComponent(typeof(Animation));
                        animation["window_open2"].speed = 1f;
                        animation["window_open2"].time = 0f;
                        animation.Play("window_open2");
                    }
                }

                // This second wait only starts counting after the first has reached zero, so the
                // two delays add up.
                WindowCode.window_open_wait_timer2 -= Time.deltaTime * 1f;
                if (WindowCode.window_open_wait_timer2 <= 0)
                {
                    // Latched so SetActive(true) is done once per open.
                    if (!WindowCode.window_open_wait2)
                    {
                        WindowCode.window_open_wait2 = true;
                        WindowCode.objectWindow[WindowCode.window_index].SetActive(true);
                    }
                }

                // Also counts only after the first wait ends; when it runs out the open phase ends
                // and window_open is cleared.
                WindowCode.window_open_timer -= Time.deltaTime * 1f;
                if (WindowCode.window_open_timer <= 0)
                {
                    WindowCode.window_open = false;
                    WindowCode.window_open_timer = 0;
                    if (WindowCode.window_type == 0)
                    {
                    }

                    // Only type 1 calls setActiveMain(false) on MainProcessCode when the open
                    // ends; types 0 and 2 do nothing at this point.
                    if (WindowCode.window_type == 1)
                        mainProcessCode.setActiveMain(false);

                    if (WindowCode.window_type == 2)
                    {
                    }
                }
            }
        }

        // Counts down the 0.25 seconds set by closeWindow before the window is hidden.
        if (WindowCode.window_close == flag)
        {
            WindowCode.window_close_timer -= Time.deltaTime * 1f;
            if (WindowCode.window_close_timer <= 0)
            {
                // Every closed window is deactivated; slots 1, 7 and 9 are also destroyed and
                // nulled, so they must be created again before the next use, while the others stay
                // in objectWindow for reuse.
                WindowCode.objectWindow[WindowCode.window_index].SetActive(false);

                // single window close
                if (
                    WindowCode.window_index == 1  ||
                    WindowCode.window_index == 7  ||
                    WindowCode.window_index == 9
                )
                {
                    GameObject.Destroy(WindowCode.objectWindow[WindowCode.window_index]);
                    WindowCode.objectWindow[WindowCode.window_index] = null;
                }

                // window close
                if (WindowCode.window_index == 9 && MainProcessCode.objectMainHeaderBase != null)
                    ((TextMesh)MainProcessCode.objectMainHeaderBase.transform.FindChild("anim/topHeader/coin").GetComponent(typeof(TextMesh))).text = string.Empty + MainProcessCode.data_player_coin;
                // Slot 9 refreshes the header coin text from data_player_coin before the reset,
                // when the header exists. The reset clears the state and sets window_index to -1,
                // so methods that use objectWindow[window_index] cannot be called until a new
                // window is set.
                WindowCode.window_state = WINDOW_NULL;
                WindowCode.window_index = -1;
                WindowCode.window_close = false;
                WindowCode.window_close_timer = 0f; // reset state

                // Opens the queued window only after the reset above, so setWindow starts from a
                // cleared state.
                if (WindowCode.window_late_state != WINDOW_NULL)
                     setWindow(WindowCode.window_late_state, WindowCode.window_late_type, WindowCode.window_late_preload);

            }
        }
    }

    /// <summary>
    /// Destroys every window instance except the one in the current slot and nulls those slots.
    /// When window_index is -1, as after a close, no slot is kept.
    /// </summary>
    public virtual void destroyWindow()
    {
        var i = 0;
        for (i = 0; i < WINDOW_MAX; i++) {
            if (WindowCode.window_index != i) {
                GameObject.Destroy(WindowCode.objectWindow[i]);
                WindowCode.objectWindow[i] = null;
            }
        }
    }

    /// <summary>
    /// Returns the text typed into the current window's input field; static, so it can be called
    /// without a WindowCode instance, but it still needs window_index to point at a window that has
    /// that field.
    /// </summary>
    public static string getInputName()
    {
        string name = string.Empty;
        name = ((Text)WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/Canvas/InputField/Text").GetComponent(typeof(Text))).text;
        return name;
    }

    /// <summary>
    /// Shows the member in member-select slot index: moves the red frame onto that slot's BaseImage
    /// and fills the picture, name, power, plus badge and rare sprite. An id of -1 clears those
    /// fields instead.
    /// </summary>
    public virtual void setRectInMemberSelect(int index)
    {
        var x = 0;
        var s = string.Empty;
        RectTransform baseRect = null;

        // index must be within the 41 entries of member_select_array, and BaseImage plus the same
        // index must exist under the scroll content.
        var id = member_select_array[index];
        SpriteRenderer spr = null;

        // Both branches move RedRect to the chosen BaseImage's anchoredPosition, so the frame
        // follows the selection whether or not the slot holds a member.
        if (id != -1)
        {
            baseRect = (RectTransform)WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/Canvas/Scroll View/Viewport/Content/BaseImage" + index).GetComponent(typeof(RectTransform));
            ((RectTransform)WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/Canvas/Scroll View/Viewport/Content/RedRect").GetComponent(typeof(RectTransform))).anchoredPosition = baseRect.anchoredPosition;

            spr = (SpriteRenderer)WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/image").GetComponent(typeof(SpriteRenderer));
            spr.sprite = mainProcessCode.tumbernailSprite[id];

            ((TextMesh)WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/charaBase/member_status_frame/name").GetComponent(typeof(TextMesh))).text = DataCode.TABLE_RICH_NAMES2[id];
            // Power starts from the table value and is scaled by 1 + 0.1 × (plus - 1) for plus
            // levels 2 to 11, then truncated by the int cast. Example: base 100 at plus 2 gives
            // (int)(100 × 1.1f) = 110. Plus 1, or any level outside 2 to 11, keeps the base value.
            x = DataCode.TABLE_FINISHER_PARAMS[id];
            if (MainProcessCode.data_member_plus[id] == 1)
            {
            }
            
            if (MainProcessCode.data_member_plus[id] == 2)
                x = (int)(x * 1.1f);

            if (MainProcessCode.data_member_plus[id] == 3)
                x = (int)(x * 1.2f);
                
            if (MainProcessCode.data_member_plus[id] == 4)
                x = (int)(x * 1.3f);

            if (MainProcessCode.data_member_plus[id] == 5)
                x = (int)(x * 1.4f);

            if (MainProcessCode.data_member_plus[id] == 6)
                x = (int)(x * 1.5f);

            if (MainProcessCode.data_member_plus[id] == 7)
                x = (int)(x * 1.6f);

            if (MainProcessCode.data_member_plus[id] == 8)
                x = (int)(x * 1.7f);

            if (MainProcessCode.data_member_plus[id] == 9)
                x = (int)(x * 1.8f);

            if (MainProcessCode.data_member_plus[id] == 10)
                x = (int)(x * 1.9f);

            if (MainProcessCode.data_member_plus[id] == 11)
                x = (int)(x * 2f);

            ((TextMesh)WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/charaBase/member_status_frame/skill").GetComponent(typeof(TextMesh))).text = 
               DataCode.TABLE_RICH_FINISHER_NAMES[id] + "\n" + "パワー <color=#ffff00>" + x + "</color>";

            // The badge sprite index is plus - 2, so plus 2 shows memberPlusSprite[0] and plus 11
            // shows memberPlusSprite[9]; at plus 1 or below the badge is hidden.
            if (MainProcessCode.data_member_plus[id] > 1)
            {
                ((SpriteRenderer)WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/charaBase/member_status_frame/plus").GetComponent(typeof(SpriteRenderer))).enabled = true;
                spr = (SpriteRenderer)WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/charaBase/member_status_frame/plus").GetComponent(typeof(SpriteRenderer));
                spr.sprite = mainProcessCode.memberPlusSprite[MainProcessCode.data_member_plus[id]-2];
            }
            else
            {
                ((SpriteRenderer)WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/charaBase/member_status_frame/plus").GetComponent(typeof(SpriteRenderer))).enabled = false;
            }
            // The previous rare sprite is released with Resources.UnloadAsset before a new one is
            // loaded from "Sprites/rares/rare" followed by the id, so sprites from earlier
            // selections are not kept loaded.
            spr = (SpriteRenderer)WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/rare").GetComponent(typeof(SpriteRenderer));
            Resources.UnloadAsset(spr.sprite);
            spr.sprite = null;
            // The cast yields null when no sprite exists at that path, leaving the rare slot
            // empty.
            spr.sprite = (Sprite)Resources.Load("Sprites/rares/rare" + id, typeof(Sprite));
        }
        else
        {
            // Empty slot: shows tumbernailOffSprite and a fixed placeholder name, and blanks the
            // skill text and the plus badge.
            baseRect = (RectTransform)WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/Canvas/Scroll View/Viewport/Content/BaseImage" + index).GetComponent(typeof(RectTransform));
            ((RectTransform)WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/Canvas/Scroll View/Viewport/Content/RedRect").GetComponent(typeof(RectTransform))).anchoredPosition = baseRect.anchoredPosition;

            spr = (SpriteRenderer)WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/image").GetComponent(typeof(SpriteRenderer));
            spr.sprite = tumbernailOffSprite;

            ((TextMesh)WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/charaBase/member_status_frame/name").GetComponent(typeof(TextMesh))).text = "未設定";
            ((TextMesh)WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/charaBase/member_status_frame/skill").GetComponent(typeof(TextMesh))).text = string.Empty;
            ((SpriteRenderer)WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/charaBase/member_status_frame/plus").GetComponent(typeof(SpriteRenderer))).enabled = false;
            spr = (SpriteRenderer)WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/rare").GetComponent(typeof(SpriteRenderer));
            // The rare sprite is only detached here, not unloaded, unlike the loaded branch above.
            spr.sprite = null;

        }
    }

    /// <summary>
    /// param 1 shows the BGM ON button and hides OFF; any other value shows OFF, so only exactly 1
    /// counts as on.
    /// </summary>
    public virtual void setBGMInSetting(int param)
    {
        if (param == 1)
        {
            WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/BUTTON_BGM_ON").gameObject.SetActive(true);
            WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/BUTTON_BGM_OFF").gameObject.SetActive(false);
        }
        else
        {
            WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/BUTTON_BGM_ON").gameObject.SetActive(false);
            WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/BUTTON_BGM_OFF").gameObject.SetActive(true);
        }
    }


    /// <summary>
    /// Same rule as setBGMInSetting for the sound-effect buttons: only param 1 shows ON.
    /// </summary>
    public virtual void setSEInSetting(int param)
    {
        if (param == 1)
        {
            WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/BUTTON_SE_ON").gameObject.SetActive(true);
            WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/BUTTON_SE_OFF").gameObject.SetActive(false);
        }
        else
        {
            WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/BUTTON_SE_ON").gameObject.SetActive(false);
            WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/BUTTON_SE_OFF").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Sets the five item buttons in the preparation window at once; each flag picks sprite 0 from
    /// its pair when true and sprite 1 when false.
    /// </summary>
    public virtual void setItemButtons(bool score, bool exp, bool time, bool color, bool all)
    {
        // Constant true compared against each argument below.
        bool flag = true;

        {
            var spr = (SpriteRenderer)WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/window_preparation_back2/BUTTON_SET_SCORE").GetComponent(typeof(SpriteRenderer));
            if (score == flag)
                spr.sprite = scoreButtonSprite[0];
            else
                spr.sprite = scoreButtonSprite[1];
        }

        {
            var spr = (SpriteRenderer)WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/window_preparation_back2/BUTTON_SET_EXP").GetComponent(typeof(SpriteRenderer));
            if (exp == flag) 
                spr.sprite = expButtonSprite[0];
            else
                spr.sprite = expButtonSprite[1];
        }

        {
            SpriteRenderer spr = (SpriteRenderer)WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/window_preparation_back2/BUTTON_SET_TIME").GetComponent(typeof(SpriteRenderer));
            if (time == flag)
                spr.sprite = timeButtonSprite[0];
            else
                spr.sprite = timeButtonSprite[1];
        }

        {
            SpriteRenderer spr = (SpriteRenderer)WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/window_preparation_back2/BUTTON_SET_COLOR").GetComponent(typeof(SpriteRenderer));
            if (color == flag)
                spr.sprite = colorButtonSprite[0];
            else
                spr.sprite = colorButtonSprite[1];
        }
        {
            SpriteRenderer spr = (SpriteRenderer)WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/window_preparation_back2/BUTTON_SET_ALL").GetComponent(typeof(SpriteRenderer));
            if (all == flag)
                spr.sprite = allButtonSprite[0];
            else
                spr.sprite = allButtonSprite[1];
        }
    }

    /// <summary>
    /// Restarts the "item_use" clip on one item button: 0 score, 1 exp, 2 time, 3 color, 4 all. Any
    /// other value plays nothing.
    /// </summary>
    public virtual void setItemButtonOnAnim(int item)
    {
        if (item == 0)
        {
            var animation = (Animation)WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/window_preparation_back2/BUTTON_SET_SCORE").GetComponent(typeof(Animation));
            animation["item_use"].speed = 1f;
            animation["item_use"].time = 0f;
            animation.Play("item_use");
        }

        if (item == 1)
        {
            var animation = (Animation)WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/window_preparation_back2/BUTTON_SET_EXP").GetComponent(typeof(Animation));
            animation["item_use"].speed = 1f;
            animation["item_use"].time = 0f;
            animation.Play("item_use");
        }

        if (item == 2)
        {
            var animation = (Animation)WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/window_preparation_back2/BUTTON_SET_TIME").GetComponent(typeof(Animation));
            animation["item_use"].speed = 1f;
            animation["item_use"].time = 0f;
            animation.Play("item_use");
        }

        if (item == 3)
        {
            var animation = (Animation)WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/window_preparation_back2/BUTTON_SET_COLOR").GetComponent(typeof(Animation));
            animation["item_use"].speed = 1f;
            animation["item_use"].time = 0f;
            animation.Play("item_use");
        }

        if (item == 4)
        {
            var animation = (Animation)WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/window_preparation_back2/BUTTON_SET_ALL").GetComponent(typeof(Animation));
            animation["item_use"].speed = 1f;
            animation["item_use"].time = 0f;
            animation.Play("item_use");
        }
    }

    /// <summary>
    /// Writes the help text for an item into the preparation window; item indexes
    /// DataCode.TABLE_ITEM_INFO directly.
    /// </summary>
    public virtual void setItemButtonSetText(int item)
    {
        ((TextMesh)WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/window_prepare_girl/text").GetComponent(typeof(TextMesh))).text = string.Empty + DataCode.TABLE_ITEM_INFO[item];
    }

    /// <summary>
    /// Lights one flag per remaining life and shows time as minutes and seconds. Used by both the
    /// preparation and result windows, which need the same InHeader children.
    /// </summary>
    public virtual void setLifeInPreparationAndResult(float time) 
    {
        var i = 0;
        // The cast truncates toward zero, so 59.9 seconds displays as 00:59.
        var display_time = (int)time;

        // Flag i is lit when data_player_life ≥ i + 1; for example a life of 3 lights flags 0, 1
        // and 2 and leaves 3 and 4 off. Lives above 5 still light only the five flags.
        for (i = 0; i < 5; i++)
        {
            if (MainProcessCode.data_player_life >= ((i*1.0f)+1.0f))
                ((SpriteRenderer)WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/InHeader/flag_base" + i + "/flag_on").GetComponent(typeof(SpriteRenderer))).enabled = true;
            else
                ((SpriteRenderer)WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/InHeader/flag_base" + i + "/flag_on").GetComponent(typeof(SpriteRenderer))).enabled = false;
        }

        // Minutes wrap at 60 and hours are not shown: 3725 seconds gives m = 2 and s = 5 and
        // displays 02:05. Zero shows 00:00.
        if (display_time != 0)
        {
            var h = display_time / 60 / 60;
            var m = display_time / 60 % 60;
            var s = display_time % 60;
            ((TextMesh)WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/InHeader/time").GetComponent(typeof(TextMesh))).text = string.Empty + string.Format("{0:D2}", m) + ":" + string.Format("{0:D2}", s);
        }
        else
        {
            ((TextMesh)WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/InHeader/time").GetComponent(typeof(TextMesh))).text = "00:00";
        }
    }

    /// <summary>
    /// Starts the animation of one life flag turning off: it places anim_flag on the highest flag
    /// slot up to life, plays "flag_to_off" and hands the flag to
    /// updateLifeMoveInPreparationAndResult for its per-frame move.
    /// </summary>
    public virtual void setLifeToOffInPreparationAndResult(float life)
    {

        // Stays Vector2.zero when life is negative, so the flag is placed at the origin.
        var position = Vector2.zero;

        // The checks are not exclusive, so the last true one wins: a life of 2.5 passes the checks
        // for 0, 1 and 2 and picks flag_base2; 4 or more picks flag_base4.
        if (life >= 0)
            position = WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/InHeader/flag_base0").transform.position;
           
        if (life >= 1)
            position = WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/InHeader/flag_base1").transform.position;

        if (life >= 2)
            position = WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/InHeader/flag_base2").transform.position;

        if (life >= 3)
            position = WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/InHeader/flag_base3").transform.position;

        if (life >= 4)
            position = WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/InHeader/flag_base4").transform.position;

        // position is a Vector2, so the z of the flag_base position is lost and anim_flag is
        // placed at z = 0.
        WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/InHeader/anim_flag").transform.position = (Vector3)position;

        var animation = (Animation)WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/InHeader/anim_flag").GetComponent(typeof(Animation));
        animation["flag_to_off"].speed = 1f;
        animation["flag_to_off"].time = 0f;
        animation.Play("flag_to_off");
        // Stored so the per-frame mover knows which object to ease; both velocities are zeroed so
        // the SmoothDamp that follows starts from rest.
        WindowCode.objectMoveFlag = WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/InHeader/anim_flag").gameObject;
        WindowCode.move_flag_velocity_x = 0;
        WindowCode.move_flag_velocity_y = 0;
    }

    /// <summary>
    /// Eases objectMoveFlag each frame toward a fixed point: (0, -2.75) in window slot 9 and (1.1,
    /// -2.88) in slot 33, each axis with its own velocity and a 0.8-second smooth time. Other slots
    /// leave it still. objectMoveFlag must have been set by setLifeToOffInPreparationAndResult.
    /// </summary>
    public virtual void updateLifeMoveInPreparationAndResult()
    {
        if (WindowCode.window_index == 9)
        {
            // SmoothDamp updates move_flag_velocity_x through ref, which is why the velocity is a
            // static field kept between frames rather than a local.
            var num = Mathf.SmoothDamp(WindowCode.objectMoveFlag.transform.position.x, 0, ref WindowCode.move_flag_velocity_x, 0.8f);
            var pos = WindowCode.objectMoveFlag.transform.position;
            pos.x = num;
            WindowCode.objectMoveFlag.transform.position = pos;

            var num2 = Mathf.SmoothDamp(WindowCode.objectMoveFlag.transform.position.y, -2.75f, ref WindowCode.move_flag_velocity_y, 0.8f);
            var pos2 = WindowCode.objectMoveFlag.transform.position;
            pos2.y = num2;
            WindowCode.objectMoveFlag.transform.position = pos2;
        }

        // Same easing as slot 9 with different target coordinates.
        if (WindowCode.window_index == 33)
        {
            var num = Mathf.SmoothDamp(WindowCode.objectMoveFlag.transform.position.x, 1.1f, ref WindowCode.move_flag_velocity_x, 0.8f);
            var pos = WindowCode.objectMoveFlag.transform.position;
            pos.x = num;
            WindowCode.objectMoveFlag.transform.position = pos;

            var num2 = Mathf.SmoothDamp(WindowCode.objectMoveFlag.transform.position.y, -2.88f, ref WindowCode.move_flag_velocity_y, 0.8f);
            var pos2 = WindowCode.objectMoveFlag.transform.position;
            pos2.y = num2;
            WindowCode.objectMoveFlag.transform.position = pos2;
        }
    }

    /// <summary>
    /// Shows the score twice: as sprite digits through drawNumBInResult and as text in score_text.
    /// </summary>
    public virtual void setScoreInResult(int score)
    {
        // "N0" adds group separators with no decimals, following the current culture; for example
        // 1234567 becomes 1,234,567 under an English culture.
        this.drawNumBInResult(score);

        ((TextMesh)WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/score_text").GetComponent(typeof(TextMesh))).text = score.ToString("N0");
    }

    /// <summary>
    /// flag true fills both popup pages with the level change and rewards, shows page 0, hides page
    /// 1, turns on the leaf effect and plays the popup open clip. flag false turns off the effect
    /// and plays the close clip, leaving the texts as they are.
    /// </summary>
    public virtual void ocPopupInResult(bool flag, int old_level, int new_level, int get_coin, int get_gold)
    {
        // The life line always reads the same fixed text rather than a number, and the gold goes
        // on page 0 while the coins go on page 1.
        if (flag == true)
        {
            ((TextMesh)WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/popup/anim/content/tuto_window/page0/text_level").GetComponent(typeof(TextMesh))).text = "Lv.<color=yellow>" + old_level + "</color>からLv.<color=yellow>" + new_level + "</color>にLvアップ";
            ((TextMesh)WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/popup/anim/content/tuto_window/page0/text_gold").GetComponent(typeof(TextMesh))).text = "+ " + get_gold;
            ((TextMesh)WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/popup/anim/content/tuto_window/page0/text_life").GetComponent(typeof(TextMesh))).text = "+ MAX";
            ((TextMesh)WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/popup/anim/content/tuto_window/page1/text_level").GetComponent(typeof(TextMesh))).text = "ユーザーLv.<color=yellow>" + new_level + "</color>を達成！";
            ((TextMesh)WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/popup/anim/content/tuto_window/page1/text_coin").GetComponent(typeof(TextMesh))).text = "+ " + get_coin;
            WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/popup/effectLeaf").gameObject.SetActive(true);
            WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/popup/anim/content/tuto_window/page0").gameObject.SetActive(true);
            WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/popup/anim/content/tuto_window/page1").gameObject.SetActive(false);
            var animation = (Animation)WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/popup/anim").GetComponent(typeof(Animation));
            animation["window_open0"].speed = 1f;
            animation["window_open0"].time = 0f;
            animation.Play("window_open0");
        }
        else
        {
            // Closing does not change which page is visible; the next open shows page 0 again.
            WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/popup/effectLeaf").gameObject.SetActive(false);
            var animation = (Animation)WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/popup/anim").GetComponent(typeof(Animation));
            animation["window_close0"].speed = 1f;
            animation["window_close0"].time = 0f;
            animation.Play("window_close0");
        }
    }

    /// <summary>
    /// Moves the popup from page 0 to page 1. The texts on page 1 are filled by
    /// ocPopupInResult(true), so that call must come first.
    /// </summary>
    public virtual void ocPopupChangePageInResult()
    {
        WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/popup/anim/content/tuto_window/page0").gameObject.SetActive(false);
        WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/popup/anim/content/tuto_window/page1").gameObject.SetActive(true);
    }

    /// <summary>
    /// Draws num with digit sprites in the best-score window: up to nine digits, two comma sprites,
    /// and a horizontal shift of the sift group by digit count.
    /// </summary>
    public virtual void drawNumBInBestScore(int num)
    {
        var i = 0;
        var n = 1;
        var baseNum = 0;
        GameObject obj = null;
        SpriteRenderer spr = null;
        var numSift = 9;

        // draw
        n = 1;
        // Digit i shows (num / 10^i) % 10 and is shown only while num / 10^i is not zero, which
        // hides leading zeros. Example: 12345 shows digits 0 to 4 as 5, 4, 3, 2, 1 and hides
        // digits 5 to 8. Only the lowest nine digits can be drawn.
        for (i = 0; i < numSift; i++)
        {
            if ((num / (n)) != 0)
            {
                baseNum = (num / n) % 10;
                obj = WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/numBset/sift/digit" + i).gameObject;
                spr = (SpriteRenderer)obj.GetComponent(typeof(SpriteRenderer));
                spr.sprite = mainProcessCode.numBSprite[baseNum];
                spr.enabled = true;
            }
            else
            {
                obj = WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/numBset/sift/digit" + i).gameObject;
                spr = (SpriteRenderer)obj.GetComponent(typeof(SpriteRenderer));
                spr.enabled = false;
            }
            // n grows to 10^9 after the ninth pass, which still fits in an int.
            n = n * 10;
        }
        // The loop hides every digit when num is 0, so digit 0 is shown as a single 0 here.
        if (num == 0)
        {
            baseNum = 0;
            obj = WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/numBset/sift/digit" + 0).gameObject;
            spr = (SpriteRenderer)obj.GetComponent(typeof(SpriteRenderer));
            spr.sprite = mainProcessCode.numBSprite[baseNum];
            spr.enabled = true;
        }

        // comma0 appears from four digits (1,000) and comma1 from seven (1,000,000).
        if (num >= 1000)
        {
            obj = WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/numBset/sift/numB_comma0").gameObject;
            spr = (SpriteRenderer)obj.GetComponent(typeof(SpriteRenderer));
            spr.enabled = true;
        }
        else
        {
            obj = WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/numBset/sift/numB_comma0").gameObject;
            spr = (SpriteRenderer)obj.GetComponent(typeof(SpriteRenderer));
            spr.enabled = false;
        }
        if (num >= 1000000)
        {
            obj = WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/numBset/sift/numB_comma1").gameObject;
            spr = (SpriteRenderer)obj.GetComponent(typeof(SpriteRenderer));
            spr.enabled = true;
        }
        else
        {
            obj = WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/numBset/sift/numB_comma1").gameObject;
            spr = (SpriteRenderer)obj.GetComponent(typeof(SpriteRenderer));
            spr.enabled = false;
        }

        // alinement
        var digit = num.ToString().Length;
        // The group's local x is chosen by the length of num as text, so shorter numbers shift
        // further left; a length outside 1 to 9 leaves the position unchanged.
        if (digit == 1)
        {
            var pos = WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/numBset/sift").gameObject.transform.localPosition;
            pos.x = -1.282f;
            WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/numBset/sift").gameObject.transform.localPosition = pos;
        }
        if (digit == 2)
        {
            var pos = WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/numBset/sift").gameObject.transform.localPosition;
            pos.x = -1.141f;
            WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/numBset/sift").gameObject.transform.localPosition = pos;
        }
        if (digit == 3)
        {
            var pos = WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/numBset/sift").gameObject.transform.localPosition;
            pos.x = -0.991f;
            WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/numBset/sift").gameObject.transform.localPosition = pos;
        }
        if (digit == 4)
        {
            var pos = WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/numBset/sift").gameObject.transform.localPosition;
            pos.x = -785 / 1000.0f;
            WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/numBset/sift").gameObject.transform.localPosition = pos;
        }
        if (digit == 5)
        {
            var pos = WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/numBset/sift").gameObject.transform.localPosition;
            pos.x = -0.643f;
            WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/numBset/sift").gameObject.transform.localPosition = pos;
        }
        if (digit == 6)
        {
            var pos = WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/numBset/sift").gameObject.transform.localPosition;
            pos.x = -0.494f;
            WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/numBset/sift").gameObject.transform.localPosition = pos;
        }
        if (digit == 7)
        {
            var pos = WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/numBset/sift").gameObject.transform.localPosition;
            pos.x = -301 / 1000.0f;
            WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/numBset/sift").gameObject.transform.localPosition = pos;
        }
        if (digit == 8)
        {
            var pos = WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/numBset/sift").gameObject.transform.localPosition;
            pos.x = -140 / 1000.0f;
            WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/numBset/sift").gameObject.transform.localPosition = pos;
        }
        if (digit == 9)
        {
            var pos = WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/numBset/sift").gameObject.transform.localPosition;
            pos.x = 0;
            WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/numBset/sift").gameObject.transform.localPosition = pos;
        }
    }

    /// <summary>
    /// Same digit, zero and comma rules as drawNumBInBestScore for the result window, with a
    /// different x shift per digit count (0 for one digit up to 2.6 for nine).
    /// </summary>
    public virtual void drawNumBInResult(int num)
    {
        var i = 0;
        var n = 1;
        var baseNum = 0;
        GameObject obj = null;
        SpriteRenderer spr = null;
        var numSift = 9;

        // draw
        n = 1;
        // Example: 3050 shows digits 0 to 3 as 0, 5, 0, 3 because the test is on num / 10^i, not
        // on the digit, so inner zeros are kept.
        for (i = 0; i < numSift; i++)
        {
            if ((num / (n)) != 0)
            {
                baseNum = (num / n) % 10;
                obj = WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/numBset/sift/digit" + i).gameObject;
                spr = (SpriteRenderer)obj.GetComponent(typeof(SpriteRenderer));
                spr.sprite = mainProcessCode.numBSprite[baseNum];
                spr.enabled = true;
            }
            else
            {
                obj = WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/numBset/sift/digit" + i).gameObject;
                spr = (SpriteRenderer)obj.GetComponent(typeof(SpriteRenderer));
                spr.enabled = false;
            }
            n = n * 10;
        }
        // Zero would otherwise draw nothing, since 0 / 1 is 0 and the loop hides every digit.
        if (num == 0)
        {
            baseNum = 0;
            obj = WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/numBset/sift/digit" + 0).gameObject;
            spr = (SpriteRenderer)obj.GetComponent(typeof(SpriteRenderer));
            spr.sprite = mainProcessCode.numBSprite[baseNum];
            spr.enabled = true;
        }

        if (num >= 1000)
        {
            obj = WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/numBset/sift/numB_comma0").gameObject;
            spr = (SpriteRenderer)obj.GetComponent(typeof(SpriteRenderer));
            spr.enabled = true;
        }
        else
        {
            obj = WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/numBset/sift/numB_comma0").gameObject;
            spr = (SpriteRenderer)obj.GetComponent(typeof(SpriteRenderer));
            spr.enabled = false;
        }
        if (num >= 1000000)
        {
            obj = WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/numBset/sift/numB_comma1").gameObject;
            spr = (SpriteRenderer)obj.GetComponent(typeof(SpriteRenderer));
            spr.enabled = true;
        }
        else
        {
            obj = WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/numBset/sift/numB_comma1").gameObject;
            spr = (SpriteRenderer)obj.GetComponent(typeof(SpriteRenderer));
            spr.enabled = false;
        }

        // alinement
        var digit = num.ToString().Length;
        // Here the offset rises with each extra digit by about 0.3; a length outside 1 to 9 leaves
        // the position unchanged.
        if (digit == 1)
        {
            var pos = WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/numBset/sift").gameObject.transform.localPosition;
            pos.x = 0;
            WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/numBset/sift").gameObject.transform.localPosition = pos;
        }
        if (digit == 2)
        {
            var pos = WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/numBset/sift").gameObject.transform.localPosition;
            pos.x = 0.2991f;
            WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/numBset/sift").gameObject.transform.localPosition = pos;
        }
        if (digit == 3)
        {
            var pos = WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/numBset/sift").gameObject.transform.localPosition;
            pos.x = 0.598f;
            WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/numBset/sift").gameObject.transform.localPosition = pos;
        }
        if (digit == 4)
        {
            var pos = WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/numBset/sift").gameObject.transform.localPosition;
            pos.x = 1;
            WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/numBset/sift").gameObject.transform.localPosition = pos;
        }
        if (digit == 5)
        {
            var pos = WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/numBset/sift").gameObject.transform.localPosition;
            pos.x = 1.302f;
            WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/numBset/sift").gameObject.transform.localPosition = pos;
        }
        if (digit == 6)
        {
            var pos = WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/numBset/sift").gameObject.transform.localPosition;
            pos.x = 1.601f;
            WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/numBset/sift").gameObject.transform.localPosition = pos;
        }
        if (digit == 7)
        {
            var pos = WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/numBset/sift").gameObject.transform.localPosition;
            pos.x = 2;
            WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/numBset/sift").gameObject.transform.localPosition = pos;
        }
        if (digit == 8)
        {
            var pos = WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/numBset/sift").gameObject.transform.localPosition;
            pos.x = 2.299f;
            WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/numBset/sift").gameObject.transform.localPosition = pos;
        }
        if (digit == 9)
        {
            var pos = WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/numBset/sift").gameObject.transform.localPosition;
            pos.x = 2.6f;
            WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/numBset/sift").gameObject.transform.localPosition = pos;
        }
    }

    /// <summary>
    /// Maps a result index to the target stored in dead_target_x. Indexes 0 to 4 map to 0; from 5
    /// on each step subtracts 55, so the value is -46 - 55 × (index - 5): index 7 gives -156 and
    /// index 29 gives -1366. Any other index gives 0.
    /// </summary>
    public virtual void setDeadTargetInResult(int index)
    {
        var y = 0.0f;

        if (index == 0)
            y = 0;
        if (index == 1)
            y = 0;
        if (index == 2)
            y = 0;
        if (index == 3)
            y = 0;
        if (index == 4)
            y = 0;
        if (index == 5)
            y = -46.0f;
        if (index == 6)
            y = -101.0f;
        if (index == 7)
            y = -156.0f;
        if (index == 8)
            y = -211.0f;
        if (index == 9)
            y = -266.0f;
        if (index == 10)
            y = -321.0f;
        if (index == 11)
            y = -376.0f;
        if (index == 12)
            y = -431.0f;
        if (index == 13)
            y = -486.0f;
        if (index == 14)
            y = -541.0f;
        if (index == 15)
            y = -596.0f;
        if (index == 16)
            y = -651.0f;
        if (index == 17)
            y = -706.0f;
        if (index == 18)
            y = -761.0f;
        if (index == 19)
            y = -816.0f;
        if (index == 20)
            y = -871.0f;
        if (index == 21)
            y = -926.0f;
        if (index == 22)
            y = -981.0f;
        if (index == 23)
            y = -1036.0f;
        if (index == 24)
            y = -1091.0f;
        if (index == 25)
            y = -1146.0f;
        if (index == 26)
            y = -1201.0f;
        if (index == 27)
            y = -1256.0f;
        if (index == 28)
            y = -1311.0f;
        if (index == 29)
            y = -1366.0f;

        // Only this field is set; nothing here moves an object toward it.
        WindowCode.dead_target_x = y;
    }

    /// <summary>
    /// Resets the two ranking windows in slots 17 and 18 to their default look: slot 17's content
    /// moved to world y -10 with a fully transparent black_rect, slot 18's content at y 0 with
    /// black_rect fully opaque.
    /// </summary>
    public virtual void ranksDefault()
    {
        // Each slot is touched only if its window exists, so this can be called when either or
        // both ranking windows were never created.
        if (WindowCode.objectWindow[17] != null)
        {
            // World position is set, not local, so the result depends on where the window root
            // sits in the scene.
            var y = -10.0f;
            var pos = WindowCode.objectWindow[17].transform.FindChild("anim/content").gameObject.transform.position;
            pos.y = y;
            WindowCode.objectWindow[17].transform.FindChild("anim/content").gameObject.transform.position = pos;
            ((SpriteRenderer)WindowCode.objectWindow[17].transform.FindChild("anim/black_rect").GetComponent(typeof(SpriteRenderer))).color = new Color(1, 1, 1, 0);
        }

        // Color (1, 1, 1, 1) leaves the sprite's own colors as they are at full alpha.
        if (WindowCode.objectWindow[18] != null)
        {
            var pos = WindowCode.objectWindow[18].transform.FindChild("anim/content").gameObject.transform.position;
            pos.y = 0.0f;
            WindowCode.objectWindow[18].transform.FindChild("anim/content").gameObject.transform.position = pos;
            ((SpriteRenderer)WindowCode.objectWindow[18].transform.FindChild("anim/black_rect").GetComponent(typeof(SpriteRenderer))).color = new Color(1, 1, 1, 1);
        }
    }

    /// <summary>
    /// Stores the index in the shared static field; nothing else happens here.
    /// </summary>
    public virtual void setNewKillIndex(int index)
    {
        WindowCode.new_kill_index = index;
    }

    /// <summary>
    /// Empty; it does nothing when called.
    /// </summary>
    public virtual void Main()
    {
    }

}
