/*
 * Drives the battle and post-battle flow of the main game object, called each frame and on screen
 * changes. updateEnemy runs a timed enemy state machine (idle, hit, dying, appearing, attacking)
 * that consumes damage from enemy_damage and moves on to the next enemy with a coin reward, while
 * updateDamageNum pops queued damage numbers one at a time onto a ring of ten display objects.
 * updateBusyoBall plays a four-phase special attack whose damage, scaled by checkPlusPower,
 * reaches the enemy through setEnemyDamage. useTransactionStateMain banks coin and experience,
 * saves, and opens a record or result window, and setResult and updateResult then animate the
 * totals over 120 updates.
 */
using UnityEngine;
using UnityScript.Lang;

public partial class MainProcessCode : MonoBehaviour {

	//敵をアップデートする
	public virtual void updateEnemy() {
		bool flag = true;
		int old = 0;
		Animation anim = null;
		//敵hpを設定する
		setEnemyHP(enemy_hp, enemy_max_hp, objectGameBase, "anim/enemy_hp/CanvasForProgress/Slider");
		// States are checked in separate ifs, not else-ifs, so a state entered in one block has
		// its timer ticked by the later block in the same call.
		if (enemy_state == 0) {
			if (enemy_damage != 0 && enemy_clear == false) {
				anim = (Animation)objectGameBase.transform.FindChild("anim/enemy_base/anim_enemy").GetComponent(typeof(Animation));
				anim["enemy_damage"].speed = 1;
				anim["enemy_damage"].time = 0;
				anim.Play("enemy_damage");
				old = enemy_hp;
				// Hit points take the whole pending damage, clamped at zero.
				enemy_hp = enemy_hp - enemy_damage;
				if (enemy_hp<0) {
					enemy_hp = 0;
				}
				// Whatever damage is left beyond the hit points stays pending, e.g. hp 30 and
				// damage 50 give hp 0 and 20 left; hp 30 and damage 10 give -20, clamped to 0.
				enemy_damage = enemy_damage - old;
				if (enemy_damage < 0) {
					enemy_damage = 0;
				}
				enemy_state = 1;
				enemy_state_timer = 0.2f;	
				soundCode.playSE(4, false);
				((ParticleSystem)objectEffectAttackBase.GetComponent(typeof(ParticleSystem))).Play();
			}
			// This runs after the damage branch, so if both happen in one call the state ends as 4
			// with the attack timer.
			if (enemy_attack_flag == flag) {
				enemy_attack_flag = false;
				anim = (Animation)objectGameBase.transform.FindChild("anim/enemy_base/anim_enemy").GetComponent(typeof(Animation));
				anim["enemy_attack"].speed = 1;
				anim["enemy_attack"].time = 0;
				anim.Play("enemy_attack");
				enemy_state = 4;
				enemy_state_timer = 0.25f;	
			}	
		}
		if (enemy_state == 1) {
			enemy_state_timer = enemy_state_timer - Time.deltaTime * 1.0f;
			if (enemy_state_timer<0) {
				enemy_state = 0;
				enemy_state_timer = 0;
				// When the hit reaction ends with hp left the enemy walks again; at zero hp it
				// moves to the dying state instead.
				if (enemy_hp != 0) {
					anim = (Animation)objectGameBase.transform.FindChild("anim/enemy_base/anim_enemy").GetComponent(typeof(Animation));
					anim["enemy_walk"].speed = 1;
					anim["enemy_walk"].time = 0;
					anim.Play("enemy_walk");
				}
				else {	
					soundCode.playSE(19, false);
					((ParticleSystem)objectEffectDeadBase.GetComponent(typeof(ParticleSystem))).Play();
					anim = (Animation)objectGameBase.transform.FindChild("anim/enemy_base/anim_enemy").GetComponent(typeof(Animation));
					anim["enemy_out"].speed = 1;
					anim["enemy_out"].time = 0;
					anim.Play("enemy_out");
					enemy_state = 2;
					enemy_state_timer = 0.2f;						
				}	
			}
		}
		if (enemy_state == 2) {
			//消滅中	
			enemy_state_timer = enemy_state_timer - Time.deltaTime * 1.0f;
			if (enemy_state_timer<0) {
				enemy_state = 0;
				enemy_state_timer = 0;
				enemy_dead ++;
				// Every enemy except the last pays its coin reward and is replaced; the last one
				// sets enemy_clear, which stops further damage from being taken.
				if (enemy_id+1<ENEMY_MAX) {
					// The enemy table has eight values per enemy and column 1 is the coin reward,
					// e.g. enemy_id 3 reads index 25.
					game_coin = game_coin + DataCode.TABLE_ENEMY_PARAMS[enemy_id*8 + 1];
					setGameCoin(game_coin);	
					setGameScore(1, enemy_id);
					setNewEnemy(enemy_id+1);	
					// Entering the tenth and twentieth enemy starts a fade to black, with
					// change_back_count 1 or 2 telling which background change is pending.
					if (enemy_id+1 == 10) {
						change_back_count = 1;	
						change_back_timer = 0.25f;
						anim = (Animation)objectGameBase.transform.FindChild("anim/anim1/anim_black").GetComponent(typeof(Animation));
						anim["change_back_black"].speed = 1;
						anim["change_back_black"].time = 0;
						anim.Play("change_back_black");
					}
					if (enemy_id+1 == 20) {
						change_back_count = 2;
						change_back_timer = 0.25f;
						anim = (Animation)objectGameBase.transform.FindChild("anim/anim1/anim_black").GetComponent(typeof(Animation));
						anim["change_back_black"].speed = 1;
						anim["change_back_black"].time = 0;
						anim.Play("change_back_black");
					}
				}
				else {
					enemy_clear = true;	
				}	
				// Both the new enemy and the clear case pass through the appearing state for 0.2
				// seconds before returning to idle.
				enemy_state = 3;
				enemy_state_timer = 0.2f;
			}	
		}
		if (enemy_state == 3) {
			//登場中	
			enemy_state_timer = enemy_state_timer - Time.deltaTime * 1.0f;
			if (enemy_state_timer<0) {
				enemy_state = 0;
				enemy_state_timer = 0;
			}
		}
		if (enemy_state == 4) {
			//攻撃中	
			enemy_state_timer = enemy_state_timer - Time.deltaTime * 1.0f;
			if (enemy_state_timer<0) {
				enemy_state = 0;
				enemy_state_timer = 0;
			}
		}
		// Counts down on its own, apart from the state machine, and rests at zero.
		enemy_new_timer = enemy_new_timer - Time.deltaTime * 1;
		if (enemy_new_timer < 0) {
			enemy_new_timer = 0;
		}
	}
	
	//ダメージ番号をセットする
	public virtual void setDamageNum(int damage) {
		// damage_num_array is a ten-slot queue where -1 marks an empty slot.
		int i = 0;
		int old_set_count = 0;
		i=0;
		for (i=0;i<10;i++) {
			if (damage_num_array[i] != -1) {
				old_set_count ++;		
			}
		}
		// With nothing queued and no number still animating, the display gap is reset so the next
		// update shows this value without waiting.
		if (old_set_count == 0 && damage_num_anim_end_timer == 0) {
			damage_num_timer = 0;
		}
		i=0;
		// Appends at the first empty slot; when all ten are filled the damage is not queued.
		for (i=0;i<10;i++) {
			if (damage_num_array[i] == -1) {
				damage_num_array[i] = damage;
				break;
			}
		}
	}
	
	public virtual void updateDamageNum() {
		int i = 0;
		int shift_count = 0;
		if (damage_num_anim_end_timer != 0) {
			damage_num_anim_end_timer = damage_num_anim_end_timer - Time.deltaTime * 1.0f;
			if (damage_num_anim_end_timer < 0) {
				damage_num_anim_end_timer = 0;
			}
		}
		// At most one number is shown per 0.25 second gap; while the queue is empty this timer
		// keeps going below zero.
		damage_num_timer = damage_num_timer - Time.deltaTime * 1.0f;
		if (damage_num_timer < 0) {
			i=0;
			for (i=0;i<10;i++) {
				// Entries are appended at the first free slot and removed by shifting from the
				// front, so while they stay packed from index 0 the first hit is the head of the
				// queue.
				if (damage_num_array[i] != -1) {
					// Each number gets a random spot, x from 0.7 to 1.3 and y from 2.7 to 3.3,
					// keeping its z.
					objectDamageNumBase[damage_num_use_object_count].transform.position = new Vector3(Random.Range(0.7f,1.3f), objectDamageNumBase[damage_num_use_object_count].transform.position.y, objectDamageNumBase[damage_num_use_object_count].transform.position.z);
					objectDamageNumBase[damage_num_use_object_count].transform.position = new Vector3(objectDamageNumBase[damage_num_use_object_count].transform.position.x, Random.Range(2.7f, 3.3f), objectDamageNumBase[damage_num_use_object_count].transform.position.z);
					drawNumC(damage_num_use_object_count, damage_num_array[i]);	
					Animation anim = (Animation)objectDamageNumBase[damage_num_use_object_count].GetComponent(typeof(Animation));
					anim["damage_num"].speed = 1;
					anim["damage_num"].time = 0;
					anim.Play("damage_num");
					damage_num_array[i] = -1;
					damage_num_timer = 0.25f;
					// Display objects are reused round-robin over indexes 0 to 9.
					damage_num_use_object_count ++;
					// Lets setDamageNum tell whether a number is still on screen for the next half
					// second.
					damage_num_anim_end_timer = 0.5f;
					if (damage_num_use_object_count >= 10) {
						damage_num_use_object_count = 0;
					}
					shift_count = 0;
					// Shifts slots 1 to 9 down by one and empties the last, dropping the head
					// entry just shown.
					for (shift_count=0;shift_count<9;shift_count++) {
						damage_num_array[shift_count] = damage_num_array[shift_count+1];
					}
					damage_num_array[9] = -1;
					break;
				}
			}
		}
	}
	
	//敵のビーム攻撃の更新
	public virtual void updateEnemyAttackBeam() {
		// The velocity fields are passed by ref and carry SmoothDamp's state from frame to frame,
		// easing the beam toward its end point with a 0.3 second smoothing time.
		if (enemy_attack_beam_on == 1) {
			objectEffectEnemyAttackBeamBase.transform.position = new Vector3(Mathf.SmoothDamp(objectEffectEnemyAttackBeamBase.transform.position.x, enemy_attack_beam_end_x, ref enemy_attack_beam_velocity_x, 0.3f), objectEffectEnemyAttackBeamBase.transform.position.y, objectEffectEnemyAttackBeamBase.transform.position.z);
			objectEffectEnemyAttackBeamBase.transform.position = new Vector3(objectEffectEnemyAttackBeamBase.transform.position.x, Mathf.SmoothDamp(objectEffectEnemyAttackBeamBase.transform.position.y,  enemy_attack_beam_end_y, ref enemy_attack_beam_velocity_y, 0.3f), objectEffectEnemyAttackBeamBase.transform.position.z);	
		}
	}
	
	//武将球をアップデートする
	public virtual void updateBusyoBall() {
		int check = 0;
		Animation anim = null;
		SpriteRenderer sprite_r = null;
		
		// Phase 1 waits out whatever timer it was entered with, then marks the ball at
		// busyo_ball_off_index as off and starts a half-second wait.
		if (busyo_ball_off_on == 1) {
			busyo_ball_off_timer = busyo_ball_off_timer - Time.deltaTime * 1.0f;
			if (busyo_ball_off_timer < 0) {
				busyo_ball_off_on = 2;
				busyo_ball_off_timer = 0.5f;
				setBallStatus(BALL_OFF, busyo_ball_off_index, -1, 0);
			}
		}
		// Phase 2 shows the cut-in; the sprites are picked by the member id stored at
		// busyo_ball_use_index.
		if (busyo_ball_off_on == 2) {
			busyo_ball_off_timer = busyo_ball_off_timer - Time.deltaTime * 1.0f;
			if (busyo_ball_off_timer < 0) {
				busyo_ball_off_on = 3;
				busyo_ball_off_timer = 1.5f;
				soundCode.playSE(17, false);
				objectGameBase.transform.FindChild("anim/anim5").gameObject.SetActive(true);
				check = busyo_ball_array[busyo_ball_use_index];
				sprite_r = (SpriteRenderer)objectGameBase.transform.FindChild("anim/anim5/cutin").GetComponent(typeof(SpriteRenderer));
				// The previous sprite is unloaded before the new one is loaded, so only the
				// current member's cut-in image stays in memory.
				Resources.UnloadAsset(sprite_r.sprite);	
				sprite_r.sprite = null;
				sprite_r.sprite = (Sprite)Resources.Load("Sprites/cutins/cutin"+check, typeof(Sprite));
				sprite_r = (SpriteRenderer)objectGameBase.transform.FindChild("anim/anim5/special").GetComponent(typeof(SpriteRenderer));
				Resources.UnloadAsset(sprite_r.sprite);	
				sprite_r.sprite = null;
				sprite_r.sprite = (Sprite)Resources.Load("Sprites/specials/special"+check, typeof(Sprite));
				anim = (Animation)objectGameBase.transform.FindChild("anim/anim5").GetComponent(typeof(Animation));
				anim["cut_in"].speed = 1;
				anim["cut_in"].time = 0;
				anim.Play("cut_in");
			}
		}
		// Phase 3, after 1.5 seconds, plays the used member's attack move and slides each member
		// behind it forward one place; index 2 has no one behind it.
		if (busyo_ball_off_on == 3) {
			busyo_ball_off_timer = busyo_ball_off_timer - Time.deltaTime * 1.0f;
			if (busyo_ball_off_timer < 0) {
				if (busyo_ball_use_index == 0) {
					anim = (Animation)objectGameBase.transform.FindChild("anim/members/member_anim"+0).GetComponent(typeof(Animation));
					anim["member_move0_to_attack"].speed = 1;
					anim["member_move0_to_attack"].time = 0;
					anim.Play("member_move0_to_attack");
					anim = (Animation)objectGameBase.transform.FindChild("anim/members/member_anim"+1).GetComponent(typeof(Animation));
					anim["member_move1_to_0"].speed = 1;
					anim["member_move1_to_0"].time = 0;
					anim.Play("member_move1_to_0");
					anim = (Animation)objectGameBase.transform.FindChild("anim/members/member_anim"+2).GetComponent(typeof(Animation));
					anim["member_move2_to_1"].speed = 1;
					anim["member_move2_to_1"].time = 0;
					anim.Play("member_move2_to_1");
				}
				if (busyo_ball_use_index == 1) {
					anim = (Animation)objectGameBase.transform.FindChild("anim/members/member_anim"+1).GetComponent(typeof(Animation));
					anim["member_move0_to_attack"].speed = 1;
					anim["member_move0_to_attack"].time = 0;
					anim.Play("member_move0_to_attack");
					anim = (Animation)objectGameBase.transform.FindChild("anim/members/member_anim"+2).GetComponent(typeof(Animation));
					anim["member_move1_to_0"].speed = 1;
					anim["member_move1_to_0"].time = 0;
					anim.Play("member_move1_to_0");
				}
				if (busyo_ball_use_index == 2) {
					anim = (Animation)objectGameBase.transform.FindChild("anim/members/member_anim"+2).GetComponent(typeof(Animation));
					anim["member_move0_to_attack"].speed = 1;
					anim["member_move0_to_attack"].time = 0;
					anim.Play("member_move0_to_attack");
				}
				busyo_ball_off_on = 4;
				busyo_ball_off_timer = 0.5f;
			}
		}
		// Phase 4 hides the cut-in, deals the damage and resets every ball field so a new special
		// can begin.
		if (busyo_ball_off_on == 4) {
			busyo_ball_off_timer = busyo_ball_off_timer - Time.deltaTime * 1.0f;
			if (busyo_ball_off_timer < 0) {
				objectGameBase.transform.FindChild("anim/anim5").gameObject.SetActive(false);
				// Damage is the member's finisher value from the table, scaled by that member's
				// upgrade level.
				check =  DataCode.TABLE_FINISHER_PARAMS[busyo_ball_array[busyo_ball_use_index]];
				check = checkPlusPower(check, busyo_ball_array[busyo_ball_use_index]);
				setEnemyDamage(check);
				// Advancing the use index makes the next special use the following member.
				busyo_ball_use_index ++;
				busyo_ball_count --;
				busyo_ball_on = 0;
				busyo_ball_last_index = -1;			
				busyo_ball_off_on = 0;	
				busyo_ball_off_index = 0;
				busyo_ball_off_timer = 0;				
			}	
		}	
	}
	
	//強化段階に応じて攻撃力を補正する
	public virtual int checkPlusPower(int @base, int index) {
		int data = 0;
		// Levels 1 to 11 scale the base by 1.0 to 2.0 in steps of 0.1, truncated, e.g. base 125 at
		// level 4 gives 162.5, returned as 162; any other level returns 0.
		if (data_member_plus[index] == 1) {data = @base;}	
		if (data_member_plus[index] == 2) {data = (int)(UnityBuiltins.parseFloat(@base)* 1.1f);}
		if (data_member_plus[index] == 3) {data = (int)(UnityBuiltins.parseFloat(@base)* 1.2f);}
		if (data_member_plus[index] == 4) {data = (int)(UnityBuiltins.parseFloat(@base)* 1.3f);}
		if (data_member_plus[index] == 5) {data = (int)(UnityBuiltins.parseFloat(@base)* 1.4f);}
		if (data_member_plus[index] == 6) {data = (int)(UnityBuiltins.parseFloat(@base)* 1.5f);}
		if (data_member_plus[index] == 7) {data = (int)(UnityBuiltins.parseFloat(@base)* 1.6f);}
		if (data_member_plus[index] == 8) {data = (int)(UnityBuiltins.parseFloat(@base)* 1.7f);}
		if (data_member_plus[index] == 9) {data = (int)(UnityBuiltins.parseFloat(@base)* 1.8f);}
		if (data_member_plus[index] == 10) {data = (int)(UnityBuiltins.parseFloat(@base)* 1.9f);}
		if (data_member_plus[index] == 11) {data = (int)(UnityBuiltins.parseFloat(@base)* 2.0f);}
		return data;
	}
	
	//カウントダウンをセットする
	public virtual void setCountDown(int count) {
		Animation anim = null;
		objectGameBase.transform.FindChild("anim/anim3").gameObject.SetActive(true);
		// Count 4 down to 0 shows sprite numA5 down to numA1, one above the count; any other count
		// leaves the sprites as they were but still replays the animation.
		if (count == 4) {
			((SpriteRenderer)objectGameBase.transform.FindChild("anim/anim3/nums/numA5").GetComponent(typeof(SpriteRenderer))).enabled = true;
			((SpriteRenderer)objectGameBase.transform.FindChild("anim/anim3/nums/numA4").GetComponent(typeof(SpriteRenderer))).enabled = false;
			((SpriteRenderer)objectGameBase.transform.FindChild("anim/anim3/nums/numA3").GetComponent(typeof(SpriteRenderer))).enabled = false;
			((SpriteRenderer)objectGameBase.transform.FindChild("anim/anim3/nums/numA2").GetComponent(typeof(SpriteRenderer))).enabled = false;
			((SpriteRenderer)objectGameBase.transform.FindChild("anim/anim3/nums/numA1").GetComponent(typeof(SpriteRenderer))).enabled = false;
		}
		if (count == 3) {
			((SpriteRenderer)objectGameBase.transform.FindChild("anim/anim3/nums/numA5").GetComponent(typeof(SpriteRenderer))).enabled = false;
			((SpriteRenderer)objectGameBase.transform.FindChild("anim/anim3/nums/numA4").GetComponent(typeof(SpriteRenderer))).enabled = true;
			((SpriteRenderer)objectGameBase.transform.FindChild("anim/anim3/nums/numA3").GetComponent(typeof(SpriteRenderer))).enabled = false;
			((SpriteRenderer)objectGameBase.transform.FindChild("anim/anim3/nums/numA2").GetComponent(typeof(SpriteRenderer))).enabled = false;
			((SpriteRenderer)objectGameBase.transform.FindChild("anim/anim3/nums/numA1").GetComponent(typeof(SpriteRenderer))).enabled = false;
		}
		if (count == 2) {
			((SpriteRenderer)objectGameBase.transform.FindChild("anim/anim3/nums/numA5").GetComponent(typeof(SpriteRenderer))).enabled = false;
			((SpriteRenderer)objectGameBase.transform.FindChild("anim/anim3/nums/numA4").GetComponent(typeof(SpriteRenderer))).enabled = false;
			((SpriteRenderer)objectGameBase.transform.FindChild("anim/anim3/nums/numA3").GetComponent(typeof(SpriteRenderer))).enabled = true;
			((SpriteRenderer)objectGameBase.transform.FindChild("anim/anim3/nums/numA2").GetComponent(typeof(SpriteRenderer))).enabled = false;
			((SpriteRenderer)objectGameBase.transform.FindChild("anim/anim3/nums/numA1").GetComponent(typeof(SpriteRenderer))).enabled = false;
		}
		if (count == 1) {
			((SpriteRenderer)objectGameBase.transform.FindChild("anim/anim3/nums/numA5").GetComponent(typeof(SpriteRenderer))).enabled = false;
			((SpriteRenderer)objectGameBase.transform.FindChild("anim/anim3/nums/numA4").GetComponent(typeof(SpriteRenderer))).enabled = false;
			((SpriteRenderer)objectGameBase.transform.FindChild("anim/anim3/nums/numA3").GetComponent(typeof(SpriteRenderer))).enabled = false;
			((SpriteRenderer)objectGameBase.transform.FindChild("anim/anim3/nums/numA2").GetComponent(typeof(SpriteRenderer))).enabled = true;
			((SpriteRenderer)objectGameBase.transform.FindChild("anim/anim3/nums/numA1").GetComponent(typeof(SpriteRenderer))).enabled = false;
		}
		if (count == 0) {
			((SpriteRenderer)objectGameBase.transform.FindChild("anim/anim3/nums/numA5").GetComponent(typeof(SpriteRenderer))).enabled = false;
			((SpriteRenderer)objectGameBase.transform.FindChild("anim/anim3/nums/numA4").GetComponent(typeof(SpriteRenderer))).enabled = false;
			((SpriteRenderer)objectGameBase.transform.FindChild("anim/anim3/nums/numA3").GetComponent(typeof(SpriteRenderer))).enabled = false;
			((SpriteRenderer)objectGameBase.transform.FindChild("anim/anim3/nums/numA2").GetComponent(typeof(SpriteRenderer))).enabled = false;
			((SpriteRenderer)objectGameBase.transform.FindChild("anim/anim3/nums/numA1").GetComponent(typeof(SpriteRenderer))).enabled = true;		
		}
		anim = (Animation)objectGameBase.transform.FindChild("anim/anim3").GetComponent(typeof(Animation));
		anim["five_count_down"].speed = 1;
		anim["five_count_down"].time = 0;
		anim.Play("five_count_down");		
	}

	//リザルトをセットする
	public virtual void setResult() {
		result_count = 0;
		// The result tally runs over 120 updates; each total is split into equal per-step amounts,
		// e.g. a score of 600 adds 5 per step.
		result_split = 120;
		result_score = 0;
		result_score_one = UnityBuiltins.parseFloat(game_score) / UnityBuiltins.parseFloat(result_split);
		result_coin = game_coin;
		result_coin_one = UnityBuiltins.parseFloat(game_coin) / UnityBuiltins.parseFloat(result_split);
		result_exp = game_exp;
		result_exp_one = UnityBuiltins.parseFloat(game_exp) / UnityBuiltins.parseFloat(result_split);
		result_popup = 0;
		result_popup_page = 0;
		result_rank_push = 0;
	}
	
	//リザルトをアップデートする
	public virtual bool updateResult() {
		int i = 0;
		int per = 0;
		int level = 0;
		float base_per = 0; 
		bool result = false;
		// Score counts up from zero while coin and experience count down from the earned amounts
		// toward zero.
		result_score = (int)(result_score_one * UnityBuiltins.parseFloat(result_count));
		result_coin = (int)(game_coin - result_coin_one * UnityBuiltins.parseFloat(result_count));
		result_exp = (int)(game_exp - result_exp_one * UnityBuiltins.parseFloat(result_count));	
		result_count ++;
		// From the 120th update on, every call returns true with the final values.
		if (result_count >= 120) {
			//カウント終了
			result_score = game_score;
			result_coin = 0;
			result_exp = 0;
			result = true;
			//ポップアップ出力
			if (data_player_level > result_level) {
				//レベルアップ
				if (result_popup == 0) {
					soundCode.playSE(14, true);
					result_popup = 1;
					result_popup_page = 0;
					result_level_coin = 0;
					// TABLE_LEVEL_BASE holds pairs of threshold and coin reward; the coin bonus
					// sums the rewards of each level passed, e.g. going from level 3 to 5 adds
					// entries 7 and 9.
					for (i=result_level;i<data_player_level;i++) {
						result_level_coin = result_level_coin + DataCode.TABLE_LEVEL_BASE[i*2+1];
					}
					// Gold is a flat amount per level gained, e.g. two levels give twice
					// TABLE_LEVELUP_GOLD.
					result_level_gold = ((data_player_level-result_level) * DataCode.TABLE_LEVELUP_GOLD);
					windowCode.ocPopupInResult(true, result_level, data_player_level, result_level_coin, result_level_gold);
				}
			}
		}
		windowCode.setScoreInResult(result_score);
		// data_player_coin already includes the earned coin, so subtracting the part still
		// counting down makes the header climb from the old balance to the new one.
		textMeshHeaderCoin.text = "" + (data_player_coin - result_coin);
		i=0;
		// The level shown is the first index whose threshold is above the experience counted so
		// far.
		for (i=0;i<DataCode.TABLE_LEVEL_BASE.Length/2;i++) {
			if (data_player_exp - result_exp < DataCode.TABLE_LEVEL_BASE[i*2]) {
				level = i;
				break;
			}
		}
		// base_per is the share of the current level's span still to go, e.g. thresholds 100 and
		// 200 with experience 150 give (200 - 150) / (200 - 100) * 100 = 50.
		base_per = UnityBuiltins.parseInt(UnityBuiltins.parseFloat(DataCode.TABLE_LEVEL_BASE[level*2] - (data_player_exp - result_exp)) / UnityBuiltins.parseFloat(DataCode.TABLE_LEVEL_BASE[level*2] - DataCode.TABLE_LEVEL_BASE[(level-1)*2]) * 100); 
		textMeshHeaderLv.text = "" + level;
		per = UnityBuiltins.parseInt(100-base_per);
		// The bar is held at 99 percent rather than shown full.
		if (per == 100) {
			per = 99;	
		}
		textMeshHeaderPercent.text = "" + per + "%";
		sliderHeader.value = (UnityBuiltins.parseInt(100-base_per) / 100.0f);
		return result;
	}
	
	// 画面遷移ステータスをアップデートする：メイン
	public virtual void useTransactionStateMain() {
		int i = 0;
		int old_exp = 0;
		int level = 0;
		// Each transaction value picks one target screen and returns right after opening it.
		if (transaction_state_main == 0) {
			// メイン
			setActiveMain(true);
			return;
		}
		if (transaction_state_main == 1) {
			setActiveMain(false);
			windowCode.setWindow(WindowCode.WINDOW_MEMBER_LIST, 0, false);
			return;
		}
		if (transaction_state_main == 2) {
			//セーブ
			setActiveMain(false);
			result_draw_header_old_coin = data_player_coin;
			// The earned coin is added to both the balance and the lifetime total, and only the
			// balance is capped.
			data_player_coin = data_player_coin + game_coin;
			data_history_get_coin = data_history_get_coin + game_coin;
			if (data_player_coin > PLAYER_COIN_MAX) {
				data_player_coin = PLAYER_COIN_MAX;
			}
			data_sync = 1;
			old_exp = data_player_exp;
			result_draw_header_old_exp = old_exp;
			// Experience is held one below the threshold stored at index 198, the threshold of
			// pair 99.
			if (data_player_exp >= DataCode.TABLE_LEVEL_BASE[198]) {
				//最大経験値到達
				game_exp = 0;
				data_player_exp = DataCode.TABLE_LEVEL_BASE[198] - 1;	
			}
			else {
				data_player_exp = data_player_exp + game_exp;
				if (data_player_exp >= DataCode.TABLE_LEVEL_BASE[198]) {
					//最大経験値超え
					game_exp = DataCode.TABLE_LEVEL_BASE[198] - 1 - old_exp;
					data_player_exp = DataCode.TABLE_LEVEL_BASE[198] - 1;	
				}	
			}
			i=0;
			for (i=0;i<DataCode.TABLE_LEVEL_BASE.Length/2;i++) {
				if (data_player_exp < DataCode.TABLE_LEVEL_BASE[i*2]) {
					level = i;	
					break;
				}
			}
			// Keeps the level from before this battle so updateResult can tell whether a level-up
			// popup is due.
			result_level = data_player_level;
			data_player_level = level;
			data_player_enemy_open = enemy_open;
			old_enemy_dead = data_player_enemy_dead;
			// The stored kill count only ever goes up.
			if (enemy_dead > data_player_enemy_dead) {
				data_player_enemy_dead = enemy_dead;	
			}
			// Each even tutorial state moves to the next odd one and restarts its steps.
			if (data_tuto_state == 0) {
				data_tuto_state = 1;
				tuto_step = 0;
			}
			if (data_tuto_state == 2) {
				data_tuto_state = 3;
				tuto_step = 0;
			}
			if (data_tuto_state == 4) {
				data_tuto_state = 5;
				tuto_step = 0;
			}
			saveData();
			// A new kill record pays TABLE_KILL_GOLD once, however many kills it goes past, and is
			// saved again before the new-kill window opens.
			if (data_player_enemy_dead > old_enemy_dead) {
				data_player_gold = data_player_gold + DataCode.TABLE_KILL_GOLD;
				data_history_get_gold = data_history_get_gold + DataCode.TABLE_KILL_GOLD;
				if (data_player_gold > PLAYER_GOLD_MAX) {
					data_player_gold = PLAYER_GOLD_MAX;
				}
				data_sync = 1;
				saveData();
				result_draw_header_old = true;
				setActiveMain(true);
				setActiveMain(false);
				old_enemy_dead ++;
				soundCode.playSE(14, true);
				// The index passed is one past the previous record.
				windowCode.setNewKillIndex(old_enemy_dead);
				twitter_count = 1;
				windowCode.setWindow(WindowCode.WINDOW_NEW_KILL, 0, false);
			} else if (game_score > data_player_best_score) {
				result_draw_header_old = true;
				setActiveMain(true);
				setActiveMain(false);
				data_player_best_score = game_score;
				saveData();
				soundCode.playSE(14, true);
				twitter_count = 1;
				windowCode.setWindow(WindowCode.WINDOW_BEST_SCORE, 0, false);
			} else {
				soundCode.playSE(14, true);
				initItemUse();
				setResult();
				windowCode.setWindow(WindowCode.WINDOW_RESULT, 0, false);
			}
		}
	}
	
	// 画面遷移ステータスをアップデートする：法則激変ウィンドウ
	public virtual void useTransactionWindowLaw() {
		// Chooses between the setting window and the gold shop.
		if (transaction_window_law == 0) {
			windowCode.setWindow(WindowCode.WINDOW_SETTING, 0, false);
			return;
		}
		if (transaction_window_law == 1) {
			windowCode.setWindow(WindowCode.WINDOW_SHOP_GOLDS, 0, false);
			return;
		}
	}
	
	// 画面遷移ステータスをアップデートする：アイテムショップ救命
	public virtual void useTransactionWindowShopLife() {
		// 0 returns to the main screen, 1 opens preparation and 2 opens the result window, both
		// after clearing item use.
		if (transaction_window_shop_life == 0) {
			// メイン画面
			setActiveMain(true);
			return;
		}
		if (transaction_window_shop_life == 1) {
			initItemUse();
			windowCode.setWindow(WindowCode.WINDOW_PREPARATION, 0, false);
			return;
		}
		if (transaction_window_shop_life == 2) {
			initItemUse();
			windowCode.setWindow(WindowCode.WINDOW_RESULT, 0, false);
			return;
		}
	}
	
	// 画面遷移ステータスをアップデートする：ショップ
	public virtual void useTransactionShop() {
		// 0 to 2 open the weapon, member and life shop lists; 3 returns to the main screen.
		if (transaction_shop == 0) {
			windowCode.setWindow(WindowCode.WINDOW_WEAPON_LIST, 0, false);
			return;
		}
		if (transaction_shop == 1) {
			windowCode.setWindow(WindowCode.WINDOW_MEMBER_LIST, 0, false);
			return;
		}
		if (transaction_shop == 2) {
			windowCode.setWindow(WindowCode.WINDOW_SHOP_LIFES, 0, false);
			return;
		}
		if (transaction_shop == 3) {
			setActiveMain(true);
			return;
		}
	}
}
