// Stand-in for the NGUI library (Tasharen Entertainment): the drawable widgets
// (UIRect, UIWidget, UILabel, UIBasicSprite, UISprite, UITexture) and the sprite atlas (UIAtlas, UISpriteData).
// Nothing is drawn: widgets keep what they would show (text, sprite name, colour, size) for the game to read.
// Own code written from the game's calls; only the members the game uses.
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

// Base of everything that has an alpha: widgets and panels.
public abstract class UIRect : MonoBehaviour
{
	public abstract float alpha { get; set; }
}

public class UIWidget : UIRect
{
	public enum Pivot
	{
		TopLeft,
		Top,
		TopRight,
		Left,
		Center,
		Right,
		BottomLeft,
		Bottom,
		BottomRight,
	}

	[SerializeField] protected Color mColor = Color.white;
	[SerializeField] protected Pivot mPivot = Pivot.Center;
	[SerializeField] protected int mWidth = 100;
	[SerializeField] protected int mHeight = 100;
	[SerializeField] protected int mDepth = 0;

	public Color color
	{
		get { return mColor; }
		set { mColor = value; }
	}

	public override float alpha
	{
		get { return mColor.a; }
		set { mColor.a = value; }
	}

	public int width
	{
		get { return mWidth; }
		set
		{
			if (mWidth != value)
			{
				mWidth = value;
				OnResize();
			}
		}
	}

	public int height
	{
		get { return mHeight; }
		set
		{
			if (mHeight != value)
			{
				mHeight = value;
				OnResize();
			}
		}
	}

	public int depth
	{
		get { return mDepth; }
		set { mDepth = value; }
	}

	public Pivot pivot
	{
		get { return mPivot; }
		set { mPivot = value; }
	}

	// Where the transform sits inside the widget's rectangle: (0,0) bottom-left .. (1,1) top-right.
	public Vector2 pivotOffset
	{
		get
		{
			float x = 0.5f;
			float y = 0.5f;
			switch (mPivot)
			{
				case Pivot.TopLeft: case Pivot.Left: case Pivot.BottomLeft: x = 0f; break;
				case Pivot.TopRight: case Pivot.Right: case Pivot.BottomRight: x = 1f; break;
			}
			switch (mPivot)
			{
				case Pivot.TopLeft: case Pivot.Top: case Pivot.TopRight: y = 1f; break;
				case Pivot.BottomLeft: case Pivot.Bottom: case Pivot.BottomRight: y = 0f; break;
			}
			return new Vector2(x, y);
		}
	}

	// Size of the widget in its own (unscaled) space.
	public Vector2 localSize
	{
		get { return new Vector2(mWidth, mHeight); }
	}

	// Corners in the widget's own space: bottom-left and top-right.
	internal void GetLocalRect(out Vector2 min, out Vector2 max)
	{
		Vector2 offset = pivotOffset;
		min = new Vector2(-offset.x * mWidth, -offset.y * mHeight);
		max = new Vector2(min.x + mWidth, min.y + mHeight);
	}

	public virtual Material material
	{
		get { return null; }
	}

	// Places the widget so that its rectangle starts at (x, y) (bottom-left, parent space) with the given size.
	public virtual void SetRect(float x, float y, float width, float height)
	{
		int w = (int)System.Math.Floor(width + 0.5f);
		int h = (int)System.Math.Floor(height + 0.5f);
		Vector2 offset = pivotOffset;
		Vector3 pos = transform.localPosition;
		pos.x = x + offset.x * w;
		pos.y = y + offset.y * h;
		transform.localPosition = pos;
		this.width = w;
		this.height = h;
	}

	public virtual void MakePixelPerfect()
	{
		Vector3 pos = transform.localPosition;
		pos.x = (float)System.Math.Round(pos.x);
		pos.y = (float)System.Math.Round(pos.y);
		transform.localPosition = pos;
	}

	protected virtual void OnResize()
	{
	}
}

public class UIBasicSprite : UIWidget
{
	public enum Flip
	{
		Nothing,
		Horizontally,
		Vertically,
		Both,
	}

	[SerializeField] protected float mFillAmount = 1f;
	[SerializeField] protected Flip mFlip = Flip.Nothing;

	public float fillAmount
	{
		get { return mFillAmount; }
		set { mFillAmount = value < 0f ? 0f : (value > 1f ? 1f : value); }
	}

	public Flip flip
	{
		get { return mFlip; }
		set { mFlip = value; }
	}

	public virtual float pixelSize
	{
		get { return 1f; }
	}
}

public class UISprite : UIBasicSprite
{
	[SerializeField] UIAtlas mAtlas;
	[SerializeField] string mSpriteName;

	public UIAtlas atlas
	{
		get { return mAtlas; }
		set { mAtlas = value; }
	}

	public string spriteName
	{
		get { return mSpriteName; }
		set { mSpriteName = value; }
	}

	public override Material material
	{
		get { return mAtlas != null ? mAtlas.spriteMaterial : null; }
	}

	public override float pixelSize
	{
		get { return mAtlas != null ? mAtlas.pixelSize : 1f; }
	}

	// Gives the widget the size of its sprite in the atlas.
	public override void MakePixelPerfect()
	{
		base.MakePixelPerfect();
		UISpriteData sprite = (mAtlas != null && !string.IsNullOrEmpty(mSpriteName)) ? mAtlas.GetSprite(mSpriteName) : null;
		if (sprite == null || sprite.width <= 0 || sprite.height <= 0)
		{
			return;
		}
		float size = pixelSize;
		width = (int)System.Math.Round(sprite.width * size);
		height = (int)System.Math.Round(sprite.height * size);
	}
}

public class UITexture : UIBasicSprite
{
	[SerializeField] Texture mTexture;
	[SerializeField] Material mMat = null;

	public Texture mainTexture
	{
		get
		{
			if (mTexture != null)
			{
				return mTexture;
			}
			return mMat != null ? mMat.mainTexture : null;
		}
		set { mTexture = value; }
	}

	public override Material material
	{
		get { return mMat; }
	}
}

public class UILabel : UIWidget
{
	public enum Overflow
	{
		ShrinkContent,
		ClampContent,
		ResizeFreely,
		ResizeHeight,
	}

	[SerializeField] string mText = "";
	[SerializeField] int mFontSize = 16;
	[SerializeField] Overflow mOverflow = Overflow.ShrinkContent;
	[SerializeField] Color mEffectColor = new Color(0f, 0f, 0f, 1f);

	// Colour and style codes such as [ff0000], [-], [b] take no room on screen.
	static readonly Regex _encoding = new Regex(@"\[(?:[0-9a-fA-F]{6}|[0-9a-fA-F]{8}|-|/?[bisuc]|/?sub|/?sup|/?url(?:=[^\]]*)?)\]");

	public string text
	{
		get { return mText; }
		set
		{
			string v = value ?? "";
			if (mText != v)
			{
				mText = v;
				UpdateSize();
			}
		}
	}

	public int fontSize
	{
		get { return mFontSize; }
		set
		{
			if (mFontSize != value)
			{
				mFontSize = value;
				UpdateSize();
			}
		}
	}

	public Overflow overflowMethod
	{
		get { return mOverflow; }
		set
		{
			if (mOverflow != value)
			{
				mOverflow = value;
				UpdateSize();
			}
		}
	}

	public Color effectColor
	{
		get { return mEffectColor; }
		set { mEffectColor = value; }
	}

	[System.NonSerialized] bool _resizing;

	protected override void OnResize()
	{
		if (!_resizing)
		{
			UpdateSize();
		}
	}

	// A label that resizes to its text takes the size the text would need: a wide (CJK) character is
	// fontSize wide, any other half of it; lines are fontSize high; ResizeHeight wraps at the width.
	void UpdateSize()
	{
		if (mOverflow != Overflow.ResizeFreely && mOverflow != Overflow.ResizeHeight)
		{
			return;
		}

		string[] lines = _encoding.Replace(mText, "").Split('\n');
		int lineCount = 0;
		float widest = 0f;
		foreach (string line in lines)
		{
			float lineWidth = 0f;
			int wrapped = 1;
			foreach (char c in line)
			{
				float w = (c >= 0x1100) ? mFontSize : mFontSize * 0.5f;
				if (mOverflow == Overflow.ResizeHeight && lineWidth > 0f && lineWidth + w > mWidth)
				{
					++wrapped;
					lineWidth = 0f;
				}
				lineWidth += w;
				if (lineWidth > widest)
				{
					widest = lineWidth;
				}
			}
			lineCount += wrapped;
		}

		_resizing = true;
		if (mOverflow == Overflow.ResizeFreely)
		{
			width = System.Math.Max(2, (int)System.Math.Ceiling(widest));
		}
		height = System.Math.Max(2, lineCount * mFontSize);
		_resizing = false;
	}
}

// One sprite of an atlas.
public class UISpriteData
{
	public string name = "Sprite";
	public int x = 0;
	public int y = 0;
	public int width = 0;
	public int height = 0;
}

public class UIAtlas : MonoBehaviour
{
	public Material spriteMaterial;
	public List<UISpriteData> spriteList = new List<UISpriteData>();
	public float pixelSize = 1f;

	// The sprite of that name, or null. An atlas whose sprite list is not there (its art is not part of
	// this build) answers every name with an empty sprite of that name.
	public UISpriteData GetSprite(string name)
	{
		if (string.IsNullOrEmpty(name))
		{
			return null;
		}
		if (spriteList == null || spriteList.Count == 0)
		{
			UISpriteData blank = new UISpriteData();
			blank.name = name;
			return blank;
		}
		foreach (UISpriteData sprite in spriteList)
		{
			if (sprite != null && sprite.name == name)
			{
				return sprite;
			}
		}
		return null;
	}
}
