/*
 * Encodes and decodes a four-field message in the protocol buffers wire format: ErrorCode, HostId
 * and Port as varints, and Address as a UTF-8 string. The three stream parsers share one key-byte
 * switch and differ only in where they stop: at end of stream, at a varint length prefix read
 * first, or at a length the caller gives. The byte-array overloads wrap the buffer in a
 * MemoryStream and delegate. Serialize writes the fields in field-number order, and
 * SerializeToBytes and SerializeLengthDelimited build on it.
 */
namespace Internal
{
    [System.Serializable]
    public class JoinServerComplete
    {
        /// <summary>
        /// Stays 0 when the field is absent on read. On write it is always emitted, even when it is
        /// 0.
        /// </summary>
        public int ErrorCode { get; set; }

        public int HostId { get; set; }

        /// <summary>
        /// Optional: it stays null when absent on read and is left out of the output when null.
        /// </summary>
        public string Address { get; set; }

        public int Port { get; set; }

        #region Read/Write

        /// <summary>
        /// Each key byte is the field number shifted left three bits plus the wire type:
        /// 1&lt;&lt;3|0 = 8, 2&lt;&lt;3|0 = 16, 3&lt;&lt;3|2 = 26 and 4&lt;&lt;3|0 = 32.
        /// </summary>
        public const int ErrorCodeFieldID = 1;

        public const int HostIdFieldID = 2;

        public const int AddressFieldID = 3;

        public const int PortFieldID = 4;

        public JoinServerComplete()
        {
        }

        /// <summary>
        /// Consumes the stream to its end, so the stream must hold exactly one message.
        /// </summary>
        public static JoinServerComplete Deserialize(global::System.IO.Stream stream)
        {
            JoinServerComplete ret = new JoinServerComplete();
            JoinServerComplete.Deserialize(stream, ret);
            return ret;
        }

        public static JoinServerComplete DeserializeLengthDelimited(global::System.IO.Stream stream)
        {
            JoinServerComplete ret = new JoinServerComplete();
            JoinServerComplete.DeserializeLengthDelimited(stream, ret);
            return ret;
        }

        public static JoinServerComplete DeserializeLength(global::System.IO.Stream stream, int length)
        {
            JoinServerComplete ret = new JoinServerComplete();
            JoinServerComplete.DeserializeLength(stream, length, ret);
            return ret;
        }

        public static JoinServerComplete Deserialize(byte[] buffer)
        {
            JoinServerComplete ret = new JoinServerComplete();
            using (var ms = new global::System.IO.MemoryStream(buffer))
                JoinServerComplete.Deserialize(ms, ret);
            return ret;
        }

        /// <summary>
        /// Only fields present in the buffer are assigned, and the rest of the instance stays as
        /// the caller passed it.
        /// </summary>
        public static JoinServerComplete Deserialize(byte[] buffer, JoinServerComplete instance)
        {
            using (var ms = new global::System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        public static JoinServerComplete Deserialize(global::System.IO.Stream stream, JoinServerComplete instance)
        {
            while (true)
            {
                // A -1 from ReadByte is the only exit, so the end of the message must coincide
                // with the end of the stream.
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    break;

                switch (keyByte)
                {
                    case 8:
                        // The varint is read as an unsigned 64-bit value and cast to int, which
                        // keeps the low 32 bits. A negative ErrorCode, written as ten
                        // sign-extended bytes, comes back as the same negative number.
                        instance.ErrorCode = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 16:
                        instance.HostId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 26:
                        // A length-delimited value: a varint byte count, then that many UTF-8
                        // bytes.
                        instance.Address = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                        continue;
                    case 32:
                        instance.Port = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                }

                // Key bytes not matched above are fully decoded and their values skipped. This
                // covers unknown fields and known fields sent with a different wire type.
                global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                uint field = key.Field;
                if (field != 0u)
                {
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                }
                else
                {
                    // Field number 0 is invalid in the wire format, so it points to corrupt or
                    // misaligned data rather than an unknown field.
                    throw new global::System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
                }
            }
            return instance;
        }

        public static JoinServerComplete DeserializeLengthDelimited(global::System.IO.Stream stream, JoinServerComplete instance)
        {
            // The absolute end is the prefix value plus the position after the prefix. For
            // example, a prefix of 10 that ends at position 2 gives a limit of 12.
            long limit = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while (true)
            {
                if (stream.Position >= limit)
                {
                    // Equality is the only clean exit. Overshooting means the last value crossed
                    // the declared boundary.
                    if (stream.Position == limit)
                        break;
                    else
                        throw new global::System.InvalidOperationException("Read past max limit");
                }
                int keyByte = stream.ReadByte();
                // Reaching end of stream before limit means the message was truncated.
                if (keyByte == -1)
                    throw new global::System.IO.EndOfStreamException();

                switch (keyByte)
                {
                    case 8:
                        instance.ErrorCode = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 16:
                        instance.HostId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 26:
                        instance.Address = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                        continue;
                    case 32:
                        instance.Port = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                }

                global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                uint field = key.Field;
                if (field != 0u)
                {
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                }
                else
                {
                    throw new global::System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
                }
            }
            return instance;
        }

        public static JoinServerComplete DeserializeLength(global::System.IO.Stream stream, int length, JoinServerComplete instance)
        {
            // The caller supplies the byte count, so no prefix is read, but the stream must still
            // report Position.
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
                        instance.ErrorCode = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 16:
                        instance.HostId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 26:
                        instance.Address = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                        continue;
                    case 32:
                        instance.Port = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                }

                global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                uint field = key.Field;
                if (field != 0u)
                {
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                }
                else
                {
                    throw new global::System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
                }
            }
            return instance;
        }

        public static void Serialize(global::System.IO.Stream stream, JoinServerComplete instance)
        {
            using (var ms = new global::System.IO.MemoryStream(0))
            {

                // Each field is a key byte followed by its value. Casting to ulong sign-extends
                // negative ints, so -1 takes ten varint bytes.
                stream.WriteByte(8);
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.ErrorCode);

                stream.WriteByte(16);
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.HostId);

                // Omitting the key when Address is null keeps the field absent, so a reader's
                // Address also stays null.
                if (instance.Address != null)
                {
                    stream.WriteByte(26);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.Address));
                }

                stream.WriteByte(32);
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Port);

            }
        }

        /// <summary>
        /// Collects Serialize output in a MemoryStream and returns a copy of its bytes.
        /// </summary>
        public static byte[] SerializeToBytes(JoinServerComplete instance)
        {
            using (var ms = new global::System.IO.MemoryStream())
            {
                JoinServerComplete.Serialize(ms, instance);
                return ms.ToArray();
            }
        }

        public static void SerializeLengthDelimited(global::System.IO.Stream stream, JoinServerComplete instance)
        {
            // Example: ErrorCode 0, HostId 1, no Address and Port 80 give 8,0,16,1,32,80. That is
            // six bytes, since 80 fits in one varint byte, so a prefix of 6 is written first.
            byte[] data = JoinServerComplete.SerializeToBytes(instance);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
            stream.Write(data, 0, data.Length);
        }

        #endregion

    }

}
