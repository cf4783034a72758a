// Stands in for the Unity engine: the player loop. Holds the scene (root objects and live behaviours), sends the
// MonoBehaviour messages found by name, runs coroutines and Invoke timers, destroys at the end of the frame and loads
// scenes. The host and the tests drive it through the public members below. All state is static; single-threaded.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static partial class EngineLoop
	{
		[ThreadStatic] internal static GameObject s_pendingOwner;

		static readonly List<GameObject> s_roots = new List<GameObject>();
		static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
		static readonly List<Object> s_destroys = new List<Object>();
		static string s_resourcesPath;
		static string s_pendingScene;
		static double s_fixedAccumulator;

		// ---------------------------------------------------------------- host-facing

		// folder that Resources.Load reads (default: the nearest "src/Assets/Resources" above the program, the current
		// folder or the folder this stand-in was built from)
		public static string ResourcesPath
		{
			get
			{
				if (s_resourcesPath == null)
				{
					s_resourcesPath = FindResourcesFolder(AppContext.BaseDirectory) ?? FindResourcesFolder(Directory.GetCurrentDirectory())
						?? FindResourcesFolder(SourceDirectory());
				}
				return s_resourcesPath;
			}
			set { s_resourcesPath = value; }
		}

		// build-settings order: index -> scene name (Resources/Scenes/<name>.scene)
		public static string[] BuildScenes { get; set; } = new string[] { "Logo" };

		// length of one frame in unscaled seconds
		public static float FrameTime { get; set; } = 1f / 30f;

		// Application.Quit was called
		public static bool QuitRequested { get; internal set; }

		// roots of the scene, active or not, with the DontDestroyOnLoad ones
		public static IEnumerable<GameObject> RootObjects
		{
			get
			{
				List<GameObject> list = new List<GameObject>();
				foreach (GameObject go in s_roots)
				{
					if (!go._destroyed)
					{
						list.Add(go);
					}
				}
				return list;
			}
		}

		// Application.LoadLevel(0) (or of the named scene), applied now
		public static void LoadFirstScene(string name = null)
		{
			if (string.IsNullOrEmpty(name))
			{
				Application.LoadLevel(0);
			}
			else
			{
				Application.LoadLevel(name);
			}
			ApplyPendingLoad();
		}

		// one frame: Start of new behaviours, FixedUpdate steps, Update, coroutines, Invoke timers, LateUpdate,
		// end-of-frame coroutines, deferred destroys, then a pending scene load
		public static void Frame()
		{
			Time.BeginFrame(FrameTime);
			Input.BeginFrame();
			RunStarts();
			RunFixedUpdates();
			RunMessage(Message.Update);
			RunCoroutines(false);
			RunInvokes();
			RunMessage(Message.LateUpdate);
			RunCoroutines(true);
			ProcessDestroys();
			ApplyPendingLoad();
		}

		// the application gains or loses focus: OnApplicationFocus(bool) on every live behaviour
		public static void SetFocus(bool focus)
		{
			Broadcast(Message.OnApplicationFocus, new object[] { focus });
		}

		// back to a clean start: every object destroyed, timers, coroutines and pending loads dropped, time reset,
		// PlayerPrefs read again from the current persistentDataPath
		public static void Reset()
		{
			foreach (GameObject go in s_roots.ToArray())
			{
				DestroyGameObject(go);
			}
			s_roots.Clear();
			s_behaviours.Clear();
			s_coroutines.Clear();
			s_invokes.Clear();
			s_destroys.Clear();
			s_pendingScene = null;
			s_fixedAccumulator = 0;
			QuitRequested = false;
			Time.ResetTime();
			Input.ResetInput();
			Resources.ClearCache();
			PlayerPrefs.Reload();
		}

		static string SourceDirectory()
		{
			foreach (AssemblyMetadataAttribute a in typeof(EngineLoop).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>())
			{
				if (a.Key == "SourceDirectory")
				{
					return a.Value;
				}
			}
			return null;
		}

		static string FindResourcesFolder(string start)
		{
			if (start == null)
			{
				return null;
			}
			try
			{
				DirectoryInfo dir = new DirectoryInfo(start);
				while (dir != null)
				{
					string candidate = Path.Combine(dir.FullName, "src", "Assets", "Resources");
					if (Directory.Exists(candidate))
					{
						return candidate;
					}
					dir = dir.Parent;
				}
			}
			catch (IOException)
			{
			}
			return null;
		}

		// ---------------------------------------------------------------- the scene

		internal static void AddRoot(GameObject go)
		{
			s_roots.Add(go);
		}

		internal static Component CreateComponent(Type type, GameObject owner)
		{
			GameObject previous = s_pendingOwner;
			s_pendingOwner = owner;
			try
			{
				Component c = (Component)Activator.CreateInstance(type, true);
				c._gameObject = owner;
				return c;
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
				return null;
			}
			catch (MissingMethodException e)
			{
				Debug.LogException(e);
				return null;
			}
			finally
			{
				s_pendingOwner = previous;
			}
		}

		internal static Component AddComponent(GameObject go, Type type, bool runMessages)
		{
			if (ReferenceEquals(go, null) || go._destroyed)
			{
				throw new MissingReferenceException("AddComponent on a destroyed GameObject");
			}
			if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type.ContainsGenericParameters)
			{
				Debug.LogError("AddComponent asking for invalid type " + type);
				return null;
			}
			if (type == typeof(Transform))
			{
				return go._transform;
			}
			Component c = CreateComponent(type, go);
			if (c == null)
			{
				return null;
			}
			go._components.Add(c);
			if (c is ParticleSystem && go.GetComponent(typeof(Renderer)) == null)
			{
				AddComponent(go, typeof(ParticleSystemRenderer), runMessages);
			}
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && go._inScene)
			{
				Register(mb);
				// an object active in the hierarchy whose own turn to wake has not come yet (a scene still waking up)
				// wakes the new component at once, as Unity does; OnEnable waits for the object's turn
				if (runMessages && (go._msgActive || LiveActive(go)))
				{
					Activate(mb);
				}
			}
			return c;
		}

		static void Register(MonoBehaviour mb)
		{
			if (!mb._registered)
			{
				mb._registered = true;
				s_behaviours.Add(mb);
			}
		}

		// an object (with its subtree) joins or leaves the running scene
		internal static void SetInScene(GameObject go, bool inScene)
		{
			go._inScene = inScene;
			if (inScene)
			{
				foreach (Component c in go._components)
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && !mb._destroyed)
					{
						Register(mb);
					}
				}
			}
			foreach (Transform child in go._transform._children)
			{
				SetInScene(child._gameObject, inScene);
			}
		}

		// puts a hierarchy built outside the scene (view, clone) into it as a root; no messages yet
		internal static void Place(GameObject root)
		{
			SetInScene(root, true);
			s_roots.Add(root);
		}

		// links t under parent (or as a root); the caller then calls Refresh
		internal static void Reparent(Transform t, Transform parent)
		{
			GameObject go = t._gameObject;
			if (t._parent != null)
			{
				t._parent._children.Remove(t);
			}
			else
			{
				s_roots.Remove(go);
			}
			t._parent = parent;
			bool inScene = go._inScene;
			if (parent != null)
			{
				parent._children.Add(t);
				inScene = parent._gameObject._inScene;
			}
			else if (inScene)
			{
				s_roots.Add(go);
			}
			if (inScene != go._inScene)
			{
				SetInScene(go, inScene);
			}
		}

		static bool LiveActive(GameObject go)
		{
			if (!go._inScene || go._destroyed)
			{
				return false;
			}
			Transform t = go._transform;
			while (t != null)
			{
				GameObject g = t._gameObject;
				if (!g._activeSelf || g._dying)
				{
					return false;
				}
				t = t._parent;
			}
			return true;
		}

		// brings the messages in line with the activation of go and its subtree: Awake/OnEnable on activation,
		// OnDisable (and the end of its coroutines) on deactivation
		internal static void Refresh(GameObject go)
		{
			if (go._destroyed)
			{
				return;
			}
			bool now = LiveActive(go);
			if (now != go._msgActive)
			{
				go._msgActive = now;
				Component[] comps = go._components.ToArray();
				foreach (Component c in comps)
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null || mb._destroyed)
					{
						continue;
					}
					if (now)
					{
						if (!go._msgActive)
						{
							break;
						}
						Activate(mb);
					}
					else
					{
						if (mb._onEnableCalled)
						{
							mb._onEnableCalled = false;
							CallMessage(mb, Message.OnDisable, null);
						}
						StopCoroutines(mb, c2 => true);
					}
				}
			}
			foreach (Transform child in go._transform._children.ToArray())
			{
				if (ReferenceEquals(child._parent, go._transform))
				{
					Refresh(child._gameObject);
				}
			}
		}

		static void Activate(MonoBehaviour mb)
		{
			if (!mb._awoken)
			{
				mb._awoken = true;
				CallMessage(mb, Message.Awake, null);
			}
			if (mb.enabled && !mb._onEnableCalled && mb._gameObject._msgActive && !mb._destroyed)
			{
				mb._onEnableCalled = true;
				CallMessage(mb, Message.OnEnable, null);
			}
		}

		internal static void BehaviourEnabledChanged(MonoBehaviour mb)
		{
			if (mb._destroyed || ReferenceEquals(mb._gameObject, null) || !mb._gameObject._msgActive || !mb._awoken)
			{
				return;
			}
			if (mb.enabled && !mb._onEnableCalled)
			{
				mb._onEnableCalled = true;
				CallMessage(mb, Message.OnEnable, null);
			}
			else if (!mb.enabled && mb._onEnableCalled)
			{
				mb._onEnableCalled = false;
				CallMessage(mb, Message.OnDisable, null);
			}
		}

		// ---------------------------------------------------------------- destroying

		internal static void QueueDestroy(Object obj)
		{
			if (!ReferenceEquals(obj, null) && !obj._destroyed)
			{
				s_destroys.Add(obj);
			}
		}

		static void ProcessDestroys()
		{
			if (s_destroys.Count == 0)
			{
				return;
			}
			Object[] due = s_destroys.ToArray();
			s_destroys.Clear();
			foreach (Object obj in due)
			{
				DestroyNow(obj);
			}
			s_behaviours.RemoveAll(mb => !mb._registered);
		}

		internal static void DestroyNow(Object obj)
		{
			if (ReferenceEquals(obj, null) || obj._destroyed)
			{
				return;
			}
			GameObject go = obj as GameObject;
			if (go != null)
			{
				DestroyGameObject(go);
				return;
			}
			if (obj is Transform)
			{
				Debug.LogError("Destroying the Transform component is not permitted; destroy the GameObject instead");
				return;
			}
			Component c = obj as Component;
			if (c != null)
			{
				DestroyComponent(c);
				return;
			}
			obj._destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				if (mb._onEnableCalled)
				{
					mb._onEnableCalled = false;
					CallMessage(mb, Message.OnDisable, null);
				}
				StopCoroutines(mb, x => true);
				if (mb._awoken)
				{
					CallMessage(mb, Message.OnDestroy, null);
				}
				CancelInvokes(mb, null);
				mb._registered = false;
			}
			if (!ReferenceEquals(c._gameObject, null))
			{
				c._gameObject._components.Remove(c);
			}
			c._destroyed = true;
		}

		static void DestroyGameObject(GameObject go)
		{
			if (go._destroyed || go._dying)
			{
				return;
			}
			go._dying = true;
			Refresh(go);
			List<GameObject> all = new List<GameObject>();
			CollectSubtree(go, all);
			foreach (GameObject g in all)
			{
				foreach (Component c in g._components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && mb._awoken && !mb._destroyed)
					{
						CallMessage(mb, Message.OnDestroy, null);
					}
				}
			}
			Transform t = go._transform;
			if (t._parent != null)
			{
				t._parent._children.Remove(t);
				t._parent = null;
			}
			else
			{
				s_roots.Remove(go);
			}
			all.Clear();
			CollectSubtree(go, all);
			foreach (GameObject g in all)
			{
				g._destroyed = true;
				g._msgActive = false;
				foreach (Component c in g._components)
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null)
					{
						StopCoroutines(mb, x => true);
						CancelInvokes(mb, null);
						mb._registered = false;
					}
					c._destroyed = true;
				}
			}
		}

		static void CollectSubtree(GameObject go, List<GameObject> list)
		{
			list.Add(go);
			foreach (Transform child in go._transform._children)
			{
				CollectSubtree(child._gameObject, list);
			}
		}

		internal static void KeepOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if (ReferenceEquals(go, null) && target is Component)
			{
				go = ((Component)target)._gameObject;
			}
			if (ReferenceEquals(go, null) || go._destroyed)
			{
				return;
			}
			go._transform.root._gameObject._keepOnLoad = true;
		}

		// ---------------------------------------------------------------- finding

		static IEnumerable<GameObject> ActiveObjects()
		{
			foreach (GameObject root in s_roots.ToArray())
			{
				foreach (GameObject go in ActiveSubtree(root))
				{
					yield return go;
				}
			}
		}

		static IEnumerable<GameObject> ActiveSubtree(GameObject go)
		{
			if (go._destroyed || !go._activeSelf)
			{
				yield break;
			}
			yield return go;
			foreach (Transform child in go._transform._children.ToArray())
			{
				foreach (GameObject g in ActiveSubtree(child._gameObject))
				{
					yield return g;
				}
			}
		}

		internal static GameObject FindActive(string name)
		{
			if (string.IsNullOrEmpty(name))
			{
				return null;
			}
			if (name.IndexOf('/') < 0)
			{
				foreach (GameObject go in ActiveObjects())
				{
					if (go._name == name)
					{
						return go;
					}
				}
				return null;
			}
			bool fromRoot = name[0] == '/';
			string[] parts = name.Trim('/').Split('/');
			foreach (GameObject go in ActiveObjects())
			{
				if (go._name != parts[parts.Length - 1])
				{
					continue;
				}
				Transform t = go._transform;
				bool match = true;
				for (int i = parts.Length - 2; i >= 0; i--)
				{
					t = t._parent;
					if (t == null || t._gameObject._name != parts[i])
					{
						match = false;
						break;
					}
				}
				if (match && (!fromRoot || t._parent == null))
				{
					return go;
				}
			}
			return null;
		}

		internal static IEnumerable<Object> FindObjects(Type type)
		{
			foreach (GameObject go in ActiveObjects())
			{
				if (type.IsInstanceOfType(go))
				{
					yield return go;
					continue;
				}
				foreach (Component c in go._components.ToArray())
				{
					if (type.IsInstanceOfType(c) && !c._destroyed)
					{
						yield return c;
					}
				}
			}
		}

		// ---------------------------------------------------------------- scene loading

		internal static void RequestLoad(string sceneName)
		{
			s_pendingScene = sceneName;
		}

		static void ApplyPendingLoad()
		{
			if (s_pendingScene == null)
			{
				return;
			}
			string sceneName = s_pendingScene;
			s_pendingScene = null;
			List<GameObject> built = Views.LoadScene(sceneName);
			if (built == null)
			{
				Debug.LogError("Level '" + sceneName + "' couldn't be loaded: no Scenes/" + sceneName + ".scene in " + ResourcesPath);
				return;
			}
			foreach (GameObject root in s_roots.ToArray())
			{
				if (!root._keepOnLoad)
				{
					DestroyGameObject(root);
				}
			}
			s_behaviours.RemoveAll(mb => !mb._registered);
			foreach (GameObject root in built)
			{
				Place(root);
			}
			foreach (GameObject root in built)
			{
				Refresh(root);
			}
		}
	}

	public class MissingReferenceException : Exception
	{
		internal MissingReferenceException(string message) : base(message)
		{
		}
	}
}
