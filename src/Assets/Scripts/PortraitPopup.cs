/*
 * Confirmation popup with a title, a message, an optional sender label and a row of portrait slots
 * built from the Portrait part's children. OpenPopup clears and hides every slot and resets the
 * done callback. Callers then set labels and an optional cost, and fill slots by index; each fill
 * turns its slot on and calls RefreshPortrait. The done button always ends by closing. It is
 * centered when there is no cancel button, and its x is restored on the next labelled open or on
 * close.
 */
namespace Creatures
{
    public class PortraitPopup : PopupBase
    {
        /// <summary>
        /// Background and From are optional and fetched only when present in _parts.
        /// </summary>
        enum Parts
        {
            Background = 0,

            PopupTitle = 1,
            PopupMessage = 2,

            Portrait = 3,

            DoneButton = 4,

            From = 5,
        }

        private UISprite _background;
        private UILabel _titleLabel;
        private UILabel _messageLabel;
        private UILabel _fromLabel;
        private UIButton _doneButton;
        /// <summary>
        /// Done button x from the prefab, restored by SetPopupLabel and ClosePopup after the button
        /// has been centered.
        /// </summary>
        private float _doneOriginPosX;

        /// <summary>
        /// Child objects keyed by part id, filled in OnInitialize; only checked here for the
        /// optional parts.
        /// </summary>
        private System.Collections.Generic.Dictionary<int, UnityEngine.GameObject> _parts = new System.Collections.Generic.Dictionary<int, UnityEngine.GameObject>();

        /// <summary>
        /// One wrapper per child of the Portrait part. slotNumber indexes this list, so it must be
        /// below its count or the indexer throws.
        /// </summary>
        System.Collections.Generic.List<ParentPortraitUI> _parentPortraits = new System.Collections.Generic.List<ParentPortraitUI>();

        public UIButton doneButton
        {
            get { return _doneButton; }
        }

        public override void OnInitialize()
        {
            UI.GetUIChildList<UnityEngine.GameObject>(_parts, gameObject);

            _titleLabel = GetPart<UILabel>(Parts.PopupTitle);
            _messageLabel = GetPart<UILabel>(Parts.PopupMessage);

            if (_parts.ContainsKey((int)Parts.Background))
            {
                _background = GetPart<UISprite>(Parts.Background);
            }

            if(_parts.ContainsKey((int)Parts.From))
            {
                _fromLabel = GetPart<UILabel>(Parts.From);
            }

            System.Collections.Generic.Dictionary<int, UnityEngine.GameObject> PortraitList = UI.GetUIChildList<UnityEngine.GameObject>(GetPart<UnityEngine.GameObject>(Parts.Portrait));

            foreach (UnityEngine.GameObject portrait in PortraitList.Values)
            {
                _parentPortraits.Add(new ParentPortraitUI(portrait));
            }

            _doneButton = GetPart<UIButton>(Parts.DoneButton);
            _doneOriginPosX = _doneButton.transform.localPosition.x;
        }

        public override void OpenPopup(bool isIndependent)
        {
            base.OpenPopup(isIndependent);

            // Drops any callback left from the previous use.
            SetConfirmationFunc(null);

            for (int i = 0; i < _parentPortraits.Count; ++i)
            {
                _parentPortraits[i].RemovePortrait();
                _parentPortraits[i]._parent.SetActive(false);
            }
        }

        public void RefreshPortrait(int portraitCount = 1, bool isBackgroundSizeSetting = false)
        {
            // Grows 80 for each full five portraits, by integer division: counts 0 to 4 give 360,
            // 5 gives 440, 12 gives 520.
            if (isBackgroundSizeSetting && null != _background)
                _background.height = 360 + (80 * (portraitCount / 5));

            // Enables the UIGrid on the Portrait part, if it has one, after each slot change.
            if (null != GetPart<UIGrid>(Parts.Portrait))
                GetPart<UIGrid>(Parts.Portrait).enabled = true;
        }

        public virtual void SetConfirmationFunc(EventDelegate.Callback func)
        {
            // func is added only when non-null and not this popup's ClosePopup, so closing isn't
            // registered twice. base.ClosePopup always goes last, binding PopupBase's
            // implementation rather than this override.
            _doneButton.onClick.Clear();
            if (func != ClosePopup )
            {
                if(func != null)
                    EventDelegate.Add(_doneButton.onClick, func);
            }
            EventDelegate.Add(_doneButton.onClick, base.ClosePopup);
        }

        public void SetPopupLabel(string title, string message, string from = "", bool isCancel = true)
        {
            _titleLabel.text = Localization.Get(title);
            _messageLabel.text = Localization.Get(message);
            if(null !=_fromLabel)
                _fromLabel.text = Localization.Get(from);

           // Without a cancel button the done button moves to x = 0; with one it returns to the
           // saved x.
           _cancelButton.gameObject.SetActive(isCancel);

            if(isCancel == false)
            {
                UnityEngine.Vector3 temp = _doneButton.transform.localPosition;
                _doneButton.transform.localPosition = new UnityEngine.Vector3(0, temp.y, temp.z);                
            }
            else
            {
                UnityEngine.Vector3 temp = _doneButton.transform.localPosition;
                _doneButton.transform.localPosition = new UnityEngine.Vector3(_doneOriginPosX, temp.y, temp.z);                
            }

            // Shows the done label and hides the cost; SetCostValue does the reverse, so it must
            // come after this call.
            UI.GetUIChildList<UILabel>(_doneButton.gameObject)[(int)ChildParts.Label].gameObject.SetActive(true);
            if (null != _costValue)
                _costValue.gameObject.SetActive(false);
        }

        /// <summary>
        /// Does nothing without a cost label. Otherwise the done label is hidden and the cost is
        /// shown with thousands separators and the item type's currency sprite.
        /// </summary>
        public void SetCostValue(int cost, ItemType itemType = ItemType.Gold)
        {
            if (null != _costValue)
            {
                UI.GetUIChildList<UILabel>(_doneButton.gameObject)[(int)ChildParts.Label].gameObject.SetActive(false);
                _costValue.gameObject.SetActive(true);
                _costValue.text = UI.AddThousandComma(cost);
                UI.GetUIChildList<UISprite>(_costValue.gameObject)[(int)ChildParts.Currency].spriteName = Util.GameContents.GetItemTypeSpriteName(itemType);
            }
        }

        public void SetSlotFromSprite(ItemType itemtype, int value, int slotNumber = 0, bool isBackgroundSizeSetting = false)
        {
            _parentPortraits[slotNumber]._parent.SetActive(true);

            // Ticket types pass value where the table-based setters pass a table index, with 1
            // after it. Other types pass -1 there and value in the next argument.
            switch (itemtype)
            {
                case ItemType.SelectTicketCreature:
                case ItemType.SelectTicketItem:
                case ItemType.GachaTicket:
                case ItemType.ItemGachaTicket:
                    _parentPortraits[slotNumber].SetPortrait(itemtype, value, 1, PORTRAIT_RECEIVE_TYPE.CANNOT_RECEIVE, gameObject.layer, true);
                    break;
                default:            
                    _parentPortraits[slotNumber].SetPortrait(itemtype, -1, value, PORTRAIT_RECEIVE_TYPE.CANNOT_RECEIVE, gameObject.layer, true);
                    break;
            }

            // slotNumber is passed as the count, so with the flag set, slot 5 sizes the background
            // to 440.
            RefreshPortrait(slotNumber, isBackgroundSizeSetting);
        }

        public void SetPortraitFromMyCreature(int creatureNo, int slotNumber = 0)
        {
            _parentPortraits[slotNumber]._parent.SetActive(true);

            // Uses the user's own creature number, through SetNoPortrait, instead of a table
            // index.
            _parentPortraits[slotNumber].SetNoPortrait(ItemType.Creature , creatureNo, PORTRAIT_RECEIVE_TYPE.CANNOT_RECEIVE, gameObject.layer);

            RefreshPortrait(slotNumber);
        }

        public void SetPortraitFromTable(int creatureTableIndex, int slotNumber = 0, bool isBackgroundSizeSetting = false)
        {
            _parentPortraits[slotNumber]._parent.SetActive(true);

            _parentPortraits[slotNumber].SetPortrait(ItemType.Creature, creatureTableIndex, -1, PORTRAIT_RECEIVE_TYPE.CANNOT_RECEIVE, gameObject.layer, true);

            RefreshPortrait(slotNumber, isBackgroundSizeSetting);
        }

        public void SetPortraitFromMyItem(int itemNo, int slotNumber)
        {
            _parentPortraits[slotNumber]._parent.SetActive(true);

            _parentPortraits[slotNumber].SetNoPortrait(ItemType.CreatureItem, itemNo, PORTRAIT_RECEIVE_TYPE.CANNOT_RECEIVE, gameObject.layer);

            RefreshPortrait(slotNumber);
        }

        public void SetPortraitFromTableItem(int itemTableIndex, int slotNumber = 0, bool isBackgroundSizeSetting = false)
        {
            _parentPortraits[slotNumber]._parent.SetActive(true);

            _parentPortraits[slotNumber].SetPortrait(ItemType.CreatureItem, itemTableIndex, -1, PORTRAIT_RECEIVE_TYPE.CANNOT_RECEIVE, gameObject.layer, true);

            RefreshPortrait(slotNumber, isBackgroundSizeSetting);
        }

        public override void ClosePopup()
        {
            // Unity's overloaded equality makes this true once the component is destroyed,
            // skipping the teardown.
            if (null == this)
                return;

            // Clears every slot and restores the done button's x before the base close.
            for (int i = 0; i < _parentPortraits.Count; ++i)
            {
                _parentPortraits[i].RemovePortrait();
                _parentPortraits[i]._parent.SetActive(false);
            }

            UnityEngine.Vector3 temp = _doneButton.transform.localPosition;
            _doneButton.transform.localPosition = new UnityEngine.Vector3(_doneOriginPosX, temp.y, temp.z);

            base.ClosePopup();
        }

        public UIButton GetDoneButton()
        {
            return _doneButton;
        }
    }
}
