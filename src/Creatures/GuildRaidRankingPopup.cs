/*
 * Shows raid rankings in four tabs: current and previous player contribution, and current and
 * previous guild ranking. Tab clicks and OpenGuildRaidRankingPopup both go through
 * OpenOnClick_TabButton, which stores the tab in _tabType, passes its index to the tab sprite
 * helper, resets the scroll view and sends the server request for that tab. The two response
 * handlers open the popup if it is still closed and show a no-data object when the list is empty.
 * Otherwise they build list rows, sort them by ascending _ranking, hand them to the base list,
 * fill one "my entry" panel and hide the other. The two panel classes fill their labels from a
 * matching server entry, or from locally stored user data when the player or guild is not in the
 * list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using creatures;

namespace Creatures
{
    public class GuildRaidRankingPopup : ListPopupBase
    {
        /// <summary>
        /// The integer values of these members are the indices passed to GetPart, so reordering or
        /// inserting a member changes which part each field receives.
        /// </summary>
        private enum Parts
        {
            Btn_CurContribution,
            Btn_PreContribution,
            Btn_CurRaidRanking,
            Btn_PreRaidRanking,

            MyContributionRankingGroupUI,
            MyGuildRaidRankingGroupUI,

            NOData,
        }

        /// <summary>
        /// The first four values are cast to int and used as indices into _sprEnableBtnList, which
        /// OnInitialize fills in this same order. NONE means no tab has been chosen yet.
        /// </summary>
        private enum TABTYPE
        {
            CUR_CONTRIBUTE,
            PRE_CONTRIBUTE,
            CUR_RAIDRANKING,
            PRE_RAIDRANKING,
            
            NONE
        }

        UIButton _btnCurContribution;
        UIButton _btnPreContribution;
        UIButton _btnCurRaidRanking;
        UIButton _btnPreRaidRanking;

        /// <summary>
        /// Starts as NONE and afterwards keeps the last chosen tab, so reopening the popup returns
        /// to that tab.
        /// </summary>
        TABTYPE _tabType = TABTYPE.NONE;
        GameObject _noData_GObj;

        /// <summary>
        /// Holds the first UISprite child of each tab button, indexed by TABTYPE value.
        /// </summary>
        List<UISprite> _sprEnableBtnList = new List<UISprite>();

        /// <summary>
        /// Both panels are attached in OnInitialize, and after every non-empty response exactly one
        /// of them is open.
        /// </summary>
        MyContributionRankingGroupUI _myContributionRankingGroupUI;
        MyGuildRaidRakingGroupUI _myGuildRaidRankingGroupUI;

        public override void OnInitialize()
        {
            base.OnInitialize();

            SetSimpleInfoGap(80, 1);

            EventDelegate _eventDelegate = null;

            _btnCurContribution = GetPart<UIButton>((int)Parts.Btn_CurContribution);
            // NGUI's EventDelegate looks the target up by the method name string, so renaming
            // OpenOnClick_TabButton breaks this binding. parameters[0].value fixes the TABTYPE
            // that this button passes on each click.
            _eventDelegate = new EventDelegate(this, "OpenOnClick_TabButton");
            _eventDelegate.parameters[0].value = TABTYPE.CUR_CONTRIBUTE;
            EventDelegate.Add(_btnCurContribution.onClick, _eventDelegate);

            _btnPreContribution = GetPart<UIButton>((int)Parts.Btn_PreContribution);
            _eventDelegate = new EventDelegate(this, "OpenOnClick_TabButton");
            _eventDelegate.parameters[0].value = TABTYPE.PRE_CONTRIBUTE;
            EventDelegate.Add(_btnPreContribution.onClick, _eventDelegate);

            _btnCurRaidRanking = GetPart<UIButton>((int)Parts.Btn_CurRaidRanking);
            _eventDelegate = new EventDelegate(this, "OpenOnClick_TabButton");
            _eventDelegate.parameters[0].value = TABTYPE.CUR_RAIDRANKING;
            EventDelegate.Add(_btnCurRaidRanking.onClick, _eventDelegate);

            _btnPreRaidRanking = GetPart<UIButton>((int)Parts.Btn_PreRaidRanking);
            _eventDelegate = new EventDelegate(this, "OpenOnClick_TabButton");
            _eventDelegate.parameters[0].value = TABTYPE.PRE_RAIDRANKING;
            EventDelegate.Add(_btnPreRaidRanking.onClick, _eventDelegate);

            // Index [0] requires each button to have at least one UISprite child. Adding in tab
            // order keeps list index i matched to TABTYPE i.
            _sprEnableBtnList.Add(UI.GetUIChildList<UISprite>(_btnCurContribution.gameObject)[0]);
            _sprEnableBtnList.Add(UI.GetUIChildList<UISprite>(_btnPreContribution.gameObject)[0]);
            _sprEnableBtnList.Add(UI.GetUIChildList<UISprite>(_btnCurRaidRanking.gameObject)[0]);
            _sprEnableBtnList.Add(UI.GetUIChildList<UISprite>(_btnPreRaidRanking.gameObject)[0]);

            // The panel scripts are added as new components on the part objects at runtime rather
            // than looked up on them.
            _myContributionRankingGroupUI = GetPart<GameObject>((int)Parts.MyContributionRankingGroupUI).AddComponent<MyContributionRankingGroupUI>();
            _myGuildRaidRankingGroupUI = GetPart<GameObject>((int)Parts.MyGuildRaidRankingGroupUI).AddComponent<MyGuildRaidRakingGroupUI>();

            _noData_GObj = GetPart<GameObject>((int)Parts.NOData);
        }

        public override void OpenPopup(bool isIndependent = true)
        {
            base.OpenPopup(isIndependent);
            // Re-applies the tab highlight for the stored tab on every open. Before any tab is
            // chosen, the index passed is NONE's value, 4.
            Util.NGUI.SetTabSpriteState(ref _sprEnableBtnList, (int)_tabType);
        }

        public void OpenGuildRaidRankingPopup()
        {
            // Only the very first open falls back to the current-contribution tab. Later opens
            // reuse the stored tab.
            if (_tabType == TABTYPE.NONE)
            {
                _tabType = TABTYPE.CUR_CONTRIBUTE;
            }
            // The popup is not opened here. The response handler opens it once data arrives.
            OpenOnClick_TabButton(_tabType);
        }

        void OpenOnClick_TabButton(TABTYPE tabtype)
        {
            // _tabType must be set before the request, because RequestGuildRaidRankingData picks
            // the command from it and the response handlers read it for the current-week flag.
            _tabType = tabtype;
            Util.NGUI.SetTabSpriteState(ref _sprEnableBtnList, (int)_tabType);
            // Resetting returns the scroll view to its start so the new tab's list is not shown at
            // the old scroll offset.
            if (scrollView != null)
            {
                scrollView.ResetPosition();
            }
            RequestGuildRaidRankingData();
        }

        public void RequestGuildRaidRankingData()
        {
            Request _req = new Request();
            _req.serial = 1;
            // Both contribution tabs share ResponseUserRaidRanking and both guild tabs share
            // ResponseGuildRaidRanking. With NONE, no case matches and nothing is sent.
            switch (_tabType)
            {
                case TABTYPE.CUR_CONTRIBUTE:
                    SendGameServer(C2S_Command.GET_USER_RAID_RANKING, _req, new ResponseDelegate(ResponseUserRaidRanking), false);
                    break;
                case TABTYPE.PRE_CONTRIBUTE:
                    SendGameServer(C2S_Command.GET_PREV_USER_RAID_RANKING, _req, new ResponseDelegate(ResponseUserRaidRanking), false);
                    break;
                case TABTYPE.CUR_RAIDRANKING:
                    SendGameServer(C2S_Command.GET_GUILD_RAID_RANKING, _req, new ResponseDelegate(ResponseGuildRaidRanking), false);
                    break;
                case TABTYPE.PRE_RAIDRANKING:
                    SendGameServer(C2S_Command.GET_PREV_GUILD_RAID_RANKING, _req, new ResponseDelegate(ResponseGuildRaidRanking), false);
                    break;
            }
        }

        /// <summary>
        /// Handles both contribution tabs. Opening with isIndependent false on the first response
        /// is what makes the popup visible after OpenGuildRaidRankingPopup.
        /// </summary>
        void ResponseUserRaidRanking(Response msg)
        {
            if (!isOpen)
            {
                OpenPopup(false);
            }

            // On an empty list, both panels close, the no-data object shows and the list parent is
            // hidden. The early return skips the list refresh, so any earlier rows stay in the
            // hidden list.
            if (msg.user_raid_rank_list.Count == 0)
            {
                _myContributionRankingGroupUI.CloseUI();
                _myGuildRaidRankingGroupUI.CloseUI();

                _noData_GObj.gameObject.SetActive(true);
                _simpleViewParent.SetActive(false);
                return;
            }

            _noData_GObj.gameObject.SetActive(false);
            _simpleViewParent.SetActive(true);

            bool myinfoInRanking = false;
            List<GuildRaidRankingContributionData> dataList = new List<GuildRaidRankingContributionData>();
            for (int i = 0; i < msg.user_raid_rank_list.Count; i++)
            {
                // The player is found by exact nickname match. Every entry, the player's own
                // included, still becomes a list row, and if several entries match, the last one
                // fills the panel.
                if (GSingleton<StorageUser>.instance.nickName.Equals(msg.user_raid_rank_list[i].nickname))
                {
                    myinfoInRanking = true;
                    // The flag is true only on the current-week tab and only selects which tip
                    // text the panel shows.
                    _myContributionRankingGroupUI.SetMyRaidRankingData(msg.user_raid_rank_list[i], (int)_tabType == (int)TABTYPE.CUR_CONTRIBUTE ? true : false);
                }
                dataList.Add(new GuildRaidRankingContributionData(msg.user_raid_rank_list[i]));
            }

            // Without a match, the panel shows a placeholder built from stored user data instead
            // of keeping the previous tab's values.
            if (!myinfoInRanking)
            {
                _myContributionRankingGroupUI.SetDefaultMyRaidRankingData((int)_tabType == (int)TABTYPE.CUR_CONTRIBUTE ? true : false);
            }

            // Sorting makes rank 1 come first whatever order the server sends. For example,
            // rankings 3, 1, 2 become 1, 2, 3.
            dataList.Sort(new UserRankingSort());
            SetDataListWithRefresh<GuildRaidRankingContributionData>(ListPopupType.GuildRaidRankingContributionSimpleInfo, dataList);
            _myContributionRankingGroupUI.OpenUI();
            _myGuildRaidRankingGroupUI.CloseUI();
        }

        /// <summary>
        /// Handles both guild tabs. The player's guild is matched by exact name against the stored
        /// guild data, and every row also receives msg.my_ranking.
        /// </summary>
        void ResponseGuildRaidRanking(Response msg)
        {
            if (!isOpen)
            {
                OpenPopup(false);
            }

            if (msg.guild_raid_rank_list.Count == 0)
            {
                _myContributionRankingGroupUI.CloseUI();
                _myGuildRaidRankingGroupUI.CloseUI();

                _noData_GObj.gameObject.SetActive(true);
                _simpleViewParent.SetActive(false);
                return;
            }

            _noData_GObj.gameObject.SetActive(false);
            _simpleViewParent.SetActive(true);

            bool myGuildInRanking = false;
            List<GuildRaidRankingData> dataList = new List<GuildRaidRankingData>();
            for (int i = 0; i < msg.guild_raid_rank_list.Count; i++)
            {
                if (GSingleton<StorageUser>.instance.guildData.name.Equals(msg.guild_raid_rank_list[i].guild_name))
                {
                    myGuildInRanking = true;
                    _myGuildRaidRankingGroupUI.SetMyGuildRaidRankingData(msg.guild_raid_rank_list[i]);
                }
                dataList.Add(new GuildRaidRankingData(msg.guild_raid_rank_list[i], msg.my_ranking));
            }

            if (!myGuildInRanking)
            {
                _myGuildRaidRankingGroupUI.SetDefultMyGuildRaidRankingData();
            }

            // Same ascending sort as the contribution list, by each row's _ranking.
            dataList.Sort(new GuildRankingSort());
            SetDataListWithRefresh<GuildRaidRankingData>(ListPopupType.GuildRaidRankingSimpleInfo, dataList);
            _myContributionRankingGroupUI.CloseUI();
            _myGuildRaidRankingGroupUI.OpenUI();
        }

        /// <summary>
        /// Orders contribution rows by ascending _ranking and returns 0 for equal ranks. List.Sort
        /// is not stable, so rows with tied ranks may come out in any order.
        /// </summary>
        class UserRankingSort : IComparer<GuildRaidRankingContributionData>
        {
            public int Compare(GuildRaidRankingContributionData x, GuildRaidRankingContributionData y)
            {
                if (x._ranking > y._ranking)
                {
                    return 1;
                }
                else if (x._ranking < y._ranking)
                {
                    return -1;
                }
                return 0;
            }
        }

        /// <summary>
        /// Same ascending rule as UserRankingSort, applied to guild rows.
        /// </summary>
        class GuildRankingSort : IComparer<GuildRaidRankingData>
        {
            public int Compare(GuildRaidRankingData x, GuildRaidRankingData y)
            {
                if (x._ranking > y._ranking)
                {
                    return 1;
                }
                else if (x._ranking < y._ranking)
                {
                    return -1;
                }
                return 0;
            }
        }
    }

    /// <summary>
    /// Panel that shows the player's own contribution entry below the list, or a placeholder when
    /// the player is not ranked.
    /// </summary>
    public class MyContributionRankingGroupUI : UIBaseObject
    {
        /// <summary>
        /// Each value indexes the list of children of one component type, so Label_Ranking = 1
        /// indexes labels while MedalIcon = 2 indexes sprites. Label_Rank = 5 makes the members
        /// after it 6, 7 and 8.
        /// </summary>
        private enum Parts
        {
            Background,
            Label_Ranking,
            MedalIcon,
            Label_NickName,
            Label_Rank = 5,
            Label_RaidScore,
            Portrait,
            Localize_Tip
        }

        UILabel _labelRanking;
        UISprite _sprMealIcon;
        UILabel _labelNickName;
        UILabel _labelRank;
        UILabel _labelRaidScore;
        UILabel _uiLocalizeTip;

        ParentPortraitUI _portrait;

        public override void OnInit()
        {
            // Returns early once _isInitialize is set, so the child lookups run only on the first
            // initialization.
            if (_isInitialize)
            {
                return;
            }
            base.OnInit();

            _labelRanking = UI.GetUIChildList<UILabel>(gameObject)[(int)Parts.Label_Ranking];
            _sprMealIcon = UI.GetUIChildList<UISprite>(gameObject)[(int)Parts.MedalIcon];
            _labelNickName = UI.GetUIChildList<UILabel>(gameObject)[(int)Parts.Label_NickName];
            _labelRank = UI.GetUIChildList<UILabel>(gameObject)[(int)Parts.Label_Rank];
            _labelRaidScore = UI.GetUIChildList<UILabel>(gameObject)[(int)Parts.Label_RaidScore];
            // Shows a zero score until data is set.
            _labelRaidScore.text = string.Format(Localization.Get("Cont_RaidRankPoint"), 0);

            _uiLocalizeTip = UI.GetUIChildList<UILabel>(gameObject)[(int)Parts.Localize_Tip];

            _portrait = new ParentPortraitUI(UI.GetUIChildList<GameObject>(gameObject)[(int)Parts.Portrait]);
        }

        public void SetMyRaidRankingData(Response.UserRaidRankInfo info, bool curWeekUserRanking)
        {
            // Ranks 1 to 3 show a medal whose sprite name is the two-digit rank, so ranking 2
            // gives "img_SimpleInfo_Rank_02" and hides the number. Any other value, 0 included, is
            // shown as plain text.
            if (info.ranking >= 1 && info.ranking <= 3)
            {
                _sprMealIcon.enabled = true;
                _sprMealIcon.spriteName = string.Format("img_SimpleInfo_Rank_{0:D2}", info.ranking);
                _labelRanking.enabled = false;
            }
            else
            {
                _sprMealIcon.enabled = false;
                _labelRanking.enabled = true;
                _labelRanking.text = info.ranking.ToString();
            }

            _labelNickName.text = info.nickname;

            // Builds the localized "Rank" text followed by ". " and the value, so a rank of 15
            // reads as that text plus ". 15".
            System.Text.StringBuilder _strBuilder = new System.Text.StringBuilder(Localization.Get("Rank"));
            _strBuilder.Append(". ");
            _strBuilder.Append(info.rank);
            _labelRank.text = _strBuilder.ToString();

            _labelRaidScore.text = string.Format(Localization.Get("Cont_RaidRankPoint"), info.damage);

            // The current-week tab and the previous-week tab use different tip keys.
            if (curWeekUserRanking)
            {
                _uiLocalizeTip.text = Localization.Get("Cont_DamageRankNotify");
            }
            else
            {
                _uiLocalizeTip.text = Localization.Get("Cont_DamageRankNotify2");
            }

            // The portrait shows the creature from the entry's leader_creature_data_id.
            _portrait.SetPortrait(ItemType.Creature, info.leader_creature_data_id, -1, PORTRAIT_RECEIVE_TYPE.CANNOT_RECEIVE, gameObject.layer, false);
        }

        /// <summary>
        /// Placeholder for a player not in the list: "-" as ranking, nickname and rank from stored
        /// user data, and a zero score. The portrait comes from creaturesInDeck[0] of the current
        /// deck, so that deck needs at least one creature.
        /// </summary>
        public void SetDefaultMyRaidRankingData(bool curWeekUserRanking)
        {
            _sprMealIcon.enabled = false;
            _labelRanking.enabled = true;
            _labelRanking.text = "-";

            _labelNickName.text = GSingleton<StorageUser>.instance.nickName;

            System.Text.StringBuilder _strBuilder = new System.Text.StringBuilder(Localization.Get("Rank"));
            _strBuilder.Append(". ");
            _strBuilder.Append(GSingleton<StorageUser>.instance.rank);
            _labelRank.text = _strBuilder.ToString();

            _labelRaidScore.text = string.Format(Localization.Get("Cont_RaidRankPoint"), 0);

            if (curWeekUserRanking)
            {
                _uiLocalizeTip.text = Localization.Get("Cont_DamageRankNotify");
            }
            else
            {
                _uiLocalizeTip.text = Localization.Get("Cont_DamageRankNotify2");
            }
        
            _portrait.SetPortrait(ItemType.Creature, FormationDeck.current.creaturesInDeck[0].tableIndex, -1, PORTRAIT_RECEIVE_TYPE.CANNOT_RECEIVE, gameObject.layer, false);
        }
    }

    /// <summary>
    /// Panel that shows the player's guild entry below the guild list, or a placeholder built from
    /// stored guild data.
    /// </summary>
    public class MyGuildRaidRakingGroupUI : UIBaseObject
    {
        /// <summary>
        /// Label_Ranking = 1 makes this class skip index 0 of the label list. Spr_GuildMark (2) and
        /// Spr_Medal (3) index the sprite list, and the remaining labels take indices 4 to 8.
        /// </summary>
        private enum Parts
        {
            Label_Ranking = 1,
            Spr_GuildMark,
            Spr_Medal,
            Label_Level,
            Label_GuildName,
            Label_MemberCount,
            Label_RaidLevel,
            Label_RaidScore
        }

        UILabel _labelRanking;
        UISprite _sprGuildMark;
        UISprite _sprMealIcon;
        UILabel _labelLevel;
        UILabel _labelGuildName;
        UILabel _labelMemberCount;
        UILabel _labelRaidBossLevel;
        UILabel _labelRaidScore;

        public override void OnInit()
        {
            if (_isInitialize)
            {
                return;
            }
            base.OnInit();

            _labelRanking = UI.GetUIChildList<UILabel>(gameObject)[(int)Parts.Label_Ranking];
            _sprGuildMark = UI.GetUIChildList<UISprite>(gameObject)[(int)Parts.Spr_GuildMark];
            _sprMealIcon = UI.GetUIChildList<UISprite>(gameObject)[(int)Parts.Spr_Medal];
            _labelLevel = UI.GetUIChildList<UILabel>(gameObject)[(int)Parts.Label_Level];
            _labelGuildName = UI.GetUIChildList<UILabel>(gameObject)[(int)Parts.Label_GuildName];
            _labelMemberCount = UI.GetUIChildList<UILabel>(gameObject)[(int)Parts.Label_MemberCount];
            _labelRaidBossLevel = UI.GetUIChildList<UILabel>(gameObject)[(int)Parts.Label_RaidLevel];
            _labelRaidScore = UI.GetUIChildList<UILabel>(gameObject)[(int)Parts.Label_RaidScore];
            _labelRaidScore.text =  string.Format(Localization.Get("Cont_RaidRankPoint"), 0);
        }

        public void SetMyGuildRaidRankingData(Response.GuildRaidRankInfo info)
        {
            // Three cases: zero or negative shows "-", 1 to 3 shows the medal sprite in place of
            // the number, and higher ranks show the number as text.
            if (info.ranking <= 0)
            {
                _labelRanking.enabled = true;
                _labelRanking.text = "-";
            }
            else if (info.ranking <= 3)
            {
                _sprMealIcon.enabled = true;
                _sprMealIcon.spriteName = string.Format("img_SimpleInfo_Rank_{0:D2}", info.ranking);
                _labelRanking.enabled = false;
            }
            else
            {
                _sprMealIcon.enabled = false;
                _labelRanking.enabled = true;
                _labelRanking.text = info.ranking.ToString();
            }

            // The guild mark is padded to two digits, so mark 7 gives "icon_guildicon_07".
            _sprGuildMark.spriteName = string.Format("icon_guildicon_{0:D2}", info.guild_mark);

            System.Text.StringBuilder _strBuilder = new System.Text.StringBuilder(Localization.Get("Lv"));
            _strBuilder.Append(".");
            _strBuilder.Append(info.guild_level);
            _labelLevel.text = _strBuilder.ToString();

            _labelGuildName.text = info.guild_name;

            // D2 pads both counts to at least two digits. For example, 5 members with a level
            // maximum of 20 reads "05 / 20", and 100 stays "100".
            _labelMemberCount.text = string.Format("{0:D2} / {1:D2}", info.member_count, TableGuildLevel.GetMemberMaxCount(info.guild_level));
            _labelRaidBossLevel.text = string.Format(Localization.Get("Cont_RaidBossLevel"), info.raid_boss_level);
            _labelRaidScore.text = string.Format(Localization.Get("Cont_RaidRankPoint"), info.damage);
        }

        /// <summary>
        /// Placeholder for a guild not in the list, built from the stored guild data, with the
        /// emblem used as the mark.
        /// </summary>
        public void SetDefultMyGuildRaidRankingData()
        {
            _sprMealIcon.enabled = false;
            _labelRanking.enabled = true;
            _labelRanking.text = "-";

            _sprGuildMark.spriteName = string.Format("icon_guildicon_{0:D2}", GSingleton<StorageUser>.instance.guildData.emblem);

            System.Text.StringBuilder _strBuilder = new System.Text.StringBuilder(Localization.Get("Lv"));
            _strBuilder.Append(".");
            _strBuilder.Append(GSingleton<StorageUser>.instance.guildData.guildLevel);
            _labelLevel.text = _strBuilder.ToString();

            _labelGuildName.text = GSingleton<StorageUser>.instance.guildData.name;

            _labelMemberCount.text = string.Format("{0:D2} / {1:D2}", GSingleton<StorageUser>.instance.guildData.memberCount, TableGuildLevel.GetMemberMaxCount(GSingleton<StorageUser>.instance.guildData.guildLevel));

            // The boss level comes from the guild raid view's current raid data when that view
            // exists, or is shown as 1 when there is no current raid. If the view is missing, the
            // boss level and score labels keep their previous text.
            RaidView raidView = ContentsViewBase.GetView(ViewNo.GuildRaidView) as RaidView;

            if (raidView != null)
            {
                if (raidView.curRaidData != null)
                {
                    _labelRaidBossLevel.text = string.Format(Localization.Get("Cont_RaidBossLevel"), raidView.curRaidData.creatureLevel);
                    _labelRaidScore.text = string.Format(Localization.Get("Cont_RaidRankPoint"), 0);
                }
                else
                {
                    _labelRaidBossLevel.text = string.Format(Localization.Get("Cont_RaidBossLevel"), 1);
                    _labelRaidScore.text = string.Format(Localization.Get("Cont_RaidRankPoint"), 0);
                }
            }
        }
    }
}
