// Stand-in for the NGUI library (Tasharen Entertainment): the containers that hold and place widgets
// (UIRoot, UIPanel, UIScrollView, SpringPanel, UIGrid).
// A panel's clip region and a scroll view's content are kept in the panel's own space, as NGUI keeps them;
// nothing is drawn or dragged: the game's code moves them.
// Own code written from the game's calls; only the members the game uses.
using System.Collections.Generic;
using UnityEngine;

// The top of a UI hierarchy.
public class UIRoot : MonoBehaviour
{
}

public class UIPanel : UIRect
{
	public delegate void OnClippingMoved(UIPanel panel);

	// Called when clipOffset changes.
	public OnClippingMoved onClipMove;

	[SerializeField] float mAlpha = 1f;
	[SerializeField] int mDepth = 0;
	[SerializeField] Vector4 mClipRange = new Vector4(0f, 0f, 0f, 0f);
	[SerializeField] Vector2 mClipOffset = new Vector2(0f, 0f);

	public override float alpha
	{
		get { return mAlpha; }
		set { mAlpha = value < 0f ? 0f : (value > 1f ? 1f : value); }
	}

	public int depth
	{
		get { return mDepth; }
		set { mDepth = value; }
	}

	// The clip rectangle in the panel's space: centre (x, y), size (z, w). Zero size: the panel does not clip.
	public Vector4 baseClipRegion
	{
		get { return mClipRange; }
		set { mClipRange = value; }
	}

	// How far the clip rectangle has been moved (scrolling moves the panel one way and its clip the other).
	public Vector2 clipOffset
	{
		get { return mClipOffset; }
		set
		{
			if (mClipOffset.x != value.x || mClipOffset.y != value.y)
			{
				mClipOffset = value;
				if (onClipMove != null)
				{
					onClipMove(this);
				}
			}
		}
	}

	public bool hasClipping
	{
		get { return mClipRange.z > 0f && mClipRange.w > 0f; }
	}

	// The visible area: the clip rectangle moved by the offset (an unclipped panel sees the screen).
	public Vector4 finalClipRegion
	{
		get
		{
			Vector2 size = GetViewSize();
			return new Vector4(mClipRange.x + mClipOffset.x, mClipRange.y + mClipOffset.y, size.x, size.y);
		}
	}

	public Vector2 GetViewSize()
	{
		if (hasClipping)
		{
			return new Vector2(mClipRange.z, mClipRange.w);
		}
		return new Vector2(Screen.width, Screen.height);
	}

	// The clip rectangle centred on (x, y) with the given size.
	public void SetRect(float x, float y, float width, float height)
	{
		mClipRange = new Vector4(x, y, (float)System.Math.Floor(width + 0.5f), (float)System.Math.Floor(height + 0.5f));
	}

	// The move that brings content spanning min..max (panel space) into view: content smaller than
	// the view is moved inside it, content larger than the view is moved so that it covers the view.
	public Vector3 CalculateConstrainOffset(Vector2 min, Vector2 max)
	{
		Vector4 clip = finalClipRegion;
		float halfX = clip.z * 0.5f;
		float halfY = clip.w * 0.5f;
		float x = Constrain(min.x, max.x, clip.x - halfX, clip.x + halfX);
		float y = Constrain(min.y, max.y, clip.y - halfY, clip.y + halfY);
		return new Vector3(x, y, 0f);
	}

	static float Constrain(float contentMin, float contentMax, float viewMin, float viewMax)
	{
		if (contentMax - contentMin <= viewMax - viewMin)
		{
			if (contentMin < viewMin)
			{
				return viewMin - contentMin;
			}
			if (contentMax > viewMax)
			{
				return viewMax - contentMax;
			}
			return 0f;
		}
		if (contentMin > viewMin)
		{
			return viewMin - contentMin;
		}
		if (contentMax < viewMax)
		{
			return viewMax - contentMax;
		}
		return 0f;
	}
}

// A panel whose content can be scrolled: moving the content moves the panel's transform and its
// clip offset the opposite way, so the clip rectangle stays where it is on screen.
public class UIScrollView : MonoBehaviour
{
	// Project addition: stop the scrolling once the content reaches its lowest position. Only a drag
	// would go past it, and there is no dragging here.
	public bool BottomStop = false;

	// The speed a drag left behind (nothing here moves by it).
	public Vector3 currentMomentum = new Vector3(0f, 0f, 0f);

	[System.NonSerialized] UIPanel mPanel;
	[System.NonSerialized] Bounds mBounds;
	[System.NonSerialized] bool mCalculatedBounds = false;
	[System.NonSerialized] float mBoundsTime = -1f;

	public UIPanel panel
	{
		get
		{
			if (mPanel == null)
			{
				mPanel = GetComponent<UIPanel>();
			}
			return mPanel;
		}
	}

	// The box around the visible widgets under the scroll view, in its own space (worked out once a frame,
	// or again after InvalidateBounds).
	public virtual Bounds bounds
	{
		get
		{
			float now = Time.unscaledTime;
			if (!mCalculatedBounds || mBoundsTime != now)
			{
				mCalculatedBounds = true;
				mBoundsTime = now;
				mBounds = NGUITools.CalculateRelativeWidgetBounds(transform);
			}
			return mBounds;
		}
	}

	public void InvalidateBounds()
	{
		mCalculatedBounds = false;
	}

	Vector2 viewSize
	{
		get { return panel != null ? panel.GetViewSize() : new Vector2(Screen.width, Screen.height); }
	}

	public virtual bool shouldMoveVertically
	{
		get { Bounds b = bounds; return b.max.y - b.min.y > viewSize.y + 0.001f; }
	}

	// Brings the start of the content (its top, and its left when it is wider than the view) to the
	// start of the view.
	public void ResetPosition()
	{
		InvalidateBounds();
		UIPanel p = panel;
		if (p == null || !NGUITools.HasWidgetsUnder(transform))
		{
			return;
		}
		Bounds b = bounds;
		Vector4 clip = p.finalClipRegion;
		Vector3 move = new Vector3(0f, 0f, 0f);
		bool horizontal = b.max.x - b.min.x > clip.z + 0.001f;
		bool vertical = b.max.y - b.min.y > clip.w + 0.001f;
		if (vertical || !horizontal)
		{
			move.y = (clip.y + clip.w * 0.5f) - b.max.y;
		}
		if (horizontal)
		{
			move.x = (clip.x - clip.z * 0.5f) - b.min.x;
		}
		MoveRelative(move);
		InvalidateBounds();
	}

	// Moves the content by that much (scroll view space).
	public void MoveRelative(Vector3 relative)
	{
		transform.localPosition = transform.localPosition + relative;
		UIPanel p = panel;
		if (p != null)
		{
			Vector2 offset = p.clipOffset;
			offset.x -= relative.x;
			offset.y -= relative.y;
			p.clipOffset = offset;
		}
	}

	// Moves the content by that much (world space).
	public void MoveAbsolute(Vector3 absolute)
	{
		Vector3 scale = NGUITools.WorldScale(transform);
		MoveRelative(new Vector3(
			scale.x != 0f ? absolute.x / scale.x : 0f,
			scale.y != 0f ? absolute.y / scale.y : 0f,
			scale.z != 0f ? absolute.z / scale.z : 0f));
	}

	public void DisableSpring()
	{
		SpringPanel sp = GetComponent<SpringPanel>();
		if (sp != null)
		{
			sp.enabled = false;
		}
	}
}

// Moves a panel to a target position over a few frames, easing out, then calls onFinished.
public class SpringPanel : MonoBehaviour
{
	public delegate void OnFinished();

	public Vector3 target = new Vector3(0f, 0f, 0f);
	public float strength = 10f;
	public OnFinished onFinished;

	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null)
		{
			sp = go.AddComponent<SpringPanel>();
		}
		sp.target = pos;
		sp.strength = strength;
		sp.onFinished = null;
		sp.enabled = true;
		return sp;
	}

	protected void Update()
	{
		float delta = Time.unscaledDeltaTime;
		Vector3 before = transform.localPosition;
		float k = 1f - (float)System.Math.Exp(-strength * delta);
		Vector3 after = before + (target - before) * k;
		bool done = (target - after).sqrMagnitude < 0.0001f;
		if (done)
		{
			after = target;
		}

		UIScrollView sv = GetComponent<UIScrollView>();
		if (sv != null)
		{
			sv.MoveRelative(after - before);
		}
		else
		{
			transform.localPosition = after;
			UIPanel p = GetComponent<UIPanel>();
			if (p != null)
			{
				Vector2 offset = p.clipOffset;
				offset.x -= after.x - before.x;
				offset.y -= after.y - before.y;
				p.clipOffset = offset;
			}
		}

		if (done)
		{
			enabled = false;
			if (onFinished != null)
			{
				onFinished();
			}
		}
	}
}

// Lays its children out in cells when it starts, when it is enabled again and on Reposition.
public class UIGrid : MonoBehaviour
{
	public enum Arrangement
	{
		Horizontal,
		Vertical,
	}

	public enum Sorting
	{
		None,
		Alphabetic,
		Horizontal,
		Vertical,
	}

	public Arrangement arrangement = Arrangement.Horizontal;
	public Sorting sorting = Sorting.None;
	// Cells a line holds before the next line starts (0: one line).
	public int maxPerLine = 0;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	// Leave inactive children out of the layout.
	public bool hideInactive = true;

	protected void Start()
	{
		Reposition();
		enabled = false;
	}

	protected void Update()
	{
		Reposition();
		enabled = false;
	}

	// The children that take a cell, in cell order.
	public List<Transform> GetChildList()
	{
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < transform.childCount; ++i)
		{
			Transform t = transform.GetChild(i);
			if (!hideInactive || t.gameObject.activeSelf)
			{
				list.Add(t);
			}
		}

		switch (sorting)
		{
			case Sorting.Alphabetic:
				StableSort(list, (a, b) => string.CompareOrdinal(a.name, b.name));
				break;
			case Sorting.Horizontal:
				StableSort(list, (a, b) => a.localPosition.x.CompareTo(b.localPosition.x));
				break;
			case Sorting.Vertical:
				StableSort(list, (a, b) => b.localPosition.y.CompareTo(a.localPosition.y));
				break;
		}
		return list;
	}

	static void StableSort(List<Transform> list, System.Comparison<Transform> compare)
	{
		List<Transform> sorted = new List<Transform>(list);
		int[] order = new int[list.Count];
		for (int i = 0; i < order.Length; ++i)
		{
			order[i] = i;
		}
		System.Array.Sort(order, (x, y) =>
		{
			int c = compare(sorted[x], sorted[y]);
			return c != 0 ? c : x.CompareTo(y);
		});
		for (int i = 0; i < order.Length; ++i)
		{
			list[i] = sorted[order[i]];
		}
	}

	// Places the children: the first at the grid's origin, then cellWidth to the right and cellHeight down.
	public virtual void Reposition()
	{
		List<Transform> list = GetChildList();
		for (int i = 0; i < list.Count; ++i)
		{
			int along = maxPerLine > 0 ? i % maxPerLine : i;
			int line = maxPerLine > 0 ? i / maxPerLine : 0;
			Transform t = list[i];
			float z = t.localPosition.z;
			if (arrangement == Arrangement.Horizontal)
			{
				t.localPosition = new Vector3(cellWidth * along, -cellHeight * line, z);
			}
			else
			{
				t.localPosition = new Vector3(cellWidth * line, -cellHeight * along, z);
			}
		}
	}
}
