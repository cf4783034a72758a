// Stand-in for the NGUI library (Tasharen Entertainment): EventDelegate, the callback list entry
// that NGUI widgets run (UIButton.onClick, UIToggle.onChange, UITweener.onFinished ...).
// Own code written from the game's calls; only the members the game uses.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[Serializable]
public class EventDelegate
{
	public delegate void Callback();

	// One argument of a method named by string; the game fills `value` before adding the delegate.
	[Serializable]
	public class Parameter
	{
		public object value;
		internal Type expectedType = typeof(object);

		internal Parameter(Type expectedType)
		{
			this.expectedType = expectedType;
		}
	}

	const BindingFlags MethodFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

	MonoBehaviour _target;
	string _methodName;
	Parameter[] _parameters;
	Callback _callback;
	MethodInfo _method;

	public bool oneShot = false;

	public EventDelegate(Callback call)
	{
		Set(call);
	}

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		Set(target, methodName);
	}

	public MonoBehaviour target
	{
		get { return _target; }
	}

	public string methodName
	{
		get { return _methodName; }
	}

	// Arguments of the named method, one per parameter it declares.
	public Parameter[] parameters
	{
		get
		{
			if (_parameters == null)
			{
				ResolveMethod();
			}
			return _parameters;
		}
	}

	public bool isValid
	{
		get
		{
			if (_callback != null)
			{
				return true;
			}
			return _target != null && !string.IsNullOrEmpty(_methodName);
		}
	}

	void Set(Callback call)
	{
		_callback = call;
		_method = null;
		_parameters = new Parameter[0];
		if (call != null)
		{
			_target = call.Target as MonoBehaviour;
			_methodName = call.Method.Name;
		}
		else
		{
			_target = null;
			_methodName = null;
		}
	}

	void Set(MonoBehaviour target, string methodName)
	{
		_callback = null;
		_target = target;
		_methodName = methodName;
		_method = null;
		_parameters = null;
		ResolveMethod();
	}

	void ResolveMethod()
	{
		if (_callback != null)
		{
			if (_parameters == null)
			{
				_parameters = new Parameter[0];
			}
			return;
		}

		_method = null;
		if (!ReferenceEquals(_target, null) && !string.IsNullOrEmpty(_methodName))
		{
			for (Type type = _target.GetType(); type != null && _method == null; type = type.BaseType)
			{
				foreach (MethodInfo candidate in type.GetMethods(MethodFlags | BindingFlags.DeclaredOnly))
				{
					if (candidate.Name == _methodName)
					{
						_method = candidate;
						break;
					}
				}
			}
		}

		if (_method == null)
		{
			_parameters = new Parameter[0];
			return;
		}

		ParameterInfo[] infos = _method.GetParameters();
		_parameters = new Parameter[infos.Length];
		for (int i = 0; i < infos.Length; ++i)
		{
			_parameters[i] = new Parameter(infos[i].ParameterType);
		}

		// A parameterless method of a behaviour can be called straight away.
		if (infos.Length == 0 && _method.ReturnType == typeof(void))
		{
			_callback = (Callback)Delegate.CreateDelegate(typeof(Callback), _target, _method, false);
		}
	}

	// Runs the delegate; false when there is nothing to call.
	public bool Execute()
	{
		if (_callback != null)
		{
			_callback();
			return true;
		}

		if (_method == null)
		{
			ResolveMethod();
			if (_callback != null)
			{
				_callback();
				return true;
			}
		}

		if (_method == null)
		{
			if (!ReferenceEquals(_target, null))
			{
				Debug.LogError("Could not find method '" + _methodName + "' on " + _target.GetType().Name);
			}
			return false;
		}
		if (_target == null)
		{
			return false;
		}

		object[] args = new object[_parameters.Length];
		for (int i = 0; i < _parameters.Length; ++i)
		{
			args[i] = ConvertArgument(_parameters[i].value, _parameters[i].expectedType);
		}

		try
		{
			_method.Invoke(_target, args);
		}
		catch (TargetInvocationException ex)
		{
			System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
		}
		return true;
	}

	static object ConvertArgument(object value, Type type)
	{
		if (value == null || type == null || type.IsInstanceOfType(value))
		{
			return value;
		}
		if (type.IsEnum)
		{
			return Enum.ToObject(type, value);
		}
		if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(type))
		{
			return Convert.ChangeType(value, type);
		}
		return value;
	}

	bool SameCall(Callback call)
	{
		if (call == null)
		{
			return false;
		}
		if (_callback != null && _callback.Equals(call))
		{
			return true;
		}
		return call.Target is MonoBehaviour && ReferenceEquals(_target, call.Target) && _methodName == call.Method.Name;
	}

	bool SameCall(EventDelegate other)
	{
		if (other == null)
		{
			return false;
		}
		if (other._callback != null && SameCall(other._callback))
		{
			return true;
		}
		return !ReferenceEquals(_target, null) && ReferenceEquals(_target, other._target) && _methodName == other._methodName;
	}

	// Runs every delegate of the list in order; one-shot entries are removed after their call.
	// The list may change while it runs (a handler may clear or extend it).
	public static void Execute(List<EventDelegate> list)
	{
		if (list == null)
		{
			return;
		}

		for (int i = 0; i < list.Count; )
		{
			EventDelegate del = list[i];
			if (del != null)
			{
				del.Execute();

				if (i >= list.Count)
				{
					break;
				}
				if (list[i] != del)
				{
					continue;
				}
				if (del.oneShot)
				{
					list.RemoveAt(i);
					continue;
				}
			}
			++i;
		}
	}

	// Adds a callback unless the list already holds the same one.
	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		return Add(list, callback, false);
	}

	static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
	{
		if (list == null)
		{
			Debug.LogWarning("Attempting to add a callback to a list that's null");
			return null;
		}

		foreach (EventDelegate existing in list)
		{
			if (existing != null && existing.SameCall(callback))
			{
				return existing;
			}
		}

		EventDelegate del = new EventDelegate(callback);
		del.oneShot = oneShot;
		list.Add(del);
		return del;
	}

	// Adds a copy of the delegate (with its parameter values as they are now) unless the list
	// already holds a delegate to the same method.
	public static void Add(List<EventDelegate> list, EventDelegate ev)
	{
		Add(list, ev, ev != null && ev.oneShot);
	}

	static void Add(List<EventDelegate> list, EventDelegate ev, bool oneShot)
	{
		if (ev == null)
		{
			return;
		}
		if (list == null)
		{
			Debug.LogWarning("Attempting to add a callback to a list that's null");
			return;
		}

		if (ev._callback != null)
		{
			Add(list, ev._callback, oneShot);
			return;
		}
		if (!ev.isValid)
		{
			return;
		}

		foreach (EventDelegate existing in list)
		{
			if (existing != null && existing.SameCall(ev))
			{
				return;
			}
		}

		EventDelegate copy = new EventDelegate(ev._target, ev._methodName);
		copy.oneShot = oneShot;
		Parameter[] from = ev.parameters;
		Parameter[] to = copy.parameters;
		for (int i = 0; i < from.Length && i < to.Length; ++i)
		{
			to[i].value = from[i].value;
		}
		list.Add(copy);
	}

	// Replaces the list's content with this one callback.
	public static EventDelegate Set(List<EventDelegate> list, Callback callback)
	{
		if (list == null)
		{
			return null;
		}
		EventDelegate del = new EventDelegate(callback);
		list.Clear();
		list.Add(del);
		return del;
	}

	public static void Set(List<EventDelegate> list, EventDelegate del)
	{
		if (list == null)
		{
			return;
		}
		list.Clear();
		list.Add(del);
	}

	public static bool Remove(List<EventDelegate> list, Callback callback)
	{
		if (list == null)
		{
			return false;
		}
		for (int i = 0; i < list.Count; ++i)
		{
			EventDelegate del = list[i];
			if (del != null && del.SameCall(callback))
			{
				list.RemoveAt(i);
				return true;
			}
		}
		return false;
	}

	public static bool Remove(List<EventDelegate> list, EventDelegate ev)
	{
		if (list == null)
		{
			return false;
		}
		for (int i = 0; i < list.Count; ++i)
		{
			EventDelegate del = list[i];
			if (del != null && del.SameCall(ev))
			{
				list.RemoveAt(i);
				return true;
			}
		}
		return false;
	}
}
