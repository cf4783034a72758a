/*
 * Builds one creature upgrade record from a single tab-split row, as TableCreatureUpgrade does for
 * each data line after the header, once the trailing carriage return is cut off. Columns 0 and 1
 * become scalars. Columns 2 to 17 are dealt alternately into a rate list and a fail-bonus list,
 * and columns 18 to 42 fill a gold cost list, leaving out any cell equal to "-1".
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Creatures
{
	/// <summary>
	/// Nothing changes after construction except through the returned lists. Each list property
	/// hands back the field's own List instance, so a caller that edits one changes the shared row
	/// that GetData and GetSheet also return.
	/// </summary>
	public class TableCreatureUpgradeData
	{
		/// <summary>번호 </summary>
		protected int _no;
		/// <summary>최대 가능 승급 티어 </summary>
		protected int _maxUpgradeTier;
		/// <summary>승급 성공 확률 </summary>
		protected List<int> _upgradeRateList = new List<int>();
		/// <summary>승급 실패시 성공 확률 가산값 </summary>
		protected List<int> _upgradeFailBonusList = new List<int>();
		/// <summary>승급에 필요한 Gold </summary>
		protected List<int> _upgradeCostGoldList = new List<int>();
		
		/// <summary>
		/// TableCreatureUpgradeData
		/// </summary>
		public TableCreatureUpgradeData(string[] splitData)
		{
			// A row needs at least 43 fields, because indices up to 42 are read unconditionally. A
			// shorter row throws IndexOutOfRangeException, and a non-numeric cell throws
			// FormatException; either one propagates out of the TableCreatureUpgrade constructor.
			_no = Convert.ToInt32(splitData[0]);
			_maxUpgradeTier = Convert.ToInt32(splitData[1]);
			
			// Even columns 2 to 16 feed the rate list and odd columns 3 to 17 the fail-bonus list,
			// so each holds up to eight values. The skip test is an exact string match, so "-1 "
			// passes and Convert.ToInt32 stores -1. Skipped cells shift later entries down: with
			// column 4 "-1" and column 6 "30", upgradeRateList[1] is 30.
			if (splitData[2] != "-1")
			{
				_upgradeRateList.Add( Convert.ToInt32(splitData[2]) );
			} 
			if (splitData[3] != "-1")
			{
				_upgradeFailBonusList.Add( Convert.ToInt32(splitData[3]) );
			} 
			if (splitData[4] != "-1")
			{
				_upgradeRateList.Add( Convert.ToInt32(splitData[4]) );
			} 
			if (splitData[5] != "-1")
			{
				_upgradeFailBonusList.Add( Convert.ToInt32(splitData[5]) );
			} 
			if (splitData[6] != "-1")
			{
				_upgradeRateList.Add( Convert.ToInt32(splitData[6]) );
			} 
			if (splitData[7] != "-1")
			{
				_upgradeFailBonusList.Add( Convert.ToInt32(splitData[7]) );
			} 
			if (splitData[8] != "-1")
			{
				_upgradeRateList.Add( Convert.ToInt32(splitData[8]) );
			} 
			if (splitData[9] != "-1")
			{
				_upgradeFailBonusList.Add( Convert.ToInt32(splitData[9]) );
			} 
			if (splitData[10] != "-1")
			{
				_upgradeRateList.Add( Convert.ToInt32(splitData[10]) );
			} 
			if (splitData[11] != "-1")
			{
				_upgradeFailBonusList.Add( Convert.ToInt32(splitData[11]) );
			} 
			if (splitData[12] != "-1")
			{
				_upgradeRateList.Add( Convert.ToInt32(splitData[12]) );
			} 
			if (splitData[13] != "-1")
			{
				_upgradeFailBonusList.Add( Convert.ToInt32(splitData[13]) );
			} 
			if (splitData[14] != "-1")
			{
				_upgradeRateList.Add( Convert.ToInt32(splitData[14]) );
			} 
			if (splitData[15] != "-1")
			{
				_upgradeFailBonusList.Add( Convert.ToInt32(splitData[15]) );
			} 
			if (splitData[16] != "-1")
			{
				_upgradeRateList.Add( Convert.ToInt32(splitData[16]) );
			} 
			if (splitData[17] != "-1")
			{
				_upgradeFailBonusList.Add( Convert.ToInt32(splitData[17]) );
			} 
			// Columns 18 to 42 give up to 25 gold costs in column order. Nothing ties this count
			// to the eight rate slots or to maxUpgradeTier, so GetUpgradeCostGoldByOrder needs an
			// order below the list's actual Count.
			if (splitData[18] != "-1")
			{
				_upgradeCostGoldList.Add( Convert.ToInt32(splitData[18]) );
			} 
			if (splitData[19] != "-1")
			{
				_upgradeCostGoldList.Add( Convert.ToInt32(splitData[19]) );
			} 
			if (splitData[20] != "-1")
			{
				_upgradeCostGoldList.Add( Convert.ToInt32(splitData[20]) );
			} 
			if (splitData[21] != "-1")
			{
				_upgradeCostGoldList.Add( Convert.ToInt32(splitData[21]) );
			} 
			if (splitData[22] != "-1")
			{
				_upgradeCostGoldList.Add( Convert.ToInt32(splitData[22]) );
			} 
			if (splitData[23] != "-1")
			{
				_upgradeCostGoldList.Add( Convert.ToInt32(splitData[23]) );
			} 
			if (splitData[24] != "-1")
			{
				_upgradeCostGoldList.Add( Convert.ToInt32(splitData[24]) );
			} 
			if (splitData[25] != "-1")
			{
				_upgradeCostGoldList.Add( Convert.ToInt32(splitData[25]) );
			} 
			if (splitData[26] != "-1")
			{
				_upgradeCostGoldList.Add( Convert.ToInt32(splitData[26]) );
			} 
			if (splitData[27] != "-1")
			{
				_upgradeCostGoldList.Add( Convert.ToInt32(splitData[27]) );
			} 
			if (splitData[28] != "-1")
			{
				_upgradeCostGoldList.Add( Convert.ToInt32(splitData[28]) );
			} 
			if (splitData[29] != "-1")
			{
				_upgradeCostGoldList.Add( Convert.ToInt32(splitData[29]) );
			} 
			if (splitData[30] != "-1")
			{
				_upgradeCostGoldList.Add( Convert.ToInt32(splitData[30]) );
			} 
			if (splitData[31] != "-1")
			{
				_upgradeCostGoldList.Add( Convert.ToInt32(splitData[31]) );
			} 
			if (splitData[32] != "-1")
			{
				_upgradeCostGoldList.Add( Convert.ToInt32(splitData[32]) );
			} 
			if (splitData[33] != "-1")
			{
				_upgradeCostGoldList.Add( Convert.ToInt32(splitData[33]) );
			} 
			if (splitData[34] != "-1")
			{
				_upgradeCostGoldList.Add( Convert.ToInt32(splitData[34]) );
			} 
			if (splitData[35] != "-1")
			{
				_upgradeCostGoldList.Add( Convert.ToInt32(splitData[35]) );
			} 
			if (splitData[36] != "-1")
			{
				_upgradeCostGoldList.Add( Convert.ToInt32(splitData[36]) );
			} 
			if (splitData[37] != "-1")
			{
				_upgradeCostGoldList.Add( Convert.ToInt32(splitData[37]) );
			} 
			if (splitData[38] != "-1")
			{
				_upgradeCostGoldList.Add( Convert.ToInt32(splitData[38]) );
			} 
			if (splitData[39] != "-1")
			{
				_upgradeCostGoldList.Add( Convert.ToInt32(splitData[39]) );
			} 
			if (splitData[40] != "-1")
			{
				_upgradeCostGoldList.Add( Convert.ToInt32(splitData[40]) );
			} 
			if (splitData[41] != "-1")
			{
				_upgradeCostGoldList.Add( Convert.ToInt32(splitData[41]) );
			} 
			if (splitData[42] != "-1")
			{
				_upgradeCostGoldList.Add( Convert.ToInt32(splitData[42]) );
			} 
		}
		
		/// <summary>번호 프로퍼티</summary>
		public int no
		{
			get { return _no; }
		}
		
		/// <summary>최대 가능 승급 티어 프로퍼티</summary>
		public int maxUpgradeTier
		{
			get { return _maxUpgradeTier; }
		}
		
		/// <summary>승급 성공 확률 프로퍼티</summary>
		public List<int> upgradeRateList
		{
			// GetUpgradeRateByOrder indexes this list by position after "-1" cells are removed.
			// The two lists drop cells independently, so the same order here and in
			// upgradeFailBonusList can come from different column pairs.
			get { return _upgradeRateList; }
		}
		
		/// <summary>승급 실패시 성공 확률 가산값 프로퍼티</summary>
		public List<int> upgradeFailBonusList
		{
			get { return _upgradeFailBonusList; }
		}
		
		/// <summary>승급에 필요한 Gold 프로퍼티</summary>
		public List<int> upgradeCostGoldList
		{
			get { return _upgradeCostGoldList; }
		}
		
	}
}
