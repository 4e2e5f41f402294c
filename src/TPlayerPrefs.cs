/*
 * Wraps PlayerPrefs so every key gets a static prefix, letting separate key sets share one store.
 * SetDataBase changes the prefix for all later calls until SetDefaultDataBase restores it.
 */
using UnityEngine;

public class TPlayerPrefs : MonoBehaviour
{
	
	private static string s_current_database = "DEFAULT_DB=";
	
	public static void SetDefaultDataBase()
	{
		s_current_database = "DEFAULT_DB=";
	}
	
	/// <summary>
	/// Unlike the other members, this is an instance method, so calling it needs a component.
	/// </summary>
	public string GetCurrentDataBase_Name()
	{
		return s_current_database;
	}
	
	/// <summary>
	/// The prefix is joined to keys without a separator, so "A" and "score" give "Ascore". Keys
	/// saved under an earlier prefix stay stored but are not found here.
	/// </summary>
	public static void SetDataBase(string _name)
	{
		s_current_database = _name;	
	}
	
	
	/// <summary>
	/// Clears the whole store, not just keys under the current prefix.
	/// </summary>
	public static void DeleteAll()
	{
		PlayerPrefs.DeleteAll();	
	}
	
	public static void Save()
	{
		PlayerPrefs.Save();	
	}
	
	public static bool HasKey(string _key)
	{
		return PlayerPrefs.HasKey( s_current_database + _key );
	}
	
	public static void SetInt(string _key, int _value)
	{
		PlayerPrefs.SetInt (s_current_database + _key, _value);	
	}
	
	public static int GetInt(string _key, int _default_value = 0)
	{
		// Checking first lets a missing key return the caller's default.
		if(!PlayerPrefs.HasKey (s_current_database + _key))
		{
			return _default_value;
		}
		return PlayerPrefs.GetInt (s_current_database + _key);	
	}
	
	public static void SetFloat(string _key, float _value)
	{
		PlayerPrefs.SetFloat (s_current_database + _key, _value);	
	}
	
	public static float GetFloat(string _key, float _default_value = 0)
	{
		if(!PlayerPrefs.HasKey (s_current_database + _key))
		{
			return _default_value;
		}
		return PlayerPrefs.GetFloat (s_current_database + _key);
	}
	
	public static void SetString(string _key,string _value)
	{
		PlayerPrefs.SetString (s_current_database + _key, _value);	
	}
	
	public static string GetString(string _key,string _default_value = "")
	{
		if(!PlayerPrefs.HasKey (s_current_database + _key))
		{
			return _default_value;
		}
		return PlayerPrefs.GetString (s_current_database + _key);
	}
}
