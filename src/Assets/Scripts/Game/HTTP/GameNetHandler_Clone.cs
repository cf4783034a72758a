/*
 * Runs the game-server connection. It logs in with stored server info and reacts to server push
 * notices by updating user, guild, chat and popup state. It also drives the reconnect chains. A
 * first login or a reconnect runs in this order: login server reply, game server connect, package
 * popups and push setup, then either the caller's completion callback or GET_MY_INFO, followed by
 * GET_MY_GUILD_INFO for guild members. WaitCollider is opened when a connect or reconnect starts
 * and is closed at the end of each chain. The friend-match flag is shared between the notice
 * handler and the accept and cancel actions, so once NOTIFY_START_MATCHING_FRIEND has set it,
 * neither action sends a request.
 */
using System;
using System.Collections;
using UnityEngine;
using NorreNor;
using creatures;

namespace Creatures
{
    /// <summary>
    /// Network handler for the game server. OnInitialize tags it as NetHandlerType.Game, and it
    /// overrides the base hooks for login, reconnect, per-frame polling and incoming messages.
    /// </summary>
    public sealed class GameNetHandler_Clone : NetHandler
    {
        /// <summary>
        /// Callback shape for going back to the main UI view, used when the guild member level
        /// notice reports this user as kicked out.
        /// </summary>
        public delegate void GotoMainUIView();
        #region Variables.

        /// <summary>
        /// Polled in OnFrameMove. Setting it true shows the logout popup once on the next frame,
        /// and the flag is then reset to false.
        /// </summary>
        public bool _isLogout = false;
        /// <summary>
        /// Set through SetGotoMainUIView and may stay null. When null, the guild kickout notice
        /// only clears the guild data.
        /// </summary>
        private GotoMainUIView _gotoMainUIView = null;
        #endregion Variables.

        #region Default_Methods.

        public void SetGotoMainUIView(GotoMainUIView func)
        {
            _gotoMainUIView = func;
        }

        protected override void OnInitialize()
        {
            _netHandlerType = NetHandlerType.Game;
        }

        /// <summary>
        /// Blocks input with WaitCollider, then drops every connection and logs in through the
        /// login server again. The collider is closed only at the end of the GET_MY_INFO or guild
        /// info chain.
        /// </summary>
        protected override void OnReconnectServer()
        {
            WaitCollider.Open();

            Debug.Log("Reconnecting");
            Debug.Log("GameNetHandler> Reconnecting");
            ReconnectLoginServer();
        }

        /// <summary>
        /// Sends SERVER_LOGIN with the ids held in _serverInfo, so SetServerInfo must have filled
        /// it beforehand. The user id is also copied into StorageUser before the reply arrives.
        /// Success is recorded in the default branch of OnChildProcessReceivedMessage.
        /// </summary>
        protected override void OnLoginServer(ResponseDelegate loginCallBack)
        {
            Request request = new Request();
            request.user_id = _serverInfo.user_id;
            request.auth_id = _serverInfo.auth_id;
            request.guild_id = _serverInfo.guild_id;

            GSingleton<StorageUser>.instance.userId = _serverInfo.user_id;
            Send(C2S_Command.SERVER_LOGIN, request, loginCallBack, true, EncryptionMode.kNone);
        }

        /// <summary>
        /// Dispatches one incoming message by id. Handled notices return true.
        /// NOTIFY_REFRESH_CHALLENGE_INFO, a friend-match start with no search popup found, and
        /// every unlisted id (including the SERVER_LOGIN reply) reach the final return false.
        /// </summary>
        protected override bool OnChildProcessReceivedMessage(int rmiID, Response msg)
        {
            switch (rmiID)
            {
                case (int)S2C_Command.NOTIFY_CHANGE_USER_INFO:
                    // Gem and VIP values are stored in every scene. The top bar and main view are
                    // refreshed only in the Contents scene.
                    GSingleton<StorageUser>.instance.gem = msg.server_gem;
                    GSingleton<StorageUser>.instance.vipPoint = msg.server_vip_point;
                    GSingleton<StorageUser>.instance.vipLevel = msg.server_vip_grade;

                    if (SceneChanger.curScene == SceneList.Contents)
                    {
                        ContentsViewBase._topUserInfo.RefreshData();
                        MainUIView mainUi = (MainUIView)ContentsViewBase.GetView(ViewNo.MainUIView);
                        mainUi.RefreshUserInfo();
                    }
                    return true;
                #region IAP.

                // Both purchase notices are passed unchanged to PurchaseManager.DefaultCallback.
                case (int)S2C_Command.NOTIFY_PRE_PURCHASE:
                    #region IAP.

                    PurchaseManager.DefaultCallback(msg);
                    #endregion IAP.

                    return true;
                case (int)S2C_Command.NOTIFY_PURCHASE_ITEM:
                    #region IAP.

                    PurchaseManager.DefaultCallback(msg);
                    #endregion IAP.

                    return true;
                #endregion

                case (int)S2C_Command.NOTIFY_KICKOUT:
                    // Kickout shows a global popup, and QuitGame runs only once the player closes
                    // it, through the close-after callback.
                    GlobalSystemPopup.OpenPopup();
                    GlobalSystemPopup.SetPopup("Title_Kickout", "Cont_Kickout");
                    GlobalSystemPopup.SetCloseAfterFunc(QuitGame);
                    return true;

                case (int)S2C_Command.NOTIFY_NEWS:
                    // Each notice in the list opens its own popup, so several notices open several
                    // popups in list order.
                    for (int i = 0; i < msg.server_notice.Count; ++i)
                    {
                        Response.ServerNotice serverNotice = msg.server_notice[i];

                        if (serverNotice.notice_type == Response.ServerNotice.NoticeType.MAINTENANCE)
                        {
                            string msgContent = serverNotice.content;

                            // The localized closing line, filled with remain_time, is appended
                            // only when remain_time is positive. With 0 or less, the content is
                            // shown as it is.
                            if (0 < serverNotice.remain_time)
                            {
                                msgContent = Util.Text.StringFormat(serverNotice.content, "\n",
                                                                    Util.Localize.GetLocalizeText("Cont_CloseServer03", serverNotice.remain_time));
                            }

                            InstancePopup.OpenAndSetPopup(msgContent);

                            if (serverNotice.remain_time == 1)
                            {
                                // When remain_time is exactly 1, Unity's Invoke calls the method
                                // named CloseApplication on this component after 60 seconds.
                                Invoke("CloseApplication", 60.0f);
                            }
                        }
                        else if (serverNotice.notice_type == Response.ServerNotice.NoticeType.POPUP)
                        {
                            // Popup-type notices are shown only when remain_time is -1. Any other
                            // value shows nothing.
                            if (serverNotice.remain_time == -1)
                            {
                                InstancePopup.OpenAndSetPopup(serverNotice.content);
                            }
                        }
                    }
                    return true;

                case (int)S2C_Command.NOTIFY_DUPLICATED_LOGIN:
                    GlobalSystemPopup.OpenPopup();
                    GlobalSystemPopup.SetPopup("!", "kDuplicatedLogin");
                    GlobalSystemPopup.SetCloseAfterFunc(QuitGameByDuplicateLogin);
                    return true;

                case (int)S2C_Command.NOTIFY_MATCHING_FRIEND:
                    // A new friend request clears the flag, so the accept and cancel actions will
                    // send their requests again.
                    _isReceive_NOTIFY_CANCEL_MATCHING_Friend = false;

                    // Outside the Contents scene, or during repetition battles, the request is
                    // refused at once with CANCEL_MATCHING and no popup is shown.
                    if (SceneChanger.curScene != SceneList.Contents)
                    {
                        FriendMatchingCancel();
                        return true;
                    }

                    if (StorageUser.instance.IsRepetitionBattle)
                    {
                        FriendMatchingCancel();
                        return true;
                    }

                    // Otherwise the player chooses: confirming runs FriendMatchingAccept, and
                    // cancelling runs FriendMatchingCancel.
                    GlobalSystemPopup.OpenPopup();
                    string message = Util.Localize.GetLocalizeText("Cont_RequestFriendBattle", msg.nickname);
                    GlobalSystemPopup.SetPopup("Title_RequestFriendBattle", message, true);
                    GlobalSystemPopup.SetConfirmationFunc(FriendMatchingAccept);
                    GlobalSystemPopup.SetCancelFunc(FriendMatchingCancel);
                    return true;
                case (int)S2C_Command.NOTIFY_START_MATCHING_FRIEND:
                    // While the next scene is the dungeon, an error popup is shown instead. Its
                    // confirm action logs out on the PG or MJ platform, and on any other platform
                    // restarts through ArenaNetHandler_Clone.ReStartGame.
                    if (SceneChanger.nextScene == SceneList.Dungeon)
                    {
                        GlobalSystemPopup.OpenPopup();
                        GlobalSystemPopup.SetPopup("Title_Error", "Cont_PvpArenaUnaccessile");

                        if (CreaturesConfig.MarketPlatform == MarketPlatform.PG)
                        {
                            GlobalSystemPopup.SetConfirmationFunc(YcAccount.YcLogout);
                        }
                        else if (CreaturesConfig.MarketPlatform == MarketPlatform.MJ)
                        {
                            GlobalSystemPopup.SetConfirmationFunc(MJAccount.MJLogout);
                        }
                        else
                        {
                            GlobalSystemPopup.SetConfirmationFunc(NetSingleton<ArenaNetHandler_Clone>.instance.ReStartGame);
                        }
                        return true;
                    }
                    else
                    {
                        // This sets the flag that stops FriendMatchingAccept and
                        // FriendMatchingCancel from sending requests, then releases the input
                        // block.
                        _isReceive_NOTIFY_CANCEL_MATCHING_Friend = true;
                        WaitCollider.Close();
                        PopupBase searchPopup = PopupBase.GetPopup(PopupUINo.SearchPopup);

                        if (searchPopup != null)
                        {
                            // If the search popup is open, the current popup is closed, and the
                            // refused message is shown only when a friend match was pending. If
                            // the search popup is closed, any open popup is closed and the cancel
                            // message is shown instead.
                            if (searchPopup.isOpen)
                            {
                                PopupBase.current.ClosePopup();

                                if (SearchPopup.isFriendMatch)
                                {
                                    SearchPopup.isFriendMatch = false;
                                    InstancePopup.OpenAndSetPopup("kRefusedMatch");
                                }
                            }
                            else
                            {
                                if (PopupBase.isOpenPopup)
                                {
                                    PopupBase.current.ClosePopup();
                                }

                                InstancePopup.OpenAndSetPopup("FriendBattleCancel");
                            }
                            return true;
                        }
                    }
                    // Reached only when GetPopup returns null, so this notice then returns false.
                    break;

                case (int)S2C_Command.NOTIFY_COMPLETE_ACHIEVE:
                    // Completed achievement and quest ids are queued in DirectionFlags by kind.
                    // The all-quest notice is recorded through AddMainQuest.
                    GSingleton<DirectionFlags>.instance.AddAchievement(msg.new_achieve_data_id);
                    return true;

                case (int)S2C_Command.NOTIFY_COMPLETE_MAIN_QUEST:
                    GSingleton<DirectionFlags>.instance.AddQuest(msg.new_quest_data_id);
                    return true;

                case (int)S2C_Command.NOTIFY_COMPLETE_EVENT_QUEST:
                    GSingleton<DirectionFlags>.instance.AddEventQuest(msg.new_quest_data_id);
                    return true;

                case (int)S2C_Command.NOTIFY_COMPLETE_GUILD_QUEST:
                    GSingleton<DirectionFlags>.instance.AddGuildQuest(msg.new_quest_data_id);
                    return true;
                case (int)S2C_Command.NOTIFY_COMPLETE_ALL_QUEST:
                    GSingleton<DirectionFlags>.instance.AddMainQuest(msg.new_quest_data_id);
                    return true;

                ///< 결과 정보
                case (int)S2C_Command.NOTIFY_SEASON_END:
                    // The whole message is handed to StorageUser.SetNewSeasonData.
                    GSingleton<StorageUser>.instance.SetNewSeasonData(msg);
                    return true;

                case (int)S2C_Command.NOTIFY_REFRESH_GUILD_MEMBER_LIST:
                    Debug.Log("msg.need_reconnection : " + msg.need_reconnection);
                    // Acts only in the Contents scene. A plain refresh requests guild info
                    // straight into GuildMainView, while need_reconnection first runs the full
                    // disconnect and reconnect chain of ReconnectServerForGuildJoin.
                    if (SceneChanger.curScene == SceneList.Contents)
                    {
                        if (!msg.need_reconnection)
                        {
                            GuildMainView guild = ContentsViewBase.GetView<GuildMainView>(ViewNo.GuildMain);
                            NetSingleton<GameNetHandler_Clone>.instance.RequestGetMyGuildInfo(guild.ResponseGetMyGuildInfo);
                        }
                        else
                        {
                            ReconnectServerForGuildJoin();
                        }
                    }
                    return true;

                case (int)S2C_Command.NOTIFY_REFRESH_GUILD_INFO:
                    // 길드레벨!
                    if (StorageUser.instance.guildData.guildLevel < msg.server_guild_level)
                    {
                        // The level-up popup is checked before guildLevel is overwritten below, so
                        // it opens only when the received level is higher. For example, stored 3
                        // and received 4 shows it; stored 4 and received 4 does not.
                        InstancePopup.OpenAndSetPopup(Util.Localize.GetLocalizeText(TableMessageParser.GetContents(45), msg.server_guild_level));
                    }

                    StorageUser.instance.guildData.guildGold = msg.server_guild_gold;
                    StorageUser.instance.guildData.guildLevel = msg.server_guild_level;
                    StorageUser.instance.guildData.guildExp = msg.server_guild_exp;

                    // ability_slot is matched by index to equipAbilityList and changeDelaySecond,
                    // so both lists must be at least as long as ability_slot. A slot whose ability
                    // changed gets a fresh cooldown of GetChangeAbilityCooltime(1) seconds and a
                    // popup naming the new ability.
                    if (0 < msg.ability_slot.Count)
                    {
                        for (int i = 0; i < msg.ability_slot.Count; ++i)
                        {
                            if (StorageUser.instance.guildData.equipAbilityList[i] != msg.ability_slot[i])
                            {
                                StorageUser.instance.guildData.equipAbilityList[i] = msg.ability_slot[i];
                                StorageUser.instance.guildData.changeDelaySecond[i] = TableInitCost.GetChangeAbilityCooltime(1);

                                InstancePopup.OpenAndSetPopup(Util.Localize.GetLocalizeText(TableMessageParser.GetContents(47), TableCreatureSkill.GetName(TableGuildAbility.GetGuildAbilityIndex(msg.ability_slot[i]))));
                            }
                        }

                        // changeDelayTime is rebuilt from every changeDelaySecond entry as now
                        // plus that many seconds. For example, delays of 0 and 3600 give now and
                        // one hour from now. It is left untouched when ability_slot is empty.
                        StorageUser.instance.guildData.changeDelayTime.Clear();

                        for (int i = 0; i < StorageUser.instance.guildData.changeDelaySecond.Count; ++i)
                        {
                            StorageUser.instance.guildData.changeDelayTime.Add(DateTime.Now.AddSeconds(StorageUser.instance.guildData.changeDelaySecond[i]));
                        }
                    }

                    // Levels are applied only when both lists are non-empty and of equal length,
                    // pairing ability_index[i] with ability_level[i]. Each pair overwrites or adds
                    // a dictionary entry and opens its own popup.
                    if (0 < msg.ability_index.Count &&
                        0 < msg.ability_level.Count &&
                        msg.ability_index.Count == msg.ability_level.Count)
                    {
                        for (var i = 0; i < msg.ability_index.Count; ++i)
                        {
                            if (StorageUser.instance.guildData.guildAbilityList.ContainsKey(msg.ability_index[i]))
                            {
                                StorageUser.instance.guildData.guildAbilityList[msg.ability_index[i]] = msg.ability_level[i];
                            }
                            else
                            {
                                StorageUser.instance.guildData.guildAbilityList.Add(msg.ability_index[i], msg.ability_level[i]);
                            }

                            string str = string.Empty;

                            // Attack and defence abilities take their name from the creature skill
                            // table. Every other type takes it from the assist ability table.
                            if (TableGuildAbility.GetAbilityType(msg.ability_index[i]) == GuildAbilityType.AttackAbility ||
                                TableGuildAbility.GetAbilityType(msg.ability_index[i]) == GuildAbilityType.DefenceAbility)
                            {
                                str = TableCreatureSkill.GetName(TableGuildAbility.GetGuildAbilityIndex(msg.ability_index[i]));
                            }
                            else
                            {
                                str = TableGuildAssistAbility.GetName(TableGuildAbility.GetGuildAbilityIndex(msg.ability_index[i]));
                            }

                            InstancePopup.OpenAndSetPopup(Util.Localize.GetLocalizeText(TableMessageParser.GetContents(46), str, msg.ability_level[i]));
                        }
                    }
                    return true;

                case (int)S2C_Command.NOTIFY_SEND_GUILD_MESSAGE:
                    // A deleted message only updates an entry already in guildChatList. An unknown
                    // deleted id changes nothing.
                    if (msg.chat_msg.deleted == true)
                    {
                        long chatId = msg.chat_msg.chat_id;
                        ChatData chatData = null;
                        if (StorageUser.instance.guildChatList.TryGetValue(chatId, out chatData))
                            chatData.SetModifyChat(msg.chat_msg);
                    }
                    else
                    {
                        ChatData chatData = new ChatData(msg.chat_msg, true);

                        // A master-change message copies the writer id and name into the guild
                        // master fields. GuildMainView is refreshed only if it is the current
                        // view.
                        if (chatData.parsingType == MessageParsingType.ChangeGuildMaster)
                        {
                            StorageUser.instance.guildData.masterId = chatData.writerId;
                            StorageUser.instance.guildData.masterName = chatData.writerName;

                            if (ContentsViewBase.currentView.viewNo == ViewNo.GuildMain)
                            {
                                GuildMainView guildMainView = (GuildMainView)ContentsViewBase.GetView(ViewNo.GuildMain);
                                guildMainView.Refresh();
                            }
                        }

                        if (StorageUser.instance.guildChatList.ContainsKey(chatData.chatId))
                        {
                            chatData.SetModifyChat(msg.chat_msg);
                        }
                        else
                        {
                            // New chat ids are added to guildChatList, keyed by chatId.
                            StorageUser.instance.guildChatList.Add(chatData.chatId, chatData);
                        }

                        // 길드 탈퇴
                        if (msg.chat_msg.parsing_type == (int)MessageParsingType.LeaveGuild)
                        {
                            // Leave-guild messages also open a popup built from the parsing type
                            // and parsing string.
                            string exitMessage = TableMessageParser.GetParsingMessage(msg.chat_msg.parsing_type, msg.chat_msg.parsing_string);
                            InstancePopup.OpenAndSetPopup(exitMessage);
                        }
                    }

                    // The unread chat counter rises for every guild message notice, deleted ones
                    // included.
                    NetSingleton<ChatNetHandler_Clone>.instance.newChatCount++;
                    return true;

                case (int)S2C_Command.NOTIFY_MODIFY_GUILD_MESSAGE:
                    long msgChatId = msg.chat_msg.chat_id;
                    Debug.LogWarning("StorageUser.instance.guildChatList.Count : " + StorageUser.instance.guildChatList.Count);
                    Debug.LogWarning("Modified Chat Number : " + msg.chat_msg.chat_id);

                    // Only ids already present in guildChatList are modified. Others are ignored.
                    if (StorageUser.instance.guildChatList.ContainsKey(msgChatId))
                    {
                        ChatData chatData = null;

                        if (StorageUser.instance.guildChatList.TryGetValue(msgChatId, out chatData))
                        {
                            chatData.SetModifyChat(msg.chat_msg);
                            StorageUser.instance.guildChatList[msgChatId] = chatData;
                        }
                    }
                    return true;

                case (int)S2C_Command.NOTIFY_CHANGE_GUILD_MEMBER_LEVEL:
                    // The master id and name are replaced only when the notice carries a positive
                    // master id. The member type is always replaced.
                    if (0 < msg.guild_master_id)
                    {
                        StorageUser.instance.guildData.masterId = msg.guild_master_id;
                        StorageUser.instance.guildData.masterName = msg.guild_master_name;
                    }

                    StorageUser.instance.guildData.memberType = (GuildMemberLevel)msg.changed_level;

                    // 길드 탈퇴 당함
                    if (msg.changed_level == (int)GuildMemberLevel.Kickout)
                    {
                        // On kickout, the registered callback runs first, while guild data is
                        // still set. Only then is the guild data cleared.
                        if (_gotoMainUIView != null)
                        {
                            _gotoMainUIView();
                        }

                        StorageUser.instance.SetGuildData(null);
                    }
                    return true;

                case (int)S2C_Command.NOTIFY_COMPLETE_GUILD_PRAY:
                    // The message-table text is used as a format string, with nickname as argument
                    // 0 and support_count as argument 1.
                    string contents = TableMessageParser.GetContents(msg.parsing_type);
                    contents = string.Format(contents, msg.nickname, msg.support_count);
                    InstancePopup.OpenAndSetPopup(contents);
                    return true;

                case (int)S2C_Command.NOTIFY_REFRESH_GUILD_RAIDBOSS:
                    // When the guild raid view is current, raids with a matching raid_id get the
                    // new boss level and the view is reopened. The gold update and the popup
                    // happen in every scene.
                    if (SceneChanger.curScene == SceneList.Contents)
                    {
                        if (ContentsViewBase.currentView.viewNo == ViewNo.GuildRaidView)
                        {
                            RaidView raidView = (RaidView)ContentsViewBase.currentView;

                            for (var i = 0; i < raidView.raidList.Count; ++i)
                            {
                                if (msg.raid_info.raid_id == raidView.raidList[i]._raidInfo.raid_id)
                                {
                                    raidView.raidList[i]._raidInfo.boss_level = msg.raid_info.boss_level;
                                }
                            }

                            raidView.OpenView();
                        }
                    }

                    StorageUser.instance.guildData.guildGold = msg.server_guild_gold;

                    string raidBossMessage = TableMessageParser.GetContents(55);
                    raidBossMessage = string.Format(raidBossMessage, msg.raid_info.boss_level, Util.GameContents.GetCreatureGradeColorName(TableRaidList.GetRaidBossNo(msg.raid_info.raid_data_id)));
                    InstancePopup.OpenAndSetPopup(raidBossMessage);
                    return true;

                case (int)S2C_Command.NOTIFY_REFRESH_CHALLENGE_INFO:
                    // Stores challenge arena data, but the break means this notice returns false.
                    StorageUser.instance.SetChallengeArenaData(msg);
                    break;

                default:
                    // The SERVER_LOGIN reply lands here. error_code 0 marks the game server login
                    // as done.
                    if (rmiID == (int)C2S_Command.SERVER_LOGIN)
                    {
                        if (msg.error_code == 0)
                        {
                            _isServerLogin = true;
                        }
                    }
                    break;
            }

            return false;
        }
        #endregion Default_Methods.

        #region Using_Methods.
        /// <summary>
        /// Closes all popups and the chat, marks a friend match and opens the search popup in its
        /// waiting state. The popup opens even when the flag is set; only the ACCEPT_MATCH request
        /// is skipped then.
        /// </summary>
        private void FriendMatchingAccept()
        {
            if (PopupBase.isOpenPopup)
            {
                PopupBase.CloseAllPopup();
            }

            if (ContentsViewBase._chatView.isOpen)
            {
                ContentsViewBase._chatView.CloseChat();
            }

            ///< 결투 매칭 수락, 매칭화면으로 이동
            SearchPopup.isFriendMatch = true;

            SearchPopup searchPopup = PopupBase.GetPopup(PopupUINo.SearchPopup).GetComponent<SearchPopup>();
            searchPopup.OpenDefaultPopup();
            searchPopup.SetSearchPopup("Title_WiatFriendBattle", "Cont_WiatFriendBattle01");

            if (_isReceive_NOTIFY_CANCEL_MATCHING_Friend)
            {
                return;
            }

            Request Request = new Request();
            Request.serial = 1;
            Send(C2S_Command.ACCEPT_MATCH, Request, null, true, EncryptionMode.kNone);
        }

        /// <summary>
        /// Set true by NOTIFY_START_MATCHING_FRIEND and reset by NOTIFY_MATCHING_FRIEND. While
        /// true, accept and cancel send no request.
        /// </summary>
        private bool _isReceive_NOTIFY_CANCEL_MATCHING_Friend = false;
        /// <summary>
        /// Sends CANCEL_MATCHING with serial 1 unless the flag is set.
        /// </summary>
        private void FriendMatchingCancel()
        {
            if (_isReceive_NOTIFY_CANCEL_MATCHING_Friend)
            {
                return;
            }

            Request Request = new Request();
            Request.serial = 1;
            Send(C2S_Command.CANCEL_MATCHING, Request, null, true, EncryptionMode.kNone);
        }

        /// <summary>
        /// Drops the game, chat and login connections, then connects to the login server. The login
        /// server reply goes to ResponseReconnectLoginServerLogin, which continues the chain.
        /// </summary>
        public void ReconnectLoginServer()
        {
            DisconnectServer();
            NetSingleton<ChatNetHandler_Clone>.instance.DisconnectServer();
            NetSingleton<LoginNetHandlder_Clone>.instance.DisconnectServer();
            NetSingleton<LoginNetHandlder_Clone>.instance.ConnectServer(ResponseReconnectLoginServerLogin);
        }

        /// <summary> 첫 로그인 (LoginManager): 재접속과 같은 LOGIN 응답 처리, SERVER_LOGIN 후 GET_MY_INFO 대신 loginCompleteCallback </summary>
        public void LoginGameServer(Response loginServerMsg, ResponseDelegate loginCompleteCallback)
        {
            // The stored callback is read and cleared only once the game server connect reply
            // arrives, so one stored callback serves exactly one login.
            _loginCompleteCallback = loginCompleteCallback;
            ResponseReconnectLoginServerLogin(loginServerMsg);
        }
        /// <summary>
        /// Null for a plain reconnect. It is non-null only between LoginGameServer and the game
        /// server connect reply.
        /// </summary>
        ResponseDelegate _loginCompleteCallback;

        /// <summary>
        /// Handles the login server reply for both first login and reconnect. It stores game and
        /// chat server info, closes the login connection, loads saved data and options, records
        /// notices, applies server option flags, then connects to the game server.
        /// </summary>
        void ResponseReconnectLoginServerLogin(Response msg)
        {
            Util.LOG.DebugUI("GameNetHandler > ResponseReconnectLoginServerLogin() : USER ID = " + msg.server_info.user_id);
            Util.LOG.DebugUI("GameNetHandler > ResponseReconnectLoginServerLogin() : LOGIN SERVER IP = " + msg.server_info.server_ip);

            StorageUser.instance.userId = msg.server_info.user_id;

            ///< 게임서버 계정 정보.
            NetSingleton<GameNetHandler_Clone>.instance.SetServerInfo(msg.server_info);
            NetSingleton<ChatNetHandler_Clone>.instance.SetChatServerInfo(msg.chatting_server_info);

            NetSingleton<LoginNetHandlder_Clone>.instance.DisconnectServer();

            // Saved options are loaded before the server flags are applied. When option_view is
            // present, the server values overwrite the loaded ones; when it is null, the loaded
            // values stay.
            UserSaveGameData.instance.Load();
            StorageGameOption.instance.Load();
            WebViewPopupList.LoadOneDayUrlList();

            // 공지사항 보기.
            CreaturesConfig._noticeUrlList.Clear();
            CreaturesConfig._noticeActiveList.Clear();
            // The URL and active lists are cleared and refilled together, so index i in both
            // refers to the same notice.
            for (int i = 0; i < msg.server_notice.Count; ++i)
            {
                CreaturesConfig._noticeUrlList.Add(msg.server_notice[i].url);
                CreaturesConfig._noticeActiveList.Add(msg.server_notice[i].active);
            }

            if( msg.option_view != null )
            {
                // Each option is true only when its server value is exactly 1. Zero or any other
                // value gives false.
                StorageGameOption.instance.isOnOffOptionAccount  = msg.option_view.option_view == 1 ? true : false;
                StorageGameOption.instance.isOnOffOptionInfo     = msg.option_view.info_view == 1 ? true : false;
                StorageGameOption.instance.isOnOffTermsPopup     = msg.option_view.provision_view == 1 ? true : false;
                StorageGameOption.instance.isOnOffEventPopup     = msg.option_view.popup_view == 1 ? true : false;
                StorageGameOption.instance.isOnOffSMSPurchase    = msg.option_view.sms_purchase_view == 1 ? true : false;
                StorageGameOption.instance.isOnOffSNSInvite      = msg.option_view.sns_friend_view == 1 ? true : false;
            }

            // The game server connect reply goes to ResponseReconnectGameServerLogin.
            ConnectServer(ResponseReconnectGameServerLogin);
        }

        /// <summary>
        /// Runs after the game server connects. It rebuilds the three package popup lists, stores
        /// the end-popup URLs and schedules or cancels local pushes. It then either calls the
        /// stored login callback or requests GET_MY_INFO.
        /// </summary>
        private void ResponseReconnectGameServerLogin(Response msg)
        {
            string deviceModel = SystemInfo.deviceModel;
            ServiceModule.instance.packagePopupMainOpenList.Clear();
            ServiceModule.instance.packagePopupShopOpenList.Clear();
            ServiceModule.instance.packagePopupFailOpenList.Clear();

            for (int i = 0; i < msg.popup_list.Count; ++i)
            {
                // A popup with a positive last_purchased_time may be skipped by its cycle. A
                // continue inside the switch moves on to the next popup in the for loop, so that
                // popup is never built. Popups never purchased are kept.
                if (0 < msg.popup_list[i].last_purchased_time)
                {
                    DateTime dtUnixTimeStampStarted = new DateTime(1970, 1, 1, 0, 0, 0, 0);
                    // last_purchased_time is read as Unix seconds from 1970-01-01 and converted to
                    // local time. For example, 86400 is one day after the epoch.
                    DateTime lastPurchaseTime = dtUnixTimeStampStarted.AddSeconds(msg.popup_list[i].last_purchased_time).ToLocalTime();
                    DateTime now = DateTime.Now;

                    switch (msg.popup_list[i].second_period)
                    {
                        case (int)PackagePopupCycle.Day:
                            // Day cycle: skipped when month and day equal those of the purchase,
                            // e.g. bought 5 March and now 5 March. The year is not compared.
                            if (now.Month == lastPurchaseTime.Month &&
                                now.Day == lastPurchaseTime.Day)
                            {
                                continue;
                            }
                            break;
                        case (int)PackagePopupCycle.Week:
                            // Week cycle: the purchase day plus 7 is compared with the day count
                            // of the current month. Bought on the 28th with a 31-day current month
                            // gives 35: skipped in the same month, otherwise 35 - 31 = 4 and
                            // skipped while today is before the 4th. Bought on the 10th gives 17:
                            // skipped while today is before the 17th.
                            int thisMonthDayCount = DateTime.DaysInMonth(now.Year, now.Month);
                            int lastPurchaseTimeDay = lastPurchaseTime.Day + 7;

                            if (thisMonthDayCount < lastPurchaseTimeDay)
                            {
                                if (now.Month == lastPurchaseTime.Month)
                                {
                                    continue;
                                }
                                else
                                {
                                    lastPurchaseTimeDay -= thisMonthDayCount;

                                    if (now.Day < lastPurchaseTimeDay)
                                    {
                                        continue;
                                    }
                                }
                            }
                            else if (now.Day < lastPurchaseTimeDay)
                            {
                                continue;
                            }

                            break;
                        case (int)PackagePopupCycle.Month:
                            // Month cycle: skipped while in the same year and the current month is
                            // not after the purchase month. For example, bought in May, it is
                            // skipped in May and shown in June.
                            if (now.Year == lastPurchaseTime.Year &&
                                now.Month <= lastPurchaseTime.Month)
                            {
                                continue;
                            }
                            break;
                        case (int)PackagePopupCycle.Always:
                            // Always cycle: any popup that has been purchased is skipped.
                            continue;
                    }
                }

                // The popup and its reward entries are copied out of the message into
                // ServiceModule types.
                ServiceModule.PackagePopup packagePopup = new ServiceModule.PackagePopup();
                packagePopup.popupId = msg.popup_list[i].event_id;
                packagePopup.url = msg.popup_list[i].url;
                packagePopup.popupType = msg.popup_list[i].popup_type;
                packagePopup.firstPeriod = msg.popup_list[i].first_period;
                packagePopup.secondPeriod = msg.popup_list[i].second_period;
                packagePopup.lastPurchasedTime = msg.popup_list[i].last_purchased_time;

                packagePopup.packageList = new System.Collections.Generic.List<ServiceModule.PackagePopupReward>();
                for (int j = 0; j < msg.popup_list[i].popup_item_list.Count; ++j)
                {
                    ServiceModule.PackagePopupReward packagePopupReward = new ServiceModule.PackagePopupReward();
                    packagePopupReward.seq = msg.popup_list[i].popup_item_list[j].seq;
                    packagePopupReward.shopIndex = msg.popup_list[i].popup_item_list[j].shop_index;
                    packagePopupReward.rewardList = new System.Collections.Generic.List<Response.EventReward>();
                    packagePopupReward.rewardList.AddRange(msg.popup_list[i].popup_item_list[j].reward_list);

                    packagePopup.packageList.Add(packagePopupReward);
                }

                // Popups are routed to the main, shop or purchase-fail list by type. Any other
                // type is built and then dropped.
                if (packagePopup.popupType == (int)PackagePopupType.Force)
                {
                    ServiceModule.instance.packagePopupMainOpenList.Add(packagePopup);
                }
                else if (packagePopup.popupType == (int)PackagePopupType.CashShopBefore)
                {
                    ServiceModule.instance.packagePopupShopOpenList.Add(packagePopup);
                }
                else if (packagePopup.popupType == (int)PackagePopupType.CashShopFail)
                {
                    ServiceModule.instance.packagePopupFailOpenList.Add(packagePopup);
                }
            }

            StorageUser.instance.closePopupMoreGameURL = msg.end_popup_more_game_url;
            StorageUser.instance.closePopupWebURL = msg.end_popup_web_view_url;

            // With push on, the 24-hour and 7-day retention pushes are scheduled. With push off,
            // the stored reservations are cancelled, where -1 is treated as no stored reservation.
            if (StorageGameOption.instance.isPushOn)
            {
                ServiceModule.AddLocalPushRetention24h();
                ServiceModule.AddLocalPushRetention7day();
            }
            else
            {
                int localPushId = UserSaveGameData.instance.localPushId24h;

                if (localPushId != -1)
                {
                    ServiceModule.CancelReservedNotification(localPushId);
                }

                localPushId = UserSaveGameData.instance.localPushId7Day;

                if (localPushId != -1)
                {
                    ServiceModule.CancelReservedNotification(localPushId);
                }
            }

            if (_loginCompleteCallback != null)
            {
                // The callback is copied and cleared before it runs, so a callback that stores a
                // new one through LoginGameServer is not wiped. Later reconnects then take the
                // GET_MY_INFO path.
                ResponseDelegate loginCompleteCallback = _loginCompleteCallback;
                _loginCompleteCallback = null;
                loginCompleteCallback(msg);
                return;
            }

            Request Request = new Request();
            Request.serial = 1;

            // A non-null coupon number from SchemeController is attached to GET_MY_INFO, and
            // SchemeController.CleanUrl is then called.
            string couponNumber = SchemeController.CouponNumber;

            if (couponNumber != null)
            {
                Request.coupon_code = couponNumber;
                SchemeController.CleanUrl();
            }

            Send(C2S_Command.GET_MY_INFO, Request, ResponseReconnectGetMyInfo, true, EncryptionMode.kNone);
        }

        /// <summary>
        /// When my_info is not empty, it loads chat data, stores user info and purchase event
        /// flags, and reconnects the chat server. Guild membership is read before the empty check,
        /// so a positive guild_id leads to GET_MY_GUILD_INFO either way.
        /// </summary>
        private void ResponseReconnectGetMyInfo(Response msg)
        {
            bool isGuildMember = false;

            if (msg.my_info.guild_id > 0)
            {
                isGuildMember = true;
            }

            if (!msg.my_info.empty)
            {
                ChatData.LoadChatData();
                GSingleton<StorageUser>.instance.SetMyInfo(msg.my_info);
                NewMarkInfo.instance.SetActiveEvent(NM_CATEGORY.EVENT_FIRST_PURCHASE, msg.is_first_purchase_event);

                GSingleton<StorageUser>.instance.first_purchase_index.Clear();
                GSingleton<StorageUser>.instance.first_purchase_index.AddRange(msg.first_purchase_index);

                GSingleton<StorageUser>.instance.isFirst_gacha = msg.is_first_gacha;
                GSingleton<StorageUser>.instance.isFirst_itemGacha = msg.is_first_item_gacha;
                GSingleton<StorageUser>.instance.purchase_bonus_percent = msg.purchase_bonus_percent;
                GSingleton<StorageUser>.instance.purchase_bonus_end_date = msg.purchase_bonus_end_date;
                // The bonus end date is stored as received, paired with the local time at which it
                // arrived.
                GSingleton<StorageUser>.instance.purchase_bonus_end_data_time = DateTime.Now;

                NewMarkInfo.instance.SetActiveEvent(NM_CATEGORY.EVENT_PACKAGE_BUY_RANKUP, msg.has_purchased_grown_up_package);
                NewMarkInfo.instance.SetActiveEvent(NM_CATEGORY.EVENT_PACKAGE_BUY_ADVENT, msg.has_purchased_adventure_package);

                GSingleton<StorageUser>.instance.substacnePackageEventId = msg.substance_package_event_id;
                GSingleton<StorageUser>.instance.isPurchasedSubstancePackage = msg.has_purchased_substance_package;

                // The substance package mark is active only for a positive event id.
                if (msg.substance_package_event_id > 0)
                {
                    NewMarkInfo.instance.SetActiveEvent(NM_CATEGORY.EVENT_SUBSTANCE_PACKAGE, true);
                }
                else
                {
                    NewMarkInfo.instance.SetActiveEvent(NM_CATEGORY.EVENT_SUBSTANCE_PACKAGE, false);
                }

                if (!SceneLoader._isFirstGeyMyInfo)
                {
                    SceneLoader._isFirstGeyMyInfo = true;
                }

                // 채팅서버 재접속
                NetSingleton<ChatNetHandler_Clone>.instance.ConnectServer(null);
            }

            // WaitCollider is closed here for non-members, and for members after the guild info
            // reply, ending the reconnect chain.
            if (isGuildMember)
            {
                // 길드 정보 받아오기
                ChatData.LoadChatData();

                Request Request = new Request();
                // chat_id carries the last loaded guild chat order, which is why LoadChatData runs
                // just before.
                Request.chat_id = ChatData.guildChatLastOrder;
                Send(C2S_Command.GET_MY_GUILD_INFO, Request, ResponseReconnectGetMyGuildInfo, true, EncryptionMode.kNone);
            }
            else
            {
                WaitCollider.Close();
            }
        }

        private void ResponseReconnectGetMyGuildInfo(Response msg)
        {
            // Stores the guild data and closes the WaitCollider opened when the reconnect started.
            StorageUser.instance.SetGuildData(msg.my_guild_info);
            WaitCollider.Close();
        }

        #endregion Using_Methods.

        #region Interface.

        protected override void OnConnectServer()
        {
            WaitCollider.Open();
        }

        protected override void OnDisconnectServer()
        {
            Util.LOG.DebugNetwork("Disconnecting Game Server");
        }

        /// <summary>
        /// When _isLogout is true, it resets the flag and shows the logout popup, so one set shows
        /// one popup. Confirming loads the login scene through ChangeLoginScene.
        /// </summary>
        protected override void OnFrameMove()
        {
            if (_isLogout)
            {
                _isLogout = false;
                WaitCollider.Close();

                GlobalSystemPopup.OpenPopup();
                GlobalSystemPopup.SetPopup("Title_Logout", "Cont_Logout", true);
                GlobalSystemPopup.SetConfirmationFunc(ChangeLoginScene);
            }
        }

        protected override void OnLeaveServerCallback()
        {

        }

        void ChangeLoginScene()
        {
            Debug.Log("Change Login scene");
            // Loads the scene at build index 0.
            Application.LoadLevel(0);
        }

        #endregion Interface.

        #region Others.

        public void DisconnectAllServer()
        {

        }

        void RedirectionLogin()
        {
            SceneChanger.ChangeScene(SceneList.Title);
        }

        /// <summary>
        /// Guild reconnect chain: open WaitCollider, drop the game connection, wait 0.5 s and
        /// connect to the login server. It then stores the new game and chat server info, drops the
        /// login connection, waits 0.5 s, reconnects the game server and requests guild info for
        /// GuildMainView. It does not reload saved data or request GET_MY_INFO.
        /// </summary>
        public void ReconnectServerForGuildJoin()
        {
            WaitCollider.Open();
            StartCoroutine(ReconnectServerForGuildJoinCoroutine());
        }

        IEnumerator ReconnectServerForGuildJoinCoroutine()
        {
            DisconnectServer();
            yield return new WaitForSeconds(0.5f);
            NetSingleton<LoginNetHandlder_Clone>.instance.ConnectServer(ReconnectServerAndGuildJoin);
        }


        void ReconnectServerAndGuildJoin(Response msg)
        {
            // The new server info is stored from the login reply before the game server is
            // reconnected, so the reconnect uses it.
            SetServerInfo(msg.server_info);

            NetSingleton<ChatNetHandler_Clone>.instance.SetChatServerInfo(msg.chatting_server_info);
            StartCoroutine(ReconnectServerAndGuildJoinCoroutine());
        }

        IEnumerator ReconnectServerAndGuildJoinCoroutine()
        {
            NetSingleton<LoginNetHandlder_Clone>.instance.DisconnectServer();
            yield return new WaitForSeconds(0.5f);
            ConnectServer(RefreshGuildInfo);
        }

        void RefreshGuildInfo(Response msg)
        {
            // The guild info reply goes straight to GuildMainView. WaitCollider is closed right
            // after sending, not when the reply arrives.
            GuildMainView guild = ContentsViewBase.GetView<GuildMainView>(ViewNo.GuildMain);
            NetSingleton<GameNetHandler_Clone>.instance.RequestGetMyGuildInfo(guild.ResponseGetMyGuildInfo);
            WaitCollider.Close();
        }


        /// <summary>
        /// Loads chat data first so chat_id carries the last guild chat order. The reply goes to
        /// the given delegate.
        /// </summary>
        public void RequestGetMyGuildInfo(ResponseDelegate response)
        {
            ChatData.LoadChatData();

            Request Request = new Request();
            Request.chat_id = ChatData.guildChatLastOrder;
            Send(C2S_Command.GET_MY_GUILD_INFO, Request, response, true, EncryptionMode.kNone);
        }

        private void QuitGameByDuplicateLogin()
        {
            // In the editor, the game restarts instead of quitting. Elsewhere, the arena, game,
            // chat and login connections are dropped before the application quits.
            if (Application.isEditor)
            {
                ReStartGame();
                return;
            }
            else
            {
                NetSingleton<ArenaNetHandler_Clone>.instance.DisconnectServer();
                NetSingleton<GameNetHandler_Clone>.instance.DisconnectServer();
                NetSingleton<ChatNetHandler_Clone>.instance.DisconnectServer();
                NetSingleton<LoginNetHandlder_Clone>.instance.DisconnectServer();

                Application.Quit();
            }
        }
        #endregion Others.
    }
}
