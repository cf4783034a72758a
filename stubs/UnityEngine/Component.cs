// Stands in for the Unity engine: Component, Behaviour and Transform (hierarchy, child lookup, local/world placement).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space
	{
		World = 0,
		Self = 1,
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject _gameObject;

		public Component()
		{
			// AddComponent names the owner before the constructor runs, so field initialisers may use gameObject
			_gameObject = EngineLoop.s_pendingOwner;
		}

		public GameObject gameObject
		{
			get { return _gameObject; }
		}

		public Transform transform
		{
			get { return !ReferenceEquals(_gameObject, null) ? _gameObject._transform : null; }
		}

		public string tag
		{
			get { return _gameObject.tag; }
			set { _gameObject.tag = value; }
		}

		internal override string GetObjectName()
		{
			return !ReferenceEquals(_gameObject, null) ? _gameObject._name : _name;
		}

		internal override void SetObjectName(string value)
		{
			if (!ReferenceEquals(_gameObject, null))
			{
				_gameObject.name = value;
			}
			else
			{
				base.SetObjectName(value);
			}
		}

		internal override bool IsAlive
		{
			get { return !_destroyed && (ReferenceEquals(_gameObject, null) || !_gameObject._destroyed); }
		}

		// Unity 4 shortcut properties
		public Renderer renderer
		{
			get { return _gameObject.GetComponent<Renderer>(); }
		}

		public Collider collider
		{
			get { return _gameObject.GetComponent<Collider>(); }
		}

		public ParticleSystem particleSystem
		{
			get { return _gameObject.GetComponent<ParticleSystem>(); }
		}

		public T GetComponent<T>()
		{
			return _gameObject.GetComponent<T>();
		}

		public Component GetComponent(string type)
		{
			return _gameObject.GetComponent(type);
		}

		public T[] GetComponents<T>()
		{
			return _gameObject.GetComponents<T>();
		}

		public T GetComponentInChildren<T>()
		{
			return _gameObject.GetComponentInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return _gameObject.GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return _gameObject.GetComponentsInChildren<T>(includeInactive);
		}
	}

	public class Behaviour : Component
	{
		bool _enabled = true;

		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value)
				{
					return;
				}
				_enabled = value;
				OnEnabledChanged();
			}
		}

		public bool isActiveAndEnabled
		{
			get { return _enabled && _gameObject != null && _gameObject.activeInHierarchy; }
		}

		internal virtual void OnEnabledChanged()
		{
		}
	}

	public class Transform : Component, IEnumerable
	{
		[NonSerialized] internal Transform _parent;
		[NonSerialized] internal readonly List<Transform> _children = new List<Transform>();
		[NonSerialized] Vector3 _localPosition = Vector3.zero;
		[NonSerialized] Quaternion _localRotation = Quaternion.identity;
		[NonSerialized] Vector3 _localScale = Vector3.one;

		protected Transform()
		{
		}

		public Transform parent
		{
			get { return _parent; }
			set { SetParent(value, true); }
		}

		internal Transform root
		{
			get
			{
				Transform t = this;
				while (t._parent != null)
				{
					t = t._parent;
				}
				return t;
			}
		}

		public int childCount
		{
			get { return _children.Count; }
		}

		public Transform GetChild(int index)
		{
			if (index < 0 || index >= _children.Count)
			{
				throw new UnityException("Transform child out of bounds");
			}
			return _children[index];
		}

		public IEnumerator GetEnumerator()
		{
			return new List<Transform>(_children).GetEnumerator();
		}

		// a direct child by name, or a path "a/b" of children; inactive children too
		public Transform Find(string name)
		{
			if (name == null)
			{
				return null;
			}
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				if (part.Length == 0)
				{
					continue;
				}
				Transform found = null;
				foreach (Transform c in t._children)
				{
					if (c._gameObject._name == part && !c._gameObject._destroyed)
					{
						found = c;
						break;
					}
				}
				if (found == null)
				{
					return null;
				}
				t = found;
			}
			return t;
		}

		public Transform FindChild(string name)
		{
			return Find(name);
		}

		internal bool IsChildOf(Transform parent)
		{
			Transform t = this;
			while (t != null)
			{
				if (ReferenceEquals(t, parent))
				{
					return true;
				}
				t = t._parent;
			}
			return false;
		}

		internal void SetParent(Transform parent, bool worldPositionStays)
		{
			if (ReferenceEquals(parent, _parent))
			{
				return;
			}
			if (parent != null && parent.IsChildOf(this))
			{
				Debug.LogError("Cannot make " + name + " a child of itself or of one of its children");
				return;
			}
			Vector3 pos = position;
			Quaternion rot = rotation;
			Vector3 scale = lossyScale;
			EngineLoop.Reparent(this, parent);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				Vector3 ps = _parent != null ? _parent.lossyScale : Vector3.one;
				_localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
			EngineLoop.Refresh(_gameObject);
		}

		static float Div(float a, float b)
		{
			return b == 0f ? 0f : a / b;
		}

		public Vector3 localPosition
		{
			get { return _localPosition; }
			set { _localPosition = value; }
		}

		public Quaternion localRotation
		{
			get { return _localRotation; }
			set { _localRotation = value; }
		}

		public Vector3 localScale
		{
			get { return _localScale; }
			set { _localScale = value; }
		}

		public Vector3 position
		{
			get { return _parent != null ? _parent.TransformPoint(_localPosition) : _localPosition; }
			set { _localPosition = _parent != null ? _parent.InverseTransformPoint(value) : value; }
		}

		public Quaternion rotation
		{
			get { return _parent != null ? _parent.rotation * _localRotation : _localRotation; }
			set { _localRotation = _parent != null ? Quaternion.Inverse(_parent.rotation) * value : value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		internal Vector3 lossyScale
		{
			get { return _parent != null ? Vector3.Scale(_parent.lossyScale, _localScale) : _localScale; }
		}

		internal Vector3 forward
		{
			get { return rotation * Vector3.forward; }
		}

		internal Vector3 TransformPoint(Vector3 p)
		{
			Vector3 local = _localPosition + _localRotation * Vector3.Scale(_localScale, p);
			return _parent != null ? _parent.TransformPoint(local) : local;
		}

		internal Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 q = _parent != null ? _parent.InverseTransformPoint(p) : p;
			Vector3 v = Quaternion.Inverse(_localRotation) * (q - _localPosition);
			return new Vector3(Div(v.x, _localScale.x), Div(v.y, _localScale.y), Div(v.z, _localScale.z));
		}

		// moves along the transform's own axes
		public void Translate(Vector3 translation)
		{
			position = position + rotation * translation;
		}

		public void Rotate(Vector3 eulers, Space relativeTo)
		{
			Quaternion q = Quaternion.Euler(eulers);
			if (relativeTo == Space.Self)
			{
				_localRotation = _localRotation * q;
			}
			else
			{
				rotation = q * rotation;
			}
		}

		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			_localRotation = _localRotation * Quaternion.Euler(new Vector3(xAngle, yAngle, zAngle));
		}

		public void Rotate(Vector3 axis, float angle)
		{
			_localRotation = _localRotation * Quaternion.AngleAxis(angle, axis);
		}

		internal void CopyPlacementFrom(Transform other)
		{
			_localPosition = other._localPosition;
			_localRotation = other._localRotation;
			_localScale = other._localScale;
		}
	}

	public class UnityException : Exception
	{
		internal UnityException(string message) : base(message)
		{
		}
	}
}
