/*
 * Checks what the windows show: the sound buttons in settings and the switch to the next window
 * after a close, item picks priced in coins, leader choice, the local ranking, the best-score
 * digits and the slot path without gold. Shown and WindowText look into W.objectWindow by index,
 * and Banner reads the ad plug-in's visibility for the game's view id. Each test starts from a
 * returning player and ends by checking that the engine logged no errors.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using M = MainProcessCode;
using W = WindowCode;
using D = DataCode;

public class WindowTest : GameTest
{
	/// <summary>
	/// Tests activeSelf only, so a child under an inactive parent still reads as shown.
	/// </summary>
	static bool Shown(int window, string path) => W.objectWindow[window].transform.FindChild(path).gameObject.activeSelf;

	static string WindowText(int window, string path) => ((TextMesh)W.objectWindow[window].transform.FindChild(path).GetComponent(typeof(TextMesh))).text;

	static bool Banner => IMobileSdkAdsUnityPlugin.bannerVisible[M.adViewId];

	[Fact]
	public void SettingsShowTheSoundPairAndTheNextWindowOpensAfterTheClose()
	{
		ReturningPlayer();
		Run("tap BUTTON_SETTING", "wait 1");
		Assert.Equal(W.WINDOW_SETTING, Window);
		Assert.True(W.objectWindow[3].activeSelf);
		// With bgm and se saved as 1, each ON button is shown and each OFF hidden.
		Assert.Equal((true, false, true, false), (Shown(3, "anim/content/BUTTON_BGM_ON"), Shown(3, "anim/content/BUTTON_BGM_OFF"),
			Shown(3, "anim/content/BUTTON_SE_ON"), Shown(3, "anim/content/BUTTON_SE_OFF")));
		Run("tap BUTTON_BUY_HISTORY");
		// The tap only queues history in window_late_state; settings stays open and the banner
		// hidden until the close ends.
		Assert.Equal((W.WINDOW_SETTING, W.WINDOW_BUY_HISTORY, false), (Window, W.window_late_state, Banner));
		Run("wait 1");
		// A second later history's object, index 10, is active, settings' index 3 is not, and the
		// banner is back.
		Assert.Equal((W.WINDOW_BUY_HISTORY, true, false, true), (Window, W.objectWindow[10].activeSelf, W.objectWindow[3].activeSelf, Banner));
		NoErrors();
	}

	[Fact]
	public void OnlyAffordableItemsCanBePressedAndTheHeaderFollowsTheCoins()
	{
		ReturningPlayer(coin: 900, level: 2, exp: 150);
		// Level 2 with 150 exp reads as 50% in text and 0.5 on the slider.
		Assert.Equal(("2", "50%", 0.5f), (TextAt("MainHeaderBase(Clone)/anim/topHeader/level"), TextAt("MainHeaderBase(Clone)/anim/topHeader/exp"),
			FindPath("MainHeaderBase(Clone)/anim/topHeader/Canvas/Slider").GetComponent<UnityEngine.UI.Slider>().value));
		Run("tap BUTTON_PLAY", "wait 1", "tap BUTTON_SET_ALL", "tap BUTTON_SET_EXP");
		// SET_EXP after SET_ALL leaves only the all item picked, at 100 coins.
		Assert.Equal((true, false, 100), (M.item_all, M.item_exp, M.item_use_coin));
		Assert.Equal(D.TABLE_ITEM_INFO[4], WindowText(9, "anim/content/window_prepare_girl/text"));
		// The header's count runs down 25 a frame: what it shows at once is setActiveMain's.
		Run("tap BUTTON_GAME_PLAY");
		Assert.Equal((100, "100"), (M.data_player_coin, TextAt("MainHeaderBase(Clone)/anim/topHeader/coin")));
		NoErrors();
	}

	[Fact]
	public void ChosenLeaderIsSavedAndTheChoiceStartsAtIt()
	{
		// Written before ReturningPlayer so the login loads members 3 and 7 as unlocked.
		PlayerPrefs.SetInt("data_member_unlock[3]", 1);
		PlayerPrefs.SetInt("data_member_unlock[7]", 1);
		ReturningPlayer();
		Run("tap BUTTON_MEMBER", "wait 1", "tap BUTTON_CHARA0", "wait 1");
		Assert.Equal((W.WINDOW_MEMBER_SELECT, 0), (Window, M.ui_member_select_input));
		// The list lists the unlocked members 3 and 7 in order between -1 entries, so entry 2 is
		// member 7.
		Assert.Equal(new[] { -1, 3, 7, -1 }, W.member_select_array.Take(4));
		Run("click windowMemberSelect 2", "tap BUTTON_OK", "wait 1");
		Assert.Equal((W.WINDOW_MEMBER_LIST, 7, 7), (Window, M.data_leader_chara[0], PlayerPrefs.GetInt("data_leader_chara[0]")));
		Assert.Equal("tumbernailSprite[7]", FindPath("MainBase(Clone)/anim/leader0").GetComponent<SpriteRenderer>().sprite.name);
		Run("tap BUTTON_CHARA0", "wait 1");
		// Reopening starts at entry 2, the saved leader.
		Assert.Equal((W.WINDOW_MEMBER_SELECT, 2), (Window, M.ui_member_select_input));
		NoErrors();
	}

	[Fact]
	public void OwnRankingShowsTheLocalScores()
	{
		// The first row starts with 900 and the second at index 8 with 500 and 2023-12-31; rank2
		// stays hidden.
		int[] rows = { 900, 2024, 5, 6, 3, 0, 0, 0, 500, 2023, 12, 31, -1 };
		for (int i = 0; i < rows.Length; i++)
			PlayerPrefs.SetInt("data_player_local_score[" + i + "]", rows[i]);
		ReturningPlayer();
		Run("tap BUTTON_RANK", "wait 1");
		Assert.Equal(W.WINDOW_RANK_SELF, Window);
		Assert.Equal(("Taro", "900", "500", "2023-12-31"), (WindowText(17, "anim/content/rank0/name"), WindowText(17, "anim/content/rank0/score"),
			WindowText(17, "anim/content/rank1/score"), WindowText(17, "anim/content/rank1/date")));
		Assert.False(Shown(17, "anim/content/rank2"));
		NoErrors();
	}

	[Fact]
	public void NewBestScoreWindowShowsTheBest()
	{
		UnityEngine.Random.InitState(1);
		ReturningPlayer();
		Run("tap BUTTON_PLAY", "wait 1", "tap BUTTON_GAME_PLAY", "wait 5");
		for (int i = 0; i < 20 && M.sub_state != 4; i++)
			Run("wait 1");
		// Waits 70 s, past the round's end, for the best-score window.
		Run("drag " + string.Join(" ", Chain()), "wait 70");
		Assert.Equal(W.WINDOW_BEST_SCORE, Window);
		Assert.True(M.data_player_best_score > 0);
		var numbers = GameObject.Find("System/MainProcessCode").GetComponent<MainProcessCode>().numBSprite;
		string shown = "";
		for (int i = 0; i < 9; i++)
		{
			var digit = W.objectWindow[32].transform.FindChild("anim/content/numBset/sift/digit" + i).GetComponent<SpriteRenderer>();
			if (digit.enabled)
				shown = Array.IndexOf(numbers, digit.sprite) + shown;
		}
		Assert.Equal(M.data_player_best_score.ToString(), shown);
		NoErrors();
	}

	/// <summary>Three touching balls of one plain colour.</summary>
	static int[] Chain()
	{
		// Same plain colour and centres under 1.1 units apart, in the plane.
		bool near(int a, int b) => a != b && M.ball_type[a] == M.ball_type[b] && M.ball_type[a] < 5
			&& Vector2.Distance(M.objectBallBase[a].transform.position, M.objectBallBase[b].transform.position) < 1.1f;
		// Returns the first triple in index order; a != c keeps the path from folding back.
		for (int a = 0; a < M.BALL_MAX; a++)
			for (int b = 0; b < M.BALL_MAX; b++)
				for (int c = 0; c < M.BALL_MAX; c++)
					if (near(a, b) && near(b, c) && a != c)
						return new[] { a, b, c };
		throw new Exception("no chain on the board");
	}

	[Fact]
	public void SlotWithoutGoldGoesToTheGoldShopAndBackToTheTeam()
	{
		// One gold short of opening a slot, so slot 1 stays locked.
		ReturningPlayer(gold: D.TABLE_SLOT_OPEN_GOLD - 1);
		Run("tap BUTTON_MEMBER", "wait 1", "tap BUTTON_CHARA1", "wait 1", "tap BUTTON_OK", "wait 1");
		Assert.Equal((W.WINDOW_SLOT_OPEN_NO_GOLDS, 0), (Window, M.data_leader_unlock[1]));
		Run("tap BUTTON_CHECK", "wait 1");
		Assert.Equal(W.WINDOW_SHOP_GOLDS, Window);
		Run("tap BUTTON_CLOSE", "wait 1");
		// Closing the gold shop returns to the member list, window object 6 active again.
		Assert.Equal((W.WINDOW_MEMBER_LIST, true), (Window, W.objectWindow[6].activeSelf));
		NoErrors();
	}
}
