/*
 * Per-frame gameplay rules for a ball puzzle: wait and game timers, single-slot input consumption,
 * pre-game item selection against a coin budget, scoring, random enemy attacks, combo and fever,
 * and the ball state machine. All methods share state through fields of the partial class.
 * initItemUse seeds the coin budget and must run before setItemUse and setItemCollider. Each ball
 * cycles WAIT → FREE (addBall) → OFF → BLIND → WAIT, with updateBallStatus advancing the timers.
 * ATTACK is a timed lock placed on a FREE ball, and an OFF ball may come back as a FREE type 5 or
 * 6 instead of going BLIND.
 */
using UnityEngine;

using UnityScript.Lang;

using Boo.Lang;

public partial class MainProcessCode : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Counts wait_timer down by frame time and reports true once it reaches zero, clamping to 0 so
	/// later calls return true at once. Example: 0.02 left with a 0.033 frame gives -0.013, which
	/// is clamped to 0 and returns true.
	/// </summary>
	public virtual bool checkWaitTimer()
	{
		bool @return = false;
		if (wait_timer != 0)
		{
			wait_timer -= Time.deltaTime * 1f;
			if (!(wait_timer > 0))
			{
				wait_timer = 0;
				@return = true;
			}
		}
		else
			@return = true;
		return @return;
	}
	/// <summary>
	/// The loop only ever checks slot 0. A match is cleared to INPUT_NULL, so each press is
	/// reported to just one caller.
	/// </summary>
	public virtual bool checkInput(int code)
	{
		int i = 0;
		bool @return = false;
		for (i = 0; i < 1; i += 1)
		{
			if (InputCode.input_status[i] == code)
			{
				InputCode.input_status[i] = InputCode.INPUT_NULL;
				@return = true;
			}
		}
		return @return;
	}
	public virtual void clearInput()
	{
		int i = 0;
		for (i = 0; i < 1; i += 1)
			InputCode.input_status[i] = InputCode.INPUT_NULL;
	}
	/// <summary>
	/// Stores the list index picked in the UI. checkUIMemberList consumes it later.
	/// </summary>
	public virtual void UIMemberList(int index)
	{
		ui_member_list_input = index;
	}
	public virtual int checkUIMemberList()
	{
		// Resets the input to -1 after copying it, so a second call without a new pick returns -1.
		member_list_selected = ui_member_list_input;
		ui_member_list_input = -1;
		return member_list_selected;
	}
	/// <summary>
	/// Records the pick, plays sound effect 5 and moves the member-select highlight. Nothing in
	/// this file reads ui_member_select_input.
	/// </summary>
	public virtual void UIMemberSelect(int index)
	{
		ui_member_select_input = index;
		soundCode.playSE(5, false);
		windowCode.setRectInMemberSelect(index);
	}
	public virtual void UIWeaponList()
	{
		ui_weapon_list_input = 0;
	}
	/// <summary>
	/// Returns true once per UIWeaponList call, because the flag is reset to -1 on every check.
	/// </summary>
	public virtual bool checkUIWeaponList()
	{
		bool @return = false;
		if (ui_weapon_list_input == 0)
			@return = true;
		else
			@return = false;
		ui_weapon_list_input = -1;
		return @return;
	}
	public virtual void initItemUse()
	{
		// The item budget starts at the player's full coin count. Selections spend from
		// item_use_coin, and data_player_coin itself is never changed here.
		item_use_coin = data_player_coin;
		item_draw_coin = item_use_coin;
		item_score = false;
		item_exp = false;
		item_time = false;
		item_color = false;
		item_all = false;
	}
	public virtual void setItemCollider()
	{
		// Buttons 0-3 are only refreshed while unselected. A selected button keeps its current
		// collider so it can still be clicked to deselect. While "all" is on, every unselected
		// single button is disabled.
		if (!item_score)
		{
			if (DataCode.TABLE_ITEM_USE_COINS[0] <= item_use_coin && !item_all)
				windowCode.setItemButtonCollider(true, 0);
			else
				windowCode.setItemButtonCollider(false, 0);
		}
		if (!item_exp)
		{
			if (DataCode.TABLE_ITEM_USE_COINS[1] <= item_use_coin && !item_all)
				windowCode.setItemButtonCollider(true, 1);
			else
				windowCode.setItemButtonCollider(false, 1);
		}
		if (!item_time)
		{
			if (DataCode.TABLE_ITEM_USE_COINS[2] <= item_use_coin && !item_all)
				windowCode.setItemButtonCollider(true, 2);
			else
				windowCode.setItemButtonCollider(false, 2);
		}
		if (!item_color)
		{
			if (DataCode.TABLE_ITEM_USE_COINS[3] <= item_use_coin && !item_all)
				windowCode.setItemButtonCollider(true, 3);
			else
				windowCode.setItemButtonCollider(false, 3);
		}
		if (!item_all)
		{
			// Button 4 is checked against the full coin count, not the remaining budget, because
			// buying it refunds any single picks (see setItemUse).
			if (DataCode.TABLE_ITEM_USE_COINS[4] <= data_player_coin)
				windowCode.setItemButtonCollider(true, 4);
			else
				windowCode.setItemButtonCollider(false, 4);
		}
	}
	/// <summary>
	/// Each true flag toggles one item. Selecting deducts the cost only if the remaining budget
	/// covers it, otherwise only the button text changes. Deselecting refunds the cost. Example:
	/// 500 coins and item 0 costing 100 gives 400 after one call and 500 after a second.
	/// </summary>
	public virtual void setItemUse(bool score, bool exp, bool time, bool color, bool all)
	{
		if (score)
		{
			windowCode.setItemButtonSetText(0);
			if (!item_score)
			{
				if (DataCode.TABLE_ITEM_USE_COINS[0] <= item_use_coin)
				{
					item_use_coin -= DataCode.TABLE_ITEM_USE_COINS[0];
					item_score = true;
					windowCode.setItemButtonOnAnim(0);
				}
			}
			else
			{
				item_use_coin += DataCode.TABLE_ITEM_USE_COINS[0];
				item_score = false;
			}
		}
		if (exp)
		{
			windowCode.setItemButtonSetText(1);
			if (!item_exp)
			{
				if (DataCode.TABLE_ITEM_USE_COINS[1] <= item_use_coin)
				{
					item_use_coin -= DataCode.TABLE_ITEM_USE_COINS[1];
					item_exp = true;
					windowCode.setItemButtonOnAnim(1);
				}
			}
			else
			{
				item_use_coin += DataCode.TABLE_ITEM_USE_COINS[1];
				item_exp = false;
			}
		}
		if (time)
		{
			windowCode.setItemButtonSetText(2);
			if (!item_time)
			{
				if (DataCode.TABLE_ITEM_USE_COINS[2] <= item_use_coin)
				{
					item_use_coin -= DataCode.TABLE_ITEM_USE_COINS[2];
					item_time = true;
					windowCode.setItemButtonOnAnim(2);
				}
			}
			else
			{
				item_use_coin += DataCode.TABLE_ITEM_USE_COINS[2];
				item_time = false;
			}
		}
		if (color)
		{
			windowCode.setItemButtonSetText(3);
			if (!item_color)
			{
				if (DataCode.TABLE_ITEM_USE_COINS[3] <= item_use_coin)
				{
					item_use_coin -= DataCode.TABLE_ITEM_USE_COINS[3];
					item_color = true;
					windowCode.setItemButtonOnAnim(3);
				}
			}
			else
			{
				item_use_coin += DataCode.TABLE_ITEM_USE_COINS[3];
				item_color = false;
			}
		}
		if (all)
		{
			windowCode.setItemButtonSetText(4);
			if (!item_all)
			{
				if (DataCode.TABLE_ITEM_USE_COINS[4] <= data_player_coin)
				{
					item_score = false;
					item_exp = false;
					item_time = false;
					item_color = false;
					// "All" drops the four single picks, so the budget is recomputed from the full
					// coin count rather than from item_use_coin.
					item_use_coin = data_player_coin - DataCode.TABLE_ITEM_USE_COINS[4];
					item_all = true;
					windowCode.setItemButtonOnAnim(4);
				}
			}
			else
			{
				// Deselecting "all" restores the whole coin count as the budget, with no single
				// items left selected.
				item_use_coin = data_player_coin;
				item_all = false;
			}
		}
		windowCode.setItemButtons(item_score, item_exp, item_time, item_color, item_all);
		setItemCollider();
	}
	public virtual float updateGameTimer()
	{
		// In tutorial states 0 and 4 the timer is pinned to FULL_GAME_TIME every frame until
		// tuto_step reaches 100, so no time runs out during the tutorial.
		if (data_tuto_state == 0 || data_tuto_state == 4)
		{
			if (tuto_step != 100)
				game_timer = FULL_GAME_TIME;
		}
		game_timer -= Time.deltaTime * 1f;
		if (!(game_timer >= 0))
			game_timer = 0;
		if (game_timer == 0)
			textMeshTime.text = "0";
		else
			textMeshTime.text = Boo.Lang.Runtime.RuntimeServices.op_Addition(string.Empty, UnityScript.Lang.UnityBuiltins.parseInt(game_timer + 1f));
		return game_timer;
	}
	public virtual void setGameScore(int type, int count)
	{
		int i = 0;
		float float_tmp = 0;
		int int_tmp = 0;
		// Type 0 reads the score table with 8 entries per weapon, capping count at 7. Example:
		// weapon 2 with count 10 reads entry 2*8+7 = 23.
		if (type == 0)
		{
			if (count < 8)
				i = count;
			else
				i = 7;
			int_tmp = DataCode.TABLE_SCORE_BASE[data_player_weapon * 8 + i];
			if (item_score)
			{
				float_tmp = int_tmp;
				// The score item adds 10%, truncated. A base of 105 becomes 115.5 and adds 115.
				float_tmp *= 1.1f;
				int_tmp = (int)float_tmp;
				game_score += int_tmp;
			}
			else
				game_score += int_tmp;
		}
		if (type == 1)
		{
			// Type 1 adds column 0 of the current enemy's 8-wide parameter row. Any other type
			// adds nothing but still redraws the score.
			int_tmp = DataCode.TABLE_ENEMY_PARAMS[enemy_id * 8];
			if (item_score)
			{
				float_tmp = int_tmp;
				float_tmp *= 1.1f;
				int_tmp = (int)float_tmp;
				game_score += int_tmp;
			}
			else
				game_score += int_tmp;
		}
		drawNumB(game_score);
	}
	public virtual void setGameCoin(int count)
	{
		textMeshCoin.text = Boo.Lang.Runtime.RuntimeServices.op_Addition(string.Empty, count);
	}
	public virtual void updateEnemyAttack()
	{
		int rnd = 0;
		int per = 0;
		// Enemy attacks are frozen during tutorial states 0 and 4 until tuto_step is 100.
		if (data_tuto_state == 0 || data_tuto_state == 4)
		{
			if (tuto_step != 100)
				return;
		}
		if (!enemy_clear)
		{
			enemy_attack_timer -= Time.deltaTime * 1f;
			if (!(enemy_attack_timer > 0))
			{
				// An attack is rolled every 3 seconds against column 3 of the enemy row. If that
				// value is 30, a roll of 0-29 attacks, a 30% chance.
				enemy_attack_timer = 3f;
				per = DataCode.TABLE_ENEMY_PARAMS[enemy_id * 8 + 3];
				rnd = UnityEngine.Random.Range(0, 100);
				if (rnd < per)
				{
					setEnemyAttack();
				}
			}
		}
	}
	public virtual void setEnemyAttack()
	{
		int i = 0;
		int idx = 0;
		int in_count = 0;
		Animation anim = null;
		Vector2 v1 = default(Vector2);
		Vector2 v2 = default(Vector2);
		Vector2 v = default(Vector2);
		// Picks one random ball. Tutorial state 0 always targets ball 16 so the scripted board is
		// predictable.
		idx = UnityEngine.Random.Range(0, BALL_MAX);
		if (data_tuto_state == 0)
			idx = 16;
		// The attack only lands on a resting ball of an ordinary colour (types 0-4) that is not in
		// the player's current grab chain. Otherwise this roll is lost and nothing is retried.
		if (ball_status[idx] == BALL_FREE && ball_type[idx] >= 0 && ball_type[idx] <= 4)
		{
			in_count = 0;
			for (i = 0; i < grab_ball_count; i += 1)
			{
				if (grab_ball_array[i] == idx)
					in_count += 1;
			}
			if (in_count == 0)
			{
				enemy_attack_flag = true;
				setBallStatus(BALL_ATTACK, idx, -1, 0);
				Vector3 effect_pos = objectEffectEnemyAttackBase.transform.position;
				effect_pos.x = objectBallBase[idx].transform.position.x;
				effect_pos.y = objectBallBase[idx].transform.position.y;
				objectEffectEnemyAttackBase.transform.position = effect_pos;
				((ParticleSystem)objectEffectEnemyAttackBase.GetComponent(typeof(ParticleSystem))).Play();
				enemy_attack_beam_on = 1;
				enemy_attack_beam_end_x = objectEffectEnemyAttackBase.transform.position.x;
				enemy_attack_beam_end_y = objectEffectEnemyAttackBase.transform.position.y;
				Vector3 beam_pos = objectEffectEnemyAttackBeamBase.transform.position;
				// The beam origin is fixed at (1, 2.5). Its up axis is rotated toward the target
				// ball so the beam animation points at it.
				beam_pos.x = 1f;
				beam_pos.y = 2.5f;
				objectEffectEnemyAttackBeamBase.transform.position = beam_pos;
				v1 = new Vector2(enemy_attack_beam_end_x, enemy_attack_beam_end_y);
				v2 = new Vector2(objectEffectEnemyAttackBeamBase.transform.position.x, objectEffectEnemyAttackBeamBase.transform.position.y);
				v = (v1 - v2).normalized;
				objectEffectEnemyAttackBeamBase.transform.rotation = Quaternion.FromToRotation(Vector3.up, v);
				anim = (Animation)objectEffectEnemyAttackBeamBase.transform.FindChild("anim").GetComponent(typeof(Animation));
				anim["beam"].speed = 1f;
				anim["beam"].time = 0;
				anim.Play("beam");
			}
		}
	}
	public virtual void addCombo()
	{
		Animation anim = null;
		game_combo += 1;
		// The combo is capped at 99 for the two-digit display. Each hit refills the combo timer.
		if (game_combo > 99)
			game_combo = 99;
		game_combo_timer = COMBO_LIFE_TIME;
		if (game_combo > game_combo_max)
			game_combo_max = game_combo;
		setNumA(game_combo, 2, objectGameBase, "anim/comboBase/anim/digit");
		anim = (Animation)objectGameBase.transform.FindChild("anim/comboBase/anim").GetComponent(typeof(Animation));
		anim["combo_in"].speed = 1f;
		anim["combo_in"].time = 0;
		anim.Play("combo_in");
		// Outside fever, combo lines light one by one at offset+1 through offset+6.
		// game_combo_offset_count is raised when a fever ends, so the next fever needs a fresh run
		// of combos. These tests use equality, so each step fires only when the combo hits it
		// exactly.
		if (game_fever == 0)
		{
			if (game_combo == game_combo_offset_count + 1)
			{
				srComboLine[0].enabled = true;
			}
			if (game_combo == game_combo_offset_count + 2)
			{
				srComboLine[1].enabled = true;
			}
			if (game_combo == game_combo_offset_count + 3)
			{
				srComboLine[2].enabled = true;
			}
			if (game_combo == game_combo_offset_count + 4)
			{
				srComboLine[3].enabled = true;
			}
			if (game_combo == game_combo_offset_count + 5)
			{
				srComboLine[4].enabled = true;
			}
			if (game_combo == game_combo_offset_count + 6)
			{
				srComboLine[5].enabled = true;
			}
			// Fever only starts if game time remains. The fever background, mark, rain particles
			// and fever music all start together here.
			if (game_combo == game_combo_offset_count + COMBO_TO_FEVER_COUNT && !(game_timer <= 0))
			{
				game_fever = 1;
				game_fever_first = 0;
				game_fever_timer = FEVER_TIME;
				anim = (Animation)objectGameBase.transform.FindChild("anim/anim1").GetComponent(typeof(Animation));
				anim["fever_bg_color"].speed = 1f;
				anim["fever_bg_color"].time = 0;
				anim.Play("fever_bg_color");
				anim = (Animation)objectGameBase.transform.FindChild("anim/anim6").GetComponent(typeof(Animation));
				anim["fever_mark"].speed = 1f;
				anim["fever_mark"].time = 0;
				anim.Play("fever_mark");
				((ParticleSystem)objectEffectRainBase.transform.FindChild("rain0").GetComponent(typeof(ParticleSystem))).Play();
				((ParticleSystem)objectEffectRainBase.transform.FindChild("rain1").GetComponent(typeof(ParticleSystem))).Play();
				((ParticleSystem)objectEffectRainBase.transform.FindChild("rain2").GetComponent(typeof(ParticleSystem))).Play();
				((ParticleSystem)objectEffectRainBase.transform.FindChild("effectFrame0").GetComponent(typeof(ParticleSystem))).Play();
				((ParticleSystem)objectEffectRainBase.transform.FindChild("effectFrame1").GetComponent(typeof(ParticleSystem))).Play();
				soundCode.playBGM(3, true);
			}
		}
	}
	public virtual void updateCombo()
	{
		Animation anim = null;
		if (game_combo != 0)
		{
			// When the combo timer goes negative the combo breaks. The count, fever offset and all
			// six combo lines are reset together.
			game_combo_timer -= Time.deltaTime * 1f;
			if (!(game_combo_timer >= 0))
			{
				game_combo = 0;
				game_combo_timer = 0;
				game_combo_offset_count = 0;
				anim = (Animation)objectGameBase.transform.FindChild("anim/comboBase/anim").GetComponent(typeof(Animation));
				anim["combo_out"].speed = 1f;
				anim["combo_out"].time = 0;
				anim.Play("combo_out");
				srComboLine[0].enabled = false;
				srComboLine[1].enabled = false;
				srComboLine[2].enabled = false;
				srComboLine[3].enabled = false;
				srComboLine[4].enabled = false;
				srComboLine[5].enabled = false;
			}
		}
	}
	/// <summary>
	/// Applies a new ball state and its side effects. param -1 means "compute the delay". change is
	/// stored on OFF balls and decides what they become when their timer runs out.
	/// </summary>
	public virtual void setBallStatus(int status, int index, float param, int change)
	{
		int i = 0;
		int in_count = 0;
		int count = 0;
		float float_tmp = 0;
		Animation anim = null;
		if (status == BALL_WAIT)
		{
			ball_status[index] = status;
			// The colour item removes type 4 from new balls, leaving types 0-3.
			if (item_color)
				ball_type[index] = UnityEngine.Random.Range(0, 4);
			else
				ball_type[index] = UnityEngine.Random.Range(0, 5);
			ball_timer[index] = 0;
			ball_change[index] = 0;
			if (data_tuto_state == 0 && tuto_step == 0)
			{
				// The tutorial uses a fixed layout looked up by ball index instead of a random
				// colour.
				int[] tuto_ary = new int[]{0, 1, 4, 2, 4, 0, 2, 3, 1, 2, 4, 2, 1, 4, 3, 1, 0, 4, 3, 2, 0, 1, 2, 3, 4, 0, 3, 2, 1, 4, 2, 0, 1, 1, 1, 0, 0, 2, 4, 0, 4, 0};
				ball_type[index] = tuto_ary[index];
			}
			if (data_tuto_state == 4 && tuto_step == 0)
			{
				int[] tuto_ary = new int[]{1, 1, 4, 2, 0, 1, 3, 2, 3, 2, 2, 3, 0, 4, 3, 0, 4, 4, 0, 3, 2, 2, 2, 7, 2, 0, 4, 4, 1, 0, 4, 0, 3, 1, 2, 3, 2, 2, 4, 0, 1, 3};
				ball_type[index] = tuto_ary[index];
				// Tutorial state 4 also forces the special type-7 ball at index 23.
				busyo_ball_last_index = 23;
				busyo_ball_on = 1;
				ball_type[23] = 7;
			}
			// When special balls remain and none is on the board, the ball refilled at
			// busyo_ball_last_index becomes type 7.
			if (busyo_ball_count != 0 && busyo_ball_on == 0)
			{
				if (index == busyo_ball_last_index)
				{
					busyo_ball_on = 1;
					ball_type[index] = 7;
				}
			}
			if (ball_type[index] == 7)
			{
				srBallDefault[index].sprite = null;
				Resources.UnloadAsset(srBallDefault[index].sprite);
				// Type 7 loads its sprite from Resources by appending the current busyo_ball_array
				// entry to the "Sprites/rares/rare" path. Other types reuse the preloaded colour
				// sprites.
				srBallDefault[index].sprite = (Sprite)Resources.Load(Boo.Lang.Runtime.RuntimeServices.op_Addition("Sprites/rares/rare", busyo_ball_array[busyo_ball_use_index]), typeof(Sprite));
			}
			else
			{
				srBallDefault[index].sprite = null;
				Resources.UnloadAsset(srBallDefault[index].sprite);
				srBallDefault[index].sprite = ballDefaultSprite[ball_type[index]];
			}
			Vector3 ball_pos = objectBallBase[index].transform.position;
			// A waiting ball is parked far off-screen at x 1000 with its scale reset until addBall
			// drops it in.
			ball_pos.x = 1000;
			objectBallBase[index].transform.position = ball_pos;
			Transform default_transform = objectBallBase[index].transform.FindChild("anim0/default");
			Vector3 ball_scale = default_transform.localScale;
			ball_scale.x = 0.59f;
			ball_scale.y = 0.59f;
			default_transform.localScale = ball_scale;
		}
		if (status == BALL_FREE)
		{
			ball_status[index] = status;
			in_count = ball_line[index];
			// Raises the first column counter that is still below 6.
			for (i = 0; i < 7; i += 1)
			{
				if (vertical_count_array[i] < 6)
				{
					vertical_count_array[i] = vertical_count_array[i] + 1;
					count = vertical_count_array[i];
					break;
				}
			}
			Vector3 ball_pos = objectBallBase[index].transform.position;
			// Column spacing is 0.7485 from -2.245. Column 3 gives about -0.0005, near the centre.
			// The drop height stacks by index % 6 and starts lower when sub_state is 4.
			ball_pos.x = -2.245f + in_count * 0.7485f;
			if (sub_state == 4)
				ball_pos.y = 2f + index % 6 * BASIC_DISTANCE;
			else
				ball_pos.y = 5.5f + index % 6 * BASIC_DISTANCE;
			objectBallBase[index].transform.position = ball_pos;
			if (BallCode.limit)
				srBallDefault[index].enabled = false;
			else
				srBallDefault[index].enabled = true;
			srBallSelected[index].enabled = false;
		}
		if (status == BALL_OFF)
		{
			in_count = 0;
			float_tmp = 0;
			// Deletions are staggered. A new OFF ball waits until after the latest pending OFF
			// timer plus BALL_DELETE_TIME_DISTANCE, so with pending timers 0.1 and 0.2 it gets 0.2
			// plus that gap. The first OFF ball gets 0.
			for (i = 0; i < BALL_MAX; i += 1)
			{
				if (ball_status[i] == BALL_OFF)
				{
					if (!(float_tmp > ball_timer[i]))
						float_tmp = ball_timer[i];
					in_count += 1;
				}
			}
			if (in_count == 0)
				float_tmp = 0;
			else
				float_tmp += BALL_DELETE_TIME_DISTANCE;
			// An explicit param overrides the staggered delay.
			if (param != -1)
				float_tmp = param;
			ball_status[index] = status;
			ball_timer[index] = float_tmp;
			ball_change[index] = change;
			srBallDefault[index].enabled = true;
			srBallSelected[index].enabled = false;
			// ball_keep_off_timer tracks the delay given to the most recent OFF ball.
			ball_keep_off_timer = float_tmp;
		}
		if (status == BALL_BLIND)
		{
			ball_status[index] = status;
			// A BLIND ball is hidden for 0.3 s by scaling its sprite to zero, and then becomes
			// WAIT.
			ball_timer[index] = 0.3f;
			anim = (Animation)objectBallBase[index].transform.FindChild("anim0").GetComponent(typeof(Animation));
			anim.Stop("ball_zoom");
			Transform default_transform = objectBallBase[index].transform.FindChild("anim0/default");
			Vector3 ball_scale = default_transform.localScale;
			ball_scale.x = 0;
			ball_scale.y = 0;
			default_transform.localScale = ball_scale;
		}
		if (status == BALL_ATTACK)
		{
			// Plays sound effect 18 and shows the selected overlay while the ball is locked.
			soundCode.playSE(18, false);
			ball_status[index] = status;
			// A locked ball stays locked for 0.75 seconds.
			ball_timer[index] = 0.75f;
			srBallSelected[index].enabled = true;
			anim = (Animation)objectBallBase[index].transform.FindChild("anim0").GetComponent(typeof(Animation));
			anim["ball_attackd"].speed = 1f;
			anim["ball_attackd"].time = 0;
			anim.Play("ball_attackd");
		}
	}
	public virtual void setChangeBallStatus(int index, int change)
	{
		// The ball stays where it was, as a FREE ball of type 5 or 6, instead of going BLIND and
		// refilling.
		soundCode.playSE(2, false);
		ball_status[index] = BALL_FREE;
		if (change == 1)
			ball_type[index] = 5;
		if (change == 2)
			ball_type[index] = 6;
		ball_timer[index] = 0;
		ball_change[index] = 0;
		// At tutorial step 4 the finger pointer is moved just below the changed ball (z 130), and
		// the ball's tint is reset to opaque white.
		if (data_tuto_state == 0 && tuto_step == 4)
		{
			Vector3 finger_pos = objectTutoFingerBase.transform.position;
			finger_pos.x = 0;
			objectTutoFingerBase.transform.position = finger_pos;
			objectTutoFingerBase.transform.localPosition = objectBallBase[index].transform.localPosition;
			finger_pos = objectTutoFingerBase.transform.localPosition;
			finger_pos.y = finger_pos.y - 0.3f;
			finger_pos.z = 130f;
			objectTutoFingerBase.transform.localPosition = finger_pos;
			((SpriteRenderer)objectBallBase[index].transform.FindChild("anim0/default").GetComponent(typeof(SpriteRenderer))).color = new Color(1f, 1f, 1f, 1f);
		}
		srBallDefault[index].sprite = ballDefaultSprite[ball_type[index]];
	}
	/// <summary>
	/// Runs every frame and advances each ball's timer. The checks run in sequence, so a ball moved
	/// to BLIND in this pass already loses this frame's time in the BLIND block below.
	/// </summary>
	public virtual void updateBallStatus()
	{
		int i = 0;
		for (i = 0; i < BALL_MAX; i += 1)
		{
			if (ball_status[i] == BALL_FREE || ball_status[i] == BALL_ATTACK)
			{
				if (busyo_ball_on == 1 && i == busyo_ball_last_index)
				{
					// A special ball on the board arms its off timer once it falls below a
					// threshold. Even columns use -3.5 with 0.5 s, odd columns use -3 with 0.25 s.
					// busyo_ball_off_on stops it from re-arming.
					if (ball_line[i] % 2 == 0)
					{
						if (!(objectBallBase[i].transform.localPosition.y >= -3.5f) && busyo_ball_off_on == 0)
						{
							busyo_ball_off_on = 1;
							busyo_ball_off_index = i;
							busyo_ball_off_timer = 0.5f;
						}
					}
					else if (!(objectBallBase[i].transform.localPosition.y >= -3f) && busyo_ball_off_on == 0)
					{
						busyo_ball_off_on = 1;
						busyo_ball_off_index = i;
						busyo_ball_off_timer = 0.25f;
					}
				}
				if (ball_status[i] == BALL_ATTACK)
				{
					ball_timer[i] = ball_timer[i] - Time.deltaTime * 1f;
					// When the attack lock expires, the ball is freed with a new random colour,
					// following the same colour-item rule as refills.
					if (!(ball_timer[i] >= 0))
					{
						ball_status[i] = BALL_FREE;
						if (item_color)
							ball_type[i] = UnityEngine.Random.Range(0, 4);
						else
							ball_type[i] = UnityEngine.Random.Range(0, 5);
						srBallDefault[i].sprite = null;
						Resources.UnloadAsset(srBallDefault[i].sprite);
						srBallDefault[i].sprite = ballDefaultSprite[ball_type[i]];
					}
				}
			}
			if (ball_status[i] == BALL_OFF)
			{
				ball_timer[i] = ball_timer[i] - Time.deltaTime * 1f;
				// When a deletion delay expires, the coin popup, fly mark and delete effect fire
				// first. The stored change tag then decides between a changed ball and BLIND.
				if (!(ball_timer[i] >= 0))
				{
					setCoinMark2Popup(i);
					setFlyMark2Move(i);
					setDelete(i);
					if (ball_change[i] == 1)
						setChangeBallStatus(i, 1);
					else if (ball_change[i] == 2)
						setChangeBallStatus(i, 2);
					else
						setBallStatus(BALL_BLIND, i, -1, 0);
				}
			}
			if (ball_status[i] == BALL_BLIND)
			{
				ball_timer[i] = ball_timer[i] - Time.deltaTime * 1f;
				if (!(ball_timer[i] >= 0))
					setBallStatus(BALL_WAIT, i, -1, 0);
			}
		}
	}
	public virtual int checkBallStatus(int index)
	{
		return ball_status[index];
	}
	/// <summary>
	/// Drops every waiting ball onto the board at once.
	/// </summary>
	public virtual void addBall()
	{
		int i = 0;
		for (i = 0; i < BALL_MAX; i += 1)
		{
			if (ball_status[i] == BALL_WAIT)
				setBallStatus(BALL_FREE, i, -1, 0);
		}
	}
	/// <summary>
	/// Returns the lowest index holding type 5 or 6, or -1 if there is none.
	/// </summary>
	public virtual int checkIndexBombInBalls()
	{
		int i = 0;
		int @return = -1;
		for (i = 0; i < BALL_MAX; i += 1)
		{
			if (ball_type[i] == 5 || ball_type[i] == 6)
			{
				@return = i;
				break;
			}
		}
		return @return;
	}
	public virtual void resetFeverBalls()
	{
		int i = 0;
		// -1 marks a ball as untagged for checkFeverBalls.
		for (i = 0; i < BALL_MAX; i += 1)
			fever_ball_array[i] = -1;
	}
	/// <summary>
	/// Tags every resting ordinary-colour neighbour within hit distance of ball index, and not yet
	/// in the chain, with count.
	/// Balls already tagged keep their value unless they are tagged again.
	/// </summary>
	public virtual void checkFeverBalls(int index, int count)
	{
		int i = 0;
		int j = 0;
		int in_count = 0;
		float temp_x = 0;
		float temp_y = 0;
		float temp_x2 = 0;
		float temp_y2 = 0;
		for (i = 0; i < BALL_MAX; i += 1)
		{
			temp_x = objectBallBase[index].transform.position.x;
			temp_y = objectBallBase[index].transform.position.y;
			temp_x2 = objectBallBase[i].transform.position.x;
			temp_y2 = objectBallBase[i].transform.position.y;
			// Both balls use BALL_HIT_DISTANCE in the overlap test. Special types 5, 6 and 7 and
			// the centre ball itself are never tagged.
			if (hitCheck(temp_x, temp_y, BALL_HIT_DISTANCE, temp_x2, temp_y2, BALL_HIT_DISTANCE) && ball_status[i] == BALL_FREE && ball_type[i] != 5 && ball_type[i] != 6 && ball_type[i] != 7 && i != index)
			{
				// in_count ends as the ball's position in the grab chain, or -1 when it is not in
				// the chain. Only balls outside the chain get tagged.
				in_count = -1;
				for (j = 0; j < grab_ball_count; j += 1)
				{
					if (grab_ball_array[j] == i)
						in_count = j;
				}
				if (in_count == -1)
					fever_ball_array[i] = count;
			}
		}
	}
	public virtual void updateFever()
	{
		Animation anim = null;
		if (game_fever == 1)
		{
			game_fever_timer -= Time.deltaTime * 1f;
			// When fever ends, normal music returns, the combo offset is set to the current combo,
			// the lines are cleared, and the background animation and rain particles stop.
			if (!(game_fever_timer >= 0))
			{
				soundCode.playBGM(2, true);
				game_fever = 0;
				game_fever_first = 0;
				game_combo_offset_count = game_combo;
				srComboLine[0].enabled = false;
				srComboLine[1].enabled = false;
				srComboLine[2].enabled = false;
				srComboLine[3].enabled = false;
				srComboLine[4].enabled = false;
				srComboLine[5].enabled = false;
				anim = (Animation)objectGameBase.transform.FindChild("anim/anim1").GetComponent(typeof(Animation));
				anim.Stop();
				((ParticleSystem)objectEffectRainBase.transform.FindChild("rain0").GetComponent(typeof(ParticleSystem))).Stop();
				((ParticleSystem)objectEffectRainBase.transform.FindChild("rain1").GetComponent(typeof(ParticleSystem))).Stop();
				((ParticleSystem)objectEffectRainBase.transform.FindChild("rain2").GetComponent(typeof(ParticleSystem))).Stop();
				((ParticleSystem)objectEffectRainBase.transform.FindChild("effectFrame0").GetComponent(typeof(ParticleSystem))).Stop();
				((ParticleSystem)objectEffectRainBase.transform.FindChild("effectFrame1").GetComponent(typeof(ParticleSystem))).Stop();
			}
		}
	}
}
