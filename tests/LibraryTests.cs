/*
 * Checks the shared sound manager, a countdown timer and the text wrapper by starting the game
 * host, advancing frames through Run and reading the state these objects expose. Each test calls
 * Host.Start first, and the sound tests only reach the manager through
 * GeneralScript.soundManagerRef after that call. The timing checks depend on how many frames each
 * Run step advances.
 */
using UnityEngine;
using Xunit;

public class LibraryTests : GameTest
{
	[Fact]
	public void LoopSound_FadesOutIntoTheNextClip_ThenFadesIn_OrSwitchesAtOnce()
	{
		Host.Start(new string[0]);
		Run("frames 120");
		SoundManager sound = GeneralScript.soundManagerRef;
		// The test expects the loop change to wait: the menu clip stays on at first, the new clip
		// starts quietly after 20 frames, and it rises to 0.4 by 100 frames later.
		sound.AddLoopSound("GameSound", true, 1f, true);
		sound.AddFxSound("hitbutton", false, 1f); // while the loop change waits
		Assert.Equal("MenuSound", sound.loopAudioSource.clip.name);
		Run("frames 20");
		Assert.Equal("GameSound", sound.loopAudioSource.clip.name);
		Assert.True(sound.loopAudioSource.isPlaying);
		Assert.True(sound.loopAudioSource.volume < 0.1f);
		Run("frames 100");
		Assert.Equal(0.4f, sound.loopAudioSource.volume, 2);
		// With the second argument false, the test expects the clip to change within 20 frames and
		// already be at the full 0.4 volume, with no fade.
		sound.AddLoopSound("MenuSound", false, 1f, true);
		Run("frames 20");
		Assert.Equal("MenuSound", sound.loopAudioSource.clip.name);
		Assert.Equal(0.4f, sound.loopAudioSource.volume, 2);
		// A second manager, as after the first scene loads again, leaves the sound on.
		Application.LoadLevel("Start");
		Run("frames 2");
		Assert.Equal(0.4f, SoundManager.managerSoundVolume);
	}

	[Fact]
	public void SoundChannels_PlayStopMuteResumeAndDestroy()
	{
		Host.Start(new string[0]);
		SoundManager sound = GeneralScript.soundManagerRef;
		sound.AddFxSound("hitbutton", false, 1f);
		sound.AddFxCollisionSound("CarHit", false, 1f);
		sound.AddEngineSound("EngineCar");
		sound.AddPoliceSound("PoliceSiren");
		Assert.False(sound.fxCollisionAudioSource.loop);
		Assert.True(sound.engineAudioSource.isPlaying && sound.policeAudioSource.isPlaying && sound.fxAudioSource.isPlaying);
		sound.stopEngineSounds();
		sound.stopPoliceSounds();
		sound.stopFxCollisionSounds();
		Assert.False(sound.engineAudioSource.isPlaying || sound.policeAudioSource.isPlaying || sound.fxCollisionAudioSource.isPlaying);
		sound.playEngineSounds();
		sound.playFxSounds();
		Assert.Equal(0.1f, sound.fxAudioSource.volume);
		// Muting stops every source and drops the loop volume to zero, while resuming restarts the
		// loop, engine and police sources.
		sound.MuteAllSounds();
		Assert.False(sound.loopAudioSource.isPlaying || sound.fxAudioSource.isPlaying || sound.engineAudioSource.isPlaying);
		Assert.Equal(0f, sound.loopAudioSource.volume);
		sound.ResumeAllSounds();
		Assert.True(sound.loopAudioSource.isPlaying && sound.engineAudioSource.isPlaying && sound.policeAudioSource.isPlaying);
		sound.StopAllSounds();
		Assert.False(sound.loopAudioSource.isPlaying || sound.fxAudioSource.isPlaying);
		sound.playLoopSounds();
		// Destroying clears the loop clip and leaves the engine and collision sources stopped.
		sound.DestroyAllSounds();
		Assert.Null(sound.loopAudioSource.clip);
		Assert.False(sound.engineAudioSource.isPlaying || sound.fxCollisionAudioSource.isPlaying);
	}

	[Fact]
	public void StopSoundsWithFade_EndsWithSilentStoppedSources()
	{
		Host.Start(new string[0]);
		SoundManager sound = GeneralScript.soundManagerRef;
		sound.AddEngineSound("EngineCar");
		sound.AddFxSound("hitbutton", false, 1f);
		Run("frames 120");
		sound.StopSoundsWithFade();
		// The loop is still playing 10 frames into the fade and stops by 40 frames later, with the
		// fx clip cleared.
		Run("frames 10");
		Assert.True(sound.loopAudioSource.isPlaying);
		Run("frames 40");
		Assert.False(sound.loopAudioSource.isPlaying || sound.fxAudioSource.isPlaying || sound.engineAudioSource.isPlaying);
		Assert.Null(sound.fxAudioSource.clip);
	}

	[Fact]
	public void TimeManager_CountsDownAndUp_PausesResumesStops_AndClampsAddedTime()
	{
		Host.Start(new string[0]);
		TimeManager timer = new GameObject("Clock").AddComponent<TimeManager>();
		timer.StartTimer(61.5f);
		Run("frames 51");
		// The expected values imply 0.02 s per frame: 51 frames take 61.5 down to 60.48, which
		// formats as 01:00, while the up count reads 1.02, which formats as 00:01.
		Assert.Equal("01:00", timer.GetFormatedTime());
		Assert.Equal("00:01", timer.GetFormatedTimeUp());
		timer.PauseTimer();
		Run("frames 50");
		Assert.Equal(60.48f, timer.GetFloatTime(), 3);
		timer.ResumeTimer();
		Run("frames 50");
		// Time up is 1.02 s before the pause plus 1.00 s for 50 frames after resuming; the paused
		// frames add nothing.
		Assert.Equal(2.02f, timer.GetFloatTimeUp(), 3);
		// Taking away more time than is left clamps the count at zero.
		timer.UpdateTime(-100);
		Assert.Equal(0f, timer.GetFloatTime());
		timer.StopTimer();
		Run("frames 50");
		Assert.Equal(0f, timer.GetFloatTime());
		// Hours are dropped from the format: 3725 s is 1 h 2 min 5 s and gives 02:05, and 3600 s
		// gives 00:00.
		Assert.Equal("02:05", timer.GetFormatedTime(3725));
		Assert.Equal("00:00", timer.GetFormatedTimeUp(3600));
	}

	[Fact]
	public void TextToMatchWidth_WrapsWordsAtTheWidth()
	{
		Host.Start(new string[0]);
		TextMesh text = new GameObject("Text").AddComponent<TextMesh>();
		text.characterSize = 0.1f;
		// At this character size, "three" would overflow 1.15, so the line breaks before it; each
		// word keeps its trailing space.
		TextManager.GetTextToMatchWidth("one two three four", text, 1.15f);
		Assert.Equal("one two \nthree four ", text.text);
	}
}
