/*
 * Declares the top-level server response as a flat set of auto-properties, together with the
 * nested Deck message and its own protocol-buffer reader and writer. The Response-level helpers
 * only buffer and length-prefix the output of the Serialize overload for Response. Deck decoding
 * enters through three loops: one runs to the end of the stream, one is bounded by a varint
 * prefix, and one by a length the caller gives. All three hand each key byte to the shared
 * ReadField, so adding a Deck field means changing ReadField, Serialize and the field-ID constants
 * together.
 */
using System.Collections.Generic;
using SilentOrbit.ProtocolBuffers;

namespace creatures
{
	public partial class Response
	{
    #region Serialize / Deserialize Methods
    /// <summary>
    /// Serializes into a growable MemoryStream and returns a copy of its contents; the stream is
    /// disposed even if Serialize throws.
    /// </summary>
    public static byte[] SerializeToBytes(Response instance)
    {
      using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
      {
        Serialize(stream, instance);
        return stream.ToArray();
      }
    }

    /// <summary>
    /// Buffers first so the exact byte count can precede the message as a varint; a reader has to
    /// consume that count before it parses the body.
    /// </summary>
    public static void SerializeLengthDelimited(System.IO.Stream stream, Response instance)
    {
      byte[] buffer = SerializeToBytes(instance);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
    #endregion

		/// <summary>
		/// None of these properties has an initializer. Value types start at 0 or false, and every
		/// string, list, array and message property starts as null, so a consumer must null-check
		/// any payload a given response may not carry.
		/// </summary>
		public int serial { get; set; }
		public int error_code { get; set; }
		/// <summary>
		/// server_info, chatting_server_info and arena_server_info share the ServerInfo type but
		/// are separate references, and any of them may be null.
		/// </summary>
		public ServerInfo server_info { get; set; }
		public MyInfo my_info { get; set; }
		public UserInfo user_info { get; set; }
		public Creature upgrade_creature { get; set; }
		public string nickname { get; set; }
		/// <summary>
		/// Lists are never created by this class, so code that fills one must assign a new List
		/// first; calling Add on the null default throws NullReferenceException.
		/// </summary>
		public List<Creature> creature_list { get; set; }
		public Item item { get; set; }
		public List<Item> item_list { get; set; }
		public ServerInfo chatting_server_info { get; set; }
		public GuildInfo my_guild_info { get; set; }
		public List<OneLineUserInfo> member_list { get; set; }
		public int raid_damage { get; set; }
		public int changed_level { get; set; }
		public List<GuildInfo> guild_list { get; set; }
		public List<RaidInfo> raid_list { get; set; }
		public TryRaidInfo try_raid_info { get; set; }
		public RaidInfo raid_record { get; set; }
		public int guild_id { get; set; }
		public int donation_count { get; set; }
		public List<string> donator_nickname { get; set; }
		public RaidInfo raid_info { get; set; }
		public CombatInfo dungeon_info { get; set; }
		public List<Reward> rewards { get; set; }
		public List<EventDungeon> event_dungeon_list { get; set; }
		public long account_create_date { get; set; }
		public ServerInfo arena_server_info { get; set; }
		public DuelSnapshot duel_snapshot { get; set; }
		public ChangedDeckInfo changed_deck_info { get; set; }
		public DuelResult duel_result { get; set; }
		public Command command { get; set; }
		public int matching_cancelled_reason { get; set; }
		public List<UserInfo> ranking_list { get; set; }
		public int battle_field_no { get; set; }
		public int collection_book_point { get; set; }
		public int creature_book_point { get; set; }
		/// <summary>
		/// creature_book and item_book hold uint values, unlike the int lists around them, so
		/// values above int.MaxValue do not fit if converted to int.
		/// </summary>
		public List<uint> creature_book { get; set; }
		public int item_book_point { get; set; }
		public List<uint> item_book { get; set; }
		public Creature creature_cheat_result { get; set; }
		public int server_gold { get; set; }
		public int server_gem { get; set; }
		public int server_cp { get; set; }
		public int server_ap { get; set; }
		public int server_bp { get; set; }
		public int server_raid_point { get; set; }
		public int server_sweep_ticket { get; set; }
		public int server_token { get; set; }
		public int server_guild_point { get; set; }
		public List<Mail> mails { get; set; }
		public List<Achievement> achievement_progress { get; set; }
		public int new_achieve_data_id { get; set; }
		public List<DuelRecord> duel_records { get; set; }
		/// <summary>
		/// Assigning a byte array stores a reference to it, so later changes to that array show
		/// through this property.
		/// </summary>
		public byte[] replay_data { get; set; }
		public ChatMessage chat_msg { get; set; }
		public List<Creature> received_creatures { get; set; }
		public List<ShopItem> shop_items { get; set; }
		public bool vip_purchase_result { get; set; }
		public List<int> vip_creature_receive { get; set; }
		public long season_start_time { get; set; }
		public long season_remain_time { get; set; }
		public UpgradeType upgrade_type { get; set; }
		public List<Creature> levelup_creature_info { get; set; }
		public bool need_reconnection { get; set; }
		public string url_info { get; set; }
		public string guest_serial { get; set; }
		public Guest guest_info { get; set; }
		public bool connected_opponent { get; set; }
		public List<ServerNotice> server_notice { get; set; }
		public int new_mail_size { get; set; }
		public int ladder_score { get; set; }
		public List<EventRegion> hottime_event_list { get; set; }
		public List<EventRegion> active_event_regions { get; set; }
		public OptionView option_view { get; set; }
		public List<PopupItem> popup_item_list { get; set; }
		public List<Achievement> quest_progress { get; set; }
		public int new_quest_data_id { get; set; }
		public long remain_time { get; set; }
		public int parsing_type { get; set; }
		public int support_count { get; set; }
		public List<PvpEvent> pvp_event_list { get; set; }
		public MyCardAuthInfo mycard_auth_info { get; set; }
		public List<EventQuest> event_quest_progress { get; set; }
		public List<ChallengeArenaRankInfo> challenge_rank_list { get; set; }
		public int my_ranking { get; set; }
		public int challenge_tower_frined_count { get; set; }
		public ChallengeTowerClearGradeType challenge_tower_clear_grade { get; set; }
		public bool is_clear_grade_increased { get; set; }
		public bool is_challenge_tower_first_reward { get; set; }
		public int roulette_reward_no { get; set; }
		public SweepDungeonResult sweep_dungeon_result { get; set; }
		public List<UserRankInfo> user_rank_list { get; set; }
		public int top100_my_ranking { get; set; }
		public NewMarkInfo new_mark_info { get; set; }
		public int macro_chat_no { get; set; }
		public List<FriendInfo> friend_info_list { get; set; }
		public int friend_delete_count { get; set; }
		public int recommend_friend_request_count { get; set; }
		public int gain_star { get; set; }
		public int zalo_purchase_txn_id { get; set; }
		public string purchase_txn_id { get; set; }
		public PurchaseEventBanner purchase_event_banner { get; set; }
		public List<PurchaseEvent> purchase_event_info { get; set; }
		public long remain_purchase_end_date { get; set; }
		public bool is_first_purchase_event { get; set; }
		public int purchase_event_achieve_count { get; set; }
		public List<int> first_purchase_index { get; set; }
		public List<int> daily_purchase_event_achieve_count { get; set; }
		public int daily_purchase_event_day { get; set; }
		public ContentsControl contents_control { get; set; }
		public bool is_first_gacha { get; set; }
		public bool is_first_item_gacha { get; set; }
		public List<string> invited_ids { get; set; }
		public int invited_count { get; set; }
		public int shop_data_id { get; set; }
		public int popup_seq { get; set; }
		public int server_vip_grade { get; set; }
		public int server_vip_point { get; set; }
		public long gem_free_gacha_remain_time { get; set; }
		public long cp_free_gacha_remain_time { get; set; }
		public long gem_free_item_gacha_remain_time { get; set; }
		public List<EventInfo> event_info { get; set; }
		public long remain_event_end_date { get; set; }
		public int event_achieve_count { get; set; }
		public int purchase_bonus_percent { get; set; }
		public long purchase_bonus_end_date { get; set; }
		public bool is_recipe_creature { get; set; }
		public PvpQuest pvp_quest { get; set; }
		public int server_special_roulette_point { get; set; }
		public bool free_special_roulette { get; set; }
		public int special_roulette_index { get; set; }
		public long special_roulette_start_date { get; set; }
		public long special_roulette_end_date { get; set; }
		public long special_roulette_remain_time { get; set; }
		public int special_roulette_reward_no { get; set; }
		public int get_special_roulette_point { get; set; }
		public string end_popup_web_view_url { get; set; }
		public string end_popup_more_game_url { get; set; }
		public bool is_pvp_hp_revision { get; set; }
		public SyncCheck hp_revision_data { get; set; }
		public List<PopupItemList> popup_list { get; set; }
		public List<GuildRankInfo> guild_rank_list { get; set; }
		public int my_guild_rank { get; set; }
		public long server_guild_gold { get; set; }
		public List<Achievement> guild_quest_progress { get; set; }
		public List<ChatMessage> guild_log_list { get; set; }
		public List<int> ability_slot { get; set; }
		public List<long> last_ability_time { get; set; }
		public List<int> ability_index { get; set; }
		public List<int> ability_level { get; set; }
		public long donation_gold { get; set; }
		public long remain_join_guild_time { get; set; }
		public long server_guild_exp { get; set; }
		public int server_guild_level { get; set; }
		public int guild_master_id { get; set; }
		public string guild_master_name { get; set; }
		public int dungeon_gain_user_exp { get; set; }
		public int dungeon_gain_creature_exp { get; set; }
		public int dungeon_gain_gold { get; set; }
		public int dungeon_gain_crystal { get; set; }
		public int dungeon_gain_crystal_bonus { get; set; }
		public int dungeon_gain_advent_point { get; set; }
		public List<AchievePackage> buy_package_info { get; set; }
		public bool has_event_gacha_event_reward { get; set; }
		public int last_buy_index { get; set; }
		public long lucky_ruby_start_time { get; set; }
		public long lucky_ruby_end_time { get; set; }
		public List<ChatMessage> lucky_ruby_log_list { get; set; }
		public int play_time { get; set; }
		public List<int> receive_play_time_rewards { get; set; }
		public int server_crystal { get; set; }
		public List<CollectionBookPointRankInfo> collection_book_point_rank_list { get; set; }
		public List<UserRaidRankInfo> user_raid_rank_list { get; set; }
		public List<GuildRaidRankInfo> guild_raid_rank_list { get; set; }
		public List<MixRecipeInfo> mix_recipe_list { get; set; }
		public int challenge_tower_progress_index { get; set; }
		public int challenge_tower_enter_count { get; set; }
		public int challenge_tower_sweep_count { get; set; }
		public int challenge_tower_enter_count_buy_count { get; set; }
		public long challenge_tower_reward_reset_time { get; set; }
		public int challenge_tower_reward_id { get; set; }
		public List<ChallengeTowerInfo> challenge_tower_info_list { get; set; }
		public int server_advent_point { get; set; }
		public ChallengeArena challenge_arena_info { get; set; }
		public List<int> received_quest_achievement_rewards { get; set; }
		public string main_shop_banner_url { get; set; }
		public int monthly_item_remain_days { get; set; }
		public bool has_purchased_grown_up_package { get; set; }
		public bool has_purchased_adventure_package { get; set; }
		public bool has_purchased_substance_package { get; set; }
		public int substance_package_event_id { get; set; }
		public List<UpgradePlusBonusEvent> upgrade_plus_bonus_event_list { get; set; }
		public SubstancePackageInfo substance_package_info { get; set; }
		public List<RubyKingRankInfo> ruby_king_rank_list { get; set; }
		public int my_purchased_ruby_amount { get; set; }
		public List<RubyKingRewardInfo> ruby_king_reward_list { get; set; }
		public long ruby_king_event_start_time { get; set; }
		public long ruby_king_event_end_time { get; set; }
		public GemPaybackInfo gem_payback_info { get; set; }
		public GachaPaybackEventInfo gacha_payback_event_info { get; set; }
		public SpecialAchieveEventInfo special_achieve_event_info { get; set; }
		public int main_quest_state { get; set; }
		public Achievement main_quest_progress { get; set; }
		public int sub_quest_state { get; set; }
		public Achievement sub_quest_progress { get; set; }
		public int contents_quest_state { get; set; }
		public Achievement contents_quest_progress { get; set; }
		public List<int> display_main_ui_icon_list { get; set; }
		public List<bool> enable_daily_retention_rewards { get; set; }
		public List<bool> received_daily_retention_rewards { get; set; }
		public List<int> received_user_rank_achieve_rewards { get; set; }
		public int welcome_reward_days { get; set; }
		public List<bool> received_welcome_rewards { get; set; }
		public int transcend_level_increased_value { get; set; }

		[System.Serializable]
		public partial class Deck
		{
			/// <summary>
			/// Deck has five varint fields, so each key byte is simply the field number times
			/// eight: deck_id (field 1) gives 8 and creature4_id (field 5) gives 40. ReadField and
			/// Serialize use those bytes as literals rather than these constants.
			/// </summary>
			public const int deck_idFieldID = 1;
			public const int creature1_idFieldID = 2;
			public const int creature2_idFieldID = 3;
			public const int creature3_idFieldID = 4;
			public const int creature4_idFieldID = 5;

    /// <summary>
    /// Reads until the stream ends, so the stream must hold nothing after this Deck.
    /// </summary>
    public static Deck Deserialize(System.IO.Stream stream)
    {
      var result = new Deck();
      Deserialize(stream, result);
      return result;
    }

    /// <summary>
    /// Expects the varint byte count written by SerializeLengthDelimited in front of the body.
    /// </summary>
    public static Deck DeserializeLengthDelimited(System.IO.Stream stream)
    {
      var result = new Deck();
      DeserializeLengthDelimited(stream, result);
      return result;
    }

    public static Deck DeserializeLength(System.IO.Stream stream, int length)
    {
      var result = new Deck();
      DeserializeLength(stream, length, result);
      return result;
    }

    public static Deck Deserialize(byte[] buffer)
    {
      var result = new Deck();
      using (var input = new System.IO.MemoryStream(buffer))
        Deserialize(input, result);
      return result;
    }

    /// <summary>
    /// Reuses the given instance, so fields missing from the buffer keep their previous values.
    /// </summary>
    public static Deck Deserialize(byte[] buffer, Deck instance)
    {
      using (var input = new System.IO.MemoryStream(buffer))
        Deserialize(input, instance);
      return instance;
    }

    public static Deck Deserialize(System.IO.Stream stream, Deck instance)
    {
			// The loop reads each key byte and ReadField reads the value. A -1 from ReadByte is
			// the normal stop here, not an error.
			for (int keyByte = stream.ReadByte(); keyByte != -1; keyByte = stream.ReadByte())
			{
				ReadField(stream, keyByte, instance);
			}

			return instance;
    }

    public static Deck DeserializeLengthDelimited(System.IO.Stream stream, Deck instance)
    {
      // Turns the prefix into an absolute end offset: a prefix of 10 after which Position is 4
      // gives an end of 14. The stream must report Position.
      long end = (long)ProtocolParser.ReadUInt32(stream);
      end += stream.Position;
      while (stream.Position < end)
      {
				int keyByte = stream.ReadByte();
				// Before the end offset is reached, a missing byte means the data is truncated.
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();

				ReadField(stream, keyByte, instance);
      }

			// Catches a last field that ran beyond the count in the prefix; its value has already
			// been stored.
			if (stream.Position != end)
				throw new System.InvalidOperationException("Read past max limit");

			return instance;
    }

		/// <summary>
		/// Single dispatch point for all three readers. The one-byte keys 8, 16, 24, 32 and 40 map
		/// to the five properties; for example, key byte 24 reads a varint into creature2_id. Any
		/// other byte is decoded as a full key and its value skipped, so unknown fields do not stop
		/// parsing. Field 0 means the reader is out of step with the data.
		/// </summary>
		private static void ReadField(System.IO.Stream stream, int keyByte, Deck instance)
		{
			// Values are varints of ints widened to ulong, and the int cast keeps the low 32 bits,
			// so a negative id written by Serialize reads back unchanged.
			if (keyByte == 8)
				instance.deck_id = (int)ProtocolParser.ReadUInt64(stream);
			else if (keyByte == 16)
				instance.creature1_id = (int)ProtocolParser.ReadUInt64(stream);
			else if (keyByte == 24)
				instance.creature2_id = (int)ProtocolParser.ReadUInt64(stream);
			else if (keyByte == 32)
				instance.creature3_id = (int)ProtocolParser.ReadUInt64(stream);
			else if (keyByte == 40)
				instance.creature4_id = (int)ProtocolParser.ReadUInt64(stream);
			else
			{
				Key fieldKey = ProtocolParser.ReadKey((byte)keyByte, stream);
				if (fieldKey.Field == 0)
					throw new System.IO.InvalidDataException("Invalid field id: 0, something went wrong in the stream");
				ProtocolParser.SkipKey(stream, fieldKey);
			}
		}

			// the fields, the length reader and the writer of the deck message
			public int deck_id { get; set; }
			public int creature1_id { get; set; }
			public int creature2_id { get; set; }
			public int creature3_id { get; set; }
			public int creature4_id { get; set; }

			/// <summary>
			/// Uses a length the caller already knows. The end-of-stream and overrun checks work as
			/// in DeserializeLengthDelimited.
			/// </summary>
			public static Deck DeserializeLength(System.IO.Stream stream, int length, Deck instance)
			{
				long limit = stream.Position + length;
				while (stream.Position < limit)
				{
					int keyByte = stream.ReadByte();
					if (keyByte == -1)
						throw new System.IO.EndOfStreamException();
					ReadField(stream, keyByte, instance);
				}
				if (stream.Position != limit)
					throw new System.InvalidOperationException("Read past max limit");
				return instance;
			}

			/// <summary>
			/// Writes every field in field-number order with no null checks, since all five are
			/// ints. Zero ids are written too, so a default Deck costs ten bytes: five one-byte
			/// keys plus five one-byte zero varints. A negative id sign-extends and takes a
			/// ten-byte varint.
			/// </summary>
			public static void Serialize(System.IO.Stream stream, Deck instance)
			{
				stream.WriteByte(8);
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.deck_id);
				stream.WriteByte(16);
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.creature1_id);
				stream.WriteByte(24);
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.creature2_id);
				stream.WriteByte(32);
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.creature3_id);
				stream.WriteByte(40);
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.creature4_id);
			}

			/// <summary>
			/// Buffers a Deck into an array, which SerializeLengthDelimited uses to learn the
			/// length.
			/// </summary>
			public static byte[] SerializeToBytes(Deck instance)
			{
				using (var ms = new System.IO.MemoryStream())
				{
					Serialize(ms, instance);
					return ms.ToArray();
				}
			}

			/// <summary>
			/// Writes the length prefix, then the body: a default Deck of ten bytes goes out as the
			/// byte 10 followed by those ten bytes, which DeserializeLengthDelimited reads back.
			/// </summary>
			public static void SerializeLengthDelimited(System.IO.Stream stream, Deck instance)
			{
				byte[] data = SerializeToBytes(instance);
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
				stream.Write(data, 0, data.Length);
			}
		}
}
}
