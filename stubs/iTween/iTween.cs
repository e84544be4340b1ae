// Stand-in for the iTween tween library: not the real thing. It holds only what the game's scripts
// call (Move/Scale/Rotate/Fade/Color To and From, RotateBy with a Hashtable of arguments) and does
// the tweening plainly, one iTween component per tween on the target object.
using UnityEngine;
using System.Collections;

public class iTween : MonoBehaviour {

	public enum EaseType { linear, easeInQuad, easeOutQuad, easeInOutQuad }

	enum Kind { Move, Scale, Rotate, RotateBy, Fade, Tint }

	Kind kind;
	bool from, local, realTime, running, done;
	Hashtable args;
	float dur, delay, elapsed, lastReal;
	EaseType ease;
	Vector3[] pts;
	Color c0, c1;

	public static void MoveTo (GameObject target, Hashtable args) { Launch(target, args, Kind.Move, false); }
	public static void MoveFrom (GameObject target, Hashtable args) { Launch(target, args, Kind.Move, true); }
	public static void ScaleTo (GameObject target, Hashtable args) { Launch(target, args, Kind.Scale, false); }
	public static void ScaleFrom (GameObject target, Hashtable args) { Launch(target, args, Kind.Scale, true); }
	public static void RotateTo (GameObject target, Hashtable args) { Launch(target, args, Kind.Rotate, false); }
	public static void RotateFrom (GameObject target, Hashtable args) { Launch(target, args, Kind.Rotate, true); }
	public static void RotateBy (GameObject target, Hashtable args) { Launch(target, args, Kind.RotateBy, false); }
	public static void FadeTo (GameObject target, Hashtable args) { Launch(target, args, Kind.Fade, false); }
	public static void FadeFrom (GameObject target, Hashtable args) { Launch(target, args, Kind.Fade, true); }
	public static void ColorTo (GameObject target, Hashtable args) { Launch(target, args, Kind.Tint, false); }
	public static void ColorFrom (GameObject target, Hashtable args) { Launch(target, args, Kind.Tint, true); }

	static void Launch (GameObject target, Hashtable args, Kind kind, bool from) {
		iTween t = target.AddComponent<iTween>();
		t.kind = kind;
		t.from = from;
		t.args = args;
		// This stub reads only "time" for the length. iTween's "speed" argument is ignored here,
		// so such a call runs for the default one second.
		t.dur = t.F("time", 1);
		t.delay = t.F("delay", 0);
		t.local = t.B("islocal");
		t.realTime = t.B("ignoretimescale");
		t.lastReal = Time.realtimeSinceStartup;
		// In this stub a missing easetype gives linear and only four ease types exist. iTween
		// itself defaults to easeOutExpo.
		object e = args["easetype"];
		if (e is EaseType) t.ease = (EaseType)e;
		else if (e == null || !System.Enum.TryParse<EaseType>(e.ToString(), true, out t.ease)) t.ease = EaseType.linear;
	}

	float F (string key, float dflt) { return args.Contains(key) ? System.Convert.ToSingle(args[key]) : dflt; }

	bool B (string key) { return args.Contains(key) && (bool)args[key]; }

	void Update () {
		if (done) return;
		float now = Time.realtimeSinceStartup;
		elapsed += realTime ? now - lastReal : Time.deltaTime;
		lastReal = now;
		if (!running) {
			if (elapsed < delay) return;
			elapsed -= delay;
			running = true;
			Begin();
		}
		float p = dur > 0 ? Mathf.Clamp01(elapsed / dur) : 1;
		Apply(p >= 1 ? 1 : Ease(p));
		if (p < 1) return;
		done = true;
		// This stub sends only "oncomplete", without a parameter. iTween's "onstart", "onupdate"
		// and "oncompleteparams" are not read here.
		if (args.Contains("oncomplete")) {
			GameObject to = args["oncompletetarget"] as GameObject;
			if (to == null) to = gameObject;
			if (to != null) to.SendMessage((string)args["oncomplete"]);
		}
		Destroy(this);
	}

	float Ease (float p) {
		switch (ease) {
			case EaseType.easeInQuad: return p * p;
			case EaseType.easeOutQuad: return p * (2 - p);
			case EaseType.easeInOutQuad: return p < .5f ? 2 * p * p : 1 - 2 * (1 - p) * (1 - p);
			default: return p;
		}
	}

	// Captures the start value and works out the end value; "From" tweens swap the two.
	void Begin () {
		Transform tr = transform;
		Vector3 cur;
		switch (kind) {
			case Kind.Move:
				cur = local ? tr.localPosition : tr.position;
				// This stub follows a "path" as straight segments, while iTween's MoveTo runs a
				// curved spline through the points.
				Vector3[] path = args["path"] as Vector3[];
				if (path == null) {
					pts = Pair(cur, Target(cur, "position"));
				} else {
					pts = new Vector3[path.Length + 1];
					pts[0] = cur;
					path.CopyTo(pts, 1);
					if (from) System.Array.Reverse(pts);
				}
				break;
			case Kind.Scale:
				pts = Pair(tr.localScale, Target(tr.localScale, "scale"));
				break;
			case Kind.Rotate:
				cur = local ? tr.localEulerAngles : tr.eulerAngles;
				pts = Pair(cur, Target(cur, "rotation"));
				break;
			case Kind.RotateBy:
				cur = local ? tr.localEulerAngles : tr.eulerAngles;
				pts = new Vector3[] { cur, cur + Target(Vector3.zero, "amount") * 360f };
				break;
			default:
				Renderer r = FirstRenderer(tr);
				Color c = r != null ? r.material.color : new Color(1, 1, 1, 1);
				Color end = c;
				if (kind == Kind.Fade) end.a = F("alpha", 0);
				else if (args["color"] is Color) end = (Color)args["color"];
				c0 = from ? end : c;
				c1 = from ? c : end;
				break;
		}
		Apply(0);
	}

	Vector3[] Pair (Vector3 cur, Vector3 end) {
		return from ? new Vector3[] { end, cur } : new Vector3[] { cur, end };
	}

	// The end value: a whole vector under key, then any of x, y, z.
	Vector3 Target (Vector3 v, string key) {
		object o = args[key];
		if (o is Vector3) v = (Vector3)o;
		v.x = F("x", v.x);
		v.y = F("y", v.y);
		v.z = F("z", v.z);
		return v;
	}

	void Apply (float p) {
		Transform tr = transform;
		Vector3 a, b;
		switch (kind) {
			case Kind.Move:
				if (local) tr.localPosition = Along(p);
				else tr.position = Along(p);
				break;
			case Kind.Scale:
				tr.localScale = p >= 1 ? pts[1] : Vector3.Lerp(pts[0], pts[1], p);
				break;
			case Kind.Rotate:
			case Kind.RotateBy:
				a = pts[0];
				b = pts[1];
				if (p < 1) {
					if (kind == Kind.RotateBy) b = Vector3.Lerp(a, b, p);
					else b = new Vector3(Mathf.LerpAngle(a.x, b.x, p), Mathf.LerpAngle(a.y, b.y, p), Mathf.LerpAngle(a.z, b.z, p));
				}
				if (local) tr.localEulerAngles = b;
				else tr.eulerAngles = b;
				break;
			default:
				Paint(tr, p);
				break;
		}
	}

	// Piecewise-linear along the points at an even speed over the whole time.
	Vector3 Along (float p) {
		int n = pts.Length;
		if (p >= 1 || n < 2) return pts[n - 1];
		float[] len = new float[n];
		for (int i = 1; i < n; i++) {
			Vector3 d = pts[i] - pts[i - 1];
			len[i] = len[i - 1] + (float)System.Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
		}
		float s = p * len[n - 1];
		for (int i = 1; i < n; i++)
			if (s <= len[i] && len[i] > len[i - 1]) return Vector3.Lerp(pts[i - 1], pts[i], (s - len[i - 1]) / (len[i] - len[i - 1]));
		return pts[n - 1];
	}

	static Renderer FirstRenderer (Transform t) {
		if (t.renderer != null) return t.renderer;
		for (int i = 0; i < t.childCount; i++) {
			Renderer r = FirstRenderer(t.GetChild(i));
			if (r != null) return r;
		}
		return null;
	}

	// Fade sets only the alpha, Color the whole colour, on the object and all its children.
	void Paint (Transform t, float p) {
		Renderer r = t.renderer;
		if (r != null) {
			Color c = kind == Kind.Fade ? r.material.color : new Color(L(c0.r, c1.r, p), L(c0.g, c1.g, p), L(c0.b, c1.b, p), 0);
			c.a = L(c0.a, c1.a, p);
			r.material.color = c;
		}
		for (int i = 0; i < t.childCount; i++) Paint(t.GetChild(i), p);
	}

	static float L (float a, float b, float p) { return p >= 1 ? b : Mathf.Lerp(a, b, p); }
}
