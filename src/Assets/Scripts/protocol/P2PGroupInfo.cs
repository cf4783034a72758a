/*
 * Encodes and decodes a message of four integers, GroupId, JoinedUser, OutUsers and MemberCount,
 * each as a varint with field numbers 1 to 4 in the protocol buffers wire format. The three stream
 * parsers share one key switch and differ only in where they stop: at end of stream, at a varint
 * length prefix read first, or at a length given by the caller. The byte-array overloads wrap a
 * MemoryStream around the buffer and call them. Serialize writes all four fields every time, so a
 * round trip reproduces each value, zeros included.
 */
namespace Internal
{
    [System.Serializable]
    public class P2PGroupInfo
    {
        /// <summary>
        /// Is 0 after construction and stays 0 if field 1 is missing from the input.
        /// </summary>
        public int GroupId { get; set; }

        public int JoinedUser { get; set; }

        public int OutUsers { get; set; }

        public int MemberCount { get; set; }

        #region Read/Write

        /// <summary>
        /// The key bytes are field&lt;&lt;3 with wire type 0: 8, 16, 24 and 32.
        /// </summary>
        public const int GroupIdFieldID = 1;

        public const int JoinedUserFieldID = 2;

        public const int OutUsersFieldID = 3;

        public const int MemberCountFieldID = 4;

        public P2PGroupInfo()
        {
        }

        /// <summary>
        /// Creates a fresh instance and parses until end of stream.
        /// </summary>
        public static P2PGroupInfo Deserialize(global::System.IO.Stream stream)
        {
            P2PGroupInfo ret = new P2PGroupInfo();
            P2PGroupInfo.Deserialize(stream, ret);
            return ret;
        }

        /// <summary>
        /// Reads a varint length first, so several messages can sit back to back in one stream.
        /// </summary>
        public static P2PGroupInfo DeserializeLengthDelimited(global::System.IO.Stream stream)
        {
            P2PGroupInfo ret = new P2PGroupInfo();
            P2PGroupInfo.DeserializeLengthDelimited(stream, ret);
            return ret;
        }

        public static P2PGroupInfo DeserializeLength(global::System.IO.Stream stream, int length)
        {
            P2PGroupInfo ret = new P2PGroupInfo();
            P2PGroupInfo.DeserializeLength(stream, length, ret);
            return ret;
        }

        public static P2PGroupInfo Deserialize(byte[] buffer)
        {
            P2PGroupInfo ret = new P2PGroupInfo();
            using (var ms = new global::System.IO.MemoryStream(buffer))
                P2PGroupInfo.Deserialize(ms, ret);
            return ret;
        }

        /// <summary>
        /// Parses into the passed instance and returns it, and absent fields keep their old values.
        /// </summary>
        public static P2PGroupInfo Deserialize(byte[] buffer, P2PGroupInfo instance)
        {
            using (var ms = new global::System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        public static P2PGroupInfo Deserialize(global::System.IO.Stream stream, P2PGroupInfo instance)
        {
            while (true)
            {
                // Reading stops only at end of stream, so any following bytes are parsed as fields
                // of this message.
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    break;

                switch (keyByte)
                {
                    case 8:
                        // The cast from the 64-bit varint keeps the low 32 bits, so a value
                        // outside int range wraps.
                        instance.GroupId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 16:
                        instance.JoinedUser = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 24:
                        instance.OutUsers = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 32:
                        instance.MemberCount = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                }

                // Reached for any key byte not listed above. Multi-byte keys and keys with a
                // different wire type are decoded here and their values skipped.
                global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                uint field = key.Field;
                if (field != 0u)
                {
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                }
                else
                {
                    // Field number 0 cannot occur in valid data, so parsing stops with an
                    // exception.
                    throw new global::System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
                }
            }
            return instance;
        }

        public static P2PGroupInfo DeserializeLengthDelimited(global::System.IO.Stream stream, P2PGroupInfo instance)
        {
            // The prefix counts only the bytes after itself. For example, a prefix of 8 that ends
            // at position 1 gives a limit of 9.
            long limit = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while (true)
            {
                // Checked before each key, so a prefix of 0 reads no fields and returns the
                // instance unchanged.
                if (stream.Position >= limit)
                {
                    if (stream.Position == limit)
                        break;
                    else
                        throw new global::System.InvalidOperationException("Read past max limit");
                }
                int keyByte = stream.ReadByte();
                // Reaching end of stream before limit means the data is truncated.
                if (keyByte == -1)
                    throw new global::System.IO.EndOfStreamException();

                switch (keyByte)
                {
                    case 8:
                        instance.GroupId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 16:
                        instance.JoinedUser = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 24:
                        instance.OutUsers = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 32:
                        instance.MemberCount = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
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

        public static P2PGroupInfo DeserializeLength(global::System.IO.Stream stream, int length, P2PGroupInfo instance)
        {
            // Needs a stream with Position. A length of 0 returns at once without reading
            // anything.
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
                        instance.GroupId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 16:
                        instance.JoinedUser = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 24:
                        instance.OutUsers = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 32:
                        instance.MemberCount = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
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

        public static void Serialize(global::System.IO.Stream stream, P2PGroupInfo instance)
        {
            using (var ms = new global::System.IO.MemoryStream(0))
            {

                // Fields go out in order 1 to 4, each as a key byte then a varint. The cast to
                // ulong sign-extends negative ints to ten bytes.
                stream.WriteByte(8);
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.GroupId);

                stream.WriteByte(16);
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.JoinedUser);

                stream.WriteByte(24);
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.OutUsers);

                stream.WriteByte(32);
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.MemberCount);

            }
        }

        /// <summary>
        /// Buffers the Serialize output in memory and copies it out with ToArray.
        /// </summary>
        public static byte[] SerializeToBytes(P2PGroupInfo instance)
        {
            using (var ms = new global::System.IO.MemoryStream())
            {
                P2PGroupInfo.Serialize(ms, instance);
                return ms.ToArray();
            }
        }

        public static void SerializeLengthDelimited(global::System.IO.Stream stream, P2PGroupInfo instance)
        {
            // Example: GroupId 3, JoinedUser 7, OutUsers 0 and MemberCount 2 give
            // 8,3,16,7,24,0,32,2. That is eight bytes, so a prefix of 8 is written before them.
            byte[] data = P2PGroupInfo.SerializeToBytes(instance);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
            stream.Write(data, 0, data.Length);
        }

        #endregion

    }

}
