/*
 * Runs a two-mode item screen for one base item at a time. In Mix mode it pairs the base with one
 * fed item and requests a mix through the purchase manager. In Reinforce mode it consumes a fed
 * item, plus a material item at some plus levels, to raise the base item's plus level.
 * OpenViewByItemData is the entry point: it stores the base item, attaches the matching inventory
 * grid through OpenView, picks layout A or B for reinforce, hides ineligible items and routes grid
 * clicks to SelectFeeder, which fills the previews, the cost and the success rate. ConfirmButton
 * validates the choice and leads, through a confirm popup or a tutorial shortcut, to DecideMix or
 * DecideReinforce. Their server replies are kept in _resultMsg and applied half a second later by
 * ResultMix or ResultReinforce, while _viewType and _checkReinforceUpgradeMat decide which widget
 * set each method touches.
 */
namespace Creatures {
    using System;
    using UnityEngine;
    using creatures;
    using System.Collections.Generic;

    /// <summary>
    /// GetPart, AddAttachUI, SendGameServer and _topUserInfo are not declared here, so they come
    /// from ContentsViewBase. All per-item state lives in the fields below and is replaced on each
    /// OpenViewByItemData call.
    /// </summary>
    public class ItemMixAndReinforceView : ContentsViewBase {

        //--------------------------------------------------------------------------------------------------
		// Enums

		private enum Parts
		{
			/// <summary>
			/// GetPart looks widgets up by these values, so changing a number changes which prefab
			/// widget is fetched. RewardStone is used only in Mix mode; the Rainforce,
			/// RewardPortrait, ItemValues and EnforceEvent parts are used only in Reinforce mode.
			/// </summary>
			BasePortrait = 1,
			SacrificePortrait = 2,
            InventoryPos = 3,
			NeedGold = 4,
            DoneButton = 5,
            TopInfoLabel = 6,
			BottomInfoLabel = 7,
			RewardLabel = 8,
            InfoLabel = 9,
            Rainforce_A = 10,
            Rainforce_B = 11,
            RewardStone = 20,
            RewardPortrait = 30,
            SuccessProBability = 31,
            ItemValues = 32,
            EnforceEvent = 40,
            NoData = 99,
		}

        /// <summary>
        /// Stored by OpenViewByItemData. It selects which widgets OnInitialize builds and which
        /// branch nearly every method below takes.
        /// </summary>
        public enum ViewType
        {
            Mix = 1,
            Reinforce = 2,
        }

		private enum ServParts
		{
            /// <summary>
            /// These are positions within UI.GetUIChildList results for the A or B container.
            /// Repeated numbers do not clash because each container, and each component type
            /// (Transform or UILabel), yields its own list. For example, InfoLabel 2 and
            /// SuccessProBability_B 3 index the B container's label list, while
            /// SacrificePortrait_B_0 0 indexes its transform list.
            /// </summary>
            SacrificePortrait_A = 0,
            SuccessProBability_A = 1,
            SacrificePortrait_B_0 = 0,
            SacrificePortrait_B_1 = 1,
            SuccessProBability_B = 3,
            InfoLabel = 2,
		}

        private enum EnforceEventPart
        {
            /// <summary>
            /// These are indexes into the label children of the enforce event panel, used by
            /// SetEnforceEvent.
            /// </summary>
            Option_01 = 0,
            OptionValue_01 = 1,
            Option_02 = 2,
            OptionValue_02 = 3,
        }

        private enum ItemValueParts
        {
            /// <summary>
            /// These are indexes into the label children of the ItemValues object. The after-change
            /// labels sit at 11 and 12, so that object must yield at least 13 labels.
            /// </summary>
            OptionType = 0,
            Level = 1,
            OptionCost = 2,

            ChangeLevel = 11,
            ChangeOptionCost = 12,
        }

		//--------------------------------------------------------------------------------------------------
		// Variables
        private ViewType _viewType;
		/// <summary>
		/// Created in OnInitialize for both modes and redrawn from _baseItemData after each
		/// reinforce.
		/// </summary>
		private ItemPortrait _basePortrait;
        /// <summary>
        /// Holds the item being mixed or reinforced. ResetSimpleInfo sets it to null, and OpenView,
        /// SelectFeeder, UpdateNeedGold and the Decide methods all read its type or table index, so
        /// they need a fresh OpenViewByItemData first.
        /// </summary>
        private ItemData _baseItemData;
        /// <summary>
        /// Attached in OpenView as the grid for the base item's type. Its selectedIds list mirrors
        /// which portraits are marked as chosen.
        /// </summary>
        private ItemInventory _inventory;
		private UILabel _needGold;
		private UIButton _confirmButton;

		private UILabel _topInfoLabel;
		private UILabel _bottomInfoLabel;
		private UILabel _rewardLabel;

		private UILabel _infoLabel;

		private UISprite _rewardStone;
		private ItemPortrait _rewardPortrait;


        private GameObject _enforceEvent = null;
        /// <summary>
        /// Filled by IsEnforceEvent and read by SetEnforceEvent and the success-rate calculation in
        /// SelectFeeder.
        /// </summary>
        private Response.UpgradePlusBonusEvent _plusEvent = null;

        private GameObject _itemValues = null;

        private UILabel _optionType;
        private UILabel _level;
        private UILabel _optionCost;

        private UILabel _changeLevel;
        private UILabel _changeOptionCost;

		/// <summary>
		/// Holds the last cost computed by UpdateNeedGold. ConfirmButton compares it with the
		/// user's gold, and CheckConfirmPopup displays it.
		/// </summary>
		private int _needGoldAmount;

        /// <summary>
        /// Passes the server reply from a Response handler to the matching delayed Result method.
        /// It is nulled once applied, so a second delayed call does nothing.
        /// </summary>
        private Response _resultMsg;
        /// <summary>
        /// Holds the item id of the chosen fed item, or -1 when none is chosen. SelectFeeder sets
        /// and clears it, DecideReinforce sends it as feed_id, and the Result methods remove that
        /// item from the inventory.
        /// </summary>
        private int _selectPortraitId = -1;


        // 강화
        // 재료 재물
        private ItemPortrait _sacrificePortrait;
        /// <summary>
        /// In Mix mode, this is the fed item chosen in the grid. ConfirmButton requires it before a
        /// mix can start.
        /// </summary>
        private ItemData _sacrificePortrait_Data;

        // 재등급 식별
        private bool _checkReinforceUpgradeMat = false;

        //A
        private ItemPortrait _sacrificePortrait_A;
        /// <summary>
        /// In reinforce layout A, used when the plus level needs no extra material, this is the
        /// single fed item.
        /// </summary>
        private ItemData _sacrificeItem_A_Data;
        private UILabel _successProbabilityLabel_A;
        private UILabel _infoLabelA;

        // B
        private ItemPortrait _sacrificePortrait_B_0;
        /// <summary>
        /// In reinforce layout B, this is the fed item chosen in the grid. Slot B_1 shows the
        /// automatically found material instead.
        /// </summary>
        private ItemData _sacrificeItem_B_0_Data;
        private ItemPortrait _sacrificePortrait_B_1;
        private ItemData _sacrificeCreature_B_1_Data;
        private UILabel _successProbabilityLabel_B;
        private UILabel _infoLabelB;

        /// <summary>
        /// These are the two reinforce layout containers. Only one is active at a time: B when a
        /// material table id exists for the current plus level, A otherwise.
        /// </summary>
        private GameObject _A_Object;
        private GameObject _B_Object;

        /// <summary>
        /// Holds the first unequipped inventory item whose table index equals the required material
        /// id. It is null when no material is needed or none is owned. It is sent as
        /// special_feed_id and removed locally after reinforcing.
        /// </summary>
        private ItemData _my_item_material_data;
        /// <summary>
        /// Shown when the filtered grid has no item ids.
        /// </summary>
        private GameObject _noDataGObject;

        /// <summary>
        /// Holds the item passed to ReMixCreature until its reply arrives.
        /// </summary>
        private ItemData _remixData;

		//--------------------------------------------------------------------------------------------------
		// 생성 및 삭제
        public void OpenViewByItemData(ItemData data, ViewType viewType)
        {
            // The mode is stored first because ResetSimpleInfo, called below, branches on it.
            _viewType = viewType;

            // Assigned before OpenView because OpenView switches on the item type to choose which
            // inventory grid to attach.
            _baseItemData = data;

            OpenView();

            ResetSimpleInfo();
            // ResetSimpleInfo sets _baseItemData to null, so it is assigned again straight after.
            _baseItemData = data;

            _basePortrait.SetPortraitFromItemData(_baseItemData, true, ItemPopupStyle.INFO, ITEMPOPUP_SIMPLEINFO_TYPE.INFO);

            // Both mode cases below assign the ids to hide. The list is turned into an array for
            // SetInvenType after the switch.
            List<int> _hideItemList = null;

            switch (_viewType)
            {
            case ViewType.Mix:
                    {
                        // Mix mode filters the candidates relative to the base item. It hides the
                        // Upgrade, Equipped, NotMaxLevel, NotMaxReinforce, DifferentRarity,
                        // MaterialCreature and Lock categories.
                        _hideItemList = _inventory.GetHideItemIds(data.itemId,
                                                                  new InvenHideType[] { InvenHideType.Upgrade, 
                                                                                        InvenHideType.Equipped, 
                                                                                        InvenHideType.NotMaxLevel, 
                                                                                        InvenHideType.NotMaxReinforce, 
                                                                                        InvenHideType.DifferentRarity, 
                                                                                        InvenHideType.MaterialCreature,
                                                                                        InvenHideType.Lock});
                    }
                break;
            case ViewType.Reinforce:
                    {
                        // Cleared so that a material found for a previously opened item does not
                        // carry over to this one.
                        _my_item_material_data = null;

                        int materialItemTableId = -1;

                        // The required material depends on item type and current plus level. The
                        // value stays -1 when the type has no case here or the table returns -1,
                        // and -1 selects the single-feed layout A.
                        switch (_baseItemData.type)
                        {
                        case CreatureItemType.Weapon:
                            materialItemTableId = TableCreatureItemUpgradeFormula.GetWeaponMaterialID(_baseItemData.plusLevel);
                            break;
                        case CreatureItemType.Protection:
                            materialItemTableId = TableCreatureItemUpgradeFormula.GetProtectionMaterialID(_baseItemData.plusLevel);
                            break;
                        case CreatureItemType.Accessory:
                            materialItemTableId = TableCreatureItemUpgradeFormula.GetAccessoryMaterialID(_baseItemData.plusLevel);
                            break;
                        case CreatureItemType.Rune:
                            materialItemTableId = TableCreatureItemUpgradeFormula.GetRuneMaterialID(_baseItemData.plusLevel);
                            break;
                        }

                        // UI 변경
                        if (materialItemTableId != -1)
                        {
                            // Layout B has one slot for the fed item picked from the grid (B_0)
                            // and one slot for the required material (B_1).
                            _checkReinforceUpgradeMat = true;

                            _A_Object.SetActive(false);
                            _B_Object.SetActive(true);

                            // The new dictionary is only a fallback for a type outside the four
                            // cases. Otherwise it is replaced by the user's inventory dictionary
                            // for the matching type.
                            Dictionary<int, ItemData> checkDataDic = new Dictionary<int, ItemData>();

                            switch (_baseItemData.type)
                            {
                            case CreatureItemType.Weapon:
                                checkDataDic = GSingleton<StorageUser>.instance.invenItemWeapon;
                                break;
                            case CreatureItemType.Protection:
                                checkDataDic = GSingleton<StorageUser>.instance.invenItemProtection;
                                break;
                            case CreatureItemType.Accessory:
                                checkDataDic = GSingleton<StorageUser>.instance.invenItemAccessory;
                                break;
                            case CreatureItemType.Rune:
                                checkDataDic = GSingleton<StorageUser>.instance.invenItemRune;
                                break;
                            }

                            // Takes the first item with the material table index that is not in
                            // itemEquipList. If two such items exist, dictionary enumeration order
                            // decides which one is picked.
                            foreach (ItemData _checkData in checkDataDic.Values)
                            {
                                if (_checkData.tableIndex == materialItemTableId)
                                {
                                    if (!GSingleton<StorageUser>.instance.itemEquipList.Contains(_checkData.itemId))
                                    {
                                        _my_item_material_data = _checkData;
                                        break;
                                    }
                                }
                            }

                            if (_my_item_material_data != null)
                            {
                                // Slot B_1 shows the owned material item itself; the user does not
                                // choose it.
                                _sacrificePortrait_B_1.ResetSlot();
                                _sacrificePortrait_B_1.SetPortraitFromItemData(_my_item_material_data, true, ItemPopupStyle.INFO, ITEMPOPUP_SIMPLEINFO_TYPE.INFO);
                                _sacrificePortrait_B_1.gameObject.SetActive(true);

                                // The material is marked as selected in the grid when its portrait
                                // exists. Otherwise its id is recorded directly in selectedIds.
                                ItemPortraitBase basicPortrait = _inventory.GetPortraitByItemId(_my_item_material_data.itemId);

                                if (basicPortrait != null)
                                {
                                    basicPortrait.SelectSlot(true);
                                }
                                else
                                {
                                    _inventory.selectedIds.Add(_my_item_material_data.itemId);
                                }
                            }
                            else
                            {
                                // With no owned material, slot B_1 shows the required item from
                                // its table index and is disabled. DecideReinforce later stops
                                // with a not-enough-material popup in this case.
                                _sacrificePortrait_B_1.ResetSlot();
                                _sacrificePortrait_B_1.SetPortraitFromTableIndex(materialItemTableId, true, -1, 0, 0, 0, 0);
                                _sacrificePortrait_B_1.gameObject.SetActive(true);
                                _sacrificePortrait_B_1.EnablePortrait(false);
                            }
                        }
                        else
                        {
                            // Layout A is used when no material is needed. The flag set here
                            // drives every later choice between the A and B widgets.
                            _A_Object.SetActive(true);
                            _B_Object.SetActive(false);
                            _checkReinforceUpgradeMat = false;
                        }

                        if (_my_item_material_data != null)
                        {
                            // The automatically found material's id is handed to the inventory
                            // before the hide list is built and applied.
                            _inventory.SetHideMatId(_my_item_material_data.itemId);
                        }

                        // Reinforce hides only items in the Upgrade, Equipped and Lock categories,
                        // so items of other rarities or levels remain candidates.
                        _hideItemList = _inventory.GetHideItemIds(data.itemId,
                                                                  new InvenHideType[] { InvenHideType.Upgrade, InvenHideType.Equipped, InvenHideType.Lock });

                        
                        // The current and after-change columns start with the same level and
                        // option value. For example, level 7 with max 30 gives "7/30" in both
                        // level labels. SelectFeeder later overwrites _changeOptionCost with the
                        // projected value.
                        int level = _baseItemData.level;
                        int maxLevel = TableCreatureItem.GetItemMaxLevel(_baseItemData.tableIndex);

                        _level.text = Util.Text.StringFormat(level.ToString(),
                                                             "/",
                                                             maxLevel.ToString());

                        _optionType.text = Util.GameContents.GetItemAbilityTypeName(_baseItemData.ItemBasicOptioin.type);
                        _optionCost.text = _baseItemData.ItemBasicOptioin.GetOpitonValue(_baseItemData.ItemBasicOptioin.type).ToString();

                        _changeLevel.text = Util.Text.StringFormat(level.ToString(),
                                                                   "/",
                                                                   maxLevel.ToString());

                        _changeOptionCost.text = _baseItemData.ItemBasicOptioin.GetOpitonValue(_baseItemData.ItemBasicOptioin.type).ToString();

                        // IsEnforceEvent must run before SetEnforceEvent because it fills
                        // _plusEvent, which SetEnforceEvent reads.
                        if (IsEnforceEvent())
                        {
                            _enforceEvent.SetActive(true);
                            SetEnforceEvent();
                        }
                        else
                        {
                            _enforceEvent.SetActive(false);
                        }
                    }
                break;
            }

            // Applies the hide list to the grid, refreshes it and resets its position. From here
            // on, grid clicks call SelectFeeder.
            _inventory.SetInvenType(true, _hideItemList.ToArray());
            _inventory.RefreshAllDeckWithCheckState();
            _inventory.ResetPosition();
            _inventory.SetPortraitFunc(SelectFeeder);

            // The material selection is applied again now that the grid has been configured and
            // refreshed, because its portrait may only be found at this point.
            if (_my_item_material_data != null)
            {
                ItemPortraitBase basicPortrait = _inventory.GetPortraitByItemId(_my_item_material_data.itemId);

                if (basicPortrait != null)
                {
                    basicPortrait.SelectSlot(true);
                }
                else
                {
                    _inventory.selectedIds.Add(_my_item_material_data.itemId);
                }
            }

            // The no-data placeholder is toggled by whether any ids remain in the grid after
            // filtering.
            if (_inventory.invenIds.Count == 0)
            {
                _noDataGObject.SetActive(true);
            }
            else
            {
                _noDataGObject.SetActive(false);
            }
        }

		/// <summary>
		/// Reads _viewType, so only the widget set for the mode stored before this runs is created.
		/// Fields belonging to the other mode stay null, which is why later methods guard their
		/// widget access with _viewType.
		/// </summary>
		public override void OnInitialize()
		{
			var itemPortrait = GetPart<Transform>( Parts.BasePortrait );
			// Each portrait slot is an ItemPortrait prefab instantiated under the transform of its
			// part.
			_basePortrait = ResourceLoader.CreatePrefab( "UI/", "ItemPortrait.prefab", itemPortrait ).GetComponent<ItemPortrait>();

			_needGold = GetPart<UILabel>( Parts.NeedGold );
            _confirmButton = GetPart<UIButton>( Parts.DoneButton );
            // Confirm clicks go to ConfirmButton through the NGUI onClick delegate list.
            EventDelegate.Add( _confirmButton.onClick, ConfirmButton );

            _topInfoLabel = GetPart<UILabel>(Parts.TopInfoLabel);
            _bottomInfoLabel = GetPart<UILabel>(Parts.BottomInfoLabel);
            _rewardLabel = GetPart<UILabel>(Parts.RewardLabel);

            if (_viewType == ViewType.Mix)
            {
                _rewardStone = GetPart<UISprite>(Parts.RewardStone);

                _infoLabel = GetPart<UILabel>(Parts.InfoLabel);

                var _sacrificePortraitTransform = GetPart<Transform>(Parts.SacrificePortrait);
                _sacrificePortrait = ResourceLoader.CreatePrefab("UI/", "ItemPortrait.prefab", _sacrificePortraitTransform).GetComponent<ItemPortrait>();
                _sacrificePortrait.gameObject.SetActive(false);
            }
            else if (_viewType == ViewType.Reinforce)
            {
                _A_Object = GetPart<GameObject>(Parts.Rainforce_A);
                _A_Object.SetActive(false);

                _B_Object = GetPart<GameObject>(Parts.Rainforce_B);
                _B_Object.SetActive(false);


                // Both B slots are prefab portraits placed under the first two transforms of the B
                // container, and they start hidden.
                var _sacrificePortrait_B_0_Transform = UI.GetUIChildList<Transform>(_B_Object)[(int)ServParts.SacrificePortrait_B_0];
                _sacrificePortrait_B_0 = ResourceLoader.CreatePrefab("UI/", "ItemPortrait.prefab", _sacrificePortrait_B_0_Transform).GetComponent<ItemPortrait>();
                _sacrificePortrait_B_0.gameObject.SetActive(false);

                var _sacrificePortrait_B_1_Transform = UI.GetUIChildList<Transform>(_B_Object)[(int)ServParts.SacrificePortrait_B_1];
                _sacrificePortrait_B_1 = ResourceLoader.CreatePrefab("UI/", "ItemPortrait.prefab", _sacrificePortrait_B_1_Transform).GetComponent<ItemPortrait>();
                _sacrificePortrait_B_1.gameObject.SetActive(false);

                _infoLabelB = UI.GetUIChildList<UILabel>(_B_Object)[(int)ServParts.InfoLabel];
                _successProbabilityLabel_B = UI.GetUIChildList<UILabel>(_B_Object)[(int)ServParts.SuccessProBability_B];

                // Layout A has a single feed slot under the first transform of the A container.
                var _sacrificePortrait_A_Transform = UI.GetUIChildList<Transform>(_A_Object)[(int)ServParts.SacrificePortrait_A];
                _sacrificePortrait_A = ResourceLoader.CreatePrefab("UI/", "ItemPortrait.prefab", _sacrificePortrait_A_Transform).GetComponent<ItemPortrait>();
                _sacrificePortrait_A.gameObject.SetActive(false);

                _infoLabelA = UI.GetUIChildList<UILabel>(_A_Object)[(int)ServParts.InfoLabel];
                _successProbabilityLabel_A = UI.GetUIChildList<UILabel>(_A_Object)[(int)ServParts.SuccessProBability_A];


                itemPortrait = GetPart<Transform>(Parts.RewardPortrait);
                _rewardPortrait = ResourceLoader.CreatePrefab("UI/", "ItemPortrait.prefab", itemPortrait).GetComponent<ItemPortrait>();
                _rewardPortrait.gameObject.SetActive(false);

                _enforceEvent = GetPart<GameObject>(Parts.EnforceEvent);
                _enforceEvent.SetActive(false);

                // Both probability labels start at zero percent text written with NGUI colour
                // tags. The same text is restored after each reset and after each reinforce.
                _successProbabilityLabel_A.text = "[b4ddff]0% [71f348](+0%)";
                _successProbabilityLabel_B.text = "[b4ddff]0% [71f348](+0%)";

                _itemValues = GetPart<GameObject>(Parts.ItemValues);

                _optionType = UI.GetUIChildList<UILabel>(_itemValues)[(int)ItemValueParts.OptionType];
                _level = UI.GetUIChildList<UILabel>(_itemValues)[(int)ItemValueParts.Level];
                _optionCost = UI.GetUIChildList<UILabel>(_itemValues)[(int)ItemValueParts.OptionCost];

                _changeLevel = UI.GetUIChildList<UILabel>(_itemValues)[(int)ItemValueParts.ChangeLevel];
                _changeOptionCost = UI.GetUIChildList<UILabel>(_itemValues)[(int)ItemValueParts.ChangeOptionCost];
            }

            // The no-data placeholder exists in both modes and starts hidden.
            _noDataGObject = GetPart<GameObject>(Parts.NoData);
            _noDataGObject.SetActive(false);
		}

        public ItemData baseItemData
        {
            get
            {
                return _baseItemData;
            }
        }

        public ItemInventory inventory
        {
            get
            {
                return _inventory;
            }
        }

        public UIButton confirmButton
        {
            get
            {
                return _confirmButton;
            }
        }
        /// <summary>
        /// Although the name says Creature, this property reads and writes the Mix mode fed item
        /// field.
        /// </summary>
        public ItemData sacrificeCreature_Data
        {
            get { return _sacrificePortrait_Data; }
            set { _sacrificePortrait_Data = value; }
        }

        public ItemData sacrificeCreature_A_Data
        {
            get { return _sacrificeItem_A_Data; }
            set { _sacrificeItem_A_Data = value; }
        }

        public ItemData sacrificeCreature_B_0_Data
        {
            get { return _sacrificeItem_B_0_Data; }
            set { _sacrificeItem_B_0_Data = value; }
        }

        public ItemData sacrificeCreature_B_1_Data
        {
            get { return _sacrificeCreature_B_1_Data; }
            set { _sacrificeCreature_B_1_Data = value; }
        }

		/// <summary>
		/// Requires _baseItemData, because the attached grid is chosen by its item type. Each of
		/// the four types attaches its own inventory UI under InventoryPos and sets the matching
		/// inventoryType.
		/// </summary>
		public override void OpenView()
		{
			base.OpenView();

            switch (_baseItemData.type)
            {
            case CreatureItemType.Weapon:
                _inventory = (ItemInventory)AddAttachUI(AttachUINo.ItemWeaponInventory, GetPart<Transform>(Parts.InventoryPos));
                _inventory.inventoryType = InventoryType.WeaponInv;
                break;
            case CreatureItemType.Protection:
                _inventory = (ItemInventory)AddAttachUI(AttachUINo.ItemProtectionInventory, GetPart<Transform>(Parts.InventoryPos));
                _inventory.inventoryType = InventoryType.ProtectionInv;
                break;
            case CreatureItemType.Accessory:
                _inventory = (ItemInventory)AddAttachUI(AttachUINo.ItemAccessoryInventory, GetPart<Transform>(Parts.InventoryPos));
                _inventory.inventoryType = InventoryType.AccessoryInv;
                break;
            case CreatureItemType.Rune:
                _inventory = (ItemInventory)AddAttachUI(AttachUINo.ItemRuneInventory, GetPart<Transform>(Parts.InventoryPos));
                _inventory.inventoryType = InventoryType.RuneInv;
                break;
            }

            // Refreshes the grid and resets its position right after attaching it, before
            // OpenViewByItemData applies the hide list.
            _inventory.RefreshAllDeckWithCheckState();
            _inventory.ResetPosition();
		}

        public override void CloseView()
        {
            // ResetSimpleInfo runs after the base close and clears the base item, the gold label
            // and the feed slots of the current layout.
            base.CloseView();

            ResetSimpleInfo();
        }

        #region 상태에 따른 초기화 및 정보 갱신
        /// <summary>
        /// Clears the base item and shows zero gold. In Reinforce mode, only the feed slots of the
        /// layout chosen by _checkReinforceUpgradeMat are emptied: B_0 and B_1 when a material is
        /// needed, A otherwise. Mix mode clears its single slot and shows the stone icon for rarity
        /// 1.
        /// </summary>
        public void ResetSimpleInfo()
		{
            _basePortrait.ResetSlot();
            _baseItemData = null;
            UpdateNeedGoldWithButtonState(0);

            if (_viewType == ViewType.Reinforce)
            {
                if (_checkReinforceUpgradeMat)
                {
                    _sacrificePortrait_B_0.ResetSlot();
                    _sacrificePortrait_B_0.gameObject.SetActive(false);
                    _sacrificeItem_B_0_Data = null;

                    _sacrificePortrait_B_1.ResetSlot();
                    _sacrificePortrait_B_1.gameObject.SetActive(false);
                    _sacrificeCreature_B_1_Data = null;
                }
                else
                {
                    _sacrificePortrait_A.ResetSlot();
                    _sacrificePortrait_A.gameObject.SetActive(false);
                    _sacrificeItem_A_Data = null;
                }

                _rewardPortrait.ResetSlot();
                _rewardPortrait.gameObject.SetActive(false);

                UILabel _label = null;

                if (_checkReinforceUpgradeMat)
                {
                    _label = _successProbabilityLabel_B;
                }
                else
                {
                    _label = _successProbabilityLabel_A;
                }

                // The label is picked by the same flag, so only the visible layout's probability
                // text returns to zero.
                _label.text = "[b4ddff]0% [71f348](+0%)";
            }
            else if (_viewType == ViewType.Mix)
            {
                _sacrificePortrait.ResetSlot();
                _sacrificePortrait.gameObject.SetActive(false);

                _sacrificePortrait_Data = null;

                _rewardStone.spriteName = TableCreatureMix.GetCreatureStoneIconName(1);
            }
		}

		/// <summary>
		/// Handles clicks on the grid. A click on a new item replaces any earlier feed and
		/// recomputes the gold, previews and success rate. A click on the already chosen item
		/// clears the feed and its previews instead.
		/// </summary>
		private void SelectFeeder()
		{
            if (null == ItemPortraitBase.current)
            {
                return;
            }

            // The check relies on CardStatus order: UnSelectable and every state after it ignore
            // the click.
            if (ItemPortraitBase.current.state >= ItemPortraitBase.CardStatus.UnSelectable)
            {
                return;
            }

            ItemPortraitBase basicPortrait = _inventory.GetPortraitByItemId(_selectPortraitId);

            // 선택한 포트레이트가 있을경우..
            if (0 < _selectPortraitId)
            {
                if (null != basicPortrait)
                {
                    basicPortrait.SelectSlot(false);
                    // The whole selectedIds list is emptied, not only the previous feed's id.
                    _inventory.selectedIds.Clear();
                }

                // 같은 슬롯을 다시 선택한 경우
                if (_selectPortraitId == ItemPortraitBase.current.itemId)
                {
                    // Selecting the same item again acts as a toggle: the cost goes back to zero
                    // and _selectPortraitId back to -1.
                    UpdateNeedGoldWithButtonState(0);
                    _selectPortraitId = -1;

                    if (_viewType == ViewType.Reinforce)
                    {
                        if (_checkReinforceUpgradeMat)
                        {
                            _sacrificePortrait_B_0.ResetSlot();
                            _sacrificePortrait_B_0.gameObject.SetActive(false);
                            _sacrificeItem_B_0_Data = null;
                        }
                        else
                        {
                            _sacrificePortrait_A.ResetSlot();
                            _sacrificePortrait_A.gameObject.SetActive(false);
                            _sacrificeItem_A_Data = null;
                        }

                        _rewardPortrait.ResetSlot();
                        _rewardPortrait.gameObject.SetActive(false);

                        UILabel _label = null;

                        if (_checkReinforceUpgradeMat)
                        {
                            _label = _successProbabilityLabel_B;
                        }
                        else
                        {
                            _label = _successProbabilityLabel_A;
                        }

                        _label.text = "[b4ddff]0% [71f348](+0%)";
                        // The after-change option value returns to the base item's current value,
                        // because no feed remains.
                        _changeOptionCost.text = _baseItemData.ItemBasicOptioin.GetOpitonValue(_baseItemData.ItemBasicOptioin.type).ToString();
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

            // The clicked item is read from the user's inventory for the base item's type. That
            // dictionary's indexer needs the clicked id to be present.
            ItemData dataForCheckEquip = null;
            
            switch (_baseItemData.type)
            {
            case CreatureItemType.Weapon:
                dataForCheckEquip = GSingleton<StorageUser>.instance.invenItemWeapon[ItemPortraitBase.current.itemId];
                break;
            case CreatureItemType.Protection:
                dataForCheckEquip = GSingleton<StorageUser>.instance.invenItemProtection[ItemPortraitBase.current.itemId];
                break;
            case CreatureItemType.Accessory:
                dataForCheckEquip = GSingleton<StorageUser>.instance.invenItemAccessory[ItemPortraitBase.current.itemId];
                break;
            case CreatureItemType.Rune:
                dataForCheckEquip = GSingleton<StorageUser>.instance.invenItemRune[ItemPortraitBase.current.itemId];
                break;
            }

            ItemData _useData = null;
            ItemPortrait _usePortrait = null;

            // Reinforce mode writes the feed into slot B_0 when a material is needed and into slot
            // A otherwise. Mix mode uses its single slot.
            if (_viewType == ViewType.Reinforce)
            {
                if (_checkReinforceUpgradeMat)
                {
                    _sacrificeItem_B_0_Data = dataForCheckEquip;
                    _sacrificePortrait_B_0.SetPortraitFromItemData(_sacrificeItem_B_0_Data, true, ItemPopupStyle.INFO, ITEMPOPUP_SIMPLEINFO_TYPE.INFO);
                    _sacrificePortrait_B_0.gameObject.SetActive(true);
                }
                else
                {
                    _sacrificeItem_A_Data = dataForCheckEquip;
                    _sacrificePortrait_A.SetPortraitFromItemData(_sacrificeItem_A_Data, true, ItemPopupStyle.INFO, ITEMPOPUP_SIMPLEINFO_TYPE.INFO);
                    _sacrificePortrait_A.gameObject.SetActive(true);
                }

                if (_checkReinforceUpgradeMat)
                {
                    _useData = _sacrificeItem_B_0_Data;
                    _usePortrait = _sacrificePortrait_B_0;
                }
                else
                {
                    _useData = _sacrificeItem_A_Data;
                    _usePortrait = _sacrificePortrait_A;
                }
            }
            else
            {
                _sacrificePortrait_Data = dataForCheckEquip;
                _sacrificePortrait.SetPortraitFromItemData(_sacrificeItem_A_Data, true, ItemPopupStyle.INFO, ITEMPOPUP_SIMPLEINFO_TYPE.INFO);
                _sacrificePortrait.gameObject.SetActive(true);

                _useData = _sacrificePortrait_Data;
                _usePortrait = _sacrificePortrait;
            }

            // Whichever slot was chosen, its portrait is set again from the clicked item's data
            // and shown.
            _useData = dataForCheckEquip;
            _usePortrait.SetPortraitFromItemData(_useData, true, ItemPopupStyle.INFO, ITEMPOPUP_SIMPLEINFO_TYPE.INFO);
            _usePortrait.gameObject.SetActive(true);

            // The clicked item becomes the new feed and the only id in selectedIds.
            _selectPortraitId = ItemPortraitBase.current.itemId;
            basicPortrait = ItemPortraitBase.current;

            _inventory.selectedIds.Clear();
            _inventory.selectedIds.Add(_selectPortraitId);

            basicPortrait.SelectSlot(true);

            // The cost does not depend on which feed is chosen; it depends only on the base item
            // and the mode.
            UpdateNeedGold();

            if (_viewType == ViewType.Reinforce)
            {
                // The result preview is a copy of the base item with plusLevel one higher, shown
                // in the reward portrait. The base item itself is not changed.
                ItemData rewardPortraitdata = _baseItemData.Clone();
                rewardPortraitdata.plusLevel++;

                // The projected option value is the current value plus the table's upgrade value
                // for the item's table index, prefixed with a colour tag. For example, 120 plus 15
                // gives 135.
                _changeOptionCost.text = Util.Text.StringFormat("[b4fe90]",
				                                                (_baseItemData.ItemBasicOptioin.GetOpitonValue(_baseItemData.ItemBasicOptioin.type) + TableCreatureItem.GetItemUpgradeValue(rewardPortraitdata.tableIndex)).ToString());

                int percentColor = 0;

                // When the feed has no correction rate, the rate comes from the rarity table at
                // order (feed rarity − 1) and is scaled by the multiplier for the type and plus
                // level. For example, a table rate of 5000 with multiplier 1.5 gives 5000/100*1.5
                // = 75, truncated to an int.
                if (TableCreatureItem.GetItemUpgradeCorrectionRate(_useData.tableIndex) == 0)
                {
                    // The value stays -1 only for an item type outside the four cases.
                    float multiValue = -1f;

                    switch (_baseItemData.type)
                    {
                    case CreatureItemType.Weapon:
                        multiValue = TableCreatureItemUpgradeFormula.GetWeaponItemUpgradeMulti(_baseItemData.plusLevel);
                        break;
                    case CreatureItemType.Protection:
                        multiValue = TableCreatureItemUpgradeFormula.GetProtectionItemUpgradeMulti(_baseItemData.plusLevel);
                        break;
                    case CreatureItemType.Accessory:
                        multiValue = TableCreatureItemUpgradeFormula.GetAccessoryItemUpgradeMulti(_baseItemData.plusLevel);
                        break;
                    case CreatureItemType.Rune:
                        multiValue = TableCreatureItemUpgradeFormula.GetRuneItemUpgradeMulti(_baseItemData.plusLevel);
                        break;
                    }

                    percentColor = (int)(TableCreatureItemUpgrade.GetUpgradeItemRateByOrder(TableCreatureItem.GetItemRarity(_baseItemData.tableIndex), 
                                                                                            TableCreatureItem.GetItemRarity(_useData.tableIndex) - 1) / 100 * multiValue);
                }
                else
                {
                    // Otherwise the feed's correction rate is used directly, in hundredths with
                    // integer division. For example, 7550 gives 75.
                    percentColor = TableCreatureItem.GetItemUpgradeCorrectionRate(_useData.tableIndex) / 100;
                }

                // The bracketed bonus comes from the stored plusBonusRate in hundredths. For
                // example, 250 gives 2, and zero or negative values give 0.
                int upgradePlus = _baseItemData.plusBonusRate > 0 ? _baseItemData.plusBonusRate / 100 : 0;

                if (IsEnforceEvent())
                {
                    // An active event scales the base rate by upgrade_chance_bonus/100 and
                    // truncates. For example, 60 with a bonus of 150 gives 90.
                    percentColor = (int)(percentColor * (_plusEvent.upgrade_chance_bonus / 100.0f));
                }

                // 동맹 어시스트 스킬
                if (0 < GSingleton<StorageUser>.instance.guildId)
                {
                    foreach (int index in GSingleton<StorageUser>.instance.guildData.guildAbilityList.Keys)
                    {
                        if (TableGuildAbility.GetAbilityType(index) == GuildAbilityType.ConvenienceAbility &&
                            TableGuildAssistAbility.GetSkillSecondaryType(TableGuildAbility.GetGuildAbilityIndex(index)) == SubAbilityType.EnforceRateRatio)
                        {
                            upgradePlus += Mathf.FloorToInt(Util.GameContents.GetGuildAssistAbilityRatio(TableGuildAbility.GetGuildAbilityIndex(index),
                                                                                                         GSingleton<StorageUser>.instance.guildData.guildAbilityList[index]));
                            break;
                        }
                    }
                }

                // The cap is applied after the event multiplier, so 80 × 1.5 = 120 is shown as
                // 100.
                if (percentColor > 100)
                {
                    percentColor = 100;
                }

                // A feed with the same table index as the base item always shows 100, whatever was
                // computed above.
                if (_baseItemData.tableIndex == _useData.tableIndex)
                {
                    percentColor = 100;
                }

                UILabel _label = null;

                if (_checkReinforceUpgradeMat)
                {
                    _label = _successProbabilityLabel_B;
                }
                else
                {
                    _label = _successProbabilityLabel_A;
                }

                // For example, a rate of 75 and a bonus of 2 produce "75% (+2%)", with colour tags
                // around each part.
                _label.text = Util.Text.StringFormat("[b4ddff]",
				                                     percentColor.ToString(),
				                                     "% [71f348](+",
				                                     upgradePlus.ToString(),
				                                     "%)");

                _rewardPortrait.SetPortraitFromItemData(rewardPortraitdata, true, ItemPopupStyle.INFO, ITEMPOPUP_SIMPLEINFO_TYPE.INFO);
                _rewardPortrait.gameObject.SetActive(true);
            }
            else if (_viewType == ViewType.Mix)
            {
                // In Mix mode, choosing a feed only changes the stone icon to the one for the base
                // item's rarity.
                _rewardStone.spriteName = TableCreatureMix.GetCreatureStoneIconName(TableCreatureItem.GetItemRarity(_baseItemData.tableIndex));
            }
		}

        /// <summary>
        /// Recomputes the cost for the current mode and base item, stores it in _needGoldAmount and
        /// refreshes the label. It needs _baseItemData to be set, and the gold shop popup also
        /// calls it after closing.
        /// </summary>
        private void UpdateNeedGold()
        {
            _needGoldAmount = 0;

            switch (_viewType)
            {
            case ViewType.Mix:
                    {
                        // The Mix cost is the shop buy cost of the result-rate entry for the base
                        // item's rarity.
                        _needGoldAmount = TableShop.GetBuyCostAmount(TableCreatureMix.GetResultRate(TableCreatureItem.GetItemRarity(_baseItemData.tableIndex)));

                        // 동맹 어시스트 스킬
                        if (0 < GSingleton<StorageUser>.instance.guildId)
                        {
                            foreach (int _guildAbilityIndex in GSingleton<StorageUser>.instance.guildData.guildAbilityList.Keys)
                            {
                                if (TableGuildAbility.GetAbilityType(_guildAbilityIndex) == GuildAbilityType.ConvenienceAbility &&
                                    TableGuildAssistAbility.GetSkillSecondaryType(TableGuildAbility.GetGuildAbilityIndex(_guildAbilityIndex)) == SubAbilityType.MixCostReduceRatio)
                                {
                                    // The cost is reduced by floor(cost × ratio × 0.01) for the
                                    // first matching guild ability only. For example, 10000 with a
                                    // ratio of 15 becomes 10000 − 1500 = 8500.
                                    _needGoldAmount -= Mathf.FloorToInt(_needGoldAmount * (Util.GameContents.GetGuildAssistAbilityRatio(TableGuildAbility.GetGuildAbilityIndex(_guildAbilityIndex),
                                                                                                                                        GSingleton<StorageUser>.instance.guildData.guildAbilityList[_guildAbilityIndex]) * 0.01f));
                                    break;
                                }
                            }
                        }
                    }
                break;
            case ViewType.Reinforce:
                    {
                        // The Reinforce cost depends on rarity and current plus level. No guild
                        // reduction applies to it here.
                        _needGoldAmount =
                        TableCreatureItemUpgrade.GetUpgradeItemCostGoldByOrder(TableCreatureItem.GetItemRarity(_baseItemData.tableIndex), 
                                                                               _baseItemData.plusLevel);
                    }
                break;
            }

            UpdateNeedGoldWithButtonState(_needGoldAmount);
        }

        /// <summary>
        /// Only the cost label changes here: its text comes from AddThousandComma, and it turns red
        /// when the cost exceeds the user's gold. For example, 12000 against 11999 gold is red,
        /// while equal amounts stay white.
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
        #endregion 상태에 따른 초기화

        #region 작업확인 및 작업 결정
		/// <summary>
		/// The checks run in order: first a feed chosen for the active slot, then enough gold. Any
		/// failure shows a caution popup and stops. Only after both checks pass does the
		/// mode-specific start run.
		/// </summary>
		private void ConfirmButton()
		{ 
            if (_viewType == ViewType.Reinforce)
            {
                if (_checkReinforceUpgradeMat)
                {
                    if (_sacrificeItem_B_0_Data == null)
                    {
                        GlobalSystemPopup.OpenPopup(true);
                        GlobalSystemPopup.SetPopup("Title_Caution",
                                                   "Cont_NotSelectMaterial",
                                                   false);
                        return;
                    }
                }
                else
                {
                    if (_sacrificeItem_A_Data == null)
                    {
                        GlobalSystemPopup.OpenPopup(true);
                        GlobalSystemPopup.SetPopup("Title_Caution",
                                                   "Cont_NotSelectMaterial",
                                                   false);
                        return;
                    }
                }
            }
            else
            {
                if (_sacrificePortrait_Data == null)
                {
                    GlobalSystemPopup.OpenPopup(true);
                    GlobalSystemPopup.SetPopup("Title_Caution",
                                               "Cont_NotSelectMaterial",
                                               false);
                    return;
                }
            }


            if (_needGoldAmount > GSingleton<StorageUser>.instance.gold)
			{
				GlobalSystemPopup.OpenPopup(true);
				GlobalSystemPopup.SetPopup( "Title_Caution", "Cont_NotEnoughGold", true );
				// Confirming the not-enough-gold popup opens the gold shop.
				GlobalSystemPopup.SetConfirmationFunc( OpenGoldShopPopup );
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

		private void OpenGoldShopPopup()
		{
			ShopPopup shopPopup = (ShopPopup)PopupBase.GetPopup( PopupUINo.ShopPopup );
			shopPopup.OpenPopup( ShopCategory.GoldShop, true );

			// 성공 시 colseFunc 으로 갱신
			shopPopup.SetCloseAfterFunc(UpdateNeedGold); 
		}

        private void StartMix()
		{
			// Until the mix tutorial is completed, the confirm popup is skipped and the mix
			// request is sent at once.
			if ( false == GSingleton<StorageScenario>.instance.IsCompletedTutorial( TutorialNo.CreatureMix ) )
			{
				DecideMix();
			}
			else
			{
                CheckConfirmPopup("Title_CreatureMix", "Cont_CreatureMix1");
			}
		}

        private void StartReinforce()
        {
            // Until the CreatureReinforce tutorial is completed, the confirm popup is skipped. The
            // reply handler, however, completes ItemReinforceTutorial.
            if (false == GSingleton<StorageScenario>.instance.IsCompletedTutorial(TutorialNo.CreatureReinforce))
            {
                DecideReinforce();
            }
            else
            {
                CheckConfirmPopup("Title_CreatureItemUpgrade", "Cont_CreatureItemUpgrade");
            }
        }

		private void CheckConfirmPopup(string title, string topMsg)
		{
			string bottomMsg = Util.Localize.GetLocalizeText( "ConsumptionCostGold", _needGoldAmount );

			// The large portrait popup shows the cost in gold and calls the matching Decide method
			// on confirm. Reinforce shows one portrait, the feed. Mix shows two, the base at 0 and
			// the feed at 1, and that count is passed to RefreshPortrait.
			var popupWork = (PortraitPopup)PopupBase.GetPopup(PopupUINo.PortraitLargePopup);
			popupWork.OpenPopup(true);
			popupWork.SetPopupLabel( title,
				                    topMsg,
				                    string.Empty,
				                    true );
            popupWork.SetCostValue(_needGoldAmount, ItemType.Gold);

            if (_viewType == ViewType.Reinforce)
            {
				popupWork.SetConfirmationFunc(DecideReinforce);
				popupWork.SetPortraitFromMyItem( _selectPortraitId, 0 );
				popupWork.RefreshPortrait( 1, false );
            }
            else if (_viewType == ViewType.Mix)
            {
				popupWork.SetConfirmationFunc(DecideMix);
				popupWork.SetPortraitFromMyItem( _baseItemData.itemId, 0 );
				popupWork.SetPortraitFromMyItem( _selectPortraitId, 1 );
				popupWork.RefreshPortrait( 2, false );
            }
		}

		private bool PrecheckAblePayment()
		{ 
			// Returns true when the cost does not exceed the user's gold. For example, a cost of
			// 500 with 500 gold gives 0 and passes.
			if( _needGoldAmount - GSingleton<StorageUser>.instance.gold <= 0 )
			{ 
				return true;
			} 
			else 
			{ 
				return false;
			}
		}

        private void DecideMix()
        {
            // The feed is picked for the active slot in the same way as in DecideReinforce and the
            // reply handlers.
            ItemData _useData = null;

            if (_viewType == ViewType.Reinforce)
            {
                if (_checkReinforceUpgradeMat)
                {
                    _useData = _sacrificeItem_B_0_Data;
                }
                else
                {
                    _useData = _sacrificeItem_A_Data;
                }
            }
            else
            {
                _useData = _sacrificePortrait_Data;
            }

            // A lock on either the base item or the feed stops the mix with a short popup.
            if (_baseItemData.isLock || _useData.isLock)
            {
                InstancePopup.OpenAndSetPopup("LockCreature_Plural", true, 1f);
                return;
            }

            // The rate entry comes from the base item's rarity. While a tutorial runs, the
            // tutorial mix entry replaces it.
            int rate = TableCreatureMix.GetResultRate(TableCreatureItem.GetItemRarity(_baseItemData.tableIndex));
            if (MonoSingleton<TutorialHandler>.instance.isRunTutorial)
                rate = TableCreatureMix.GetResultRate(TableInitData.GetTutorialMixNo(1));

            // When MixCreature returns false, the charge shop opens instead. Otherwise
            // ResponseMixCreature receives the reply.
            if ( !GSingleton<PurchaseManager>.instance.MixCreature(rate, _baseItemData.itemId, _useData.itemId, ResponseMixCreature))
            {
                ShopPopup shopPopup = (ShopPopup)PopupBase.GetPopup(PopupUINo.ShopPopup);
                shopPopup.OpenPopup(ShopCategory.Charge, true);
            }
        }

        private void DecideReinforce()
        {
            ItemData _useData = null;

            if (_viewType == ViewType.Reinforce)
            {
                if (_checkReinforceUpgradeMat)
                {
                    _useData = _sacrificeItem_B_0_Data;
                }
                else
                {
                    _useData = _sacrificeItem_A_Data;
                }
            }
            else
            {
                _useData = _sacrificePortrait_Data;
            }

            // Only the feed's lock is checked here, not the base item's.
            if (_useData.isLock)
            {
                InstancePopup.OpenAndSetPopup("LockCreature_Single", true, 1f);
                return;
            }

            // The material id is recomputed from the current plus level. A required material that
            // was not found in OpenViewByItemData or ResultReinforce blocks the request.
            int materialItemTableId = -1;

            switch (_baseItemData.type)
            {
            case CreatureItemType.Weapon:
                materialItemTableId = TableCreatureItemUpgradeFormula.GetWeaponMaterialID(_baseItemData.plusLevel);
                break;
            case CreatureItemType.Protection:
                materialItemTableId = TableCreatureItemUpgradeFormula.GetProtectionMaterialID(_baseItemData.plusLevel);
                break;
            case CreatureItemType.Accessory:
                materialItemTableId = TableCreatureItemUpgradeFormula.GetAccessoryMaterialID(_baseItemData.plusLevel);
                break;
            case CreatureItemType.Rune:
                materialItemTableId = TableCreatureItemUpgradeFormula.GetRuneMaterialID(_baseItemData.plusLevel);
                break;
            }

            if (materialItemTableId != -1 && _my_item_material_data == null)
            {
                GlobalSystemPopup.OpenPopup(true);
                GlobalSystemPopup.SetPopup("Title_Caution",
                                           "Cont_NotEnoughMaterial",
                                           false);
                return;
            }
            
            // The request carries the base item, the feed from _selectPortraitId, and the material
            // only when one was found.
            creatures.Request vo = new creatures.Request();

            vo.item_id = _baseItemData.itemId;
            vo.feed_id = _selectPortraitId;

            if (_my_item_material_data != null)
            {
                vo.special_feed_id = _my_item_material_data.itemId;
            }

            // The reply goes to ResponseReinforceItem.
            SendGameServer(C2S_Command.UPGRADE_PLUS_ITEM, vo, ResponseReinforceItem, false);
        }

        public void ReMixCreature(ItemData _data)
        {
            // The given item's rarity picks the remix rate entry, which the tutorial entry
            // replaces while a tutorial runs. The item is kept in _remixData until the reply
            // arrives.
            int rate = TableCreatureItem.GetItemRarity(_data.tableIndex);
            _remixData = _data;

            int itemRate = TableCreatureMix.GetRemixResultRate(rate);
            if (MonoSingleton<TutorialHandler>.instance.isRunTutorial)
                itemRate = TableCreatureMix.GetResultRate(TableInitData.GetTutorialMixNo(1));

            // When ReMixItem returns false, the charge shop opens.
            if (!GSingleton<PurchaseManager>.instance.ReMixItem(itemRate, ResponseReMixCreature, _data))
			{
                ShopPopup shopPopup = (ShopPopup)PopupBase.GetPopup(PopupUINo.ShopPopup);
				shopPopup.OpenPopup( ShopCategory.Charge, true );
			}
        }

        private void ResponseReMixCreature(Response msg)
        {
            ItemData result_data = _sacrificePortrait_Data;
            // Applies the server's gem count, keeps the reply, clears _remixData and refreshes the
            // top bar. No inventory change is made in this handler.
            GSingleton<StorageUser>.instance.gem = msg.server_gem;

            _resultMsg = msg;

            MixDirectionPopup popupWork = (MixDirectionPopup)PopupBase.GetPopup(PopupUINo.MixDirectionPopup);
            ItemData dummyData = new ItemData(msg.rewards[0].item);

            _remixData = null;
            _topUserInfo.RefreshData();
        }

        private void ResponseMixCreature(Response msg)
        {
            // Completes the mix tutorial step if it applies, keeps the reply, and applies it half
            // a second later in ResultMix.
            MonoSingleton<TutorialHandler>.instance.CheckNCompleteTutorial(TutorialNo.CreatureMix);

            ItemData _useData = null;

            if (_viewType == ViewType.Reinforce)
            {
                if (_checkReinforceUpgradeMat)
                {
                    _useData = _sacrificeItem_B_0_Data;
                }
                else
                {
                    _useData = _sacrificeItem_A_Data;
                }
            }
            else
            {
                _useData = _sacrificePortrait_Data;
            }

            _resultMsg = msg;

            MixDirectionPopup popupWork = (MixDirectionPopup)PopupBase.GetPopup(PopupUINo.MixDirectionPopup);

            // Invoke finds the method by its name string, so renaming ResultMix also requires
            // changing this string.
            Invoke("ResultMix", 0.5f);
        }

        private void ResultMix()
        {
            // The null guard makes a repeated or late call do nothing once the reply has been
            // applied.
            if (_resultMsg == null)
            {
                return;
            }

            // Removal from the sort list looks each item up in the inventory, so it must run
            // before the inventory removals below.
            GSingleton<StorageUser>.instance.SortItemDataAsRemove(GSingleton<StorageUser>.instance.GetInvenItemDataAsNo(_baseItemData.itemId));
            GSingleton<StorageUser>.instance.SortItemDataAsRemove(GSingleton<StorageUser>.instance.GetInvenItemDataAsNo(_selectPortraitId));

            GSingleton<StorageUser>.instance.InvenItemDataAsRemove(_baseItemData.itemId);
            GSingleton<StorageUser>.instance.InvenItemDataAsRemove(_selectPortraitId);

            // The first reward is added as the mix result, so the reply must contain at least one
            // reward.
            GSingleton<StorageUser>.instance.AddItem(_resultMsg.rewards[0].item);

            _inventory.RefreshAllDeckWithCheckState();
            _inventory.EquipSort();

            // Gold is taken from the server's value rather than subtracted locally.
            GSingleton<StorageUser>.instance.gold = _resultMsg.server_gold;

            _topUserInfo.RefreshData(ItemType.Gold);

            _resultMsg = null;
        }

        private void ResponseReinforceItem(Response msg)
        {
			MonoSingleton<TutorialHandler>.instance.CheckNCompleteTutorial(TutorialNo.ItemReinforceTutorial);

			ItemData _useData = null;

            if (_viewType == ViewType.Reinforce)
            {
                if (_checkReinforceUpgradeMat)
                {
                    _useData = _sacrificeItem_B_0_Data;
                }
                else
                {
                    _useData = _sacrificeItem_A_Data;
                }
            }
            else
            {
                _useData = _sacrificePortrait_Data;
            }

            _resultMsg = msg;

            // The copy is taken before the reply is applied. It keeps the old plus level for the
            // comparison below and for the direction popup.
            ItemData cloneData = _baseItemData.Clone();

            // The item named in the reply is looked up in the inventory and updated with the new
            // plus level and bonus rate.
            ItemData addPlusData = GSingleton<StorageUser>.instance.GetInvenItemDataAsNo(msg.item.item_id);

            addPlusData.plusLevel = msg.item.plus_level;
            addPlusData.plusBonusRate = msg.item.plus_bonus_rate;
			addPlusData.UpdateItemData();

            // The animation flag is true only when the plus level changed. For example, 4 before
            // and 5 after gives true, while equal levels give false.
            bool _startAnim = (cloneData.plusLevel == addPlusData.plusLevel) ? false : true;

            ItemReinforceDirectionPopup _itemReinforceDirectionPopup = (ItemReinforceDirectionPopup)PopupBase.GetPopup(PopupUINo.ItemReinforceDirectionPopup);
            _itemReinforceDirectionPopup.OpenDirection(cloneData, _useData, addPlusData, _startAnim, msg.item.plus_bonus_rate);

			// The name string must match ResultReinforce, as with the Invoke in
			// ResponseMixCreature.
			Invoke("ResultReinforce", 0.5f);
		}
        
        private void ResultReinforce()
        {
            if (_resultMsg == null)
            {
                return;
            }

            // Gold comes from the server, then the fed item is removed, sort list first and
            // inventory second, since the sort removal looks the item up.
            GSingleton<StorageUser>.instance.gold = _resultMsg.server_gold;

            GSingleton<StorageUser>.instance.SortItemDataAsRemove(GSingleton<StorageUser>.instance.GetInvenItemDataAsNo(_selectPortraitId));
            GSingleton<StorageUser>.instance.InvenItemDataAsRemove(_selectPortraitId);

            // Clearing selectedIds also drops the auto-selected material's id before the material
            // is searched for again below.
            _inventory.selectedIds.Clear();

            // The material used in the request is removed locally as well, because the request
            // sent it as special_feed_id.
            if (_my_item_material_data != null)
            {
                GSingleton<StorageUser>.instance.SortItemDataAsRemove(GSingleton<StorageUser>.instance.GetInvenItemDataAsNo(_my_item_material_data.itemId));
                GSingleton<StorageUser>.instance.InvenItemDataAsRemove(_my_item_material_data.itemId);
            }

            _topUserInfo.RefreshData(ItemType.Gold);

            UpdateNeedGoldWithButtonState(0);

            // The base portrait is redrawn from _baseItemData, while the reward preview and the
            // probability label return to their empty state.
            _basePortrait.SetPortraitFromItemData(_baseItemData, true, ItemPopupStyle.INFO, ITEMPOPUP_SIMPLEINFO_TYPE.INFO);
            _rewardPortrait.ResetSlot();
            _rewardPortrait.gameObject.SetActive(false);

            UILabel _label = null;

            if (_checkReinforceUpgradeMat)
            {
                _label = _successProbabilityLabel_B;
            }
            else
            {
                _label = _successProbabilityLabel_A;
            }

            _label.text = "[b4ddff]0% [71f348](+0%)";

            _resultMsg = null;

            // The level and option labels are reset exactly as in OpenViewByItemData, with
            // identical current and after-change values.
            int level = _baseItemData.level;
            int maxLevel = TableCreatureItem.GetItemMaxLevel(_baseItemData.tableIndex);

            _level.text = Util.Text.StringFormat(level.ToString(),
                                                 "/",
                                                 maxLevel.ToString());

            _optionType.text = Util.GameContents.GetItemAbilityTypeName(_baseItemData.ItemBasicOptioin.type);
            _optionCost.text = _baseItemData.ItemBasicOptioin.GetOpitonValue(_baseItemData.ItemBasicOptioin.type).ToString();

            _changeLevel.text = Util.Text.StringFormat(level.ToString(),
                                                       "/",
                                                       maxLevel.ToString());

            _changeOptionCost.text = _baseItemData.ItemBasicOptioin.GetOpitonValue(_baseItemData.ItemBasicOptioin.type).ToString();

            // The material need is recomputed for the new plus level, because it can switch the
            // screen between layouts A and B. The same search as in OpenViewByItemData runs.
            if (_viewType == ViewType.Reinforce)
            {
                int materialItemTableId = -1;

                switch (_baseItemData.type)
                {
                case CreatureItemType.Weapon:
                    materialItemTableId = TableCreatureItemUpgradeFormula.GetWeaponMaterialID(_baseItemData.plusLevel);
                    break;
                case CreatureItemType.Protection:
                    materialItemTableId = TableCreatureItemUpgradeFormula.GetProtectionMaterialID(_baseItemData.plusLevel);
                    break;
                case CreatureItemType.Accessory:
                    materialItemTableId = TableCreatureItemUpgradeFormula.GetAccessoryMaterialID(_baseItemData.plusLevel);
                    break;
                case CreatureItemType.Rune:
                    materialItemTableId = TableCreatureItemUpgradeFormula.GetRuneMaterialID(_baseItemData.plusLevel);
                    break;
                }

                _my_item_material_data = null;

                if (materialItemTableId != -1)
                {
                    _checkReinforceUpgradeMat = true;

                    _A_Object.SetActive(false);
                    _B_Object.SetActive(true);

                    Dictionary<int, ItemData> checkDataDic = new Dictionary<int, ItemData>();

                    switch (_baseItemData.type)
                    {
                    case CreatureItemType.Weapon:
                        checkDataDic = GSingleton<StorageUser>.instance.invenItemWeapon;
                        break;
                    case CreatureItemType.Protection:
                        checkDataDic = GSingleton<StorageUser>.instance.invenItemProtection;
                        break;
                    case CreatureItemType.Accessory:
                        checkDataDic = GSingleton<StorageUser>.instance.invenItemAccessory;
                        break;
                    case CreatureItemType.Rune:
                        checkDataDic = GSingleton<StorageUser>.instance.invenItemRune;
                        break;
                    }

                    foreach (ItemData _checkData in checkDataDic.Values)
                    {
                        if (_checkData.tableIndex == materialItemTableId)
                        {
                            if (!GSingleton<StorageUser>.instance.itemEquipList.Contains(_checkData.itemId))
                            {
                                _my_item_material_data = _checkData;
                                break;
                            }
                        }
                    }

                    // When a material is found, the feed slot B_0 is emptied and the found
                    // material is shown and selected in slot B_1.
                    if (_my_item_material_data != null)
                    {
                        _sacrificePortrait_B_0.ResetSlot();
                        _sacrificePortrait_B_0.gameObject.SetActive(false);
                        _sacrificeItem_B_0_Data = null;

                        _sacrificePortrait_B_1.ResetSlot();
                        _sacrificePortrait_B_1.SetPortraitFromItemData(_my_item_material_data, true, ItemPopupStyle.INFO, ITEMPOPUP_SIMPLEINFO_TYPE.INFO);
                        _sacrificePortrait_B_1.gameObject.SetActive(true);

                        ItemPortraitBase basicPortrait = _inventory.GetPortraitByItemId(_my_item_material_data.itemId);

                        if (basicPortrait != null)
                        {
                            basicPortrait.SelectSlot(true);
                        }
                        else
                        {
                            _inventory.selectedIds.Add(_my_item_material_data.itemId);
                        }
                    }
                    else
                    {
                        // When no material is owned, slot B_1 shows the required item disabled.
                        // The next DecideReinforce will then refuse.
                        _sacrificePortrait_B_0.ResetSlot();
                        _sacrificePortrait_B_0.gameObject.SetActive(false);
                        _sacrificeItem_B_0_Data = null;

                        _sacrificePortrait_B_1.ResetSlot();
                        _sacrificePortrait_B_1.SetPortraitFromTableIndex(materialItemTableId, true, -1, 0, 0, 0, 0);
                        _sacrificePortrait_B_1.gameObject.SetActive(true);
                        _sacrificePortrait_B_1.EnablePortrait(false);

                        _sacrificeCreature_B_1_Data = null;
                    }
                }
                else
                {
                    _A_Object.SetActive(true);
                    _B_Object.SetActive(false);
                    _checkReinforceUpgradeMat = false;

                    // In layout A, only the single feed slot is cleared.
                    _sacrificePortrait_A.ResetSlot();
                    _sacrificePortrait_A.gameObject.SetActive(false);
                    _sacrificeItem_A_Data = null;
                }
            }

            if (_my_item_material_data != null)
            {
                _inventory.SetHideMatId(_my_item_material_data.itemId);
            }

            // The grid is refreshed after the removals, then sorted by EquipSort.
            _inventory.RefreshAllDeckWithCheckState();
            _inventory.EquipSort();

            // The view closes once plusLevel reaches the maximum tier for the base item's rarity,
            // for example max 10 with plusLevel 10. This calls base.CloseView, so this class's
            // CloseView override and its ResetSimpleInfo are not run.
            int tempValue = TableCreatureItemUpgrade.GetMaxUpgradeItemTier(TableCreatureItem.GetItemRarity(_baseItemData.tableIndex));

            if (_baseItemData.plusLevel >= tempValue)
            {
                base.CloseView();
            }
        }
        #endregion 작업확인 및 작업 결정
        public UIButton GetReinforceButton()
        {
            // Returns the same button as the confirmButton property.
            return _confirmButton;

        }

        private bool IsEnforceEvent()
        {
            // Resets _plusEvent and keeps the first event in the list whose type is one of the
            // three item event types. Only that event is checked below; later events in the list
            // are not.
            _plusEvent = null;

            foreach (Response.UpgradePlusBonusEvent ev in GSingleton<StorageUser>.instance.upgradePlusBonusEventList)
            {
                if (ev.event_type == Response.UpgradePlusBonusEvent.EventType.ALL_ITEM ||
                    ev.event_type == Response.UpgradePlusBonusEvent.EventType.ITEM_TYPE ||
                    ev.event_type == Response.UpgradePlusBonusEvent.EventType.SPECIFIC_ITEM)
                {
                    _plusEvent = ev;
                    break;
                }
            }

            if (_plusEvent == null)
            {
                return false;
            }

            // ALL_ITEM applies to any base item. ITEM_TYPE applies when the base type's integer
            // value appears in apply_type, and SPECIFIC_ITEM applies when the base table index
            // appears in apply_id. An event that does not apply stays in _plusEvent while false is
            // returned.
            switch (_plusEvent.event_type)
            {
            case Response.UpgradePlusBonusEvent.EventType.ALL_ITEM:
                return true;
            case Response.UpgradePlusBonusEvent.EventType.ITEM_TYPE:
                foreach (int type in _plusEvent.apply_type)
                {
                    if ((int)(_baseItemData.type) == type)
                    {
                        return true;
                    }
                }
                break;
            case Response.UpgradePlusBonusEvent.EventType.SPECIFIC_ITEM:
                foreach (int id in _plusEvent.apply_id)
                {
                    if (_baseItemData.tableIndex == id)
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
            // Only meaningful after IsEnforceEvent has returned true for the current base item.
            if (_plusEvent == null)
                return;

            // The keys are indexed by the event type's integer value minus one, so values 1 to 6
            // map onto the six entries.
            string[] eventType = { "Cont_EnforceEventAllCreature",
                                   "Cont_EnforceEventElementalCreature", 
                                   "Cont_EnforceEventSpecialCreature",
                                   "Cont_EnforceEventAllCreatureItem",
                                   "Cont_EnforceEventItemType" , 
                                   "Cont_EnforceEventSpecialItem" };

            UI.GetUIChildList<UILabel>(_enforceEvent)[(int)EnforceEventPart.Option_01].text = Localization.Get(eventType[((int)_plusEvent.event_type) - 1]);
            // The bonuses are stored in hundredths and shown through the Multiple text. For
            // example, 150 becomes 1.5.
            UI.GetUIChildList<UILabel>(_enforceEvent)[(int)EnforceEventPart.OptionValue_01].text = string.Format(Localization.Get("Multiple"), _plusEvent.upgrade_chance_bonus / 100.0f);
            UI.GetUIChildList<UILabel>(_enforceEvent)[(int)EnforceEventPart.OptionValue_02].text = string.Format(Localization.Get("Multiple"), _plusEvent.fail_bonus / 100.0f);
        }
    }
}
