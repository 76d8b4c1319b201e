/*
 * Declares the constants and static fields shared by the partial class, and Start prepares the
 * app: it fixes the frame rate, sets up three ad spots, finds three system components, loads saved
 * data and begins the intro. Nearly all state is static, so every partial file and every instance
 * reads and writes the same values, and those values outlive scene loads. Parallel per-object
 * arrays use matching lengths (42 per ball, 21 per coin, fly and delete slot), so index i in one
 * refers to the same slot in the others. connectionCode, windowCode and soundCode are assigned in
 * Start and stay null until it has run.
 */
using UnityEngine;
using System;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[Serializable]
public partial class MainProcessCode : MonoBehaviour
{

	/// <summary>
	/// The partner and media ids go into every ad registration in Start, while each spot id names
	/// one slot: spot 0 is registered inline and shown as a banner, spots 1 and 2 are registered as
	/// full-screen.
	/// </summary>
	[NonSerialized]
	public const string IMOBILE_PARTNER_ID = "IMOBILE_PARTNER_ID_PLACEHOLDER";
	[NonSerialized]
	public const string IMOBILE_MEDIA_ID = "IMOBILE_MEDIA_ID_PLACEHOLDER";
	[NonSerialized]
	public const string IMOBILE_SPOT_ID_0 = "IMOBILE_SPOT_ID_0_PLACEHOLDER";
	[NonSerialized]
	public const string IMOBILE_SPOT_ID_1 = "IMOBILE_SPOT_ID_1_PLACEHOLDER";
	[NonSerialized]
	public const string IMOBILE_SPOT_ID_2 = "IMOBILE_SPOT_ID_2_PLACEHOLDER";

	[NonSerialized]
	public const string SITE_URL_HELP = "http://app-maker.example/products/app/sengoku/index.html";
	[NonSerialized]
	public const string SITE_URL_STRAWBERRY_IOS_APPS = "http://app-maker.example/products/app/download/ios.html";
	[NonSerialized]
	public const string SITE_URL_STRAWBERRY_ANDROID_APPS = "https://play.google.com/store/apps/developer?id=SampleDeveloper";

	/// <summary>
	/// IOS_DOWNLOAD and ANDROID_DOWNLOAD are concatenated into all eight
	/// SOCIAL_MESSAGE_SANDWICH_UNDER strings below, so editing either link changes every share
	/// text.
	/// </summary>
	[NonSerialized]
	public const string IOS_DOWNLOAD = "https://itunes.apple.com/us/app/sengokuarashi/id1137342118?l=ja&ls=1&mt=8";
	[NonSerialized]
	public const string ANDROID_DOWNLOAD = "https://play.google.com/store/apps/details?id=com.example.app.sengoku_arashi";
	[NonSerialized]
	public const string ANDROID_FACEBOOK_USE_DOWNLOAD = "http://market.android.com/details?id=com.example.app.sengoku_arashi";
	/// <summary>
	/// REVIEW_URL_IOS holds exactly the same text as IOS_DOWNLOAD, while REVIEW_URL_ANDROID is
	/// ANDROID_DOWNLOAD with one extra query parameter appended.
	/// </summary>
	[NonSerialized]
	public const string REVIEW_URL_IOS = "https://itunes.apple.com/us/app/sengokuarashi/id1137342118?l=ja&ls=1&mt=8";
	[NonSerialized]
	public const string REVIEW_URL_ANDROID = "https://play.google.com/store/apps/details?id=com.example.app.sengoku_arashi&hl=ja";
	
	/// <summary>
	/// Share texts come in two halves: a TOP prefix and the UNDER suffix with the same index.
	/// Prefixes 0 to 2 end with an opening 『 and suffixes 0 to 2 begin with the closing 』, so a
	/// value goes between them, e.g. TOP_1 + 1234 + UNDER_1 gives 『1234点』 because suffix 1 also
	/// carries the 点 unit.
	/// </summary>
	[NonSerialized]
	public const string SOCIAL_MESSAGE_SANDWICH_TOP_IOS_0 = "【戦国の嵐】全国ランキング『";
	[NonSerialized]
	public const string SOCIAL_MESSAGE_SANDWICH_TOP_IOS_1 = "【戦国の嵐】ベストスコア『";
	[NonSerialized]
	public const string SOCIAL_MESSAGE_SANDWICH_TOP_IOS_2 = "【戦国の嵐】『";
	[NonSerialized]
	public const string SOCIAL_MESSAGE_SANDWICH_TOP_IOS_3 = "【戦国の嵐】";
	/// <summary>
	/// These suffixes are static readonly rather than const, so each is built once during type
	/// initialization. The iOS variants put the iOS link before the Android link.
	/// </summary>
	[NonSerialized]
	public readonly static string SOCIAL_MESSAGE_SANDWICH_UNDER_IOS_0 =
		"』達成！\n" +
		"天下統一を目指せ！戦国爽快パズル！\n" +
		"iOS版\n" +
		"" + IOS_DOWNLOAD + "\n" +
		"Android版\n" +
		"" + ANDROID_DOWNLOAD + "\n" +
		"#戦国の嵐 ";
	[NonSerialized]
	public readonly static string SOCIAL_MESSAGE_SANDWICH_UNDER_IOS_1 =
		"点』達成！\n" +
		"天下統一を目指せ！戦国爽快パズル！\n" +
		"iOS版\n" +
		"" + IOS_DOWNLOAD + "\n" +
		"Android版\n" +
		"" + ANDROID_DOWNLOAD + "\n" +
		"#戦国の嵐 ";
	[NonSerialized]
	public readonly static string SOCIAL_MESSAGE_SANDWICH_UNDER_IOS_2 =
		"』を撃破！\n" +
		"天下統一を目指せ！戦国爽快パズル！\n" +
		"iOS版\n" +
		"" + IOS_DOWNLOAD + "\n" +
		"Android版\n" +
		"" + ANDROID_DOWNLOAD + "\n" +
		"#戦国の嵐 ";
	/// <summary>
	/// Suffix 3 starts with a bare newline because prefix 3 opens no bracket that needs closing.
	/// </summary>
	[NonSerialized]
	public readonly static string SOCIAL_MESSAGE_SANDWICH_UNDER_IOS_3 =
		"\n" +
		"天下統一を目指せ！戦国爽快パズル！\n" +
		"iOS版\n" +
		"" + IOS_DOWNLOAD + "\n" +
		"Android版\n" +
		"" + ANDROID_DOWNLOAD + "\n" +
		"#戦国の嵐 ";

	/// <summary>
	/// The Android prefixes are character-for-character identical to the iOS ones. Only the
	/// suffixes differ, and they list the Android link first.
	/// </summary>
	[NonSerialized]
	public const string SOCIAL_MESSAGE_SANDWICH_TOP_ANDROID_0 = "【戦国の嵐】全国ランキング『";
	[NonSerialized]
	public const string SOCIAL_MESSAGE_SANDWICH_TOP_ANDROID_1 = "【戦国の嵐】ベストスコア『";
	[NonSerialized]
	public const string SOCIAL_MESSAGE_SANDWICH_TOP_ANDROID_2 = "【戦国の嵐】『";
	[NonSerialized]
	public const string SOCIAL_MESSAGE_SANDWICH_TOP_ANDROID_3 = "【戦国の嵐】";
	[NonSerialized]
	public readonly static string SOCIAL_MESSAGE_SANDWICH_UNDER_ANDROID_0
    =	"』達成！\n" +
		"天下統一を目指せ！戦国爽快パズル！\n" +
		"Android版\n" +
		"" + ANDROID_DOWNLOAD + "\n" +
		"iOS版\n" +
		"" + IOS_DOWNLOAD + "\n" +
		"#戦国の嵐 ";
	[NonSerialized]
	public readonly static string SOCIAL_MESSAGE_SANDWICH_UNDER_ANDROID_1
    =	"点』達成！\n" +
		"天下統一を目指せ！戦国爽快パズル！\n" +
		"Android版\n" +
		"" + ANDROID_DOWNLOAD + "\n" +
		"iOS版\n" +
		"" + IOS_DOWNLOAD + "\n" +
		"#戦国の嵐 ";
	[NonSerialized]
	public readonly static string SOCIAL_MESSAGE_SANDWICH_UNDER_ANDROID_2
    =	"』を撃破！\n" +
		"天下統一を目指せ！戦国爽快パズル！\n" +
		"Android版\n" +
		"" + ANDROID_DOWNLOAD + "\n" +
		"iOS版\n" +
		"" + IOS_DOWNLOAD + "\n" +
		"#戦国の嵐 ";
	[NonSerialized]
	public readonly static string SOCIAL_MESSAGE_SANDWICH_UNDER_ANDROID_3
    =	"\n" +
		"天下統一を目指せ！戦国爽快パズル！\n" +
		"Android版\n" +
		"" + ANDROID_DOWNLOAD + "\n" +
		"iOS版\n" +
		"" + IOS_DOWNLOAD + "\n" +
		"#戦国の嵐 ";
	
	/// <summary>
	/// Switches read by other parts of the class. Being const, they cannot be changed at runtime or
	/// from the Inspector.
	/// </summary>
	[NonSerialized]
	public const bool RESET_DATA = false;
	[NonSerialized]
	public const bool DUMMY_BUY_GOLDS = false;
	[NonSerialized]
	public const bool DEBUG_ENEMY_HP = false;
	[NonSerialized]
	public const float DEBUG_ATTACK_POWER = 1;

	/// <summary>
	/// Length of one round in seconds.
	/// </summary>
	[NonSerialized]
	public const float FULL_GAME_TIME = 60;
	[NonSerialized]
	public const float COMBO_LIFE_TIME = 2;
	
	[NonSerialized]
	public const int ADD_COIN_LATER = 4;
	[NonSerialized]
	public const int ADD_FLY_LATER = 3;
	
	[NonSerialized]
	public const int CHANGE_SMALL_BOMB_LATER = 7;
	[NonSerialized]
	public const int CHANGE_BIG_BOMB_LATER = 10;
	
	[NonSerialized]
	public const int COMBO_TO_FEVER_COUNT = 7;
	[NonSerialized]
	public const float FEVER_TIME = 7;

	/// <summary>
	/// 9999 is the largest four-digit value. Even two coin totals at PLAYER_COIN_MAX add up to
	/// 199999998, which still fits below int's 2147483647.
	/// </summary>
	[NonSerialized]
	public const int DAMAGE_NUM_MAX = 9999;
	[NonSerialized]
	public const int PLAYER_COIN_MAX = 99999999;
	[NonSerialized]
	public const int PLAYER_GOLD_MAX = 99999;

	[NonSerialized]
	public const float BASIC_DISTANCE = 0.865f;
	[NonSerialized]
	public const float BALL_DOWN_SPEED = 10;
	[NonSerialized]
	public const float UPPER_LIMIT_Y = 2;
	[NonSerialized]
	public const bool BACK_MARKING = false;
	[NonSerialized]
	public const int GRAB_BALL_DELETE_LEN = 3;
	[NonSerialized]
	public const float BALL_HIT_DISTANCE = 0.6f;
	[NonSerialized]
	public const float BALL_DELETE_TIME_DISTANCE = 0.05f;

	/// <summary>
	/// Screen state codes are distinct ints spaced by 1000, and main_state starts at STATE_NULL
	/// (0). A new state needs a value none of these six already uses.
	/// </summary>
	[NonSerialized]
	public const int STATE_NULL = 0;
	[NonSerialized]
	public const int STATE_INTRO = 1000;
	[NonSerialized]
	public const int STATE_MAIN = 2000;
	[NonSerialized]
	public const int STATE_GAME = 3000;
	[NonSerialized]
	public const int STATE_GACHA = 4000;
	[NonSerialized]
	public const int STATE_TUTO_START = 5000;

	/// <summary>
	/// BALL_NULL is 0, the default of a new int array, so a ball_status slot that was never
	/// assigned reads as BALL_NULL.
	/// </summary>
	[NonSerialized]
	public const int BALL_NULL = 0;
	[NonSerialized]
	public const int BALL_WAIT = 1000;
	[NonSerialized]
	public const int BALL_FREE = 2000;
	[NonSerialized]
	public const int BALL_OFF = 3000;
	[NonSerialized]
	public const int BALL_BLIND = 4000;
	[NonSerialized]
	public const int BALL_ATTACK = 5000;
	/// <summary>
	/// BALL_MAX (42) equals the length of every per-ball array below, such as ball_status,
	/// ball_timer, grab_ball_array and objectBallBase. Those arrays repeat the literal 42, so
	/// changing BALL_MAX alone does not resize them.
	/// </summary>
	[NonSerialized]
	public const int BALL_MAX = 42;
	/// <summary>
	/// 10 matches the length of ballDefaultSprite and game_ten_count.
	/// </summary>
	[NonSerialized]
	public const int BALL_TYPE_MAX = 10;

	/// <summary>
	/// The coin, fly and delete codes follow the same pattern with 0 as the NULL code. Their
	/// 21-slot pools match the literal 21 used for coin_, fly_, delete_, objectCoinBase and the
	/// effect arrays.
	/// </summary>
	[NonSerialized]
	public const int COIN_NULL = 0;
	[NonSerialized]
	public const int COIN_OFF = 1000;
	[NonSerialized]
	public const int COIN_MARK = 2000;
	[NonSerialized]
	public const int COIN_POPUP = 3000;
	[NonSerialized]
	public const int COIN_MOVE = 4000;
	[NonSerialized]
	public const int COIN_MAX = 21;

	[NonSerialized]
	public const int FLY_NULL = 0;
	[NonSerialized]
	public const int FLY_OFF = 1000;
	[NonSerialized]
	public const int FLY_MARK = 2000;
	[NonSerialized]
	public const int FLY_MOVE = 3000;
	[NonSerialized]
	public const int FLY_MAX = 21;

	[NonSerialized]
	public const int DELETE_NULL = 0;
	[NonSerialized]
	public const int DELETE_ON = 1000;
	[NonSerialized]
	public const int DELETE_OFF = 2000;
	[NonSerialized]
	public const int DELETE_MAX = 21;

	/// <summary>
	/// 40 matches the length of data_member_unlock, data_member_plus and tumbernailSprite.
	/// </summary>
	[NonSerialized]
	public const int MEMBER_MAX = 40;
	[NonSerialized]
	public const int WEAPON_MAX = 50;

	/// <summary>
	/// The data_ fields start at zero or empty. Start reads data_player_name right after loadData
	/// and calls saveData while it is still empty.
	/// </summary>
	[NonSerialized]
	public static int data_setting_bgm;
	[NonSerialized]
	public static int data_setting_se;
	[NonSerialized]
	public static int data_tuto_state;
	[NonSerialized]
	public static int data_review;
	[NonSerialized]
	public static int data_player_level;
	[NonSerialized]
	public static int data_player_exp;
	[NonSerialized]
	public static int data_player_coin;
	[NonSerialized]
	public static int data_player_gold;
	[NonSerialized]
	public static int data_player_weapon;
	[NonSerialized]
	public static float data_player_life;
	[NonSerialized]
	public static int data_player_best_score;
	[NonSerialized]
	public static int data_player_enemy_open;
	[NonSerialized]
	public static int data_player_enemy_dead;
	[NonSerialized]
	public static int data_player_timestamp;
	/// <summary>
	/// Initialized to string.Empty rather than null because Start compares it with string.Empty. A
	/// null value would fail that comparison and skip the first saveData.
	/// </summary>
	[NonSerialized]
	public static string data_player_name = string.Empty;
	[NonSerialized]
	public static string data_player_uuid = string.Empty;
	[NonSerialized]
	public static int[] data_player_local_score = new int[80];
	[NonSerialized]
	public static int[] data_member_unlock = new int[40];
	[NonSerialized]
	public static int[] data_member_plus = new int[40];
	[NonSerialized]
	public static int[] data_leader_unlock = new int[3];
	[NonSerialized]
	public static int[] data_leader_chara = new int[3];
	[NonSerialized]
	public static int data_history_buy_coin;
	[NonSerialized]
	public static int data_history_buy_gold;
	[NonSerialized]
	public static int data_history_get_coin;
	[NonSerialized]
	public static int data_history_get_gold;
	[NonSerialized]
	public static int data_sync;
	[NonSerialized]
	public static int ad_push_setting_count;
	[NonSerialized]
	public static int ad_push_pause_count;
	[NonSerialized]
	public static int ad_push_rank_page_change_count;
	
	[NonSerialized]
	public static float suspend_time;
	[NonSerialized]
	public static float suspend_start_time;
	[NonSerialized]
	public static float sleep_time;
	[NonSerialized]
	public static int twitter_count;
	[NonSerialized]
	public static float update_count;
	[NonSerialized]
	public static float one_sec;
	[NonSerialized]
	public static bool in_main_check;
	[NonSerialized]
	public static int in_main;
	[NonSerialized]
	public static int ranking_point;
	[NonSerialized]
	public static int sub_state;
	[NonSerialized]
	public static float wait_timer;
	[NonSerialized]
	public static int se_count;

	[NonSerialized]
	public static int tuto_step;

	[NonSerialized]
	public static int change_state;
	[NonSerialized]
	public static float change_state_timer;

	[NonSerialized]
	public static int wait_to_game;
	[NonSerialized]
	public static float wait_to_game_timer;

	[NonSerialized]
	public static int transaction_state_main;
	[NonSerialized]
	public static int transaction_window_law;
	[NonSerialized]
	public static int transaction_window_shop_life;
	[NonSerialized]
	public static int transaction_shop;
	[NonSerialized]
	public static int item_use_coin;
	[NonSerialized]
	public static int item_draw_coin;
	[NonSerialized]
	public static bool item_score;
	[NonSerialized]
	public static bool item_exp;
	[NonSerialized]
	public static bool item_time;
	[NonSerialized]
	public static bool item_color;
	[NonSerialized]
	public static bool item_all;

	/// <summary>
	/// Starts at FULL_GAME_TIME (60). As a static field it keeps whatever was last written across
	/// scene loads, so this initializer applies only once per app run.
	/// </summary>
	[NonSerialized]
	public static float game_timer = FULL_GAME_TIME;
	[NonSerialized]
	public static float game_ball_down_speed;
	[NonSerialized]
	public static float game_ball_down_slow_timer;
	[NonSerialized]
	public static float game_ball_down_slow;
	[NonSerialized]
	public static bool game_time_up;
	[NonSerialized]
	public static bool game_bonus;
	[NonSerialized]
	public static bool game_bomb;
	[NonSerialized]
	public static int game_coin;
	[NonSerialized]
	public static int game_score;
	[NonSerialized]
	public static int game_score_keep;
	[NonSerialized]
	public static int game_level_bonus;
	[NonSerialized]
	public static int game_exp;
	[NonSerialized]
	public static int game_combo;
	[NonSerialized]
	public static float game_combo_timer;
	[NonSerialized]
	public static int game_combo_offset_count;
	[NonSerialized]
	public static int game_combo_max;
	[NonSerialized]
	public static int game_fever;
	[NonSerialized]
	public static int game_fever_first;
	[NonSerialized]
	public static float game_fever_timer;
	[NonSerialized]
	public static bool game_keep_line;
	[NonSerialized]
	public static int[] game_ten_count = new int[10];
	/// <summary>
	/// -1 marks "no index", since valid array positions start at 0.
	/// </summary>
	[NonSerialized]
	public static int game_bomb_index = -1;

	[NonSerialized]
	public static int change_back_count;
	[NonSerialized]
	public static float change_back_timer;
	[NonSerialized]
	public static float enemy_attack_timer;
	[NonSerialized]
	public static bool enemy_attack_flag;
	[NonSerialized]
	public static int enemy_attack_beam_on;
	[NonSerialized]
	public static float enemy_attack_beam_end_x;
	[NonSerialized]
	public static float enemy_attack_beam_end_y;
	[NonSerialized]
	public static float enemy_attack_beam_velocity_x;
	[NonSerialized]
	public static float enemy_attack_beam_velocity_y;

	[NonSerialized]
	public static int enemy_id;
	[NonSerialized]
	public const int ENEMY_MAX = 30;
	[NonSerialized]
	public static int enemy_hp;
	[NonSerialized]
	public static int enemy_max_hp;
	[NonSerialized]
	public static int enemy_damage;
	[NonSerialized]
	public static int enemy_state;
	[NonSerialized]
	public static float enemy_state_timer;
	[NonSerialized]
	public static bool enemy_clear;
	[NonSerialized]
	public static int enemy_open;
	[NonSerialized]
	public static int enemy_dead;
	/// <summary>
	/// Starts at -1, which differs from enemy_dead's starting value of 0.
	/// </summary>
	[NonSerialized]
	public static int old_enemy_dead = -1;
	[NonSerialized]
	public static float enemy_new_timer;
	/// <summary>
	/// 10 entries, matching the 10 slots of objectDamageNumBase.
	/// </summary>
	[NonSerialized]
	public static int[] damage_num_array = new int[10];
	[NonSerialized]
	public static float damage_num_timer;
	[NonSerialized]
	public static int damage_num_use_object_count;
	[NonSerialized]
	public static float damage_num_anim_end_timer;
	/// <summary>
	/// Sized 42 like the ball arrays, so it can hold every ball index at once.
	/// </summary>
	[NonSerialized]
	public static int[] grab_ball_array = new int[42];
	[NonSerialized]
	public static int grab_ball_count;
	[NonSerialized]
	public static int[] fever_ball_array = new int[42];
	[NonSerialized]
	public static int[] ball_status = new int[42];
	[NonSerialized]
	public static int[] ball_type = new int[42];
	[NonSerialized]
	public static float[] ball_timer = new float[42];
	[NonSerialized]
	public static int[] ball_change = new int[42];
	[NonSerialized]
	public static int[] ball_line = new int[42];
	[NonSerialized]
	public static int zoom_ball_index;
	[NonSerialized]
	public static float ball_keep_off_timer;
	[NonSerialized]
	public static int[] vertical_count_array = new int[7];
	[NonSerialized]
	public static int busyo_ball_use_index;
	[NonSerialized]
	public static int[] busyo_ball_array = new int[3];
	[NonSerialized]
	public static int busyo_ball_count;
	[NonSerialized]
	public static int busyo_ball_on;
	[NonSerialized]
	public static int busyo_ball_last_index;
	[NonSerialized]
	public static int busyo_ball_off_on;
	[NonSerialized]
	public static int busyo_ball_off_index;
	[NonSerialized]
	public static float busyo_ball_off_timer;

	[NonSerialized]
	public static int gacha_type;
	[NonSerialized]
	public static int gacha_normal_get_type;
	[NonSerialized]
	public static int gacha_normal_get_coin;
	
	/// <summary>
	/// Each public prefab field is serialized and set on the component. It sits beside a static
	/// GameObject field of the same stem, which the class shares across its partial files.
	/// </summary>
	public GameObject prefabFadeBase;
	[NonSerialized]
	public static GameObject objectFadeBase;
	public GameObject prefabIntroBase;
	[NonSerialized]
	public static GameObject objectIntroBase;
	public GameObject prefabMainBase;
	[NonSerialized]
	public static GameObject objectMainBase;
	public GameObject prefabMainHeaderBase;
	[NonSerialized]
	public static GameObject objectMainHeaderBase;
	public GameObject prefabGameBase;
	[NonSerialized]
	public static GameObject objectGameBase;
	public GameObject prefabGachaBase;
	[NonSerialized]
	public static GameObject objectGachaBase;
	public GameObject prefabTutoStartBase;
	[NonSerialized]
	public static GameObject objectTutoStartBase;
	public GameObject prefabBallBase;
	/// <summary>
	/// The literal 42 matches BALL_MAX, as do the line and joint arrays below.
	/// </summary>
	[NonSerialized]
	public static GameObject[] objectBallBase = new GameObject[42];
	public GameObject prefabLineBase;
	[NonSerialized]
	public static GameObject[] objectLineBase = new GameObject[42];
	public GameObject prefabJointBase;
	[NonSerialized]
	public static GameObject[] objectJointBase = new GameObject[42];
	public GameObject prefabCoinBase;
	[NonSerialized]
	public static GameObject[] objectCoinBase = new GameObject[21];
	/// <summary>
	/// REPAIR_SPEED and COIN_MOVE_END_Y are static readonly while their neighbours are const. They
	/// read the same, but a readonly value is looked up at runtime instead of being inlined at each
	/// use.
	/// </summary>
	[NonSerialized]
	public static readonly float REPAIR_SPEED = 720;
	[NonSerialized]
	public const float COIN_MOVE_END_X = 1.5f;
	[NonSerialized]
	public static readonly float COIN_MOVE_END_Y = -4.25f;
	[NonSerialized]
	public const float FLY_MOVE_END_X = 0.75f;
	[NonSerialized]
	public const float FLY_MOVE_END_Y = 3.5f;
	public GameObject prefabEffectFlyBase;
	[NonSerialized]
	public static GameObject[] objectEffectFly = new GameObject[21];
	public GameObject prefabEffectDeleteBase;
	[NonSerialized]
	public static GameObject[] objectEffectDelete = new GameObject[21];

	[NonSerialized]
	public static int[] coin_status = new int[21];
	[NonSerialized]
	public static float[] coin_timer = new float[21];
	[NonSerialized]
	public static int[] coin_index = new int[21];
	[NonSerialized]
	public static float[] coin_velocity_x = new float[21];
	[NonSerialized]
	public static float[] coin_velocity_y = new float[21];
	[NonSerialized]
	public static int[] fly_status = new int[21];
	[NonSerialized]
	public static float[] fly_timer = new float[21];
	[NonSerialized]
	public static int[] fly_index = new int[21];
	[NonSerialized]
	public static float[] fly_velocity_x = new float[21];
	[NonSerialized]
	public static float[] fly_velocity_y = new float[21];
	[NonSerialized]
	public static int[] fly_power = new int[21];
	[NonSerialized]
	public static int[] fly_count = new int[21];
	[NonSerialized]
	public static int[] delete_status = new int[21];
	[NonSerialized]
	public static float[] delete_timer = new float[21];

	public GameObject prefabEffectAttackBase;
	[NonSerialized]
	public static GameObject objectEffectAttackBase;
	public GameObject prefabEffectDeadBase;
	[NonSerialized]
	public static GameObject objectEffectDeadBase;
	public GameObject prefabEffectEnemyAttackBase;
	[NonSerialized]
	public static GameObject objectEffectEnemyAttackBase;
	public GameObject prefabEffectEnemyAttackBeamBase;
	[NonSerialized]
	public static GameObject objectEffectEnemyAttackBeamBase;
	public GameObject prefabEffectArashiBase;
	[NonSerialized]
	public static GameObject objectEffectArashiBase;
	public GameObject prefabEffectRainBase;
	[NonSerialized]
	public static GameObject objectEffectRainBase;
	public GameObject prefabDamageNumBase;
	[NonSerialized]
	public static GameObject[] objectDamageNumBase = new GameObject[10];

	public GameObject prefabTutoGameBase;
	[NonSerialized]
	public static GameObject objectTutoGameBase;
	public GameObject prefabTutoFingerBase;
	[NonSerialized]
	public static GameObject objectTutoFingerBase;

	/// <summary>
	/// The initializer only sets a default length. Unity replaces these serialized arrays with the
	/// size and contents saved on the component.
	/// </summary>
	public Sprite[] ballDefaultSprite = new Sprite[10];
	public Sprite[] numASprite = new Sprite[10];
	public Sprite[] numBSprite = new Sprite[10];
	public Sprite[] numCSprite = new Sprite[10];
	/// <summary>
	/// Renderer and animation caches sized per ball. srComboLine has its own length of 6.
	/// </summary>
	[NonSerialized]
	public static SpriteRenderer[] srBallDefault = new SpriteRenderer[42];
	[NonSerialized]
	public static SpriteRenderer[] srBallSelected = new SpriteRenderer[42];
	[NonSerialized]
	public static Animation[] animBallDefault = new Animation[42];
	[NonSerialized]
	public static SpriteRenderer[] srComboLine = new SpriteRenderer[6];

	public Sprite menuCardOffSprite;
	public Sprite[] tumbernailSprite = new Sprite[40];
	public Sprite[] memberPlusSprite = new Sprite[10];
	/// <summary>
	/// -1 means no list entry is selected, since real entries start at index 0. The same convention
	/// applies to the *_selected fields further down.
	/// </summary>
	[NonSerialized]
	public static int ui_member_list_input = -1;
	[NonSerialized]
	public static int ui_member_select_input = -1;
	[NonSerialized]
	public static int ui_weapon_list_input = -1;

	[NonSerialized]
	public static string input_name = string.Empty;
	[NonSerialized]
	public static bool draw_name = true;

	[NonSerialized]
	public static TextMesh textMeshTime;
	[NonSerialized]
	public static TextMesh textMeshCoin;
	[NonSerialized]
	public static TextMesh textMeshScore;
	[NonSerialized]
	public static TextMesh textMeshHeaderCoin;
	[NonSerialized]
	public static TextMesh textMeshHeaderLv;
	[NonSerialized]
	public static TextMesh textMeshHeaderPercent;
	[NonSerialized]
	public static Slider sliderHeader;

	[NonSerialized]
	public static int main_state = STATE_NULL;
	[NonSerialized]
	public static int member_list_selected = -1;
	[NonSerialized]
	public static int member_slot_selected = -1;
	[NonSerialized]
	public static int buy_coin_selected = -1;
	[NonSerialized]
	public static int buy_gold_selected = -1;

	[NonSerialized]
	public static bool result_draw_header_old;
	[NonSerialized]
	public static int result_draw_header_old_exp;
	[NonSerialized]
	public static int result_draw_header_old_coin;
	[NonSerialized]
	public static int result_level;
	[NonSerialized]
	public static int result_level_coin;
	[NonSerialized]
	public static int result_level_gold;
	[NonSerialized]
	public static int result_count;
	[NonSerialized]
	public static int result_score;
	[NonSerialized]
	public static float result_score_one;
	[NonSerialized]
	public static int result_coin;
	[NonSerialized]
	public static float result_coin_one;
	[NonSerialized]
	public static int result_exp;
	[NonSerialized]
	public static float result_exp_one;
	[NonSerialized]
	public static int result_popup;
	[NonSerialized]
	public static int result_popup_page;
	[NonSerialized]
	public static int result_rank_push;
	[NonSerialized]
	public static int result_split = 120;
	
	/// <summary>
	/// These three references are filled in Start from GameObjects found by path.
	/// </summary>
	[NonSerialized]
	public static ConnectionCode connectionCode;
	[NonSerialized]
	public static WindowCode windowCode;
	[NonSerialized]
	public static SoundCode soundCode;
	[NonSerialized]
	public static bool force_pause;

	/// <summary>
	/// Holds the id returned by show for the banner. It is kept static so the same banner can be
	/// addressed after Start.
	/// </summary>
	[NonSerialized]
	public static int adViewId;

	/// <summary>
	/// Unity calls Start once, before the component's first Update. The steps run in order: frame
	/// settings, then ads, then component lookup, sound setup, data load and finally the intro.
	/// </summary>
	public virtual void Start()
	{
		// vSyncCount must be 0 because Unity ignores targetFrameRate while vSync is on. timeScale
		// is a global setting that survives scene loads, so it is set to 1 here.
		float timeFPS = 60;
		Time.timeScale = 1;
		Application.targetFrameRate = (int)timeFPS;
		UnityEngine.QualitySettings.vSyncCount = 0;

		//AD$ INITIAL
		IMobileSdkAdsUnityPlugin.registerInline(IMOBILE_PARTNER_ID, IMOBILE_MEDIA_ID, IMOBILE_SPOT_ID_0);
		IMobileSdkAdsUnityPlugin.start(IMOBILE_SPOT_ID_0);
		// The inline spot is registered and started before show. show returns the view id, and
		// setVisibility(false) hides that banner immediately after creation.
		adViewId = IMobileSdkAdsUnityPlugin.show(IMOBILE_SPOT_ID_0, IMobileSdkAdsUnityPlugin.AdType.Banner,
			IMobileSdkAdsUnityPlugin.AdAlignPosition.Center, IMobileSdkAdsUnityPlugin.AdValignPosition.Bottom);
		IMobileSdkAdsUnityPlugin.setVisibility(adViewId, false);
		// Each full-screen spot follows the same register-then-start order as the inline spot.
		IMobileSdkAdsUnityPlugin.registerFullScreen(IMOBILE_PARTNER_ID, IMOBILE_MEDIA_ID, IMOBILE_SPOT_ID_1);
		IMobileSdkAdsUnityPlugin.start(IMOBILE_SPOT_ID_1);
		IMobileSdkAdsUnityPlugin.registerFullScreen(IMOBILE_PARTNER_ID, IMOBILE_MEDIA_ID, IMOBILE_SPOT_ID_2);
		IMobileSdkAdsUnityPlugin.start(IMOBILE_SPOT_ID_2);

		//Game Initial
		connectionCode = (ConnectionCode)GameObject.Find("System/ConnectionCode").GetComponent(typeof(ConnectionCode));
		// If the System object or its child is missing, Find returns null and GetComponent throws
		// NullReferenceException, which aborts the rest of Start.
		windowCode = (WindowCode)GameObject.Find("System/WindowCode").GetComponent(typeof(WindowCode));
		soundCode = (SoundCode)GameObject.Find("System/SoundCode").GetComponent(typeof(SoundCode));
		// soundCode is found just above, and setupSound is the first call made on it.
		soundCode.setupSound();
		// loadData must run before the check below, which reads the loaded data_player_name.
		loadData();
		// A name still empty after loading triggers saveData, so a launch with no stored name
		// writes the current data once.
		if (data_player_name == string.Empty) saveData();
		// Runs after setupSound and loadData, so both have completed by the time volumes are
		// applied.
		setAllVolume();
		// Called last, once ads, components, sound and data are all set up.
		initIntro();
	}

}
