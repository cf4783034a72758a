/*
 * Defines request messages in the protocol buffer wire format. Each message is a class with int
 * fields and static methods that read or write those fields through ProtocolParser. Writing flows
 * Serialize, then SerializeToBytes (into a MemoryStream), then SerializeLengthDelimited, which
 * adds the byte count as a varint prefix. Reading has three modes: Deserialize consumes until the
 * stream ends, DeserializeLengthDelimited first reads a varint length, and DeserializeLength takes
 * the length from the caller; the bounded modes need a stream that reports Position. Known fields
 * are matched by tag, other keys are decoded and skipped, and field number 0 is rejected as
 * corrupt data.
 */
using System;
using SilentOrbit.ProtocolBuffers;
using System.IO;
namespace creatures
{
	#region Messages
	public partial class Request
	{
		public partial class Cheat
		{
			/// <summary>
			/// Members travel as their integer value. Serialize writes (ulong)(int)type, and
			/// DeserializeLength casts whatever integer arrives back to this enum without checking
			/// that it is defined, so renumbering a member changes what goes on the wire.
			/// </summary>
			public enum CheatType
			{
				Rank = 1,
				Gold = 2,
				Gem = 3,
				Ap = 4,
				Bp = 5,
				Cp = 6,
				ClearDungeon = 7,
				Creature = 8,
				RaidPoint = 9,
				LadderScore = 10,
				ChallengeArenaReset = 11,
				ChallengeTowerReset = 12,
				ClearHardDungeon = 13,
				ClearHellDungeon = 14,
				Token = 15,
				Crystal = 16,
				Item = 17,
				GuildPoint = 18,
				AdventPoint = 19,
				ClearTutorial = 20,
				ResetTutorial = 21,
				ClearCashPurchaseLog = 22,
				ReceiveShopItemMail = 23,
				GachaTest = 24,
			}
		
			/// <summary>
			/// Field 1, tag byte 8 (field 1 shifted left three bits, combined with varint wire type
			/// 0).
			/// </summary>
			public CheatType type { get; set; }
		
			/// <summary>
			/// Field 2, tag byte 16.
			/// </summary>
			public int value { get; set; }
		
			/// <summary>
			/// Field 10, tag byte 80; fields 3 to 9 have no member here, so DeserializeLength skips
			/// them if they appear.
			/// </summary>
			public int creature_level { get; set; }
		
			/// <summary>
			/// Field 11, tag byte 88.
			/// </summary>
			public int upgrade_level { get; set; }
		
			/// <summary>
			/// Field 12, tag byte 96.
			/// </summary>
			public int skill_level { get; set; }
		
			/// <summary>
			/// Field 13, tag byte 104.
			/// </summary>
			public int transcendence_level { get; set; }
		
			/// <summary>
			/// Field 14, tag byte 112, the last field whose tag fits in one byte.
			/// </summary>
			public int skill_upgrade_level { get; set; }
		
			/// <summary>
			/// Field 20: its key 20 &lt;&lt; 3 = 160 is above 127, so the tag takes two varint
			/// bytes, 160 and 1, and cannot be matched by the single-byte switch.
			/// </summary>
			public int item_level { get; set; }
		
			/// <summary>
			/// Field 21, key 168, written as bytes 168 and 1.
			/// </summary>
			public int option_data_id { get; set; }

			/// <summary>
			/// Reads fields into the given instance until exactly length bytes past the current
			/// position are consumed; any length prefix must already have been read by the caller.
			/// A field that appears twice keeps its last value.
			/// </summary>
			public static Cheat DeserializeLength(Stream stream, int length, Cheat instance)
			{
				// limit is absolute: with Position 10 and length 6, the loop stops at offset 16.
				long limit = stream.Position + length;
				while (stream.Position < limit)
				{
					// ReadByte returns -1 at end of stream, which inside a bounded message means
					// the data was cut short.
					int field = stream.ReadByte();
					switch (field)
					{
						case -1:
							throw new EndOfStreamException();
						case 8:
							// Varints are read as 64 bits and truncated to int, so a negative
							// value written as a ten-byte sign-extended varint comes back as the
							// same int.
							instance.type = (CheatType)(int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 16:
							instance.value = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 80:
							instance.creature_level = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 88:
							instance.upgrade_level = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 96:
							instance.skill_level = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 104:
							instance.transcendence_level = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 112:
							instance.skill_upgrade_level = (int)ProtocolParser.ReadUInt64(stream);
							continue;
					}
					
					// Any byte not matched above is the first byte of a key. ReadKey continues the
					// varint when needed, which is how fields 20 and 21 (bytes 160 1 and 168 1)
					// are decoded here.
					var key = ProtocolParser.ReadKey((byte)field, stream);
					switch(key.Field)
					{
						// Field number 0 cannot occur in valid data, so it is treated as a corrupt
						// stream rather than skipped.
						case 0:
							throw new System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
						case 20:
							// Fields 20 and 21 are read as numbers only when they carry the varint
							// wire type.
							if (key.WireType != Wire.Varint)
								break;
							instance.item_level = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 21:
							if (key.WireType != Wire.Varint)
								break;
							instance.option_data_id = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						default:
							// Fields this class does not define are skipped by wire type, so they
							// do not stop the read.
							ProtocolParser.SkipKey(stream, key);
							break;
					}
				}
				
				// A field that starts before limit but ends after it leaves Position past limit.
				// This check turns that into an error instead of reading into whatever follows.
				if (stream.Position != limit)
					throw new System.InvalidOperationException("Read past max limit");
				
				return instance;
			}

			/// <summary>
			/// Writes every field unconditionally, zeros included, in ascending field order: 1, 2,
			/// 10 to 14, then 20 and 21. No length prefix is written; use SerializeLengthDelimited
			/// when the reader expects one.
			/// </summary>
			public static void Serialize(Stream stream, Cheat instance)
			{
				using(var ms = new MemoryStream(0))
				{
					// Each field is a literal tag byte followed by a varint; a type of 3 becomes
					// bytes 8 and 3.
					stream.WriteByte((byte)8);
					ProtocolParser.WriteUInt64(stream, (ulong)(int)instance.type);
					stream.WriteByte((byte)16);
					// Casting an int to ulong sign-extends, so a value of -1 is written as a
					// ten-byte varint.
					ProtocolParser.WriteUInt64(stream, (ulong)instance.value);
					stream.WriteByte((byte)80);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.creature_level);
					stream.WriteByte((byte)88);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.upgrade_level);
					stream.WriteByte((byte)96);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.skill_level);
					stream.WriteByte((byte)104);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.transcendence_level);
					stream.WriteByte((byte)112);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.skill_upgrade_level);
					// Field 20's two-byte key is written from a fixed array because it cannot be
					// written with WriteByte.
					stream.Write(new byte[]{160, 1}, 0, 2);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.item_level);
					stream.Write(new byte[]{168, 1}, 0, 2);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.option_data_id);
				}
			}
			
			/// <summary>
			/// Serializes into a growable MemoryStream and returns a copy of only the bytes
			/// written.
			/// </summary>
			public static byte[] SerializeToBytes(Cheat instance)
			{
				using (var ms = new MemoryStream())
				{
					Serialize(ms, instance);
					return ms.ToArray();
				}
			}
			
			/// <summary>
			/// Buffers the message first because its length must be known before the varint prefix;
			/// a 9-byte body is written as 09 followed by the 9 bytes.
			/// </summary>
			public static void SerializeLengthDelimited(Stream stream, Cheat instance)
			{
				byte[] buffer = SerializeToBytes(instance);
				ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
				stream.Write(buffer, 0, buffer.Length);
			}
		}
		/// <summary>
		/// Message with one varint field, dungeon_id, as field 1 with tag byte 8.
		/// </summary>
		[global::System.Serializable]
		public class GetChallengeTowerFriendInfo
		{
			
			public GetChallengeTowerFriendInfo() {}
		
			public int dungeon_id { get; set; }
		
		/// <summary>
		/// For varint fields the tag byte is the field number times 8, so field 1 gives 8.
		/// </summary>
		public const int dungeon_idFieldID = 1;

			/// <summary>
			/// Reads the whole stream into a new instance; the message ends only at end of stream.
			/// </summary>
			public static GetChallengeTowerFriendInfo Deserialize(Stream stream)
			{
				GetChallengeTowerFriendInfo instance = new GetChallengeTowerFriendInfo();
				Deserialize(stream, instance);
				return instance;
			}

			/// <summary>
			/// Reads a varint length prefix, then that many bytes, into a new instance.
			/// </summary>
			public static GetChallengeTowerFriendInfo DeserializeLengthDelimited(Stream stream)
			{
				GetChallengeTowerFriendInfo instance = new GetChallengeTowerFriendInfo();
				DeserializeLengthDelimited(stream, instance);
				return instance;
			}

			/// <summary>
			/// Caller supplies the byte count; no prefix is read.
			/// </summary>
			public static GetChallengeTowerFriendInfo DeserializeLength(Stream stream, int length)
			{
				GetChallengeTowerFriendInfo instance = new GetChallengeTowerFriendInfo();
				DeserializeLength(stream, length, instance);
				return instance;
			}

			/// <summary>
			/// Wraps buffer in a MemoryStream so the whole array is read as one message.
			/// </summary>
			public static GetChallengeTowerFriendInfo Deserialize(byte[] buffer)
			{
				GetChallengeTowerFriendInfo instance = new GetChallengeTowerFriendInfo();
				using (var ms = new MemoryStream(buffer))
					Deserialize(ms, instance);
				return instance;
			}

			/// <summary>
			/// Fills an existing instance, so fields missing from buffer keep their current values.
			/// </summary>
			public static GetChallengeTowerFriendInfo Deserialize(byte[] buffer, GetChallengeTowerFriendInfo instance)
			{
				using (var ms = new MemoryStream(buffer))
					Deserialize(ms, instance);
				return instance;
			}

			/// <summary>
			/// Unbounded read: -1 from ReadByte is the normal end, so a truncated buffer yields an
			/// instance holding whatever fields were read before the cut.
			/// </summary>
			public static GetChallengeTowerFriendInfo Deserialize(Stream stream, GetChallengeTowerFriendInfo instance)
			{
				while (true)
				{
					int field = stream.ReadByte();
					switch (field)
					{
						case -1:
							return instance;
						
						default:
							// Byte 8 is field 1 as a varint; any other byte starts a general key.
							if (field == 8)
							{
								instance.dungeon_id = (int)ProtocolParser.ReadUInt64(stream);
								continue;
							}
						
							var key = ProtocolParser.ReadKey((byte)field, stream);
							switch(key.Field)
							{
								case 0:
									throw new System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
								default:
									ProtocolParser.SkipKey(stream, key);
									break;
							}
							break;
					}
				}
			}
			
			public static GetChallengeTowerFriendInfo DeserializeLengthDelimited(Stream stream, GetChallengeTowerFriendInfo instance)
			{
				// Adding Position turns the prefix into an absolute end offset. For bytes 02 08 05
				// starting at offset 0: Position becomes 1 after the prefix, the end is 3,
				// dungeon_id is set to 5, and Position finishes at exactly 3.
				long length = (long)ProtocolParser.ReadUInt32(stream);
				length += stream.Position;
				while (stream.Position < length)
				{
					int field = stream.ReadByte();
					switch (field)
					{
						default:
							if (field == 8)
							{
								instance.dungeon_id = (int)ProtocolParser.ReadUInt64(stream);
								continue;
							}
						
							var key = ProtocolParser.ReadKey((byte)field, stream);
							switch(key.Field)
							{
								case 0:
									throw new System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
								default:
									ProtocolParser.SkipKey(stream, key);
									break;
							}
							break;
						// Inside a length-delimited message, reaching end of stream before the end
						// offset is an error, unlike in the unbounded Deserialize.
						case -1:
							throw new EndOfStreamException();
					}
				}
				
				// Catches a field that ran past the declared length.
				if (stream.Position != length)
					throw new System.InvalidOperationException("Read past max limit");
				
				return instance;
			}
			
			/// <summary>
			/// Same loop as DeserializeLengthDelimited, but the length comes from the caller.
			/// </summary>
			public static GetChallengeTowerFriendInfo DeserializeLength(Stream stream, int length, GetChallengeTowerFriendInfo instance)
			{
				long limit = stream.Position + length;
				while (stream.Position < limit)
				{
					int field = stream.ReadByte();
					switch (field)
					{
						default:
							if (field == 8)
							{
								instance.dungeon_id = (int)ProtocolParser.ReadUInt64(stream);
								continue;
							}
						
							var key = ProtocolParser.ReadKey((byte)field, stream);
							switch(key.Field)
							{
								case 0:
									throw new System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
								default:
									ProtocolParser.SkipKey(stream, key);
									break;
							}
							break;
						case -1:
							throw new EndOfStreamException();
					}
				}
				
				if (stream.Position != limit)
					throw new System.InvalidOperationException("Read past max limit");
				
				return instance;
			}
			/// <summary>
			/// Writes the tag and value even when dungeon_id is 0. For example, 300 becomes 08 AC
			/// 02: the low seven bits give 44, adding the continuation bit gives 172 (AC), and the
			/// remaining 300 &gt;&gt; 7 gives 2.
			/// </summary>
			public static void Serialize(Stream stream, GetChallengeTowerFriendInfo instance)
			{
				using(var ms = new MemoryStream())
				stream.WriteByte((byte)8);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.dungeon_id);

			}
			
			public static byte[] SerializeToBytes(GetChallengeTowerFriendInfo instance)
			{
				using (var ms = new MemoryStream())
				{
					Serialize(ms, instance);
					return ms.ToArray();
				}
			}
			
			/// <summary>
			/// Continuing the example above, the three bytes 08 AC 02 are preceded by the prefix
			/// 03.
			/// </summary>
			public static void SerializeLengthDelimited(Stream stream, GetChallengeTowerFriendInfo instance)
			{
				byte[] buffer = SerializeToBytes(instance);
				ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
				stream.Write(buffer, 0, buffer.Length);
			}
		}
		/// <summary>
		/// Four varint fields numbered 1 to 4, with tag bytes 8, 16, 24 and 32.
		/// </summary>
		[global::System.Serializable]
		public class ChallengeTower
		{
			
			public ChallengeTower() {}
		
			public int dungeon_id { get; set; }
		
		public const int dungeon_idFieldID = 1;
		
			public int region_id { get; set; }
		
		public const int region_idFieldID = 2;
		
			public int dungeon_type { get; set; }
		
		public const int dungeon_typeFieldID = 3;
		
			public int dead_creature_count { get; set; }
		
		public const int dead_creature_countFieldID = 4;

			public static ChallengeTower Deserialize(Stream stream)
			{
				ChallengeTower instance = new ChallengeTower();
				Deserialize(stream, instance);
				return instance;
			}

			public static ChallengeTower DeserializeLengthDelimited(Stream stream)
			{
				ChallengeTower instance = new ChallengeTower();
				DeserializeLengthDelimited(stream, instance);
				return instance;
			}

			public static ChallengeTower DeserializeLength(Stream stream, int length)
			{
				ChallengeTower instance = new ChallengeTower();
				DeserializeLength(stream, length, instance);
				return instance;
			}

			public static ChallengeTower Deserialize(byte[] buffer)
			{
				ChallengeTower instance = new ChallengeTower();
				using (var ms = new MemoryStream(buffer))
					Deserialize(ms, instance);
				return instance;
			}

			public static ChallengeTower Deserialize(byte[] buffer, ChallengeTower instance)
			{
				using (var ms = new MemoryStream(buffer))
					Deserialize(ms, instance);
				return instance;
			}

			/// <summary>
			/// Unbounded read until end of stream; a field that is repeated keeps its last value.
			/// </summary>
			public static ChallengeTower Deserialize(Stream stream, ChallengeTower instance)
			{
				while (true)
				{
					int field = stream.ReadByte();
					switch (field)
					{
						case -1:
							return instance;
						case 8:
							instance.dungeon_id = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 16:
							instance.region_id = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 24:
							instance.dungeon_type = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 32:
							instance.dead_creature_count = (int)ProtocolParser.ReadUInt64(stream);
							continue;
					
						default:
							
							var key = ProtocolParser.ReadKey((byte)field, stream);
							switch(key.Field)
							{
								case 0:
									throw new System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
								default:
									ProtocolParser.SkipKey(stream, key);
									break;
							}
							break;
					}
				}
			}
			
			public static ChallengeTower DeserializeLengthDelimited(Stream stream, ChallengeTower instance)
			{
				// Position after the prefix plus the prefix value gives the offset at which the
				// message ends.
				long length = (long)ProtocolParser.ReadUInt32(stream);
				length += stream.Position;
				while (stream.Position < length)
				{
					int field = stream.ReadByte();
					switch (field)
					{
						// Where default sits in the switch does not matter: -1 and the known tags
						// are still matched before default.
						default:
						
							
							var key = ProtocolParser.ReadKey((byte)field, stream);
							switch(key.Field)
							{
								case 0:
									throw new System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
								default:
									ProtocolParser.SkipKey(stream, key);
									break;
							}
							break;
						case -1:
							throw new EndOfStreamException();
						case 8:
							instance.dungeon_id = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 16:
							instance.region_id = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 24:
							instance.dungeon_type = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 32:
							instance.dead_creature_count = (int)ProtocolParser.ReadUInt64(stream);
							continue;
					}
				}
				
				if (stream.Position != length)
					throw new System.InvalidOperationException("Read past max limit");
				
				return instance;
			}
			
			/// <summary>
			/// The caller supplies the byte count; the loop and the end check match
			/// DeserializeLengthDelimited.
			/// </summary>
			public static ChallengeTower DeserializeLength(Stream stream, int length, ChallengeTower instance)
			{
				long limit = stream.Position + length;
				while (stream.Position < limit)
				{
					int field = stream.ReadByte();
					switch (field)
					{
						default:
						
							
							var key = ProtocolParser.ReadKey((byte)field, stream);
							switch(key.Field)
							{
								case 0:
									throw new System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
								default:
									ProtocolParser.SkipKey(stream, key);
									break;
							}
							break;
						case -1:
							throw new EndOfStreamException();
						case 8:
							instance.dungeon_id = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 16:
							instance.region_id = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 24:
							instance.dungeon_type = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 32:
							instance.dead_creature_count = (int)ProtocolParser.ReadUInt64(stream);
							continue;
					}
				}
				
				if (stream.Position != limit)
					throw new System.InvalidOperationException("Read past max limit");
				
				return instance;
			}
			/// <summary>
			/// Writes the four fields in order with no prefix; an all-zero message is eight bytes,
			/// a tag and a 0 for each field.
			/// </summary>
			public static void Serialize(Stream stream, ChallengeTower instance)
			{
				using(var ms = new MemoryStream())
				stream.WriteByte((byte)8);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.dungeon_id);
				stream.WriteByte((byte)16);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.region_id);
				stream.WriteByte((byte)24);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.dungeon_type);
				stream.WriteByte((byte)32);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.dead_creature_count);

			}
			
			public static byte[] SerializeToBytes(ChallengeTower instance)
			{
				using (var ms = new MemoryStream())
				{
					Serialize(ms, instance);
					return ms.ToArray();
				}
			}
			
			public static void SerializeLengthDelimited(Stream stream, ChallengeTower instance)
			{
				byte[] buffer = SerializeToBytes(instance);
				ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
				stream.Write(buffer, 0, buffer.Length);
			}
		}
		/// <summary>
		/// Five varint fields numbered 1 to 5. The field numbers for dungeon_type and region_id are
		/// swapped compared with ChallengeTower (2 and 3 here, 3 and 2 there), so the two layouts
		/// cannot read each other's bytes.
		/// </summary>
		[global::System.Serializable]
		public class SweepDungeon
		{
			
			public SweepDungeon() {}
		
			public int dungeon_id { get; set; }
		
		public const int dungeon_idFieldID = 1;
		
			public int dungeon_type { get; set; }
		
		public const int dungeon_typeFieldID = 2;
		
			public int region_id { get; set; }
		
		public const int region_idFieldID = 3;
		
			public int sweep_count { get; set; }
		
		public const int sweep_countFieldID = 4;
		
			public int world_id { get; set; }
		
		public const int world_idFieldID = 5;

			public static SweepDungeon Deserialize(Stream stream)
			{
				SweepDungeon instance = new SweepDungeon();
				Deserialize(stream, instance);
				return instance;
			}

			public static SweepDungeon DeserializeLengthDelimited(Stream stream)
			{
				SweepDungeon instance = new SweepDungeon();
				DeserializeLengthDelimited(stream, instance);
				return instance;
			}

			public static SweepDungeon DeserializeLength(Stream stream, int length)
			{
				SweepDungeon instance = new SweepDungeon();
				DeserializeLength(stream, length, instance);
				return instance;
			}

			public static SweepDungeon Deserialize(byte[] buffer)
			{
				SweepDungeon instance = new SweepDungeon();
				using (var ms = new MemoryStream(buffer))
					Deserialize(ms, instance);
				return instance;
			}

			public static SweepDungeon Deserialize(byte[] buffer, SweepDungeon instance)
			{
				using (var ms = new MemoryStream(buffer))
					Deserialize(ms, instance);
				return instance;
			}

			public static SweepDungeon Deserialize(Stream stream, SweepDungeon instance)
			{
				while (true)
				{
					int field = stream.ReadByte();
					switch (field)
					{
						case -1:
							return instance;
						case 8:
							instance.dungeon_id = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 16:
							instance.dungeon_type = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 24:
							instance.region_id = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 32:
							instance.sweep_count = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						// Tag 40 is field 5, world_id.
						case 40:
							instance.world_id = (int)ProtocolParser.ReadUInt64(stream);
							continue;
					
						default:
							
							var key = ProtocolParser.ReadKey((byte)field, stream);
							switch(key.Field)
							{
								case 0:
									throw new System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
								default:
									ProtocolParser.SkipKey(stream, key);
									break;
							}
							break;
					}
				}
			}
			
			/// <summary>
			/// Reads the varint prefix first, then reads fields until that many bytes past the
			/// prefix have been consumed.
			/// </summary>
			public static SweepDungeon DeserializeLengthDelimited(Stream stream, SweepDungeon instance)
			{
				long length = (long)ProtocolParser.ReadUInt32(stream);
				length += stream.Position;
				while (stream.Position < length)
				{
					int field = stream.ReadByte();
					switch (field)
					{
						default:
						
							
							var key = ProtocolParser.ReadKey((byte)field, stream);
							switch(key.Field)
							{
								case 0:
									throw new System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
								default:
									ProtocolParser.SkipKey(stream, key);
									break;
							}
							break;
						case -1:
							throw new EndOfStreamException();
						case 8:
							instance.dungeon_id = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 16:
							instance.dungeon_type = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 24:
							instance.region_id = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 32:
							instance.sweep_count = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 40:
							instance.world_id = (int)ProtocolParser.ReadUInt64(stream);
							continue;
					}
				}
				
				if (stream.Position != length)
					throw new System.InvalidOperationException("Read past max limit");
				
				return instance;
			}
			
			/// <summary>
			/// Bounded by the caller's length instead of a prefix; ending the stream early throws.
			/// </summary>
			public static SweepDungeon DeserializeLength(Stream stream, int length, SweepDungeon instance)
			{
				long limit = stream.Position + length;
				while (stream.Position < limit)
				{
					int field = stream.ReadByte();
					switch (field)
					{
						default:
						
							
							var key = ProtocolParser.ReadKey((byte)field, stream);
							switch(key.Field)
							{
								case 0:
									throw new System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
								default:
									ProtocolParser.SkipKey(stream, key);
									break;
							}
							break;
						case -1:
							throw new EndOfStreamException();
						case 8:
							instance.dungeon_id = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 16:
							instance.dungeon_type = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 24:
							instance.region_id = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 32:
							instance.sweep_count = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 40:
							instance.world_id = (int)ProtocolParser.ReadUInt64(stream);
							continue;
					}
				}
				
				if (stream.Position != limit)
					throw new System.InvalidOperationException("Read past max limit");
				
				return instance;
			}
			/// <summary>
			/// Writes fields 1 to 5 in order; a sweep_count of 0 is still sent as 32 0.
			/// </summary>
			public static void Serialize(Stream stream, SweepDungeon instance)
			{
				using(var ms = new MemoryStream())
				stream.WriteByte((byte)8);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.dungeon_id);
				stream.WriteByte((byte)16);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.dungeon_type);
				stream.WriteByte((byte)24);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.region_id);
				stream.WriteByte((byte)32);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.sweep_count);
				stream.WriteByte((byte)40);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.world_id);

			}
			
			public static byte[] SerializeToBytes(SweepDungeon instance)
			{
				using (var ms = new MemoryStream())
				{
					Serialize(ms, instance);
					return ms.ToArray();
				}
			}
			
			/// <summary>
			/// The prefix is the byte count of SerializeToBytes, so a reader using
			/// DeserializeLengthDelimited stops at the right offset.
			/// </summary>
			public static void SerializeLengthDelimited(Stream stream, SweepDungeon instance)
			{
				byte[] buffer = SerializeToBytes(instance);
				ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
				stream.Write(buffer, 0, buffer.Length);
			}
		}
		[global::System.Serializable]
		public partial class ReadData
		{
			/// <summary>
			/// Field numbers 1 to 8 for the varint fields read below. Each tag byte is the number
			/// times 8; for example, transcendence_level 8 gives tag 64.
			/// </summary>
			public const int creature_idFieldID = 1;
			public const int attackFieldID = 2;
			public const int defenceFieldID = 3;
			public const int criticalFieldID = 4;
			public const int hpFieldID = 5;
			public const int levelFieldID = 6;
			public const int plus_levelFieldID = 7;
			public const int transcendence_levelFieldID = 8;

			public ReadData() {}

			public static ReadData Deserialize(Stream stream)
			{
				ReadData instance = new ReadData();
				Deserialize(stream, instance);
				return instance;
			}

			public static ReadData DeserializeLengthDelimited(Stream stream)
			{
				ReadData instance = new ReadData();
				DeserializeLengthDelimited(stream, instance);
				return instance;
			}

			public static ReadData DeserializeLength(Stream stream, int length)
			{
				ReadData instance = new ReadData();
				DeserializeLength(stream, length, instance);
				return instance;
			}

			public static ReadData Deserialize(byte[] buffer)
			{
				ReadData instance = new ReadData();
				using (var ms = new MemoryStream(buffer))
					Deserialize(ms, instance);
				return instance;
			}

			public static ReadData Deserialize(byte[] buffer, ReadData instance)
			{
				using (var ms = new MemoryStream(buffer))
					Deserialize(ms, instance);
				return instance;
			}

			/// <summary>
			/// Reads until end of stream, setting each property from its one-byte tag (8 to 64).
			/// Unknown keys are skipped and field 0 is rejected.
			/// </summary>
			public static ReadData Deserialize(Stream stream, ReadData instance)
			{
				while (true)
				{
					int field = stream.ReadByte();
					switch (field)
					{
						case -1:
							return instance;
						case 8:
							instance.creature_id = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 16:
							instance.attack = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 24:
							instance.defence = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 32:
							instance.critical = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 40:
							instance.hp = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 48:
							instance.level = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 56:
							instance.plus_level = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						// Tag 64 is field 8, the highest field this reader matches.
						case 64:
							instance.transcendence_level = (int)ProtocolParser.ReadUInt64(stream);
							continue;
					
						default:
							
							var key = ProtocolParser.ReadKey((byte)field, stream);
							switch(key.Field)
							{
								case 0:
									throw new System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
								default:
									ProtocolParser.SkipKey(stream, key);
									break;
							}
							break;
					}
				}
			}
		}
		#endregion
	}
}
