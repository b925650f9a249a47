// Stand-in for the Unity engine (not Unity's code): rigidbodies that move and take forces, sphere,
// capsule (as a sphere of its radius) and box colliders, overlap queries, and the contact and
// trigger messages. No bouncing or resolution: bodies pass through each other.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float mass = 1;
		public float drag;
		public float angularDrag = 0.05f;

		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

		/// <summary>
		/// The velocity changes at once here, while Unity applies an added force during the next
		/// physics step.
		/// </summary>
		public void AddForce(Vector3 force) { velocity += force / mass * Time.fixedDeltaTime; }
		/// <summary>
		/// Torque is divided by mass, not by the inertia tensor Unity uses.
		/// </summary>
		public void AddTorque(Vector3 torque)
		{
			angularVelocity += torque / mass * Time.fixedDeltaTime;
		}

		/// <summary>
		/// No gravity is applied, unlike Unity, where a rigidbody uses gravity by default.
		/// </summary>
		internal void Move(float dt)
		{
			velocity *= Mathf.Clamp01(1 - drag * dt);
			angularVelocity *= Mathf.Clamp01(1 - angularDrag * dt);
			position += velocity * dt;
			float speed = angularVelocity.magnitude;
			if (speed > 0) rotation = Quaternion.AngleAxis(speed * dt * Mathf.Rad2Deg, angularVelocity / speed) * rotation;
		}
	}

	public struct Bounds
	{
		public Vector3 center;
		public Vector3 extents;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size / 2; }
		public Vector3 min { get { return center - extents; } }
		public Vector3 max { get { return center + extents; } }
		public Vector3 ClosestPoint(Vector3 p)
		{
			Vector3 lo = min, hi = max;
			return new Vector3(Mathf.Clamp(p.x, lo.x, hi.x), Mathf.Clamp(p.y, lo.y, hi.y), Mathf.Clamp(p.z, lo.z, hi.z));
		}
	}

	public abstract class Collider : Component
	{
		public bool isTrigger;

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody rb = t.GetComponent<Rigidbody>();
					if (rb != null) return rb;
				}
				return null;
			}
		}

		internal Vector3 WorldCenter { get { return transform.position; } }
		internal float MaxScale
		{
			get { Vector3 s = transform.lossyScale; return Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z))); }
		}

		/// <summary>A sphere (centre, radius) or, for boxes, an axis-aligned box.</summary>
		internal abstract Bounds Box { get; }
		internal virtual bool IsBox { get { return false; } }
		internal virtual float Radius { get { return 0; } }

		public Vector3 ClosestPointOnBounds(Vector3 position) { return Box.ClosestPoint(position); }

		internal bool Overlaps(Vector3 point, float radius)
		{
			if (IsBox) return (Box.ClosestPoint(point) - point).magnitude < radius;
			return (WorldCenter - point).magnitude < Radius + radius;
		}

		internal bool Overlaps(Collider other)
		{
			if (!IsBox) return other.Overlaps(WorldCenter, Radius);
			if (!other.IsBox) return Overlaps(other.WorldCenter, other.Radius);
			Bounds a = Box, b = other.Box;
			return a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y && a.min.z < b.max.z && b.min.z < a.max.z;
		}
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		internal override float Radius { get { return radius * MaxScale; } }
		internal override Bounds Box { get { return new Bounds(WorldCenter, Vector3.one * Radius * 2); } }
	}

	public class CapsuleCollider : Collider
	{
		public float radius = 0.5f;
		internal override float Radius { get { return radius * MaxScale; } }
		internal override Bounds Box { get { return new Bounds(WorldCenter, Vector3.one * Radius * 2); } }
	}

	public class BoxCollider : Collider
	{
		internal override bool IsBox { get { return true; } }
		internal override Bounds Box
		{
			get
			{
				Vector3 s = transform.lossyScale;
				// The box is always the unit size scaled by lossyScale and stays axis-aligned
				// whatever the rotation, whereas Unity's box collider turns with its transform.
				return new Bounds(WorldCenter, new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)));
			}
		}
	}

	public struct ContactPoint
	{
		public Vector3 point;
		public Vector3 normal;
	}

	public class Collision
	{
		public Collider collider;
		public ContactPoint[] contacts;
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return rigidbody != null ? rigidbody.transform : collider.transform; } }
		public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
	}

	public static class Physics
	{
		static readonly HashSet<long> touching = new HashSet<long>();

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			return System.Array.FindAll(Object.FindObjectsOfType<Collider>(), c => c.Overlaps(position, radius));
		}

		internal static void Clear() { touching.Clear(); }

		/// <summary>Moves every body, then sends the messages of the pairs that started or stopped touching.</summary>
		internal static void Step(float dt)
		{
			foreach (Rigidbody rb in Object.FindObjectsOfType<Rigidbody>()) rb.Move(dt);

			List<Collider> colliders = new List<Collider>(Object.FindObjectsOfType<Collider>());
			colliders.Sort((a, b) => a.gameObject.id.CompareTo(b.gameObject.id));
			HashSet<long> now = new HashSet<long>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					if ((ra == null && rb == null) || ra == rb || !a.Overlaps(b)) continue;
					long key = (long)a.id << 32 | (uint)b.id;
					now.Add(key);
					if (touching.Contains(key)) continue;
					if (a.isTrigger || b.isTrigger)
					{
						Send(a, "OnTriggerEnter", b);
						Send(b, "OnTriggerEnter", a);
					}
					else
					{
						Send(a, "OnCollisionEnter", Contact(a, b));
						Send(b, "OnCollisionEnter", Contact(b, a));
					}
				}
			foreach (long key in touching)
			{
				if (now.Contains(key)) continue;
				Collider a = colliders.Find(c => c.id == (int)(key >> 32));
				Collider b = colliders.Find(c => c.id == (int)(uint)key);
				// Pairs that stop touching without a trigger get no OnCollisionExit here, unlike
				// Unity, and no Stay messages are ever sent.
				if (a == null || b == null || !(a.isTrigger || b.isTrigger)) continue;
				Send(a, "OnTriggerExit", b);
				Send(b, "OnTriggerExit", a);
			}
			touching.Clear();
			touching.UnionWith(now);
		}

		static void Send(Collider to, string message, object arg)
		{
			Engine.SendMessage(to.gameObject, message, arg);
			Rigidbody rb = to.attachedRigidbody;
			if (rb != null && rb.gameObject != to.gameObject) Engine.SendMessage(rb.gameObject, message, arg);
		}

		/// <summary>The collision as the receiver sees it: the normal points from the other body to it.</summary>
		static Collision Contact(Collider receiver, Collider other)
		{
			Vector3 normal = (receiver.WorldCenter - other.WorldCenter).normalized;
			Vector3 point = other.ClosestPointOnBounds(receiver.WorldCenter);
			return new Collision
			{
				collider = other,
				contacts = new[] { new ContactPoint { point = point, normal = normal } }
			};
		}
	}
}
