using UnityEngine;

public class LoadingAnimation : MonoBehaviour {

    GameObject parteaStanga;
	// Use this for initialization
	void Start () {
        parteaStanga = GameObject.Find("stanga");

        // Moves the "stanga" object to local zero over 0.6 s, after which LoadingAnimationComplete
        // runs.
        GameObject.Find("GeneralScript").GetComponent<CustomTween>().CustomTweenType("MoveTo", parteaStanga, 0, 0, 0, .6f, iTween.EaseType.linear.ToString(), true, "LoadingAnimationComplete");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
