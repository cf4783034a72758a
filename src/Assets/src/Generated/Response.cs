/*
 * Converts three game response records between objects and the Protocol Buffers wire format, using
 * the SilentOrbit ProtocolParser helpers for varints, strings and keys. Each record type has
 * static deserializers that read one key at a time. They match the single-byte keys of fields 1
 * through 15 in a fast switch and pass any other key to ProtocolParser.ReadKey, which finishes
 * multi-byte keys for fields 16 and up so they can be decoded or skipped. The public entry points
 * differ only in where reading stops: at end of stream, after a varint length prefix, or after a
 * byte count the caller gives. The bounded forms compare against Stream.Position, so the stream
 * must support seeking. The serializers write fields in ascending field order with precomputed key
 * bytes, and the length-delimited writers serialize to an array first so the length prefix can be
 * written before the body.
 */
namespace creatures
{
    public partial class Response
        {
            public partial class UserInfo
            {
                /// <summary>
                /// Reads fields into instance until exactly length bytes past the current position
                /// have been consumed. Scalar fields are overwritten and creature entries are
                /// appended, so passing an already-filled instance merges new data into it. A key
                /// byte is (field &lt;&lt; 3) | wire type, so 8 is field 1 varint and 18 is field 2
                /// length-delimited.
                /// </summary>
                public static Response.UserInfo DeserializeLength(global::System.IO.Stream stream, int length, Response.UserInfo instance)
                {
                    // The list must exist before reading so each field 11 entry can be appended;
                    // an existing list is kept, and its items stay in front of the new ones.
                    if (instance.creature_list == null)
                    {
                        instance.creature_list = new global::System.Collections.Generic.List<Creature>();
                    }
                    // The end position is absolute: a call made at Position 20 with length 35
                    // stops when Position reaches 55.
                    long limit = stream.Position + length;
                    while (true)
                    {
                        // Landing exactly on the limit ends the message. Overshooting means the
                        // last value ran past the declared length, such as a string whose bytes
                        // cross the boundary, and this raises an exception instead of consuming
                        // bytes that lie beyond the message.
                        if (stream.Position >= limit)
                        {
                            if (stream.Position == limit)
                            {
                                break;
                            }
                            throw new global::System.InvalidOperationException("Read past max limit");
                        }
                        // A -1 here means the stream ended before the declared length was reached,
                        // so the message is truncated.
                        int keyByte = stream.ReadByte();
                        if (keyByte == -1)
                        {
                            throw new global::System.IO.EndOfStreamException();
                        }
                        // Keys for fields 1 to 15 fit in one byte, so they are matched on the raw
                        // byte without building a Key; each case reads its value and continues the
                        // loop.
                        switch (keyByte)
                        {
                            case 8:
                                // The varint is read as 64 bits and cast to int, which in the
                                // default unchecked context keeps only the low 32 bits. A negative
                                // int that Serialize wrote as a sign-extended ten-byte varint,
                                // such as -1 as 0xFFFFFFFFFFFFFFFF, therefore comes back as -1.
                                instance.user_id = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                continue;
                            case 18:
                                instance.nickname = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                                continue;
                            case 24:
                                instance.rank = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                continue;
                            case 32:
                                instance.league = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                continue;
                            case 40:
                                instance.ladder_score = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                continue;
                            case 48:
                                instance.win = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                continue;
                            case 56:
                                instance.lose = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                continue;
                            case 66:
                                instance.guild_name = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                                continue;
                            case 72:
                                instance.guild_mark = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                continue;
                            case 80:
                                instance.guild_level = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                continue;
                            case 90:
                                // Key 90 is field 11 with wire type 2 (11 << 3 = 88, plus 2). Each
                                // occurrence carries one length-prefixed Creature, and repeated
                                // occurrences add one list item each.
                                instance.creature_list.Add(Creature.DeserializeLengthDelimited(stream));
                                continue;
                            case 96:
                                instance.ranking = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                continue;
                            case 104:
                                instance.leader_creature_data_id = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                continue;
                            case 112:
                                instance.guild_member_count = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                continue;
                            case 120:
                                instance.is_friend = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
                                continue;
                        }
                        // Keys not matched above are decoded here. ReadKey combines keyByte with
                        // any following varint bytes, so field 16, whose key takes the two bytes
                        // 128, 1, only becomes visible at this point.
                        global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                        switch (key.Field)
                        {
                            // Field number 0 cannot occur in valid protobuf data, so reaching it
                            // means the reader is out of step with the byte stream.
                            case 0:
                                throw new global::System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
                            case 16:
                                if (key.WireType == global::SilentOrbit.ProtocolBuffers.Wire.Varint)
                                {
                                    instance.is_online = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
                                }
                                break;
                            default:
                                // Other fields are skipped according to their wire type, so
                                // messages that carry fields this type does not declare can still
                                // be read.
                                global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                                break;
                        }
                    }
                    return instance;
                }

                /// <summary>
                /// Writes every numeric and bool field unconditionally, even when it is zero or
                /// false; nickname and guild_name are written only when they are not null. No
                /// length prefix is written for the message itself. Each int is cast to ulong, so a
                /// negative value sign-extends and takes ten varint bytes.
                /// </summary>
                public static void Serialize(global::System.IO.Stream stream, Response.UserInfo instance)
                {
                    // The scratch stream is shared by every creature so that each nested message's
                    // length is known before its bytes are copied into stream.
                    using (global::System.IO.MemoryStream messageStream = new global::System.IO.MemoryStream(0))
                    {
                        stream.WriteByte(8);
                        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.user_id);
                        if (instance.nickname != null)
                        {
                            stream.WriteByte(18);
                            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.nickname));
                        }
                        stream.WriteByte(24);
                        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.rank);
                        stream.WriteByte(32);
                        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.league);
                        stream.WriteByte(40);
                        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.ladder_score);
                        stream.WriteByte(48);
                        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.win);
                        stream.WriteByte(56);
                        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.lose);
                        if (instance.guild_name != null)
                        {
                            stream.WriteByte(66);
                            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.guild_name));
                        }
                        stream.WriteByte(72);
                        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.guild_mark);
                        stream.WriteByte(80);
                        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.guild_level);
                        if (instance.creature_list != null)
                        {
                            foreach (Creature creature in instance.creature_list)
                            {
                                stream.WriteByte(90);
                                // Clearing the scratch stream before each creature keeps the
                                // previous creature's bytes out of this one's length and content.
                                messageStream.SetLength(0L);
                                Creature.Serialize(messageStream, creature);
                                uint messageLength = (uint)messageStream.Length;
                                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, messageLength);
                                // GetBuffer returns the whole backing array, which can be longer
                                // than the data written, so only messageLength bytes are copied.
                                stream.Write(messageStream.GetBuffer(), 0, (int)messageLength);
                            }
                        }
                        stream.WriteByte(96);
                        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.ranking);
                        stream.WriteByte(104);
                        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.leader_creature_data_id);
                        stream.WriteByte(112);
                        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.guild_member_count);
                        stream.WriteByte(120);
                        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.is_friend);
                        // Field 16 varint has the key 16 << 3 = 128, which as a varint needs two
                        // bytes: 128 with the continuation bit set, then 1.
                        stream.Write(new byte[] { 128, 1 }, 0, 2);
                        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.is_online);
                    }
                }

                /// <summary>
                /// Serializes into a growable MemoryStream and returns a copy of exactly the bytes
                /// written.
                /// </summary>
                public static byte[] SerializeToBytes(Response.UserInfo instance)
                {
                    using (global::System.IO.MemoryStream buffer = new global::System.IO.MemoryStream())
                    {
                        Serialize(buffer, instance);
                        return buffer.ToArray();
                    }
                }

                /// <summary>
                /// Prefixes the body with its byte count as a varint so a reader can find where
                /// this message ends. A 300-byte body, for example, gets the prefix bytes 0xAC
                /// 0x02.
                /// </summary>
                public static void SerializeLengthDelimited(global::System.IO.Stream stream, Response.UserInfo instance)
                {
                    byte[] data = SerializeToBytes(instance);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
                    stream.Write(data, 0, data.Length);
                }

                public int user_id { get; set; }

                public string nickname { get; set; }

                public int rank { get; set; }

                public int league { get; set; }

                public int ladder_score { get; set; }

                public int win { get; set; }

                public int lose { get; set; }

                public string guild_name { get; set; }

                public int guild_mark { get; set; }

                public int guild_level { get; set; }

                /// <summary>
                /// Filled by field 11 entries during reading. Serialize skips the list when it is
                /// null and otherwise writes one length-prefixed entry per item, in list order.
                /// </summary>
                public global::System.Collections.Generic.List<Creature> creature_list { get; set; }

                public int ranking { get; set; }

                public int leader_creature_data_id { get; set; }

                public int guild_member_count { get; set; }

                public bool is_friend { get; set; }

                /// <summary>
                /// is_online is field 16 and needs a two-byte key in both directions, while
                /// is_friend at field 15 is the last field with a one-byte key.
                /// </summary>
                public bool is_online { get; set; }
            }

            /// <summary>
            /// Compact user summary. Unlike UserInfo, it requires nickname when writing. Its
            /// unbounded and bounded readers share ReadKnownField for single-byte keys and
            /// ReadOtherField for everything else.
            /// </summary>
            [global::System.Serializable]
            public class OneLineUserInfo
            {
                /// <summary>
                /// Each constant is a protobuf field number. The key used in the code below is that
                /// number shifted left by three plus the wire type: league 4 gives 32, and
                /// donation_gold 19 gives 152, which as a varint is the two bytes 152, 1.
                /// </summary>
                public const int user_idFieldID = 1;
                public const int nicknameFieldID = 2;
                public const int rankFieldID = 3;
                public const int leagueFieldID = 4;
                public const int leader_creature_data_idFieldID = 5;
                public const int guild_member_levelFieldID = 10;
                public const int new_userFieldID = 11;
                public const int last_logout_timeFieldID = 12;
                public const int guild_attendedFieldID = 13;
                public const int supported_creature_countFieldID = 14;
                public const int received_creature_countFieldID = 15;
                public const int try_raid_countFieldID = 16;
                public const int donation_countFieldID = 17;
                public const int gain_guild_expFieldID = 18;
                public const int donation_goldFieldID = 19;

                public OneLineUserInfo()
                {
                }

                /// <summary>
                /// Reads a message that fills the rest of the stream. It stops only at end of
                /// stream, so the stream must not contain anything after the message.
                /// </summary>
                public static Response.OneLineUserInfo Deserialize(global::System.IO.Stream stream)
                {
                    Response.OneLineUserInfo result = new Response.OneLineUserInfo();
                    Deserialize(stream, result);
                    return result;
                }

                /// <summary>
                /// Reads a varint length prefix and then exactly that many bytes, matching the
                /// layout written by SerializeLengthDelimited.
                /// </summary>
                public static Response.OneLineUserInfo DeserializeLengthDelimited(global::System.IO.Stream stream)
                {
                    Response.OneLineUserInfo result = new Response.OneLineUserInfo();
                    DeserializeLengthDelimited(stream, result);
                    return result;
                }

                /// <summary>
                /// Reads exactly length bytes from the current position into a new instance; unlike
                /// DeserializeLengthDelimited, the length comes from the caller, not from a prefix.
                /// </summary>
                public static Response.OneLineUserInfo DeserializeLength(global::System.IO.Stream stream, int length)
                {
                    Response.OneLineUserInfo result = new Response.OneLineUserInfo();
                    DeserializeLength(stream, length, result);
                    return result;
                }

                /// <summary>
                /// Wraps buffer in a MemoryStream so the whole array is read as one message.
                /// </summary>
                public static Response.OneLineUserInfo Deserialize(byte[] buffer)
                {
                    Response.OneLineUserInfo result = new Response.OneLineUserInfo();
                    using (global::System.IO.MemoryStream input = new global::System.IO.MemoryStream(buffer))
                    {
                        Deserialize(input, result);
                    }
                    return result;
                }

                /// <summary>
                /// Works like the byte-array overload but fills the caller's instance, overwriting
                /// only the fields present in buffer.
                /// </summary>
                public static Response.OneLineUserInfo Deserialize(byte[] buffer, Response.OneLineUserInfo instance)
                {
                    using (global::System.IO.MemoryStream input = new global::System.IO.MemoryStream(buffer))
                    {
                        Deserialize(input, instance);
                    }
                    return instance;
                }

                /// <summary>
                /// End of stream is checked only before a key, where it ends the message normally.
                /// </summary>
                public static Response.OneLineUserInfo Deserialize(global::System.IO.Stream stream, Response.OneLineUserInfo instance)
                {
                    while (true)
                    {
                        int keyByte = stream.ReadByte();
                        if (keyByte == -1)
                        {
                            break;
                        }
                        if (!ReadKnownField(stream, keyByte, instance))
                        {
                            ReadOtherField(stream, keyByte, instance);
                        }
                    }
                    return instance;
                }

                public static Response.OneLineUserInfo DeserializeLengthDelimited(global::System.IO.Stream stream, Response.OneLineUserInfo instance)
                {
                    // The prefix is read before Position is taken, so the limit counts from the
                    // first byte of the body: a prefix of 12 whose read leaves Position at 5 gives
                    // a limit of 17.
                    long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                    limit += stream.Position;
                    ReadUntil(stream, limit, instance);
                    return instance;
                }

                public static Response.OneLineUserInfo DeserializeLength(global::System.IO.Stream stream, int length, Response.OneLineUserInfo instance)
                {
                    long limit = stream.Position + length;
                    ReadUntil(stream, limit, instance);
                    return instance;
                }

                /// <summary>
                /// Shared loop for both bounded readers. It reads fields until Position equals
                /// limit, throws if a field ran past it, and treats end of stream before the limit
                /// as truncation.
                /// </summary>
                private static void ReadUntil(global::System.IO.Stream stream, long limit, Response.OneLineUserInfo instance)
                {
                    while (true)
                    {
                        if (stream.Position >= limit)
                        {
                            if (stream.Position == limit)
                            {
                                break;
                            }
                            throw new global::System.InvalidOperationException("Read past max limit");
                        }
                        int keyByte = stream.ReadByte();
                        if (keyByte == -1)
                        {
                            throw new global::System.IO.EndOfStreamException();
                        }
                        // The same keyByte goes to ReadOtherField when ReadKnownField does not
                        // match it, because that byte may be the first byte of a longer key.
                        if (!ReadKnownField(stream, keyByte, instance))
                        {
                            ReadOtherField(stream, keyByte, instance);
                        }
                    }
                }

                /// <summary>
                /// Decodes the fields whose keys fit in one byte and returns false for any other
                /// byte without reading from the stream. The caller can therefore pass the same
                /// keyByte to ReadOtherField with the stream still positioned after it.
                /// </summary>
                private static bool ReadKnownField(global::System.IO.Stream stream, int keyByte, Response.OneLineUserInfo instance)
                {
                    switch (keyByte)
                    {
                        case 8:
                            instance.user_id = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            return true;
                        case 18:
                            instance.nickname = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                            return true;
                        case 24:
                            instance.rank = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            return true;
                        case 32:
                            instance.league = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            return true;
                        case 40:
                            instance.leader_creature_data_id = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            return true;
                        case 80:
                            instance.guild_member_level = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            return true;
                        case 88:
                            instance.new_user = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
                            return true;
                        case 96:
                            // last_logout_time and the later long fields keep all 64 bits of the
                            // varint; the int fields keep only the low half.
                            instance.last_logout_time = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            return true;
                        case 104:
                            instance.guild_attended = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
                            return true;
                        case 112:
                            instance.supported_creature_count = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            return true;
                        case 120:
                            instance.received_creature_count = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            return true;
                        default:
                            return false;
                    }
                }

                /// <summary>
                /// Finishes a key that ReadKnownField did not match. This covers fields 16 to 19
                /// and any single-byte key that is unknown or has an unexpected wire type, such as
                /// 10 (field 1 with wire type 2), which falls to the default branch and is skipped.
                /// </summary>
                private static void ReadOtherField(global::System.IO.Stream stream, int keyByte, Response.OneLineUserInfo instance)
                {
                    global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                    // The wire type is checked so that fields 16 to 19 are decoded only when they
                    // arrive as varints.
                    bool isVarint = key.WireType == global::SilentOrbit.ProtocolBuffers.Wire.Varint;
                    switch (key.Field)
                    {
                        case 0:
                            throw new global::System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
                        case 16:
                            if (isVarint)
                            {
                                instance.try_raid_count = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            }
                            break;
                        case 17:
                            if (isVarint)
                            {
                                instance.donation_count = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            }
                            break;
                        case 18:
                            if (isVarint)
                            {
                                instance.gain_guild_exp = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            }
                            break;
                        case 19:
                            if (isVarint)
                            {
                                instance.donation_gold = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            }
                            break;
                        default:
                            // Fields 6 to 9 and any other number not handled above are skipped
                            // according to their wire type.
                            global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                            break;
                    }
                }

                /// <summary>
                /// Writes all fields in field-number order, and writes numbers and bools even when
                /// they are zero or false. nickname is required: a null nickname throws
                /// ArgumentNullException, and by then the user_id key and value are already in
                /// stream.
                /// </summary>
                public static void Serialize(global::System.IO.Stream stream, Response.OneLineUserInfo instance)
                {
                    stream.WriteByte(8);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.user_id);
                    if (instance.nickname == null)
                    {
                        throw new global::System.ArgumentNullException("nickname", "Required by proto specification.");
                    }
                    stream.WriteByte(18);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.nickname));
                    stream.WriteByte(24);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.rank);
                    stream.WriteByte(32);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.league);
                    stream.WriteByte(40);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.leader_creature_data_id);
                    stream.WriteByte(80);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.guild_member_level);
                    stream.WriteByte(88);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.new_user);
                    stream.WriteByte(96);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.last_logout_time);
                    stream.WriteByte(104);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.guild_attended);
                    stream.WriteByte(112);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.supported_creature_count);
                    stream.WriteByte(120);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.received_creature_count);
                    // Fields 16 to 19 have keys of 128 and above, so each key is written as a
                    // two-byte varint, from 128, 1 for field 16 up to 152, 1 for field 19.
                    stream.Write(new byte[] { 128, 1 }, 0, 2);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.try_raid_count);
                    stream.Write(new byte[] { 136, 1 }, 0, 2);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.donation_count);
                    // gain_guild_exp and donation_gold are long, so the cast to ulong keeps the
                    // full 64-bit value; a negative value still takes ten bytes.
                    stream.Write(new byte[] { 144, 1 }, 0, 2);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.gain_guild_exp);
                    stream.Write(new byte[] { 152, 1 }, 0, 2);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.donation_gold);
                }

                /// <summary>
                /// Buffers the whole message to learn its size; ToArray trims the result to the
                /// length actually written.
                /// </summary>
                public static byte[] SerializeToBytes(Response.OneLineUserInfo instance)
                {
                    using (global::System.IO.MemoryStream buffer = new global::System.IO.MemoryStream())
                    {
                        Serialize(buffer, instance);
                        return buffer.ToArray();
                    }
                }

                /// <summary>
                /// The length prefix counts only the body bytes, not the bytes of the prefix
                /// itself.
                /// </summary>
                public static void SerializeLengthDelimited(global::System.IO.Stream stream, Response.OneLineUserInfo instance)
                {
                    byte[] data = SerializeToBytes(instance);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
                    stream.Write(data, 0, data.Length);
                }

                public int user_id { get; set; }

                public string nickname { get; set; }

                public int rank { get; set; }

                public int league { get; set; }

                public int leader_creature_data_id { get; set; }

                public int guild_member_level { get; set; }

                public bool new_user { get; set; }

                public long last_logout_time { get; set; }

                public bool guild_attended { get; set; }

                public int supported_creature_count { get; set; }

                public int received_creature_count { get; set; }

                public int try_raid_count { get; set; }

                public int donation_count { get; set; }

                public long gain_guild_exp { get; set; }

                public long donation_gold { get; set; }
            }

            [global::System.Serializable]
            public partial class RaidMemberInfo
            {
                /// <summary>
                /// Raid participant record that only decodes. Fields 1 to 9 all have one-byte keys,
                /// so a single ReadField matches them directly and skips everything else.
                /// </summary>
                public const int user_idFieldID = 1;
                public const int nicknameFieldID = 2;
                public const int rankFieldID = 3;
                public const int leader_creature_data_idFieldID = 4;
                public const int attack_countFieldID = 5;
                public const int damageFieldID = 6;
                public const int damage_gradeFieldID = 7;
                public const int donated_creatureFieldID = 8;
                public const int guild_member_levelFieldID = 9;

                public RaidMemberInfo() { }

                /// <summary>
                /// Reads until end of stream, so the stream must contain only this message.
                /// </summary>
                public static Response.RaidMemberInfo Deserialize(global::System.IO.Stream stream)
                {
                    Response.RaidMemberInfo result = new Response.RaidMemberInfo();
                    Deserialize(stream, result);
                    return result;
                }

                public static Response.RaidMemberInfo DeserializeLengthDelimited(global::System.IO.Stream stream)
                {
                    Response.RaidMemberInfo result = new Response.RaidMemberInfo();
                    DeserializeLengthDelimited(stream, result);
                    return result;
                }

                /// <summary>
                /// Reads exactly length bytes from the current position into a new instance.
                /// </summary>
                public static Response.RaidMemberInfo DeserializeLength(global::System.IO.Stream stream, int length)
                {
                    Response.RaidMemberInfo result = new Response.RaidMemberInfo();
                    DeserializeLength(stream, length, result);
                    return result;
                }

                public static Response.RaidMemberInfo Deserialize(byte[] buffer)
                {
                    Response.RaidMemberInfo result = new Response.RaidMemberInfo();
                    using (global::System.IO.MemoryStream input = new global::System.IO.MemoryStream(buffer))
                    {
                        Deserialize(input, result);
                    }
                    return result;
                }

                public static Response.RaidMemberInfo Deserialize(byte[] buffer, Response.RaidMemberInfo instance)
                {
                    using (global::System.IO.MemoryStream input = new global::System.IO.MemoryStream(buffer))
                    {
                        Deserialize(input, instance);
                    }
                    return instance;
                }

                /// <summary>
                /// Unbounded reader: each key byte goes to ReadField until ReadByte reports end of
                /// stream.
                /// </summary>
                public static Response.RaidMemberInfo Deserialize(global::System.IO.Stream stream, Response.RaidMemberInfo instance)
                {
                    while (true)
                    {
                        int keyByte = stream.ReadByte();
                        if (keyByte == -1)
                        {
                            break;
                        }
                        ReadField(stream, keyByte, instance);
                    }
                    return instance;
                }

                /// <summary>
                /// Uses the same limit loop as OneLineUserInfo's ReadUntil. The varint prefix fixes
                /// an absolute end position; reaching it exactly ends the message, passing it
                /// throws, and end of stream before it counts as truncation.
                /// </summary>
                public static Response.RaidMemberInfo DeserializeLengthDelimited(global::System.IO.Stream stream, Response.RaidMemberInfo instance)
                {
                    long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                    limit += stream.Position;
                    while (true)
                    {
                        if (stream.Position >= limit)
                        {
                            if (stream.Position == limit)
                            {
                                break;
                            }
                            throw new global::System.InvalidOperationException("Read past max limit");
                        }
                        int keyByte = stream.ReadByte();
                        if (keyByte == -1)
                        {
                            throw new global::System.IO.EndOfStreamException();
                        }
                        ReadField(stream, keyByte, instance);
                    }
                    return instance;
                }

                /// <summary>
                /// Decodes the value for one key byte the caller has already read. Keys for fields
                /// 1 to 9 set a property. Any other key, including a known field number sent with a
                /// different wire type, is completed by ReadKey and its value skipped.
                /// </summary>
                private static void ReadField(global::System.IO.Stream stream, int keyByte, Response.RaidMemberInfo instance)
                {
                    switch (keyByte)
                    {
                        case 8:
                            instance.user_id = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            return;
                        case 18:
                            instance.nickname = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                            return;
                        case 24:
                            instance.rank = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            return;
                        case 32:
                            instance.leader_creature_data_id = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            return;
                        case 40:
                            instance.attack_count = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            return;
                        case 48:
                            // damage keeps only the low 32 bits of the varint, like the other int
                            // fields.
                            instance.damage = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            return;
                        case 56:
                            instance.damage_grade = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            return;
                        case 64:
                            instance.donated_creature = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
                            return;
                        case 72:
                            instance.guild_member_level = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            return;
                    }
                    global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                    // Field 0 is rejected before skipping; any other unmatched field, whether or
                    // not this type declares it, is skipped over.
                    if (key.Field == 0)
                    {
                        throw new global::System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
                    }
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                }
            }
        }
}
