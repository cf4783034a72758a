/*
 * Fills a popup that tells the player where a creature or creature item can be obtained.
 * OnInitialize binds the child parts and wires the done button to close the popup.
 * OpenGetInfoPopup records the direction flag and opens the popup. SetPopup then sets the
 * portrait, graded name and owned count, builds a list of GetInfoData from the drop table and the
 * gain table, and hands that list to the base list for display. The direction flag is copied into
 * every entry, so OpenGetInfoPopup must run before SetPopup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Creatures
{
	public class GetInfoPopup : ListPopupBase
	{
		private enum Parts
		{
			Portrait            = 0,
			Name                = 3,
			FeedCount           = 4,
			DoneButton          = 5,
			NoData              = 6
		}

		[SerializeField] private ParentPortraitUI _portrait;
		[SerializeField] private UILabel _name;
		[SerializeField] private UILabel _feedCount;
		[SerializeField] private UIButton _doneButton;
		[SerializeField] private GameObject _noData;

		/// <summary>
		/// Passed unchanged into every GetInfoData that SetPopup builds, and keeps its last value
		/// until OpenGetInfoPopup is called again.
		/// </summary>
		private bool _isOpenByDirection;

		public GetInfoPopup() { }


		public override void OnInitialize()
		{
			base.OnInitialize();

			SetSimpleInfoGap(55, 1);

			// The serialized references are replaced here by parts looked up through the Parts
			// enum, so the values set in the inspector are overwritten once initialization runs.
			_portrait = new ParentPortraitUI(GetPart<GameObject>(Parts.Portrait));

			_name = GetPart<UILabel>(Parts.Name);
			_feedCount = GetPart<UILabel>(Parts.FeedCount);

			_doneButton = GetPart<UIButton>(Parts.DoneButton);
			EventDelegate.Add(_doneButton.onClick, ClosePopup);


			_noData = GetPart<GameObject>(Parts.NoData);
			// Hidden until SetPopup finds no entries.
			_noData.SetActive(false);

		}


		public void OpenGetInfoPopup(bool isIndependent, bool isOpenByDirection)
		{
			_isOpenByDirection = isOpenByDirection;
			OpenPopup(isIndependent);
		}


		public void SetPopup(int index, bool isCreature = true)
		{
			if (isCreature == true)
			{
				_portrait.SetPortrait(ItemType.Creature, index, 
				                      -1, PORTRAIT_RECEIVE_TYPE.CANNOT_RECEIVE, gameObject.layer, false);

				_name.text = Util.GameContents.GetCreatureGradeColorName(index);

				// Owned creatures are counted by walking every stored creature and matching its
				// table index. For example, stored creatures with table indices 7, 7 and 9 give a
				// count of 2 for index 7. Items instead use a stored count.
				int creatureCount = 0;
				IDictionaryEnumerator e = ((IDictionary)GSingleton<StorageUser>.instance.invenCreatures).GetEnumerator();
				while(e.MoveNext())
				{
					CreatureData data = (CreatureData)e.Value;

					if(data.tableIndex != index)
						continue;

					creatureCount++;
				}

				_feedCount.text = Util.Text.StringFormat("HaveNumber", " : ", creatureCount.ToString());
			}
			else
			{
				_portrait.SetPortrait(ItemType.CreatureItem, index, 
				                      -1, PORTRAIT_RECEIVE_TYPE.CANNOT_RECEIVE, gameObject.layer, false);

				_name.text = Util.GameContents.GetItemGradeColorName(index);

				int itemCount = GSingleton<StorageUser>.instance.GetInvenItemCount(index);
				_feedCount.text = Util.Text.StringFormat("HaveNumber", " : ", itemCount.ToString());
			}


			List<GetInfoData> itemList = new List<GetInfoData>();

			// A value of -1 means there is no drop info, which skips the whole drop section.
			int dropInfoNo = -1;

			if(isCreature == true)
			{
				dropInfoNo = TableCreature.GetCreatureDropInfoNo(index);
			}
			else
			{
				dropInfoNo = TableCreatureItem.GetItemDropInfoNo(index);
			}

			if(dropInfoNo != -1)
			{
				List<int> dropWorldList = TableCreatureDropInfo.GetDropWorldList(dropInfoNo);
				List<int> dropRegionList = TableCreatureDropInfo.GetDropRegionList(dropInfoNo);

				int worldNo = -1;
				int startRegionNo = -1;
				// For each drop region, this finds the world whose regions contain it. A world
				// matches when the region equals the world's start region, or equals the linked
				// region of start+k for any k below the world's region count. The break leaves
				// only the k loop, so when several worlds match, the later one in dropWorldList is
				// kept.
				for(int i = 0; i < dropRegionList.Count; ++i)
				{
					for(int j = 0; j < dropWorldList.Count; ++j)
					{
						startRegionNo = TableWorld.GetStartRegionNo(dropWorldList[j]);

						for(int k = 0; k < TableWorld.GetRegionCount(dropWorldList[j]); ++k)
						{
							if(dropRegionList[i] == startRegionNo || dropRegionList[i] == TableRegion.GetLinkedRegionNo(startRegionNo + k))
							{
								worldNo = dropWorldList[j];
								break;
							}
						}
					}

					// Advent regions ignore the world search and use the advent start world from
					// init data instead.
					if(TableRegion.GetType(dropRegionList[i]) == RegionType.Advent)
					{
						worldNo = TableInitData.GetStartAdventWorldNo(1);
					}

					GetInfoData data = new GetInfoData(index, worldNo, dropRegionList[i], _isOpenByDirection);

					// Ruins entries go to the front, so they appear before other drops and in
					// reverse table order. For example, drop regions [A normal, B ruins, C ruins]
					// become [C, B, A].
					if(TableRegion.GetType(dropRegionList[i]) == RegionType.Ruins)
					{
						itemList.Insert(0, data);
					}
					else
					{
						itemList.Add(data);
					}
				}
			}



			// Gain sources are appended after all drop entries, in this fixed order, and each is
			// enabled by a nonzero table value. Only the evolve and tower reward entries pass that
			// value as their second argument; the rest pass -1.
			int gainInfoNo = -1;

			if(isCreature == true)
			{
				gainInfoNo = TableCreature.GetCreatureGainInfoNo(index);
			}
			else
			{
				gainInfoNo = TableCreatureItem.GetItemGainInfoNo(index);
			}

			if(gainInfoNo != -1)
			{
				if(TableCreatureGain.GetGainGacha(gainInfoNo) != 0)
				{
					itemList.Add(new GetInfoData(GainType.GainPrimiumGacha, -1, isCreature, _isOpenByDirection));
				}

				if(TableCreatureGain.GetGainCpGacha(gainInfoNo) != 0)
				{
					itemList.Add(new GetInfoData(GainType.GainCpGacha, -1, isCreature, _isOpenByDirection));
				}

				if(TableCreatureGain.GetGainEventGacha(gainInfoNo) != 0)
				{
					itemList.Add(new GetInfoData(GainType.GainEventGacha, -1, isCreature, _isOpenByDirection));
				}
				
				if(TableCreatureGain.GetGainBuyInVipShop(gainInfoNo) != 0)
				{
					itemList.Add(new GetInfoData(GainType.GainBuyInVipShop, -1, isCreature, _isOpenByDirection));
				}
				
				if(TableCreatureGain.GetGainBuyInGuildShop(gainInfoNo) != 0)
				{
					itemList.Add(new GetInfoData(GainType.GainBuyInGuildShop, -1, isCreature, _isOpenByDirection));
				}

				if(TableCreatureGain.GetGainBuyInEventShop(gainInfoNo) != 0)
				{
					itemList.Add(new GetInfoData(GainType.GainBuyInEventShop, -1, isCreature, _isOpenByDirection));
				}
				
				if(TableCreatureGain.GetGainEvolve(gainInfoNo) != 0)
				{
					itemList.Add(new GetInfoData(GainType.GainEvolve, TableCreatureGain.GetGainEvolve(gainInfoNo), isCreature, _isOpenByDirection));
				}
				
				if(TableCreatureGain.GetGainTowerReward(gainInfoNo) != 0)
				{
					itemList.Add(new GetInfoData(GainType.GainTowerReward, TableCreatureGain.GetGainTowerReward(gainInfoNo), isCreature, _isOpenByDirection));
				}
				
				if(TableCreatureGain.GetGainFusion(gainInfoNo) != 0)
				{
					itemList.Add(new GetInfoData(GainType.GainFusion, -1, isCreature, _isOpenByDirection));
				}

				if(TableCreatureGain.GetGainRaidReward(gainInfoNo) != 0)
				{
					itemList.Add(new GetInfoData(GainType.GainBuyInRaid, -1, isCreature, _isOpenByDirection));
				}

				if(TableCreatureGain.GetGainBuyInHardShop(gainInfoNo) != 0)
				{
					itemList.Add(new GetInfoData(GainType.GainBuyInHardShop, -1, isCreature, _isOpenByDirection));
				}
				
				if(TableCreatureGain.GetGainSpecialRoulette(gainInfoNo) != 0)
				{
					itemList.Add(new GetInfoData(GainType.GainSpecialRoulette, -1, isCreature, _isOpenByDirection));
				}

				if(TableCreatureGain.GetGainMixRecipe(gainInfoNo) != 0)
				{
					itemList.Add(new GetInfoData(GainType.GainMixRecipe, -1, isCreature, _isOpenByDirection));
				}
			}

			// The no-data marker counts drop and gain entries together.
			if(itemList.Count <= 0)
			{
				_noData.SetActive(true);
			}
			else
			{
				_noData.SetActive(false);
			}

			SetDataListWithRefresh(ListPopupType.GetInfoSimpleInfo, itemList);
		}
	}
}
