// Stand-in for the Unity 4 engine's player loop (not the real engine): scripts' messages found by
// name, the frame order, coroutines, destroys, scene loads, and the calls a host makes to drive it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 0.02f;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> scripts = new List<MonoBehaviour>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<KeyValuePair<Object, double>> pendingDestroys = new List<KeyValuePair<Object, double>>();
		internal static int deferAwake, nextOrder;
		internal static bool loadingAsset;
		internal static double time, realTime, fixedAccumulator;
		static string pendingLevel;
		static readonly Dictionary<string, KeyValuePair<int, Action>> scenes = new Dictionary<string, KeyValuePair<int, Action>>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static Collider hovered;

		/// <summary>Every line logged: Debug.Log, print, analytics, page scripts, tweets, quit.</summary>
		public static List<string> Log = new List<string>();
		/// <summary>What OnGUI drew in the last frame.</summary>
		public static List<string> Draws = new List<string>();
		public static string CursorTexture = "system";
		public static bool QuitRequested;

		/// <summary>Forgets every object, scene, input and setting: a fresh engine.</summary>
		public static void Reset()
		{
			objects.Clear(); scripts.Clear(); coroutines.Clear(); pendingDestroys.Clear(); scenes.Clear();
			Log.Clear(); Draws.Clear();
			deferAwake = 0; loadingAsset = false; time = realTime = fixedAccumulator = 0; pendingLevel = null;
			Physics.contacts.Clear(); hovered = null; CursorTexture = "system"; QuitRequested = false;
			Time.timeScale = 1; Time.frameCount = 0; Time.deltaTime = 0;
			Screen.showCursor = true;
			// Seeded with 1 on every Reset, so runs repeat exactly; Unity seeds its generator
			// differently on each launch.
			Random.rng = new System.Random(1);
			Application.loadedLevelName = null; Application.loadedLevel = -1; Application.absoluteURL = "";
			Input.Clear();
			PlayerPrefs.values = null;
		}

		public static void RegisterScene(string name, int buildIndex, Action build)
		{
			scenes[name] = new KeyValuePair<int, Action>(buildIndex, build);
		}

		/// <summary>Builds the named scene now, as the player does for its first scene.</summary>
		public static void LoadFirstScene(string name) { LoadScene(name, false); }

		internal static void RequestLevel(string name) { pendingLevel = name; }

		static void LoadScene(string name, bool notify)
		{
			KeyValuePair<int, Action> scene = scenes[name];
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null && !go.keep) DestroyNow(go);
			Application.loadedLevelName = name;
			Application.loadedLevel = scene.Key;
			int first = objects.Count;
			deferAwake++;
			scene.Value();
			deferAwake--;
			foreach (GameObject go in objects.Skip(first).ToArray())
				if (go.activeInHierarchy) WakeObject(go);
			if (notify)
				foreach (MonoBehaviour s in scripts.ToArray())
					if (s.awoken && s.gameObject.activeInHierarchy) Send(s, "OnLevelWasLoaded", scene.Key);
		}

		/// <summary>Runs one frame of 0.02 s real time, in Unity's order.</summary>
		public static void Frame()
		{
			Time.frameCount++;
			Time.deltaTime = FrameTime * Time.timeScale;
			// Each frame advances a fixed 0.02 s of real time, scaled by Time.timeScale for game
			// time, unlike Unity, where frame length follows the real clock.
			time += 0.02 * Time.timeScale;
			realTime += 0.02;
			foreach (MonoBehaviour s in scripts.ToArray())
				if (!s.started && Runs(s, false)) { s.started = true; Send(s, "Start"); }
			fixedAccumulator += 0.02 * Time.timeScale;
			while (Time.timeScale > 0 && fixedAccumulator >= 0.02 - 1e-9)
			{
				fixedAccumulator -= 0.02;
				float dt = Time.deltaTime;
				Time.deltaTime = FrameTime;
				Broadcast("FixedUpdate");
				Physics.Step();
				Time.deltaTime = dt;
			}
			MouseOver();
			Broadcast("Update");
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done || co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { co.done = true; continue; }
				if (co.yieldFrame < Time.frameCount && time >= co.resumeAt - 1e-9) co.Step();
			}
			coroutines.RemoveAll(co => co.done);
			Broadcast("LateUpdate");
			Draws.Clear();
			Broadcast("OnGUI");
			foreach (KeyValuePair<Object, double> d in pendingDestroys.ToArray())
				if (d.Value <= time + 1e-9) { pendingDestroys.Remove(d); DestroyNow(d.Key); }
			if (pendingLevel != null) { string level = pendingLevel; pendingLevel = null; LoadScene(level, true); }
			Input.EndFrame();
		}

		/// <summary>Sends a message with arguments to every running script, e.g. OnApplicationPause.</summary>
		public static void BroadcastAll(string message, params object[] args)
		{
			foreach (MonoBehaviour s in scripts.ToArray())
				if (s.awoken && s.gameObject.activeInHierarchy) Send(s, message, args);
		}

		static bool Runs(MonoBehaviour s, bool mustHaveStarted)
		{
			return !s.destroyed && s.awoken && s.enabled && (s.started || !mustHaveStarted) && s.gameObject.activeInHierarchy;
		}

		static void Broadcast(string message)
		{
			foreach (MonoBehaviour s in scripts.ToArray())
				if (Runs(s, true)) Send(s, message);
		}

		static void MouseOver()
		{
			Camera cam = Camera.main;
			if (!Input.mouseActive || cam == null) return;
			RaycastHit hit;
			Collider now = Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit, Mathf.Infinity, -5) ? hit.collider : null;
			// Only OnMouseEnter and OnMouseExit come from here; Unity also sends OnMouseOver on
			// every frame the pointer stays over a collider.
			if (now == hovered) return;
			if (hovered != null) BroadcastTo(hovered.gameObject, "OnMouseExit");
			hovered = now;
			if (now != null) BroadcastTo(now.gameObject, "OnMouseEnter");
		}

		internal static void BroadcastTo(GameObject go, string message, params object[] args)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour && Runs((MonoBehaviour)c, false)) Send((MonoBehaviour)c, message, args);
		}

		/// <summary>Calls a message on one script when it has a method of that name.</summary>
		internal static void Send(MonoBehaviour script, string message, params object[] args)
		{
			MethodInfo method = Find(script.GetType(), message);
			if (method == null) return;
			try { method.Invoke(script, method.GetParameters().Length == 0 ? null : args); }
			catch (TargetInvocationException e) { LogException(e.InnerException); }
		}

		static MethodInfo Find(Type type, string name)
		{
			var key = (type, name);
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name);
			return methods[key] = found;
		}

		internal static void LogException(Exception e)
		{
			Debug.Log(e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n').FirstOrDefault()?.Trim());
		}

		internal static void Wake(MonoBehaviour script)
		{
			if (script.awoken || script.destroyed) return;
			script.awoken = true;
			Send(script, "Awake");
			if (script.enabled && !script.destroyed && script.gameObject.activeInHierarchy) Send(script, "OnEnable");
		}

		static void WakeObject(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour) Wake((MonoBehaviour)c);
		}

		internal static void AwakeTree(GameObject root)
		{
			if (!root.activeInHierarchy) return;
			WakeObject(root);
			foreach (Transform child in root.transform.children.ToArray()) AwakeTree(child.gameObject);
		}

		// Runs Awake/OnEnable or OnDisable for the scripts under go whose activity changed.
		internal static void ActivationChanged(GameObject go, bool nowActive)
		{
			if (deferAwake > 0 || go.asset) return;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour s = c as MonoBehaviour;
				if (s == null || s.destroyed) continue;
				if (nowActive)
				{
					if (!s.awoken) Wake(s);
					else if (s.enabled) Send(s, "OnEnable");
				}
				else if (s.awoken)
				{
					if (s.enabled) Send(s, "OnDisable");
					foreach (Coroutine co in coroutines) if (co.owner == s) co.done = true;
				}
			}
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.activeSelf) ActivationChanged(child.gameObject, nowActive);
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			if (go == null)
			{
				Component c = (Component)obj;
				Retire(c, c.gameObject.activeInHierarchy);
				c.gameObject.components.Remove(c);
				return;
			}
			foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
			bool active = go.activeInHierarchy;
			foreach (Component c in go.components.ToArray()) Retire(c, active);
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			go.destroyed = true;
			objects.Remove(go);
		}

		// A destroyed component; a script first gets OnDisable (when it was running) and OnDestroy.
		static void Retire(Component c, bool active)
		{
			MonoBehaviour s = c as MonoBehaviour;
			if (s != null && s.awoken && s.enabled && active) Send(s, "OnDisable");
			if (s != null && s.awoken) Send(s, "OnDestroy");
			c.destroyed = true;
			if (s != null) scripts.Remove(s);
		}

		/// <summary>The active objects as indented lines: name, world position, any text.</summary>
		public static List<string> Describe()
		{
			List<string> lines = new List<string>();
			foreach (GameObject go in objects)
				if (go.transform.parent == null) Describe(go.transform, 0, lines);
			return lines;
		}

		static void Describe(Transform t, int depth, List<string> lines)
		{
			if (!t.gameObject.activeInHierarchy) return;
			TextMesh text = t.GetComponent<TextMesh>();
			string line = new string(' ', depth * 2) + t.name + " " + t.position;
			if (t.localEulerAngles != Vector3.zero) line += " turned " + t.localEulerAngles;
			if (text != null && !string.IsNullOrEmpty(text.text)) line += " \"" + text.text.Replace("\n", "\\n") + "\"";
			foreach (Component c in t.gameObject.components)
			{
				AudioSource a = c as AudioSource;
				if (a != null && a.clip != null) line += string.Format(" [{0} {1}{2} volume {3:F2}]", a.clip.name, a.isPlaying ? "playing" : "stopped", a.loop ? " loop" : "", a.volume);
			}
			lines.Add(line);
			foreach (Transform child in t.children) Describe(child, depth + 1, lines);
		}
	}
}
