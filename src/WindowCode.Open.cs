using System;
using UnityEngine;

public partial class WindowCode : MonoBehaviour
{
	/// <summary>
	/// Opens the window of state (a WINDOW_* constant) with the open animation of type (0, 1 or
	/// 2). While another window is closing, the request is kept and updateWindow opens it when the
	/// close ends. The window stays inactive until updateWindow's open sequence activates it.
	/// </summary>
	public virtual void setWindow(int state, int type, bool preload)
	{
		var index = 0;

		if (WindowCode.window_close)
		{
			WindowCode.window_late_state = state;
			WindowCode.window_late_type = type;
			WindowCode.window_late_preload = preload;
			return;
		}

		WindowCode.window_late_state = WINDOW_NULL;

		index = state / 1000 - 1;
		WindowCode.window_state = state;
		WindowCode.window_index = index;
		WindowCode.window_type = type;

		// A window is made once and reused; the clone keeps its name, which the list windows are
		// dispatched on.
		if (WindowCode.objectWindow[index] == null)
			WindowCode.objectWindow[index] = Instantiate(prefabWindow[index]) as GameObject;
		WindowCode.objectWindow[index].SetActive(false);

		// The open sequence that updateWindow counts down: both waits end on the first frame, and
		// the opening ends with the 0.25 s animation, no later than a close would.
		WindowCode.window_open = true;
		WindowCode.window_open_wait = false;
		WindowCode.window_open_wait_timer = 0f;
		WindowCode.window_open_wait2 = false;
		WindowCode.window_open_wait_timer2 = 0f;
		WindowCode.window_open_timer = 0.25f;

		fillWindow(index);

		// closeWindow hides the ad view on every close, so every opening shows it again.
		IMobileSdkAdsUnityPlugin.setVisibility(MainProcessCode.adViewId, true);
	}

	/// <summary>
	/// Enables or disables the collider of the preparation window's item button (0 score, 1 exp,
	/// 2 time, 3 color, 4 all), so an item that can't be bought can't be pressed.
	/// </summary>
	public virtual void setItemButtonCollider(bool flag, int item)
	{
		var path = string.Empty;
		GameObject obj = null;
		Collider2D collider = null;

		if (item == 0)
			path = "anim/content/window_preparation_back2/BUTTON_SET_SCORE";
		if (item == 1)
			path = "anim/content/window_preparation_back2/BUTTON_SET_EXP";
		if (item == 2)
			path = "anim/content/window_preparation_back2/BUTTON_SET_TIME";
		if (item == 3)
			path = "anim/content/window_preparation_back2/BUTTON_SET_COLOR";
		if (item == 4)
			path = "anim/content/window_preparation_back2/BUTTON_SET_ALL";
		if (path == string.Empty)
			return;

		obj = WindowCode.objectWindow[WindowCode.window_index].transform.FindChild(path).gameObject;
		collider = (Collider2D)obj.GetComponent(typeof(Collider2D));
		collider.enabled = flag;
	}

	/// <summary>
	/// Called every frame while the result window is up. Marks the enemies beaten in the run one
	/// by one, every 0.1 s, and eases the row toward the last one marked.
	/// </summary>
	public virtual void updateEnemyListInResult()
	{
		if (!WindowCode.dead_count_end)
		{
			WindowCode.dead_stop_timer -= Time.deltaTime * 1f;
			if (WindowCode.dead_stop_timer <= 0)
			{
				if (WindowCode.dead_count < WindowCode.dead_count_max)
				{
					((SpriteRenderer)WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/enemy_list/enemy" + WindowCode.dead_count + "/dead").GetComponent(typeof(SpriteRenderer))).enabled = true;
					setDeadTargetInResult(WindowCode.dead_count);
					WindowCode.dead_count++;
					WindowCode.dead_stop_timer = 0.1f;
				}
				else
				{
					WindowCode.dead_count_end = true;
				}
			}
		}

		WindowCode.dead_position_x += (WindowCode.dead_target_x - WindowCode.dead_position_x) * Time.deltaTime * 10f;
		var rect = (RectTransform)WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/enemy_list").GetComponent(typeof(RectTransform));
		rect.anchoredPosition = new Vector2(WindowCode.dead_position_x, rect.anchoredPosition.y);
	}

	/// <summary>
	/// Starts the result window's enemy row over (no enemy marked, row at its start). The result
	/// window is reused, so this runs on every opening.
	/// </summary>
	public virtual void resetEnemyListInResult()
	{
		var i = 0;

		WindowCode.dead_count = 0;
		WindowCode.dead_count_max = MainProcessCode.enemy_dead + 1;
		WindowCode.dead_count_end = false;
		// The first enemy is marked once the window has opened.
		WindowCode.dead_stop_timer = 0.25f;
		WindowCode.dead_target_x = 0;
		WindowCode.dead_position_x = 0;

		for (i = 0; i < MainProcessCode.ENEMY_MAX; i++)
			((SpriteRenderer)WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/enemy_list/enemy" + i + "/dead").GetComponent(typeof(SpriteRenderer))).enabled = false;

		var rect = (RectTransform)WindowCode.objectWindow[WindowCode.window_index].transform.FindChild("anim/content/enemy_list").GetComponent(typeof(RectTransform));
		rect.anchoredPosition = new Vector2(0, rect.anchoredPosition.y);
	}
}
