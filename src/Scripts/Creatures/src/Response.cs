/*
 * Reads a protocol buffers encoded Response message from a stream into an existing Response
 * object, using the SilentOrbit.ProtocolBuffers parser. Deserialize first creates each list the
 * loop appends to, if it is null, and resets a handful of scalar fields to fixed defaults. It then
 * reads the stream one key at a time until the stream ends. Keys for fields 1 to 15 that fit in a
 * single byte are matched directly. Every other key is completed by ReadKey and dispatched on its
 * field number after a wire type check. Nested messages go to their own DeserializeLengthDelimited
 * methods, which either create a new object or merge into the one already present, and repeated
 * fields append to their lists.
 */
namespace creatures
{
	public partial class Response
	{
		#region Deserialize
		/// <summary>
		/// Fills instance from stream and returns that same object. instance must not be null,
		/// because its fields are read and written from the first statement on. The stream is
		/// consumed until ReadByte reports its end, so the caller has to supply a stream that holds
		/// exactly one Response with nothing after it. Lists are reused and only some scalars are
		/// reset, so calling this on an object that already holds data merges the new message into
		/// it rather than replacing the old contents.
		/// </summary>
		public static Response Deserialize(System.IO.Stream stream, Response instance)
		{
			// Each list is created only when it is null. An existing list is kept as it is and not
			// cleared. If instance already holds three creatures and the stream carries two more
			// field 8 entries, creature_list ends up with five. Creating every list up front also
			// lets the repeated-field cases below call Add without a null check.
			if(instance.creature_list == null)
				instance.creature_list = new System.Collections.Generic.List<Creature>();
			if(instance.item_list == null)
				instance.item_list = new System.Collections.Generic.List<Item>();
			if(instance.member_list == null)
				instance.member_list = new System.Collections.Generic.List<creatures.Response.OneLineUserInfo>();
			if(instance.guild_list == null)
				instance.guild_list = new System.Collections.Generic.List<creatures.Response.GuildInfo>();
			if(instance.raid_list == null)
				instance.raid_list = new System.Collections.Generic.List<creatures.Response.RaidInfo>();
			if(instance.donator_nickname == null)
				instance.donator_nickname = new System.Collections.Generic.List<string>();
			if(instance.rewards == null)
				instance.rewards = new System.Collections.Generic.List<creatures.Response.Reward>();
			if(instance.event_dungeon_list == null)
				instance.event_dungeon_list = new System.Collections.Generic.List<creatures.Response.EventDungeon>();
			if(instance.ranking_list == null)
				instance.ranking_list = new System.Collections.Generic.List<creatures.Response.UserInfo>();
			// creature_book and item_book hold unsigned values. The cases for fields 42 and 44
			// read them with ReadUInt32, while the other repeated integer lists cast a ReadUInt64
			// result.
			if(instance.creature_book == null)
				instance.creature_book = new System.Collections.Generic.List<uint>();
			if(instance.item_book == null)
				instance.item_book = new System.Collections.Generic.List<uint>();
			if(instance.mails == null)
				instance.mails = new System.Collections.Generic.List<creatures.Response.Mail>();
			if(instance.achievement_progress == null)
				instance.achievement_progress = new System.Collections.Generic.List<creatures.Response.Achievement>();
			if(instance.duel_records == null)
				instance.duel_records = new System.Collections.Generic.List<creatures.Response.DuelRecord>();
			if(instance.received_creatures == null)
				instance.received_creatures = new System.Collections.Generic.List<Creature>();
			if(instance.shop_items == null)
				instance.shop_items = new System.Collections.Generic.List<creatures.Response.ShopItem>();
			// Unlike the lists, a few scalar fields are reset on every call before reading.
			// vip_purchase_result is set to false here, so a stream without field 73 leaves it
			// false even if the object held true from an earlier message. Scalars that are not
			// reset in this block, such as serial or error_code, keep whatever value the object
			// already had when their field is absent.
			instance.vip_purchase_result = false;
			if(instance.vip_creature_receive == null)
				instance.vip_creature_receive = new System.Collections.Generic.List<int>();
			// upgrade_type falls back to NORMAL_UPGRADE when field 80 is missing. The case for
			// field 80 is the only place in this method that overwrites it.
			instance.upgrade_type = creatures.Response.UpgradeType.NORMAL_UPGRADE;
			if(instance.levelup_creature_info == null)
				instance.levelup_creature_info = new System.Collections.Generic.List<Creature>();
			if(instance.server_notice == null)
				instance.server_notice = new System.Collections.Generic.List<creatures.Response.ServerNotice>();
			if(instance.hottime_event_list == null)
				instance.hottime_event_list = new System.Collections.Generic.List<creatures.Response.EventRegion>();
			if(instance.active_event_regions == null)
				instance.active_event_regions = new System.Collections.Generic.List<creatures.Response.EventRegion>();
			if(instance.popup_item_list == null)
				instance.popup_item_list = new System.Collections.Generic.List<creatures.Response.PopupItem>();
			if(instance.quest_progress == null)
				instance.quest_progress = new System.Collections.Generic.List<creatures.Response.Achievement>();
			if(instance.pvp_event_list == null)
				instance.pvp_event_list = new System.Collections.Generic.List<creatures.Response.PvpEvent>();
			if(instance.event_quest_progress == null)
				instance.event_quest_progress = new System.Collections.Generic.List<creatures.Response.EventQuest>();
			if(instance.challenge_rank_list == null)
				instance.challenge_rank_list = new System.Collections.Generic.List<creatures.Response.ChallengeArenaRankInfo>();
			// challenge_tower_clear_grade returns to NONE on every call and is replaced only by a
			// field 134 varint.
			instance.challenge_tower_clear_grade = creatures.ChallengeTowerClearGradeType.NONE;
			if(instance.user_rank_list == null)
				instance.user_rank_list = new System.Collections.Generic.List<creatures.Response.UserRankInfo>();
			if(instance.friend_info_list == null)
				instance.friend_info_list = new System.Collections.Generic.List<creatures.Response.FriendInfo>();
			if(instance.purchase_event_info == null)
				instance.purchase_event_info = new System.Collections.Generic.List<creatures.Response.PurchaseEvent>();
			// is_first_purchase_event is cleared here and set again only by field 194.
			instance.is_first_purchase_event = false;
			if(instance.first_purchase_index == null)
				instance.first_purchase_index = new System.Collections.Generic.List<int>();
			if(instance.daily_purchase_event_achieve_count == null)
				instance.daily_purchase_event_achieve_count = new System.Collections.Generic.List<int>();
			if(instance.invited_ids == null)
				instance.invited_ids = new System.Collections.Generic.List<string>();
			if(instance.event_info == null)
				instance.event_info = new System.Collections.Generic.List<creatures.Response.EventInfo>();
			// Both flags are cleared before the loop. Field 252 sets free_special_roulette and
			// field 262 sets is_pvp_hp_revision.
			instance.free_special_roulette = false;
			instance.is_pvp_hp_revision = false;
			if(instance.popup_list == null)
				instance.popup_list = new System.Collections.Generic.List<creatures.Response.PopupItemList>();
			if(instance.guild_rank_list == null)
				instance.guild_rank_list = new System.Collections.Generic.List<creatures.Response.GuildRankInfo>();
			if(instance.guild_quest_progress == null)
				instance.guild_quest_progress = new System.Collections.Generic.List<creatures.Response.Achievement>();
			if(instance.guild_log_list == null)
				instance.guild_log_list = new System.Collections.Generic.List<creatures.Response.ChatMessage>();
			// The four ability lists are filled independently, each from its own varint field (285
			// to 288), in the order their values appear in the stream. Nothing in this method
			// checks that they end up the same length.
			if(instance.ability_slot == null)
				instance.ability_slot = new System.Collections.Generic.List<int>();
			if(instance.last_ability_time == null)
				instance.last_ability_time = new System.Collections.Generic.List<long>();
			if(instance.ability_index == null)
				instance.ability_index = new System.Collections.Generic.List<int>();
			if(instance.ability_level == null)
				instance.ability_level = new System.Collections.Generic.List<int>();
			if(instance.buy_package_info == null)
				instance.buy_package_info = new System.Collections.Generic.List<creatures.Response.AchievePackage>();
			// has_event_gacha_event_reward is reset to false, and only field 320 can make it true.
			instance.has_event_gacha_event_reward = false;
			// The two lucky ruby times start at -1 rather than 0, so a message without field 331
			// or 332 leaves -1 in the missing one. A value from the stream is cast from ReadUInt64
			// to long, so any value up to long.MaxValue replaces the -1 unchanged.
			instance.lucky_ruby_start_time = -1L;
			instance.lucky_ruby_end_time = -1L;
			if(instance.lucky_ruby_log_list == null)
				instance.lucky_ruby_log_list = new System.Collections.Generic.List<creatures.Response.ChatMessage>();
			if(instance.receive_play_time_rewards == null)
				instance.receive_play_time_rewards = new System.Collections.Generic.List<int>();
			if(instance.collection_book_point_rank_list == null)
				instance.collection_book_point_rank_list = new System.Collections.Generic.List<creatures.Response.CollectionBookPointRankInfo>();
			if(instance.user_raid_rank_list == null)
				instance.user_raid_rank_list = new System.Collections.Generic.List<creatures.Response.UserRaidRankInfo>();
			if(instance.guild_raid_rank_list == null)
				instance.guild_raid_rank_list = new System.Collections.Generic.List<creatures.Response.GuildRaidRankInfo>();
			if(instance.mix_recipe_list == null)
				instance.mix_recipe_list = new System.Collections.Generic.List<creatures.Response.MixRecipeInfo>();
			if(instance.challenge_tower_info_list == null)
				instance.challenge_tower_info_list = new System.Collections.Generic.List<creatures.Response.ChallengeTowerInfo>();
			if(instance.received_quest_achievement_rewards == null)
				instance.received_quest_achievement_rewards = new System.Collections.Generic.List<int>();
			// The three package purchase flags are reset to false and are set again only by fields
			// 431, 432 and 433 respectively.
			instance.has_purchased_grown_up_package = false;
			instance.has_purchased_adventure_package = false;
			instance.has_purchased_substance_package = false;
			if(instance.upgrade_plus_bonus_event_list == null)
				instance.upgrade_plus_bonus_event_list = new System.Collections.Generic.List<creatures.Response.UpgradePlusBonusEvent>();
			if(instance.ruby_king_rank_list == null)
				instance.ruby_king_rank_list = new System.Collections.Generic.List<creatures.Response.RubyKingRankInfo>();
			if(instance.ruby_king_reward_list == null)
				instance.ruby_king_reward_list = new System.Collections.Generic.List<creatures.Response.RubyKingRewardInfo>();
			if(instance.display_main_ui_icon_list == null)
				instance.display_main_ui_icon_list = new System.Collections.Generic.List<int>();
			// These bool lists get one entry per varint read by fields 520, 521 and 541. An index
			// into one of them is the position of that value in the stream.
			if(instance.enable_daily_retention_rewards == null)
				instance.enable_daily_retention_rewards = new System.Collections.Generic.List<bool>();
			if(instance.received_daily_retention_rewards == null)
				instance.received_daily_retention_rewards = new System.Collections.Generic.List<bool>();
			if(instance.received_user_rank_achieve_rewards == null)
				instance.received_user_rank_achieve_rewards = new System.Collections.Generic.List<int>();
			if(instance.received_welcome_rewards == null)
				instance.received_welcome_rewards = new System.Collections.Generic.List<bool>();
			// Each pass reads one field: a key, then the value that key describes. The loop exits
			// only at the end of the stream or through an exception, so the message is treated as
			// complete only when the stream runs out.
			while (true)
			{
				int key = stream.ReadByte();
				// ReadByte returns 0 to 255 for data and -1 only at the end of the stream, so -1
				// is the single stop signal for the whole message.
				if (key == -1)
				{
					break;
				}
				// Fast path for fields 1 to 15. A protobuf key is the field number shifted left by
				// three bits plus the wire type. Field 1 as a varint is 1*8+0 = 8, and field 3 as
				// a length-delimited value is 3*8+2 = 26. For field numbers below 16 the key is
				// below 128 and fits in one byte, so the raw byte can be compared directly. A byte
				// that matches none of these cases falls through to the general key reader below.
				switch (key)
				{
// Field 1, varint. The 64-bit value is cast to int, keeping its low 32 bits. A negative int32 sent
// as the ten-byte varint for 0xFFFFFFFFFFFFFFFF comes back as -1, while 4294967297 (2^32 + 1)
// becomes 1.
case 8:
					instance.serial = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
					continue;
// Key byte 16 is field 2 as a varint, not field 16. The second switch uses field numbers, and
// there 16 means guild_list.
case 16:
					instance.error_code = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
					continue;
// Key 26 is field 3 with wire type 2, a length-delimited nested message. A repeated occurrence is
// merged into the ServerInfo read before rather than replacing it, as protobuf does for singular
// message fields.
case 26:
					if(instance.server_info == null)
					{
						// There is no ServerInfo yet, so the reader allocates one and it becomes
						// server_info.
						instance.server_info = creatures.Response.ServerInfo.DeserializeLengthDelimited(stream);
					}
					else
					{
						// An existing ServerInfo is passed in and filled in place, so the
						// server_info reference stays the same object across occurrences and
						// across calls.
						creatures.Response.ServerInfo.DeserializeLengthDelimited(stream, instance.server_info);
					}
					continue;
case 34:
					if(instance.my_info == null)
					{
						// Field 4 uses the same create-or-merge rule as server_info, here applied
						// to my_info.
						instance.my_info = creatures.Response.MyInfo.DeserializeLengthDelimited(stream);
					}
					else
					{
						creatures.Response.MyInfo.DeserializeLengthDelimited(stream, instance.my_info);
					}
					continue;
case 42:
					if(instance.user_info == null)
					{
						instance.user_info = creatures.Response.UserInfo.DeserializeLengthDelimited(stream);
					}
					else
					{
						creatures.Response.UserInfo.DeserializeLengthDelimited(stream, instance.user_info);
					}
					continue;
case 50:
					if(instance.upgrade_creature == null)
					{
						// Field 6 carries a Creature, a type declared outside Response, and stores
						// a single one in upgrade_creature. The same type is also used by repeated
						// field 8 and by several fields in the second switch.
						instance.upgrade_creature = Creature.DeserializeLengthDelimited(stream);
					}
					else
					{
						Creature.DeserializeLengthDelimited(stream, instance.upgrade_creature);
					}
					continue;
case 58:
					// Field 7 is a length-delimited string. Strings are replaced, not merged, so
					// if nickname appears twice only the last value remains.
					instance.nickname = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
					continue;
case 66:
					// Field 8 is repeated. Each occurrence deserializes one new Creature and
					// appends it, so creature_list keeps stream order. Two occurrences give two
					// entries even if their contents are equal.
					instance.creature_list.Add(Creature.DeserializeLengthDelimited(stream));
					continue;
case 74:
					if(instance.item == null)
					{
						instance.item = Item.DeserializeLengthDelimited(stream);
					}
					else
					{
						Item.DeserializeLengthDelimited(stream, instance.item);
					}
					continue;
case 82:
					// Field 10 appends one Item per occurrence. Field 9 just above fills the
					// single item field with the same type.
					instance.item_list.Add(Item.DeserializeLengthDelimited(stream));
					continue;
case 90:
					if(instance.chatting_server_info == null)
					{
						// Field 11 reuses the ServerInfo type for a second, separate entry. It
						// never touches server_info from field 3.
						instance.chatting_server_info = creatures.Response.ServerInfo.DeserializeLengthDelimited(stream);
					}
					else
					{
						creatures.Response.ServerInfo.DeserializeLengthDelimited(stream, instance.chatting_server_info);
					}
					continue;
case 98:
					if(instance.my_guild_info == null)
					{
						instance.my_guild_info = creatures.Response.GuildInfo.DeserializeLengthDelimited(stream);
					}
					else
					{
						creatures.Response.GuildInfo.DeserializeLengthDelimited(stream, instance.my_guild_info);
					}
					continue;
case 106:
					// Field 13 appends one OneLineUserInfo per occurrence to member_list.
					instance.member_list.Add(creatures.Response.OneLineUserInfo.DeserializeLengthDelimited(stream));
					continue;
case 112:
					// Key 112 is field 14 with wire type 0 (14*8 = 112), a varint, so this value
					// has no length prefix.
					instance.raid_damage = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
					continue;
// Key 120 is field 15 as a varint, the largest field number whose key fits in one byte. From field
// 16 on, the key needs two or more bytes and its first byte is always 128 or more, so such keys
// can only reach the code below.
case 120:
					instance.changed_level = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
					continue;
				}
				
				
				// General path. The byte already taken from the stream is passed to ReadKey so it
				// can finish decoding a multi-byte varint key. For field 16 with wire type 2 the
				// key is 16*8+2 = 130, sent as the bytes 0x82 0x01. The first byte, 130, matches
				// no fast case, and ReadKey reads the 0x01 to rebuild 130, giving Field 16 and
				// WireType LengthDelimited.
				SilentOrbit.ProtocolBuffers.Key k = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)key, stream);
				// From here the case labels are field numbers, not key bytes. Each case first
				// checks the wire type its field is expected to use before reading the value.
				switch (k.Field)
				{
					// Field numbers with no case here are skipped by SkipKey according to their
					// wire type, so fields this reader does not know are passed over and parsing
					// goes on. Fields 1 to 15 have no case in this switch either. A single-byte
					// key for one of them with a wire type other than the fast-path one therefore
					// lands here and is skipped too.
					default:
						SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, k);
						break;
					// Field number 0 is not a valid protobuf field, so a key that decodes to it
					// means the stream is out of step or damaged. The method throws
					// InvalidDataException rather than skipping anything.
					case 0:
						throw new System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
					// Field 16 is read only as a length-delimited value. On a match, one GuildInfo
					// is read and appended to guild_list, and continue moves the loop to the next
					// key.
					case 16:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.LengthDelimited)
						break;
						{
							instance.guild_list.Add(creatures.Response.GuildInfo.DeserializeLengthDelimited(stream));
							continue;
						}
					case 17:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.LengthDelimited)
						break;
						{
							// Field 17 appends one RaidInfo per occurrence. The same type is used
							// singly by raid_record (field 19) and raid_info (field 23), and each
							// is kept in its own field.
							instance.raid_list.Add(creatures.Response.RaidInfo.DeserializeLengthDelimited(stream));
							continue;
						}
					case 18:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.LengthDelimited)
						break;
						{
							// Field 18 follows the create-or-merge rule for singular messages. The
							// first occurrence creates try_raid_info, and later ones are merged
							// into that object.
							if(instance.try_raid_info == null)
							{
								instance.try_raid_info = creatures.Response.TryRaidInfo.DeserializeLengthDelimited(stream);
							}
							else
							{
								creatures.Response.TryRaidInfo.DeserializeLengthDelimited(stream, instance.try_raid_info);
							}
							continue;
						}
					case 19:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.LengthDelimited)
						break;
						{
							if(instance.raid_record == null)
							{
								instance.raid_record = creatures.Response.RaidInfo.DeserializeLengthDelimited(stream);
							}
							else
							{
								creatures.Response.RaidInfo.DeserializeLengthDelimited(stream, instance.raid_record);
							}
							continue;
						}
					case 20:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							// Field 20 is a varint, so its key is 20*8 = 160, sent as the two
							// bytes 0xA0 0x01. The int cast keeps the low 32 bits of the decoded
							// value.
							instance.guild_id = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
					case 21:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							instance.donation_count = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
					case 22:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.LengthDelimited)
						break;
						{
							// Field 22 is a repeated string. Each occurrence adds one entry to
							// donator_nickname in stream order, with no check for duplicates.
							instance.donator_nickname.Add(SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream));
							continue;
						}
					case 23:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.LengthDelimited)
						break;
						{
							if(instance.raid_info == null)
							{
								instance.raid_info = creatures.Response.RaidInfo.DeserializeLengthDelimited(stream);
							}
							else
							{
								creatures.Response.RaidInfo.DeserializeLengthDelimited(stream, instance.raid_info);
							}
							continue;
						}
					case 24:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.LengthDelimited)
						break;
						{
							if(instance.dungeon_info == null)
							{
								// Field 24 holds a CombatInfo in dungeon_info, created on first
								// sight and merged into afterwards.
								instance.dungeon_info = creatures.Response.CombatInfo.DeserializeLengthDelimited(stream);
							}
							else
							{
								creatures.Response.CombatInfo.DeserializeLengthDelimited(stream, instance.dungeon_info);
							}
							continue;
						}
					case 25:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.LengthDelimited)
						break;
						{
							instance.rewards.Add(creatures.Response.Reward.DeserializeLengthDelimited(stream));
							continue;
						}
					case 26:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.LengthDelimited)
						break;
						{
							instance.event_dungeon_list.Add(creatures.Response.EventDungeon.DeserializeLengthDelimited(stream));
							continue;
						}
					case 27:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							// Field 27 is read as an unsigned 64-bit varint and cast to long,
							// which keeps all 64 bits. Values above long.MaxValue come out
							// negative.
							instance.account_create_date = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
					case 30:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.LengthDelimited)
						break;
						{
							if(instance.arena_server_info == null)
							{
								instance.arena_server_info = creatures.Response.ServerInfo.DeserializeLengthDelimited(stream);
							}
							else
							{
								creatures.Response.ServerInfo.DeserializeLengthDelimited(stream, instance.arena_server_info);
							}
							continue;
						}
					case 31:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.LengthDelimited)
						break;
						{
							if(instance.duel_snapshot == null)
							{
								instance.duel_snapshot = creatures.Response.DuelSnapshot.DeserializeLengthDelimited(stream);
							}
							else
							{
								creatures.Response.DuelSnapshot.DeserializeLengthDelimited(stream, instance.duel_snapshot);
							}
							continue;
						}
					case 32:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.LengthDelimited)
						break;
						{
							if(instance.changed_deck_info == null)
							{
								instance.changed_deck_info = creatures.Response.ChangedDeckInfo.DeserializeLengthDelimited(stream);
							}
							else
							{
								creatures.Response.ChangedDeckInfo.DeserializeLengthDelimited(stream, instance.changed_deck_info);
							}
							continue;
						}
					case 33:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.LengthDelimited)
						break;
						{
							if(instance.duel_result == null)
							{
								instance.duel_result = creatures.Response.DuelResult.DeserializeLengthDelimited(stream);
							}
							else
							{
								creatures.Response.DuelResult.DeserializeLengthDelimited(stream, instance.duel_result);
							}
							continue;
						}
					case 34:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.LengthDelimited)
						break;
						{
							if(instance.command == null)
							{
								// Field 34 holds a creatures.Command, a type declared outside
								// Response, and uses the same create-or-merge rule.
								instance.command = creatures.Command.DeserializeLengthDelimited(stream);
							}
							else
							{
								creatures.Command.DeserializeLengthDelimited(stream, instance.command);
							}
							continue;
						}
					case 35:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							// Field 35 is stored as a plain int in matching_cancelled_reason, with
							// no range check in this method.
							instance.matching_cancelled_reason = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
					case 37:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.LengthDelimited)
						break;
						{
							instance.ranking_list.Add(creatures.Response.UserInfo.DeserializeLengthDelimited(stream));
							continue;
						}
					case 38:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							instance.battle_field_no = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
					case 40:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							instance.collection_book_point = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
					case 41:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							instance.creature_book_point = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
					case 42:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							// Field 42 appends one uint per varint key to creature_book, in the
							// order the keys arrive.
							instance.creature_book.Add(SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream));
							continue;
						}
					case 43:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							instance.item_book_point = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
					case 44:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							instance.item_book.Add(SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream));
							continue;
						}
					case 50:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.LengthDelimited)
						break;
						{
							if(instance.creature_cheat_result == null)
							{
								instance.creature_cheat_result = Creature.DeserializeLengthDelimited(stream);
							}
							else
							{
								Creature.DeserializeLengthDelimited(stream, instance.creature_cheat_result);
							}
							continue;
						}
					case 51:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							// The server_ fields from 51 to 59 are plain int varints. Each
							// occurrence overwrites the previous value, so the last one in the
							// stream wins.
							instance.server_gold = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
					case 52:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							instance.server_gem = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
					case 53:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							instance.server_cp = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
					case 54:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							instance.server_ap = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
					case 55:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							instance.server_bp = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
					case 56:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							instance.server_raid_point = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
					case 57:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							instance.server_sweep_ticket = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
					case 58:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							instance.server_token = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
					case 59:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							instance.server_guild_point = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
					case 60:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.LengthDelimited)
						break;
						{
							// Field 60 appends one Mail per occurrence to mails.
							instance.mails.Add(creatures.Response.Mail.DeserializeLengthDelimited(stream));
							continue;
						}
					case 61:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.LengthDelimited)
						break;
						{
							// Field 61 adds Achievement entries to achievement_progress.
							// Achievement is also used by quest_progress (98),
							// guild_quest_progress (283), and the three single quest progress
							// fields 501, 503 and 505.
							instance.achievement_progress.Add(creatures.Response.Achievement.DeserializeLengthDelimited(stream));
							continue;
						}
					case 62:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							instance.new_achieve_data_id = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
					case 64:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.LengthDelimited)
						break;
						{
							instance.duel_records.Add(creatures.Response.DuelRecord.DeserializeLengthDelimited(stream));
							continue;
						}
					case 65:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.LengthDelimited)
						break;
						{
							// Field 65 reads a length-delimited byte block with ReadBytes and
							// replaces replay_data outright. Bytes from an earlier occurrence are
							// not concatenated.
							instance.replay_data = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBytes(stream);
							continue;
						}
					case 70:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.LengthDelimited)
						break;
						{
							if(instance.chat_msg == null)
							{
								instance.chat_msg = creatures.Response.ChatMessage.DeserializeLengthDelimited(stream);
							}
							else
							{
								creatures.Response.ChatMessage.DeserializeLengthDelimited(stream, instance.chat_msg);
							}
							continue;
						}
					case 71:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.LengthDelimited)
						break;
						{
							instance.received_creatures.Add(Creature.DeserializeLengthDelimited(stream));
							continue;
						}
					case 72:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.LengthDelimited)
						break;
						{
							instance.shop_items.Add(creatures.Response.ShopItem.DeserializeLengthDelimited(stream));
							continue;
						}
					case 73:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							// Field 73 is a varint read as a bool by ReadBool. It overrides the
							// false set before the loop.
							instance.vip_purchase_result = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
							continue;
						}
					case 74:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							// Field 74 appends one int per varint occurrence to
							// vip_creature_receive.
							instance.vip_creature_receive.Add((int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
							continue;
						}
					case 75:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							instance.season_start_time = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
					case 76:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							instance.season_remain_time = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
					case 80:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							// Field 80 is cast from the varint to int and then to the UpgradeType
							// enum. A C# enum cast does not check the value, so a number with no
							// named member is stored as that raw number rather than failing.
							instance.upgrade_type = (creatures.Response.UpgradeType)(int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
					case 81:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.LengthDelimited)
						break;
						{
							// Field 81 appends Creature entries to levelup_creature_info, a list
							// separate from creature_list and received_creatures.
							instance.levelup_creature_info.Add(Creature.DeserializeLengthDelimited(stream));
							continue;
						}
					case 82:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							// Field 82 sets need_reconnection. This bool is not reset before the
							// loop, so when the field is absent the object keeps whatever it held
							// before.
							instance.need_reconnection = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
							continue;
						}
					case 83:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.LengthDelimited)
						break;
						{
							// Field 83 replaces url_info with the string read. As with every
							// string field here, the last occurrence wins.
							instance.url_info = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
							continue;
						}
					case 84:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.LengthDelimited)
						break;
						{
							instance.guest_serial = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
							continue;
						}
					case 85:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.LengthDelimited)
						break;
						{
							if(instance.guest_info == null)
							{
								instance.guest_info = creatures.Response.Guest.DeserializeLengthDelimited(stream);
							}
							else
							{
								creatures.Response.Guest.DeserializeLengthDelimited(stream, instance.guest_info);
							}
							continue;
						}
					case 90:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							// Field 90 sets connected_opponent, another bool that is not reset
							// before the loop.
							instance.connected_opponent = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
							continue;
						}
					case 91:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.LengthDelimited)
						break;
						{
							instance.server_notice.Add(creatures.Response.ServerNotice.DeserializeLengthDelimited(stream));
							continue;
						}
					case 92:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							instance.new_mail_size = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
					case 93:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							instance.ladder_score = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
					case 94:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.LengthDelimited)
						break;
						{
							// Fields 94 and 95 both hold EventRegion entries, but they fill two
							// different lists: hottime_event_list and active_event_regions.
							instance.hottime_event_list.Add(creatures.Response.EventRegion.DeserializeLengthDelimited(stream));
							continue;
						}
					case 95:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.LengthDelimited)
						break;
						{
							instance.active_event_regions.Add(creatures.Response.EventRegion.DeserializeLengthDelimited(stream));
							continue;
						}
					case 96:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.LengthDelimited)
						break;
						{
							if(instance.option_view == null)
							{
								instance.option_view = creatures.Response.OptionView.DeserializeLengthDelimited(stream);
							}
							else
							{
								creatures.Response.OptionView.DeserializeLengthDelimited(stream, instance.option_view);
							}
							continue;
						}
					case 97:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.LengthDelimited)
						break;
						{
							instance.popup_item_list.Add(creatures.Response.PopupItem.DeserializeLengthDelimited(stream));
							continue;
						}
					case 98:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.LengthDelimited)
						break;
						{
							instance.quest_progress.Add(creatures.Response.Achievement.DeserializeLengthDelimited(stream));
							continue;
						}
					case 99:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							instance.new_quest_data_id = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
					case 100:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							// Field 100 is a 64-bit varint cast to long. Like the other time
							// fields read this way, remain_time is not reset before the loop.
							instance.remain_time = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
					case 101:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							// Field 101 stores parsing_type as a plain int. The value does not
							// change how the rest of this loop reads the stream.
							instance.parsing_type = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
					case 102:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							instance.support_count = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
					case 103:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.LengthDelimited)
						break;
						{
							instance.pvp_event_list.Add(creatures.Response.PvpEvent.DeserializeLengthDelimited(stream));
							continue;
						}
					case 110:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.LengthDelimited)
						break;
						{
							if(instance.mycard_auth_info == null)
							{
								instance.mycard_auth_info = creatures.Response.MyCardAuthInfo.DeserializeLengthDelimited(stream);
							}
							else
							{
								creatures.Response.MyCardAuthInfo.DeserializeLengthDelimited(stream, instance.mycard_auth_info);
							}
							continue;
						}
					case 120:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.LengthDelimited)
						break;
						{
							instance.event_quest_progress.Add(creatures.Response.EventQuest.DeserializeLengthDelimited(stream));
							continue;
						}
					case 130:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.LengthDelimited)
						break;
						{
							instance.challenge_rank_list.Add(creatures.Response.ChallengeArenaRankInfo.DeserializeLengthDelimited(stream));
							continue;
						}
					case 131:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							instance.my_ranking = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
					case 132:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							// Field 132 sets challenge_tower_frined_count from a varint,
							// overwriting any earlier value.
							instance.challenge_tower_frined_count = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
					case 134:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							// Field 134 is cast to ChallengeTowerClearGradeType, a type outside
							// Response, and overrides the NONE set before the loop. The cast
							// accepts any int.
							instance.challenge_tower_clear_grade = (creatures.ChallengeTowerClearGradeType)(int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
					case 136:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							instance.is_clear_grade_increased = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
							continue;
						}
					case 137:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							instance.is_challenge_tower_first_reward = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
							continue;
						}
					case 138:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							instance.roulette_reward_no = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
					case 139:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.LengthDelimited)
						break;
						{
							if(instance.sweep_dungeon_result == null)
							{
								instance.sweep_dungeon_result = creatures.Response.SweepDungeonResult.DeserializeLengthDelimited(stream);
							}
							else
							{
								creatures.Response.SweepDungeonResult.DeserializeLengthDelimited(stream, instance.sweep_dungeon_result);
							}
							continue;
						}
					case 140:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.LengthDelimited)
						break;
						{
							instance.user_rank_list.Add(creatures.Response.UserRankInfo.DeserializeLengthDelimited(stream));
							continue;
						}
					case 141:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							// Field 141 sets top100_my_ranking, which is separate from my_ranking
							// set by field 131.
							instance.top100_my_ranking = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
					case 150:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.LengthDelimited)
						break;
						{
							if(instance.new_mark_info == null)
							{
								instance.new_mark_info = creatures.Response.NewMarkInfo.DeserializeLengthDelimited(stream);
							}
							else
							{
								creatures.Response.NewMarkInfo.DeserializeLengthDelimited(stream, instance.new_mark_info);
							}
							continue;
						}
					case 160:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							instance.macro_chat_no = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
					case 170:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.LengthDelimited)
						break;
						{
							instance.friend_info_list.Add(creatures.Response.FriendInfo.DeserializeLengthDelimited(stream));
							continue;
						}
					case 171:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							instance.friend_delete_count = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
					case 172:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							instance.recommend_friend_request_count = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
					case 180:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							instance.gain_star = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
					case 189:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							// Field 189 is stored as an int, while field 190 holds purchase_txn_id
							// as a string. The two are read independently.
							instance.zalo_purchase_txn_id = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
					case 190:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.LengthDelimited)
						break;
						{
							instance.purchase_txn_id = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
							continue;
						}
					case 191:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.LengthDelimited)
						break;
						{
							if(instance.purchase_event_banner == null)
							{
								instance.purchase_event_banner = creatures.Response.PurchaseEventBanner.DeserializeLengthDelimited(stream);
							}
							else
							{
								creatures.Response.PurchaseEventBanner.DeserializeLengthDelimited(stream, instance.purchase_event_banner);
							}
							continue;
						}
					case 192:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.LengthDelimited)
						break;
						{
							instance.purchase_event_info.Add(creatures.Response.PurchaseEvent.DeserializeLengthDelimited(stream));
							continue;
						}
					case 193:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							instance.remain_purchase_end_date = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
					case 194:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							// Field 194 overrides the false set for is_first_purchase_event before
							// the loop.
							instance.is_first_purchase_event = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
							continue;
						}
					case 195:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							instance.purchase_event_achieve_count = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
					case 196:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							// Fields 196 and 197 each append one int per varint occurrence, to
							// first_purchase_index and daily_purchase_event_achieve_count
							// respectively.
							instance.first_purchase_index.Add((int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
							continue;
						}
					case 197:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							instance.daily_purchase_event_achieve_count.Add((int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
							continue;
						}
					case 198:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							instance.daily_purchase_event_day = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
					case 205:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.LengthDelimited)
						break;
						{
							if(instance.contents_control == null)
							{
								instance.contents_control = creatures.Response.ContentsControl.DeserializeLengthDelimited(stream);
							}
							else
							{
								creatures.Response.ContentsControl.DeserializeLengthDelimited(stream, instance.contents_control);
							}
							continue;
						}
					case 206:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							instance.is_first_gacha = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
							continue;
						}
					case 207:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							instance.is_first_item_gacha = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
							continue;
						}
					case 210:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.LengthDelimited)
						break;
						{
							// Field 210 appends each string to invited_ids. invited_count from
							// field 211 is read separately and is not compared with the list
							// length.
							instance.invited_ids.Add(SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream));
							continue;
						}
					case 211:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							instance.invited_count = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
					case 220:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							instance.shop_data_id = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
					case 221:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							instance.popup_seq = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
					case 222:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							instance.server_vip_grade = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
					case 223:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							instance.server_vip_point = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
					case 224:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							// Fields 224 to 226 hold remaining times as longs cast from the
							// unsigned varint.
							instance.gem_free_gacha_remain_time = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
					case 225:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							instance.cp_free_gacha_remain_time = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
					case 226:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							instance.gem_free_item_gacha_remain_time = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
					case 230:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.LengthDelimited)
						break;
						{
							instance.event_info.Add(creatures.Response.EventInfo.DeserializeLengthDelimited(stream));
							continue;
						}
					case 231:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							instance.remain_event_end_date = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
					case 232:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							instance.event_achieve_count = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
					case 233:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							instance.purchase_bonus_percent = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
					case 234:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							instance.purchase_bonus_end_date = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
					case 240:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							instance.is_recipe_creature = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
							continue;
						}
					case 241:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.LengthDelimited)
						break;
						{
							if(instance.pvp_quest == null)
							{
								instance.pvp_quest = creatures.Response.PvpQuest.DeserializeLengthDelimited(stream);
							}
							else
							{
								creatures.Response.PvpQuest.DeserializeLengthDelimited(stream, instance.pvp_quest);
							}
							continue;
						}
					case 251:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							instance.server_special_roulette_point = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
					case 252:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							// Field 252 overrides the false set for free_special_roulette before
							// the loop.
							instance.free_special_roulette = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
							continue;
						}
					case 253:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							instance.special_roulette_index = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
					case 254:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							// Fields 254 to 256 are read as longs, while fields 257 and 258 are
							// cast to int again.
							instance.special_roulette_start_date = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
					case 255:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							instance.special_roulette_end_date = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
					case 256:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							instance.special_roulette_remain_time = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
					case 257:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							instance.special_roulette_reward_no = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
					case 258:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							instance.get_special_roulette_point = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
					case 260:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.LengthDelimited)
						break;
						{
							// Fields 260 and 261 each replace their string with the last value
							// read.
							instance.end_popup_web_view_url = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
							continue;
						}
					case 261:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.LengthDelimited)
						break;
						{
							instance.end_popup_more_game_url = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
							continue;
						}
					case 262:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							instance.is_pvp_hp_revision = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
							continue;
						}
					case 263:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.LengthDelimited)
						break;
						{
							if(instance.hp_revision_data == null)
							{
								// Field 263 reads a creatures.SyncCheck into hp_revision_data,
								// creating it on first sight and merging later occurrences into
								// it.
								instance.hp_revision_data = creatures.SyncCheck.DeserializeLengthDelimited(stream);
							}
							else
							{
								creatures.SyncCheck.DeserializeLengthDelimited(stream, instance.hp_revision_data);
							}
							continue;
						}
					case 270:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.LengthDelimited)
						break;
						{
							instance.popup_list.Add(creatures.Response.PopupItemList.DeserializeLengthDelimited(stream));
							continue;
						}
					case 280:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.LengthDelimited)
						break;
						{
							instance.guild_rank_list.Add(creatures.Response.GuildRankInfo.DeserializeLengthDelimited(stream));
							continue;
						}
					case 281:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							instance.my_guild_rank = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
					case 282:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							// Field 282 is kept as a long, while server_gold from field 51 is an
							// int. Each cast follows the type of the field it fills.
							instance.server_guild_gold = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
					case 283:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.LengthDelimited)
						break;
						{
							instance.guild_quest_progress.Add(creatures.Response.Achievement.DeserializeLengthDelimited(stream));
							continue;
						}
					case 284:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.LengthDelimited)
						break;
						{
							// Field 284 adds ChatMessage entries to guild_log_list. The same type
							// fills lucky_ruby_log_list (333) and the single chat_msg (70).
							instance.guild_log_list.Add(creatures.Response.ChatMessage.DeserializeLengthDelimited(stream));
							continue;
						}
					case 285:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							// Fields 285 to 288 each append one value per varint key.
							// last_ability_time (286) is the only one of the four read as a long.
							instance.ability_slot.Add((int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
							continue;
						}
					case 286:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							instance.last_ability_time.Add((long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
							continue;
						}
					case 287:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							instance.ability_index.Add((int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
							continue;
						}
					case 288:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							instance.ability_level.Add((int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
							continue;
						}
					case 289:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							// Field 289, donation_gold, is a long, unlike donation_count from
							// field 21, which is an int.
							instance.donation_gold = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
					case 290:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							instance.remain_join_guild_time = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
					case 291:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							instance.server_guild_exp = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
					case 292:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							instance.server_guild_level = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
					case 293:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							instance.guild_master_id = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
					case 294:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.LengthDelimited)
						break;
						{
							instance.guild_master_name = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
							continue;
						}
					case 300:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							// The dungeon_gain_ fields from 300 to 305 are int varints, each
							// overwritten by a later occurrence.
							instance.dungeon_gain_user_exp = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
					case 301:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							instance.dungeon_gain_creature_exp = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
					case 302:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							instance.dungeon_gain_gold = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
					case 303:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							instance.dungeon_gain_crystal = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
					case 304:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							instance.dungeon_gain_crystal_bonus = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
					case 305:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							instance.dungeon_gain_advent_point = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
					case 310:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.LengthDelimited)
						break;
						{
							instance.buy_package_info.Add(creatures.Response.AchievePackage.DeserializeLengthDelimited(stream));
							continue;
						}
					case 320:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							instance.has_event_gacha_event_reward = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
							continue;
						}
					case 330:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							instance.last_buy_index = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
					case 331:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							// Field 331 replaces the -1 set before the loop. Fields 331 and 332
							// are read independently, so one can stay -1 while the other is set.
							instance.lucky_ruby_start_time = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
					case 332:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							instance.lucky_ruby_end_time = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
					case 333:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.LengthDelimited)
						break;
						{
							instance.lucky_ruby_log_list.Add(creatures.Response.ChatMessage.DeserializeLengthDelimited(stream));
							continue;
						}
					case 340:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							// Field 340 sets play_time, and field 341 appends each value it
							// carries to receive_play_time_rewards.
							instance.play_time = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
					case 341:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							instance.receive_play_time_rewards.Add((int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
							continue;
						}
					case 350:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							instance.server_crystal = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
					case 360:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.LengthDelimited)
						break;
						{
							instance.collection_book_point_rank_list.Add(creatures.Response.CollectionBookPointRankInfo.DeserializeLengthDelimited(stream));
							continue;
						}
					case 370:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.LengthDelimited)
						break;
						{
							instance.user_raid_rank_list.Add(creatures.Response.UserRaidRankInfo.DeserializeLengthDelimited(stream));
							continue;
						}
					case 371:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.LengthDelimited)
						break;
						{
							instance.guild_raid_rank_list.Add(creatures.Response.GuildRaidRankInfo.DeserializeLengthDelimited(stream));
							continue;
						}
					case 372:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.LengthDelimited)
						break;
						{
							instance.mix_recipe_list.Add(creatures.Response.MixRecipeInfo.DeserializeLengthDelimited(stream));
							continue;
						}
					case 380:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							// Fields 380 to 385 fill the challenge tower counters. Only 384, the
							// reward reset time, is a long.
							instance.challenge_tower_progress_index = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
					case 381:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							instance.challenge_tower_enter_count = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
					case 382:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							instance.challenge_tower_sweep_count = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
					case 383:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							instance.challenge_tower_enter_count_buy_count = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
					case 384:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							instance.challenge_tower_reward_reset_time = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
					case 385:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							instance.challenge_tower_reward_id = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
					case 386:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.LengthDelimited)
						break;
						{
							instance.challenge_tower_info_list.Add(creatures.Response.ChallengeTowerInfo.DeserializeLengthDelimited(stream));
							continue;
						}
					case 390:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							instance.server_advent_point = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
					case 400:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.LengthDelimited)
						break;
						{
							if(instance.challenge_arena_info == null)
							{
								// Field 400 reads a ChallengeArena into challenge_arena_info using
								// the create-or-merge rule.
								instance.challenge_arena_info = creatures.Response.ChallengeArena.DeserializeLengthDelimited(stream);
							}
							else
							{
								creatures.Response.ChallengeArena.DeserializeLengthDelimited(stream, instance.challenge_arena_info);
							}
							continue;
						}
					case 410:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							// Field 410 appends each varint as an int to
							// received_quest_achievement_rewards.
							instance.received_quest_achievement_rewards.Add((int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
							continue;
						}
					case 420:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.LengthDelimited)
						break;
						{
							instance.main_shop_banner_url = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
							continue;
						}
					case 430:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							instance.monthly_item_remain_days = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
					case 431:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							// Fields 431 to 433 override the false defaults set for the three
							// package flags before the loop.
							instance.has_purchased_grown_up_package = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
							continue;
						}
					case 432:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							instance.has_purchased_adventure_package = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
							continue;
						}
					case 433:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							instance.has_purchased_substance_package = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
							continue;
						}
					case 434:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							// Field 434 sets substance_package_event_id as an int. Unlike
							// has_purchased_substance_package, it is not reset before the loop.
							instance.substance_package_event_id = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
					case 440:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.LengthDelimited)
						break;
						{
							instance.upgrade_plus_bonus_event_list.Add(creatures.Response.UpgradePlusBonusEvent.DeserializeLengthDelimited(stream));
							continue;
						}
					case 450:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.LengthDelimited)
						break;
						{
							if(instance.substance_package_info == null)
							{
								instance.substance_package_info = creatures.Response.SubstancePackageInfo.DeserializeLengthDelimited(stream);
							}
							else
							{
								creatures.Response.SubstancePackageInfo.DeserializeLengthDelimited(stream, instance.substance_package_info);
							}
							continue;
						}
					case 460:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.LengthDelimited)
						break;
						{
							// Fields 460 and 462 fill two ruby king lists. The start and end times
							// in fields 463 and 464 are longs that are not reset between calls.
							instance.ruby_king_rank_list.Add(creatures.Response.RubyKingRankInfo.DeserializeLengthDelimited(stream));
							continue;
						}
					case 461:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							instance.my_purchased_ruby_amount = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
					case 462:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.LengthDelimited)
						break;
						{
							instance.ruby_king_reward_list.Add(creatures.Response.RubyKingRewardInfo.DeserializeLengthDelimited(stream));
							continue;
						}
					case 463:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							instance.ruby_king_event_start_time = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
					case 464:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							instance.ruby_king_event_end_time = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
					case 470:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.LengthDelimited)
						break;
						{
							if(instance.gem_payback_info == null)
							{
								instance.gem_payback_info = creatures.Response.GemPaybackInfo.DeserializeLengthDelimited(stream);
							}
							else
							{
								creatures.Response.GemPaybackInfo.DeserializeLengthDelimited(stream, instance.gem_payback_info);
							}
							continue;
						}
					case 480:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.LengthDelimited)
						break;
						{
							if(instance.gacha_payback_event_info == null)
							{
								instance.gacha_payback_event_info = creatures.Response.GachaPaybackEventInfo.DeserializeLengthDelimited(stream);
							}
							else
							{
								creatures.Response.GachaPaybackEventInfo.DeserializeLengthDelimited(stream, instance.gacha_payback_event_info);
							}
							continue;
						}
					case 490:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.LengthDelimited)
						break;
						{
							if(instance.special_achieve_event_info == null)
							{
								instance.special_achieve_event_info = creatures.Response.SpecialAchieveEventInfo.DeserializeLengthDelimited(stream);
							}
							else
							{
								creatures.Response.SpecialAchieveEventInfo.DeserializeLengthDelimited(stream, instance.special_achieve_event_info);
							}
							continue;
						}
					case 500:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							instance.main_quest_state = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
					case 501:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.LengthDelimited)
						break;
						{
							if(instance.main_quest_progress == null)
							{
								// Field 501 stores one Achievement in main_quest_progress, created
								// on first occurrence and merged into afterwards. Fields 503 and
								// 505 do the same for sub and contents quest progress. The state
								// values in fields 500, 502 and 504 are separate ints.
								instance.main_quest_progress = creatures.Response.Achievement.DeserializeLengthDelimited(stream);
							}
							else
							{
								creatures.Response.Achievement.DeserializeLengthDelimited(stream, instance.main_quest_progress);
							}
							continue;
						}
					case 502:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							instance.sub_quest_state = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
					case 503:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.LengthDelimited)
						break;
						{
							if(instance.sub_quest_progress == null)
							{
								instance.sub_quest_progress = creatures.Response.Achievement.DeserializeLengthDelimited(stream);
							}
							else
							{
								creatures.Response.Achievement.DeserializeLengthDelimited(stream, instance.sub_quest_progress);
							}
							continue;
						}
					case 504:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							instance.contents_quest_state = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
					case 505:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.LengthDelimited)
						break;
						{
							if(instance.contents_quest_progress == null)
							{
								instance.contents_quest_progress = creatures.Response.Achievement.DeserializeLengthDelimited(stream);
							}
							else
							{
								creatures.Response.Achievement.DeserializeLengthDelimited(stream, instance.contents_quest_progress);
							}
							continue;
						}
					case 510:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							// Field 510 appends one int per varint occurrence to
							// display_main_ui_icon_list.
							instance.display_main_ui_icon_list.Add((int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
							continue;
						}
					case 520:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							// Fields 520 and 521 append one bool per occurrence to their own
							// lists. This method does not check any link between the two lists.
							instance.enable_daily_retention_rewards.Add(SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream));
							continue;
						}
					case 521:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							instance.received_daily_retention_rewards.Add(SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream));
							continue;
						}
					case 530:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							instance.received_user_rank_achieve_rewards.Add((int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
							continue;
						}
					case 540:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							// Field 540 sets welcome_reward_days as an int. Field 541 appends
							// bools to received_welcome_rewards, and nothing here compares that
							// count with welcome_reward_days.
							instance.welcome_reward_days = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
					case 541:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							instance.received_welcome_rewards.Add(SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream));
							continue;
						}
					case 550:
					if(k.WireType != SilentOrbit.ProtocolBuffers.Wire.Varint)
						break;
						{
							// Field 550 is the highest field number handled. Its varint key is
							// 550*8 = 4400, sent as the bytes 0xB0 0x22. The low seven bits give
							// 48, which becomes 0xB0 with the continuation bit set, and the
							// remaining 34 gives 0x22.
							instance.transcend_level_increased_value = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
			}
		
			}
			
			// Reached only after ReadByte reports the end of the stream. The method returns the
			// same object it was given, now holding the merged message.
			return instance;
		}
		#endregion
	}
	
}
