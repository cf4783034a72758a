// Stands in for the Unity engine: MonoBehaviour messages found by name (most-derived declaration, public or not),
// SendMessage, coroutines and Invoke timers. Exceptions thrown by game code are logged and the frame goes on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static partial class EngineLoop
	{
		internal enum Message
		{
			Awake,
			OnEnable,
			Start,
			FixedUpdate,
			Update,
			LateUpdate,
			OnDisable,
			OnDestroy,
			OnApplicationQuit,
			OnApplicationFocus,
			Count,
		}

		internal enum Wait
		{
			NextFrame,
			Seconds,
			EndOfFrame,
			Www,
			Coroutine,
		}

		sealed class InvokeEntry
		{
			public MonoBehaviour owner;
			public string name;
			public MethodInfo method;
			public double time;
			public bool cancelled;
		}

		const BindingFlags DeclaredInstance = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		static readonly Dictionary<Type, MethodInfo[]> s_messageCache = new Dictionary<Type, MethodInfo[]>();
		static readonly Dictionary<string, MethodInfo> s_namedCache = new Dictionary<string, MethodInfo>();
		static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
		static readonly List<InvokeEntry> s_invokes = new List<InvokeEntry>();
		static bool s_inEndOfFrame;

		static MethodInfo[] MessagesOf(Type type)
		{
			MethodInfo[] found;
			if (s_messageCache.TryGetValue(type, out found))
			{
				return found;
			}
			found = new MethodInfo[(int)Message.Count];
			for (int i = 0; i < found.Length; i++)
			{
				Message m = (Message)i;
				Type[] args = m == Message.OnApplicationFocus ? new Type[] { typeof(bool) } : Type.EmptyTypes;
				for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					MethodInfo mi = t.GetMethod(m.ToString(), DeclaredInstance, null, args, null);
					if (mi != null)
					{
						found[i] = mi;
						break;
					}
				}
			}
			s_messageCache[type] = found;
			return found;
		}

		// a method by name on the runtime class or its bases: one taking argCount arguments, else a parameterless one
		internal static MethodInfo FindMethod(Type type, string name, int argCount)
		{
			string key = type.AssemblyQualifiedName + "|" + name + "|" + argCount;
			MethodInfo found;
			if (s_namedCache.TryGetValue(key, out found))
			{
				return found;
			}
			MethodInfo fallback = null;
			for (Type t = type; t != null && found == null; t = t.BaseType)
			{
				foreach (MethodInfo mi in t.GetMethods(DeclaredInstance))
				{
					if (mi.Name != name || mi.ContainsGenericParameters)
					{
						continue;
					}
					int n = mi.GetParameters().Length;
					if (n == argCount)
					{
						found = mi;
						break;
					}
					if (n == 0 && fallback == null)
					{
						fallback = mi;
					}
				}
			}
			found = found ?? fallback;
			s_namedCache[key] = found;
			return found;
		}

		static object Call(MonoBehaviour mb, MethodInfo mi, object[] args)
		{
			try
			{
				return mi.Invoke(mb, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e, mb);
			}
			catch (ArgumentException e)
			{
				Debug.LogException(e, mb);
			}
			return null;
		}

		static void CallMessage(MonoBehaviour mb, Message m, object[] args)
		{
			MethodInfo mi = MessagesOf(mb.GetType())[(int)m];
			if (mi != null)
			{
				Call(mb, mi, args);
			}
		}

		static bool Runs(MonoBehaviour mb)
		{
			return mb._registered && !mb._destroyed && mb._started && mb.enabled && mb._gameObject._msgActive;
		}

		static void RunStarts()
		{
			bool again = true;
			while (again)
			{
				again = false;
				foreach (MonoBehaviour mb in s_behaviours.ToArray())
				{
					if (mb._started || !mb._registered || mb._destroyed || !mb._awoken || !mb.enabled || !mb._gameObject._msgActive)
					{
						continue;
					}
					mb._started = true;
					again = true;
					MethodInfo mi = MessagesOf(mb.GetType())[(int)Message.Start];
					if (mi != null)
					{
						IEnumerator routine = Call(mb, mi, null) as IEnumerator;
						if (routine != null)
						{
							StartCoroutine(mb, routine, null);
						}
					}
				}
			}
		}

		static void RunFixedUpdates()
		{
			s_fixedAccumulator += Time.deltaTime;
			int steps = 0;
			while (s_fixedAccumulator >= Time.fixedDeltaTime - 1e-6 && Time.fixedDeltaTime > 0f && steps < 100)
			{
				s_fixedAccumulator -= Time.fixedDeltaTime;
				steps++;
				Time.s_inFixedStep = true;
				try
				{
					RunMessage(Message.FixedUpdate);
				}
				finally
				{
					Time.s_inFixedStep = false;
				}
			}
			if (steps == 100)
			{
				s_fixedAccumulator = 0;
			}
		}

		static void RunMessage(Message m)
		{
			foreach (MonoBehaviour mb in s_behaviours.ToArray())
			{
				if (!Runs(mb))
				{
					continue;
				}
				MethodInfo mi = MessagesOf(mb.GetType())[(int)m];
				if (mi != null)
				{
					Call(mb, mi, null);
				}
			}
		}

		// a message to every live, active behaviour (OnApplicationQuit, OnApplicationFocus)
		internal static void Broadcast(Message m, object[] args)
		{
			foreach (MonoBehaviour mb in s_behaviours.ToArray())
			{
				if (mb._registered && !mb._destroyed && mb._gameObject._msgActive)
				{
					CallMessage(mb, m, args);
				}
			}
		}

		internal static void SendMessage(GameObject go, string methodName, object value, bool hasValue, SendMessageOptions options)
		{
			bool received = false;
			if (go._msgActive)
			{
				foreach (Component c in go._components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null || mb._destroyed)
					{
						continue;
					}
					MethodInfo mi = FindMethod(mb.GetType(), methodName, hasValue ? 1 : 0);
					if (mi == null)
					{
						continue;
					}
					received = true;
					Call(mb, mi, mi.GetParameters().Length == 1 ? new object[] { value } : null);
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}

		// ---------------------------------------------------------------- coroutines

		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string methodName)
		{
			if (routine == null)
			{
				throw new NullReferenceException("routine is null");
			}
			if (!mb._gameObject._msgActive)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine();
			c._owner = mb;
			c._routine = routine;
			c._methodName = methodName;
			c._stack.Push(routine);
			s_coroutines.Add(c);
			Step(c);
			return c;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour mb, string methodName, object value, bool hasValue)
		{
			MethodInfo mi = FindMethod(mb.GetType(), methodName, hasValue ? 1 : 0);
			if (mi == null || !typeof(IEnumerator).IsAssignableFrom(mi.ReturnType))
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			if (!mb._gameObject._msgActive)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				return null;
			}
			IEnumerator routine = Call(mb, mi, mi.GetParameters().Length == 1 ? new object[] { value } : null) as IEnumerator;
			if (routine == null)
			{
				return null;
			}
			return StartCoroutine(mb, routine, methodName);
		}

		internal static void StopCoroutines(MonoBehaviour mb, Predicate<Coroutine> which)
		{
			foreach (Coroutine c in s_coroutines)
			{
				if (!c._done && ReferenceEquals(c._owner, mb) && which(c))
				{
					c._done = true;
				}
			}
		}

		// runs the coroutine up to its next yield
		static void Step(Coroutine c)
		{
			while (!c._done)
			{
				IEnumerator e = c._stack.Peek();
				bool moved;
				try
				{
					moved = e.MoveNext();
				}
				catch (Exception ex)
				{
					Debug.LogException(ex, c._owner);
					c._done = true;
					return;
				}
				if (c._done)
				{
					return;
				}
				if (!moved)
				{
					c._stack.Pop();
					if (c._stack.Count == 0)
					{
						c._done = true;
						ResumeWaitersOf(c);
						return;
					}
					continue;
				}
				object y = e.Current;
				IEnumerator nested = y as IEnumerator;
				if (nested != null)
				{
					c._stack.Push(nested);
					continue;
				}
				c._waitFrame = Time.frameCount;
				c._waitInEndOfFrame = s_inEndOfFrame;
				c._waitOn = y;
				if (y is WaitForSeconds)
				{
					c._wait = Wait.Seconds;
					c._waitUntil = Time.s_time + ((WaitForSeconds)y)._seconds;
				}
				else if (y is WaitForEndOfFrame)
				{
					c._wait = Wait.EndOfFrame;
				}
				else if (y is WWW)
				{
					c._wait = Wait.Www;
				}
				else if (y is Coroutine)
				{
					c._wait = Wait.Coroutine;
				}
				else
				{
					c._wait = Wait.NextFrame;
				}
				return;
			}
		}

		// a coroutine that yielded another one goes on as soon as that one ends
		static void ResumeWaitersOf(Coroutine finished)
		{
			foreach (Coroutine c in s_coroutines.ToArray())
			{
				if (!c._done && c._wait == Wait.Coroutine && ReferenceEquals(c._waitOn, finished) && c._owner.IsAlive)
				{
					Step(c);
				}
			}
		}

		static bool Ready(Coroutine c, bool endOfFrame)
		{
			if (endOfFrame)
			{
				return c._wait == Wait.EndOfFrame && (Time.frameCount > c._waitFrame || !c._waitInEndOfFrame);
			}
			switch (c._wait)
			{
				case Wait.NextFrame:
					return Time.frameCount > c._waitFrame;
				case Wait.Seconds:
					return Time.frameCount > c._waitFrame && Time.s_time >= c._waitUntil - 1e-5;
				case Wait.Www:
					return Time.frameCount > c._waitFrame && ((WWW)c._waitOn).isDone;
				case Wait.Coroutine:
					return ((Coroutine)c._waitOn)._done;
				default:
					return false;
			}
		}

		static void RunCoroutines(bool endOfFrame)
		{
			s_inEndOfFrame = endOfFrame;
			try
			{
				foreach (Coroutine c in s_coroutines.ToArray())
				{
					if (c._done)
					{
						continue;
					}
					if (!c._owner.IsAlive)
					{
						c._done = true;
						continue;
					}
					if (Ready(c, endOfFrame))
					{
						Step(c);
					}
				}
			}
			finally
			{
				s_inEndOfFrame = false;
			}
			s_coroutines.RemoveAll(c => c._done);
		}

		// ---------------------------------------------------------------- Invoke

		internal static void AddInvoke(MonoBehaviour mb, string methodName, float delay)
		{
			MethodInfo mi = FindMethod(mb.GetType(), methodName, 0);
			if (mi == null || mi.GetParameters().Length != 0)
			{
				Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + methodName + " couldn't be called.");
				return;
			}
			InvokeEntry e = new InvokeEntry();
			e.owner = mb;
			e.name = methodName;
			e.method = mi;
			e.time = Time.s_time + delay;
			s_invokes.Add(e);
		}

		internal static void CancelInvokes(MonoBehaviour mb, string methodName)
		{
			foreach (InvokeEntry e in s_invokes)
			{
				if (ReferenceEquals(e.owner, mb) && (methodName == null || e.name == methodName))
				{
					e.cancelled = true;
				}
			}
		}

		static void RunInvokes()
		{
			foreach (InvokeEntry e in s_invokes.ToArray())
			{
				if (e.cancelled)
				{
					continue;
				}
				if (!e.owner.IsAlive)
				{
					e.cancelled = true;
					continue;
				}
				if (Time.s_time < e.time - 1e-5)
				{
					continue;
				}
				e.cancelled = true;
				Call(e.owner, e.method, null);
			}
			s_invokes.RemoveAll(e => e.cancelled);
		}
	}
}
