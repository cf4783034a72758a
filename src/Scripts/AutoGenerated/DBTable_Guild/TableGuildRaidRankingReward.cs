/*
 * Parses one guild raid ranking reward row into a rank condition, up to four rewards and a linked
 * reward number. Fields 3 to 14 form four reward slots of three fields each: item type, reward
 * number and amount. Any field that is exactly the string "-1" is left out of its list.
 */
using System.Collections.Generic;

namespace Creatures
{
	public class TableGuildRaidRankingRewardData
	{
		protected int _no;

		protected RakingType _raidRankType;

		protected int _raidRankValue;

		protected List<ItemType> _itemTypeList = new List<ItemType>();

		protected List<int> _raidRankRewardNoList = new List<int>();

		protected List<int> _raidRewardAmountList = new List<int>();

		protected int _linkedRewardNo;


		public TableGuildRaidRankingRewardData(string[] splitData)
		{
			_no = System.Convert.ToInt32(splitData[0]);
			_raidRankType = (RakingType)System.Convert.ToInt32(splitData[1]);
			_raidRankValue = System.Convert.ToInt32(splitData[2]);
			// Each field is tested on its own, so the three lists can end up different lengths,
			// and index i lines up across them only when each slot is wholly filled or wholly
			// "-1". Example: with slots 1, 3 and 4 filled and slot 2 all "-1", each list has three
			// entries, and slot 3 sits at index 1.
			if (splitData[3] != "-1")
				_itemTypeList.Add((ItemType)System.Convert.ToInt32(splitData[3]));
			if (splitData[4] != "-1")
				_raidRankRewardNoList.Add(System.Convert.ToInt32(splitData[4]));
			if (splitData[5] != "-1")
				_raidRewardAmountList.Add(System.Convert.ToInt32(splitData[5]));
			if (splitData[6] != "-1")
				_itemTypeList.Add((ItemType)System.Convert.ToInt32(splitData[6]));
			if (splitData[7] != "-1")
				_raidRankRewardNoList.Add(System.Convert.ToInt32(splitData[7]));
			if (splitData[8] != "-1")
				_raidRewardAmountList.Add(System.Convert.ToInt32(splitData[8]));
			if (splitData[9] != "-1")
				_itemTypeList.Add((ItemType)System.Convert.ToInt32(splitData[9]));
			if (splitData[10] != "-1")
				_raidRankRewardNoList.Add(System.Convert.ToInt32(splitData[10]));
			if (splitData[11] != "-1")
				_raidRewardAmountList.Add(System.Convert.ToInt32(splitData[11]));
			if (splitData[12] != "-1")
				_itemTypeList.Add((ItemType)System.Convert.ToInt32(splitData[12]));
			if (splitData[13] != "-1")
				_raidRankRewardNoList.Add(System.Convert.ToInt32(splitData[13]));
			if (splitData[14] != "-1")
				_raidRewardAmountList.Add(System.Convert.ToInt32(splitData[14]));
			// This field is always parsed, so every row needs at least sixteen fields.
			_linkedRewardNo = System.Convert.ToInt32(splitData[15]);
		}

		public int no{ get{ return _no; } }

		public RakingType raidRankType{ get{ return _raidRankType; } }

		public int raidRankValue{ get{ return _raidRankValue; } }

		/// <summary>
		/// Returns the internal list, not a copy.
		/// </summary>
		public List<ItemType> itemTypeList{ get{ return _itemTypeList; } }

		public List<int> raidRankRewardNoList{ get{ return _raidRankRewardNoList; } }

		public List<int> raidRewardAmountList{ get{ return _raidRewardAmountList; } }

		public int linkedRewardNo{ get{ return _linkedRewardNo; } }

	}
}
