/*
 * Converts a guild record between the object form below and the Protocol Buffers wire format,
 * using the SilentOrbit ProtocolParser helpers for varints, strings, bools and keys. The three
 * readers share one field-dispatch loop and differ only in where they stop. Deserialize runs to
 * the end of the stream, DeserializeLengthDelimited first reads a varint length prefix, and
 * DeserializeLength takes the length from the caller. Serialize writes the fields in ascending
 * field-number order. SerializeToBytes and SerializeLengthDelimited wrap it, so the
 * length-delimited writer produces exactly the layout the length-delimited reader expects. Chat
 * entries are nested ChatMessage records handled by that type's own serializer.
 */
namespace creatures{
    using System;
    using System.Collections.Generic;
    using System.Text;
    
    public partial class Response
    {
        public partial class GuildInfo
        {
            /// <summary>
            /// Field 1 on the wire, key byte 10 (1 &lt;&lt; 3 | 2, length-delimited). Serialize
            /// omits it when null, so a reader then leaves whatever value the passed instance
            /// already held.
            /// </summary>
            public String guild_name {get; set;}
            /// <summary>
            /// Field 2, key 16 (2 &lt;&lt; 3 | 0, varint). Serialize writes it even when zero, so
            /// it appears in every serialized message.
            /// </summary>
            public int guild_id {get; set;}
            /// <summary>
            /// Field 3, key 26 (3 &lt;&lt; 3 | 2). Like guild_name, it is skipped on write when
            /// null.
            /// </summary>
            public String master_name {get; set;}
            /// <summary>
            /// Field 4, key 32 (4 &lt;&lt; 3 | 0, varint).
            /// </summary>
            public int mark {get; set;}
            /// <summary>
            /// Field 5, key 40, encoded as a varint through ReadBool and WriteBool.
            /// </summary>
            public bool auto_joining {get; set;}
            /// <summary>
            /// Field 6, key 48 (6 &lt;&lt; 3).
            /// </summary>
            public int rank_condition {get; set;}
            public int ladder_score_condition {get; set;}
            /// <summary>
            /// Field 8, key 64 (8 &lt;&lt; 3). Field 9 is not handled, so an entry for it in the
            /// stream reaches SkipKey.
            /// </summary>
            public int member_count {get; set;}
            /// <summary>
            /// Field 10, key 82 (10 &lt;&lt; 3 | 2). Fields 12 and 13 are not handled either.
            /// </summary>
            public String notice {get; set;}
            /// <summary>
            /// Field 11, key 88 (11 &lt;&lt; 3 | 0).
            /// </summary>
            public int my_member_level {get; set;}
            /// <summary>
            /// Field 14, key 114 (14 &lt;&lt; 3 | 2). Each element is a separate nested record with
            /// its own key and length prefix, added in stream order.
            /// </summary>
            public List<creatures.Response.ChatMessage> chat_list {get; set;}
            /// <summary>
            /// Field 15, key 122 (15 &lt;&lt; 3 | 2), the last field whose key fits in one byte.
            /// </summary>
            public List<creatures.Response.ChatMessage> modified_chat_list {get; set;}
            /// <summary>
            /// Field 16. From here on, field &lt;&lt; 3 is at least 128 and needs a two-byte varint
            /// key. For that reason the readers handle these fields in the default branch, and
            /// Serialize writes {128, 1} for this one.
            /// </summary>
            public int fixed_raid_list_no {get; set;}
            public int master_league_no {get; set;}
            /// <summary>
            /// Field 18, written with key bytes {144, 1}.
            /// </summary>
            public int attendance_count {get; set;}
            public int last_attendance_count {get; set;}
            /// <summary>
            /// Field 26, a varint bool. Fields 20 to 25 and 27 to 29 are not handled.
            /// </summary>
            public bool attended {get; set;}
            public int master_id {get; set;}
            public int level {get; set;}
            /// <summary>
            /// Field 32. It is read as ulong and cast, so a value above long.MaxValue wraps to a
            /// negative number in an unchecked context.
            /// </summary>
            public long exp {get; set;}
            /// <summary>
            /// Field 33, key bytes {136, 2}.
            /// </summary>
            public long gold {get; set;}
            /// <summary>
            /// Field 34, a repeated field sent unpacked: every element carries its own key. Readers
            /// append elements in the order they arrive.
            /// </summary>
            public List<int> ability_slot {get; set;}
            public List<long> last_ability_time {get; set;}
            public List<int> ability_index {get; set;}
            public List<int> ability_level {get; set;}
            /// <summary>
            /// Field 38, the last scalar written. Field 39 is never written and is skipped when
            /// read.
            /// </summary>
            public long donation_gold {get; set;}
            /// <summary>
            /// Field 41. On the wire it follows master_shop_ids (field 40), because Serialize
            /// orders by field number, not by declaration order here.
            /// </summary>
            public List<bool> master_shop_enabled {get; set;}
            public List<int> master_shop_ids {get; set;}
            public List<int> master_shop_remain_count {get; set;}
            /// <summary>
            /// Reads fields until ReadByte returns -1, so the message must fill the rest of the
            /// stream; a length-bounded reader is needed when more data follows. It fills and
            /// returns the passed instance, which must be non-null because its list properties are
            /// accessed at once. Scalars and strings are overwritten when their field appears, and
            /// a later duplicate wins. Lists are appended to. Fields absent from the stream keep
            /// their prior values.
            /// </summary>
            public static creatures.Response.GuildInfo Deserialize(System.IO.Stream stream, creatures.Response.GuildInfo instance)
            {
                // Lists are created only when null. An instance that already holds items keeps
                // them and gains the decoded ones after them, so pass a fresh instance to get only
                // the stream's contents.
                if (instance.chat_list==null)
                    instance.chat_list = new System.Collections.Generic.List<creatures.Response.ChatMessage>();
                if (instance.modified_chat_list==null)
                    instance.modified_chat_list = new System.Collections.Generic.List<creatures.Response.ChatMessage>();
                if (instance.ability_slot==null)
                    instance.ability_slot = new System.Collections.Generic.List<int>();
                if (instance.last_ability_time==null)
                    instance.last_ability_time = new System.Collections.Generic.List<long>();
                if (instance.ability_index==null)
                    instance.ability_index = new System.Collections.Generic.List<int>();
                if (instance.ability_level==null)
                    instance.ability_level = new System.Collections.Generic.List<int>();
                if (instance.master_shop_ids==null)
                    instance.master_shop_ids = new System.Collections.Generic.List<int>();
                if (instance.master_shop_enabled==null)
                    instance.master_shop_enabled = new System.Collections.Generic.List<bool>();
                if (instance.master_shop_remain_count==null)
                    instance.master_shop_remain_count = new System.Collections.Generic.List<int>();
                // One iteration per field. Each case reads exactly one value and jumps back here
                // with continue.
                while (true)
                {
                    // Every key with a field number below 16 fits in one varint byte, so this
                    // first byte alone selects those fields in the switch below.
                    int keyByte = stream.ReadByte();
                    // End of stream at a key boundary is the normal end of the message here,
                    // whereas the length-bounded readers throw in the same situation.
                    if (keyByte == -1)
                        break;

                    // The outer cases match whole key bytes, which combine the field number and
                    // wire type. For example, 26 is field 3 with wire type 2, not field 26.
                    switch (keyByte)
                    {
                        case 10:
                            // ReadString reads a length-prefixed UTF-8 payload, matching the
                            // WriteBytes call in Serialize.
                            instance.guild_name = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                            continue;
                        case 16:
                            // The varint is read as ulong and then narrowed. A negative int
                            // written by Serialize as a sign-extended ulong comes back intact. For
                            // example, -1 is written as 0xFFFFFFFFFFFFFFFF, and (int) of that is
                            // -1 in an unchecked context.
                            instance.guild_id = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 26:
                            instance.master_name = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                            continue;
                        case 32:
                            instance.mark = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 40:
                            instance.auto_joining = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
                            continue;
                        case 48:
                            instance.rank_condition = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 56:
                            instance.ladder_score_condition = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 64:
                            instance.member_count = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 82:
                            instance.notice = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                            continue;
                        case 88:
                            instance.my_member_level = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 114:
                            // Reads one nested record, which Serialize writes as a varint length
                            // followed by the ChatMessage bytes.
                            instance.chat_list.Add(creatures.Response.ChatMessage.DeserializeLengthDelimited(stream));
                            continue;
                        case 122:
                            instance.modified_chat_list.Add(creatures.Response.ChatMessage.DeserializeLengthDelimited(stream));
                            continue;
                        default:
                            // A byte with the high bit set starts a multi-byte key, so ReadKey
                            // takes the byte already read plus the continuation bytes to rebuild
                            // the field number and wire type. For example, bytes 128, 1 give 0 +
                            // (1 << 7) = 128, which is field 16 with wire type 0. A known low
                            // field with an unexpected wire type also lands here: key 18 (field 2,
                            // length-delimited) misses the outer cases.
                            var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                            // key.Field is the field number, not the key byte. Case 16 here is
                            // field 16, while case 16 in the outer switch is key byte 16, meaning
                            // field 2.
                            switch (key.Field)
                            {
                                // Field number 0 is never valid in Protocol Buffers, so the stream
                                // is treated as corrupt instead of being skipped.
                                case 0: throw new System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
                                case 16:
                                // These fields are decoded only when their wire type is Varint. On
                                // a match the value is read and the outer loop continues directly.
                                if(key.WireType == SilentOrbit.ProtocolBuffers.Wire.Varint)
                                { instance.fixed_raid_list_no = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream); continue;}
                                    break;
                                case 17:
                                if(key.WireType == SilentOrbit.ProtocolBuffers.Wire.Varint)
                                { instance.master_league_no = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream); continue;}
                                    break;
                                case 18:
                                if(key.WireType == SilentOrbit.ProtocolBuffers.Wire.Varint)
                                { instance.attendance_count = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream); continue;}
                                    break;
                                case 19:
                                if(key.WireType == SilentOrbit.ProtocolBuffers.Wire.Varint)
                                { instance.last_attendance_count = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream); continue;}
                                    break;
                                case 26:
                                if(key.WireType == SilentOrbit.ProtocolBuffers.Wire.Varint)
                                { instance.attended = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream); continue;}
                                    break;
                                case 30:
                                if(key.WireType == SilentOrbit.ProtocolBuffers.Wire.Varint)
                                { instance.master_id = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream); continue;}
                                    break;
                                case 31:
                                if(key.WireType == SilentOrbit.ProtocolBuffers.Wire.Varint)
                                { instance.level = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream); continue;}
                                    break;
                                case 32:
                                if(key.WireType == SilentOrbit.ProtocolBuffers.Wire.Varint)
                                { instance.exp = (long) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream); continue;}
                                    break;
                                case 33:
                                if(key.WireType == SilentOrbit.ProtocolBuffers.Wire.Varint)
                                { instance.gold = (long) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream); continue;}
                                    break;
                                case 34:
                                if(key.WireType == SilentOrbit.ProtocolBuffers.Wire.Varint)
                                { instance.ability_slot.Add((int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream)); continue;}
                                    break;
                                case 35:
                                if(key.WireType == SilentOrbit.ProtocolBuffers.Wire.Varint)
                                { instance.last_ability_time.Add((long) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream)); continue;}
                                    break;
                                case 36:
                                if(key.WireType == SilentOrbit.ProtocolBuffers.Wire.Varint)
                                { instance.ability_index.Add((int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream)); continue;}
                                    break;
                                case 37:
                                if(key.WireType == SilentOrbit.ProtocolBuffers.Wire.Varint)
                                { instance.ability_level.Add((int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream)); continue;}
                                    break;
                                case 38:
                                if(key.WireType == SilentOrbit.ProtocolBuffers.Wire.Varint)
                                { instance.donation_gold = (long) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream); continue;}
                                    break;
                                case 40:
                                if(key.WireType == SilentOrbit.ProtocolBuffers.Wire.Varint)
                                { instance.master_shop_ids.Add((int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream)); continue;}
                                    break;
                                case 41:
                                if(key.WireType == SilentOrbit.ProtocolBuffers.Wire.Varint)
                                { instance.master_shop_enabled.Add(SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream)); continue;}
                                    break;
                                case 42:
                                if(key.WireType == SilentOrbit.ProtocolBuffers.Wire.Varint)
                                { instance.master_shop_remain_count.Add((int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream)); continue;}
                                    break;
                                default:
                                    // Unhandled field numbers, such as 9, 12, 13, 39 or anything
                                    // above 42, go to SkipKey, which advances past the value
                                    // according to its wire type. A message with extra fields
                                    // therefore still decodes.
                                    SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                                    break;
                            }
                            continue;
                    }
                }
                
                // Returns the same object that was passed in, so the argument and the result refer
                // to one instance.
                return instance;
            }
            
            /// <summary>
            /// Reads a varint length prefix, then decodes exactly that many bytes and stops. This
            /// leaves the stream just after the message, so further data can follow; it is the
            /// reader for the output of SerializeLengthDelimited. The stream's Position must be
            /// readable, because the limit is tracked through it.
            /// </summary>
            public static creatures.Response.GuildInfo DeserializeLengthDelimited(System.IO.Stream stream, creatures.Response.GuildInfo instance)
            {
                // The same null-only list setup as Deserialize. It must run before the loop,
                // because the list cases call Add directly.
                if (instance.chat_list==null)
                    instance.chat_list = new System.Collections.Generic.List<creatures.Response.ChatMessage>();
                if (instance.modified_chat_list==null)
                    instance.modified_chat_list = new System.Collections.Generic.List<creatures.Response.ChatMessage>();
                if (instance.ability_slot==null)
                    instance.ability_slot = new System.Collections.Generic.List<int>();
                if (instance.last_ability_time==null)
                    instance.last_ability_time = new System.Collections.Generic.List<long>();
                if (instance.ability_index==null)
                    instance.ability_index = new System.Collections.Generic.List<int>();
                if (instance.ability_level==null)
                    instance.ability_level = new System.Collections.Generic.List<int>();
                if (instance.master_shop_ids==null)
                    instance.master_shop_ids = new System.Collections.Generic.List<int>();
                if (instance.master_shop_enabled==null)
                    instance.master_shop_enabled = new System.Collections.Generic.List<bool>();
                if (instance.master_shop_remain_count==null)
                    instance.master_shop_remain_count = new System.Collections.Generic.List<int>();
                // The length is read as a 32-bit varint and widened to long before being added to
                // Position. For example, at position 5 with a prefix of 20, the limit is 25.
                long length = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                long limit = stream.Position + length;
                while (true)
                {
                    // The limit is checked only between fields, so each value is read whole before
                    // an overrun is seen. Landing exactly on the limit ends the message. Going
                    // past it, for example limit 25 with a string ending at 27, throws
                    // InvalidOperationException instead of absorbing bytes from whatever follows.
                    if(stream.Position >= limit)
                    {if(stream.Position == limit)
                        break;
                    else
                        throw new System.InvalidOperationException("Read past max limit");
                    
                    }int keyByte = stream.ReadByte();
                    // Unlike in Deserialize, running out of data before the limit is an error
                    // here, because the prefix promised more bytes.
                    if (keyByte == -1)
                        throw new System.IO.EndOfStreamException();

                    
                    // The dispatch is identical to Deserialize. Any change to field handling has
                    // to be made in all three readers to keep them in step.
                    switch (keyByte)
                    {
                        case 10:
                            instance.guild_name = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                            continue;
                        case 16:
                            instance.guild_id = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 26:
                            instance.master_name = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                            continue;
                        case 32:
                            instance.mark = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 40:
                            instance.auto_joining = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
                            continue;
                        case 48:
                            instance.rank_condition = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 56:
                            instance.ladder_score_condition = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 64:
                            instance.member_count = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 82:
                            instance.notice = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                            continue;
                        case 88:
                            instance.my_member_level = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 114:
                            instance.chat_list.Add(creatures.Response.ChatMessage.DeserializeLengthDelimited(stream));
                            continue;
                        case 122:
                            instance.modified_chat_list.Add(creatures.Response.ChatMessage.DeserializeLengthDelimited(stream));
                            continue;
                        default:
                            // The bytes ReadKey consumes for a two-byte key count toward the limit
                            // like any other bytes.
                            var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                            switch (key.Field)
                            {
                                case 0: throw new System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
                                case 16:
                                if(key.WireType == SilentOrbit.ProtocolBuffers.Wire.Varint)
                                { instance.fixed_raid_list_no = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream); continue;}
                                    break;
                                case 17:
                                if(key.WireType == SilentOrbit.ProtocolBuffers.Wire.Varint)
                                { instance.master_league_no = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream); continue;}
                                    break;
                                case 18:
                                if(key.WireType == SilentOrbit.ProtocolBuffers.Wire.Varint)
                                { instance.attendance_count = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream); continue;}
                                    break;
                                case 19:
                                if(key.WireType == SilentOrbit.ProtocolBuffers.Wire.Varint)
                                { instance.last_attendance_count = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream); continue;}
                                    break;
                                case 26:
                                if(key.WireType == SilentOrbit.ProtocolBuffers.Wire.Varint)
                                { instance.attended = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream); continue;}
                                    break;
                                case 30:
                                if(key.WireType == SilentOrbit.ProtocolBuffers.Wire.Varint)
                                { instance.master_id = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream); continue;}
                                    break;
                                case 31:
                                if(key.WireType == SilentOrbit.ProtocolBuffers.Wire.Varint)
                                { instance.level = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream); continue;}
                                    break;
                                case 32:
                                if(key.WireType == SilentOrbit.ProtocolBuffers.Wire.Varint)
                                { instance.exp = (long) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream); continue;}
                                    break;
                                case 33:
                                if(key.WireType == SilentOrbit.ProtocolBuffers.Wire.Varint)
                                { instance.gold = (long) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream); continue;}
                                    break;
                                case 34:
                                if(key.WireType == SilentOrbit.ProtocolBuffers.Wire.Varint)
                                { instance.ability_slot.Add((int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream)); continue;}
                                    break;
                                case 35:
                                if(key.WireType == SilentOrbit.ProtocolBuffers.Wire.Varint)
                                { instance.last_ability_time.Add((long) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream)); continue;}
                                    break;
                                case 36:
                                if(key.WireType == SilentOrbit.ProtocolBuffers.Wire.Varint)
                                { instance.ability_index.Add((int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream)); continue;}
                                    break;
                                case 37:
                                if(key.WireType == SilentOrbit.ProtocolBuffers.Wire.Varint)
                                { instance.ability_level.Add((int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream)); continue;}
                                    break;
                                case 38:
                                if(key.WireType == SilentOrbit.ProtocolBuffers.Wire.Varint)
                                { instance.donation_gold = (long) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream); continue;}
                                    break;
                                case 40:
                                if(key.WireType == SilentOrbit.ProtocolBuffers.Wire.Varint)
                                { instance.master_shop_ids.Add((int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream)); continue;}
                                    break;
                                case 41:
                                if(key.WireType == SilentOrbit.ProtocolBuffers.Wire.Varint)
                                { instance.master_shop_enabled.Add(SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream)); continue;}
                                    break;
                                case 42:
                                if(key.WireType == SilentOrbit.ProtocolBuffers.Wire.Varint)
                                { instance.master_shop_remain_count.Add((int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream)); continue;}
                                    break;
                                default:
                                    // Skipped values also count toward the limit, since they are
                                    // read from the same stream whose Position is compared at the
                                    // top of the loop.
                                    SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                                    break;
                            }
                            continue;
                    }
                }
                
                return instance;
            }
            
            /// <summary>
            /// Works like DeserializeLengthDelimited, except that the byte count comes from the
            /// caller instead of a prefix. With length 0 the loop exits at once, and the only
            /// change to the instance is creating any lists that were null.
            /// </summary>
            public static creatures.Response.GuildInfo DeserializeLength(System.IO.Stream stream, int length, creatures.Response.GuildInfo instance)
            {
                if (instance.chat_list==null)
                    instance.chat_list = new System.Collections.Generic.List<creatures.Response.ChatMessage>();
                if (instance.modified_chat_list==null)
                    instance.modified_chat_list = new System.Collections.Generic.List<creatures.Response.ChatMessage>();
                if (instance.ability_slot==null)
                    instance.ability_slot = new System.Collections.Generic.List<int>();
                if (instance.last_ability_time==null)
                    instance.last_ability_time = new System.Collections.Generic.List<long>();
                if (instance.ability_index==null)
                    instance.ability_index = new System.Collections.Generic.List<int>();
                if (instance.ability_level==null)
                    instance.ability_level = new System.Collections.Generic.List<int>();
                if (instance.master_shop_ids==null)
                    instance.master_shop_ids = new System.Collections.Generic.List<int>();
                if (instance.master_shop_enabled==null)
                    instance.master_shop_enabled = new System.Collections.Generic.List<bool>();
                if (instance.master_shop_remain_count==null)
                    instance.master_shop_remain_count = new System.Collections.Generic.List<int>();
                // A negative length puts the limit behind the current position, so the first check
                // in the loop throws InvalidOperationException before anything is read.
                long limit = stream.Position + length;
                while (true)
                {
                    if(stream.Position >= limit)
                    {if(stream.Position == limit)
                        break;
                    else
                        throw new System.InvalidOperationException("Read past max limit");
                    
                    }int keyByte = stream.ReadByte();
                    if (keyByte == -1)
                        throw new System.IO.EndOfStreamException();

                    
                    // The dispatch is the same as in the other readers. Keep field numbers and
                    // wire types identical across all three.
                    switch (keyByte)
                    {
                        case 10:
                            instance.guild_name = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                            continue;
                        case 16:
                            instance.guild_id = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 26:
                            instance.master_name = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                            continue;
                        case 32:
                            instance.mark = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 40:
                            instance.auto_joining = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
                            continue;
                        case 48:
                            instance.rank_condition = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 56:
                            instance.ladder_score_condition = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 64:
                            instance.member_count = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 82:
                            instance.notice = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                            continue;
                        case 88:
                            instance.my_member_level = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 114:
                            // A nested chat record reads its own length prefix, so the outer limit
                            // only bounds where the next key may start.
                            instance.chat_list.Add(creatures.Response.ChatMessage.DeserializeLengthDelimited(stream));
                            continue;
                        case 122:
                            instance.modified_chat_list.Add(creatures.Response.ChatMessage.DeserializeLengthDelimited(stream));
                            continue;
                        default:
                            var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                            switch (key.Field)
                            {
                                case 0: throw new System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
                                case 16:
                                if(key.WireType == SilentOrbit.ProtocolBuffers.Wire.Varint)
                                { instance.fixed_raid_list_no = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream); continue;}
                                    break;
                                case 17:
                                if(key.WireType == SilentOrbit.ProtocolBuffers.Wire.Varint)
                                { instance.master_league_no = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream); continue;}
                                    break;
                                case 18:
                                if(key.WireType == SilentOrbit.ProtocolBuffers.Wire.Varint)
                                { instance.attendance_count = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream); continue;}
                                    break;
                                case 19:
                                if(key.WireType == SilentOrbit.ProtocolBuffers.Wire.Varint)
                                { instance.last_attendance_count = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream); continue;}
                                    break;
                                case 26:
                                if(key.WireType == SilentOrbit.ProtocolBuffers.Wire.Varint)
                                { instance.attended = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream); continue;}
                                    break;
                                case 30:
                                if(key.WireType == SilentOrbit.ProtocolBuffers.Wire.Varint)
                                { instance.master_id = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream); continue;}
                                    break;
                                case 31:
                                if(key.WireType == SilentOrbit.ProtocolBuffers.Wire.Varint)
                                { instance.level = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream); continue;}
                                    break;
                                case 32:
                                if(key.WireType == SilentOrbit.ProtocolBuffers.Wire.Varint)
                                { instance.exp = (long) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream); continue;}
                                    break;
                                case 33:
                                if(key.WireType == SilentOrbit.ProtocolBuffers.Wire.Varint)
                                { instance.gold = (long) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream); continue;}
                                    break;
                                case 34:
                                if(key.WireType == SilentOrbit.ProtocolBuffers.Wire.Varint)
                                { instance.ability_slot.Add((int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream)); continue;}
                                    break;
                                case 35:
                                if(key.WireType == SilentOrbit.ProtocolBuffers.Wire.Varint)
                                { instance.last_ability_time.Add((long) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream)); continue;}
                                    break;
                                case 36:
                                if(key.WireType == SilentOrbit.ProtocolBuffers.Wire.Varint)
                                { instance.ability_index.Add((int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream)); continue;}
                                    break;
                                case 37:
                                if(key.WireType == SilentOrbit.ProtocolBuffers.Wire.Varint)
                                { instance.ability_level.Add((int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream)); continue;}
                                    break;
                                case 38:
                                if(key.WireType == SilentOrbit.ProtocolBuffers.Wire.Varint)
                                { instance.donation_gold = (long) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream); continue;}
                                    break;
                                case 40:
                                if(key.WireType == SilentOrbit.ProtocolBuffers.Wire.Varint)
                                { instance.master_shop_ids.Add((int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream)); continue;}
                                    break;
                                case 41:
                                if(key.WireType == SilentOrbit.ProtocolBuffers.Wire.Varint)
                                { instance.master_shop_enabled.Add(SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream)); continue;}
                                    break;
                                case 42:
                                if(key.WireType == SilentOrbit.ProtocolBuffers.Wire.Varint)
                                { instance.master_shop_remain_count.Add((int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream)); continue;}
                                    break;
                                default:
                                    SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                                    break;
                            }
                            continue;
                    }
                }
                
                // Returns the passed instance, now holding every field found within the given
                // length.
                return instance;
            }
            
            /// <summary>
            /// Writes the fields in ascending field-number order with no overall length prefix.
            /// Scalars are written even when zero or false, strings only when non-null, and list
            /// fields once per element, with nothing for a null or empty list. The output has no
            /// end marker, so a reader needs either the end of the stream or a known length to find
            /// where it stops.
            /// </summary>
            public static void Serialize(System.IO.Stream stream, creatures.Response.GuildInfo instance)
            {
                // Scratch buffer for nested chat records. Each record is serialized here first
                // because its length must be written before its bytes. The 128 is only the initial
                // capacity.
                using (var memStream = new System.IO.MemoryStream(128))
                {
                    if(instance.guild_name != null)
                    {
                        // Key 10 is field 1 with wire type 2 (length-delimited).
                        stream.WriteByte(10);
                        // The prefix counts UTF-8 bytes, not characters. For example, a name made
                        // of "a" and "é" takes 1 + 2 = 3 bytes, so its prefix is 3.
                        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.guild_name));
                    }
                    
                    // Written unconditionally, so a zero guild_id still costs two bytes: key 16
                    // and value 0.
                    stream.WriteByte((byte)16);
                    // (ulong) of a negative int sign-extends, so -1 becomes a ten-byte varint. The
                    // readers' (int) cast turns it back into -1.
                    SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.guild_id);
                    
                    if(instance.master_name != null)
                    {
                        stream.WriteByte((byte)26);
                        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.master_name));
                    }
                    
                    stream.WriteByte((byte)32);
                    SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.mark);
                    
                    stream.WriteByte((byte)40);
                    // Key 40 is field 5; the bool goes out as a one-byte varint value.
                    SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.auto_joining);
                    
                    stream.WriteByte((byte)48);
                    SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.rank_condition);
                    
                    stream.WriteByte((byte)56);
                    SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.ladder_score_condition);
                    
                    stream.WriteByte((byte)64);
                    SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.member_count);
                    
                    if(instance.notice != null)
                    {
                        // Key 82 is field 10 with wire type 2, written only for a non-null notice.
                        stream.WriteByte((byte)82);
                        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.notice));
                    }
                    
                    stream.WriteByte((byte)88);
                    SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.my_member_level);
                    
                    // Each chat record gets its own key 114, then a length, then its body. There
                    // is no count, so an empty list writes nothing.
                    if (instance.chat_list != null)
                    {
                        foreach(var i in instance.chat_list)
                        {
                        stream.WriteByte((byte) 114);
                            // SetLength(0) resets the scratch stream for each record, so bytes
                            // from earlier records are not counted in this one's length.
                            memStream.SetLength(0);
                        creatures.Response.ChatMessage.Serialize(memStream, i);
                        // The measured length is the record's byte count, which becomes the varint
                        // prefix the readers use.
                        uint msglen = (uint)memStream.Length;
                            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, msglen);
                            // GetBuffer can return more bytes than were written, because capacity
                            // may exceed length. Bounding the write by msglen sends only the
                            // record's bytes.
                            stream.Write(memStream.GetBuffer(), 0, (int)msglen);
                        }
                    }
                            if (instance.modified_chat_list != null)
                    {
                        foreach(var i in instance.modified_chat_list)
                        {
                        // Key 122 is field 15 with wire type 2. The same scratch-buffer steps as
                        // for chat_list follow.
                        stream.WriteByte((byte) 122);
                            memStream.SetLength(0);
                        creatures.Response.ChatMessage.Serialize(memStream, i);
                        uint msglen = (uint)memStream.Length;
                            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, msglen);
                            stream.Write(memStream.GetBuffer(), 0, (int)msglen);
                        }
                    }
                            // Fields 16 and up have keys of 128 or more, which take two varint
                            // bytes. {128, 1} is 0 + (1 << 7) = 128 = 16 << 3, so field 16 with
                            // wire type 0. The pairs below follow the same rule.
                            stream.Write(new byte[]{128, 1},0,2);
                    SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.fixed_raid_list_no);
                    stream.Write(new byte[]{136, 1},0,2);
                    SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.master_league_no);
                    // {144, 1} is 16 + 128 = 144 = 18 << 3, which is field 18.
                    stream.Write(new byte[]{144, 1},0,2);
                    SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.attendance_count);
                    stream.Write(new byte[]{152, 1},0,2);
                    SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.last_attendance_count);
                    // {208, 1} is 80 + 128 = 208 = 26 << 3, matching the attended case for field
                    // 26 in the readers.
                    stream.Write(new byte[]{208, 1},0,2);
                    SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.attended);
                    stream.Write(new byte[]{240, 1},0,2);
                    SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.master_id);
                    stream.Write(new byte[]{248, 1},0,2);
                    SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.level);
                    // {128, 2} is 0 + 256 = 256 = 32 << 3, which is field 32.
                    stream.Write(new byte[]{128, 2},0,2);
                    SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.exp);
                    // {136, 2} is 8 + 256 = 264 = 33 << 3, which is field 33.
                    stream.Write(new byte[]{136, 2},0,2);
                    SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.gold);
                        // Repeated fields are written unpacked, with each element preceded by its
                        // own two-byte key and wire type Varint, which is the form the readers
                        // decode for these fields.
                        if (instance.ability_slot != null)
                        {
                            foreach(var i in instance.ability_slot)
                            {
                        // {144, 2} is 16 + 256 = 272 = 34 << 3, which is field 34.
                        stream.Write(new byte[]{144, 2},0,2);
                                SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)i);
                            }
                        }
                                if (instance.last_ability_time != null)
                        {
                            foreach(var i in instance.last_ability_time)
                            {
                        // {152, 2} is 24 + 256 = 280 = 35 << 3. The long value is cast to ulong,
                        // so negative values wrap back on read.
                        stream.Write(new byte[]{152, 2},0,2);
                                SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)i);
                            }
                        }
                                if (instance.ability_index != null)
                        {
                            foreach(var i in instance.ability_index)
                            {
                        // {160, 2} is 32 + 256 = 288 = 36 << 3, which is field 36.
                        stream.Write(new byte[]{160, 2},0,2);
                                SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)i);
                            }
                        }
                                if (instance.ability_level != null)
                        {
                            foreach(var i in instance.ability_level)
                            {
                        // {168, 2} is 40 + 256 = 296 = 37 << 3, which is field 37.
                        stream.Write(new byte[]{168, 2},0,2);
                                SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)i);
                            }
                        }
                            // {176, 2} is 48 + 256 = 304 = 38 << 3. Field 39 is not written, so
                            // the next key jumps to field 40.
                            stream.Write(new byte[]{176, 2},0,2);
                    SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.donation_gold);
                        if (instance.master_shop_ids != null)
                        {
                            foreach(var i in instance.master_shop_ids)
                            {
                        // {192, 2} is 64 + 256 = 320 = 40 << 3, which is field 40.
                        stream.Write(new byte[]{192, 2},0,2);
                                SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)i);
                            }
                        }
                                if (instance.master_shop_enabled != null)
                        {
                            foreach(var i in instance.master_shop_enabled)
                            {
                        // {200, 2} is 72 + 256 = 328 = 41 << 3. Elements go through WriteBool
                        // instead of WriteUInt64.
                        stream.Write(new byte[]{200, 2},0,2);
                                SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, i);
                            }
                        }
                                if (instance.master_shop_remain_count != null)
                        {
                            foreach(var i in instance.master_shop_remain_count)
                            {
                        // {208, 2} is 80 + 256 = 336 = 42 << 3, the highest field number written.
                        stream.Write(new byte[]{208, 2},0,2);
                                SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)i);
                            }
                        }
                }
            }
            
            /// <summary>
            /// Serializes into a growable MemoryStream and copies out only the written bytes with
            /// ToArray, so the array length equals the message size.
            /// </summary>
            public static byte[] SerializeToBytes(creatures.Response.GuildInfo instance)
            {
                using (var stream = new System.IO.MemoryStream())
                {
                    creatures.Response.GuildInfo.Serialize(stream, instance);
                    return stream.ToArray();
                }
            }
            
            /// <summary>
            /// Buffers the whole message first, because its size must come before it. It then
            /// writes that size as a varint followed by the bytes, the layout
            /// DeserializeLengthDelimited reads back. For example, a 300-byte message is prefixed
            /// by the two bytes 172, 2: 300 &amp; 127 = 44, plus 128 for the continuation bit, then
            /// 300 &gt;&gt; 7 = 2.
            /// </summary>
            public static void SerializeLengthDelimited(System.IO.Stream stream, creatures.Response.GuildInfo instance)
            {
                var data = creatures.Response.GuildInfo.SerializeToBytes(instance);
                SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
                stream.Write(data, 0, data.Length);
            }
        }
        
    }
    
}
