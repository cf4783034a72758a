// Stand-in servers: the commands. Each file under Commands/ holds the commands of one area as static methods
// marked [Command(server, command)]; they are found by reflection when the server starts, so an area adds its
// commands by adding a file. A command gets a Call: the request, the answer to fill (error code 0 to start with,
// sent back under the same rmi id when the method returns) and the account.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace GameServer
{
	using creatures;

	[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
	public sealed class CommandAttribute : Attribute
	{
		public ServerKind Server { get; private set; }
		public C2S_Command Command { get; private set; }

		public CommandAttribute(ServerKind server, C2S_Command command)
		{
			Server = server;
			Command = command;
		}
	}

	public sealed class Call
	{
		public StandInServer Server { get; internal set; }
		public Session Session { get; internal set; }
		public C2S_Command Command { get; internal set; }
		public Request Request { get; internal set; }

		/// <summary> the answer, sent with the command's rmi id after the method returns </summary>
		public Response Response { get; internal set; }

		/// <summary> set when the command answers with something else than its Response (or not at all) </summary>
		public bool NoAnswer { get; set; }

		public Account Account
		{
			get { return Server.Account; }
		}

		/// <summary> answers with this error code (the client shows it as an error popup) </summary>
		public void Fail(ErrorCode errorCode)
		{
			Response.error_code = (int)errorCode;
		}

		/// <summary> sends the answer now, before the pushes that follow it </summary>
		public void AnswerNow()
		{
			Session.Send((int)Command, Response);
			NoAnswer = true;
		}
	}

	public static class CommandTable
	{
		/// <summary> every [Command] method of this assembly, by server and command </summary>
		public static Dictionary<ServerKind, Dictionary<int, Action<Call>>> Build()
		{
			Dictionary<ServerKind, Dictionary<int, Action<Call>>> table = new Dictionary<ServerKind, Dictionary<int, Action<Call>>>();
			foreach (ServerKind kind in Enum.GetValues(typeof(ServerKind)))
			{
				table[kind] = new Dictionary<int, Action<Call>>();
			}

			foreach (Type type in typeof(CommandTable).Assembly.GetTypes())
			{
				foreach (MethodInfo method in type.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				{
					foreach (CommandAttribute attribute in method.GetCustomAttributes<CommandAttribute>())
					{
						Action<Call> handler = (Action<Call>)Delegate.CreateDelegate(typeof(Action<Call>), method);
						Dictionary<int, Action<Call>> commands = table[attribute.Server];
						if (commands.ContainsKey((int)attribute.Command))
						{
							throw new InvalidOperationException(attribute.Server + " " + attribute.Command + " has two commands: "
								+ commands[(int)attribute.Command].Method.DeclaringType.Name + "." + commands[(int)attribute.Command].Method.Name
								+ " and " + type.Name + "." + method.Name);
						}
						commands.Add((int)attribute.Command, handler);
					}
				}
			}
			return table;
		}
	}
}
