/*
 * Keeps a chat panel with a guild tab and an all-players tab, each filled with ChatItem prefabs
 * built from ChatData held in StorageUser. Awake wires the buttons and hides the panel; OnEnable
 * starts two per-frame coroutines that poll ChatData's static order counters and add new lines.
 * OpenChat and CloseChat show and hide the panel, and ToggleChatMode swaps the visible list, the
 * send buttons and the tab marker. Sending goes through SendChat, which filters and trims the text
 * and posts it to the game server, with ResponseChat handling the reply according to the last
 * _sendType.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
/// <summary>
/// 채팅뷰 
/// </summary>
namespace Creatures
{
    
    public class ChatView : Creatures.NetBehaviour
    {
        /// <summary>
        /// Key into the child list of this object; Awake uses it to find the chat page root.
        /// </summary>
        private enum Parts
        {
            ChattingPage = 1,
        }

        /// <summary>
        /// Values are the keys Awake looks up in the child list of the chat page, so each used
        /// member must have a matching child there.
        /// </summary>
        private enum ChattingPageParts
        {
            ChattingInput = 1,
            AllChattingList = 2,
            GuildChattingList = 3,
            CloseChat = 4,
            NormalEnterChat = 5,
            FreeEnterChat = 6,
            GemEnterChat = 7,
            AllChatButton = 11,
            GuildChatButton = 12,
            SelectTab = 13,
            // 전체화면으로 보여주는 버튼.
            BtnMaxChat = 15
        }

        /// <summary>
        /// View-side tab selector, separate from creatures.Request.ChatType, which is the type sent
        /// to the server.
        /// </summary>
        private enum ChatType
        {
            GuildChat = 1,
            AllChat,
        }


        private bool _isOpen = false;


        /// <summary>
        /// True between OpenChat and CloseChat; RefreshChat reads the field to decide whether to
        /// switch tabs now or only remember the tab.
        /// </summary>
        public bool isOpen
        {
            get
            {
                return _isOpen;
            }
        }

        /// <summary>
        /// Assigned from outside this class; Awake dereferences it at once, so it must be set
        /// before the object wakes.
        /// </summary>
        public UIButton _openButton;
        private UILabel _newChatCount;

        private Transform _chattingParent;
        
        private UIInput _chattingInput;
        private Transform _guildChatListParent;
        private Transform _allChatListParent;
        
        private UIButton _closeButton;

        private UIButton _guildEnterChat;
        private UIButton _freeEnterChat;
        private UILabel _freeChatCount;
        private UIButton _gemEnterChat;

        private UIButton _changeAllChat;
        private UIButton _changeGuildChat;
        private Transform _selectSprite;
        
        private UIButton _btnMaxChat;
        private UIPanel _panelUIChattingList;
        /// <summary>
        /// Flipped by OnBtnMaxChat to pick between the tall and the short clip region.
        /// </summary>
        private bool _isMaxChat = false;

        /// <summary>
        /// Tab shown on the next OpenChat; ToggleChatMode only overwrites it when the switch
        /// succeeds.
        /// </summary>
        private ChatType _curChatType = ChatType.GuildChat;

        private IEnumerator _updateChatRoutine;
        private IEnumerator _updateAllChatRoutine;
        /// <summary>
        /// Highest all-chat order already turned into a line; kept in a field so a coroutine
        /// restarted by OnEnable resumes from here instead of replaying from zero.
        /// </summary>
        private long _lastAllChatID = 0;



        /// <summary>
        /// The reverse comparer orders keys from largest chatId to smallest, so iteration visits
        /// the newest message first.
        /// </summary>
        private SortedDictionary<long, ChatSimpleInfo> _guildChatList = new SortedDictionary<long, ChatSimpleInfo>(
             new Util.ReverseComparer<long>(Comparer<long>.Default)
            );

        private SortedDictionary<long, ChatSimpleInfo> _allChatList = new SortedDictionary<long, ChatSimpleInfo>(
            new Util.ReverseComparer<long>(Comparer<long>.Default)
            );

        /// <summary>
        /// Set by the send methods and read by ResponseChat to decide whether the reply carries a
        /// new gem balance.
        /// </summary>
        private creatures.Request.ChatType _sendType = creatures.Request.ChatType.CHANNEL_CHAT;

        /// <summary>
        /// With no guild (guildId zero or below) the all-chat tab becomes the default before any UI
        /// is built.
        /// </summary>
        public void Awake()
        {
            // 길드 가입 안했으면 전체 채팅뷰 먼저.
            if (0 >= GSingleton<StorageUser>.instance.guildId)
            {
                _curChatType = ChatType.AllChat;
            }

            // The results are dictionaries keyed by int, which is why the enum values are cast
            // when indexing them.
            Dictionary<int, Transform> d1 = UI.GetUIChildList<Transform>(gameObject);
            _chattingParent = d1[(int)Parts.ChattingPage];

            // 채팅뷰 안보이게 처리.
            _chattingParent.transform.localPosition = new Vector3(0, -1200, 0);

            // The panel starts hidden, so the open button on the main screen is its only entry
            // point.
            EventDelegate.Add(_openButton.onClick, new EventDelegate.Callback(OpenChat));


            Dictionary<int, UILabel> d0 = UI.GetUIChildList<UILabel>(_openButton.gameObject);
            // The label at key 1 under the open button is the unread badge; it stays hidden until
            // UpdateChatCount shows it.
            _newChatCount = d0[1].GetComponent<UILabel>();
            _newChatCount.gameObject.SetActive(false);

            Dictionary<int, GameObject> d2 = UI.GetUIChildList<GameObject>(_chattingParent.gameObject);
            _chattingInput = d2[(int)ChattingPageParts.ChattingInput].GetComponent<UIInput>();
            _guildChatListParent = d2[(int)ChattingPageParts.GuildChattingList].GetComponent<Transform>();
            _allChatListParent = d2[(int)ChattingPageParts.AllChattingList].GetComponent<Transform>();
            _closeButton = d2[(int)ChattingPageParts.CloseChat].GetComponent<UIButton>();

            EventDelegate.Add(_closeButton.onClick, new EventDelegate.Callback(CloseChat));

            _guildEnterChat = d2[(int)ChattingPageParts.NormalEnterChat].GetComponent<UIButton>();
            EventDelegate.Add(_guildEnterChat.onClick, new EventDelegate.Callback(SendGuildChat));

            _freeEnterChat = d2[(int)ChattingPageParts.FreeEnterChat].GetComponent<UIButton>();
            EventDelegate.Add(_freeEnterChat.onClick, new EventDelegate.Callback(SendFreeAllChat));

            // Label at key 1 inside the free send button, kept as the free-chat counter.
            _freeChatCount = UI.GetUIChildList<UILabel>(_freeEnterChat.gameObject)[1];
            _gemEnterChat = d2[(int)ChattingPageParts.GemEnterChat].GetComponent<UIButton>();
            EventDelegate.Add(_gemEnterChat.onClick, new EventDelegate.Callback(SendGemAllChat));

            _changeGuildChat = d2[(int)ChattingPageParts.GuildChatButton].GetComponent<UIButton>();
            EventDelegate.Add(_changeGuildChat.onClick, new EventDelegate.Callback(ChangeGuildChatMode));

            _changeAllChat = d2[(int)ChattingPageParts.AllChatButton].GetComponent<UIButton>();
            EventDelegate.Add(_changeAllChat.onClick, new EventDelegate.Callback(ChangeAllChatMode));

            _selectSprite = d2[(int)ChattingPageParts.SelectTab].GetComponent<Transform>();

            _btnMaxChat = d2[(int)ChattingPageParts.BtnMaxChat].GetComponent<UIButton>();
            EventDelegate.Add(_btnMaxChat.onClick, new EventDelegate.Callback(OnBtnMaxChat));
            // The clip panel comes from the guild list child, so OnBtnMaxChat resizes that list's
            // panel.
            _panelUIChattingList = d2[(int)ChattingPageParts.GuildChattingList].GetComponent<UIPanel>();
        }

        /// <summary>
        /// Each call flips between two clip regions. The Vector4 is NGUI's (centre x, centre y,
        /// width, height): tall is centre 321 height 654, spanning -6 to 648, and short is centre
        /// 71 height 154, spanning -6 to 148, so both share the bottom edge and the tall one grows
        /// upward.
        /// </summary>
        private void OnBtnMaxChat()
        {
            _isMaxChat = _isMaxChat == false;

            if (_panelUIChattingList != null)
            {
                if (_isMaxChat == true)
                {
                    //UIPANEL baseClipRegion

                    _panelUIChattingList.baseClipRegion = new Vector4(0, 321, 480, 654);
                }
                else
                {
                    _panelUIChattingList.baseClipRegion = new Vector4(0, 71, 480, 154);
                }
            }
        }

        /// <summary>
        /// Fresh enumerators are made on each enable; the guild routine therefore rebuilds from
        /// storage, while the all-chat routine resumes from _lastAllChatID.
        /// </summary>
        void OnEnable()
        {
            _updateChatRoutine = UpdateChat();
            _updateAllChatRoutine = UpdateAllChat();
            StartCoroutine(_updateChatRoutine);
            StartCoroutine(_updateAllChatRoutine);
        }
        /// <summary>
        /// Stops the exact enumerator instances started in OnEnable; the null checks cover a
        /// disable that happens before any enable.
        /// </summary>
        void OnDisable()
        {
            if (_updateChatRoutine != null)
            {
                StopCoroutine(_updateChatRoutine);
            }
            if (_updateAllChatRoutine != null)
            {
                StopCoroutine(_updateAllChatRoutine);
            }
        }

        private void ChangeAllChatMode()
        {
            ToggleChatMode(ChatType.AllChat);
        }

        private void ChangeGuildChatMode()
        {
            ToggleChatMode(ChatType.GuildChat);
        }

        /// <summary>
        /// Switches the visible list, send buttons and tab marker. The all tab shows only the free
        /// send button. The guild tab needs a guild: without one it opens a popup and returns
        /// before _curChatType changes. That popup is a lock notice if rank is below
        /// unlockGuildRank, or otherwise an offer that leads to OpenGuildMain.
        /// </summary>
        private void ToggleChatMode(ChatType type)
        {
            if (type == ChatType.AllChat)
            {
                _guildChatListParent.gameObject.SetActive(false);
                _allChatListParent.gameObject.SetActive(true);

                _guildEnterChat.gameObject.SetActive(false);
                _selectSprite.transform.localPosition = _changeAllChat.transform.localPosition;

                _freeEnterChat.gameObject.SetActive(true);
                _gemEnterChat.gameObject.SetActive(false);
            }
            else
            {
                if (0 >= GSingleton<StorageUser>.instance.guildId)
                {
                    if (GSingleton<StorageUser>.instance.rank < GSingleton<StorageUser>.instance.unlockGuildRank)
                    {
                        GlobalSystemPopup.OpenPopup();
                        GlobalSystemPopup.SetPopup("Title_LockGuild", "Cont_LockGuild");
                    }
                    else
                    {
                        GlobalSystemPopup.OpenPopup();
                        GlobalSystemPopup.SetPopup("Title_NotGuildMember", "Cont_NotGuildMember", true);
                        GlobalSystemPopup.SetConfirmationFunc(OpenGuildMain);
                    }
                    return;
                }

                _selectSprite.transform.localPosition = _changeGuildChat.transform.localPosition;

                _guildChatListParent.gameObject.SetActive(true);
                _allChatListParent.gameObject.SetActive(false);

                _guildEnterChat.gameObject.SetActive(true);
                _freeEnterChat.gameObject.SetActive(false);
                _gemEnterChat.gameObject.SetActive(false);
            }

            _curChatType = type;
        }

        /// <summary>
        /// Reached from the not-a-member popup; opens the guild screen and closes the chat panel so
        /// it does not cover it.
        /// </summary>
        private void OpenGuildMain()
        {
            GuildMainView guildMainView = ContentsViewBase.GetView<GuildMainView>(ViewNo.GuildMain);
            guildMainView.OpenView();

            CloseChat();
        }

        /// <summary>
        /// Clears only the guild tab's lines and index; stored guild ChatData in StorageUser is
        /// left as it is.
        /// </summary>
        private void RemoveAllChatSimpleInfo()
        {
            UI.RemoveAllChildObject(_guildChatListParent.gameObject);
            _guildChatList.Clear();
        }

        /// <summary>
        /// Adds one line to the chosen tab unless a line with that chatId already exists, so
        /// calling it twice for the same message is harmless. For the all tab it also drops the
        /// message 100 orders back, keeping roughly the newest 100: with allChatLastOrder 150 it
        /// removes id 50 from the view, the index and StorageUser.allChatList.
        /// </summary>
        private void AddLine(ChatData data, ChatType type)
        {
            Transform listParent = null;
            SortedDictionary<long, ChatSimpleInfo> listIndex = null;

            if (type == ChatType.AllChat)
            {
                listParent = _allChatListParent;
                listIndex = _allChatList;

                // Only one old id is removed per call, so the window holds only while the counter
                // advances one step per added line, as UpdateAllChat does.
                if (ChatData.allChatLastOrder > 100)
                {
                    int id = (int)ChatData.allChatLastOrder - 100;

                    if (_allChatList.ContainsKey(id) == true)
                    {
                        Destroy(_allChatList[id].gameObject);
                        _allChatList.Remove(id);

                        GSingleton<StorageUser>.instance.allChatList.Remove(id);
                    }
                }
            }
            else
            {
                listParent = _guildChatListParent;
                listIndex = _guildChatList;
            }

            // 추가되지 않았으면 추가 아니면 갱신
            if (listIndex.ContainsKey(data.chatId) == false)
            {
                GameObject obj = ResourceLoader.CreatePrefab("UI/SimpleInfo/", "ChatItem", listParent);
                ChatSimpleInfo chatSimpleInfo = obj.GetComponent<ChatSimpleInfo>();
                chatSimpleInfo.InitChatSimpleInfo(this, data);

                listIndex.Add(data.chatId, chatSimpleInfo);
            }
        }

        /// <summary>
        /// Shows the unread badge with the count kept by ChatNetHandler_Clone; the passed message
        /// is not read.
        /// </summary>
        private void UpdateChatCount(ChatData data)
        {
            _newChatCount.gameObject.SetActive(true);
            _newChatCount.text = NetSingleton<ChatNetHandler_Clone>.instance.newChatCount.ToString();
        }

        /// <summary>
        /// Lays out a tab's lines by stacking heights in key order, newest first. For example,
        /// heights 30, 50 and 40 give offsets 0, 30 and 80 in that order. Each line's SetPosition
        /// returns the height it takes up.
        /// </summary>
        private void UpdateChatInfoPosition(ChatType type)
        {
            float accumHeight = 0;
            SortedDictionary<long, ChatSimpleInfo> listIndex = null;
            if (type == ChatType.AllChat)
            {
                listIndex = _allChatList;
            }
            else
            {
                listIndex = _guildChatList;
            }
            foreach (var item in listIndex.Values)
            {
                float height = item.SetPosition(accumHeight);
                accumHeight += height;
            }
        }
        /// <summary>
        /// 전체 채팅 갱신은 이거.
        /// </summary>
        /// <returns></returns>
        public IEnumerator UpdateAllChat()
        {
            long lastAllChatID = _lastAllChatID;
            while (true)
            {
                if (lastAllChatID < ChatData.allChatLastOrder)
                {
                    if (lastAllChatID != ChatData.allChatLastOrder)
                    {
                        lastAllChatID++;
                    }
                    // Saved before the lookup so a restart after OnDisable continues after this
                    // order.
                    _lastAllChatID = lastAllChatID;

                    ChatData lastData = GSingleton<StorageUser>.instance.allChatList[lastAllChatID];
                    AddLine(lastData, ChatType.AllChat);
                    UpdateChatInfoPosition(ChatType.AllChat);
                }
                yield return 0;

            }
        }

        /// <summary>
        /// 길드 채팅 갱신은 이거.
        /// </summary>
        /// <returns></returns>
        public IEnumerator UpdateChat()
        {

            while (true)
            {

                // 길드뷰가 처음 생성될 때.
                if (GSingleton<StorageUser>.instance.guildChatList.Count > 0)
                {
                    ChatData lastChat = null;

                    foreach (ChatData data in GSingleton<StorageUser>.instance.guildChatList.Values)
                    {
                        AddLine(data, ChatType.GuildChat);
                        if (lastChat == null)
                        {
                            lastChat = data;
                        }
                    }

                    // The badge is shown and then reset and hidden just below, so the first load
                    // leaves no unread count.
                    UpdateChatCount(lastChat);
                    UpdateChatInfoPosition(ChatType.GuildChat);

                    NetSingleton<ChatNetHandler_Clone>.instance.ResetNewChatCount();
                    _newChatCount.gameObject.SetActive(false);
                }
                else
                {
                    yield return 0;
                    continue;
                }

                // 길드채팅 마지막 지점 초기화.
                long lastGuildChatID = ChatData.guildChatLastOrder;

                // 실시간 채팅 업데이트
                while (true)
                {
                    if (0 >= GSingleton<StorageUser>.instance.guildId)
                    {
                        // The lines are removed but the stored guild chat is kept; the break
                        // returns to the outer loop's waiting stage.
                        RemoveAllChatSimpleInfo();
                        break;
                    }

                    // 갱신 체크.
                    if (lastGuildChatID < ChatData.guildChatLastOrder)
                    {
                        // Adds every stored message newer than the last seen id, so several
                        // arriving in one frame are all picked up.
                        foreach (ChatData data in GSingleton<StorageUser>.instance.guildChatList.Values)
                        {
                            if (data.chatId > lastGuildChatID)
                            {
                                AddLine(data, ChatType.GuildChat);
                            }
                        }
                        lastGuildChatID = ChatData.guildChatLastOrder;

                        ChatData lastData = GSingleton<StorageUser>.instance.guildChatList[lastGuildChatID];

                        // This line already exists from the loop above, so AddLine skips it; the
                        // message is still used for the badge and the own-message check.
                        AddLine(lastData, ChatType.GuildChat);
                        UpdateChatCount(lastData);
                        UpdateChatInfoPosition(ChatType.GuildChat);
                        // Saved after each batch of new messages.
                        ChatData.WriteChatData();

#region 길드 서포트 요청 자동 채팅창 보이기
  // When the newest message is this user's own replay share or support request, the panel opens on
  // the guild tab so the user sees what was posted.
  if(lastData.writerId == GSingleton<StorageUser>.instance.userId)
                        {
                            if (lastData.parsingType == MessageParsingType.ReplayShare
                                || lastData.parsingType == MessageParsingType.SupportRequest)
                            {
                                OpenChat();
                                ToggleChatMode(ChatType.GuildChat);
                            }
                        }
#endregion
                    }



                    // A positive modifiedChatDataId marks one pending change, and -1 marks none.
                    // The id is looked up in _guildChatList directly, so the line must already
                    // exist.
                    if (ChatData.modifiedChatDataId > 0)
                    {
                        ChatData data = _guildChatList[ChatData.modifiedChatDataId].chatData;

                        if (data.isDeleted)
                        {
                            ChatSimpleInfo simpleInfo = _guildChatList[ChatData.modifiedChatDataId];
                            _guildChatList.Remove(ChatData.modifiedChatDataId);
                            // Removed from both the view index and the stored list, so the next
                            // full rebuild will not bring it back.
                            GSingleton<StorageUser>.instance.guildChatList.Remove(ChatData.modifiedChatDataId);

                            Destroy(simpleInfo.gameObject);
                            UpdateChatInfoPosition(ChatType.GuildChat);
                        }
                        else
                        {
                            _guildChatList[ChatData.modifiedChatDataId].UpdateUpgradeData();
                        }


                        // Cleared only after the change is applied, so each change is handled
                        // once; the result is then saved.
                        ChatData.modifiedChatDataId = -1;
                        ChatData.WriteChatData();
                    }

                    yield return 0;
                }
                yield return 0;
            }
        }

        /// <summary>
        /// _sendType is set even when SendChat rejects the text.
        /// </summary>
        public void SendGuildChat()
        {
            SendChat(creatures.Request.ChatType.GUILD_CHAT);
            _sendType = creatures.Request.ChatType.GUILD_CHAT;
        }

        /// <summary>
        /// Sends on the channel type and then switches to the all tab so the sender sees the
        /// channel list.
        /// </summary>
        public void SendFreeAllChat()
        {
            SendChat(creatures.Request.ChatType.CHANNEL_CHAT);
            _sendType = creatures.Request.ChatType.CHANNEL_CHAT;

            ToggleChatMode(ChatType.AllChat);
        }

        /// <summary>
        /// With fewer than one gem the text is discarded and a popup offers the shop. The gem type
        /// is recorded only when the request actually went out, which lets ResponseChat update the
        /// gem balance.
        /// </summary>
        public void SendGemAllChat()
        {
            if (GSingleton<StorageUser>.instance.gem < 1)
            {
                _chattingInput.value = string.Empty;
                GlobalSystemPopup.OpenPopup();
                GlobalSystemPopup.SetPopup("Title_Caution", "Cont_NotEnoughGem", true);
                GlobalSystemPopup.SetConfirmationFunc(OpenShopView);
            }
            else
            {
                if (SendChat(creatures.Request.ChatType.GEM_CHAT) == true)
                {
                    _sendType = creatures.Request.ChatType.GEM_CHAT;
                }
            }
        }

        /// <summary>
        /// Closes chat first so the shop popup opens on its own.
        /// </summary>
        public void OpenShopView()
        {
            CloseChat();
            ShopPopup shopPopup = (ShopPopup)PopupBase.GetPopup(PopupUINo.ShopPopup);
            shopPopup.OpenPopup(ShopCategory.Charge, true);
        }

        /// <summary>
        /// Returns false without sending on empty input, or on forbidden words, where the input is
        /// also cleared and a notice popup is shown. Text that fails the byte check for
        /// ChatingInput is cut to 64 bytes rather than rejected. On success the request goes out
        /// with ResponseChat as the reply handler, the input is cleared and true is returned.
        /// </summary>
        public bool SendChat(creatures.Request.ChatType type)
        {
            string chatMent = _chattingInput.value;

            if (string.IsNullOrEmpty(chatMent) == true)
            {
                return false;
            }

            if (Util.Text.IsFreeOfForbiddenWords(chatMent) == false)
            {
                _chattingInput.value = string.Empty;
                InstancePopup.OpenAndSetPopup("Cont_ForbiddenWord", true, 3f);
                return false;
            }

            //chat check byte length
            if (!Util.Text.IsStringCheckToByte(Creatures.ChatType.ChatingInput, chatMent))
            {
                chatMent = Util.Text.CutStringInByte(chatMent, 64);
            }


            creatures.Request chatReq = new creatures.Request();
            chatReq.chat_ment = chatMent;
            chatReq.chat_type = type;

            SendGameServer(creatures.C2S_Command.CHAT, chatReq, ResponseChat, false);
            _chattingInput.value = string.Empty;
            return true;
        }

        /// <summary>
        /// Without a guild the all tab is forced, which avoids the not-a-member popup that the
        /// guild tab would raise.
        /// </summary>
        public void OpenChat()
        {
            _isOpen = true;

            if (0 >= GSingleton<StorageUser>.instance.guildId)
            {
                ToggleChatMode(ChatType.AllChat);
            }
            else
            {
                ToggleChatMode(_curChatType);
            }

            UIDirectionHandler.ChattingOpenDirection(_chattingParent.gameObject);
        }

        /// <summary>
        /// 채팅 목록을 다시 그리고 그 채팅으로 바꾼다.
        /// </summary>
        public void RefreshChat(ChattingViewType type)
        {
            ChatType chatType = (type == ChattingViewType.AllChat) ? ChatType.AllChat : ChatType.GuildChat;
            UpdateChatInfoPosition(chatType);

            if (_isOpen)
            {
                ToggleChatMode(chatType);
            }
            else
            {
                _curChatType = chatType;
            }
        }

        /// <summary>
        /// Hiding the panel also resets and hides the unread badge, so messages seen while it was
        /// open are not counted.
        /// </summary>
        public void CloseChat()
        {
            _isOpen = false;

            UIDirectionHandler.ChattingCloseDirection(_chattingParent.gameObject);
            NetSingleton<ChatNetHandler_Clone>.instance.ResetNewChatCount();
            _newChatCount.gameObject.SetActive(false);

        }
        /// <summary>
        /// 서버에서 메세지 성공했다는 응답을 받으면 입력창을 비운다.
        /// </summary>
        /// <param name="msg"></param>
        private void ResponseChat(creatures.Response msg)
        {
            if (_sendType == creatures.Request.ChatType.GEM_CHAT)
            {
                GSingleton<StorageUser>.instance.gem = msg.server_gem;
                ContentsViewBase._topUserInfo.RefreshSingleData(ItemType.Gem);
            }
            else if (_sendType == creatures.Request.ChatType.CHANNEL_CHAT)
            {
            }
        }
    }

    # region For Storaging in Server
    /// <summary>
    /// Pairs an index with a line object; nothing in this class reads it.
    /// </summary>
    public class ChattingItem
    {
        public int _index;
        public GameObject _chattingSimpleInfo;
    }
    # endregion
}
