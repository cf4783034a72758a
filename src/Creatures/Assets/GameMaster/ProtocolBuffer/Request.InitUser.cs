using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using SilentOrbit.ProtocolBuffers;

namespace creatures
{
	public partial class Request
	{
		// the nickname and first creature of a new user
		[Serializable]
		public partial class InitUser
		{
			public const int nicknameFieldID = 1;
			public const int selected_creatureFieldID = 2;

			public string nickname { get; set; }
			public int selected_creature { get; set; }

			public InitUser()
			{
			}

			public static InitUser Deserialize(Stream stream)
			{
				var instance = new InitUser();
				Deserialize(stream, instance);
				return instance;
			}

			public static InitUser DeserializeLengthDelimited(Stream stream)
			{
				var instance = new InitUser();
				DeserializeLengthDelimited(stream, instance);
				return instance;
			}

			public static InitUser DeserializeLength(Stream stream, int length)
			{
				var instance = new InitUser();
				DeserializeLength(stream, length, instance);
				return instance;
			}

			public static InitUser Deserialize(byte[] buffer)
			{
				var instance = new InitUser();
				using (var ms = new MemoryStream(buffer))
					Deserialize(ms, instance);
				return instance;
			}

			public static InitUser Deserialize(byte[] buffer, InitUser instance)
			{
				using (var ms = new MemoryStream(buffer))
					Deserialize(ms, instance);
				return instance;
			}

			public static InitUser Deserialize(Stream stream, InitUser instance)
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

			public static InitUser DeserializeLengthDelimited(Stream stream, InitUser instance)
			{
				int length = (int)ProtocolParser.ReadUInt32(stream);
				return DeserializeLength(stream, length, instance);
			}

			public static InitUser DeserializeLength(Stream stream, int length, InitUser instance)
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

			static void ReadField(Stream stream, int keyByte, InitUser instance)
			{
				switch (keyByte)
				{
					case 10:
						instance.nickname = ProtocolParser.ReadString(stream);
						return;
					case 16:
						instance.selected_creature = (int)ProtocolParser.ReadUInt64(stream);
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

			public static void Serialize(Stream stream, InitUser instance)
			{
				if (instance.nickname != null)
				{
					stream.WriteByte(10);
					ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.nickname));
				}
				stream.WriteByte(16);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.selected_creature);
			}

			public static byte[] SerializeToBytes(InitUser instance)
			{
				using (var ms = new MemoryStream())
				{
					Serialize(ms, instance);
					return ms.ToArray();
				}
			}

			public static void SerializeLengthDelimited(Stream stream, InitUser instance)
			{
				byte[] data = SerializeToBytes(instance);
				ProtocolParser.WriteUInt32(stream, (uint)data.Length);
				stream.Write(data, 0, data.Length);
			}
		}
	}
}
