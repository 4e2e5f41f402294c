/*
 * Opens the developer's Google Play store listing when the button is clicked.
 */
using UnityEngine;

public class BTNMoreGames : MonoBehaviour 
{
	public void OnClick()
	{
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Studio");
	}
}
