using System.Collections.Generic;

namespace Creatures
{
	/// <summary>
	/// 상시 특수 조합법 한 줄 (TableMixRecipe)
	/// </summary>
	public class SpecialMixFixedSimpleData : DataStructBase
	{
		public int _no;                                  // 조합법 번호
		public int _seasonIndex;                         // 배너 (bannerList)
		public int _shopIndex;                           // 조합 값 상품 (TableShop)
		public string _mixResultName;
		public int _mixResult;                           // 얻는 크리처 (TableCreature)
		public List<int> _mixMaterialList;               // 재료 크리처 (TableCreature)
		public List<int> _requireCreatureLevelList;
		public List<int> _requireUpgradeTierList;

		public SpecialMixFixedSimpleData(TableMixRecipeData data)
		{
			_no = data.no;
			_seasonIndex = data.bannerList;
			_shopIndex = data.neededMixCost;
			_mixResultName = data.mixResultName;
			_mixResult = data.mixResult;
			_mixMaterialList = data.mixMaterialList;
			_requireCreatureLevelList = data.requireCreatureLevelList;
			_requireUpgradeTierList = data.requireUpgradeTierList;
		}
	}
}
