/*
 * Converts two message shapes to and from the protocol buffer wire format using the SilentOrbit
 * ProtocolParser helpers. ReadData holds eight integer stats for one creature. WriteData holds a
 * duel id, plus a user id, a nickname and a list of ReadData entries for each of two sides.
 * Reading walks the stream one key byte at a time, sends known keys to field setters and skips
 * unknown fields, and stops at the end of the stream or at a position limit it computes. Writing
 * emits fields in field-number order, and each nested ReadData is first serialized into a scratch
 * MemoryStream so its byte length can be written ahead of it.
 */
using System;
using System.IO;
using System.Collections.Generic;
using SilentOrbit.ProtocolBuffers;
namespace creatures
{
    public partial class Request
    {

        public partial class ReadData
        {
            /// <summary>
            /// Reads a varint byte count, then parses ReadData fields into the given instance until
            /// exactly that many bytes are consumed. The limit is measured from stream.Position, so
            /// the stream must report its position. Fields absent from the input keep whatever
            /// value the instance already had.
            /// </summary>
            public static ReadData DeserializeLengthDelimited(Stream stream, ReadData instance)
            {
                // The prefix is the payload size. Adding the position reached after reading the
                // prefix turns it into an absolute end offset: a prefix of 16 that ends at
                // position 11 gives a limit of 27.
                long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                limit += stream.Position;
                while (true)
                {
                    // This is checked before each key, so a prefix of 0 returns the instance
                    // untouched. A value that straddles the limit leaves Position past it and
                    // throws, instead of reading on into the next message.
                    if (stream.Position >= limit)
                    {
                        if (stream.Position == limit)
                            break;
                        else
                            throw new System.InvalidOperationException("Read past max limit");
                    }
                    // End of stream inside a declared length is an error here, unlike in
                    // WriteData.Deserialize, because the prefix promised more bytes.
                    int keyByte = stream.ReadByte();
                    if (keyByte == -1)
                        throw new System.IO.EndOfStreamException();
                    
                    // Each case is a one-byte key: the field number shifted left by three, ORed
                    // with wire type 0 (varint). So 8 is field 1, 16 is field 2, and so on up to
                    // 64 for field 8. A repeated key overwrites the earlier value, so the last one
                    // wins.
                    switch((int)keyByte)
                    {
                        case 8:
                            // The varint is read as 64 bits and cast to int, which keeps the low
                            // 32 bits. A negative value written by Serialize as a sign-extended
                            // ten-byte varint therefore round-trips: -1 becomes ulong all-ones on
                            // the wire and reads back as -1.
                            instance.creature_id = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 16:
                            instance.attack = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 24:
                            instance.defence = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 32:
                            instance.critical = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 40:
                            instance.hp = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 48:
                            instance.level = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 56:
                            instance.plus_level = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 64:
                            instance.transcendence_level = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        default:
                        {
                            // Any other byte is the first byte of a key that may span several
                            // bytes or use another wire type. ReadKey completes it so the field
                            // can be checked and skipped.
                            Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                            uint fieldId = key.Field;
                            // Field number 0 never occurs in valid protocol buffer data, so it
                            // marks a misaligned or corrupt stream rather than an unknown field.
                            if(fieldId == 0)
                                throw new InvalidDataException("Invalid field id: 0, something went wrong in the stream");
                            // SkipKey advances past the value according to its wire type, so input
                            // carrying fields this code does not know still parses.
                            global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                            continue;
                        }
                    }
                }
                return instance;
            }
            
            /// <summary>
            /// Parses the same way as DeserializeLengthDelimited, but the caller supplies the byte
            /// count instead of it being read from the stream. The limit still counts from the
            /// current position, so a length of 0 reads nothing.
            /// </summary>
            public static ReadData DeserializeLength(Stream stream, int length, ReadData instance)
            {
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
                    // Reaching end of stream before the caller's length is used up is treated as
                    // truncated input.
                    int keyByte = stream.ReadByte();
                    if (keyByte == -1)
                        throw new System.IO.EndOfStreamException();
                    
                    switch((int)keyByte)
                    {
                        case 8:
                            instance.creature_id = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 16:
                            instance.attack = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 24:
                            instance.defence = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 32:
                            instance.critical = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 40:
                            instance.hp = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 48:
                            instance.level = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 56:
                            instance.plus_level = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 64:
                            instance.transcendence_level = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        default:
                        {
                            Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                            uint fieldId = key.Field;
                            if(fieldId == 0)
                                throw new InvalidDataException("Invalid field id: 0, something went wrong in the stream");
                            global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                            continue;
                        }
                    }
                }
                return instance;
            }
            
            /// <summary>
            /// Writes all eight fields as varints in field order, zeros included, with no length
            /// prefix, so callers that nest it must add one. Each int is cast to ulong, so a
            /// negative stat is sign-extended and takes ten bytes.
            /// </summary>
            public static void Serialize(Stream stream, ReadData instance)
            {
                using(var memStream = new MemoryStream(0))
                {
                    // Key byte 8 is field 1 with the varint wire type. The keys that follow step
                    // by 8 for fields 2 through 8, matching the read-side cases.
                    stream.WriteByte((byte)8);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.creature_id);
                    stream.WriteByte((byte)16);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.attack);
                    stream.WriteByte((byte)24);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.defence);
                    stream.WriteByte((byte)32);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.critical);
                    stream.WriteByte((byte)40);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.hp);
                    stream.WriteByte((byte)48);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.level);
                    stream.WriteByte((byte)56);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.plus_level);
                    stream.WriteByte((byte)64);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.transcendence_level);
                }
            }
            
            /// <summary>
            /// Serializes into a growable MemoryStream and copies out exactly the bytes written. If
            /// every stat is between 0 and 127, the result is 16 bytes: one key byte and one value
            /// byte per field.
            /// </summary>
            public static byte[] SerializeToBytes(ReadData instance)
            {
                using(var memStream = new MemoryStream())
                {
                    Serialize(memStream, instance);
                    return memStream.ToArray();
                }
            }
            
            /// <summary>
            /// The message is serialized to an array first because its length must be written
            /// before it. For the 16-byte case, this writes the prefix byte 16 and then the 16
            /// bytes, 17 in all.
            /// </summary>
            public static void SerializeLengthDelimited(Stream stream, ReadData instance)
            {
                byte[] data = ReadData.SerializeToBytes(instance);
                                                                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
                stream.Write(data, 0, data.Length);
            }
            
            /// <summary>
            /// These are plain auto-properties that default to 0. Serialize always writes them, so
            /// a 0 is sent explicitly rather than left out.
            /// </summary>
            public int creature_id { get; set; }
            public int attack { get; set; }
            public int defence { get; set; }
            public int critical { get; set; }
            public int hp { get; set; }
            public int level { get; set; }
            public int plus_level { get; set; }
            public int transcendence_level { get; set; }
        }

        /// <summary>
        /// Holds one duel's data for a blue and a red side. The ReadData lists are repeated fields,
        /// so a side may carry any number of creature entries, including none. The attribute marks
        /// the type for .NET runtime serialization, which is separate from the protobuf encoding
        /// below.
        /// </summary>
        [global::System.Serializable]
        public class WriteData
        {
            /// <summary>
            /// These are the field numbers on the wire, where key byte = number &lt;&lt; 3 | wire
            /// type. So duel_id (1, varint) is 8, blue_nickname (3, length-delimited) is 26, and
            /// blue_read_data (4, length-delimited) is 34.
            /// </summary>
            public const int duel_idFieldID = 1;
            public const int blue_user_idFieldID = 2;
            public const int blue_nicknameFieldID = 3;
            public const int blue_read_dataFieldID = 4;
            public const int red_user_idFieldID = 5;
            public const int red_nicknameFieldID = 6;
            public const int red_read_dataFieldID = 7;
            /// <summary>
            /// Creates a fresh instance and reads the rest of the stream into it as one message.
            /// </summary>
            public static WriteData Deserialize(Stream stream)
            {
                WriteData instance = new WriteData();
                WriteData.Deserialize(stream, instance);
                return instance;
            }
            
            /// <summary>
            /// Creates a fresh instance and reads one length-prefixed WriteData, leaving the stream
            /// positioned just after it.
            /// </summary>
            public static WriteData DeserializeLengthDelimited(Stream stream)
            {
                WriteData instance = new WriteData();
                WriteData.DeserializeLengthDelimited(stream, instance);
                return instance;
            }
            
            /// <summary>
            /// Creates a fresh instance and reads exactly length bytes from the current position
            /// into it.
            /// </summary>
            public static WriteData DeserializeLength(Stream stream, int length)
            {
                WriteData instance = new WriteData();
                WriteData.DeserializeLength(stream, length, instance);
                return instance;
            }
            
            /// <summary>
            /// Wraps the buffer in a MemoryStream and treats the whole array as one unprefixed
            /// message. The wrapper stream is disposed when parsing ends.
            /// </summary>
            public static WriteData Deserialize(byte[] buffer)
            {
                WriteData instance = new WriteData();
                using(var ms = new MemoryStream(buffer))
                WriteData.Deserialize(ms, instance);
                return instance;
            }

            /// <summary>
            /// Reads into an existing instance. Lists already on it are appended to, not cleared.
            /// </summary>
            public static WriteData Deserialize(byte[] buffer, WriteData instance)
            {
                using(var ms = new MemoryStream(buffer))
                WriteData.Deserialize(ms, instance);
                return instance;
            }

            /// <summary>
            /// Parses until the stream reports its end, so the stream must hold nothing after this
            /// message. Null lists are created first so repeated entries can be added. Existing
            /// lists are kept and extended, and scalar fields keep their old values when absent.
            /// </summary>
            public static WriteData Deserialize(Stream stream, WriteData instance)
            {
                if(instance.blue_read_data == null)
                    instance.blue_read_data = new List<ReadData>();
                if(instance.red_read_data == null)
                    instance.red_read_data = new List<ReadData>();
                while (true)
                {
                    // Here -1 is the normal end of an unprefixed message, not an error.
                    int keyByte = stream.ReadByte();
                    if (keyByte == -1)
                        break;
                    
                    // Keys 8, 16 and 40 are varint fields 1, 2 and 5. Keys 26, 34, 50 and 58 are
                    // length-delimited fields 3, 4, 6 and 7; for example, 58 = 7 << 3 | 2.
                    switch((int)keyByte)
                    {
                        case 8:
                            // The long cast keeps the full 64-bit varint, unlike the int user ids,
                            // which keep only the low 32 bits.
                            instance.duel_id = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 16:
                            instance.blue_user_id = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 26:
                            // ReadString reads a varint byte count followed by that many UTF-8
                            // bytes.
                            instance.blue_nickname = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                            continue;
                        case 34:
                            // Each key 34 introduces one ReadData entry carrying its own length
                            // prefix. Entries are appended in stream order, so their order on the
                            // wire becomes the list order.
                            instance.blue_read_data.Add(ReadData.DeserializeLengthDelimited(stream));
                            continue;
                        case 40:
                            instance.red_user_id = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 50:
                            instance.red_nickname = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                            continue;
                        case 58:
                            instance.red_read_data.Add(ReadData.DeserializeLengthDelimited(stream));
                            continue;
                        default:
                        {
                            Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                            uint fieldId = key.Field;
                            if(fieldId == 0)
                                throw new InvalidDataException("Invalid field id: 0, something went wrong in the stream");
                            global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                            continue;
                        }
                    }
                }
                return instance;
            }
            
            /// <summary>
            /// Reads a varint byte count and parses fields up to exactly that position. Unlike
            /// Deserialize, reaching end of stream early throws, and overshooting the limit throws
            /// InvalidOperationException.
            /// </summary>
            public static WriteData DeserializeLengthDelimited(Stream stream, WriteData instance)
            {
                if(instance.blue_read_data == null)
                    instance.blue_read_data = new List<ReadData>();
                if(instance.red_read_data == null)
                    instance.red_read_data = new List<ReadData>();
                // The limit becomes absolute only after the prefix has been read, so it covers the
                // payload alone.
                long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                limit += stream.Position;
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
                        throw new System.IO.EndOfStreamException();
                    
                    switch((int)keyByte)
                    {
                        case 8:
                            instance.duel_id = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 16:
                            instance.blue_user_id = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 26:
                            instance.blue_nickname = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                            continue;
                        case 34:
                            instance.blue_read_data.Add(ReadData.DeserializeLengthDelimited(stream));
                            continue;
                        case 40:
                            instance.red_user_id = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 50:
                            instance.red_nickname = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                            continue;
                        case 58:
                            instance.red_read_data.Add(ReadData.DeserializeLengthDelimited(stream));
                            continue;
                        default:
                        {
                            Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                            uint fieldId = key.Field;
                            if(fieldId == 0)
                                throw new InvalidDataException("Invalid field id: 0, something went wrong in the stream");
                            global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                            continue;
                        }
                    }
                }
                return instance;
            }
            
            /// <summary>
            /// The caller gives the payload length. The loop stops at stream.Position + length, so
            /// any data after the message is left unread for the caller.
            /// </summary>
            public static WriteData DeserializeLength(Stream stream, int length, WriteData instance)
            {
                if(instance.blue_read_data == null)
                    instance.blue_read_data = new List<ReadData>();
                if(instance.red_read_data == null)
                    instance.red_read_data = new List<ReadData>();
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
                        throw new System.IO.EndOfStreamException();
                    
                    switch((int)keyByte)
                    {
                        case 8:
                            instance.duel_id = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 16:
                            instance.blue_user_id = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 26:
                            instance.blue_nickname = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                            continue;
                        case 34:
                            instance.blue_read_data.Add(ReadData.DeserializeLengthDelimited(stream));
                            continue;
                        case 40:
                            instance.red_user_id = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 50:
                            instance.red_nickname = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                            continue;
                        case 58:
                            instance.red_read_data.Add(ReadData.DeserializeLengthDelimited(stream));
                            continue;
                        default:
                        {
                            Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                            uint fieldId = key.Field;
                            if(fieldId == 0)
                                throw new InvalidDataException("Invalid field id: 0, something went wrong in the stream");
                            global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                            continue;
                        }
                    }
                }
                return instance;
            }
            
            /// <summary>
            /// Writes fields in number order with no outer length prefix. Both nicknames are
            /// required: a null one throws ArgumentNullException, by which point the fields before
            /// it are already in the stream, leaving a partial message there. A null list writes
            /// nothing for that side, the same as an empty one.
            /// </summary>
            public static void Serialize(Stream stream, WriteData instance)
            {
                using(var memStream = new MemoryStream(0))
                {
                    stream.WriteByte((byte)8);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.duel_id);
                    stream.WriteByte((byte)16);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.blue_user_id);
                    if(instance.blue_nickname == null)
                        throw new ArgumentNullException("blue_nickname", "Required by proto specification.");
                    stream.WriteByte(26);
                    // WriteBytes emits the byte count as a varint and then the UTF-8 bytes,
                    // matching ReadString on the read side. A three-character ASCII nickname
                    // becomes 26, 3 and then three bytes.
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.blue_nickname));
                    if(instance.blue_read_data != null)
                        foreach(var i in instance.blue_read_data)
                        {
                            stream.WriteByte(34);
                            // The scratch stream is reused for every entry, so it is emptied
                            // first. Otherwise earlier entries' bytes would be counted and written
                            // again.
                            memStream.SetLength(0);
                            ReadData.Serialize(memStream, i);
                            // The length is known only after serializing, because varint sizes
                            // depend on the values. A 16-byte entry is written as 34, 16 and then
                            // the 16 bytes.
                            uint bloblen = (uint)memStream.Length;
                            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, bloblen);
                            // GetBuffer returns the stream's underlying array, which can be longer
                            // than the data, so only bloblen bytes are copied.
                            stream.Write(memStream.GetBuffer(), 0, (int)bloblen);
                        }
                    // Red fields follow all blue fields. The reader accepts keys in any order, but
                    // this writer keeps strict number order.
                    stream.WriteByte((byte)40);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.red_user_id);
                    if(instance.red_nickname == null)
                        throw new ArgumentNullException("red_nickname", "Required by proto specification.");
                    stream.WriteByte(50);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.red_nickname));
                    if(instance.red_read_data != null)
                        foreach(var i in instance.red_read_data)
                        {
                            // Same framing as the blue entries, using key 58 for field 7.
                            stream.WriteByte(58);
                            memStream.SetLength(0);
                            ReadData.Serialize(memStream, i);
                            uint bloblen = (uint)memStream.Length;
                            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, bloblen);
                            stream.Write(memStream.GetBuffer(), 0, (int)bloblen);
                        }
                }
            }
            
            /// <summary>
            /// Collects the unprefixed encoding into an array sized to the bytes written.
            /// </summary>
            public static byte[] SerializeToBytes(WriteData instance)
            {
                using(var memStream = new MemoryStream())
                {
                    Serialize(memStream, instance);
                    return memStream.ToArray();
                }
            }
            
            /// <summary>
            /// Serializes to an array first so the total length can be written as a varint ahead of
            /// the message, which is the form DeserializeLengthDelimited reads back.
            /// </summary>
            public static void SerializeLengthDelimited(Stream stream, WriteData instance)
            {
                byte[] data = WriteData.SerializeToBytes(instance);
                                                                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
                stream.Write(data, 0, data.Length);
            }
            
            public WriteData()
            {
            }
            
            public long duel_id { get; set; }
            public int blue_user_id { get; set; }
            public string blue_nickname { get; set; }
            /// <summary>
            /// Stays null on a new instance until a Deserialize method or a caller sets it.
            /// Serialize accepts null and writes no entries for it.
            /// </summary>
            public List<Request.ReadData> blue_read_data { get; set; }
            public int red_user_id { get; set; }
            public string red_nickname { get; set; }
            public List<Request.ReadData> red_read_data { get; set; }
        }
        /// <summary>
        /// Values are explicit and start at 1. Nothing here reads or writes this enum.
        /// </summary>
        public enum SearchType
        {
            
            Recommendation = 1,
            
            Ranking = 2,
            
            Around = 3,
            
            Naming = 4,
        }

        /// <summary>
        /// Values 1 to 11 are consecutive, then 99 and 100 follow after a gap, so code must not
        /// treat the range as contiguous.
        /// </summary>
        public enum SnsType
        {
            
            FACEBOOK = 1,
            
            GOOGLE = 2,
            
            ZALO = 3,
            
            ZING = 4,
            
            IOS = 5,
            
            PG = 6,
            
            MJ = 7,
            
            QQ = 8,
            
            WECHAT = 9,
            
            NAVER = 10,
            
            GOD = 11,
            
            GUEST = 99,
            
            UNKNOWN = 100,
        }

        /// <summary>
        /// Three explicit values from 1 to 3.
        /// </summary>
        public enum ChatType
        {
            
            GUILD_CHAT = 1,
            
            CHANNEL_CHAT = 2,
            
            GEM_CHAT = 3,
        }
    }
}
