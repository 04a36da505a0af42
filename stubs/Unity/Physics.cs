// Stand-in for Unity's physics types. Bodies are not simulated: the host moves them and delivers
// OnCollisionEnter/OnTriggerEnter with a Collision/Collider, as the engine would. Physics.Raycast tests the
// enabled box and sphere colliders' world bounds, and Camera turns screen points into rays.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public struct Ray
	{
		public Vector3 origin;
		Vector3 dir;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; dir = direction.normalized; }
		public Vector3 direction { get { return dir; } set { dir = value.normalized; } }
		public Vector3 GetPoint(float distance) { return origin + dir * distance; }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Vector3 normal;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
	}

	public struct ContactPoint
	{
		public Vector3 point;
		public Vector3 normal;
		public Collider thisCollider;
		public Collider otherCollider;
	}

	public class Collision
	{
		public Collider collider;
		public ContactPoint[] contacts = new ContactPoint[0];
		public Vector3 relativeVelocity;
		public GameObject gameObject { get { return collider == null ? null : collider.gameObject; } }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
	}

	public class PhysicMaterial : Object
	{
		public float bounciness;
		public float dynamicFriction;
		public float staticFriction;
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public PhysicMaterial material;
		public PhysicMaterial sharedMaterial;

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					if (t.gameObject.rigidbody != null) return t.gameObject.rigidbody;
				return null;
			}
		}

		/// <summary>The world-space box this collider covers.</summary>
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

		/// <summary>
		/// Only the world-space box from bounds is tested, so a sphere is hit as its enclosing cube
		/// and a rotated box as its axis-aligned hull, unlike Unity, which tests the exact shape.
		/// </summary>
		public bool Raycast(Ray ray, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit();
			Bounds b = bounds;
			if (!b.IntersectRay(ray, out float d, out Vector3 normal) || d > distance) return false;
			hit = new RaycastHit { collider = this, distance = d, point = ray.GetPoint(d), normal = normal };
			return true;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		public override Bounds bounds
		{
			get
			{
				Vector3 half = size / 2;
				Bounds b = new Bounds(transform.TransformPoint(center), Vector3.zero);
				for (int i = 0; i < 8; i++)
					b.Encapsulate(transform.TransformPoint(center + new Vector3((i & 1) == 0 ? -half.x : half.x, (i & 2) == 0 ? -half.y : half.y, (i & 4) == 0 ? -half.z : half.z)));
				return b;
			}
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;

		public override Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				float r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
				return new Bounds(transform.TransformPoint(center), Vector3.one * r * 2);
			}
		}
	}

	/// <summary>
	/// With no bounds override, a MeshCollider covers only a zero-size point at its position here,
	/// unlike Unity, which uses its mesh.
	/// </summary>
	public class MeshCollider : Collider
	{
		public bool smoothSphereCollisions;
	}

	public struct Bounds
	{
		public Vector3 center;
		public Vector3 extents;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size / 2; }
		public Vector3 size { get { return extents * 2; } }
		public Vector3 min { get { return center - extents; } }
		public Vector3 max { get { return center + extents; } }

		public void Encapsulate(Vector3 p)
		{
			Vector3 lo = Vector3.Min(min, p), hi = Vector3.Max(max, p);
			center = (lo + hi) / 2;
			extents = (hi - lo) / 2;
		}

		public bool Contains(Vector3 p)
		{
			return p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y && p.z >= min.z && p.z <= max.z;
		}

		// Slab test; the distance along the ray to the entry point and the face it enters by.
		public bool IntersectRay(Ray ray, out float distance, out Vector3 normal)
		{
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			normal = Vector3.zero;
			for (int i = 0; i < 3; i++)
			{
				float o = ray.origin[i], d = ray.direction[i], lo = min[i], hi = max[i];
				if (Math.Abs(d) < 1e-9f)
				{
					if (o < lo || o > hi) { distance = 0; return false; }
					continue;
				}
				float t1 = (lo - o) / d, t2 = (hi - o) / d;
				Vector3 n = Vector3.zero;
				n[i] = d > 0 ? -1 : 1;
				if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
				if (t1 > near) { near = t1; normal = n; }
				far = Math.Min(far, t2);
			}
			// A ray that starts inside the box hits at distance 0 here, unlike Unity's
			// Physics.Raycast, which ignores colliders that contain the origin.
			distance = near < 0 ? 0 : near;
			return near <= far && far >= 0;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float mass = 1;
		public bool isKinematic;
		public bool detectCollisions = true;
		public float sleepVelocity = 0.14f;
		public float sleepAngularVelocity = 0.14f;
		bool sleeping;

		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }

		public void AddForce(Vector3 force, ForceMode mode)
		{
			sleeping = false;
			switch (mode)
			{
				case ForceMode.Force: velocity += force / mass * Time.fixedDeltaTime; break;
				case ForceMode.Acceleration: velocity += force * Time.fixedDeltaTime; break;
				case ForceMode.Impulse: velocity += force / mass; break;
				default: velocity += force; break;
			}
		}

		public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }

		/// <summary>
		/// The position is ignored, so no torque results, unlike Unity.
		/// </summary>
		public void AddForceAtPosition(Vector3 force, Vector3 position) { AddForce(force); }

		public void AddExplosionForce(float force, Vector3 explosionPosition, float radius)
		{
			Vector3 d = transform.position - explosionPosition;
			float m = d.magnitude;
			if (m > radius) return;
			// The push is applied as an impulse from the object's position, unlike Unity, whose
			// three-argument overload uses ForceMode.Force.
			AddForce(d.normalized * force * (1 - m / radius), ForceMode.Impulse);
		}

		/// <summary>A body sleeps when told to, or when it is kinematic or nearly still.</summary>
		public bool IsSleeping()
		{
			return sleeping || isKinematic || velocity.magnitude < sleepVelocity && angularVelocity.magnitude < sleepAngularVelocity;
		}

		public void Sleep() { sleeping = true; velocity = Vector3.zero; angularVelocity = Vector3.zero; }

		public void WakeUp() { sleeping = false; }
	}

	public class ConstantForce : Behaviour
	{
		public Vector3 force;
	}

	public class HingeJoint : Component
	{
		public Rigidbody connectedBody;
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		// Collisions are not simulated here: the host reports them.
		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore) { }

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit) { return Raycast(new Ray(origin, direction), out hit, Mathf.Infinity, -1); }

		/// <summary>The nearest enabled collider of an active object on the mask's layers that the ray enters.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask)
		{
			hit = new RaycastHit();
			bool found = false;
			foreach (Collider c in Object.FindObjectsOfType(typeof(Collider)).Cast<Collider>())
			{
				if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
				if (c.Raycast(ray, out RaycastHit h, distance) && (!found || h.distance < hit.distance))
				{
					hit = h;
					found = true;
				}
			}
			return found;
		}
	}
}
