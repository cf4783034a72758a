/*
 * Reads and writes a one-field message in the protocol buffers wire format, holding a UTF-8
 * ProtocolVersion string. The stream-plus-instance Deserialize overloads do the parsing, and the
 * other Deserialize overloads create an instance or wrap a buffer in a MemoryStream, then delegate
 * to them. Deserialize reads to the end of the stream, DeserializeLengthDelimited first reads a
 * varint byte count, and DeserializeLength takes the count from the caller. Serialize writes the
 * field directly, SerializeToBytes buffers that output, and SerializeLengthDelimited prefixes the
 * buffer with its length.
 */
namespace Internal
{
    [System.Serializable]
    public class Connect
    {

        /// <summary>
        /// Required on write, since Serialize throws if it is null; deserializing a message without
        /// field 1 still leaves it null.
        /// </summary>
        public string ProtocolVersion { get; set; }

        #region Read/Write

        /// <summary>
        /// Field number 1 combined with wire type 2 (length-delimited) gives the key byte (1
        /// &lt;&lt; 3) | 2 = 10 that the parsers match.
        /// </summary>
        public const int ProtocolVersionFieldID = 1;

        public Connect()
        {
        }

        public static Connect Deserialize(global::System.IO.Stream stream)
        {
            Connect ret = new Connect();
            Connect.Deserialize(stream, ret);
            return ret;
        }

        public static Connect DeserializeLengthDelimited(global::System.IO.Stream stream)
        {
            Connect ret = new Connect();
            Connect.DeserializeLengthDelimited(stream, ret);
            return ret;
        }

        public static Connect DeserializeLength(global::System.IO.Stream stream, int length)
        {
            Connect ret = new Connect();
            Connect.DeserializeLength(stream, length, ret);
            return ret;
        }

        public static Connect Deserialize(byte[] buffer)
        {
            Connect ret = new Connect();
            using (var ms = new global::System.IO.MemoryStream(buffer))
                Connect.Deserialize(ms, ret);
            return ret;
        }

        /// <summary>
        /// Fills a caller-supplied instance, so a property whose field is absent from the buffer
        /// keeps its previous value.
        /// </summary>
        public static Connect Deserialize(byte[] buffer, Connect instance)
        {
            using (var ms = new global::System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        public static Connect Deserialize(global::System.IO.Stream stream, Connect instance)
        {
            // Keys are read until the stream reports its end, so all remaining bytes are treated
            // as one message and no length prefix is expected.
            while (true)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    break;

                switch (keyByte)
                {
                    // Key byte 10 is handled directly, and ReadString reads a varint length
                    // followed by that many UTF-8 bytes. A repeated field overwrites the earlier
                    // value.
                    case 10:
                        instance.ProtocolVersion = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                        continue;
                }

                // Any other byte starts a key that may span more bytes. ReadKey finishes decoding
                // it so that SkipKey can jump over its value by wire type, which leaves unknown
                // fields ignored.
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

        public static Connect DeserializeLengthDelimited(global::System.IO.Stream stream, Connect instance)
        {
            // The prefix counts the message bytes after itself, so adding the position after the
            // prefix gives the absolute end. For example, a prefix of 5 that ends at position 1
            // gives a limit of 6. The stream must support Position.
            long limit = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while (true)
            {
                // Stopping exactly at limit is the normal end. A value that ran past limit is
                // caught only after it was read, and then the method throws.
                if (stream.Position >= limit)
                {
                    if (stream.Position == limit)
                        break;
                    else
                        throw new global::System.InvalidOperationException("Read past max limit");
                }
                int keyByte = stream.ReadByte();
                // Inside the declared length, end of stream means truncated data, unlike the
                // unbounded Deserialize, where -1 ends the loop.
                if (keyByte == -1)
                    throw new global::System.IO.EndOfStreamException();

                switch (keyByte)
                {
                    case 10:
                        instance.ProtocolVersion = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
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

        public static Connect DeserializeLength(global::System.IO.Stream stream, int length, Connect instance)
        {
            // Same bounded loop as the length-delimited form, but the byte count comes from the
            // caller.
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
                    case 10:
                        instance.ProtocolVersion = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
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

        public static void Serialize(global::System.IO.Stream stream, Connect instance)
        {
            using (var ms = new global::System.IO.MemoryStream(0))
            {
                // The check runs before any write, so a null value throws without leaving a
                // partial message on the stream.
                if (instance.ProtocolVersion == null)
                    throw new global::System.ArgumentNullException("ProtocolVersion", "Required by proto specification.");

                // The field is written even for an empty string, as key 10 followed by the length
                // and the UTF-8 bytes.
                stream.WriteByte(10);
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.ProtocolVersion));
            }
        }

        public static byte[] SerializeToBytes(Connect instance)
        {
            using (var ms = new global::System.IO.MemoryStream())
            {
                Connect.Serialize(ms, instance);
                return ms.ToArray();
            }
        }

        public static void SerializeLengthDelimited(global::System.IO.Stream stream, Connect instance)
        {
            // The length must be known before the data is written, so the message is serialized to
            // bytes first. For example, "1.0" gives 10, 3 and three character bytes, so a prefix
            // of 5 goes ahead of them.
            byte[] data = Connect.SerializeToBytes(instance);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
            stream.Write(data, 0, data.Length);
        }

        #endregion

    }

}
