/*
 * Finds the steering wheel and pedal objects by name once in Start, then each frame sizes them
 * from the screen height so they scale with resolution; all three named objects must exist in the
 * scene.
 */
using UnityEngine;

public class TouchScaler : MonoBehaviour {

	private GameObject go_brake;
	private GameObject go_acel;
	private GameObject go_wheel;
	private TouchWheel wheel;
	private GUITexture texture_brake;
	private GUITexture texture_acel;
	// Use this for initialization
	void Start() {
		go_wheel = GameObject.Find("TW_SteeringWheel");
		go_acel = GameObject.Find("TB_Throttle");
		go_brake = GameObject.Find("TB_Brake");
		wheel = go_wheel.GetComponent<TouchWheel>();
		texture_brake = go_brake.GetComponent<GUITexture>();
		texture_acel = go_acel.GetComponent<GUITexture>();
	}
	// Update is called once per frame
	void Update() {

		// Integer division, so a 1080-pixel-high screen gives a 360 by 360 wheel.
		wheel.WheelSize.x = Screen.height / 3;
		wheel.WheelSize.y = Screen.height / 3;

		float pedalsSize = Screen.height / 2.5f;
		texture_acel.pixelInset = new Rect(-10, -20, pedalsSize/2, pedalsSize);
		texture_brake.pixelInset = new Rect(-pedalsSize/5, -20, pedalsSize * 0.8f, pedalsSize * .5f);
	}

}
