/*
 * Plays the game's audio through up to five AudioSources, creating each one on the "Main Camera"
 * object the first time a clip is requested for it. The static volumes and soundOn are shared by
 * every instance and are toggled by SetSoundState. Public calls load clips, start playback or
 * raise flags such as fadeOutLoop, fadeOutFx, fadeOutEngine, fadeIn and startNewLoop. Update then
 * advances those fades one frame at a time. When no fade or mute is running, Update copies the
 * static volumes onto the loop, fx and engine sources. MuteAllSounds sets stopAllSounds and
 * ResumeAllSounds clears it; while it is set, fade-ins end and the volume copy is skipped.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {
	public static float managerFxVolume;
	public static float managerEngineVolume;
	public static float managerSoundVolume;
	public static bool soundOn;

	public AudioSource loopAudioSource;
	public AudioSource fxAudioSource;
	public AudioSource fxCollisionAudioSource;
	public AudioSource engineAudioSource;
	public AudioSource policeAudioSource;
	public float fadeInTime;
	public float fadeOutTime;
	bool fadeOutLoop;
	bool fadeIn ;
	Object soundName ;
	/// <summary>
	/// Clip queued for the loop source; StartLoopSound assigns it either at once or later from
	/// Update, so it must be loaded before a queued fade-out ends.
	/// </summary>
	Object loopSoundName;
	/// <summary>
	/// Fade-in ceiling factor from AddLoopSound, multiplied by the master volume in FadeInSound.
	/// </summary>
	float maxVolume;
	/// <summary>
	/// Set by FadeOutSound when a source finishes fading; together with startNewLoop it lets Update
	/// start the queued loop.
	/// </summary>
	bool fadeOutComplete;
	bool startNewLoop ;
	bool stopAllSounds;
	bool fadeOutFx;
	bool fadeOutEngine;
	
	/// <summary>
	/// Flips soundOn. Turning it on gives 0.5 fx, 0.4 loop and 0.3 engine volume, and Update
	/// applies these on its next idle frame.
	/// </summary>
	public static void SetSoundState () {
		soundOn = !soundOn;
		if(soundOn) {
			managerFxVolume = 0.5f;
			managerSoundVolume = 0.4f;
			managerEngineVolume = 0.3f;
		}
		else {
			managerFxVolume = 0;
			managerSoundVolume = 0;
		}
	}

	void Start () {
		// Sound is turned on once; an extra instance leaves it as it is.
		if(!soundOn)
			SetSoundState();
		fadeInTime = 5;
		fadeOutTime = 1;
	}

	void Update () {
		if(fadeOutLoop)
			FadeOutSound(loopAudioSource,fadeOutTime);
		if(fadeOutFx)
			FadeOutSound(fxAudioSource,fadeOutTime);
		if(fadeOutEngine)
			FadeOutSound(engineAudioSource,fadeOutTime);
		
		if(fadeIn)
			FadeInSound(loopAudioSource, fadeInTime);		
		
		// A queued loop starts only after the loop's own fade-out has ended, which then
		// triggers a fade-in of the new clip.
		if(fadeOutComplete && startNewLoop && !fadeOutLoop){
			fadeOutComplete = false;
			startNewLoop = false;
			fadeIn = true;
			StartLoopSound(true);
		}
		// When nothing is fading or muted, volumes are overwritten from the static settings every
		// frame, so volumes set by AddFxSound or playFxSounds hold only until the next such frame.
		if(!fadeIn  && !fadeOutLoop && !stopAllSounds && !fadeOutFx && !fadeOutEngine) {

			if(fxAudioSource)
				fxAudioSource.volume = managerFxVolume;
			if(engineAudioSource)
				engineAudioSource.volume = managerEngineVolume;


			if(loopAudioSource)
				loopAudioSource.volume = managerSoundVolume;
		}
		
	}

	/// <summary>
	/// Loads an AudioClip from Resources. An empty folderName reads soundName at the root;
	/// otherwise it reads "folderName/soundName", so ("Engine", "Sounds") loads "Sounds/Engine". A
	/// missing clip yields null.
	/// </summary>
	public Object LoadSoundByName(string soundName, string folderName = "") {
		Object RetSound = null;
		if (folderName == string.Empty) {
			try {
				RetSound = Resources.Load(soundName, typeof(AudioClip));
			}
			catch {
				Debug.Log("Error loading " + soundName);
			}
		}
		else {
			try {
				RetSound = Resources.Load(folderName + "/" + soundName, typeof(AudioClip));
			}
			catch {
				Debug.Log("Error loading texture " + soundName + " in folder " + folderName);
			}
		}
		
		return RetSound;
	}

	/// <summary>
	/// If a loop is already playing it is faded out first and the new clip starts with a fade-in
	/// once that finishes. Otherwise it starts at once and fades in. Without _fadeIn it starts at
	/// once at its volume.
	/// </summary>
	public void AddLoopSound(string sound, bool _fadeIn = true, float _maxVolume = 1,bool loop = true) {

		try {
			// The clip is only stored here; StartLoopSound reads loopSoundName now or later.
			loopSoundName = LoadSoundByName(sound,"Sounds");
			maxVolume = _maxVolume;
			if(loopAudioSource == null) {
				loopAudioSource = GameObject.Find("Main Camera").AddComponent<AudioSource>();
				loopAudioSource.playOnAwake = false;
			}

			// While muted, the volume stays at the 0 that MuteAllSounds set.
			if(!stopAllSounds)
				loopAudioSource.volume = _maxVolume * managerSoundVolume;

			if(!_fadeIn)
				StartLoopSound(loop);
			else if(loopAudioSource.isPlaying){
				// The old clip keeps playing until FadeOutSound stops it; Update then sees all
				// three flags and starts the new clip.
				fadeOutLoop = true;
				fadeOutComplete = false;
				startNewLoop = true;
			}
			else{
				// FadeInSound raises the volume from 0 up to maxVolume times managerSoundVolume.
				loopAudioSource.volume = 0;
				fadeIn = true;
				StartLoopSound(loop);
			}
		}
		catch {
			Debug.Log("something is wrong with " + sound);
		}
	}

	public void AddEngineSound(string sound, bool loop = true) {
		
		try {
			soundName = LoadSoundByName(sound,"Sounds");
			if(engineAudioSource == null) {
				engineAudioSource = GameObject.Find("Main Camera").AddComponent<AudioSource>();
			}
			// A null from a failed load casts without error and leaves the source with no clip.
			engineAudioSource.clip = (AudioClip) soundName;
			engineAudioSource.loop = loop;
			engineAudioSource.playOnAwake = true;
			engineAudioSource.Play();
		}
		catch {
			Debug.Log("something is wrong with " + sound);
		}
	}
	public void AddPoliceSound(string sound, bool loop = true) {
		
		try {
			soundName = LoadSoundByName(sound,"Sounds");
			if(policeAudioSource == null) {
				policeAudioSource = GameObject.Find("Main Camera").AddComponent<AudioSource>();
			}
			policeAudioSource.clip = (AudioClip) soundName;
			policeAudioSource.loop = loop;
			policeAudioSource.playOnAwake = true;
			policeAudioSource.Play();
		}
		catch {
			Debug.Log("something is wrong with " + sound);
		}
	}

	public void AddFxSound(string sound, bool loop = false, float _maxVolume = 1) {
	
		try {
			soundName = LoadSoundByName(sound,"Sounds");
			if(fxAudioSource == null) {
				fxAudioSource = GameObject.Find("Main Camera").AddComponent<AudioSource>();
			}
			fxAudioSource.clip = (AudioClip) soundName;
			fxAudioSource.volume = 0;
			fxAudioSource.loop = loop;
			fxAudioSource.volume = _maxVolume * managerSoundVolume;
			fxAudioSource.Play();
		}
		catch {

		}
	}

	public void AddFxCollisionSound(string sound, bool loop = true, float _maxVolume = 1) {
	
		try {
			soundName = LoadSoundByName(sound,"Sounds");
			if(fxCollisionAudioSource == null) {
				fxCollisionAudioSource = GameObject.Find("Main Camera").AddComponent<AudioSource>();
			}
			fxCollisionAudioSource.clip = (AudioClip) soundName;
			fxCollisionAudioSource.volume = 0;
			fxCollisionAudioSource.loop = loop;
			
			fxCollisionAudioSource.volume = _maxVolume * managerSoundVolume;
			fxCollisionAudioSource.Play();
		}
		catch {
						
		}
	}

	/// <summary>
	/// Needs loopAudioSource to exist, which AddLoopSound ensures before any call reaches here.
	/// </summary>
	void StartLoopSound(bool loop = true) {
		loopAudioSource.clip = (AudioClip) loopSoundName;
		loopAudioSource.loop = loop;
		loopAudioSource.Play();
	}

	
	// Tiene que estar en el update , para que suenen los efectos bien
	public void StopSoundsWithFade() {

		if(loopAudioSource != null) {
			fadeOutLoop = true;
		}

		if(fxAudioSource != null) {
			fadeOutFx = true;
		}
		if(engineAudioSource != null) {
			fadeOutEngine = true;
		}

	}

	public void MuteAllSounds() {

		// Setting stopAllSounds first stops Update from restoring volumes and ends any fade-in on
		// its next call.
		stopAllSounds = true;

		loopAudioSource.volume = 0;
		if(loopAudioSource.isPlaying)
			loopAudioSource.Pause();

		fxAudioSource.volume = 0;
		if(fxAudioSource.isPlaying)
			fxAudioSource.Pause();

		engineAudioSource.volume = 0;
		if(engineAudioSource.isPlaying)
			engineAudioSource.Pause();

		policeAudioSource.volume = 0;
		if(policeAudioSource.isPlaying)
			policeAudioSource.Pause();

	}

	public void StopAllSounds() {
		// Unlike MuteAllSounds, this leaves stopAllSounds false, so the next idle Update restores
		// the manager volumes while the loop and fx sources stay paused.
		try {
			if(loopAudioSource) {
				loopAudioSource.volume = 0;
				if(loopAudioSource.isPlaying)
					loopAudioSource.Pause();
			}

			if(fxAudioSource) {
				fxAudioSource.volume = 0;
				if(fxAudioSource.isPlaying)
					fxAudioSource.Pause();
			}
		
		}
		catch {
		
		}
	}

	public void DestroyAllSounds() {
		// Only a playing source loses its clip; a paused one keeps it.
		if(loopAudioSource) {
			loopAudioSource.volume = 0;
			if(loopAudioSource.isPlaying)
				loopAudioSource.clip = null;
		}
		if(fxAudioSource) {
			fxAudioSource.volume = 0;
			if(fxAudioSource.isPlaying)
				fxAudioSource.clip = null;
		}
		if(engineAudioSource) {
			engineAudioSource.volume = 0;
			if(engineAudioSource.isPlaying)
				engineAudioSource.clip = null;
		}
		if(policeAudioSource) {
			policeAudioSource.volume = 0;
			if(policeAudioSource.isPlaying)
				policeAudioSource.clip = null;
		}

		// Stops every AudioSource in the scene, including ones this manager did not create.
		AudioSource[] AllAudioSources = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
		foreach (AudioSource AudioS in AllAudioSources) {
			AudioS.Stop();
		}
		// Clears the fx fade so Update stops working on a stopped source; fadeOutLoop and
		// fadeOutEngine are left as they were.
		fadeOutFx = false;
	}

	public void ResumeAllSounds() {
		// Acts only after MuteAllSounds. The fx volume is set here, and the other volumes come
		// back through Update once stopAllSounds is false.
		if(stopAllSounds) {
			stopAllSounds = false;
			loopAudioSource.Play();
			fxAudioSource.volume = managerFxVolume;
			fxAudioSource.Play();
			engineAudioSource.Play();
			policeAudioSource.Play();
		}
	}


	/// <summary>
	/// Lowers the volume by deltaTime/fadeTime each frame. With fadeOutTime 1, a volume of 0.4
	/// drops below 0.1 in about 0.3 s; the source is then zeroed, stopped, its clip is cleared and
	/// its flag is reset. Any source other than the loop or fx source clears fadeOutEngine.
	/// </summary>
	void FadeOutSound(AudioSource targetAudioSource, float fadeTime) {
		if(targetAudioSource != null) {
			if(targetAudioSource.volume > 0.1) {
				targetAudioSource.volume -= Time.deltaTime / fadeTime;
			}
			else {
				targetAudioSource.volume = 0;
				// Set for whichever source finished; Update also waits for fadeOutLoop to clear
				// before starting a queued loop.
				fadeOutComplete = true;
				targetAudioSource.Stop();
				targetAudioSource.clip = null;
				if(targetAudioSource ==  loopAudioSource)
					fadeOutLoop = false;
				else if(targetAudioSource == fxAudioSource)
					fadeOutFx = false;
				else
					fadeOutEngine = false;
			}
		}
	}
		
	/// <summary>
	/// Raises the volume by deltaTime/fadeTime per frame. With fadeInTime 5, maxVolume 1 and
	/// managerSoundVolume 0.4, it climbs 0.2 per second and stops after about 2 s.
	/// </summary>
	void FadeInSound(AudioSource targetAudioSource, float fadeTime) {
		
		float _masterVolume;
		if(targetAudioSource == loopAudioSource)
			_masterVolume = managerSoundVolume;
		else 
			_masterVolume = managerFxVolume;

		// Muting ends the fade-in at once and leaves the volume where it was.
		if(!stopAllSounds) {
			if(targetAudioSource.volume < maxVolume*_masterVolume){
				targetAudioSource.volume += Time.deltaTime / fadeTime;
			}
			else {			
				fadeIn = false;
			}
		}
		else 
			fadeIn = false;
	}
	
	public void stopFxSounds() {
		if(fxAudioSource != null) {			
			fxAudioSource.Pause();
		}
	}
	public void stopFxCollisionSounds() {
		if(fxCollisionAudioSource != null) {			
			fxCollisionAudioSource.Pause();
		}
	}
	public void stopEngineSounds() {
		if(engineAudioSource != null) {			
			engineAudioSource.Pause();
		}
	}
	public void stopPoliceSounds() {
		if(policeAudioSource != null) {			
			policeAudioSource.Pause();
		}
	}
	/// <summary>
	/// The loop source is stopped rather than paused, so playLoopSounds starts its clip again from
	/// the beginning.
	/// </summary>
	public void stopLoopSounds() {
		if(loopAudioSource != null) {			
			loopAudioSource.Stop();
		}
	}
	public void playFxSounds() {
		if(fxAudioSource != null) {			
			fxAudioSource.Play();
			fxAudioSource.volume = 0.1f;
		}
	}
	public void playEngineSounds() {
		if(engineAudioSource != null) {			
			engineAudioSource.Play();
		}
	}
	public void playLoopSounds() {
		Debug.Log("PLAY MAIN SOUNDS");
		if(loopAudioSource != null) {			
			loopAudioSource.Play();
		}
	}
}
