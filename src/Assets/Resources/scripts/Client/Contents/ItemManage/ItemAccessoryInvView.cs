/*
 * Runs the accessory tab of the item inventory. OpenView sets up the tab bar, sorts the stored
 * accessory list by the user's last sort type and order, and attaches an inventory UI under the
 * InventoryPos part. It then hides equipped items and refreshes every slot. _inventory is assigned
 * only in OpenView, so SetDeckSettingMode, RefreshInventory and CloseView need OpenView to have
 * run first. Closing the view clears the new-item marks for this inventory type.
 */
using UnityEngine;
using System.Linq;


namespace Creatures
{
    public class ItemAccessoryInvView : ContentsViewBase
    {
        enum Parts
        {
            InventoryPos = 1,

            NoData = 99
        }

        private Inventory       _inventory;
        private GameObject      _noDataGObject;

        public ItemAccessoryInvView() { }

        public override void OnInitialize()
        {
            // The no-data object starts hidden.
            _noDataGObject = GetPart<GameObject>(Parts.NoData);
            _noDataGObject.SetActive(false);
        }

        public override void OpenView()
        {
            base.OpenView();

            ContentsViewBase._contentsFrame.OpenTabFrame(3, "Tab_Creature", "Tab_Weapon", "Tab_Protection", "Tab_Accessory", "Tab_Rune");
            ContentsViewBase._contentsFrame.SetTabdelegate(
                 new EventDelegate.Callback(ContentsViewBase.GetView(ViewNo.Creature).OpenView),
                 new EventDelegate.Callback(ContentsViewBase.GetView(ViewNo.WeaponInventory).OpenView),
                 new EventDelegate.Callback(ContentsViewBase.GetView(ViewNo.ProtectionInventory).OpenView),
                 null,
                 new EventDelegate.Callback(ContentsViewBase.GetView(ViewNo.RuneInventory).OpenView));


            // Sorting comes before the inventory UI is attached and refreshed, so the list is
            // shown in the user's last chosen order.
            GSingleton<StorageUser>.instance.itemAccessorySort.Sort(new SortItem(GSingleton<StorageUser>.instance.lastItemSortType, GSingleton<StorageUser>.instance.lastItemSortOrder));
            _inventory = (ItemInventory)AddAttachUI(AttachUINo.ItemAccessoryInventory, GetPart<Transform>(Parts.InventoryPos));
            _inventory.inventoryType = InventoryType.AccessoryInv;
            // Passes the ids of equipped accessories so the inventory leaves them out.
            _inventory.SetInvenType(false, _inventory.GetHideIds(InvenHideType.Equipped).ToArray());

            _inventory.RefreshAllDeckWithCheckState();
            _inventory.SetSellButton();

            SetDeckSettingMode(false);

            ContentsViewBase._contentsFrame.RefreshNewIconAllInventory();
        }

        /// <summary>
        /// Resets scroll position and portrait callbacks, redraws every slot and the sell button,
        /// then sets whether the inventory accepts touches, which is true unless a caller passes
        /// false.
        /// </summary>
        public void SetDeckSettingMode(bool isSettingMode, bool isInventoryTouchEnable = true)
        {
            _inventory.ResetPosition();
            _inventory.ResetPortraitCallFunc();

            _inventory.RefreshAllDeckWithCheckState();

            _inventory.SetSellButton();

            _inventory.isTouchEnable = isInventoryTouchEnable;
        }

        public void RefreshInventory()
        {
            _inventory.RefreshAllDeckWithCheckState();
        }

        public override void CloseView()
        {
            // Clears the new marks for this inventory's type before the base close runs.
            GSingleton<StorageUser>.instance.ClearNewCreatureItemList(_inventory.inventoryType);

            base.CloseView();
        }


    }

}
