// Stands in for UnityEngine's physics: sphere colliders, plain rigidbodies, raycasts, trigger and collision messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float mass = 1f;

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			switch (mode)
			{
				// Velocity changes at once in this stub; Unity applies an added force at the next
				// physics step.
				case ForceMode.Force: velocity = velocity + force / mass * Time.fixedDeltaTime; break;
				case ForceMode.Acceleration: velocity = velocity + force * Time.fixedDeltaTime; break;
				case ForceMode.Impulse: velocity = velocity + force / mass; break;
				default: velocity = velocity + force; break;
			}
		}

		public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force) => AddForce(transform.TransformDirection(force), mode);
	}

	/// <summary>Every collider is a sphere of radius around its object's position.</summary>
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public float radius = 0.5f;

		internal Rigidbody attachedRigidbody
		{
			get
			{
				for (var t = transform; t != null; t = t.parent)
				{
					var rb = t.gameObject.GetComponent<Rigidbody>();
					if (rb != null) return rb;
				}
				return null;
			}
		}
	}

	public class Collision
	{
		public GameObject gameObject { get; }

		internal Collision(GameObject gameObject) { this.gameObject = gameObject; }
	}

	public struct RaycastHit
	{
		public Vector3 point { get; internal set; }
		public Collider collider { get; internal set; }
		public Transform transform => collider.transform;
	}

	public static class Physics
	{
		private static readonly Dictionary<(Collider, Collider), bool> touching = new Dictionary<(Collider, Collider), bool>();

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) =>
			Raycast(ray.origin, ray.direction, out hitInfo, maxDistance);

		/// <summary>The nearest enabled non-trigger collider along the ray; one that holds the origin is not hit.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default;
			var d = direction.normalized;
			float best = float.MaxValue;
			foreach (var c in LiveColliders().Where(c => !c.isTrigger))
			{
				var oc = origin - c.transform.position;
				float cc = oc.sqrMagnitude - c.radius * c.radius;
				if (cc < 0) continue;
				float b = Vector3.Dot(oc, d), disc = b * b - cc;
				if (disc < 0) continue;
				float t = -b - (float)Math.Sqrt(disc);
				if (t < 0 || t > maxDistance || t >= best) continue;
				best = t;
				hitInfo = new RaycastHit { point = origin + d * t, collider = c };
			}
			return best < float.MaxValue;
		}

		internal static IEnumerable<Collider> LiveColliders() =>
			Engine.components.OfType<Collider>().Where(c => c.enabled && c.gameObject.activeInHierarchy && !c.gameObject.IsAsset);

		internal static void Reset() => touching.Clear();

		/// <summary>Moves bodies by their velocity, then sends the messages of pairs that touch.</summary>
		internal static void Step()
		{
			// Bodies move only by their velocity, with no gravity, drag or angular motion, unlike
			// Unity, where a Rigidbody with useGravity on falls.
			foreach (var rb in Engine.components.OfType<Rigidbody>().Where(r => r.gameObject.activeInHierarchy && !r.gameObject.IsAsset).ToList())
				rb.transform.position = rb.transform.position + rb.velocity * Time.fixedDeltaTime;
			var colliders = LiveColliders().ToList();
			var now = new Dictionary<(Collider, Collider), bool>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					if (a.attachedRigidbody == null && b.attachedRigidbody == null) continue;
					if (Vector3.Distance(a.transform.position, b.transform.position) < a.radius + b.radius)
						now[(a, b)] = a.isTrigger || b.isTrigger;
				}
			foreach (var pair in now)
			{
				var (a, b) = pair.Key;
				if (!pair.Value)
				{
					if (!touching.ContainsKey(pair.Key))
					{
						// Only OnCollisionEnter is sent for solid pairs; Unity also sends
						// OnCollisionStay and OnCollisionExit.
						Tell(a, "OnCollisionEnter", new Collision(b.gameObject));
						Tell(b, "OnCollisionEnter", new Collision(a.gameObject));
					}
					continue;
				}
				string message = touching.ContainsKey(pair.Key) ? "OnTriggerStay" : "OnTriggerEnter";
				Tell(a, message, b);
				Tell(b, message, a);
			}
			foreach (var pair in touching.Where(p => p.Value && !now.ContainsKey(p.Key)))
			{
				var (a, b) = pair.Key;
				if (a == null || b == null) continue;
				Tell(a, "OnTriggerExit", b);
				Tell(b, "OnTriggerExit", a);
			}
			touching.Clear();
			foreach (var pair in now) touching[pair.Key] = pair.Value;
		}

		private static void Tell(Collider target, string message, object other)
		{
			if (target == null) return;
			foreach (var mb in target.gameObject.components.OfType<MonoBehaviour>().ToList())
				Engine.Send(mb, message, other);
		}
	}
}
