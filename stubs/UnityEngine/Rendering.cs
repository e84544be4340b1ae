// Stand-in for the Unity 4 engine's rendering side (not the real engine): renderers and text boxes
// that measure, a perspective camera, and GUI draws and cursor changes recorded for the host.
using System;

namespace UnityEngine
{
	public class Material : Object
	{
		public Color color = Color.white;
	}

	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class RenderTexture : Texture { }

	public class Renderer : Component
	{
		public bool enabled = true;
		Material shared;
		public Material material { get { return shared ?? (shared = new Material { name = name }); } set { shared = value; } }
		internal override void AfterClone() { if (shared != null) shared = new Material { name = shared.name, color = shared.color }; }

		// The object's unit box times its scale; with a TextMesh, the text's box.
		public Bounds bounds
		{
			get
			{
				TextMesh text = GetComponent<TextMesh>();
				if (text == null) return Physics.WorldBox(transform, Vector3.zero, Vector3.one);
				string[] lines = (text.text ?? "").Split('\n');
				int longest = 0;
				foreach (string line in lines) longest = Math.Max(longest, line.Length);
				Vector3 size = new Vector3(longest * text.characterSize, lines.Length * 2 * text.characterSize, 0);
				return Physics.WorldBox(transform, Vector3.zero, size);
			}
		}
	}

	public sealed class TextMesh : Component
	{
		public string text = "";
		public float characterSize = 1;
	}

	public sealed class Camera : Behaviour
	{
		public float fieldOfView = 60;
		float aspect { get { return (float)Screen.width / Screen.height; } }
		float tanHalf { get { return (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2); } }

		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.objects)
				{
					Camera cam = go.GetComponent<Camera>();
					if (cam != null && cam.enabled && go.tag == "MainCamera" && go.activeInHierarchy) return cam;
				}
				return null;
			}
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			float x = (position.x / Screen.width * 2 - 1) * tanHalf * aspect, y = (position.y / Screen.height * 2 - 1) * tanHalf;
			return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1));
		}
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			return new Vector3((p.x / (p.z * tanHalf * aspect) + 1) / 2, (p.y / (p.z * tanHalf) + 1) / 2, p.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = WorldToViewportPoint(position);
			return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		}
	}

	public static class Screen
	{
		/// <summary>
		/// The screen size is fixed at 1280 by 720 here, while Unity reports the real size of the
		/// window or display.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
		public static bool showCursor = true;
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public enum CursorMode { Auto, ForceSoftware }

	public static class Cursor
	{
		public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode)
		{
			Engine.CursorTexture = texture == null ? "system" : texture.name;
		}
	}

	public enum EventType { MouseDown, MouseUp, Repaint = 7, Layout = 8 }

	public sealed class Event
	{
		public EventType type = EventType.Repaint;
		/// <summary>
		/// The event is always Repaint unless set from outside, while Unity sets Event.current to
		/// the event being handled in each OnGUI call.
		/// </summary>
		public static Event current = new Event();
	}

	public static class GUI
	{
		public static void DrawTexture(Rect position, Texture image)
		{
			Engine.Draws.Add("GUI.DrawTexture " + position + " " + (image == null ? "null" : image.name));
		}
	}

	public static class Graphics
	{
		public static void DrawTexture(Rect screenRect, Texture texture, Material mat = null)
		{
			Engine.Draws.Add("Graphics.DrawTexture " + screenRect + " " + (texture == null ? "null" : texture.name));
		}
	}
}
