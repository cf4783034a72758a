using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using SilentOrbit.ProtocolBuffers;

namespace creatures
{
	public partial class Response
	{
		// a region with a hot-time event
		[Serializable]
		public partial class EventRegion
		{
			public const int region_indexFieldID = 1;
			public const int action_point_bonusFieldID = 2;
			public const int exp_bonusFieldID = 3;
			public const int gold_bonusFieldID = 4;
			public const int drop_bonusFieldID = 5;
			public const int crystal_bonusFieldID = 6;
			public const int start_timeFieldID = 7;
			public const int end_timeFieldID = 8;

			public int region_index { get; set; }
			public int action_point_bonus { get; set; }
			public int exp_bonus { get; set; }
			public int gold_bonus { get; set; }
			public int drop_bonus { get; set; }
			public int crystal_bonus { get; set; }
			public long start_time { get; set; }
			public long end_time { get; set; }

			public EventRegion()
			{
			}

			public static EventRegion Deserialize(Stream stream)
			{
				var instance = new EventRegion();
				Deserialize(stream, instance);
				return instance;
			}

			public static EventRegion DeserializeLengthDelimited(Stream stream)
			{
				var instance = new EventRegion();
				DeserializeLengthDelimited(stream, instance);
				return instance;
			}

			public static EventRegion DeserializeLength(Stream stream, int length)
			{
				var instance = new EventRegion();
				DeserializeLength(stream, length, instance);
				return instance;
			}

			public static EventRegion Deserialize(byte[] buffer)
			{
				var instance = new EventRegion();
				using (var ms = new MemoryStream(buffer))
					Deserialize(ms, instance);
				return instance;
			}

			public static EventRegion Deserialize(byte[] buffer, EventRegion instance)
			{
				using (var ms = new MemoryStream(buffer))
					Deserialize(ms, instance);
				return instance;
			}

			public static EventRegion Deserialize(Stream stream, EventRegion instance)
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

			public static EventRegion DeserializeLengthDelimited(Stream stream, EventRegion instance)
			{
				int length = (int)ProtocolParser.ReadUInt32(stream);
				return DeserializeLength(stream, length, instance);
			}

			public static EventRegion DeserializeLength(Stream stream, int length, EventRegion instance)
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

			static void ReadField(Stream stream, int keyByte, EventRegion instance)
			{
				switch (keyByte)
				{
					case 8:
						instance.region_index = (int)ProtocolParser.ReadUInt64(stream);
						return;
					case 16:
						instance.action_point_bonus = (int)ProtocolParser.ReadUInt64(stream);
						return;
					case 24:
						instance.exp_bonus = (int)ProtocolParser.ReadUInt64(stream);
						return;
					case 32:
						instance.gold_bonus = (int)ProtocolParser.ReadUInt64(stream);
						return;
					case 40:
						instance.drop_bonus = (int)ProtocolParser.ReadUInt64(stream);
						return;
					case 48:
						instance.crystal_bonus = (int)ProtocolParser.ReadUInt64(stream);
						return;
					case 56:
						instance.start_time = (long)ProtocolParser.ReadUInt64(stream);
						return;
					case 64:
						instance.end_time = (long)ProtocolParser.ReadUInt64(stream);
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

			public static void Serialize(Stream stream, EventRegion instance)
			{
				stream.WriteByte(8);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.region_index);
				stream.WriteByte(16);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.action_point_bonus);
				stream.WriteByte(24);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.exp_bonus);
				stream.WriteByte(32);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.gold_bonus);
				stream.WriteByte(40);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.drop_bonus);
				stream.WriteByte(48);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.crystal_bonus);
				stream.WriteByte(56);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.start_time);
				stream.WriteByte(64);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.end_time);
			}

			public static byte[] SerializeToBytes(EventRegion instance)
			{
				using (var ms = new MemoryStream())
				{
					Serialize(ms, instance);
					return ms.ToArray();
				}
			}

			public static void SerializeLengthDelimited(Stream stream, EventRegion instance)
			{
				byte[] data = SerializeToBytes(instance);
				ProtocolParser.WriteUInt32(stream, (uint)data.Length);
				stream.Write(data, 0, data.Length);
			}
		}
	}
}
