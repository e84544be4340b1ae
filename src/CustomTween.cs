/*
 * Wraps iTween so callers pass plain parameters and a tween-type string, and builds the Hashtable
 * of arguments from them. Every tween sends its completion callback to a method on this same
 * GameObject. LoadingAnimationComplete is one such callback: it reads shared flags on
 * GeneralScript and ButtonsManager and then either swaps the menu prefab parented to the main
 * camera or loads a level scene. OnLevelWasLoaded rebuilds the title screen or the level-select
 * screen after scene index 2 loads, and restarts the menu music. Start caches the three components
 * that both callbacks use, so neither callback works before Start has run.
 */
using UnityEngine;
using System.Collections;

public class CustomTween : MonoBehaviour {
	
	private GeneralScript generalScript;
    private ButtonsManager buttonsManager;
    private SoundManager soundManager;
    public static string test = "CEVAAAAAAAAAAA";

    // Use this for initialization
	void Start () {
        // All three components come from the one object named "GeneralScript".
        // LoadingAnimationComplete and OnLevelWasLoaded dereference these fields without null
        // checks.
        generalScript = GameObject.Find("GeneralScript").GetComponent<GeneralScript>();
        buttonsManager = GameObject.Find("GeneralScript").GetComponent<ButtonsManager>();
        soundManager = GameObject.Find("GeneralScript").GetComponent<SoundManager>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	//Custom Tween
	internal bool CustomTweenType(string tweenType = "MoveTo", GameObject objToTween = null, float customX = 1.0f, float customY = 1.0f, float customZ = 0.01f, float customTime = 1f, string easeType = "linear", bool isLocal = false, string OnCompleteMethod = "OnCompleteTween", float customTweenDelay = 0, string customTweenName = "")
	{
		// x, y and z are read by whichever iTween method the switch picks: a position for Move, a
		// scale for Scale and Euler angles for Rotate.
		var args = new Hashtable();
        args.Add("x", customX);
        args.Add("y", customY);
        args.Add("z", customZ);
        args.Add("time", customTime);
		// With ignoretimescale set, the tween keeps running while Time.timeScale is 0, so menu
		// animations still play when the game is paused.
		args.Add("ignoretimescale", true);
        args.Add("delay", customTweenDelay);
		args.Add("name", customTweenName);
        args.Add("easetype", easeType);
		args.Add("islocal", isLocal);
        args.Add("oncomplete", OnCompleteMethod);
 		// iTween calls the method named by OnCompleteMethod on this GameObject, not on objToTween,
 		// so a component on this object must define that method.
 		args.Add("oncompletetarget", this.gameObject);
		
		switch(tweenType)
		{
			case "MoveTo":
			iTween.MoveTo(objToTween,args);
			return true;
			
			case "ScaleTo":
			iTween.ScaleTo(objToTween,args);
			return true;
			
			case "MoveFrom":
			iTween.MoveFrom(objToTween,args);
			return true;
			
			case "ScaleFrom":
			iTween.ScaleFrom(objToTween,args);
			return true;
			
			case "RotateTo":
			iTween.RotateTo(objToTween,args);
			return true;
			
			case "RotateFrom":
			iTween.RotateFrom(objToTween,args);
			return true;
			
			case "RotateBy":
			iTween.RotateBy(objToTween,args);
			return true;
			
			// An unrecognised type string still starts a MoveTo but returns false, so the caller
			// can detect the fallback.
			default:
			iTween.MoveTo(objToTween,args);
			return false;
		}
	}
	
	
	internal void CustomMoveTo(Vector3[] customPath,GameObject objToTween = null, float customTime = 1f, string easeType = "linear", string OnCompleteMethod = "OnCompleteTween")
	{
		// A one-element path becomes a single "position" target, and a longer array becomes a
		// "path" through its points. A null array throws on Length. This variant sets no delay,
		// name or islocal keys.
		var args = new Hashtable();
		if( customPath.Length == 1 ){
	        args.Add("position", customPath[0] );
		} else {
	        args.Add("path", customPath);
		}
        args.Add("time", customTime);
		args.Add("ignoretimescale", true);
        args.Add("easetype", easeType);
		args.Add("oncomplete", OnCompleteMethod);
 		args.Add("oncompletetarget", this.gameObject);
        
		iTween.MoveTo(objToTween,args);
	}
	
	
	internal bool CustomFadeType(string tweenType = "FadeTo", GameObject objToTween = null, float customAlpha = 1.0f, float customTime = 1f, string easeType = "linear", string OnCompleteMethod = "OnCompleteTween", float customTweenDelay = 0, string customTweenName = "")
	{
		var args = new Hashtable();
        args.Add("alpha", customAlpha);
        args.Add("time", customTime);
		args.Add("ignoretimescale", true);
        args.Add("delay", customTweenDelay);
		args.Add("name", customTweenName);
        args.Add("easetype", easeType);
        args.Add("oncomplete", OnCompleteMethod);
 		args.Add("oncompletetarget", this.gameObject);
		
		switch(tweenType)
		{
			case "FadeTo":
			iTween.FadeTo(objToTween,args);
			return true;
			
			case "FadeFrom":
			iTween.FadeFrom(objToTween,args);
			return true;
			
			// Unlike the other two dispatchers, an unknown fade type starts no tween at all.
			default:
			return false;
		}
	}
	
	internal bool CustomColorTween(Color customColor,string tweenType = "ColorTo", GameObject objToTween = null, float customTime = 1f, string easeType = "linear", string OnCompleteMethod = "OnCompleteColorTween", string name = "")
	{
		var args = new Hashtable();
		args.Add("color", customColor);
        args.Add("time", customTime);
        // Colour tweens always wait a fixed 0.05 seconds before starting, and they report to
        // OnCompleteColorTween unless told otherwise.
        args.Add("delay", 0.05f);
		args.Add("ignoretimescale", true);
        args.Add("easetype", easeType);
        args.Add("oncomplete", OnCompleteMethod);
 		args.Add("oncompletetarget", this.gameObject);
		args.Add("name", name);
		
		switch (tweenType) {
			case "ColorTo":
				iTween.ColorTo(objToTween,args);
				return true;
			case "ColorFrom":
				iTween.ColorFrom(objToTween,args);
				return true;
			default:
				iTween.ColorTo(objToTween,args);
				return false;
		}		
	}
	
	void showTitle()
    {
        // Instantiate appends "(Clone)" to the names of copies, which is why the loading overlay
        // is looked up by that name here and below.
        Destroy(GameObject.Find("Loading(Clone)"));
    }
    void reclamaBottomLeft()
    {
        
    }
    void reclamaBottomCenter()
    {
        
    }
    void LoadingAnimationComplete()
    {

        // LoadingAnimation names this method as its MoveTo callback, so it runs when the loading
        // slide finishes. It checks pausePress first, then playButton, and only then the
        // buttonPress string.
        if (generalScript.pausePress)
        {
            Application.LoadLevel("Interfaces");
        }
        else
        {
            if (!buttonsManager.playButton)
            {
                if (buttonsManager.buttonPress == "Continue")
                {
                    // The current interface is found by its prefab name plus "(Clone)". For
                    // example, "TitleScreen" finds "TitleScreen(Clone)". currentInterface is
                    // updated right after so the next swap can find the new instance.
                    Destroy(GameObject.Find(generalScript.currentInterface + "(Clone)"));

                    generalScript.currentInterface = "SelectLevel";
                    
                    GameObject select;

                    select = Instantiate(Resources.Load("SelectLevel")) as GameObject;
                    // Parenting to the main camera keeps the menu in view. A local position of
                    // (0,0,1) puts it one unit in front of the camera.
                    select.transform.parent = GameObject.Find("Main Camera").transform;
                    select.transform.localPosition = new Vector3(0, 0, 1);
                    select.transform.localEulerAngles = Vector3.zero;
                    Destroy(GameObject.Find("Loading(Clone)"));
                    // This releases the assets loaded through Resources.Load that are no longer
                    // referenced after the old interface was destroyed.
                    Resources.UnloadUnusedAssets();
                }
                if (buttonsManager.buttonPress == "Arcade")
                {

                    Destroy(GameObject.Find(generalScript.currentInterface + "(Clone)"));

                    generalScript.currentInterface = "SelectLevel";
                    
                    GameObject select;

                    select = Instantiate(Resources.Load("SelectLevel")) as GameObject;
                    select.transform.parent = GameObject.Find("Main Camera").transform;
                    select.transform.localPosition = new Vector3(0, 0, 1);
                    select.transform.localEulerAngles = Vector3.zero;
                    Destroy(GameObject.Find("Loading(Clone)"));
                    
                    // On a first run, the Intro prefab is placed over the level select and
                    // buttonsManager.interfataDeschisa is set to true.
                    if(generalScript.firstTime==1)
                    {
                        GameObject intro;
                        intro = Instantiate(Resources.Load("Intro")) as GameObject;
                        intro.transform.parent = GameObject.Find("Main Camera").transform;
                        intro.transform.localPosition = Vector3.zero;
                        intro.transform.localEulerAngles = Vector3.zero;
                        buttonsManager.interfataDeschisa = true;
                    }
                    
                    Resources.UnloadUnusedAssets();
                }
                if (buttonsManager.buttonPress == "PlaySelect")
                {

                    
                    
                    Destroy(GameObject.Find(generalScript.currentInterface + "(Clone)"));

                    // SelectBike is created without a parent. The Back branch from CarSelect
                    // destroys it again by its clone name.
                    Instantiate(Resources.Load("SelectBike"));
                    GameObject carSelect;

                    carSelect = Instantiate(Resources.Load("CarSelect")) as GameObject;
                    carSelect.transform.parent = GameObject.Find("Main Camera").transform;
                    carSelect.transform.localPosition = Vector3.zero;
                    carSelect.transform.localEulerAngles = Vector3.zero;
                    generalScript.currentInterface = "CarSelect";
                    Destroy(GameObject.Find("Loading(Clone)"));
                    Resources.UnloadUnusedAssets();
                }
                if (buttonsManager.buttonPress == "Back")
                {
                    // Back from CarSelect returns to SelectLevel and removes both car-select
                    // objects. Back from any other interface returns to the title screen.
                    if (generalScript.currentInterface == "CarSelect")
                    {
                        Destroy(GameObject.Find(generalScript.currentInterface + "(Clone)"));
                        Destroy(GameObject.Find("SelectBike(Clone)"));
                        generalScript.currentInterface = "SelectLevel";

                        GameObject select;

                        select = Instantiate(Resources.Load("SelectLevel")) as GameObject;
                        select.transform.parent = GameObject.Find("Main Camera").transform;
                        select.transform.localPosition = new Vector3(0, 0, 1);
                        select.transform.localEulerAngles = Vector3.zero;
                        
                        Destroy(GameObject.Find("Loading(Clone)"));
                    }
                    else
                    {
                        Destroy(GameObject.Find(generalScript.currentInterface + "(Clone)"));
                        generalScript.currentInterface = "TitleScreen";
                        // This fixed camera pose is the same one OnLevelWasLoaded sets for the
                        // title screen, so change both together.
                        GameObject.Find("Main Camera").transform.position = new Vector3(-2.268342f, 0.453996f, 1.232891f);
                        GameObject.Find("Main Camera").transform.rotation = Quaternion.Euler(new Vector3(12.93f, 0f, 0.4361972f));
                        GameObject title;

                        title = Instantiate(Resources.Load("TitleScreen")) as GameObject;
                        title.transform.parent = GameObject.Find("Main Camera").transform;
                        title.transform.localPosition = Vector3.zero;
                        title.transform.localEulerAngles = Vector3.zero;
                        Destroy(GameObject.Find("Loading(Clone)"));
                    }
                    Resources.UnloadUnusedAssets();
                }
            }
            else
            {
                // Every branch loads "Level" plus currentLevel. For example, currentLevel 3 loads
                // "Level3". Only RestartLevel also sets buttonPress to "Pressed".
                if(buttonsManager.buttonPress=="RestartLevel")
                {
                    Application.LoadLevel("Level"+GeneralScript.currentLevel);
                    buttonsManager.buttonPress = "Pressed";
                }
                else if(buttonsManager.buttonPress=="Start")
                {
                        Application.LoadLevel("Level" + GeneralScript.currentLevel);
                }
                else
                {
                    Application.LoadLevel("Level" + GeneralScript.currentLevel);
                }

                // Clearing playButton routes the next loading completion back through the menu
                // branch. The statements after LoadLevel still run within this call.
                buttonsManager.playButton = false;

                Resources.UnloadUnusedAssets();
            }
        }
    }
    void OnLevelWasLoaded(int iLevel)
    {
        // Only build index 2 is handled. Loads of other scenes leave every field unchanged.
        if (iLevel == 2)
        {
            print(iLevel);
            // The camera is looked up again in the newly loaded scene and handed to ButtonsManager
            // before any prefab is parented to it.
            buttonsManager.setCamera(GameObject.Find("Main Camera"));
            // The title screen is rebuilt only when currentInterface holds the literal
            // "TitleScreen(Clone)". Any other value, including plain "TitleScreen", leads to the
            // level-select branch.
            if (generalScript.currentInterface == "TitleScreen(Clone)")
            {
                generalScript.currentInterface = "TitleScreen";
                GameObject.Find("Main Camera").transform.position = new Vector3(-2.268342f, 0.453996f, 1.232891f);
                GameObject.Find("Main Camera").transform.rotation = Quaternion.Euler(new Vector3(12.93f, 0f, 0.4361972f));
                GameObject title;

                title = Instantiate(Resources.Load("TitleScreen")) as GameObject;
                title.transform.parent = GameObject.Find("Main Camera").transform;
                title.transform.localPosition = Vector3.zero;
                title.transform.localEulerAngles = Vector3.zero;


                // Menu music is always started first and then stopped straight away if stopMusic
                // is 1, so the stop call must stay after the add.
                soundManager.AddLoopSound("MenuSound", true,1,true);
                if (buttonsManager.stopMusic == 1)
                {
                    soundManager.stopLoopSounds();
                }

            }
            else
            {
                generalScript.currentInterface = "SelectLevel";

                GameObject select;

                select = Instantiate(Resources.Load("SelectLevel")) as GameObject;
                select.transform.parent = GameObject.Find("Main Camera").transform;
                select.transform.localPosition = new Vector3(0, 0, 1);
                select.transform.localEulerAngles = Vector3.zero;

                soundManager.AddLoopSound("MenuSound", true,1,true);
                if (buttonsManager.stopMusic == 1)
                {
                    soundManager.stopLoopSounds();
                }
            }

            // Clearing pausePress stops the next loading completion from reloading the
            // "Interfaces" scene.
            generalScript.pausePress = false;
        }
    }

    void OnApplicationPause(bool stare)
    {
    }
}
