/*
 * Runs one driving level as a sequence of missions read from a per-level table, indexed by
 * GeneralScript.currentLevel and the static currentMission. Start resets the shared static flags,
 * finds scene objects by name and calls MissionsManager to set up mission 1. Other scripts then
 * raise static flags such as missionFinish, startRace and hitByPolice, which Update polls each
 * frame. MissionCheck judges the finished mission and either sets up the next one or calls
 * checkGameEnd, which shows a delayed result screen and, on a win, unlocks the next level. Pausing
 * works through Time.timeScale, and button presses arrive as strings on
 * ButtonsManager.buttonPress.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Depends on scene objects being found by their exact names; if one is renamed, the level fails to
/// load with a null reference.
/// </summary>
public class LevelManager : MonoBehaviour
{

	private GameObject CountdownText;
	private GameObject pauseMenu;
	private GameObject pauseButton;
	private GameObject controlsLeft;
	private GameObject controlsRight;
	[HideInInspector]
	public bool gameStart = false;

	private ButtonsManager buttonsManager;
	private bool win = false;
	[HideInInspector]
	public bool startGame = false;
	[HideInInspector]
	public bool cursaStart = false;
	/// <summary>
	/// Holds the state returned by togglePause; it is static so other scripts can read it, and
	/// every level Start resets it to false.
	/// </summary>
	public static bool paused = false;
	public static GeneralScript generalScript = null;
	private GameObject soundGeneral;
	private GameObject girl;
	private Quaternion[] masiniRotation;
	private Vector3[] masiniPosition;
	private TimeManager timeManager;
	private bool continueGame = false;
	private GameObject hint;
	private GameObject audioMenu;
	/// <summary>
	/// Set to true once a loading, win, lost or congratulations screen is shown; while it is set,
	/// Escape and the pause on returning from the background are both ignored.
	/// </summary>
	private bool interfataDeschisa = false;
	private bool playLoading = false;
	/// <summary>
	/// A running average in which each frame's HUDFPS.fps gets half the weight; for example, an
	/// average of 20 followed by a 40 fps frame gives 30. checkGameEnd reports it as a range label.
	/// </summary>
	private float averageFPS = 0;
	/// <summary>
	/// Raised by other code when driving begins; Update clears it and then acts on it.
	/// </summary>
	public static bool startRace = false;
	/// <summary>
	/// Stays false until the first startRace, so Escape cannot pause the game before the race
	/// begins.
	/// </summary>
	private bool enableEscape = false;
	[HideInInspector]
	public int  coins = 0;
	[HideInInspector]
	public bool accPress = false;
	private GameObject botObject;
	private BotManager botManager;
	private float tempScaleFuelX;
	private GameObject masina;
	private string mesajCongratulation = "You did great, my son. Your loyalty for the Familia " +
		"earned you a place among us. Welcome!";
	private string mesajWin = "Good Job! Now let's see if you can handle the next mission!";
	private string mesajLost = "You disappointed me! Try again and do better next time!";
	private GameObject distantaText;
	private GameObject damageText;
	private GameObject maxDamageText;
	private GameObject maxDamageTargetText;
	private GameObject timeLeftText;
	private GameObject timeText;
	private GameObject textFinish;
	private GameObject mesajFinish;
	public static int currentMission = 1;
	private GameObject carOnTheTruck;
	public static bool gameOver = false;
	private GameObject coinsFinal;
	private GameObject distanceFinal;
	public static bool missionUpdate = false;
	/// <summary>
	/// Set by other code when the current mission's goal is reached; Update clears it and runs
	/// MissionCheck once.
	/// </summary>
	public static bool missionFinish = false;
	/// <summary>
	/// MissionsManager sets this to true for TimeTrial, Damage and Police missions and to false for
	/// Parking.
	/// </summary>
	public static bool timeOrDamageMission = false;
	public static bool policeMission = false;
	/// <summary>
	/// MissionCheck reads this to fail a Police mission.
	/// </summary>
	public static bool hitByPolice = false;
	private bool levelFail = false;
	/// <summary>
	/// Slot i holds the scene object named "Mission" + i; missions are numbered from 1, so slot 0
	/// is not filled.
	/// </summary>
	private GameObject[] missionObjectsArray;
	private float carDamageTarget;
	private CarController carController;
	/// <summary>
	/// Latches once life reaches 100, so the lost result is triggered only once.
	/// </summary>
	private bool damageTooHigh = false;
	private GameObject miniMap;
	private GameObject policeCarBot;
	/// <summary>
	/// Has one row per level, indexed by GeneralScript.currentLevel. Within a row, missions play in
	/// order from index 1 up to Count - 1, so a row of 4 entries gives three missions. TimeTrial
	/// entries supply the timer limit through .time, and Damage entries supply the allowed damage
	/// through .damage.
	/// </summary>
	private List<List<Missions>> missionsMatrix = new List<List<Missions>> { 
		new List<Missions> { new Missions (Missions.name.Parking) , new Missions (Missions.name.Parking)},
		new List<Missions> { new Missions (Missions.name.Parking) , new Missions (Missions.name.Parking),new Missions (Missions.name.Parking),new Missions (Missions.name.Police)},
		new List<Missions> { new Missions (Missions.name.Parking) , new Missions (Missions.name.Parking),new Missions (Missions.name.Parking),new Missions (Missions.name.TimeTrial,100)},
		new List<Missions> { new Missions (Missions.name.Parking) , new Missions (Missions.name.Parking),new Missions (Missions.name.Parking),new Missions (Missions.name.TimeTrial,85)},
		new List<Missions> { new Missions (Missions.name.Parking) , new Missions (Missions.name.TimeTrial, 100),new Missions (Missions.name.Damage, 0 , 30),new Missions (Missions.name.Parking)},
		new List<Missions> { new Missions (Missions.name.Parking) , new Missions (Missions.name.Parking),new Missions (Missions.name.Police),new Missions (Missions.name.Parking)},
		new List<Missions> { new Missions (Missions.name.Parking) , new Missions (Missions.name.Damage,0,20), new Missions (Missions.name.TimeTrial, 130), new Missions (Missions.name.TimeTrial, 60)},
		new List<Missions> { new Missions (Missions.name.Parking) , new Missions (Missions.name.Parking),new Missions (Missions.name.Police),new Missions (Missions.name.Parking)},
		new List<Missions> { new Missions (Missions.name.Parking) , new Missions (Missions.name.TimeTrial,105),new Missions (Missions.name.Parking),new Missions (Missions.name.Police)},
		new List<Missions> { new Missions (Missions.name.Parking) , new Missions (Missions.name.TimeTrial,85),new Missions (Missions.name.Parking),new Missions (Missions.name.TimeTrial,95)},
		new List<Missions> { new Missions (Missions.name.Parking) , new Missions (Missions.name.Damage,0,20),new Missions (Missions.name.TimeTrial,70),new Missions (Missions.name.Police)},
	}; 

	/// <summary>
	/// Starts the looping game music, then stops it at once when music is muted (stopMusic == 1),
	/// so the mute setting still holds on entering the level.
	/// </summary>
	void Awake ()
	{
		buttonsManager = GameObject.Find ("GeneralScript").GetComponent<ButtonsManager> ();
		buttonsManager.setCamera (GameObject.Find ("Main Camera"));
		GeneralScript.soundManagerRef.AddLoopSound ("GameSound", true, 1f, true);
		if (buttonsManager.stopMusic == 1)
			GeneralScript.soundManagerRef.stopLoopSounds ();
	}

	void Start ()
	{
		// Statics survive scene reloads, so they are reset first; otherwise a restart would begin
		// with the previous run's mission number and flags.
		reseteazaVariabileStatice ();
		// The array length matches the row, so index i lines up with mission i; for example, a
		// 4-entry row looks up Mission1 to Mission3.
		missionObjectsArray = new GameObject[missionsMatrix [GeneralScript.currentLevel].Count];
		for (int i = 1; i < missionsMatrix[GeneralScript.currentLevel].Count; i++) {
			missionObjectsArray [i] = GameObject.Find ("Mission" + i);
		}
		generalScript = GameObject.Find ("GeneralScript").GetComponent<GeneralScript> ();
		botObject = GameObject.Find ("BotManager");
		botManager = GameObject.Find ("BotManager").GetComponent<BotManager> ();
		averageFPS = 0;
		// The car root sits two transform levels above the object named carBody.
		masina = GameObject.Find ("carBody").transform.parent.transform.parent.gameObject;
		carController = masina.GetComponent<CarController> ();
		policeCarBot = GameObject.Find ("PoliceCarBot");
		CountdownText = GameObject.Find ("Countdown");
		CountdownText.SetActive (false);
		pauseMenu = GameObject.Find ("PauseMenu");
		pauseButton = GameObject.Find ("Pause");
		controlsLeft = GameObject.Find ("AlignLeft");
		controlsRight = GameObject.Find ("AlignRight");
		generalScript.currentInterface = "Level";
		miniMap = GameObject.Find ("MiniMapManager");
		timeLeftText = GameObject.Find ("timeText");
		timeText = GameObject.Find ("time");
		maxDamageText = GameObject.Find ("targetDamage");
		maxDamageTargetText = GameObject.Find ("targetDamageText");
		damageText = GameObject.Find ("damageText");
		// Only level 3 has the truck cargo object; it stays hidden until mission 2 (see
		// MissionCheck).
		if (GeneralScript.currentLevel == 3) {
			carOnTheTruck = GameObject.Find ("Marfa");
			carOnTheTruck.SetActive (false);
		}
		textFinish = GameObject.Find ("TextFinish");
		mesajFinish = GameObject.Find ("MesajFinish");
		textFinish.SetActive (false);
		pauseMenu.SetActive (false);
		// Clears any zero or slowed time scale left over from a pause before the reload.
		Time.timeScale = 1f;
		// Runs last because it uses the references gathered above.
		MissionsManager ();
	}

	/// <summary>
	/// Activates only the current mission's scene object and sets up the HUD, bots and police car
	/// for the mission's type. Each branch ends in showHint, which stops the car until the hint is
	/// closed.
	/// </summary>
	private void MissionsManager ()
	{
		for (int i = 1; i < missionObjectsArray.Length; i++) {
			if (i != currentMission) {
				missionObjectsArray [i].SetActive (false);
			} else {
				missionObjectsArray [i].SetActive (true);
			}
		}
		MiniMapFollow.setMissionActive ();
		// The timer starts at the mission's limit but is paused right away; Update resumes it when
		// startRace is raised.
		if (missionsMatrix [GeneralScript.currentLevel] [currentMission].type == Missions.name.TimeTrial) {
			timeManager = this.gameObject.GetComponent<TimeManager> ();
			timeManager.StartTimer (missionsMatrix [GeneralScript.currentLevel] [currentMission].time);
			timeManager.PauseTimer ();
			timeOrDamageMission = true;
			policeMission = false;
			InputManager.firstAccPress = true;
			botObject.SetActive (true);
			botManager.enabled = true;
			timeText.SetActive (true);
			policeCarBot.SetActive (false);
			maxDamageText.SetActive (false);
			showHint ();
		}

		if (missionsMatrix [GeneralScript.currentLevel] [currentMission].type == Missions.name.Damage) {
			carDamageTarget = missionsMatrix [GeneralScript.currentLevel] [currentMission].damage;
			// Damage is counted up from zero for this mission and compared against carDamageTarget
			// in MissionCheck.
			carController.life = 0;
			timeOrDamageMission = true;
			policeMission = false;
			botObject.SetActive (true);
			botManager.enabled = true;
			timeText.SetActive (false);
			policeCarBot.SetActive (false);
			maxDamageText.SetActive (true);
			maxDamageTargetText.GetComponent<TextMesh> ().text = carDamageTarget.ToString ();
			showHint ();
		}
		if (missionsMatrix [GeneralScript.currentLevel] [currentMission].type == Missions.name.Parking) {
			timeOrDamageMission = false;
			botObject.SetActive (true);
			policeMission = false;
			botManager.enabled = true;
			timeText.SetActive (false);
			policeCarBot.SetActive (false);
			maxDamageText.SetActive (false);
			showHint ();
		}

		// Police missions swap the bots for the police car; Update releases
		// PoliceCarController.stopCar later, on startRace.
		if (missionsMatrix [GeneralScript.currentLevel] [currentMission].type == Missions.name.Police) {
			timeOrDamageMission = true;
			InputManager.firstAccPress = true;
			botManager.enabled = false;
			botObject.SetActive (false);
			policeMission = true;
			timeText.SetActive (false);
			policeCarBot.SetActive (true);
			maxDamageText.SetActive (false);
			showHint ();
		}
	}

	/// <summary>
	/// Returns every shared static to its level-start value; HUDFPS.fps is zeroed so that
	/// averageFPS starts fresh.
	/// </summary>
	private void reseteazaVariabileStatice ()
	{
		currentMission = 1;
		gameOver = false;
		missionUpdate = false;
		startRace = false;
		timeOrDamageMission = false;
		policeMission = false;
		hitByPolice = false;
		paused = false;
		CarController.stopCar = false;
		HUDFPS.fps = 0f;
	}

	private void showBanner ()
	{
	}

	/// <summary>
	/// Judges the mission that just finished. A TimeTrial fails if the timer has dropped below
	/// zero; a Damage mission fails if life exceeds the target (with a target of 30, a life of 31
	/// fails and 30 passes); a Police mission fails if hitByPolice is set. Parking missions always
	/// pass, and any pass increments currentMission.
	/// </summary>
	private void MissionCheck ()
	{
		if (missionsMatrix [GeneralScript.currentLevel] [currentMission].type == Missions.name.TimeTrial) {
			if (timeManager.GetFloatTime () < 0) {
				win = false;
				levelFail = true;
				checkGameEnd ();
			} else {
				timeManager.StopTimer ();
				currentMission++;
			}
		} else if (missionsMatrix [GeneralScript.currentLevel] [currentMission].type == Missions.name.Damage) {
			if (carController.life > carDamageTarget) {
				win = false;
				levelFail = true;
				checkGameEnd ();
			} else {
				currentMission++;
			}

		} else if (missionsMatrix [GeneralScript.currentLevel] [currentMission].type == Missions.name.Police) {
			if (hitByPolice) {
				win = false;
				levelFail = true;
				checkGameEnd ();
			} else {
				policeCarBot.SetActive (false);
				currentMission++;
			}
		} else {
			currentMission++;
		}
		// The next mission is set up only when one remains, no hint is showing and nothing has
		// failed. Any other outcome without a failure ends the level as a win and clears
		// InputManager.firstAccPress.
		if (currentMission < missionsMatrix [GeneralScript.currentLevel].Count && !GeneralScript.hintIsActive && !levelFail) {
			MissionsManager ();
		} else if (!levelFail) {
			InputManager.firstAccPress = false;
			win = true;
			checkGameEnd ();
		}
		// Level 3 shows the car on the truck only during mission 2.
		if (currentMission == 2 && GeneralScript.currentLevel == 3) {
			carOnTheTruck.SetActive (true);
		} else if (currentMission != 2 && GeneralScript.currentLevel == 3) {
			carOnTheTruck.SetActive (false);
		}
	}

	/// <summary>
	/// Polls static flags raised elsewhere, so each event is handled in the Update that follows it
	/// being set; each flag is cleared before it is acted on.
	/// </summary>
	void Update ()
	{
		// Guards the table lookup, since currentMission moves past the last index once the final
		// mission passes.
		if (currentMission <= missionsMatrix [GeneralScript.currentLevel].Count - 1) {
			if (missionsMatrix [GeneralScript.currentLevel] [currentMission].type == Missions.name.TimeTrial) {
				if (timeManager.GetFloatTime () < 0) {
					timeLeftText.GetComponent<TextMesh> ().text = "00:00";
				} else {
					timeLeftText.GetComponent<TextMesh> ().text = timeManager.GetFormatedTime (-1).ToString ();
				}

			}
		}
		if (missionFinish) {
			missionFinish = false;
			MissionCheck ();
		}
		if (!damageTooHigh) {
			// A life of 100 or more ends the level as lost; the damageTooHigh latch stops
			// checkGameEnd from running again on every frame.
			if (masina.GetComponent<CarController> ().life < 100) {
				if (currentMission <= missionsMatrix [GeneralScript.currentLevel].Count - 1) {
					if (missionsMatrix [GeneralScript.currentLevel] [currentMission].type == Missions.name.Damage) {
						damageText.GetComponent<TextMesh> ().text = Mathf.Round (masina.GetComponent<CarController> ().life).ToString () + "%";
					} else {
						damageText.GetComponent<TextMesh> ().text = Mathf.Round (masina.GetComponent<CarController> ().life).ToString () + "%";
					}
				}
			} else {
				damageTooHigh = true;
				damageText.GetComponent<TextMesh> ().text = "100%";
				win = false;
				checkGameEnd ();
			}
		}
		getInputs ();
		// Escape toggles pause only when no countdown, audio panel, result or loading screen, or
		// hint is up, and only after the race has started.
		if (Input.GetKeyDown (KeyCode.Escape) && !CountdownText.activeInHierarchy && buttonsManager.audioInterface == null && !interfataDeschisa && enableEscape && !GeneralScript.hintIsActive) {
			paused = togglePause ();
		}
		averageFPS = (averageFPS + HUDFPS.fps) / 2;
		// togglePause sets continueGame when unpausing; the countdown coroutine then restores
		// normal speed.
		if (continueGame) {
			continueGame = false;
			CountdownText.SetActive (true);
			StartCoroutine (CountdownPause ());
		}
		// Enables pausing, resumes a TimeTrial timer and releases the police car once driving
		// begins.
		if (startRace) {
			startRace = false;
			pauseButton.SetActive (true);
			enableEscape = true;
			if (currentMission <= missionsMatrix [GeneralScript.currentLevel].Count - 1) {
				if (missionsMatrix [GeneralScript.currentLevel] [currentMission].type == Missions.name.TimeTrial) {
					timeManager.ResumeTimer ();
				}
				if (missionsMatrix [GeneralScript.currentLevel] [currentMission].type == Missions.name.Police) {
					PoliceCarController.stopCar = false;
				}
			}
		}
	}

	/// <summary>
	/// Sets hintIsActive and stops the car, places the Hint prefab 0.4 units in front of the main
	/// camera, and fits this level's and mission's entry from GameText.gameText into the
	/// MissionDescription text.
	/// </summary>
	private void showHint ()
	{
		GeneralScript.hintIsActive = true;
		CarController.stopCar = true;
		hint = Instantiate (Resources.Load ("Hint")) as GameObject;
		hint.transform.parent = GameObject.Find ("Main Camera").transform;
		hint.transform.localPosition = new Vector3 (0f, 0f, 0.4f);
		hint.transform.localEulerAngles = new Vector3 (0f, 0f, 0f);
		TextManager.GetTextToMatchCollider (GameText.gameText [GeneralScript.currentLevel, currentMission], GameObject.Find ("MissionDescription").GetComponent<TextMesh> ());
	}

	/// <summary>
	/// Acts only when playLoading is set: it shows the Loading prefab in front of the camera and
	/// marks a screen as open, which blocks Escape and the background pause.
	/// </summary>
	private void intitializareNivel ()
	{
		if (playLoading) {
			playLoading = false;
			interfataDeschisa = true;
			GameObject temp = Instantiate (Resources.Load ("Loading")) as GameObject;
			temp.transform.parent = GameObject.Find ("Main Camera").transform;
			temp.transform.localPosition = new Vector3 (0f, 0f, 0.35f);
			temp.transform.localScale = new Vector3 (0.06f, 0.055f, 0.055f);
			temp.transform.localEulerAngles = new Vector3 (0f, 0f, 0f);
		}
	}

	/// <summary>
	/// Handles the pending button name once. Each case plays the click sound, stops effects at once
	/// when they are muted (stopFx == 1), and overwrites buttonPress with "Pressed" so the same
	/// press is not handled again on the next frame.
	/// </summary>
	private void getInputs ()
	{
		switch (buttonsManager.buttonPress) {
		case "Pause":
			GeneralScript.soundManagerRef.AddFxSound ("hitbutton", false, 1f);
			if (buttonsManager.stopFx == 1)
				GeneralScript.soundManagerRef.stopFxSounds ();
			buttonsManager.buttonPress = "Pressed";
			paused = togglePause ();
			break;
		case "MainMenu":
			GeneralScript.soundManagerRef.AddFxSound ("hitbutton", false, 1f);
			if (buttonsManager.stopFx == 1)
				GeneralScript.soundManagerRef.stopFxSounds ();
			playLoading = true;
			buttonsManager.buttonPress = "Pressed";
			goToSelectLevel ();
			break;
		// Both restart cases set playLoading before calling intitializareNivel, which shows the
		// loading screen only when that flag is set; they also raise buttonsManager.playButton.
		case "RestartLevelMenu":
			GeneralScript.soundManagerRef.AddFxSound ("hitbutton", false, 1f);
			if (buttonsManager.stopFx == 1)
				GeneralScript.soundManagerRef.stopFxSounds ();
			buttonsManager.buttonPress = "Pressed";
			playLoading = true;
			buttonsManager.playButton = true;
			intitializareNivel ();
			break;
		// Starts the return to level selection and then saves the settings and level progress with
		// SaveValues.
		case "NextLevel":
			GeneralScript.soundManagerRef.AddFxSound ("hitbutton", false, 1f);
			if (buttonsManager.stopFx == 1)
				GeneralScript.soundManagerRef.stopFxSounds ();
			buttonsManager.buttonPress = "Pressed";
			playLoading = true;
			goToSelectLevel ();
			SaveValues ();
			break;
		case "RestartLevel":
			GeneralScript.soundManagerRef.AddFxSound ("hitbutton", false, 1f);
			if (buttonsManager.stopFx == 1)
				GeneralScript.soundManagerRef.stopFxSounds ();
			buttonsManager.buttonPress = "Pressed";
			buttonsManager.playButton = true;
			playLoading = true;
			intitializareNivel ();
			SaveValues ();
			break;
		case "ResumeLevel":
			GeneralScript.soundManagerRef.AddFxSound ("hitbutton", false, 1f);
			if (buttonsManager.stopFx == 1)
				GeneralScript.soundManagerRef.stopFxSounds ();
			buttonsManager.buttonPress = "Pressed";
			paused = togglePause ();
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Resets Time.timeScale to 1, because this can be reached from the pause menu while the scale
	/// is 0. It then shows the loading screen, sets generalScript.pausePress and names the car
	/// selection interface as current.
	/// </summary>
	private void goToSelectLevel ()
	{
		print (playLoading);
		if (playLoading) {
			Time.timeScale = 1f;
			playLoading = false;
			interfataDeschisa = true;
			GameObject temp = Instantiate (Resources.Load ("Loading")) as GameObject;
			temp.transform.parent = GameObject.Find ("Main Camera").transform;
			temp.transform.localPosition = new Vector3 (0f, 0f, 0.35f);
			temp.transform.localScale = new Vector3 (0.06f, 0.055f, 0.055f);
			temp.transform.localEulerAngles = new Vector3 (0f, 0f, 0f);
			generalScript.pausePress = true;
			generalScript.currentInterface = "CarSelect(Clone)";
		}

	}

	/// <summary>
	/// Follows the same steps as goToSelectLevel but names the title screen interface and leaves
	/// Time.timeScale unchanged.
	/// </summary>
	private void goToTitleScreen ()
	{
		if (playLoading) {
			playLoading = false;
			interfataDeschisa = true;
			GameObject temp = Instantiate (Resources.Load ("Loading")) as GameObject;
			temp.transform.parent = GameObject.Find ("Main Camera").transform;
			temp.transform.localPosition = new Vector3 (0f, 0f, 0.35f);
			temp.transform.localScale = new Vector3 (0.06f, 0.055f, 0.055f);
			temp.transform.localEulerAngles = new Vector3 (0f, 0f, 0f);
			generalScript.pausePress = true;
			generalScript.currentInterface = "TitleScreen(Clone)";
		}

	}

	/// <summary>
	/// levelWin, levelLost and gameWin differ only in their prefab and message. Each hides the
	/// finish banner, marks a screen as open, and places the prefab 0.4 units in front of the
	/// camera at a scale of 0.05.
	/// </summary>
	private void levelWin ()
	{
		textFinish.SetActive (false);
		interfataDeschisa = true;
		GameObject temp = Instantiate (Resources.Load ("WinScreen")) as GameObject;
		temp.transform.parent = GameObject.Find ("Main Camera").transform;
		TextManager.GetTextToMatchCollider (mesajWin, GameObject.Find ("MesajFinal").GetComponent<TextMesh> ());
		temp.transform.localPosition = new Vector3 (0f, 0f, 0.4f);
		temp.transform.localScale = new Vector3 (0.05f, 0.05f, 0.05f);
		temp.transform.localEulerAngles = new Vector3 (0f, 0f, 0f);
	}

	private void levelLost ()
	{
		textFinish.SetActive (false);
		interfataDeschisa = true;
		GameObject temp = Instantiate (Resources.Load ("LostScreen")) as GameObject;
		temp.transform.parent = GameObject.Find ("Main Camera").transform;
		TextManager.GetTextToMatchCollider (mesajLost, GameObject.Find ("MesajFinal").GetComponent<TextMesh> ());
		temp.transform.localPosition = new Vector3 (0f, 0f, 0.4f);
		temp.transform.localScale = new Vector3 (0.05f, 0.05f, 0.05f);
		temp.transform.localEulerAngles = new Vector3 (0f, 0f, 0f);
	}

	private void gameWin ()
	{
		textFinish.SetActive (false);
		interfataDeschisa = true;
		GameObject temp = Instantiate (Resources.Load ("CongratulationsScreen")) as GameObject;
		temp.transform.parent = GameObject.Find ("Main Camera").transform;
		TextManager.GetTextToMatchCollider (mesajCongratulation, GameObject.Find ("MesajFinal").GetComponent<TextMesh> ());
		temp.transform.localPosition = new Vector3 (0f, 0f, 0.4f);
		temp.transform.localScale = new Vector3 (0.05f, 0.05f, 0.05f);
		temp.transform.localEulerAngles = new Vector3 (0f, 0f, 0f);
	}

	/// <summary>
	/// Returns the new paused state. Pausing hides the controls, minimap and pause button and sets
	/// the time scale to 0. Unpausing does not restore normal speed directly: it sets the scale to
	/// 0.0001 so the countdown's WaitForSeconds can still advance, and sets continueGame so that
	/// Update starts the countdown.
	/// </summary>
	private bool togglePause ()
	{
		if (Time.timeScale == 0f) {
			pauseMenu.SetActive (false);
			continueGame = true;
			Time.timeScale = 0.0001f;
			return false;
		} else {
			controlsLeft.SetActive (false);
			controlsRight.SetActive (false);
			pauseButton.SetActive (false);
			miniMap.SetActive (false);
			pauseMenu.SetActive (true);
			Time.timeScale = 0f;
			return true;
		}
	}

	/// <summary>
	/// WaitForSeconds uses scaled time, so at the 0.0001 scale set by togglePause each
	/// 0.0001-second wait lasts about one real second. The 3, 2, 1, GO sequence therefore runs for
	/// roughly four seconds before the controls and normal speed return.
	/// </summary>
	private IEnumerator CountdownPause ()
	{
		CountdownText.GetComponent<TextMesh> ().text = "3";
		yield return new WaitForSeconds (0.0001f);
		CountdownText.GetComponent<TextMesh> ().text = "2";
		yield return new WaitForSeconds (0.0001f);
		CountdownText.GetComponent<TextMesh> ().text = "1";
		controlsLeft.SetActive (true);
		controlsRight.SetActive (true);
		miniMap.SetActive (true);
		yield return new WaitForSeconds (0.0001f);
		CountdownText.GetComponent<TextMesh> ().text = "GO!";
		yield return new WaitForSeconds (0.0001f);
		CountdownText.SetActive (false);
		pauseButton.SetActive (true);
		Time.timeScale = 1f;
	}

	/// <summary>
	/// Shows the completed banner for three seconds, then shows either the final congratulations
	/// screen on the last level or the level win screen. selectableLevel rises only when the level
	/// reached passes it: a currentLevel of 4 with a selectableLevel of 4 becomes 5 and 5, while
	/// replaying an earlier level leaves it unchanged.
	/// </summary>
	private IEnumerator CountdownCheckWin ()
	{
		textFinish.SetActive (true);
		mesajFinish.GetComponent<TextMesh> ().text = "Mission Completed!";
		yield return new WaitForSeconds (3f);
		if (GeneralScript.currentLevel == GeneralScript.totalLevels) {
			gameWin ();
			if (GeneralScript.currentLevel > GeneralScript.selectableLevel) {
				GeneralScript.selectableLevel++;
			}
		} else {
			levelWin ();
			GeneralScript.currentLevel++;
			if (GeneralScript.currentLevel > GeneralScript.selectableLevel) {
				GeneralScript.selectableLevel++;
			}
		}
	}

	/// <summary>
	/// After three seconds, shows the lost screen and writes the incremented restart count to
	/// PlayerPrefs immediately.
	/// </summary>
	private IEnumerator CountdownCheckLost ()
	{
		textFinish.SetActive (true);
		mesajFinish.GetComponent<TextMesh> ().text = "Mission Failed!";
		yield return new WaitForSeconds (3f);
		interfataDeschisa = true;
		GeneralScript.numberOfLevelRestart++;
		PlayerPrefs.SetInt ("numberOfLevelRestart", GeneralScript.numberOfLevelRestart);
		levelLost ();
	}

	/// <summary>
	/// Public, and also reached from MissionCheck and Update. It sets gameOver, silences the
	/// engine, stops the car and hides the driving controls, then starts the result coroutine.
	/// </summary>
	public void checkGameEnd ()
	{
		gameOver = true;
		GeneralScript.soundManagerRef.engineAudioSource.enabled = false;

		// The running FPS average is reported as one of four ranges; for example, 25 falls in the
		// 20-30 range.
		if (averageFPS < 10) {
			GA.API.Design.NewEvent ("FPS:0-10");
		} else if (averageFPS < 20) {
			GA.API.Design.NewEvent ("FPS:10-20");
		} else if (averageFPS < 30) {
			GA.API.Design.NewEvent ("FPS:20-30");
		} else {
			GA.API.Design.NewEvent ("FPS:30+");
		}

		CarController.stopCar = true;
		pauseButton.SetActive (false);
		controlsLeft.SetActive (false);
		controlsRight.SetActive (false);
		miniMap.SetActive (false);
		if (win) {
			// Single-digit levels are padded: level 7 gives Level_07, while level 10 gives
			// Level_10.
			if (GeneralScript.currentLevel < 10) {
				GA.API.Design.NewEvent ("LevelComplete:Level_0" + GeneralScript.currentLevel);
			} else {
				GA.API.Design.NewEvent ("LevelComplete:Level_" + GeneralScript.currentLevel);
			}
			StartCoroutine (CountdownCheckWin ());
		} else {
			StartCoroutine (CountdownCheckLost ());
		}
	}

	/// <summary>
	/// Writes the audio settings, the first-time flag and level progress to PlayerPrefs under fixed
	/// keys; nothing is read back here.
	/// </summary>
	public void SaveValues ()
	{
		PlayerPrefs.SetInt ("stopFx", buttonsManager.stopFx);
		PlayerPrefs.SetInt ("stopMusic", buttonsManager.stopMusic);
		PlayerPrefs.SetInt ("FirstTime", generalScript.firstTime);
		PlayerPrefs.SetInt ("currentLevel", GeneralScript.currentLevel);
		PlayerPrefs.SetInt ("selectableLevel", GeneralScript.selectableLevel);
	}

	/// <summary>
	/// Unity calls this with stare set to true when the app goes to the background and false when
	/// it returns. Muted sounds are stopped either way. On return, the game is paused if it was
	/// running and no countdown, hint, audio panel or other screen is up, so the player comes back
	/// to the pause menu.
	/// </summary>
	private void OnApplicationPause (bool stare)
	{
		if (buttonsManager.stopMusic == 1)
			GeneralScript.soundManagerRef.stopLoopSounds ();
		if (buttonsManager.stopFx == 1) {
			GeneralScript.soundManagerRef.stopFxSounds ();
			GeneralScript.soundManagerRef.stopEngineSounds ();
		}
		if (!stare && !paused && !CountdownText.activeInHierarchy && hint == null && buttonsManager.audioInterface == null && !interfataDeschisa && !GeneralScript.hintIsActive) {
			paused = togglePause ();
		}
	}


}
