using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using SilentOrbit.ProtocolBuffers;

namespace creatures
{
	public partial class Request
	{
		// new guild settings
		[Serializable]
		public partial class ChangedGuildSetting
		{
			public const int guild_markFieldID = 1;
			public const int auto_joiningFieldID = 2;
			public const int rank_conditionFieldID = 3;
			public const int ladder_score_conditionFieldID = 4;

			public int guild_mark { get; set; }
			public bool auto_joining { get; set; }
			public int rank_condition { get; set; }
			public int ladder_score_condition { get; set; }

			public ChangedGuildSetting()
			{
			}

			public static ChangedGuildSetting Deserialize(Stream stream)
			{
				var instance = new ChangedGuildSetting();
				Deserialize(stream, instance);
				return instance;
			}

			public static ChangedGuildSetting DeserializeLengthDelimited(Stream stream)
			{
				var instance = new ChangedGuildSetting();
				DeserializeLengthDelimited(stream, instance);
				return instance;
			}

			public static ChangedGuildSetting DeserializeLength(Stream stream, int length)
			{
				var instance = new ChangedGuildSetting();
				DeserializeLength(stream, length, instance);
				return instance;
			}

			public static ChangedGuildSetting Deserialize(byte[] buffer)
			{
				var instance = new ChangedGuildSetting();
				using (var ms = new MemoryStream(buffer))
					Deserialize(ms, instance);
				return instance;
			}

			public static ChangedGuildSetting Deserialize(byte[] buffer, ChangedGuildSetting instance)
			{
				using (var ms = new MemoryStream(buffer))
					Deserialize(ms, instance);
				return instance;
			}

			public static ChangedGuildSetting Deserialize(Stream stream, ChangedGuildSetting instance)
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

			public static ChangedGuildSetting DeserializeLengthDelimited(Stream stream, ChangedGuildSetting instance)
			{
				int length = (int)ProtocolParser.ReadUInt32(stream);
				return DeserializeLength(stream, length, instance);
			}

			public static ChangedGuildSetting DeserializeLength(Stream stream, int length, ChangedGuildSetting instance)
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

			static void ReadField(Stream stream, int keyByte, ChangedGuildSetting instance)
			{
				switch (keyByte)
				{
					case 8:
						instance.guild_mark = (int)ProtocolParser.ReadUInt64(stream);
						return;
					case 16:
						instance.auto_joining = ProtocolParser.ReadBool(stream);
						return;
					case 24:
						instance.rank_condition = (int)ProtocolParser.ReadUInt64(stream);
						return;
					case 32:
						instance.ladder_score_condition = (int)ProtocolParser.ReadUInt64(stream);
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

			public static void Serialize(Stream stream, ChangedGuildSetting instance)
			{
				stream.WriteByte(8);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.guild_mark);
				stream.WriteByte(16);
				ProtocolParser.WriteBool(stream, instance.auto_joining);
				stream.WriteByte(24);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.rank_condition);
				stream.WriteByte(32);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.ladder_score_condition);
			}

			public static byte[] SerializeToBytes(ChangedGuildSetting instance)
			{
				using (var ms = new MemoryStream())
				{
					Serialize(ms, instance);
					return ms.ToArray();
				}
			}

			public static void SerializeLengthDelimited(Stream stream, ChangedGuildSetting instance)
			{
				byte[] data = SerializeToBytes(instance);
				ProtocolParser.WriteUInt32(stream, (uint)data.Length);
				stream.Write(data, 0, data.Length);
			}
		}
	}
}
