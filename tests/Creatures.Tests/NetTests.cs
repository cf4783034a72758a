using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using Creatures.Host;
using NorreNor;
using UnityEngine;
using Xunit;

namespace Creatures.Tests
{
	// S10: the protocol codec, through the routines the client uses (Request.Serialize to send, Response.Deserialize(byte[])
	// on receipt; the server's side of each the other way round)
	public class ProtocolCodecTests
	{
		[Fact]
		public void EveryFieldOfResponseAndRequestRoundTripsWithNestedLists()
		{
			creatures.Response response = (creatures.Response)Filler.Fill(typeof(creatures.Response), 0);
			byte[] bytes;
			using (MemoryStream stream = new MemoryStream())
			{
				creatures.Response.Serialize(stream, response);
				bytes = stream.ToArray();
			}
			List<string> differences = new List<string>();
			Filler.Compare("Response", response, creatures.Response.Deserialize(bytes), differences);

			creatures.Request request = (creatures.Request)Filler.Fill(typeof(creatures.Request), 0);
			using (MemoryStream stream = new MemoryStream())
			{
				creatures.Request.Serialize(stream, request);
				bytes = stream.ToArray();
			}
			using (MemoryStream stream = new MemoryStream())
			{
				// the generated reader of Request takes a length-delimited message
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)bytes.Length);
				stream.Write(bytes, 0, bytes.Length);
				stream.Position = 0;
				creatures.Request read = new creatures.Request();
				creatures.Request.DeserializeLengthDelimited(stream, read);
				Filler.Compare("Request", request, read, differences);
			}

			Assert.True(differences.Count == 0, string.Join("\n", differences));
		}

		[Fact]
		public void NegativeNumbersAndUnknownFieldsAreRead()
		{
			creatures.Response response = new creatures.Response();
			response.error_code = -1;
			response.server_gem = -5;
			byte[] bytes;
			using (MemoryStream stream = new MemoryStream())
			{
				// a field this client does not know (number 2000, varint) comes first and is skipped
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, 2000u << 3);
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, 12345);
				creatures.Response.Serialize(stream, response);
				bytes = stream.ToArray();
			}
			creatures.Response read = creatures.Response.Deserialize(bytes);
			Assert.Equal(-1, read.error_code);
			Assert.Equal(-5, read.server_gem);
		}
	}

	// the rules the connection rests on: NorreNor.NetClient's frames (20-byte big-endian header, then the body) both ways,
	// the heartbeat, and which ends of a connection it reports (a server's close, not its own Disconnect)
	public class TransportTests : IDisposable
	{
		readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 0);
		readonly Recorder _events = new Recorder();
		NetClient _client;

		public TransportTests()
		{
			EngineLoop.Reset();
			_listener.Start();
			_client = new GameObject("client").AddComponent<NetClient>();
			_client.event_delegate = _events;
			_client.AttachStub(_events);
		}

		public void Dispose()
		{
			_client.Disconnect();
			_listener.Stop();
			EngineLoop.Reset();
		}

		Socket Connect()
		{
			_client.Connect("127.0.0.1", ((IPEndPoint)_listener.LocalEndpoint).Port, "1.19.0");
			_listener.Server.ReceiveTimeout = 5000;
			Socket server = _listener.AcceptSocket();
			server.ReceiveTimeout = 5000;
			return server;
		}

		[Fact]
		public void FramesAreBigEndianBothWaysWithHeartbeats()
		{
			_client.heartbeat_time_millisec = 100;
			Socket server = Connect();

			// Internal.Connect {ProtocolVersion "1.19.0"} as rmi 100, then heartbeats (rmi 101, {Serial 0})
			Assert.Equal("0000001C 00000000 00000064 00000000 00000001 0A06312E31392E30", Hex(Receive(server, 28)));
			Assert.Equal("00000016 00000000 00000065 00000000 00000001 0800", Hex(Receive(server, 22)));

			// the join reply, a message with no body and one whose header and body come in pieces
			Internal.JoinServerComplete join = new Internal.JoinServerComplete();
			join.HostId = 7;
			join.Address = "127.0.0.1";
			join.Port = 4321;
			MemoryStream body = new MemoryStream();
			Internal.JoinServerComplete.Serialize(body, join);
			byte[] joinFrame = Frame((int)Internal.S2CCommand.JOIN_SERVER_COMPLETE, body.ToArray());
			byte[] empty = Frame(8001, new byte[0]);
			byte[] big = Frame(5010, Encoding.UTF8.GetBytes(new string('x', 3000)));
			server.Send(Join(joinFrame, empty, Sub(big, 0, 10)));
			System.Threading.Thread.Sleep(50);
			server.Send(Sub(big, 10, 1000));
			System.Threading.Thread.Sleep(50);
			server.Send(Sub(big, 1010, big.Length - 1010));

			Assert.True(Pump(() => _events.Messages.Count == 2), "messages: " + string.Join(", ", _events.Messages));
			Assert.Equal(NorreNor.ErrorCode.kOk, _events.Joined);
			Assert.Equal(7, _client.client_info.host_id);
			Assert.Equal(new IPEndPoint(IPAddress.Loopback, 4321), _client.client_info.remote_endpoint);
			Assert.Equal("8001:0", _events.Messages[0]);
			Assert.Equal("5010:3000", _events.Messages[1]);
			Assert.Null(_events.Left);
			server.Close();
		}

		[Fact]
		public void AServersCloseIsReportedButItsOwnDisconnectIsNot()
		{
			Socket server = Connect();
			Receive(server, 28);
			_client.Disconnect();
			System.Threading.Thread.Sleep(100);
			_client.UpdateExeception();
			Assert.Null(_events.Left);
			Assert.Equal(ConnectionState.kDisconnected, _client.connection_state);

			server = Connect();
			Receive(server, 28);
			server.Close();
			Assert.True(Pump(() => _events.Left != null), "the close was not reported");
			Assert.Equal(ConnectionState.kDisconnected, _client.connection_state);
		}

		// the main thread's part of the connection (what NetHandler.Update does each frame) until the condition holds
		bool Pump(Func<bool> condition)
		{
			for (int i = 0; i < 200 && !condition(); i++)
			{
				IEnumerator frame = _client.FrameMove();
				while (frame.MoveNext())
				{
				}
				_client.UpdateExeception();
				System.Threading.Thread.Sleep(10);
			}
			return condition();
		}

		internal static byte[] Frame(int rmiId, byte[] body)
		{
			MemoryStream frame = new MemoryStream();
			foreach (int value in new int[] { 20 + body.Length, 0, rmiId, 0, 1 })
			{
				frame.Write(new byte[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value }, 0, 4);
			}
			frame.Write(body, 0, body.Length);
			return frame.ToArray();
		}

		static byte[] Receive(Socket socket, int count)
		{
			byte[] buffer = new byte[count];
			for (int read = 0; read < count; )
			{
				int n = socket.Receive(buffer, read, count - read, SocketFlags.None);
				Assert.True(n > 0, "the connection closed");
				read += n;
			}
			return buffer;
		}

		static byte[] Join(params byte[][] parts)
		{
			MemoryStream all = new MemoryStream();
			foreach (byte[] part in parts)
			{
				all.Write(part, 0, part.Length);
			}
			return all.ToArray();
		}

		static byte[] Sub(byte[] bytes, int start, int count)
		{
			byte[] part = new byte[count];
			Array.Copy(bytes, start, part, 0, count);
			return part;
		}

		static string Hex(byte[] bytes)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < bytes.Length; i++)
			{
				if (i > 0 && i % 4 == 0 && i <= 20)
				{
					sb.Append(' ');
				}
				sb.Append(bytes[i].ToString("X2"));
			}
			return sb.ToString();
		}

		sealed class Recorder : INetClientEvent, IRmiStub
		{
			public readonly List<string> Messages = new List<string>();
			public NorreNor.ErrorCode? Joined;
			public string Left;

			public void OnJoinServerComplete(NorreNor.ErrorCode error_code) { Joined = error_code; }
			public void OnLeaveServer(string error_info) { Left = error_info; }
			public void OnError(string error_info) { }
			public void OnWarning(string error_info) { }
			public void OnInfomation(string error_info) { }
			public void OnException(string error_info) { }
			public void OnNoRmiProcessed(int rmi_id) { }

			public bool ProcessReceivedMessage(ReceivedMessage received)
			{
				Messages.Add(received.rmi_id + ":" + received.buffer_size);
				return true;
			}
		}
	}

	// S11: HTTPHandler's GET and POST reach the stand-in's /echo and its answer comes back to the caller; a missing page
	// is an error that the caller does not get
	public class HttpTests
	{
		[Fact]
		public void GetAndPostReachTheServerAndTheAnswerComesBack()
		{
			GameServer.StandInServer server = new GameServer.StandInServer();
			server.Log = null;
			string web = "http://127.0.0.1:" + server.Start(GameServer.Ports.Free()).Http + "/";
			try
			{
				EngineLoop.Reset();
				Dictionary<int, string> answers = new Dictionary<int, string>();
				HTTPHandler http = MonoSingleton<HTTPHandler>.instance;
				http._responseDelegate = (id, www) => answers[id] = www.text;

				http.Get(1, web + "echo?user=7&item=a%20b");
				http.Post(2, web + "echo/verify", new Dictionary<string, string> { { "receipt", "r 1&2=3" }, { "nick", "한글" } });
				http.Get(3, web + "no-such-page");
				for (int i = 0; i < 300 && answers.Count < 2; i++)
				{
					Program.Wait(EngineLoop.FrameTime);
				}
				Program.Wait(0.5f);

				Assert.Contains("\"method\":\"GET\"", answers[1]);
				Assert.Contains("\"query\":{\"user\":\"7\",\"item\":\"a b\"}", answers[1]);
				Assert.Contains("\"method\":\"POST\",\"path\":\"/echo/verify\"", answers[2]);
				Assert.Contains("\"form\":{\"receipt\":\"r 1&2=3\",\"nick\":\"한글\"}", answers[2]);
				Assert.False(answers.ContainsKey(3));
			}
			finally
			{
				server.Stop();
				EngineLoop.Reset();
			}
		}
	}

	// fills a generated message with distinct values in every field (nested messages and lists of two) and compares two
	static class Filler
	{
		const int MaxDepth = 3;
		static int s_counter;

		public static object Fill(Type type, int depth)
		{
			object instance = Activator.CreateInstance(type, true);
			foreach (PropertyInfo property in Properties(type))
			{
				object value = Value(property.PropertyType, depth);
				if (value != null)
				{
					property.SetValue(instance, value);
				}
			}
			return instance;
		}

		static IEnumerable<PropertyInfo> Properties(Type type)
		{
			foreach (PropertyInfo property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
			{
				if (property.CanRead && property.CanWrite && property.GetIndexParameters().Length == 0)
				{
					yield return property;
				}
			}
		}

		static bool IsMessage(Type type)
		{
			return type.IsClass && type != typeof(string) && (type.Namespace == "creatures" || type.Namespace == "Internal");
		}

		static object Value(Type type, int depth)
		{
			int n = ++s_counter;
			if (type == typeof(int)) return n;
			if (type == typeof(uint)) return (uint)n;
			if (type == typeof(long)) return 5000000000L + n;
			if (type == typeof(ulong)) return 5000000000UL + (ulong)n;
			if (type == typeof(bool)) return true;
			if (type == typeof(string)) return "s" + n + " 한글";
			if (type == typeof(byte[])) return new byte[] { 1, (byte)n, 255 };
			if (type == typeof(float)) return n + 0.5f;
			if (type == typeof(double)) return n + 0.25;
			if (type.IsEnum)
			{
				Array values = Enum.GetValues(type);
				return values.GetValue(n % values.Length);
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				Type element = type.GetGenericArguments()[0];
				object first = Value(element, depth);
				if (first == null)
				{
					return null;
				}
				IList list = (IList)Activator.CreateInstance(type);
				list.Add(first);
				list.Add(Value(element, depth));
				return list;
			}
			if (IsMessage(type))
			{
				return depth < MaxDepth ? Fill(type, depth + 1) : null;
			}
			return null;
		}

		public static void Compare(string path, object expected, object actual, List<string> differences)
		{
			if (expected == null)
			{
				return;     // not filled: nothing written
			}
			if (actual == null)
			{
				differences.Add(path + ": missing");
				return;
			}
			Type type = expected.GetType();
			if (expected is IList)
			{
				IList a = (IList)expected;
				IList b = (IList)actual;
				if (a.Count != b.Count)
				{
					differences.Add(path + ": " + a.Count + " elements, read " + b.Count);
					return;
				}
				for (int i = 0; i < a.Count; i++)
				{
					Compare(path + "[" + i + "]", a[i], b[i], differences);
				}
				return;
			}
			if (expected is byte[])
			{
				if (!((byte[])expected).AsSpan().SequenceEqual((byte[])actual))
				{
					differences.Add(path + ": bytes differ");
				}
				return;
			}
			if (IsMessage(type))
			{
				foreach (PropertyInfo property in Properties(type))
				{
					Compare(path + "." + property.Name, property.GetValue(expected), property.GetValue(actual), differences);
				}
				return;
			}
			if (!expected.Equals(actual))
			{
				differences.Add(path + ": wrote " + expected + ", read " + actual);
			}
		}
	}

	// a fresh guest in the lobby (every tutorial done; the seed account is a guild member, Data/social.json), with the
	// stand-in servers in this process
	static class NetLobby
	{
		public const string Chat = "UI Root/LayoutRoot/4_ChatView";
		public const string Page = Chat + "/1_ChattingPage";
		public const string Popup = "UI Root/GlobalSystemPopup";

		public static Game Enter()
		{
			GameServer.StandInServer server = new GameServer.StandInServer();
			creatures.Response.MyInfo info = server.Account.MyInfo;
			info.clear_tutorial = new List<bool>();
			for (int i = 0; i < (int)TutorialNo.Count; i++)
			{
				info.clear_tutorial.Add(true);
			}
			Game game = Game.StartServer(server, "CREATURES_SERVICE_NATION", "Global");
			try
			{
				game.EnterLobby();
			}
			catch
			{
				game.Dispose();
				throw;
			}
			return game;
		}

		// a chat line of another user, as the server sends it (the next chat id of the server)
		public static creatures.Response Line(Game game, string writer, string ment)
		{
			creatures.Response push = new creatures.Response();
			push.chat_msg = new creatures.Response.ChatMessage();
			lock (game.Server.Account)
			{
				long chatId = game.Server.Account.Get("last_chat_id", 0L) + 1;
				game.Server.Account.Set("last_chat_id", chatId);
				push.chat_msg.chat_id = chatId;
			}
			push.chat_msg.writer_id = 31002;
			push.chat_msg.writer_name = writer;
			push.chat_msg.ment = ment;
			push.chat_msg.guild_member_level = 3;
			return push;
		}

		public static void Send(Game game, string text, string button)
		{
			game.Do("type " + Page + "/1_ChattingInput " + text);
			game.Do("click " + Page + "/" + button);
		}

		// what show printed, without the indent
		public static string Flat(string shown)
		{
			StringBuilder sb = new StringBuilder();
			foreach (string line in shown.Split('\n'))
			{
				sb.Append(line.Trim()).Append('\n');
			}
			return sb.ToString();
		}

		public static int Count(string text, string part)
		{
			int n = 0;
			for (int i = text.IndexOf(part, StringComparison.Ordinal); i >= 0; i = text.IndexOf(part, i + 1, StringComparison.Ordinal))
			{
				n++;
			}
			return n;
		}
	}

	// S9: the chat server's connection and the lobby's chat view: channel lines of the player and of others (a name opens
	// the player menu), guild chat, the guild chat kept on the device for the next start
	public class ChatTests
	{
		[Fact]
		public void ChannelChatShowsThePlayersLineAndAnotherUsersPush()
		{
			using (Game game = NetLobby.Enter())
			{
				Assert.Equal(1, game.Server.CountSessions(GameServer.ServerKind.Chat));
				game.Do("click " + NetLobby.Chat + "/0_OpenChatButton");
				game.Do("click " + NetLobby.Page + "/11_AllChatButton");

				// a forbidden word is not sent
				NetLobby.Send(game, "이 바보야", "6_FreeEnterChat");
				Assert.Contains("\"" + Localization.Get("Cont_ForbiddenWord") + "\"", game.Show("InstancePopup"));

				NetLobby.Send(game, "안녕하세요", "6_FreeEnterChat");
				string list = NetLobby.Page + "/2_AllChattingList";
				Assert.True(game.WaitUntil(() => game.Show(list).Contains("안녕하세요")), game.Show(list));
				game.Server.Push(GameServer.ServerKind.Chat, creatures.S2C_Command.NOTIFY_CHANNEL_CHAT, NetLobby.Line(game, "초보 모험가", "전체 안녕"));
				Assert.True(game.WaitUntil(() => game.Show(list).Contains("전체 안녕")), game.Show(list));

				string rows = NetLobby.Flat(game.Show(list));
				Assert.Equal(2, NetLobby.Count(rows, "ChatItem(Clone)"));
				Assert.Contains("1_NickName \"Tester\"\n2_Contents \"안녕하세요\"", rows);
				Assert.Contains("1_NickName \"초보 모험가\"\n2_Contents \"전체 안녕\"", rows);
				Assert.DoesNotContain("바보", rows);
				Assert.Equal(1, NetLobby.Count(rows, "8_VisitButton"));     // another user's line only

				// a touch on his name: the menu beside it, and from it his info
				game.Do("click " + list + "/ChatItem(Clone)#2/1_NickName");
				game.Do("click GlobalPopupMenu/PopupMenu(Clone)");
				Assert.True(game.WaitUntil(() => game.Show("UI Root/LayoutRoot/3_ContentView/65_VisitUIView").Contains("2_NickName \"초보 모험가\"")), game.Show());
			}
		}

		[Fact]
		public void GuildChatIsShownAndKeptOnTheDeviceForTheNextStart()
		{
			using (Game game = NetLobby.Enter())
			{
				string list = NetLobby.Page + "/3_GuildChattingList";
				game.Do("click " + NetLobby.Chat + "/0_OpenChatButton");
				NetLobby.Send(game, "길드 안녕", "5_NormalEnterChat");
				Assert.True(game.WaitUntil(() => game.Show(list).Contains("길드 안녕")), game.Show(list));
				game.Server.Push(GameServer.ServerKind.Game, creatures.S2C_Command.NOTIFY_SEND_GUILD_MESSAGE, NetLobby.Line(game, "초보 모험가", "반가워요"));
				Assert.True(game.WaitUntil(() => game.Show(list).Contains("반가워요")), game.Show(list));
				Assert.Contains("10_GuildStatus [icon_guild_member_class_normal]", game.Show(list));

				// the server keeps no guild chat: the lines of the next start come from the device
				game.Restart();
				game.EnterLobby();
				game.Do("click " + NetLobby.Chat + "/0_OpenChatButton");
				Assert.True(game.WaitUntil(() => game.Show(list).Contains("반가워요")), game.Show(list));
				Assert.Contains("길드 안녕", game.Show(list));
			}
		}
	}

	// S8: the connection's upkeep: pushes, error codes and their popups, the reconnect after a drop, restart, logout
	public class ConnectionTests
	{
		[Fact]
		public void PushesOfTheServerReachTheirHandlersAndShow()
		{
			using (Game game = NetLobby.Enter())
			{
				creatures.Response push = new creatures.Response();
				push.server_gem = 4321;
				push.server_vip_point = 10;
				push.server_vip_grade = 2;
				game.Server.Push(GameServer.ServerKind.Game, creatures.S2C_Command.NOTIFY_CHANGE_USER_INFO, push);
				Assert.True(game.WaitUntil(() => game.Show("UI Root/LayoutRoot/1_TopUserInfo").Contains("4,321")), game.Show("UI Root/LayoutRoot/1_TopUserInfo"));

				push = new creatures.Response();
				push.server_notice = new List<creatures.Response.ServerNotice>();
				creatures.Response.ServerNotice notice = new creatures.Response.ServerNotice();
				notice.notice_type = creatures.Response.ServerNotice.NoticeType.POPUP;
				notice.content = "점검 안내";
				notice.remain_time = -1;
				push.server_notice.Add(notice);
				game.Server.Push(GameServer.ServerKind.Game, creatures.S2C_Command.NOTIFY_NEWS, push);
				Assert.True(game.WaitUntil(() => game.Show("InstancePopup").Contains("점검 안내")), game.Show());
			}
		}

		[Fact]
		public void AnErrorCodeShowsItsPopupAndAConnectionErrorRestarts()
		{
			using (Game game = NetLobby.Enter())
			{
				// the server no longer counts the player in the guild: its refusal shows
				lock (game.Server.Account)
				{
					game.Server.Account.MyInfo.guild_id = 0;
				}
				game.Do("click " + NetLobby.Chat + "/0_OpenChatButton");
				NetLobby.Send(game, "길드 안녕", "5_NormalEnterChat");
				Assert.True(game.WaitUntil(() => game.Show(NetLobby.Popup).Contains("\"" + Localization.Get("kNotBelongGuild") + "\"")), game.Show());
				game.Do("click " + NetLobby.Popup + "/00_SystemSmallPopup(Clone)/3_DoneButton");
				Assert.Null(GameObject.Find(NetLobby.Popup + "/00_SystemSmallPopup(Clone)"));

				// an error of the connection's kind (as a full server answers): the player can only start again
				creatures.Response full = new creatures.Response();
				full.error_code = (int)creatures.ErrorCode.kServerFull;
				game.Server.Push(GameServer.ServerKind.Game, (int)creatures.C2S_Command.CHAT, full);
				Assert.True(game.WaitUntil(() => game.Show(NetLobby.Popup).Contains("\"" + Localization.Get("Cont_ConnectError_Restart") + "\"")), game.Show());
				game.Do("click " + NetLobby.Popup + "/00_SystemSmallPopup(Clone)/3_DoneButton");
				Assert.True(game.WaitFor(Game.LoginBox + "/1_GuestLogin", 15f), game.Show());
				Assert.True(game.WaitUntil(() => game.Server.CountSessions(GameServer.ServerKind.Game) == 0
					&& game.Server.CountSessions(GameServer.ServerKind.Chat) == 0));
			}
		}

		[Fact]
		public void ADroppedConnectionIsMadeAgainForTheNextRequest()
		{
			using (Game game = NetLobby.Enter())
			{
				foreach (GameServer.Session session in game.Server.Sessions(null))
				{
					session.Close();
				}
				game.Do("wait 1");
				Assert.Equal(0, game.Server.CountSessions(GameServer.ServerKind.Game));

				game.Do("click " + NetLobby.Chat + "/0_OpenChatButton");
				game.Do("click " + NetLobby.Page + "/11_AllChatButton");
				NetLobby.Send(game, "다시 왔어요", "6_FreeEnterChat");
				Assert.True(game.WaitUntil(() => game.Server.CountSessions(GameServer.ServerKind.Game) == 1
					&& game.Server.CountSessions(GameServer.ServerKind.Chat) == 1), game.Show());
				Assert.True(game.WaitUntil(() => NetSingleton<ChatNetHandler_Clone>.instance.isServerLogin), game.Show());

				// the chat line went out once the game server was logged in again, before the chat server was: the next
				// one comes back through the chat server
				string list = NetLobby.Page + "/2_AllChattingList";
				NetLobby.Send(game, "두 번째", "6_FreeEnterChat");
				Assert.True(game.WaitUntil(() => game.Show(list).Contains("두 번째")), game.Show(list));
			}
		}

		[Fact]
		public void WhileTheServersAreDownTheClientRetriesThenOffersARestart()
		{
			using (Game game = NetLobby.Enter())
			{
				GameServer.Ports ports = game.Server.Ports;
				game.Server.Stop();
				game.Do("wait 1");
				game.Do("click " + NetLobby.Chat + "/0_OpenChatButton");
				game.Do("click " + NetLobby.Page + "/11_AllChatButton");
				NetLobby.Send(game, "여보세요", "6_FreeEnterChat");
				Assert.True(game.WaitUntil(() => game.Show("InstancePopup").Contains("\"" + Localization.Get("Cont_CloseServer01") + "\"")), game.Show());
				game.Do("wait 5");
				Assert.DoesNotContain(Localization.Get("Cont_ConnectError_Restart"), game.Show());

				// back within the 15 s of retries: connected again, no restart
				game.Server.Start(ports);
				Assert.True(game.WaitUntil(() => game.Server.CountSessions(GameServer.ServerKind.Game) == 1), game.Show());
				game.Do("wait 20");
				Assert.DoesNotContain(Localization.Get("Cont_ConnectError_Restart"), game.Show());

				// down for good: after 20 s the player is offered a restart, which goes back to the start
				game.Server.Stop();
				game.Do("wait 1");
				NetLobby.Send(game, "여보세요", "6_FreeEnterChat");
				game.Do("wait 19");
				Assert.DoesNotContain(Localization.Get("Cont_ConnectError_Restart"), game.Show());
				Assert.True(game.WaitUntil(() => game.Show(NetLobby.Popup).Contains("\"" + Localization.Get("Cont_ConnectError_Restart") + "\""), 3f), game.Show());
				game.Do("click " + NetLobby.Popup + "/00_SystemSmallPopup(Clone)/3_DoneButton");
				Assert.True(game.WaitFor(Game.LoginBox + "/1_GuestLogin", 15f), game.Show());
			}
		}

		[Fact]
		public void LogoutForgetsTheAccountAndGoesBackToTheLoginBox()
		{
			using (Game game = NetLobby.Enter())
			{
				string main = "UI Root/LayoutRoot/3_ContentView/1_MainUIView";
				game.Do("click " + main + "/11_BtnMenu");
				game.Do("click " + main + "/15_MenuBox/1_Buttons/9_BtnOption");
				game.Do("click UI Root/LayoutRoot/3_ContentView/84_OptionSettingView/10_AccountBtnGrid/12_LogoutBtn");
				Assert.Contains("\"" + Localization.Get("Title_Logout") + "\"", game.Show(NetLobby.Popup));
				game.Do("click " + NetLobby.Popup + "/00_SystemSmallPopup(Clone)/3_DoneButton");
				Assert.True(game.WaitFor(Game.LoginBox + "/1_GuestLogin", 15f), game.Show());
				Assert.True(game.WaitUntil(() => game.Server.CountSessions(GameServer.ServerKind.Game) == 0));
				Assert.False(File.Exists(Path.Combine(game.DataPath, "accountdata.data")));
			}
		}

		[Fact]
		public void AJoinThatTheServerRefusesIsRetriedThenOffersARestart()
		{
			// a login server that answers each connect with a join that failed (an error code, as a full server's), and
			// leaves the connection open
			TcpListener refusing = new TcpListener(IPAddress.Loopback, 0);
			refusing.Start();
			MemoryStream body = new MemoryStream();
			Internal.JoinServerComplete refused = new Internal.JoinServerComplete();
			refused.ErrorCode = 1;
			refused.Address = "127.0.0.1";
			Internal.JoinServerComplete.Serialize(body, refused);
			byte[] frame = TransportTests.Frame((int)Internal.S2CCommand.JOIN_SERVER_COMPLETE, body.ToArray());
			List<Socket> joins = new List<Socket>();
			System.Threading.Thread accept = new System.Threading.Thread(() =>
			{
				while (true)
				{
					Socket socket;
					try
					{
						socket = refusing.AcceptSocket();
					}
					catch (Exception)
					{
						return;     // the test is over
					}
					try
					{
						NetworkStream stream = new NetworkStream(socket);
						byte[] header = new byte[20];
						stream.ReadExactly(header);
						stream.ReadExactly(new byte[IPAddress.NetworkToHostOrder(BitConverter.ToInt32(header, 0)) - 20]);     // Internal.Connect
						stream.Write(frame, 0, frame.Length);
						lock (joins)
						{
							joins.Add(socket);
						}
					}
					catch (IOException)
					{
						socket.Close();     // a connection that the client dropped before its join
					}
				}
			});
			accept.IsBackground = true;
			accept.Start();
			try
			{
				using (Game game = new Game("CREATURES_SERVICE_NATION", "Global", "CREATURES_LOGIN_SERVER_PORT", ((IPEndPoint)refusing.LocalEndpoint).Port.ToString()))
				{
					Assert.True(game.WaitFor(Game.LoginBox + "/1_GuestLogin", 30f), game.Show());
					game.Do("click " + Game.LoginBox + "/1_GuestLogin");

					// the player is told, and the client tries again while the server keeps refusing
					Assert.True(game.WaitUntil(() => game.Show("InstancePopup").Contains("\"" + Localization.Get("Cont_CloseServer01") + "\"")), game.Show());
					Assert.True(game.WaitUntil(() => { lock (joins) { return joins.Count >= 2; } }, 15f));
					Assert.DoesNotContain(Localization.Get("Cont_ConnectError_Restart"), game.Show());

					// after 20 s the player is offered a restart, which goes back to the start
					Assert.True(game.WaitUntil(() => game.Show().Contains("\"" + Localization.Get("Cont_ConnectError_Restart") + "\""), 20f), game.Show());
					game.Do("click GlobalSystemPopup/00_SystemSmallPopup(Clone)/3_DoneButton");
					Assert.True(game.WaitFor(Game.LoginBox + "/1_GuestLogin", 15f), game.Show());
				}
			}
			finally
			{
				refusing.Stop();
				lock (joins)
				{
					foreach (Socket socket in joins)
					{
						socket.Close();
					}
				}
			}
		}
	}
}
