// Stands in for the Unity engine: Resources.Load over files under EngineLoop.ResourcesPath, and TextAsset.
// Text (.txt/.bytes/.json/...) is a TextAsset, a .prefab view a GameObject template; art that is not there is a blank
// placeholder of the requested type.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		[NonSerialized] byte[] _bytes;
		[NonSerialized] string _text;

		public TextAsset()
		{
			_bytes = new byte[0];
		}

		internal TextAsset(string name, byte[] bytes)
		{
			_name = name;
			_bytes = bytes;
		}

		public byte[] bytes
		{
			get { return _bytes; }
		}

		public string text
		{
			get
			{
				if (_text == null)
				{
					int skip = _bytes.Length >= 3 && _bytes[0] == 0xEF && _bytes[1] == 0xBB && _bytes[2] == 0xBF ? 3 : 0;
					_text = Encoding.UTF8.GetString(_bytes, skip, _bytes.Length - skip);
				}
				return _text;
			}
		}
	}

	public static class Resources
	{
		static readonly string[] TextExtensions = { ".txt", ".bytes", ".json", ".xml", ".csv", "" };
		static readonly Dictionary<string, Object> s_cache = new Dictionary<string, Object>();

		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		public static T Load<T>(string path) where T : Object
		{
			return Load(path, typeof(T)) as T;
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			if (path == null)
			{
				return null;
			}
			Type type = systemTypeInstance ?? typeof(Object);
			path = path.Replace('\\', '/').Trim('/');
			string key = type.FullName + "|" + EngineLoop.ResourcesPath + "|" + path;
			Object cached;
			if (s_cache.TryGetValue(key, out cached) && cached)
			{
				return cached;
			}
			Object result = LoadUncached(path, type);
			if (!ReferenceEquals(result, null))
			{
				s_cache[key] = result;
			}
			return result;
		}

		static Object LoadUncached(string path, Type type)
		{
			string last = path.Substring(path.LastIndexOf('/') + 1);
			if (type == typeof(TextAsset))
			{
				return LoadText(path, last);
			}
			if (type == typeof(GameObject) || type == typeof(Object))
			{
				string prefab = FindFile(path, ".prefab");
				if (prefab != null)
				{
					return Views.LoadTemplate(prefab, last);
				}
				if (type == typeof(Object))
				{
					TextAsset text = LoadText(path, last);
					if (text != null)
					{
						return text;
					}
				}
				Debug.LogWarning("Resources.Load: no view Resources/" + path + ".prefab; a blank object stands in");
				return Views.LoadTemplate(null, last);
			}
			if (typeof(Component).IsAssignableFrom(type))
			{
				string prefab = FindFile(path, ".prefab");
				GameObject template = prefab != null ? Views.LoadTemplate(prefab, last) : null;
				Component c = template != null ? template.GetComponent(type) : null;
				if (c == null && !type.IsAbstract)
				{
					template = Views.LoadTemplate(null, last);
					c = EngineLoop.AddComponent(template, type, false);
				}
				return c;
			}
			if (typeof(Object).IsAssignableFrom(type) && !type.IsAbstract)
			{
				// art that the repository does not carry: a blank placeholder named after the asset
				Object placeholder = (Object)Activator.CreateInstance(type, true);
				placeholder._name = last;
				return placeholder;
			}
			return null;
		}

		static TextAsset LoadText(string path, string name)
		{
			foreach (string ext in TextExtensions)
			{
				string file = FindFile(path, ext);
				if (file != null)
				{
					return new TextAsset(name, File.ReadAllBytes(file));
				}
			}
			return null;
		}

		// <ResourcesPath>/<path><extension>, matched without regard to case as Unity does; null when missing
		internal static string FindFile(string path, string extension)
		{
			string root = EngineLoop.ResourcesPath;
			if (root == null)
			{
				return null;
			}
			string exact = Path.Combine(root, path + extension);
			if (File.Exists(exact))
			{
				return exact;
			}
			string current = root;
			string[] parts = (path + extension).Split('/');
			for (int i = 0; i < parts.Length; i++)
			{
				bool isLast = i == parts.Length - 1;
				string match = null;
				if (!Directory.Exists(current))
				{
					return null;
				}
				foreach (string entry in isLast ? Directory.GetFiles(current) : Directory.GetDirectories(current))
				{
					if (string.Equals(Path.GetFileName(entry), parts[i], StringComparison.OrdinalIgnoreCase))
					{
						match = entry;
						break;
					}
				}
				if (match == null)
				{
					return null;
				}
				current = match;
			}
			return current;
		}

		internal static void ClearCache()
		{
			s_cache.Clear();
			Views.ClearCache();
		}
	}
}
