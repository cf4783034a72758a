/*
 * Drives the creature transcendence screen. A base creature is given through
 * OpenViewByCreatureData, and the player picks one feed creature from an attached inventory list.
 * The view then previews the resulting transcendence level and the gold cost. The done button
 * leads through OpenTranscendencePopup to a confirmation popup, whose confirm calls
 * DecideTranscendence to send the request. ResponseTranscendenceCreature then applies the server's
 * result to the stored creature and gold and removes the consumed feed. _inventory exists only
 * after OpenView, so the view must be opened before any selection or request.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Creatures
{
	public class TranscendenceView : ContentsViewBase
	{
		// Parts ID.
		private enum Parts
		{
			BasePortrait		= 0,
			FeedPortrait		= 1,
			RewardPortrait		= 3,
			CreatureValues		= 4,
			NeedGold			= 5,
			DoneButton			= 6,
			InventoryPos		= 7,
			
			NoData				= 99,
		}
		
		/// <summary>
		/// Indexes into the label list returned by GetUIChildList on the CreatureValues part: 1 to
		/// 5 are the current stats and 11 to 15 the preview after transcendence, and no other index
		/// is read here.
		/// </summary>
		private enum CreatureValueParts
		{
			Level				= 1,
			Cost				= 2,
			Hp					= 3,
			Attack				= 4,
			Defence				= 5,
			
			ChangeLevel			= 11,
			ChangeCost			= 12,
			ChangeHp			= 13,
			ChangeAttack		= 14,
			ChangeDefence		= 15,
		}

		private IconPortrait			_basePortrait;
		private CreatureData			_baseCreatureData;

		private IconPortrait			_feedPortrait;
		private CreatureData			_feedCreatureData;
		
		private IconPortrait			_rewardPortrait;
		
		/// <summary>
		/// Gold price of transcending the current base creature, read from its table row; it is 0
		/// while no base is set, and is checked against the user's gold both for the label colour
		/// and before the confirmation popup.
		/// </summary>
		private int						_needCost;
		private UILabel					_needGold;
		
		private UIButton				_doneButton;
		/// <summary>
		/// Assigned in OpenView from the attached inventory UI and null until then.
		/// </summary>
		private CreatureInventory		_inventory						= null;
		
		private GameObject				_noDataGObject					= null;

		private GameObject 				_creatureValues					= null;
		
		private UILabel					_level 							= null;
		private UILabel					_cost 							= null;
		private UILabel					_hp 							= null;
		private UILabel					_attack 						= null;
		private UILabel					_defence 						= null;
		
		private UILabel					_changeLevel 					= null;
		private UILabel					_changeCost 					= null;
		private UILabel					_changeHp 						= null;
		private UILabel					_changeAttack 					= null;
		private UILabel					_changeDefence 					= null;
		
		/// <summary>
		/// Creature id of the chosen feed, or -1 when none is chosen; SelectFeeder treats any value
		/// not above 0 as no selection.
		/// </summary>
		private int						_selectIconPortraitId			= -1;


		/// <summary>
		/// Builds one portrait from the same prefab under each of the three portrait anchors, hooks
		/// the done button to OpenTranscendencePopup, hides the empty-list notice and caches the
		/// stat labels by their list index.
		/// </summary>
		public override void OnInitialize()
		{
			Transform basePortrait = GetPart<Transform>(Parts.BasePortrait);
			_basePortrait = ResourceLoader.CreatePrefab("UI/", "Portrait.prefab", basePortrait).GetComponent<IconPortrait>();

			Transform feedPortrait = GetPart<Transform>(Parts.FeedPortrait);
			_feedPortrait = ResourceLoader.CreatePrefab("UI/", "Portrait.prefab", feedPortrait).GetComponent<IconPortrait>();
			
			Transform rewardPortrait = GetPart<Transform>(Parts.RewardPortrait);
			_rewardPortrait = ResourceLoader.CreatePrefab("UI/", "Portrait.prefab", rewardPortrait).GetComponent<IconPortrait>();

			_needGold = GetPart<UILabel>(Parts.NeedGold);
			
			_doneButton = GetPart<UIButton>(Parts.DoneButton);
			EventDelegate.Add(_doneButton.onClick, OpenTranscendencePopup);

			_noDataGObject = GetPart<GameObject>(Parts.NoData);
			_noDataGObject.SetActive(false);
			
			_creatureValues = GetPart<GameObject>(Parts.CreatureValues);
			
			_level = _creatureValues.GetUIChildList<UILabel>()[(int)CreatureValueParts.Level];
			_cost = _creatureValues.GetUIChildList<UILabel>()[(int)CreatureValueParts.Cost];
			_hp = _creatureValues.GetUIChildList<UILabel>()[(int)CreatureValueParts.Hp];
			_attack = _creatureValues.GetUIChildList<UILabel>()[(int)CreatureValueParts.Attack];
			_defence = _creatureValues.GetUIChildList<UILabel>()[(int)CreatureValueParts.Defence];
			
			_changeLevel = _creatureValues.GetUIChildList<UILabel>()[(int)CreatureValueParts.ChangeLevel];
			_changeCost = _creatureValues.GetUIChildList<UILabel>()[(int)CreatureValueParts.ChangeCost];
			_changeHp = _creatureValues.GetUIChildList<UILabel>()[(int)CreatureValueParts.ChangeHp];
			_changeAttack = _creatureValues.GetUIChildList<UILabel>()[(int)CreatureValueParts.ChangeAttack];
			_changeDefence = _creatureValues.GetUIChildList<UILabel>()[(int)CreatureValueParts.ChangeDefence];
		}

		/// <summary>
		/// Fills the screen for a new base creature; OpenView must run first because it creates
		/// _inventory, and ResetSimpleInfo clears any earlier feed and reward before the new base
		/// is stored.
		/// </summary>
		public void OpenViewByCreatureData (CreatureData data)
		{
			OpenView();
			
			ResetSimpleInfo();
			
			_baseCreatureData = data;
			_basePortrait.SetPortraitFromCreatureData(_baseCreatureData, true, CreaturePopupStyle.LAYOUT_INFO);
			List<int> list = null;
			
			// Ids computed from the base creature's id and its table's transcendence material
			// list, handed to the inventory further down through SetInvenType.
			list = _inventory.GetHideCreatureIds(data.creatureId, TableCreature.GetTranscendMaterialList(_baseCreatureData.tableIndex));
			
			_level.text = Util.GameContents.GetCreatureBaseLevelString(_baseCreatureData, false);
			_cost.text = TableCreature.GetCost(_baseCreatureData.tableIndex).ToString();
			_hp.text = Util.GameContents.GetCreatureBaseHpString(_baseCreatureData, false);
			_attack.text = Util.GameContents.GetCreatureBaseAttackString(_baseCreatureData, false);
			_defence.text = Util.GameContents.GetCreatureBaseDefenseString(_baseCreatureData, false);

			// Until a feed is chosen, the preview labels repeat the current values; SelectFeeder
			// later replaces only the level preview.
			_changeLevel.text = Util.GameContents.GetCreatureBaseLevelString(_baseCreatureData, false);
			_changeCost.text = TableCreature.GetCost(_baseCreatureData.tableIndex).ToString();
			_changeHp.text = Util.GameContents.GetCreatureBaseHpString(_baseCreatureData, false);
			_changeAttack.text = Util.GameContents.GetCreatureBaseAttackString(_baseCreatureData, false);
			_changeDefence.text = Util.GameContents.GetCreatureBaseDefenseString(_baseCreatureData, false);

			_needCost = TableCreature.GetTranscendCostGold(_baseCreatureData.tableIndex);
			UpdateNeedGoldWithButtonState(_needCost);
			
			_inventory.SetInvenType(true, list.ToArray());
			
			_inventory.RefreshAllDeckWithCheckState();
			_inventory.ResetPosition();
			// Clicks on inventory portraits from here on go to SelectFeeder.
			_inventory.SetPortraitFunc(SelectFeeder);
			
			// Shows the empty notice when the filtered inventory has no creatures to offer.
			if(_inventory.invenIds.Count == 0)
			{
				_noDataGObject.SetActive(true);
			}
			else
			{
				_noDataGObject.SetActive(false);
			}
		}

		/// <summary>
		/// Attaches the creature inventory under the InventoryPos anchor, keeps it in _inventory,
		/// then refreshes its slots and scroll position.
		/// </summary>
		public override void OpenView ()
		{
			base.OpenView();

			_inventory = AddAttachUI(AttachUINo.CreatureInventory, GetPart<Transform>(Parts.InventoryPos)) as CreatureInventory;
			
			_inventory.RefreshAllDeckWithCheckState();
			_inventory.ResetPosition();
		}
		
		public override void CloseView ()
		{
			base.CloseView();
		}

		/// <summary>
		/// Clears the base, feed and reward portraits, hides the feed and reward, and shows a cost
		/// of 0.
		/// </summary>
		private void ResetSimpleInfo()
		{
			_basePortrait.ResetSlot();
			_baseCreatureData = null;

			_feedPortrait.ResetSlot();
			_feedPortrait.gameObject.SetActive(false);
			_feedCreatureData = null;
			
			_rewardPortrait.ResetSlot();
			_rewardPortrait.gameObject.SetActive(false);

			_needCost = 0;
			UpdateNeedGoldWithButtonState(_needCost);
		}
		
		/// <summary>
		/// Formats the gold with thousands separators and colours it red when it exceeds the user's
		/// current gold, white otherwise; for example, 1,500 needed with 1,200 held is red, while
		/// 1,200 needed with 1,200 held is white.
		/// </summary>
		private void UpdateNeedGoldWithButtonState(int gold)
		{
			_needGold.text = UI.AddThousandComma(gold);

			if(gold > GSingleton<StorageUser>.instance.gold)
			{
				_needGold.color = Color.red;
			}
			else
			{
				_needGold.color = Color.white;
			}
		}
		
		/// <summary>
		/// Click handler for inventory portraits, reading the clicked one from
		/// PortraitBase.current. A new creature becomes the single feed and the reward is
		/// previewed, while clicking the current feed again cancels it.
		/// </summary>
		private void SelectFeeder()
		{
			if(null == PortraitBase.current)
				return;
			// Portraits in the LOCK state or any later state cannot be chosen.
			if(PortraitBase.current.state >= PortraitBase.State.LOCK)
				return;
			
			PortraitBase selectedPortrait = _inventory.GetPortraitByCreatureId(_selectIconPortraitId);
			
			// Deselects the previous feed's slot first, so at most one slot shows as selected.
			if(0 < _selectIconPortraitId)
			{
				if(null != selectedPortrait)
				{
					selectedPortrait.SelectSlot(false);
					_inventory.selectedIds.Clear();
				}

				// The same creature clicked twice clears the feed and reward and returns the level
				// preview to the base creature's level.
				if(_selectIconPortraitId == PortraitBase.current.creatureId)
				{
					// Recancel.
					_selectIconPortraitId = -1;
					_feedPortrait.ResetSlot();
					_feedPortrait.gameObject.SetActive(false);
					_feedCreatureData = null;
					_rewardPortrait.ResetSlot();
					_rewardPortrait.gameObject.SetActive(false);
					_changeLevel.text = Util.GameContents.GetCreatureBaseLevelString(_baseCreatureData);
					return;
				}
			}
			
			// Holds the clicked feed creature's data, looked up by its id in the user's stored
			// inventory.
			CreatureData baseData = GSingleton<StorageUser>.instance.invenCreatures[PortraitBase.current.creatureId];
	
			_feedCreatureData = baseData;
	
				_feedPortrait.SetPortraitFromCreatureData(_feedCreatureData, true, CreaturePopupStyle.LAYOUT_INFO);
				_feedPortrait.gameObject.SetActive(true);
				
				_selectIconPortraitId = PortraitBase.current.creatureId;
				// Resets the inventory's selection to just this id, which DecideTranscendence
				// later sends as the feed.
				_inventory.selectedIds.Clear();
				_inventory.selectedIds.Add(_selectIconPortraitId);
				selectedPortrait = PortraitBase.current;
				selectedPortrait.SelectSlot(true);
				
				// The reward is a clone, so the stored base creature is untouched; its
				// transcendence level grows by the feed's table amount and is capped at the
				// maximum for its table row. For example, level 2 plus 2 with a maximum of 3 gives
				// 4, which is cut back to 3.
				CreatureData rewardData = _baseCreatureData.Clone();
				rewardData.transcendenceLevel += TableCreature.GetTranscendAddMaxLevel(baseData.tableIndex);

				if(TableCreature.GetMaxTranscendCount(rewardData.tableIndex) < rewardData.transcendenceLevel)
					rewardData.transcendenceLevel = TableCreature.GetMaxTranscendCount(rewardData.tableIndex);

				_changeLevel.text = Util.GameContents.GetCreatureBaseLevelString(rewardData, false, true);
				
				_rewardPortrait.SetPortraitFromCreatureData(rewardData, true, CreaturePopupStyle.LAYOUT_INFO);
				_rewardPortrait.gameObject.SetActive(true);
		}

		/// <summary>
		/// Done-button handler: an empty selection or too little gold opens a caution popup
		/// instead, and in the gold case confirming opens the gold shop. Otherwise a confirmation
		/// popup shows the cost and the first selected creature, with DecideTranscendence as its
		/// confirm action.
		/// </summary>
		public void OpenTranscendencePopup()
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
			
			PortraitPopup popup = PopupBase.GetPopup(PopupUINo.PortraitSmallPopup) as PortraitPopup;
			popup.OpenPopup(true);
			popup.SetConfirmationFunc(DecideTranscendence);
			popup.SetPopupLabel("Title_LevelupFeedSelect", "Cont_TranscendenceUpWarning1", string.Empty, true);
			popup.SetCostValue(_needCost, ItemType.Gold);
			popup.SetPortraitFromMyCreature(_inventory.selectedIds[0], 0);
		}
		
		/// <summary>
		/// Stops with a notice if any selected creature is locked; otherwise sends the base id and
		/// the first selected id as the feed, with ResponseTranscendenceCreature as the reply
		/// handler.
		/// </summary>
		public void DecideTranscendence()
		{
			for(int i = 0; i < _inventory.selectedIds.Count; ++i)
			{
				if(GSingleton<StorageUser>.instance.GetCreatureDataAsNo(_inventory.selectedIds[i]).isLock)
				{
					InstancePopup.OpenAndSetPopup("LockCreature_Plural", true, 1);
					return;
				}
			}

			creatures.Request req = new creatures.Request();
			req.creature_id = _baseCreatureData.creatureId;
			req.feed_id = _inventory.selectedIds[0];
			SendGameServer(creatures.C2S_Command.TRANSCEND_CREATURE, req, ResponseTranscendenceCreature);
		}
		
		private void ResponseTranscendenceCreature(creatures.Response msg)
		{
			var srcData = GSingleton<StorageUser>.instance.GetCreatureDataAsNo(msg.upgrade_creature.creature_id);
			// The clone keeps the pre-transcendence values, so the direction popup can show the
			// creature before, the feed and the creature after.
			var curData = srcData.Clone();
			
			srcData.level = msg.upgrade_creature.level;
			srcData.skillLevel = msg.upgrade_creature.skill_level;
			srcData.curLevelExp = msg.upgrade_creature.exp;
			srcData.transcendenceLevel = msg.upgrade_creature.transcendence_level;
			
			TranscendenceDirectionPopup popup = PopupBase.GetPopup(PopupUINo.TranscendenceDirectionPopup) as TranscendenceDirectionPopup;
			popup.OpenDirection(curData, _feedCreatureData, srcData);
			
			// Gold is replaced by the server's figure rather than reduced locally.
			GSingleton<StorageUser>.instance.gold = msg.server_gold;
			
			// Removes each consumed creature from both the sort list and the inventory map;
			// selectedIds is cleared only afterwards because this loop reads it.
			for(int i = 0; i < _inventory.selectedIds.Count; ++i)
			{
				GSingleton<StorageUser>.instance.creatureSort.Remove(GSingleton<StorageUser>.instance.GetCreatureDataAsNo(_inventory.selectedIds[i]));
				GSingleton<StorageUser>.instance.invenCreatures.Remove(_inventory.selectedIds[i]);
			}
			
			_inventory.ResetPosition();
			_inventory.RefreshAllDeckWithCheckState();
			
			_inventory.selectedIds.Clear();
			_inventory.EquipSort();
			
			_topUserInfo.RefreshData(ItemType.Gold);
			_tabView.MenuIconRefresh();
		}
		
		private void EnterChargeShop()
		{
			ShopPopup popup = PopupBase.GetPopup(PopupUINo.ShopPopup) as ShopPopup;
			popup.OpenPopup(ShopCategory.GoldShop);
		}
	}
}
