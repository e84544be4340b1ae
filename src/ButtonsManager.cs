/*
 * Turns taps and clicks on menu buttons into actions by matching the name of the collider that a
 * camera ray hits on the ButoaneInterfete layer. Each frame, Update handles Escape first, then
 * reads either the first touch or the mouse, chosen by generalScript.isPc, and tests the hit name
 * against a run of separate if checks. Overlays open and close in pairs: OptionsButton opens the
 * audio menu and Escape opens the exit prompt, each hiding the pause menu or title art and caching
 * references that OkSound or No later use to show them again. The stopFx and stopMusic flags live
 * here, affect every click sound and are saved to PlayerPrefs when the audio menu is confirmed.
 * buttonPress and playButton are set here but read nowhere in this class.
 */
using UnityEngine;

public class ButtonsManager : MonoBehaviour {

	[HideInInspector]
	public string buttonPress = null;

	[HideInInspector]
	public bool playButton = false;

	[HideInInspector]
	public bool stopAll = false;

	[HideInInspector]
	public int stopFx = 0;

	[HideInInspector]
	public int stopMusic = 0;

	GameObject audioMenu;

	
	[HideInInspector]
	public GameObject pauseMenu;

	/// <summary>
	/// Title art hidden while the audio menu or exit prompt is open. The references have to be kept
	/// because GameObject.Find does not return inactive objects, so the art could not be found
	/// again to show it.
	/// </summary>
	GameObject titleAlignLeft;
	GameObject titleAlignRight;
	GameObject flare1;
	GameObject flare2;
	GameObject statsInterface;

	/// <summary>
	/// Toggle buttons of the audio menu, cached when OptionsButton opens it. Until then these
	/// fields are null, which the Stop and Play handlers depend on not being the case.
	/// </summary>
	GameObject musicButonStop;
	GameObject fxButonStop;

	GameObject musicButonPlay;
	GameObject fxButonPlay;

	SoundManager soundManager;

	GameObject rollOver;
	GameObject exitScreen;

	GeneralScript generalScript;
	LevelManager levelManager;

	[HideInInspector]
	public GameObject audioInterface;

	/// <summary>
	/// True while the audio menu, exit prompt or intro is open. While it is set, Escape does
	/// nothing on the select screens and the title screen. CloseIntro, OkSound and No clear it.
	/// </summary>
	public bool interfataDeschisa = false;

	/// <summary>
	/// Touch position at TouchPhase.Began. A release counts as a tap only within 30 pixels of it.
	/// </summary>
	private Vector2 pozitieInitiala;

	/// <summary>
	/// Host name of the page the game runs in. It is sent once as an event and escaped into the
	/// query of each outbound link.
	/// </summary>
	private string url;

	private GameObject popUpBuy;

	GameObject mainCamera;

	/// <summary>
	/// Replaces the camera used for raycasts. A call made before Start runs is overwritten by
	/// Start's lookup of Main Camera.
	/// </summary>
	public void setCamera(GameObject newCamera) {
		mainCamera = newCamera;
	}

	void Start() {
		
		soundManager = gameObject.GetComponent<SoundManager>();
		generalScript = gameObject.GetComponent<GeneralScript>();
		mainCamera = GameObject.Find ("Main Camera");

		try {
			url = Application.absoluteURL.Split('/')[2].Replace("www.", string.Empty);

		} catch {
			url = Application.absoluteURL;

		}
		// Sends "Host:" plus the host as a design event once at startup.
		GA.API.Design.NewEvent("Host:" + url);	

	}

	public static bool shareScore = false;
	public static bool finishVideo = false;

	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)){
			// Escape on the car or level select screen with no overlay open records "Back" and
			// shows a loading screen. The "(Clone)" names match those screens when they were
			// created with Instantiate, which adds that suffix.
			if(gameObject.GetComponent<GeneralScript>().currentInterface == "CarSelect" || gameObject.GetComponent<GeneralScript>().currentInterface == "CarSelect(Clone)"){
				if(interfataDeschisa == false){
					buttonPress = "Back";
					GameObject loadingScreen;
					// Parents the Loading prefab to the camera, 0.4 units ahead with no rotation
					// and a fixed scale. Every loading screen in this class uses the same
					// placement.
					loadingScreen = Instantiate(Resources.Load("Loading")) as GameObject;
					loadingScreen.transform.parent = GameObject.Find("Main Camera").transform;
					loadingScreen.transform.localPosition = new Vector3(0,0,0.4f);
					loadingScreen.transform.localEulerAngles = Vector3.zero;
					loadingScreen.transform.localScale = new Vector3(0.064f,0.06f,0.06f);
				}
			}

			if(gameObject.GetComponent<GeneralScript>().currentInterface == "SelectLevel" || gameObject.GetComponent<GeneralScript>().currentInterface == "SelectLevel(Clone)"){
				if(interfataDeschisa == false){
					buttonPress = "Back";
					GameObject loadingScreen;
					loadingScreen = Instantiate(Resources.Load("Loading")) as GameObject;
					loadingScreen.transform.parent = GameObject.Find("Main Camera").transform;
					loadingScreen.transform.localPosition = new Vector3(0,0,0.4f);
					loadingScreen.transform.localEulerAngles = Vector3.zero;
					loadingScreen.transform.localScale = new Vector3(0.064f,0.06f,0.06f);
				}
			}

			// On the title screen Escape opens the exit prompt and hides the title art, as the
			// sound menu does; No shows the art again.
			if(gameObject.GetComponent<GeneralScript>().currentInterface == "TitleScreen" && interfataDeschisa == false){
				exitScreen = Instantiate(Resources.Load("ExitScreen")) as GameObject;
				exitScreen.transform.parent = GameObject.Find("Main Camera").transform;
				exitScreen.transform.localPosition = new Vector3(0f,0f,0.4f);
				exitScreen.transform.localRotation = new Quaternion(0,0,0,0);
				titleAlignLeft = GameObject.Find("Left");
				titleAlignLeft.SetActive(false);
				titleAlignRight = GameObject.Find("Right");
				titleAlignRight.SetActive(false);
				flare1 = GameObject.Find("Flare1");
				flare1.SetActive(false);
				flare2 = GameObject.Find("Flare2");
				flare2.SetActive(false);
				// Setting the flag stops a second Escape from running this block again. On a
				// second run, Find would return null for the art that is now inactive, and the
				// SetActive calls would throw.
				interfataDeschisa = true;
			}
		}

		if(!generalScript.isPc)	{

			
			// The mobile branch looks only at the first touch.
			if(Input.touchCount > 0){
				Touch touch = Input.GetTouch(0);
				RaycastHit hit; 			
				
				Ray raycast = mainCamera.camera.ScreenPointToRay(touch.position);
				// Shifting 1 by the layer index builds the mask, so only colliders on that layer
				// can be hit.
				if (Physics.Raycast(raycast, out hit,Mathf.Infinity,1 << LayerMask.NameToLayer("ButoaneInterfete"))) {
					if (Input.GetTouch(0).phase == TouchPhase.Began){
						pozitieInitiala = touch.position;
					}									
					// A press must move less than 30 pixels to count as a tap. Example: a touch
					// from (100,200) to (110,215) moves about 18 pixels and fires, while one
					// ending at (140,200) moves 40 and does nothing.
					if(Input.GetTouch(0).phase == TouchPhase.Ended && Vector2.Distance(pozitieInitiala, touch.position) < 30F){

						buttonPress = hit.collider.name.Substring(hit.collider.name.IndexOf("_")+1);
						if(hit.collider.name.Contains("play")){
								playButton = true;								
							}
						// Any name containing "play" or an underscore counts as a navigation
						// button, which plays the click sound and shows a loading screen. The
						// collider named loading is excluded, since a hit on it would otherwise
						// put another loading screen on top.
						if(hit.collider.name.Contains("play")||hit.collider.name.Contains("_"))
   						{
								if(hit.collider.name != "loading"){
									// The click is queued even when effects are muted and is
									// followed at once by stopFxSounds. The same pair comes before
									// each handled button below.
									GeneralScript.soundManagerRef.AddFxSound("hitbutton",false,1F);
									if(stopFx == 1){
										GeneralScript.soundManagerRef.stopFxSounds();
									}
									GameObject loadingScreen;					

									loadingScreen = Instantiate(Resources.Load("Loading")) as GameObject;
									loadingScreen.transform.parent = GameObject.Find("Main Camera").transform;
									loadingScreen.transform.localPosition = new Vector3(0,0,0.4f);
									loadingScreen.transform.localEulerAngles = Vector3.zero;
									loadingScreen.transform.localScale = new Vector3(0.064f,0.06f,0.06f);

									
									

								}
   						}

   						if(hit.collider.name == "CloseButton"){


   						}

   						// Removes the intro overlay, sets generalScript.firstTime to 0 and clears
   						// the overlay flag so Escape works again.
   						if(hit.collider.name == "CloseIntro"){
   							GeneralScript.soundManagerRef.AddFxSound("hitbutton",false,1F);
									if(stopFx == 1){
										GeneralScript.soundManagerRef.stopFxSounds();
									}
   							Destroy(GameObject.Find("Intro(Clone)"));
   							generalScript.firstTime = 0;
							interfataDeschisa = false;


   						}


   						// Uses the toggle references cached when OptionsButton opened the audio
   						// menu. It swaps which of the pair is visible and stops the looping
   						// sounds.
   						if(hit.collider.name == "StopMusic"){
   							GeneralScript.soundManagerRef.AddFxSound("hitbutton",false,1F);
									if(stopFx == 1){
										GeneralScript.soundManagerRef.stopFxSounds();
									}
							stopMusic = 1;
							soundManager.stopLoopSounds();
							musicButonStop.SetActive(false);
							musicButonPlay.SetActive(true);

						}

						// Sets the flag to 1, swaps the visible button and stops engine and effect
						// sounds. PlayFx sets the flag to 0 and starts both again.
						if(hit.collider.name == "StopFx"){
							GeneralScript.soundManagerRef.AddFxSound("hitbutton",false,1F);
									if(stopFx == 1){
										GeneralScript.soundManagerRef.stopFxSounds();
									}
							fxButonStop.SetActive(false);
							fxButonPlay.SetActive(true);
							stopFx = 1;
							soundManager.stopEngineSounds();
							soundManager.stopFxSounds();

						}

						if(hit.collider.name == "PlayMusic"){
							GeneralScript.soundManagerRef.AddFxSound("hitbutton",false,1F);
									if(stopFx == 1){
										GeneralScript.soundManagerRef.stopFxSounds();
									}
							musicButonStop.SetActive(true);
							musicButonPlay.SetActive(false);
							stopMusic = 0;
							soundManager.playLoopSounds();

						}

						if(hit.collider.name == "PlayFx"){
							GeneralScript.soundManagerRef.AddFxSound("hitbutton",false,1F);
									if(stopFx == 1){
										GeneralScript.soundManagerRef.stopFxSounds();
									}
							fxButonStop.SetActive(true);
							fxButonPlay.SetActive(false);
							stopFx = 0;
							soundManager.playEngineSounds();
							soundManager.playFxSounds();
						}

						// Opens the audio menu 0.4 units in front of the camera. In the Level
						// interface it hides PauseMenu, and elsewhere it hides the title art,
						// keeping the references so OkSound can show them again.
						if(hit.collider.name == "OptionsButton"){
							
						GeneralScript.soundManagerRef.AddFxSound("hitbutton",false,1F);
									if(stopFx == 1){
										GeneralScript.soundManagerRef.stopFxSounds();
									}
						audioInterface = Instantiate(Resources.Load("AudioMenu"))as GameObject;
							if(gameObject.GetComponent<GeneralScript>().currentInterface == "Level"){
							audioInterface.transform.parent = GameObject.Find("Main Camera").transform;
							audioInterface.transform.localPosition = new Vector3(0f,0f,0.4f);
							audioInterface.transform.localRotation = new Quaternion(0,0,0,0);							
							pauseMenu = GameObject.Find("PauseMenu");
							pauseMenu.SetActive(false);
							
							}else{

							audioInterface.transform.parent = GameObject.Find("Main Camera").transform;
							audioInterface.transform.localPosition = new Vector3(0f,0f,0.4f);
							audioInterface.transform.localRotation = new Quaternion(0,0,0,0);

								titleAlignLeft = GameObject.Find("Left");
								titleAlignLeft.SetActive(false);
								titleAlignRight = GameObject.Find("Right");
								titleAlignRight.SetActive(false);
								flare1 = GameObject.Find("Flare1");
								flare1.SetActive(false);
								flare2 = GameObject.Find("Flare2");
								flare2.SetActive(false);
							}

							interfataDeschisa = true;
							// The toggles are found right after the menu is created, while all
							// four are still active, and then one of each pair is hidden to match
							// the flags. Example: stopMusic 1 and stopFx 0 leave PlayMusic and
							// StopFx visible.
							musicButonStop = GameObject.Find("StopMusic");
						    fxButonStop = GameObject.Find("StopFx");
						    musicButonPlay = GameObject.Find("PlayMusic");
						    fxButonPlay = GameObject.Find("PlayFx");

						    if(stopMusic== 1){
						    	musicButonStop.SetActive(false);
								musicButonPlay.SetActive(true);
						    }else{
						    	musicButonStop.SetActive(true);
								musicButonPlay.SetActive(false);
						    }
						    if(stopFx==1){
						    	fxButonStop.SetActive(false);
								fxButonPlay.SetActive(true);

						    }else{
						    	fxButonStop.SetActive(true);
								fxButonPlay.SetActive(false);
						    }
						}

						// Closes the audio menu, saves both flags and shows whatever OptionsButton
						// hid. It chooses again by currentInterface, so the interface must not
						// change while the menu is open, or it would reactivate references that
						// were never set.
						if(hit.collider.name == "OkSound"){
							
							GeneralScript.soundManagerRef.AddFxSound("hitbutton",false,1F);
									if(stopFx == 1){
										GeneralScript.soundManagerRef.stopFxSounds();
									}
							Destroy(GameObject.Find("AudioMenu(Clone)"));
							PlayerPrefs.SetInt("stopFx",stopFx);
						PlayerPrefs.SetInt("stopMusic",stopMusic);
							
							if(gameObject.GetComponent<GeneralScript>().currentInterface == "Level"){
								pauseMenu.SetActive(true);
							}else{
							titleAlignLeft.SetActive(true);
							titleAlignRight.SetActive(true);
							flare1.SetActive(true);
							flare2.SetActive(true);
							}
							interfataDeschisa = false;
						}

						if(hit.collider.name == "No"){
							
							GeneralScript.soundManagerRef.AddFxSound("hitbutton",false,1F);
									if(stopFx == 1){
										GeneralScript.soundManagerRef.stopFxSounds();
									}
							Destroy(GameObject.Find("ExitScreen(Clone)"));
							// Closing the exit screen shows the title art that Escape hid when it
							// opened.
							titleAlignLeft.SetActive(true);
							titleAlignRight.SetActive(true);
							flare1.SetActive(true);
							flare2.SetActive(true);
							interfataDeschisa = false;
						}

						// Quits through Application.Quit, which has no effect in the editor.
						if(hit.collider.name == "Yes"){
							
							GeneralScript.soundManagerRef.AddFxSound("hitbutton",false,1F);
									if(stopFx == 1){
										GeneralScript.soundManagerRef.stopFxSounds();
									}
							Application.Quit();
						}

						// Ends a hint by clearing GeneralScript.hintIsActive, which lets
						// BotManager wake nearby bots on its next check, and by clearing
						// CarController.stopCar before removing the hint object. No click sound
						// plays here.
						if(hit.collider.name == "CloseHint"){							
							GeneralScript.hintIsActive = false;
							CarController.stopCar = false;
							Destroy(GameObject.Find("Hint(Clone)"));
						}

						if(hit.collider.name == "FacebookBtn"){
							GeneralScript.soundManagerRef.AddFxSound("hitbutton",false,1F);
									if(stopFx == 1){
										GeneralScript.soundManagerRef.stopFxSounds();
									}

						}

						if(hit.collider.name =="GetFreeCoins"){
							
							GeneralScript.soundManagerRef.AddFxSound("hitbutton",false,1F);
									if(stopFx == 1){
										GeneralScript.soundManagerRef.stopFxSounds();
									}
						}

						// Posts a fixed promotional message with a store link through TwitterSNS.
						if(hit.collider.name == "TwitterBtn"){							
							GeneralScript.soundManagerRef.AddFxSound("hitbutton",false,1F);
									if(stopFx == 1){
										GeneralScript.soundManagerRef.stopFxSounds();
									}
							TwitterSNS.Instance().PostMessage("Become one of the Mafia Family as you prove yourself in some driving/parking missions of Mafia Driving Menace game!","https://play.google.com/store/apps/details?id=com.example.game");

						}

				}

							}else{

							}
			}
		}else{
			// On PC the mouse ray is cast every frame, but buttons react only on the frame Fire1
			// is released, and there is no drag check.
			RaycastHit hit; 			
			
				Ray raycast = mainCamera.camera.ScreenPointToRay(Input.mousePosition);
				if (Physics.Raycast(raycast, out hit,Mathf.Infinity,1 << LayerMask.NameToLayer("ButoaneInterfete"))) {				
					if(Input.GetButtonUp("Fire1")){

						// Unlike the touch branch, a hit on the collider named loading leaves
						// buttonPress unchanged.
						if(hit.collider.name != "loading"){
						buttonPress = hit.collider.name.Substring(hit.collider.name.IndexOf("_")+1);
						}					
						if(hit.collider.name.Contains("play"))
						{
								playButton = true;
								
							}
						if(hit.collider.name.Contains("play")||hit.collider.name.Contains("_"))
   						{
							if(hit.collider.name != "loading"){
									GeneralScript.soundManagerRef.AddFxSound("hitbutton",false,1F);
									if(stopFx == 1){
										GeneralScript.soundManagerRef.stopFxSounds();
									}
									GameObject loadingScreen;					

									loadingScreen = Instantiate(Resources.Load("Loading")) as GameObject;
									loadingScreen.transform.parent = GameObject.Find("Main Camera").transform;
									loadingScreen.transform.localPosition = new Vector3(0,0,0.4f);
									loadingScreen.transform.localEulerAngles = Vector3.zero;
									loadingScreen.transform.localScale = new Vector3(0.064f,0.06f,0.06f);

									
									

								}
   						}

						

   						if(hit.collider.name == "StopMusic"){
   							GeneralScript.soundManagerRef.AddFxSound("hitbutton",false,1F);
									if(stopFx == 1){
										GeneralScript.soundManagerRef.stopFxSounds();
									}
							stopMusic = 1;
							soundManager.stopLoopSounds();
							musicButonStop.SetActive(false);
							musicButonPlay.SetActive(true);

						}

						if(hit.collider.name == "StopFx"){
							GeneralScript.soundManagerRef.AddFxSound("hitbutton",false,1F);
									if(stopFx == 1){
										GeneralScript.soundManagerRef.stopFxSounds();
									}
							fxButonStop.SetActive(false);
							fxButonPlay.SetActive(true);
							stopFx = 1;
							soundManager.stopEngineSounds();
							soundManager.stopFxSounds();

						}

						if(hit.collider.name == "PlayMusic"){
							GeneralScript.soundManagerRef.AddFxSound("hitbutton",false,1F);
									if(stopFx == 1){
										GeneralScript.soundManagerRef.stopFxSounds();
									}
							musicButonStop.SetActive(true);
							musicButonPlay.SetActive(false);
							stopMusic = 0;
							soundManager.playLoopSounds();

						}

						if(hit.collider.name == "PlayFx"){
							GeneralScript.soundManagerRef.AddFxSound("hitbutton",false,1F);
									if(stopFx == 1){
										GeneralScript.soundManagerRef.stopFxSounds();
									}
							fxButonStop.SetActive(true);
							fxButonPlay.SetActive(false);
							stopFx = 0;
							soundManager.playEngineSounds();
							soundManager.playFxSounds();
						}

						if(hit.collider.name == "CloseButton"){


   						}

						if(hit.collider.name == "CloseIntro"){
   							GeneralScript.soundManagerRef.AddFxSound("hitbutton",false,1F);
									if(stopFx == 1){
										GeneralScript.soundManagerRef.stopFxSounds();
									}
   							Destroy(GameObject.Find("Intro(Clone)"));
   							generalScript.firstTime = 0;
							interfataDeschisa = false;


   						}

						if(hit.collider.name == "OptionsButton"){
							
						GeneralScript.soundManagerRef.AddFxSound("hitbutton",false,1F);
									if(stopFx == 1){
										GeneralScript.soundManagerRef.stopFxSounds();
									}
						audioInterface = Instantiate(Resources.Load("AudioMenu"))as GameObject;
							if(gameObject.GetComponent<GeneralScript>().currentInterface == "Level"){
							audioInterface.transform.parent = GameObject.Find("Main Camera").transform;
							audioInterface.transform.localPosition = new Vector3(0f,0f,0.4f);
							audioInterface.transform.localRotation = new Quaternion(0,0,0,0);
							
							pauseMenu = GameObject.Find("PauseMenu");
							pauseMenu.SetActive(false);
							
							}else{

							audioInterface.transform.parent = GameObject.Find("Main Camera").transform;
							audioInterface.transform.localPosition = new Vector3(0f,0f,0.4f);
							audioInterface.transform.localRotation = new Quaternion(0,0,0,0);
								
								titleAlignLeft = GameObject.Find("Left");
								titleAlignLeft.SetActive(false);
								titleAlignRight = GameObject.Find("Right");
								titleAlignRight.SetActive(false);
								flare1 = GameObject.Find("Flare1");
								flare1.SetActive(false);
								flare2 = GameObject.Find("Flare2");
								flare2.SetActive(false);
							}

							interfataDeschisa = true;
							musicButonStop = GameObject.Find("StopMusic");
						    fxButonStop = GameObject.Find("StopFx");
						    musicButonPlay = GameObject.Find("PlayMusic");
						    fxButonPlay = GameObject.Find("PlayFx");

						    if(stopMusic== 1){
						    	musicButonStop.SetActive(false);
								musicButonPlay.SetActive(true);
						    }else{
						    	musicButonStop.SetActive(true);
								musicButonPlay.SetActive(false);
						    }
						    if(stopFx==1){
						    	fxButonStop.SetActive(false);
								fxButonPlay.SetActive(true);

						    }else{
						    	fxButonStop.SetActive(true);
								fxButonPlay.SetActive(false);
						    }
						}

						if(hit.collider.name == "OkSound"){
							
							GeneralScript.soundManagerRef.AddFxSound("hitbutton",false,1F);
									if(stopFx == 1){
										GeneralScript.soundManagerRef.stopFxSounds();
									}
							Destroy(GameObject.Find("AudioMenu(Clone)"));
							PlayerPrefs.SetInt("stopFx",stopFx);
						PlayerPrefs.SetInt("stopMusic",stopMusic);
							
							if(gameObject.GetComponent<GeneralScript>().currentInterface == "Level"){
								pauseMenu.SetActive(true);
							}else{
							titleAlignLeft.SetActive(true);
							titleAlignRight.SetActive(true);
							flare1.SetActive(true);
							flare2.SetActive(true);
							}
							interfataDeschisa = false;
						}

						if(hit.collider.name == "No"){
							
							GeneralScript.soundManagerRef.AddFxSound("hitbutton",false,1F);
									if(stopFx == 1){
										GeneralScript.soundManagerRef.stopFxSounds();
									}
							Destroy(GameObject.Find("ExitScreen(Clone)"));
							titleAlignLeft.SetActive(true);
							titleAlignRight.SetActive(true);
							flare1.SetActive(true);
							flare2.SetActive(true);
							interfataDeschisa = false;
						}

						if(hit.collider.name == "Yes"){
							
							GeneralScript.soundManagerRef.AddFxSound("hitbutton",false,1F);
									if(stopFx == 1){
										GeneralScript.soundManagerRef.stopFxSounds();
									}
							Application.Quit();
						}

						if(hit.collider.name == "CloseHint"){							
							GeneralScript.hintIsActive = false;
							CarController.stopCar = false;
							Destroy(GameObject.Find("Hint(Clone)"));
						}

						// On PC the link buttons send the page that hosts the game to another
						// address through Application.ExternalEval and log a matching design
						// event.
						if(hit.collider.name == "FacebookBtn"){

							Application.ExternalEval("parent.location.href='https://www.facebook.com/examplestudio'");
							GA.API.Design.NewEvent("Facebook:Web");

						}

						if(hit.collider.name == "MoreGamesTitle"){

							Application.ExternalEval("parent.location.href='http://www.moregames.example/?utm_source="+WWW.EscapeURL(url ?? string.Empty)+"&utm_medium=more-games-titleScreen&utm_campaign=mafia-driving-menace'");
							GA.API.Design.NewEvent("MoreGames:Title");

						}
						if(hit.collider.name == "MoreGamesInGame"){

							Application.ExternalEval("parent.location.href='http://www.moregames.example/?utm_source="+WWW.EscapeURL(url ?? string.Empty)+"&utm_medium=more-games-inGame&utm_campaign=mafia-driving-menace'");
							GA.API.Design.NewEvent("MoreGames:InGame");
						}

						if(hit.collider.name == "MoreGamesSelect"){

							Application.ExternalEval("parent.location.href='http://www.moregames.example/?utm_source="+WWW.EscapeURL(url ?? string.Empty)+"&utm_medium=more-games-selectLevel&utm_campaign=mafia-driving-menace'");
							GA.API.Design.NewEvent("MoreGames:LostScreen");
						}

						if(hit.collider.name == "LogoButton"){

							Application.ExternalEval("parent.location.href='http://www.moregames.example/?utm_source="+WWW.EscapeURL(url ?? string.Empty)+"&utm_medium=more-games-logo&utm_campaign=mafia-driving-menace'");
							GA.API.Design.NewEvent("Logo");
						}

						if(hit.collider.name == "GooglePlay"){
							Application.ExternalEval("parent.location.href='https://play.google.com/store/apps/details?id=com.example.game'");
							GA.API.Design.NewEvent("Google Play");
						}

						
					}
					
				}
				else{

				}

		}
	}

	 void OnLevelWasLoaded(int iLevel) {
		
	}
}
