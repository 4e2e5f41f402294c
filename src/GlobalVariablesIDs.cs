/*
 * Holds global settings read by class name without any instance: a debug flag, ad network app and
 * zone identifiers, an AdMob banner ID, and a Google Play leaderboard name and ID.
 */
using UnityEngine;

public class GlobalVariablesIDs : MonoBehaviour 
{
	/// <summary>
	/// These fields are public static and not readonly, so any code can change them at runtime.
	/// </summary>
	public static bool DEBUG_FLAG = true;

	public static string UNITY_ADS_APP_ID = "YOUR_UNITY_ADS_APP_ID";

	public static string ADCOLONY_APP_ID = "YOUR_ADCOLONY_APP_ID";
	public static string ADCOLONY_ZONE_IDs = "YOUR_ADCOLONY_ZONE_ID";

	public static string AD_BUDDIZ_ID = "YOUR_ADBUDDIZ_ID";

	public static string AD_HEYZAP_ID = "YOUR_HEYZAP_ID";
	public static string AD_HEYZAP_API_KEY = "YOUR_HEYZAP_API_KEY";

	public static string GPLAY_LEADERBOARD_NAME = "leaderboard_best_scores";
	public static string GPLAY_LEADERBOARD_ID = "YOUR_GPLAY_LEADERBOARD_ID";

	public static string ADMOB_ID_BANNER = "YOUR_ADMOB_BANNER_ID";
}
