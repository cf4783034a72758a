using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using SilentOrbit.ProtocolBuffers;

namespace creatures
{
	public partial class Response
	{
		// the outcome of a raid attack
		[Serializable]
		public partial class TryRaidInfo
		{
			public const int damageFieldID = 1;
			public const int gem_attack_idFieldID = 2;
			public const int remain_boss_hpFieldID = 3;

			public int damage { get; set; }
			public int gem_attack_id { get; set; }
			public int remain_boss_hp { get; set; }

			public TryRaidInfo()
			{
			}

			public static TryRaidInfo Deserialize(Stream stream)
			{
				var instance = new TryRaidInfo();
				Deserialize(stream, instance);
				return instance;
			}

			public static TryRaidInfo DeserializeLengthDelimited(Stream stream)
			{
				var instance = new TryRaidInfo();
				DeserializeLengthDelimited(stream, instance);
				return instance;
			}

			public static TryRaidInfo DeserializeLength(Stream stream, int length)
			{
				var instance = new TryRaidInfo();
				DeserializeLength(stream, length, instance);
				return instance;
			}

			public static TryRaidInfo Deserialize(byte[] buffer)
			{
				var instance = new TryRaidInfo();
				using (var ms = new MemoryStream(buffer))
					Deserialize(ms, instance);
				return instance;
			}

			public static TryRaidInfo Deserialize(byte[] buffer, TryRaidInfo instance)
			{
				using (var ms = new MemoryStream(buffer))
					Deserialize(ms, instance);
				return instance;
			}

			public static TryRaidInfo Deserialize(Stream stream, TryRaidInfo instance)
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

			public static TryRaidInfo DeserializeLengthDelimited(Stream stream, TryRaidInfo instance)
			{
				int length = (int)ProtocolParser.ReadUInt32(stream);
				return DeserializeLength(stream, length, instance);
			}

			public static TryRaidInfo DeserializeLength(Stream stream, int length, TryRaidInfo instance)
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

			static void ReadField(Stream stream, int keyByte, TryRaidInfo instance)
			{
				switch (keyByte)
				{
					case 8:
						instance.damage = (int)ProtocolParser.ReadUInt64(stream);
						return;
					case 16:
						instance.gem_attack_id = (int)ProtocolParser.ReadUInt64(stream);
						return;
					case 24:
						instance.remain_boss_hp = (int)ProtocolParser.ReadUInt64(stream);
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

			public static void Serialize(Stream stream, TryRaidInfo instance)
			{
				stream.WriteByte(8);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.damage);
				stream.WriteByte(16);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.gem_attack_id);
				stream.WriteByte(24);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.remain_boss_hp);
			}

			public static byte[] SerializeToBytes(TryRaidInfo instance)
			{
				using (var ms = new MemoryStream())
				{
					Serialize(ms, instance);
					return ms.ToArray();
				}
			}

			public static void SerializeLengthDelimited(Stream stream, TryRaidInfo instance)
			{
				byte[] data = SerializeToBytes(instance);
				ProtocolParser.WriteUInt32(stream, (uint)data.Length);
				stream.Write(data, 0, data.Length);
			}
		}
	}
}
