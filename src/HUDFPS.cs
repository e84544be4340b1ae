using UnityEngine;

public class HUDFPS : MonoBehaviour {

	public float updateInterval = 0.5F;
	private float accum = 0; // FPS accumulated over the interval
	private int frames = 0; // Frames drawn over the interval
	private float timeleft; // Left time for current interval
	public static float fps;
    public static string displayFPS;

	void Start()
	{
		timeleft = updateInterval; 
	}

	void Update()
	{
		timeleft -= Time.deltaTime;
		
		// Summing instantaneous FPS, scaled by timeScale, averages the per-frame rates over the
		// interval rather than counting frames against time.
		accum += Time.timeScale/Time.deltaTime;
		++frames;
		
		// Interval ended - update GUI text and start new interval
		if( timeleft <= 0.0 )
		{
            // frames is at least 1 here, because it is incremented before this check.
            fps = accum / frames;
            
            displayFPS = System.String.Format("{0:F2} FPS",fps);
			
			timeleft = updateInterval;
			accum = 0.0F;
			frames = 0;
		}
	}
    void OnGUI()
    {
        
    }
}
