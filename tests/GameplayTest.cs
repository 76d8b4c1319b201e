/*
 * Plays rounds through host commands on a seeded board and checks the ball lattice, the
 * clear-and-refill rule, fever tagging, the first-run kill flow and the level-99 exp cap.
 * StartGame leads a returning player into a round, and WaitFor polls in half-second waits until a
 * state or window appears. Chain and Extend search the resting balls depth-first for a same-colour
 * path of neighbours, which the tests feed to a drag command. AssertLattice and AboveTheRest read
 * columns and positions straight from MainProcessCode's static arrays.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using M = MainProcessCode;

public class GameplayTest : GameTest
{
	/// <summary>
	/// The base constructor has already reset the statics; seeding here makes the board, and so the
	/// chains found, the same every run.
	/// </summary>
	public GameplayTest() => UnityEngine.Random.InitState(5);

	[Fact]
	public void BallsRestInTheLatticeAndAClearedChainIsReplacedFromAbove()
	{
		ReturningPlayer();
		StartGame();
		AssertLattice();
		var chain = Chain(6);
		// Before the drag the chain is not all on top of its columns, so the later true result
		// shows the refill.
		Assert.False(AboveTheRest(chain));
		// Fever tags the new ball's neighbours, not the balls already in the chain.
		var game = GameObject.Find("System/MainProcessCode").GetComponent<M>();
		// With chain[0] staged as the one grabbed ball, checking chain[1] tags its neighbour
		// chain[2] with 1 and leaves chain[0] at -1.
		game.resetFeverBalls();
		(M.grab_ball_array[0], M.grab_ball_count) = (chain[0], 1);
		game.checkFeverBalls(chain[1], 1);
		Assert.Equal((-1, 1), (M.fever_ball_array[chain[0]], M.fever_ball_array[chain[2]]));
		// Clears the staged grab and the tags so they do not carry into the real drag.
		M.grab_ball_count = 0;
		game.resetFeverBalls();
		Run("drag " + string.Join(" ", chain), "wait 3");
		AssertLattice();
		Assert.True(AboveTheRest(chain));
		// Each refilled index draws again with its default sprite enabled.
		Assert.All(chain, i => Assert.True(M.srBallDefault[i].enabled));
		// A finger held still reads as held.
		foreach (var phase in new[] { TouchPhase.Began, TouchPhase.Stationary })
		{
			// One touch goes Began on one step and Stationary on the next; after both, input slot
			// 0 reads INPUT_DOWNING.
			Engine.SetTouches(new Touch { phase = phase, position = new Vector2(-50, -50) });
			Engine.Step();
		}
		Assert.Equal(InputCode.INPUT_DOWNING, InputCode.input_status[0]);
		NoErrors();
	}

	[Fact]
	public void FirstRunBeatingTheFirstEnemyPaysTheKillSharesItsNameAndSettlesTheResult()
	{
		// The table is shared static data, so the finally block puts the entry back even when an
		// assertion fails.
		int card = DataCode.TABLE_ENEMY_PARAMS[4];
		DataCode.TABLE_ENEMY_PARAMS[4] = 7; // enemy 0 shows card 7: its name by card id differs from the one by number
		try
		{
			StartMain();
			// No save exists, so this is the first-start path: the name entry takes "Taro" and the
			// tutorial round opens.
			Run("tap BUTTON_PLAY", "wait 1", "tap BUTTON_OK", "wait 1", "type Taro", "tap BUTTON_OK", "wait 1", "tap BUTTON_OK");
			WaitFor(() => M.main_state == M.STATE_GAME && M.sub_state == 4, 30);
			// Kept so the later totals count only what this round adds.
			int coin = M.data_player_coin, gold = M.data_player_gold;
			Assert.Equal(DataCode.TABLE_ENEMY_PARAMS[2], M.enemy_hp);
			// The tutorial's chains and bomb beat the first enemy; then the round plays out.
			Run("tap BUTTON_TUTO", "wait 1", "tap BUTTON_TUTO", "wait 1", "drag 4 10 17", "wait 2");
			Assert.True(M.enemy_hp < M.enemy_max_hp);
			Run("drag 8 15 21 28 34 33 32", "wait 2");
			Run("drag " + Array.IndexOf(M.ball_type, 5), "wait 2");
			// The first enemy's hit points sit at index 2 and the next enemy's at 8 + 2, so the
			// first enemy is beaten after the type-5 ball Linkable leaves out of chains.
			Assert.Equal(DataCode.TABLE_ENEMY_PARAMS[8 + 2], M.enemy_max_hp);
			Run("tap BUTTON_TUTO", "wait 1", "tap BUTTON_TUTO", "wait 1", "tap BUTTON_TUTO", "wait 1", "tap BUTTON_RESET", "wait 2",
				"tap BUTTON_TUTO", "wait 1", "tap BUTTON_TUTO");
			WaitFor(() => Window == WindowCode.WINDOW_NEW_KILL, M.FULL_GAME_TIME + 10);
			Assert.Equal(0, PlayerPrefs.GetInt("data_player_enemy_dead"));
			Assert.Equal(gold + DataCode.TABLE_KILL_GOLD, M.data_player_gold);
			Run("tap BUTTON_SHARE");
			// The share text quotes the name at card id 7, which differs from enemy 0's name
			// because entry 4 was changed above.
			Assert.Contains("『" + DataCode.TABLE_ENEMY_NAMES[7] + "』", SocialConnector.lastMessage);
			Run("tap BUTTON_CLOSE", "wait 1");
			Assert.Equal(WindowCode.WINDOW_BEST_SCORE, Window);
			Assert.Equal(M.game_score, M.data_player_best_score);
			Run("tap BUTTON_CLOSE", "wait 3");
			Assert.Equal(WindowCode.WINDOW_RESULT, Window);
			// A later run's tally below 1,000 shows no comma.
			M.windowCode.setScoreInResult(1000);
			M.windowCode.setScoreInResult(999);
			Assert.False(WindowCode.objectWindow[33].transform.FindChild("anim/content/numBset/sift/numB_comma0").GetComponent<SpriteRenderer>().enabled);
			// Integer division: a score of 1234 gives 123 exp, which a first run saves as its
			// whole exp.
			Assert.Equal(M.game_score / 10, M.game_exp);
			Assert.Equal(M.game_exp, M.data_player_exp);
			Assert.Equal(coin + M.game_coin + DataCode.TABLE_TWEET_COIN, M.data_player_coin);
			Assert.Equal("" + M.data_player_coin, TextAt("MainHeaderBase(Clone)/anim/topHeader/coin"));
			NoErrors();
		}
		finally
		{
			DataCode.TABLE_ENEMY_PARAMS[4] = card;
		}
	}

	[Fact]
	public void AResultLandingOnTheExpCapKeepsLevel99()
	{
		int cap = DataCode.TABLE_LEVEL_BASE[198];
		ReturningPlayer(level: 99, exp: cap - 1);
		StartGame();
		// A three-ball chain scores; the wait stops five seconds before the round ends, so the
		// state is still the game's.
		Run("drag " + string.Join(" ", Chain(3)), $"wait {M.FULL_GAME_TIME - 5}");
		Assert.Equal(M.STATE_GAME, M.main_state);
		WaitFor(() => Window == WindowCode.WINDOW_BEST_SCORE, 10);
		Assert.Equal(1, M.game_score / 10); // exp gained 1: lands exactly on the cap
		Run("tap BUTTON_CLOSE", "wait 3");
		Assert.Equal(WindowCode.WINDOW_RESULT, Window);
		// Landing exactly on the cap adds nothing: exp stays one short, level stays 99 and
		// game_exp reads 0.
		Assert.Equal(cap - 1, M.data_player_exp);
		Assert.Equal(99, M.data_player_level);
		Assert.Equal(0, M.game_exp);
		Assert.Equal("99", TextAt("MainHeaderBase(Clone)/anim/topHeader/level"));
		NoErrors();
	}

	/// <summary>
	/// Needs the main menu open, as ReturningPlayer leaves it; waits up to 10 s for sub-state 4
	/// before any drag.
	/// </summary>
	static void StartGame()
	{
		Run("tap BUTTON_PLAY", "wait 1", "tap BUTTON_GAME_PLAY");
		WaitFor(() => M.main_state == M.STATE_GAME && M.sub_state == 4, 10);
	}

	/// <summary>
	/// Checks before each wait, so a met condition costs none; 10 seconds allows at most 20 waits,
	/// then the final assert fails a timeout.
	/// </summary>
	static void WaitFor(Func<bool> done, float seconds)
	{
		for (float t = 0; t < seconds && !done(); t += 0.5f)
			Run("wait 0.5");
		Assert.True(done());
	}

	/// <summary>
	/// Seven columns of exactly six balls each, sorted by height: x is fixed per column, y steps
	/// BASIC_DISTANCE per row, odd columns shifted by the c % 2 term, all within 0.01.
	/// </summary>
	static void AssertLattice()
	{
		for (int c = 0; c < 7; c++)
		{
			var column = Enumerable.Range(0, M.BALL_MAX).Where(i => M.ball_line[i] == c).Select(Pos).OrderBy(p => p.y).ToList();
			Assert.Equal(6, column.Count);
			for (int r = 0; r < 6; r++)
			{
				Assert.Equal(-2.245f + c * 0.7485f, column[r].x, 0.01f);
				Assert.Equal(-3.9f + c % 2 * 0.4325f + r * M.BASIC_DISTANCE, column[r].y, 0.01f);
			}
		}
	}

	/// <summary>A path of up to max neighbouring resting balls of one colour, the longest found.</summary>
	static List<int> Chain(int max)
	{
		var best = new List<int>();
		// Every linkable ball is tried as a start, and the test fails unless some path reaches
		// three balls.
		for (int i = 0; i < M.BALL_MAX; i++)
			if (Linkable(i))
				Extend(new List<int> { i }, best, max);
		Assert.True(best.Count >= 3);
		return best;
	}

	static void Extend(List<int> path, List<int> best, int max)
	{
		// Any path longer than best is copied into it, so best always holds the longest seen.
		if (path.Count > best.Count)
		{
			best.Clear();
			best.AddRange(path);
		}
		int a = path[^1];
		// Stops once best reaches max, which bounds the search; a step needs the same colour and a
		// distance under twice BALL_HIT_DISTANCE.
		for (int b = 0; b < M.BALL_MAX && best.Count < max; b++)
			if (!path.Contains(b) && Linkable(b) && M.ball_type[b] == M.ball_type[a]
				&& Vector3.Distance(Pos(a), Pos(b)) < 2 * M.BALL_HIT_DISTANCE)
			{
				path.Add(b);
				Extend(path, best, max);
				// Backtracks so the next candidate extends the same prefix.
				path.RemoveAt(path.Count - 1);
			}
	}

	static bool Linkable(int i) => M.ball_status[i] == M.BALL_FREE && M.ball_type[i] < 5;
	static Vector3 Pos(int i) => M.objectBallBase[i].transform.position;
	/// <summary>Each ball of the chain lies above every other ball of its column.</summary>
	static bool AboveTheRest(List<int> chain) => chain.All(i => Enumerable.Range(0, M.BALL_MAX)
		.All(j => M.ball_line[j] != M.ball_line[i] || chain.Contains(j) || Pos(j).y < Pos(i).y));
}
