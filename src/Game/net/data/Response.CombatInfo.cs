using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using SilentOrbit.ProtocolBuffers;

namespace creatures
{
	public partial class Response
	{
		// what a dungeon entry hands out
		[Serializable]
		public partial class CombatInfo
		{
			public const int area_data_idsFieldID = 1;
			public const int dropped_creatureFieldID = 2;
			public const int dropped_itemFieldID = 3;
			public const int friend_leader_creatureFieldID = 4;
			public const int friend_leader_creature_itemFieldID = 5;

			public List<int> area_data_ids { get; set; }
			public List<int> dropped_creature { get; set; }
			public List<int> dropped_item { get; set; }
			public Creature friend_leader_creature { get; set; }
			public List<Item> friend_leader_creature_item { get; set; }

			public CombatInfo()
			{
			}

			public static CombatInfo Deserialize(Stream stream)
			{
				var instance = new CombatInfo();
				Deserialize(stream, instance);
				return instance;
			}

			public static CombatInfo DeserializeLengthDelimited(Stream stream)
			{
				var instance = new CombatInfo();
				DeserializeLengthDelimited(stream, instance);
				return instance;
			}

			public static CombatInfo DeserializeLength(Stream stream, int length)
			{
				var instance = new CombatInfo();
				DeserializeLength(stream, length, instance);
				return instance;
			}

			public static CombatInfo Deserialize(byte[] buffer)
			{
				var instance = new CombatInfo();
				using (var ms = new MemoryStream(buffer))
					Deserialize(ms, instance);
				return instance;
			}

			public static CombatInfo Deserialize(byte[] buffer, CombatInfo instance)
			{
				using (var ms = new MemoryStream(buffer))
					Deserialize(ms, instance);
				return instance;
			}

			public static CombatInfo Deserialize(Stream stream, CombatInfo instance)
			{
				if (instance.area_data_ids == null)
					instance.area_data_ids = new List<int>();
				if (instance.dropped_creature == null)
					instance.dropped_creature = new List<int>();
				if (instance.dropped_item == null)
					instance.dropped_item = new List<int>();
				if (instance.friend_leader_creature_item == null)
					instance.friend_leader_creature_item = new List<Item>();
				while (true)
				{
					int keyByte = stream.ReadByte();
					if (keyByte == -1)
						break;
					ReadField(stream, keyByte, instance);
				}
				return instance;
			}

			public static CombatInfo DeserializeLengthDelimited(Stream stream, CombatInfo instance)
			{
				int length = (int)ProtocolParser.ReadUInt32(stream);
				return DeserializeLength(stream, length, instance);
			}

			public static CombatInfo DeserializeLength(Stream stream, int length, CombatInfo instance)
			{
				if (instance.area_data_ids == null)
					instance.area_data_ids = new List<int>();
				if (instance.dropped_creature == null)
					instance.dropped_creature = new List<int>();
				if (instance.dropped_item == null)
					instance.dropped_item = new List<int>();
				if (instance.friend_leader_creature_item == null)
					instance.friend_leader_creature_item = new List<Item>();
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

			static void ReadField(Stream stream, int keyByte, CombatInfo instance)
			{
				switch (keyByte)
				{
					case 8:
						instance.area_data_ids.Add((int)ProtocolParser.ReadUInt64(stream));
						return;
					case 16:
						instance.dropped_creature.Add((int)ProtocolParser.ReadUInt64(stream));
						return;
					case 24:
						instance.dropped_item.Add((int)ProtocolParser.ReadUInt64(stream));
						return;
					case 34:
						if (instance.friend_leader_creature == null)
							instance.friend_leader_creature = Creature.DeserializeLengthDelimited(stream);
						else
							Creature.DeserializeLengthDelimited(stream, instance.friend_leader_creature);
						return;
					case 42:
						instance.friend_leader_creature_item.Add(Item.DeserializeLengthDelimited(stream));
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

			public static void Serialize(Stream stream, CombatInfo instance)
			{
				using (var msField = new MemoryStream())
				{
					if (instance.area_data_ids != null)
					{
						foreach (var item in instance.area_data_ids)
						{
							stream.WriteByte(8);
							ProtocolParser.WriteUInt64(stream, (ulong)item);
						}
					}
					if (instance.dropped_creature != null)
					{
						foreach (var item in instance.dropped_creature)
						{
							stream.WriteByte(16);
							ProtocolParser.WriteUInt64(stream, (ulong)item);
						}
					}
					if (instance.dropped_item != null)
					{
						foreach (var item in instance.dropped_item)
						{
							stream.WriteByte(24);
							ProtocolParser.WriteUInt64(stream, (ulong)item);
						}
					}
					if (instance.friend_leader_creature != null)
					{
						stream.WriteByte(34);
						msField.SetLength(0);
						Creature.Serialize(msField, instance.friend_leader_creature);
						ProtocolParser.WriteUInt32(stream, (uint)msField.Length);
						msField.WriteTo(stream);
					}
					if (instance.friend_leader_creature_item != null)
					{
						foreach (var item in instance.friend_leader_creature_item)
						{
							stream.WriteByte(42);
							msField.SetLength(0);
							Item.Serialize(msField, item);
							ProtocolParser.WriteUInt32(stream, (uint)msField.Length);
							msField.WriteTo(stream);
						}
					}
				}
			}

			public static byte[] SerializeToBytes(CombatInfo instance)
			{
				using (var ms = new MemoryStream())
				{
					Serialize(ms, instance);
					return ms.ToArray();
				}
			}

			public static void SerializeLengthDelimited(Stream stream, CombatInfo instance)
			{
				byte[] data = SerializeToBytes(instance);
				ProtocolParser.WriteUInt32(stream, (uint)data.Length);
				stream.Write(data, 0, data.Length);
			}
		}
	}
}
