/*
 * Shows the player's creatures in a scrolling grid that reuses a fixed pool of portrait icons, and
 * handles sorting, hide filters, bulk selection, selling and buying more slots. RefreshInventory
 * builds the shown id list from StorageUser.creatureSort minus hidden ids, sizes the pool to the
 * visible rows plus three spare rows, and binds the first pooled icons. The UpdateListViewer
 * coroutine, started in Attach, then watches the panel's clip offset each frame and hands each row
 * that crosses the view edge to LoadRecycleItem, which rebinds that row's icons to another data
 * row. Sorting rewrites the shared creatureSort list, regroups it in EquipSort, then calls
 * whichever refresher RefreshInventory last stored in _refreshFunc. Buying slots keeps the cost in
 * fields between opening the cost popup and its confirmation, then sends an expansion request
 * whose response grows the slot count and refreshes again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using creatures;

namespace Creatures
{
    public class CreatureInventory : Inventory
    {
        /// <summary>
        /// Pool of portrait icons keyed by pool slot 0..Count-1, not by creature; loops here index
        /// it directly by integer and rely on the sorted key order when enumerating, so keys must
        /// stay contiguous from zero.
        /// </summary>
        private SortedDictionary<int, IconPortrait> _portraits = new SortedDictionary<int, IconPortrait>();

        /// <summary>
        /// Active sort key; on Cost the level label shows the table cost instead of the level.
        /// RefreshInventory overwrites it from the saved sort settings, or forces Grade during a
        /// tutorial.
        /// </summary>
        private InvenSortType _curSortType;

        /// <summary>
        /// Refresher reused after sorting or buying slots: RefreshInventory sets it to the
        /// all-decks variant when given more than one deck, to the current-deck variant when given
        /// exactly one, and leaves it unchanged when given none.
        /// </summary>
        private EventDelegate.Callback _refreshFunc;

        /// <summary>
        /// Cached in OnInitialize and used by OpenPopup to show the tapped creature.
        /// </summary>
        private CreaturePopup _creaturePopup;

        private bool _changeTutorialReinforceCheck;
        /// <summary>
        /// Table index of a creature to move to the front of the list on the next RefreshInventory;
        /// set by SetReinforceMatSolt, zero meaning none, and cleared after one use.
        /// </summary>
        private int _changeTutorialReinforceCreatureID;

        /// <summary>
        /// Cost type and amount of the next slot expansion, written by OpenBuyBagSlotPopup and read
        /// by ExpandAddInven when the cost popup is confirmed, so a confirmation always uses the
        /// values of the last popup opened.
        /// </summary>
        private ItemType _costType;
        private int _nextCost;

        /// <summary>
        /// Read from the add-slot button's transform on every access.
        /// </summary>
        public Vector3 addBagButtonPos { get { return _addBagButton.transform.localPosition; } }

        #region Scroll
        /// <summary>
        /// Scroll line last handed to LoadRecycleItem; UpdateListViewer compares the current line
        /// against it to find which rows changed, and RefreshInventory resets it to zero together
        /// with the pool layout.
        /// </summary>
        private int _preOffsetLineCount;
        #endregion

        public override void OnInitialize()
        {
            base.OnInitialize();

            // Only the first seven sort types get buttons; the loop wires those and hides the
            // remaining slots up to ten, so _SortButtonList needs at least ten entries.
            int invenButtonCount = 7;

            for (int i = 0; i < 10; ++i)
            {
                if (i < invenButtonCount)
                {
                    UILabel label = UI.GetUIChildList<UILabel>(_SortButtonList[i].gameObject)[0];
                    // The label is the localized enum name of the sort type whose value equals the
                    // button index, so button order follows InvenSortType's numbering.
                    label.text = Localization.Get(((InvenSortType)i).ToString());

                    // SortSelect is bound by name with the button index as its single parameter,
                    // which is how a click reaches SortSelect(int) with the chosen sort type.
                    EventDelegate action = new EventDelegate(this, "SortSelect");
                    action.parameters[0].value = i;
                    EventDelegate.Add(_SortButtonList[i].onClick, action);
                }
                else
                {
                    _SortButtonList[i].gameObject.SetActive(false);
                }
            }

            EventDelegate.Add(_sortOrderButton.onClick, OnClickOrder);
            EventDelegate.Add(_addBagButton.onClick, OpenBuyBagSlotPopup);
            EventDelegate.Add(_sellButton.onClick, OpenSellView);

            _creaturePopup = PopupBase.GetPopup(PopupUINo.CreaturePopup).GetComponent<CreaturePopup>();
        }

        public override void Attach(Transform parentTrs)
        {
            base.Attach(parentTrs);

            // EquipSort regroups the shared creatureSort list; the shown ids are rebuilt from that
            // list by the next RefreshInventory.
            _sortButtonLabel.text = Localization.Get(_curSortType.ToString());

            EquipSort();

            // The scroll watcher runs every frame while attached and is the only thing that
            // rebinds rows after the initial fill.
            StartCoroutine(UpdateListViewer(_scrollPanel, _scrollView));
        }

        public override void Detach()
        {
            base.Detach();

            StopCoroutine("UpdateListViewer");
        }

        /// <summary>
        /// Number of grid rows held in the pool: visible rows plus three spare, set in
        /// RefreshInventory.
        /// </summary>
        private int _itemCachedLine;
        /// <summary>
        /// Pool capacity in icons; e.g. 8 cached rows with 5 columns gives 40. LoadRecycleItem
        /// divides by it, so RefreshInventory has to set _itemCachedLine before any scroll row is
        /// loaded.
        /// </summary>
        private int _itemCachedCount { get { return _itemCachedLine * _maxHorizontal; } }

        /// <summary>
        /// Places an icon at the grid cell for a data order: the column is order modulo
        /// _maxHorizontal, the row is order divided by it, and rows go downward from y = 0.
        /// </summary>
        private void SetInfoPosition(IconPortrait icon, int order)
        {
            int space = _portraitWantSize + _gridSpacing;
            // With cell 100 and spacing 10 the pitch is 110; five columns give width 220, so order
            // 7 lands at column 2, row 1: x = -220 + 220 = 0, y = -110, and the columns sit at
            // -220, -110, 0, 110, 220. An even column count moves the left edge another half cell
            // out.
            int width = _maxHorizontal % 2 == 0 ? (space * 2) + (space / 2) : (space * 2);

            float panelTotalHeight = 0f;//포트레잇 나열한 수직방향의 길이
            float posX = -width + (space * (order % _maxHorizontal));
            float posY = panelTotalHeight - (space * (order / _maxHorizontal));

            icon.SetScale(_portraitScaling, _portraitScaling);
            icon.SetPosition(posX, posY);
        }

        /// <summary>
        /// Polls the panel each frame rather than reacting to scroll events; when the line index
        /// changes it rebinds every row between the old and new line, so a fast scroll that skips
        /// several lines in one frame still rebinds each of them in order.
        /// </summary>
        public IEnumerator UpdateListViewer(UIPanel panel, UIScrollView scrollView)
        {
            while (true)
            {
                // Nothing is recycled while the content is too short to scroll vertically.
                if (scrollView.shouldMoveVertically)
                {
                    float panelOffsetHeight = panel.clipOffset.y - (_portraitWantSize + (_gridSpacing * 0.7f));
                    int offsetLineCount = -(int)(panelOffsetHeight / (_portraitWantSize + _gridSpacing));

                    // Scrolling down: for each newly passed line, the row that left the top of the
                    // pool is reused for a row below the view.
                    if (offsetLineCount > _preOffsetLineCount)
                    {
                        for (int i = _preOffsetLineCount + 1; i <= offsetLineCount; ++i)
                        {
                            //poolingList order
                            int offsetOrderCount = i * _maxHorizontal;
                            // isLowerData true tells LoadRecycleItem to fill the row a full pool
                            // height further down.
                            LoadRecycleItem(offsetOrderCount, true);
                        }

                        _preOffsetLineCount = offsetLineCount;
                    }
                    else if (offsetLineCount < _preOffsetLineCount)
                    {
                        // Scrolling up: lines from one above the old line down to the new line are
                        // reloaded with their own data, pulling rows back into the pool slots they
                        // used before.
                        for (int i = _preOffsetLineCount - 1; i >= offsetLineCount; --i)
                        {
                            int offsetOrderCount = i * _maxHorizontal;
                            LoadRecycleItem(offsetOrderCount, false);
                        }

                        _preOffsetLineCount = offsetLineCount;
                    }
                }

                // Resumes on the next frame; the loop never ends by itself.
                yield return null;
            }
        }

        /// <summary>
        /// Rebinds one row of _maxHorizontal pooled icons. A pool slot and the data order it shows
        /// always agree modulo _itemCachedCount, which is what lets a row be found from its line
        /// number alone.
        /// </summary>
        private void LoadRecycleItem(int offsetOrderCount, bool isLowerData)
        {
            int dataIndex = (offsetOrderCount - _maxHorizontal) / _itemCachedCount + 1;

            int poolingListBufferStartOrder = (offsetOrderCount - _maxHorizontal) % _itemCachedCount;
            int dataStartOrder = poolingListBufferStartOrder + _itemCachedCount * dataIndex;

            if (!isLowerData)
            {
                poolingListBufferStartOrder = offsetOrderCount % _itemCachedCount;
                dataStartOrder = offsetOrderCount;
            }

            if (poolingListBufferStartOrder < 0)
            {
                return;
            }

            int totalDataCount = 0;

            // Grid length in cells: the id count in hide mode or when the ids reach within one of
            // the slot count, otherwise the full slot count so empty owned slots appear. With 100
            // slots and 60 ids the grid has 100 cells and orders 60..99 are empty slots.
            if (_storageUser.creatureSlotCount - 1 < _invenIds.Count || _isHideMode)
            {
                totalDataCount = _invenIds.Count;
            }
            else
            {
                totalDataCount = _storageUser.creatureSlotCount;
            }

            // A row that starts past the grid's end is left as it was.
            if (dataStartOrder >= totalDataCount)
            {
                return;
            }

            // Per icon: past the grid end it is hidden but still moved; inside the id list it is
            // bound to that creature; between the id count and the slot count it becomes an empty
            // slot.
            for (int i = 0; i < _maxHorizontal; i++)
            {
                IconPortrait icon = _portraits[poolingListBufferStartOrder + i];

                if (dataStartOrder + i >= totalDataCount)
                {
                    icon.gameObject.SetActive(false);
                    SetInfoPosition(icon, dataStartOrder + i);
                    continue;
                }

                // The lower bound keeps negative orders out of _invenIds.
                if (dataStartOrder + i < _invenIds.Count && dataStartOrder + i > -1)
                {
                    CreatureData creature = GSingleton<StorageUser>.instance.GetCreatureDataAsNo(_invenIds[dataStartOrder + i]);
                    
                    icon.SetPortrait(creature);
                    icon.SetSlotCallFunc(_runPortraitDel);

                    // Selection is restored from selectedIds so a row scrolled back into view
                    // still shows creatures picked earlier.
                    if (selectedIds.Contains(creature.creatureId))
                    {
                       icon.SelectSlot(true);
                    }

                    // The tint goes back to white first because the icon may have shown another
                    // creature before being recycled; it turns gray only for a creature equipped
                    // in a deck other than the current one.
                    icon.SetStateLabelImageColor(Color.white);

                    if (FormationDeck.IsInMyDecks(creature.creatureId, false))
                    {
                        icon.ChangeState(PortraitState.Equipped);

                        icon.deckLabel.gameObject.SetActive(true);
                        icon.deckLabel.text = FormationDeck.EquipDeckNumber(creature.creatureId);

                        if (!FormationDeck.IsInCurrentDeck(creature))
                        {
                            icon.SetStateLabelImageColor(Color.gray);
                        }
                    }

                    // A pending upgrade request is applied after Equipped, so Upgrade is the state
                    // shown when both hold.
                    if (GSingleton<StorageUser>.instance.requestedCreatureId == creature.creatureId)
                    {
                        icon.ChangeState(PortraitState.Upgrade);
                    }

                    if (GSingleton<StorageUser>.instance.newCreatureList.Contains(creature.creatureId))
                    {
                        icon.EnableNewIcon(true);
                    }
                    else
                    {
                        icon.EnableNewIcon(false);
                    }

                    // Cost sort shows the table cost; otherwise the level, or the localized Max
                    // text once level reaches the table max level plus transcendence level.
                    // Example: max level 30 with transcendence 2 shows Max from level 32.
                    switch (_curSortType)
                    {
                        case InvenSortType.Cost:
                            icon.level.text = TableCreature.GetCost(icon.creatureTableIndex).ToString();
                            icon.level.color = UIDirectionHandler.GetPortraitCostColor();
                            break;

                        default:
                            if (creature.level >= TableCreature.GetMaxLevel(creature.tableIndex) + creature.transcendenceLevel)
                            {
                                icon.level.text = Localization.Get("Max");
                                icon.level.color = UIDirectionHandler.GetPortraitMaxLevelColor();
                            }
                            else
                            {
                                icon.level.text = creature.level.ToString();
                                icon.level.color = UIDirectionHandler.GetPortraitLevelColor();
                            }
                            break;
                    }
                }
                else
                {
                    icon.ResetSlot();
                }

                // Each icon inside the grid length ends up active and placed at its new data
                // order, which is what moves the recycled row to the other end of the pool.
                icon.gameObject.SetActive(true);
                SetInfoPosition(icon, dataStartOrder + i);
            }
        }

        /// <summary>
        /// Builds the ids to hide from the whole owned collection for a screen where
        /// selectCreatureNo is chosen, and stores that number in _hideNo, which RefreshInventory
        /// skips. The selected creature is hidden first when its number is positive. For the
        /// others, Material, Equipped, Upgrade, DifferentRarity and Lock are tried in that order
        /// and the first match hides; when none match, MaxLevel, NotMaxLevel and NotMaxReinforce
        /// are each checked on their own.
        /// </summary>
        public List<int> GetHideCreatureIds(int selectCreatureNo, params InvenHideType[] invenHideType)
        {
            _hideNo = selectCreatureNo;
            // DifferentRarity compares against this creature's rarity, so that option needs
            // selectCreatureNo to name an owned creature.
            CreatureData hideCreature = _storageUser.GetCreatureDataAsNo(selectCreatureNo);

            List<int> hideTarget = new List<int>();
            List<InvenHideType> option = new List<InvenHideType>();

            for (int i = 0; i < invenHideType.Length; i++ )
            {
                option.Add(invenHideType[i]);
            }
            hideTarget.Clear();

            if(0 < selectCreatureNo)
            {
                hideTarget.Add(hideCreature.creatureId);
            }

            IDictionaryEnumerator iter = _storageUser.invenCreatures.GetEnumerator();
            while (iter.MoveNext())
            {
                CreatureData target = iter.Value as CreatureData;

                // Creatures already listed, namely the selected one, are passed over.
                if (hideTarget.Contains(target.creatureId))
                {

                }
                else if (option.Contains(InvenHideType.MaterialCreature) &&
                         TableCreature.GetRace(target.tableIndex) == RaceType.Material)
                {
                    hideTarget.Add(target.creatureId);
                }
                else if (option.Contains(InvenHideType.Equipped) &&
                         FormationDeck.IsInMyDecks(target.creatureId, false))
                {
                    hideTarget.Add(target.creatureId);
                }
                else if (option.Contains(InvenHideType.Upgrade) &&
                         GSingleton<StorageUser>.instance.requestedCreatureId == target.creatureId)
                {
                   hideTarget.Add(target.creatureId);
                }
                else if (option.Contains(InvenHideType.DifferentRarity) &&
                         TableCreature.GetRarity(target.tableIndex) != TableCreature.GetRarity(hideCreature.tableIndex))
                {
                    hideTarget.Add(target.creatureId);
                }
                else if ( option.Contains(InvenHideType.Lock) &&
                          target.isLock)
                {
                    hideTarget.Add(target.creatureId);
                }
                else
                {
                    // Max level means level at least table max level plus transcendence level;
                    // MaxLevel and NotMaxLevel test opposite conditions, so at most one of them
                    // applies.
                    if( option.Contains(InvenHideType.MaxLevel) &&
                        TableCreature.GetMaxLevel(target.tableIndex) + target.transcendenceLevel <= target.level)
                    {
                        hideTarget.Add(target.creatureId);
                    }

                    if (option.Contains(InvenHideType.NotMaxLevel) &&
                        TableCreature.GetMaxLevel(target.tableIndex) + target.transcendenceLevel > target.level)
                    {
                        if (hideTarget.Contains(target.creatureId))
                        {
                            continue;
                        }

                        hideTarget.Add(target.creatureId);
                    }

                    // NotMaxReinforce hides creatures whose plusLevel is below the top upgrade
                    // tier for their rarity and keeps those at or above it. Example: with a top
                    // tier of 5, plusLevel 3 is hidden and plusLevel 5 stays.
                    if( option.Contains(InvenHideType.NotMaxReinforce))
                    {
                        if(TableCreatureUpgrade.GetMaxUpgradeTier(TableCreature.GetRarity(target.tableIndex)) <= target.plusLevel)
                        {
                            continue;
                        }
                        else if (hideTarget.Contains(target.creatureId)) continue;
                        else hideTarget.Add(target.creatureId);
                    }
                }
            }

            return hideTarget;
        }

        /// <summary>
        /// Hides the selected creature when its number is positive, plus every other creature whose
        /// table index is not in invenExceptTableIndexList, so only the listed species stay
        /// visible. The selected creature stays hidden even when its table index is listed, because
        /// it is added before the loop.
        /// </summary>
        public List<int> GetHideCreatureIds(int selectCreatureNo, List<int> invenExceptTableIndexList)
        {
            _hideNo = selectCreatureNo;
            CreatureData hideCreature = _storageUser.GetCreatureDataAsNo(selectCreatureNo);

            List<int> hideTarget = new List<int>();
            hideTarget.Clear();

            if (0 < selectCreatureNo)
            {
                hideTarget.Add(hideCreature.creatureId);
            }

            IDictionaryEnumerator iter = _storageUser.invenCreatures.GetEnumerator();
            while (iter.MoveNext())
            {
                CreatureData target = iter.Value as CreatureData;

                if (hideTarget.Contains(target.creatureId))
                {

                }
                else
                {
                    if (invenExceptTableIndexList.Contains(target.tableIndex))
                    {
                        continue;
                    }

                    hideTarget.Add(target.creatureId);
                }
            }

            return hideTarget;
        }

        /// <summary>
        /// Same scheme as GetHideCreatureIds without a selected creature and without touching
        /// _hideNo: NotTranscendence, Material, Equipped and Upgrade are tried in order and the
        /// first match hides; otherwise level, rarity, reinforce, lock and job-type options are
        /// checked.
        /// </summary>
        public override List<int> GetHideIds(params InvenHideType[] invenHideType)
        {
            List<int> hideTarget = new List<int>();
            List<InvenHideType> option = new List<InvenHideType>();

            for (int i = 0; i < invenHideType.Length; i++)
            {
                option.Add(invenHideType[i]);
            }

            hideTarget.Clear();

            IDictionaryEnumerator iter = _storageUser.invenCreatures.GetEnumerator();
            while (iter.MoveNext())
            {
                CreatureData target = iter.Value as CreatureData;

                if (hideTarget.Contains(target.creatureId))
                {

                }
                else if (option.Contains(InvenHideType.NotTranscendence) &&
                         target.transcendenceLevel == 0)
                {
                    // NotTranscendence hides creatures whose transcendence level is 0.
                    hideTarget.Add(target.creatureId);
                }
                else if (option.Contains(InvenHideType.MaterialCreature) &&
                         TableCreature.GetRace(target.tableIndex) == RaceType.Material)
                {
                    hideTarget.Add(target.creatureId);
                }
                else if (option.Contains(InvenHideType.Equipped) &&
                    FormationDeck.IsInMyDecks(target.creatureId, false))
                {
                    hideTarget.Add(target.creatureId);
                }
                else if (option.Contains(InvenHideType.Upgrade) &&
                         GSingleton<StorageUser>.instance.requestedCreatureId == target.creatureId)
                {
                    hideTarget.Add(target.creatureId);
                }
                else
                {

                    if (option.Contains(InvenHideType.MaxLevel) &&
                        TableCreature.GetMaxLevel(target.tableIndex) + target.transcendenceLevel <= target.level)
                    {
                        hideTarget.Add(target.creatureId);
                    }

                    if (option.Contains(InvenHideType.NotMaxLevel) &&
                        TableCreature.GetMaxLevel(target.tableIndex) + target.transcendenceLevel > target.level)
                    {
                        if (hideTarget.Contains(target.creatureId))
                        {
                            continue;
                        }

                        hideTarget.Add(target.creatureId);
                    }

                    // MaxRarity hides creatures of rarity 6 or higher.
                    if (option.Contains(InvenHideType.MaxRarity) &&
                        6 <= TableCreature.GetRarity(target.tableIndex))
                    {
                        if (hideTarget.Contains(target.creatureId)) continue;
                        else hideTarget.Add(target.creatureId);
                    }
                    
                    // When a creature is at its top tier, continue ends its checks here, so the
                    // Lock and job-type options below are not reached for it.
                    if (option.Contains(InvenHideType.NotMaxReinforce))
                    {
                        if (TableCreatureUpgrade.GetMaxUpgradeTier(TableCreature.GetRarity(target.tableIndex)) <= target.plusLevel)
                        {
                            continue;
                        }
                        else if (hideTarget.Contains(target.creatureId)) continue;
                        else hideTarget.Add(target.creatureId);
                    }

                    // Lock and the five job-type options form one chain, so this part adds a
                    // creature at most once; only one job type can match since jobType holds one
                    // value.
                    if (option.Contains(InvenHideType.Lock) &&
                              target.isLock)
                    {
                        hideTarget.Add(target.creatureId);
                    }
                    else if ( option.Contains(InvenHideType.AttackerType) &&
                              target.jobType == CreatureStatType.Attacker)
                    {
                        hideTarget.Add(target.creatureId);
                    }
                    else if ( option.Contains(InvenHideType.BalanceType) &&
                              target.jobType == CreatureStatType.Balance)
                    {
                        hideTarget.Add(target.creatureId);
                    }
                    else if (option.Contains(InvenHideType.DefenderType) &&
                             target.jobType == CreatureStatType.Defender)
                    {
                        hideTarget.Add(target.creatureId);
                    }
                    else if (option.Contains(InvenHideType.HealerType) &&
                             target.jobType == CreatureStatType.Healer)
                    {
                        hideTarget.Add(target.creatureId);
                    }
                    else if (option.Contains(InvenHideType.MageType) &&
                             target.jobType == CreatureStatType.Mage)
                    {
                        hideTarget.Add(target.creatureId);
                    }
                }
            }

            return hideTarget;
        }

        /// <summary>
        /// Runs after the base handling of a tap on PortraitBase.current. Empty slots and creatures
        /// no longer owned stop here. Opening a creature clears its new mark in storage and on the
        /// icon, and the creature with a pending upgrade request opens in the upgrade layout.
        /// </summary>
        public override void OpenPopup()
        {
            base.OpenPopup();

            if (_storageUser.invenCreatures.ContainsKey(PortraitBase.current.creatureId) == false) return;

            if (_storageUser.newCreatureList.Contains(PortraitBase.current.creatureId))
            {
                _storageUser.newCreatureList.Remove(PortraitBase.current.creatureId);
                ((IconPortrait)PortraitBase.current).EnableNewIcon(false);
            }

            CreatureData data = _storageUser.GetCreatureDataAsNo(PortraitBase.current.creatureId);

            if (data.creatureId == _storageUser.requestedCreatureId)
            {
                _creaturePopup.OpenPopup(data, CreaturePopupStyle.LAYOUT_UPGRADE_CREATURE);
            }
            else
            {
                _creaturePopup.OpenPopup(data);
            }
        }

        /// <summary>
        /// Sizes the pool to makeBagCount icons. Shrinking clears selection marks, destroys the
        /// whole pool and rebuilds it; growing keeps and reactivates existing icons and
        /// instantiates only missing keys. Example: a 40-icon pool asked for 30 is destroyed and 30
        /// new icons are made; a 30-icon pool asked for 40 keeps its 30 and adds keys 30..39.
        /// </summary>
        private void MakeCreatureBag(int makeBagCount)
        {
            if (_portraits.Count > makeBagCount)
            {
                ResetSelected();

                // Keys are removed by integer from Count-1 down to 0, which relies on them being
                // contiguous from zero.
                for (int i = _portraits.Count - 1; i >= 0; --i)
                {
                    GameObject.Destroy(_portraits[i].gameObject);

                    _portraits.Remove(i);
                }
            }

            for (int i = 0; i < makeBagCount; i++)
            {
                if (_portraits.ContainsKey(i))
                {
                    _portraits[i].gameObject.SetActive(true);
                }
                else
                {
                    // New icons are parented to the bag grid, moved with their children onto the
                    // UI layer, and start empty.
                    IconPortrait portrait = ResourceLoader.CreatePrefab("UI", "Portrait", _bagGrid.transform).
                        GetComponent<IconPortrait>();
                    Util.Layer.ChangeLayersRecursively(portrait.transform, "UI");
                    portrait.SetPortrait(null);
                    _portraits.Add(i, portrait);
                }
            }

            List<int> deleteTarget = new List<int>();

            for (int i = makeBagCount; i < _portraits.Count; ++i)
            {
                deleteTarget.Add(i);
            }

            for (int i = 0; i < deleteTarget.Count; ++i)
            {
                if (_portraits.Count > _storageUser.creatureSlotCount)
                {
                    GameObject.Destroy(_portraits[deleteTarget[i]].gameObject);

                    _portraits.Remove(deleteTarget[i]);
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

        /// <summary>
        /// Normal mode reactivates every pooled icon, including any hidden by an earlier
        /// HideEmptySlot.
        /// </summary>
        private void EnableAllPortrait()
        {
            foreach (var portrait in _portraits.Values)
            {
                portrait.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Hide mode: icons with no creature (id 0 or less) are deactivated and the add-slot button
        /// is hidden, so only real creatures show.
        /// </summary>
        private void HideEmptySlot()
        {
            for (int i = 0; i < _portraits.Count; ++i)
            {
                if (0 >= _portraits[i].creatureId)
                {
                    _portraits[i].gameObject.SetActive(false);
                }
            }

            _addBagButton.gameObject.SetActive(false);
        }

        /// <summary>
        /// Marks members of every formation deck and hides the sell button; ClickSort and
        /// RequestInventoryExpansion restore the button afterward if it was showing.
        /// </summary>
        public override void RefreshAllDeckWithCheckState()
        {
            FormationDeck[] deck = new FormationDeck[_storageUser.formationDeckList.Count];
            _storageUser.formationDeckList.Values.CopyTo(deck, 0);
            RefreshInventory(deck);
            _sellButton.gameObject.SetActive(false);
        }

        /// <summary>
        /// Marks only members of the current deck.
        /// </summary>
        public override void RefreshCurDeckWithCheckState()
        {
            RefreshInventory(FormationDeck.current);
        }

        /// <summary>
        /// Full rebuild of the grid from StorageUser.creatureSort: resets scroll tracking, sizes
        /// the pool, lays out and binds the first pooled icons, updates the count label, remembers
        /// the refresher, and reloads the sort label and direction. Later rows are bound by
        /// LoadRecycleItem as the user scrolls.
        /// </summary>
        public void RefreshInventory(params FormationDeck[] decks)
        {
            _preOffsetLineCount = 0;
            _bagScrollView.DisableSpring();

            Vector2 panelViewSize = _scrollPanel.GetViewSize();
            // Visible rows are view height over pitch, truncated, and three more are cached.
            // Example: height 600 with pitch 110 gives 5 rows and 8 cached rows; with 5 columns
            // the pool holds 40 icons.
            int oneViewVerticalCount = (int)(panelViewSize.y / (_portraitWantSize + _gridSpacing));
            _itemCachedLine = oneViewVerticalCount + 3;

            // The shown ids follow creatureSort order, skipping _hideNo, _hideMatNo and every id
            // in _hideList.
            _invenIds.Clear();

            for (int i = 0; i < _storageUser.creatureSort.Count; i++)
            {
                if (_storageUser.creatureSort[i].creatureId == _hideNo)
                {
                    continue;
                }
                else if (_storageUser.creatureSort[i].creatureId == _hideMatNo)
                {
                    continue;
                }
                else if (_hideList.Contains(_storageUser.creatureSort[i].creatureId))
                {
                    continue;
                }

                _invenIds.Add(_storageUser.creatureSort[i].creatureId);
            }

            // One-shot tutorial step: the first shown creature with the requested table index
            // swaps places with the first entry, so the former first creature moves to the found
            // position; the request is then cleared so later refreshes keep normal order.
            if (0 != _changeTutorialReinforceCreatureID)
            {
                if (0 < _invenIds.Count)
                {
                    for (int i = 0; i < _invenIds.Count; i++)
                    {
                        if (_storageUser.invenCreatures[_invenIds[i]].tableIndex == _changeTutorialReinforceCreatureID)
                        {
                            int firstElement = _invenIds[i];
                            _invenIds[i] = _invenIds[0];
                            _invenIds[0] = firstElement;
                            break;
                        }
                    }
                }
                _changeTutorialReinforceCreatureID = 0;
            }

            // Icon count is the larger of slot count and id count, capped at pool capacity.
            // Example: 100 slots, 60 ids and a 40-icon pool give 40; 20 slots and 12 ids give 20.
            int makeRowCount = 0;

            if (_storageUser.creatureSlotCount > _invenIds.Count)
            {
                makeRowCount = _storageUser.creatureSlotCount;
            }
            else
            {
                makeRowCount = _invenIds.Count;
            }

            if (makeRowCount > _itemCachedCount)
            {
                makeRowCount = _itemCachedCount;
            }

            MakeCreatureBag(makeRowCount);

            // SortedDictionary enumerates in key order, so key i is placed at grid order i and
            // emptied before binding.
            int setBeginOrder = 0;
            IDictionaryEnumerator iter = _portraits.GetEnumerator();
            while (iter.MoveNext())
            {
                IconPortrait portrait = iter.Value as IconPortrait;
                SetInfoPosition(portrait, setBeginOrder);
                portrait.SetPortrait(null);
                ++setBeginOrder;
            }

            // Only the first min(pool capacity, id count) icons receive creatures; the rest stay
            // empty slots.
            int setPortraitCount = _itemCachedCount;
            if(_invenIds.Count < _itemCachedCount)
            {
                setPortraitCount = _invenIds.Count;
            }
          
            for (int i = 0; i < setPortraitCount; i++)
            {
                if(_portraits.Count <= i)
                {
                    continue;
                }

                CreatureData data = _storageUser.GetCreatureDataAsNo(_invenIds[i]);
                IconPortrait portrait = _portraits[i];

                portrait.SetPortrait(data);

                if (selectedIds.Contains(data.creatureId))
                {
                    portrait.SelectSlot(true);
                }

                // State is layered in order: Equipped for any of the player's decks, Upgrade for a
                // pending upgrade request, Upgrade again, then Equipped for membership in the
                // decks passed in, so that last check wins when it applies.
                portrait.SetStateLabelImageColor(Color.white);

                if (FormationDeck.IsInMyDecks(data.creatureId, false))
                {
                    portrait.ChangeState(PortraitState.Equipped);
                    portrait.deckLabel.gameObject.SetActive(true);
                    portrait.deckLabel.text = FormationDeck.EquipDeckNumber(data.creatureId);

                    // Gray marks a creature equipped only in a deck other than the current one.
                    if (false == FormationDeck.IsInCurrentDeck(data) )
                    {
                        portrait.SetStateLabelImageColor(Color.gray);
                    }
                }

                if (GSingleton<StorageUser>.instance.requestedCreatureId == data.creatureId)
                {
                    portrait.ChangeState(PortraitState.Upgrade);
                }

                if (GSingleton<StorageUser>.instance.newCreatureList.Contains(data.creatureId))
                {
                    portrait.EnableNewIcon(true);
                }
                else
                {
                    portrait.EnableNewIcon(false);
                }

                portrait.SetSlotCallFunc(_runPortraitDel);

                switch (_curSortType)
                {
                    case InvenSortType.Cost:
                        portrait.level.text = TableCreature.GetCost(portrait.creatureTableIndex).ToString();
                        portrait.level.color = UIDirectionHandler.GetPortraitCostColor();
                        break;

                    default:
                        if (data.level >= TableCreature.GetMaxLevel(data.tableIndex) + data.transcendenceLevel)
                        {
                            portrait.level.text = Localization.Get("Max");
                            portrait.level.color = UIDirectionHandler.GetPortraitMaxLevelColor();
                        }
                        else
                        {
                            portrait.level.text = data.level.ToString();
                            portrait.level.color = UIDirectionHandler.GetPortraitLevelColor();
                        }
                        break;
                }

                if (_storageUser.requestedCreatureId == data.creatureId)
                {
                    portrait.ChangeState(PortraitState.Upgrade);
                }

                for (int j = 0; j < decks.Length; j++)
                {
                    if (true == decks[j].IsInDeck(data.creatureId))
                    {
                        portrait.ChangeState(PortraitState.Equipped);
                    }
                }
            }

            // The label shows owned creatures minus _hideCount over the slot count; the bracketed
            // prefix is NGUI color markup applied to the slot count.
            int realCreatureCount = _storageUser.invenCreatures.Count;

            if (_isHideMode)
            {
                HideEmptySlot();
            }
            else
            {
                EnableAllPortrait();
            }

            realCreatureCount = realCreatureCount - _hideCount;
            GetPart<UILabel>(Parts.LabelInvenStack).text = string.Format("{0}/[ffed00]{1}", realCreatureCount, _storageUser.creatureSlotCount);

            if (decks.Length > 1)
            {
                _refreshFunc = RefreshAllDeckWithCheckState;
            }
            else if (decks.Length == 1)
            {
                _refreshFunc = RefreshCurDeckWithCheckState;
            }

            _bagScrollView.enabled = true;

            // During a tutorial the sort is forced to Grade in the down order (false); otherwise
            // the user's last sort is restored. Only labels change here, since the list was
            // already built from creatureSort as it stood.
            if(MonoSingleton<TutorialHandler>.instance.isRunTutorial)
            {
                _curSortType = InvenSortType.Grade;
                _curSortOrder = false;
            }
            else
            {
                _curSortType = _storageUser.lastSortType;
                _curSortOrder = _storageUser.lastSortOrder;
            }
            _sortButtonLabel.text = Localization.Get(_curSortType.ToString());

            if (false == _curSortOrder)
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
        /// Reads the expansion table row for the fixed id and compares the current slot count with
        /// its maximum. Below it, the purchases already made are (current - first amount) / step;
        /// example: first 100, step 10 and 130 slots give 3, so the cost for order 3 is fetched and
        /// kept for ExpandAddInven, which the popup calls on confirm.
        /// </summary>
        private void OpenBuyBagSlotPopup()
        {
            int table = 550001001;
            int firstCreatureInventoryAmount = TableInventoryExpansion.GetFirstInventoryAmount(table);
            int maxCreatureInventoryAmount = TableInventoryExpansion.GetMaxInventoryAmount(table);
            int curCreatureInventoryAmount = _storageUser.creatureSlotCount;
            // Slots one purchase adds; RequestInventoryExpansion adds the same value on success.
            int creatureInventoryExpansion = TableInitData.GetCreatureInventoryExpansion(1);

            if (curCreatureInventoryAmount >= maxCreatureInventoryAmount)
            {
                GlobalSystemPopup.OpenPopup(true);
                GlobalSystemPopup.SetPopup("Title_Caution", "Cont_ExpandInvenMax", false);
            }
            else
            {
                int curCreatureInventoryExpansionCount = (curCreatureInventoryAmount -
                                                          firstCreatureInventoryAmount) / creatureInventoryExpansion;
                _costType = TableInventoryExpansion.GetInventoryExpansionCostTypeByOrder
                    (table, curCreatureInventoryExpansionCount);
                _nextCost = TableInventoryExpansion.GetInventoryExpansionCostAmountByOrder
                    (table, curCreatureInventoryExpansionCount);
               
                IconCostValuePopup popup = PopupBase.GetPopup(PopupUINo.IconCostValuePopup) as IconCostValuePopup;
                popup.OpenPopup(false);
                popup.SetPopup("Title_ExpandInven", _costType, _nextCost, null,
                    Util.Localize.GetLocalizeText("Cont_ExpandInvenCreature", creatureInventoryExpansion), "Cont_ConsumptionCost");
                popup.SetConfirmationFunc(ExpandAddInven);
            }
        }

        /// <summary>
        /// Opens bulk selling only when the shown list holds more creatures than the number of
        /// equipped creatures in the whole collection; example: 20 shown and 5 equipped opens it,
        /// otherwise a caution popup appears.
        /// </summary>
        private void OpenSellView()
        {
            List<int> hideTarget = GetHideIds(InvenHideType.Equipped);
           
            if (_invenIds.Count > hideTarget.Count)
            {
                MuiltipleSellView sellView = ContentsViewBase.GetView<MuiltipleSellView>(ViewNo.MultipleSell);
                sellView.type = InventoryType.CreatureInv;
                sellView.OpenView();
            }
            else
            {
                GlobalSystemPopup.OpenPopup(true);
                GlobalSystemPopup.SetPopup("Title_Caution", "NoList_MutipleSellDescription", false);
            }
        }

        private void OpenChargeShop()
        {
            ShopPopup popup = PopupBase.GetPopup(PopupUINo.ShopPopup) as ShopPopup;
            popup.OpenPopup(ShopCategory.Charge, true);
        }

        private void OpenGoldShop()
        {
            ShopPopup popup = PopupBase.GetPopup(PopupUINo.ShopPopup) as ShopPopup;
            popup.OpenPopup(ShopCategory.GoldShop, true);
        }

        /// <summary>
        /// Checks the stored cost against current gem or gold; when short it shows a caution whose
        /// confirmation opens the matching shop tab. Any other cost type goes straight to the
        /// request. The expansion type sent is inventoryType plus one, and the response is handled
        /// by RequestInventoryExpansion.
        /// </summary>
        private void ExpandAddInven()
        {
            if (_costType == ItemType.Gem && _storageUser.gem < _nextCost)
            {
                GlobalSystemPopup.OpenPopup(true);
                GlobalSystemPopup.SetPopup("Title_Caution", "Cont_NotEnoughGem", true);
                GlobalSystemPopup.SetConfirmationFunc(OpenChargeShop);
            }
            else if (_costType == ItemType.Gold && _storageUser.gold < _nextCost)
            {
                GlobalSystemPopup.OpenPopup(true);
                GlobalSystemPopup.SetPopup("Title_Caution", "Cont_NotEnoughGold", true);
                GlobalSystemPopup.SetConfirmationFunc(OpenGoldShop);
            }
            else
            {
                creatures.Request msg = new creatures.Request();
                msg.inventory_expansion_type = (int)inventoryType + 1;

                NetSingleton<GameNetHandler_Clone>.instance.Send(C2S_Command.INVENTORY_EXPANSION, msg,
                    RequestInventoryExpansion, true, NorreNor.EncryptionMode.kNone);
            }
        }

        /// <summary>
        /// Receives the button index bound in OnInitialize and casts it to the sort type.
        /// </summary>
        private void SortSelect(int selectIndex)
        {
            _curSortType = (InvenSortType)selectIndex;
            AllCloseSortMenu();
            _sortButtonLabel.text = Localization.Get(_curSortType.ToString());

            ClickSort();
        }

        /// <summary>
        /// Saves the sort choice in StorageUser and in the saved game data, sorts the shared
        /// creatureSort list with SortCreatures, regroups it with EquipSort, then rebuilds the view
        /// through _refreshFunc. The sell button's visibility is captured before the refresh and
        /// restored after, because the all-decks refresher hides it.
        /// </summary>
        private void ClickSort()
        {
            _storageUser.lastSortType = _curSortType;
            _storageUser.lastSortOrder = _curSortOrder;
            GSingleton<UserSaveGameData>.instance.sortType = _curSortType;
            GSingleton<UserSaveGameData>.instance.sortOrder = _curSortOrder;
            GSingleton<UserSaveGameData>.instance.Save();

            _sortButtonLabel.text = Localization.Get(_curSortType.ToString());
            GSingleton<StorageUser>.instance.creatureSort.Sort(new SortCreatures(_curSortType, _curSortOrder));

            EquipSort();
            bool isOpen = false;
            if (_sellButton.gameObject.activeSelf)
                isOpen = true;

            if (_refreshFunc != null)
            {
                _refreshFunc.Invoke();
            }
            if (isOpen)
                _sellButton.gameObject.SetActive(true);

            // The multi-sell count is recomputed after the rebuild when GetMultiSell returns true.
            if (GetMultiSell())
                MultiSellCount();
        }

        /// <summary>
        /// Flips the sort direction and reruns the same sort path.
        /// </summary>
        private void OnClickOrder()
        {
            AllCloseSortMenu();

            if (_curSortOrder)
                _curSortOrder = false;
            else
                _curSortOrder = true;

            ClickSort();
        }

        /// <summary>
        /// Clears the selection mark on every pooled icon; selectedIds itself is left as it is.
        /// </summary>
        public override void ResetSelected()
        {
            IDictionaryEnumerator iter = _portraits.GetEnumerator();

            while (iter.MoveNext())
            {
                PortraitBase portrait = iter.Value as PortraitBase;
                portrait.SelectSlot(false);
            }
        }

        /// <summary>
        /// Searches only pooled icons, so a creature whose row is not bound at the moment gives
        /// null.
        /// </summary>
        public IconPortrait GetPortraitByCreatureId(int creatureId)
        {
            IDictionaryEnumerator iter = _portraits.GetEnumerator();

            while (iter.MoveNext())
            {
                IconPortrait icon = iter.Value as IconPortrait;

                if (icon.creatureId == creatureId)
                {
                    return icon;
                }
            }

            return null;
        }

        /// <summary>
        /// On error the numeric error code is shown as the popup text key and nothing changes. On
        /// success the slot count grows by the same step the cost popup showed, gem and gold take
        /// the server values, the view is rebuilt with the sell button kept as it was, and the tab
        /// icons, top currency display and full-inventory icon refresh.
        /// </summary>
        private void RequestInventoryExpansion(creatures.Response msg)
        {
            if (msg.error_code != (int)ErrorCode.kOk)
            {
                GlobalSystemPopup.OpenPopup(true);
                GlobalSystemPopup.SetPopup("Title_Caution", msg.error_code.ToString(), false);
                return;
            }

            _storageUser.AddCreatureSlot(TableInitData.GetCreatureInventoryExpansion(1));
            _storageUser.gem = msg.server_gem;
            _storageUser.gold = msg.server_gold;

            bool isSellOpen = false;
            if (_sellButton.gameObject.activeSelf)
            {
                isSellOpen = true;
            }

            if (_refreshFunc != null)
            {
                _refreshFunc.Invoke();
            }

            if (isSellOpen)
            {
                _sellButton.gameObject.SetActive(true);
            }

            ContentsViewBase._tabView.MenuIconRefresh();
            ContentsViewBase._topUserInfo.RefreshData(ItemType.Gem, ItemType.Gold);
            ContentsViewBase._contentsFrame.RefreshFullIconInventory();
        }

        /// <summary>
        /// Regroups creatureSort in three passes: materials to the end, new creatures to the front,
        /// then equipped creatures to the front ahead of them. The result is equipped, then new,
        /// then others, then materials that are neither, each group keeping its earlier relative
        /// order.
        /// </summary>
        public override void EquipSort()
        {
            MaterialCreatureSort();
            NewCreatureSort();

            int setIndex = 0;
            for (int i = 0; i < _storageUser.creatureSort.Count; i++)
            {
                if (FormationDeck.IsInMyDecks(_storageUser.creatureSort[i].creatureId, false))
                {                   
                    // Insert at setIndex, which is never past i, shifts the current entry to i +
                    // 1, which is then removed, moving it forward without reordering the others.
                    // Example: [A, B, C] with B and C matching becomes [B, A, B, C], then [B, A,
                    // C], then [B, C, A, C], then [B, C, A].
                    _storageUser.creatureSort.Insert(setIndex++, _storageUser.creatureSort[i]);
                    _storageUser.creatureSort.RemoveAt(i + 1);
                }
            }
        }

        /// <summary>
        /// Same stable move-to-front as the equipped pass, for ids in newCreatureList.
        /// </summary>
        private void NewCreatureSort()
        {
            int setIndex = 0;
            for (int i = 0; i < _storageUser.creatureSort.Count; i++)
            {
                if (_storageUser.newCreatureList.Contains(_storageUser.creatureSort[i].creatureId))
                {
                    _storageUser.creatureSort.Insert(setIndex++, _storageUser.creatureSort[i]);
                    _storageUser.creatureSort.RemoveAt(i + 1);
                }
            }
        }

        /// <summary>
        /// Each material is appended and then removed from its place, so the count stays constant
        /// and the loop visits every original entry once, with moveCount offsetting the index for
        /// entries already moved. Example: [M1, A, M2, B] becomes [A, M2, B, M1], then [A, B, M1,
        /// M2].
        /// </summary>
        private void MaterialCreatureSort()
        {
            int moveCount = 0;

            for (int i = 0; i < _storageUser.creatureSort.Count; i++)
            {
                if (TableCreature.GetRace(_storageUser.creatureSort[i - moveCount].tableIndex) == RaceType.Material)
                {
                    _storageUser.creatureSort.Add(_storageUser.creatureSort[i - moveCount]);
                    _storageUser.creatureSort.RemoveAt(i - moveCount);
                    moveCount++;
                }
            }
        }

        public int GetPortraitCount()
        {
            return _portraits.Count; 
        }

        /// <summary>
        /// Count of the shown ids, after hidden ones are removed.
        /// </summary>
        public int GetThisTotalInventoryCreature()
        {
            return _invenIds.Count;
        }

        /// <summary>
        /// Orders inventory ids by grade type ascending, then rarity ascending; the ids must be
        /// keys in invenCreatures.
        /// </summary>
        class CreatureIndexSort : IComparer<int>
        {
            public int Compare(int invenIdA, int invenIdB)
            {
                CreatureData creatureDataA = GSingleton<StorageUser>.instance.invenCreatures[invenIdA];
                CreatureData creatureDataB = GSingleton<StorageUser>.instance.invenCreatures[invenIdB];

                int sortGrade = SortByType((int)TableCreature.GetGradeType(creatureDataA.tableIndex),
                                            (int)TableCreature.GetGradeType(creatureDataB.tableIndex));

                if (sortGrade == 0)
                {
                    sortGrade = SortByType(TableCreature.GetRarity(creatureDataA.tableIndex), 
                                            TableCreature.GetRarity(creatureDataB.tableIndex));
                }

                return sortGrade;
            }

            /// <summary>
            /// Three-way compare giving -1, 0 or 1.
            /// </summary>
            int SortByType(int valueX, int valueY)
            {
                if (valueX < valueY)
                {
                    return -1;
                }
                else if (valueX > valueY)
                {
                    return 1;
                }

                return 0;
            }
        }

        /// <summary>
        /// Adds shown creatures to selectedIds in grade-then-rarity order. Creatures matching the
        /// requested hide options are skipped, except that MaxLevel never skips materials, and
        /// already selected ones are skipped. With no grades and no rarities nothing is picked;
        /// with only grades the grade must be listed, and grade 0 in the list also takes every
        /// material; with only rarities the rarity must be listed; with both, both must match.
        /// Pooled icons of selected creatures are marked at the end.
        /// </summary>
        public override void RarityCheck(List<int> gradeList, List<int> rairityList, List<InvenHideType> invenHideTypeList)
        {
            _tempSortedInvenIdList.Clear();
            _tempSortedInvenIdList.AddRange(_invenIds);
            _tempSortedInvenIdList.Sort(new CreatureIndexSort());

            for (int i = 0; i < _tempSortedInvenIdList.Count; i++)
            {
                // The limit is tested before each candidate, so this call stops once selectedIds
                // holds 50 and adds none if it already does.
                if (selectedIds.Count >= 50)
                    break;

                var data = _storageUser.invenCreatures[_tempSortedInvenIdList[i]];

                if (invenHideTypeList.Contains(InvenHideType.MaterialCreature) &&
                    TableCreature.GetRace(data.tableIndex) == RaceType.Material)
                {
                    continue;
                }
                if (invenHideTypeList.Contains(InvenHideType.Equipped) &&
                    FormationDeck.IsInMyDecks(data.creatureId, false))
                {
                    continue;
                }

                if (invenHideTypeList.Contains(InvenHideType.Upgrade) &&
                         GSingleton<StorageUser>.instance.requestedCreatureId == data.creatureId)
                {
                    continue;
                }

                if (invenHideTypeList.Contains(InvenHideType.MaxLevel) &&
                    TableCreature.GetRace(data.tableIndex) != RaceType.Material &&
                    TableCreature.GetMaxLevel(data.tableIndex) + data.transcendenceLevel <= data.level)
                {
                    continue;
                }
                if (invenHideTypeList.Contains(InvenHideType.Lock) && data.isLock)
                {
                    continue;
                }

                if (selectedIds.Contains(_tempSortedInvenIdList[i]))
                {
                    continue;
                }

                bool isInGradeInverse = false;
                bool isInGradeClossRairity = false;
                bool isInRairityInverse = false;

                int grade = (int)TableCreature.GetGradeType(data.tableIndex);
                int rarity = TableCreature.GetRarity(data.tableIndex);

                if (gradeList.Count == 0 && rairityList.Count == 0)
                {
                    isInGradeClossRairity = false;
                }
                else if (gradeList.Count > 0 && rairityList.Count == 0)
                {
                    if (gradeList.Contains(0))
                    {
                        if (TableCreature.GetRace(data.tableIndex) == RaceType.Material)
                        {
                            isInGradeClossRairity = true;
                        }
                        else
                        {
                            isInGradeClossRairity = gradeList.Contains(grade);
                        }
                    }
                    else
                    {
                        isInGradeClossRairity = gradeList.Contains(grade);
                    }
                }
                else if (gradeList.Count == 0 && rairityList.Count > 0)
                {
                    if (rairityList.Contains(rarity))
                    {
                        isInGradeClossRairity = true;
                    }
                }
                else
                {
                    // Example: grades [0, 3] and rarities [4] pick a material of rarity 4 and a
                    // grade-3 creature of rarity 4, but not a grade-3 creature of rarity 5.
                    if (gradeList.Contains(0))                      
                    {                            
                        if (TableCreature.GetRace(data.tableIndex) == RaceType.Material)
                        {                                
                            isInGradeInverse = true;                            
                        }                        
                        else
                        {
                            isInGradeInverse = gradeList.Contains(grade);
                        }                        
                    }
                    else
                    {
                        isInGradeInverse = gradeList.Contains(grade);
                    }

                    isInRairityInverse = rairityList.Contains(rarity);

                    if (isInGradeInverse && isInRairityInverse)
                    {
                            isInGradeClossRairity = true;                        
                    }
                }

                if (isInGradeClossRairity)
                {
                    selectedIds.Add(_tempSortedInvenIdList[i]);
                }
            }

            // Only pooled icons are marked here; rows bound later by LoadRecycleItem pick up
            // selection from selectedIds.
            IDictionaryEnumerator iter = _portraits.GetEnumerator();

            while (iter.MoveNext())
            {
                PortraitBase portrait = iter.Value as PortraitBase;

                for (int i = 0; i < selectedIds.Count; i++)
                {
                    if (portrait.creatureId == selectedIds[i])
                    {
                        portrait.SelectSlot(true);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first pooled icon in key order whose state is Normal and whose table index
        /// is not in heroIndexList. When none qualifies it returns the icon at key 1, so the pool
        /// must hold at least two icons for that fallback.
        /// </summary>
        public IconPortrait GetFreePortrait(List<int> heroIndexList = null)
        {
            IDictionaryEnumerator iter = _portraits.GetEnumerator();
            IconPortrait portrait = null;

            while (iter.MoveNext())
            {
                portrait = iter.Value as IconPortrait;

                if (PortraitState.Normal == portrait.state)
                {
                    if(heroIndexList != null && heroIndexList.Contains(portrait.creatureTableIndex))
                    {
                        continue;
                    }
                    return portrait;
                }
            }

            return _portraits[1];
        }

        /// <summary>
        /// Same search limited to non-material creatures, with the same key-1 fallback.
        /// </summary>
        public IconPortrait GetNotMaterialFreePortrait()
        {
            IDictionaryEnumerator iter = _portraits.GetEnumerator();
            IconPortrait portrait = null;

            while (iter.MoveNext())
            {
                portrait = iter.Value as IconPortrait;

                if (PortraitState.Normal == portrait.state &&
                    TableCreature.GetRace(portrait.creatureTableIndex) != RaceType.Material)
                {
                    return portrait;
                }
            }

            return _portraits[1];
        }

        /// <summary>
        /// Returns the material icon at zero-based position index among pooled material icons in
        /// key order; index 2 gives the third. Null when the pool has fewer.
        /// </summary>
        public IconPortrait GetMaterialPortraitByIndex(int index)
        {
            IDictionaryEnumerator iter = _portraits.GetEnumerator();
            IconPortrait portrait = null;
            int count = 0;

            while (iter.MoveNext())
            {
                portrait = iter.Value as IconPortrait;

                if (TableCreature.GetRace(portrait.creatureTableIndex) == RaceType.Material)
                {
                    if (count >= index)
                    {
                        return portrait;
                    }

                    count++;
                }
            }

            return null;
        }

        /// <summary>
        /// Finds the pooled icon showing the tutorial reward creature for this order whose
        /// plusLevel has reached the upgrade tier the tutorial mix requires; null when no pooled
        /// icon qualifies.
        /// </summary>
        public IconPortrait GetCreatureMixTutorialTargetPortrait(int index)
        {
            IDictionaryEnumerator iter = _portraits.GetEnumerator();
            IconPortrait portrait = null;
            int targetCreature = TableTutorialReward.GetRewardNoByOrder(14, index);

            while (iter.MoveNext())
            {
                portrait = iter.Value as IconPortrait;

                if (portrait.creatureTableIndex == targetCreature)
                {
                    int convertReinforceCount = TableCreatureMix.GetRequireUpgradeTier(TableInitData.GetTutorialMixNo(1));
                    if (convertReinforceCount <= portrait.creatureData.plusLevel)
                    {
                        return portrait;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// An index at or past the pool size falls back to GetFreePortrait.
        /// </summary>
        public IconPortrait GetPortrait(int portraitIndex)
        {
            if (_portraits.Count <= portraitIndex)
            {
                return GetFreePortrait();
            }

            return _portraits[portraitIndex];
        }

        /// <summary>
        /// First pooled icon whose table index matches, or null.
        /// </summary>
        public IconPortrait GetPortraitByTableId(int tableId)
        {
            IDictionaryEnumerator iter = _portraits.GetEnumerator();
            IconPortrait portrait = null;

            while (iter.MoveNext())
            {
                portrait = iter.Value as IconPortrait;

                if (portrait.creatureTableIndex == tableId)
                    return portrait;
            }

            return null;
        }

        /// <summary>
        /// Takes effect on the next RefreshInventory, not at once, and is used only by that
        /// refresh.
        /// </summary>
        public void SetReinforceMatSolt(int _creature_id)
        {
            _changeTutorialReinforceCreatureID = _creature_id;
        }
    }
}
