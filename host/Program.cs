// The start of the Creatures client outside Unity: the engine's part and nothing else. It names the persistent data
// folder, loads scene 0 (Logo) through the engine stand-in, runs frames, and reads typed commands on standard input:
//   click <path>          a touch on that object (NGUI's OnClick message: UIButton, UIToggle, the script's OnClick)
//   type <path> <text>    text into that UIInput
//   down|move <path>, up  a finger on the battle board: down on that world object, moved over another, lifted
//   web <path> <f>=<v>... the page of that object's web view: its form filled and sent, as the browser would
//   wait <seconds>        run frames for that much game time
//   show [path]           the active objects under path (whole scene by default) with what they display
//   key <name>            a key pressed (e.g. Escape, the phone's back key): down in one frame, up in the next
//   quit                  the phone's app left and ended: OnApplicationFocus(false), then OnApplicationQuit
// Start options: --data <dir> (the data folder), --scene <name> (the first scene instead of scene 0, as when a scene is
// played directly in the editor).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;

namespace Creatures.Host
{
	public static class Program
	{
		// the scenes in build order (index 0 is loaded first)
		public static readonly string[] BuildScenes = { "Logo", "Title", "Prologue", "Create", "Contents", "Dungeon" };

		public static int Main(string[] args)
		{
			string dataPath = Environment.GetEnvironmentVariable("CREATURES_DATA_PATH");
			string scene = null;
			for (int i = 0; i < args.Length - 1; i++)
			{
				if (args[i] == "--data")
				{
					dataPath = args[i + 1];
				}
				if (args[i] == "--scene")
				{
					scene = args[i + 1];
				}
			}
			Start(string.IsNullOrEmpty(dataPath) ? "savedata" : dataPath, scene);

			bool echo = Console.IsInputRedirected;
			string line;
			while (!EngineLoop.QuitRequested && (line = Console.ReadLine()) != null)
			{
				line = line.Trim();
				if (line.Length == 0 || line.StartsWith("#"))
				{
					continue;
				}
				if (echo)
				{
					Console.WriteLine("> " + line);
				}
				if (!Execute(line, Console.Out))
				{
					break;
				}
			}
			return 0;
		}

		// the data folder, scene 0 (or the named scene, or the one of the setting CREATURES_SCENE) and its first frame
		public static void Start(string dataPath, string scene = null)
		{
			Directory.CreateDirectory(dataPath);
			Application.persistentDataPath = Path.GetFullPath(dataPath);
			EngineLoop.BuildScenes = BuildScenes;
			EngineLoop.LoadFirstScene(scene ?? Environment.GetEnvironmentVariable("CREATURES_SCENE"));
			EngineLoop.Frame();
		}

		// one typed command; false when the program should end
		public static bool Execute(string line, TextWriter output)
		{
			string command = line;
			string rest = "";
			int space = line.IndexOf(' ');
			if (space > 0)
			{
				command = line.Substring(0, space);
				rest = line.Substring(space + 1).Trim();
			}
			switch (command)
			{
				case "click":
					Click(rest, output);
					Wait(EngineLoop.FrameTime);
					break;
				case "type":
					Type(rest, output);
					Wait(EngineLoop.FrameTime);
					break;
				case "drag":
					Drag(rest, output);
					Wait(EngineLoop.FrameTime);
					break;
				case "down":
				case "move":
				case "up":
					Finger(command, rest, output);
					Wait(EngineLoop.FrameTime * 2);
					break;
				case "web":
					Web(rest, output);
					Wait(EngineLoop.FrameTime);
					break;
				case "wait":
					float seconds;
					if (!float.TryParse(rest, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds))
					{
						output.WriteLine("wait: seconds expected");
						break;
					}
					Wait(seconds);
					break;
				case "show":
					Show(rest, output);
					break;
				case "key":
					KeyCode key;
					if (!Enum.TryParse(rest, out key) || !Enum.IsDefined(typeof(KeyCode), key))
					{
						output.WriteLine("key: a key name expected (" + string.Join(", ", Enum.GetNames(typeof(KeyCode))) + ")");
						break;
					}
					Input.PressKey(key);
					Wait(EngineLoop.FrameTime * 2);
					break;
				case "quit":
					EngineLoop.SetFocus(false);
					Application.Quit();
					return false;
				default:
					output.WriteLine("unknown command: " + command + " (click, type, drag, down, move, up, web, wait, show, key, quit)");
					break;
			}
			return !EngineLoop.QuitRequested;
		}

		// frames for that much game time; each frame leaves the socket threads a moment, as a real frame would
		public static void Wait(float seconds)
		{
			int frames = Math.Max(1, (int)Math.Ceiling(seconds / EngineLoop.FrameTime - 0.001));
			for (int i = 0; i < frames && !EngineLoop.QuitRequested; i++)
			{
				EngineLoop.Frame();
				Thread.Sleep(1);
			}
		}

		static void Click(string path, TextWriter output)
		{
			GameObject go = Find(path);
			if (go == null)
			{
				output.WriteLine("click: no active object " + path);
				return;
			}
			go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		}

		// the path is the longest prefix that names an active object with a UIInput; the rest is the text
		static void Type(string rest, TextWriter output)
		{
			string[] words = rest.Split(' ');
			for (int n = words.Length - 1; n >= 1; n--)
			{
				GameObject go = Find(string.Join(" ", words, 0, n));
				UIInput input = go != null ? go.GetComponent<UIInput>() : null;
				if (input != null)
				{
					input.value = string.Join(" ", words, n, words.Length - n);
					return;
				}
			}
			output.WriteLine("type: no active UIInput in " + rest);
		}

		// "<path> <x> <y>": a finger drag by that much over the scroll view that holds the object (or is it)
		static void Drag(string rest, TextWriter output)
		{
			string[] words = rest.Split(' ');
			float x, y;
			GameObject go = words.Length >= 3 ? Find(string.Join(" ", words, 0, words.Length - 2)) : null;
			UIScrollView view = null;
			for (Transform t = go != null ? go.transform : null; t != null && view == null; t = t.parent)
			{
				view = t.GetComponent<UIScrollView>();
			}
			if (view == null || !float.TryParse(words[words.Length - 2], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out x)
				|| !float.TryParse(words[words.Length - 1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out y))
			{
				output.WriteLine("drag: <path of an active object in a scroll view> <x> <y> expected");
				return;
			}
			view.MoveRelative(new Vector3(x, y, 0f));
		}

		// "down <path>" and "move <path>": the finger (mouse button 0) at that world object's screen point on the main
		// camera, pressed by down; "up" lifts it there. The game reads the press in Update and acts in the next FixedUpdate
		static void Finger(string command, string path, TextWriter output)
		{
			if (command != "up")
			{
				GameObject go = Find(path);
				if (go == null || Camera.main == null)
				{
					output.WriteLine(command + ": " + (go == null ? "no active object " + path : "no main camera"));
					return;
				}
				Input.mousePosition = Camera.main.WorldToScreenPoint(go.transform.position);
			}
			if (command != "move")
			{
				Input.SetFinger(command == "down");
			}
		}

		// "<path> <field>=<value> ...": the form of the page in that object's web view (UniWebView) sent as its browser
		// sends a GET form: each of its inputs, with the value given (or empty), as the query of its action
		static void Web(string rest, TextWriter output)
		{
			string[] words = rest.Split(' ');
			int n = 0;
			while (n < words.Length && words[n].IndexOf('=') < 0)
			{
				n++;
			}
			GameObject go = n > 0 ? Find(string.Join(" ", words, 0, n)) : null;
			UniWebView view = go != null ? go.GetComponent<UniWebView>() : null;
			Match form = (view != null && view.page != null) ? Regex.Match(view.page, "<form[^>]*action=\"([^\"]*)\"[^>]*>(.*?)</form>", RegexOptions.Singleline) : Match.Empty;
			if (!form.Success)
			{
				output.WriteLine("web: <path of an open web view whose page has a form> <field>=<value> ... expected");
				return;
			}
			List<string> query = new List<string>();
			foreach (Match input in Regex.Matches(form.Groups[2].Value, "<input[^>]*name=\"([^\"]*)\""))
			{
				string name = input.Groups[1].Value;
				string value = "";
				for (int i = n; i < words.Length; i++)
				{
					if (words[i].StartsWith(name + "=", StringComparison.Ordinal))
					{
						value = words[i].Substring(name.Length + 1);
					}
				}
				query.Add(Uri.EscapeDataString(name) + "=" + Uri.EscapeDataString(value));
			}
			view.Load(new Uri(new Uri(view.url), form.Groups[1].Value).GetLeftPart(UriPartial.Path) + "?" + string.Join("&", query));
		}

		// an active object by name or path from a root
		public static GameObject Find(string path)
		{
			// "<parent path>/<name>#n[/<rest>]": the n-th (from 1) active child of that name, for rows and slots of one name
			int hash = string.IsNullOrEmpty(path) ? -1 : path.LastIndexOf('#');
			int slash = (hash > 0) ? path.LastIndexOf('/', hash) : -1;
			int end = (hash > 0) ? path.IndexOf('/', hash) : -1;
			int n;
			if (slash > 0 && int.TryParse(end < 0 ? path.Substring(hash + 1) : path.Substring(hash + 1, end - hash - 1), out n))
			{
				GameObject parent = Find(path.Substring(0, slash));
				string name = path.Substring(slash + 1, hash - slash - 1);
				for (int i = 0; parent != null && i < parent.transform.childCount; i++)
				{
					GameObject child = parent.transform.GetChild(i).gameObject;
					if (child.activeSelf && child.name == name && --n == 0)
					{
						if (end < 0)
						{
							return child;
						}
						Transform rest = child.transform.Find(path.Substring(end + 1));
						return (rest != null && rest.gameObject.activeInHierarchy) ? rest.gameObject : null;
					}
				}
				return null;
			}
			return string.IsNullOrEmpty(path) ? null : GameObject.Find(path);
		}

		public static void Show(string path, TextWriter output)
		{
			if (path.Length > 0)
			{
				GameObject go = Find(path);
				if (go == null)
				{
					output.WriteLine("show: no active object " + path);
					return;
				}
				Print(go.transform, 0, output);
				return;
			}
			foreach (GameObject root in EngineLoop.RootObjects)
			{
				if (root.activeSelf)
				{
					Print(root.transform, 0, output);
				}
			}
		}

		static void Print(Transform t, int depth, TextWriter output)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append(' ', depth * 2).Append(t.name);
			UILabel label = t.GetComponent<UILabel>();
			if (label != null && label.enabled)
			{
				sb.Append(" \"").Append((label.text ?? "").Replace("\n", "\\n")).Append('"');
			}
			UISprite sprite = t.GetComponent<UISprite>();
			if (sprite != null && sprite.enabled && !string.IsNullOrEmpty(sprite.spriteName))
			{
				sb.Append(" [").Append(sprite.spriteName).Append(']');
			}
			UIInput input = t.GetComponent<UIInput>();
			if (input != null)
			{
				sb.Append(" input=\"").Append(input.value).Append('"');
			}
			UIToggle toggle = t.GetComponent<UIToggle>();
			if (toggle != null)
			{
				sb.Append(toggle.value ? " (on)" : " (off)");
			}
			UIProgressBar bar = t.GetComponent<UIProgressBar>();
			if (bar != null)
			{
				sb.Append(" value=").Append(bar.value.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
			}
			UniWebView web = t.GetComponent<UniWebView>();
			if (web != null && web.page != null)
			{
				string text = Regex.Replace(web.page, "<input[^>]*name=\"([^\"]*)\"[^>]*>", " [$1] ");
				sb.Append(" page=\"").Append(WebUtility.HtmlDecode(Regex.Replace(Regex.Replace(text, "<[^>]*>", " "), "\\s+", " ").Trim())).Append('"');
			}
			UIButton button = t.GetComponent<UIButton>();
			if (button != null && (!button.enabled || !button.isEnabled))
			{
				sb.Append(" (disabled)");
			}
			output.WriteLine(sb.ToString());
			for (int i = 0; i < t.childCount; i++)
			{
				Transform child = t.GetChild(i);
				if (child.gameObject.activeSelf)
				{
					Print(child, depth + 1, output);
				}
			}
		}
	}
}
