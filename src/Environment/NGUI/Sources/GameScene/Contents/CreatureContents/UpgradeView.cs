/*
 * Runs the creature level-up screen on top of UpgradeViewBase, which supplies the inventory, the
 * selection, the base creature and the gain-experience figure. UpdateUpgradeInfo, overriding the
 * base, prices the chosen feeds, applies any guild discount and refreshes the gold, count and
 * experience labels. The done button checks the selection and the gold, then confirms through a
 * popup, which is skipped while the level-up tutorial is unfinished, and sends every selected feed
 * to the server. The reply updates the stored creature and gold, removes the feeds and refreshes
 * the labels.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Creatures
{
	public class UpgradeView : UpgradeViewBase
	{
		private enum ChildParts
		{
			ExpectExp			= 11,
			NeedGold			= 12,
			CreatureCount		= 13,
			DoneButton			= 14,
			NoData				= 99,
		}
		
		private UILabel			_needGold;
		private UILabel			_expectExp;
		private UILabel			_creatureCount;
		private UIButton		_confirmUpgrade;
		
		private GameObject		_noDataGObject	= null;
		/// <summary>
		/// Gold needed for the current selection; it stays -1 until UpdateUpgradeInfo first runs.
		/// </summary>
		private int				_needCost		= -1;
		
		public override void OnInitialize()
		{
			base.OnInitialize();

			_needGold = GetPart<UILabel>(ChildParts.NeedGold);
			_expectExp = GetPart<UILabel>(ChildParts.ExpectExp);
			_creatureCount = GetPart<UILabel>(ChildParts.CreatureCount);
			
			_confirmUpgrade = GetPart<UIButton>(ChildParts.DoneButton);
			EventDelegate.Add(_confirmUpgrade.onClick, OpenUpgradePopup);
			
			_noDataGObject = GetPart<GameObject>(ChildParts.NoData);
			_noDataGObject.SetActive(false);
			
			// Caps the number of feeds and is shown as the second number of the count label.
			_maxFeedingCount = TableInitData.GetUpgradeCreatureMaxCount(1);
		}

		public override void OpenView ()
		{
			base.OpenView();

			_isRequestView = false;
			// Routes inventory portrait clicks to SelectFeeder.
			_inventory.SetPortraitFunc(SelectFeeder);
		}

		public override void OpenViewByCreatureData (CreatureData data)
		{
			base.OpenViewByCreatureData(data);
			
			// Shows the empty notice when the inventory offers no creatures.
			if(_inventory.invenIds.Count == 0)
			{
				_noDataGObject.SetActive(true);
			}
			else
			{
				_noDataGObject.SetActive(false);
			}
		}
		
		public override void CloseView ()
		{
			base.CloseView();
		}
		
		/// <summary>
		/// Sums each listed creature's level-up gold from its table row; an empty list gives 0.
		/// </summary>
		private int TotalLevelUp(List<int> list)
		{
			int result = 0;
			for(int i = 0; i < list.Count; ++i)
			{
				var creatureData = GSingleton<StorageUser>.instance.GetCreatureDataAsNo(list[i]);
				result += TableCreature.GetLevelUpCostGold(creatureData.tableIndex);
			}
			
			return result;
		}
		
		protected override int UpdateUpgradeInfo()
		{
			int gainExp = base.UpdateUpgradeInfo();
			
			_needCost = TotalLevelUp(_inventory.selectedIds);
			// In a guild, the first convenience ability whose sub-type is LevelupCostReduceRatio
			// cuts the cost by its ratio as a percent, rounded down, and the break stops any
			// further one applying. For example, 1,000 gold at 15 loses 150, leaving 850.
			if(0 < GSingleton<StorageUser>.instance.guildId)
			{
				foreach(int key in GSingleton<StorageUser>.instance.guildData.guildAbilityList.Keys)
				{
					if(TableGuildAbility.GetAbilityType(key) == GuildAbilityType.ConvenienceAbility)
					{
						if(TableGuildAssistAbility.GetSkillSecondaryType(TableGuildAbility.GetGuildAbilityIndex(key)) == SubAbilityType.LevelupCostReduceRatio)
						{
							_needCost -= Mathf.FloorToInt(_needCost * (Util.GameContents.GetGuildAssistAbilityRatio(TableGuildAbility.GetGuildAbilityIndex(key),
								GSingleton<StorageUser>.instance.guildData.guildAbilityList[key]) * 0.01f));
							_needGold.text = UI.AddThousandComma(_needCost);
							break;
						}
					}
				}
			}
			
			_needGold.text = UI.AddThousandComma(_needCost);
			if(_needCost > GSingleton<StorageUser>.instance.gold)
			{
				_needGold.color = Color.red;
			}
			else
			{
				_needGold.color = Color.white;
			}
			// Shows selected feeds over the maximum, for example "3/10" for three feeds with a
			// maximum of 10.
			_creatureCount.text = string.Format("{0}/{1}", _inventory.selectedIds.Count, _maxFeedingCount);
			_expectExp.text = gainExp.ToString();
			return gainExp;
		}

		public void OpenUpgradePopup()
		{
			if(0 >= _inventory.selectedIds.Count)
			{
				GlobalSystemPopup.OpenPopup(true);
				GlobalSystemPopup.SetPopup("Title_Caution", "Cont_NotSelectMaterial", false);
				return;
			}
			
			if(_needCost > GSingleton<StorageUser>.instance.gold)
			{
				GlobalSystemPopup.OpenPopup(true);
				GlobalSystemPopup.SetPopup("Title_Caution", "Cont_NotEnoughGold", true);
				GlobalSystemPopup.SetConfirmationFunc(EnterChargeShop);
				return;
			}

			// Until the CreatureLevelUp tutorial is completed, the upgrade is sent at once without
			// the confirmation popup.
			if(false == GSingleton<StorageScenario>.instance.IsCompletedTutorial(TutorialNo.CreatureLevelUp))
			{
				DecideUpgrade();
				return;
			}
			
			PortraitPopup popup = PopupBase.GetPopup(PopupUINo.PortraitLargePopup) as PortraitPopup;
			popup.OpenPopup(true);
			popup.SetConfirmationFunc(DecideUpgrade);
			popup.SetPopupLabel("Title_LevelupFeedSelect", "Cont_LevelupFeedSelect1", string.Empty, true);
			popup.SetCostValue(_needCost, ItemType.Gold);
			int listCnt = 0;
			// Each selected creature fills the next popup slot, counting up from 0.
			for(int i = 0; i < _inventory.selectedIds.Count; ++i)
			{
				popup.SetPortraitFromMyCreature(_inventory.selectedIds[i], listCnt);
				listCnt++;
			}
		}
		
		/// <summary>
		/// Refuses if any feed is locked; otherwise sends the base creature's id and every selected
		/// id, in selection order.
		/// </summary>
		public void DecideUpgrade()
		{
			for(int i = 0; i < _inventory.selectedIds.Count; ++i)
			{
				if(GSingleton<StorageUser>.instance.GetCreatureDataAsNo(_inventory.selectedIds[i]).isLock)
				{
					InstancePopup.OpenAndSetPopup("LockCreature_Plural", true, 1);
					return;
				}
			}

			creatures.Request creaturesReq = new creatures.Request();
			creaturesReq.creature_id = _creatureData.creatureId;
			creaturesReq.creature_list = new List<int>();
			for(int i = 0; i < _inventory.selectedIds.Count; ++i)
				creaturesReq.creature_list.Add(_inventory.selectedIds[i]);
			
			// Upgrade!
			SendGameServer(creatures.C2S_Command.UPGRADE_CREATURE, creaturesReq, ResponseUpgradeCreature);
		}

		private void ResponseUpgradeCreature(creatures.Response msg)
		{
			MonoSingleton<TutorialHandler>.instance.CheckNCompleteTutorial(TutorialNo.CreatureLevelUp);
			
			CreatureData data = GSingleton<StorageUser>.instance.GetCreatureDataAsNo(msg.upgrade_creature.creature_id);
			
			UpgradeDirectionPopup popup = PopupBase.GetPopup(PopupUINo.UpgradeDirectionPopup) as UpgradeDirectionPopup;
			// The direction popup opens before level, skill level and experience are written to
			// the stored data, and CalculateGainExp runs while the feeds are still selected.
			popup.OpenDirection(_creatureData, msg.upgrade_type, CalculateGainExp());

			data.level = msg.upgrade_creature.level;
			data.skillLevel = msg.upgrade_creature.skill_level;
			data.curLevelExp = msg.upgrade_creature.exp;
			
			GSingleton<StorageUser>.instance.gold = msg.server_gold;
			
			// Removes each consumed feed from the sort list and the inventory map before the
			// selection is cleared.
			for(int i = 0; i < _inventory.selectedIds.Count; ++i)
			{
				GSingleton<StorageUser>.instance.creatureSort.Remove(GSingleton<StorageUser>.instance.GetCreatureDataAsNo(_inventory.selectedIds[i]));
				GSingleton<StorageUser>.instance.invenCreatures.Remove(_inventory.selectedIds[i]);
			}
			
			_inventory.ResetPosition();
			_inventory.RefreshAllDeckWithCheckState();
			
			_inventory.selectedIds.Clear();
			_inventory.EquipSort();

			SetLevelUpInfo(data);
			// With the selection now empty, the cost becomes 0 and the count label shows 0 over
			// the maximum.
			UpdateUpgradeInfo();
			
			_topUserInfo.RefreshData(ItemType.Gold);
			_tabView.MenuIconRefresh();
		}
		
		public UIButton GetLevelUpButton()
		{
			return _confirmUpgrade;
		}
		
		/// <summary>
		/// Opens the gold shop and re-colours the cost label once it closes, since buying gold can
		/// change whether the cost is affordable.
		/// </summary>
		private void EnterChargeShop()
		{
			ShopPopup popup = PopupBase.GetPopup(PopupUINo.ShopPopup) as ShopPopup;
			popup.OpenPopup(ShopCategory.GoldShop);
			popup.SetCloseAfterFunc(RefreshNeedGoldColor);
		}
		
		private void RefreshNeedGoldColor()
		{
			if(_needCost > GSingleton<StorageUser>.instance.gold)
			{
				_needGold.color = Color.red;
			}
			else
			{
				_needGold.color = Color.white;
			}
		}
	}
}
