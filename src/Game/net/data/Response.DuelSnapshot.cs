using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using SilentOrbit.ProtocolBuffers;

namespace creatures
{
	public partial class Response
	{
		// the state of a PvP duel, for joining and replay
		[Serializable]
		public partial class DuelSnapshot
		{
			public enum State
			{
				NONE = 0,
				BATTLE = 1,
			}

			public enum Team
			{
				BLUE = 0,
				RED = 1,
			}

			public enum CoinSide
			{
				NONE = 0,
				HEAD = 1,
				TAIL = 2,
			}

			// one side of the duel
			[Serializable]
			public partial class DuelerInfo
			{
				public const int user_idFieldID = 1;
				public const int nicknameFieldID = 2;
				public const int rankFieldID = 3;
				public const int leagueFieldID = 4;
				public const int ladder_scoreFieldID = 5;
				public const int guild_nameFieldID = 6;
				public const int guild_markFieldID = 7;
				public const int coin_sideFieldID = 8;
				public const int troopFieldID = 9;
				public const int troop_equip_itemFieldID = 10;

				public int user_id { get; set; }
				public string nickname { get; set; }
				public int rank { get; set; }
				public int league { get; set; }
				public int ladder_score { get; set; }
				public string guild_name { get; set; }
				public int guild_mark { get; set; }
				public CoinSide coin_side { get; set; }
				public List<Creature> troop { get; set; }
				public List<Item> troop_equip_item { get; set; }

				public DuelerInfo()
				{
				}

				public static DuelerInfo Deserialize(Stream stream)
				{
					var instance = new DuelerInfo();
					Deserialize(stream, instance);
					return instance;
				}

				public static DuelerInfo DeserializeLengthDelimited(Stream stream)
				{
					var instance = new DuelerInfo();
					DeserializeLengthDelimited(stream, instance);
					return instance;
				}

				public static DuelerInfo DeserializeLength(Stream stream, int length)
				{
					var instance = new DuelerInfo();
					DeserializeLength(stream, length, instance);
					return instance;
				}

				public static DuelerInfo Deserialize(byte[] buffer)
				{
					var instance = new DuelerInfo();
					using (var ms = new MemoryStream(buffer))
						Deserialize(ms, instance);
					return instance;
				}

				public static DuelerInfo Deserialize(byte[] buffer, DuelerInfo instance)
				{
					using (var ms = new MemoryStream(buffer))
						Deserialize(ms, instance);
					return instance;
				}

				public static DuelerInfo Deserialize(Stream stream, DuelerInfo instance)
				{
					if (instance.troop == null)
						instance.troop = new List<Creature>();
					if (instance.troop_equip_item == null)
						instance.troop_equip_item = new List<Item>();
					while (true)
					{
						int keyByte = stream.ReadByte();
						if (keyByte == -1)
							break;
						ReadField(stream, keyByte, instance);
					}
					return instance;
				}

				public static DuelerInfo DeserializeLengthDelimited(Stream stream, DuelerInfo instance)
				{
					int length = (int)ProtocolParser.ReadUInt32(stream);
					return DeserializeLength(stream, length, instance);
				}

				public static DuelerInfo DeserializeLength(Stream stream, int length, DuelerInfo instance)
				{
					if (instance.troop == null)
						instance.troop = new List<Creature>();
					if (instance.troop_equip_item == null)
						instance.troop_equip_item = new List<Item>();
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

				static void ReadField(Stream stream, int keyByte, DuelerInfo instance)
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
						case 32:
							instance.league = (int)ProtocolParser.ReadUInt64(stream);
							return;
						case 40:
							instance.ladder_score = (int)ProtocolParser.ReadUInt64(stream);
							return;
						case 50:
							instance.guild_name = ProtocolParser.ReadString(stream);
							return;
						case 56:
							instance.guild_mark = (int)ProtocolParser.ReadUInt64(stream);
							return;
						case 64:
							instance.coin_side = (CoinSide)ProtocolParser.ReadUInt64(stream);
							return;
						case 74:
							instance.troop.Add(Creature.DeserializeLengthDelimited(stream));
							return;
						case 82:
							instance.troop_equip_item.Add(Item.DeserializeLengthDelimited(stream));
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

				public static void Serialize(Stream stream, DuelerInfo instance)
				{
					using (var msField = new MemoryStream())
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
						stream.WriteByte(32);
						ProtocolParser.WriteUInt64(stream, (ulong)instance.league);
						stream.WriteByte(40);
						ProtocolParser.WriteUInt64(stream, (ulong)instance.ladder_score);
						if (instance.guild_name != null)
						{
							stream.WriteByte(50);
							ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.guild_name));
						}
						stream.WriteByte(56);
						ProtocolParser.WriteUInt64(stream, (ulong)instance.guild_mark);
						stream.WriteByte(64);
						ProtocolParser.WriteUInt64(stream, (ulong)instance.coin_side);
						if (instance.troop != null)
						{
							foreach (var item in instance.troop)
							{
								stream.WriteByte(74);
								msField.SetLength(0);
								Creature.Serialize(msField, item);
								ProtocolParser.WriteUInt32(stream, (uint)msField.Length);
								msField.WriteTo(stream);
							}
						}
						if (instance.troop_equip_item != null)
						{
							foreach (var item in instance.troop_equip_item)
							{
								stream.WriteByte(82);
								msField.SetLength(0);
								Item.Serialize(msField, item);
								ProtocolParser.WriteUInt32(stream, (uint)msField.Length);
								msField.WriteTo(stream);
							}
						}
					}
				}

				public static byte[] SerializeToBytes(DuelerInfo instance)
				{
					using (var ms = new MemoryStream())
					{
						Serialize(ms, instance);
						return ms.ToArray();
					}
				}

				public static void SerializeLengthDelimited(Stream stream, DuelerInfo instance)
				{
					byte[] data = SerializeToBytes(instance);
					ProtocolParser.WriteUInt32(stream, (uint)data.Length);
					stream.Write(data, 0, data.Length);
				}
			}

			public const int stateFieldID = 1;
			public const int turn_countFieldID = 2;
			public const int skill_tableFieldID = 3;
			public const int skill_table_indexFieldID = 4;
			public const int random_seedFieldID = 5;
			public const int random_countFieldID = 6;
			public const int duelerFieldID = 7;
			public const int objectsFieldID = 8;
			public const int field_skill_positionFieldID = 9;
			public const int sync_serialFieldID = 10;
			public const int commandsFieldID = 11;
			public const int dungeon_data_idFieldID = 12;
			public const int area_data_idFieldID = 13;
			public const int current_teamFieldID = 14;

			public State state { get; set; }
			public int turn_count { get; set; }
			public List<int> skill_table { get; set; }
			public int skill_table_index { get; set; }
			public ulong random_seed { get; set; }
			public int random_count { get; set; }
			public List<DuelerInfo> dueler { get; set; }
			public List<Object> objects { get; set; }
			public List<int> field_skill_position { get; set; }
			public int sync_serial { get; set; }
			public List<Command> commands { get; set; }
			public int dungeon_data_id { get; set; }
			public int area_data_id { get; set; }
			public Team current_team { get; set; }

			public DuelSnapshot()
			{
			}

			public static DuelSnapshot Deserialize(Stream stream)
			{
				var instance = new DuelSnapshot();
				Deserialize(stream, instance);
				return instance;
			}

			public static DuelSnapshot DeserializeLengthDelimited(Stream stream)
			{
				var instance = new DuelSnapshot();
				DeserializeLengthDelimited(stream, instance);
				return instance;
			}

			public static DuelSnapshot DeserializeLength(Stream stream, int length)
			{
				var instance = new DuelSnapshot();
				DeserializeLength(stream, length, instance);
				return instance;
			}

			public static DuelSnapshot Deserialize(byte[] buffer)
			{
				var instance = new DuelSnapshot();
				using (var ms = new MemoryStream(buffer))
					Deserialize(ms, instance);
				return instance;
			}

			public static DuelSnapshot Deserialize(byte[] buffer, DuelSnapshot instance)
			{
				using (var ms = new MemoryStream(buffer))
					Deserialize(ms, instance);
				return instance;
			}

			public static DuelSnapshot Deserialize(Stream stream, DuelSnapshot instance)
			{
				if (instance.skill_table == null)
					instance.skill_table = new List<int>();
				if (instance.dueler == null)
					instance.dueler = new List<DuelerInfo>();
				if (instance.objects == null)
					instance.objects = new List<Object>();
				if (instance.field_skill_position == null)
					instance.field_skill_position = new List<int>();
				if (instance.commands == null)
					instance.commands = new List<Command>();
				while (true)
				{
					int keyByte = stream.ReadByte();
					if (keyByte == -1)
						break;
					ReadField(stream, keyByte, instance);
				}
				return instance;
			}

			public static DuelSnapshot DeserializeLengthDelimited(Stream stream, DuelSnapshot instance)
			{
				int length = (int)ProtocolParser.ReadUInt32(stream);
				return DeserializeLength(stream, length, instance);
			}

			public static DuelSnapshot DeserializeLength(Stream stream, int length, DuelSnapshot instance)
			{
				if (instance.skill_table == null)
					instance.skill_table = new List<int>();
				if (instance.dueler == null)
					instance.dueler = new List<DuelerInfo>();
				if (instance.objects == null)
					instance.objects = new List<Object>();
				if (instance.field_skill_position == null)
					instance.field_skill_position = new List<int>();
				if (instance.commands == null)
					instance.commands = new List<Command>();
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

			static void ReadField(Stream stream, int keyByte, DuelSnapshot instance)
			{
				switch (keyByte)
				{
					case 8:
						instance.state = (State)ProtocolParser.ReadUInt64(stream);
						return;
					case 16:
						instance.turn_count = (int)ProtocolParser.ReadUInt64(stream);
						return;
					case 24:
						instance.skill_table.Add((int)ProtocolParser.ReadUInt64(stream));
						return;
					case 32:
						instance.skill_table_index = (int)ProtocolParser.ReadUInt64(stream);
						return;
					case 40:
						instance.random_seed = ProtocolParser.ReadUInt64(stream);
						return;
					case 48:
						instance.random_count = (int)ProtocolParser.ReadUInt64(stream);
						return;
					case 58:
						instance.dueler.Add(DuelerInfo.DeserializeLengthDelimited(stream));
						return;
					case 66:
						instance.objects.Add(Object.DeserializeLengthDelimited(stream));
						return;
					case 72:
						instance.field_skill_position.Add((int)ProtocolParser.ReadUInt64(stream));
						return;
					case 80:
						instance.sync_serial = (int)ProtocolParser.ReadUInt64(stream);
						return;
					case 90:
						instance.commands.Add(Command.DeserializeLengthDelimited(stream));
						return;
					case 96:
						instance.dungeon_data_id = (int)ProtocolParser.ReadUInt64(stream);
						return;
					case 104:
						instance.area_data_id = (int)ProtocolParser.ReadUInt64(stream);
						return;
					case 112:
						instance.current_team = (Team)ProtocolParser.ReadUInt64(stream);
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

			public static void Serialize(Stream stream, DuelSnapshot instance)
			{
				using (var msField = new MemoryStream())
				{
					stream.WriteByte(8);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.state);
					stream.WriteByte(16);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.turn_count);
					if (instance.skill_table != null)
					{
						foreach (var item in instance.skill_table)
						{
							stream.WriteByte(24);
							ProtocolParser.WriteUInt64(stream, (ulong)item);
						}
					}
					stream.WriteByte(32);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.skill_table_index);
					stream.WriteByte(40);
					ProtocolParser.WriteUInt64(stream, instance.random_seed);
					stream.WriteByte(48);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.random_count);
					if (instance.dueler != null)
					{
						foreach (var item in instance.dueler)
						{
							stream.WriteByte(58);
							msField.SetLength(0);
							DuelerInfo.Serialize(msField, item);
							ProtocolParser.WriteUInt32(stream, (uint)msField.Length);
							msField.WriteTo(stream);
						}
					}
					if (instance.objects != null)
					{
						foreach (var item in instance.objects)
						{
							stream.WriteByte(66);
							msField.SetLength(0);
							Object.Serialize(msField, item);
							ProtocolParser.WriteUInt32(stream, (uint)msField.Length);
							msField.WriteTo(stream);
						}
					}
					if (instance.field_skill_position != null)
					{
						foreach (var item in instance.field_skill_position)
						{
							stream.WriteByte(72);
							ProtocolParser.WriteUInt64(stream, (ulong)item);
						}
					}
					stream.WriteByte(80);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.sync_serial);
					if (instance.commands != null)
					{
						foreach (var item in instance.commands)
						{
							stream.WriteByte(90);
							msField.SetLength(0);
							Command.Serialize(msField, item);
							ProtocolParser.WriteUInt32(stream, (uint)msField.Length);
							msField.WriteTo(stream);
						}
					}
					stream.WriteByte(96);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.dungeon_data_id);
					stream.WriteByte(104);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.area_data_id);
					stream.WriteByte(112);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.current_team);
				}
			}

			public static byte[] SerializeToBytes(DuelSnapshot instance)
			{
				using (var ms = new MemoryStream())
				{
					Serialize(ms, instance);
					return ms.ToArray();
				}
			}

			public static void SerializeLengthDelimited(Stream stream, DuelSnapshot instance)
			{
				byte[] data = SerializeToBytes(instance);
				ProtocolParser.WriteUInt32(stream, (uint)data.Length);
				stream.Write(data, 0, data.Length);
			}
		}
	}
}
