using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using SilentOrbit.ProtocolBuffers;

namespace creatures
{
	public partial class Response
	{
		// the guest account behind a migration code
		[Serializable]
		public partial class Guest
		{
			public const int user_idFieldID = 1;
			public const int nicknameFieldID = 2;
			public const int rankFieldID = 3;

			public int user_id { get; set; }
			public string nickname { get; set; }
			public int rank { get; set; }

			public Guest()
			{
			}

			public static Guest Deserialize(Stream stream)
			{
				var instance = new Guest();
				Deserialize(stream, instance);
				return instance;
			}

			public static Guest DeserializeLengthDelimited(Stream stream)
			{
				var instance = new Guest();
				DeserializeLengthDelimited(stream, instance);
				return instance;
			}

			public static Guest DeserializeLength(Stream stream, int length)
			{
				var instance = new Guest();
				DeserializeLength(stream, length, instance);
				return instance;
			}

			public static Guest Deserialize(byte[] buffer)
			{
				var instance = new Guest();
				using (var ms = new MemoryStream(buffer))
					Deserialize(ms, instance);
				return instance;
			}

			public static Guest Deserialize(byte[] buffer, Guest instance)
			{
				using (var ms = new MemoryStream(buffer))
					Deserialize(ms, instance);
				return instance;
			}

			public static Guest Deserialize(Stream stream, Guest instance)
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

			public static Guest DeserializeLengthDelimited(Stream stream, Guest instance)
			{
				int length = (int)ProtocolParser.ReadUInt32(stream);
				return DeserializeLength(stream, length, instance);
			}

			public static Guest DeserializeLength(Stream stream, int length, Guest instance)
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

			static void ReadField(Stream stream, int keyByte, Guest instance)
			{
				switch (keyByte)
				{
					case 8:
						instance.user_id = (int)ProtocolParser.ReadUInt64(stream);
						return;
					case 18:
						instance.nickname = ProtocolParser.ReadString(stream);
						return;
					case 24:
						instance.rank = (int)ProtocolParser.ReadUInt64(stream);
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

			public static void Serialize(Stream stream, Guest instance)
			{
				stream.WriteByte(8);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.user_id);
				if (instance.nickname != null)
				{
					stream.WriteByte(18);
					ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.nickname));
				}
				stream.WriteByte(24);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.rank);
			}

			public static byte[] SerializeToBytes(Guest instance)
			{
				using (var ms = new MemoryStream())
				{
					Serialize(ms, instance);
					return ms.ToArray();
				}
			}

			public static void SerializeLengthDelimited(Stream stream, Guest instance)
			{
				byte[] data = SerializeToBytes(instance);
				ProtocolParser.WriteUInt32(stream, (uint)data.Length);
				stream.Write(data, 0, data.Length);
			}
		}
	}
}
