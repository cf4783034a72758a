using System;
using System.Collections.Generic;

namespace Creatures
{
	// 달성 패키지 테이블 (TableData/526_AchievePackage) 한 줄
	// no, packageType, packageStandardValue, 보상 2개 x (itemType, itemIndex, itemValue; -1 은 빈칸), nextPackageStepIndex
	public class TableAchievePackageData
	{
		protected int _no;
		protected PackageStandardType _packageType;
		protected int _packageStandardValue;
		protected List<ItemType> _packageItemTypeList = new List<ItemType>();
		protected List<int> _packageItemIndexList = new List<int>();
		protected List<int> _packageItemValueList = new List<int>();
		protected int _nextPackageStepIndex;

		const int RewardCount = 2;

		public TableAchievePackageData(string[] splitData)
		{
			_no = Convert.ToInt32(splitData[0]);
			_packageType = (PackageStandardType)Convert.ToInt32(splitData[1]);
			_packageStandardValue = Convert.ToInt32(splitData[2]);
			for (int i = 0; i < RewardCount; ++i)
			{
				int col = 3 + i * 3;
				if (splitData[col] != "-1")
					_packageItemTypeList.Add((ItemType)Convert.ToInt32(splitData[col]));
				if (splitData[col + 1] != "-1")
					_packageItemIndexList.Add(Convert.ToInt32(splitData[col + 1]));
				if (splitData[col + 2] != "-1")
					_packageItemValueList.Add(Convert.ToInt32(splitData[col + 2]));
			}
			_nextPackageStepIndex = Convert.ToInt32(splitData[3 + RewardCount * 3]);
		}

		public int no { get { return _no; } }
		public PackageStandardType packageType { get { return _packageType; } }
		public int packageStandardValue { get { return _packageStandardValue; } }
		public List<ItemType> packageItemTypeList { get { return _packageItemTypeList; } }
		public List<int> packageItemIndexList { get { return _packageItemIndexList; } }
		public List<int> packageItemValueList { get { return _packageItemValueList; } }
		public int nextPackageStepIndex { get { return _nextPackageStepIndex; } }
	}
}
