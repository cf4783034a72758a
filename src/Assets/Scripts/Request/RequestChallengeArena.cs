/*
 * Carries three integer counters for a request and converts them to and from the protocol buffer
 * wire format with SilentOrbit's ProtocolParser. The stream-based Deserialize reads keys until the
 * stream ends. DeserializeLengthDelimited and DeserializeLength stop at a byte limit and check
 * that no field crossed it. The byte-array and no-instance overloads only create a MemoryStream or
 * a new instance and hand off to those readers. Serialize writes all three fields unconditionally,
 * and reading its output back through Deserialize restores the same values.
 */
namespace creatures
{
public partial class Request {
    
    [global::System.Serializable]
    public class ChallengeArena {
        
        /// <summary>
        /// Wire field numbers. Each key byte is the field number times eight plus wire type 0,
        /// giving 8, 16 and 24 for these varint fields.
        /// </summary>
        public const int wave_countFieldID = 1;
        public const int kill_countFieldID = 2;
        public const int rank_pointFieldID = 3;
        
        public ChallengeArena() {
        }
        
        /// <summary>
        /// Reads the whole stream as one message into a new instance.
        /// </summary>
        public static Request.ChallengeArena Deserialize(global::System.IO.Stream stream) {
            Request.ChallengeArena result = new Request.ChallengeArena();
            Deserialize(stream, result);
            return result;
        }
        
        public static Request.ChallengeArena DeserializeLengthDelimited(global::System.IO.Stream stream) {
            Request.ChallengeArena result = new Request.ChallengeArena();
            DeserializeLengthDelimited(stream, result);
            return result;
        }
        
        public static Request.ChallengeArena DeserializeLength(global::System.IO.Stream stream, int length) {
            Request.ChallengeArena result = new Request.ChallengeArena();
            DeserializeLength(stream, length, result);
            return result;
        }
        
        /// <summary>
        /// Wraps the buffer in a MemoryStream so the whole array is read as one message; the stream
        /// is disposed once reading ends.
        /// </summary>
        public static Request.ChallengeArena Deserialize(byte[] buffer) {
            Request.ChallengeArena result = new Request.ChallengeArena();
            using (global::System.IO.MemoryStream memoryStream = new global::System.IO.MemoryStream(buffer)) {
                Deserialize((global::System.IO.Stream)memoryStream, result);
            }
            return result;
        }
        
        /// <summary>
        /// Fills the given instance, and fields not present in the buffer keep their current
        /// values.
        /// </summary>
        public static Request.ChallengeArena Deserialize(byte[] buffer, Request.ChallengeArena instance) {
            using (global::System.IO.MemoryStream memoryStream = new global::System.IO.MemoryStream(buffer)) {
                Deserialize((global::System.IO.Stream)memoryStream, instance);
            }
            return instance;
        }
        
        /// <summary>
        /// Each known key byte is matched directly and its varint is cast to int. A repeated key
        /// overwrites the earlier value, so the last occurrence wins.
        /// </summary>
        public static Request.ChallengeArena Deserialize(global::System.IO.Stream stream, Request.ChallengeArena instance) {
            while (true) {
                int keyByte = stream.ReadByte();
                if (keyByte == -1) {
                    break;
                }
                switch (keyByte) {
                case 8:
                    instance.wave_count = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                    continue;
                case 16:
                    instance.kill_count = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                    continue;
                case 24:
                    instance.rank_point = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                    continue;
                }
                // Any other byte starts a key that may span several bytes. It is decoded fully so
                // SkipKey knows how many bytes the unknown field occupies.
                global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                // Field 0 cannot occur in valid data, so reaching it means the reader is out of
                // step with the stream.
                if (key.Field == 0u) {
                    throw new global::System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
                }
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            }
            return instance;
        }
        
        public static Request.ChallengeArena DeserializeLengthDelimited(global::System.IO.Stream stream, Request.ChallengeArena instance) {
            // The uint32 prefix is turned into an absolute end position; for example, prefix 6
            // read with Position then at 10 gives limit 16.
            long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while (true) {
                // Stopping exactly at the limit ends the message. Being beyond it means the last
                // field ran into the following bytes.
                if (stream.Position >= limit) {
                    if (stream.Position == limit) {
                        break;
                    }
                    throw new global::System.InvalidOperationException("Read past max limit");
                }
                int keyByte = stream.ReadByte();
                // End of stream before the limit means a truncated frame rather than a normal end.
                if (keyByte == -1) {
                    throw new global::System.IO.EndOfStreamException();
                }
                switch (keyByte) {
                case 8:
                    instance.wave_count = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                    continue;
                case 16:
                    instance.kill_count = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                    continue;
                case 24:
                    instance.rank_point = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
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
        
        public static Request.ChallengeArena DeserializeLength(global::System.IO.Stream stream, int length, Request.ChallengeArena instance) {
            // Same loop as DeserializeLengthDelimited, but the caller supplies the length instead
            // of it being read from the stream. The stream must support Position.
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
                    instance.wave_count = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                    continue;
                case 16:
                    instance.kill_count = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                    continue;
                case 24:
                    instance.rank_point = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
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
        /// Writes all three fields, zeros included. Small values take six bytes in total: for
        /// example, 2, 5 and 100 encode as 8 2 16 5 24 100.
        /// </summary>
        public static void Serialize(global::System.IO.Stream stream, Request.ChallengeArena instance) {
            using (new global::System.IO.MemoryStream(0)) {
                stream.WriteByte((byte)8);
                // A negative count is sign-extended to ten varint bytes, and the int cast on the
                // read side restores it.
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.wave_count);
                stream.WriteByte((byte)16);
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.kill_count);
                stream.WriteByte((byte)24);
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.rank_point);
            }
        }
        
        /// <summary>
        /// Returns the serialized bytes without any length prefix.
        /// </summary>
        public static byte[] SerializeToBytes(Request.ChallengeArena instance) {
            using (global::System.IO.MemoryStream memoryStream = new global::System.IO.MemoryStream()) {
                Serialize(memoryStream, instance);
                return memoryStream.ToArray();
            }
        }
        
        /// <summary>
        /// Prefixes the message with its byte count so DeserializeLengthDelimited can stop at the
        /// right position.
        /// </summary>
        public static void SerializeLengthDelimited(global::System.IO.Stream stream, Request.ChallengeArena instance) {
            byte[] bytes = SerializeToBytes(instance);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)bytes.Length);
            stream.Write(bytes, 0, bytes.Length);
        }
        
        public int wave_count {
            get;
            set;
        }
        
        public int kill_count {
            get;
            set;
        }
        
        public int rank_point {
            get;
            set;
        }
    }
}
}
