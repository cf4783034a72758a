/*
 * A localized message popup with a title, a message and a done button, plus the cancel button
 * inherited from PopupBase. On initialize and on every open, the done button's click list is
 * rebuilt so it closes the popup, optionally running a caller callback first. When cancel is
 * hidden the done button is centered at local x 0. Its starting x is remembered so that ClosePopup
 * and EnableCancelButton can put it back. SetCostValue replaces the done button's text with a cost
 * figure and item icon, and SetPopup shows the text again.
 */
using UnityEngine;

namespace Creatures
{
    public class SystemTextPopup : PopupBase
    {
        public enum Parts
        {
            Title        = 1,
            Message      = 2,
            DoneButton   = 3,
            Cancel       = 99,		// Cancel button
        }

        UILabel _titleLabel;
        UILabel _messageLabel;

        UIButton _doneButton;
        /// <summary>
        /// Local x of the done button captured in OnInitialize. It is restored when cancel is shown
        /// or the popup closes.
        /// </summary>
        float _doneOriginPosX;
        /// <summary>
        /// Stored by SetCancelFunc and exposed through cancelFunc. This class does not invoke it
        /// itself.
        /// </summary>
        EventDelegate.Callback _cancelFunc;

        public EventDelegate.Callback cancelFunc
        {
            set { _cancelFunc = value; }
            get { return _cancelFunc; }
        }

        /// <summary>
        /// The button component is toggled and its visual state is forced at once, so a disabled
        /// button also looks disabled.
        /// </summary>
        public void EnableDoneButton(bool isEnable)
        {
            if (isEnable == false)
            {
                _doneButton.enabled = false;
                _doneButton.SetState(UIButtonColor.State.Disabled, true);
            }
            else
            {
                _doneButton.enabled = true;
                _doneButton.SetState(UIButtonColor.State.Normal, true);
            }
        }

        public override void OnInitialize()
        {
            _titleLabel = GetPart<UILabel>(Parts.Title);
            _messageLabel = GetPart<UILabel>(Parts.Message);

            _doneButton = GetPart<UIButton>(Parts.DoneButton);
            // Captured before any EnableCancelButton call can move the button.
            _doneOriginPosX = _doneButton.transform.localPosition.x;

            SetConfirmationFunc(ClosePopup);
        }

        public override void OpenPopup(bool isIndependent = false)
        {
            base.OpenPopup(isIndependent);

            // Resets the done action on each open, so a callback from an earlier showing does not
            // carry over. Callers must set their own callback after OpenPopup.
            SetConfirmationFunc(ClosePopup);
        }

        public override void ClosePopup()
        {
            // If OnInitialize has not assigned the button yet, this returns before base.ClosePopup
            // runs.
            if (null == _doneButton)
                return;

            var position = _doneButton.transform.localPosition;
            _doneButton.transform.localPosition = new Vector3(_doneOriginPosX, position.y, position.z);

            base.ClosePopup();
        }

        /// <summary>
        /// The caller's callback is added ahead of ClosePopup. Passing ClosePopup itself or null
        /// leaves close as the only action, so close is not added twice.
        /// </summary>
        public virtual void SetConfirmationFunc(EventDelegate.Callback func)
        {
            _doneButton.onClick.Clear();

            if (func != ClosePopup && func != null)
                EventDelegate.Add(_doneButton.onClick, func);

            EventDelegate.Add(_doneButton.onClick, ClosePopup);
        }

        /// <summary>
        /// Works like SetConfirmationFunc for the inherited cancel button, and also records the
        /// callback in _cancelFunc.
        /// </summary>
        public virtual void SetCancelFunc(EventDelegate.Callback func)
        {
            _cancelFunc = func;
            _cancelButton.onClick.Clear();

            if (func != ClosePopup && func != null)
                EventDelegate.Add(_cancelButton.onClick, func);

            EventDelegate.Add(_cancelButton.onClick, ClosePopup);
        }

        /// <summary>
        /// Both arguments are localization keys. A null or empty key leaves the current label text
        /// in place.
        /// </summary>
        public void SetPopup(string titleKey, string messageKey, bool isCancel = true)
        {
            if (!string.IsNullOrEmpty(titleKey))
            {
                _titleLabel.text = GSingleton<SystemTextLocalize>.instance.GetText(titleKey);
            }

            if (!string.IsNullOrEmpty(messageKey))
            {
                _messageLabel.text = GSingleton<SystemTextLocalize>.instance.GetText(messageKey);
            }

            EnableCancelButton(isCancel);
            // Shows the done button's first child label again, which SetCostValue hides.
            UI.GetUIChildList<UILabel>(_doneButton.gameObject)[0].gameObject.SetActive(true);
        }

        /// <summary>
        /// Does nothing when the inherited _costValue label is absent. Otherwise it hides the
        /// button text and shows the amount with the sprite for the item type, gold by default.
        /// </summary>
        public void SetCostValue(int value , ItemType itemType = ItemType.Gold)
        {
            if (null != _costValue)
            {
                UI.GetUIChildList<UILabel>(_doneButton.gameObject)[0].gameObject.SetActive(false);
                _costValue.gameObject.SetActive(true);

                _costValue.text = value.ToString();
                UI.GetUIChildList<UISprite>(_costValue.gameObject)[0].spriteName = Util.GameContents.GetItemTypeSpriteName(itemType);
            }
        }

        public void EnableCancelButton(bool isCancel)
        {
            if (_cancelButton != null)
                _cancelButton.gameObject.SetActive(isCancel);

            // The done button is moved even when there is no cancel button to hide.
            if (!isCancel)
            {
                var position = _doneButton.transform.localPosition;
                _doneButton.transform.localPosition = new Vector3(0.0f, position.y, position.z);
            }
            else
            {
                var position = _doneButton.transform.localPosition;
                _doneButton.transform.localPosition = new Vector3(_doneOriginPosX, position.y, position.z);
            }
        }

        public UIButton GetDoneButton()
        {
            return _doneButton;
        }
    }
}
