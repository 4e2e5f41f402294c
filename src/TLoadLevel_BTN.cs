/*
 * On click, loads the named scene, or the current one when reloadThisScene is set, optionally
 * through the loading screen.
 */
using UnityEngine;

public class TLoadLevel_BTN : MonoBehaviour
{
	//
	// ПЕРЕМЕННЫЕ
	//
	public string levelName;
	public bool   useLoadingScreen;
	public bool   reloadThisScene;
	
	//
	// ФУНКЦИИ
	//
	public void OnClick()
	{
		if(reloadThisScene)
		{
			levelName = Application.loadedLevelName;
		}
		TLevelLoader.LoadLevel( levelName, useLoadingScreen );
	}
}
