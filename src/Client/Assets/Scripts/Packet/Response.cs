/*
 * Encodes and decodes several nested response message types in the protocol-buffers wire format
 * using the SilentOrbit ProtocolParser helpers. Each decoder loop reads one key byte, matches it
 * against the single-byte keys (field number shifted left by three, OR'd with the wire type) for
 * known fields, and stores the decoded value. Any other key is parsed fully and its value skipped.
 * Repeated and nested fields are appended to lists, which the decoders create first if they are
 * null. Encoders write fields in field-number order, and every nested message is written as a
 * length-prefixed block. The `...LengthDelimited` encoders and decoders are meant to be used as
 * pairs.
 */
#pragma warning disable 1591

namespace creatures
{
	/// <summary>
	/// レスポンス
	/// </summary>

	public partial class Response
	{
		#region RubyKingRewardInfo
			public partial class RubyKingRewardInfo
			{
				/// <summary>
				/// Writes the message body with no overall length prefix: two varint fields first,
				/// then one length-delimited entry for each element of reward_list. Field 1 uses
				/// key byte 8 (field 1, wire type 0). The other key bytes come from the named
				/// FieldID constants. A null reward_list writes no entries at all, so the reader
				/// cannot tell it from an empty list.
				/// </summary>
				public static void Serialize(global::System.IO.Stream stream, RubyKingRewardInfo instance)
				{
					// One scratch buffer is reused for every nested element. It lets each
					// element's encoded size be known before its length prefix is written.
					using (var ms = new global::System.IO.MemoryStream(0))
					{
						// The literal 8 is the key for field 1 with varint wire type (1 << 3 | 0).
						stream.WriteByte((byte)8);
						global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, ((ulong)instance.rank_limit));
						stream.WriteByte((byte)guild_listFieldID);
						global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, ((ulong)instance.ruby_return_rate));
						// Each element gets its own key and length prefix, so a list of three
						// rewards produces three separate key/length/body groups, not one packed
						// block.
						if(instance.reward_list != null)
						{
							foreach(var recordInstance in instance.reward_list)
							{
								stream.WriteByte((byte)event_dungeon_listFieldID);
								// Clears the previous element's bytes so the length measured next
								// covers only this element.
								ms.SetLength(0);
								EventReward.Serialize(ms, recordInstance);
								// For example, if EventReward.Serialize wrote 6 bytes, msLen is 6,
								// the stream receives the varint 6 followed by those 6 bytes, and
								// the reader stops the nested decode exactly there.
								uint msLen = (uint)ms.Length;
								global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, msLen);
								// GetBuffer exposes the whole backing array, which can be longer
								// than what was written, so only the first msLen bytes are copied.
								// This is allowed because the stream was created expandable by the
								// MemoryStream(int) constructor.
								stream.Write(ms.GetBuffer(), 0, (int)msLen);
							}
						}
					}
				}

				/// <summary>
				/// Encodes into a fresh memory stream. ToArray returns only the bytes written,
				/// never spare capacity.
				/// </summary>
				public static byte[] SerializeToBytes(RubyKingRewardInfo instance)
				{
					using (var ms = new global::System.IO.MemoryStream())
					{
						Serialize(ms, instance);
						return ms.ToArray();
					}
				}

				/// <summary>
				/// Writes the body length as a varint and then the body. This is the framing that
				/// DeserializeLengthDelimited expects, so several messages can sit one after
				/// another on one stream.
				/// </summary>
				public static void SerializeLengthDelimited(global::System.IO.Stream stream, RubyKingRewardInfo instance)
				{
					byte[] buffer = SerializeToBytes(instance);
					// The whole body is encoded into a separate array first, because the prefix
					// must hold its exact size before any body byte is written.
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
					stream.Write(buffer, 0, buffer.Length);
				}
			
				
			}
		#endregion
		#region GemPaybackInfo
			[global::System.Serializable]
			public class GemPaybackInfo
			{
				/// <summary>
				/// The parameterless constructor leaves used_amount and max_amount null. The
				/// Deserialize overloads create the lists on demand.
				/// </summary>
				public GemPaybackInfo() {}
				/// <summary>
				/// Treats everything from the current position to the end of the stream as one
				/// message. Do not use it when more data follows on the same stream; use
				/// DeserializeLengthDelimited for that.
				/// </summary>
				public static Response.GemPaybackInfo Deserialize(global::System.IO.Stream stream)
				{
					var instance = new Response.GemPaybackInfo();
					Deserialize(stream, instance);
					return instance;
				}
				
				/// <summary>
				/// Reads a varint length prefix first and decodes only that many bytes, leaving the
				/// stream positioned just after this message.
				/// </summary>
				public static Response.GemPaybackInfo DeserializeLengthDelimited(global::System.IO.Stream stream)
				{
					var instance = new Response.GemPaybackInfo();
					DeserializeLengthDelimited(stream, instance);
					return instance;
				}
				
				/// <summary>
				/// The caller supplies the byte count instead of reading it from the stream. This
				/// suits a field whose length has already been consumed.
				/// </summary>
				public static Response.GemPaybackInfo DeserializeLength(global::System.IO.Stream stream, int length)
				{
					var instance = new Response.GemPaybackInfo();
					DeserializeLength(stream, length, instance);
					return instance;
				}
				
				/// <summary>
				/// The whole array is decoded as one message. An empty array gives an instance with
				/// default fields and two empty lists.
				/// </summary>
				public static Response.GemPaybackInfo Deserialize(byte[] buffer)
				{
					var instance = new Response.GemPaybackInfo();
					using (var ms = new global::System.IO.MemoryStream(buffer))
						Deserialize(ms, instance);
					return instance;
				}

				/// <summary>
				/// Decodes into an existing instance. Scalar fields found in the buffer overwrite
				/// the current values, and list fields are appended to what the lists already hold.
				/// </summary>
				public static Response.GemPaybackInfo Deserialize(byte[] buffer, Response.GemPaybackInfo instance)
				{
					using (var ms = new global::System.IO.MemoryStream(buffer))
					{
						Deserialize(ms, instance);
					}
					return instance;
				}

				/// <summary>
				/// Core decoder for an unbounded stream. It loops until ReadByte reports end of
				/// stream, so a message truncated at a key boundary ends quietly rather than
				/// failing. Fields may arrive in any order. A scalar that appears twice keeps its
				/// last value, as protocol buffers requires.
				/// </summary>
				public static Response.GemPaybackInfo Deserialize(global::System.IO.Stream stream, Response.GemPaybackInfo instance)
				{
				
					// The lists are created before the loop because the repeated cases call Add on
					// them directly.
					if(instance.used_amount == null)
					{
						instance.used_amount = new System.Collections.Generic.List<int>();
					}
				
					if(instance.max_amount == null)
					{
						instance.max_amount = new System.Collections.Generic.List<int>();
					}
				
					// Each pass consumes one complete field: a key plus its value.
					while (true)
					{
						// A return of -1 here is the normal end of the message for this unbounded
						// variant.
						int keyByte = stream.ReadByte();
						if (keyByte == -1)
							break;
							
						
						// Matches the common one-byte keys directly. Field numbers 1 to 15 with
						// their wire type fit in one key byte: 8, 16, … 72 are fields 1 to 9 with
						// varint wire type.
						switch (keyByte)
						{
	            			
							// Values are sent as unsigned 64-bit varints and narrowed with a cast.
							// A negative int written as its sign-extended ulong comes back intact:
							// -1 is sent as 0xFFFFFFFFFFFFFFFF and (int) truncation gives -1
							// again.
							case 8:
								instance.event_id = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 16:
								instance.elapsed_day = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 24:
								instance.payback_rate = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 32:
								// Key 32 is field 4 as a single varint. Each occurrence adds one
								// element, so the list order follows the order on the wire. A
								// packed encoding of the field (key 34) does not match any case
								// and goes to the skip path below.
								instance.used_amount.Add((int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
								continue;
							case 40:
								instance.max_amount.Add((int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
								continue;
							case 48:
								// The cast to long keeps the full 64-bit pattern, so any value
								// written with (ulong)start_time reads back unchanged.
								instance.start_time = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 56:
								instance.end_time = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 64:
								// ReadBool decodes a varint value as a boolean.
								instance.is_last_day = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
								continue;
							case 72:
								instance.received_reward = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
								continue;
						}
					
				
						// Reached for any key not matched above, including multi-byte keys for
						// field numbers of 16 and over. ReadKey uses the byte already read and
						// takes any further key bytes from the stream.
						var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						// Field number 0 is never valid in the protocol-buffers format, so finding
						// it means the stream is out of step and decoding stops with an exception.
						if (field == 0)
							throw new global::System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
						
						// The value of an unknown field is skipped according to its wire type.
						// This lets newer senders add fields without breaking this reader.
						global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
					}
				
					// Returns the same instance it was given, so the creating overloads can return
					// its result directly.
					return instance;
				}
				
				/// <summary>
				/// Same field handling as the unbounded decoder, but bounded by a length prefix
				/// read from the stream.
				/// </summary>
				public static Response.GemPaybackInfo DeserializeLengthDelimited(global::System.IO.Stream stream, Response.GemPaybackInfo instance)
				{
					if(instance.used_amount == null)
					{
						instance.used_amount = new System.Collections.Generic.List<int>();
					}
				
					if(instance.max_amount == null)
					{
						instance.max_amount = new System.Collections.Generic.List<int>();
					}
				
					// The prefix is read as a 32-bit varint and widened to long before the current
					// position is added.
					long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
					// Turns the relative length into an absolute end position. For example, a
					// prefix of 12 read so that the stream now sits at position 40 gives limit 52.
					// This requires a stream that reports Position.
					limit += stream.Position;
					while (true)
					{
						// Landing exactly on the limit ends the message. Going past it means a
						// field's value ran over the declared length, and that is rejected.
						if (stream.Position >= limit)
						{
							if (stream.Position == limit)
								break;
							else
								throw new global::System.InvalidOperationException("Read past max limit");
						}
						
						// Unlike the unbounded variant, end of stream before the limit is an
						// error, because the prefix promised more bytes.
						int keyByte = stream.ReadByte();
						if (keyByte == -1)
							throw new global::System.IO.EndOfStreamException();
							
						
						switch (keyByte)
						{
	            			
							case 8:
								instance.event_id = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 16:
								instance.elapsed_day = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 24:
								instance.payback_rate = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 32:
								instance.used_amount.Add((int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
								continue;
							case 40:
								instance.max_amount.Add((int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
								continue;
							case 48:
								instance.start_time = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 56:
								instance.end_time = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 64:
								instance.is_last_day = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
								continue;
							case 72:
								instance.received_reward = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
								continue;
						}
					
				
						var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if (field == 0)
							throw new global::System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
						
						global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
					}
				
					return instance;
				}
				
				/// <summary>
				/// The same bounded loop as DeserializeLengthDelimited, with the end taken from the
				/// length argument. A length of 0 returns at once with only the lists created.
				/// </summary>
				public static Response.GemPaybackInfo DeserializeLength(global::System.IO.Stream stream, int length, Response.GemPaybackInfo instance)
				{
					if(instance.used_amount == null)
					{
						instance.used_amount = new System.Collections.Generic.List<int>();
					}
				
					if(instance.max_amount == null)
					{
						instance.max_amount = new System.Collections.Generic.List<int>();
					}
				
					// For example, at position 20 with length 7, decoding stops at position 27. A
					// negative length makes the limit fall behind the position and throws on the
					// first check.
					long limit = stream.Position + length;
					while (true)
					{
						if (stream.Position >= limit)
						{
							if (stream.Position == limit)
								break;
							else
								throw new global::System.InvalidOperationException("Read past max limit");
						}
						
						int keyByte = stream.ReadByte();
						if (keyByte == -1)
							throw new global::System.IO.EndOfStreamException();
							
						
						switch (keyByte)
						{
	            			
							case 8:
								instance.event_id = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 16:
								instance.elapsed_day = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 24:
								instance.payback_rate = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 32:
								instance.used_amount.Add((int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
								continue;
							case 40:
								instance.max_amount.Add((int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
								continue;
							case 48:
								instance.start_time = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 56:
								instance.end_time = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 64:
								instance.is_last_day = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
								continue;
							case 72:
								instance.received_reward = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
								continue;
						}
					
				
						var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if (field == 0)
							throw new global::System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
						
						global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
					}
				
					return instance;
				}

				/// <summary>
				/// Writes all nine fields in field-number order, including zero and false values,
				/// so every scalar is always present on the wire. The field 1 and field 6 keys are
				/// literals. The other key bytes come from the named FieldID constants.
				/// </summary>
				public static void Serialize(global::System.IO.Stream stream, GemPaybackInfo instance)
				{
					// This scratch stream is created, but this method writes nothing into it.
					using (var ms = new global::System.IO.MemoryStream(0))
					{
						stream.WriteByte((byte)8);
						global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, ((ulong)instance.event_id));
						stream.WriteByte((byte)guild_listFieldID);
						global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, ((ulong)instance.elapsed_day));
						stream.WriteByte((byte)dungeon_infoFieldID);
						global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, ((ulong)instance.payback_rate));
						// Each list element is written as its own key plus varint. A null or empty
						// list writes nothing, and on reading it becomes an empty list.
						if(instance.used_amount != null)
						{
							foreach(var recordInstance in instance.used_amount)
							{
								stream.WriteByte((byte)changed_deck_infoFieldID);
								global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, ((ulong)recordInstance));
							}
						}
						if(instance.max_amount != null)
						{
							foreach(var recordInstance in instance.max_amount)
							{
								stream.WriteByte((byte)collection_book_pointFieldID);
								global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, ((ulong)recordInstance));
							}
						}
						// 48 is the key for field 6 with varint wire type (6 << 3 | 0).
						stream.WriteByte((byte)48);
						global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, ((ulong)instance.start_time));
						stream.WriteByte((byte)server_raid_pointFieldID);
						global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, ((ulong)instance.end_time));
						stream.WriteByte((byte)duel_recordsFieldID);
						// Booleans are written as varints, which ReadBool decodes on the other
						// side.
						global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.is_last_day);
						stream.WriteByte((byte)shop_itemsFieldID);
						global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.received_reward);
					}
				}

				/// <summary>
				/// Encodes into a fresh memory stream and returns only the bytes written.
				/// </summary>
				public static byte[] SerializeToBytes(GemPaybackInfo instance)
				{
					using (var ms = new global::System.IO.MemoryStream())
					{
						Serialize(ms, instance);
						return ms.ToArray();
					}
				}

				/// <summary>
				/// Writes a length prefix followed by the body, the framing read by
				/// DeserializeLengthDelimited.
				/// </summary>
				public static void SerializeLengthDelimited(global::System.IO.Stream stream, GemPaybackInfo instance)
				{
					byte[] buffer = SerializeToBytes(instance);
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
					stream.Write(buffer, 0, buffer.Length);
				}
			
				/// <summary>
				/// Each FieldID constant holds the protocol-buffers field number. Its key byte is
				/// that number shifted left three bits plus the wire type, so field 1 as a varint
				/// is 8.
				/// </summary>
				public const int event_idFieldID = 1;
				/// <summary>
				/// Instanceid
				/// </summary>
				public int event_id { get; set; }
				
				public const int elapsed_dayFieldID = 2;
				/// <summary>
				/// スタートから何日目
				/// </summary>
				public int elapsed_day { get; set; }
				
				public const int payback_rateFieldID = 3;
				/// <summary>
				/// ダイヤの交換率()
				/// </summary>
				public int payback_rate { get; set; }
				
				/// <summary>
				/// Repeated field: one element for each field-4 entry, in wire order.
				/// </summary>
				public const int used_amountFieldID = 4;
				/// <summary>
				/// 使用したダイヤの数
				/// </summary>
				public System.Collections.Generic.List<int> used_amount { get; set; }
				
				public const int max_amountFieldID = 5;
				/// <summary>
				/// 交換したい使用済みダイヤの数
				/// </summary>
				public System.Collections.Generic.List<int> max_amount { get; set; }
				
				/// <summary>
				/// Stored as a signed 64-bit value but carried on the wire as an unsigned varint
				/// with the same bit pattern.
				/// </summary>
				public const int start_timeFieldID = 6;
				/// <summary>
				/// 開始した時間の UnixTime (UTC)
				/// </summary>
				public long start_time { get; set; }
				
				public const int end_timeFieldID = 7;
				/// <summary>
				/// 終了している場合、終了した時間の UnixTime(UTC)
				/// </summary>
				public long end_time { get; set; }
				
				public const int is_last_dayFieldID = 8;
				/// <summary>
				/// 交換期間が終了(ダイヤ交換不可)
				/// </summary>
				public bool is_last_day { get; set; }
				
				public const int received_rewardFieldID = 9;
				/// <summary>
				/// 既に使用済み(ダイヤを交換済み)
				/// </summary>
				public bool received_reward { get; set; }
				
			}
		#endregion
		#region GachaPaybackEventInfo
			[global::System.Serializable]
			public class GachaPaybackEventInfo
			{
				public GachaPaybackEventInfo() {}
				/// <summary>
				/// Decodes until the end of the stream. See the GemPaybackInfo overloads for how
				/// the creating and instance-filling variants relate.
				/// </summary>
				public static Response.GachaPaybackEventInfo Deserialize(global::System.IO.Stream stream)
				{
					var instance = new Response.GachaPaybackEventInfo();
					Deserialize(stream, instance);
					return instance;
				}
				
				public static Response.GachaPaybackEventInfo DeserializeLengthDelimited(global::System.IO.Stream stream)
				{
					var instance = new Response.GachaPaybackEventInfo();
					DeserializeLengthDelimited(stream, instance);
					return instance;
				}
				
				public static Response.GachaPaybackEventInfo DeserializeLength(global::System.IO.Stream stream, int length)
				{
					var instance = new Response.GachaPaybackEventInfo();
					DeserializeLength(stream, length, instance);
					return instance;
				}
				
				public static Response.GachaPaybackEventInfo Deserialize(byte[] buffer)
				{
					var instance = new Response.GachaPaybackEventInfo();
					using (var ms = new global::System.IO.MemoryStream(buffer))
						Deserialize(ms, instance);
					return instance;
				}

				public static Response.GachaPaybackEventInfo Deserialize(byte[] buffer, Response.GachaPaybackEventInfo instance)
				{
					using (var ms = new global::System.IO.MemoryStream(buffer))
					{
						Deserialize(ms, instance);
					}
					return instance;
				}

				/// <summary>
				/// Unbounded decoder with two varint time fields and one repeated nested message.
				/// </summary>
				public static Response.GachaPaybackEventInfo Deserialize(global::System.IO.Stream stream, Response.GachaPaybackEventInfo instance)
				{
				
					// Created before the loop so the nested-message case can add to it directly.
					if(instance.event_list == null)
					{
						instance.event_list = new System.Collections.Generic.List<Response.GachaPaybackEventInfo.Event>();
					}
				
					while (true)
					{
						int keyByte = stream.ReadByte();
						if (keyByte == -1)
							break;
							
						
						switch (keyByte)
						{
	            			
							case 8:
								instance.start_time = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 16:
								instance.end_time = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							// Key 26 is field 3 with length-delimited wire type (3 << 3 | 2). The
							// nested decoder reads that element's own length prefix and stops at
							// its end, so the outer loop continues with the next key.
							case 26:
								instance.event_list.Add(Response.GachaPaybackEventInfo.Event.DeserializeLengthDelimited(stream));
								continue;
						}
					
				
						var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if (field == 0)
							throw new global::System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
						
						global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
					}
				
					return instance;
				}
				
				/// <summary>
				/// Bounded by a length prefix read from the stream. Nested Event entries are
				/// bounded by their own prefixes inside this limit.
				/// </summary>
				public static Response.GachaPaybackEventInfo DeserializeLengthDelimited(global::System.IO.Stream stream, Response.GachaPaybackEventInfo instance)
				{
					if(instance.event_list == null)
					{
						instance.event_list = new System.Collections.Generic.List<Response.GachaPaybackEventInfo.Event>();
					}
				
					// The prefix is widened to long and made absolute in the next step, in the
					// same way as for GemPaybackInfo.
					long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
					limit += stream.Position;
					while (true)
					{
						if (stream.Position >= limit)
						{
							if (stream.Position == limit)
								break;
							else
								throw new global::System.InvalidOperationException("Read past max limit");
						}
						
						int keyByte = stream.ReadByte();
						if (keyByte == -1)
							throw new global::System.IO.EndOfStreamException();
							
						
						switch (keyByte)
						{
	            			
							case 8:
								instance.start_time = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 16:
								instance.end_time = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 26:
								instance.event_list.Add(Response.GachaPaybackEventInfo.Event.DeserializeLengthDelimited(stream));
								continue;
						}
					
				
						var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if (field == 0)
							throw new global::System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
						
						global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
					}
				
					return instance;
				}
				
				/// <summary>
				/// Bounded by a length supplied by the caller instead of a prefix read from the
				/// stream.
				/// </summary>
				public static Response.GachaPaybackEventInfo DeserializeLength(global::System.IO.Stream stream, int length, Response.GachaPaybackEventInfo instance)
				{
					if(instance.event_list == null)
					{
						instance.event_list = new System.Collections.Generic.List<Response.GachaPaybackEventInfo.Event>();
					}
				
					long limit = stream.Position + length;
					while (true)
					{
						if (stream.Position >= limit)
						{
							if (stream.Position == limit)
								break;
							else
								throw new global::System.InvalidOperationException("Read past max limit");
						}
						
						int keyByte = stream.ReadByte();
						if (keyByte == -1)
							throw new global::System.IO.EndOfStreamException();
							
						
						switch (keyByte)
						{
	            			
							case 8:
								instance.start_time = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 16:
								instance.end_time = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 26:
								instance.event_list.Add(Response.GachaPaybackEventInfo.Event.DeserializeLengthDelimited(stream));
								continue;
						}
					
				
						var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if (field == 0)
							throw new global::System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
						
						global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
					}
				
					return instance;
				}

				/// <summary>
				/// Writes the two time fields, then one length-prefixed Event entry for each list
				/// element. The first key is the literal 8 for field 1. The others come from the
				/// named constants.
				/// </summary>
				public static void Serialize(global::System.IO.Stream stream, GachaPaybackEventInfo instance)
				{
					using (var ms = new global::System.IO.MemoryStream(0))
					{
						stream.WriteByte((byte)8);
						global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, ((ulong)instance.start_time));
						stream.WriteByte((byte)guild_listFieldID);
						global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, ((ulong)instance.end_time));
						// A null event_list writes no entries, and a reader then returns an empty
						// list.
						if(instance.event_list != null)
						{
							foreach(var recordInstance in instance.event_list)
							{
								stream.WriteByte((byte)event_dungeon_listFieldID);
								// The scratch stream is reset for each Event, so the length
								// written next covers only this element.
								ms.SetLength(0);
								Event.Serialize(ms, recordInstance);
								uint msLen = (uint)ms.Length;
								global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, msLen);
								stream.Write(ms.GetBuffer(), 0, (int)msLen);
							}
						}
					}
				}

				public static byte[] SerializeToBytes(GachaPaybackEventInfo instance)
				{
					using (var ms = new global::System.IO.MemoryStream())
					{
						Serialize(ms, instance);
						return ms.ToArray();
					}
				}

				public static void SerializeLengthDelimited(global::System.IO.Stream stream, GachaPaybackEventInfo instance)
				{
					byte[] buffer = SerializeToBytes(instance);
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
					stream.Write(buffer, 0, buffer.Length);
				}
			
				/// <summary>
				/// Field numbers for this message: 1 and 2 are varints and 3 is a repeated nested
				/// message.
				/// </summary>
				public const int start_timeFieldID = 1;
				/// <summary>
				/// 開始した時間の UnixTime (UTC)
				/// </summary>
				public long start_time { get; set; }
				
				public const int end_timeFieldID = 2;
				/// <summary>
				/// 終了している場合、終了した時間の UnixTime(UTC)
				/// </summary>
				public long end_time { get; set; }
				
				/// <summary>
				/// Each element is sent as a separate length-delimited field-3 entry.
				/// </summary>
				public const int event_listFieldID = 3;
				/// <summary>
				/// リストで返却
				/// </summary>
				public System.Collections.Generic.List<Event> event_list { get; set; }
	  
				/// <summary>
				/// Nested message with four varint fields. It is carried inside
				/// GachaPaybackEventInfo as length-delimited field-3 entries.
				/// </summary>
				[global::System.Serializable]
				public class Event
				{
					/// <summary>
					/// Event has no list fields, so unlike the outer types its decoders need no
					/// setup before the loop.
					/// </summary>
					public Event() {}
					public static Response.GachaPaybackEventInfo.Event Deserialize(global::System.IO.Stream stream)
					{
						var instance = new Response.GachaPaybackEventInfo.Event();
						Deserialize(stream, instance);
						return instance;
					}
					
					public static Response.GachaPaybackEventInfo.Event DeserializeLengthDelimited(global::System.IO.Stream stream)
					{
						var instance = new Response.GachaPaybackEventInfo.Event();
						DeserializeLengthDelimited(stream, instance);
						return instance;
					}
					
					public static Response.GachaPaybackEventInfo.Event DeserializeLength(global::System.IO.Stream stream, int length)
					{
						var instance = new Response.GachaPaybackEventInfo.Event();
						DeserializeLength(stream, length, instance);
						return instance;
					}
					
					public static Response.GachaPaybackEventInfo.Event Deserialize(byte[] buffer)
					{
						var instance = new Response.GachaPaybackEventInfo.Event();
						using (var ms = new global::System.IO.MemoryStream(buffer))
							Deserialize(ms, instance);
						return instance;
					}

					public static Response.GachaPaybackEventInfo.Event Deserialize(byte[] buffer, Response.GachaPaybackEventInfo.Event instance)
					{
						using (var ms = new global::System.IO.MemoryStream(buffer))
						{
							Deserialize(ms, instance);
						}
						return instance;
					}

					/// <summary>
					/// Unbounded decoder. The four known keys 8 to 32 are fields 1 to 4 as varints.
					/// Any other key is skipped, and key field 0 throws.
					/// </summary>
					public static Response.GachaPaybackEventInfo.Event Deserialize(global::System.IO.Stream stream, Response.GachaPaybackEventInfo.Event instance)
					{
					
						while (true)
						{
							int keyByte = stream.ReadByte();
							if (keyByte == -1)
								break;
								
							
							switch (keyByte)
							{
		            			
								case 8:
									// The cast does not check the value against the enum, so a
									// number other than 1 or 2 is stored as an unnamed EventType
									// value and not rejected.
									instance.event_type = (Response.GachaPaybackEventInfo.Event.EventType)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
									continue;
								case 16:
									instance.payback_rate = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
									continue;
								case 24:
									instance.purchase_count = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
									continue;
								case 32:
									instance.max_purchase_count = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
									continue;
							}
						
					
							var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
							uint field = key.Field;
							if (field == 0)
								throw new global::System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
							
							global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						}
					
						return instance;
					}
					
					/// <summary>
					/// Reads this entry's length prefix and stops exactly at its end. This is the
					/// variant the outer decoders call for each field-3 entry.
					/// </summary>
					public static Response.GachaPaybackEventInfo.Event DeserializeLengthDelimited(global::System.IO.Stream stream, Response.GachaPaybackEventInfo.Event instance)
					{
						long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						limit += stream.Position;
						while (true)
						{
							if (stream.Position >= limit)
							{
								if (stream.Position == limit)
									break;
								else
									throw new global::System.InvalidOperationException("Read past max limit");
							}
							
							int keyByte = stream.ReadByte();
							if (keyByte == -1)
								throw new global::System.IO.EndOfStreamException();
								
							
							switch (keyByte)
							{
		            			
								case 8:
									instance.event_type = (Response.GachaPaybackEventInfo.Event.EventType)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
									continue;
								case 16:
									instance.payback_rate = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
									continue;
								case 24:
									instance.purchase_count = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
									continue;
								case 32:
									instance.max_purchase_count = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
									continue;
							}
						
					
							var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
							uint field = key.Field;
							if (field == 0)
								throw new global::System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
							
							global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						}
					
						return instance;
					}
					
					/// <summary>
					/// Bounded by a caller-given length. Running past it throws, and ending early
					/// at end of stream throws EndOfStreamException.
					/// </summary>
					public static Response.GachaPaybackEventInfo.Event DeserializeLength(global::System.IO.Stream stream, int length, Response.GachaPaybackEventInfo.Event instance)
					{
						long limit = stream.Position + length;
						while (true)
						{
							if (stream.Position >= limit)
							{
								if (stream.Position == limit)
									break;
								else
									throw new global::System.InvalidOperationException("Read past max limit");
							}
							
							int keyByte = stream.ReadByte();
							if (keyByte == -1)
								throw new global::System.IO.EndOfStreamException();
								
							
							switch (keyByte)
							{
		            			
								case 8:
									instance.event_type = (Response.GachaPaybackEventInfo.Event.EventType)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
									continue;
								case 16:
									instance.payback_rate = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
									continue;
								case 24:
									instance.purchase_count = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
									continue;
								case 32:
									instance.max_purchase_count = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
									continue;
							}
						
					
							var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
							uint field = key.Field;
							if (field == 0)
								throw new global::System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
							
							global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						}
					
						return instance;
					}

					/// <summary>
					/// Writes all four fields in order as varints. Key 8 is a literal, and the
					/// other key bytes come from the named constants.
					/// </summary>
					public static void Serialize(global::System.IO.Stream stream, Event instance)
					{
						using (var ms = new global::System.IO.MemoryStream(0))
						{
							// The enum is converted to its integer value and sent as a varint.
							stream.WriteByte((byte)8);
							global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, ((ulong)instance.event_type));
							stream.WriteByte((byte)guild_listFieldID);
							global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, ((ulong)instance.payback_rate));
							stream.WriteByte((byte)dungeon_infoFieldID);
							global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, ((ulong)instance.purchase_count));
							stream.WriteByte((byte)changed_deck_infoFieldID);
							global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, ((ulong)instance.max_purchase_count));
						}
					}

					public static byte[] SerializeToBytes(Event instance)
					{
						using (var ms = new global::System.IO.MemoryStream())
						{
							Serialize(ms, instance);
							return ms.ToArray();
						}
					}

					public static void SerializeLengthDelimited(global::System.IO.Stream stream, Event instance)
					{
						byte[] buffer = SerializeToBytes(instance);
						global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
						stream.Write(buffer, 0, buffer.Length);
					}
				
					/// <summary>
					/// Field numbers for Event. All four use varint wire type, so their one-byte
					/// keys are 8, 16, 24 and 32.
					/// </summary>
					public const int event_typeFieldID = 1;
					/// <summary>
					/// イベントが指定している限定ガチャのタイプ (EventTypeに対応)
					/// </summary>
					public Response.GachaPaybackEventInfo.Event.EventType event_type { get; set; }
					
					public const int payback_rateFieldID = 2;
					/// <summary>
					/// ダイヤの交換率
					/// </summary>
					public int payback_rate { get; set; }
					
					public const int purchase_countFieldID = 3;
					/// <summary>
					/// 現在までの交換数
					/// </summary>
					public int purchase_count { get; set; }
					
					public const int max_purchase_countFieldID = 4;
					/// <summary>
					/// 最大交換数
					/// </summary>
					public int max_purchase_count { get; set; }
					
					/// <summary>
					/// Explicit values are used because the number, not the name, is what goes on
					/// the wire.
					/// </summary>
					public enum EventType
					{
						CREATURE = 1,
						
						ITEM = 2,
					}
					
				}
			}
		#endregion
		#region SpecialAchieveEventInfo
			[global::System.Serializable]
			public partial class SpecialAchieveEventInfo
			{
				/// <summary>
				/// The constructor leaves all fields at their defaults.
				/// </summary>
				public SpecialAchieveEventInfo() {}
				public static Response.SpecialAchieveEventInfo Deserialize(global::System.IO.Stream stream)
				{
					var instance = new Response.SpecialAchieveEventInfo();
					Deserialize(stream, instance);
					return instance;
				}
				
				public static Response.SpecialAchieveEventInfo DeserializeLengthDelimited(global::System.IO.Stream stream)
				{
					var instance = new Response.SpecialAchieveEventInfo();
					DeserializeLengthDelimited(stream, instance);
					return instance;
				}
				
			
				/// <summary>
				/// These constants hold the protocol-buffers field numbers 1 to 5 for this
				/// message's fields.
				/// </summary>
				public const int start_timeFieldID = 1;
				
				public const int end_timeFieldID = 2;
				
				public const int tier_listFieldID = 3;
				
				public const int complete_rewardFieldID = 4;
				
				public const int receive_complete_rewardFieldID = 5;
				
			}
		#endregion
	}
}

#pragma warning restore 1591
