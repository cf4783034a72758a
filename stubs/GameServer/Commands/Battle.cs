// Stand-in servers, commands of the story battles: ENTER_DUNGEON (the areas, what each enemy drops, the helper's leader,
// the action points), CLEAR_DUNGEON (the gains of the entered dungeon: its drops, enemy gold and exp, creature exp, the
// next dungeon opened), SWEEP_DUNGEON (cleared dungeons again without a battle, for sweep tickets) and
// GET_EVENT_DUNGEON_LIST (the advent regions of 200_Region and how far the account came in each); a normal region's
// clear reward waits for RECEIVE_REGION_REWARD.
// The numbers are the tables' and the client's own formulas (CreatureActivatior.AcquireGold/AcquireExp).
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
	using creatures;
	using ItemType = Creatures.ItemType;
	using RegionType = Creatures.RegionType;

	static class BattleCommands
	{
		const string DungeonTable = "201_Dungeon";
		const string AreaTable = "202_Area";
		const string EntryKey = "dungeon_entry";

		static readonly Random _random = new Random();

		/// <summary> what the server handed out at the entry, checked and paid at the clear </summary>
		sealed class Entry
		{
			public int region_id;
			public int dungeon_id;
			public List<int> areas = new List<int>();
			public List<int> dropped_creature = new List<int>();
			public List<int> dropped_item = new List<int>();
		}

		[Command(ServerKind.Game, C2S_Command.ENTER_DUNGEON)]
		static void EnterDungeon(Call call)
		{
			Account account = call.Account;
			Response.MyInfo info = account.MyInfo;
			Request.Dungeon dungeon = call.Request.dungeon_info;
			if (dungeon == null || !Tables.Rows(DungeonTable).ContainsKey(dungeon.dungeon_id)
				|| Tables.Int(DungeonTable, dungeon.dungeon_id, "regionNo") != dungeon.region_id)
			{
				call.Fail(ErrorCode.kInvalidDungeonID);
				return;
			}
			if (!IsOpened(account, dungeon.region_id, dungeon.dungeon_id))
			{
				call.Fail(ErrorCode.kDungeonOver);
				return;
			}

			// the user buffs are shop rows paid in gold (SupporterSelectListViewer checks the gold too)
			int ap = Tables.Int(DungeonTable, dungeon.dungeon_id, "reqAp", 0);
			List<int> buffs = call.Request.user_buff_list ?? new List<int>();
			int buffGold = buffs.Sum(no => Math.Max(0, Tables.Int("521_Shop", no, "buyCostAmount", 0)));
			if (info.action_point < ap)
			{
				call.Fail(ErrorCode.kInsufficientActionPoint);
				return;
			}
			if (info.gold < buffGold)
			{
				call.Fail(ErrorCode.kInsufficientGold);
				return;
			}
			info.action_point -= ap;
			info.gold -= buffGold;

			Entry entry = new Entry { region_id = dungeon.region_id, dungeon_id = dungeon.dungeon_id, areas = Areas(dungeon.dungeon_id) };
			foreach (int area in entry.areas)
			{
				RollDrops(area, entry.dropped_creature, entry.dropped_item);
			}
			account.Set(EntryKey, entry);

			Response.CombatInfo combat = new Response.CombatInfo();
			combat.area_data_ids = entry.areas;
			combat.dropped_creature = entry.dropped_creature;
			combat.dropped_item = entry.dropped_item;
			OtherUser friend = dungeon.friend_user_id > 0 ? Users.Find(account, dungeon.friend_user_id) : null;
			if (friend != null && friend.leader_creature_data_id > 0)
			{
				account.Set("friend_rented_" + friend.user_id, DateTimeOffset.UtcNow.ToUnixTimeSeconds());
				combat.friend_leader_creature = Users.Deck(friend.leader_creature_data_id)[0];
				combat.friend_leader_creature.level = Math.Max(1, friend.rank);
				combat.friend_leader_creature_item = new List<Item>();
			}
			call.Response.dungeon_info = combat;
			SocialCommands.ServerValues(account, call.Response);
		}

		[Command(ServerKind.Game, C2S_Command.CLEAR_DUNGEON)]
		static void ClearDungeon(Call call)
		{
			Account account = call.Account;
			Request.Dungeon dungeon = call.Request.dungeon_info;
			Entry entry = account.Get<Entry>(EntryKey, null);
			if (dungeon == null || entry == null || entry.dungeon_id != dungeon.dungeon_id)
			{
				call.Fail(ErrorCode.kCannotClearDungeon);
				return;
			}
			account.Set(EntryKey, null);

			Response r = call.Response;
			r.rewards = new List<Response.Reward>();
			foreach (int no in entry.dropped_creature.Where(no => no > 0))
			{
				r.rewards.AddRange(account.Give((int)ItemType.Creature, no, 1));
			}
			foreach (int no in entry.dropped_item.Where(no => no > 0))
			{
				r.rewards.AddRange(account.Give((int)ItemType.CreatureItem, no, 1));
			}

			Gains gains = Gain(entry.dungeon_id, entry.areas, 1);
			r.dungeon_gain_gold = gains.gold;
			r.dungeon_gain_user_exp = gains.exp;
			r.dungeon_gain_creature_exp = gains.creatureExp;
			r.levelup_creature_info = Pay(account, gains);
			RegionCleared(account, entry.region_id, entry.dungeon_id);
			Progress(account, entry.region_id, entry.dungeon_id);
			Stars(account, entry.dungeon_id, Math.Max(1, 3 - dungeon.dead_creature_count));
			SocialCommands.ServerValues(account, r);
		}

		[Command(ServerKind.Game, C2S_Command.SWEEP_DUNGEON)]
		static void SweepDungeon(Call call)
		{
			Account account = call.Account;
			Response.MyInfo info = account.MyInfo;
			Request.SweepDungeon sweep = call.Request.sweep_dungeon_info;
			if (sweep == null || !Tables.Rows(DungeonTable).ContainsKey(sweep.dungeon_id) || sweep.sweep_count <= 0)
			{
				call.Fail(ErrorCode.kInvalidSweepDungeon);
				return;
			}
			if (!IsCleared(account, sweep.region_id, sweep.dungeon_id) || StarsOf(account, sweep.dungeon_id) < 3)
			{
				call.Fail(ErrorCode.kInvalidSweepDungeon);
				return;
			}
			int ap = Tables.Int(DungeonTable, sweep.dungeon_id, "reqAp", 0) * sweep.sweep_count;
			if (info.sweep_ticket < sweep.sweep_count)
			{
				call.Fail(ErrorCode.kInsufficientSweepTicket);
				return;
			}
			if (info.action_point < ap)
			{
				call.Fail(ErrorCode.kInsufficientActionPoint);
				return;
			}
			info.sweep_ticket -= sweep.sweep_count;
			info.action_point -= ap;

			Response r = call.Response;
			r.rewards = new List<Response.Reward>();
			List<int> areas = new List<int>();
			for (int i = 0; i < sweep.sweep_count; i++)
			{
				List<int> run = Areas(sweep.dungeon_id);
				areas.AddRange(run);
				List<int> creatures = new List<int>();
				List<int> items = new List<int>();
				foreach (int area in run)
				{
					RollDrops(area, creatures, items);
				}
				foreach (int no in creatures.Where(no => no > 0))
				{
					r.rewards.AddRange(account.Give((int)ItemType.Creature, no, 1));
				}
				foreach (int no in items.Where(no => no > 0))
				{
					r.rewards.AddRange(account.Give((int)ItemType.CreatureItem, no, 1));
				}
			}

			Gains gains = Gain(sweep.dungeon_id, areas, sweep.sweep_count);
			r.sweep_dungeon_result = new Response.SweepDungeonResult();
			r.sweep_dungeon_result.gain_gold = gains.gold;
			r.sweep_dungeon_result.gain_exp = gains.exp;
			r.sweep_dungeon_result.gain_creature_exp = gains.creatureExp;
			r.levelup_creature_info = Pay(account, gains);
			r.sweep_dungeon_result.rank = info.rank;
			r.sweep_dungeon_result.exp = info.exp;
			SocialCommands.ServerValues(account, r);
		}

		/// <summary> the advent regions (200_Region type Advent), open now, with the account's progress in each </summary>
		[Command(ServerKind.Game, C2S_Command.GET_EVENT_DUNGEON_LIST)]
		static void GetEventDungeonList(Call call)
		{
			Account account = call.Account;
			call.Response.event_dungeon_list = new List<Response.EventDungeon>();
			if (call.Request.event_dungeon_type != (int)Creatures.DUNGEON_TYPE.DUNGEON_TYPE_ADVENT)
			{
				return;
			}
			long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
			foreach (KeyValuePair<int, Dictionary<string, string>> region in Tables.Rows("200_Region"))
			{
				if (Tables.Int("200_Region", region.Key, "type") != (int)RegionType.Advent)
				{
					continue;
				}
				int progress = AdventProgress(account, region.Key);
				call.Response.event_dungeon_list.Add(new Response.EventDungeon
				{
					region_data_id = region.Key,
					progress_id = progress,
					is_cleared = account.Get("advent_cleared_" + region.Key, false),
					start_time = now - 3600,
					end_time = now + 6 * 24 * 3600,
					remain_time = 6 * 24 * 3600,
				});
			}
		}

		/// <summary>
		/// seconds since that player's leader last came along as a helper (FriendInfo.rent_time; the client frees him
		/// once it reaches 102_InitData friendAccompanyCooldown); never rented: the whole cooldown
		/// </summary>
		public static long RentTime(Account account, int userId)
		{
			long cooldown = Tables.Int("102_InitData", 1, "friendAccompanyCooldown", 0);
			long rented = account.Get<long>("friend_rented_" + userId, 0);
			return rented <= 0 ? cooldown : Math.Max(0, DateTimeOffset.UtcNow.ToUnixTimeSeconds() - rented);
		}

		// ------------------------------------------------------------ rules

		/// <summary> the areas of a dungeon as TableDungeon.ComposeRandomArea picks them: areaCount - 1 areas, then a last one </summary>
		static List<int> Areas(int dungeonId)
		{
			int count = Tables.Int(DungeonTable, dungeonId, "areaCount", 0);
			List<int> areas = Column(DungeonTable, dungeonId, "areaNoList", 14);
			List<int> last = Column(DungeonTable, dungeonId, "lastAreaNoList", 2);
			List<int> result = new List<int>();
			if (count <= 0 || areas.Count == 0)
			{
				return result;
			}
			if (count == 1)
			{
				result.Add(areas[0]);
				return result;
			}
			lock (_random)
			{
				for (int i = 0; i < count - 1; i++)
				{
					result.Add(areas[_random.Next(areas.Count)]);
				}
				result.Add(last.Count > 0 ? last[_random.Next(last.Count)] : areas[areas.Count - 1]);
			}
			return result;
		}

		/// <summary> for each enemy of the area, in creation order: the creature or item it drops (202_Area rates in percent), or 0 </summary>
		static void RollDrops(int area, List<int> creatures, List<int> items)
		{
			for (int k = 1; k <= 4; k++)
			{
				if (Tables.Int(AreaTable, area, "creatureNoList" + k, -1) <= 0)
				{
					continue;
				}
				int creature = 0;
				int item = 0;
				lock (_random)
				{
					if (_random.Next(100) < Tables.Int(AreaTable, area, "creatureDropRateList" + k, 0))
					{
						creature = Math.Max(0, Tables.Int(AreaTable, area, "creatureDropNoList" + k, 0));
					}
					else if (_random.Next(100) < Tables.Int(AreaTable, area, "itemDropRateList" + k, 0))
					{
						item = Math.Max(0, Tables.Int(AreaTable, area, "itemDropNoList" + k, 0));
					}
				}
				creatures.Add(creature);
				items.Add(item);
			}
		}

		sealed class Gains
		{
			public int gold;
			public int exp;
			public int creatureExp;
		}

		/// <summary> every enemy's gold and exp at the dungeon's level (CreatureActivatior.AcquireGold/AcquireExp), the dungeon's creature exp per run </summary>
		static Gains Gain(int dungeonId, List<int> areas, int runs)
		{
			Gains gains = new Gains();
			int level = Math.Max(1, Tables.Int(DungeonTable, dungeonId, "dungeonLevel", 1));
			foreach (int area in areas)
			{
				for (int k = 1; k <= 4; k++)
				{
					int creature = Tables.Int(AreaTable, area, "creatureNoList" + k, -1);
					if (creature <= 0)
					{
						continue;
					}
					int gold = Tables.Int("110_Creature", creature, "dropGold", 0);
					int exp = Tables.Int("110_Creature", creature, "exp", 0);
					gains.gold += (int)(gold + (level - 1) * 0.1f * gold);
					gains.exp += (int)(exp + (level - 1) * 0.1f * exp);
				}
			}
			gains.creatureExp = Math.Max(0, Tables.Int(DungeonTable, dungeonId, "creatureExp", 0)) * runs;
			return gains;
		}

		/// <summary> the gold, the user's exp (101_UserRank nextExp raises the rank) and the deck's creature exp; the creatures that rose a level </summary>
		static List<Creature> Pay(Account account, Gains gains)
		{
			Response.MyInfo info = account.MyInfo;
			info.gold += gains.gold;
			info.exp += gains.exp;
			while (Tables.Int("101_UserRank", info.rank, "nextExp", 0) > 0 && info.exp >= Tables.Int("101_UserRank", info.rank, "nextExp", 0)
				&& Tables.Rows("101_UserRank").ContainsKey(info.rank + 1))
			{
				info.exp -= Tables.Int("101_UserRank", info.rank, "nextExp", 0);
				info.rank += 1;
			}

			List<Creature> levelUps = new List<Creature>();
			foreach (Creature creature in Users.MyDeck(account).Where(c => c.creature_id > 0))
			{
				int level = creature.level;
				CreatureCommands.AddCreatureExp(creature, gains.creatureExp);
				if (creature.level != level)
				{
					levelUps.Add(creature);
				}
			}
			return levelUps;
		}

		static bool IsOpened(Account account, int regionId, int dungeonId)
		{
			switch ((RegionType)Tables.Int("200_Region", regionId, "type", 0))
			{
				case RegionType.Normal:
					return IsOnPath(NormalStart(), account.MyInfo.dungeon_progress_index, dungeonId, true);
				case RegionType.Advent:
					return IsOnPath(AdventStart(regionId), AdventProgress(account, regionId), dungeonId, true);
				case RegionType.Ruins:
					int ruin = account.MyInfo.ruin_region_index.IndexOf(regionId);
					return ruin >= 0 && account.MyInfo.ruin_progress_index[ruin] >= dungeonId;
			}
			return true;
		}

		static bool IsCleared(Account account, int regionId, int dungeonId)
		{
			switch ((RegionType)Tables.Int("200_Region", regionId, "type", 0))
			{
				case RegionType.Normal:
					return IsOnPath(NormalStart(), account.MyInfo.dungeon_progress_index, dungeonId, false);
				case RegionType.Advent:
					return account.Get("advent_cleared_" + regionId, false)
						|| IsOnPath(AdventStart(regionId), AdventProgress(account, regionId), dungeonId, false);
			}
			return false;
		}

		static int NormalStart()
		{
			return Tables.Int("102_InitData", 1, "startDungeon");
		}

		static int AdventStart(int regionId)
		{
			return Tables.Int("200_Region", regionId, "startDungeonNo");
		}

		static int AdventProgress(Account account, int regionId)
		{
			return account.Get("advent_progress_" + regionId, AdventStart(regionId));
		}

		/// <summary> whether the dungeon comes before the progress dungeon on the linked chain from start (or is it, when that counts) </summary>
		static bool IsOnPath(int start, int progress, int dungeonId, bool isProgressIncluded)
		{
			foreach (int no in Chain(start))
			{
				if (no == progress)
				{
					return isProgressIncluded && no == dungeonId;
				}
				if (no == dungeonId)
				{
					return true;
				}
			}
			return false;
		}

		static List<int> Chain(int start)
		{
			List<int> chain = new List<int>();
			for (int no = start; no > 0 && !chain.Contains(no) && Tables.Rows(DungeonTable).ContainsKey(no); no = Tables.Int(DungeonTable, no, "linkedDungeonNo", -1))
			{
				chain.Add(no);
			}
			return chain;
		}

		/// <summary> a first clear of the progress dungeon opens the linked one (normal: dungeon_progress_index, advent: per region, ruins: my_info.ruin_progress_index) </summary>
		static void Progress(Account account, int regionId, int dungeonId)
		{
			int next = Tables.Int(DungeonTable, dungeonId, "linkedDungeonNo", -1);
			switch ((RegionType)Tables.Int("200_Region", regionId, "type", 0))
			{
				case RegionType.Normal:
					if (account.MyInfo.dungeon_progress_index == dungeonId && next > 0)
					{
						account.MyInfo.dungeon_progress_index = next;
						account.MyInfo.new_dungeon = true;
					}
					break;
				case RegionType.Advent:
					if (AdventProgress(account, regionId) == dungeonId)
					{
						if (next > 0)
						{
							account.Set("advent_progress_" + regionId, next);
						}
						else
						{
							account.Set("advent_cleared_" + regionId, true);
						}
					}
					break;
				case RegionType.Ruins:
					int ruin = account.MyInfo.ruin_region_index.IndexOf(regionId);
					if (ruin >= 0 && account.MyInfo.ruin_progress_index[ruin] == dungeonId && next > 0)
					{
						account.MyInfo.ruin_progress_index[ruin] = next;
					}
					break;
			}
		}

		/// <summary>
		/// a first clear of a normal region's last dungeon (the linked one lies in another region, or none): the region's
		/// clear reward waits in my_info.region_reward (the world map shows it from the next GET_MY_INFO)
		/// </summary>
		static void RegionCleared(Account account, int regionId, int dungeonId)
		{
			Response.MyInfo info = account.MyInfo;
			int next = Tables.Int(DungeonTable, dungeonId, "linkedDungeonNo", -1);
			if ((RegionType)Tables.Int("200_Region", regionId, "type", 0) != RegionType.Normal || StarsOf(account, dungeonId) > 0
				|| (next > 0 && Tables.Int(DungeonTable, next, "regionNo") == regionId))
			{
				return;
			}
			if (info.region_reward == null)
			{
				info.region_reward = new List<int>();
			}
			if (!info.region_reward.Contains(regionId))
			{
				info.region_reward.Add(regionId);
			}
		}

		/// <summary> the clear reward of a region (200_Region clearRewardGem), once, after its clear </summary>
		[Command(ServerKind.Game, C2S_Command.RECEIVE_REGION_REWARD)]
		static void ReceiveRegionReward(Call call)
		{
			Response.MyInfo info = call.Account.MyInfo;
			int regionId = call.Request.region_id;
			if (info.region_reward == null || !info.region_reward.Remove(regionId))
			{
				call.Fail(ErrorCode.kNotExistRegionReward);
				return;
			}
			info.gem += Tables.Int("200_Region", regionId, "clearRewardGem", 0);
			ShopCommands.PutCurrencies(call);
		}

		/// <summary> the best stars of a dungeon (3 less the creatures lost, at least 1), as GET_MY_INFO hands them out </summary>
		static void Stars(Account account, int dungeonId, int stars)
		{
			Response.MyInfo info = account.MyInfo;
			if (info.star_dungeon_ids == null)
			{
				info.star_dungeon_ids = new List<int>();
				info.star_count = new List<int>();
			}
			int index = info.star_dungeon_ids.IndexOf(dungeonId);
			if (index < 0)
			{
				info.star_dungeon_ids.Add(dungeonId);
				info.star_count.Add(stars);
			}
			else if (info.star_count[index] < stars)
			{
				info.star_count[index] = stars;
			}
		}

		internal static int StarsOf(Account account, int dungeonId)
		{
			Response.MyInfo info = account.MyInfo;
			int index = info.star_dungeon_ids != null ? info.star_dungeon_ids.IndexOf(dungeonId) : -1;
			return index >= 0 && index < info.star_count.Count ? info.star_count[index] : 0;
		}

		static List<int> Column(string table, int no, string prefix, int count)
		{
			List<int> values = new List<int>();
			for (int i = 1; i <= count; i++)
			{
				int value = Tables.Int(table, no, prefix + i, -1);
				if (value > 0)
				{
					values.Add(value);
				}
			}
			return values;
		}
	}
}
