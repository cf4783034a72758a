// Stand-in for the NGUI library (Tasharen Entertainment): the controls that take a touch or a value
// (UIButtonColor, UIButton, UIButtonScale, UIToggle, UIProgressBar, UISlider, UIInput, UIPlaySound, UILocalize).
// A touch arrives as NGUI's UICamera delivers it: the OnClick message sent to the touched object.
// Own code written from the game's calls; only the members the game uses.
using System.Collections.Generic;
using UnityEngine;

// Tints the target widget after the button's state.
public class UIButtonColor : MonoBehaviour
{
	public enum State
	{
		Normal,
		Hover,
		Pressed,
		Disabled,
	}

	public GameObject tweenTarget;
	public Color hover = Color.white;
	public Color pressed = Color.white;
	public Color disabledColor = Color.grey;

	[System.NonSerialized] protected State mState = State.Normal;
	[System.NonSerialized] protected bool mInitDone = false;
	[System.NonSerialized] protected UIWidget mWidget;
	Color mDefaultColor = Color.white;

	public State state
	{
		get { return mState; }
		set { SetState(value, false); }
	}

	// The colour of the normal state: the target widget's colour when the button started.
	public Color defaultColor
	{
		get
		{
			if (!mInitDone)
			{
				OnInit();
			}
			return mDefaultColor;
		}
		set
		{
			if (!mInitDone)
			{
				OnInit();
			}
			mDefaultColor = value;
			if (mState == State.Normal)
			{
				UpdateColor();
			}
		}
	}

	protected virtual void OnInit()
	{
		mInitDone = true;
		if (tweenTarget == null)
		{
			tweenTarget = gameObject;
		}
		mWidget = tweenTarget.GetComponent<UIWidget>();
		if (mWidget != null)
		{
			mDefaultColor = mWidget.color;
		}
	}

	protected virtual void Start()
	{
		if (!mInitDone)
		{
			OnInit();
		}
	}

	public virtual void SetState(State state, bool instant)
	{
		if (!mInitDone)
		{
			OnInit();
		}
		if (mState != state)
		{
			mState = state;
			UpdateColor();
		}
	}

	void UpdateColor()
	{
		if (mWidget == null)
		{
			return;
		}
		switch (mState)
		{
			case State.Hover: mWidget.color = hover; break;
			case State.Pressed: mWidget.color = pressed; break;
			case State.Disabled: mWidget.color = disabledColor; break;
			default: mWidget.color = mDefaultColor; break;
		}
	}
}

public class UIButton : UIButtonColor
{
	// The button whose onClick is running.
	public static UIButton current;

	public List<EventDelegate> onClick = new List<EventDelegate>();
	public string hoverSprite;
	public string pressedSprite;
	public string disabledSprite;

	[SerializeField] string mNormalSprite;
	bool mIsEnabled = true;
	[System.NonSerialized] UISprite mSprite;

	// False when the button (or its collider) is switched off: it then takes no clicks.
	public bool isEnabled
	{
		get
		{
			if (!enabled)
			{
				return false;
			}
			Collider col = GetComponent<Collider>();
			if (col != null)
			{
				return col.enabled;
			}
			return mIsEnabled;
		}
		set
		{
			if (isEnabled == value)
			{
				return;
			}
			Collider col = GetComponent<Collider>();
			if (col != null)
			{
				col.enabled = value;
			}
			mIsEnabled = value;
			SetState(value ? State.Normal : State.Disabled, false);
		}
	}

	// The sprite shown in the normal state (and in a state that has no sprite of its own).
	public string normalSprite
	{
		get
		{
			if (!mInitDone)
			{
				OnInit();
			}
			return mNormalSprite;
		}
		set
		{
			if (!mInitDone)
			{
				OnInit();
			}
			mNormalSprite = value;
			UpdateSprite();
		}
	}

	protected override void OnInit()
	{
		base.OnInit();
		mSprite = tweenTarget.GetComponent<UISprite>();
		if (mSprite != null && string.IsNullOrEmpty(mNormalSprite))
		{
			mNormalSprite = mSprite.spriteName;
		}
	}

	protected override void Start()
	{
		base.Start();
		if (!isEnabled && enabled)
		{
			SetState(State.Disabled, true);
		}
	}

	public override void SetState(State state, bool immediate)
	{
		base.SetState(state, immediate);
		UpdateSprite();
	}

	void UpdateSprite()
	{
		if (mSprite == null)
		{
			return;
		}
		string name = null;
		switch (mState)
		{
			case State.Hover: name = hoverSprite; break;
			case State.Pressed: name = pressedSprite; break;
			case State.Disabled: name = disabledSprite; break;
		}
		if (string.IsNullOrEmpty(name))
		{
			name = mNormalSprite;
		}
		if (!string.IsNullOrEmpty(name))
		{
			mSprite.spriteName = name;
		}
	}

	protected void OnClick()
	{
		if (!isEnabled)
		{
			return;
		}
		UIButton before = current;
		current = this;
		try
		{
			EventDelegate.Execute(onClick);
		}
		finally
		{
			current = before;
		}
	}
}

// Scales the button on hover and press; there is neither here.
public class UIButtonScale : MonoBehaviour
{
}

public class UIToggle : MonoBehaviour
{
	// Toggles that are switched on (enabled): a group is looked up among them.
	static readonly List<UIToggle> _list = new List<UIToggle>();

	// The toggle whose onChange is running.
	public static UIToggle current;

	// Toggles of the same non-zero group are exclusive: switching one on switches the others off.
	public int group = 0;
	public bool startsActive = false;
	public bool optionCanBeNone = false;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	[System.NonSerialized] bool mIsActive = true;
	[System.NonSerialized] bool mStarted = false;

	// Until the toggle has started, its value is startsActive.
	public bool value
	{
		get { return mStarted ? mIsActive : startsActive; }
		set
		{
			if (!mStarted)
			{
				startsActive = value;
			}
			else if (group == 0 || value || optionCanBeNone)
			{
				Set(value);
			}
		}
	}

	protected void OnEnable()
	{
		if (!_list.Contains(this))
		{
			_list.Add(this);
		}
	}

	protected void OnDisable()
	{
		_list.Remove(this);
	}

	// The first value is startsActive; taking it runs onChange once (the game skips that first call).
	protected void Start()
	{
		if (mStarted)
		{
			return;
		}
		mIsActive = !startsActive;
		mStarted = true;
		Set(startsActive);
	}

	protected void OnClick()
	{
		if (enabled)
		{
			value = !value;
		}
	}

	public void Set(bool state)
	{
		if (!mStarted)
		{
			mIsActive = state;
			startsActive = state;
			return;
		}
		if (mIsActive == state)
		{
			return;
		}

		if (group != 0 && state)
		{
			foreach (UIToggle other in _list.ToArray())
			{
				if (other != this && other.group == group)
				{
					other.Set(false);
				}
			}
		}

		mIsActive = state;

		if (current == null)
		{
			current = this;
			try
			{
				EventDelegate.Execute(onChange);
			}
			finally
			{
				current = null;
			}
		}
	}
}

public class UIProgressBar : MonoBehaviour
{
	// The bar whose onChange is running.
	public static UIProgressBar current;

	public List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField] float mValue = 1f;

	// 0 .. 1
	public float value
	{
		get { return mValue; }
		set
		{
			float v = value < 0f ? 0f : (value > 1f ? 1f : value);
			if (mValue == v)
			{
				return;
			}
			mValue = v;
			if (current == null)
			{
				current = this;
				try
				{
					EventDelegate.Execute(onChange);
				}
				finally
				{
					current = null;
				}
			}
		}
	}
}

public class UISlider : UIProgressBar
{
}

public class UIInput : MonoBehaviour
{
	// The input whose onChange is running.
	public static UIInput current;

	// The label that shows the text (the input's own label, or the first one under it).
	public UILabel label;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	[System.NonSerialized] string mValue = "";
	[SerializeField] string mDefaultText;
	[System.NonSerialized] bool mInitDone;

	void Init()
	{
		if (mInitDone)
		{
			return;
		}
		mInitDone = true;
		if (label == null)
		{
			label = GetComponent<UILabel>();
		}
		if (label == null)
		{
			UILabel[] labels = GetComponentsInChildren<UILabel>(true);
			if (labels.Length > 0)
			{
				label = labels[0];
			}
		}
		if (label != null && mDefaultText == null)
		{
			mDefaultText = label.text;
		}
	}

	// What the label shows while the input is empty.
	public string defaultText
	{
		get
		{
			Init();
			return mDefaultText;
		}
		set
		{
			Init();
			mDefaultText = value;
			UpdateLabel();
		}
	}

	public string value
	{
		get
		{
			Init();
			return mValue;
		}
		set
		{
			Init();
			string v = value ?? "";
			if (mValue == v)
			{
				return;
			}
			mValue = v;
			UpdateLabel();

			UIInput before = current;
			current = this;
			try
			{
				EventDelegate.Execute(onChange);
			}
			finally
			{
				current = before;
			}
		}
	}

	// Shows the current value (or the default text) in the label again.
	public void LoadValue()
	{
		Init();
		UpdateLabel();
	}

	void UpdateLabel()
	{
		if (label != null)
		{
			label.text = string.IsNullOrEmpty(mValue) ? mDefaultText : mValue;
		}
	}
}

// Plays its clip when the object is clicked (or when Play is called).
public class UIPlaySound : MonoBehaviour
{
	public AudioClip audioClip;
	public float volume = 1f;

	protected void OnClick()
	{
		if (enabled)
		{
			Play();
		}
	}

	public void Play()
	{
		if (audioClip == null)
		{
			return;
		}
		AudioSource source = GetComponent<AudioSource>();
		if (source == null)
		{
			source = gameObject.AddComponent<AudioSource>();
		}
		source.volume = volume;
		source.PlayOneShot(audioClip);
	}
}

// Sets its label's text from Localization when it starts, when it is enabled again and when the language changes.
public class UILocalize : MonoBehaviour
{
	static readonly List<UILocalize> _active = new List<UILocalize>();

	public string key;

	[System.NonSerialized] bool mStarted = false;
	string mParamsKey;
	int[] mParams;

	// The label's text.
	public string value
	{
		get
		{
			UILabel label = GetComponent<UILabel>();
			return label != null ? label.text : null;
		}
		set
		{
			UILabel label = GetComponent<UILabel>();
			if (label != null)
			{
				label.text = value;
			}
		}
	}

	protected void OnEnable()
	{
		if (!_active.Contains(this))
		{
			_active.Add(this);
		}
		if (mStarted)
		{
			OnLocalize();
		}
	}

	protected void OnDisable()
	{
		_active.Remove(this);
	}

	protected void Start()
	{
		mStarted = true;
		OnLocalize();
	}

	// Looks the key up (without a key, the label's current text is the key).
	public void OnLocalize()
	{
		string k = key;
		if (string.IsNullOrEmpty(k))
		{
			k = value;
		}
		if (string.IsNullOrEmpty(k))
		{
			return;
		}
		string text = Localization.Get(k);
		if (k == mParamsKey && mParams != null)
		{
			text = FillParams(text, mParams);
		}
		value = text;
	}

	// Project addition: the text of the key with {0}, {1} ... replaced by the numbers.
	public void ValueAndParams(string key, int[] args)
	{
		this.key = key;
		mParamsKey = key;
		mParams = args;
		OnLocalize();
	}

	static string FillParams(string text, int[] args)
	{
		if (text == null)
		{
			return text;
		}
		for (int i = 0; i < args.Length; ++i)
		{
			text = text.Replace("{" + i + "}", args[i].ToString());
		}
		return text;
	}

	internal static void LocalizeAll()
	{
		foreach (UILocalize loc in _active.ToArray())
		{
			if (loc != null)
			{
				loc.OnLocalize();
			}
		}
	}
}
