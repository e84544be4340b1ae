// The host's part (stands in for the engine's player and its scene files): registers the scenes,
// starts the first one and runs frames on typed commands.
using System;
using System.Globalization;
using UnityEngine;

public static class Host
{
	/// <summary>Starts a fresh engine on the first scene: arguments --touch and --url URL.</summary>
	public static void Start(string[] args)
	{
		Engine.Reset();
		bool touch = Array.IndexOf(args, "--touch") >= 0;
		int url = Array.IndexOf(args, "--url");
		if (url >= 0 && url + 1 < args.Length) Application.absoluteURL = args[url + 1];
		Scenes.Register(!touch);
		Engine.LoadFirstScene("Start");
		Engine.Frame();
	}

	/// <summary>Runs one command line; false once the game has quit or `quit` was typed.</summary>
	public static bool Command(string line)
	{
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return true;
		try { return Command(words); }
		catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
		{
			Console.WriteLine("bad command: " + line);
			return true;
		}
	}

	static bool Command(string[] words)
	{
		int count = words.Length > 2 ? int.Parse(words[2], CultureInfo.InvariantCulture) : 1;
		switch (words[0])
		{
			case "frames":
				Frames(int.Parse(words[1], CultureInfo.InvariantCulture), null);
				break;
			case "key":
				KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), words[1], true);
				Frames(count, i => Input.HoldKey(key, i == 0));
				break;
			case "click":
				if (!Aim(words[1], out Vector3 point)) break;
				Input.MoveMouse(point);
				Frames(2, i => Input.Fire(i == 0));
				break;
			case "tap":
				if (Aim(words[1], out Vector3 tapAt)) Frames(2, i => Input.SetTouch(tapAt, i == 0 ? TouchPhase.Began : TouchPhase.Ended));
				break;
			case "touch":
				if (Aim(words[1], out Vector3 touchAt)) Frames(count, i => Input.SetTouch(touchAt, i == 0 ? TouchPhase.Began : TouchPhase.Stationary));
				break;
			case "pause":
			case "resume":
				Engine.BroadcastAll("OnApplicationPause", words[0] == "pause");
				break;
			case "show":
				foreach (string l in Engine.Describe()) Console.WriteLine(l);
				foreach (string d in Engine.Draws) Console.WriteLine("drawn: " + d);
				Console.WriteLine("cursor: " + Engine.CursorTexture + (Screen.showCursor ? "" : " (system cursor hidden)"));
				break;
			case "quit":
				return false;
			default:
				Console.WriteLine("unknown command: " + words[0]);
				break;
		}
		return !Engine.QuitRequested;
	}

	static void Frames(int n, Action<int> input)
	{
		for (int i = 0; i < n && !Engine.QuitRequested; i++)
		{
			if (input != null) input(i);
			Engine.Frame();
		}
	}

	// The screen point of the named active object's collider, as the main camera sees it.
	static bool Aim(string name, out Vector3 point)
	{
		GameObject target = GameObject.Find(name);
		point = Vector3.zero;
		if (target == null || target.collider == null || Camera.main == null)
		{
			Console.WriteLine("nothing to aim at: " + name);
			return false;
		}
		point = Camera.main.WorldToScreenPoint(target.collider.bounds.center);
		return true;
	}
}
