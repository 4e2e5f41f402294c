/*
 * Loads a scene directly, or stores its name in PlayerPrefs and opens a loader scene that loads
 * it.
 */
using UnityEngine;

public class TLevelLoader : MonoBehaviour
{	
	public int simulated_delay;
	
	void Start()
	{		
		// The delay is in seconds, and the stored name is read only when MakeLoad runs.
		Invoke("MakeLoad", simulated_delay);
	}
	
	
	void MakeLoad()
	{
		Application.LoadLevel(PlayerPrefs.GetString("tlevel_loader_level_to_load"));
	}
	
	
	public static void LoadLevel(string _name, bool _with_loader = false)
	{
		if(_with_loader)
		{
			PlayerPrefs.SetString("tlevel_loader_level_to_load",_name);
			Application.LoadLevel("level_loader_screen");
		}
		else
		{
			Application.LoadLevel(_name);	
		}
	}
	
}
