using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using SilentOrbit.ProtocolBuffers;

namespace creatures
{
	public partial class Response
	{
		// a popup item (no field is read by the client)
		[Serializable]
		public partial class PopupItem
		{
			public PopupItem()
			{
			}

			public static PopupItem Deserialize(Stream stream)
			{
				var instance = new PopupItem();
				Deserialize(stream, instance);
				return instance;
			}

			public static PopupItem DeserializeLengthDelimited(Stream stream)
			{
				var instance = new PopupItem();
				DeserializeLengthDelimited(stream, instance);
				return instance;
			}

			public static PopupItem DeserializeLength(Stream stream, int length)
			{
				var instance = new PopupItem();
				DeserializeLength(stream, length, instance);
				return instance;
			}

			public static PopupItem Deserialize(byte[] buffer)
			{
				var instance = new PopupItem();
				using (var ms = new MemoryStream(buffer))
					Deserialize(ms, instance);
				return instance;
			}

			public static PopupItem Deserialize(byte[] buffer, PopupItem instance)
			{
				using (var ms = new MemoryStream(buffer))
					Deserialize(ms, instance);
				return instance;
			}

			public static PopupItem Deserialize(Stream stream, PopupItem instance)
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

			public static PopupItem DeserializeLengthDelimited(Stream stream, PopupItem instance)
			{
				int length = (int)ProtocolParser.ReadUInt32(stream);
				return DeserializeLength(stream, length, instance);
			}

			public static PopupItem DeserializeLength(Stream stream, int length, PopupItem instance)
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

			static void ReadField(Stream stream, int keyByte, PopupItem instance)
			{
				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				switch (key.Field)
				{
					case 0:
						throw new InvalidDataException("Invalid field id: 0, something went wrong in the stream");
				}
				ProtocolParser.SkipKey(stream, key);
			}

			public static void Serialize(Stream stream, PopupItem instance)
			{
			}

			public static byte[] SerializeToBytes(PopupItem instance)
			{
				using (var ms = new MemoryStream())
				{
					Serialize(ms, instance);
					return ms.ToArray();
				}
			}

			public static void SerializeLengthDelimited(Stream stream, PopupItem instance)
			{
				byte[] data = SerializeToBytes(instance);
				ProtocolParser.WriteUInt32(stream, (uint)data.Length);
				stream.Write(data, 0, data.Length);
			}
		}
	}
}
