/*
 * Drives the menus with scripted clicks, key presses, taps and frame steps, then checks which
 * screen clones exist and what was logged. It also checks changes to audio sources, saved prefs
 * and cursors. Find looks objects up by name, so each screen is checked through its "(Clone)"
 * name. Logged and Engine.Log record calls such as level loads, analytics events and page scripts.
 * Most screen changes pass through a loading screen, which is why clicks are followed by "frames
 * 35" before the next check.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	/// <summary>
	/// Looked up on each use, so it always returns the component of the GeneralScript object in the
	/// scene Host.Start just set up.
	/// </summary>
	static ButtonsManager Buttons { get { return Find("GeneralScript").GetComponent<ButtonsManager>(); } }

	[Fact]
	public void Navigation_GoesThroughLoadingScreens_BackAndForth()
	{
		Host.Start(new string[0]);
		Run("click btn_Arcade");
		Assert.NotNull(Find("Loading(Clone)"));
		Run("frames 35");
		Assert.Null(Find("Loading(Clone)"));
		Assert.NotNull(Find("SelectLevel(Clone)"));
		Assert.NotNull(Find("Intro(Clone)"));
		// The intro has to be closed before the play button on the level screen is reached.
		Run("click CloseIntro", "click btn_PlaySelect", "frames 35");
		Assert.Null(Find("Intro(Clone)"));
		Assert.NotNull(Find("CarSelect(Clone)"));
		Assert.NotNull(Find("SelectBike(Clone)"));
		Run("key Escape", "frames 35");
		Assert.Null(Find("SelectBike(Clone)"));
		Assert.NotNull(Find("SelectLevel(Clone)"));
		Run("click btn_Back", "frames 35");
		Assert.NotNull(Find("TitleScreen(Clone)"));
		// Escape from the level screen leads back to the title, the same place the back button
		// goes.
		Run("click btn_Continue", "frames 35", "key Escape", "frames 35");
		Assert.NotNull(Find("TitleScreen(Clone)"));
		Run("click btn_Continue", "frames 35", "click btn_PlaySelect", "frames 35", "click play_Start", "frames 35");
		Assert.True(Logged("LoadLevel: Level1"));
	}

	[Fact]
	public void LoadingScreen_WithNothingToBuild_GoesAfterThreeSeconds()
	{
		Host.Start(new string[0]);
		// Setting buttonPress by hand and creating the loading prefab directly leaves no screen
		// waiting behind it. The checks at 100 and 151 frames bracket the three seconds it stays
		// up.
		Buttons.buttonPress = "Pressed";
		Object.Instantiate(Resources.Load("Loading"));
		Run("frames 100");
		Assert.NotNull(Find("Loading(Clone)"));
		Run("frames 51");
		Assert.Null(Find("Loading(Clone)"));
	}

	[Fact]
	public void SoundMenu_SwapsButtons_StopsSources_AndSavesOnOk()
	{
		Host.Start(new string[0]);
		Run("click OptionsButton");
		// Opening the sound menu hides Left, and no PlayMusic button shows while music is on.
		Assert.Null(Find("Left"));
		Assert.Null(Find("PlayMusic"));
		Run("click StopMusic", "click StopFx");
		Assert.Null(Find("StopMusic"));
		Assert.NotNull(Find("PlayFx"));
		SoundManager sound = GeneralScript.soundManagerRef;
		Assert.False(sound.loopAudioSource.isPlaying);
		Assert.False(sound.fxAudioSource.isPlaying);
		Run("click PlayMusic");
		Assert.True(sound.loopAudioSource.isPlaying);
		// Closing takes a frame. Flare2 returns, and the prefs record fx as stopped (1) and music
		// as playing (0), since music was turned back on.
		Run("click OkSound", "frames 1");
		Assert.Null(Find("AudioMenu(Clone)"));
		Assert.NotNull(Find("Flare2"));
		Assert.Equal(1, PlayerPrefs.GetInt("stopFx"));
		Assert.Equal(0, PlayerPrefs.GetInt("stopMusic"));
	}

	[Fact]
	public void ExitPrompt_OpensOnEscape_NoRestoresTitle_YesQuits()
	{
		Host.Start(new string[0]);
		// The exit prompt hides Right, and choosing No brings it back.
		Run("key Escape");
		Assert.NotNull(Find("ExitScreen(Clone)"));
		Assert.Null(Find("Right"));
		Run("click No", "frames 1");
		Assert.Null(Find("ExitScreen(Clone)"));
		Assert.NotNull(Find("Right"));
		Run("key Escape", "click Yes");
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void Escape_IsIgnoredWhileSomethingIsOpen()
	{
		Host.Start(new string[0]);
		// Escape opens no prompt while the sound menu is open, and it is also ignored while the
		// intro covers the level screen.
		Run("click OptionsButton", "key Escape");
		Assert.Null(Find("ExitScreen(Clone)"));
		Run("click OkSound", "click btn_Arcade", "frames 35", "key Escape", "frames 35");
		Assert.NotNull(Find("Intro(Clone)"));
		Assert.NotNull(Find("SelectLevel(Clone)"));
	}

	[Fact]
	public void Links_SendPageScriptsAndEvents_WithTheEscapedHost()
	{
		// The page address becomes utm_source as host and port only, with the colon escaped as %3A
		// and the scheme and path left out.
		Host.Start(new[] { "--url", "http://www.example.org:8080/game" });
		Run("click FacebookBtn", "click LogoButton", "click GooglePlay", "click MoreGamesTitle");
		Assert.True(Logged("GA event: Facebook:Web"));
		Assert.True(Logged("GA event: Logo"));
		Assert.True(Logged("GA event: Google Play"));
		Assert.Contains(Engine.Log, l => l.StartsWith("ExternalEval: parent.location.href='https://www.facebook.com/"));
		Assert.Contains(Engine.Log, l => l.StartsWith("ExternalEval: ") && l.Contains("utm_source=example.org%3A8080&utm_medium=more-games-titleScreen"));
		// The level screen's more-games link sends its own event and medium.
		Run("click btn_Continue", "frames 35", "click MoreGamesSelect");
		Assert.True(Logged("GA event: MoreGames:LostScreen"));
		Assert.Contains(Engine.Log, l => l.Contains("utm_source=example.org%3A8080&utm_medium=more-games-selectLevel"));
	}

	[Fact]
	public void TouchBuild_TapsPressButtons_ButASwipePressesNothing()
	{
		Host.Start(new[] { "--touch" });
		Run("tap TwitterBtn");
		Assert.Contains(Engine.Log, l => l.StartsWith("Tweet: ") && l.Contains("https://play.google.com/store/apps/details?id=com.example.game"));
		// A touch that begins on the arcade button and ends 30 pixels higher counts as a swipe, so
		// no loading screen opens. A plain tap does open one.
		Vector3 arcade = Camera.main.WorldToScreenPoint(Find("btn_Arcade").collider.bounds.center);
		Input.SetTouch(arcade, TouchPhase.Began);
		Engine.Frame();
		Input.SetTouch(arcade + new Vector3(0, 30, 0), TouchPhase.Ended);
		Engine.Frame();
		Assert.Null(Find("Loading(Clone)"));
		Run("tap btn_Arcade");
		Assert.NotNull(Find("Loading(Clone)"));
	}

	[Fact]
	public void PlayButtonAndPointer_ReactToTheMouse_AndCursorManagerSwapsCursors()
	{
		Host.Start(new string[0]);
		// Over the play button the system cursor is hidden and a Hand texture is drawn through
		// GUI. Leaving the title restores the cursor and stops the drawing.
		Run("click Play_btn");
		Assert.True(Logged("play btn hit"));
		Assert.False(Screen.showCursor);
		Assert.Contains(Engine.Draws, d => d.StartsWith("GUI.DrawTexture") && d.EndsWith("Hand"));
		Run("click btn_Arcade");
		Assert.True(Screen.showCursor);
		Assert.Empty(Engine.Draws);
		CursorManager cursors = Find("GeneralScript").GetComponent<CursorManager>();
		cursors.hoverCursor = new Texture2D { name = "Hover" };
		cursors.SetHoverCursor();
		Assert.Equal("Hover", Engine.CursorTexture);
		cursors.SetDefaultCursor();
		// Engine.CursorTexture reports "system" once the default cursor is set back.
		Assert.Equal("system", Engine.CursorTexture);
	}

	[Fact]
	public void TweenHelpers_MoveScaleTurnFadeAndColour_ThenCallBack()
	{
		Host.Start(new string[0]);
		CustomTween tween = Find("GeneralScript").GetComponent<CustomTween>();
		// The loading screen outlasted 100 frames in the loading test, so its removal within 40
		// frames here comes with the end of the scale tween, whose last argument names showTitle.
		Find("GeneralScript").GetComponent<ButtonsManager>().buttonPress = "Pressed";
		Object.Instantiate(Resources.Load("Loading"));
		GameObject box = new GameObject("Box"), faded = new GameObject("Faded");
		box.AddComponent<Renderer>();
		faded.AddComponent<Renderer>();
		Assert.True(tween.CustomTweenType("ScaleTo", box, 2, 3, 4, 0.5f, "linear", false, "showTitle"));
		// Known type names return true, and the fade ends with the material's alpha at the target
		// 0.25.
		Assert.True(tween.CustomFadeType("FadeTo", faded, 0.25f, 0.5f));
		Assert.True(tween.CustomColorTween(Color.red, "ColorTo", box, 0.5f));
		Run("frames 40");
		Assert.Equal(new Vector3(2, 3, 4), box.transform.localScale);
		Assert.Null(Find("Loading(Clone)"));
		Assert.Equal(Color.red, box.renderer.material.color);
		Assert.Equal(0.25f, faded.renderer.material.color.a);
		Assert.True(tween.CustomTweenType("RotateTo", box, 0, 90, 0, 0.5f));
		// A move along a path ends on its last point, whether the path has two points or one.
		tween.CustomMoveTo(new[] { new Vector3(1, 0, 0), new Vector3(1, 0, 5) }, box, 0.5f);
		Run("frames 30");
		Assert.Equal(new Vector3(1, 0, 5), box.transform.position);
		Assert.Equal(90f, box.transform.eulerAngles.y, 3);
		tween.CustomMoveTo(new[] { new Vector3(7, 0, 0) }, box, 0.2f);
		Run("frames 15");
		Assert.Equal(new Vector3(7, 0, 0), box.transform.position);
	}

	[Fact]
	public void TweenTypes_EachMovesOverTime_AndEndsWhereItShould()
	{
		Host.Start(new string[0]);
		CustomTween tween = Find("GeneralScript").GetComponent<CustomTween>();
		// Every tween gets (0, 0.25, 0) over 0.2. The To types end on that vector, and the From
		// types end back at the start: zero position and rotation, and unit scale. RotateBy treats
		// 0.25 as a quarter turn, so it ends at 90 degrees.
		var ends = new Dictionary<string, Vector3> {
			{ "MoveTo", new Vector3(0, 0.25f, 0) }, { "MoveFrom", Vector3.zero }, { "ScaleTo", new Vector3(0, 0.25f, 0) },
			{ "ScaleFrom", new Vector3(1, 1, 1) }, { "RotateTo", new Vector3(0, 0.25f, 0) }, { "RotateFrom", Vector3.zero },
			{ "RotateBy", new Vector3(0, 90, 0) } };
		foreach (var end in ends)
		{
			Transform box = new GameObject(end.Key).transform;
			System.Func<Vector3> read = () => end.Key.StartsWith("Move") ? box.position : end.Key.StartsWith("Scale") ? box.localScale : box.eulerAngles;
			Assert.True(tween.CustomTweenType(end.Key, box.gameObject, 0, 0.25f, 0, 0.2f));
			// Still away from the end after 3 frames shows the tween animates rather than jumps,
			// and it ends within 0.001 ten frames later.
			Run("frames 3");
			Assert.True(Vector3.Distance(read(), end.Value) > 0.01f, end.Key);
			Run("frames 10");
			Assert.True(Vector3.Distance(read(), end.Value) < 0.001f, end.Key);
		}
	}

	[Fact]
	public void TweenHelpers_UnknownTypes_MoveOrColourAnyway_ButNeverFade()
	{
		Host.Start(new string[0]);
		CustomTween tween = Find("GeneralScript").GetComponent<CustomTween>();
		GameObject box = new GameObject("Box");
		box.AddComponent<Renderer>();
		// Unknown type names return false, but the test still expects the box to reach (1, 2, 3)
		// and turn black.
		Assert.False(tween.CustomTweenType("Spin", box, 1, 2, 3, 0.2f));
		Assert.False(tween.CustomFadeType("Blink", box, 0, 0.2f));
		Assert.False(tween.CustomColorTween(Color.black, "Glow", box, 0.2f));
		Run("frames 20");
		Assert.Equal(new Vector3(1, 2, 3), box.transform.position);
		Assert.Equal(Color.black, box.renderer.material.color);
	}
}
