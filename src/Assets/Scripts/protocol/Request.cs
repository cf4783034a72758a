/*
 * Reads and writes four protocol-buffer messages nested in the partial Request class: Dungeon,
 * ArenaLoginInfo, SimpleSnapshot and ReplayInfo. Each message has readers in three shapes: read to
 * the end of the stream, read a varint length prefix and then that many bytes, or read a byte
 * count the caller supplies. The readers that take an instance fill it in place and return it.
 * Writers emit fields in ascending field-number order, each as a key byte followed by a varint or
 * a length-prefixed body. SimpleSnapshot nests Creature, Object and Item messages through their
 * own length-delimited readers and Serialize methods.
 */
namespace creatures {
  public partial class Request {

    public partial class Dungeon  {

      /// <summary>
      /// Wraps the buffer in a MemoryStream and reads to its end, so the buffer must hold exactly
      /// one Dungeon with no length prefix. Fields present in the bytes overwrite those already on
      /// instance, and absent ones keep their old values.
      /// </summary>
      public static creatures.Request.Dungeon Deserialize(byte[] buffer, creatures.Request.Dungeon instance) {
        using(var ms = new System.IO.MemoryStream(buffer))
          Deserialize(ms, instance);
        return instance;
      }

      /// <summary>
      /// Reads key/value pairs until ReadByte reports end of stream, so this overload consumes
      /// everything left in the stream. A key byte is (field number &lt;&lt; 3) | wire type, and
      /// every field here is a varint (wire type 0). That gives key bytes 8, 16, 24 and 32 for
      /// fields 1 to 4, and 80 and 88 for fields 10 and 11.
      /// </summary>
      public static creatures.Request.Dungeon Deserialize(global::System.IO.Stream stream, creatures.Request.Dungeon instance)  {
        while (true)  {
          // End of stream is only checked at a key boundary; a value cut short partway through is
          // left to ReadUInt64.
          int keyByte = stream.ReadByte();
          if (keyByte == -1)
            break;
          // A known single-byte key is matched directly, and continue bypasses the generic key
          // handling below.
          switch (keyByte) {
            case 8:
              // The 64-bit varint is narrowed to int without a check. In the default unchecked
              // context, 4294967301 (2^32 + 5) becomes 5. A negative int that Serialize wrote as a
              // sign-extended ulong comes back as the same negative number.
              instance.dungeon_type = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            case 16:
              instance.dungeon_id = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            case 24:
              instance.region_id = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            case 32:
              instance.friend_user_id = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            case 80:
              instance.world_id = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            case 88:
              instance.dead_creature_count = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
          }
          // Any key byte not matched above lands here, including a known field number sent with a
          // different wire type. ReadKey decodes the full key, which takes more than one byte when
          // the field number is 16 or more.
          var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
          uint field = key.Field;
          // Field number 0 is not valid in protocol buffers, so it is treated as misaligned or
          // corrupt input rather than skipped.
          if (field == 0U)
            throw new System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
          // SkipKey discards the value according to its wire type, so fields this class doesn't
          // handle are passed over.
          SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
        }
        return instance;
      }

      /// <summary>
      /// Reads a varint length prefix, then reads fields until the stream position reaches start +
      /// length; Stream.Position requires a seekable stream. Example: a prefix of 4 that leaves the
      /// position at 10 gives a limit of 14. Keys 8 and 16, each with a one-byte value, move the
      /// position from 10 to 12 to 14, and the loop stops exactly at the limit.
      /// </summary>
      public static creatures.Request.Dungeon DeserializeLengthDelimited(System.IO.Stream stream, creatures.Request.Dungeon instance) {
        long length = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
        long limit = stream.Position + length;
        while (true) {
          // Reaching the limit exactly ends the message. Going past it means a value straddled the
          // declared length, and that is reported as an error rather than accepted.
          if (stream.Position >= limit) {
            if (stream.Position == limit)
              break;
            else
              throw new System.InvalidOperationException("Read past max limit");
          }
          int keyByte = stream.ReadByte();
          // Unlike the read-to-end overload, running out of bytes before the limit is an error,
          // because the prefix promised more data.
          if (keyByte == -1)
            throw new System.IO.EndOfStreamException();
          switch (keyByte) {
            case 8:
              instance.dungeon_type = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            case 16:
              instance.dungeon_id = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            case 24:
              instance.region_id = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            case 32:
              instance.friend_user_id = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            case 80:
              instance.world_id = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            case 88:
              instance.dead_creature_count = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
          }
          var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
          uint field = key.Field;
          if (field == 0U)
            throw new System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
          SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
        }
        return instance;
      }

      /// <summary>
      /// Uses the same bounded loop as DeserializeLengthDelimited, but the caller supplies the byte
      /// count, for when the length has already been read. A length of 0 returns instance unchanged
      /// without reading anything.
      /// </summary>
      public static creatures.Request.Dungeon DeserializeLength(System.IO.Stream stream, int length, creatures.Request.Dungeon instance) {
        long limit = stream.Position + length;
        while (true) {
          if (stream.Position >= limit) {
            if (stream.Position == limit)
              break;
            else
              throw new System.InvalidOperationException("Read past max limit");
          }
          int keyByte = stream.ReadByte();
          if (keyByte == -1)
            throw new System.IO.EndOfStreamException();
          switch (keyByte) {
            case 8:
              instance.dungeon_type = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            case 16:
              instance.dungeon_id = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            case 24:
              instance.region_id = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            case 32:
              instance.friend_user_id = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            case 80:
              instance.world_id = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            case 88:
              instance.dead_creature_count = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
          }
          var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
          uint field = key.Field;
          if (field == 0U)
            throw new System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
          SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
        }
        return instance;
      }


      /// <summary>
      /// These are plain ints with no presence tracking, so on a new instance a field missing from
      /// the input looks the same as one sent as 0.
      /// </summary>
      public int dungeon_type { get; set; }
      public int dungeon_id { get; set; }
      public int region_id { get; set; }
      public int friend_user_id { get; set; }
      public int world_id { get; set; }
      public int dead_creature_count { get; set; }

      /// <summary>
      /// Writes all six fields unconditionally, zeros included, in field order 1, 2, 3, 4, 10, 11.
      /// Each value is cast to ulong before varint encoding, so a negative int sign-extends and
      /// takes ten bytes, while values from 0 to 127 take one. A Dungeon with all small values
      /// therefore serializes to 12 bytes.
      /// </summary>
      public static void Serialize(System.IO.Stream stream, creatures.Request.Dungeon instance) {
        stream.WriteByte((byte)8);
        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.dungeon_type);
        stream.WriteByte((byte)16);
        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.dungeon_id);
        stream.WriteByte((byte)24);
        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.region_id);
        stream.WriteByte((byte)32);
        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.friend_user_id);
        stream.WriteByte((byte)80);
        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.world_id);
        stream.WriteByte((byte)88);
        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.dead_creature_count);
      }



      /// <summary>
      /// ToArray copies only the bytes written, not the MemoryStream's spare capacity.
      /// </summary>
      public static byte[] SerializeToBytes(creatures.Request.Dungeon instance) {
        using(var ms = new System.IO.MemoryStream()) {
          Serialize(ms, instance);
          return ms.ToArray();
        }
      }

      /// <summary>
      /// The body is serialized in full first because its byte count must be written as a varint
      /// prefix ahead of it. A 12-byte Dungeon becomes 13 bytes with its one-byte prefix.
      /// </summary>
      public static void SerializeLengthDelimited(System.IO.Stream stream, creatures.Request.Dungeon instance) {
        byte[] buffer = SerializeToBytes(instance);
        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
        stream.Write(buffer, 0, buffer.Length);
      }


      // the one-argument reader the Request reader calls
      public static Dungeon DeserializeLengthDelimited(System.IO.Stream stream)
      {
        var instance = new Dungeon();
        // The two-argument overload reads the length prefix itself, so stream must be positioned
        // at that prefix.
        DeserializeLengthDelimited(stream, instance);
        return instance;
      }
    }


    /// <summary>
    /// Two-field message whose FieldID constants match its key bytes: field 1 as a varint gives 8,
    /// and field 2 gives 16.
    /// </summary>
    [System.Serializable]
    public class ArenaLoginInfo  {
      public const int duel_idFieldID = 1;
      public const int user_idFieldID = 2;

      public ArenaLoginInfo() {}
      /// <summary>
      /// Each of these convenience readers creates a fresh instance and delegates to the matching
      /// overload that fills one in place.
      /// </summary>
      public static creatures.Request.ArenaLoginInfo Deserialize(System.IO.Stream stream)  {
        creatures.Request.ArenaLoginInfo instance = new creatures.Request.ArenaLoginInfo();
        Deserialize(stream, instance);
        return instance;
      }

      public static creatures.Request.ArenaLoginInfo DeserializeLengthDelimited(System.IO.Stream stream)  {
        creatures.Request.ArenaLoginInfo instance = new creatures.Request.ArenaLoginInfo();
        DeserializeLengthDelimited(stream, instance);
        return instance;
      }

      public static creatures.Request.ArenaLoginInfo DeserializeLength(System.IO.Stream stream, int length)  {
        creatures.Request.ArenaLoginInfo instance = new creatures.Request.ArenaLoginInfo();
        DeserializeLength(stream, length, instance);
        return instance;
      }

      /// <summary>
      /// Reads the whole buffer as one message with no length prefix.
      /// </summary>
      public static creatures.Request.ArenaLoginInfo Deserialize(byte[] buffer) {
        creatures.Request.ArenaLoginInfo instance = new creatures.Request.ArenaLoginInfo();
        using(var ms = new System.IO.MemoryStream(buffer))
          Deserialize(ms, instance);
        return instance;
      }

      public static creatures.Request.ArenaLoginInfo Deserialize(byte[] buffer, creatures.Request.ArenaLoginInfo instance) {
        using(var ms = new System.IO.MemoryStream(buffer))
          Deserialize(ms, instance);
        return instance;
      }

      /// <summary>
      /// Follows the same scheme as Dungeon: key 8 is duel_id and key 16 is user_id, both varints
      /// narrowed to int. Other keys are decoded and skipped, and field 0 is rejected.
      /// </summary>
      public static creatures.Request.ArenaLoginInfo Deserialize(global::System.IO.Stream stream, creatures.Request.ArenaLoginInfo instance)  {
        while (true)  {
          int keyByte = stream.ReadByte();
          if (keyByte == -1)
            break;
          switch (keyByte) {
            case 8:
              instance.duel_id = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            case 16:
              instance.user_id = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
          }
          var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
          uint field = key.Field;
          if (field == 0U)
            throw new System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
          SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
        }
        return instance;
      }

      /// <summary>
      /// Bounded by a varint length prefix and Stream.Position, so the stream must be seekable.
      /// Stopping anywhere except exactly on the limit throws.
      /// </summary>
      public static creatures.Request.ArenaLoginInfo DeserializeLengthDelimited(System.IO.Stream stream, creatures.Request.ArenaLoginInfo instance) {
        long length = (long) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
        long limit = stream.Position + length;
        while (true) {
          if (stream.Position >= limit) {
            if (stream.Position == limit)
              break;
            else
              throw new System.InvalidOperationException("Read past max limit");
          }
          int keyByte = stream.ReadByte();
          if (keyByte == -1)
            throw new System.IO.EndOfStreamException();
          switch (keyByte) {
            case 8:
              instance.duel_id = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            case 16:
              instance.user_id = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
          }
          var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
          uint field = key.Field;
          if (field == 0U)
            throw new System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
          SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
        }
        return instance;
      }

      /// <summary>
      /// Variant for when the caller already knows the byte count, for example after consuming the
      /// prefix itself.
      /// </summary>
      public static creatures.Request.ArenaLoginInfo DeserializeLength(System.IO.Stream stream, int length, creatures.Request.ArenaLoginInfo instance) {
        long limit = stream.Position + length;
        while (true) {
          if (stream.Position >= limit) {
            if (stream.Position == limit)
              break;
            else
              throw new System.InvalidOperationException("Read past max limit");
          }
          int keyByte = stream.ReadByte();
          if (keyByte == -1)
            throw new System.IO.EndOfStreamException();
          switch (keyByte) {
            case 8:
              instance.duel_id = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            case 16:
              instance.user_id = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
          }
          var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
          uint field = key.Field;
          if (field == 0U)
            throw new System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
          SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
        }
        return instance;
      }


      /// <summary>
      /// Both are stored as int, so a varint beyond int range is truncated on read.
      /// </summary>
      public int duel_id { get; set; }
      public int user_id { get; set; }

      /// <summary>
      /// Always writes both fields, which takes 4 bytes when both values are between 0 and 127.
      /// </summary>
      public static void Serialize(System.IO.Stream stream, creatures.Request.ArenaLoginInfo instance) {
        stream.WriteByte((byte)8);
        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.duel_id);
        stream.WriteByte((byte)16);
        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.user_id);
      }



      public static byte[] SerializeToBytes(creatures.Request.ArenaLoginInfo instance) {
        using(var ms = new System.IO.MemoryStream()) {
          Serialize(ms, instance);
          return ms.ToArray();
        }
      }

      /// <summary>
      /// Writes the prefix and then the body; for example, a 4-byte body is preceded by the single
      /// varint byte 4.
      /// </summary>
      public static void SerializeLengthDelimited(System.IO.Stream stream, creatures.Request.ArenaLoginInfo instance) {
        byte[] buffer = SerializeToBytes(instance);
        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
        stream.Write(buffer, 0, buffer.Length);
      }

    }


    /// <summary>
    /// The FieldID constants give the key bytes used below as (id &lt;&lt; 3) | wire type. Scalars
    /// use wire type 0: random_count 1 gives 8, field_skill_position 7 gives 56, turn_count 10
    /// gives 80. Nested-message lists use wire type 2: blue_troop 4 gives 34, objects 6 gives 50,
    /// red_troop_equip_item 9 gives 74.
    /// </summary>
    [System.Serializable]
    public class SimpleSnapshot  {
      public const int random_countFieldID = 1;
      public const int skill_table_indexFieldID = 2;
      public const int sync_serialFieldID = 3;
      public const int blue_troopFieldID = 4;
      public const int red_troopFieldID = 5;
      public const int objectsFieldID = 6;
      public const int field_skill_positionFieldID = 7;
      public const int blue_troop_equip_itemFieldID = 8;
      public const int red_troop_equip_itemFieldID = 9;
      public const int turn_countFieldID = 10;

      public SimpleSnapshot() {}
      /// <summary>
      /// These convenience readers allocate a new instance whose lists start null; the overload
      /// they delegate to creates the lists.
      /// </summary>
      public static creatures.Request.SimpleSnapshot Deserialize(System.IO.Stream stream)  {
        creatures.Request.SimpleSnapshot instance = new creatures.Request.SimpleSnapshot();
        Deserialize(stream, instance);
        return instance;
      }

      public static creatures.Request.SimpleSnapshot DeserializeLengthDelimited(System.IO.Stream stream)  {
        creatures.Request.SimpleSnapshot instance = new creatures.Request.SimpleSnapshot();
        DeserializeLengthDelimited(stream, instance);
        return instance;
      }

      public static creatures.Request.SimpleSnapshot DeserializeLength(System.IO.Stream stream, int length)  {
        creatures.Request.SimpleSnapshot instance = new creatures.Request.SimpleSnapshot();
        DeserializeLength(stream, length, instance);
        return instance;
      }

      public static creatures.Request.SimpleSnapshot Deserialize(byte[] buffer) {
        creatures.Request.SimpleSnapshot instance = new creatures.Request.SimpleSnapshot();
        using(var ms = new System.IO.MemoryStream(buffer))
          Deserialize(ms, instance);
        return instance;
      }

      public static creatures.Request.SimpleSnapshot Deserialize(byte[] buffer, creatures.Request.SimpleSnapshot instance) {
        using(var ms = new System.IO.MemoryStream(buffer))
          Deserialize(ms, instance);
        return instance;
      }

      /// <summary>
      /// Creates any null list before reading, so the repeated-field cases can call Add without
      /// checks. Lists already on instance are not cleared, so reading into a used instance appends
      /// to its troops, objects, positions and items rather than replacing them. Scalar fields are
      /// simply overwritten.
      /// </summary>
      public static creatures.Request.SimpleSnapshot Deserialize(global::System.IO.Stream stream, creatures.Request.SimpleSnapshot instance)  {
        if (instance.blue_troop == null)
          instance.blue_troop = new System.Collections.Generic.List<Creature>();
        if (instance.red_troop == null)
          instance.red_troop = new System.Collections.Generic.List<Creature>();
        if (instance.objects == null)
          instance.objects = new System.Collections.Generic.List<Object>();
        if (instance.field_skill_position == null)
          instance.field_skill_position = new System.Collections.Generic.List<int>();
        if (instance.blue_troop_equip_item == null)
          instance.blue_troop_equip_item = new System.Collections.Generic.List<Item>();
        if (instance.red_troop_equip_item == null)
          instance.red_troop_equip_item = new System.Collections.Generic.List<Item>();
        while (true)  {
          int keyByte = stream.ReadByte();
          if (keyByte == -1)
            break;
          // Each occurrence of a repeated key adds one element, so list order follows the order of
          // the input.
          switch (keyByte) {
            case 8:
              instance.random_count = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            case 16:
              instance.skill_table_index = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            case 24:
              instance.sync_serial = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            case 34:
              // Key 34 is followed by a length-prefixed Creature body; Creature's length-delimited
              // reader consumes both the prefix and exactly that body.
              instance.blue_troop.Add(Creature.DeserializeLengthDelimited(stream));
              continue;
            case 42:
              instance.red_troop.Add(Creature.DeserializeLengthDelimited(stream));
              continue;
            case 50:
              // Key 50 carries one length-prefixed Object body per element.
              instance.objects.Add(Object.DeserializeLengthDelimited(stream));
              continue;
            case 56:
              // field_skill_position is read only in unpacked form, with key byte 56 and one
              // varint per element. A packed encoding of field 7 would use key byte 58, which
              // doesn't match here and goes to the skip path.
              instance.field_skill_position.Add((int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
              continue;
            case 66:
              instance.blue_troop_equip_item.Add(Item.DeserializeLengthDelimited(stream));
              continue;
            case 74:
              instance.red_troop_equip_item.Add(Item.DeserializeLengthDelimited(stream));
              continue;
            case 80:
              instance.turn_count = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
          }
          // Unmatched keys, including fields 11 and above, are decoded in full and skipped.
          var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
          uint field = key.Field;
          if (field == 0U)
            throw new System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
          SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
        }
        return instance;
      }

      /// <summary>
      /// Uses the same list setup and field cases as the read-to-end overload, but is bounded by a
      /// varint length prefix. The lists are created before the prefix is read, so they exist even
      /// if reading then throws.
      /// </summary>
      public static creatures.Request.SimpleSnapshot DeserializeLengthDelimited(System.IO.Stream stream, creatures.Request.SimpleSnapshot instance) {
        if (instance.blue_troop == null)
          instance.blue_troop = new System.Collections.Generic.List<Creature>();
        if (instance.red_troop == null)
          instance.red_troop = new System.Collections.Generic.List<Creature>();
        if (instance.objects == null)
          instance.objects = new System.Collections.Generic.List<Object>();
        if (instance.field_skill_position == null)
          instance.field_skill_position = new System.Collections.Generic.List<int>();
        if (instance.blue_troop_equip_item == null)
          instance.blue_troop_equip_item = new System.Collections.Generic.List<Item>();
        if (instance.red_troop_equip_item == null)
          instance.red_troop_equip_item = new System.Collections.Generic.List<Item>();
        long length = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
        long limit = stream.Position + length;
        while (true) {
          // A nested Creature, Object or Item that overruns the declared length leaves the
          // position past the limit, which trips this check on the next pass.
          if (stream.Position >= limit) {
            if (stream.Position == limit)
              break;
            else
              throw new System.InvalidOperationException("Read past max limit");
          }
          int keyByte = stream.ReadByte();
          if (keyByte == -1)
            throw new System.IO.EndOfStreamException();
          switch (keyByte) {
            case 8:
              instance.random_count = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            case 16:
              instance.skill_table_index = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            case 24:
              instance.sync_serial = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            case 34:
              instance.blue_troop.Add(Creature.DeserializeLengthDelimited(stream));
              continue;
            case 42:
              instance.red_troop.Add(Creature.DeserializeLengthDelimited(stream));
              continue;
            case 50:
              instance.objects.Add(Object.DeserializeLengthDelimited(stream));
              continue;
            case 56:
              instance.field_skill_position.Add((int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
              continue;
            case 66:
              instance.blue_troop_equip_item.Add(Item.DeserializeLengthDelimited(stream));
              continue;
            case 74:
              instance.red_troop_equip_item.Add(Item.DeserializeLengthDelimited(stream));
              continue;
            case 80:
              instance.turn_count = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
          }
          var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
          uint field = key.Field;
          if (field == 0U)
            throw new System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
          SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
        }
        return instance;
      }

      /// <summary>
      /// Variant with a caller-supplied length and the same list setup; a length of 0 still creates
      /// the empty lists and returns.
      /// </summary>
      public static creatures.Request.SimpleSnapshot DeserializeLength(System.IO.Stream stream, int length, creatures.Request.SimpleSnapshot instance) {
        if (instance.blue_troop == null)
          instance.blue_troop = new System.Collections.Generic.List<Creature>();
        if (instance.red_troop == null)
          instance.red_troop = new System.Collections.Generic.List<Creature>();
        if (instance.objects == null)
          instance.objects = new System.Collections.Generic.List<Object>();
        if (instance.field_skill_position == null)
          instance.field_skill_position = new System.Collections.Generic.List<int>();
        if (instance.blue_troop_equip_item == null)
          instance.blue_troop_equip_item = new System.Collections.Generic.List<Item>();
        if (instance.red_troop_equip_item == null)
          instance.red_troop_equip_item = new System.Collections.Generic.List<Item>();
        long limit = stream.Position + length;
        while (true) {
          if (stream.Position >= limit) {
            if (stream.Position == limit)
              break;
            else
              throw new System.InvalidOperationException("Read past max limit");
          }
          int keyByte = stream.ReadByte();
          if (keyByte == -1)
            throw new System.IO.EndOfStreamException();
          switch (keyByte) {
            case 8:
              instance.random_count = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            case 16:
              instance.skill_table_index = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            case 24:
              instance.sync_serial = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            case 34:
              instance.blue_troop.Add(Creature.DeserializeLengthDelimited(stream));
              continue;
            case 42:
              instance.red_troop.Add(Creature.DeserializeLengthDelimited(stream));
              continue;
            case 50:
              instance.objects.Add(Object.DeserializeLengthDelimited(stream));
              continue;
            case 56:
              instance.field_skill_position.Add((int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
              continue;
            case 66:
              instance.blue_troop_equip_item.Add(Item.DeserializeLengthDelimited(stream));
              continue;
            case 74:
              instance.red_troop_equip_item.Add(Item.DeserializeLengthDelimited(stream));
              continue;
            case 80:
              instance.turn_count = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
          }
          var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
          uint field = key.Field;
          if (field == 0U)
            throw new System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
          SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
        }
        return instance;
      }


      /// <summary>
      /// Scalars are ints with no presence flag. The six list properties can be null on an instance
      /// built by hand; Serialize handles that by writing nothing for them.
      /// </summary>
      public int random_count { get; set; }
      public int skill_table_index { get; set; }
      public int sync_serial { get; set; }
      /// <summary>
      /// Creatures and equipped items come in blue and red pairs, each under its own field number,
      /// so the two sides stay separate in the encoding.
      /// </summary>
      public System.Collections.Generic.List<creatures.Creature> blue_troop { get; set; }

      public System.Collections.Generic.List<creatures.Creature> red_troop { get; set; }

      public System.Collections.Generic.List<creatures.Object> objects { get; set; }

      public System.Collections.Generic.List<int> field_skill_position { get; set; }

      public System.Collections.Generic.List<creatures.Item> blue_troop_equip_item { get; set; }

      public System.Collections.Generic.List<creatures.Item> red_troop_equip_item { get; set; }

      public int turn_count { get; set; }

      /// <summary>
      /// Writes the three leading scalars, then each list in field order, then turn_count. Each
      /// nested message is first serialized into the scratch MemoryStream data, because its byte
      /// count has to go out as a varint prefix before the body. The same scratch stream is reused
      /// for every element instead of creating one per item.
      /// </summary>
      public static void Serialize(System.IO.Stream stream, creatures.Request.SimpleSnapshot instance) {
        using(System.IO.MemoryStream data = new System.IO.MemoryStream(0))
        {
        stream.WriteByte((byte)8);
        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.random_count);
        stream.WriteByte((byte)16);
        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.skill_table_index);
        stream.WriteByte((byte)24);
        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.sync_serial);
        if (instance.blue_troop != null)
        {
        foreach (var item in instance.blue_troop)
        {
          stream.WriteByte((byte)34);
          // SetLength(0) empties data so that bytes from the previous element are not carried into
          // this one.
          data.SetLength(0L);
          creatures.Creature.Serialize(data, item);
          uint len = (uint)data.Length;
          SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, len);
          // GetBuffer returns the whole internal array, which can be longer than what was written,
          // so only len bytes are copied. Example: a 20-byte Creature body goes out as 34, 20, and
          // then those 20 bytes.
          stream.Write(data.GetBuffer(), 0, (int)len);
      }
        }
        if (instance.red_troop != null)
        {
        foreach (var item in instance.red_troop)
        {
          stream.WriteByte((byte)42);
          data.SetLength(0L);
          creatures.Creature.Serialize(data, item);
          uint len = (uint)data.Length;
          SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, len);
          stream.Write(data.GetBuffer(), 0, (int)len);
      }
        }
        if (instance.objects != null)
        {
        foreach (var item in instance.objects)
        {
          stream.WriteByte((byte)50);
          data.SetLength(0L);
          creatures.Object.Serialize(data, item);
          uint len = (uint)data.Length;
          SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, len);
          stream.Write(data.GetBuffer(), 0, (int)len);
      }
        }
        // Integers are written unpacked, with key 56 before every element, which is the form the
        // readers accept. Negative values sign-extend to ten-byte varints.
        if (instance.field_skill_position != null)
        {
        foreach (var item in instance.field_skill_position)
        {
          stream.WriteByte((byte)56);
          SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)item);
        }
        }
        if (instance.blue_troop_equip_item != null)
        {
        foreach (var item in instance.blue_troop_equip_item)
        {
          stream.WriteByte((byte)66);
          data.SetLength(0L);
          creatures.Item.Serialize(data, item);
          uint len = (uint)data.Length;
          SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, len);
          stream.Write(data.GetBuffer(), 0, (int)len);
      }
        }
        if (instance.red_troop_equip_item != null)
        {
        foreach (var item in instance.red_troop_equip_item)
        {
          stream.WriteByte((byte)74);
          data.SetLength(0L);
          creatures.Item.Serialize(data, item);
          uint len = (uint)data.Length;
          SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, len);
          stream.Write(data.GetBuffer(), 0, (int)len);
      }
        }
        // turn_count is field 10, so it is written after the lists for fields 4 to 9 to keep
        // ascending field order.
        stream.WriteByte((byte)80);
        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.turn_count);
        }
      }



      /// <summary>
      /// Serializes into a growable MemoryStream and returns a copy of exactly the bytes written.
      /// </summary>
      public static byte[] SerializeToBytes(creatures.Request.SimpleSnapshot instance) {
        using(var ms = new System.IO.MemoryStream()) {
          Serialize(ms, instance);
          return ms.ToArray();
        }
      }

      /// <summary>
      /// Builds the complete body in memory first, since the varint prefix holding its length must
      /// come before it.
      /// </summary>
      public static void SerializeLengthDelimited(System.IO.Stream stream, creatures.Request.SimpleSnapshot instance) {
        byte[] buffer = SerializeToBytes(instance);
        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
        stream.Write(buffer, 0, buffer.Length);
      }

    }


    [System.Serializable]
    public partial class ReplayInfo  {
      /// <summary>
      /// These FieldID constants match the key bytes in ReadField. The varints are duel_id 1 to 8,
      /// ladder_score 4 to 32 and reward_ladder_score 5 to 40. The length-delimited fields are ment
      /// 2 to 18, nickname 3 to 26 and snapshot 6 to 50.
      /// </summary>
      public const int duel_idFieldID = 1;
      public const int mentFieldID = 2;
      public const int nicknameFieldID = 3;
      public const int ladder_scoreFieldID = 4;
      public const int reward_ladder_scoreFieldID = 5;
      public const int snapshotFieldID = 6;

      public ReplayInfo() {}
      /// <summary>
      /// These convenience readers allocate a fresh ReplayInfo and delegate to the in-place
      /// overloads below.
      /// </summary>
      public static creatures.Request.ReplayInfo Deserialize(System.IO.Stream stream)  {
        creatures.Request.ReplayInfo instance = new creatures.Request.ReplayInfo();
        Deserialize(stream, instance);
        return instance;
      }

      public static creatures.Request.ReplayInfo DeserializeLengthDelimited(System.IO.Stream stream)  {
        creatures.Request.ReplayInfo instance = new creatures.Request.ReplayInfo();
        DeserializeLengthDelimited(stream, instance);
        return instance;
      }

      public static creatures.Request.ReplayInfo DeserializeLength(System.IO.Stream stream, int length)  {
        creatures.Request.ReplayInfo instance = new creatures.Request.ReplayInfo();
        DeserializeLength(stream, length, instance);
        return instance;
      }

      /// <summary>
      /// Reads the entire buffer as one ReplayInfo with no prefix.
      /// </summary>
      public static creatures.Request.ReplayInfo Deserialize(byte[] buffer) {
        creatures.Request.ReplayInfo instance = new creatures.Request.ReplayInfo();
        using(var ms = new System.IO.MemoryStream(buffer))
          Deserialize(ms, instance);
        return instance;
      }

      public static creatures.Request.ReplayInfo Deserialize(byte[] buffer, creatures.Request.ReplayInfo instance) {
        using(var ms = new System.IO.MemoryStream(buffer))
          Deserialize(ms, instance);
        return instance;
      }


      // the fields, reader and writer of the replay message
      public long duel_id { get; set; }
      /// <summary>
      /// On a new instance the two strings and snapshot start null. A message lacking them leaves
      /// them null, and Serialize omits whichever ones are null.
      /// </summary>
      public string ment { get; set; }
      public string nickname { get; set; }
      public int ladder_score { get; set; }
      public int reward_ladder_score { get; set; }
      /// <summary>
      /// snapshot is kept as raw bytes: ReadBytes takes it as a length-delimited value, and nothing
      /// here decodes it further.
      /// </summary>
      public byte[] snapshot { get; set; }

      /// <summary>
      /// Reads to the end of the stream, handing each key byte to ReadField. Unlike in the bounded
      /// readers, reaching end of stream here is the normal way to finish.
      /// </summary>
      public static ReplayInfo Deserialize(System.IO.Stream stream, ReplayInfo instance)
      {
        while (true)
        {
          int keyByte = stream.ReadByte();
          if (keyByte == -1)
            break;
          ReadField(stream, keyByte, instance);
        }
        return instance;
      }

      public static ReplayInfo DeserializeLengthDelimited(System.IO.Stream stream, ReplayInfo instance)
      {
        // The varint length is narrowed to int, so a prefix above int.MaxValue becomes negative.
        // That puts the limit behind the current position, so DeserializeLength reads nothing and
        // throws on its final position check.
        int length = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
        return DeserializeLength(stream, length, instance);
      }

      public static ReplayInfo DeserializeLength(System.IO.Stream stream, int length, ReplayInfo instance)
      {
        // Stream.Position is read, so the stream must be seekable.
        long limit = stream.Position + length;
        // The loop stops once the position reaches or passes the limit, and overshoot is checked
        // after the loop. This has the same effect as the check-first loops in the other classes.
        while (stream.Position < limit)
        {
          int keyByte = stream.ReadByte();
          if (keyByte == -1)
            throw new System.IO.EndOfStreamException();
          ReadField(stream, keyByte, instance);
        }
        // A position above the limit means the last value ran past the declared length; ending
        // exactly on the limit is the only accepted outcome.
        if (stream.Position != limit)
          throw new System.InvalidOperationException("Read past max limit");
        return instance;
      }

      /// <summary>
      /// Shared by all three readers, it decodes one field from its already-read first key byte.
      /// Known keys are handled in one step. Anything else is decoded by ReadKey, rejected if its
      /// field number is 0, and otherwise skipped.
      /// </summary>
      static void ReadField(System.IO.Stream stream, int keyByte, ReplayInfo instance)
      {
        switch (keyByte)
        {
          case 8:
            // duel_id is a long here, so the full 64-bit varint is kept, and a negative value
            // written as a sign-extended ulong round-trips.
            instance.duel_id = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            return;
          case 18:
            // ment and nickname are length-delimited, and Serialize writes them as UTF-8 bytes.
            instance.ment = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
            return;
          case 26:
            instance.nickname = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
            return;
          case 32:
            // Scores are narrowed to int, as in the other messages, so values beyond int range
            // wrap.
            instance.ladder_score = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            return;
          case 40:
            instance.reward_ladder_score = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            return;
          case 50:
            instance.snapshot = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBytes(stream);
            return;
        }
        // ReadKey starts from the first byte, which has already been read, and pulls any further
        // key bytes from the stream.
        global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
        switch (key.Field)
        {
          case 0:
            throw new System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
        }
        global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
      }

      /// <summary>
      /// Writes duel_id and both scores unconditionally, but writes ment, nickname and snapshot
      /// only when they are non-null. A null value therefore reads back as null on a fresh
      /// instance. Fields go out in field order 1 to 6.
      /// </summary>
      public static void Serialize(System.IO.Stream stream, ReplayInfo instance)
      {
        stream.WriteByte(8);
        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.duel_id);
        if (instance.ment != null)
        {
          stream.WriteByte(18);
          // The length prefix counts UTF-8 bytes, not characters; for example, "é" is one char but
          // two bytes.
          global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.ment));
        }
        if (instance.nickname != null)
        {
          stream.WriteByte(26);
          global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.nickname));
        }
        stream.WriteByte(32);
        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.ladder_score);
        stream.WriteByte(40);
        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.reward_ladder_score);
        if (instance.snapshot != null)
        {
          stream.WriteByte(50);
          // snapshot is written as-is, with its byte length as the prefix.
          global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, instance.snapshot);
        }
      }

      /// <summary>
      /// Returns a copy of exactly the bytes that Serialize wrote.
      /// </summary>
      public static byte[] SerializeToBytes(ReplayInfo instance)
      {
        using (var ms = new System.IO.MemoryStream())
        {
          Serialize(ms, instance);
          return ms.ToArray();
        }
      }

      /// <summary>
      /// Writes a varint byte count followed by the body, which is the form
      /// DeserializeLengthDelimited reads back.
      /// </summary>
      public static void SerializeLengthDelimited(System.IO.Stream stream, ReplayInfo instance)
      {
        byte[] data = SerializeToBytes(instance);
        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
        stream.Write(data, 0, data.Length);
      }
    }

  }

}
