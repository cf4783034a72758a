/*
 * Encodes and decodes a purchase request with a shop item id, a popup sequence number and an
 * optional test_mode string in the protocol buffer wire format, using SilentOrbit's
 * ProtocolParser. Serialize writes the three fields in field order. The readers accept them in any
 * order, skip unknown fields and reject field 0. Reading runs to end of stream, to a uint32 length
 * prefix, or to a length the caller gives. The length-bounded forms throw if the data ends early
 * or a field overruns the bound.
 */
namespace creatures
{
public partial class Request {
    
    [global::System.Serializable]
    public class MyCardBuyInfo {
        
        /// <summary>
        /// Key bytes derive from these numbers: 1 * 8 + 0 = 8 and 2 * 8 + 0 = 16 for the varint
        /// ints, and 3 * 8 + 2 = 26 for the length-delimited test_mode string.
        /// </summary>
        public const int shop_data_idFieldID = 1;
        public const int popup_seqFieldID = 2;
        public const int test_modeFieldID = 3;
        
        public MyCardBuyInfo() {
        }
        
        public static Request.MyCardBuyInfo Deserialize(global::System.IO.Stream stream) {
            Request.MyCardBuyInfo result = new Request.MyCardBuyInfo();
            Deserialize(stream, result);
            return result;
        }
        
        public static Request.MyCardBuyInfo DeserializeLengthDelimited(global::System.IO.Stream stream) {
            Request.MyCardBuyInfo result = new Request.MyCardBuyInfo();
            DeserializeLengthDelimited(stream, result);
            return result;
        }
        
        public static Request.MyCardBuyInfo DeserializeLength(global::System.IO.Stream stream, int length) {
            Request.MyCardBuyInfo result = new Request.MyCardBuyInfo();
            DeserializeLength(stream, length, result);
            return result;
        }
        
        /// <summary>
        /// Reads the array as one whole message into a new instance.
        /// </summary>
        public static Request.MyCardBuyInfo Deserialize(byte[] buffer) {
            Request.MyCardBuyInfo result = new Request.MyCardBuyInfo();
            using (global::System.IO.MemoryStream memoryStream = new global::System.IO.MemoryStream(buffer)) {
                Deserialize((global::System.IO.Stream)memoryStream, result);
            }
            return result;
        }
        
        /// <summary>
        /// Fills an existing instance, and fields missing from the buffer keep their previous
        /// values.
        /// </summary>
        public static Request.MyCardBuyInfo Deserialize(byte[] buffer, Request.MyCardBuyInfo instance) {
            using (global::System.IO.MemoryStream memoryStream = new global::System.IO.MemoryStream(buffer)) {
                Deserialize((global::System.IO.Stream)memoryStream, instance);
            }
            return instance;
        }
        
        /// <summary>
        /// Loops until end of stream, so no other data may follow the message in the stream.
        /// </summary>
        public static Request.MyCardBuyInfo Deserialize(global::System.IO.Stream stream, Request.MyCardBuyInfo instance) {
            while (true) {
                int keyByte = stream.ReadByte();
                if (keyByte == -1) {
                    break;
                }
                switch (keyByte) {
                case 8:
                    instance.shop_data_id = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                    continue;
                case 16:
                    instance.popup_seq = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                    continue;
                case 26:
                    // If the string field appears twice, the later value is kept.
                    instance.test_mode = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                    continue;
                }
                // A byte that matched no known key starts a general key, decoded in full so
                // SkipKey can step over its value.
                global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                // Field number 0 never occurs in valid data and means the reader has lost its
                // place.
                if (key.Field == 0u) {
                    throw new global::System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
                }
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            }
            return instance;
        }
        
        public static Request.MyCardBuyInfo DeserializeLengthDelimited(global::System.IO.Stream stream, Request.MyCardBuyInfo instance) {
            // The uint32 prefix plus the current Position gives the absolute end; for example,
            // prefix 9 at Position 3 gives limit 12.
            long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while (true) {
                // Stopping exactly at the limit ends the message. Overshooting it means the final
                // field extended into bytes beyond this frame.
                if (stream.Position >= limit) {
                    if (stream.Position == limit) {
                        break;
                    }
                    throw new global::System.InvalidOperationException("Read past max limit");
                }
                int keyByte = stream.ReadByte();
                // End of stream inside the frame is an error here, unlike in the unbounded
                // Deserialize.
                if (keyByte == -1) {
                    throw new global::System.IO.EndOfStreamException();
                }
                switch (keyByte) {
                case 8:
                    instance.shop_data_id = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                    continue;
                case 16:
                    instance.popup_seq = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                    continue;
                case 26:
                    instance.test_mode = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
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
        
        public static Request.MyCardBuyInfo DeserializeLength(global::System.IO.Stream stream, int length, Request.MyCardBuyInfo instance) {
            // The caller supplies the length, and the stream must support Position.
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
                    instance.shop_data_id = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                    continue;
                case 16:
                    instance.popup_seq = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                    continue;
                case 26:
                    instance.test_mode = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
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
        /// shop_data_id and popup_seq are always written, even when 0, and test_mode only when not
        /// null. For example, 3, 1 and null encode as the four bytes 8 3 16 1.
        /// </summary>
        public static void Serialize(global::System.IO.Stream stream, Request.MyCardBuyInfo instance) {
            using (new global::System.IO.MemoryStream(0)) {
                stream.WriteByte((byte)8);
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.shop_data_id);
                stream.WriteByte((byte)16);
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.popup_seq);
                if (instance.test_mode != null) {
                    stream.WriteByte((byte)26);
                    // The string is encoded as UTF-8 and written with its byte count, so the ASCII
                    // string "ab" becomes 26 2 followed by its two bytes.
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.test_mode));
                }
            }
        }
        
        /// <summary>
        /// Returns the message bytes without a length prefix.
        /// </summary>
        public static byte[] SerializeToBytes(Request.MyCardBuyInfo instance) {
            using (global::System.IO.MemoryStream memoryStream = new global::System.IO.MemoryStream()) {
                Serialize(memoryStream, instance);
                return memoryStream.ToArray();
            }
        }
        
        /// <summary>
        /// Writes the length prefix that DeserializeLengthDelimited reads back to bound the
        /// message.
        /// </summary>
        public static void SerializeLengthDelimited(global::System.IO.Stream stream, Request.MyCardBuyInfo instance) {
            byte[] bytes = SerializeToBytes(instance);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)bytes.Length);
            stream.Write(bytes, 0, bytes.Length);
        }
        
        public int shop_data_id { get; set; }
        
        public int popup_seq { get; set; }
        
        /// <summary>
        /// Wire field 3; null means the field is absent from the serialized message.
        /// </summary>
        public string test_mode { get; set; }
    }
}
}
