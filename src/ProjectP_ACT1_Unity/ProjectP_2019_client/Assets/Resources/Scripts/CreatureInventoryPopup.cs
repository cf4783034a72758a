/*
 * Shows the user's creatures as a scrolling grid of portraits, five per row. The grid reuses a
 * fixed pool of IconPortrait objects that is only a few rows taller than the visible area.
 * RefreshInventory builds the filtered, sorted id list from StorageUser.creatureSort, sizes the
 * pool through MakeCreatureBag and fills the first rows. The UpdateListViewer coroutine started by
 * Attach then watches the panel's clip offset and, through LoadRecycleItem, moves whole pool rows
 * to the data rows coming into view. Sort and order buttons re-sort the shared creatureSort list,
 * put deck members first and re-run whichever refresh method last ran. Hide mode, set up with
 * GetHideCreatureIds and SetInvenType, drops chosen creatures from the list on the next refresh.
 */
using UnityEngine;
using System.Collections;
using NorreNor;
using creatures;
using System.Collections.Generic;

namespace Creatures
{
    public class CreatureInventoryPopup : AttachUIBase
    {
        /// <summary>
        /// Values are passed to GetPart to find the child widgets; Count equals the number of
        /// entries above it.
        /// </summary>
        public enum Parts
        {
            AddInventory = 0,
            LabelInvenStack,
            SortButton,
            BagGrid,
            SortOrderButton,

            Count = 5,
        }

        public enum State
        {
            /// <summary>
            /// 인벤토리 상태(기본값)
            /// </summary>
            Inventory = 0,

            /// <summary>
            /// 인벤토리 카드 고정 모드(덱 편성, 카드 강화)
            /// </summary>
            DeckSetting,
        }

        /// <summary>
        /// Ids currently listed, in display order: data index i is shown at grid order i. It is
        /// rebuilt from creatureSort on every RefreshInventory, minus hidden ids.
        /// </summary>
        private List<int> _creatureIds = new List<int>();
        public List<int> creatureIds
        {
            get { return _creatureIds; }
        }

        /// <summary>
        /// Any portrait whose creature id is in this list is drawn selected when it is filled.
        /// SetInvenType and ResetSelected empty it.
        /// </summary>
        private List<int> _selectedCreatureIds = new List<int>();
        public List<int> selectedCreatureIds
        {
            get { return _selectedCreatureIds; }
        }

        /// <summary>
        /// Pool of portraits keyed by slot number from 0 upward. SortedDictionary enumerates in key
        /// order, which RefreshInventory relies on when it lays slot k out at grid order k.
        /// </summary>
        private SortedDictionary<int, IconPortrait> _portraits = new SortedDictionary<int, IconPortrait>();

        private UIPanel _bagGrid = null;
        private UIScrollView _bagScrollView = null;
        private UIButton _sortButton = null;
        private UILabel _sortButtonLabel = null;
        private Dictionary<int, UIButton> _SortButtonList = new Dictionary<int, UIButton>();
        private UIButton _sortOrderButton = null;
        private UILabel _sortOrderLabel = null;
        private UISprite _sortOrderIcon = null;
        
        private int _defaultGridSize = 320;
        private int _portraitBasicSize = 72;
        /// <summary>
        /// Cell pitch is _portraitWantSize + _gridSpacing, 72 + 8 = 80 units, used for both columns
        /// and rows throughout.
        /// </summary>
        private int _portraitWantSize = 72;
        private int _gridSpacing = 8;
        private int _maxHorizontal = 5;
        private readonly float _topMenuHalfSize = 25.0f;

        private InvenSortType _curSortType = InvenSortType.None;
        private bool _curSortOrder;
        private UIButton _addBagButton = null;

        /// <summary>
        /// Handler run when a filled slot is tapped; Attach and Detach reset it to
        /// OpenCreaturePopup, and SetPortraitFunc swaps it.
        /// </summary>
        private EventDelegate.Callback _portraitCallFunc;

        //_portraitScaling 은 액자 이미지 사이즈 1기준으로 외각선 포함 초상화 + 액자 사이즈 만큼의 비율
        private static float _portraitScaling = 0;

        private bool _isTouchEnable = true;
        /// <summary>
        /// Gates every portrait tap through RunPortraitCallFunc; Attach sets it back to true.
        /// </summary>
        public bool isTouchEnable
        {
            get { return _isTouchEnable; }
            set { _isTouchEnable = value; }
        }

        private bool _isHideMode = false;
        /// <summary>
        /// Creature id left out of the list by RefreshInventory; set as a side effect of
        /// GetHideCreatureIds and cleared to -1 by ResetInvenType.
        /// </summary>
        private int _hideCreatureNo = -1;
        /// <summary>
        /// Copied from the hide list's size in SetInvenType and subtracted from the owned count in
        /// the stack label while hide mode is on.
        /// </summary>
        private int _hideCreatureCount = 0;
        private List<int> _hideCreatureList = new List<int>();

        /// <summary>
        /// Remembers which refresh method RefreshInventory was last reached through, so a sort
        /// change or a slot purchase redraws the same view. It stays null until the first refresh,
        /// and then ClickSort only re-sorts.
        /// </summary>
        EventDelegate.Callback _refreshFunc = null;
        private CreaturePopup _creaturePopup = null;
        private StorageUser _storageUser = null;
        private Transform _currentTransform = null;
        private EventDelegate _runPortraitDel = null;
        private bool _isCustomDeckCheck = false;
        /// <summary>
        /// When true, deck membership is checked against the custom deck path of IsInMyDecks, deck
        /// number labels are skipped and refreshes go through RefreshArenaDeck. Attach resets it to
        /// false, so callers set it after attaching.
        /// </summary>
        public bool isCustomDeckCheck
        {
            get { return _isCustomDeckCheck; }
            set { _isCustomDeckCheck = value; }
        }

        /// <summary>
        /// Last top row index UpdateListViewer has handled; RefreshInventory sets it back to 0 when
        /// the pool is refilled from the top.
        /// </summary>
        private int _preOffsetLineCount;
        private int _itemCachedLine;
        /// <summary>
        /// Pool size in portraits, rows times five. For example 8 cached rows give 40 portraits.
        /// </summary>
        private int _itemCachedCount
        {
            get { return _itemCachedLine * _maxHorizontal; }
        }

        private UIPanel _scrollPanel = null;
        private UIScrollView _scrollView = null;

        public override void OnInitialize()
        {
            // Ratio applied to every portrait in SetInfoPosition. With both sizes at 72 it is 1 +
            // 0/72 = 1, so portraits keep their prefab size.
            _portraitScaling = 1.0f + Mathf.Abs(_portraitBasicSize - _portraitWantSize) / (float)_portraitBasicSize;
            _storageUser = GSingleton<StorageUser>.instance;

            _sortButton = GetPart<UIButton>(Parts.SortButton);
            EventDelegate.Add(_sortButton.onClick, OnClickSort);
            _curSortType = _storageUser.lastSortType;
            _sortButtonLabel = _sortButton.GetComponent<UILabel>();
            _sortButtonLabel.text = Localization.Get(_curSortType.ToString());
            // The second child GameObject under the sort button holds the option buttons. The loop
            // below reads keys 0 to 9 from it, so it must have at least ten children.
            _SortButtonList = UI.GetUIChildList<UIButton>(UI.GetUIChildList<GameObject>(_sortButton.gameObject)[1]);
            int maxUseSpotButtonCount = 7;
            for (int i = 0; i < 10; ++i )
            {
                // Options 0 to 6 are cast straight to InvenSortType for their label and value, so
                // their order must match the enum; the rest are hidden.
                if(i < maxUseSpotButtonCount)
                {
                    UI.GetUIChildList<UILabel>(_SortButtonList[i].gameObject)[0].text = Localization.Get(((InvenSortType)i).ToString());
                    // NGUI binds the method by name with one parameter, so each button calls
                    // SortSelect(i) with its own index. Renaming SortSelect breaks the binding
                    // without a compile error.
                    EventDelegate eventDelegate = new EventDelegate(this, "SortSelect");
                    eventDelegate.parameters[0].value = i;
                    EventDelegate.Add(_SortButtonList[i].onClick, eventDelegate);
                }
                else
                {
                    _SortButtonList[i].gameObject.SetActive(false);
                }                
            }

            _sortOrderButton = GetPart<UIButton>(Parts.SortOrderButton);
            EventDelegate.Add(_sortOrderButton.onClick, OnClickOrder);
            _curSortOrder = _storageUser.lastSortOrder;
            _sortOrderLabel = UI.GetUIChildList<UILabel>(_sortOrderButton.gameObject)[0];
            _sortOrderIcon = UI.GetUIChildList<UISprite>(_sortOrderButton.gameObject)[1];

            // True is shown as the "up" label with the arrow flipped vertically; OnClickOrder
            // keeps the same pairing when it toggles.
            if (_curSortOrder == true)
            {
                _sortOrderLabel.text = Localization.Get("BookFilterUpCheck");
                _sortOrderIcon.flip = UIBasicSprite.Flip.Vertically;
            }
            else
            {
                _sortOrderLabel.text = Localization.Get("BookFilterDownCheck");
                _sortOrderIcon.flip = UIBasicSprite.Flip.Nothing;
            }

            _bagGrid = GetPart<UIPanel>(Parts.BagGrid);
            _bagScrollView = _bagGrid.GetComponent<UIScrollView>();

            _addBagButton = GetPart<UIButton>(Parts.AddInventory);
            EventDelegate.Add(_addBagButton.onClick, OpenBuyBagSlotPopup);

            _creaturePopup = PopupBase.GetPopup(PopupUINo.CreaturePopup).GetComponent<CreaturePopup>();

            // Same BagGrid part as _bagGrid and _bagScrollView; these references are the ones
            // handed to UpdateListViewer and used for the view size in RefreshInventory.
            _scrollPanel = GetPart<UIPanel>(Parts.BagGrid);
            _scrollView = GetPart<UIScrollView>(Parts.BagGrid);

            // One delegate shared by every portrait; because it calls through RunPortraitCallFunc,
            // replacing _portraitCallFunc changes what every slot does without rebinding the
            // slots.
            _runPortraitDel = new EventDelegate(RunPortraitCallFunc);
        }

        /// <summary>
        /// Mounts the grid under a parent and prepares it for a fresh view; the caller is expected
        /// to call one of the refresh methods afterwards to fill the pool.
        /// </summary>
        public override void Attach(Transform parentTrs)
        {
            base.Attach(parentTrs);
            _bagScrollView.DisableSpring();
            _currentTransform = parentTrs;
            _sortButtonLabel.text = Localization.Get(_curSortType.ToString());
            ResetPortraitCallFunc();

            // The parent's BoxCollider center and size define the grid viewport. The collider is
            // then disabled, so it only serves as a size marker here.
            BoxCollider boxCollider = parentTrs.GetComponent<BoxCollider>();
            if (null != boxCollider)
            {
                SetInventoryScrollViewSize(boxCollider.center.y, boxCollider.size.x, boxCollider.size.y);
                boxCollider.enabled = false;
            }
            // Sorts before the recycling coroutine starts, so deck members are already at the head
            // of creatureSort when rows are first filled.
            EquipCreatureSort();

            _isTouchEnable = true;
            _isCustomDeckCheck = false;
            StartCoroutine(UpdateListViewer(_scrollPanel, _scrollView));
        }

        /// <summary>
        /// Leaves hide mode and restores the default tap handler so the next Attach starts from the
        /// normal inventory state.
        /// </summary>
        public override void Detach()
        {
            ResetInvenType();
            base.Detach();
            _currentTransform = null;
            ResetPortraitCallFunc();
            _bagScrollView.DisableSpring();
            StopCoroutine("UpdateListViewer");
            
        }
        
        /// <summary>
        /// Places a portrait at grid position order, row-major, five columns centred on x = 0 and
        /// rows going down from y = 0. With pitch 80 and an odd column count defaultX is 160, so
        /// columns sit at -160, -80, 0, 80 and 160. Order 7 is column 2, row 1, which gives (0,
        /// -80). An even column count shifts everything by a further half cell.
        /// </summary>
        private void SetInfoPosition(IconPortrait icon, int order)
        {
            int sizPosition = _portraitWantSize + _gridSpacing;
            int defaultX = ((_maxHorizontal % 2) == 0) ? sizPosition * 2 + (sizPosition / 2) : sizPosition * 2;
            float positionX = 0.0f;
            float posX = -defaultX + (sizPosition * (order % _maxHorizontal));
            float posY = positionX - (sizPosition * (order / _maxHorizontal));
            icon.SetScale(_portraitScaling, _portraitScaling);
            icon.SetPosition(posX, posY);
        }

        /// <summary>
        /// Runs every frame while attached. When the content can scroll, it turns the clip offset
        /// into the index of the top visible row and recycles pool rows for each row crossed since
        /// the last frame, in the direction of travel.
        /// </summary>
        public IEnumerator UpdateListViewer(UIPanel panel, UIScrollView scrollView)
        {
            while (true)
            {
                if (scrollView.shouldMoveVertically == true)
                {
                    // Example: clipOffset.y = -400 gives -400 - (72 + 5.6) = -477.6. The int cast
                    // makes it -477, dividing by 80 truncates to -5, and negating gives top row 5.
                    float panelOffsetHeight = panel.clipOffset.y - (_portraitWantSize + _gridSpacing * 0.7f);
                    int offsetLineCount = -((int)panelOffsetHeight / (_portraitWantSize + _gridSpacing));
                    if (offsetLineCount > _preOffsetLineCount)
                    {
                        // Scrolling down: each newly passed row index is handed over, and
                        // LoadRecycleItem moves the pool row that just left the top to the bottom.
                        for (int i = (_preOffsetLineCount + 1); i <= offsetLineCount; ++i)
                        {
                            int offsetOrderCount = i * _maxHorizontal;
                            LoadRecycleItem(offsetOrderCount, true);
                        }
                        _preOffsetLineCount = offsetLineCount;
                    }
                    else if (offsetLineCount < _preOffsetLineCount)
                    {
                        // Scrolling up: rows from the previous index minus one down to the new one
                        // are put back into their own pool slots.
                        for (int i = (_preOffsetLineCount - 1); i >= offsetLineCount; --i)
                        {
                            int offsetOrderCount = i * _maxHorizontal;
                            LoadRecycleItem(offsetOrderCount, false);
                        }
                        _preOffsetLineCount = offsetLineCount;
                    }
                }
                yield return null;
            }
        }

        /// <summary>
        /// Loads one row of five data items into one row of the pool. When isLowerData is true,
        /// offsetOrderCount is row*5 and the pool row that held data row (row-1) receives data
        /// starting at (row-1)*5 + pool size. With a 40-portrait pool and row 8, dataCount is 35
        /// and orderCount 75, so slots 35 to 39 show items 75 to 79. When it is false, data row
        /// offsetOrderCount/5 goes back to its own slots, offsetOrderCount % pool size.
        /// </summary>
        private void LoadRecycleItem(int offsetOrderCount, bool isLowerData)
        {
            int offsetLineCount = ((offsetOrderCount - _maxHorizontal) / _itemCachedCount) + 1;
            int dataCount = (offsetOrderCount - _maxHorizontal) % _itemCachedCount;
            int orderCount = dataCount + (_itemCachedCount * offsetLineCount);
            if (isLowerData == false)
            {
                dataCount = offsetOrderCount % _itemCachedCount;
                orderCount = offsetOrderCount;
            }
            
            // A negative row from scrolling above the top gives a negative remainder, since C# %
            // keeps the sign, and nothing is loaded.
            if (dataCount < 0)
                return;

            int maxDataCount = 0;
            // Upper bound for the grid. In hide mode, or once the creatures fill the slot count,
            // it is the creature count. Otherwise it is the slot count, so unused capacity shows
            // as empty frames; for example 50 slots and 30 creatures show 20 empty frames.
            if ( (_storageUser.creatureSlotCount - 1) < _creatureIds.Count || _isHideMode == true)
            {
                maxDataCount = _creatureIds.Count;
            }
            else
            {
                maxDataCount = _storageUser.creatureSlotCount;
            }
            
            if (orderCount >= maxDataCount)
                return;

            
            for (int slotNumber = 0; slotNumber < _maxHorizontal; ++slotNumber)
            {
                IconPortrait iconPortrait = _portraits[dataCount + slotNumber];
                // Portraits past the bound are hidden; positions between the creature count and
                // the bound get an empty slot through ResetSlot.
                if ((orderCount + slotNumber) >= maxDataCount)
                {
                    iconPortrait.gameObject.SetActive(false);
                }
                else
                {
                    if ((orderCount + slotNumber) < _creatureIds.Count && (orderCount + slotNumber) > -1)
                    {
                        CreatureData creatureData = GSingleton<StorageUser>.instance.GetCreatureDataAsNo(_creatureIds[(orderCount + slotNumber)]);
                        iconPortrait.SetPortrait(creatureData);
                        iconPortrait.SetSlotCallFunc(_runPortraitDel);

                        if (_selectedCreatureIds.Contains(creatureData.creatureId))
                        {
                            iconPortrait.SelectSlot(true);
                        }

                        iconPortrait.SetStateLabelImageColor(Color.white);
                        // Marked equipped if the creature is in any of the user's decks, or the
                        // custom deck when isCustomDeckCheck is set. Normal decks also show the
                        // deck number, and members of a deck other than the current one are tinted
                        // gray.
                        if (FormationDeck.IsInMyDecks(creatureData.creatureId, _isCustomDeckCheck))
                        {
                            iconPortrait.ChangeState(PortraitState.Equipped);
                            iconPortrait.deckLabel.gameObject.SetActive(true);

                            if (_isCustomDeckCheck == false)
                            {
                                iconPortrait.deckLabel.text = FormationDeck.EquipDeckNumber(creatureData.creatureId);

                                if (FormationDeck.IsInCurrentDeck(creatureData) == false)
                                {
                                    iconPortrait.SetStateLabelImageColor(Color.gray);
                                }
                            }
                        }
                        // Set after the equipped state, so a creature that is both equipped and
                        // the requested one ends with the Upgrade state set last.
                        if (GSingleton<StorageUser>.instance.requestedCreatureId == creatureData.creatureId)
                        {
                            iconPortrait.ChangeState(PortraitState.Upgrade);
                        }
                        if (GSingleton<StorageUser>.instance.newCreatureList.Contains(creatureData.creatureId))
                        {
                            iconPortrait.EnableNewIcon(true);
                        }
                        else
                        {
                            iconPortrait.EnableNewIcon(false);
                        }
                        // Under the Cost sort the level label shows the cost instead. Otherwise it
                        // shows "Max" once level reaches max level plus transcendence level; for
                        // example with max 30 and transcendence 2, level 32 shows Max and 31 shows
                        // 31.
                        switch (_curSortType)
                        {
                            case InvenSortType.Cost:
                                {
                                    iconPortrait.level.text = TableCreature.GetCost(iconPortrait.creatureTableIndex).ToString();
                                    iconPortrait.level.color = UIDirectionHandler.GetPortraitCostColor();
                                }
                                break;
                            default:
                                {
                                    if (creatureData.level >= (TableCreature.GetMaxLevel(creatureData.tableIndex) + creatureData.transcendenceLevel))
                                    {
                                        iconPortrait.level.text = Localization.Get("Max");
                                        iconPortrait.level.color = UIDirectionHandler.GetPortraitMaxLevelColor();
                                    }
                                    else
                                    {
                                        iconPortrait.level.text = creatureData.level.ToString();
                                        iconPortrait.level.color = UIDirectionHandler.GetPortraitLevelColor();
                                    }

                                }
                                break;
                        }
                    }
                    else
                    {
                        iconPortrait.ResetSlot();
                    }
                    iconPortrait.gameObject.SetActive(true);
                }
                // Moving the portrait to the grid position of its new data index is what makes a
                // recycled row appear further down or up the list.
                SetInfoPosition(iconPortrait, orderCount + slotNumber);
            }
        }

        /// <summary>
        /// Leaves hide mode: shows the add-bag button again and clears the hidden id and list. It
        /// does not redraw; the next refresh does that.
        /// </summary>
        void ResetInvenType()
        {
            _isHideMode = false;
            _addBagButton.gameObject.SetActive(true);
            _hideCreatureNo = -1;
            _hideCreatureList.Clear();
        }

        /// <summary>
        /// Returns the ids of creatures to hide for the given selected creature and hide rules, and
        /// records the selected creature in _hideCreatureNo. The selected creature's own id is
        /// listed first when selectCreatureNo is positive. Creatures are visited in invenCreatures
        /// order. The first four rules are exclusive, so a creature caught by one is not tested by
        /// the later ones. The level, reinforce and lock rules are tested only when none of those
        /// four matched.
        /// </summary>
        public List<int> GetHideCreatureIds(int selectCreatureNo, params InvenHideType[] invenHideType)
        {
            _hideCreatureNo = selectCreatureNo;
            CreatureData hideCreatureData = _storageUser.GetCreatureDataAsNo(selectCreatureNo);
            List<int> returnData = new List<int>();
            List<InvenHideType> hideTypes = new List<InvenHideType>();
            for (int i = 0; i < invenHideType.Length; ++i)
            {
                hideTypes.Add(invenHideType[i]);
            }
            returnData.Clear();

            // Zero or a negative number means no creature is selected, so only the rules below add
            // ids.
            if (0 < selectCreatureNo)
            {
                returnData.Add(hideCreatureData.creatureId);
            }

            IDictionaryEnumerator creatureEnum = _storageUser.invenCreatures.GetEnumerator();
            while (creatureEnum.MoveNext())
            {
                CreatureData creatureData = (CreatureData)creatureEnum.Value;
                //같은 카드
                if (returnData.Contains(creatureData.creatureId))
                    continue;

                //재료카드
                if (hideTypes.Contains(InvenHideType.MaterialCreature) && TableCreature.GetRace(creatureData.tableIndex) == RaceType.Material)
                {
                    returnData.Add(creatureData.creatureId);
                }
                else if (hideTypes.Contains(InvenHideType.Equipped) && FormationDeck.IsInMyDecks(creatureData.creatureId, _isCustomDeckCheck))
                {
                    returnData.Add(creatureData.creatureId);
                }
                else if (hideTypes.Contains(InvenHideType.Upgrade) && GSingleton<StorageUser>.instance.requestedCreatureId == creatureData.creatureId)
                {
                    returnData.Add(creatureData.creatureId);
                }
                else if (hideTypes.Contains(InvenHideType.DifferentRarity) && TableCreature.GetRarity(creatureData.tableIndex) != TableCreature.GetRarity(hideCreatureData.tableIndex))
                {
                    returnData.Add(creatureData.creatureId);
                }
                else
                {
                    // Same max-level rule as the "Max" label: level at or above table max level
                    // plus transcendence level.
                    if (hideTypes.Contains(InvenHideType.MaxLevel) && (TableCreature.GetMaxLevel(creatureData.tableIndex) + creatureData.transcendenceLevel) <= creatureData.level)
                    {
                        returnData.Add(creatureData.creatureId);
                    }
                    if (hideTypes.Contains(InvenHideType.NotMaxLevel) && (TableCreature.GetMaxLevel(creatureData.tableIndex) + creatureData.transcendenceLevel) > creatureData.level)
                    {
                        if (returnData.Contains(creatureData.creatureId))
                            continue;
                        returnData.Add(creatureData.creatureId);
                    }
                    if (hideTypes.Contains(InvenHideType.NotMaxReinforce))
                    {
                        // Hides creatures still below the highest upgrade tier for their rarity,
                        // unless an earlier rule already listed them.
                        if (TableCreatureUpgrade.GetMaxUpgradeTier(TableCreature.GetRarity(creatureData.tableIndex)) > creatureData.plusLevel
                            && returnData.Contains(creatureData.creatureId) == false)
                            returnData.Add(creatureData.creatureId);
                    }

                    if (hideTypes.Contains(InvenHideType.Lock) && creatureData.isLock)
                    {
                        returnData.Add(creatureData.creatureId);
                    }
                }
            }
            return returnData;
        }

        /// <summary>
        /// Stores the ids to leave out on the next RefreshInventory and clears any selection. The
        /// add-bag button is hidden while hide mode is on. The hidden count is subtracted from the
        /// stack label only in hide mode.
        /// </summary>
        public void SetInvenType(bool isHideMode, params int[] hideCreatureIds)
        {
            _hideCreatureList.Clear();
            _selectedCreatureIds.Clear();
            for (int i = 0; i < hideCreatureIds.Length; ++i)
            {
                _hideCreatureList.Add(hideCreatureIds[i]);
            }
            _isHideMode = isHideMode;
            _addBagButton.gameObject.SetActive(!isHideMode);
            _hideCreatureCount = _hideCreatureList.Count;
        }

        public Vector3 addBagButtonPos
        {
            get
            {
                return _addBagButton.transform.localPosition;
            }
        }

        /// <summary>
        /// Fits the grid panel to the given centre and size. The panel is moved down and its clip
        /// offset moved up by the same amount. For example, height 400 gives heightOffset 208, a
        /// clip offset of 124 and a local y of -124.
        /// </summary>
        public void SetInventoryScrollViewSize(float center, float width, float height)
        {
            float heightOffset = height / 2.0f + _gridSpacing;

            _bagGrid.SetRect(0, center, width, height);
            _bagGrid.clipOffset = Vector2.up * (heightOffset / 2.0f + 20.0f);
            _bagGrid.transform.localPosition = Vector3.down * (heightOffset / 2.0f + 20.0f);
            // 스크롤뷰와 스크롤바 위치 리셋
            _bagScrollView.ResetPosition();
        }

        public void SetPortraitFunc(EventDelegate.Callback func)
        {
            _portraitCallFunc = func;
        }

        /// <summary>
        /// Target of the shared portrait delegate; taps do nothing while isTouchEnable is false.
        /// </summary>
        void RunPortraitCallFunc()
        {
            if (_isTouchEnable)
            {
                _portraitCallFunc();
            }
        }

        public void ResetPortraitCallFunc()
        {
            _portraitCallFunc = OpenCreaturePopup;
        }

        /// <summary>
        /// Default tap handler, using the portrait NGUI reports as the current one. Empty slots,
        /// whose id is not in the inventory, are ignored. The creature loses its "new" mark, and
        /// the popup opens in the upgrade layout when it is the requested creature.
        /// </summary>
        public void OpenCreaturePopup()
        {
            if (_storageUser.invenCreatures.ContainsKey(PortraitBase.current.creatureId) == false)
                return;

            if(_storageUser.newCreatureList.Contains(PortraitBase.current.creatureId))
            {
                _storageUser.newCreatureList.Remove(PortraitBase.current.creatureId);
                ((IconPortrait)PortraitBase.current).EnableNewIcon(false);
            }

            CreatureData creatureData = _storageUser.GetCreatureDataAsNo(PortraitBase.current.creatureId);
            if(creatureData.creatureId == _storageUser.requestedCreatureId)
            {
                _creaturePopup.OpenPopup(creatureData, CreaturePopupStyle.LAYOUT_UPGRADE_CREATURE);
            }
            else
            {
                _creaturePopup.OpenPopup(creatureData);
            }
            
        }
        

        /// <summary>
        /// Makes sure pool keys 0 to makeBagCount-1 exist, creating missing ones from the
        /// UI/Portrait prefab under the grid on this object's layer. It then removes keys from
        /// makeBagCount upward, but only while the pool is larger than creatureSlotCount.
        /// </summary>
        void MakeCreatureBag(int makeBagCount)
        {
            for (int lineCount = 0; lineCount < makeBagCount; ++lineCount)
            {
                if (_portraits.ContainsKey(lineCount))
                    continue;

                IconPortrait iconPortrait = ResourceLoader.CreatePrefab("UI", "Portrait", _bagGrid.transform).GetComponent<IconPortrait>();
                Util.Layer.ChangeLayersRecursively(iconPortrait.transform, gameObject.layer);
                iconPortrait.SetPortrait(null);
                _portraits.Add(lineCount, iconPortrait);
            }
            List<int> breakLineCount = new List<int>();
            // Treats keys makeBagCount to Count-1 as the extra portraits, which holds while pool
            // keys are contiguous from 0.
            for (int j = makeBagCount; j < _portraits.Count; ++j)
            {
                breakLineCount.Add(j);
            }
            for (int j = 0; j < breakLineCount.Count; ++j)
            {
                if(_portraits.Count > _storageUser.creatureSlotCount)
                {
                    Destroy(_portraits[breakLineCount[j]].gameObject);
                    _portraits.Remove(breakLineCount[j]);
                }
            }
            //제물로 선택한 카드를 못보이게 리셋
            if (_portraits.ContainsKey(_hideCreatureNo))
            {
                _portraits[_hideCreatureNo].ResetSlot();
            }
        }

        /// <summary>
        /// Re-shows every pooled portrait, including ones HideEmptySlot turned off.
        /// </summary>
        public void EnableAllPortrait()
        {
            foreach(IconPortrait portrait in _portraits.Values)
            {
                portrait.gameObject.SetActive(true);
            }
        }
        /// <summary>
        /// Hide-mode display: slots with no creature (id 0 or below) are turned off so only listed
        /// creatures show, and the add-bag button is hidden. Reads keys 0 to Count-1 directly.
        /// </summary>
        void HideEmptySlot()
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

        public void HideBagButton()
        {
            _addBagButton.gameObject.SetActive(false);
        }

        /// <summary>
        /// Refresh that marks members of every formation deck as equipped; it also becomes the
        /// stored refresh for later sorts.
        /// </summary>
        public void RefreshAllDeckWithCheckState()
        {
            FormationDeck[] allDeck = new FormationDeck[_storageUser.formationDeckList.Count];
            _storageUser.formationDeckList.Values.CopyTo(allDeck, 0);
            RefreshInventory(allDeck);
        }

        /// <summary>
        /// Refresh that marks only the current formation deck's members as equipped.
        /// </summary>
        public void RefreshCurDeckWithCheckState()
        {
            RefreshInventory(FormationDeck.current);
        }

        /// <summary>
        /// Refresh for the custom deck view: re-sorts with the current settings before filling,
        /// since it is also the stored refresh when isCustomDeckCheck is set.
        /// </summary>
        public void RefreshArenaDeck()
        {
            //정렬기준에 의해 재정렬
            GSingleton<StorageUser>.instance.creatureSort.Sort(new SortCreatures(_curSortType, _curSortOrder));
            //장착된 카드 재정렬
            EquipCreatureSort();
            RefreshInventory(GSingleton<StorageUser>.instance.customFormationDeck);
        }

        public void ResetPosition()
        {
            _bagScrollView.ResetPosition();
        }

        /// <summary>
        /// Rebuilds the whole grid from the top. It sizes the pool, lists creature ids, lays out
        /// and clears every pool slot, and then fills the first slots. Each filled creature that is
        /// in any of the given decks is marked equipped. Finally it updates the stack label,
        /// records which refresh to repeat and turns scrolling on or off.
        /// </summary>
        public void RefreshInventory(params FormationDeck[] decks)
        {
            _preOffsetLineCount = 0;
            _bagScrollView.DisableSpring();

            Vector2 panelSize = _scrollPanel.GetViewSize();
            // Example: a view 400 high fits 400/80 = 5 rows, so 8 rows and 40 portraits are
            // pooled. The three spare rows give the recycler room to swap rows out of sight.
            int viewLine = (int)panelSize.y / (_portraitWantSize + _gridSpacing);
            _itemCachedLine = viewLine + 3;

            _creatureIds.Clear();
            IDictionaryEnumerator creatureEnum = _storageUser.invenCreatures.GetEnumerator();

            // Follows creatureSort order, so the current sort and EquipCreatureSort decide display
            // order; hidden ids are skipped.
            for (int i = 0; i < _storageUser.creatureSort.Count; ++i)
            {
                if (_storageUser.creatureSort[i].creatureId == _hideCreatureNo)
                    continue;
                if (_hideCreatureList.Contains(_storageUser.creatureSort[i].creatureId))
                    continue;
                _creatureIds.Add(_storageUser.creatureSort[i].creatureId);
            }

            // The pool covers the larger of slot count and creature count, capped at the pool
            // size, so for example 50 slots with 30 creatures and a 40 pool makes 40 portraits.
            int makeBagCount;
            if (_storageUser.creatureSlotCount > _creatureIds.Count)
            {
                makeBagCount = _storageUser.creatureSlotCount;
            }
            else
            {
                makeBagCount = _creatureIds.Count;
            }
            if (makeBagCount > _itemCachedCount)
            {
                makeBagCount = _itemCachedCount;
            }
            MakeCreatureBag(makeBagCount);

            // Every pool slot is first placed at its own grid order and emptied, so leftovers from
            // a previous scroll position do not remain.
            int order = 0;
            creatureEnum = _portraits.GetEnumerator();
            while(creatureEnum.MoveNext())
            {
                IconPortrait icon = (IconPortrait)creatureEnum.Value;
                SetInfoPosition(icon, order);
                icon.SetPortrait(null);
                ++order;
            }

            // Only the first pool's worth of creatures is filled here; later ones are filled by
            // LoadRecycleItem as the user scrolls.
            int maxLineCount = _itemCachedCount;
            if (_creatureIds.Count < _itemCachedCount)
            {
                maxLineCount = _creatureIds.Count;
            }
            
            for (int i = 0; i < maxLineCount; ++i)
            {

                if (_portraits.Count <= i)
                    continue;

                CreatureData creatureData = _storageUser.GetCreatureDataAsNo(_creatureIds[i]);
                IconPortrait iconPortrait = _portraits[i];
                iconPortrait.SetPortrait(creatureData);

                if (_selectedCreatureIds.Contains(creatureData.creatureId))
                {
                    iconPortrait.SelectSlot(true);
                }
                
                iconPortrait.SetStateLabelImageColor(Color.white);
                if (FormationDeck.IsInMyDecks(creatureData.creatureId, _isCustomDeckCheck))
                {
                    iconPortrait.ChangeState(PortraitState.Equipped);
                    iconPortrait.deckLabel.gameObject.SetActive(true);

                    if(_isCustomDeckCheck == false)
                    {
                        iconPortrait.deckLabel.text = FormationDeck.EquipDeckNumber(creatureData.creatureId);

                        if (FormationDeck.IsInCurrentDeck(creatureData) == false)
                        {
                            iconPortrait.SetStateLabelImageColor(Color.gray);
                        }
                    }
                    
                }
                if (GSingleton<StorageUser>.instance.requestedCreatureId == creatureData.creatureId)
                {
                    iconPortrait.ChangeState(PortraitState.Upgrade);
                }
                if (GSingleton<StorageUser>.instance.newCreatureList.Contains(creatureData.creatureId))
                {
                    iconPortrait.EnableNewIcon(true);
                }
                else
                {
                    iconPortrait.EnableNewIcon(false);
                }
                iconPortrait.SetSlotCallFunc(_runPortraitDel);

                switch (_curSortType)
                {
                    case InvenSortType.Cost:   
                        {
                            iconPortrait.level.text = TableCreature.GetCost(iconPortrait.creatureTableIndex).ToString();
                            iconPortrait.level.color = UIDirectionHandler.GetPortraitCostColor();
                        }
                        break;
                    default:
                        {
                            if (creatureData.level >= (TableCreature.GetMaxLevel(creatureData.tableIndex) + creatureData.transcendenceLevel))
                            {
                                iconPortrait.level.text = Localization.Get("Max");
                                iconPortrait.level.color = UIDirectionHandler.GetPortraitMaxLevelColor();
                            }
                            else
                            {
                                iconPortrait.level.text = creatureData.level.ToString();
                                iconPortrait.level.color = UIDirectionHandler.GetPortraitLevelColor();
                            }

                        }
                        break;
                }

                if (_storageUser.requestedCreatureId == creatureData.creatureId)
                {
                    iconPortrait.ChangeState(PortraitState.Upgrade);
                }
                // Marks membership in the decks passed in, in addition to the equipped check
                // above.
                for (int j = 0; j < decks.Length; ++j)
                {
                    if (decks[j].IsInDeck(creatureData.creatureId))
                    {
                        iconPortrait.ChangeState(PortraitState.Equipped);
                    }
                }
            }
            int creatureCount = _storageUser.invenCreatures.Count;
            if (_isHideMode == true)
            {
                HideEmptySlot();
                creatureCount -= _hideCreatureCount;
            }
            else
            {
                EnableAllPortrait();
            }
            // Shows owned count over slot count, with the capacity coloured by an NGUI colour tag;
            // in hide mode the hidden creatures are not counted.
            GetPart<UILabel>(Parts.LabelInvenStack).text = string.Format("{0}/[ffed00]{1}", creatureCount, _storageUser.creatureSlotCount);

            if (_isCustomDeckCheck == false)
            {
                // Chooses the stored refresh from how many decks were passed: several means all
                // decks, one means the current deck. With none and no custom check, the previous
                // choice is kept.
                if(decks.Length > 1)
                {
                    _refreshFunc = RefreshAllDeckWithCheckState;
                }
                else if(decks.Length == 1)
                {
                    _refreshFunc = RefreshCurDeckWithCheckState;
                }
            }
            else
            {
                _refreshFunc = RefreshArenaDeck;
            }

            int activeCount = 0;
            for (int i = 0; i < _portraits.Count; ++i)
            {
                if (_portraits[i].isActiveAndEnabled)
                {
                    activeCount++;
                }            
            }
            _bagScrollView.enabled = true;
            // Scrolling stays off when at most 15 portraits, three full rows, are active.
            if (activeCount <= 15)
            {
                _bagScrollView.enabled = false;
            }
        }

        /// <summary>
        /// Handles the add-bag button by showing one of three popups. At maximum capacity a caution
        /// is shown. When the user cannot afford the next expansion, a popup leads to the matching
        /// shop. Otherwise a confirmation leads to ExpandAddInven.
        /// </summary>
        void OpenBuyBagSlotPopup()
        {
            int inventoryExpansion_type = 550001001;
            int firstInvenAmount = TableInventoryExpansion.GetFirstInventoryAmount(inventoryExpansion_type);
            int maxInvenAmount = TableInventoryExpansion.GetMaxInventoryAmount(inventoryExpansion_type);
            int invenAmount = _storageUser.creatureSlotCount;
            int addAmount = TableInitData.GetCreatureInventoryExpansion(1);

            GlobalSystemPopup.OpenPopup(true);

            if (invenAmount >= maxInvenAmount)
            {
                GlobalSystemPopup.SetPopup("Title_Caution", "Cont_ExpandInvenMax", false);
                return;
            }

            // Number of expansions already bought, used as the cost order. For example a first
            // amount of 50, current 70 and step 10 give 2.
            int buyCount = (invenAmount - firstInvenAmount) / addAmount;
            ItemType costType = TableInventoryExpansion.GetInventoryExpansionCostTypeByOrder(inventoryExpansion_type, buyCount);
            int costAmount = TableInventoryExpansion.GetInventoryExpansionCostAmountByOrder(inventoryExpansion_type, buyCount);
            
            if (costType == ItemType.Gem && _storageUser.gem < costAmount)
            {
                GlobalSystemPopup.SetPopup("Title_Caution", "Cont_NotEnoughGem", true);
                GlobalSystemPopup.SetConfirmationFunc(OpenChargeShop);
                return;
            }
            if (costType == ItemType.Gold && _storageUser.gold < costAmount)
            {
                GlobalSystemPopup.SetPopup("Title_Caution", "Cont_NotEnoughGold", true);
                GlobalSystemPopup.SetConfirmationFunc(OpenGoldShop);
                return;
            }


            string contsStrID = string.Empty;
            if (costType == ItemType.Gem)
            {
                contsStrID = "ConsumptionCostGem";
            }
            else if (costType == ItemType.Gold)
            {
                contsStrID = "ConsumptionCostGold";
            }

            string text = Util.Text.StringFormat(
                Util.Localize.GetLocalizeText("Cont_ExpandInvenCreature", addAmount) + "\n\n" +
                Util.Localize.GetLocalizeText(contsStrID, costAmount) );
            GlobalSystemPopup.SetPopup("Title_ExpandInven", text, true);
            GlobalSystemPopup.SetConfirmationFunc(ExpandAddInven);
        }

        void OpenChargeShop()
        {
            ShopPopup popup = (ShopPopup)PopupBase.GetPopup(PopupUINo.ShopPopup);
            popup.OpenPopup(ShopCategory.Charge, true);
        }

        void OpenGoldShop()
        {
            ShopPopup popup = (ShopPopup)PopupBase.GetPopup(PopupUINo.ShopPopup);
            popup.OpenPopup(ShopCategory.GoldShop, true);
        }

        /// <summary>
        /// Sends the creature inventory expansion request; the result arrives in
        /// RequestInventoryExpansion.
        /// </summary>
        void ExpandAddInven()
        {
            creatures.Request request = new creatures.Request();
            request.inventory_expansion_type = (int)InventoryType.CreatureInv;

            NetSingleton<GameNetHandler_Clone>.instance.
                Send(C2S_Command.INVENTORY_EXPANSION, request, RequestInventoryExpansion);
        }



        /// <summary>
        /// Bound by name to each sort option with its index, which is cast straight to
        /// InvenSortType.
        /// </summary>
        void SortSelect(int selectIndex)
        {
            _curSortType = (InvenSortType)selectIndex;
            AllCloseSortMenu();
            _sortButtonLabel.text = Localization.Get(_curSortType.ToString());
            ClickSort();
        }

        void OnClickSort()
        {
        }

        /// <summary>
        /// Saves the sort type and order to StorageUser and to the save data, re-sorts the shared
        /// creatureSort list and puts deck members first. It then repeats the last refresh so the
        /// grid shows the new order.
        /// </summary>
        void ClickSort()
        {
            _storageUser.lastSortType = _curSortType;
            _storageUser.lastSortOrder = _curSortOrder;
            GSingleton<UserSaveGameData>.instance.sortType = _curSortType;
            GSingleton<UserSaveGameData>.instance.sortOrder = _curSortOrder;
            GSingleton<UserSaveGameData>.instance.Save();

            _sortButtonLabel.text = Localization.Get(_curSortType.ToString());
            GSingleton<StorageUser>.instance.creatureSort.Sort(new SortCreatures(_curSortType, _curSortOrder));
            EquipCreatureSort();
            
            if(_refreshFunc != null)
            {
                _refreshFunc();
            }
        }

        /// <summary>
        /// Flips between ascending and descending, updates the label and arrow to match, then
        /// re-sorts.
        /// </summary>
        void OnClickOrder()
        {
            AllCloseSortMenu();
            if (_curSortOrder == true)
            {
                _curSortOrder = false;
                _sortOrderLabel.text = Localization.Get("BookFilterDownCheck");
                _sortOrderIcon.flip = UIBasicSprite.Flip.Nothing;
            }
            else
            {
                _curSortOrder = true;
                _sortOrderLabel.text = Localization.Get("BookFilterUpCheck");
                _sortOrderIcon.flip = UIBasicSprite.Flip.Vertically;
            }
            ClickSort();
        }

        /// <summary>
        /// Closes the sort option list by switching off the UIToggle on the sort button.
        /// </summary>
        void AllCloseSortMenu()
        {
            _sortButton.GetComponent<UIToggle>().value = false;
        }

        public void ResetSelected()
        {
            IDictionaryEnumerator iconEnum = _portraits.GetEnumerator();
            while(iconEnum.MoveNext())
            {
                PortraitBase portraitBase = (PortraitBase)iconEnum.Value;
                portraitBase.SelectSlot(false);
            }
            _selectedCreatureIds.Clear();
        }

        /// <summary>
        /// Searches only the pooled portraits, so a creature in a row not currently loaded gives
        /// null.
        /// </summary>
        public IconPortrait GetPortraitByCreatureId(int creatureId)
        {
            IDictionaryEnumerator iconEnum = _portraits.GetEnumerator();
            while (iconEnum.MoveNext())
            {
                IconPortrait iconPortrait = (IconPortrait)iconEnum.Value;

                if (iconPortrait.creatureId == creatureId)
                {
                    return iconPortrait;
                }
            }
            return null;
        }

        /// <summary>
        /// On a non-zero error code, shows the code as a caution and changes nothing. On success,
        /// adds the same table step the confirmation showed to the slot count and copies gem and
        /// gold from the server. It then redraws the grid and the menu and top-bar displays.
        /// </summary>
        void RequestInventoryExpansion(creatures.Response msg)
        {
            if (msg.error_code != 0)
            {
                GlobalSystemPopup.OpenPopup(true);
                GlobalSystemPopup.SetPopup("Title_Caution", msg.error_code.ToString(), false);
                return;
            }

            _storageUser.AddCreatureSlot(TableInitData.GetCreatureInventoryExpansion(1));
            _storageUser.gem = msg.server_gem;
            _storageUser.gold = msg.server_gold;

            if (_refreshFunc != null)
            {
                _refreshFunc();
            }
            ContentsViewBase._tabView.MenuIconRefresh();
            ContentsViewBase._topUserInfo.RefreshData(ItemType.Gem, ItemType.Gold);
        }

        /// <summary>
        /// 장착된 카드를 리스트최상단에 위치시키는 함수
        /// </summary>
        public void EquipCreatureSort()
        {
            // Moves every creature in a deck to the front of creatureSort, keeping relative order
            // in both groups. Example: [A, B*, C, D*]. At i = 1, B is inserted at 0 and its old
            // copy, now at index 2, removed, giving [B, A, C, D*]. At i = 3, D goes to index 1,
            // giving [B, D, A, C]. Inserting at findIndex, never past i, is what shifts the old
            // copy to i + 1.
            int findIndex = 0;
            for (int i = 0; i < _storageUser.creatureSort.Count; ++i)
			{
                if(FormationDeck.IsInMyDecks(_storageUser.creatureSort[i].creatureId, _isCustomDeckCheck))
                {
                    _storageUser.creatureSort.Insert(findIndex++, _storageUser.creatureSort[i]);
                    _storageUser.creatureSort.RemoveAt(i + 1);
                }
			}
        }

        public int GetPortraitCount()
        {
            return _portraits.Count;
        }
        
        /// <summary>
        /// First pooled portrait in key order whose state is Normal; if none is, it falls back to
        /// the portrait under key 1.
        /// </summary>
        public IconPortrait GetFreePortrait()
        {
            IDictionaryEnumerator iconEnum = _portraits.GetEnumerator();
            IconPortrait retPortrait = null;
            while(iconEnum.MoveNext())
            {
                retPortrait = (IconPortrait)iconEnum.Value;
                if (retPortrait.state == PortraitState.Normal)
                {
                    return retPortrait;
                }
            }
            return _portraits[1];
        }

        /// <summary>
        /// Returns the zero-based index-th pooled portrait whose creature is of the Material race,
        /// in key order, or null when there are fewer.
        /// </summary>
        public IconPortrait GetMaterialPortraitByIndex(int index)
        {
            IDictionaryEnumerator iconEnum = _portraits.GetEnumerator();
            IconPortrait retPortrait = null;
            int returnIndex = 0;
            while (iconEnum.MoveNext())
            {
                retPortrait = (IconPortrait)iconEnum.Value;
                if (TableCreature.GetRace(retPortrait.creatureTableIndex) == RaceType.Material)
                {
                    if (returnIndex >= index)
                    {
                        return retPortrait;
                    }
                    ++returnIndex;
                }
            }
            return null;
        }

        /// <summary>
        /// First pooled portrait, in key order, whose creature has plusLevel of at least 5, or
        /// null.
        /// </summary>
        public IconPortrait GetMaxReinforcePortrait()
        {
            IDictionaryEnumerator iconEnum = _portraits.GetEnumerator();
            IconPortrait retPortrait = null;
            while (iconEnum.MoveNext())
            {
                retPortrait = (IconPortrait)iconEnum.Value;
                if (retPortrait.creatureData.plusLevel >= 5)
                {
                    return retPortrait;
                }
            }
            return null;
        }

        /// <summary>
        /// An index at or past the pool size falls back to GetFreePortrait instead of throwing.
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
        /// First pooled portrait, in key order, showing the given table index, or null.
        /// </summary>
        public IconPortrait GetPortraitByTableId(int tableId)
        {
            IDictionaryEnumerator iconEnum = _portraits.GetEnumerator();
            IconPortrait retPortrait = null;
            while (iconEnum.MoveNext())
            {
                retPortrait = (IconPortrait)iconEnum.Value;
                if (retPortrait.creatureTableIndex == tableId)
                {
                    return retPortrait;
                }
            }
            return null;
        }
    }
}
