/*
 * Every frame, fills four text labels with ad status: Ready or Waiting from the Unity Ads
 * readiness check, and three status strings read from the AdsExecuter singleton.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AdsDebugObject : MonoBehaviour 
{
	public tk2dTextMesh text_status;
	public tk2dTextMesh text_status_picturezone;
	public tk2dTextMesh text_result;
	public tk2dTextMesh text_status_adcolony;

	void Update()
	{
		text_status.text = Advertisement.isReady(null)? "Ready" : "Waiting" ;
		text_status_picturezone.text = AdsExecuter.Instance.st_chartboost;
		text_result.text = AdsExecuter.Instance.st_last_result;
		text_status_adcolony.text = AdsExecuter.Instance.st_adcolony_status;
	}
}
