/*
 * Lets the player build the challenge arena deck by pairing taps on inventory creatures and deck
 * slots, then sends the finished deck to the game server. Each open attaches an inventory UI and a
 * deck UI, routes their portrait taps to SelectCreature and SelectFormation, and loads the stored
 * arena deck. A creature tap remembers that creature and enters setting mode, and a following slot
 * tap equips it there. Two slot taps in a row pass both slots to ChangeFormation. Every confirm
 * ends in ResetFormationSelection, which refreshes both views and leaves setting mode. The Done
 * button posts the slot list and copies it into the stored arena deck only when the server reports
 * no error.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace Creatures
{	
	public class ChallengeArenaDeckPopup : PopupBase
	{
		private enum Parts
		{
			InventoryPosition,
			CreatureDeckPosition,
			DoneButton
		}
		
		private CreatureDeck _deck;
		private CreatureInventoryPopup _inventory;
		private UIButton _doneButton;
		
		/// <summary>
		/// True while an inventory creature is picked and waiting for a slot; only the switch to
		/// false triggers the refreshes in SetDeckSettingMode.
		/// </summary>
		private bool _isDeckView;
		
		private PortraitBase _selectedFormationPortrait;
		private PortraitBase _selectedCreaturePortrait;
		
		/// <summary>
		/// Table index and id of the picked inventory creature, -1 when none;
		/// ResetFormationSelection leaves these as they are, and only a repeat tap in
		/// SelectCreature resets them.
		/// </summary>
		private int _selectCreatureTableId = -1;
		private int _selectCreatureId = -1;
		
		/// <summary>
		/// Creature ids in slot order from the last request; the response handler copies this list
		/// into the stored arena deck, so it must stay untouched between send and reply.
		/// </summary>
		private List<int> _completeFormationList = new List<int>();

		public override void OnInitialize()
		{
			_doneButton = GetPart<UIButton>((int)Parts.DoneButton);
			// Done stays bound for the popup's lifetime; SetDeckSettingMode enables it only when
			// the leader slot is filled.
			EventDelegate.Add(_doneButton.onClick, OnSettingDeck);
		}

		public override void OpenPopup(bool isIndependent = true)
		{
			base.OpenPopup(isIndependent);
			
			_selectedFormationPortrait = null;
			_selectedCreaturePortrait = null;
			_completeFormationList.Clear();
			
			// Both child UIs are attached on every open, and the deck's formation-change callback
			// refers to _inventory, so the inventory has to be created first.
			_inventory = (CreatureInventoryPopup)AddAttachUI(AttachUINo.CreatureInventoryPopup, GetPart<Transform>(Parts.InventoryPosition));
			_inventory.isCustomDeckCheck = true;
			_inventory.HideBagButton();
			_inventory.EnableAllPortrait();
			_inventory.SetPortraitFunc(SelectCreature);
			_inventory.ResetPosition();
			
			_deck = (CreatureDeck)AddAttachUI(AttachUINo.CreatureDeckPopup, GetPart<Transform>(Parts.CreatureDeckPosition));
			_deck.EnableArenaModeUI(true);
			_deck.SetCustomFormationDeck(GSingleton<StorageUser>.instance.arenaDeckInfoList);
			_deck.SetPortraitFunc(SelectFormation);
			_deck.SetChangeFormationFunc(_inventory.RefreshArenaDeck);
			_deck.EnableUnequipListButton(true, this, "Unequip");
			// The deck is refreshed for the elemental of the current arena dungeon, shifted down
			// by one, and every later refresh repeats this expression.
			_deck.RefreshDeck((int)TableDungeon.GetElemental(GSingleton<StorageUser>.instance.arenaDungeonNo) - 1);
			
			// Starting outside setting mode refreshes both views and sets whether Done is enabled.
			SetDeckSettingMode(false);
		}
		
		/// <summary>
		/// Clears one slot by passing a null creature to SetFormationDeck, then refreshes. The deck
		/// receives this method as the string "Unequip" together with this popup, so a rename must
		/// be matched in OpenPopup.
		/// </summary>
		private void Unequip(Formation formation)
		{
			GSingleton<StorageUser>.instance.customFormationDeck.SetFormationDeck(null, formation);
			SetDeckSettingMode(false);
		}
		
		/// <summary>
		/// Handles a tap on a deck slot (PortraitBase.current) and uses the earlier selections to
		/// choose between a first pick, an equip and a slot move.
		/// </summary>
		public void SelectFormation()
		{
			// A slot was already picked, so this tap is the target.
			if( null != _selectedFormationPortrait )
			{
				Formation newFormation = Formation.None;
				// A picked portrait without a slot is found by creature id across slots Leader
				// through value 3. The last matching slot wins, and newFormation stays None if
				// nothing matches.
				if( _selectedFormationPortrait.portraitFormation == Formation.None )
				{
					for(Formation i = Formation.Leader; (int)i < 4; ++i )
					{
						CreatureData data = GSingleton<StorageUser>.instance.customFormationDeck.GetCreatureData(i);
						if( null == data )
						{
							continue;
						}
						
						if( data.creatureId == _selectedFormationPortrait.creatureId )
						{
							newFormation = i;
						}
					}
				}
				else
				{
					newFormation = _selectedFormationPortrait.portraitFormation;
				}
				// ConfirmFormation calls ChangeFormation only when the slots differ, so tapping
				// the same slot twice just clears the selection.
				ConfirmFormation(PortraitBase.current.portraitFormation, newFormation);
			}
			else
			{
				_selectedFormationPortrait = PortraitBase.current;

				if( null != _selectedCreaturePortrait )
				{
					// Equipping is refused when the deck already holds that creature table index.
					// The exception is a tapped slot holding that same index, so a creature can be
					// replaced by one of its kind in place.
					if( GSingleton<StorageUser>.instance.customFormationDeck.IsDuplicationCheck(_selectCreatureTableId) && _selectedFormationPortrait.creatureTableIndex != _selectCreatureTableId )
					{
						_selectedFormationPortrait = null;
						GlobalSystemPopup.OpenPopup(true);
						GlobalSystemPopup.SetPopup("Title_Caution","Cont_CautionCantEquipSameCreature",false);
						ResetFormationSelection();
						return;
					}

					ConfirmFormation( _selectedFormationPortrait.portraitFormation, _selectCreatureId );
				}
				else 
				{
					// An empty slot can't start a move, so the tap only drops the pick.
					if( _selectedFormationPortrait.creatureData == null )
					{
						_selectedFormationPortrait = null;
						return;
					}
					
					_selectedFormationPortrait.SelectSlot(true);
					
					// Highlights the picked slot and shows arrows on the empty slots, relative to
					// the formation this creature holds.
					Formation myFormation = GSingleton<StorageUser>.instance.customFormationDeck.GetCreatureFormationById(_selectedFormationPortrait.creatureData.creatureId);
					
					_deck.EnableEmptySlotArrow(true, myFormation);
				}
			}
		}
		
		/// <summary>
		/// Handles an inventory tap. Only states strictly between Unknown and Upgrade, other than
		/// Equipped, can be picked.
		/// </summary>
		public void SelectCreature()
		{
			if(null == PortraitBase.current )
				return;
			
			if(PortraitBase.current.state == PortraitState.Equipped || 
				PortraitBase.current.state <= PortraitState.Unknown ||
				PortraitBase.current.state >= PortraitState.Upgrade)
			{
				return;
			}
			
			// Tapping the creature that is already picked deselects it and leaves setting mode.
			if( _selectCreatureId == PortraitBase.current.creatureId )
			{
				_selectedCreaturePortrait = null;
				_selectCreatureTableId = -1;
				_selectCreatureId = -1;
			
				_inventory.ResetSelected();
				
				SetDeckSettingMode(false);
			}
			else
			{
				_selectedCreaturePortrait = PortraitBase.current;
				
				_selectCreatureTableId = _selectedCreaturePortrait.creatureTableIndex;
				_selectCreatureId = _selectedCreaturePortrait.creatureId;
				
				// The inventory selection is reset before the add, so only one creature id stays
				// selected.
				_inventory.ResetSelected();
				_inventory.selectedCreatureIds.Add(_selectCreatureId);
				
				_selectedCreaturePortrait.SelectSlot(true);
				
				Formation newFormation = GSingleton<StorageUser>.instance.customFormationDeck.GetCreatureFormationById(PortraitBase.current.creatureId);
				
				_deck.EnableEmptySlotArrow(true, newFormation);
				
				SetDeckSettingMode(true);
			}
		}
		
		/// <summary>
		/// Reinstalls the deck's reset callbacks on every call. Leaving setting mode also refreshes
		/// the deck and inventory, and enables Done only when the leader slot holds a creature, so
		/// a deck without a leader can't be sent.
		/// </summary>
		private void SetDeckSettingMode(bool isSettingMode)
		{
			_isDeckView = isSettingMode;
			
			_deck.SetResetInvenDelegate(new EventDelegate.Callback[]{ResetFormationSelection, _inventory.ResetSelected});
			
			if(!_isDeckView)
			{
				_deck.RefreshDeck((int)TableDungeon.GetElemental(GSingleton<StorageUser>.instance.arenaDungeonNo) - 1);
				_inventory.ResetSelected();
				_inventory.RefreshArenaDeck();
				if(GSingleton<StorageUser>.instance.customFormationDeck.GetCreatureData(Formation.Leader) == null)
				{
					_doneButton.isEnabled = false;
				}
				else
				{
					_doneButton.isEnabled = true;
				}
			}
		}
		
		/// <summary>
		/// Moves between two slots and returns ChangeFormation's result; returns false without
		/// calling it when both slots are equal.
		/// </summary>
		private bool ConfirmFormation(Formation formation, Formation newFormation)
		{
			bool ret = false;
			
			if( formation != newFormation )
			{
				ret = GSingleton<StorageUser>.instance.customFormationDeck.ChangeFormation(formation, newFormation, false);
			}
			ResetFormationSelection();
			
			return ret;
		}

		/// <summary>
		/// Equips a creature by id into a slot; a negative id such as -1 unequips the slot instead.
		/// </summary>
		private bool ConfirmFormation(Formation formation, int newOwnerCreatureId)
		{
			bool ret = false;
			if( 0 > newOwnerCreatureId )
			{
				ret = GSingleton<StorageUser>.instance.customFormationDeck.UnEquipFormation(formation);
			}
			else
			{
				ret = GSingleton<StorageUser>.instance.customFormationDeck.ChangeFormation(formation, newOwnerCreatureId, false);
			}
			ResetFormationSelection();
			
			return ret;
		}
		
		/// <summary>
		/// Common finish for every confirm. Drops both highlights, refreshes the deck, re-sorts the
		/// creature list with the last stored sort type and order, clears the selections and leaves
		/// setting mode.
		/// </summary>
		private void ResetFormationSelection()
		{
			if( null != _selectedFormationPortrait )
			{
				_selectedFormationPortrait.SelectSlot(false);
				_selectedFormationPortrait = null;
			}
			
			if( null != _selectedCreaturePortrait )
			{
				_selectedCreaturePortrait.SelectSlot(false);
				_selectedCreaturePortrait = null;
			}
			
			_deck.RefreshDeck((int)TableDungeon.GetElemental(GSingleton<StorageUser>.instance.arenaDungeonNo) - 1);
			GSingleton<StorageUser>.instance.creatureSort.Sort( new SortCreatures(GSingleton<StorageUser>.instance.lastSortType, GSingleton<StorageUser>.instance.lastSortOrder) );
			
			_deck.ResetSelected();
			
			_inventory.ResetSelected();
			
			SetDeckSettingMode(false);
		}

		private void OnSettingDeck()
		{
			// Sends one id per entry of creaturesInDeck, in that order, with 0 for an empty slot;
			// e.g. 12, empty, 40 gives [12, 0, 40].
			creatures.Request pak = new creatures.Request ();
			pak.serial = 1; 
			
			_completeFormationList.Clear();
			
			foreach( CreatureData cd in GSingleton<StorageUser>.instance.customFormationDeck.creaturesInDeck )
			{
				if( null != cd )
				{
					_completeFormationList.Add(cd.creatureId);
				}
				else
				{
					_completeFormationList.Add(0);
				}
			}
			
			pak.formation = _completeFormationList;

			SendGameServer(creatures.C2S_Command.CHANGE_CHALLENGE_ARENA_DECK, pak, ReponseSettingDeck, false );
		}

		/// <summary>
		/// On an error code, shows the code as the caution text and keeps the popup open with the
		/// stored deck unchanged. On success, replaces the stored arena deck with the sent list,
		/// refreshes the arena view and closes.
		/// </summary>
		private void ReponseSettingDeck(creatures.Response msg)
		{
			if( msg.error_code != (int)creatures.ErrorCode.None )
			{
				GlobalSystemPopup.OpenPopup(true);
				GlobalSystemPopup.SetPopup("Title_Caution", msg.error_code.ToString(), false);
				return;
			}
			
			GSingleton<StorageUser>.instance.arenaDeckInfoList.Clear();
			
			GSingleton<StorageUser>.instance.arenaDeckInfoList.AddRange(_completeFormationList);
			
			((ChallengeArenaView)ContentsViewBase.GetView(ViewNo.ChallengeArenaView)).RefreshDeck();
			
			ClosePopup();
		}
	}
}
