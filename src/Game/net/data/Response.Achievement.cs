using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using SilentOrbit.ProtocolBuffers;

namespace creatures
{
	public partial class Response
	{
		// progress of one achievement or quest
		[Serializable]
		public partial class Achievement
		{
			public const int func_noFieldID = 1;
			public const int tierFieldID = 2;
			public const int valueFieldID = 3;

			public int func_no { get; set; }
			public int tier { get; set; }
			public int value { get; set; }

			public Achievement()
			{
			}

			public static Achievement Deserialize(Stream stream)
			{
				var instance = new Achievement();
				Deserialize(stream, instance);
				return instance;
			}

			public static Achievement DeserializeLengthDelimited(Stream stream)
			{
				var instance = new Achievement();
				DeserializeLengthDelimited(stream, instance);
				return instance;
			}

			public static Achievement DeserializeLength(Stream stream, int length)
			{
				var instance = new Achievement();
				DeserializeLength(stream, length, instance);
				return instance;
			}

			public static Achievement Deserialize(byte[] buffer)
			{
				var instance = new Achievement();
				using (var ms = new MemoryStream(buffer))
					Deserialize(ms, instance);
				return instance;
			}

			public static Achievement Deserialize(byte[] buffer, Achievement instance)
			{
				using (var ms = new MemoryStream(buffer))
					Deserialize(ms, instance);
				return instance;
			}

			public static Achievement Deserialize(Stream stream, Achievement instance)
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

			public static Achievement DeserializeLengthDelimited(Stream stream, Achievement instance)
			{
				int length = (int)ProtocolParser.ReadUInt32(stream);
				return DeserializeLength(stream, length, instance);
			}

			public static Achievement DeserializeLength(Stream stream, int length, Achievement instance)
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

			static void ReadField(Stream stream, int keyByte, Achievement instance)
			{
				switch (keyByte)
				{
					case 8:
						instance.func_no = (int)ProtocolParser.ReadUInt64(stream);
						return;
					case 16:
						instance.tier = (int)ProtocolParser.ReadUInt64(stream);
						return;
					case 24:
						instance.value = (int)ProtocolParser.ReadUInt64(stream);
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

			public static void Serialize(Stream stream, Achievement instance)
			{
				stream.WriteByte(8);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.func_no);
				stream.WriteByte(16);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.tier);
				stream.WriteByte(24);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.value);
			}

			public static byte[] SerializeToBytes(Achievement instance)
			{
				using (var ms = new MemoryStream())
				{
					Serialize(ms, instance);
					return ms.ToArray();
				}
			}

			public static void SerializeLengthDelimited(Stream stream, Achievement instance)
			{
				byte[] data = SerializeToBytes(instance);
				ProtocolParser.WriteUInt32(stream, (uint)data.Length);
				stream.Write(data, 0, data.Length);
			}
		}
	}
}
