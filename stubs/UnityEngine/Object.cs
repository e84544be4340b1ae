// Stand-in for the Unity 4 engine's object model (not the real engine): objects that equal null
// once destroyed, game objects with components, scripts and their coroutines.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName;
		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return o is Object && this == (Object)o; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }
		internal Object CloneRaw() { return (Object)MemberwiseClone(); }

		public static void Destroy(Object obj) { Destroy(obj, 0); }
		// Takes effect at the end of the frame, or after t seconds of scaled time.
		public static void Destroy(Object obj, float t)
		{
			if (obj != null) Engine.pendingDestroys.Add(new KeyValuePair<Object, double>(obj, Engine.time + t));
		}
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component).gameObject;
			go.transform.root.gameObject.keep = true;
		}
		public static Object Instantiate(Object original)
		{
			GameObject go = original as GameObject ?? (original as Component).gameObject;
			Engine.deferAwake++;
			GameObject copy = go.CloneTree(null);
			copy.name = go.name + "(Clone)";
			Engine.deferAwake--;
			Engine.AwakeTree(copy);
			if (original is GameObject) return copy;
			return copy.GetComponent(original.GetType());
		}
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			// Only components are searched, so asking for GameObject gives an empty array here,
			// while Unity returns the active game objects.
			foreach (GameObject go in Engine.objects)
				foreach (Component c in go.components)
					if (type.IsInstanceOfType(c) && !c.destroyed && go.activeInHierarchy) found.Add(c);
			Array result = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) result.SetValue(found[i], i);
			return (Object[])result;
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool keep;
		internal int order;
		bool active = true;
		public int layer;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			order = Engine.nextOrder++;
			if (!Engine.loadingAsset) Engine.objects.Add(this);
			else asset = true;
			AddComponent<Transform>();
		}
		internal bool asset;

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy
		{
			get { return active && !asset && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}
		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			Attach(c);
			return c;
		}
		internal void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			MonoBehaviour script = c as MonoBehaviour;
			if (script != null && !asset)
			{
				Engine.scripts.Add(script);
				if (Engine.deferAwake == 0 && activeInHierarchy) Engine.Wake(script);
			}
			if (c is TextMesh && GetComponent<Renderer>() == null) Attach(new Renderer());
		}

		public void SetActive(bool value)
		{
			if (value == active) return;
			bool was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy) Engine.ActivationChanged(this, !was);
		}

		/// <summary>
		/// The name is matched whole, so a path such as "Parent/Child" finds nothing here, while
		/// Unity follows the path down the hierarchy.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.objects)
				if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}

		// Calls the named method on every script of this object.
		public void SendMessage(string methodName)
		{
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour && !c.destroyed) Engine.Send((MonoBehaviour)c, methodName);
		}

		internal GameObject CloneTree(Transform parent)
		{
			GameObject copy = new GameObject(name);
			copy.layer = layer; copy.tag = tag; copy.active = active;
			Transform t = transform, ct = copy.transform;
			ct.SetParentRaw(parent);
			ct.localPosition = t.localPosition; ct.localRotation = t.localRotation; ct.localScale = t.localScale;
			foreach (Component c in components)
			{
				if (c is Transform || c.destroyed) continue;
				Component cc = (Component)c.CloneRaw();
				cc.AfterClone();
				copy.Attach(cc);
			}
			for (int i = 0; i < t.childCount; i++) t.GetChild(i).gameObject.CloneTree(ct);
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Collider collider { get { return gameObject.collider; } }
		public Camera camera { get { return gameObject.camera; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
		internal virtual void AfterClone() { }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (value == isEnabled) return;
				isEnabled = value;
				MonoBehaviour script = this as MonoBehaviour;
				if (script != null && script.awoken && gameObject.activeInHierarchy)
					Engine.Send(script, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		/// <summary>
		/// The routine starts even when the object is inactive, while Unity refuses to start a
		/// coroutine on an inactive game object and logs an error.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine co = new Coroutine { owner = this, routine = routine };
			co.Step();
			if (!co.done) Engine.coroutines.Add(co);
			return co;
		}
		public static void print(object message) { Debug.Log(message); }
		internal override void AfterClone() { awoken = false; started = false; }
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal double resumeAt;
		internal int yieldFrame;
		internal bool done;

		// Runs to the next yield; WaitForSeconds counts scaled time, anything else waits a frame.
		internal void Step()
		{
			bool more;
			try { more = routine.MoveNext(); }
			catch (Exception e) { Engine.LogException(e); more = false; }
			if (!more) { done = true; return; }
			WaitForSeconds wait = routine.Current as WaitForSeconds;
			// A yielded Coroutine waits just one frame here, while in Unity it waits until that
			// coroutine finishes.
			resumeAt = wait != null ? Engine.time + wait.seconds : 0;
			yieldFrame = Time.frameCount;
		}
	}

	public sealed class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }
}
