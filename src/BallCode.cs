using UnityEngine;
using System;

/// <summary>
/// Drops the balls into the board. Ball i belongs to column i / 6 (MainProcessCode.ball_line); a
/// ball on the board (status 2000, 3000 or 5000) falls by MainProcessCode.game_ball_down_speed each
/// frame until it rests on the ball below it in its column or on the column's floor. Only the root
/// transform's y moves. No status or array of MainProcessCode is changed.
/// </summary>
public class BallCode : MonoBehaviour
{

	public int index;
	[System.NonSerialized]
	public static bool stopper = false;
	[System.NonSerialized]
	public static bool limit = false;

	// Floor = y of the bottom row. Even columns rest at -3.9, odd ones half a ball higher at
	// -3.4675, so rows are -3.9 + r * 0.865 and -3.4675 + r * 0.865 (hexagonal packing, neighbours
	// 0.865 apart, next ones over 1.49). It must lie in (-4.2975, -3.5): the leader ball leaves at
	// the bottom row only (even y < -3.5 but row 1 = F + 0.865 above it; odd y < -3 but row 1 =
	// F + 1.2975 above it). -3.9 is near the middle; the top rows (0.425, 0.8575) stay below
	// UPPER_LIMIT_Y and the fill drops 5.5 - F = 9.4 in about 1 s of its 1.5 s.
	private const float FLOOR_EVEN_Y = -3.9f;
	private const float FLOOR_ODD_Y = FLOOR_EVEN_Y + MainProcessCode.BASIC_DISTANCE / 2;

	public virtual void Update()
	{
		// The first ball of each column moves the whole column bottom-up in one pass, so the order
		// of the Updates opens no gap between neighbours.
		if (stopper || index % 6 != 0)
			return;
		int column = index / 6;
		int[] member = new int[6];
		float[] member_y = new float[6];
		int count = 0;
		int i = 0;
		int j = 0;
		for (i = 0; i < MainProcessCode.BALL_MAX; i += 1)
		{
			if (MainProcessCode.ball_line[i] != column || MainProcessCode.objectBallBase[i] == null)
				continue;
			int status = MainProcessCode.ball_status[i];
			if (status != MainProcessCode.BALL_FREE && status != MainProcessCode.BALL_OFF && status != MainProcessCode.BALL_ATTACK)
				continue;
			float y = MainProcessCode.objectBallBase[i].transform.position.y;
			// Insertion sort by y, lowest first.
			for (j = count; j > 0 && member_y[j - 1] > y; j -= 1)
			{
				member[j] = member[j - 1];
				member_y[j] = member_y[j - 1];
			}
			member[j] = i;
			member_y[j] = y;
			count += 1;
		}
		float rest = column % 2 == 0 ? FLOOR_EVEN_Y : FLOOR_ODD_Y;
		for (i = 0; i < count; i += 1)
		{
			Transform t = MainProcessCode.objectBallBase[member[i]].transform;
			Vector3 pos = t.position;
			float y = pos.y - MainProcessCode.game_ball_down_speed;
			if (y < rest)
				y = rest;
			// A ball never moves up: one that was placed too close waits for the gap to open.
			if (y > pos.y)
				y = pos.y;
			if (y != pos.y)
			{
				pos.y = y;
				t.position = pos;
			}
			rest = y + MainProcessCode.BASIC_DISTANCE;
			SpriteRenderer sr = MainProcessCode.srBallDefault[member[i]];
			if (sr != null && !sr.enabled && y < MainProcessCode.UPPER_LIMIT_Y)
				sr.enabled = true;
		}
	}
}
