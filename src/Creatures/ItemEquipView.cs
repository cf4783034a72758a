/*
 * Lets the player equip an item onto a creature, in one of two modes chosen by viewType. In the
 * item modes a creature is already fixed and the player picks an item. In the creature mode an
 * item is already fixed and the player picks a creature. OpenView attaches the matching inventory,
 * filters it through a hide list and wires a portrait-click callback. That callback fills the
 * "now" or "select" panel and re-checks the done button. Clicking done runs OnEquip, which may ask
 * for confirmation and then sends EQUIP_ITEM; ResponseEquip updates local storage and goes back.
 * The creature mode reads _selectItemData while opening, so SetSelectItemData must run before
 * OpenView.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Creatures
{
    public class ItemEquipView : ContentsViewBase
    {
        /// <summary>
        /// Keys passed to GetPart to fetch the child parts this view uses.
        /// </summary>
        private enum Parts
        {
            InventoryPos = 1,
            NowItemInfo = 2,
            SelectItemInfo = 3,
            DoneButton = 4,
            NoData = 99,
        }

        #region Variable

        private InventoryType _viewType;
        private CreatureItemType _itemType;
        private ItemData _nowItemData;
        private ItemData _selectItemData;
        private Inventory _inventory;
        private ItemSimpleInfo _nowSimpleInfo;
        private ItemSimpleInfo _selectSimpleInfo;
        private UIButton _doneButton;
        private GameObject _noDataGObject;
        /// <summary>
        /// Creature number, not the server creatureId; any value of 0 or below is treated as "no
        /// creature", and -1 is the reset value.
        /// </summary>
        private int _selectedCreatureId = -1;
        #endregion

        #region Properties

        public InventoryType viewType
        {
            get { return _viewType; }
            set { _viewType = value; }
        }

        public CreatureItemType itemType
        {
            get { return _itemType; }
            set { _itemType = value; }
        }

        public int selectedCreatureId
        {
            get { return _selectedCreatureId; }
            set { _selectedCreatureId = value; }
        }

        public Inventory inventory
        {
            get { return _inventory; }
        }

        public UIButton doneButton { get { return _doneButton; } }
        #endregion

        /// <summary>
        /// Caches the parts and puts both info panels into an empty state, so their first refresh
        /// starts blank. The done button is bound to OnEquip here, once per initialization.
        /// </summary>
        public override void OnInitialize()
        {
            _nowSimpleInfo = GetPart<ItemSimpleInfo>(Parts.NowItemInfo);
            _selectSimpleInfo = GetPart<ItemSimpleInfo>(Parts.SelectItemInfo);

            _nowSimpleInfo.type = ItemSimpleInfo.ItemSimpleType.Now;
            _selectSimpleInfo.type = ItemSimpleInfo.ItemSimpleType.Select;

            _nowSimpleInfo.SetSimpleInfo(null);
            _selectSimpleInfo.SetSimpleInfo(null);

            _doneButton = GetPart<UIButton>(Parts.DoneButton);
            EventDelegate.Add(_doneButton.onClick, OnEquip);

            _noDataGObject = GetPart<GameObject>(Parts.NoData);

            _noDataGObject.SetActive(false);
        }

        /// <summary>
        /// Attaches and configures the inventory for the current viewType, then refreshes the
        /// panels and the done button.
        /// </summary>
        public override void OpenView()
        {
            base.OpenView();

            // Without a creature, the previous "now" item would otherwise remain on screen,
            // because SetNowInfo returns early for ids of 0 or below.
            if (_selectedCreatureId <= 0)
            {
                _nowItemData = null;
                _nowSimpleInfo.SetSimpleInfo(null);
            }

            switch (viewType)
            {
                case InventoryType.WeaponInv:
                    {
                        SetNowInfo(CreatureItemType.Weapon, _selectedCreatureId);

                        // Each item inventory is picked by offsetting AttachUINo.CreatureInventory
                        // by the enum value of viewType. The creature inventory below uses the
                        // base value with no offset.
                        _inventory = (ItemInventory)AddAttachUI(AttachUINo.CreatureInventory + (int)viewType,
                                                                GetPart<Transform>(Parts.InventoryPos));
                    } break;
                case InventoryType.ProtectionInv:
                    {
                        SetNowInfo(CreatureItemType.Protection, _selectedCreatureId);

                        _inventory = (ItemInventory)AddAttachUI(AttachUINo.CreatureInventory + (int)viewType,
                                                                GetPart<Transform>(Parts.InventoryPos));
                    } break;
                case InventoryType.AccessoryInv:
                    {
                        SetNowInfo(CreatureItemType.Accessory, _selectedCreatureId);

                        _inventory = (ItemInventory)AddAttachUI(AttachUINo.CreatureInventory + (int)viewType,
                                                                GetPart<Transform>(Parts.InventoryPos));
                    } break;
                case InventoryType.RuneInv:
                    {
                        SetNowInfo(CreatureItemType.Rune, _selectedCreatureId);

                        _inventory = (ItemInventory)AddAttachUI(AttachUINo.CreatureInventory + (int)viewType,
                                                                GetPart<Transform>(Parts.InventoryPos));
                    } break;

                case InventoryType.CreatureInv:
                    {
                        _inventory = (CreatureInventory)AddAttachUI(AttachUINo.CreatureInventory,
                                                                    GetPart<Transform>(Parts.InventoryPos));
                    }break;
            }

            // Set after attaching, so the newly attached inventory knows which list it is showing.
            _inventory.inventoryType = viewType;

            // Hide types collected here become ids that SetInvenType uses to filter out entries.
            List<InvenHideType> hideList = new List<InvenHideType>();
            if (viewType == InventoryType.CreatureInv)
            {
                // Creature mode: clicking a portrait picks the target creature for the already
                // chosen item.
                _inventory.SetPortraitFunc(SelectCreatureInven);

                hideList.Add(InvenHideType.Upgrade);

                // When the item is limited to one stat type, every other type from Attacker to
                // Mage is hidden. The hide type for a stat type with value n is AttackerType plus
                // n-1.
                if (TableCreatureItem.GetItemRestrictType(_selectItemData.tableIndex) != CreatureStatType.All)
                {
                    for (CreatureStatType para_loop = CreatureStatType.Attacker;
                        para_loop <= CreatureStatType.Mage;
                        ++para_loop)
                    {
                        if (TableCreatureItem.GetItemRestrictType(_selectItemData.tableIndex) == para_loop)
                        {
                            continue;
                        }

                        hideList.Add(InvenHideType.AttackerType + ((int)para_loop - 1));
                    }
                }

                // Runes add the NotTranscendence filter as well.
                if (TableCreatureItem.GetItemType(_selectItemData.tableIndex) == CreatureItemType.Rune)
                {
                    hideList.Add(InvenHideType.NotTranscendence);
                }
            }
            else if (viewType == InventoryType.WeaponInv)
            {
                // Weapon mode hides equipped items and every job type except the selected
                // creature's jobType, using the same offset mapping as above.
                _inventory.SetPortraitFunc(SelectItemInven);

                hideList.Add(InvenHideType.Equipped);

                for (CreatureStatType para_loop = CreatureStatType.Attacker;
                    para_loop <= CreatureStatType.Mage;
                    ++para_loop)
                {
                    if (GSingleton<StorageUser>.instance.GetCreatureDataAsNo(_selectedCreatureId).jobType == para_loop)
                    {
                        continue;
                    }

                    hideList.Add(InvenHideType.AttackerType + ((int)para_loop - 1));
                }
            }
            else
            {
                // Protection, accessory and rune modes only hide items that are already equipped.
                hideList.Add(InvenHideType.Equipped);
                _inventory.SetPortraitFunc(SelectItemInven);
            }

            // GetHideIds turns the collected hide types into entry ids before the inventory
            // applies them.
            _inventory.SetInvenType(true, _inventory.GetHideIds(hideList.ToArray()).ToArray());
            _inventory.RefreshAllDeckWithCheckState();

            // Shows the preset item in creature mode. After CloseView this is null, so item modes
            // open with an empty selection panel.
            _selectSimpleInfo.SetSimpleInfo(_selectItemData);

            CheckEnableDoneButton();

            // Shows the "no data" part only when filtering leaves no entries.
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
        /// Clears the selection state so the next open starts fresh. viewType is not reset, so the
        /// caller sets it again before reopening.
        /// </summary>
        public override void CloseView()
        {
            base.CloseView();

            itemType = CreatureItemType.None;
            _selectItemData = null;
            _selectedCreatureId = -1;
        }

        /// <summary>
        /// Runs when the done button is clicked. It returns silently unless a real item and a
        /// creature number above 0 are both set.
        /// </summary>
        private void OnEquip()
        {
            if (_selectItemData == null)
            {
                return;
            }

            if (_selectItemData.type == CreatureItemType.None)
            {
                return;
            }

            if(_selectedCreatureId <= 0)
            {
                return;
            }

            var curSelectedCrtData
                = GSingleton<StorageUser>.instance.GetCreatureDataAsNo(_selectedCreatureId);

            // Checks whether the slot matching the item's type is occupied (equipped id above 0)
            // on the target creature.
            bool hasNowEquip = false;
            switch(_selectItemData.type)
            {
                case CreatureItemType.Weapon:
                    if(curSelectedCrtData.itemEquipWeapon > 0)
                    {
                        hasNowEquip = true;
                    }
                    break;
                case CreatureItemType.Protection:
                    if (curSelectedCrtData.itemEquipProtection > 0)
                    {
                        hasNowEquip = true;
                    }
                    break;
                case CreatureItemType.Accessory:
                    if (curSelectedCrtData.itemEquipAccessory > 0)
                    {
                        hasNowEquip = true;
                    }
                    break;
                case CreatureItemType.Rune:
                    if (curSelectedCrtData.itemEquipRune > 0)
                    {
                        hasNowEquip = true;
                    }
                    break;
            }

            // Replacing equipment goes through a confirmation popup, and SendEquipItem runs only
            // if the player confirms. An empty slot sends the request at once.
            if(hasNowEquip)
            {
                GlobalSystemPopup.OpenPopup(true);
                GlobalSystemPopup.SetPopup("Title_ItemUnequip", "Cont_CautionEquipItemLose", true);
                GlobalSystemPopup.SetConfirmationFunc(SendEquipItem);
            }
            else
            {
                SendEquipItem();
            }
        }

        /// <summary>
        /// Builds and sends the equip request. The creature number is translated to the server
        /// creatureId here.
        /// </summary>
        void SendEquipItem()
        {
            creatures.Request curReqMsg = new creatures.Request();
            curReqMsg.creature_id
                = GSingleton<StorageUser>.instance.GetCreatureDataAsNo(_selectedCreatureId).creatureId;
            // The slot is the item type's offset from Weapon, so Weapon gives slot 0 and later
            // types follow in enum order.
            curReqMsg.item_slot = ((creatures.ItemSlot)(_selectItemData.type - CreatureItemType.Weapon));
            curReqMsg.item_id = _selectItemData.itemId;
            SendGameServer(creatures.C2S_Command.EQUIP_ITEM, curReqMsg, ResponseEquip, false);
        }

        /// <summary>
        /// Handles the server's answer to EQUIP_ITEM.
        /// </summary>
        void ResponseEquip(creatures.Response msg)
        {
            if (msg.error_code != 0)
            {
                GlobalSystemPopup.OpenPopup(true);
                // A non-zero error code is shown as the popup text, in string form.
                GlobalSystemPopup.SetPopup("Title_Caution", msg.error_code.ToString(), false);
            }
            else
            {
                // On success, local storage records the item against the creature and remembers
                // that creature as the last one selected, before the views refresh.
                GSingleton<StorageUser>.instance.AddCreatureItem(
                    GSingleton<StorageUser>.instance.GetCreatureDataAsNo(_selectedCreatureId).creatureId,
                    _selectItemData.itemId);

                GSingleton<StorageUser>.instance.lastSelectCreatureNo = GSingleton<StorageUser>.instance.GetCreatureDataAsNo(_selectedCreatureId).creatureId;

                // Re-reads the equip state so the inventory marks match the new equipment.
                _inventory.RefreshAllDeckWithCheckState();

                _tabView.MenuIconRefresh();

                // Equipping an item clears its "new" mark in the list for its type. The new icons
                // are refreshed only when a mark was actually removed.
                bool removeNew = false;
                switch (_selectItemData.type)
                {
                    case CreatureItemType.Weapon:
                        if (GSingleton<StorageUser>.instance.newWeaponList.Contains(_selectItemData.itemId))
                        {
                            GSingleton<StorageUser>.instance.newWeaponList.Remove(_selectItemData.itemId);
                            removeNew = true;
                        }
                        break;

                    case CreatureItemType.Protection:
                        if (GSingleton<StorageUser>.instance.newProtectionList.Contains(_selectItemData.itemId))
                        {
                            GSingleton<StorageUser>.instance.newProtectionList.Remove(_selectItemData.itemId);
                            removeNew = true;
                        }
                        break;

                    case CreatureItemType.Accessory:
                        if (GSingleton<StorageUser>.instance.newAccesaryList.Contains(_selectItemData.itemId))
                        {
                            GSingleton<StorageUser>.instance.newAccesaryList.Remove(_selectItemData.itemId);
                            removeNew = true;
                        }
                        break;

                    case CreatureItemType.Rune:
                        if (GSingleton<StorageUser>.instance.newRuneList.Contains(_selectItemData.itemId))
                        {
                            GSingleton<StorageUser>.instance.newRuneList.Remove(_selectItemData.itemId);
                            removeNew = true;
                        }
                        break;
                }

                if (removeNew)
                {
                    _contentsFrame.RefreshNewIconAllInventory();
                }

                // Leaves this view once the equip has succeeded.
                _backController.OnBackButton();

                MonoSingleton<TutorialHandler>.instance.CheckNCompleteTutorial(TutorialNo.ItemEquipTutorial);

                // During a running tutorial, isResponseMsg is cleared after the tutorial check.
                if (MonoSingleton<TutorialHandler>.instance.isRunTutorial)
                {
                    MonoSingleton<TutorialHandler>.instance.isResponseMsg = false;
                }
            }
        }

        /// <summary>
        /// Portrait callback in creature mode. The current portrait is the one just clicked, and
        /// nothing happens if there is none.
        /// </summary>
        void SelectCreatureInven()
        {
            if (null == PortraitBase.current)
            {
                return;
            }

            // Clears the other highlights first, so only the clicked slot ends up selected.
            _inventory.ResetSelected();

            PortraitBase.current.SelectSlot(true);

            // Uses itemType, which was set from the preset item, to show what that creature
            // currently wears in the same slot.
            SetNowInfo(itemType, PortraitBase.current.creatureId);
        }

        /// <summary>
        /// Portrait callback in item modes. It works the same way, but the click picks the item to
        /// equip.
        /// </summary>
        void SelectItemInven()
        {
            if (null == ItemPortraitBase.current)
            {
                return;
            }

            _inventory.ResetSelected();

            ItemPortraitBase.current.SelectSlot(true);

            SetSelectInfo(ItemPortraitBase.current.itemId);
        }

        /// <summary>
        /// Looks up the creature and loads the item it has equipped in the slot for infoType. The
        /// panel shows null when the slot is empty or infoType is None.
        /// </summary>
        public void SetNowInfo(CreatureItemType infoType, int creatureId)
        {
            // Ids of 0 or below are ignored, which leaves the earlier creature and panel
            // unchanged.
            if (creatureId <= 0)
            {
                return;
            }

            // The creature is stored before the lookup, so OnEquip and the done-button check use
            // this creature.
            _selectedCreatureId = creatureId;

            _nowItemData = null;

            CreatureData curCrtData
                = GSingleton<StorageUser>.instance.GetCreatureDataAsNo(_selectedCreatureId);

            switch (infoType)
            {
                case CreatureItemType.Weapon:
                    if (curCrtData.itemEquipWeapon > 0)
                    {
                        _nowItemData
                            = GSingleton<StorageUser>.instance.GetInvenItemDataAsNo(curCrtData.itemEquipWeapon);
                    }
                    break;
                case CreatureItemType.Protection:
                    if (curCrtData.itemEquipProtection > 0)
                    {
                        _nowItemData
                            = GSingleton<StorageUser>.instance.GetInvenItemDataAsNo(curCrtData.itemEquipProtection);
                    }
                    break;
                case CreatureItemType.Accessory:
                    if (curCrtData.itemEquipAccessory > 0)
                    {
                        _nowItemData
                            = GSingleton<StorageUser>.instance.GetInvenItemDataAsNo(curCrtData.itemEquipAccessory);
                    }
                    break;
                case CreatureItemType.Rune:
                    if (curCrtData.itemEquipRune > 0)
                    {
                        _nowItemData
                            = GSingleton<StorageUser>.instance.GetInvenItemDataAsNo(curCrtData.itemEquipRune);
                    }
                    break;
            }

            _nowSimpleInfo.SetSimpleInfo(_nowItemData);

            CheckEnableDoneButton();
        }

        /// <summary>
        /// Selects an item and refreshes the selection panel. itemType follows the item's own type.
        /// </summary>
        public void SetSelectInfo(int itemId)
        {
            _selectItemData
                = GSingleton<StorageUser>.instance.GetInvenItemDataAsNo(itemId);
            _selectSimpleInfo.SetSimpleInfo(_selectItemData);

            itemType = _selectItemData.type;

            CheckEnableDoneButton();
        }

        /// <summary>
        /// Same as SetSelectInfo but leaves the panel alone. It is meant for presetting before
        /// OpenView, which fills the panel itself.
        /// </summary>
        public void SetSelectItemData(int itemId)
        {
            _selectItemData
                = GSingleton<StorageUser>.instance.GetInvenItemDataAsNo(itemId);

            itemType = _selectItemData.type;

            CheckEnableDoneButton();
        }

        /// <summary>
        /// The button is enabled only when an item is selected and the creature number is above 0.
        /// The null check covers calls made before OnInitialize.
        /// </summary>
        void CheckEnableDoneButton()
        {
            if (_doneButton == null)
            {
                return;
            }

            if (_selectItemData == null)
            {
                _doneButton.enabled = false;
            }
            else if (_selectedCreatureId <= 0)
            {
                _doneButton.enabled = false;
            }
            else
            {
                _doneButton.enabled = true;
            }

            // SetState is forced here, so the button's look matches its enabled flag.
            if (_doneButton.enabled)
            {
                _doneButton.SetState(UIButtonColor.State.Normal, true);
            }
            else
            {
                _doneButton.SetState(UIButtonColor.State.Disabled, true);
            }
        }
    }
}
