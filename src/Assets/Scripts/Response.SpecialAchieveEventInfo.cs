/*
 * Reads and writes a special achievement event message and its nested tier records in the protocol
 * buffers wire format, using the SilentOrbit ProtocolParser helpers for varints, strings, booleans
 * and skipping unknown keys. Each type offers three read modes that differ only in where they
 * stop: the end of the stream, a varint length prefix read from the stream, or a byte count given
 * by the caller. Serialize writes fields in field-number order. Each nested message (tier, reward)
 * is first written into a scratch MemoryStream so that its byte length can be written before it.
 * The read methods fill an existing instance, creating null lists first and appending to lists
 * that already hold items.
 */
namespace creatures
{
	public partial class Response
	{
		/**
	\brief 이벤트 정보
	\var Response.SpecialAchieveEventInfo::Tier
	단계<br />
	\var Response.SpecialAchieveEventInfo::TierName
	보여줄때 이름<br />
	\var Response.SpecialAchieveEventInfo::AchieveType
	업적 타입<br />
	\var Response.SpecialAchieveEventInfo::AchieveCondition
	업적 조건<br />
	\var Response.SpecialAchieveEventInfo::AchieveCount
	업적 횟수<br />
	\var Response.SpecialAchieveEventInfo::MaxAchieveCount
	업적 최대 횟수<br />
	\var Response.SpecialAchieveEventInfo::StartTime
	이벤트 시작 시간<br />
	\var Response.SpecialAchieveEventInfo::EndTime
	이벤트 종료 시간<br />
	\var Response.SpecialAchieveEventInfo::RewardList
	이벤트 보상<br />
	\var Response.SpecialAchieveEventInfo::CompleteReward
	완료 보상<br />
	\var Response.SpecialAchieveEventInfo::ReceiveReward
	보상 획득 여부<br />
	\var Response.SpecialAchieveEventInfo::ReceiveCompleteReward
	완료 보상 획득 여부<br />
	*/
		public partial class SpecialAchieveEventInfo
		{
			/// <summary>
			/// Creates an empty instance and reads exactly length bytes from the stream's current
			/// position into it; the three-argument overload does the limit checks.
			/// </summary>
			public static SpecialAchieveEventInfo DeserializeLength(System.IO.Stream stream, int length)
			{
				SpecialAchieveEventInfo instance = new SpecialAchieveEventInfo();
				SpecialAchieveEventInfo.DeserializeLength(stream, length, instance);
				return instance;
			}
			
			/// <summary>
			/// Wraps the whole buffer in a MemoryStream and parses to its end, so the buffer must
			/// hold one message with no length prefix and nothing after it.
			/// </summary>
			public static SpecialAchieveEventInfo Deserialize(byte[] buffer)
			{
				SpecialAchieveEventInfo instance = new SpecialAchieveEventInfo();
				using (var ms = new System.IO.MemoryStream(buffer))
					SpecialAchieveEventInfo.Deserialize(ms, instance);
				return instance;
			}
			
			/// <summary>
			/// Works like the one-argument buffer overload but merges into the given instance:
			/// scalar fields present in the buffer overwrite, tier_list gains appended entries, and
			/// an existing complete_reward is merged into rather than replaced.
			/// </summary>
			public static SpecialAchieveEventInfo Deserialize(byte[] buffer, SpecialAchieveEventInfo instance)
			{
				using (var ms = new System.IO.MemoryStream(buffer))
					SpecialAchieveEventInfo.Deserialize(ms, instance);
				return instance;
			}
			
			/// <summary>
			/// Parses fields until ReadByte returns -1, so this overload consumes the rest of the
			/// stream. Each key byte equals field number times 8 plus wire type, e.g. 26 = 3*8+2
			/// for the length-delimited tier entries. A scalar field that appears more than once
			/// keeps its last value.
			/// </summary>
			public static SpecialAchieveEventInfo Deserialize(System.IO.Stream stream, SpecialAchieveEventInfo instance)
			{
				// The list is created only when null, so calling this on an instance that already
				// has tiers adds to them instead of replacing them.
				if(instance.tier_list == null)
					instance.tier_list = new System.Collections.Generic.List<SpecialAchieveEventInfo.TierInfo>();
				while (true)
				{
					// A single byte covers every key handled here because all these field numbers
					// are below 16; longer keys fall through to ReadKey below, which continues the
					// varint from this first byte.
					int keyByte = stream.ReadByte();
					if (keyByte == -1)
						break;
					switch (keyByte)
					{

						case 8:
							
							// The varint is read as ulong and cast back to long, which restores
							// negative values written by Serialize's (ulong) cast.
							instance.start_time = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 16:
							
							instance.end_time = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 26:
							// Each tier arrives as its own length-prefixed submessage, and each
							// repeated key adds one list entry.
							instance.tier_list.Add(SpecialAchieveEventInfo.TierInfo.DeserializeLengthDelimited(stream));
							continue;
						case 34:
							// A second occurrence of field 4 merges into the reward already read
							// rather than discarding it.
							if(instance.complete_reward == null)
								instance.complete_reward = EventReward.DeserializeLengthDelimited(stream);
							else
								EventReward.DeserializeLengthDelimited(stream, instance.complete_reward);
							continue;
						case 40:
							
							instance.receive_complete_reward = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
							continue;
					}
					
					// For a key not handled above, the full key (field number and wire type) is
					// decoded so that SkipKey knows how many bytes to skip, which lets messages
					// carrying other field numbers still parse.
					SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
					uint field = key.Field;
					// Field number 0 is not valid in protocol buffers, so reaching it means the
					// reader is misaligned with the data, e.g. a value was read with the wrong
					// wire type.
					if (field == 0)
						throw new System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
					
					SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
					continue;
				}
				return instance;
			}
			
			/// <summary>
			/// Reads a varint length prefix, then parses fields until the stream position is
			/// exactly that many bytes further on. This is the counterpart of
			/// SerializeLengthDelimited and relies on the stream reporting Position.
			/// </summary>
			public static SpecialAchieveEventInfo DeserializeLengthDelimited(System.IO.Stream stream, SpecialAchieveEventInfo instance)
			{
				if(instance.tier_list == null)
					instance.tier_list = new System.Collections.Generic.List<SpecialAchieveEventInfo.TierInfo>();
				// The limit is absolute: the prefix value plus the position just after the prefix.
				// Example: a prefix of 12 whose read ends at position 40 gives a limit of 52.
				long limit = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream); limit += stream.Position;
				while (true)
				{
					// Landing exactly on the limit ends the message; going past it means a field's
					// value ran across the boundary, so the read is rejected instead of consuming
					// bytes that follow the message.
					if (stream.Position >= limit)
						if (stream.Position == limit)
							break;
						else
							throw new System.InvalidOperationException("Read past max limit");
					int keyByte = stream.ReadByte();
					// Unlike the unbounded overload, end of stream before the limit is an error
					// because the prefix promised more bytes.
					if (keyByte == -1)
						throw new System.IO.EndOfStreamException();
					switch (keyByte)
					{

						case 8:
							
							instance.start_time = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 16:
							
							instance.end_time = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 26:
							instance.tier_list.Add(SpecialAchieveEventInfo.TierInfo.DeserializeLengthDelimited(stream));
							continue;
						case 34:
							if(instance.complete_reward == null)
								instance.complete_reward = EventReward.DeserializeLengthDelimited(stream);
							else
								EventReward.DeserializeLengthDelimited(stream, instance.complete_reward);
							continue;
						case 40:
							
							instance.receive_complete_reward = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
							continue;
					}
					
					SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
					uint field = key.Field;
					if (field == 0)
						throw new System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
					
					SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
					continue;
				}
				return instance;
			}
			
			/// <summary>
			/// Runs the same bounded loop as DeserializeLengthDelimited, but the byte count comes
			/// from the caller and no prefix is read. A length of 0 returns the instance with
			/// nothing read, apart from creating a null tier_list.
			/// </summary>
			public static SpecialAchieveEventInfo DeserializeLength(System.IO.Stream stream, int length, SpecialAchieveEventInfo instance)
			{
				if(instance.tier_list == null)
					instance.tier_list = new System.Collections.Generic.List<SpecialAchieveEventInfo.TierInfo>();
				long limit = stream.Position + length;
				while (true)
				{
					if (stream.Position >= limit)
						if (stream.Position == limit)
							break;
						else
							throw new System.InvalidOperationException("Read past max limit");
					int keyByte = stream.ReadByte();
					if (keyByte == -1)
						throw new System.IO.EndOfStreamException();
					switch (keyByte)
					{

						case 8:
							
							instance.start_time = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 16:
							
							instance.end_time = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 26:
							instance.tier_list.Add(SpecialAchieveEventInfo.TierInfo.DeserializeLengthDelimited(stream));
							continue;
						case 34:
							if(instance.complete_reward == null)
								instance.complete_reward = EventReward.DeserializeLengthDelimited(stream);
							else
								EventReward.DeserializeLengthDelimited(stream, instance.complete_reward);
							continue;
						case 40:
							
							instance.receive_complete_reward = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
							continue;
					}
					
					SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
					uint field = key.Field;
					if (field == 0)
						throw new System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
					
					SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
					continue;
				}
				return instance;
			}
			
			/// <summary>
			/// Writes start_time, end_time and receive_complete_reward on every call, even when
			/// they are zero or false. Tier entries and complete_reward are written only if
			/// present. Output runs from field 1 to field 5.
			/// </summary>
			public static void Serialize(System.IO.Stream stream, SpecialAchieveEventInfo instance)
			{
				// One scratch buffer is reused for every nested message; SetLength(0) before each
				// use keeps bytes from an earlier, longer message out of the next length.
				using (var memStream = new System.IO.MemoryStream(0))
				{
					stream.WriteByte((byte)8);
					// A negative long cast to ulong has its top bit set, so its varint takes the
					// full 10 bytes.
					SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.start_time);
					// bw, bw1 and bw2 all refer to stream itself, so every byte lands in stream in
					// the order the statements run.
					System.IO.Stream bw = stream;
					
					bw.WriteByte((byte)16);
					SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.end_time);
					System.IO.Stream bw1 = stream;
					
					System.IO.Stream bw2 = stream;
					
					if (instance.tier_list != null)
					    foreach (SpecialAchieveEventInfo.TierInfo elem in instance.tier_list)
					    {
					        // Each tier entry is written as key 26, then its byte length as a
					        // varint, then its bytes. Example: a 5-byte tier gives 26, 5 and the 5
					        // bytes.
					        bw.WriteByte((byte)26);
					        memStream.SetLength(0);
					        SpecialAchieveEventInfo.TierInfo.Serialize(memStream, elem);
					        uint tier_listLengthAndByte = (uint)memStream.Length;
					        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, tier_listLengthAndByte);
					        // GetBuffer returns the underlying array, which may be longer than the
					        // content, so only the first Length bytes are copied.
					        stream.Write(memStream.GetBuffer(), 0, (int)tier_listLengthAndByte);
					    }
					if(instance.complete_reward != null)
					{
					    // Key for field 4, written only when a reward exists; when it is absent, a
					    // fresh instance that reads these bytes back keeps complete_reward null.
					    bw1.WriteByte((byte)34);
					    memStream.SetLength(0);
					    EventReward.Serialize(memStream, instance.complete_reward);
					    uint legacy_reward_infoLengthAndByte = (uint)memStream.Length;
					    SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, legacy_reward_infoLengthAndByte);
					    stream.Write(memStream.GetBuffer(), 0, (int)legacy_reward_infoLengthAndByte);
					}
					
					// Field 5 is written even when false, so a reader merging into an existing
					// instance always overwrites receive_complete_reward.
					bw2.WriteByte((byte)40);
					SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.receive_complete_reward);
				}
			}
			
			/// <summary>
			/// Serializes into a growable MemoryStream and returns ToArray, a copy sized to the
			/// written length with no length prefix. The result suits Deserialize(byte[]).
			/// </summary>
			public static byte[] SerializeToBytes(SpecialAchieveEventInfo instance)
			{
				using (var ms = new System.IO.MemoryStream())
				{
					SpecialAchieveEventInfo.Serialize(ms, instance);
					return ms.ToArray();
				}
			}
			
			/// <summary>
			/// Writes the message size as a varint and then the bytes, the layout
			/// DeserializeLengthDelimited expects. The whole message is built first because its
			/// length must be known before the prefix is written.
			/// </summary>
			public static void SerializeLengthDelimited(System.IO.Stream stream, SpecialAchieveEventInfo instance)
			{
				byte[] instanceData = SerializeToBytes(instance);
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)instanceData.Length);
				stream.Write(instanceData, 0, instanceData.Length);
			}			
			


			public long start_time
			{ get; set; }
			public long end_time
			{ get; set; }
			/// <summary>
			/// Has no initializer, so it stays null on a new instance until a deserialize method
			/// creates it; Serialize treats null as no tiers.
			/// </summary>
			public System.Collections.Generic.List<SpecialAchieveEventInfo.TierInfo> tier_list
			{ get; set; }
			/// <summary>
			/// When null, no field 4 is written. The read methods create it the first time the
			/// field appears and merge later occurrences into it.
			/// </summary>
			public EventReward complete_reward
			{ get; set; }
			public bool receive_complete_reward
			{ get; set; }
			/// <summary>
			/// One tier record within the event, carried under field 3 of the outer message.
			/// </summary>
			[System.Serializable]
			public class TierInfo
			{

				
				/// <summary>
				/// These field numbers match the key bytes used below, where key = number * 8 +
				/// wire type, e.g. reward_list 7*8+2 = 58 and receive_reward 8*8+0 = 64. The read
				/// and write code uses the literal bytes rather than these constants.
				/// </summary>
				public const int tierFieldID = 1;
				public const int tier_nameFieldID = 2;
				public const int achieve_typeFieldID = 3;
				public const int achieve_conditionFieldID = 4;
				public const int max_achieve_countFieldID = 5;
				public const int achieve_countFieldID = 6;
				public const int reward_listFieldID = 7;
				public const int receive_rewardFieldID = 8;

				/// <summary>
				/// Leaves every list null; the deserialize methods create them, and Serialize skips
				/// any null list.
				/// </summary>
				public TierInfo() {}
			
				/// <summary>
				/// Parses into a new instance until the end of the stream, so the stream must
				/// contain nothing after this record.
				/// </summary>
				public static TierInfo Deserialize(System.IO.Stream stream)
				{
					TierInfo instance = new TierInfo();
					TierInfo.Deserialize(stream, instance);
					return instance;
				}
				
				/// <summary>
				/// Reads a varint length prefix and then that many bytes; this is the method the
				/// outer tier_list readers call for each entry.
				/// </summary>
				public static TierInfo DeserializeLengthDelimited(System.IO.Stream stream)
				{
					TierInfo instance = new TierInfo();
					TierInfo.DeserializeLengthDelimited(stream, instance);
					return instance;
				}
				
				public static TierInfo DeserializeLength(System.IO.Stream stream, int length)
				{
					TierInfo instance = new TierInfo();
					TierInfo.DeserializeLength(stream, length, instance);
					return instance;
				}
				
				public static TierInfo Deserialize(byte[] buffer)
				{
					TierInfo instance = new TierInfo();
					using (var ms = new System.IO.MemoryStream(buffer))
						TierInfo.Deserialize(ms, instance);
					return instance;
				}
				
				public static TierInfo Deserialize(byte[] buffer, TierInfo instance)
				{
					using (var ms = new System.IO.MemoryStream(buffer))
						TierInfo.Deserialize(ms, instance);
					return instance;
				}
				
				/// <summary>
				/// This reader stops only at the end of the stream. Repeated int fields are read
				/// unpacked, with one list entry per key/value pair, e.g. bytes 24,3,24,7 add 3 and
				/// 7 to achieve_type. A packed encoding of these fields would use a different key
				/// byte and go down the skip path.
				/// </summary>
				public static TierInfo Deserialize(System.IO.Stream stream, TierInfo instance)
				{
					// Lists are created only when null, so reusing an instance appends to the
					// values already present.
					if(instance.achieve_type == null)
						instance.achieve_type = new System.Collections.Generic.List<int>();
					if(instance.achieve_condition == null)
						instance.achieve_condition = new System.Collections.Generic.List<int>();
					if(instance.max_achieve_count == null)
						instance.max_achieve_count = new System.Collections.Generic.List<int>();
					if(instance.achieve_count == null)
						instance.achieve_count = new System.Collections.Generic.List<int>();
					if(instance.reward_list == null)
						instance.reward_list = new System.Collections.Generic.List<EventReward>();
					while (true)
					{
						int keyByte = stream.ReadByte();
						if (keyByte == -1)
							break;
						switch (keyByte)
						{

							case 8:
								
								// The 64-bit varint is truncated to int. Serialize writes a
								// negative int sign-extended to 64 bits, e.g. -1 becomes
								// 0xFFFFFFFFFFFFFFFF, and this cast gives back -1.
								instance.tier = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 18:
								
								// Key 18 is field 2 with the length-delimited wire type;
								// ReadString reads the length and then the text that Serialize
								// wrote as UTF-8.
								instance.tier_name = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
								continue;
							case 24:
								
								instance.achieve_type.Add((int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
								continue;
							case 32:
								
								instance.achieve_condition.Add((int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
								continue;
							case 40:
								
								instance.max_achieve_count.Add((int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
								continue;
							case 48:
								
								instance.achieve_count.Add((int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
								continue;
							case 58:
								// Each reward is a length-prefixed EventReward. Unlike
								// complete_reward in the outer type, every occurrence adds a new
								// entry instead of merging.
								instance.reward_list.Add(EventReward.DeserializeLengthDelimited(stream));
								continue;
							case 64:
								
								instance.receive_reward = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
								continue;
						}
						
						SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if (field == 0)
							throw new System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
						
						SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						continue;
					}
					return instance;
				}
				
				public static TierInfo DeserializeLengthDelimited(System.IO.Stream stream, TierInfo instance)
				{
					if(instance.achieve_type == null)
						instance.achieve_type = new System.Collections.Generic.List<int>();
					if(instance.achieve_condition == null)
						instance.achieve_condition = new System.Collections.Generic.List<int>();
					if(instance.max_achieve_count == null)
						instance.max_achieve_count = new System.Collections.Generic.List<int>();
					if(instance.achieve_count == null)
						instance.achieve_count = new System.Collections.Generic.List<int>();
					if(instance.reward_list == null)
						instance.reward_list = new System.Collections.Generic.List<EventReward>();
					// The end offset is absolute: the varint length plus the position just after
					// it.
					long limit = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream); limit += stream.Position;
					while (true)
					{
						// Reading stops exactly at the limit; going past it means a value crossed
						// the record boundary.
						if (stream.Position >= limit)
							if (stream.Position == limit)
								break;
							else
								throw new System.InvalidOperationException("Read past max limit");
						int keyByte = stream.ReadByte();
						// End of stream before the limit contradicts the prefix and is treated as
						// an error.
						if (keyByte == -1)
							throw new System.IO.EndOfStreamException();
						switch (keyByte)
						{

							case 8:
								
								instance.tier = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 18:
								
								instance.tier_name = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
								continue;
							case 24:
								
								instance.achieve_type.Add((int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
								continue;
							case 32:
								
								instance.achieve_condition.Add((int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
								continue;
							case 40:
								
								instance.max_achieve_count.Add((int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
								continue;
							case 48:
								
								instance.achieve_count.Add((int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
								continue;
							case 58:
								instance.reward_list.Add(EventReward.DeserializeLengthDelimited(stream));
								continue;
							case 64:
								
								instance.receive_reward = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
								continue;
						}
						
						SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if (field == 0)
							throw new System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
						
						SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						continue;
					}
					return instance;
				}
				
				/// <summary>
				/// The read is bounded by a caller-given byte count from the current position, with
				/// no prefix read; a length of 0 only creates the missing lists.
				/// </summary>
				public static TierInfo DeserializeLength(System.IO.Stream stream, int length, TierInfo instance)
				{
					if(instance.achieve_type == null)
						instance.achieve_type = new System.Collections.Generic.List<int>();
					if(instance.achieve_condition == null)
						instance.achieve_condition = new System.Collections.Generic.List<int>();
					if(instance.max_achieve_count == null)
						instance.max_achieve_count = new System.Collections.Generic.List<int>();
					if(instance.achieve_count == null)
						instance.achieve_count = new System.Collections.Generic.List<int>();
					if(instance.reward_list == null)
						instance.reward_list = new System.Collections.Generic.List<EventReward>();
					long limit = stream.Position + length;
					while (true)
					{
						if (stream.Position >= limit)
							if (stream.Position == limit)
								break;
							else
								throw new System.InvalidOperationException("Read past max limit");
						int keyByte = stream.ReadByte();
						if (keyByte == -1)
							throw new System.IO.EndOfStreamException();
						switch (keyByte)
						{

							case 8:
								
								instance.tier = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 18:
								
								instance.tier_name = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
								continue;
							case 24:
								
								instance.achieve_type.Add((int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
								continue;
							case 32:
								
								instance.achieve_condition.Add((int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
								continue;
							case 40:
								
								instance.max_achieve_count.Add((int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
								continue;
							case 48:
								
								instance.achieve_count.Add((int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
								continue;
							case 58:
								instance.reward_list.Add(EventReward.DeserializeLengthDelimited(stream));
								continue;
							case 64:
								
								instance.receive_reward = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
								continue;
						}
						
						SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if (field == 0)
							throw new System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
						
						SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						continue;
					}
					return instance;
				}
				
				/// <summary>
				/// Writes tier on every call, tier_name only when non-null, every element of each
				/// non-null list as its own key/value pair, and receive_reward on every call. A
				/// null list and an empty list produce the same bytes.
				/// </summary>
				public static void Serialize(System.IO.Stream stream, TierInfo instance)
				{
					using (var memStream = new System.IO.MemoryStream(0))
					{
						stream.WriteByte((byte)8);
						SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.tier);
						// bw through bw6 all refer to this same stream, so output order is simply
						// statement order: fields 1 through 8.
						System.IO.Stream bw = stream;
						if (instance.tier_name != null)
						{
						    bw.WriteByte((byte)18);
						    // The text goes out as UTF-8 bytes under key 18, matching ReadString
						    // in the readers.
						    SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.tier_name));
						}
						System.IO.Stream bw1 = stream;
						
						System.IO.Stream bw2 = stream;
						
						System.IO.Stream bw3 = stream;
						
						System.IO.Stream bw4 = stream;
						
						System.IO.Stream bw5 = stream;
						
						System.IO.Stream bw6 = stream;
						
						if (instance.achieve_type != null)
						    foreach (int elem in instance.achieve_type)
						    {
						        bw1.WriteByte((byte)24);
						        // Sign extension through (ulong) makes a negative element take 10
						        // bytes; the readers' (int) cast restores it.
						        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)elem);
						    }
						if (instance.achieve_condition != null)
						    foreach (int elem in instance.achieve_condition)
						    {
						        bw2.WriteByte((byte)32);
						        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)elem);
						    }
						if (instance.max_achieve_count != null)
						    foreach (int elem in instance.max_achieve_count)
						    {
						        bw3.WriteByte((byte)40);
						        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)elem);
						    }
						if (instance.achieve_count != null)
						    foreach (int elem in instance.achieve_count)
						    {
						        bw4.WriteByte((byte)48);
						        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)elem);
						    }
						if (instance.reward_list != null)
						    foreach (EventReward elem in instance.reward_list)
						    {
						        bw5.WriteByte((byte)58);
						        // The shared scratch buffer is cleared so that the length below
						        // covers only this reward.
						        memStream.SetLength(0);
						        EventReward.Serialize(memStream, elem);
						        uint reward_listLengthAndByte = (uint)memStream.Length;
						        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, reward_listLengthAndByte);
						        // Only the first Length bytes of the possibly larger underlying
						        // buffer are sent.
						        stream.Write(memStream.GetBuffer(), 0, (int)reward_listLengthAndByte);
						    }
						
						// Always written, so a false value still overwrites receive_reward in an
						// instance being merged into.
						bw6.WriteByte((byte)64);
						SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.receive_reward);
					}
				}
				
				/// <summary>
				/// Returns a right-sized copy of the unprefixed bytes; it pairs with
				/// Deserialize(byte[]).
				/// </summary>
				public static byte[] SerializeToBytes(TierInfo instance)
				{
					using (var ms = new System.IO.MemoryStream())
					{
						TierInfo.Serialize(ms, instance);
						return ms.ToArray();
					}
				}
				
				/// <summary>
				/// Writes a length prefix and then the body, the same layout the outer Serialize
				/// writes after each key 26 for a tier_list entry.
				/// </summary>
				public static void SerializeLengthDelimited(System.IO.Stream stream, TierInfo instance)
				{
					byte[] instanceData = SerializeToBytes(instance);
					SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)instanceData.Length);
					stream.Write(instanceData, 0, instanceData.Length);
				}
			
				public int tier
				{ get; set; }
				/// <summary>
				/// When null, no field 2 is written, and the readers leave it untouched when the
				/// field is absent.
				/// </summary>
				public string tier_name
				{ get; set; }
				/// <summary>
				/// Each of the four int lists is filled in wire order, with one entry per
				/// occurrence of its key.
				/// </summary>
				public System.Collections.Generic.List<int> achieve_type
				{ get; set; }
				public System.Collections.Generic.List<int> achieve_condition
				{ get; set; }
				public System.Collections.Generic.List<int> max_achieve_count
				{ get; set; }
				public System.Collections.Generic.List<int> achieve_count
				{ get; set; }
				public System.Collections.Generic.List<EventReward> reward_list
				{ get; set; }
				public bool receive_reward
				{ get; set; }
			} // end TierInfo
		} // end SpecialAchieveEventInfo
		
		/// <summary>
		/// 강화 타입<br />
		/// </summary>
		public enum UpgradeType
		{
			
			/// <summary>
			/// The enum starts at 1, so default(UpgradeType), which is 0, matches no named member.
			/// </summary>
			NORMAL_UPGRADE = 1,
			
			GREAT_UPGRADE = 2,
			
			SUPER_UPGRADE = 3
		}
	
	} // end Response
} // end Namespace
