using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The two scenes of the game, built in code (what the editor's scene files would hold). Set
/// <c>Engine.SceneBuilder = Scenes.Build</c>; the engine calls it when a scene is loaded.
/// </summary>
public static class Scenes
{
	/// <summary>Builds the scene "logo" or "main" into the current (empty) scene.</summary>
	public static void Build(string name)
	{
		if (name == "logo")
		{
			new GameObject("logo_back").AddComponent<Animation>();
			new GameObject("LogoSceneCode").AddComponent<LogoSceneCode>();
			return;
		}
		if (name != "main")
			throw new ArgumentException("unknown scene: " + name);

		GameObject system = new GameObject("System");
		Child(system, "MainProcessCode").AddComponent<MainProcessCode>();
		Child(system, "ConnectionCode").AddComponent<ConnectionCode>();
		Child(system, "WindowCode").AddComponent<WindowCode>();
		Child(system, "SoundCode").AddComponent<SoundCode>();
		Child(system, "InputCode").AddComponent<InputCode>();
		foreach (string audio in new[] { "AudioBGM", "AudioSE0", "AudioSE1", "AudioSE2", "AudioSE3" })
			Child(system, audio).AddComponent<AudioSource>();
		Child(system, "Main Camera").AddComponent<Camera>();
		new GameObject("NativeDialogCode").AddComponent<NativeDialogCode>();

		foreach (MonoBehaviour code in new MonoBehaviour[] {
			system.transform.Find("MainProcessCode").GetComponent<MainProcessCode>(),
			system.transform.Find("ConnectionCode").GetComponent<ConnectionCode>(),
			system.transform.Find("WindowCode").GetComponent<WindowCode>(),
			system.transform.Find("SoundCode").GetComponent<SoundCode>(),
			system.transform.Find("InputCode").GetComponent<InputCode>() })
			FillAssets(code);
	}

	static GameObject Child(GameObject parent, string name)
	{
		GameObject child = new GameObject(name);
		child.transform.SetParent(parent.transform);
		return child;
	}

	/// <summary>
	/// Gives every public prefab, sprite and clip field (single or array) a blank placeholder.
	/// Sprites and clips are named after the field (<c>ballDefaultSprite[3]</c>), prefabs after the
	/// field without "prefab" (<c>MainBase</c>); the windows of prefabWindow are <c>window&lt;i&gt;</c>
	/// except the three list windows.
	/// </summary>
	static void FillAssets(MonoBehaviour code)
	{
		foreach (FieldInfo field in code.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			Type type = field.FieldType;
			if (type.IsArray)
			{
				Array array = (Array)field.GetValue(code);
				if (array == null)
					continue;
				for (int i = 0; i < array.Length; i++)
				{
					UnityEngine.Object asset = Placeholder(type.GetElementType(), field.Name, i);
					if (asset != null)
						array.SetValue(asset, i);
				}
			}
			else
			{
				UnityEngine.Object asset = Placeholder(type, field.Name, -1);
				if (asset != null)
					field.SetValue(code, asset);
			}
		}
	}

	static UnityEngine.Object Placeholder(Type type, string field, int index)
	{
		string name = index < 0 ? field : field + "[" + index + "]";
		if (type == typeof(Sprite))
			return new Sprite { name = name };
		if (type == typeof(AudioClip))
			return new AudioClip { name = name };
		if (type != typeof(GameObject))
			return null;
		if (field == "prefabWindow")
			return Window(index);
		GameObject prefab = GameObject.CreatePrefab(field.StartsWith("prefab") ? field.Substring(6) : name);
		if (field == "prefabBallBase")
		{
			prefab.AddComponent<BallCode>();
			// Neighbouring balls are 0.865 apart: a radius of 0.4 keeps their circles apart.
			prefab.AddComponent<CircleCollider2D>().radius = 0.4f;
		}
		return prefab;
	}

	/// <summary>
	/// Windows 6, 8 and 13 are the list windows; each holds, as a direct child, the list button that
	/// UIEventListenerCode dispatches by its parent's name.
	/// </summary>
	static GameObject Window(int index)
	{
		string name = index == 6 ? "windowMemberList" : index == 8 ? "windowMemberSelect" : index == 13 ? "windowWeaponList" : "window" + index;
		GameObject window = GameObject.CreatePrefab(name);
		if (index == 6 || index == 8 || index == 13)
		{
			GameObject button = GameObject.CreatePrefab("listButton");
			button.transform.SetParent(window.transform);
			button.AddComponent<UIEventListenerCode>();
		}
		return window;
	}
}
