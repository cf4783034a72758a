// Stands in for the Unity engine: colliders and Physics.Raycast against box colliders (boxes from the transform's
// position, rotation and scale and the collider's center and size).
using System;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 size { get; set; } = Vector3.one;
		public Vector3 center { get; set; } = Vector3.zero;
	}

	public static class Physics
	{
		const int DefaultRaycastLayers = ~(1 << 2);

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			return Raycast(ray, out hitInfo, maxDistance, DefaultRaycastLayers);
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			bool hit = false;
			float best = maxDistance;
			foreach (Object o in EngineLoop.FindObjects(typeof(BoxCollider)))
			{
				BoxCollider box = (BoxCollider)o;
				if (!box.enabled || (layerMask & (1 << box.gameObject.layer)) == 0)
				{
					continue;
				}
				// the ray turned into the box's axes, from its position
				Quaternion inverse = Quaternion.Inverse(box.transform.rotation);
				Vector3 scale = box.transform.lossyScale;
				Vector3 center = Vector3.Scale(box.center, scale);
				Vector3 half = Vector3.Scale(box.size, scale) * 0.5f;
				half = new Vector3(Math.Abs(half.x), Math.Abs(half.y), Math.Abs(half.z));
				float distance;
				if (Intersect(new Ray(inverse * (ray.origin - box.transform.position), inverse * ray.direction), center - half, center + half, out distance) && distance <= best)
				{
					best = distance;
					hit = true;
					hitInfo._collider = box;
				}
			}
			return hit;
		}

		// slab test of a ray against an axis-aligned box
		static bool Intersect(Ray ray, Vector3 min, Vector3 max, out float distance)
		{
			float tMin = 0f;
			float tMax = float.PositiveInfinity;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z };
			float[] d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] lo = { min.x, min.y, min.z };
			float[] hi = { max.x, max.y, max.z };
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-8f)
				{
					if (o[i] < lo[i] || o[i] > hi[i])
					{
						distance = 0f;
						return false;
					}
					continue;
				}
				float t1 = (lo[i] - o[i]) / d[i];
				float t2 = (hi[i] - o[i]) / d[i];
				tMin = Math.Max(tMin, Math.Min(t1, t2));
				tMax = Math.Min(tMax, Math.Max(t1, t2));
			}
			distance = tMin;
			return tMin <= tMax;
		}
	}
}
