/*
 * Builds and runs the options screen. At initialization it looks up its toggles, buttons and
 * labels, wires their click and change handlers, and shows or hides account and game-info buttons
 * according to the service nation, the account's SNS type and two stored on/off switches. The
 * sound, push and quality toggles are backed by the StorageGameOption singleton: stored values are
 * first pushed into the toggles through startsActive, and each subscribed handler drops its first
 * change event, then flips and saves the stored value. A quality change goes through a
 * confirmation popup that either applies it or restores the toggles. Account buttons hand off to
 * AccountManager, and coupon and migration-code requests go to the game server with callbacks that
 * show the result in popups.
 */
using SnsType = creatures.Request.SnsType;
using UnityEngine;
using static Util;

namespace Creatures
{
    /// <summary>
    /// OnInitialize must run before OpenView, RefreshAccountButtons or any handler, because all of
    /// them use the part references it assigns.
    /// </summary>
    public class OptionSettingView : ContentsViewBase
    {
        private UIToggle _bgmSoundToggleOn;
        private UIToggle _bgmSoundToggleOff;
        /// <summary>
        /// Each _isInitialize flag starts false; while it is false, the next call to the matching
        /// handler only sets it and returns, so the first change event does not flip the stored
        /// option.
        /// </summary>
        private bool _isInitializeBgmToggle = false;

        private UIToggle _effectSoundToggleOn;
        private UIToggle _effectSoundToggleOff;
        private bool _isInitializeEffectToggle = false;

        private UIToggle _pushNotifyToggleOn;
        private UIToggle _pushNotifyToggleOff;
        private bool _isInitializeNotifyToggle = false;

        private UIToggle _lowModeButton;
        private UIToggle _highModeButton;
        /// <summary>
        /// ResetModeToggle also sets this back to false, so the change it makes itself is swallowed
        /// in the same way.
        /// </summary>
        private bool _isInitializeModeToggle = false;
        private bool _isInitializeMenuToggle = false;

        /// <summary>
        /// Values are positions in the child button list of the account grid. CouponBtn jumps to
        /// 10, so that list must hold at least 13 buttons for LogoutBtn at position 12 to resolve.
        /// </summary>
        private enum AccountParts
        {
            GamecenterBtn = 0,
            NaverBtn,
            FacebookBtn,
            QQBtn,
            WechatBtn,
            CouponBtn = 10,
            GenerateMigrationBtn,
            LogoutBtn,
        }

        UIGrid _accountBtnGrid;
        UIButton _gamecenterBtn;
        UIButton _naverBtn;
        UIButton _facebookBtn;
        UIButton _couponBtn;
        UIButton _generateMigrationBtn;
        UIButton _logoutButton;
        UIButton _qqBtn;
        UIButton _wechatBtn;

        /// <summary>
        /// Positions 0 to 5 in the child button list of the game-info grid. They need not match the
        /// order in which the fields are assigned below.
        /// </summary>
        private enum GameInfoParts
        {
            NewsBtn = 0,
            CafeBtn,
            HelpBtn,
            GuideBtn,
            TermBtn,
            PrivacPolicyBtn,
        }

        UIGrid _gameInfoBtnGrid;
        UIButton _newsBtn;
        UIButton _helpBtn;
        UIButton _termsBtn;
        UIButton _guideBtn;
        UIButton _cafeBtn;
        UIButton _privatePolicyBtn;

        string _errorMessage;

        /// <summary>
        /// Identifiers passed to GetPart to fetch each UI element; numbering starts at 1.
        /// </summary>
        private enum Parts
        {
            BgmToggleOn = 1,
            BgmToggleOff,
            EffectToggleOn,
            EffectToggleOff,
            PushToggleOn,
            PushToggleOff,

            HighModeButton,
            LowModeButton,

            AccountTitle,
            AccountBtnGrid,
            AccountUserID,

            GameInfoTitle,
            GameInfoBtnGrid,

            TitleSelectLanguage,
            SelectLanguage,
            ImgLanguage,
        }

        UISprite _nationalFlagSprite;
        UILabel _accountUserId;

        public OptionSettingView() { }
        public override void OnInitialize()
        {
            // Only the On toggle of each pair is subscribed. The handler never reads the toggle's
            // value and just flips the stored option, so toggle and storage must start in
            // agreement, which ApplySavedOptionState arranges later in this method.
            _bgmSoundToggleOn = GetPart<UIToggle>(Parts.BgmToggleOn);
            EventDelegate.Add(_bgmSoundToggleOn.onChange, OnBgmSoundToggle);
            _bgmSoundToggleOff = GetPart<UIToggle>(Parts.BgmToggleOff);
            
            _effectSoundToggleOn = GetPart<UIToggle>(Parts.EffectToggleOn);
            EventDelegate.Add(_effectSoundToggleOn.onChange, OnSfxSoundToggle);
            _effectSoundToggleOff = GetPart<UIToggle>(Parts.EffectToggleOff);
            
            _pushNotifyToggleOn = GetPart<UIToggle>(Parts.PushToggleOn);
            EventDelegate.Add(_pushNotifyToggleOn.onChange, OnPushNotifyToggle);
            _pushNotifyToggleOff = GetPart<UIToggle>(Parts.PushToggleOff);

            _highModeButton = GetPart<UIToggle>(Parts.HighModeButton);
            // For GODLIKE the button label shrinks its text to fit a 54 by 18 rect centered on its
            // parent; the low mode button below gets the same treatment.
            if (CreaturesConfig.serviceNation == ServiceNations.GODLIKE)
            {
                Transform ParentTransform = _highModeButton.transform.FindChild("Background");
                UILabel label = ParentTransform.FindChild("Label").GetComponent<UILabel>();
                label.overflowMethod = UILabel.Overflow.ShrinkContent;
                label.SetRect(0, 0, 54, 18);
                label.transform.localPosition = new Vector3(0, 0, 0);
            }

            _lowModeButton = GetPart<UIToggle>(Parts.LowModeButton);
            // Quality changes are watched on the low mode toggle only and go through a
            // confirmation popup, not straight to storage.
            EventDelegate.Add(_lowModeButton.onChange, ModeChangeCheckPopup);
            if (CreaturesConfig.serviceNation == ServiceNations.GODLIKE)
            {
                Transform ParentTransform = _lowModeButton.transform.FindChild("Background");
                UILabel label = ParentTransform.FindChild("Label").GetComponent<UILabel>();
                label.overflowMethod = UILabel.Overflow.ShrinkContent;
                label.SetRect(0, 0, 54, 18);
                label.transform.localPosition = new Vector3(0, 0, 0);
            }

            //계정 관련 ~~
            _accountBtnGrid = GetPart<UIGrid>(Parts.AccountBtnGrid);
            // Every lookup fetches the child list again and indexes it by the AccountParts value,
            // so a child order that differs from the enum binds handlers to the wrong buttons.
            _gamecenterBtn = _accountBtnGrid.gameObject.GetUIChildList<UIButton>()[(int)AccountParts.GamecenterBtn];
            EventDelegate.Add(_gamecenterBtn.onClick, OnOpenGameCenterPopup);
            _naverBtn = _accountBtnGrid.gameObject.GetUIChildList<UIButton>()[(int)AccountParts.NaverBtn];
            EventDelegate.Add(_naverBtn.onClick, OnOpenNaverPopup);
            _facebookBtn = _accountBtnGrid.gameObject.GetUIChildList<UIButton>()[(int)AccountParts.FacebookBtn];
            EventDelegate.Add(_facebookBtn.onClick, OnOpenFacebookPopup);
            _couponBtn = _accountBtnGrid.gameObject.GetUIChildList<UIButton>()[(int)AccountParts.CouponBtn];
            EventDelegate.Add(_couponBtn.onClick, OnCouponButton);
            _generateMigrationBtn = _accountBtnGrid.gameObject.GetUIChildList<UIButton>()[(int)AccountParts.GenerateMigrationBtn];
            EventDelegate.Add(_generateMigrationBtn.onClick, OpenGenerateMigrationCode);
            _logoutButton = _accountBtnGrid.gameObject.GetUIChildList<UIButton>()[(int)AccountParts.LogoutBtn];
            EventDelegate.Add(_logoutButton.onClick, CheckupLogout);
            _qqBtn = _accountBtnGrid.gameObject.GetUIChildList<UIButton>()[(int)AccountParts.QQBtn];
            // QQ and WeChat start hidden; only RefreshAccountButtons shows them, for MJ guests.
            _qqBtn.gameObject.SetActive(false);
            _wechatBtn = _accountBtnGrid.gameObject.GetUIChildList<UIButton>()[(int)AccountParts.WechatBtn];
            _wechatBtn.gameObject.SetActive(false);
            EventDelegate.Add(_qqBtn.onClick, OnOpenQQPopup);
            EventDelegate.Add(_wechatBtn.onClick, OnOpenWechatPopup);

            //게임 정보 ~~
            _gameInfoBtnGrid = GetPart<UIGrid>(Parts.GameInfoBtnGrid);
            _newsBtn = _gameInfoBtnGrid.gameObject.GetUIChildList<UIButton>()[(int)GameInfoParts.NewsBtn];
            EventDelegate.Add(_newsBtn.onClick, OnNewsButton);
            _helpBtn = _gameInfoBtnGrid.gameObject.GetUIChildList<UIButton>()[(int)GameInfoParts.HelpBtn];
            EventDelegate.Add(_helpBtn.onClick, OnHelpDeskButton);
            _termsBtn = _gameInfoBtnGrid.gameObject.GetUIChildList<UIButton>()[(int)GameInfoParts.TermBtn];
            EventDelegate.Add(_termsBtn.onClick, OnTermsButton);
            _guideBtn = _gameInfoBtnGrid.gameObject.GetUIChildList<UIButton>()[(int)GameInfoParts.GuideBtn];
            EventDelegate.Add(_guideBtn.onClick, OnGuideButton);
            _cafeBtn = _gameInfoBtnGrid.gameObject.GetUIChildList<UIButton>()[(int)GameInfoParts.CafeBtn];
            EventDelegate.Add(_cafeBtn.onClick, OnCafeButton);

			// Same shrink-to-fit layout as the mode buttons, with a 130 by 32 rect for the cafe
			// label.
			if (CreaturesConfig.serviceNation == ServiceNations.GODLIKE)
			{
				UILabel label = _cafeBtn.transform.FindChild("Label_BtnName").GetComponent<UILabel>();
				label.overflowMethod = UILabel.Overflow.ShrinkContent;
				label.SetRect(0, 0, 130, 32);
				label.transform.localPosition = new Vector3(0, 0, 0);
			}

            _privatePolicyBtn = _gameInfoBtnGrid.gameObject.GetUIChildList<UIButton>()[(int)GameInfoParts.PrivacPolicyBtn];
            EventDelegate.Add(_privatePolicyBtn.onClick, OnPricvatePolicyButton);

            GameObject accountUserIdGameObject = GetPart<GameObject>(Parts.AccountUserID);
            // The first label under the AccountUserID part shows the account's SNS ID.
            _accountUserId = accountUserIdGameObject.GetUIChildList<UILabel>()[0];
            accountUserIdGameObject.SetActive(false);
            accountUserIdGameObject.SetActive(true);
            _accountUserId.text = AccountInfo.instance.mySnsID.ToString();

            // RefreshAccountButtons needs every account button reference assigned above.
            // ApplySavedOptionState sets only startsActive, the toggles' initial state, so it
            // belongs here in setup rather than in later refreshes.
            RefreshAccountButtons();
            ApplySavedOptionState();

            // Visibility is decided in three passes: show all, hide per nation, then apply the
            // stored switch last so it overrides both. Example: VNM ends with terms and privacy
            // hidden; a nation outside the listed ones, such as KOR, hides only privacy; with
            // isOnOffOptionInfo false everything in the section is hidden anyway.
            _newsBtn.gameObject.SetActive(true);
            _helpBtn.gameObject.SetActive(true);
            _termsBtn.gameObject.SetActive(true);
            _guideBtn.gameObject.SetActive(true);
            _cafeBtn.gameObject.SetActive(true);
            _privatePolicyBtn.gameObject.SetActive(true);
            GetPart<GameObject>(Parts.GameInfoTitle).SetActive(true);

            if (CreaturesConfig.serviceNation == ServiceNations.VNM ||
                CreaturesConfig.serviceNation == ServiceNations.SEA)
            {
                _termsBtn.gameObject.SetActive(false);
                _privatePolicyBtn.gameObject.SetActive(false);
            }
            else if (CreaturesConfig.serviceNation == ServiceNations.PG)
            {
                _termsBtn.gameObject.SetActive(false);
                _helpBtn.gameObject.SetActive(false);
            }
            else if (CreaturesConfig.serviceNation == ServiceNations.MJ)
            {
                _cafeBtn.gameObject.SetActive(false);
                _termsBtn.gameObject.SetActive(false);
            }
            else
            {
                _privatePolicyBtn.gameObject.SetActive(false);
            }

            // When the info switch is off, the whole section disappears, title included, whatever
            // the nation.
            if (StorageGameOption.instance.isOnOffOptionInfo == false)
            {
                _newsBtn.gameObject.SetActive(false);
                _helpBtn.gameObject.SetActive(false);
                _termsBtn.gameObject.SetActive(false);
                _guideBtn.gameObject.SetActive(false);
                _cafeBtn.gameObject.SetActive(false);
                _privatePolicyBtn.gameObject.SetActive(false);

                GetPart<GameObject>(Parts.GameInfoTitle).SetActive(false);
            }

            // Language
            UIButton selectLanguageButton = GetPart<UIButton>(Parts.SelectLanguage);
            EventDelegate.Add(selectLanguageButton.onClick, OpenSelectLanguagePopup);
            _nationalFlagSprite = GetPart<UISprite>(Parts.ImgLanguage);
            // With a single supported language there is nothing to choose, so the selector, its
            // flag and its title are all hidden.
            if (SelectLanguagePopup._supportLanguageList.Count == 1)
            {
                selectLanguageButton.gameObject.SetActive(false);
                _nationalFlagSprite.gameObject.SetActive(false);
                GameObject selectLanguageTitle = GetPart<GameObject>(Parts.TitleSelectLanguage);
                selectLanguageTitle.SetActive(false);
            }
        }

        /// <summary>
        /// Sets which account buttons are visible for the current nation and SNS type, then re-lays
        /// out the grid. PG and MJ always offer logout only, plus QQ and WeChat for MJ guests. KOR
        /// and Global offer coupon and logout. Any other nation offers Game Center, Facebook and
        /// migration to guests, and logout otherwise. Buttons a branch does not touch keep their
        /// current state.
        /// </summary>
        public void RefreshAccountButtons()
        {
            if (CreaturesConfig.serviceNation == ServiceNations.PG)
            {
                _logoutButton.gameObject.SetActive(true);
                _gamecenterBtn.gameObject.SetActive(false);
                _naverBtn.gameObject.SetActive(false);
                _facebookBtn.gameObject.SetActive(false);
                _generateMigrationBtn.gameObject.SetActive(false);
            }
            else if (CreaturesConfig.serviceNation == ServiceNations.MJ)
            {
                _logoutButton.gameObject.SetActive(true);
                _gamecenterBtn.gameObject.SetActive(false);
                _naverBtn.gameObject.SetActive(false);
                _facebookBtn.gameObject.SetActive(false);
                _generateMigrationBtn.gameObject.SetActive(false);

                // QQ and WeChat linking is offered only while the account is still a guest.
                if (AccountInfo.instance.snsType == SnsType.GUEST)
                {
                    _qqBtn.gameObject.SetActive(true);
                    _wechatBtn.gameObject.SetActive(true);
                }
                else
                {
                    _qqBtn.gameObject.SetActive(false);
                    _wechatBtn.gameObject.SetActive(false);
                }
            }
            else if (CreaturesConfig.serviceNation == ServiceNations.KOR ||
                CreaturesConfig.serviceNation == ServiceNations.Global)
            {
                _generateMigrationBtn.gameObject.SetActive(false);
                _gamecenterBtn.gameObject.SetActive(false);
                _naverBtn.gameObject.SetActive(false);
                _facebookBtn.gameObject.SetActive(false);
                _couponBtn.gameObject.SetActive(true);
                _logoutButton.gameObject.SetActive(true);
            }
            else
            {
                // Guests can link an account or issue a migration code but get no logout; linked
                // accounts get logout only.
                if (AccountInfo.instance.snsType == SnsType.GUEST)
                {
                    _gamecenterBtn.gameObject.SetActive(true);
                    _facebookBtn.gameObject.SetActive(true);
                    _logoutButton.gameObject.SetActive(false);
                    _generateMigrationBtn.gameObject.SetActive(true);
                }
                else
                {
                    _gamecenterBtn.gameObject.SetActive(false);
                    _naverBtn.gameObject.SetActive(false);
                    _facebookBtn.gameObject.SetActive(false);
                    _logoutButton.gameObject.SetActive(true);
                    _generateMigrationBtn.gameObject.SetActive(false);
                }
            }
            // The stored account switch is applied after the nation rules, so coupon and migration
            // stay hidden whatever a branch above set.
            if (StorageGameOption.instance.isOnOffOptionAccount == false)
            {
                _couponBtn.gameObject.SetActive(false);
                _generateMigrationBtn.gameObject.SetActive(false);
            }
            // Repositioning after the visibility changes lets the grid recompute its layout.
            _accountBtnGrid.Reposition();
        }

        /// <summary>
        /// The flag is refreshed on every open, so a language chosen in the language popup shows
        /// the next time this view opens.
        /// </summary>
        public override void OpenView()
        {
            base.OpenView();
            UpdateLanguageImage();
        }
        /// <summary>
        /// Any open web view is closed before the base class closes the view.
        /// </summary>
        public override void CloseView()
        {
            if (_webViewPopup != null)
            {
                _webViewPopup.CloseWebView();
            }
            base.CloseView();
        }

        /// <summary>
        /// Acts only outside KOR and Global, and only on iOS. If an earlier Game Center login was
        /// cancelled, linking is attempted only when Game Center now reports an authenticated
        /// player with a non-empty ID; otherwise a failure popup is shown. Without that flag it
        /// links directly. On other platforms the click does nothing.
        /// </summary>
        void OnOpenGameCenterPopup()
        {
            if (CreaturesConfig.serviceNation != ServiceNations.KOR && CreaturesConfig.serviceNation != ServiceNations.Global)
            {
                if (CreaturesConfig.MarketPlatform == MarketPlatform.IOS)
                {
                    if (IOSGameCenterAccount._isCancelGameCenterLogin == true)
                    {
                        if (GameCenterManager.IsPlayerAuthenticated == true && !string.IsNullOrEmpty(GameCenterManager.Player.Id))
                        {
                            AccountManager.AccountConnect(SnsType.IOS);
                        }
                        else
                        {
                            GlobalSystemPopup.OpenPopup(true);
                            GlobalSystemPopup.SetPopup("Title_GameCenterLinkFail", "Cont_GameCenterLinkFail", false);
                        }
                    }
                    else
                    {
                        AccountManager.AccountConnect(SnsType.IOS);
                    }
                }
            }

        }
        /// <summary>
        /// Each of these link handlers passes its SNS type to AccountManager.AccountConnect.
        /// </summary>
        void OnOpenNaverPopup()
        {
            AccountManager.AccountConnect(SnsType.NAVER);
        }
        void OnOpenFacebookPopup()
        {
            AccountManager.AccountConnect(SnsType.FACEBOOK);
        }

        void OnOpenQQPopup()
        {
            AccountManager.AccountConnect(SnsType.QQ);
        }

        void OnOpenWechatPopup()
        {
            AccountManager.AccountConnect(SnsType.WECHAT);
        }

        /// <summary>
        /// Languages without a case here leave the flag sprite as it was.
        /// </summary>
        public void UpdateLanguageImage()
        {
            switch (CreaturesConfig._language)
            {
                case Language.English:
                    _nationalFlagSprite.spriteName = "img_language_English";
                    break;
                case Language.Korean:
                    _nationalFlagSprite.spriteName = "img_language_Korean";
                    break;
                case Language.SimplifiedCN:
                    _nationalFlagSprite.spriteName = "img_language_SimplifiedCN";
                    break;
                case Language.Thai:
                    _nationalFlagSprite.spriteName = "img_language_Thai";
                    break;
                case Language.TraditionalCN:
                    _nationalFlagSprite.spriteName = "img_language_TraditionalCN";
                    break;
                case Language.Vietnamese:
                    _nationalFlagSprite.spriteName = "img_language_Vietnamese";
                    break;
                case Language.Japanese:
                    _nationalFlagSprite.spriteName = "img_language_Japanese";
                    break;
            }
        }

        /// <summary>
        /// Logout runs only if the user confirms, through OnLogOut registered as the confirmation
        /// callback.
        /// </summary>
        void CheckupLogout()
        {
            GlobalSystemPopup.OpenPopup(true);
            GlobalSystemPopup.SetPopup("Title_Logout", "Cont_Logout", true);
            GlobalSystemPopup.SetConfirmationFunc(OnLogOut);
        }

        /// <summary>
        /// 현재 계정 상태가 무엇인지 확인을 해서 log-out 시키게 된다.
        /// </summary>
        public void OnLogOut()
        {
            // PG always logs out as SnsType.PG; other nations use the account's current SNS type.
            if (CreaturesConfig.serviceNation == ServiceNations.PG)
            {
                AccountManager.AccountLogOut(SnsType.PG);
            }
            else
            {
                AccountManager.AccountLogOut(AccountInfo.instance.snsType);
            }
        }

        void OnOpenCreditPopup()
        {
            CreditPopup popup = (CreditPopup)PopupBase.GetPopup(PopupUINo.CreditPopup);
            popup.OpenPopup(false);
        }

        /// <summary>
        /// Asks the server for a guest serial; the reply comes back through ResponseMigrationCode.
        /// </summary>
        void OpenGenerateMigrationCode()
        {
            creatures.Request param = new creatures.Request();
            param.serial = 1;
            SendGameServer(creatures.C2S_Command.GET_GUEST_SERIAL, param, ResponseMigrationCode, false);
        }

        void OpenSelectLanguagePopup()
        {
            SelectLanguagePopup _popup = (SelectLanguagePopup)PopupBase.GetPopup(PopupUINo.SelectLanguagePopup);
            if (_popup != null)
            {
                _popup.OpenPopupByOptionSetting();
            }
        }

        /// <summary>
        /// Shows the returned guest serial on its own line, followed by the localized issuance
        /// text, using NGUI bracketed color tags to color the two parts differently.
        /// </summary>
        void ResponseMigrationCode(creatures.Response msg)
        {
            string MessageString = Text.StringFormat(new string[] { "[ffff00]", msg.guest_serial, "\n\n[ffffff]", Localization.Get("Cont_MigrationCodeIssuance") });
            GlobalSystemPopup.OpenPopup(true);
            GlobalSystemPopup.SetPopup("CodeIssuance", MessageString, false);
        }

        /// <summary>
        /// Copies each stored option into its toggle pair as the initial state. For the three
        /// ON/OFF options, ON starts the On toggle and anything else starts the Off toggle. Quality
        /// is tested the other way round: only OFF starts High, and any other value starts Low.
        /// </summary>
        private void ApplySavedOptionState()
        {
            if (StorageGameOption.instance.stateBgm == GameOptionState.ON)
            {
                _bgmSoundToggleOn.startsActive = true;
                _bgmSoundToggleOff.startsActive = false;
            }
            else
            {
                _bgmSoundToggleOn.startsActive = false;
                _bgmSoundToggleOff.startsActive = true;
            }

            if (StorageGameOption.instance.stateSfx == GameOptionState.ON)
            {
                _effectSoundToggleOn.startsActive = true;
                _effectSoundToggleOff.startsActive = false;
            }
            else
            {
                _effectSoundToggleOn.startsActive = false;
                _effectSoundToggleOff.startsActive = true;
            }

            if (StorageGameOption.instance.statePush == GameOptionState.ON)
            {
                _pushNotifyToggleOn.startsActive = true;
                _pushNotifyToggleOff.startsActive = false;
            }
            else
            {
                _pushNotifyToggleOn.startsActive = false;
                _pushNotifyToggleOff.startsActive = true;
            }

            if (StorageGameOption.instance.stateLowEnd == GameOptionState.OFF)
            {
                _lowModeButton.startsActive = false;
                _highModeButton.startsActive = true;
            }
            else
            {
                _lowModeButton.startsActive = true;
                _highModeButton.startsActive = false;
            }
        }

        /// <summary>
        /// 효과음 On/off 버튼 클릭시 호출되는 함수
        /// 버튼 상태에 따라 storageGameOption의 stateSfx 상태 변경 
        /// </summary>
        void OnSfxSoundToggle()
        {
            // Swallows the first change event, then every later event flips stateSfx.
            if (_isInitializeEffectToggle == false)
            {
                _isInitializeEffectToggle = true;
                return;
            }

            // Flipping, not reading the toggle, means that two events for one click would cancel
            // each other out; Save then persists the new value.
            if (StorageGameOption.instance.stateSfx == GameOptionState.ON)
            {
                StorageGameOption.instance.stateSfx = GameOptionState.OFF;
            }
            else
            {
                StorageGameOption.instance.stateSfx = GameOptionState.ON;
            }
            StorageGameOption.instance.Save();
            Debug.Log("StorageGameOption.instance.stateSfx = " + StorageGameOption.instance.stateSfx);
        }

        /// <summary>
        /// 배경음 On/off 버튼 클릭시 호출되는 함수
        /// 버튼 상태에 따라 storageGameOption의 stateBgm 상태 변경 
        /// </summary>
        void OnBgmSoundToggle()
        {
            // Same first-event swallowing and flip-and-save pattern as OnSfxSoundToggle, applied
            // to stateBgm.
            if (_isInitializeBgmToggle == false)
            {
                _isInitializeBgmToggle = true;
                return;
            }

            if (StorageGameOption.instance.stateBgm == GameOptionState.ON)
            {
                StorageGameOption.instance.stateBgm = GameOptionState.OFF;
            }
            else
            {
                StorageGameOption.instance.stateBgm = GameOptionState.ON;
            }
            StorageGameOption.instance.Save();
            Debug.Log("StorageGameOption.instance.stateBgm = " + StorageGameOption.instance.stateBgm);
        }

        /// <summary>
        /// 메뉴 포지션 Left/Right 클릭시 호출되는 함수
        /// 버튼 상태에 따라 storageGameOption의 stateLeftMenu 상태 변경 
        /// </summary>
        void OnMenuPositionToggle()
        {
            if (_isInitializeMenuToggle == false)
            {
                _isInitializeMenuToggle = true;
                return;
            }

            if (StorageGameOption.instance.stateLeftMenu == GameOptionState.ON)
            {
                StorageGameOption.instance.stateLeftMenu = GameOptionState.OFF;
            }
            else
            {
                StorageGameOption.instance.stateLeftMenu = GameOptionState.ON;
            }
            StorageGameOption.instance.Save();
            Debug.Log("StorageGameOption.instance.stateLeftMenu = " + StorageGameOption.instance.stateLeftMenu);
        }

        /// <summary>
        /// Push알림 On/off 버튼 클릭시 호출되는 함수
        /// 버튼 상태에 따라 storageGameOption의 statePush 상태 변경 
        /// </summary>
        void OnPushNotifyToggle()
        {
            if (_isInitializeNotifyToggle == false)
            {
                _isInitializeNotifyToggle = true;
                return;
            }

            // Besides flipping statePush, this cancels pending local notifications when push turns
            // off and schedules the 24-hour and 7-day retention notifications when it turns on.
            if (StorageGameOption.instance.statePush == GameOptionState.ON)
            {
                StorageGameOption.instance.statePush = GameOptionState.OFF;
                // off면 아직 deliver되지 않은 local notification은 취소하자.
                ServiceModule.CancelAllLocalNotification();
            }
            else
            {
                StorageGameOption.instance.statePush = GameOptionState.ON;
                // off면 on으로 바뀌면 내일 알림이 울려야 하므로 등록한다.
                ServiceModule.AddLocalPushRetention24h();
                ServiceModule.AddLocalPushRetention7day();
            }
            StorageGameOption.instance.Save();
            Debug.Log("StorageGameOption.instance.statePush = " + StorageGameOption.instance.statePush);
        }

        /// <summary>
        /// The first event is swallowed like the other toggles. After that, each quality change
        /// opens a confirmation popup: confirming runs OnLowEndToggle, and closing any other way
        /// runs ResetModeToggle to undo the toggle change.
        /// </summary>
        void ModeChangeCheckPopup()
        {
            if (_isInitializeModeToggle == false)
            {
                _isInitializeModeToggle = true;
                return;
            }

            GlobalSystemPopup.OpenPopup(true);
            GlobalSystemPopup.SetPopup("Title_QualitySwitch", "Cont_QualitySwitch", true);
            GlobalSystemPopup.SetConfirmationFunc(OnLowEndToggle);
            GlobalSystemPopup.SetCloseAfterFunc(ResetModeToggle);
        }


        /// <summary>
        /// Undoes the toggle change after a cancelled quality switch. Example: the user taps Low,
        /// so Low is on, then cancels. The flag is cleared first, so the onChange raised by setting
        /// Low back to false is swallowed by ModeChangeCheckPopup rather than opening a second
        /// popup. High is then set on, and stateLowEnd is never touched.
        /// </summary>
        void ResetModeToggle()
        {
            _isInitializeModeToggle = false;
            if (_lowModeButton.value == true)
            {
                _lowModeButton.value = false;
                _highModeButton.value = true;
            }
            else
            {
                _lowModeButton.value = true;
                _highModeButton.value = false;
            }
        }

        /// <summary>
        /// lowend/high mode 버튼 클릭시 호출되는 함수
        /// 버튼 상태에 따라 storageGameOption의 StorageGameOption.instance.stateLowEnd 상태 변경 
        /// </summary>
        void OnLowEndToggle()
        {

            // Flips stateLowEnd, saves it, clears the close callback so the toggles keep the new
            // choice, then asks FpsManager to refresh the game after the new state has been
            // stored.
            if (StorageGameOption.instance.stateLowEnd == GameOptionState.ON)
            {
                StorageGameOption.instance.stateLowEnd = GameOptionState.OFF;
            }
            else
            {
                StorageGameOption.instance.stateLowEnd = GameOptionState.ON;
            }
            StorageGameOption.instance.Save();
            Debug.Log("StorageGameOption.instance.stateLowEnd = " + StorageGameOption.instance.stateLowEnd);
            // 확인했으니 누른 토글을 그대로 둔다 (ResetModeToggle 은 취소로 닫을 때만)
            GlobalSystemPopup.SetCloseAfterFunc(null);

            GSingleton<FpsManager>.instance.RefreshGame();
        }

        /// <summary>
        /// 쿠폰 버튼 클릭시 호출되는 함수
        /// </summary>
        void OnCouponButton()
        {
            // Opens the small input popup for a coupon code; CouponCheck runs on confirm.
            InputPopup _Popup = (InputPopup)PopupBase.GetPopup(PopupUINo.InputSmallPopup);
            _Popup.OpenPopup(true);
            _Popup.SetPopupLabel("Title_CouponEnter", "Input_CouponEnter", "Cont_CouponEnter");
            _Popup.SetConfirmationFunc(CouponCheck);
        }

        /// <summary>
        /// UI입력 인풋필드에서 값을 받고 코드가 없거나 null이면 리턴
        /// 요청 메세지를 서버에 보낸다
        /// </summary>
        void CouponCheck()
        {
            // Reads the first input field of InputPopup.
            string _CouponCode = InputPopup.GetValue(0);

            // An empty or null code sends no request.
            if (string.IsNullOrEmpty(_CouponCode))
            {
                return;
            }

            creatures.Request _Request = new creatures.Request();
            _Request.coupon_code = _CouponCode;
            SendGameServer(creatures.C2S_Command.COUPON_CHECK, _Request, ResponseCouponCheck, false);
        }

        /// <summary>
        /// 요청된 CouponCheck가 서버로 부터 응답을 받았을때 
        /// 성공 메세지 팝업을 보여준다
        /// </summary>
        void ResponseCouponCheck(creatures.Response msg)
        {
            // The response content is not read; reaching this callback is enough to show the
            // success popup.
            GlobalSystemPopup.OpenPopup(true);
            GlobalSystemPopup.SetPopup("Title_CouponEnterSuccess", "Cont_CouponEnterSuccess", false);
        }

        void OnNewsButton()
        {
            // An empty notice URL list shows a no-event popup instead of opening the web view
            // list.
            if (CreaturesConfig._noticeUrlList.Count <= 0)
            {
                GlobalSystemPopup.OpenPopup(true);
                GlobalSystemPopup.SetPopup("!", "Cont_NoEvent", false);
                return;
            }

            WebViewPopupList.instance.OpenNormalWebViewList("Title_WebviewAdvertise", CreaturesConfig._noticeUrlList);
        }

        private string EscapeURL(string url)
        {
            return WWW.EscapeURL(url).Replace("+", "%20");
        }

        void OnHelpDeskButton()
        {
            // KOR and Global open a mailto link; VNM and SEA use the native customer support
            // screen; every other nation opens the help desk page in the web view, if one exists.
            if (CreaturesConfig.serviceNation == ServiceNations.KOR || CreaturesConfig.serviceNation == ServiceNations.Global)
            {
                string MailAction = Localization.Get("Cont_CustomerServiceExplain");
                // The subject is a single space, which EscapeURL turns into %20.
                string MailTitle = EscapeURL(" ");

                // The body lists device model, OS, app version, nickname, user ID and service
                // nation, one per line, followed by a localized note, all escaped as a single
                // string.
                string MailDevice = EscapeURL(Text.StringFormat(new string[] {"Device : " , SystemInfo.deviceModel                               , "\n",
                                                                            "OS : "     , SystemInfo.operatingSystem                            , "\n",
                                                                            "App Version : "  , CreaturesConfig._appVersion                     , "\n",
                                                                            "NickName : "     , StorageUser.instance.nickName                   , "\n",
                                                                            "User ID : "      , AccountInfo.instance.mySnsID.ToString()         , "\n",
                                                                            "Service Nation : " , CreaturesConfig.serviceNation.ToString()      , "\n",
                                                                            Localization.Get("CustomerServiceMailInfo")                         , "\n"}));

                // The localized Cont_CustomerServiceExplain string is used as the mail address
                // part of the mailto URI.
                string MailMessage = Text.StringFormat(new string[] { "mailto:", MailAction, "?subject=", MailTitle, "&body=", MailDevice });
                Application.OpenURL(MailMessage);
            }
            else if (CreaturesConfig.serviceNation == ServiceNations.VNM ||
                     CreaturesConfig.serviceNation == ServiceNations.SEA)
            {
                OblerexNativeProxy.ShowCustomerSupport();
            }
            else
            {
                if (_webViewPopup != null)
                {
                    // The web page opens at 480 by 800 with a localized title key and URL.
                    _webViewPopup.OpenWebPage("Title_WebviewHelpDesk", Localization.Get("Url_WebviewHelpDesk"), 480, 800);
                }
            }
        }

        void OnTermsButton()
        {
            // This and the following page buttons do nothing when no web view popup is available.
            if (_webViewPopup != null)
            {
                _webViewPopup.OpenWebPage("Title_WebviewTerms", Localization.Get("Url_WebviewTerms"), 480, 800);
            }
        }

        void OnGuideButton()
        {
            if (_webViewPopup != null)
            {
                _webViewPopup.OpenWebPage("Title_WebviewGuide", Localization.Get("Url_WebviewGuide"), 480, 800);
            }
        }

        void OnCafeButton()
        {
            if (_webViewPopup != null)
            {
                _webViewPopup.OpenWebPage("Title_WebviewFAQ", Localization.Get("Url_WebviewFAQ"), 480, 800);
            }
        }

        void OnPricvatePolicyButton()
        {
            if (_webViewPopup != null)
            {
                _webViewPopup.OpenWebPage("Title_WebviewPrivacyPolicy", Localization.Get("Url_WebviewPrivacyPolicy"), 480, 800);
            }
        }
    }
}
