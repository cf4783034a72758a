/*
 * Fills a Request from a protocol buffer message that starts with its byte length, reading fields
 * until exactly that many bytes are consumed. Before parsing it resets some of the scalar fields
 * to defaults and makes sure each repeated field has a list, so repeated values are appended to
 * whatever the lists already hold. Keys for fields 1 and 10 to 15 fit in one byte and are matched
 * on that raw byte. Every other key is decoded through ProtocolParser.ReadKey and dispatched on
 * its field number. Embedded messages go to their own DeserializeLengthDelimited methods, which
 * either build a new object or merge into the one already present, and unrecognised fields are
 * skipped.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SilentOrbit.ProtocolBuffers;

namespace creatures {
public partial class Request {
  /// <summary>
  /// Parses into the caller's instance and returns that same object. The stream must be positioned
  /// at the length prefix; when the method returns normally, the stream sits exactly at the end of
  /// the message, so the caller can keep reading what follows. Fields the message omits keep the
  /// values the instance already had, apart from those reset below.
  /// </summary>
  public static Request DeserializeLengthDelimited(Stream stream, Request instance) {
    // Only these scalars are reset before parsing. serial, user_id, deck_id and the other scalars
    // not listed here keep their earlier values when the message leaves them out.
    instance.refuse_tutorial_reward = false;
    // Lists are created only when null and are never cleared. Parsing into a reused instance
    // therefore appends to existing entries: a creature_list holding 3 ids plus 2 new field-22
    // values ends with 5.
    if (instance.creature_list == null) {
      instance.creature_list = new List<int>();
    }
    if (instance.formation == null) {
      instance.formation = new List<int>();
    }
    if (instance.item_list == null) {
      instance.item_list = new List<int>();
    }
    // WEAPON, FACEBOOK and GUILD_CHAT become the values of these enum fields whenever the message
    // does not carry them.
    instance.item_slot = ItemSlot.WEAPON;
    instance.reject = false;
    if (instance.facebook_ids == null) {
      instance.facebook_ids = new List<ulong>();
    }
    instance.sns_type = Request.SnsType.FACEBOOK;
    instance.mail_id = 0L;
    instance.friendly_match = false;
    instance.chat_type = Request.ChatType.GUILD_CHAT;
    instance.top_ranking = false;
    instance.tutorial_match = false;
    if (instance.user_buff_list == null) {
      instance.user_buff_list = new List<int>();
    }
    if (instance.invite_ids == null) {
      instance.invite_ids = new List<string>();
    }
    if (instance.read_data == null) {
      instance.read_data = new List<Request.ReadData>();
    }
    // Both flags read as false unless the message sets them, so a reused instance does not carry
    // over an earlier true.
    instance.receive_mail_all = false;
    instance.receive_special_achieve_event_complete_reward = false;

    // The prefix is a varint byte count. Adding the current position turns it into an absolute end
    // offset: a prefix of 5 read with the stream left at position 10 gives a limit of 15. This
    // relies on the stream's Position getter working.
    long limit = ProtocolParser.ReadUInt32(stream);
    limit += stream.Position;
    // Each pass consumes one field. A fast-path case continues straight to the next key, while the
    // second switch breaks out of itself and the loop starts again.
    while (true) {
      // Landing exactly on the limit ends the message. A position beyond it means a payload ran
      // past the declared length, and this is raised as an error rather than accepted.
      if (stream.Position >= limit) {
        if (stream.Position == limit) {
          break;
        }
        throw new InvalidOperationException("Read past max limit");
      }

      // Running out of bytes before the limit is an error, because the prefix promised more data.
      int keyByte = stream.ReadByte();
      if (keyByte == -1) {
        throw new EndOfStreamException();
      }

      // A key is field number times 8 plus wire type. So 8 is field 1 varint, 82, 90 and 98 are
      // fields 10 to 12 length-delimited (10*8+2 = 82), and 104, 112 and 120 are fields 13 to 15
      // varint. All are below 128, so none can be the first byte of a multi-byte key, which always
      // has its high bit set.
      switch (keyByte) {
        case 8:
          // The 64-bit varint is cut to its low 32 bits in an unchecked cast, so a negative int
          // written as ten bytes of all ones reads back as -1.
          instance.serial = (int)ProtocolParser.ReadUInt64(stream);
          // continue skips the general key decoding below. Falling out of this switch means the
          // byte was not one of these seven keys.
          continue;
        case 82:
          // A second occurrence of an embedded message merges into the existing object instead of
          // replacing it, the rule protocol buffers give for singular message fields.
          if (instance.account_info == null) {
            instance.account_info = Request.Account.DeserializeLengthDelimited(stream);
          } else {
            Request.Account.DeserializeLengthDelimited(stream, instance.account_info);
          }
          continue;
        case 90:
          instance.auth_id = ProtocolParser.ReadString(stream);
          continue;
        case 98:
          if (instance.init_user == null) {
            instance.init_user = Request.InitUser.DeserializeLengthDelimited(stream);
          } else {
            Request.InitUser.DeserializeLengthDelimited(stream, instance.init_user);
          }
          continue;
        case 104:
          instance.user_id = (int)ProtocolParser.ReadUInt64(stream);
          continue;
        case 112:
          instance.tutorial_index = (int)ProtocolParser.ReadUInt64(stream);
          continue;
        case 120:
          // This case is matched only by key byte 120, which is field 15. Field 120
          // (user_buff_list) arrives as a two-byte key and is handled in the second switch.
          instance.refuse_tutorial_reward = ProtocolParser.ReadBool(stream);
          continue;
      }

      // ReadKey is given the byte already consumed and reads any continuation bytes to build the
      // full field number and wire type. For field 20 as a varint the key is 160, sent as 0xA0
      // 0x01: 0xA0 reaches this line and the second byte completes it.
      Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
      // These flags gate every case below. A value is read only when the key's wire type is the
      // one that case expects.
      bool varint = key.WireType == Wire.Varint;
      bool delimited = key.WireType == Wire.LengthDelimited;

      switch (key.Field) {
        // Protocol buffers do not allow field number 0, so a zero here means the parser has lost
        // its place in the bytes.
        case 0:
          throw new InvalidDataException("Invalid field id: 0, something went wrong in the stream");
        case 20:
          if (varint) {
            instance.deck_id = (int)ProtocolParser.ReadUInt64(stream);
          }
          // break leaves only the switch, and the loop goes on to the next key.
          break;
        case 21:
          if (varint) {
            instance.creature_id = (int)ProtocolParser.ReadUInt64(stream);
          }
          break;
        case 22:
          if (varint) {
            // Each occurrence of field 22 adds one element, read as its own varint under its own
            // key.
            instance.creature_list.Add((int)ProtocolParser.ReadUInt64(stream));
          }
          break;
        case 23:
          if (varint) {
            instance.formation.Add((int)ProtocolParser.ReadUInt64(stream));
          }
          break;
        case 24:
          if (varint) {
            instance.feed_id = (int)ProtocolParser.ReadUInt64(stream);
          }
          break;
        case 25:
          if (varint) {
            instance.special_feed_id = (int)ProtocolParser.ReadUInt64(stream);
          }
          break;
        case 26:
          if (varint) {
            instance.item_slot_id = (int)ProtocolParser.ReadUInt64(stream);
          }
          break;
        case 27:
          if (varint) {
            instance.item_id = (int)ProtocolParser.ReadUInt64(stream);
          }
          break;
        case 28:
          if (varint) {
            instance.item_list.Add((int)ProtocolParser.ReadUInt64(stream));
          }
          break;
        case 29:
          if (varint) {
            // The decoded number is cast straight to the enum, so a value with no named member is
            // stored as it is rather than rejected.
            instance.item_slot = (ItemSlot)(int)ProtocolParser.ReadUInt64(stream);
          }
          break;
        case 30:
          if (delimited) {
            instance.guild_name = ProtocolParser.ReadString(stream);
          }
          break;
        case 31:
          if (delimited) {
            if (instance.search_guild == null) {
              instance.search_guild = Request.SearchGuild.DeserializeLengthDelimited(stream);
            } else {
              Request.SearchGuild.DeserializeLengthDelimited(stream, instance.search_guild);
            }
          }
          break;
        case 32:
          if (varint) {
            instance.guild_id = (int)ProtocolParser.ReadUInt64(stream);
          }
          break;
        case 35:
          if (varint) {
            instance.changed_level = (int)ProtocolParser.ReadUInt64(stream);
          }
          break;
        case 36:
          if (delimited) {
            if (instance.changed_guild_setting == null) {
              instance.changed_guild_setting = Request.ChangedGuildSetting.DeserializeLengthDelimited(stream);
            } else {
              Request.ChangedGuildSetting.DeserializeLengthDelimited(stream, instance.changed_guild_setting);
            }
          }
          break;
        case 37:
          if (delimited) {
            instance.changed_guild_notice = ProtocolParser.ReadString(stream);
          }
          break;
        case 38:
          if (varint) {
            instance.reject = ProtocolParser.ReadBool(stream);
          }
          break;
        case 40:
          if (delimited) {
            instance.changed_guild_name = ProtocolParser.ReadString(stream);
          }
          break;
        case 44:
          if (varint) {
            // The unsigned 64 bits are reinterpreted as a signed long, so the full 64-bit range
            // comes through without losing high bits.
            instance.raid_id = (long)ProtocolParser.ReadUInt64(stream);
          }
          break;
        case 45:
          if (varint) {
            instance.raid_history_index = (int)ProtocolParser.ReadUInt64(stream);
          }
          break;
        case 46:
          if (varint) {
            instance.damage = (int)ProtocolParser.ReadUInt64(stream);
          }
          break;
        case 50:
          if (delimited) {
            if (instance.dungeon_info == null) {
              instance.dungeon_info = Request.Dungeon.DeserializeLengthDelimited(stream);
            } else {
              Request.Dungeon.DeserializeLengthDelimited(stream, instance.dungeon_info);
            }
          }
          break;
        case 51:
          if (varint) {
            instance.event_dungeon_type = (int)ProtocolParser.ReadUInt64(stream);
          }
          break;
        case 52:
          if (varint) {
            // Kept as the full unsigned 64-bit value, with no narrowing.
            instance.facebook_id = ProtocolParser.ReadUInt64(stream);
          }
          break;
        case 53:
          if (varint) {
            // Adds one unsigned 64-bit id per occurrence of field 53.
            instance.facebook_ids.Add(ProtocolParser.ReadUInt64(stream));
          }
          break;
        case 54:
          if (delimited) {
            instance.sns_id = ProtocolParser.ReadString(stream);
          }
          break;
        case 55:
          if (varint) {
            // As with item_slot, any number is accepted and cast to the enum without a range
            // check.
            instance.sns_type = (Request.SnsType)(int)ProtocolParser.ReadUInt64(stream);
          }
          break;
        case 56:
          if (varint) {
            instance.mail_id = (long)ProtocolParser.ReadUInt64(stream);
          }
          break;
        case 57:
          if (varint) {
            instance.achieve_func = (int)ProtocolParser.ReadUInt64(stream);
          }
          break;
        case 59:
          if (varint) {
            instance.friendly_match = ProtocolParser.ReadBool(stream);
          }
          break;
        case 60:
          if (delimited) {
            if (instance.arena_login_info == null) {
              instance.arena_login_info = Request.ArenaLoginInfo.DeserializeLengthDelimited(stream);
            } else {
              Request.ArenaLoginInfo.DeserializeLengthDelimited(stream, instance.arena_login_info);
            }
          }
          break;
        case 64:
          if (delimited) {
            if (instance.command == null) {
              instance.command = Command.DeserializeLengthDelimited(stream);
            } else {
              Command.DeserializeLengthDelimited(stream, instance.command);
            }
          }
          break;
        case 65:
          if (delimited) {
            if (instance.sync_check == null) {
              instance.sync_check = SyncCheck.DeserializeLengthDelimited(stream);
            } else {
              SyncCheck.DeserializeLengthDelimited(stream, instance.sync_check);
            }
          }
          break;
        case 66:
          if (delimited) {
            if (instance.simple_snapshot == null) {
              instance.simple_snapshot = Request.SimpleSnapshot.DeserializeLengthDelimited(stream);
            } else {
              Request.SimpleSnapshot.DeserializeLengthDelimited(stream, instance.simple_snapshot);
            }
          }
          break;
        case 68:
          if (delimited) {
            if (instance.replay_info == null) {
              instance.replay_info = Request.ReplayInfo.DeserializeLengthDelimited(stream);
            } else {
              Request.ReplayInfo.DeserializeLengthDelimited(stream, instance.replay_info);
            }
          }
          break;
        case 69:
          if (varint) {
            instance.duel_id = (long)ProtocolParser.ReadUInt64(stream);
          }
          break;
        case 70:
          if (varint) {
            instance.chat_id = (long)ProtocolParser.ReadUInt64(stream);
          }
          break;
        case 71:
          if (delimited) {
            instance.chat_ment = ProtocolParser.ReadString(stream);
          }
          break;
        case 72:
          if (delimited) {
            if (instance.support_creature_info == null) {
              instance.support_creature_info = Request.SupportCreatureInfo.DeserializeLengthDelimited(stream);
            } else {
              Request.SupportCreatureInfo.DeserializeLengthDelimited(stream, instance.support_creature_info);
            }
          }
          break;
        case 73:
          if (varint) {
            instance.chat_type = (Request.ChatType)(int)ProtocolParser.ReadUInt64(stream);
          }
          break;
        case 75:
          if (delimited) {
            if (instance.buy_item_info == null) {
              instance.buy_item_info = Request.BuyItemInfo.DeserializeLengthDelimited(stream);
            } else {
              Request.BuyItemInfo.DeserializeLengthDelimited(stream, instance.buy_item_info);
            }
          }
          break;
        case 76:
          if (delimited) {
            if (instance.mycard_buy_info == null) {
              instance.mycard_buy_info = Request.MyCardBuyInfo.DeserializeLengthDelimited(stream);
            } else {
              Request.MyCardBuyInfo.DeserializeLengthDelimited(stream, instance.mycard_buy_info);
            }
          }
          break;
        case 80:
          if (varint) {
            instance.top_ranking = ProtocolParser.ReadBool(stream);
          }
          break;
        case 85:
          if (delimited) {
            instance.version = ProtocolParser.ReadString(stream);
          }
          break;
        case 86:
          if (delimited) {
            if (instance.guest_info == null) {
              instance.guest_info = Request.Guest.DeserializeLengthDelimited(stream);
            } else {
              Request.Guest.DeserializeLengthDelimited(stream, instance.guest_info);
            }
          }
          break;
        case 87:
          if (delimited) {
            instance.guest_serial = ProtocolParser.ReadString(stream);
          }
          break;
        case 88:
          if (delimited) {
            instance.coupon_code = ProtocolParser.ReadString(stream);
          }
          break;
        case 89:
          if (varint) {
            instance.region_id = (int)ProtocolParser.ReadUInt64(stream);
          }
          break;
        // Field 90 has nothing to do with key byte 90 in the first switch, which is field 11. As a
        // varint, field 90 has key 720, sent as 0xD0 0x05.
        case 90:
          if (varint) {
            instance.quest_func = (int)ProtocolParser.ReadUInt64(stream);
          }
          break;
        case 91:
          if (varint) {
            instance.creature_lock = ProtocolParser.ReadBool(stream);
          }
          break;
        case 92:
          if (varint) {
            instance.item_lock = ProtocolParser.ReadBool(stream);
          }
          break;
        case 93:
          if (varint) {
            instance.tutorial_match = ProtocolParser.ReadBool(stream);
          }
          break;
        case 94:
          if (varint) {
            instance.event_seq = (int)ProtocolParser.ReadUInt64(stream);
          }
          break;
        case 95:
          if (delimited) {
            if (instance.challenge_arena_info == null) {
              instance.challenge_arena_info = Request.ChallengeArena.DeserializeLengthDelimited(stream);
            } else {
              Request.ChallengeArena.DeserializeLengthDelimited(stream, instance.challenge_arena_info);
            }
          }
          break;
        case 100:
          if (varint) {
            instance.macro_chat_no = (int)ProtocolParser.ReadUInt64(stream);
          }
          break;
        // Case order does not affect a switch, so field 99 appearing after field 100 changes
        // nothing in dispatch.
        case 99:
          if (delimited) {
            if (instance.cheat == null) {
              instance.cheat = Request.Cheat.DeserializeLengthDelimited(stream);
            } else {
              Request.Cheat.DeserializeLengthDelimited(stream, instance.cheat);
            }
          }
          break;
        case 110:
          if (delimited) {
            if (instance.get_challenge_tower_friend_info == null) {
              instance.get_challenge_tower_friend_info = Request.GetChallengeTowerFriendInfo.DeserializeLengthDelimited(stream);
            } else {
              Request.GetChallengeTowerFriendInfo.DeserializeLengthDelimited(stream, instance.get_challenge_tower_friend_info);
            }
          }
          break;
        case 111:
          if (delimited) {
            if (instance.challenge_tower_info == null) {
              instance.challenge_tower_info = Request.ChallengeTower.DeserializeLengthDelimited(stream);
            } else {
              Request.ChallengeTower.DeserializeLengthDelimited(stream, instance.challenge_tower_info);
            }
          }
          break;
        case 113:
          if (delimited) {
            if (instance.sweep_dungeon_info == null) {
              instance.sweep_dungeon_info = Request.SweepDungeon.DeserializeLengthDelimited(stream);
            } else {
              Request.SweepDungeon.DeserializeLengthDelimited(stream, instance.sweep_dungeon_info);
            }
          }
          break;
        case 120:
          if (varint) {
            // Field 120 needs a two-byte key (960, sent as 0xC0 0x07), so it is dispatched here
            // and not to the key-byte 120 case above.
            instance.user_buff_list.Add((int)ProtocolParser.ReadUInt64(stream));
          }
          break;
        case 130:
          if (delimited) {
            instance.search_friend_nickname = ProtocolParser.ReadString(stream);
          }
          break;
        case 131:
          if (varint) {
            instance.recommend_friend_request_count = (int)ProtocolParser.ReadUInt64(stream);
          }
          break;
        case 140:
          if (varint) {
            instance.star_func = (int)ProtocolParser.ReadUInt64(stream);
          }
          break;
        case 150:
          if (delimited) {
            instance.recommend_nickname = ProtocolParser.ReadString(stream);
          }
          break;
        case 160:
          if (varint) {
            instance.purchase_event_reward_no = (int)ProtocolParser.ReadUInt64(stream);
          }
          break;
        case 161:
          if (varint) {
            instance.vip_grade_no = (int)ProtocolParser.ReadUInt64(stream);
          }
          break;
        case 170:
          if (delimited) {
            // Each occurrence adds one string to invite_ids, in the order the fields appear.
            instance.invite_ids.Add(ProtocolParser.ReadString(stream));
          }
          break;
        case 180:
          if (delimited) {
            // Every occurrence of field 180 builds a new ReadData and appends it. The singular
            // message fields above merge instead.
            instance.read_data.Add(Request.ReadData.DeserializeLengthDelimited(stream));
          }
          break;
        case 181:
          if (delimited) {
            if (instance.write_data == null) {
              instance.write_data = Request.WriteData.DeserializeLengthDelimited(stream);
            } else {
              Request.WriteData.DeserializeLengthDelimited(stream, instance.write_data);
            }
          }
          break;
        case 190:
          if (varint) {
            instance.receive_mail_all = ProtocolParser.ReadBool(stream);
          }
          break;
        case 191:
          if (varint) {
            instance.receive_event_reward_count = (int)ProtocolParser.ReadUInt64(stream);
          }
          break;
        case 200:
          if (varint) {
            instance.gold_index = (int)ProtocolParser.ReadUInt64(stream);
          }
          break;
        case 201:
          if (varint) {
            instance.ability_index = (int)ProtocolParser.ReadUInt64(stream);
          }
          break;
        case 202:
          if (varint) {
            instance.ability_slot_no = (int)ProtocolParser.ReadUInt64(stream);
          }
          break;
        case 203:
          if (varint) {
            instance.log_remain_type = (int)ProtocolParser.ReadUInt64(stream);
          }
          break;
        case 210:
          if (varint) {
            instance.package_type = (int)ProtocolParser.ReadUInt64(stream);
          }
          break;
        case 211:
          if (varint) {
            instance.achieve_package_index = (int)ProtocolParser.ReadUInt64(stream);
          }
          break;
        case 220:
          if (varint) {
            instance.receive_reward_index = (int)ProtocolParser.ReadUInt64(stream);
          }
          break;
        case 230:
          if (varint) {
            instance.inventory_expansion_type = (int)ProtocolParser.ReadUInt64(stream);
          }
          break;
        case 240:
          if (varint) {
            instance.gem_payback_event_id = (int)ProtocolParser.ReadUInt64(stream);
          }
          break;
        case 250:
          if (varint) {
            instance.special_achieve_event_reward_tier_no = (int)ProtocolParser.ReadUInt64(stream);
          }
          break;
        case 251:
          if (varint) {
            instance.receive_special_achieve_event_complete_reward = ProtocolParser.ReadBool(stream);
          }
          break;
        case 260:
          if (varint) {
            instance.welcome_reward_tier = (int)ProtocolParser.ReadUInt64(stream);
          }
          break;
        case 270:
          if (varint) {
            instance.select_ticket_creature_id = (int)ProtocolParser.ReadUInt64(stream);
          }
          break;
        case 271:
          if (varint) {
            instance.select_ticket_item_id = (int)ProtocolParser.ReadUInt64(stream);
          }
          break;
        // Unknown field numbers have their payload skipped according to the key's wire type, so
        // parsing resumes at the next key.
        default:
          ProtocolParser.SkipKey(stream, key);
          break;
      }
    }
    // The same object that was passed in is returned.
    return instance;
  }
}
}
