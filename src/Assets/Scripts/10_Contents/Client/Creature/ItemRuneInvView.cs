/*
 * Shows the rune tab of the creature item inventory. OpenView wires the five tabs: the other four
 * open their own views and the rune slot gets no callback. It then re-sorts the stored rune list
 * with the user's last sort type and order, and attaches a rune-type ItemInventory that hides
 * equipped items. CloseView clears the user's new-item marks for that inventory type, so OpenView
 * must have run first to set _inventory.
 */
using UnityEngine;

namespace Creatures
{
    public class ItemRuneInvView : Creatures.ContentsViewBase
    {
        private Inventory _inventory;

        private GameObject _noDataGObject;

        private enum Parts
        {
            InventoryPos = 1,

            NoData = 99
        }

        public override void OnInitialize()
        {
            _noDataGObject = GetPart<GameObject>(Parts.NoData);
            // The no-data marker starts hidden, and nothing in this class turns it back on.
            _noDataGObject.SetActive(false);
        }

        public override void OpenView()
        {
            base.OpenView();

            _contentsFrame.OpenTabFrame(4, new string[] { "Tab_Creature", "Tab_Weapon", "Tab_Protection", "Tab_Accessory", "Tab_Rune" });
            _contentsFrame.SetTabdelegate(
                new EventDelegate.Callback(GetView(ViewNo.Creature).OpenView),
                new EventDelegate.Callback(GetView(ViewNo.WeaponInventory).OpenView),
                new EventDelegate.Callback(GetView(ViewNo.ProtectionInventory).OpenView),
                new EventDelegate.Callback(GetView(ViewNo.AccessoryInventory).OpenView),
                null);

            GSingleton<StorageUser>.instance.itemRuneSort.Sort(new SortItem(GSingleton<StorageUser>.instance.lastItemSortType, GSingleton<StorageUser>.instance.lastItemSortOrder));

            _inventory = AddAttachUI<ItemInventory>(AttachUINo.ItemRuneInventory, GetPart<Transform>(Parts.InventoryPos));
            _inventory.inventoryType = InventoryType.RuneInv;
            _inventory.SetInvenType(false, _inventory.GetHideIds(InvenHideType.Equipped).ToArray());
            _inventory.RefreshAllDeckWithCheckState();
            _inventory.SetSellButton();
            // Repeats the refresh and sell-button setup, and also resets the scroll position and
            // portrait callbacks and enables touch (default true).
            SetDeckSettingMode(false);
            _contentsFrame.RefreshNewIconAllInventory();
        }

        public void SetDeckSettingMode(bool isSettingMode, bool isInventoryTouchEnable = true)
        {
            _inventory.ResetPosition();
            _inventory.ResetPortraitCallFunc();
            _inventory.RefreshAllDeckWithCheckState();
            _inventory.SetSellButton();
            _inventory.isTouchEnable = isInventoryTouchEnable;
        }

        // 화면에 적용되지 않은 변경사항을 적용하는 용도입니다. (스프라이트 변경 등)
        public void RefreshInventory()
        {
            _inventory.RefreshAllDeckWithCheckState();
        }

        public override void CloseView()
        {
            // Runs before base.CloseView, while _inventory still holds the type set in OpenView.
            GSingleton<StorageUser>.instance.ClearNewCreatureItemList(_inventory.inventoryType);

            base.CloseView();
        }
    }
}
