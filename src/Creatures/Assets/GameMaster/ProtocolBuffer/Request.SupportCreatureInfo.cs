using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using SilentOrbit.ProtocolBuffers;

namespace creatures
{
	public partial class Request
	{
		// creatures given to a guild member's level-up request
		[Serializable]
		public partial class SupportCreatureInfo
		{
			public const int target_user_idFieldID = 1;
			public const int chat_idFieldID = 2;
			public const int creature_idsFieldID = 3;

			public int target_user_id { get; set; }
			public long chat_id { get; set; }
			public List<int> creature_ids { get; set; }

			public SupportCreatureInfo()
			{
			}

			public static SupportCreatureInfo Deserialize(Stream stream)
			{
				var instance = new SupportCreatureInfo();
				Deserialize(stream, instance);
				return instance;
			}

			public static SupportCreatureInfo DeserializeLengthDelimited(Stream stream)
			{
				var instance = new SupportCreatureInfo();
				DeserializeLengthDelimited(stream, instance);
				return instance;
			}

			public static SupportCreatureInfo DeserializeLength(Stream stream, int length)
			{
				var instance = new SupportCreatureInfo();
				DeserializeLength(stream, length, instance);
				return instance;
			}

			public static SupportCreatureInfo Deserialize(byte[] buffer)
			{
				var instance = new SupportCreatureInfo();
				using (var ms = new MemoryStream(buffer))
					Deserialize(ms, instance);
				return instance;
			}

			public static SupportCreatureInfo Deserialize(byte[] buffer, SupportCreatureInfo instance)
			{
				using (var ms = new MemoryStream(buffer))
					Deserialize(ms, instance);
				return instance;
			}

			public static SupportCreatureInfo Deserialize(Stream stream, SupportCreatureInfo instance)
			{
				if (instance.creature_ids == null)
					instance.creature_ids = new List<int>();
				while (true)
				{
					int keyByte = stream.ReadByte();
					if (keyByte == -1)
						break;
					ReadField(stream, keyByte, instance);
				}
				return instance;
			}

			public static SupportCreatureInfo DeserializeLengthDelimited(Stream stream, SupportCreatureInfo instance)
			{
				int length = (int)ProtocolParser.ReadUInt32(stream);
				return DeserializeLength(stream, length, instance);
			}

			public static SupportCreatureInfo DeserializeLength(Stream stream, int length, SupportCreatureInfo instance)
			{
				if (instance.creature_ids == null)
					instance.creature_ids = new List<int>();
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

			static void ReadField(Stream stream, int keyByte, SupportCreatureInfo instance)
			{
				switch (keyByte)
				{
					case 8:
						instance.target_user_id = (int)ProtocolParser.ReadUInt64(stream);
						return;
					case 16:
						instance.chat_id = (long)ProtocolParser.ReadUInt64(stream);
						return;
					case 24:
						instance.creature_ids.Add((int)ProtocolParser.ReadUInt64(stream));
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

			public static void Serialize(Stream stream, SupportCreatureInfo instance)
			{
				stream.WriteByte(8);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.target_user_id);
				stream.WriteByte(16);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.chat_id);
				if (instance.creature_ids != null)
				{
					foreach (var item in instance.creature_ids)
					{
						stream.WriteByte(24);
						ProtocolParser.WriteUInt64(stream, (ulong)item);
					}
				}
			}

			public static byte[] SerializeToBytes(SupportCreatureInfo instance)
			{
				using (var ms = new MemoryStream())
				{
					Serialize(ms, instance);
					return ms.ToArray();
				}
			}

			public static void SerializeLengthDelimited(Stream stream, SupportCreatureInfo instance)
			{
				byte[] data = SerializeToBytes(instance);
				ProtocolParser.WriteUInt32(stream, (uint)data.Length);
				stream.Write(data, 0, data.Length);
			}
		}
	}
}
