/*
 * Parses one raid damage ranking reward row. A row holds a description, a ranking type, a rank
 * value, up to four rewards split into parallel lists of item type, reward number and amount, and
 * a linked reward number. ChangeLocalizeData lets localized text replace the description after
 * parsing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Creatures
{
	public class TableRaidDamageRewardData 
	{
		protected int _no;
		protected string _raidRankRewardDescription;
		protected RakingType _raidRankType;
		protected int _damageRankValue;
		/// <summary>
		/// Filled from columns 4, 7, 10 and 13; each "-1" is skipped, so the three reward lists can
		/// end up with different lengths.
		/// </summary>
		protected List<ItemType> _itemTypeList = new List<ItemType>();
		protected List<int> _damageRankRewardNoList = new List<int>();
		protected List<int> _damageRankRewardAmountList = new List<int>();
		protected int _linkedRewardNo;
		
		/// <summary>
		/// Needs at least 17 columns, and each reward cell is filtered on its own. With columns 4
		/// to 6 as 2, -1, 5, the type and amount lists gain an entry but the number list does not.
		/// </summary>
		public TableRaidDamageRewardData(string[] splitData)
		{
			_no = Convert.ToInt32(splitData[0]);
			_raidRankRewardDescription = splitData[1];
			_raidRankType = (RakingType)Convert.ToInt32(splitData[2]);
			_damageRankValue = Convert.ToInt32(splitData[3]);
			if(splitData[4] != "-1"){
				_itemTypeList.Add((ItemType)Convert.ToInt32(splitData[4]));
			}
			if(splitData[5] != "-1"){
				_damageRankRewardNoList.Add(Convert.ToInt32(splitData[5]));
			}
			if(splitData[6] != "-1"){
				_damageRankRewardAmountList.Add(Convert.ToInt32(splitData[6]));
			}
			if(splitData[7] != "-1"){
				_itemTypeList.Add((ItemType)Convert.ToInt32(splitData[7]));
			}
			if(splitData[8] != "-1"){
				_damageRankRewardNoList.Add(Convert.ToInt32(splitData[8]));
			}
			if(splitData[9] != "-1"){
				_damageRankRewardAmountList.Add(Convert.ToInt32(splitData[9]));
			}
			if(splitData[10] != "-1"){
				_itemTypeList.Add((ItemType)Convert.ToInt32(splitData[10]));
			}
			if(splitData[11] != "-1"){
				_damageRankRewardNoList.Add(Convert.ToInt32(splitData[11]));
			}
			if(splitData[12] != "-1"){
				_damageRankRewardAmountList.Add(Convert.ToInt32(splitData[12]));
			}
			if(splitData[13] != "-1"){
				_itemTypeList.Add((ItemType)Convert.ToInt32(splitData[13]));
			}
			if(splitData[14] != "-1"){
				_damageRankRewardNoList.Add(Convert.ToInt32(splitData[14]));
			}
			if(splitData[15] != "-1"){
				_damageRankRewardAmountList.Add(Convert.ToInt32(splitData[15]));
			}
			// Read without a "-1" check, so -1 is stored here as an ordinary value.
			_linkedRewardNo = Convert.ToInt32(splitData[16]);
			
		}
		
		public int no
		{
			get {
				return _no;
			}
		}
		
		public string raidRankRewardDescription
		{
			get {
				return _raidRankRewardDescription;
			}
		}
		
		public RakingType raidRankType
		{
			get {
				return _raidRankType;
			}
		}
		
		public int damageRankValue
		{
			get {
				return _damageRankValue;
			}
		}
		
		public List<ItemType> itemTypeList
		{
			get {
				return _itemTypeList;
			}
		}
		
		public List<int> damageRankRewardNoList
		{
			get {
				return _damageRankRewardNoList;
			}
		}
		
		public List<int> damageRankRewardAmountList
		{
			get {
				return _damageRankRewardAmountList;
			}
		}
		
		public int linkedRewardNo
		{
			get {
				return _linkedRewardNo;
			}
		}
		
		/// <summary>
		/// Uses only the first entry; an empty list throws ArgumentOutOfRangeException.
		/// </summary>
		public void ChangeLocalizeData(List<string> localizeString)
		{
			_raidRankRewardDescription = localizeString[0];
		}
	}
}
