/*
 * A consent popup with two checkbox buttons, one for the service terms and one for the personal
 * data terms. Each has an info button that opens the terms text in a web view, and there is an
 * agree button. _agreeCount counts the ticked boxes, and the agree button is enabled only when it
 * reaches 2. Agreeing saves the consent flag to account data, activates the sibling
 * PatchDownloadController and closes the popup. Any other close through ClosePopup resets the
 * ticks and opens a quit-game confirmation. The web view and agree paths call base.ClosePopup
 * directly, which skips that confirmation and keeps the ticks while the web view is open.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Creatures
{
    public class TermsPopup : PopupBase
    {
        /// <summary>
        /// Keys into the dictionary that UI.GetUIChildList fills from each checkbox button. The
        /// tick sprite is expected at 0 and the info button at 1.
        /// </summary>
        public enum ChildParts
        {
            SPR_CHECKBOX,
            BTN_INFO,
            Count
        }

        public enum Parts
        {
            BTN_SERVICE,    // 서비스 이용 약관
            BTN_PERSONAL,   // 개인정보 수집 및 이용약관
            BTN_AGREE       // 전체 동의하기
        }

        WebViewPopup _webviewPopup;

        UIButton _btnAgreeService;
        UISprite _sprCheckAgreeService;

        UIButton _btn_AgreeServiceWebView;

        UIButton _btnAgreePersonal;
        UISprite _sprCheckAgreePersonal;

        UIButton _btn_AgreePersonalWebView;

        UIButton _btnAgree;
        UIButton _btnRefuse;

        /// <summary>
        /// Ticked boxes, between 0 and 2. It starts at 0 to match the unticked sprites and is reset
        /// in ClosePopup.
        /// </summary>
        int _agreeCount = 0;

        /// <summary>
        /// While true, checkbox and web view clicks are ignored. This class does not assign it
        /// beyond its initial false.
        /// </summary>
        public bool _isClickAgree = false;

        public EventDelegate.Callback _callBackAgree;

        /// <summary>
        /// Sibling object that is activated once the user agrees.
        /// </summary>
        GameObject _patchdownloadController;

        TermsPopupBackeyPopup _termsPopupBackeyPopup;

        private UILabel _titleLabel;
        private UILabel _agreeServiceLabel;
        private UILabel _agreePersonalLabel;
        private UILabel _agreeServiceShowDetailLabel;
        private UILabel _agreePersionalShowDetailLabel;
        private UILabel _btnAgreeLabel;
        private UILabel _btnRefuseLabel;

        public override void OnInitialize()
        {
            // OnInitialize requires the WebViewPopup and TermsPopupBackeyPopup children under this
            // root, because their FindChild results are used directly.
            GameObject unitRoot = GameObject.Find("UI Root");

            _webviewPopup = unitRoot.transform.FindChild("WebViewPopup").GetComponent<WebViewPopup>();

            // One dictionary is reused for both checkbox buttons and cleared in between.
            Dictionary< int, GameObject> temp = new Dictionary<int, GameObject>();

            _termsPopupBackeyPopup = unitRoot.transform.FindChild("TermsPopupBackeyPopup").GetComponent<TermsPopupBackeyPopup>();

            _btnAgreeService = GetPart<UIButton>(Parts.BTN_SERVICE);
            EventDelegate.Add(_btnAgreeService.onClick, OnClickBtn_AgreeService);

            UI.GetUIChildList< GameObject>(temp, _btnAgreeService.gameObject);

            // Children are wired only when exactly two are found. Otherwise the tick sprite stays
            // null, that box's click handler returns at once, and the count cannot reach 2 through
            // it.
            if (temp.Count == 2)
            {
                _sprCheckAgreeService = temp[(int)ChildParts.SPR_CHECKBOX].gameObject.GetComponent<UISprite>();
                if (_sprCheckAgreeService != null)
                {
                    _sprCheckAgreeService.enabled = false;
                }

                _btn_AgreeServiceWebView = temp[(int)ChildParts.BTN_INFO].gameObject.GetComponent<UIButton>();
                if (_btn_AgreeServiceWebView != null)
                {
                    EventDelegate.Add(_btn_AgreeServiceWebView.onClick, OnClickBtn_AgreeServiceWebView);
                }
            }

            _btnAgreePersonal = GetPart<UIButton>(Parts.BTN_PERSONAL);
            EventDelegate.Add(_btnAgreePersonal.onClick, OnClickBtn_AgreePersonal);

            // Clearing keeps the service button's children from mixing with the personal button's.
            temp.Clear();
            UI.GetUIChildList<GameObject>(temp, _btnAgreePersonal.gameObject);

            if (temp.Count == 2)
            {
                _sprCheckAgreePersonal = temp[(int)ChildParts.SPR_CHECKBOX].gameObject.GetComponent<UISprite>();
                if (_sprCheckAgreePersonal != null)
                {
                    _sprCheckAgreePersonal.enabled = false;
                }

                _btn_AgreePersonalWebView = temp[(int)ChildParts.BTN_INFO].gameObject.GetComponent<UIButton>();
                if (_btn_AgreePersonalWebView != null)
                {
                    EventDelegate.Add(_btn_AgreePersonalWebView.onClick, OnClickBtn_AgreePersonalWebView);
                }
            }

            
            _btnAgree = GetPart<UIButton>(Parts.BTN_AGREE);
            EventDelegate.Add(_btnAgree.onClick, OnClickBtn_Agree);
            // The agree button starts disabled until both boxes are ticked.
            _btnAgree.isEnabled = false;
            _btnAgree.SetState(UIButtonColor.State.Disabled, true); ;

            // The controller must sit under this popup's parent, since .gameObject is read from
            // the FindChild result.
            if (_patchdownloadController == null)
            {
                _patchdownloadController = this.transform.parent.FindChild("PatchDownloadController").gameObject;
            }

            // Each block below localizes one label found by the child name "Label_01" and skips it
            // if the child is missing.
            Transform tf = null;
            Transform background = this.transform.FindChild("Background");
            if (background != null)
            {
                tf = background.FindChild("Label_01");
                if (tf != null)
                {
                    _titleLabel = background.FindChild("Label_01").GetComponent<UILabel>();
                    if (_titleLabel != null)
                        _titleLabel.text = GSingleton<SystemTextLocalize>.instance.GetText("Title_ForPlayAgreement");
                }
            }

            if (_btnAgreeService != null)
            {
                tf = _btnAgreeService.transform.FindChild("Label_01");
                if (tf != null)
                {
                    _agreeServiceLabel = tf.GetComponent<UILabel>();
                    if (_agreeServiceLabel != null)
                        _agreeServiceLabel.text = GSingleton<SystemTextLocalize>.instance.GetText("Cont_ServiceAccessPolicy");
                }
            }

            if (_btnAgreePersonal != null)
            {
                tf = _btnAgreePersonal.transform.FindChild("Label_01");
                if (tf != null)
                {
                    _agreePersonalLabel = tf.GetComponent<UILabel>();
                    if (_agreePersonalLabel != null)
                        _agreePersonalLabel.text = GSingleton<SystemTextLocalize>.instance.GetText("Cont_ServicePrivatePolicy");
                }
            }

            // Unlike the checkbox labels above, these detail labels assume the child has a
            // UILabel.
            if (_btn_AgreeServiceWebView != null)
            {
                tf = _btn_AgreeServiceWebView.transform.FindChild("Label_01");
                if (tf != null)
                {
                    _agreeServiceShowDetailLabel = tf.GetComponent<UILabel>();
                    _agreeServiceShowDetailLabel.text = GSingleton<SystemTextLocalize>.instance.GetText("Cont_ViewContent");
                }
            }

            if (_btn_AgreePersonalWebView != null)
            {
                tf = _btn_AgreePersonalWebView.transform.FindChild("Label_01");
                if (tf != null)
                {
                    _agreePersionalShowDetailLabel = tf.GetComponent<UILabel>();
                    _agreePersionalShowDetailLabel.text = GSingleton<SystemTextLocalize>.instance.GetText("Cont_ViewContent");
                }
            }

            if (_btnAgree != null)
            {
                tf = _btnAgree.transform.FindChild("Label_01");
                if (tf != null)
                {
                    _btnAgreeLabel = tf.GetComponent<UILabel>();
                    _btnAgreeLabel.text = GSingleton<SystemTextLocalize>.instance.GetText("Btn_Agreement");
                }
            }

            // The inherited cancel button acts as the refuse button.
            if (_cancelButton != null)
            {
                tf = _cancelButton.transform.FindChild("Label_01");
                if (tf != null)
                {
                    _btnRefuseLabel = tf.GetComponent<UILabel>();
                    _btnRefuseLabel.text = GSingleton<SystemTextLocalize>.instance.GetText("Btn_Disagreement");
                }
            }
        }

        public override void OpenPopup(bool isOvelapped = false)
        {
            base.OpenPopup(isOvelapped);
        }

        /// <summary>
        /// Any close through this override resets both ticks, the count and the agree button, then
        /// shows the quit confirmation. Its callbacks are ApplicationQuit and OpenTermsPopup.
        /// </summary>
        public override void ClosePopup()
        {
            base.ClosePopup();
            
            _agreeCount = 0;

            if (_sprCheckAgreeService != null)
            {
                _sprCheckAgreeService.enabled = false;
            }

            if (_sprCheckAgreePersonal != null)
            {
                _sprCheckAgreePersonal.enabled = false;
            }

            if (_btnAgree != null)
            {
                _btnAgree.isEnabled = false;
            }

            TitleSceneUI.OpenTermsPopupBackeyPopup(GSingleton<SystemTextLocalize>.instance.GetText("Title_CloseGame"), GSingleton<SystemTextLocalize>.instance.GetText("Cont_CloseGame"), new EventDelegate.Callback(this.ApplicationQuit), new EventDelegate.Callback(this.OpenTermsPopup));
        }

        void ApplicationQuit()
        {
            Application.Quit();
        }

        /// <summary>
        /// Reopens the popup after the quit confirmation. Because ClosePopup reset everything, both
        /// boxes start unticked again.
        /// </summary>
        void OpenTermsPopup()
        {
            OpenPopup();
        }

        /// <summary>
        /// Toggles the service tick and updates the shared count. From zero, ticking service gives
        /// 1 and agree stays disabled, ticking personal gives 2 and agree is enabled, and unticking
        /// either drops to 1 and disables agree again.
        /// </summary>
        void OnClickBtn_AgreeService()
        {
            if (_sprCheckAgreeService == null)
            {
                return;
            }

            if (_isClickAgree == true)
            {
                return;
            }

            if (_sprCheckAgreeService.enabled == true)
            {
                _sprCheckAgreeService.enabled = false;
                _agreeCount--;
            }
            else
            {
                _sprCheckAgreeService.enabled = true;
                _agreeCount++;
            }

            // Counts below 2 disable agree and exactly 2 enables it. Any other value leaves the
            // button as it is.
            if (_agreeCount < 2)
            {
                _btnAgree.isEnabled = false;
                _btnAgree.SetState(UIButtonColor.State.Disabled, true); ;
            }
            else if (_agreeCount == 2)
            {
                _btnAgree.isEnabled = true;
                _btnAgree.SetState(UIButtonColor.State.Normal, true);
            }
        }

        /// <summary>
        /// Same toggle as OnClickBtn_AgreeService and shares _agreeCount with it, so the two boxes
        /// together drive the agree button.
        /// </summary>
        void OnClickBtn_AgreePersonal()
        {
            if (_sprCheckAgreePersonal == null)
            {
                return;
            }

            if (_isClickAgree == true)
            {
                return;
            }

            if (_sprCheckAgreePersonal.enabled == true)
            {
                _sprCheckAgreePersonal.enabled = false;
                _agreeCount--;
            }
            else
            {
                _sprCheckAgreePersonal.enabled = true;
                _agreeCount++;
            }

            if (_agreeCount < 2)
            {
                _btnAgree.isEnabled = false;
                _btnAgree.SetState(UIButtonColor.State.Disabled, true); ;
            }
            else if (_agreeCount == 2)
            {
                _btnAgree.isEnabled = true;
                _btnAgree.SetState(UIButtonColor.State.Normal, true);
            }
        }

        void OnClickBtn_AgreeServiceWebView()
        {
            if (_isClickAgree == true)
            {
                return;
            }

            // Hides the popup through the base class without the reset or quit prompt, so the
            // ticks survive the trip to the web view.
            base.ClosePopup();

            if (_webviewPopup != null)
            {
                // The terms address depends on whether the service nation is Global.
                // CallbackCloseWebViewPopup reopens this popup when the web view closes.
                if (CreaturesConfig.serviceNation == ServiceNations.Global)
                {
                    _webviewPopup.OpenTermsPage("Title_WebviewAccessTerms", CallbackCloseWebViewPopup, "http://web.studio-terms.example/agreement/service_en.txt");
                }
                else
                {
                    _webviewPopup.OpenTermsPage("Title_WebviewAccessTerms", CallbackCloseWebViewPopup, "http://game.publisher-terms.example/agreement/service_gg.txt");
                }
            }
        }

        void OnClickBtn_AgreePersonalWebView()
        {
            if (_isClickAgree == true)
            {
                return;
            }

            // Same pattern as the service web view: hide without resetting, then open the personal
            // data terms page.
            base.ClosePopup();

            if (_webviewPopup != null)
            {
                if (CreaturesConfig.serviceNation == ServiceNations.Global)
                {
                    _webviewPopup.OpenTermsPage("Title_WebviewPersonalDataTerms", CallbackCloseWebViewPopup, "http://web.studio-terms.example/agreement/personal_en.txt");
                }
                else
                {
                    _webviewPopup.OpenTermsPage("Title_WebviewPersonalDataTerms", CallbackCloseWebViewPopup, "http://game.publisher-terms.example/agreement/personal_gg.txt");
                }
            }
        }

        /// <summary>
        /// OpenPopup does not touch the ticks, so the user returns to the state they left.
        /// </summary>
        void CallbackCloseWebViewPopup()
        {
            OpenPopup();
        }

        /// <summary>
        /// Consent is recorded and saved before the patch controller starts. base.ClosePopup then
        /// avoids the quit prompt that the override would show.
        /// </summary>
        void OnClickBtn_Agree()
        {
            GSingleton<AccountInfo>.instance.isTermsPopupAgree = true;
            GSingleton<AccountInfo>.instance.SaveAccountData();

            if (_patchdownloadController != null)
            {
                _patchdownloadController.SetActive(true);
            }

            base.ClosePopup();
        }
    }
}
