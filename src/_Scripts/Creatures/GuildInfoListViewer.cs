/*
 * Drives a guild list screen: it asks the game server for recommended, ranked or name-matched
 * guilds and fills the inherited list with the results. It also handles creating a guild and
 * joining one. Input is checked on the client before each request is sent. Server replies come
 * back through callbacks passed to SendGameServer. The fields `_currentSortType`, `_isPublic` and
 * `_joinMessage` carry state from one user action to the next response, so join requests rely on
 * ConfirmJoinGuild running before ResponseApplyJoiningGuild.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using creatures;

namespace Creatures
{
    public class GuildInfoListViewer : ListViewerBase
    {
        /// <summary>
        /// Values are passed to GetPart in OnInitialize to pick child widgets, so each number must
        /// match that part's position in the view.
        /// </summary>
        public enum ChildParts
        {
            SearchInput = 6,
            SearchButton = 7,
            CreateGuild = 8,
        }

        /// <summary>
        /// The order matters: OnSortToggle steps through these values by adding 1, and
        /// SetSortButtonType casts SortButtonType numbers into this enum.
        /// </summary>
        public enum RequestType
        {
            Recommand,
            Ranking,
            GuildNameSearch,

            JoinRequestTypeCount,
        }

        /// <summary>
        /// The numbers are cast straight into RequestType, so RequestJoinGuild (0) becomes
        /// Recommand and Ranking (3) becomes JoinRequestTypeCount.
        /// </summary>
        public enum SortButtonType
        {
            RequestJoinGuild,
            Ranking = 3,
        }

        UIInput              _searchInput;
        UIButton             _searchButton;

        RequestType          _currentSortType;
        /// <summary>
        /// Starts in ranking mode, so OnSortToggle does not cycle until
        /// SetSortButtonType(RequestJoinGuild) is called.
        /// </summary>
        SortButtonType       _infoViewType = SortButtonType.Ranking;
        /// <summary>
        /// Set when a join popup opens and again just before the join request, because
        /// ResponseApplyJoiningGuild reads it to decide whether to show the "request sent" popup.
        /// </summary>
        bool                 _isPublic;
        /// <summary>
        /// Holds the applicant's message from ApplyJoinGuild; public joins send whatever is already
        /// stored here, which starts empty.
        /// </summary>
        string               _joinMessage = string.Empty;
        
        /// <summary>
        /// Needs OnInitialize to have run first, since it uses the search widgets. Ranking (3)
        /// becomes JoinRequestTypeCount, which RequestGuildList sends as a ranking search through
        /// its else branch.
        /// </summary>
        public void SetSortButtonType(SortButtonType type)
        {
            _infoViewType = type;
            _currentSortType = (RequestType)(int)type;

            switch (type)
            {
                // Name search is only offered in join mode.
                case SortButtonType.RequestJoinGuild:
                    _searchInput.gameObject.SetActive(true);
                    _searchButton.gameObject.SetActive(true);
                    break;

                default:
                    _searchInput.gameObject.SetActive(false);
                    _searchButton.gameObject.SetActive(false);
                    break;
            }
        }

        /// <summary>
        /// Caches the search widgets, then wires both the search and create buttons.
        /// </summary>
        public override void OnInitialize()
        {
            base.OnInitialize();
            _searchInput = GetPart<UIInput>(ChildParts.SearchInput);
            _searchButton = GetPart<UIButton>(ChildParts.SearchButton);
            EventDelegate.Add(_searchButton.onClick, RequestGuildListAsGuildName);
            EventDelegate.Add(GetPart<UIButton>(ChildParts.CreateGuild).onClick, OpenCreateGuildPopup);

            _listViewType = ResponsePacketType.GuildSimpleInfo;
            SetSimpleInfoGap(93, 1);
        }

        public void ConfirmGuildName()
        {
            // Gold is checked before the name, so a player who lacks gold goes to the shop and the
            // name is never validated.
            if (GSingleton<StorageUser>.instance.gold < TableInitCost.GetGuildCreateGold(1))
            {
                //골드 부족
                SystemPopup _popup = (SystemPopup)PopupBase.GetPopup(PopupUINo.SystemSmallPopup);
                _popup.OpenPopup(false);
                _popup.SetPopup("Title_Caution", "Cont_NotEnoughGold", true);
                _popup.SetConfirmationFunc(OpenGoldShopPopup);
                return;
            }

            string input = InputPopup.GetValue(0);
            // Trimming first means the length, pattern and word checks all test the same string
            // that is sent.
            input = input.Trim();

            if (!Util.Text.IsStringCheckToByte(ChatType.GuildNameInput, input))
            {
                InstancePopup.OpenAndSetPopup("Cont_OverText");
                return;
            }
            if (!Util.Text.IsRegexMatch(input))
            {
                InstancePopup.OpenAndSetPopup("Cont_UnableTextInput");
                return;
            }
            if (!Util.Text.IsFreeOfForbiddenWords(input))
            {
                InstancePopup.OpenAndSetPopup("Cont_ForbiddenWord");
                return;
            }
            //길드 생성                
            Request request = new Request();
            request.guild_name = input;
            // A new guild starts with the localized default notice text.
            request.changed_guild_notice = Localization.Get("DefaultGuildNotice");
            SendGameServer(C2S_Command.CREATE_GUILD, request, ResponseCreateGuild);
        }

        public void OpenCreateGuildPopup()
        {
            InputPopup _popup = (InputPopup)PopupBase.GetPopup(PopupUINo.InputSmallPopup);
            _popup.OpenPopup(true);

            // The cost is read with the same argument 1 used by ConfirmGuildName and
            // ResponseCreateGuild, so the shown price matches both the check and the deduction.
            int guildCreateGold = TableInitCost.GetGuildCreateGold(1);
            string costString = Util.Localize.GetLocalizeText("ConsumptionCostGold", guildCreateGold);
            _popup.SetPopupLabel("Title_GuildCreate", "Input_GuildCreate", Util.Text.StringFormat(Localization.Get("Cont_GuildCreate")));
            _popup.SetCostValue(guildCreateGold);
            _popup.SetConfirmationFunc(ConfirmGuildName);
        }

        /// <summary>
        /// Runs only after the server accepts creation. The guild id is stored and the cost is
        /// taken off the local gold, then the full guild info is fetched into GuildMainView and the
        /// top bar is redrawn.
        /// </summary>
        void ResponseCreateGuild(Response msg)
        {
            // The chat cache is dropped because the player's guild has just changed.
            ChatData.RemoveFile();//캐시 파일 날린다
            GSingleton<StorageUser>.instance.guildId = msg.guild_id;
            GSingleton<StorageUser>.instance.gold = GSingleton<StorageUser>.instance.gold - TableInitCost.GetGuildCreateGold(1);
            GuildMainView _view = ContentsViewBase.GetView<GuildMainView>(ViewNo.GuildMain);
            NetSingleton<GameNetHandler_Clone>.instance.RequestGetMyGuildInfo(_view.ResponseGetMyGuildInfo);
            ContentsViewBase._topUserInfo.RefreshData();
        }

        public override void OpenView()
        {
            base.OpenView();

            // The first-guild tutorial starts on every opening until the scenario store marks it
            // complete.
            if(GSingleton<StorageScenario>.instance.IsCompletedTutorial(TutorialNo.FirstGuild) == false)
            {
                MonoSingleton<TutorialHandler>.instance.RunTutorial(TutorialNo.FirstGuild, "TutorialFirstGuild");
            }
        }
        
        /// <summary>
        /// In join mode the type moves up by one and wraps: Recommand (0) becomes Ranking (1), and
        /// Ranking (1) becomes 2, which is at least GuildNameSearch, so it resets to Recommand. The
        /// toggle therefore switches between those two. In ranking mode it only sends the current
        /// type again.
        /// </summary>
        public void OnSortToggle()
        {
            if (_infoViewType == SortButtonType.RequestJoinGuild)
            {
                _currentSortType = _currentSortType + 1;
                if (_currentSortType >= RequestType.GuildNameSearch)
                {
                    _currentSortType = RequestType.Recommand;
                }
            }
            RequestGuildList(_currentSortType);
        }

        public void OnRefresh()
        {
            RequestGuildList(_currentSortType);
        }

        public void RequestGuildListAsSortRanking()
        {
            RequestGuildList(RequestType.Ranking);
        }

        public void RequestGuildList(RequestType requestType)
        {
            RequestGuildList(requestType, null);
        }

        /// <summary>
        /// An empty box is ignored with no message. Forbidden words also clear the box, while
        /// pattern or length failures keep the text so it can be edited.
        /// </summary>
        public void RequestGuildListAsGuildName()
        {
            if (string.IsNullOrEmpty(_searchInput.value))
            {
                return;
            }

            if (!Util.Text.IsFreeOfForbiddenWords(_searchInput.value))
            {
                InstancePopup.OpenAndSetPopup("Cont_ForbiddenWord");
                _searchInput.value = string.Empty;
                return;
            }

            if (!Util.Text.IsRegexMatch(_searchInput.value))
            {
                InstancePopup.OpenAndSetPopup("Cont_UnableTextInput");
                return;
            }
            if (!Util.Text.IsStringCheckToByte(ChatType.GuildNameInput, _searchInput.value))
            {
                InstancePopup.OpenAndSetPopup("Cont_OverText");
                return;
            }

            RequestGuildList(RequestType.GuildNameSearch, _searchInput.value);
        }

        /// <summary>
        /// `name` is only read for GuildNameSearch. Recommand maps to Recommendation, and every
        /// other value, JoinRequestTypeCount included, falls through to Ranking.
        /// </summary>
        public void RequestGuildList(RequestType requestType, string name)
        {
            Request request = new Request();
            request.search_guild = new Request.SearchGuild();

            if (requestType == RequestType.Recommand)
            {
                request.search_guild.type = creatures.Request.SearchType.Recommendation;
            }
            else if (requestType == RequestType.GuildNameSearch)
            {
                request.search_guild.type = creatures.Request.SearchType.Naming;
                request.search_guild.like_name = name;
            }
            else
            {
                request.search_guild.type = creatures.Request.SearchType.Ranking;
            }
            SendGameServer(C2S_Command.GET_GUILD_LIST, request, ResponseGetGuildList);
        }

        /// <summary>
        /// 길드 가입 or 가입 신청 팝업
        /// </summary>
        public void OpenDecidePopup()
        {
            OpenDecidePopup(string.Empty);
        }
        /// <summary>
        /// Reads the guild currently selected in GuildSimpleInfo. Private guilds go through the
        /// message popup, whose confirm calls ApplyJoinGuild; public guilds confirm straight into
        /// ConfirmJoinGuild.
        /// </summary>
        public void OpenDecidePopup(string guildName)
        {
            GuildSimpleInfo _gss = GuildSimpleInfo.current;
            GuildSimpleData _data = _gss._currentGuildData;

            _isPublic = GuildSimpleInfo.current._currentGuildData._isPublic;

            if(!_isPublic)
            {
                //비공개 신청
                InputPopup _popup = (InputPopup)PopupBase.GetPopup(PopupUINo.InputSmallPopup);
                _popup.OpenPopup(true);
                _popup.SetPopupLabel("RequestJoiningGuild", "Input_JoinGuild", Util.Localize.GetLocalizeText("Cont_JoinGuild", _data._name));
                _popup.SetConfirmationFunc(ApplyJoinGuild);
            }
            else
            {
                //공개신청
                SystemPopup _popup = (SystemPopup)PopupBase.GetPopup(PopupUINo.SystemSmallPopup);
                _popup.OpenPopup(true);
                _popup.SetPopup("Title_JoinGuild", Util.Localize.GetLocalizeText("Cont_JoinGuild", _data._name), true);
                _popup.SetConfirmationFunc(ConfirmJoinGuild);
            }
        }

        void OpenGoldShopPopup()
        {
            ShopPopup _popup = (ShopPopup)PopupBase.GetPopup(PopupUINo.ShopPopup);
            _popup.OpenPopup(ShopCategory.GoldShop);
        }

        /// <summary>
        /// The rank limit is tested before the ladder limit, so only one message appears. For
        /// example, a limit of 10 with player rank 8 shows the rank message and sends nothing.
        /// </summary>
        public void ConfirmJoinGuild()
        {
            if (GuildSimpleInfo.current == null)
            {
                return;
            }
            GuildSimpleInfo _gss = GuildSimpleInfo.current;
            GuildSimpleData _data = _gss._currentGuildData;

            if (_data._rankLimit > GSingleton<StorageUser>.instance.rank)
            {
                InstancePopup.OpenAndSetPopup(Util.Localize.GetLocalizeText("Cont_JoinLimitRank", _data._rankLimit));
                return;
            }else if(_data._ladderLimit > GSingleton<StorageUser>.instance.ladderPoint)
            {
                InstancePopup.OpenAndSetPopup(Util.Localize.GetLocalizeText("Cont_JoinLimitLadder", _data._ladderLimit));
                return;
            }


            // The confirming popup is closed only after both limits pass, so a failed check leaves
            // it open.
            PopupBase.current.ClosePopup();

            _isPublic = GuildSimpleInfo.current._currentGuildData._isPublic;

            Request request = new Request();
            request.guild_id = GuildSimpleInfo.current._currentGuildData._guildId;
            request.chat_ment = _joinMessage;
            SendGameServer(C2S_Command.APPLY_TO_JOINING_GUILD, request, ResponseApplyJoiningGuild);
        }

        /// <summary>
        /// An empty message is replaced with the localized default prompt. The length and word
        /// checks then run on it before it is stored and the join is sent.
        /// </summary>
        public void ApplyJoinGuild()
        {
            string input = InputPopup.GetValue(0);
            input = input.Trim();

            if (string.IsNullOrEmpty(input)) {
                input = Localization.Get("Input_JoinGuild");
            }
            if (!Util.Text.IsStringCheckToByte(ChatType.GuildJoinInput, input)) {
                InstancePopup.OpenAndSetPopup("Cont_OverText");
                return;
            }
            if (!Util.Text.IsFreeOfForbiddenWords(input))
            {
                InstancePopup.OpenAndSetPopup("Cont_ForbiddenWord");
                return;
            }

            _joinMessage = input;

            ConfirmJoinGuild();
        }

        /// <summary>
        /// Each entry is wrapped with its list position i. An empty guild_list still refreshes the
        /// view, with no items.
        /// </summary>
        void ResponseGetGuildList(Response msg)
        {
            List<GuildSimpleData> _list= new List<GuildSimpleData>();
            for (int i = 0; i < msg.guild_list.Count; i++)
            {
                GuildSimpleData _g_data = new GuildSimpleData(msg.guild_list[i], i);
                _list.Add(_g_data);
            }
            SetDataListWithRefresh<GuildSimpleData>(ResponsePacketType.GuildSimpleInfo, _list);
        }

        /// <summary>
        /// The chat cache is cleared on every reply, including the error path below.
        /// </summary>
        void ResponseApplyJoiningGuild(Response msg)
        {
            ChatData.RemoveFile();//캐시 파일 날린다
            if (msg.error_code == 543)
            {
                // Adding the seconds to now and then taking now away again leaves a span of
                // remain_join_guild_time. For example, 5400 seconds shows as 1 hour 30 minutes;
                // whole days do not appear in Hours.
                TimeSpan tmp = DateTime.Now.AddSeconds(msg.remain_join_guild_time) - DateTime.Now;
                GlobalSystemPopup.OpenPopup(true);
                GlobalSystemPopup.SetPopup("Title_Caution", Util.Localize.GetLocalizeText("Cont_RemainJoinGuildTime", tmp.Hours, tmp.Minutes), false);
                return;
            }

            // A public join shows no popup here; only private guilds get the "request sent"
            // notice.
            if (!_isPublic)
            {
                GlobalSystemPopup.OpenPopup(true);
                GlobalSystemPopup.SetPopup("Title_JoinRequest", "Cont_JoinRequest", false);
            }
        }
    }
}
