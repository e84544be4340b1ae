/*
 * Drives the game through Host commands (key, click, tap, touch, frames) and checks car handling,
 * camera, wheels, missions, timers, damage, police, siren, traffic and the level-end screens. Most
 * tests go through Level. Level writes the PlayerPrefs file, starts the host and loads a level
 * scene directly, after the GameTest constructor has restored the statics, deleted that file and
 * reset the engine. Until and Stop advance the game step by step toward a condition rather than
 * for a fixed count. Car, Controller and Fx are looked up again on every use, so after a second
 * Level call in one test they give the new scene's objects.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class DrivingTests : GameTest
{
	// Saved progress at level n, the game launched, the level loaded and its first frames run.
	static void Level(int n, params string[] args)
	{
		// Overwrites the prefs file so that the current and the unlocked level are both n. For
		// example, Level(6) followed by a win raises both to 7.
		File.WriteAllText(PlayerPrefs.FileName, "currentLevel=" + n + "\nselectableLevel=" + n + "\n");
		Host.Start(args);
		Application.LoadLevel("Level" + n);
		Run("frames 3");
	}

	static GameObject Car { get { return Find("PlayerCar"); } }
	static CarController Controller { get { return Car.GetComponent<CarController>(); } }
	/// <summary>
	/// Signed speed along the car's facing, negative while reversing, which the reverse window of
	/// -3.2 to -3.1 relies on.
	/// </summary>
	static float Speed() { return Vector3.Dot(Car.rigidbody.velocity, Car.transform.forward); }
	/// <summary>
	/// Only the third output of GetInputValues is kept. The first test shows it runs from 0 toward
	/// -1 while LeftArrow is held.
	/// </summary>
	static float Tilt() { int a, b; float t; InputManager.GetInputValues(out a, out b, out t); return t; }
	/// <summary>
	/// Newlines are dropped, not turned into spaces, and the ends are trimmed, so wrapped text
	/// compares as one string.
	/// </summary>
	static string Text(string name) { return Find(name).GetComponent<TextMesh>().text.Replace("\n", "").Trim(); }
	static AudioSource Fx { get { return GeneralScript.soundManagerRef.fxAudioSource; } }

	static bool Is(Renderer r, Color c) { return r.material.color.Equals(c); }

	static void Until(Func<bool> done, string command = "key UpArrow")
	{
		// The condition is checked before each step, so no step runs if it already holds. After
		// 1500 steps the loop gives up without failing, and the asserts that follow report it.
		for (int i = 0; i < 1500 && !done(); i++) Run(command);
	}

	// Drives on until braking (four wheels of radius 0.4, a body of mass 30) would stop the car at
	// z, then brakes down to `slow`.
	static void Stop(float z, float slow)
	{
		// A braking torque T on each of four wheels of radius 0.4 gives a ground force of 4T/0.4 =
		// 10T. Over a mass of 30 that is a deceleration of T/3.
		float decel = Controller.engine.brakeForce / 3;
		// Accelerates until position plus the stopping distance v²/2a reaches z. For example, at
		// 12 units/s with a = 20 the distance is 144/40 = 3.6, so braking begins past z 36.4 for a
		// stop at 40.
		Until(() => Car.transform.position.z + Speed() * Speed() / (2 * decel) >= z);
		// The car is left still rolling at up to slow, which the Parking test uses to show that a
		// moving car does not finish.
		Until(() => Speed() <= slow, "key DownArrow");
	}

	static void Park(float z)
	{
		Stop(z, 1.2f);
		// These thirty extra braking frames after reaching 1.2 are what the Parking test shows
		// completing a mission.
		Run("key DownArrow 30");
	}

	[Fact]
	public void Driving_ArrowKeys_TopSpeedBrakeReverseSteer_SoundsFollow_HintHolds()
	{
		Level(1);
		Run("key UpArrow 50");
		// Fifty frames of accelerator under the hint leave the car exactly at its spawn point, 0.4
		// up on its wheels, so driving waits for CloseHint.
		Assert.Equal(Vector3.zero, Car.transform.position - new Vector3(0, 0.4f, 0));
		Run("click CloseHint", "key UpArrow 200");
		// 300 × 2π × 0.4 / 60 ≈ 12.566, which sits inside the window.
		Assert.InRange(Speed(), 12.56f, 12.8f); // 300 rpm of a wheel of radius 0.4
		AudioSource engine = GeneralScript.soundManagerRef.engineAudioSource;
		Assert.Equal(0.75f, engine.volume, 1);
		Assert.Equal(1.3f, engine.pitch, 1);
		Assert.StartsWith("Engine_Accel_0", Fx.clip.name);
		// Once the effects source is stopped, holding the key does not restart it. Only a frame
		// with no key followed by a fresh press plays the clip again.
		Fx.Stop();
		Run("key UpArrow 5");
		Assert.False(Fx.isPlaying);
		Run("frames 1", "key UpArrow 2");
		Assert.True(Fx.isPlaying);
		Run("key DownArrow 30");
		Assert.InRange(Speed(), 6, 7.5f);
		// Holding the brake past zero turns into reversing. 12.566 / 4 ≈ 3.14 gives the window.
		Run("key DownArrow 230");
		Assert.InRange(Speed(), -3.2f, -3.1f); // reverses up to a quarter of maxRPM
		Assert.Equal(0.375f, engine.volume, 2);
		// Steering input ramps: one frame gives a small negative value, and thirty more reach full
		// lock of -1 with the front wheel at -25 degrees. A single frame without a key returns it
		// straight to 0.
		Run("key LeftArrow 1");
		Assert.InRange(Tilt(), -0.1f, -0.01f);
		Run("key LeftArrow 30");
		Assert.Equal(-1, Tilt());
		Assert.Equal(-25, Controller.wheelFL.collider.steerAngle);
		Run("frames 1");
		Assert.Equal(0, Tilt());
	}

	[Fact]
	public void Driving_TouchControls_DriveTheTruck()
	{
		// With --touch the car is driven through the named on-screen buttons using tap and touch
		// commands.
		Level(3, "--touch");
		Run("tap CloseHint", "touch Accelerate 220");
		// 150 × 2π × 0.4 / 60 ≈ 6.283, half the car's top speed.
		Assert.InRange(Speed(), 6.28f, 6.4f); // a truck's maxRPM is 150
		Run("touch Brake 10");
		Assert.InRange(Speed(), 4.8f, 5.5f);
		Run("touch Left 5");
		Assert.True(Tilt() < 0);
		// Yaw wraps into 0–360, so a turn to the left from 0 reads above 180.
		Assert.True(Car.transform.eulerAngles.y > 180);
	}

	[Fact]
	public void Camera_EasesTowardTheWallBehind_ThenTrailsTheCar()
	{
		Level(1);
		Transform cam = Find("Main Camera").transform, car = Car.transform, follow = Find("CameraObjToFollow").transform;
		// The camera first eases toward a point on the wall behind the car at z -5.5, closing half
		// its z gap within 30 frames under the hint. The point is cleared to Vector3.zero once the
		// car is about 10 units from it in the ground plane.
		Vector3 wall = CarController.collisionForCameraPoint;
		Assert.Equal(-5.5f, wall.z, 3);
		float gap = Mathf.Abs(cam.position.z - wall.z);
		Run("frames 30");
		Assert.True(Mathf.Abs(cam.position.z - wall.z) < gap / 2);
		Run("click CloseHint");
		Until(() => CarController.collisionForCameraPoint == Vector3.zero);
		Assert.InRange(Vector3.Distance(new Vector3(wall.x, 0, wall.z), new Vector3(car.position.x, 0, car.position.z)), 10, 10.2f);
		Run("key UpArrow 60", "key RightArrow 20");
		// Steering right leaves the camera yaw more than 3 degrees behind the car's. After 100
		// frames it matches to the nearest degree and trails the follow object by 10 horizontally
		// and 5 in height.
		Assert.True(car.eulerAngles.y - cam.eulerAngles.y > 3);
		Run("frames 100");
		Assert.Equal(car.eulerAngles.y, cam.eulerAngles.y, 0);
		Vector3 back = follow.position - cam.position;
		Assert.Equal(10, new Vector3(back.x, 0, back.z).magnitude, 0);
		Assert.Equal(-5, back.y, 1);
	}

	[Fact]
	public void Wheels_StandOnTheRoad_SpinByRpm_AndHangOffIt()
	{
		Level(1);
		Run("click CloseHint", "key UpArrow 200");
		Transform wheel = Find("WheelFL").transform;
		WheelCollider collider = Controller.wheelFL.collider;
		Assert.Equal(0.4f, wheel.position.y, 3); // road top at 0, radius 0.4
		// Wheel rpm is forward speed over the circumference, times 60: 12.566 units/s at radius
		// 0.4 gives 300.
		Assert.Equal(Speed() / (2 * (float)Math.PI * 0.4f) * 60, collider.rpm, 1);
		Vector3 up = wheel.up;
		Run("frames 1");
		// One frame turns the wheel by rpm × 6 degrees per second × 0.02 s. At 300 rpm that is 36
		// degrees, measured as the angle between the wheel's up vector before and after.
		Assert.Equal(collider.rpm * 6 * 0.02f, (float)(Math.Acos(Vector3.Dot(up, wheel.up)) * 180 / Math.PI), 0);
		Run("key LeftArrow 40");
		// Steering left takes the car off the road edge, and it rolls on until x passes -52.
		Until(() => Car.transform.position.x < -52, "frames 1");
		Assert.Equal(0.1f, wheel.position.y, 3); // full suspension: 0.3 below the collider
	}

	[Fact]
	public void Parking_TooFastInTheSpotWaits_StoppedFinishesOnce_AndBriefsTheNext()
	{
		Level(1);
		Run("click CloseHint");
		// Stop leaves the parking body wholly inside the Mission1 trigger but still rolling, so
		// the mission stays at 1 until further braking brings it to 2. Thirty more frames in the
		// spot do not finish mission 2 as well.
		Stop(40, 1.2f);
		Bounds spot = Find("Mission1").collider.bounds, body = Find("ParkingBody").collider.bounds;
		Assert.True(spot.Contains(body.min) && spot.Contains(body.max));
		Assert.Equal(1, LevelManager.currentMission);
		Run("key DownArrow 30");
		Assert.Equal(2, LevelManager.currentMission);
		Assert.Null(Find("Mission1"));
		Assert.NotNull(Find("MissionActive2"));
		Assert.StartsWith(GameText.gameText[1, 2].Trim(), Text("MissionDescription"));
		Run("click CloseHint", "frames 30");
		Assert.Equal(2, LevelManager.currentMission);
	}

	[Fact]
	public void TimeTrial_ClockWaitsForTheStart_EnteringInTimeMovesOn()
	{
		Level(4);
		// The clock holds 01:40 under the hint and for 50 idle frames. It starts only with the
		// accelerator and reads 01:38 after 60 frames.
		Assert.Equal("01:40", Text("timeText"));
		Run("click CloseHint", "frames 50");
		Assert.Equal("01:40", Text("timeText"));
		Run("key UpArrow 60");
		Assert.Equal("01:38", Text("timeText"));
		// Reaching mission 2 in time brings no game over, removes the clock HUD and shows mission
		// 2's damage target of 30.
		Until(() => LevelManager.currentMission == 2);
		Assert.False(LevelManager.gameOver);
		Assert.Null(Find("time"));
		Assert.Equal("30", Text("targetDamageText"));
	}

	[Fact]
	public void TimeTrial_FinishedLate_ShowsZeroAndFails()
	{
		Level(4);
		Run("click CloseHint", "key UpArrow 1");
		// Calls the level's TimeManager directly with -100. The clock then shows 00:00 and the
		// level fails while still on mission 1.
		Find("LevelManager").GetComponent<TimeManager>().UpdateTime(-100);
		Run("key UpArrow 5");
		Assert.Equal("00:00", Text("timeText"));
		Until(() => LevelManager.gameOver);
		Assert.Equal(1, LevelManager.currentMission);
		Assert.Equal("Mission Failed!", Text("MesajFinish"));
	}

	[Fact]
	public void Damage_AHitCountsItsSpeed_PlaysCarHit_AndShowsPercent()
	{
		Level(6);
		Assert.Equal("20", Text("targetDamageText"));
		Assert.Equal("0%", Text("damageText"));
		// Thirty frames forward and then 250 braking frames back the car into the wall behind it.
		// Life rises by about the 3.14 reversing speed, which shows as 3%.
		Run("click CloseHint", "key UpArrow 30", "key DownArrow 250");
		Assert.InRange(Controller.life, 3, 3.2f); // backed into the wall at about 3.14
		Assert.Equal("CarHit", Fx.clip.name);
		Assert.Equal("3%", Text("damageText"));
	}

	[Fact]
	public void Damage_CountsFromZero_PassesAtTheCap_FailsAbove_IgnoresColliderBotom()
	{
		Level(4);
		Run("click CloseHint");
		// Damage from the time-trial mission is dropped: 50 set in mission 1 reads 0 once mission
		// 2 starts. A life of 30, equal to mission 2's target, still passes.
		Controller.life = 50;
		Until(() => LevelManager.currentMission == 2);
		Assert.Equal(0, Controller.life);
		Run("click CloseHint");
		Controller.life = 30;
		Until(() => LevelManager.currentMission == 3);
		Assert.False(LevelManager.gameOver);

		Level(6);
		// A 10 × 4 × 1 box named collider_botom is centred across the road at z 15. Driving
		// through it to z 20 leaves life at 0.
		GameObject floor = new GameObject("collider_botom");
		floor.AddComponent<BoxCollider>().size = new Vector3(10, 4, 1);
		floor.transform.position = new Vector3(0, 2, 15);
		Run("click CloseHint");
		Until(() => Car.transform.position.z > 20);
		Assert.Equal(0, Controller.life);
		// 20.5 is above level 6's target of 20, so the level fails on its first mission.
		Controller.life = 20.5f;
		Until(() => LevelManager.gameOver);
		Assert.Equal(1, LevelManager.currentMission);
		Assert.Equal("Mission Failed!", Text("MesajFinish"));
	}

	[Fact]
	public void Police_HeldUntilTheStart_ReachingTheTriggerFirstMovesOn_AHitFails()
	{
		Level(5);
		Run("click CloseHint");
		Park(40);
		Transform police = Find("PoliceCarBot").transform;
		Assert.Null(Find("BotManager"));
		Run("click CloseHint", "frames 30");
		// After parking finishes mission 1, the police car stays at z 25 under the hint and for 30
		// idle frames after it.
		Assert.Equal(25, police.position.z);
		// Driving on, the player reaches the mission-3 trigger first. By then the police car has
		// moved past z 60 without a hit and has been removed.
		Until(() => LevelManager.currentMission == 3);
		Assert.True(police.position.z > 60);
		Assert.False(LevelManager.hitByPolice);
		Assert.Null(Find("PoliceCarBot"));
		Assert.Equal("Police", Find("Waypoint4").tag); // the gate at z = 49
		Assert.Equal("Untagged", Find("Waypoint8").tag);

		Level(5);
		Run("click CloseHint");
		Park(40);
		// This time the player taps the accelerator once and then sits still, until the police
		// car's hit ends the game.
		Run("click CloseHint", "key UpArrow 1");
		Until(() => LevelManager.gameOver, "frames 1");
		Assert.True(LevelManager.hitByPolice);
		Assert.Equal("Mission Failed!", Text("MesajFinish"));
	}

	[Fact]
	public void Police_BesideThePlayer_BrakesInTheTurnForASecond_AndKeepsItsWaypoint()
	{
		Level(5);
		Run("click CloseHint");
		Park(40);
		Run("click CloseHint", "key UpArrow 1");
		Transform police = Find("PoliceCarBot").transform;
		// The player is put 8 units to the police car's side and 2 ahead. The wheel brakes at 24
		// after 25 frames and is released within 30 more, 1.1 s in all at 0.02 s a frame.
		police.position = new Vector3(0, 0.4f, 5);
		Car.transform.position = new Vector3(8, 0.4f, 7);
		WheelCollider wheel = police.GetComponent<PoliceCarController>().wheelFL.collider;
		Run("frames 25");
		Assert.Equal(24, wheel.brakeTorque, 3); // 0.3 of the brake force of 80
		Assert.Equal("Police", Find("Waypoint3").tag); // its waypoint, far off, is not reached
		Run("frames 30");
		Assert.Equal(0, wheel.brakeTorque);
	}

	[Fact]
	public void Siren_FullNear_SilentFar_FadesBetween()
	{
		Level(5);
		Run("click CloseHint");
		Park(40);
		Transform police = Find("PoliceCarBot").transform, player = Find("CenterOfMass").transform;
		foreach (float d in new float[] { 5, 20, 40 })
		{
			police.position = Car.transform.position - new Vector3(0, 0, d);
			Run("frames 1");
			// The expected volume uses the distance to CenterOfMass rather than the car's
			// position. At d 20 that gives about (30 - 20) × 0.05 = 0.5.
			float at = Vector3.Distance(police.position, player.position);
			Assert.Equal(d < 10 ? 1 : d > 30 ? 0 : (30 - at) * 0.05f, GeneralScript.soundManagerRef.policeAudioSource.volume, 3);
		}
	}

	[Fact]
	public void Traffic_FrozenUnderHintsAndFarAway_DrivesWaypoints_TakesABranch_BrakesBehindACar()
	{
		Level(1);
		Run("frames 60");
		GameObject near = Find("BotCar1"), far = Find("BotCar2");
		// Both bots stay kinematic through 60 frames under the hint. Closing it releases and
		// enables only the near one, while the far one stays frozen.
		Assert.True(near.rigidbody.isKinematic && far.rigidbody.isKinematic);
		Run("click CloseHint", "frames 50");
		Assert.False(near.rigidbody.isKinematic);
		Assert.True(near.GetComponent<BotController>().enabled);
		Assert.True(far.rigidbody.isKinematic);
		Assert.False(far.GetComponent<BotController>().enabled);

		// With the player 12 units further along z than the near bot, the shared stopCar flag is
		// set and the bot's velocity is exactly zero. The player is then moved back to spawn.
		Car.transform.position = near.transform.position + new Vector3(0, 0, 12);
		Run("frames 20");
		Assert.True(BotController.stopCar);
		Assert.Equal(0, near.rigidbody.velocity.magnitude);
		Car.transform.position = new Vector3(0, 0.4f, 0);

		Transform fork = Find("IntersectionRoads").transform;
		Renderer[] branches = { fork.GetChild(0).renderer, fork.GetChild(1).renderer, fork.GetChild(2).renderer };
		// Exactly one of the fork's three road pieces turns black, and here it is never branch 0.
		// All of them are red again once the bot has passed z 75.
		Until(() => branches.Any(b => Is(b, Color.black)), "frames 1");
		Assert.Single(branches, b => Is(b, Color.black));
		Assert.False(Is(branches[0], Color.black));
		Until(() => branches.All(b => Is(b, Color.red)), "frames 1");
		Assert.True(near.transform.position.z > 75);
	}

	[Fact]
	public void Intersection_PicksOneOtherBranch_AndShowsItsChoice()
	{
		Level(1);
		IntersectionRoads fork = Find("IntersectionRoads").GetComponent<IntersectionRoads>();
		BotController bot = Find("BotCar1").GetComponent<BotController>();
		int[] picked = new int[3];
		for (int i = 0; i < 12; i++)
		{
			// Each draw keeps branch 1 and exactly one of 0 and 2 open, blacks out the closed
			// branch's renderer, and MakeVisible reopens all three.
			fork.IntersectionRoadsRandom("Waypoint_Intersection2", bot);
			Assert.True(bot.waypointStatus[1]);
			Assert.Equal(2, bot.waypointStatus.Count(s => s));
			for (int k = 0; k < 3; k++)
				Assert.Equal(bot.waypointStatus[k], !Is(fork.transform.GetChild(k).renderer, Color.black));
			picked[bot.waypointStatus[0] ? 0 : 2]++;
			fork.IntersectionRoadsMakeVisible(bot);
			Assert.True(bot.waypointStatus.All(s => s));
		}
		// With an even pick, all twelve draws land on the same branch with odds of 2/4096 =
		// 1/2048.
		Assert.True(picked[0] > 0 && picked[2] > 0);
	}

	[Fact]
	public void LevelEnd_Win_ShowsCompletedThenWinScreen_RaisesLevels_NextLevelSaves()
	{
		Level(6);
		for (int m = 2; m <= 3; m++)
		{
			Run("click CloseHint");
			Until(() => LevelManager.currentMission == m);
		}
		Run("click CloseHint");
		Until(() => LevelManager.gameOver);
		Assert.Equal("Mission Completed!", Text("MesajFinish"));
		Assert.True(Logged("GA event: LevelComplete:Level_06"));
		Assert.True(Logged("GA event: FPS:30+"));
		// Controls stay locked after the win: 45 frames of accelerator leave the car in place. The
		// win screen appears only 155 frames after the end, replacing the finish text.
		Run("frames 100");
		Vector3 at = Car.transform.position;
		Run("key UpArrow 45");
		Assert.Equal(at, Car.transform.position);
		Assert.Null(Find("WinScreen(Clone)"));
		Run("frames 10");
		Assert.NotNull(Find("WinScreen(Clone)"));
		Assert.Null(Find("TextFinish"));
		Assert.Equal("Good Job! Now let's see if you can handle the next mission!", Text("MesajFinal"));
		// Both level statics are already 7 here. The prefs are checked after NextLevel, which
		// opens level selection in the Interfaces scene.
		Assert.Equal(7, GeneralScript.currentLevel);
		Assert.Equal(7, GeneralScript.selectableLevel);
		Run("click NextLevel", "frames 40");
		Assert.Equal(7, PlayerPrefs.GetInt("currentLevel"));
		Assert.Equal(7, PlayerPrefs.GetInt("selectableLevel"));
		Assert.Equal("Interfaces", Application.loadedLevelName);
		Assert.NotNull(Find("SelectLevel(Clone)"));
	}

	[Fact]
	public void LevelEnd_FullDamageFails_LostScreenCountsRestarts_RestartAndMainMenu()
	{
		File.WriteAllText(PlayerPrefs.FileName, "currentLevel=2\n");
		Host.Start(new string[0]);
		// Reaches level 2 through the menus (Arcade, the intro, level selection, Start), waiting
		// 35 or 40 frames after each transition.
		Run("click btn_Arcade", "frames 35", "click CloseIntro", "click btn_PlaySelect", "frames 35", "click play_Start", "frames 40", "click CloseHint");
		Controller.life = 100;
		Run("frames 1");
		Assert.Equal("100%", Text("damageText"));
		Assert.Equal("Mission Failed!", Text("MesajFinish"));
		Run("frames 150");
		Assert.Equal("You disappointed me! Try again and do better next time!", Text("MesajFinal"));
		// The counter rises with each lost screen: 1 before Restart is clicked and 2 after the
		// second full-damage loss.
		Assert.Equal(1, PlayerPrefs.GetInt("numberOfLevelRestart"));
		Assert.Equal(1, PlayerPrefs.GetInt("FirstTime"));
		Run("click RestartLevel", "frames 40");
		Assert.Equal(0, PlayerPrefs.GetInt("FirstTime")); // the intro was closed: saved on restart
		Assert.Equal(2, Engine.Log.Count(l => l == "LoadLevel: Level2"));
		Assert.NotNull(Find("Hint(Clone)"));
		Assert.False(LevelManager.gameOver);

		Controller.life = 100;
		Run("frames 151", "click MainMenu", "frames 40");
		Assert.Equal(2, PlayerPrefs.GetInt("numberOfLevelRestart"));
		Assert.NotNull(Find("SelectLevel(Clone)"));
	}

	[Fact]
	public void LevelEnd_WinOnTheLastLevel_Congratulates_AndStaysAtTen()
	{
		Level(10);
		Run("click CloseHint");
		// Mission 3 and its finish flag are set directly, so the level ends without any driving.
		// Both level statics stay at 10 rather than rising to 11.
		LevelManager.currentMission = 3;
		LevelManager.missionFinish = true;
		Run("frames 160");
		Assert.True(Logged("GA event: LevelComplete:Level_10"));
		Assert.NotNull(Find("CongratulationsScreen(Clone)"));
		Assert.Null(Find("WinScreen(Clone)"));
		Assert.StartsWith("You did great, my son.", Text("MesajFinal"));
		Assert.Equal(10, GeneralScript.currentLevel);
		Assert.Equal(10, GeneralScript.selectableLevel);
	}

	[Fact]
	public void Level3_CargoShowsOnlyDuringMissionTwo()
	{
		Level(3);
		// Marfa exists only during mission 2. It is absent in mission 1, created after parking at
		// 40, and removed when parking at 90 moves on to mission 3.
		Assert.Null(Find("Marfa"));
		Run("click CloseHint");
		Park(40);
		Assert.NotNull(Find("Marfa"));
		Run("click CloseHint");
		Park(90);
		Assert.Equal(3, LevelManager.currentMission);
		Assert.Null(Find("Marfa"));
	}
}
