/*
 * Reads and writes the ChatMessage record in the protocol buffers wire format with SilentOrbit's
 * ProtocolParser, and adds field-number constants and convenience readers to GuildInfo. The three
 * ChatMessage readers share one field-decoding loop. They differ only in how they find the end of
 * a message: end of stream, a varint length prefix, or a length the caller passes. Serialize
 * writes the fields in ascending field number. SerializeToBytes buffers that output, and
 * SerializeLengthDelimited puts its byte count in front, which is the form
 * DeserializeLengthDelimited reads back. Readers fill an instance the caller supplies; the
 * GuildInfo helpers create a fresh one.
 */
using System;
using SilentOrbit.ProtocolBuffers;
using System.IO;

namespace creatures
{
	public partial class Response
	{
		public partial class ChatMessage
		{public static Response.ChatMessage Deserialize(System.IO.Stream stream, Response.ChatMessage instance)
		{
			// Parses until ReadByte returns -1, so the whole rest of the stream is treated as one
			// message. Only deleted is reset first. Every other property keeps the value the
			// passed instance already had when its field is absent from the stream.
			instance.deleted = false;
			while (true)
			{
				// A protobuf key is a varint of (field << 3) | wire type. It fits in one byte only
				// for fields 1 to 15, so this first switch matches those keys by raw byte value
				// without decoding them.
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				
				// Case values are whole key bytes: 8 is field 1 varint (1 << 3 | 0), 42 is field 5
				// length-delimited (5 << 3 | 2), and 104 is field 13 varint.
				switch (keyByte)
				{
					case 8:
						
						// Varints are read as unsigned 64-bit and cast back, so a negative long
						// written as its two's-complement ulong returns as the same value.
						instance.chat_id = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					// 32 here is the key byte of field 4 (4 << 3). Field 32 has a two-byte key and
					// is matched by number in the second switch.
					case 32:
						
						// Casting to int keeps the low 32 bits, so a -1 written as
						// 0xFFFFFFFFFFFFFFFF reads back as -1.
						instance.writer_id = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 42:
						
						instance.writer_name = ProtocolParser.ReadString(stream);
						continue;
					case 48:
						
						instance.written_time = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					case 56:
						
						instance.parsing_type = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 66:
						
						instance.parsing_string = ProtocolParser.ReadString(stream);
						continue;
					case 74:
						
						instance.ment = ProtocolParser.ReadString(stream);
						continue;
					case 82:
						
						instance.guild_name = ProtocolParser.ReadString(stream);
						continue;
					case 88:
						
						instance.guild_member_level = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 96:
						
						instance.league = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 104:
						
						instance.leader_creature_data_id = (int)ProtocolParser.ReadUInt64(stream);
						continue;
				}
				
				// Bytes not matched above begin a multi-byte key, and ReadKey finishes decoding it
				// from this first byte and the bytes that follow. For example, bytes 160,1 give 32
				// + 1*128 = 160, which is field 20 with wire type 0.
				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				switch (key.Field)
				{
					// Field number 0 cannot appear in a valid key, so reaching it means the stream
					// is misaligned or corrupt.
					case 0:
						throw new global::System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
					case 20:
						if(key.WireType != Wire.Varint)
							break;
						instance.creature_data_id = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 21:
						if(key.WireType != Wire.Varint)
							break;
						instance.level = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 22:
						if(key.WireType != Wire.Varint)
							break;
						instance.skill_level = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 23:
						if(key.WireType != Wire.Varint)
							break;
						instance.exp = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 24:
						if(key.WireType != Wire.Varint)
							break;
						instance.received_creature_count = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 25:
						if(key.WireType != Wire.Varint)
							break;
						// deleted is the only property reset on entry, so a message without field
						// 25 yields false.
						instance.deleted = ProtocolParser.ReadBool(stream);
						continue;
					case 26:
						if(key.WireType != Wire.Varint)
							break;
						instance.plus_level = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 30:
						if(key.WireType != Wire.Varint)
							break;
						instance.duel_id = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					case 31:
						if(key.WireType != Wire.Varint)
							break;
						instance.ladder_score = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 32:
						if(key.WireType != Wire.Varint)
							break;
						instance.reward_ladder_score = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 33:
						// Field 33 is the only field with a multi-byte key that is
						// length-delimited. ReadString consumes its length prefix and then its
						// UTF-8 bytes.
						if(key.WireType != Wire.LengthDelimited)
							break;
						instance.opponent_nickname = ProtocolParser.ReadString(stream);
						continue;
					case 34:
						if(key.WireType != Wire.Varint)
							break;
						instance.history_type = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					// Unrecognised fields are skipped according to their wire type by SkipKey, so
					// messages that carry extra fields still parse.
					default:
						ProtocolParser.SkipKey(stream, key);
						break;
				}
			}
			// Returns the same object it was given, now filled.
			return instance;
		}public static Response.ChatMessage DeserializeLengthDelimited(System.IO.Stream stream, Response.ChatMessage instance)
		{
			// Field handling matches Deserialize, but the message ends at a varint length prefix
			// instead of end of stream. The stream must support Position.
			instance.deleted = false;
			long length = ProtocolParser.ReadUInt32(stream);
			// Turns the relative length into an absolute end offset. For example, a prefix of 20
			// read when Position is then 5 sets the end at offset 25.
			length += stream.Position;
			while (true)
			{
				// Landing exactly on the end stops the loop. Overshooting means a field ran past
				// the declared length, and it is reported as an error.
				if (stream.Position >= length)
				{
					if (stream.Position == length)
					{
						break;
					}
					throw new System.InvalidOperationException("Read past max limit");
				}int keyByte = stream.ReadByte();
				// Unlike Deserialize, reaching end of stream before the limit is an error, because
				// the prefix promised more bytes.
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
				
				switch (keyByte)
				{
					case 8:
						
						instance.chat_id = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					case 32:
						
						instance.writer_id = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 42:
						
						instance.writer_name = ProtocolParser.ReadString(stream);
						continue;
					case 48:
						
						instance.written_time = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					case 56:
						
						instance.parsing_type = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 66:
						
						instance.parsing_string = ProtocolParser.ReadString(stream);
						continue;
					case 74:
						
						instance.ment = ProtocolParser.ReadString(stream);
						continue;
					case 82:
						
						instance.guild_name = ProtocolParser.ReadString(stream);
						continue;
					case 88:
						
						instance.guild_member_level = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 96:
						
						instance.league = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 104:
						
						instance.leader_creature_data_id = (int)ProtocolParser.ReadUInt64(stream);
						continue;
				}
				
				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				switch (key.Field)
				{
					case 0:
						throw new global::System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
					case 20:
						if(key.WireType != Wire.Varint)
							break;
						instance.creature_data_id = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 21:
						if(key.WireType != Wire.Varint)
							break;
						instance.level = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 22:
						if(key.WireType != Wire.Varint)
							break;
						instance.skill_level = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 23:
						if(key.WireType != Wire.Varint)
							break;
						instance.exp = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 24:
						if(key.WireType != Wire.Varint)
							break;
						instance.received_creature_count = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 25:
						if(key.WireType != Wire.Varint)
							break;
						instance.deleted = ProtocolParser.ReadBool(stream);
						continue;
					case 26:
						if(key.WireType != Wire.Varint)
							break;
						instance.plus_level = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 30:
						if(key.WireType != Wire.Varint)
							break;
						instance.duel_id = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					case 31:
						if(key.WireType != Wire.Varint)
							break;
						instance.ladder_score = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 32:
						if(key.WireType != Wire.Varint)
							break;
						instance.reward_ladder_score = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 33:
						if(key.WireType != Wire.LengthDelimited)
							break;
						instance.opponent_nickname = ProtocolParser.ReadString(stream);
						continue;
					case 34:
						if(key.WireType != Wire.Varint)
							break;
						instance.history_type = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					default:
						ProtocolParser.SkipKey(stream, key);
						break;
				}
			}
			return instance;
		}public static Response.ChatMessage DeserializeLength(System.IO.Stream stream, int length, Response.ChatMessage instance)
		{
			// Same as DeserializeLengthDelimited, except the caller supplies the byte length
			// instead of a prefix being read. The stream must already be positioned at the first
			// key.
			instance.deleted = false;
			// limit is absolute: with Position 100 and length 12, reading stops at offset 112.
			long limit = stream.Position + length;
			while (true)
			{
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
					{
						break;
					}
					throw new System.InvalidOperationException("Read past max limit");
				}int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
				
				switch (keyByte)
				{
					case 8:
						
						instance.chat_id = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					case 32:
						
						instance.writer_id = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 42:
						
						instance.writer_name = ProtocolParser.ReadString(stream);
						continue;
					case 48:
						
						instance.written_time = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					case 56:
						
						instance.parsing_type = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 66:
						
						instance.parsing_string = ProtocolParser.ReadString(stream);
						continue;
					case 74:
						
						instance.ment = ProtocolParser.ReadString(stream);
						continue;
					case 82:
						
						instance.guild_name = ProtocolParser.ReadString(stream);
						continue;
					case 88:
						
						instance.guild_member_level = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 96:
						
						instance.league = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 104:
						
						instance.leader_creature_data_id = (int)ProtocolParser.ReadUInt64(stream);
						continue;
				}
				
				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				switch (key.Field)
				{
					case 0:
						throw new global::System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
					case 20:
						if(key.WireType != Wire.Varint)
							break;
						instance.creature_data_id = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 21:
						if(key.WireType != Wire.Varint)
							break;
						instance.level = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 22:
						if(key.WireType != Wire.Varint)
							break;
						instance.skill_level = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 23:
						if(key.WireType != Wire.Varint)
							break;
						instance.exp = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 24:
						if(key.WireType != Wire.Varint)
							break;
						instance.received_creature_count = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 25:
						if(key.WireType != Wire.Varint)
							break;
						instance.deleted = ProtocolParser.ReadBool(stream);
						continue;
					case 26:
						if(key.WireType != Wire.Varint)
							break;
						instance.plus_level = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 30:
						if(key.WireType != Wire.Varint)
							break;
						instance.duel_id = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					case 31:
						if(key.WireType != Wire.Varint)
							break;
						instance.ladder_score = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 32:
						if(key.WireType != Wire.Varint)
							break;
						instance.reward_ladder_score = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 33:
						if(key.WireType != Wire.LengthDelimited)
							break;
						instance.opponent_nickname = ProtocolParser.ReadString(stream);
						continue;
					case 34:
						if(key.WireType != Wire.Varint)
							break;
						instance.history_type = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					default:
						ProtocolParser.SkipKey(stream, key);
						break;
				}
			}
			return instance;
		}public static void Serialize(System.IO.Stream stream, Response.ChatMessage instance)
		{
			// Scalar fields are always written, even when zero. Strings are written only when
			// non-null, and an empty string is still written as a zero-length field.
			using (System.IO.MemoryStream m = new System.IO.MemoryStream(0))
			{
				// Each byte written before a value is that field's precomputed key, matching the
				// case values the readers switch on.
				stream.WriteByte(8);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.chat_id);
				
				stream.WriteByte(32);
				// Casting a negative int to ulong sign-extends it, so -1 becomes a 10-byte varint.
				ProtocolParser.WriteUInt64(stream, (ulong)instance.writer_id);
				
				if(instance.writer_name != null)
				{	
					stream.WriteByte(42);
					// WriteBytes writes the byte count as a varint and then the UTF-8 bytes, which
					// ReadString reverses.
					ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.writer_name));
				}
				
				stream.WriteByte(48);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.written_time);
				
				stream.WriteByte(56);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.parsing_type);
				
				if(instance.parsing_string != null)
				{	
					stream.WriteByte(66);
					ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.parsing_string));
				}
				
				if(instance.ment != null)
				{	
					stream.WriteByte(74);
					ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.ment));
				}
				
				if(instance.guild_name != null)
				{	
					stream.WriteByte(82);
					ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.guild_name));
				}
				
				stream.WriteByte(88);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.guild_member_level);
				
				stream.WriteByte(96);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.league);
				
				stream.WriteByte(104);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.leader_creature_data_id);
				
				// Fields from 16 on need two-byte keys: 160,1 decodes to 160, which is field 20
				// (160 >> 3) with wire type 0.
				stream.Write(new byte[]{160, 1}, 0, 2);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.creature_data_id);
				
				stream.Write(new byte[]{168, 1}, 0, 2);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.level);
				
				stream.Write(new byte[]{176, 1}, 0, 2);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.skill_level);
				
				stream.Write(new byte[]{184, 1}, 0, 2);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.exp);
				
				stream.Write(new byte[]{192, 1}, 0, 2);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.received_creature_count);
				
				stream.Write(new byte[]{200, 1}, 0, 2);
				// WriteBool writes a varint, which matches the Varint wire type the readers
				// require for field 25.
				ProtocolParser.WriteBool(stream, instance.deleted);
				
				stream.Write(new byte[]{208, 1}, 0, 2);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.plus_level);
				
				stream.Write(new byte[]{240, 1}, 0, 2);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.duel_id);
				
				stream.Write(new byte[]{248, 1}, 0, 2);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.ladder_score);
				
				// 128,2 decodes to 0 + 2*128 = 256, which is field 32 with wire type 0.
				stream.Write(new byte[]{128, 2}, 0, 2);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.reward_ladder_score);
				
				if(instance.opponent_nickname != null)
				{	
					// 138,2 decodes to 10 + 256 = 266, which is field 33 with wire type 2
					// (length-delimited).
					stream.Write(new byte[]{138, 2}, 0, 2);
					ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.opponent_nickname));
				}
				
				// 144,2 decodes to 16 + 256 = 272, which is field 34 with wire type 0.
				stream.Write(new byte[]{144, 2}, 0, 2);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.history_type);
			}
		}public static byte[] SerializeToBytes(Response.ChatMessage instance)
		{
			// Buffers the whole serialized message in a growable stream, and ToArray returns a
			// copy of the bytes written.
			using (System.IO.MemoryStream m = new System.IO.MemoryStream())
			{
				Serialize(m, instance);
				return m.ToArray();
			}
		}public static void SerializeLengthDelimited(System.IO.Stream stream, Response.ChatMessage instance)
		{
			// The full message is built first so that its length is known before anything reaches
			// the target stream.
			byte[] buffer = Response.ChatMessage.SerializeToBytes(instance);
			// This varint byte count is what DeserializeLengthDelimited reads to find where the
			// message ends.
			ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}
			/// <summary>
			/// Properties carry protobuf field numbers only through the key bytes in the methods
			/// above: chat_id 1, writer_id 4, writer_name 5, written_time 6, and so on up to
			/// history_type 34.
			/// </summary>
			public long chat_id{ get; set;}
			
			public int writer_id{ get; set;}
			
			public string writer_name{ get; set;}
			
			public long written_time{ get; set;}
			
			public int parsing_type{ get; set;}
			
			public string parsing_string{ get; set;}
			
			public string ment{ get; set;}
			
			public string guild_name{ get; set;}
			
			public int guild_member_level{ get; set;}
			
			public int league{ get; set;}
			
			public int leader_creature_data_id{ get; set;}
			
			public int creature_data_id{ get; set;}
			
			public int level{ get; set;}
			
			public int skill_level{ get; set;}
			
			public int exp{ get; set;}
			
			public int received_creature_count{ get; set;}
			
			/// <summary>
			/// Set to false at the start of each of the three Deserialize methods above before any
			/// field is read.
			/// </summary>
			public bool deleted{ get; set;}
			
			public int plus_level{ get; set;}
			
			public long duel_id{ get; set;}
			
			public int ladder_score{ get; set;}
			
			public int reward_ladder_score{ get; set;}
			
			public string opponent_nickname{ get; set;}
			
			public int history_type{ get; set;}
		}
		
		
		[global::System.Serializable]
		public partial class GuildInfo
		{     
			/// <summary>
			/// Parameterless constructor used by the static helpers below to create the instance
			/// they fill.
			/// </summary>
			public GuildInfo() {}
			
			/// <summary>
			/// Each constant holds the protobuf field number of one GuildInfo property, for code
			/// that refers to a field by number.
			/// </summary>
			public const int guild_nameFieldID = 1;
			public const int guild_idFieldID = 2;
			public const int master_nameFieldID = 3;
			public const int markFieldID = 4;
			public const int auto_joiningFieldID = 5;
			public const int rank_conditionFieldID = 6;
			public const int ladder_score_conditionFieldID = 7;
			public const int member_countFieldID = 8;
			public const int noticeFieldID = 10;
			public const int my_member_levelFieldID = 11;
			public const int chat_listFieldID = 14;
			public const int modified_chat_listFieldID = 15;
			public const int fixed_raid_list_noFieldID = 16;
			public const int master_league_noFieldID = 17;
			public const int attendance_countFieldID = 18;
			public const int last_attendance_countFieldID = 19;
			public const int attendedFieldID = 26;
			public const int master_idFieldID = 30;
			public const int levelFieldID = 31;
			public const int expFieldID = 32;
			public const int goldFieldID = 33;
			public const int ability_slotFieldID = 34;
			public const int last_ability_timeFieldID = 35;
			public const int ability_indexFieldID = 36;
			public const int ability_levelFieldID = 37;
			public const int donation_goldFieldID = 38;
			public const int master_shop_idsFieldID = 40;
			public const int master_shop_enabledFieldID = 41;
			public const int master_shop_remain_countFieldID = 42;
						
			/// <summary>
			/// Creates a fresh instance and fills it through the overload that takes an instance,
			/// so no values from an earlier parse carry over.
			/// </summary>
			public static Response.GuildInfo Deserialize(System.IO.Stream stream)
			{
				Response.GuildInfo instance = new Response.GuildInfo();
				Response.GuildInfo.Deserialize(stream, instance);
				return instance;
			}
			
			
			/// <summary>
			/// Expects a varint length prefix at the current position, as written by a
			/// length-delimited serializer.
			/// </summary>
			public static Response.GuildInfo DeserializeLengthDelimited(System.IO.Stream stream)
			{
				Response.GuildInfo instance = new Response.GuildInfo();
				Response.GuildInfo.DeserializeLengthDelimited(stream, instance);
				return instance;
			}
			
			/// <summary>
			/// length is the byte count of the message that starts at the current stream position.
			/// </summary>
			public static Response.GuildInfo DeserializeLength(System.IO.Stream stream, int length)
			{
				Response.GuildInfo instance = new Response.GuildInfo();
				Response.GuildInfo.DeserializeLength(stream, length, instance);
				return instance;
			}

			/// <summary>
			/// Wraps the buffer in a MemoryStream that is disposed after parsing. The stream reads
			/// the array in place, so it must not change during the call.
			/// </summary>
			public static Response.GuildInfo Deserialize(byte[] buffer)
			{
				Response.GuildInfo instance = new Response.GuildInfo();
				using (var ms = new System.IO.MemoryStream(buffer))
					Response.GuildInfo.Deserialize(ms, instance);
				return instance;
			}
			
			/// <summary>
			/// Fills the caller's instance instead of a new one and returns that same object.
			/// </summary>
			public static Response.GuildInfo Deserialize(byte[] buffer, Response.GuildInfo instance)
			{
				using (var ms = new System.IO.MemoryStream(buffer))
					Response.GuildInfo.Deserialize(ms, instance);
				return instance;
			}
				}
	}
}
