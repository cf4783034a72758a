/*
 * Carries a guest request with a numeric user id and a string id, and converts it to and from the
 * protocol buffer wire format via SilentOrbit's ProtocolParser. The readers come in three forms:
 * read to end of stream, read a uint32 length prefix and stop at that boundary, or stop after a
 * length the caller gives. The byte-array and no-instance overloads create a MemoryStream or a new
 * object and delegate. Serialize and SerializeLengthDelimited produce the matching unframed and
 * framed layouts.
 */
namespace creatures
{
public partial class Request {
    
    [global::System.Serializable]
    public class Guest {
        
        /// <summary>
        /// Field 1 is a varint (key byte 8), and field 2 is a length-delimited string (key byte 2 *
        /// 8 + 2 = 18).
        /// </summary>
        public const int base_user_idFieldID = 1;
        public const int sns_idFieldID = 2;
        
        public Guest() {
        }
        
        public static Request.Guest Deserialize(global::System.IO.Stream stream) {
            Request.Guest result = new Request.Guest();
            Deserialize(stream, result);
            return result;
        }
        
        public static Request.Guest DeserializeLengthDelimited(global::System.IO.Stream stream) {
            Request.Guest result = new Request.Guest();
            DeserializeLengthDelimited(stream, result);
            return result;
        }
        
        public static Request.Guest DeserializeLength(global::System.IO.Stream stream, int length) {
            Request.Guest result = new Request.Guest();
            DeserializeLength(stream, length, result);
            return result;
        }
        
        /// <summary>
        /// The array is treated as one complete message and read to its end.
        /// </summary>
        public static Request.Guest Deserialize(byte[] buffer) {
            Request.Guest result = new Request.Guest();
            using (global::System.IO.MemoryStream memoryStream = new global::System.IO.MemoryStream(buffer)) {
                Deserialize((global::System.IO.Stream)memoryStream, result);
            }
            return result;
        }
        
        public static Request.Guest Deserialize(byte[] buffer, Request.Guest instance) {
            using (global::System.IO.MemoryStream memoryStream = new global::System.IO.MemoryStream(buffer)) {
                Deserialize((global::System.IO.Stream)memoryStream, instance);
            }
            return instance;
        }
        
        /// <summary>
        /// Unmatched keys are decoded in full and skipped, so fields this class does not know are
        /// ignored. A repeated key overwrites the earlier value.
        /// </summary>
        public static Request.Guest Deserialize(global::System.IO.Stream stream, Request.Guest instance) {
            while (true) {
                int keyByte = stream.ReadByte();
                if (keyByte == -1) {
                    break;
                }
                switch (keyByte) {
                case 8:
                    instance.base_user_id = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                    continue;
                case 18:
                    // The string arrives as a length-delimited value: a byte count followed by its
                    // UTF-8 bytes, matching what Serialize writes.
                    instance.sns_id = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                    continue;
                }
                global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                if (key.Field == 0u) {
                    throw new global::System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
                }
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            }
            return instance;
        }
        
        public static Request.Guest DeserializeLengthDelimited(global::System.IO.Stream stream, Request.Guest instance) {
            // The prefix gives the message size, and adding Position turns it into an absolute
            // end; for example, prefix 4 at Position 20 gives limit 24.
            long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while (true) {
                // Stopping exactly at the limit ends the message. Going beyond it means a field
                // value crossed the frame boundary.
                if (stream.Position >= limit) {
                    if (stream.Position == limit) {
                        break;
                    }
                    throw new global::System.InvalidOperationException("Read past max limit");
                }
                int keyByte = stream.ReadByte();
                // Running out of data before the limit means a truncated frame.
                if (keyByte == -1) {
                    throw new global::System.IO.EndOfStreamException();
                }
                switch (keyByte) {
                case 8:
                    instance.base_user_id = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                    continue;
                case 18:
                    instance.sns_id = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                    continue;
                }
                global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                if (key.Field == 0u) {
                    throw new global::System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
                }
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            }
            return instance;
        }
        
        public static Request.Guest DeserializeLength(global::System.IO.Stream stream, int length, Request.Guest instance) {
            // The caller supplies the length, which must match the bytes that belong to this
            // message.
            long limit = stream.Position + length;
            while (true) {
                if (stream.Position >= limit) {
                    if (stream.Position == limit) {
                        break;
                    }
                    throw new global::System.InvalidOperationException("Read past max limit");
                }
                int keyByte = stream.ReadByte();
                if (keyByte == -1) {
                    throw new global::System.IO.EndOfStreamException();
                }
                switch (keyByte) {
                case 8:
                    instance.base_user_id = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                    continue;
                case 18:
                    instance.sns_id = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                    continue;
                }
                global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                if (key.Field == 0u) {
                    throw new global::System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
                }
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            }
            return instance;
        }
        
        /// <summary>
        /// base_user_id is always written. A null sns_id is omitted, so it reads back as null on a
        /// fresh instance, while an empty string is written as key 18 with length 0 and reads back
        /// as empty.
        /// </summary>
        public static void Serialize(global::System.IO.Stream stream, Request.Guest instance) {
            using (new global::System.IO.MemoryStream(0)) {
                stream.WriteByte((byte)8);
                // Negative ids are sign-extended to ten varint bytes and restored by the int cast
                // on read.
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.base_user_id);
                if (instance.sns_id != null) {
                    stream.WriteByte((byte)18);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.sns_id));
                }
            }
        }
        
        /// <summary>
        /// Returns the unframed message bytes.
        /// </summary>
        public static byte[] SerializeToBytes(Request.Guest instance) {
            using (global::System.IO.MemoryStream memoryStream = new global::System.IO.MemoryStream()) {
                Serialize(memoryStream, instance);
                return memoryStream.ToArray();
            }
        }
        
        /// <summary>
        /// Writes the byte count as a uint32 varint before the message, the frame
        /// DeserializeLengthDelimited reads.
        /// </summary>
        public static void SerializeLengthDelimited(global::System.IO.Stream stream, Request.Guest instance) {
            byte[] bytes = SerializeToBytes(instance);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)bytes.Length);
            stream.Write(bytes, 0, bytes.Length);
        }
        
        public int base_user_id { get; set; }
        
        public string sns_id { get; set; }
    }
}
}
