// Stands in for the Unity engine: prefabs and scenes, read from the plain view files of DESIGN.md ("Views").
//
// One object a line, two spaces of indent a level:
//   name : Comp, Comp        an object with these components (types by simple name, in any loaded assembly;
//                            the global namespace, then namespace Creatures, win a clash)
//   name (inactive)          an object that starts inactive
//   + path                   another view (Resources/<path>.prefab) placed here as a child, keeping its own root name
//   // ...                   a comment; blank lines are skipped
// EXTENSION of the format (for inspector fields), one indent deeper than its object:
//   @Comp.member = value     sets a field or property of the first component of that type (or a base type name)
//   @member = value          sets tag, layer (number or layer name) or name of the object itself
// value: a string (rest of line, optional quotes), a number, true/false, an enum member name (or A|B flags),
//   #path (the GameObject, Transform or Component of the member's type at that path from the view's root; #. the root),
//   %path (Resources.Load(path) of the member's type), "x, y[, z[, w]]" for Vector2/3/4, Color, Quaternion,
//   or a comma-separated list of these for arrays and List<T>. Members are set before Awake runs.
//   For a member of a type made from a script and a method name (NGUI's EventDelegate, e.g. @UIButton.onClick):
//   "#path Comp.Method", that script's method as an inspector binds it.
// A .prefab has one root; a .scene may have several.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	internal sealed class ViewNode
	{
		public string Name;
		public string Include;
		public bool Inactive;
		public readonly List<string> Components = new List<string>();
		public readonly List<ViewMember> Members = new List<ViewMember>();
		public readonly List<ViewNode> Children = new List<ViewNode>();
		public string File;
		public int Line;
	}

	internal sealed class ViewMember
	{
		public string Component;
		public string Member;
		public string Value;
		public int Line;
	}

	// what a Resources prefab template was built from (Instantiate builds it anew)
	internal sealed class ViewTemplate
	{
		public ViewNode Node;

		public ViewTemplate(ViewNode node)
		{
			Node = node;
		}
	}

	internal static class Views
	{
		sealed class Context
		{
			public GameObject Root;
			public List<GameObject> SceneRoots;
			public readonly List<KeyValuePair<GameObject, ViewMember>> Members = new List<KeyValuePair<GameObject, ViewMember>>();
		}

		const int MaxDepth = 32;
		static readonly Dictionary<string, List<ViewNode>> s_parsed = new Dictionary<string, List<ViewNode>>();
		static Dictionary<string, List<Type>> s_types;
		static int s_typesAssemblyCount;
		static bool s_loadedBaseDirectory;

		internal static void ClearCache()
		{
			s_parsed.Clear();
		}

		// ------------------------------------------------------------ parsing

		internal static List<ViewNode> Parse(string file)
		{
			List<ViewNode> roots;
			if (s_parsed.TryGetValue(file, out roots))
			{
				return roots;
			}
			roots = new List<ViewNode>();
			List<KeyValuePair<int, ViewNode>> stack = new List<KeyValuePair<int, ViewNode>>();
			string[] lines = System.IO.File.ReadAllLines(file);
			for (int i = 0; i < lines.Length; i++)
			{
				string line = lines[i].TrimEnd();
				string content = line.Trim();
				if (content.Length == 0 || content.StartsWith("//", StringComparison.Ordinal))
				{
					continue;
				}
				int spaces = 0;
				foreach (char ch in line)
				{
					if (ch == ' ')
					{
						spaces++;
					}
					else if (ch == '\t')
					{
						spaces += 2;
					}
					else
					{
						break;
					}
				}
				int level = spaces / 2;
				while (stack.Count > 0 && stack[stack.Count - 1].Key >= level)
				{
					stack.RemoveAt(stack.Count - 1);
				}
				ViewNode owner = stack.Count > 0 ? stack[stack.Count - 1].Value : null;
				if (content[0] == '@')
				{
					if (owner == null)
					{
						Debug.LogWarning(file + ":" + (i + 1) + ": member line outside any object");
						continue;
					}
					owner.Members.Add(ParseMember(content, i + 1, file));
					continue;
				}
				ViewNode node = new ViewNode();
				node.File = file;
				node.Line = i + 1;
				int inactive = content.IndexOf("(inactive)", StringComparison.Ordinal);
				if (inactive >= 0)
				{
					node.Inactive = true;
					content = (content.Substring(0, inactive) + content.Substring(inactive + "(inactive)".Length)).Trim();
				}
				if (content[0] == '+')
				{
					node.Include = content.Substring(1).Trim();
				}
				else
				{
					int colon = content.IndexOf(" : ", StringComparison.Ordinal);
					int skip = 3;
					if (colon < 0)
					{
						colon = content.IndexOf(':');
						skip = 1;
					}
					node.Name = (colon >= 0 ? content.Substring(0, colon) : content).Trim();
					if (colon >= 0)
					{
						foreach (string comp in content.Substring(colon + skip).Split(','))
						{
							if (comp.Trim().Length > 0)
							{
								node.Components.Add(comp.Trim());
							}
						}
					}
				}
				if (owner != null)
				{
					owner.Children.Add(node);
				}
				else
				{
					roots.Add(node);
				}
				stack.Add(new KeyValuePair<int, ViewNode>(level, node));
			}
			s_parsed[file] = roots;
			return roots;
		}

		static ViewMember ParseMember(string content, int line, string file)
		{
			ViewMember m = new ViewMember();
			m.Line = line;
			int eq = content.IndexOf('=');
			string left = (eq >= 0 ? content.Substring(1, eq - 1) : content.Substring(1)).Trim();
			m.Value = eq >= 0 ? content.Substring(eq + 1).Trim() : string.Empty;
			int dot = left.IndexOf('.');
			if (dot >= 0)
			{
				m.Component = left.Substring(0, dot).Trim();
				m.Member = left.Substring(dot + 1).Trim();
			}
			else
			{
				m.Member = left;
			}
			return m;
		}

		// ------------------------------------------------------------ building

		// a Resources prefab as a template (outside the scene, no messages)
		internal static GameObject LoadTemplate(string file, string nameIfBlank)
		{
			ViewNode node;
			if (file == null)
			{
				node = new ViewNode();
				node.Name = nameIfBlank;
			}
			else
			{
				List<ViewNode> roots = Parse(file);
				if (roots.Count == 0)
				{
					node = new ViewNode();
					node.Name = nameIfBlank;
				}
				else
				{
					node = roots[0];
					for (int i = 1; i < roots.Count; i++)
					{
						Debug.LogWarning(file + ": a prefab has one root; '" + (roots[i].Name ?? roots[i].Include) + "' is put under the first");
						node.Children.Add(roots[i]);
					}
					roots.RemoveRange(1, roots.Count - 1);
				}
			}
			ViewTemplate template = new ViewTemplate(node);
			GameObject go = Build(template);
			go._template = template;
			return go;
		}

		internal static GameObject Build(ViewTemplate template)
		{
			return BuildRoot(template.Node, null, 0);
		}

		// the roots of Resources/Scenes/<name>.scene, built outside the scene with their members set; null when missing
		internal static List<GameObject> LoadScene(string sceneName)
		{
			string file = Resources.FindFile("Scenes/" + sceneName, ".scene");
			if (file == null)
			{
				return null;
			}
			List<GameObject> built = new List<GameObject>();
			List<Context> contexts = new List<Context>();
			foreach (ViewNode node in Parse(file))
			{
				Context ctx = new Context();
				ctx.SceneRoots = built;
				ctx.Root = BuildNode(node, null, ctx, 0);
				built.Add(ctx.Root);
				contexts.Add(ctx);
			}
			foreach (Context ctx in contexts)
			{
				ApplyMembers(ctx);
			}
			return built;
		}

		static GameObject BuildRoot(ViewNode node, List<GameObject> sceneRoots, int depth)
		{
			Context ctx = new Context();
			ctx.SceneRoots = sceneRoots;
			ctx.Root = BuildNode(node, null, ctx, depth);
			ApplyMembers(ctx);
			return ctx.Root;
		}

		static GameObject BuildNode(ViewNode node, GameObject parent, Context ctx, int depth)
		{
			GameObject go;
			if (node.Include != null)
			{
				go = BuildInclude(node, depth + 1);
			}
			else
			{
				go = new GameObject(node.Name, false);
				foreach (string typeName in node.Components)
				{
					Type type = ResolveType(typeName);
					if (type == null)
					{
						Debug.LogWarning(node.File + ":" + node.Line + ": no component type '" + typeName + "'");
					}
					else if (type != typeof(Transform))
					{
						EngineLoop.AddComponent(go, type, false);
					}
				}
			}
			if (node.Inactive)
			{
				go._activeSelf = false;
			}
			if (parent != null)
			{
				go._transform._parent = parent._transform;
				parent._transform._children.Add(go._transform);
			}
			foreach (ViewMember m in node.Members)
			{
				ctx.Members.Add(new KeyValuePair<GameObject, ViewMember>(go, m));
			}
			foreach (ViewNode child in node.Children)
			{
				BuildNode(child, go, ctx, depth);
			}
			return go;
		}

		static GameObject BuildInclude(ViewNode node, int depth)
		{
			string path = node.Include.Replace('\\', '/').Trim('/');
			string last = path.Substring(path.LastIndexOf('/') + 1);
			if (depth > MaxDepth)
			{
				Debug.LogError(node.File + ":" + node.Line + ": views nested too deep at '+ " + path + "'");
				return new GameObject(last, false);
			}
			string file = Resources.FindFile(path, ".prefab");
			if (file == null)
			{
				Debug.LogWarning(node.File + ":" + node.Line + ": no view Resources/" + path + ".prefab; a blank object stands in");
				return new GameObject(last, false);
			}
			List<ViewNode> roots = Parse(file);
			if (roots.Count == 0)
			{
				return new GameObject(last, false);
			}
			return BuildRoot(roots[0], null, depth);
		}

		// ------------------------------------------------------------ members

		static void ApplyMembers(Context ctx)
		{
			foreach (KeyValuePair<GameObject, ViewMember> pair in ctx.Members)
			{
				try
				{
					Apply(pair.Key, pair.Value, ctx);
				}
				catch (Exception e)
				{
					Debug.LogWarning("view line " + pair.Value.Line + " (@" + pair.Value.Component + "." + pair.Value.Member + "): " + e.Message);
				}
			}
			ctx.Members.Clear();
		}

		static void Apply(GameObject go, ViewMember m, Context ctx)
		{
			if (string.IsNullOrEmpty(m.Component))
			{
				string v = Unquote(m.Value);
				switch (m.Member)
				{
					case "tag":
						go.tag = v;
						return;
					case "name":
						go.name = v;
						return;
					case "layer":
						int layer;
						go.layer = int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out layer) ? layer : LayerMask.NameToLayer(v);
						return;
					default:
						throw new ArgumentException("an object has only tag, layer and name");
				}
			}
			Component target = null;
			foreach (Component c in go._components)
			{
				if (c.GetType().Name == m.Component)
				{
					target = c;
					break;
				}
			}
			if (target == null)
			{
				foreach (Component c in go._components)
				{
					for (Type t = c.GetType().BaseType; t != null && target == null; t = t.BaseType)
					{
						if (t.Name == m.Component)
						{
							target = c;
						}
					}
				}
			}
			if (target == null)
			{
				throw new ArgumentException("no component " + m.Component + " on '" + go.name + "'");
			}
			for (Type t = target.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(m.Member, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (f != null)
				{
					f.SetValue(target, Convert(m.Value, f.FieldType, ctx));
					return;
				}
				PropertyInfo p = t.GetProperty(m.Member, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (p != null && p.CanWrite)
				{
					p.SetValue(target, Convert(m.Value, p.PropertyType, ctx));
					return;
				}
			}
			throw new ArgumentException("no member " + m.Member + " on " + target.GetType().Name);
		}

		static object Convert(string raw, Type type, Context ctx)
		{
			raw = raw.Trim();
			if (type.IsArray)
			{
				List<string> items = SplitList(raw);
				Array array = Array.CreateInstance(type.GetElementType(), items.Count);
				for (int i = 0; i < items.Count; i++)
				{
					array.SetValue(Convert(items[i], type.GetElementType(), ctx), i);
				}
				return array;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(type);
				foreach (string item in SplitList(raw))
				{
					list.Add(Convert(item, type.GetGenericArguments()[0], ctx));
				}
				return list;
			}
			if (raw == "null" && !type.IsValueType)
			{
				return null;
			}
			if (raw.StartsWith("#", StringComparison.Ordinal) && raw.LastIndexOf(' ') > 0
				&& type.GetConstructor(new Type[] { typeof(MonoBehaviour), typeof(string) }) != null)
			{
				// "#path Comp.Method": a call kept as an inspector does it (NGUI's EventDelegate: a script and a method name)
				int space = raw.LastIndexOf(' ');
				string call = raw.Substring(space + 1).Trim();
				int dot = call.LastIndexOf('.');
				GameObject owner = FindPath(raw.Substring(1, space - 1).Trim(), ctx);
				MonoBehaviour script = null;
				foreach (Component c in owner != null ? owner._components : new List<Component>())
				{
					for (Type t = c.GetType(); t != null && script == null; t = t.BaseType)
					{
						if (t.Name == call.Substring(0, Math.Max(dot, 0)))
						{
							script = c as MonoBehaviour;
						}
					}
				}
				if (script == null)
				{
					throw new ArgumentException("no script for '" + raw + "'");
				}
				return Activator.CreateInstance(type, script, call.Substring(dot + 1));
			}
			if (raw.StartsWith("#", StringComparison.Ordinal))
			{
				GameObject found = FindPath(raw.Substring(1).Trim(), ctx);
				if (found == null)
				{
					throw new ArgumentException("no object at path '" + raw + "'");
				}
				if (type == typeof(GameObject) || type == typeof(Object))
				{
					return found;
				}
				if (type == typeof(Transform))
				{
					return found.transform;
				}
				Component c = found.GetComponent(type);
				if (c == null)
				{
					throw new ArgumentException("no " + type.Name + " on '" + raw + "'");
				}
				return c;
			}
			if (raw.StartsWith("%", StringComparison.Ordinal))
			{
				return Resources.Load(raw.Substring(1).Trim(), type);
			}
			if (type == typeof(string))
			{
				return Unquote(raw);
			}
			if (type == typeof(bool))
			{
				return bool.Parse(raw);
			}
			if (type.IsEnum)
			{
				return Enum.Parse(type, raw.Replace('|', ','));
			}
			if (type.IsPrimitive || type == typeof(decimal))
			{
				return System.Convert.ChangeType(raw, type, CultureInfo.InvariantCulture);
			}
			float[] n = Numbers(raw);
			if (type == typeof(Vector2))
			{
				return new Vector2(At(n, 0), At(n, 1));
			}
			if (type == typeof(Vector3))
			{
				return new Vector3(At(n, 0), At(n, 1), At(n, 2));
			}
			if (type == typeof(Vector4))
			{
				return new Vector4(At(n, 0), At(n, 1), At(n, 2), At(n, 3));
			}
			if (type == typeof(Quaternion))
			{
				return n.Length == 3 ? Quaternion.Euler(new Vector3(n[0], n[1], n[2])) : new Quaternion(At(n, 0), At(n, 1), At(n, 2), At(n, 3));
			}
			if (type == typeof(Color))
			{
				return new Color(At(n, 0), At(n, 1), At(n, 2), n.Length > 3 ? n[3] : 1f);
			}
			throw new ArgumentException("can't set a " + type.Name + " from '" + raw + "'");
		}

		static float[] Numbers(string raw)
		{
			List<string> items = SplitList(raw);
			float[] n = new float[items.Count];
			for (int i = 0; i < n.Length; i++)
			{
				n[i] = float.Parse(items[i], NumberStyles.Float, CultureInfo.InvariantCulture);
			}
			return n;
		}

		static float At(float[] n, int i)
		{
			return i < n.Length ? n[i] : 0f;
		}

		static List<string> SplitList(string raw)
		{
			List<string> items = new List<string>();
			if (raw.Trim().Length == 0)
			{
				return items;
			}
			bool quoted = false;
			int start = 0;
			for (int i = 0; i <= raw.Length; i++)
			{
				if (i < raw.Length && raw[i] == '"')
				{
					quoted = !quoted;
				}
				if (i == raw.Length || (raw[i] == ',' && !quoted))
				{
					items.Add(raw.Substring(start, i - start).Trim());
					start = i + 1;
				}
			}
			return items;
		}

		static string Unquote(string s)
		{
			s = s.Trim();
			if (s.Length >= 2 && s[0] == '"' && s[s.Length - 1] == '"')
			{
				return s.Substring(1, s.Length - 2);
			}
			return s;
		}

		static GameObject FindPath(string path, Context ctx)
		{
			if (path == "." || path.Length == 0)
			{
				return ctx.Root;
			}
			Transform t = ctx.Root.transform.Find(path);
			if (t != null)
			{
				return t.gameObject;
			}
			string[] parts = path.Trim('/').Split(new char[] { '/' }, 2);
			List<GameObject> roots = ctx.SceneRoots ?? new List<GameObject> { ctx.Root };
			foreach (GameObject root in roots)
			{
				if (root.name == parts[0])
				{
					if (parts.Length == 1)
					{
						return root;
					}
					t = root.transform.Find(parts[1]);
					if (t != null)
					{
						return t.gameObject;
					}
				}
			}
			return null;
		}

		// ------------------------------------------------------------ component types by simple name

		internal static Type ResolveType(string name)
		{
			if (s_types == null || s_typesAssemblyCount != AppDomain.CurrentDomain.GetAssemblies().Length)
			{
				IndexTypes();
			}
			List<Type> list;
			if (!s_types.TryGetValue(name, out list) && !s_loadedBaseDirectory)
			{
				LoadBaseDirectory();
				IndexTypes();
				s_types.TryGetValue(name, out list);
			}
			if (list == null)
			{
				return null;
			}
			Type best = null;
			int bestRank = int.MaxValue;
			foreach (Type t in list)
			{
				int rank = string.IsNullOrEmpty(t.Namespace) ? 0 : t.Namespace == "Creatures" ? 1 : 2;
				if (rank < bestRank)
				{
					best = t;
					bestRank = rank;
				}
			}
			return best;
		}

		static void IndexTypes()
		{
			Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
			s_typesAssemblyCount = assemblies.Length;
			s_types = new Dictionary<string, List<Type>>();
			string self = typeof(Component).Assembly.GetName().Name;
			foreach (Assembly asm in assemblies)
			{
				if (asm.IsDynamic)
				{
					continue;
				}
				bool related = asm == typeof(Component).Assembly;
				foreach (AssemblyName reference in asm.GetReferencedAssemblies())
				{
					related |= reference.Name == self;
				}
				if (!related)
				{
					continue;
				}
				Type[] types;
				try
				{
					types = asm.GetTypes();
				}
				catch (ReflectionTypeLoadException e)
				{
					types = e.Types;
				}
				foreach (Type t in types)
				{
					if (t == null || t.IsAbstract || t.IsGenericTypeDefinition || !typeof(Component).IsAssignableFrom(t))
					{
						continue;
					}
					List<Type> list;
					if (!s_types.TryGetValue(t.Name, out list))
					{
						list = new List<Type>();
						s_types[t.Name] = list;
					}
					list.Add(t);
				}
			}
		}

		// the game's assembly may not be loaded yet when the first view is read
		static void LoadBaseDirectory()
		{
			s_loadedBaseDirectory = true;
			HashSet<string> loaded = new HashSet<string>();
			foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
			{
				loaded.Add(asm.GetName().Name);
			}
			foreach (string dll in Directory.GetFiles(AppContext.BaseDirectory, "*.dll"))
			{
				string fileName = Path.GetFileNameWithoutExtension(dll);
				if (loaded.Contains(fileName) || fileName.StartsWith("System.", StringComparison.Ordinal)
					|| fileName.StartsWith("Microsoft.", StringComparison.Ordinal) || fileName.StartsWith("xunit", StringComparison.Ordinal))
				{
					continue;
				}
				try
				{
					Assembly.Load(AssemblyName.GetAssemblyName(dll));
				}
				catch (Exception)
				{
				}
			}
		}
	}
}
