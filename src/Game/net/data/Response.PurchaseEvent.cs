using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using SilentOrbit.ProtocolBuffers;

namespace creatures
{
	public partial class Response
	{
		// one step of a purchase event
		[Serializable]
		public partial class PurchaseEvent
		{
			public const int reward_noFieldID = 1;
			public const int reward_countFieldID = 2;
			public const int is_enable_receiveFieldID = 3;
			public const int reward_listFieldID = 4;

			public int reward_no { get; set; }
			public int reward_count { get; set; }
			public bool is_enable_receive { get; set; }
			public List<PurchaseEventReward> reward_list { get; set; }

			public PurchaseEvent()
			{
			}

			public static PurchaseEvent Deserialize(Stream stream)
			{
				var instance = new PurchaseEvent();
				Deserialize(stream, instance);
				return instance;
			}

			public static PurchaseEvent DeserializeLengthDelimited(Stream stream)
			{
				var instance = new PurchaseEvent();
				DeserializeLengthDelimited(stream, instance);
				return instance;
			}

			public static PurchaseEvent DeserializeLength(Stream stream, int length)
			{
				var instance = new PurchaseEvent();
				DeserializeLength(stream, length, instance);
				return instance;
			}

			public static PurchaseEvent Deserialize(byte[] buffer)
			{
				var instance = new PurchaseEvent();
				using (var ms = new MemoryStream(buffer))
					Deserialize(ms, instance);
				return instance;
			}

			public static PurchaseEvent Deserialize(byte[] buffer, PurchaseEvent instance)
			{
				using (var ms = new MemoryStream(buffer))
					Deserialize(ms, instance);
				return instance;
			}

			public static PurchaseEvent Deserialize(Stream stream, PurchaseEvent instance)
			{
				if (instance.reward_list == null)
					instance.reward_list = new List<PurchaseEventReward>();
				while (true)
				{
					int keyByte = stream.ReadByte();
					if (keyByte == -1)
						break;
					ReadField(stream, keyByte, instance);
				}
				return instance;
			}

			public static PurchaseEvent DeserializeLengthDelimited(Stream stream, PurchaseEvent instance)
			{
				int length = (int)ProtocolParser.ReadUInt32(stream);
				return DeserializeLength(stream, length, instance);
			}

			public static PurchaseEvent DeserializeLength(Stream stream, int length, PurchaseEvent instance)
			{
				if (instance.reward_list == null)
					instance.reward_list = new List<PurchaseEventReward>();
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

			static void ReadField(Stream stream, int keyByte, PurchaseEvent instance)
			{
				switch (keyByte)
				{
					case 8:
						instance.reward_no = (int)ProtocolParser.ReadUInt64(stream);
						return;
					case 16:
						instance.reward_count = (int)ProtocolParser.ReadUInt64(stream);
						return;
					case 24:
						instance.is_enable_receive = ProtocolParser.ReadBool(stream);
						return;
					case 34:
						instance.reward_list.Add(PurchaseEventReward.DeserializeLengthDelimited(stream));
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

			public static void Serialize(Stream stream, PurchaseEvent instance)
			{
				using (var msField = new MemoryStream())
				{
					stream.WriteByte(8);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.reward_no);
					stream.WriteByte(16);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.reward_count);
					stream.WriteByte(24);
					ProtocolParser.WriteBool(stream, instance.is_enable_receive);
					if (instance.reward_list != null)
					{
						foreach (var item in instance.reward_list)
						{
							stream.WriteByte(34);
							msField.SetLength(0);
							PurchaseEventReward.Serialize(msField, item);
							ProtocolParser.WriteUInt32(stream, (uint)msField.Length);
							msField.WriteTo(stream);
						}
					}
				}
			}

			public static byte[] SerializeToBytes(PurchaseEvent instance)
			{
				using (var ms = new MemoryStream())
				{
					Serialize(ms, instance);
					return ms.ToArray();
				}
			}

			public static void SerializeLengthDelimited(Stream stream, PurchaseEvent instance)
			{
				byte[] data = SerializeToBytes(instance);
				ProtocolParser.WriteUInt32(stream, (uint)data.Length);
				stream.Write(data, 0, data.Length);
			}
		}
	}
}
