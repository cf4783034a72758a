// Stands in for the Unity engine: GameObject (components, activation, tag/layer, Find, SendMessage).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SendMessageOptions
	{
		RequireReceiver = 0,
		DontRequireReceiver = 1,
	}

	public sealed class GameObject : Object
	{
		[NonSerialized] internal readonly List<Component> _components = new List<Component>();
		[NonSerialized] internal Transform _transform;
		[NonSerialized] internal bool _activeSelf = true;
		[NonSerialized] internal bool _inScene;			// part of the running scene (not a Resources template)
		[NonSerialized] internal bool _msgActive;		// active as far as the messages already sent go
		[NonSerialized] internal bool _dying;			// being destroyed right now
		[NonSerialized] internal bool _keepOnLoad;		// DontDestroyOnLoad
		[NonSerialized] internal ViewTemplate _template;	// set on the root of a Resources view template
		[NonSerialized] int _layer;
		[NonSerialized] string _tag = "Untagged";

		public GameObject(string name) : this(name, true)
		{
		}

		internal GameObject(string name, bool inScene)
		{
			_name = name ?? string.Empty;
			_transform = (Transform)EngineLoop.CreateComponent(typeof(Transform), this);
			_components.Add(_transform);
			if (inScene)
			{
				_inScene = true;
				EngineLoop.AddRoot(this);
				_msgActive = true;
			}
		}

		public Transform transform
		{
			get { return _transform; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeSelf
		{
			get { return _activeSelf; }
		}

		public bool activeInHierarchy
		{
			get
			{
				Transform t = _transform;
				while (t != null)
				{
					if (!t._gameObject._activeSelf)
					{
						return false;
					}
					t = t._parent;
				}
				return true;
			}
		}

		public void SetActive(bool value)
		{
			if (_destroyed)
			{
				return;
			}
			_activeSelf = value;
			EngineLoop.Refresh(this);
		}

		public int layer
		{
			get { return _layer; }
			set { _layer = value; }
		}

		public string tag
		{
			get { return _tag; }
			set { _tag = value ?? "Untagged"; }
		}

		public Renderer renderer
		{
			get { return GetComponent<Renderer>(); }
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			return EngineLoop.AddComponent(this, componentType, true);
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in _components)
			{
				if (type.IsInstanceOfType(c) && !c._destroyed)
				{
					return c;
				}
			}
			return null;
		}

		// by the type's simple name
		public Component GetComponent(string type)
		{
			foreach (Component c in _components)
			{
				if (!c._destroyed && c.GetType().Name == type)
				{
					return c;
				}
			}
			return null;
		}

		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			foreach (Component c in _components)
			{
				if (c is T && !c._destroyed)
				{
					list.Add((T)(object)c);
				}
			}
			return list.ToArray();
		}

		public T GetComponentInChildren<T>()
		{
			return (T)(object)GetComponentInChildren(typeof(T), false);
		}

		internal Component GetComponentInChildren(Type type, bool includeInactive)
		{
			List<Component> list = new List<Component>();
			CollectInChildren(type, includeInactive, list, true);
			return list.Count > 0 ? list[0] : null;
		}

		public T[] GetComponentsInChildren<T>()
		{
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<Component> list = new List<Component>();
			CollectInChildren(typeof(T), includeInactive, list, false);
			T[] result = new T[list.Count];
			for (int i = 0; i < list.Count; i++)
			{
				result[i] = (T)(object)list[i];
			}
			return result;
		}

		internal void CollectInChildren(Type type, bool includeInactive, List<Component> list, bool firstOnly)
		{
			if (!includeInactive && !activeInHierarchy)
			{
				return;
			}
			foreach (Component c in _components)
			{
				if (type.IsInstanceOfType(c) && !c._destroyed)
				{
					list.Add(c);
					if (firstOnly)
					{
						return;
					}
				}
			}
			foreach (Transform child in _transform._children)
			{
				child._gameObject.CollectInChildren(type, includeInactive, list, firstOnly);
				if (firstOnly && list.Count > 0)
				{
					return;
				}
			}
		}

		// by name, or by path "a/b" (a path from a root when it starts with '/'); active objects only
		public static GameObject Find(string name)
		{
			return EngineLoop.FindActive(name);
		}

		public void SendMessage(string methodName)
		{
			EngineLoop.SendMessage(this, methodName, null, false, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value)
		{
			EngineLoop.SendMessage(this, methodName, value, true, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			EngineLoop.SendMessage(this, methodName, null, false, options);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			EngineLoop.SendMessage(this, methodName, value, true, options);
		}

		internal override bool IsAlive
		{
			get { return !_destroyed; }
		}
	}
}
