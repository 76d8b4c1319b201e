/*
 * Turns the first touch, or the left mouse button in the mouse branch, into per-frame codes in the
 * static input_status array. It also records screen and world positions for press, drag and
 * release. Update finds each point's collider through the main camera and 2D physics. Objects
 * named BUTTON_BALL_ plus a number yield a ball code on press or drag, while other sprites are
 * tinted grey while held and kept in hitObject2D. On release over a collider, checkEndedOrUp
 * compares the held object's name with the release target's to pick a button code, then the tint
 * is restored; other code reads the statics and sets mode and pass through setMode and setPass.
 */
using UnityEngine;
using System;

[Serializable]
public class InputCode : MonoBehaviour
{
	/// <summary>
	/// World point of the current touch or cursor; ScreenToWorldPoint returns a Vector3 and the
	/// assignment keeps only x and y.
	/// </summary>
	private Vector2 tapPoint2D;
	private Collider2D collision2D;
	private RaycastHit2D hit2D;
	/// <summary>
	/// The object pressed and tinted grey on the down frame, kept across frames until release or
	/// until the pointer leaves every collider; a release yields a button code only while this is
	/// set.
	/// </summary>
	private GameObject hitObject2D;
	/// <summary>
	/// first and last are the start and end indices of the number after the final underscore in a
	/// BUTTON_BALL_ name, used for Substring.
	/// </summary>
	private int first;
	private int last;
	/// <summary>
	/// Found in Start and used in every branch of Update, so Start must run before the first
	/// Update.
	/// </summary>
	private Camera Camera;
	[System.NonSerialized]
	public static GameObject selectedGameObject;
	[System.NonSerialized]
	public const int MODE_SINGLE = 0;
	[System.NonSerialized]
	public const int MODE_DOUBLE = 1000;
	[System.NonSerialized]
	public const int INPUT_NULL = 0;
	[System.NonSerialized]
	public const int INPUT_DOWN = 1000;
	[System.NonSerialized]
	public const int INPUT_DOWNING = 2000;
	[System.NonSerialized]
	public const int INPUT_UP = 3000;
	[System.NonSerialized]
	public const int INPUT_BUTTON_BALL = 10000000;
	[System.NonSerialized]
	public const int INPUT_BUTTON_OK = 20000000;
	[System.NonSerialized]
	public const int INPUT_BUTTON_CANCEL = 20000001;
	[System.NonSerialized]
	public const int INPUT_BUTTON_PLAY = 20000002;
	[System.NonSerialized]
	public const int INPUT_BUTTON_SETTING = 20000003;
	[System.NonSerialized]
	public const int INPUT_BUTTON_CLOSE = 20000004;
	[System.NonSerialized]
	public const int INPUT_BUTTON_AGREEMENT = 20000005;
	[System.NonSerialized]
	public const int INPUT_BUTTON_LAW = 20000006;
	[System.NonSerialized]
	public const int INPUT_BUTTON_MEMBER = 20000007;
	[System.NonSerialized]
	public const int INPUT_BUTTON_CHARA0 = 20000008;
	[System.NonSerialized]
	public const int INPUT_BUTTON_CHARA1 = 20000009;
	[System.NonSerialized]
	public const int INPUT_BUTTON_CHARA2 = 20000010;
	[System.NonSerialized]
	public const int INPUT_BUTTON_BUY_HISTORY = 20000011;
	[System.NonSerialized]
	public const int INPUT_BUTTON_GACHA = 20000012;
	[System.NonSerialized]
	public const int INPUT_BUTTON_GACHA2 = 30000000;
	[System.NonSerialized]
	public const int INPUT_BUTTON_PAUSE = 20000013;
	[System.NonSerialized]
	public const int INPUT_BUTTON_MAIN = 20000014;
	[System.NonSerialized]
	public const int INPUT_BUTTON_POWER_UP = 20000015;
	[System.NonSerialized]
	public const int INPUT_BUTTON_CHECK = 20000016;
	[System.NonSerialized]
	public const int INPUT_BUTTON_RANK = 20000017;
	[System.NonSerialized]
	public const int INPUT_BUTTON_RANK_SELF = 20000018;
	[System.NonSerialized]
	public const int INPUT_BUTTON_RANK_GLOBAL = 20000019;
	[System.NonSerialized]
	public const int INPUT_BUTTON_SHARE = 20000020;
	[System.NonSerialized]
	public const int INPUT_BUTTON_TWITTER = 20000021;
	[System.NonSerialized]
	public const int INPUT_BUTTON_FACEBOOK = 20000022;
	[System.NonSerialized]
	public const int INPUT_BUTTON_BGM_ON = 20000023;
	[System.NonSerialized]
	public const int INPUT_BUTTON_BGM_OFF = 20000024;
	[System.NonSerialized]
	public const int INPUT_BUTTON_SE_ON = 20000025;
	[System.NonSerialized]
	public const int INPUT_BUTTON_SE_OFF = 20000026;
	[System.NonSerialized]
	public const int INPUT_BUTTON_SET_SCORE = 20000027;
	[System.NonSerialized]
	public const int INPUT_BUTTON_SET_EXP = 20000028;
	[System.NonSerialized]
	public const int INPUT_BUTTON_SET_TIME = 20000029;
	[System.NonSerialized]
	public const int INPUT_BUTTON_SET_COLOR = 20000030;
	[System.NonSerialized]
	public const int INPUT_BUTTON_SET_ALL = 30000001;
	[System.NonSerialized]
	public const int INPUT_BUTTON_PLUS_LIFE = 20000031;
	[System.NonSerialized]
	public const int INPUT_BUTTON_MONEY_LAW = 20000032;
	[System.NonSerialized]
	public const int INPUT_BUTTON_PLUS_COIN = 20000033;
	[System.NonSerialized]
	public const int INPUT_BUTTON_PLUS_GOLD = 20000034;
	[System.NonSerialized]
	public const int INPUT_BUTTON_RESET = 20000035;
	[System.NonSerialized]
	public const int INPUT_BUTTON_GAME_PLAY = 20000036;
	[System.NonSerialized]
	public const int INPUT_BUTTON_POPUP_CLOSE = 20000037;
	[System.NonSerialized]
	public const int INPUT_BUTTON_POPULAR = 20000038;
	[System.NonSerialized]
	public const int INPUT_BUTTON_PAGE_FORWARD = 20000039;
	[System.NonSerialized]
	public const int INPUT_BUTTON_PAGE_BACK = 20000040;
	[System.NonSerialized]
	public const int INPUT_BUTTON_RETRY = 20000041;
	[System.NonSerialized]
	public const int INPUT_BUTTON_DEVELOPER_APP = 20000042;
	[System.NonSerialized]
	public const int INPUT_BUTTON_TUTO = 20000043;
	[System.NonSerialized]
	public const int INPUT_BUTTON_HELP = 20000044;
	[System.NonSerialized]
	public const int INPUT_BUTTON_NAME_ON = 20000045;
	[System.NonSerialized]
	public const int INPUT_BUTTON_NAME_OFF = 20000046;
	[System.NonSerialized]
	public const int INPUT_BUTTON_SPECIAL_INFO = 20000047;
	[System.NonSerialized]
	public const int INPUT_BUTTON_MEMBER_IN_SPECIAL = 20000048;
	[System.NonSerialized]
	public const int INPUT_BUTTON_BUY0 = 30000000;
	[System.NonSerialized]
	public const int INPUT_BUTTON_BUY1 = 30000001;
	[System.NonSerialized]
	public const int INPUT_BUTTON_BUY2 = 30000002;
	[System.NonSerialized]
	public const int INPUT_BUTTON_BUY3 = 30000003;
	[System.NonSerialized]
	public const int INPUT_BUTTON_BUY4 = 30000004;
	[System.NonSerialized]
	public static int[] input_status = new int[2];
	[System.NonSerialized]
	public static int[] input_downing_status = new int[2];
	[System.NonSerialized]
	public static int[] input_down_x = new int[2];
	[System.NonSerialized]
	public static int[] input_down_y = new int[2];
	[System.NonSerialized]
	public static int[] input_now_x = new int[2];
	[System.NonSerialized]
	public static int[] input_now_y = new int[2];
	[System.NonSerialized]
	public static int[] input_up_x = new int[2];
	[System.NonSerialized]
	public static int[] input_up_y = new int[2];
	[System.NonSerialized]
	public static float[] input_world_down_x = new float[2];
	[System.NonSerialized]
	public static float[] input_world_down_y = new float[2];
	[System.NonSerialized]
	public static float[] input_world_now_x = new float[2];
	[System.NonSerialized]
	public static float[] input_world_now_y = new float[2];
	[System.NonSerialized]
	public static float[] input_world_up_x = new float[2];
	[System.NonSerialized]
	public static float[] input_world_up_y = new float[2];
	[System.NonSerialized]
	public static int mode;
	[System.NonSerialized]
	public static int pass;
	/// <summary>
	/// Selects the branch in Update: 1 reads touches and 0 reads the mouse. Start sets it to 1.
	/// </summary>
	private int input_type;
	public virtual void Start()
	{
		input_type = 1;
		Debug.Log("run:UNITY_ANDROID");
		// GameObject.Find takes a hierarchy path; if nothing is at that path it returns null and
		// the GetComponent call throws.
		Camera = GameObject.Find("System/Main Camera").GetComponent<Camera>();
		// Starts in mode 0, which clears slot 1 whenever it matches slot 0.
		setMode(0);
	}

	/// <summary>
	/// Runs once per frame. On the touch path input_status[0] is written only while a touch exists,
	/// so with no finger down the loop is skipped and the last value, such as INPUT_UP or a button
	/// code, stays until the next touch.
	/// </summary>
	public virtual void Update()
	{
		int i = 0;
		int num = 0;
		if ((input_type == 1))
		{
			num = Input.touchCount;
			if ((num > 1))
			{
				// Only the first touch is processed and a second finger is ignored, so i is always
				// 0 in the loop below.
				num = 1;
			}
			i = 0;
			for (
			; (i < num); 
			i++)
			{
				if ((Input.GetTouch(i).phase == TouchPhase.Began))
				{
					// Written first so the ball check below can overwrite it, and so the tint test
					// can tell whether that happened.
					input_status[i] = INPUT_DOWN;
					tapPoint2D = Camera.ScreenToWorldPoint(Input.GetTouch(i).position);
					// OverlapPoint gates the raycast: with no collider under the point, no hit is
					// looked up and the press stays INPUT_DOWN with nothing tinted.
					collision2D = Physics2D.OverlapPoint(tapPoint2D);
					input_down_x[i] = (int)(Input.GetTouch(i).position.x);
					input_down_y[i] = (int)(Input.GetTouch(i).position.y);
					input_now_x[i] = (int)(Input.GetTouch(i).position.x);
					input_now_y[i] = (int)(Input.GetTouch(i).position.y);
					input_world_down_x[i] = tapPoint2D.x;
					input_world_down_y[i] = tapPoint2D.y;
					input_world_now_x[i] = tapPoint2D.x;
					input_world_now_y[i] = tapPoint2D.y;
					if (collision2D)
					{
						// The ray runs straight down from the tap point, and its collider supplies
						// the name used for ball and button matching.
						hit2D = Physics2D.Raycast(tapPoint2D, -Vector2.up);
						if (hit2D)
						{
							if ((-1 != hit2D.collider.gameObject.name.IndexOf("BUTTON_BALL_")))
							{
								// Example: for BUTTON_BALL_12 the last underscore is at index 11,
								// so first is 12 and last is 14; the substring "12" gives the code
								// 10000012.
								first = (hit2D.collider.gameObject.name.LastIndexOf("_") + 1);
								last = hit2D.collider.gameObject.name.Length;
								input_status[i] = (INPUT_BUTTON_BALL + UnityScript.Lang.UnityBuiltins.parseInt(hit2D.collider.gameObject.name.Substring(first, (last - first))));
							}
							// Only a non-ball press on an object with a SpriteRenderer is tinted
							// and stored; a ball press does not set hitObject2D, so its release
							// gives no button code.
							if (((input_status[i] == INPUT_DOWN) && (hit2D.collider.gameObject.GetComponent<SpriteRenderer>() != null)))
							{
								// The 0.75 grey marks the pressed state. Every un-tint path sets
								// opaque white rather than a saved earlier colour.
								hit2D.collider.gameObject.GetComponent<SpriteRenderer>().color = new Color(0.75f, 0.75f, 0.75f, 1.0f);
								hitObject2D = hit2D.collider.gameObject;
							}
						}
					}
				}
				else
				{
					if ((Input.GetTouch(i).phase == TouchPhase.Moved))
					{
						// Moved reports INPUT_DOWNING and refreshes only the now coordinates, so
						// the down coordinates keep the original press point.
						input_status[i] = INPUT_DOWNING;
						tapPoint2D = Camera.ScreenToWorldPoint(Input.GetTouch(i).position);
						collision2D = Physics2D.OverlapPoint(tapPoint2D);
						input_now_x[i] = (int)(Input.GetTouch(i).position.x);
						input_now_y[i] = (int)(Input.GetTouch(i).position.y);
						input_world_now_x[i] = tapPoint2D.x;
						input_world_now_y[i] = tapPoint2D.y;
						if (collision2D)
						{
							hit2D = Physics2D.Raycast(tapPoint2D, -Vector2.up);
							if (hit2D)
							{
								// Dragging over a ball object replaces INPUT_DOWNING with that
								// ball's code for this frame.
								if ((-1 != hit2D.collider.gameObject.name.IndexOf("BUTTON_BALL_")))
								{
									first = (hit2D.collider.gameObject.name.LastIndexOf("_") + 1);
									last = hit2D.collider.gameObject.name.Length;
									input_status[i] = (INPUT_BUTTON_BALL + UnityScript.Lang.UnityBuiltins.parseInt(hit2D.collider.gameObject.name.Substring(first, (last - first))));
								}
							}
						}
						else
						{
							// Leaving every collider un-tints and drops the pressed object, so any
							// later release yields no button code for this press.
							if ((hitObject2D != null))
							{
								hitObject2D.GetComponent<SpriteRenderer>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
								hitObject2D = null;
							}
						}
					}
					else
					{
						if ((Input.GetTouch(i).phase == TouchPhase.Ended))
						{
							// INPUT_UP stands unless checkEndedOrUp finds a matching button name.
							input_status[i] = INPUT_UP;
							tapPoint2D = Camera.ScreenToWorldPoint(Input.GetTouch(i).position);
							collision2D = Physics2D.OverlapPoint(tapPoint2D);
							input_up_x[i] = (int)(Input.GetTouch(i).position.x);
							input_up_y[i] = (int)(Input.GetTouch(i).position.y);
							input_world_up_x[i] = tapPoint2D.x;
							input_world_up_y[i] = tapPoint2D.y;
							if (collision2D)
							{
								hit2D = Physics2D.Raycast(tapPoint2D, -Vector2.up);
								// A release produces a button check only if a hit exists and the
								// pressed object is still held.
								if ((hit2D && (hitObject2D != null)))
								{
									// Runs before the tint reset, because checkEndedOrUp reads
									// hitObject2D's name and would throw on null once it is
									// cleared.
									checkEndedOrUp(i);
									hitObject2D.GetComponent<SpriteRenderer>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
									hitObject2D = null;
								}
							}
							else
							{
								if ((hitObject2D != null))
								{
									hitObject2D.GetComponent<SpriteRenderer>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
									hitObject2D = null;
								}
							}
						}
						else
						{
							// A Stationary phase reports INPUT_DOWNING, held, and a Canceled one
							// INPUT_NULL. A canceled touch leaves any grey tint and hitObject2D in
							// place until a later move or release clears them.
							input_status[i] = ((Input.GetTouch(i).phase == TouchPhase.Stationary) ? INPUT_DOWNING : INPUT_NULL);
						}
					}
				}
			}
			// In mode 0, slot 1 is cleared when it holds the same code as slot 0, so that code
			// appears only in slot 0; other modes leave slot 1 as it is.
			if (((mode == 0) && (input_status[0] == input_status[1])))
			{
				input_status[1] = INPUT_NULL;
			}
		}
		// Mouse branch, run only when input_type is 0; it reads the left button (i = 0) through
		// the same press, hold and release steps as the touch branch.
		if ((input_type == 0))
		{
			i = 0;
			for (
			; (i < 1); 
			i++)
			{
				// GetMouseButtonDown is true only on the frame the button goes down.
				if (Input.GetMouseButtonDown(i))
				{
					input_status[i] = INPUT_DOWN;
					tapPoint2D = Camera.ScreenToWorldPoint(Input.mousePosition);
					collision2D = Physics2D.OverlapPoint(tapPoint2D);
					input_down_x[i] = (int)(Input.mousePosition.x);
					input_down_y[i] = (int)(Input.mousePosition.y);
					input_now_x[i] = (int)(Input.mousePosition.x);
					input_now_y[i] = (int)(Input.mousePosition.y);
					input_world_down_x[i] = tapPoint2D.x;
					input_world_down_y[i] = tapPoint2D.y;
					input_world_now_x[i] = tapPoint2D.x;
					input_world_now_y[i] = tapPoint2D.y;
					if (collision2D)
					{
						hit2D = Physics2D.Raycast(tapPoint2D, -Vector2.up);
						if (hit2D)
						{
							if ((-1 != hit2D.collider.gameObject.name.IndexOf("BUTTON_BALL_")))
							{
								first = (hit2D.collider.gameObject.name.LastIndexOf("_") + 1);
								last = hit2D.collider.gameObject.name.Length;
								input_status[i] = (INPUT_BUTTON_BALL + UnityScript.Lang.UnityBuiltins.parseInt(hit2D.collider.gameObject.name.Substring(first, (last - first))));
							}
							if (((input_status[i] == INPUT_DOWN) && (hit2D.collider.gameObject.GetComponent<SpriteRenderer>() != null)))
							{
								hit2D.collider.gameObject.GetComponent<SpriteRenderer>().color = new Color(0.75f, 0.75f, 0.75f, 1.0f);
								hitObject2D = hit2D.collider.gameObject;
							}
						}
					}
				}
				else
				{
					// GetMouseButton is also true on the press frame, but the press check above
					// comes first, so this branch covers the later held frames.
					if (Input.GetMouseButton(i))
					{
						input_status[i] = INPUT_DOWNING;
						tapPoint2D = Camera.ScreenToWorldPoint(Input.mousePosition);
						collision2D = Physics2D.OverlapPoint(tapPoint2D);
						input_now_x[i] = (int)(Input.mousePosition.x);
						input_now_y[i] = (int)(Input.mousePosition.y);
						input_world_now_x[i] = tapPoint2D.x;
						input_world_now_y[i] = tapPoint2D.y;
						if (collision2D)
						{
							hit2D = Physics2D.Raycast(tapPoint2D, -Vector2.up);
							// Here the hit test and the ball-name test share one condition, with
							// the same result as the nested form in the touch branch.
							if ((hit2D && (-1 != hit2D.collider.gameObject.name.IndexOf("BUTTON_BALL_"))))
							{
								first = (hit2D.collider.gameObject.name.LastIndexOf("_") + 1);
								last = hit2D.collider.gameObject.name.Length;
								input_status[i] = (INPUT_BUTTON_BALL + UnityScript.Lang.UnityBuiltins.parseInt(hit2D.collider.gameObject.name.Substring(first, (last - first))));
							}
						}
						else
						{
							if ((hitObject2D != null))
							{
								hitObject2D.GetComponent<SpriteRenderer>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
								hitObject2D = null;
							}
						}
					}
					else
					{
						// On the release frame GetMouseButton is false, so control reaches this
						// check.
						if (Input.GetMouseButtonUp(i))
						{
							input_status[i] = INPUT_UP;
							tapPoint2D = Camera.ScreenToWorldPoint(Input.mousePosition);
							collision2D = Physics2D.OverlapPoint(tapPoint2D);
							input_up_x[i] = (int)(Input.mousePosition.x);
							input_up_y[i] = (int)(Input.mousePosition.y);
							input_world_up_x[i] = tapPoint2D.x;
							input_world_up_y[i] = tapPoint2D.y;
							if (collision2D)
							{
								hit2D = Physics2D.Raycast(tapPoint2D, -Vector2.up);
								if ((hit2D && (hitObject2D != null)))
								{
									// Called before hitObject2D is cleared, for the same reason as
									// in the touch branch.
									checkEndedOrUp(i);
									hitObject2D.GetComponent<SpriteRenderer>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
									hitObject2D = null;
								}
							}
							else
							{
								if ((hitObject2D != null))
								{
									hitObject2D.GetComponent<SpriteRenderer>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
									hitObject2D = null;
								}
							}
						}
						else
						{
							// With the button idle, the slot reads INPUT_NULL every frame; the
							// touch branch instead leaves it untouched when no touch exists.
							input_status[i] = INPUT_NULL;
						}
					}
				}
			}
			if (((mode == 0) && (input_status[0] == input_status[1])))
			{
				input_status[1] = INPUT_NULL;
			}
		}
	}

	/// <summary>
	/// Maps a release to a button code. A code is written only when the release target and the
	/// pressed object have the same exact BUTTON_ name, so sliding from one button to another and
	/// releasing leaves INPUT_UP. The ifs have no else, but a name matches at most one of the
	/// strings. Both callers first check that hit2D has a hit and that hitObject2D is not null.
	/// </summary>
	public virtual void checkEndedOrUp(int i)
	{
		if ((("BUTTON_PAUSE" == hit2D.collider.gameObject.name) && ("BUTTON_PAUSE" == hitObject2D.name)))
		{
			input_status[i] = INPUT_BUTTON_PAUSE;
		}
		if ((("BUTTON_RESET" == hit2D.collider.gameObject.name) && ("BUTTON_RESET" == hitObject2D.name)))
		{
			input_status[i] = INPUT_BUTTON_RESET;
		}
		if ((("BUTTON_CLOSE" == hit2D.collider.gameObject.name) && ("BUTTON_CLOSE" == hitObject2D.name)))
		{
			input_status[i] = INPUT_BUTTON_CLOSE;
		}
		if ((("BUTTON_MAIN" == hit2D.collider.gameObject.name) && ("BUTTON_MAIN" == hitObject2D.name)))
		{
			input_status[i] = INPUT_BUTTON_MAIN;
		}
		if ((("BUTTON_TUTO" == hit2D.collider.gameObject.name) && ("BUTTON_TUTO" == hitObject2D.name)))
		{
			input_status[i] = INPUT_BUTTON_TUTO;
		}
		// While pass is 1, only the five checks above apply; any later button leaves
		// input_status[i] at INPUT_UP.
		if ((pass == 1))
		{
			return;
		}
		if ((("BUTTON_OK" == hit2D.collider.gameObject.name) && ("BUTTON_OK" == hitObject2D.name)))
		{
			input_status[i] = INPUT_BUTTON_OK;
		}
		if ((("BUTTON_CANCEL" == hit2D.collider.gameObject.name) && ("BUTTON_CANCEL" == hitObject2D.name)))
		{
			input_status[i] = INPUT_BUTTON_CANCEL;
		}
		if ((("BUTTON_PLAY" == hit2D.collider.gameObject.name) && ("BUTTON_PLAY" == hitObject2D.name)))
		{
			input_status[i] = INPUT_BUTTON_PLAY;
		}
		if ((("BUTTON_SETTING" == hit2D.collider.gameObject.name) && ("BUTTON_SETTING" == hitObject2D.name)))
		{
			input_status[i] = INPUT_BUTTON_SETTING;
		}
		if ((("BUTTON_AGREEMENT" == hit2D.collider.gameObject.name) && ("BUTTON_AGREEMENT" == hitObject2D.name)))
		{
			input_status[i] = INPUT_BUTTON_AGREEMENT;
		}
		if ((("BUTTON_LAW" == hit2D.collider.gameObject.name) && ("BUTTON_LAW" == hitObject2D.name)))
		{
			input_status[i] = INPUT_BUTTON_LAW;
		}
		if ((("BUTTON_MEMBER" == hit2D.collider.gameObject.name) && ("BUTTON_MEMBER" == hitObject2D.name)))
		{
			input_status[i] = INPUT_BUTTON_MEMBER;
		}
		if ((("BUTTON_CHARA0" == hit2D.collider.gameObject.name) && ("BUTTON_CHARA0" == hitObject2D.name)))
		{
			input_status[i] = INPUT_BUTTON_CHARA0;
		}
		if ((("BUTTON_CHARA1" == hit2D.collider.gameObject.name) && ("BUTTON_CHARA1" == hitObject2D.name)))
		{
			input_status[i] = INPUT_BUTTON_CHARA1;
		}
		if ((("BUTTON_CHARA2" == hit2D.collider.gameObject.name) && ("BUTTON_CHARA2" == hitObject2D.name)))
		{
			input_status[i] = INPUT_BUTTON_CHARA2;
		}
		if ((("BUTTON_BUY_HISTORY" == hit2D.collider.gameObject.name) && ("BUTTON_BUY_HISTORY" == hitObject2D.name)))
		{
			input_status[i] = INPUT_BUTTON_BUY_HISTORY;
		}
		if ((("BUTTON_GACHA" == hit2D.collider.gameObject.name) && ("BUTTON_GACHA" == hitObject2D.name)))
		{
			input_status[i] = INPUT_BUTTON_GACHA;
		}
		if ((("BUTTON_GACHA2" == hit2D.collider.gameObject.name) && ("BUTTON_GACHA2" == hitObject2D.name)))
		{
			input_status[i] = INPUT_BUTTON_GACHA2;
		}
		if ((("BUTTON_POWER_UP" == hit2D.collider.gameObject.name) && ("BUTTON_POWER_UP" == hitObject2D.name)))
		{
			input_status[i] = INPUT_BUTTON_POWER_UP;
		}
		if ((("BUTTON_CHECK" == hit2D.collider.gameObject.name) && ("BUTTON_CHECK" == hitObject2D.name)))
		{
			input_status[i] = INPUT_BUTTON_CHECK;
		}
		if ((("BUTTON_RANK" == hit2D.collider.gameObject.name) && ("BUTTON_RANK" == hitObject2D.name)))
		{
			input_status[i] = INPUT_BUTTON_RANK;
		}
		if ((("BUTTON_RANK_SELF" == hit2D.collider.gameObject.name) && ("BUTTON_RANK_SELF" == hitObject2D.name)))
		{
			input_status[i] = INPUT_BUTTON_RANK_SELF;
		}
		if ((("BUTTON_RANK_GLOBAL" == hit2D.collider.gameObject.name) && ("BUTTON_RANK_GLOBAL" == hitObject2D.name)))
		{
			input_status[i] = INPUT_BUTTON_RANK_GLOBAL;
		}
		if ((("BUTTON_SHARE" == hit2D.collider.gameObject.name) && ("BUTTON_SHARE" == hitObject2D.name)))
		{
			input_status[i] = INPUT_BUTTON_SHARE;
		}
		if ((("BUTTON_TWITTER" == hit2D.collider.gameObject.name) && ("BUTTON_TWITTER" == hitObject2D.name)))
		{
			input_status[i] = INPUT_BUTTON_TWITTER;
		}
		if ((("BUTTON_FACEBOOK" == hit2D.collider.gameObject.name) && ("BUTTON_FACEBOOK" == hitObject2D.name)))
		{
			input_status[i] = INPUT_BUTTON_FACEBOOK;
		}
		if ((("BUTTON_BGM_ON" == hit2D.collider.gameObject.name) && ("BUTTON_BGM_ON" == hitObject2D.name)))
		{
			input_status[i] = INPUT_BUTTON_BGM_ON;
		}
		if ((("BUTTON_BGM_OFF" == hit2D.collider.gameObject.name) && ("BUTTON_BGM_OFF" == hitObject2D.name)))
		{
			input_status[i] = INPUT_BUTTON_BGM_OFF;
		}
		if ((("BUTTON_SE_ON" == hit2D.collider.gameObject.name) && ("BUTTON_SE_ON" == hitObject2D.name)))
		{
			input_status[i] = INPUT_BUTTON_SE_ON;
		}
		if ((("BUTTON_SE_OFF" == hit2D.collider.gameObject.name) && ("BUTTON_SE_OFF" == hitObject2D.name)))
		{
			input_status[i] = INPUT_BUTTON_SE_OFF;
		}
		if ((("BUTTON_SET_SCORE" == hit2D.collider.gameObject.name) && ("BUTTON_SET_SCORE" == hitObject2D.name)))
		{
			input_status[i] = INPUT_BUTTON_SET_SCORE;
		}
		if ((("BUTTON_SET_EXP" == hit2D.collider.gameObject.name) && ("BUTTON_SET_EXP" == hitObject2D.name)))
		{
			input_status[i] = INPUT_BUTTON_SET_EXP;
		}
		if ((("BUTTON_SET_TIME" == hit2D.collider.gameObject.name) && ("BUTTON_SET_TIME" == hitObject2D.name)))
		{
			input_status[i] = INPUT_BUTTON_SET_TIME;
		}
		if ((("BUTTON_SET_COLOR" == hit2D.collider.gameObject.name) && ("BUTTON_SET_COLOR" == hitObject2D.name)))
		{
			input_status[i] = INPUT_BUTTON_SET_COLOR;
		}
		if ((("BUTTON_SET_ALL" == hit2D.collider.gameObject.name) && ("BUTTON_SET_ALL" == hitObject2D.name)))
		{
			input_status[i] = INPUT_BUTTON_SET_ALL;
		}
		if ((("BUTTON_PLUS_LIFE" == hit2D.collider.gameObject.name) && ("BUTTON_PLUS_LIFE" == hitObject2D.name)))
		{
			input_status[i] = INPUT_BUTTON_PLUS_LIFE;
		}
		if ((("BUTTON_MONEY_LAW" == hit2D.collider.gameObject.name) && ("BUTTON_MONEY_LAW" == hitObject2D.name)))
		{
			input_status[i] = INPUT_BUTTON_MONEY_LAW;
		}
		if ((("BUTTON_PLUS_COIN" == hit2D.collider.gameObject.name) && ("BUTTON_PLUS_COIN" == hitObject2D.name)))
		{
			input_status[i] = INPUT_BUTTON_PLUS_COIN;
		}
		if ((("BUTTON_PLUS_GOLD" == hit2D.collider.gameObject.name) && ("BUTTON_PLUS_GOLD" == hitObject2D.name)))
		{
			input_status[i] = INPUT_BUTTON_PLUS_GOLD;
		}
		if ((("BUTTON_GAME_PLAY" == hit2D.collider.gameObject.name) && ("BUTTON_GAME_PLAY" == hitObject2D.name)))
		{
			input_status[i] = INPUT_BUTTON_GAME_PLAY;
		}
		if ((("BUTTON_POPUP_CLOSE" == hit2D.collider.gameObject.name) && ("BUTTON_POPUP_CLOSE" == hitObject2D.name)))
		{
			input_status[i] = INPUT_BUTTON_POPUP_CLOSE;
		}
		if ((("BUTTON_POPULAR" == hit2D.collider.gameObject.name) && ("BUTTON_POPULAR" == hitObject2D.name)))
		{
			input_status[i] = INPUT_BUTTON_POPULAR;
		}
		if ((("BUTTON_PAGE_FORWARD" == hit2D.collider.gameObject.name) && ("BUTTON_PAGE_FORWARD" == hitObject2D.name)))
		{
			input_status[i] = INPUT_BUTTON_PAGE_FORWARD;
		}
		if ((("BUTTON_PAGE_BACK" == hit2D.collider.gameObject.name) && ("BUTTON_PAGE_BACK" == hitObject2D.name)))
		{
			input_status[i] = INPUT_BUTTON_PAGE_BACK;
		}
		if ((("BUTTON_RETRY" == hit2D.collider.gameObject.name) && ("BUTTON_RETRY" == hitObject2D.name)))
		{
			input_status[i] = INPUT_BUTTON_RETRY;
		}
		if ((("BUTTON_DEVELOPER_APP" == hit2D.collider.gameObject.name) && ("BUTTON_DEVELOPER_APP" == hitObject2D.name)))
		{
			input_status[i] = INPUT_BUTTON_DEVELOPER_APP;
		}
		if ((("BUTTON_HELP" == hit2D.collider.gameObject.name) && ("BUTTON_HELP" == hitObject2D.name)))
		{
			input_status[i] = INPUT_BUTTON_HELP;
		}
		if ((("BUTTON_NAME_ON" == hit2D.collider.gameObject.name) && ("BUTTON_NAME_ON" == hitObject2D.name)))
		{
			input_status[i] = INPUT_BUTTON_NAME_ON;
		}
		if ((("BUTTON_NAME_OFF" == hit2D.collider.gameObject.name) && ("BUTTON_NAME_OFF" == hitObject2D.name)))
		{
			input_status[i] = INPUT_BUTTON_NAME_OFF;
		}
		if ((("BUTTON_SPECIAL_INFO" == hit2D.collider.gameObject.name) && ("BUTTON_SPECIAL_INFO" == hitObject2D.name)))
		{
			input_status[i] = INPUT_BUTTON_SPECIAL_INFO;
		}
		if ((("BUTTON_MEMBER_IN_SPECIAL" == hit2D.collider.gameObject.name) && ("BUTTON_MEMBER_IN_SPECIAL" == hitObject2D.name)))
		{
			input_status[i] = INPUT_BUTTON_MEMBER_IN_SPECIAL;
		}
		// The BUY codes use the 30000000 range rather than the 2000xxxx sequence used by the
		// buttons above.
		if ((("BUTTON_BUY0" == hit2D.collider.gameObject.name) && ("BUTTON_BUY0" == hitObject2D.name)))
		{
			input_status[i] = INPUT_BUTTON_BUY0;
		}
		if ((("BUTTON_BUY1" == hit2D.collider.gameObject.name) && ("BUTTON_BUY1" == hitObject2D.name)))
		{
			input_status[i] = INPUT_BUTTON_BUY1;
		}
		if ((("BUTTON_BUY2" == hit2D.collider.gameObject.name) && ("BUTTON_BUY2" == hitObject2D.name)))
		{
			input_status[i] = INPUT_BUTTON_BUY2;
		}
		if ((("BUTTON_BUY3" == hit2D.collider.gameObject.name) && ("BUTTON_BUY3" == hitObject2D.name)))
		{
			input_status[i] = INPUT_BUTTON_BUY3;
		}
		if ((("BUTTON_BUY4" == hit2D.collider.gameObject.name) && ("BUTTON_BUY4" == hitObject2D.name)))
		{
			input_status[i] = INPUT_BUTTON_BUY4;
		}
	}

	/// <summary>
	/// Stores any int. Update tests only for 0, so MODE_DOUBLE or any other value leaves slot 1
	/// uncleared.
	/// </summary>
	public static void setMode(int mode_param)
	{
		mode = mode_param;
	}

	/// <summary>
	/// Only the value 1 changes behaviour, by making checkEndedOrUp return early; any other value
	/// allows every button check.
	/// </summary>
	public static void setPass(int pass_param)
	{
		pass = pass_param;
	}
}
