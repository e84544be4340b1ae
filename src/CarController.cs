/*
 * Drives the player's car from the values InputManager publishes, and handles its sounds, damage
 * and mission triggers. Awake builds helper transforms, registers an engine sound and sets engine
 * stats by car type. Each Update reads input, forces braking when stopCar is set, and casts rays
 * behind the car to give CarCamera a wall point to stay in front of. It then applies wheel torque,
 * brake and steering, and scales engine audio by RPM. Collisions add impact speed to life, and
 * trigger entries can finish a mission.
 */
using UnityEngine;

public class CarController : MonoBehaviour
{

    [System.Serializable]
    public class Wheel
    {
        public Transform transform;
        public WheelCollider collider;
        public float rotationValue;
    }
    [System.Serializable]
    public class Engine
    {
        public float force; //engine power - move force
        public float brakeForce;
        public float maxRPM;
        public float RPM;
    }

    /// <summary>
    /// Per-frame snapshot of InputManager's static input; Update may override brake afterwards.
    /// </summary>
    public class Inputer
    {
        public int brake;
        public int accelerate;
        public float tiltAmount;

        public void SetInput()
        {
            InputManager.GetInputValues(out accelerate, out brake, out tiltAmount);
        }
    }

    /// <summary>
    /// The car type selects engine stats, engine sound and the camera anchor height.
    /// </summary>
    public enum typeOfCar{CAR,TRUCK,POLICE,AMBULANCE,SPORTCAR};

    public typeOfCar listOfCar;

    /// <summary>
    /// Static point read by CarCamera; Vector3.zero means no wall point is held.
    /// </summary>
    public static Vector3 collisionForCameraPoint;

    public Wheel wheelFL;
    public Wheel wheelFR;
    public Wheel wheelRL;
    public Wheel wheelRR;

    public Engine engine;
	Transform rayCastOrigin;
    Transform rayCastDestination;
	Transform cameraObjToFollow;
    Transform centerOfMass;
    InputManager inputManager;

    Inputer inputer;

	/// <summary>
	/// Grows with damage and starts at 0 in Awake, so larger means more damaged.
	/// </summary>
	public float life;

    bool destroyCar = false;

    /// <summary>
    /// Static text that gets each damage value appended and is never cleared here.
    /// </summary>
    public static string currentDamage;

	public static bool stopCar = false;
	bool accSoundIsPlaying = false;

    float brakeTime = 0;

    /// <summary>
    /// Allows the camera rays to run; cleared when a ray hits and re-armed once the car is more
    /// than 10 units from the hit point.
    /// </summary>
    bool collisionActive = false;

    /// <summary>
    /// Set once the car drops below speed 1 while braking; after that, continued braking turns into
    /// reverse torque.
    /// </summary>
    bool carBrake = false;

    ButtonsManager buttonsManager;

    void Awake ()
    {
        stopCar = false;
        centerOfMass = new GameObject("CenterOfMass").transform;
        centerOfMass.parent = transform;

        if(listOfCar == typeOfCar.SPORTCAR)
        {
            centerOfMass.localPosition = new Vector3(0, -1, 0);
        }
        else
        {
            centerOfMass.localPosition = new Vector3(0, -1, 0);
        }

        centerOfMass.localEulerAngles = Vector3.zero;

        // CarCamera finds this object by this exact name.
        cameraObjToFollow = new GameObject("CameraObjToFollow").transform;
        cameraObjToFollow.parent = transform;

        // Trucks get an anchor 2 up and 1 behind; other cars get 1 up and 1 ahead.
        if(listOfCar == typeOfCar.TRUCK)
        {
            cameraObjToFollow.localPosition = new Vector3(0,2.0f,-1);
        }
        else
        {
            cameraObjToFollow.localPosition = new Vector3(0,1.0f,1);
        }

        cameraObjToFollow.localEulerAngles = Vector3.zero;

        rigidbody.centerOfMass = transform.FindChild("CenterOfMass").transform.localPosition;

        rayCastOrigin = new GameObject("RaycastOrigin").transform;
        rayCastOrigin.parent = transform;

		// The ray origin sits at the world-space center of the Body/carBody renderer's bounds.
		rayCastOrigin.position = transform.FindChild ("Body").FindChild ("carBody").renderer.bounds.center;

        rayCastOrigin.localEulerAngles = Vector3.zero;

        rayCastDestination = new GameObject("RaycastDestination").transform;
        rayCastDestination.parent = transform.FindChild("Body");
        rayCastDestination.localPosition = new Vector3(0.0f,0.0f,0.0f);
        rayCastDestination.localEulerAngles = Vector3.zero;

        // Three ray targets 10 units behind the holder: one straight back and two turned 10°
        // either way. (0, 0.2, -10) turned 10° lands near (-1.74, 0.2, -9.85).
        for(int i = 0; i < 3; i++)
        {
            Transform destination = new GameObject("Destination").transform;
            destination.parent = transform.FindChild("Body").FindChild("RaycastDestination");

            if(i == 0)
            {
                destination.localPosition = new Vector3(0.0f, 0.2f, -10.0f);
                destination.RotateAround(rayCastDestination.position,Vector3.up,10);
            }

            if(i == 1)
            {
                destination.localPosition = new Vector3(0.0f, 0.2f, -10.0f);
            }

            if(i == 2)
            {
                destination.localPosition = new Vector3(0.0f, 0.2f, -10.0f);
                destination.RotateAround(rayCastDestination.position,Vector3.up,-10);
            }
            
            destination.localEulerAngles = Vector3.zero;
        }

        collisionActive = true;

        inputManager = gameObject.GetComponent<InputManager>();

        buttonsManager = GameObject.Find("GeneralScript").GetComponent<ButtonsManager>();

        // An exception anywhere in this sound setup is swallowed, so the engine stats below are
        // still set.
        try
        {
            if(listOfCar == typeOfCar.TRUCK)
            {
               GeneralScript.soundManagerRef.AddEngineSound("EngineTruck",true);
            }

            if((listOfCar == typeOfCar.CAR) || (listOfCar == typeOfCar.POLICE) || (listOfCar == typeOfCar.AMBULANCE))
            {
               GeneralScript.soundManagerRef.AddEngineSound("EngineCar",true); 
            }
            if(listOfCar == typeOfCar.SPORTCAR)
            {
               GeneralScript.soundManagerRef.AddEngineSound("EngineSportCar",true); 
            }
            Debug.Log("Add engine sound");

            if(buttonsManager.stopFx == 1)
            {
                GeneralScript.soundManagerRef.stopEngineSounds();
            }
        }catch{}

        inputer = new Inputer();
        life = 0;

        // Stats by type, such as a truck with maxRPM 150, force 10 and brake 20, or a sports car
        // with 500, 50 and 50.
        if(listOfCar == typeOfCar.CAR)
        {
            engine.maxRPM = 300;
            engine.force = 30; 
            engine.brakeForce = 30;
        }

        if(listOfCar == typeOfCar.TRUCK)
        {
            engine.maxRPM = 150;
            engine.force = 10; 
            engine.brakeForce = 20;
        }

        if(listOfCar == typeOfCar.POLICE)
        {
            engine.maxRPM = 350;
            engine.force = 40; 
            engine.brakeForce = 40;
        }

        if(listOfCar == typeOfCar.AMBULANCE)
        {
            engine.maxRPM = 300;
            engine.force = 30; 
            engine.brakeForce = 30;
        }

        if(listOfCar == typeOfCar.SPORTCAR)
        {
            engine.maxRPM = 500;
            engine.force = 50; 
            engine.brakeForce = 50;
        }
    }

    /// <summary>
    /// Called from OnCollisionEnter with the impact speed; also public.
    /// </summary>
    public void ApplyDamage(float damage)
    {
        currentDamage = currentDamage + " apel " + damage;

        life += damage;
    }

    void PlayAccelerationSound()
    {
		// Skipped while deltaTime is 0, as when the time scale is 0; otherwise one of two clips is
		// picked at even odds.
		if(Time.deltaTime != 0)
		{
			if(Random.Range(0.0f,1.0f) > 0.5f)
			{
                GeneralScript.soundManagerRef.AddFxSound("Engine_Accel_01",false,1f);
			}
			else
			{
                GeneralScript.soundManagerRef.AddFxSound("Engine_Accel_02",false,1f);
			}
		}

        if(buttonsManager.stopFx == 1)
        {
           GeneralScript.soundManagerRef.stopFxSounds();
        }
    }

    void Update()
    {
        inputer.SetInput(); //for now this is the simplest way to grab the input right before we need it

        // Plays the acceleration sound once per press; the flag resets only when acceleration is
        // released.
        if (inputer.accelerate > 0)
        {
            if (!accSoundIsPlaying)
            {
                PlayAccelerationSound();
                accSoundIsPlaying = true;
            }
        }
        else
        {
            accSoundIsPlaying = false;
        }

        // Resetting brakeTime every frame keeps WheelActions in plain braking and out of the
        // reverse branch.
        if(stopCar)
        {
            inputer.brake = 1;
            brakeTime = 0;
        }

        // Horizontal distance from the car to the stored wall point.
        Vector3 relativePoint = transform.InverseTransformPoint(collisionForCameraPoint.x, transform.position.y, collisionForCameraPoint.z);

        if(relativePoint.magnitude > 10)
        {
            collisionActive = true;
            collisionForCameraPoint = Vector3.zero;
        }

        if(collisionActive)
        {
            CheckCollisionsForCamera();
        }

        // calculate steer actions
        
        
        WheelActions(wheelFL);
        WheelActions(wheelFR);
        WheelActions(wheelRL);
        WheelActions(wheelRR);

        // Computed after the wheels, so the audio below uses this frame's wheel speed.
        engine.RPM = CalcEngineRPM();

        // Engine audio plays only while not paused, not game over and not muted.
        if(Time.deltaTime != 0 && !LevelManager.gameOver && buttonsManager.stopFx != 1)
        {
            GeneralScript.soundManagerRef.engineAudioSource.enabled = true;
            
            try
            {
                if(GeneralScript.soundManagerRef.engineAudioSource)
                {
					if(!GeneralScript.soundManagerRef.engineAudioSource.clip)
					{
						if(listOfCar == typeOfCar.TRUCK)
						{
                            GeneralScript.soundManagerRef.engineAudioSource.clip = (AudioClip)GeneralScript.soundManagerRef.LoadSoundByName("EngineTruck","Sounds");
						}
						
						if((listOfCar == typeOfCar.CAR) || (listOfCar == typeOfCar.POLICE) || (listOfCar == typeOfCar.AMBULANCE))
						{
                            GeneralScript.soundManagerRef.engineAudioSource.clip = (AudioClip)GeneralScript.soundManagerRef.LoadSoundByName("EngineCar","Sounds");
						}
						
						if(listOfCar == typeOfCar.SPORTCAR)
						{
                            GeneralScript.soundManagerRef.engineAudioSource.clip = (AudioClip)GeneralScript.soundManagerRef.LoadSoundByName("EngineSportCar","Sounds");
						}
					}
					
					// For a car with maxRPM 300 at RPM 150: volume 0.25 + 0.5 × 0.5 = 0.5 and
					// pitch 0.9 + 0.4 × 0.5 = 1.1. At full RPM the values reach 0.75 and 1.3; Abs
					// covers reverse.
					GeneralScript.soundManagerRef.engineAudioSource.volume = (0.25f + Mathf.Abs((0.5f/engine.maxRPM) * (engine.RPM)));
					GeneralScript.soundManagerRef.engineAudioSource.pitch = (0.9f + Mathf.Abs((0.4f/engine.maxRPM) * (engine.RPM)));
                }
            }
            catch{}
        }
        else
        {
            GeneralScript.soundManagerRef.engineAudioSource.enabled = false;
        }
    }
    
    /// <summary>
    /// Casts from the body center to each rear target against the ColliderCircuit layer. The first
    /// hit stores its point and disarms the rays until the car moves away.
    /// </summary>
    void CheckCollisionsForCamera()
    {
        RaycastHit hit;
        
        for(int i = 0; i < rayCastDestination.childCount; i++)
        {
            if(Physics.Linecast(rayCastOrigin.position, rayCastDestination.GetChild(i).position, out hit, 1 << LayerMask.NameToLayer("ColliderCircuit")))
            {
                collisionActive = false;
                collisionForCameraPoint = hit.point;
                Debug.DrawLine(rayCastOrigin.position, rayCastDestination.GetChild(i).position, Color.red);
                break;
            }
            
            Debug.DrawLine(rayCastOrigin.position, rayCastDestination.GetChild(i).position, Color.green);
        }
    }
    
    float CalcEngineRPM()
    {
        return (wheelFL.collider.rpm + wheelFR.collider.rpm) * 0.5f;
    }
    
    /// <summary>
    /// Braking first applies brakeForce, and marks carBrake once the speed drops below 1. brakeTime
    /// grows on each of the four wheel calls, so it passes 0.1 after about 0.025 s of braking. From
    /// then on, braking drives the front wheels backwards at force/4, for example -7.5 for a car,
    /// until the RPM falls to -maxRPM/4, which is -75.
    /// </summary>
    void WheelActions(Wheel wheel)
    {
        float wheelTorque = 0;
        float finalBrakeForce = 0;
        
        if(inputer.accelerate > 0 && engine.RPM < engine.maxRPM)
            wheelTorque = engine.force;
        else
            wheelTorque = 0;
        
        if(inputer.brake > 0)
        {
            brakeTime += Time.deltaTime;

            if(brakeTime > 0.1f && carBrake)
            {
                if(engine.RPM > -(engine.maxRPM/4))
                {
                    wheelTorque = -engine.force / 4;
                }
            }
            else
            {
                finalBrakeForce = engine.brakeForce;

                if(inputManager.carVelocity < 1)
                {
                    carBrake = true;
                }
            }
        }
        else
        {
            brakeTime = 0;
            carBrake = false;
        }
        
        wheel.collider.brakeTorque = finalBrakeForce;
        
        if(wheel.transform.name.Contains("F"))
        {
            wheel.collider.motorTorque = wheelTorque;

            // Uses the same 25° limit that InputManager uses for its ideal tilt.
            float steerAngle = InputManager.maxSteerAngle * inputer.tiltAmount;
            wheel.collider.steerAngle = steerAngle;
        }
        
        wheel.transform.rotation = wheel.collider.transform.rotation * Quaternion.Euler(wheel.rotationValue, wheel.collider.steerAngle, 0);
        wheel.rotationValue += wheel.collider.rpm * 6 * Time.deltaTime;
    }

    void OnTriggerEnter (Collider other)
    {
        // With currentMission 2 this matches a trigger named "Mission2".
        string missionName = "Mission" + LevelManager.currentMission.ToString();

        if(other.collider.name == missionName && LevelManager.timeOrDamageMission)
        {
            LevelManager.missionFinish = true;
        }

        if(other.collider.name.Contains("Waypoint") && LevelManager.policeMission)
        {
            // During police missions, waypoints the car passes through are retagged "Police".
            other.collider.tag = "Police";
        }
    }

    void OnCollisionEnter(Collision other)
    {
        if(other.gameObject.name == "PoliceCarBot")
        {
            // Only the first contact with PoliceCarBot finishes the mission; later hits just keep
            // hitByPolice set.
            if(!LevelManager.hitByPolice)
            {
                LevelManager.missionFinish = true;
            }

            LevelManager.hitByPolice = true;
        }

        // Impacts faster than 3 units/s, except against collider_botom, play a hit sound and add
        // their speed as damage. A 5 units/s hit adds 5 to life.
        if(other.relativeVelocity.magnitude > 3.0f && (other.collider.name != "collider_botom"))
        {
            GeneralScript.soundManagerRef.AddFxSound("CarHit",false,1f);

            if(buttonsManager.stopFx == 1)
            {
                GeneralScript.soundManagerRef.stopFxSounds();
            }

            ApplyDamage(other.relativeVelocity.magnitude);
        }
    }
}
