/*
 * Converts four response record types to and from the protocol buffers wire format, reading and
 * writing each field by hand through the SilentOrbit ProtocolParser helpers. Each reader reads one
 * key byte at a time, matches known fields by their encoded key, stores the decoded value on an
 * instance and skips any other field by its wire type. The length-delimited readers first read a
 * varint byte count and stop at that boundary. The length readers take the count from the caller,
 * and the plain readers run until the stream ends. The writers emit fields in ascending field
 * order, and the length-delimited writers serialize to a byte array first so the count can come
 * before the body.
 */
using System;
using System.Net.Sockets;
using System.IO;
using System.Collections.Generic;

namespace creatures
{
    public partial class Response
    {
        [Serializable]
        public partial class MyCardAuthInfo
        {
            /// <summary>
            /// Strings are written only when non-null, so a null field is absent on the wire, and a
            /// reader then leaves whatever the target instance already held.
            /// </summary>
            public string return_code {get;set;}
            public string return_msg {get;set;}
            public string auth_code {get;set;}
            /// <summary>
            /// trade_seq travels as a varint under key 32 (field 4, wire type 0), and Serialize
            /// writes it even when it is zero.
            /// </summary>
            public int trade_seq {get;set;}

            /// <summary>
            /// Reads a varint byte count, then decodes fields into the given instance until the
            /// stream position reaches the end of that count, mutating and returning that same
            /// object.
            /// </summary>
            public static MyCardAuthInfo DeserializeLengthDelimited(Stream stream, MyCardAuthInfo instance)
            {
                // The length prefix is read before Position is sampled, because C# evaluates the
                // left operand first. For a three-byte message at position 0, the one prefix byte
                // moves Position to 1 and limit becomes 3 + 1 = 4. Swapping the operands would
                // sample Position before the prefix and end the loop one byte early.
                long limit = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream) + stream.Position;
                // Reading Position needs a stream that supports it, and stream types without seek
                // support throw NotSupportedException here. A count of zero skips the loop and
                // returns the instance unchanged.
                while (stream.Position < limit)
                {
                    // Each key is matched as a single byte. A protocol buffers key is the field
                    // number shifted left three bits, ORed with the wire type, so field 1 with
                    // wire type 2 (length-delimited) is 1*8+2 = 10. Running out of bytes inside
                    // the declared length is an error here, unlike the plain readers, which treat
                    // end of stream as a normal stop.
                    int keyByte = stream.ReadByte();
                    if (keyByte == -1)
                        throw new EndOfStreamException();
                    switch (keyByte)
                    {

                        // Keys 10, 18 and 26 are fields 1, 2 and 3 with wire type 2, and
                        // ReadString consumes the varint length and then that many UTF-8 bytes.
                        case 10:
                            instance.return_code = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                            continue;
                        case 18:
                            instance.return_msg = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                            continue;
                        case 26:
                            instance.auth_code = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                            continue;
                        // Key 32 is field 4 as a varint. The 64-bit value is cut to its low 32
                        // bits, which is how a negative int written as a sign-extended ulong comes
                        // back as the same negative number.
                        case 32:
                            instance.trade_seq = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;

                        // ReadKey is given the byte already taken from the stream, so the key is
                        // decoded without rereading it. In the protobuf format a key for field 16
                        // or above spans more than one byte, so such fields and any unknown field
                        // reach this branch. Field 0 is not a valid field number and means the
                        // reader has lost its place; otherwise SkipKey discards the value by its
                        // wire type, so messages carrying extra fields still parse.
                        default:
                            var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                            if (key.Field == 0)
                                throw new InvalidDataException("Invalid field id: 0, something went wrong in the stream");
                            SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                            continue;
                    }

                }
                // The loop exits once Position is at or past limit, so inequality here means the
                // last value ran past the declared end and the reader consumed bytes beyond this
                // message.
                if (stream.Position != limit)
                    throw new InvalidOperationException("Read past max limit");
                
                // The passed instance itself is returned, so the one-argument reader can hand back
                // the object it created.
                return instance;
            }

            /// <summary>
            /// Decodes the same way as the length-delimited reader, but the caller supplies the
            /// byte count and no prefix is consumed from the stream.
            /// </summary>
            public static MyCardAuthInfo DeserializeLength(Stream stream, int length, MyCardAuthInfo instance)
            {
                // Position is taken at entry, so limit covers exactly length bytes from here. A
                // negative length gives a limit behind Position, so the loop never runs and the
                // limit check throws.
                long limit = stream.Position + length;
                while (stream.Position < limit)
                {
                    int keyByte = stream.ReadByte();
                    if (keyByte == -1)
                        throw new EndOfStreamException();
                    switch (keyByte)
                    {

                        case 10:
                            instance.return_code = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                            continue;
                        case 18:
                            instance.return_msg = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                            continue;
                        case 26:
                            instance.auth_code = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                            continue;
                        case 32:
                            instance.trade_seq = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;

                        default:
                            var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                            if (key.Field == 0)
                                throw new InvalidDataException("Invalid field id: 0, something went wrong in the stream");
                            SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                            continue;
                    }

                }
                if (stream.Position != limit)
                    throw new InvalidOperationException("Read past max limit");
                
                return instance;
            }

            /// <summary>
            /// Writes the body without any length prefix, in field order 1 to 4. Null strings are
            /// left out entirely, while trade_seq is always written, so an instance with all
            /// strings null still produces two bytes: key 32 and a zero varint.
            /// </summary>
            public static void Serialize(Stream stream, MyCardAuthInfo instance)
            {
                using (var memoryStream = new MemoryStream())
                {
                    if(instance.return_code != null)
                    {
                        stream.WriteByte(10);
                        // WriteBytes emits the byte count as a varint and then the UTF-8 bytes,
                        // which is the shape ReadString expects. An empty but non-null string
                        // still goes out, as key 10 followed by a zero length.
                        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.return_code));
                    }
                    if(instance.return_msg != null)
                    {
                        stream.WriteByte(18);
                        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.return_msg));
                    }
                    if(instance.auth_code != null)
                    {
                        stream.WriteByte(26);
                        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.auth_code));
                    }
                    stream.WriteByte(32);
                    // The int is cast to ulong, which sign-extends. trade_seq = -1 becomes
                    // 0xFFFFFFFFFFFFFFFF and takes ten varint bytes, while 300 becomes two bytes,
                    // 0xAC 0x02.
                    SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.trade_seq);
                }
            }

            /// <summary>
            /// Serializes into a fresh MemoryStream and copies out its contents; ToArray returns
            /// only the written bytes, not the stream's spare capacity.
            /// </summary>
            public static byte[] SerializeToBytes(MyCardAuthInfo instance)
            {
                using (var ms = new MemoryStream())
                {
                    Serialize(ms, instance);
                    return ms.ToArray();
                }
            }

            public static void SerializeLengthDelimited(Stream stream, MyCardAuthInfo instance)
            {
                // The body is built first because the varint prefix must state its length before
                // any body byte is written. A 20-byte body gets the single prefix byte 20,
                // followed by the 20 bytes.
                byte[] data = SerializeToBytes(instance);
                SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
                stream.Write(data, 0, data.Length);
            }

            // the one-argument reader the Response readers call
            public static MyCardAuthInfo DeserializeLengthDelimited(System.IO.Stream stream)
            {
                // A fresh instance starts with null strings and a zero trade_seq, so fields
                // missing from the message keep those defaults.
                var instance = new MyCardAuthInfo();
                DeserializeLengthDelimited(stream, instance);
                return instance;
            }
        }

        [Serializable]
        public partial class EventQuest
        {
            /// <summary>
            /// These constants match the keys used below through key = field * 8 + wire type.
            /// event_seqFieldID 1 gives key 8 and remain_timeFieldID 4 gives key 32, all as
            /// varints.
            /// </summary>
            public const int event_seqFieldID = 1;
            public const int tierFieldID = 2;
            public const int valueFieldID = 3;
            public const int remain_timeFieldID = 4;
            public int event_seq {get;set;}
            public int tier {get;set;}
            public int value {get;set;}
            /// <summary>
            /// remain_time is a long, read and written as the full 64-bit varint, so unlike the int
            /// fields it keeps values beyond 32 bits.
            /// </summary>
            public long remain_time {get;set;}
            public EventQuest()
            {
            }

            /// <summary>
            /// Each convenience overload builds a new instance and delegates to the matching
            /// two-argument reader. They differ only in how the end of the message is found: end of
            /// stream here, a prefix or a caller-given length in the others.
            /// </summary>
            public static EventQuest Deserialize(Stream stream)
            {
                EventQuest instance = new EventQuest();
                Deserialize(stream, instance);
                return instance;
            }

            public static EventQuest DeserializeLengthDelimited(Stream stream)
            {
                EventQuest instance = new EventQuest();
                DeserializeLengthDelimited(stream, instance);
                return instance;
            }

            /// <summary>
            /// The caller's length bounds the read, so bytes after the message in the same stream
            /// are left for the next reader.
            /// </summary>
            public static EventQuest DeserializeLength(Stream stream, int length)
            {
                EventQuest instance = new EventQuest();
                DeserializeLength(stream, length, instance);
                return instance;
            }

            /// <summary>
            /// Wraps the buffer in a MemoryStream so the whole array is read as one message. The
            /// stream is disposed once decoding finishes, before the instance is returned.
            /// </summary>
            public static EventQuest Deserialize(byte[] buffer)
            {
                EventQuest instance = new EventQuest();
                using (var ms = new MemoryStream(buffer))
                    Deserialize(ms, instance);
                return instance;
            }

            /// <summary>
            /// Decodes into an existing instance: fields present in the buffer overwrite, and
            /// absent ones keep their values. An instance with tier 3, decoded from a buffer
            /// holding only key 8 and the value 5, ends with event_seq 5 and tier still 3.
            /// </summary>
            public static EventQuest Deserialize(byte[] buffer, EventQuest instance)
            {
                using (var ms = new MemoryStream(buffer))
                    Deserialize(ms, instance);
                return instance;
            }

            /// <summary>
            /// Reads until ReadByte returns -1, so the message must fill the rest of the stream.
            /// Anything after it, such as a second message, is decoded into the same instance, and
            /// later values overwrite earlier ones.
            /// </summary>
            public static EventQuest Deserialize(Stream stream, EventQuest instance)
            {
                while (true)
                {
                    int keyByte = stream.ReadByte();
                    // End of stream here is the normal finish, not an error, and an empty stream
                    // yields the instance unchanged.
                    if (keyByte == -1)
                        break;

                    switch (keyByte)
                    {

                        // Keys 8, 16, 24 and 32 are fields 1 to 4, all wire type 0 varints, and
                        // the int fields keep the low 32 bits of each decoded value.
                        case 8:
                            instance.event_seq = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 16:
                            instance.tier = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 24:
                            instance.value = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 32:
                            // For remain_time the cast from ulong to long keeps all 64 bits, so a
                            // negative value written by Serialize comes back unchanged.
                            instance.remain_time = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        default:
                            // SkipKey steps over the value using the wire type carried in the key,
                            // so unknown fields are tolerated, while field 0, which cannot occur
                            // in valid data, aborts the read.
                            var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                            if (key.Field == 0)
                                throw new InvalidDataException("Invalid field id: 0, something went wrong in the stream");
                            SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                            continue;
                    }
                }

                return instance;
            }

            public static EventQuest DeserializeLengthDelimited(Stream stream, EventQuest instance)
            {
                // The same prefix-then-Position order applies as in the other length-delimited
                // readers: the varint count must be consumed before Position marks the start of
                // the body.
                long limit = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream) + stream.Position;
                while (stream.Position < limit)
                {
                    int keyByte = stream.ReadByte();
                    if (keyByte == -1)
                        throw new EndOfStreamException();
                    switch (keyByte)
                    {

                        case 8:
                            instance.event_seq = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 16:
                            instance.tier = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 24:
                            instance.value = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 32:
                            instance.remain_time = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;

                        default:
                            var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                            if (key.Field == 0)
                                throw new InvalidDataException("Invalid field id: 0, something went wrong in the stream");
                            SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                            continue;
                    }

                }
                // Overshooting the limit throws InvalidOperationException, while a stream that
                // ends inside the limit threw EndOfStreamException above, so the two failures can
                // be told apart by type.
                if (stream.Position != limit)
                    throw new InvalidOperationException("Read past max limit");
                
                return instance;
            }

            public static EventQuest DeserializeLength(Stream stream, int length, EventQuest instance)
            {
                long limit = stream.Position + length;
                while (stream.Position < limit)
                {
                    int keyByte = stream.ReadByte();
                    if (keyByte == -1)
                        throw new EndOfStreamException();
                    switch (keyByte)
                    {

                        case 8:
                            instance.event_seq = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 16:
                            instance.tier = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 24:
                            instance.value = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 32:
                            instance.remain_time = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;

                        default:
                            var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                            if (key.Field == 0)
                                throw new InvalidDataException("Invalid field id: 0, something went wrong in the stream");
                            SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                            continue;
                    }

                }
                if (stream.Position != limit)
                    throw new InvalidOperationException("Read past max limit");
                
                return instance;
            }

            /// <summary>
            /// All four fields are written unconditionally, zeros included, in key order 8, 16, 24,
            /// 32. A default instance therefore serializes to eight bytes, with each key followed
            /// by a single zero byte.
            /// </summary>
            public static void Serialize(Stream stream, EventQuest instance)
            {
                using (var memoryStream = new MemoryStream())
                {
                    stream.WriteByte(8);
                    SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.event_seq);
                    stream.WriteByte(16);
                    SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.tier);
                    stream.WriteByte(24);
                    SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.value);
                    stream.WriteByte(32);
                    // remain_time goes through a long-to-ulong cast that keeps the bit pattern,
                    // which matches the (long) cast on the read side.
                    SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.remain_time);
                }
            }

            public static byte[] SerializeToBytes(EventQuest instance)
            {
                using (var ms = new MemoryStream())
                {
                    Serialize(ms, instance);
                    return ms.ToArray();
                }
            }

            public static void SerializeLengthDelimited(Stream stream, EventQuest instance)
            {
                byte[] data = SerializeToBytes(instance);
                // WriteUInt32 writes the length as a varint, the form that ReadUInt32 reads back
                // in DeserializeLengthDelimited.
                SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
                stream.Write(data, 0, data.Length);
            }
        }

        [Serializable]
        public partial class ChallengeArenaRankInfo
        {
            public int rank {get;set;}
            public int user_id {get;set;}
            public int user_rank {get;set;}
            /// <summary>
            /// nickname is the only reference-type field here. The writer omits it when it is null,
            /// and in that case the readers leave the instance's existing value in place.
            /// </summary>
            public string nickname {get;set;}
            public int rank_point {get;set;}
            public int wave_count {get;set;}
            public int kill_count {get;set;}
            public int play_time {get;set;}
            public int leader_creatures_data_id {get;set;}
            public const int rankFieldID = 1;
            public const int user_idFieldID = 2;
            public const int user_rankFieldID = 3;
            public const int nicknameFieldID = 4;
            public const int rank_pointFieldID = 5;
            public const int wave_countFieldID = 6;
            public const int kill_countFieldID = 7;
            public const int play_timeFieldID = 8;
            public const int leader_creatures_data_idFieldID = 9;
            public ChallengeArenaRankInfo()
            {
            }

            public static ChallengeArenaRankInfo Deserialize(Stream stream)
            {
                ChallengeArenaRankInfo instance = new ChallengeArenaRankInfo();
                Deserialize(stream, instance);
                return instance;
            }

            public static ChallengeArenaRankInfo DeserializeLengthDelimited(Stream stream)
            {
                ChallengeArenaRankInfo instance = new ChallengeArenaRankInfo();
                DeserializeLengthDelimited(stream, instance);
                return instance;
            }

            public static ChallengeArenaRankInfo DeserializeLength(Stream stream, int length)
            {
                ChallengeArenaRankInfo instance = new ChallengeArenaRankInfo();
                DeserializeLength(stream, length, instance);
                return instance;
            }

            public static ChallengeArenaRankInfo Deserialize(byte[] buffer)
            {
                ChallengeArenaRankInfo instance = new ChallengeArenaRankInfo();
                using (var ms = new MemoryStream(buffer))
                    Deserialize(ms, instance);
                return instance;
            }

            public static ChallengeArenaRankInfo Deserialize(byte[] buffer, ChallengeArenaRankInfo instance)
            {
                using (var ms = new MemoryStream(buffer))
                    Deserialize(ms, instance);
                return instance;
            }

            /// <summary>
            /// This reader stops only at end of stream, so it fits a buffer or stream that holds
            /// exactly one message.
            /// </summary>
            public static ChallengeArenaRankInfo Deserialize(Stream stream, ChallengeArenaRankInfo instance)
            {
                while (true)
                {
                    int keyByte = stream.ReadByte();
                    if (keyByte == -1)
                        break;

                    switch (keyByte)
                    {

                        case 8:
                            instance.rank = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 16:
                            instance.user_id = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 24:
                            instance.user_rank = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        // Key 34 (4*8+2) is the only length-delimited key in this type. Every
                        // other field is a varint, with keys at multiples of 8 from 8 to 72.
                        case 34:
                            instance.nickname = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                            continue;
                        case 40:
                            instance.rank_point = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 48:
                            instance.wave_count = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 56:
                            instance.kill_count = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 64:
                            instance.play_time = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 72:
                            // leader_creatures_data_id is field 9 with key 72. It is still a
                            // single-byte key, because every field number up to 15 gives a key
                            // below 128.
                            instance.leader_creatures_data_id = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        default:
                            var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                            if (key.Field == 0)
                                throw new InvalidDataException("Invalid field id: 0, something went wrong in the stream");
                            SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                            continue;
                    }
                }

                return instance;
            }

            public static ChallengeArenaRankInfo DeserializeLengthDelimited(Stream stream, ChallengeArenaRankInfo instance)
            {
                // The count bounds the message, so bytes after it in the same stream, such as the
                // next entry, are left unread.
                long limit = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream) + stream.Position;
                while (stream.Position < limit)
                {
                    int keyByte = stream.ReadByte();
                    if (keyByte == -1)
                        throw new EndOfStreamException();
                    switch (keyByte)
                    {

                        case 8:
                            instance.rank = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 16:
                            instance.user_id = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 24:
                            instance.user_rank = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 34:
                            instance.nickname = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                            continue;
                        case 40:
                            instance.rank_point = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 48:
                            instance.wave_count = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 56:
                            instance.kill_count = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 64:
                            instance.play_time = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 72:
                            instance.leader_creatures_data_id = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;

                        default:
                            var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                            if (key.Field == 0)
                                throw new InvalidDataException("Invalid field id: 0, something went wrong in the stream");
                            SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                            continue;
                    }

                }
                if (stream.Position != limit)
                    throw new InvalidOperationException("Read past max limit");
                
                return instance;
            }

            public static ChallengeArenaRankInfo DeserializeLength(Stream stream, int length, ChallengeArenaRankInfo instance)
            {
                // A varint that starts before the limit is read to its last byte even if it
                // crosses the limit, and the check after the loop then throws.
                long limit = stream.Position + length;
                while (stream.Position < limit)
                {
                    int keyByte = stream.ReadByte();
                    if (keyByte == -1)
                        throw new EndOfStreamException();
                    switch (keyByte)
                    {

                        case 8:
                            instance.rank = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 16:
                            instance.user_id = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 24:
                            instance.user_rank = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 34:
                            instance.nickname = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                            continue;
                        case 40:
                            instance.rank_point = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 48:
                            instance.wave_count = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 56:
                            instance.kill_count = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 64:
                            instance.play_time = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 72:
                            instance.leader_creatures_data_id = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;

                        default:
                            var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                            if (key.Field == 0)
                                throw new InvalidDataException("Invalid field id: 0, something went wrong in the stream");
                            SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                            continue;
                    }

                }
                if (stream.Position != limit)
                    throw new InvalidOperationException("Read past max limit");
                
                return instance;
            }

            /// <summary>
            /// Writes nine fields in ascending key order. The eight ints always appear, even when
            /// zero, and nickname appears only when non-null, placed between user_rank and
            /// rank_point to keep the field order.
            /// </summary>
            public static void Serialize(Stream stream, ChallengeArenaRankInfo instance)
            {
                using (var memoryStream = new MemoryStream())
                {
                    stream.WriteByte(8);
                    SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.rank);
                    stream.WriteByte(16);
                    SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.user_id);
                    stream.WriteByte(24);
                    SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.user_rank);
                    if(instance.nickname != null)
                    {
                        stream.WriteByte(34);
                        // The nickname is converted to UTF-8 bytes, so its wire length is a byte
                        // count, not a character count: a name like "café" is four characters but
                        // five bytes.
                        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.nickname));
                    }
                    stream.WriteByte(40);
                    SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.rank_point);
                    stream.WriteByte(48);
                    SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.wave_count);
                    stream.WriteByte(56);
                    SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.kill_count);
                    stream.WriteByte(64);
                    SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.play_time);
                    stream.WriteByte(72);
                    SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.leader_creatures_data_id);
                }
            }

            public static byte[] SerializeToBytes(ChallengeArenaRankInfo instance)
            {
                using (var ms = new MemoryStream())
                {
                    Serialize(ms, instance);
                    return ms.ToArray();
                }
            }

            /// <summary>
            /// The prefix-then-body layout written here is what DeserializeLengthDelimited
            /// consumes: one varint count, then exactly that many bytes.
            /// </summary>
            public static void SerializeLengthDelimited(Stream stream, ChallengeArenaRankInfo instance)
            {
                byte[] data = SerializeToBytes(instance);
                SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
                stream.Write(data, 0, data.Length);
            }
        }

        [Serializable]
        public partial class SweepDungeonResult
        {
            /// <summary>
            /// creature_max_level is the only repeated field in this file. The reader creates the
            /// list when it is null and appends to it.
            /// </summary>
            public int gain_gold { get; set; }
            public int gain_exp { get; set; }
            public int gain_creature_exp { get; set; }
            public int gain_token { get; set; }
            public int rank { get; set; }
            public int exp { get; set; }
            public List<uint> creature_max_level { get; set; }
            public bool has_achievement_reward { get; set; }
            public bool has_quest_reward { get; set; }
            public bool has_event_quest_reward { get; set; }
            public bool has_guild_quest_reward { get; set; }
            public int gain_crystal { get; set; }

            /// <summary>
            /// Fields 1 to 12 use key = field * 8, with wire type 0 throughout, including the bools
            /// and each list element; gain_crystal, field 12, has key 96.
            /// </summary>
            public const int gain_goldFieldID = 1;
            public const int gain_expFieldID = 2;
            public const int gain_creature_expFieldID = 3;
            public const int gain_tokenFieldID = 4;
            public const int rankFieldID = 5;
            public const int expFieldID = 6;
            public const int creature_max_levelFieldID = 7;
            public const int has_achievement_rewardFieldID = 8;
            public const int has_quest_rewardFieldID = 9;
            public const int has_event_quest_rewardFieldID = 10;
            public const int has_guild_quest_rewardFieldID = 11;
            public const int gain_crystalFieldID = 12;
            public SweepDungeonResult()
            {
            }

            /// <summary>
            /// The instances built by these overloads start with a null list, and the two-argument
            /// Deserialize creates it before reading.
            /// </summary>
            public static SweepDungeonResult Deserialize(Stream stream)
            {
                SweepDungeonResult instance = new SweepDungeonResult();
                Deserialize(stream, instance);
                return instance;
            }

            public static SweepDungeonResult DeserializeLengthDelimited(Stream stream)
            {
                SweepDungeonResult instance = new SweepDungeonResult();
                DeserializeLengthDelimited(stream, instance);
                return instance;
            }

            public static SweepDungeonResult DeserializeLength(Stream stream, int length)
            {
                SweepDungeonResult instance = new SweepDungeonResult();
                DeserializeLength(stream, length, instance);
                return instance;
            }

            public static SweepDungeonResult Deserialize(byte[] buffer)
            {
                SweepDungeonResult instance = new SweepDungeonResult();
                using (var ms = new MemoryStream(buffer))
                    Deserialize(ms, instance);
                return instance;
            }

            public static SweepDungeonResult Deserialize(byte[] buffer, SweepDungeonResult instance)
            {
                using (var ms = new MemoryStream(buffer))
                    Deserialize(ms, instance);
                return instance;
            }

            /// <summary>
            /// The list is created only when absent, so decoding into an instance that already
            /// holds levels appends to them rather than replacing them. An instance holding [10],
            /// decoded from two key-56 entries of 20 and 30, ends with [10, 20, 30].
            /// </summary>
            public static SweepDungeonResult Deserialize(Stream stream, SweepDungeonResult instance)
            {
                if(instance.creature_max_level == null)
                    instance.creature_max_level = new List<uint>();
                while (true)
                {
                    int keyByte = stream.ReadByte();
                    if (keyByte == -1)
                        break;

                    switch (keyByte)
                    {

                        case 8:
                            instance.gain_gold = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 16:
                            instance.gain_exp = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 24:
                            instance.gain_creature_exp = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 32:
                            instance.gain_token = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 40:
                            instance.rank = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 48:
                            instance.exp = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 56:
                            // Each element arrives under its own key 56 (field 7, varint) and is
                            // appended, so element order is arrival order and duplicates are kept.
                            instance.creature_max_level.Add(SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream));
                            continue;
                        case 64:
                            // Keys 64, 72, 80 and 88 are the bool fields 8 to 11, each a varint
                            // that ReadBool decodes.
                            instance.has_achievement_reward = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
                            continue;
                        case 72:
                            instance.has_quest_reward = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
                            continue;
                        case 80:
                            instance.has_event_quest_reward = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
                            continue;
                        case 88:
                            instance.has_guild_quest_reward = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
                            continue;
                        case 96:
                            // gain_crystal is the highest field number here, yet its key is still
                            // a single byte, because 12*8 = 96 stays below 128.
                            instance.gain_crystal = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        default:
                            // Unknown fields, and any field whose key needs more than one byte,
                            // are decoded by ReadKey and then skipped by wire type.
                            var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                            if (key.Field == 0)
                                throw new InvalidDataException("Invalid field id: 0, something went wrong in the stream");
                            SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                            continue;
                    }
                }

                // For an empty stream the instance is still returned, with the list created but
                // empty and every scalar at its previous value.
                return instance;
            }
        }

    }

}
