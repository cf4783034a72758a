/*
 * Encodes and decodes three message types nested in Response to and from the protocol buffer wire
 * format, using the SilentOrbit ProtocolParser helpers for varints, booleans, strings and key
 * skipping. Each decoder reads one key byte at a time, switches on the combined field number and
 * wire type, and stores the value into a caller-supplied or freshly created instance. Any key it
 * does not recognise goes to ReadKey and SkipKey, so unknown fields are passed over. Readers use
 * up to three framings: read to end of stream, read an explicit byte count, or read a varint
 * length prefix first; the writers mirror the last through SerializeToBytes and
 * SerializeLengthDelimited. The length-bounded readers rely on Stream.Position, so they need a
 * stream that can report its position.
 */
namespace creatures
{
  public partial class Response
  {
    public partial class SweepDungeonResult
    {
      /// <summary>
      /// Reads a varint length prefix, then decodes fields until the stream reaches the position
      /// that many bytes further on; this is the reading side of SerializeLengthDelimited. Fields
      /// are merged into the given instance: values already set stay unless the input carries that
      /// field again, and a later occurrence of a field overwrites an earlier one.
      /// </summary>
      public static SweepDungeonResult DeserializeLengthDelimited(global::System.IO.Stream stream, SweepDungeonResult instance)
      {
        // Field 7 appends to this list, so the list must exist first. An existing list is kept,
        // which means decoding into a reused instance adds to its earlier entries.
        if (instance.creature_max_level == null)
          instance.creature_max_level = new global::System.Collections.Generic.List<uint>();
        // The prefix is relative, so adding the current position turns it into an absolute end
        // offset. For example, if the prefix is 20 and the position after reading it is 5,
        // decoding stops at 25.
        var length = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
        length += stream.Position;
        while (stream.Position < length)
        {
          // Every key handled below is under 128, so it fits in one varint byte and can be matched
          // directly. Field 12 with wire type VarInt (0) gives 12 << 3 | 0 = 96.
          int key = stream.ReadByte();
          // Running out of data inside the declared length is an error here.
          // UserRankInfo.Deserialize, by contrast, treats end of stream as a normal finish.
          if (key == -1)
            throw new global::System.IO.EndOfStreamException();
          switch (key)
          {
            case ((1 << 3) | (int)global::SilentOrbit.ProtocolBuffers.Wire.VarInt):
              // Varints are read as 64 bits and cast to int, which keeps the low 32 bits. A
              // negative value that Serialize wrote sign-extended, such as -1 stored as
              // 0xFFFFFFFFFFFFFFFF, therefore comes back as -1.
              instance.gain_gold = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            case ((2 << 3) | (int)global::SilentOrbit.ProtocolBuffers.Wire.VarInt):
              instance.gain_exp = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            case ((3 << 3) | (int)global::SilentOrbit.ProtocolBuffers.Wire.VarInt):
              instance.gain_creature_exp = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            case ((4 << 3) | (int)global::SilentOrbit.ProtocolBuffers.Wire.VarInt):
              instance.gain_token = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            case ((5 << 3) | (int)global::SilentOrbit.ProtocolBuffers.Wire.VarInt):
              instance.rank = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            case ((6 << 3) | (int)global::SilentOrbit.ProtocolBuffers.Wire.VarInt):
              instance.exp = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            case ((7 << 3) | (int)global::SilentOrbit.ProtocolBuffers.Wire.VarInt):
              // Each list entry arrives under its own key, the same way Serialize writes the list,
              // and the order on the wire becomes the order in the list. A packed list under field
              // 7 uses a different key (58) and is skipped as unknown.
              instance.creature_max_level.Add(SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream));
              continue;
            case ((8 << 3) | (int)global::SilentOrbit.ProtocolBuffers.Wire.VarInt):
              // Flags are varints read by ReadBool; a field absent from the input leaves the flag
              // at its current value.
              instance.has_achievement_reward = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
              continue;
            case ((9 << 3) | (int)global::SilentOrbit.ProtocolBuffers.Wire.VarInt):
              instance.has_quest_reward = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
              continue;
            case ((10 << 3) | (int)global::SilentOrbit.ProtocolBuffers.Wire.VarInt):
              instance.has_event_quest_reward = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
              continue;
            case ((11 << 3) | (int)global::SilentOrbit.ProtocolBuffers.Wire.VarInt):
              instance.has_guild_quest_reward = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
              continue;
            case ((12 << 3) | (int)global::SilentOrbit.ProtocolBuffers.Wire.VarInt):
              instance.gain_crystal = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
          }
          // Any key not handled above falls through to here, including a known field number that
          // arrives with an unexpected wire type. The key is decoded from this first byte plus any
          // further varint bytes, and its value is then skipped.
          var field = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)key, stream);
          // Field number 0 is not valid in the format. Seeing it usually means the reader has lost
          // its place in the data.
          if (field.Field == 0)
            throw new global::System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
          SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, field);
        }
        // A field whose value runs past the declared end leaves the position beyond it. That case
        // is rejected here so bytes belonging to whatever follows are not quietly consumed.
        if (stream.Position != length)
          throw new global::System.InvalidOperationException("Read past max limit");
        return instance;
      }

      /// <summary>
      /// Decodes the same fields the same way as DeserializeLengthDelimited, except that the caller
      /// supplies the byte count and no prefix is read. A length of 0 returns the instance
      /// unchanged apart from creating the list.
      /// </summary>
      public static SweepDungeonResult DeserializeLength(global::System.IO.Stream stream, int length, SweepDungeonResult instance)
      {
        if (instance.creature_max_level == null)
          instance.creature_max_level = new global::System.Collections.Generic.List<uint>();
        // The limit is measured from the position on entry, so the length must cover bytes that
        // start exactly here.
        long limit = stream.Position + length;
        while (stream.Position < limit)
        {
          int key = stream.ReadByte();
          if (key == -1)
            throw new global::System.IO.EndOfStreamException();
          switch (key)
          {
            case ((1 << 3) | (int)global::SilentOrbit.ProtocolBuffers.Wire.VarInt):
              instance.gain_gold = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            case ((2 << 3) | (int)global::SilentOrbit.ProtocolBuffers.Wire.VarInt):
              instance.gain_exp = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            case ((3 << 3) | (int)global::SilentOrbit.ProtocolBuffers.Wire.VarInt):
              instance.gain_creature_exp = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            case ((4 << 3) | (int)global::SilentOrbit.ProtocolBuffers.Wire.VarInt):
              instance.gain_token = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            case ((5 << 3) | (int)global::SilentOrbit.ProtocolBuffers.Wire.VarInt):
              instance.rank = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            case ((6 << 3) | (int)global::SilentOrbit.ProtocolBuffers.Wire.VarInt):
              instance.exp = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            case ((7 << 3) | (int)global::SilentOrbit.ProtocolBuffers.Wire.VarInt):
              instance.creature_max_level.Add(SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream));
              continue;
            case ((8 << 3) | (int)global::SilentOrbit.ProtocolBuffers.Wire.VarInt):
              instance.has_achievement_reward = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
              continue;
            case ((9 << 3) | (int)global::SilentOrbit.ProtocolBuffers.Wire.VarInt):
              instance.has_quest_reward = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
              continue;
            case ((10 << 3) | (int)global::SilentOrbit.ProtocolBuffers.Wire.VarInt):
              instance.has_event_quest_reward = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
              continue;
            case ((11 << 3) | (int)global::SilentOrbit.ProtocolBuffers.Wire.VarInt):
              instance.has_guild_quest_reward = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
              continue;
            case ((12 << 3) | (int)global::SilentOrbit.ProtocolBuffers.Wire.VarInt):
              instance.gain_crystal = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
          }
          var field = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)key, stream);
          if (field.Field == 0)
            throw new global::System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
          SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, field);
        }
        if (stream.Position != limit)
          throw new global::System.InvalidOperationException("Read past max limit");
        return instance;
      }

      /// <summary>
      /// Writes the fields in field-number order without any length prefix. Zeros and false values
      /// are written too, so fields 1 to 6 and 8 to 12 are always present even when they hold
      /// defaults.
      /// </summary>
      public static void Serialize(global::System.IO.Stream stream, SweepDungeonResult instance)
      {
        using (var unusedBuffer = new global::System.IO.MemoryStream(0))
        {
          stream.WriteByte((1 << 3) | (int)global::SilentOrbit.ProtocolBuffers.Wire.VarInt);
          // Casting an int to ulong sign-extends it, so -1 is written as a ten-byte varint.
          // Non-negative values below 128 take a single byte.
          SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.gain_gold);
          stream.WriteByte((2 << 3) | (int)global::SilentOrbit.ProtocolBuffers.Wire.VarInt);
          SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.gain_exp);
          stream.WriteByte((3 << 3) | (int)global::SilentOrbit.ProtocolBuffers.Wire.VarInt);
          SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.gain_creature_exp);
          stream.WriteByte((4 << 3) | (int)global::SilentOrbit.ProtocolBuffers.Wire.VarInt);
          SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.gain_token);
          stream.WriteByte((5 << 3) | (int)global::SilentOrbit.ProtocolBuffers.Wire.VarInt);
          SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.rank);
          stream.WriteByte((6 << 3) | (int)global::SilentOrbit.ProtocolBuffers.Wire.VarInt);
          SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.exp);
          // A null list and an empty list both write nothing, so both decode to an empty list.
          if (instance.creature_max_level != null)
          {
            foreach (var i in instance.creature_max_level)
            {
              stream.WriteByte((7 << 3) | (int)global::SilentOrbit.ProtocolBuffers.Wire.VarInt);
              // Each element gets its own key byte, 56 (7 << 3 | 0). This is the unpacked form
              // that the readers' field 7 case expects.
              SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)i);
            }
          }
          stream.WriteByte((8 << 3) | (int)global::SilentOrbit.ProtocolBuffers.Wire.VarInt);
          SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.has_achievement_reward);
          stream.WriteByte((9 << 3) | (int)global::SilentOrbit.ProtocolBuffers.Wire.VarInt);
          SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.has_quest_reward);
          stream.WriteByte((10 << 3) | (int)global::SilentOrbit.ProtocolBuffers.Wire.VarInt);
          SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.has_event_quest_reward);
          stream.WriteByte((11 << 3) | (int)global::SilentOrbit.ProtocolBuffers.Wire.VarInt);
          SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.has_guild_quest_reward);
          stream.WriteByte((12 << 3) | (int)global::SilentOrbit.ProtocolBuffers.Wire.VarInt);
          SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.gain_crystal);
        }
      }

      /// <summary>
      /// Serializes the whole message into memory and returns a copy of the written bytes. An
      /// instance with zero numbers, false flags and an empty list gives 22 bytes: one key byte and
      /// one value byte for each of the eleven scalar fields.
      /// </summary>
      public static byte[] SerializeToBytes(SweepDungeonResult instance)
      {
        using (var ms = new global::System.IO.MemoryStream())
        {
          Serialize(ms, instance);
          return ms.ToArray();
        }
      }

      /// <summary>
      /// The full message must be serialized first because its byte count is written as a varint
      /// ahead of the body. DeserializeLengthDelimited reads back exactly this layout. For the
      /// 22-byte default message, the output is a single prefix byte holding 22, followed by the
      /// body.
      /// </summary>
      public static void SerializeLengthDelimited(global::System.IO.Stream stream, SweepDungeonResult instance)
      {
        var data = SerializeToBytes(instance);
        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
        stream.Write(data, 0, data.Length);
      }
    }

    /// <summary>
    /// Data holder with seven properties, five integers and two strings. Their field numbers are
    /// published as constants, and those constants build every key used by the readers and the
    /// writer. The class is also marked for .NET serialization, separately from the protocol buffer
    /// methods here.
    /// </summary>
    [global::System.Serializable]
    public class UserRankInfo
    {
      /// <summary>
      /// These numbers are the field numbers on the wire. Changing one changes the encoded key, so
      /// data written with the old number would no longer be recognised and would be skipped.
      /// </summary>
      public const int user_idFieldID = 1;
      public const int user_rankFieldID = 2;
      public const int rankFieldID = 3;
      public const int nicknameFieldID = 4;
      public const int guild_markFieldID = 5;
      public const int guild_nameFieldID = 6;
      public const int leader_creature_data_idFieldID = 7;

      public UserRankInfo() { }

      public int user_id { get; set; }

      public int user_rank { get; set; }

      public int rank { get; set; }

      /// <summary>
      /// Stays null until decoded or set. Serialize omits the field while it is null, so null
      /// round-trips as null, while an empty string is written as a zero-length value.
      /// </summary>
      public string nickname { get; set; }

      public int guild_mark { get; set; }

      public string guild_name { get; set; }

      public int leader_creature_data_id { get; set; }

      /// <summary>
      /// Creates a fresh instance and delegates to the overload that takes an instance. Fields
      /// absent from the input keep their defaults: zero for integers and null for strings.
      /// </summary>
      public static UserRankInfo Deserialize(global::System.IO.Stream stream)
      {
        var instance = new UserRankInfo();
        Deserialize(stream, instance);
        return instance;
      }

      /// <summary>
      /// Fresh-instance wrapper around the length-prefixed reader; it consumes the prefix and
      /// exactly the bytes it announces.
      /// </summary>
      public static UserRankInfo DeserializeLengthDelimited(global::System.IO.Stream stream)
      {
        var instance = new UserRankInfo();
        DeserializeLengthDelimited(stream, instance);
        return instance;
      }

      /// <summary>
      /// Fresh-instance wrapper for the case where the caller already knows the message's byte
      /// count.
      /// </summary>
      public static UserRankInfo DeserializeLength(global::System.IO.Stream stream, int length)
      {
        var instance = new UserRankInfo();
        DeserializeLength(stream, length, instance);
        return instance;
      }

      /// <summary>
      /// Wraps the array in a MemoryStream that is disposed once decoding ends. Because the
      /// unbounded reader stops only at end of stream, the whole array is read as one message.
      /// </summary>
      public static UserRankInfo Deserialize(byte[] buffer)
      {
        var instance = new UserRankInfo();
        using (var ms = new global::System.IO.MemoryStream(buffer))
          Deserialize(ms, instance);
        return instance;
      }

      /// <summary>
      /// Merges the array's fields into an existing instance. Properties not present in the array
      /// keep whatever values they already had.
      /// </summary>
      public static UserRankInfo Deserialize(byte[] buffer, UserRankInfo instance)
      {
        using (var ms = new global::System.IO.MemoryStream(buffer))
          Deserialize(ms, instance);
        return instance;
      }

      /// <summary>
      /// Decodes until the stream runs out, so the message must be the last thing in the stream;
      /// any bytes after it would be read as more fields of this message. End of stream counts as a
      /// normal finish only when it falls where a key would start.
      /// </summary>
      public static UserRankInfo Deserialize(global::System.IO.Stream stream, UserRankInfo instance)
      {
        while (true)
        {
          int key = stream.ReadByte();
          switch (key)
          {
            case -1:
              return instance;
            case ((user_idFieldID << 3) | (int)global::SilentOrbit.ProtocolBuffers.Wire.VarInt):
              instance.user_id = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            case ((user_rankFieldID << 3) | (int)global::SilentOrbit.ProtocolBuffers.Wire.VarInt):
              instance.user_rank = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            case ((rankFieldID << 3) | (int)global::SilentOrbit.ProtocolBuffers.Wire.VarInt):
              instance.rank = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            // Strings use wire type LengthDelimited (2), so this key is 4 << 3 | 2 = 34. The value
            // is read as a length-prefixed string, matching the UTF-8 bytes that Serialize writes
            // through WriteBytes.
            case ((nicknameFieldID << 3) | (int)global::SilentOrbit.ProtocolBuffers.Wire.LengthDelimited):
              instance.nickname = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
              continue;
            case ((guild_markFieldID << 3) | (int)global::SilentOrbit.ProtocolBuffers.Wire.VarInt):
              instance.guild_mark = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            case ((guild_nameFieldID << 3) | (int)global::SilentOrbit.ProtocolBuffers.Wire.LengthDelimited):
              instance.guild_name = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
              continue;
            case ((leader_creature_data_idFieldID << 3) | (int)global::SilentOrbit.ProtocolBuffers.Wire.VarInt):
              instance.leader_creature_data_id = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            // Unknown keys, and known fields with an unexpected wire type, are parsed from this
            // byte and then skipped; the loop then goes on to the next key.
            default:
              var field = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)key, stream);
              if (field.Field == 0)
                throw new global::System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
              SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, field);
              continue;
          }
        }
      }

      public static UserRankInfo DeserializeLengthDelimited(global::System.IO.Stream stream, UserRankInfo instance)
      {
        // Works like SweepDungeonResult's length-delimited reader, minus the list setup. The
        // relative prefix becomes an absolute end, and both running out of data and overrunning
        // that end raise exceptions.
        var length = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
        length += stream.Position;
        while (stream.Position < length)
        {
          int key = stream.ReadByte();
          if (key == -1)
            throw new global::System.IO.EndOfStreamException();
          switch (key)
          {
            case ((user_idFieldID << 3) | (int)global::SilentOrbit.ProtocolBuffers.Wire.VarInt):
              instance.user_id = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            case ((user_rankFieldID << 3) | (int)global::SilentOrbit.ProtocolBuffers.Wire.VarInt):
              instance.user_rank = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            case ((rankFieldID << 3) | (int)global::SilentOrbit.ProtocolBuffers.Wire.VarInt):
              instance.rank = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            case ((nicknameFieldID << 3) | (int)global::SilentOrbit.ProtocolBuffers.Wire.LengthDelimited):
              instance.nickname = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
              continue;
            case ((guild_markFieldID << 3) | (int)global::SilentOrbit.ProtocolBuffers.Wire.VarInt):
              instance.guild_mark = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            case ((guild_nameFieldID << 3) | (int)global::SilentOrbit.ProtocolBuffers.Wire.LengthDelimited):
              instance.guild_name = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
              continue;
            case ((leader_creature_data_idFieldID << 3) | (int)global::SilentOrbit.ProtocolBuffers.Wire.VarInt):
              instance.leader_creature_data_id = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
          }
          var field = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)key, stream);
          if (field.Field == 0)
            throw new global::System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
          SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, field);
        }
        if (stream.Position != length)
          throw new global::System.InvalidOperationException("Read past max limit");
        return instance;
      }

      /// <summary>
      /// Bounded by a byte count the caller supplies instead of a prefix. A length of 0 reads
      /// nothing and returns the instance as given.
      /// </summary>
      public static UserRankInfo DeserializeLength(global::System.IO.Stream stream, int length, UserRankInfo instance)
      {
        long limit = stream.Position + length;
        while (stream.Position < limit)
        {
          int key = stream.ReadByte();
          if (key == -1)
            throw new global::System.IO.EndOfStreamException();
          switch (key)
          {
            case ((user_idFieldID << 3) | (int)global::SilentOrbit.ProtocolBuffers.Wire.VarInt):
              instance.user_id = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            case ((user_rankFieldID << 3) | (int)global::SilentOrbit.ProtocolBuffers.Wire.VarInt):
              instance.user_rank = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            case ((rankFieldID << 3) | (int)global::SilentOrbit.ProtocolBuffers.Wire.VarInt):
              instance.rank = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            case ((nicknameFieldID << 3) | (int)global::SilentOrbit.ProtocolBuffers.Wire.LengthDelimited):
              instance.nickname = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
              continue;
            case ((guild_markFieldID << 3) | (int)global::SilentOrbit.ProtocolBuffers.Wire.VarInt):
              instance.guild_mark = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            case ((guild_nameFieldID << 3) | (int)global::SilentOrbit.ProtocolBuffers.Wire.LengthDelimited):
              instance.guild_name = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
              continue;
            case ((leader_creature_data_idFieldID << 3) | (int)global::SilentOrbit.ProtocolBuffers.Wire.VarInt):
              instance.leader_creature_data_id = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
          }
          var field = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)key, stream);
          if (field.Field == 0)
            throw new global::System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
          SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, field);
        }
        if (stream.Position != limit)
          throw new global::System.InvalidOperationException("Read past max limit");
        return instance;
      }

      /// <summary>
      /// Writes fields 1 to 7 in order with no length prefix. Integer fields are always written;
      /// the two strings are written only when they are non-null.
      /// </summary>
      public static void Serialize(global::System.IO.Stream stream, UserRankInfo instance)
      {
        using (var unusedBuffer = new global::System.IO.MemoryStream(0))
        {
          stream.WriteByte((user_idFieldID << 3) | (int)global::SilentOrbit.ProtocolBuffers.Wire.VarInt);
          SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.user_id);
          stream.WriteByte((user_rankFieldID << 3) | (int)global::SilentOrbit.ProtocolBuffers.Wire.VarInt);
          SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.user_rank);
          stream.WriteByte((rankFieldID << 3) | (int)global::SilentOrbit.ProtocolBuffers.Wire.VarInt);
          SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.rank);
          if (instance.nickname != null)
          {
            stream.WriteByte((nicknameFieldID << 3) | (int)global::SilentOrbit.ProtocolBuffers.Wire.LengthDelimited);
            // The string is encoded to UTF-8 before writing, so the length prefix counts bytes
            // rather than characters. A nickname of three two-byte characters is written with
            // length 6.
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.nickname));
          }
          stream.WriteByte((guild_markFieldID << 3) | (int)global::SilentOrbit.ProtocolBuffers.Wire.VarInt);
          SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.guild_mark);
          if (instance.guild_name != null)
          {
            stream.WriteByte((guild_nameFieldID << 3) | (int)global::SilentOrbit.ProtocolBuffers.Wire.LengthDelimited);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.guild_name));
          }
          stream.WriteByte((leader_creature_data_idFieldID << 3) | (int)global::SilentOrbit.ProtocolBuffers.Wire.VarInt);
          SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.leader_creature_data_id);
        }
      }

      /// <summary>
      /// Buffers the serialized message in memory and returns a copy of its bytes.
      /// SerializeLengthDelimited needs that full byte count in advance.
      /// </summary>
      public static byte[] SerializeToBytes(UserRankInfo instance)
      {
        using (var ms = new global::System.IO.MemoryStream())
        {
          Serialize(ms, instance);
          return ms.ToArray();
        }
      }

      /// <summary>
      /// Writes the body length as a varint and then the body. DeserializeLengthDelimited expects
      /// exactly this layout.
      /// </summary>
      public static void SerializeLengthDelimited(global::System.IO.Stream stream, UserRankInfo instance)
      {
        var data = SerializeToBytes(instance);
        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
        stream.Write(data, 0, data.Length);
      }
    }

    [global::System.Serializable]
    public partial class NewMarkInfo
    {
      /// <summary>
      /// Field numbers for the 37 fields. Numbers 1 to 15 give keys below 128 for any wire type, so
      /// those keys fit in one byte. From 16 upward the key takes two varint bytes; for example,
      /// field 16 with VarInt gives key 128.
      /// </summary>
      public const int mail_countFieldID = 1;
      public const int advent_dungeon_listFieldID = 2;
      public const int battling_raid_idFieldID = 3;
      public const int has_response_friendFieldID = 4;
      public const int enable_accumulate_purchase_eventFieldID = 5;
      public const int enable_accumulate_use_eventFieldID = 6;
      public const int enable_daily_purchase_eventFieldID = 7;
      public const int enable_daily_use_eventFieldID = 8;
      public const int has_accumulate_purchase_receive_rewardFieldID = 9;
      public const int has_accumulate_use_receive_rewardFieldID = 10;
      public const int has_daily_purchase_receive_rewardFieldID = 11;
      public const int has_daily_use_receive_rewardFieldID = 12;
      public const int has_receive_vip_creatureFieldID = 13;
      public const int enable_hard_mode_shopFieldID = 14;
      public const int enable_rank_achieve_eventFieldID = 15;
      public const int enable_attendance_eventFieldID = 16;
      public const int enable_event_gacha_eventFieldID = 17;
      public const int has_receive_rank_achieve_event_rewardFieldID = 18;
      public const int has_receive_attendance_event_rewardFieldID = 19;
      public const int has_receive_event_gacha_event_rewardFieldID = 20;
      public const int remain_lucky_ruby_countFieldID = 21;
      public const int enable_lucky_ruby_eventFieldID = 22;
      public const int enable_advent_shopFieldID = 23;
      public const int has_challenge_arena_noticeFieldID = 24;
      public const int has_challenge_arena_wave_rewardFieldID = 25;
      public const int has_challenge_tower_noticeFieldID = 26;
      public const int enable_main_shop_bannerFieldID = 27;
      public const int enable_ruby_king_eventFieldID = 28;
      public const int has_unchecked_ruby_king_rank_infoFieldID = 29;
      public const int enable_gem_payback_eventFieldID = 30;
      public const int enable_gacha_payback_eventFieldID = 31;
      public const int enable_special_achieve_eventFieldID = 32;
      public const int has_receive_special_achieve_event_rewardFieldID = 33;
      public const int has_user_rank_achieve_rewardFieldID = 34;
      public const int has_receive_welcome_rewardFieldID = 35;
      public const int has_unpurchased_special_boxFieldID = 36;
      public const int has_unpurchased_limited_packageFieldID = 37;

      public NewMarkInfo()
      {
      }

      /// <summary>
      /// Each wrapper in this group builds a new instance and passes it to the overload with the
      /// same framing. Absent fields therefore keep the constructor's defaults.
      /// </summary>
      public static NewMarkInfo Deserialize(global::System.IO.Stream stream)
      {
        var instance = new NewMarkInfo();
        Deserialize(stream, instance);
        return instance;
      }

      public static NewMarkInfo DeserializeLengthDelimited(global::System.IO.Stream stream)
      {
        var instance = new NewMarkInfo();
        DeserializeLengthDelimited(stream, instance);
        return instance;
      }

      public static NewMarkInfo DeserializeLength(global::System.IO.Stream stream, int length)
      {
        var instance = new NewMarkInfo();
        DeserializeLength(stream, length, instance);
        return instance;
      }

      /// <summary>
      /// The array is read through a MemoryStream that is disposed after decoding, and the whole
      /// array is treated as a single message.
      /// </summary>
      public static NewMarkInfo Deserialize(byte[] buffer)
      {
        var instance = new NewMarkInfo();
        using (var ms = new global::System.IO.MemoryStream(buffer))
          Deserialize(ms, instance);
        return instance;
      }

      /// <summary>
      /// Decodes into the caller's instance instead of a new one, so values already set survive
      /// unless the array carries those fields.
      /// </summary>
      public static NewMarkInfo Deserialize(byte[] buffer, NewMarkInfo instance)
      {
        using (var ms = new global::System.IO.MemoryStream(buffer))
          Deserialize(ms, instance);
        return instance;
      }
    }
  }
}
