/*
 * Static tuning values and enums shared across the game. Durations are in minutes, and the game
 * manager multiplies them by 60 to compare against timestamps in seconds.
 */
using UnityEngine;
public class GameSetting: MonoBehaviour
{
	
	public static int max_hearts = 5;
	/// <summary>
	/// Minutes per recovered heart: 95 minutes elapsed gives 5700 / 1800 = 3 hearts, then clamped
	/// to max_hearts.
	/// </summary>
	public static int min_heartRecoverTime = 30;
	public static int max_hungry = 100;
	public static int hungry_consumeTime = 5;
	public static int max_exp = 150;
	public static int min_tgtAnimation_cooldown = 10;
	public static int min_eventRegenTime = 10;
	public static int max_lv = 35;
	public static int night_start = 19;
	public static int night_end = 6;
	public static int sleep_time_start = 23;
	public static int sleep_time_end = 8;
	public enum FurnitureType{
		none,
		door,
		wall_decoration_1,
		wall_decoration_2,
		table,
		tortoise,
		window,
		sofa,
		bed,
		wall,
		floor,
	}

	public enum collection_Type{
		cloth,
		room,
		other,
	}

	public enum confirm_Type{
		type_collection,
		type_food,
	}


}
