// Stand-in servers: the client's wire format (NorreNor.NetClient). A frame is a 20-byte header of five big-endian
// int32 (size of the whole frame, encryption, rmi id, sender, receiver) and then a protobuf body with no length prefix.
using System;
using System.IO;
using SilentOrbit.ProtocolBuffers;

namespace GameServer
{
	public static class Frame
	{
		public const int HeaderSize = 20;

		// rmi ids of the transport itself (client → server)
		public const int Connect = 100;
		public const int HeartBeat = 101;

		public static byte[] Build(int rmiId, byte[] body)
		{
			byte[] frame = new byte[HeaderSize + body.Length];
			WriteInt32(frame, 0, frame.Length);
			WriteInt32(frame, 4, 0);        // EncryptionMode.kNone: nothing is encrypted
			WriteInt32(frame, 8, rmiId);
			WriteInt32(frame, 12, 0);       // sender: the server
			WriteInt32(frame, 16, 1);       // receiver: the client
			Buffer.BlockCopy(body, 0, frame, HeaderSize, body.Length);
			return frame;
		}

		public static int ReadInt32(byte[] buffer, int offset)
		{
			return (buffer[offset] << 24) | (buffer[offset + 1] << 16) | (buffer[offset + 2] << 8) | buffer[offset + 3];
		}

		static void WriteInt32(byte[] buffer, int offset, int value)
		{
			buffer[offset] = (byte)(value >> 24);
			buffer[offset + 1] = (byte)(value >> 16);
			buffer[offset + 2] = (byte)(value >> 8);
			buffer[offset + 3] = (byte)value;
		}

		/// <summary> a request body as the client's Request.Serialize wrote it </summary>
		public static creatures.Request ReadRequest(byte[] body)
		{
			// the generated reader of Request takes a length-delimited message only
			using (MemoryStream stream = new MemoryStream())
			{
				ProtocolParser.WriteUInt32(stream, (uint)body.Length);
				stream.Write(body, 0, body.Length);
				stream.Position = 0;
				creatures.Request request = new creatures.Request();
				creatures.Request.DeserializeLengthDelimited(stream, request);
				return request;
			}
		}

		public static byte[] Bytes(creatures.Response response)
		{
			using (MemoryStream stream = new MemoryStream())
			{
				creatures.Response.Serialize(stream, response);
				return stream.ToArray();
			}
		}

		public static byte[] Bytes(Internal.JoinServerComplete join)
		{
			using (MemoryStream stream = new MemoryStream())
			{
				Internal.JoinServerComplete.Serialize(stream, join);
				return stream.ToArray();
			}
		}
	}
}
