/*
 * Shows a paged, filterable collection book with a creature tab and an item tab, drawing table
 * entries into a fixed pool of portrait slots that are recycled one row at a time as the panel
 * scrolls. Opening a tab relabels the filter menus, destroys the old slots and asks the game
 * server for book data. The reply fills the sorted lookup maps, builds the slot pool, resets the
 * filters and draws a page. Each filter or order change rebuilds two parallel lists, entry numbers
 * and table rows, in one shared order and then calls OpenPage. The scroll handlers share
 * _showCount, _listCount and _lastPosY to track which entries the pool holds.
 */
using System.Collections.Generic;
using System.Text;
using creatures;
using UnityEngine;

namespace Creatures
{
    /// <summary>
    /// OnInitialize must run before the view opens, because every handler below uses the widgets
    /// and button lists it stores. Book data and slots appear only after a server reply reaches
    /// SetData.
    /// </summary>
    public class CreatureBookView : ContentsViewBase
    {
        /// <summary>
        /// Each value identifies a child part fetched through GetPart in OnInitialize. Numbers
        /// missing from the sequence are parts this class never requests.
        /// </summary>
        private enum Parts
        {
            TabParent = 1,
            SelectTab = 5,
            LabelInvenStack = 6,
            BookPoint = 7,

            PortraitsParent = 8,

            PageLabel = 10,
            PrevButton = 11,
            NextButton = 12,
            SortResetButton = 13, //초기화 버튼
            ChangeSortType = 14,
            SortButtonList = 15,

            //오디오
            ButtonSound = 16,

            //결과없음
            NoFilterData = 20,
        }

        /// <summary>
        /// Positions in the label list found under the BookPoint part. OnInitialize reads three
        /// labels at these indices, so the child order there must match.
        /// </summary>
        private enum BookPointParts
        {
            CreatureBookPoint = 0,
            ItemBookPoint = 1,
            TotalPoint = 2,
        }

        /// <summary>
        /// Positions of the five filter buttons in the sort grid's child list. Index 4 is the fifth
        /// filter, which is wired to OpenSortJobMenu and FiveSelect.
        /// </summary>
        private enum SortButtonList
        {
            ElementalButton = 0,
            RarityButton = 1,
            GradeButton = 2,
            RaceButton = 3,
            SortTypeButton = 4,
        }

        /// <summary>
        /// Selects which table, prefab, server command and filter rules every method uses. Value 0
        /// is the default, so the creature tab is the one OpenView shows first.
        /// </summary>
        private enum BookType
        {
            CreatureBookType = 0,
            ItemBookType = 1,
        }
        
        /// <summary>
        /// Nothing resets this in CloseView, so OpenView reopens whichever tab was showing last.
        /// </summary>
        private BookType _tabType;
        /// <summary>
        /// Keyed by child index. OnInitialize passes each key to OpenPage as a page number.
        /// </summary>
        private Dictionary<int, UIButton> _tabList;

        private GameObject _selectTab;

        private UILabel _creatureStack;
        private UISprite _bookIcon;

        private UILabel _creatureBookPoint;
        private UILabel _itemBookPoint;
        private UILabel _totalPoint;
        /// <summary>
        /// Both initializers read the StorageUser singleton once, when the view object is built.
        /// The response handlers write each reply both into the singleton's data and into these
        /// fields.
        /// </summary>
        private CreatureBookData _creatureBookData = GSingleton<StorageUser>.instance.creatureBookData;
        private ItemBookData _itemBookData = GSingleton<StorageUser>.instance.itemBookData;

        private GameObject _portraitParent;

        private UIPanel _portraitPanel;

        private UIScrollView _scrollView;
        private SpringPanel _spritePanel;
        /// <summary>
        /// The slot pool built by SetData, in creation order. Slot k starts in column k mod
        /// _maxHorizontal and row k / _maxHorizontal; scrolling later moves whole rows.
        /// </summary>
        private List<SlotBase> _portraitList = new List<SlotBase>();

        /// <summary>
        /// Fraction of each cell left as gap, so a 100-unit cell targets a 90-unit portrait.
        /// </summary>
        private float _gridSpacing = 0.1f;
        /// <summary>
        /// Column count. The layout math, row recycling and paging all step in multiples of this
        /// value.
        /// </summary>
        private int _maxHorizontal = 5;
        /// <summary>
        /// Pool size, always a whole number of rows; SetData sets it from the panel height.
        /// </summary>
        private int _portraitLimitCount;

        /// <summary>
        /// Ring index of the first slot in the row that currently sits on top. BottomFinished moves
        /// that row to the bottom and advances the index by one row, wrapping to 0. TopFinished
        /// steps it back.
        /// </summary>
        private int _listCount;
        /// <summary>
        /// Number of entries, counted from the page start, up to and including the pool's bottom
        /// row. The top row therefore starts at entry _showCount - _portraitLimitCount. ResetScroll
        /// sets it to the pool size.
        /// </summary>
        private int _showCount;
        /// <summary>
        /// Entries per page. The creature tab reloads it from TableInitData in SetData; the item
        /// tab keeps whatever value it already holds.
        /// </summary>
        private int _showCreatureCount = 110;


        /// <summary>
        /// Width of one grid cell, which is the panel width divided by _maxHorizontal. It also
        /// serves as the row height and the scroll step.
        /// </summary>
        private float _portraitSpace;
        /// <summary>
        /// Y of the current bottom row. Each recycled row shifts it by one cell.
        /// </summary>
        private float _lastPosY;
        private Vector3 constraint = Vector3.zero;

        /// <summary>
        /// Maps sort key to creature or item number for every table row. Because it is sorted,
        /// enumerating it yields entries in ascending sort-key order.
        /// </summary>
        private SortedDictionary<int, int> _sortDicNoList = new SortedDictionary<int, int>();
        /// <summary>
        /// Filtered entry numbers in display order. An index into this list is the showIndex used
        /// by SetPortrait and the paging math.
        /// </summary>
        private List<int> _noList = new List<int>();

        /// <summary>
        /// Maps sort key to table row, the inverse of _indexKeyList. UpdateFilter reads the table's
        /// filter columns through it.
        /// </summary>
        private SortedDictionary<int, int> _sortIndexAndIndex = new SortedDictionary<int, int>();
        /// <summary>
        /// Maps table row to sort key. Only its keys are tested, and they run from 1 to the table
        /// count, so showIndex + 1 must not exceed the number of rows.
        /// </summary>
        private Dictionary<int, int> _indexKeyList = new Dictionary<int, int>();
        /// <summary>
        /// Table rows in the same order and under the same filters as _noList, so position n in
        /// both lists describes one entry. SetPortrait reads ownership through it.
        /// </summary>
        private List<int> _indexAndSortIndex = new List<int>();

        /// <summary>
        /// Recomputed as the ceiling of the filtered count over _showCreatureCount, or 1 when the
        /// list is empty.
        /// </summary>
        private int _totalPage = -1;
        /// <summary>
        /// One-based page number. OpenPage rejects values outside 1 to _totalPage and leaves this
        /// unchanged.
        /// </summary>
        private int _currentPage = 1;

        private UILabel _pageLabel;
        private UIButton _prevButton;
        private UIButton _nextButton;

        private UIButton _sortResetButton;
        private UIButton _changeSortTypeButton;
        private UISprite _changeSortTypeIcon;
        private UILabel _changeSortTypeLabel;
        private UIGrid _sortButtonGrid;

        //오디오
        private UIPlaySound _buttonSound;

        //결과없음
        GameObject _noFilterData;
        UILabel _noFilterDataLabel1;
        UILabel _noFilterDataLabel2;

        private Dictionary<int, GameObject> _sortButtonList = new Dictionary<int, GameObject>();

        private UIButton _firstButton;
        private UILabel _firstButtonName;
        private Dictionary<int, UIButton> _firstButtonList = new Dictionary<int, UIButton>();
        private UIButton _secondButton;
        private UILabel _secondButtonName;
        private Dictionary<int, UIButton> _secondButtonList = new Dictionary<int, UIButton>();
        private UIButton _thirdButton;
        private UILabel _thirdButtonName;
        private Dictionary<int, UIButton> _thirdButtonList = new Dictionary<int, UIButton>();
        private UIButton _fourthButton;
        private UILabel _fourthButtonName;
        private Dictionary<int, UIButton> _fourthButtonList = new Dictionary<int, UIButton>();
        private UIButton _fiveButton;
        private UILabel _fiveButtonName;
        private Dictionary<int, UIButton> _fiveButtonList = new Dictionary<int, UIButton>();

        /// <summary>
        /// Selected option for each filter menu, where 0 means no filter. Each value is the option
        /// button's index, and UpdateFilter compares it as an int with the matching table column.
        /// </summary>
        private int _firstSortType = 0;
        private int _secondSortType = 0;
        private int _thirdSortType = 0;
        private int _fourthSortType = 0;
        private int _fiveSortType = 0;

        /// <summary>
        /// Scratch values reused by the layout and scroll code; their contents matter only within
        /// one call.
        /// </summary>
        private Vector3 _tempVector = Vector3.zero;
        private float _tempFloat = 0f;
        private StringBuilder _sb = new StringBuilder();
        private int _tempInt = 0;

        /// <summary>
        /// Set by each server reply. The first UpdateFilter afterwards clears it and redraws
        /// _currentPage; every later UpdateFilter goes to page 1.
        /// </summary>
        private bool _isViewOpen = true;
        /// <summary>
        /// True keeps ascending sort-key order; false makes UpdateFilter reverse both display
        /// lists. The order button's label and icon flip follow this flag in OnInitialize and
        /// ChangeSortType.
        /// </summary>
        private bool _sortType = true;

        /// <summary>
        /// Looks up every widget once and wires the click handlers. Child lists are read by
        /// position, so the prefab's child order is a precondition. Each filter button holds its
        /// label at child 0 and its grid of option buttons at child 1. Each grid needs at least ten
        /// buttons, because SetFilter indexes 0 to 9.
        /// </summary>
        public override void OnInitialize()
        {
            //Tabs.
            GameObject tab = GetPart<GameObject>(Parts.TabParent);
            _tabList = UI.GetUIChildList<UIButton>(tab);

            // Each tab button gets its own EventDelegate that names OpenPage by string and stores
            // the tab's key as the page argument.
            foreach (var item in _tabList)
            {
                UIButton btn = item.Value;
                int i = item.Key;

                EventDelegate dele = new EventDelegate(this, "OpenPage");
                dele.parameters[0].value = i;
                EventDelegate.Add(btn.onClick, dele);
            }

            _selectTab = GetPart<GameObject>(Parts.SelectTab);

            _creatureStack = GetPart<UILabel>(Parts.LabelInvenStack);
            // The book icon is the first sprite child of the stack label. OpenPage switches its
            // sprite name per tab.
            _bookIcon = UI.GetUIChildList<UISprite>(_creatureStack.gameObject)[0];

            GameObject bookPoint = GetPart<GameObject>(Parts.BookPoint);
            _creatureBookPoint = UI.GetUIChildList<UILabel>(bookPoint)[(int)BookPointParts.CreatureBookPoint];
            _itemBookPoint = UI.GetUIChildList<UILabel>(bookPoint)[(int)BookPointParts.ItemBookPoint];
            _totalPoint = UI.GetUIChildList<UILabel>(bookPoint)[(int)BookPointParts.TotalPoint];

            _portraitParent = GetPart<GameObject>(Parts.PortraitsParent);
            _portraitPanel = _portraitParent.GetComponent<UIPanel>();
            _scrollView = _portraitParent.GetComponent<UIScrollView>();
            _spritePanel = _portraitParent.GetComponent<SpringPanel>();

            _pageLabel = GetPart<UILabel>(Parts.PageLabel);
            _prevButton = GetPart<UIButton>(Parts.PrevButton);
            // Both page buttons go through OpenPage, which ignores out-of-range pages.
            EventDelegate.Add(_prevButton.onClick, PrevPage);

            _nextButton = GetPart<UIButton>(Parts.NextButton);
            EventDelegate.Add(_nextButton.onClick, NextPage);

            _sortResetButton = GetPart<UIButton>(Parts.SortResetButton);
            EventDelegate.Add(_sortResetButton.onClick, ResetSort);

            _changeSortTypeButton = GetPart<UIButton>(Parts.ChangeSortType);
            EventDelegate.Add(_changeSortTypeButton.onClick, ChangeSortType);
            _changeSortTypeLabel = UI.GetUIChildList<UILabel>(_changeSortTypeButton.gameObject)[0];
            _changeSortTypeIcon = UI.GetUIChildList<UISprite>(_changeSortTypeButton.gameObject)[1];

            // Sets the order button's label and icon from the initial _sortType. That value is
            // true here, so the button shows the up label with a vertical flip.
            if (_sortType)
            {
                _changeSortTypeLabel.text = Localization.Get("BookFilterUpCheck");
                _changeSortTypeIcon.flip = UIBasicSprite.Flip.Vertically;
            }
            else
            {
                _changeSortTypeLabel.text = Localization.Get("BookFilterDownCheck");
                _changeSortTypeIcon.flip = UIBasicSprite.Flip.Nothing;
            }

            _noFilterData = GetPart<GameObject>(Parts.NoFilterData);
            // Children 1 and 2 of the empty-result part are the title and description labels that
            // OpenPage fills.
            _noFilterDataLabel1 = UI.GetUIChildList<UILabel>(_noFilterData)[1];
            _noFilterDataLabel2 = UI.GetUIChildList<UILabel>(_noFilterData)[2];

            _sortButtonGrid = GetPart<UIGrid>(Parts.SortButtonList);
            // Kept as a list of the grid's child objects so the SortButtonList values can pick
            // each filter button by position.
            _sortButtonList = UI.GetUIChildList<GameObject>(_sortButtonGrid.gameObject);

            _firstButton = _sortButtonList[(int)SortButtonList.ElementalButton].GetComponent<UIButton>();
            EventDelegate.Add(_firstButton.onClick, OpenSortElementalMenu);
            _firstButtonName = UI.GetUIChildList<UILabel>(_firstButton.gameObject)[0];
            // Child 1 of each filter button is the dropdown grid whose buttons SetFilter labels
            // and wires as options.
            GameObject _firstButtonGrid = UI.GetUIChildList<GameObject>(_firstButton.gameObject)[1];
            _firstButtonList = UI.GetUIChildList<UIButton>(_firstButtonGrid);


            _secondButton = _sortButtonList[(int)SortButtonList.RarityButton].GetComponent<UIButton>();
            EventDelegate.Add(_secondButton.onClick, OpenSortRarityMenu);
            _secondButtonName = UI.GetUIChildList<UILabel>(_secondButton.gameObject)[0];
            GameObject _secondButtonGrid = UI.GetUIChildList<GameObject>(_secondButton.gameObject)[1];
            _secondButtonList = UI.GetUIChildList<UIButton>(_secondButtonGrid);


            _thirdButton = _sortButtonList[(int)SortButtonList.GradeButton].GetComponent<UIButton>();
            EventDelegate.Add(_thirdButton.onClick, OpenSortGradeMenu);
            _thirdButtonName = UI.GetUIChildList<UILabel>(_thirdButton.gameObject)[0];
            GameObject _thirdButtonGrid = UI.GetUIChildList<GameObject>(_thirdButton.gameObject)[1];
            _thirdButtonList = UI.GetUIChildList<UIButton>(_thirdButtonGrid);


            _fourthButton = _sortButtonList[(int)SortButtonList.RaceButton].GetComponent<UIButton>();
            EventDelegate.Add(_fourthButton.onClick, OpenSortRaceMenu);
            _fourthButtonName = UI.GetUIChildList<UILabel>(_fourthButton.gameObject)[0];
            GameObject _fourthButtonGrid = UI.GetUIChildList<GameObject>(_fourthButton.gameObject)[1];
            _fourthButtonList = UI.GetUIChildList<UIButton>(_fourthButtonGrid);


            _fiveButton = _sortButtonList[(int)SortButtonList.SortTypeButton].GetComponent<UIButton>();
            EventDelegate.Add(_fiveButton.onClick, OpenSortJobMenu);
            _fiveButtonName = UI.GetUIChildList<UILabel>(_fiveButton.gameObject)[0];
            GameObject _fiveButtonGrid = UI.GetUIChildList<GameObject>(_fiveButton.gameObject)[1];
            _fiveButtonList = UI.GetUIChildList<UIButton>(_fiveButtonGrid);

            // For one service nation value, options 2, 3 and 4 of the fifth menu get an 80 by 14
            // label that shrinks its text to fit and is recentred on its button.
            if (CreaturesConfig.serviceNation == ServiceNations.GODLIKE)
            {
                UILabel label = UI.GetUIChildList<UILabel>(_fiveButtonList[2].gameObject)[0];
                label.overflowMethod = UILabel.Overflow.ShrinkContent;
                label.SetRect(0,0,80,14);
                label.transform.localPosition = new Vector3(0,0,0);

                 label = UI.GetUIChildList<UILabel>(_fiveButtonList[3].gameObject)[0];
                label.overflowMethod = UILabel.Overflow.ShrinkContent;
                label.SetRect(0,0,80,14);
                label.transform.localPosition = new Vector3(0,0,0);

                 label = UI.GetUIChildList<UILabel>(_fiveButtonList[4].gameObject)[0];
                 label.overflowMethod = UILabel.Overflow.ShrinkContent;
                label.SetRect(0,0,80,14);
                label.transform.localPosition = new Vector3(0,0,0);


            }

            _buttonSound = GetPart<UIPlaySound>(Parts.ButtonSound);
        }
        
        /// <summary>
        /// Reopens the tab stored in _tabType. Each branch sets up the tab frame, the filter menus
        /// and a fresh server request, so the slots are rebuilt on every open.
        /// </summary>
        public override void OpenView()
        {
            base.OpenView();

            //이전에 선택된 탭이 아이템 목록이었을 경우 탭 이동 없이 
            //도감 시작시 아이템 버튼이 생성되는 에러가 있어서 두개다 생성하게 수정함.
            if (_tabType == BookType.CreatureBookType)
            {
                OpenCreatureBook();
            }
            else
            {
                OpenItemBook();
            }
        }

        /// <summary>
        /// Clears both new-entry sets before the base close, so the new markers shown by
        /// SetPortrait last for one opening of the view.
        /// </summary>
        public override void CloseView()
        {
            GSingleton<StorageUser>.instance.newBookCreatureList.Clear();
            GSingleton<StorageUser>.instance.newBookItemList.Clear();
            base.CloseView();
        }

        /// <summary>
        /// Sets the tab type first because SetFilter and RequestGetBook branch on it. The frame's
        /// second tab callback then switches to the item book.
        /// </summary>
        private void OpenCreatureBook()
        {
            _tabType = BookType.CreatureBookType;
            _contentsFrame.OpenTabFrame(0, "BookCreatureButton", "BookItemButton");
            _contentsFrame.SetTabdelegate(null, OpenItemBook);
            SetFilter();
            RequestGetBook();
        }

        /// <summary>
        /// Mirrors OpenCreatureBook, using tab index 1 and registering the creature tab as the
        /// other callback.
        /// </summary>
        private void OpenItemBook()
        {
            _tabType = BookType.ItemBookType;
            _contentsFrame.OpenTabFrame(1, "BookCreatureButton", "BookItemButton");
            _contentsFrame.SetTabdelegate(OpenCreatureBook, null);
            SetFilter();
            RequestGetBook();
        }

        /// <summary>
        /// Destroys every slot under the portrait parent and empties the lookup maps, so SetData
        /// can add the sort keys again without duplicate-key errors.
        /// </summary>
        private void ResetData()
        {
            UI.RemoveAllChildObject(_portraitParent);

            _sortDicNoList.Clear();
            _indexKeyList.Clear();
            _sortIndexAndIndex.Clear();

            _portraitList.Clear();
        }

        /// <summary>
        /// Rebuilds the lookup maps from the current tab's table, then creates the slot pool. Table
        /// rows run from 1 to GetTableCount. A repeated sort key would make Add throw, so sort keys
        /// must be unique within a table.
        /// </summary>
        private void SetData()
        {
            if (_tabType == BookType.CreatureBookType)
            {
                // Reloads the page size before the page count below uses it.
                _showCreatureCount = TableInitData.GetCreatureBookMaxSlotCount(1);

                for (int i = 1; i <= TableCollectionList.GetTableCount(); i++)
                {
                    _sortDicNoList.Add(TableCollectionList.GetCollectionSort(i), TableCollectionList.GetCollectionCreatureNo(i));
                    _indexKeyList.Add(i, TableCollectionList.GetCollectionSort(i));
                    _sortIndexAndIndex.Add(TableCollectionList.GetCollectionSort(i), i);

                }
            }
            else
            {
                for (int i = 1; i <= TableItemCollectionList.GetTableCount(); i++)
                {
                    _sortDicNoList.Add(TableItemCollectionList.GetCollectionSort(i), TableItemCollectionList.GetCollectionItemNo(i));
                    _indexKeyList.Add(i, TableItemCollectionList.GetCollectionSort(i));
                    _sortIndexAndIndex.Add(TableItemCollectionList.GetCollectionSort(i), i);
                }
            }

            // Copies numbers and rows out in ascending sort-key order, so both lists start aligned
            // entry by entry before any filter runs.
            _noList.Clear();
            foreach (KeyValuePair<int, int> item in _sortDicNoList)
            {
                _noList.Add(item.Value);
            }

            _indexAndSortIndex.Clear();

            foreach (KeyValuePair<int, int> item in _sortIndexAndIndex)
            {
                _indexAndSortIndex.Add(item.Value);
            }


            // Ceiling division: 245 entries at 110 per page give 2 + 1 = 3 pages, while 220
            // entries give exactly 2.
            if (_noList.Count == 0)
            {
                _totalPage = 1;
            }
            else
            {
                _totalPage = (_noList.Count / _showCreatureCount) + (0 < (_noList.Count % _showCreatureCount) ? 1 : 0);
            }

            SlotBase slot = null;

            if (_tabType == BookType.CreatureBookType)
            {
                // The first slot is created outside the loop because its sprite size is needed to
                // compute the scale for every slot.
                slot = ResourceLoader.CreatePrefab("UI", "Portrait", _portraitParent.transform).GetComponent<IconPortrait>();
            }
            else
            {
                slot = ResourceLoader.CreatePrefab("UI", "ItemPortrait", _portraitParent.transform).GetComponent<ItemPortrait>();
            }

            // Sizes the grid from the panel. With a 500 by 400 view, a cell is 100 and the target
            // portrait is 90, so a 60-unit sprite gets scale 1 + 30 / 60 = 1.5. Rows are (int)(400
            // / 100 + 3.5) = 7, so the pool holds 35 slots, three rows more than fit in view.
            float portraitRawSize = UI.GetUIChildList<UISprite>(slot.gameObject)[1].localSize.x; //초상화 크기
            Vector2 panelSize = _portraitPanel.GetViewSize();  //윈도우는 고정크기 스크롤로 갱신
            _portraitSpace = panelSize.x / _maxHorizontal; //한줄에 한 초상화가 차지하는 영역
            float targetPortraitSize = (_portraitSpace - (_portraitSpace * _gridSpacing)); // 원하는 초상화 크기
            float portraitScale = 1 + (Mathf.Abs(portraitRawSize - targetPortraitSize) / portraitRawSize);
            _portraitLimitCount = ((int)((panelSize.y / _portraitSpace) + 3.5f)) * _maxHorizontal;

            // Offsets the first column so the row is centred. With five columns and 100-unit
            // cells, the columns sit at -200, -100, 0, 100 and 200; an even column count uses 2.5
            // cells instead.
            float minMovePoint = _maxHorizontal % 2 == 0 ? _portraitSpace * 2.5f : _portraitSpace * 2f; // -x쪽 값.
            float firstPoint = -minMovePoint;
            // The first row is centred half a cell below the panel origin, at y = -50 for a
            // 100-unit cell.
            _lastPosY = _portraitSpace * -0.5f;

            slot.SetScale(portraitScale, portraitScale);
            slot.transform.localPosition = new Vector3(firstPoint, _lastPosY, 0f);
            _portraitList.Add(slot);

            // Slot i goes in column i mod _maxHorizontal, and each time i reaches a multiple of
            // the column count the row drops one cell. For example, slot 5 starts the second row
            // at y = -150.
            for (int i = 1; i < _portraitLimitCount; i++) // 0이 이미 추가되어있으니 1부터 시작
            {
                if (_tabType == BookType.CreatureBookType)
                {
                    slot = ResourceLoader.CreatePrefab("UI", "Portrait", _portraitParent.transform).GetComponent<IconPortrait>();
                }
                else
                {
                    slot = ResourceLoader.CreatePrefab("UI", "ItemPortrait", _portraitParent.transform).GetComponent<ItemPortrait>();
                }
                slot.SetScale(portraitScale, portraitScale);
                firstPoint = -minMovePoint + (_portraitSpace * (i % _maxHorizontal));

                if (i % _maxHorizontal == 0)
                {
                    _lastPosY += -_portraitSpace;
                }

                _tempVector.Set(firstPoint, _lastPosY, 0);
                slot.transform.localPosition = _tempVector;

                _portraitList.Add(slot);
            }

            // Registers the scroll handler only after the pool exists, because DragFinished
            // indexes _portraitList.
            _portraitPanel.onClipMove = DragFinished;

            // Marks the pool as holding entries 0 to _portraitLimitCount - 1 of the page.
            _showCount = _portraitLimitCount;
        }

        /// <summary>
        /// Relabels and rewires the five dropdowns for the current tab. Each menu has ten option
        /// buttons, and those at or above the menu's option count are hidden; nothing here shows a
        /// hidden one again. Each option's click list is cleared before its delegate is added, so
        /// switching tabs never stacks a second handler.
        /// </summary>
        private void SetFilter()
        {
            int max = 0;

            if (_tabType == BookType.CreatureBookType)
            {
                _firstButtonName.text = Localization.Get("BookFilterElemental");
                max = 6;

                // Option 0 keeps its existing sprite. Options 1 to 5 take an icon named from the
                // lower-cased ElementalType name of the index.
                for (int i = 0; i < 10; i++)
                {
                    if (i < max)
                    {
                        UI.GetUIChildList<UILabel>(_firstButtonList[i].gameObject)[0].text = Localization.Get(Util.Text.StringFormat("BookFilterElemental_", ((ElementalType)i).ToString()));

                        if (i != 0)
                        {
                            UI.GetUIChildList<UISprite>(_firstButtonList[i].gameObject)[1].spriteName = Util.Text.StringFormat("icon_elemental_", ((ElementalType)i).ToString().ToLower());
                        }


                        EventDelegate dele = new EventDelegate(this, "FirstSelect");
                        dele.parameters[0].value = i;
                        _firstButtonList[i].onClick.Clear();
                        EventDelegate.Add(_firstButtonList[i].onClick, dele);
                    }
                    else
                    {
                        _firstButtonList[i].gameObject.SetActive(false);
                    }
                }
            }
            else
            {
                _firstButtonName.text = Localization.Get("BookFilterItem");
                max = 6;

                for (int i = 0; i < 10; i++)
                {
                    if (i < max)
                    {
                        string locName = "BookFilterItem_" + ((CreatureItemType)i).ToString();
                        string spriteName = "icon_itemtype_" + ((CreatureItemType)i).ToString().ToLower();

                        // Option 5 is relabelled as the material filter with sprite name None;
                        // UpdateFilter treats option 5 as items whose max level is 1.
                        if (i == 5)  
                        {
                            locName = "BookFilterItem_" +  "Material";
                            spriteName = "None";
                        }
                                              
                        UI.GetUIChildList<UILabel>(_firstButtonList[i].gameObject)[0].text = Localization.Get(locName);

                        if (i != 0)
                        {
                            UI.GetUIChildList<UISprite>(_firstButtonList[i].gameObject)[1].spriteName = spriteName;
                        }

                        EventDelegate dele = new EventDelegate(this, "FirstSelect");
                        dele.parameters[0].value = i;
                        _firstButtonList[i].onClick.Clear();
                        EventDelegate.Add(_firstButtonList[i].onClick, dele);
                    }
                    else
                    {
                        _firstButtonList[i].gameObject.SetActive(false);
                    }
                }
            }

            _secondButtonName.text = Localization.Get("BookFilterRarityStar");

            // Rarity uses i <= max, so a table maximum of 5 shows six options: none, plus rarities
            // 1 to 5.
            max = TableInitData.GetCreatureBookFilterRarityMax(1);
            for (int i = 0; i < 10; i++)
            {
                if (i <= max)
                {
                    if (i == 0)
                    {
                        UI.GetUIChildList<UILabel>(_secondButtonList[i].gameObject)[0].text = Localization.Get("BookFilterRarityStar_None");
                    }
                    else
                    {
                        UI.GetUIChildList<UILabel>(_secondButtonList[i].gameObject)[0].text = Util.Localize.GetLocalizeText("BookFilterRarityStar_Rarity", i);
                    }

                    EventDelegate dele = new EventDelegate(this, "SecondSelect");
                    dele.parameters[0].value = i;
                    _secondButtonList[i].onClick.Clear();
                    EventDelegate.Add(_secondButtonList[i].onClick, dele);
                }
                else
                {
                    _secondButtonList[i].gameObject.SetActive(false);
                }
            }

            _thirdButtonName.text = Localization.Get("BookFilterGrade");

            max = 5;
            for (int i = 0; i < 10; i++)
            {
                if (i < max)
                {
                    _sb.Remove(0, _sb.Length);
                    _sb.Append("BookFilterGrade_");
                    _sb.Append(((CreatureGrade)i).ToString());
                    UI.GetUIChildList<UILabel>(_thirdButtonList[i].gameObject)[0].text = Localization.Get(_sb.ToString());

                    EventDelegate dele = new EventDelegate(this, "ThirdSelect");
                    dele.parameters[0].value = i;
                    _thirdButtonList[i].onClick.Clear();
                    EventDelegate.Add(_thirdButtonList[i].onClick, dele);
                }
                else
                {
                    _thirdButtonList[i].gameObject.SetActive(false);
                }
            }


            // The race menu exists only for creatures. For items the whole button is hidden, and
            // UpdateFilter never tests race.
            if (_tabType == BookType.CreatureBookType)
            {
                _fourthButton.gameObject.SetActive(true);
                _fourthButtonName.text = Localization.Get("BookFilterRace");

                max = 7;
                for (int i = 0; i < 10; i++)
                {
                    // Both bounds are 7 here, so options 0 to 6 are kept.
                    if (i < max && i < 7)
                    {
                        _sb.Remove(0, _sb.Length);
                        _sb.Append("BookFilterRace_");
                        _sb.Append(((SortRace)i).ToString());
                        UI.GetUIChildList<UILabel>(_fourthButtonList[i].gameObject)[0].text = Localization.Get(_sb.ToString());

                        EventDelegate dele = new EventDelegate(this, "FourthSelect");
                        dele.parameters[0].value = i;
                        _fourthButtonList[i].onClick.Clear();
                        EventDelegate.Add(_fourthButtonList[i].onClick, dele);
                    }
                    else
                    {
                        _fourthButtonList[i].gameObject.SetActive(false);
                    }
                }
            }
            else
            {
                _fourthButton.gameObject.SetActive(false);
            }

            _fiveButtonName.text = Localization.Get("BookFilterJob");

            max = 6;
            for (int i = 0; i < 10; i++)
            {
                if (i < max)
                {
                    _sb.Remove(0, _sb.Length);
                    _sb.Append("BookFilterJob_");
                    _sb.Append(((CreatureStatType)i).ToString());
                    UI.GetUIChildList<UILabel>(_fiveButtonList[i].gameObject)[0].text = Localization.Get(_sb.ToString());

                    EventDelegate dele = new EventDelegate(this, "FiveSelect");
                    dele.parameters[0].value = i;
                    _fiveButtonList[i].onClick.Clear();
                    EventDelegate.Add(_fiveButtonList[i].onClick, dele);
                }
                else
                {
                    _fiveButtonList[i].gameObject.SetActive(false);
                }
            }

            // Lays out the grid again because the race button may have been shown or hidden.
            _sortButtonGrid.Reposition();
        }

        /// <summary>
        /// Destroys the old slots before sending, so nothing from the previous tab stays on screen
        /// while the reply is pending. The tab's reply handler rebuilds them.
        /// </summary>
        private void RequestGetBook()
        {
            ResetData();

            Request request = new Request();
            request.mail_id = 0;

            if (_tabType == BookType.CreatureBookType)
            {
                SendGameServer(C2S_Command.GET_CREATURE_BOOK, request, ResponseGetCreatureBook, false);
            }
            else
            {
                SendGameServer(C2S_Command.GET_ITEM_BOOK, request, ResponseGetItemBook, false);
            }
        }

        /// <summary>
        /// Stores the creature book bits and fills the three point labels. The item figure is the
        /// collection total minus the creature points, for example 500 - 320 = 180. SetData,
        /// ResetSort and UpdateFilter then run in that order, because filtering needs the sorted
        /// maps and the slot pool.
        /// </summary>
        private void ResponseGetCreatureBook(Response msg)
        {
            GSingleton<StorageUser>.instance.creatureBookData.SetCreatureBookData(msg.creature_book);
            _creatureBookData.SetCreatureBookData(msg.creature_book);
            _creatureBookData.RefreshTrueBitCount();


            _creatureBookPoint.text = msg.creature_book_point.ToString();
            _itemBookPoint.text = (msg.collection_book_point - msg.creature_book_point).ToString();
            _totalPoint.text = msg.collection_book_point.ToString();
            
            // Lets the first UpdateFilter reached from ResetSort redraw _currentPage rather than
            // page 1.
            _isViewOpen = true;

            SetData();
            ResetSort();
            UpdateFilter();
        }

        /// <summary>
        /// Same as the creature reply with the roles swapped: the creature figure is the collection
        /// total minus the item points.
        /// </summary>
        private void ResponseGetItemBook(Response msg)
        {
            GSingleton<StorageUser>.instance.itemBookData.SetItemBookData(msg.item_book);
            _itemBookData.SetItemBookData(msg.item_book);
            _itemBookData.RefreshTrueBitCount();


            _creatureBookPoint.text = (msg.collection_book_point - msg.item_book_point).ToString();
            _itemBookPoint.text = msg.item_book_point.ToString();
            _totalPoint.text = msg.collection_book_point.ToString();
            


            _isViewOpen = true;

            SetData();
            ResetSort();
            UpdateFilter();
        }

        /// <summary>
        /// Runs whenever the panel's clip moves. The scroll bounds are shrunk by one cell at each
        /// end, and the constrain offset's sign picks the handler: a positive y calls TopFinished
        /// and a negative y calls BottomFinished. InvalidateBounds makes the next call see the
        /// slots at their new positions.
        /// </summary>
        void DragFinished(UIPanel panel)
        {
            constraint = _portraitPanel.CalculateConstrainOffset(_scrollView.bounds.min + Vector3.up * _portraitSpace, _scrollView.bounds.max + Vector3.down * _portraitSpace);

            if (0 < constraint.y) // 위로 드래그중 인터벌 만큼 드래그된 경우
            {
                // A row can be brought back on top only when rows have been moved down before,
                // that is when _showCount is above the pool size.
                if (_portraitLimitCount < _showCount)
                {
                    TopFinished();
                }

            }
            else if (0 > constraint.y) // 아래로 드래그중 인터벌 만큼 드래그된 경우
            {
                // Rows move down only while _showCount is below the page size. With 110 per page
                // and a 35-slot pool, _showCount can grow in steps of 5 at most up to 110.
                if (_showCount < _showCreatureCount)
                {
                    BottomFinished();
                }
            }
            _scrollView.InvalidateBounds();
        }

        /// <summary>
        /// Moves the bottom row of the ring back above the top row and fills it with the five
        /// entries before the top. Example with a 35-slot pool, _showCount 40 and _listCount 5:
        /// slots 0 to 4 take entries 0 to 4 one cell above slot 5, and the counters return to 35
        /// and 0.
        /// </summary>
        private void TopFinished()
        {
            _lastPosY += _portraitSpace;

            // Reads the top row's y before _listCount may wrap, because slot _listCount is the
            // first slot of that top row.
            _tempFloat = _portraitList[_listCount].transform.localPosition.y;
            _tempFloat = _tempFloat + _portraitSpace;

            // When the top row starts at slot 0, the row above it in the ring is the last one,
            // slots _portraitLimitCount - 5 to _portraitLimitCount - 1.
            if (0 >= _listCount)
            {
                _listCount = _portraitLimitCount;
            }

            _showCount -= _maxHorizontal;

            // The loop adds one per slot, so _showCount is lowered by a row both before and after
            // it. The first slot gets entry _showCount - _portraitLimitCount, the entry just above
            // the current top.
            _tempInt = _showCreatureCount * (_currentPage - 1);
            for (int i = _listCount - _maxHorizontal; i < _listCount; i++)
            {

                SetPortrait(i, _showCount - _portraitLimitCount + _tempInt);

                _tempVector.Set(_portraitList[i].transform.localPosition.x, _tempFloat, 0);
                _portraitList[i].transform.localPosition = _tempVector;

                _showCount++;

            }

            _showCount -= _maxHorizontal;
            _listCount -= _maxHorizontal;
        }

        /// <summary>
        /// Moves the top row of the ring below the bottom row and fills it with the next five
        /// entries. With a 35-slot pool on page 1, _showCount 35 and _listCount 0, slots 0 to 4
        /// take entries 35 to 39 and the counters become 40 and 5.
        /// </summary>
        private void BottomFinished()
        {

            // Proceeds only when the entry after the current bottom exists both as a table row
            // number and in the filtered list past the page offset; otherwise the last row stays
            // in place.
            if (_indexKeyList.ContainsKey((_showCount + (_showCreatureCount * (_currentPage - 1))) + 1) && _noList.Count - (_showCreatureCount * (_currentPage - 1)) > _showCount)
            {
                _lastPosY += -_portraitSpace;

                _tempInt = _showCreatureCount * (_currentPage - 1);
                for (int i = _listCount; i < (_listCount + _maxHorizontal); i++)
                {
                    SetPortrait(i, _showCount + _tempInt);

                    _tempVector.Set(_portraitList[i].transform.localPosition.x, _lastPosY, 0);
                    _portraitList[i].transform.localPosition = _tempVector;

                    _showCount++;
                }

                _listCount += _maxHorizontal;
                // Wraps the ring index, so after the last slot row the next top row is slot 0
                // again.
                if (_listCount >= _portraitLimitCount)
                {
                    _listCount = 0;
                }

            }
        }

        /// <summary>
        /// Draws the given page from the filtered list. It checks the range, resets the pool to its
        /// starting layout and fills each slot from the page offset. It then updates the owned
        /// count, page label, page buttons and empty-result panel. The tab buttons, the page
        /// buttons and UpdateFilter all call it.
        /// </summary>
        public void OpenPage(int page)
        {
            if (page < 1 || page > _totalPage)
            {
                return;
            }

            _currentPage = page;
            
            if(_tabType==BookType.CreatureBookType)
            {
                _creatureBookData.RefreshTrueBitCount();
            }
            else
            {
                _itemBookData.RefreshTrueBitCount();
            }
            
            ResetScroll();

            int i = 0;
            // Offset of the page's first entry: page 2 at 110 per page starts at entry 110.
            int temp = _showCreatureCount * (_currentPage - 1);
            for (int j = 0; j < _portraitLimitCount; j++)
            {
                // When the pool is no larger than a page, i equals j, so slot j shows entry j +
                // temp. Slots past the end of the list are hidden.
                i = j % _showCreatureCount;

                if(_noList.Count <= j + temp)
                {
                    _portraitList[i].gameObject.SetActive(false);
                }
                else
                {
                    SetPortrait(i, j + temp);
                }
            }

            int openedTrueItemCount = 0; //오픈된 총 아이템 수, 검색설정에 따라 바뀜.

            // Counts owned entries over the whole filtered list, not just this page, so the stack
            // label reads owned/filtered for the current filters.
            for (int k = 0; k < _noList.Count; k++)
            {
                if (_tabType == BookType.CreatureBookType)
                {
                    if (GSingleton<StorageUser>.instance.creatureBookData.IsOpenedCreature(_noList[k]))
                    {
                        openedTrueItemCount++;
                    }
                }
                else
                {
                    if (GSingleton<StorageUser>.instance.itemBookData.IsOpenedItem(_noList[k]))
                    {
                        openedTrueItemCount++;
                    }
                }
            }

            _creatureStack.text = Util.Text.StringFormat(openedTrueItemCount.ToString(), "/", _noList.Count.ToString());


            if (_tabType == BookType.CreatureBookType)
            {
                _bookIcon.spriteName = "icon_inven_creature_01";
            }
            else
            {
                _bookIcon.spriteName = "icon_inven_item_01";

            }

            // Shows current/total, for example 2/3.
            _pageLabel.text = Util.Text.StringFormat(_currentPage.ToString(), "/", _totalPage.ToString());

            AllCloseSortMenu();
            RefreshPageButton();

            // When no entry passes the filters, the empty-result panel shows tab-specific texts.
            if (0 >= _noList.Count)
            {
                _noFilterData.SetActive(true);

                if (_tabType == BookType.CreatureBookType)
                {
                    _noFilterDataLabel1.text = Localization.Get("NoList_NoCreatureList");
                    _noFilterDataLabel2.text = Localization.Get("NoList_NoCreatureListDescript");
                }
                else
                {
                    _noFilterDataLabel1.text = Localization.Get("NoList_NoItemList");
                    _noFilterDataLabel2.text = Localization.Get("NoList_NoItemListDescript");
                }
            }
            else
            {
                _noFilterData.SetActive(false);
            }
        }

        /// <summary>
        /// Fills slot listIndex with entry showIndex of _noList. The slot is hidden when showIndex
        /// + 1 is beyond the table's row keys or showIndex is past the end of the filtered list.
        /// The entry number and the owned state come from the same position in _noList and
        /// _indexAndSortIndex, which is why UpdateFilter keeps the two lists aligned.
        /// </summary>
        private void SetPortrait(int listIndex, int showIndex)
        {
            if (_indexKeyList.ContainsKey(showIndex + 1))
            {
                if (_noList.Count > showIndex)
                {
                    _portraitList[listIndex].gameObject.SetActive(true);

                    if (_tabType == BookType.CreatureBookType)
                    {
                        // The entry number sets the portrait art and the new marker, while the
                        // ownership and max-level checks use the table row at the same position.
                        int tableIndex = _noList[showIndex];

                        ((IconPortrait)_portraitList[listIndex]).isMaxLevelIcon = true;
                        ((IconPortrait)_portraitList[listIndex]).SetPortraitFromTableIndex(tableIndex, -1);
                        ((IconPortrait)_portraitList[listIndex]).EnablePortrait(_creatureBookData.HasCreatureByNo(_indexAndSortIndex[showIndex]));
                        ((IconPortrait)_portraitList[listIndex]).EnableLevel(_creatureBookData.HasCreatureByNo(_indexAndSortIndex[showIndex]));

                        ((IconPortrait)_portraitList[listIndex]).EnableMaxLevelIcon(GSingleton<StorageUser>.instance.creatureMaxLevelData.HasCreatureByNo(_indexAndSortIndex[showIndex]));
                        ((IconPortrait)_portraitList[listIndex]).EnableNewIcon(false);

                        // The new marker is turned off first and turned on only for numbers in the
                        // singleton's new list, because a recycled slot may still carry a marker
                        // from its previous entry.
                        if (GSingleton<StorageUser>.instance.newBookCreatureList.Contains(tableIndex))
                        {
                            ((IconPortrait)_portraitList[listIndex]).EnableNewIcon(true);
                        }
                    }
                    else
                    {

                        int tableIndex = _noList[showIndex];

                        ((ItemPortrait)_portraitList[listIndex]).isMaxLevelIcon = true;
                        ((ItemPortrait)_portraitList[listIndex]).SetPortraitFromTableIndex(tableIndex, -1, 0, 0, 0, 0);
                        ((ItemPortrait)_portraitList[listIndex]).EnablePortrait(_itemBookData.HasItemByNo(_indexAndSortIndex[showIndex]));
                        ((ItemPortrait)_portraitList[listIndex]).EnableLevel(_itemBookData.HasItemByNo(_indexAndSortIndex[showIndex]));

                        ((ItemPortrait)_portraitList[listIndex]).EnableMaxLevelIcon(GSingleton<StorageUser>.instance.itemMaxLevelData.HasItemByNo(_indexAndSortIndex[showIndex]));
                        ((ItemPortrait)_portraitList[listIndex]).EnableNewIcon(false);

                        if (GSingleton<StorageUser>.instance.newBookItemList.Contains(tableIndex))
                        {
                            ((ItemPortrait)_portraitList[listIndex]).EnableNewIcon(true);
                        }
                    }

                    // The click handler receives the slot's pool index, so OpenPopup can clear the
                    // new marker on that slot.
                    EventDelegate dele = new EventDelegate(this, "OpenPopup");
                    dele.parameters[0].value = listIndex;
                    _portraitList[listIndex].SetSlotCallFunc(dele);
                }
                else
                {
                    _portraitList[listIndex].gameObject.SetActive(false);
                }
            }
            else
            {
                _portraitList[listIndex].gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Opens a detail popup for the clicked portrait, using the table index held by the current
        /// portrait static. It first removes that index from the new list and hides the slot's new
        /// marker. The popup data is built from the table index alone, with the other constructor
        /// arguments fixed.
        /// </summary>
        public void OpenPopup(int portraitOrder)
        {
            if (_tabType == BookType.CreatureBookType)
            {
                if (GSingleton<StorageUser>.instance.newBookCreatureList.Contains(PortraitBase.current.creatureTableIndex))
                {
                    GSingleton<StorageUser>.instance.newBookCreatureList.Remove(PortraitBase.current.creatureTableIndex);
                    ((IconPortrait)_portraitList[portraitOrder]).EnableNewIcon(false);
                }

                CreatureData creatureData = new CreatureData(-1, PortraitBase.current.creatureTableIndex, 1, 1, 0, 0, 0, false, 0, 0, 0, 0, 0, 0, 0, 0);
                CreaturePopup popup = PopupBase.GetPopup(PopupUINo.CreaturePopup).GetComponent<CreaturePopup>();
                popup.OpenPopup(creatureData, CreaturePopupStyle.LAYOUT_CREATUREBOOK);
            }
            else
            {
                if (GSingleton<StorageUser>.instance.newBookItemList.Contains(ItemPortraitBase.current.itemTableIndex))
                {
                    GSingleton<StorageUser>.instance.newBookItemList.Remove(ItemPortraitBase.current.itemTableIndex);
                    ((ItemPortrait)_portraitList[portraitOrder]).EnableNewIcon(false);
                }

                ItemData itemData = new ItemData(-1, ItemPortraitBase.current.itemTableIndex, 1, 0, 0, 0, 0, false);
                ItemPopup popup = PopupBase.GetPopup(PopupUINo.ItemPopup).GetComponent<ItemPopup>();
                popup.OpenPopup(itemData, true, ItemPopupStyle.ITEMBOOK, ITEMPOPUP_SIMPLEINFO_TYPE.INFO);
            }


        }

        /// <summary>
        /// Returns every slot to its creation-order position and resets the counters for a fresh
        /// page. The loop also steps the row at i = 0, so rows here start at -1.5 cells (y = -150
        /// for 100-unit cells), one cell lower than in SetData. It then calls the scroll view's
        /// ResetPosition.
        /// </summary>
        private void ResetScroll()
        {
            _showCount = _portraitLimitCount;

            _listCount = 0;

            float minMovePoint = _maxHorizontal % 2 == 0 ? _portraitSpace * 2.5f : _portraitSpace * 2f; // -고정되는 첫 x 좌표 값. 수정하면 안됨.
            float firstPoint = -minMovePoint;
            _lastPosY = _portraitSpace * -0.5f;

            _portraitList[0].transform.localPosition = new Vector3(firstPoint, _lastPosY, 0f);

            for (int i = 0; i < _portraitLimitCount; i++)
            {

                firstPoint = -minMovePoint + (_portraitSpace * (i % _maxHorizontal));

                if (i % _maxHorizontal == 0)
                {
                    _lastPosY += -_portraitSpace;
                }

                _tempVector.Set(firstPoint, _lastPosY, 0);
                _portraitList[i].transform.localPosition = _tempVector;
            }

            _scrollView.ResetPosition();
        }

        /// <summary>
        /// Disables the previous button on page 1 and the next button on the last page; with only
        /// one page, both are off.
        /// </summary>
        private void RefreshPageButton()
        {
            if (_currentPage == 1)
            {
                _prevButton.isEnabled = false;
            }
            else
            {
                _prevButton.isEnabled = true;
            }

            if (_totalPage == _currentPage)
            {
                _nextButton.isEnabled = false;
            }
            else
            {
                _nextButton.isEnabled = true;
            }
        }

        /// <summary>
        /// Plays the button sound even on page 1, where no page change follows.
        /// </summary>
        private void PrevPage()
        {
            //오디오
            _buttonSound.Play();

            if (_currentPage - 1 != 0)
            {
                OpenPage(_currentPage - 1);
            }
        }

        private void NextPage()
        {
            //오디오
            _buttonSound.Play();

            if (_currentPage + 1 <= _totalPage)
            {
                OpenPage(_currentPage + 1);
            }
        }

        /// <summary>
        /// Closes the menus, switches between ascending and descending order, updates the button's
        /// label and icon, and filters again.
        /// </summary>
        private void ChangeSortType()
        {
            AllCloseSortMenu();

            if (_sortType)
            {
                _sortType = false;
                _changeSortTypeLabel.text = Localization.Get("BookFilterDownCheck");
                _changeSortTypeIcon.flip = UIBasicSprite.Flip.Nothing;
            }
            else
            {
                _sortType = true;
                _changeSortTypeLabel.text = Localization.Get("BookFilterUpCheck");
                _changeSortTypeIcon.flip = UIBasicSprite.Flip.Vertically;
            }

            UpdateFilter();
        }

        /// <summary>
        /// Clears all five filters and forces ascending order: _sortType is set to false so that
        /// ChangeSortType flips it to true. Each of the five selects and the flip call
        /// UpdateFilter, so a reset runs it six times.
        /// </summary>
        private void ResetSort()
        {
            AllCloseSortMenu();
            FirstSelect(0);
            SecondSelect(0);
            ThirdSelect(0);
            FourthSelect(0);
            FiveSelect(0);

            _sortType = false;
            ChangeSortType();
        }

        /// <summary>
        /// Sets each filter button's toggle off, which closes any open dropdown.
        /// </summary>
        private void AllCloseSortMenu()
        {
            _firstButton.GetComponent<UIToggle>().value = false;
            _secondButton.GetComponent<UIToggle>().value = false;
            _thirdButton.GetComponent<UIToggle>().value = false;
            _fourthButton.GetComponent<UIToggle>().value = false;
            _fiveButton.GetComponent<UIToggle>().value = false;
        }

        /// <summary>
        /// Click handler of the first filter button. It closes the other four dropdowns and leaves
        /// the first button's toggle to the button itself. The next four handlers do the same for
        /// their own buttons.
        /// </summary>
        private void OpenSortElementalMenu()
        {
            _secondButton.GetComponent<UIToggle>().value = false;
            _thirdButton.GetComponent<UIToggle>().value = false;
            _fourthButton.GetComponent<UIToggle>().value = false;
            _fiveButton.GetComponent<UIToggle>().value = false;
        }

        private void OpenSortRarityMenu()
        {
            _firstButton.GetComponent<UIToggle>().value = false;
            _thirdButton.GetComponent<UIToggle>().value = false;
            _fourthButton.GetComponent<UIToggle>().value = false;
            _fiveButton.GetComponent<UIToggle>().value = false;
        }

        private void OpenSortGradeMenu()
        {
            _firstButton.GetComponent<UIToggle>().value = false;
            _secondButton.GetComponent<UIToggle>().value = false;
            _fourthButton.GetComponent<UIToggle>().value = false;
            _fiveButton.GetComponent<UIToggle>().value = false;
        }

        private void OpenSortRaceMenu()
        {
            _firstButton.GetComponent<UIToggle>().value = false;
            _secondButton.GetComponent<UIToggle>().value = false;
            _thirdButton.GetComponent<UIToggle>().value = false;
            _fiveButton.GetComponent<UIToggle>().value = false;

        }

        private void OpenSortJobMenu()
        {
            _firstButton.GetComponent<UIToggle>().value = false;
            _secondButton.GetComponent<UIToggle>().value = false;
            _thirdButton.GetComponent<UIToggle>().value = false;
            _fourthButton.GetComponent<UIToggle>().value = false;
        }

        /// <summary>
        /// Stores the option, closes the menus, puts the option's name on the button and filters
        /// again. Option 0 shows the menu title, and item option 5 shows the material text.
        /// </summary>
        private void FirstSelect(int selectIndex)
        {
            _firstSortType = selectIndex;
            AllCloseSortMenu();
            if (_tabType == BookType.CreatureBookType)
            {
                if (selectIndex == 0)
                {
                    _firstButtonName.text = Localization.Get("BookFilterElemental");
                }
                else
                {
                    _firstButtonName.text = Localization.Get(Util.Text.StringFormat("BookFilterElemental_", ((ElementalType)_firstSortType).ToString()));
                }
            }
            else
            {
                if (selectIndex == 0)
                {
                    _firstButtonName.text = Localization.Get("BookFilterItem");
                }
                else if (selectIndex == 5)
                {
                    _firstButtonName.text = Localization.Get("BookFilterItem_Material");
                }
                else
                {
                    _firstButtonName.text = Localization.Get("BookFilterItem_" + ((CreatureItemType)_firstSortType).ToString());
                }
            }

            UpdateFilter();
        }

        /// <summary>
        /// Option 0 shows the menu title; other options use the rarity text formatted with the
        /// option number.
        /// </summary>
        private void SecondSelect(int selectIndex)
        {
            _secondSortType = selectIndex;
            AllCloseSortMenu();
            if (selectIndex == 0)
            {
                _secondButtonName.text = Localization.Get("BookFilterRarityStar");
            }
            else
            {
                _secondButtonName.text = Util.Localize.GetLocalizeText("BookFilterRarityStar_Rarity", selectIndex);
            }
            UpdateFilter();
        }

        /// <summary>
        /// Grade, race and job follow the same pattern, building the localisation key from the enum
        /// name of the option index.
        /// </summary>
        private void ThirdSelect(int selectIndex)
        {
            _thirdSortType = selectIndex;
            AllCloseSortMenu();
            if (selectIndex == 0)
            {
                _thirdButtonName.text = Localization.Get("BookFilterGrade");
            }
            else
            {
                _sb.Remove(0, _sb.Length);
                _sb.Append("BookFilterGrade_");
                _sb.Append(((CreatureGrade)_thirdSortType).ToString());
                _thirdButtonName.text = Localization.Get(_sb.ToString());
            }
            UpdateFilter();
        }

        private void FourthSelect(int selectIndex)
        {
            _fourthSortType = selectIndex;
            AllCloseSortMenu();
            if (selectIndex == 0)
            {
                _fourthButtonName.text = Localization.Get("BookFilterRace");
            }
            else
            {
                _sb.Remove(0, _sb.Length);
                _sb.Append("BookFilterRace_");
                _sb.Append(((SortRace)_fourthSortType).ToString());
                _fourthButtonName.text = Localization.Get(_sb.ToString());
            }
            UpdateFilter();
        }

        private void FiveSelect(int selectIndex)
        {
            _fiveSortType = selectIndex;
            AllCloseSortMenu();

            if (selectIndex == 0)
            {
                _fiveButtonName.text = Localization.Get("BookFilterJob");
            }
            else
            {
                _sb.Remove(0, _sb.Length);
                _sb.Append("BookFilterJob_");
                _sb.Append(((CreatureStatType)_fiveSortType).ToString());
                _fiveButtonName.text = Localization.Get(_sb.ToString());
            }
            UpdateFilter();
        }

        /// <summary>
        /// Rebuilds _noList and _indexAndSortIndex from the sorted maps. A filter left at 0 passes
        /// everything; otherwise the table column must equal the chosen option. Both loops walk the
        /// same sort keys with the same tests, so the two lists end up the same length and aligned.
        /// </summary>
        private void UpdateFilter()
        {
            _noList.Clear();

            foreach (KeyValuePair<int, int> item in _sortDicNoList)
            {
                if (_tabType == BookType.CreatureBookType)
                {
                    // Rows whose on-function value is not 1 never appear, whatever the filters.
                    if (TableCollectionList.GetCollectionOnFunction(_sortIndexAndIndex[item.Key]) != 1)
                    {
                        continue;
                    }

                    if (_firstSortType == 0 ? true : (int)TableCollectionList.GetSortFilterElemental(_sortIndexAndIndex[item.Key]) == _firstSortType)
                    {
                        if (_secondSortType == 0 ? true : TableCollectionList.GetSortFilterRarity(_sortIndexAndIndex[item.Key]) == _secondSortType)
                        {
                            if (_thirdSortType == 0 ? true : (int)TableCollectionList.GetSortFilterGrade(_sortIndexAndIndex[item.Key]) == _thirdSortType)
                            {
                                if (_fourthSortType == 0 ? true : (int)TableCollectionList.GetSortFilterRace(_sortIndexAndIndex[item.Key]) == _fourthSortType)
                                {
                                    if (_fiveSortType == 0 ? true : (int)TableCollectionList.GetSortFilterJob(_sortIndexAndIndex[item.Key]) == _fiveSortType)
                                    {
                                        _noList.Add(item.Value);
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    if (TableItemCollectionList.GetCollectionOnFunction(_sortIndexAndIndex[item.Key]) != 1)
                    {
                        continue;
                    }
                    // For items, the first filter is an item type combined with a material rule.
                    // Option 5 keeps only items whose max level is 1. Any other non-zero option
                    // keeps items of that type whose max level is not 1. With option 0 the test
                    // below ignores the computed flag.
                    bool isEquipment = true;

                    if (_firstSortType == 5)
                    {
                        if (TableCreatureItem.GetItemMaxLevel(TableItemCollectionList.GetCollectionItemNo(_sortIndexAndIndex[item.Key])) == 1) // 재료일때는
                        {
                            isEquipment = true;
                        }
                        else
                        {
                            isEquipment = false;
                        }
                    }
                    else if (_firstSortType == 0)
                    {
                        if ((int)TableItemCollectionList.GetSortFilterItemType(_sortIndexAndIndex[item.Key]) == _firstSortType)
                        {
                            isEquipment = true;
                        }
                        else
                        {
                            isEquipment = false;
                        }
                    }
                    else
                    {
                        if ((int)TableItemCollectionList.GetSortFilterItemType(_sortIndexAndIndex[item.Key]) == _firstSortType && TableCreatureItem.GetItemMaxLevel(TableItemCollectionList.GetCollectionItemNo(_sortIndexAndIndex[item.Key])) != 1)
                        {
                            isEquipment = true;
                        }
                        else
                        {
                            isEquipment = false;
                        }
                    }
                    // Items are not tested on the fourth filter; only rarity, grade and job follow
                    // the type test.
                    if (_firstSortType == 0 ? true : isEquipment)
                    {
                        if (_secondSortType == 0 ? true : TableItemCollectionList.GetSortFilterItemRarity(_sortIndexAndIndex[item.Key]) == _secondSortType)
                        {
                            if (_thirdSortType == 0 ? true : (int)TableItemCollectionList.GetSortFilterItemGrade(_sortIndexAndIndex[item.Key]) == _thirdSortType)
                            {
                                if (_fiveSortType == 0 ? true : (int)TableItemCollectionList.GetSortFilterItemJob(_sortIndexAndIndex[item.Key]) == _fiveSortType)
                                {
                                    _noList.Add(item.Value);
                                }
                            }
                        }
                    }
                }
            }

            _indexAndSortIndex.Clear();

            // Repeats the same tests over the row map, so the row list matches _noList position
            // for position.
            foreach (KeyValuePair<int, int> item in _sortIndexAndIndex)
            {
                if (_tabType == BookType.CreatureBookType)
                {
                    if (TableCollectionList.GetCollectionOnFunction(item.Value) != 1)
                    {
                        continue;
                    }
                    if (_firstSortType == 0 ? true : (int)TableCollectionList.GetSortFilterElemental(item.Value) == _firstSortType)
                    {
                        if (_secondSortType == 0 ? true : TableCollectionList.GetSortFilterRarity(item.Value) == _secondSortType)
                        {
                            if (_thirdSortType == 0 ? true : (int)TableCollectionList.GetSortFilterGrade(item.Value) == _thirdSortType)
                            {
                                if (_fourthSortType == 0 ? true : (int)TableCollectionList.GetSortFilterRace(item.Value) == _fourthSortType)
                                {
                                    if (_fiveSortType == 0 ? true : (int)TableCollectionList.GetSortFilterJob(item.Value) == _fiveSortType)
                                    {
                                        _indexAndSortIndex.Add(item.Value);
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    if (TableItemCollectionList.GetCollectionOnFunction(item.Value) != 1)
                    {
                        continue;
                    }
                    bool isEquipment = true;

                    if (_firstSortType == 5)
                    {
                        if (TableCreatureItem.GetItemMaxLevel(TableItemCollectionList.GetCollectionItemNo(item.Value)) == 1)
                        {
                            isEquipment = true;
                        }
                        else
                        {
                            isEquipment = false;
                        }
                    }
                    else if (_firstSortType == 0)
                    {
                        if ((int)TableItemCollectionList.GetSortFilterItemType(item.Value) == _firstSortType)
                        {
                            isEquipment = true;
                        }
                        else
                        {
                            isEquipment = false;
                        }
                    }
                    else
                    {
                        if ((int)TableItemCollectionList.GetSortFilterItemType(item.Value) == _firstSortType && TableCreatureItem.GetItemMaxLevel(TableItemCollectionList.GetCollectionItemNo(item.Value)) != 1)
                        {
                            isEquipment = true;
                        }
                        else
                        {
                            isEquipment = false;
                        }
                    }
                    if (_firstSortType == 0 ? true : isEquipment)
                    {
                        if (_secondSortType == 0 ? true : TableItemCollectionList.GetSortFilterItemRarity(item.Value) == _secondSortType)
                        {
                            if (_thirdSortType == 0 ? true : (int)TableItemCollectionList.GetSortFilterItemGrade(item.Value) == _thirdSortType)
                            {
                                if (_fiveSortType == 0 ? true : (int)TableItemCollectionList.GetSortFilterItemJob(item.Value) == _fiveSortType)
                                {
                                    _indexAndSortIndex.Add(item.Value);
                                }
                            }
                        }
                    }
                }
            }




            // Descending order reverses both lists together, which keeps them aligned.
            if (_sortType == false)
            {
                _noList.Reverse();
                _indexAndSortIndex.Reverse();
            }

            // The page count is recomputed for the new filtered size. An empty result still gives
            // one page, so OpenPage accepts page 1.
            if (_noList.Count == 0)
            {
                _totalPage = 1;
            }
            else
            {
                _totalPage = (_noList.Count / _showCreatureCount) + (0 < (_noList.Count % _showCreatureCount) ? 1 : 0);
            }

            // After a server reply, the first call keeps _currentPage; any other filter or order
            // change returns to page 1.
            if (_isViewOpen)
            {
                _isViewOpen = false;
                OpenPage(_currentPage);
            }
            else
            {
                OpenPage(1);

            }
        }
    }
}
