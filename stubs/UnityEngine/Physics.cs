// Stand-in for the Unity 4 engine's physics (not the real engine): rays against collider boxes,
// a plain vehicle model for bodies on wheels, and trigger/collision messages on new contacts.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		// The box in local space; colliders without one (wheels) are never hit.
		internal virtual bool Box(out Vector3 center, out Vector3 size) { center = size = Vector3.zero; return false; }
		public Bounds bounds
		{
			get
			{
				Vector3 c, s;
				if (!Box(out c, out s)) return new Bounds(transform.position, Vector3.zero);
				return Physics.WorldBox(transform, c, s);
			}
		}
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					if (t.rigidbody != null) return t.rigidbody;
				return null;
			}
		}
	}

	public sealed class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		internal override bool Box(out Vector3 c, out Vector3 s) { c = center; s = size; return true; }
	}

	public sealed class WheelCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.4f;
		public float suspensionDistance = 0.3f;
		public float motorTorque, brakeTorque, steerAngle;
		public float rpm { get; internal set; }
	}

	public sealed class Rigidbody : Component
	{
		public bool isKinematic;
		public float mass = 1;
		public Vector3 centerOfMass;
		internal float speed;
		/// <summary>
		/// Velocity points only along the body's forward axis at its wheel speed, while Unity's
		/// velocity is the full vector, including gravity and sliding.
		/// </summary>
		public Vector3 velocity { get { return isKinematic ? Vector3.zero : transform.forward * speed; } }
	}

	public sealed class Collision
	{
		public Vector3 relativeVelocity { get; internal set; }
		public GameObject gameObject { get; internal set; }
		public Collider collider { get; internal set; }
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Vector3 point { get; internal set; }
		public float distance { get; internal set; }
		public Transform transform { get { return collider.transform; } }
	}

	public struct LayerMask
	{
		// Unity's built-in layers, then the game's own from 8 up.
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "",
			"ButoaneInterfete", "Controls", "Waypoints", "Car", "ColliderCircuit" };
		public int value;
		public static int NameToLayer(string layerName) { return Array.IndexOf(names, layerName); }
		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
	}

	public static class Physics
	{
		internal static HashSet<KeyValuePair<Collider, Collider>> contacts = new HashSet<KeyValuePair<Collider, Collider>>();

		internal static Bounds WorldBox(Transform t, Vector3 center, Vector3 size)
		{
			Vector3 lo = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), hi = -lo;
			for (int i = 0; i < 8; i++)
			{
				Vector3 corner = center + Vector3.Scale(size * 0.5f, new Vector3((i & 1) * 2 - 1, (i & 2) - 1, (i & 4) / 2 - 1));
				Vector3 p = t.TransformPoint(corner);
				lo = Vector3.Min(lo, p); hi = Vector3.Max(hi, p);
			}
			return new Bounds((lo + hi) * 0.5f, hi - lo);
		}

		static IEnumerable<Collider> Colliders()
		{
			foreach (GameObject go in Engine.objects.ToArray())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is Collider && ((Collider)c).enabled && !c.destroyed) yield return (Collider)c;
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			return Cast(ray.origin, ray.direction, distance, layerMask, out hitInfo);
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			return Cast(origin, direction.normalized, distance, -5, out hitInfo);
		}
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask)
		{
			return Cast(start, (end - start).normalized, (end - start).magnitude, layerMask, out hitInfo);
		}

		// Nearest hit of the oriented boxes on the mask's layers; a box holding the start is skipped.
		static bool Cast(Vector3 origin, Vector3 dir, float distance, int layerMask, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			float best = distance;
			foreach (Collider c in Colliders())
			{
				Vector3 center, size;
				if ((layerMask & (1 << c.gameObject.layer)) == 0 || !c.Box(out center, out size)) continue;
				Transform t = c.transform;
				Vector3 o = t.InverseTransformPoint(origin) - center;
				Vector3 d = t.InverseTransformPoint(origin + dir) - center - o;
				float enter = 0, exit = float.MaxValue;
				bool miss = false;
				for (int axis = 0; axis < 3 && !miss; axis++)
				{
					float oa = axis == 0 ? o.x : axis == 1 ? o.y : o.z, da = axis == 0 ? d.x : axis == 1 ? d.y : d.z;
					float half = (axis == 0 ? size.x : axis == 1 ? size.y : size.z) * 0.5f;
					if (Math.Abs(da) < 1e-9f) { miss = oa < -half || oa > half; continue; }
					float t1 = (-half - oa) / da, t2 = (half - oa) / da;
					enter = Math.Max(enter, Math.Min(t1, t2));
					exit = Math.Min(exit, Math.Max(t1, t2));
					miss = enter > exit;
				}
				bool inside = Math.Abs(o.x) <= size.x / 2 && Math.Abs(o.y) <= size.y / 2 && Math.Abs(o.z) <= size.z / 2;
				if (miss || inside || enter > best) continue;
				best = enter;
				hitInfo = new RaycastHit { collider = c, point = origin + dir * enter, distance = enter };
			}
			return hitInfo.collider != null;
		}

		// One physics step of 0.02 s: bodies on wheels move, then new contacts send their messages.
		internal static void Step()
		{
			float dt = Time.deltaTime;
			foreach (GameObject go in Engine.objects.ToArray())
			{
				Rigidbody body = go.GetComponent<Rigidbody>();
				if (body == null || !go.activeInHierarchy) continue;
				List<WheelCollider> wheels = new List<WheelCollider>();
				Wheels(go.transform, wheels);
				// Bodies without wheels are never moved here, while Unity moves every
				// non-kinematic body under gravity and collisions.
				if (wheels.Count == 0) continue;
				if (body.isKinematic) body.speed = 0;
				else Drive(body, wheels, dt);
				foreach (WheelCollider w in wheels) w.rpm = body.speed / (2 * (float)Math.PI * w.radius) * 60;
			}
			Contacts();
		}

		static void Wheels(Transform t, List<WheelCollider> wheels)
		{
			WheelCollider w = t.GetComponent<WheelCollider>();
			if (w != null && w.enabled) wheels.Add(w);
			foreach (Transform child in t.children)
				if (child.gameObject.activeSelf) Wheels(child, wheels);
		}

		/// <summary>
		/// Speed changes only from summed torque over radius and mass, and turning uses the
		/// averaged steer angle and the wheelbase, with no suspension, friction curves or sideways
		/// slip, unlike Unity's wheel colliders.
		/// </summary>
		static void Drive(Rigidbody body, List<WheelCollider> wheels, float dt)
		{
			float motor = 0, brake = 0, steer = 0, front = float.MinValue, back = float.MaxValue;
			int steering = 0;
			foreach (WheelCollider w in wheels)
			{
				motor += w.motorTorque / w.radius;
				brake += Math.Max(0, w.brakeTorque) / w.radius;
				if (w.steerAngle != 0) { steer += w.steerAngle; steering++; }
				float z = body.transform.InverseTransformPoint(w.transform.position).z;
				front = Math.Max(front, z); back = Math.Min(back, z);
			}
			float mass = Math.Max(body.mass, 0.001f), s = body.speed;
			if (Math.Abs(s) < 1e-4f)
				s = Math.Abs(motor) > brake ? Math.Sign(motor) * (Math.Abs(motor) - brake) / mass * dt : 0;
			else
			{
				s += motor / mass * dt;
				float slow = brake / mass * dt;
				s = Math.Abs(s) <= slow ? 0 : s - Math.Sign(s) * slow;
			}
			body.speed = s;
			float wheelbase = front - back > 0.1f ? front - back : 2.5f;
			if (steering > 0)
			{
				double turn = s * Math.Tan(steer / steering * Mathf.Deg2Rad) / wheelbase * Mathf.Rad2Deg * dt;
				body.transform.rotation = Quaternion.AngleAxis((float)turn, Vector3.up) * body.transform.rotation;
			}
			body.transform.position += body.transform.forward * s * dt;
		}

		/// <summary>
		/// Only Enter messages are sent, when a pair first overlaps, while Unity also sends the
		/// Stay and Exit messages for triggers and collisions.
		/// </summary>
		static void Contacts()
		{
			List<Collider> all = new List<Collider>();
			List<Bounds> boxes = new List<Bounds>();
			List<Rigidbody> bodies = new List<Rigidbody>();
			foreach (Collider c in Colliders())
			{
				Vector3 a, b;
				if (!c.Box(out a, out b)) continue;
				all.Add(c); boxes.Add(c.bounds); bodies.Add(c.attachedRigidbody);
			}
			HashSet<KeyValuePair<Collider, Collider>> now = new HashSet<KeyValuePair<Collider, Collider>>();
			List<KeyValuePair<Collider, Collider>> fresh = new List<KeyValuePair<Collider, Collider>>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					if ((bodies[i] == null && bodies[j] == null) || bodies[i] == bodies[j] || !Overlap(boxes[i], boxes[j])) continue;
					KeyValuePair<Collider, Collider> pair = new KeyValuePair<Collider, Collider>(a, b);
					now.Add(pair);
					if (!contacts.Contains(pair)) fresh.Add(pair);
				}
			contacts = now;
			foreach (KeyValuePair<Collider, Collider> pair in fresh)
			{
				Contact(pair.Key, pair.Value);
				Contact(pair.Value, pair.Key);
			}
		}

		/// <summary>
		/// Each box is compared through its world-aligned enclosing box, so rotated boxes can count
		/// as touching where Unity, which tests the oriented shapes, finds no contact.
		/// </summary>
		static bool Overlap(Bounds a, Bounds b)
		{
			Vector3 d = a.center - b.center, e = a.extents + b.extents;
			return Math.Abs(d.x) < e.x && Math.Abs(d.y) < e.y && Math.Abs(d.z) < e.z;
		}

		// Messages to one side of a new contact: its collider's object and its body's object.
		static void Contact(Collider self, Collider other)
		{
			if (self.destroyed || other.destroyed) return;
			Rigidbody mine = self.attachedRigidbody, theirs = other.attachedRigidbody;
			object arg;
			string message;
			if (self.isTrigger || other.isTrigger) { message = "OnTriggerEnter"; arg = other; }
			else
			{
				message = "OnCollisionEnter";
				Vector3 v = (mine != null ? mine.velocity : Vector3.zero) - (theirs != null ? theirs.velocity : Vector3.zero);
				arg = new Collision { relativeVelocity = v, collider = other, gameObject = theirs != null ? theirs.gameObject : other.gameObject };
			}
			Engine.BroadcastTo(self.gameObject, message, arg);
			if (mine != null && mine.gameObject != self.gameObject) Engine.BroadcastTo(mine.gameObject, message, arg);
		}
	}
}
