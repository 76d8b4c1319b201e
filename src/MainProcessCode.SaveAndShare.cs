/*
 * Renders numbers as per-digit sprites, keeps a ten-entry local high-score table, and moves all
 * player state in and out of PlayerPrefs. The draw methods split an integer into decimal digits
 * and show or hide child SpriteRenderers found by path under a scene object. They then slide the
 * digit row to a fixed x offset chosen by the digit count. The tweet and review rewards add coins,
 * clamp to PLAYER_COIN_MAX, set data_sync to 1 and call saveData, so the change is stored at once.
 * saveData and loadData must use identical key strings, and the "check" key tells loadData whether
 * a save exists.
 */
using UnityEngine;
using System;

public partial class MainProcessCode : MonoBehaviour
{
	/// <summary>
	/// Shows num on up to nine digit sprites, with digit0 as the ones place. For example, 1234 puts
	/// 4, 3, 2 and 1 on digit0 to digit3, hides digit4 to digit8, shows comma0, hides comma1 and
	/// moves the row to x -0.777. Sprite indices come from num / j % 10, which lies in 0..9 only
	/// for non-negative num.
	/// </summary>
	public virtual void  drawNumB(int num)
	{
		//イニシャライズ
		int i = (0);
		int j = (0);
		int numB_div = (0);
		int numB_max = (9);
		GameObject objNumB = null;
		SpriteRenderer srNumB = null;
		int len_num_type = (0);
		float adj = (0.0f);
		
		//ナンバーたしいれ
		j = (1);
		
		for (i = 0; i < numB_max; i++)
		{
			// A zero quotient means the number has no digit at this place, so higher positions are
			// hidden instead of drawn as leading zeros. j grows 1, 10, 100 and so on, and reaches
			// only 10^8 inside the loop.
			if (num / j != 0)
			{
				numB_div = num / j % 10;
				
				objNumB = objectGameBase.transform.FindChild("anim/numBset/sift/digit" + i).gameObject;
				srNumB = (SpriteRenderer)objNumB.GetComponent(typeof(SpriteRenderer));
				srNumB.sprite = numBSprite[numB_div];
				srNumB.enabled = true;
			}
			else
			{
				objNumB = objectGameBase.transform.FindChild("anim/numBset/sift/digit" + i).gameObject;
				srNumB = (SpriteRenderer)objNumB.GetComponent(typeof(SpriteRenderer));
				srNumB.enabled = false;
			}
			j *= (10);
		}
		
		//たされた０のナンバーのふきだし
		if (num == (0))
		{
			// For num of 0 every quotient is zero and the loop hid all digits, so the single 0 is
			// put back on digit0 here.
			numB_div = 0;
			
			objNumB = objectGameBase.transform.FindChild("anim/numBset/sift/digit" + 0).gameObject;
			srNumB = (SpriteRenderer)objNumB.GetComponent(typeof(SpriteRenderer));
			srNumB.sprite = numBSprite[numB_div];
			srNumB.enabled = true;
		}
		
		//カンマ
		if (num >= 1000)
		{
			objNumB = objectGameBase.transform.FindChild("anim/numBset/sift/numB_comma0").gameObject;
			srNumB = (SpriteRenderer)objNumB.GetComponent(typeof(SpriteRenderer));
			srNumB.enabled = true;
		}
		else
		{
			objNumB = objectGameBase.transform.FindChild("anim/numBset/sift/numB_comma0").gameObject;
			srNumB = (SpriteRenderer)objNumB.GetComponent(typeof(SpriteRenderer));
			srNumB.enabled = false;
		}
		//カンマ
		if (num >= 1000000)
		{
			objNumB = objectGameBase.transform.FindChild("anim/numBset/sift/numB_comma1").gameObject;
			srNumB = (SpriteRenderer)objNumB.GetComponent(typeof(SpriteRenderer));
			srNumB.enabled = true;
		}
		else
		{
			objNumB = objectGameBase.transform.FindChild("anim/numBset/sift/numB_comma1").gameObject;
			srNumB = (SpriteRenderer)objNumB.GetComponent(typeof(SpriteRenderer));
			srNumB.enabled = false;
		}
		
		//ナンバーのきめだし
		len_num_type = ("" + num).Length;
		
		// The string length picks a fixed x offset per digit count; a length outside 1..9 matches
		// no case and leaves adj at 0.
		if (len_num_type == (1))
			adj = -1.28f;
		if (len_num_type == (2))
			adj = -1.13f;
		if (len_num_type == (3))
			adj = -0.978f;
		if (len_num_type == (4))
			adj = -0.777f;
		if (len_num_type == (5))
			adj = -0.634f;
		if (len_num_type == (6))
			adj = -0.489f;
		if (len_num_type == (7))
			adj = -0.278f;
		if (len_num_type == (8))
			adj = -0.127f;
		if (len_num_type == (9))
			adj = 0.023f;
		
		// localPosition returns a Vector3 struct copy, so the changed vector must be assigned back
		// for the move to take effect.
		Vector3 tmp_size = objectGameBase.transform.FindChild("anim/numBset/sift").transform.localPosition;
		tmp_size.x = adj;
		objectGameBase.transform.FindChild("anim/numBset/sift").transform.localPosition = tmp_size;
	}
	
	/// <summary>
	/// Draws digits the same way as drawNumB, but on the damage label at
	/// objectDamageNumBase[obj_index], with four digit places and no commas. For example, 57 puts 7
	/// and 5 on digit0 and digit1, hides digit2 and digit3, and uses the two-digit offset 0.125.
	/// </summary>
	public virtual void  drawNumC(int obj_index, int num)
	{
		//イニシャライズ
		int i = (0);
		int j = (0);
		int numC_div = (0);
		int numC_max = (4);
		GameObject objNumC = null;
		SpriteRenderer srNumC = null;
		int len_num_type = (0);
		float adj = (0.0f);
		
		//ナンバーCたしいれ
		j = (1);
		
		for (i = 0; i < numC_max; i++)
		{
			if (num / j != 0)
			{
				numC_div = num / j % 10;
				
				objNumC = objectDamageNumBase[obj_index].transform.FindChild("numCset/sift/digit" + i).gameObject;
				srNumC = (SpriteRenderer)objNumC.GetComponent(typeof(SpriteRenderer));
				srNumC.sprite = numCSprite[numC_div];
				srNumC.enabled = true;
			}
			else
			{
				objNumC = objectDamageNumBase[obj_index].transform.FindChild("numCset/sift/digit" + i).gameObject;
				srNumC = (SpriteRenderer)objNumC.GetComponent(typeof(SpriteRenderer));
				srNumC.enabled = false;
			}
			j *= (10);
		}
		
		//たされた０のナンバーＣのふきだし
		if (num == (0))
		{
			// As in drawNumB, a value of 0 needs its lone digit restored after the loop hid all
			// four.
			numC_div = 0;
			
			objNumC = objectDamageNumBase[obj_index].transform.FindChild("numCset/sift/digit" + 0).gameObject;
			srNumC = (SpriteRenderer)objNumC.GetComponent(typeof(SpriteRenderer));
			srNumC.sprite = numCSprite[numC_div];
			srNumC.enabled = true;
		}
		
		//ナンバーのきめだし
		len_num_type = ("" + num).Length;
		
		// Lengths above four leave adj at 0, and digits past the fourth place are never drawn.
		if (len_num_type == (1))
			adj = 0.13f;
		if (len_num_type == (2))
			adj = 0.125f;
		if (len_num_type == (3))
			adj = 0.26f;
		if (len_num_type == (4))
			adj = 0.38f;
		
		Vector3 tmp_size = objectDamageNumBase[obj_index].transform.FindChild("numCset/sift").transform.localPosition;
		tmp_size.x = adj;
		objectDamageNumBase[obj_index].transform.FindChild("numCset/sift").transform.localPosition = tmp_size;
	}
	
	/// <summary>
	/// Inserts score into data_player_local_score, a flat array of ten 8-int records at offsets 0,
	/// 8, ..., 72. The first five slots of each record hold score, year, month, day and leader
	/// face. The table stays in descending score order: the new entry goes above the first lower
	/// score, lower records move down one, and the record at 72 is dropped. A score not greater
	/// than any stored score is not recorded.
	/// </summary>
	public virtual void  addLocalScore(int score)
	{
		//時刻セット
		int i = (0);
		int time_year = (0);
		int time_month = (0);
		int time_day = (0);
		int write_num = (-1);
		
		time_year = int.Parse(System.DateTime.Now.Year.ToString());
		time_month = int.Parse(System.DateTime.Now.Month.ToString());
		time_day = int.Parse(System.DateTime.Now.Day.ToString());
		
		//空いている場所チェック
		i = 72;
		// Scanning from the last record upward and overwriting write_num each time leaves the
		// lowest offset whose score is below the new one. With stored scores 500, 300, 100, 0 and
		// so on, a new 200 leaves write_num at 16. Equal scores do not qualify, so a tie goes
		// below the existing entry.
		for (; i > -(1); i -= 8)
		{
			if (data_player_local_score[i + 0] < score)
				write_num = i;
		}
		
		//すべて空きがない;
		if (write_num != -1)
		{
			//データを移動
			i = 72;
			// Copying runs bottom-up, so each record moves before the one above overwrites it; in
			// the example the order is 64 to 72, 56 to 64, and so on down to 16 to 24. Offset 72
			// is skipped because its target 80 lies past the 80-int array, so the last record is
			// simply overwritten by 64. Only slots 0..4 are moved.
			for (; i > -(1); i -= 8)
			{
				if ((i != 72) && (write_num <= i))
				{
					//はじめのａｄｄだと、おかしくなるので、弾いてある。
					data_player_local_score[i + 8 + 0] = data_player_local_score[i + 0];
					data_player_local_score[i + 8 + 1] = data_player_local_score[i + 1];
					data_player_local_score[i + 8 + 2] = data_player_local_score[i + 2];
					data_player_local_score[i + 8 + 3] = data_player_local_score[i + 3];
					data_player_local_score[i + 8 + 4] = data_player_local_score[i + 4];
				}
			}
		}
		
		//データを書き込む
		if (write_num != -1)
		{
			data_player_local_score[write_num + 0] = score;
			data_player_local_score[write_num + 1] = time_year;
			data_player_local_score[write_num + 2] = time_month;
			data_player_local_score[write_num + 3] = time_day;
			// Stores the leader face current at the moment of writing, or -1 when no leader is
			// set.
			data_player_local_score[write_num + 4] = checkNowFace();
		}
	}
	
	/// <summary>
	/// Returns the first data_leader_chara entry that is not -1, checking slots 0, 1 and 2 in that
	/// order, or -1 when all three are -1.
	/// </summary>
	public virtual int  checkNowFace()
	{
		int face = (-1);
		
		if (data_leader_chara[0] != -1)
			face = data_leader_chara[0];
		else if (data_leader_chara[1] != -1)
			face = data_leader_chara[1];
		else if (data_leader_chara[2] != -1)
			face = data_leader_chara[2];
		
		return face;
	}
    
	public virtual void  setTutoWindowCollider(int type)
	{
		// Only types 0 and 1 change the button scale; any other value leaves it unchanged.
		if (type == (0))
			objectTutoGameBase.transform.FindChild("anim/BUTTON_TUTO").gameObject.transform.localScale = new Vector2(50, 50);
		if (type == (1))
			objectTutoGameBase.transform.FindChild("anim/BUTTON_TUTO").gameObject.transform.localScale = new Vector2(11, 5);
	}
	
	/// <summary>
	/// Removes num coins from the history counters, taking first from data_history_get_coin and the
	/// rest from data_history_buy_coin, and never takes either below 0. With get 3, buy 10 and num
	/// 5, get becomes 0 and mod is 3, so the second loop runs for i 3 and 4 and leaves buy at 8.
	/// Any amount beyond both totals is dropped, and num of 0 or less changes nothing.
	/// </summary>
	public virtual void  historyMinusCoin(int num)
	{
		int i = (0);
		int mod = (0);
		
		for (i = 0; i < num; i++)
		{
			if (data_history_get_coin > 0)
			{
				data_history_get_coin -= 1;
				mod += 1;
			}
			else
			{
				break;
			}
		}
		// Starting at mod makes this loop cover only the part the get counter could not.
		for (i = mod; i < num; i++)
		{
			if (data_history_buy_coin > 0)
				data_history_buy_coin -= 1;
			else
			{
				break;
			}
		}
	}
	
	/// <summary>
	/// Splits the amount the same way as historyMinusCoin, but for the gold counters: earned gold
	/// first, then bought gold.
	/// </summary>
	public virtual void  historyMinusGold(int num)
	{
		int i = (0);
		int mod = (0);
		
		for (i = 0; i < num; i++)
		{
			if (data_history_get_gold > 0)
			{
				data_history_get_gold -= 1;
				mod += 1;
			}
			else
			{
				break;
			}
		}
		for (i = mod; i < num; i++)
		{
			if (data_history_buy_gold > 0)
				data_history_buy_gold -= 1;
			else
			{
				break;
			}
		}
	}
	
	public virtual void  setAllVolume()
	{
		// A setting of 1 means full volume; every other value mutes that channel.
		if (data_setting_bgm == (1))
			soundCode.setBGMVolume(1.0f);
		else
			soundCode.setBGMVolume(0);
		if (data_setting_se == (1))
			soundCode.setSEVolume(1.0f);
		else
			soundCode.setSEVolume(0);
	}
	
	/// <summary>
	/// Posts str between a fixed prefix and one of four trailing constants, both chosen by type; a
	/// type outside 0..3 posts nothing.
	/// </summary>
	public virtual void  snsLinkTwitter(int type, string str)
	{
		if (type == (0))
			SocialConnector.PostMessage(SocialConnector.ServiceType.TWITTER, "" + "【戦国の嵐】全国ランキング『" + str + SOCIAL_MESSAGE_SANDWICH_UNDER_ANDROID_0);
		if (type == (1))
			SocialConnector.PostMessage(SocialConnector.ServiceType.TWITTER, "" + "【戦国の嵐】ベストスコア『" + str + SOCIAL_MESSAGE_SANDWICH_UNDER_ANDROID_1);
		if (type == (2))
			SocialConnector.PostMessage(SocialConnector.ServiceType.TWITTER, "" + "【戦国の嵐】『" + str + SOCIAL_MESSAGE_SANDWICH_UNDER_ANDROID_2);
		if (type == (3))
			SocialConnector.PostMessage(SocialConnector.ServiceType.TWITTER, "" + "【戦国の嵐】" + str + SOCIAL_MESSAGE_SANDWICH_UNDER_ANDROID_3);
	}
	
	public virtual void  responceSendTwitter(string str)
	{
		Debug.Log(">>>>>>>>>>>>>>>>:responce is:" + str);
		// Only the exact string "success" counts; any other response leaves twitter_count as it
		// was.
		if (str == "success")
		{
			//ツイートボーナス
			if (twitter_count == (1))
			{
				// The bonus is paid only when twitter_count is 1. The history counter gets the
				// full bonus even when the clamp below reduces the wallet.
				data_player_coin += DataCode.TABLE_TWEET_COIN;
				data_history_get_coin += DataCode.TABLE_TWEET_COIN;
				
				if (data_player_coin > PLAYER_COIN_MAX)
					data_player_coin = PLAYER_COIN_MAX;
				
				//シンクフラグを（１：する）ON
				data_sync = (1);
				//保存
				saveData();
			}
			// Resetting to 0 on every success means a repeated success response does not pay again
			// until the count is set back to 1.
			twitter_count = (0);
		}
	}
	
	/// <summary>
	/// Only types 0 and 3 have a Facebook message; other types post nothing.
	/// </summary>
	public virtual void  snsLinkFacebook(int type, string str)
	{
		if (type == (0))
			SocialConnector.PostMessage(SocialConnector.ServiceType.FACEBOOK, "" + "【戦国の嵐】全国ランキング『" + str + SOCIAL_MESSAGE_SANDWICH_UNDER_ANDROID_0);
		if (type == (3))
			SocialConnector.PostMessage(SocialConnector.ServiceType.FACEBOOK, "" + "【戦国の嵐】" + str + SOCIAL_MESSAGE_SANDWICH_UNDER_ANDROID_3);
	}

	/// <summary>
	/// Writes every persisted field to PlayerPrefs under its field name, with array elements keyed
	/// as name[index], and sets "check" to 1 so loadData knows a save exists. loadData reads back
	/// with the same keys, so renaming a key in one method requires the same change in the other.
	/// </summary>
	public virtual void  saveData()
	{
		int i = (0);
		
		//セット
		PlayerPrefs.SetInt("check", (1));
		PlayerPrefs.SetInt("data_setting_bgm", data_setting_bgm);
		PlayerPrefs.SetInt("data_setting_se", data_setting_se);
		PlayerPrefs.SetInt("data_tuto_state", data_tuto_state);
		PlayerPrefs.SetInt("data_review", data_review);
		
		PlayerPrefs.SetString("data_player_name", data_player_name);
		PlayerPrefs.SetString("data_player_uuid", data_player_uuid);
		PlayerPrefs.SetInt("data_player_level", data_player_level);
		PlayerPrefs.SetInt("data_player_exp", data_player_exp);
		PlayerPrefs.SetInt("data_player_coin", data_player_coin);
		PlayerPrefs.SetInt("data_player_gold", data_player_gold);
		PlayerPrefs.SetInt("data_player_weapon", data_player_weapon);
		PlayerPrefs.SetFloat("data_player_life", data_player_life);
		PlayerPrefs.SetInt("data_player_best_score", data_player_best_score);
		PlayerPrefs.SetInt("data_player_enemy_open", data_player_enemy_open);
		PlayerPrefs.SetInt("data_player_enemy_dead", data_player_enemy_dead);
		// All 80 ints of the local score table are written, including slots 5..7 of each record,
		// which addLocalScore does not fill.
		for (i = 0; i < 80; i++)
			PlayerPrefs.SetInt("data_player_local_score[" + i + "]", data_player_local_score[i]);
		
		PlayerPrefs.SetInt("data_player_timestamp", data_player_timestamp);	
		
		PlayerPrefs.SetInt("data_history_buy_coin", data_history_buy_coin);
		PlayerPrefs.SetInt("data_history_buy_gold", data_history_buy_gold);
		PlayerPrefs.SetInt("data_history_get_coin", data_history_get_coin);
		PlayerPrefs.SetInt("data_history_get_gold", data_history_get_gold);
		
		
		for (i = 0; i < MEMBER_MAX; i++)
		{
			PlayerPrefs.SetInt("data_member_unlock[" + i + "]", data_member_unlock[i]);
			PlayerPrefs.SetInt("data_member_plus[" + i + "]", data_member_plus[i]);
		}
		PlayerPrefs.SetInt("data_leader_unlock[0]", data_leader_unlock[0]);
		PlayerPrefs.SetInt("data_leader_unlock[1]", data_leader_unlock[1]);
		PlayerPrefs.SetInt("data_leader_unlock[2]", data_leader_unlock[2]);
		PlayerPrefs.SetInt("data_leader_chara[0]", data_leader_chara[0]);
		PlayerPrefs.SetInt("data_leader_chara[1]", data_leader_chara[1]);
		PlayerPrefs.SetInt("data_leader_chara[2]", data_leader_chara[2]);
        
		//check送信用
		PlayerPrefs.SetInt("data_sync", data_sync);
	}
	
	/// <summary>
	/// Either fills defaults on first run or restores every field saveData wrote.
	/// </summary>
	public virtual void  loadData()
	{
		int i = (0);
		int getCheck = (0);
		
		//はじめの起動なのでデータを入れる
		getCheck = PlayerPrefs.GetInt("check");
		// PlayerPrefs.GetInt returns 0 for a missing key, so a device with no save reads check as
		// 0 and takes the default branch.
		if (getCheck == (0))
		{
			data_setting_bgm = (1);
			data_setting_se = (1);
			data_tuto_state = (0);
			data_review = (0);
			
			data_player_name = "";
			data_player_uuid = "";
			data_player_level = (1);
			data_player_exp = (0);
			data_player_coin = (0);
			data_player_gold = (0);
			data_player_weapon = (0);
			data_player_life = 5.0f;
			data_player_best_score = (0);
			data_player_enemy_open = (0);
			data_player_enemy_dead = (-1);
			for (i = 0; i < 80; i += 8)
			{
				data_player_local_score[i + 0] = (0);
				data_player_local_score[i + 1] = (0);
				data_player_local_score[i + 2] = (0);
				data_player_local_score[i + 3] = (0);
				data_player_local_score[i + 4] = (0);
				data_player_local_score[i + 5] = (0);
				data_player_local_score[i + 6] = (0);
				data_player_local_score[i + 7] = (0);
			}
			data_player_timestamp = (0);
			data_history_buy_coin = (0);
			data_history_buy_gold = (0);
			data_history_get_coin = (0);
			data_history_get_gold = (0);
			for (i = 0; i < MEMBER_MAX; i++)
			{
				data_member_unlock[i] = (0);
				data_member_plus[i] = (0);
			}
			// Only the first leader slot starts unlocked, and all leader characters start at -1,
			// so checkNowFace returns -1 until one is set.
			data_leader_unlock[0] = (1);
			data_leader_unlock[1] = (0);
			data_leader_unlock[2] = (0);
			data_leader_chara[0] = (-1);
			data_leader_chara[1] = (-1);
			data_leader_chara[2] = (-1);
            
			//check送信用
			data_sync = (1);
		}
		else
		{
			//ロード
			data_setting_bgm = PlayerPrefs.GetInt("data_setting_bgm");
			data_setting_se = PlayerPrefs.GetInt("data_setting_se");
			data_tuto_state = PlayerPrefs.GetInt("data_tuto_state");
			data_review = PlayerPrefs.GetInt("data_review");
			
			data_player_name = PlayerPrefs.GetString("data_player_name");
			data_player_uuid = PlayerPrefs.GetString("data_player_uuid");
			data_player_level = PlayerPrefs.GetInt("data_player_level");
			data_player_exp = PlayerPrefs.GetInt("data_player_exp");
			data_player_coin = PlayerPrefs.GetInt("data_player_coin");
			data_player_gold = PlayerPrefs.GetInt("data_player_gold");
			data_player_weapon = PlayerPrefs.GetInt("data_player_weapon");
			data_player_life = PlayerPrefs.GetFloat("data_player_life");
			data_player_best_score = PlayerPrefs.GetInt("data_player_best_score");
			data_player_enemy_open = PlayerPrefs.GetInt("data_player_enemy_open");
			data_player_enemy_dead = PlayerPrefs.GetInt("data_player_enemy_dead");
			// Steps by 1 here, while the default branch steps by 8 and clears a whole record per
			// pass; both cover all 80 ints.
			for (i = 0; i < 80; i += 1)
				data_player_local_score[i] = PlayerPrefs.GetInt("data_player_local_score[" + i + "]");
			
			data_player_timestamp = PlayerPrefs.GetInt("data_player_timestamp");	
			
			data_history_buy_coin = PlayerPrefs.GetInt("data_history_buy_coin");
			data_history_buy_gold = PlayerPrefs.GetInt("data_history_buy_gold");
			data_history_get_coin = PlayerPrefs.GetInt("data_history_get_coin");
			data_history_get_gold = PlayerPrefs.GetInt("data_history_get_gold");
			
			for (i = 0; i < MEMBER_MAX; i++)
			{
				data_member_unlock[i] = PlayerPrefs.GetInt("data_member_unlock[" + i + "]");
				data_member_plus[i] = PlayerPrefs.GetInt("data_member_plus[" + i + "]");
			}
			data_leader_unlock[0] = PlayerPrefs.GetInt("data_leader_unlock[0]");
			data_leader_unlock[1] = PlayerPrefs.GetInt("data_leader_unlock[1]");
			data_leader_unlock[2] = PlayerPrefs.GetInt("data_leader_unlock[2]");
			data_leader_chara[0] = PlayerPrefs.GetInt("data_leader_chara[0]");
			data_leader_chara[1] = PlayerPrefs.GetInt("data_leader_chara[1]");
			data_leader_chara[2] = PlayerPrefs.GetInt("data_leader_chara[2]");
            
			//check送信用
			data_sync = PlayerPrefs.GetInt("data_sync");
		}
	}
	
	/// <summary>
	/// Marks the review as done and grants the review coins with the same clamp, sync flag and save
	/// as the tweet bonus, then reactivates the main process and opens the review URL.
	/// </summary>
	public virtual void  reviewCall()
	{
		data_review = (1);
		
		data_player_coin += DataCode.TABLE_REVIEW_COIN;
		data_history_get_coin += DataCode.TABLE_REVIEW_COIN;
		
		if (data_player_coin > PLAYER_COIN_MAX)
			data_player_coin = PLAYER_COIN_MAX;
		
		//シンクフラグを（１：する）ON
		data_sync = (1);
		//保存
		saveData();
		
		setActiveMain(true);						//メインプロセスアクティブにする
		
		// Saving runs before this call, so the flag and coins are already stored when control
		// passes to the URL.
		Application.OpenURL(REVIEW_URL_ANDROID);
	}
}
