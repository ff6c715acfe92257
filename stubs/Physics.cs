// Stand-in for the Unity engine's physics, kept plain: rigidbodies integrate their velocity, box colliders
// overlap (as world boxes around their rotated extents) to give trigger and collision messages, and rays hit
// the nearest active collider on the mask's layers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool isTrigger;
		public bool enabled = true;
		internal Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody rb = t.gameObject.GetComponent<Rigidbody>();
					if (rb) return rb;
				}
				return null;
			}
		}
		internal virtual void Bounds(out Vector3 min, out Vector3 max) { min = max = transform.position; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);

		internal override void Bounds(out Vector3 min, out Vector3 max)
		{
			Quaternion r = transform.rotation;
			Vector3 c = transform.TransformPoint(center), h = size * 0.5f;
			Vector3 ax = r * new Vector3(h.x, 0, 0), ay = r * new Vector3(0, h.y, 0), az = r * new Vector3(0, 0, h.z);
			Vector3 e = new Vector3(Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x), Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y), Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z));
			min = c - e;
			max = c + e;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float mass = 1f;
		public float drag;
		public float angularDrag = 0.05f;
		public float maxAngularVelocity = 7f;
		public Vector3 centerOfMass;
		public bool isKinematic;
		Vector3 _force, _torque;

		public void AddForce(Vector3 force) { _force += force; }
		public void AddRelativeForce(float x, float y, float z) { _force += transform.rotation * new Vector3(x, y, z); }
		public void AddRelativeTorque(float x, float y, float z) { _torque += new Vector3(x, y, z); }

		/// <summary>
		/// No gravity acts in this stub and overlapping bodies are never pushed apart, while Unity
		/// applies gravity by default and resolves contacts; torque is divided by mass, not by an
		/// inertia tensor.
		/// </summary>
		internal void Integrate(float dt)
		{
			if (isKinematic) { _force = _torque = Vector3.zero; return; }
			velocity = (velocity + _force / mass * dt) * Math.Max(0f, 1f - drag * dt);
			angularVelocity = (angularVelocity + _torque / mass * dt) * Math.Max(0f, 1f - angularDrag * dt);
			if (angularVelocity.magnitude > maxAngularVelocity) angularVelocity = angularVelocity.normalized * maxAngularVelocity;
			_force = _torque = Vector3.zero;
			transform.position += velocity * dt;
			Vector3 spin = angularVelocity * (dt * 180f / (float)Math.PI);
			// The spin is applied as Euler angles on the local rotation, while Unity's
			// angularVelocity is given in world space.
			if (spin.magnitude > 0f) transform.localRotation = transform.localRotation * Quaternion.Euler(spin.x, spin.y, spin.z);
		}
	}

	/// <summary>
	/// An empty component: unlike Unity's HingeJoint, it joins and limits nothing.
	/// </summary>
	public class HingeJoint : Component { }

	public class Collision
	{
		public Vector3 relativeVelocity;
		public GameObject gameObject;
	}

	public struct RaycastHit
	{
		public Transform transform;
		public float distance;
		public Vector3 point;
	}

	public static class LayerMask
	{
		// The host names its layers here.
		public static readonly string[] layerNames = new string[32];

		public static int GetMask(params string[] names)
		{
			int mask = 0;
			foreach (string n in names) { int i = Array.IndexOf(layerNames, n); if (i >= 0) mask |= 1 << i; }
			return mask;
		}
	}

	public static class Physics
	{
		static readonly bool[,] _ignore = new bool[32, 32];
		static HashSet<(Collider, Collider)> _touching = new HashSet<(Collider, Collider)>();

		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
		{
			_ignore[layer1, layer2] = _ignore[layer2, layer1] = ignore;
		}

		internal static void Reset() { _touching.Clear(); }

		static List<Collider> Active()
		{
			List<Collider> list = new List<Collider>();
			foreach (GameObject go in Host.objects)
				if (go.activeInHierarchy)
					foreach (Component c in go.components) if (c is Collider col && col.enabled) list.Add(col);
			return list;
		}

		static bool Overlap(Vector3 amin, Vector3 amax, Vector3 bmin, Vector3 bmax)
		{
			return amin.x <= bmax.x && amax.x >= bmin.x && amin.y <= bmax.y && amax.y >= bmin.y && amin.z <= bmax.z && amax.z >= bmin.z;
		}

		internal static void Step(float dt)
		{
			foreach (GameObject go in Host.objects.ToList())
				if (go.activeInHierarchy && go.GetComponent<Rigidbody>() is Rigidbody rb) rb.Integrate(dt);

			List<Collider> all = Active();
			int n = all.Count;
			Rigidbody[] bodies = new Rigidbody[n];
			Vector3[] mins = new Vector3[n], maxs = new Vector3[n];
			for (int i = 0; i < n; i++) { bodies[i] = all[i].attachedRigidbody; all[i].Bounds(out mins[i], out maxs[i]); }
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < n; i++)
			{
				if (bodies[i] == null) continue;
				for (int j = 0; j < n; j++)
				{
					if (bodies[j] != null && j <= i || bodies[i] == bodies[j]) continue;
					Collider a = all[i], b = all[j];
					if (_ignore[a.gameObject.layer, b.gameObject.layer]) continue;
					// Only axis-aligned world boxes are compared, so rotated boxes can touch here
					// where Unity's exact shapes would not.
					if (!Overlap(mins[i], maxs[i], mins[j], maxs[j])) continue;
					now.Add(a.GetHashCode() < b.GetHashCode() ? (a, b) : (b, a));
				}
			}
			foreach (var pair in now)
			{
				bool trigger = pair.Item1.isTrigger || pair.Item2.isTrigger;
				// Collisions get only an enter message here, never the OnCollisionStay or
				// OnCollisionExit that Unity sends.
				if (!_touching.Contains(pair)) Notify(pair, trigger ? "OnTriggerEnter" : "OnCollisionEnter");
				else if (trigger) Notify(pair, "OnTriggerStay");
			}
			foreach (var pair in _touching)
				if (!now.Contains(pair) && pair.Item1 && pair.Item2 && pair.Item1.gameObject.activeInHierarchy && pair.Item2.gameObject.activeInHierarchy
				    && (pair.Item1.isTrigger || pair.Item2.isTrigger))
					Notify(pair, "OnTriggerExit");
			_touching = now;
		}

		static void Notify((Collider, Collider) pair, string message)
		{
			Send(pair.Item1, pair.Item2, message);
			Send(pair.Item2, pair.Item1, message);
		}

		// To the collider's object, and to its rigidbody's object where that is another.
		static void Send(Collider self, Collider other, string message)
		{
			object arg = other;
			if (message == "OnCollisionEnter")
			{
				Rigidbody a = self.attachedRigidbody, b = other.attachedRigidbody;
				arg = new Collision { gameObject = other.gameObject, relativeVelocity = (b ? b.velocity : Vector3.zero) - (a ? a.velocity : Vector3.zero) };
			}
			self.gameObject.SendMessage(message, arg);
			Rigidbody rb = self.attachedRigidbody;
			if (rb && rb.gameObject != self.gameObject) rb.gameObject.SendMessage(message, arg);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			float best = float.MaxValue;
			foreach (Collider c in Active())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				Vector3 mn, mx;
				c.Bounds(out mn, out mx);
				float t0 = 0f, t1 = maxDistance;
				if (!Slab(origin.x, d.x, mn.x, mx.x, ref t0, ref t1) || !Slab(origin.y, d.y, mn.y, mx.y, ref t0, ref t1) || !Slab(origin.z, d.z, mn.z, mx.z, ref t0, ref t1)) continue;
				// An origin inside a box hits it at distance 0, because t0 starts at 0; Unity's
				// Raycast skips colliders that contain the origin.
				if (t0 < best) { best = t0; hitInfo = new RaycastHit { transform = c.transform, distance = t0, point = origin + d * t0 }; }
			}
			return best < float.MaxValue;
		}

		static bool Slab(float o, float d, float mn, float mx, ref float t0, ref float t1)
		{
			if (Math.Abs(d) < 1e-6f) return o >= mn && o <= mx;
			float a = (mn - o) / d, b = (mx - o) / d;
			if (a > b) { float t = a; a = b; b = t; }
			t0 = Math.Max(t0, a);
			t1 = Math.Min(t1, b);
			return t0 <= t1;
		}
	}
}
