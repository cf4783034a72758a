// Stands in for the game's servers: the login, game, chat and arena servers that the client (NorreNor.NetClient) talks
// to, and the web side (patch files, the Starfall web login, an echo for HTTPHandler), all on 127.0.0.1. Not the real
// server: it keeps one account in memory (seeded from Data/*.json) and answers each command from it (Commands/).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace GameServer
{
	using creatures;

	public enum ServerKind
	{
		Login,
		Game,
		Chat,
		Arena,
	}

	/// <summary> the ports of the four servers and of HTTP; 0 asks for a free port </summary>
	public sealed class Ports
	{
		public int Login;
		public int Game;
		public int Chat;
		public int Arena;
		public int Http;

		public static Ports Defaults()
		{
			return new Ports { Login = 20100, Game = 20101, Chat = 20102, Arena = 20103, Http = 20180 };
		}

		public static Ports Free()
		{
			return new Ports();
		}

		public int Of(ServerKind kind)
		{
			switch (kind)
			{
				case ServerKind.Login: return Login;
				case ServerKind.Game: return Game;
				case ServerKind.Chat: return Chat;
				default: return Arena;
			}
		}

		public override string ToString()
		{
			return "login " + Login + " game " + Game + " chat " + Chat + " arena " + Arena + " http " + Http;
		}
	}

	public sealed class StandInServer
	{
		readonly Dictionary<ServerKind, Dictionary<int, Action<Call>>> _commands;
		readonly Dictionary<ServerKind, TcpListener> _listeners = new Dictionary<ServerKind, TcpListener>();
		readonly List<Session> _sessions = new List<Session>();
		readonly WebSide _web;
		int _nextHostId;

		/// <summary> the account every command reads and changes (change it from a test inside lock (server.Account)) </summary>
		public Account Account { get; private set; }

		/// <summary> the ports bound by Start </summary>
		public Ports Ports { get; private set; }

		/// <summary> one line for each command, connection and push (Console by default; null for none) </summary>
		public TextWriter Log { get; set; }

		/// <param name="dataFolder">the seed (Data/*.json); default Folders.Data</param>
		/// <param name="patchFolder">the files served over HTTP; default Folders.Patch</param>
		public StandInServer(string dataFolder = null, string patchFolder = null)
		{
			Log = Console.Out;
			Account = Account.Load(dataFolder ?? Folders.Data);
			_commands = CommandTable.Build();
			_web = new WebSide(this, patchFolder ?? Folders.Patch);
		}

		/// <summary> listens on 127.0.0.1; returns the ports bound (a 0 becomes a free port) </summary>
		public Ports Start(Ports ports)
		{
			Ports bound = new Ports();
			foreach (ServerKind kind in Enum.GetValues(typeof(ServerKind)))
			{
				TcpListener listener = new TcpListener(IPAddress.Loopback, ports.Of(kind));
				listener.Start();
				_listeners[kind] = listener;
				int port = ((IPEndPoint)listener.LocalEndpoint).Port;
				switch (kind)
				{
					case ServerKind.Login: bound.Login = port; break;
					case ServerKind.Game: bound.Game = port; break;
					case ServerKind.Chat: bound.Chat = port; break;
					case ServerKind.Arena: bound.Arena = port; break;
				}
				ServerKind acceptKind = kind;
				Thread thread = new Thread(() => AcceptLoop(acceptKind, listener));
				thread.IsBackground = true;
				thread.Name = kind + " accept";
				thread.Start();
			}
			bound.Http = _web.Start(ports.Http);
			Ports = bound;
			return bound;
		}

		public void Stop()
		{
			foreach (TcpListener listener in _listeners.Values)
			{
				listener.Stop();
			}
			_listeners.Clear();
			_web.Stop();
			foreach (Session session in Sessions(null))
			{
				session.Close();
			}
		}

		/// <summary> sends a push (an S2C_Command with a Response) to every connection of that server; returns how many </summary>
		public int Push(ServerKind kind, S2C_Command command, Response body)
		{
			return Push(kind, (int)command, body);
		}

		public int Push(ServerKind kind, int rmiId, Response body)
		{
			List<Session> sessions = Sessions(kind);
			byte[] bytes = Frame.Bytes(body);
			foreach (Session session in sessions)
			{
				session.Send(rmiId, bytes);
			}
			Write(kind, "push " + Name(rmiId) + " to " + sessions.Count);
			return sessions.Count;
		}

		/// <summary> the test hook of the receipt check (WebSide): that store product's receipts are found paid (nothing in the game or the host calls it) </summary>
		public void TestSetReceiptPaid(string productId, bool isPaid = true)
		{
			_web.SetReceiptPaid(productId, isPaid);
		}

		public int CountSessions(ServerKind kind)
		{
			return Sessions(kind).Count;
		}

		/// <summary> the open connections (of one server, or of all for null) </summary>
		public List<Session> Sessions(ServerKind? kind)
		{
			lock (_sessions)
			{
				return _sessions.FindAll(s => kind == null || s.Kind == kind);
			}
		}

		void AcceptLoop(ServerKind kind, TcpListener listener)
		{
			while (true)
			{
				Socket socket;
				try
				{
					socket = listener.AcceptSocket();
				}
				catch (Exception)
				{
					return;     // stopped
				}
				Session session = new Session(this, kind, Interlocked.Increment(ref _nextHostId), socket);
				lock (_sessions)
				{
					_sessions.Add(session);
				}
				session.Run();
			}
		}

		internal void Forget(Session session)
		{
			lock (_sessions)
			{
				_sessions.Remove(session);
			}
			Write(session.Kind, "disconnect " + session.HostId);
		}

		internal void Dispatch(Session session, int rmiId, byte[] body)
		{
			Call call = new Call();
			call.Server = this;
			call.Session = session;
			call.Command = (C2S_Command)rmiId;
			call.Response = new Response();
			call.Response.error_code = (int)ErrorCode.kOk;

			Action<Call> handler;
			if (!_commands[session.Kind].TryGetValue(rmiId, out handler))
			{
				// a command no area answers yet: an error the client shows, and a line here
				Write(session.Kind, "no command for " + Name(rmiId) + ": answered " + ErrorCode.kNoResponse);
				call.Fail(ErrorCode.kNoResponse);
				session.Send(rmiId, call.Response);
				return;
			}

			try
			{
				call.Request = Frame.ReadRequest(body);
				call.Response.serial = call.Request.serial;
				lock (Account)
				{
					handler(call);
				}
			}
			catch (Exception e)
			{
				Write(session.Kind, Name(rmiId) + " failed: " + e);
				call.NoAnswer = false;
				call.Response = new Response();
				call.Fail(ErrorCode.kNoResponse);
			}

			if (!call.NoAnswer)
			{
				session.Send(rmiId, call.Response);
				Write(session.Kind, Name(rmiId) + " -> " + (ErrorCode)call.Response.error_code);
			}
			else
			{
				Write(session.Kind, Name(rmiId));
			}
		}

		internal void Write(ServerKind kind, string line)
		{
			Write(kind.ToString().ToLowerInvariant(), line);
		}

		internal void Write(string place, string line)
		{
			TextWriter log = Log;
			if (log != null)
			{
				lock (log)
				{
					log.WriteLine("[" + place + "] " + line);
				}
			}
		}

		static string Name(int rmiId)
		{
			if (Enum.IsDefined(typeof(C2S_Command), rmiId))
			{
				return ((C2S_Command)rmiId).ToString();
			}
			if (Enum.IsDefined(typeof(S2C_Command), rmiId))
			{
				return ((S2C_Command)rmiId).ToString();
			}
			return rmiId.ToString();
		}
	}
}
