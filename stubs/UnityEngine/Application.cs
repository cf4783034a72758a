// Stands in for the Unity engine: Application, Time (simulated), PlayerPrefs (a file under persistentDataPath), SystemInfo,
// Screen, Input (no device: only the keys the host presses and the host's finger), Debug (to stderr), Random and LayerMask.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0,
		OSXPlayer = 1,
		WindowsPlayer = 2,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11,
		LinuxPlayer = 13,
		WP8Player = 20,
	}

	public enum LogType
	{
		Error = 0,
		Assert = 1,
		Warning = 2,
		Log = 3,
		Exception = 4,
	}

	public static class Application
	{
		static string s_persistentDataPath;

		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		// every log line, for the host and tests
		public static event LogCallback logMessageReceived;

		public static bool isPlaying
		{
			get { return true; }
		}

		public static bool isEditor
		{
			get { return false; }
		}

		// a phone: the game reads its back key (Escape) on Android
		public static RuntimePlatform platform
		{
			get { return RuntimePlatform.Android; }
		}

		// the host names the folder (default: a folder under the system temp folder)
		public static string persistentDataPath
		{
			get
			{
				if (s_persistentDataPath == null)
				{
					s_persistentDataPath = Path.Combine(Path.GetTempPath(), "CreaturesPersistent");
				}
				Directory.CreateDirectory(s_persistentDataPath);
				return s_persistentDataPath;
			}
			set { s_persistentDataPath = value; }
		}

		public static void LoadLevel(int index)
		{
			string[] scenes = EngineLoop.BuildScenes;
			if (scenes == null || index < 0 || index >= scenes.Length)
			{
				Debug.LogError("Level " + index + " couldn't be loaded because it is not in the build settings");
				return;
			}
			EngineLoop.RequestLoad(scenes[index]);
		}

		public static void LoadLevel(string name)
		{
			EngineLoop.RequestLoad(name);
		}

		public static void Quit()
		{
			EngineLoop.Broadcast(EngineLoop.Message.OnApplicationQuit, null);
			PlayerPrefs.Save();
			EngineLoop.QuitRequested = true;
		}

		public static void OpenURL(string url)
		{
			Debug.Log("OpenURL: " + url);
		}

		internal static void RaiseLog(string condition, string stackTrace, LogType type)
		{
			LogCallback handler = logMessageReceived;
			if (handler != null)
			{
				handler(condition, stackTrace, type);
			}
		}
	}

	public static class Time
	{
		internal static double s_time;
		internal static double s_unscaledTime;
		internal static bool s_inFixedStep;
		static float s_deltaTime;
		static float s_unscaledDeltaTime;
		static float s_timeScale = 1f;
		static float s_fixedDeltaTime = 0.02f;
		static int s_frameCount;

		internal static void BeginFrame(float step)
		{
			s_frameCount++;
			s_unscaledDeltaTime = step;
			s_deltaTime = step * s_timeScale;
			s_time += s_deltaTime;
			s_unscaledTime += step;
		}

		internal static void ResetTime()
		{
			s_time = 0;
			s_unscaledTime = 0;
			s_deltaTime = 0f;
			s_unscaledDeltaTime = 0f;
			s_timeScale = 1f;
			s_fixedDeltaTime = 0.02f;
			s_frameCount = 0;
			s_inFixedStep = false;
		}

		public static float time
		{
			get { return (float)s_time; }
		}

		public static float deltaTime
		{
			get { return s_inFixedStep ? s_fixedDeltaTime : s_deltaTime; }
		}

		public static float smoothDeltaTime
		{
			get { return s_deltaTime; }
		}

		public static float unscaledTime
		{
			get { return (float)s_unscaledTime; }
		}

		public static float unscaledDeltaTime
		{
			get { return s_unscaledDeltaTime; }
		}

		public static float realtimeSinceStartup
		{
			get { return (float)s_unscaledTime; }
		}

		public static float fixedDeltaTime
		{
			get { return s_fixedDeltaTime; }
			set { s_fixedDeltaTime = value; }
		}

		public static float timeScale
		{
			get { return s_timeScale; }
			set
			{
				if (value < 0f)
				{
					Debug.LogError("Time.timeScale is out of range");
					return;
				}
				s_timeScale = value;
			}
		}

		public static int frameCount
		{
			get { return s_frameCount; }
		}
	}

	public static class PlayerPrefs
	{
		const string FileName = "PlayerPrefs.txt";
		static Dictionary<string, object> s_values;
		static string s_loadedFrom;

		static Dictionary<string, object> Values
		{
			get
			{
				string file = Path.Combine(Application.persistentDataPath, FileName);
				if (s_values == null || s_loadedFrom != file)
				{
					Load(file);
				}
				return s_values;
			}
		}

		internal static void Reload()
		{
			s_values = null;
		}

		// one key a line: type, key and value, tab separated, with \t \n \\ escaped
		static void Load(string file)
		{
			s_values = new Dictionary<string, object>();
			s_loadedFrom = file;
			if (!File.Exists(file))
			{
				return;
			}
			foreach (string line in File.ReadAllLines(file, Encoding.UTF8))
			{
				string[] parts = line.Split('\t');
				if (parts.Length != 3)
				{
					continue;
				}
				string key = Unescape(parts[1]);
				string value = Unescape(parts[2]);
				switch (parts[0])
				{
					case "i":
						s_values[key] = int.Parse(value, CultureInfo.InvariantCulture);
						break;
					default:
						s_values[key] = value;
						break;
				}
			}
		}

		public static void Save()
		{
			Dictionary<string, object> values = Values;
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, object> pair in values)
			{
				string kind = pair.Value is int ? "i" : "s";
				string value = System.Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
				sb.Append(kind).Append('\t').Append(Escape(pair.Key)).Append('\t').Append(Escape(value)).Append('\n');
			}
			File.WriteAllText(s_loadedFrom, sb.ToString(), new UTF8Encoding(false));
		}

		static string Escape(string s)
		{
			return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		}

		static string Unescape(string s)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] == '\\' && i + 1 < s.Length)
				{
					i++;
					sb.Append(s[i] == 't' ? '\t' : s[i] == 'n' ? '\n' : s[i] == 'r' ? '\r' : s[i]);
				}
				else
				{
					sb.Append(s[i]);
				}
			}
			return sb.ToString();
		}

		static void Set(string key, object value)
		{
			Values[key] = value;
			Save();
		}

		public static void SetInt(string key, int value)
		{
			Set(key, value);
		}

		public static void SetString(string key, string value)
		{
			Set(key, value ?? string.Empty);
		}

		public static int GetInt(string key, int defaultValue)
		{
			object v;
			return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
		}

		public static string GetString(string key)
		{
			object v;
			return Values.TryGetValue(key, out v) && v is string ? (string)v : string.Empty;
		}

		public static void DeleteKey(string key)
		{
			if (Values.Remove(key))
			{
				Save();
			}
		}
	}

	public static class SystemInfo
	{
		public static string deviceModel
		{
			get { return "PC"; }
		}

		public static string operatingSystem
		{
			get { return System.Runtime.InteropServices.RuntimeInformation.OSDescription; }
		}

		public static string deviceUniqueIdentifier
		{
			get
			{
				// stable for this machine and user, as Unity's is
				string seed = Environment.MachineName + "/" + Environment.UserName;
				using (System.Security.Cryptography.SHA1 sha = System.Security.Cryptography.SHA1.Create())
				{
					return BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(seed))).Replace("-", "").ToLowerInvariant();
				}
			}
		}
	}

	public static class Screen
	{
		// the host may set the size of the simulated screen
		public static int width { get; set; } = 1280;
		public static int height { get; set; } = 720;
	}

	public enum KeyCode
	{
		None = 0,
		Backspace = 8,
		Tab = 9,
		Return = 13,
		Escape = 27,
		Space = 32,
		KeypadEnter = 271,
		UpArrow = 273,
		DownArrow = 274,
		RightArrow = 275,
		LeftArrow = 276,
	}

	// no device (the host touches objects through NGUI's OnClick message): a key the host presses is down for one frame
	// and up the frame after; mouse button 0 is the host's finger on the battle board, down and up in the frame after
	// the host's call
	public static class Input
	{
		static readonly HashSet<KeyCode> s_pendingKeys = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> s_keysDown = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> s_keysUp = new HashSet<KeyCode>();
		static int s_fingerDownFrame = int.MaxValue;
		static int s_fingerUpFrame = -1;

		public static Vector3 mousePosition { get; set; }

		// host: the finger goes down (or up) at mousePosition in the next frame
		public static void SetFinger(bool down)
		{
			if (down)
			{
				s_fingerDownFrame = Time.frameCount + 1;
			}
			else
			{
				s_fingerUpFrame = Time.frameCount + 1;
			}
		}

		internal static void ResetInput()
		{
			s_fingerDownFrame = int.MaxValue;
			s_fingerUpFrame = -1;
			mousePosition = Vector3.zero;
			s_pendingKeys.Clear();
			s_keysDown.Clear();
			s_keysUp.Clear();
		}

		public static bool multiTouchEnabled { get; set; } = true;

		// host: the key goes down in the next frame and up in the one after
		public static void PressKey(KeyCode key)
		{
			s_pendingKeys.Add(key);
		}

		internal static void BeginFrame()
		{
			s_keysUp.Clear();
			s_keysUp.UnionWith(s_keysDown);
			s_keysDown.Clear();
			s_keysDown.UnionWith(s_pendingKeys);
			s_pendingKeys.Clear();
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return s_keysDown.Contains(key);
		}

		public static bool GetKeyUp(KeyCode key)
		{
			return s_keysUp.Contains(key);
		}

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && Time.frameCount == s_fingerDownFrame;
		}

		public static bool GetMouseButton(int button)
		{
			return button == 0 && s_fingerDownFrame <= Time.frameCount && !(s_fingerDownFrame < s_fingerUpFrame && s_fingerUpFrame <= Time.frameCount);
		}

		public static bool GetMouseButtonUp(int button)
		{
			return button == 0 && Time.frameCount == s_fingerUpFrame;
		}
	}

	public static class Debug
	{
		static void Write(LogType type, object message, Object context)
		{
			string text = message == null ? "Null" : message.ToString();
			string where = ReferenceEquals(context, null) ? string.Empty : " [" + context.name + "]";
			Console.Error.WriteLine("[" + type + "] " + text + where);
			Application.RaiseLog(text, string.Empty, type);
		}

		public static void Log(object message)
		{
			Write(LogType.Log, message, null);
		}

		public static void Log(object message, Object context)
		{
			Write(LogType.Log, message, context);
		}

		public static void LogWarning(object message)
		{
			Write(LogType.Warning, message, null);
		}

		public static void LogWarning(object message, Object context)
		{
			Write(LogType.Warning, message, context);
		}

		public static void LogError(object message)
		{
			Write(LogType.Error, message, null);
		}

		public static void LogError(object message, Object context)
		{
			Write(LogType.Error, message, context);
		}

		public static void LogException(Exception exception)
		{
			LogException(exception, null);
		}

		public static void LogException(Exception exception, Object context)
		{
			string where = ReferenceEquals(context, null) ? string.Empty : " [" + context.name + "]";
			Console.Error.WriteLine("[Exception] " + exception + where);
			Application.RaiseLog(exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? string.Empty, LogType.Exception);
		}
	}

	public static class Random
	{
		static System.Random s_random = new System.Random();

		public static int seed
		{
			set { s_random = new System.Random(value); }
		}

		// max exclusive (min when the range is empty)
		public static int Range(int min, int max)
		{
			return max <= min ? min : s_random.Next(min, max);
		}

		// max inclusive
		public static float Range(float min, float max)
		{
			return min + (float)s_random.NextDouble() * (max - min);
		}
	}

	public struct LayerMask
	{
		// the project's layers (Unity's built-in ones and the game's own)
		static readonly Dictionary<string, int> Layers = new Dictionary<string, int>
		{
			{ "Default", 0 },
			{ "TransparentFX", 1 },
			{ "Ignore Raycast", 2 },
			{ "Water", 4 },
			{ "UI", 5 },
			{ "Tile", 8 },
		};

		public static int NameToLayer(string layerName)
		{
			int layer;
			return layerName != null && Layers.TryGetValue(layerName, out layer) ? layer : -1;
		}
	}
}
