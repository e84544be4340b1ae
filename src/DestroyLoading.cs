using UnityEngine;

public class DestroyLoading : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // The loading screen is removed after 3 seconds even if no tween removes it first.
        Destroy(this.gameObject,3);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
