using System;
using System.Collections.Generic;
using System.IO;
using Creatures.Host;
using UnityEngine;
using Xunit;

// the engine stand-in and the game keep static state: one test at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Creatures.Tests
{
	// The program as a player starts it: a fresh data folder, scene 0, frames, and the host's typed commands.
	// Settings go in as the start reads them (environment), and are cleared again at the end.
	public sealed class Game : IDisposable
	{
		public readonly string DataPath;
		readonly List<string> _settings = new List<string>();

		public Game(params string[] settings)
		{
			DataPath = Path.Combine(Path.GetTempPath(), "creatures-test-" + Guid.NewGuid().ToString("N"));
			for (int i = 0; i + 1 < settings.Length; i += 2)
			{
				Environment.SetEnvironmentVariable(settings[i], settings[i + 1]);
				_settings.Add(settings[i]);
			}
			EngineLoop.Reset();
			Program.Start(DataPath);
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
			for (float t = 0; t < seconds; t += EngineLoop.FrameTime)
			{
				if (GameObject.Find(path) != null)
				{
					return true;
				}
				Program.Wait(EngineLoop.FrameTime);
			}
			return GameObject.Find(path) != null;
		}

		public void Dispose()
		{
			EngineLoop.Reset();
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
	}
}
