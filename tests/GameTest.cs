using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The game keeps its state in statics: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of the flow tests: a fresh server stand-in on a free loopback port, a fresh PlayerPrefs
/// file, the game's and the plug-ins' statics back at their first values, and the host example's
/// scene builder and commands.
/// </summary>
public abstract class GameTest : IDisposable
{
	static readonly List<(FieldInfo field, object value)> firstValues = Snapshot();
	protected readonly GameServer Server;
	protected readonly string PrefsFile = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".json");

	protected GameTest()
	{
		foreach (var (field, value) in firstValues)
			field.SetValue(null, Copy(value));
		Server = GameServer.Start(0);
		Environment.SetEnvironmentVariable("GAME_SERVER", Server.Url);
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", PrefsFile);
		PlayerPrefs.Reload();
		Engine.Reset();
		Engine.SceneBuilder = Scenes.Build;
		Host.Suspended = false;
	}

	public void Dispose()
	{
		Server.Stop();
		File.Delete(PrefsFile);
	}

	static List<(FieldInfo, object)> Snapshot()
	{
		var list = new List<(FieldInfo, object)>();
		foreach (var assembly in new[] { typeof(MainProcessCode).Assembly, typeof(PurchaseManager).Assembly })
			foreach (var type in assembly.GetTypes().Where(t => !t.Name.StartsWith("<")))
				foreach (var field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!field.IsLiteral && !field.IsInitOnly && !field.Name.Contains("<"))
						list.Add((field, Copy(field.GetValue(null))));
		return list;
	}

	static object Copy(object value)
	{
		if (value is Array array) return array.Clone();
		if (value is IDictionary || (value is IList && !(value is Array))) return Activator.CreateInstance(value.GetType());
		return value;
	}

	/// <summary>Runs the host commands, one a line.</summary>
	protected static void Run(params string[] commands)
	{
		foreach (string line in commands)
			Host.Command(line);
	}

	/// <summary>Starts the main scene (what the logo scene loads).</summary>
	protected static void StartMain()
	{
		Engine.LoadScene("main");
		Host.Wait(1);
	}

	/// <summary>
	/// A player who has signed up and finished the tutorials: the save the game would have written,
	/// then the main scene, login and the main menu.
	/// </summary>
	protected GameServer.Player ReturningPlayer(int coin = 0, int gold = 0, int level = 1, int exp = 0, float life = 5, int away = 0)
	{
		var player = Server.AddPlayer("Taro");
		PlayerPrefs.SetInt("check", 1);
		PlayerPrefs.SetInt("data_setting_bgm", 1);
		PlayerPrefs.SetInt("data_setting_se", 1);
		PlayerPrefs.SetInt("data_tuto_state", 100);
		PlayerPrefs.SetString("data_player_name", player.Name);
		PlayerPrefs.SetString("data_player_uuid", player.Uuid);
		PlayerPrefs.SetInt("data_player_level", level);
		PlayerPrefs.SetInt("data_player_exp", exp);
		PlayerPrefs.SetInt("data_player_coin", coin);
		PlayerPrefs.SetInt("data_player_gold", gold);
		PlayerPrefs.SetFloat("data_player_life", life);
		PlayerPrefs.SetInt("data_player_enemy_dead", -1);
		PlayerPrefs.SetInt("data_leader_unlock[0]", 1);
		for (int i = 0; i < 3; i++)
			PlayerPrefs.SetInt("data_leader_chara[" + i + "]", -1);
		PlayerPrefs.SetInt("data_player_timestamp", (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds() - away);
		StartMain();
		Run("tap BUTTON_PLAY", "wait 2");
		Assert.Equal(MainProcessCode.STATE_MAIN, MainProcessCode.main_state);
		return player;
	}

	/// <summary>The open window's state (WINDOW_* constant), 0 when none.</summary>
	protected static int Window => WindowCode.window_state;

	protected static string TextAt(string path)
	{
		var go = FindPath(path);
		var mesh = go.GetComponents<TextMesh>().FirstOrDefault();
		if (mesh != null) return mesh.text;
		return go.GetComponents<UnityEngine.UI.Text>().First().text;
	}

	/// <summary>An object by its path from a scene root, active or not.</summary>
	protected static GameObject FindPath(string path)
	{
		string[] parts = path.Split('/', 2);
		var root = Engine.Roots.Last(r => r.name == parts[0]);
		return parts.Length == 1 ? root : root.transform.FindChild(parts[1]).gameObject;
	}

	protected static void NoErrors() => Assert.Empty(Engine.Errors);

	/// <summary>A new run of the program: the game's statics back at their first values.</summary>
	protected static void NewProcess()
	{
		foreach (var (field, value) in firstValues)
			field.SetValue(null, Copy(value));
	}
}
