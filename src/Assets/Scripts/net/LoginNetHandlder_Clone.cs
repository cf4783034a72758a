/*
 * Manages the connection to the login server, whose address the private constructor reads from
 * CreaturesConfig. When the base handler calls OnLoginServer, a flag set by
 * ConnectWithCreateAccount decides whether a CREATE_USER request goes out first. Its response then
 * calls Login, so account creation and login happen in one connect. Incoming messages pass through
 * OnChildProcessReceivedMessage, which handles server notices, marks a successful login and, while
 * a forced update is configured, shows an update popup that opens the market link.
 */
using UnityEngine;

namespace Creatures
{
    public sealed class LoginNetHandlder_Clone : NetHandler
    {
        private bool _isCreateAccount = false; // 계정 생성을 하면 로그인까지 같이 해준다.
        
        private LoginNetHandlder_Clone()
        {
            _serverInfo = new creatures.Response.ServerInfo();
            _serverInfo.server_ip = CreaturesConfig._loginServerIP;
            _serverInfo.server_port = CreaturesConfig._loginServerPort;
        }


        protected override void OnInitialize()
        {
            _netHandlerType = NetHandlerType.Login;
        }


        protected override void OnLoginServer(ResponseDelegate loginCallBack)
        {
            if(_isCreateAccount)
            {
                CreateAccount(loginCallBack);
                // Cleared after use, so the next connect does a plain Login unless
                // ConnectWithCreateAccount sets the flag again.
                _isCreateAccount = false;
            }
            else
            {
                // With a null callback, no login request is sent on this path.
                if( loginCallBack != null )
                    Login();
            }
        }

        protected override bool OnChildProcessReceivedMessage(int rmiID, creatures.Response msg)
        {
            if(rmiID == 8080)
            {
                for(int i=0; i< msg.server_notice.Count; ++i)
                {
                    creatures.Response.ServerNotice notice = msg.server_notice[i];

                    // Maintenance notices schedule QuitApp 600 seconds later through Unity's
                    // Invoke and show the notice text in a popup, while other notice types are
                    // ignored. Every notice is checked, so each maintenance notice schedules its
                    // own quit.
                    if( notice.notice_type == creatures.Response.ServerNotice.NoticeType.MAINTENANCE )
                    {
                        Invoke("QuitApp", 600);
                        InstancePopup.OpenAndSetPopup( notice.content, false, 600);
                    }
                }

                // Returning true marks the notice message as handled here.
                return true;
            }

            // 일반적인 로그인 처리
            if( rmiID == 5001 && msg.error_code == 0)
                _isServerLogin = true;

            // 버전 업 체크
            if( CreaturesConfig._isForceUpdate )
            {
                // This is reached for any message other than rmiID 8080 while the force-update
                // flag is set. The market URL is taken from this message's url_info before the
                // popup opens, and its confirm button calls OpenMarketLink.
                CreaturesConfig._marketURL = msg.url_info;
                GlobalSystemTextPopup.OpenPopup();
                GlobalSystemTextPopup.SetPopup("Title_VersionUpdate",
                                                    "Cont_VersionUpdate", false);
                GlobalSystemTextPopup.SetConfirmationFunc(OpenMarketLink);

                return true;
            }
            return false;
        }
        protected override void OnReconnectServer()
        {
            // Shows the wait overlay, then drops the connection and reopens it with the stored
            // login response delegate.
            WaitCollider.Open();
            Debug.Log("Reconnecting");
            DisconnectServer();
            ConnectServer(_serverLoginResponse);
        }

        
        public void ConnectWithCreateAccount(ResponseDelegate createCallBack)
        {
            _isCreateAccount = true;
            ConnectServer(createCallBack);
        }


        private void CreateAccount(ResponseDelegate createCallBack)
        {
            creatures.Request request = new creatures.Request();
            request.account_info = new creatures.Request.Account();
            request.account_info.email = GSingleton<AccountInfo>.instance.email;
            request.account_info.sns_id = GSingleton<AccountInfo>.instance.mySnsID.ToString();
            request.account_info.sns_type = GSingleton<AccountInfo>.instance.snsType;

            Send(creatures.C2S_Command.CREATE_USER, request, ResponseCreateAccount);
        }

        /// <summary> CreateAccount()에 대한 응답 </summary>
        public void ResponseCreateAccount(creatures.Response msg)
        {
            // 생성 후 로그인 처리
            Login();
        }

        protected override void OnLeaveServerCallback()
        {
        }

        public void Login()
        {
            creatures.Request request = new creatures.Request();

            request.version = CreaturesConfig._protocolVersion;

            request.account_info = new creatures.Request.Account();
            request.account_info.email = GSingleton<AccountInfo>.instance.email;
            request.account_info.sns_id = GSingleton<AccountInfo>.instance.mySnsID.ToString();
            request.account_info.sns_type = GSingleton<AccountInfo>.instance.snsType;
            request.account_info.device_model = UnityEngine.SystemInfo.deviceModel;
            request.account_info.sdk_token = GSingleton<AccountInfo>.instance.token;
            // The ONE market platform maps to the SK store code, and every other platform is
            // reported as GOOGLE.
            if (CreaturesConfig.MarketPlatform == MarketPlatform.ONE)
                request.account_info.store_code = creatures.StoreCode.SK;
            else
                request.account_info.store_code = creatures.StoreCode.GOOGLE;

            Send(creatures.C2S_Command.LOGIN, request, _serverLoginResponse, true, NorreNor.EncryptionMode.kNone);
        }

        private void ChangeLoginScene()
        {
            Debug.Log("Change Login scene");
            // Loads the scene at build index 0.
            Application.LoadLevel(0);
        }


        void OpenMarketLink()
        {
            Application.OpenURL(CreaturesConfig._marketURL);
        }
        void QuitApp()
        {
            Application.Quit();
        }
    }
}
