/*
 * Starts the game at its title and checks the camera's pose, the title screen parented under the
 * camera, the menu music loop and the analytics events logged at start.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class LaunchTests : GameTest
{
	[Fact]
	public void Launch_ShowsTitleUnderPlacedCamera_PlaysMenuMusic_AndCountsStarts()
	{
		Host.Start(new string[0]);
		Transform camera = Find("Main Camera").transform;
		Assert.True(Vector3.Distance(new Vector3(-2.27f, 0.45f, 1.23f), camera.position) < 0.01f);
		Assert.True(Vector3.Distance(new Vector3(12.93f, 0, 0.44f), camera.eulerAngles) < 0.01f);
		Assert.Equal(camera, Find("TitleScreen(Clone)").transform.parent);
		AudioSource music = SoundManagerOf().loopAudioSource;
		Assert.True(music.isPlaying && music.loop);
		Assert.Equal("MenuSound", music.clip.name);
		Assert.Equal(camera.gameObject, music.gameObject);
		// Exactly these three events, in this order. A second start in the same test logs
		// EnterGame:02, so the start count persists in the prefs file.
		Assert.Equal(new[] { "GA event: EnterGame:01", "GA event: LevelRestart:00", "GA event: Host:" },
			Engine.Log.FindAll(l => l.StartsWith("GA event")));

		Host.Start(new string[0]);
		Assert.True(Logged("GA event: EnterGame:02"));
	}

	[Fact]
	public void Launch_WithMusicMuted_AddsTheLoopStopped()
	{
		File.WriteAllText(PlayerPrefs.FileName, "stopMusic=1\n");
		Host.Start(new string[0]);
		AudioSource music = SoundManagerOf().loopAudioSource;
		Assert.Equal("MenuSound", music.clip.name);
		Assert.False(music.isPlaying);
	}

	[Fact]
	public void Launch_FromAPage_ReportsItsHost()
	{
		Host.Start(new[] { "--url", "http://www.example.org/play/index.html" });
		Assert.True(Logged("GA event: Host:example.org"));
	}

	static SoundManager SoundManagerOf() { return Find("GeneralScript").GetComponent<SoundManager>(); }
}
