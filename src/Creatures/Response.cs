/*
 * Rebuilds a Response.NewMarkInfo from Protocol Buffers wire data, filling an instance the caller
 * supplies and returning that same object. The three entry points share one field-decoding loop
 * and differ only in where the message ends: Deserialize reads until the stream runs out,
 * DeserializeLengthDelimited first reads a varint byte count, and DeserializeLength takes the byte
 * count as an argument. Each entry point first makes sure the list exists and resets the flags and
 * remain_lucky_ruby_count to defaults, then reads one key per iteration and assigns the matching
 * member. Fields 1 to 15 are matched on a single key byte, fields 16 to 37 go through
 * ProtocolParser.ReadKey because their keys take two bytes, and any other field is skipped.
 */
using System;


using System.IO;

using System.Collections.Generic;



using SilentOrbit.ProtocolBuffers;
namespace creatures
{
    public partial class Response {
        public partial class NewMarkInfo
        {
            /// <summary>
            /// Treats everything left in the stream as one message, so the stream must not hold
            /// anything after it. Position is never read, so a non-seekable stream works here. The
            /// instance is dereferenced at once, so it must not be null.
            /// </summary>
            public static Response.NewMarkInfo Deserialize(Stream stream, Response.NewMarkInfo instance)
            {
      // The list is created only when missing and is never cleared, so entries already in a reused
      // instance stay and the new ones from the wire are appended after them.
      if(instance.advent_dungeon_list == null)
        instance.advent_dungeon_list = new List<int>();

      // These defaults give a field that is absent from the wire the value false. mail_count and
      // battling_raid_id are not in this list, so when absent they keep whatever value the
      // instance already had.
      instance.has_response_friend = false;
      instance.enable_accumulate_purchase_event = false;
      instance.enable_accumulate_use_event = false;
      instance.enable_daily_purchase_event = false;
      instance.enable_daily_use_event = false;
      instance.has_accumulate_purchase_receive_reward = false;
      instance.has_accumulate_use_receive_reward = false;
      instance.has_daily_purchase_receive_reward = false;
      instance.has_daily_use_receive_reward = false;
      instance.has_receive_vip_creature = false;
      instance.enable_hard_mode_shop = false;
      instance.enable_rank_achieve_event = false;
      instance.enable_attendance_event = false;
      instance.enable_event_gacha_event = false;
      instance.has_receive_rank_achieve_event_reward = false;
      instance.has_receive_attendance_event_reward = false;
      instance.has_receive_event_gacha_event_reward = false;
      // remain_lucky_ruby_count is the only integer member reset here, so an absent field 21 reads
      // as 0.
      instance.remain_lucky_ruby_count = (int)0;
      instance.enable_lucky_ruby_event = false;
      instance.enable_advent_shop = false;
      instance.has_challenge_arena_notice = false;
      instance.has_challenge_arena_wave_reward = false;
      instance.has_challenge_tower_notice = false;
      instance.enable_main_shop_banner = false;
      instance.enable_ruby_king_event = false;
      instance.has_unchecked_ruby_king_rank_info = false;
      instance.enable_gem_payback_event = false;
      instance.enable_gacha_payback_event = false;
      instance.enable_special_achieve_event = false;
      instance.has_receive_special_achieve_event_reward = false;
      instance.has_user_rank_achieve_reward = false;
      instance.has_receive_welcome_reward = false;
      instance.has_unpurchased_special_box = false;
      instance.has_unpurchased_limited_package = false;
      // Each pass handles exactly one field: every branch reads its value and continues, skips the
      // field, or throws. The loop leaves only through the end-of-stream break.
      while (true)
      {
                    // ReadByte returns 0 to 255 for a byte and -1 at end of stream, so the int
                    // type is needed to tell the two apart.
                    int keyByte = stream.ReadByte();
                    // Here, running out of bytes at a key boundary is the normal end of the
                    // message and is not an error.
                    if (keyByte == -1)
            break;
          // A key is (field number << 3) | wire type. For fields 1 to 15 with wire type 0
          // (varint), the key is at most 120 and fits in one byte without the continuation bit, so
          // it can be matched before any further parsing. For example, 8 = 1<<3 | 0 is field 1 as
          // a varint.
          switch (keyByte)
          {
            case 8:
              // The varint is read as ulong and narrowed to int. In the default unchecked context
              // only the low 32 bits survive, so 4294967296 becomes 0 and an encoded -1 (2^64-1)
              // becomes -1.
              instance.mail_count = (int)ProtocolParser.ReadUInt64(stream);
              continue;
            case 16:
              // Key 16 = 2<<3 | 0 is field 2. Each occurrence adds one element, so list order
              // follows wire order. A packed encoding of the same field would use key byte 18
              // (2<<3 | 2); that reaches the default branch, which has no case for field 2, so
              // those bytes are skipped.
              instance.advent_dungeon_list.Add((int)ProtocolParser.ReadUInt64(stream));
              continue;
            case 24:
              // Key 24 = 3<<3 | 0, field 3, narrowed to int the same way as mail_count.
              instance.battling_raid_id = (int)ProtocolParser.ReadUInt64(stream);
              continue;
            case 32:
              // Key 32 = 4<<3 | 0, field 4. Keys 32 through 120 step by 8, giving fields 4 through
              // 15, each a varint read as a bool.
              instance.has_response_friend = ProtocolParser.ReadBool(stream);
              continue;
            case 40:
              instance.enable_accumulate_purchase_event = ProtocolParser.ReadBool(stream);
              continue;
            case 48:
              instance.enable_accumulate_use_event = ProtocolParser.ReadBool(stream);
              continue;
            case 56:
              instance.enable_daily_purchase_event = ProtocolParser.ReadBool(stream);
              continue;
            case 64:
              instance.enable_daily_use_event = ProtocolParser.ReadBool(stream);
              continue;
            case 72:
              instance.has_accumulate_purchase_receive_reward = ProtocolParser.ReadBool(stream);
              continue;
            case 80:
              instance.has_accumulate_use_receive_reward = ProtocolParser.ReadBool(stream);
              continue;
            case 88:
              instance.has_daily_purchase_receive_reward = ProtocolParser.ReadBool(stream);
              continue;
            case 96:
              instance.has_daily_use_receive_reward = ProtocolParser.ReadBool(stream);
              continue;
            case 104:
              instance.has_receive_vip_creature = ProtocolParser.ReadBool(stream);
              continue;
            case 112:
              instance.enable_hard_mode_shop = ProtocolParser.ReadBool(stream);
              continue;
            case 120:
              // 120 = 15<<3 is the last single-byte varint key. Field 16 would need 128, which has
              // the continuation bit set, so it arrives as a two-byte key and is handled below.
              instance.enable_rank_achieve_event = ProtocolParser.ReadBool(stream);
              continue;
            // Reached for every multi-byte key and for fields 1 to 15 sent with a wire type other
            // than varint, such as a packed field 2.
            default:
              // ReadKey takes the already consumed first byte and reads any continuation bytes.
              // For example, field 16 varint is key 128, sent as 0x80 0x01, and field 37 varint is
              // 37<<3 = 296, sent as 0xA8 0x02.
              Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
              switch (key.Field)
              {
                case 0:
                  // Field number 0 is never valid in Protocol Buffers, so this key means the
                  // reader is not positioned at a real key, and decoding stops with an exception.
                  throw new InvalidDataException("Invalid field id: 0, something went wrong in the stream");
                case 16:
                  // Fields 16 to 37 are taken only when sent as varints. The check compares the
                  // wire type that ReadKey decoded from the key.
                  if(key.WireType == Wire.Varint)
                  {
                    instance.enable_attendance_event = ProtocolParser.ReadBool(stream);
                    continue;
                  }
                  break;
                case 17:
                  if(key.WireType == Wire.Varint)
                  {
                    instance.enable_event_gacha_event = ProtocolParser.ReadBool(stream);
                    continue;
                  }
                  break;
                case 18:
                  if(key.WireType == Wire.Varint)
                  {
                    instance.has_receive_rank_achieve_event_reward = ProtocolParser.ReadBool(stream);
                    continue;
                  }
                  break;
                case 19:
                  if(key.WireType == Wire.Varint)
                  {
                    instance.has_receive_attendance_event_reward = ProtocolParser.ReadBool(stream);
                    continue;
                  }
                  break;
                case 20:
                  if(key.WireType == Wire.Varint)
                  {
                    instance.has_receive_event_gacha_event_reward = ProtocolParser.ReadBool(stream);
                    continue;
                  }
                  break;
                case 21:
                  if(key.WireType == Wire.Varint)
                  {
                    // Field 21 is the only integer among fields 16 to 37 and uses the same
                    // unchecked narrowing to int as field 1.
                    instance.remain_lucky_ruby_count = (int)ProtocolParser.ReadUInt64(stream);
                    continue;
                  }
                  break;
                case 22:
                  if(key.WireType == Wire.Varint)
                  {
                    instance.enable_lucky_ruby_event = ProtocolParser.ReadBool(stream);
                    continue;
                  }
                  break;
                case 23:
                  if(key.WireType == Wire.Varint)
                  {
                    instance.enable_advent_shop = ProtocolParser.ReadBool(stream);
                    continue;
                  }
                  break;
                case 24:
                  if(key.WireType == Wire.Varint)
                  {
                    instance.has_challenge_arena_notice = ProtocolParser.ReadBool(stream);
                    continue;
                  }
                  break;
                case 25:
                  if(key.WireType == Wire.Varint)
                  {
                    instance.has_challenge_arena_wave_reward = ProtocolParser.ReadBool(stream);
                    continue;
                  }
                  break;
                case 26:
                  if(key.WireType == Wire.Varint)
                  {
                    instance.has_challenge_tower_notice = ProtocolParser.ReadBool(stream);
                    continue;
                  }
                  break;
                case 27:
                  if(key.WireType == Wire.Varint)
                  {
                    instance.enable_main_shop_banner = ProtocolParser.ReadBool(stream);
                    continue;
                  }
                  break;
                case 28:
                  if(key.WireType == Wire.Varint)
                  {
                    instance.enable_ruby_king_event = ProtocolParser.ReadBool(stream);
                    continue;
                  }
                  break;
                case 29:
                  if(key.WireType == Wire.Varint)
                  {
                    instance.has_unchecked_ruby_king_rank_info = ProtocolParser.ReadBool(stream);
                    continue;
                  }
                  break;
                case 30:
                  if(key.WireType == Wire.Varint)
                  {
                    instance.enable_gem_payback_event = ProtocolParser.ReadBool(stream);
                    continue;
                  }
                  break;
                case 31:
                  if(key.WireType == Wire.Varint)
                  {
                    instance.enable_gacha_payback_event = ProtocolParser.ReadBool(stream);
                    continue;
                  }
                  break;
                case 32:
                  if(key.WireType == Wire.Varint)
                  {
                    instance.enable_special_achieve_event = ProtocolParser.ReadBool(stream);
                    continue;
                  }
                  break;
                case 33:
                  if(key.WireType == Wire.Varint)
                  {
                    instance.has_receive_special_achieve_event_reward = ProtocolParser.ReadBool(stream);
                    continue;
                  }
                  break;
                case 34:
                  if(key.WireType == Wire.Varint)
                  {
                    instance.has_user_rank_achieve_reward = ProtocolParser.ReadBool(stream);
                    continue;
                  }
                  break;
                case 35:
                  if(key.WireType == Wire.Varint)
                  {
                    instance.has_receive_welcome_reward = ProtocolParser.ReadBool(stream);
                    continue;
                  }
                  break;
                case 36:
                  if(key.WireType == Wire.Varint)
                  {
                    instance.has_unpurchased_special_box = ProtocolParser.ReadBool(stream);
                    continue;
                  }
                  break;
                case 37:
                  if(key.WireType == Wire.Varint)
                  {
                    // Field 37 is the highest field number known here. Fields 38 and up fall to
                    // the default case.
                    instance.has_unpurchased_limited_package = ProtocolParser.ReadBool(stream);
                    continue;
                  }
                  break;
                default:
                  // SkipKey consumes the value according to its wire type, so the next pass starts
                  // on a key. This lets messages with fields unknown to this code still decode.
                  ProtocolParser.SkipKey(stream, key);
                  break;
              }
              // This continue restarts the outer while loop. Inside a switch, a plain break would
              // only leave the switch.
              continue;
          }
      }
      // Returns the same object that was passed in, now filled, so callers can chain the call or
      // ignore the result.
      return instance;
            }
            
            /// <summary>
            /// Reads a varint length prefix and then decodes exactly that many bytes, which lets a
            /// message sit among other data in the stream. It reads stream.Position, so the stream
            /// must support Position.
            /// </summary>
            public static Response.NewMarkInfo DeserializeLengthDelimited(Stream stream, Response.NewMarkInfo instance)
            {
      // Same list reuse as in Deserialize: existing entries are kept and new ones appended.
      if(instance.advent_dungeon_list == null)
        instance.advent_dungeon_list = new List<int>();

      // Same defaults as in Deserialize. mail_count and battling_raid_id are again left as they
      // were.
      instance.has_response_friend = false;
      instance.enable_accumulate_purchase_event = false;
      instance.enable_accumulate_use_event = false;
      instance.enable_daily_purchase_event = false;
      instance.enable_daily_use_event = false;
      instance.has_accumulate_purchase_receive_reward = false;
      instance.has_accumulate_use_receive_reward = false;
      instance.has_daily_purchase_receive_reward = false;
      instance.has_daily_use_receive_reward = false;
      instance.has_receive_vip_creature = false;
      instance.enable_hard_mode_shop = false;
      instance.enable_rank_achieve_event = false;
      instance.enable_attendance_event = false;
      instance.enable_event_gacha_event = false;
      instance.has_receive_rank_achieve_event_reward = false;
      instance.has_receive_attendance_event_reward = false;
      instance.has_receive_event_gacha_event_reward = false;
      instance.remain_lucky_ruby_count = (int)0;
      instance.enable_lucky_ruby_event = false;
      instance.enable_advent_shop = false;
      instance.has_challenge_arena_notice = false;
      instance.has_challenge_arena_wave_reward = false;
      instance.has_challenge_tower_notice = false;
      instance.enable_main_shop_banner = false;
      instance.enable_ruby_king_event = false;
      instance.has_unchecked_ruby_king_rank_info = false;
      instance.enable_gem_payback_event = false;
      instance.enable_gacha_payback_event = false;
      instance.enable_special_achieve_event = false;
      instance.has_receive_special_achieve_event_reward = false;
      instance.has_user_rank_achieve_reward = false;
      instance.has_receive_welcome_reward = false;
      instance.has_unpurchased_special_box = false;
      instance.has_unpurchased_limited_package = false;
      // The prefix is read as a 32-bit unsigned varint and widened to long before any position
      // arithmetic.
      long limit = ProtocolParser.ReadUInt32(stream);
      // The limit is counted from just after the prefix. For example, a prefix byte 0x05 read at
      // position 0 leaves Position at 1, so the limit is 6 and bytes 1 to 5 form the message.
      limit += stream.Position;
      while (true)
      {
        // Checked before every key, so a length of 0 ends decoding at once with only the defaults
        // applied.
        if(stream.Position >= limit)
        {
          // Landing exactly on the limit means the message was consumed completely. Passing it
          // means the last value ran over the boundary; for example, a 3-byte varint starting at
          // position 5 with limit 6 leaves Position at 8, and the method throws.
          if (stream.Position == limit)
            break;
          else
            throw new System.InvalidOperationException("Read past max limit");
        }
                    int keyByte = stream.ReadByte();
                    // Unlike Deserialize, running out of bytes before the limit is an error here,
                    // because the prefix promised more data.
                    if (keyByte == -1)
                      throw new EndOfStreamException();
          switch (keyByte)
          {
            // The key dispatch from here on repeats Deserialize's exactly. Any change to a field
            // number or type must be made in all three methods, or they will decode the same bytes
            // differently.
            case 8:
              instance.mail_count = (int)ProtocolParser.ReadUInt64(stream);
              continue;
            case 16:
              instance.advent_dungeon_list.Add((int)ProtocolParser.ReadUInt64(stream));
              continue;
            case 24:
              instance.battling_raid_id = (int)ProtocolParser.ReadUInt64(stream);
              continue;
            case 32:
              instance.has_response_friend = ProtocolParser.ReadBool(stream);
              continue;
            case 40:
              instance.enable_accumulate_purchase_event = ProtocolParser.ReadBool(stream);
              continue;
            case 48:
              instance.enable_accumulate_use_event = ProtocolParser.ReadBool(stream);
              continue;
            case 56:
              instance.enable_daily_purchase_event = ProtocolParser.ReadBool(stream);
              continue;
            case 64:
              instance.enable_daily_use_event = ProtocolParser.ReadBool(stream);
              continue;
            case 72:
              instance.has_accumulate_purchase_receive_reward = ProtocolParser.ReadBool(stream);
              continue;
            case 80:
              instance.has_accumulate_use_receive_reward = ProtocolParser.ReadBool(stream);
              continue;
            case 88:
              instance.has_daily_purchase_receive_reward = ProtocolParser.ReadBool(stream);
              continue;
            case 96:
              instance.has_daily_use_receive_reward = ProtocolParser.ReadBool(stream);
              continue;
            case 104:
              instance.has_receive_vip_creature = ProtocolParser.ReadBool(stream);
              continue;
            case 112:
              instance.enable_hard_mode_shop = ProtocolParser.ReadBool(stream);
              continue;
            case 120:
              instance.enable_rank_achieve_event = ProtocolParser.ReadBool(stream);
              continue;
            default:
              // Same multi-byte key decoding as in Deserialize. ReadKey may read past the limit,
              // which the check at the top of the next pass catches.
              Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
              switch (key.Field)
              {
                case 0:
                  throw new InvalidDataException("Invalid field id: 0, something went wrong in the stream");
                case 16:
                  if(key.WireType == Wire.Varint)
                  {
                    instance.enable_attendance_event = ProtocolParser.ReadBool(stream);
                    continue;
                  }
                  break;
                case 17:
                  if(key.WireType == Wire.Varint)
                  {
                    instance.enable_event_gacha_event = ProtocolParser.ReadBool(stream);
                    continue;
                  }
                  break;
                case 18:
                  if(key.WireType == Wire.Varint)
                  {
                    instance.has_receive_rank_achieve_event_reward = ProtocolParser.ReadBool(stream);
                    continue;
                  }
                  break;
                case 19:
                  if(key.WireType == Wire.Varint)
                  {
                    instance.has_receive_attendance_event_reward = ProtocolParser.ReadBool(stream);
                    continue;
                  }
                  break;
                case 20:
                  if(key.WireType == Wire.Varint)
                  {
                    instance.has_receive_event_gacha_event_reward = ProtocolParser.ReadBool(stream);
                    continue;
                  }
                  break;
                case 21:
                  if(key.WireType == Wire.Varint)
                  {
                    instance.remain_lucky_ruby_count = (int)ProtocolParser.ReadUInt64(stream);
                    continue;
                  }
                  break;
                case 22:
                  if(key.WireType == Wire.Varint)
                  {
                    instance.enable_lucky_ruby_event = ProtocolParser.ReadBool(stream);
                    continue;
                  }
                  break;
                case 23:
                  if(key.WireType == Wire.Varint)
                  {
                    instance.enable_advent_shop = ProtocolParser.ReadBool(stream);
                    continue;
                  }
                  break;
                case 24:
                  if(key.WireType == Wire.Varint)
                  {
                    instance.has_challenge_arena_notice = ProtocolParser.ReadBool(stream);
                    continue;
                  }
                  break;
                case 25:
                  if(key.WireType == Wire.Varint)
                  {
                    instance.has_challenge_arena_wave_reward = ProtocolParser.ReadBool(stream);
                    continue;
                  }
                  break;
                case 26:
                  if(key.WireType == Wire.Varint)
                  {
                    instance.has_challenge_tower_notice = ProtocolParser.ReadBool(stream);
                    continue;
                  }
                  break;
                case 27:
                  if(key.WireType == Wire.Varint)
                  {
                    instance.enable_main_shop_banner = ProtocolParser.ReadBool(stream);
                    continue;
                  }
                  break;
                case 28:
                  if(key.WireType == Wire.Varint)
                  {
                    instance.enable_ruby_king_event = ProtocolParser.ReadBool(stream);
                    continue;
                  }
                  break;
                case 29:
                  if(key.WireType == Wire.Varint)
                  {
                    instance.has_unchecked_ruby_king_rank_info = ProtocolParser.ReadBool(stream);
                    continue;
                  }
                  break;
                case 30:
                  if(key.WireType == Wire.Varint)
                  {
                    instance.enable_gem_payback_event = ProtocolParser.ReadBool(stream);
                    continue;
                  }
                  break;
                case 31:
                  if(key.WireType == Wire.Varint)
                  {
                    instance.enable_gacha_payback_event = ProtocolParser.ReadBool(stream);
                    continue;
                  }
                  break;
                case 32:
                  if(key.WireType == Wire.Varint)
                  {
                    instance.enable_special_achieve_event = ProtocolParser.ReadBool(stream);
                    continue;
                  }
                  break;
                case 33:
                  if(key.WireType == Wire.Varint)
                  {
                    instance.has_receive_special_achieve_event_reward = ProtocolParser.ReadBool(stream);
                    continue;
                  }
                  break;
                case 34:
                  if(key.WireType == Wire.Varint)
                  {
                    instance.has_user_rank_achieve_reward = ProtocolParser.ReadBool(stream);
                    continue;
                  }
                  break;
                case 35:
                  if(key.WireType == Wire.Varint)
                  {
                    instance.has_receive_welcome_reward = ProtocolParser.ReadBool(stream);
                    continue;
                  }
                  break;
                case 36:
                  if(key.WireType == Wire.Varint)
                  {
                    instance.has_unpurchased_special_box = ProtocolParser.ReadBool(stream);
                    continue;
                  }
                  break;
                case 37:
                  if(key.WireType == Wire.Varint)
                  {
                    instance.has_unpurchased_limited_package = ProtocolParser.ReadBool(stream);
                    continue;
                  }
                  break;
                default:
                  // Skipping an unknown field can also cross the limit, and the next boundary
                  // check turns that into an exception.
                  ProtocolParser.SkipKey(stream, key);
                  break;
              }
              continue;
          }
      }
      // Returns the passed-in instance. The stream is left at the limit, ready for whatever
      // follows the message.
      return instance;
            }
            /// <summary>
            /// Like DeserializeLengthDelimited, but the caller supplies the byte count, for example
            /// after reading a prefix itself. No prefix is read here, and stream.Position must be
            /// available.
            /// </summary>
            public static Response.NewMarkInfo DeserializeLength(Stream stream, int length, Response.NewMarkInfo instance)
            {
      // The list is created if missing and kept otherwise, so repeated calls on one instance
      // accumulate entries.
      if(instance.advent_dungeon_list == null)
        instance.advent_dungeon_list = new List<int>();

      // Resets the same members as the other two entry points, so all three give the same defaults
      // for absent fields.
      instance.has_response_friend = false;
      instance.enable_accumulate_purchase_event = false;
      instance.enable_accumulate_use_event = false;
      instance.enable_daily_purchase_event = false;
      instance.enable_daily_use_event = false;
      instance.has_accumulate_purchase_receive_reward = false;
      instance.has_accumulate_use_receive_reward = false;
      instance.has_daily_purchase_receive_reward = false;
      instance.has_daily_use_receive_reward = false;
      instance.has_receive_vip_creature = false;
      instance.enable_hard_mode_shop = false;
      instance.enable_rank_achieve_event = false;
      instance.enable_attendance_event = false;
      instance.enable_event_gacha_event = false;
      instance.has_receive_rank_achieve_event_reward = false;
      instance.has_receive_attendance_event_reward = false;
      instance.has_receive_event_gacha_event_reward = false;
      instance.remain_lucky_ruby_count = (int)0;
      instance.enable_lucky_ruby_event = false;
      instance.enable_advent_shop = false;
      instance.has_challenge_arena_notice = false;
      instance.has_challenge_arena_wave_reward = false;
      instance.has_challenge_tower_notice = false;
      instance.enable_main_shop_banner = false;
      instance.enable_ruby_king_event = false;
      instance.has_unchecked_ruby_king_rank_info = false;
      instance.enable_gem_payback_event = false;
      instance.enable_gacha_payback_event = false;
      instance.enable_special_achieve_event = false;
      instance.has_receive_special_achieve_event_reward = false;
      instance.has_user_rank_achieve_reward = false;
      instance.has_receive_welcome_reward = false;
      instance.has_unpurchased_special_box = false;
      instance.has_unpurchased_limited_package = false;
      // The message runs from the current position for length bytes: Position 100 with length 10
      // gives limit 110. A length of 0 returns right away with the defaults, and a negative length
      // puts the limit behind the current position, so the first check throws.
      long limit = stream.Position + length;
      while (true)
      {
        // The boundary is checked before each key, as in DeserializeLengthDelimited, so a value
        // that ran over is reported on the next pass rather than where it happened.
        if(stream.Position >= limit)
        {
          if (stream.Position == limit)
            break;
          else
            throw new System.InvalidOperationException("Read past max limit");
        }
                    int keyByte = stream.ReadByte();
                    // An end of stream before the declared length is treated as truncated input.
                    if (keyByte == -1)
                      throw new EndOfStreamException();
          switch (keyByte)
          {
            // Single-byte keys for fields 1 to 15, the same table as the other two methods.
            case 8:
              instance.mail_count = (int)ProtocolParser.ReadUInt64(stream);
              continue;
            case 16:
              instance.advent_dungeon_list.Add((int)ProtocolParser.ReadUInt64(stream));
              continue;
            case 24:
              instance.battling_raid_id = (int)ProtocolParser.ReadUInt64(stream);
              continue;
            case 32:
              instance.has_response_friend = ProtocolParser.ReadBool(stream);
              continue;
            case 40:
              instance.enable_accumulate_purchase_event = ProtocolParser.ReadBool(stream);
              continue;
            case 48:
              instance.enable_accumulate_use_event = ProtocolParser.ReadBool(stream);
              continue;
            case 56:
              instance.enable_daily_purchase_event = ProtocolParser.ReadBool(stream);
              continue;
            case 64:
              instance.enable_daily_use_event = ProtocolParser.ReadBool(stream);
              continue;
            case 72:
              instance.has_accumulate_purchase_receive_reward = ProtocolParser.ReadBool(stream);
              continue;
            case 80:
              instance.has_accumulate_use_receive_reward = ProtocolParser.ReadBool(stream);
              continue;
            case 88:
              instance.has_daily_purchase_receive_reward = ProtocolParser.ReadBool(stream);
              continue;
            case 96:
              instance.has_daily_use_receive_reward = ProtocolParser.ReadBool(stream);
              continue;
            case 104:
              instance.has_receive_vip_creature = ProtocolParser.ReadBool(stream);
              continue;
            case 112:
              instance.enable_hard_mode_shop = ProtocolParser.ReadBool(stream);
              continue;
            case 120:
              instance.enable_rank_achieve_event = ProtocolParser.ReadBool(stream);
              continue;
            default:
              // Multi-byte keys and unexpected wire types land here, as in the other methods.
              Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
              switch (key.Field)
              {
                case 0:
                  // A zero field number shows that the reader is out of step with the data, so
                  // decoding stops instead of guessing.
                  throw new InvalidDataException("Invalid field id: 0, something went wrong in the stream");
                case 16:
                  if(key.WireType == Wire.Varint)
                  {
                    instance.enable_attendance_event = ProtocolParser.ReadBool(stream);
                    continue;
                  }
                  break;
                case 17:
                  if(key.WireType == Wire.Varint)
                  {
                    instance.enable_event_gacha_event = ProtocolParser.ReadBool(stream);
                    continue;
                  }
                  break;
                case 18:
                  if(key.WireType == Wire.Varint)
                  {
                    instance.has_receive_rank_achieve_event_reward = ProtocolParser.ReadBool(stream);
                    continue;
                  }
                  break;
                case 19:
                  if(key.WireType == Wire.Varint)
                  {
                    instance.has_receive_attendance_event_reward = ProtocolParser.ReadBool(stream);
                    continue;
                  }
                  break;
                case 20:
                  if(key.WireType == Wire.Varint)
                  {
                    instance.has_receive_event_gacha_event_reward = ProtocolParser.ReadBool(stream);
                    continue;
                  }
                  break;
                case 21:
                  if(key.WireType == Wire.Varint)
                  {
                    instance.remain_lucky_ruby_count = (int)ProtocolParser.ReadUInt64(stream);
                    continue;
                  }
                  break;
                case 22:
                  if(key.WireType == Wire.Varint)
                  {
                    instance.enable_lucky_ruby_event = ProtocolParser.ReadBool(stream);
                    continue;
                  }
                  break;
                case 23:
                  if(key.WireType == Wire.Varint)
                  {
                    instance.enable_advent_shop = ProtocolParser.ReadBool(stream);
                    continue;
                  }
                  break;
                case 24:
                  if(key.WireType == Wire.Varint)
                  {
                    instance.has_challenge_arena_notice = ProtocolParser.ReadBool(stream);
                    continue;
                  }
                  break;
                case 25:
                  if(key.WireType == Wire.Varint)
                  {
                    instance.has_challenge_arena_wave_reward = ProtocolParser.ReadBool(stream);
                    continue;
                  }
                  break;
                case 26:
                  if(key.WireType == Wire.Varint)
                  {
                    instance.has_challenge_tower_notice = ProtocolParser.ReadBool(stream);
                    continue;
                  }
                  break;
                case 27:
                  if(key.WireType == Wire.Varint)
                  {
                    instance.enable_main_shop_banner = ProtocolParser.ReadBool(stream);
                    continue;
                  }
                  break;
                case 28:
                  if(key.WireType == Wire.Varint)
                  {
                    instance.enable_ruby_king_event = ProtocolParser.ReadBool(stream);
                    continue;
                  }
                  break;
                case 29:
                  if(key.WireType == Wire.Varint)
                  {
                    instance.has_unchecked_ruby_king_rank_info = ProtocolParser.ReadBool(stream);
                    continue;
                  }
                  break;
                case 30:
                  if(key.WireType == Wire.Varint)
                  {
                    instance.enable_gem_payback_event = ProtocolParser.ReadBool(stream);
                    continue;
                  }
                  break;
                case 31:
                  if(key.WireType == Wire.Varint)
                  {
                    instance.enable_gacha_payback_event = ProtocolParser.ReadBool(stream);
                    continue;
                  }
                  break;
                case 32:
                  if(key.WireType == Wire.Varint)
                  {
                    instance.enable_special_achieve_event = ProtocolParser.ReadBool(stream);
                    continue;
                  }
                  break;
                case 33:
                  if(key.WireType == Wire.Varint)
                  {
                    instance.has_receive_special_achieve_event_reward = ProtocolParser.ReadBool(stream);
                    continue;
                  }
                  break;
                case 34:
                  if(key.WireType == Wire.Varint)
                  {
                    instance.has_user_rank_achieve_reward = ProtocolParser.ReadBool(stream);
                    continue;
                  }
                  break;
                case 35:
                  if(key.WireType == Wire.Varint)
                  {
                    instance.has_receive_welcome_reward = ProtocolParser.ReadBool(stream);
                    continue;
                  }
                  break;
                case 36:
                  if(key.WireType == Wire.Varint)
                  {
                    instance.has_unpurchased_special_box = ProtocolParser.ReadBool(stream);
                    continue;
                  }
                  break;
                case 37:
                  if(key.WireType == Wire.Varint)
                  {
                    instance.has_unpurchased_limited_package = ProtocolParser.ReadBool(stream);
                    continue;
                  }
                  break;
                default:
                  // Unknown fields are consumed by wire type, so a message from a newer schema
                  // still decodes its known fields.
                  ProtocolParser.SkipKey(stream, key);
                  break;
              }
              continue;
          }
      }
      // Returns the filled instance, with the stream positioned exactly at the limit.
      return instance;
            }
        }
    }
}
