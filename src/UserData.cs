/*
 * Persists three player flags in PlayerPrefs as 1 or 0. Each getter defaults to 0, so an unset key
 * reads as false.
 */
using UnityEngine;

public class UserData 
{
	public static bool adsRemoved
	{
		get
		{
			// Any stored value other than 1 reads as false.
			return PlayerPrefs.GetInt("ads_removed", 0) == 1;
		}
		set
		{
			PlayerPrefs.SetInt("ads_removed", (value) ? 1 : 0);
		}
	}

	public static bool invulnerable
	{
		get
		{
			return PlayerPrefs.GetInt("invulnerable", 0) == 1;
		}
		set
		{
			PlayerPrefs.SetInt("invulnerable", (value) ? 1 : 0);
		}
	}

	public static bool extraLifes
	{
		get
		{
			return PlayerPrefs.GetInt("extra_lifes", 0) == 1;
		}
		set
		{
			PlayerPrefs.SetInt("extra_lifes", (value) ? 1 : 0);
		}
	}
}
