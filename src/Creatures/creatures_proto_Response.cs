/*
 * Fills a Response from a protocol-buffers byte range of the given length, reading one field after
 * another until the stream reaches its start position plus that length. Before reading, each list
 * the loop adds to is created when null and a fixed set of scalar fields is put back to a default.
 * Keys for field numbers 1 to 15 are matched by their single raw byte. Other keys are decoded by
 * ProtocolParser.ReadKey and dispatched on their field number, and field numbers with no case are
 * skipped. Embedded messages are either created or merged into the object the instance already
 * holds, and the method ends by checking that reading stopped exactly at the limit.
 */
using System;
using System.Collections.Generic;
using SilentOrbit.ProtocolBuffers;
using System.IO;

namespace creatures
{
	public partial class Response
	{
		/// <summary>
		/// Used to consturct the object from stream content
		/// </summary>
		public static Response DeserializeLength(Stream stream, int length, Response instance)
		{
			// Set defaults for missing values before deserialize
			if(instance.creature_list == null)
				instance.creature_list = new global::System.Collections.Generic.List<Creature>();
			// A list is made only when the field is null. A list the caller already placed on the
			// instance keeps its elements, so decoding into a reused Response appends the new
			// entries after the old ones rather than replacing them.
			if(instance.item_list == null)
				instance.item_list = new global::System.Collections.Generic.List<Item>();
			// Each new list must have the element type that the loop later adds. Here that is
			// Response.OneLineUserInfo, taken from field 13 (raw key byte 106).
			if(instance.member_list == null)
				instance.member_list = new global::System.Collections.Generic.List<Response.OneLineUserInfo>();
			// guild_list is filled from field 16. That field is reached through the decoded-key
			// branch rather than the raw-byte switch, because its key takes two bytes on the wire.
			if(instance.guild_list == null)
				instance.guild_list = new global::System.Collections.Generic.List<Response.GuildInfo>();
			// raid_list collects repeated RaidInfo entries from field 17. raid_record (field 19)
			// and raid_info (field 23) hold single objects of the same type and need no list here.
			if(instance.raid_list == null)
				instance.raid_list = new global::System.Collections.Generic.List<Response.RaidInfo>();
			// Each occurrence of field 22 adds one string, so the names keep the order in which
			// they appear in the stream.
			if(instance.donator_nickname == null)
				instance.donator_nickname = new global::System.Collections.Generic.List<string>();
			if(instance.rewards == null)
				instance.rewards = new global::System.Collections.Generic.List<Reward>();
			if(instance.event_dungeon_list == null)
				instance.event_dungeon_list = new global::System.Collections.Generic.List<Response.EventDungeon>();
			if(instance.ranking_list == null)
				instance.ranking_list = new global::System.Collections.Generic.List<Response.UserInfo>();
			// creature_book and item_book hold uint values read with ReadUInt32, unlike the other
			// integer lists, which hold int values cast from ReadUInt64.
			if(instance.creature_book == null)
				instance.creature_book = new global::System.Collections.Generic.List<uint>();
			if(instance.item_book == null)
				instance.item_book = new global::System.Collections.Generic.List<uint>();
			if(instance.mails == null)
				instance.mails = new global::System.Collections.Generic.List<Mail>();
			if(instance.achievement_progress == null)
				instance.achievement_progress = new global::System.Collections.Generic.List<Response.Achievement>();
			if(instance.duel_records == null)
				instance.duel_records = new global::System.Collections.Generic.List<Response.DuelRecord>();
			if(instance.received_creatures == null)
				instance.received_creatures = new global::System.Collections.Generic.List<Creature>();
			if(instance.shop_items == null)
				instance.shop_items = new global::System.Collections.Generic.List<Response.ShopItem>();
			// Only a handful of scalar fields get a value before the loop. Other scalars, such as
			// serial or error_code, keep whatever a reused instance already held when their field
			// is missing from the stream. This flag, by contrast, reads as false whenever field 73
			// is absent.
			instance.vip_purchase_result = false;
			if(instance.vip_creature_receive == null)
				instance.vip_creature_receive = new global::System.Collections.Generic.List<int>();
			// When field 80 is absent, upgrade_type stays NORMAL_UPGRADE, whatever value the
			// instance carried before the call.
			instance.upgrade_type = UpgradeType.NORMAL_UPGRADE;
			if(instance.levelup_creature_info == null)
				instance.levelup_creature_info = new global::System.Collections.Generic.List<Creature>();
			if(instance.server_notice == null)
				instance.server_notice = new global::System.Collections.Generic.List<ServerNotice>();
			if(instance.hottime_event_list == null)
				instance.hottime_event_list = new global::System.Collections.Generic.List<Response.EventRegion>();
			if(instance.active_event_regions == null)
				instance.active_event_regions = new global::System.Collections.Generic.List<Response.EventRegion>();
			if(instance.popup_item_list == null)
				instance.popup_item_list = new global::System.Collections.Generic.List<Response.PopupItem>();
			if(instance.quest_progress == null)
				instance.quest_progress = new global::System.Collections.Generic.List<Response.Achievement>();
			if(instance.pvp_event_list == null)
				instance.pvp_event_list = new global::System.Collections.Generic.List<Response.PvpEvent>();
			if(instance.event_quest_progress == null)
				instance.event_quest_progress = new global::System.Collections.Generic.List<Response.EventQuest>();
			if(instance.challenge_rank_list == null)
				instance.challenge_rank_list = new global::System.Collections.Generic.List<Response.ChallengeArenaRankInfo>();
			// Resetting to NONE means a response without field 134 reports no grade, even if the
			// same instance earlier decoded one.
			instance.challenge_tower_clear_grade = ChallengeTowerClearGradeType.NONE;
			if(instance.user_rank_list == null)
				instance.user_rank_list = new global::System.Collections.Generic.List<Response.UserRankInfo>();
			if(instance.friend_info_list == null)
				instance.friend_info_list = new global::System.Collections.Generic.List<Response.FriendInfo>();
			if(instance.purchase_event_info == null)
				instance.purchase_event_info = new global::System.Collections.Generic.List<Response.PurchaseEvent>();
			// Reset so that is_first_purchase_event is true only when field 194 in this stream
			// says so.
			instance.is_first_purchase_event = false;
			if(instance.first_purchase_index == null)
				instance.first_purchase_index = new global::System.Collections.Generic.List<int>();
			if(instance.daily_purchase_event_achieve_count == null)
				instance.daily_purchase_event_achieve_count = new global::System.Collections.Generic.List<int>();
			if(instance.invited_ids == null)
				instance.invited_ids = new global::System.Collections.Generic.List<string>();
			if(instance.event_info == null)
				instance.event_info = new global::System.Collections.Generic.List<Response.EventInfo>();
			// free_special_roulette (field 252) and is_pvp_hp_revision (field 262) are both reset
			// to false, so each call starts from a known value for them.
			instance.free_special_roulette = false;
			instance.is_pvp_hp_revision = false;
			if(instance.popup_list == null)
				instance.popup_list = new global::System.Collections.Generic.List<Response.PopupItemList>();
			if(instance.guild_rank_list == null)
				instance.guild_rank_list = new global::System.Collections.Generic.List<Response.GuildRankInfo>();
			if(instance.guild_quest_progress == null)
				instance.guild_quest_progress = new global::System.Collections.Generic.List<Response.Achievement>();
			if(instance.guild_log_list == null)
				instance.guild_log_list = new global::System.Collections.Generic.List<Response.ChatMessage>();
			if(instance.ability_slot == null)
				instance.ability_slot = new global::System.Collections.Generic.List<int>();
			// last_ability_time holds long values, while the three other ability lists hold int.
			// Each list is filled by its own field number (285 to 288), one varint key per
			// element.
			if(instance.last_ability_time == null)
				instance.last_ability_time = new global::System.Collections.Generic.List<long>();
			if(instance.ability_index == null)
				instance.ability_index = new global::System.Collections.Generic.List<int>();
			if(instance.ability_level == null)
				instance.ability_level = new global::System.Collections.Generic.List<int>();
			if(instance.buy_package_info == null)
				instance.buy_package_info = new global::System.Collections.Generic.List<Response.AchievePackage>();
			// Reset to false, so only a field 320 present in the current stream can set it.
			instance.has_event_gacha_event_reward = false;
			// Convert.ToInt64 of a long returns the same value, so the start time becomes -1. If
			// field 331 is missing, -1 remains, which keeps "not sent" apart from a sent value of
			// 0.
			instance.lucky_ruby_start_time = global::System.Convert.ToInt64(-1L);
			// Same rule as the start time: -1 stays unless field 332 arrives.
			instance.lucky_ruby_end_time = global::System.Convert.ToInt64(-1L);
			if(instance.lucky_ruby_log_list == null)
				instance.lucky_ruby_log_list = new global::System.Collections.Generic.List<Response.ChatMessage>();
			if(instance.receive_play_time_rewards == null)
				instance.receive_play_time_rewards = new global::System.Collections.Generic.List<int>();
			if(instance.collection_book_point_rank_list == null)
				instance.collection_book_point_rank_list = new global::System.Collections.Generic.List<Response.CollectionBookPointRankInfo>();
			if(instance.user_raid_rank_list == null)
				instance.user_raid_rank_list = new global::System.Collections.Generic.List<Response.UserRaidRankInfo>();
			if(instance.guild_raid_rank_list == null)
				instance.guild_raid_rank_list = new global::System.Collections.Generic.List<Response.GuildRaidRankInfo>();
			if(instance.mix_recipe_list == null)
				instance.mix_recipe_list = new global::System.Collections.Generic.List<Response.MixRecipeInfo>();
			if(instance.challenge_tower_info_list == null)
				instance.challenge_tower_info_list = new global::System.Collections.Generic.List<Response.ChallengeTowerInfo>();
			if(instance.received_quest_achievement_rewards == null)
				instance.received_quest_achievement_rewards = new global::System.Collections.Generic.List<int>();
			// The three package-purchase flags (fields 431, 432 and 433) are reset together, so
			// each reads false unless its own field is in the stream.
			instance.has_purchased_grown_up_package = false;
			instance.has_purchased_adventure_package = false;
			instance.has_purchased_substance_package = false;
			if(instance.upgrade_plus_bonus_event_list == null)
				instance.upgrade_plus_bonus_event_list = new global::System.Collections.Generic.List<Response.UpgradePlusBonusEvent>();
			if(instance.ruby_king_rank_list == null)
				instance.ruby_king_rank_list = new global::System.Collections.Generic.List<Response.RubyKingRankInfo>();
			if(instance.ruby_king_reward_list == null)
				instance.ruby_king_reward_list = new global::System.Collections.Generic.List<Response.RubyKingRewardInfo>();
			if(instance.display_main_ui_icon_list == null)
				instance.display_main_ui_icon_list = new global::System.Collections.Generic.List<int>();
			// enable_daily_retention_rewards, received_daily_retention_rewards and
			// received_welcome_rewards are lists of bools. Each varint entry of fields 520, 521 or
			// 541 adds one element.
			if(instance.enable_daily_retention_rewards == null)
				instance.enable_daily_retention_rewards = new global::System.Collections.Generic.List<bool>();
			if(instance.received_daily_retention_rewards == null)
				instance.received_daily_retention_rewards = new global::System.Collections.Generic.List<bool>();
			if(instance.received_user_rank_achieve_rewards == null)
				instance.received_user_rank_achieve_rewards = new global::System.Collections.Generic.List<int>();
			if(instance.received_welcome_rewards == null)
				instance.received_welcome_rewards = new global::System.Collections.Generic.List<bool>();

			// The limit is absolute. For example, a Position of 100 and a length of 20 give 120,
			// and the loop reads fields until Position is at least 120.
			var endPosition = stream.Position + length;
			// A length of 0 skips the loop entirely, and the instance is returned with only the
			// defaults above applied.
			while (stream.Position < endPosition)
			{
				// A protobuf key is the varint (field number << 3) | wire type. This reads only
				// its first byte, which is enough to recognise the short keys.
				int keyByte = stream.ReadByte();
				// ReadByte returns -1 at the end of the stream. That means the stream ran out
				// before the declared length was consumed, which is reported as
				// EndOfStreamException.
				if (keyByte == -1)
					throw new global::System.IO.EndOfStreamException();
				// Each value here is a complete one-byte key, below 128. Keys of two or more bytes
				// start with a byte of 128 or above, so they can never collide with these cases.
				switch (keyByte)
				{
					// 8 is field 1 with wire type 0, varint (1 << 3 | 0). The cast to int keeps
					// the low 32 bits, so a negative int sent as a sign-extended 64-bit varint,
					// such as -1, comes back as -1.
					case 8:
						instance.serial = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					// 16 is field 2 as a varint (2 << 3 | 0). Do not confuse it with case 16 of
					// the inner switch, which means field number 16.
					case 16:
						instance.error_code = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					// 26 is field 3 with wire type 2, length-delimited (3 << 3 | 2). A first
					// occurrence creates a ServerInfo. A later occurrence in the same stream is
					// decoded into the existing object, so its fields merge rather than start
					// fresh.
					case 26:
						if(instance.server_info == null)
							instance.server_info = ServerInfo.DeserializeLengthDelimited(stream);
						else
							ServerInfo.DeserializeLengthDelimited(stream, instance.server_info);
						continue;
					// 34 is field 4, length-delimited. my_info follows the same create-or-merge
					// rule as server_info.
					case 34:
						if(instance.my_info == null)
							instance.my_info = MyInfo.DeserializeLengthDelimited(stream);
						else
							MyInfo.DeserializeLengthDelimited(stream, instance.my_info);
						continue;
					// 42 is field 5, length-delimited, decoded as a Response.UserInfo.
					case 42:
						if(instance.user_info == null)
							instance.user_info = Response.UserInfo.DeserializeLengthDelimited(stream);
						else
							Response.UserInfo.DeserializeLengthDelimited(stream, instance.user_info);
						continue;
					// 50 is field 6, length-delimited. An existing upgrade_creature is merged into
					// rather than replaced.
					case 50:
						if(instance.upgrade_creature == null)
							instance.upgrade_creature = Creature.DeserializeLengthDelimited(stream);
						else
							Creature.DeserializeLengthDelimited(stream, instance.upgrade_creature);
						continue;
					// 58 is field 7, length-delimited. ReadString reads a length-prefixed string,
					// and a later occurrence overwrites an earlier one.
					case 58:
						instance.nickname = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						continue;
					// 66 is field 8. Because creature_list is repeated, each occurrence becomes a
					// new Creature appended to the list, with no merging.
					case 66:
						instance.creature_list.Add(Creature.DeserializeLengthDelimited(stream));
						continue;
					// 74 is field 9, the single item. Repeated items come from field 10 into
					// item_list.
					case 74:
						if(instance.item == null)
							instance.item = Item.DeserializeLengthDelimited(stream);
						else
							Item.DeserializeLengthDelimited(stream, instance.item);
						continue;
					// 82 is field 10, length-delimited. Each occurrence adds one Item.
					case 82:
						instance.item_list.Add(Item.DeserializeLengthDelimited(stream));
						continue;
					// 90 is field 11. It uses the same ServerInfo type as field 3 but fills a
					// separate object.
					case 90:
						if(instance.chatting_server_info == null)
							instance.chatting_server_info = ServerInfo.DeserializeLengthDelimited(stream);
						else
							ServerInfo.DeserializeLengthDelimited(stream, instance.chatting_server_info);
						continue;
					// 98 is field 12. my_guild_info is a single GuildInfo, while guild_list (field
					// 16) collects many.
					case 98:
						if(instance.my_guild_info == null)
							instance.my_guild_info = Response.GuildInfo.DeserializeLengthDelimited(stream);
						else
							Response.GuildInfo.DeserializeLengthDelimited(stream, instance.my_guild_info);
						continue;
					// 106 is field 13. Each occurrence appends one member.
					case 106:
						instance.member_list.Add(Response.OneLineUserInfo.DeserializeLengthDelimited(stream));
						continue;
					// 112 is field 14 as a varint (14 << 3 = 112), truncated to int like the other
					// int fields.
					case 112:
						instance.raid_damage = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					// 120 is field 15 as a varint, the last field number whose key fits in one
					// byte (15 << 3 | 7 = 127 is the largest such key).
					case 120:
						instance.changed_level = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					// Reached for any other first byte. That covers the first byte of a multi-byte
					// key, and also a one-byte key for fields 1 to 15 with an unexpected wire
					// type, such as 10 (field 1, length-delimited).
					default:
						// ReadKey takes the byte already read and continues the varint from the
						// stream. For example, field 16 length-delimited is key 130, sent as bytes
						// 0x82 0x01. The first byte 130 falls here, and ReadKey consumes 0x01 to
						// yield field 16, wire type LengthDelimited.
						Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
						// From here on, cases are field numbers, not raw bytes, and each case
						// first checks the wire type it expects.
						switch (key.Field)
						{
							// Field number 0 is not valid in protobuf. Meeting it means the reader
							// is not at a key boundary, so decoding stops with
							// InvalidDataException.
							case 0:
								throw new global::System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
							// Inside the inner switch, continue goes straight back to the while
							// loop, passing over the break that follows the outer switch.
							case 16:
								if(key.WireType == Wire.LengthDelimited)
									instance.guild_list.Add(Response.GuildInfo.DeserializeLengthDelimited(stream));
								continue;
							case 17:
								if(key.WireType == Wire.LengthDelimited)
									instance.raid_list.Add(Response.RaidInfo.DeserializeLengthDelimited(stream));
								continue;
							// The else in these cases belongs to the inner null check. With the
							// expected wire type, the message is therefore either created or
							// merged into the existing try_raid_info.
							case 18:
								if(key.WireType == Wire.LengthDelimited)
									if(instance.try_raid_info == null)
										instance.try_raid_info = Response.TryRaidInfo.DeserializeLengthDelimited(stream);
									else
										Response.TryRaidInfo.DeserializeLengthDelimited(stream, instance.try_raid_info);
								continue;
							case 19:
								if(key.WireType == Wire.LengthDelimited)
									if(instance.raid_record == null)
										instance.raid_record = Response.RaidInfo.DeserializeLengthDelimited(stream);
									else
										Response.RaidInfo.DeserializeLengthDelimited(stream, instance.raid_record);
								continue;
							// guild_id is a plain varint field, and a later occurrence overwrites
							// an earlier one.
							case 20:
								if(key.WireType == Wire.Varint)
									instance.guild_id = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 21:
								if(key.WireType == Wire.Varint)
									instance.donation_count = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							// Each string arrives under its own key of field 22, so n names need n
							// keys.
							case 22:
								if(key.WireType == Wire.LengthDelimited)
									instance.donator_nickname.Add(global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream));
								continue;
							case 23:
								if(key.WireType == Wire.LengthDelimited)
									if(instance.raid_info == null)
										instance.raid_info = Response.RaidInfo.DeserializeLengthDelimited(stream);
									else
										Response.RaidInfo.DeserializeLengthDelimited(stream, instance.raid_info);
								continue;
							case 24:
								if(key.WireType == Wire.LengthDelimited)
									if(instance.dungeon_info == null)
										instance.dungeon_info = Response.CombatInfo.DeserializeLengthDelimited(stream);
									else
										Response.CombatInfo.DeserializeLengthDelimited(stream, instance.dungeon_info);
								continue;
							// Rewards are appended in stream order, one Reward per occurrence of
							// field 25.
							case 25:
								if(key.WireType == Wire.LengthDelimited)
									instance.rewards.Add(Reward.DeserializeLengthDelimited(stream));
								continue;
							case 26:
								if(key.WireType == Wire.LengthDelimited)
									instance.event_dungeon_list.Add(Response.EventDungeon.DeserializeLengthDelimited(stream));
								continue;
							// The cast from ulong to long reinterprets the 64 bits. A value that a
							// sender wrote from a negative long therefore comes back negative.
							case 27:
								if(key.WireType == Wire.Varint)
									instance.account_create_date = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							// Fields 28 and 29 have no case, so keys carrying them reach the
							// default branch and are skipped.
							case 30:
								if(key.WireType == Wire.LengthDelimited)
									if(instance.arena_server_info == null)
										instance.arena_server_info = Response.ServerInfo.DeserializeLengthDelimited(stream);
									else
										Response.ServerInfo.DeserializeLengthDelimited(stream, instance.arena_server_info);
								continue;
							case 31:
								if(key.WireType == Wire.LengthDelimited)
									if(instance.duel_snapshot == null)
										instance.duel_snapshot = Response.DuelSnapshot.DeserializeLengthDelimited(stream);
									else
										Response.DuelSnapshot.DeserializeLengthDelimited(stream, instance.duel_snapshot);
								continue;
							case 32:
								if(key.WireType == Wire.LengthDelimited)
									if(instance.changed_deck_info == null)
										instance.changed_deck_info = Response.ChangedDeckInfo.DeserializeLengthDelimited(stream);
									else
										Response.ChangedDeckInfo.DeserializeLengthDelimited(stream, instance.changed_deck_info);
								continue;
							case 33:
								if(key.WireType == Wire.LengthDelimited)
									if(instance.duel_result == null)
										instance.duel_result = Response.DuelResult.DeserializeLengthDelimited(stream);
									else
										Response.DuelResult.DeserializeLengthDelimited(stream, instance.duel_result);
								continue;
							// command is decoded with Command, a type outside Response, unlike
							// most nested messages in this switch.
							case 34:
								if(key.WireType == Wire.LengthDelimited)
									if(instance.command == null)
										instance.command = Command.DeserializeLengthDelimited(stream);
									else
										Command.DeserializeLengthDelimited(stream, instance.command);
								continue;
							case 35:
								if(key.WireType == Wire.Varint)
									instance.matching_cancelled_reason = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 37:
								if(key.WireType == Wire.LengthDelimited)
									instance.ranking_list.Add(Response.UserInfo.DeserializeLengthDelimited(stream));
								continue;
							case 38:
								if(key.WireType == Wire.Varint)
									instance.battle_field_no = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 40:
								if(key.WireType == Wire.Varint)
									instance.collection_book_point = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 41:
								if(key.WireType == Wire.Varint)
									instance.creature_book_point = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							// Field 42 takes one uint per varint key, read with ReadUInt32 rather
							// than cast from ReadUInt64.
							case 42:
								if(key.WireType == Wire.Varint)
									instance.creature_book.Add(global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream));
								continue;
							case 43:
								if(key.WireType == Wire.Varint)
									instance.item_book_point = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 44:
								if(key.WireType == Wire.Varint)
									instance.item_book.Add(global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream));
								continue;
							case 50:
								if(key.WireType == Wire.LengthDelimited)
									if(instance.creature_cheat_result == null)
										instance.creature_cheat_result = Creature.DeserializeLengthDelimited(stream);
									else
										Creature.DeserializeLengthDelimited(stream, instance.creature_cheat_result);
								continue;
							case 51:
								if(key.WireType == Wire.Varint)
									instance.server_gold = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 52:
								if(key.WireType == Wire.Varint)
									instance.server_gem = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 53:
								if(key.WireType == Wire.Varint)
									instance.server_cp = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 54:
								if(key.WireType == Wire.Varint)
									instance.server_ap = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 55:
								if(key.WireType == Wire.Varint)
									instance.server_bp = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 56:
								if(key.WireType == Wire.Varint)
									instance.server_raid_point = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 57:
								if(key.WireType == Wire.Varint)
									instance.server_sweep_ticket = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 58:
								if(key.WireType == Wire.Varint)
									instance.server_token = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 59:
								if(key.WireType == Wire.Varint)
									instance.server_guild_point = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 60:
								if(key.WireType == Wire.LengthDelimited)
									instance.mails.Add(Mail.DeserializeLengthDelimited(stream));
								continue;
							case 61:
								if(key.WireType == Wire.LengthDelimited)
									instance.achievement_progress.Add(Response.Achievement.DeserializeLengthDelimited(stream));
								continue;
							case 62:
								if(key.WireType == Wire.Varint)
									instance.new_achieve_data_id = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 64:
								if(key.WireType == Wire.LengthDelimited)
									instance.duel_records.Add(Response.DuelRecord.DeserializeLengthDelimited(stream));
								continue;
							// ReadBytes reads a length-prefixed byte array, and a second
							// occurrence replaces the first array rather than joining it.
							case 65:
								if(key.WireType == Wire.LengthDelimited)
									instance.replay_data = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBytes(stream);
								continue;
							case 70:
								if(key.WireType == Wire.LengthDelimited)
									if(instance.chat_msg == null)
										instance.chat_msg = Response.ChatMessage.DeserializeLengthDelimited(stream);
									else
										Response.ChatMessage.DeserializeLengthDelimited(stream, instance.chat_msg);
								continue;
							case 71:
								if(key.WireType == Wire.LengthDelimited)
									instance.received_creatures.Add(Creature.DeserializeLengthDelimited(stream));
								continue;
							case 72:
								if(key.WireType == Wire.LengthDelimited)
									instance.shop_items.Add(Response.ShopItem.DeserializeLengthDelimited(stream));
								continue;
							// ReadBool reads a varint, so this overrides the false set before the
							// loop only when field 73 is present.
							case 73:
								if(key.WireType == Wire.Varint)
									instance.vip_purchase_result = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
								continue;
							case 74:
								if(key.WireType == Wire.Varint)
									instance.vip_creature_receive.Add((int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
								continue;
							case 75:
								if(key.WireType == Wire.Varint)
									instance.season_start_time = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 76:
								if(key.WireType == Wire.Varint)
									instance.season_remain_time = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							// The varint is cast to the enum as it stands. A number that
							// UpgradeType does not define is still stored, so code switching on
							// upgrade_type may see values outside the named members.
							case 80:
								if(key.WireType == Wire.Varint)
									instance.upgrade_type = (Response.UpgradeType)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 81:
								if(key.WireType == Wire.LengthDelimited)
									instance.levelup_creature_info.Add(Creature.DeserializeLengthDelimited(stream));
								continue;
							case 82:
								if(key.WireType == Wire.Varint)
									instance.need_reconnection = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
								continue;
							// url_info is a single string, and the last occurrence wins.
							case 83:
								if(key.WireType == Wire.LengthDelimited)
									instance.url_info = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
								continue;
							case 84:
								if(key.WireType == Wire.LengthDelimited)
									instance.guest_serial = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
								continue;
							case 85:
								if(key.WireType == Wire.LengthDelimited)
									if(instance.guest_info == null)
										instance.guest_info = Response.Guest.DeserializeLengthDelimited(stream);
									else
										Response.Guest.DeserializeLengthDelimited(stream, instance.guest_info);
								continue;
							case 90:
								if(key.WireType == Wire.Varint)
									instance.connected_opponent = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
								continue;
							case 91:
								if(key.WireType == Wire.LengthDelimited)
									instance.server_notice.Add(Response.ServerNotice.DeserializeLengthDelimited(stream));
								continue;
							case 92:
								if(key.WireType == Wire.Varint)
									instance.new_mail_size = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 93:
								if(key.WireType == Wire.Varint)
									instance.ladder_score = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 94:
								if(key.WireType == Wire.LengthDelimited)
									instance.hottime_event_list.Add(Response.EventRegion.DeserializeLengthDelimited(stream));
								continue;
							case 95:
								if(key.WireType == Wire.LengthDelimited)
									instance.active_event_regions.Add(Response.EventRegion.DeserializeLengthDelimited(stream));
								continue;
							// Same create-or-merge rule, applied to Response.OptionView.
							case 96:
								if(key.WireType == Wire.LengthDelimited)
									if(instance.option_view == null)
										instance.option_view = Response.OptionView.DeserializeLengthDelimited(stream);
									else
										Response.OptionView.DeserializeLengthDelimited(stream, instance.option_view);
								continue;
							case 97:
								if(key.WireType == Wire.LengthDelimited)
									instance.popup_item_list.Add(Response.PopupItem.DeserializeLengthDelimited(stream));
								continue;
							case 98:
								if(key.WireType == Wire.LengthDelimited)
									instance.quest_progress.Add(Response.Achievement.DeserializeLengthDelimited(stream));
								continue;
							case 99:
								if(key.WireType == Wire.Varint)
									instance.new_quest_data_id = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 100:
								if(key.WireType == Wire.Varint)
									instance.remain_time = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 101:
								if(key.WireType == Wire.Varint)
									instance.parsing_type = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 102:
								if(key.WireType == Wire.Varint)
									instance.support_count = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 103:
								if(key.WireType == Wire.LengthDelimited)
									instance.pvp_event_list.Add(Response.PvpEvent.DeserializeLengthDelimited(stream));
								continue;
							case 110:
								if(key.WireType == Wire.LengthDelimited)
									if(instance.mycard_auth_info == null)
										instance.mycard_auth_info = Response.MyCardAuthInfo.DeserializeLengthDelimited(stream);
									else
										Response.MyCardAuthInfo.DeserializeLengthDelimited(stream, instance.mycard_auth_info);
								continue;
							// Field number 120 here is unrelated to the raw key byte 120 of the
							// outer switch, which means field 15 as a varint.
							case 120:
								if(key.WireType == Wire.LengthDelimited)
									instance.event_quest_progress.Add(Response.EventQuest.DeserializeLengthDelimited(stream));
								continue;
							// Field 130 is length-delimited and its key needs two bytes. Each
							// occurrence appends one ChallengeArenaRankInfo.
							case 130:
								if(key.WireType == Wire.LengthDelimited)
									instance.challenge_rank_list.Add(Response.ChallengeArenaRankInfo.DeserializeLengthDelimited(stream));
								continue;
							case 131:
								if(key.WireType == Wire.Varint)
									instance.my_ranking = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 132:
								if(key.WireType == Wire.Varint)
									instance.challenge_tower_frined_count = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							// Cast to ChallengeTowerClearGradeType. It replaces the NONE default
							// only when field 134 is sent as a varint.
							case 134:
								if(key.WireType == Wire.Varint)
									instance.challenge_tower_clear_grade = (ChallengeTowerClearGradeType)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 136:
								if(key.WireType == Wire.Varint)
									instance.is_clear_grade_increased = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
								continue;
							case 137:
								if(key.WireType == Wire.Varint)
									instance.is_challenge_tower_first_reward = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
								continue;
							case 138:
								if(key.WireType == Wire.Varint)
									instance.roulette_reward_no = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 139:
								if(key.WireType == Wire.LengthDelimited)
									if(instance.sweep_dungeon_result == null)
										instance.sweep_dungeon_result = Response.SweepDungeonResult.DeserializeLengthDelimited(stream);
									else
										Response.SweepDungeonResult.DeserializeLengthDelimited(stream, instance.sweep_dungeon_result);
								continue;
							case 140:
								if(key.WireType == Wire.LengthDelimited)
									instance.user_rank_list.Add(Response.UserRankInfo.DeserializeLengthDelimited(stream));
								continue;
							case 141:
								if(key.WireType == Wire.Varint)
									instance.top100_my_ranking = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 150:
								if(key.WireType == Wire.LengthDelimited)
									if(instance.new_mark_info == null)
										instance.new_mark_info = Response.NewMarkInfo.DeserializeLengthDelimited(stream);
									else
										Response.NewMarkInfo.DeserializeLengthDelimited(stream, instance.new_mark_info);
								continue;
							case 160:
								if(key.WireType == Wire.Varint)
									instance.macro_chat_no = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 170:
								if(key.WireType == Wire.LengthDelimited)
									instance.friend_info_list.Add(Response.FriendInfo.DeserializeLengthDelimited(stream));
								continue;
							case 171:
								if(key.WireType == Wire.Varint)
									instance.friend_delete_count = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 172:
								if(key.WireType == Wire.Varint)
									instance.recommend_friend_request_count = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 180:
								if(key.WireType == Wire.Varint)
									instance.gain_star = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 189:
								if(key.WireType == Wire.Varint)
									instance.zalo_purchase_txn_id = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							// purchase_txn_id is a string field, separate from the integer field
							// 189.
							case 190:
								if(key.WireType == Wire.LengthDelimited)
									instance.purchase_txn_id = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
								continue;
							case 191:
								if(key.WireType == Wire.LengthDelimited)
									if(instance.purchase_event_banner == null)
										instance.purchase_event_banner = Response.PurchaseEventBanner.DeserializeLengthDelimited(stream);
									else
										Response.PurchaseEventBanner.DeserializeLengthDelimited(stream, instance.purchase_event_banner);
								continue;
							case 192:
								if(key.WireType == Wire.LengthDelimited)
									instance.purchase_event_info.Add(Response.PurchaseEvent.DeserializeLengthDelimited(stream));
								continue;
							case 193:
								if(key.WireType == Wire.Varint)
									instance.remain_purchase_end_date = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 194:
								if(key.WireType == Wire.Varint)
									instance.is_first_purchase_event = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
								continue;
							case 195:
								if(key.WireType == Wire.Varint)
									instance.purchase_event_achieve_count = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							// Fields 196 and 197 each add one int per varint key, so list order
							// follows stream order.
							case 196:
								if(key.WireType == Wire.Varint)
									instance.first_purchase_index.Add((int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
								continue;
							case 197:
								if(key.WireType == Wire.Varint)
									instance.daily_purchase_event_achieve_count.Add((int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
								continue;
							case 198:
								if(key.WireType == Wire.Varint)
									instance.daily_purchase_event_day = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 205:
								if(key.WireType == Wire.LengthDelimited)
									if(instance.contents_control == null)
										instance.contents_control = Response.ContentsControl.DeserializeLengthDelimited(stream);
									else
										Response.ContentsControl.DeserializeLengthDelimited(stream, instance.contents_control);
								continue;
							case 206:
								if(key.WireType == Wire.Varint)
									instance.is_first_gacha = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
								continue;
							case 207:
								if(key.WireType == Wire.Varint)
									instance.is_first_item_gacha = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
								continue;
							case 210:
								if(key.WireType == Wire.LengthDelimited)
									instance.invited_ids.Add(global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream));
								continue;
							case 211:
								if(key.WireType == Wire.Varint)
									instance.invited_count = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 220:
								if(key.WireType == Wire.Varint)
									instance.shop_data_id = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 221:
								if(key.WireType == Wire.Varint)
									instance.popup_seq = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 222:
								if(key.WireType == Wire.Varint)
									instance.server_vip_grade = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 223:
								if(key.WireType == Wire.Varint)
									instance.server_vip_point = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 224:
								if(key.WireType == Wire.Varint)
									instance.gem_free_gacha_remain_time = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 225:
								if(key.WireType == Wire.Varint)
									instance.cp_free_gacha_remain_time = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 226:
								if(key.WireType == Wire.Varint)
									instance.gem_free_item_gacha_remain_time = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 230:
								if(key.WireType == Wire.LengthDelimited)
									instance.event_info.Add(Response.EventInfo.DeserializeLengthDelimited(stream));
								continue;
							case 231:
								if(key.WireType == Wire.Varint)
									instance.remain_event_end_date = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 232:
								if(key.WireType == Wire.Varint)
									instance.event_achieve_count = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 233:
								if(key.WireType == Wire.Varint)
									instance.purchase_bonus_percent = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 234:
								if(key.WireType == Wire.Varint)
									instance.purchase_bonus_end_date = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 240:
								if(key.WireType == Wire.Varint)
									instance.is_recipe_creature = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
								continue;
							case 241:
								if(key.WireType == Wire.LengthDelimited)
									if(instance.pvp_quest == null)
										instance.pvp_quest = Response.PvpQuest.DeserializeLengthDelimited(stream);
									else
										Response.PvpQuest.DeserializeLengthDelimited(stream, instance.pvp_quest);
								continue;
							case 251:
								if(key.WireType == Wire.Varint)
									instance.server_special_roulette_point = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 252:
								if(key.WireType == Wire.Varint)
									instance.free_special_roulette = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
								continue;
							case 253:
								if(key.WireType == Wire.Varint)
									instance.special_roulette_index = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 254:
								if(key.WireType == Wire.Varint)
									instance.special_roulette_start_date = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 255:
								if(key.WireType == Wire.Varint)
									instance.special_roulette_end_date = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							// Field 256 as a varint has key 2048, sent as 0x80 0x10. ReadKey reads
							// the 0x10 after the first byte 0x80 to get field 256, wire type
							// Varint.
							case 256:
								if(key.WireType == Wire.Varint)
									instance.special_roulette_remain_time = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 257:
								if(key.WireType == Wire.Varint)
									instance.special_roulette_reward_no = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 258:
								if(key.WireType == Wire.Varint)
									instance.get_special_roulette_point = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 260:
								if(key.WireType == Wire.LengthDelimited)
									instance.end_popup_web_view_url = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
								continue;
							case 261:
								if(key.WireType == Wire.LengthDelimited)
									instance.end_popup_more_game_url = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
								continue;
							case 262:
								if(key.WireType == Wire.Varint)
									instance.is_pvp_hp_revision = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
								continue;
							// hp_revision_data is decoded with SyncCheck and merged into an
							// existing object when one is present.
							case 263:
								if(key.WireType == Wire.LengthDelimited)
									if(instance.hp_revision_data == null)
										instance.hp_revision_data = SyncCheck.DeserializeLengthDelimited(stream);
									else
										SyncCheck.DeserializeLengthDelimited(stream, instance.hp_revision_data);
								continue;
							case 270:
								if(key.WireType == Wire.LengthDelimited)
									instance.popup_list.Add(Response.PopupItemList.DeserializeLengthDelimited(stream));
								continue;
							case 280:
								if(key.WireType == Wire.LengthDelimited)
									instance.guild_rank_list.Add(Response.GuildRankInfo.DeserializeLengthDelimited(stream));
								continue;
							case 281:
								if(key.WireType == Wire.Varint)
									instance.my_guild_rank = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 282:
								if(key.WireType == Wire.Varint)
									instance.server_guild_gold = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 283:
								if(key.WireType == Wire.LengthDelimited)
									instance.guild_quest_progress.Add(Response.Achievement.DeserializeLengthDelimited(stream));
								continue;
							case 284:
								if(key.WireType == Wire.LengthDelimited)
									instance.guild_log_list.Add(Response.ChatMessage.DeserializeLengthDelimited(stream));
								continue;
							case 285:
								if(key.WireType == Wire.Varint)
									instance.ability_slot.Add((int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
								continue;
							// Each varint adds one long. The cast keeps all 64 bits.
							case 286:
								if(key.WireType == Wire.Varint)
									instance.last_ability_time.Add((long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
								continue;
							case 287:
								if(key.WireType == Wire.Varint)
									instance.ability_index.Add((int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
								continue;
							case 288:
								if(key.WireType == Wire.Varint)
									instance.ability_level.Add((int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
								continue;
							// donation_gold is held as a long, while donation_count (field 21) is
							// an int.
							case 289:
								if(key.WireType == Wire.Varint)
									instance.donation_gold = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 290:
								if(key.WireType == Wire.Varint)
									instance.remain_join_guild_time = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 291:
								if(key.WireType == Wire.Varint)
									instance.server_guild_exp = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 292:
								if(key.WireType == Wire.Varint)
									instance.server_guild_level = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 293:
								if(key.WireType == Wire.Varint)
									instance.guild_master_id = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 294:
								if(key.WireType == Wire.LengthDelimited)
									instance.guild_master_name = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
								continue;
							case 300:
								if(key.WireType == Wire.Varint)
									instance.dungeon_gain_user_exp = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 301:
								if(key.WireType == Wire.Varint)
									instance.dungeon_gain_creature_exp = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 302:
								if(key.WireType == Wire.Varint)
									instance.dungeon_gain_gold = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 303:
								if(key.WireType == Wire.Varint)
									instance.dungeon_gain_crystal = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 304:
								if(key.WireType == Wire.Varint)
									instance.dungeon_gain_crystal_bonus = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 305:
								if(key.WireType == Wire.Varint)
									instance.dungeon_gain_advent_point = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 310:
								if(key.WireType == Wire.LengthDelimited)
									instance.buy_package_info.Add(Response.AchievePackage.DeserializeLengthDelimited(stream));
								continue;
							case 320:
								if(key.WireType == Wire.Varint)
									instance.has_event_gacha_event_reward = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
								continue;
							case 330:
								if(key.WireType == Wire.Varint)
									instance.last_buy_index = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 331:
								// A present field 331 replaces the -1 set before the loop with the
								// decoded value.
								if(key.WireType == Wire.Varint)
									instance.lucky_ruby_start_time = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 332:
								if(key.WireType == Wire.Varint)
									instance.lucky_ruby_end_time = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 333:
								if(key.WireType == Wire.LengthDelimited)
									instance.lucky_ruby_log_list.Add(Response.ChatMessage.DeserializeLengthDelimited(stream));
								continue;
							case 340:
								if(key.WireType == Wire.Varint)
									instance.play_time = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 341:
								if(key.WireType == Wire.Varint)
									instance.receive_play_time_rewards.Add((int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
								continue;
							case 350:
								if(key.WireType == Wire.Varint)
									instance.server_crystal = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 360:
								if(key.WireType == Wire.LengthDelimited)
									instance.collection_book_point_rank_list.Add(Response.CollectionBookPointRankInfo.DeserializeLengthDelimited(stream));
								continue;
							case 370:
								if(key.WireType == Wire.LengthDelimited)
									instance.user_raid_rank_list.Add(Response.UserRaidRankInfo.DeserializeLengthDelimited(stream));
								continue;
							case 371:
								if(key.WireType == Wire.LengthDelimited)
									instance.guild_raid_rank_list.Add(Response.GuildRaidRankInfo.DeserializeLengthDelimited(stream));
								continue;
							case 372:
								if(key.WireType == Wire.LengthDelimited)
									instance.mix_recipe_list.Add(Response.MixRecipeInfo.DeserializeLengthDelimited(stream));
								continue;
							case 380:
								if(key.WireType == Wire.Varint)
									instance.challenge_tower_progress_index = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 381:
								if(key.WireType == Wire.Varint)
									instance.challenge_tower_enter_count = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 382:
								if(key.WireType == Wire.Varint)
									instance.challenge_tower_sweep_count = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 383:
								if(key.WireType == Wire.Varint)
									instance.challenge_tower_enter_count_buy_count = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 384:
								if(key.WireType == Wire.Varint)
									instance.challenge_tower_reward_reset_time = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 385:
								if(key.WireType == Wire.Varint)
									instance.challenge_tower_reward_id = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 386:
								if(key.WireType == Wire.LengthDelimited)
									instance.challenge_tower_info_list.Add(Response.ChallengeTowerInfo.DeserializeLengthDelimited(stream));
								continue;
							case 390:
								if(key.WireType == Wire.Varint)
									instance.server_advent_point = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 400:
								if(key.WireType == Wire.LengthDelimited)
									if(instance.challenge_arena_info == null)
										instance.challenge_arena_info = Response.ChallengeArena.DeserializeLengthDelimited(stream);
									else
										Response.ChallengeArena.DeserializeLengthDelimited(stream, instance.challenge_arena_info);
								continue;
							case 410:
								if(key.WireType == Wire.Varint)
									instance.received_quest_achievement_rewards.Add((int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
								continue;
							case 420:
								if(key.WireType == Wire.LengthDelimited)
									instance.main_shop_banner_url = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
								continue;
							case 430:
								if(key.WireType == Wire.Varint)
									instance.monthly_item_remain_days = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 431:
								if(key.WireType == Wire.Varint)
									instance.has_purchased_grown_up_package = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
								continue;
							case 432:
								if(key.WireType == Wire.Varint)
									instance.has_purchased_adventure_package = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
								continue;
							case 433:
								if(key.WireType == Wire.Varint)
									instance.has_purchased_substance_package = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
								continue;
							case 434:
								if(key.WireType == Wire.Varint)
									instance.substance_package_event_id = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 440:
								if(key.WireType == Wire.LengthDelimited)
									instance.upgrade_plus_bonus_event_list.Add(Response.UpgradePlusBonusEvent.DeserializeLengthDelimited(stream));
								continue;
							case 450:
								if(key.WireType == Wire.LengthDelimited)
									if(instance.substance_package_info == null)
										instance.substance_package_info = Response.SubstancePackageInfo.DeserializeLengthDelimited(stream);
									else
										Response.SubstancePackageInfo.DeserializeLengthDelimited(stream, instance.substance_package_info);
								continue;
							case 460:
								if(key.WireType == Wire.LengthDelimited)
									instance.ruby_king_rank_list.Add(Response.RubyKingRankInfo.DeserializeLengthDelimited(stream));
								continue;
							case 461:
								if(key.WireType == Wire.Varint)
									instance.my_purchased_ruby_amount = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 462:
								if(key.WireType == Wire.LengthDelimited)
									instance.ruby_king_reward_list.Add(Response.RubyKingRewardInfo.DeserializeLengthDelimited(stream));
								continue;
							case 463:
								if(key.WireType == Wire.Varint)
									instance.ruby_king_event_start_time = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 464:
								if(key.WireType == Wire.Varint)
									instance.ruby_king_event_end_time = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 470:
								if(key.WireType == Wire.LengthDelimited)
									if(instance.gem_payback_info == null)
										instance.gem_payback_info = Response.GemPaybackInfo.DeserializeLengthDelimited(stream);
									else
										Response.GemPaybackInfo.DeserializeLengthDelimited(stream, instance.gem_payback_info);
								continue;
							case 480:
								if(key.WireType == Wire.LengthDelimited)
									if(instance.gacha_payback_event_info == null)
										instance.gacha_payback_event_info = Response.GachaPaybackEventInfo.DeserializeLengthDelimited(stream);
									else
										Response.GachaPaybackEventInfo.DeserializeLengthDelimited(stream, instance.gacha_payback_event_info);
								continue;
							case 490:
								if(key.WireType == Wire.LengthDelimited)
									if(instance.special_achieve_event_info == null)
										instance.special_achieve_event_info = Response.SpecialAchieveEventInfo.DeserializeLengthDelimited(stream);
									else
										Response.SpecialAchieveEventInfo.DeserializeLengthDelimited(stream, instance.special_achieve_event_info);
								continue;
							case 500:
								if(key.WireType == Wire.Varint)
									instance.main_quest_state = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							// main_quest_progress is a single Achievement that is created or
							// merged. The lists achievement_progress (61), quest_progress (98) and
							// guild_quest_progress (283) collect many of the same type.
							case 501:
								if(key.WireType == Wire.LengthDelimited)
									if(instance.main_quest_progress == null)
										instance.main_quest_progress = Response.Achievement.DeserializeLengthDelimited(stream);
									else
										Response.Achievement.DeserializeLengthDelimited(stream, instance.main_quest_progress);
								continue;
							case 502:
								if(key.WireType == Wire.Varint)
									instance.sub_quest_state = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 503:
								if(key.WireType == Wire.LengthDelimited)
									if(instance.sub_quest_progress == null)
										instance.sub_quest_progress = Response.Achievement.DeserializeLengthDelimited(stream);
									else
										Response.Achievement.DeserializeLengthDelimited(stream, instance.sub_quest_progress);
								continue;
							case 504:
								if(key.WireType == Wire.Varint)
									instance.contents_quest_state = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 505:
								if(key.WireType == Wire.LengthDelimited)
									if(instance.contents_quest_progress == null)
										instance.contents_quest_progress = Response.Achievement.DeserializeLengthDelimited(stream);
									else
										Response.Achievement.DeserializeLengthDelimited(stream, instance.contents_quest_progress);
								continue;
							case 510:
								if(key.WireType == Wire.Varint)
									instance.display_main_ui_icon_list.Add((int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
								continue;
							// Each varint of field 520 adds one bool, so the list's length is the
							// number of occurrences in the stream.
							case 520:
								if(key.WireType == Wire.Varint)
									instance.enable_daily_retention_rewards.Add(global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream));
								continue;
							case 521:
								if(key.WireType == Wire.Varint)
									instance.received_daily_retention_rewards.Add(global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream));
								continue;
							case 530:
								if(key.WireType == Wire.Varint)
									instance.received_user_rank_achieve_rewards.Add((int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
								continue;
							case 540:
								if(key.WireType == Wire.Varint)
									instance.welcome_reward_days = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 541:
								if(key.WireType == Wire.Varint)
									instance.received_welcome_rewards.Add(global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream));
								continue;
							// Field 550 has key 4400, sent as the two bytes 0xB0 0x22, and is the
							// highest field number with a case.
							case 550:
								if(key.WireType == Wire.Varint)
									instance.transcend_level_increased_value = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							// Any field number without a case ends here, including the gaps
							// between listed numbers. This lets a stream carrying fields this code
							// does not read still decode.
							default:
								// SkipKey uses the key's wire type to step past the value, keeping
								// the stream at the next key.
								global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
								// This break only leaves the inner switch.
								break;
						}
						// Leaves the outer switch so the while condition is checked again with the
						// new stream position.
						break;
				}
			}

			// The loop stops once Position is at least the limit, so an overshoot shows up here.
			// For example, with a limit of 120, a last value ending at 123 leaves Position at 123
			// and raises InvalidOperationException.
			if (stream.Position != endPosition)
				throw new global::System.InvalidOperationException("Read past max limit");

			// The instance passed in is returned, so callers holding that reference see the
			// decoded fields without using the return value.
			return instance;
		}
	}
}
