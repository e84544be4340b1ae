/*
 * Turns arrow keys and touches on "Controls"-layer colliders into accelerate, brake and steering
 * values, kept in static fields that CarController reads through GetInputValues. Steering is not
 * applied instantly. tiltAmount moves toward the pressed direction at a speed-dependent rate, and
 * moves faster when it is far from the tilt that would point the wheels along the car's actual
 * travel. The first accelerate press can start the race.
 */
using UnityEngine;

public class InputManager : MonoBehaviour 
{
    /// <summary>
    /// Static and rebuilt every Update, so all instances share one set of values.
    /// </summary>
    private static int accelerate;
    private static int brake;

    private static float tiltAmount;
    public static bool firstAccPress = false;

    /// <summary>
    /// Times in seconds that set the steering rate as 1/(time + velocity time × speed). Without
    /// isTir at speed 10: 1/(0.3 + 0.05 × 10) = 1.25 tilt units per second.
    /// </summary>
    float steerInput;
    float steerTime;
    float veloSteerTime;
    float steerReleaseTime;
    float veloSteerReleaseTime; 
    float steerCorrectionFactor;

    /// <summary>
    /// Selects the slower steering constants.
    /// </summary>
    public bool isTir;
    public float carVelocity;

    public static float maxSteerAngle = 25;

    void Start()
    {
        tiltAmount = 0;

        if(!isTir)
        {
            veloSteerTime = 0.05f;
            steerTime = 0.3f;
            steerReleaseTime = 0.1f;
            steerCorrectionFactor = 4;
        }
        else
        {
            veloSteerTime = 0.1f;
            steerTime = 0.5f;
            steerReleaseTime = 0.15f;
            steerCorrectionFactor = 4;
        }
        firstAccPress = true;
    }

    void Update()
    {
        accelerate = 0;
        brake = 0;
        steerInput = 0;

        Vector3 carDirection = transform.forward;

        // Public so CarController can tell when the car is nearly stopped.
        carVelocity = rigidbody.velocity.magnitude;
        Vector3 velocityDirection = rigidbody.velocity * (1 / carVelocity);

        // The signed angle, in degrees, between the car's heading and its velocity. Divided by 25,
        // it becomes the tilt that would point the wheels along the travel direction; a 10° slip
        // gives a magnitude of 0.4.
        float wantedTilt = -Mathf.Asin( Mathf.Clamp( Vector3.Cross(velocityDirection, carDirection).y, -1, 1 ) ) * Mathf.Rad2Deg;
        float idealTilt = wantedTilt / maxSteerAngle;

        // Below speed 1 the travel direction is not used.
        if(carVelocity < 1)
        {
            idealTilt = 0;
        }

        // Later checks overwrite earlier ones, so Right beats Left and a touch can override the
        // keyboard.
        if(Input.GetKey(KeyCode.UpArrow))
        {
            accelerate = 1;

            if(firstAccPress && !GeneralScript.hintIsActive)
            {
                if(Application.loadedLevelName.Contains("Level"))
                {
                    LevelManager.startRace = true;
                }

                firstAccPress = false;
            }
        }
        if(Input.GetKey(KeyCode.DownArrow))
        {
            brake = 1;
        }
        if(Input.GetKey(KeyCode.LeftArrow))
        {
            steerInput = -1;
        }
        if(Input.GetKey(KeyCode.RightArrow))
        {
            steerInput = 1;
        }

        // Each touch is raycast from the main camera, and the hit collider's name selects the
        // control.
        if(Input.touchCount > 0)
        {
            for(int i = 0; i < Input.touchCount; i++)
            {
                Touch currentTouch = Input.GetTouch(i);

                RaycastHit currentHit;

                Ray touchRay = Camera.main.ScreenPointToRay(currentTouch.position);

                if(Physics.Raycast(touchRay, out currentHit, Mathf.Infinity, 1 << LayerMask.NameToLayer("Controls")))
                {
                    if(currentHit.collider.name == "Brake")
                    {
                        brake = 1;
                    }

                    print(currentHit.collider.name);

                    if(currentHit.collider.name == "Accelerate")
                    {
                        accelerate = 1;

                        if(firstAccPress && !GeneralScript.hintIsActive)
                        {
                            if(Application.loadedLevelName.Contains("Level"))
                            {
                                LevelManager.startRace = true;
                            }

                            firstAccPress = false;
                        }
                    }
                    if(currentHit.collider.name == "Left")
                    {
                        steerInput = -1;
                    }
                    if(currentHit.collider.name == "Right")
                    {
                        steerInput = 1;
                    }
                }
            }
        }
        
        // smooth input
        if(steerInput < tiltAmount)
        {
            // Moving back toward the centre uses the shorter release time. From full right at
            // standstill the rate is 1/0.1 = 10 per second, so tilt reaches 0 within 0.1 s.
            float steerRate = (tiltAmount > 0) ? 1/(steerReleaseTime + veloSteerReleaseTime * carVelocity) : 1/(steerTime + veloSteerTime * carVelocity);

            // Being past the ideal tilt speeds correction. With tilt 1 and ideal 0.5 the rate is
            // multiplied by 1 + 0.5 × 4 = 3.
            if(tiltAmount > idealTilt)
                steerRate *= 1 + (tiltAmount - idealTilt) * steerCorrectionFactor;

            tiltAmount -= steerRate * Time.deltaTime;

            // Stops at the target instead of overshooting it.
            if(steerInput > tiltAmount)
                tiltAmount = steerInput;
        }
        else if(steerInput > tiltAmount)
        {
            float steerRate = (tiltAmount < 0) ? 1/(steerReleaseTime + veloSteerReleaseTime * carVelocity) : 1/(steerTime + veloSteerTime * carVelocity);
            
            if(tiltAmount < idealTilt)
                steerRate *= 1 + (idealTilt - tiltAmount) * steerCorrectionFactor;
            
            tiltAmount += steerRate * Time.deltaTime;
            
            if(steerInput < tiltAmount)
                tiltAmount = steerInput;
        }
    }

    /// <summary>
    /// Zeros all input and disables the component so Update stops refilling it; GetInputValues then
    /// keeps returning zeros.
    /// </summary>
    public void CancelInput()
    {
        accelerate = 0;
        brake = 0;
        tiltAmount = 0;
        enabled = false;
    }

    public static void GetInputValues(out int _acc, out int _brake, out float _tiltAmount)
    {
        _acc = accelerate;
        _brake = brake;
        _tiltAmount = tiltAmount;
    }
}
