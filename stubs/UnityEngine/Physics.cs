// Stand-in for Unity's engine (Physics, Collider, BoxCollider, SphereCollider, RaycastHit), written for this
// project: rays against the enabled colliders of active objects, and overlaps for the trigger messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public float distance { get; internal set; }
		public Vector3 point { get; internal set; }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public abstract class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		public abstract Bounds bounds { get; }

		// Distance along the ray to the collider, or -1.
		internal abstract float Hit(Ray ray);

		/// <summary>
		/// Overlaps test axis-aligned bounds, so a rotated box overlaps a wider region than in
		/// Unity, which tests the exact shapes.
		/// </summary>
		internal virtual bool Overlaps(Collider other, Bounds mine) { return mine.Intersects(other.bounds); }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		public override Bounds bounds
		{
			get
			{
				Transform t = transform;
				Vector3 e = Vector3.Scale(t.lossyScale, size) * 0.5f, ext = Vector3.zero;
				foreach (Vector3 axis in new[] { Vector3.right * e.x, Vector3.up * e.y, Vector3.forward * e.z })
				{
					Vector3 w = t.rotation * axis;
					ext += new Vector3(Mathf.Abs(w.x), Mathf.Abs(w.y), Mathf.Abs(w.z));
				}
				return new Bounds(t.TransformPoint(center), ext * 2f);
			}
		}

		internal override float Hit(Ray ray)
		{
			Transform t = transform;
			Quaternion inv = Quaternion.Inverse(t.rotation);
			float[] s = Axes(t.lossyScale), o = Axes(inv * (ray.origin - t.position)), d = Axes(inv * ray.direction);
			float[] center = Axes(this.center), size = Axes(this.size);
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				float scale = Mathf.Abs(s[i]), lo = (center[i] - size[i] * 0.5f) * scale, hi = (center[i] + size[i] * 0.5f) * scale;
				if (s[i] < 0) { float tmp = -lo; lo = -hi; hi = tmp; }
				if (Mathf.Abs(d[i]) < 1e-8f)
				{
					if (o[i] < lo || o[i] > hi) return -1;
					continue;
				}
				float t1 = (lo - o[i]) / d[i], t2 = (hi - o[i]) / d[i];
				near = Mathf.Max(near, Mathf.Min(t1, t2));
				far = Mathf.Min(far, Mathf.Max(t1, t2));
			}
			if (near > far || far < 0) return -1;
			// A ray starting inside the box hits at distance 0 here; Unity's raycasts do not
			// detect a collider that contains the ray's origin.
			return near < 0 ? 0 : near;
		}

		static float[] Axes(Vector3 v) { return new[] { v.x, v.y, v.z }; }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;

		float worldRadius
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
			}
		}

		public override Bounds bounds
		{
			get { float r = worldRadius; return new Bounds(transform.TransformPoint(center), new Vector3(r, r, r) * 2f); }
		}

		internal override float Hit(Ray ray)
		{
			Vector3 c = transform.TransformPoint(center), oc = ray.origin - c;
			float r = worldRadius, b = Vector3.Dot(oc, ray.direction), disc = b * b - (oc.sqrMagnitude - r * r);
			if (disc < 0) return -1;
			float sq = Mathf.Sqrt(disc), t = -b - sq;
			if (t < 0) t = -b + sq;
			if (t < 0) return -1;
			// The same holds for a sphere around the origin: distance 0 here, no hit in Unity.
			return oc.sqrMagnitude <= r * r ? 0 : t;
		}

		internal override bool Overlaps(Collider other, Bounds mine)
		{
			var sphere = other as SphereCollider;
			if (sphere == null) return base.Overlaps(other, mine);
			float r = worldRadius + sphere.worldRadius;
			return (transform.TransformPoint(center) - other.transform.TransformPoint(sphere.center)).sqrMagnitude <= r * r;
		}
	}

	public static class Physics
	{
		// The mask of layer 2, "Ignore Raycast", which Unity's default raycasts leave out.
		public const int IgnoreRaycastLayer = 1 << 2;

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			var ray = new Ray(origin, direction);
			hitInfo = new RaycastHit();
			float best = float.PositiveInfinity;
			foreach (var go in Player.SceneObjects())
			{
				if (!go.activeInHierarchy || ((1 << go.layer) & IgnoreRaycastLayer) != 0) continue;
				foreach (var c in go.GetComponents<Collider>())
				{
					if (!c.enabled) continue;
					float d = c.Hit(ray);
					if (d < 0 || d > maxDistance || d >= best) continue;
					best = d;
					hitInfo = new RaycastHit { collider = c, distance = d, point = ray.GetPoint(d) };
				}
			}
			return hitInfo.collider != null;
		}
	}
}
