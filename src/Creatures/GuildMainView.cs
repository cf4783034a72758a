/*
 * Shows the player's own guild: its emblem, level gauge, gold, two equipped abilities, notice,
 * attendance counts and the master's portrait. It also wires each button to a popup, another view
 * or a server request. OnInitialize must run first, since it caches every widget and the gauge's
 * full width that the other methods rely on. OpenView sends players without a guild to the
 * joinable-guild list, and otherwise opens the guild tab frame and calls Refresh. Refresh copies
 * _guildData into the widgets and ends by requesting the master's user info for the portrait.
 * Server responses update storageUser and then refresh this view or open a popup or another view.
 */
#region

using System;
using System.Collections.Generic;
using UnityEngine;
using creatures;

#endregion

namespace Creatures
{
    public class GuildMainView : ContentsViewBase
    {
        /// <summary>
        /// The numeric values are the keys GetPart uses to find each widget; the explicit jumps (7,
        /// 15, 16, 20, 30, 40) break the sequence, so every value after a jump depends on it.
        /// </summary>
        private enum Parts
        {
            GuildEmblem,

            GuildName,
            GuildMasterName,
            GuildMasterInfo,
            MemberCount,
            Setting = 7,
            LeaveButton,
            EnterNoticeButton,
            GuildNotice,
            TodayCheckCount,
            YesterdayCheckCount,
            CheckButton,
            BtnGuildShop = 15,
            GuildMasterPortrait = 16,
            GuildLevel = 20,
            GuildLevelGuage,
            GuildGold,
            GuildExpButton,
            AbilityIcon_1st = 30,
            AbilityName_1st,
            AbilityInfo_1st,
            AbilityIcon_2nd,
            AbilityName_2nd,
            AbilityInfo_2nd,
            OpenAbilityView,
            ActivityButton = 40,
            RankingButton,
            AttendanceRewardButton,
            GoldDonateButton,
        }

        /// <summary>
        /// Cached from storageUser.guildData in OnInitialize, OpenView and ResponseGetMyGuildInfo;
        /// Refresh does nothing while it is null.
        /// </summary>
        public StorageUser.GuildData _guildData;
        /// <summary>
        /// Holds the notice sent with CHANGE_GUILD_NOTICE until ResponseSetGuildNotice applies it
        /// to storage and to the label.
        /// </summary>
        private string _tempNotice = string.Empty;
        private UISprite _guildEmblem;

		/// <summary>
		/// The emblem's first three UI children; Refresh shows exactly one of them according to the
		/// guild level band.
		/// </summary>
		private GameObject _guidBackground_01;
		private GameObject _guidBackground_02;
		private GameObject _guidBackground_03;

        private UILabel _guildName;
        private UILabel _guildMasterName;
        private UIButton _guildMasterInfo;
        private UILabel _memberCount;

        private UIButton _settingButton;
        private UIButton _leaveButton;
        private UIButton _enterNotice;
        private UILabel _guildNotice;
        private UILabel _todayCheckCount;
        private UILabel _yesterdayCheckCount;
        private UIButton _checkButton;
        private GameObject _checkMark;

        private UILabel _guildLevel;
        private UISprite _guildLevelGuage;
        private UILabel _guildGold;
        private UISprite _1stAbilityIcon;
        private UILabel _1stAbilityName;
        private UILabel _1stAbilityInfo;
        private UISprite _2ndAbilityIcon;
        private UILabel _2ndAbilityName;
        private UILabel _2ndAbilityInfo;
        private UIButton _activityButton;
        private UIButton _rankingButton;
        private UIButton _attendanceRewardButton;
        private UIButton _goldDonateButton;

        public override void OnInitialize()
        {
            _guildEmblem = GetPart<UISprite>(Parts.GuildEmblem);

            // Assumes the emblem has at least three UI children (indexes 0 to 2); all three start
            // hidden until Refresh picks one.
            _guidBackground_01 = _guildEmblem.gameObject.GetUIChildList<GameObject>()[0];
            _guidBackground_01.gameObject.SetActive(false);
            _guidBackground_02 = _guildEmblem.gameObject.GetUIChildList<GameObject>()[1];
            _guidBackground_02.gameObject.SetActive(false);
            _guidBackground_03 = _guildEmblem.gameObject.GetUIChildList<GameObject>()[2];
            _guidBackground_03.gameObject.SetActive(false);

			
            _guildName = GetPart<UILabel>(Parts.GuildName);
            _guildMasterName = GetPart<UILabel>(Parts.GuildMasterName);

            _guildMasterInfo = GetPart<UIButton>(Parts.GuildMasterInfo);
            EventDelegate.Add(_guildMasterInfo.onClick, VisitGuildMaster);
            _memberCount = GetPart<UILabel>(Parts.MemberCount);

            //길드 Tab
            _settingButton = GetPart<UIButton>(Parts.Setting);
            // The option popup is looked up once here, and its OpenDefaultPopup is bound directly
            // as the click handler.
            EventDelegate.Add(_settingButton.onClick, PopupBase.GetPopup(PopupUINo.GuildOptionPopup).OpenDefaultPopup);
            _leaveButton = GetPart<UIButton>(Parts.LeaveButton);
            EventDelegate.Add(_leaveButton.onClick, OnLeaveGuildPopup);
            _enterNotice = GetPart<UIButton>(Parts.EnterNoticeButton);
            EventDelegate.Add(_enterNotice.onClick, OpenWriteNotice);
            _guildNotice = GetPart<UILabel>(Parts.GuildNotice);
            _todayCheckCount = GetPart<UILabel>(Parts.TodayCheckCount);
            _yesterdayCheckCount = GetPart<UILabel>(Parts.YesterdayCheckCount);

            _checkButton = GetPart<UIButton>(Parts.CheckButton);
            EventDelegate.Add(_checkButton.onClick, ClickAttendanceButton);
            // The first child of the check button is the check mark; it stays hidden until
            // attendance is recorded, and its sprite is swapped to the check image from the named
            // atlas.
            _checkMark = _checkButton.gameObject.GetUIChildList<GameObject>()[0];
            _checkMark.SetActive(false);
            var checkMarkSprite = _checkMark.GetComponent<UISprite>();
            Util.ATLAS.ChangeImageTextAtlas(checkMarkSprite, "ui_dungeon_image_font_01", "img_item_check");

            //길드 정보
            _guildLevel = GetPart<UILabel>(Parts.GuildLevel);
            _guildLevelGuage = GetPart<UISprite>(Parts.GuildLevelGuage);
            _guildGold = GetPart<UILabel>(Parts.GuildGold);
            EventDelegate.Add(GetPart<UIButton>(Parts.GuildExpButton).onClick, OpenExpTooltip);
            _1stAbilityIcon = GetPart<UISprite>(Parts.AbilityIcon_1st);
            _1stAbilityName = GetPart<UILabel>(Parts.AbilityName_1st);
            _1stAbilityInfo = GetPart<UILabel>(Parts.AbilityInfo_1st);
            _2ndAbilityIcon = GetPart<UISprite>(Parts.AbilityIcon_2nd);
            _2ndAbilityName = GetPart<UILabel>(Parts.AbilityName_2nd);
            _2ndAbilityInfo = GetPart<UILabel>(Parts.AbilityInfo_2nd);
            EventDelegate.Add(
                GetPart<UIButton>(Parts.OpenAbilityView).onClick,
                GetView(ViewNo.GuildAbilityView).OpenView);

            _activityButton = GetPart<UIButton>(Parts.ActivityButton);
            EventDelegate.Add(_activityButton.onClick, GetGuildActivityLog);
            // For the GODLIKE service nation only, the activity button's child "Label" is set to
            // shrink its text inside a 75x32 rect centred on the button.
            if (CreaturesConfig.serviceNation == ServiceNations.GODLIKE)
            {
                UILabel label = _activityButton.transform.FindChild("Label").GetComponent<UILabel>();
                label.overflowMethod = UILabel.Overflow.ShrinkContent;
                label.SetRect(0, 0, 75, 32);
                label.transform.localPosition = new Vector3(0, 0, 0);
            }
            _rankingButton = GetPart<UIButton>(Parts.RankingButton);
            EventDelegate.Add(_rankingButton.onClick, GetGuildRanking);
            _attendanceRewardButton = GetPart<UIButton>(Parts.AttendanceRewardButton);
            EventDelegate.Add(_attendanceRewardButton.onClick, OpenAttendanceRewardPopup);
            _goldDonateButton = GetPart<UIButton>(Parts.GoldDonateButton);
            EventDelegate.Add(_goldDonateButton.onClick, OpenGoldDonatePopup);

            // Taken here as well as in OpenView, so that GuildDeportationPopup, registered on the
            // next lines, can read the guild name even before the view is opened.
            _guildData = storageUser.guildData;
            //길드에 강퇴당했을 경우 MY Tier로 이동하는  Delegate 넘김
            NetSingleton<GameNetHandler_Clone>.instance.SetGotoMainUIView(GuildDeportationPopup);

            //길드 상점 버튼
            m_BtnGuildShop = GetPart<UIButton>(Parts.BtnGuildShop);
            EventDelegate.Add(m_BtnGuildShop.onClick, GuildShopOpen);

            _guildMasterPortrait = GetPart<UISprite>(Parts.GuildMasterPortrait);

            // Records the gauge's full width before any Refresh changes it; Refresh always scales
            // from this original value.
            _guildLevelGuageSizeX = _guildLevelGuage.width;
        }

        /// <summary>
        /// Callback given to the network handler: shows the kicked-out popup with the guild name,
        /// closes the chat and refreshes it to all-chat. When the current view is one of the four
        /// guild views, closing the popup then opens the main UI view. It reads _guildData.name, so
        /// _guildData must still be set when this runs.
        /// </summary>
        public void GuildDeportationPopup()
        {
            GlobalSystemPopup.OpenPopup(true);

            GlobalSystemPopup.SetPopup("Title_KickoutMember"
                , Util.Localize.GetLocalizeText("Cont_KickoutMember", _guildData.name), false);
            _chatView.CloseChat();
            _chatView.RefreshChat(ChattingViewType.AllChat);

            if (currentView.viewNo == ViewNo.GuildMain
                || currentView.viewNo == ViewNo.GuildMemberListViewer
                || currentView.viewNo == ViewNo.GuildRaidView
                || currentView.viewNo == ViewNo.GuildRequestUpgradeView)
            {
                GlobalSystemPopup.SetCloseAfterFunc(GetView(ViewNo.MainUIView).OpenView);
            }
        }

        public override void OpenView()
        {
            base.OpenView();

            // Hides the frame's full icons before the tabs are set up.
            _contentsFrame.AllHideFullIcon();

            _guildData = storageUser.guildData;
            // A positive guildId means the player belongs to a guild; any other value takes the
            // join-list path.
            if (storageUser.guildId > 0)
            {
                // Selects tab 0; that tab's delegate is null because this view is already showing.
                _contentsFrame.OpenTabFrame(0, "Tab_Guild", "Tab_GuildAbility", "Tab_Raid", "Tab_MEMBER", "Tab_Request");
                _contentsFrame.SetTabdelegate(null
                    , GetView(ViewNo.GuildAbilityView).OpenView
                    , GetRaidViewData
                    , GetView(ViewNo.GuildMemberListViewer).OpenView
                    , GetView(ViewNo.GuildRequestUpgradeView).OpenView);
                // Index 2 is the raid tab, which gets a new-mark while a raid-open event is
                // pending.
                if (nmInfo.IsShowNewMark(NM_CATEGORY.RAID_BATTLE_OPEN)) _contentsFrame.ShowNewIcon(2);
            }
            else
            {
                // Returns before Refresh and the tutorial check, so players without a guild never
                // touch the guild widgets.
                OpenJoinPossibleGuildList();
                return;
            }

            Refresh();
            if (!storageScenario.IsCompletedTutorial(TutorialNo.GuildJoin))
            {
                tutorialHandler.RunTutorial(TutorialNo.GuildJoin, "TutorialGuildJoin", true);
            }
        }

        /// <summary>
        /// The raid tab first fetches raids from the server; ResponseGetRaid passes the data to the
        /// raid view before opening it, so the view opens already filled.
        /// </summary>
        private void GetRaidViewData()
        {
            Request request = new Request();
            request.serial = 1;
            SendGameServer(C2S_Command.GET_RAIDS, request, ResponseGetRaid);
        }

        private void ResponseGetRaid(Response msg)
        {
            GetView<RaidView>(ViewNo.GuildRaidView).ResponseGetRaid(msg);
            GetView<RaidView>(ViewNo.GuildRaidView).OpenView();
        }

        public void OpenTabView(ViewNo _value)
        {
            GetView(_value).OpenView();
        }

        private void OnCancel()
        {
        }
        public override void CloseView()
        {
            base.CloseView();
        }

        private int _guildLevelGuageSizeX;
        private bool _isJoinedGuild;

        /// <summary>
        /// Returns at once when no guild data is cached. Otherwise it fills every widget from
        /// _guildData and ends by sending GET_USER_INFO for the master's portrait, so each call
        /// makes a server request.
        /// </summary>
        public void Refresh()
        {
            if (_guildData == null)
                return;
            
            _guildLevel.text = Util.Text.StringFormat("LV.", _guildData.guildLevel.ToString());

            // A level at or above table count minus one is treated as the top level and shows a
            // full gauge; with 21 table rows, levels 20 and up are full.
            if (TableGuildLevel.GetTableCount() - 1 <= _guildData.guildLevel)
            {
                _guildLevelGuage.gameObject.SetActive(true);
                _guildLevelGuage.width = _guildLevelGuageSizeX;
            }
            else
            {
                _guildLevelGuage.gameObject.SetActive(true);
                // Progress as a percentage of the exp needed for the next level; for example, 250
                // of 1000 exp gives 25, and with a full width of 200 the gauge becomes 50 wide.
                float gauge = (((float) _guildData.guildExp) / TableGuildLevel.GetNeedLevelUpEXp(_guildData.guildLevel)) * 100;

                if (gauge >= 100)
                {
                    _guildLevelGuage.width = _guildLevelGuageSizeX;
                }
                else if (gauge <= 0)
                {
                    // At zero or less the gauge is hidden, not set to width 0.
                    _guildLevelGuage.gameObject.SetActive(false);
                }
                else
                {
                    // The cast to int truncates, so partial pixels are dropped.
                    _guildLevelGuage.width = (int) (_guildLevelGuageSizeX*(gauge/100));
                }
            }
            _guildGold.text = UI.AddThousandComma(_guildData.guildGold);

            // Shared by both ability slots; each slot overwrites them before use.
            int index = -1;
            int level = -1;
            // An ability id of zero or less means the slot is empty: the icon and name are hidden
            // and the info shows the "none" text.
            if (_guildData.equipAbilityList[0] <= 0)
            {
                _1stAbilityIcon.gameObject.SetActive(false);
                _1stAbilityName.gameObject.SetActive(false);
                _1stAbilityInfo.text = Localization.Get("NonePresentGuildAbility");
            }
            else
            {
                // The equipped ability id maps to a creature-skill table index for the name and
                // description, and is also the key into guildAbilityList for the ability's level.
                index = TableGuildAbility.GetGuildAbilityIndex(_guildData.equipAbilityList[0]);
                level = _guildData.guildAbilityList[_guildData.equipAbilityList[0]];
                _1stAbilityIcon.gameObject.SetActive(true);
                _1stAbilityName.gameObject.SetActive(true);
                _1stAbilityIcon.spriteName = TableGuildAbility.GetAbilityicon(_guildData.equipAbilityList[0]);
                _1stAbilityName.text = Util.Text.StringFormat("LV.", level.ToString(), " ", TableCreatureSkill.GetName(index));
                // The description format gets value*2, multi*2-1 and ratio*2; for example, a multi
                // of 1.1 is shown as 1.2.
                _1stAbilityInfo.text = string.Format(TableCreatureSkill.GetDescription(index), Util.GameContents.GetSkillValue(index, level, 0) * 2,
                    (Util.GameContents.GetSkillMulti(index, level, 0) * 2 - 1), (Util.GameContents.GetSkillRatio(index, level, 0) * 2));
            }
            if (_guildData.equipAbilityList[1] <= 0)
            {
                _2ndAbilityIcon.gameObject.SetActive(false);
                _2ndAbilityName.gameObject.SetActive(false);
                _2ndAbilityInfo.text = Localization.Get("NonePresentGuildAbility");
            }
            else
            {
                index = TableGuildAbility.GetGuildAbilityIndex(_guildData.equipAbilityList[1]);
                level = _guildData.guildAbilityList[_guildData.equipAbilityList[1]];
                _2ndAbilityIcon.gameObject.SetActive(true);
                _2ndAbilityName.gameObject.SetActive(true);
                _2ndAbilityIcon.spriteName = TableGuildAbility.GetAbilityicon(_guildData.equipAbilityList[1]);
                _2ndAbilityName.text = Util.Text.StringFormat("LV.", level.ToString(), " ", TableCreatureSkill.GetName(index));
                _2ndAbilityInfo.text = string.Format(TableCreatureSkill.GetDescription(index), Util.GameContents.GetSkillValue(index, level, 0) * 2,
                    (Util.GameContents.GetSkillMulti(index, level, 0) * 2 - 1), (Util.GameContents.GetSkillRatio(index, level, 0) * 2));
            }

            // The emblem number is zero-padded to two digits, so emblem 7 becomes
            // "icon_guildicon_07".
            _guildEmblem.spriteName = string.Format("icon_guildicon_{0:D2}", _guildData.emblem);
			// Levels 0 to 9 show background 1 and 10 to 19 show background 2; everything else,
			// including negative levels, shows background 3. These checks read
			// storageUser.guildData rather than _guildData, so the two must agree.
			if(storageUser.guildData.guildLevel >= 0 && storageUser.guildData.guildLevel < 10)
			{
				_guidBackground_01.gameObject.SetActive(true);
				_guidBackground_02.gameObject.SetActive(false);
				_guidBackground_03.gameObject.SetActive(false);
			}
			else if(storageUser.guildData.guildLevel >= 10 && storageUser.guildData.guildLevel < 20)
			{
				_guidBackground_01.gameObject.SetActive(false);
				_guidBackground_02.gameObject.SetActive(true);
				_guidBackground_03.gameObject.SetActive(false);
			}
			else
			{
				_guidBackground_01.gameObject.SetActive(false);
				_guidBackground_02.gameObject.SetActive(false);
				_guidBackground_03.gameObject.SetActive(true);
			}
	

            _guildName.text = _guildData.name;
            _guildMasterName.text = _guildData.masterName;
            // Shown as current/maximum, where the maximum comes from the level table for the
            // guild's level.
            _memberCount.text = Util.Text.StringFormat(_guildData.memberCount.ToString(), "/"
                , TableGuildLevel.GetMemberMaxCount(storageUser.guildData.guildLevel).ToString());
            _guildNotice.text = _guildData.notice;

            // Both attendance counts use the level's maximum member count as the denominator.
            _todayCheckCount.text = Util.Text.StringFormat(_guildData.todayAttendanceCount.ToString(), "/"
                , TableGuildLevel.GetMemberMaxCount(storageUser.guildData.guildLevel).ToString());
            _yesterdayCheckCount.text = Util.Text.StringFormat(_guildData.yesterdayAttendanceCount.ToString(), "/"
                , TableGuildLevel.GetMemberMaxCount(storageUser.guildData.guildLevel).ToString());

            // Once the player has attended, the button is disabled and the mark shown; the else
            // branch re-enables the button but does not hide the mark.
            if (_guildData.isTodayAttendance)
            {
                _checkButton.isEnabled = false;
                _checkMark.SetActive(true);
            }
            else
            {
                _checkButton.isEnabled = true;
            }

            // Finds each authority row whose memberLevel matches the player's memberType. By
            // default, settings are disabled, leaving is enabled and the notice button is hidden.
            // guildSetting == 1 enables settings and disables leaving; makeNotice == 1 shows the
            // notice button. If several rows match, the last one wins; if none match, the buttons
            // keep their previous state.
            Dictionary<int, TableGuildAuthorityData> guildAuthorityTable = TableGuildAuthority.GetSheet();
            foreach (var value in guildAuthorityTable.Values)
            {
                if (value.memberLevel == storageUser.guildData.memberType)
                {
                    _settingButton.isEnabled = false;
                    _leaveButton.isEnabled = true;
                    _enterNotice.gameObject.SetActive(false);
                    if (value.guildSetting == 1)
                    {
                        _settingButton.isEnabled = true;
                        _leaveButton.isEnabled = false;
                    }
                    if (value.makeNotice == 1)
                    {
                        _enterNotice.gameObject.SetActive(true);
                    }
                }
            }
            Request request = new Request();
            request.user_id = _guildData.masterId;
            SendGameServer(C2S_Command.GET_USER_INFO, request, ResponseMasterInfo);
        }

        /// <summary>
        /// Builds the master's user data and deck, but uses only the leader creature's table index
        /// to pick the portrait atlas and sprite.
        /// </summary>
        private void ResponseMasterInfo(Response msg)
        {
            //유저 정보
            UserData user = new UserData(msg.user_info);
            user._userId = _guildData.masterId;
            //유저 덱
            FormationDeck deck = new FormationDeck(msg.user_info.creature_list);
            //덱에서 데이터 꺼내기
            CreatureData leaderCreatureData = deck.GetCreatureData(Formation.Leader);

            Util.ATLAS.ChangeAtlasWithSprite(_guildMasterPortrait,
                TableCreature.GetIngamePotraitAtlasName(leaderCreatureData.tableIndex),
                TableCreature.GetInGamePortraitName(leaderCreatureData.tableIndex));
        }

        /// <summary>
        /// The leave request is sent only when the confirmation popup is confirmed.
        /// </summary>
        private void OnLeaveGuildPopup()
        {
            GlobalSystemPopup.OpenPopup(true);
            GlobalSystemPopup.SetPopup("Title_GuildLeave"
                , "Cont_GuildLeave", true);
            GlobalSystemPopup.SetConfirmationFunc(SendLeaveGuildPacket);
        }

        private void SendLeaveGuildPacket()
        {
            Request request = new Request();
            request.serial = 1;
            SendGameServer(C2S_Command.LEAVE_GUILD, request, ResponseLeaveGuild);
        }

        private void OpenWriteNotice()
        {
            InputPopup popup = (InputPopup) PopupBase.GetPopup(PopupUINo.InputSmallPopup);
            popup.OpenPopup(false);
            popup.SetPopupLabel("Title_GuildNotice", "Input_GuildNotice", "Cont_GuildNotice");
            popup.SetConfirmationFunc(RequestWriteNotice);
        }

        /// <summary>
        /// The input is trimmed, and an empty result is replaced by the localized default notice
        /// text. The notice is rejected with a 3-second popup if it contains forbidden words or
        /// fails the byte-length check for GuildNoticeInput. Otherwise it is kept in _tempNotice
        /// and sent.
        /// </summary>
        private void RequestWriteNotice()
        {
            var notice = InputPopup.GetValue(0);
            notice = notice.Trim();
            if (notice.Length <= 0)
            {
                notice = Localization.Get("Input_GuildNotice");
            }
            if (!Util.Text.IsFreeOfForbiddenWords(notice))
            {
                InstancePopup.OpenAndSetPopup("Cont_ForbiddenWord", true, 3f);
                return;
            }
            if (!Util.Text.IsStringCheckToByte(ChatType.GuildNoticeInput, notice))
            {
                InstancePopup.OpenAndSetPopup("Cont_OverText", true, 3f);
                return;
            }
            Request request = new Request();
            request.changed_guild_notice = notice;
            _tempNotice = request.changed_guild_notice;
            SendGameServer(C2S_Command.CHANGE_GUILD_NOTICE, request, ResponseSetGuildNotice);
        }

        /// <summary>
        /// 길드 리스트(가입가능한 길드)
        /// </summary>
        public void OpenJoinPossibleGuildList()
        {
            // Clears openViewList before opening the guild list. The list uses the join-request
            // sort buttons, opens the decide popup when an entry is clicked, and requests the
            // recommended guilds.
            openViewList.Clear();
            var view = ((GuildInfoListViewer) GetView(ViewNo.GuildListViewer));
            view.OpenView();
            view.SetSortButtonType(GuildInfoListViewer.SortButtonType.RequestJoinGuild);
            view.SetSimpleInfoFunc(view.OpenDecidePopup);
            view.RequestGuildList(GuildInfoListViewer.RequestType.Recommand);
        }

        /// <summary>
        /// When the player has already attended, no request is sent; the "already attended" popup
        /// appears only once the GuildJoin tutorial is complete.
        /// </summary>
        private void ClickAttendanceButton ()
        {
            if (_guildData.isTodayAttendance)
            {
                if (storageScenario.IsCompletedTutorial(TutorialNo.GuildJoin))
                {
                    GlobalSystemPopup.OpenPopup(true);
                    GlobalSystemPopup.SetPopup("Title_GuildAlreadyAttendance", "Cont_GuildAlreadyAttendance", false);
                }
                return;
            }
            Request request = new Request();
            request.serial = 1;
            SendGameServer(C2S_Command.ATTEND_GUILD, request, ResponseGuildAttendance);
        }

        /// <summary>
        /// 길드 탈퇴 응답처리
        /// </summary>
        private void ResponseLeaveGuild(Response msg)
        {
            // Drops the guild data, the raid id and all four guild log lists, then reopens this
            // view so that OpenView decides where to go.
            storageUser.SetGuildData(null);
            storageUser.raidOpenId = -1;

            storageUser.guildActivityLogList.Clear();
            storageUser.guildRaidLogList.Clear();
            storageUser.guildExpLogList.Clear();
            storageUser.guildGoldLogList.Clear();
            // raidOpenId was just set to -1, so this always deactivates the raid-open new mark.
            nmInfo.SetActiveEvent(NM_CATEGORY.RAID_BATTLE_OPEN, storageUser.raidOpenId > 0 ? true : false);
            GetView(ViewNo.GuildMain).OpenView();
        }

        /// <summary>
        /// 길드 정보 보기
        /// </summary>
        public void ResponseGetMyGuildInfo(Response msg)
        {
            // Stores the server's guild info, caches the returned data object and reopens the view
            // to show it.
            _guildData = storageUser.SetGuildData(msg.my_guild_info);
            OpenView();
        }

        private void ResponseSetGuildNotice(Response msg)
        {
            // Applied only after the server responds, to both the stored guild data and the label.
            storageUser.guildData.notice = _tempNotice;
            GetPart<UILabel>(Parts.GuildNotice).text = _tempNotice;
        }

        private void ResponseGuildAttendance(Response msg)
        {
            // The popup and the mail count increase happen only after the tutorial and when
            // yesterdayAttendanceCount is above 0. The guild exp comes from the server, while
            // today's count is raised locally by one before Refresh redraws the gauge and counts.
            _checkButton.isEnabled = false;

            if (storageScenario.IsCompletedTutorial(TutorialNo.GuildJoin) && _guildData.yesterdayAttendanceCount > 0)
            {
                GlobalSystemPopup.OpenPopup(true);
                GlobalSystemPopup.SetPopup("Title_GuildAttendance", "Cont_GuildAttendance", false);
                storageUser.mailCount += 1;

            }

            storageUser.guildData.guildExp = msg.server_guild_exp;
            _guildData.isTodayAttendance = true;
            _guildData.todayAttendanceCount += 1;
            Refresh();
            _checkMark.SetActive(true);
        }

        /// <summary>
        /// Requests the master's info; the response opens the visit view with the master's user
        /// data, deck and guild mark.
        /// </summary>
        private void VisitGuildMaster()
        {
            Request request = new Request();
            request.user_id = _guildData.masterId;
            SendGameServer(C2S_Command.GET_USER_INFO, request, ResponseGetUserInfo);
        }

        private void ResponseGetUserInfo(Response msg)
        {
            //유저 정보
            UserData user = new UserData(msg.user_info);
            user._userId = _guildData.masterId;
            //유저 덱
            FormationDeck deck = new FormationDeck(msg.user_info.creature_list);

            VisitUIView visitUIView = (VisitUIView) GetView(ViewNo.VisitUIView);
            visitUIView.OpenView();
            visitUIView.SetVisitView(user, deck, msg.user_info.guild_mark, false, false, false);
        }

        private void GuildShopOpen()
        {
            var shopPopup = (ShopPopup) PopupBase.GetPopup(PopupUINo.ShopPopup);
            shopPopup.OpenPopup(ShopCategory.Guild, true);
        }

        private UIButton m_BtnGuildShop;
        private UISprite _guildMasterPortrait;

        /// <summary>
        /// The tooltip shows "current/needed" exp, for example "250/1000"; at the top level it
        /// shows only the current exp.
        /// </summary>
        private void OpenExpTooltip()
        {
            var curr = _guildData.guildExp;
            var max = TableGuildLevel.GetNeedLevelUpEXp(_guildData.guildLevel);
            string expText = Util.Text.StringFormat(curr.ToString(), "/", max.ToString());
            if (TableGuildLevel.GetTableCount() - 1 <= _guildData.guildLevel)
                expText = curr.ToString();
            GlobalTooltip.OpenTooltip(expText, ToolTipAlign.Right);
        }

        /// <summary>
        /// chat_id is 0 when no logs are stored; otherwise it is the id of the entry at index 0,
        /// which OpenActivityPopup keeps as the head of the list.
        /// </summary>
        private void GetGuildActivityLog()
        {
            Request request = new Request();
            request.log_remain_type = 1;

            if (storageUser.guildActivityLogList.Count <= 0)
                request.chat_id = 0;
            else
                request.chat_id = storageUser.guildActivityLogList[0]._chatId;

            SendGameServer(C2S_Command.GET_ACTIVITY_LOG, request, OpenActivityPopup);
        }

        private void OpenActivityPopup(Response msg)
        {
            // Walks the response backwards and inserts each entry at the front, so the server's
            // order is kept at the head: entries a, b, c are inserted as c, b, a and end up as a,
            // b, c.
            for (int i = msg.guild_log_list.Count - 1; i >= 0; --i)
            {
                ChatData data = new ChatData(msg.guild_log_list[i], true);
                GuildActivityLogData logData = new GuildActivityLogData(data.chatId, data.parsingMessage, data.writeTime);
                storageUser.guildActivityLogList.Insert(0, logData);
            }

            (PopupBase.GetPopup(PopupUINo.GuildActivityLogListPopup) as GuildActivityLogListPopup).SetPopup(LogRemainType.GuildLog);
        }

        private void GetGuildRanking()
        {
            Request request = new Request();
            request.serial = 1;
            SendGameServer(C2S_Command.GET_GUILD_RANKING, request, OpenGuildRankingPopup);
        }

        /// <summary>
        /// Rebuilds the ranking list from scratch. Each rank is the entry's position plus one, and
        /// every entry must carry at least two guild_ability values.
        /// </summary>
        private void OpenGuildRankingPopup(Response msg)
        {
            storageUser.guildRankingList.Clear();

            for (int i = 0; i < msg.guild_rank_list.Count; ++i)
            {
                GuildRankingData data = new GuildRankingData(
                    msg.guild_rank_list[i].guild_id,
                    i + 1,
                    msg.guild_rank_list[i].guild_mark,
                    msg.guild_rank_list[i].guild_level,
                    msg.guild_rank_list[i].guild_name,
                    msg.guild_rank_list[i].master_name,
					msg.guild_rank_list[i].auto_joining,
                    msg.guild_rank_list[i].member_count,
                    msg.guild_rank_list[i].guild_ability[0],
                    msg.guild_rank_list[i].guild_ability[1]);

                storageUser.guildRankingList.Add(data);
            }

            // The player's own guild rank comes from a separate response field, not from the list.
            storageUser.guildData.ranking = msg.my_guild_rank;

            (PopupBase.GetPopup(PopupUINo.GuildRankingPopup) as GuildRankingPopup).OpenPopup(false);
        }

        private void OpenAttendanceRewardPopup()
        {
            (PopupBase.GetPopup(PopupUINo.GuildAttendanceRewardPopup) as GuildAttendanceRewardPopup).OpenPopup(false);
        }

        private void OpenGoldDonatePopup()
        {
            (PopupBase.GetPopup(PopupUINo.GuildGoldDonatePopup) as GuildGoldDonatePopup).OpenPopup(false);
        }
	}
}
