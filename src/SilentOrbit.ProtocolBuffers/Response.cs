#pragma warning disable 1591

#region Designer generated code

using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using SilentOrbit.ProtocolBuffers;


namespace creatures
{
    public partial class Response
    {
        /// <summary>
        /// MyInfo: 起動直後
        /// PvpReply: ユーザー詳細
        /// BattleReply: 試合開始
        /// </summary>
        public partial class MyInfo
        {
            /// <summary>
            /// Writes instance to stream with no length prefix of its own, so the caller must frame
            /// it or give it a stream of its own. Scalar fields are written every time, even when
            /// they are zero or false. Strings, nested messages and lists are skipped only when
            /// they are null. Each tag is the varint of (field number &lt;&lt; 3) | wire type,
            /// written byte by byte.
            /// </summary>
            public static void Serialize(Stream stream, MyInfo instance)
            {
                // Scratch buffer that is reused for every nested Creature, Deck, Reward and
                // Achievement. Each nested message is written here first so its byte length is
                // known before the length prefix goes to stream.
                using (var msField = new MemoryStream(0))
                {
                    // Tag 8 is field 1 with wire type 0 (varint). The bool is written even when it
                    // is false.
                    stream.WriteByte(8);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.empty);
                    // A null nickname leaves field 2 out entirely. An empty string is still
                    // written, as tag 18 followed by a zero length.
                    if (instance.nickname != null)
                    {
                        stream.WriteByte(18);
                        // Tag 18 is field 2 with wire type 2 (length-delimited), and its payload
                        // is the UTF-8 bytes of the nickname.
                        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.nickname));
                    }
                    stream.WriteByte(24);
                    // Casting an int to ulong sign-extends it. Non-negative values keep their
                    // value, so a rank of 300 becomes the varint bytes 0xAC 0x02, while -1 becomes
                    // 0xFFFFFFFFFFFFFFFF and takes ten bytes.
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.rank);
                    stream.WriteByte(32);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.exp);
                    stream.WriteByte(40);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.gold);
                    stream.WriteByte(48);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.gem);
                    stream.WriteByte(56);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.selected_deck_id);
                    stream.WriteByte(64);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.dungeon_progress_index);
                    stream.WriteByte(72);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.new_dungeon);
                    stream.WriteByte(80);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.action_point);
                    stream.WriteByte(88);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.action_point_time);
                    stream.WriteByte(96);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.battle_point);
                    stream.WriteByte(104);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.battle_point_time);
                    stream.WriteByte(112);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.creature_point);
                    stream.WriteByte(120);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.inventory_size);
                    // From field 16 on, the key no longer fits in one varint byte. Here 16 << 3 =
                    // 128, which is written as 0x80 0x01, and the second byte carries the bits
                    // above the low seven.
                    stream.WriteByte(128);
                    stream.WriteByte(1);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.item_inventory_size_weapon);
                    stream.WriteByte(136);
                    stream.WriteByte(1);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.item_inventory_size_protection);
                    stream.WriteByte(144);
                    stream.WriteByte(1);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.item_inventory_size_accessory);
                    stream.WriteByte(152);
                    stream.WriteByte(1);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.item_inventory_size_rune);
                    stream.WriteByte(160);
                    stream.WriteByte(1);
                    // Bytes 160, 1 decode as 32 + 128 = 160, which is field 20 with wire type 0.
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.guild_id);
                    stream.WriteByte(168);
                    stream.WriteByte(1);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.guild_point);
                    stream.WriteByte(176);
                    stream.WriteByte(1);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.requested_creature_id);
                    stream.WriteByte(184);
                    stream.WriteByte(1);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.requested_creature_time);
                    stream.WriteByte(192);
                    stream.WriteByte(1);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.raid_point);
                    stream.WriteByte(200);
                    stream.WriteByte(1);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.free_season);
                    stream.WriteByte(208);
                    stream.WriteByte(1);
                    // season_start_time is a long, so the cast to ulong keeps all 64 bits.
                    // Negative values are again ten bytes long.
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.season_start_time);
                    stream.WriteByte(216);
                    stream.WriteByte(1);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.season_remain_time);
                    stream.WriteByte(224);
                    stream.WriteByte(1);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.successive_victories_count);
                    stream.WriteByte(232);
                    stream.WriteByte(1);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.battle_field_no);
                    stream.WriteByte(240);
                    stream.WriteByte(1);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.league);
                    stream.WriteByte(248);
                    stream.WriteByte(1);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.ladder_score);
                    // Bytes 128, 2 decode as 0 + (2 << 7) = 256, which is field 32 (win) with wire
                    // type 0.
                    stream.WriteByte(128);
                    stream.WriteByte(2);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.win);
                    stream.WriteByte(136);
                    stream.WriteByte(2);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.lose);
                    stream.WriteByte(144);
                    stream.WriteByte(2);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.is_pvp);
                    stream.WriteByte(152);
                    stream.WriteByte(2);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.rental_reward);
                    // Each creature is its own field-40 entry, so the list is sent unpacked. A
                    // null list and an empty list both write nothing.
                    if (instance.creature_list != null)
                    {
                        foreach (var creature in instance.creature_list)
                        {
                            // Bytes 194, 2 decode as 66 + 256 = 322, which is field 40 with wire
                            // type 2.
                            stream.WriteByte(194);
                            stream.WriteByte(2);
                            // Resetting the length drops the previous element's bytes but keeps
                            // the buffer's capacity. Without this reset, each element would carry
                            // the bytes of the elements before it.
                            msField.SetLength(0);
                            Creature.Serialize(msField, creature);
                            var length = (uint)msField.Length;
                            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
                            // GetBuffer returns the whole underlying array, which can be longer
                            // than the data. Only the first length bytes are copied.
                            stream.Write(msField.GetBuffer(), 0, (int)length);
                        }
                    }
                    if (instance.decks != null)
                    {
                        foreach (var deck in instance.decks)
                        {
                            // Bytes 202, 2 decode as 74 + 256 = 330, which is field 41 with wire
                            // type 2.
                            stream.WriteByte(202);
                            stream.WriteByte(2);
                            msField.SetLength(0);
                            Deck.Serialize(msField, deck);
                            var length = (uint)msField.Length;
                            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
                            stream.Write(msField.GetBuffer(), 0, (int)length);
                        }
                    }
                    // Bytes 224, 2 give field 44. Field numbers 36 to 39, 42 and 43 are never
                    // written here.
                    stream.WriteByte(224);
                    stream.WriteByte(2);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.has_achievement_reward);
                    // Repeated bools are written unpacked, with the two-byte tag of field 45
                    // before each value. A list of three bools therefore takes 3 × (2 + 1) = 9
                    // bytes.
                    if (instance.clear_tutorial != null)
                    {
                        foreach (var cleared in instance.clear_tutorial)
                        {
                            stream.WriteByte(232);
                            stream.WriteByte(2);
                            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, cleared);
                        }
                    }
                    stream.WriteByte(240);
                    stream.WriteByte(2);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.vip_grade);
                    stream.WriteByte(248);
                    stream.WriteByte(2);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.vip_point);
                    // Bytes 128, 3 decode as 384, which is field 48. The next write is field 50,
                    // so field 49 is not used.
                    stream.WriteByte(128);
                    stream.WriteByte(3);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.free_cp_gacha_count);
                    stream.WriteByte(144);
                    stream.WriteByte(3);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.monthly_item_remain_days);
                    // The Reward goes out as field 51 (154, 3 decodes as 26 + 384 = 410 = 51 × 8 +
                    // 2). It is framed the same way as the list elements above and is left out
                    // when null.
                    if (instance.received_monthly_item_reward != null)
                    {
                        stream.WriteByte(154);
                        stream.WriteByte(3);
                        msField.SetLength(0);
                        Reward.Serialize(msField, instance.received_monthly_item_reward);
                        var length = (uint)msField.Length;
                        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
                        stream.Write(msField.GetBuffer(), 0, (int)length);
                    }
                    stream.WriteByte(160);
                    stream.WriteByte(3);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.comeback_item_days);
                    // Field 53 with wire type 2 (170, 3 decodes as 426), built through the same
                    // scratch buffer.
                    if (instance.received_comeback_item_reward != null)
                    {
                        stream.WriteByte(170);
                        stream.WriteByte(3);
                        msField.SetLength(0);
                        Reward.Serialize(msField, instance.received_comeback_item_reward);
                        var length = (uint)msField.Length;
                        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
                        stream.Write(msField.GetBuffer(), 0, (int)length);
                    }
                    stream.WriteByte(184);
                    stream.WriteByte(3);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.attendance_days);
                    // Unsigned levels go through WriteUInt32, with one field-56 tag per element.
                    // Field 57 below is written the same way.
                    if (instance.creature_max_level != null)
                    {
                        foreach (var maxLevel in instance.creature_max_level)
                        {
                            stream.WriteByte(192);
                            stream.WriteByte(3);
                            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, maxLevel);
                        }
                    }
                    if (instance.item_max_level != null)
                    {
                        foreach (var maxLevel in instance.item_max_level)
                        {
                            stream.WriteByte(200);
                            stream.WriteByte(3);
                            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, maxLevel);
                        }
                    }
                    stream.WriteByte(208);
                    stream.WriteByte(3);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.today_first_login);
                    stream.WriteByte(216);
                    stream.WriteByte(3);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.attendance_data_id);
                    // Each int is sign-extended to ulong as in the scalar fields, and written as
                    // field 60 with one tag per element.
                    if (instance.region_reward != null)
                    {
                        foreach (var regionReward in instance.region_reward)
                        {
                            stream.WriteByte(224);
                            stream.WriteByte(3);
                            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)regionReward);
                        }
                    }
                    stream.WriteByte(232);
                    stream.WriteByte(3);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.start_item_days);
                    // Field 62 (242, 3 decodes as 498 = 62 × 8 + 2). It is written only when a
                    // Reward is present.
                    if (instance.received_start_item_reward != null)
                    {
                        stream.WriteByte(242);
                        stream.WriteByte(3);
                        msField.SetLength(0);
                        Reward.Serialize(msField, instance.received_start_item_reward);
                        var length = (uint)msField.Length;
                        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
                        stream.Write(msField.GetBuffer(), 0, (int)length);
                    }
                    // Bytes 144, 4 decode as 16 + 512 = 528, which is field 66.
                    stream.WriteByte(144);
                    stream.WriteByte(4);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.daily_roulette);
                    stream.WriteByte(152);
                    stream.WriteByte(4);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.sweep_ticket);
                    stream.WriteByte(176);
                    stream.WriteByte(4);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.has_quest_reward);
                    stream.WriteByte(184);
                    stream.WriteByte(4);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.has_event_quest_reward);
                    // Each Achievement is written as its own field-73 entry (202, 4 decodes as 586
                    // = 73 × 8 + 2).
                    if (instance.star_progress != null)
                    {
                        foreach (var achievement in instance.star_progress)
                        {
                            stream.WriteByte(202);
                            stream.WriteByte(4);
                            msField.SetLength(0);
                            Achievement.Serialize(msField, achievement);
                            var length = (uint)msField.Length;
                            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
                            stream.Write(msField.GetBuffer(), 0, (int)length);
                        }
                    }
                    // Field 74 and field 75 below are separate unpacked int lists, each written
                    // element by element in list order.
                    if (instance.star_dungeon_ids != null)
                    {
                        foreach (var dungeonId in instance.star_dungeon_ids)
                        {
                            stream.WriteByte(208);
                            stream.WriteByte(4);
                            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)dungeonId);
                        }
                    }
                    if (instance.star_count != null)
                    {
                        foreach (var count in instance.star_count)
                        {
                            stream.WriteByte(216);
                            stream.WriteByte(4);
                            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)count);
                        }
                    }
                    stream.WriteByte(224);
                    stream.WriteByte(4);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.hard_progress_index);
                    stream.WriteByte(232);
                    stream.WriteByte(4);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.token);
                    stream.WriteByte(240);
                    stream.WriteByte(4);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.new_hard_dungeon);
                    // Bytes 128, 5 decode as 640, which is field 80.
                    stream.WriteByte(128);
                    stream.WriteByte(5);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.recommended_count);
                    stream.WriteByte(136);
                    stream.WriteByte(5);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.is_recommended);
                    stream.WriteByte(144);
                    stream.WriteByte(5);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.has_guild_quest_reward);
                    // Bytes 208, 5 decode as 80 + 640 = 720, which is field 90.
                    stream.WriteByte(208);
                    stream.WriteByte(5);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.hell_progress_index);
                    stream.WriteByte(216);
                    stream.WriteByte(5);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.crystal);
                    stream.WriteByte(224);
                    stream.WriteByte(5);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.new_hell_dungeon);
                    stream.WriteByte(232);
                    stream.WriteByte(5);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.advent_point);
                    // Bytes 160, 6 decode as 32 + 768 = 800, which is field 100. The next list is
                    // field 101.
                    if (instance.ruin_region_index != null)
                    {
                        foreach (var regionIndex in instance.ruin_region_index)
                        {
                            stream.WriteByte(160);
                            stream.WriteByte(6);
                            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)regionIndex);
                        }
                    }
                    if (instance.ruin_progress_index != null)
                    {
                        foreach (var progressIndex in instance.ruin_progress_index)
                        {
                            stream.WriteByte(168);
                            stream.WriteByte(6);
                            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)progressIndex);
                        }
                    }
                }
            }

            /// <summary>
            /// Serializes into a fresh MemoryStream. ToArray then copies exactly the bytes written,
            /// unlike GetBuffer.
            /// </summary>
            public static byte[] SerializeToBytes(MyInfo instance)
            {
                using (var ms = new MemoryStream())
                {
                    Serialize(ms, instance);
                    return ms.ToArray();
                }
            }

            /// <summary>
            /// The whole message is built first so that its size is known for the prefix. For
            /// example, a 200-byte message is written as the varint 0xC8 0x01 followed by the 200
            /// bytes.
            /// </summary>
            public static void SerializeLengthDelimited(Stream stream, MyInfo instance)
            {
                var data = SerializeToBytes(instance);
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
                stream.Write(data, 0, data.Length);
            }

            /// <summary>
            /// Field 1, written as a varint bool.
            /// </summary>
            public bool empty { get; set; }

            /// <summary>
            /// Field 2. A null value leaves the field out of the output.
            /// </summary>
            public string nickname { get; set; }

            /// <summary>
            /// Field 3. This int and the ones after it are sent as sign-extended varints.
            /// </summary>
            public int rank { get; set; }

            public int exp { get; set; }

            public int gold { get; set; }

            public int gem { get; set; }

            /// <summary>
            /// Field 7.
            /// </summary>
            public int selected_deck_id { get; set; }

            /// <summary>
            /// Field 8.
            /// </summary>
            public int dungeon_progress_index { get; set; }

            public bool new_dungeon { get; set; }

            public int action_point { get; set; }

            public int action_point_time { get; set; }

            public int battle_point { get; set; }

            public int battle_point_time { get; set; }

            public int creature_point { get; set; }

            /// <summary>
            /// Field 15, the last field whose key fits in one byte (15 &lt;&lt; 3 = 120).
            /// </summary>
            public int inventory_size { get; set; }

            /// <summary>
            /// 武器
            /// </summary>
            public int item_inventory_size_weapon { get; set; }

            /// <summary>
            /// 防具
            /// </summary>
            public int item_inventory_size_protection { get; set; }

            /// <summary>
            /// アクセサリー
            /// </summary>
            public int item_inventory_size_accessory { get; set; }

            /// <summary>
            /// ルーン
            /// </summary>
            public int item_inventory_size_rune { get; set; }

            /// <summary>
            /// Field 20, with a two-byte key.
            /// </summary>
            public int guild_id { get; set; }

            public int guild_point { get; set; }

            public int requested_creature_id { get; set; }

            public int requested_creature_time { get; set; }

            /// <summary>
            /// Field 24.
            /// </summary>
            public int raid_point { get; set; }

            /// <summary>
            /// シーズン初回プレイか
            /// </summary>
            public bool free_season { get; set; }

            /// <summary>
            /// シーズン開始時刻
            /// </summary>
            public long season_start_time { get; set; }

            /// <summary>
            /// シーズン終了までの秒数
            /// </summary>
            public long season_remain_time { get; set; }

            /// <summary>
            /// 連勝回数
            /// </summary>
            public int successive_victories_count { get; set; }

            /// <summary>
            /// 攻略中バトルフィールドID
            /// </summary>
            public int battle_field_no { get; set; }

            /// <summary>
            /// 自分のリーグ
            /// </summary>
            public int league { get; set; }

            /// <summary>
            /// Field 31 (248, 1).
            /// </summary>
            public int ladder_score { get; set; }

            /// <summary>
            /// Field 32 (128, 2).
            /// </summary>
            public int win { get; set; }

            /// <summary>
            /// Field 33 (136, 2).
            /// </summary>
            public int lose { get; set; }

            /// <summary>
            /// 対人戦中か
            /// </summary>
            public bool is_pvp { get; set; }

            /// <summary>
            /// クリスタルレンタル数
            /// </summary>
            public int rental_reward { get; set; }

            /// <summary>
            /// Field 40. Each element is written as a length-delimited Creature, and a null list is
            /// skipped.
            /// </summary>
            public List<Creature> creature_list { get; set; }

            /// <summary>
            /// Field 41. Each element is written as a length-delimited Deck.
            /// </summary>
            public List<Deck> decks { get; set; }

            /// <summary>
            /// 未受領の実績報酬があるか
            /// </summary>
            public bool has_achievement_reward { get; set; }

            /// <summary>
            /// チュートリアルで受け取ったモンスターを入手済みか
            /// </summary>
            public List<bool> clear_tutorial { get; set; }

            /// <summary>
            /// Field 46.
            /// </summary>
            public int vip_grade { get; set; }

            /// <summary>
            /// Field 47.
            /// </summary>
            public int vip_point { get; set; }

            /// <summary>
            /// クリスタルガチャ無料実行回数
            /// </summary>
            public int free_cp_gacha_count { get; set; }

            /// <summary>
            /// 特定期間内に課金した際の月末に貰える報酬の受取可能残日数
            /// </summary>
            public int monthly_item_remain_days { get; set; }

            /// <summary>
            /// 特定期間内に課金した際に月末に貰える報酬
            /// </summary>
            public Reward received_monthly_item_reward { set; get; }

            /// <summary>
            /// Field 52.
            /// </summary>
            public int comeback_item_days { get; set; }

            /// <summary>
            /// カムバック報酬
            /// </summary>
            public Reward received_comeback_item_reward { set; get; }

            /// <summary>
            /// ログイン特典の取得回数
            /// </summary>
            public int attendance_days { get; set; }

            /// <summary>
            /// モンスター獲得エントリのみのモンスター最大LV
            /// </summary>
            public List<uint> creature_max_level { get; set; }

            /// <summary>
            /// モンスター獲得エントリのみのアイテム最大Lv
            /// </summary>
            public List<uint> item_max_level { get; set; }

            /// <summary>
            /// 今日の初回ログインか
            /// </summary>
            public bool today_first_login { get; set; }

            /// <summary>
            /// Field 59.
            /// </summary>
            public int attendance_data_id { get; set; }

            /// <summary>
            /// Field 60, written unpacked with one tag per element.
            /// </summary>
            public List<int> region_reward { get; set; }

            /// <summary>
            /// 初心者報酬期限
            /// </summary>
            public int start_item_days { get; set; }

            /// <summary>
            /// 初心者報酬一覧
            /// </summary>
            public Reward received_start_item_reward { set; get; }

            /// <summary>
            /// 今日の無料ルーレットを回していないか
            /// </summary>
            public bool daily_roulette { get; set; }

            /// <summary>
            /// スタミナの欠片持ち数
            /// </summary>
            public int sweep_ticket { get; set; }

            /// <summary>
            /// クエスト報酬が未受取か
            /// </summary>
            public bool has_quest_reward { get; set; }

            /// <summary>
            /// イベントクエスト報酬が未受取か
            /// </summary>
            public bool has_event_quest_reward { get; set; }

            /// <summary>
            /// イベントの詳細：自分の進度
            /// PvpReply・ExecuteGuildAssaultReply2ではCurrentStarProgressListを使用する
            /// </summary>
            public List<Achievement> star_progress { get; set; }

            /// <summary>
            /// イベントの詳細：ダンジョンの各ステージで獲得した星の数
            /// </summary>
            public List<int> star_dungeon_ids { get; set; }

            /// <summary>
            /// イベントの詳細：ダンジョンで獲得した星の総数
            /// </summary>
            public List<int> star_count { get; set; }

            /// <summary>
            /// Field 76.
            /// </summary>
            public int hard_progress_index { get; set; }

            /// <summary>
            /// Field 77.
            /// </summary>
            public int token { get; set; }

            /// <summary>
            /// Field 78.
            /// </summary>
            public bool new_hard_dungeon { get; set; }

            /// <summary>
            /// Field 80.
            /// </summary>
            public int recommended_count { get; set; }

            /// <summary>
            /// 覚醒推奨を掲げているか
            /// </summary>
            public bool is_recommended { get; set; }

            /// <summary>
            /// ギルドクエストの報酬が未受取か
            /// </summary>
            public bool has_guild_quest_reward { get; set; }

            /// <summary>
            /// Field 90.
            /// </summary>
            public int hell_progress_index { get; set; }

            /// <summary>
            /// Field 91.
            /// </summary>
            public int crystal { get; set; }

            /// <summary>
            /// Field 92.
            /// </summary>
            public bool new_hell_dungeon { get; set; }

            /// <summary>
            /// Field 93.
            /// </summary>
            public int advent_point { get; set; }

            /// <summary>
            /// 攻略中の遺跡
            /// </summary>
            public List<int> ruin_region_index { get; set; }

            /// <summary>
            /// 遺跡攻略進行度
            /// </summary>
            public List<int> ruin_progress_index { get; set; }
        }
        #endregion


        [global::System.Serializable]
        public partial class UserInfo
        {
            /// <summary>
            /// Field numbers of UserInfo. The one-byte tags in the read loops are (id &lt;&lt; 3) |
            /// wire type. For example, nickname is 2 &lt;&lt; 3 | 2 = 18, and creature_list is 11
            /// &lt;&lt; 3 | 2 = 90.
            /// </summary>
            public const int user_idFieldID = 1;
            public const int nicknameFieldID = 2;
            public const int rankFieldID = 3;
            public const int leagueFieldID = 4;
            public const int ladder_scoreFieldID = 5;
            public const int winFieldID = 6;
            public const int loseFieldID = 7;
            public const int guild_nameFieldID = 8;
            public const int guild_markFieldID = 9;
            public const int guild_levelFieldID = 10;
            public const int creature_listFieldID = 11;
            public const int rankingFieldID = 12;
            public const int leader_creature_data_idFieldID = 13;
            public const int guild_member_countFieldID = 14;
            public const int is_friendFieldID = 15;
            public const int is_onlineFieldID = 16;

            /// <summary>
            /// Leaves creature_list null. The Deserialize methods create it before reading.
            /// </summary>
            public UserInfo()
            {
            }

            /// <summary>
            /// Reads a new instance from stream until the stream ends, so the stream must hold
            /// exactly one unframed message.
            /// </summary>
            public static UserInfo Deserialize(Stream stream)
            {
                UserInfo instance = new UserInfo();
                Deserialize(stream, instance);
                return instance;
            }

            /// <summary>
            /// Reads one message preceded by a varint byte length, leaving the stream just after
            /// that message.
            /// </summary>
            public static UserInfo DeserializeLengthDelimited(Stream stream)
            {
                UserInfo instance = new UserInfo();
                DeserializeLengthDelimited(stream, instance);
                return instance;
            }

            /// <summary>
            /// Creates a new instance and hands it to the overload that also takes the instance.
            /// </summary>
            public static UserInfo DeserializeLength(Stream stream, int length)
            {
                UserInfo instance = new UserInfo();
                DeserializeLength(stream, length, instance);
                return instance;
            }

            /// <summary>
            /// Decodes the whole buffer as one unframed message.
            /// </summary>
            public static UserInfo Deserialize(byte[] buffer)
            {
                UserInfo instance = new UserInfo();
                using (var ms = new MemoryStream(buffer))
                    Deserialize(ms, instance);
                return instance;
            }

            /// <summary>
            /// Fills an existing instance. Scalars read from buffer overwrite the current values,
            /// and creatures are appended to any that are already in creature_list.
            /// </summary>
            public static UserInfo Deserialize(byte[] buffer, UserInfo instance)
            {
                using (var ms = new MemoryStream(buffer))
                    Deserialize(ms, instance);
                return instance;
            }

            /// <summary>
            /// Reads tags until ReadByte returns -1. A later occurrence of a scalar field
            /// overwrites an earlier one, and each field-11 entry adds one Creature.
            /// </summary>
            public static UserInfo Deserialize(Stream stream, UserInfo instance)
            {
                // The list is created only when it is null, so the field-11 case can call Add
                // without a check.
                if (instance.creature_list == null)
                    instance.creature_list = new List<Creature>();
                while (true)
                {
                    // Reads the first key byte only. All keys for fields 1 to 15 fit in this byte.
                    int keyByte = stream.ReadByte();
                    // End of stream at a key boundary is the normal end of an unframed message.
                    if (keyByte == -1)
                        break;
                    // Each case matches both the field number and the expected wire type. If a
                    // known field arrives with another wire type, its byte has no case here, so it
                    // reaches default, where SkipKey passes over it.
                    switch (keyByte)
                    {
                        case 8:
                            // The varint is cut to its low 32 bits. A ten-byte sign-extended -1
                            // therefore reads back as -1, and a value of 2^32 + 5 reads as 5.
                            instance.user_id = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 18:
                            // Field 2 is length-delimited. ReadString reads the length and then
                            // that many bytes as text.
                            instance.nickname = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                            continue;
                        case 24:
                            instance.rank = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 32:
                            instance.league = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 40:
                            instance.ladder_score = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 48:
                            instance.win = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 56:
                            instance.lose = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        // Tag 66 is field 8 with wire type 2 (8 × 8 + 2).
                        case 66:
                            instance.guild_name = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                            continue;
                        case 72:
                            instance.guild_mark = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 80:
                            instance.guild_level = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 90:
                            // Tag 90 is field 11. The nested reader uses the Creature's own length
                            // prefix to find where it ends.
                            instance.creature_list.Add(Creature.DeserializeLengthDelimited(stream));
                            continue;
                        case 96:
                            instance.ranking = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 104:
                            instance.leader_creature_data_id = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 112:
                            instance.guild_member_count = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 120:
                            instance.is_friend = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
                            continue;
                        default:
                            // ReadKey gets the byte already read and takes any remaining key bytes
                            // from stream. This is how field 16, which starts with 0x80, is
                            // decoded.
                            global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                            switch (key.Field)
                            {
                                // A field number of 0 is not allowed in the wire format, so the
                                // read stops here.
                                case 0:
                                    throw new global::System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
                                // Field 16 is the only field whose key needs two bytes. It is read
                                // as is_online when its wire type is varint.
                                case 16:
                                    if (key.WireType != global::SilentOrbit.ProtocolBuffers.Wire.Varint)
                                        break;
                                    instance.is_online = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
                                    continue;
                                default:
                                    // Unknown fields are passed over according to their wire type,
                                    // which lets newer senders add fields without breaking this
                                    // reader.
                                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                                    continue;
                            }
                            continue;
                    }
                }
                return instance;
            }

            /// <summary>
            /// Reads a varint length and then decodes fields until the stream position reaches the
            /// end of that length. The stream must support Position.
            /// </summary>
            public static UserInfo DeserializeLengthDelimited(Stream stream, UserInfo instance)
            {
                if (instance.creature_list == null)
                    instance.creature_list = new List<Creature>();
                // The prefix is read as an unsigned 32-bit length.
                long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                // The limit becomes an absolute position. For example, a prefix of 5 read when
                // Position is then 10 gives a limit of 15.
                limit += stream.Position;
                while (true)
                {
                    // Checked before each key. Reaching the limit exactly ends the message. Going
                    // past it means the last field's payload crossed the boundary, and an
                    // exception is thrown.
                    if (stream.Position >= limit)
                    {
                        if (stream.Position == limit)
                            break;
                        throw new global::System.InvalidOperationException("Read past max limit");
                    }
                    int keyByte = stream.ReadByte();
                    // Inside a framed message, the stream ending before the limit means the input
                    // was cut short.
                    if (keyByte == -1)
                        throw new global::System.IO.EndOfStreamException();
                    switch (keyByte)
                    {
                        case 8:
                            instance.user_id = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 18:
                            instance.nickname = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                            continue;
                        case 24:
                            instance.rank = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 32:
                            instance.league = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 40:
                            instance.ladder_score = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 48:
                            instance.win = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 56:
                            instance.lose = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 66:
                            instance.guild_name = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                            continue;
                        case 72:
                            instance.guild_mark = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 80:
                            instance.guild_level = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 90:
                            // Same as in the unframed loop: each field-11 entry is a
                            // length-prefixed Creature appended to the list.
                            instance.creature_list.Add(Creature.DeserializeLengthDelimited(stream));
                            continue;
                        case 96:
                            instance.ranking = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 104:
                            instance.leader_creature_data_id = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 112:
                            instance.guild_member_count = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 120:
                            instance.is_friend = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
                            continue;
                        default:
                            // Handles keys that are not matched by a single byte, as in the
                            // unframed loop.
                            global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                            switch (key.Field)
                            {
                                case 0:
                                    throw new global::System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
                                case 16:
                                    if (key.WireType != global::SilentOrbit.ProtocolBuffers.Wire.Varint)
                                        break;
                                    instance.is_online = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
                                    continue;
                                default:
                                    // Skipped fields still move Position forward, so the limit
                                    // check at the top of the loop still holds.
                                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                                    continue;
                            }
                            continue;
                    }
                }
                // Returns the instance it was given, now filled.
                return instance;
            }
        }
    }
}

#pragma warning restore 1591
