/*
 * Carries the state of one attainment package reward row: the rank or adventure threshold,
 * completion and eligibility flags, and three parallel reward lists that the constructor copies
 * in.
 */
using creatures;
using Creatures;
using System.Collections.Generic;

namespace Creatures
{
	public class AttainmentPackageSimpleData : DataStructBase 
	{
		public int							_value;
		public bool							_isComplte;
        public bool							_isPossibility;
		public List<ItemType>				_rewardTypeList		= new List<ItemType>();
		public List<int>					_rewardValueList	= new List<int>();
		public List<int>					_rewardIndexList	= new List<int>();
		public int							_tableIndex			= -1;
		public AttainmentPackagePopup.AttainmentPopupType	_popupType			= AttainmentPackagePopup.AttainmentPopupType.RankUpType;

		public AttainmentPackageSimpleData(AttainmentPackagePopup.AttainmentPopupType popupType , int tableIindex, int value, bool isComplte, bool isPossibility, List<ItemType> rewardType, List<int> rewardValue, List<int> rewardIndex)
		{
			_popupType = popupType;
			_tableIndex = tableIindex;
			_value = value;
            _isComplte = isComplte;
            _isPossibility = isPossibility;

			// The lists are copied, not kept, so later changes to the caller's lists don't reach
			// this record; entry i of each list describes the same reward.
			_rewardTypeList.Clear();
			_rewardTypeList.AddRange(rewardType);

			_rewardValueList.Clear();
			_rewardValueList.AddRange(rewardValue);

			_rewardIndexList.Clear();
			_rewardIndexList.AddRange(rewardIndex);
		}
	}
}
