/*
 * Lets the player choose grades and rarities for multi-sell. A SelectButton wraps a UI button; its
 * first child sprite shows whether it is checked, and each click toggles that state. At
 * initialization, RaritySelectPopup builds three lists of these buttons: creature grades, item
 * grades and rarities. OpenRairitySelectPopup unchecks every button, stores the sell type and
 * shows either the creature or the item grade row. BtnDone passes the matching grade list,
 * together with the rarity list, to MuiltipleSellView.RarityCheck and then closes.
 */
using System.Collections.Generic;
using UnityEngine;
using static Util;

namespace Creatures
{
    public class SelectButton
    {
        private UIButton _btnSellect;
        private UISprite _sprSelect;

        /// <summary>
        /// Checked state. Select and Reset keep it in step with the indicator sprite.
        /// </summary>
        public bool _isCheck = false;

        /// <summary>
        /// The popup sets only one of these two per button; the other stays NONE.
        /// </summary>
        private SELECT_GRADE _selectGrade = SELECT_GRADE.NONE;
        private SELECT_RAIRITY _selectRairity = SELECT_RAIRITY.NONE;

        public SelectButton(GameObject parent, SELECT_GRADE selectgrade, SELECT_RAIRITY selectrairity)
        {
            _btnSellect = parent.GetComponent<UIButton>();
            
            EventDelegate.Add(_btnSellect.onClick, Select);

            // The first UISprite child is the check mark. It stays hidden until the button is
            // selected.
            _sprSelect = UI.GetUIChildList<UISprite>(parent)[0];

            _sprSelect.enabled = false;

            _selectGrade = selectgrade;
            _selectRairity = selectrairity;

            _isCheck = false;
        }

        public SELECT_GRADE selectGrade
        {
            get { return _selectGrade; }
        }   

        public void Select()
        {
            // Each click flips both the flag and the check mark, so a second click unselects.
            _isCheck = !_isCheck;
            _sprSelect.enabled = _isCheck;
        }

        public void Reset()
        {
            // Unchecks the button whatever its current state.
            _isCheck = false;
            _sprSelect.enabled = _isCheck;
        }
    }

    public class RaritySelectPopup : PopupBase
    {
        private enum Parts
        {
            Title,
            Message,
            CreatureGradeSelect,
            ItemGradeSelect,
            RairitySelect,
            DoneButton,
        }

        private bool _isSelectMaterial = false;
        public bool isSelectMaterial
        {
            set { _isSelectMaterial = value; }
            get { return _isSelectMaterial; }
        }

        private UILabel _labelTitle;
        private UILabel _labelDescription;

        private GameObject _creatureGradeSelectBtnRoot;
        private GameObject _itemGradeSelectBtnRoot;

        private UIButton _btnDone;

        List<SelectButton> _creatureGradeSelectBtnList = new List<SelectButton>();
        List<SelectButton> _itemGradeSelectBtnList = new List<SelectButton>();
        List<SelectButton> _rairitySelectBtnList = new List<SelectButton>();
        
        private SelectType _sellType;

        public override void OnInitialize()
        {
            _labelTitle = GetPart<UILabel>(Parts.Title);
            _labelDescription = GetPart<UILabel>(Parts.Message);

            _creatureGradeSelectBtnRoot = GetPart<GameObject>(Parts.CreatureGradeSelect);
            // Creature grades start at MATERIAL, and the child index equals the enum value, so
            // child order under the root must follow SELECT_GRADE.
            for (SELECT_GRADE i = SELECT_GRADE.MATERIAL; i < SELECT_GRADE.MAX; ++i)
            {
                SelectButton button = new SelectButton(UI.GetUIChildList<GameObject>(_creatureGradeSelectBtnRoot)[(int)i], i, SELECT_RAIRITY.NONE);
                _creatureGradeSelectBtnList.Add(button);
            }

            _itemGradeSelectBtnRoot = GetPart<GameObject>(Parts.ItemGradeSelect);
            // Item grades start at NORMAL, and the child index is the enum value minus one.
            for (SELECT_GRADE i = SELECT_GRADE.NORMAL; i < SELECT_GRADE.MAX; ++i)
            {
                SelectButton button = new SelectButton(UI.GetUIChildList<GameObject>(_itemGradeSelectBtnRoot)[(int)i-1], i, SELECT_RAIRITY.NONE);
                _itemGradeSelectBtnList.Add(button);
            }
            
            var rairityParent = GetPart<GameObject>(Parts.RairitySelect);
            // Rarity buttons use the enum value directly as the child index.
            for (SELECT_RAIRITY i = SELECT_RAIRITY.RAIRITY_1; i < SELECT_RAIRITY.MAX; ++i)
            {
                SelectButton button = new SelectButton(UI.GetUIChildList<GameObject>(rairityParent)[(int)i], SELECT_GRADE.NONE, i);
                _rairitySelectBtnList.Add(button);
            }
            
            _btnDone = GetPart<UIButton>(Parts.DoneButton);
            EventDelegate.Add(_btnDone.onClick, BtnDone);
        }

        public void OpenRairitySelectPopup(bool isIndependent, SelectType selltype)
        {
            // The base popup opens first, then the state is reset and filled in.
            OpenPopup(isIndependent);

            _sellType = selltype;

            // Every button is unchecked on each open, so selections from an earlier sale don't
            // carry over.
            for (int j = 0; j < _creatureGradeSelectBtnList.Count; ++j)
            {
                _creatureGradeSelectBtnList[j].Reset();
            }

            for (int j = 0; j < _itemGradeSelectBtnList.Count; ++j)
            {
                _itemGradeSelectBtnList[j].Reset();
            }

            for (int j = 0; j < _rairitySelectBtnList.Count; ++j)
            {
                _rairitySelectBtnList[j].Reset();
            }

            // Any sell type other than Creature gets the item title and the item grade row. The
            // rarity row's active state is not touched here.
            if (selltype == SelectType.Creature)
            {
                _labelTitle.text = Localization.Get("Title_CreatureSell");

                _creatureGradeSelectBtnRoot.SetActive(true);
                _itemGradeSelectBtnRoot.SetActive(false);                
            }
            else
            {
                _labelTitle.text = Localization.Get("Title_CreatureItemSell");

                _creatureGradeSelectBtnRoot.SetActive(false);
                _itemGradeSelectBtnRoot.SetActive(true);
            }
        }

        public void BtnDone()
        {
            MuiltipleSellView sellView = ContentsViewBase.GetView<MuiltipleSellView>(ViewNo.MultipleSell);

            // The grade list chosen here matches the row shown when the popup was opened.
            if (_sellType == SelectType.Creature)
            {
                sellView.RarityCheck(_creatureGradeSelectBtnList, _rairitySelectBtnList);
            }
            else
            {
                sellView.RarityCheck(_itemGradeSelectBtnList, _rairitySelectBtnList);
            }

            // The popup closes after the sell view has been given the selections.
            ClosePopup();
        }
    }
}
