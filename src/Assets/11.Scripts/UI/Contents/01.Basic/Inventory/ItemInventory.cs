/*
 * Shows one category of the player's items (weapon, protection, accessory or rune, chosen by
 * inventoryType) in a scrolling grid that keeps only a few rows of portrait objects alive and
 * rebinds them as the view scrolls. RefreshInventory builds the visible id list from the stored
 * sort list minus hidden ids, sizes the portrait pool through MakeItemBag and fills the first
 * rows. UpdateListViewer, started in Attach, then reads the panel offset every frame and passes
 * each row crossed to LoadRecycleItem. Sorting and bag expansion rewrite shared StorageUser data
 * and reload the grid through _refreshFunc. Selections live in selectedIds, so rebound portraits
 * can restore their highlight.
 */
using UnityEngine;
using Creatures;
using NorreNor;
using System.Collections;
using System.Collections.Generic;

namespace Creatures
{
    /// <summary>
    /// The four InventoryType cases WeaponInv, ProtectionInv, AccessoryInv and RuneInv are handled
    /// by parallel switch statements throughout the class. Any other inventoryType leaves the
    /// per-type enumerators and lists null, so a new category needs every switch extended together.
    /// </summary>
    public class ItemInventory : Inventory
    {
        #region .. Sort
        /// <summary>
        /// Keys are slot indices 0..Count-1 with no gaps, and several loops index _portraits[i] by
        /// counter. Row r of the cached grid uses keys starting at (r * _maxHorizontal) %
        /// _itemCachedCount, which is what LoadRecycleItem relies on.
        /// </summary>
        private SortedDictionary<int, ItemPortrait> _portraits = new SortedDictionary<int, ItemPortrait>();	// key_bag, Slot
        #endregion

        #region SortType

        /// <summary>
        /// Cast from the sort button's index in SortSelect and reloaded from
        /// StorageUser.lastItemSortType on every refresh, so the enum order must match the button
        /// order set in OnInitialize.
        /// </summary>
        private ItemInvenSortType _curSortType;
        private EventDelegate.Callback _portraitCallFunc;
        /// <summary>
        /// Assigned at the end of RefreshInventory. Until the first refresh it is null, and
        /// ClickSort and RequestInventoryExpansion skip reloading the grid.
        /// </summary>
        private EventDelegate.Callback _refreshFunc;

        #endregion

        /// <summary>
        /// Cached once in OnInitialize; OpenPopup shows item details through it.
        /// </summary>
        ItemPopup _itemPopup;

        #region Tutorial Check
        bool m_ChangeTutorialReinforceCheck;
        /// <summary>
        /// Written only by SetReinforceMatSolt in this class.
        /// </summary>
        int m_ChangeTutorialReinforceCreatureID;
        #endregion

        #region .. Virtual Scroll

        /// <summary>
        /// Set by OpenBuyBagSlotPopup for the next purchase order and read by ExpandAddInven when
        /// the player confirms, so the cost popup must run before the confirmation callback.
        /// </summary>
        private ItemType _costType;
        private int _nextCost;

        /// <summary>
        /// Number of rows the view has scrolled past, as last handled by UpdateListViewer.
        /// RefreshInventory resets it to 0 because the refill lays the pool out again from row 0.
        /// </summary>
        private int _preOffsetLineCount;
        /// <summary>
        /// Rows of portraits kept alive: the rows that fit in the panel plus three, computed in
        /// RefreshInventory.
        /// </summary>
        private int _itemCachedLine;

        #endregion

        /// <summary>
        /// Read from the button's transform on every access.
        /// </summary>
        public Vector3 addBagButtonPos
        {
            get
            {
                return _addBagButton.transform.localPosition;
            }
        }

        /// <summary>
        /// Wires the buttons once. _SortButtonList must hold at least ten buttons. Each of the
        /// first four gets a label from the localized ItemInvenSortType name for its index and a
        /// SortSelect handler carrying that index; the remaining six are hidden.
        /// </summary>
        public override void OnInitialize()
        {
            base.OnInitialize();

            int sortCount = 4;

            //for popList
            for (int i = 0; i < 10; i++)
            {
                if (i < sortCount)
                {
                    UI.GetUIChildList<UILabel>(_SortButtonList[i].gameObject)[0].text = Localization.Get(((ItemInvenSortType)i).ToString());

                    // The delegate is bound by method name so that the index can be stored in its
                    // first parameter, which SortSelect receives as selectIndex.
                    EventDelegate ed = new EventDelegate(this, "SortSelect");
                    ed.parameters[0].value = i;

                    EventDelegate.Add(_SortButtonList[i].onClick, ed);
                }
                else _SortButtonList[i].gameObject.SetActive(false);
            }

            EventDelegate.Add(_sortOrderButton.onClick, OnClickOrder);
            EventDelegate.Add(_addBagButton.onClick, OpenBuyBagSlotPopup);
            EventDelegate.Add(_sellButton.onClick, OpenSellView);
            _itemPopup = PopupBase.GetPopup(PopupUINo.ItemPopup).GetComponent<ItemPopup>();
        }

        /// <summary>
        /// Restores the sort label, moves new items to the front of the current category's list,
        /// then starts the per-frame scroll watcher that drives row recycling.
        /// </summary>
        public override void Attach(Transform parentTrs)
        {
            base.Attach(parentTrs);

            _sortButtonLabel.text = Localization.Get(_curSortType.ToString());
            EquipSort();

            StartCoroutine(UpdateListViewer(_scrollPanel, _scrollView));
        }

        public override void Detach()
        {
            base.Detach();
            StopCoroutine("UpdateListViewer");
        }

        /// <summary>
        /// Total portraits in the recycled pool. Example: 8 cached lines with 5 columns give 40
        /// portraits.
        /// </summary>
        private int _itemCachedCount
        {
            get
            {
                return _itemCachedLine * _maxHorizontal;
            }
        }

        /// <summary>
        /// Places a portrait by its data index: column = order % _maxHorizontal and row = order /
        /// _maxHorizontal, each step being portrait size plus spacing. Example with size 100,
        /// spacing 10 and 5 columns: space is 110 and startOffset is 220, so order 7 (column 2, row
        /// 1) lands at x = -220 + 220 = 0, y = -110. An even column count adds half a step to the
        /// start, so 4 columns give startOffset 275.
        /// </summary>
        private void SetInfoPosition(ItemPortrait icon, int order)
        {
            int space = _portraitWantSize + _gridSpacing;
            int startOffset = ((_maxHorizontal % 2 == 0) ? space * 2 + (space / 2) : space * 2);

            float posY = 0f;
            float posX = -startOffset + space * (order % _maxHorizontal);
            // Rows step downward from zero. The value is passed as the second, vertical coordinate
            // despite its name.
            float posZ = posY - space * (order / _maxHorizontal);

            icon.SetScale(_portraitScaling, _portraitScaling);
            icon.SetPosition(posX, posZ);
        }

        /// <summary>
        /// Loops forever, one pass per frame. It converts the panel clip offset into a count of
        /// rows scrolled past and recycles one row of portraits for each row crossed since the last
        /// pass. A fast fling that crosses several rows in one frame still has every row processed
        /// in order.
        /// </summary>
        public IEnumerator UpdateListViewer(UIPanel panel, UIScrollView scrollView)
        {
            while (true)
            {
                // Runs only when the content exceeds the view; otherwise no row is recycled and
                // the layout from RefreshInventory stays.
                if (scrollView.shouldMoveVertically == true)
                {
                    float panelOffsetHeight = panel.clipOffset.y - (_portraitWantSize + _gridSpacing * 0.7f);
                    // Example with size 100 and spacing 10: clipOffset.y 0 gives -107 / 110,
                    // truncated to 0 rows. clipOffset.y -300 gives -407 / 110 = -3.7, truncated to
                    // -3 and negated to 3 rows. Scrolling down makes clipOffset.y more negative,
                    // so the count grows.
                    int offsetLineCount = -((int)(panelOffsetHeight / (_portraitWantSize + _gridSpacing)));

                    if (offsetLineCount > _preOffsetLineCount)
                    {
                        // Scrolling down: each newly passed row j sends offset j * _maxHorizontal,
                        // so the row that left the top is rebound further down.
                        for (int j = _preOffsetLineCount + 1; j <= offsetLineCount; j++)
                        {
                            int offsetOrderCount = j * _maxHorizontal;

                            LoadRecycleItem(offsetOrderCount, true);
                        }

                        _preOffsetLineCount = offsetLineCount;
                    }
                    else if (offsetLineCount < _preOffsetLineCount)
                    {
                        // Scrolling up: rows are restored from the one just above the old position
                        // down to the new one, bringing each upper data row back into its home
                        // portraits.
                        for (int j = _preOffsetLineCount - 1; j >= offsetLineCount; j--)
                        {
                            int offsetOrderCount = j * _maxHorizontal;

                            LoadRecycleItem(offsetOrderCount, false);
                        }

                        _preOffsetLineCount = offsetLineCount;
                    }
                }

                yield return null;
            }
        }

        /// <summary>
        /// Rebinds one row of pooled portraits, keys startOrder to startOrder + _maxHorizontal - 1,
        /// to data indices starting at startIndex, and moves them to that position.
        /// </summary>
        private void LoadRecycleItem(int offsetOrderCount, bool isLowerData)
        {
            // Going down, the row above the offset (row j - 1) moves _itemCachedLine rows ahead.
            // Example with 5 columns and 40 cached portraits, j = 3: offset 15, 15 - 5 = 10, order
            // = 10 / 40 + 1 = 1, startOrder 10, startIndex 50, so keys 10..14 move from row 2 to
            // row 10. For j = 9: 40 gives order 2, startOrder 0 and startIndex 80.
            int order = ((offsetOrderCount - _maxHorizontal) / _itemCachedCount) + 1;
            int startOrder = ((offsetOrderCount - _maxHorizontal) % _itemCachedCount);
            int startIndex = startOrder + (_itemCachedCount * order);

            // Going up, row j gets its own data back: keys starting at (j * _maxHorizontal) %
            // _itemCachedCount show data from index j * _maxHorizontal. For example, j = 2 puts
            // keys 10..14 at indices 10..14.
            if (!isLowerData)
            {
                startOrder = offsetOrderCount % _itemCachedCount;
                startIndex = offsetOrderCount;
            }

            // The C# remainder keeps the dividend's sign. Row 0 when going down (0 - 5 = -5), or
            // any negative row when going up (panel pulled past the top), gives a negative
            // startOrder, and nothing is recycled.
            if (startOrder < 0)
            {
                return;
            }

            int totalSlot = 0;
            int MaxCount = 0;

            switch (inventoryType)
            {
                case InventoryType.WeaponInv:
                    MaxCount = _storageUser.itemWeaponSlotCount;
                    break;
                case InventoryType.ProtectionInv:
                    MaxCount = _storageUser.itemProtectionSlotCount;
                    break;
                case InventoryType.AccessoryInv:
                    MaxCount = _storageUser.itemAccessorySlotCount;
                    break;
                case InventoryType.RuneInv:
                    MaxCount = _storageUser.itemRuneSlotCount;
                    break;
            }

            // Capacity, not item count, sets how many slots show, so empty capacity slots appear
            // as reset portraits. When items reach capacity, or hide mode is on, only real items
            // count. Example: capacity 30 with 12 items gives 30 slots; in hide mode it gives 12.
            if (MaxCount - 1 < _invenIds.Count || _isHideMode == true)
                totalSlot = _invenIds.Count;
            else
                totalSlot = MaxCount;

            if (startIndex >= totalSlot)
            {
                return;
            }

            for (int i = 0; i < _maxHorizontal; i++)
            {
                // This lookup comes before the range check below, so key startOrder + i must exist
                // in the pool even for slots past totalSlot.
                ItemPortrait icon = _portraits[startOrder + i];

                if (startIndex + i >= totalSlot)
                {
                    icon.gameObject.SetActive(false);
                }
                else
                {
                    if (startIndex + i < _invenIds.Count && startIndex + i > -1)
                    {
                        ItemData itemdata = _storageUser.GetInvenItemDataAsNo(_invenIds[startIndex + i]);

                        icon.SetItemPortrait(itemdata);
                        icon.SetSlotCallFunc(_runPortraitDel);

                        // The highlight comes from selectedIds, so selections survive recycling;
                        // it is only switched on here.
                        if (selectedIds.Contains(itemdata.itemId))
                        {
                            icon.SelectSlot(true);
                        }

                        switch (inventoryType)
                        {
                            case InventoryType.WeaponInv:
                                if (_storageUser.newWeaponList.Contains(itemdata.itemId))
                                    icon.EnableNewIcon(true);
                                else
                                    icon.EnableNewIcon(false);
                                break;
                            case InventoryType.ProtectionInv:
                                if (_storageUser.newProtectionList.Contains(itemdata.itemId))
                                    icon.EnableNewIcon(true);
                                else
                                    icon.EnableNewIcon(false);
                                break;
                            case InventoryType.AccessoryInv:
                                if (_storageUser.newAccesaryList.Contains(itemdata.itemId))
                                    icon.EnableNewIcon(true);
                                else
                                    icon.EnableNewIcon(false);
                                break;
                            case InventoryType.RuneInv:
                                if (_storageUser.newRuneList.Contains(itemdata.itemId))
                                    icon.EnableNewIcon(true);
                                else
                                    icon.EnableNewIcon(false);
                                break;
                        }

                        // Shows the localized "Max" text in its own colour once the level reaches
                        // the table maximum; otherwise it shows the number.
                        if (itemdata.level >= TableCreatureItem.GetItemMaxLevel(itemdata.tableIndex))
                        {
                            icon.level.text = Localization.Get("Max");
                            icon.level.color = UIDirectionHandler.GetPortraitMaxLevelColor();
                        }
                        else
                        {
                            icon.level.text = itemdata.level.ToString();
                            icon.level.color = UIDirectionHandler.GetPortraitLevelColor();
                        }
                    }
                    else
                    {
                        // A slot within capacity but past the last item is cleared and stays
                        // visible.
                        icon.ResetSlot();
                    }

                    icon.gameObject.SetActive(true);
                }

                // The position always follows the data index, including for deactivated slots.
                SetInfoPosition(icon, startIndex + i);
            }
        }

        /// <summary>
        /// Builds the ids to hide around a chosen item. It stores selectItemNo in _hideNo, which
        /// RefreshInventory then leaves out of the grid, so the grid reflects it only after a
        /// refresh. The chosen item heads the list when its number is positive. Every other item in
        /// the category is added by the first matching rule, in the order Equipped,
        /// DifferentRarity, Lock, MaxLevel. Passing no hide types yields only the chosen item.
        /// </summary>
        public List<int> GetHideItemIds(int selectItemNo, params InvenHideType[] invenHideType)
        {
            _hideNo = selectItemNo;
            ItemData selectItemData = _storageUser.GetInvenItemDataAsNo(selectItemNo);

            List<int> hideList = new List<int>();
            List<InvenHideType> invenHideTypeList = new List<InvenHideType>();

            for (int i = 0; i < invenHideType.Length; i++)
            {
                invenHideTypeList.Add(invenHideType[i]);
            }

            hideList.Clear();
            // A non-positive number means no chosen item, so only the rule checks apply.
            if (0 < selectItemNo)
            {
                hideList.Add(selectItemData.itemId);
            }

            IDictionaryEnumerator itemIdInInvenIt = null;

            // For any inventoryType not listed, the enumerator stays null and MoveNext below
            // throws.
            switch (inventoryType)
            {
                case InventoryType.WeaponInv:
                    itemIdInInvenIt = _storageUser.invenItemWeapon.GetEnumerator();
                    break;
                case InventoryType.ProtectionInv:
                    itemIdInInvenIt = _storageUser.invenItemProtection.GetEnumerator();
                    break;
                case InventoryType.AccessoryInv:
                    itemIdInInvenIt = _storageUser.invenItemAccessory.GetEnumerator();
                    break;
                case InventoryType.RuneInv:
                    itemIdInInvenIt = _storageUser.invenItemRune.GetEnumerator();
                    break;
            }

            // 해당 인벤토리에 있는 Id List를 검색해서 만족하는게 있으면 Hide List에 추가
            while (itemIdInInvenIt.MoveNext())
            {
                ItemData tempItemData = (ItemData)itemIdInInvenIt.Value;

                // Skips the chosen item, which was added first.
                if (true == hideList.Contains(tempItemData.itemId))
                {
                    continue;
                }
                // 장비한 상태
                else if (true == invenHideTypeList.Contains(InvenHideType.Equipped) && true == GSingleton<StorageUser>.instance.itemEquipList.Contains(tempItemData.itemId))
                {
                    hideList.Add(tempItemData.itemId);
                }
                // 착용한 게 아닌 다른 아이템 Rarity가 일치하지 않은 상태
                else if (true == invenHideTypeList.Contains(InvenHideType.DifferentRarity) && TableCreatureItem.GetItemRarity(tempItemData.tableIndex) != TableCreatureItem.GetItemRarity(selectItemData.tableIndex))
                {
                    hideList.Add(tempItemData.itemId);
                }
                // lock 된 상태
                else if (true == invenHideTypeList.Contains(InvenHideType.Lock) && true == tempItemData.isLock)
                {
                    hideList.Add(tempItemData.itemId);
                }
                // 강화 최대인 상태
                else if (true == invenHideTypeList.Contains(InvenHideType.MaxLevel) && TableCreatureItem.GetItemMaxLevel(tempItemData.tableIndex) <= tempItemData.level)
                {
                    hideList.Add(tempItemData.itemId);
                }
            }

            return hideList;
        }

        /// <summary>
        /// Same scan without a reference item. Equipped items are hidden first and skip every other
        /// rule. Otherwise MaxLevel and MaxRarity (rarity 6 or more) are tested separately, then
        /// Lock or, failing that, the first role type whose restrict type matches. OpenSellView
        /// calls this with Equipped and Lock to count the items that cannot be sold.
        /// </summary>
        public override List<int> GetHideIds(params InvenHideType[] invenHideType)
        {
            List<int> hideList = new List<int>();
            List<InvenHideType> invenHideTypeList = new List<InvenHideType>();

            for (int i = 0; i < invenHideType.Length; i++)
            {
                invenHideTypeList.Add(invenHideType[i]);
            }

            hideList.Clear();

            IDictionaryEnumerator itemIdInInvenIt = null;

            switch (inventoryType)
            {
                case InventoryType.WeaponInv:
                    itemIdInInvenIt = _storageUser.invenItemWeapon.GetEnumerator();
                    break;
                case InventoryType.ProtectionInv:
                    itemIdInInvenIt = _storageUser.invenItemProtection.GetEnumerator();
                    break;
                case InventoryType.AccessoryInv:
                    itemIdInInvenIt = _storageUser.invenItemAccessory.GetEnumerator();
                    break;
                case InventoryType.RuneInv:
                    itemIdInInvenIt = _storageUser.invenItemRune.GetEnumerator();
                    break;
            }

            // 해당 인벤토리에 있는 Id List를 검색해서 만족하는게 있으면 Hide List에 추가
            while (itemIdInInvenIt.MoveNext())
            {
                ItemData tempItemData = (ItemData)itemIdInInvenIt.Value;

                if (true == hideList.Contains(tempItemData.itemId))
                {
                    continue;
                }
                // 장비한 상태
                else if (invenHideTypeList.Contains(InvenHideType.Equipped) && GSingleton<StorageUser>.instance.itemEquipList.Contains(tempItemData.itemId))
                {
                    hideList.Add(tempItemData.itemId);
                }
                else
                {
                    // 강화 최대인 상태
                    if (invenHideTypeList.Contains(InvenHideType.MaxLevel) && TableCreatureItem.GetItemMaxLevel(tempItemData.tableIndex) <= tempItemData.level)
                    {
                        hideList.Add(tempItemData.itemId);
                    }

                    // 계급이 최상급(6이상)인 아이템
                    if (invenHideTypeList.Contains(InvenHideType.MaxRarity) && TableCreatureItem.GetItemRarity(tempItemData.tableIndex) >= 6)
                    {
                        // An item already added by MaxLevel leaves its pass here through continue,
                        // skipping the Lock and role checks.
                        if (hideList.Contains(tempItemData.itemId))
                        {
                            continue;
                        }
                        hideList.Add(tempItemData.itemId);
                    }

                    // lock 된 상태
                    if (invenHideTypeList.Contains(InvenHideType.Lock) && true == tempItemData.isLock)
                    {
                        hideList.Add(tempItemData.itemId);
                    }
                    // isPowerHit 중 attacker인 상태
                    else if (invenHideTypeList.Contains(InvenHideType.AttackerType) && TableCreatureItem.GetItemRestrictType(tempItemData.tableIndex) == CreatureStatType.Attacker)
                    {
                        hideList.Add(tempItemData.itemId);
                    }
                    // isPowerHit 중 balance인 상태
                    else if (invenHideTypeList.Contains(InvenHideType.BalanceType) && TableCreatureItem.GetItemRestrictType(tempItemData.tableIndex) == CreatureStatType.Balance)
                    {
                        hideList.Add(tempItemData.itemId);
                    }
                    // isPowerHit 중 defender인 상태
                    else if (invenHideTypeList.Contains(InvenHideType.DefenderType) && TableCreatureItem.GetItemRestrictType(tempItemData.tableIndex) == CreatureStatType.Defender)
                    {
                        hideList.Add(tempItemData.itemId);
                    }
                    // isPowerHit 중 healer인 상태
                    else if (invenHideTypeList.Contains(InvenHideType.HealerType) && TableCreatureItem.GetItemRestrictType(tempItemData.tableIndex) == CreatureStatType.Healer)
                    {
                        hideList.Add(tempItemData.itemId);
                    }
                    // isPowerHit 중 mage인 상태
                    else if (invenHideTypeList.Contains(InvenHideType.MageType) && TableCreatureItem.GetItemRestrictType(tempItemData.tableIndex) == CreatureStatType.Mage)
                    {
                        hideList.Add(tempItemData.itemId);
                    }
                }
            }

            return hideList;
        }

        /// <summary>
        /// Opens the detail popup for the portrait that raised the event
        /// (ItemPortraitBase.current). The last-selected creature and item numbers are cleared
        /// first. Viewing an item removes it from its category's new list and turns off its new
        /// icon, which also stops EquipSort from pulling it to the front.
        /// </summary>
        public override void OpenPopup()
        {
            _storageUser.lastSelectCreatureNo = -1;
            _storageUser.prevLastSelectCreatureNo = -1;
            _storageUser.lastSelectItemNo = -1;

            base.OpenPopup();

            ItemData itemData = _storageUser.GetInvenItemDataAsNo(ItemPortraitBase.current.itemId);

            // When no item data is found for the portrait, nothing opens and the new flags are
            // left alone.
            if (itemData == null)
                return;

            switch (inventoryType)
            {
                case InventoryType.WeaponInv:
                    if (_storageUser.newWeaponList.Contains(itemData.itemId))
                    {
                        _storageUser.newWeaponList.Remove(itemData.itemId);
                        ((ItemPortrait)ItemPortraitBase.current).EnableNewIcon(false);
                    }
                    break;
                case InventoryType.ProtectionInv:
                    if (_storageUser.newProtectionList.Contains(itemData.itemId))
                    {
                        _storageUser.newProtectionList.Remove(itemData.itemId);
                        ((ItemPortrait)ItemPortraitBase.current).EnableNewIcon(false);
                    }
                    break;
                case InventoryType.AccessoryInv:
                    if (_storageUser.newAccesaryList.Contains(itemData.itemId))
                    {
                        _storageUser.newAccesaryList.Remove(itemData.itemId);
                        ((ItemPortrait)ItemPortraitBase.current).EnableNewIcon(false);
                    }
                    break;
                case InventoryType.RuneInv:
                    if (_storageUser.newRuneList.Contains(itemData.itemId))
                    {
                        _storageUser.newRuneList.Remove(itemData.itemId);
                        ((ItemPortrait)ItemPortraitBase.current).EnableNewIcon(false);
                    }
                    break;
            }


            _itemPopup.OpenPopup(itemData, true);
        }

        /// <summary>
        /// Sizes the pool to makeBagCount portraits keyed 0..makeBagCount-1. Shrinking rebuilds
        /// from scratch: highlights are cleared, every portrait is destroyed, and all are
        /// recreated. Growing keeps the existing portraits, reactivates them and adds new ones from
        /// the ItemPortrait prefab on the UI layer. New portraits start empty; RefreshInventory
        /// binds data afterwards.
        /// </summary>
        private void MakeItemBag(int makeBagCount)
        {
            if (_portraits.Count > makeBagCount)
            {
                ResetSelected();

                // Counts down and removes by index, which assumes keys 0..Count-1 with no gaps.
                for (int i = _portraits.Count - 1; i >= 0; --i)
                {
                    Destroy(_portraits[i].gameObject);
                    _portraits.Remove(i);
                }
            }

            for (int i = 0; i < makeBagCount; ++i)
            {
                if (_portraits.ContainsKey(i))
                {
                    _portraits[i].gameObject.SetActive(true);
                }
                else
                {
                    Transform trs = ResourceLoader.CreatePrefab("UI", "ItemPortrait", _bagGrid.transform).transform;
                    var icon = trs.GetComponent<ItemPortrait>();
                    Util.Layer.ChangeLayersRecursively(icon.transform, "UI");

                    icon.SetItemPortrait(null);
                    _portraits.Add(i, icon);
                }
            }

            List<int> exceptPortraitIndexList = new List<int>();

            for (int i = makeBagCount; i < _portraits.Count; ++i)
            {
                exceptPortraitIndexList.Add(i);
            }

            int workMaxInvenCount = 0;

            switch (inventoryType)
            {
                case InventoryType.WeaponInv:
                    workMaxInvenCount = _storageUser.itemWeaponSlotCount;
                    break;
                case InventoryType.ProtectionInv:
                    workMaxInvenCount = _storageUser.itemProtectionSlotCount;
                    break;
                case InventoryType.AccessoryInv:
                    workMaxInvenCount = _storageUser.itemAccessorySlotCount;
                    break;
                case InventoryType.RuneInv:
                    workMaxInvenCount = _storageUser.itemRuneSlotCount;
                    break;
            }

            for (int i = 0; i < exceptPortraitIndexList.Count; ++i)
            {
                if (_portraits.Count > workMaxInvenCount)
                {
                    Destroy(_portraits[exceptPortraitIndexList[i]].gameObject);
                    _portraits.Remove(exceptPortraitIndexList[i]);
                }
            }

            if (_portraits.ContainsKey(_hideNo))
            {
                _portraits[_hideNo].ResetSlot();
            }

            if (_portraits.ContainsKey(_hideMatNo))
            {
                _portraits[_hideMatNo].ResetSlot();
            }
        }

        private void EnableAllPortrait()
        {
            foreach (ItemPortrait portrait in _portraits.Values)
            {
                portrait.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Used in hide mode. It deactivates every portrait whose itemId is 0 or less and hides the
        /// add-bag button, so only portraits with a positive itemId stay visible.
        /// </summary>
        private void HideEmptySlot()
        {
            for (int i = 0; i < _portraits.Count; i++)
            {
                if (0 >= _portraits[i].itemId)
                {
                    _portraits[i].gameObject.SetActive(false);
                }
            }
            _addBagButton.gameObject.SetActive(false);
        }

        /// <summary>
        /// Both refresh entry points reload the whole grid in the same way.
        /// </summary>
        public override void RefreshAllDeckWithCheckState()
        {
            RefreshInventory();
        }

        public override void RefreshCurDeckWithCheckState()
        {
            RefreshInventory();
        }

        /// <summary>
        /// inventory bag reset
        /// </summary>	
        public void RefreshInventory()
        {
            _preOffsetLineCount = 0;
            _bagScrollView.DisableSpring();

            // Integer division. Example: a 600-unit view with space 110 gives 600 / 110 = 5 rows,
            // plus 3, so 8 cached rows.
            int itemCachedLine = ((int)(_scrollPanel.GetViewSize().y) / (_portraitWantSize + _gridSpacing));
            _itemCachedLine = itemCachedLine + 3;

            _invenIds.Clear();

            IDictionaryEnumerator itemIdInInvenIt = null;
            List<ItemData> itemSortList = null;

            int MaxCount = 0;

            switch (inventoryType)
            {
                case InventoryType.WeaponInv:
                    itemIdInInvenIt = _storageUser.invenItemWeapon.GetEnumerator();
                    itemSortList = _storageUser.itemWeaponSort;
                    MaxCount = _storageUser.itemWeaponSlotCount;
                    break;
                case InventoryType.ProtectionInv:
                    itemIdInInvenIt = _storageUser.invenItemProtection.GetEnumerator();
                    itemSortList = _storageUser.itemProtectionSort;
                    MaxCount = _storageUser.itemProtectionSlotCount;
                    break;
                case InventoryType.AccessoryInv:
                    itemIdInInvenIt = _storageUser.invenItemAccessory.GetEnumerator();
                    itemSortList = _storageUser.itemAccessorySort;
                    MaxCount = _storageUser.itemAccessorySlotCount;
                    break;
                case InventoryType.RuneInv:
                    itemIdInInvenIt = _storageUser.invenItemRune.GetEnumerator();
                    itemSortList = _storageUser.itemRuneSort;
                    MaxCount = _storageUser.itemRuneSlotCount;
                    break;
            }

            // Order comes from the stored sort list. Ids equal to _hideNo or _hideMatNo, or found
            // in _hideList, are left out, so every later index refers only to shown items.
            for (int i = 0; i < itemSortList.Count; i++)
            {
                if (itemSortList[i].itemId == _hideNo)
                {
                    continue;
                }

                if (itemSortList[i].itemId == _hideMatNo)
                {
                    continue;
                }

                if (true == _hideList.Contains(itemSortList[i].itemId))
                {
                    continue;
                }

                _invenIds.Add(itemSortList[i].itemId);
            }

            int makeCount;

            // Example with 40 cached portraits: capacity 30 and 12 items gives 30; capacity 100 is
            // capped at 40; 45 items over capacity 30 is also capped at 40.
            if (MaxCount > _invenIds.Count)
                makeCount = MaxCount;
            else
                makeCount = _invenIds.Count;

            if (makeCount > _itemCachedCount)
                makeCount = _itemCachedCount;

            MakeItemBag(makeCount);

            int gridCreateIndex = 0;

            // SortedDictionary enumerates in ascending key order, so key k is placed at data index
            // k and starts cleared.
            itemIdInInvenIt = _portraits.GetEnumerator();

            while (itemIdInInvenIt.MoveNext())
            {
                ItemPortrait icon = (ItemPortrait)itemIdInInvenIt.Value;

                SetInfoPosition(icon, gridCreateIndex);

                icon.SetItemPortrait(null);

                ++gridCreateIndex;
            }

            // Only the first min(cached, item count) items are bound now; later ones arrive
            // through LoadRecycleItem as the view scrolls.
            int count = _itemCachedCount;

            if (_invenIds.Count < _itemCachedCount)
            {
                count = _invenIds.Count;
            }

            for (int i = 0; i < count; ++i)
            {
                if (_portraits.Count <= i)
                {
                    continue;
                }

                ItemData itemData = _storageUser.GetInvenItemDataAsNo(_invenIds[i]);

                ItemPortrait icon = _portraits[i];

                icon.SetItemPortrait(itemData);

                if (selectedIds.Contains(itemData.itemId))
                {
                    icon.SelectSlot(true);
                }

                switch (inventoryType)
                {
                    case InventoryType.WeaponInv:
                        if (_storageUser.newWeaponList.Contains(itemData.itemId))
                            icon.EnableNewIcon(true);
                        else
                            icon.EnableNewIcon(false);
                        break;
                    case InventoryType.ProtectionInv:
                        if (_storageUser.newProtectionList.Contains(itemData.itemId))
                            icon.EnableNewIcon(true);
                        else
                            icon.EnableNewIcon(false);
                        break;
                    case InventoryType.AccessoryInv:
                        if (_storageUser.newAccesaryList.Contains(itemData.itemId))
                            icon.EnableNewIcon(true);
                        else
                            icon.EnableNewIcon(false);
                        break;
                    case InventoryType.RuneInv:
                        if (_storageUser.newRuneList.Contains(itemData.itemId))
                            icon.EnableNewIcon(true);
                        else
                            icon.EnableNewIcon(false);
                        break;
                }

                icon.SetSlotCallFunc(_runPortraitDel);

                if (itemData.level >= TableCreatureItem.GetItemMaxLevel(itemData.tableIndex))
                {
                    icon.level.text = Localization.Get("Max");
                    icon.level.color = UIDirectionHandler.GetPortraitMaxLevelColor();
                }
                else
                {
                    icon.level.text = itemData.level.ToString();
                    icon.level.color = UIDirectionHandler.GetPortraitLevelColor();
                }

                // The portrait whose item matches requestedItemId is put in the Upgrade state.
                if (_storageUser.requestedItemId == itemData.itemId)
                {
                    icon.ChangeState(PortraitState.Upgrade);
                }
            }

            // 인벤에 있는 총 갯수
            int itemSortListCount = itemSortList.Count;

            // Hide mode hides portraits with no positive itemId. Otherwise every pooled portrait
            // is shown, including empty capacity slots.
            if (_isHideMode)
                HideEmptySlot();
            else
                EnableAllPortrait();

            // Example: 25 stored items with _hideCount 2 and capacity 30 prints 23/30, with the
            // capacity coloured by the NGUI colour tag.
            itemSortListCount = itemSortListCount - _hideCount;
            GetPart<UILabel>(Parts.LabelInvenStack).text = string.Format("{0}/[ffed00]{1}", itemSortListCount, MaxCount);

            _refreshFunc = RefreshCurDeckWithCheckState;
            _bagScrollView.enabled = true;

            // The controls reflect the stored settings rather than this instance's fields, so they
            // match what ClickSort last saved.
            _curSortType = _storageUser.lastItemSortType;
            _sortButtonLabel.text = Localization.Get(_curSortType.ToString());

            _curSortOrder = _storageUser.lastItemSortOrder;
            // false shows the down-check text with the arrow unflipped; true shows the up-check
            // text with the arrow flipped vertically.
            if (_curSortOrder == false)
            {
                _sortOrderLabel.text = Localization.Get("BookFilterDownCheck");
                _sortOrderIcon.flip = UIBasicSprite.Flip.Nothing;
            }
            else
            {
                _sortOrderLabel.text = Localization.Get("BookFilterUpCheck");
                _sortOrderIcon.flip = UIBasicSprite.Flip.Vertically;
            }
        }

        /// <summary>
        /// First step of bag expansion. It works out the next purchase's price from the expansion
        /// table and shows a cost popup whose confirm button calls ExpandAddInven. Once the slot
        /// count reaches the table maximum, only a caution popup appears.
        /// </summary>
        private void OpenBuyBagSlotPopup()
        {
            // The expansion table key for this category is a base code plus the category's integer
            // value.
            int inventorycode = 550001001 + UI.ToInt(inventoryType);
            int firstcount = TableInventoryExpansion.GetFirstInventoryAmount(inventorycode);
            int maxcount = TableInventoryExpansion.GetMaxInventoryAmount(inventorycode);

            int currcount = 0;
            int addSlot = 0;

            switch (inventoryType)
            {
                case InventoryType.WeaponInv:
                    currcount = _storageUser.itemWeaponSlotCount;
                    addSlot = TableInitData.GetWeaponItemInventoryExpansion(1);
                    break;
                case InventoryType.ProtectionInv:
                    currcount = _storageUser.itemProtectionSlotCount;
                    addSlot = TableInitData.GetProtectInventoryExpansion(1);
                    break;
                case InventoryType.AccessoryInv:
                    currcount = _storageUser.itemAccessorySlotCount;
                    addSlot = TableInitData.GetAccesorryInventoryExpansion(1);
                    break;
                case InventoryType.RuneInv:
                    currcount = _storageUser.itemRuneSlotCount;
                    addSlot = TableInitData.GetRuneInventoryExpansion(1);
                    break;
            }

            if (currcount >= maxcount)
            {
                GlobalSystemPopup.OpenPopup(true);
                GlobalSystemPopup.SetPopup("Title_Caution", "Cont_ExpandInvenMax", false);
            }
            else
            {
                // Number of expansions already bought, used as the purchase order for the price
                // lookup. Example: first amount 50, current 70 and 10 slots per expansion give
                // order 2. addSlot must be non-zero here.
                int nextcount = (currcount - firstcount) / addSlot;
                _costType = TableInventoryExpansion.GetInventoryExpansionCostTypeByOrder(inventorycode, nextcount);
                _nextCost = TableInventoryExpansion.GetInventoryExpansionCostAmountByOrder(inventorycode, nextcount);

                IconCostValuePopup popup = (IconCostValuePopup)PopupBase.GetPopup(PopupUINo.IconCostValuePopup);

                string expantionTitleText = string.Empty;
                string expantionContentsText = string.Empty;

                switch (inventoryType)
                {
                    case InventoryType.WeaponInv:
                        expantionTitleText = "Title_InventoryWeapon";
                        expantionContentsText = "Cont_ExpandInvenWeapon";
                        break;
                    case InventoryType.ProtectionInv:
                        expantionTitleText = "Title_InventoryProtection";
                        expantionContentsText = "Cont_ExpandInvenProtection";
                        break;
                    case InventoryType.AccessoryInv:
                        expantionTitleText = "Title_InventoryAccessory";
                        expantionContentsText = "Cont_ExpandInvenAccessory";
                        break;
                    case InventoryType.RuneInv:
                        expantionTitleText = "Title_InventoryRune";
                        expantionContentsText = "Cont_ExpandInvenRune";
                        break;
                }

                popup.OpenPopup(false);
                // The content text is formatted with the number of slots one purchase adds.
                popup.SetPopup(expantionTitleText, _costType, _nextCost, null, Util.Localize.GetLocalizeText(expantionContentsText, addSlot), "Cont_ConsumptionCost");
                popup.SetConfirmationFunc(ExpandAddInven);
            }
        }

        /// <summary>
        /// Opens multi-sell only if at least one item in the category is neither equipped nor
        /// locked; otherwise it shows a caution popup. Example: with 10 items, 3 equipped and 2
        /// locked, 5 are hidden and the view opens; with all 10 hidden, the popup shows.
        /// </summary>
        private void OpenSellView()
        {
            int totalSlot = 0;

            switch (inventoryType)
            {
                case InventoryType.WeaponInv:
                    totalSlot = _storageUser.invenItemWeapon.Count;
                    break;
                case InventoryType.ProtectionInv:
                    totalSlot = _storageUser.invenItemProtection.Count;
                    break;
                case InventoryType.AccessoryInv:
                    totalSlot = _storageUser.invenItemAccessory.Count;
                    break;
                case InventoryType.RuneInv:
                    totalSlot = _storageUser.invenItemRune.Count;
                    break;
            }

            List<int> hideitems = GetHideIds(InvenHideType.Equipped, InvenHideType.Lock);
            //For avoiding unselectable error

            if (totalSlot > hideitems.Count)
            {
                MuiltipleSellView multipleSellView = ContentsViewBase.GetView<MuiltipleSellView>(ViewNo.MultipleSell);
                multipleSellView.type = inventoryType;
                multipleSellView.OpenView();
            }
            else
            {
                GlobalSystemPopup.OpenPopup(true);
                GlobalSystemPopup.SetPopup("Title_Caution", "NoList_MutipleItemSellDescription", false);
            }
        }

        /// <summary>
        /// Used as the confirmation callback when gems are short.
        /// </summary>
        private void OpenChargeShop()
        {
            ShopPopup popup = (ShopPopup)PopupBase.GetPopup(PopupUINo.ShopPopup);
            popup.OpenPopup(ShopCategory.Charge, true);
        }

        /// <summary>
        /// Used as the confirmation callback when gold is short.
        /// </summary>
        private void OpenGoldShop()
        {
            ShopPopup popup = (ShopPopup)PopupBase.GetPopup(PopupUINo.ShopPopup);
            popup.OpenPopup(ShopCategory.GoldShop, true);
        }

        /// <summary>
        /// Second step of bag expansion, run when the cost popup is confirmed. It checks the cost
        /// stored by OpenBuyBagSlotPopup against the local gem or gold balance and offers the
        /// matching shop when short. Any other cost type goes straight to the server. The request
        /// carries the category's integer value plus one, and RequestInventoryExpansion handles the
        /// reply.
        /// </summary>
        private void ExpandAddInven()
        {
            if (_costType == ItemType.Gem)
            {
                if (_storageUser.gem < _nextCost)
                {
                    GlobalSystemPopup.OpenPopup(true);
                    GlobalSystemPopup.SetPopup("Title_Caution", "Cont_NotEnoughGem", true);
                    GlobalSystemPopup.SetConfirmationFunc(OpenChargeShop);
                    return;
                }
            }
            else if (_costType == ItemType.Gold)
            {
                if (_storageUser.gold < _nextCost)
                {
                    GlobalSystemPopup.OpenPopup(true);
                    GlobalSystemPopup.SetPopup("Title_Caution", "Cont_NotEnoughGold", true);
                    GlobalSystemPopup.SetConfirmationFunc(OpenGoldShop);
                    return;
                }
            }

            creatures.Request request = new creatures.Request();
            request.inventory_expansion_type = UI.ToInt(inventoryType) + 1;

            NetSingleton<GameNetHandler_Clone>.instance.Send(creatures.C2S_Command.INVENTORY_EXPANSION, request, RequestInventoryExpansion, true, EncryptionMode.kNone);
        }

        /// <summary>
        /// Called through the EventDelegate built in OnInitialize with the button's index.
        /// </summary>
        private void SortSelect(int selectIndex)
        {
            _curSortType = (ItemInvenSortType)selectIndex;

            AllCloseSortMenu();

            _sortButtonLabel.text = Localization.Get(_curSortType.ToString());

            ClickSort();
        }

        /// <summary>
        /// Saves the sort type and order to both StorageUser and the saved game data. It then
        /// re-sorts all four category lists, not only the shown one, moves new items of the current
        /// category to the front, and reloads the grid.
        /// </summary>
        private void ClickSort()
        {
            _storageUser.lastItemSortType = _curSortType;
            _storageUser.lastItemSortOrder = _curSortOrder;

            GSingleton<UserSaveGameData>.instance.itemSortType = _curSortType;
            GSingleton<UserSaveGameData>.instance.itemSortOrder = _curSortOrder;
            GSingleton<UserSaveGameData>.instance.Save();

            _sortButtonLabel.text = Localization.Get(_curSortType.ToString());

            _storageUser.itemWeaponSort.Sort(new SortItem(_curSortType, _curSortOrder));
            _storageUser.itemProtectionSort.Sort(new SortItem(_curSortType, _curSortOrder));
            _storageUser.itemAccessorySort.Sort(new SortItem(_curSortType, _curSortOrder));
            _storageUser.itemRuneSort.Sort(new SortItem(_curSortType, _curSortOrder));

            EquipSort();

            // 판매버튼의 활성화 중 일때는 정렬 후 상태유지를 해줘야 한다.
            bool bIsActiveSellButton = false;
            if (_sellButton.gameObject.activeSelf == true)
                bIsActiveSellButton = true;

            if (_refreshFunc != null)
                _refreshFunc();

            // 판매버튼의 활성화 중 일때는 정렬 후 상태유지를 해줘야 한다.
            if (bIsActiveSellButton == true)
                _sellButton.gameObject.SetActive(true);

            // In multi-sell mode the selected count is recomputed after the reload.
            if (GetMultiSell() == true)
            {
                MultiSellCount();
            }
        }

        /// <summary>
        /// Toggles between ascending and descending order and applies it through ClickSort.
        /// </summary>
        private void OnClickOrder()
        {
            AllCloseSortMenu();

            if (_curSortOrder == true)
                _curSortOrder = false;
            else
                _curSortOrder = true;

            ClickSort();
        }

        // === selected ===
        public override void ResetSelected()
        {
            IDictionaryEnumerator it = _portraits.GetEnumerator();
            while (it.MoveNext())
            {
                ItemPortraitBase p = (ItemPortraitBase)it.Value;
                p.SelectSlot(false);
            }
        }

        /// <summary>
        /// inventory에 있는 아이템 인벤 슬롯 번호 찾기
        /// 게임에 존재하는 아이템 번호로 찾기 
        /// </summary>
        /// <param name="itemId"></param>
        /// <returns></returns>
        public ItemPortrait GetPortraitByItemId(int itemId)
        {
            IDictionaryEnumerator it = _portraits.GetEnumerator();

            while (it.MoveNext())
            {
                ItemPortrait p = (ItemPortrait)it.Value;

                if (p.itemId == itemId)
                {
                    return p;
                }
            }

            return null;
        }

        /// <summary>
        /// Server reply for the expansion. A non-zero error_code is passed in its string form as
        /// the popup text. On success the category gains the same slot amount the popup showed, and
        /// gem and gold are overwritten with the server totals. The grid, tab icons, top-bar
        /// currency and the contents frame's inventory icon are then refreshed.
        /// </summary>
        private void RequestInventoryExpansion(creatures.Response msg)
        {
            if (msg.error_code != 0)
            {
                GlobalSystemPopup.OpenPopup(true);
                GlobalSystemPopup.SetPopup("Title_Caution", msg.error_code.ToString(), false);
            }
            else
            {
                switch (inventoryType)
                {
                    case InventoryType.WeaponInv:
                        _storageUser.AddItemWeaponSlot(TableInitData.GetWeaponItemInventoryExpansion(1));
                        break;
                    case InventoryType.ProtectionInv:
                        _storageUser.AddItemProtectionSlot(TableInitData.GetProtectInventoryExpansion(1));
                        break;
                    case InventoryType.AccessoryInv:
                        _storageUser.AddItemAccessorySlot(TableInitData.GetAccesorryInventoryExpansion(1));
                        break;
                    case InventoryType.RuneInv:
                        _storageUser.AddItemRuneSlot(TableInitData.GetRuneInventoryExpansion(1));
                        break;
                }

                // Balances come from the reply instead of subtracting _nextCost locally.
                _storageUser.gem = msg.server_gem;
                _storageUser.gold = msg.server_gold;

                // 판매버튼의 활성화 중 일때는 정렬 후 상태유지를 해줘야 한다.
                bool bIsActiveSellButton = false;
                if (_sellButton.gameObject.activeSelf == true)
                    bIsActiveSellButton = true;

                if (_refreshFunc != null)
                    _refreshFunc();

                // 판매버튼의 활성화 중 일때는 정렬 후 상태유지를 해줘야 한다.
                if (bIsActiveSellButton == true)
                    _sellButton.gameObject.SetActive(true);

                ContentsViewBase._tabView.MenuIconRefresh();
                ContentsViewBase._topUserInfo.RefreshData(ItemType.Gem, ItemType.Gold);
                ContentsViewBase._contentsFrame.RefreshFullIconInventory();
            }
        }

        /// <summary>
        /// Moves items in the current category's new list to the front of its stored sort list,
        /// keeping both groups in their existing order; other categories are untouched. Each move
        /// inserts a copy at the next front position and removes the original, which has shifted
        /// one place right. Example: [A, B, C] with C new: inserting at 0 gives [C, A, B, C], and
        /// RemoveAt(3) gives [C, A, B].
        /// </summary>
        public override void EquipSort()
        {
            int index = 0;

            switch (inventoryType)
            {
                case InventoryType.WeaponInv:
                    for (int i = 0; i < _storageUser.itemWeaponSort.Count; i++)
                    {
                        if (_storageUser.newWeaponList.Contains(_storageUser.itemWeaponSort[i].itemId))
                        {
                            // When the new item already sits at the front position (i == index),
                            // the insert and removal cancel and the list is unchanged.
                            _storageUser.itemWeaponSort.Insert(index++, _storageUser.itemWeaponSort[i]);
                            _storageUser.itemWeaponSort.RemoveAt(i + 1);
                        }
                    }
                    break;
                case InventoryType.ProtectionInv:
                    for (int i = 0; i < _storageUser.itemProtectionSort.Count; i++)
                    {
                        if (_storageUser.newProtectionList.Contains(_storageUser.itemProtectionSort[i].itemId))
                        {
                            _storageUser.itemProtectionSort.Insert(index++, _storageUser.itemProtectionSort[i]);
                            _storageUser.itemProtectionSort.RemoveAt(i + 1);
                        }
                    }
                    break;
                case InventoryType.AccessoryInv:
                    for (int i = 0; i < _storageUser.itemAccessorySort.Count; i++)
                    {
                        if (_storageUser.newAccesaryList.Contains(_storageUser.itemAccessorySort[i].itemId))
                        {
                            _storageUser.itemAccessorySort.Insert(index++, _storageUser.itemAccessorySort[i]);
                            _storageUser.itemAccessorySort.RemoveAt(i + 1);
                        }
                    }
                    break;
                case InventoryType.RuneInv:
                    for (int i = 0; i < _storageUser.itemRuneSort.Count; i++)
                    {
                        if (_storageUser.newRuneList.Contains(_storageUser.itemRuneSort[i].itemId))
                        {
                            _storageUser.itemRuneSort.Insert(index++, _storageUser.itemRuneSort[i]);
                            _storageUser.itemRuneSort.RemoveAt(i + 1);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Pool size, not item count.
        /// </summary>
        public int GetPortraitCount()
        {
            return _portraits.Count;
        }

        /// <summary>
        /// Number of shown item ids from the last refresh.
        /// </summary>
        public int GetThisTotalInventoryCreature()
        {
            return _invenIds.Count;
        }

        /// <summary>
        /// Clears the selection data without touching portrait highlights; ResetSelected does the
        /// reverse.
        /// </summary>
        public void ClearSelectItemIds()
        {
            selectedIds.Clear();
        }

        /// <summary>
        /// Orders item ids ascending by grade type, then by rarity, reading each item from the
        /// StorageUser dictionary for the category. Ids equal on both compare as 0, and List.Sort
        /// is not stable, so their relative order is not fixed.
        /// </summary>
        private class ItemIndexSort : IComparer<int>
        {
            private InventoryType _inventoryType;

            public ItemIndexSort(InventoryType inventorytype)
            {
                _inventoryType = inventorytype;
            }

            public int Compare(int invenIdA, int invenIdB)
            {
                ItemData itemA = null;
                ItemData itemB = null;

                switch (_inventoryType)
                {
                    case InventoryType.WeaponInv:
                        itemA = GSingleton<StorageUser>.instance.invenItemWeapon[invenIdA];
                        itemB = GSingleton<StorageUser>.instance.invenItemWeapon[invenIdB];
                        break;
                    case InventoryType.ProtectionInv:
                        itemA = GSingleton<StorageUser>.instance.invenItemProtection[invenIdA];
                        itemB = GSingleton<StorageUser>.instance.invenItemProtection[invenIdB];
                        break;
                    case InventoryType.AccessoryInv:
                        itemA = GSingleton<StorageUser>.instance.invenItemAccessory[invenIdA];
                        itemB = GSingleton<StorageUser>.instance.invenItemAccessory[invenIdB];
                        break;
                    case InventoryType.RuneInv:
                        itemA = GSingleton<StorageUser>.instance.invenItemRune[invenIdA];
                        itemB = GSingleton<StorageUser>.instance.invenItemRune[invenIdB];
                        break;
                }

                int compare = SortByType((int)TableCreatureItem.GetItemGradeType(itemA.tableIndex), (int)TableCreatureItem.GetItemGradeType(itemB.tableIndex));
                if (compare == 0)
                {
                    compare = SortByType(TableCreatureItem.GetItemRarity(itemA.tableIndex), TableCreatureItem.GetItemRarity(itemB.tableIndex));
                }

                return compare;
            }

            /// <summary>
            /// Three-way compare returning -1, 1 or 0.
            /// </summary>
            private int SortByType(int valueX, int valueY)
            {
                if (valueX < valueY)
                {
                    return -1;
                }
                if (valueX > valueY)
                {
                    return 1;
                }

                return 0;
            }
        }

        #region auto selecting
        /// <summary>
        /// Auto-selection. It walks the shown ids from the lowest grade and rarity upward and skips
        /// items excluded by the Equipped, MaxLevel or Lock filters or already selected. Matches
        /// are added to selectedIds until it holds 50. When only grades or only rarities are given,
        /// that list alone decides; with both, an item must be in both; with neither, nothing is
        /// added. Pooled portraits showing a selected id are then highlighted.
        /// </summary>
        public override void RarityCheck(List<int> gradeList, List<int> rairityList, List<InvenHideType> invenHideTypeList)
        {
            _tempSortedInvenIdList.Clear();
            _tempSortedInvenIdList.AddRange(_invenIds);
            _tempSortedInvenIdList.Sort(new ItemIndexSort(inventoryType));

            // The loop is bounded by _invenIds.Count while indexing the sorted copy, which holds
            // the same ids.
            for (int i = 0; i < _invenIds.Count; i++)
            {
                // The cap stops adding, but the loop still runs to the end.
                if (selectedIds.Count >= 50)
                {
                    continue;
                }

                ItemData data = null;
                switch (inventoryType)
                {
                    case InventoryType.WeaponInv:
                        data = _storageUser.invenItemWeapon[_tempSortedInvenIdList[i]];
                        break;
                    case InventoryType.ProtectionInv:
                        data = _storageUser.invenItemProtection[_tempSortedInvenIdList[i]];
                        break;
                    case InventoryType.AccessoryInv:
                        data = _storageUser.invenItemAccessory[_tempSortedInvenIdList[i]];
                        break;
                    case InventoryType.RuneInv:
                        data = _storageUser.invenItemRune[_tempSortedInvenIdList[i]];
                        break;
                }

                    if (invenHideTypeList.Contains(InvenHideType.Equipped))
                    {
                        if (GSingleton<StorageUser>.instance.itemEquipList.Contains(data.itemId))
                        {
                            continue;
                        }

                    }
                    if (invenHideTypeList.Contains(InvenHideType.MaxLevel) && TableCreatureItem.GetItemMaxLevel(data.tableIndex) <= data.level)
                    {
                        continue;
                    }

                    if (invenHideTypeList.Contains(InvenHideType.Lock) && true == data.isLock)
                    {
                        continue;
                    }

                if (selectedIds.Contains(_tempSortedInvenIdList[i]))
                {
                    continue;
                }

                bool bIsGrade = false;
                bool bIsRarity = false;

                bool ItemListUpCheck = false;

                int itemIndex = (int)TableCreatureItem.GetItemGradeType(data.tableIndex);
                int itemRarity = TableCreatureItem.GetItemRarity(data.tableIndex);

                // Grade/Rarity 둘다 체크된 경우가 없을때
                if (gradeList.Count == 0 && rairityList.Count == 0)
                {
                    ItemListUpCheck = false;
                }
                // Grade만 체크되었을때
                else if (gradeList.Count > 0 && rairityList.Count == 0)
                {
                    ItemListUpCheck = gradeList.Contains(itemIndex);
                }
                // Rarity만 체크되었을때
                else if (gradeList.Count == 0 && rairityList.Count > 0)
                {
                    ItemListUpCheck = rairityList.Contains(itemRarity);
                }
                // Grade/Rarity 둘다 체크되어있을때
                else
                {
                    bIsGrade = gradeList.Contains(itemIndex);
                    bIsRarity = rairityList.Contains(itemRarity);

                    if (true == bIsGrade && true == bIsRarity)
                    {
                        ItemListUpCheck = true;
                    }
                }

                // 위 조건에 부합할 경우 selectId에 추가한다
                if (ItemListUpCheck == true)
                {
                    selectedIds.Add(_tempSortedInvenIdList[i]);
                }
            }

            // Only pooled portraits are highlighted here; rows bound later pick up their selection
            // in LoadRecycleItem.
            IDictionaryEnumerator it = _portraits.GetEnumerator();
            while (it.MoveNext())
            {
                ItemPortraitBase p = (ItemPortraitBase)it.Value;
                for (int i = 0; i < selectedIds.Count; i++)
                {
                    if (p.itemId == selectedIds[i])
                    {
                        p.SelectSlot(true);
                        break;
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Returns the first pooled portrait in key order whose state is Normal; otherwise the one
        /// with key 1, which must exist.
        /// </summary>
        public ItemPortrait GetFreePortrait()
        {
            IDictionaryEnumerator it = _portraits.GetEnumerator();
            ItemPortrait portrait = null;
            while (it.MoveNext())
            {
                portrait = (ItemPortrait)it.Value;
                if (portrait.state == PortraitState.Normal)
                {
                    return portrait;
                }
            }

            return _portraits[1];
        }

        /// <summary>
        /// Looks up the reward table number for the REINFORCE tutorial at the given order and
        /// returns the first pooled portrait showing that table index, or null.
        /// </summary>
        public ItemPortrait GetMaxReinforcePortrait(int index)
        {
            IDictionaryEnumerator it = _portraits.GetEnumerator();
            ItemPortrait portrait = null;
            int rewardNo = TableTutorialReward.GetRewardNoByOrder((int)TutorialType.REINFORCE, index);
            while (it.MoveNext())
            {
                portrait = (ItemPortrait)it.Value;
                if (portrait.itemTableIndex == rewardNo)
                {
                    return portrait;
                }
            }

            return null;
        }

        /// <summary>
        /// Indices at or past the pool size fall back to GetFreePortrait instead of throwing.
        /// </summary>
        public ItemPortrait GetPortrait(int portraitIndex)
        {
            if (_portraits.Count <= portraitIndex)
            {
                return GetFreePortrait();
            }

            return _portraits[portraitIndex];
        }

        /// <summary>
        /// Returns the first pooled portrait with the given table index, or null.
        /// </summary>
        public ItemPortrait GetPortraitByTableId(int tableId)
        {
            IDictionaryEnumerator it = _portraits.GetEnumerator();
            ItemPortrait portrait = null;
            while (it.MoveNext())
            {
                portrait = (ItemPortrait)it.Value;
                if (portrait.itemTableIndex == tableId)
                {
                    return portrait;
                }
            }

            return null;
        }

        /// <summary>
        /// Stores the id in m_ChangeTutorialReinforceCreatureID.
        /// </summary>
        public void SetReinforceMatSolt(int _creature_id)
        {
            m_ChangeTutorialReinforceCreatureID = _creature_id;
        }
    }
}
