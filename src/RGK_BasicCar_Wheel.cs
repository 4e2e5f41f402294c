using UnityEngine;

[AddComponentMenu("Racing Game Kit/Basic Car/RGK Basic Car Wheel")]
public class RGK_BasicCar_Wheel : MonoBehaviour
{
	public WheelCollider CorrespondingCollider; // This is the collider that the script will be drivng on
	public float RotationValue;
	private bool b_inited;
	// Use this for initialization
	void Start()
	{
		// Visuals stay frozen for 2.2 seconds until Init runs.
		Invoke( "Init" , 2.2f);
	}
	void Init()
	{
		b_inited = true;
	}
	// Update is called once per frame
	void Update()
	{
		if (!b_inited) {
			return;
		}
		if (float.IsNaN (transform.position.x)) {
			return;
		}
		// DETECT GROUND FOR THIS WHEEL
		RaycastHit hitInfo;
		Vector3 point = CorrespondingCollider.transform.TransformPoint(CorrespondingCollider.center);

		// Ray reaches full suspension travel plus radius; a hit puts the wheel centre one radius
		// above ground.
		if (Physics.Raycast(point, -CorrespondingCollider.transform.up, out hitInfo, CorrespondingCollider.suspensionDistance + CorrespondingCollider.radius))
		{
			// SET TO SUSPENSION POINT
		   	transform.position = hitInfo.point + (CorrespondingCollider.transform.up * CorrespondingCollider.radius);
		}
		else
		{
			// No ground: hang at full suspension extension.
			transform.position =  point - CorrespondingCollider.transform.up * CorrespondingCollider.suspensionDistance;
		}
		if (float.IsNaN (RotationValue)) {
			RotationValue = 0;
		}
		// APPLY VISUALS TO THIS WHEEL + THE FORCE FOR RPM TO THE WHEEL GRAPHIC
		transform.rotation = CorrespondingCollider.transform.rotation * Quaternion.Euler(RotationValue, CorrespondingCollider.steerAngle, 0);
		// rpm × 6 is degrees per second (360/60): 100 rpm turns 600 degrees each second.
		RotationValue = RotationValue +   (CorrespondingCollider.rpm * 6) * Time.deltaTime;

		// GET GROUND INFO
		WheelHit hit;
		CorrespondingCollider.GetGroundHit(out hit);
	}
}
