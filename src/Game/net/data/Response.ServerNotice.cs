using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using SilentOrbit.ProtocolBuffers;

namespace creatures
{
	public partial class Response
	{
		// a notice from the server
		[Serializable]
		public partial class ServerNotice
		{
			public enum NoticeType
			{
				MAINTENANCE = 1,
				POPUP = 2,
			}

			public const int notice_typeFieldID = 1;
			public const int contentFieldID = 2;
			public const int remain_timeFieldID = 3;
			public const int urlFieldID = 4;
			public const int activeFieldID = 5;

			public NoticeType notice_type { get; set; }
			public string content { get; set; }
			public int remain_time { get; set; }
			public string url { get; set; }
			public bool active { get; set; }

			public ServerNotice()
			{
			}

			public static ServerNotice Deserialize(Stream stream)
			{
				var instance = new ServerNotice();
				Deserialize(stream, instance);
				return instance;
			}

			public static ServerNotice DeserializeLengthDelimited(Stream stream)
			{
				var instance = new ServerNotice();
				DeserializeLengthDelimited(stream, instance);
				return instance;
			}

			public static ServerNotice DeserializeLength(Stream stream, int length)
			{
				var instance = new ServerNotice();
				DeserializeLength(stream, length, instance);
				return instance;
			}

			public static ServerNotice Deserialize(byte[] buffer)
			{
				var instance = new ServerNotice();
				using (var ms = new MemoryStream(buffer))
					Deserialize(ms, instance);
				return instance;
			}

			public static ServerNotice Deserialize(byte[] buffer, ServerNotice instance)
			{
				using (var ms = new MemoryStream(buffer))
					Deserialize(ms, instance);
				return instance;
			}

			public static ServerNotice Deserialize(Stream stream, ServerNotice instance)
			{
				while (true)
				{
					int keyByte = stream.ReadByte();
					if (keyByte == -1)
						break;
					ReadField(stream, keyByte, instance);
				}
				return instance;
			}

			public static ServerNotice DeserializeLengthDelimited(Stream stream, ServerNotice instance)
			{
				int length = (int)ProtocolParser.ReadUInt32(stream);
				return DeserializeLength(stream, length, instance);
			}

			public static ServerNotice DeserializeLength(Stream stream, int length, ServerNotice instance)
			{
				long limit = stream.Position + length;
				while (stream.Position < limit)
				{
					int keyByte = stream.ReadByte();
					if (keyByte == -1)
						throw new EndOfStreamException();
					ReadField(stream, keyByte, instance);
				}
				if (stream.Position != limit)
					throw new InvalidOperationException("Read past max limit");
				return instance;
			}

			static void ReadField(Stream stream, int keyByte, ServerNotice instance)
			{
				switch (keyByte)
				{
					case 8:
						instance.notice_type = (NoticeType)ProtocolParser.ReadUInt64(stream);
						return;
					case 18:
						instance.content = ProtocolParser.ReadString(stream);
						return;
					case 24:
						instance.remain_time = (int)ProtocolParser.ReadUInt64(stream);
						return;
					case 34:
						instance.url = ProtocolParser.ReadString(stream);
						return;
					case 40:
						instance.active = ProtocolParser.ReadBool(stream);
						return;
				}
				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				switch (key.Field)
				{
					case 0:
						throw new InvalidDataException("Invalid field id: 0, something went wrong in the stream");
				}
				ProtocolParser.SkipKey(stream, key);
			}

			public static void Serialize(Stream stream, ServerNotice instance)
			{
				stream.WriteByte(8);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.notice_type);
				if (instance.content != null)
				{
					stream.WriteByte(18);
					ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.content));
				}
				stream.WriteByte(24);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.remain_time);
				if (instance.url != null)
				{
					stream.WriteByte(34);
					ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.url));
				}
				stream.WriteByte(40);
				ProtocolParser.WriteBool(stream, instance.active);
			}

			public static byte[] SerializeToBytes(ServerNotice instance)
			{
				using (var ms = new MemoryStream())
				{
					Serialize(ms, instance);
					return ms.ToArray();
				}
			}

			public static void SerializeLengthDelimited(Stream stream, ServerNotice instance)
			{
				byte[] data = SerializeToBytes(instance);
				ProtocolParser.WriteUInt32(stream, (uint)data.Length);
				stream.Write(data, 0, data.Length);
			}
		}
	}
}
