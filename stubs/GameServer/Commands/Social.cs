// Stand-in servers, commands of the social screens: other players (GET_USER_INFO), mail (the list and receiving one,
// all, or a selection ticket's pick), friends (list, gifts, recommendations, search, requests sent and received,
// removal), achievements, and the quests (guide missions, daily, event and special quests).
// The other players live in the server data "users" (Data/social.json), the friend lists in "friends",
// "friend_requests_sent" and "friend_requests_received"; the rest is the account's own Response fields.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
	using creatures;
	using ItemType = Creatures.ItemType;

	/// <summary> another player, as the server keeps him (server data "users") </summary>
	public sealed class OtherUser
	{
		public int user_id;
		public string nickname = string.Empty;
		public int rank = 1;
		public int league = 1;
		public int ladder_score;
		public int win;
		public int lose;
		public int leader_creature_data_id;
		public bool is_online;
		public long last_logout_time;

		// his guild and his place in it
		public int guild_id;
		public int guild_member_level;
		public bool guild_attended;
		public long gain_guild_exp;
		public long donation_gold;
	}

	/// <summary> one friend of the account: who, and how long ago he was sent a gift (0: never) </summary>
	public sealed class Friend
	{
		public int user_id;
		public long present_time;
	}

	public static class Users
	{
		public static List<OtherUser> All(Account account)
		{
			return account.Get("users", new List<OtherUser>());
		}

		public static OtherUser Find(Account account, int userId)
		{
			return All(account).Find(u => u.user_id == userId);
		}

		public static void Save(Account account, List<OtherUser> users)
		{
			account.Set("users", users);
		}

		/// <summary> the creatures of a deck as GET_USER_INFO hands them out: four slots, the leader first </summary>
		public static List<Creature> Deck(params int[] creatureDataIds)
		{
			List<Creature> deck = new List<Creature>();
			for (int i = 0; i < 4; i++)
			{
				Creature creature = new Creature();
				if (i < creatureDataIds.Length && creatureDataIds[i] > 0)
				{
					creature.creature_id = i + 1;
					creature.creature_data_id = creatureDataIds[i];
					creature.level = 1;
					creature.skill_level = 1;
				}
				creature.buff_list = new List<Creature.Buff>();
				deck.Add(creature);
			}
			return deck;
		}

		/// <summary> the account's selected deck, four slots </summary>
		public static List<Creature> MyDeck(Account account)
		{
			Response.MyInfo info = account.MyInfo;
			Response.Deck deck = (info.decks != null) ? info.decks.Find(d => d.deck_id == info.selected_deck_id) : null;
			List<Creature> slots = new List<Creature>();
			int[] ids = (deck != null) ? new[] { deck.creature1_id, deck.creature2_id, deck.creature3_id, deck.creature4_id } : new int[4];
			foreach (int id in ids)
			{
				Creature creature = account.State.creature_list.Find(c => c.creature_id == id && id > 0);
				slots.Add(creature ?? new Creature { buff_list = new List<Creature.Buff>() });
			}
			return slots;
		}

		public static Response.FriendInfo FriendInfo(Account account, OtherUser user, long presentTime)
		{
			Response.FriendInfo info = new Response.FriendInfo();
			info.user_id = user.user_id;
			info.nickname = user.nickname;
			info.rank = user.rank;
			info.league = user.league;
			info.leader_creature_data_id = user.leader_creature_data_id;
			info.is_online = user.is_online;
			info.last_logout_time = user.last_logout_time;
			info.present_time = presentTime;
			info.rent_time = BattleCommands.RentTime(account, user.user_id);
			Response.GuildInfo guild = Guilds.Find(account, user.guild_id);
			info.guild_name = (guild != null) ? guild.guild_name : string.Empty;
			info.guild_mark = (guild != null) ? guild.mark : 0;
			return info;
		}
	}

	public static class SocialCommands
	{
		// ------------------------------------------------------------ other players

		[Command(ServerKind.Game, C2S_Command.GET_USER_INFO)]
		static void GetUserInfo(Call call)
		{
			Account account = call.Account;
			Response.UserInfo info = new Response.UserInfo();
			info.user_id = call.Request.user_id;
			Response.GuildInfo guild;
			if (call.Request.user_id == account.UserId)
			{
				Response.MyInfo my = account.MyInfo;
				info.nickname = my.nickname ?? string.Empty;
				info.rank = my.rank;
				info.league = my.league;
				info.ladder_score = my.ladder_score;
				info.win = my.win;
				info.lose = my.lose;
				info.creature_list = Users.MyDeck(account);
				guild = account.State.my_guild_info;
			}
			else
			{
				OtherUser user = Users.Find(account, call.Request.user_id);
				if (user == null)
				{
					// a player of the rankings (Data/pvp.json)
					call.Response.user_info = PvPCommands.RankedUserInfo(account, call.Request.user_id);
					if (call.Response.user_info == null)
					{
						call.Fail(ErrorCode.kInvalidUserId);
					}
					return;
				}
				info.nickname = user.nickname;
				info.rank = user.rank;
				info.league = user.league;
				info.ladder_score = user.ladder_score;
				info.win = user.win;
				info.lose = user.lose;
				info.is_online = user.is_online;
				info.is_friend = Friends(account).Exists(f => f.user_id == user.user_id);
				info.creature_list = Users.Deck(user.leader_creature_data_id);
				guild = Guilds.Find(account, user.guild_id);
			}
			info.leader_creature_data_id = info.creature_list[0].creature_data_id;
			if (guild != null)
			{
				info.guild_name = guild.guild_name;
				info.guild_mark = guild.mark;
				info.guild_level = guild.level;
				info.guild_member_count = guild.member_count;
			}
			call.Response.user_info = info;
		}

		// ------------------------------------------------------------ mail

		/// <summary> the mails, each with the time it has left (the list's "n days left"): a mail keeps its end as its date </summary>
		[Command(ServerKind.Game, C2S_Command.GET_MAIL)]
		static void GetMail(Call call)
		{
			long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
			call.Response.mails = Mails(call.Account).Select(m => new Response.Mail
			{
				mail_id = m.mail_id, type = m.type, title = m.title, content = m.content, date = m.date - now,
				is_package_mail = m.is_package_mail, item_type = m.item_type, item_value = m.item_value,
			}).ToList();
		}

		static List<Response.Mail> Mails(Account account)
		{
			if (account.State.mails == null)
			{
				account.State.mails = new List<Response.Mail>();
			}
			return account.State.mails;
		}

		static bool IsSelectTicket(Response.Mail mail)
		{
			return mail.item_type.Exists(t => t == (int)ItemType.SelectTicketCreature || t == (int)ItemType.SelectTicketItem);
		}

		/// <summary>
		/// one mail (mail_id; a selection ticket with the pick in select_ticket_creature_id / _item_id), or with
		/// receive_mail_all every mail that needs no pick. Its items go to the account and come back as rewards.
		/// </summary>
		[Command(ServerKind.Game, C2S_Command.RECEIVE_ITEM_OF_MAIL)]
		static void ReceiveItemOfMail(Call call)
		{
			Account account = call.Account;
			List<Response.Mail> mails = Mails(account);
			List<Response.Mail> received;
			if (call.Request.receive_mail_all)
			{
				received = mails.FindAll(m => !IsSelectTicket(m));
			}
			else
			{
				received = mails.FindAll(m => m.mail_id == call.Request.mail_id);
				if (received.Count == 0)
				{
					call.Fail(ErrorCode.kNotExistMail);
					return;
				}
			}

			List<Response.Reward> rewards = new List<Response.Reward>();
			foreach (Response.Mail mail in received)
			{
				for (int i = 0; i < mail.item_type.Count && i < mail.item_value.Count; i++)
				{
					List<Response.Reward> given = MailItem(call, mail.item_type[i], mail.item_value[i]);
					if (given == null)
					{
						return;
					}
					rewards.AddRange(given);
				}
			}
			foreach (Response.Mail mail in received)
			{
				mails.Remove(mail);
			}
			call.Response.rewards = rewards;
		}

		// Creature and CreatureItem mails carry the table row (the reward's value is that row, as the mail shows it),
		// a selection ticket the 521_Shop row of the ticket (the pick comes with the request), the rest an amount.
		static List<Response.Reward> MailItem(Call call, int type, int value)
		{
			Account account = call.Account;
			switch ((ItemType)type)
			{
				case ItemType.Creature:
				case ItemType.CreatureItem:
				{
					List<Response.Reward> given = account.Give(type, value, 1);
					given.ForEach(r => r.value = value);
					return given;
				}

				case ItemType.SelectTicketCreature:
				case ItemType.SelectTicketItem:
				{
					bool isCreature = type == (int)ItemType.SelectTicketCreature;
					int pick = isCreature ? call.Request.select_ticket_creature_id : call.Request.select_ticket_item_id;
					int ticketNo = Tables.Int("521_Shop", value, "itemIndex");
					string table = isCreature ? "541_SelectTicketCreature" : "542_SelectTicketItem";
					bool isCandidate = false;
					for (int i = 1; i <= 50 && !isCandidate; i++)
					{
						isCandidate = pick > 0 && Tables.Int(table, ticketNo, "getItemNoList" + i) == pick;
					}
					if (!isCandidate)
					{
						call.Fail(ErrorCode.kCannotReceiveMail);
						return null;
					}
					List<Response.Reward> given = account.Give(isCreature ? (int)ItemType.Creature : (int)ItemType.CreatureItem, pick, 1);
					given.ForEach(r =>
					{
						r.type = type;
						r.value = pick;
					});
					return given;
				}

				default:
					return account.Give(type, 0, value);
			}
		}

		// ------------------------------------------------------------ friends

		const int MaxFriendCount = 30;     // the friend screens show "n/30"

		static List<Friend> Friends(Account account)
		{
			return account.Get("friends", new List<Friend>());
		}

		static List<int> Ids(Account account, string key)
		{
			return account.Get(key, new List<int>());
		}

		static List<Response.FriendInfo> FriendInfos(Account account, IEnumerable<int> userIds)
		{
			List<Response.FriendInfo> infos = new List<Response.FriendInfo>();
			foreach (int id in userIds)
			{
				OtherUser user = Users.Find(account, id);
				Response.UserInfo ranked = (user == null) ? PvPCommands.RankedUserInfo(account, id) : null;
				if (user != null)
				{
					infos.Add(Users.FriendInfo(account, user, 0));
				}
				else if (ranked != null)
				{
					// a player of the rankings (Data/pvp.json), asked from his user info
					infos.Add(new Response.FriendInfo { user_id = ranked.user_id, nickname = ranked.nickname, rank = ranked.rank, league = ranked.league,
						leader_creature_data_id = ranked.leader_creature_data_id, guild_name = ranked.guild_name, guild_mark = ranked.guild_mark });
				}
			}
			return infos;
		}

		[Command(ServerKind.Game, C2S_Command.GET_FRIENDS)]
		static void GetFriends(Call call)
		{
			List<Response.FriendInfo> infos = new List<Response.FriendInfo>();
			foreach (Friend friend in Friends(call.Account))
			{
				OtherUser user = Users.Find(call.Account, friend.user_id);
				if (user != null)
				{
					infos.Add(Users.FriendInfo(call.Account, user, friend.present_time));
				}
			}
			call.Response.friend_info_list = infos;
		}

		/// <summary> players who are neither friends nor asked, nor asking; each call counts </summary>
		[Command(ServerKind.Game, C2S_Command.GET_RECOMMEND_FRIENDS)]
		static void GetRecommendFriends(Call call)
		{
			Account account = call.Account;
			int max = Tables.Int("102_InitData", 1, "recommendFriendShowUpMaxCount", 10);
			call.Response.friend_info_list = FriendInfos(account, Strangers(account).Take(max));
			call.Response.recommend_friend_request_count = call.Request.recommend_friend_request_count + 1;
		}

		static IEnumerable<int> Strangers(Account account)
		{
			List<Friend> friends = Friends(account);
			List<int> sent = Ids(account, "friend_requests_sent");
			List<int> received = Ids(account, "friend_requests_received");
			return Users.All(account).Select(u => u.user_id)
				.Where(id => !friends.Exists(f => f.user_id == id) && !sent.Contains(id) && !received.Contains(id));
		}

		/// <summary> the players of that nickname (none for a name nobody has) </summary>
		[Command(ServerKind.Game, C2S_Command.SEARCH_FRIEND)]
		static void SearchFriend(Call call)
		{
			string name = (call.Request.search_friend_nickname ?? string.Empty).Trim();
			if (name.Length == 0)
			{
				call.Fail(ErrorCode.kEmptySearchNickname);
				return;
			}
			call.Response.friend_info_list = FriendInfos(call.Account,
				Users.All(call.Account).Where(u => u.nickname == name).Select(u => u.user_id));
		}

		[Command(ServerKind.Game, C2S_Command.REQUEST_FRIEND)]
		static void RequestFriend(Call call)
		{
			Account account = call.Account;
			int userId = call.Request.user_id;
			List<int> sent = Ids(account, "friend_requests_sent");
			if (Users.Find(account, userId) == null && PvPCommands.RankedUserInfo(account, userId) == null)
			{
				call.Fail(ErrorCode.kInvalidUserId);
				return;
			}
			if (Friends(account).Exists(f => f.user_id == userId))
			{
				call.Fail(ErrorCode.kAlreadyFriendUser);
				return;
			}
			if (sent.Contains(userId))
			{
				call.Fail(ErrorCode.kAlreadyRequestFriend);
				return;
			}
			if (sent.Count >= Tables.Int("102_InitData", 1, "requestMakeAFriendCount", 20))
			{
				call.Fail(ErrorCode.kRequestFriendFull);
				return;
			}
			sent.Add(userId);
			account.Set("friend_requests_sent", sent);
		}

		[Command(ServerKind.Game, C2S_Command.GET_REQUEST_FRIEND_LIST)]
		static void GetRequestFriendList(Call call)
		{
			call.Response.friend_info_list = FriendInfos(call.Account, Ids(call.Account, "friend_requests_sent"));
		}

		[Command(ServerKind.Game, C2S_Command.DELETE_REQUEST_FRIEND)]
		static void DeleteRequestFriend(Call call)
		{
			List<int> sent = Ids(call.Account, "friend_requests_sent");
			if (!sent.Remove(call.Request.user_id))
			{
				call.Fail(ErrorCode.kNoExistResponseFriendList);
				return;
			}
			call.Account.Set("friend_requests_sent", sent);
		}

		[Command(ServerKind.Game, C2S_Command.ALL_DELETE_REQUEST_LIST)]
		static void AllDeleteRequestList(Call call)
		{
			call.Account.Set("friend_requests_sent", new List<int>());
		}

		[Command(ServerKind.Game, C2S_Command.GET_RESPONSE_FRIEND_LIST)]
		static void GetResponseFriendList(Call call)
		{
			call.Response.friend_info_list = FriendInfos(call.Account, Ids(call.Account, "friend_requests_received"));
		}

		[Command(ServerKind.Game, C2S_Command.RESPONSE_FRIEND_ACCEPT)]
		static void ResponseFriendAccept(Call call)
		{
			Account account = call.Account;
			List<int> received = Ids(account, "friend_requests_received");
			List<Friend> friends = Friends(account);
			if (!received.Contains(call.Request.user_id))
			{
				call.Fail(ErrorCode.kNoExistResponseFriendList);
				return;
			}
			if (friends.Count >= MaxFriendCount)
			{
				call.Fail(ErrorCode.kFriendFull);
				return;
			}
			received.Remove(call.Request.user_id);
			friends.Add(new Friend { user_id = call.Request.user_id });
			account.Set("friend_requests_received", received);
			account.Set("friends", friends);
		}

		[Command(ServerKind.Game, C2S_Command.RESPONSE_FRIEND_REJECT)]
		static void ResponseFriendReject(Call call)
		{
			List<int> received = Ids(call.Account, "friend_requests_received");
			if (!received.Remove(call.Request.user_id))
			{
				call.Fail(ErrorCode.kNoExistResponseFriendList);
				return;
			}
			call.Account.Set("friend_requests_received", received);
		}

		[Command(ServerKind.Game, C2S_Command.ALL_DELETE_RESPONSE_LIST)]
		static void AllDeleteResponseList(Call call)
		{
			call.Account.Set("friend_requests_received", new List<int>());
		}

		[Command(ServerKind.Game, C2S_Command.DELETE_FRIEND)]
		static void DeleteFriend(Call call)
		{
			List<Friend> friends = Friends(call.Account);
			if (friends.RemoveAll(f => f.user_id == call.Request.user_id) == 0)
			{
				call.Fail(ErrorCode.kNoFriend);
				return;
			}
			call.Account.Set("friends", friends);
		}

		// a friend takes a gift when he had none yet or the last one is friendPresentResetTime (102_InitData) old
		static bool CanPresent(Friend friend)
		{
			return friend.present_time <= 0 || friend.present_time >= Tables.Int("102_InitData", 1, "friendPresentResetTime", 0);
		}

		[Command(ServerKind.Game, C2S_Command.PRESENT_FRIEND)]
		static void PresentFriend(Call call)
		{
			List<Friend> friends = Friends(call.Account);
			Friend friend = friends.Find(f => f.user_id == call.Request.user_id);
			if (friend == null)
			{
				call.Fail(ErrorCode.kNoFriend);
				return;
			}
			if (!CanPresent(friend))
			{
				call.Fail(ErrorCode.kCannotPresentFriend);
				return;
			}
			friend.present_time = 1;
			call.Account.Set("friends", friends);
		}

		[Command(ServerKind.Game, C2S_Command.ALL_PRESENT_FRIEND)]
		static void AllPresentFriend(Call call)
		{
			List<Friend> friends = Friends(call.Account);
			foreach (Friend friend in friends.Where(CanPresent))
			{
				friend.present_time = 1;
			}
			call.Account.Set("friends", friends);
		}

		// ------------------------------------------------------------ achievements

		[Command(ServerKind.Game, C2S_Command.GET_ACHIEVEMENT_PROGRESS)]
		static void GetAchievementProgress(Call call)
		{
			call.Response.achievement_progress = call.Account.State.achievement_progress ?? new List<Response.Achievement>();
		}

		/// <summary>
		/// the reward of the achievement of that function at its tier (191_Achievement row): its gems; the progress
		/// moves to the linked tier, or ends (value -1) at the last one
		/// </summary>
		[Command(ServerKind.Game, C2S_Command.RECEIVE_ACHIEVEMENT_REWARD)]
		static void ReceiveAchievementReward(Call call)
		{
			Account account = call.Account;
			List<Response.Achievement> progress = account.State.achievement_progress ?? new List<Response.Achievement>();
			Response.Achievement achievement = progress.Find(a => a.func_no == call.Request.achieve_func);
			if (achievement == null)
			{
				call.Fail(ErrorCode.kInvalidAchieveFunc);
				return;
			}
			int goal = Tables.Int("191_Achievement", achievement.tier, "value");
			if (achievement.value < 0 || achievement.value < goal)
			{
				call.Fail(ErrorCode.kNotAchieve);
				return;
			}
			account.Give((int)ItemType.Gem, 0, Tables.Int("191_Achievement", achievement.tier, "acheiveRewardGem", 0));
			int next = Tables.Int("191_Achievement", achievement.tier, "linkedAchieveNo");
			if (next > 0 && Tables.Rows("191_Achievement").ContainsKey(next))
			{
				achievement.tier = next;
			}
			else
			{
				achievement.value = -1;
			}
			call.Response.server_gem = account.MyInfo.gem;
		}

		// ------------------------------------------------------------ quests

		/// <summary> every currency of the account, as the quest rewards answer them </summary>
		public static void ServerValues(Account account, Response r)
		{
			Response.MyInfo info = account.MyInfo;
			r.server_gold = info.gold;
			r.server_gem = info.gem;
			r.server_cp = info.creature_point;
			r.server_ap = info.action_point;
			r.server_bp = info.battle_point;
			r.server_sweep_ticket = info.sweep_ticket;
			r.server_guild_point = info.guild_point;
			r.server_token = info.token;
			r.server_raid_point = info.raid_point;
			r.server_crystal = info.crystal;
			r.server_advent_point = info.advent_point;
		}

		/// <summary> a reward of the tables' form (type, row, amount) </summary>
		public static List<Response.Reward> Reward(Account account, int type, int no, int amount)
		{
			if (type <= 0 || amount <= 0)
			{
				return new List<Response.Reward>();
			}
			return account.Give(type, no, amount);
		}

		/// <summary>
		/// the guide mission of that row (197_MainQuest) whose reward is due (state 4: its end dialogue was seen):
		/// its rewards; the mission moves to the linked row (state 1), or ends
		/// </summary>
		[Command(ServerKind.Game, C2S_Command.RECEIVE_MAIN_QUEST_REWARD)]
		static void ReceiveMainQuestReward(Call call)
		{
			Account account = call.Account;
			Response state = account.State;
			int tier = call.Request.quest_func;
			if (tier <= 0)
			{
				call.Fail(ErrorCode.kInvalidQuestFunc);
				return;
			}
			int linked = Tables.Int("197_MainQuest", tier, "linkedQuestNo");
			if (state.main_quest_progress != null && state.main_quest_progress.tier == tier)
			{
				if (!GiveMainQuest(call, state.main_quest_state, tier))
				{
					return;
				}
				state.main_quest_state = linked > 0 ? 1 : 0;
				state.main_quest_progress = new Response.Achievement { func_no = state.main_quest_progress.func_no, tier = linked, value = 0 };
			}
			else if (state.sub_quest_progress != null && state.sub_quest_progress.tier == tier)
			{
				if (!GiveMainQuest(call, state.sub_quest_state, tier))
				{
					return;
				}
				state.sub_quest_state = linked > 0 ? 1 : 0;
				state.sub_quest_progress = new Response.Achievement { func_no = state.sub_quest_progress.func_no, tier = linked, value = 0 };
			}
			else if (state.contents_quest_progress != null && state.contents_quest_progress.tier == tier)
			{
				if (!GiveMainQuest(call, state.contents_quest_state, tier))
				{
					return;
				}
				state.contents_quest_state = linked > 0 ? 1 : 0;
				state.contents_quest_progress = new Response.Achievement { func_no = state.contents_quest_progress.func_no, tier = linked, value = 0 };
			}
			else
			{
				call.Fail(ErrorCode.kInvalidQuestFunc);
			}
		}

		/// <summary>
		/// GET_MAIN_QUEST_PROGRESS with quest_func (MainUIView.GuideDialogComplete): the guide mission of that row has
		/// had its dialogue, its start (state 1) puts it under way (2), its end (3) makes its reward due (4)
		/// </summary>
		public static void SeeGuideDialog(Call call)
		{
			Response state = call.Account.State;
			int tier = call.Request.quest_func;
			if (tier <= 0)
			{
				return;
			}
			if (state.main_quest_progress != null && state.main_quest_progress.tier == tier)
			{
				state.main_quest_state = DialogSeen(state.main_quest_state);
			}
			else if (state.sub_quest_progress != null && state.sub_quest_progress.tier == tier)
			{
				state.sub_quest_state = DialogSeen(state.sub_quest_state);
			}
			else if (state.contents_quest_progress != null && state.contents_quest_progress.tier == tier)
			{
				state.contents_quest_state = DialogSeen(state.contents_quest_state);
			}
		}

		static int DialogSeen(int questState)
		{
			return (questState == 1 || questState == 3) ? questState + 1 : questState;
		}

		static bool GiveMainQuest(Call call, int questState, int tier)
		{
			if (questState < 3)
			{
				call.Fail(ErrorCode.kInCompleteQuest);
				return false;
			}
			List<Response.Reward> rewards = new List<Response.Reward>();
			for (int i = 1; i <= 4; i++)
			{
				rewards.AddRange(Reward(call.Account, Tables.Int("197_MainQuest", tier, "questRewardTypeList" + i),
					Tables.Int("197_MainQuest", tier, "questRewardNoList" + i, 0), Tables.Int("197_MainQuest", tier, "questRewardAmountList" + i, 0)));
			}
			call.Response.rewards = rewards;
			ServerValues(call.Account, call.Response);
			return true;
		}

		[Command(ServerKind.Game, C2S_Command.GET_QUEST_PROGRESS)]
		static void GetQuestProgress(Call call)
		{
			Response state = call.Account.State;
			call.Response.quest_progress = state.quest_progress ?? new List<Response.Achievement>();
			call.Response.received_quest_achievement_rewards = state.received_quest_achievement_rewards ?? new List<int>();
		}

		const int DailyQuestCount = 16;     // DailyQuestFunction.DailyQuestCount: the rewards for a number of daily quests done

		/// <summary>
		/// quest_func is a daily quest's function (its reward, once it is done) or a 194_DailyQuest row of the
		/// "daily quests done" kind (the reward for that many done quests, once)
		/// </summary>
		[Command(ServerKind.Game, C2S_Command.RECEIVE_QUEST_REWARD)]
		static void ReceiveQuestReward(Call call)
		{
			Account account = call.Account;
			Response state = account.State;
			List<Response.Achievement> progress = state.quest_progress ?? new List<Response.Achievement>();
			int row;
			Response.Achievement quest = progress.Find(q => q.func_no == call.Request.quest_func && q.tier > 0);
			if (quest != null)
			{
				row = quest.tier;
				if (quest.value < 0 || quest.value < Tables.Int("194_DailyQuest", row, "functionValue"))
				{
					call.Fail(ErrorCode.kInCompleteQuest);
					return;
				}
				quest.value = -1;
			}
			else
			{
				row = call.Request.quest_func;
				if (Tables.Int("194_DailyQuest", row, "questFunction") != DailyQuestCount)
				{
					call.Fail(ErrorCode.kInvalidQuestFunc);
					return;
				}
				if (state.received_quest_achievement_rewards == null)
				{
					state.received_quest_achievement_rewards = new List<int>();
				}
				int done = progress.Count(q => q.tier > 0 && (q.value == -1 || q.value >= Tables.Int("194_DailyQuest", q.tier, "functionValue")));
				if (done < Tables.Int("194_DailyQuest", row, "functionValue") || state.received_quest_achievement_rewards.Contains(row))
				{
					call.Fail(ErrorCode.kInCompleteQuest);
					return;
				}
				state.received_quest_achievement_rewards.Add(row);
			}
			call.Response.rewards = Reward(account, Tables.Int("194_DailyQuest", row, "rewardType"),
				Tables.Int("194_DailyQuest", row, "rewardNo", 0), Tables.Int("194_DailyQuest", row, "rewardAmount", 0));
			ServerValues(account, call.Response);
		}

		[Command(ServerKind.Game, C2S_Command.GET_EVENT_QUEST_PROGRESS)]
		static void GetEventQuestProgress(Call call)
		{
			call.Response.event_quest_progress = call.Account.State.event_quest_progress ?? new List<Response.EventQuest>();
		}

		/// <summary> the reward of the event quest of that event_seq (195_EventQuest row = its tier), once it is done </summary>
		[Command(ServerKind.Game, C2S_Command.RECEIVE_EVENT_QUEST_REWARD)]
		static void ReceiveEventQuestReward(Call call)
		{
			Account account = call.Account;
			List<Response.EventQuest> progress = account.State.event_quest_progress ?? new List<Response.EventQuest>();
			Response.EventQuest quest = progress.Find(q => q.event_seq == call.Request.event_seq);
			if (quest == null)
			{
				call.Fail(ErrorCode.kInvalidQuestFunc);
				return;
			}
			if (quest.value < 0 || quest.value < Tables.Int("195_EventQuest", quest.tier, "functionValue"))
			{
				call.Fail(ErrorCode.kInCompleteQuest);
				return;
			}
			quest.value = -1;
			call.Response.rewards = Reward(account, Tables.Int("195_EventQuest", quest.tier, "rewardType"),
				Tables.Int("195_EventQuest", quest.tier, "rewardNo", 0), Tables.Int("195_EventQuest", quest.tier, "rewardAmount", 0));
			ServerValues(account, call.Response);
		}

		// ------------------------------------------------------------ special quests (the special achievement event)

		[Command(ServerKind.Game, C2S_Command.GET_SPECIAL_ACHIEVE_EVENT_INFO)]
		static void GetSpecialAchieveEventInfo(Call call)
		{
			if (call.Account.State.special_achieve_event_info == null)
			{
				call.Fail(ErrorCode.kNoExistSpecialAchieveEvent);
				return;
			}
			call.Response.special_achieve_event_info = call.Account.State.special_achieve_event_info;
		}

		/// <summary>
		/// the reward of a tier whose missions are all done (special_achieve_event_reward_tier_no), or with
		/// receive_special_achieve_event_complete_reward the event's own reward once every tier's is taken; once each
		/// </summary>
		[Command(ServerKind.Game, C2S_Command.RECEIVE_SPECIAL_ACHIEVE_EVENT_REWARD)]
		static void ReceiveSpecialAchieveEventReward(Call call)
		{
			Account account = call.Account;
			Response.SpecialAchieveEventInfo info = account.State.special_achieve_event_info;
			if (info == null)
			{
				call.Fail(ErrorCode.kNoExistSpecialAchieveEvent);
				return;
			}
			List<Response.EventReward> rewards;
			if (call.Request.receive_special_achieve_event_complete_reward)
			{
				if (info.receive_complete_reward || info.complete_reward == null || info.tier_list.Exists(t => !t.receive_reward))
				{
					call.Fail(ErrorCode.kCannotReceiveSpecialAchieveEvent);
					return;
				}
				info.receive_complete_reward = true;
				rewards = new List<Response.EventReward> { info.complete_reward };
			}
			else
			{
				Response.SpecialAchieveEventInfo.TierInfo tier = info.tier_list.Find(t => t.tier == call.Request.special_achieve_event_reward_tier_no);
				if (tier == null || tier.receive_reward)
				{
					call.Fail(ErrorCode.kCannotReceiveSpecialAchieveEvent);
					return;
				}
				for (int i = 0; i < tier.achieve_type.Count; i++)
				{
					if (i >= tier.achieve_count.Count || tier.achieve_count[i] < tier.max_achieve_count[i])
					{
						call.Fail(ErrorCode.kCannotReceiveSpecialAchieveEvent);
						return;
					}
				}
				tier.receive_reward = true;
				rewards = tier.reward_list;
			}
			// the totals before the rewards (PurchaseEventPopup takes them, then adds the rewards); the event's rewards: a
			// creature or item of that row (a creature at item_sub_value's level), else an amount
			ServerValues(account, call.Response);
			call.Response.rewards = new List<Response.Reward>();
			foreach (Response.EventReward reward in rewards)
			{
				bool isRow = reward.item_type == (int)ItemType.Creature || reward.item_type == (int)ItemType.CreatureItem;
				List<Response.Reward> given = Reward(account, reward.item_type, isRow ? reward.item_value : 0, isRow ? 1 : reward.item_value);
				if (reward.item_type == (int)ItemType.Creature && reward.item_sub_value > 0)
				{
					given.ForEach(r => r.creature.level = reward.item_sub_value);
				}
				call.Response.rewards.AddRange(given);
			}
		}
	}
}
