/*
 * Reads and writes three protocol-buffer messages nested in Response (SubstancePackageInfo,
 * RubyKingRankInfo and RubyKingRewardInfo), plus the EventType enum, using the SilentOrbit
 * ProtocolBuffers parser. Each message keeps its data in plain properties, each paired with a
 * constant holding its field number. The public Deserialize overloads all create or take an
 * instance and pass it to one of three loops: read to end of stream, read a varint length prefix
 * and stop there, or stop after a length the caller gives. Each loop decodes key bytes into
 * properties and hands nested EventReward records to EventReward.DeserializeLengthDelimited. The
 * Serialize methods write every scalar field, write strings only when they are non-null, and
 * length-prefix each EventReward. Only the stream position is shared between calls, so a length
 * prefix must come right before the message body it describes.
 */
#pragma warning disable 1591, 0612
#region Designer generated code

using scg = global::System.Collections.Generic;
namespace creatures {
  public partial class Response {
  #region Messages

  #region Nested types
    public partial class UpgradePlusBonusEvent {
      #region Enums

      /// <summary>
      /// Six event kinds numbered from 1 to 6; there is no member for 0, so a default-initialized
      /// EventType holds a value with no name.
      /// </summary>
      public enum EventType {
        ALL_CREATURE = 1,
        SPECIFIC_CREATURE = 2,
        CREATURE_ELEMENTAL_TYPE = 3,
        ALL_ITEM = 4,
        SPECIFIC_ITEM = 5,
        ITEM_TYPE = 6,
      }

      #endregion

    }
    [global::System.SerializableAttribute()]
    public partial class SubstancePackageInfo {
      #region Fields

  /// <summary>
  /// Each FieldID constant is the wire field number; the key byte the deserializers match is
  /// (number &lt;&lt; 3) | wire type, so field 1 as a varint is key 8 and field 2 as a
  /// length-delimited record is key 18.
  /// </summary>
  public const int event_idFieldID = 1;
      public int event_id { get; set; }
      public const int rewardsFieldID = 2;
      /// <summary>
      /// Repeated field: each occurrence of field 2 in the input adds one EventReward to the list,
      /// so entries keep the order they arrived in.
      /// </summary>
      public scg::List<EventReward> rewards { get; set; }
      public const int start_timeFieldID = 3;
      /// <summary>
      /// The three time fields are read as unsigned varints and cast to long, so a value written
      /// from a negative long comes back unchanged.
      /// </summary>
      public long start_time { get; set; }
      public const int end_timeFieldID = 4;
      public long end_time { get; set; }
      public const int remain_timeFieldID = 5;
      public long remain_time { get; set; }
      #endregion

      #region Constructors and Deserializers

      /// <summary>
      /// Leaves rewards null; every deserializer creates the list before reading, but an instance
      /// built here and never deserialized has a null list.
      /// </summary>
      public SubstancePackageInfo() {
      }

      /// <summary>
      /// Treats the whole rest of the stream as one message, so a stream holding several messages
      /// back to back would merge them into this one instance.
      /// </summary>
      public static SubstancePackageInfo Deserialize(global::System.IO.Stream stream) {
        SubstancePackageInfo instance = new SubstancePackageInfo();
        Deserialize(stream, instance);
        return instance;
      }

      /// <summary>
      /// Expects a varint byte count before the message body, the form SerializeLengthDelimited
      /// writes.
      /// </summary>
      public static SubstancePackageInfo DeserializeLengthDelimited(global::System.IO.Stream stream) {
        SubstancePackageInfo instance = new SubstancePackageInfo();
        DeserializeLengthDelimited(stream, instance);
        return instance;
      }

      /// <summary>
      /// For a body whose byte count the caller already knows, for example from an outer record; no
      /// prefix is read.
      /// </summary>
      public static SubstancePackageInfo DeserializeLength(global::System.IO.Stream stream, int length) {
        SubstancePackageInfo instance = new SubstancePackageInfo();
        DeserializeLength(stream, length, instance);
        return instance;
      }

      /// <summary>
      /// Wraps the array in a MemoryStream, so the whole array is parsed as a single message.
      /// </summary>
      public static SubstancePackageInfo Deserialize(byte[] buffer) {
        SubstancePackageInfo instance = new SubstancePackageInfo();
        using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream(buffer))
          Deserialize(ms, instance);
        return instance;
      }

      /// <summary>
      /// Fills the given instance rather than a new one: scalar fields present in the buffer
      /// overwrite old values, absent ones keep them, and rewards are appended to the existing
      /// list.
      /// </summary>
      public static SubstancePackageInfo Deserialize(byte[] buffer, SubstancePackageInfo instance) {
        using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream(buffer))
          Deserialize(ms, instance);
        return instance;
      }

      /// <summary>
      /// Loops until ReadByte returns -1. Common single-byte keys are matched directly, and any
      /// other key is decoded in full and then skipped, so fields from a newer schema are passed
      /// over.
      /// </summary>
      public static SubstancePackageInfo Deserialize(global::System.IO.Stream stream, SubstancePackageInfo instance) {
        // The list is made only when null, so calling this again on the same instance adds more
        // rewards to the old ones instead of replacing them.
        if(instance.rewards == null)
          instance.rewards = new scg::List<EventReward>();
        while (true) {
          // Reading one byte first is enough for every field numbered 1 to 15, since their varint
          // key fits in one byte.
          int keyByte = stream.ReadByte();
          if (keyByte == -1)
            break;
          // A matched case ends in continue and goes straight to the next key; only unmatched
          // bytes fall through to the generic key handling below.
          switch (keyByte) {
            case 8:
              // The varint is read as 64-bit and cut to int; a negative int is written
              // sign-extended, for example -1 as ten 0xFF-style bytes, and casting back gives -1
              // again.
              instance.event_id = (int)(SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
              continue;
            case 18:
              // Key 18 is field 2 with wire type 2: the nested record brings its own length
              // prefix, which EventReward.DeserializeLengthDelimited reads and stops at.
              instance.rewards.Add(EventReward.DeserializeLengthDelimited(stream));
              continue;
            case 24:
              // Key 24 is field 3 as a varint; 32 and 40 below are fields 4 and 5 in the same way.
              instance.start_time = (long)(SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
              continue;
            case 32:
              instance.end_time = (long)(SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
              continue;
            case 40:
              instance.remain_time = (long)(SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
              continue;
          }
          // Hands the already-read first byte to ReadKey, which reads any more varint key bytes
          // and splits the key into field number and wire type.
          SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
          // Field number 0 is not allowed in protocol buffers, so hitting it means the reader has
          // lost its place in the data.
          if (key.Field == 0)
            throw new global::System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
          // Uses the wire type to move past the unknown value so the next loop pass starts at a
          // key.
          SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
        }
        return instance;
      }
      
      /// <summary>
      /// Reads the varint length first, then parses keys until the stream position reaches the end
      /// of that span; needs a stream whose Position can be read.
      /// </summary>
      public static SubstancePackageInfo DeserializeLengthDelimited(global::System.IO.Stream stream, SubstancePackageInfo instance) {
        if(instance.rewards == null)
          instance.rewards = new scg::List<EventReward>();
        // Example: prefix 12 with the stream at position 100 after the prefix gives limit 112, and
        // the body occupies bytes 100 to 111.
        long limit = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
        limit += stream.Position;
        while (true) {
          // Landing exactly on the limit ends the message; being past it means a field value ran
          // over the stated length, which throws instead of quietly reading into the next message.
          if (stream.Position >= limit) {
            if(stream.Position == limit)
              break;
            else
              throw new global::System.InvalidOperationException("Read past max limit");
          }

          int keyByte = stream.ReadByte();
          // Unlike the read-to-end loop, running out of data here is an error, because the prefix
          // promised more bytes.
          if (keyByte == -1)
            throw new global::System.IO.EndOfStreamException();
          switch (keyByte) {
            case 8:
              instance.event_id = (int)(SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
              continue;
            case 18:
              instance.rewards.Add(EventReward.DeserializeLengthDelimited(stream));
              continue;
            case 24:
              instance.start_time = (long)(SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
              continue;
            case 32:
              instance.end_time = (long)(SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
              continue;
            case 40:
              instance.remain_time = (long)(SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
              continue;
          }
          SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
          if (key.Field == 0)
            throw new global::System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
          SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
        }
        return instance;
      }
      
      /// <summary>
      /// Same loop as the length-delimited form, but the span is the length passed in and no prefix
      /// is read from the stream.
      /// </summary>
      public static SubstancePackageInfo DeserializeLength(global::System.IO.Stream stream, int length, SubstancePackageInfo instance) {
        if(instance.rewards == null)
          instance.rewards = new scg::List<EventReward>();
        // Example: position 40 and length 10 give limit 50; the message must end exactly at byte
        // 50.
        long limit = stream.Position + length;
        while (true) {
          if (stream.Position >= limit) {
            if(stream.Position == limit)
              break;
            else
              throw new global::System.InvalidOperationException("Read past max limit");
          }

          int keyByte = stream.ReadByte();
          if (keyByte == -1)
            throw new global::System.IO.EndOfStreamException();
          switch (keyByte) {
            case 8:
              instance.event_id = (int)(SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
              continue;
            case 18:
              instance.rewards.Add(EventReward.DeserializeLengthDelimited(stream));
              continue;
            case 24:
              instance.start_time = (long)(SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
              continue;
            case 32:
              instance.end_time = (long)(SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
              continue;
            case 40:
              instance.remain_time = (long)(SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
              continue;
          }
          SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
          if (key.Field == 0)
            throw new global::System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
          SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
        }
        return instance;
      }
      #endregion


      #region Serializers
      /// <summary>
      /// Writes fields in field-number order; scalars are written even when zero, so a default
      /// instance still costs bytes for event_id and the three times.
      /// </summary>
      public static void Serialize(global::System.IO.Stream stream, SubstancePackageInfo instance) {
        // One scratch buffer is reused for every EventReward, so each nested length can be found
        // before its bytes are copied out.
        using (global::System.IO.MemoryStream msInner = new global::System.IO.MemoryStream(0)) {
          stream.WriteByte(8);
          // Key 8 is field 1 as a varint; the int is widened to ulong, so negative ids are written
          // in ten bytes.
          SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.event_id);
          // A null list writes nothing; an empty list writes nothing either, and both read back as
          // an empty list.
          if(instance.rewards != null) {
            foreach(var element in instance.rewards) {
              stream.WriteByte(try_raid_infoFieldID);
              // Clears the scratch buffer so one reward's bytes do not carry over into the next.
              msInner.SetLength(0);
              EventReward.Serialize(msInner, element);
              // The length is taken before writing because the nested record has to be prefixed
              // with its byte count.
              uint msInnerLen = (uint) msInner.Length;
              SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, msInnerLen);
              // GetBuffer gives the internal array, which can be longer than the data, so only
              // msInnerLen bytes are copied.
              stream.Write(msInner.GetBuffer(), 0, (int) msInnerLen);
            }
          }
          stream.WriteByte(dungeon_infoFieldID);
          SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.start_time);
          stream.WriteByte(changed_deck_infoFieldID);
          SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.end_time);
          stream.WriteByte(collection_book_pointFieldID);
          SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.remain_time);
        }
      }
      
      /// <summary>
      /// Serializes into a growable MemoryStream and returns a copy sized to exactly the bytes
      /// written.
      /// </summary>
      public static byte[] SerializeToBytes(SubstancePackageInfo instance) {
        using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream()) {
          Serialize(ms, instance);
          return ms.ToArray();
        }
      }

      /// <summary>
      /// Writes the byte count as a varint and then the body, the layout DeserializeLengthDelimited
      /// and the nested record readers expect.
      /// </summary>
      public static void SerializeLengthDelimited(global::System.IO.Stream stream, SubstancePackageInfo instance) {
        byte[] buffer = SerializeToBytes(instance);
        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
        stream.Write(buffer, 0, buffer.Length);
      }
      #endregion

    }
    [global::System.SerializableAttribute()]
    public partial class RubyKingRankInfo {
      #region Fields

  /// <summary>
  /// Field numbers skip from 6 to 11 and reach 31; fields 20, 21 and 31 need two-byte keys, so the
  /// readers handle them in a second switch after ReadKey.
  /// </summary>
  public const int rankFieldID = 1;
      public int rank { get; set; }
      public const int user_idFieldID = 2;
      public int user_id { get; set; }
      public const int leader_creature_data_idFieldID = 3;
      public int leader_creature_data_id { get; set; }
      public const int nicknameFieldID = 4;
      /// <summary>
      /// Read as a length-delimited UTF-8 string; Serialize leaves it out when null, so after a
      /// round trip a missing nickname stays null.
      /// </summary>
      public string nickname { get; set; }
      public const int user_rankFieldID = 5;
      public int user_rank { get; set; }
      public const int purchased_ruby_amountFieldID = 6;
      public int purchased_ruby_amount { get; set; }
      public const int guild_markFieldID = 11;
      public int guild_mark { get; set; }
      public const int guild_nameFieldID = 12;
      public string guild_name { get; set; }
      public const int vip_gradeFieldID = 13;
      public int vip_grade { get; set; }
      public const int ruby_return_rateFieldID = 20;
      public int ruby_return_rate { get; set; }
      public const int reward_listFieldID = 21;
      /// <summary>
      /// Filled from every field-21 record in the input, in arrival order.
      /// </summary>
      public scg::List<EventReward> reward_list { get; set; }
      public const int purchased_ruby_costFieldID = 31;
      public int purchased_ruby_cost { get; set; }
      #endregion

      #region Constructors and Deserializers

      public RubyKingRankInfo() {
      }

      public static RubyKingRankInfo Deserialize(global::System.IO.Stream stream) {
        RubyKingRankInfo instance = new RubyKingRankInfo();
        Deserialize(stream, instance);
        return instance;
      }

      public static RubyKingRankInfo DeserializeLengthDelimited(global::System.IO.Stream stream) {
        RubyKingRankInfo instance = new RubyKingRankInfo();
        DeserializeLengthDelimited(stream, instance);
        return instance;
      }

      public static RubyKingRankInfo DeserializeLength(global::System.IO.Stream stream, int length) {
        RubyKingRankInfo instance = new RubyKingRankInfo();
        DeserializeLength(stream, length, instance);
        return instance;
      }

      public static RubyKingRankInfo Deserialize(byte[] buffer) {
        RubyKingRankInfo instance = new RubyKingRankInfo();
        using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream(buffer))
          Deserialize(ms, instance);
        return instance;
      }

      public static RubyKingRankInfo Deserialize(byte[] buffer, RubyKingRankInfo instance) {
        using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream(buffer))
          Deserialize(ms, instance);
        return instance;
      }

      /// <summary>
      /// Single-byte keys for fields 1 to 13 are matched at once; fields 20, 21 and 31 are found
      /// only after ReadKey decodes their longer key, and other keys are skipped.
      /// </summary>
      public static RubyKingRankInfo Deserialize(global::System.IO.Stream stream, RubyKingRankInfo instance) {
        if(instance.reward_list == null)
          instance.reward_list = new scg::List<EventReward>();
        while (true) {
          int keyByte = stream.ReadByte();
          if (keyByte == -1)
            break;
          switch (keyByte) {
            case 8:
              instance.rank = (int)(SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
              continue;
            case 16:
              instance.user_id = (int)(SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
              continue;
            case 24:
              instance.leader_creature_data_id = (int)(SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
              continue;
            // Key 34 is field 4 with wire type 2 (4 << 3 | 2), a length-prefixed string.
            case 34:
              instance.nickname = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
              continue;
            case 40:
              instance.user_rank = (int)(SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
              continue;
            case 48:
              instance.purchased_ruby_amount = (int)(SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
              continue;
            // Key 88 is field 11 as a varint (11 << 3); 104 below is field 13 the same way.
            case 88:
              instance.guild_mark = (int)(SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
              continue;
            // Key 98 is field 12 with wire type 2 (96 + 2), the guild name string.
            case 98:
              instance.guild_name = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
              continue;
            case 104:
              instance.vip_grade = (int)(SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
              continue;
          }
          // Reached for any first byte not listed above, including the first byte of the two-byte
          // keys for fields 20, 21 and 31.
          SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
          // Matches on the decoded field number instead of the raw byte, because keys above field
          // 15 take more than one byte.
          switch (key.Field) {
            case 0: throw new global::System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
            // Field 20 is read only when it comes as a varint; its key (20 << 3 = 160) is too big
            // for one varint byte.
            case 20:
              if(key.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint) break;
              instance.ruby_return_rate = (int)(SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
              continue;
            // Field 21 must be length-delimited; each record adds one EventReward to reward_list.
            case 21:
              if(key.WireType != SilentOrbit.ProtocolBuffers.Wire.LengthDelimited) break;
              instance.reward_list.Add(EventReward.DeserializeLengthDelimited(stream));
              continue;
            // Field 31 as a varint has key 248, which varint-encodes to the two bytes 248, 1.
            case 31:
              if(key.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint) break;
              instance.purchased_ruby_cost = (int)(SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
              continue;
            // Any other field number is skipped by wire type so that unknown data is passed over.
            default:
              SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
              break;
          }
        }
        return instance;
      }
      
      /// <summary>
      /// Same field handling as the read-to-end loop, bounded by a leading varint length.
      /// </summary>
      public static RubyKingRankInfo DeserializeLengthDelimited(global::System.IO.Stream stream, RubyKingRankInfo instance) {
        if(instance.reward_list == null)
          instance.reward_list = new scg::List<EventReward>();
        // The prefix is read as a 32-bit varint, then the position after it is added to get the
        // absolute end.
        long limit = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
        limit += stream.Position;
        while (true) {
          if (stream.Position >= limit) {
            if(stream.Position == limit)
              break;
            else
              throw new global::System.InvalidOperationException("Read past max limit");
          }

          int keyByte = stream.ReadByte();
          if (keyByte == -1)
            throw new global::System.IO.EndOfStreamException();
          switch (keyByte) {
            case 8:
              instance.rank = (int)(SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
              continue;
            case 16:
              instance.user_id = (int)(SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
              continue;
            case 24:
              instance.leader_creature_data_id = (int)(SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
              continue;
            case 34:
              instance.nickname = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
              continue;
            case 40:
              instance.user_rank = (int)(SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
              continue;
            case 48:
              instance.purchased_ruby_amount = (int)(SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
              continue;
            case 88:
              instance.guild_mark = (int)(SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
              continue;
            case 98:
              instance.guild_name = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
              continue;
            case 104:
              instance.vip_grade = (int)(SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
              continue;
          }
          SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
          switch (key.Field) {
            case 0: throw new global::System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
            case 20:
              if(key.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint) break;
              instance.ruby_return_rate = (int)(SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
              continue;
            case 21:
              if(key.WireType != SilentOrbit.ProtocolBuffers.Wire.LengthDelimited) break;
              instance.reward_list.Add(EventReward.DeserializeLengthDelimited(stream));
              continue;
            case 31:
              if(key.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint) break;
              instance.purchased_ruby_cost = (int)(SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
              continue;
            default:
              SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
              break;
          }
        }
        return instance;
      }
      
      /// <summary>
      /// Same handling again, bounded by the caller's length instead of a prefix.
      /// </summary>
      public static RubyKingRankInfo DeserializeLength(global::System.IO.Stream stream, int length, RubyKingRankInfo instance) {
        if(instance.reward_list == null)
          instance.reward_list = new scg::List<EventReward>();
        long limit = stream.Position + length;
        while (true) {
          if (stream.Position >= limit) {
            if(stream.Position == limit)
              break;
            else
              throw new global::System.InvalidOperationException("Read past max limit");
          }

          int keyByte = stream.ReadByte();
          if (keyByte == -1)
            throw new global::System.IO.EndOfStreamException();
          switch (keyByte) {
            case 8:
              instance.rank = (int)(SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
              continue;
            case 16:
              instance.user_id = (int)(SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
              continue;
            case 24:
              instance.leader_creature_data_id = (int)(SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
              continue;
            case 34:
              instance.nickname = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
              continue;
            case 40:
              instance.user_rank = (int)(SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
              continue;
            case 48:
              instance.purchased_ruby_amount = (int)(SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
              continue;
            case 88:
              instance.guild_mark = (int)(SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
              continue;
            case 98:
              instance.guild_name = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
              continue;
            case 104:
              instance.vip_grade = (int)(SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
              continue;
          }
          SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
          switch (key.Field) {
            case 0: throw new global::System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
            case 20:
              if(key.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint) break;
              instance.ruby_return_rate = (int)(SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
              continue;
            case 21:
              if(key.WireType != SilentOrbit.ProtocolBuffers.Wire.LengthDelimited) break;
              instance.reward_list.Add(EventReward.DeserializeLengthDelimited(stream));
              continue;
            case 31:
              if(key.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint) break;
              instance.purchased_ruby_cost = (int)(SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
              continue;
            default:
              SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
              break;
          }
        }
        return instance;
      }
      #endregion


      #region Serializers
      /// <summary>
      /// Writes all int fields even when zero, the two strings only when non-null, and each reward
      /// as a length-prefixed nested record.
      /// </summary>
      public static void Serialize(global::System.IO.Stream stream, RubyKingRankInfo instance) {
        using (global::System.IO.MemoryStream msInner = new global::System.IO.MemoryStream(0)) {
          stream.WriteByte(8);
          // rank goes out as field 1 with key byte 8; a negative rank is sign-extended to a
          // ten-byte varint.
          SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.rank);
          stream.WriteByte(guild_listFieldID);
          SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.user_id);
          stream.WriteByte(dungeon_infoFieldID);
          SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.leader_creature_data_id);
          // A null nickname writes neither key nor value, so the reader leaves that property as it
          // was.
          if(instance.nickname != null) {
            stream.WriteByte(commandFieldID);
            // The string goes out as UTF-8 bytes, matching ReadString on the read side.
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.nickname));
          }
          stream.WriteByte(collection_book_pointFieldID);
          SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.user_rank);
          // Key 48 is field 6 as a varint (6 << 3).
          stream.WriteByte(48);
          SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.purchased_ruby_amount);
          stream.WriteByte(88);
          SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.guild_mark);
          if(instance.guild_name != null) {
            stream.WriteByte(quest_progressFieldID);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.guild_name));
          }
          stream.WriteByte(104);
          SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.vip_grade);
          // Fields from 16 on need two key bytes, so the key is written as a small two-byte array.
          stream.Write(new byte[]{macro_chat_noFieldID, 1}, 0, 2);
          SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.ruby_return_rate);
          if(instance.reward_list != null) {
            foreach(var element in instance.reward_list) {
              // Each reward repeats the two-byte field-21 key before its own length prefix and
              // body.
              stream.Write(new byte[]{friend_info_listFieldID, 1}, 0, 2);
              // The shared scratch buffer is cleared before each reward so lengths stay per
              // element.
              msInner.SetLength(0);
              EventReward.Serialize(msInner, element);
              uint msInnerLen = (uint) msInner.Length;
              SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, msInnerLen);
              stream.Write(msInner.GetBuffer(), 0, (int) msInnerLen);
            }
          }
          // 248, 1 is the varint of 248 = 31 << 3: the low seven bits 120 with the continuation
          // bit set give 248, then 248 >> 7 gives 1.
          stream.Write(new byte[]{248, 1}, 0, 2);
          SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.purchased_ruby_cost);
        }
      }
      
      /// <summary>
      /// Builds the full message in memory and returns it as a new array the exact size of the
      /// output.
      /// </summary>
      public static byte[] SerializeToBytes(RubyKingRankInfo instance) {
        using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream()) {
          Serialize(ms, instance);
          return ms.ToArray();
        }
      }

      /// <summary>
      /// The length prefix is worked out from the finished byte array, so the message is serialized
      /// once into memory first.
      /// </summary>
      public static void SerializeLengthDelimited(global::System.IO.Stream stream, RubyKingRankInfo instance) {
        byte[] buffer = SerializeToBytes(instance);
        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
        stream.Write(buffer, 0, buffer.Length);
      }
      #endregion

    }
    [global::System.SerializableAttribute()]
    public partial class RubyKingRewardInfo {
      #region Fields

      /// <summary>
      /// Field numbers run 1 to 3, so every key fits in one byte and the readers need no second
      /// switch.
      /// </summary>
      public const int rank_limitFieldID = 1;
      public int rank_limit { get; set; }
      public const int ruby_return_rateFieldID = 2;
      public int ruby_return_rate { get; set; }
      public const int reward_listFieldID = 3;
      public scg::List<EventReward> reward_list { get; set; }
      #endregion

      #region Constructors and Deserializers

      /// <summary>
      /// reward_list starts null here; each deserializer creates it on first use.
      /// </summary>
      public RubyKingRewardInfo() {
      }

      public static RubyKingRewardInfo Deserialize(global::System.IO.Stream stream) {
        RubyKingRewardInfo instance = new RubyKingRewardInfo();
        Deserialize(stream, instance);
        return instance;
      }

      public static RubyKingRewardInfo DeserializeLengthDelimited(global::System.IO.Stream stream) {
        RubyKingRewardInfo instance = new RubyKingRewardInfo();
        DeserializeLengthDelimited(stream, instance);
        return instance;
      }

      public static RubyKingRewardInfo DeserializeLength(global::System.IO.Stream stream, int length) {
        RubyKingRewardInfo instance = new RubyKingRewardInfo();
        DeserializeLength(stream, length, instance);
        return instance;
      }

      public static RubyKingRewardInfo Deserialize(byte[] buffer) {
        RubyKingRewardInfo instance = new RubyKingRewardInfo();
        using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream(buffer))
          Deserialize(ms, instance);
        return instance;
      }

      public static RubyKingRewardInfo Deserialize(byte[] buffer, RubyKingRewardInfo instance) {
        using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream(buffer))
          Deserialize(ms, instance);
        return instance;
      }

      /// <summary>
      /// Reads to end of stream: keys 8 and 16 are varints for fields 1 and 2, and other keys are
      /// skipped after a check for field 0.
      /// </summary>
      public static RubyKingRewardInfo Deserialize(global::System.IO.Stream stream, RubyKingRewardInfo instance) {
        // As in the other messages, a reused instance keeps its old rewards and gets new ones
        // appended.
        if(instance.reward_list == null)
          instance.reward_list = new scg::List<EventReward>();
        while (true) {
          int keyByte = stream.ReadByte();
          if (keyByte == -1)
            break;
          switch (keyByte) {
            case 8:
              instance.rank_limit = (int)(SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
              continue;
            case 16:
              // The varint is cut to int, so values written from negative ints come back
              // unchanged.
              instance.ruby_return_rate = (int)(SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
              continue;
            // Key 26 is field 3 with wire type 2 (3 << 3 | 2), one nested EventReward per
            // occurrence.
            case 26:
              instance.reward_list.Add(EventReward.DeserializeLengthDelimited(stream));
              continue;
          }
          // Any key not listed, including multi-byte ones, is decoded here so its value can be
          // skipped.
          SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
          if (key.Field == 0)
            throw new global::System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
          SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
        }
        return instance;
      }
      
      /// <summary>
      /// Bounded by a leading varint length; stopping exactly at the limit ends the message, going
      /// past it throws.
      /// </summary>
      public static RubyKingRewardInfo DeserializeLengthDelimited(global::System.IO.Stream stream, RubyKingRewardInfo instance) {
        if(instance.reward_list == null)
          instance.reward_list = new scg::List<EventReward>();
        // Example: prefix 5 read when the stream ends up at position 20 gives limit 25.
        long limit = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
        limit += stream.Position;
        while (true) {
          if (stream.Position >= limit) {
            if(stream.Position == limit)
              break;
            else
              throw new global::System.InvalidOperationException("Read past max limit");
          }

          int keyByte = stream.ReadByte();
          if (keyByte == -1)
            throw new global::System.IO.EndOfStreamException();
          switch (keyByte) {
            case 8:
              instance.rank_limit = (int)(SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
              continue;
            case 16:
              instance.ruby_return_rate = (int)(SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
              continue;
            case 26:
              instance.reward_list.Add(EventReward.DeserializeLengthDelimited(stream));
              continue;
          }
          SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
          if (key.Field == 0)
            throw new global::System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
          SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
        }
        return instance;
      }
      
      /// <summary>
      /// Bounded by the caller's length; running out of data before the limit throws
      /// EndOfStreamException.
      /// </summary>
      public static RubyKingRewardInfo DeserializeLength(global::System.IO.Stream stream, int length, RubyKingRewardInfo instance) {
        if(instance.reward_list == null)
          instance.reward_list = new scg::List<EventReward>();
        // The limit is absolute, so the stream must be placed at the body's first byte before this
        // call.
        long limit = stream.Position + length;
        while (true) {
          if (stream.Position >= limit) {
            if(stream.Position == limit)
              break;
            else
              throw new global::System.InvalidOperationException("Read past max limit");
          }

          int keyByte = stream.ReadByte();
          if (keyByte == -1)
            throw new global::System.IO.EndOfStreamException();
          switch (keyByte) {
            case 8:
              instance.rank_limit = (int)(SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
              continue;
            case 16:
              instance.ruby_return_rate = (int)(SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
              continue;
            case 26:
              instance.reward_list.Add(EventReward.DeserializeLengthDelimited(stream));
              continue;
          }
          SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
          if (key.Field == 0)
            throw new global::System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
          SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
        }
        return instance;
      }
      #endregion

    }
  #endregion

  #endregion

  }
}

#endregion Designer generated code
