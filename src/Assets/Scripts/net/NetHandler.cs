/*
 * Runs one network connection per server kind. Each NetHandler subclass creates its NetClient on
 * first use, connects from stored server info, and when the join succeeds registers itself as the
 * RMI stub and runs the subclass login. Send parks each reply callback in _sendCallbackPool under
 * its command id. ProcessReceivedMessage offers each decoded reply to the subclass, then the
 * notify delegate, then the pooled callback, and otherwise shows an error popup. A drop before
 * login starts a timed reconnect loop that Update drives, and RequestGameInfo subclasses send one
 * startup request each through a chosen handler.
 */
using UnityEngine;
using System;
using NorreNor;
using System.IO;
using System.Collections.Generic;

namespace Creatures
{
    /// <summary>
    /// Receives client events and RMI replies only after Initialize has set it as the NetClient
    /// event delegate; Update must keep running for frame processing and reconnect timing to
    /// advance.
    /// </summary>
    public abstract class NetHandler : MonoBehaviour, INetCoreEvent, INetClientEvent, IRmiStub
    {
        /// <summary>
        /// Makes Initialize run once per instance; it is public, so outside code can reset it.
        /// </summary>
        public bool _isInitialize;

        /// <summary>
        /// Address ConnectServer uses for every handler type except Chat; a negative server_port
        /// makes ConnectServer return without connecting.
        /// </summary>
        protected creatures.Response.ServerInfo _serverInfo;
        /// <summary>
        /// Address used only when _netHandlerType is Chat; ConnectServer does not check its port.
        /// </summary>
        protected creatures.Response.ServerInfo _chatting_serverInfo;

        /// <summary>
        /// Set true only by OnJoinServerComplete on kOk and cleared by DisconnectServer and by the
        /// logged-in branch of OnLeaveServer; while it is false, Send defers requests to DelaySend.
        /// </summary>
        protected bool _isConnecting;
        public bool isConnecting { get { return _isConnecting; } }

        /// <summary>
        /// This class only clears it, so DelaySend keeps waiting until a login step elsewhere sets
        /// it true.
        /// </summary>
        protected bool _isServerLogin;
        public bool isServerLogin { get { return _isServerLogin; } }

        /// <summary>
        /// Has a public setter so other code can clear it; RequestGetMyInfo clears it on the arena
        /// handler when the player info reports PvP.
        /// </summary>
        protected bool _isReceivedMinimumData;
        public bool isReceivedMinimumData
        {
            get { return _isReceivedMinimumData; }
            set { _isReceivedMinimumData = value; }
        }

        protected NetClient _netClient;
        /// <summary>
        /// The first read creates a child GameObject named after this handler and adds the
        /// NetClient component, so any member that touches netClient, DisconnectServer included,
        /// may create the client.
        /// </summary>
        public NetClient netClient
        {
            get
            {
                if (_netClient == null)
                {
                    GameObject clientObject = new GameObject("_NetClient_" + name);
                    clientObject.transform.parent = transform;
                    _netClient = clientObject.AddComponent<NetClient>();
                }
                return _netClient;
            }
        }

        /// <summary>
        /// Kept from the last ConnectServer call and passed to OnLoginServer once the join
        /// succeeds; it may be null.
        /// </summary>
        protected ResponseDelegate _serverLoginResponse;
        /// <summary>
        /// Checked by ProcessReceivedMessage before the pooled callbacks; returning true consumes
        /// the message.
        /// </summary>
        protected NotifyDelegate _curNotifyDelegate;

        /// <summary>
        /// Reconnect loop state: the flag turns on UpdateReconnectServer, the start fields are
        /// Time.time stamps, and the process fields hold the seconds elapsed since them.
        /// </summary>
        private bool _isProcessReconnecting;
        private float _startReconnectTime;
        private float _startOpenPopupTime;
        private float _processReconnectTime;
        private float _processOpenPopupTime;

        /// <summary>
        /// One-shot hook run when a pooled reply carries kExistSnsAccount, then cleared.
        /// </summary>
        public EventDelegate.Callback _callExistSnsAccount;

        /// <summary>
        /// Picks which server info ConnectServer uses and whether Send checks the arena client
        /// connection.
        /// </summary>
        protected NetHandlerType _netHandlerType;

        /// <summary>
        /// Holds one pending callback per command id. A second Send with the same id replaces the
        /// earlier callback, so only the latest caller gets the reply.
        /// </summary>
        protected Dictionary<int, ResponseDelegate> _sendCallbackPool = new Dictionary<int, ResponseDelegate>();
        protected Dictionary<int, ResponseDelegate> _errorCallbackPool = new Dictionary<int, ResponseDelegate>();

        /// <summary>
        /// Called first for each reply; returning true stops all further handling, including pooled
        /// callbacks and error popups.
        /// </summary>
        protected abstract bool OnChildProcessReceivedMessage(int rmiID, creatures.Response response);
        /// <summary>
        /// Runs after a successful join with the callback passed to ConnectServer.
        /// </summary>
        protected abstract void OnLoginServer(ResponseDelegate loginCallBack);
        /// <summary>
        /// Called by Send when the client is not connected, and repeatedly by the reconnect loop.
        /// </summary>
        protected abstract void OnReconnectServer();

        protected virtual void OnConnectServer() { }
        protected virtual void OnInitialize() { }
        protected virtual void OnFrameMove() { }
        protected virtual void OnDisconnectServer() { }
        protected virtual void OnLeaveServerCallback() { }

        /// <summary>
        /// The flag is set before OnInitialize runs. Assigning the event delegate comes last and
        /// also creates the NetClient if it does not exist yet.
        /// </summary>
        protected virtual void Initialize()
        {
            if (_isInitialize)
                return;

            _isInitialize = true;
            OnInitialize();
            netClient.event_delegate = this;
        }

        public void SetServerInfo(creatures.Response.ServerInfo info)
        {
            _serverInfo = info;
        }

        public void SetChatServerInfo(creatures.Response.ServerInfo chatInfo)
        {
            _chatting_serverInfo = chatInfo;
        }

        /// <summary>
        /// Stores the login callback before Initialize so a join that completes later reports to
        /// it. If the handler is already joined, no new connect is started.
        /// </summary>
        public void ConnectServer(ResponseDelegate serverLoginResponse = null)
        {
            _serverLoginResponse = serverLoginResponse;
            Initialize();

            if (_netHandlerType == NetHandlerType.Chat)
            {
                if (_isConnecting)
                {
                    Util.LOG.DebugUI("NetHandler.cs > ChattingServer IsConnecting");
                }
                else
                {
                    Util.LOG.DebugUI("NetHandler.cs > ConnectChattingServer()");
                    netClient.Connect(_chatting_serverInfo.server_ip, _chatting_serverInfo.server_port, CreaturesConfig._protocolVersion);
                    OnConnectServer();
                }
            }
            else
            {
                // A negative port means no usable address; returning here also skips the wait
                // overlay below.
                if (_serverInfo.server_port < 0)
                    return;

                if (_isConnecting)
                {
                    Util.LOG.DebugUI("NetHandler.cs > Server IsConnecting ---> " + _netHandlerType.ToString());
                }
                else
                {
                    Util.LOG.DebugUI("NetHandler.cs > ConnectServer() ---> " + _netHandlerType.ToString());
                    netClient.Connect(_serverInfo.server_ip, _serverInfo.server_port, CreaturesConfig._protocolVersion);
                    OnConnectServer();
                }
            }

            // Opens the wait overlay only after a connect was started; OnJoinServerComplete closes
            // it whatever the result.
            if (_isConnecting == false)
                WaitCollider.Open();
        }

        /// <summary>
        /// Each frame starts a new FrameMove coroutine on the client, checks for client exceptions,
        /// runs the subclass per-frame work and then advances the reconnect timers.
        /// </summary>
        protected void Update()
        {
            StartCoroutine(netClient.FrameMove());
            netClient.UpdateExeception();
            OnFrameMove();
            UpdateReconnectServer();
        }

        /// <summary>
        /// The popup's close action quits the application.
        /// </summary>
        protected void CloseApplication()
        {
            GlobalSystemPopup.OpenPopup(true);
            GlobalSystemPopup.SetPopup("Title_CloseServer", "Cont_CloseServer02", false);
            GlobalSystemPopup.SetCloseAfterFunc(Application.Quit);
        }

        /// <summary>
        /// Clears both state flags even if the client was not connected, then lets the subclass
        /// clean up.
        /// </summary>
        public void DisconnectServer()
        {
            netClient.Disconnect();
            _isConnecting = false;
            _isServerLogin = false;
            OnDisconnectServer();
        }

        /// <summary>
        /// Returns true only when a notify delegate is set and it claims the message.
        /// </summary>
        private bool OnExternalProcessReceivedMessage(int rmiId, creatures.Response msg)
        {
            if (_curNotifyDelegate != null && _curNotifyDelegate(rmiId, msg))
                return true;

            return false;
        }

        public void OnError(string error_info)
        {
            Util.LOG.DebugNetwork("OnError : " + error_info);
        }

        public void OnWarning(string error_info)
        {
            Util.LOG.DebugNetwork("OnWarning : " + error_info);
        }

        public void OnInfomation(string error_info)
        {
        }

        public void OnException(string error_info)
        {
            Util.LOG.DebugNetwork("OnException : " + error_info);
        }

        public void OnNoRmiProcessed(int rmi_id)
        {
            Util.LOG.DebugNetwork(string.Format("No have '{0}' stub ", rmi_id));
        }

        /// <summary>
        /// Closes the overlay opened by ConnectServer. A failed join goes to OnLeaveServer with the
        /// error name, which starts the reconnect loop when not logged in. On kOk the handler is
        /// marked connected, registered as the RMI stub, and the subclass login runs.
        /// </summary>
        public void OnJoinServerComplete(NorreNor.ErrorCode error_code)
        {
            WaitCollider.Close();
            if (error_code != NorreNor.ErrorCode.kOk)
            {
                OnLeaveServer(error_code.ToString());
                return;
            }

            _isConnecting = true;
            netClient.AttachStub(this);
            OnLoginServer(_serverLoginResponse);
        }

        /// <summary>
        /// Before login, the first drop starts the reconnect loop: one immediate reconnect, a popup
        /// with 3f passed as its duration, and both timers stamped with the current time. Later
        /// drops are ignored while the loop runs. After login there is no reconnect: stubs are
        /// detached, flags are cleared and the subclass callback runs.
        /// </summary>
        public void OnLeaveServer(string error_info)
        {
            if (_isServerLogin == false)
            {
                if (_isProcessReconnecting == false)
                {
                    OnReconnectServer();
                    InstancePopup.OpenAndSetPopup("Cont_CloseServer01", true, 3f);
                    _isProcessReconnecting = true;
                    _startReconnectTime = _startOpenPopupTime = Time.time;
                }
                return;
            }

            netClient.DetachStubAll();
            _isConnecting = false;
            _isServerLogin = false;
            WaitCollider.Close();
            OnLeaveServerCallback();
        }

        /// <summary>
        /// When already logged in, it first forces the logged-in branch of OnLeaveServer, which
        /// clears the login flag. It then yields every frame until the login flag is true again and
        /// resends with the wait overlay on.
        /// </summary>
        protected System.Collections.IEnumerator DelaySend(creatures.C2S_Command rmiId, creatures.Request request, ResponseDelegate callBack, EncryptionMode encryption = EncryptionMode.kNone)
        {
            if (_isServerLogin)
                OnLeaveServer(string.Empty);

            while (_isServerLogin == false)
                yield return null;

            Send(rmiId, request, callBack, true, encryption);
        }

        public void Send(creatures.C2S_Command rmiId, creatures.Request request, ResponseDelegate callBack = null, bool isOpenWaitBox = true, EncryptionMode encryption = EncryptionMode.kNone)
        {
            // For the arena handler, a lost client connection shows a restart popup, but the
            // method still carries on below.
            if (_netHandlerType == NetHandlerType.Arena && netClient.IsConnecting() == false)
            {
                GlobalSystemPopup.OpenPopup(true);
                GlobalSystemPopup.SetPopup("Title_ConnectError_Restart", "Cont_ConnectError_Restart", false);
                GlobalSystemPopup.SetConfirmationFunc(ReStartGame);
            }

            // If the handler is not joined or the client is not in kConnected, the request is
            // deferred to DelaySend and a reconnect starts. The callback is pooled by that later
            // Send, not now.
            if (_isConnecting == false || netClient.connection_state != ConnectionState.kConnected)
            {
                StartCoroutine(DelaySend(rmiId, request, callBack, encryption));
                OnReconnectServer();
                return;
            }

            if (callBack != null)
            {
                // Any earlier callback for the same command is removed first, because
                // Dictionary.Add throws on a duplicate key.
                if (_sendCallbackPool.ContainsKey((int)rmiId))
                    _sendCallbackPool.Remove((int)rmiId);

                _sendCallbackPool.Add((int)rmiId, callBack);
                CheckWaitReceiveMessage(rmiId);
            }

            // The request is serialized to a memory stream and sent with the command id as its RMI
            // id, which is what replies are matched by.
            MemoryStream stream = new MemoryStream();
            creatures.Request.Serialize(stream, request);
            netClient.Send(1, (int)rmiId, encryption, stream);

            if (isOpenWaitBox)
                WaitCollider.Open();
        }

        /// <summary>
        /// Only one notify delegate is kept; setting a new one replaces the old.
        /// </summary>
        public virtual void SetNotifyDelegate(NotifyDelegate notifyCallback)
        {
            _curNotifyDelegate = notifyCallback;
        }

        public virtual void ResetNotifyDelegate()
        {
            _curNotifyDelegate = null;
        }

        /// <summary>
        /// Only these three commands get a reply timeout; other pooled callbacks have no timeout
        /// here.
        /// </summary>
        private void CheckWaitReceiveMessage(creatures.C2S_Command rmiId)
        {
            switch (rmiId)
            {
                case creatures.C2S_Command.GET_ACHIEVEMENT_PROGRESS:
                case creatures.C2S_Command.RECEIVE_ACHIEVEMENT_REWARD:
                case creatures.C2S_Command.GET_DUEL_RECORD:
                    StartCoroutine(WaitReceiveMessageCoroutine((int)rmiId));
                    break;
            }
        }

        /// <summary>
        /// Checks every 0.5 seconds while the callback is still pooled; a reply removes it and ends
        /// the loop. When waitTime reaches 30, after sixty checks, the callback is called with
        /// null, so callbacks for these commands must accept a null response. A restart popup then
        /// follows.
        /// </summary>
        private System.Collections.IEnumerator WaitReceiveMessageCoroutine(int rmiId)
        {
            float waitTime = 0f;
            while (_sendCallbackPool.ContainsKey(rmiId))
            {
                if (waitTime >= 30f)
                {
                    _sendCallbackPool[rmiId](null);
                    _sendCallbackPool.Remove(rmiId);
                    WaitCollider.Close();
                    GlobalSystemPopup.OpenPopup(true);

                    // Every case ends with a confirm action that restarts the game; only the popup
                    // text differs.
                    switch ((creatures.C2S_Command)rmiId)
                    {
                        case creatures.C2S_Command.GET_ACHIEVEMENT_PROGRESS:
                        case creatures.C2S_Command.RECEIVE_ACHIEVEMENT_REWARD:
                            GlobalSystemPopup.SetPopup("Title_ConnectError_Restart", "Cont_ConnectError_Restart", false);
                            break;

                        case creatures.C2S_Command.GET_DUEL_RECORD:
                            GlobalSystemPopup.SetPopup("Title_PvpNetworkError", "Cont_PvpNetworkError", false);
                            break;
                    }

                    GlobalSystemPopup.SetConfirmationFunc(ReStartGame);
                    break;
                }

                yield return new WaitForSeconds(0.5f);
                waitTime += 0.5f;
            }
        }

        /// <summary>
        /// Closes the wait overlay on every reply, including replies that belong to other pending
        /// requests.
        /// </summary>
        public bool ProcessReceivedMessage(ReceivedMessage received)
        {
            WaitCollider.Close();

            if (Application.isPlaying == false)
            {
                Debug.LogWarning("isPlaying is " + Application.isPlaying);
                return false;
            }

            int rmiId = received.rmi_id;
            // The RMI id matches the command id that Send used as the pool key.
            creatures.Response msg = creatures.Response.Deserialize(received.buffer);
            creatures.ErrorCode errorCode = (creatures.ErrorCode)msg.error_code;

            // The order is subclass, then notify delegate, then pooled callback; the first one to
            // claim the message stops the rest.
            if (OnChildProcessReceivedMessage(rmiId, msg))
                return true;

            if (OnExternalProcessReceivedMessage(rmiId, msg))
                return true;

            if (_sendCallbackPool.ContainsKey(rmiId))
            {
                // Success and the listed codes go to the caller's callback, which must read
                // error_code itself. Any other code removes the callback without calling it and
                // falls through to the generic error popup.
                if (errorCode == 0
                    || errorCode == creatures.ErrorCode.kReadData
                    || errorCode == creatures.ErrorCode.kCannotLoginFacebook
                    || errorCode == creatures.ErrorCode.kExistSnsAccount
                    || errorCode == creatures.ErrorCode.kNeedFacebookLogin
                    || errorCode == creatures.ErrorCode.kEndRaid
                    || errorCode == creatures.ErrorCode.kNotExistRaid
                    || errorCode == creatures.ErrorCode.kCannotJoinGuild)
                {
                    // Runs before the pooled callback and is then cleared, so it fires at most
                    // once.
                    if (errorCode == creatures.ErrorCode.kExistSnsAccount && _callExistSnsAccount != null)
                    {
                        _callExistSnsAccount();
                        _callExistSnsAccount = null;
                    }

                    _sendCallbackPool[rmiId](msg);
                    _sendCallbackPool.Remove(rmiId);
                    return true;
                }

                _sendCallbackPool.Remove(rmiId);
            }

            // Reached for unclaimed replies and for pooled replies with codes not in the list
            // above; a reply with code 0 and no pooled callback is simply consumed.
            if (errorCode != 0)
            {
                Debug.Log("-------------------------------------------> errorCode : " + errorCode);
                GlobalSystemPopup.OpenPopup(true);
                // The popup first shows the raw error name; the cases below may replace its text
                // or its close action.
                GlobalSystemPopup.SetPopup("!", errorCode.ToString(), false);

                switch (errorCode)
                {
                    // In the Dungeon scene, confirming goes back to the contents scene; in other
                    // scenes the popup only shows the error.
                    case creatures.ErrorCode.kNotExistRaid:
                    case creatures.ErrorCode.kEndRaid:
                    case creatures.ErrorCode.kCalculatingChallengeArenaReward:
                        if (SceneChanger.curScene == SceneList.Dungeon)
                            GlobalSystemPopup.SetConfirmationFunc(GameHandler.dungeonUI.GotoContentsScene);
                        break;

                    case creatures.ErrorCode.kServerFull:
                    case creatures.ErrorCode.kNotAbleInCurrentState:
                    case creatures.ErrorCode.kNotConnectedServer:
                    case creatures.ErrorCode.kCannotClearDungeon:
                    case creatures.ErrorCode.kInvalidVersion:
                    case creatures.ErrorCode.kNeedUpdate:
                    case creatures.ErrorCode.kHostTagIsNull:
                    case creatures.ErrorCode.kCannotContinuePlay:
                    case creatures.ErrorCode.kNotExistServer:
                        // For these listed RMI ids, an open search popup is closed and no close
                        // action is set. For any other id, the popup becomes a restart prompt
                        // whose close action depends on the market platform.
                        if (received.rmi_id == 5143 || received.rmi_id == 5146 || received.rmi_id == 5141 || received.rmi_id == 6000
                            || received.rmi_id == 8002 || received.rmi_id == 8001 || received.rmi_id == 8010 || received.rmi_id == 8011)
                        {
                            SearchPopup searchPopup = ((Component)PopupBase.GetPopup(PopupUINo.SearchPopup)).GetComponent<SearchPopup>();
                            if (searchPopup.isOpen)
                                searchPopup.ClosePopup();

                            GlobalSystemPopup.SetCloseAfterFunc(null);
                        }
                        else
                        {
                            GlobalSystemPopup.SetPopup("Title_ConnectError_Restart", "Cont_ConnectError_Restart", false);
                            if (CreaturesConfig.MarketPlatform == MarketPlatform.PG)
                                GlobalSystemPopup.SetCloseAfterFunc(YcAccount.YcLogout);
                            else if (CreaturesConfig.MarketPlatform == MarketPlatform.MJ)
                                GlobalSystemPopup.SetCloseAfterFunc(MJAccount.MJLogout);
                            else
                                GlobalSystemPopup.SetCloseAfterFunc(ReStartGame);
                        }
                        break;
                }
            }

            // Every reply that gets this far returns true, whether or not anything handled it.
            return true;
        }

        /// <summary>
        /// Clears dungeon and repeat-battle state, disconnects and then destroys all four network
        /// handler singletons and the dialog popup, and loads the Logo scene directly. Each
        /// Disconnect runs before the matching Destroy, so each client is closed before its object
        /// goes away.
        /// </summary>
        public void ReStartGame()
        {
            Util.LOG.DebugNetwork("ReStartGame()");
            WaitCollider.Close();

            GSingleton<StorageDungeon>.instance.lastViewNo = ViewNo.None;
            GSingleton<StorageDungeon>.instance.dungeonResultState = DungeonResultState.None;
            GSingleton<StorageDungeon>.instance.dungeonProcessorType = DungeonProcessorType.None;
            GSingleton<StorageUser>.instance.IsRepetitionBattle = false;

            NetSingleton<ArenaNetHandler_Clone>.instance.DisconnectServer();
            NetSingleton<GameNetHandler_Clone>.instance.DisconnectServer();
            NetSingleton<ChatNetHandler_Clone>.instance.DisconnectServer();
            NetSingleton<LoginNetHandlder_Clone>.instance.DisconnectServer();

            Destroy(NetSingleton<ArenaNetHandler_Clone>.instance.gameObject);
            Destroy(NetSingleton<GameNetHandler_Clone>.instance.gameObject);
            Destroy(NetSingleton<ChatNetHandler_Clone>.instance.gameObject);
            Destroy(NetSingleton<LoginNetHandlder_Clone>.instance.gameObject);
            Destroy(MonoSingleton<DialogPopup>.instance.gameObject);

            SceneChanger.ChangeSceneDirect(SceneList.Logo);
        }

        public void QuitGame()
        {
            Application.Quit();
        }

        /// <summary>
        /// Worked example, with a drop at t=0: reconnects fire at about 2.5, 5 and 7.5 seconds, and
        /// so on while under 15 seconds from the popup stamp. From 15 to 20 seconds nothing is
        /// retried, and at 20 seconds a restart popup opens and the loop stops. A join stops it
        /// earlier.
        /// </summary>
        private void UpdateReconnectServer()
        {
            if (_isProcessReconnecting == false)
                return;

            _processReconnectTime = Time.time - _startReconnectTime;
            _processOpenPopupTime = Time.time - _startOpenPopupTime;

            if (_processReconnectTime >= 2.5f && _processOpenPopupTime < 15f)
            {
                OnReconnectServer();
                _startReconnectTime = Time.time;
                _processReconnectTime = 0f;
            }

            // Resets the popup stamp and stops the loop, so a later drop before login starts fresh
            // timers.
            if (_processOpenPopupTime >= 20f)
            {
                GlobalSystemPopup.OpenPopup(true);
                GlobalSystemPopup.SetPopup("Title_ConnectError_Restart", "Cont_ConnectError_Restart", false);
                if (CreaturesConfig.MarketPlatform == MarketPlatform.PG)
                    GlobalSystemPopup.SetConfirmationFunc(YcAccount.YcLogout);
                else if (CreaturesConfig.MarketPlatform == MarketPlatform.MJ)
                    GlobalSystemPopup.SetConfirmationFunc(MJAccount.MJLogout);
                else
                    GlobalSystemPopup.SetConfirmationFunc(ReStartGame);

                _startOpenPopupTime = Time.time;
                _processOpenPopupTime = 0f;
                _isProcessReconnecting = false;
                WaitCollider.Close();
            }

            // A successful join ends the loop at the end of this frame's checks.
            if (_isConnecting)
                _isProcessReconnecting = false;
        }
    }

    /// <summary>
    /// One startup data request: a command, the handler it is sent to, and a processor that can
    /// mark it as not needed. isReceived turns true after the reply callback runs, or when
    /// CheckRequestException skips the send.
    /// </summary>
    public abstract class RequestGameInfo
    {
        protected RequestGameInfoProcessor _requestGameInfoProcessor;

        public enum REQUEST_TARGET
        {
            None = -1,
            GAME = 0,
            ARENA = 1,
            CHAT = 2,
        }

        private creatures.C2S_Command _command = creatures.C2S_Command.GET_MY_INFO;
        public creatures.C2S_Command command { get { return _command; } }

        private REQUEST_TARGET _requestTarget = REQUEST_TARGET.None;
        protected bool _isReceived;
        public bool isReceived { get { return _isReceived; } }

        public RequestGameInfo(creatures.C2S_Command command, REQUEST_TARGET requestTarget, RequestGameInfoProcessor requestProcessor)
        {
            _command = command;
            _requestTarget = requestTarget;
            _requestGameInfoProcessor = requestProcessor;
        }


        /// <summary>
        /// Nothing is sent when CheckRequestException says the data is not needed. Otherwise the
        /// request goes out with Response as the pooled callback, so Send's overlay and deferral
        /// rules apply.
        /// </summary>
        public void Request()
        {
            if (CheckRequestException())
                return;

            creatures.Request request = new creatures.Request();
            request.serial = 1;

            // 길드 챗 기준 라스트 오더
            if(_command == creatures.C2S_Command.GET_MY_GUILD_INFO)
            {
                request.chat_id = ChatData.guildChatLastOrder;
            }

            // 스킴 링크
            if(Application.platform == RuntimePlatform.IPhonePlayer)
            {
                if(_command == creatures.C2S_Command.GET_MY_INFO)
                {
                    string scheme_link = PlayerPrefs.GetString("scheme_creatures_link");
                    if(string.IsNullOrEmpty(scheme_link) == false && scheme_link.StartsWith("creatureslink://"))
                    {
                        request.coupon_code = scheme_link.Replace("creatureslink://", string.Empty);
                    }
                    PlayerPrefs.DeleteKey("scheme_creatures_link");
                }
            }

            // With REQUEST_TARGET.None nothing is sent and isReceived stays false.
            switch (_requestTarget)
            {
                case REQUEST_TARGET.GAME:
                    NetSingleton<GameNetHandler_Clone>.instance.Send(_command, request, Response, true, NorreNor.EncryptionMode.kNone);
                    break;
               
                case REQUEST_TARGET.ARENA:
                    NetSingleton<ArenaNetHandler_Clone>.instance.Send(_command, request, Response, true, NorreNor.EncryptionMode.kNone);
                    break;

                case REQUEST_TARGET.CHAT:
                    NetSingleton<ChatNetHandler_Clone>.instance.Send(_command, request, Response, true, NorreNor.EncryptionMode.kNone);
                    break;
            }
        }

        /// <summary>
        /// isReceived is set only after CallbackFunc returns, so an exception in the callback
        /// leaves it false.
        /// </summary>
        public void Response(creatures.Response msg)
        {
            CallbackFunc(msg);
            _isReceived = true;
        }

        public abstract void CallbackFunc(creatures.Response msg);




        /// <summary>
        /// Without a processor nothing is skipped. Each case marks the request done without
        /// sending. The method returns isReceived itself, so a request that already got its reply
        /// is not sent again.
        /// </summary>
        private bool CheckRequestException()
        {
            if (_requestGameInfoProcessor == null)
                return false;

            switch (_command)
            {
                case creatures.C2S_Command.GET_CONTENTS_CONTROL:
                    {
                        if (SceneLoader._isOneTimeRequest)
                            _isReceived = true;
                    }
                    break;

                case creatures.C2S_Command.GET_MY_GUILD_INFO:
                    {
                        if (_requestGameInfoProcessor.isJoinGuild == false)
                            _isReceived = true;
                    }
                    break;

                // With the event active, the request is skipped only when reward data is already
                // stored; with the event inactive, it is always skipped.
                case creatures.C2S_Command.GET_RUBY_KING_EVENT_REWARD_INFO:
                    {
                        if (GSingleton<NewMarkInfo>.instance.IsEnableEvent(NM_CATEGORY.EVENT_RUBYKING))
                        {
                            if (GSingleton<StorageUser>.instance.rubyKingRewardDataList.Count > 0)
                                _isReceived = true;
                        }
                        else
                            _isReceived = true;
                    }
                    break;
            }

            return _isReceived;
        }
    }

    public class RequestGetMyInfo : RequestGameInfo
    {
        public RequestGetMyInfo(RequestGameInfoProcessor requestProcessor)
            : base(creatures.C2S_Command.GET_MY_INFO, REQUEST_TARGET.GAME, requestProcessor)
        {

        }

        public override void CallbackFunc(creatures.Response msg)
        {
            if (_requestGameInfoProcessor != null)
            {
                // These processor flags are set even for an empty profile; the storage updates
                // below run only when the profile is not empty.
                _requestGameInfoProcessor.isMyInfoEmpty = msg.my_info.empty;

                // When the player info reports PvP, the arena handler's minimum-data flag is
                // cleared.
                _requestGameInfoProcessor.isReconnectArena = msg.my_info.is_pvp;
                if (_requestGameInfoProcessor.isReconnectArena)
                    NetSingleton<ArenaNetHandler_Clone>.instance.isReceivedMinimumData = false;

                // CheckRequestException reads isJoinGuild to decide whether GET_MY_GUILD_INFO is
                // sent.
                if (msg.my_info.guild_id > 0)
                    _requestGameInfoProcessor.isJoinGuild = true;
                else
                    _requestGameInfoProcessor.isJoinGuild = false;
            }

            if (msg.my_info.empty == false)
            {
                ChatData.LoadChatData();
                GSingleton<StorageUser>.instance.SetMyInfo(msg.my_info);

                GSingleton<NewMarkInfo>.instance.SetActiveEvent(NM_CATEGORY.EVENT_FIRST_PURCHASE, msg.is_first_purchase_event);
                GSingleton<StorageUser>.instance.first_purchase_index.Clear();
                GSingleton<StorageUser>.instance.first_purchase_index.AddRange(msg.first_purchase_index);

                GSingleton<StorageUser>.instance.isFirst_gacha = msg.is_first_gacha;
                GSingleton<StorageUser>.instance.isFirst_itemGacha = msg.is_first_item_gacha;

                GSingleton<StorageUser>.instance.purchase_bonus_percent = msg.purchase_bonus_percent;
                GSingleton<StorageUser>.instance.purchase_bonus_end_date = msg.purchase_bonus_end_date;
                // Records the local time of receipt next to the server's end date.
                GSingleton<StorageUser>.instance.purchase_bonus_end_data_time = System.DateTime.Now;

                GSingleton<NewMarkInfo>.instance.SetActiveEvent(NM_CATEGORY.EVENT_PACKAGE_BUY_RANKUP, msg.has_purchased_grown_up_package);
                GSingleton<NewMarkInfo>.instance.SetActiveEvent(NM_CATEGORY.EVENT_PACKAGE_BUY_ADVENT, msg.has_purchased_adventure_package);

                GSingleton<StorageUser>.instance.substacnePackageEventId = msg.substance_package_event_id;
                GSingleton<StorageUser>.instance.isPurchasedSubstancePackage = msg.has_purchased_substance_package;
                // A positive event id turns the substance package mark on; zero or less turns it
                // off.
                if (msg.substance_package_event_id > 0)
                    GSingleton<NewMarkInfo>.instance.SetActiveEvent(NM_CATEGORY.EVENT_SUBSTANCE_PACKAGE, true);
                else
                    GSingleton<NewMarkInfo>.instance.SetActiveEvent(NM_CATEGORY.EVENT_SUBSTANCE_PACKAGE, false);

                if (SceneLoader._isFirstGeyMyInfo == false)
                    SceneLoader._isFirstGeyMyInfo = true;

                // Chat connects only after a non-empty profile is stored, and it is given no login
                // callback.
                NetSingleton<ChatNetHandler_Clone>.instance.ConnectServer(null);
            }
        }

    }

    public class RequestCreatureList : RequestGameInfo
    {
        public RequestCreatureList(RequestGameInfoProcessor requestProcessor)
            : base(creatures.C2S_Command.GET_CREATURE_LIST, REQUEST_TARGET.GAME, requestProcessor)
        { }

        /// <summary>
        /// Passes the whole reply to the user store, whatever its error code.
        /// </summary>
        public override void CallbackFunc(creatures.Response msg)
        {
            GSingleton<StorageUser>.instance.SetCreatureList(msg);
        }
    }

    public class RequestItemList : RequestGameInfo
    {
        public RequestItemList(RequestGameInfoProcessor requestProcessor)
            : base(creatures.C2S_Command.GET_ITEM_LIST, REQUEST_TARGET.GAME, requestProcessor)
        { }

        /// <summary>
        /// Passes the whole reply to the user store, whatever its error code.
        /// </summary>
        public override void CallbackFunc(creatures.Response msg)
        {
            GSingleton<StorageUser>.instance.SetItemList(msg);
        }
    }
}
