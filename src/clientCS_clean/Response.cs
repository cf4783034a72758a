  /*
   * Reads and writes three protocol-buffer messages, ChallengeTowerInfo, ChallengeArena and
   * UpgradePlusBonusEvent, nested inside Response. It uses the SilentOrbit ProtocolParser varint
   * helpers. Each type pairs an unbounded Deserialize, which reads until the stream ends, with
   * bounded DeserializeLength and DeserializeLengthDelimited variants, which stop at a byte limit.
   * On the write side, Serialize writes raw fields, SerializeToBytes buffers them, and
   * SerializeLengthDelimited prefixes that buffer with its length. The readers and writers must
   * agree on one key byte per field: field number times eight, plus wire type 0 for varints.
   */
  using System;
  using System.IO;
  using System.Collections.Generic;
  
namespace creatures
{
  public partial class Response
  {
    #region Nest classes
    public partial class ChallengeTowerInfo
    {
      /// <summary>
      /// Fills the given instance from the current stream position to the end of the stream, so the
      /// stream must hold exactly one message with no length prefix. Fields missing from the stream
      /// keep whatever value the instance already had.
      /// </summary>
      public static ChallengeTowerInfo Deserialize(global::System.IO.Stream stream, ChallengeTowerInfo instance)
      {
        
        while (true)
        {
          int keyByte = stream.ReadByte();
          // End of stream is the normal end of an unbounded message, so it breaks instead of
          // throwing.
          if (keyByte == -1)
            break;
          // Single-byte keys are matched directly: 8 is field 1, 16 is field 2 and 24 is field 3,
          // each as a varint (field * 8 + 0).
          switch (keyByte)
          {
            // The varint is read as ulong and cast to int, so only its low 32 bits are kept; a
            // value written as (ulong)(-1) reads back as -1.
            case 8: instance.challenge_tower_dungeon_id = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream); continue;
            case 16: instance.gain_first_reward = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream); continue;
            // The varint goes through int into the enum, so any number is accepted, including ones
            // the enum does not name.
            case 24: instance.challenge_tower_clear_grade = (global::creatures.ChallengeTowerClearGradeType)(int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream); continue;
            default:
              // Any other byte starts a key that ReadKey decodes, possibly reading more bytes for
              // large field numbers or other wire types.
              global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
              uint field = key.Field;
              // Field number 0 is not valid in protocol buffers, so it signals a misaligned or
              // corrupt stream.
              if (field == 0)
                throw new global::System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
              
              // Unknown fields are skipped by their wire type, so newer senders with extra fields
              // can still be read.
              global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
              continue;
          }
        }
      
        return instance;
      }
      
      /// <summary>
      /// Reads a varint byte count and parses exactly that many bytes; the count is narrowed to int
      /// before the bounded read.
      /// </summary>
      public static ChallengeTowerInfo DeserializeLengthDelimited(global::System.IO.Stream stream, ChallengeTowerInfo instance)
      {
        long length = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
        return DeserializeLength(stream, (int)length, instance);
      }
      public static ChallengeTowerInfo DeserializeLength(global::System.IO.Stream stream, int length, ChallengeTowerInfo instance)
      {
        // The limit is absolute: with Position 10 and length 7, reading stops when Position
        // reaches 17. The stream must support reading Position.
        long endPosition = stream.Position + length;
        while (true)
        {
          // Reaching the limit exactly ends the message; going past it means a field straddled the
          // boundary, which is an error.
          if (stream.Position >= endPosition)
          {
            if (stream.Position == endPosition)
              break;
            else
              throw new global::System.InvalidOperationException("Read past max limit");
          }
          int keyByte = stream.ReadByte();
          // Unlike the unbounded reader, running out of data before the limit is an error here.
          if (keyByte == -1)
            throw new global::System.IO.EndOfStreamException();
          switch (keyByte)
          {
            case 8: instance.challenge_tower_dungeon_id = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream); continue;
            case 16: instance.gain_first_reward = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream); continue;
            case 24: instance.challenge_tower_clear_grade = (global::creatures.ChallengeTowerClearGradeType)(int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream); continue;
            default:
              global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
              uint field = key.Field;
              if (field == 0)
                throw new global::System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
              
              global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
              continue;
          }
        }
      
        return instance;
      }
      /// <summary>
      /// Writes every field in field-number order, even when it is zero or false, so output size
      /// never shrinks for default values.
      /// </summary>
      public static void Serialize(global::System.IO.Stream stream, ChallengeTowerInfo instance)
      {
        using (var memStream = new global::System.IO.MemoryStream(0))
        {
          stream.WriteByte((byte)8);
          // A negative id cast to ulong becomes a ten-byte varint; the int cast in Deserialize
          // restores it.
          global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.challenge_tower_dungeon_id);
          stream.WriteByte(16);
          global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.gain_first_reward);
          stream.WriteByte(24);
          // The enum is written as its underlying number.
          global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.challenge_tower_clear_grade);
        }
      }
      /// <summary>
      /// Buffers one message in memory and returns its bytes with no length prefix, the form the
      /// unbounded Deserialize expects.
      /// </summary>
      public static byte[] SerializeToBytes(ChallengeTowerInfo instance)
      {
        using (var ms = new global::System.IO.MemoryStream())
        {
          Serialize(ms, instance);
          return ms.ToArray();
        }
      }
      /// <summary>
      /// Serializes to bytes first so the length is known before writing. For example, id 300,
      /// true, grade 2 gives 08 AC 02 10 01 18 02, seven bytes, so the prefix written is 07.
      /// </summary>
      public static void SerializeLengthDelimited(global::System.IO.Stream stream, ChallengeTowerInfo instance)
      {
        byte[] data = ChallengeTowerInfo.SerializeToBytes(instance);
        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
        stream.Write(data, 0, data.Length);
      }
      
      #region Properties
      /// <summary>
      /// The three fields carried by keys 8, 16 and 24 respectively.
      /// </summary>
      public int challenge_tower_dungeon_id { get; set; }
      public bool gain_first_reward { get; set; }
      public global::creatures.ChallengeTowerClearGradeType challenge_tower_clear_grade { get; set; }
      #endregion
    }
    
    
    /// <summary>
    /// Unlike ChallengeTowerInfo, this class carries repeated fields and sets a default for state
    /// before every read.
    /// </summary>
    [global::System.Serializable]
    public class ChallengeArena
    {
      /// <summary>
      /// State has no member for 0, so the readers set Open explicitly before parsing; without
      /// that, a message lacking field 11 would leave an unnamed 0 value.
      /// </summary>
      public enum State
      {
        
        Open = 1,
        Calculating = 2,
      }
      
      /// <summary>
      /// Leaves both lists null; every Deserialize variant creates them on demand, and Serialize
      /// tolerates null.
      /// </summary>
      public ChallengeArena()
      {
      }
      
      /// <summary>
      /// Each convenience overload creates a fresh instance and delegates to the matching variant
      /// that takes an instance.
      /// </summary>
      public static ChallengeArena Deserialize(global::System.IO.Stream stream)
      {
        var instance = new ChallengeArena();
        Deserialize(stream, instance);
        return instance;
      }
      
      public static ChallengeArena DeserializeLengthDelimited(global::System.IO.Stream stream)
      {
        ChallengeArena instance = new ChallengeArena();
        ChallengeArena.DeserializeLengthDelimited(stream, instance);
        return instance;
      }
      
      public static ChallengeArena DeserializeLength(global::System.IO.Stream stream, int length)
      {
        ChallengeArena instance = new ChallengeArena();
        ChallengeArena.DeserializeLength(stream, length, instance);
        return instance;
      }
      
      /// <summary>
      /// Wraps the whole buffer in a MemoryStream, so the buffer must contain exactly one
      /// unprefixed message.
      /// </summary>
      public static ChallengeArena Deserialize(byte[] buffer)
      {
        var instance = new ChallengeArena();
        using (var ms = new global::System.IO.MemoryStream(buffer))
          Deserialize(ms, instance);
        return instance;
      }
      
      /// <summary>
      /// Reuses the caller's instance. Existing list contents are kept and new elements are
      /// appended, while scalar fields are overwritten only when present.
      /// </summary>
      public static ChallengeArena Deserialize(byte[] buffer, ChallengeArena instance)
      {
        using (var ms = new global::System.IO.MemoryStream(buffer))
          Deserialize(ms, instance);
        return instance;
      }
    
      /// <summary>
      /// These numbers match the key bytes below divided by eight: for example, remain_time is
      /// field 10, so its key is 80.
      /// </summary>
      public const int wave_countFieldID = 1;
      public const int kill_countFieldID = 2;
      public const int rank_pointFieldID = 3;
      public const int my_rankFieldID = 4;
      public const int dungeon_enter_countFieldID = 5;
      public const int day_of_weekFieldID = 6;
      public const int region_idFieldID = 7;
      public const int deck_infoFieldID = 8;
      public const int received_rewardsFieldID = 9;
      public const int remain_timeFieldID = 10;
      public const int stateFieldID = 11;
      /// <summary>
      /// Unbounded reader for ChallengeArena. It reads until the stream ends and leaves absent
      /// scalar fields as they were, except state.
      /// </summary>
      public static ChallengeArena Deserialize(global::System.IO.Stream stream, ChallengeArena instance)
      {
        // Lists are created only when null, so a reused instance accumulates deck_info and
        // received_rewards entries across calls.
        if(instance.deck_info == null)
          instance.deck_info = new List<int>();
        if(instance.received_rewards == null)
          instance.received_rewards = new List<int>();
        // Resetting state to Open before the loop means a message without field 11 yields Open,
        // even on a reused instance.
        instance.state = global::creatures.Response.ChallengeArena.State.Open;
        while (true)
        {
          int keyByte = stream.ReadByte();
          if (keyByte == -1)
            break;
          switch (keyByte)
          {
            case 8: instance.wave_count = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream); continue;
            case 16: instance.kill_count = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream); continue;
            case 24: instance.rank_point = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream); continue;
            case 32: instance.my_rank = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream); continue;
            case 40: instance.dungeon_enter_count = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream); continue;
            case 48: instance.day_of_week = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream); continue;
            case 56: instance.region_id = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream); continue;
            // Repeated fields arrive as one key per element: three deck entries are three separate
            // key-64 varints, appended in stream order.
            case 64: instance.deck_info.Add((int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream)); continue;
            case 72: instance.received_rewards.Add((int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream)); continue;
            // remain_time uses the full 64 bits, so unlike the int fields it is not truncated.
            case 80: instance.remain_time = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream); continue;
            // An unknown state number is stored as an unnamed enum value, not rejected.
            case 88: instance.state = (global::creatures.Response.ChallengeArena.State)(int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream); continue;
            default:
              global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
              uint field = key.Field;
              if (field == 0)
                throw new global::System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
              
              global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
              continue;
          }
        }
      
        return instance;
      }
      
      /// <summary>
      /// Duplicates the field parsing of DeserializeLength inline rather than calling it, so a
      /// field added or changed must be edited in all three readers.
      /// </summary>
      public static ChallengeArena DeserializeLengthDelimited(global::System.IO.Stream stream, ChallengeArena instance)
      {
        if(instance.deck_info == null)
          instance.deck_info = new List<int>();
        if(instance.received_rewards == null)
          instance.received_rewards = new List<int>();
        instance.state = global::creatures.Response.ChallengeArena.State.Open;
        // The prefix is read as a 32-bit varint, matching the WriteUInt32 call in
        // SerializeLengthDelimited.
        long length = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
        // Computed after reading the prefix, so the limit counts only the message body.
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
            case 8: instance.wave_count = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream); continue;
            case 16: instance.kill_count = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream); continue;
            case 24: instance.rank_point = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream); continue;
            case 32: instance.my_rank = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream); continue;
            case 40: instance.dungeon_enter_count = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream); continue;
            case 48: instance.day_of_week = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream); continue;
            case 56: instance.region_id = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream); continue;
            case 64: instance.deck_info.Add((int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream)); continue;
            case 72: instance.received_rewards.Add((int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream)); continue;
            case 80: instance.remain_time = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream); continue;
            case 88: instance.state = (global::creatures.Response.ChallengeArena.State)(int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream); continue;
            default:
              global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
              uint field = key.Field;
              if (field == 0)
                throw new global::System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
              
              global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
              continue;
          }
        }
      
        return instance;
      }
      /// <summary>
      /// Bounded reader for callers that already know the body length, such as a message embedded
      /// in another message.
      /// </summary>
      public static ChallengeArena DeserializeLength(global::System.IO.Stream stream, int length, ChallengeArena instance)
      {
        if(instance.deck_info == null)
          instance.deck_info = new List<int>();
        if(instance.received_rewards == null)
          instance.received_rewards = new List<int>();
        // The same Open default as the other readers, applied before the limit is computed.
        instance.state = global::creatures.Response.ChallengeArena.State.Open;
        long endPosition = stream.Position + length;
        while (true)
        {
          if (stream.Position >= endPosition)
          {
            if (stream.Position == endPosition)
              break;
            else
              throw new global::System.InvalidOperationException("Read past max limit");
          }
          int keyByte = stream.ReadByte();
          if (keyByte == -1)
            throw new global::System.IO.EndOfStreamException();
          switch (keyByte)
          {
            case 8: instance.wave_count = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream); continue;
            case 16: instance.kill_count = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream); continue;
            case 24: instance.rank_point = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream); continue;
            case 32: instance.my_rank = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream); continue;
            case 40: instance.dungeon_enter_count = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream); continue;
            case 48: instance.day_of_week = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream); continue;
            case 56: instance.region_id = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream); continue;
            case 64: instance.deck_info.Add((int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream)); continue;
            case 72: instance.received_rewards.Add((int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream)); continue;
            case 80: instance.remain_time = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream); continue;
            case 88: instance.state = (global::creatures.Response.ChallengeArena.State)(int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream); continue;
            default:
              global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
              uint field = key.Field;
              if (field == 0)
                throw new global::System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
              
              global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
              continue;
          }
        }
      
        return instance;
      }
      /// <summary>
      /// Writes scalar fields unconditionally, plus one key/value pair per list element, in
      /// ascending field order.
      /// </summary>
      public static void Serialize(global::System.IO.Stream stream, ChallengeArena instance)
      {
        using (var memStream = new global::System.IO.MemoryStream(0))
        {
          stream.WriteByte((byte)8);
          global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.wave_count);
          stream.WriteByte(16);
          global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.kill_count);
          stream.WriteByte(24);
          global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.rank_point);
          stream.WriteByte(32);
          global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.my_rank);
          stream.WriteByte(40);
          global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.dungeon_enter_count);
          stream.WriteByte(48);
          global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.day_of_week);
          stream.WriteByte(56);
          global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.region_id);
          // A null or empty list writes nothing. After a round trip, such a list comes back as
          // empty, not null.
          if(instance.deck_info != null)
            foreach (var elem in instance.deck_info)
            {
              stream.WriteByte(64);
              global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)elem);
            }
          if(instance.received_rewards != null)
            foreach (var elem in instance.received_rewards)
            {
              stream.WriteByte(72);
              global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)elem);
            }
          // Field 10 keeps its place after the lists, so the written order follows the field
          // numbers.
          stream.WriteByte(80);
          global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.remain_time);
          stream.WriteByte(88);
          // State is written as its number even when it is Open, which the readers would default
          // to anyway.
          global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.state);
        }
      }
      /// <summary>
      /// Returns the unprefixed bytes of one ChallengeArena message.
      /// </summary>
      public static byte[] SerializeToBytes(ChallengeArena instance)
      {
        using (var ms = new global::System.IO.MemoryStream())
        {
          Serialize(ms, instance);
          return ms.ToArray();
        }
      }
      /// <summary>
      /// Writes the varint body length and then the body, the framing DeserializeLengthDelimited
      /// consumes.
      /// </summary>
      public static void SerializeLengthDelimited(global::System.IO.Stream stream, ChallengeArena instance)
      {
        byte[] data = ChallengeArena.SerializeToBytes(instance);
        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
        stream.Write(data, 0, data.Length);
      }
      
      #region Properties
      public int wave_count { get; set; }
      public int kill_count { get; set; }
      public int rank_point { get; set; }
      public int my_rank { get; set; }
      public int dungeon_enter_count { get; set; }
      public int day_of_week { get; set; }
      public int region_id { get; set; }
      /// <summary>
      /// Filled one element per key-64 entry, in stream order; null until a reader or caller sets
      /// it.
      /// </summary>
      public List<int> deck_info { get; set; }
      
      public List<int> received_rewards { get; set; }
      
      public long remain_time { get; set; }
      
      /// <summary>
      /// Defaults to Open after any deserialization that lacks field 11.
      /// </summary>
      public global::creatures.Response.ChallengeArena.State state { get; set; }
      #endregion
    }
    
    
    [global::System.Serializable]
    public partial class UpgradePlusBonusEvent
    {
      /// <summary>
      /// Leaves apply_type and apply_id null until a reader fills them.
      /// </summary>
      public UpgradePlusBonusEvent()
      {
      }
      
      /// <summary>
      /// Convenience overloads create a fresh instance and forward to the variants that fill a
      /// given instance.
      /// </summary>
      public static UpgradePlusBonusEvent Deserialize(global::System.IO.Stream stream)
      {
        var instance = new UpgradePlusBonusEvent();
        Deserialize(stream, instance);
        return instance;
      }
      
      public static UpgradePlusBonusEvent DeserializeLengthDelimited(global::System.IO.Stream stream)
      {
        UpgradePlusBonusEvent instance = new UpgradePlusBonusEvent();
        UpgradePlusBonusEvent.DeserializeLengthDelimited(stream, instance);
        return instance;
      }
      
      public static UpgradePlusBonusEvent DeserializeLength(global::System.IO.Stream stream, int length)
      {
        UpgradePlusBonusEvent instance = new UpgradePlusBonusEvent();
        UpgradePlusBonusEvent.DeserializeLength(stream, length, instance);
        return instance;
      }
      
      public static UpgradePlusBonusEvent Deserialize(byte[] buffer)
      {
        var instance = new UpgradePlusBonusEvent();
        using (var ms = new global::System.IO.MemoryStream(buffer))
          Deserialize(ms, instance);
        return instance;
      }
      
      /// <summary>
      /// Reuses the caller's instance, so entries already in apply_type and apply_id remain and
      /// parsed ones are appended.
      /// </summary>
      public static UpgradePlusBonusEvent Deserialize(byte[] buffer, UpgradePlusBonusEvent instance)
      {
        using (var ms = new global::System.IO.MemoryStream(buffer))
          Deserialize(ms, instance);
        return instance;
      }
    
      /// <summary>
      /// Field numbers for the seven fields; each key byte below is the number times eight.
      /// </summary>
      public const int event_typeFieldID = 1;
      public const int apply_typeFieldID = 2;
      public const int apply_idFieldID = 3;
      public const int upgrade_chance_bonusFieldID = 4;
      public const int fail_bonusFieldID = 5;
      public const int start_timeFieldID = 6;
      public const int end_timeFieldID = 7;
      /// <summary>
      /// Unbounded reader. Unlike ChallengeArena, event_type gets no default, so an absent field 1
      /// leaves whatever value the instance had, 0 for a new one.
      /// </summary>
      public static UpgradePlusBonusEvent Deserialize(global::System.IO.Stream stream, UpgradePlusBonusEvent instance)
      {
        if(instance.apply_type == null)
          instance.apply_type = new List<int>();
        if(instance.apply_id == null)
          instance.apply_id = new List<int>();
        while (true)
        {
          int keyByte = stream.ReadByte();
          if (keyByte == -1)
            break;
          switch (keyByte)
          {
            // Field 1 is cast from the varint through int into the nested EventType enum.
            case 8: instance.event_type = (global::creatures.Response.UpgradePlusBonusEvent.EventType)(int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream); continue;
            // Fields 2 and 3 are repeated: each key-16 or key-24 entry appends one value.
            case 16: instance.apply_type.Add((int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream)); continue;
            case 24: instance.apply_id.Add((int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream)); continue;
            case 32: instance.upgrade_chance_bonus = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream); continue;
            case 40: instance.fail_bonus = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream); continue;
            // The time fields keep the full 64-bit varint.
            case 48: instance.start_time = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream); continue;
            case 56: instance.end_time = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream); continue;
            default:
              global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
              uint field = key.Field;
              if (field == 0)
                throw new global::System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
              
              global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
              continue;
          }
        }
      
        return instance;
      }
      
      /// <summary>
      /// Reads the varint length prefix, then parses fields until exactly that many bytes are
      /// consumed.
      /// </summary>
      public static UpgradePlusBonusEvent DeserializeLengthDelimited(global::System.IO.Stream stream, UpgradePlusBonusEvent instance)
      {
        if(instance.apply_type == null)
          instance.apply_type = new List<int>();
        if(instance.apply_id == null)
          instance.apply_id = new List<int>();
        // The limit is taken after the prefix: for example, with the prefix at Position 0 as one
        // byte and a length of 20, reading ends at 21.
        long length = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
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
            case 8: instance.event_type = (global::creatures.Response.UpgradePlusBonusEvent.EventType)(int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream); continue;
            case 16: instance.apply_type.Add((int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream)); continue;
            case 24: instance.apply_id.Add((int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream)); continue;
            case 32: instance.upgrade_chance_bonus = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream); continue;
            case 40: instance.fail_bonus = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream); continue;
            case 48: instance.start_time = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream); continue;
            case 56: instance.end_time = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream); continue;
            default:
              global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
              uint field = key.Field;
              if (field == 0)
                throw new global::System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
              
              global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
              continue;
          }
        }
      
        return instance;
      }
      /// <summary>
      /// Bounded reader with a caller-supplied body length. It repeats the same field cases as the
      /// two other readers.
      /// </summary>
      public static UpgradePlusBonusEvent DeserializeLength(global::System.IO.Stream stream, int length, UpgradePlusBonusEvent instance)
      {
        if(instance.apply_type == null)
          instance.apply_type = new List<int>();
        if(instance.apply_id == null)
          instance.apply_id = new List<int>();
        // Position must be readable, because the limit is computed from it.
        long endPosition = stream.Position + length;
        while (true)
        {
          if (stream.Position >= endPosition)
          {
            if (stream.Position == endPosition)
              break;
            else
              throw new global::System.InvalidOperationException("Read past max limit");
          }
          int keyByte = stream.ReadByte();
          if (keyByte == -1)
            throw new global::System.IO.EndOfStreamException();
          switch (keyByte)
          {
            case 8: instance.event_type = (global::creatures.Response.UpgradePlusBonusEvent.EventType)(int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream); continue;
            case 16: instance.apply_type.Add((int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream)); continue;
            case 24: instance.apply_id.Add((int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream)); continue;
            case 32: instance.upgrade_chance_bonus = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream); continue;
            case 40: instance.fail_bonus = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream); continue;
            case 48: instance.start_time = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream); continue;
            case 56: instance.end_time = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream); continue;
            default:
              global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
              uint field = key.Field;
              if (field == 0)
                throw new global::System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
              
              global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
              continue;
          }
        }
      
        return instance;
      }
      /// <summary>
      /// Writes event_type first, then each list element as its own key/value pair, then the
      /// remaining scalars, always including zero values.
      /// </summary>
      public static void Serialize(global::System.IO.Stream stream, UpgradePlusBonusEvent instance)
      {
        using (var memStream = new global::System.IO.MemoryStream(0))
        {
          stream.WriteByte((byte)8);
          global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.event_type);
          // Null lists are skipped and write no keys.
          if(instance.apply_type != null)
            foreach (var elem in instance.apply_type)
            {
              stream.WriteByte(16);
              global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)elem);
            }
          if(instance.apply_id != null)
            foreach (var elem in instance.apply_id)
            {
              stream.WriteByte(24);
              global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)elem);
            }
          // Bonus values are ints widened to ulong, so negative values take ten varint bytes.
          stream.WriteByte(32);
          global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.upgrade_chance_bonus);
          stream.WriteByte(40);
          global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.fail_bonus);
          stream.WriteByte(48);
          // Times are written as 64-bit varints to match the long reads.
          global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.start_time);
          stream.WriteByte(56);
          global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.end_time);
        }
      }
      /// <summary>
      /// Returns one unprefixed UpgradePlusBonusEvent body.
      /// </summary>
      public static byte[] SerializeToBytes(UpgradePlusBonusEvent instance)
      {
        using (var ms = new global::System.IO.MemoryStream())
        {
          Serialize(ms, instance);
          return ms.ToArray();
        }
      }
      /// <summary>
      /// Writes a varint length and the buffered bytes, so a reader can stop at the message
      /// boundary.
      /// </summary>
      public static void SerializeLengthDelimited(global::System.IO.Stream stream, UpgradePlusBonusEvent instance)
      {
        byte[] data = UpgradePlusBonusEvent.SerializeToBytes(instance);
        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
        stream.Write(data, 0, data.Length);
      }
      
      #region Properties
      /// <summary>
      /// Set only when key 8 appears in the stream; it has no default reset.
      /// </summary>
      public global::creatures.Response.UpgradePlusBonusEvent.EventType event_type { get; set; }
      /// <summary>
      /// One entry per key-16 occurrence, kept in stream order.
      /// </summary>
      public List<int> apply_type { get; set; }
      
      public List<int> apply_id { get; set; }
      
      public int upgrade_chance_bonus { get; set; }
      
      public int fail_bonus { get; set; }
      
      /// <summary>
      /// Set from field 6; end_time comes from field 7. Both are raw 64-bit values.
      /// </summary>
      public long start_time { get; set; }
      
      public long end_time { get; set; }
      
      #endregion
    }
    
    #endregion
  }
}
