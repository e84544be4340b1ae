/*
 * Once a second, freezes or wakes each child bot of this object. A bot farther than 100 units from
 * the object named CenterOfMass, or every bot while GeneralScript.hintIsActive is set, gets a
 * kinematic rigidbody and a disabled BotController. OnEnable caches each child's parts before the
 * first check runs.
 */
using UnityEngine;
using System.Collections;
public class BotManager: MonoBehaviour {

	Transform playerCar;
	BotComponents[] botArray; 

	void OnEnable(){
		playerCar = GameObject.Find("CenterOfMass").GetComponent<Transform>();
		botArray = new BotComponents[transform.childCount];
		for(int i=0;i<transform.childCount;i++){
			botArray[i] = new BotComponents(transform.GetChild(i),transform.GetChild(i).rigidbody,transform.GetChild(i).GetComponent<BotController>()); 		
		}

		StartCoroutine(activateDeactivateBot());	
	}

	IEnumerator activateDeactivateBot(){
		yield return new WaitForSeconds(1);
		for(int i=0;i<transform.childCount;i++){
			// Example: a bot 120 units away is frozen, and one 80 units away runs unless a hint is
			// showing.
			if(distanceBetweenBotAndCar(botArray[i].botTransform,playerCar) > 100 || GeneralScript.hintIsActive ==true){
				botArray[i].botRigidbody.isKinematic = true;
				botArray[i].botController.enabled=false;
			}else{
				botArray[i].botRigidbody.isKinematic = false;
				botArray[i].botController.enabled=true;
			}
		}
		StartCoroutine(activateDeactivateBot());
	}

	float distanceBetweenBotAndCar(Transform bot,Transform car){
		return Vector3.Distance(bot.position,car.position);
	}
	void Update () {

	}
}
