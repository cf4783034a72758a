// Stands in for the Unity engine: UnityEngine.Object (names, the "destroyed compares == null" equality, Destroy, Instantiate,
// DontDestroyOnLoad, FindObjectOfType).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static int s_nextInstanceId;

		[NonSerialized] internal string _name = string.Empty;
		[NonSerialized] internal bool _destroyed;
		[NonSerialized] int _instanceId;

		public Object()
		{
			_instanceId = ++s_nextInstanceId;
		}

		public string name
		{
			get { return GetObjectName(); }
			set { SetObjectName(value); }
		}

		internal virtual string GetObjectName()
		{
			return _name;
		}

		internal virtual void SetObjectName(string value)
		{
			_name = value ?? string.Empty;
		}

		// alive = not destroyed (a component also dies with its GameObject)
		internal virtual bool IsAlive
		{
			get { return !_destroyed; }
		}

		// a copy of a plain asset (Material, TextAsset ...) for Instantiate
		internal Object CloneAsset()
		{
			Object copy = (Object)MemberwiseClone();
			copy._instanceId = ++s_nextInstanceId;
			return copy;
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		public override bool Equals(object other)
		{
			Object o = other as Object;
			if (ReferenceEquals(o, null) && other != null)
			{
				return false;
			}
			return Same(this, o);
		}

		public override int GetHashCode()
		{
			return _instanceId;
		}

		static bool Same(Object x, Object y)
		{
			bool xNull = ReferenceEquals(x, null);
			bool yNull = ReferenceEquals(y, null);
			if (xNull && yNull)
			{
				return true;
			}
			if (yNull)
			{
				return !x.IsAlive;
			}
			if (xNull)
			{
				return !y.IsAlive;
			}
			return ReferenceEquals(x, y);
		}

		public static bool operator ==(Object x, Object y)
		{
			return Same(x, y);
		}

		public static bool operator !=(Object x, Object y)
		{
			return !Same(x, y);
		}

		public static implicit operator bool(Object exists)
		{
			return !ReferenceEquals(exists, null) && exists.IsAlive;
		}

		// destroyed at the end of the frame
		public static void Destroy(Object obj)
		{
			EngineLoop.QueueDestroy(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			EngineLoop.KeepOnLoad(target);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return EngineLoop.Instantiate(original, true, position, rotation);
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)EngineLoop.Instantiate(original, false, Vector3.zero, Quaternion.identity);
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (Object o in EngineLoop.FindObjects(typeof(T)))
			{
				return (T)o;
			}
			return null;
		}
	}
}
