// Stand-in servers, commands of the loading (RequestGameInfoProcessor's requests, one after another, and the same
// GET_MY_INFO of the reconnect chain): each answers the account's fields that its callback reads.
namespace GameServer
{
	using creatures;

	static class LoadingCommands
	{
		[Command(ServerKind.Game, C2S_Command.GET_MY_INFO)]
		static void GetMyInfo(Call call)
		{
			Response state = call.Account.State;
			Response r = call.Response;
			r.my_info = state.my_info;
			// the quest button's red dots: a quest done whose reward is not taken (a guild's only in a guild)
			r.my_info.has_quest_reward = state.quest_progress != null && state.quest_progress.Exists(q => Claimable(q.tier, q.value, "194_DailyQuest"));
			r.my_info.has_guild_quest_reward = Guilds.Mine(call.Account) != null && state.guild_quest_progress != null
				&& state.guild_quest_progress.Exists(q => Claimable(q.tier, q.value, "196_GuildQuest"));
			r.my_info.has_event_quest_reward = state.event_quest_progress != null && state.event_quest_progress.Exists(q => Claimable(q.tier, q.value, "195_EventQuest"));
			r.is_first_purchase_event = state.is_first_purchase_event;
			r.first_purchase_index = state.first_purchase_index;
			r.is_first_gacha = state.is_first_gacha;
			r.is_first_item_gacha = state.is_first_item_gacha;
			r.purchase_bonus_percent = state.purchase_bonus_percent;
			r.purchase_bonus_end_date = state.purchase_bonus_end_date;
			r.has_purchased_grown_up_package = state.has_purchased_grown_up_package;
			r.has_purchased_adventure_package = state.has_purchased_adventure_package;
			r.has_purchased_substance_package = state.has_purchased_substance_package;
			r.substance_package_event_id = state.substance_package_event_id;
		}

		// a quest of that sheet (its row is the tier) done and its reward not taken (value -1), as QuestBoxPopup reads it
		static bool Claimable(int tier, int value, string sheet)
		{
			return tier > 0 && value != -1 && value >= Tables.Int(sheet, tier, "functionValue");
		}

		[Command(ServerKind.Game, C2S_Command.GET_CREATURE_LIST)]
		static void GetCreatureList(Call call)
		{
			call.Response.creature_list = call.Account.State.creature_list;
		}

		[Command(ServerKind.Game, C2S_Command.GET_ITEM_LIST)]
		static void GetItemList(Call call)
		{
			call.Response.item_list = call.Account.State.item_list;
		}

		[Command(ServerKind.Game, C2S_Command.GET_EVENT_REGIONS)]
		static void GetEventRegions(Call call)
		{
			Response state = call.Account.State;
			call.Response.hottime_event_list = state.hottime_event_list;
			call.Response.active_event_regions = state.active_event_regions;
			call.Response.pvp_event_list = state.pvp_event_list;
		}

		[Command(ServerKind.Game, C2S_Command.GET_WELCOME_REWARD_INFO)]
		static void GetWelcomeRewardInfo(Call call)
		{
			Response state = call.Account.State;
			call.Response.welcome_reward_days = state.welcome_reward_days;
			call.Response.received_welcome_rewards = state.received_welcome_rewards;
		}

		[Command(ServerKind.Game, C2S_Command.GET_UPGRADE_PLUS_EVENT_LIST)]
		static void GetUpgradePlusEventList(Call call)
		{
			call.Response.upgrade_plus_bonus_event_list = call.Account.State.upgrade_plus_bonus_event_list;
		}

		[Command(ServerKind.Game, C2S_Command.GET_NEW_MARK_LIST)]
		static void GetNewMarkList(Call call)
		{
			Response state = call.Account.State;
			Response r = call.Response;
			r.new_mark_info = state.new_mark_info ?? new Response.NewMarkInfo();
			r.new_mark_info.mail_count = (state.mails != null) ? state.mails.Count : 0;
			r.new_mark_info.has_response_friend = call.Account.Get("friend_requests_received", new System.Collections.Generic.List<int>()).Count > 0;
			r.gem_free_gacha_remain_time = state.gem_free_gacha_remain_time;
			r.gem_free_item_gacha_remain_time = state.gem_free_item_gacha_remain_time;
			r.cp_free_gacha_remain_time = state.cp_free_gacha_remain_time;
			r.play_time = state.play_time;
			r.receive_play_time_rewards = state.receive_play_time_rewards;
			r.display_main_ui_icon_list = state.display_main_ui_icon_list;
		}

		[Command(ServerKind.Game, C2S_Command.GET_MAIN_QUEST_PROGRESS)]
		static void GetMainQuestProgress(Call call)
		{
			SocialCommands.SeeGuideDialog(call);
			Response state = call.Account.State;
			Response r = call.Response;
			r.main_quest_state = state.main_quest_state;
			r.main_quest_progress = state.main_quest_progress;
			r.sub_quest_state = state.sub_quest_state;
			r.sub_quest_progress = state.sub_quest_progress;
			r.contents_quest_state = state.contents_quest_state;
			r.contents_quest_progress = state.contents_quest_progress;
		}

		[Command(ServerKind.Game, C2S_Command.GET_DAILY_RETENTION_REWARD_INFO)]
		static void GetDailyRetentionRewardInfo(Call call)
		{
			Response state = call.Account.State;
			call.Response.enable_daily_retention_rewards = state.enable_daily_retention_rewards;
			call.Response.received_daily_retention_rewards = state.received_daily_retention_rewards;
		}

		[Command(ServerKind.Game, C2S_Command.GET_CONTENTS_CONTROL)]
		static void GetContentsControl(Call call)
		{
			call.Response.contents_control = call.Account.State.contents_control ?? new Response.ContentsControl();
		}

		[Command(ServerKind.Game, C2S_Command.GET_CREATURE_BOOK)]
		static void GetCreatureBook(Call call)
		{
			call.Response.creature_book = call.Account.State.creature_book;
			CreatureCommands.PutBookPoints(call);
		}

		[Command(ServerKind.Game, C2S_Command.GET_ITEM_BOOK)]
		static void GetItemBook(Call call)
		{
			call.Response.item_book = call.Account.State.item_book;
			CreatureCommands.PutBookPoints(call);
		}

		[Command(ServerKind.Game, C2S_Command.GET_ACHIEVE_PACKAGE)]
		static void GetAchievePackage(Call call)
		{
			call.Response.creature_book = call.Account.State.creature_book;
			call.Response.buy_package_info = call.Account.State.buy_package_info;
		}

		[Command(ServerKind.Game, C2S_Command.GET_RUBY_KING_EVENT_REWARD_INFO)]
		static void GetRubyKingEventRewardInfo(Call call)
		{
			Response state = call.Account.State;
			call.Response.ruby_king_reward_list = state.ruby_king_reward_list;
			call.Response.ruby_king_event_start_time = state.ruby_king_event_start_time;
			call.Response.ruby_king_event_end_time = state.ruby_king_event_end_time;
		}

		[Command(ServerKind.Game, C2S_Command.GET_MY_GUILD_INFO)]
		static void GetMyGuildInfo(Call call)
		{
			Guilds.NameMaster(call.Account);
			call.Response.my_guild_info = call.Account.State.my_guild_info;
		}
	}
}
