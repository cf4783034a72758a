using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using SilentOrbit.ProtocolBuffers;

namespace creatures
{
	// an object on the duel field
	[Serializable]
	public partial class Object
	{
		public const int data_idFieldID = 1;
		public const int positionFieldID = 2;

		public int data_id { get; set; }
		public int position { get; set; }

		public Object()
		{
		}

		public static Object Deserialize(Stream stream)
		{
			var instance = new Object();
			Deserialize(stream, instance);
			return instance;
		}

		public static Object DeserializeLengthDelimited(Stream stream)
		{
			var instance = new Object();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static Object DeserializeLength(Stream stream, int length)
		{
			var instance = new Object();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		public static Object Deserialize(byte[] buffer)
		{
			var instance = new Object();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static Object Deserialize(byte[] buffer, Object instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static Object Deserialize(Stream stream, Object instance)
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

		public static Object DeserializeLengthDelimited(Stream stream, Object instance)
		{
			int length = (int)ProtocolParser.ReadUInt32(stream);
			return DeserializeLength(stream, length, instance);
		}

		public static Object DeserializeLength(Stream stream, int length, Object instance)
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

		static void ReadField(Stream stream, int keyByte, Object instance)
		{
			switch (keyByte)
			{
				case 8:
					instance.data_id = (int)ProtocolParser.ReadUInt64(stream);
					return;
				case 16:
					instance.position = (int)ProtocolParser.ReadUInt64(stream);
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

		public static void Serialize(Stream stream, Object instance)
		{
			stream.WriteByte(8);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.data_id);
			stream.WriteByte(16);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.position);
		}

		public static byte[] SerializeToBytes(Object instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		public static void SerializeLengthDelimited(Stream stream, Object instance)
		{
			byte[] data = SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}
	}
}
