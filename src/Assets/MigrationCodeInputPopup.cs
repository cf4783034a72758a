/*
 * Lets a player move an existing guest account onto this device by entering a migration serial.
 * OpenInputPopup wires the widgets once through Initialize and shows the input. A serial of
 * exactly nine characters enables the request button, which sends VERIFY_GUEST_SERIAL to the login
 * server. The reply opens a second panel with that guest's rank and nickname and keeps the guest
 * data, and confirming sends CHANGE_GUEST with the guest's user id and a generated device id. On
 * success a system popup is shown, and closing it starts a guest login through the LoginBoxPopup
 * passed to OpenInputPopup.
 */
namespace Creatures
{
    using UnityEngine;
    using System.Collections.Generic;
    using System.Text;

    public class MigrationCodeInputPopup : NetBehaviour
    {
        private UIInput _codeInput;
        private UIButton _gettingMigration;
        private UIButton _cancelInput;

        private GameObject _guestLinkPopup;
        private UIButton _confirmButton;
        private UIButton _cancelMigration;

        private UILabel _rankInfo;
        private UILabel _nickNameInfo;

        private string _serialCode;
        private creatures.Response.Guest _guestInfo;

        private Dictionary<int, GameObject> _partDic = new Dictionary<int, GameObject>();

        private LoginBoxPopup _loginUI;

        /// <summary>
        /// OnWriteCode enables the request button only at exactly 9 characters, so 8 or 10 leave it
        /// disabled, while RequestMigrationInfo itself rejects only shorter input.
        /// </summary>
        private readonly int MigrationSerialLength = 9;
        
        /// <summary>
        /// Guards Initialize, so handlers are added and the server connection is started only on
        /// the first OpenInputPopup.
        /// </summary>
        private bool isInitialize = false;

        // popup 1.
        private enum Parts
        {
            CodeInput = 1,
            GetMigrationInfo,

            LinkGuest = 3,

            CancelInput = 99,
        }

        // popup 2.
        private enum LinkGuestParts
        {
            ConfirmMigration = 1,
            UserRank,
            UserNickName,

            CancelMigration = 99,
        }

        private void Initialize()
        {
            if (isInitialize) return;
            // Children are looked up by the Parts numbers, and the confirm panel's own children by
            // the LinkGuestParts numbers.
            _partDic = UI.GetUIChildList<GameObject>(this.gameObject);

            _codeInput = _partDic[(int)Parts.CodeInput].GetComponent<UIInput>();
            EventDelegate.Add(_codeInput.onChange, OnWriteCode);

            _gettingMigration = _partDic[(int)Parts.GetMigrationInfo].GetComponent<UIButton>();
            EventDelegate.Add(_gettingMigration.onClick, RequestMigrationInfo);
            _gettingMigration.isEnabled = false;

            _cancelInput = _partDic[(int)Parts.CancelInput].GetComponent<UIButton>();
            EventDelegate.Add(_cancelInput.onClick, CloseInputPopup);

            _guestLinkPopup = _partDic[(int)Parts.LinkGuest];
            Dictionary<int, GameObject> cacheDic = UI.GetUIChildList<GameObject>(_guestLinkPopup);
            
            _confirmButton = cacheDic[(int)LinkGuestParts.ConfirmMigration].GetComponent<UIButton>();
            EventDelegate.Add(_confirmButton.onClick, RequestChangeMigration);

            _cancelMigration = cacheDic[(int)LinkGuestParts.CancelMigration].GetComponent<UIButton>();
            EventDelegate.Add(_cancelMigration.onClick, CloseGuestLinkPopup);

            // The guest confirmation panel stays hidden until ResponseMigrationInfo opens it.
            _guestLinkPopup.SetActive(false);

            _rankInfo = cacheDic[(int)LinkGuestParts.UserRank].GetComponent<UILabel>();
            _nickNameInfo = cacheDic[(int)LinkGuestParts.UserNickName].GetComponent<UILabel>();

            // Starts a login-server connection before any request is sent from this popup.
            NetSingleton<LoginNetHandlder_Clone>.instance.ConnectServer(null);
            isInitialize = true;
        }

        public void OnWriteCode()
        {
            if (_codeInput.value.Length == MigrationSerialLength)
                _gettingMigration.isEnabled = true;

            else
                _gettingMigration.isEnabled = false;
        }

        public void OpenInputPopup(LoginBoxPopup loginUI)
        {
            Initialize();
            _codeInput.value = string.Empty;
            this.gameObject.SetActive(true);
            _loginUI = loginUI;
        }

        public void CloseInputPopup()
        {
            this.gameObject.SetActive(false);
        }

        public void CloseGuestLinkPopup()
        {
            _guestLinkPopup.SetActive(false);
        }

        public void RequestMigrationInfo()
        {
            _serialCode = _codeInput.value;

            if(_serialCode.Length < MigrationSerialLength)
            {
                return;
            }

            creatures.Request msg = new creatures.Request();
            msg.guest_serial = _serialCode;

            this.SendLoginServer(creatures.C2S_Command.VERIFY_GUEST_SERIAL, msg, ResponseMigrationInfo, false);
        }

        public void ResponseMigrationInfo(creatures.Response msg)
        {
            _guestLinkPopup.SetActive(true);
            // Kept for RequestChangeMigration, which reads its user_id.
            _guestInfo = msg.guest_info;

            // The label reads the localized Rank text, then ". " and the number, e.g. rank 12
            // gives "<Rank>. 12".
            StringBuilder rank = new StringBuilder(Localization.Get("Rank"));

            rank.Append(". ");
            rank.Append(_guestInfo.rank);

            _rankInfo.text = rank.ToString();
            _nickNameInfo.text = _guestInfo.nickname.ToString();
            ChatData.RemoveFile();
        }

        public void RequestChangeMigration()
        {
            creatures.Request msg = new creatures.Request();

            msg.guest_info = new creatures.Request.Guest();
            msg.guest_info.base_user_id = _guestInfo.user_id;
            // The account link is sent with a device id generated by AccountInfo, not with the
            // entered serial.
            msg.guest_info.sns_id = GSingleton<AccountInfo>.instance.GenerateDeviceID();

            this.SendLoginServer(creatures.C2S_Command.CHANGE_GUEST, msg, ResponseChangeMigration, false);

        }

        public void ResponseChangeMigration(creatures.Response msg)
        {
            CloseInputPopup();
            GlobalSystemPopup.OpenPopup(true);
            GlobalSystemPopup.SetPopup("Title_MigrationSuccess", "Cont_MigrationSuccess", false);
            // After the success popup closes, OnLoginBoxEnable logs in through the stored login
            // box as GUEST.
            GlobalSystemPopup.SetCloseAfterFunc(OnLoginBoxEnable);
        }

        private void OnLoginBoxEnable()
        {
            _loginUI.OnSNSLogin(creatures.Request.SnsType.GUEST);
        }
    }
}
