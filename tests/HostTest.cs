/*
 * Drives the host from start-up: the logo scene's timing into the main scene, quitting and
 * restarting from the saved PlayerPrefs, and lives refilling over play and across a suspend. Lamps
 * counts lit life flags in the header, and AssertNextLifeIn reads its mm:ss countdown.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using M = MainProcessCode;

public class HostTest : GameTest
{
	[Fact]
	public void LogoFadesThenLoadsTheMainScene()
	{
		Host.Start();
		Run("wait 1.2");
		var logo = GameObject.Find("logo_back").GetComponent<Animation>();
		// The fade starts between 1.2 and 1.3 s; the main scene loads between 2.2 and 2.3 s.
		Assert.Null(logo.playing);
		Run("wait 0.1");
		Assert.Equal(("logo_fade_out", "logo"), (logo.playing, Engine.SceneName));
		Run("wait 0.9");
		Assert.Equal("logo", Engine.SceneName);
		Run("wait 0.1");
		Assert.Equal("main", Engine.SceneName);
		Assert.NotNull(GameObject.Find("System/MainProcessCode"));
		NoErrors();
	}

	[Fact]
	public void QuitSavesAndTheNextStartRestores()
	{
		var player = ReturningPlayer(coin: 42);
		Run("tap BUTTON_SETTING", "wait 1", "tap BUTTON_BGM_ON", "wait 1");
		// A settings change alone writes no file; only quit does.
		Assert.False(File.Exists(PrefsFile));
		Run("quit");
		Assert.True(File.Exists(PrefsFile));

		// Resetting statics and rereading the file quit wrote stands in for a new process.
		NewProcess();
		PlayerPrefs.Reload();
		Host.Start();
		Run("wait 3");
		Assert.Equal((player.Uuid, 42, 0), (M.data_player_uuid, M.data_player_coin, M.data_setting_bgm));
		NoErrors();
	}

	[Fact]
	public void LivesComeBackOverTimeAndWhileSuspended()
	{
		ReturningPlayer(life: 2.5f);
		Assert.Equal(2, Lamps());
		// At 2.5 lives about 358 s remain, and 720 s later one more lamp is lit, so a life takes
		// 720 s.
		AssertNextLifeIn(358);
		Run("wait 720");
		Assert.Equal(3, Lamps());
		AssertNextLifeIn(358);
		int stamp = M.data_player_timestamp;
		Run("suspend", "wait 720");
		Assert.Equal(3, Lamps());
		Run("resume", "wait 1");
		Assert.Equal(4, Lamps());
		// Suspended time refills nothing until resume, which counts it and moves the timestamp
		// about 720 s.
		Assert.InRange(M.data_player_timestamp - stamp, 720, 722);
		AssertNextLifeIn(357);
		Run("wait 720");
		Assert.Equal((5, 5f, "00:00"), (Lamps(), M.data_player_life, TextAt("MainHeaderBase(Clone)/anim/underHeader/time")));
		NoErrors();
	}

	static int Lamps() => Enumerable.Range(0, 5).Count(i =>
		FindPath("MainHeaderBase(Clone)/anim/underHeader/flag_base" + i + "/flag_on").GetComponent<SpriteRenderer>().enabled);

	/// <summary>The mm:ss to the next life, within two seconds of the time the game's clock gives.</summary>
	static void AssertNextLifeIn(int seconds)
	{
		string[] mmss = TextAt("MainHeaderBase(Clone)/anim/underHeader/time").Split(':');
		Assert.InRange(int.Parse(mmss[0]) * 60 + int.Parse(mmss[1]), seconds - 2, seconds + 1);
	}
}
