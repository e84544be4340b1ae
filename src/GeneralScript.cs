/*
 * Sets the game up once at startup. Start keeps this object alive across scene loads, caches the
 * sound and cursor components in public statics, places the main camera, and restores saved
 * counters, levels and settings from PlayerPrefs. It then spawns the title screen under the camera
 * and starts the menu music. LoadValues must run after buttonManager is fetched, since it writes
 * stopFx and stopMusic into it, and before the music check that reads stopMusic.
 */
using UnityEngine;

public class GeneralScript : MonoBehaviour 
{
	public static int numberOfLevelRestart;
	public static int numberOfStartGame;
	
	public static int currentLevel = 1;
	public static int selectableLevel = 1;
	public static int totalLevels = 10;
	
	
	public string currentInterface = "TitleScreen";
	[HideInInspector]
	public bool pausePress;
	public bool isPc;
	
	private ButtonsManager buttonManager;

	public static bool hintIsActive;
	public int firstTime = 1;
	
	public static SoundManager soundManagerRef;
	public static CursorManager cursorManager;
	
	public static bool adsStatus;
	
	
	
	void Start () 
	{
		Object.DontDestroyOnLoad(this);
		soundManagerRef = GameObject.Find("GeneralScript").GetComponent<SoundManager>();
		cursorManager = gameObject.GetComponent<CursorManager>();
		
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		buttonManager = gameObject.GetComponent<ButtonsManager>();
		
		GameObject.Find( "Main Camera" ).transform.position = new Vector3( -2.268342f, 0.453996f, 1.232891f );
		GameObject.Find( "Main Camera" ).transform.rotation = Quaternion.Euler( 12.93f, 0, 0.4361972f );		
		
		LoadValues();
		
		GameObject newScene = Instantiate( Resources.Load("TitleScreen") ) as GameObject;
		newScene.transform.parent = GameObject.Find("Main Camera").transform;
		newScene.transform.localPosition = Vector3.zero;
		newScene.transform.localEulerAngles = Vector3.zero;
		
		soundManagerRef.AddLoopSound( "MenuSound", true, 1f, true );
		// The loop is added first and then stopped when the saved stopMusic is 1, so the restored
		// mute setting overrides the music that was just started.
		if (buttonManager.stopMusic == 1)
		{
			soundManagerRef.stopLoopSounds();
		}
	}
	

	void Update () 
	{
		
	}
	
	private void startSound()
	{
		// Repeats Start's music step: it adds the menu loop, then stops all loops if stopMusic is
		// 1.
		soundManagerRef.AddLoopSound( "MenuSound", true, 1f, true );
		if (buttonManager.stopMusic == 1)
		{
			soundManagerRef.stopLoopSounds();
		}
	}
	
	private void LoadValues()
	{
		numberOfLevelRestart = 0;
		numberOfStartGame = 0;
				if ( PlayerPrefs.HasKey( "numberOfLevelRestart" ) ) 
				{
					numberOfLevelRestart = PlayerPrefs.GetInt( "numberOfLevelRestart" );
				}
				else
				{
					PlayerPrefs.GetInt( "numberOfLevelRestart", numberOfLevelRestart );
				}
		
				if ( PlayerPrefs.HasKey( "numberOfStartGame" ) ) 
				{
					numberOfStartGame = PlayerPrefs.GetInt( "numberOfStartGame" );
				}
				else
				{
					PlayerPrefs.GetInt( "numberOfStartGame", numberOfStartGame );
				}
				
		// The launch count goes up and is saved on each start. The restart count is only read and
		// reported here.
		numberOfStartGame++;
		PlayerPrefs.SetInt("numberOfStartGame", numberOfStartGame);
		// Counts below 10 get a leading zero, so 3 is sent as "EnterGame:03" and 12 as
		// "EnterGame:12".
		if(numberOfStartGame < 10)
		{
			GA.API.Design.NewEvent("EnterGame:0"+numberOfStartGame);
		}
		else
		{
			GA.API.Design.NewEvent("EnterGame:"+numberOfStartGame);
		}
		
		if(numberOfLevelRestart < 10)
		{			
			GA.API.Design.NewEvent("LevelRestart:0"+numberOfLevelRestart);
		}
		else
		{
			GA.API.Design.NewEvent("LevelRestart:"+numberOfLevelRestart);
		}
		
		// Uses the saved value if there is one. Otherwise it writes the current default, 1 for
		// selectableLevel, so the key exists on the next launch. The keys below follow the same
		// pattern.
		if ( PlayerPrefs.HasKey( "selectableLevel" ) ) 
		{
			selectableLevel = PlayerPrefs.GetInt( "selectableLevel" );
		}
		else
		{
			PlayerPrefs.SetInt( "selectableLevel", selectableLevel );
		}
		
		if ( PlayerPrefs.HasKey( "currentLevel" ) ) 
		{
			currentLevel = PlayerPrefs.GetInt( "currentLevel" );
		}
		else
		{
			PlayerPrefs.SetInt( "currentLevel", currentLevel );
		}
		
		if ( PlayerPrefs.HasKey( "stopFx" ) ) 
		{
			buttonManager.stopFx = PlayerPrefs.GetInt("stopFx");
		}
		else
		{
			PlayerPrefs.SetInt("stopFx", buttonManager.stopFx);
		}
		
		if ( PlayerPrefs.HasKey( "stopMusic" ) ) 
		{
			buttonManager.stopMusic = PlayerPrefs.GetInt("stopMusic");
		}
		else
		{
			PlayerPrefs.SetInt("stopMusic", buttonManager.stopMusic);
		}
		
		//after we update we have to load the first time again...
		if ( PlayerPrefs.HasKey( "FirstTime" ) ) 
		{
			firstTime = PlayerPrefs.GetInt("FirstTime");
		}
		else
		{
			PlayerPrefs.SetInt("FirstTime", firstTime);
		}
	}
	
	void OnDestroy()
	{
	}
}
