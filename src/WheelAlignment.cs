using UnityEngine;
 
/// <summary>
/// Keeps a wheel mesh on the ground contact of its collider and spins it by the collider RPM.
/// </summary>
public class WheelAlignment : MonoBehaviour {
	//this script should be attached to wheel meshes only, not the wheel collider itself
 
	public WheelCollider CorrespondingCollider;
 
	float RotationValue = 0.0f;
 
	// Use this for initialization
	void Start () {
	}
 
	// Update is called once per frame
	void Update () {
		RaycastHit hit;
		Vector3 ColliderCenterPoint = CorrespondingCollider.transform.TransformPoint( CorrespondingCollider.center );
		
		// With no ground within suspension plus radius, the wheel hangs at full suspension
		// extension.
		if ( Physics.Raycast (ColliderCenterPoint, -CorrespondingCollider.transform.up, out hit, CorrespondingCollider.suspensionDistance + CorrespondingCollider.radius) ) {
			transform.position = hit.point + (CorrespondingCollider.transform.up * CorrespondingCollider.radius);
		} else {
			transform.position = ColliderCenterPoint - (CorrespondingCollider.transform.up * CorrespondingCollider.suspensionDistance);
		}
		
        transform.rotation = CorrespondingCollider.transform.rotation * Quaternion.Euler (RotationValue, CorrespondingCollider.steerAngle, 0);
		// (360/60) is integer division giving 6, which converts RPM to degrees per second.
		RotationValue += CorrespondingCollider.rpm * (360/60) * Time.deltaTime;
	}
}
