/*
 * Runs one screen for two creature operations chosen by _viewType: mixing a base creature with a
 * sacrificed one, or reinforcing the base creature (raising its plusLevel) by feeding it another.
 * OpenViewByCreatureData sets the mode, attaches the creature inventory and fills the base
 * portrait. In Reinforce mode it also picks one of two layouts, depending on whether the next plus
 * level needs an extra material creature. Clicking an inventory portrait calls SelectFeeder, which
 * fills the sacrifice slot, prices the operation and previews the outcome. ConfirmButton checks
 * the selection and the player's gold, then StartMix or StartReinforce either goes straight to
 * DecideMix or DecideReinforce or goes through a confirmation popup first. The server responses
 * open a result animation popup and, half a second later, ResultMix or ResultReinforce applies the
 * changes to the shared StorageUser singleton's creature collections and gold.
 */
using System.Collections.Generic;
using UnityEngine;
using creatures;

namespace Creatures
{
	public class MixAndReinforceView : ContentsViewBase
	{
		/// <summary>
		/// Keys passed to GetPart to fetch the screen's children. Unnumbered members count up from
		/// the previous value, so SacrificePortrait is 2 through Rainforce_B at 11, and
		/// SuccessProBability and CreatureValues are 31 and 32.
		/// </summary>
		private enum Parts
		{
			BasePortrait = 1,
			SacrificePortrait,
			InventoryPos,
			NeedGold,
			DoneButton,
			TopInfoLabel,
			BottomInfoLabel,
			RewardLabel,
			InfoLabel,
			Rainforce_A,
			Rainforce_B,
			RewardStone = 20,
			RewardPortrait = 30,
			SuccessProBability,
			CreatureValues,

			EnforceEvent = 40,
			NoData = 99,
		}

		/// <summary>
		/// Indices into child lists of the two reinforce layouts. Values repeat because each one is
		/// used against its own list: the Transform or UILabel children of either _A_Object or
		/// _B_Object. For example, index 0 is the A portrait anchor in A's Transform list and the
		/// B_0 anchor in B's.
		/// </summary>
		private enum ServParts
		{ 
			SacrificePortrait_A = 0,
			SuccessProBability_A = 1,
			SacrificePortrait_B_0 = 0,
			SacrificePortrait_B_1 = 1,
			SuccessProBability_B = 3,
			InfoLabel = 2
		
		}

		/// <summary>
		/// Indices into the UILabel children of the event panel, counting up from 0.
		/// </summary>
		private enum EnforceEventPart
		{
			Option_01 = 0,
			OptionValue_01,
			Option_02,
			OptionValue_02,
		}


		/// <summary>
		/// Indices into the UILabel children of _creatureValues: 1 to 5 hold the current values and
		/// 11 to 15 the values after the change.
		/// </summary>
		private enum CreatureValueParts
		{
			Level = 1,
			Cost,
			Hp,
			Attack,
			Defence,
			ChangeLevel = 11,
			ChangeCost,
			ChangeHp,
			ChangeAttack,
			ChangeDefence
		}
		public enum ViewType { Mix = 1, Reinforce }

		/// <summary>
		/// Set only by OpenViewByCreatureData and read by almost every method to choose the Mix or
		/// Reinforce branch.
		/// </summary>
		private ViewType _viewType;

		private IconPortrait _basePortrait = null;
		private CreatureData _baseCreatureData = null;
		private CreatureInventory _inventory;

		private UILabel _needGold = null;
		private UIButton _confirmButton = null;

		private UILabel _topInfoLabel = null;
		private UILabel _bottomInfoLabel = null;

		private UILabel _rewardLabel = null;
		private UILabel _infoLabel = null;

		private UISprite _rewardStone = null;
		private IconPortrait _rewardPortrait = null;

		GameObject _enforceEvent = null;

		/// <summary>
		/// Written as a side effect of IsEnforceEvent; SelectFeeder and SetEnforceEvent read it
		/// right after calling that method.
		/// </summary>
		Response.UpgradePlusBonusEvent _plusEvent = null;

		GameObject _creatureValues = null;


		UILabel _level = null;
		UILabel _cost = null;
		UILabel _hp = null;
		UILabel _attack = null;
		UILabel _defence = null;

		UILabel _changeLevel = null;
		UILabel _changeCost = null;
		UILabel _changeHp = null;
		UILabel _changeAttack = null;
		UILabel _changeDefence = null;

		/// <summary>
		/// Last price computed by UpdateNeedGold. UpdateNeedGoldWithButtonState only rewrites the
		/// label, so this field keeps its value until UpdateNeedGold runs again.
		/// </summary>
		private int _needGoldAmount = 0;
		/// <summary>
		/// Holds a server response between a response handler and its delayed Result method, which
		/// nulls it when done; the null check there makes a second run do nothing.
		/// </summary>
		private Response _resultMsg;
		private IconPortrait _sacrificePortrait = null;
		private CreatureData _sacrificePortrait_Data = null;
		/// <summary>
		/// Id of the feeder currently picked in the inventory, or -1 for none. SelectFeeder treats
		/// only positive ids as a selection, and DecideReinforce sends this value as feed_id.
		/// </summary>
		private int _selectIconPortraitId = -1;

		// 재강화 2개 부터 강화 재료 체크
		private bool _checkReinforceUpgradeMat = false;
		// 재강화 A
		private IconPortrait _sacrificePortrait_A = null;
		private CreatureData _sacrificeCreature_A_Data = null;
		private UILabel _successProbabilityLabel_A = null;
		private UILabel _infoLabelA = null;
		// 재강화 B
		private IconPortrait _sacrificePortrait_B_0 = null;
		/// <summary>
		/// Feeder picked in the inventory when the material layout is shown; the required material
		/// itself is tracked in _my_creature_material_data.
		/// </summary>
		private CreatureData _sacrificeCreature_B_0_Data = null;
		private IconPortrait _sacrificePortrait_B_1 = null;
		private CreatureData _sacrificeCreature_B_1_Data = null;
		private UILabel _successProbabilityLabel_B = null;
		private UILabel _infoLabelB = null;
		/// <summary>
		/// The two reinforce layouts: A has a single sacrifice slot, and B has the feeder slot B_0
		/// plus the material slot B_1. In Reinforce mode exactly one of them is active, matching
		/// _checkReinforceUpgradeMat.
		/// </summary>
		private GameObject _A_Object = null;
		private GameObject _B_Object = null;
		// 강화 재료 크리쳐 
		private CreatureData _my_creature_material_data;

		/// <summary>
		/// Shown when the attached inventory has no creature ids to list.
		/// </summary>
		private GameObject _noDataGObject;

		public CreatureData baseCreatureData { get { return _baseCreatureData; } }
		/// <summary>
		/// These setters let outside code replace a selected sacrifice; ConfirmButton only checks
		/// that the slot for the current layout is non-null.
		/// </summary>
		public CreatureData sacrificeCreature_Data { get { return _sacrificePortrait_Data; } set { _sacrificePortrait_Data = value; } }
		public CreatureData sacrificeCreature_A_Data { get { return _sacrificeCreature_A_Data; } set { _sacrificeCreature_A_Data = value; } }
		public CreatureData sacrificeCreature_B_0_Data { get { return _sacrificeCreature_B_0_Data; } set { _sacrificeCreature_B_0_Data = value; } }
		public CreatureData sacrificeCreature_B_1_Data { get { return _sacrificeCreature_B_1_Data; } set { _sacrificeCreature_B_1_Data = value; } }

		/// <summary>
		/// Creature given to ReMixCreature. ResponseReMixCreature removes it from storage and then
		/// clears this field.
		/// </summary>
		private CreatureData _remixData;



		#region Override : ...
		/// <summary>
		/// Fetches the parts and creates each portrait from the same prefab under its anchor,
		/// hidden until a creature is assigned. Only the fields for the mode in _viewType at that
		/// moment are fetched; the other mode's fields stay null. That is why every later method
		/// checks _viewType before touching mode-specific fields.
		/// </summary>
		public override void OnInitialize()
		{
			Transform basePortrait = GetPart<Transform>(Parts.BasePortrait);
			_basePortrait = ResourceLoader.CreatePrefab("UI/", "Portrait.prefab", basePortrait).GetComponent<IconPortrait>();
			_needGold = GetPart<UILabel>(Parts.NeedGold);
			_confirmButton = GetPart<UIButton>(Parts.DoneButton);
			// Every click of the confirm button goes to ConfirmButton, which validates the
			// selection before anything is sent.
			EventDelegate.Add(_confirmButton.onClick, new EventDelegate.Callback(ConfirmButton));
			_topInfoLabel = GetPart<UILabel>(Parts.TopInfoLabel);
			_bottomInfoLabel = GetPart<UILabel>(Parts.BottomInfoLabel);
			_rewardLabel = GetPart<UILabel>(Parts.RewardLabel);
			
			if (_viewType == ViewType.Mix)
			{
				_rewardStone = GetPart<UISprite>(Parts.RewardStone);
				_infoLabel = GetPart<UILabel>(Parts.InfoLabel);

				Transform SacrificePortrait = GetPart<Transform>(Parts.SacrificePortrait);
				_sacrificePortrait = ResourceLoader.CreatePrefab("UI/", "Portrait.prefab", SacrificePortrait).GetComponent<IconPortrait>();
				_sacrificePortrait.gameObject.SetActive(false);
			}
			else if (_viewType == ViewType.Reinforce)
			{
				// Both layouts start hidden; OpenViewByCreatureData and ResultReinforce turn on
				// the one the base creature's plus level requires.
				_A_Object = GetPart<GameObject>(Parts.Rainforce_A);
				_A_Object.SetActive(false);
				_B_Object = GetPart<GameObject>(Parts.Rainforce_B);
				_B_Object.SetActive(false);

				//재료 크리처 A 처리
				Transform SacrificePortrait = UI.GetUIChildList<Transform>(_B_Object)[(int)ServParts.SacrificePortrait_B_0];
				_sacrificePortrait_B_0 = ResourceLoader.CreatePrefab("UI/", "Portrait.prefab", SacrificePortrait).GetComponent<IconPortrait>();
				_sacrificePortrait_B_0.gameObject.SetActive(false);
				//재료 크리처 B 처리
				Transform SacrificePortrait2 = UI.GetUIChildList<Transform>(_B_Object)[(int)ServParts.SacrificePortrait_B_1];
				_sacrificePortrait_B_1 = ResourceLoader.CreatePrefab("UI/", "Portrait.prefab", SacrificePortrait2).GetComponent<IconPortrait>();
				_sacrificePortrait_B_1.gameObject.SetActive(false);
				_infoLabelB = UI.GetUIChildList<UILabel>(_B_Object)[(int)ServParts.InfoLabel];
				_successProbabilityLabel_B = UI.GetUIChildList<UILabel>(_B_Object)[(int)ServParts.SuccessProBability_B];

				Transform SacrificePortrait3 = UI.GetUIChildList<Transform>(_A_Object)[(int)ServParts.SacrificePortrait_A];
				_sacrificePortrait_A = ResourceLoader.CreatePrefab("UI/", "Portrait.prefab", SacrificePortrait3).GetComponent<IconPortrait>();
				_sacrificePortrait_A.gameObject.SetActive(false);
				_infoLabelA = UI.GetUIChildList<UILabel>(_A_Object)[(int)ServParts.InfoLabel];
				_successProbabilityLabel_A = UI.GetUIChildList<UILabel>(_A_Object)[(int)ServParts.SuccessProBability_A];

				// The basePortrait variable is reused here as the anchor for the reward portrait.
				basePortrait = GetPart<Transform>(Parts.RewardPortrait);
				_rewardPortrait = ResourceLoader.CreatePrefab("UI/", "Portrait.prefab", basePortrait).GetComponent<IconPortrait>();
				_rewardPortrait.gameObject.SetActive(false);
				_enforceEvent = GetPart<GameObject>(Parts.EnforceEvent);
				_enforceEvent.SetActive(false);

				// Both success labels start at zero percent; ResetSimpleInfo, SelectFeeder and
				// ResultReinforce restore this same text when nothing is picked.
				_successProbabilityLabel_A.text = "[b4ddff]0% [71f348](+0%)";
				_successProbabilityLabel_B.text = "[b4ddff]0% [71f348](+0%)";
				_creatureValues = GetPart<GameObject>(Parts.CreatureValues);
				_level = UI.GetUIChildList<UILabel>(_creatureValues)[(int)CreatureValueParts.Level];
				_cost = UI.GetUIChildList<UILabel>(_creatureValues)[(int)CreatureValueParts.Cost];
				_hp = UI.GetUIChildList<UILabel>(_creatureValues)[(int)CreatureValueParts.Hp];
				_attack = UI.GetUIChildList<UILabel>(_creatureValues)[(int)CreatureValueParts.Attack];
				_defence = UI.GetUIChildList<UILabel>(_creatureValues)[(int)CreatureValueParts.Defence];

				_changeLevel = UI.GetUIChildList<UILabel>(_creatureValues)[(int)CreatureValueParts.ChangeLevel];
				_changeCost = UI.GetUIChildList<UILabel>(_creatureValues)[(int)CreatureValueParts.ChangeCost];
				_changeHp = UI.GetUIChildList<UILabel>(_creatureValues)[(int)CreatureValueParts.ChangeHp];
				_changeAttack = UI.GetUIChildList<UILabel>(_creatureValues)[(int)CreatureValueParts.ChangeAttack];
				_changeDefence = UI.GetUIChildList<UILabel>(_creatureValues)[(int)CreatureValueParts.ChangeDefence];

			}
			_noDataGObject = GetPart<GameObject>(Parts.NoData);
			_noDataGObject.SetActive(false);
		}
		#endregion

		

		#region Public Methods
		/// <summary>
		/// 창열 이당 두두두두!
		/// </summary>
		/// <param name="data">Data.</param>
		public void OpenViewByCreatureData(CreatureData data, ViewType viewType)
		{
			// The order matters. The mode is set first so OpenView and ResetSimpleInfo act on the
			// right branch, and OpenView must attach _inventory before anything below uses it.
			_viewType = viewType;
			OpenView();
			// At this point _checkReinforceUpgradeMat still holds the value from the previous
			// opening; the Reinforce case below computes it anew.
			ResetSimpleInfo();

			_baseCreatureData = data;
			_basePortrait.SetPortraitFromCreatureData(_baseCreatureData, true, CreaturePopupStyle.LAYOUT_INFO);


			List<int> unchangeIds = null;
			switch (_viewType)
			{
			case ViewType.Mix:
				// Mix hides creatures in any of the listed states; the returned ids are passed to
				// SetInvenType below.
				unchangeIds = _inventory.GetHideCreatureIds(data.creatureId, InvenHideType.Upgrade, InvenHideType.Equipped,
					InvenHideType.NotMaxLevel, InvenHideType.NotMaxReinforce, InvenHideType.DifferentRarity, InvenHideType.MaterialCreature, InvenHideType.Lock);

				break;

			case ViewType.Reinforce:

				// Cleared so a material found on an earlier opening is not reused.
				_my_creature_material_data = null;

				// Returns -1 when the base creature's current plus level needs no extra material.
				// Otherwise the result is compared against creature tableIndex values, so it names
				// the material creature's table entry.
				int index = TableFomulaReference.GetUpgradeMaterialNo(_baseCreatureData.plusLevel);
				if (index != -1)
				{
					// 강화 재료가 필요하다
					_checkReinforceUpgradeMat = true;
					_A_Object.SetActive(false);
					_B_Object.SetActive(true);

					// Takes the first inventory creature whose tableIndex matches and that is in
					// none of the player's decks. Which one wins when several match depends on the
					// collection's enumeration order.
					foreach (CreatureData creatureData in GSingleton<StorageUser>.instance.invenCreatures.Values)
					{

						if (creatureData.tableIndex == index && !FormationDeck.IsInMyDecks(creatureData.creatureId))
						{
							_my_creature_material_data = creatureData;
							break;
						}
					}

					if (_my_creature_material_data != null)
					{
						_sacrificePortrait_B_1.ResetSlot();
						_sacrificePortrait_B_1.SetPortraitFromCreatureData(_my_creature_material_data, true, CreaturePopupStyle.LAYOUT_INFO);
						_sacrificePortrait_B_1.gameObject.SetActive(true);

						// 내 크리쳐 있으면 자동 선택
						PortraitBase portrait = _inventory.GetPortraitByCreatureId(_my_creature_material_data.creatureId);
						if (portrait != null)
						{
							portrait.SelectSlot(true);
						}
						else
						{
							_inventory.selectedIds.Add(_my_creature_material_data.creatureId);
						}
					}
					else
					{
						// 내 크리쳐에 없으면.. set
						_sacrificePortrait_B_1.ResetSlot();
						// With no owned material, the slot shows the required creature from the
						// table but disabled, and DecideReinforce later refuses with a
						// missing-material popup.
						_sacrificePortrait_B_1.SetPortraitFromTableIndex(index, true);
						_sacrificePortrait_B_1.gameObject.SetActive(true);

						_sacrificePortrait_B_1.EnablePortrait(false);
					}
				}
				else
				{
					// 강화재료 필요하지 않는 슬롯 
					_A_Object.SetActive(true);
					_B_Object.SetActive(false);

					_checkReinforceUpgradeMat = false;
				}

				if (_my_creature_material_data != null)
				{
					// hide로 구현하겠음
					_inventory.SetHideMatId(_my_creature_material_data.creatureId);
				}

				// Reinforce hides fewer kinds of creatures than Mix: there is no level,
				// reinforce-level or rarity filter.
				unchangeIds = _inventory.GetHideCreatureIds(data.creatureId,
					InvenHideType.Upgrade, InvenHideType.Equipped, InvenHideType.Lock);

				int cLevel = _baseCreatureData.level;
				int maxLevel = TableCreature.GetMaxLevel(_baseCreatureData.tableIndex) + _baseCreatureData.transcendenceLevel;

				// Both columns start with the current base values; SelectFeeder overwrites the HP,
				// attack and defence change labels with a one-level-higher preview once a feeder
				// is picked.
				_level.text = Util.GameContents.GetCreatureBaseLevelString(_baseCreatureData);
				_cost.text = (TableCreature.GetCost(_baseCreatureData.tableIndex)).ToString();

				_hp.text = Util.GameContents.GetCreatureBaseHpString(_baseCreatureData);
				_attack.text = Util.GameContents.GetCreatureBaseAttackString(_baseCreatureData);
				_defence.text = Util.GameContents.GetCreatureBaseDefenseString(_baseCreatureData);

				_changeLevel.text = Util.GameContents.GetCreatureBaseLevelString(_baseCreatureData);
				_changeCost.text = TableCreature.GetCost(_baseCreatureData.tableIndex).ToString();
				_changeHp.text = Util.GameContents.GetCreatureBaseHpString(_baseCreatureData);
				_changeAttack.text = Util.GameContents.GetCreatureBaseAttackString(_baseCreatureData);
				_changeDefence.text = Util.GameContents.GetCreatureBaseDefenseString(_baseCreatureData);

				// IsEnforceEvent also stores the matching event in _plusEvent, which
				// SetEnforceEvent needs, so the check has to come first.
				if (IsEnforceEvent())
				{
					_enforceEvent.SetActive(true);
					SetEnforceEvent();
				}
				else
				{
					_enforceEvent.SetActive(false);
				}

				break;
			}

			// Both cases assign unchangeIds before this point. The inventory is rebuilt with the
			// hidden ids, and clicks are routed to SelectFeeder from here on.
			_inventory.SetInvenType(true, unchangeIds.ToArray());
			_inventory.RefreshAllDeckWithCheckState();
			_inventory.ResetPosition();
			_inventory.SetPortraitFunc(new EventDelegate.Callback(SelectFeeder));

			// Runs after the inventory is set up and refreshed again, so the material is marked as
			// selected against the refreshed inventory.
			if (_my_creature_material_data != null)
			{
				// 내 크리처 있음
				// 자동 선택.
				PortraitBase portrait = _inventory.GetPortraitByCreatureId(_my_creature_material_data.creatureId);
				if (portrait != null)
				{
					// 내 크리쳐에 존제
					portrait.SelectSlot(true);
				}
				else
				{
					_inventory.selectedIds.Add(_my_creature_material_data.creatureId);
				}
			}

			// With an empty id list, the no-data panel covers the inventory.
			if(_inventory.invenIds.Count == 0)
			{
				_noDataGObject.SetActive(true);
			}
			else{
				_noDataGObject.SetActive(false);
			}
		}

		/// <summary>
		/// Attaches the creature inventory under the InventoryPos anchor on each opening and
		/// assigns it to _inventory, which the other methods rely on.
		/// </summary>
		public override void OpenView()
		{
			base.OpenView();

			_inventory = AddAttachUI(AttachUINo.CreatureInventory, GetPart<Transform>(Parts.InventoryPos)) as CreatureInventory;
			_inventory.RefreshAllDeckWithCheckState();
			_inventory.ResetPosition();
		}

		/// <summary>
		/// Clears the slots after the base close, so the next opening starts empty.
		/// </summary>
		public override void CloseView()
		{
			base.CloseView();

			ResetSimpleInfo();
		}

		/// <summary>
		/// Empties the base and sacrifice slots for the current mode and layout and shows a price
		/// of 0. A price of 0 is drawn white unless the stored gold is negative.
		/// </summary>
		public void ResetSimpleInfo()
		{
			_basePortrait.ResetSlot();
			_baseCreatureData = null;
			UpdateNeedGoldWithButtonState(0);
			if (_viewType == ViewType.Reinforce)
			{
				if (_checkReinforceUpgradeMat)
				{
					// 강화 재료가 있는 슬롯
					_sacrificePortrait_B_0.ResetSlot();
					_sacrificePortrait_B_0.gameObject.SetActive(false);
					_sacrificeCreature_B_0_Data = null;
					_sacrificePortrait_B_1.ResetSlot();
					_sacrificePortrait_B_1.gameObject.SetActive(false);
					_sacrificeCreature_B_1_Data = null;
				}
				else
				{
					// 강화 재료가 없는 슬롯
					_sacrificePortrait_A.ResetSlot();
					_sacrificePortrait_A.gameObject.SetActive(false);
					_sacrificeCreature_A_Data = null;
				}
				_rewardPortrait.ResetSlot();
				_rewardPortrait.gameObject.SetActive(false);
				UILabel cur_label = null;
				if (_checkReinforceUpgradeMat)
				{
					cur_label = _successProbabilityLabel_B;
				}
				else
				{
					cur_label = _successProbabilityLabel_A;
				}
				cur_label.text = "[b4ddff]0% [71f348](+0%)";
				
			}
			else if (_viewType == ViewType.Mix)
			{
				_sacrificePortrait.ResetSlot();
				_sacrificePortrait.gameObject.SetActive(false);
				_sacrificePortrait_Data = null;
				// Stone icon for rarity 1 is the empty-state icon; SelectFeeder replaces it with
				// the one for the base creature's rarity.
				_rewardStone.spriteName = TableCreatureMix.GetCreatureStoneIconName(1);
			}
		}
		#endregion

		#region Sever Request
		#endregion

		#region each Response : ...
		#endregion

		#region Private Methods
		/// <summary>
		/// Inventory click handler; PortraitBase.current is the clicked portrait. Clicking the
		/// already-picked feeder again undoes the pick. Clicking another creature moves the pick to
		/// it, fills the slot for the active layout, reprices, and in Reinforce mode previews the
		/// stats and success rate.
		/// </summary>
		private void SelectFeeder()
		{
			if (null == PortraitBase.current) return;
			// Relies on the SelectState ordering: BLOCK and every state after it ignore clicks.
			if (PortraitBase.SelectState.BLOCK <= PortraitBase.current.state) return;

			// 기존 선택되었던 애가 있으면 선택 해제
			PortraitBase findBase = _inventory.GetPortraitByCreatureId(_selectIconPortraitId);
			if (0 < _selectIconPortraitId)
			{
				if (null != findBase)
				{
					findBase.SelectSlot(false);
					// Clear empties the whole list, including any material id added to it during
					// OpenViewByCreatureData.
					_inventory.selectedIds.Clear();
				}

				// 기존 선택 아이템을 클릭한 경우는 선택 해제만.
				if (_selectIconPortraitId == PortraitBase.current.creatureId)
				{
					UpdateNeedGoldWithButtonState(0);
					_selectIconPortraitId = -1;
					if (_viewType == ViewType.Reinforce)
					{
						if (_checkReinforceUpgradeMat)
						{
							// 강화 재료가 있는 슬롯
							_sacrificePortrait_B_0.ResetSlot();
							_sacrificePortrait_B_0.gameObject.SetActive(false);
							_sacrificeCreature_B_0_Data = null;
						}
						else
						{
							// 강화 재료가 없는 슬롯
							_sacrificePortrait_A.ResetSlot();
							_sacrificePortrait_A.gameObject.SetActive(false);
							_sacrificeCreature_A_Data = null;
						}
						_rewardPortrait.ResetSlot();
						_rewardPortrait.gameObject.SetActive(false);
						UILabel cur_label = null;
						if (_checkReinforceUpgradeMat)
						{
							cur_label = _successProbabilityLabel_B;
						}
						else
						{
							cur_label = _successProbabilityLabel_A;
						}
						cur_label.text = "[b4ddff]0% [71f348](+0%)";

						_changeHp.text = Util.GameContents.GetCreatureBaseHpString(_baseCreatureData);
						_changeAttack.text = Util.GameContents.GetCreatureBaseAttackString(_baseCreatureData);
						_changeDefence.text = Util.GameContents.GetCreatureBaseDefenseString(_baseCreatureData);
					}
					else if (_viewType == ViewType.Mix)
					{
						_sacrificePortrait.ResetSlot();
						_sacrificePortrait.gameObject.SetActive(false);
						_sacrificePortrait_Data = null;
						_rewardStone.spriteName = TableCreatureMix.GetCreatureStoneIconName(1);
					}
					return;
				}
			}
			// The clicked id is looked up in the shared creature collection to get the full record
			// for the slot.
			CreatureData creatureData = GSingleton<StorageUser>.instance.invenCreatures[PortraitBase.current.creatureId];

			CreatureData _target;
			IconPortrait _target_portrait;
			
			if (_viewType == ViewType.Reinforce)
			{
				if (_checkReinforceUpgradeMat)
				{
					// 강화 재료가 있는 슬롯
					_sacrificeCreature_B_0_Data = creatureData;
					_sacrificePortrait_B_0.SetPortraitFromCreatureData(_sacrificeCreature_B_0_Data, true, CreaturePopupStyle.LAYOUT_INFO);
					_sacrificePortrait_B_0.gameObject.SetActive(true);
				}
				else
				{
					// 강화 재료가 없는 슬롯
					_sacrificeCreature_A_Data = creatureData;
					_sacrificePortrait_A.SetSlotCallFunc(null);
					_sacrificePortrait_A.SetPortraitFromCreatureData(_sacrificeCreature_A_Data, true, CreaturePopupStyle.LAYOUT_INFO);
					_sacrificePortrait_A.gameObject.SetActive(true);
				}

				if (_checkReinforceUpgradeMat)
				{
					// 강화 재료가 있는 슬롯
					_target = _sacrificeCreature_B_0_Data;
					_target_portrait = _sacrificePortrait_B_0;
				}
				else
				{
					// 강화 재료가 없는 슬롯
					_target = _sacrificeCreature_A_Data;
					_target_portrait = _sacrificePortrait_A;
				}
				// Whatever the layout, _target ends as the clicked creature; its tableIndex drives
				// the success-rate lookup below.
				_target = creatureData;
				_target_portrait.SetPortraitFromCreatureData(_target, true, CreaturePopupStyle.LAYOUT_INFO);
				_target_portrait.gameObject.SetActive(true);

			}
			else
			{
				_sacrificePortrait_Data = creatureData;
				_sacrificePortrait.SetPortraitFromCreatureData(_sacrificePortrait_Data, true, CreaturePopupStyle.LAYOUT_INFO);
				_sacrificePortrait.gameObject.SetActive(true);
				_target = _sacrificePortrait_Data;
				_target_portrait = _sacrificePortrait;
			}

			// After these lines selectedIds holds only the new feeder's id.
			_selectIconPortraitId = PortraitBase.current.creatureId;
			findBase = PortraitBase.current;
			_inventory.selectedIds.Clear();
			_inventory.selectedIds.Add(_selectIconPortraitId);
			findBase.SelectSlot(true);

			UpdateNeedGold();
			if (_viewType == ViewType.Reinforce)
			{
				// Preview of the result: a clone of the base creature one plus level higher, so
				// the stored record is untouched.
				CreatureData afterCreature = _baseCreatureData.Clone();
				++afterCreature.plusLevel;

				_changeHp.text = Util.GameContents.GetCreatureBaseHpString(afterCreature, true);
				_changeAttack.text = Util.GameContents.GetCreatureBaseAttackString(afterCreature, true);
				_changeDefence.text = Util.GameContents.GetCreatureBaseDefenseString(afterCreature, true);
				int successPercentage = 0;

				// A non-zero correction rate on the feeder overrides the table. Otherwise the rate
				// comes from the base rarity and the feeder's rarity minus one, divided by 100 and
				// scaled by the multiplier for the current plus level. The correction path uses
				// integer division, so 7550 becomes 75.
				if (TableCreature.GetUpgradeCorrectionRate(_target.tableIndex) == 0)
				{
					successPercentage = (int)((TableCreatureUpgrade.GetUpgradeRateByOrder(TableCreature.GetRarity(_baseCreatureData.tableIndex), TableCreature.GetRarity(_target.tableIndex) - 1) / 100) * TableFomulaReference.GetUpgradeMulti(_baseCreatureData.plusLevel));
				}
				else
				{
					successPercentage = TableCreature.GetUpgradeCorrectionRate(_target.tableIndex) / 100;
				}
				// The bonus shown in brackets is the base creature's stored bonus rate divided by
				// 100, for example 1250 becomes 12; zero or negative rates show 0.
				int upgradeBonus = _baseCreatureData.plusBonusRate > 0 ? (_baseCreatureData.plusBonusRate / 100) : 0;
				if (IsEnforceEvent())
				{
					// upgrade_chance_bonus works as a percentage multiplier. For example, a bonus
					// of 150 turns a 40 percent rate into 60, and the int cast drops any fraction.
					successPercentage = (int)(successPercentage * (_plusEvent.upgrade_chance_bonus / 100.0f));
				}

				//강화 성공 보너스
				if (0 < GSingleton<StorageUser>.instance.guildId)
				{
					// Only the first guild convenience ability of the rate type is applied
					// (break), and it raises the bracketed bonus, not successPercentage.
					foreach (int assistAbility in GSingleton<StorageUser>.instance.guildData.guildAbilityList.Keys)
					{
						if (TableGuildAbility.GetAbilityType(assistAbility) == GuildAbilityType.ConvenienceAbility)
						{
							if (TableGuildAssistAbility.GetSkillSecondaryType(TableGuildAbility.GetGuildAbilityIndex(assistAbility)) == SubAbilityType.EnforceRateRatio)
							{
								upgradeBonus += Mathf.FloorToInt(Util.GameContents.GetGuildAssistAbilityRatio(TableGuildAbility.GetGuildAbilityIndex(assistAbility), GSingleton<StorageUser>.instance.guildData.guildAbilityList[assistAbility]));
								break;
							}
						}
					}
				}
				//강화 성공 만땅
				if (successPercentage > 100)
				{
					successPercentage = 100;
				}

				//같은 종족 체크해서 나오면 100f 고정.
				if (_baseCreatureData.tableIndex == _target.tableIndex)
				{
					successPercentage = 100;
				}
				UILabel cur_label = null;
				if (_checkReinforceUpgradeMat)
				{
					cur_label = _successProbabilityLabel_B;
				}
				else
				{
					cur_label = _successProbabilityLabel_A;
				}
				cur_label.text = Util.Text.StringFormat("[b4ddff]", successPercentage.ToString(),"% [71f348](+",upgradeBonus.ToString(),"%)");
				_rewardPortrait.SetPortraitFromCreatureData(afterCreature, true, CreaturePopupStyle.LAYOUT_INFO);
				_rewardPortrait.gameObject.SetActive(true);
			}
			else if (_viewType == ViewType.Mix)
			{
				// In Mix mode the stone icon follows the base creature's rarity.
				_rewardStone.spriteName = TableCreatureMix.GetCreatureStoneIconName(TableCreature.GetRarity(_baseCreatureData.tableIndex));
			}
		}

		/// <summary>
		/// Mix price is the shop cost for the mix result rate of the base rarity, reduced by a
		/// guild ability. For example, 10000 gold with a ratio of 15 loses floor(10000 * 15 * 0.01)
		/// = 1500, giving 8500. Reinforce price comes from the base rarity and its current plus
		/// level, with no guild reduction.
		/// </summary>
		private void UpdateNeedGold()
		{
			_needGoldAmount = 0;
			switch (_viewType)
			{
				case ViewType.Mix:
					_needGoldAmount = TableShop.GetBuyCostAmount(
						TableCreatureMix.GetResultRate(
						(TableCreature.GetRarity(_baseCreatureData.tableIndex))));

					//조합 비용 경감
					if (0 < GSingleton<StorageUser>.instance.guildId)
					{
						foreach (int assistAbility in GSingleton<StorageUser>.instance.guildData.guildAbilityList.Keys)
						{
							if (TableGuildAbility.GetAbilityType(assistAbility) == GuildAbilityType.ConvenienceAbility)
							{
								if (TableGuildAssistAbility.GetSkillSecondaryType(TableGuildAbility.GetGuildAbilityIndex(assistAbility)) == SubAbilityType.MixCostReduceRatio)
								{
									_needGoldAmount -= Mathf.FloorToInt(_needGoldAmount * (Util.GameContents.GetGuildAssistAbilityRatio(TableGuildAbility.GetGuildAbilityIndex(assistAbility), GSingleton<StorageUser>.instance.guildData.guildAbilityList[assistAbility])*.01f));
									break;
								}
							}
						}
					}
					break;
				case ViewType.Reinforce:
					_needGoldAmount = TableCreatureUpgrade.GetUpgradeCostGoldByOrder(TableCreature.GetRarity
						(_baseCreatureData.tableIndex), _baseCreatureData.plusLevel);
					break;
			}

			UpdateNeedGoldWithButtonState(_needGoldAmount);
		}

		/// <summary>
		/// Draws the price with thousands separators, red when it exceeds the player's gold.
		/// </summary>
		private void UpdateNeedGoldWithButtonState(int gold)
		{
			_needGold.text = UI.AddThousandComma(gold);

			if (gold > GSingleton<StorageUser>.instance.gold)
			{
				_needGold.color = Color.red;
			}
			else
			{
				_needGold.color = Color.white;
			}
		}

		/// <summary>
		/// Checks that the slot for the current mode and layout is filled, then that the stored
		/// price is affordable; only then does it start the operation. A gold shortfall offers the
		/// gold shop instead of failing silently.
		/// </summary>
		private void ConfirmButton()
		{
			if(_viewType == ViewType.Reinforce)
			{
				if (_checkReinforceUpgradeMat)
				{
					// 강화 재료가 있는 슬롯
					if (_sacrificeCreature_B_0_Data == null)
					{
						GlobalSystemPopup.OpenPopup(true);
						GlobalSystemPopup.SetPopup("Title_Caution", "Cont_NotSelectMaterial", false);
						return;
					}
				}
				else
				{
					// 강화 재료가 없는 슬롯
					if (_sacrificeCreature_A_Data == null)
					{
						GlobalSystemPopup.OpenPopup(true);
						GlobalSystemPopup.SetPopup("Title_Caution", "Cont_NotSelectMaterial", false);
						return;
					}
				}
			}
			else
			{
				if (_sacrificePortrait_Data == null)
				{
					//토스트 메시지 "재료 크리처를 선택해 주세요"
					GlobalSystemPopup.OpenPopup(true);
					GlobalSystemPopup.SetPopup("Title_Caution", "Cont_NotSelectMaterial", false);
					return;
				}
			}
			if (_needGoldAmount > GSingleton<StorageUser>.instance.gold)
			{
				//comfirmation popup
				GlobalSystemPopup.OpenPopup(true);
				GlobalSystemPopup.SetPopup("Title_Caution", "Cont_NotEnoughGold", true);
				GlobalSystemPopup.SetConfirmationFunc(OpenGoldShopPopup);
				return;
			}

			if (_viewType == ViewType.Mix)
			{
				StartMix();
			}
			else if (_viewType == ViewType.Reinforce)
			{
				StartReinforce();
			}
		}

		/// <summary>
		/// Once the shop closes, UpdateNeedGold runs again so the price colour reflects the new
		/// gold.
		/// </summary>
		private void OpenGoldShopPopup()
		{
			ShopPopup popup = (ShopPopup)PopupBase.GetPopup(PopupUINo.ShopPopup);
			popup.OpenPopup(ShopCategory.GoldShop, true);
			popup.SetCloseAfterFunc(UpdateNeedGold);
		}

		/// <summary>
		/// Until the mix tutorial is completed, the confirmation popup is skipped.
		/// </summary>
		private void StartMix()
		{
			if (!GSingleton<StorageScenario>.instance.IsCompletedTutorial(TutorialNo.CreatureMix))
			{
				// 튜토리얼일때는 창 오픈 없이 바로 실행.
				DecideMix();
				return;
			}

			CheckConfirmPopup("Title_CreatureMix", "Cont_CreatureMix1");
		}

		private void StartReinforce()
		{
			if (!GSingleton<StorageScenario>.instance.IsCompletedTutorial(TutorialNo.CreatureReinforce))
			{
				DecideReinforce();
				return;
			}

			CheckConfirmPopup("Title_CreatureUpgrade", "Cont_CreatureUpgrade1");
		}

		/// <summary>
		/// Reinforce shows only the feeder portrait, while Mix fills two slots with the base and
		/// the feeder. Confirming the popup runs DecideReinforce or DecideMix.
		/// </summary>
		private void CheckConfirmPopup(string title, string topMsg)
		{
			string bottomMsg = Util.Localize.GetLocalizeText("ConsumptionCostGold", _needGoldAmount);

			PortraitPopup popup = (PortraitPopup)PopupBase.GetPopup(PopupUINo.PortraitLargePopup);
			popup.OpenPopup(true);
			popup.SetPopupLabel(title, topMsg, string.Empty, true);
			popup.SetCostValue(_needGoldAmount, ItemType.Gold);

			if (_viewType == ViewType.Reinforce)
			{
				popup.SetConfirmationFunc(DecideReinforce);
				popup.SetPortraitFromMyCreature(_selectIconPortraitId);
				popup.RefreshPortrait(1);
			}
			else if (_viewType == ViewType.Mix)
			{
				popup.SetConfirmationFunc(DecideMix);
				popup.SetPortraitFromMyCreature(_baseCreatureData.creatureId);
				popup.SetPortraitFromMyCreature(_selectIconPortraitId, 1);
				popup.RefreshPortrait(2);
			}
		}

		/// <summary>
		/// Returns true when the stored price is at most the player's gold, for example 500 needed
		/// with 500 held.
		/// </summary>
		private bool PrecheckAblePayment()
		{
			if ((_needGoldAmount - GSingleton<StorageUser>.instance.gold) > 0)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Mix refuses if either creature is locked. The stone table comes from the base rarity, or
		/// from the tutorial's first mix entry while a tutorial runs. When MixCreature returns
		/// false, the Charge category of the shop is opened.
		/// </summary>
		private void DecideMix()
		{
			CreatureData _target;
			if (_viewType == ViewType.Reinforce)
			{
				if (_checkReinforceUpgradeMat)
				{
					// 강화 재료가 있는 슬롯
					_target = _sacrificeCreature_B_0_Data;
				}
				else
				{
					// 강화 재료가 없는 슬롯
					_target = _sacrificeCreature_A_Data;
				}
			}
			else
			{
				// 조합 타겟
				_target = _sacrificePortrait_Data;
			}

			//잠긴 크리처 체크
			if (_baseCreatureData.isLock || _target.isLock)
			{
				InstancePopup.OpenAndSetPopup("LockCreature_Plural");
				return;
			}

			int stoneRareTable = TableCreatureMix.GetResultRate(TableCreature.GetRarity(_baseCreatureData.tableIndex));
			if (MonoSingleton<TutorialHandler>.instance.isRunTutorial)
			{
				stoneRareTable = TableCreatureMix.GetResultRate(TableInitData.GetTutorialMixNo(1));
			}
			if (!GSingleton<PurchaseManager>.instance.MixCreature(stoneRareTable, _baseCreatureData.creatureId, _target.creatureId, ResponseMixCreature))
			{
				//구매실패
				ShopPopup shopPop = (ShopPopup)PopupBase.GetPopup(PopupUINo.ShopPopup);
				shopPop.OpenPopup(ShopCategory.Charge, true);
			}
		}

		/// <summary>
		/// Reinforce checks the lock only on the feeder. When the plus level needs material and
		/// none was found, it stops with a popup; otherwise it sends the base id, the feeder id
		/// and, if present, the material id.
		/// </summary>
		private void DecideReinforce()
		{
			CreatureData _target;

			if (_viewType == ViewType.Reinforce)
			{
				if (_checkReinforceUpgradeMat)
				{
					// 강화 재료가 있는 슬롯
					_target = _sacrificeCreature_B_0_Data;
				}
				else
				{
					// 강화 재료가 없는 슬롯
					_target = _sacrificeCreature_A_Data;
				}
			}
			else
			{
				_target = _sacrificePortrait_Data;
			}

			//잠긴 크리처 체크
			if (_target.isLock)
			{
				InstancePopup.OpenAndSetPopup("LockCreature_Single");
				return;
			}


			if (TableFomulaReference.GetUpgradeMaterialNo(_baseCreatureData.plusLevel) != -1)
			{
				if (_my_creature_material_data == null)
				{
					// 토스트 메시지 "강화 재료가 부족합니다."
					GlobalSystemPopup.OpenPopup(true);
					GlobalSystemPopup.SetPopup("Title_Caution", "Cont_NotEnoughMaterial", false);
					return;
				}
			}

			Request tempRequest = new Request();
			tempRequest.creature_id = _baseCreatureData.creatureId;
			tempRequest.feed_id = _selectIconPortraitId;
			if (_my_creature_material_data != null)
			{
				tempRequest.special_feed_id = _my_creature_material_data.creatureId;
			}

			// The reply goes to ResponseReinforceCreature.
			SendGameServer(C2S_Command.UPGRADE_PLUS_CREATURE, tempRequest, ResponseReinforceCreature, false);
		}

		/// <summary>
		/// Public entry for remixing a single creature, priced by the remix rate of its rarity, or
		/// by the tutorial entry while a tutorial runs. The creature is kept in _remixData so the
		/// response can remove it.
		/// </summary>
		public void ReMixCreature(CreatureData _data)
		{
			int rarity = TableCreature.GetRarity(_data.tableIndex);
			_remixData = _data;
			
			int stoneRareTable = TableCreatureMix.GetRemixResultRate(rarity);
			if (MonoSingleton<TutorialHandler>.instance.isRunTutorial)
			{
				stoneRareTable = TableCreatureMix.GetResultRate(TableInitData.GetTutorialMixNo(1));
			}
			if (!GSingleton<PurchaseManager>.instance.ReMixCreature(stoneRareTable, ResponseReMixCreature, _data))
			{
				//구매실패
				ShopPopup shopPop = (ShopPopup)PopupBase.GetPopup(PopupUINo.ShopPopup);
				shopPop.OpenPopup(ShopCategory.Charge, true);
			}
		}

		/// <summary>
		/// Applies the remix at once instead of after a delay. It stores the server gem count,
		/// plays the mix animation with the current base and sacrifice data, removes the remixed
		/// creature and adds the reward creature.
		/// </summary>
		void ResponseReMixCreature(Response msg)
		{
			CreatureData _target = _sacrificePortrait_Data;

			GSingleton<StorageUser>.instance.gem = msg.server_gem;
			_resultMsg = msg;

			MixDirectionPopup _popup = PopupBase.GetPopup(PopupUINo.MixDirectionPopup) as MixDirectionPopup;
			CreatureData createdCreature = new CreatureData(msg.rewards[0].creature);

			_popup.OpenDirection(_baseCreatureData, _target, createdCreature, false);

			if (_remixData != null)
			{
				GSingleton<StorageUser>.instance.creatureSort.Remove(GSingleton<StorageUser>.instance.GetCreatureDataAsNo(_remixData.creatureId));
				GSingleton<StorageUser>.instance.invenCreatures.Remove(_remixData.creatureId);
			}
			_remixData = null;
			
			GSingleton<StorageUser>.instance.AddCreature(_resultMsg.rewards[0].creature.creature_id,
				_resultMsg.rewards[0].creature.creature_data_id,
				_resultMsg.rewards[0].creature.level,
				_resultMsg.rewards[0].creature.exp,
				_resultMsg.rewards[0].creature.skill_level,
				_resultMsg.rewards[0].creature.plus_level,
				_resultMsg.rewards[0].creature.plus_bonus_rate,
				false,
				_resultMsg.rewards[0].creature.transcendence_level,
				_resultMsg.rewards[0].creature.transcendence_exp);


			_topUserInfo.RefreshData();
		}

		/// <summary>
		/// Plays the mix animation and schedules ResultMix after 0.5 seconds. Invoke finds the
		/// method by its string name, so renaming ResultMix breaks this call.
		/// </summary>
		void ResponseMixCreature(Response msg)
		{
			MonoSingleton<TutorialHandler>.instance.CheckNCompleteTutorial(TutorialNo.CreatureMix);

			CreatureData _target;
			if (_viewType == ViewType.Reinforce)
			{
				if (_checkReinforceUpgradeMat)
				{
					// 강화 재료가 있는 슬롯
					_target = _sacrificeCreature_B_0_Data;
				}
				else
				{
					// 강화 재료가 없는 슬롯
					_target = _sacrificeCreature_A_Data;
				}
			}
			else
			{
				// 조합 타겟
				_target = _sacrificePortrait_Data;
			}

			_resultMsg = msg;

			MixDirectionPopup _popup = PopupBase.GetPopup(PopupUINo.MixDirectionPopup) as MixDirectionPopup;
			CreatureData createdCreature = new CreatureData(msg.rewards[0].creature);

			_popup.OpenDirection(_baseCreatureData, _target, createdCreature, msg.is_recipe_creature);

			Invoke("ResultMix", .5f);
		}

		/// <summary>
		/// Removes both the base and the fed creature from the sort list and the creature
		/// collection, adds the reward creature, refreshes the inventory and takes the gold value
		/// from the server.
		/// </summary>
		void ResultMix()
		{
			if (null == _resultMsg) return;


			GSingleton<StorageUser>.instance.creatureSort.Remove(GSingleton<StorageUser>.instance.GetCreatureDataAsNo(_baseCreatureData.creatureId));
			GSingleton<StorageUser>.instance.creatureSort.Remove(GSingleton<StorageUser>.instance.GetCreatureDataAsNo(_selectIconPortraitId));
			GSingleton<StorageUser>.instance.invenCreatures.Remove(_baseCreatureData.creatureId);
			GSingleton<StorageUser>.instance.invenCreatures.Remove(_selectIconPortraitId);
			GSingleton<StorageUser>.instance.AddCreature(_resultMsg.rewards[0].creature.creature_id,
				_resultMsg.rewards[0].creature.creature_data_id,
				_resultMsg.rewards[0].creature.level,
				_resultMsg.rewards[0].creature.exp,
				_resultMsg.rewards[0].creature.skill_level,
				_resultMsg.rewards[0].creature.plus_level,
				_resultMsg.rewards[0].creature.plus_bonus_rate,
				false,
				_resultMsg.rewards[0].creature.transcendence_level,
				_resultMsg.rewards[0].creature.transcendence_exp);
			_inventory.RefreshAllDeckWithCheckState();
			_inventory.EquipSort();

			GSingleton<StorageUser>.instance.gold = _resultMsg.server_gold;
			_topUserInfo.RefreshData(ItemType.Gold);

			_resultMsg = null;
		}

		/// <summary>
		/// Success is judged by whether the server changed plusLevel. The base is cloned before the
		/// stored record for the upgraded id is overwritten, so the comparison keeps the old
		/// plusLevel even if both refer to the same record.
		/// </summary>
		private void ResponseReinforceCreature(Response msg)
		{
			MonoSingleton<TutorialHandler>.instance.CheckNCompleteTutorial(TutorialNo.CreatureReinforce);


			CreatureData _target;
			if (_viewType == ViewType.Reinforce)
			{
				if (_checkReinforceUpgradeMat)
				{
					// 강화 재료가 있는 슬롯
					_target = _sacrificeCreature_B_0_Data;
				}
				else
				{
					// 강화 재료가 없는 슬롯
					_target = _sacrificeCreature_A_Data;
				}
			}
			else
			{
				// 조합 타겟
				_target = _sacrificePortrait_Data;
			}


			_resultMsg = msg;

			CreatureData beforeCreature = _baseCreatureData.Clone();
			CreatureData afterCreature = GSingleton<StorageUser>.instance.GetCreatureDataAsNo(msg.upgrade_creature.creature_id);
			
			afterCreature.plusLevel = msg.upgrade_creature.plus_level;
			afterCreature.plusBonusRate = msg.upgrade_creature.plus_bonus_rate;
			bool isSuccess = beforeCreature.plusLevel == afterCreature.plusLevel ? false : true;

			ReinforceDirectionPopup _popup = PopupBase.GetPopup(PopupUINo.ReinforceDirectionPopup) as ReinforceDirectionPopup;
			_popup.OpenDirection(beforeCreature, _target, afterCreature, isSuccess, msg.upgrade_creature.plus_bonus_rate);

			// Invoke finds the method by name, so renaming ResultReinforce breaks this call.
			Invoke("ResultReinforce", .5f);
		}

		/// <summary>
		/// 강화완료 @ 연출 끝나고 갱신..
		/// </summary>
		void ResultReinforce()
		{
			if (null == _resultMsg) return;


			GSingleton<StorageUser>.instance.gold = _resultMsg.server_gold;


			GSingleton<StorageUser>.instance.creatureSort.Remove(GSingleton<StorageUser>.instance.GetCreatureDataAsNo(_selectIconPortraitId));
			GSingleton<StorageUser>.instance.invenCreatures.Remove(_selectIconPortraitId);
			_inventory.selectedIds.Clear();
			if (_my_creature_material_data != null)
			{
				GSingleton<StorageUser>.instance.creatureSort.Remove(GSingleton<StorageUser>.instance.GetCreatureDataAsNo(_my_creature_material_data.creatureId));
				GSingleton<StorageUser>.instance.invenCreatures.Remove(_my_creature_material_data.creatureId);
			}
			_topUserInfo.RefreshData(ItemType.Gold);
			UpdateNeedGoldWithButtonState(0);

			_basePortrait.SetPortraitFromCreatureData(_baseCreatureData, true, CreaturePopupStyle.LAYOUT_INFO);

			_rewardPortrait.ResetSlot();
			_rewardPortrait.gameObject.SetActive(false);
			UILabel cur_label = null;
			if (_checkReinforceUpgradeMat)
			{
				cur_label = _successProbabilityLabel_B;
			}
			else
			{
				cur_label = _successProbabilityLabel_A;
			}
			cur_label.text = "[b4ddff]0% [71f348](+0%)";
			_resultMsg = null;

			int cLevel = _baseCreatureData.level;
			int maxLevel = TableCreature.GetMaxLevel(_baseCreatureData.tableIndex) + _baseCreatureData.transcendenceLevel;

			// Level is shown as current over maximum, where the maximum includes transcendence;
			// level 30 with max 40 and transcendence 2 gives "30/42".
			_level.text = Util.Text.StringFormat(cLevel.ToString(), "/", maxLevel.ToString());
			_cost.text = (TableCreature.GetCost(_baseCreatureData.tableIndex)).ToString();
			_hp.text = (TableCreature.GetCreatureHP(_baseCreatureData, true, true, true)).ToString();
			_attack.text = (TableCreature.GetCreatureAttack(_baseCreatureData, true, true, true)).ToString();
			_defence.text = (TableCreature.GetCreatureDef(_baseCreatureData, true, true, true)).ToString();

			_changeLevel.text = Util.Text.StringFormat(cLevel.ToString(), "/", maxLevel.ToString());
			_changeCost.text = TableCreature.GetCost(_baseCreatureData.tableIndex).ToString();
			_changeHp.text = "[ffffff]-";
			_changeAttack.text = "[ffffff]-";
			_changeDefence.text = "[ffffff]-";

			// Each stat gets the per-level upgrade bonus times plusLevel appended; an HP bonus of
			// 12 at plus level 3 appends (+36).
			if (0 < _baseCreatureData.plusLevel)
			{
				_hp.text = Util.Text.StringFormat(_hp.text, "[bbae94](+", ((int)TableCreature.GetUpgradeHp(_baseCreatureData.tableIndex) * _baseCreatureData.plusLevel).ToString(), ")");
				_attack.text = Util.Text.StringFormat(_attack.text, "[bbae94](+", ((int)TableCreature.GetUpgradeAtk(_baseCreatureData.tableIndex) * _baseCreatureData.plusLevel).ToString(), ")");
				_defence.text = Util.Text.StringFormat(_defence.text, "[bbae94](+", ((int)TableCreature.GetUpgradeDef(_baseCreatureData.tableIndex) * _baseCreatureData.plusLevel).ToString(), ")");
			}


			if (_viewType == ViewType.Reinforce)
			{
				int index = TableFomulaReference.GetUpgradeMaterialNo(_baseCreatureData.plusLevel);
				// Cleared so the material consumed by this upgrade is not reused; the loop below
				// searches again for the new requirement.
				_my_creature_material_data = null;

				if (index != -1)
				{
					// 강화 재료가 필요하다
					_checkReinforceUpgradeMat = true;
					_A_Object.SetActive(false);
					_B_Object.SetActive(true);

					foreach (CreatureData creatureData in GSingleton<StorageUser>.instance.invenCreatures.Values)
					{
						if (creatureData.tableIndex == index && !FormationDeck.IsInMyDecks(creatureData.creatureId))
						{
							_my_creature_material_data = creatureData;
							break;
						}
					}

					if (_my_creature_material_data != null)
					{
						// 보유 크리쳐 0A
						_sacrificePortrait_B_0.ResetSlot();
						_sacrificePortrait_B_0.gameObject.SetActive(false);
						_sacrificeCreature_B_0_Data = null;

						_sacrificePortrait_B_1.ResetSlot();
						_sacrificePortrait_B_1.SetPortraitFromCreatureData(_my_creature_material_data, true, CreaturePopupStyle.LAYOUT_INFO);
						_sacrificePortrait_B_1.gameObject.SetActive(true);

						// 내 크리쳐 있으면 자동 선택
						PortraitBase portrait = _inventory.GetPortraitByCreatureId(_my_creature_material_data.creatureId);
						if (portrait != null)
						{
							portrait.SelectSlot(true);
						}
						else
						{
							_inventory.selectedIds.Add(_my_creature_material_data.creatureId);
						}
					}
					else
					{
						// 보유 크리쳐 x
						_sacrificePortrait_B_0.ResetSlot();
						_sacrificePortrait_B_0.gameObject.SetActive(false);
						_sacrificeCreature_B_0_Data = null;

						_sacrificePortrait_B_1.ResetSlot();
						_sacrificePortrait_B_1.SetPortraitFromTableIndex(index, true);
						_sacrificePortrait_B_1.gameObject.SetActive(true);

						_sacrificePortrait_B_1.EnablePortrait(false);
						_sacrificeCreature_B_1_Data = null;
					}
				}
				else
				{
					// 강화 재료가 필요하지 않다.
					_A_Object.SetActive(true);
					_B_Object.SetActive(false);

					_checkReinforceUpgradeMat = false;
					_sacrificePortrait_A.ResetSlot();
					_sacrificePortrait_A.gameObject.SetActive(false);
					_sacrificeCreature_A_Data = null;
				}
			}


			if (_my_creature_material_data != null)
			{
				// hide로 구현하겠음
				_inventory.SetHideMatId(_my_creature_material_data.creatureId);
			}


			_inventory.RefreshAllDeckWithCheckState();
			_inventory.EquipSort();
			int maxUpgradeGrade = TableCreatureUpgrade.GetMaxUpgradeTier(TableCreature.GetRarity(_baseCreatureData.tableIndex));
			// At the rarity's maximum upgrade tier the view closes through base.CloseView, which
			// skips this class's ResetSimpleInfo.
			if (_baseCreatureData.plusLevel >= maxUpgradeGrade)
			{
				base.CloseView();
				return;
			}
		}

		/// <summary>
		/// Exposes the confirm button, which serves both modes.
		/// </summary>
		public UIButton GetReinforceButton()
		{
			return _confirmButton;
		}

		/// <summary>
		/// Only the first event of the three creature types is considered. The method returns
		/// whether it covers the base creature: always for ALL_CREATURE, by elemental for
		/// CREATURE_ELEMENTAL_TYPE, or by tableIndex for SPECIFIC_CREATURE. _plusEvent keeps that
		/// event even when the result is false.
		/// </summary>
		private bool IsEnforceEvent()
		{
			_plusEvent = null;
			foreach (Response.UpgradePlusBonusEvent until in GSingleton<StorageUser>.instance.upgradePlusBonusEventList)
			{
				if (until.event_type == Response.UpgradePlusBonusEvent.EventType.ALL_CREATURE || until.event_type == Response.UpgradePlusBonusEvent.EventType.CREATURE_ELEMENTAL_TYPE || until.event_type == Response.UpgradePlusBonusEvent.EventType.SPECIFIC_CREATURE )
				{
					_plusEvent = until;
					break;
				}
			}
			
			if (_plusEvent == null)
			{
				return false;
			}

			switch (_plusEvent.event_type)
			{
				case Response.UpgradePlusBonusEvent.EventType.ALL_CREATURE:
					return true;

				case Response.UpgradePlusBonusEvent.EventType.CREATURE_ELEMENTAL_TYPE:
					foreach(int type in _plusEvent.apply_type)
					{
						if((int)_baseCreatureData.elemental == type)
						{
							return true;
						}
					}
					break;

				case Response.UpgradePlusBonusEvent.EventType.SPECIFIC_CREATURE:
					foreach (int creatureId in _plusEvent.apply_id)
					{
						if(_baseCreatureData.tableIndex == creatureId)
						{
							return true;
						}
					}
					break;
			}
			return false;
		}

		private void SetEnforceEvent()
		{
			if (_plusEvent == null)
			{
				return;
			}

			// The text entry is picked as desc[event_type - 1], so an event type of value 1 uses
			// the first key. The bonuses are shown divided by 100, for example 150 as 1.5.
			string[] desc = { "Cont_EnforceEventAllCreature", "Cont_EnforceEventElementalCreature", "Cont_EnforceEventSpecialCreature", "Cont_EnforceEventAllCreatureItem", "Cont_EnforceEventItemType", "Cont_EnforceEventSpecialItem" };

			UI.GetUIChildList<UILabel>(_enforceEvent)[(int)EnforceEventPart.Option_01].text = Localization.Get(desc[(int)_plusEvent.event_type - 1]);
			UI.GetUIChildList<UILabel>(_enforceEvent)[(int)EnforceEventPart.OptionValue_01].text = string.Format(Localization.Get("Multiple"), _plusEvent.upgrade_chance_bonus / 100.0f);
			UI.GetUIChildList<UILabel>(_enforceEvent)[(int)EnforceEventPart.OptionValue_02].text = string.Format(Localization.Get("Multiple"), _plusEvent.fail_bonus / 100.0f);
		}

		#endregion
	}
}
