// Stand-in servers: one client connection to one of the four servers. Reads frames, answers the transport's own
// messages (Connect → JOIN_SERVER_COMPLETE, heartbeats) and hands every other frame to the server's commands.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace GameServer
{
	public sealed class Session
	{
		readonly StandInServer _server;
		readonly Socket _socket;
		readonly NetworkStream _stream;
		readonly object _sendLock = new object();
		bool _closed;

		public ServerKind Kind { get; private set; }
		public int HostId { get; private set; }

		/// <summary> set by the login command of this server (SERVER_LOGIN, CHATTING_LOGIN, ARENA_LOGIN) </summary>
		public bool IsLoggedIn { get; set; }

		/// <summary> the duel this arena connection logged into </summary>
		public int DuelId { get; set; }

		public StandInServer Server
		{
			get { return _server; }
		}

		internal Session(StandInServer server, ServerKind kind, int hostId, Socket socket)
		{
			_server = server;
			Kind = kind;
			HostId = hostId;
			_socket = socket;
			_socket.NoDelay = true;
			_stream = new NetworkStream(socket, false);
		}

		internal void Run()
		{
			Thread thread = new Thread(ReadLoop);
			thread.IsBackground = true;
			thread.Name = Kind + " session " + HostId;
			thread.Start();
		}

		void ReadLoop()
		{
			byte[] header = new byte[Frame.HeaderSize];
			try
			{
				while (true)
				{
					_stream.ReadExactly(header, 0, header.Length);
					int size = Frame.ReadInt32(header, 0);
					int rmiId = Frame.ReadInt32(header, 8);
					if (size < Frame.HeaderSize)
					{
						throw new InvalidDataException("frame size " + size);
					}
					byte[] body = new byte[size - Frame.HeaderSize];
					_stream.ReadExactly(body, 0, body.Length);
					Receive(rmiId, body);
				}
			}
			catch (Exception e)
			{
				if (!_closed && !(e is EndOfStreamException) && !(e is IOException) && !(e is ObjectDisposedException))
				{
					_server.Write(Kind, "session " + HostId + " failed: " + e);
				}
			}
			Close();
		}

		void Receive(int rmiId, byte[] body)
		{
			switch (rmiId)
			{
				case Frame.Connect:
					{
						Internal.Connect connect = Internal.Connect.Deserialize(body);
						_server.Write(Kind, "connect " + HostId + " (protocol " + connect.ProtocolVersion + ")");

						IPEndPoint remote = (IPEndPoint)_socket.RemoteEndPoint;
						Internal.JoinServerComplete join = new Internal.JoinServerComplete();
						join.ErrorCode = 0;
						join.HostId = HostId;
						join.Address = "127.0.0.1";
						join.Port = remote.Port;
						Send((int)Internal.S2CCommand.JOIN_SERVER_COMPLETE, Frame.Bytes(join));
					}
					break;

				case Frame.HeartBeat:
					break;

				default:
					_server.Dispatch(this, rmiId, body);
					break;
			}
		}

		public void Send(int rmiId, creatures.Response response)
		{
			Send(rmiId, Frame.Bytes(response));
		}

		public void Send(int rmiId, byte[] body)
		{
			// one write a frame: the client reads a header in one receive
			byte[] frame = Frame.Build(rmiId, body);
			lock (_sendLock)
			{
				if (_closed)
				{
					return;
				}
				try
				{
					_stream.Write(frame, 0, frame.Length);
				}
				catch (Exception e)
				{
					if (e is IOException || e is ObjectDisposedException || e is SocketException)
					{
						return;
					}
					throw;
				}
			}
		}

		public void Close()
		{
			lock (_sendLock)
			{
				if (_closed)
				{
					return;
				}
				_closed = true;
			}
			try
			{
				_socket.Shutdown(SocketShutdown.Both);
			}
			catch (Exception)
			{
			}
			_socket.Close();
			_server.Forget(this);
		}
	}
}
