/*
 * Enters levels through the menus as a player would. It checks the level start, the HUD per
 * mission type, pause and resume, Escape, the pause menu's buttons, going to the background, the
 * minimap and the FPS counter. EnterLevel writes the prefs, starts the host and clicks Continue,
 * level selection and Start, waiting 35 frames after each; StartRace then closes the hint and
 * accelerates. Each EnterLevel starts the host again on the prefs it wrote, so one test can enter
 * several levels.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
	// From the title to the level saved in PlayerPrefs, as a user goes there.
	static void EnterLevel(string prefs)
	{
		File.WriteAllText(PlayerPrefs.FileName, prefs);
		Host.Start(new string[0]);
		Run("click btn_Continue", "frames 35", "click btn_PlaySelect", "frames 35", "click play_Start", "frames 35");
	}

	static void StartRace() { Run("click CloseHint", "key UpArrow 5"); }

	/// <summary>
	/// Removes newlines and spaces so the wrapped briefing compares with its source text wherever
	/// the wrapping broke it.
	/// </summary>
	static string Unwrapped(string text) { return text.Replace("\n", "").Replace(" ", ""); }

	[Fact]
	public void LevelStart_ShowsTheFirstMissionAndItsBriefing_HoldingCarAndTraffic()
	{
		EnterLevel("currentLevel=1\n");
		Assert.Equal("GameSound", GeneralScript.soundManagerRef.loopAudioSource.clip.name);
		Run("frames 60");
		Assert.True(GeneralScript.soundManagerRef.loopAudioSource.isPlaying);
		Assert.NotNull(Find("Mission1"));
		Assert.Null(Find("Mission2"));
		Assert.Null(Find("time"));
		Assert.Null(Find("targetDamage"));
		TextMesh briefing = Find("MissionDescription").GetComponent<TextMesh>();
		Assert.Equal(Unwrapped(GameText.gameText[1, 1]), Unwrapped(briefing.text));
		// The briefing is wrapped onto more than two lines, and its rendered bounds fit inside its
		// collider box.
		Assert.True(briefing.text.Split('\n').Length > 2);
		Bounds box = briefing.collider.bounds, text = briefing.renderer.bounds;
		Assert.True(text.size.x <= box.size.x && text.size.y <= box.size.y);
		Assert.True(CarController.stopCar);
		GameObject bot = Find("BotCar1");
		Assert.True(bot.rigidbody.isKinematic);
		Assert.False(bot.GetComponent<BotController>().enabled);
		Run("click CloseHint", "frames 50");
		Assert.Null(Find("Hint(Clone)"));
		Assert.False(CarController.stopCar);
		Assert.False(bot.rigidbody.isKinematic);
	}

	[Fact]
	public void LevelStart_HudFollowsTheMissionType_AndMutedMusicStaysStopped()
	{
		EnterLevel("currentLevel=4\n");
		Assert.Equal("01:40", Find("timeText").GetComponent<TextMesh>().text);
		Assert.Null(Find("targetDamage"));
		EnterLevel("currentLevel=6\n");
		Assert.Equal("20", Find("targetDamageText").GetComponent<TextMesh>().text);
		Assert.Null(Find("time"));
		EnterLevel("currentLevel=10\nstopMusic=1\n");
		Assert.True(Logged("LoadLevel: Level10"));
		Assert.Equal(Unwrapped(GameText.gameText[10, 1]), Unwrapped(Find("MissionDescription").GetComponent<TextMesh>().text));
		Assert.Equal("GameSound", GeneralScript.soundManagerRef.loopAudioSource.clip.name);
		Assert.False(GeneralScript.soundManagerRef.loopAudioSource.isPlaying);
	}

	[Fact]
	public void Pause_StopsTimeAndHidesTheHud_ResumeCountsDownFirst()
	{
		EnterLevel("currentLevel=1\n");
		StartRace();
		Run("click Pause");
		Assert.NotNull(Find("PauseMenu"));
		// Pausing sets timeScale to 0 and removes the HUD objects. Resume does not unpause at once
		// but starts a countdown.
		Assert.Equal(0f, Time.timeScale);
		Assert.Null(Find("AlignLeft"));
		Assert.Null(Find("AlignRight"));
		Assert.Null(Find("Pause"));
		Assert.Null(Find("MiniMapManager"));
		Run("click ResumeLevel");
		TextMesh countdown = Find("Countdown").GetComponent<TextMesh>();
		Assert.Equal("3", countdown.text);
		Assert.Null(Find("PauseMenu"));
		// The countdown steps every 50 frames with timeScale still at 0. The HUD returns at "1",
		// time is nearly frozen at "GO!", and 50 frames later the countdown is gone and timeScale
		// is 1.
		Run("frames 50");
		Assert.Equal("2", countdown.text);
		Run("frames 50");
		Assert.Equal("1", countdown.text);
		Assert.NotNull(Find("AlignLeft"));
		Assert.NotNull(Find("MiniMapManager"));
		Run("frames 50");
		Assert.Equal("GO!", countdown.text);
		Assert.True(Time.timeScale < 0.001f);
		Run("frames 50");
		Assert.Null(Find("Countdown"));
		Assert.NotNull(Find("Pause"));
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void Escape_PausesOnlyWhenNothingElseIsUp()
	{
		EnterLevel("currentLevel=1\n");
		// Escape does nothing while the hint is up.
		Run("key Escape");
		Assert.Null(Find("PauseMenu"));
		StartRace();
		Run("key Escape");
		Assert.NotNull(Find("PauseMenu"));
		// In the audio menu Escape brings back no pause menu. After OkSound and a frame, Escape
		// starts the countdown, and Escape during the countdown opens no pause menu.
		Run("click OptionsButton", "key Escape");
		Assert.NotNull(Find("AudioMenu(Clone)"));
		Assert.Null(Find("PauseMenu"));
		Run("click OkSound", "frames 1", "key Escape");
		Assert.NotNull(Find("Countdown"));
		Run("key Escape");
		Assert.Null(Find("PauseMenu"));
		Assert.NotNull(Find("Countdown"));
	}

	[Fact]
	public void PauseMenu_RestartsOrLeavesTheLevel_AndLinksToMoreGames()
	{
		EnterLevel("currentLevel=2\n");
		StartRace();
		Run("key Escape", "click MoreGamesInGame");
		Assert.True(Logged("GA event: MoreGames:InGame"));
		// More Games logs an analytics event and an external eval that sets the parent page's
		// location.
		Assert.Contains(Engine.Log, l => l.StartsWith("ExternalEval: parent.location.href='http://www.moregames.example/?utm_source=&utm_medium=more-games-inGame"));
		Run("click RestartLevelMenu", "frames 35");
		// Restart loads Level2 a second time, brings back the hint and leaves timeScale at 1
		// although the level was paused.
		Assert.Equal(2, Engine.Log.FindAll(l => l == "LoadLevel: Level2").Count);
		Assert.NotNull(Find("Hint(Clone)"));
		Assert.Equal(1f, Time.timeScale);
		StartRace();
		Run("key Escape", "click MainMenu", "frames 35");
		Assert.Equal("Interfaces", Application.loadedLevelName);
		Assert.NotNull(Find("SelectLevel(Clone)"));
		Assert.Equal("MenuSound", GeneralScript.soundManagerRef.loopAudioSource.clip.name);
		Run("click btn_Back", "frames 35");
		Assert.NotNull(Find("TitleScreen(Clone)"));
	}

	[Fact]
	public void Background_StopsMutedSounds_AndReturnsToThePauseMenu()
	{
		EnterLevel("currentLevel=1\nstopMusic=1\nstopFx=1\n");
		// Going to the background and back before the race has started opens no pause menu.
		Run("pause", "resume");
		Assert.Null(Find("PauseMenu"));
		StartRace();
		SoundManager sound = GeneralScript.soundManagerRef;
		// Sounds are forced on despite the muted prefs. Pausing stops both, and the pause menu
		// appears, with time stopped, only on resume.
		sound.playLoopSounds();
		sound.playEngineSounds();
		Run("pause");
		Assert.False(sound.loopAudioSource.isPlaying || sound.engineAudioSource.isPlaying);
		Assert.Null(Find("PauseMenu"));
		Run("resume");
		Assert.NotNull(Find("PauseMenu"));
		Assert.Equal(0f, Time.timeScale);
	}

	[Fact]
	public void MiniMap_FollowsTheCar_AndPointsAtAMissionOutOfView()
	{
		EnterLevel("currentLevel=1\n");
		Run("click CloseHint");
		Transform car = Find("PlayerCar").transform, map = Find("MiniMapCamera").transform;
		Assert.Null(Find("MissionDirection"));
		car.position = new Vector3(3, 0.4f, -40);
		car.eulerAngles = new Vector3(0, 30, 0);
		Run("frames 1");
		// The minimap camera takes the car's x, z and yaw. The mission arrow appears only while
		// the mission is out of view and points within about 2.6 degrees of it, since acos 0.999 ≈
		// 2.56°.
		Assert.Equal(3f, map.position.x, 3);
		Assert.Equal(-40f, map.position.z, 3);
		Assert.Equal(30f, map.eulerAngles.y, 2);
		Transform arrow = Find("PlayerOnMinimap").transform;
		Assert.NotNull(Find("MissionDirection"));
		Vector3 toMission = Find("MissionActive1").transform.position - arrow.position;
		Assert.True(Vector3.Dot(arrow.forward, toMission.normalized) > 0.999f);
		// The frame is 11 larger on each side than the map: 9 - 11 = -2 and 135 + 22 = 157.
		Assert.Contains("Graphics.DrawTexture (x:9.00, y:9.00, width:135.00, height:135.00) MiniMap", Engine.Draws);
		Assert.Contains("Graphics.DrawTexture (x:-2.00, y:-2.00, width:157.00, height:157.00) MiniMapFrame", Engine.Draws);
		car.position = new Vector3(0, 0.4f, 20);
		Run("frames 1");
		Assert.Null(Find("MissionDirection"));
	}

	[Fact]
	public void Fps_IsPublishedEveryHalfSecond_AndItsAveragePicksTheBucket()
	{
		EnterLevel("currentLevel=1\n");
		HUDFPS.fps = 0;
		// At the 0.02 s frame time that 50 FPS reflects, 26 frames get past the first half-second
		// of 25 frames.
		Run("frames 26");
		Assert.Equal(50f, HUDFPS.fps, 2);
		Assert.Equal("50.00 FPS", HUDFPS.displayFPS);
		// Called directly, checkGameEnd logs the FPS bucket, which is 30+ for 50.
		Find("LevelManager").GetComponent<LevelManager>().checkGameEnd();
		Assert.True(Logged("GA event: FPS:30+"));
	}
}
