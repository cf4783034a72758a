using UnityEngine;

namespace Creatures
{
    /// <summary>
    /// 장비의 작은 포트레이트 (IconPortrait 의 장비판). 프리팹 "UI/ItemPortrait".
    /// </summary>
    public sealed class ItemPortrait : ItemPortraitBase
    {
        /// <summary>
        /// 각 Parts 의 번호 (1 초상화, 7 선택 표시는 ItemPortraitBase)
        /// </summary>
        public enum Parts
        {
            Type = 2,
            RarityFg = 3,
            Level = 4,
            RarityStar = 5,
            StateLabelImage = 6,
            Reinforce = 8,
            NewItem = 9,
            MaxLevelItem = 10,
            LockIcon = 11,
            DisabledSprite = 17,
            RarityBg = 19,
        }

        private bool _isMaxLevelIcon = false;

        private UILabel _level;
        private UISprite _type;
        private UISprite _rarityFg;
        private UISprite _rarity;
        private UISprite _rarityBg;
        private UISprite _stateLabelImage;
        private UILabel _reinforce;
        private GameObject _newEffect;
        private GameObject _maxLevelIcon;
        private GameObject _lockIcon;
        private UISprite _disabledSprite;

        public bool isMaxLevelIcon
        {
            get { return _isMaxLevelIcon; }
            set { _isMaxLevelIcon = value; }
        }

        /// <summary> 레벨 라벨 </summary>
        public UILabel level
        {
            get
            {
                InitSlot();
                return _level;
            }
        }

        private void Awake()
        {
            InitSlot();
        }

        public override void InitSlot()
        {
            if (_isInitialize)
            {
                return;
            }
            base.InitSlot();

            _level = UI.GetPart<UILabel>(_parts, (int)Parts.Level);
            _type = UI.GetPart<UISprite>(_parts, (int)Parts.Type);
            _rarityFg = UI.GetPart<UISprite>(_parts, (int)Parts.RarityFg);
            _rarity = UI.GetPart<UISprite>(_parts, (int)Parts.RarityStar);
            _rarityBg = UI.GetPart<UISprite>(_parts, (int)Parts.RarityBg);
            _stateLabelImage = UI.GetPart<UISprite>(_parts, (int)Parts.StateLabelImage);
            _reinforce = UI.GetPart<UILabel>(_parts, (int)Parts.Reinforce);
            _newEffect = UI.GetPart<GameObject>(_parts, (int)Parts.NewItem);
            _maxLevelIcon = UI.GetPart<GameObject>(_parts, (int)Parts.MaxLevelItem);
            _lockIcon = UI.GetPart<GameObject>(_parts, (int)Parts.LockIcon);
            _disabledSprite = UI.GetPart<UISprite>(_parts, (int)Parts.DisabledSprite);

            ResetSlot();
        }

        /// <summary>
        /// 빈 칸의 모습
        /// </summary>
        protected override void OnResetSlot()
        {
            SelectSlot(false);

            if (null != _slotSprite)
            {
                Util.ATLAS.ChangeAtlasWithSprite(_slotSprite, "ItemPortraitAtlas_01", "img_contents_portrait_empty");
            }
            if (null != _level)
            {
                _level.text = string.Empty;
            }
            if (null != _reinforce)
            {
                _reinforce.text = string.Empty;
            }

            Show(_level, false);
            Show(_type, false);
            Show(_rarityFg, false);
            Show(_rarity, false);
            Show(_rarityBg, false);
            Show(_stateLabelImage, false);
            Show(_reinforce, false);
            Show(_newEffect, false);
            Show(_maxLevelIcon, false);
            Show(_lockIcon, false);
            Show(_disabledSprite, false);
        }

        protected override void OnSetItemPortrait(ItemData data)
        {
            int tableIndex = data.tableIndex;
            int gradeType = (int)TableCreatureItem.GetItemGradeType(tableIndex);

            if (null != _slotSprite)
            {
                Util.ATLAS.ChangeAtlasWithSprite(_slotSprite, TableCreatureItem.GetItemPotraitAtlasName(tableIndex), TableCreatureItem.GetItemPotraitName(tableIndex));
            }

            if (null != _type)
            {
                _type.spriteName = Util.GameContents.GetItemTypeImgNameForPortrait(data.type.ToString().ToLower());
            }
            if (null != _rarity)
            {
                _rarity.spriteName = Util.GameContents.GetFixedStarImgNameForPortrait(TableCreatureItem.GetItemRarity(tableIndex));
            }
            if (null != _rarityFg)
            {
                _rarityFg.spriteName = Util.GameContents.GetEdgeImgNameForPortrait(gradeType);
            }
            if (null != _rarityBg)
            {
                _rarityBg.spriteName = Util.GameContents.GetBackgroundImgNameForPortrait(gradeType);
            }
            Show(_type, true);
            Show(_rarity, true);
            Show(_rarityFg, true);
            Show(_rarityBg, true);
            Show(_disabledSprite, false);

            if (null != _level)
            {
                if (data.level <= 0)
                {
                    _level.gameObject.SetActive(false);
                }
                else
                {
                    _level.gameObject.SetActive(true);
                    if (data.level >= TableCreatureItem.GetItemMaxLevel(tableIndex))
                    {
                        _level.text = Localization.Get("Max");
                        _level.color = UIDirectionHandler.GetPortraitMaxLevelColor();
                    }
                    else
                    {
                        _level.text = data.level.ToString();
                        _level.color = UIDirectionHandler.GetPortraitLevelColor();
                    }
                }
            }

            if (null != _reinforce)
            {
                _reinforce.text = (0 < data.plusLevel) ? data.plusLevel.ToString() : string.Empty;
                _reinforce.gameObject.SetActive(0 < data.plusLevel);
            }

            Show(_lockIcon, data.isLock);
        }

        protected override void OnChangeState(PortraitState newState)
        {
            if (null == _stateLabelImage)
            {
                return;
            }

            switch (newState)
            {
                case PortraitState.Equipped:
                    _stateLabelImage.gameObject.SetActive(true);
                    _stateLabelImage.spriteName = "img_contents_portrait_equip";
                    break;
                case PortraitState.Checked:
                    _stateLabelImage.gameObject.SetActive(true);
                    _stateLabelImage.spriteName = "img_contents_portrait_check";
                    break;
                case PortraitState.Upgrade:
                    _stateLabelImage.gameObject.SetActive(true);
                    _stateLabelImage.spriteName = "img_contents_portrait_request";
                    break;
                default:
                    _stateLabelImage.gameObject.SetActive(false);
                    break;
            }
        }

        /// <summary>
        /// 장비 기본 정보로 포트레이트를 보인다.
        /// </summary>
        public ItemData SetPortraitFromTableIndex(int tableIndex, int level = -1, int exp = 0, int abilityIndex = 0, int plusLevel = 0, int plusBonusRate = 0)
        {
            return SetPortraitFromTableIndex(tableIndex, false, level, exp, abilityIndex, plusLevel, plusBonusRate);
        }

        /// <summary>
        /// 장비 기본 정보로 포트레이트를 보이고, 누르면 장비 팝업을 연다.
        /// </summary>
        public ItemData SetPortraitFromTableIndex(int tableIndex, bool isSetItemPopupOpen, int level = -1, int exp = 0, int abilityIndex = 0, int plusLevel = 0, int plusBonusRate = 0)
        {
            if (1 > tableIndex)
            {
                SetItemPortrait(null);
                SetSlotCallFunc(null);
                return null;
            }

            ItemData item = new ItemData(-1, tableIndex, level, exp, abilityIndex, plusLevel, plusBonusRate);
            SetPortraitFromItemData(item, isSetItemPopupOpen, ItemPopupStyle.INFO, ITEMPOPUP_SIMPLEINFO_TYPE.INFO);
            return item;
        }

        /// <summary>
        /// 장비 데이터로 포트레이트를 보이고, isSetItemPopupOpen 이면 누를 때 장비 팝업을 연다.
        /// </summary>
        public void SetPortraitFromItemData(ItemData data, bool isSetItemPopupOpen, ItemPopupStyle style, ITEMPOPUP_SIMPLEINFO_TYPE type)
        {
            SetItemPortrait(data);

            SetSlotCallFunc(null);
            if (isSetItemPopupOpen && null != data)
            {
                EventDelegate ed = new EventDelegate(this, "OpenItemPopup");
                ed.parameters[0].value = data;
                ed.parameters[1].value = style;
                ed.parameters[2].value = type;
                SetSlotCallFunc(ed);
            }
        }

        public void EnablePortrait(bool isEnable)
        {
            SelectSlot(false);
            Show(_disabledSprite, !isEnable);
        }

        public void EnableLevel(bool isEnable)
        {
            Show(_level, isEnable);
        }

        public void EnableMaxLevelIcon(bool isEnable)
        {
            Show(_maxLevelIcon, isEnable);
        }

        public void EnableNewIcon(bool isEnable)
        {
            Show(_newEffect, isEnable);
        }

        private void OpenItemPopup(ItemData data, ItemPopupStyle style, ITEMPOPUP_SIMPLEINFO_TYPE type)
        {
            var popup = (ItemPopup)PopupBase.GetPopup(PopupUINo.ItemPopup);
            popup.OpenPopup(data, true, style, type);
        }

        private static void Show(Component part, bool isShow)
        {
            if (null != part)
            {
                part.gameObject.SetActive(isShow);
            }
        }

        private static void Show(GameObject part, bool isShow)
        {
            if (null != part)
            {
                part.SetActive(isShow);
            }
        }
    }
}
