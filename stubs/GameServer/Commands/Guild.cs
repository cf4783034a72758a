// Stand-in servers, commands of the guild: the list, search, joining, creating and leaving, the guild's own screens
// (notice, attendance, members and their levels, settings, gold donation, ranking, activity log, abilities, guild
// quests) and the creature-upgrade requests of its members.
// The account's guild is the Response field my_guild_info (GET_MY_GUILD_INFO answers it, Loading.cs); the other
// guilds are the server data "guilds", their members the "users" (Social.cs) of that guild_id.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
	using creatures;
	using ItemType = Creatures.ItemType;

	public static class Guilds
	{
		public const int Master = 1, Officer = 2, Normal = 3, Kickout = 4;     // Creatures.GuildMemberLevel

		/// <summary> the account's guild, null outside one </summary>
		public static Response.GuildInfo Mine(Account account)
		{
			return account.MyInfo.guild_id > 0 ? account.State.my_guild_info : null;
		}

		public static List<Response.GuildInfo> Others(Account account)
		{
			return account.Get("guilds", new List<Response.GuildInfo>());
		}

		public static void SaveOthers(Account account, List<Response.GuildInfo> guilds)
		{
			account.Set("guilds", guilds);
		}

		public static Response.GuildInfo Find(Account account, int guildId)
		{
			if (guildId <= 0)
			{
				return null;
			}
			Response.GuildInfo mine = Mine(account);
			if (mine != null && mine.guild_id == guildId)
			{
				return mine;
			}
			return Others(account).Find(g => g.guild_id == guildId);
		}

		public static List<Response.GuildInfo> All(Account account)
		{
			List<Response.GuildInfo> all = Others(account);
			if (Mine(account) != null)
			{
				all.Add(Mine(account));
			}
			return all;
		}

		/// <summary> the account's guild with the account's nickname where he is its master (the nickname comes later than the seed) </summary>
		public static void NameMaster(Account account)
		{
			Response.GuildInfo mine = Mine(account);
			if (mine != null && mine.master_id == account.UserId)
			{
				mine.master_name = account.MyInfo.nickname ?? string.Empty;
			}
		}

		/// <summary> one row of the 330_GuildAuthority table for a member level: may that level do this? </summary>
		public static bool May(int memberLevel, string right)
		{
			foreach (Dictionary<string, string> row in Tables.Rows("330_GuildAuthority").Values)
			{
				if (row["memberLevel"] == memberLevel.ToString())
				{
					return row[right] == "1";
				}
			}
			return false;
		}

		/// <summary>
		/// the account's guild, where the call may act on it; else null and the call answered kNotBelongGuild (outside a
		/// guild) or, where a right is named, kPermissionDenied (the member's level may not do that)
		/// </summary>
		public static Response.GuildInfo MineOrFail(Call call, string right = null)
		{
			Response.GuildInfo mine = Mine(call.Account);
			if (mine == null)
			{
				call.Fail(ErrorCode.kNotBelongGuild);
			}
			else if (right != null && !May(mine.my_member_level, right))
			{
				call.Fail(ErrorCode.kPermissionDenied);
				return null;
			}
			return mine;
		}

		/// <summary> the members of the account's guild, the account among them </summary>
		public static List<Response.OneLineUserInfo> Members(Account account)
		{
			Response.GuildInfo mine = Mine(account);
			List<Response.OneLineUserInfo> members = new List<Response.OneLineUserInfo>();
			if (mine == null)
			{
				return members;
			}
			Response.MyInfo info = account.MyInfo;
			Response.OneLineUserInfo me = new Response.OneLineUserInfo();
			me.user_id = account.UserId;
			me.nickname = info.nickname ?? string.Empty;
			me.rank = info.rank;
			me.league = info.league;
			me.leader_creature_data_id = Users.MyDeck(account)[0].creature_data_id;
			me.guild_member_level = mine.my_member_level;
			me.guild_attended = mine.attended;
			me.gain_guild_exp = account.Get("my_guild_exp", 0L);
			me.donation_gold = mine.donation_gold;
			members.Add(me);
			foreach (OtherUser user in Users.All(account).Where(u => u.guild_id == mine.guild_id))
			{
				Response.OneLineUserInfo member = new Response.OneLineUserInfo();
				member.user_id = user.user_id;
				member.nickname = user.nickname;
				member.rank = user.rank;
				member.league = user.league;
				member.leader_creature_data_id = user.leader_creature_data_id;
				member.guild_member_level = user.guild_member_level;
				member.guild_attended = user.guild_attended;
				member.last_logout_time = user.is_online ? 0 : user.last_logout_time;
				member.gain_guild_exp = user.gain_guild_exp;
				member.donation_gold = user.donation_gold;
				members.Add(member);
			}
			return members;
		}

		/// <summary> the members of another guild, counted again </summary>
		public static int CountOthers(Account account, int guildId)
		{
			return Users.All(account).Count(u => u.guild_id == guildId);
		}

		/// <summary>
		/// a line of the guild's activity log (920_MessageParser row = parsing type, values tab-separated), written by
		/// that member: it also goes to the members' guild chat (NOTIFY_SEND_GUILD_MESSAGE), where the client keeps the
		/// guild's messages by their chat id
		/// </summary>
		public static Response.ChatMessage Log(Call call, int parsingType, int writerId, string writerName, params string[] values)
		{
			Account account = call.Account;
			long chatId = account.Get("last_chat_id", 0L) + 1;
			account.Set("last_chat_id", chatId);
			Response.ChatMessage line = new Response.ChatMessage();
			line.chat_id = chatId;
			line.writer_id = writerId;
			line.writer_name = writerName ?? string.Empty;
			line.parsing_type = parsingType;
			line.parsing_string = string.Join("\t", values);

			// the log shows when (epoch seconds), the chat how long ago (seconds)
			Response push = new Response();
			push.chat_msg = Copy(line);
			call.Server.Push(ServerKind.Game, S2C_Command.NOTIFY_SEND_GUILD_MESSAGE, push);

			line.written_time = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
			List<Response.ChatMessage> log = account.Get("guild_log", new List<Response.ChatMessage>());
			log.Insert(0, line);
			account.Set("guild_log", log);
			return line;
		}

		/// <summary> a line of the log written by the account </summary>
		public static Response.ChatMessage Log(Call call, int parsingType, params string[] values)
		{
			return Log(call, parsingType, call.Account.UserId, call.Account.MyInfo.nickname, values);
		}

		static Response.ChatMessage Copy(Response.ChatMessage message)
		{
			return Newtonsoft.Json.Linq.JToken.FromObject(message).ToObject<Response.ChatMessage>();
		}
	}

	static class GuildCommands
	{
		// ------------------------------------------------------------ list, join, create, leave

		/// <summary> recommended (the guilds one may join), by ranking (all, best first) or by name </summary>
		[Command(ServerKind.Game, C2S_Command.GET_GUILD_LIST)]
		static void GetGuildList(Call call)
		{
			Account account = call.Account;
			Request.SearchGuild search = call.Request.search_guild ?? new Request.SearchGuild();
			int max = Tables.Int("102_InitData", 1, "guildMaxListCount", 20);
			IEnumerable<Response.GuildInfo> list;
			switch (search.type)
			{
				case Request.SearchType.Naming:
					string name = search.like_name ?? string.Empty;
					list = Guilds.All(account).Where(g => g.guild_name.Contains(name));
					break;
				case Request.SearchType.Ranking:
					list = Ranked(account);
					break;
				default:
					list = Guilds.Others(account).Where(g => g.member_count < Tables.Int("300_GuildLevel", g.level, "memberMaxCount", 0));
					break;
			}
			call.Response.guild_list = list.Take(max).ToList();
		}

		static List<Response.GuildInfo> Ranked(Account account)
		{
			return Guilds.All(account).OrderByDescending(g => g.level).ThenByDescending(g => g.exp).ThenBy(g => g.guild_id).ToList();
		}

		[Command(ServerKind.Game, C2S_Command.CREATE_GUILD)]
		static void CreateGuild(Call call)
		{
			Account account = call.Account;
			Response.MyInfo info = account.MyInfo;
			string name = (call.Request.guild_name ?? string.Empty).Trim();
			int cost = Tables.Int("103_InitCost", 1, "guildCreateGold", 0);
			if (Guilds.Mine(account) != null)
			{
				call.Fail(ErrorCode.kAlreadyGuildMember);
				return;
			}
			if (name.Length == 0)
			{
				call.Fail(ErrorCode.kFieldMissing);
				return;
			}
			if (Guilds.All(account).Exists(g => g.guild_name == name))
			{
				call.Fail(ErrorCode.kDuplicatdGuildName);
				return;
			}
			if (info.gold < cost)
			{
				call.Fail(ErrorCode.kInsufficientGold);
				return;
			}
			info.gold -= cost;

			int guildId = Math.Max(account.Get("last_guild_id", 0), Guilds.All(account).Select(g => g.guild_id).DefaultIfEmpty(0).Max()) + 1;
			account.Set("last_guild_id", guildId);
			Response.GuildInfo guild = new Response.GuildInfo();
			guild.guild_id = guildId;
			guild.guild_name = name;
			guild.master_id = account.UserId;
			guild.master_name = info.nickname ?? string.Empty;
			guild.master_league_no = info.league;
			guild.mark = 1;
			guild.auto_joining = true;
			guild.member_count = 1;
			guild.notice = call.Request.changed_guild_notice ?? string.Empty;
			guild.my_member_level = Guilds.Master;
			guild.level = 1;
			guild.ability_slot = new List<int> { 0, 0 };
			guild.last_ability_time = new List<long> { 0, 0 };
			guild.ability_index = new List<int>();
			guild.ability_level = new List<int>();
			guild.chat_list = new List<Response.ChatMessage>();
			guild.modified_chat_list = new List<Response.ChatMessage>();
			Join(account, guild);
			call.Response.guild_id = guildId;
		}

		// the account enters the guild: it is his guild now, and its log starts anew for him
		static void Join(Account account, Response.GuildInfo guild)
		{
			account.MyInfo.guild_id = guild.guild_id;
			account.State.my_guild_info = guild;
			account.Set("guild_log", new List<Response.ChatMessage>());
			account.Set("my_guild_exp", 0L);
		}

		// the account's guild goes back among the others, without him
		static void Leave(Account account)
		{
			Response.GuildInfo guild = Guilds.Mine(account);
			guild.member_count = Guilds.CountOthers(account, guild.guild_id);
			guild.my_member_level = 0;
			guild.attended = false;
			guild.donation_gold = 0;
			if (guild.member_count > 0)
			{
				List<Response.GuildInfo> others = Guilds.Others(account);
				others.Add(guild);
				Guilds.SaveOthers(account, others);
			}
			account.MyInfo.guild_id = 0;
			account.State.my_guild_info = null;
			account.MyInfo.requested_creature_id = 0;
		}

		/// <summary>
		/// a public guild takes the account at once (then NOTIFY_REFRESH_GUILD_MEMBER_LIST: the client fetches its new
		/// guild); a private one keeps the application with its message
		/// </summary>
		[Command(ServerKind.Game, C2S_Command.APPLY_TO_JOINING_GUILD)]
		static void ApplyToJoiningGuild(Call call)
		{
			Account account = call.Account;
			if (Guilds.Mine(account) != null)
			{
				call.Fail(ErrorCode.kAlreadyGuildMember);
				return;
			}
			List<Response.GuildInfo> others = Guilds.Others(account);
			Response.GuildInfo guild = others.Find(g => g.guild_id == call.Request.guild_id);
			if (guild == null)
			{
				call.Fail(ErrorCode.kNotExistGuild);
				return;
			}
			if (guild.member_count >= Tables.Int("300_GuildLevel", guild.level, "memberMaxCount", 0))
			{
				call.Fail(ErrorCode.kGuildMemberFull);
				return;
			}
			if (guild.rank_condition > account.MyInfo.rank || guild.ladder_score_condition > account.MyInfo.ladder_score)
			{
				call.Fail(ErrorCode.kConditionsBelow);
				return;
			}
			if (!guild.auto_joining)
			{
				List<int> applications = account.Get("guild_applications", new List<int>());
				if (!applications.Contains(guild.guild_id))
				{
					applications.Add(guild.guild_id);
				}
				account.Set("guild_applications", applications);
				return;
			}

			others.Remove(guild);
			Guilds.SaveOthers(account, others);
			guild.member_count += 1;
			guild.my_member_level = Guilds.Normal;
			guild.attended = false;
			guild.donation_gold = 0;
			Join(account, guild);
			Guilds.Log(call, 4, account.MyInfo.nickname ?? string.Empty);     // NewJoinedMember

			call.AnswerNow();
			Response push = new Response();
			push.need_reconnection = false;
			call.Server.Push(ServerKind.Game, S2C_Command.NOTIFY_REFRESH_GUILD_MEMBER_LIST, push);
		}

		/// <summary> a join request in the guild chat (chat_id) accepted, or refused with reject </summary>
		[Command(ServerKind.Game, C2S_Command.ACCEPT_GUILD_MEMBER)]
		static void AcceptGuildMember(Call call)
		{
			Account account = call.Account;
			Response.GuildInfo mine = Guilds.MineOrFail(call, "requestListManage");
			if (mine == null)
			{
				return;
			}
			Response.ChatMessage request = mine.modified_chat_list.Find(c => c.chat_id == call.Request.chat_id && c.parsing_type == 10);
			if (request == null)
			{
				call.Fail(ErrorCode.kWrongChatID);
				return;
			}
			mine.modified_chat_list.Remove(request);
			if (call.Request.reject)
			{
				return;
			}
			List<OtherUser> users = Users.All(account);
			OtherUser user = users.Find(u => u.user_id == request.writer_id);
			if (user == null || user.guild_id > 0)
			{
				call.Fail(ErrorCode.kAlreadyGuildMember);
				return;
			}
			if (mine.member_count >= Tables.Int("300_GuildLevel", mine.level, "memberMaxCount", 0))
			{
				call.Fail(ErrorCode.kGuildMemberFull);
				return;
			}
			user.guild_id = mine.guild_id;
			user.guild_member_level = Guilds.Normal;
			Users.Save(account, users);
			mine.member_count += 1;
			Guilds.Log(call, 4, user.nickname);     // NewJoinedMember
		}

		[Command(ServerKind.Game, C2S_Command.LEAVE_GUILD)]
		static void LeaveGuild(Call call)
		{
			Response.GuildInfo mine = Guilds.MineOrFail(call);
			if (mine == null)
			{
				return;
			}
			if (mine.my_member_level == Guilds.Master)
			{
				call.Fail(ErrorCode.kMasterCannotLeave);
				return;
			}
			Guilds.Log(call, 14, call.Account.MyInfo.nickname ?? string.Empty);     // LeaveGuild
			Leave(call.Account);
		}

		/// <summary> the master disbands a guild that has no other member </summary>
		[Command(ServerKind.Game, C2S_Command.DELETE_GUILD)]
		static void DeleteGuild(Call call)
		{
			Account account = call.Account;
			Response.GuildInfo mine = Guilds.MineOrFail(call);
			if (mine == null)
			{
				return;
			}
			if (!Guilds.May(mine.my_member_level, "guildDisband") || Guilds.CountOthers(account, mine.guild_id) > 0)
			{
				call.Fail(ErrorCode.kCannotDeleteGuild);
				return;
			}
			Leave(account);
		}

		// ------------------------------------------------------------ the guild's screens

		[Command(ServerKind.Game, C2S_Command.GET_GUILD_MEMBERS)]
		static void GetGuildMembers(Call call)
		{
			if (Guilds.MineOrFail(call) == null)
			{
				return;
			}
			call.Response.member_list = Guilds.Members(call.Account);
		}

		/// <summary>
		/// today's attendance; when members attended yesterday, the 310_GuildAttendance reward of that many
		/// (the best row reached, its amounts grown by the guild level) comes by mail
		/// </summary>
		[Command(ServerKind.Game, C2S_Command.ATTEND_GUILD)]
		static void AttendGuild(Call call)
		{
			Account account = call.Account;
			Response.GuildInfo mine = Guilds.MineOrFail(call);
			if (mine == null)
			{
				return;
			}
			if (mine.attended)
			{
				call.Fail(ErrorCode.kNotAbleInCurrentState);
				return;
			}
			mine.attended = true;
			mine.attendance_count += 1;
			call.Response.server_guild_exp = mine.exp;

			int rewardRow = -1;
			foreach (KeyValuePair<int, Dictionary<string, string>> row in Tables.Rows("310_GuildAttendance").OrderBy(r => r.Key))
			{
				if (Tables.Int("310_GuildAttendance", row.Key, "attendanceCount") <= mine.last_attendance_count)
				{
					rewardRow = row.Key;
				}
			}
			if (rewardRow < 0)
			{
				return;
			}
			Response.Mail mail = new Response.Mail();
			mail.type = 25;     // GuildAttendanceReward
			mail.title = string.Empty;
			mail.content = string.Empty;
			mail.item_type = new List<int>();
			mail.item_value = new List<int>();
			for (int i = 1; i <= 4; i++)
			{
				int type = Tables.Int("310_GuildAttendance", rewardRow, "rewardTypeList" + i);
				int amount = Tables.Int("310_GuildAttendance", rewardRow, "rewardAmountList" + i, 0)
					+ Tables.Int("310_GuildAttendance", rewardRow, "rewardIncreaseList" + i, 0) * (mine.level - 1);
				if (type > 0 && amount > 0)
				{
					mail.item_type.Add(type);
					mail.item_value.Add(amount);
				}
			}
			SendMail(account, mail);
		}

		/// <summary>
		/// a new mail for the account (newest id); its date is its end (Unix time), the days the client keeps a mail
		/// (MailData._maxKeepingDays) from now: GET_MAIL sends what is left of it
		/// </summary>
		public static void SendMail(Account account, Response.Mail mail)
		{
			mail.date = DateTimeOffset.UtcNow.ToUnixTimeSeconds() + (long)TimeSpan.FromDays(Creatures.MailData._maxKeepingDays).TotalSeconds;
			if (account.State.mails == null)
			{
				account.State.mails = new List<Response.Mail>();
			}
			mail.mail_id = account.State.mails.Select(m => m.mail_id).DefaultIfEmpty(account.Get("last_mail_id", 0L)).Max() + 1;
			account.Set("last_mail_id", mail.mail_id);
			account.State.mails.Add(mail);
		}

		[Command(ServerKind.Game, C2S_Command.CHANGE_GUILD_NOTICE)]
		static void ChangeGuildNotice(Call call)
		{
			Response.GuildInfo mine = Guilds.MineOrFail(call, "makeNotice");
			if (mine == null)
			{
				return;
			}
			mine.notice = call.Request.changed_guild_notice ?? string.Empty;
		}

		/// <summary>
		/// changed_level: 1 the master's place handed over (the account becomes an officer), 2 promoted to officer,
		/// 3 demoted to member, 4 put out of the guild; each as 330_GuildAuthority allows the account's level
		/// </summary>
		[Command(ServerKind.Game, C2S_Command.CHANGE_MEMBER_LEVEL)]
		static void ChangeMemberLevel(Call call)
		{
			Account account = call.Account;
			Response.GuildInfo mine = Guilds.MineOrFail(call);
			if (mine == null)
			{
				return;
			}
			List<OtherUser> users = Users.All(account);
			OtherUser target = users.Find(u => u.user_id == call.Request.user_id && u.guild_id == mine.guild_id);
			if (target == null)
			{
				call.Fail(ErrorCode.kNotMember);
				return;
			}
			int level = call.Request.changed_level;
			string right = level == Guilds.Master ? "memberGiveMaster" : level == Guilds.Kickout ? "memberKicking" : "memberManage";
			if (level < Guilds.Master || level > Guilds.Kickout || !Guilds.May(mine.my_member_level, right)
				|| target.guild_member_level <= mine.my_member_level)
			{
				call.Fail(ErrorCode.kPermissionDenied);
				return;
			}

			switch (level)
			{
				case Guilds.Master:
					target.guild_member_level = Guilds.Master;
					mine.my_member_level = Guilds.Officer;
					mine.master_id = target.user_id;
					mine.master_name = target.nickname;
					mine.master_league_no = target.league;
					Guilds.Log(call, 5, target.user_id, target.nickname, target.nickname);     // ChangeGuildMaster (its writer is the new master)
					break;
				case Guilds.Kickout:
					target.guild_id = 0;
					target.guild_member_level = 0;
					target.guild_attended = false;
					mine.member_count -= 1;
					Guilds.Log(call, 17, target.nickname);     // KickOutMember
					break;
				default:
					Guilds.Log(call, level < target.guild_member_level ? 15 : 16, target.nickname, level.ToString());     // level up / down
					target.guild_member_level = level;
					break;
			}
			Users.Save(account, users);
		}

		[Command(ServerKind.Game, C2S_Command.CHANGE_GUILD_SETTING)]
		static void ChangeGuildSetting(Call call)
		{
			Response.GuildInfo mine = Guilds.MineOrFail(call, "guildSetting");
			if (mine == null)
			{
				return;
			}
			Request.ChangedGuildSetting setting = call.Request.changed_guild_setting;
			if (setting == null)
			{
				call.Fail(ErrorCode.kFieldMissing);
				return;
			}
			mine.mark = setting.guild_mark;
			mine.auto_joining = setting.auto_joining;
			mine.rank_condition = setting.rank_condition;
			mine.ladder_score_condition = setting.ladder_score_condition;
		}

		/// <summary> gold from the account to the guild's vault: 302_GuildDonate row gold_index, within the vault's room </summary>
		[Command(ServerKind.Game, C2S_Command.DONATE_GOLD)]
		static void DonateGold(Call call)
		{
			Account account = call.Account;
			Response.GuildInfo mine = Guilds.MineOrFail(call);
			if (mine == null)
			{
				return;
			}
			int gold = Tables.Int("302_GuildDonate", call.Request.gold_index, "donateGolds");
			if (gold <= 0)
			{
				call.Fail(ErrorCode.kInvalidIndex);
				return;
			}
			if (account.MyInfo.gold < gold)
			{
				call.Fail(ErrorCode.kInsufficientGold);
				return;
			}
			if (mine.gold + gold > Tables.Int("300_GuildLevel", mine.level, "valutCapacity", 0))
			{
				call.Fail(ErrorCode.kCannotDonate);
				return;
			}
			account.MyInfo.gold -= gold;
			mine.gold += gold;
			mine.donation_gold += gold;
			Guilds.Log(call, 49, account.MyInfo.nickname ?? string.Empty, gold.ToString());     // AcquiredPrivateGuildGold
			call.Response.server_gold = account.MyInfo.gold;
			call.Response.server_guild_gold = mine.gold;
			call.Response.donation_gold = mine.donation_gold;
		}

		[Command(ServerKind.Game, C2S_Command.GET_GUILD_RANKING)]
		static void GetGuildRanking(Call call)
		{
			Account account = call.Account;
			List<Response.GuildInfo> ranked = Ranked(account);
			List<Response.GuildRankInfo> list = new List<Response.GuildRankInfo>();
			foreach (Response.GuildInfo guild in ranked.Take(Tables.Int("102_InitData", 1, "guildMaxListCount", 20)))
			{
				Response.GuildRankInfo rank = new Response.GuildRankInfo();
				rank.guild_id = guild.guild_id;
				rank.guild_name = guild.guild_name;
				rank.guild_mark = guild.mark;
				rank.guild_level = guild.level;
				rank.guild_ability = new List<int>(guild.ability_slot);
				rank.master_name = guild.master_name;
				rank.auto_joining = guild.auto_joining;
				rank.member_count = guild.member_count;
				list.Add(rank);
			}
			call.Response.guild_rank_list = list;
			Response.GuildInfo mine = Guilds.Mine(account);
			call.Response.my_guild_rank = (mine != null) ? ranked.FindIndex(g => g.guild_id == mine.guild_id) + 1 : 0;
		}

		/// <summary> the log lines of that kind (920_MessageParser historyRemainType) newer than chat_id, newest first </summary>
		[Command(ServerKind.Game, C2S_Command.GET_ACTIVITY_LOG)]
		static void GetActivityLog(Call call)
		{
			Account account = call.Account;
			if (Guilds.MineOrFail(call) == null)
			{
				return;
			}
			int max = Tables.Int("102_InitData", 1, "guildMaxLogListCount", 50);
			call.Response.guild_log_list = account.Get("guild_log", new List<Response.ChatMessage>())
				.Where(l => l.chat_id > call.Request.chat_id
					&& Tables.Int("920_MessageParser", l.parsing_type, "historyRemainType") == call.Request.log_remain_type)
				.Take(max).ToList();
		}

		// ------------------------------------------------------------ abilities

		static int MaxAbilityLevel(int abilityIndex)
		{
			int type = Tables.Int("340_GuildAbility", abilityIndex, "abilityType");
			int skill = Tables.Int("340_GuildAbility", abilityIndex, "guildAbilityIndex");
			return (type == 1 || type == 2)
				? Tables.Int("120_CreatureSkill", skill, "maxSkillLevel", 0)
				: Tables.Int("341_GuildAssistAbility", skill, "maxSkillLevel", 0);
		}

		/// <summary>
		/// learns an ability or raises it a level: its 340_GuildAbility cost for that level from the guild's gold,
		/// up to the guild's level and the ability's highest level
		/// </summary>
		[Command(ServerKind.Game, C2S_Command.LEVEL_UP_ABILITY)]
		static void LevelUpAbility(Call call)
		{
			Account account = call.Account;
			Response.GuildInfo mine = Guilds.MineOrFail(call, "guildAbilityUp");
			if (mine == null)
			{
				return;
			}
			int abilityIndex = call.Request.ability_index;
			if (!Tables.Rows("340_GuildAbility").ContainsKey(abilityIndex))
			{
				call.Fail(ErrorCode.kInvalidIndex);
				return;
			}
			int slot = mine.ability_index.IndexOf(abilityIndex);
			int level = slot < 0 ? 0 : mine.ability_level[slot];
			int cost = Tables.Int("340_GuildAbility", abilityIndex, "abilityConsumeGoldList" + (level + 1));
			if (level == 0 && Tables.Int("340_GuildAbility", abilityIndex, "openAbilityLevel", 0) > mine.level
				|| level + 1 > mine.level || level + 1 > MaxAbilityLevel(abilityIndex) || cost < 0)
			{
				call.Fail(ErrorCode.kCannotLevelup);
				return;
			}
			if (mine.gold < cost)
			{
				call.Fail(ErrorCode.kInsufficientGold);
				return;
			}
			mine.gold -= cost;
			if (slot < 0)
			{
				mine.ability_index.Add(abilityIndex);
				mine.ability_level.Add(1);
			}
			else
			{
				mine.ability_level[slot] = level + 1;
			}
			Guilds.Log(call, 46, abilityIndex.ToString(), (level + 1).ToString());     // LearnGuildAbility
			call.Response.server_guild_gold = mine.gold;
			call.Response.ability_index = new List<int>(mine.ability_index);
			call.Response.ability_level = new List<int>(mine.ability_level);
		}

		/// <summary>
		/// puts a learned attack or defence ability in slot ability_slot_no: the guild level's change cost
		/// (300_GuildLevel); the slot then waits changeAbilityCooltime (103_InitCost) before the next change
		/// </summary>
		[Command(ServerKind.Game, C2S_Command.CHANGE_GUILD_ABILITY)]
		static void ChangeGuildAbility(Call call)
		{
			Account account = call.Account;
			Response.GuildInfo mine = Guilds.MineOrFail(call, "guildAbilityUp");
			if (mine == null)
			{
				return;
			}
			int slotNo = call.Request.ability_slot_no;
			int abilityIndex = call.Request.ability_index;
			int type = Tables.Int("340_GuildAbility", abilityIndex, "abilityType");
			if (slotNo < 0 || slotNo >= mine.ability_slot.Count || (type != 1 && type != 2)
				|| !mine.ability_index.Contains(abilityIndex) || mine.ability_slot.Contains(abilityIndex))
			{
				call.Fail(ErrorCode.kInvalidIndex);
				return;
			}
			if (mine.ability_slot[slotNo] > 0 && mine.last_ability_time[slotNo] > 0)
			{
				call.Fail(ErrorCode.kNotAbleInCurrentState);
				return;
			}
			int cost = Tables.Int("300_GuildLevel", mine.level, "guildAbilityChangeGold", 0);
			if (mine.gold < cost)
			{
				call.Fail(ErrorCode.kInsufficientGold);
				return;
			}
			mine.gold -= cost;
			mine.ability_slot[slotNo] = abilityIndex;
			mine.last_ability_time[slotNo] = Tables.Int("103_InitCost", 1, "changeAbilityCooltime", 0);
			Guilds.Log(call, 47, abilityIndex.ToString());     // ChangeGuildAbility
			call.Response.server_guild_gold = mine.gold;
			call.Response.ability_slot = new List<int>(mine.ability_slot);
			call.Response.last_ability_time = new List<long>(mine.last_ability_time);
		}

		// ------------------------------------------------------------ creature-upgrade requests

		// MessageParsingType.SupportRequest: a request in the guild chat. The requests (and join requests) of a guild go
		// out in GuildInfo.modified_chat_list: the client replaces its requests with that list (StorageUser.SetGuildData)
		const int SupportRequest = 19;

		static Response.ChatMessage MyRequest(Account account)
		{
			Response.GuildInfo mine = Guilds.Mine(account);
			return (mine != null) ? mine.modified_chat_list.Find(c => c.parsing_type == SupportRequest && c.writer_id == account.UserId) : null;
		}

		/// <summary>
		/// one of the account's creatures asked to be upgraded by the guild: a request line in the guild chat
		/// (NOTIFY_SEND_GUILD_MESSAGE to the members), then guildEnforceRequestCooldown (102_InitData) before the next
		/// </summary>
		[Command(ServerKind.Game, C2S_Command.REQUEST_CREATURE_UPGRADE)]
		static void RequestCreatureUpgrade(Call call)
		{
			Account account = call.Account;
			Response.GuildInfo mine = Guilds.MineOrFail(call);
			if (mine == null)
			{
				return;
			}
			Creature creature = account.State.creature_list.Find(c => c.creature_id == call.Request.creature_id);
			if (creature == null)
			{
				call.Fail(ErrorCode.kInvalidCreatureIndex);
				return;
			}
			long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
			if (account.MyInfo.requested_creature_id > 0 || account.Get("request_cooldown_until", 0L) > now)
			{
				call.Fail(ErrorCode.kCannotRequestUpgrade);
				return;
			}
			int cooldown = Tables.Int("102_InitData", 1, "guildEnforceRequestCooldown", 0);
			account.Set("request_cooldown_until", now + cooldown);
			account.Set("received_support_creatures", new List<Creature>());
			account.MyInfo.requested_creature_id = creature.creature_id;
			account.MyInfo.requested_creature_time = cooldown;

			long chatId = account.Get("last_chat_id", 0L) + 1;
			account.Set("last_chat_id", chatId);
			Response.ChatMessage request = new Response.ChatMessage();
			request.chat_id = chatId;
			request.writer_id = account.UserId;
			request.writer_name = account.MyInfo.nickname ?? string.Empty;
			request.parsing_type = SupportRequest;
			request.ment = call.Request.chat_ment ?? string.Empty;
			request.guild_member_level = mine.my_member_level;
			request.league = account.MyInfo.league;
			request.creature_data_id = creature.creature_data_id;
			request.level = creature.level;
			request.skill_level = creature.skill_level;
			request.exp = creature.exp;
			mine.modified_chat_list.Add(request);

			Response push = new Response();
			push.chat_msg = request;
			call.Server.Push(ServerKind.Game, S2C_Command.NOTIFY_SEND_GUILD_MESSAGE, push);
		}

		/// <summary> the creatures other members gave to the account's request </summary>
		[Command(ServerKind.Game, C2S_Command.GET_RECEIVED_SUPPORT_CREATURES)]
		static void GetReceivedSupportCreatures(Call call)
		{
			call.Response.received_creatures = call.Account.Get("received_support_creatures", new List<Creature>());
		}

		/// <summary> a request that nobody answered yet is taken back </summary>
		[Command(ServerKind.Game, C2S_Command.CANCEL_REQUESTED_CREATURE_UPGRADE)]
		static void CancelRequestedCreatureUpgrade(Call call)
		{
			Account account = call.Account;
			if (account.MyInfo.requested_creature_id <= 0)
			{
				call.Fail(ErrorCode.kNotAbleInCurrentState);
				return;
			}
			if (account.Get("received_support_creatures", new List<Creature>()).Count > 0)
			{
				call.Fail(ErrorCode.kNotAbleInCurrentState);
				return;
			}
			EndRequest(account);
		}

		static void EndRequest(Account account)
		{
			Response.ChatMessage request = MyRequest(account);
			if (request != null)
			{
				Guilds.Mine(account).modified_chat_list.Remove(request);
			}
			account.MyInfo.requested_creature_id = 0;
			account.Set("received_support_creatures", new List<Creature>());
		}

		/// <summary>
		/// the account's creatures given to another member's request (support_creature_info: the request's chat id,
		/// its writer, the creatures, at most guildEnforceSupportMaxCount): they leave the account, the request counts
		/// them (NOTIFY_MODIFY_GUILD_MESSAGE)
		/// </summary>
		[Command(ServerKind.Game, C2S_Command.SUPPORT_CREATURE_UPGRADE)]
		static void SupportCreatureUpgrade(Call call)
		{
			Account account = call.Account;
			Response.GuildInfo mine = Guilds.MineOrFail(call);
			if (mine == null)
			{
				return;
			}
			Request.SupportCreatureInfo support = call.Request.support_creature_info;
			Response.ChatMessage request = (support != null) ? mine.modified_chat_list.Find(c => c.chat_id == support.chat_id && c.parsing_type == SupportRequest) : null;
			if (request == null || request.writer_id != support.target_user_id)
			{
				call.Fail(ErrorCode.kWrongChatID);
				return;
			}
			if (request.writer_id == account.UserId || support.creature_ids.Count == 0
				|| support.creature_ids.Count > Tables.Int("102_InitData", 1, "guildEnforceSupportMaxCount", 0)
				|| request.received_creature_count >= Tables.Int("102_InitData", 1, "guildEnforceRequestMaxCount", 0))
			{
				call.Fail(ErrorCode.kCannotSupportUpgrade);
				return;
			}
			List<Creature> given = new List<Creature>();
			foreach (int id in support.creature_ids)
			{
				Creature creature = account.State.creature_list.Find(c => c.creature_id == id);
				if (creature == null || creature.creature_lock || IsInDeck(account, id))
				{
					call.Fail(ErrorCode.kCannotSupportUpgrade);
					return;
				}
				given.Add(creature);
			}
			foreach (Creature creature in given)
			{
				account.State.creature_list.Remove(creature);
			}
			request.received_creature_count += 1;

			Response push = new Response();
			push.chat_msg = request;
			call.Server.Push(ServerKind.Game, S2C_Command.NOTIFY_MODIFY_GUILD_MESSAGE, push);
		}

		static bool IsInDeck(Account account, int creatureId)
		{
			List<Response.Deck> decks = account.MyInfo.decks ?? new List<Response.Deck>();
			return decks.Exists(d => d.creature1_id == creatureId || d.creature2_id == creatureId
				|| d.creature3_id == creatureId || d.creature4_id == creatureId);
		}

		/// <summary>
		/// the received creatures feed the requested one, with the client's own sum (GuildLevelUpRequest:
		/// (basic exp + (level - 1) * 0.1 * basic exp) * (1.1, + 0.2 for its own element) each), levelled by
		/// 112_CreatureExp up to its highest level; the request ends
		/// </summary>
		[Command(ServerKind.Game, C2S_Command.UPGRADE_RECEIVED_SUPPORT_CREATURE)]
		static void UpgradeReceivedSupportCreature(Call call)
		{
			Account account = call.Account;
			List<Creature> received = account.Get("received_support_creatures", new List<Creature>());
			Creature creature = account.State.creature_list.Find(c => c.creature_id == account.MyInfo.requested_creature_id);
			if (creature == null || received.Count == 0)
			{
				call.Fail(ErrorCode.kNotAbleInCurrentState);
				return;
			}
			int element = Tables.Int("110_Creature", creature.creature_data_id, "elemental");
			float gain = 0;
			foreach (Creature feeder in received)
			{
				float basic = Tables.Int("110_Creature", feeder.creature_data_id, "basicExp", 0);
				float factor = 1.1f + (Tables.Int("110_Creature", feeder.creature_data_id, "elemental") == element ? 0.2f : 0f);
				gain += (basic + (feeder.level - 1) * 0.1f * basic) * factor;
			}
			int maxLevel = Tables.Int("110_Creature", creature.creature_data_id, "maxLevel", 1) + creature.transcendence_level;
			int expTable = Tables.Int("110_Creature", creature.creature_data_id, "expTable", 1);
			int exp = creature.exp + (int)gain;
			while (creature.level < maxLevel)
			{
				int need = Tables.Int("112_CreatureExp", expTable, "nextLevelExpList" + creature.level, -1);
				if (need < 0 || exp < need)
				{
					break;
				}
				exp -= need;
				creature.level += 1;
			}
			creature.exp = creature.level < maxLevel ? exp : 0;
			EndRequest(account);

			call.Response.upgrade_creature = creature;
			call.Response.upgrade_type = Response.UpgradeType.NORMAL_UPGRADE;
		}

		// ------------------------------------------------------------ guild quests

		[Command(ServerKind.Game, C2S_Command.GET_GUILD_QUEST_PROGRESS)]
		static void GetGuildQuestProgress(Call call)
		{
			if (Guilds.MineOrFail(call) == null)
			{
				return;
			}
			call.Response.guild_quest_progress = call.Account.State.guild_quest_progress ?? new List<Response.Achievement>();
		}

		/// <summary> the reward of a done guild quest (196_GuildQuest row = its tier): its item for the account, its exp for the guild </summary>
		[Command(ServerKind.Game, C2S_Command.RECEIVE_GUILD_QUEST_REWARD)]
		static void ReceiveGuildQuestReward(Call call)
		{
			Account account = call.Account;
			Response.GuildInfo mine = Guilds.MineOrFail(call);
			if (mine == null)
			{
				return;
			}
			List<Response.Achievement> progress = account.State.guild_quest_progress ?? new List<Response.Achievement>();
			Response.Achievement quest = progress.Find(q => q.func_no == call.Request.quest_func && q.tier > 0);
			if (quest == null)
			{
				call.Fail(ErrorCode.kInvalidQuestFunc);
				return;
			}
			if (quest.value < 0 || quest.value < Tables.Int("196_GuildQuest", quest.tier, "functionValue"))
			{
				call.Fail(ErrorCode.kInCompleteQuest);
				return;
			}
			quest.value = -1;
			mine.exp += Tables.Int("196_GuildQuest", quest.tier, "guildExpValue", 0);
			account.Set("my_guild_exp", account.Get("my_guild_exp", 0L) + Tables.Int("196_GuildQuest", quest.tier, "guildExpValue", 0));
			call.Response.rewards = SocialCommands.Reward(account, Tables.Int("196_GuildQuest", quest.tier, "guildRewardType"),
				Tables.Int("196_GuildQuest", quest.tier, "rewardNo", 0), Tables.Int("196_GuildQuest", quest.tier, "rewardAmount", 0));
			SocialCommands.ServerValues(account, call.Response);
		}
	}
}
