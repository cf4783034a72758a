/*
 * Reads and writes protocol-buffer wire data for several nested message classes of Response, using
 * the ProtocolParser helpers for varints, strings, bools and keys. Each message has three readers
 * that share one field switch. One reads until the stream ends, one first reads a varint length
 * prefix and stops after that many bytes, and one stops after a length the caller passes. Key
 * bytes the switch does not match are decoded as a full key and their values skipped, so data with
 * extra fields still parses. Writers emit a tag byte and then the value for each field, buffering
 * nested messages in a MemoryStream so their size can be written before their bytes.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using SilentOrbit.ProtocolBuffers;
using System.IO;

namespace creatures {
	public partial class Response {

		public partial class PopupItemList {

			/// <summary>
			/// Fills an existing instance field by field until ReadByte returns -1, so the stream
			/// must hold only this message. Fields absent from the data keep their old values, and
			/// parsed rewards are appended to whatever list is already there.
			/// </summary>
			public static PopupItemList Deserialize(Stream stream, PopupItemList instance) {
				// The list is created only when missing, so the case-58 branch can append without
				// a null check. A reused instance keeps its earlier rewards.
				if (instance.popup_item_list==null)
					instance.popup_item_list=new List<Response.PopupReward>();
				while (true)
				{
					// Every key matched here fits in one byte (field number shifted left by three
					// plus the wire type), so common keys are matched on the raw byte without
					// decoding a varint.
					int keyByte = stream.ReadByte();
					if (keyByte == -1)
					{
						// End of stream is the normal finish for this variant; an empty stream
						// returns the instance with only the list ensured.
						break;
					}

					switch (keyByte)
					{
						// 8 is field 1 with varint wire type 0: 1 << 3 | 0 = 8.
						case 8:
							// The varint is read as 64 bits and cast to int, keeping only the low
							// 32 bits. A negative int written as a sign-extended varint therefore
							// comes back as the same value.
							instance.event_id = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						// 18 is field 2 with wire type 2 (length-delimited): 2 << 3 | 2 = 18.
						case 18:
							instance.url = ProtocolParser.ReadString(stream);
							continue;
						case 24:
							instance.popup_type = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 32:
							instance.first_period = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 40:
							instance.second_period = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 48:
							// The 64-bit value is cast to long, so the full range round-trips with
							// the (ulong) cast in Serialize.
							instance.last_purchased_time = (long)ProtocolParser.ReadUInt64(stream);
							continue;
						// 58 is field 7, length-delimited: 7 << 3 | 2. Each occurrence is one
						// PopupReward with its own length prefix, added to the list in stream
						// order.
						case 58:
							instance.popup_item_list.Add(Response.PopupReward.DeserializeLengthDelimited(stream));
							continue;
					}
					
					
					// Reached only for key bytes the switch does not match. ReadKey decodes the
					// whole key, which may take more bytes when the first has its high bit set,
					// and SkipKey then passes over the value according to its wire type.
					var key = ProtocolParser.ReadKey((byte)keyByte, stream);
					uint field = key.Field;
					// Field number 0 is not valid in the wire format, so it signals corrupt or
					// misaligned data rather than an unknown field.
					if (field == 0)
						throw new InvalidDataException("Invalid field id: 0, something went wrong in the stream");
					
					ProtocolParser.SkipKey(stream, key);
				}
				
				// Returns the same instance it was given.
				return instance;
			}
			
			/// <summary>
			/// Reads a varint length prefix, then parses fields until exactly that many bytes past
			/// the prefix are consumed, which is the form a message takes when nested in another.
			/// The stream must report Position.
			/// </summary>
			public static PopupItemList DeserializeLengthDelimited(Stream stream, PopupItemList instance) {
				if (instance.popup_item_list==null)
					instance.popup_item_list=new List<Response.PopupReward>();
				long length = ProtocolParser.ReadUInt32(stream);
				// The limit is an absolute stream position: with Position 10 after the prefix and
				// a length of 25, the limit is 35.
				var limit = stream.Position + length;
				while (true)
				{
					// Stopping exactly at the limit ends the message. Passing it means a value ran
					// over the declared size, and that is reported instead of reading into the
					// following bytes.
					if (stream.Position >= limit)
					{
						if (stream.Position == limit)
							break;
						else
							throw new System.InvalidOperationException("Read past max limit");
					}
					
					int keyByte = stream.ReadByte();
					// Unlike the plain reader, running out of data here is an error, because the
					// prefix promised more bytes.
					if (keyByte == -1)
						throw new EndOfStreamException();
					
					switch (keyByte)
					{
						case 8:
							instance.event_id = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 18:
							instance.url = ProtocolParser.ReadString(stream);
							continue;
						case 24:
							instance.popup_type = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 32:
							instance.first_period = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 40:
							instance.second_period = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 48:
							instance.last_purchased_time = (long)ProtocolParser.ReadUInt64(stream);
							continue;
						case 58:
							instance.popup_item_list.Add(Response.PopupReward.DeserializeLengthDelimited(stream));
							continue;
					}
		
		
					var key = ProtocolParser.ReadKey((byte)keyByte, stream);
					uint field = key.Field;
					if (field == 0)
						throw new InvalidDataException("Invalid field id: 0, something went wrong in the stream");
					
					ProtocolParser.SkipKey(stream, key);
				}

				
				return instance;
			}
			
			/// <summary>
			/// Same loop as the length-prefixed reader, but the caller supplies the byte count. A
			/// length of 0 returns at once with only the list ensured.
			/// </summary>
			public static PopupItemList DeserializeLength(Stream stream, int length, PopupItemList instance) {
				if (instance.popup_item_list==null)
					instance.popup_item_list=new List<Response.PopupReward>();
				// The int length is widened to long when added, so the limit is computed without
				// int overflow.
				long limit = stream.Position + length;
				while (true)
				{
					if (stream.Position >= limit)
					{
						if (stream.Position == limit)
							break;
						else
							throw new System.InvalidOperationException("Read past max limit");
					}
					
					int keyByte = stream.ReadByte();
					if (keyByte == -1)
						throw new EndOfStreamException();
					
					switch (keyByte)
					{
						case 8:
							instance.event_id = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 18:
							instance.url = ProtocolParser.ReadString(stream);
							continue;
						case 24:
							instance.popup_type = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 32:
							instance.first_period = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 40:
							instance.second_period = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 48:
							instance.last_purchased_time = (long)ProtocolParser.ReadUInt64(stream);
							continue;
						case 58:
							instance.popup_item_list.Add(Response.PopupReward.DeserializeLengthDelimited(stream));
							continue;
					}
		
		
					var key = ProtocolParser.ReadKey((byte)keyByte, stream);
					uint field = key.Field;
					if (field == 0)
						throw new InvalidDataException("Invalid field id: 0, something went wrong in the stream");
					
					ProtocolParser.SkipKey(stream, key);
				}
				
				return instance;
			}
			
			/// <summary>
			/// Writes fields in field-number order. The scalar fields are written even when zero,
			/// while url is left out when null and so reads back as null.
			/// </summary>
			public static void Serialize(Stream stream, PopupItemList instance) {
				// One buffer is reused for every nested reward: it is cleared, filled, and its
				// size written as the prefix before its bytes are copied.
				using (var memStream = new MemoryStream(0))
				{
					stream.WriteByte(8);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.event_id);
					if (instance.url != null)
					{
						stream.WriteByte(try_raid_infoFieldID);
						// The string is UTF-8 encoded and WriteBytes adds the length prefix;
						// ReadString in the readers undoes both steps.
						ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.url));
					}
					
					stream.WriteByte(dungeon_infoFieldID);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.popup_type);
					
					stream.WriteByte(changed_deck_infoFieldID);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.first_period);
					
					stream.WriteByte(collection_book_pointFieldID);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.second_period);
					
					stream.WriteByte(48);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.last_purchased_time);
					if (instance.popup_item_list != null)
						foreach (var i in instance.popup_item_list)
						{
							stream.WriteByte(server_tokenFieldID);
							// Clearing before each reward keeps one reward's bytes out of the next
							// reward's size and copy.
							memStream.SetLength(0);
							// The reward is written without a prefix so that its byte count can be
							// measured first.
							PopupReward.Serialize(memStream, i);
							uint size = (uint)memStream.Length;
							ProtocolParser.WriteUInt32(stream, size);
							// GetBuffer returns the underlying array, which can be longer than the
							// data, so only size bytes are written.
							stream.Write(memStream.GetBuffer(), 0, (int)size);
						}
				}
			}
			
			public int event_id { get; set; }
	
			public string url { get; set; }
	
			public int popup_type { get; set; }
	
			public int first_period { get; set; }
	
			public int second_period { get; set; }
	
			public long last_purchased_time { get; set; }
			
			/// <summary>
			/// Serializes the message to bytes
			/// </summary>
			public static byte[] SerializeToBytes(PopupItemList instance)
			{
				// Serializes into a fresh MemoryStream and copies out exactly the written bytes
				// with ToArray.
				using (var stream = new System.IO.MemoryStream())
				{
					PopupItemList.Serialize(stream, instance);
					return stream.ToArray();
				}
			}
			
			/// <summary>
			/// Serializes the message with a length prefix
			/// </summary>
			public static void SerializeLengthDelimited(Stream stream, PopupItemList instance)
			{
				// Serializing to an array first gives the length for the varint prefix, which must
				// come before the body. This is the layout DeserializeLengthDelimited reads back.
				byte[] data = PopupItemList.SerializeToBytes(instance);
				ProtocolParser.WriteUInt32(stream, (uint)data.Length);
				stream.Write(data, 0, data.Length);
			}

			/// <summary>
			/// Null until a reader creates it or a caller sets it; Serialize skips the rewards when
			/// it is null.
			/// </summary>
			public List<Response.PopupReward> popup_item_list { get; set; }
		}

		/// <summary>
		/// Guild entry message. guild_ability is a repeated field read in unpacked form. For the
		/// other fields, a later occurrence in the data overwrites an earlier one.
		/// </summary>
		[Serializable]
		public class GuildRankInfo {

			/// <summary>
			/// The key bytes in the readers are these numbers shifted left by three plus the wire
			/// type. For example, master_name as field 6 with wire type 2 gives 6 &lt;&lt; 3 | 2 =
			/// 50.
			/// </summary>
			public const int guild_idFieldID = 1;

			public const int guild_nameFieldID = 2;

			public const int guild_markFieldID = 3;

			public const int guild_levelFieldID = 4;

			public const int guild_abilityFieldID = 5;

			public const int master_nameFieldID = 6;

			public const int auto_joiningFieldID = 7;

			public const int member_countFieldID = 8;
			public GuildRankInfo () {}

			/// <summary>
			/// Creates a new instance and delegates to the instance-filling reader, so the ability
			/// list starts empty.
			/// </summary>
			public static GuildRankInfo Deserialize(Stream stream) {
				var instance = new GuildRankInfo();
				Deserialize(stream, instance);
				return instance;
			}
			
			public static GuildRankInfo DeserializeLengthDelimited(Stream stream) {
				var instance = new GuildRankInfo();
				DeserializeLengthDelimited(stream, instance);
				return instance;
			}
			
			public static GuildRankInfo DeserializeLength(Stream stream, int length) {
				var instance = new GuildRankInfo();
				DeserializeLength(stream, length, instance);
				return instance;
			}
			
			/// <summary>
			/// Wraps the buffer in a MemoryStream and reads to its end, so the buffer must contain
			/// exactly one message.
			/// </summary>
			public static GuildRankInfo Deserialize(byte[] buffer) {
				var instance = new GuildRankInfo();
				using (var ms = new MemoryStream(buffer))
					Deserialize(ms, instance);
				return instance;
			}
			
			/// <summary>
			/// Fills the caller's instance: existing guild_ability entries stay and parsed ones are
			/// appended after them.
			/// </summary>
			public static GuildRankInfo Deserialize(byte[] buffer, GuildRankInfo instance) {
				using (var ms = new MemoryStream(buffer))
					Deserialize(ms, instance);
				return instance;
			}

			public static GuildRankInfo Deserialize(Stream stream, GuildRankInfo instance) {
				// The list is created only when null, so a reused instance accumulates abilities
				// across calls.
				if (instance.guild_ability==null)
					instance.guild_ability=new List<int>();
				while (true)
				{
					int keyByte = stream.ReadByte();
					if (keyByte == -1)
					{
						break;
					}

					switch (keyByte)
					{
						case 8:
							instance.guild_id = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 18:
							instance.guild_name = ProtocolParser.ReadString(stream);
							continue;
						case 24:
							instance.guild_mark = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 32:
							instance.guild_level = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 40:
							// 40 is field 5 as a varint, and each occurrence adds one ability in
							// stream order. A packed encoding would carry key byte 42, which this
							// switch sends to the skip path.
							instance.guild_ability.Add((int)ProtocolParser.ReadUInt64(stream));
							continue;
						case 50:
							instance.master_name = ProtocolParser.ReadString(stream);
							continue;
						case 56:
							// 56 is field 7 as a varint, read through ReadBool.
							instance.auto_joining = ProtocolParser.ReadBool(stream);
							continue;
						case 64:
							instance.member_count = (int)ProtocolParser.ReadUInt64(stream);
							continue;
					}
					
					
					// Unmatched key bytes, including any multi-byte keys, are decoded fully here
					// and their values skipped.
					var key = ProtocolParser.ReadKey((byte)keyByte, stream);
					uint field = key.Field;
					if (field == 0)
						throw new InvalidDataException("Invalid field id: 0, something went wrong in the stream");
					
					ProtocolParser.SkipKey(stream, key);
				}
				
				return instance;
			}
			
			/// <summary>
			/// Same field switch as Deserialize, bounded by a leading varint length; this is the
			/// reader for the message when embedded in another.
			/// </summary>
			public static GuildRankInfo DeserializeLengthDelimited(Stream stream, GuildRankInfo instance) {
				if (instance.guild_ability==null)
					instance.guild_ability=new List<int>();
				// The prefix is read as a 32-bit varint and widened to long to form the end
				// position.
				long length = ProtocolParser.ReadUInt32(stream);
				var limit = stream.Position + length;
				while (true)
				{
					if (stream.Position >= limit)
					{
						if (stream.Position == limit)
							break;
						else
							throw new System.InvalidOperationException("Read past max limit");
					}
					
					int keyByte = stream.ReadByte();
					// Data that ends before the limit is treated as truncated.
					if (keyByte == -1)
						throw new EndOfStreamException();
					
					switch (keyByte)
					{
						case 8:
							instance.guild_id = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 18:
							instance.guild_name = ProtocolParser.ReadString(stream);
							continue;
						case 24:
							instance.guild_mark = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 32:
							instance.guild_level = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 40:
							instance.guild_ability.Add((int)ProtocolParser.ReadUInt64(stream));
							continue;
						case 50:
							instance.master_name = ProtocolParser.ReadString(stream);
							continue;
						case 56:
							instance.auto_joining = ProtocolParser.ReadBool(stream);
							continue;
						case 64:
							instance.member_count = (int)ProtocolParser.ReadUInt64(stream);
							continue;
					}
		
		
					var key = ProtocolParser.ReadKey((byte)keyByte, stream);
					uint field = key.Field;
					if (field == 0)
						throw new InvalidDataException("Invalid field id: 0, something went wrong in the stream");
					
					ProtocolParser.SkipKey(stream, key);
				}

				
				return instance;
			}
			
			/// <summary>
			/// Caller-supplied length variant; the bytes before the current position are not part
			/// of the message.
			/// </summary>
			public static GuildRankInfo DeserializeLength(Stream stream, int length, GuildRankInfo instance) {
				if (instance.guild_ability==null)
					instance.guild_ability=new List<int>();
				long limit = stream.Position + length;
				while (true)
				{
					if (stream.Position >= limit)
					{
						if (stream.Position == limit)
							break;
						else
							throw new System.InvalidOperationException("Read past max limit");
					}
					
					int keyByte = stream.ReadByte();
					if (keyByte == -1)
						throw new EndOfStreamException();
					
					switch (keyByte)
					{
						case 8:
							instance.guild_id = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 18:
							instance.guild_name = ProtocolParser.ReadString(stream);
							continue;
						case 24:
							instance.guild_mark = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 32:
							instance.guild_level = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 40:
							instance.guild_ability.Add((int)ProtocolParser.ReadUInt64(stream));
							continue;
						case 50:
							instance.master_name = ProtocolParser.ReadString(stream);
							continue;
						case 56:
							instance.auto_joining = ProtocolParser.ReadBool(stream);
							continue;
						case 64:
							instance.member_count = (int)ProtocolParser.ReadUInt64(stream);
							continue;
					}
		
		
					var key = ProtocolParser.ReadKey((byte)keyByte, stream);
					uint field = key.Field;
					if (field == 0)
						throw new InvalidDataException("Invalid field id: 0, something went wrong in the stream");
					
					ProtocolParser.SkipKey(stream, key);
				}
				
				return instance;
			}
			
			/// <summary>
			/// Writes each scalar field even at its default value; null strings and a null ability
			/// list are left out.
			/// </summary>
			public static void Serialize(Stream stream, GuildRankInfo instance) {
				using (var memStream = new MemoryStream(0))
				{
					stream.WriteByte(8);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.guild_id);
					if (instance.guild_name != null)
					{
						stream.WriteByte(try_raid_infoFieldID);
						ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.guild_name));
					}
					
					stream.WriteByte(dungeon_infoFieldID);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.guild_mark);
					
					stream.WriteByte(changed_deck_infoFieldID);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.guild_level);
					// Each ability gets its own tag byte and varint, matching the unpacked form
					// the readers accept.
					if (instance.guild_ability != null)
						foreach (var i in instance.guild_ability)
						{
							stream.WriteByte(collection_book_pointFieldID);
							ProtocolParser.WriteUInt64(stream, (ulong)i);
						}
		
					if (instance.master_name != null)
					{
						stream.WriteByte(creature_cheat_resultFieldID);
						ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.master_name));
					}
					
					stream.WriteByte(server_raid_pointFieldID);
					// WriteBool pairs with the ReadBool call used for key byte 56 in the readers.
					ProtocolParser.WriteBool(stream, instance.auto_joining);
					
					stream.WriteByte(duel_recordsFieldID);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.member_count);
				}
			}
			
			public int guild_id { get; set; }
	
			public string guild_name { get; set; }
	
			public int guild_mark { get; set; }
	
			public int guild_level { get; set; }
	
			/// <summary>
			/// The readers create this list when it is null, so it is non-null after any
			/// Deserialize call.
			/// </summary>
			public List<int> guild_ability { get; set; }
	
			public string master_name { get; set; }
	
			public bool auto_joining { get; set; }
	
			public int member_count { get; set; }
			
			/// <summary>
			/// Serializes the message to bytes
			/// </summary>
			public static byte[] SerializeToBytes(GuildRankInfo instance)
			{
				using (var stream = new System.IO.MemoryStream())
				{
					GuildRankInfo.Serialize(stream, instance);
					return stream.ToArray();
				}
			}
			
			/// <summary>
			/// Serializes the message with a length prefix
			/// </summary>
			public static void SerializeLengthDelimited(Stream stream, GuildRankInfo instance)
			{
				byte[] data = GuildRankInfo.SerializeToBytes(instance);
				ProtocolParser.WriteUInt32(stream, (uint)data.Length);
				stream.Write(data, 0, data.Length);
			}
		}

		/// <summary>
		/// Ranking entry for collection book points. All eight fields are single values, so the
		/// readers have nothing to prepare before their loop.
		/// </summary>
		[Serializable]
		public class CollectionBookPointRankInfo {

			/// <summary>
			/// Key bytes in the readers follow from these: for example, nickname as field 4 with
			/// wire type 2 gives 4 &lt;&lt; 3 | 2 = 34.
			/// </summary>
			public const int user_idFieldID = 1;

			public const int user_rankFieldID = 2;

			public const int rankFieldID = 3;

			public const int nicknameFieldID = 4;

			public const int guild_markFieldID = 5;

			public const int guild_nameFieldID = 6;

			public const int leader_creature_data_idFieldID = 7;

			public const int collection_book_pointFieldID = 8;
			public CollectionBookPointRankInfo () {}

			/// <summary>
			/// Wrapper that reads into a new instance, so any field absent from the data stays at
			/// its default.
			/// </summary>
			public static CollectionBookPointRankInfo Deserialize(Stream stream) {
				var instance = new CollectionBookPointRankInfo();
				Deserialize(stream, instance);
				return instance;
			}
			
			public static CollectionBookPointRankInfo DeserializeLengthDelimited(Stream stream) {
				var instance = new CollectionBookPointRankInfo();
				DeserializeLengthDelimited(stream, instance);
				return instance;
			}
			
			public static CollectionBookPointRankInfo DeserializeLength(Stream stream, int length) {
				var instance = new CollectionBookPointRankInfo();
				DeserializeLength(stream, length, instance);
				return instance;
			}
			
			/// <summary>
			/// Reads from a MemoryStream over the whole buffer, so the buffer must hold exactly one
			/// message.
			/// </summary>
			public static CollectionBookPointRankInfo Deserialize(byte[] buffer) {
				var instance = new CollectionBookPointRankInfo();
				using (var ms = new MemoryStream(buffer))
					Deserialize(ms, instance);
				return instance;
			}
			
			public static CollectionBookPointRankInfo Deserialize(byte[] buffer, CollectionBookPointRankInfo instance) {
				using (var ms = new MemoryStream(buffer))
					Deserialize(ms, instance);
				return instance;
			}

			/// <summary>
			/// Does not reset the instance, so fields missing from the data keep any values the
			/// caller set.
			/// </summary>
			public static CollectionBookPointRankInfo Deserialize(Stream stream, CollectionBookPointRankInfo instance) {
				while (true)
				{
					int keyByte = stream.ReadByte();
					if (keyByte == -1)
					{
						break;
					}

					switch (keyByte)
					{
						case 8:
							instance.user_id = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						// 16 is field 2 as a varint: 2 << 3 | 0 = 16.
						case 16:
							instance.user_rank = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 24:
							instance.rank = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						// 34 is field 4, length-delimited, and decoded as a UTF-8 string.
						case 34:
							instance.nickname = ProtocolParser.ReadString(stream);
							continue;
						case 40:
							instance.guild_mark = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 50:
							instance.guild_name = ProtocolParser.ReadString(stream);
							continue;
						case 56:
							instance.leader_creature_data_id = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 64:
							instance.collection_book_point = (int)ProtocolParser.ReadUInt64(stream);
							continue;
					}
					
					
					// Any key byte not listed above, including multi-byte keys, is decoded here
					// and its value skipped.
					var key = ProtocolParser.ReadKey((byte)keyByte, stream);
					uint field = key.Field;
					if (field == 0)
						throw new InvalidDataException("Invalid field id: 0, something went wrong in the stream");
					
					ProtocolParser.SkipKey(stream, key);
				}
				
				return instance;
			}
			
			public static CollectionBookPointRankInfo DeserializeLengthDelimited(Stream stream, CollectionBookPointRankInfo instance) {
				// With no list to prepare, the length prefix is the first thing read.
				long length = ProtocolParser.ReadUInt32(stream);
				var limit = stream.Position + length;
				while (true)
				{
					if (stream.Position >= limit)
					{
						if (stream.Position == limit)
							break;
						else
							throw new System.InvalidOperationException("Read past max limit");
					}
					
					int keyByte = stream.ReadByte();
					if (keyByte == -1)
						throw new EndOfStreamException();
					
					switch (keyByte)
					{
						case 8:
							instance.user_id = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 16:
							instance.user_rank = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 24:
							instance.rank = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 34:
							instance.nickname = ProtocolParser.ReadString(stream);
							continue;
						case 40:
							instance.guild_mark = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 50:
							instance.guild_name = ProtocolParser.ReadString(stream);
							continue;
						case 56:
							instance.leader_creature_data_id = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 64:
							instance.collection_book_point = (int)ProtocolParser.ReadUInt64(stream);
							continue;
					}
		
		
					var key = ProtocolParser.ReadKey((byte)keyByte, stream);
					uint field = key.Field;
					if (field == 0)
						throw new InvalidDataException("Invalid field id: 0, something went wrong in the stream");
					
					ProtocolParser.SkipKey(stream, key);
				}

				
				return instance;
			}
			
			public static CollectionBookPointRankInfo DeserializeLength(Stream stream, int length, CollectionBookPointRankInfo instance) {
				// The length is added to the current position. A negative length puts the limit
				// behind the stream, so the first check finds Position greater than the limit and
				// throws.
				long limit = stream.Position + length;
				while (true)
				{
					if (stream.Position >= limit)
					{
						if (stream.Position == limit)
							break;
						else
							throw new System.InvalidOperationException("Read past max limit");
					}
					
					int keyByte = stream.ReadByte();
					if (keyByte == -1)
						throw new EndOfStreamException();
					
					switch (keyByte)
					{
						case 8:
							instance.user_id = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 16:
							instance.user_rank = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 24:
							instance.rank = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 34:
							instance.nickname = ProtocolParser.ReadString(stream);
							continue;
						case 40:
							instance.guild_mark = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 50:
							instance.guild_name = ProtocolParser.ReadString(stream);
							continue;
						case 56:
							instance.leader_creature_data_id = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 64:
							instance.collection_book_point = (int)ProtocolParser.ReadUInt64(stream);
							continue;
					}
		
		
					var key = ProtocolParser.ReadKey((byte)keyByte, stream);
					uint field = key.Field;
					if (field == 0)
						throw new InvalidDataException("Invalid field id: 0, something went wrong in the stream");
					
					ProtocolParser.SkipKey(stream, key);
				}
				
				return instance;
			}
			
			/// <summary>
			/// Writes the eight fields in field-number order. nickname and guild_name are left out
			/// when null; every other field is written even when zero.
			/// </summary>
			public static void Serialize(Stream stream, CollectionBookPointRankInfo instance) {
				using (var memStream = new MemoryStream(0))
				{
					stream.WriteByte(8);
					// Casting a negative int to ulong sign-extends it, so its varint takes ten
					// bytes; the int cast on reading restores the value.
					ProtocolParser.WriteUInt64(stream, (ulong)instance.user_id);
					
					stream.WriteByte(guild_listFieldID);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.user_rank);
					
					stream.WriteByte(dungeon_infoFieldID);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.rank);
					if (instance.nickname != null)
					{
						stream.WriteByte(commandFieldID);
						ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.nickname));
					}
					
					stream.WriteByte(Response.collection_book_pointFieldID);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.guild_mark);
					if (instance.guild_name != null)
					{
						stream.WriteByte(creature_cheat_resultFieldID);
						ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.guild_name));
					}
					
					stream.WriteByte(server_raid_pointFieldID);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.leader_creature_data_id);
					
					stream.WriteByte(duel_recordsFieldID);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.collection_book_point);
				}
			}
			
			public int user_id { get; set; }
	
			public int user_rank { get; set; }
	
			public int rank { get; set; }
	
			public string nickname { get; set; }
	
			public int guild_mark { get; set; }
	
			public string guild_name { get; set; }
	
			public int leader_creature_data_id { get; set; }
	
			public int collection_book_point { get; set; }
			
			/// <summary>
			/// Serializes the message to bytes
			/// </summary>
			public static byte[] SerializeToBytes(CollectionBookPointRankInfo instance)
			{
				// Serializes into a fresh MemoryStream and returns a copy of exactly the written
				// bytes.
				using (var stream = new System.IO.MemoryStream())
				{
					CollectionBookPointRankInfo.Serialize(stream, instance);
					return stream.ToArray();
				}
			}
			
			/// <summary>
			/// Serializes the message with a length prefix
			/// </summary>
			public static void SerializeLengthDelimited(Stream stream, CollectionBookPointRankInfo instance)
			{
				// The body is serialized first so that its length can be written as the prefix
				// ahead of it.
				byte[] data = CollectionBookPointRankInfo.SerializeToBytes(instance);
				ProtocolParser.WriteUInt32(stream, (uint)data.Length);
				stream.Write(data, 0, data.Length);
			}
		}

		[Serializable]
		public partial class UserRaidRankInfo {

			/// <summary>
			/// Field numbers for the raid rank message. Each is shifted left by three and combined
			/// with a wire type to form its key byte; for example, damage as field 6 with varint
			/// type 0 gives 6 &lt;&lt; 3 | 0 = 48.
			/// </summary>
			public const int user_idFieldID = 1;

			public const int rankingFieldID = 2;

			public const int rankFieldID = 3;

			public const int nicknameFieldID = 4;

			public const int leader_creature_data_idFieldID = 5;

			public const int damageFieldID = 6;
		}
	}
}
