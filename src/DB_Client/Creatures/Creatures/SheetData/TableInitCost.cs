/*
 * Loads a tab-separated text table from a resource once, turns each data line into a
 * TableInitCostData row keyed by its no value, and serves those rows through static accessors. The
 * constructor does all the parsing. The static methods only read the resulting dictionary through
 * the instance inherited from GSingleton, so every lookup depends on that parse having succeeded.
 * Nearly all getters follow one pattern: look up a row by its table number, log an error if the
 * key is absent, then return one field of that row. The dictionary is the only shared state, and
 * nothing shown here adds to or removes from it after construction.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Creatures{
internal class TableInitCost : GSingleton<TableInitCost> 
{	
	private Language _localize;
	/// <summary>
	/// Rows are keyed by each row's no value as parsed by TableInitCostData, so a row is found by
	/// that number rather than by its line position in the resource.
	/// </summary>
	private Dictionary<int, TableInitCostData> _sheet = new Dictionary<int, TableInitCostData>();

	
	/// <summary>
	/// Parses the whole table eagerly. If the load yields null, reading .text throws
	/// NullReferenceException and no instance is built. A loaded object that is not a TextAsset
	/// makes the cast throw InvalidCastException.
	/// </summary>
	public TableInitCost()
	{
		TextAsset textSheet = (TextAsset)ResourceLoader.LoadResource("TableData/103_InitCost", typeof(TextAsset));
		// Splitting on '\n' alone leaves a trailing '\r' on each line of a file saved with CRLF
		// endings; the '\r' split inside the loop removes it. A file ending in a newline yields
		// one final empty string in this array.
		string[] line = textSheet.text.Split('\n');
	
		// Starts at 1 so the first line, treated as a header, is never parsed as data. Example: a
		// header, three rows and a trailing newline give five strings. Index 0 is skipped, indices
		// 1 to 3 are parsed, and index 4 is empty and filtered out, leaving three rows.
		for(int i = 1; i < line.Length; i++)
		{						
			// Keeps only the text before the first '\r'. Example: "5\t100\t20\r" splits into
			// "5\t100\t20" and "", and row[0] holds the data. Without this step, the last cell
			// would reach TableInitCostData with a '\r' still attached.
			string[] row = line[i].Split('\r');
			string[] cell = row[0].Split('\t');
			// An empty line splits into one cell and is skipped here. A line with no tab at all is
			// skipped the same way even if it holds text, so a row needs at least two columns to
			// be stored.
			if(cell.Length <= 1) continue;
	
			// If TableInitCostData's constructor throws for a malformed row, the exception escapes
			// this constructor and no later lines are read.
			var data = new TableInitCostData(cell);
			// Add throws ArgumentException when a second line carries a no value already stored,
			// which also ends construction at that line.
			_sheet.Add(data.no, data); 
		} 
	}
	
	public Language localize{ get{ return _localize; } }
	/// <summary>
	/// Counts only rows that survived the cell-count filter, not raw lines in the resource; the
	/// header, blank lines and one-column lines are excluded.
	/// </summary>
	public static int GetTableCount() {
		return instance._sheet.Count;
	}
	/// <summary>
	/// Unlike the field getters, this one has no ContainsKey check or log, so an unknown tableNo
	/// surfaces only as KeyNotFoundException from the indexer.
	/// </summary>
	public static TableInitCostData GetData(int tableNo) {
		return instance._sheet[tableNo];
	}
	/// <summary>
	/// Returns the dictionary field itself, not a copy. Any Add, Remove or assignment a caller
	/// makes through it changes what every other getter sees afterwards.
	/// </summary>
	public static Dictionary<int, TableInitCostData> GetSheet() {
		return instance._sheet;
	}
	/// <summary>
	/// Each row is stored under its own no, so the value returned equals tableNo whenever the key
	/// exists; GetNo(3) returns 3. Debug.LogError does not stop execution, so for a missing key the
	/// indexer that follows still throws KeyNotFoundException. Callers get both the log line and
	/// the exception.
	/// </summary>
	public static int GetNo(int tableNo) {
		if (instance._sheet.ContainsKey(tableNo) == false) {
			Debug.LogError("The key is not valid : " + tableNo);
		}
		return instance._sheet[tableNo].no;
	}
	/// <summary>
	/// Every getter from here to the end has this same shape: the ContainsKey test adds a log
	/// message naming the key, and the return reads one field from the row found by tableNo. The
	/// value is whatever TableInitCostData parsed for that column; no default or clamping is
	/// applied here.
	/// </summary>
	public static int GetInventoryExpantionGem(int tableNo) {
		if (instance._sheet.ContainsKey(tableNo) == false) {
			Debug.LogError("The key is not valid : " + tableNo);
		}
		return instance._sheet[tableNo].inventoryExpantionGem;
	}
	public static int GetDeckExpationGem(int tableNo) {
		if (instance._sheet.ContainsKey(tableNo) == false) {
			Debug.LogError("The key is not valid : " + tableNo);
		}
		return instance._sheet[tableNo].deckExpationGem;
	}
	public static int GetContinuePlayGem(int tableNo) {
		if (instance._sheet.ContainsKey(tableNo) == false) {
			Debug.LogError("The key is not valid : " + tableNo);
		}
		return instance._sheet[tableNo].continuePlayGem;
	}
	public static int GetRaidLastAttackGem(int tableNo) {
		if (instance._sheet.ContainsKey(tableNo) == false) {
			Debug.LogError("The key is not valid : " + tableNo);
		}
		return instance._sheet[tableNo].raidLastAttackGem;
	}
	public static int GetGuildCreateGold(int tableNo) {
		if (instance._sheet.ContainsKey(tableNo) == false) {
			Debug.LogError("The key is not valid : " + tableNo);
		}
		return instance._sheet[tableNo].guildCreateGold;
	}
	public static int GetBattleCostBp(int tableNo) {
		if (instance._sheet.ContainsKey(tableNo) == false) {
			Debug.LogError("The key is not valid : " + tableNo);
		}
		return instance._sheet[tableNo].battleCostBp;
	}
	public static int GetCooldownBaseTime(int tableNo) {
		if (instance._sheet.ContainsKey(tableNo) == false) {
			Debug.LogError("The key is not valid : " + tableNo);
		}
		return instance._sheet[tableNo].cooldownBaseTime;
	}
	public static int GetCooldownResetCostGem(int tableNo) {
		if (instance._sheet.ContainsKey(tableNo) == false) {
			Debug.LogError("The key is not valid : " + tableNo);
		}
		return instance._sheet[tableNo].cooldownResetCostGem;
	}
	public static int GetContinueGachaGem(int tableNo) {
		if (instance._sheet.ContainsKey(tableNo) == false) {
			Debug.LogError("The key is not valid : " + tableNo);
		}
		return instance._sheet[tableNo].continueGachaGem;
	}
	public static int GetMaxUpgradeRewardGem(int tableNo) {
		if (instance._sheet.ContainsKey(tableNo) == false) {
			Debug.LogError("The key is not valid : " + tableNo);
		}
		return instance._sheet[tableNo].maxUpgradeRewardGem;
	}
	public static int GetOverChatGem(int tableNo) {
		if (instance._sheet.ContainsKey(tableNo) == false) {
			Debug.LogError("The key is not valid : " + tableNo);
		}
		return instance._sheet[tableNo].overChatGem;
	}
	/// <summary>
	/// Each getter maps to one field, so exposing a new column means adding the field to
	/// TableInitCostData and a getter here. The constructor's loop needs no change, because it
	/// passes the whole cell array along.
	/// </summary>
	public static int GetTestCpGachaNo(int tableNo) {
		if (instance._sheet.ContainsKey(tableNo) == false) {
			Debug.LogError("The key is not valid : " + tableNo);
		}
		return instance._sheet[tableNo].testCpGachaNo;
	}
	public static int GetTestGemGachaNo(int tableNo) {
		if (instance._sheet.ContainsKey(tableNo) == false) {
			Debug.LogError("The key is not valid : " + tableNo);
		}
		return instance._sheet[tableNo].testGemGachaNo;
	}
	public static int GetTestGemChargeNo(int tableNo) {
		if (instance._sheet.ContainsKey(tableNo) == false) {
			Debug.LogError("The key is not valid : " + tableNo);
		}
		return instance._sheet[tableNo].testGemChargeNo;
	}
	public static int GetTestGoldChargeNo(int tableNo) {
		if (instance._sheet.ContainsKey(tableNo) == false) {
			Debug.LogError("The key is not valid : " + tableNo);
		}
		return instance._sheet[tableNo].testGoldChargeNo;
	}
	public static int GetTestApChargeNo(int tableNo) {
		if (instance._sheet.ContainsKey(tableNo) == false) {
			Debug.LogError("The key is not valid : " + tableNo);
		}
		return instance._sheet[tableNo].testApChargeNo;
	}
	public static int GetTestBpCharge(int tableNo) {
		if (instance._sheet.ContainsKey(tableNo) == false) {
			Debug.LogError("The key is not valid : " + tableNo);
		}
		return instance._sheet[tableNo].testBpCharge;
	}
	public static int GetRequestCollTimeReset(int tableNo) {
		if (instance._sheet.ContainsKey(tableNo) == false) {
			Debug.LogError("The key is not valid : " + tableNo);
		}
		return instance._sheet[tableNo].requestCollTimeReset;
	}
	public static int GetFriendJoinCoolTimeReset(int tableNo) {
		if (instance._sheet.ContainsKey(tableNo) == false) {
			Debug.LogError("The key is not valid : " + tableNo);
		}
		return instance._sheet[tableNo].friendJoinCoolTimeReset;
	}
	public static int GetNickNameChangGem(int tableNo) {
		if (instance._sheet.ContainsKey(tableNo) == false) {
			Debug.LogError("The key is not valid : " + tableNo);
		}
		return instance._sheet[tableNo].nickNameChangGem;
	}
	public static int GetGuildNameChangeGem(int tableNo) {
		if (instance._sheet.ContainsKey(tableNo) == false) {
			Debug.LogError("The key is not valid : " + tableNo);
		}
		return instance._sheet[tableNo].guildNameChangeGem;
	}
	public static int GetDummyFriendJoinGold(int tableNo) {
		if (instance._sheet.ContainsKey(tableNo) == false) {
			Debug.LogError("The key is not valid : " + tableNo);
		}
		return instance._sheet[tableNo].dummyFriendJoinGold;
	}
	/// <summary>
	/// Each call does two dictionary lookups, ContainsKey and then the indexer. A caller reading
	/// many fields of one row can call GetData once and read them from the returned object, though
	/// GetData skips the log message.
	/// </summary>
	public static int GetVipRefreshGem(int tableNo) {
		if (instance._sheet.ContainsKey(tableNo) == false) {
			Debug.LogError("The key is not valid : " + tableNo);
		}
		return instance._sheet[tableNo].vipRefreshGem;
	}
	public static int GetChallengeArenaEnterBp(int tableNo) {
		if (instance._sheet.ContainsKey(tableNo) == false) {
			Debug.LogError("The key is not valid : " + tableNo);
		}
		return instance._sheet[tableNo].challengeArenaEnterBp;
	}
	public static int GetUseRouletteFree(int tableNo) {
		if (instance._sheet.ContainsKey(tableNo) == false) {
			Debug.LogError("The key is not valid : " + tableNo);
		}
		return instance._sheet[tableNo].useRouletteFree;
	}
	public static int GetUseRouletteGem(int tableNo) {
		if (instance._sheet.ContainsKey(tableNo) == false) {
			Debug.LogError("The key is not valid : " + tableNo);
		}
		return instance._sheet[tableNo].useRouletteGem;
	}
	public static int GetInviteFriendReward(int tableNo) {
		if (instance._sheet.ContainsKey(tableNo) == false) {
			Debug.LogError("The key is not valid : " + tableNo);
		}
		return instance._sheet[tableNo].inviteFriendReward;
	}
	public static int GetFirstPurchaseRewardNo(int tableNo) {
		if (instance._sheet.ContainsKey(tableNo) == false) {
			Debug.LogError("The key is not valid : " + tableNo);
		}
		return instance._sheet[tableNo].firstPurchaseRewardNo;
	}
	public static int GetSmsPurchaseItemNo(int tableNo) {
		if (instance._sheet.ContainsKey(tableNo) == false) {
			Debug.LogError("The key is not valid : " + tableNo);
		}
		return instance._sheet[tableNo].smsPurchaseItemNo;
	}
	public static int GetUseSpecialRouletteGem(int tableNo) {
		if (instance._sheet.ContainsKey(tableNo) == false) {
			Debug.LogError("The key is not valid : " + tableNo);
		}
		return instance._sheet[tableNo].useSpecialRouletteGem;
	}
	public static int GetRetrySpecialRoulette(int tableNo) {
		if (instance._sheet.ContainsKey(tableNo) == false) {
			Debug.LogError("The key is not valid : " + tableNo);
		}
		return instance._sheet[tableNo].retrySpecialRoulette;
	}
	public static int GetCpStreakGachaItemNo(int tableNo) {
		if (instance._sheet.ContainsKey(tableNo) == false) {
			Debug.LogError("The key is not valid : " + tableNo);
		}
		return instance._sheet[tableNo].cpStreakGachaItemNo;
	}
	public static int GetChangeAbilityCooltime(int tableNo) {
		if (instance._sheet.ContainsKey(tableNo) == false) {
			Debug.LogError("The key is not valid : " + tableNo);
		}
		return instance._sheet[tableNo].changeAbilityCooltime;
	}
	public static int GetChangeAbilityCooltimeRubyValue(int tableNo) {
		if (instance._sheet.ContainsKey(tableNo) == false) {
			Debug.LogError("The key is not valid : " + tableNo);
		}
		return instance._sheet[tableNo].changeAbilityCooltimeRubyValue;
	}
	public static int GetChallengeTowerSweepTicket(int tableNo) {
		if (instance._sheet.ContainsKey(tableNo) == false) {
			Debug.LogError("The key is not valid : " + tableNo);
		}
		return instance._sheet[tableNo].challengeTowerSweepTicket;
	}
	public static int GetGuildRejoinCoolTime(int tableNo) {
		if (instance._sheet.ContainsKey(tableNo) == false) {
			Debug.LogError("The key is not valid : " + tableNo);
		}
		return instance._sheet[tableNo].guildRejoinCoolTime;
	}
	public static int GetGuildMasterAuthorityAutoDelegation(int tableNo) {
		if (instance._sheet.ContainsKey(tableNo) == false) {
			Debug.LogError("The key is not valid : " + tableNo);
		}
		return instance._sheet[tableNo].guildMasterAuthorityAutoDelegation;
	}
	public static int GetGuildMaxLevelControl(int tableNo) {
		if (instance._sheet.ContainsKey(tableNo) == false) {
			Debug.LogError("The key is not valid : " + tableNo);
		}
		return instance._sheet[tableNo].guildMaxLevelControl;
	}
	public static int GetSweepInfiniteTowerControlGoldChest(int tableNo) {
		if (instance._sheet.ContainsKey(tableNo) == false) {
			Debug.LogError("The key is not valid : " + tableNo);
		}
		return instance._sheet[tableNo].sweepInfiniteTowerControlGoldChest;
	}
	/// <summary>
	/// This is the only getter with a default argument. Called with no argument it reads the row
	/// stored under key 1, so that row must exist in the resource; otherwise the call logs and then
	/// throws KeyNotFoundException.
	/// </summary>
	public static int GetLuckyRubyFestivalItemFirstIndex(int tableNo = 1) {
		if (instance._sheet.ContainsKey(tableNo) == false) {
			Debug.LogError("The key is not valid : " + tableNo);
		}
		return instance._sheet[tableNo].luckyRubyFestivalItemFirstIndex;
	}
	public static int GetChTwTryCountRecharge(int tableNo) {
		if (instance._sheet.ContainsKey(tableNo) == false) {
			Debug.LogError("The key is not valid : " + tableNo);
		}
		return instance._sheet[tableNo].chTwTryCountRecharge;
	}
	public static int GetContinueItemGachaGem(int tableNo) {
		if (instance._sheet.ContainsKey(tableNo) == false) {
			Debug.LogError("The key is not valid : " + tableNo);
		}
		return instance._sheet[tableNo].continueItemGachaGem;
	}
	/// <summary>
	/// The returned int comes straight from the row. Nothing here checks sign or range, so a zero
	/// or negative value in the table reaches the caller unchanged.
	/// </summary>
	public static int GetFullCreatueInventoryReturnCost(int tableNo) {
		if (instance._sheet.ContainsKey(tableNo) == false) {
			Debug.LogError("The key is not valid : " + tableNo);
		}
		return instance._sheet[tableNo].fullCreatueInventoryReturnCost;
	}
	public static int GetFullWeaponInventoryReturnCost(int tableNo) {
		if (instance._sheet.ContainsKey(tableNo) == false) {
			Debug.LogError("The key is not valid : " + tableNo);
		}
		return instance._sheet[tableNo].fullWeaponInventoryReturnCost;
	}
	public static int GetFullProtectionInventoryReturnCost(int tableNo) {
		if (instance._sheet.ContainsKey(tableNo) == false) {
			Debug.LogError("The key is not valid : " + tableNo);
		}
		return instance._sheet[tableNo].fullProtectionInventoryReturnCost;
	}
	public static int GetFullAccessoryInventoryReturnCost(int tableNo) {
		if (instance._sheet.ContainsKey(tableNo) == false) {
			Debug.LogError("The key is not valid : " + tableNo);
		}
		return instance._sheet[tableNo].fullAccessoryInventoryReturnCost;
	}
	public static int GetFullRuneInventoryReturnCost(int tableNo) {
		if (instance._sheet.ContainsKey(tableNo) == false) {
			Debug.LogError("The key is not valid : " + tableNo);
		}
		return instance._sheet[tableNo].fullRuneInventoryReturnCost;
	}
	public static int GetCpStreakCreatureGachaItemNo(int tableNo) {
		if (instance._sheet.ContainsKey(tableNo) == false) {
			Debug.LogError("The key is not valid : " + tableNo);
		}
		return instance._sheet[tableNo].cpStreakCreatureGachaItemNo;
	}
	public static int GetCreature11GachaStreakIndex(int tableNo) {
		if (instance._sheet.ContainsKey(tableNo) == false) {
			Debug.LogError("The key is not valid : " + tableNo);
		}
		return instance._sheet[tableNo].creature11GachaStreakIndex;
	}
	public static int GetCreatureItem11GachaStreakIndex(int tableNo) {
		if (instance._sheet.ContainsKey(tableNo) == false) {
			Debug.LogError("The key is not valid : " + tableNo);
		}
		return instance._sheet[tableNo].creatureItem11GachaStreakIndex;
	}
	public static int GetCreatureGachaIndex(int tableNo) {
		if (instance._sheet.ContainsKey(tableNo) == false) {
			Debug.LogError("The key is not valid : " + tableNo);
		}
		return instance._sheet[tableNo].creatureGachaIndex;
	}
	public static int GetCreatureItemGachaIndex(int tableNo) {
		if (instance._sheet.ContainsKey(tableNo) == false) {
			Debug.LogError("The key is not valid : " + tableNo);
		}
		return instance._sheet[tableNo].creatureItemGachaIndex;
	}
	public static int GetSpecialCreatureFixIndex(int tableNo) {
		if (instance._sheet.ContainsKey(tableNo) == false) {
			Debug.LogError("The key is not valid : " + tableNo);
		}
		return instance._sheet[tableNo].specialCreatureFixIndex;
	}
	/// <summary>
	/// These getters differ only in the field they read. The same tableNo passed to several of them
	/// reads several columns of one line of the table.
	/// </summary>
	public static int GetOneStoreMonthlyTicketItemNo(int tableNo) {
		if (instance._sheet.ContainsKey(tableNo) == false) {
			Debug.LogError("The key is not valid : " + tableNo);
		}
		return instance._sheet[tableNo].oneStoreMonthlyTicketItemNo;
	}
	public static int GetOneStoreGrownupPackageNo(int tableNo) {
		if (instance._sheet.ContainsKey(tableNo) == false) {
			Debug.LogError("The key is not valid : " + tableNo);
		}
		return instance._sheet[tableNo].oneStoreGrownupPackageNo;
	}
	public static int GetOneStoreAdventurePackageNo(int tableNo) {
		if (instance._sheet.ContainsKey(tableNo) == false) {
			Debug.LogError("The key is not valid : " + tableNo);
		}
		return instance._sheet[tableNo].oneStoreAdventurePackageNo;
	}
	public static int GetGlobalMonthlyTicketItemNo(int tableNo) {
		if (instance._sheet.ContainsKey(tableNo) == false) {
			Debug.LogError("The key is not valid : " + tableNo);
		}
		return instance._sheet[tableNo].globalMonthlyTicketItemNo;
	}
	public static int GetGlobalGrownUpPackageNo(int tableNo) {
		if (instance._sheet.ContainsKey(tableNo) == false) {
			Debug.LogError("The key is not valid : " + tableNo);
		}
		return instance._sheet[tableNo].globalGrownUpPackageNo;
	}
	public static int GetGlobalAdventurePackageNo(int tableNo) {
		if (instance._sheet.ContainsKey(tableNo) == false) {
			Debug.LogError("The key is not valid : " + tableNo);
		}
		return instance._sheet[tableNo].globalAdventurePackageNo;
	}
	public static int GetKorIOSMonthlyTicketItemNo(int tableNo) {
		if (instance._sheet.ContainsKey(tableNo) == false) {
			Debug.LogError("The key is not valid : " + tableNo);
		}
		return instance._sheet[tableNo].korIOSMonthlyTicketItemNo;
	}
	public static int GetKorGoogleMonthlyTicketItemNo(int tableNo) {
		if (instance._sheet.ContainsKey(tableNo) == false) {
			Debug.LogError("The key is not valid : " + tableNo);
		}
		return instance._sheet[tableNo].korGoogleMonthlyTicketItemNo;
	}
	public static int GetKorGoogleGrownUpPackageNo(int tableNo) {
		if (instance._sheet.ContainsKey(tableNo) == false) {
			Debug.LogError("The key is not valid : " + tableNo);
		}
		return instance._sheet[tableNo].korGoogleGrownUpPackageNo;
	}
	public static int GetKorGoogleAdventurePackageNo(int tableNo) {
		if (instance._sheet.ContainsKey(tableNo) == false) {
			Debug.LogError("The key is not valid : " + tableNo);
		}
		return instance._sheet[tableNo].korGoogleAdventurePackageNo;
	}
	public static int GetKorGoogleSubstancePackageNo(int tableNo) {
		if (instance._sheet.ContainsKey(tableNo) == false) {
			Debug.LogError("The key is not valid : " + tableNo);
		}
		return instance._sheet[tableNo].korGoogleSubstancePackageNo;
	}
	public static int GetPGMonthlyTicketItemNo(int tableNo) {
		if (instance._sheet.ContainsKey(tableNo) == false) {
			Debug.LogError("The key is not valid : " + tableNo);
		}
		return instance._sheet[tableNo].pGMonthlyTicketItemNo;
	}
	public static int GetPgAdventurePackageNo(int tableNo) {
		if (instance._sheet.ContainsKey(tableNo) == false) {
			Debug.LogError("The key is not valid : " + tableNo);
		}
		return instance._sheet[tableNo].pgAdventurePackageNo;
	}
	public static int GetPgGrownUpPackageNo(int tableNo) {
		if (instance._sheet.ContainsKey(tableNo) == false) {
			Debug.LogError("The key is not valid : " + tableNo);
		}
		return instance._sheet[tableNo].pgGrownUpPackageNo;
	}
	public static int GetPgSubstancePackageNo(int tableNo) {
		if (instance._sheet.ContainsKey(tableNo) == false) {
			Debug.LogError("The key is not valid : " + tableNo);
		}
		return instance._sheet[tableNo].pgSubstancePackageNo;
	}
	public static int GetMjMonthlyTicketItemNo(int tableNo) {
		if (instance._sheet.ContainsKey(tableNo) == false) {
			Debug.LogError("The key is not valid : " + tableNo);
		}
		return instance._sheet[tableNo].mjMonthlyTicketItemNo;
	}
	public static int GetMjAdventurePackageNo(int tableNo) {
		if (instance._sheet.ContainsKey(tableNo) == false) {
			Debug.LogError("The key is not valid : " + tableNo);
		}
		return instance._sheet[tableNo].mjAdventurePackageNo;
	}
	public static int GetMjGrownUpPackageNo(int tableNo) {
		if (instance._sheet.ContainsKey(tableNo) == false) {
			Debug.LogError("The key is not valid : " + tableNo);
		}
		return instance._sheet[tableNo].mjGrownUpPackageNo;
	}
	public static int GetMjSubstancePackageNo(int tableNo) {
		if (instance._sheet.ContainsKey(tableNo) == false) {
			Debug.LogError("The key is not valid : " + tableNo);
		}
		return instance._sheet[tableNo].mjSubstancePackageNo;
	}
	public static int GetGlMonthlyTicketItemNo(int tableNo) {
		if (instance._sheet.ContainsKey(tableNo) == false) {
			Debug.LogError("The key is not valid : " + tableNo);
		}
		return instance._sheet[tableNo].glMonthlyTicketItemNo;
	}
	public static int GetGlAdventurePackageNo(int tableNo) {
		if (instance._sheet.ContainsKey(tableNo) == false) {
			Debug.LogError("The key is not valid : " + tableNo);
		}
		return instance._sheet[tableNo].glAdventurePackageNo;
	}
	public static int GetGlGrownUpPackageNo(int tableNo) {
		if (instance._sheet.ContainsKey(tableNo) == false) {
			Debug.LogError("The key is not valid : " + tableNo);
		}
		return instance._sheet[tableNo].glGrownUpPackageNo;
	}
	/// <summary>
	/// Like all the field getters, it works only on rows the constructor stored. A tableNo whose
	/// line was skipped during parsing, such as a line with a single cell, logs here and then
	/// throws.
	/// </summary>
	public static int GetGlSubstancePackageNo(int tableNo) {
		if (instance._sheet.ContainsKey(tableNo) == false) {
			Debug.LogError("The key is not valid : " + tableNo);
		}
		return instance._sheet[tableNo].glSubstancePackageNo;
	}
}
}
