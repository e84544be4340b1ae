/*
 * Drives a computer-controlled car from waypoint to waypoint and stops it when something blocks
 * the road ahead. Awake builds helper transforms under the car and picks a first target. Each
 * Update steers toward that target and looks for a new one once the car is within 10 units. It
 * then casts a forward ray that sets the shared stopCar flag, which switches the car between
 * accelerating and braking, and applies torque, brake and steering to the four wheels.
 * Intersection waypoints are coordinated through the IntersectionRoads component on the waypoint's
 * parent, which is passed this controller.
 */
using UnityEngine;

public class BotController : MonoBehaviour
{
    const int degreesForBotRaycast = 40;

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
    /// Per-frame driving commands produced by this controller itself. brake and accelerate act as
    /// 0/1 flags, and tiltAmount is a steering factor multiplied by 25 degrees in WheelActions.
    /// </summary>
    public class Inputer
    {
        public int brake;
        public int accelerate;
        public bool fire;
        public float tiltAmount;
    }

    public Wheel wheelFL;
    public Wheel wheelFR;

    public Wheel wheelRL;
    public Wheel wheelRR;
    public Engine engine;

	Transform rayCastOrigin;
    Transform rayCastDestination;

    Inputer inputer;

    /// <summary>
    /// Static, so one value is shared by every BotController; Awake resets it to false.
    /// </summary>
    public static bool stopCar = false;
	bool accSoundIsPlaying = false;

    /// <summary>
    /// Seconds of continuous braking; after one second the brake is released and the front wheels
    /// are driven backwards.
    /// </summary>
    float brakeTime = 0;

    /// <summary>
    /// World position of the current waypoint; a hit at exactly this position is skipped so the
    /// same waypoint is not picked twice.
    /// </summary>
    Vector3 target;

    /// <summary>
    /// While true, SelectNextWaypoint runs each frame until a ray finds an acceptable waypoint.
    /// </summary>
    bool searchWaypoint = true;

    Transform rayCastOriginBot;
    Transform rayCastDestinationBot;
    Transform rayCastDestinationBotDetect;
    Transform centerOfMassBot;

    Renderer waypointRenderer;

    /// <summary>
    /// True from picking an unused Intersection waypoint until a non-intersection waypoint is
    /// reached.
    /// </summary>
    bool inIntersection = false;
    string nameOfWaypoint;
    /// <summary>
    /// The intersection waypoint that set inIntersection; its parent's IntersectionRoads is
    /// notified when the car leaves the intersection.
    /// </summary>
    GameObject waypointHit = null;

    /// <summary>
    /// Indexed by the last digit of an intersection waypoint's name minus one, so "…3" is allowed
    /// only when waypointStatus[2] is true.
    /// </summary>
    public bool[] waypointStatus;

    Vector3 currentPosition;
    bool readyToLand = false;

    /// <summary>
    /// layerMask filters the waypoint-search rays; layerMaskDetect filters the car-ahead ray.
    /// </summary>
    public LayerMask layerMask;
    public LayerMask layerMaskDetect;

    void Awake ()
    {
        stopCar = false;

        // Places the rigidbody's center of mass one unit below the car's origin.
        centerOfMassBot = new GameObject("CenterOfMassBot").transform;
        centerOfMassBot.parent = transform;
        centerOfMassBot.localPosition = new Vector3(0, -1, 0);
        centerOfMassBot.localEulerAngles = Vector3.zero;

        rigidbody.centerOfMass = centerOfMassBot.localPosition;

        rayCastOriginBot = new GameObject("RaycastOriginBot").transform;
        rayCastOriginBot.parent = transform;
        rayCastOriginBot.localPosition = new Vector3(0, 0.2f, 0.0f);
        rayCastOriginBot.localEulerAngles = Vector3.zero;

        rayCastDestinationBot = new GameObject("RaycastDestinationBot").transform;
        // The ray-target holder sits under a child named "Body"; the loop below finds it again by
        // this exact name.
        rayCastDestinationBot.parent = transform.FindChild("Body");
        rayCastDestinationBot.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        rayCastDestinationBot.localEulerAngles = Vector3.zero;

        // Builds five ray targets 20 units out, in creation order, which is also the order
        // SelectNextWaypoint scans them. With Body at the car's origin they lie about 70° and 30°
        // to the left, straight ahead, and 30° and 70° to the right. For example, (-20, 0.2, 0)
        // rotated 60° about the up axis becomes about (-10, 0.2, 17.3).
        for(int i = 0; i < 5; i++)
        {
            Transform destination = new GameObject("Destination").transform;
            destination.parent = transform.FindChild("Body").FindChild("RaycastDestinationBot");

            if(i == 0)
            {
                destination.localPosition = new Vector3(-20.0f, 0.2f, 0.0f);
                destination.RotateAround(rayCastOriginBot.position, Vector3.up, 20);
            }

            if(i == 1)
            {
                destination.localPosition = new Vector3(-20.0f, 0.2f, 0.0f);
                destination.RotateAround(rayCastOriginBot.position, Vector3.up, 60);
            }

            if(i == 2)
            {
                destination.localPosition = new Vector3(0.0f, 0.2f, 20.0f);
            }

            if(i == 3)
            {
                destination.localPosition = new Vector3(20.0f, 0.2f, 0.0f);
                destination.RotateAround(rayCastOriginBot.position, Vector3.up, -60);
            }

            if(i == 4)
            {
                destination.localPosition = new Vector3(20.0f, 0.2f, 0.0f);
                destination.RotateAround(rayCastOriginBot.position, Vector3.up, -20);
            }

            // RotateAround also turns the transform, so only the moved position is kept.
            destination.localEulerAngles = Vector3.zero;
        }

        // Target point 20 units straight ahead for the car-ahead check.
        rayCastDestinationBotDetect = new GameObject("RaycastDestinationBotDetect").transform;
        rayCastDestinationBotDetect.parent = transform.FindChild("Body");
        rayCastDestinationBotDetect.localPosition = new Vector3(0.0f, 0.1f, 20.0f);
        rayCastDestinationBotDetect.localEulerAngles = Vector3.zero;

        inputer = new Inputer();

        // These fixed values replace whatever the inspector set, for every bot.
        engine.maxRPM = 200;
        engine.force = 30; 
        engine.brakeForce = 80;
        searchWaypoint = true;

        // Picks a target before the first Update runs.
        SelectNextWaypoint();
    }

    void PlayAccelerationSound()
    {
    }

    void NavigateTowardsWaypoint()
    {
        // The target is lifted to the car's height so height differences affect neither steering
        // nor distance.
        Vector3 relativeWaypointPosition = transform.InverseTransformPoint(target.x, transform.position.y, target.z);
        // Not clamped. A waypoint 10 units straight ahead gives (0+3)/10*1.8 = 0.54, which is
        // 13.5° of steering; one at x = 5 and distance 10 gives 1.44, which is 36°.
        inputer.tiltAmount = (relativeWaypointPosition.x + 3) / relativeWaypointPosition.magnitude * 1.8f; //have some turning errors (left and right)
        
        // Every branch asks for a new waypoint. The only extra work happens when a
        // non-intersection waypoint is reached while inIntersection is set: the flag is cleared
        // and the intersection's parent is told to make its roads visible.
        if(relativeWaypointPosition.magnitude < 10)
        {
            if(nameOfWaypoint.Contains("Intersection") && inIntersection)
            {
                searchWaypoint = true;
            }
            else
            {
                if(!nameOfWaypoint.Contains("Intersection") && inIntersection)
                {
                    searchWaypoint = true;
                    inIntersection = false;
                    waypointHit.transform.parent.GetComponent<IntersectionRoads>().IntersectionRoadsMakeVisible(this);
                }
                else
                {
                    searchWaypoint = true;
                }
            }
        }
        
        // Until a ray finds a usable waypoint, the old target stays and the car keeps steering
        // toward it.
        if(searchWaypoint)
        {
            SelectNextWaypoint();
        }
    }

    /// <summary>
    /// Linecasts to each ray target in turn and accepts the first waypoint-layer hit that differs
    /// from the current target. An unused intersection waypoint is always taken and reported to
    /// IntersectionRoads. An intersection waypoint reached while inIntersection is set needs its
    /// waypointStatus entry set. Any other waypoint is always taken. A hit on a non-waypoint layer
    /// zeroes steering and scanning goes on. If nothing is accepted, searchWaypoint stays true for
    /// the next frame.
    /// </summary>
    void SelectNextWaypoint()
    {
        RaycastHit hit;

        for(int i = 0; i < rayCastDestinationBot.childCount; i++)
        {
            if(Physics.Linecast(rayCastOriginBot.position, rayCastDestinationBot.GetChild(i).position, out hit, layerMask))
            {
                if(hit.transform.gameObject.layer == LayerMask.NameToLayer("Waypoints"))
                {
                    if(hit.collider.gameObject.transform.position != target)
                    {
                        if(hit.collider.name.Contains("Intersection") && !inIntersection) //select an intersection only if bot is not in an intersection
                        {
                            Debug.DrawLine(rayCastOriginBot.position,rayCastDestinationBot.GetChild(i).position,Color.blue);
                            nameOfWaypoint = hit.collider.name;
                            waypointHit = hit.collider.gameObject;
                            waypointHit.transform.parent.GetComponent<IntersectionRoads>().IntersectionRoadsRandom(nameOfWaypoint,this);
                            inIntersection = true;
                            target = hit.transform.position;
                            searchWaypoint = false;
                            break;
                        }
                        else
                        {
                            if(hit.collider.name.Contains("Intersection"))
                            {
                                int number = 0;
                                // Only the final character is parsed, so digits 1–9 map to indices
                                // 0–8.
                                int.TryParse(hit.collider.name.Substring(hit.collider.name.Length - 1, 1), out number);

                                if(waypointStatus[number - 1]) //only selects waypoints if waypoint status is on
                                {
                                    Debug.DrawLine(rayCastOriginBot.position,rayCastDestinationBot.GetChild(i).position,Color.red);
                                    nameOfWaypoint = hit.collider.name;
                                    target = hit.transform.position;
                                    searchWaypoint = false;
                                    break;
                                }
                            }
                            else
                            {
                                Debug.DrawLine(rayCastOriginBot.position,rayCastDestinationBot.GetChild(i).position,Color.red);
                                nameOfWaypoint = hit.collider.name;
                                target = hit.transform.position;
                                searchWaypoint = false;
                                break;
                            }
                        }
                    }
                }
                else
                {
                    Debug.DrawLine(rayCastOriginBot.position,rayCastDestinationBot.GetChild(i).position,Color.green);
                    inputer.tiltAmount = 0;
                }
            }
        }
    }

    void DetectCarInFront()
    {
        RaycastHit hit;

        // Any collider on layerMaskDetect within 20 units ahead makes the bot brake.
        if(Physics.Linecast(rayCastOriginBot.position, rayCastDestinationBotDetect.position, out hit, layerMaskDetect))
        {
            stopCar = true;
        }
        else
        {
            stopCar = false;
        }
    }

    /// <summary>
    /// Navigation and detection run before the wheels, and the RPM is updated last. WheelActions
    /// therefore compares against the previous frame's RPM.
    /// </summary>
    void Update()
    {
        NavigateTowardsWaypoint();
        DetectCarInFront();

        if(stopCar)
        {
            inputer.accelerate = 0;
            inputer.brake = 1;
        }
        else
        {
            inputer.accelerate = 1;
            inputer.brake = 0;
        }

        WheelActions(wheelFL);
        WheelActions(wheelFR);
        WheelActions(wheelRL);
        WheelActions(wheelRR);

        engine.RPM = CalcEngineRPM();
    }

    float CalcEngineRPM()
    {
        // Average of the two front wheel speeds. For example, 180 and 220 give 200, which equals
        // the bot's maxRPM, so no drive torque is applied.
        return (wheelFL.collider.rpm + wheelFR.collider.rpm) * 0.5f;
    }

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
            // Counted once a frame, on the first wheel, so the brake holds for one second.
            if(wheel == wheelFL)
                brakeTime += Time.deltaTime;

            if(brakeTime > 1)
            {
                // After one second of braking the brake torque stays zero and the front wheels get
                // -30/4 = -7.5, driving the car backwards.
                wheelTorque = -engine.force / 4;
            }
            else
            {
                finalBrakeForce = engine.brakeForce;
            }
        }
        else
        {
            // Releasing the brake restarts the one-second count.
            brakeTime = 0;
        }
        
        wheel.collider.brakeTorque = finalBrakeForce;

        // Only wheels whose transform name contains a capital F get drive torque and steering.
        if(wheel.transform.name.Contains("F"))
        {
            wheel.collider.motorTorque = wheelTorque;

            float steerAngle = 25 * inputer.tiltAmount;
            wheel.collider.steerAngle = steerAngle;
        }

        // The mesh follows the collider's orientation, spun about X by the accumulated angle and
        // turned by the current steer angle.
        wheel.transform.rotation = wheel.collider.transform.rotation * Quaternion.Euler(wheel.rotationValue, wheel.collider.steerAngle, 0);
        // rpm × 360° / 60 s gives degrees per second; for example, 100 rpm adds 600° each second.
        wheel.rotationValue += wheel.collider.rpm * 6 * Time.deltaTime;
    }

    void OnTriggerEnter (Collider other)
    {
    }
}
