// Stand-in servers, commands of the creature and item screens: locks, decks and formation, level-up, transcendence,
// evolution, reinforce (plus), skill level-up, equipment, selling, inventory expansion and the special mix recipes.
// Each changes the account as the client's own screen shows it will (costs and exp from the same table columns the
// screen reads) and answers the fields the screen reads; where the screen checks a rule (gold, materials, locks,
// inventory size) the command refuses with the error code the client shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace GameServer
{
	using creatures;

	static class CreatureCommands
	{
		const string CreatureTable = "110_Creature";
		const string ItemTable = "160_CreatureItem";

		static readonly Random s_random = new Random();

		// ------------------------------------------------------------ creatures

		[Command(ServerKind.Game, C2S_Command.SET_CREATURE_LOCK)]
		static void SetCreatureLock(Call call)
		{
			Creature creature = FindCreature(call, call.Request.creature_id);
			if (creature != null)
			{
				creature.creature_lock = call.Request.creature_lock;
			}
		}

		[Command(ServerKind.Game, C2S_Command.CHANGE_MAIN_DECK)]
		static void ChangeMainDeck(Call call)
		{
			Response.MyInfo info = call.Account.MyInfo;
			if (info.decks == null || !info.decks.Exists(d => d.deck_id == call.Request.deck_id))
			{
				call.Fail(ErrorCode.kInvalidDeckIndex);
				return;
			}
			info.selected_deck_id = call.Request.deck_id;
		}

		// the selected deck's four places (leader first), 0 for an empty place
		[Command(ServerKind.Game, C2S_Command.CHANGE_FORMATION)]
		static void ChangeFormation(Call call)
		{
			Response.MyInfo info = call.Account.MyInfo;
			Response.Deck deck = (info.decks != null) ? info.decks.Find(d => d.deck_id == info.selected_deck_id) : null;
			List<int> ids = call.Request.formation ?? new List<int>();
			if (deck == null)
			{
				call.Fail(ErrorCode.kInvalidDeckIndex);
				return;
			}
			foreach (int id in ids)
			{
				if (id > 0 && FindCreature(call, id) == null)
				{
					return;
				}
			}
			deck.creature1_id = ids.Count > 0 ? ids[0] : 0;
			deck.creature2_id = ids.Count > 1 ? ids[1] : 0;
			deck.creature3_id = ids.Count > 2 ? ids[2] : 0;
			deck.creature4_id = ids.Count > 3 ? ids[3] : 0;
		}

		// feeders give basicExp + (level-1)*0.1*basicExp, 20% more of the base's elemental (UpgradeViewBase.CalculateGainExp);
		// the gold is the feeders' levelUpCostGold (UpgradeView.TotalLevelUp)
		[Command(ServerKind.Game, C2S_Command.UPGRADE_CREATURE)]
		static void UpgradeCreature(Call call)
		{
			Creature creature = FindCreature(call, call.Request.creature_id);
			List<Creature> feeders = FindFeeders(call, call.Request.creature_list, creature);
			if (creature == null || feeders == null)
			{
				return;
			}

			int gold = feeders.Sum(f => Int(CreatureTable, f.creature_data_id, "levelUpCostGold"));
			if (!Pay(call, gold))
			{
				return;
			}

			int elemental = Int(CreatureTable, creature.creature_data_id, "elemental");
			float gainExp = 0f;
			foreach (Creature feeder in feeders)
			{
				float basicExp = Int(CreatureTable, feeder.creature_data_id, "basicExp");
				float bonus = (Int(CreatureTable, feeder.creature_data_id, "elemental") == elemental) ? 1.2f : 1.0f;
				gainExp += (basicExp + (feeder.level - 1) * 0.1f * basicExp) * bonus;
			}
			AddCreatureExp(creature, (int)gainExp);
			Remove(call, feeders);

			call.Response.upgrade_creature = creature;
			call.Response.upgrade_type = 0;
			call.Response.server_gold = call.Account.MyInfo.gold;
		}

		// the feeder (one of the base's transcendMaterialList) adds its transcendAddMaxLevel, up to maxTranscendCount
		[Command(ServerKind.Game, C2S_Command.TRANSCEND_CREATURE)]
		static void TranscendCreature(Call call)
		{
			Creature creature = FindCreature(call, call.Request.creature_id);
			List<Creature> feeders = FindFeeders(call, new List<int> { call.Request.feed_id }, creature);
			if (creature == null || feeders == null)
			{
				return;
			}
			Creature feeder = feeders[0];
			if (!ListColumn(CreatureTable, creature.creature_data_id, "transcendMaterialList").Contains(feeder.creature_data_id))
			{
				call.Fail(ErrorCode.kInvalidCreatureID);
				return;
			}
			if (!Pay(call, Int(CreatureTable, creature.creature_data_id, "transcendCostGold")))
			{
				return;
			}

			creature.transcendence_level = Math.Min(creature.transcendence_level + Int(CreatureTable, feeder.creature_data_id, "transcendAddMaxLevel"),
				Int(CreatureTable, creature.creature_data_id, "maxTranscendCount"));
			Remove(call, feeders);

			call.Response.upgrade_creature = creature;
			call.Response.server_gold = call.Account.MyInfo.gold;
		}

		// the base becomes its evolution row at level 1 (CreatureData.Evolution); feeders are its evoMaterialList
		[Command(ServerKind.Game, C2S_Command.EVOLUTION_CREATURE)]
		static void EvolutionCreature(Call call)
		{
			Creature creature = FindCreature(call, call.Request.creature_id);
			List<Creature> feeders = FindFeeders(call, call.Request.creature_list, creature);
			if (creature == null || feeders == null)
			{
				return;
			}
			int evolution = Int(CreatureTable, creature.creature_data_id, "evolution");
			List<int> materials = ListColumn(CreatureTable, creature.creature_data_id, "evoMaterialList");
			if (evolution <= 0 || !SameMaterials(materials, feeders.Select(f => f.creature_data_id)))
			{
				call.Fail(ErrorCode.kInvalidCreatureID);
				return;
			}
			if (creature.level < Int(CreatureTable, creature.creature_data_id, "maxLevel"))
			{
				call.Fail(ErrorCode.kLowCreatureLevel);
				return;
			}
			if (!Pay(call, Int(CreatureTable, creature.creature_data_id, "evoGold")))
			{
				return;
			}

			creature.creature_data_id = evolution;
			creature.level = 1;
			creature.exp = 0;
			creature.transcendence_level = 0;
			creature.transcendence_exp = 0;
			creature.skill_upgrade_level = 0;
			creature.plus_bonus_rate = 0;
			Remove(call, feeders);
			SetBookBit(call.Account.State.creature_book, Int(CreatureTable, evolution, "creatureNo"));

			call.Response.upgrade_creature = creature;
			call.Response.server_gold = call.Account.MyInfo.gold;
		}

		// reinforce: the rate the screen shows (MixAndReinforceView.SelectFeeder) plus the bonus kept from failures;
		// a failure keeps the feeder's loss and adds the tier's fail bonus
		[Command(ServerKind.Game, C2S_Command.UPGRADE_PLUS_CREATURE)]
		static void UpgradePlusCreature(Call call)
		{
			Creature creature = FindCreature(call, call.Request.creature_id);
			List<int> ids = new List<int> { call.Request.feed_id };
			if (call.Request.special_feed_id > 0)
			{
				ids.Add(call.Request.special_feed_id);
			}
			List<Creature> feeders = FindFeeders(call, ids, creature);
			if (creature == null || feeders == null)
			{
				return;
			}
			int rarity = Int(CreatureTable, creature.creature_data_id, "rarity");
			if (creature.plus_level >= Int("115_CreatureUpgrade", rarity, "maxUpgradeTier"))
			{
				call.Fail(ErrorCode.kCannotLevelup);
				return;
			}
			int materialNo = Int("141_FomulaReference", creature.plus_level, "upgradeMaterialNo");
			if (materialNo > 0 && (feeders.Count < 2 || feeders[1].creature_data_id != materialNo))
			{
				call.Fail(ErrorCode.kInvalidCreatureID);
				return;
			}
			if (!Pay(call, Int("115_CreatureUpgrade", rarity, "upgradeCostGoldList" + (creature.plus_level + 1))))
			{
				return;
			}

			Creature feeder = feeders[0];
			int rate = ReinforceRate(creature, feeder) + creature.plus_bonus_rate;
			if (NextRandom(10000) < rate)
			{
				creature.plus_level += 1;
				creature.plus_bonus_rate = 0;
			}
			else
			{
				creature.plus_bonus_rate += Int("115_CreatureUpgrade", rarity, "upgradeFailBonusList" + (creature.plus_level + 1), 0);
			}
			Remove(call, feeders);

			call.Response.upgrade_creature = creature;
			call.Response.server_gold = call.Account.MyInfo.gold;
		}

		/// <summary> a reinforce's chance in 1/100 % (10000 = sure), as MixAndReinforceView shows it </summary>
		public static int ReinforceRate(Creature creature, Creature feeder)
		{
			if (creature.creature_data_id == feeder.creature_data_id)
			{
				return 10000;
			}
			int correction = Int(CreatureTable, feeder.creature_data_id, "upgradeCorrectionRate", 0);
			if (correction != 0)
			{
				return Math.Min(10000, correction);
			}
			int rate = Int("115_CreatureUpgrade", Int(CreatureTable, creature.creature_data_id, "rarity"),
				"upgradeRateList" + Int(CreatureTable, feeder.creature_data_id, "rarity"), 0);
			return Math.Min(10000, (int)(rate * Float("141_FomulaReference", creature.plus_level, "upgradeMulti", 1f)));
		}

		[Command(ServerKind.Game, C2S_Command.SKILL_LEVEL_UP)]
		static void SkillLevelUp(Call call)
		{
			Creature creature = FindCreature(call, call.Request.creature_id);
			if (creature == null)
			{
				return;
			}
			int skill = Int(CreatureTable, creature.creature_data_id, "unitSkill");
			if (creature.skill_level >= Int("120_CreatureSkill", skill, "maxSkillLevel", 1))
			{
				call.Fail(ErrorCode.kCannotSkillLevelUp);
				return;
			}
			// skillLevelupCostGold times the next level (CreaturePopup.DecideSkillLevelUp)
			if (!Pay(call, Int(CreatureTable, creature.creature_data_id, "skillLevelupCostGold") * (creature.skill_level + 1)))
			{
				return;
			}
			creature.skill_level += 1;
			call.Response.server_gold = call.Account.MyInfo.gold;
			call.Response.server_crystal = call.Account.MyInfo.crystal;
		}

		[Command(ServerKind.Game, C2S_Command.SKILL_UPGRADE)]
		static void SkillUpgrade(Call call)
		{
			Creature creature = FindCreature(call, call.Request.creature_id);
			if (creature == null)
			{
				return;
			}
			// skillUpgradeCostDC crystals and skillLevelupCostGold times the level (CreaturePopup.DecideSkillUpgradeLevelUp)
			int crystal = Int(CreatureTable, creature.creature_data_id, "skillUpgradeCostDC");
			if (call.Account.MyInfo.crystal < crystal)
			{
				call.Fail(ErrorCode.kInsufficientGem);
				return;
			}
			if (!Pay(call, Int(CreatureTable, creature.creature_data_id, "skillLevelupCostGold") * creature.skill_level))
			{
				return;
			}
			call.Account.MyInfo.crystal -= crystal;
			creature.skill_upgrade_level += 1;
			call.Response.server_gold = call.Account.MyInfo.gold;
			call.Response.server_crystal = call.Account.MyInfo.crystal;
		}

		// sellGold + (level-1)*1% (TableCreature.GetSellGoldWithLevel); a locked or deck creature is refused
		[Command(ServerKind.Game, C2S_Command.SELL_CREATURE)]
		static void SellCreature(Call call)
		{
			List<Creature> sold = FindFeeders(call, call.Request.creature_list, null);
			if (sold == null)
			{
				return;
			}
			int gold = 0;
			foreach (Creature creature in sold)
			{
				float sellGold = Int(CreatureTable, creature.creature_data_id, "sellGold");
				gold += (int)(sellGold + (creature.level - 1) * 0.01f * sellGold);
			}
			Remove(call, sold);
			call.Account.MyInfo.gold += gold;
			call.Response.server_gold = call.Account.MyInfo.gold;
		}

		// ------------------------------------------------------------ items

		[Command(ServerKind.Game, C2S_Command.SET_ITEM_LOCK)]
		static void SetItemLock(Call call)
		{
			Item item = FindItem(call, call.Request.item_id);
			if (item != null)
			{
				item.item_lock = call.Request.item_lock;
			}
		}

		// the item goes into the slot of its type; the one worn there is lost (ItemEquipView's warning, StorageUser.AddCreatureItem)
		[Command(ServerKind.Game, C2S_Command.EQUIP_ITEM)]
		static void EquipItem(Call call)
		{
			Creature creature = FindCreature(call, call.Request.creature_id);
			Item item = FindItem(call, call.Request.item_id);
			if (creature == null || item == null)
			{
				return;
			}
			ItemSlot slot = (ItemSlot)(Int(ItemTable, item.item_data_id, "itemType") - 1);
			if (slot != call.Request.item_slot)
			{
				call.Fail(ErrorCode.kCannotEquipItem);
				return;
			}
			if (IsEquipped(call.Account, item.item_id))
			{
				call.Fail(ErrorCode.kCannotEquipItem);
				return;
			}
			int worn = GetSlot(creature, slot);
			call.Account.State.item_list.RemoveAll(i => worn > 0 && i.item_id == worn);
			SetSlot(creature, slot, item.item_id);
		}

		[Command(ServerKind.Game, C2S_Command.UNEQUIP_ITEM)]
		static void UnequipItem(Call call)
		{
			Creature creature = FindCreature(call, call.Request.creature_id);
			if (creature != null)
			{
				SetSlot(creature, call.Request.item_slot, 0);
			}
		}

		// feeders give itemBasicExp + (level-1)*0.1*itemBasicExp (ItemUpgradeView.CalculateGainExp); gold itemLevelUpCostGold
		[Command(ServerKind.Game, C2S_Command.UPGRADE_ITEM)]
		static void UpgradeItem(Call call)
		{
			Item item = FindItem(call, call.Request.item_id);
			List<Item> feeders = FindItemFeeders(call, call.Request.item_list, item);
			if (item == null || feeders == null)
			{
				return;
			}
			if (!Pay(call, feeders.Sum(f => Int(ItemTable, f.item_data_id, "itemLevelUpCostGold"))))
			{
				return;
			}
			float gainExp = 0f;
			foreach (Item feeder in feeders)
			{
				float basicExp = Int(ItemTable, feeder.item_data_id, "itemBasicExp");
				gainExp += basicExp + (feeder.level - 1) * 0.1f * basicExp;
			}
			AddItemExp(item, (int)gainExp);
			RemoveItems(call, feeders);

			call.Response.item = item;
			call.Response.upgrade_type = 0;
			call.Response.server_gold = call.Account.MyInfo.gold;
		}

		[Command(ServerKind.Game, C2S_Command.UPGRADE_PLUS_ITEM)]
		static void UpgradePlusItem(Call call)
		{
			Item item = FindItem(call, call.Request.item_id);
			List<int> ids = new List<int> { call.Request.feed_id };
			if (call.Request.special_feed_id > 0)
			{
				ids.Add(call.Request.special_feed_id);
			}
			List<Item> feeders = FindItemFeeders(call, ids, item);
			if (item == null || feeders == null)
			{
				return;
			}
			int rarity = Int(ItemTable, item.item_data_id, "itemRarity");
			if (item.plus_level >= Int("163_CreatureItemUpgrade", rarity, "maxUpgradeItemTier"))
			{
				call.Fail(ErrorCode.kCannotLevelup);
				return;
			}
			if (!Pay(call, Int("163_CreatureItemUpgrade", rarity, "upgradeItemCostGoldList" + (item.plus_level + 1))))
			{
				return;
			}
			Item feeder = feeders[0];
			int rate = ItemReinforceRate(item, feeder) + item.plus_bonus_rate;
			if (NextRandom(10000) < rate)
			{
				item.plus_level += 1;
				item.plus_bonus_rate = 0;
			}
			else
			{
				item.plus_bonus_rate += Int("163_CreatureItemUpgrade", rarity, "upgradeItemFailBonusList" + (item.plus_level + 1), 0);
			}
			RemoveItems(call, feeders);

			call.Response.item = item;
			call.Response.server_gold = call.Account.MyInfo.gold;
		}

		/// <summary> an item reinforce's chance in 1/100 % (10000 = sure), as ItemMixAndReinforceView shows it </summary>
		public static int ItemReinforceRate(Item item, Item feeder)
		{
			if (item.item_data_id == feeder.item_data_id)
			{
				return 10000;
			}
			int correction = Int(ItemTable, feeder.item_data_id, "itemUpgradeCorrectionRate", 0);
			if (correction != 0)
			{
				return Math.Min(10000, correction);
			}
			string[] multi = { "weaponItemUpgradeMulti", "protectionItemUpgradeMulti", "accessoryItemUpgradeMulti", "runeItemUpgradeMulti" };
			int type = Int(ItemTable, item.item_data_id, "itemType");
			int rate = Int("163_CreatureItemUpgrade", Int(ItemTable, item.item_data_id, "itemRarity"),
				"upgradeItemRateList" + Int(ItemTable, feeder.item_data_id, "itemRarity"), 0);
			float formula = (type >= 1 && type <= 4) ? Float("164_CreatureItemUpgradeFormula", item.plus_level, multi[type - 1], 1f) : 1f;
			return Math.Min(10000, (int)(rate * formula));
		}

		// the item becomes its itemEvolution row; materials are its itemEvoMaterialList items and itemEvoCreatureList creatures
		[Command(ServerKind.Game, C2S_Command.EVOLUTION_ITEM)]
		static void EvolutionItem(Call call)
		{
			Item item = FindItem(call, call.Request.item_id);
			List<Item> feeders = FindItemFeeders(call, call.Request.item_list ?? new List<int>(), item);
			List<Creature> creatures = (call.Request.creature_list == null || call.Request.creature_list.Count == 0)
				? new List<Creature>() : FindFeeders(call, call.Request.creature_list, null);
			if (item == null || feeders == null || creatures == null)
			{
				return;
			}
			int evolution = Int(ItemTable, item.item_data_id, "itemEvolution");
			if (evolution <= 0
				|| !SameMaterials(ListColumn(ItemTable, item.item_data_id, "itemEvoMaterialList"), feeders.Select(f => f.item_data_id))
				|| !SameMaterials(ListColumn(ItemTable, item.item_data_id, "itemEvoCreatureList"), creatures.Select(c => c.creature_data_id)))
			{
				call.Fail(ErrorCode.kInvalidItemID);
				return;
			}
			if (item.level < Int(ItemTable, item.item_data_id, "itemMaxLevel"))
			{
				call.Fail(ErrorCode.kCannotLevelup);
				return;
			}
			if (!Pay(call, Int(ItemTable, item.item_data_id, "itemEvoGold")))
			{
				return;
			}
			item.item_data_id = evolution;
			item.level = 1;
			item.exp = 0;
			RemoveItems(call, feeders);
			Remove(call, creatures);
			SetBookBit(call.Account.State.item_book, Int(ItemTable, evolution, "itemNo"));

			call.Response.item = item;
			call.Response.server_gold = call.Account.MyInfo.gold;
		}

		[Command(ServerKind.Game, C2S_Command.SELL_ITEM)]
		static void SellItem(Call call)
		{
			List<Item> sold = FindItemFeeders(call, call.Request.item_list, null);
			if (sold == null)
			{
				return;
			}
			int gold = sold.Sum(i => (int)(Int(ItemTable, i.item_data_id, "itemSellGold") + (i.level - 1) * 0.01f * Int(ItemTable, i.item_data_id, "itemSellGold")));
			RemoveItems(call, sold);
			call.Account.MyInfo.gold += gold;
			call.Response.server_gold = call.Account.MyInfo.gold;
		}

		// ------------------------------------------------------------ inventory, special mix

		// type 1 creatures, 2..5 weapon, protection, accessory, rune (InventoryType + 1); row 550001000 + type of
		// 550_InventoryExpansion: the n-th expansion costs its n-th cost; each adds TableInitData's step
		[Command(ServerKind.Game, C2S_Command.INVENTORY_EXPANSION)]
		static void InventoryExpansion(Call call)
		{
			int type = call.Request.inventory_expansion_type;
			string[] steps = { "creatureInventoryExpansion", "weaponItemInventoryExpansion", "protectInventoryExpansion", "accesorryInventoryExpansion", "runeInventoryExpansion" };
			if (type < 1 || type > steps.Length)
			{
				call.Fail(ErrorCode.kInvalidInventoryExpansionType);
				return;
			}
			int row = 550001000 + type;
			Response.MyInfo info = call.Account.MyInfo;
			int size = InventorySize(info, type);
			int step = Int("102_InitData", 1, steps[type - 1], 5);
			if (size >= Int("550_InventoryExpansion", row, "maxInventoryAmount"))
			{
				call.Fail(ErrorCode.kMaxInventoryExpansion);
				return;
			}
			int order = (size - Int("550_InventoryExpansion", row, "firstInventoryAmount")) / step + 1;
			int costType = Int("550_InventoryExpansion", row, "inventoryExpansionCostTypeList" + order);
			int cost = Int("550_InventoryExpansion", row, "inventoryExpansionCostAmountList" + order);
			if ((Creatures.ItemType)costType == Creatures.ItemType.Gem)
			{
				if (info.gem < cost)
				{
					call.Fail(ErrorCode.kInsufficientGem);
					return;
				}
				info.gem -= cost;
			}
			else if (!Pay(call, cost))
			{
				return;
			}
			SetInventorySize(info, type, size + step);
			call.Response.server_gem = info.gem;
			call.Response.server_gold = info.gold;
		}

		[Command(ServerKind.Game, C2S_Command.GET_SPECIAL_MIX_RECIPE)]
		static void GetSpecialMixRecipe(Call call)
		{
			call.Response.mix_recipe_list = call.Account.State.mix_recipe_list ?? new List<Response.MixRecipeInfo>();
		}

		// ------------------------------------------------------------ products of BUY_SHOP_ITEM (the shop takes the price)

		// mix (MixAndReinforceView, ItemMixAndReinforceView): the two are used up for one of the next rarity (the same
		// at the top); creatures when both ids are creatures, else items
		[ShopItem(Creatures.ItemType.CreatureMix)]
		static void Mix(Call call, int shopNo)
		{
			Request.BuyItemInfo buy = call.Request.buy_item_info;
			MixInto(call, shopNo, new List<int> { buy.base_creature_id, buy.feed_creature_id });
		}

		// mix again (MixDirectionPopup's remix): the creature (item) just made is used up for another
		[ShopItem(Creatures.ItemType.AgainMix)]
		static void ReMix(Call call, int shopNo)
		{
			MixInto(call, shopNo, new List<int> { call.Request.buy_item_info.base_creature_id });
		}

		static void MixInto(Call call, int shopNo, List<int> ids)
		{
			List<Creature> creatures = ids.Select(id => call.Account.State.creature_list.Find(c => c.creature_id == id)).ToList();
			if (creatures.All(c => c != null))
			{
				List<Creature> used = FindFeeders(call, ids, null);
				if (used == null)
				{
					Refund(call, shopNo);
					return;
				}
				int rarity = Int(CreatureTable, used[0].creature_data_id, "rarity");
				Remove(call, used);
				int result = RandomRowOfRarity(CreatureTable, "rarity", rarity + 1) ?? RandomRowOfRarity(CreatureTable, "rarity", rarity).Value;
				call.Response.rewards.AddRange(call.Account.Give((int)Creatures.ItemType.Creature, result, 1));
				call.Response.is_recipe_creature = false;
				return;
			}
			List<Item> items = FindItemFeeders(call, ids, null);
			if (items == null)
			{
				Refund(call, shopNo);
				return;
			}
			int itemRarity = Int(ItemTable, items[0].item_data_id, "itemRarity");
			RemoveItems(call, items);
			int itemResult = RandomRowOfRarity(ItemTable, "itemRarity", itemRarity + 1) ?? RandomRowOfRarity(ItemTable, "itemRarity", itemRarity).Value;
			call.Response.rewards.AddRange(call.Account.Give((int)Creatures.ItemType.CreatureItem, itemResult, 1));
		}

		// special mix (SpecialMixPopup): the recipe's materials (150_MixRecipe) for its result; a limited recipe counts down
		[ShopItem(Creatures.ItemType.MixRecipe)]
		static void SpecialMix(Call call, int shopNo)
		{
			Request.BuyItemInfo buy = call.Request.buy_item_info;
			int result = Int("150_MixRecipe", buy.mix_recipe_id, "mixResult");
			List<Creature> used = FindFeeders(call, buy.creature_list, null);
			if (result <= 0 || used == null
				|| !SameMaterials(ListColumn("150_MixRecipe", buy.mix_recipe_id, "mixMaterialList"), used.Select(c => c.creature_data_id)))
			{
				call.Fail(ErrorCode.kInvalidCreatureID);
				Refund(call, shopNo);
				return;
			}
			Response.MixRecipeInfo limited = (call.Account.State.mix_recipe_list != null)
				? call.Account.State.mix_recipe_list.Find(r => r.mix_recipe_id == buy.mix_recipe_id) : null;
			if (limited != null)
			{
				if (!limited.mix_recipe_enabled || limited.remain_count <= 0)
				{
					call.Fail(ErrorCode.kNotAbleInCurrentState);
					Refund(call, shopNo);
					return;
				}
				limited.remain_count -= 1;
			}
			Remove(call, used);
			call.Response.rewards.AddRange(call.Account.Give((int)Creatures.ItemType.Creature, result, 1));
		}

		// unequip (ItemPopup's leave): the item goes back to the inventory
		[ShopItem(Creatures.ItemType.UnequipItem)]
		static void Unequip(Call call, int shopNo)
		{
			Creature creature = FindCreature(call, call.Request.buy_item_info.equip_creature_id);
			if (creature != null)
			{
				SetSlot(creature, call.Request.buy_item_info.equip_item_slot, 0);
			}
		}

		// a refused product gives its price back (the shop took it before the product)
		static void Refund(Call call, int shopNo)
		{
			int cost = Int("521_Shop", shopNo, "buyCostAmount", 0);
			switch ((Creatures.ItemType)Int("521_Shop", shopNo, "buyCostType", 0))
			{
				case Creatures.ItemType.Gold: call.Account.MyInfo.gold += cost; break;
				case Creatures.ItemType.Gem: call.Account.MyInfo.gem += cost; break;
			}
		}

		static int NextRandom(int max)
		{
			lock (s_random)
			{
				return s_random.Next(max);
			}
		}

		static int? RandomRowOfRarity(string table, string column, int rarity)
		{
			List<int> rows = Tables.Rows(table).Keys.Where(no => Int(table, no, column) == rarity).ToList();
			if (rows.Count == 0)
			{
				return null;
			}
			lock (s_random)
			{
				return rows[s_random.Next(rows.Count)];
			}
		}

		/// <summary>
		/// the book points of GET_CREATURE_BOOK / GET_ITEM_BOOK (CreatureBookView): getCreaturePoint (getItemPoint) of each
		/// collected row of 114_CollectionList (165_ItemCollectionList), and both together; a row's book bit is its number,
		/// the creatureNo (itemNo) of the creature (item) it lists, as CreatureBookView reads the bits
		/// </summary>
		public static void PutBookPoints(Call call)
		{
			Response state = call.Account.State;
			int creaturePoint = BookPoint(state.creature_book, "114_CollectionList", "getCreaturePoint");
			int itemPoint = BookPoint(state.item_book, "165_ItemCollectionList", "getItemPoint");
			call.Response.creature_book_point = creaturePoint;
			call.Response.item_book_point = itemPoint;
			call.Response.collection_book_point = creaturePoint + itemPoint;
		}

		static int BookPoint(List<uint> bits, string table, string pointColumn)
		{
			int point = 0;
			foreach (int row in Tables.Rows(table).Keys)
			{
				if (bits != null && row / 32 < bits.Count && (bits[row / 32] & (1u << (row % 32))) != 0)
				{
					point += Int(table, row, pointColumn, 0);
				}
			}
			return point;
		}

		// ------------------------------------------------------------ rules shared with the tests

		/// <summary> adds exp to a creature and raises its level by 112_CreatureExp up to maxLevel + transcendence </summary>
		public static void AddCreatureExp(Creature creature, int gainExp)
		{
			int max = Int(CreatureTable, creature.creature_data_id, "maxLevel") + creature.transcendence_level;
			int expTable = Int(CreatureTable, creature.creature_data_id, "expTable");
			int exp = creature.exp + gainExp;
			while (creature.level < max)
			{
				int need = Int("112_CreatureExp", expTable, "nextLevelExpList" + creature.level);
				if (need <= 0 || exp < need)
				{
					break;
				}
				exp -= need;
				creature.level += 1;
			}
			creature.exp = (creature.level >= max) ? 0 : exp;
		}

		public static void AddItemExp(Item item, int gainExp)
		{
			int max = Int(ItemTable, item.item_data_id, "itemMaxLevel");
			int expTable = Int(ItemTable, item.item_data_id, "creatureItemExpTable");
			int exp = item.exp + gainExp;
			while (item.level < max)
			{
				int need = Int("161_CreatureItemExp", expTable, "nextItemLevelExpList" + item.level);
				if (need <= 0 || exp < need)
				{
					break;
				}
				exp -= need;
				item.level += 1;
			}
			item.exp = (item.level >= max) ? 0 : exp;
		}

		// ------------------------------------------------------------ helpers

		static Creature FindCreature(Call call, int id)
		{
			Creature creature = call.Account.State.creature_list.Find(c => c.creature_id == id);
			if (creature == null)
			{
				call.Fail(ErrorCode.kInvalidCreatureID);
			}
			return creature;
		}

		static Item FindItem(Call call, int id)
		{
			Item item = call.Account.State.item_list.Find(i => i.item_id == id);
			if (item == null)
			{
				call.Fail(ErrorCode.kInvalidItemID);
			}
			return item;
		}

		// creatures to be used up: each once, none the base, none locked, none in a deck; null (and the error) otherwise
		static List<Creature> FindFeeders(Call call, List<int> ids, Creature baseCreature)
		{
			if (ids == null || ids.Count == 0)
			{
				call.Fail(ErrorCode.kInvalidCreatureID);
				return null;
			}
			List<Creature> feeders = new List<Creature>();
			foreach (int id in ids.Distinct())
			{
				Creature feeder = call.Account.State.creature_list.Find(c => c.creature_id == id);
				if (feeder == null || feeder == baseCreature)
				{
					call.Fail(ErrorCode.kInvalidCreatureID);
					return null;
				}
				if (feeder.creature_lock || IsInDeck(call.Account, id))
				{
					call.Fail(ErrorCode.kLockedCreatureOrItem);
					return null;
				}
				feeders.Add(feeder);
			}
			return feeders;
		}

		static List<Item> FindItemFeeders(Call call, List<int> ids, Item baseItem)
		{
			if (ids == null || ids.Count == 0)
			{
				if (baseItem != null && ids != null)
				{
					return new List<Item>();
				}
				call.Fail(ErrorCode.kInvalidItemID);
				return null;
			}
			List<Item> feeders = new List<Item>();
			foreach (int id in ids.Distinct())
			{
				Item feeder = call.Account.State.item_list.Find(i => i.item_id == id);
				if (feeder == null || feeder == baseItem)
				{
					call.Fail(ErrorCode.kInvalidItemID);
					return null;
				}
				if (feeder.item_lock || IsEquipped(call.Account, id))
				{
					call.Fail(ErrorCode.kLockedCreatureOrItem);
					return null;
				}
				feeders.Add(feeder);
			}
			return feeders;
		}

		static bool IsInDeck(Account account, int creatureId)
		{
			return account.MyInfo.decks != null && account.MyInfo.decks.Exists(d =>
				d.creature1_id == creatureId || d.creature2_id == creatureId || d.creature3_id == creatureId || d.creature4_id == creatureId);
		}

		static bool IsEquipped(Account account, int itemId)
		{
			return account.State.creature_list.Exists(c => c.equip_item_id_weapon == itemId || c.equip_item_id_protection == itemId
				|| c.equip_item_id_accessory == itemId || c.equip_item_id_rune == itemId);
		}

		// used-up creatures leave the account and free the items they wore
		static void Remove(Call call, List<Creature> creatures)
		{
			foreach (Creature creature in creatures)
			{
				call.Account.State.creature_list.Remove(creature);
			}
		}

		static void RemoveItems(Call call, List<Item> items)
		{
			foreach (Item item in items)
			{
				call.Account.State.item_list.Remove(item);
			}
		}

		static bool Pay(Call call, int gold)
		{
			if (call.Account.MyInfo.gold < gold)
			{
				call.Fail(ErrorCode.kInsufficientGold);
				return false;
			}
			call.Account.MyInfo.gold -= gold;
			return true;
		}

		static int GetSlot(Creature creature, ItemSlot slot)
		{
			switch (slot)
			{
				case ItemSlot.WEAPON: return creature.equip_item_id_weapon;
				case ItemSlot.PROTECTION: return creature.equip_item_id_protection;
				case ItemSlot.ACCESSORY: return creature.equip_item_id_accessory;
				default: return creature.equip_item_id_rune;
			}
		}

		static void SetSlot(Creature creature, ItemSlot slot, int itemId)
		{
			switch (slot)
			{
				case ItemSlot.WEAPON: creature.equip_item_id_weapon = itemId; break;
				case ItemSlot.PROTECTION: creature.equip_item_id_protection = itemId; break;
				case ItemSlot.ACCESSORY: creature.equip_item_id_accessory = itemId; break;
				default: creature.equip_item_id_rune = itemId; break;
			}
		}

		static int InventorySize(Response.MyInfo info, int type)
		{
			switch (type)
			{
				case 1: return info.inventory_size;
				case 2: return info.item_inventory_size_weapon;
				case 3: return info.item_inventory_size_protection;
				case 4: return info.item_inventory_size_accessory;
				default: return info.item_inventory_size_rune;
			}
		}

		static void SetInventorySize(Response.MyInfo info, int type, int size)
		{
			switch (type)
			{
				case 1: info.inventory_size = size; break;
				case 2: info.item_inventory_size_weapon = size; break;
				case 3: info.item_inventory_size_protection = size; break;
				case 4: info.item_inventory_size_accessory = size; break;
				default: info.item_inventory_size_rune = size; break;
			}
		}

		// the materials asked (table numbers, -1 for none) and the ones given are the same, counted
		static bool SameMaterials(List<int> asked, IEnumerable<int> given)
		{
			List<int> left = asked.Where(n => n > 0).ToList();
			foreach (int no in given)
			{
				if (!left.Remove(no))
				{
					return false;
				}
			}
			return left.Count == 0;
		}

		static List<int> ListColumn(string table, int no, string column)
		{
			List<int> values = new List<int>();
			for (int i = 1; i <= 10; i++)
			{
				int value = Int(table, no, column + i, int.MinValue);
				if (value == int.MinValue)
				{
					break;
				}
				values.Add(value);
			}
			return values;
		}

		static int Int(string table, int no, string column, int fallback = -1)
		{
			return Tables.Int(table, no, column, fallback);
		}

		static float Float(string table, int no, string column, float fallback)
		{
			Dictionary<string, string> row;
			string cell;
			float value;
			if (Tables.Rows(table).TryGetValue(no, out row) && row.TryGetValue(column, out cell)
				&& float.TryParse(cell, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
			{
				return value;
			}
			return fallback;
		}

		static void SetBookBit(List<uint> bits, int no)
		{
			if (no < 0)
			{
				return;
			}
			while (bits.Count <= no / 32)
			{
				bits.Add(0);
			}
			bits[no / 32] |= 1u << (no % 32);
		}
	}
}
