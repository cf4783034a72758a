/*
 * Reads and writes several nested Response message types in the protocol buffers wire format,
 * using SilentOrbit's ProtocolParser for varints, strings and keys. Convenience overloads create
 * an instance, or wrap a byte array in a MemoryStream, and then pass it to one of three core
 * stream readers. The readers differ only in where they stop: at end of stream, at a varint length
 * prefix read first, or at a length the caller supplies. Each reader switches on the one-byte
 * field key, decodes the value into a property and skips fields it doesn't know. On the writing
 * side, Serialize emits key and value pairs in field order, SerializeToBytes buffers them into an
 * array, and SerializeLengthDelimited prefixes that array with its length so
 * DeserializeLengthDelimited can read it back out of a shared stream.
 */
using System;
using System.IO;
using System.Text;
using SilentOrbit.ProtocolBuffers;

namespace creatures
{
	public partial class Response
	{
        public partial class UserRaidRankInfo
        {
            //Deserialize
            public static UserRaidRankInfo Deserialize(System.IO.Stream stream)
            {
                // A fresh instance starts with every property at its default. The stream overload
                // then reads until end of stream, so the stream must hold this one message and
                // nothing after it.
                UserRaidRankInfo instance = new UserRaidRankInfo();
                Deserialize(stream, instance);
                return instance;
            }
            public static UserRaidRankInfo DeserializeLengthDelimited(System.IO.Stream stream)
            {
                // Expects the stream to be positioned on a varint length prefix, as
                // SerializeLengthDelimited writes it. Reading stops after that many bytes, so
                // later data in the same stream is left unread.
                UserRaidRankInfo instance = new UserRaidRankInfo();
                DeserializeLengthDelimited(stream, instance);
                return instance;
            }
            public static UserRaidRankInfo DeserializeLength(System.IO.Stream stream, int length)
            {
                // The caller supplies the byte count instead of a prefix in the stream. The stream
                // has to report Position, because the stop point is computed from it.
                UserRaidRankInfo instance = new UserRaidRankInfo();
                DeserializeLength(stream, length, instance);
                return instance;
            }
            public static UserRaidRankInfo Deserialize(byte[] buffer)
            {
                // Wrapping the array in a MemoryStream makes the array's end the message's end.
                // The using statement disposes the stream once the reader returns.
                UserRaidRankInfo instance = new UserRaidRankInfo();
                using (var ms = new MemoryStream(buffer))
                    Deserialize(ms, instance);
                return instance;
            }
            public static UserRaidRankInfo Deserialize(byte[] buffer, UserRaidRankInfo instance)
            {
                // Fills the given instance rather than a new one. A property whose field is absent
                // from the buffer keeps its current value, so a reused instance ends up as a merge
                // of the old and new data.
                using (var ms = new MemoryStream(buffer))
                    Deserialize(ms, instance);
                return instance;
            }
            public static UserRaidRankInfo Deserialize(System.IO.Stream stream, UserRaidRankInfo instance)
            {
                // Runs until ReadByte reports -1. An empty stream therefore returns the instance
                // untouched, and a field that appears twice ends up holding the last value read.
                while (true)
                {
                    // Every key this class knows fits in one byte, because field numbers 1 to 6
                    // shifted left by three stay below 128. A key that needs more bytes begins
                    // with a byte the switch doesn't match, so it goes to the default branch.
                    int keyByte = stream.ReadByte();
                    if (keyByte == -1)
                        break;
                    switch (keyByte)
                    {
                        // A key is the field number shifted left by three, with the wire type in
                        // the low three bits. Here 1 << 3 | 0 = 8 means field 1 holding a varint.
                        case 8:
                            // The varint is read as 64 bits and cast to int in C#'s default
                            // unchecked context, which keeps the low 32 bits. A negative value
                            // written as a sign-extended ulong therefore survives: -1 goes out as
                            // 0xFFFFFFFFFFFFFFFF and comes back as -1.
                            instance.user_id = (int)ProtocolParser.ReadUInt64(stream);
                            break;
                        case 16:
                            instance.ranking = (int)ProtocolParser.ReadUInt64(stream);
                            break;
                        case 24:
                            instance.rank = (int)ProtocolParser.ReadUInt64(stream);
                            break;
                        // 4 << 3 | 2 = 34 is field 4 with wire type 2, meaning length-delimited.
                        // ReadString reads a varint byte count and then decodes that many bytes as
                        // UTF-8.
                        case 34:
                            instance.nickname = ProtocolParser.ReadString(stream);
                            break;
                        case 40:
                            instance.leader_creature_data_id = (int)ProtocolParser.ReadUInt64(stream);
                            break;
                        case 48:
                            // Casting to long keeps all 64 bits, so any damage value written
                            // through a (ulong) cast reads back unchanged, including negative
                            // values.
                            instance.damage = (long)ProtocolParser.ReadUInt64(stream);
                            break;
                        default:
                        {
                            // ReadKey decodes the whole key from the byte already consumed plus
                            // any following bytes. This yields the field number and wire type even
                            // for keys longer than one byte.
                            Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
                            uint field = key.Field;
                            // Field number 0 is never valid in protobuf data. Seeing it means the
                            // reader has lost its place in the byte stream, so the method throws
                            // instead of skipping a value of unknown size.
                            if (field == 0u)
                                throw new InvalidDataException("Invalid field id: 0, something went wrong in the stream");
                            // SkipKey steps over the value according to the key's wire type. This
                            // lets newer data that carries extra fields still decode, with those
                            // fields ignored.
                            ProtocolParser.SkipKey(stream, key);
                            continue;
                        }
                    }
                }

                return instance;
            }
            public static UserRaidRankInfo DeserializeLengthDelimited(System.IO.Stream stream, UserRaidRankInfo instance)
            {
                // The length prefix is a varint read as uint32 and converted into an absolute end
                // position. For example, a prefix of 5 read from position 0 leaves Position at 1,
                // so the limit is 6.
                long num = (long)ProtocolParser.ReadUInt32(stream);
                num += stream.Position;
                while (true)
                {
                    // The limit is checked before each key, so landing exactly on it ends the loop
                    // normally. Overshooting it means the last value ran past the declared length,
                    // and that is reported as an InvalidOperationException rather than silently
                    // accepted.
                    if (stream.Position >= num)
                    {
                        if (stream.Position == num)
                            break;
                        throw new System.InvalidOperationException("Read past max limit");
                    }
                    int keyByte = stream.ReadByte();
                    // Inside a bounded message, end of stream before the limit means the input is
                    // truncated. This reader therefore throws, where the unbounded reader simply
                    // stops.
                    if (keyByte == -1)
                        throw new System.IO.EndOfStreamException();
                   switch (keyByte)
                   {
                        case 8:
                            instance.user_id = (int)ProtocolParser.ReadUInt64(stream);
                            break;
                        case 16:
                            instance.ranking = (int)ProtocolParser.ReadUInt64(stream);
                            break;
                        case 24:
                            instance.rank = (int)ProtocolParser.ReadUInt64(stream);
                            break;
                        case 34:
                            instance.nickname = ProtocolParser.ReadString(stream);
                            break;
                        case 40:
                            instance.leader_creature_data_id = (int)ProtocolParser.ReadUInt64(stream);
                            break;
                        case 48:
                            instance.damage = (long)ProtocolParser.ReadUInt64(stream);
                            break;
                        default:
                        {
                            Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
                            uint field = key.Field;
                            if (field == 0u)
                                throw new InvalidDataException("Invalid field id: 0, something went wrong in the stream");
                            ProtocolParser.SkipKey(stream, key);
                            continue;
                        }
                   }
                }

                return instance;
            }
            public static UserRaidRankInfo DeserializeLength(System.IO.Stream stream, int length, UserRaidRankInfo instance)
            {
                // The limit is the current position plus the caller's length. A length of 0
                // returns the instance unchanged. A negative length puts the limit behind
                // Position, so the first check throws "Read past max limit" before any byte is
                // read.
                long num = stream.Position + ((long)length);
                while (true)
                {
                    if (stream.Position >= num)
                    {
                        if (stream.Position == num)
                            break;
                        throw new System.InvalidOperationException("Read past max limit");
                    }
                    int keyByte = stream.ReadByte();
                    // As in the length-delimited reader, running out of bytes before the computed
                    // limit is an error rather than a normal end.
                    if (keyByte == -1)
                        throw new System.IO.EndOfStreamException();
                   switch (keyByte)
                   {
                        case 8:
                            instance.user_id = (int)ProtocolParser.ReadUInt64(stream);
                            break;
                        case 16:
                            instance.ranking = (int)ProtocolParser.ReadUInt64(stream);
                            break;
                        case 24:
                            instance.rank = (int)ProtocolParser.ReadUInt64(stream);
                            break;
                        case 34:
                            instance.nickname = ProtocolParser.ReadString(stream);
                            break;
                        case 40:
                            instance.leader_creature_data_id = (int)ProtocolParser.ReadUInt64(stream);
                            break;
                        case 48:
                            instance.damage = (long)ProtocolParser.ReadUInt64(stream);
                            break;
                        default:
                        {
                            Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
                            uint field = key.Field;
                            if (field == 0u)
                                throw new InvalidDataException("Invalid field id: 0, something went wrong in the stream");
                            // Unknown but valid fields are skipped here too. Their bytes still
                            // count toward the length limit checked at the top of the loop.
                            ProtocolParser.SkipKey(stream, key);
                            continue;
                        }
                   }
                }
                return instance;
            }

            //Serialize
            public static void Serialize(Stream stream, UserRaidRankInfo instance)
            {
                // Every numeric field is written on every call, zero values included, so the
                // output does not rely on the reader's defaults. Only a null nickname is left out,
                // and a reader filling an existing instance then keeps that instance's old
                // nickname.
                using (var tmpStream = new MemoryStream(0))
                {
                    //user_id
                    stream.WriteByte(8);
                    // The int is cast to ulong before writing, so a negative id is sign-extended
                    // and takes ten varint bytes. The reader's int cast restores it.
                    ProtocolParser.WriteUInt64(stream, (ulong)instance.user_id);
                    //ranking
                    stream.WriteByte(guild_listFieldID);
                    // This key byte comes from the constant guild_listFieldID, not from a literal.
                    // The reader matches 16 for ranking, so the byte written here must equal 16
                    // for ranking to round-trip.
                    ProtocolParser.WriteUInt64(stream, (ulong)instance.ranking);
                    //rank
                    stream.WriteByte(dungeon_infoFieldID);
                    // The byte from dungeon_infoFieldID must equal the reader's 24 for rank to be
                    // recognised. Otherwise the value would be skipped as an unknown field.
                    ProtocolParser.WriteUInt64(stream, (ulong)instance.rank);
                    //nickname
                    if(instance.nickname != null)
                    {
                    stream.WriteByte(commandFieldID);
                    // WriteBytes writes a varint byte count followed by the UTF-8 bytes, which is
                    // the layout ReadString expects under key 34. The byte from commandFieldID
                    // must equal 34 for nickname to be read back.
                    ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.nickname));
                    }
                    //leader_creature_data_id
                    stream.WriteByte(collection_book_pointFieldID);
                    // The reader expects key 40 for leader_creature_data_id, so
                    // collection_book_pointFieldID must hold that byte.
                    ProtocolParser.WriteUInt64(stream, (ulong)instance.leader_creature_data_id);
                    //damage
                    stream.WriteByte(48);
                    // Casting the long to ulong keeps all 64 bits, so negative damage values still
                    // round-trip.
                    ProtocolParser.WriteUInt64(stream, (ulong)instance.damage);
                }
            }
            /// <summary>
            /// Serializes into a growable MemoryStream and copies the bytes out with ToArray. The
            /// array holds exactly the bytes written, with no spare capacity.
            /// </summary>
            public static byte[] SerializeToBytes(UserRaidRankInfo instance)
            {
                using (var ms = new MemoryStream())
                {
                    Serialize(ms, instance);
                    return ms.ToArray();
                }
            }
            public static void SerializeLengthDelimited(Stream stream, UserRaidRankInfo instance)
            {
                // The message is buffered first because its length has to be known before the
                // length prefix can be written ahead of it.
                byte[] buffer = SerializeToBytes(instance);
                // The length prefix is a varint, which DeserializeLengthDelimited reads back with
                // ReadUInt32 to set its stop position.
                ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
                stream.Write(buffer, 0, buffer.Length);
            }
            public int user_id
            {
                get;
                set;
            }

            public int ranking
            {
                get;
                set;
            }

            public int rank
            {
                get;
                set;
            }

            /// <summary>
            /// Defaults to null, and a null nickname is left out of the output entirely.
            /// Deserializing into a new instance then leaves it null.
            /// </summary>
            public string nickname
            {
                get;
                set;
            }

            public int leader_creature_data_id
            {
                get;
                set;
            }

            /// <summary>
            /// Stored as long, not int, on both the reading and the writing side. This is the only
            /// 64-bit field in this class.
            /// </summary>
            public long damage
            {
                get;
                set;
            }
        }
        [global::System.Serializable]
        public partial class GuildRaidRankInfo
		{
			/// <summary>
			/// These are protobuf field numbers, not key bytes. The reader's key is number &lt;&lt;
			/// 3 | wire type: damageFieldID 8 with varint type gives 64, and guild_nameFieldID 4
			/// with length-delimited type gives 34.
			/// </summary>
			public const int guild_idFieldID = 1;
			public const int rankingFieldID = 2;
			public const int guild_markFieldID = 3;
			public const int guild_nameFieldID = 4;
			public const int guild_levelFieldID = 5;
			public const int member_countFieldID = 6;
			public const int raid_boss_levelFieldID = 7;
			public const int damageFieldID = 8;
            
            //Deserialize
            public static GuildRaidRankInfo Deserialize(System.IO.Stream stream)
            {
                // Creates a fresh instance and reads to end of stream, so nothing else may follow
                // this message in the stream.
                GuildRaidRankInfo instance = new GuildRaidRankInfo();
                Deserialize(stream, instance);
                return instance;
            }
            public static GuildRaidRankInfo DeserializeLengthDelimited(System.IO.Stream stream)
            {
                // The stream must start at a varint length prefix. Bytes after the counted length
                // stay unread, for the next message.
                GuildRaidRankInfo instance = new GuildRaidRankInfo();
                DeserializeLengthDelimited(stream, instance);
                return instance;
            }
            public static GuildRaidRankInfo DeserializeLength(System.IO.Stream stream, int length)
            {
                // Reading stops at Position plus the given length. The stream must be able to
                // report Position.
                GuildRaidRankInfo instance = new GuildRaidRankInfo();
                DeserializeLength(stream, length, instance);
                return instance;
            }
            public static GuildRaidRankInfo Deserialize(byte[] buffer)
            {
                // The MemoryStream bounds the read to the array and is disposed by the using
                // statement.
                GuildRaidRankInfo instance = new GuildRaidRankInfo();
                using (var ms = new MemoryStream(buffer))
                    Deserialize(ms, instance);
                return instance;
            }
            public static GuildRaidRankInfo Deserialize(byte[] buffer, GuildRaidRankInfo instance)
            {
                // Absent fields keep the given instance's current values, so a reused instance is
                // updated rather than cleared.
                using (var ms = new MemoryStream(buffer))
                    Deserialize(ms, instance);
                return instance;
            }
            public static GuildRaidRankInfo Deserialize(System.IO.Stream stream, GuildRaidRankInfo instance)
            {
                // Keys 8 through 64 cover field numbers 1 to 8. All of them fit in a single byte,
                // so each known field matches one case.
                while (true)
                {
                    int keyByte = stream.ReadByte();
                    if (keyByte == -1)
                        break;
                    switch (keyByte)
                    {
                        case 8:
                            instance.guild_id = (int)ProtocolParser.ReadUInt64(stream);
                            break;
                        case 16:
                            instance.ranking = (int)ProtocolParser.ReadUInt64(stream);
                            break;
                        case 24:
                            instance.guild_mark = (int)ProtocolParser.ReadUInt64(stream);
                            break;
                        case 34:
                            instance.guild_name = ProtocolParser.ReadString(stream);
                            break;
                        case 40:
                            instance.guild_level = (int)ProtocolParser.ReadUInt64(stream);
                            break;
                        case 48:
                            instance.member_count = (int)ProtocolParser.ReadUInt64(stream);
                            break;
                        // 7 << 3 | 0 = 56, which is raid_boss_level as a varint.
                        case 56:
                            instance.raid_boss_level = (int)ProtocolParser.ReadUInt64(stream);
                            break;
                        // 8 << 3 | 0 = 64. This is still below 128, so damage needs no multi-byte
                        // key.
                        case 64:
                            instance.damage = (long)ProtocolParser.ReadUInt64(stream);
                            break;
                        default:
                        {
                            Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
                            uint field = key.Field;
                            // A zero field number signals a misaligned stream, so reading stops
                            // with an exception instead of skipping.
                            if (field == 0u)
                                throw new InvalidDataException("Invalid field id: 0, something went wrong in the stream");
                            ProtocolParser.SkipKey(stream, key);
                            continue;
                        }
                    }
                }

                return instance;
            }
            public static GuildRaidRankInfo DeserializeLengthDelimited(System.IO.Stream stream, GuildRaidRankInfo instance)
            {
                // Reads the varint length and adds the position after it to get the absolute end.
                // For example, a prefix of 20 read at position 10 leaves Position at 11, so the
                // limit is 31.
                long num = (long)ProtocolParser.ReadUInt32(stream);
                num += stream.Position;
                while (true)
                {
                    // Stopping exactly at the limit is the normal end. Being past it means a value
                    // crossed the message boundary.
                    if (stream.Position >= num)
                    {
                        if (stream.Position == num)
                            break;
                        throw new System.InvalidOperationException("Read past max limit");
                    }
                    int keyByte = stream.ReadByte();
                    // End of stream before the limit means truncated input, so this throws rather
                    // than returning a partly filled instance.
                    if (keyByte == -1)
                        throw new System.IO.EndOfStreamException();
                   switch (keyByte)
                   {
                        case 8:
                            instance.guild_id = (int)ProtocolParser.ReadUInt64(stream);
                            break;
                        case 16:
                            instance.ranking = (int)ProtocolParser.ReadUInt64(stream);
                            break;
                        case 24:
                            instance.guild_mark = (int)ProtocolParser.ReadUInt64(stream);
                            break;
                        case 34:
                            instance.guild_name = ProtocolParser.ReadString(stream);
                            break;
                        case 40:
                            instance.guild_level = (int)ProtocolParser.ReadUInt64(stream);
                            break;
                        case 48:
                            instance.member_count = (int)ProtocolParser.ReadUInt64(stream);
                            break;
                        case 56:
                            instance.raid_boss_level = (int)ProtocolParser.ReadUInt64(stream);
                            break;
                        case 64:
                            instance.damage = (long)ProtocolParser.ReadUInt64(stream);
                            break;
                        default:
                        {
                            Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
                            uint field = key.Field;
                            if (field == 0u)
                                throw new InvalidDataException("Invalid field id: 0, something went wrong in the stream");
                            ProtocolParser.SkipKey(stream, key);
                            continue;
                        }
                   }
                }

                return instance;
            }
            public static GuildRaidRankInfo DeserializeLength(System.IO.Stream stream, int length, GuildRaidRankInfo instance)
            {
                // The length comes from the caller, so no prefix is read. A negative length throws
                // at the first check.
                long num = stream.Position + ((long)length);
                while (true)
                {
                    if (stream.Position >= num)
                    {
                        if (stream.Position == num)
                            break;
                        throw new System.InvalidOperationException("Read past max limit");
                    }
                    int keyByte = stream.ReadByte();
                    if (keyByte == -1)
                        throw new System.IO.EndOfStreamException();
                   switch (keyByte)
                   {
                        case 8:
                            instance.guild_id = (int)ProtocolParser.ReadUInt64(stream);
                            break;
                        case 16:
                            instance.ranking = (int)ProtocolParser.ReadUInt64(stream);
                            break;
                        case 24:
                            instance.guild_mark = (int)ProtocolParser.ReadUInt64(stream);
                            break;
                        case 34:
                            instance.guild_name = ProtocolParser.ReadString(stream);
                            break;
                        case 40:
                            instance.guild_level = (int)ProtocolParser.ReadUInt64(stream);
                            break;
                        case 48:
                            instance.member_count = (int)ProtocolParser.ReadUInt64(stream);
                            break;
                        case 56:
                            instance.raid_boss_level = (int)ProtocolParser.ReadUInt64(stream);
                            break;
                        case 64:
                            instance.damage = (long)ProtocolParser.ReadUInt64(stream);
                            break;
                        default:
                        {
                            Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
                            uint field = key.Field;
                            if (field == 0u)
                                throw new InvalidDataException("Invalid field id: 0, something went wrong in the stream");
                            // Skipped fields still advance Position and count against the limit.
                            ProtocolParser.SkipKey(stream, key);
                            continue;
                        }
                   }
                }
                return instance;
            }

            //Serialize
            public static void Serialize(Stream stream, GuildRaidRankInfo instance)
            {
                // Writes all eight fields every time, except guild_name when it is null. The
                // numeric values are cast to ulong, so negative numbers are sign-extended to
                // ten-byte varints.
                using (var tmpStream = new MemoryStream(0))
                {
                    //guild_id
                    stream.WriteByte(8);
                    ProtocolParser.WriteUInt64(stream, (ulong)instance.guild_id);
                    //ranking
                    stream.WriteByte(guild_listFieldID);
                    ProtocolParser.WriteUInt64(stream, (ulong)instance.ranking);
                    //guild_mark
                    stream.WriteByte(dungeon_infoFieldID);
                    ProtocolParser.WriteUInt64(stream, (ulong)instance.guild_mark);
                    //guild_name
                    if(instance.guild_name != null)
                    {
                    stream.WriteByte(commandFieldID);
                    // Writes the UTF-8 bytes with a varint length prefix, which matches ReadString
                    // under key 34.
                    ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.guild_name));
                    }
                    //guild_level
                    stream.WriteByte(collection_book_pointFieldID);
                    ProtocolParser.WriteUInt64(stream, (ulong)instance.guild_level);
                    //member_count
                    stream.WriteByte(48);
                    ProtocolParser.WriteUInt64(stream, (ulong)instance.member_count);
                    //raid_boss_level
                    stream.WriteByte(server_raid_pointFieldID);
                    ProtocolParser.WriteUInt64(stream, (ulong)instance.raid_boss_level);
                    //damage
                    stream.WriteByte(duel_recordsFieldID);
                    ProtocolParser.WriteUInt64(stream, (ulong)instance.damage);
                }
            }
            /// <summary>
            /// Returns exactly the bytes Serialize produced, copied out of a growable MemoryStream.
            /// </summary>
            public static byte[] SerializeToBytes(GuildRaidRankInfo instance)
            {
                using (var ms = new MemoryStream())
                {
                    Serialize(ms, instance);
                    return ms.ToArray();
                }
            }
            public static void SerializeLengthDelimited(Stream stream, GuildRaidRankInfo instance)
            {
                // Buffers the whole message first so its byte count can be written as the prefix.
                byte[] buffer = SerializeToBytes(instance);
                ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
                stream.Write(buffer, 0, buffer.Length);
            }
            public int guild_id
            {
                get;
                set;
            }

            public int ranking
            {
                get;
                set;
            }

            public int guild_mark
            {
                get;
                set;
            }

            /// <summary>
            /// When null, this field is omitted from the output and is not reset by the readers.
            /// </summary>
            public string guild_name
            {
                get;
                set;
            }

            public int guild_level
            {
                get;
                set;
            }

            public int member_count
            {
                get;
                set;
            }

            public int raid_boss_level
            {
                get;
                set;
            }

            /// <summary>
            /// A 64-bit value, read with a long cast so no bits are lost.
            /// </summary>
            public long damage
            {
                get;
                set;
            }
        }
        [global::System.Serializable]
        public partial class MixRecipeInfo
		{
			/// <summary>
			/// These are protobuf field numbers. A key is number &lt;&lt; 3 | wire type: for
			/// example, mix_recipe_enabledFieldID 5 as a varint gives 40.
			/// </summary>
			public const int mix_recipe_idFieldID = 1;
			public const int start_timeFieldID = 2;
			public const int end_timeFieldID = 3;
			public const int remain_timeFieldID = 4;
			public const int mix_recipe_enabledFieldID = 5;
			public const int remain_countFieldID = 6;
            
            //Deserialize
            public static MixRecipeInfo Deserialize(System.IO.Stream stream)
            {
                // Creates a fresh instance and reads it until end of stream.
                MixRecipeInfo instance = new MixRecipeInfo();
                Deserialize(stream, instance);
                return instance;
            }
            public static MixRecipeInfo DeserializeLengthDelimited(System.IO.Stream stream)
            {
                // Reads a varint length prefix and then stops after that many bytes.
                MixRecipeInfo instance = new MixRecipeInfo();
                DeserializeLengthDelimited(stream, instance);
                return instance;
            }
            public static MixRecipeInfo DeserializeLength(System.IO.Stream stream, int length)
            {
                // The caller supplies the byte count, and Position must be available to compute
                // the stop point.
                MixRecipeInfo instance = new MixRecipeInfo();
                DeserializeLength(stream, length, instance);
                return instance;
            }
            public static MixRecipeInfo Deserialize(byte[] buffer)
            {
                // The array is wrapped in a MemoryStream, so the read ends at the array's end.
                MixRecipeInfo instance = new MixRecipeInfo();
                using (var ms = new MemoryStream(buffer))
                    Deserialize(ms, instance);
                return instance;
            }
            public static MixRecipeInfo Deserialize(byte[] buffer, MixRecipeInfo instance)
            {
                // Properties other than mix_recipe_enabled keep the instance's current values when
                // their fields are absent from the buffer.
                using (var ms = new MemoryStream(buffer))
                    Deserialize(ms, instance);
                return instance;
            }
            public static MixRecipeInfo Deserialize(System.IO.Stream stream, MixRecipeInfo instance)
            {
                // Only this flag is reset before reading, so a reused instance shows false when
                // the field is absent. All other properties keep their earlier values.
                instance.mix_recipe_enabled = false;
                while (true)
                {
                    int keyByte = stream.ReadByte();
                    if (keyByte == -1)
                        break;
                    switch (keyByte)
                    {
                        case 8:
                            instance.mix_recipe_id = (int)ProtocolParser.ReadUInt64(stream);
                            break;
                        case 16:
                            // The time values are varints read as 64-bit numbers and cast to long,
                            // so every bit is kept.
                            instance.start_time = (long)ProtocolParser.ReadUInt64(stream);
                            break;
                        case 24:
                            instance.end_time = (long)ProtocolParser.ReadUInt64(stream);
                            break;
                        case 32:
                            instance.remain_time = (long)ProtocolParser.ReadUInt64(stream);
                            break;
                        case 40:
                            // 5 << 3 | 0 = 40. ReadBool reads a varint and turns it into true or
                            // false.
                            instance.mix_recipe_enabled = ProtocolParser.ReadBool(stream);
                            break;
                        case 48:
                            // 6 << 3 | 0 = 48, and the value is truncated to int like the other
                            // int fields.
                            instance.remain_count = (int)ProtocolParser.ReadUInt64(stream);
                            break;
                        default:
                        {
                            Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
                            uint field = key.Field;
                            if (field == 0u)
                                throw new InvalidDataException("Invalid field id: 0, something went wrong in the stream");
                            ProtocolParser.SkipKey(stream, key);
                            continue;
                        }
                    }
                }

                return instance;
            }
            public static MixRecipeInfo DeserializeLengthDelimited(System.IO.Stream stream, MixRecipeInfo instance)
            {
                // The same reset happens here, before the length prefix is read, so the flag is
                // false even if the message turns out to be empty.
                instance.mix_recipe_enabled = false;
                // The limit is the position after the varint prefix plus the prefix value. A
                // prefix of 0 ends the loop at once.
                long num = (long)ProtocolParser.ReadUInt32(stream);
                num += stream.Position;
                while (true)
                {
                    if (stream.Position >= num)
                    {
                        if (stream.Position == num)
                            break;
                        throw new System.InvalidOperationException("Read past max limit");
                    }
                    int keyByte = stream.ReadByte();
                    if (keyByte == -1)
                        throw new System.IO.EndOfStreamException();
                   switch (keyByte)
                   {
                        case 8:
                            instance.mix_recipe_id = (int)ProtocolParser.ReadUInt64(stream);
                            break;
                        case 16:
                            instance.start_time = (long)ProtocolParser.ReadUInt64(stream);
                            break;
                        case 24:
                            instance.end_time = (long)ProtocolParser.ReadUInt64(stream);
                            break;
                        case 32:
                            instance.remain_time = (long)ProtocolParser.ReadUInt64(stream);
                            break;
                        case 40:
                            instance.mix_recipe_enabled = ProtocolParser.ReadBool(stream);
                            break;
                        case 48:
                            instance.remain_count = (int)ProtocolParser.ReadUInt64(stream);
                            break;
                        default:
                        {
                            Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
                            uint field = key.Field;
                            if (field == 0u)
                                throw new InvalidDataException("Invalid field id: 0, something went wrong in the stream");
                            ProtocolParser.SkipKey(stream, key);
                            continue;
                        }
                   }
                }

                return instance;
            }
            public static MixRecipeInfo DeserializeLength(System.IO.Stream stream, int length, MixRecipeInfo instance)
            {
                // Reset before the bounds check, so a length of 0 still leaves the flag false.
                instance.mix_recipe_enabled = false;
                long num = stream.Position + ((long)length);
                while (true)
                {
                    if (stream.Position >= num)
                    {
                        if (stream.Position == num)
                            break;
                        throw new System.InvalidOperationException("Read past max limit");
                    }
                    int keyByte = stream.ReadByte();
                    // Truncated input inside the given length throws rather than returning a
                    // partial instance.
                    if (keyByte == -1)
                        throw new System.IO.EndOfStreamException();
                   switch (keyByte)
                   {
                        case 8:
                            instance.mix_recipe_id = (int)ProtocolParser.ReadUInt64(stream);
                            break;
                        case 16:
                            instance.start_time = (long)ProtocolParser.ReadUInt64(stream);
                            break;
                        case 24:
                            instance.end_time = (long)ProtocolParser.ReadUInt64(stream);
                            break;
                        case 32:
                            instance.remain_time = (long)ProtocolParser.ReadUInt64(stream);
                            break;
                        case 40:
                            instance.mix_recipe_enabled = ProtocolParser.ReadBool(stream);
                            break;
                        case 48:
                            instance.remain_count = (int)ProtocolParser.ReadUInt64(stream);
                            break;
                        default:
                        {
                            Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
                            uint field = key.Field;
                            if (field == 0u)
                                throw new InvalidDataException("Invalid field id: 0, something went wrong in the stream");
                            ProtocolParser.SkipKey(stream, key);
                            continue;
                        }
                   }
                }
                return instance;
            }

            //Serialize
            public static void Serialize(Stream stream, MixRecipeInfo instance)
            {
                // Writes all six fields every time, including a false flag and zero counts. No
                // field of this class is optional on output.
                using (var tmpStream = new MemoryStream(0))
                {
                    //mix_recipe_id
                    stream.WriteByte(8);
                    ProtocolParser.WriteUInt64(stream, (ulong)instance.mix_recipe_id);
                    //start_time
                    stream.WriteByte(guild_listFieldID);
                    ProtocolParser.WriteUInt64(stream, (ulong)instance.start_time);
                    //end_time
                    stream.WriteByte(dungeon_infoFieldID);
                    ProtocolParser.WriteUInt64(stream, (ulong)instance.end_time);
                    //remain_time
                    stream.WriteByte(changed_deck_infoFieldID);
                    ProtocolParser.WriteUInt64(stream, (ulong)instance.remain_time);
                    //mix_recipe_enabled
                    stream.WriteByte(collection_book_pointFieldID);
                    // WriteBool writes the flag as a varint. The reader expects it under key 40,
                    // so collection_book_pointFieldID must hold that byte.
                    ProtocolParser.WriteBool(stream, instance.mix_recipe_enabled);
                    //remain_count
                    stream.WriteByte(48);
                    // 48 is the literal key for remain_count, field 6 as a varint.
                    ProtocolParser.WriteUInt64(stream, (ulong)instance.remain_count);
                }
            }
            /// <summary>
            /// Copies the serialized bytes out of the MemoryStream as an exact-length array.
            /// </summary>
            public static byte[] SerializeToBytes(MixRecipeInfo instance)
            {
                using (var ms = new MemoryStream())
                {
                    Serialize(ms, instance);
                    return ms.ToArray();
                }
            }
            public static void SerializeLengthDelimited(Stream stream, MixRecipeInfo instance)
            {
                // Buffered first so the length prefix can be written before the body.
                byte[] buffer = SerializeToBytes(instance);
                ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
                stream.Write(buffer, 0, buffer.Length);
            }
            public int mix_recipe_id
            {
                get;
                set;
            }

            /// <summary>
            /// Read as a 64-bit varint and cast to long, and written back through a ulong cast.
            /// </summary>
            public long start_time
            {
                get;
                set;
            }

            public long end_time
            {
                get;
                set;
            }

            public long remain_time
            {
                get;
                set;
            }

            /// <summary>
            /// The only bool in these classes. Every reader in this class sets it to false before
            /// parsing.
            /// </summary>
            public bool mix_recipe_enabled
            {
                get;
                set;
            }

            public int remain_count
            {
                get;
                set;
            }
        }

        [global::System.Serializable]
        public partial class ChallengeTowerInfo
		{
			/// <summary>
			/// Field numbers for three fields. Each key byte is number &lt;&lt; 3 | wire type, so
			/// fields 1 to 3 give keys from 8 upward.
			/// </summary>
			public const int challenge_tower_dungeon_idFieldID = 1;
			public const int gain_first_rewardFieldID = 2;
			public const int challenge_tower_clear_gradeFieldID = 3;
            
            //Deserialize
            public static ChallengeTowerInfo Deserialize(System.IO.Stream stream)
            {
                // Creates a new instance, then reads it to end of stream through the stream
                // overload.
                ChallengeTowerInfo instance = new ChallengeTowerInfo();
                Deserialize(stream, instance);
                return instance;
            }
            public static ChallengeTowerInfo DeserializeLengthDelimited(System.IO.Stream stream)
            {
                // Creates a new instance and fills it from a message with a varint length prefix.
                ChallengeTowerInfo instance = new ChallengeTowerInfo();
                DeserializeLengthDelimited(stream, instance);
                return instance;
            }
            public static ChallengeTowerInfo DeserializeLength(System.IO.Stream stream, int length)
            {
                // Creates a new instance and reads exactly the given number of bytes from the
                // current position.
                ChallengeTowerInfo instance = new ChallengeTowerInfo();
                DeserializeLength(stream, length, instance);
                return instance;
            }
            public static ChallengeTowerInfo Deserialize(byte[] buffer)
            {
                ChallengeTowerInfo instance = new ChallengeTowerInfo();
                // Wraps the array in a MemoryStream, disposed after reading, so the read stops at
                // the array's end.
                using (var ms = new MemoryStream(buffer))
                    Deserialize(ms, instance);
                return instance;
            }
            public static ChallengeTowerInfo Deserialize(byte[] buffer, ChallengeTowerInfo instance)
            {
                // Fills the supplied instance from the array and returns that same object.
                using (var ms = new MemoryStream(buffer))
                    Deserialize(ms, instance);
                return instance;
            }
        }
	}
}
