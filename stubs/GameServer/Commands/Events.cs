// Stand-in servers, commands of the event popups beside the shop's (Commands/Shop.cs): the event banners
// (GET_PURCHASE_EVENT_BANNER: files under Patch/, served by the web side), the rewards of the purchase events
// (PurchaseEventPopup: the rank achievement rewards of 198_AchieveRank, the counted events of the server data
// "accumulate_purchase_event", "accumulate_use_event", "attendance_event", "rank_achieve_event", "gacha_event",
// "daily_purchase_event" and "daily_use_event", the gem payback of the account's gem_payback_info),
// the achievement packages (526_AchievePackage, the account's buy_package_info), and the bonus roulette (DAILY_ROULETTE,
// the roulette products of 521_Shop on the wheels of 501_ItemDropRate and 511_SpecialRouletteReward, the server data
// "special_roulette"), and the world map's star rewards (RECEIVE_STAR_REWARD, 509_StarReward).
// An event reward is given once; a reward whose count is not reached is refused with the code the client shows.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
	using creatures;
	using ItemType = Creatures.ItemType;

	/// <summary> one prize of an event (item_type; item_value: the row of a creature or item, else the amount) </summary>
	public sealed class EventPrize
	{
		public int item_type;
		public int item_value;
		public int item_sub_value;
	}

	/// <summary> a reward step of a counted event: its number, the count it needs, its prizes </summary>
	public sealed class EventStep
	{
		public int reward_no;
		public int reward_count;
		public List<EventPrize> reward_list = new List<EventPrize>();
	}

	/// <summary>
	/// a counted event as the server keeps it: what the account has reached, the steps, the steps received; a daily event
	/// (a step a day, reward_no the day from 0) has today (day, from 1) and what each day reached (day_counts)
	/// </summary>
	public sealed class CountedEvent
	{
		public long remain_time;
		public int achieve_count;
		public List<EventStep> steps = new List<EventStep>();
		public List<int> received = new List<int>();
		public int day;
		public List<int> day_counts = new List<int>();

		/// <summary> what a step's count is held against: a daily event's day of that step, else the event's count </summary>
		public int Reached(EventStep step)
		{
			return (step.reward_no >= 0 && step.reward_no < day_counts.Count) ? day_counts[step.reward_no] : achieve_count;
		}
	}

	/// <summary> the special roulette of the server data "special_roulette" </summary>
	public sealed class SpecialRoulette
	{
		public int index;
		public long start_date;
		public long end_date;
		public long remain_time;
		public int point;
		public bool free;
	}

	static class EventCommands
	{
		static readonly Random _random = new Random();

		#region rewards
		static int Pick(int count)
		{
			lock (_random)
			{
				return _random.Next(count);
			}
		}

		// the place of the chosen one among weights (a weight of 0 or less is never chosen)
		static int PickByWeight(List<int> weights)
		{
			int total = weights.Where(w => w > 0).Sum();
			int roll = Pick(Math.Max(total, 1));
			for (int i = 0; i < weights.Count; i++)
			{
				if (weights[i] <= 0)
				{
					continue;
				}
				if (roll < weights[i])
				{
					return i;
				}
				roll -= weights[i];
			}
			return 0;
		}

		/// <summary>
		/// gives one prize to the account and adds it to the answer: a creature or item of that row, a gacha ticket as the
		/// creature (item) it draws, anything else that amount
		/// </summary>
		static void Give(Call call, int type, int value)
		{
			if (type <= 0)
			{
				return;
			}
			List<Response.Reward> given;
			switch ((ItemType)type)
			{
				case ItemType.Creature:
				case ItemType.CreatureItem:
					given = call.Account.Give(type, value, 1);
					break;

				case ItemType.GachaTicket:
				case ItemType.ItemGachaTicket:
				{
					bool creature = type == (int)ItemType.GachaTicket;
					List<int> rows = Tables.Rows(creature ? "110_Creature" : "160_CreatureItem").Keys.ToList();
					given = call.Account.Give(creature ? (int)ItemType.Creature : (int)ItemType.CreatureItem, rows[Pick(rows.Count)], 1);
					given.ForEach(r => r.type = type);
					break;
				}

				default:
					given = call.Account.Give(type, 0, value);
					break;
			}
			if (call.Response.rewards == null)
			{
				call.Response.rewards = new List<Response.Reward>();
			}
			call.Response.rewards.AddRange(given);
		}
		#endregion

		#region event banners and the purchase events
		/// <summary> the banners of the events on now: the paths of the server data "event_banners" on the web side </summary>
		[Command(ServerKind.Game, C2S_Command.GET_PURCHASE_EVENT_BANNER)]
		static void GetPurchaseEventBanner(Call call)
		{
			Dictionary<string, string> paths = call.Account.Get("event_banners", new Dictionary<string, string>());
			Newtonsoft.Json.Linq.JObject banner = new Newtonsoft.Json.Linq.JObject();
			foreach (KeyValuePair<string, string> path in paths)
			{
				banner[path.Key] = "http://127.0.0.1:" + call.Server.Ports.Http + "/" + path.Value;
			}
			call.Response.purchase_event_banner = banner.ToObject<Response.PurchaseEventBanner>();
		}

		// the rank achievement rewards (198_AchieveRank) received
		static List<int> RankAchieveReceived(Call call)
		{
			return call.Account.Get("rank_achieve_received", new List<int>());
		}

		[Command(ServerKind.Game, C2S_Command.GET_USER_RANK_ACHIEVE_REWARD_INFO)]
		static void GetUserRankAchieveRewardInfo(Call call)
		{
			call.Response.received_user_rank_achieve_rewards = RankAchieveReceived(call);
		}

		/// <summary> the rewards of a 198_AchieveRank row (receive_reward_index) once the account's rank reaches it </summary>
		[Command(ServerKind.Game, C2S_Command.RECEIVE_USER_RANK_ACHIEVE_REWARD)]
		static void ReceiveUserRankAchieveReward(Call call)
		{
			int no = call.Request.receive_reward_index;
			List<int> received = RankAchieveReceived(call);
			if (!Tables.Rows("198_AchieveRank").ContainsKey(no))
			{
				call.Fail(ErrorCode.kInvalidEventRewardInfo);
				return;
			}
			if (received.Contains(no))
			{
				call.Fail(ErrorCode.kAlreadyReceiveReward);
				return;
			}
			if (call.Account.MyInfo.rank < Tables.Int("198_AchieveRank", no, "achieveRankValue"))
			{
				call.Fail(ErrorCode.kCannotReceiveReward);
				return;
			}
			received.Add(no);
			call.Account.Set("rank_achieve_received", received);
			for (int i = 1; i <= 4; i++)
			{
				int type = Tables.Int("198_AchieveRank", no, "rewardTypeList" + i);
				bool isRow = type == (int)ItemType.Creature || type == (int)ItemType.CreatureItem;
				Give(call, type, isRow ? Tables.Int("198_AchieveRank", no, "rewardNoList" + i) : Tables.Int("198_AchieveRank", no, "rewardAmountList" + i));
			}
			ShopCommands.PutCurrencies(call);
		}

		static CountedEvent Counted(Call call, string key)
		{
			return call.Account.Get<CountedEvent>(key, null);
		}

		static List<Response.PurchaseEventReward> PurchaseEventRewards(EventStep step)
		{
			return step.reward_list.Select(p => new Response.PurchaseEventReward { item_type = p.item_type, item_value = p.item_value, item_sub_value = p.item_sub_value }).ToList();
		}

		// the steps of a counted event as the purchase events show them (is_enable_receive: not yet received; of a daily event:
		// reached and not yet received)
		static CountedEvent PutPurchaseEvent(Call call, string key)
		{
			CountedEvent counted = Counted(call, key);
			call.Response.purchase_event_info = new List<Response.PurchaseEvent>();
			if (counted == null)
			{
				return null;
			}
			bool daily = counted.day_counts.Count > 0;
			foreach (EventStep step in counted.steps)
			{
				call.Response.purchase_event_info.Add(new Response.PurchaseEvent
				{
					reward_no = step.reward_no,
					reward_count = step.reward_count,
					is_enable_receive = !counted.received.Contains(step.reward_no) && (!daily || counted.Reached(step) >= step.reward_count),
					reward_list = PurchaseEventRewards(step),
				});
			}
			call.Response.purchase_event_achieve_count = counted.achieve_count;
			call.Response.remain_purchase_end_date = counted.remain_time;
			return counted;
		}

		/// <summary> the accumulated-purchase event: its steps (is_enable_receive: not yet received), the rubies bought in it </summary>
		[Command(ServerKind.Game, C2S_Command.GET_ACCUMULATE_PURCHASE_EVENT_REWARD_INFO)]
		static void GetAccumulatePurchaseEventRewardInfo(Call call)
		{
			PutPurchaseEvent(call, "accumulate_purchase_event");
		}

		// a step of a counted event (by its reward_no), once its count is reached
		static void ReceiveStep(Call call, string key, int rewardNo, ErrorCode noEvent, ErrorCode notReached)
		{
			CountedEvent counted = Counted(call, key);
			if (counted == null)
			{
				call.Fail(noEvent);
				return;
			}
			EventStep step = counted.steps.Find(s => s.reward_no == rewardNo);
			if (step == null)
			{
				call.Fail(ErrorCode.kInvalidPurchaseEventRewardNo);
				return;
			}
			if (counted.received.Contains(rewardNo))
			{
				call.Fail(ErrorCode.kAlreadyReceiveReward);
				return;
			}
			if (counted.Reached(step) < step.reward_count)
			{
				call.Fail(notReached);
				return;
			}
			counted.received.Add(rewardNo);
			call.Account.Set(key, counted);
			foreach (EventPrize prize in step.reward_list)
			{
				Give(call, prize.item_type, prize.item_value);
			}
			ShopCommands.PutCurrencies(call);
		}

		[Command(ServerKind.Game, C2S_Command.RECEIVE_ACCUMULATE_PURCHASE_EVENT_REWARD)]
		static void ReceiveAccumulatePurchaseEventReward(Call call)
		{
			ReceiveStep(call, "accumulate_purchase_event", call.Request.purchase_event_reward_no, ErrorCode.kNoExistAccumulatePurchaseEvent, ErrorCode.kInsufficientPurchaseEventCount);
		}

		// the steps of a counted event that is asked by its counts (attendance, rank, gacha), the count reached
		static void PutEventInfo(Call call, string key)
		{
			CountedEvent counted = Counted(call, key);
			call.Response.event_info = new List<Response.EventInfo>();
			if (counted == null)
			{
				return;
			}
			foreach (EventStep step in counted.steps)
			{
				call.Response.event_info.Add(new Response.EventInfo
				{
					reward_count = step.reward_count,
					is_enable_receive = counted.achieve_count >= step.reward_count && !counted.received.Contains(step.reward_no),
					reward_list = step.reward_list.Select(p => new Response.EventReward { item_type = p.item_type, item_value = p.item_value, item_sub_value = p.item_sub_value }).ToList(),
				});
			}
			call.Response.event_achieve_count = counted.achieve_count;
			call.Response.remain_event_end_date = counted.remain_time;
		}

		// a step asked by its count (receive_event_reward_count)
		static void ReceiveByCount(Call call, string key, ErrorCode noEvent)
		{
			CountedEvent counted = Counted(call, key);
			EventStep step = (counted != null) ? counted.steps.Find(s => s.reward_count == call.Request.receive_event_reward_count) : null;
			ReceiveStep(call, key, (step != null) ? step.reward_no : -1, noEvent, ErrorCode.kInsufficientEventCount);
		}

		/// <summary> the event attendance: its steps by the days attended (reward_count), the days attended </summary>
		[Command(ServerKind.Game, C2S_Command.GET_ATTENDANCE_EVENT_REWARD_INFO)]
		static void GetAttendanceEventRewardInfo(Call call)
		{
			PutEventInfo(call, "attendance_event");
		}

		// the attendance steps are asked by their count of days
		[Command(ServerKind.Game, C2S_Command.RECEIVE_ATTENDANCE_EVENT_REWARD)]
		static void ReceiveAttendanceEventReward(Call call)
		{
			ReceiveByCount(call, "attendance_event", ErrorCode.kNoExistAttendanceEvent);
		}

		// the rank achievement event counts the account's rank
		static void CountRank(Call call)
		{
			CountedEvent counted = Counted(call, "rank_achieve_event");
			if (counted != null)
			{
				counted.achieve_count = call.Account.MyInfo.rank;
				call.Account.Set("rank_achieve_event", counted);
			}
		}

		/// <summary> the rank achievement event: its steps by the rank (reward_count), the account's rank </summary>
		[Command(ServerKind.Game, C2S_Command.GET_USER_RANK_ACHIEVE_EVENT_REWARD_INFO)]
		static void GetUserRankAchieveEventRewardInfo(Call call)
		{
			CountRank(call);
			PutEventInfo(call, "rank_achieve_event");
		}

		[Command(ServerKind.Game, C2S_Command.RECEIVE_USER_RANK_ACHIEVE_EVENT_REWARD)]
		static void ReceiveUserRankAchieveEventReward(Call call)
		{
			CountRank(call);
			ReceiveByCount(call, "rank_achieve_event", ErrorCode.kNoExistUserRankAchieveEvent);
		}

		/// <summary> the gacha event: its steps by the draws made in it (reward_count), the draws </summary>
		[Command(ServerKind.Game, C2S_Command.GET_EVENT_GACHA_REWARD_INFO)]
		static void GetEventGachaRewardInfo(Call call)
		{
			PutEventInfo(call, "gacha_event");
		}

		[Command(ServerKind.Game, C2S_Command.RECEIVE_EVENT_GACHA_REWARD)]
		static void ReceiveEventGachaReward(Call call)
		{
			ReceiveByCount(call, "gacha_event", ErrorCode.kNoExistAchieveEvent);
		}

		/// <summary> the accumulated-use event: its steps (is_enable_receive: not yet received), the rubies used in it </summary>
		[Command(ServerKind.Game, C2S_Command.GET_ACCUMULATE_USE_EVENT_REWARD_INFO)]
		static void GetAccumulateUseEventRewardInfo(Call call)
		{
			PutPurchaseEvent(call, "accumulate_use_event");
		}

		[Command(ServerKind.Game, C2S_Command.RECEIVE_ACCUMULATE_USE_EVENT_REWARD)]
		static void ReceiveAccumulateUseEventReward(Call call)
		{
			ReceiveStep(call, "accumulate_use_event", call.Request.purchase_event_reward_no, ErrorCode.kNoExistAccumulateUseEvent, ErrorCode.kInsufficientPurchaseEventCount);
		}

		// a daily event: a step a day (reward_no: the day from 0), the rubies each day, today (from 1)
		static void PutDailyEvent(Call call, string key)
		{
			CountedEvent counted = PutPurchaseEvent(call, key);
			call.Response.daily_purchase_event_achieve_count = (counted != null) ? counted.day_counts : new List<int>();
			call.Response.daily_purchase_event_day = (counted != null) ? counted.day : 0;
		}

		/// <summary> the daily purchase event: each day's step by the rubies bought that day </summary>
		[Command(ServerKind.Game, C2S_Command.GET_DAILY_PURCHASE_EVENT_REWARD_INFO)]
		static void GetDailyPurchaseEventRewardInfo(Call call)
		{
			PutDailyEvent(call, "daily_purchase_event");
		}

		[Command(ServerKind.Game, C2S_Command.RECEIVE_DAILY_PURCHASE_EVENT_REWARD)]
		static void ReceiveDailyPurchaseEventReward(Call call)
		{
			ReceiveStep(call, "daily_purchase_event", call.Request.purchase_event_reward_no, ErrorCode.kNoExistDailyPurchaseEvent, ErrorCode.kInsufficientPurchaseEventCount);
		}

		/// <summary> the daily use event: each day's step by the rubies used that day </summary>
		[Command(ServerKind.Game, C2S_Command.GET_DAILY_USE_EVENT_REWARD_INFO)]
		static void GetDailyUseEventRewardInfo(Call call)
		{
			PutDailyEvent(call, "daily_use_event");
		}

		[Command(ServerKind.Game, C2S_Command.RECEIVE_DAILY_USE_EVENT_REWARD)]
		static void ReceiveDailyUseEventReward(Call call)
		{
			ReceiveStep(call, "daily_use_event", call.Request.purchase_event_reward_no, ErrorCode.kNoExistDailyUseEvent, ErrorCode.kInsufficientPurchaseEventCount);
		}

		/// <summary> the gem payback event of the account's gem_payback_info (event_id -1: none on now) </summary>
		[Command(ServerKind.Game, C2S_Command.GET_GEM_PAYBACK_EVENT_INFO)]
		static void GetGemPaybackEventInfo(Call call)
		{
			call.Response.gem_payback_info = call.Account.State.gem_payback_info ?? new Response.GemPaybackInfo { event_id = -1 };
		}

		/// <summary> on the event's last day, once: payback_rate % of the gems used each day (up to that day's max) </summary>
		[Command(ServerKind.Game, C2S_Command.RECEIVE_GEM_PAYBACK_EVENT_REWARD)]
		static void ReceiveGemPaybackEventReward(Call call)
		{
			Response.GemPaybackInfo payback = call.Account.State.gem_payback_info;
			if (payback == null || payback.event_id != call.Request.gem_payback_event_id)
			{
				call.Fail(ErrorCode.kNoExistGemPaybackEvent);
				return;
			}
			if (payback.received_reward || !payback.is_last_day)
			{
				call.Fail(ErrorCode.kCannotReceiveGemPaybackEvent);
				return;
			}
			int used = 0;
			for (int i = 0; i < payback.max_amount.Count; i++)
			{
				used += Math.Min(payback.used_amount[i], payback.max_amount[i]);
			}
			payback.received_reward = true;
			Give(call, (int)ItemType.Gem, (int)Math.Ceiling(used * payback.payback_rate / 100f));
			ShopCommands.PutCurrencies(call);
		}
		#endregion

		#region achievement packages
		/// <summary>
		/// a step of 526_AchievePackage (achieve_package_index) of a package the account bought (package_type), once the
		/// package's count (rank, stars) reaches it
		/// </summary>
		[Command(ServerKind.Game, C2S_Command.RECEIVE_ACHIEVE_PACKAGE)]
		static void ReceiveAchievePackage(Call call)
		{
			int no = call.Request.achieve_package_index;
			List<Response.AchievePackage> bought = call.Account.State.buy_package_info ?? new List<Response.AchievePackage>();
			Response.AchievePackage package = bought.LastOrDefault(p => p.package_type == call.Request.package_type);
			if (package == null || Tables.Int("526_AchievePackage", no, "packageType") != package.package_type)
			{
				call.Fail(ErrorCode.kNoExistAchieveEvent);
				return;
			}
			if (package.received_rewards.Contains(no))
			{
				call.Fail(ErrorCode.kAlreadyReceiveReward);
				return;
			}
			if (package.achieve_value < Tables.Int("526_AchievePackage", no, "packageStandardValue"))
			{
				call.Fail(ErrorCode.kCannotReceiveReward);
				return;
			}
			package.received_rewards.Add(no);
			for (int i = 1; i <= 2; i++)
			{
				int type = Tables.Int("526_AchievePackage", no, "packageItemTypeList" + i);
				bool isRow = type == (int)ItemType.Creature || type == (int)ItemType.CreatureItem;
				Give(call, type, isRow ? Tables.Int("526_AchievePackage", no, "packageItemIndexList" + i) : Tables.Int("526_AchievePackage", no, "packageItemValueList" + i));
			}
			ShopCommands.PutCurrencies(call);
		}
		#endregion

		#region bonus roulette
		// a piece of a wheel: its kind and its row (creature, item) or amount
		static void GivePiece(Call call, int type, int no, int amount)
		{
			bool isRow = type == (int)ItemType.Creature || type == (int)ItemType.CreatureItem;
			Give(call, type, isRow ? no : amount);
		}

		// the basic wheel (501_ItemDropRate row): a piece by its ratio; its place is the wheel's result
		static void SpinBasic(Call call, int wheel)
		{
			List<int> ratios = new List<int>();
			for (int i = 1; Tables.Int("501_ItemDropRate", wheel, "getItemTypeList" + i, 0) > 0; i++)
			{
				ratios.Add(Tables.Int("501_ItemDropRate", wheel, "getItemRatioList" + i, 0));
			}
			int piece = PickByWeight(ratios);
			int type = Tables.Int("501_ItemDropRate", wheel, "getItemTypeList" + (piece + 1));
			int amount = Tables.Int("501_ItemDropRate", wheel, "getItemAmountList" + (piece + 1));
			// the wheel shows a creature's or item's row in its amount
			GivePiece(call, type, amount, amount);
			call.Response.roulette_reward_no = piece;
		}

		/// <summary> the free spin of the day (my_info.daily_roulette) on the wheel of 103_InitCost useRouletteFree </summary>
		[Command(ServerKind.Game, C2S_Command.DAILY_ROULETTE)]
		static void DailyRoulette(Call call)
		{
			Response.MyInfo info = call.Account.MyInfo;
			if (!info.daily_roulette)
			{
				call.Fail(ErrorCode.kAlreadyDailyRoulette);
				return;
			}
			info.daily_roulette = false;
			ShopCommands.PutCurrencies(call);    // the totals before the reward (BonusRoulettePopup adds it at the spin's end)
			call.Response.rewards = new List<Response.Reward>();
			SpinBasic(call, Tables.Int("521_Shop", Tables.Int("103_InitCost", 1, "useRouletteFree"), "itemIndex"));
		}

		// a bought spin of the basic wheel (the product's itemIndex is its 501_ItemDropRate row)
		[ShopItem(ItemType.GemRoulette)]
		static void BuyRoulette(Call call, int shopNo)
		{
			SpinBasic(call, Tables.Int("521_Shop", shopNo, "itemIndex"));
		}

		static SpecialRoulette Special(Call call)
		{
			return call.Account.Get<SpecialRoulette>("special_roulette", null);
		}

		static void PutSpecial(Call call, SpecialRoulette special)
		{
			Response r = call.Response;
			r.special_roulette_index = special.index;
			r.special_roulette_start_date = special.start_date;
			r.special_roulette_end_date = special.end_date;
			r.special_roulette_remain_time = special.remain_time;
			r.free_special_roulette = special.free;
			r.server_special_roulette_point = special.point;
		}

		[Command(ServerKind.Game, C2S_Command.GET_SPECIAL_ROULETTE_INFO)]
		static void GetSpecialRouletteInfo(Call call)
		{
			SpecialRoulette special = Special(call);
			if (special != null)
			{
				PutSpecial(call, special);
			}
		}

		// the product's price back, where the spin is refused after BUY_SHOP_ITEM took it
		static void Refund(Call call, int shopNo, ErrorCode error)
		{
			call.Account.Give(Tables.Int("521_Shop", shopNo, "buyCostType"), 0, Tables.Int("521_Shop", shopNo, "buyCostAmount"));
			call.Fail(error);
		}

		/// <summary>
		/// a spin of the special wheel (511_SpecialRouletteReward row of the event): a piece by its rate, with its points;
		/// the retry product (103_InitCost retrySpecialRoulette) only after a retry piece
		/// </summary>
		[ShopItem(ItemType.GemSpecialRoulette)]
		static void BuySpecialRoulette(Call call, int shopNo)
		{
			SpecialRoulette special = Special(call);
			if (special == null || special.remain_time <= 0)
			{
				Refund(call, shopNo, ErrorCode.kNoExistSpecialRoulette);
				return;
			}
			bool retry = shopNo == Tables.Int("103_InitCost", 1, "retrySpecialRoulette");
			if (retry != special.free)
			{
				Refund(call, shopNo, retry ? ErrorCode.kNoExistFreeRoulette : ErrorCode.kNotAbleInCurrentState);
				return;
			}
			List<int> rates = new List<int>();
			for (int i = 1; Tables.Int("511_SpecialRouletteReward", special.index, "rouletteItemTypeList" + i, 0) > 0; i++)
			{
				rates.Add(Tables.Int("511_SpecialRouletteReward", special.index, "rouletteItemRateList" + i, 0));
			}
			int piece = PickByWeight(rates);
			string column = (piece + 1).ToString();
			int type = Tables.Int("511_SpecialRouletteReward", special.index, "rouletteItemTypeList" + column);
			special.free = type == (int)ItemType.RetryRoulette;
			special.point += Math.Max(0, Tables.Int("511_SpecialRouletteReward", special.index, "rouletteItemPointList" + column, 0));
			if (!special.free)
			{
				GivePiece(call, type, Tables.Int("511_SpecialRouletteReward", special.index, "rouletteItemNoList" + column),
					Tables.Int("511_SpecialRouletteReward", special.index, "rouletteItemAmountList" + column));
			}
			else
			{
				call.Response.rewards.Add(new Response.Reward { type = type, value = 1 });
			}
			call.Account.Set("special_roulette", special);
			call.Response.special_roulette_reward_no = piece;
			PutSpecial(call, special);
		}

		/// <summary> the special wheel's prize (511 rewardItem) for its points (buyPoint) </summary>
		[Command(ServerKind.Game, C2S_Command.BUY_SPECIAL_ROULETTE_ITEM)]
		static void BuySpecialRouletteItem(Call call)
		{
			SpecialRoulette special = Special(call);
			if (special == null || special.remain_time <= 0)
			{
				call.Fail(ErrorCode.kNoExistSpecialRoulette);
				return;
			}
			int need = Tables.Int("511_SpecialRouletteReward", special.index, "buyPoint");
			if (special.point < need)
			{
				call.Fail(ErrorCode.kInsufficientRoulettePoint);
				return;
			}
			special.point -= need;
			call.Account.Set("special_roulette", special);
			GivePiece(call, Tables.Int("511_SpecialRouletteReward", special.index, "rewardItem"), Tables.Int("511_SpecialRouletteReward", special.index, "rewardItemNo"),
				Tables.Int("511_SpecialRouletteReward", special.index, "rewardItemAmount"));
			PutSpecial(call, special);
			ShopCommands.PutCurrencies(call);
		}
		#endregion

		#region star rewards
		/// <summary>
		/// a world's next star reward: the chain of 509_StarReward from the world's gainStarRewardNo (209_World) whose
		/// questFunction is star_func, after the tier received (my_info.star_progress), once the world's dungeons hold its
		/// functionValue stars
		/// </summary>
		[Command(ServerKind.Game, C2S_Command.RECEIVE_STAR_REWARD)]
		static void ReceiveStarReward(Call call)
		{
			Response.MyInfo info = call.Account.MyInfo;
			int func = call.Request.star_func;
			int world = Tables.Rows("209_World").Keys.FirstOrDefault(w => Tables.Int("509_StarReward", Tables.Int("209_World", w, "gainStarRewardNo"), "questFunction") == func);
			if (func <= 0 || world == 0)
			{
				call.Fail(ErrorCode.kInvalidStarFunc);
				return;
			}
			if (info.star_progress == null)
			{
				info.star_progress = new List<Response.Achievement>();
			}
			Response.Achievement progress = info.star_progress.Find(p => p.func_no == func);
			int row = Tables.Int("209_World", world, "gainStarRewardNo");
			while (row > 0 && progress != null && Tables.Int("509_StarReward", row, "tier") <= progress.tier)
			{
				row = Tables.Int("509_StarReward", row, "linkedRewardNo");
			}
			if (row <= 0)
			{
				call.Fail(ErrorCode.kAlreadyReceiveReward);
				return;
			}

			// the stars of the world's dungeons: its regions from the start region, each region's dungeons from its first
			int stars = 0;
			int region = Tables.Int("209_World", world, "startRegionNo");
			for (int r = 0; r < Tables.Int("209_World", world, "regionCount") && region > 0; r++)
			{
				int dungeon = Tables.Int("200_Region", region, "startDungeonNo");
				for (int d = 0; d < Tables.Int("200_Region", region, "dungeonCount") && dungeon > 0; d++)
				{
					stars += BattleCommands.StarsOf(call.Account, dungeon);
					dungeon = Tables.Int("201_Dungeon", dungeon, "linkedDungeonNo");
				}
				region = Tables.Int("200_Region", region, "linkedRegionNo");
			}
			if (stars < Tables.Int("509_StarReward", row, "functionValue"))
			{
				call.Fail(ErrorCode.kCannotReceiveReward);
				return;
			}

			if (progress == null)
			{
				progress = new Response.Achievement { func_no = func };
				info.star_progress.Add(progress);
			}
			progress.tier = Tables.Int("509_StarReward", row, "tier");
			call.Response.rewards = new List<Response.Reward>();
			GivePiece(call, Tables.Int("509_StarReward", row, "rewardType"), Tables.Int("509_StarReward", row, "rewardNo"), Tables.Int("509_StarReward", row, "rewardAmount"));
			ShopCommands.PutCurrencies(call);
		}
		#endregion
	}
}
