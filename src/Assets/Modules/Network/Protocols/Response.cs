/*
 * Encodes and decodes reward, event, PvP quest and popup message types nested in Response, using
 * the protocol-buffer wire format through SilentOrbit's ProtocolParser. Each type can be read
 * three ways: up to the end of the stream, from a varint length prefix, or for a length the caller
 * supplies. The overloads that take an instance fill an existing object, and the others create a
 * new one and delegate to them. EventInfo and PopupReward hold lists of EventReward. Each list
 * entry is written as its own length-prefixed sub-message and read back through
 * EventReward.DeserializeLengthDelimited on the same shared stream.
 */
using System;
using System.IO;
using SilentOrbit.ProtocolBuffers;
using System.Collections.Generic;

namespace creatures
{
	public partial class Response
	{
		
		public partial class EventReward
		{
			/// <summary>
			/// Reads a varint length prefix and then exactly that many bytes into a new
			/// EventReward. EventInfo and PopupReward use this form to read each nested reward.
			/// </summary>
			public static EventReward DeserializeLengthDelimited(System.IO.Stream stream)
			{
				EventReward instance = new EventReward();
				EventReward.DeserializeLengthDelimited(stream, instance);
				return instance;
			}
			
			/// <summary>
			/// Reads exactly length bytes starting at the current position, with no prefix expected
			/// before them.
			/// </summary>
			public static EventReward DeserializeLength(System.IO.Stream stream, int length)
			{
				EventReward instance = new EventReward();
				EventReward.DeserializeLength(stream, length, instance);
				return instance;
			}
			
			/// <summary>
			/// Treats the whole buffer as one message with no length prefix. The MemoryStream is
			/// disposed once the read finishes.
			/// </summary>
			public static EventReward Deserialize(byte[] buffer)
			{
				EventReward instance = new EventReward();
				using (var ms = new System.IO.MemoryStream(buffer))
					Deserialize(ms, instance);
				return instance;
			}
			
			/// <summary>
			/// Fills the caller's instance, and nothing is reset first. A field missing from the
			/// buffer keeps whatever value the instance already had.
			/// </summary>
			public static EventReward Deserialize(byte[] buffer, EventReward instance)
			{
				using (var ms = new System.IO.MemoryStream(buffer))
					Deserialize(ms, instance);
				return instance;
			}
			
			/// <summary>
			/// Has no length bound and stops only at the end of the stream, so the stream must hold
			/// just this message. Any bytes after it would be parsed as more fields.
			/// </summary>
			public static EventReward Deserialize(Stream stream, EventReward instance)
			{
				while (true)
				{
					// A return of -1 from ReadByte is the only normal exit here. Key bytes 8, 16
					// and 24 are fields 1, 2 and 3 with the varint wire type, since each key is
					// (field << 3) | wire type.
					int keyByte = stream.ReadByte();
					if (keyByte == -1)
						break;
					
					switch (keyByte)
					{

						case 8:
							// The varint is read as 64 bits and cast to int, which keeps the low
							// 32 bits. A negative value written as (ulong)-1 takes ten bytes on
							// the wire and still comes back as -1.
							instance.item_type = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 16:
							instance.item_value = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 24:
							instance.item_sub_value = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						default:
							// Any other key byte is handled here. ReadKey decodes the full key,
							// because field numbers above 15 need more than one byte, and SkipKey
							// discards the value according to its wire type. For example, byte 40
							// (field 5, varint) is skipped, so unknown fields are ignored.
							Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
							uint field = key.Field;
							// Key bytes 0 to 7 decode to field 0, which protocol buffers never
							// use. Seeing one means the input is corrupt or the reader has lost
							// its place in the stream.
							if(field == 0)
								throw new InvalidDataException("Invalid field id: 0, something went wrong in the stream");
							ProtocolParser.SkipKey(stream, key);
							continue;
					}
				}
				return instance;
			}
			
			public static EventReward DeserializeLengthDelimited(Stream stream, EventReward instance)
			{
                // The varint prefix plus the current Position gives an absolute end offset, so the
                // stream must support Position. For example, a prefix of 6 that leaves Position at
                // 11 gives an end of 17.
                long length = (long)ProtocolParser.ReadUInt32(stream);
                length += stream.Position;
				while (true)
				{
					// Landing exactly on the end offset is the normal exit. A zero-length prefix
					// ends the loop at once with no fields set.
					if(stream.Position == length)
						break;
					// A value that straddles the end offset leaves Position past it. That is
					// reported here instead of reading on into the next message.
					if(stream.Position > length)
						throw new System.InvalidOperationException("Read past max limit");
					int keyByte = stream.ReadByte();
					// Running out of data before the end offset is an error here, unlike the
					// unbounded overload, which treats end of stream as success.
					if (keyByte == -1)
						throw new System.IO.EndOfStreamException();
					
					switch (keyByte)
					{

						case 8:
							instance.item_type = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 16:
							instance.item_value = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 24:
							instance.item_sub_value = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						default:
							Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
							uint field = key.Field;
							if(field == 0)
								throw new InvalidDataException("Invalid field id: 0, something went wrong in the stream");
							ProtocolParser.SkipKey(stream, key);
							continue;
					}
				}
				return instance;
			}
			
			
			public static EventReward DeserializeLength(Stream stream, int length, EventReward instance)
			{
                // The limit comes from the caller's length rather than a prefix. Otherwise this
                // works like the length-delimited overload, including a length of zero returning
                // at once.
                long limit = stream.Position + length;
				while (true)
				{
					if(stream.Position == limit)
						break;
					if(stream.Position > limit)
						throw new System.InvalidOperationException("Read past max limit");
					int keyByte = stream.ReadByte();
					if (keyByte == -1)
						throw new System.IO.EndOfStreamException();
					
					switch (keyByte)
					{

						case 8:
							instance.item_type = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 16:
							instance.item_value = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 24:
							instance.item_sub_value = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						default:
							Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
							uint field = key.Field;
							if(field == 0)
								throw new InvalidDataException("Invalid field id: 0, something went wrong in the stream");
							ProtocolParser.SkipKey(stream, key);
							continue;
					}
				}
				return instance;
			}

			/// <summary>
			/// Writes all three fields on every call, even when they are zero, each as one key byte
			/// followed by a varint. No length prefix is written.
			/// </summary>
			public static void Serialize(Stream stream, EventReward instance)
			{
				using (var _ = new System.IO.MemoryStream(0))
				{
					//field 1 =item_type
					stream.WriteByte(8);
					// Casting int to ulong sign-extends, so a negative item_type takes ten varint
					// bytes on the wire.
					ProtocolParser.WriteUInt64(stream, (ulong)instance.item_type);
					//field 2 =item_value
					stream.WriteByte(guild_listFieldID);
					// The reader takes item_value from key byte 16 and item_sub_value from key
					// byte 24. The byte written before each value therefore decides which property
					// it lands in when read back.
					ProtocolParser.WriteUInt64(stream, (ulong)instance.item_value);
					//field 3 =item_sub_value
					stream.WriteByte(dungeon_infoFieldID);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.item_sub_value);
				}
			}


			/// <summary>
			/// Serializes into a growable MemoryStream and returns ToArray, which is a copy of
			/// exactly the bytes written.
			/// </summary>
			public static byte[] SerializeToBytes(EventReward instance)
			{
				using (var ms = new System.IO.MemoryStream())
				{
					Serialize(ms, instance);
					return ms.ToArray ();
				}
			}

			
			public static void SerializeLengthDelimited(Stream stream, EventReward instance)
			{
				// The body is built first so its byte count is known and can be written as the
				// varint prefix ahead of it. DeserializeLengthDelimited reads this layout back.
				byte[] buffer = SerializeToBytes(instance);
				uint bufferLength = (uint)buffer.Length;
				ProtocolParser.WriteUInt32(stream, bufferLength);
				stream.Write(buffer, 0, buffer.Length);
			}
			
			/// <summary>
			/// Field 1, read from key byte 8.
			/// </summary>
			public int item_type    { get; set; }

			public int item_value    { get; set; }

			public int item_sub_value    { get; set; }


		}
		/// <summary>
		/// Groups a reward count, a repeated list of EventReward sub-messages and a boolean flag.
		/// </summary>
		[System.Serializable]
		public class EventInfo
		{
			public EventInfo()
			{
			}
			/// <summary>
			/// These are field numbers, not key bytes. For example, reward_list is field 2 with the
			/// length-delimited wire type 2, which gives key byte (2 &lt;&lt; 3) | 2 = 18.
			/// </summary>
			public const int reward_countFieldID = 1;

			public const int reward_listFieldID = 2;

			public const int is_enable_receiveFieldID = 3;

			
			/// <summary>
			/// Reads up to the end of the stream into a new instance. The list is created and the
			/// flag is defaulted by the overload this calls.
			/// </summary>
			public static EventInfo Deserialize(Stream stream)
			{
				EventInfo instance = new EventInfo();
				EventInfo.Deserialize(stream, instance);
				return instance;
			}
			
			public static EventInfo DeserializeLengthDelimited(System.IO.Stream stream)
			{
				EventInfo instance = new EventInfo();
				EventInfo.DeserializeLengthDelimited(stream, instance);
				return instance;
			}
			
			public static EventInfo DeserializeLength(System.IO.Stream stream, int length)
			{
				EventInfo instance = new EventInfo();
				EventInfo.DeserializeLength(stream, length, instance);
				return instance;
			}
			
			public static EventInfo Deserialize(byte[] buffer)
			{
				EventInfo instance = new EventInfo();
				using (var ms = new System.IO.MemoryStream(buffer))
					Deserialize(ms, instance);
				return instance;
			}
			
			public static EventInfo Deserialize(byte[] buffer, EventInfo instance)
			{
				using (var ms = new System.IO.MemoryStream(buffer))
					Deserialize(ms, instance);
				return instance;
			}
			
			/// <summary>
			/// Makes sure reward_list exists so entries can be appended. An existing list is kept,
			/// so reusing an instance adds new rewards after the old ones.
			/// </summary>
			public static EventInfo Deserialize(Stream stream, EventInfo instance)
			{
				{
					if(instance.reward_list == null)
						instance.reward_list = new List<EventReward>();
				}
				// The flag is reset because a message may leave out field 3. reward_count is not
				// reset, so a reused instance keeps its old count if the field is missing.
				instance.is_enable_receive = false; //Set default values
				while (true)
				{
					int keyByte = stream.ReadByte();
					if (keyByte == -1)
						break;
					
					switch (keyByte)
					{

						case 8:
							instance.reward_count = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 18:
							// Key 18 is field 2, length-delimited. Each occurrence holds one
							// reward with its own length prefix, so repeated keys build the list
							// in wire order.
							instance.reward_list.Add(EventReward.DeserializeLengthDelimited(stream));
							continue;
						case 24:
							// Field 3 is a varint decoded as a boolean.
							instance.is_enable_receive = ProtocolParser.ReadBool(stream);
							continue;
						default:
							Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
							uint field = key.Field;
							if(field == 0)
								throw new InvalidDataException("Invalid field id: 0, something went wrong in the stream");
							ProtocolParser.SkipKey(stream, key);
							continue;
					}
				}
				return instance;
			}
			
			public static EventInfo DeserializeLengthDelimited(Stream stream, EventInfo instance)
			{
				{
					if(instance.reward_list == null)
						instance.reward_list = new List<EventReward>();
				}
				instance.is_enable_receive = false; //Set default values
				// The prefix is read only after the defaults are set, so an empty message still
				// returns a non-null list and a false flag.
				long length = (long)ProtocolParser.ReadUInt32(stream);
                length += stream.Position;
				while (true)
				{
					if(stream.Position == length)
						break;
					if(stream.Position > length)
						throw new System.InvalidOperationException("Read past max limit");
					int keyByte = stream.ReadByte();
					if (keyByte == -1)
						throw new System.IO.EndOfStreamException();
					
					switch (keyByte)
					{

						case 8:
							instance.reward_count = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 18:
							// The nested read moves the shared stream position forward. The outer
							// loop checks it against its own end offset on the next pass.
							instance.reward_list.Add(EventReward.DeserializeLengthDelimited(stream));
							continue;
						case 24:
							instance.is_enable_receive = ProtocolParser.ReadBool(stream);
							continue;
						default:
							Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
							uint field = key.Field;
							if(field == 0)
								throw new InvalidDataException("Invalid field id: 0, something went wrong in the stream");
							ProtocolParser.SkipKey(stream, key);
							continue;
					}
				}
				return instance;
			}
			
			
			/// <summary>
			/// Uses the same defaults and field cases as the other two readers, bounded by the
			/// caller's length instead of a prefix.
			/// </summary>
			public static EventInfo DeserializeLength(Stream stream, int length, EventInfo instance)
			{
				{
					if(instance.reward_list == null)
						instance.reward_list = new List<EventReward>();
				}
				instance.is_enable_receive = false; //Set default values
                long limit = stream.Position + length;
				while (true)
				{
					if(stream.Position == limit)
						break;
					if(stream.Position > limit)
						throw new System.InvalidOperationException("Read past max limit");
					int keyByte = stream.ReadByte();
					if (keyByte == -1)
						throw new System.IO.EndOfStreamException();
					
					switch (keyByte)
					{

						case 8:
							instance.reward_count = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 18:
							instance.reward_list.Add(EventReward.DeserializeLengthDelimited(stream));
							continue;
						case 24:
							instance.is_enable_receive = ProtocolParser.ReadBool(stream);
							continue;
						default:
							Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
							uint field = key.Field;
							if(field == 0)
								throw new InvalidDataException("Invalid field id: 0, something went wrong in the stream");
							ProtocolParser.SkipKey(stream, key);
							continue;
					}
				}
				return instance;
			}

			/// <summary>
			/// reward_count and the flag are always written. List entries are written only when the
			/// list is non-null, so a null list and an empty list give the same bytes.
			/// </summary>
			public static void Serialize(Stream stream, EventInfo instance)
			{
				using (var memStream = new System.IO.MemoryStream(0))
				{
					//field 1 reward_count!
					stream.WriteByte(8);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.reward_count);
					//field 2 reward_list!
					if(instance.reward_list != null)
					{
						foreach (var element in instance.reward_list)
						{
							stream.WriteByte(try_raid_infoFieldID);
							// memStream is reused for each element, and SetLength(0) clears the
							// previous reward before the next one is written.
							memStream.SetLength(0);
							EventReward.Serialize(memStream, element);
							uint size = (uint)memStream.Length;
							ProtocolParser.WriteUInt32(stream, size);
							// GetBuffer exposes the internal array, which can be larger than its
							// content, so only size bytes are copied. For example, a reward of 1,
							// 2, 3 is six bytes and goes out as prefix 6 followed by those six
							// bytes.
							stream.Write(memStream.GetBuffer(), 0, (int)size);
						}
					}
					//field 3 is_enable_receive!
					stream.WriteByte(dungeon_infoFieldID);
					// The flag is written after every reward, so readers see the list entries
					// before field 3.
					ProtocolParser.WriteBool(stream, instance.is_enable_receive);
				}
			}


			public static byte[] SerializeToBytes(EventInfo instance)
			{
				using (var ms = new System.IO.MemoryStream())
				{
					Serialize(ms, instance);
					return ms.ToArray ();
				}
			}

			
			/// <summary>
			/// Produces the prefixed layout that EventInfo.DeserializeLengthDelimited expects.
			/// </summary>
			public static void SerializeLengthDelimited(Stream stream, EventInfo instance)
			{
				byte[] buffer = SerializeToBytes(instance);
				uint bufferLength = (uint)buffer.Length;
				ProtocolParser.WriteUInt32(stream, bufferLength);
				stream.Write(buffer, 0, buffer.Length);
			}
			
			/// <summary>
 			/// 등록기간 상품 개수
 			/// </summary>
			public int reward_count    { get; set; }

			/// <summary>
			/// After any Deserialize overload this is non-null. It can be null only when set that
			/// way or never read, and Serialize then skips it.
			/// </summary>
			public List<EventReward> reward_list    { get; set; }

			/// <summary>
			/// Defaults to false in every reader when field 3 is absent.
			/// </summary>
			public bool is_enable_receive    { get; set; }


		}
		/// <summary>
		/// Holds two repeated scalar lists and a count, each written as unpacked varint fields.
		/// </summary>
		[System.Serializable]
		public class PvpQuest
		{
			public PvpQuest()
			{
			}
			public const int tierFieldID = 1;

			public const int receive_rewardFieldID = 2;

			public const int quest_countFieldID = 3;

			
			public static PvpQuest Deserialize(Stream stream)
			{
				PvpQuest instance = new PvpQuest();
				PvpQuest.Deserialize(stream, instance);
				return instance;
			}
			
			public static PvpQuest DeserializeLengthDelimited(System.IO.Stream stream)
			{
				PvpQuest instance = new PvpQuest();
				PvpQuest.DeserializeLengthDelimited(stream, instance);
				return instance;
			}
			
			public static PvpQuest DeserializeLength(System.IO.Stream stream, int length)
			{
				PvpQuest instance = new PvpQuest();
				PvpQuest.DeserializeLength(stream, length, instance);
				return instance;
			}
			
			public static PvpQuest Deserialize(byte[] buffer)
			{
				PvpQuest instance = new PvpQuest();
				using (var ms = new System.IO.MemoryStream(buffer))
					Deserialize(ms, instance);
				return instance;
			}
			
			public static PvpQuest Deserialize(byte[] buffer, PvpQuest instance)
			{
				using (var ms = new System.IO.MemoryStream(buffer))
					Deserialize(ms, instance);
				return instance;
			}
			
			/// <summary>
			/// Both lists are created if null. Existing lists are kept, so reading into a reused
			/// instance appends to them.
			/// </summary>
			public static PvpQuest Deserialize(Stream stream, PvpQuest instance)
			{
				{
					if(instance.tier == null)
						instance.tier = new List<int>();
				}
				{
					if(instance.receive_reward == null)
						instance.receive_reward = new List<bool>();
				}
				while (true)
				{
					int keyByte = stream.ReadByte();
					if (keyByte == -1)
						break;
					
					switch (keyByte)
					{

						case 8:
							// Each key byte 8 appends one tier. A packed encoding of the same
							// field would use key 10, which falls to the default branch and is
							// skipped rather than read.
							instance.tier.Add((int)ProtocolParser.ReadUInt64(stream));
							continue;
						case 16:
							// Each key byte 16 appends one flag, so the list length equals the
							// number of occurrences on the wire.
							instance.receive_reward.Add(ProtocolParser.ReadBool(stream));
							continue;
						case 24:
							// quest_count is a single value, so if it appears more than once the
							// last occurrence wins.
							instance.quest_count = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						default:
							Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
							uint field = key.Field;
							if(field == 0)
								throw new InvalidDataException("Invalid field id: 0, something went wrong in the stream");
							ProtocolParser.SkipKey(stream, key);
							continue;
					}
				}
				return instance;
			}
			
			public static PvpQuest DeserializeLengthDelimited(Stream stream, PvpQuest instance)
			{
				{
					if(instance.tier == null)
						instance.tier = new List<int>();
				}
				{
					if(instance.receive_reward == null)
						instance.receive_reward = new List<bool>();
				}
				// Both lists are created before the prefix is read, so a zero-length message still
				// returns empty, non-null lists.
				long length = (long)ProtocolParser.ReadUInt32(stream);
                length += stream.Position;
				while (true)
				{
					if(stream.Position == length)
						break;
					if(stream.Position > length)
						throw new System.InvalidOperationException("Read past max limit");
					int keyByte = stream.ReadByte();
					if (keyByte == -1)
						throw new System.IO.EndOfStreamException();
					
					switch (keyByte)
					{

						case 8:
							instance.tier.Add((int)ProtocolParser.ReadUInt64(stream));
							continue;
						case 16:
							instance.receive_reward.Add(ProtocolParser.ReadBool(stream));
							continue;
						case 24:
							instance.quest_count = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						default:
							Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
							uint field = key.Field;
							if(field == 0)
								throw new InvalidDataException("Invalid field id: 0, something went wrong in the stream");
							ProtocolParser.SkipKey(stream, key);
							continue;
					}
				}
				return instance;
			}
			
			
			public static PvpQuest DeserializeLength(Stream stream, int length, PvpQuest instance)
			{
				{
					if(instance.tier == null)
						instance.tier = new List<int>();
				}
				{
					if(instance.receive_reward == null)
						instance.receive_reward = new List<bool>();
				}
				// Bounded by the caller's length. The field handling matches the two readers
				// above.
				long limit = stream.Position + length;
				while (true)
				{
					if(stream.Position == limit)
						break;
					if(stream.Position > limit)
						throw new System.InvalidOperationException("Read past max limit");
					int keyByte = stream.ReadByte();
					if (keyByte == -1)
						throw new System.IO.EndOfStreamException();
					
					switch (keyByte)
					{

						case 8:
							instance.tier.Add((int)ProtocolParser.ReadUInt64(stream));
							continue;
						case 16:
							instance.receive_reward.Add(ProtocolParser.ReadBool(stream));
							continue;
						case 24:
							instance.quest_count = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						default:
							Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
							uint field = key.Field;
							if(field == 0)
								throw new InvalidDataException("Invalid field id: 0, something went wrong in the stream");
							ProtocolParser.SkipKey(stream, key);
							continue;
					}
				}
				return instance;
			}

			/// <summary>
			/// Writes each list element as its own key and value, the unpacked form the readers
			/// accept. Null lists are left out, and quest_count is always written.
			/// </summary>
			public static void Serialize(Stream stream, PvpQuest instance)
			{
				using (var memStream = new System.IO.MemoryStream(0))
				{
					//field 1 tier!
					if(instance.tier != null)
					{
						foreach (var element in instance.tier)
						{
							stream.WriteByte(8);
							// A negative tier sign-extends to a ten-byte varint and casts back to
							// the same int when read.
							ProtocolParser.WriteUInt64(stream, (ulong)element);
						}
					}
					//field 2 receive_reward!
					if(instance.receive_reward != null)
					{
						foreach (var element in instance.receive_reward)
						{
							stream.WriteByte(guild_listFieldID);
							// Each flag gets its own key byte, repeated once per element.
							ProtocolParser.WriteBool(stream, element);
						}
					}
					//field 3 quest_count!
					stream.WriteByte(dungeon_infoFieldID);
					// Written last, after both lists, on every call.
					ProtocolParser.WriteUInt64(stream, (ulong)instance.quest_count);
				}
			}


			public static byte[] SerializeToBytes(PvpQuest instance)
			{
				using (var ms = new System.IO.MemoryStream())
				{
					Serialize(ms, instance);
					return ms.ToArray ();
				}
			}

			
			public static void SerializeLengthDelimited(Stream stream, PvpQuest instance)
			{
				byte[] buffer = SerializeToBytes(instance);
				uint bufferLength = (uint)buffer.Length;
				ProtocolParser.WriteUInt32(stream, bufferLength);
				stream.Write(buffer, 0, buffer.Length);
			}
			
			/// <summary>
 			/// 등급 
 			/// </summary>
			public List<int> tier    { get; set; }

			/// <summary>
 			/// 보상 수령 여부
 			/// </summary>
			public List<bool> receive_reward    { get; set; }

			/// <summary>
			/// Field 3, read from key byte 24.
			/// </summary>
			public int quest_count    { get; set; }


		}
		/// <summary>
		/// Describes a popup purchase entry with a sequence number, optional package name, shop
		/// index and a list of EventReward sub-messages.
		/// </summary>
		[System.Serializable]
		public class PopupReward
		{
			public PopupReward()
			{
			}
			public const int seqFieldID = 1;

			public const int package_nameFieldID = 2;

			public const int shop_indexFieldID = 3;

			public const int reward_listFieldID = 4;

			
			public static PopupReward Deserialize(Stream stream)
			{
				PopupReward instance = new PopupReward();
				PopupReward.Deserialize(stream, instance);
				return instance;
			}
			
			public static PopupReward DeserializeLengthDelimited(System.IO.Stream stream)
			{
				PopupReward instance = new PopupReward();
				PopupReward.DeserializeLengthDelimited(stream, instance);
				return instance;
			}
			
			public static PopupReward DeserializeLength(System.IO.Stream stream, int length)
			{
				PopupReward instance = new PopupReward();
				PopupReward.DeserializeLength(stream, length, instance);
				return instance;
			}
			
			public static PopupReward Deserialize(byte[] buffer)
			{
				PopupReward instance = new PopupReward();
				using (var ms = new System.IO.MemoryStream(buffer))
					Deserialize(ms, instance);
				return instance;
			}
			
			public static PopupReward Deserialize(byte[] buffer, PopupReward instance)
			{
				using (var ms = new System.IO.MemoryStream(buffer))
					Deserialize(ms, instance);
				return instance;
			}
			
			/// <summary>
			/// Only reward_list gets a default. seq, package_name and shop_index keep any earlier
			/// values when their fields are absent.
			/// </summary>
			public static PopupReward Deserialize(Stream stream, PopupReward instance)
			{
				{
					if(instance.reward_list == null)
						instance.reward_list = new List<EventReward>();
				}
				while (true)
				{
					int keyByte = stream.ReadByte();
					if (keyByte == -1)
						break;
					
					switch (keyByte)
					{

						case 8:
							// The 64-bit varint is cast to long, so a value above long.MaxValue
							// comes back negative.
							instance.seq = (long)ProtocolParser.ReadUInt64(stream);
							continue;
						case 18:
							// Key 18 is field 2, length-delimited. ReadString reads the length
							// prefix and then that many bytes as UTF-8 text.
							instance.package_name = ProtocolParser.ReadString(stream);
							continue;
						case 24:
							instance.shop_index = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 34:
							// Key 34 is field 4, length-delimited: (4 << 3) | 2. Each occurrence
							// adds one reward in wire order.
							instance.reward_list.Add(EventReward.DeserializeLengthDelimited(stream));
							continue;
						default:
							Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
							uint field = key.Field;
							if(field == 0)
								throw new InvalidDataException("Invalid field id: 0, something went wrong in the stream");
							ProtocolParser.SkipKey(stream, key);
							continue;
					}
				}
				return instance;
			}
			
			public static PopupReward DeserializeLengthDelimited(Stream stream, PopupReward instance)
			{
				{
					if(instance.reward_list == null)
						instance.reward_list = new List<EventReward>();
				}
				// Creates the list first and then turns the varint prefix into an absolute end
				// offset, as the other length-delimited readers do.
				long length = (long)ProtocolParser.ReadUInt32(stream);
                length += stream.Position;
				while (true)
				{
					if(stream.Position == length)
						break;
					if(stream.Position > length)
						throw new System.InvalidOperationException("Read past max limit");
					int keyByte = stream.ReadByte();
					if (keyByte == -1)
						throw new System.IO.EndOfStreamException();
					
					switch (keyByte)
					{

						case 8:
							instance.seq = (long)ProtocolParser.ReadUInt64(stream);
							continue;
						case 18:
							instance.package_name = ProtocolParser.ReadString(stream);
							continue;
						case 24:
							instance.shop_index = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 34:
							instance.reward_list.Add(EventReward.DeserializeLengthDelimited(stream));
							continue;
						default:
							Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
							uint field = key.Field;
							if(field == 0)
								throw new InvalidDataException("Invalid field id: 0, something went wrong in the stream");
							ProtocolParser.SkipKey(stream, key);
							continue;
					}
				}
				return instance;
			}
			
			
			public static PopupReward DeserializeLength(Stream stream, int length, PopupReward instance)
			{
				{
					if(instance.reward_list == null)
						instance.reward_list = new List<EventReward>();
				}
				// The limit is the current position plus the caller's length. Reading past it
				// throws InvalidOperationException, and running out of data before it throws
				// EndOfStreamException.
				long limit = stream.Position + length;
				while (true)
				{
					if(stream.Position == limit)
						break;
					if(stream.Position > limit)
						throw new System.InvalidOperationException("Read past max limit");
					int keyByte = stream.ReadByte();
					if (keyByte == -1)
						throw new System.IO.EndOfStreamException();
					
					switch (keyByte)
					{

						case 8:
							instance.seq = (long)ProtocolParser.ReadUInt64(stream);
							continue;
						case 18:
							instance.package_name = ProtocolParser.ReadString(stream);
							continue;
						case 24:
							instance.shop_index = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 34:
							instance.reward_list.Add(EventReward.DeserializeLengthDelimited(stream));
							continue;
						default:
							Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
							uint field = key.Field;
							if(field == 0)
								throw new InvalidDataException("Invalid field id: 0, something went wrong in the stream");
							ProtocolParser.SkipKey(stream, key);
							continue;
					}
				}
				return instance;
			}

			/// <summary>
			/// seq and shop_index are always written. package_name and the rewards are written only
			/// when non-null, so a null name reads back as null.
			/// </summary>
			public static void Serialize(Stream stream, PopupReward instance)
			{
				using (var memStream = new System.IO.MemoryStream(0))
				{
					//field 1 seq!
					stream.WriteByte(8);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.seq);
					//field 2 package_name!
					if(instance.package_name != null)
					{
						stream.WriteByte(try_raid_infoFieldID);
						// The name is encoded to UTF-8, and WriteBytes writes the byte count
						// before the bytes, which is the layout ReadString expects.
						ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.package_name));
					}
					//field 3 shop_index!
					stream.WriteByte(dungeon_infoFieldID);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.shop_index);
					//field 4 reward_list!
					if(instance.reward_list != null)
					{
						// Each reward goes through the same reused memStream: clear it, serialize
						// the reward, write its length, then copy only that many bytes from the
						// internal buffer.
						foreach (var element in instance.reward_list)
						{
							stream.WriteByte(commandFieldID);
							memStream.SetLength(0);
							EventReward.Serialize(memStream, element);
							uint size = (uint)memStream.Length;
							ProtocolParser.WriteUInt32(stream, size);
							stream.Write(memStream.GetBuffer(), 0, (int)size);
						}
					}
				}
			}


			/// <summary>
			/// Returns a copy of exactly the serialized bytes, with no length prefix.
			/// </summary>
			public static byte[] SerializeToBytes(PopupReward instance)
			{
				using (var ms = new System.IO.MemoryStream())
				{
					Serialize(ms, instance);
					return ms.ToArray ();
				}
			}

			
			/// <summary>
			/// Adds the varint length prefix that DeserializeLengthDelimited reads first.
			/// </summary>
			public static void SerializeLengthDelimited(Stream stream, PopupReward instance)
			{
				byte[] buffer = SerializeToBytes(instance);
				uint bufferLength = (uint)buffer.Length;
				ProtocolParser.WriteUInt32(stream, bufferLength);
				stream.Write(buffer, 0, buffer.Length);
			}
			
			public long seq    { get; set; }

			/// <summary>
			/// Null and absent are the same on the wire, because Serialize leaves the field out
			/// when this is null.
			/// </summary>
			public string package_name    { get; set; }

			public int shop_index    { get; set; }

			public List<EventReward> reward_list    { get; set; }


		}
		[System.Serializable]
		public partial class PopupItemList
		{
			public PopupItemList()
			{
			}
			/// <summary>
			/// Field numbers 1 to 7 for this message. Each key byte on the wire is (field &lt;&lt;
			/// 3) | wire type.
			/// </summary>
			public const int event_idFieldID = 1;

			public const int urlFieldID = 2;

			public const int popup_typeFieldID = 3;

			public const int first_periodFieldID = 4;

			public const int second_periodFieldID = 5;

			public const int last_purchased_timeFieldID = 6;

			public const int popup_item_listFieldID = 7;

			
			/// <summary>
			/// Creates an instance and reads it up to the end of the stream.
			/// </summary>
			public static PopupItemList Deserialize(Stream stream)
			{
				PopupItemList instance = new PopupItemList();
				PopupItemList.Deserialize(stream, instance);
				return instance;
			}
			
			/// <summary>
			/// Creates an instance and reads it from a varint length prefix.
			/// </summary>
			public static PopupItemList DeserializeLengthDelimited(System.IO.Stream stream)
			{
				PopupItemList instance = new PopupItemList();
				PopupItemList.DeserializeLengthDelimited(stream, instance);
				return instance;
			}
			
			/// <summary>
			/// Creates an instance and reads exactly length bytes from the current position.
			/// </summary>
			public static PopupItemList DeserializeLength(System.IO.Stream stream, int length)
			{
				PopupItemList instance = new PopupItemList();
				PopupItemList.DeserializeLength(stream, length, instance);
				return instance;
			}
			
			/// <summary>
			/// Wraps the whole buffer in a MemoryStream with no length prefix, reads a new instance
			/// and disposes the stream afterwards.
			/// </summary>
			public static PopupItemList Deserialize(byte[] buffer)
			{
				PopupItemList instance = new PopupItemList();
				using (var ms = new System.IO.MemoryStream(buffer))
					Deserialize(ms, instance);
				return instance;
			}
			
			/// <summary>
			/// Fills the caller's instance from the whole buffer and returns that same object.
			/// </summary>
			public static PopupItemList Deserialize(byte[] buffer, PopupItemList instance)
			{
				using (var ms = new System.IO.MemoryStream(buffer))
					Deserialize(ms, instance);
				return instance;
			}
		}
		
	}
	
}
