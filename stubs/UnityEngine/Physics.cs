// Stand-in for the game engine's physics (the engine cannot run here): axis-aligned box and sphere
// colliders, a rigidbody that only gathers velocity, ray and line casts, and trigger overlaps.
using System;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		internal bool live => this && enabled && gameObject.activeInHierarchy;
		// World bounds of the collider, axis-aligned: centre and half extents.
		internal virtual void Bounds(out Vector3 center, out Vector3 half) { center = transform.position; half = Vector3.zero; }
		internal virtual bool Ray(Vector3 origin, Vector3 dir, out float distance)
		{
			Bounds(out Vector3 c, out Vector3 h);
			float near = float.MinValue, far = float.MaxValue;
			float[] o = { origin.x - c.x, origin.y - c.y, origin.z - c.z }, d = { dir.x, dir.y, dir.z }, e = { h.x, h.y, h.z };
			distance = 0;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-9)
				{
					if (Math.Abs(o[i]) > e[i]) return false;
					continue;
				}
				float t1 = (-e[i] - o[i]) / d[i], t2 = (e[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			if (near > far || far < 0) return false;
			// A ray that starts inside the box hits it at distance 0. In Unity, a raycast does not
			// detect a collider it starts inside.
			distance = Math.Max(near, 0);
			return true;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		internal override void Bounds(out Vector3 c, out Vector3 half)
		{
			c = transform.TransformPoint(center);
			Vector3 s = transform.lossyScale;
			// The half extents ignore the transform's rotation, so a rotated box is tested as an
			// unrotated one. Unity turns the box with its transform.
			half = new Vector3(Math.Abs(s.x * size.x), Math.Abs(s.y * size.y), Math.Abs(s.z * size.z)) / 2;
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		internal float world_radius { get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); } }
		internal override void Bounds(out Vector3 c, out Vector3 half)
		{
			c = transform.TransformPoint(center);
			float r = world_radius;
			half = new Vector3(r, r, r);
		}
		internal override bool Ray(Vector3 origin, Vector3 dir, out float distance)
		{
			Vector3 c = transform.TransformPoint(center), oc = origin - c;
			float r = world_radius, b = Vector3.Dot(oc, dir), q = Vector3.Dot(oc, oc) - r * r, disc = b * b - q;
			distance = 0;
			if (disc < 0) return false;
			float s = (float)Math.Sqrt(disc), t = -b - s < 0 ? -b + s : -b - s;
			if (t < 0) return false;
			// A ray that starts inside the sphere likewise hits at distance 0.
			distance = q <= 0 ? 0 : t;
			return true;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		/// <summary>
		/// The force goes straight into velocity, ignoring mass, the time step and the position, so
		/// no spin results, unlike Unity.
		/// </summary>
		public void AddForceAtPosition(Vector3 force, Vector3 position) => velocity += force;
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
		public Transform transform => collider ? collider.transform : null;
	}

	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			hitInfo = default;
			Vector3 dir = direction.normalized;
			float best = distance;
			bool found = false;
			foreach (Collider c in Host.Colliders())
			{
				if (c.Ray(origin, dir, out float d) && d <= best)
				{
					best = d;
					found = true;
					hitInfo = new RaycastHit { point = origin + dir * d, distance = d, collider = c };
				}
			}
			return found;
		}
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) => Raycast(ray.origin, ray.direction, out hitInfo, distance);
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo) => Raycast(start, end - start, out hitInfo, Vector3.Distance(start, end));

		internal static bool Overlap(Collider a, Collider b)
		{
			if (a is SphereCollider sa && b is SphereCollider sb)
				return Vector3.Distance(sa.transform.TransformPoint(sa.center), sb.transform.TransformPoint(sb.center)) <= sa.world_radius + sb.world_radius;
			if (b is SphereCollider)
				(a, b) = (b, a);
			a.Bounds(out Vector3 ca, out Vector3 ha);
			b.Bounds(out Vector3 cb, out Vector3 hb);
			if (a is SphereCollider s)
			{
				// Distance from the sphere's centre to the nearest point of the box.
				Vector3 d = ca - cb;
				Vector3 n = new Vector3(Mathf.Clamp(d.x, -hb.x, hb.x), Mathf.Clamp(d.y, -hb.y, hb.y), Mathf.Clamp(d.z, -hb.z, hb.z));
				return (d - n).magnitude <= s.world_radius;
			}
			return Math.Abs(ca.x - cb.x) <= ha.x + hb.x && Math.Abs(ca.y - cb.y) <= ha.y + hb.y && Math.Abs(ca.z - cb.z) <= ha.z + hb.z;
		}
	}
}
