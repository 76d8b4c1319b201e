/*
 * Checks buying through the shop windows: gold through the server's transactions, coin packs paid
 * in gold, weapon upgrades, coin and gold draws, the NativeDialog prompt on returns to the menu,
 * and a result crossing a level. Each test sets the start coins and gold through ReturningPlayer,
 * taps through the windows, then compares the statics, the saved PlayerPrefs and the open window.
 * Amounts are read from DataCode's tables rather than written out.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using M = MainProcessCode;
using D = DataCode;

public class ShopTest : GameTest
{
	[Fact]
	public void GoldPurchaseUnpaidCancelsPaidCommits()
	{
		ReturningPlayer(gold: 3);
		Run("tap BUTTON_PLUS_GOLD", "wait 1");
		Assert.Equal(WindowCode.WINDOW_SHOP_GOLDS, Window);
		Run("tap BUTTON_BUY2", "wait 2");
		// Unpaid, gold stays 3 and the server's only transaction is cancelled.
		Assert.Equal(3, M.data_player_gold);
		Assert.Equal(GameServer.TransactionState.Cancelled, Server.Transactions.Single().State);

		// Makes the next purchase answer as paid, once.
		PurchaseManager.answerPaidOnceForTest = true;
		Run("tap BUTTON_BUY2", "wait 2");
		// Gold pack 2's amount is entry 2 * 4, the first of its four-entry row.
		int gold = 3 + D.TABLE_SHOP_GOLDS[2 * 4];
		Assert.Equal(gold, M.data_player_gold);
		Assert.Equal(gold, PlayerPrefs.GetInt("data_player_gold"));
		Assert.Equal(WindowCode.WINDOW_SHOP_GOLDS_BUY_SUCCESS, Window);
		Assert.Equal(GameServer.TransactionState.Committed, Server.Transactions[1].State);
		NoErrors();
	}

	[Fact]
	public void CoinPackTakesGoldOrOffersTheGoldShop()
	{
		// Pack 1's price is at offset 2 of its row; the player holds exactly that much gold, so
		// buying leaves 0.
		int price = D.TABLE_SHOP_COINS[1 * 4 + 2];
		ReturningPlayer(coin: 7, gold: price);
		Run("tap BUTTON_PLUS_COIN", "wait 1", "tap BUTTON_BUY1", "wait 1");
		Assert.Equal((WindowCode.WINDOW_SHOP_COINS_BUY_SUCCESS, 0, 7 + D.TABLE_SHOP_COINS[1 * 4]), (Window, M.data_player_gold, M.data_player_coin));
		// Pack 0 with no gold opens the no-golds window and changes nothing.
		Run("tap BUTTON_CLOSE", "wait 1", "tap BUTTON_PLUS_COIN", "wait 1", "tap BUTTON_BUY0", "wait 1");
		Assert.Equal((WindowCode.WINDOW_SHOP_NO_GOLDS, 0, 7 + D.TABLE_SHOP_COINS[1 * 4]), (Window, M.data_player_gold, M.data_player_coin));
		Run("tap BUTTON_CHECK", "wait 1");
		Assert.Equal(WindowCode.WINDOW_SHOP_GOLDS, Window);
		NoErrors();
	}

	[Fact]
	public void WeaponUpgradeTakesItsPriceOnlyWhenAffordable()
	{
		int price = D.TABLE_WEAPON_PARAMS[1 * 4 + 2];
		// One coin over the price, so the upgrade leaves 1 coin and a second one cannot be
		// afforded.
		ReturningPlayer(coin: price + 1);
		string[] upgrade = { "tap BUTTON_PLAY", "wait 1", "tap BUTTON_POWER_UP", "wait 1", "click windowWeaponList 0", "wait 1", "tap BUTTON_CHECK", "wait 1" };
		Run(upgrade);
		Assert.Equal((WindowCode.WINDOW_WEAPON_SUCCESS, 1, 1), (Window, M.data_player_weapon, M.data_player_coin));
		Assert.Equal(1, PlayerPrefs.GetInt("data_player_weapon"));
		Run("tap BUTTON_CLOSE", "wait 1", "tap BUTTON_CLOSE", "wait 1");
		Run(upgrade);
		// The second attempt opens the no-coins window with weapon and coins unchanged.
		Assert.Equal((WindowCode.WINDOW_WEAPON_NO_COINS, 1, 1), (Window, M.data_player_weapon, M.data_player_coin));
		NoErrors();
	}

	void Draw(string button)
	{
		// Opens the member screen, confirms the draw, taps through its animation and waits 6 s for
		// the result window.
		Run("tap BUTTON_MEMBER", "wait 1", "tap " + button, "wait 1", "tap BUTTON_CHECK", "wait 3", "tap SCREEN", "wait 6");
	}

	// Seeded draws: seed 1 pays coins, seed 2 gives a member (either way the price is paid, one outcome).
	[Theory]
	[InlineData(1, WindowCode.WINDOW_GACHA_GET_GOLDS)]
	[InlineData(2, WindowCode.WINDOW_MEMBER)]
	public void CoinDrawPaysCoinsOrAMember(int seed, int window)
	{
		// The start coins equal one draw's price; seeding after ReturningPlayer ties the outcome
		// to the seed alone.
		ReturningPlayer(coin: D.TABLE_TRY_GACHA_COIN);
		UnityEngine.Random.InitState(seed);
		Draw("BUTTON_GACHA");
		int members = M.data_member_unlock.Sum();
		Assert.Equal(window, Window);
		// A member leaves 0 coins and one unlock; a coin payout leaves exactly
		// gacha_normal_get_coin, since the price took all the start coins.
		Assert.Equal(window == WindowCode.WINDOW_MEMBER ? (0, 1) : (M.gacha_normal_get_coin, 0), (M.data_player_coin, members));
		Assert.Equal(M.data_player_coin, PlayerPrefs.GetInt("data_player_coin"));
		Run("tap BUTTON_CLOSE", "wait 1");
		Assert.Equal((M.STATE_MAIN, WindowCode.WINDOW_MEMBER_LIST), (M.main_state, Window));
		NoErrors();
	}

	[Fact]
	public void GoldDrawGivesAMemberAndAnUnaffordableDrawOffersTheShop()
	{
		ReturningPlayer(gold: D.TABLE_TRY_GACHA_GOLD);
		Draw("BUTTON_GACHA2");
		// The gold draw spends all the gold and unlocks one member.
		Assert.Equal((WindowCode.WINDOW_MEMBER, 0, 1), (Window, M.data_player_gold, M.data_member_unlock.Sum()));
		Run("tap BUTTON_CLOSE", "wait 1");
		Draw("BUTTON_GACHA");
		// With 0 coins the coin draw offers the shop and the member count stays 1.
		Assert.Equal((WindowCode.WINDOW_GACHA_NO_COINS, M.STATE_MAIN, 1), (Window, M.main_state, M.data_member_unlock.Sum()));
		Run("tap BUTTON_CHECK", "wait 1");
		Assert.Equal(WindowCode.WINDOW_SHOP_COINS, Window);
		NoErrors();
	}

	static void ReturnToMenu(int times)
	{
		// Each trip to the member screen and back counts as one return to the menu.
		for (int i = 0; i < times; i++)
			Run("tap BUTTON_MEMBER", "wait 1", "tap BUTTON_CLOSE", "wait 1");
	}

	[Fact]
	public void ReviewPromptOnTheFifthReturnPaysOnceOnYes()
	{
		ReturningPlayer(coin: 10);
		ReturnToMenu(3);
		// No prompt after three trips; the fourth brings it.
		Assert.Null(NativeDialog.pendingMessage);
		ReturnToMenu(1);
		Assert.NotNull(NativeDialog.pendingMessage);
		Run("dialog no");
		// Declining pays nothing and leaves data_review 0; five more trips bring the prompt back.
		Assert.Equal((10, 0), (M.data_player_coin, M.data_review));
		ReturnToMenu(5);
		Assert.NotNull(NativeDialog.pendingMessage);
		var output = new StringWriter();
		TextWriter console = Console.Out;
		// Console output is captured to read the opened link, and restored in finally so a failure
		// does not leave it redirected.
		Console.SetOut(output);
		try { Run("dialog yes"); } finally { Console.SetOut(console); }
		Assert.Equal(10 + D.TABLE_REVIEW_COIN, M.data_player_coin);
		Assert.Equal(1, PlayerPrefs.GetInt("data_review"));
		// Accepting pays once, saves the flag and prints the Android link.
		Assert.Contains("open url: " + M.REVIEW_URL_ANDROID, output.ToString());
		ReturnToMenu(5);
		// Once accepted, five more trips bring no prompt.
		Assert.Null(NativeDialog.pendingMessage);
		NoErrors();
	}

	/// <summary>
	/// Same plain colour, type below 5, and centres under 1 unit apart.
	/// </summary>
	bool Linked(int a, int b) => a != b && M.ball_type[a] == M.ball_type[b] && M.ball_type[a] < 5
		&& Vector3.Distance(M.objectBallBase[a].transform.position, M.objectBallBase[b].transform.position) < 1f;

	[Fact]
	public void ResultCrossingALevelPaysLevelCoinsAndGold()
	{
		UnityEngine.Random.InitState(7);
		// One exp short of the table's level-2 value, so any score crosses a level.
		ReturningPlayer(level: 1, exp: D.TABLE_LEVEL_BASE[2] - 1);
		Run("tap BUTTON_PLAY", "wait 1", "tap BUTTON_GAME_PLAY");
		for (int i = 0; i < 20 && M.sub_state != 4; i++) Run("wait 0.5");
		var all = Enumerable.Range(0, M.BALL_MAX);
		// The first a-b-c path in index order with a and c different and b linked to both.
		Run((from a in all from b in all where Linked(a, b) from c in all where c != a && Linked(b, c) select $"drag {a} {b} {c}").First());
		// Waits past the round's end, closes the best-score window and waits for the result.
		Run($"wait {M.FULL_GAME_TIME + 2}", "tap BUTTON_CLOSE", "wait 4");
		Assert.Equal((WindowCode.WINDOW_RESULT, 1, 2), (Window, M.result_popup, M.data_player_level));
		int coin = M.data_player_coin, gold = M.data_player_gold;
		Run("tap BUTTON_POPUP_CLOSE", "wait 1", "tap BUTTON_POPUP_CLOSE", "wait 1");
		// Closing both popups pays level coins from index 1 * 2 + 1 and the level-up gold, and
		// refills life to 5.
		Assert.Equal((coin + D.TABLE_LEVEL_BASE[1 * 2 + 1], gold + D.TABLE_LEVELUP_GOLD, 5f), (M.data_player_coin, M.data_player_gold, M.data_player_life));
		Assert.Equal(M.data_player_coin, PlayerPrefs.GetInt("data_player_coin"));
		NoErrors();
	}
}
