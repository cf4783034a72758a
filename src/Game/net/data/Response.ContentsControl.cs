using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using SilentOrbit.ProtocolBuffers;

namespace creatures
{
	public partial class Response
	{
		// which contents are open
		[Serializable]
		public partial class ContentsControl
		{
			public const int adventFieldID = 1;
			public const int ruinsFieldID = 2;
			public const int challenge_arenaFieldID = 3;
			public const int challenge_towerFieldID = 4;
			public const int hard_modeFieldID = 5;
			public const int hell_modeFieldID = 6;

			public bool advent { get; set; }
			public bool ruins { get; set; }
			public bool challenge_arena { get; set; }
			public bool challenge_tower { get; set; }
			public bool hard_mode { get; set; }
			public bool hell_mode { get; set; }

			public ContentsControl()
			{
			}

			public static ContentsControl Deserialize(Stream stream)
			{
				var instance = new ContentsControl();
				Deserialize(stream, instance);
				return instance;
			}

			public static ContentsControl DeserializeLengthDelimited(Stream stream)
			{
				var instance = new ContentsControl();
				DeserializeLengthDelimited(stream, instance);
				return instance;
			}

			public static ContentsControl DeserializeLength(Stream stream, int length)
			{
				var instance = new ContentsControl();
				DeserializeLength(stream, length, instance);
				return instance;
			}

			public static ContentsControl Deserialize(byte[] buffer)
			{
				var instance = new ContentsControl();
				using (var ms = new MemoryStream(buffer))
					Deserialize(ms, instance);
				return instance;
			}

			public static ContentsControl Deserialize(byte[] buffer, ContentsControl instance)
			{
				using (var ms = new MemoryStream(buffer))
					Deserialize(ms, instance);
				return instance;
			}

			public static ContentsControl Deserialize(Stream stream, ContentsControl instance)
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

			public static ContentsControl DeserializeLengthDelimited(Stream stream, ContentsControl instance)
			{
				int length = (int)ProtocolParser.ReadUInt32(stream);
				return DeserializeLength(stream, length, instance);
			}

			public static ContentsControl DeserializeLength(Stream stream, int length, ContentsControl instance)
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

			static void ReadField(Stream stream, int keyByte, ContentsControl instance)
			{
				switch (keyByte)
				{
					case 8:
						instance.advent = ProtocolParser.ReadBool(stream);
						return;
					case 16:
						instance.ruins = ProtocolParser.ReadBool(stream);
						return;
					case 24:
						instance.challenge_arena = ProtocolParser.ReadBool(stream);
						return;
					case 32:
						instance.challenge_tower = ProtocolParser.ReadBool(stream);
						return;
					case 40:
						instance.hard_mode = ProtocolParser.ReadBool(stream);
						return;
					case 48:
						instance.hell_mode = ProtocolParser.ReadBool(stream);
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

			public static void Serialize(Stream stream, ContentsControl instance)
			{
				stream.WriteByte(8);
				ProtocolParser.WriteBool(stream, instance.advent);
				stream.WriteByte(16);
				ProtocolParser.WriteBool(stream, instance.ruins);
				stream.WriteByte(24);
				ProtocolParser.WriteBool(stream, instance.challenge_arena);
				stream.WriteByte(32);
				ProtocolParser.WriteBool(stream, instance.challenge_tower);
				stream.WriteByte(40);
				ProtocolParser.WriteBool(stream, instance.hard_mode);
				stream.WriteByte(48);
				ProtocolParser.WriteBool(stream, instance.hell_mode);
			}

			public static byte[] SerializeToBytes(ContentsControl instance)
			{
				using (var ms = new MemoryStream())
				{
					Serialize(ms, instance);
					return ms.ToArray();
				}
			}

			public static void SerializeLengthDelimited(Stream stream, ContentsControl instance)
			{
				byte[] data = SerializeToBytes(instance);
				ProtocolParser.WriteUInt32(stream, (uint)data.Length);
				stream.Write(data, 0, data.Length);
			}
		}
	}
}
