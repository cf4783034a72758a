// Stand-in for the NGUI library (Tasharen Entertainment): NGUITools, the helper functions.
// Own code written from the game's calls; only the members the game uses (plus the geometry the
// scroll view needs, kept internal).
using UnityEngine;

public static class NGUITools
{
	// A copy of the prefab made a child of parent, keeping the prefab's local position, rotation and
	// scale, on the parent's layer.
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate<GameObject>(prefab);
		if (go != null && parent != null)
		{
			Transform t = go.transform;
			Vector3 position = t.localPosition;
			Quaternion rotation = t.localRotation;
			Vector3 scale = t.localScale;
			t.parent = parent.transform;
			t.localPosition = position;
			t.localRotation = rotation;
			t.localScale = scale;
			go.layer = parent.layer;
		}
		return go;
	}

	// The scale from the transform's space to world space (rotations left out).
	internal static Vector3 WorldScale(Transform t)
	{
		Vector3 scale = new Vector3(1f, 1f, 1f);
		for (; t != null; t = t.parent)
		{
			Vector3 s = t.localScale;
			scale = new Vector3(scale.x * s.x, scale.y * s.y, scale.z * s.z);
		}
		return scale;
	}

	// A point of the child's space in the space of root (an ancestor of child; rotations left out).
	static Vector3 ToAncestorSpace(Transform child, Transform root, Vector3 p)
	{
		for (Transform t = child; t != null && t != root; t = t.parent)
		{
			Vector3 s = t.localScale;
			p = new Vector3(p.x * s.x, p.y * s.y, p.z * s.z) + t.localPosition;
		}
		return p;
	}

	internal static bool HasWidgetsUnder(Transform root)
	{
		foreach (UIWidget w in root.GetComponentsInChildren<UIWidget>(false))
		{
			if (w.enabled)
			{
				return true;
			}
		}
		return false;
	}

	// The box around the active, enabled widgets under root, in root's space.
	internal static Bounds CalculateRelativeWidgetBounds(Transform root)
	{
		bool any = false;
		Vector3 min = new Vector3(0f, 0f, 0f);
		Vector3 max = new Vector3(0f, 0f, 0f);

		foreach (UIWidget w in root.GetComponentsInChildren<UIWidget>(false))
		{
			if (!w.enabled)
			{
				continue;
			}
			Vector2 lo;
			Vector2 hi;
			w.GetLocalRect(out lo, out hi);
			Vector3 a = ToAncestorSpace(w.transform, root, new Vector3(lo.x, lo.y, 0f));
			Vector3 b = ToAncestorSpace(w.transform, root, new Vector3(hi.x, hi.y, 0f));
			Vector3 cornerMin = new Vector3(System.Math.Min(a.x, b.x), System.Math.Min(a.y, b.y), System.Math.Min(a.z, b.z));
			Vector3 cornerMax = new Vector3(System.Math.Max(a.x, b.x), System.Math.Max(a.y, b.y), System.Math.Max(a.z, b.z));
			if (!any)
			{
				min = cornerMin;
				max = cornerMax;
				any = true;
			}
			else
			{
				min = new Vector3(System.Math.Min(min.x, cornerMin.x), System.Math.Min(min.y, cornerMin.y), System.Math.Min(min.z, cornerMin.z));
				max = new Vector3(System.Math.Max(max.x, cornerMax.x), System.Math.Max(max.y, cornerMax.y), System.Math.Max(max.z, cornerMax.z));
			}
		}

		return new Bounds((min + max) * 0.5f, max - min);
	}
}
