// Stands in for the iTween tween library (global class iTween : MonoBehaviour), as the game calls it:
// iTween.Hash(...) argument tables, MoveTo, MoveBy, ScaleTo, RotateTo, RotateBy, ValueTo, ShakePosition, PunchScale,
// Stop, StopByName, Pause, Resume. Each tween is an iTween component added to the target; it runs over frames on
// Time.deltaTime and calls "onupdate"/"oncomplete" by name (SendMessage) on "onupdatetarget"/"oncompletetarget"
// (the tweened object by default), ValueTo handing the current value to onupdate and oncomplete getting "oncompleteparams".
// Argument keys are case-insensitive. When a tween starts (after its delay) it replaces a running tween of the same kind
// (move, scale, rotate, shake, punch) on the same object; value tweens run side by side.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear,
		easeInQuad,
		easeOutQuad,
		easeInOutQuad,
		easeOutExpo,
		easeInOutBounce,
	}

	public enum LoopType
	{
		none,
		loop,
	}

	private enum Kind
	{
		Move,
		MoveBy,
		Scale,
		Rotate,
		RotateBy,
		Value,
		Shake,
		PunchScale,
	}

	private enum ValueForm
	{
		Float,
		Vector2,
		Vector3,
		Color,
	}

	// 기본값 (time 1 초, easeOutExpo, 반복 없음, 월드 좌표)
	private const float DEFAULT_TIME = 1.0f;
	private const EaseType DEFAULT_EASE = EaseType.easeOutExpo;

	private static readonly List<iTween> _tweens = new List<iTween>();
	private static readonly System.Random _random = new System.Random();

	private Kind _kind;
	private Hashtable _args;
	private string _name;
	private float _time;
	private float _delay;
	private EaseType _easeType;
	private LoopType _loopType;
	private bool _isLocal;

	private bool _isConfigured;
	private bool _isStarted;
	private bool _isDone;
	private bool _isPaused;
	private float _elapsed;

	private Vector3 _fromVector;
	private Vector3 _toVector;
	private Vector3 _movedBy;
	private ValueForm _valueForm;
	private Color _fromColor;
	private Color _toColor;

	#region Launch

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable(StringComparer.OrdinalIgnoreCase);
		if (args.Length % 2 != 0)
		{
			Debug.LogWarning("iTween.Hash: odd number of arguments");
		}
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			table[args[i].ToString()] = args[i + 1];
		}
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, Kind.Move, args);
	}

	public static void MoveBy(GameObject target, Hashtable args)
	{
		Launch(target, Kind.MoveBy, args);
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Launch(target, Kind.Scale, args);
	}

	public static void RotateTo(GameObject target, Hashtable args)
	{
		Launch(target, Kind.Rotate, args);
	}

	// amount 는 바퀴 수 (360 도를 곱한다)
	public static void RotateBy(GameObject target, Vector3 amount, float time)
	{
		Launch(target, Kind.RotateBy, Hash("amount", amount, "time", time));
	}

	public static void ValueTo(GameObject target, Hashtable args)
	{
		Launch(target, Kind.Value, args);
	}

	public static void ShakePosition(GameObject target, Hashtable args)
	{
		Launch(target, Kind.Shake, args);
	}

	public static void PunchScale(GameObject target, Vector3 amount, float time)
	{
		Launch(target, Kind.PunchScale, Hash("amount", amount, "time", time));
	}

	private static void Launch(GameObject target, Kind kind, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.Configure(kind, args);
		_tweens.Add(tween);
	}

	private void Configure(Kind kind, Hashtable args)
	{
		_kind = kind;
		_args = new Hashtable(StringComparer.OrdinalIgnoreCase);
		foreach (DictionaryEntry entry in args)
		{
			_args[entry.Key.ToString()] = entry.Value;
		}
		_name = _args.Contains("name") ? (string)_args["name"] : null;
		_time = _args.Contains("time") ? ToFloat(_args["time"]) : DEFAULT_TIME;
		_delay = _args.Contains("delay") ? ToFloat(_args["delay"]) : 0.0f;
		_easeType = _args.Contains("easetype") ? ToEaseType(_args["easetype"]) : DEFAULT_EASE;
		_loopType = _args.Contains("looptype") ? ToLoopType(_args["looptype"]) : LoopType.none;
		_isLocal = _args.Contains("islocal") && Convert.ToBoolean(_args["islocal"], CultureInfo.InvariantCulture);
		_isConfigured = true;
	}

	#endregion

	#region Stop / Pause / Resume

	public static void Stop(GameObject target)
	{
		foreach (iTween tween in TweensOn(target))
		{
			tween.Kill();
		}
	}

	public static void StopByName(GameObject target, string name)
	{
		foreach (iTween tween in TweensOn(target))
		{
			if (tween._name == name)
			{
				tween.Kill();
			}
		}
	}

	public static void Pause(GameObject target)
	{
		Pause(target, false);
	}

	public static void Pause(GameObject target, bool includechildren)
	{
		foreach (iTween tween in TweensOn(target))
		{
			tween._isPaused = true;
		}
		if (includechildren)
		{
			for (int i = 0; i < target.transform.childCount; i++)
			{
				Pause(target.transform.GetChild(i).gameObject, true);
			}
		}
	}

	public static void Resume(GameObject target)
	{
		foreach (iTween tween in TweensOn(target))
		{
			tween._isPaused = false;
		}
	}

	private static List<iTween> TweensOn(GameObject target)
	{
		_tweens.RemoveAll(t => t == null);
		return _tweens.FindAll(t => !t._isDone && t.gameObject == target);
	}

	private void Kill()
	{
		_isDone = true;
		_tweens.Remove(this);
		Destroy(this);
	}

	private void OnDestroy()
	{
		_isDone = true;
		_tweens.Remove(this);
	}

	#endregion

	#region Run

	private void Update()
	{
		if (!_isConfigured || _isDone || _isPaused)
		{
			return;
		}

		_elapsed += Time.deltaTime;
		if (_elapsed < _delay)
		{
			return;
		}
		if (!_isStarted)
		{
			Begin();
		}

		float percent = (_time <= 0.0f) ? 1.0f : Math.Min(1.0f, (_elapsed - _delay) / _time);
		Apply(percent);

		if (percent < 1.0f)
		{
			return;
		}
		if (_loopType == LoopType.loop)
		{
			// 처음 값으로 돌아가 다시 (MoveBy 는 움직인 만큼 되돌린다)
			_elapsed = _delay;
			if (_kind == Kind.MoveBy)
			{
				transform.Translate(Vector3.zero - _movedBy);
				_movedBy = Vector3.zero;
			}
			return;
		}
		Complete();
	}

	// 지연이 끝나 시작할 때의 값을 출발점으로 잡는다
	private void Begin()
	{
		_isStarted = true;
		foreach (iTween other in TweensOn(gameObject))
		{
			if (other != this && other._isStarted && other._kind == _kind && _kind != Kind.Value)
			{
				if (_kind == Kind.Shake && other._isLocal == _isLocal)
				{
					// 흔들던 자리를 이어받아 흔들림이 쌓이지 않게 한다
					SetPosition(other._fromVector);
				}
				other.Kill();
			}
		}

		switch (_kind)
		{
		case Kind.Move:
			_fromVector = GetPosition();
			_toVector = _args.Contains("position") ? (Vector3)_args["position"] : ReplaceAxes(_fromVector);
			break;
		case Kind.MoveBy:
			_fromVector = Vector3.zero;
			_toVector = _args.Contains("amount") ? (Vector3)_args["amount"] : ReplaceAxes(Vector3.zero);
			_movedBy = Vector3.zero;
			break;
		case Kind.Scale:
			_fromVector = transform.localScale;
			_toVector = _args.Contains("scale") ? (Vector3)_args["scale"] : ReplaceAxes(_fromVector);
			break;
		case Kind.Rotate:
			_fromVector = transform.rotation.eulerAngles;
			_toVector = _args.Contains("rotation") ? (Vector3)_args["rotation"] : ReplaceAxes(_fromVector);
			_toVector = new Vector3(NearAngle(_fromVector.x, _toVector.x), NearAngle(_fromVector.y, _toVector.y), NearAngle(_fromVector.z, _toVector.z));
			break;
		case Kind.RotateBy:
			_fromVector = transform.rotation.eulerAngles;
			_toVector = _fromVector + (Vector3)_args["amount"] * 360.0f;
			break;
		case Kind.Shake:
			_fromVector = GetPosition();
			_toVector = _args.Contains("amount") ? (Vector3)_args["amount"] : ReplaceAxes(Vector3.zero);
			break;
		case Kind.PunchScale:
			_fromVector = transform.localScale;
			_toVector = (Vector3)_args["amount"];
			break;
		case Kind.Value:
			BeginValue(_args["from"], _args["to"]);
			break;
		}
	}

	private void BeginValue(object from, object to)
	{
		if (from is Vector3)
		{
			_valueForm = ValueForm.Vector3;
			_fromVector = (Vector3)from;
			_toVector = (Vector3)to;
		}
		else if (from is Vector2)
		{
			_valueForm = ValueForm.Vector2;
			Vector2 a = (Vector2)from;
			Vector2 b = (Vector2)to;
			_fromVector = new Vector3(a.x, a.y, 0.0f);
			_toVector = new Vector3(b.x, b.y, 0.0f);
		}
		else if (from is Color)
		{
			_valueForm = ValueForm.Color;
			_fromColor = (Color)from;
			_toColor = (Color)to;
		}
		else
		{
			_valueForm = ValueForm.Float;
			_fromVector = new Vector3(ToFloat(from), 0.0f, 0.0f);
			_toVector = new Vector3(ToFloat(to), 0.0f, 0.0f);
		}
	}

	private void Apply(float percent)
	{
		float eased = Ease(_easeType, percent);
		switch (_kind)
		{
		case Kind.Move:
			SetPosition(Lerp(_fromVector, _toVector, eased));
			break;
		case Kind.MoveBy:
			{
				Vector3 moved = Lerp(_fromVector, _toVector, eased);
				transform.Translate(moved - _movedBy);
				_movedBy = moved;
			}
			break;
		case Kind.Scale:
			transform.localScale = Lerp(_fromVector, _toVector, eased);
			break;
		case Kind.Rotate:
		case Kind.RotateBy:
			transform.eulerAngles = Lerp(_fromVector, _toVector, eased);
			break;
		case Kind.Shake:
			if (percent >= 1.0f)
			{
				SetPosition(_fromVector);
			}
			else
			{
				// 진폭이 시간에 따라 줄어드는 무작위 흔들림
				float fade = 1.0f - percent;
				SetPosition(_fromVector + new Vector3(Spread(_toVector.x), Spread(_toVector.y), Spread(_toVector.z)) * fade);
			}
			break;
		case Kind.PunchScale:
			{
				// 바깥으로 튀었다가 잦아들며 원래 크기로 돌아온다
				float punch = (float)(Math.Sin(percent * Math.PI * 4.0) * (1.0 - percent));
				transform.localScale = _fromVector + _toVector * punch;
			}
			break;
		case Kind.Value:
			SendUpdate(CurrentValue(eased));
			return;
		}
		SendUpdate(null);
	}

	private object CurrentValue(float eased)
	{
		switch (_valueForm)
		{
		case ValueForm.Vector3:
			return Lerp(_fromVector, _toVector, eased);
		case ValueForm.Vector2:
			{
				Vector3 v = Lerp(_fromVector, _toVector, eased);
				return new Vector2(v.x, v.y);
			}
		case ValueForm.Color:
			return new Color(Mix(_fromColor.r, _toColor.r, eased), Mix(_fromColor.g, _toColor.g, eased),
				Mix(_fromColor.b, _toColor.b, eased), Mix(_fromColor.a, _toColor.a, eased));
		default:
			return Mix(_fromVector.x, _toVector.x, eased);
		}
	}

	private void SendUpdate(object value)
	{
		if (!_args.Contains("onupdate"))
		{
			return;
		}
		GameObject target = _args.Contains("onupdatetarget") ? (GameObject)_args["onupdatetarget"] : gameObject;
		if (target != null)
		{
			target.SendMessage((string)_args["onupdate"], value, SendMessageOptions.DontRequireReceiver);
		}
	}

	// 끝: 먼저 자신을 치우고 oncomplete 를 부른다 (oncomplete 에서 같은 종류의 새 트윈을 걸 수 있게)
	private void Complete()
	{
		Kill();
		if (!_args.Contains("oncomplete"))
		{
			return;
		}
		GameObject target = _args.Contains("oncompletetarget") ? (GameObject)_args["oncompletetarget"] : gameObject;
		if (target != null)
		{
			target.SendMessage((string)_args["oncomplete"], _args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
		}
	}

	#endregion

	#region Helpers

	private Vector3 GetPosition()
	{
		return _isLocal ? transform.localPosition : transform.position;
	}

	private void SetPosition(Vector3 position)
	{
		if (_isLocal)
		{
			transform.localPosition = position;
		}
		else
		{
			transform.position = position;
		}
	}

	// "x" "y" "z" 로 준 축만 바꾼다
	private Vector3 ReplaceAxes(Vector3 source)
	{
		Vector3 result = source;
		if (_args.Contains("x"))
		{
			result.x = ToFloat(_args["x"]);
		}
		if (_args.Contains("y"))
		{
			result.y = ToFloat(_args["y"]);
		}
		if (_args.Contains("z"))
		{
			result.z = ToFloat(_args["z"]);
		}
		return result;
	}

	private static float Spread(float amount)
	{
		return (float)((_random.NextDouble() * 2.0 - 1.0) * amount);
	}

	// 짧은 쪽으로 돌도록 목표 각을 출발 각 ±180 안으로 옮긴다
	private static float NearAngle(float from, float to)
	{
		float diff = (to - from) % 360.0f;
		if (diff > 180.0f)
		{
			diff -= 360.0f;
		}
		else if (diff < -180.0f)
		{
			diff += 360.0f;
		}
		return from + diff;
	}

	private static float Mix(float from, float to, float t)
	{
		return from + (to - from) * t;
	}

	private static Vector3 Lerp(Vector3 from, Vector3 to, float t)
	{
		return new Vector3(Mix(from.x, to.x, t), Mix(from.y, to.y, t), Mix(from.z, to.z, t));
	}

	private static float ToFloat(object value)
	{
		return Convert.ToSingle(value, CultureInfo.InvariantCulture);
	}

	private static EaseType ToEaseType(object value)
	{
		if (value is EaseType)
		{
			return (EaseType)value;
		}
		EaseType easeType;
		if (Enum.TryParse(value.ToString(), true, out easeType))
		{
			return easeType;
		}
		Debug.LogWarning("iTween: unknown easetype " + value);
		return DEFAULT_EASE;
	}

	private static LoopType ToLoopType(object value)
	{
		if (value is LoopType)
		{
			return (LoopType)value;
		}
		LoopType loopType;
		if (Enum.TryParse(value.ToString(), true, out loopType))
		{
			return loopType;
		}
		Debug.LogWarning("iTween: unknown looptype " + value);
		return LoopType.none;
	}

	private static float Ease(EaseType easeType, float t)
	{
		switch (easeType)
		{
		case EaseType.easeInQuad:
			return t * t;
		case EaseType.easeOutQuad:
			return t * (2.0f - t);
		case EaseType.easeInOutQuad:
			return (t < 0.5f) ? 2.0f * t * t : 1.0f - 2.0f * (1.0f - t) * (1.0f - t);
		case EaseType.easeOutExpo:
			return (t >= 1.0f) ? 1.0f : 1.0f - (float)Math.Pow(2.0, -10.0 * t);
		case EaseType.easeInOutBounce:
			return (t < 0.5f) ? (1.0f - BounceOut(1.0f - 2.0f * t)) * 0.5f : BounceOut(2.0f * t - 1.0f) * 0.5f + 0.5f;
		default:
			return t;
		}
	}

	private static float BounceOut(float t)
	{
		const float k = 7.5625f;
		if (t < 1.0f / 2.75f)
		{
			return k * t * t;
		}
		if (t < 2.0f / 2.75f)
		{
			t -= 1.5f / 2.75f;
			return k * t * t + 0.75f;
		}
		if (t < 2.5f / 2.75f)
		{
			t -= 2.25f / 2.75f;
			return k * t * t + 0.9375f;
		}
		t -= 2.625f / 2.75f;
		return k * t * t + 0.984375f;
	}

	#endregion
}
