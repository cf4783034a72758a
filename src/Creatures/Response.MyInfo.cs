/*
 * Reads a protocol-buffer encoded player-info message from a stream into an existing MyInfo
 * object, merging into whatever the object already holds. The single method first makes sure every
 * repeated field has a list, then loops over field keys until the stream runs out. Fields 1 to 15
 * are matched directly on their one-byte key, while higher field numbers are decoded through
 * ProtocolParser.ReadKey and dispatched on field number with a wire-type check. Nested Creature,
 * Deck, Achievement and Reward messages are handed to their own length-delimited deserializers.
 * Unknown fields, and known fields with an unexpected wire type, are skipped.
 */
using global::System;
using global::System.Collections.Generic;
using global::System.IO;

namespace creatures
{
    public partial class Response
    {
    
        public partial class MyInfo
        {
            /// <summary>
            /// Fills the caller's instance in place and returns that same object, so a caller can
            /// pass a fresh or a reused instance. The instance must be non-null, because the first
            /// statement dereferences it. Reading continues until ReadByte reports end of stream,
            /// so the stream must hold exactly one message and nothing after it. Scalar fields
            /// absent from the stream keep their previous values, apart from the two reset below.
            /// </summary>
            public static MyInfo Deserialize(Stream stream, MyInfo instance)
            {
                // Each repeated field gets a list only when it is null, so an existing list keeps
                // its entries and decoded values are appended after them. Passing a reused
                // instance therefore accumulates elements rather than replacing them.
                if (instance.creature_list == null)
                {
                    instance.creature_list = new List<Creature>();
                }
                if (instance.decks == null)
                {
                    instance.decks = new List<Deck>();
                }
                if (instance.clear_tutorial == null)
                {
                    instance.clear_tutorial = new List<bool>();
                }
                if (instance.creature_max_level == null)
                {
                    instance.creature_max_level = new List<uint>();
                }
                if (instance.item_max_level == null)
                {
                    instance.item_max_level = new List<uint>();
                }
                if (instance.region_reward == null)
                {
                    instance.region_reward = new List<int>();
                }
                if (instance.star_progress == null)
                {
                    instance.star_progress = new List<Achievement>();
                }
                if (instance.star_dungeon_ids == null)
                {
                    instance.star_dungeon_ids = new List<int>();
                }
                if (instance.star_count == null)
                {
                    instance.star_count = new List<int>();
                }
                // Only these two scalars are reset before reading. Decoding into an instance that
                // had recommended_count = 5 from a stream without field 80 yields 0, whereas a
                // missing gold field leaves the old gold value in place.
                instance.recommended_count = (int)0;
                instance.is_recommended = (bool)false;

                // Same null-only initialisation for the two ruin lists, which fields 100 and 101
                // append to.
                if (instance.ruin_region_index == null)
                {
                    instance.ruin_region_index = new List<int>();
                }
                if (instance.ruin_progress_index == null)
                {
                    instance.ruin_progress_index = new List<int>();
                }

                // One iteration consumes one key plus its value. The loop's normal exit is the
                // break on end of stream, and errors leave it as exceptions.
                while (true)
                {
                    // The first byte of the next key is read on its own so it can be compared
                    // against the single-byte keys before any full varint decoding.
                    int _x = stream.ReadByte();
                    // End of stream is accepted only here, at a key boundary. A stream that ends
                    // inside a value is left to the parser calls to handle.
                    if (_x == -1)
                        break; // stream end
                    // A protobuf key is (field << 3) | wire type, and keys below 128 fit in one
                    // byte. Each case here is field 1 to 15 with its expected wire type. For
                    // example, 8 is field 1 varint and 120 is field 15 varint. These case values
                    // are raw key bytes and are not the same as the field numbers in the inner
                    // switch below.
                    switch (_x)
                    {
                        // Key 8 is field 1 with wire type 0. ReadBool consumes a varint and gives
                        // the flag.
                        case 8:
                            instance.empty = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
                            continue;
                        // Key 18 is field 2 with wire type 2, a length-prefixed UTF-8 string. It
                        // is unrelated to field 18 in the inner switch.
                        case 18:
                            instance.nickname = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                            continue;
                        // The value is read as an unsigned 64-bit varint and cast to int, which in
                        // an unchecked context keeps the low 32 bits. For example, -1 sent as
                        // int32 arrives as 0xFFFFFFFFFFFFFFFF and casts back to -1, while
                        // 3000000000 becomes -1294967296.
                        case 24:
                            instance.rank = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 32:
                            instance.exp = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        // Key 40 is field 5 varint. The same read-and-truncate pattern applies to
                        // every int field in this method.
                        case 40:
                            instance.gold = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 48:
                            instance.gem = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 56:
                            instance.selected_deck_id = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 64:
                            instance.dungeon_progress_index = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        // Key 72 is field 9 with wire type 0, read as a bool.
                        case 72:
                            instance.new_dungeon = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
                            continue;
                        case 80:
                            instance.action_point = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        // Key 88 is field 11 varint. It is paired with field 10 the way
                        // battle_point_time (field 13) is paired with field 12.
                        case 88:
                            instance.action_point_time = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 96:
                            instance.battle_point = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 104:
                            instance.battle_point_time = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 112:
                            instance.creature_point = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        // Key 120 is field 15 with wire type 0, the last field that can have a
                        // one-byte key. Field 16 onward needs at least two key bytes.
                        case 120:
                            instance.inventory_size = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        // Reached for multi-byte keys and for any one-byte key whose wire type
                        // differs from the one expected above. For example, byte 10 is field 1 as
                        // length-delimited; it lands here and is skipped because field 1 is not in
                        // the inner switch.
                        default:
                            // ReadKey combines the byte already read with any remaining varint
                            // bytes into a field number and wire type. For field 40 as
                            // length-delimited, the key is 322, sent as bytes 194 and 2; byte 194
                            // matches no case above and is decoded here.
                            var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)_x, stream);
                            // Dispatches on field number rather than raw byte. Every listed case
                            // checks the wire type first, and a mismatch breaks out to the skip
                            // after the switch.
                            switch (key.Field)
                            {
                                // Handles field numbers not listed, so newer or unused fields are
                                // stepped over instead of stopping the decode.
                                default:
                                    // Field number 0 cannot occur in a valid key, so it is treated
                                    // as a corrupt or misaligned stream rather than skipped.
                                    if (key.Field == 0)
                                        throw new global::System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
                                    // SkipKey uses the wire type to consume the value, so the next
                                    // iteration starts at the following key.
                                    SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                                    continue;
                                // Field 16 is the first field needing a two-byte key: 16 << 3 =
                                // 128, sent as bytes 128 and 1.
                                case 16:
                                    // A varint field sent with another wire type breaks out of
                                    // this switch, and its value is skipped at the end of the
                                    // default case instead of being misread.
                                    if(key.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
                                        break;
                                    instance.item_inventory_size_weapon = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                    continue;
                                case 17:
                                    if(key.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
                                        break;
                                    instance.item_inventory_size_protection = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                    continue;
                                case 18:
                                    if(key.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
                                        break;
                                    instance.item_inventory_size_accessory = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                    continue;
                                case 19:
                                    if(key.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
                                        break;
                                    instance.item_inventory_size_rune = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                    continue;
                                case 20:
                                    if(key.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
                                        break;
                                    instance.guild_id = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                    continue;
                                case 21:
                                    if(key.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
                                        break;
                                    instance.guild_point = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                    continue;
                                case 22:
                                    if(key.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
                                        break;
                                    instance.requested_creature_id = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                    continue;
                                case 23:
                                    if(key.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
                                        break;
                                    instance.requested_creature_time = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                    continue;
                                case 24:
                                    if(key.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
                                        break;
                                    instance.raid_point = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                    continue;
                                case 25:
                                    if(key.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
                                        break;
                                    // Field 25 is decoded as a varint bool, like the other bool
                                    // fields in this switch.
                                    instance.free_season = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
                                    continue;
                                case 26:
                                    if(key.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
                                        break;
                                    // Season times are kept as long. Casting the unsigned 64-bit
                                    // value reinterprets all 64 bits, so no truncation happens
                                    // here.
                                    instance.season_start_time = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                    continue;
                                case 27:
                                    if(key.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
                                        break;
                                    // Same 64-bit read as field 26.
                                    instance.season_remain_time = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                    continue;
                                case 28:
                                    if(key.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
                                        break;
                                    instance.successive_victories_count = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                    continue;
                                case 29:
                                    if(key.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
                                        break;
                                    instance.battle_field_no = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                    continue;
                                case 30:
                                    if(key.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
                                        break;
                                    instance.league = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                    continue;
                                case 31:
                                    if(key.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
                                        break;
                                    instance.ladder_score = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                    continue;
                                case 32:
                                    if(key.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
                                        break;
                                    instance.win = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                    continue;
                                case 33:
                                    if(key.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
                                        break;
                                    instance.lose = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                    continue;
                                case 34:
                                    if(key.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
                                        break;
                                    instance.is_pvp = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
                                    continue;
                                case 35:
                                    if(key.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
                                        break;
                                    instance.rental_reward = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                    continue;
                                // Field 40 is a nested message, so it must arrive
                                // length-delimited.
                                case 40:
                                    if(key.WireType != SilentOrbit.ProtocolBuffers.Wire.LengthDelimited)
                                        break;
                                    // Each occurrence of field 40 appends one newly decoded
                                    // Creature, so a list of n creatures is sent as n separate
                                    // field-40 entries.
                                    instance.creature_list.Add(global::creatures.Creature.DeserializeLengthDelimited(stream));
                                    continue;
                                case 41:
                                    if(key.WireType != SilentOrbit.ProtocolBuffers.Wire.LengthDelimited)
                                        break;
                                    // Decks follow the same rule: one appended Deck per occurrence
                                    // of field 41.
                                    instance.decks.Add(global::creatures.Response.Deck.DeserializeLengthDelimited(stream));
                                    continue;
                                case 44:
                                    if(key.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
                                        break;
                                    instance.has_achievement_reward = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
                                    continue;
                                case 45:
                                    if(key.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
                                        break;
                                    // Repeated bools are read one value per key with varint wire
                                    // type. A packed run, sent as one length-delimited field 45,
                                    // fails the wire-type check and is skipped whole.
                                    instance.clear_tutorial.Add(SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream));
                                    continue;
                                case 46:
                                    if(key.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
                                        break;
                                    instance.vip_grade = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                    continue;
                                case 47:
                                    if(key.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
                                        break;
                                    instance.vip_point = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                    continue;
                                case 48:
                                    if(key.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
                                        break;
                                    instance.free_cp_gacha_count = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                    continue;
                                case 50:
                                    if(key.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
                                        break;
                                    // Field 50 is read alongside field 51, which carries the
                                    // Reward message.
                                    instance.monthly_item_remain_days = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                    continue;
                                case 51:
                                    if(key.WireType != SilentOrbit.ProtocolBuffers.Wire.LengthDelimited)
                                        break;
                                    // A Reward already present on the instance is merged into
                                    // rather than replaced, and a new one is created only when the
                                    // field is null. Field 53 and field 62 below use the same
                                    // rule.
                                    if(instance.received_monthly_item_reward == null)
                                        instance.received_monthly_item_reward = global::creatures.Response.Reward.DeserializeLengthDelimited(stream);
                                    else
                                        global::creatures.Response.Reward.DeserializeLengthDelimited(stream, instance.received_monthly_item_reward);
                                    continue;
                                case 52:
                                    if(key.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
                                        break;
                                    instance.comeback_item_days = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                    continue;
                                case 53:
                                    if(key.WireType != SilentOrbit.ProtocolBuffers.Wire.LengthDelimited)
                                        break;
                                    if(instance.received_comeback_item_reward == null)
                                        instance.received_comeback_item_reward = global::creatures.Response.Reward.DeserializeLengthDelimited(stream);
                                    else
                                        global::creatures.Response.Reward.DeserializeLengthDelimited(stream, instance.received_comeback_item_reward);
                                    continue;
                                case 55:
                                    if(key.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
                                        break;
                                    instance.attendance_days = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                    continue;
                                case 56:
                                    if(key.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
                                        break;
                                    // Unlike the int fields, these repeated values are read with
                                    // ReadUInt32 and stored as uint without a cast. Each key adds
                                    // one element.
                                    instance.creature_max_level.Add(SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream));
                                    continue;
                                case 57:
                                    if(key.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
                                        break;
                                    // Same per-key uint append as field 56, but into
                                    // item_max_level.
                                    instance.item_max_level.Add(SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream));
                                    continue;
                                case 58:
                                    if(key.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
                                        break;
                                    instance.today_first_login = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
                                    continue;
                                case 59:
                                    if(key.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
                                        break;
                                    instance.attendance_data_id = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                    continue;
                                case 60:
                                    if(key.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
                                        break;
                                    // Each varint under field 60 appends one int, truncated the
                                    // same way as the scalar int fields.
                                    instance.region_reward.Add((int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
                                    continue;
                                case 61:
                                    if(key.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
                                        break;
                                    instance.start_item_days = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                    continue;
                                case 62:
                                    if(key.WireType != SilentOrbit.ProtocolBuffers.Wire.LengthDelimited)
                                        break;
                                    if(instance.received_start_item_reward == null)
                                        instance.received_start_item_reward = global::creatures.Response.Reward.DeserializeLengthDelimited(stream);
                                    else
                                        global::creatures.Response.Reward.DeserializeLengthDelimited(stream, instance.received_start_item_reward);
                                    continue;
                                case 66:
                                    if(key.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
                                        break;
                                    instance.daily_roulette = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
                                    continue;
                                case 67:
                                    if(key.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
                                        break;
                                    instance.sweep_ticket = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                    continue;
                                case 70:
                                    if(key.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
                                        break;
                                    instance.has_quest_reward = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
                                    continue;
                                case 71:
                                    if(key.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
                                        break;
                                    instance.has_event_quest_reward = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
                                    continue;
                                case 73:
                                    if(key.WireType != SilentOrbit.ProtocolBuffers.Wire.LengthDelimited)
                                        break;
                                    // Each occurrence of field 73 appends one decoded Achievement
                                    // message.
                                    instance.star_progress.Add(global::creatures.Response.Achievement.DeserializeLengthDelimited(stream));
                                    continue;
                                case 74:
                                    if(key.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
                                        break;
                                    // star_dungeon_ids and star_count (field 75) fill
                                    // independently, one element per key. This decoder does not
                                    // check that their lengths match.
                                    instance.star_dungeon_ids.Add((int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
                                    continue;
                                case 75:
                                    if(key.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
                                        break;
                                    instance.star_count.Add((int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
                                    continue;
                                case 76:
                                    if(key.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
                                        break;
                                    instance.hard_progress_index = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                    continue;
                                case 77:
                                    if(key.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
                                        break;
                                    instance.token = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                    continue;
                                case 78:
                                    if(key.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
                                        break;
                                    instance.new_hard_dungeon = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
                                    continue;
                                case 80:
                                    if(key.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
                                        break;
                                    // Overwrites the zero set before the loop. If field 80 appears
                                    // more than once, the last value wins, as for every scalar
                                    // field here.
                                    instance.recommended_count = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                    continue;
                                case 81:
                                    if(key.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
                                        break;
                                    // Overwrites the false set before the loop.
                                    instance.is_recommended = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
                                    continue;
                                case 82:
                                    if(key.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
                                        break;
                                    instance.has_guild_quest_reward = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
                                    continue;
                                case 90:
                                    if(key.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
                                        break;
                                    instance.hell_progress_index = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                    continue;
                                case 91:
                                    if(key.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
                                        break;
                                    instance.crystal = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                    continue;
                                case 92:
                                    if(key.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
                                        break;
                                    instance.new_hell_dungeon = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
                                    continue;
                                case 93:
                                    if(key.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
                                        break;
                                    instance.advent_point = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                    continue;
                                case 100:
                                    if(key.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
                                        break;
                                    // Fields 100 and 101 fill separate lists, one int per key, in
                                    // stream order.
                                    instance.ruin_region_index.Add((int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
                                    continue;
                                case 101:
                                    if(key.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
                                        break;
                                    instance.ruin_progress_index.Add((int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
                                    continue;
                            }

                            // Reached only through a break after a wire-type mismatch in the inner
                            // switch. It consumes the value so decoding stays aligned on the next
                            // key.
                            SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                            continue;
                    }
                    
                }
                
                // Returns the same object that was passed in, now holding the merged contents of
                // the stream.
                return instance;
            }
        }
    
    }
    
}
