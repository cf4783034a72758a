/*
 * Converts three server response messages to and from the protocol buffer wire format using the
 * SilentOrbit ProtocolParser helpers. NewMarkInfo, a block of counters and flags, gets writers in
 * this file, while FriendInfo and PurchaseEventBanner get both readers and writers. Each writer
 * emits every field as a tag, the field number shifted left three bits and ORed with the wire
 * type, followed by the value. SerializeToBytes and SerializeLengthDelimited build on Serialize.
 * Readers loop over tags, fill known fields, skip unknown ones and reject field number 0. The
 * length-bounded readers need a stream whose Position can be read.
 */
using System;
using System.IO;
using System.Collections.Generic;
using SilentOrbit.ProtocolBuffers;

namespace creatures
{
	public partial class Response
	{
		public partial class NewMarkInfo
		{
			
			
			/// <summary>
			/// Serialize writes each property under a field number equal to its place in this list.
			/// That runs from 1 for mail_count to 37 for has_unpurchased_limited_package, so
			/// reordering or inserting properties here has to be matched in the tags below.
			/// </summary>
			public int mail_count {
				get;
				set;
			}
			
			/// <summary>
			/// Field 2 is repeated and unpacked: each element gets its own 0x10 tag, so a list of
			/// three ids becomes three tag-value pairs. A null or empty list writes nothing.
			/// </summary>
			public List<int> advent_dungeon_list {
				get;
				set;
			}
			
			public int battling_raid_id {
				get;
				set;
			}
			
			public bool has_response_friend {
				get;
				set;
			}
			
			public bool enable_accumulate_purchase_event {
				get;
				set;
			}
			
			public bool enable_accumulate_use_event {
				get;
				set;
			}
			
			public bool enable_daily_purchase_event {
				get;
				set;
			}
			
			public bool enable_daily_use_event {
				get;
				set;
			}
			
			public bool has_accumulate_purchase_receive_reward {
				get;
				set;
			}
			
			public bool has_accumulate_use_receive_reward {
				get;
				set;
			}
			
			public bool has_daily_purchase_receive_reward {
				get;
				set;
			}
			
			public bool has_daily_use_receive_reward {
				get;
				set;
			}
			
			public bool has_receive_vip_creature {
				get;
				set;
			}
			
			public bool enable_hard_mode_shop {
				get;
				set;
			}
			
			public bool enable_rank_achieve_event {
				get;
				set;
			}
			
			public bool enable_attendance_event {
				get;
				set;
			}
			
			public bool enable_event_gacha_event {
				get;
				set;
			}
			
			public bool has_receive_rank_achieve_event_reward {
				get;
				set;
			}
			
			public bool has_receive_attendance_event_reward {
				get;
				set;
			}
			
			public bool has_receive_event_gacha_event_reward {
				get;
				set;
			}
			
			/// <summary>
			/// This is field 21; its two-byte tag 0xa8 0x01 decodes to 40 + 128 = 168, and 168
			/// &gt;&gt; 3 = 21 with wire type 0.
			/// </summary>
			public int remain_lucky_ruby_count {
				get;
				set;
			}
			
			public bool enable_lucky_ruby_event {
				get;
				set;
			}
			
			public bool enable_advent_shop {
				get;
				set;
			}
			
			public bool has_challenge_arena_notice {
				get;
				set;
			}
			
			public bool has_challenge_arena_wave_reward {
				get;
				set;
			}
			
			public bool has_challenge_tower_notice {
				get;
				set;
			}
			
			public bool enable_main_shop_banner {
				get;
				set;
			}
			
			public bool enable_ruby_king_event {
				get;
				set;
			}
			
			public bool has_unchecked_ruby_king_rank_info {
				get;
				set;
			}
			
			public bool enable_gem_payback_event {
				get;
				set;
			}
			
			public bool enable_gacha_payback_event {
				get;
				set;
			}
			
			public bool enable_special_achieve_event {
				get;
				set;
			}
			
			public bool has_receive_special_achieve_event_reward {
				get;
				set;
			}
			
			public bool has_user_rank_achieve_reward {
				get;
				set;
			}
			
			public bool has_receive_welcome_reward {
				get;
				set;
			}
			
			public bool has_unpurchased_special_box {
				get;
				set;
			}
			
			public bool has_unpurchased_limited_package {
				get;
				set;
			}
			
			/// <summary>
			/// Every field except the list is written unconditionally, so zero counts and false
			/// flags still cost bytes on the wire. Fields go out in ascending field-number order. A
			/// null instance fails with NullReferenceException at the first property read.
			/// </summary>
			public static void Serialize(Stream stream, Response.NewMarkInfo instance)
			{
				using (var ms = new MemoryStream())
				{
					//mail_count
					
					stream.WriteByte(0x08);
					// The int is cast to ulong, which sign-extends. A value from 0 to 127 takes
					// one varint byte, but -1 becomes 0xFFFFFFFFFFFFFFFF and takes ten.
					ProtocolParser.WriteUInt64(stream, (ulong)instance.mail_count);
					//advent_dungeon_list
					if(instance.advent_dungeon_list != null)
					foreach (var i in instance.advent_dungeon_list)
					{
						stream.WriteByte(0x10);
						ProtocolParser.WriteUInt64(stream, (ulong)i);
					}
					//battling_raid_id
					
					stream.WriteByte(0x18);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.battling_raid_id);
					//has_response_friend
					
					stream.WriteByte(0x20);
					// A bool is written as a varint of 0 or 1, one byte, under wire type 0.
					ProtocolParser.WriteBool(stream, instance.has_response_friend);
					//enable_accumulate_purchase_event
					
					stream.WriteByte(0x28);
					ProtocolParser.WriteBool(stream, instance.enable_accumulate_purchase_event);
					//enable_accumulate_use_event
					
					stream.WriteByte(0x30);
					ProtocolParser.WriteBool(stream, instance.enable_accumulate_use_event);
					//enable_daily_purchase_event
					
					stream.WriteByte(0x38);
					ProtocolParser.WriteBool(stream, instance.enable_daily_purchase_event);
					//enable_daily_use_event
					
					stream.WriteByte(0x40);
					ProtocolParser.WriteBool(stream, instance.enable_daily_use_event);
					//has_accumulate_purchase_receive_reward
					
					stream.WriteByte(0x48);
					ProtocolParser.WriteBool(stream, instance.has_accumulate_purchase_receive_reward);
					//has_accumulate_use_receive_reward
					
					stream.WriteByte(0x50);
					ProtocolParser.WriteBool(stream, instance.has_accumulate_use_receive_reward);
					//has_daily_purchase_receive_reward
					
					stream.WriteByte(0x58);
					ProtocolParser.WriteBool(stream, instance.has_daily_purchase_receive_reward);
					//has_daily_use_receive_reward
					
					stream.WriteByte(0x60);
					ProtocolParser.WriteBool(stream, instance.has_daily_use_receive_reward);
					//has_receive_vip_creature
					
					stream.WriteByte(0x68);
					ProtocolParser.WriteBool(stream, instance.has_receive_vip_creature);
					//enable_hard_mode_shop
					
					stream.WriteByte(0x70);
					ProtocolParser.WriteBool(stream, instance.enable_hard_mode_shop);
					//enable_rank_achieve_event
					
					stream.WriteByte(0x78);
					// Field 15 is the last whose tag fits one byte: (15 << 3) | 0 = 120 = 0x78.
					// From field 16 on, the tag is a two-byte varint written low seven bits first
					// with the continuation bit set, so 128 becomes 0x80 0x01.
					ProtocolParser.WriteBool(stream, instance.enable_rank_achieve_event);
					//enable_attendance_event
					
					stream.Write(new byte[]{0x80, 0x01}, 0, 2);
					ProtocolParser.WriteBool(stream, instance.enable_attendance_event);
					//enable_event_gacha_event
					
					stream.Write(new byte[]{0x88, 0x01}, 0, 2);
					ProtocolParser.WriteBool(stream, instance.enable_event_gacha_event);
					//has_receive_rank_achieve_event_reward
					
					stream.Write(new byte[]{0x90, 0x01}, 0, 2);
					ProtocolParser.WriteBool(stream, instance.has_receive_rank_achieve_event_reward);
					//has_receive_attendance_event_reward
					
					stream.Write(new byte[]{0x98, 0x01}, 0, 2);
					ProtocolParser.WriteBool(stream, instance.has_receive_attendance_event_reward);
					//has_receive_event_gacha_event_reward
					
					stream.Write(new byte[]{0xa0, 0x01}, 0, 2);
					ProtocolParser.WriteBool(stream, instance.has_receive_event_gacha_event_reward);
					//remain_lucky_ruby_count
					
					stream.Write(new byte[]{0xa8, 0x01}, 0, 2);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.remain_lucky_ruby_count);
					//enable_lucky_ruby_event
					
					stream.Write(new byte[]{0xb0, 0x01}, 0, 2);
					ProtocolParser.WriteBool(stream, instance.enable_lucky_ruby_event);
					//enable_advent_shop
					
					stream.Write(new byte[]{0xb8, 0x01}, 0, 2);
					ProtocolParser.WriteBool(stream, instance.enable_advent_shop);
					//has_challenge_arena_notice
					
					stream.Write(new byte[]{0xc0, 0x01}, 0, 2);
					ProtocolParser.WriteBool(stream, instance.has_challenge_arena_notice);
					//has_challenge_arena_wave_reward
					
					stream.Write(new byte[]{0xc8, 0x01}, 0, 2);
					ProtocolParser.WriteBool(stream, instance.has_challenge_arena_wave_reward);
					//has_challenge_tower_notice
					
					stream.Write(new byte[]{0xd0, 0x01}, 0, 2);
					ProtocolParser.WriteBool(stream, instance.has_challenge_tower_notice);
					//enable_main_shop_banner
					
					stream.Write(new byte[]{0xd8, 0x01}, 0, 2);
					ProtocolParser.WriteBool(stream, instance.enable_main_shop_banner);
					//enable_ruby_king_event
					
					stream.Write(new byte[]{0xe0, 0x01}, 0, 2);
					ProtocolParser.WriteBool(stream, instance.enable_ruby_king_event);
					//has_unchecked_ruby_king_rank_info
					
					stream.Write(new byte[]{0xe8, 0x01}, 0, 2);
					ProtocolParser.WriteBool(stream, instance.has_unchecked_ruby_king_rank_info);
					//enable_gem_payback_event
					
					stream.Write(new byte[]{0xf0, 0x01}, 0, 2);
					ProtocolParser.WriteBool(stream, instance.enable_gem_payback_event);
					//enable_gacha_payback_event
					
					stream.Write(new byte[]{0xf8, 0x01}, 0, 2);
					ProtocolParser.WriteBool(stream, instance.enable_gacha_payback_event);
					//enable_special_achieve_event
					
					stream.Write(new byte[]{0x80, 0x02}, 0, 2);
					// The second tag byte rises to 0x02 once the tag reaches 256: field 32 gives
					// 32 << 3 = 256, written as 0x80 0x02.
					ProtocolParser.WriteBool(stream, instance.enable_special_achieve_event);
					//has_receive_special_achieve_event_reward
					
					stream.Write(new byte[]{0x88, 0x02}, 0, 2);
					ProtocolParser.WriteBool(stream, instance.has_receive_special_achieve_event_reward);
					//has_user_rank_achieve_reward
					
					stream.Write(new byte[]{0x90, 0x02}, 0, 2);
					ProtocolParser.WriteBool(stream, instance.has_user_rank_achieve_reward);
					//has_receive_welcome_reward
					
					stream.Write(new byte[]{0x98, 0x02}, 0, 2);
					ProtocolParser.WriteBool(stream, instance.has_receive_welcome_reward);
					//has_unpurchased_special_box
					
					stream.Write(new byte[]{0xa0, 0x02}, 0, 2);
					ProtocolParser.WriteBool(stream, instance.has_unpurchased_special_box);
					//has_unpurchased_limited_package
					
					stream.Write(new byte[]{0xa8, 0x02}, 0, 2);
					ProtocolParser.WriteBool(stream, instance.has_unpurchased_limited_package);

				}
			}
			
			/// <summary>
			/// Writes the message into a fresh MemoryStream and returns ToArray, a separate array
			/// that stays valid after the stream is disposed.
			/// </summary>
			public static byte[] SerializeToBytes(Response.NewMarkInfo instance)
			{
				using (var ms = new MemoryStream())
				{
					Serialize(ms, instance);
					return ms.ToArray();
				}
			}
			
			/// <summary>
			/// The body is buffered first because its byte count must be known before anything is
			/// written. The count goes out as a varint before the body: a 5-byte body becomes 0x05
			/// followed by those 5 bytes. This is the framing that DeserializeLengthDelimited
			/// expects on the reading side.
			/// </summary>
			public static void SerializeLengthDelimited(Stream stream, Response.NewMarkInfo instance)
			{
				var data = SerializeToBytes(instance);
				ProtocolParser.WriteUInt32(stream, (uint)data.Length);
				stream.Write(data, 0, data.Length);
			}
		}
		/// <summary>
		/// Eleven fields, numbered 1 to 11, with one FieldID constant per property. The three
		/// reader families share one tag switch and differ only in how they decide where the
		/// message ends.
		/// </summary>
		[System.Serializable]
		public class FriendInfo
		{
			/// <summary>
			/// Each FieldID constant is the field number inside the tag. The reader's case label is
			/// that number shifted left three and ORed with the wire type: user_id 1 gives 8, and
			/// nickname 2 gives (2 &lt;&lt; 3) | 2 = 18.
			/// </summary>
			public const int user_idFieldID = 1;
			
			public int user_id {
				get;
				set;
			}
			
			public const int nicknameFieldID = 2;
			
			public string nickname {
				get;
				set;
			}
			
			public const int rankFieldID = 3;
			
			public int rank {
				get;
				set;
			}
			
			public const int leagueFieldID = 4;
			
			public int league {
				get;
				set;
			}
			
			public const int leader_creature_data_idFieldID = 5;
			
			public int leader_creature_data_id {
				get;
				set;
			}
			
			public const int is_onlineFieldID = 6;
			
			public bool is_online {
				get;
				set;
			}
			
			public const int last_logout_timeFieldID = 7;
			
			/// <summary>
			/// The three time fields are longs cast to ulong for writing and back to long on
			/// reading, so negative values round-trip through two's complement.
			/// </summary>
			public long last_logout_time {
				get;
				set;
			}
			
			public const int rent_timeFieldID = 8;
			
			public long rent_time {
				get;
				set;
			}
			
			public const int present_timeFieldID = 9;
			
			public long present_time {
				get;
				set;
			}
			
			public const int guild_nameFieldID = 10;
			
			public string guild_name {
				get;
				set;
			}
			
			public const int guild_markFieldID = 11;
			
			public int guild_mark {
				get;
				set;
			}
			
			/// <summary>
			/// A new instance has null strings, zero numbers and is_online false; every reader
			/// starts from this unless handed an existing instance.
			/// </summary>
			public FriendInfo()
			{
			}
			
			/// <summary>
			/// Reads until the stream ends, so the stream must hold exactly this one message and
			/// nothing after it.
			/// </summary>
			public static creatures.Response.FriendInfo Deserialize(Stream stream)
			{
				var instance = new creatures.Response.FriendInfo();
				Deserialize(stream, instance);
				return instance;
			}
			
			/// <summary>
			/// Expects the varint length prefix that SerializeLengthDelimited writes, and stops at
			/// the end of that many bytes.
			/// </summary>
			public static creatures.Response.FriendInfo DeserializeLengthDelimited(Stream stream)
			{
				creatures.Response.FriendInfo instance = new creatures.Response.FriendInfo();
				DeserializeLengthDelimited(stream, instance);
				return instance;
			}
			
			/// <summary>
			/// The caller supplies the byte length; no prefix is read from the stream.
			/// </summary>
			public static creatures.Response.FriendInfo DeserializeLength(Stream stream, int length)
			{
				creatures.Response.FriendInfo instance = new creatures.Response.FriendInfo();
				DeserializeLength(stream, length, instance);
				return instance;
			}
			
			/// <summary>
			/// The whole buffer is treated as one message; a null buffer makes the MemoryStream
			/// constructor throw ArgumentNullException.
			/// </summary>
			public static creatures.Response.FriendInfo Deserialize(byte[] buffer)
			{
				var instance = new creatures.Response.FriendInfo();
				using (var ms = new MemoryStream(buffer))
					Deserialize(ms, instance);
				return instance;
			}
			
			/// <summary>
			/// Merges into the given instance: fields missing from the buffer keep their earlier
			/// values, apart from is_online, which the stream reader resets.
			/// </summary>
			public static creatures.Response.FriendInfo Deserialize(byte[] buffer, creatures.Response.FriendInfo instance)
			{
				using (var ms = new MemoryStream(buffer))
					Deserialize(ms, instance);
				return instance;
			}
			
			public static creatures.Response.FriendInfo Deserialize(Stream stream, creatures.Response.FriendInfo instance)
			{
				// is_online is the only property reset. An absent is_online therefore reads as
				// false, while every other absent field keeps whatever the passed instance already
				// held.
				instance.is_online = false;
				while (true)
				{
					// ReadByte returns -1 only at end of stream, and here that is the normal way
					// out of the loop. The bounded readers treat the same -1 as truncated data
					// instead.
					int keyByte = stream.ReadByte();
					if (keyByte == -1)
						break;
					// Each case label is a complete one-byte tag. 8 is (1 << 3) | 0, a varint; 18
					// is (2 << 3) | 2, a length-prefixed string; 82 is (10 << 3) | 2; 88 is (11 <<
					// 3) | 0.
					switch (keyByte)
					{
					
						case 8:
							// The varint is read as 64 bits and truncated to int, so a negative id
							// written as ten bytes comes back as the same int.
							instance.user_id = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 18:
							instance.nickname = ProtocolParser.ReadString(stream);
							continue;
						case 24:
							instance.rank = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 32:
							instance.league = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 40:
							instance.leader_creature_data_id = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 48:
							instance.is_online = ProtocolParser.ReadBool(stream);
							continue;
						case 56:
							instance.last_logout_time = (long)ProtocolParser.ReadUInt64(stream);
							continue;
						case 64:
							instance.rent_time = (long)ProtocolParser.ReadUInt64(stream);
							continue;
						case 72:
							instance.present_time = (long)ProtocolParser.ReadUInt64(stream);
							continue;
						case 82:
							instance.guild_name = ProtocolParser.ReadString(stream);
							continue;
						case 88:
							instance.guild_mark = (int)ProtocolParser.ReadUInt64(stream);
							continue;
					
						// Any other first byte goes through ReadKey, which finishes decoding the
						// tag. That includes the start of a multi-byte tag and a known field
						// arriving with another wire type. Unknown fields are skipped by wire type
						// so the fields after them still parse.
						default:
							var key = ProtocolParser.ReadKey((byte)keyByte, stream);
							switch (key.Field)
							{
							
							default:
								ProtocolParser.SkipKey(stream, key);
								break;
							// Field number 0 is never valid in protocol buffers, so seeing it
							// means the reader has lost its place in the bytes; it throws rather
							// than guessing.
							case 0:
								throw new System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
							}
							// This break leaves only the inner switch, so the while loop goes on
							// to the next tag.
							break;
					}
				}
				
				return instance;
			}
			
			/// <summary>
			/// Same tag handling as the unbounded reader, but it stops at a byte limit taken from a
			/// length prefix.
			/// </summary>
			public static creatures.Response.FriendInfo DeserializeLengthDelimited(Stream stream, creatures.Response.FriendInfo instance)
			{
				instance.is_online = false;
				// The prefix is turned into an absolute end position. For example, a prefix of 20
				// read when Position is then 1 gives an end of 21.
				long length = (long)ProtocolParser.ReadUInt32(stream);
				length += stream.Position;
				while (stream.Position < length)
				{
					int keyByte = stream.ReadByte();
					// Hitting end of stream before the limit means the message was cut short,
					// which is an error here.
					if (keyByte == -1)
						throw new System.IO.EndOfStreamException();
					switch (keyByte)
					{
					
						case 8:
							instance.user_id = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 18:
							instance.nickname = ProtocolParser.ReadString(stream);
							continue;
						case 24:
							instance.rank = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 32:
							instance.league = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 40:
							instance.leader_creature_data_id = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 48:
							instance.is_online = ProtocolParser.ReadBool(stream);
							continue;
						case 56:
							instance.last_logout_time = (long)ProtocolParser.ReadUInt64(stream);
							continue;
						case 64:
							instance.rent_time = (long)ProtocolParser.ReadUInt64(stream);
							continue;
						case 72:
							instance.present_time = (long)ProtocolParser.ReadUInt64(stream);
							continue;
						case 82:
							instance.guild_name = ProtocolParser.ReadString(stream);
							continue;
						case 88:
							instance.guild_mark = (int)ProtocolParser.ReadUInt64(stream);
							continue;
					
						default:
							var key = ProtocolParser.ReadKey((byte)keyByte, stream);
							switch (key.Field)
							{
							
							default:
								ProtocolParser.SkipKey(stream, key);
								break;
							case 0:
								throw new System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
							}
							break;
					}
				}
				// A field whose value crosses the limit is still read in full and only then
				// detected, because Position ends up past the end. A Position exactly equal to the
				// end passes.
				if (stream.Position > length)
					throw new System.InvalidOperationException("Read past max limit");
				return instance;
			}
			
			/// <summary>
			/// The limit is counted from the current Position, so the stream must already sit on
			/// the first tag of the message.
			/// </summary>
			public static creatures.Response.FriendInfo DeserializeLength(Stream stream, int length, creatures.Response.FriendInfo instance)
			{
				instance.is_online = false;
				long limit = stream.Position + length;
				while (stream.Position < limit)
				{
					int keyByte = stream.ReadByte();
					if (keyByte == -1)
						throw new System.IO.EndOfStreamException();
					switch (keyByte)
					{
					
						case 8:
							instance.user_id = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 18:
							instance.nickname = ProtocolParser.ReadString(stream);
							continue;
						case 24:
							instance.rank = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 32:
							instance.league = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 40:
							instance.leader_creature_data_id = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 48:
							instance.is_online = ProtocolParser.ReadBool(stream);
							continue;
						case 56:
							instance.last_logout_time = (long)ProtocolParser.ReadUInt64(stream);
							continue;
						case 64:
							instance.rent_time = (long)ProtocolParser.ReadUInt64(stream);
							continue;
						case 72:
							instance.present_time = (long)ProtocolParser.ReadUInt64(stream);
							continue;
						case 82:
							instance.guild_name = ProtocolParser.ReadString(stream);
							continue;
						case 88:
							instance.guild_mark = (int)ProtocolParser.ReadUInt64(stream);
							continue;
					
						default:
							var key = ProtocolParser.ReadKey((byte)keyByte, stream);
							switch (key.Field)
							{
							
							default:
								ProtocolParser.SkipKey(stream, key);
								break;
							case 0:
								throw new System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
							}
							break;
					}
				}
				// After the loop Position is at or beyond the limit, so this test amounts to
				// checking for an overshoot.
				if (stream.Position != limit)
					throw new System.InvalidOperationException("Read past max limit");
				return instance;
			}
			
			/// <summary>
			/// Numeric fields and is_online are always written, even at zero. The two strings are
			/// written only when non-null, as UTF-8 with a varint byte count, so nickname "ab"
			/// becomes 0x12 0x02 'a' 'b'.
			/// </summary>
			public static void Serialize(Stream stream, creatures.Response.FriendInfo instance)
			{
				using (var ms = new MemoryStream())
				{
					//user_id
					
					stream.WriteByte(0x08);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.user_id);
					//nickname
					if(instance.nickname != null)
					{
						stream.WriteByte(0x12);
						ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.nickname));
					}
					//rank
					
					stream.WriteByte(0x18);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.rank);
					//league
					
					stream.WriteByte(0x20);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.league);
					//leader_creature_data_id
					
					stream.WriteByte(0x28);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.leader_creature_data_id);
					//is_online
					
					stream.WriteByte(0x30);
					ProtocolParser.WriteBool(stream, instance.is_online);
					//last_logout_time
					
					stream.WriteByte(0x38);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.last_logout_time);
					//rent_time
					
					stream.WriteByte(0x40);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.rent_time);
					//present_time
					
					stream.WriteByte(0x48);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.present_time);
					//guild_name
					if(instance.guild_name != null)
					{
						stream.WriteByte(0x52);
						ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.guild_name));
					}
					//guild_mark
					
					stream.WriteByte(0x58);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.guild_mark);

				}
			}
			
			/// <summary>
			/// Writes into a fresh MemoryStream and returns a separate copy of the bytes.
			/// </summary>
			public static byte[] SerializeToBytes(creatures.Response.FriendInfo instance)
			{
				using (var ms = new MemoryStream())
				{
					Serialize(ms, instance);
					return ms.ToArray();
				}
			}
			
			/// <summary>
			/// Writes the varint body length and then the body, matching
			/// DeserializeLengthDelimited.
			/// </summary>
			public static void SerializeLengthDelimited(Stream stream, creatures.Response.FriendInfo instance)
			{
				var data = SerializeToBytes(instance);
				ProtocolParser.WriteUInt32(stream, (uint)data.Length);
				stream.Write(data, 0, data.Length);
			}
		}
		[System.Serializable]
		public partial class PurchaseEventBanner
		{
			/// <summary>
			/// All nine fields are strings using wire type 2, so field n has tag (n &lt;&lt; 3) |
			/// 2. Field 1 gives 10, and field 9 gives 74.
			/// </summary>
			public const int purchase_event_bannerFieldID = 1;
			
			public const int use_event_bannerFieldID = 2;
			
			public const int user_rank_achieveFieldID = 3;
			
			public const int attendance_eventFieldID = 4;
			
			public const int event_gacha_achieveFieldID = 5;
			
			public const int daily_purchase_event_bannerFieldID = 6;
			
			public const int daily_use_event_bannerFieldID = 7;
			
			public const int gem_payback_event_bannerFieldID = 8;
			
			public const int special_achieve_event_bannerFieldID = 9;
			
			/// <summary>
			/// All nine strings start null, so Serialize on a new instance writes zero bytes.
			/// </summary>
			public PurchaseEventBanner()
			{
			}
			
			/// <summary>
			/// Reads until end of stream, so the stream must contain only this message.
			/// </summary>
			public static creatures.Response.PurchaseEventBanner Deserialize(Stream stream)
			{
				var instance = new creatures.Response.PurchaseEventBanner();
				Deserialize(stream, instance);
				return instance;
			}
			
			public static creatures.Response.PurchaseEventBanner DeserializeLengthDelimited(Stream stream)
			{
				creatures.Response.PurchaseEventBanner instance = new creatures.Response.PurchaseEventBanner();
				DeserializeLengthDelimited(stream, instance);
				return instance;
			}
			
			/// <summary>
			/// The three-argument call resolves to the DeserializeLength further down, which
			/// delegates each field to ReadField.
			/// </summary>
			public static creatures.Response.PurchaseEventBanner DeserializeLength(Stream stream, int length)
			{
				creatures.Response.PurchaseEventBanner instance = new creatures.Response.PurchaseEventBanner();
				DeserializeLength(stream, length, instance);
				return instance;
			}
			
			/// <summary>
			/// The whole buffer is treated as one message.
			/// </summary>
			public static creatures.Response.PurchaseEventBanner Deserialize(byte[] buffer)
			{
				var instance = new creatures.Response.PurchaseEventBanner();
				using (var ms = new MemoryStream(buffer))
					Deserialize(ms, instance);
				return instance;
			}
			
			/// <summary>
			/// Merges into the given instance; strings absent from the buffer keep their earlier
			/// values.
			/// </summary>
			public static creatures.Response.PurchaseEventBanner Deserialize(byte[] buffer, creatures.Response.PurchaseEventBanner instance)
			{
				using (var ms = new MemoryStream(buffer))
					Deserialize(ms, instance);
				return instance;
			}
			
			/// <summary>
			/// Nothing is reset first, so on a reused instance every string missing from the stream
			/// keeps its old value.
			/// </summary>
			public static creatures.Response.PurchaseEventBanner Deserialize(Stream stream, creatures.Response.PurchaseEventBanner instance)
			{
				while (true)
				{
					int keyByte = stream.ReadByte();
					if (keyByte == -1)
						break;
					switch (keyByte)
					{
					
						// Each label is a full one-byte tag for a length-prefixed string, read as
						// UTF-8.
						case 10:
							instance.purchase_event_banner = ProtocolParser.ReadString(stream);
							continue;
						case 18:
							instance.use_event_banner = ProtocolParser.ReadString(stream);
							continue;
						case 26:
							instance.user_rank_achieve = ProtocolParser.ReadString(stream);
							continue;
						case 34:
							instance.attendance_event = ProtocolParser.ReadString(stream);
							continue;
						case 42:
							instance.event_gacha_achieve = ProtocolParser.ReadString(stream);
							continue;
						case 50:
							instance.daily_purchase_event_banner = ProtocolParser.ReadString(stream);
							continue;
						case 58:
							instance.daily_use_event_banner = ProtocolParser.ReadString(stream);
							continue;
						case 66:
							instance.gem_payback_event_banner = ProtocolParser.ReadString(stream);
							continue;
						case 74:
							instance.special_achieve_event_banner = ProtocolParser.ReadString(stream);
							continue;
					
						// Unrecognised tags are decoded fully and skipped by wire type, and field
						// 0 stops the read with an exception.
						default:
							var key = ProtocolParser.ReadKey((byte)keyByte, stream);
							switch (key.Field)
							{
							
							default:
								ProtocolParser.SkipKey(stream, key);
								break;
							case 0:
								throw new System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
							}
							break;
					}
				}
				
				return instance;
			}
			
			/// <summary>
			/// Reads a varint length prefix, then parses fields up to that many bytes from the
			/// current Position.
			/// </summary>
			public static creatures.Response.PurchaseEventBanner DeserializeLengthDelimited(Stream stream, creatures.Response.PurchaseEventBanner instance)
			{
				long length = (long)ProtocolParser.ReadUInt32(stream);
				length += stream.Position;
				// Ending the stream before the limit throws; a field that runs past the limit is
				// caught by the Position check after the loop.
				while (stream.Position < length)
				{
					int keyByte = stream.ReadByte();
					if (keyByte == -1)
						throw new System.IO.EndOfStreamException();
					switch (keyByte)
					{
					
						case 10:
							instance.purchase_event_banner = ProtocolParser.ReadString(stream);
							continue;
						case 18:
							instance.use_event_banner = ProtocolParser.ReadString(stream);
							continue;
						case 26:
							instance.user_rank_achieve = ProtocolParser.ReadString(stream);
							continue;
						case 34:
							instance.attendance_event = ProtocolParser.ReadString(stream);
							continue;
						case 42:
							instance.event_gacha_achieve = ProtocolParser.ReadString(stream);
							continue;
						case 50:
							instance.daily_purchase_event_banner = ProtocolParser.ReadString(stream);
							continue;
						case 58:
							instance.daily_use_event_banner = ProtocolParser.ReadString(stream);
							continue;
						case 66:
							instance.gem_payback_event_banner = ProtocolParser.ReadString(stream);
							continue;
						case 74:
							instance.special_achieve_event_banner = ProtocolParser.ReadString(stream);
							continue;
					
						default:
							var key = ProtocolParser.ReadKey((byte)keyByte, stream);
							switch (key.Field)
							{
							
							default:
								ProtocolParser.SkipKey(stream, key);
								break;
							case 0:
								throw new System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
							}
							break;
					}
				}
				if (stream.Position > length)
					throw new System.InvalidOperationException("Read past max limit");
				return instance;
			}

			// the fields, the length reader and the writer of the banner message
			public string purchase_event_banner { get; set; }
			public string use_event_banner { get; set; }
			public string user_rank_achieve { get; set; }
			public string attendance_event { get; set; }
			public string event_gacha_achieve { get; set; }
			public string daily_purchase_event_banner { get; set; }
			public string daily_use_event_banner { get; set; }
			public string gem_payback_event_banner { get; set; }
			public string special_achieve_event_banner { get; set; }

			/// <summary>
			/// Uses the same bounding as the other length readers, with the per-field work handed
			/// to ReadField. Each call to ReadField consumes exactly one field, keeping Position on
			/// a tag boundary for the loop test.
			/// </summary>
			public static PurchaseEventBanner DeserializeLength(System.IO.Stream stream, int length, PurchaseEventBanner instance)
			{
				long limit = stream.Position + length;
				while (stream.Position < limit)
				{
					int keyByte = stream.ReadByte();
					if (keyByte == -1)
						throw new System.IO.EndOfStreamException();
					ReadField(stream, keyByte, instance);
				}
				if (stream.Position != limit)
					throw new System.InvalidOperationException("Read past max limit");
				return instance;
			}

			/// <summary>
			/// Known tags store their string and return. Anything else falls through to full key
			/// decoding, where field 0 throws and other fields are skipped. This is the same
			/// behaviour as the inline switch in the stream readers.
			/// </summary>
			static void ReadField(System.IO.Stream stream, int keyByte, PurchaseEventBanner instance)
			{
				switch (keyByte)
				{
					case 10:
						instance.purchase_event_banner = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						return;
					case 18:
						instance.use_event_banner = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						return;
					case 26:
						instance.user_rank_achieve = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						return;
					case 34:
						instance.attendance_event = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						return;
					case 42:
						instance.event_gacha_achieve = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						return;
					case 50:
						instance.daily_purchase_event_banner = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						return;
					case 58:
						instance.daily_use_event_banner = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						return;
					case 66:
						instance.gem_payback_event_banner = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						return;
					case 74:
						instance.special_achieve_event_banner = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						return;
				}
				global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
				switch (key.Field)
				{
					case 0:
						throw new System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
				}
				// SkipKey consumes the field's value according to its wire type, leaving the
				// stream at the next tag.
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
			}

			/// <summary>
			/// Only non-null strings are written, in field order 1 to 9. An instance with every
			/// string null produces no bytes, which the readers turn back into an all-null
			/// instance.
			/// </summary>
			public static void Serialize(System.IO.Stream stream, PurchaseEventBanner instance)
			{
				if (instance.purchase_event_banner != null)
				{
					stream.WriteByte(10);
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.purchase_event_banner));
				}
				if (instance.use_event_banner != null)
				{
					stream.WriteByte(18);
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.use_event_banner));
				}
				if (instance.user_rank_achieve != null)
				{
					stream.WriteByte(26);
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.user_rank_achieve));
				}
				if (instance.attendance_event != null)
				{
					stream.WriteByte(34);
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.attendance_event));
				}
				if (instance.event_gacha_achieve != null)
				{
					stream.WriteByte(42);
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.event_gacha_achieve));
				}
				if (instance.daily_purchase_event_banner != null)
				{
					stream.WriteByte(50);
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.daily_purchase_event_banner));
				}
				if (instance.daily_use_event_banner != null)
				{
					stream.WriteByte(58);
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.daily_use_event_banner));
				}
				if (instance.gem_payback_event_banner != null)
				{
					stream.WriteByte(66);
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.gem_payback_event_banner));
				}
				if (instance.special_achieve_event_banner != null)
				{
					stream.WriteByte(74);
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.special_achieve_event_banner));
				}
			}

			/// <summary>
			/// Writes into a fresh MemoryStream and returns a separate copy of its bytes.
			/// </summary>
			public static byte[] SerializeToBytes(PurchaseEventBanner instance)
			{
				using (var ms = new System.IO.MemoryStream())
				{
					Serialize(ms, instance);
					return ms.ToArray();
				}
			}

			/// <summary>
			/// Buffers the body to learn its length, then writes the varint length followed by the
			/// body, the framing DeserializeLengthDelimited reads.
			/// </summary>
			public static void SerializeLengthDelimited(System.IO.Stream stream, PurchaseEventBanner instance)
			{
				byte[] data = SerializeToBytes(instance);
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
				stream.Write(data, 0, data.Length);
			}
		}
	}
}
