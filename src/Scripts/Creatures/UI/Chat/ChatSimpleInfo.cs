/*
 * Builds and runs one message row in a chat list. InitChatSimpleInfo looks up child objects by the
 * integer keys from UI.GetUIChildList, turns on at most one sub-panel chosen by the message's
 * parsing type, and hooks that panel's buttons to the handlers here. It then calls SetChatData to
 * fill the labels and lay out the row. Each button handler sends a server request or opens a
 * popup; the server response then updates this row or leaves the chat for another view or scene. A
 * coroutine started in OnEnable refreshes the relative time label every 31 seconds.
 */
#define ENABLE_LOG

using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Text;
using static Util;

namespace Creatures
{
    public class ChatSimpleInfo : MonoBehaviour
    {
        /// <summary>
        /// Integer keys into the dictionary that UI.GetUIChildList returns for the row's root
        /// object. Line, Contents and InputTime are read without a presence check, so every row
        /// prefab must supply them; the others are read only for the message types that need them.
        /// </summary>
        private enum CommonChatParts
        {
            Line = 0,
            NickName = 1,
            Contents = 2,
            InputTime = 3,
            RequestUpgradeParts = 4,
            ReplayParts = 5,
            JoinRequestParts = 6,
            CreatureInfo = 7,
            VisitButton = 8,
            PvPIcon = 9,
            GuildStatus = 10
        }

        /// <summary>
        /// Keys into the child dictionary of the ReplayParts sub-panel, not the row root, so the
        /// numbering starts again at 1.
        /// </summary>
        private enum ReplayParts
        {
            ReplayButton = 1,
            EnemyInfo = 2,
            AddLadder = 3,
            LeagueIcon = 4
        }

        /// <summary>
        /// Keys into the child dictionary of the RequestUpgradeParts sub-panel, used only for
        /// SupportRequest messages.
        /// </summary>
        private enum UpgradeParts
        {
            SurpportButton = 1,
            ChargeLabel = 2,
            ChargeGage = 3,
            CreatureName = 4
        }

        /// <summary>
        /// Keys into the child dictionary of the JoinRequestParts sub-panel, shared by the
        /// JoinRequest, AcceptRequest and RejectRequest types.
        /// </summary>
        private enum JoinRequestParts
        {
            Accept = 1,
            Denied = 2,
            Result = 3
        }

        private UIPanel _panel;
        private ChatData _chatData;

        /// <summary>
        /// Marker at the bottom of the row; its local y, set in SetChatData, is what height
        /// reports.
        /// </summary>
        private Transform _line;
        /// <summary>
        /// Base vertical size added to the text height when placing _line. It stays 160 for types
        /// with a sub-panel and drops to 80 for plain text in InitChatSimpleInfo's default case.
        /// </summary>
        private float _originHeight = 160.0f;

        // Common
        private UILabel _nickName;
        private UIButton _visitUser;
        private UISprite _pvpIcon;
		private UISprite _guildStatus;
        private UILabel _contents;
        private UILabel _inputTime;

        // Relay Parts
        private UIButton _replayButton;
        private UILabel _enemyName;
        private UILabel _addedLadder;
        private UISprite _leagueIcon;

        // Upgrade Creature Parts
        private UIButton _supportButton;
        private UILabel _chargeLabel;
        private UISprite _chargeGage;
        private UILabel _creatureName;

        // Join Member
        private UIButton _joinAccept;
        private UIButton _joinDenied;
        private UILabel _joinResultMessage;

        private Transform _transform;
        private ChatView _chatView;
        /// <summary>
        /// The sub-panel activated for this message type, or null for plain text; SetChatData and
        /// UpdateGuildJoinData move it as the text height changes.
        /// </summary>
        private GameObject _currentObect = null;

        /// <summary>
        /// Set to the row whose replay download or support popup was started last, so code outside
        /// this row can reach it after the chat closes.
        /// </summary>
        public static ChatSimpleInfo current = null;

        /// <summary>
        /// Negative in practice, because SetChatData places _line below the origin; a caller can
        /// use its size as this row's extent when stacking rows.
        /// </summary>
        public float height
        {
            get
            {
                return _line.localPosition.y;
            }
        }

        public ChatData chatData
        {
            get
            {
                return _chatData;
            }
        }

        /// <summary>
        /// The first refresh comes only after the 31 second wait, so the label's initial text comes
        /// from SetChatData, and InitChatSimpleInfo must run before that first tick.
        /// </summary>
        void OnEnable()
        {
            StartCoroutine(UpdateTimeInfo());
        }

        /// <summary>
        /// Wires the row to its view and data. The part lookups, button hooks and _originHeight
        /// choice must all come before SetChatData, which reads them to fill text and compute
        /// layout.
        /// </summary>
        public void InitChatSimpleInfo(ChatView dst, ChatData data)
        {
            _chatView = dst;
            _panel = GetComponent<UIPanel>();
            _chatData = data;
            _transform = GetComponent<Transform>();
            Dictionary<int, GameObject> children = UI.GetUIChildList<GameObject>(gameObject);
            _line = children[(int)CommonChatParts.Line].GetComponent<Transform>();

            // Nick Name& VistUser
            if (children.ContainsKey((int)CommonChatParts.NickName))
            {
                _nickName = children[(int)CommonChatParts.NickName].GetComponent<UILabel>();
                _visitUser = children[(int)CommonChatParts.VisitButton].GetComponent<UIButton>();
                _pvpIcon = children[(int)CommonChatParts.PvPIcon].GetComponent<UISprite>();
				_guildStatus = children[(int)CommonChatParts.GuildStatus].GetComponent<UISprite>();

                // Only other players' messages get a working visit button; for one's own message
                // the button is hidden instead of hooked.
                if(GSingleton<StorageUser>.instance.userId != data.writerId)
                {
                    EventDelegate.Add(_visitUser.onClick, RequestUserInfo);
                }
                else
                {
                    _visitUser.gameObject.SetActive(false);
                }

                // A writer id of 0 has no user profile to visit, so the button is hidden even if
                // it was hooked above. SetChatData also shows the admin name for this id.
                if (data.writerId == 0) {
                    _visitUser.gameObject.SetActive(false);
                }
            }

            _contents = children[(int)CommonChatParts.Contents].GetComponent<UILabel>();
            _inputTime = children[(int)CommonChatParts.InputTime].GetComponent<UILabel>();

            // Each case activates one sub-panel and records it in _currentObect. Types with no
            // sub-panel fall to default, which shrinks the base height to 80.
            switch (_chatData.parsingType)
            {
                case MessageParsingType.ReplayShare:
                    {
                        GameObject replayParts = children[(int)CommonChatParts.ReplayParts];
                        replayParts.SetActive(true);
                        Dictionary<int, GameObject> relayChildren = UI.GetUIChildList<GameObject>(replayParts);

                        _replayButton = relayChildren[(int)ReplayParts.ReplayButton].GetComponent<UIButton>();
                        EventDelegate.Add(_replayButton.onClick, RequestDownloadReplay);

                        _enemyName = relayChildren[(int)ReplayParts.EnemyInfo].GetComponent<UILabel>();
                        _addedLadder = relayChildren[(int)ReplayParts.AddLadder].GetComponent<UILabel>();
                        _leagueIcon = relayChildren[(int)ReplayParts.LeagueIcon].GetComponent<UISprite>();

                        _currentObect = replayParts;
                    }
                    break;

                case MessageParsingType.SupportRequest:
                    {
                        GameObject upgradeParts = children[(int)CommonChatParts.RequestUpgradeParts];
                        upgradeParts.SetActive(true);

                        Dictionary<int, GameObject> upgradeChildren = UI.GetUIChildList<GameObject>(upgradeParts);

                        _supportButton = upgradeChildren[(int)UpgradeParts.SurpportButton].GetComponent<UIButton>();
                        EventDelegate.Add(_supportButton.onClick, OpenSupportingView);

                        // 자기 것은 지원 못하게...
                        if (_chatData.writerId == GSingleton<StorageUser>.instance.userId)
                        {
                            _supportButton.gameObject.SetActive(false);
                        }

                        _chargeLabel = upgradeChildren[(int)UpgradeParts.ChargeLabel].GetComponent<UILabel>();
                        _chargeGage = upgradeChildren[(int)UpgradeParts.ChargeGage].GetComponent<UISprite>();
                        _creatureName = upgradeChildren[(int)UpgradeParts.CreatureName].GetComponent<UILabel>();

                        _currentObect = upgradeParts;
					}
					break;
				// Creature and item messages share the CreatureInfo child, which is itself the
				// button; only the click handler differs.
				case MessageParsingType.GetGoodCreature:
					{
						GameObject creatureParts = children [(int)CommonChatParts.CreatureInfo];
						creatureParts.SetActive (true);
						EventDelegate.Add (creatureParts.GetComponent<UIButton> ().onClick, OpenCreaturePopup);
						_currentObect = creatureParts;
					}
					break;

				case MessageParsingType.GetGoodItem:
					{
						GameObject creatureParts = children [(int)CommonChatParts.CreatureInfo];
						creatureParts.SetActive (true);
						EventDelegate.Add (creatureParts.GetComponent<UIButton> ().onClick, OpenItemPopup);
						_currentObect = creatureParts;
					}
					break;

				// All three join types get the accept and deny buttons hooked here; SetChatData
				// decides which ones are visible.
				case MessageParsingType.JoinRequest:
                case MessageParsingType.AcceptRequest:
                case MessageParsingType.RejectRequest:
                    {
                        GameObject joinRequestParts = children[(int)CommonChatParts.JoinRequestParts];
                        joinRequestParts.SetActive(true);
                        Dictionary<int, GameObject> joinRequestObjects = UI.GetUIChildList<GameObject>(joinRequestParts);

                        _joinAccept = joinRequestObjects[(int)JoinRequestParts.Accept].GetComponent<UIButton>();
                        EventDelegate.Add(_joinAccept.onClick, RequestJoinAccept);
                        _joinDenied = joinRequestObjects[(int)JoinRequestParts.Denied].GetComponent<UIButton>();
                        EventDelegate.Add(_joinDenied.onClick, RequestJoinDenied);
                        _joinResultMessage = joinRequestObjects[(int)JoinRequestParts.Result].GetComponent<UILabel>();

                        _currentObect = joinRequestParts;
                    }
                    break;

                default:
                    _originHeight = 80.0f;
                    break;
            }

            // Layout and text are applied before the direction handler receives the transform.
            SetChatData(_chatData);
            UIDirectionHandler.ChatMessageDiretion(_transform);
        }

		/// <summary>
		/// Reads the creature table number from the parsed message word; Convert.ToInt32 gives 0
		/// for a null string and throws on a non-numeric one. The CreatureData carries only that
		/// number, with -1 first and fixed values elsewhere, and the popup opens in creature book
		/// layout before the chat closes.
		/// </summary>
		void OpenCreaturePopup()
		{
			var popup = (CreaturePopup)PopupBase.GetPopup (PopupUINo.CreaturePopup);

			string tableKey = _chatData.GetOriginWord (WordParsingType.CreatureName);
			int tableNo = Convert.ToInt32(tableKey);
			CreatureData creatureData = new CreatureData( -1, tableNo, 1, 1, 0, 0,0,false, 0, 0, 0, 0, 0, 0, 0, 0 );
			popup.OpenPopup (creatureData, CreaturePopupStyle.LAYOUT_CREATUREBOOK);
			_chatView.CloseChat();
		}

		/// <summary>
		/// Same pattern as OpenCreaturePopup, using the item name word and an ItemData shown in the
		/// simple info style.
		/// </summary>
		void OpenItemPopup()
		{
			var popup = (ItemPopup)PopupBase.GetPopup (PopupUINo.ItemPopup);
			string tableKey = _chatData.GetOriginWord (WordParsingType.ItemName);
			int tableNo = Convert.ToInt32 (tableKey);

			ItemData itemData = new ItemData (-1, tableNo, 1, 0, 0, 0, 0, false);
			popup.OpenPopup (itemData, false, ItemPopupStyle.INFO, ITEMPOPUP_SIMPLEINFO_TYPE.INFO);
			_chatView.CloseChat ();
		}

        /// <summary>
        /// Sends ACCEPT_GUILD_MEMBER for this chat message id without the reject flag;
        /// RequestJoinDenied sends the same command with reject set.
        /// </summary>
        void RequestJoinAccept()
        {
            creatures.Request cmd = new creatures.Request();
            cmd.chat_id = _chatData.chatId;
            NetSingleton<GameNetHandler_Clone>.instance.Send(creatures.C2S_Command.ACCEPT_GUILD_MEMBER, cmd, ResponseJoinAccept);
        }

        /// <summary>
        /// Replaces the buttons with the result label and writes the same localized text, filled
        /// with the current user's nickname, into both the result label and the message body.
        /// </summary>
        void ResponseJoinAccept(creatures.Response msg)
        {
            _joinResultMessage.gameObject.SetActive(true);
            _joinAccept.gameObject.SetActive(false);
            _joinDenied.gameObject.SetActive(false);
            _joinResultMessage.text = Util.Localize.GetLocalizeText("Chat_AcceptJoin", GSingleton<StorageUser>.instance.nickName);
            _contents.text = Util.Localize.GetLocalizeText("Chat_AcceptJoin", GSingleton<StorageUser>.instance.nickName);
        }

        /// <summary>
        /// Identical to RequestJoinAccept except that reject = true tells the server to refuse the
        /// member.
        /// </summary>
        void RequestJoinDenied()
        {
            creatures.Request cmd = new creatures.Request();
            cmd.chat_id = _chatData.chatId;
            cmd.reject = true;
            NetSingleton<GameNetHandler_Clone>.instance.Send(creatures.C2S_Command.ACCEPT_GUILD_MEMBER, cmd, ResponseJoinDenied);
        }

        /// <summary>
        /// Mirrors ResponseJoinAccept with the Chat_RejectJoin text.
        /// </summary>
        void ResponseJoinDenied(creatures.Response msg)
        {
            _joinResultMessage.gameObject.SetActive(true);
            _joinAccept.gameObject.SetActive(false);
            _joinDenied.gameObject.SetActive(false);
            _joinResultMessage.text = Util.Localize.GetLocalizeText("Chat_RejectJoin", GSingleton<StorageUser>.instance.nickName);
            _contents.text = Util.Localize.GetLocalizeText("Chat_RejectJoin", GSingleton<StorageUser>.instance.nickName);
        }

        /// <summary>
        /// Places the menu right of the nickname by twice the label's local width plus 10. A 100
        /// unit wide label gives an offset of 210, added to the label's world position.
        /// </summary>
        void OpenMenuPopup()
        {
            float x = _nickName.localSize.x * 2.0f + 10;
            Vector3 position = _nickName.transform.position + Vector3.right * x;
            GlobalPopupMenu.OpenPopupMenu(new EventDelegate(RequestUserInfo), position);
        }

        /// <summary>
        /// Cmd: GET_USER_INFO
        /// Summary: 특정 사용자 정보를 요청합니다.
        ///
        /// @param int64 user_id
        /// </summary>
        private void RequestUserInfo()
        {
            creatures.Request cmd = new creatures.Request();
            cmd.user_id = _chatData.writerId;
            NetSingleton<GameNetHandler_Clone>.instance.Send(creatures.C2S_Command.GET_USER_INFO, cmd, ResponseGetUserInfo);
        }

        /// <summary>
        /// Cmd: GET_USER_INFO
        /// Summary: 특정 사용자 정보를 요청합니다.
        ///
        /// @param UserData user_info
        /// </summary>
        private void ResponseGetUserInfo(creatures.Response msg)
        {
            UserData user = new UserData(msg.user_info);
            FormationDeck formationDeck = new FormationDeck(msg.user_info.creature_list);

            VisitUIView visitUIView = (VisitUIView)ContentsViewBase.GetView(ViewNo.VisitUIView);

            visitUIView.OpenView();
            visitUIView.SetVisitView(user, formationDeck, 0, false, false, false);
            _chatView.CloseChat();
        }

        /// <summary>
        /// Tweens the row to (0, y, 0) over 0.1 seconds and returns height. That value comes from
        /// _line's local position, so the tween does not change it.
        /// </summary>
        public float SetPosition(float y)
        {
            TweenPosition.Begin(gameObject, 0.1f, Vector3.up * y);
            return height;
        }

        /// <summary>
        /// Records this row as current and closes the chat before the request goes out; the
        /// response then loads the replay and changes scene.
        /// </summary>
        private void RequestDownloadReplay()
        {
            ChatSimpleInfo.current = this;
            _chatView.CloseChat();
            creatures.Request cmd = new creatures.Request();
            cmd.duel_id = _chatData.duelId;
            NetSingleton<GameNetHandler_Clone>.instance.Send(creatures.C2S_Command.DOWNLOAD_REPLAY, cmd, ResponseDownloadReplay);
        }

        /// <summary>
        /// The popup is opened before SetPopup gives it the request built from this message's data.
        /// </summary>
        private void OpenSupportingView()
        {
            ChatSimpleInfo.current = this;

            RequestData requestData = new RequestData(_chatData);

            LevelUpSupportPopup popup = (LevelUpSupportPopup)PopupBase.GetPopup(PopupUINo.LevelUpSupportPopup);

            popup.OpenPopup(false);
            popup.SetPopup(requestData);
        }

        /// <summary>
        /// One WaitForSeconds instance is reused on every pass, and the loop runs until the
        /// coroutine is stopped or the object is disabled.
        /// </summary>
        IEnumerator UpdateTimeInfo()
        {
            var time = new WaitForSeconds(31.0f);

            while (true)
            {
                yield return time;
                SetTime();
            }
        }

        /// <summary>
        /// Shows only the largest nonzero unit. For 1 day 3 hours DaysAgo gets 1; for 2 hours 40
        /// minutes HoursAgo gets 2; anything under an hour shows minutes, so under a minute shows
        /// 0.
        /// </summary>
        public void SetTime( )
        {
            TimeSpan timeSpan = _chatData.GetAddedTime();

            if (timeSpan.Days > 0)
            {
                _inputTime.text = Util.Localize.GetLocalizeText("DaysAgo", timeSpan.Days);
            }
            else if (timeSpan.Hours > 0)
            {
                _inputTime.text = Util.Localize.GetLocalizeText("HoursAgo", timeSpan.Hours);
            }
            else
            {
                _inputTime.text = Util.Localize.GetLocalizeText("MinsAgo", timeSpan.Minutes);
            }
        }

        /// <summary>
        /// Refreshes the dynamic parts after the chat data changes. Support requests redraw the
        /// gauge, for example 3 received of a maximum of 5 gives "3/5" and a fill of 0.6. Accept
        /// and reject messages go through UpdateGuildJoinData.
        /// </summary>
        public void UpdateUpgradeData()
        {
            switch (_chatData.parsingType)
            {
                case MessageParsingType.SupportRequest:
                    {
                        int maxCount = TableInitData.GetGuildEnforceRequestMaxCount(1);
                        _chargeLabel.text = string.Format("{0}/{1}", _chatData.receivedCount, maxCount);
                        _chargeGage.fillAmount = (float)_chatData.receivedCount / (float)maxCount;
                        StringBuilder sb = new StringBuilder();
                        // The bracketed hex codes are colour tags inside the label text: the level
                        // part is tinted and the creature name is white, giving text such as
                        // "Lv.12 " then the name.
                        sb.Append("[ffd776]");
                        sb.Append(Localization.Get("Lv"));
                        sb.Append(".");
                        sb.Append(_chatData.upgradingCreatureLevel);
                        sb.Append(" [ffffff]");
                        sb.Append(TableCreature.GetName(_chatData.upgradingCreatureTableNo));
                        _creatureName.text = sb.ToString();
                    }
                    break;

                case MessageParsingType.RejectRequest:
                case MessageParsingType.AcceptRequest:
                    UpdateGuildJoinData();
                    break;
            }
        }

        /// <summary>
        /// Takes the text from TableMessageParser with the message's raw parsing string and puts it
        /// in both the result label and the body. It then moves the sub-panel onto the line marker.
        /// </summary>
        public void UpdateGuildJoinData()
        {
            _joinResultMessage.gameObject.SetActive(true);
            _joinAccept.gameObject.SetActive(false);
            _joinDenied.gameObject.SetActive(false);
            _joinResultMessage.text = TableMessageParser.GetParsingMessage((int)_chatData.parsingType, _chatData.originData.parsing_string);
            _contents.text = TableMessageParser.GetParsingMessage((int)_chatData.parsingType, _chatData.originData.parsing_string);

            if (_currentObect != null)
            {
                _currentObect.transform.localPosition = _line.localPosition;
            }
        }

        /// <summary>
        /// Fills every label from chat and then computes the layout; returns null at once for null
        /// data and this row otherwise.
        /// </summary>
        private ChatSimpleInfo SetChatData(ChatData chat)
        {
            if (chat == null)
            {
                return null;
            }

            _chatData = chat;

            if (_nickName)
            {
                _nickName.text = _chatData.writerName;
                // Both an empty name and a writer id of 0 are needed before the admin name is
                // shown.
                if (string.Equals(_chatData.writerName, string.Empty) && _chatData.writerId == 0)
                {
                    _nickName.text = Localization.Get("Creatures_Admin");
                }
            }

            // A league above 0 shows the league icon and hides the guild class; otherwise the
            // guild class sprite is shown, named from the member level's lowercase name.
            if (_pvpIcon && _chatData.league > 0)
            {
                _guildStatus.gameObject.SetActive(false);
                _pvpIcon.gameObject.SetActive(true);

                _pvpIcon.spriteName = TableLeague.GetIconName(_chatData.league);
            }
            else if (_guildStatus)
            {
                _pvpIcon.gameObject.SetActive(false);
                _guildStatus.gameObject.SetActive(true);

                _guildStatus.spriteName = "icon_guild_member_class_" + _chatData.guildMemberLevel.ToString().ToLower();
            }

            // Plain contents win; the parsed message is the fallback when contents is null or
            // empty.
            if (string.IsNullOrEmpty(_chatData.contents))
            {
                _contents.text = _chatData.parsingMessage;
            }
            else
            {
                _contents.text = _chatData.contents;
            }
            
            // Text must be set first, because the label's height depends on it. The font size is
            // taken off so a single line adds about nothing: with base 160, height 60 and font
            // size 30, the line lands at y = -190.
            _line.localPosition = Vector3.down * (_originHeight + _contents.height - _contents.fontSize);

            if ( _currentObect != null )
            {
                // The sub-panel sits below the extra text only, so in the same example it goes to
                // y = -30.
                _currentObect.transform.localPosition = Vector3.down * (float)(_contents.height - _contents.fontSize);
            }

            SetTime();


            switch (_chatData.parsingType)
            {
                case MessageParsingType.ReplayShare:
                    {
                        _enemyName.text = _chatData.enemyNickName;
                        _addedLadder.text = _chatData.gainLadderScore.ToString();
                        _leagueIcon.gameObject.SetActive(false);
                    }
                    break;

                case MessageParsingType.SupportRequest:
                    {
                        int maxCount = TableInitData.GetGuildEnforceRequestMaxCount(1);
                        _chargeLabel.text = string.Format("{0}/{1}", _chatData.receivedCount, maxCount);
                        Debug.LogWarning("@@@@@@@@@@@@@@@@@@@@@@@_chargeGage : " + _chargeGage);
                        _chargeGage.fillAmount = (float)_chatData.receivedCount / (float)maxCount;
                        StringBuilder sb = new StringBuilder();
                        sb.Append("[ffd776]");
                        sb.Append(Localization.Get("Lv"));
                        sb.Append(".");
                        sb.Append(_chatData.upgradingCreatureLevel);
                        sb.Append(" [ffffff]");
                        sb.Append(TableCreature.GetName(_chatData.upgradingCreatureTableNo));
                        _creatureName.text = sb.ToString();
                    }
                    break;

                // All join controls start hidden; only a guild Master or Officer sees the accept
                // and deny buttons. For join types the sub-panel is then moved onto the line
                // marker, replacing the earlier placement.
                case MessageParsingType.JoinRequest:
                    {
                        _joinResultMessage.gameObject.SetActive(false);
                        _joinAccept.gameObject.SetActive(false);
                        _joinDenied.gameObject.SetActive(false);

                        GuildMemberLevel selfLevel = GSingleton<StorageUser>.instance.guildData.memberType;

                        if (selfLevel == GuildMemberLevel.Master || selfLevel == GuildMemberLevel.Officer)
                        {
                            _joinAccept.gameObject.SetActive(true);
                            _joinDenied.gameObject.SetActive(true);
                        }

                        _joinResultMessage.text = string.Empty;

                        if (_currentObect != null)
                        {
                            _currentObect.transform.localPosition = _line.localPosition;
                        }
                    }
                    break;

                // Accept and reject messages are already settled, so they show only the result
                // text taken from the parsed message.
                case MessageParsingType.AcceptRequest:
                case MessageParsingType.RejectRequest:
                    {
                        _joinResultMessage.gameObject.SetActive(true);
                        _joinAccept.gameObject.SetActive(false);
                        _joinDenied.gameObject.SetActive(false);
                        _joinResultMessage.text = _chatData.parsingMessage;

                        if (_currentObect != null)
                        {
                            _currentObect.transform.localPosition = _line.localPosition;
                        }
                    }
                    break;
            }

            return this;
        }

        private void ConfirmJoinRequest()
        {
            creatures.Request cmd = new creatures.Request();
            cmd.chat_id = GuildMemberSimpleInfo.current.userId;
            NetSingleton<GameNetHandler_Clone>.instance.Send(creatures.C2S_Command.ACCEPT_GUILD_MEMBER, cmd, ResponseAcceptGuildMember);
        }

        private void ResponseAcceptGuildMember(creatures.Response msg)
        {

        }

        /// <summary>
        /// Loads the downloaded replay and marks the dungeon to run as a replay before the scene
        /// change reads that setting.
        /// </summary>
        private void ResponseDownloadReplay(creatures.Response msg)
        {
            GSingleton<ReplayHandler>.instance.LoadReplay(msg.replay_data);
            GSingleton<StorageDungeon>.instance.dungeonProcessorType = DungeonProcessorType.ReplayDungeon;
            StartCoroutine(GoToDungeonCoroutine());
        }

        /// <summary>
        /// Fades the screen to opaque black over 0.1 seconds, sets the director's fade-out flag and
        /// waits 0.2 seconds so the fade finishes before the Dungeon scene loads.
        /// </summary>
        IEnumerator GoToDungeonCoroutine()
        {
            Color colFrom = new Color(0f, 0f, 0f, 0.0f);
            Color colTo = new Color(0f, 0f, 0f, 1f);
            MonoSingleton<Directors>.instance.ScreenColorTo(colFrom, colTo, 0.1f, 0f);
            Directors._isFadeOut = true;
            yield return new WaitForSeconds(0.2f);
            SceneChanger.ChangeScene(SceneList.Dungeon);
        }
    }
}
