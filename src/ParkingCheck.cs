using UnityEngine;

public class ParkingCheck : MonoBehaviour {
	Bounds bound; // parking bound
	BoxCollider carCollider; // The body of the car
	InputManager car;
	/// <summary>
	/// Starts true and is cleared on the first success, so the mission finishes only once.
	/// </summary>
	bool notParkedYet = true;
	

	// Use this for initialization
	void Start () {
		bound = transform.collider.bounds; // obtengo los bounds del noddle
		carCollider = GameObject.Find("ParkingBody").GetComponent<BoxCollider>();
		car = GameObject.Find("CenterOfMass").transform.parent.GetComponent<InputManager>();
	}
	
	void LateUpdate () {
		// The whole car box must be inside the spot, using min and max corners of the axis-aligned
		// bounds, and speed must be below 1.
		if (ContainBounds(bound, carCollider.collider.bounds) && notParkedYet && car.carVelocity < 1) {
			notParkedYet = false;
			LevelManager.missionFinish = true;
		}
			
	}

	private static bool ContainBounds(Bounds bounds, Bounds target) {
		return bounds.Contains(target.min) && bounds.Contains(target.max);
	}
}
