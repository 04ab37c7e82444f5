// Stand-in for the engine's (Unity's) physics: colliders are spheres and axis-aligned boxes in
// world space; overlaps raise the trigger and collision messages each frame; OverlapSphere and
// Raycast search the scene's colliders. No forces beyond velocity, no meshes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Rigidbody attachedRigidbody { get { return gameObject.GetComponentInParent<Rigidbody>(); } }
		internal bool Moves { get { return attachedRigidbody != null || GetComponentInParent<CharacterController>() != null; } }
		internal Vector3 WorldCenter { get { return transform.position; } }
		// Half extents of the box this collider fills; a sphere gives its radius instead.
		internal virtual Vector3 Half { get { return Vector3.zero; } }
		internal virtual float Radius { get { return -1f; } }
		internal Vector3 Closest(Vector3 p)
		{
			Vector3 c = WorldCenter;
			if (Radius >= 0) { Vector3 d = p - c; return d.magnitude <= Radius ? p : c + d.normalized * Radius; }
			Vector3 h = Half;
			return new Vector3(Mathf.Clamp(p.x, c.x - h.x, c.x + h.x), Mathf.Clamp(p.y, c.y - h.y, c.y + h.y), Mathf.Clamp(p.z, c.z - h.z, c.z + h.z));
		}
		internal bool Overlaps(Collider o)
		{
			if (Radius >= 0) return Vector3.Distance(o.Closest(WorldCenter), WorldCenter) <= Radius;
			if (o.Radius >= 0) return o.Overlaps(this);
			Vector3 a = WorldCenter, b = o.WorldCenter, ha = Half, hb = o.Half;
			return Math.Abs(a.x - b.x) <= ha.x + hb.x && Math.Abs(a.y - b.y) <= ha.y + hb.y && Math.Abs(a.z - b.z) <= ha.z + hb.z;
		}
		static float Scale(Transform t) { Vector3 s = t.lossyScale; return Mathf.Max(Math.Abs(s.x), Mathf.Max(Math.Abs(s.y), Math.Abs(s.z))); }
		internal float Scaled(float r) { return r * Scale(transform); }
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		internal override float Radius { get { return Scaled(radius); } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		/// <summary>
		/// The box follows scale but not rotation, so it stays aligned to the world axes, unlike
		/// Unity's BoxCollider, which turns with its transform.
		/// </summary>
		internal override Vector3 Half { get { Vector3 s = transform.lossyScale; return new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z)) / 2f; } }
	}

	// The capsule is taken as the box around it. The ground is the plane y = 0.
	public class CharacterController : Collider
	{
		public float radius = 0.5f, height = 2f;
		public bool isGrounded { get; private set; }
		internal override Vector3 Half { get { return new Vector3(Scaled(radius), Scaled(height) / 2f, Scaled(radius)); } }
		/// <summary>
		/// Only the plane y = 0 stops the motion and other colliders are passed through, unlike
		/// Unity, where Move slides along them.
		/// </summary>
		public void Move(Vector3 motion)
		{
			Vector3 p = transform.position + motion;
			isGrounded = p.y <= 0.001f;
			if (isGrounded) p.y = 0;
			transform.position = p;
		}
	}

	public class Rigidbody : Component
	{
		internal Vector3 velocity;
		public bool useGravity = true;
		public void MovePosition(Vector3 position) { transform.position = position; }
		public void MoveRotation(Quaternion rotation) { transform.rotation = rotation; }
		// A force over one frame, on a body of mass 1.
		public void AddForce(Vector3 force) { velocity += force * Time.deltaTime; }
	}

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();
		internal static void Clear() { touching.Clear(); }

		static List<Collider> Colliders()
		{
			return Host.Live.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled && !c.destroyed).ToList();
		}

		// Moves bodies by their velocity and sends OnTriggerEnter/Stay/Exit and OnCollisionEnter.
		internal static void Simulate()
		{
			// Velocity alone moves bodies here; gravity is never added even when useGravity is
			// true, unlike Unity.
			foreach (Rigidbody b in Host.Live.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Rigidbody>()).ToList())
				b.transform.position += b.velocity * Time.deltaTime;
			List<Collider> all = Colliders();
			HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					if (a.transform.root == b.transform.root || !(a.Moves || b.Moves) || !a.Overlaps(b)) continue;
					Tuple<Collider, Collider> pair = Tuple.Create(a, b);
					now.Add(pair);
					bool trigger = a.isTrigger || b.isTrigger;
					if (touching.Contains(pair)) { if (trigger) Send(a, b, "OnTriggerStay"); }
					else if (trigger) Send(a, b, "OnTriggerEnter");
					else
					{
						a.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = b }, SendMessageOptions.DontRequireReceiver);
						b.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = a }, SendMessageOptions.DontRequireReceiver);
					}
				}
			foreach (Tuple<Collider, Collider> gone in touching.Where(p => !now.Contains(p)).ToList())
				if (gone.Item1 && gone.Item2 && (gone.Item1.isTrigger || gone.Item2.isTrigger)) Send(gone.Item1, gone.Item2, "OnTriggerExit");
			touching = now;
		}
		static void Send(Collider a, Collider b, string message)
		{
			if (a) a.gameObject.SendMessage(message, b, SendMessageOptions.DontRequireReceiver);
			if (b) b.gameObject.SendMessage(message, a, SendMessageOptions.DontRequireReceiver);
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			return Colliders().Where(c => Vector3.Distance(c.Closest(position), position) <= radius).ToArray();
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance = Mathf.Infinity)
		{
			hit = new RaycastHit();
			direction = direction.normalized;
			float best = maxDistance;
			foreach (Collider c in Colliders().Where(c => !c.isTrigger))
			{
				// March along the ray to the first point inside the collider.
				float step = 0.05f, limit = Mathf.Min(maxDistance, Vector3.Distance(origin, c.WorldCenter) + 100f);
				for (float d = 0; d <= Mathf.Min(limit, best); d += step)
				{
					Vector3 p = origin + direction * d;
					if (Vector3.Distance(c.Closest(p), p) < 1e-3f)
					{
						// A ray that starts inside a collider hits it at distance 0 unless the
						// origin lies on its center, unlike Unity, which never reports a collider
						// that contains the origin.
						if (d > 0 || Vector3.Distance(c.WorldCenter, origin) > 1e-3f) { best = d; hit = new RaycastHit { collider = c }; }
						break;
					}
					step = Mathf.Max(0.05f, Vector3.Distance(c.Closest(p), p) * 0.9f);
				}
			}
			return hit.collider != null;
		}
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance = Mathf.Infinity) { return Raycast(ray.origin, ray.direction, out hit, maxDistance); }
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float[] layerCullDistances = new float[32];
		public static Camera main { get { GameObject g = GameObject.FindWithTag("MainCamera"); return g ? g.GetComponent<Camera>() : null; } }
		// A ray from the camera through the screen point, for a vertical field of view.
		public Ray ScreenPointToRay(Vector3 p)
		{
			float h = Mathf.Sin(fieldOfView * Mathf.Deg2Rad / 2f) / Mathf.Cos(fieldOfView * Mathf.Deg2Rad / 2f);
			float x = (p.x / Screen.width * 2f - 1f) * h * Screen.width / Screen.height, y = (p.y / Screen.height * 2f - 1f) * h;
			return new Ray(transform.position, transform.TransformDirection(new Vector3(x, y, 1f)));
		}
	}
}
