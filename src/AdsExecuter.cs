using UnityEngine;

/// <summary>
/// Holds the ad networks' status for the debug overlay. The networks that fill these strings are
/// not part of this project.
/// </summary>
public class AdsExecuter : MonoBehaviour
{
	public static AdsExecuter Instance;

	public string st_chartboost;
	public string st_last_result;
	public string st_adcolony_status;

	void Awake()
	{
		Instance = this;
	}
}
