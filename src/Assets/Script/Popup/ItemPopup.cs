/*
 * Shows one item in a popup: grade-tinted frame sprites, name, illustration, rarity star,
 * experience gauge and type, plus a row of action buttons whose state depends on whether the item
 * has a positive id and whether it is equipped. OnInitialize caches every widget by child index
 * once, and each OpenPopup then fills _itemData before SetPopup, SetItemPopupStyle and
 * RefreshLayout read it to pick one of three layouts and wire the click handlers. Buttons that
 * open another view first move the selected creature number into the previous-selection slot in
 * StorageUser and clear it, then call ClosePopup; ClosePopup reads those same fields to decide
 * whether to reopen the creature popup. Lock toggles are kept locally and sent to the game server
 * only when the popup closes, and unequipping goes through a cost confirmation before a purchase
 * request whose response updates the stored equip list and currencies.
 */
#define ENABLE_LOG

using UnityEngine;
using System.Collections.Generic;

//==============================================
// 아이템 팝업
//==============================================
namespace Creatures
{
	public class ItemPopup : PopupBase 
	{
        /// <summary>
        /// Part ids passed to GetPart, so each value's position has to match the order in which the
        /// popup's parts are registered; adding or reordering values shifts every lookup after it.
        /// </summary>
        public enum Parts
        {
            Backgorund = 0,
            Name,
            IllustImage,
            Rarity,
            ExpGage,
            TransExpGage,
            ItemPopupSimpleInfo,
            AbillityParent,
            ItemType,
            TypeIcon,
            ExpLabel,
            DefaultLayout,
            LockToolTip,
            MaxLevel,
            BookInfoLayout,
            InfoLayout,
        }

        /// <summary>
        /// Child indices of the buttons under the default layout, used as keys into _dicDefault;
        /// the values start at 1, so the lookups in OnInitialize expect the Upgrade button at key 1
        /// and Lock at key 8.
        /// </summary>
        enum DefaultLayout
        {
            Upgrade = 1,
            Evolution,
            Reinforce,
            Equip,
            Compare,
            Leave,
            GetInfo,
            Lock,
        }

        /// <summary>
        /// Child indices under the leave button: 0 holds the free label and 1 holds the cost group
        /// (icon at its index 0, amount label at its index 1).
        /// </summary>
        enum LeaveLayout
        {
            Free = 0,
            Cost,
        }

		/// <summary>
		/// Item being shown; set by SetCreatureInfomation and read by almost every other method,
		/// including the click handlers, so it always refers to the most recently opened item.
		/// </summary>
		private ItemData _itemData; 
		
		private UISprite _illustImage;
        private UILabel _nameLabel;     		
		private Transform _rarityStar;
		private UISlider _expGage;
		private UISlider _transExpGage;
		private UILabel _expLabel;
        private ItemPopupSimpleInfo _simpleInfo;

		private UISprite _itempopupIllustBg;
		private UISprite _itempopupMainBg;
		private UISprite _itempopupBoderBg;
		private UISprite _itempopupPatternBg01;
		private UISprite _itempopupPatternBg02;
		private UISprite _itempopupPatternBg03;
		private UISprite _itempopupPatternBg04;
        private GameObject _maxLevel;

        private Transform _defaultLayout;
        /// <summary>
        /// Buttons of the default layout keyed by child index; it stays empty until OnInitialize
        /// fills it, and GetDefaultLayoutButton treats an empty dictionary as not yet initialized.
        /// </summary>
        private Dictionary<int, UIButton> _dicDefault = new Dictionary<int, UIButton>();

        private GameObject _bookLayout;
        private UISprite _bookLayoutBgSprite;
        private UILabel _bookDescLabel;
        private UIButton _bookLayoutLevelButton;
        private UISprite _bookLayoutLevelSprite;
        private UISprite _bookLayoutMaxLevelSprite;
        private UISprite _bookLayoutTranscendenceSprite;
        private UIButton _bookLayoutGetInfoButton;

        private GameObject _infoLayout;
        private UISprite _infoLayoutBgSprite;
        private UILabel _infoLayoutIDescLabel;
        private UIButton _InfoLayoutGetInfoButton;

        private UIButton _defaultLayoutUpgradeButton;
        public UIButton defaultLayoutUpgradeButton
        {
            get { return _defaultLayoutUpgradeButton; }
        }


        private UIButton _defaultLayoutEvolutionButton;
        public UIButton defaultLayoutEvolutionButton
        {
            get { return _defaultLayoutEvolutionButton; }
        }

        private UIButton _defaultLayoutReinforceButton;
        private UIButton _defaultLayoutEquipButton;

        private UIButton _defaultLayoutLeaveButton;
        public UIButton defaultLayoutLeaveButton
        {
            get { return _defaultLayoutLeaveButton; }
        }
        

        private UIButton _defaultLayoutGetInfoButton;
        private UIButton _defaultLayoutCompareButton;
        private GameObject _leaveFree;
        private GameObject _leaveCost;

        /// <summary>
        /// True only when the popup was opened with the INFO_NOGETINFO style; forwarded to the
        /// get-info popup when one of the get-info buttons is clicked.
        /// </summary>
        private bool _isOpenByDirection = false;
        private UIButton _lock = null;
        private GameObject _lockToolTip = null;
        private UISprite _lockBackground = null;
        private UILabel _lockText = null;
        /// <summary>
        /// Whether the lock state differs from the one the popup opened with; ChangeLock flips it
        /// on each click, so two clicks cancel each other and ClosePopup sends nothing.
        /// </summary>
        private bool _changeLock = false;

        private UILabel _itemType;
        private UISprite _itemTypeIcon;

        private bool _isInFormation;

        /// <summary>
        /// Takes a DefaultLayout value as an int, for example 5 for Compare, and returns that
        /// button. It returns null after logging when OnInitialize has not run yet or when the key
        /// is not one of the cached child indices.
        /// </summary>
        public UIButton GetDefaultLayoutButton(int defaultlayout) 
        { 
            if(_dicDefault.Count == 0) { Util.LOG.DebugError( "Err> ItemPopup.cs : GetDefaultLayoutButton() : _dicDefault.Count == 0 " ); return null; }
            if(!_dicDefault.ContainsKey(defaultlayout)) { Util.LOG.DebugError( "Err> ItemPopup.cs : GetDefaultLayoutButton() : Key is not contain : key = " + defaultlayout ); return null; }
            return _dicDefault[defaultlayout];
        }


        /// <summary>
        /// Layout chosen by the last OpenPopup; ClosePopup checks it to skip reopening the creature
        /// popup for the info styles.
        /// </summary>
        private ItemPopupStyle  _itempopupStyle;
        //Init
        public override void OnInitialize()
		{
            // The background part's sprites are taken by child index: 0 is the illustration
            // background, 1 the main background, 2 the border, and 3 to 6 the four pattern sprites
            // that RefreshItemPopupData later recolors by grade.
            GameObject backGround = GetPart<GameObject>(Parts.Backgorund);
            Dictionary<int, UISprite> lb_testList = UI.GetUIChildList<UISprite>(backGround);
            _itempopupIllustBg = lb_testList[0];
            _itempopupMainBg = lb_testList[1];
            _itempopupBoderBg = lb_testList[2];
            _itempopupPatternBg01 = lb_testList[3];
            _itempopupPatternBg02 = lb_testList[4];
            _itempopupPatternBg03 = lb_testList[5];
            _itempopupPatternBg04 = lb_testList[6];

            _illustImage = GetPart<UISprite>(Parts.IllustImage);
            _nameLabel = GetPart<UILabel>(Parts.Name);
			_rarityStar = GetPart<Transform>(Parts.Rarity);
			_expGage = GetPart<UISlider>(Parts.ExpGage);
			_transExpGage = GetPart<UISlider>(Parts.TransExpGage);
			_expLabel = GetPart<UILabel>(Parts.ExpLabel);
            _simpleInfo = GetPart<ItemPopupSimpleInfo>(Parts.ItemPopupSimpleInfo);

            _defaultLayout = GetPart<Transform>(Parts.DefaultLayout);

            _lockToolTip = GetPart<GameObject>(Parts.LockToolTip);
            // Children of the lock tooltip are read by index, with the label at 1 and the
            // background sprite at 2.
            Dictionary<int, GameObject> lockToolTipChilds = UI.GetUIChildList<GameObject>(_lockToolTip);
            _lockText = lockToolTipChilds[1].GetComponent<UILabel>();
            _lockBackground = lockToolTipChilds[2].GetComponent<UISprite>();

            _maxLevel = GetPart<GameObject>(Parts.MaxLevel);

            // Replaces the empty dictionary created at field initialization; every default-layout
            // field below is read from this one lookup, so a missing child index throws a
            // KeyNotFoundException here.
            _dicDefault = UI.GetUIChildList<UIButton>(_defaultLayout.gameObject);

            _defaultLayoutUpgradeButton = _dicDefault[(int)DefaultLayout.Upgrade];
            _defaultLayoutEvolutionButton = _dicDefault[(int)DefaultLayout.Evolution];
            _defaultLayoutReinforceButton = _dicDefault[(int)DefaultLayout.Reinforce];
            _defaultLayoutEquipButton = _dicDefault[(int)DefaultLayout.Equip];
            _defaultLayoutLeaveButton = _dicDefault[(int)DefaultLayout.Leave];
            _lock = _dicDefault[(int)DefaultLayout.Lock];
            _defaultLayoutGetInfoButton = _dicDefault[(int)DefaultLayout.GetInfo];
            // This get-info handler is registered once here and again in every SetPopup call.
            EventDelegate.Add(_defaultLayoutGetInfoButton.onClick, OpenGetInfoPopup);
            // For this one service nation, the get-info label is made to shrink its text into a
            // fixed 75 by 14 rect centered on the button; the same adjustment is repeated for the
            // book and info layout buttons below.
            if (CreaturesConfig.serviceNation == ServiceNations.GODLIKE)
            {
                UILabel l = _defaultLayoutGetInfoButton.transform.FindChild("txt_ButtonLabel").GetComponent<UILabel>();
                l.overflowMethod = UILabel.Overflow.ShrinkContent;
                l.SetRect(0, 0, 75, 14);
                l.transform.localPosition = new Vector3(0, 0, 0);
            }
        
            _defaultLayoutCompareButton = _dicDefault[(int)DefaultLayout.Compare];

            // Both leave-button children come from the same list, indexed by the LeaveLayout
            // values.
            _leaveFree = UI.GetUIChildList<GameObject>(_defaultLayoutLeaveButton.gameObject)[(int)LeaveLayout.Free];
            _leaveCost = UI.GetUIChildList<GameObject>(_defaultLayoutLeaveButton.gameObject)[(int)LeaveLayout.Cost];

            _itemType = GetPart<UILabel>(Parts.ItemType);
            _itemTypeIcon = GetPart<UISprite>(Parts.TypeIcon);

            _bookLayout = GetPart<GameObject>(Parts.BookInfoLayout);
            // Book layout children are taken by position in each type-filtered list: background
            // sprite 0, description label 1, level button 2, max-level sprite 3, transcendence
            // sprite 4 and get-info button 5.
            _bookLayoutBgSprite = UI.GetUIChildList<UISprite>(_bookLayout)[0];
            _bookDescLabel = UI.GetUIChildList<UILabel>(_bookLayout)[1];
            _bookLayoutLevelButton = UI.GetUIChildList<UIButton>(_bookLayout)[2];
            EventDelegate.Add(_bookLayoutLevelButton.onClick, OnBookLayoutLevelupButton);
            // Level-state sprite on the level button, swapped with the max-level sprite by
            // SetMaxLevelData.
            _bookLayoutLevelSprite = _bookLayoutLevelButton.transform.FindChild("Background").GetComponent<UISprite>();
            _bookLayoutMaxLevelSprite = UI.GetUIChildList<UISprite>(_bookLayout)[3];
            _bookLayoutTranscendenceSprite = UI.GetUIChildList<UISprite>(_bookLayout)[4];
            _bookLayoutGetInfoButton = UI.GetUIChildList<UIButton>(_bookLayout)[5];
            EventDelegate.Add(_bookLayoutGetInfoButton.onClick, OpenGetInfoPopup);
            if (CreaturesConfig.serviceNation == ServiceNations.GODLIKE)
            {
                UILabel l = _bookLayoutGetInfoButton.transform.FindChild("txt_ButtonLabel").GetComponent<UILabel>();
                l.overflowMethod = UILabel.Overflow.ShrinkContent;
                l.SetRect(0, 0, 75, 14);
                l.transform.localPosition = new Vector3(0, 0, 0);
            }

            _infoLayout = GetPart<GameObject>(Parts.InfoLayout);
            // Info layout uses the same positions as the book layout for its background,
            // description and get-info button.
            _infoLayoutBgSprite = UI.GetUIChildList<UISprite>(_infoLayout)[0];
            _infoLayoutIDescLabel = UI.GetUIChildList<UILabel>(_infoLayout)[1];
            _InfoLayoutGetInfoButton = UI.GetUIChildList<UIButton>(_infoLayout)[5];
            EventDelegate.Add(_InfoLayoutGetInfoButton.onClick, OpenGetInfoPopup);
            if (CreaturesConfig.serviceNation == ServiceNations.GODLIKE)
            {
                UILabel l = _InfoLayoutGetInfoButton.transform.FindChild("txt_ButtonLabel").GetComponent<UILabel>();
                l.overflowMethod = UILabel.Overflow.ShrinkContent;
                l.SetRect(0, 0, 75, 14);
                l.transform.localPosition = new Vector3(0, 0, 0);
            }
        }

		//팝업 닫기.
		public override void ClosePopup()
		{
            // Stops a pending auto-close of the lock tooltip so it cannot fire on the hidden
            // popup.
            CancelInvoke("CloseLockToolTip");

            // The lock change is sent with the final isLock value of _itemData, so only the net
            // result of all clicks reaches the server.
            if (_changeLock)
            {
                creatures.Request req = new creatures.Request();
                req.item_id = _itemData.itemId;
                req.item_lock = _itemData.isLock;
                SendGameServer(creatures.C2S_Command.SET_ITEM_LOCK, req, null, false);
            }

            //mChangeLock은 서버에 lock 정보를 보낸 후 receive에 대한 대리자는 없음. 받으면 무조건 팝업 닫히기 때문.
            gameObject.SetActive(false);
            // Resets the book preview toggle so the next open of the book layout starts from the
            // level 1 state.
            _isCheckMaxLevel = false;
            base.ClosePopup();

            // After the base close, the creature popup is reopened from StorageUser selection
            // state. The first branch reopens the currently selected creature and clears that
            // selection. The second handles returning from a flow that saved the creature in
            // prevLastSelectCreatureNo and left no item selected. The view-opening handlers set
            // lastSelectCreatureNo to -1 and lastSelectItemNo to the item id before closing, so
            // neither branch fires for them.
            if (_itempopupStyle == ItemPopupStyle.INFO || _itempopupStyle == ItemPopupStyle.INFO_NOGETINFO)
            {
                //GetInfoCreaturePopup.cs가 정상작동 하기 위해 이렇게 처리
            }
            else if (GSingleton<StorageUser>.instance.lastSelectCreatureNo != -1)
            {
                CreaturePopup creaturepopup = (CreaturePopup)GetPopup(PopupUINo.CreaturePopup);
                CreatureData data = GSingleton<StorageUser>.instance.GetCreatureDataAsNo(GSingleton<StorageUser>.instance.lastSelectCreatureNo);
                creaturepopup.OpenPopup(data);
                GSingleton<StorageUser>.instance.lastSelectCreatureNo = -1;
            }
            else if (GSingleton<StorageUser>.instance.lastSelectItemNo == -1 && GSingleton<StorageUser>.instance.prevLastSelectCreatureNo != -1)
            {
                CreaturePopup creaturepopup = (CreaturePopup)GetPopup(PopupUINo.CreaturePopup);
                CreatureData data = GSingleton<StorageUser>.instance.GetCreatureDataAsNo(GSingleton<StorageUser>.instance.prevLastSelectCreatureNo);
                creaturepopup.OpenPopup(data);
                GSingleton<StorageUser>.instance.prevLastSelectCreatureNo = -1;
            }
		}

        //팝업 열기
        public void OpenPopup(ItemData data, bool isOvelapped = true)
        {
            // Default open path: DEFAULT layout and DEFAULT simple-info type.
            this.OpenPopup(data, isOvelapped, ItemPopupStyle.DEFAULT, ITEMPOPUP_SIMPLEINFO_TYPE.DEFAULT);
        }

        //팝업 열기
        public void OpenPopup(ItemData data, bool isOvelapped, ItemPopupStyle itempopupstyle, ITEMPOPUP_SIMPLEINFO_TYPE type)
        {
            // A null item returns before base.OpenPopup, so nothing is shown and the previous
            // _itemData is left unchanged.
            if (data == null)
            {
                return;
            }
            base.OpenPopup(isOvelapped);

            // The order matters: SetCreatureInfomation stores _itemData, which SetPopup,
            // SetItemPopupStyle and RefreshLayout all read, and SetPopup activates the default
            // layout before SetItemPopupStyle hides it for the other styles.
            _simpleInfo.SetSimpleInfoType(type);
            SetCreatureInfomation(data);
            SetPopup();
            SetItemPopupStyle(data, itempopupstyle);
            RefreshLayout();

            // Set after the layout is built; only the get-info click handler reads it.
            if (itempopupstyle == ItemPopupStyle.INFO_NOGETINFO)
            {
                _isOpenByDirection = true;
            }
            else
            {
                _isOpenByDirection = false;
            }
        }

        //아이템팝업 스타일 설정
        private void SetItemPopupStyle(ItemData data, ItemPopupStyle style)
        {
            // Shows exactly one of the three layouts for the known styles. For any other style
            // value the default layout stays visible, as SetPopup left it. The book and info
            // backgrounds are chosen by the item's grade, so a grade of 2 selects
            // "img_creaturepopup_02".
            if (data == null)
            {
                return;
            }
            _itempopupStyle = style;
            switch (_itempopupStyle)
            {
                case ItemPopupStyle.DEFAULT:
                    _defaultLayout.gameObject.SetActive(true);
                    _bookLayout.SetActive(false);
                    _infoLayout.SetActive(false);
                    break;
                case ItemPopupStyle.ITEMBOOK:
                    _defaultLayout.gameObject.SetActive(false);
                    _bookLayout.SetActive(true);
                    _infoLayout.SetActive(false);
                    // Reads _itemData rather than data; OpenPopup has already stored the same item
                    // in _itemData through SetCreatureInfomation.
                    _bookLayoutBgSprite.spriteName = string.Format("img_creaturepopup_{0:D2}", UI.ToInt(TableCreatureItem.GetItemGradeType(_itemData.tableIndex)));
                    _bookDescLabel.text = TableCreatureItem.GetSimpleItemDescription(data.tableIndex);
                    break;
                case ItemPopupStyle.INFO:
                case ItemPopupStyle.INFO_NOGETINFO:
                    _defaultLayout.gameObject.SetActive(false);
                    _bookLayout.SetActive(false);
                    _infoLayout.SetActive(true);
                    // The info layout's get-info button is re-enabled and its sprite reset on
                    // every open, so any change another screen makes to it does not carry over.
                    _InfoLayoutGetInfoButton.enabled = true;
                    _InfoLayoutGetInfoButton.normalSprite = "btn_base_01";
                    _infoLayoutBgSprite.spriteName = string.Format("img_creaturepopup_{0:D2}", UI.ToInt(TableCreatureItem.GetItemGradeType(_itemData.tableIndex)));
                    _infoLayoutIDescLabel.text = TableCreatureItem.GetSimpleItemDescription(data.tableIndex);
                    break;
            }
        }

		//버튼과 정보 갱신
        public void SetPopup()
        {
            // Hides the equip button when this item's id equals the id stored as requestedItemId
            // in StorageUser; RefreshLayout later sets the equip button's visibility again from
            // the equip state.
            if (_itemData.itemId == GSingleton<StorageUser>.instance.requestedItemId)
            {
                _defaultLayoutEquipButton.gameObject.SetActive(false);
            }
            else
            {
                _defaultLayoutEquipButton.gameObject.SetActive(true);
            }
            // Forced on here regardless of style; SetItemPopupStyle runs next and turns it off for
            // the book and info styles.
            _defaultLayout.gameObject.SetActive(true);

            EventDelegate.Add(_defaultLayoutGetInfoButton.onClick, OpenGetInfoPopup);

            // Clearing first keeps exactly one ChangeLock handler on the lock button across
            // repeated opens.
            _lock.onClick.Clear();

            //장비를 착용했다면 lock버튼 비활성화
            if (_itemData.itemId <= 0 )
            {
                 // An item with a non-positive id cannot be locked, so the button is hidden and no
                 // handler is attached.
                 _lock.gameObject.SetActive(false);
            }
            else if( GSingleton<StorageUser>.instance.itemEquipList.Contains( _itemData.itemId ) )
            {
                _lock.gameObject.SetActive(false);
            }
            else 
            {
                _lock.gameObject.SetActive(true);

                //lock셋팅
                if (_itemData.isLock)
                {
                    _lock.normalSprite = "icon_lock";
                }
                else
                {
                    _lock.normalSprite = "icon_unlock";
                }

                EventDelegate.Add(_lock.onClick, ChangeLock);
            }
        }

        //버튼 갱신
        public void RefreshLayout()
        {
            // Rebuilds every default-layout button from the current _itemData. Each handler list
            // is cleared before a handler is added, so reopening the popup never stacks them. It
            // also refreshes the rarity stars and the max-level badge, and it clears the pending
            // lock change.
            ItemData data = _itemData;
            //진화
            _defaultLayoutEvolutionButton.onClick.Clear();
            // A negative evolution entry means the item has no evolution, so evolution needs both
            // that entry and a positive item id.
            bool canEvolute = TableCreatureItem.GetItemEvolution( data.tableIndex ) < 0 ? false : true;
            if ( 0 < data.itemId && canEvolute )
            {
                _defaultLayoutEvolutionButton.isEnabled = true;
                EventDelegate.Add(_defaultLayoutEvolutionButton.onClick, OpenEvolutuonView);
            }
            else
            {
                _defaultLayoutEvolutionButton.isEnabled = false;
            }

            //강화
            _defaultLayoutReinforceButton.onClick.Clear();
            _defaultLayoutReinforceButton.isEnabled = true;
            // Reinforce is disabled once plusLevel reaches the highest tier allowed for the item's
            // rarity, but its click handler is still added after this check.
            if (data.plusLevel >= TableCreatureItemUpgrade.GetMaxUpgradeItemTier(TableCreatureItem.GetItemRarity(data.tableIndex)))
            {
                //버튼을 비활성화 한다.
                _defaultLayoutReinforceButton.isEnabled = false;
            }
            EventDelegate.Add(_defaultLayoutReinforceButton.onClick, OpenReinforceView);

            //장비착용
            _defaultLayoutEquipButton.onClick.Clear();

            //장비해제
            _defaultLayoutLeaveButton.onClick.Clear();

            //장비비교
            _defaultLayoutCompareButton.onClick.Clear();

            //장비해제
            _leaveFree.SetActive(false);
            _leaveCost.SetActive(false);

            //무장해제
            if (_itemData.itemId <= 0)
            {
                _defaultLayoutEquipButton.gameObject.SetActive(true);
                _defaultLayoutEquipButton.isEnabled = false;
                _defaultLayoutCompareButton.gameObject.SetActive(false);
                _defaultLayoutCompareButton.isEnabled = false;
                _leaveFree.SetActive(true);
                _defaultLayoutLeaveButton.isEnabled = false;
            }
            //장비 중일 때
            else if (GSingleton<StorageUser>.instance.itemEquipList.Contains(_itemData.itemId))
            {
                _defaultLayoutEquipButton.gameObject.SetActive(false);
                _defaultLayoutEquipButton.isEnabled = false;
                _defaultLayoutCompareButton.gameObject.SetActive(true);
                _defaultLayoutCompareButton.isEnabled = true;
                EventDelegate.Add(_defaultLayoutCompareButton.onClick, CompareItemView);
                _defaultLayoutLeaveButton.isEnabled = true;
                EventDelegate.Add(_defaultLayoutLeaveButton.onClick, LeaveItem);

                //장비착용 해제 비용
                int unequipItemCost = TableCreatureItem.GetUnequipItemCost(_itemData.tableIndex);
                // The unequip cost comes from a shop entry: an amount of 0 or less shows the free
                // label; otherwise the cost group shows the currency icon and the amount with
                // thousands separators, so 1500 reads "1,500".
                if (TableShop.GetBuyCostAmount(unequipItemCost) <= 0)
                {
                    _leaveFree.SetActive(true);
                }
                else
                {
                    _leaveCost.SetActive(true);
                    UI.GetUIChildList<UISprite>(_leaveCost)[0].spriteName = Util.GameContents.GetItemTypeSpriteName(TableShop.GetBuyCostType(unequipItemCost), -1);
                    UI.GetUIChildList<UILabel>(_leaveCost)[1].text = UI.AddThousandComma(TableShop.GetBuyCostAmount(unequipItemCost));
                }
            }
            //장비 선택 가능 상태
            else
            {
                _defaultLayoutCompareButton.gameObject.SetActive(false);
                _defaultLayoutCompareButton.isEnabled = false;
                _defaultLayoutEquipButton.gameObject.SetActive(true);
                _defaultLayoutEquipButton.isEnabled = true;
                EventDelegate.Add(_defaultLayoutEquipButton.onClick, OpenEquipItemView);
                _leaveFree.SetActive(true);
                _defaultLayoutLeaveButton.isEnabled = false;
            }


            //성 표시
            int rairity = TableCreatureItem.GetItemRarity(data.tableIndex);
            // Only the child at index rarity - 1 stays active: rarity 3 shows child 2. A rarity of
            // 0 or one above the child count leaves every star hidden.
            for (int i = 0; i < _rarityStar.childCount; i++)
            {
                if (rairity == i + 1)
                {
                    _rarityStar.GetChild(i).gameObject.SetActive(true);
                    Util.GameContents.GetOneStarImgName(_rarityStar.GetChild(i));
                }
                else
                {
                    _rarityStar.GetChild(i).gameObject.SetActive(false);
                }
            }

			//강화
			_defaultLayoutUpgradeButton.onClick.Clear();
            _defaultLayoutUpgradeButton.gameObject.SetActive(true);

            // Upgrade needs a positive id and a level below the table maximum; at or above the
            // maximum the button is disabled and no handler is added.
            if (_itemData.itemId <= 0)
            {
                _defaultLayoutUpgradeButton.isEnabled = false;
            }
            else if (TableCreatureItem.GetItemMaxLevel(_itemData.tableIndex) <= _itemData.level)
            {
                _defaultLayoutUpgradeButton.isEnabled = false;
            }
            else
            {
                _defaultLayoutUpgradeButton.isEnabled = true;
                EventDelegate.Add(_defaultLayoutUpgradeButton.onClick, OpenUpgradeView);
            }

            // Any lock toggles from an earlier open are dropped here, so ClosePopup only sends
            // changes made since this refresh.
            _changeLock = false;              
            _lockToolTip.SetActive(false);

            if (GSingleton<StorageScenario>.instance.IsCompletedTutorial(TutorialNo.RevengeBigboss))
            {

            }

            _maxLevel.SetActive(false);

            // The max-level badge uses the same comparison as the upgrade check above, so it
            // appears exactly when an owned item's upgrade button is disabled for level.
            if (_itemData.level >= TableCreatureItem.GetItemMaxLevel(_itemData.tableIndex))
            {
                _maxLevel.SetActive(true);
            }
        }

        //LOck 툴팁 열기
        void OpenLockToolTip()
        {
            // Shows the lock tooltip and schedules CloseLockToolTip after 2 seconds; Invoke and
            // CancelInvoke find methods by name string, so renaming either method stops the
            // schedule from matching.
            CancelInvoke("OpenLockToolTip");
            _lockToolTip.SetActive(true);
            Invoke("CloseLockToolTip", 2.0f);
        }

        //LOck 툴팁 닫기
        void CloseLockToolTip()
        {
            // Cancels any other pending close before hiding, so a timer started by an earlier open
            // cannot hide a later tooltip.
            CancelInvoke("CloseLockToolTip");
            _lockToolTip.SetActive(false);
        }

        //Creature정보 셋팅
        void SetCreatureInfomation(ItemData data)
        {
            //data가 없는데 셋팅할경우.
            if (data == null)
            {
                // On null the method only logs and returns, so _itemData keeps its previous item.
                Debug.LogWarning("No item Data : " + data);
                return;
            }
            _itemData = data;
            RefreshItemPopupData( _itemData );
        }

        /// <summary>
        /// Fills the header from the given item and can be called again without rebuilding the
        /// buttons; the book level toggle uses it that way. Every frame sprite name is built from
        /// the item's grade as a two-digit suffix, so grade 4 gives "img_illust_bg_04" and
        /// "img_creaturepopup_pattern_04" for all four pattern sprites.
        /// </summary>
        void RefreshItemPopupData(ItemData itemdata)
        {
            //상단 테두리 스프라이트들 교체
            _itempopupIllustBg.spriteName = string.Format("img_illust_bg_{0:D2}", UI.ToInt(TableCreatureItem.GetItemGradeType(itemdata.tableIndex)));
            _itempopupMainBg.spriteName = string.Format("img_creaturepopup_bg_{0:D2}", UI.ToInt(TableCreatureItem.GetItemGradeType(itemdata.tableIndex)));
            _itempopupBoderBg.spriteName = string.Format("img_contents_border_{0:D2}", UI.ToInt(TableCreatureItem.GetItemGradeType(itemdata.tableIndex)));
            _itempopupPatternBg01.spriteName = string.Format("img_creaturepopup_pattern_{0:D2}", UI.ToInt(TableCreatureItem.GetItemGradeType(itemdata.tableIndex)));
            _itempopupPatternBg02.spriteName = string.Format("img_creaturepopup_pattern_{0:D2}", UI.ToInt(TableCreatureItem.GetItemGradeType(itemdata.tableIndex)));
            _itempopupPatternBg03.spriteName = string.Format("img_creaturepopup_pattern_{0:D2}", UI.ToInt(TableCreatureItem.GetItemGradeType(itemdata.tableIndex)));
            _itempopupPatternBg04.spriteName = string.Format("img_creaturepopup_pattern_{0:D2}", UI.ToInt(TableCreatureItem.GetItemGradeType(itemdata.tableIndex)));

            _nameLabel.text = itemdata.ItemName;
            _simpleInfo.SetSimpleInfo(itemdata);

            string atlasName = TableCreatureItem.GetItemIllustAtlasName(itemdata.tableIndex);
            string spriteName = TableCreatureItem.GetIllustName(itemdata.tableIndex);
            // The illustration can live in a different atlas for each item, so the atlas is
            // switched together with the sprite.
            Util.ATLAS.ChangeAtlasWithSprite(_illustImage, atlasName, spriteName);

            // Experience needed at the current level; for example 150 of 600 gives a gauge of 0.25
            // and the label "150/600". The transcendence gauge is reset to 0 in both branches.
            double maxValue = TableCreatureItem.GetExpFromExpTable(itemdata.tableIndex, itemdata.level);
            if (maxValue < 0)
            {//maxValue가 -1일때 최대치까지 올려놓은것
                _expGage.value = 1;
                _transExpGage.value = 0;
                _expLabel.text = Localization.Get("Max");
            }
            else
            {
                float cur = (float)_itemData.curLevelExp;
                float max = (float)maxValue;
                float visual = cur / max;
                _expGage.value = visual;
                _transExpGage.value = 0;
                _expLabel.text = string.Format("{0}/{1}", _itemData.curLevelExp, (float)maxValue);
            }

            // The item type enum's name is used as the localization key for the type label.
            string itemTypeKey = TableCreatureItem.GetItemType(_itemData.tableIndex).ToString();
            _itemType.text = Localization.Get(itemTypeKey);
            _itemTypeIcon.spriteName = Util.GameContents.GetCreatureItemTypeSpriteName(_itemData.tableIndex);
        }

		//장비착용창 열기
		void OpenEquipItemView()
		{
			// Every view-opening handler starts with the same steps: it keeps the selected
			// creature in prevLastSelectCreatureNo, clears lastSelectCreatureNo to -1 and records
			// this item as lastSelectItemNo. It then calls ClosePopup, so with that state
			// ClosePopup does not reopen the creature popup before the new view opens.
			if(GSingleton<StorageUser>.instance.lastSelectCreatureNo != -1)
			{
				GSingleton<StorageUser>.instance.prevLastSelectCreatureNo = GSingleton<StorageUser>.instance.lastSelectCreatureNo;
			}
			GSingleton<StorageUser>.instance.lastSelectCreatureNo = -1;
			GSingleton<StorageUser>.instance.lastSelectItemNo = _itemData.itemId;
			ClosePopup();

			//필요정보 : 아이템타입과 장착 크리쳐의 no
			ItemEquipView itemequipview = (ItemEquipView)ContentsViewBase.GetView(ViewNo.ItemEquipView);

			// Equipping always opens the creature inventory view, with this item preselected.
			itemequipview.viewType = InventoryType.CreatureInv;
			itemequipview.SetSelectItemData( _itemData.itemId );
			itemequipview.OpenView();
        }

        //장비비교창 열기
        void CompareItemView()
        {
            // Compare opens the equip view filtered to this item's type, with the creature that
            // was selected before the popup, read back from prevLastSelectCreatureNo after it was
            // saved above.
            if (GSingleton<StorageUser>.instance.lastSelectCreatureNo != -1)
            {
                GSingleton<StorageUser>.instance.prevLastSelectCreatureNo = GSingleton<StorageUser>.instance.lastSelectCreatureNo;
            }
            GSingleton<StorageUser>.instance.lastSelectCreatureNo = -1;
            GSingleton<StorageUser>.instance.lastSelectItemNo = _itemData.itemId;
            ClosePopup();

            //필요정보 : 아이템타입과 장착 크리쳐의 no
            ItemEquipView itemequipview = (ItemEquipView)ContentsViewBase.GetView(ViewNo.ItemEquipView);
            itemequipview.viewType = (InventoryType)_itemData.type;
            itemequipview.selectedCreatureId = GSingleton<StorageUser>.instance.prevLastSelectCreatureNo;
            itemequipview.OpenView();
            // SetNowInfo runs after OpenView, so the view is already open when it receives the
            // item type and creature number.
            itemequipview.SetNowInfo(_itemData.type, GSingleton<StorageUser>.instance.prevLastSelectCreatureNo);
        }

        //장비해제
        void LeaveItem()
        {
            // Chooses a confirmation dialog before unequipping. A free cost goes straight to a
            // confirmation calling SendUnEquipItem. If the player holds less gem or gold than the
            // cost, the dialog leads to that currency's shop instead. Otherwise a dialog showing
            // the shop product name, tooltip and cost leads to SendUnEquipItem. Only gem and gold
            // balances are checked here.
            int unequipItemCost = TableCreatureItem.GetUnequipItemCost(_itemData.tableIndex);
            if (TableShop.GetBuyCostAmount(unequipItemCost) <= 0)
            {
                //무료 장착해제
                GlobalSystemPopup.OpenPopup(true);
                GlobalSystemPopup.SetPopup("Title_ItemUnequip", "Cont_ItemUnequipNoneCost", true);
                GlobalSystemPopup.SetConfirmationFunc(SendUnEquipItem);
                return;
            }

            //지불 비용 타입: Gem
            ItemType costType = TableShop.GetBuyCostType(unequipItemCost);
            int costValue = TableShop.GetBuyCostAmount(unequipItemCost);

            if (costType == ItemType.Gem && costValue > GSingleton<StorageUser>.instance.gem)
            {
                GlobalSystemPopup.OpenPopup(true);
                GlobalSystemPopup.SetPopup("Title_Caution", "Cont_NotEnoughGem", true);
                GlobalSystemPopup.SetConfirmationFunc(EnterGemShop);
                return;
            }

            if (costType == ItemType.Gold && costValue > GSingleton<StorageUser>.instance.gold)
            {
                GlobalSystemPopup.OpenPopup(true);
                GlobalSystemPopup.SetPopup("Title_Caution", "Cont_NotEnoughGold", true);
                GlobalSystemPopup.SetConfirmationFunc(EnterGoldShop);
                return;
            }

            GlobalSystemPopup.OpenPopup(true);
            GlobalSystemPopup.SetPopup(TableShop.GetProductName(unequipItemCost), TableShop.GetProductToolTip(unequipItemCost), true);
            GlobalSystemPopup.SetCostValue(UI.AddThousandComma(TableShop.GetBuyCostAmount(unequipItemCost)), TableShop.GetBuyCostType(unequipItemCost));
            GlobalSystemPopup.SetConfirmationFunc(SendUnEquipItem);
            return;
        }

        /// <summary>
        /// Restores the creature number saved in prevLastSelectCreatureNo if the current one was
        /// cleared, since ItemUnEquip and ResponseLeave both use lastSelectCreatureNo. The slot is
        /// the item type minus one, so type 2 is sent as slot 1.
        /// </summary>
        void SendUnEquipItem()
        {
            //장비해제시에 장비타입을 담고있는 creaturepopup 혹은 creatureinv가 open상태
            if (GSingleton<StorageUser>.instance.lastSelectCreatureNo == -1)
            {
                GSingleton<StorageUser>.instance.lastSelectCreatureNo = GSingleton<StorageUser>.instance.prevLastSelectCreatureNo;
            }

            int unequipItemCost = TableCreatureItem.GetUnequipItemCost(_itemData.tableIndex);
            GSingleton<PurchaseManager>.instance.ItemUnEquip(unequipItemCost, GSingleton<StorageUser>.instance.lastSelectCreatureNo, (creatures.ItemSlot)((int)_itemData.type - 1), ResponseLeave);
            return;
        }

        //강화창 열기
        void OpenUpgradeView()
        {
            // Same selection bookkeeping as the other view openers, then the upgrade view opens
            // for this item.
            if (GSingleton<StorageUser>.instance.lastSelectCreatureNo != -1)
            {
                GSingleton<StorageUser>.instance.prevLastSelectCreatureNo = GSingleton<StorageUser>.instance.lastSelectCreatureNo;
            }

            GSingleton<StorageUser>.instance.lastSelectCreatureNo = -1;
            GSingleton<StorageUser>.instance.lastSelectItemNo = _itemData.itemId;
            ClosePopup();
            ItemUpgradeView itemupgradeview = (ItemUpgradeView)ContentsViewBase.GetView(ViewNo.ItemUpgrade);
            itemupgradeview.OpenViewByItemData(_itemData);
        }

        //진화창 열기
        void OpenEvolutuonView()
        {
            // OpenView runs before SetEvolutionView, so the evolution view is already open when it
            // receives the item.
            if (GSingleton<StorageUser>.instance.lastSelectCreatureNo != -1)
            {
                GSingleton<StorageUser>.instance.prevLastSelectCreatureNo = GSingleton<StorageUser>.instance.lastSelectCreatureNo;
            }
            GSingleton<StorageUser>.instance.lastSelectCreatureNo = -1;
            GSingleton<StorageUser>.instance.lastSelectItemNo = _itemData.itemId;
            ClosePopup();

            ItemEvolutionView itemevolutionview = (ItemEvolutionView)ContentsViewBase.GetView(ViewNo.ItemEvolution);
            itemevolutionview.OpenView();
            itemevolutionview.SetEvolutionView(_itemData);
        }

        //강화창 교체
        void OpenReinforceView()
        {
            // Opens the combined mix and reinforce view directly in its Reinforce mode for this
            // item.
            if (GSingleton<StorageUser>.instance.lastSelectCreatureNo != -1)
            {
                GSingleton<StorageUser>.instance.prevLastSelectCreatureNo = GSingleton<StorageUser>.instance.lastSelectCreatureNo;
            }
            GSingleton<StorageUser>.instance.lastSelectCreatureNo = -1;
            GSingleton<StorageUser>.instance.lastSelectItemNo = _itemData.itemId;
            ClosePopup();
            ItemMixAndReinforceView itemreinforceview = (ItemMixAndReinforceView)ContentsViewBase.GetView(ViewNo.ItemReinforce);
            itemreinforceview.OpenViewByItemData(_itemData, ItemMixAndReinforceView.ViewType.Reinforce);
        }

        //아이템 정보창 Open
        void OpenGetInfoPopup()
        {
            // Opens the get-info popup for this item's table entry; the flag passed in is true
            // only when this popup was opened with INFO_NOGETINFO.
            GetInfoPopup creaturePopup = (GetInfoPopup)GetPopup(PopupUINo.GetInfoCreaturePopup);
            creaturePopup.OpenGetInfoPopup(true, _isOpenByDirection);
            creaturePopup.SetPopup(_itemData.tableIndex, false);
        }

        //아이템 Lock / Unlock
        void ChangeLock()
        {
            // Flips both the pending-change flag and the item's lock state. Locked, then unlocked,
            // then locked again leaves _changeLock false, so ClosePopup sends nothing. Only the
            // local item and the current view are updated here.
            _changeLock = _changeLock ? false : true;
            _itemData.isLock = _itemData.isLock ? false : true;

            if (_itemData.isLock)
            {
                    _lock.normalSprite = "icon_lock";
            }
            else
            {
                _lock.normalSprite = "icon_unlock";
            }

            _simpleInfo.Refresh();
            // Only the inventory view currently on screen is refreshed, so its lock icons match
            // without a server round trip; any other current view is left as it is.
            if (ContentsViewBase.currentView == ContentsViewBase.GetView(ViewNo.WeaponInventory))
            {
                ((ItemWeaponInvView)ContentsViewBase.GetView(ViewNo.WeaponInventory)).RefreshInventory();
            }
            else if (ContentsViewBase.currentView == ContentsViewBase.GetView(ViewNo.ProtectionInventory))
            {
                ((ItemProtectionInvView)ContentsViewBase.GetView(ViewNo.ProtectionInventory)).RefreshInventory();
            }
            else if (ContentsViewBase.currentView == ContentsViewBase.GetView(ViewNo.AccessoryInventory))
            {
                ((ItemAccessoryInvView)ContentsViewBase.GetView(ViewNo.AccessoryInventory)).RefreshInventory();
            }
            else if (ContentsViewBase.currentView == ContentsViewBase.GetView(ViewNo.RuneInventory))
            {
                ((ItemRuneInvView)ContentsViewBase.GetView(ViewNo.RuneInventory)).RefreshInventory();
            }
        }

        //장비 해제 리스폰스
        void ResponseLeave(creatures.Response msg)
        {
            // Each of three server error codes shows its own caution message and returns before
            // any local state changes, so a failed unequip leaves the equip list and currencies
            // untouched.
            if (msg.error_code == 120)
            {
                GlobalSystemPopup.OpenPopup(true);
                GlobalSystemPopup.SetPopup("Title_Caution", "kInvalidCreatureID", false);
                return;
            }
            if (msg.error_code == 561)
            {
                GlobalSystemPopup.OpenPopup(true);
                GlobalSystemPopup.SetPopup("Title_Caution", "kInvalidItemID", false);
                return;
            }
            if (msg.error_code == 562)
            {
                GlobalSystemPopup.OpenPopup(true);
                GlobalSystemPopup.SetPopup("Title_Caution", "kCannotEquipItem", false);
                return;
            }

            //아이템 장착한 유저와 크리쳐 삭제
            GSingleton<StorageUser>.instance.itemEquipList.Remove(_itemData.itemId);
            GSingleton<StorageUser>.instance.InvenCreatureItemAsRemove(GSingleton<StorageUser>.instance.lastSelectCreatureNo, _itemData.itemId);

            GSingleton<StorageUser>.instance.gold = msg.server_gold;
            GSingleton<StorageUser>.instance.gem = msg.server_gem;

            ContentsViewBase._topUserInfo.RefreshData(new ItemType[]{ ItemType.Gold, ItemType.Gem });

			// Because the item is no longer in the equip list, RefreshLayout now builds the
			// equippable state before the popup closes.
			RefreshLayout();
			ClosePopup();
		}

        /// <summary>
        /// Whether the book layout is previewing the item at maximum level; ClosePopup resets it to
        /// false.
        /// </summary>
        bool _isCheckMaxLevel = false;
        /// <summary>
        /// Each click flips the book preview between maximum level and level 1, then recomputes the
        /// item's derived data and redraws only the header, without rebuilding the buttons.
        /// </summary>
        void OnBookLayoutLevelupButton()
        {
            SetMaxLevelData(!_isCheckMaxLevel);
            _itemData.UpdateItemData();
            RefreshItemPopupData(_itemData);
        }

        /// <summary>
        /// Writes preview values directly into _itemData. The maximum state uses the table's
        /// maximum level, the highest upgrade tier for the rarity and that level's full experience.
        /// The minimum state uses level 1, tier 0 and no experience. The level and max-level
        /// sprites swap to match, and the transcendence sprite stays hidden in both states.
        /// </summary>
        void SetMaxLevelData(bool isMaxLevel)
        {
            if(isMaxLevel)
            {
                _itemData.level = TableCreatureItem.GetItemMaxLevel(_itemData.tableIndex);
                _itemData.plusLevel = TableCreatureItemUpgrade.GetMaxUpgradeItemTier(_itemData.itemRarity);
                _itemData.curLevelExp = TableCreatureItem.GetExpFromExpTable(_itemData.tableIndex, _itemData.level);
                _bookLayoutLevelSprite.gameObject.SetActive(false);
                _bookLayoutMaxLevelSprite.gameObject.SetActive(true);
                _bookLayoutTranscendenceSprite.gameObject.SetActive(false);
            }
            else 
            {
                _itemData.level = 1;
                _itemData.plusLevel = 0;
                _itemData.curLevelExp = 0;
                _bookLayoutLevelSprite.gameObject.SetActive(true);
                _bookLayoutMaxLevelSprite.gameObject.SetActive(false);
                _bookLayoutTranscendenceSprite.gameObject.SetActive(false);
            }
            _isCheckMaxLevel = isMaxLevel;
        }

        /// <summary>
        /// The name is lowercased and matched as a substring, so "CloseButton" or
        /// "popup_closebutton" both return the cancel button; any other name returns null.
        /// </summary>
        public UIButton GetPopupButton(string buttonName)
        {
            buttonName = buttonName.ToLower();
            if(buttonName.Contains("closebutton"))
            {
                return _cancelButton;
            }
            return null;
        }
	}
}
