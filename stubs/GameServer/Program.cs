// Stand-in servers: the console program. Ports from the arguments (--login --game --chat --arena --http N), else from
// the environment (CREATURES_LOGIN_SERVER_PORT, the same setting the client reads, and CREATURES_GAME_SERVER_PORT,
// CREATURES_CHAT_SERVER_PORT, CREATURES_ARENA_SERVER_PORT, CREATURES_HTTP_PORT), else 20100-20103 and 20180.
// --data DIR / CREATURES_SERVER_DATA: the seed; --patch DIR / CREATURES_PATCH_DIR: the files served.
// Prints "ready: ..." once it listens; runs until stopped (Ctrl+C or a signal).
using System;
using System.Threading;

namespace GameServer
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			Ports ports = Ports.Defaults();
			ports.Login = Setting(args, "--login", "CREATURES_LOGIN_SERVER_PORT", ports.Login);
			ports.Game = Setting(args, "--game", "CREATURES_GAME_SERVER_PORT", ports.Game);
			ports.Chat = Setting(args, "--chat", "CREATURES_CHAT_SERVER_PORT", ports.Chat);
			ports.Arena = Setting(args, "--arena", "CREATURES_ARENA_SERVER_PORT", ports.Arena);
			ports.Http = Setting(args, "--http", "CREATURES_HTTP_PORT", ports.Http);

			StandInServer server = new StandInServer(Argument(args, "--data"), Argument(args, "--patch"));
			Ports bound = server.Start(ports);
			Console.WriteLine("ready: " + bound);

			ManualResetEvent stop = new ManualResetEvent(false);
			Console.CancelKeyPress += (sender, e) =>
			{
				e.Cancel = true;
				stop.Set();
			};
			AppDomain.CurrentDomain.ProcessExit += (sender, e) => stop.Set();
			stop.WaitOne();
			server.Stop();
			return 0;
		}

		static string Argument(string[] args, string name)
		{
			for (int i = 0; i + 1 < args.Length; i++)
			{
				if (args[i] == name)
				{
					return args[i + 1];
				}
			}
			return null;
		}

		static int Setting(string[] args, string name, string environment, int fallback)
		{
			string value = Argument(args, name) ?? Environment.GetEnvironmentVariable(environment);
			return string.IsNullOrEmpty(value) ? fallback : int.Parse(value);
		}
	}
}
