using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Creatures.Host;
using GameServer;
using Program = Creatures.Host.Program;
using UnityEngine;
using Xunit;

// the engine stand-in and the game keep static state: one test at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Creatures.Tests
{
	// The program as a player starts it: a fresh data folder, scene 0, frames, and the host's typed commands.
	// Settings go in as the start reads them (environment), and are cleared again at the end.
	// With StartServer the stand-in servers run in this process on free ports, and the client's settings point at them.
	public sealed unsafe class Game : IDisposable
	{
		public const string LoginBox = "UI Root/Popup_LoginBox";
		public const string DialogNext = "DialogPopup/DialogPopup(Clone)/3_NextButton";

		public readonly string DataPath;
		readonly List<string> _settings = new List<string>();

		/// <summary> the stand-in servers of StartServer (null without) </summary>
		public StandInServer Server { get; private set; }

		public Game(params string[] settings) : this(null, settings)
		{
		}

		Game(StandInServer server, string[] settings)
		{
			Server = server;
			DataPath = Path.Combine(Path.GetTempPath(), "creatures-test-" + Guid.NewGuid().ToString("N"));
			for (int i = 0; i + 1 < settings.Length; i += 2)
			{
				Environment.SetEnvironmentVariable(settings[i], settings[i + 1]);
				_settings.Add(settings[i]);
			}
			Start();
		}

		/// <summary>
		/// the program with the stand-in servers (seeded from stubs/GameServer/Data, patch files from stubs/GameServer/Patch):
		/// login port, patch CDN, web login and receipt check point at them; later settings win
		/// </summary>
		public static Game StartServer(params string[] settings)
		{
			return StartServer(new StandInServer(), settings);
		}

		/// <summary> the program with these stand-in servers (made with other seed or patch folders), started here on free ports </summary>
		public static Game StartServer(StandInServer server, params string[] settings)
		{
			server.Log = null;
			Ports ports = server.Start(Ports.Free());
			string web = "http://127.0.0.1:" + ports.Http + "/";
			List<string> all = new List<string>
			{
				"CREATURES_LOGIN_SERVER_PORT", ports.Login.ToString(),
				"CREATURES_CDN_URL", web,
				"CREATURES_GODLIKE_LOGIN_URL", web,
				"CREATURES_RECEIPT_CHECK_URL", web,
			};
			all.AddRange(settings);
			try
			{
				return new Game(server, all.ToArray());
			}
			catch
			{
				server.Stop();
				throw;
			}
		}

		// a new process: the game's statics as their initializers leave them, nothing left in the engine, scene 0
		void Start()
		{
			EngineLoop.Reset();
			FreshStatics();
			Program.Start(DataPath);
		}

		/// <summary> the next start of the program on the same data folder (and the same servers) </summary>
		public void Restart()
		{
			Start();
		}

		// one typed command (click, type, wait, show); what it printed
		public string Do(string line)
		{
			StringWriter output = new StringWriter();
			Program.Execute(line, output);
			return output.ToString();
		}

		public string Show(string path = "")
		{
			return Do("show " + path);
		}

		// frames until the object at path is active (false after that much game time)
		public bool WaitFor(string path, float seconds = 10f)
		{
			return WaitUntil(() => GameObject.Find(path) != null, seconds);
		}

		// frames until the condition holds (false after that much game time)
		public bool WaitUntil(Func<bool> condition, float seconds = 10f)
		{
			for (float t = 0; t < seconds; t += EngineLoop.FrameTime)
			{
				if (condition())
				{
					return true;
				}
				Program.Wait(EngineLoop.FrameTime);
			}
			return condition();
		}

		/// <summary> frames until that scene is loaded and its first frames have run (false after that much game time) </summary>
		public bool WaitForScene(SceneList scene, float seconds = 60f)
		{
			bool reached = WaitUntil(() => SceneChanger.curScene == scene && GameObject.Find("SceneLoader") == null, seconds);
			Program.Wait(EngineLoop.FrameTime * 2);
			return reached;
		}

		/// <summary>
		/// a guest's login from the title (the login box once patching is done) through the login and game servers and the
		/// loading; returns the scene it leads to: Prologue for a new account, Create after the prologue battle, Contents
		/// for a created user
		/// </summary>
		public SceneList LoginAsGuest()
		{
			Require(WaitFor(LoginBox + "/1_GuestLogin", 30f), "no login box");
			Do("click " + LoginBox + "/1_GuestLogin");
			return WaitForLogin();
		}

		/// <summary> frames until a login started on the title has left it and its loading has ended; the scene it led to </summary>
		public SceneList WaitForLogin()
		{
			Require(WaitUntil(() => SceneChanger.curScene != SceneList.Title && GameObject.Find("SceneLoader") == null, 60f), "the login did not leave the title");
			Program.Wait(EngineLoop.FrameTime * 2);
			return SceneChanger.curScene;
		}

		/// <summary>
		/// a fresh guest in the lobby: the prologue battle done (its local flag, as the battle's end leaves it), the login,
		/// the creation (the first starting creature and this nickname), the loading, the Contents scene
		/// </summary>
		public void EnterLobby(string nickname = "Tester")
		{
			Require(Server != null, "EnterLobby needs StartServer");
			using (BinaryWriter writer = new BinaryWriter(File.Create(Path.Combine(DataPath, "tutorFlag_" + Server.Account.UserId + ".save"))))
			{
				writer.Write(true);
			}
			SceneList scene = LoginAsGuest();
			if (scene == SceneList.Create)
			{
				CreateUser(nickname);
			}
			Require(WaitForScene(SceneList.Contents), "the lobby did not load");

			// the lobby's entry directions may begin with a guide's dialog (the gacha induce of a player with many gems);
			// it stops the game's time until it is read
			WaitFor(DialogNext, 0.5f);
			CloseDialog();
		}

		/// <summary> in the Create scene: the first starting creature, the nickname, the dialogs closed; the loading starts </summary>
		public void CreateUser(string nickname)
		{
			CloseDialog();
			Do("click CreateSceneUI/8_SelectButton");
			CloseDialog();
			Do("type CreateSceneUI/9_InputSmallPopup/2_InputGroup/Input " + nickname);
			Do("click CreateSceneUI/9_InputSmallPopup/3_DoneButton");
			Require(WaitFor(DialogNext, 30f), "no answer to INIT_USER");
			CloseDialog();
		}

		/// <summary> clicks the dialog box on to its end </summary>
		public void CloseDialog()
		{
			for (int i = 0; i < 20 && GameObject.Find(DialogNext) != null; i++)
			{
				Do("click " + DialogNext);
			}
		}

		void Require(bool condition, string what)
		{
			if (!condition)
			{
				throw new InvalidOperationException(what + "; the screen:\n" + Show());
			}
		}

		public void Dispose()
		{
			EngineLoop.Reset();
			if (Server != null)
			{
				Server.Stop();
			}
			foreach (string name in _settings)
			{
				Environment.SetEnvironmentVariable(name, null);
			}
			try
			{
				Directory.Delete(DataPath, true);
			}
			catch (IOException)
			{
			}
		}

		// the game's static fields (singletons, scene state, settings read at start ...) back to their initial values,
		// as a new process has them: each is cleared, then the type's static initializer runs again
		static void FreshStatics()
		{
			Assembly game = typeof(SceneChanger).Assembly;
			HashSet<Type> types = new HashSet<Type>();
			foreach (Type type in game.GetTypes())
			{
				if (!type.ContainsGenericParameters)
				{
					types.Add(type);
				}
				for (Type b = type.BaseType; b != null; b = b.BaseType)
				{
					if (b.IsConstructedGenericType && !b.ContainsGenericParameters && b.Assembly == game)
					{
						types.Add(b);
					}
				}
			}
			foreach (Type type in types)
			{
				bool cleared = false;
				foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (field.IsLiteral || field.IsInitOnly)
					{
						continue;
					}
					field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
					cleared = true;
				}
				if (cleared && type.TypeInitializer != null)
				{
					// (TypeInitializer.Invoke does not run an initializer that has run)
					((delegate*<void>)type.TypeInitializer.MethodHandle.GetFunctionPointer())();
				}
			}
		}
	}

	/// <summary> the stand-in's log of commands: its threads write it under a lock on it, a test reads it under the same </summary>
	public sealed class ServerLog : StringWriter
	{
		public override string ToString()
		{
			lock (this)
			{
				return base.ToString();
			}
		}
	}
}
