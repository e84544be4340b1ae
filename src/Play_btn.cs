using UnityEngine;

public class Play_btn : MonoBehaviour {
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
		if(Input.GetButtonDown("Fire1")){
			
			RaycastHit hit = new RaycastHit();
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			// Only colliders on the Default layer are hit.
			if(Physics.Raycast (ray, out hit, Mathf.Infinity, 1 << LayerMask.NameToLayer("Default"))){
				
				// Instantiated copies get the "(Clone)" suffix, so both names are accepted.
				if(hit.collider.name == "Play_btn" || hit.collider.name == "Play_btn(Clone)"){	
					print("play btn hit");
				}
			}
			
		}
	}

}
