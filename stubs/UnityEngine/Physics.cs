// Stand-in for the engine's physics (UnityEngine): world-aligned boxes, rays, plain rigidbody moves and triggers.
// Nothing bounces or turns; a body stops at the contact and loses its speed on that axis, and one that starts a step
// a few hundredths into a solid is set back on that face. Forces change the velocity in the body's next step.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
	}

	/// <summary>
	/// Named by empty collision handlers only; no collision messages are sent.
	/// </summary>
	public class Collision
	{
	}

	public abstract class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 center;

		internal abstract Vector3 halfSize { get; }
		internal Vector3 min { get { return transform.position + center - halfSize; } }
		internal Vector3 max { get { return transform.position + center + halfSize; } }

		internal bool Live { get { return enabled && gameObject.active; } }

		internal Rigidbody attachedRigidbody
		{
			get {
				for (Transform t = transform; t != null; t = t.parent)
					if (t.rigidbody != null)
						return t.rigidbody;
				return null;
			}
		}

		internal bool Overlaps(Collider other, float margin)
		{
			for (int axis = 0; axis < 3; axis++)
				if (min[axis] >= other.max[axis] - margin || max[axis] <= other.min[axis] + margin)
					return false;
			return true;
		}

		/// <summary>
		/// Tests this collider alone; a ray that starts inside it misses it.
		/// </summary>
		public bool Raycast(Ray ray, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit();
			Vector3 lo = min, hi = max, o = ray.origin, d = ray.direction;
			if (o.x > lo.x && o.x < hi.x && o.y > lo.y && o.y < hi.y && o.z > lo.z && o.z < hi.z)
				return false;
			float near = 0, far = distance;
			for (int axis = 0; axis < 3; axis++) {
				if (Mathf.Abs(d[axis]) < 1e-9f) {
					if (o[axis] < lo[axis] || o[axis] > hi[axis])
						return false;
					continue;
				}
				float t1 = (lo[axis] - o[axis]) / d[axis], t2 = (hi[axis] - o[axis]) / d[axis];
				near = Mathf.Max(near, Mathf.Min(t1, t2));
				far = Mathf.Min(far, Mathf.Max(t1, t2));
				if (near > far)
					return false;
			}
			hit.collider = this;
			hit.distance = near;
			hit.point = o + d * near;
			return true;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3(1, 1, 1);
		internal override Vector3 halfSize { get { return size / 2; } }
	}

	/// <summary>
	/// Stands upright: its box is 2 * radius wide and deep and height tall.
	/// </summary>
	public class CapsuleCollider : Collider
	{
		public float height = 2, radius = 0.5f;
		internal override Vector3 halfSize { get { return new Vector3(radius, Mathf.Max(height / 2, radius), radius); } }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool useGravity = true;
		public bool isKinematic;
		Vector3 force;

		/// <summary>
		/// A continuous force over the body's next physics step, on a mass of 1: gathered now, applied after the
		/// scripts' own velocity writes.
		/// </summary>
		public void AddForce(Vector3 force) { this.force += force; }

		/// <summary>
		/// Pushes away from the explosion, weaker with distance, nothing beyond radius.
		/// </summary>
		public void AddExplosionForce(float force, Vector3 position, float radius)
		{
			Vector3 away = transform.position - position;
			float distance = away.magnitude;
			if (distance < radius)
				AddForce((distance > 1e-4f ? away / distance : Vector3.up) * force * (1 - distance / radius));
		}

		/// <summary>
		/// How far into a solid a body may start a step and still be set back on its face.
		/// </summary>
		const float sinkRange = 0.05f;

		internal void Step(float dt, List<Collider> solids)
		{
			if (useGravity)
				velocity += Physics.gravity * dt;
			velocity += force * dt;
			force = Vector3.zero;
			Collider own = collider != null && collider.enabled && !collider.isTrigger ? collider : null;
			for (int axis = 0; axis < 3; axis++) {
				float move = velocity[axis] * dt;
				if (move == 0)
					continue;
				bool stopped = false;
				if (own != null) {
					foreach (Collider other in solids) {
						if (other.gameObject == gameObject || !SharesFace(own, other, axis))
							continue;
						if (move > 0 && own.max[axis] <= other.min[axis] + sinkRange && own.max[axis] + move > other.min[axis]) {
							move = other.min[axis] - own.max[axis];
							stopped = true;
						}
						if (move < 0 && own.min[axis] >= other.max[axis] - sinkRange && own.min[axis] + move < other.max[axis]) {
							move = other.max[axis] - own.min[axis];
							stopped = true;
						}
					}
				}
				Vector3 position = transform.position;
				position[axis] += move;
				transform.position = position;
				if (stopped)
					velocity[axis] = 0;
			}
		}

		static bool SharesFace(Collider a, Collider b, int axis)
		{
			for (int other = 0; other < 3; other++)
				if (other != axis && (a.min[other] >= b.max[other] - 1e-3f || a.max[other] <= b.min[other] + 1e-3f))
					return false;
			return true;
		}
	}

	public static class Physics
	{
		internal static Vector3 gravity = new Vector3(0, -9.81f, 0);

		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		static List<Collider> Colliders() { return Host.Running<Collider>().FindAll(c => c.enabled); }

		/// <summary>
		/// The nearest enabled collider of an active object along the ray within distance; triggers count.
		/// </summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit();
			bool found = false;
			RaycastHit candidate;
			foreach (Collider c in Colliders())
				if (c.Raycast(new Ray(origin, direction), out candidate, distance) && (!found || candidate.distance < hit.distance)) {
					hit = candidate;
					found = true;
				}
			return found;
		}

		public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray.origin, ray.direction, out hit, Mathf.Infinity); }
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance) { return Raycast(ray.origin, ray.direction, out hit, distance); }

		internal static void Reset() { touching.Clear(); }

		/// <summary>
		/// One physics step: bodies move, then trigger messages go to both objects of every pair where a trigger's box
		/// overlaps another box and one of the two has a rigidbody.
		/// </summary>
		internal static void Step(float dt)
		{
			List<Collider> all = Colliders();
			List<Collider> solids = all.FindAll(c => !c.isTrigger);
			foreach (Rigidbody body in Host.Running<Rigidbody>())
				if (!body.isKinematic)
					body.Step(dt, solids);

			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++) {
					Collider a = all[i], b = all[j];
					if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject
						&& (a.attachedRigidbody != null || b.attachedRigidbody != null) && a.Overlaps(b, 0))
						now.Add((a, b));
				}
			foreach ((Collider a, Collider b) in now)
				Touch(a, b, touching.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter");
			foreach ((Collider a, Collider b) in touching)
				if (!now.Contains((a, b)))
					Touch(a, b, "OnTriggerExit");
			touching = now;
		}

		static void Touch(Collider a, Collider b, string message)
		{
			if (a.Live && b.Live)
				Host.Send(a.gameObject, message, b);
			if (a.Live && b.Live)
				Host.Send(b.gameObject, message, a);
		}
	}
}
