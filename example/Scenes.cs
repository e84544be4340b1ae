// The host's scenes, built in code by name and build index (the engine's scene files are not
// written): Start, Interfaces, and Level1..Level10.
using UnityEngine;

public static class Scenes
{
	public static void Register(bool isPc)
	{
		Engine.RegisterScene("Start", 0, () => BuildStart(isPc));
		Engine.RegisterScene("Interfaces", 2, () => MainCamera());
		for (int n = 1; n <= 10; n++) { int level = n; Engine.RegisterScene("Level" + level, level + 2, () => LevelScene.Build(level)); }
	}

	static void BuildStart(bool isPc)
	{
		GameObject general = new GameObject("GeneralScript");
		general.AddComponent<GeneralScript>().isPc = isPc;
		general.AddComponent<ButtonsManager>();
		general.AddComponent<SoundManager>();
		general.AddComponent<CursorManager>();
		general.AddComponent<CustomTween>();
		MainCamera();
		// Below the title screen's buttons, as GeneralScript places the camera.
		GameObject play = new GameObject("Play_btn");
		play.transform.position = new Vector3(-2.268342f, 0.453996f, 1.232891f) + Quaternion.Euler(12.93f, 0, 0.4361972f) * new Vector3(0, -1.1f, 3);
		play.transform.localScale = new Vector3(0.6f, 0.3f, 0.1f);
		play.AddComponent<BoxCollider>();
		play.AddComponent<Play_btn>();
		play.AddComponent<MousePointer>();
	}

	static GameObject MainCamera()
	{
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		return camera;
	}
}
