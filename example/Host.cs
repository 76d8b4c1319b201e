using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What the device and the player do: starts the game at the logo scene, steps it at 60 frames per
/// game second and carries out the commands of the README, one a line. Everything goes to
/// Console.Out (where Debug.Log and the plug-in stand-ins write too).
/// </summary>
public static class Host
{
	/// <summary>True between <c>suspend</c> and <c>resume</c>: no frames run, the clock goes on.</summary>
	public static bool Suspended;

	static int madeButtons;
	static HashSet<GameObject> placed = new HashSet<GameObject>();

	/// <summary>Clears the engine and loads the logo scene built by <see cref="Scenes.Build"/>.</summary>
	public static void Start()
	{
		Engine.Reset();
		Engine.SceneBuilder = Scenes.Build;
		Suspended = false;
		madeButtons = 0;
		placed.Clear();
		Engine.LoadScene("logo");
	}

	/// <summary>Starts the game and runs every command read; the end of input counts as quit.</summary>
	public static void Run(TextReader input)
	{
		Start();
		string line;
		while ((line = input.ReadLine()) != null)
		{
			if (!Command(line))
				return;
		}
		Command("quit");
	}

	/// <summary>Carries out one command line. False after <c>quit</c>.</summary>
	public static bool Command(string line)
	{
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return true;
		Console.WriteLine("> " + line.Trim());
		string rest = line.Trim().Substring(words[0].Length).Trim();
		bool more = true;
		try
		{
			more = Do(words, rest);
		}
		catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
		{
			Console.WriteLine("bad arguments: " + line.Trim());
		}
		Console.Out.Flush();
		return more;
	}

	static bool Do(string[] words, string rest)
	{
		switch (words[0])
		{
			case "wait":
				Wait(float.Parse(rest, CultureInfo.InvariantCulture));
				break;
			case "tap":
				Tap(rest);
				break;
			case "drag":
				int[] balls = new int[words.Length - 1];
				for (int i = 1; i < words.Length; i++)
					balls[i - 1] = int.Parse(words[i], CultureInfo.InvariantCulture);
				Drag(balls);
				break;
			case "type":
				Type(rest);
				break;
			case "click":
				Click(words[1], int.Parse(words[2], CultureInfo.InvariantCulture));
				break;
			case "dialog":
				if (!NativeDialog.answer(rest == "yes"))
					Console.WriteLine("(no dialog is open)");
				break;
			case "suspend":
				Engine.Broadcast("OnApplicationPause", true);
				Suspended = true;
				break;
			case "resume":
				Suspended = false;
				Engine.Broadcast("OnApplicationPause", false);
				break;
			case "show":
				Show();
				break;
			case "balls":
				Balls();
				break;
			case "quit":
				Engine.Broadcast("OnApplicationQuit");
				PlayerPrefs.Save();
				return false;
			default:
				Console.WriteLine("unknown command: " + words[0]);
				break;
		}
		return true;
	}

	/// <summary>
	/// Lets game time pass: frames at 60 per second, or, while suspended, only the clock
	/// (<c>Time.realtimeSinceStartup</c>, which the game reads to measure a suspension).
	/// </summary>
	public static void Wait(float seconds)
	{
		if (Suspended)
			Engine.Sleep(seconds);
		else
			Engine.Wait(seconds);
	}

	/// <summary>
	/// A press and release on the button of that name; it reaches the game only through InputCode's
	/// hit test at the button's position. The rule for choosing or making the button:
	/// - an active object of that name, in the open window first, else the last one in the scene;
	/// - else the "place" is the open window, or else the current screen (game, gacha, tutorial
	///   start, main menu or intro), or else the scene's roots: an inactive object of that name there
	///   means the button is not shown, and nothing happens; otherwise a new one is made there;
	/// - the prefab content is blank, so a button's place on screen is the host's: the first time a
	///   button is tapped it gets a collider and a SpriteRenderer where it has none and is put at a
	///   free spot off screen (x 100, 102, … at y 100). A disabled collider stays as it is: the tap
	///   then hits nothing.
	/// </summary>
	public static void Tap(string name)
	{
		GameObject button = FindActive(name);
		if (button == null)
		{
			GameObject place = OpenWindow() ?? CurrentScreen();
			IEnumerable<GameObject> there = place != null ? Below(place) : Engine.Roots;
			foreach (GameObject hidden in there)
			{
				if (hidden.name == name)
				{
					Console.WriteLine("(" + name + " is not shown)");
					return;
				}
			}
			button = new GameObject(name);
			if (place != null)
				button.transform.SetParent(place.transform);
		}
		if (placed.Add(button))
		{
			button.GetComponent(typeof(Collider2D));
			button.GetComponent(typeof(SpriteRenderer));
			Vector3 spot = new Vector3(100 + 2 * madeButtons++, 100, 0);
			while (Physics2D.OverlapPoint(spot) != null)
				spot.x += 2;
			button.transform.position = spot;
		}
		Vector2 at = button.transform.position;
		Engine.SetTouches(new Touch { phase = TouchPhase.Began, position = at });
		Engine.Step();
		Engine.SetTouches(new Touch { phase = TouchPhase.Ended, position = at });
		Engine.Step();
		Engine.Step();
	}

	/// <summary>
	/// Touches ball I (object BUTTON_BALL_I), moves over each next ball for two frames, releases on
	/// the last one. One index is a tap on that ball.
	/// </summary>
	public static void Drag(params int[] balls)
	{
		Vector2 at = BallPosition(balls[0]);
		Engine.SetTouches(new Touch { phase = TouchPhase.Began, position = at });
		Engine.Step();
		for (int i = 1; i < balls.Length; i++)
		{
			for (int frame = 0; frame < 2; frame++)
			{
				at = BallPosition(balls[i]);
				Engine.SetTouches(new Touch { phase = TouchPhase.Moved, position = at });
				Engine.Step();
			}
		}
		Engine.SetTouches(new Touch { phase = TouchPhase.Ended, position = at });
		Engine.Step();
		Engine.Step();
	}

	static Vector2 BallPosition(int index)
	{
		GameObject ball = GameObject.Find("BUTTON_BALL_" + index);
		return ball != null ? (Vector2)ball.transform.position : new Vector2(-1000, -1000);
	}

	/// <summary>Types into the input field of the open window.</summary>
	public static void Type(string text)
	{
		GameObject window = OpenWindow();
		if (window == null)
		{
			Console.WriteLine("(no window is open)");
			return;
		}
		((Text)window.transform.FindChild("anim/content/Canvas/InputField/Text").GetComponent(typeof(Text))).text = text;
	}

	/// <summary>
	/// Presses list button CODE of the open window windowMemberList, windowMemberSelect or
	/// windowWeaponList, as the scene's list button calls UIEventListenerCode.
	/// </summary>
	public static void Click(string window, int code)
	{
		foreach (GameObject shown in WindowCode.objectWindow)
		{
			if (shown != null && shown.activeInHierarchy && shown.name == window + "(Clone)")
			{
				foreach (GameObject child in Below(shown))
				{
					UIEventListenerCode listener = (UIEventListenerCode)child.GetComponent(typeof(UIEventListenerCode));
					if (listener != null)
					{
						listener.uiButtonListener(code);
						return;
					}
				}
			}
		}
		Console.WriteLine("(" + window + " is not open)");
	}

	/// <summary>Prints the open windows, then every active text and slider with its path.</summary>
	public static void Show()
	{
		for (int i = 0; i < WindowCode.objectWindow.Length; i++)
		{
			GameObject window = WindowCode.objectWindow[i];
			if (window != null && window.activeInHierarchy)
				Console.WriteLine("window " + i + " " + window.name);
		}
		foreach (GameObject go in All())
		{
			if (!go.activeInHierarchy)
				continue;
			foreach (TextMesh text in go.GetComponents<TextMesh>())
				Console.WriteLine("text " + Path(go) + ": " + OneLine(text.text));
			foreach (Text text in go.GetComponents<Text>())
				Console.WriteLine("text " + Path(go) + ": " + OneLine(text.text));
			foreach (Slider slider in go.GetComponents<Slider>())
				Console.WriteLine("slider " + Path(go) + ": " + slider.value.ToString(CultureInfo.InvariantCulture));
		}
	}

	/// <summary>Prints each ball: index, position and the sprite it shows.</summary>
	public static void Balls()
	{
		for (int i = 0; i < MainProcessCode.objectBallBase.Length; i++)
		{
			GameObject ball = MainProcessCode.objectBallBase[i];
			if (ball == null)
				continue;
			Vector3 p = ball.transform.position;
			SpriteRenderer sr = MainProcessCode.srBallDefault[i];
			string sprite = sr != null && sr.sprite != null ? sr.sprite.name : "-";
			Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "ball {0} {1:0.###},{2:0.###} {3}", i, p.x, p.y, sprite));
		}
	}

	/// <summary>The window being shown (WindowCode.objectWindow[window_index]), or null.</summary>
	public static GameObject OpenWindow()
	{
		int index = WindowCode.window_index;
		if (index < 0 || index >= WindowCode.objectWindow.Length)
			return null;
		GameObject window = WindowCode.objectWindow[index];
		return window != null && window.activeInHierarchy ? window : null;
	}

	static GameObject CurrentScreen()
	{
		foreach (GameObject screen in new[] { MainProcessCode.objectGameBase, MainProcessCode.objectGachaBase,
			MainProcessCode.objectTutoStartBase, MainProcessCode.objectMainBase, MainProcessCode.objectIntroBase })
		{
			if (screen != null && screen.activeInHierarchy)
				return screen;
		}
		return null;
	}

	static GameObject FindActive(string name)
	{
		GameObject window = OpenWindow();
		if (window != null)
		{
			foreach (GameObject go in Below(window))
			{
				if (go.name == name && go.activeInHierarchy)
					return go;
			}
		}
		GameObject found = null;
		foreach (GameObject go in All())
		{
			if (go.name == name && go.activeInHierarchy)
				found = go;
		}
		return found;
	}

	/// <summary>Every scene object, depth first, roots in scene order.</summary>
	public static IEnumerable<GameObject> All()
	{
		foreach (GameObject root in new List<GameObject>(Engine.Roots))
		{
			foreach (GameObject go in Below(root))
				yield return go;
		}
	}

	static IEnumerable<GameObject> Below(GameObject top)
	{
		yield return top;
		for (int i = 0; i < top.transform.childCount; i++)
		{
			foreach (GameObject go in Below(top.transform.GetChild(i).gameObject))
				yield return go;
		}
	}

	/// <summary>The object's path from its root, names joined by '/'.</summary>
	public static string Path(GameObject go)
	{
		string path = go.name;
		for (Transform t = go.transform.parent; t != null; t = t.parent)
			path = t.gameObject.name + "/" + path;
		return path;
	}

	static string OneLine(string text)
	{
		return text == null ? "" : text.Replace("\n", "\\n");
	}
}
