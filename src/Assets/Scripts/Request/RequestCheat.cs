/*
 * Decodes a request made of a cheat type, a value and a set of level and option fields from the
 * protocol buffer wire format using SilentOrbit's ProtocolParser. The no-instance and byte-array
 * overloads create an instance or a MemoryStream and delegate to the stream readers. Deserialize
 * consumes keys until the stream ends. DeserializeLengthDelimited first reads a uint32 byte count,
 * stops at that boundary and rejects data that runs past it. Both readers match single-byte keys
 * for fields up to 15 directly and decode multi-byte keys for fields 20 and 21.
 */
namespace creatures
{
public partial class Request {
    
    [global::System.Serializable]
    public partial class Cheat {
        
        /// <summary>
        /// Field numbers up to 15 produce one-byte keys (number times eight), so fields 10 to 14
        /// become key bytes 80, 88, 96, 104 and 112.
        /// </summary>
        public const int typeFieldID = 1;
        public const int valueFieldID = 2;
        public const int creature_levelFieldID = 10;
        public const int upgrade_levelFieldID = 11;
        public const int skill_levelFieldID = 12;
        public const int transcendence_levelFieldID = 13;
        public const int skill_upgrade_levelFieldID = 14;
        /// <summary>
        /// Fields 20 and 21 exceed 15, so their keys take two bytes: 20 * 8 = 160 encodes as 0xA0
        /// 0x01, and 21 * 8 = 168 as 0xA8 0x01.
        /// </summary>
        public const int item_levelFieldID = 20;
        public const int option_data_idFieldID = 21;
        
        public Cheat() {
        }
        
        public static Request.Cheat Deserialize(global::System.IO.Stream stream) {
            Request.Cheat result = new Request.Cheat();
            Deserialize(stream, result);
            return result;
        }
        
        public static Request.Cheat DeserializeLengthDelimited(global::System.IO.Stream stream) {
            Request.Cheat result = new Request.Cheat();
            DeserializeLengthDelimited(stream, result);
            return result;
        }
        
        public static Request.Cheat DeserializeLength(global::System.IO.Stream stream, int length) {
            Request.Cheat result = new Request.Cheat();
            DeserializeLength(stream, length, result);
            return result;
        }
        
        /// <summary>
        /// Reads the entire array as one message into a new instance.
        /// </summary>
        public static Request.Cheat Deserialize(byte[] buffer) {
            Request.Cheat result = new Request.Cheat();
            using (global::System.IO.MemoryStream memoryStream = new global::System.IO.MemoryStream(buffer)) {
                Deserialize((global::System.IO.Stream)memoryStream, result);
            }
            return result;
        }
        
        /// <summary>
        /// Decodes into an existing instance, changing only the fields present in the buffer.
        /// </summary>
        public static Request.Cheat Deserialize(byte[] buffer, Request.Cheat instance) {
            using (global::System.IO.MemoryStream memoryStream = new global::System.IO.MemoryStream(buffer)) {
                Deserialize((global::System.IO.Stream)memoryStream, instance);
            }
            return instance;
        }
        
        /// <summary>
        /// Keeps reading until the stream ends, so the stream must contain only this message.
        /// </summary>
        public static Request.Cheat Deserialize(global::System.IO.Stream stream, Request.Cheat instance) {
            while (true) {
                int keyByte = stream.ReadByte();
                if (keyByte == -1) {
                    break;
                }
                switch (keyByte) {
                case 8:
                    // The varint is narrowed to int and then cast to the enum. A number that
                    // matches no declared member is still stored as it is.
                    instance.type = (Request.Cheat.CheatType)(int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                    continue;
                case 16:
                    // A later occurrence of the same key overwrites this value.
                    instance.value = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                    continue;
                case 80:
                    instance.creature_level = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                    continue;
                case 88:
                    instance.upgrade_level = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                    continue;
                case 96:
                    instance.skill_level = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                    continue;
                case 104:
                    instance.transcendence_level = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                    continue;
                case 112:
                    instance.skill_upgrade_level = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                    continue;
                }
                // Bytes not matched above start a key that can span several bytes. ReadKey
                // consumes the rest and splits it into field number and wire type.
                global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                // These cases are field numbers, not key bytes; a key of 0xA0 0x01 decodes to
                // field 20.
                switch (key.Field) {
                case 0:
                    throw new global::System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
                case 20:
                    // item_level is taken only when the key carries the varint wire type.
                    if (key.WireType != global::SilentOrbit.ProtocolBuffers.Wire.Varint) {
                        break;
                    }
                    instance.item_level = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                    continue;
                case 21:
                    if (key.WireType != global::SilentOrbit.ProtocolBuffers.Wire.Varint) {
                        break;
                    }
                    instance.option_data_id = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                    continue;
                default:
                    // Unknown fields are skipped by their wire type so later fields can still be
                    // read.
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                    break;
                }
            }
            return instance;
        }
        
        public static Request.Cheat DeserializeLengthDelimited(global::System.IO.Stream stream, Request.Cheat instance) {
            // Reads the uint32 byte count and turns it into the absolute end position of the
            // message, which requires a stream that supports Position.
            long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while (true) {
                // Ending exactly at the limit is success. Ending past it means the last field's
                // value overran the declared length.
                if (stream.Position >= limit) {
                    if (stream.Position == limit) {
                        break;
                    }
                    throw new global::System.InvalidOperationException("Read past max limit");
                }
                int keyByte = stream.ReadByte();
                // End of stream before the limit means the frame is shorter than its prefix
                // claims.
                if (keyByte == -1) {
                    throw new global::System.IO.EndOfStreamException();
                }
                switch (keyByte) {
                case 8:
                    instance.type = (Request.Cheat.CheatType)(int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                    continue;
                case 16:
                    instance.value = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                    continue;
                case 80:
                    instance.creature_level = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                    continue;
                case 88:
                    instance.upgrade_level = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                    continue;
                case 96:
                    instance.skill_level = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                    continue;
                case 104:
                    instance.transcendence_level = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                    continue;
                case 112:
                    instance.skill_upgrade_level = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                    continue;
                }
                global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                switch (key.Field) {
                case 0:
                    throw new global::System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
                case 20:
                    if (key.WireType != global::SilentOrbit.ProtocolBuffers.Wire.Varint) {
                        break;
                    }
                    instance.item_level = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                    continue;
                case 21:
                    if (key.WireType != global::SilentOrbit.ProtocolBuffers.Wire.Varint) {
                        break;
                    }
                    instance.option_data_id = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                    continue;
                default:
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                    break;
                }
            }
            return instance;
        }
    }
}
}
