using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using SilentOrbit.ProtocolBuffers;

namespace creatures
{
	// a creature as the server sends it
	[Serializable]
	public partial class Creature
	{
		// a buff on the creature
		[Serializable]
		public partial class Buff
		{
			public const int skill_data_idFieldID = 1;
			public const int durationFieldID = 2;
			public const int skill_id_duelFieldID = 3;
			public const int skill_levelFieldID = 4;
			public const int skill_upgrade_levelFieldID = 5;
			public const int skill_damage_increase_multiFieldID = 6;

			public int skill_data_id { get; set; }
			public int duration { get; set; }
			public int skill_id_duel { get; set; }
			public int skill_level { get; set; }
			public int skill_upgrade_level { get; set; }
			public float skill_damage_increase_multi { get; set; }

			public Buff()
			{
			}

			public static Buff Deserialize(Stream stream)
			{
				var instance = new Buff();
				Deserialize(stream, instance);
				return instance;
			}

			public static Buff DeserializeLengthDelimited(Stream stream)
			{
				var instance = new Buff();
				DeserializeLengthDelimited(stream, instance);
				return instance;
			}

			public static Buff DeserializeLength(Stream stream, int length)
			{
				var instance = new Buff();
				DeserializeLength(stream, length, instance);
				return instance;
			}

			public static Buff Deserialize(byte[] buffer)
			{
				var instance = new Buff();
				using (var ms = new MemoryStream(buffer))
					Deserialize(ms, instance);
				return instance;
			}

			public static Buff Deserialize(byte[] buffer, Buff instance)
			{
				using (var ms = new MemoryStream(buffer))
					Deserialize(ms, instance);
				return instance;
			}

			public static Buff Deserialize(Stream stream, Buff instance)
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

			public static Buff DeserializeLengthDelimited(Stream stream, Buff instance)
			{
				int length = (int)ProtocolParser.ReadUInt32(stream);
				return DeserializeLength(stream, length, instance);
			}

			public static Buff DeserializeLength(Stream stream, int length, Buff instance)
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

			static void ReadField(Stream stream, int keyByte, Buff instance)
			{
				switch (keyByte)
				{
					case 8:
						instance.skill_data_id = (int)ProtocolParser.ReadUInt64(stream);
						return;
					case 16:
						instance.duration = (int)ProtocolParser.ReadUInt64(stream);
						return;
					case 24:
						instance.skill_id_duel = (int)ProtocolParser.ReadUInt64(stream);
						return;
					case 32:
						instance.skill_level = (int)ProtocolParser.ReadUInt64(stream);
						return;
					case 40:
						instance.skill_upgrade_level = (int)ProtocolParser.ReadUInt64(stream);
						return;
					case 53:
						instance.skill_damage_increase_multi = new BinaryReader(stream).ReadSingle();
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

			public static void Serialize(Stream stream, Buff instance)
			{
				stream.WriteByte(8);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.skill_data_id);
				stream.WriteByte(16);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.duration);
				stream.WriteByte(24);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.skill_id_duel);
				stream.WriteByte(32);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.skill_level);
				stream.WriteByte(40);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.skill_upgrade_level);
				stream.WriteByte(53);
				new BinaryWriter(stream).Write(instance.skill_damage_increase_multi);
			}

			public static byte[] SerializeToBytes(Buff instance)
			{
				using (var ms = new MemoryStream())
				{
					Serialize(ms, instance);
					return ms.ToArray();
				}
			}

			public static void SerializeLengthDelimited(Stream stream, Buff instance)
			{
				byte[] data = SerializeToBytes(instance);
				ProtocolParser.WriteUInt32(stream, (uint)data.Length);
				stream.Write(data, 0, data.Length);
			}
		}

		public const int creature_idFieldID = 1;
		public const int creature_data_idFieldID = 2;
		public const int levelFieldID = 3;
		public const int expFieldID = 4;
		public const int hpFieldID = 5;
		public const int barrierFieldID = 6;
		public const int positionFieldID = 7;
		public const int skill_levelFieldID = 8;
		public const int skill_energyFieldID = 9;
		public const int skill_stack_countFieldID = 10;
		public const int skill_upgrade_levelFieldID = 11;
		public const int plus_levelFieldID = 12;
		public const int plus_bonus_rateFieldID = 13;
		public const int transcendence_levelFieldID = 14;
		public const int transcendence_expFieldID = 15;
		public const int creature_lockFieldID = 16;
		public const int equip_item_id_weaponFieldID = 17;
		public const int equip_item_id_protectionFieldID = 18;
		public const int equip_item_id_accessoryFieldID = 19;
		public const int equip_item_id_runeFieldID = 20;
		public const int buff_listFieldID = 21;

		public int creature_id { get; set; }
		public int creature_data_id { get; set; }
		public int level { get; set; }
		public int exp { get; set; }
		public int hp { get; set; }
		public int barrier { get; set; }
		public int position { get; set; }
		public int skill_level { get; set; }
		public int skill_energy { get; set; }
		public int skill_stack_count { get; set; }
		public int skill_upgrade_level { get; set; }
		public int plus_level { get; set; }
		public int plus_bonus_rate { get; set; }
		public int transcendence_level { get; set; }
		public int transcendence_exp { get; set; }
		public bool creature_lock { get; set; }
		public int equip_item_id_weapon { get; set; }
		public int equip_item_id_protection { get; set; }
		public int equip_item_id_accessory { get; set; }
		public int equip_item_id_rune { get; set; }
		public List<Buff> buff_list { get; set; }

		public Creature()
		{
		}

		public static Creature Deserialize(Stream stream)
		{
			var instance = new Creature();
			Deserialize(stream, instance);
			return instance;
		}

		public static Creature DeserializeLengthDelimited(Stream stream)
		{
			var instance = new Creature();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static Creature DeserializeLength(Stream stream, int length)
		{
			var instance = new Creature();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		public static Creature Deserialize(byte[] buffer)
		{
			var instance = new Creature();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static Creature Deserialize(byte[] buffer, Creature instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static Creature Deserialize(Stream stream, Creature instance)
		{
			if (instance.buff_list == null)
				instance.buff_list = new List<Buff>();
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				ReadField(stream, keyByte, instance);
			}
			return instance;
		}

		public static Creature DeserializeLengthDelimited(Stream stream, Creature instance)
		{
			int length = (int)ProtocolParser.ReadUInt32(stream);
			return DeserializeLength(stream, length, instance);
		}

		public static Creature DeserializeLength(Stream stream, int length, Creature instance)
		{
			if (instance.buff_list == null)
				instance.buff_list = new List<Buff>();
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

		static void ReadField(Stream stream, int keyByte, Creature instance)
		{
			switch (keyByte)
			{
				case 8:
					instance.creature_id = (int)ProtocolParser.ReadUInt64(stream);
					return;
				case 16:
					instance.creature_data_id = (int)ProtocolParser.ReadUInt64(stream);
					return;
				case 24:
					instance.level = (int)ProtocolParser.ReadUInt64(stream);
					return;
				case 32:
					instance.exp = (int)ProtocolParser.ReadUInt64(stream);
					return;
				case 40:
					instance.hp = (int)ProtocolParser.ReadUInt64(stream);
					return;
				case 48:
					instance.barrier = (int)ProtocolParser.ReadUInt64(stream);
					return;
				case 56:
					instance.position = (int)ProtocolParser.ReadUInt64(stream);
					return;
				case 64:
					instance.skill_level = (int)ProtocolParser.ReadUInt64(stream);
					return;
				case 72:
					instance.skill_energy = (int)ProtocolParser.ReadUInt64(stream);
					return;
				case 80:
					instance.skill_stack_count = (int)ProtocolParser.ReadUInt64(stream);
					return;
				case 88:
					instance.skill_upgrade_level = (int)ProtocolParser.ReadUInt64(stream);
					return;
				case 96:
					instance.plus_level = (int)ProtocolParser.ReadUInt64(stream);
					return;
				case 104:
					instance.plus_bonus_rate = (int)ProtocolParser.ReadUInt64(stream);
					return;
				case 112:
					instance.transcendence_level = (int)ProtocolParser.ReadUInt64(stream);
					return;
				case 120:
					instance.transcendence_exp = (int)ProtocolParser.ReadUInt64(stream);
					return;
			}
			Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
			switch (key.Field)
			{
				case 0:
					throw new InvalidDataException("Invalid field id: 0, something went wrong in the stream");
				case 16:
					if (key.WireType != Wire.Varint)
						break;
					instance.creature_lock = ProtocolParser.ReadBool(stream);
					return;
				case 17:
					if (key.WireType != Wire.Varint)
						break;
					instance.equip_item_id_weapon = (int)ProtocolParser.ReadUInt64(stream);
					return;
				case 18:
					if (key.WireType != Wire.Varint)
						break;
					instance.equip_item_id_protection = (int)ProtocolParser.ReadUInt64(stream);
					return;
				case 19:
					if (key.WireType != Wire.Varint)
						break;
					instance.equip_item_id_accessory = (int)ProtocolParser.ReadUInt64(stream);
					return;
				case 20:
					if (key.WireType != Wire.Varint)
						break;
					instance.equip_item_id_rune = (int)ProtocolParser.ReadUInt64(stream);
					return;
				case 21:
					if (key.WireType != Wire.LengthDelimited)
						break;
					instance.buff_list.Add(Buff.DeserializeLengthDelimited(stream));
					return;
			}
			ProtocolParser.SkipKey(stream, key);
		}

		public static void Serialize(Stream stream, Creature instance)
		{
			using (var msField = new MemoryStream())
			{
				stream.WriteByte(8);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.creature_id);
				stream.WriteByte(16);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.creature_data_id);
				stream.WriteByte(24);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.level);
				stream.WriteByte(32);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.exp);
				stream.WriteByte(40);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.hp);
				stream.WriteByte(48);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.barrier);
				stream.WriteByte(56);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.position);
				stream.WriteByte(64);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.skill_level);
				stream.WriteByte(72);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.skill_energy);
				stream.WriteByte(80);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.skill_stack_count);
				stream.WriteByte(88);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.skill_upgrade_level);
				stream.WriteByte(96);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.plus_level);
				stream.WriteByte(104);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.plus_bonus_rate);
				stream.WriteByte(112);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.transcendence_level);
				stream.WriteByte(120);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.transcendence_exp);
				stream.Write(new byte[]{128, 1}, 0, 2);
				ProtocolParser.WriteBool(stream, instance.creature_lock);
				stream.Write(new byte[]{136, 1}, 0, 2);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.equip_item_id_weapon);
				stream.Write(new byte[]{144, 1}, 0, 2);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.equip_item_id_protection);
				stream.Write(new byte[]{152, 1}, 0, 2);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.equip_item_id_accessory);
				stream.Write(new byte[]{160, 1}, 0, 2);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.equip_item_id_rune);
				if (instance.buff_list != null)
				{
					foreach (var item in instance.buff_list)
					{
						stream.Write(new byte[]{170, 1}, 0, 2);
						msField.SetLength(0);
						Buff.Serialize(msField, item);
						ProtocolParser.WriteUInt32(stream, (uint)msField.Length);
						msField.WriteTo(stream);
					}
				}
			}
		}

		public static byte[] SerializeToBytes(Creature instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		public static void SerializeLengthDelimited(Stream stream, Creature instance)
		{
			byte[] data = SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}
	}
}
