/*
 * Drives an AI police car on four WheelColliders. Awake builds helper transforms: a lowered centre
 * of mass, a ray origin, five ray destinations in a fan around the nose and a forward detection
 * point. Awake then picks a first target. Each Update steers toward a "Police"-tagged waypoint
 * found by linecasting the fan, or toward the player's car once it is within 20 units. The
 * steering amount is turned into throttle or brake, and each wheel's torque and steering are set.
 * The siren volume scales with distance. The static stopCar flag is shared by every police car.
 */
using System;
using UnityEngine;
public class PoliceCarController : MonoBehaviour
{
    [Serializable]
	public class Wheel
	{
	    public Transform transform;
		public WheelCollider collider;
		/// <summary>
		/// Accumulated spin angle in degrees, used to turn the wheel mesh.
		/// </summary>
		public float rotationValue;
	}
 
	[Serializable]
	public class Engine
	{
		public float force;
		public float brakeForce;
		public float maxRPM;
		public float RPM;
	}
 
	/// <summary>
	/// Per-frame control values set by Update and read by WheelActions. tiltAmount is the steering
	/// input, roughly in the range -1.5 to 1.5.
	/// </summary>
	public class Inputer
	{
		public float brake;
		public float accelerate;
		public bool fire;
        public float tiltAmount;
	}
 
	private const int degreesForBotRaycast = 40; 
    public Wheel wheelFL;
    public Wheel wheelFR;
    public Wheel wheelRL;
    public Wheel wheelRR;
    public Engine engine;
    private Transform rayCastOrigin;
    private Transform rayCastDestination; 
    private Inputer inputer;
    public static bool stopCar;
    private bool accSoundIsPlaying;	
    private float brakeTime;
    private Vector3 target;
    private bool searchWaypoint;
    private Transform rayCastOriginBot;
    private Transform rayCastDestinationBot;
    private Transform rayCastDestinationBotDetect;
    private Transform centerOfMassBot;
    private Renderer waypointRenderer;
    private GameObject waypointHit;
    public bool[] waypointStatus;
    private Vector3 RelativeWaypointPosition;
    private ButtonsManager buttonsManager;
    private Vector3 currentPosition;
    private bool readyToLand;
 

    /// <summary>
    /// The waypoint linecasts use this mask, so it must include the "Waypoints" layer for any
    /// target to be found.
    /// </summary>
    public LayerMask layerMask;
    private Transform playerCar;

    void Awake()
    {
        // Starts braked; LevelManager clears this flag when the race of a police mission starts.
        // Because the flag is static, it is shared by every police car.
        stopCar = true;
        
        // The player's car is tracked through the first object named "CenterOfMass". Both distance
        // checks measure to that object.
        playerCar = GameObject.Find("CenterOfMass").transform;
        
        centerOfMassBot = new GameObject("CenterOfMassBot").transform;
		centerOfMassBot.parent = transform;
		// A centre of mass one unit below the pivot makes the rigidbody harder to tip over in
		// turns.
		centerOfMassBot.localPosition = new Vector3(0, -1.0f, 0);
		centerOfMassBot.localEulerAngles = Vector3.zero;
		rigidbody.centerOfMass = centerOfMassBot.localPosition;
        
        rayCastOriginBot = new GameObject("RaycastOriginBot").transform;
		rayCastOriginBot.parent = transform;
		rayCastOriginBot.localPosition = new Vector3(0, 0.2f, 0);
		rayCastOriginBot.localEulerAngles = Vector3.zero;
        
        rayCastDestinationBot = new GameObject("RaycastDestinationBot").transform;
		rayCastDestinationBot.parent = transform.FindChild("Body");
		rayCastDestinationBot.localPosition = new Vector3(0, 0, 0);
		rayCastDestinationBot.localEulerAngles = Vector3.zero;
        
        // This loop places five destinations 20 units out: two to the left, one straight ahead and
        // two to the right. They are found again under the "Body/RaycastDestinationBot" path, so
        // that name must match the one set above. SelectNextWaypoint checks them in this child
        // order, so the first valid hit in that order wins.
        for(int i=0;i<5;i++)
        {
            Transform destination = new GameObject("Destination").transform;
            destination.parent = transform.FindChild("Body").FindChild("RaycastDestinationBot");
                
                if(i==0)
               {
                    destination.localPosition = new Vector3(-20f, 0.2f, 0);
                    destination.RotateAround(rayCastOriginBot.position, Vector3.up, 20f);
               }
               if(i==1)
               {
                    destination.localPosition = new Vector3(-20f, 0.2f, 0);
                    destination.RotateAround(rayCastOriginBot.position, Vector3.up, 60f);
               }
               if(i==2)
               {
                    destination.localPosition = new Vector3(0f, 0.2f, 20f);
               }
               if(i==3)
               {
                    destination.localPosition = new Vector3(20f, 0.2f, 0);
                    destination.RotateAround(rayCastOriginBot.position, Vector3.up, -60f);
               }
               if(i==4)
               {
                    destination.localPosition = new Vector3(20f, 0.2f, 0);
                    destination.RotateAround(rayCastOriginBot.position, Vector3.up, -20f);
               }
               
               // Resetting the local angles only undoes the orientation change from RotateAround.
               // The rotated position stays.
               destination.localEulerAngles = Vector3.zero;
        }
       
        rayCastDestinationBotDetect = new GameObject("RaycastDestinationBotDetect").transform;
		rayCastDestinationBotDetect.parent = transform.FindChild("Body");
		// The detection point sits 20 units straight ahead at a height of 0.1.
		rayCastDestinationBotDetect.localPosition = new Vector3(0, 0.1f, 20f);
		rayCastDestinationBotDetect.localEulerAngles = Vector3.zero;
        
        inputer = new Inputer();
        buttonsManager = GameObject.Find("GeneralScript").GetComponent<ButtonsManager>();
        // These values overwrite whatever was set on engine in the Inspector.
        engine.maxRPM = 320;
        engine.force = 40.0f;
        engine.brakeForce = 80;
        searchWaypoint = true;
        SelectNextWaypoint();
        
        // Any exception while setting up the siren is swallowed. The siren starts silent, and
        // Update raises its volume by distance.
        try
        {
            GeneralScript.soundManagerRef.AddPoliceSound("PoliceSiren",true);
            GeneralScript.soundManagerRef.policeAudioSource.volume = 0;
            
            if(buttonsManager.stopFx==1)
            {
                GeneralScript.soundManagerRef.stopPoliceSounds();
            }
        }catch{}
    }
    
    void PlayAccelerationSound()
    {
        
        
    }
    
    float distanceBetweenPoliceAndCar(Transform police,Transform car)
    {
        return Vector3.Distance(police.position,car.position);    
    }
    
    void NavigateTowardsWaypoint()
	{
        // Within 20 units of the player, the chase target replaces the waypoint every frame.
        if(distanceBetweenPoliceAndCar(centerOfMassBot,playerCar)<20)
        {
            target = playerCar.position;    
        }
        
        // The target's height is replaced with the car's own height, so the bearing is horizontal.
        // tiltAmount is the sideways share of that bearing times 1.5. For example, a target at
        // local (5, 0, 5) gives 5 / 7.07 × 1.5 ≈ 1.06, and a target dead ahead gives 0.
        RelativeWaypointPosition = transform.InverseTransformPoint(target.x,transform.position.y, target.z);
        inputer.tiltAmount = (RelativeWaypointPosition.x / RelativeWaypointPosition.magnitude)*1.5f;
        
         
        // On arrival the waypoint is untagged so it will not be picked again, since only
        // "Police"-tagged hits count. Near the player the target is the player, so the waypoint
        // keeps its tag.
        if(RelativeWaypointPosition.magnitude < 10)
        { 
            if(waypointHit != null && target == waypointHit.transform.position)
                waypointHit.tag = "Untagged";
            searchWaypoint = true;
        }
    
         
    	if(searchWaypoint == true)
        {
            SelectNextWaypoint();
        }
	}
    
    
    /// <summary>
    /// A hit counts only if it is on the "Waypoints" layer, is not the current target and is tagged
    /// "Police". If nothing qualifies, searchWaypoint stays true and the search repeats next frame.
    /// A hit on any other layer in the mask zeroes the steering.
    /// </summary>
    void SelectNextWaypoint()
	{
		RaycastHit hit;
		 
		for(int i = 0;i < rayCastDestinationBot.childCount;i++)
		{ 
			if(Physics.Linecast(rayCastOriginBot.position, rayCastDestinationBot.GetChild(i).position, out hit, layerMask))
			{ 
                if(hit.transform.gameObject.layer == LayerMask.NameToLayer("Waypoints"))
                {
    				if(hit.collider.gameObject.transform.position != target)
    				{
    				    if(hit.collider.tag=="Police")
                        {
    					   Debug.DrawLine(rayCastOriginBot.position, rayCastDestinationBot.GetChild(i).position, Color.red);
    					
    					   target = hit.transform.position;
    					   searchWaypoint = false;
                           
                            waypointHit = hit.collider.gameObject; //Get Hit Waypoint as GameObject, so we can use IF to select by gameobject
    
    					   break;
                        }
    				}
                }
                else
                {
                    
                    Debug.DrawLine(rayCastOriginBot.position, rayCastDestinationBot.GetChild(i).position, Color.green);
                    inputer.tiltAmount = 0;  
                }
			}
		}
    }
    
    void DetectCarInFront()
    {
        //stop if detect car ahead
        RaycastHit hit;
        if(Physics.Linecast(rayCastOriginBot.position, rayCastDestinationBotDetect.position, out hit, 1 << LayerMask.NameToLayer("Car")))
        {
            stopCar = true;
        }
        else
        {
        
             stopCar = false;
        
        }
    }
    
    
    void Update()
    {
        NavigateTowardsWaypoint();
    
        // A stopped car brakes fully and resets brakeTime. Otherwise it uses full throttle when
        // |tilt × 1.5| is below 0.4, and coasts with a 0.3 brake in sharper turns. For example,
        // tilt 0.2 gives 0.3 and accelerates, while tilt 0.5 gives 0.75 and brakes.
        if (stopCar == true)
        {
            inputer.accelerate = 0;
            inputer.brake = 1;
            brakeTime = 0;
        }
        else if (Mathf.Abs(inputer.tiltAmount*1.5f) < 0.4f) 
    	{
            inputer.accelerate = 1f;
            inputer.brake = 0;
    	}
    	else 
        {
            inputer.accelerate = 0;
            inputer.brake = 0.3f;
        }
      
        
        WheelActions(wheelFL);
        WheelActions(wheelFR);
        WheelActions(wheelRL);
        WheelActions(wheelRR);
        
        try
        {
            if(GeneralScript.soundManagerRef.policeAudioSource)
            {
                if(!GeneralScript.soundManagerRef.policeAudioSource.clip && LevelManager.policeMission==true)
                {
                        GeneralScript.soundManagerRef.policeAudioSource.clip = GeneralScript.soundManagerRef.LoadSoundByName("PoliceSiren","Sounds") as AudioClip;
                }
                
                
                
                // The volume is 1 within 10 units and 0 beyond 30. In between it is (30 − d) ×
                // 0.05, so d = 20 gives 0.5, and the ramp reaches 1 exactly at 10.
                if(DistanceBetweenCarAndCopCar()<=10)
                {
                    GeneralScript.soundManagerRef.policeAudioSource.volume = 1;
                }
                else if(DistanceBetweenCarAndCopCar()>30)
                {
                    GeneralScript.soundManagerRef.policeAudioSource.volume = 0;
                }
                else
                {
                    GeneralScript.soundManagerRef.policeAudioSource.volume = ((30f-DistanceBetweenCarAndCopCar())*0.1f)/2;
                }
            }
        }catch{}
        
		// RPM is updated after the wheels are driven, so WheelActions compares against the
		// previous frame's value.
		engine.RPM = CalcEngineRPM();
	}
    
    float DistanceBetweenCarAndCopCar()
    {
        return Vector3.Distance(transform.position,playerCar.position);
    }
	
	float CalcEngineRPM()
	{
	    return (wheelFL.collider.rpm + wheelFR.collider.rpm) * 0.5f;
	}
 
	void WheelActions(Wheel wheel)
    {
    	float acceleration = 0.0f;
    	float brakeTorque = 0.0f;
    	    
		// Throttle is cut once the front-wheel average RPM reaches maxRPM (320).
		if(inputer.accelerate > 0 && engine.RPM < engine.maxRPM)
        {
			acceleration =  engine.force * inputer.accelerate;
		} 
        else 
        {
			acceleration = 0; 
		}
 
		if(inputer.brake > 0)
        {
			// Counted once a frame, on the first wheel.
			if(wheel == wheelFL)
				brakeTime +=Time.deltaTime;
			
			// After more than one second of continuous braking, the brake is released. With the
			// 0.3 coasting brake, that gives 24 torque (80 × 0.3) for the first second and nothing
			// after that. stopCar resets brakeTime every frame, so a full stop never reaches this
			// release.
			if(brakeTime>1)
			{
				acceleration = engine.force * inputer.accelerate;
			}
			else
			{
				brakeTorque = engine.brakeForce * inputer.brake;
			}
			
		}else{
			brakeTime = 0;
		}
 
		wheel.collider.brakeTorque = brakeTorque;
 
		// Only wheels whose transform name contains "F" get motor torque and steering.
		if(wheel.transform.name.Contains("F"))
        {
			wheel.collider.motorTorque = acceleration;
			
			// The steering eases toward 25 degrees times tilt. For example, tilt 1 aims at 25
			// degrees, and the 2 × deltaTime fraction smooths the turn over several frames.
			float steerAngle = Mathf.Lerp(wheel.collider.steerAngle, 25 * inputer.tiltAmount, 2 * Time.deltaTime);
	 
			wheel.collider.steerAngle = steerAngle;
		}
   
        wheel.transform.rotation = wheel.collider.transform.rotation * Quaternion.Euler(wheel.rotationValue,wheel.collider.steerAngle,0);
		// rpm × 6 is rpm × 360 / 60, converting revolutions per minute into degrees per second.
		wheel.rotationValue += wheel.collider.rpm * 6.0f * Time.deltaTime;   
    }
    
    void OnTriggerEnter(Collider other)
    {   
    }
}
