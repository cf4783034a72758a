/*
 * Sets up a confirmation popup with a done button, a cancel button, a cost display and an optional
 * remaining-gem label. OnInitialize finds the labelled children by the integer keys of
 * Construction and makes both buttons close the popup. Callers then set texts, the cost and
 * callbacks around OpenLastAttackPopup. SetConfirmationFunc and SetCancelFunc rebuild a button's
 * click list so the caller's function runs first and ClosePopup runs last. ClosePopup clears the
 * done button's handlers, so the confirmation function has to be set again for each opening.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Creatures
{
    // Last Attack에서 사용
    public class LastAttackPopup : PopupBase
    {
        #region Enums
        /// <summary>
        /// Each value is the key used to look up a child in contList, starting at 1; LeftGemCount
        /// is the only part allowed to be absent.
        /// </summary>
        public enum Construction
        {
            PopupTitle = 1,
            DescTitle,
            IconDesc,
            DoneButton,
            LeftGemCount,
        }
        #endregion

        #region Variables
        UILabel _popupTitle = null;
        UILabel _descTitle = null;
        UILabel _iconDesc = null; 
        UIButton _doneButton = null;

        UILabel _leftGemCount = null;
        #endregion

        #region Public APIs
        // delegate, init func override
        public override void OnInitialize()
        {
            Dictionary<int, GameObject> contList = new Dictionary<int, GameObject>();
            UI.GetUIChildList<GameObject>(contList, gameObject);

            // The Dictionary indexer throws KeyNotFoundException when a key is missing, so the
            // first four parts must exist under the popup.
            _popupTitle = contList[(int)Construction.PopupTitle].GetComponent<UILabel>();
            _descTitle = contList[(int)Construction.DescTitle].GetComponent<UILabel>();
            _iconDesc = contList[(int)Construction.IconDesc].GetComponent<UILabel>();
            _doneButton = contList[(int)Construction.DoneButton].GetComponent<UIButton>();

            // Until SetConfirmationFunc or SetCancelFunc replaces these handlers, either button
            // only closes the popup.
            EventDelegate.Add(_doneButton.onClick, ClosePopup);
            EventDelegate.Add(_cancelButton.onClick, ClosePopup);

            if (contList.ContainsKey((int)Construction.LeftGemCount))
            {
                _leftGemCount = contList[(int)Construction.LeftGemCount].GetComponent<UILabel>();
            }
        }

        public void EnableConfirmButton(bool isEnable)
        {
            // Only switches the button's interactivity; the handlers already on onClick are kept.
            _doneButton.isEnabled = isEnable;
        }

        // open close, refresh
        public void OpenLastAttackPopup()
        {
            OpenPopup(false);

            // Opening returns the done button to its plain text label and hides _costValue, so
            // SetCostValue has to be called after this, not before, or its effect is undone.
            var labels = UI.GetUIChildList<UILabel>(_doneButton.gameObject);
            labels[0].gameObject.SetActive(true);//비용표시 텍스트 On

            if (null != _costValue)
            {
                _costValue.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Does nothing when _costValue is null; otherwise hides the button's first label and shows
        /// the number with an icon, e.g. value 300 and ItemType.Gem show "300" with the sprite name
        /// returned for Gem.
        /// </summary>
        public void SetCostValue(int value, ItemType itemType = ItemType.Gold)
        {
            if (null != _costValue)
            {
                var labels = UI.GetUIChildList<UILabel>(_doneButton.gameObject);
                labels[0].gameObject.SetActive(false);//비용표시 텍스트 Off

                _costValue.gameObject.SetActive(true);
                _costValue.text = value.ToString();

                var costGem = UI.GetUIChildList<UISprite>(_costValue.gameObject);
                costGem[0].spriteName = Util.GameContents.GetItemTypeSpriteName(itemType);
            }
        }

        // value set
        public void SetLeftGemCount( int value)
        {
            if (null != _leftGemCount)
            {
                // Fills the localized text with value as its argument, e.g. value 5 is formatted
                // into "Cont_RemainGem"; silently skipped when the prefab has no LeftGemCount
                // part.
                _leftGemCount.text = Util.Localize.GetLocalizeText("Cont_RemainGem", value);
            }
        }

        public void SetPopupTitleKey(string key)
        {
            // A null or empty key leaves the current title text as it is.
            if (false == string.IsNullOrEmpty(key))
            {
                _popupTitle.text = Localization.Get(key);
            }
        }

        public void SetIconDescTitleKey(string key, params object[] args)
        {
            // The formatted text goes into the DescTitle label, not the IconDesc label.
            Util.Text.SetLocalizeFormat(_descTitle, key, args);
        }
        #endregion


        #region Private Logic
        public override void ClosePopup()
        {
            // The null check lets ClosePopup run even when OnInitialize has not assigned the
            // button.
            if (null != _doneButton)
            {
                _doneButton.onClick.Clear();
            }
            base.ClosePopup();
        }

        public virtual void SetConfirmationFunc(EventDelegate.Callback func)
        {
            // 기본 함수를 누르면 꺼지는 이벤트로 돌아간 후 새로운 함수 추가
            _doneButton.onClick.Clear();
            // Delegate equality compares target and method, so passing this popup's own
            // ClosePopup, or null, adds nothing extra and the button ends with ClosePopup alone.
            if (func != new EventDelegate.Callback(ClosePopup) && func != null)
            {
                EventDelegate.Add(_doneButton.onClick, func);
            }
            EventDelegate.Add(_doneButton.onClick, ClosePopup);
        }

        public virtual void SetCancelFunc(EventDelegate.Callback func)
        {
            // ClosePopup does not clear the cancel button, so the handlers set here stay in place
            // across later openings.
            _cancelButton.onClick.Clear();
            if (func != new EventDelegate.Callback(ClosePopup) && func != null)
            {
                EventDelegate.Add(_cancelButton.onClick, func);
            }
            EventDelegate.Add(_cancelButton.onClick, ClosePopup);
        }

        public void SetOkBtnName(string name)
        {
            // Looks only for a child with this exact name; if the child or its UILabel is missing,
            // the label keeps its current text.
            Transform doneButton = this._doneButton.transform.FindChild("txt_DoneButton");

            if (null != doneButton)
            {
                UILabel doneLabel = doneButton.GetComponent<UILabel>();

                if (null != doneLabel)
                {
                    doneLabel.text = name;
                }
            }
        }

        public void SetCancelBtnName(string name)
        {
            // The child name is matched with this exact spelling; a missing child or label leaves
            // the text unchanged.
            Transform cancelButton = this._cancelButton.transform.FindChild("txt_CancleButton");

            if (null != cancelButton)
            {
                UILabel doneLabel = cancelButton.GetComponent<UILabel>();

                if (null != doneLabel)
                {
                    doneLabel.text = name;
                }
            }
        }
        #endregion
    }
}
