// Stand-in for the Unity 4 engine's application services (not the real engine): scene loads,
// the page host, time, the log, saved settings, and resources loaded from the game's own files.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace UnityEngine
{
	public static class Application
	{
		public static string loadedLevelName { get; internal set; }
		public static int loadedLevel { get; internal set; }
		/// <summary>
		/// A plain settable field here, which Host fills from the --url argument; in Unity
		/// absoluteURL is read-only.
		/// </summary>
		public static string absoluteURL = "";
		// Takes effect at the end of the frame.
		public static void LoadLevel(string name) { Debug.Log("LoadLevel: " + name); Engine.RequestLevel(name); }
		/// <summary>
		/// Only logs the script; Unity's web player would run it in the hosting page.
		/// </summary>
		public static void ExternalEval(string script) { Debug.Log("ExternalEval: " + script); }
		/// <summary>
		/// Only logs and raises Engine.QuitRequested, which ends the host's command loop; Unity
		/// closes the player.
		/// </summary>
		public static void Quit() { Debug.Log("Application.Quit"); Engine.QuitRequested = true; }
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
		public static int frameCount { get; internal set; }
		public static float time { get { return (float)Engine.time; } }
		public static float realtimeSinceStartup { get { return (float)Engine.realTime; } }
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			string line = message == null ? "Null" : message.ToString();
			Console.WriteLine(line);
			Engine.Log.Add(line);
		}
		/// <summary>
		/// Empty body: nothing is drawn, whereas Unity draws the line in the editor's Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	public static class WWW
	{
		public static string EscapeURL(string s) { return System.Net.WebUtility.UrlEncode(s); }
	}

	/// <summary>Saved settings: in memory and in a key=value file in the working folder.</summary>
	public static class PlayerPrefs
	{
		public const string FileName = "PlayerPrefs.txt";
		internal static Dictionary<string, string> values;

		static Dictionary<string, string> Values()
		{
			if (values != null) return values;
			values = new Dictionary<string, string>();
			if (File.Exists(FileName))
				foreach (string line in File.ReadAllLines(FileName))
				{
					int eq = line.IndexOf('=');
					if (eq > 0) values[line.Substring(0, eq)] = line.Substring(eq + 1);
				}
			return values;
		}
		public static bool HasKey(string key) { return Values().ContainsKey(key); }
		public static int GetInt(string key, int defaultValue = 0)
		{
			string v;
			return Values().TryGetValue(key, out v) ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
		}
		public static void SetInt(string key, int value)
		{
			Values()[key] = value.ToString(CultureInfo.InvariantCulture);
			// The whole file is rewritten on every SetInt; Unity keeps changes in memory until
			// PlayerPrefs.Save or quit.
			File.WriteAllLines(FileName, values.Select(kv => kv.Key + "=" + kv.Value));
		}
	}

	/// <summary>Loads the game's files under Resources/: XML prefabs, PNG textures, WAV clips.</summary>
	public static class Resources
	{
		static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static Object Load(string path, Type systemTypeInstance)
		{
			Object asset;
			if (!cache.TryGetValue(path, out asset))
			{
				string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
				string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
				string name = Path.GetFileName(path);
				if (file == null) asset = null;
				else if (file.EndsWith(".xml")) asset = Prefab(XElement.Load(file));
				else if (file.EndsWith(".png")) asset = new Texture2D { name = name };
				else asset = new AudioClip { name = name };
				cache[path] = asset;
			}
			return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
		}
		/// <summary>
		/// Empty body: nothing is freed, unlike Unity, which unloads assets that are no longer
		/// referenced.
		/// </summary>
		public static void UnloadUnusedAssets() { }

		static GameObject Prefab(XElement root)
		{
			Engine.loadingAsset = true;
			try { return Build(root, null); }
			finally { Engine.loadingAsset = false; }
		}

		// A <GameObject> element with its attributes, component elements and child objects.
		static GameObject Build(XElement e, Transform parent)
		{
			GameObject go = new GameObject((string)e.Attribute("name"));
			go.transform.SetParentRaw(parent);
			if (e.Attribute("layer") != null) go.layer = LayerMask.NameToLayer((string)e.Attribute("layer"));
			if (e.Attribute("tag") != null) go.tag = (string)e.Attribute("tag");
			if (e.Attribute("position") != null) go.transform.localPosition = (Vector3)Parse(typeof(Vector3), (string)e.Attribute("position"));
			if (e.Attribute("rotation") != null) go.transform.localEulerAngles = (Vector3)Parse(typeof(Vector3), (string)e.Attribute("rotation"));
			if (e.Attribute("scale") != null) go.transform.localScale = (Vector3)Parse(typeof(Vector3), (string)e.Attribute("scale"));
			if ((string)e.Attribute("active") == "false") go.SetActive(false);
			foreach (XElement child in e.Elements())
			{
				if (child.Name.LocalName == "GameObject") { Build(child, go.transform); continue; }
				Type type = ComponentType(child.Name.LocalName);
				Component c = go.GetComponent(type);
				if (c == null || !(c is Transform || c is Renderer)) { c = (Component)Activator.CreateInstance(type); go.Attach(c); }
				foreach (XAttribute a in child.Attributes()) Set(c, a.Name.LocalName, a.Value);
			}
			return go;
		}

		static Type ComponentType(string name)
		{
			foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = asm.GetTypes().FirstOrDefault(x => x.Name == name && typeof(Component).IsAssignableFrom(x));
				if (t != null) return t;
			}
			throw new ArgumentException("No component type " + name);
		}

		static void Set(Component c, string member, string text)
		{
			FieldInfo f = c.GetType().GetField(member);
			if (f != null) { f.SetValue(c, Parse(f.FieldType, text)); return; }
			PropertyInfo p = c.GetType().GetProperty(member);
			p.SetValue(c, Parse(p.PropertyType, text));
		}

		static object Parse(Type type, string text)
		{
			if (type == typeof(Vector3))
			{
				float[] v = text.Split(',').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
				return new Vector3(v[0], v[1], v[2]);
			}
			if (type.IsEnum) return Enum.Parse(type, text);
			return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
		}
	}
}
