using System;
using UnityEngine;
using UnityScript.Lang;

public partial class MainProcessCode : MonoBehaviour
{
	/// <summary>
	/// true redraws the main screen from the data and shows it; false hides the main screen's body
	/// and leaves the header up (the result and the windows' coin and gold buttons use it). Does
	/// nothing while the main screen isn't built.
	/// </summary>
	public virtual void setActiveMain(bool flag)
	{
		int i = 0;
		int id = 0;
		int coin = 0;
		int exp = 0;
		int level = 0;
		int per = 0;
		float base_per = 0;
		SpriteRenderer sr = null;

		if (objectMainBase == null || objectMainHeaderBase == null)
			return;

		if (!flag)
		{
			objectMainBase.SetActive(false);
			return;
		}

		// header: before the result is shown, the coin and exp from before the run are drawn, so
		// the result's tally climbs from them
		coin = data_player_coin;
		exp = data_player_exp;
		if (result_draw_header_old)
		{
			coin = result_draw_header_old_coin;
			exp = result_draw_header_old_exp;
			result_draw_header_old = false;
		}
		textMeshHeaderCoin.text = "" + coin;
		// level and progress to the next level, as updateResult draws them
		for (i = 0; i < DataCode.TABLE_LEVEL_BASE.Length / 2; i++)
		{
			if (exp < DataCode.TABLE_LEVEL_BASE[i * 2])
			{
				level = i;
				break;
			}
		}
		base_per = UnityBuiltins.parseInt(UnityBuiltins.parseFloat(DataCode.TABLE_LEVEL_BASE[level * 2] - exp) / UnityBuiltins.parseFloat(DataCode.TABLE_LEVEL_BASE[level * 2] - DataCode.TABLE_LEVEL_BASE[(level - 1) * 2]) * 100);
		textMeshHeaderLv.text = "" + level;
		per = UnityBuiltins.parseInt(100 - base_per);
		if (per == 100)
			per = 99;
		textMeshHeaderPercent.text = "" + per + "%";
		sliderHeader.value = (UnityBuiltins.parseInt(100 - base_per) / 100.0f);

		// leader cards, with their names while draw_name is on
		for (i = 0; i < 3; i++)
		{
			id = data_leader_chara[i];
			sr = (SpriteRenderer)objectMainBase.transform.FindChild("anim/leader" + i).GetComponent(typeof(SpriteRenderer));
			if (id != -1)
			{
				sr.sprite = tumbernailSprite[id];
				if (draw_name)
					((TextMesh)objectMainBase.transform.FindChild("anim/leader" + i + "/name").GetComponent(typeof(TextMesh))).text = DataCode.TABLE_RICH_NAMES2[id];
				else
					((TextMesh)objectMainBase.transform.FindChild("anim/leader" + i + "/name").GetComponent(typeof(TextMesh))).text = string.Empty;
			}
			else
			{
				sr.sprite = menuCardOffSprite;
				((TextMesh)objectMainBase.transform.FindChild("anim/leader" + i + "/name").GetComponent(typeof(TextMesh))).text = string.Empty;
			}
		}
		// the button shown is the current setting; pressing it switches to the other
		objectMainBase.transform.FindChild("anim/BUTTON_NAME_ON").gameObject.SetActive(draw_name);
		objectMainBase.transform.FindChild("anim/BUTTON_NAME_OFF").gameObject.SetActive(!draw_name);

		// the stage-5 tutorial panel
		objectMainBase.transform.FindChild("anim/tuto_state5").gameObject.SetActive(data_tuto_state == 5);

		objectMainBase.SetActive(true);

		setLife();
	}
}
