using UnityEngine;

public class MiniMapFollow : MonoBehaviour {
	Transform playerOnMap;			// The position where the minimap marker indicates
	private static Transform missionActive; //the position where the mini map point star to mission
	Transform playerOnMinimap;		// The position of the map marker.
	GameObject missionDirection;			// The arrow where the mission gose

	void Awake () {
		playerOnMap = GameObject.Find("CenterOfMass").GetComponent<Transform>();
		playerOnMinimap = GameObject.Find("PlayerOnMinimap").GetComponent<Transform>();
		missionDirection = GameObject.Find("MissionDirection");

	}

	/// <summary>
	/// Looks up the target by name using the current mission number, for example "MissionActive2".
	/// It is static, so all minimaps share one target.
	/// </summary>
	public static void setMissionActive () {
		missionActive = GameObject.Find ("MissionActive"+LevelManager.currentMission).GetComponent<Transform> ();
	}

	//Mini Map distance with set mission
	float distance() {
		// Viewport coordinates put the map centre at (0.5, 0.5). A distance over 0.5 roughly means
		// the target is outside the visible map circle.
		return Vector2.Distance (new Vector2(0.5f,0.5f) , camera.WorldToViewportPoint(missionActive.position));
	}

	void LateUpdate () {
		// Keeps the camera's own height and only follows the player's x and z.
		transform.position = new Vector3 (playerOnMap.position.x, transform.position.y, playerOnMap.position.z); //mini map set on the player position 
		transform.eulerAngles = new Vector3(transform.eulerAngles.x,playerOnMap.eulerAngles.y,transform.eulerAngles.z); // mini map rotate Y aspect as player
		//Active a direction arrow by distance with mission
		if (distance () > 0.5f) {
			if (!missionDirection.activeSelf) {
				missionDirection.SetActive(true);
			}
			playerOnMinimap.LookAt (missionActive.position);
		}
		else {
			missionDirection.SetActive(false);
		}
	}
}
