/*
 * Keeps the camera behind and above the object named "CameraObjToFollow", easing its yaw and
 * height toward the target's each physics step. When CarController.collisionForCameraPoint holds a
 * hit point, the camera's x and z are eased toward that point instead of sitting at the follow
 * distance. The camera then looks at the target.
 */
using UnityEngine;

public class CarCamera : MonoBehaviour 
{
	
    private Transform playerOnMap;

    private Vector3 lastRotation;
    private Vector3 lastPosition;
	
    public float distance = 10f;
    public float height = 5f;
    public float heightDamping = 2f;
    public float rotationDamping = 3f;

    private float wantedRotationAngle;
    private float wantedHeight;

    private float currentRotationAngle;
    private float currentHeight;

    [HideInInspector]
    public bool cameraRotation = false;

    private CarController car;

    private Quaternion currentRotation;

    void Start()
    {
        // Finds the first object with this name, which CarController creates under the player car.
        playerOnMap = GameObject.Find("CameraObjToFollow").GetComponent<Transform>();
    }

    void FixedUpdate()
    {
        if(!playerOnMap)
			return;

        cameraRotation = false;
        lastRotation.y = 0;
        wantedRotationAngle = playerOnMap.eulerAngles.y;
        wantedHeight = playerOnMap.position.y + height;

        currentRotationAngle = transform.eulerAngles.y;
        currentHeight = transform.position.y;

        // With rotationDamping 3 and a 0.02 s step, each step covers 6% of the remaining angle.
        currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
        currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);
		
        currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);

        // Each step moves 3 × deltaTime of the remaining way toward the hit point.
        float xTemp = Mathf.Lerp(transform.position.x, CarController.collisionForCameraPoint.x, 3 * Time.deltaTime);
        float zTemp = Mathf.Lerp(transform.position.z, CarController.collisionForCameraPoint.z, 3 * Time.deltaTime);

        transform.position = playerOnMap.position;
        transform.position -= currentRotation * Vector3.forward * distance;

        // A zero vector means no hit point is stored.
        if(CarController.collisionForCameraPoint != Vector3.zero)
        {
            transform.position = new Vector3(xTemp, currentHeight, zTemp);
        }
        else
        {
            transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);
        }

        transform.LookAt(playerOnMap);
    }
}
