/*
 * Parses one tab-separated row of the raid list table into a read-only record of raid settings,
 * asset names and rewards. Fixed columns map to single fields. Several runs of optional columns
 * are gathered into lists, skipping any cell that reads exactly -1, so list lengths vary from row
 * to row. ChangeLocalizeData can later swap in a translated raid name and leaves every other field
 * as parsed.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Creatures
{
	/// <summary>
	/// The row must hold at least 48 fields, indexes 0 to 47, or the constructor throws
	/// IndexOutOfRangeException. Non-numeric text in a numeric column throws FormatException.
	/// </summary>
	public class TableRaidListData
	{
		protected int _no;
		protected string _raidName;
		protected RaidType _type;
		protected int _raidRegionNo;
		protected int _raidBossNo;
		protected int _keyCreatureNo;
		protected int _requireCreatureCount;
		protected int _requireBp;
		protected int _raidTimeLimit;
		protected int _raidActivePeriod;
		protected int _rewardCreatureNo;
		protected int _pointGachaCost;
		protected int _pointGachaReward;
		protected int _pointExchangeCost;
		protected int _pointExchangeCreatureNo;
		/// <summary>
		/// Lists start empty and are filled only in the constructor. The getters hand out these
		/// same instances, so a change made by one caller is seen by every other reader of the row.
		/// </summary>
		protected List<int> _rewardBaseGpList = new List<int>();
		protected List<int> _rewardCreatureDropRateList = new List<int>();
		protected List<int> _rewardPointCountList = new List<int>();
		protected int _finishReward;
		protected int _gemAttackActiveRate;
		protected int _gemAttackIndex;
		protected string _keyCreatureSlotIconName;
		protected string _raidBannerImgName;
		protected string _raidBackgroundPrefabName;
		protected string _raidStonePrefabName;
		protected int _rewardIncreaseRatio;
		protected int _openRaidLevel;
		protected int _raidDownUseableLevel;
		protected int _raidDownUseableMaxCount;
		protected List<int> _raidDownCostShopNoList = new List<int>();
		protected int _rewardDonation;
		protected List<BossMove> _bossMovePatternSlotList = new List<BossMove>();

		public TableRaidListData(string[] splitData)
		{
			_no = System.Convert.ToInt32(splitData[0]);
			_raidName = splitData[1];
			// The integer is cast to RaidType without a range check, so any number in the column
			// becomes a value of the enum.
			_type = (RaidType)System.Convert.ToInt32(splitData[2]);
			_raidRegionNo = System.Convert.ToInt32(splitData[3]);
			_raidBossNo = System.Convert.ToInt32(splitData[4]);
			_keyCreatureNo = System.Convert.ToInt32(splitData[5]);
			_requireCreatureCount = System.Convert.ToInt32(splitData[6]);
			_requireBp = System.Convert.ToInt32(splitData[7]);
			_raidTimeLimit = System.Convert.ToInt32(splitData[8]);
			_raidActivePeriod = System.Convert.ToInt32(splitData[9]);
			_rewardCreatureNo = System.Convert.ToInt32(splitData[10]);
			_pointGachaCost = System.Convert.ToInt32(splitData[11]);
			_pointGachaReward = System.Convert.ToInt32(splitData[12]);
			_pointExchangeCost = System.Convert.ToInt32(splitData[13]);
			_pointExchangeCreatureNo = System.Convert.ToInt32(splitData[14]);
			// Columns 15 to 26 are four groups of three, each giving a base GP, a drop rate and a
			// point count in that order. Only the exact text -1 is skipped. A cell such as -2 is
			// added as -2, and an empty cell makes Convert throw FormatException.
			if(splitData[15] != "-1")
				_rewardBaseGpList.Add(System.Convert.ToInt32(splitData[15]));
			if(splitData[16] != "-1")
				_rewardCreatureDropRateList.Add(System.Convert.ToInt32(splitData[16]));
			if(splitData[17] != "-1")
				_rewardPointCountList.Add(System.Convert.ToInt32(splitData[17]));
			if(splitData[18] != "-1")
				_rewardBaseGpList.Add(System.Convert.ToInt32(splitData[18]));
			if(splitData[19] != "-1")
				_rewardCreatureDropRateList.Add(System.Convert.ToInt32(splitData[19]));
			if(splitData[20] != "-1")
				_rewardPointCountList.Add(System.Convert.ToInt32(splitData[20]));
			// Skipped cells are dropped rather than kept as gaps, so positions can shift between
			// lists. If column 18 is -1 but 19 and 21 hold 30 and 50, rewardBaseGpList becomes
			// [c15, 50] while rewardCreatureDropRateList becomes [c16, 30, ...]. Index 1 then
			// points at group three in one list and group two in the other.
			if(splitData[21] != "-1")
				_rewardBaseGpList.Add(System.Convert.ToInt32(splitData[21]));
			if(splitData[22] != "-1")
				_rewardCreatureDropRateList.Add(System.Convert.ToInt32(splitData[22]));
			if(splitData[23] != "-1")
				_rewardPointCountList.Add(System.Convert.ToInt32(splitData[23]));
			if(splitData[24] != "-1")
				_rewardBaseGpList.Add(System.Convert.ToInt32(splitData[24]));
			if(splitData[25] != "-1")
				_rewardCreatureDropRateList.Add(System.Convert.ToInt32(splitData[25]));
			if(splitData[26] != "-1")
				_rewardPointCountList.Add(System.Convert.ToInt32(splitData[26]));
			_finishReward = System.Convert.ToInt32(splitData[27]);
			_gemAttackActiveRate = System.Convert.ToInt32(splitData[28]);
			_gemAttackIndex = System.Convert.ToInt32(splitData[29]);
			// Columns 30 to 33 are kept as the raw text, with no trimming or check.
			_keyCreatureSlotIconName = splitData[30];
			_raidBannerImgName = splitData[31];
			_raidBackgroundPrefabName = splitData[32];
			_raidStonePrefabName = splitData[33];
			_rewardIncreaseRatio = System.Convert.ToInt32(splitData[34]);
			_openRaidLevel = System.Convert.ToInt32(splitData[35]);
			_raidDownUseableLevel = System.Convert.ToInt32(splitData[36]);
			_raidDownUseableMaxCount = System.Convert.ToInt32(splitData[37]);
			// Columns 38 to 42 give up to five raid down cost shop numbers, kept in column order
			// with -1 cells left out.
			if(splitData[38] != "-1")
				_raidDownCostShopNoList.Add(System.Convert.ToInt32(splitData[38]));
			if(splitData[39] != "-1")
				_raidDownCostShopNoList.Add(System.Convert.ToInt32(splitData[39]));
			if(splitData[40] != "-1")
				_raidDownCostShopNoList.Add(System.Convert.ToInt32(splitData[40]));
			if(splitData[41] != "-1")
				_raidDownCostShopNoList.Add(System.Convert.ToInt32(splitData[41]));
			if(splitData[42] != "-1")
				_raidDownCostShopNoList.Add(System.Convert.ToInt32(splitData[42]));
			_rewardDonation = System.Convert.ToInt32(splitData[43]);
			// Columns 44 to 47 give up to four boss move slots. As with RaidType, each number is
			// cast to BossMove unchecked.
			if(splitData[44] != "-1")
				_bossMovePatternSlotList.Add((BossMove)System.Convert.ToInt32(splitData[44]));
			if(splitData[45] != "-1")
				_bossMovePatternSlotList.Add((BossMove)System.Convert.ToInt32(splitData[45]));
			if(splitData[46] != "-1")
				_bossMovePatternSlotList.Add((BossMove)System.Convert.ToInt32(splitData[46]));
			if(splitData[47] != "-1")
				_bossMovePatternSlotList.Add((BossMove)System.Convert.ToInt32(splitData[47]));
		}

		public int no { get { return _no; } }
		public string raidName { get { return _raidName; } }
		public RaidType type { get { return _type; } }
		public int raidRegionNo { get { return _raidRegionNo; } }
		public int raidBossNo { get { return _raidBossNo; } }
		public int keyCreatureNo { get { return _keyCreatureNo; } }
		public int requireCreatureCount { get { return _requireCreatureCount; } }
		public int requireBp { get { return _requireBp; } }
		public int raidTimeLimit { get { return _raidTimeLimit; } }
		public int raidActivePeriod { get { return _raidActivePeriod; } }
		public int rewardCreatureNo { get { return _rewardCreatureNo; } }
		public int pointGachaCost { get { return _pointGachaCost; } }
		public int pointGachaReward { get { return _pointGachaReward; } }
		public int pointExchangeCost { get { return _pointExchangeCost; } }
		public int pointExchangeCreatureNo { get { return _pointExchangeCreatureNo; } }
		public List<int> rewardBaseGpList { get { return _rewardBaseGpList; } }
		public List<int> rewardCreatureDropRateList { get { return _rewardCreatureDropRateList; } }
		public List<int> rewardPointCountList { get { return _rewardPointCountList; } }
		public int finishReward { get { return _finishReward; } }
		public int gemAttackActiveRate { get { return _gemAttackActiveRate; } }
		public int gemAttackIndex { get { return _gemAttackIndex; } }
		public string keyCreatureSlotIconName { get { return _keyCreatureSlotIconName; } }
		public string raidBannerImgName { get { return _raidBannerImgName; } }
		public string raidBackgroundPrefabName { get { return _raidBackgroundPrefabName; } }
		public string raidStonePrefabName { get { return _raidStonePrefabName; } }
		public int rewardIncreaseRatio { get { return _rewardIncreaseRatio; } }
		public int openRaidLevel { get { return _openRaidLevel; } }
		public int raidDownUseableLevel { get { return _raidDownUseableLevel; } }
		public int raidDownUseableMaxCount { get { return _raidDownUseableMaxCount; } }
		public List<int> raidDownCostShopNoList { get { return _raidDownCostShopNoList; } }
		public int rewardDonation { get { return _rewardDonation; } }
		public List<BossMove> bossMovePatternSlotList { get { return _bossMovePatternSlotList; } }

		/// <summary>
		/// Only the first localized string is used, and it replaces the raid name. An empty list
		/// throws ArgumentOutOfRangeException, and any extra entries are ignored.
		/// </summary>
		public void ChangeLocalizeData( List<string> localizeString )
		{
			_raidName = localizeString[ 0 ];
		}
	}
}
