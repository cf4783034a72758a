/*
 * Builds the guild raid reward popup, whose three tabs show personal damage rewards, weekly damage
 * rewards and raid ranking rewards. OnInitialize wires each tab button to a handler and attaches a
 * group component to each content area. Each handler records the chosen tab, highlights its
 * button, opens its group and closes the other two. The two list tabs walk a linked chain of
 * reward numbers into a data list for the base list view. The personal tab instead fills fixed
 * rank rows from the raid that RaidView currently holds.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Creatures
{
    public class GuildRaidRewardPopup : ListPopupBase
    {
        /// <summary>
        /// Values are part indices passed to GetPart; the buttons start at 1.
        /// </summary>
        private enum Parts
        {
            Btn_UserDamageReward = 1,
            Btn_WeeklyDamageReward,
            Btn_RaidRankingReward,

            UserDamageRewardUIGroup,
            WeeklyDamageRewardViewUIGroup,
            RaidRankingRewardViewUIGroup
        }

        /// <summary>
        /// The integer values double as indices into _sprEnableBtnList, so their order must match
        /// the order in which OnInitialize adds the button sprites.
        /// </summary>
        public enum RAID_REWARDTYPE
        {
            USER_DAMAGE,
            WEEK_DAMAGE,
            RAID_RANKING
        }

        UIButton _btnUserDamageReward;
        UIButton _btnWeeklyDamageReward;
        UIButton _btnRaidRankingReward;

        UserDamageRewardGroupUI _userDamageRewardGroupUI;
        WeeklyDamageRewardGroupUI _weeklyDamageRewardGroupUI;
        RaidRankingRewardGrouUI _raidRankingRewardGrouUI;

        /// <summary>
        /// Kept across openings, so OpenPopup returns to the last tab the user chose.
        /// </summary>
        RAID_REWARDTYPE _rewardType = RAID_REWARDTYPE.USER_DAMAGE;
        RaidData _curRaidData;

        /// <summary>
        /// Holds the first child sprite of each tab button in USER_DAMAGE, WEEK_DAMAGE,
        /// RAID_RANKING order, for SetTabSpriteState.
        /// </summary>
        List<UISprite> _sprEnableBtnList = new List<UISprite>();

        public override void OnInitialize()
        {
            base.OnInitialize();

            // Sets layout values for the simple info list that the weekly and ranking tabs fill.
            SetSimpleInfoGap(80, 1);

            _btnUserDamageReward = GetPart<UIButton>((int)Parts.Btn_UserDamageReward);
            EventDelegate.Add(_btnUserDamageReward.onClick, OnClick_OpenUserDamageReward);
            _sprEnableBtnList.Add(UI.GetUIChildList<UISprite>(_btnUserDamageReward.gameObject)[0]);

            _btnWeeklyDamageReward = GetPart<UIButton>((int)Parts.Btn_WeeklyDamageReward);
            EventDelegate.Add(_btnWeeklyDamageReward.onClick, OnClick_OpenWeeklyDamageReward);
            _sprEnableBtnList.Add(UI.GetUIChildList<UISprite>(_btnWeeklyDamageReward.gameObject)[0]);

            _btnRaidRankingReward = GetPart<UIButton>((int)Parts.Btn_RaidRankingReward);
            EventDelegate.Add(_btnRaidRankingReward.onClick, OnClick_OpenRaidRankingReward);
            _sprEnableBtnList.Add(UI.GetUIChildList<UISprite>(_btnRaidRankingReward.gameObject)[0]);

            // The group components are added at runtime, so each popup instance creates its own
            // three groups here.
            _userDamageRewardGroupUI = GetPart<GameObject>((int)Parts.UserDamageRewardUIGroup).AddComponent<UserDamageRewardGroupUI>();
            _weeklyDamageRewardGroupUI = GetPart<GameObject>((int)Parts.WeeklyDamageRewardViewUIGroup).AddComponent<WeeklyDamageRewardGroupUI>();
            _raidRankingRewardGrouUI = GetPart<GameObject>((int)Parts.RaidRankingRewardViewUIGroup).AddComponent<RaidRankingRewardGrouUI>();
        }

        public override void OpenPopup(bool isIndependent)
        {
            base.OpenPopup(isIndependent);
            // Calls the matching click handler so the opened popup shows the current tab with its
            // highlight and data.
            switch (_rewardType)
            {
                case RAID_REWARDTYPE.USER_DAMAGE:
                {
                    OnClick_OpenUserDamageReward();
                }
                break;
                case RAID_REWARDTYPE.WEEK_DAMAGE:
                {
                    OnClick_OpenWeeklyDamageReward();
                }
                break;
                case RAID_REWARDTYPE.RAID_RANKING:
                {
                    OnClick_OpenRaidRankingReward();
                }
                break;
            }
        }

        /// <summary>
        /// Stores the raid data before opening so it is set when the tab handlers run.
        /// </summary>
        public void OpenRaidRewardPopup(RaidData curRaidData)
        {
            _curRaidData = curRaidData;
            OpenPopup(false);
        }

        void OnClick_OpenUserDamageReward()
        {
            _rewardType = RAID_REWARDTYPE.USER_DAMAGE;
            // Casting the tab type gives the sprite index: USER_DAMAGE is 0, so the first button's
            // sprite is highlighted.
            Util.NGUI.SetTabSpriteState(ref _sprEnableBtnList, (int)_rewardType);
            if (scrollView != null)
            {
                scrollView.ResetPosition();
            }
            _userDamageRewardGroupUI.OpenUI();
            _weeklyDamageRewardGroupUI.CloseUI();
            _raidRankingRewardGrouUI.CloseUI();
            // This tab shows fixed rank rows rather than the simple list, so the list area is
            // hidden.
            _simpleViewParent.SetActive(false);
        }

        void OnClick_OpenWeeklyDamageReward()
        {
            _rewardType = RAID_REWARDTYPE.WEEK_DAMAGE;
            Util.NGUI.SetTabSpriteState(ref _sprEnableBtnList, (int)_rewardType);
            if (scrollView != null)
            {
                scrollView.ResetPosition();
            }

            _userDamageRewardGroupUI.CloseUI();
            _weeklyDamageRewardGroupUI.OpenUI();
            _raidRankingRewardGrouUI.CloseUI();
            _simpleViewParent.SetActive(true);

            // Starting from a fixed reward number, each step adds the current number and asks the
            // table for the next linked one; -1 ends the chain. The table count caps the steps, so
            // a chain that links back on itself still stops. With a count of 3 and a chain of
            // start, X, then -1, the list gets two entries. With a count of 0, the list stays
            // empty.
            List<GuildRaidRewardWeeklyData> dataList = new List<GuildRaidRewardWeeklyData>();
            int rewardActualNo = 514100001;

            for (int i = 0; i < TableRaidDamageReward.GetTableCount(); i++)
            {
                GuildRaidRewardWeeklyData data = new GuildRaidRewardWeeklyData(rewardActualNo);
                dataList.Add(data);

                rewardActualNo = TableRaidDamageReward.GetLinkedRewardNo(rewardActualNo);

                if (rewardActualNo == -1)
                {
                    break;
                }
            }

            SetDataListWithRefresh<GuildRaidRewardWeeklyData>(ListPopupType.GuildRaidRewardWeeklySimpleInfo, dataList);
        }

        void OnClick_OpenRaidRankingReward()
        {
            _rewardType = RAID_REWARDTYPE.RAID_RANKING;
            Util.NGUI.SetTabSpriteState(ref _sprEnableBtnList, (int)_rewardType);
            if (scrollView != null)
            {
                scrollView.ResetPosition();
            }

            _userDamageRewardGroupUI.CloseUI();
            _weeklyDamageRewardGroupUI.CloseUI();
            _raidRankingRewardGrouUI.OpenUI();
            _simpleViewParent.SetActive(true);

            // Same chain walk as the weekly tab, using the guild raid ranking reward table and its
            // own starting number.
            List<GuildRaidRewardRankingData> dataList = new List<GuildRaidRewardRankingData>();
            int rewardActualNo = 515100001;

            for (int i = 0; i < TableGuildRaidRankingReward.GetTableCount(); i++)
            {
                GuildRaidRewardRankingData data = new GuildRaidRewardRankingData(rewardActualNo);
                dataList.Add(data);

                rewardActualNo = TableGuildRaidRankingReward.GetLinkedRewardNo(rewardActualNo);

                if (rewardActualNo == -1)
                {
                    break;
                }
            }

            SetDataListWithRefresh<GuildRaidRewardRankingData>(ListPopupType.GuildRaidRewardRankingSimpleInfo, dataList);
        }
    }

    /// <summary>
    /// Shows the reward for each damage rank of the raid currently held by the guild raid view, or
    /// a no-data panel when none is loaded.
    /// </summary>
    public class UserDamageRewardGroupUI : UIBaseObject
    {
        /// <summary>
        /// Child indices into the GameObject list; NO_DATA refers to child index 999.
        /// </summary>
        private enum Parts
        {
            BG,
            RANK_S,
            RANK_A,
            RANK_B,
            RANK_C,
            NO_DATA = 999
        }

        /// <summary>
        /// Wraps one rank row: its root object plus the damage, GP and RP labels found among its
        /// child labels.
        /// </summary>
        private struct RankRewardUI
        {
            private enum RankParts
            {
                /// <summary>
                /// Label indices start at 1, so the label at index 0 is not taken.
                /// </summary>
                Damage_Label = 1,
                GP_Label,
                RP_Label
            }

            public GameObject _parent;
            public UILabel _labelDamage;
            public UILabel _labelRewardGp;
            public UILabel _labelRewardRp;

            public RankRewardUI(GameObject parent)
            {
                // A null parent leaves every field null, including _parent, which OpenUI later
                // toggles.
                if (parent == null)
                {
                    _parent = null;
                    _labelDamage = null;
                    _labelRewardGp = null;
                    _labelRewardRp = null;
                    return;
                }

                _parent = parent;
                _labelDamage = UI.GetUIChildList<UILabel>(parent)[(int)RankParts.Damage_Label];
                _labelRewardGp = UI.GetUIChildList<UILabel>(parent)[(int)RankParts.GP_Label];
                _labelRewardRp = UI.GetUIChildList<UILabel>(parent)[(int)RankParts.RP_Label];
            }

            public void SetData(int raidTableID, RAID_DAMAGERANK damagegrade)
            {
                // Reads the damage threshold for each grade from init data with argument 1. A
                // threshold of 2550 becomes 2550 / 10000 * 100 = 25.5, which is floored to 25 for
                // the percent text. A zero threshold shows 0 directly.
                List<int> dealingCondition = TableInitData.GetDealingForGradeList(1);

                // Each lookup checks the grade against its list length. When the grade is past the
                // end, the label keeps its previous text.
                if ((int)damagegrade < dealingCondition.Count)
                {
                    if (dealingCondition[(int)damagegrade] == 0)
                    {
                        _labelDamage.text = string.Format(Localization.Get("Cont_PersonalDamagePercent"), 0);
                    }
                    else
                    {
                        float per = (((float)dealingCondition[(int)damagegrade] / 10000) * 100);
                        _labelDamage.text = string.Format(Localization.Get("Cont_PersonalDamagePercent"), Mathf.FloorToInt(per));
                    }
                }

                List<int> rewardGPList = TableRaidList.GetRewardBaseGpList(raidTableID);

                if ((int)damagegrade < rewardGPList.Count)
                {
                    _labelRewardGp.text = rewardGPList[(int)damagegrade].ToString();
                }

                List<int> rewardRPList = TableRaidList.GetRewardPointCountList(raidTableID);

                if ((int)damagegrade < rewardRPList.Count)
                {
                    _labelRewardRp.text = rewardRPList[(int)damagegrade].ToString();
                }
            }

            /// <summary>
            /// Sorts integers in descending order: Compare(5, 3) returns -1, so 5 comes first.
            /// </summary>
            private class DamageGradeSorter : IComparer<int>
            {
                public int Compare(int A, int B)
                {
                    if (A > B)
                    {
                        return -1;
                    }
                    if (A < B)
                    {
                        return 1;
                    }
                    return 0;
                }
            }
        }

        private GameObject _bgGObject;
        private GameObject _noDataGObject;

        private List<RankRewardUI> _rankRewardUIList = new List<RankRewardUI>();

        public override void OnInit()
        {
            // The guard stops repeated OnInit calls from adding the four rank rows again.
            if (_isInitialize)
            {
                return;
            }
            base.OnInit();

            _bgGObject = UI.GetUIChildList<GameObject>(gameObject)[(int)Parts.BG];

            // Rows are added in S, A, B, C order. OpenUI indexes this list by the integer value of
            // RAID_DAMAGERANK, so the add order must follow that enum.
            RankRewardUI rankUI = new RankRewardUI(UI.GetUIChildList<GameObject>(gameObject)[(int)Parts.RANK_S]);
            _rankRewardUIList.Add(rankUI);
            rankUI = new RankRewardUI(UI.GetUIChildList<GameObject>(gameObject)[(int)Parts.RANK_A]);
            _rankRewardUIList.Add(rankUI);
            rankUI = new RankRewardUI(UI.GetUIChildList<GameObject>(gameObject)[(int)Parts.RANK_B]);
            _rankRewardUIList.Add(rankUI);
            rankUI = new RankRewardUI(UI.GetUIChildList<GameObject>(gameObject)[(int)Parts.RANK_C]);
            _rankRewardUIList.Add(rankUI);

            _noDataGObject = UI.GetUIChildList<GameObject>(gameObject)[(int)Parts.NO_DATA];
        }

        public override void OpenUI(bool isFadeIn = true)
        {
            // Always passes true to the base, whatever isFadeIn the caller gave.
            base.OpenUI(true);

            RaidView raidView = ContentsViewBase.GetView(ViewNo.GuildRaidView) as RaidView;

            // Raid data comes from the guild raid view, not from the popup. If either is missing,
            // the background and every rank row are hidden and the no-data object is shown.
            if (raidView == null || raidView.curRaidData == null)
            {
                _bgGObject.SetActive(false);
                _noDataGObject.SetActive(true);

                for (int i = 0; i < _rankRewardUIList.Count; i++)
                {
                    _rankRewardUIList[i]._parent.SetActive(false);
                }
                return;
            }

            _bgGObject.SetActive(true);
            _noDataGObject.SetActive(false);

            // Fills at most four ranks. It stops early if fewer rows were built, so the index
            // never passes the end of the list.
            for (RAID_DAMAGERANK damageRank = RAID_DAMAGERANK.RANK_S; (int)damageRank < 4; damageRank++)
            {
                if ((int)damageRank >= _rankRewardUIList.Count)
                {
                    break;
                }

                _rankRewardUIList[(int)damageRank]._parent.SetActive(true);
                _rankRewardUIList[(int)damageRank].SetData(raidView.curRaidData.raidTableID, damageRank);
            }
        }
    }

    /// <summary>
    /// Controls the weekly tab's frame. It only shows the background and hides the no-data object,
    /// while the popup's list supplies the weekly entries.
    /// </summary>
    public class WeeklyDamageRewardGroupUI : UIBaseObject
    {
        private enum Parts
        {
            BG,
            NO_DATA = 999
        }

        private GameObject _bgGObject;
        private GameObject _noDataGObject;

        public override void OnInit()
        {
            // The guard keeps a second OnInit from looking up the children again.
            if (_isInitialize)
            {
                return;
            }
            base.OnInit();

            _bgGObject = UI.GetUIChildList<GameObject>(gameObject)[(int)Parts.BG];
            _noDataGObject = UI.GetUIChildList<GameObject>(gameObject)[(int)Parts.NO_DATA];
        }

        /// <summary>
        /// Unlike the personal damage group, this forwards isFadeIn and never shows the no-data
        /// object.
        /// </summary>
        public override void OpenUI(bool isFadeIn = true)
        {
            base.OpenUI(isFadeIn);
            _bgGObject.SetActive(true);
            _noDataGObject.SetActive(false);
        }
    }
}
