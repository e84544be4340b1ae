// The host's stand-in for the Level1..Level10 scene files: the HUD on the camera, the player's road
// along +z with its missions, a traffic loop with an intersection beside it, and the police car.
using UnityEngine;

public static class LevelScene
{
	static readonly float[] missionZ = { 40, 90, 140 };
	// Missions 1..3 of each level as LevelManager's table has them: Parking, Time trial, Damage,
	// Chase by the police. Only parking spots get a ParkingCheck.
	static readonly string[] missions = { "PPC", "PPT", "PPT", "TDP", "PCP", "DTT", "PCP", "TPC", "TPT", "DTC" };
	// Gates across the player's road, kept out of the spots where the car stops in a mission.
	static readonly float[] roadGates = { 10, 20, 31, 49, 60, 70, 81, 99, 110, 120, 131, 149, 160, 170 };
	static int gates;

	public static void Build(int level)
	{
		gates = 0;
		GameObject cam = Obj("Main Camera", null, new Vector3(0, 6.4f, -9), Vector3.one);
		cam.tag = "MainCamera";
		cam.transform.LookAt(new Vector3(0, 1.4f, 1));
		cam.AddComponent<Camera>();
		cam.AddComponent<CarCamera>();
		Hud(cam.transform);

		Transform[] m = new Transform[4];
		WheelCollider[] w = new WheelCollider[4];
		GameObject car = Car("PlayerCar", null, Vector3.zero, 0, "carBody", m, w);
		Box("ParkingBody", car.transform, new Vector3(0, 0.5f, 0), new Vector3(1.8f, 0.6f, 4), "Default", true);
		CarController player = car.AddComponent<CarController>();
		player.listOfCar = level == 3 ? CarController.typeOfCar.TRUCK : level == 4 || level == 10 ? CarController.typeOfCar.SPORTCAR
			: level == 7 ? CarController.typeOfCar.AMBULANCE : level == 9 ? CarController.typeOfCar.POLICE : CarController.typeOfCar.CAR;
		player.engine = new CarController.Engine();
		player.wheelFL = new CarController.Wheel { transform = m[0], collider = w[0] };
		player.wheelFR = new CarController.Wheel { transform = m[1], collider = w[1] };
		player.wheelRL = new CarController.Wheel { transform = m[2], collider = w[2] };
		player.wheelRR = new CarController.Wheel { transform = m[3], collider = w[3] };
		car.AddComponent<InputManager>().isTir = level == 3;
		if (level == 3) Obj("Marfa", car.transform, new Vector3(0, 1.7f, -0.8f), new Vector3(1.6f, 0.8f, 2)).AddComponent<Renderer>();

		GameObject manager = new GameObject("LevelManager");
		manager.AddComponent<LevelManager>();
		manager.AddComponent<TimeManager>();
		manager.AddComponent<HUDFPS>();

		Traffic();

		// The police waits a little behind where the car stops before the chase; the gate just
		// ahead of it is its first.
		string row = missions[level - 1];
		float policeZ = missionZ[System.Math.Max(row.IndexOf('C'), 1) - 1] - 15;
		GameObject police = Car("PoliceCarBot", null, new Vector3(0, 0, policeZ), 0, "policeBody", m, w);
		PoliceCarController cop = police.AddComponent<PoliceCarController>();
		cop.engine = new PoliceCarController.Engine();
		cop.wheelFL = new PoliceCarController.Wheel { transform = m[0], collider = w[0] };
		cop.wheelFR = new PoliceCarController.Wheel { transform = m[1], collider = w[1] };
		cop.wheelRL = new PoliceCarController.Wheel { transform = m[2], collider = w[2] };
		cop.wheelRR = new PoliceCarController.Wheel { transform = m[3], collider = w[3] };
		cop.layerMask = 1 << LayerMask.NameToLayer("Waypoints");

		Box("Road", null, new Vector3(50, -0.5f, 90), new Vector3(200, 1, 260), "Default", false).AddComponent<Renderer>();
		Transform waypoints = new GameObject("Waypoints").transform;
		foreach (float z in roadGates)
			Gate(waypoints, 0, z, 10, 1).tag = z == policeZ + 6 ? "Police" : "Untagged";
		// Traffic loop, driven clockwise (bots keep right and turn right well): west road north,
		// north road east, east road south, south road west, and a cross street at z = 90.
		foreach (float z in new float[] { 34, 48, 62, 117, 131, 145 }) Gate(waypoints, 40, z, 10, 1);
		foreach (float z in new float[] { 34, 48, 62, 76, 110, 128, 146 }) Gate(waypoints, 100, z, 10, 1);
		foreach (float x in new float[] { 55, 70, 85 }) { Gate(waypoints, x, 20, 1, 10); Gate(waypoints, x, 160, 1, 10); }
		Gate(waypoints, 66, 90, 1, 10);
		float[] squares = { 40, 20, 40, 160, 100, 160, 100, 90, 100, 20 };
		for (int i = 0; i < squares.Length; i += 2) Gate(waypoints, squares[i], squares[i + 1], 10, 10);
		// The west road forks: 1 before the cross street, 2 into it, 3 straight on.
		GameObject fork = new GameObject("IntersectionRoads");
		fork.AddComponent<IntersectionRoads>();
		GameObject[] branches = { Gate(fork.transform, 40, 77, 10, 1), Gate(fork.transform, 53, 90, 1, 10), Gate(fork.transform, 40, 103, 10, 1) };
		for (int i = 0; i < 3; i++)
		{
			branches[i].name = "Waypoint_Intersection" + (i + 1);
			branches[i].AddComponent<Renderer>();
		}

		for (int i = 1; i <= 3; i++)
		{
			GameObject mission = Box("Mission" + i, null, new Vector3(0, 2, missionZ[i - 1]), new Vector3(6, 4, 10), "Default", true);
			if (row[i - 1] == 'P') mission.AddComponent<ParkingCheck>();
			Obj("MissionActive" + i, mission.transform, Vector3.zero, Vector3.one).AddComponent<Renderer>();
		}

		GameObject map = new GameObject("MiniMapManager");
		MiniMapManager mini = map.AddComponent<MiniMapManager>();
		mini.MiniMapTexture = new RenderTexture { name = "MiniMap" };
		mini.texturaPeste = new Texture2D { name = "MiniMapFrame" };
		GameObject mapCam = Obj("MiniMapCamera", map.transform, new Vector3(0, 80, 0), Vector3.one);
		mapCam.transform.localEulerAngles = new Vector3(90, 0, 0);
		mapCam.AddComponent<Camera>();
		mapCam.AddComponent<MiniMapFollow>();
		GameObject marker = Obj("PlayerOnMinimap", mapCam.transform, new Vector3(0, 0, 70), Vector3.one);
		marker.AddComponent<Renderer>();
		Obj("MissionDirection", marker.transform, new Vector3(0, 0, 3), new Vector3(1, 1, 4)).AddComponent<Renderer>();

		Box("ColliderCircuit", null, new Vector3(0, 2, -6), new Vector3(12, 4, 1), "ColliderCircuit", false);
	}

	// Two traffic cars: one on the west road near the start, one on the far north road.
	static void Traffic()
	{
		GameObject bots = new GameObject("BotManager");
		bots.AddComponent<BotManager>();
		Vector3[] at = { new Vector3(43, 0, 38), new Vector3(62, 0, 157) };
		float[] yaw = { 0, 90 };
		for (int i = 0; i < 2; i++)
		{
			Transform[] m = new Transform[4];
			WheelCollider[] w = new WheelCollider[4];
			GameObject bot = Car("BotCar" + (i + 1), bots.transform, at[i], yaw[i], "botBody", m, w);
			BotController b = bot.AddComponent<BotController>();
			b.engine = new BotController.Engine();
			b.wheelFL = new BotController.Wheel { transform = m[0], collider = w[0] };
			b.wheelFR = new BotController.Wheel { transform = m[1], collider = w[1] };
			b.wheelRL = new BotController.Wheel { transform = m[2], collider = w[2] };
			b.wheelRR = new BotController.Wheel { transform = m[3], collider = w[3] };
			b.layerMask = 1 << LayerMask.NameToLayer("Waypoints");
			b.layerMaskDetect = 1 << LayerMask.NameToLayer("Car");
		}
	}

	// A car standing on the road (top at y = 0): wheels of radius 0.4, front ones named with F,
	// and a Body box on layer Car above them holding the mesh.
	static GameObject Car(string name, Transform parent, Vector3 at, float yaw, string mesh, Transform[] m, WheelCollider[] w)
	{
		GameObject car = Obj(name, parent, at + new Vector3(0, 0.4f, 0), Vector3.one);
		car.transform.localEulerAngles = new Vector3(0, yaw, 0);
		car.AddComponent<Rigidbody>().mass = 30;
		GameObject body = Box("Body", car.transform, new Vector3(0, 0.5f, 0), new Vector3(1.8f, 0.8f, 4), "Car", false);
		Obj(mesh, body.transform, Vector3.zero, new Vector3(1.8f, 0.8f, 4)).AddComponent<Renderer>();
		string[] n = { "FL", "FR", "RL", "RR" };
		for (int i = 0; i < 4; i++)
		{
			Vector3 spot = new Vector3(i % 2 == 0 ? -0.8f : 0.8f, 0, i < 2 ? 1.3f : -1.3f);
			w[i] = Obj("Collider" + n[i], car.transform, spot, Vector3.one).AddComponent<WheelCollider>();
			GameObject wheel = Obj("Wheel" + n[i], car.transform, spot, new Vector3(0.3f, 0.8f, 0.8f));
			wheel.AddComponent<Renderer>();
			wheel.AddComponent<WheelAlignment>().CorrespondingCollider = w[i];
			m[i] = wheel.transform;
		}
		return car;
	}

	// A trigger gate on layer Waypoints, sizeX by sizeZ, four units high, standing on the road.
	static GameObject Gate(Transform parent, float x, float z, float sizeX, float sizeZ)
	{
		return Box("Waypoint" + ++gates, parent, new Vector3(x, 2, z), new Vector3(sizeX, 4, sizeZ), "Waypoints", true);
	}

	static void Hud(Transform cam)
	{
		Text("Countdown", cam, new Vector3(0, 0.15f, 1));
		Button("Pause", cam, new Vector3(0.85f, 0.45f, 1), "ButoaneInterfete");
		Transform menu = Obj("PauseMenu", cam, new Vector3(0, 0, 0.9f), Vector3.one).transform;
		string[] items = { "ResumeLevel", "RestartLevelMenu", "MainMenu", "OptionsButton", "MoreGamesInGame" };
		for (int i = 0; i < items.Length; i++)
			Button(items[i], menu, new Vector3(0, 0.24f - 0.12f * i, 0), "ButoaneInterfete").transform.localScale = new Vector3(0.4f, 0.1f, 0.01f);
		Transform left = Obj("AlignLeft", cam, new Vector3(-0.75f, -0.4f, 1), Vector3.one).transform;
		Button("Left", left, new Vector3(-0.1f, 0, 0), "Controls");
		Button("Right", left, new Vector3(0.1f, 0, 0), "Controls");
		Transform right = Obj("AlignRight", cam, new Vector3(0.75f, -0.4f, 1), Vector3.one).transform;
		Button("Brake", right, new Vector3(-0.1f, 0, 0), "Controls");
		Button("Accelerate", right, new Vector3(0.1f, 0, 0), "Controls");
		Text("timeText", Obj("time", cam, new Vector3(0, 0.45f, 1), Vector3.one).transform, Vector3.zero);
		Text("targetDamageText", Obj("targetDamage", cam, new Vector3(-0.5f, 0.45f, 1), Vector3.one).transform, new Vector3(0.1f, 0, 0));
		Text("damageText", cam, new Vector3(0.5f, 0.45f, 1));
		Text("MesajFinish", Obj("TextFinish", cam, new Vector3(0, 0.1f, 0.95f), Vector3.one).transform, Vector3.zero);
	}

	static GameObject Button(string name, Transform parent, Vector3 at, string layer)
	{
		GameObject button = Box(name, parent, at, Vector3.one, layer, false);
		button.transform.localScale = new Vector3(0.15f, 0.12f, 0.01f);
		button.AddComponent<Renderer>();
		return button;
	}

	static void Text(string name, Transform parent, Vector3 at)
	{
		Obj(name, parent, at, Vector3.one).AddComponent<TextMesh>().characterSize = 0.03f;
	}

	static GameObject Box(string name, Transform parent, Vector3 at, Vector3 size, string layer, bool trigger)
	{
		GameObject go = Obj(name, parent, at, Vector3.one);
		go.layer = LayerMask.NameToLayer(layer);
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = size;
		box.isTrigger = trigger;
		return go;
	}

	// Placed in the parent's space: setting parent keeps the world pose, so the local pose is set after.
	static GameObject Obj(string name, Transform parent, Vector3 at, Vector3 scale)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = at;
		go.transform.localRotation = Quaternion.identity;
		go.transform.localScale = scale;
		return go;
	}
}
