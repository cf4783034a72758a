using System.Collections.Generic;

namespace Creatures
{
	/// <summary>
	/// 크리쳐 목록 정렬. sortOrder 가 false 면 높은 것부터(속성, 종족, 직업은 번호 순), true 면 거꾸로.
	/// 기준이 같으면 정해진 다음 기준들, 그래도 같으면 크리쳐 ID 순. (StorageUser.MakeSingleSorting 과 같은 순서)
	/// </summary>
	public class SortCreatures : IComparer<CreatureData>
	{
		static readonly Dictionary<InvenSortType, InvenSortType[]> _sortChain = new Dictionary<InvenSortType, InvenSortType[]>
		{
			{ InvenSortType.Grade,		new InvenSortType[] { InvenSortType.Grade, InvenSortType.Elemental, InvenSortType.Cost, InvenSortType.Rarity, InvenSortType.Level } },
			{ InvenSortType.Rarity,		new InvenSortType[] { InvenSortType.Rarity, InvenSortType.Elemental, InvenSortType.Cost, InvenSortType.Grade, InvenSortType.Level } },
			{ InvenSortType.Level,		new InvenSortType[] { InvenSortType.Level, InvenSortType.Elemental, InvenSortType.Cost, InvenSortType.Rarity, InvenSortType.Grade } },
			{ InvenSortType.Elemental,	new InvenSortType[] { InvenSortType.Elemental, InvenSortType.Cost, InvenSortType.Rarity, InvenSortType.Grade, InvenSortType.Level } },
			{ InvenSortType.Cost,		new InvenSortType[] { InvenSortType.Cost, InvenSortType.Elemental, InvenSortType.Rarity, InvenSortType.Grade, InvenSortType.Level } },
			{ InvenSortType.Race,		new InvenSortType[] { InvenSortType.Race, InvenSortType.Grade, InvenSortType.Rarity, InvenSortType.Level } },
			{ InvenSortType.Class,		new InvenSortType[] { InvenSortType.Class, InvenSortType.Grade, InvenSortType.Rarity, InvenSortType.Level } },
		};

		InvenSortType _sortType;
		bool _sortOrder;

		public SortCreatures(InvenSortType sortType, bool sortOrder)
		{
			_sortType = sortType;
			_sortOrder = sortOrder;
		}

		public int Compare(CreatureData x, CreatureData y)
		{
			int result = 0;

			InvenSortType[] sortChain;
			if (_sortChain.TryGetValue(_sortType, out sortChain))
			{
				for (int i = 0; i < sortChain.Length && result == 0; i++)
				{
					result = CompareByType(x, y, sortChain[i]);
				}
			}

			if (result == 0)
				result = x.creatureId.CompareTo(y.creatureId);

			return _sortOrder ? -result : result;
		}

		static int CompareByType(CreatureData x, CreatureData y, InvenSortType sortType)
		{
			switch (sortType)
			{
				case InvenSortType.Grade:		return ((int)y.gradeType).CompareTo((int)x.gradeType);
				case InvenSortType.Rarity:		return y.rarity.CompareTo(x.rarity);
				case InvenSortType.Level:		return y.level.CompareTo(x.level);
				case InvenSortType.Cost:		return y.cost.CompareTo(x.cost);
				case InvenSortType.Elemental:	return ((int)x.elemental).CompareTo((int)y.elemental);
				case InvenSortType.Race:		return ((int)x.race).CompareTo((int)y.race);
				case InvenSortType.Class:		return ((int)x.jobType).CompareTo((int)y.jobType);
			}

			return 0;
		}
	}
}
