/*
 * Loads one tab-separated sheet of game start-up values into a dictionary of TableInitDataData
 * rows, keyed by each row's no, and serves each value through a static getter. The constructor is
 * the only code in this class that fills _sheet; after that the class only reads it. Every getter
 * reaches the shared instance from GSingleton, looks up one row and returns one field of that row.
 * The getters share one pattern: a missing key is logged with Debug.LogError, and then the
 * dictionary is still indexed, so the call ends in a KeyNotFoundException instead of returning a
 * default value. Callers normally pass the single row key kept in TableType.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Creatures
{
	/*******************************
	 * 게임 초기 데이터 관련 테이블
	 * **/
	internal class TableInitData : GSingleton<TableInitData>
	{
		private Language _localize = Language.None;

		// 행 번호 (한 줄짜리 테이블)
		public static class TableType
		{
			/// <summary>
			/// Row key 1, the only key that the default arguments of GetPvpDefaultRegionNo,
			/// GetGuildEnforceSupportMaxCount and GetGuildEnforceRequestMaxCount assume. If the
			/// row's no in the sheet changes, this constant and those defaults must change with it,
			/// or every lookup through them throws.
			/// </summary>
			public const int JUNCTION = 1;
		}

		/// <summary>
		/// One TableInitDataData per data line, keyed by that row's no. Only the constructor fills
		/// it. GetSheet returns this same dictionary object, so anything a caller adds or removes
		/// through it changes what every getter sees afterwards.
		/// </summary>
		private Dictionary<int, TableInitDataData> _sheet = new Dictionary<int, TableInitDataData>();
		/// <summary>
		/// Parses the whole asset as soon as the instance is constructed, so a missing asset, a row
		/// TableInitDataData cannot handle, or a duplicate no fails at construction and not at the
		/// first getter call. After this runs, no method in the class changes the sheet.
		/// </summary>
		public TableInitData()
		{
			// The explicit cast throws InvalidCastException if the loaded object is not a
			// TextAsset. If LoadResource returns null, the cast passes and the next line throws
			// NullReferenceException on txt.text.
			TextAsset txt = (TextAsset)ResourceLoader.LoadResource("TableData/102_InitData", typeof(TextAsset));
			// Splitting on '\n' alone leaves a trailing '\r' on each line of a CRLF file. It also
			// yields one empty last element when the text ends with a newline. The two steps below
			// deal with both cases.
			string[] line = txt.text.Split('\n');
			// Starts at 1, so the first line, the column header, is never parsed as data. Example:
			// for "no\tgold\r\n1\t500\r\n", line is ["no\tgold\r", "1\t500\r", ""]; only indexes 1
			// and 2 are visited.
			for (int i=1; i<line.Length; i++)
			{
				// Element 0 of a split on '\r' is the text before the carriage return. "1\t500\r"
				// becomes "1\t500", so the last column does not end in a stray '\r'. A line
				// without '\r' passes through whole.
				string[] t = line[i].Split('\r');
				// Columns are separated by tabs. Empty cells still give empty strings, for example
				// "1\t\t7" gives ["1", "", "7"], so each column keeps its position for the row
				// constructor.
				string[] tdt = t[0].Split('\t');
				// Drops lines that contain no tab. The empty element after the final newline
				// splits to [""], length 1, and is skipped instead of being passed to
				// TableInitDataData. A line holding one value and no tab is dropped the same way,
				// without any message.
				if (tdt.Length <= 1) continue;
				// The row object is built from the raw column strings. Which column feeds which
				// field, and how each string becomes an int, float, string or list, is decided
				// inside TableInitDataData.
				TableInitDataData data = new TableInitDataData(tdt);
				// Dictionary.Add throws ArgumentException when two lines give the same no, which
				// stops construction partway. Because the key is the row's own no, looking a row
				// up by key and reading its no always returns that same key.
				_sheet.Add(data.no, data);
			}
		}
		public Language localize { get { return _localize; } }

		/// <summary>
		/// Counts the parsed rows, meaning lines after the first that contained at least one tab.
		/// For a sheet with a header and one data line this is 1; an asset holding only a header
		/// gives 0.
		/// </summary>
		public static int GetTableCount ()
		{
			return instance._sheet.Count;
		}

		/// <summary>
		/// Indexes the dictionary directly and logs nothing, so an unknown tableNo throws
		/// KeyNotFoundException at once. Use it to read several fields of one row with a single
		/// lookup instead of calling one getter per field.
		/// </summary>
		public static TableInitDataData GetData (int tableNo)
		{
			return instance._sheet[tableNo];
		}

		/// <summary>
		/// Returns the dictionary held in _sheet itself; this method makes no copy. Iterating it
		/// shows every parsed row, keyed by no.
		/// </summary>
		public static Dictionary<int, TableInitDataData> GetSheet ()
		{
			return instance._sheet;
		}

		/// <summary>
		/// Since the constructor keys each row by data.no, a present key k returns k itself:
		/// GetNo(1) is 1. So the call mostly acts as a presence check that logs and then throws on
		/// a miss.
		/// </summary>
		public static int GetNo (int tableNo)
		{
			// The ContainsKey test only logs. Control then falls through to the indexer, which
			// throws KeyNotFoundException for the same missing key, so the console shows the bad
			// number just before the exception. Every getter below repeats this guard-then-index
			// pattern.
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].no;
		}

		/// <summary>
		/// Returns the stored int as it is, with no unit conversion. Any scaling to seconds or
		/// milliseconds is left to the caller, and the same holds for GetBpChargeTime.
		/// </summary>
		public static int GetApChargeTime (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].apChargeTime;
		}

		public static int GetBpChargeTime (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].bpChargeTime;
		}

		/// <summary>
		/// GetGold, GetCp and GetGem read three separate columns of the same row. This class does
		/// not clamp, add or compare them, so a zero or negative cell reaches the caller unchanged.
		/// </summary>
		public static int GetGold (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].gold;
		}

		public static int GetCp (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].cp;
		}

		public static int GetGem (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].gem;
		}

		/// <summary>
		/// GetStartRegion, GetStartDungeon and GetStartRuins each read their own column. Nothing
		/// here checks that the start dungeon belongs to the start region; matching them is up to
		/// the sheet.
		/// </summary>
		public static int GetStartRegion (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].startRegion;
		}

		public static int GetStartDungeon (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].startDungeon;
		}

		public static int GetStartRuins (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].startRuins;
		}

		/// <summary>
		/// Returns the stored capacity number unchanged. GetInventoryIncreaseSize and the per-type
		/// expansion getters further down are separate columns; this class never adds them to this
		/// value.
		/// </summary>
		public static int GetInventorySize (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].inventorySize;
		}

		/// <summary>
		/// Deck size comes straight from the row, like the other capacity getters; there is no
		/// lower bound here, so a 0 cell yields 0.
		/// </summary>
		public static int GetDeckSize (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].deckSize;
		}

		/// <summary>
		/// Count column of the row; any limit on list lengths elsewhere is applied by the caller
		/// using this number, not inside this getter.
		/// </summary>
		public static int GetFieldSkillListCount (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].fieldSkillListCount;
		}

		/// <summary>
		/// Same guard-then-index lookup as the other int getters; the value is not scaled or
		/// combined with any other column here.
		/// </summary>
		public static int GetStartGetExp (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].startGetExp;
		}

		public static int GetTutorialDefaultRegionNo (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].tutorialDefaultRegionNo;
		}

		/// <summary>
		/// GetStartLeagueInfo, GetStartMMR and GetStartLadderPoint are independent int columns. How
		/// a league number relates to an MMR or ladder value is not expressed in this class.
		/// </summary>
		public static int GetStartLeagueInfo (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].startLeagueInfo;
		}

		public static int GetStartMMR (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].startMMR;
		}

		public static int GetStartLadderPoint (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].startLadderPoint;
		}

		/// <summary>
		/// GetBattleReadyTime and GetTurnLimitTime return raw ints. The unit is whatever the sheet
		/// uses, since this class does not convert it.
		/// </summary>
		public static int GetBattleReadyTime (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].battleReadyTime;
		}

		public static int GetTurnLimitTime (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].turnLimitTime;
		}

		/// <summary>
		/// Another count column read from the selected row; a missing row logs first, then the
		/// indexer throws.
		/// </summary>
		public static int GetBattleMaxListCount (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].battleMaxListCount;
		}

		/// <summary>
		/// Float getter: returns the float the row holds for this column. Default, add and maximum
		/// ratios are three separate cells, and nothing here keeps them ordered, so the maximum can
		/// be below the default if the sheet says so.
		/// </summary>
		public static float GetMatchRangeDefaultRatio (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].matchRangeDefaultRatio;
		}

		/// <summary>
		/// Second of the three match-range floats; it is read alone, and combining it with the
		/// default and maximum values happens outside this class.
		/// </summary>
		public static float GetMatchRangeAddRatio (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].matchRangeAddRatio;
		}

		/// <summary>
		/// Third match-range float; this getter applies no cap or clamp.
		/// </summary>
		public static float GetMatchRangeMaximumRatio (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].matchRangeMaximumRatio;
		}

		/// <summary>
		/// GetMatchWaitingTime and GetMatchBotStandbyTime are plain int columns. Their relative
		/// order, such as one being shorter than the other, is not checked here.
		/// </summary>
		public static int GetMatchWaitingTime (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].matchWaitingTime;
		}

		public static int GetMatchBotStandbyTime (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].matchBotStandbyTime;
		}

		/// <summary>
		/// tableNo defaults to 1, the same value as TableType.JUNCTION, so GetPvpDefaultRegionNo()
		/// with no argument reads the single row. Passing an explicit number overrides the default
		/// and goes through the same guard.
		/// </summary>
		public static int GetPvpDefaultRegionNo (int tableNo = 1)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].pvpDefaultRegionNo;
		}

		/// <summary>
		/// Int column read from the chosen row, like the start-league getter above; the two are not
		/// related in this class.
		/// </summary>
		public static int GetHighLeagueInfo (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].highLeagueInfo;
		}

		public static int GetPreseasonBattleFieldNo (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].preseasonBattleFieldNo;
		}

		/// <summary>
		/// Returns int, so the value read through this getter carries no fractional part. The float
		/// getters, such as GetSameElementalBonusExpMulti, are the ones that can return fractions.
		/// </summary>
		public static int GetPVPEnergyChargeMulti (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].pVPEnergyChargeMulti;
		}

		/// <summary>
		/// First of the guild getters; each reads one int column with the same missing-key
		/// behaviour.
		/// </summary>
		public static int GetGuildGenerableRank (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].guildGenerableRank;
		}

		public static int GetGuildMaxMember (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].guildMaxMember;
		}

		public static int GetGuildMaxNoticeCount (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].guildMaxNoticeCount;
		}

		/// <summary>
		/// Returns int, so this column holds a number, not a name string. Compare
		/// GetMainBGPrefabName, which returns string.
		/// </summary>
		public static int GetGuildMarkPrefabName (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].guildMarkPrefabName;
		}

		public static int GetGuildMaxListCount (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].guildMaxListCount;
		}

		public static int GetGuildMaxRequestCount (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].guildMaxRequestCount;
		}

		public static int GetGuildContributionMaxCount (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].guildContributionMaxCount;
		}

		public static int GetGuildMaxLogListCount (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].guildMaxLogListCount;
		}

		/// <summary>
		/// Guild raid history limit and the two cooldowns below are separate int cells; no unit
		/// conversion happens in these getters.
		/// </summary>
		public static int GetGuildRaidHistoryMaxCount (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].guildRaidHistoryMaxCount;
		}

		public static int GetGuildRaidGiveKeyCooldown (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].guildRaidGiveKeyCooldown;
		}

		public static int GetGuildShareCooldown (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].guildShareCooldown;
		}

		/// <summary>
		/// Defaults to row 1, like GetPvpDefaultRegionNo, so a call without an argument reads the
		/// single row.
		/// </summary>
		public static int GetGuildEnforceSupportMaxCount (int tableNo = 1)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].guildEnforceSupportMaxCount;
		}

		/// <summary>
		/// Takes no default argument, while GetGuildEnforceRequestMaxCount defaults to 1, so call
		/// sites for the min and max look different. The two values are not compared here, and min
		/// may exceed max if the sheet says so.
		/// </summary>
		public static int GetGuildEnforceRequestMinCount (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].guildEnforceRequestMinCount;
		}

		/// <summary>
		/// Also defaults tableNo to 1; the value comes from a different column than the min count
		/// above.
		/// </summary>
		public static int GetGuildEnforceRequestMaxCount (int tableNo = 1)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].guildEnforceRequestMaxCount;
		}

		public static int GetGuildEnforceRequestCooldown (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].guildEnforceRequestCooldown;
		}

		/// <summary>
		/// Region number column, read the same way as the other start-region getters.
		/// </summary>
		public static int GetRaidDefaultRegionNo (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].raidDefaultRegionNo;
		}

		/// <summary>
		/// GetGuildContributionSummonRaid, GetGuildContributionEnforceRequest and
		/// GetGuildContributionRaidDealing are three separate cells; no total or ratio is computed
		/// from them here.
		/// </summary>
		public static int GetGuildContributionSummonRaid (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].guildContributionSummonRaid;
		}

		public static int GetGuildContributionEnforceRequest (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].guildContributionEnforceRequest;
		}

		public static int GetGuildContributionRaidDealing (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].guildContributionRaidDealing;
		}

		/// <summary>
		/// Gacha numbers in this group are plain ints read from the row. Whether they point at
		/// valid rows of another table is not checked in this class.
		/// </summary>
		public static int GetCpGachaDefaultNo (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].cpGachaDefaultNo;
		}

		public static int GetGemGachaDefaultNo (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].gemGachaDefaultNo;
		}

		public static int GetGachaBonusNo (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].gachaBonusNo;
		}

		public static int GetSecondGachaBonusNo (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].secondGachaBonusNo;
		}

		public static int GetGachaBonusCount (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].gachaBonusCount;
		}

		/// <summary>
		/// Int column; compared against item or creature rarity by callers, not here.
		/// </summary>
		public static int GetBonusCountResetRarity (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].bonusCountResetRarity;
		}

		public static int GetGachaDefaultNo (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].gachaDefaultNo;
		}

		/// <summary>
		/// Returns the list object the row exposes; this method makes no copy. Use
		/// GetDealingForGradeByOrder to read a single element with index checking left to the list.
		/// </summary>
		public static List<int> GetDealingForGradeList (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].dealingForGradeList;
		}

		/// <summary>
		/// Indexes the list by List&lt;int&gt; rules: order is zero-based and must lie in 0 to
		/// Count - 1. Example: for [5, 8, 12], order 1 gives 8, while order 3 throws
		/// ArgumentOutOfRangeException even though the row lookup succeeded.
		/// </summary>
		public static int GetDealingForGradeByOrder (int tableNo , int order)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].dealingForGradeList[order];
		}

		/// <summary>
		/// Single int column; despite the word list in the name, the return type is one number, not
		/// a collection.
		/// </summary>
		public static int GetFixedRaidListNo (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].fixedRaidListNo;
		}

		/// <summary>
		/// Friend-accompany cooldown and limit count are independent ints; a cooldown of 0 is
		/// passed on as 0.
		/// </summary>
		public static int GetFriendAccompanyCooldown (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].friendAccompanyCooldown;
		}

		public static int GetFriendAccompanyLimitCount (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].friendAccompanyLimitCount;
		}

		public static int GetFriendReward (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].friendReward;
		}

		/// <summary>
		/// Table number used to look up another table; this class only returns it.
		/// </summary>
		public static int GetEnforceRateTableNo (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].enforceRateTableNo;
		}

		public static int GetCollectionMaxCount (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].collectionMaxCount;
		}

		public static int GetUpgradeCreatureMaxCount (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].upgradeCreatureMaxCount;
		}

		public static int GetDefaultEnergyChargeAmount (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].defaultEnergyChargeAmount;
		}

		/// <summary>
		/// Separate column from GetEnforceRateTableNo; the two numbers may be equal or differ and
		/// nothing here assumes either.
		/// </summary>
		public static int GetRequestEnforceRateTableNo (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].requestEnforceRateTableNo;
		}

		/// <summary>
		/// Float multiplier returned unchanged. A cell of 1.5 comes back as 1.5f, and applying it
		/// to an experience value is the caller's step.
		/// </summary>
		public static float GetSameElementalBonusExpMulti (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].sameElementalBonusExpMulti;
		}

		/// <summary>
		/// Second float multiplier; it is not combined with GetSameElementalBonusExpMulti here, so
		/// stacking them, for example 1.5 × 1.2 = 1.8, would be a caller's choice.
		/// </summary>
		public static float GetRequestUpgradeBonusExpMulti (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].requestUpgradeBonusExpMulti;
		}

		public static int GetStartVipGrade (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].startVipGrade;
		}

		/// <summary>
		/// Float column returned as stored; nothing in this class clamps it to a 0 to 1 range.
		/// </summary>
		public static float GetDefaultCriticalRate (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].defaultCriticalRate;
		}

		public static int GetWholeChattingDefaultCount (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].wholeChattingDefaultCount;
		}

		/// <summary>
		/// Int amount stored per row; it is not added to GetInventorySize here.
		/// </summary>
		public static int GetInventoryIncreaseSize (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].inventoryIncreaseSize;
		}

		/// <summary>
		/// GetMonthlyRewardNo, GetDailyAttendanceRewardNo and GetComeBackRewardNo each return one
		/// reward number from their own column.
		/// </summary>
		public static int GetMonthlyRewardNo (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].monthlyRewardNo;
		}

		public static int GetDailyAttendanceRewardNo (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].dailyAttendanceRewardNo;
		}

		public static int GetComeBackRewardNo (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].comeBackRewardNo;
		}

		public static int GetGameTipRenewalTime (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].gameTipRenewalTime;
		}

		/// <summary>
		/// Upper rarity bound for mixing. GetMinMixableRarity further down is its own column, and
		/// the pair is not cross-checked.
		/// </summary>
		public static int GetMaxMixableRarity (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].maxMixableRarity;
		}

		/// <summary>
		/// Returns the list object the row exposes, without copying, like GetDealingForGradeList.
		/// </summary>
		public static List<int> GetConnectSNSPopupActivateList (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].connectSNSPopupActivateList;
		}

		/// <summary>
		/// Zero-based element access. For a list of length 2, order 0 and 1 work and order 2 throws
		/// ArgumentOutOfRangeException after the missing-key guard has passed.
		/// </summary>
		public static int GetConnectSNSPopupActivateByOrder (int tableNo , int order)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].connectSNSPopupActivateList[order];
		}

		/// <summary>
		/// Int duration read from the row; no unit conversion is done here.
		/// </summary>
		public static int GetInstantPopupDurationTime (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].instantPopupDurationTime;
		}

		public static int GetTutorialMixNo (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].tutorialMixNo;
		}

		public static int GetStartUserRewardNo (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].startUserRewardNo;
		}

		/// <summary>
		/// Upper buff count from the row. This getter does not enforce the limit; it only reports
		/// it.
		/// </summary>
		public static int GetMaxBuffCount (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].maxBuffCount;
		}

		/// <summary>
		/// Challenge-arena region and limit time come from two columns; the time is returned
		/// without conversion.
		/// </summary>
		public static int GetStartChallengeArenaRegionNo (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].startChallengeArenaRegionNo;
		}

		public static int GetChallengeArenaLimitTime (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].challengeArenaLimitTime;
		}

		/// <summary>
		/// GetStartChallengeTowerRegionNo and GetStartChallengeTowerdungeonNo read two columns, and
		/// their consistency is left to the sheet.
		/// </summary>
		public static int GetStartChallengeTowerRegionNo (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].startChallengeTowerRegionNo;
		}

		public static int GetStartChallengeTowerdungeonNo (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].startChallengeTowerdungeonNo;
		}

		/// <summary>
		/// Try count and the gold value below both come from the row as ints; the second is not
		/// derived from the first.
		/// </summary>
		public static int GetChTwTryCount (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].chTwTryCount;
		}

		public static int GetChTwGoldSweep (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].chTwGoldSweep;
		}

		/// <summary>
		/// Maximum wave and field counts are separate cells and are not compared here.
		/// </summary>
		public static int GetChallengeArenaMaxWaveCount (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].challengeArenaMaxWaveCount;
		}

		public static int GetChallengeArenaMaxFieldCount (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].challengeArenaMaxFieldCount;
		}

		/// <summary>
		/// Roulette reward numbers in this group each read one column; none is computed from
		/// another.
		/// </summary>
		public static int GetDailyRouletteRewardNo (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].dailyRouletteRewardNo;
		}

		public static int GetBonusRouletteRewardNo (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].bonusRouletteRewardNo;
		}

		/// <summary>
		/// Int column returned as stored. Turning a gem amount into a roulette count is not done in
		/// this getter.
		/// </summary>
		public static int GetBonusRouletteCountByConsumeGem (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].bonusRouletteCountByConsumeGem;
		}

		public static int GetBonusRouletteDefaultCount (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].bonusRouletteDefaultCount;
		}

		/// <summary>
		/// Returns the row's list object itself, without a copy, for the roulette times.
		/// </summary>
		public static List<int> GetDailyRouletteinitializationTimeList (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].dailyRouletteinitializationTimeList;
		}

		/// <summary>
		/// Zero-based index into the times list; an order outside 0 to Count - 1 throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		public static int GetDailyRouletteinitializationTimeByOrder (int tableNo , int order)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].dailyRouletteinitializationTimeList[order];
		}

		/// <summary>
		/// Plain int column; it is not combined with the initialization times above.
		/// </summary>
		public static int GetDailyRouletteUseableTime (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].dailyRouletteUseableTime;
		}

		public static int GetGemRouletteRewardNo (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].gemRouletteRewardNo;
		}

		/// <summary>
		/// Friend getters from here on read one int column each, with the same log-then-throw
		/// behaviour on a missing row.
		/// </summary>
		public static int GetFriendDailyPresentAp (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].friendDailyPresentAp;
		}

		public static int GetRequestMakeAFriendCount (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].requestMakeAFriendCount;
		}

		public static int GetRequestTakeAFriendCount (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].requestTakeAFriendCount;
		}

		public static int GetDailyDeleteFriendCount (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].dailyDeleteFriendCount;
		}

		/// <summary>
		/// Rank threshold returned as stored. GetRecommendFriendMinRank is a separate column and
		/// may hold a different number.
		/// </summary>
		public static int GetSerchFriendStandardRank (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].serchFriendStandardRank;
		}

		public static int GetRecommendFriendMinRank (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].recommendFriendMinRank;
		}

		public static int GetFriendPresentResetTime (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].friendPresentResetTime;
		}

		/// <summary>
		/// Maximum ticket count from the row; it is reported here, not enforced.
		/// </summary>
		public static int GetSweepTicketMaxCount (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].sweepTicketMaxCount;
		}

		public static int GetRecommendFriendRefreshTime (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].recommendFriendRefreshTime;
		}

		public static int GetRecommendFriendShowUpMaxCount (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].recommendFriendShowUpMaxCount;
		}

		/// <summary>
		/// Hard-mode start region and dungeon are separate columns, as with the normal-mode start
		/// getters.
		/// </summary>
		public static int GetStartHardModeRegionNo (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].startHardModeRegionNo;
		}

		public static int GetStartHardModeDungeonNo (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].startHardModeDungeonNo;
		}

		/// <summary>
		/// Delay returned as a raw int; no unit conversion is done here.
		/// </summary>
		public static int GetPvPChattingDelayTime (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].pvPChattingDelayTime;
		}

		public static int GetEventGachaShopNo (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].eventGachaShopNo;
		}

		/// <summary>
		/// World numbers in this group (start, hard-mode, ruins, advent, tutorial) each come from
		/// their own column and are not checked against each other.
		/// </summary>
		public static int GetStartWorldNo (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].startWorldNo;
		}

		public static int GetStartHardModeWorldNo (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].startHardModeWorldNo;
		}

		public static int GetInviteFriendMaxCount (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].inviteFriendMaxCount;
		}

		public static int GetRecommendRewardStartNo (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].recommendRewardStartNo;
		}

		public static int GetStartRuinsWorldNo (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].startRuinsWorldNo;
		}

		public static int GetStartAdventWorldNo (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].startAdventWorldNo;
		}

		public static int GetStartTutorialWorldNo (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].startTutorialWorldNo;
		}

		public static int GetStartTutorialRegionNo (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].startTutorialRegionNo;
		}

		/// <summary>
		/// End dungeon number. Comparing it with a start dungeon is left to callers.
		/// </summary>
		public static int GetEndDungeonNo (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].endDungeonNo;
		}

		/// <summary>
		/// Rank thresholds from here to GetOpenChallengeTowerRank are independent ints returned as
		/// stored. This class does not compare them with a player's rank.
		/// </summary>
		public static int GetOpenGiuldRank (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].openGiuldRank;
		}

		public static int GetOpenPvpRank (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].openPvpRank;
		}

		public static int GetOpenRuinsRank (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].openRuinsRank;
		}

		public static int GetOpenAdventRank (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].openAdventRank;
		}

		public static int GetOpenChallengeArenaRank (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].openChallengeArenaRank;
		}

		public static int GetOpenChallengeTowerRank (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].openChallengeTowerRank;
		}

		/// <summary>
		/// Season length stored as an int number of seconds, so it cannot exceed 2,147,483,647
		/// seconds. For example, 604800 represents seven days and comes back unchanged.
		/// </summary>
		public static int GetPvpSeasonTermSec (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].pvpSeasonTermSec;
		}

		/// <summary>
		/// Int time column, returned without conversion.
		/// </summary>
		public static int GetReturnRetentionBoxTime (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].returnRetentionBoxTime;
		}

		public static int GetDialogPassTimeSec (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].dialogPassTimeSec;
		}

		public static int GetOpenRecommandUserRank (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].openRecommandUserRank;
		}

		public static int GetFacebookMaxInviteCount (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].facebookMaxInviteCount;
		}

		/// <summary>
		/// League point threshold returned as stored; the comparison against a player's points
		/// happens elsewhere.
		/// </summary>
		public static int GetPvpForceBotMatchingLeaguePoint (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].pvpForceBotMatchingLeaguePoint;
		}

		/// <summary>
		/// GetFreeGemGachaCoolTimeSec and GetFreeCpGachaCoolTimeSec are separate int columns in
		/// seconds. A value of 0 is returned as 0.
		/// </summary>
		public static int GetFreeGemGachaCoolTimeSec (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].freeGemGachaCoolTimeSec;
		}

		public static int GetFreeCpGachaCoolTimeSec (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].freeCpGachaCoolTimeSec;
		}

		public static int GetSpecialRouletteDefaultTable (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].specialRouletteDefaultTable;
		}

		/// <summary>
		/// The gold limit is an int, so it can be at most 2,147,483,647. Clamping gold to it is
		/// left to callers.
		/// </summary>
		public static int GetUserGoldMaxLimit (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].userGoldMaxLimit;
		}

		/// <summary>
		/// Slot counts for the two books come from separate columns.
		/// </summary>
		public static int GetCreatureBookMaxSlotCount (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].creatureBookMaxSlotCount;
		}

		public static int GetItemBookMaxSlotCount (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].itemBookMaxSlotCount;
		}

		/// <summary>
		/// First getter returning a string column. The missing-key guard and exception behave
		/// exactly as in the int getters.
		/// </summary>
		public static string GetMainBGPrefabName (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].mainBGPrefabName;
		}

		/// <summary>
		/// String column, read like GetMainBGPrefabName. GetMainEffectPrefabCount below is a
		/// separate int cell.
		/// </summary>
		public static string GetMainEffectPrefabName (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].mainEffectPrefabName;
		}

		/// <summary>
		/// Int count stored next to the effect name; this class does not use it to build names or
		/// load anything.
		/// </summary>
		public static int GetMainEffectPrefabCount (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].mainEffectPrefabCount;
		}

		/// <summary>
		/// Int threshold value. GetHighItemUpgradeSetValue further down is its own column.
		/// </summary>
		public static int GetHighUpgradeSetValue (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].highUpgradeSetValue;
		}

		public static int GetCreatureBookFilterRarityMax (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].creatureBookFilterRarityMax;
		}

		/// <summary>
		/// Start index for one package group. GetAdventurePackageStartIndex is a separate column,
		/// and nothing here keeps the two ranges apart.
		/// </summary>
		public static int GetGrownUpPackageStartIndex (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].grownUpPackageStartIndex;
		}

		public static int GetAdventurePackageStartIndex (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].adventurePackageStartIndex;
		}

		/// <summary>
		/// Lower multiple of a pair. GetAcquiredRubyTreasureMaxMultiple is read separately, so min
		/// ≤ max holds only if the sheet keeps it.
		/// </summary>
		public static int GetAcquiredRubyTreasureMinMultiple (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].acquiredRubyTreasureMinMultiple;
		}

		/// <summary>
		/// Upper multiple of the pair; this getter does not pick a value between min and max.
		/// </summary>
		public static int GetAcquiredRubyTreasureMaxMultiple (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].acquiredRubyTreasureMaxMultiple;
		}

		/// <summary>
		/// Maximum count returned as stored; GetRuneUnlockTranscendenceCount is a separate
		/// threshold column.
		/// </summary>
		public static int GetMaxTranscendCount (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].maxTranscendCount;
		}

		/// <summary>
		/// Hell-mode world, region and dungeon are three columns, as with the hard-mode start
		/// getters, and are not checked against each other.
		/// </summary>
		public static int GetStartHellModeWorldNo (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].startHellModeWorldNo;
		}

		public static int GetStartHellModeRegionNo (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].startHellModeRegionNo;
		}

		public static int GetStartHellModeDungeonNo (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].startHellModeDungeonNo;
		}

		/// <summary>
		/// End dungeon for hard mode, separate from GetEndDungeonNo.
		/// </summary>
		public static int GetEndHardDungeonNo (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].endHardDungeonNo;
		}

		/// <summary>
		/// Inventory expansion amounts from here to GetDedicatedInventoryExpansion each read their
		/// own column per inventory type. None is added to another here.
		/// </summary>
		public static int GetCreatureInventoryExpansion (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].creatureInventoryExpansion;
		}

		public static int GetWeaponItemInventoryExpansion (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].weaponItemInventoryExpansion;
		}

		public static int GetProtectInventoryExpansion (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].protectInventoryExpansion;
		}

		public static int GetAccesorryInventoryExpansion (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].accesorryInventoryExpansion;
		}

		public static int GetRuneInventoryExpansion (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].runeInventoryExpansion;
		}

		public static int GetDedicatedInventoryExpansion (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].dedicatedInventoryExpansion;
		}

		/// <summary>
		/// GetRaidKeyBronze, GetRaidKeySilver and GetRaidKeyGold are three independent ints with no
		/// ordering enforced between them.
		/// </summary>
		public static int GetRaidKeyBronze (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].raidKeyBronze;
		}

		public static int GetRaidKeySilver (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].raidKeySilver;
		}

		public static int GetRaidKeyGold (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].raidKeyGold;
		}

		/// <summary>
		/// Item upgrade limit, kept in a separate column from GetUpgradeCreatureMaxCount.
		/// </summary>
		public static int GetUpgradeItemMaxCount (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].upgradeItemMaxCount;
		}

		/// <summary>
		/// Int column read with the usual guard; its meaning is applied by callers.
		/// </summary>
		public static int GetAfterResetPvpAndRequiredGame (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].afterResetPvpAndRequiredGame;
		}

		/// <summary>
		/// Lower rarity bound, paired with GetMaxMixableRarity; the two are not compared here.
		/// </summary>
		public static int GetMinMixableRarity (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].minMixableRarity;
		}

		/// <summary>
		/// Gem item gacha default and the two bonus numbers below are separate columns, parallel to
		/// the creature gacha getters above.
		/// </summary>
		public static int GetGemItemGachaDefaultNo (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].gemItemGachaDefaultNo;
		}

		public static int GetGemItemGachaBonusNo (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].gemItemGachaBonusNo;
		}

		public static int GetSecondGemItemGachaBonusNo (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].secondGemItemGachaBonusNo;
		}

		/// <summary>
		/// Cool-down in seconds for item gacha, separate from the two creature gacha cool-downs.
		/// </summary>
		public static int GetFreeGemItemGachaCoolTimeSec (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].freeGemItemGachaCoolTimeSec;
		}

		/// <summary>
		/// Event shop numbers from here to GetEventWPAItemGachaShopNo each read one column, one per
		/// item category.
		/// </summary>
		public static int GetEventAllItemGachaShopNo (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].eventAllItemGachaShopNo;
		}

		public static int GetEventWeaponItemGachaShopNo (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].eventWeaponItemGachaShopNo;
		}

		public static int GetEventProtectionItemGachaShopNo (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].eventProtectionItemGachaShopNo;
		}

		public static int GetEventAccessoryItemGachaShopNo (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].eventAccessoryItemGachaShopNo;
		}

		public static int GetEventRuneItemGachaShopNo (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].eventRuneItemGachaShopNo;
		}

		public static int GetEventWPAItemGachaShopNo (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].eventWPAItemGachaShopNo;
		}

		/// <summary>
		/// Index columns for the free gachas; each is returned as stored, without range checking.
		/// </summary>
		public static int GetFreeCpGachaIndex (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].freeCpGachaIndex;
		}

		public static int GetFreeGemCreatureGachaIndex (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].freeGemCreatureGachaIndex;
		}

		public static int GetFreeGemItemGachaIndex (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].freeGemItemGachaIndex;
		}

		/// <summary>
		/// Count threshold returned as stored; the comparison with a creature's count is done
		/// elsewhere.
		/// </summary>
		public static int GetRuneUnlockTranscendenceCount (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].runeUnlockTranscendenceCount;
		}

		public static int GetWelcomeRewardStartNo (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].welcomeRewardStartNo;
		}

		/// <summary>
		/// Upper rank limit from the row; this class does not clamp any rank to it.
		/// </summary>
		public static int GetMaxUserRank (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].maxUserRank;
		}

		/// <summary>
		/// Lower ladder-score bound of a pair. GetPvPResetMaxLadderScore is read separately, and
		/// the two are not ordered here.
		/// </summary>
		public static int GetPvPResetMinLadderScore (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].pvPResetMinLadderScore;
		}

		/// <summary>
		/// Upper bound of the pair; choosing or clamping a score between the two happens outside
		/// this class.
		/// </summary>
		public static int GetPvPResetMaxLadderScore (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].pvPResetMaxLadderScore;
		}

		public static int GetHighItemUpgradeSetValue (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].highItemUpgradeSetValue;
		}

		/// <summary>
		/// Reward number read like the other reward getters.
		/// </summary>
		public static int GetDailyRetentionReward (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].dailyRetentionReward;
		}

		/// <summary>
		/// GetGachaPushGemValue1 and GetGachaPushGemValue2 come from two columns; neither is
		/// derived from the other.
		/// </summary>
		public static int GetGachaPushGemValue1 (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].gachaPushGemValue1;
		}

		public static int GetGachaPushGemValue2 (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].gachaPushGemValue2;
		}

		/// <summary>
		/// Stored as an int. Any conversion to a calendar value happens outside this getter.
		/// </summary>
		public static int GetFirstPurchaseResetDate (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].firstPurchaseResetDate;
		}

		/// <summary>
		/// Turn limit column, separate from GetChallengeArenaLimitTime, which is read from its own
		/// cell.
		/// </summary>
		public static int GetChallengeArenaLimitTurn (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].challengeArenaLimitTurn;
		}

		/// <summary>
		/// Last hell world, region and dungeon mirror the hell-mode start getters and are likewise
		/// not cross-checked.
		/// </summary>
		public static int GetLastHellWorldNo (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].lastHellWorldNo;
		}

		public static int GetLastHellRegionNo (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].lastHellRegionNo;
		}

		public static int GetLastHellDungeonNo (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].lastHellDungeonNo;
		}

		/// <summary>
		/// Last getter: an int turn number read from the row with the same log-then-throw handling
		/// of a missing key as every getter above.
		/// </summary>
		public static int GetSuddenDeathStartTurn (int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : "+ tableNo);
			}
			return instance._sheet[tableNo].suddenDeathStartTurn;
		}

	}
}
