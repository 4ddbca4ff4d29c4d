// Stand-in for the Unity engine: colliders, trigger messages from overlapping bounds, raycasts, Rigidbody pushes moving bodies over the ground.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		bool on = true;
		// As in the engine, a collider switched off loses its contacts, so switched on again its triggers enter anew.
		public bool enabled { get { return on; } set { if (!value) Physics.Forget(this, false); on = value; } }
		public bool isTrigger;
		public virtual Bounds bounds { get { return new Bounds(transform.position, new Vector3(0, 0, 0)); } }
		internal bool Live { get { return !destroyed && enabled && go.activeInHierarchy; } }

		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			if (!Live || !Hit(ray, out float d) || d > maxDistance) return false;
			hitInfo.distance = d;
			hitInfo.point = ray.GetPoint(d);
			hitInfo.collider = this;
			hitInfo.transform = transform;
			return true;
		}
		internal virtual bool Hit(Ray ray, out float distance) { return bounds.IntersectRay(ray, out distance); }
		internal virtual bool Overlaps(Collider other) { return bounds.Intersects(other.bounds); }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = new Vector3(0, 0, 0), size = new Vector3(1, 1, 1);
		public override Bounds bounds
		{
			get
			{
				var b = new Bounds(transform.TransformPoint(center), new Vector3(0, 0, 0));
				for (int i = 0; i < 8; i++)
					b.Encapsulate(transform.TransformPoint(new Vector3(
						center.x + ((i & 1) == 0 ? -0.5f : 0.5f) * size.x,
						center.y + ((i & 2) == 0 ? -0.5f : 0.5f) * size.y,
						center.z + ((i & 4) == 0 ? -0.5f : 0.5f) * size.z)));
				return b;
			}
		}
		internal override bool Overlaps(Collider other) { return other is SphereCollider s ? s.Overlaps(this) : base.Overlaps(other); }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center = new Vector3(0, 0, 0);
		public float radius = 0.5f;
		internal Vector3 WorldCenter { get { return transform.TransformPoint(center); } }
		internal float WorldRadius
		{
			get { var s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); }
		}
		public override Bounds bounds { get { float r = WorldRadius * 2; return new Bounds(WorldCenter, new Vector3(r, r, r)); } }

		internal override bool Overlaps(Collider other)
		{
			float r = WorldRadius;
			if (other is SphereCollider s) { float rr = r + s.WorldRadius; return (WorldCenter - s.WorldCenter).sqrMagnitude <= rr * rr; }
			return other.bounds.SqrDistance(WorldCenter) <= r * r;
		}
		internal override bool Hit(Ray ray, out float distance)
		{
			distance = 0;
			Vector3 oc = ray.origin - WorldCenter;
			float r = WorldRadius, b = Vector3.Dot(oc, ray.direction), c = oc.sqrMagnitude - r * r;
			// A ray starting inside the sphere hits at distance 0 in this stub, while Unity's
			// Physics.Raycast does not detect a collider that contains the ray origin.
			if (c <= 0) return true;
			float disc = b * b - c;
			if (b > 0 || disc < 0) return false;
			distance = -b - (float)Math.Sqrt(disc);
			return true;
		}
	}

	public class Rigidbody : Component
	{
		public float mass = 1f, drag, angularDrag = 0.05f;
		public Vector3 velocity = Vector3.zero;
		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
		public void AddForce(Vector3 force, ForceMode mode)
		{
			float k = mode == ForceMode.VelocityChange || mode == ForceMode.Acceleration ? 1f : 1f / Math.Max(mass, 1e-6f);
			// A force acts over one physics step of the engine's default 0.02 s.
			velocity += force * (mode == ForceMode.Force || mode == ForceMode.Acceleration ? k * 0.02f : k);
		}
		public void Sleep() { velocity = Vector3.zero; }

		// A physics step: the ground holds the body at its height; it moves by its velocity, which its drag and the ground's friction (0.6 of gravity) slow.
		internal void Move(float dt)
		{
			velocity.y = 0;
			float v = velocity.magnitude;
			if (v == 0) return;
			transform.position += velocity * dt;
			velocity *= Math.Max(0f, 1f - dt * drag) * Math.Max(0f, v - 0.6f * 9.81f * dt) / v;
		}
	}

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject { get { return collider != null ? collider.gameObject : null; } }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public sealed class Physics
	{
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();

		static (Collider, Collider) Pair(Collider a, Collider b) { return a.GetInstanceID() < b.GetInstanceID() ? (a, b) : (b, a); }
		internal static void Forget(Collider c, bool ignores = true) { touching.RemoveWhere(p => p.Item1 == (object)c || p.Item2 == (object)c); if (ignores) ignored.RemoveWhere(p => p.Item1 == (object)c || p.Item2 == (object)c); }

		public static void IgnoreCollision(Collider collider1, Collider collider2) { IgnoreCollision(collider1, collider2, true); }
		public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore)
		{
			if (!collider1 || !collider2) return;
			if (ignore) ignored.Add(Pair(collider1, collider2)); else ignored.Remove(Pair(collider1, collider2));
		}

		/// <summary>
		/// The default mask -1 includes every layer here, while Unity's default leaves out the
		/// Ignore Raycast layer.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, float.PositiveInfinity, -1); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { return Raycast(ray, out hitInfo, maxDistance, -1); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			bool any = false;
			foreach (var c in Engine.colliders.ToArray())
				if ((layerMask & (1 << c.gameObject.layer)) != 0 && c.Raycast(ray, out var h, maxDistance) && (!any || h.distance < hitInfo.distance))
				{
					hitInfo = h;
					any = true;
				}
			return any;
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			return Raycast(new Ray(origin, direction), out hitInfo, maxDistance, -1);
		}

		internal static void Simulate(float dt)
		{
			if (dt > 0) foreach (var b in Engine.bodies.ToArray()) if (b && b.go.activeInHierarchy) b.Move(dt);
		}

		// Once a frame: trigger colliders whose world bounds overlap get OnTriggerEnter/Stay/Exit on both objects.
		internal static void CheckTriggers()
		{
			var live = Engine.colliders.FindAll(c => c.Live).ToArray();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < live.Length; i++)
				for (int j = i + 1; j < live.Length; j++)
				{
					Collider a = live[i], b = live[j];
					// As in the engine, two colliders of which none moves by a Rigidbody send no trigger messages.
					if (!a.isTrigger && !b.isTrigger || a.go == b.go || a.GetComponentInParent<Rigidbody>() == null && b.GetComponentInParent<Rigidbody>() == null) continue;
					var p = Pair(a, b);
					if (ignored.Contains(p) || !a.Overlaps(b)) continue;
					now.Add(p);
					string msg = touching.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter";
					if (a.Live && b.Live) Engine.Send(a.go, msg, b);
					if (a.Live && b.Live) Engine.Send(b.go, msg, a);
				}
			foreach (var p in touching)
				if (!now.Contains(p) && p.Item1.Live && p.Item2.Live)
				{
					Engine.Send(p.Item1.go, "OnTriggerExit", p.Item2);
					Engine.Send(p.Item2.go, "OnTriggerExit", p.Item1);
				}
			touching = now;
		}
	}
}
