using System;
using UnityEngine;

public partial class WindowCode : MonoBehaviour
{
	/// <summary>
	/// Fills what the window at index shows from the player's data. setWindow calls it on every
	/// opening, after window_state and window_index are set, because reused windows are not
	/// rebuilt. Windows with fixed content are left as they are.
	/// </summary>
	public virtual void fillWindow(int index)
	{
		var i = 0;
		var n = 0;
		var id = 0;
		var x = 0;
		GameObject obj = null;
		SpriteRenderer spr = null;

		// name confirmation
		if (index == 2)
			setTextInWindow(index, "anim/content/name", MainProcessCode.input_name);

		// settings
		if (index == 3)
		{
			setBGMInSetting(MainProcessCode.data_setting_bgm);
			setSEInSetting(MainProcessCode.data_setting_se);
		}

		// team: the three leader slots and the 40 members
		if (index == 6)
		{
			for (i = 0; i < 3; i++)
			{
				setSpriteInWindow(index, "anim/content/BUTTON_CHARA" + i, leaderButtonSprite[MainProcessCode.data_leader_unlock[i]]);
				setSpriteInWindow(index, "anim/content/BUTTON_CHARA" + i + "/image", getFaceSprite(MainProcessCode.data_leader_chara[i]));
			}
			for (i = 0; i < MainProcessCode.MEMBER_MAX; i++)
			{
				if (MainProcessCode.data_member_unlock[i] == 1)
					setSpriteInWindow(index, "anim/content/Canvas/Scroll View/Viewport/Content/BaseImage" + i + "/image", mainProcessCode.tumbernailSprite[i]);
				else
					setSpriteInWindow(index, "anim/content/Canvas/Scroll View/Viewport/Content/BaseImage" + i + "/image", tumbernailOffSprite);
			}
			MainProcessCode.ui_member_list_input = -1;
		}

		// member detail
		if (index == 7)
		{
			id = MainProcessCode.member_list_selected;
			// Power as setRectInMemberSelect shows it: the base value scaled by the plus level,
			// and the base value itself below level 2.
			x = DataCode.TABLE_FINISHER_PARAMS[id];
			if (MainProcessCode.data_member_plus[id] > 1)
				x = mainProcessCode.checkPlusPower(x, id);
			setTextInWindow(index, "anim/content/charaBase/member_status_frame/name", DataCode.TABLE_RICH_NAMES2[id]);
			setTextInWindow(index, "anim/content/charaBase/member_status_frame/skill", DataCode.TABLE_RICH_FINISHER_NAMES[id] + "\n" + "パワー <color=#ffff00>" + x + "</color>");
			spr = (SpriteRenderer)WindowCode.objectWindow[index].transform.FindChild("anim/content/charaBase/member_status_frame/plus").GetComponent(typeof(SpriteRenderer));
			if (MainProcessCode.data_member_plus[id] > 1)
			{
				spr.enabled = true;
				spr.sprite = mainProcessCode.memberPlusSprite[MainProcessCode.data_member_plus[id] - 2];
			}
			else
				spr.enabled = false;
			setSpriteInWindow(index, "anim/content/rare", (Sprite)Resources.Load("Sprites/rares/rare" + id, typeof(Sprite)));
			setSpriteInWindow(index, "anim/content/card", (Sprite)Resources.Load("Sprites/cards/card" + id, typeof(Sprite)));
		}

		// leader choice: slot 0 is the empty choice, then each unlocked member in id order
		if (index == 8)
		{
			n = 0;
			WindowCode.member_select_array[n] = -1;
			n++;
			for (i = 0; i < MainProcessCode.MEMBER_MAX; i++)
			{
				if (MainProcessCode.data_member_unlock[i] == 1)
				{
					WindowCode.member_select_array[n] = i;
					n++;
				}
			}
			for (i = 0; i < WindowCode.member_select_array.Length; i++)
			{
				obj = WindowCode.objectWindow[index].transform.FindChild("anim/content/Canvas/Scroll View/Viewport/Content/BaseImage" + i).gameObject;
				if (i < n)
				{
					obj.SetActive(true);
					setSpriteInWindow(index, "anim/content/Canvas/Scroll View/Viewport/Content/BaseImage" + i + "/image", getFaceSprite(WindowCode.member_select_array[i]));
				}
				else
				{
					WindowCode.member_select_array[i] = -1;
					obj.SetActive(false);
				}
			}
			// The current leader of the slot being chosen starts selected; an empty slot selects
			// the empty choice.
			MainProcessCode.ui_member_select_input = 0;
			for (i = 0; i < n; i++)
			{
				if (WindowCode.member_select_array[i] == MainProcessCode.data_leader_chara[MainProcessCode.member_slot_selected])
					MainProcessCode.ui_member_select_input = i;
			}
			setRectInMemberSelect(MainProcessCode.ui_member_select_input);
		}

		// preparation
		if (index == 9)
		{
			setItemButtons(MainProcessCode.item_score, MainProcessCode.item_exp, MainProcessCode.item_time, MainProcessCode.item_color, MainProcessCode.item_all);
			mainProcessCode.setItemCollider();
			mainProcessCode.setLife();
		}

		// buy history
		if (index == 10)
		{
			setTextInWindow(index, "anim/content/buy_coin", string.Empty + MainProcessCode.data_history_buy_coin);
			setTextInWindow(index, "anim/content/get_coin", string.Empty + MainProcessCode.data_history_get_coin);
			setTextInWindow(index, "anim/content/buy_gold", string.Empty + MainProcessCode.data_history_buy_gold);
			setTextInWindow(index, "anim/content/get_gold", string.Empty + MainProcessCode.data_history_get_gold);
		}

		// gacha: coin (0) or gold (1)
		if (index == 11)
		{
			WindowCode.objectWindow[index].transform.FindChild("anim/content/gacha_coin").gameObject.SetActive(MainProcessCode.gacha_type == 0);
			WindowCode.objectWindow[index].transform.FindChild("anim/content/gacha_gold").gameObject.SetActive(MainProcessCode.gacha_type == 1);
		}

		// weapon list, check and success: the weapon now and the next level's power and price
		if (index == 13 || index == 14 || index == 15)
		{
			setSpriteInWindow(index, "anim/content/weapon", weaponSprite[MainProcessCode.data_player_weapon]);
			setTextInWindow(index, "anim/content/power", string.Empty + DataCode.TABLE_WEAPON_PARAMS[(MainProcessCode.data_player_weapon + 1) * 4 + 1]);
			setTextInWindow(index, "anim/content/price", string.Empty + DataCode.TABLE_WEAPON_PARAMS[(MainProcessCode.data_player_weapon + 1) * 4 + 2]);
		}

		// own ranking: ten rows of eight ints (score, year, month, day, face); a row with no
		// score is empty and hidden
		if (index == 17)
		{
			for (i = 0; i < 10; i++)
			{
				n = i * 8;
				obj = WindowCode.objectWindow[index].transform.FindChild("anim/content/rank" + i).gameObject;
				if (MainProcessCode.data_player_local_score[n + 0] > 0)
				{
					obj.SetActive(true);
					setTextInWindow(index, "anim/content/rank" + i + "/rank", string.Empty + (i + 1) + "位");
					setTextInWindow(index, "anim/content/rank" + i + "/name", MainProcessCode.data_player_name);
					setTextInWindow(index, "anim/content/rank" + i + "/score", MainProcessCode.data_player_local_score[n + 0].ToString("N0"));
					setTextInWindow(index, "anim/content/rank" + i + "/date", string.Format("{0:D4}-{1:D2}-{2:D2}", MainProcessCode.data_player_local_score[n + 1], MainProcessCode.data_player_local_score[n + 2], MainProcessCode.data_player_local_score[n + 3]));
					setSpriteInWindow(index, "anim/content/rank" + i + "/face", getFaceSprite(MainProcessCode.data_player_local_score[n + 4]));
				}
				else
					obj.SetActive(false);
			}
		}

		// national ranking: the player's own row and the ten rows of the page; the 11th row
		// fetched only tells that a next page exists
		if (index == 18)
		{
			setTextInWindow(index, "anim/content/self/rank", ConnectionCode.data_rank);
			setTextInWindow(index, "anim/content/self/name", ConnectionCode.data_name);
			setTextInWindow(index, "anim/content/self/score", ConnectionCode.data_score);
			setTextInWindow(index, "anim/content/self/date", ConnectionCode.data_date);
			setSpriteInWindow(index, "anim/content/self/face", getFaceSprite(parseFace(ConnectionCode.data_face)));
			for (i = 0; i < 10; i++)
			{
				obj = WindowCode.objectWindow[index].transform.FindChild("anim/content/rank" + i).gameObject;
				if (!string.IsNullOrEmpty(ConnectionCode.data_list_name[i]))
				{
					obj.SetActive(true);
					setTextInWindow(index, "anim/content/rank" + i + "/rank", ConnectionCode.data_list_rank[i]);
					setTextInWindow(index, "anim/content/rank" + i + "/name", ConnectionCode.data_list_name[i]);
					setTextInWindow(index, "anim/content/rank" + i + "/score", ConnectionCode.data_list_score[i]);
					setTextInWindow(index, "anim/content/rank" + i + "/date", ConnectionCode.data_list_date[i]);
					setSpriteInWindow(index, "anim/content/rank" + i + "/face", getFaceSprite(parseFace(ConnectionCode.data_list_face[i])));
				}
				else
					obj.SetActive(false);
			}
		}

		// best score
		if (index == 32)
			drawNumBInBestScore(MainProcessCode.data_player_best_score);

		// result: the enemy row starts over; the result_* tally is set by the callers
		if (index == 33)
		{
			resetEnemyListInResult();
			mainProcessCode.setLife();
		}

		// new kill: new_kill_index is an enemy number; its card and name go by its card id
		if (index == 37)
		{
			id = DataCode.TABLE_ENEMY_PARAMS[WindowCode.new_kill_index * 8 + 4];
			setSpriteInWindow(index, "anim/content/card", (Sprite)Resources.Load("Sprites/cards/card" + id, typeof(Sprite)));
			setTextInWindow(index, "anim/content/name", DataCode.TABLE_ENEMY_NAMES[id]);
		}

		// coins won in the gacha
		if (index == 43)
			setTextInWindow(index, "anim/content/coin", string.Empty + MainProcessCode.gacha_normal_get_coin);
	}

	public virtual void setTextInWindow(int index, string path, string text)
	{
		((TextMesh)WindowCode.objectWindow[index].transform.FindChild(path).GetComponent(typeof(TextMesh))).text = text;
	}

	public virtual void setSpriteInWindow(int index, string path, Sprite sprite)
	{
		((SpriteRenderer)WindowCode.objectWindow[index].transform.FindChild(path).GetComponent(typeof(SpriteRenderer))).sprite = sprite;
	}

	/// <summary>
	/// The thumbnail of a member id, or the off thumbnail for -1 (no member) or any id outside the
	/// 40 members.
	/// </summary>
	public virtual Sprite getFaceSprite(int id)
	{
		if (id < 0 || id >= MainProcessCode.MEMBER_MAX)
			return tumbernailOffSprite;
		return mainProcessCode.tumbernailSprite[id];
	}

	/// <summary>
	/// A face as the server sends it (score2, "-1" when none, "" for an empty row); anything that
	/// is not a number gives -1.
	/// </summary>
	public virtual int parseFace(string face)
	{
		var id = -1;
		if (!int.TryParse(face, out id))
			id = -1;
		return id;
	}
}
