using System.Collections.Generic;

namespace Creatures
{
	/// <summary>
	/// 아이템 목록 정렬. sortOrder 가 false 면 높은 것부터(직업은 번호 순), true 면 거꾸로.
	/// 기준이 같으면 정해진 다음 기준들, 그래도 같으면 아이템 ID 순.
	/// </summary>
	public class SortItem : IComparer<ItemData>
	{
		static readonly Dictionary<ItemInvenSortType, ItemInvenSortType[]> _sortChain = new Dictionary<ItemInvenSortType, ItemInvenSortType[]>
		{
			{ ItemInvenSortType.Grade,	new ItemInvenSortType[] { ItemInvenSortType.Grade, ItemInvenSortType.Rarity, ItemInvenSortType.Level } },
			{ ItemInvenSortType.Rarity,	new ItemInvenSortType[] { ItemInvenSortType.Rarity, ItemInvenSortType.Grade, ItemInvenSortType.Level } },
			{ ItemInvenSortType.Level,	new ItemInvenSortType[] { ItemInvenSortType.Level, ItemInvenSortType.Grade, ItemInvenSortType.Rarity } },
			{ ItemInvenSortType.Class,	new ItemInvenSortType[] { ItemInvenSortType.Class, ItemInvenSortType.Grade, ItemInvenSortType.Rarity, ItemInvenSortType.Level } },
		};

		ItemInvenSortType _sortType;
		bool _sortOrder;

		public SortItem(ItemInvenSortType sortType, bool sortOrder)
		{
			_sortType = sortType;
			_sortOrder = sortOrder;
		}

		public int Compare(ItemData x, ItemData y)
		{
			int result = 0;

			ItemInvenSortType[] sortChain;
			if (_sortChain.TryGetValue(_sortType, out sortChain))
			{
				for (int i = 0; i < sortChain.Length && result == 0; i++)
				{
					result = CompareByType(x, y, sortChain[i]);
				}
			}

			if (result == 0)
				result = x.itemId.CompareTo(y.itemId);

			return _sortOrder ? -result : result;
		}

		static int CompareByType(ItemData x, ItemData y, ItemInvenSortType sortType)
		{
			switch (sortType)
			{
				case ItemInvenSortType.Grade:	return ((int)y.itemGrade).CompareTo((int)x.itemGrade);
				case ItemInvenSortType.Rarity:	return y.itemRarity.CompareTo(x.itemRarity);
				case ItemInvenSortType.Level:	return y.level.CompareTo(x.level);
				case ItemInvenSortType.Class:	return ((int)x.itemJobType).CompareTo((int)y.itemJobType);
			}

			return 0;
		}
	}
}
