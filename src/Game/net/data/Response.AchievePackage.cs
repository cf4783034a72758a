using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using SilentOrbit.ProtocolBuffers;

namespace creatures
{
	public partial class Response
	{
		// an achievement package bought (package_type 1 = rank-up, 2 = adventure)
		[Serializable]
		public partial class AchievePackage
		{
			public const int package_typeFieldID = 1;
			public const int achieve_valueFieldID = 2;
			public const int received_rewardsFieldID = 3;

			public int package_type { get; set; }
			public int achieve_value { get; set; }
			public List<int> received_rewards { get; set; }

			public AchievePackage()
			{
			}

			public static AchievePackage Deserialize(Stream stream)
			{
				var instance = new AchievePackage();
				Deserialize(stream, instance);
				return instance;
			}

			public static AchievePackage DeserializeLengthDelimited(Stream stream)
			{
				var instance = new AchievePackage();
				DeserializeLengthDelimited(stream, instance);
				return instance;
			}

			public static AchievePackage DeserializeLength(Stream stream, int length)
			{
				var instance = new AchievePackage();
				DeserializeLength(stream, length, instance);
				return instance;
			}

			public static AchievePackage Deserialize(byte[] buffer)
			{
				var instance = new AchievePackage();
				using (var ms = new MemoryStream(buffer))
					Deserialize(ms, instance);
				return instance;
			}

			public static AchievePackage Deserialize(byte[] buffer, AchievePackage instance)
			{
				using (var ms = new MemoryStream(buffer))
					Deserialize(ms, instance);
				return instance;
			}

			public static AchievePackage Deserialize(Stream stream, AchievePackage instance)
			{
				if (instance.received_rewards == null)
					instance.received_rewards = new List<int>();
				while (true)
				{
					int keyByte = stream.ReadByte();
					if (keyByte == -1)
						break;
					ReadField(stream, keyByte, instance);
				}
				return instance;
			}

			public static AchievePackage DeserializeLengthDelimited(Stream stream, AchievePackage instance)
			{
				int length = (int)ProtocolParser.ReadUInt32(stream);
				return DeserializeLength(stream, length, instance);
			}

			public static AchievePackage DeserializeLength(Stream stream, int length, AchievePackage instance)
			{
				if (instance.received_rewards == null)
					instance.received_rewards = new List<int>();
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

			static void ReadField(Stream stream, int keyByte, AchievePackage instance)
			{
				switch (keyByte)
				{
					case 8:
						instance.package_type = (int)ProtocolParser.ReadUInt64(stream);
						return;
					case 16:
						instance.achieve_value = (int)ProtocolParser.ReadUInt64(stream);
						return;
					case 24:
						instance.received_rewards.Add((int)ProtocolParser.ReadUInt64(stream));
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

			public static void Serialize(Stream stream, AchievePackage instance)
			{
				stream.WriteByte(8);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.package_type);
				stream.WriteByte(16);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.achieve_value);
				if (instance.received_rewards != null)
				{
					foreach (var item in instance.received_rewards)
					{
						stream.WriteByte(24);
						ProtocolParser.WriteUInt64(stream, (ulong)item);
					}
				}
			}

			public static byte[] SerializeToBytes(AchievePackage instance)
			{
				using (var ms = new MemoryStream())
				{
					Serialize(ms, instance);
					return ms.ToArray();
				}
			}

			public static void SerializeLengthDelimited(Stream stream, AchievePackage instance)
			{
				byte[] data = SerializeToBytes(instance);
				ProtocolParser.WriteUInt32(stream, (uint)data.Length);
				stream.Write(data, 0, data.Length);
			}
		}
	}
}
