// Stand-in servers, commands of PvP, rankings, the challenge modes and the guild raid: the league screen
// (daily win rewards), the league and ranking lists, the battle record, the arena duel (the opponent of the seed plays
// against the client: a move of its own after each of the client's turns, game over when one side's troop is down),
// the challenge arena and tower (enter, clear, sweep, rankings) and the guild raid (donation, try, result, history,
// rankings). Answers come from the account (Data/pvp.json: the state's protocol fields and "pvp" in the server part)
// and the game's own tables.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace GameServer
{
	using creatures;
	using Newtonsoft.Json.Linq;
	using ItemType = Creatures.ItemType;

	static class PvPCommands
	{
		// ------------------------------------------------------------------ the other players of the rankings

		/// <summary> one of the other players of the seed (server "pvp.users") </summary>
		sealed class Player
		{
			public int user_id;
			public string nickname = "";
			public int rank;
			public long exp;
			public int league = 1;
			public int ladder_score;
			public int win;
			public int lose;
			public string guild_name = "";
			public int guild_mark;
			public int guild_level;
			public int guild_member_count;
			public int leader_creature_data_id;
			public int collection_book_point;
			public int arena_rank_point;
			public int arena_wave_count;
			public int arena_kill_count;
			public int arena_play_time;
			public long raid_damage;
		}

		static JObject Seed(Account account)
		{
			JObject pvp = account.ServerData["pvp"] as JObject;
			if (pvp == null)
			{
				pvp = new JObject();
				account.ServerData["pvp"] = pvp;
			}
			return pvp;
		}

		static T SeedValue<T>(Account account, string key, T fallback)
		{
			JToken token = Seed(account)[key];
			return (token == null || token.Type == JTokenType.Null) ? fallback : token.ToObject<T>();
		}

		static void SetSeedValue(Account account, string key, object value)
		{
			Seed(account)[key] = (value == null) ? JValue.CreateNull() : JToken.FromObject(value);
		}

		/// <summary> the other players and the account itself, as the ranking lists see them </summary>
		static List<Player> Players(Account account)
		{
			List<Player> players = SeedValue(account, "users", new List<Player>());
			players.Add(Me(account));
			return players;
		}

		static Player Me(Account account)
		{
			Response.MyInfo info = account.MyInfo;
			Response.ChallengeArena arena = ArenaInfo(account);
			Player me = new Player();
			me.user_id = account.UserId;
			me.nickname = info.nickname;
			me.rank = info.rank;
			me.exp = info.exp;
			me.league = info.league;
			me.ladder_score = info.ladder_score;
			me.win = info.win;
			me.lose = info.lose;
			me.guild_name = (account.State.my_guild_info != null) ? account.State.my_guild_info.guild_name : "";
			me.guild_mark = (account.State.my_guild_info != null) ? account.State.my_guild_info.mark : 0;
			me.leader_creature_data_id = LeaderDataId(account);
			me.collection_book_point = BookPoint(account);
			me.arena_rank_point = arena.rank_point;
			me.arena_wave_count = arena.wave_count;
			me.arena_kill_count = arena.kill_count;
			me.raid_damage = SeedValue(account, "raid_damage", 0L);
			return me;
		}

		/// <summary> the creature data id leading the selected deck </summary>
		static int LeaderDataId(Account account)
		{
			List<Creature> troop = DeckTroop(account);
			return troop.Count > 0 ? troop[0].creature_data_id : -1;
		}

		/// <summary> the creatures of the selected deck, leader first </summary>
		static List<Creature> DeckTroop(Account account)
		{
			Response.MyInfo info = account.MyInfo;
			List<Creature> troop = new List<Creature>();
			Response.Deck deck = (info.decks != null) ? info.decks.Find(d => d.deck_id == info.selected_deck_id) : null;
			if (deck == null)
			{
				return troop;
			}
			foreach (int id in new[] { deck.creature1_id, deck.creature2_id, deck.creature3_id, deck.creature4_id })
			{
				Creature creature = account.State.creature_list.Find(c => c.creature_id == id);
				if (id > 0 && creature != null)
				{
					troop.Add(creature);
				}
			}
			return troop;
		}

		/// <summary> the collection book point: the creatures and items entered in the books </summary>
		static int BookPoint(Account account)
		{
			int count = 0;
			foreach (uint bits in account.State.creature_book.Concat(account.State.item_book))
			{
				for (uint b = bits; b != 0; b &= b - 1)
				{
					count++;
				}
			}
			return count;
		}

		/// <summary> players in that order, highest first, and the place of the account (0 when not listed) </summary>
		static List<Player> Ranked(Account account, Func<Player, long> score, bool onlyScored, out int myRanking)
		{
			List<Player> ranked = Players(account).Where(p => !onlyScored || score(p) > 0)
				.OrderByDescending(score).ThenBy(p => p.user_id).ToList();
			myRanking = ranked.FindIndex(p => p.user_id == account.UserId) + 1;
			return ranked;
		}

		static Response.UserInfo UserInfo(Player p, int ranking)
		{
			Response.UserInfo user = new Response.UserInfo();
			user.user_id = p.user_id;
			user.nickname = p.nickname;
			user.rank = p.rank;
			user.league = p.league;
			user.ladder_score = p.ladder_score;
			user.win = p.win;
			user.lose = p.lose;
			user.guild_name = p.guild_name;
			user.guild_mark = p.guild_mark;
			user.leader_creature_data_id = p.leader_creature_data_id;
			user.ranking = ranking;
			return user;
		}

		/// <summary> a player of the rankings as GET_USER_INFO shows him (his leader alone in his deck); null: none of them </summary>
		internal static Response.UserInfo RankedUserInfo(Account account, int userId)
		{
			Player p = SeedValue(account, "users", new List<Player>()).Find(u => u.user_id == userId);
			if (p == null)
			{
				return null;
			}
			Response.UserInfo user = UserInfo(p, 0);
			user.creature_list = Users.Deck(p.leader_creature_data_id);
			user.guild_level = p.guild_level;
			user.guild_member_count = p.guild_member_count;
			return user;
		}

		// ------------------------------------------------------------------ league and ranking lists

		/// <summary> the league lists: top_ranking = the best of all leagues, else the account's own league </summary>
		[Command(ServerKind.Game, C2S_Command.GET_RANKING_LIST)]
		static void GetRankingList(Call call)
		{
			int myRanking;
			List<Player> ranked = Ranked(call.Account, p => p.ladder_score, false, out myRanking);
			call.Response.ranking_list = new List<Response.UserInfo>();
			for (int i = 0; i < ranked.Count; i++)
			{
				if (call.Request.top_ranking || ranked[i].league == call.Account.MyInfo.league)
				{
					call.Response.ranking_list.Add(UserInfo(ranked[i], i + 1));
				}
			}
			call.Response.my_ranking = myRanking;
		}

		[Command(ServerKind.Game, C2S_Command.GET_TOP100_USER_RANKING)]
		static void GetTop100UserRanking(Call call)
		{
			int myRanking;
			List<Player> ranked = Ranked(call.Account, p => p.rank * 1000000000L + p.exp, false, out myRanking);
			call.Response.user_rank_list = new List<Response.UserRankInfo>();
			for (int i = 0; i < ranked.Count && i < 100; i++)
			{
				Player p = ranked[i];
				call.Response.user_rank_list.Add(new Response.UserRankInfo
				{
					user_id = p.user_id, user_rank = p.rank, rank = i + 1, nickname = p.nickname,
					guild_mark = p.guild_mark, guild_name = p.guild_name, leader_creature_data_id = p.leader_creature_data_id,
				});
			}
			call.Response.top100_my_ranking = myRanking <= 100 ? myRanking : 0;
		}

		[Command(ServerKind.Game, C2S_Command.GET_COLLECTION_BOOK_POINT_RANKING)]
		static void GetCollectionBookPointRanking(Call call)
		{
			int myRanking;
			List<Player> ranked = Ranked(call.Account, p => p.collection_book_point, false, out myRanking);
			call.Response.collection_book_point_rank_list = new List<Response.CollectionBookPointRankInfo>();
			for (int i = 0; i < ranked.Count; i++)
			{
				Player p = ranked[i];
				call.Response.collection_book_point_rank_list.Add(new Response.CollectionBookPointRankInfo
				{
					user_id = p.user_id, user_rank = p.rank, rank = i + 1, nickname = p.nickname, guild_mark = p.guild_mark,
					guild_name = p.guild_name, leader_creature_data_id = p.leader_creature_data_id,
					collection_book_point = p.collection_book_point,
				});
			}
			call.Response.collection_book_point = BookPoint(call.Account);
			call.Response.my_ranking = myRanking;
		}

		/// <summary> the challenge arena's ranking: those who played it this season, by their best score </summary>
		[Command(ServerKind.Game, C2S_Command.GET_RANKING_CHALLENGE_ARENA)]
		static void GetRankingChallengeArena(Call call)
		{
			int myRanking;
			List<Player> ranked = Ranked(call.Account, p => p.arena_rank_point, true, out myRanking);
			call.Response.challenge_rank_list = new List<Response.ChallengeArenaRankInfo>();
			for (int i = 0; i < ranked.Count; i++)
			{
				Player p = ranked[i];
				call.Response.challenge_rank_list.Add(new Response.ChallengeArenaRankInfo
				{
					rank = i + 1, user_id = p.user_id, user_rank = p.rank, nickname = p.nickname, rank_point = p.arena_rank_point,
					wave_count = p.arena_wave_count, kill_count = p.arena_kill_count, play_time = p.arena_play_time,
					leader_creatures_data_id = p.leader_creature_data_id,
				});
			}
			call.Response.my_ranking = myRanking;
			ArenaInfo(call.Account).my_rank = myRanking;
		}

		// ------------------------------------------------------------------ the league screen

		/// <summary> today's duels against the win counts of 410_LeagueDailyReward (tier = row number) </summary>
		[Command(ServerKind.Game, C2S_Command.GET_PVP_QUEST_PROGRESS)]
		static void GetPvpQuestProgress(Call call)
		{
			call.Response.pvp_quest = PvpQuest(call.Account);
		}

		static Response.PvpQuest PvpQuest(Account account)
		{
			Response.PvpQuest quest = account.State.pvp_quest;
			if (quest == null)
			{
				quest = new Response.PvpQuest { tier = new List<int>(), receive_reward = new List<bool>() };
				account.State.pvp_quest = quest;
			}
			foreach (int no in Tables.Rows("410_LeagueDailyReward").Keys.OrderBy(n => n))
			{
				if (!quest.tier.Contains(no))
				{
					quest.tier.Add(no);
					quest.receive_reward.Add(false);
				}
			}
			return quest;
		}

		[Command(ServerKind.Game, C2S_Command.RECEIVE_PVP_QUEST_REWARD)]
		static void ReceivePvpQuestReward(Call call)
		{
			Response.PvpQuest quest = PvpQuest(call.Account);
			int index = quest.tier.IndexOf(call.Request.quest_func);
			if (index < 0)
			{
				call.Fail(ErrorCode.kInvalidIndex);
				return;
			}
			if (quest.receive_reward[index])
			{
				call.Fail(ErrorCode.kAlreadyReceiveReward);
				return;
			}
			if (quest.quest_count < Tables.Int("410_LeagueDailyReward", call.Request.quest_func, "functionValue"))
			{
				call.Fail(ErrorCode.kNotAbleInCurrentState);
				return;
			}
			quest.receive_reward[index] = true;
			call.Response.rewards = call.Account.Give(
				Tables.Int("410_LeagueDailyReward", call.Request.quest_func, "rewardType"), 0,
				Tables.Int("410_LeagueDailyReward", call.Request.quest_func, "rewardAmount"));
			Currencies(call);
		}

		/// <summary> every server_* currency the answer carries, from the account </summary>
		static void Currencies(Call call)
		{
			Response.MyInfo info = call.Account.MyInfo;
			Response r = call.Response;
			r.server_gold = info.gold;
			r.server_gem = info.gem;
			r.server_cp = info.creature_point;
			r.server_ap = info.action_point;
			r.server_bp = info.battle_point;
			r.server_sweep_ticket = info.sweep_ticket;
			r.server_guild_point = info.guild_point;
			r.server_raid_point = info.raid_point;
			r.server_token = info.token;
			r.server_crystal = info.crystal;
			r.server_advent_point = info.advent_point;
		}

		[Command(ServerKind.Game, C2S_Command.GET_DUEL_RECORD)]
		static void GetDuelRecord(Call call)
		{
			call.Response.duel_records = DuelRecords(call.Account);
		}

		/// <summary>
		/// a replay shared to the guild chat (a duel of the account's records): the server keeps its data and the members
		/// get a replay line (MessageParsingType ReplayShare) by NOTIFY_SEND_GUILD_MESSAGE
		/// </summary>
		[Command(ServerKind.Game, C2S_Command.SHARE_REPLAY)]
		static void ShareReplay(Call call)
		{
			Account account = call.Account;
			Request.ReplayInfo replay = call.Request.replay_info;
			if (replay == null || !DuelRecords(account).Exists(r => r.duel_id == replay.duel_id))
			{
				call.Fail(ErrorCode.kInvalidDuelID);
				return;
			}
			Response.GuildInfo mine = Guilds.MineOrFail(call);
			if (mine == null)
			{
				return;
			}
			account.Set("replay_" + replay.duel_id, replay.snapshot);

			long chatId = account.Get("last_chat_id", 0L) + 1;
			account.Set("last_chat_id", chatId);
			Response push = new Response();
			push.chat_msg = new Response.ChatMessage();
			push.chat_msg.chat_id = chatId;
			push.chat_msg.writer_id = account.UserId;
			push.chat_msg.writer_name = account.MyInfo.nickname ?? string.Empty;
			push.chat_msg.parsing_type = 20;     // ReplayShare
			push.chat_msg.ment = replay.ment ?? string.Empty;
			push.chat_msg.guild_member_level = mine.my_member_level;
			push.chat_msg.league = account.MyInfo.league;
			push.chat_msg.duel_id = replay.duel_id;
			push.chat_msg.opponent_nickname = replay.nickname ?? string.Empty;
			push.chat_msg.reward_ladder_score = replay.reward_ladder_score;
			call.AnswerNow();
			call.Server.Push(ServerKind.Game, S2C_Command.NOTIFY_SEND_GUILD_MESSAGE, push);
		}

		/// <summary> the data of a replay shared to the chat (DOWNLOAD_REPLAY of the chat's replay line) </summary>
		[Command(ServerKind.Game, C2S_Command.DOWNLOAD_REPLAY)]
		static void DownloadReplay(Call call)
		{
			byte[] data = call.Account.Get<byte[]>("replay_" + call.Request.duel_id, null);
			if (data == null)
			{
				call.Fail(ErrorCode.kInvalidDuelID);
				return;
			}
			call.Response.replay_data = data;
		}

		static List<Response.DuelRecord> DuelRecords(Account account)
		{
			if (account.State.duel_records == null)
			{
				account.State.duel_records = new List<Response.DuelRecord>();
			}
			return account.State.duel_records;
		}

		// ------------------------------------------------------------------ the duel on the arena server

		/// <summary> one duel: the two troops on the 4x4 board (tile = position), whose turn it is, its end </summary>
		sealed class Duel
		{
			public int DuelId;
			public Response.DuelSnapshot Snapshot;
			public Session Arena;
			public readonly int[] Tiles = new int[8];    // 0-3 the account's troop (blue), 4-7 the opponent's (red); -1 gone
			public readonly List<int> Blocked = new List<int>();    // the area's construct objects (211_ObjectSet)
			public bool IsOpponentTurn;
			public bool IsOver;
		}

		static readonly ConditionalWeakTable<Account, Duel> s_duels = new ConditionalWeakTable<Account, Duel>();

		/// <summary>
		/// after the arena login (ArenaCommands.ArenaLogin): the opponent is found, NOTIFY_OPPONENT_INFO carries the duel
		/// (the account blue and first, the opponent of the seed red)
		/// </summary>
		internal static void StartDuel(Call call)
		{
			Account account = call.Account;
			Response.MyInfo info = account.MyInfo;
			Player rival = SeedValue<Player>(account, "opponent", null);
			List<Creature> rivalTroop = SeedValue(account, "opponent_troop", new List<Creature>());
			int[] friendly = account.Get("friendly_duel", new int[0]);
			OtherUser friend = (friendly.Length == 2 && friendly[0] == call.Session.DuelId) ? Users.Find(account, friendly[1]) : null;
			if (friend != null)
			{
				// a friend's duel: the friend and his deck as his user info shows them
				Response.GuildInfo guild = Guilds.Find(account, friend.guild_id);
				rival = new Player { user_id = friend.user_id, nickname = friend.nickname, rank = friend.rank, league = friend.league,
					ladder_score = friend.ladder_score, guild_name = (guild != null) ? guild.guild_name : "", guild_mark = (guild != null) ? guild.mark : 0 };
				rivalTroop = Users.Deck(friend.leader_creature_data_id).Take(1).ToList();
			}
			if (rival == null || rivalTroop.Count == 0)
			{
				return;
			}

			int battleField = Tables.Int("420_BattleFieldList", info.battle_field_no, "battleFieldNo");
			Response.DuelSnapshot snapshot = new Response.DuelSnapshot();
			snapshot.state = Response.DuelSnapshot.State.NONE;
			snapshot.dungeon_data_id = battleField;
			snapshot.area_data_id = Tables.Int("201_Dungeon", battleField, "areaNoList1");
			snapshot.current_team = Response.DuelSnapshot.Team.BLUE;
			snapshot.random_seed = (ulong)(call.Session.DuelId * 7919 + 17);
			snapshot.skill_table = new List<int>();
			snapshot.field_skill_position = new List<int>();
			snapshot.objects = new List<creatures.Object>();
			snapshot.commands = new List<Command>();
			snapshot.dueler = new List<Response.DuelSnapshot.DuelerInfo>();
			snapshot.dueler.Add(new Response.DuelSnapshot.DuelerInfo
			{
				user_id = account.UserId, nickname = info.nickname, rank = info.rank, league = info.league,
				ladder_score = info.ladder_score, guild_name = Me(account).guild_name, guild_mark = Me(account).guild_mark,
				coin_side = Response.DuelSnapshot.CoinSide.HEAD, troop = DeckTroop(account),
				troop_equip_item = EquippedItems(account, DeckTroop(account)),
			});
			snapshot.dueler.Add(new Response.DuelSnapshot.DuelerInfo
			{
				user_id = rival.user_id, nickname = rival.nickname, rank = rival.rank, league = rival.league,
				ladder_score = rival.ladder_score, guild_name = rival.guild_name, guild_mark = rival.guild_mark,
				coin_side = Response.DuelSnapshot.CoinSide.TAIL, troop = rivalTroop,
			});

			Duel duel = new Duel();
			duel.DuelId = call.Session.DuelId;
			duel.Snapshot = snapshot;
			duel.Arena = call.Session;
			SpawnTiles(duel, snapshot.area_data_id);
			s_duels.AddOrUpdate(account, duel);

			call.AnswerNow();
			call.Session.Send((int)S2C_Command.NOTIFY_OPPONENT_INFO, new Response { duel_snapshot = snapshot });
		}

		static List<Item> EquippedItems(Account account, List<Creature> troop)
		{
			List<Item> items = new List<Item>();
			foreach (Creature c in troop)
			{
				foreach (int id in new[] { c.equip_item_id_weapon, c.equip_item_id_protection, c.equip_item_id_accessory, c.equip_item_id_rune })
				{
					Item item = account.State.item_list.Find(i => i.item_id == id);
					if (id > 0 && item != null)
					{
						items.Add(item);
					}
				}
			}
			return items;
		}

		/// <summary>
		/// the troops' first tiles: 204_CreatureSpawnPoint of the area (A team blue, B team red); the tiles of the area's
		/// construct objects (202_Area constructObjectSet, 211_ObjectSet) are not free
		/// </summary>
		static void SpawnTiles(Duel duel, int areaNo)
		{
			int spawn = Tables.Int("202_Area", areaNo, "spawnPointNo");
			int objectSet = Tables.Int("202_Area", areaNo, "constructObjectSet");
			duel.Blocked.Clear();
			for (int i = 1; i <= 8; i++)
			{
				int tile = Tables.Int("211_ObjectSet", objectSet, "objectSpawnPointList" + i);
				if (tile >= 0)
				{
					duel.Blocked.Add(tile);
				}
			}
			for (int i = 0; i < 4; i++)
			{
				bool blue = i < duel.Snapshot.dueler[0].troop.Count;
				bool red = i < duel.Snapshot.dueler[1].troop.Count;
				duel.Tiles[i] = blue ? Tables.Int("204_CreatureSpawnPoint", spawn, "aTeamSpawnPointList" + (i + 1)) : -1;
				duel.Tiles[4 + i] = red ? Tables.Int("204_CreatureSpawnPoint", spawn, "bTeamSpawnPointList" + (i + 1)) : -1;
			}
		}

		static Duel CurrentDuel(Call call)
		{
			Duel duel;
			if (!s_duels.TryGetValue(call.Account, out duel) || duel.DuelId != call.Session.DuelId || duel.IsOver)
			{
				call.Fail(ErrorCode.kInvalidDuelID);
				return null;
			}
			return duel;
		}

		/// <summary> the deck changed on the deck check (PvpSelectDeckView's CreatureDeck in arena mode) </summary>
		[Command(ServerKind.Arena, C2S_Command.CHANGE_DECK)]
		static void ChangeDeck(Call call)
		{
			Duel duel = CurrentDuel(call);
			Response.MyInfo info = call.Account.MyInfo;
			if (duel == null)
			{
				return;
			}
			if (info.decks == null || !info.decks.Exists(d => d.deck_id == call.Request.deck_id))
			{
				call.Fail(ErrorCode.kInvalidIndex);
				return;
			}
			info.selected_deck_id = call.Request.deck_id;
			duel.Snapshot.dueler[0].troop = DeckTroop(call.Account);
			duel.Snapshot.dueler[0].troop_equip_item = EquippedItems(call.Account, duel.Snapshot.dueler[0].troop);
			SpawnTiles(duel, duel.Snapshot.area_data_id);
		}

		/// <summary> the deck is checked: both are ready, the loading of the battle starts (coin sides of the snapshot) </summary>
		[Command(ServerKind.Arena, C2S_Command.READY)]
		static void Ready(Call call)
		{
			Duel duel = CurrentDuel(call);
			if (duel == null)
			{
				return;
			}
			if (duel.Snapshot.dueler[0].troop.Count == 0)
			{
				call.Fail(ErrorCode.kNotAbleInCurrentState);
				return;
			}
			call.AnswerNow();
			call.Session.Send((int)S2C_Command.NOTIFY_START_LOADING_ARENA, new Response());
		}

		/// <summary> the client's battle is loaded: the duel starts with the opponent connected </summary>
		[Command(ServerKind.Arena, C2S_Command.LOADING_COMPLETE)]
		static void LoadingComplete(Call call)
		{
			Duel duel = CurrentDuel(call);
			if (duel == null)
			{
				return;
			}
			duel.Snapshot.state = Response.DuelSnapshot.State.BATTLE;
			call.AnswerNow();
			call.Session.Send((int)S2C_Command.NOTIFY_START_DUEL, new Response { connected_opponent = true });
		}

		/// <summary> the account's move (or stay) ends its turn; a skill is used within the turn </summary>
		[Command(ServerKind.Arena, C2S_Command.DUEL_COMMAND)]
		static void DuelCommand(Call call)
		{
			Duel duel = CurrentDuel(call);
			Command command = call.Request.command;
			if (duel == null)
			{
				return;
			}
			if (command == null || duel.IsOpponentTurn)
			{
				call.Fail(ErrorCode.kNotAbleInCurrentState);
				return;
			}
			duel.Snapshot.commands.Add(command);
			if (command.type == Command.CommandType.SKILL)
			{
				return;
			}
			if (command.type == Command.CommandType.MOVE && command.target_creature >= 0 && command.target_creature < 4)
			{
				duel.Tiles[command.target_creature] = command.target_pos;
			}
			duel.IsOpponentTurn = true;
		}

		/// <summary>
		/// the client's hp of both troops at each change of turn and at its result: a troop all down ends the duel,
		/// else when the opponent's turn has come it sends its command
		/// </summary>
		[Command(ServerKind.Arena, C2S_Command.SYNC_CHECK)]
		static void SyncCheck(Call call)
		{
			Duel duel = CurrentDuel(call);
			SyncCheck sync = call.Request.sync_check;
			if (duel == null)
			{
				return;
			}
			if (sync == null)
			{
				call.Fail(ErrorCode.kNotAbleInCurrentState);
				return;
			}
			MarkDown(duel, sync.blue_hp, 0);
			MarkDown(duel, sync.red_hp, 4);

			bool blueDown = IsDown(duel, 0);
			bool redDown = IsDown(duel, 4);
			call.AnswerNow();
			if (blueDown || redDown)
			{
				GameOver(call, duel, blueDown ? Response.DuelResult.Result.DEFEAT : Response.DuelResult.Result.VICTORY);
				return;
			}
			if (duel.IsOpponentTurn)
			{
				duel.IsOpponentTurn = false;
				Command command = OpponentCommand(duel);
				duel.Snapshot.commands.Add(command);
				call.Session.Send((int)S2C_Command.NOTIFY_DUEL_COMMAND, new Response { command = command });
			}
		}

		/// <summary> the creatures the client counts with hp 0 leave the board (hp lists in the order of the troop) </summary>
		static void MarkDown(Duel duel, List<int> hp, int first)
		{
			for (int i = 0; i < 4 && i < hp.Count; i++)
			{
				if (duel.Tiles[first + i] >= 0 && hp[i] <= 0)
				{
					duel.Tiles[first + i] = -1;
				}
			}
		}

		static bool IsDown(Duel duel, int first)
		{
			for (int i = first; i < first + 4; i++)
			{
				if (duel.Tiles[i] >= 0)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// the opponent's turn: its first creature standing moves next to the account's first creature standing (an empty
		/// tile of the 4x4 board beside it), or stays where nothing is free
		/// </summary>
		static Command OpponentCommand(Duel duel)
		{
			int mover = Array.FindIndex(duel.Tiles, 4, 4, t => t >= 0);
			int target = Array.FindIndex(duel.Tiles, 0, 4, t => t >= 0);
			Command command = new Command { type = Command.CommandType.STAY };
			if (mover < 0 || target < 0)
			{
				return command;
			}
			int tile = duel.Tiles[target];
			foreach (int next in new[] { tile - 4, tile - 1, tile + 1, tile + 4 })
			{
				bool sameRow = next / 4 == tile / 4 || next % 4 == tile % 4;
				if (next >= 0 && next < 16 && sameRow && Array.IndexOf(duel.Tiles, next) < 0 && !duel.Blocked.Contains(next))
				{
					command.type = Command.CommandType.MOVE;
					command.target_creature = mover - 4;
					command.target_pos = next;
					duel.Tiles[mover] = next;
					return command;
				}
			}
			return command;
		}

		/// <summary>
		/// the end: ladder points (+20 a win, -10 a defeat, never below 0), the league of 400_League's thresholds, the
		/// win bonus of the league in gold and cp, today's duel count of the daily rewards, the battle record
		/// </summary>
		static void GameOver(Call call, Duel duel, Response.DuelResult.Result result)
		{
			Account account = call.Account;
			Response.MyInfo info = account.MyInfo;
			bool victory = result == Response.DuelResult.Result.VICTORY;
			duel.IsOver = true;

			int previousLadder = info.ladder_score;
			info.ladder_score = Math.Max(0, info.ladder_score + (victory ? 20 : -10));
			info.league = NextLeague(info.league, info.ladder_score);
			if (victory)
			{
				info.win++;
			}
			else
			{
				info.lose++;
			}
			int straight = victory ? SeedValue(account, "straight_count", 0) + 1 : 0;
			SetSeedValue(account, "straight_count", straight);

			Response.DuelResult duelResult = new Response.DuelResult();
			duelResult.duel_id = duel.DuelId;
			duelResult.victory_of_defeat = result;
			duelResult.ladder_score = info.ladder_score;
			duelResult.league = info.league;
			duelResult.win = info.win;
			duelResult.lose = info.lose;
			duelResult.straight_win = straight > 1;
			duelResult.straight_count = straight;
			duelResult.reward_gold = victory ? Tables.Int("400_League", info.league, "bonusRewardGold", 0) : 0;
			duelResult.reward_cp = victory ? Tables.Int("400_League", info.league, "bonusRewardCp", 0) : 0;
			info.gold += duelResult.reward_gold;
			info.creature_point += duelResult.reward_cp;
			PvpQuest(account).quest_count++;

			Response.DuelSnapshot.DuelerInfo rival = duel.Snapshot.dueler[1];
			DuelRecords(account).Insert(0, new Response.DuelRecord
			{
				duel_id = duel.DuelId, league = rival.league, nickname = rival.nickname, ladder_score = rival.ladder_score,
				leader_data_id = rival.troop.Count > 0 ? rival.troop[0].creature_data_id : -1,
				victory_of_defeat = victory ? Response.DuelRecord.Result.VICTORY : Response.DuelRecord.Result.DEFEAT,
				reward_ladder_score = info.ladder_score - previousLadder,
				date = DateTimeOffset.UtcNow.ToUnixTimeSeconds(),
			});
			call.Session.Send((int)S2C_Command.NOTIFY_GAME_OVER, new Response { duel_result = duelResult });
		}

		/// <summary> 400_League: up at ladderPointForPromotion, down below ladderPointForRelegation (-1: none) </summary>
		internal static int NextLeague(int league, int ladderScore)
		{
			for (int step = 0; step < 16; step++)
			{
				int up = Tables.Int("400_League", league, "promotionLeagueNo");
				int down = Tables.Int("400_League", league, "relegationLeagueNo");
				if (up > 0 && ladderScore >= Tables.Int("400_League", league, "ladderPointForPromotion"))
				{
					league = up;
				}
				else if (down > 0 && ladderScore < Tables.Int("400_League", league, "ladderPointForRelegation"))
				{
					league = down;
				}
				else
				{
					break;
				}
			}
			return league;
		}

		/// <summary> the opponent did not come (the client waited 60 s, or a whole turn): the account wins </summary>
		[Command(ServerKind.Arena, C2S_Command.TIMEOUT_OPPONENT)]
		static void TimeoutOpponent(Call call)
		{
			Duel duel = CurrentDuel(call);
			if (duel == null)
			{
				return;
			}
			call.AnswerNow();
			GameOver(call, duel, Response.DuelResult.Result.VICTORY);
		}

		/// <summary> the account gives the duel up (DungeonUI's menu): it ends as the account's defeat </summary>
		[Command(ServerKind.Arena, C2S_Command.GIVE_UP)]
		static void GiveUp(Call call)
		{
			Duel duel = CurrentDuel(call);
			if (duel == null)
			{
				return;
			}
			call.AnswerNow();
			GameOver(call, duel, Response.DuelResult.Result.DEFEAT);
		}

		/// <summary> a macro chat of the account: the opponent answers with the first greeting of 940_PvpChatMacro </summary>
		[Command(ServerKind.Arena, C2S_Command.SEND_MACRO_CHAT)]
		static void SendMacroChat(Call call)
		{
			if (CurrentDuel(call) == null)
			{
				return;
			}
			if (!Tables.Rows("940_PvpChatMacro").ContainsKey(call.Request.macro_chat_no))
			{
				call.Fail(ErrorCode.kInvalidIndex);
				return;
			}
			call.AnswerNow();
			call.Session.Send((int)S2C_Command.NOTIFY_MACRO_CHAT, new Response { macro_chat_no = Tables.Rows("940_PvpChatMacro").Keys.Min() });
		}

		/// <summary> the hack-check data of a draw and the snapshot of a reconnect: kept as sent </summary>
		[Command(ServerKind.Arena, C2S_Command.READ_DATA)]
		[Command(ServerKind.Arena, C2S_Command.SNAPSHOT)]
		static void Accept(Call call)
		{
		}

		// ------------------------------------------------------------------ the challenge arena

		static Response.ChallengeArena ArenaInfo(Account account)
		{
			Response.ChallengeArena arena = account.State.challenge_arena_info;
			if (arena == null)
			{
				arena = new Response.ChallengeArena { deck_info = new List<int>(), received_rewards = new List<int>() };
				arena.state = Response.ChallengeArena.State.Open;
				account.State.challenge_arena_info = arena;
			}
			if (arena.region_id <= 0)
			{
				arena.region_id = Tables.Int("102_InitData", 1, "startChallengeArenaRegionNo");
			}
			return arena;
		}

		/// <summary> the arena's state, with the account's place in its ranking at this moment (as GET_RANKING_CHALLENGE_ARENA) </summary>
		[Command(ServerKind.Game, C2S_Command.GET_CHALLENGE_ARENA_INFO)]
		static void GetChallengeArenaInfo(Call call)
		{
			int myRanking;
			Ranked(call.Account, p => p.arena_rank_point, true, out myRanking);
			ArenaInfo(call.Account).my_rank = myRanking;
			call.Response.challenge_arena_info = ArenaInfo(call.Account);
		}

		/// <summary> the arena's own deck: creature ids of the account by formation (0 empty) </summary>
		[Command(ServerKind.Game, C2S_Command.CHANGE_CHALLENGE_ARENA_DECK)]
		static void ChangeChallengeArenaDeck(Call call)
		{
			List<int> formation = call.Request.formation;
			List<int> ids = formation.Where(id => id > 0).ToList();
			if (formation.Count > 4 || ids.Count == 0 || ids.Distinct().Count() != ids.Count
				|| ids.Any(id => !call.Account.State.creature_list.Exists(c => c.creature_id == id)))
			{
				call.Fail(ErrorCode.kInvalidCreatureIndex);
				return;
			}
			Response.ChallengeArena arena = ArenaInfo(call.Account);
			arena.deck_info.Clear();
			arena.deck_info.AddRange(formation);
		}

		/// <summary> a run starts: an entry of the dungeon's enterCount, the bp of 103_InitCost, the buffs' gold </summary>
		[Command(ServerKind.Game, C2S_Command.ENTER_CHALLENGE_ARENA)]
		static void EnterChallengeArena(Call call)
		{
			Account account = call.Account;
			Response.ChallengeArena arena = ArenaInfo(account);
			Request.Dungeon dungeon = call.Request.dungeon_info;
			int dungeonNo = Tables.Int("200_Region", arena.region_id, "startDungeonNo");
			int bp = Tables.Int("103_InitCost", 1, "challengeArenaEnterBp", 0);
			int gold = BuffGold(call.Request.user_buff_list);
			if (arena.state != Response.ChallengeArena.State.Open)
			{
				call.Fail(ErrorCode.kCalculatingChallengeArenaReward);
				return;
			}
			if (dungeon == null || dungeon.dungeon_id != dungeonNo || arena.deck_info.All(id => id <= 0))
			{
				call.Fail(ErrorCode.kInvalidDungeonID);
				return;
			}
			if (arena.dungeon_enter_count >= Tables.Int("201_Dungeon", dungeonNo, "enterCount"))
			{
				call.Fail(ErrorCode.kChallengeArenaEnterCountOver);
				return;
			}
			if (account.MyInfo.battle_point < bp)
			{
				call.Fail(ErrorCode.kInsufficientBattlePoint);
				return;
			}
			if (account.MyInfo.gold < gold)
			{
				call.Fail(ErrorCode.kInsufficientGold);
				return;
			}
			account.MyInfo.battle_point -= bp;
			account.MyInfo.gold -= gold;
			arena.dungeon_enter_count++;
			call.Response.challenge_arena_info = arena;
			Currencies(call);
		}

		/// <summary> the gold of the bought buffs (521_Shop rows) </summary>
		static int BuffGold(List<int> buffs)
		{
			int gold = 0;
			foreach (int shopNo in buffs)
			{
				gold += Math.Max(0, Tables.Int("521_Shop", shopNo, "buyCostAmount", 0));
			}
			return gold;
		}

		/// <summary>
		/// a run's end (ChallengeArenaResultPopup.RequestClear): the season's score and kills add up (the result shows the
		/// run's score on top of the stored one); the waves come as the client counts them (the run's, or the season's once
		/// all were cleared before), the higher kept; the gold of the waves the run cleared (221 waveClearRewardGold)
		/// </summary>
		[Command(ServerKind.Game, C2S_Command.CLEAR_CHALLENGE_ARENA)]
		static void ClearChallengeArena(Call call)
		{
			Request.ChallengeArena result = call.Request.challenge_arena_info;
			Response.ChallengeArena arena = ArenaInfo(call.Account);
			if (result == null)
			{
				call.Fail(ErrorCode.kNotAbleInCurrentState);
				return;
			}
			int maxWaves = Tables.Int("102_InitData", 1, "challengeArenaMaxWaveCount", int.MaxValue);
			int runWaves = result.wave_count - (arena.wave_count >= maxWaves ? arena.wave_count : 0);
			arena.rank_point += result.rank_point;
			arena.kill_count += result.kill_count;
			arena.wave_count = Math.Max(arena.wave_count, result.wave_count);
			List<int> waves = ArenaWaves(arena.region_id);
			for (int i = 0; i < runWaves && i < waves.Count; i++)
			{
				call.Account.MyInfo.gold += Tables.Int("221_ChallengeArenaWaveSetting", waves[i], "waveClearRewardGold", 0);
			}
			// all the waves cleared: the clear reward of the arena's region (203_WeeklyEventDungeonList)
			call.Response.rewards = new List<Response.Reward>();
			if (runWaves >= maxWaves)
			{
				foreach (KeyValuePair<int, Dictionary<string, string>> row in Tables.Rows("203_WeeklyEventDungeonList"))
				{
					if (Tables.Int("203_WeeklyEventDungeonList", row.Key, "openRegion") == arena.region_id)
					{
						call.Response.rewards = call.Account.Give(Tables.Int("203_WeeklyEventDungeonList", row.Key, "arenaClearRewardType"),
							Tables.Int("203_WeeklyEventDungeonList", row.Key, "arenaClearRewardNo"),
							Tables.Int("203_WeeklyEventDungeonList", row.Key, "arenaClearRewardAmount"));
						break;
					}
				}
			}
			call.Response.challenge_arena_info = arena;
			Currencies(call);
		}

		/// <summary> the waves of the arena (223_ChallengeArenaWaveList of its first area's type, as ChallengeArenaView) </summary>
		static List<int> ArenaWaves(int region)
		{
			int area = Tables.Int("201_Dungeon", Tables.Int("200_Region", region, "startDungeonNo"), "areaNoList1");
			List<int> waves = new List<int>();
			foreach (KeyValuePair<int, Dictionary<string, string>> row in Tables.Rows("223_ChallengeArenaWaveList"))
			{
				if (Tables.Int("223_ChallengeArenaWaveList", row.Key, "type") == Tables.Int("202_Area", area, "type"))
				{
					for (int i = 1; Tables.Int("223_ChallengeArenaWaveList", row.Key, "waveNoList" + i) > 0; i++)
					{
						waves.Add(Tables.Int("223_ChallengeArenaWaveList", row.Key, "waveNoList" + i));
					}
					break;
				}
			}
			return waves;
		}

		/// <summary>
		/// a wave reward of the day (508_ChallengeWaveReward, weekday = day_of_week + 1) once the season's best waves reach
		/// its arenaRankValue; each once
		/// </summary>
		[Command(ServerKind.Game, C2S_Command.RECEIVE_CHALLENGE_WAVE_REWARD)]
		static void ReceiveChallengeWaveReward(Call call)
		{
			Response.ChallengeArena arena = ArenaInfo(call.Account);
			int no = call.Request.receive_reward_index;
			if (!Tables.Rows("508_ChallengeWaveReward").ContainsKey(no) || Tables.Int("508_ChallengeWaveReward", no, "weekday") != arena.day_of_week + 1
				|| arena.wave_count < Tables.Int("508_ChallengeWaveReward", no, "arenaRankValue"))
			{
				call.Fail(ErrorCode.kCannotReceiveReward);
				return;
			}
			if (arena.received_rewards.Contains(no))
			{
				call.Fail(ErrorCode.kAlreadyReceiveReward);
				return;
			}
			arena.received_rewards.Add(no);
			call.Response.rewards = new List<Response.Reward>();
			for (int i = 1; i <= 4; i++)
			{
				int type = Tables.Int("508_ChallengeWaveReward", no, "challengeArenaRewardTypeList" + i);
				if (type > 0)
				{
					call.Response.rewards.AddRange(call.Account.Give(type, Tables.Int("508_ChallengeWaveReward", no, "challengeArenaRewardNoList" + i),
						Tables.Int("508_ChallengeWaveReward", no, "challengeArenaRewardAmountList" + i)));
				}
			}
			Currencies(call);
		}

		// ------------------------------------------------------------------ the challenge tower

		static List<Response.ChallengeTowerInfo> TowerInfos(Account account)
		{
			if (account.State.challenge_tower_info_list == null)
			{
				account.State.challenge_tower_info_list = new List<Response.ChallengeTowerInfo>();
			}
			return account.State.challenge_tower_info_list;
		}

		static int TowerRegion()
		{
			return Tables.Int("102_InitData", 1, "startChallengeTowerRegionNo");
		}

		/// <summary> the floors of the tower in order (200_Region start, 201_Dungeon links) </summary>
		static List<int> TowerFloors()
		{
			List<int> floors = new List<int>();
			int count = Tables.Int("200_Region", TowerRegion(), "dungeonCount", 0);
			for (int no = Tables.Int("200_Region", TowerRegion(), "startDungeonNo"); no > 0 && floors.Count < count;
				no = Tables.Int("201_Dungeon", no, "linkedDungeonNo"))
			{
				floors.Add(no);
			}
			return floors;
		}

		static int TowerProgress(Account account)
		{
			if (account.State.challenge_tower_progress_index <= 0)
			{
				account.State.challenge_tower_progress_index = TowerFloors().FirstOrDefault();
			}
			return account.State.challenge_tower_progress_index;
		}

		static int TowerTries(Account account)
		{
			return Tables.Int("102_InitData", 1, "chTwTryCount", 0) + Tables.Int("504_VipBenefit", account.MyInfo.vip_grade, "vipChTwCountAdd", 0);
		}

		[Command(ServerKind.Game, C2S_Command.GET_CHALLENGE_TOWER_INFO)]
		static void GetChallengeTowerInfo(Call call)
		{
			Response state = call.Account.State;
			Response r = call.Response;
			r.challenge_tower_progress_index = TowerProgress(call.Account);
			r.challenge_tower_enter_count = state.challenge_tower_enter_count;
			r.challenge_tower_sweep_count = state.challenge_tower_sweep_count;
			r.challenge_tower_enter_count_buy_count = state.challenge_tower_enter_count_buy_count;
			r.challenge_tower_reward_reset_time = state.challenge_tower_reward_reset_time;
			r.challenge_tower_reward_id = state.challenge_tower_reward_id;
			r.challenge_tower_info_list = TowerInfos(call.Account);
		}

		/// <summary> how many friends reached the floor (the seed's friends' floors) </summary>
		[Command(ServerKind.Game, C2S_Command.GET_CHALLENGE_TOWER_FRIEND_INFO)]
		static void GetChallengeTowerFriendInfo(Call call)
		{
			Request.GetChallengeTowerFriendInfo floor = call.Request.get_challenge_tower_friend_info;
			List<int> floors = TowerFloors();
			if (floor == null || !floors.Contains(floor.dungeon_id))
			{
				call.Fail(ErrorCode.kInvalidDungeonID);
				return;
			}
			List<int> friendFloors = SeedValue(call.Account, "tower_friend_floors", new List<int>());
			call.Response.challenge_tower_frined_count = friendFloors.Count(f => floors.IndexOf(f) >= floors.IndexOf(floor.dungeon_id));
		}

		/// <summary> a floor up to the one in progress, with tries left; the areas of the floor (201_Dungeon) </summary>
		[Command(ServerKind.Game, C2S_Command.ENTER_CHALLENGE_TOWER)]
		static void EnterChallengeTower(Call call)
		{
			Account account = call.Account;
			Request.ChallengeTower tower = call.Request.challenge_tower_info;
			List<int> floors = TowerFloors();
			if (tower == null || !floors.Contains(tower.dungeon_id) || floors.IndexOf(tower.dungeon_id) > floors.IndexOf(TowerProgress(account)))
			{
				call.Fail(ErrorCode.kInvalidDungeonID);
				return;
			}
			if (account.State.challenge_tower_enter_count >= TowerTries(account))
			{
				call.Fail(ErrorCode.kChallengeTowerEnterCountOver);
				return;
			}
			int gold = BuffGold(call.Request.user_buff_list);
			if (account.MyInfo.gold < gold)
			{
				call.Fail(ErrorCode.kInsufficientGold);
				return;
			}
			account.MyInfo.gold -= gold;
			account.State.challenge_tower_enter_count++;
			account.Set("tower_floor", tower.dungeon_id);

			call.Response.dungeon_info = new Response.CombatInfo();
			call.Response.dungeon_info.area_data_ids = Areas(tower.dungeon_id);
			Currencies(call);
		}

		/// <summary> the areas of a dungeon: areaNoList then lastAreaNoList (201_Dungeon, -1 unused) </summary>
		static List<int> Areas(int dungeonNo)
		{
			List<int> areas = new List<int>();
			for (int i = 1; i <= 14; i++)
			{
				int area = Tables.Int("201_Dungeon", dungeonNo, "areaNoList" + i);
				if (area > 0)
				{
					areas.Add(area);
				}
			}
			int last = Tables.Int("201_Dungeon", dungeonNo, "lastAreaNoList1");
			if (last > 0)
			{
				areas.Add(last);
			}
			return areas;
		}

		/// <summary>
		/// a floor cleared: the grade by the creatures lost (none gold, one silver, more bronze) with the gold of that
		/// grade (201_Dungeon), the first clear's reward of 517_ChallengeTowerRewardSet, the next floor opens
		/// </summary>
		[Command(ServerKind.Game, C2S_Command.CLEAR_CHALLENGE_TOWER)]
		static void ClearChallengeTower(Call call)
		{
			Account account = call.Account;
			Request.ChallengeTower tower = call.Request.challenge_tower_info;
			List<int> floors = TowerFloors();
			if (tower == null || tower.dungeon_id != account.Get("tower_floor", 0))
			{
				call.Fail(ErrorCode.kCannotClearDungeon);
				return;
			}
			account.Set("tower_floor", 0);

			ChallengeTowerClearGradeType grade = TowerGrade(tower.dead_creature_count);
			Response.ChallengeTowerInfo info = TowerInfos(account).Find(t => t.challenge_tower_dungeon_id == tower.dungeon_id);
			if (info == null)
			{
				info = new Response.ChallengeTowerInfo { challenge_tower_dungeon_id = tower.dungeon_id };
				TowerInfos(account).Add(info);
			}
			if (grade > info.challenge_tower_clear_grade)
			{
				info.challenge_tower_clear_grade = grade;
			}

			int gold = Tables.Int("201_Dungeon", tower.dungeon_id, GradeGoldColumn(grade), 0);
			account.MyInfo.gold += gold;
			call.Response.rewards = new List<Response.Reward>();
			call.Response.is_challenge_tower_first_reward = !info.gain_first_reward;
			if (!info.gain_first_reward)
			{
				info.gain_first_reward = true;
				int order = floors.IndexOf(tower.dungeon_id) + 1;
				int set = account.State.challenge_tower_reward_id;
				call.Response.rewards = account.Give(Tables.Int("517_ChallengeTowerRewardSet", set, "chTwItemTypeList" + order),
					Tables.Int("517_ChallengeTowerRewardSet", set, "chTwItemNoList" + order),
					Tables.Int("517_ChallengeTowerRewardSet", set, "chTwItemAmountList" + order));
			}
			if (tower.dungeon_id == TowerProgress(account))
			{
				int next = Tables.Int("201_Dungeon", tower.dungeon_id, "linkedDungeonNo");
				account.State.challenge_tower_progress_index = floors.Contains(next) ? next : -1;
			}

			call.Response.challenge_tower_clear_grade = grade;
			call.Response.dungeon_gain_gold = gold;
			call.Response.challenge_tower_enter_count = account.State.challenge_tower_enter_count;
			call.Response.challenge_tower_reward_id = account.State.challenge_tower_reward_id;
			call.Response.challenge_tower_progress_index = account.State.challenge_tower_progress_index;
			Currencies(call);
		}

		internal static ChallengeTowerClearGradeType TowerGrade(int deadCreatureCount)
		{
			if (deadCreatureCount <= 0)
			{
				return ChallengeTowerClearGradeType.GOLD;
			}
			return deadCreatureCount == 1 ? ChallengeTowerClearGradeType.SILVER : ChallengeTowerClearGradeType.BRONZE;
		}

		static string GradeGoldColumn(ChallengeTowerClearGradeType grade)
		{
			switch (grade)
			{
				case ChallengeTowerClearGradeType.GOLD: return "goldGradeGold";
				case ChallengeTowerClearGradeType.SILVER: return "silverGradeGold";
				default: return "bronzeGradeGold";
			}
		}

		/// <summary> once a day: the gold of every cleared floor's best grade again </summary>
		[Command(ServerKind.Game, C2S_Command.SWEEP_CHALLENGE_TOWER)]
		static void SweepChallengeTower(Call call)
		{
			Account account = call.Account;
			List<Response.ChallengeTowerInfo> cleared = TowerInfos(account).FindAll(t => t.challenge_tower_clear_grade != ChallengeTowerClearGradeType.NONE);
			if (account.State.challenge_tower_sweep_count > 0 || cleared.Count == 0)
			{
				call.Fail(ErrorCode.kInvalidSweepDungeon);
				return;
			}
			int gold = 0;
			foreach (Response.ChallengeTowerInfo info in cleared)
			{
				gold += Tables.Int("201_Dungeon", info.challenge_tower_dungeon_id, GradeGoldColumn(info.challenge_tower_clear_grade), 0);
			}
			int max = Tables.Int("102_InitData", 1, "userGoldMaxLimit", int.MaxValue);
			gold = Math.Min(gold, Math.Max(0, max - account.MyInfo.gold));
			account.MyInfo.gold += gold;
			account.State.challenge_tower_sweep_count++;

			call.Response.sweep_dungeon_result = new Response.SweepDungeonResult { gain_gold = gold, rank = account.MyInfo.rank, exp = account.MyInfo.exp };
			call.Response.server_guild_exp = (account.State.my_guild_info != null) ? account.State.my_guild_info.exp : 0;
			Currencies(call);
		}

		// ------------------------------------------------------------------ the guild raid

		static List<Response.RaidInfo> Raids(Account account)
		{
			if (account.State.raid_list == null)
			{
				account.State.raid_list = new List<Response.RaidInfo>();
			}
			foreach (Response.RaidInfo raid in account.State.raid_list)
			{
				if (raid.members == null)
				{
					raid.members = new List<Response.RaidMemberInfo>();
				}
				if (raid.donator_nickname == null)
				{
					raid.donator_nickname = new List<string>();
				}
			}
			return account.State.raid_list;
		}

		static Response.RaidInfo Raid(Account account, long raidId)
		{
			return Raids(account).Find(r => r.raid_id == raidId);
		}

		/// <summary> the guild's raids (only for a member of a guild) </summary>
		[Command(ServerKind.Game, C2S_Command.GET_RAIDS)]
		static void GetRaids(Call call)
		{
			call.Response.raid_list = (call.Account.MyInfo.guild_id > 0) ? Raids(call.Account) : new List<Response.RaidInfo>();
		}

		/// <summary>
		/// a key creature of the raid (320_RaidList keyCreatureNo) given up, not in a deck: with requireCreatureCount
		/// donations the raid opens for battle (boss at full hp, raidTimeLimit)
		/// </summary>
		[Command(ServerKind.Game, C2S_Command.DONATE_CREATURE)]
		static void DonateCreature(Call call)
		{
			Account account = call.Account;
			Response.RaidInfo raid = Raid(account, call.Request.raid_id);
			Creature creature = account.State.creature_list.Find(c => c.creature_id == call.Request.creature_id);
			if (raid == null || account.MyInfo.guild_id <= 0)
			{
				call.Fail(ErrorCode.kNotExistRaid);
				return;
			}
			int required = Tables.Int("320_RaidList", raid.raid_data_id, "requireCreatureCount", 5);
			if (raid.state != Response.RaidInfo.RaidState.Summoning || raid.donation_count >= required)
			{
				call.Fail(ErrorCode.kNotAbleInCurrentState);
				return;
			}
			if (creature == null || creature.creature_data_id != Tables.Int("320_RaidList", raid.raid_data_id, "keyCreatureNo") || IsInDeck(account, creature.creature_id))
			{
				call.Fail(ErrorCode.kInvalidCreatureIndex);
				return;
			}

			account.State.creature_list.Remove(creature);
			raid.donation_count++;
			raid.donator_nickname.Add(account.MyInfo.nickname);
			Member(account, raid).donated_creature = true;
			if (raid.donation_count >= required)
			{
				raid.state = Response.RaidInfo.RaidState.Battle;
				raid.boss_hp = BossHp(raid.boss_data_id, raid.boss_level);
				raid.remain_time = Tables.Int("320_RaidList", raid.raid_data_id, "raidTimeLimit", 3600);
				raid.limited_start_time = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
				raid.limited_end_time = raid.limited_start_time + Tables.Int("320_RaidList", raid.raid_data_id, "raidActivePeriod", 0);
			}
			call.Response.donation_count = raid.donation_count;
			call.Response.donator_nickname = raid.donator_nickname;
			call.Response.server_guild_exp = (account.State.my_guild_info != null) ? account.State.my_guild_info.exp : 0;
		}

		/// <summary> the boss's full hp as the client counts it: 110_Creature baseHp + increaseHp a level above 1 </summary>
		static int BossHp(int creatureDataId, int level)
		{
			int baseHp = Tables.Int("110_Creature", creatureDataId, "baseHp", 0);
			int increaseHp = Tables.Int("110_Creature", creatureDataId, "increaseHp", 0);
			int maxLevel = Tables.Int("110_Creature", creatureDataId, "maxLevel", level);
			return baseHp + increaseHp * (Math.Min(level, maxLevel) - 1);
		}

		/// <summary>
		/// BUY_SHOP_ITEM of a raid level-down (RaidLevelDownPopup; 521_Shop item RaidDown, paid in the guild's gold): the
		/// raid's boss goes itemValue levels down, one of the raid's level-downs is used
		/// </summary>
		[ShopItem(ItemType.RaidDown)]
		static void RaidLevelDown(Call call, int shopNo)
		{
			Account account = call.Account;
			Response.RaidInfo raid = Raid(account, call.Request.buy_item_info.raid_id);
			Response.GuildInfo guild = account.State.my_guild_info;
			int cost = Tables.Int("521_Shop", shopNo, "buyCostAmount", 0);
			int levels = Tables.Int("521_Shop", shopNo, "itemValue", 1);
			if (raid == null || guild == null)
			{
				call.Fail(ErrorCode.kNotExistRaid);
				return;
			}
			if (raid.remain_level_down_count <= 0 || raid.boss_level - levels < 1)
			{
				call.Fail(ErrorCode.kCannotChangeRaidLevel);
				return;
			}
			if (guild.gold < cost)
			{
				call.Fail(ErrorCode.kInsufficientGold);
				return;
			}
			guild.gold -= cost;
			raid.boss_level -= levels;
			raid.remain_level_down_count--;
			call.Response.raid_info = raid;
			call.Response.server_guild_gold = guild.gold;
		}

		static bool IsInDeck(Account account, int creatureId)
		{
			return account.MyInfo.decks != null && account.MyInfo.decks.Exists(d =>
				d.creature1_id == creatureId || d.creature2_id == creatureId || d.creature3_id == creatureId || d.creature4_id == creatureId);
		}

		/// <summary> the account among the raid's members (added at its first donation or try) </summary>
		static Response.RaidMemberInfo Member(Account account, Response.RaidInfo raid)
		{
			Response.RaidMemberInfo member = raid.members.Find(m => m.user_id == account.UserId);
			if (member == null)
			{
				member = new Response.RaidMemberInfo { user_id = account.UserId, nickname = account.MyInfo.nickname, rank = account.MyInfo.rank };
				member.damage_grade = DamageGrade(0, BossHp(raid.boss_data_id, raid.boss_level));
				raid.members.Add(member);
			}
			member.leader_creature_data_id = LeaderDataId(account);
			return member;
		}

		/// <summary> a try at a raid in battle: the bp of 320_RaidList; the boss's hp as it stands now </summary>
		[Command(ServerKind.Game, C2S_Command.TRY_RAID)]
		static void TryRaid(Call call)
		{
			Account account = call.Account;
			Response.RaidInfo raid = Raid(account, call.Request.raid_id);
			if (raid == null || account.MyInfo.guild_id <= 0)
			{
				call.Fail(ErrorCode.kNotExistRaid);
				return;
			}
			if (raid.state != Response.RaidInfo.RaidState.Battle)
			{
				call.Fail(ErrorCode.kEndRaid);
				return;
			}
			int bp = Tables.Int("320_RaidList", raid.raid_data_id, "requireBp", 0);
			if (account.MyInfo.battle_point < bp)
			{
				call.Fail(ErrorCode.kInsufficientBattlePoint);
				return;
			}
			account.MyInfo.battle_point -= bp;
			raid.trying_raid_user_count++;
			account.Set("trying_raid_id", raid.raid_id);

			Response.RaidMemberInfo member = Member(account, raid);
			member.attack_count++;
			call.Response.try_raid_info = new Response.TryRaidInfo { remain_boss_hp = raid.boss_hp, damage = member.damage, gem_attack_id = -1 };
			call.Response.server_bp = account.MyInfo.battle_point;
			call.Response.server_guild_exp = (account.State.my_guild_info != null) ? account.State.my_guild_info.exp : 0;
		}

		/// <summary>
		/// the try's damage (DungeonUI.SendRaidResult) comes off the boss and adds to the member's damage and its grade;
		/// the boss down ends the raid as won
		/// </summary>
		[Command(ServerKind.Game, C2S_Command.END_TRYING_RAID)]
		static void EndTryingRaid(Call call)
		{
			Account account = call.Account;
			Response.RaidInfo raid = Raid(account, call.Request.raid_id);
			if (raid == null || account.Get("trying_raid_id", 0L) != call.Request.raid_id)
			{
				call.Fail(ErrorCode.kNotExistRaid);
				return;
			}
			account.Set("trying_raid_id", 0L);
			int damage = Math.Max(0, Math.Min(call.Request.damage, raid.boss_hp));
			raid.boss_hp -= damage;
			raid.trying_raid_user_count = Math.Max(0, raid.trying_raid_user_count - 1);
			Response.RaidMemberInfo member = Member(account, raid);
			member.damage += damage;
			member.damage_grade = DamageGrade(member.damage, BossHp(raid.boss_data_id, raid.boss_level));
			SetSeedValue(account, "raid_damage", SeedValue(account, "raid_damage", 0L) + damage);
			if (raid.boss_hp <= 0)
			{
				raid.state = Response.RaidInfo.RaidState.Successed;
			}
			call.Response.raid_damage = member.damage;
			call.Response.raid_info = raid;
		}

		/// <summary>
		/// the damage's grade as the client's RAID_DAMAGERANK (0 S .. 3 C): at least dealingForGradeList1 / 10000 of the boss's
		/// full hp is S, then A, B; below them C (102_InitData, as Util.GameContents.GetRaidDamageGradeList)
		/// </summary>
		internal static int DamageGrade(int damage, int bossMaxHp)
		{
			for (int grade = 0; grade < 3; grade++)
			{
				int share = Tables.Int("102_InitData", 1, "dealingForGradeList" + (grade + 1), 0);
				if (damage >= (int)(bossMaxHp * (share / 10000.0f)))
				{
					return grade;
				}
			}
			return 3;
		}

		/// <summary> the raid's record: index 0 the raid itself, then the seed's past raids, newest first </summary>
		[Command(ServerKind.Game, C2S_Command.GET_RAID_RECORD)]
		static void GetRaidRecord(Call call)
		{
			Account account = call.Account;
			Response.RaidInfo raid = Raid(account, call.Request.raid_id);
			List<Response.RaidInfo> past = SeedValue(account, "raid_history", new List<Response.RaidInfo>());
			int index = call.Request.raid_history_index;
			if (raid == null || index < 0 || index > past.Count)
			{
				call.Fail(ErrorCode.kNotExistRaid);
				return;
			}
			call.Response.raid_record = (index == 0) ? raid : past[index - 1];
		}

		[Command(ServerKind.Game, C2S_Command.GET_USER_RAID_RANKING)]
		static void GetUserRaidRanking(Call call)
		{
			int myRanking;
			List<Player> ranked = Ranked(call.Account, p => p.raid_damage, true, out myRanking);
			call.Response.user_raid_rank_list = ranked.Select((p, i) => new Response.UserRaidRankInfo
			{
				user_id = p.user_id, ranking = i + 1, rank = p.rank, nickname = p.nickname,
				leader_creature_data_id = p.leader_creature_data_id, damage = p.raid_damage,
			}).ToList();
			call.Response.my_ranking = myRanking;
		}

		[Command(ServerKind.Game, C2S_Command.GET_PREV_USER_RAID_RANKING)]
		static void GetPrevUserRaidRanking(Call call)
		{
			call.Response.user_raid_rank_list = SeedValue(call.Account, "prev_user_raid_ranking", new List<Response.UserRaidRankInfo>());
			call.Response.my_ranking = call.Response.user_raid_rank_list.FindIndex(u => u.user_id == call.Account.UserId) + 1;
		}

		/// <summary> the guilds by the raid damage of this season (the account's guild with its members' damage) </summary>
		[Command(ServerKind.Game, C2S_Command.GET_GUILD_RAID_RANKING)]
		static void GetGuildRaidRanking(Call call)
		{
			List<Response.GuildRaidRankInfo> guilds = SeedValue(call.Account, "guild_raid_ranking", new List<Response.GuildRaidRankInfo>());
			Response.GuildInfo mine = call.Account.State.my_guild_info;
			if (mine != null && call.Account.MyInfo.guild_id > 0)
			{
				long damage = Raids(call.Account).Sum(r => r.members.Sum(m => (long)m.damage));
				Response.RaidInfo raid = Raids(call.Account).FirstOrDefault();
				guilds.RemoveAll(g => g.guild_id == mine.guild_id);
				guilds.Add(new Response.GuildRaidRankInfo
				{
					guild_id = mine.guild_id, guild_mark = mine.mark, guild_name = mine.guild_name, guild_level = mine.level,
					member_count = mine.member_count, raid_boss_level = (raid != null) ? raid.boss_level : 0, damage = damage,
				});
			}
			guilds = guilds.OrderByDescending(g => g.damage).ThenBy(g => g.guild_id).ToList();
			for (int i = 0; i < guilds.Count; i++)
			{
				guilds[i].ranking = i + 1;
			}
			call.Response.guild_raid_rank_list = guilds;
			call.Response.my_ranking = (mine != null) ? guilds.FindIndex(g => g.guild_id == mine.guild_id) + 1 : 0;
		}

		[Command(ServerKind.Game, C2S_Command.GET_PREV_GUILD_RAID_RANKING)]
		static void GetPrevGuildRaidRanking(Call call)
		{
			call.Response.guild_raid_rank_list = SeedValue(call.Account, "prev_guild_raid_ranking", new List<Response.GuildRaidRankInfo>());
			Response.GuildInfo mine = call.Account.State.my_guild_info;
			call.Response.my_ranking = (mine != null) ? call.Response.guild_raid_rank_list.FindIndex(g => g.guild_id == mine.guild_id) + 1 : 0;
		}
	}
}
