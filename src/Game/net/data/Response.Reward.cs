using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using SilentOrbit.ProtocolBuffers;

namespace creatures
{
	public partial class Response
	{
		// a reward given by the server (type is an ItemType)
		[Serializable]
		public partial class Reward
		{
			public const int typeFieldID = 1;
			public const int valueFieldID = 2;
			public const int creatureFieldID = 3;
			public const int itemFieldID = 4;
			public const int expansion_return_gemFieldID = 5;

			public int type { get; set; }
			public int value { get; set; }
			public Creature creature { get; set; }
			public Item item { get; set; }
			public int expansion_return_gem { get; set; }

			public Reward()
			{
			}

			public static Reward Deserialize(Stream stream)
			{
				var instance = new Reward();
				Deserialize(stream, instance);
				return instance;
			}

			public static Reward DeserializeLengthDelimited(Stream stream)
			{
				var instance = new Reward();
				DeserializeLengthDelimited(stream, instance);
				return instance;
			}

			public static Reward DeserializeLength(Stream stream, int length)
			{
				var instance = new Reward();
				DeserializeLength(stream, length, instance);
				return instance;
			}

			public static Reward Deserialize(byte[] buffer)
			{
				var instance = new Reward();
				using (var ms = new MemoryStream(buffer))
					Deserialize(ms, instance);
				return instance;
			}

			public static Reward Deserialize(byte[] buffer, Reward instance)
			{
				using (var ms = new MemoryStream(buffer))
					Deserialize(ms, instance);
				return instance;
			}

			public static Reward Deserialize(Stream stream, Reward instance)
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

			public static Reward DeserializeLengthDelimited(Stream stream, Reward instance)
			{
				int length = (int)ProtocolParser.ReadUInt32(stream);
				return DeserializeLength(stream, length, instance);
			}

			public static Reward DeserializeLength(Stream stream, int length, Reward instance)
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

			static void ReadField(Stream stream, int keyByte, Reward instance)
			{
				switch (keyByte)
				{
					case 8:
						instance.type = (int)ProtocolParser.ReadUInt64(stream);
						return;
					case 16:
						instance.value = (int)ProtocolParser.ReadUInt64(stream);
						return;
					case 26:
						if (instance.creature == null)
							instance.creature = Creature.DeserializeLengthDelimited(stream);
						else
							Creature.DeserializeLengthDelimited(stream, instance.creature);
						return;
					case 34:
						if (instance.item == null)
							instance.item = Item.DeserializeLengthDelimited(stream);
						else
							Item.DeserializeLengthDelimited(stream, instance.item);
						return;
					case 40:
						instance.expansion_return_gem = (int)ProtocolParser.ReadUInt64(stream);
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

			public static void Serialize(Stream stream, Reward instance)
			{
				using (var msField = new MemoryStream())
				{
					stream.WriteByte(8);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.type);
					stream.WriteByte(16);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.value);
					if (instance.creature != null)
					{
						stream.WriteByte(26);
						msField.SetLength(0);
						Creature.Serialize(msField, instance.creature);
						ProtocolParser.WriteUInt32(stream, (uint)msField.Length);
						msField.WriteTo(stream);
					}
					if (instance.item != null)
					{
						stream.WriteByte(34);
						msField.SetLength(0);
						Item.Serialize(msField, instance.item);
						ProtocolParser.WriteUInt32(stream, (uint)msField.Length);
						msField.WriteTo(stream);
					}
					stream.WriteByte(40);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.expansion_return_gem);
				}
			}

			public static byte[] SerializeToBytes(Reward instance)
			{
				using (var ms = new MemoryStream())
				{
					Serialize(ms, instance);
					return ms.ToArray();
				}
			}

			public static void SerializeLengthDelimited(Stream stream, Reward instance)
			{
				byte[] data = SerializeToBytes(instance);
				ProtocolParser.WriteUInt32(stream, (uint)data.Length);
				stream.Write(data, 0, data.Length);
			}
		}
	}
}
