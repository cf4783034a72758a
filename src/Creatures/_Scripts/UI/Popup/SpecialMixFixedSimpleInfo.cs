using System.Collections.Generic;
using UnityEngine;

namespace Creatures
{
	/// <summary>
	/// 특수 조합법 한 줄 : 얻는 크리처, 재료 크리처(가진 것은 체크), 조합 값.
	/// mixInvenId 는 재료 조건(크리처, 레벨, 승급 단계)에 맞는 내 크리처들 : 모두 있어야 조합할 수 있다 (SpecialMixPopup)
	/// </summary>
	public class SpecialMixFixedSimpleInfo : SimpleInfoBase
	{
		enum Parts
		{
			ResultName = 0,
			ResultPortrait = 1,
			Material_1 = 2,             // Material_1 ~ Material_5
			Cost = 7,
			CostIcon = 8,
		}

		const int MaterialSlotCount = 5;

		UILabel _resultName;
		GameObject _resultPortraitParent;
		IconPortrait _resultPortrait;
		List<GameObject> _materialParentList = new List<GameObject>();
		List<IconPortrait> _materialPortraitList = new List<IconPortrait>();
		UILabel _cost;
		UISprite _costIcon;

		List<int> _mixInvenId = new List<int>();
		List<int> _foundMaterialIndexList = new List<int>();     // 내 크리처를 찾은 재료 칸

		public List<int> mixInvenId { get { return _mixInvenId; } }

		protected override void OnInitialize()
		{
			_resultName = GetPart<UILabel>(Parts.ResultName);
			_resultPortraitParent = GetPart<GameObject>(Parts.ResultPortrait);
			for (int i = 0; i < MaterialSlotCount; i++)
			{
				_materialParentList.Add(GetPart<GameObject>((int)Parts.Material_1 + i));
				_materialPortraitList.Add(null);
			}
			_cost = GetPart<UILabel>(Parts.Cost);
			_costIcon = GetPart<UISprite>(Parts.CostIcon);
		}

		protected override void OnSetSimpleInfo(DataStructBase data)
		{
			SpecialMixFixedSimpleData mixData = (SpecialMixFixedSimpleData)data;

			_resultName.text = mixData._mixResultName;
			if (null == _resultPortrait)
			{
				_resultPortrait = ResourceLoader.CreatePrefab("UI/", "Portrait.prefab", _resultPortraitParent.transform).GetComponent<IconPortrait>();
			}
			_resultPortrait.SetPortraitFromTableIndex(mixData._mixResult, -1);

			FindMixMaterials(mixData);

			for (int i = 0; i < MaterialSlotCount; i++)
			{
				bool isMaterial = i < mixData._mixMaterialList.Count;
				_materialParentList[i].SetActive(isMaterial);
				if (!isMaterial)
				{
					continue;
				}

				if (null == _materialPortraitList[i])
				{
					_materialPortraitList[i] = ResourceLoader.CreatePrefab("UI/", "Portrait.prefab", _materialParentList[i].transform).GetComponent<IconPortrait>();
				}
				_materialPortraitList[i].SetPortraitFromTableIndex(mixData._mixMaterialList[i], mixData._requireCreatureLevelList[i]);
				_materialPortraitList[i].ChangeState(IsFoundMaterial(i) ? PortraitState.Checked : PortraitState.Normal);
			}

			_cost.text = UI.AddThousandComma(TableShop.GetBuyCostAmount(mixData._shopIndex));
			_costIcon.spriteName = Util.GameContents.GetItemTypeSpriteName(TableShop.GetBuyCostType(mixData._shopIndex), -1);
		}

		// 재료마다 조건에 맞는 내 크리처를 하나씩 (잠긴 것, 덱에 든 것, 이미 고른 것은 빼고) :
		// EvolutionView 처럼 강화 횟수가 낮은 것, 그다음 레벨이 낮은 것
		void FindMixMaterials(SpecialMixFixedSimpleData mixData)
		{
			_mixInvenId.Clear();
			_foundMaterialIndexList.Clear();

			for (int i = 0; i < mixData._mixMaterialList.Count; i++)
			{
				CreatureData found = null;
				foreach (CreatureData creature in GSingleton<StorageUser>.instance.invenCreatures.Values)
				{
					if (creature.tableIndex != mixData._mixMaterialList[i] || creature.isLock || FormationDeck.IsInMyDecks(creature, false) || _mixInvenId.Contains(creature.creatureId))
					{
						continue;
					}
					if (creature.level < mixData._requireCreatureLevelList[i] || creature.plusLevel < mixData._requireUpgradeTierList[i])
					{
						continue;
					}
					if (found == null || found.plusLevel > creature.plusLevel
						|| (found.plusLevel == creature.plusLevel && found.level + found.transcendenceLevel > creature.level + creature.transcendenceLevel))
					{
						found = creature;
					}
				}
				if (found != null)
				{
					_mixInvenId.Add(found.creatureId);
					_foundMaterialIndexList.Add(i);
				}
			}
		}

		bool IsFoundMaterial(int materialIndex)
		{
			return _foundMaterialIndexList.Contains(materialIndex);
		}
	}
}
