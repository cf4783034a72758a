// Stands in for the Unity engine: Object.Instantiate. A Resources view template is built anew from its view; a live
// object is copied with its whole hierarchy, each component field by field, references to objects and components
// inside the copied hierarchy pointing at their copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public static partial class EngineLoop
	{
		internal static Object Instantiate(Object original, bool placed, Vector3 position, Quaternion rotation)
		{
			if (ReferenceEquals(original, null) || !original.IsAlive)
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			GameObject source = original as GameObject;
			if (ReferenceEquals(source, null) && original is Component)
			{
				source = ((Component)original)._gameObject;
			}
			if (ReferenceEquals(source, null))
			{
				Object copy = original.CloneAsset();
				copy._name = original._name + "(Clone)";
				return copy;
			}
			GameObject clone;
			if (source._template != null)
			{
				clone = Views.Build(source._template);
			}
			else
			{
				Dictionary<Object, Object> map = new Dictionary<Object, Object>();
				clone = CloneHierarchy(source, map);
				Dictionary<object, object> visited = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
				foreach (KeyValuePair<Object, Object> pair in map)
				{
					if (pair.Key is Component && !(pair.Key is Transform))
					{
						CopyFields(pair.Key, pair.Value, typeof(Object), map, visited);
					}
				}
			}
			clone._name = source._name + "(Clone)";
			Place(clone);
			if (placed)
			{
				clone._transform.position = position;
				clone._transform.rotation = rotation;
			}
			Refresh(clone);
			if (original is GameObject)
			{
				return clone;
			}
			// the component in the same place of the copy
			Type type = original.GetType();
			int index = 0;
			foreach (Component c in source._components)
			{
				if (ReferenceEquals(c, original))
				{
					break;
				}
				if (c.GetType() == type)
				{
					index++;
				}
			}
			foreach (Component c in clone._components)
			{
				if (c.GetType() == type && index-- == 0)
				{
					return c;
				}
			}
			return null;
		}

		static GameObject CloneHierarchy(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source._name, false);
			copy._activeSelf = source._activeSelf;
			copy.layer = source.layer;
			copy.tag = source.tag;
			copy._transform.CopyPlacementFrom(source._transform);
			map[source] = copy;
			map[source._transform] = copy._transform;
			foreach (Component c in source._components)
			{
				if (c is Transform || c._destroyed)
				{
					continue;
				}
				Component nc = CreateComponent(c.GetType(), copy);
				if (nc != null)
				{
					copy._components.Add(nc);
					map[c] = nc;
				}
			}
			foreach (Transform child in source._transform._children)
			{
				if (child._gameObject._destroyed)
				{
					continue;
				}
				GameObject childCopy = CloneHierarchy(child._gameObject, map);
				childCopy._transform._parent = copy._transform;
				copy._transform._children.Add(childCopy._transform);
			}
			return copy;
		}

		static void CopyFields(object source, object target, Type stopAt, Dictionary<Object, Object> map, Dictionary<object, object> visited)
		{
			for (Type t = source.GetType(); t != null && t != stopAt; t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(DeclaredInstance))
				{
					if (f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false) || typeof(Delegate).IsAssignableFrom(f.FieldType))
					{
						continue;
					}
					f.SetValue(target, CopyValue(f.GetValue(source), map, visited));
				}
			}
		}

		static object CopyValue(object value, Dictionary<Object, Object> map, Dictionary<object, object> visited)
		{
			if (value == null)
			{
				return null;
			}
			Object uo = value as Object;
			if (!ReferenceEquals(uo, null))
			{
				Object mapped;
				return map.TryGetValue(uo, out mapped) ? mapped : uo;
			}
			Type t = value.GetType();
			if (t.IsValueType || value is string || value is Delegate || value is Type)
			{
				return value;
			}
			object done;
			if (visited.TryGetValue(value, out done))
			{
				return done;
			}
			Array array = value as Array;
			if (array != null)
			{
				if (array.Rank != 1)
				{
					return array.Clone();
				}
				Array na = Array.CreateInstance(t.GetElementType(), array.Length);
				visited[value] = na;
				for (int i = 0; i < array.Length; i++)
				{
					na.SetValue(CopyValue(array.GetValue(i), map, visited), i);
				}
				return na;
			}
			bool constructible = t.GetConstructor(Type.EmptyTypes) != null;
			IList list = value as IList;
			if (list != null && constructible)
			{
				IList nl = (IList)Activator.CreateInstance(t);
				visited[value] = nl;
				foreach (object item in list)
				{
					nl.Add(CopyValue(item, map, visited));
				}
				return nl;
			}
			IDictionary dict = value as IDictionary;
			if (dict != null && constructible)
			{
				IDictionary nd = (IDictionary)Activator.CreateInstance(t);
				visited[value] = nd;
				foreach (DictionaryEntry entry in dict)
				{
					nd[CopyValue(entry.Key, map, visited)] = CopyValue(entry.Value, map, visited);
				}
				return nd;
			}
			if (t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly)
			{
				object copy = RuntimeHelpers.GetUninitializedObject(t);
				visited[value] = copy;
				CopyFields(value, copy, typeof(object), map, visited);
				return copy;
			}
			return value;
		}
	}
}
