using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using SilentOrbit.ProtocolBuffers;

namespace creatures
{
	public partial class Response
	{
		// an event (advent) dungeon
		[Serializable]
		public partial class EventDungeon
		{
			public const int region_data_idFieldID = 1;
			public const int progress_idFieldID = 2;
			public const int is_clearedFieldID = 3;
			public const int start_timeFieldID = 4;
			public const int end_timeFieldID = 5;
			public const int remain_timeFieldID = 6;

			public int region_data_id { get; set; }
			public int progress_id { get; set; }
			public bool is_cleared { get; set; }
			public long start_time { get; set; }
			public long end_time { get; set; }
			public long remain_time { get; set; }

			public EventDungeon()
			{
			}

			public static EventDungeon Deserialize(Stream stream)
			{
				var instance = new EventDungeon();
				Deserialize(stream, instance);
				return instance;
			}

			public static EventDungeon DeserializeLengthDelimited(Stream stream)
			{
				var instance = new EventDungeon();
				DeserializeLengthDelimited(stream, instance);
				return instance;
			}

			public static EventDungeon DeserializeLength(Stream stream, int length)
			{
				var instance = new EventDungeon();
				DeserializeLength(stream, length, instance);
				return instance;
			}

			public static EventDungeon Deserialize(byte[] buffer)
			{
				var instance = new EventDungeon();
				using (var ms = new MemoryStream(buffer))
					Deserialize(ms, instance);
				return instance;
			}

			public static EventDungeon Deserialize(byte[] buffer, EventDungeon instance)
			{
				using (var ms = new MemoryStream(buffer))
					Deserialize(ms, instance);
				return instance;
			}

			public static EventDungeon Deserialize(Stream stream, EventDungeon instance)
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

			public static EventDungeon DeserializeLengthDelimited(Stream stream, EventDungeon instance)
			{
				int length = (int)ProtocolParser.ReadUInt32(stream);
				return DeserializeLength(stream, length, instance);
			}

			public static EventDungeon DeserializeLength(Stream stream, int length, EventDungeon instance)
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

			static void ReadField(Stream stream, int keyByte, EventDungeon instance)
			{
				switch (keyByte)
				{
					case 8:
						instance.region_data_id = (int)ProtocolParser.ReadUInt64(stream);
						return;
					case 16:
						instance.progress_id = (int)ProtocolParser.ReadUInt64(stream);
						return;
					case 24:
						instance.is_cleared = ProtocolParser.ReadBool(stream);
						return;
					case 32:
						instance.start_time = (long)ProtocolParser.ReadUInt64(stream);
						return;
					case 40:
						instance.end_time = (long)ProtocolParser.ReadUInt64(stream);
						return;
					case 48:
						instance.remain_time = (long)ProtocolParser.ReadUInt64(stream);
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

			public static void Serialize(Stream stream, EventDungeon instance)
			{
				stream.WriteByte(8);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.region_data_id);
				stream.WriteByte(16);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.progress_id);
				stream.WriteByte(24);
				ProtocolParser.WriteBool(stream, instance.is_cleared);
				stream.WriteByte(32);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.start_time);
				stream.WriteByte(40);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.end_time);
				stream.WriteByte(48);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.remain_time);
			}

			public static byte[] SerializeToBytes(EventDungeon instance)
			{
				using (var ms = new MemoryStream())
				{
					Serialize(ms, instance);
					return ms.ToArray();
				}
			}

			public static void SerializeLengthDelimited(Stream stream, EventDungeon instance)
			{
				byte[] data = SerializeToBytes(instance);
				ProtocolParser.WriteUInt32(stream, (uint)data.Length);
				stream.Write(data, 0, data.Length);
			}
		}
	}
}
