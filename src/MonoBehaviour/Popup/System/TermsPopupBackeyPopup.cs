/*
 * A confirmation popup whose title and message are set as plain text rather than localization
 * keys. OnInitialize localizes both button captions, centers the done button at world x 0 and
 * hides cancel. SetCancelFunc later moves done to world x 100 and shows cancel, giving a
 * two-button layout. Both buttons' click lists are rebuilt so that any caller callback runs before
 * ClosePopup. In this class only OnInitialize hides cancel again.
 */
using UnityEngine;

namespace Creatures
{
    public class TermsPopupBackeyPopup : PopupBase
    {
        public enum Part
        {
            LabeTitle = 1,
            LabelMessage = 2,
            BtnDone = 3,
        }

        UILabel _labelTitle;
        UILabel _labelMessage;
        UIButton _btnDone;
        /// <summary>
        /// Recorded by SetCancelFunc. This class does not invoke it itself.
        /// </summary>
        EventDelegate.Callback _cancelFunc;

        public EventDelegate.Callback cancelFunc
        {
            set { _cancelFunc = value; }
            get { return _cancelFunc; }
        }

        public override void OnInitialize()
        {
            _labelTitle = GetPart<UILabel>(Part.LabeTitle);
            _labelMessage = GetPart<UILabel>(Part.LabelMessage);
            _btnDone = GetPart<UIButton>(Part.BtnDone);

            // Captions go on the first child UILabel of each button.
            UI.GetUIChildList<UILabel>(_btnDone.gameObject)[0].text = GSingleton<SystemTextLocalize>.instance.GetText("Btn_OK");
            // Sets the world position, not the local position, to x 0 for the one-button layout.
            _btnDone.transform.position = new Vector3(0.0f, _btnDone.transform.position.y, _btnDone.transform.position.z);

            UI.GetUIChildList<UILabel>(_cancelButton.gameObject)[0].text = GSingleton<SystemTextLocalize>.instance.GetText("Btn_Cancel");

            _cancelButton.gameObject.SetActive(false);
        }

        /// <summary>
        /// Text is shown as given, so callers pass already-localized strings.
        /// </summary>
        public void SetPopup(string title, string message)
        {
            _labelTitle.text = title;
            _labelMessage.text = message;
        }

        /// <summary>
        /// The callback is added before ClosePopup. Passing ClosePopup itself or null leaves close
        /// as the only action.
        /// </summary>
        public void SetConfirmationFunc(EventDelegate.Callback func)
        {
            _btnDone.onClick.Clear();

            if (func != ClosePopup && func != null)
                EventDelegate.Add(_btnDone.onClick, func);

            EventDelegate.Add(_btnDone.onClick, ClosePopup);
        }

        public void SetCancelFunc(EventDelegate.Callback func)
        {
            _cancelFunc = func;

            // Shifts done to world x 100 to make room for the cancel button, which is shown here
            // and wired like the done button.
            _btnDone.transform.position = new Vector3(100.0f, _btnDone.transform.position.y, _btnDone.transform.position.z);
            _cancelButton.gameObject.SetActive(true);

            _cancelButton.onClick.Clear();

            if (func != ClosePopup && func != null)
                EventDelegate.Add(_cancelButton.onClick, func);

            EventDelegate.Add(_cancelButton.onClick, ClosePopup);
        }
    }
}
