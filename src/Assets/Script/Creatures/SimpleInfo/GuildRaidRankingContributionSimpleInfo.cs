/*
 * Shows one member's entry in a guild raid contribution ranking. GuildRaidRankingContributionData
 * copies a server UserRaidRankInfo record. OnInitialize caches the row's labels, sprites and
 * portrait group once, and OnSetSimpleInfo rewrites them for each record. Places 1 to 3 get a
 * medal sprite instead of a number. The row whose nickname equals the local user's nickname gets
 * the "my" background and colours.
 */
using UnityEngine;

namespace Creatures
{
    public class GuildRaidRankingContributionSimpleInfo : SimpleInfoBase
    {
        /// <summary>
        /// Values are cast to int for GetPart. Label_Rank is pinned to 5, so 4 is skipped:
        /// Label_RaidScore is 6 and PortraitGroupUI is 7.
        /// </summary>
        private enum Parts
        {
            BackGround = 0,
            Label_Ranking,
            Icon_Medal,
            Label_NickName,
            Label_Rank = 5,
            Label_RaidScore,
            PortraitGroupUI,
        }


        private UILabel _labelRanking;
        private UISprite _sprMealIcon;
        private UILabel _labelNickName;
        private UILabel _labelRank;
        private UILabel _labelRaidScore;
        private ParentPortraitUI _portrait;

        private UISprite _sprUserBg;
        private UISprite _sprRankingBg;
        private UISprite _sprSimpleInfoBg;


        protected override void OnInitialize()
        {
            // GetUIChildList must return at least three UISprites for this part. Indices 0, 1 and
            // 2 become the user background, the ranking slot and the info background.
            var obj = GetPart<GameObject>((int)Parts.BackGround);
            _sprUserBg = UI.GetUIChildList<UISprite>(obj)[0];
            _sprRankingBg = UI.GetUIChildList<UISprite>(obj)[1];
            _sprSimpleInfoBg = UI.GetUIChildList<UISprite>(obj)[2];

            _labelRanking = GetPart<UILabel>((int)Parts.Label_Ranking);
            _sprMealIcon = GetPart<UISprite>((int)Parts.Icon_Medal);
            _labelNickName = GetPart<UILabel>((int)Parts.Label_NickName);
            _labelRank = GetPart<UILabel>((int)Parts.Label_Rank);
            _labelRaidScore = GetPart<UILabel>((int)Parts.Label_RaidScore);
            _portrait = new ParentPortraitUI(GetPart<GameObject>((int)Parts.PortraitGroupUI));
        }

        protected override void OnSetSimpleInfo(DataStructBase data)
        {
            GuildRaidRankingContributionData info = (GuildRaidRankingContributionData)data;

            // Ranks 1 to 3 swap the number for a medal sprite with a two-digit suffix, so 2 gives
            // img_SimpleInfo_Rank_02. Any other value, including 0 or a negative one, is shown as
            // plain text.
            if (info._ranking >= 1 && info._ranking <= 3)
            {
                _sprMealIcon.enabled = true;
                _sprMealIcon.spriteName = string.Format("img_SimpleInfo_Rank_{0:D2}", info._ranking);
                _labelRanking.enabled = false;
            }
            else
            {
                _sprMealIcon.enabled = false;
                _labelRanking.enabled = true;
                _labelRanking.text = info._ranking.ToString();
            }
            // The match is by nickname string against the stored local user. Both branches set all
            // three background widgets, so a reused row never keeps the previous record's
            // highlight.
            if (GSingleton<StorageUser>.instance.nickName.Equals(info._nickName))
            {
                _sprUserBg.color = new Color32(193, 202, 165, 255);
                _sprRankingBg.spriteName = "img_specialevent_slot_my";
                _sprSimpleInfoBg.color = new Color32(218, 231, 195, 255);
            }
            else
            {
                _sprUserBg.color = new Color32(202, 195, 165, 255);
                _sprRankingBg.spriteName = "img_specialevent_slot";
                _sprSimpleInfoBg.color = new Color32(231, 224, 195, 255);
            }

            _labelNickName.text = info._nickName;
            System.Text.StringBuilder builder = new System.Text.StringBuilder(Localization.Get("Rank"));
            builder.Append(". ");
            builder.Append(info._rank);
            _labelRank.text = builder.ToString();
            // The localized template receives the damage as its first argument.
            _labelRaidScore.text = string.Format(Localization.Get("Cont_RaidRankPoint"), info._damage);
            _portrait.SetPortrait(ItemType.Creature, info._readerCreatureTableID, -1, PORTRAIT_RECEIVE_TYPE.CANNOT_RECEIVE, gameObject.layer);
        }
    }



    /// <summary>
    /// _ranking decides between medal and number, and _rank is appended after the localized Rank
    /// text.
    /// </summary>
    public class GuildRaidRankingContributionData : DataStructBase
    {
        public int _ranking = 0;
        public int _rank = 0;
        public string _nickName = string.Empty;
        public long _damage = 0;
        public int _readerCreatureTableID = -1;

        public GuildRaidRankingContributionData(creatures.Response.UserRaidRankInfo info)
        {
            _ranking = info.ranking;
            _rank = info.rank;
            _nickName = info.nickname;
            _damage = info.damage;
            _readerCreatureTableID = info.leader_creature_data_id;
        }
    }
}
