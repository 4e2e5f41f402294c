/*
 * Opens a fixed Facebook page in the browser when the button is clicked.
 */
using UnityEngine;

public class BTNFacebookLike : MonoBehaviour 
{
	void Start ()
	{
		
	}

	public void OnClick()
	{
		Application.OpenURL("https://www.facebook.com/pages/Sample-Studio/1000000000000000");
	}
}
