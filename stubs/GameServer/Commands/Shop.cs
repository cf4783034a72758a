// Stand-in servers, commands of the shop, the purchases and the events: the shop lists (rows of
// 520_ShopMain / 521_Shop, the account's own lists in Data/shop.json), BUY_SHOP_ITEM (the price of 521_Shop taken from
// the account, the product given; a master shop's guild gift paid from the guild's gold and mailed), GET_PURCHASE_INFO and
// GET_ZALO_PURCHASE_INFO (the cash products: a transaction id; the store decides the rest),
// and the event popups' information and their rewards, all from the account.
// Another area whose product needs more than "take the price, give the product" (mix, unequip ...) adds a method
// [ShopItem(ItemType.X)] static void M(Call call, int shopNo) in its own file: BUY_SHOP_ITEM calls it after the price.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace GameServer
{
	using creatures;
	using ItemType = Creatures.ItemType;
	using ProductType = Creatures.ProductType;

	[AttributeUsage(AttributeTargets.Method)]
	public sealed class ShopItemAttribute : Attribute
	{
		public ItemType Item { get; private set; }

		public ShopItemAttribute(ItemType item)
		{
			Item = item;
		}
	}

	static class ShopCommands
	{
		static readonly Random _random = new Random();
		static Dictionary<ItemType, Action<Call, int>> _itemHandlers;

		#region the account's currencies
		// the account's amount of a currency (ItemType); -1 where the account has no such currency
		static int Amount(Response.MyInfo info, ItemType type)
		{
			switch (type)
			{
				case ItemType.Ap: return info.action_point;
				case ItemType.Bp: return info.battle_point;
				case ItemType.Cp: return info.creature_point;
				case ItemType.Gem: return info.gem;
				case ItemType.Gold: return info.gold;
				case ItemType.Gp: return info.guild_point;
				case ItemType.SweepTicket: return info.sweep_ticket;
				case ItemType.Token: return info.token;
				case ItemType.DC: return info.crystal;
				case ItemType.AD: return info.advent_point;
				case ItemType.RP: return info.raid_point;
			}
			return -1;
		}

		static ErrorCode Lack(ItemType type)
		{
			switch (type)
			{
				case ItemType.Gem: return ErrorCode.kInsufficientGem;
				case ItemType.Gold: return ErrorCode.kInsufficientGold;
				case ItemType.Cp: return ErrorCode.kInsufficientCreaturePoint;
				case ItemType.Ap: return ErrorCode.kInsufficientActionPoint;
				case ItemType.Bp: return ErrorCode.kInsufficientBattlePoint;
				case ItemType.Gp: return ErrorCode.kInsufficientGP;
				case ItemType.RP: return ErrorCode.kInsufficientRaidPoint;
				case ItemType.Token: return ErrorCode.kInsufficientToken;
				case ItemType.DC: return ErrorCode.kInsufficientCrystal;
				case ItemType.AD: return ErrorCode.kInsufficientAdventPoint;
			}
			return ErrorCode.kCannotBought;
		}

		static void Take(Response.MyInfo info, ItemType type, int amount)
		{
			switch (type)
			{
				case ItemType.Ap: info.action_point -= amount; break;
				case ItemType.Bp: info.battle_point -= amount; break;
				case ItemType.Cp: info.creature_point -= amount; break;
				case ItemType.Gem: info.gem -= amount; break;
				case ItemType.Gold: info.gold -= amount; break;
				case ItemType.Gp: info.guild_point -= amount; break;
				case ItemType.SweepTicket: info.sweep_ticket -= amount; break;
				case ItemType.Token: info.token -= amount; break;
				case ItemType.DC: info.crystal -= amount; break;
				case ItemType.AD: info.advent_point -= amount; break;
				case ItemType.RP: info.raid_point -= amount; break;
			}
		}

		/// <summary> the account's currencies as the answers of a purchase or a reward carry them (server_*) </summary>
		public static void PutCurrencies(Call call)
		{
			Response.MyInfo info = call.Account.MyInfo;
			Response r = call.Response;
			r.server_gem = info.gem;
			r.server_gold = info.gold;
			r.server_ap = info.action_point;
			r.server_bp = info.battle_point;
			r.server_cp = info.creature_point;
			r.server_sweep_ticket = info.sweep_ticket;
			r.server_token = info.token;
			r.server_guild_point = info.guild_point;
			r.server_guild_gold = (Guilds.Mine(call.Account) != null) ? Guilds.Mine(call.Account).gold : 0;
			r.server_raid_point = info.raid_point;
			r.server_crystal = info.crystal;
			r.server_advent_point = info.advent_point;
			r.server_vip_grade = info.vip_grade;
			r.server_vip_point = info.vip_point;
		}

		/// <summary> gives a reward of the tables' form and adds it to the answer's rewards </summary>
		public static void Reward(Call call, int type, int no, int amount)
		{
			if (call.Response.rewards == null)
			{
				call.Response.rewards = new List<Response.Reward>();
			}
			call.Response.rewards.AddRange(call.Account.Give(type, no, amount));
		}
		#endregion

		#region shop lists
		static Dictionary<string, string> ShopRow(int shopNo)
		{
			Dictionary<string, string> row;
			return Tables.Rows("521_Shop").TryGetValue(shopNo, out row) ? row : null;
		}

		static int Cell(Dictionary<string, string> row, string column)
		{
			string cell;
			int value;
			return (row.TryGetValue(column, out cell) && int.TryParse(cell, out value)) ? value : 0;
		}

		static List<Response.ShopItem> Listed(Call call, string key)
		{
			return call.Account.Get(key, new List<Response.ShopItem>());
		}

		static void PutFreeGachaTimes(Call call)
		{
			Response state = call.Account.State;
			call.Response.gem_free_gacha_remain_time = state.gem_free_gacha_remain_time;
			call.Response.gem_free_item_gacha_remain_time = state.gem_free_item_gacha_remain_time;
			call.Response.cp_free_gacha_remain_time = state.cp_free_gacha_remain_time;
		}

		// the event gachas on sale beside the table's (none unless the seed lists some)
		[Command(ServerKind.Game, C2S_Command.GET_GACHA_LIST)]
		static void GetGachaList(Call call)
		{
			call.Response.shop_items = Listed(call, "gacha_shop_items");
			PutFreeGachaTimes(call);
		}

		[Command(ServerKind.Game, C2S_Command.GET_LIMITED_PACKAGE_INFO)]
		static void GetLimitedPackageInfo(Call call)
		{
			call.Response.shop_items = Listed(call, "limited_package_items");
		}

		[Command(ServerKind.Game, C2S_Command.GET_SHOP_ITEMS)]
		static void GetShopItems(Call call)
		{
			call.Response.shop_items = Listed(call, "event_shop_items");
		}

		[Command(ServerKind.Game, C2S_Command.GET_SPECIAL_BOX_SHOP)]
		static void GetSpecialBoxShop(Call call)
		{
			call.Response.shop_items = Listed(call, "special_box_items");
		}

		[Command(ServerKind.Game, C2S_Command.GET_VIP_SHOP_ITEMS)]
		static void GetVipShopItems(Call call)
		{
			call.Response.shop_items = Listed(call, "vip_shop_items");
		}

		// the story shop's (hard and hell mode) and the advent GM tool shop's products beside their 520_ShopMain rows:
		// the seed's lists (a story product's shop_type 0 hard, 1 hell)
		[Command(ServerKind.Game, C2S_Command.GET_HARD_MODE_SHOP)]
		static void GetHardModeShop(Call call)
		{
			call.Response.shop_items = Listed(call, "hard_mode_shop_items");
		}

		[Command(ServerKind.Game, C2S_Command.GET_ADVENT_SHOP)]
		static void GetAdventShop(Call call)
		{
			call.Response.shop_items = Listed(call, "advent_shop_items");
		}

		// the guild shop: the RP shop's products of the seed (shop_type 2) and the guild with its master shop's state
		[Command(ServerKind.Game, C2S_Command.GET_GUILD_SHOP)]
		static void GetGuildShop(Call call)
		{
			Response.GuildInfo mine = Guilds.MineOrFail(call);
			if (mine == null)
			{
				return;
			}
			call.Response.shop_items = Listed(call, "guild_shop_items");
			MasterShop(call.Account, mine);
			call.Response.my_guild_info = mine;
		}

		// the master shop's products (520_ShopMain MasterGuild), each with its productBuyLimit less the guild's purchases
		static void MasterShop(Account account, Response.GuildInfo mine)
		{
			Dictionary<int, int> bought = account.Get("master_shop_bought", new Dictionary<int, int>());
			mine.master_shop_ids = new List<int>();
			mine.master_shop_remain_count = new List<int>();
			mine.master_shop_enabled = new List<bool>();
			Dictionary<string, string> main = Tables.Rows("520_ShopMain")[(int)Creatures.ShopCategory.MasterGuild];
			for (int i = 1; main.ContainsKey("productNoList" + i); i++)
			{
				int no = Cell(main, "productNoList" + i);
				if (no > 0)
				{
					int done;
					bought.TryGetValue(no, out done);
					int remain = Math.Max(0, Cell(ShopRow(no), "productBuyLimit") - done);
					mine.master_shop_ids.Add(no);
					mine.master_shop_remain_count.Add(remain);
					mine.master_shop_enabled.Add(remain > 0);
				}
			}
		}

		[Command(ServerKind.Game, C2S_Command.GET_MAIN_SHOP_BANNER)]
		static void GetMainShopBanner(Call call)
		{
			call.Response.main_shop_banner_url = call.Account.Get<string>("main_shop_banner_url", null);
		}
		#endregion

		#region buying
		// a free gacha: that product is the free one of its kind (102_InitData) and its wait is over
		static bool TakeFreeGacha(Call call, int shopNo)
		{
			Response state = call.Account.State;
			if (shopNo == Tables.Int("102_InitData", 1, "freeGemCreatureGachaIndex") && state.gem_free_gacha_remain_time <= 0)
			{
				state.gem_free_gacha_remain_time = Tables.Int("102_InitData", 1, "freeGemGachaCoolTimeSec", 0);
				return true;
			}
			if (shopNo == Tables.Int("102_InitData", 1, "freeGemItemGachaIndex") && state.gem_free_item_gacha_remain_time <= 0)
			{
				state.gem_free_item_gacha_remain_time = Tables.Int("102_InitData", 1, "freeGemItemGachaCoolTimeSec", 0);
				return true;
			}
			if (shopNo == Tables.Int("102_InitData", 1, "freeCpGachaIndex") && state.cp_free_gacha_remain_time <= 0)
			{
				state.cp_free_gacha_remain_time = Tables.Int("102_InitData", 1, "freeCpGachaCoolTimeSec", 0);
				return true;
			}
			return false;
		}

		static int RandomRow(string table)
		{
			List<int> rows = Tables.Rows(table).Keys.ToList();
			lock (_random)
			{
				return rows[_random.Next(rows.Count)];
			}
		}

		[Command(ServerKind.Game, C2S_Command.BUY_SHOP_ITEM)]
		static void BuyShopItem(Call call)
		{
			Request.BuyItemInfo buy = call.Request.buy_item_info;
			Dictionary<string, string> row = (buy != null) ? ShopRow(buy.shop_data_id) : null;
			if (row == null)
			{
				call.Fail(ErrorCode.kInvalidShopItemID);
				return;
			}

			Response.MyInfo info = call.Account.MyInfo;
			int shopNo = buy.shop_data_id;
			ItemType costType = (ItemType)Cell(row, "buyCostType");
			int cost = Cell(row, "buyCostAmount");
			if (costType == ItemType.Cash)
			{
				// 현금 상품은 마켓 결제(GET_PURCHASE_INFO)로만
				call.Fail(ErrorCode.kCannotBought);
				return;
			}

			if ((ProductType)Cell(row, "shopEventGroup") == ProductType.GuildGift)
			{
				BuyGuildGift(call, row, shopNo);
				return;
			}

			// an event price of the seed's lists replaces the table's
			foreach (string key in new[] { "gacha_shop_items", "special_box_items", "event_shop_items" })
			{
				Response.ShopItem listed = Listed(call, key).Find(s => s.shop_data_id == shopNo && s.price > 0);
				if (listed != null)
				{
					cost = listed.price;
				}
			}

			bool free = TakeFreeGacha(call, shopNo);
			if (!free)
			{
				int amount = Amount(info, costType);
				if (amount >= 0 && amount < cost)
				{
					call.Fail(Lack(costType));
					return;
				}
				Take(info, costType, cost);
			}
			GiveProduct(call, row, shopNo);
		}

		// a product paid for (BUY_SHOP_ITEM, or a cash product's receipt found paid): its item into the account and the answer
		static void GiveProduct(Call call, Dictionary<string, string> row, int shopNo)
		{
			Response.MyInfo info = call.Account.MyInfo;
			ItemType item = (ItemType)Cell(row, "item");
			int itemIndex = Cell(row, "itemIndex");
			int itemValue = Math.Max(1, Cell(row, "itemValue"));
			// BonusRoulettePopup takes a spin's totals at its start and adds the reward at its end: a wheel's totals are those
			// before its reward, the other products' those after
			bool wheel = item == ItemType.GemRoulette || item == ItemType.GemSpecialRoulette;
			if (wheel)
			{
				PutCurrencies(call);
			}
			call.Response.rewards = new List<Response.Reward>();
			Action<Call, int> handler;
			if (ItemHandlers().TryGetValue(item, out handler))
			{
				handler(call, shopNo);
			}
			else
			{
				switch (item)
				{
					// creature gachas: creatures of 110_Creature
					case ItemType.Gacha:
					case ItemType.StreakGacha:
					case ItemType.GachaTicket:
					case ItemType.EventGacha:
					case ItemType.CpGacha:
						for (int i = 0; i < itemValue; i++)
						{
							Reward(call, (int)ItemType.Creature, RandomRow("110_Creature"), 1);
						}
						break;

					// item gachas: items of 160_CreatureItem
					case ItemType.ItemGacha:
					case ItemType.StreakItemGacha:
					case ItemType.EventItemGacha:
					case ItemType.ItemGachaTicket:
						for (int i = 0; i < itemValue; i++)
						{
							Reward(call, (int)ItemType.CreatureItem, RandomRow("160_CreatureItem"), 1);
						}
						break;

					// a special box holds a gacha ticket (its itemIndex is the ticket's kind)
					case ItemType.SpecialBox:
						Reward(call, itemIndex > 0 ? itemIndex : (int)ItemType.GachaTicket, 0, itemValue);
						break;

					// packages: their contents go to the mail box
					case ItemType.PackageItem:
					case ItemType.LimitedPackageItem:
					case ItemType.SubstancePackageItem:
					case ItemType.AchievePackageItem:
						break;

					case ItemType.Creature:
					case ItemType.CreatureItem:
						Reward(call, (int)item, itemIndex, itemValue);
						break;

					default:
						Reward(call, (int)item, itemIndex, Cell(row, "itemValue"));
						break;
				}
			}

			info.vip_point += Cell(row, "productVipPoint");
			if (!wheel)
			{
				PutCurrencies(call);
			}
			PutFreeGachaTimes(call);
			call.Response.is_first_purchase_event = call.Account.State.is_first_purchase_event;
		}

		// a guild gift of the master shop: its master pays from the guild's gold while purchases are left; the product
		// goes by mail to the members (the account is the member with a mail box), so the answer has no rewards
		static void BuyGuildGift(Call call, Dictionary<string, string> row, int shopNo)
		{
			Response.GuildInfo mine = Guilds.MineOrFail(call);
			if (mine == null)
			{
				return;
			}
			if (mine.my_member_level != Guilds.Master)
			{
				call.Fail(ErrorCode.kPermissionDenied);
				return;
			}
			MasterShop(call.Account, mine);
			int index = mine.master_shop_ids.IndexOf(shopNo);
			if (index < 0 || !mine.master_shop_enabled[index])
			{
				call.Fail(ErrorCode.kAlreadyPurchaseGuildMasterShop);
				return;
			}
			int cost = Cell(row, "buyCostAmount");
			if (mine.gold < cost)
			{
				call.Fail(ErrorCode.kInsufficientGold);
				return;
			}
			mine.gold -= cost;
			Dictionary<int, int> bought = call.Account.Get("master_shop_bought", new Dictionary<int, int>());
			int done;
			bought.TryGetValue(shopNo, out done);
			bought[shopNo] = done + 1;
			call.Account.Set("master_shop_bought", bought);

			ItemType item = (ItemType)Cell(row, "item");
			bool isRow = item == ItemType.Creature || item == ItemType.CreatureItem;
			Response.Mail mail = new Response.Mail();
			mail.type = 18;     // BonusGemMail: the master's gift
			mail.title = string.Empty;
			mail.content = string.Empty;
			mail.item_type = new List<int> { (int)item };
			mail.item_value = new List<int> { isRow ? Cell(row, "itemIndex") : Cell(row, "itemValue") };
			GuildCommands.SendMail(call.Account, mail);
			call.Response.rewards = new List<Response.Reward>();
			PutCurrencies(call);
		}

		static Dictionary<ItemType, Action<Call, int>> ItemHandlers()
		{
			if (_itemHandlers == null)
			{
				Dictionary<ItemType, Action<Call, int>> handlers = new Dictionary<ItemType, Action<Call, int>>();
				foreach (Type type in typeof(ShopCommands).Assembly.GetTypes())
				{
					foreach (MethodInfo method in type.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
					{
						ShopItemAttribute attribute = method.GetCustomAttribute<ShopItemAttribute>();
						if (attribute != null)
						{
							handlers[attribute.Item] = (Action<Call, int>)Delegate.CreateDelegate(typeof(Action<Call, int>), method);
						}
					}
				}
				_itemHandlers = handlers;
			}
			return _itemHandlers;
		}

		// 현금 상품: 마켓 결제 전에 거래 번호를 준다. 상품은 마켓이 결제를 알린 뒤에야 준다 (이 stand-in 의 마켓은 결제하지 않는다)
		[Command(ServerKind.Game, C2S_Command.GET_PURCHASE_INFO)]
		static void GetPurchaseInfo(Call call)
		{
			Request.BuyItemInfo buy = call.Request.buy_item_info;
			Dictionary<string, string> row = (buy != null) ? ShopRow(buy.shop_data_id) : null;
			if (buy == null)
			{
				call.Fail(ErrorCode.kFieldMissing);
				return;
			}
			if (row == null || (ItemType)Cell(row, "buyCostType") != ItemType.Cash)
			{
				call.Fail(ErrorCode.kInvalidShopItemID);
				return;
			}
			int txn = call.Account.Get("last_purchase_txn", 0) + 1;
			call.Account.Set("last_purchase_txn", txn);
			call.Response.purchase_txn_id = txn.ToString();
			call.Response.shop_data_id = buy.shop_data_id;
			call.Response.popup_seq = buy.popup_seq;
			Dictionary<int, int[]> pending = Pending(call.Account);
			pending[txn] = new[] { buy.shop_data_id, buy.popup_seq };
			call.Account.Set("pending_purchases", pending);
		}

		// the cash purchases asked for (GET_PURCHASE_INFO) and not yet given: transaction id → product, popup
		static Dictionary<int, int[]> Pending(Account account)
		{
			return account.Get("pending_purchases", new Dictionary<int, int[]>());
		}

		/// <summary>
		/// the receipt check (WebSide) of a transaction found paid: the product is given once, as BUY_SHOP_ITEM gives it, and
		/// pushed to the client (NOTIFY_PURCHASE_ITEM: PurchaseManager.DefaultCallback hands it to the purchase's caller);
		/// the product of the transaction, or 0 for a transaction unknown or given
		/// </summary>
		public static int GivePurchased(StandInServer server, int txn)
		{
			Call call = new Call { Server = server, Response = new Response() };
			lock (server.Account)
			{
				Dictionary<int, int[]> pending = Pending(server.Account);
				int[] purchase;
				if (!pending.TryGetValue(txn, out purchase))
				{
					return 0;
				}
				pending.Remove(txn);
				server.Account.Set("pending_purchases", pending);
				GiveProduct(call, ShopRow(purchase[0]), purchase[0]);
				call.Response.shop_data_id = purchase[0];
				call.Response.popup_seq = purchase[1];
			}
			server.Push(ServerKind.Game, S2C_Command.NOTIFY_PURCHASE_ITEM, call.Response);
			return call.Response.shop_data_id;
		}

		// the Oblerex (Zalo) wallet's purchase (OblerexPurchase): the same transaction number, in its own field
		[Command(ServerKind.Game, C2S_Command.GET_ZALO_PURCHASE_INFO)]
		static void GetZaloPurchaseInfo(Call call)
		{
			GetPurchaseInfo(call);
			if (call.Response.purchase_txn_id != null)
			{
				call.Response.zalo_purchase_txn_id = int.Parse(call.Response.purchase_txn_id);
				call.Response.purchase_txn_id = null;
			}
		}
		#endregion

		#region attendance rewards
		// 527_DailyRetentionReward: the reward of that time of day, once it is open (the account's enable list)
		[Command(ServerKind.Game, C2S_Command.RECEIVE_DAILY_RETENTION_REWARD)]
		static void ReceiveDailyRetentionReward(Call call)
		{
			Response state = call.Account.State;
			int index = call.Request.receive_reward_index;
			if (state.enable_daily_retention_rewards == null || state.received_daily_retention_rewards == null
				|| index < 0 || index >= state.enable_daily_retention_rewards.Count
				|| !state.enable_daily_retention_rewards[index] || state.received_daily_retention_rewards[index])
			{
				call.Fail(ErrorCode.kCannotReceiveReward);
				return;
			}
			int no = Tables.Int("102_InitData", 1, "dailyRetentionReward");
			state.received_daily_retention_rewards[index] = true;
			Reward(call, Tables.Int("527_DailyRetentionReward", no, "rewardTypeList" + (index + 1)), 0,
				Tables.Int("527_DailyRetentionReward", no, "rewardAmountList" + (index + 1)));
			PutCurrencies(call);
		}

		// 518_WelcomeReward: the rewards of that day (tier) of the welcome days reached
		[Command(ServerKind.Game, C2S_Command.RECEIVE_WELCOME_REWARD)]
		static void ReceiveWelcomeReward(Call call)
		{
			Response state = call.Account.State;
			int tier = call.Request.welcome_reward_tier;
			if (state.received_welcome_rewards == null || tier < 1 || tier > state.welcome_reward_days
				|| tier > state.received_welcome_rewards.Count || state.received_welcome_rewards[tier - 1])
			{
				call.Fail(ErrorCode.kCannotReceiveReward);
				return;
			}
			state.received_welcome_rewards[tier - 1] = true;
			int no = Tables.Int("102_InitData", 1, "welcomeRewardStartNo") + tier - 1;
			call.Response.rewards = new List<Response.Reward>();
			for (int i = 1; i <= 4; i++)
			{
				int type = Tables.Int("518_WelcomeReward", no, "welcomeItemTypeList" + i);
				if (type > 0)
				{
					Reward(call, type, Tables.Int("518_WelcomeReward", no, "welcomeRewardNoList" + i), Tables.Int("518_WelcomeReward", no, "welcomeRewardAmountList" + i));
				}
			}
			call.Response.received_welcome_rewards = state.received_welcome_rewards;
			call.Response.welcome_reward_days = state.welcome_reward_days;
			PutCurrencies(call);
		}

		[Command(ServerKind.Game, C2S_Command.GET_PLAY_TIME_INFO)]
		static void GetPlayTimeInfo(Call call)
		{
			call.Response.play_time = call.Account.State.play_time;
			call.Response.receive_play_time_rewards = call.Account.State.receive_play_time_rewards ?? new List<int>();
		}

		// 512_PlayTimeReward: a reward of that row once the account has played its time
		[Command(ServerKind.Game, C2S_Command.RECEIVE_PLAY_TIME_REWARD)]
		static void ReceivePlayTimeReward(Call call)
		{
			Response state = call.Account.State;
			int no = call.Request.receive_reward_index;
			if (state.receive_play_time_rewards == null)
			{
				state.receive_play_time_rewards = new List<int>();
			}
			int need = Tables.Int("512_PlayTimeReward", no, "needPlayTime");
			if (need < 0 || state.play_time < need || state.receive_play_time_rewards.Contains(no))
			{
				call.Fail(ErrorCode.kCannotReceiveReward);
				return;
			}
			state.receive_play_time_rewards.Add(no);
			Reward(call, Tables.Int("512_PlayTimeReward", no, "playTimeRewardType"), Tables.Int("512_PlayTimeReward", no, "playTimeRewardNo"),
				Tables.Int("512_PlayTimeReward", no, "playTimeRewardAmount"));
			PutCurrencies(call);
		}
		#endregion

		#region Ruby King
		// the ranking of the event: the seed's other buyers and the account by the rubies it bought in the event
		static List<Response.RubyKingRankInfo> RubyKingRanking(Call call)
		{
			List<Response.RubyKingRankInfo> ranking = call.Account.Get("ruby_king_rank_list", new List<Response.RubyKingRankInfo>());
			int mine = call.Account.Get("ruby_king_purchased_ruby", 0);
			if (mine > 0)
			{
				Response.MyInfo info = call.Account.MyInfo;
				ranking.Add(new Response.RubyKingRankInfo
				{
					user_id = call.Account.UserId,
					nickname = info.nickname,
					user_rank = info.rank,
					vip_grade = info.vip_grade,
					purchased_ruby_amount = mine,
					reward_list = new List<Response.EventReward>(),
				});
			}
			ranking = ranking.OrderByDescending(r => r.purchased_ruby_amount).ToList();
			for (int i = 0; i < ranking.Count; i++)
			{
				ranking[i].rank = i + 1;
			}
			return ranking;
		}

		[Command(ServerKind.Game, C2S_Command.GET_TOP3_RUBY_KING_EVENT_RANKING)]
		[Command(ServerKind.Game, C2S_Command.GET_RECENT_TOP3_RUBY_KING_EVENT_RANKING)]
		static void GetTop3RubyKingRanking(Call call)
		{
			call.Response.ruby_king_rank_list = RubyKingRanking(call).Take(3).ToList();
			call.Response.ruby_king_event_start_time = call.Account.State.ruby_king_event_start_time;
			call.Response.ruby_king_event_end_time = call.Account.State.ruby_king_event_end_time;
		}

		[Command(ServerKind.Game, C2S_Command.GET_RUBY_KING_EVENT_RANKING)]
		static void GetRubyKingRanking(Call call)
		{
			List<Response.RubyKingRankInfo> ranking = RubyKingRanking(call);
			Response.RubyKingRankInfo mine = ranking.Find(r => r.user_id == call.Account.UserId);
			call.Response.ruby_king_rank_list = ranking;
			call.Response.my_ranking = (mine != null) ? mine.rank : 0;
			call.Response.my_purchased_ruby_amount = (mine != null) ? mine.purchased_ruby_amount : 0;
		}
		#endregion

		#region recommend a friend
		// the nickname must be another user's (the seed's "users", shared with the social commands); the player is recommended once and gets the basic
		// reward of 510_RecommendReward (its first row)
		[Command(ServerKind.Game, C2S_Command.RECOMMEND_USER)]
		static void RecommendUser(Call call)
		{
			Response.MyInfo info = call.Account.MyInfo;
			string nickname = call.Request.recommend_nickname;
			List<Newtonsoft.Json.Linq.JObject> users = call.Account.Get("users", new List<Newtonsoft.Json.Linq.JObject>());
			if (string.IsNullOrEmpty(nickname) || nickname == info.nickname || !users.Exists(u => (string)u["nickname"] == nickname))
			{
				call.Fail(ErrorCode.kNotExistUser);
				return;
			}
			if (info.is_recommended)
			{
				call.Fail(ErrorCode.kNotAbleInCurrentState);
				return;
			}
			info.is_recommended = true;
			int first = Tables.Int("102_InitData", 1, "recommendRewardStartNo");
			Response.Mail mail = new Response.Mail();
			mail.type = 40;     // RecommendReward: the reward comes by mail, as the game tells the player
			mail.title = string.Empty;
			mail.content = string.Empty;
			mail.item_type = new List<int>();
			mail.item_value = new List<int>();
			for (int i = 1; i <= 2; i++)
			{
				int type = Tables.Int("510_RecommendReward", first, "rewardTypeList" + i);
				if (type > 0)
				{
					mail.item_type.Add(type);
					mail.item_value.Add(Tables.Int("510_RecommendReward", first, "rewardAmountList" + i));
				}
			}
			GuildCommands.SendMail(call.Account, mail);
		}
		#endregion

		#region event popups
		[Command(ServerKind.Game, C2S_Command.GET_SUBSTANCE_PACKAGE_INFO)]
		static void GetSubstancePackageInfo(Call call)
		{
			call.Response.substance_package_info = call.Account.State.substance_package_info;
		}

		[Command(ServerKind.Game, C2S_Command.GET_GACHA_PAYBACK_EVENT_INFO)]
		static void GetGachaPaybackEventInfo(Call call)
		{
			call.Response.gacha_payback_event_info = call.Account.State.gacha_payback_event_info;
		}
		#endregion

		#region VIP rewards
		// for each VIP grade from 1 (504_VipBenefit): -1 no reward or not reached, 0 received, 1 to receive
		static List<int> VipCreatureReceive(Call call)
		{
			Response.MyInfo info = call.Account.MyInfo;
			List<int> received = call.Account.Get("vip_received", new List<int>());
			List<int> list = new List<int>();
			for (int grade = 1; Tables.Rows("504_VipBenefit").ContainsKey(grade); grade++)
			{
				if (Tables.Int("504_VipBenefit", grade, "vipAchieveRewardIndex") <= 0 || grade > info.vip_grade)
				{
					list.Add(-1);
				}
				else
				{
					list.Add(received.Contains(grade) ? 0 : 1);
				}
			}
			return list;
		}

		[Command(ServerKind.Game, C2S_Command.GET_RECEIVED_VIP_CREATURE)]
		static void GetReceivedVipCreature(Call call)
		{
			call.Response.vip_creature_receive = VipCreatureReceive(call);
		}

		// vip_grade_no is the place in that list (the grade less one)
		[Command(ServerKind.Game, C2S_Command.RECEIVE_VIP_CREATURE)]
		static void ReceiveVipCreature(Call call)
		{
			int index = call.Request.vip_grade_no;
			List<int> list = VipCreatureReceive(call);
			if (index < 0 || index >= list.Count || list[index] != 1)
			{
				call.Fail(ErrorCode.kCannotReceiveReward);
				return;
			}
			int grade = index + 1;
			List<int> received = call.Account.Get("vip_received", new List<int>());
			received.Add(grade);
			call.Account.Set("vip_received", received);
			Reward(call, Tables.Int("504_VipBenefit", grade, "vipAchieveRewardType"), Tables.Int("504_VipBenefit", grade, "vipAchieveRewardIndex"), 1);
			PutCurrencies(call);
		}
		#endregion

		#region lucky ruby festival
		[Command(ServerKind.Game, C2S_Command.GET_LUCKY_RUBY_INFO)]
		static void GetLuckyRubyInfo(Call call)
		{
			call.Response.last_buy_index = call.Account.Get("lucky_ruby_last_buy", 0);
			call.Response.lucky_ruby_start_time = call.Account.State.lucky_ruby_start_time;
			call.Response.lucky_ruby_end_time = call.Account.State.lucky_ruby_end_time;
			call.Response.lucky_ruby_log_list = new List<Response.ChatMessage>();
		}

		// a lucky ruby try (bought at its price): rubies back by one of the ratios (%) of its 502_LuckyRubyFestival row
		[ShopItem(ItemType.LuckyRubyFestivalItem)]
		static void BuyLuckyRuby(Call call, int shopNo)
		{
			Dictionary<string, string> festival = Tables.Rows("502_LuckyRubyFestival")[Cell(ShopRow(shopNo), "itemIndex")];
			List<int> ratios = new List<int>();
			for (int i = 1; festival.ContainsKey("acquriedRubyRatioList" + i); i++)
			{
				if (Cell(festival, "acquriedRubyRatioList" + i) > 0)
				{
					ratios.Add(Cell(festival, "acquriedRubyRatioList" + i));
				}
			}
			int ratio;
			lock (_random)
			{
				ratio = ratios[_random.Next(ratios.Count)];
			}
			Reward(call, (int)ItemType.Gem, 0, Cell(ShopRow(shopNo), "buyCostAmount") * ratio / 100);
			call.Account.Set("lucky_ruby_last_buy", shopNo);
		}
		#endregion
	}
}
