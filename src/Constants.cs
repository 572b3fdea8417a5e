/*
 * Holds shared strings: tag names in the TAG_ fields, plus key strings for values such as user
 * name, cash, unlocked vehicles, levels and buses, sound settings and the selected track.
 */
using UnityEngine;

public class Constants 
{
	#region Constatnts
	/// <summary>
	/// These fields are static but neither const nor readonly, so any code can reassign them at
	/// runtime.
	/// </summary>
	public static string TAG_FLOOR = "Floor";
	public static string TAG_WWI_IN = "WWI_In";
	public static string TAG_WWI_OUT = "WWI_Out";
	public static string TAG_LAP = "Lap";
	public static string TAG_CHECKPOINT = "Checkpoint";

	//Tags constants
	public static string kSELECTED_VEHICAL = "selected_vehical";
	public static string kUSER_NAME = "user_name";
	public static string kGAME_MODE = "game_mode";
	public static string kCURRENT_LAP = "current_lap";
	public static string kTOTAL_CASH = "total_cash";
	public static string UNLOCKED_VEHICAL = "unlocked_vehical";
	public static string KMAXUNLOCKEDLVL = "max_unlocked_level";
	public static string kKEYISMUSICMUTE = "music";
	public static string kKEYISSOUNDMUTE = "sound";
	public static string KSELECTEDBUS = "selected_bus";
	public static string KUNLOCKEDBUS = "unlocked_bus";
	public static string RATEUSSESSIONCOUNT = "rateus_session_count";
	/// <summary>
	/// Unlike the lowercase keys above, these two values are identical to their field names.
	/// </summary>
	public static string CHARTBOOSTCOUNT = "CHARTBOOSTCOUNT";
	public static string SELECTED_TRACK = "SELECTED_TRACK";
	#endregion
}
