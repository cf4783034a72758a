using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using SilentOrbit.ProtocolBuffers;

namespace creatures
{
	public partial class Response
	{
		// a reward of a purchase event step
		[Serializable]
		public partial class PurchaseEventReward
		{
			public const int item_typeFieldID = 1;
			public const int item_valueFieldID = 2;
			public const int item_sub_valueFieldID = 3;

			public int item_type { get; set; }
			public int item_value { get; set; }
			public int item_sub_value { get; set; }

			public PurchaseEventReward()
			{
			}

			public static PurchaseEventReward Deserialize(Stream stream)
			{
				var instance = new PurchaseEventReward();
				Deserialize(stream, instance);
				return instance;
			}

			public static PurchaseEventReward DeserializeLengthDelimited(Stream stream)
			{
				var instance = new PurchaseEventReward();
				DeserializeLengthDelimited(stream, instance);
				return instance;
			}

			public static PurchaseEventReward DeserializeLength(Stream stream, int length)
			{
				var instance = new PurchaseEventReward();
				DeserializeLength(stream, length, instance);
				return instance;
			}

			public static PurchaseEventReward Deserialize(byte[] buffer)
			{
				var instance = new PurchaseEventReward();
				using (var ms = new MemoryStream(buffer))
					Deserialize(ms, instance);
				return instance;
			}

			public static PurchaseEventReward Deserialize(byte[] buffer, PurchaseEventReward instance)
			{
				using (var ms = new MemoryStream(buffer))
					Deserialize(ms, instance);
				return instance;
			}

			public static PurchaseEventReward Deserialize(Stream stream, PurchaseEventReward instance)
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

			public static PurchaseEventReward DeserializeLengthDelimited(Stream stream, PurchaseEventReward instance)
			{
				int length = (int)ProtocolParser.ReadUInt32(stream);
				return DeserializeLength(stream, length, instance);
			}

			public static PurchaseEventReward DeserializeLength(Stream stream, int length, PurchaseEventReward instance)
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

			static void ReadField(Stream stream, int keyByte, PurchaseEventReward instance)
			{
				switch (keyByte)
				{
					case 8:
						instance.item_type = (int)ProtocolParser.ReadUInt64(stream);
						return;
					case 16:
						instance.item_value = (int)ProtocolParser.ReadUInt64(stream);
						return;
					case 24:
						instance.item_sub_value = (int)ProtocolParser.ReadUInt64(stream);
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

			public static void Serialize(Stream stream, PurchaseEventReward instance)
			{
				stream.WriteByte(8);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.item_type);
				stream.WriteByte(16);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.item_value);
				stream.WriteByte(24);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.item_sub_value);
			}

			public static byte[] SerializeToBytes(PurchaseEventReward instance)
			{
				using (var ms = new MemoryStream())
				{
					Serialize(ms, instance);
					return ms.ToArray();
				}
			}

			public static void SerializeLengthDelimited(Stream stream, PurchaseEventReward instance)
			{
				byte[] data = SerializeToBytes(instance);
				ProtocolParser.WriteUInt32(stream, (uint)data.Length);
				stream.Write(data, 0, data.Length);
			}
		}
	}
}
