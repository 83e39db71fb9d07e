// Stand-in for UnityEngine's 3D physics: Rigidbody, Collider (Box, Sphere, Capsule, Mesh), Joint,
// ConfigurableJoint, Collision, ContactPoint, RaycastHit, ForceMode, RigidbodyConstraints and
// Physics.Raycast. Nothing is simulated: bodies keep the values set on them (AddForce changes the
// velocity, nothing moves). A raycast tests the ray against the enabled box, sphere and capsule
// colliders of active objects (a mesh collider has no shape here), so it hits nothing unless a
// caller placed colliders. Collisions are delivered by the host or a test, which builds them.
using System;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, VelocityChange = 2 }

	[Flags]
	public enum RigidbodyConstraints { None = 0, FreezePositionZ = 8, FreezePosition = 14 }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float mass = 1f;
		public bool useGravity = true;
		public bool isKinematic;
		public RigidbodyConstraints constraints;

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			if (isKinematic) return;
			velocity += mode == ForceMode.VelocityChange ? force : force * (Time.deltaTime / mass);
		}
	}

	public class Collider : Component
	{
		bool m_Enabled = true;
		public bool isTrigger;

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }

		internal Rigidbody attachedRigidbody { get { return gameObject.GetComponentInParent<Rigidbody>(); } }

		// The point of this collider nearest to `position` (the point itself when inside).
		public Vector3 ClosestPoint(Vector3 position)
		{
			Matrix4x4 toWorld = transform.localToWorldMatrix;
			return toWorld.MultiplyPoint3x4(LocalClosest(toWorld.inverse.MultiplyPoint3x4(position)));
		}

		// Both in this collider's local space; a collider without a shape here is a point at its origin.
		internal virtual Vector3 LocalClosest(Vector3 p) { return Vector3.zero; }

		// Distance along a unit ray in local space to where it enters this collider; false on a miss.
		internal virtual bool LocalRaycast(Vector3 o, Vector3 d, out float t)
		{
			t = 0f;
			return false;
		}

		internal static float Clamp(float v, float min, float max) { return Math.Max(min, Math.Min(max, v)); }

		internal static float Get(Vector3 v, int i) { return i == 0 ? v.x : i == 1 ? v.y : v.z; }

		internal static Vector3 SphereClosest(Vector3 p, Vector3 c, float r)
		{
			return (p - c).magnitude <= r ? p : c + (p - c).normalized * r;
		}

		internal static bool RaySphere(Vector3 o, Vector3 d, Vector3 c, float r, out float t)
		{
			Vector3 m = o - c;
			float b = Vector3.Dot(m, d), k = Vector3.Dot(m, m) - r * r;
			t = 0f;
			if (k > 0f && b > 0f) return false;
			float disc = b * b - k;
			if (disc < 0f) return false;
			t = Math.Max(0f, -b - (float)Math.Sqrt(disc));
			return true;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal override Vector3 LocalClosest(Vector3 p)
		{
			Vector3 h = size * 0.5f;
			return new Vector3(Clamp(p.x, center.x - h.x, center.x + h.x), Clamp(p.y, center.y - h.y, center.y + h.y), Clamp(p.z, center.z - h.z, center.z + h.z));
		}

		// Slab test, one axis at a time.
		internal override bool LocalRaycast(Vector3 o, Vector3 d, out float t)
		{
			float tMin = 0f, tMax = float.MaxValue;
			t = 0f;
			for (int i = 0; i < 3; i++)
			{
				float oi = Get(o, i), di = Get(d, i), lo = Get(center, i) - Get(size, i) * 0.5f, hi = Get(center, i) + Get(size, i) * 0.5f;
				if (Math.Abs(di) < 1e-9f)
				{
					if (oi < lo || oi > hi) return false;
					continue;
				}
				float t1 = (lo - oi) / di, t2 = (hi - oi) / di;
				tMin = Math.Max(tMin, Math.Min(t1, t2));
				tMax = Math.Min(tMax, Math.Max(t1, t2));
				if (tMin > tMax) return false;
			}
			t = tMin;
			return true;
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;

		internal override Vector3 LocalClosest(Vector3 p) { return SphereClosest(p, center, radius); }

		internal override bool LocalRaycast(Vector3 o, Vector3 d, out float t) { return RaySphere(o, d, center, radius, out t); }
	}

	// A sphere swept along one axis (0 = x, 1 = y, 2 = z) between the centres of its two ends.
	public class CapsuleCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public float height = 2f;
		public int direction = 1;

		Vector3 Axis { get { return direction == 0 ? Vector3.right : direction == 2 ? Vector3.forward : Vector3.up; } }
		float Half { get { return Math.Max(0f, height * 0.5f - radius); } }

		internal override Vector3 LocalClosest(Vector3 p)
		{
			float h = Clamp(Vector3.Dot(p - center, Axis), -Half, Half);
			return SphereClosest(p, center + Axis * h, radius);
		}

		internal override bool LocalRaycast(Vector3 o, Vector3 d, out float t)
		{
			Vector3 axis = Axis, a = center - axis * Half;
			float ts;
			t = float.MaxValue;
			// The two end spheres, then the side between them.
			if (RaySphere(o, d, a, radius, out ts)) t = ts;
			if (RaySphere(o, d, center + axis * Half, radius, out ts)) t = Math.Min(t, ts);
			Vector3 m = o - a, od = d - axis * Vector3.Dot(d, axis), om = m - axis * Vector3.Dot(m, axis);
			float qa = Vector3.Dot(od, od), qb = Vector3.Dot(om, od), qc = Vector3.Dot(om, om) - radius * radius;
			if (qa > 1e-9f && qb * qb - qa * qc >= 0f)
			{
				ts = Math.Max(0f, (-qb - (float)Math.Sqrt(qb * qb - qa * qc)) / qa);
				float h = Vector3.Dot(o + d * ts - a, axis);
				if (h >= 0f && h <= Half * 2f) t = Math.Min(t, ts);
			}
			return t < float.MaxValue;
		}
	}

	public class MeshCollider : Collider
	{
		public bool convex;
	}

	public class Joint : Component
	{
		public Rigidbody connectedBody;
	}

	public class ConfigurableJoint : Joint
	{
	}

	public struct ContactPoint
	{
		public ContactPoint(Vector3 point) { this.point = point; }

		public Vector3 point { get; }
	}

	// Built by whoever delivers OnCollisionEnter: the other collider, where it touched, how fast.
	public class Collision
	{
		public Collision(Collider collider, Vector3 point, Vector3 relativeVelocity, Vector3 impulse = default(Vector3))
		{
			this.collider = collider;
			this.relativeVelocity = relativeVelocity;
			this.impulse = impulse;
			contacts = new[] { new ContactPoint(point) };
		}

		public Collider collider { get; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
		public Vector3 relativeVelocity { get; }
		public Vector3 impulse { get; }
		public ContactPoint[] contacts { get; }
	}

	public struct RaycastHit
	{
		public Vector3 point { get; internal set; }
		public Collider collider { get; internal set; }
		public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
	}

	public static class Physics
	{
		// Every layer but Ignore Raycast (2).
		const int DefaultRaycastLayers = ~4;

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			hitInfo = default(RaycastHit);
			Vector3 dir = direction.normalized;
			if (dir == Vector3.zero) return false;
			float best = maxDistance;
			bool found = false;
			foreach (Collider c in Object.FindObjectsOfType<Collider>())
			{
				if (!c.enabled || !c.gameObject.activeInHierarchy || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
				Matrix4x4 toLocal = c.transform.localToWorldMatrix.inverse;
				Vector3 ld = toLocal.MultiplyVector(dir);
				float scale = ld.magnitude, t;
				if (scale < 1e-9f || !c.LocalRaycast(toLocal.MultiplyPoint3x4(origin), ld / scale, out t)) continue;
				float dist = t / scale;
				if (dist > best || (found && dist == best)) continue;
				best = dist;
				found = true;
				hitInfo = new RaycastHit { point = origin + dir * dist, collider = c };
			}
			return found;
		}
	}
}
