/*
 * Draws one guild's entry in the guild raid ranking list. GuildRaidRankingData is built from a
 * server GuildRaidRankInfo plus a player ranking passed in separately. OnInitialize caches the
 * row's widgets by Parts value, and OnSetSimpleInfo fills them from one record. Places 1 to 3 show
 * a medal, and the row whose guild name equals the local user's guild is highlighted. The member
 * count is shown against the maximum that TableGuildLevel gives for the guild's level.
 */
using UnityEngine;

namespace Creatures
{
    public class GuildRaidRankingSimpleInfo : SimpleInfoBase
    {
        /// <summary>
        /// No value is pinned past BackGround, so the parts run 0 to 8 in declaration order.
        /// </summary>
        private enum Parts
        {
            BackGround = 0,
            Label_Ranking,
            Spr_GuildMark,
            Spr_Medal,
            Label_Level,
            Label_GuildName,
            Label_MemberCount,
            Label_RaidBossLevel,
            Label_RaidScore,
        }


        private UILabel _labelRanking;
        private UISprite _sprGuildMark;
        private UISprite _sprMealIcon;
        private UILabel _labelLevel;
        private UILabel _labelGuildName;
        private UILabel _labelMemberCount;
        private UILabel _labelRaidBossLevel;
        private UILabel _labelRaidScore;

        private UISprite _sprUserBg;
        private UISprite _sprRankingBg;
        private UISprite _sprSimpleInfoBg;


        protected override void OnInitialize()
        {
            // The background part must yield at least three UISprites; indices 0 to 2 are the
            // user, ranking-slot and info backgrounds.
            var obj = GetPart<GameObject>((int)Parts.BackGround);
            _sprUserBg = UI.GetUIChildList<UISprite>(obj)[0];
            _sprRankingBg = UI.GetUIChildList<UISprite>(obj)[1];
            _sprSimpleInfoBg = UI.GetUIChildList<UISprite>(obj)[2];

            _labelRanking = GetPart<UILabel>((int)Parts.Label_Ranking);
            _sprGuildMark = GetPart<UISprite>((int)Parts.Spr_GuildMark);
            _sprMealIcon = GetPart<UISprite>((int)Parts.Spr_Medal);
            _labelLevel = GetPart<UILabel>((int)Parts.Label_Level);
            _labelGuildName = GetPart<UILabel>((int)Parts.Label_GuildName);
            _labelMemberCount = GetPart<UILabel>((int)Parts.Label_MemberCount);
            _labelRaidBossLevel = GetPart<UILabel>((int)Parts.Label_RaidBossLevel);
            _labelRaidScore = GetPart<UILabel>((int)Parts.Label_RaidScore);
        }

        protected override void OnSetSimpleInfo(DataStructBase data)
        {
            GuildRaidRankingData info = (GuildRaidRankingData)data;

            // Places 1 to 3 use the medal sprite and hide the number label. Every other value,
            // including 0, is shown as text.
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
            // Needs a non-null _guildName and guild data loaded for the local user. Both branches
            // reset all three backgrounds, so a reused row is recoloured each time.
            if (info._guildName.Equals(GSingleton<StorageUser>.instance.guildData.name))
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
            // The mark id is padded to two digits, so 7 gives icon_guildicon_07.
            _sprGuildMark.spriteName = string.Format("icon_guildicon_{0:D2}", info._guildMark);
            _labelLevel.text = string.Format("LV.{0}", info._guildLevel);
            _labelGuildName.text = info._guildName;
            // Both numbers are padded to at least two digits. Five members at a level whose
            // maximum is 20 shows "05 / 20".
            _labelMemberCount.text = string.Format("{0:D2} / {1:D2}", info._guildMemberCount, TableGuildLevel.GetMemberMaxCount(info._guildLevel));
            // Each localized template takes its value as its first argument.
            _labelRaidBossLevel.text = string.Format(Localization.Get("Cont_RaidBossLevel"), info._guildRaidBossLevel);
            _labelRaidScore.text = string.Format(Localization.Get("Cont_RaidRankPoint"), info._damage);
        }
    }


    /// <summary>
    /// _playerRanking comes from the caller, not from the server record.
    /// </summary>
    public class GuildRaidRankingData : DataStructBase
    {
        public int _ranking = 0;
        public int _guildMark = 0;
        public int _guildLevel = 1;
        public string _guildName = string.Empty;
        public int _guildMemberCount = 0;
        public int _guildRaidBossLevel = 0;
        public long _damage = 0;
        public int _playerRanking = 0;

        public GuildRaidRankingData(creatures.Response.GuildRaidRankInfo info, int playerRanking)
        {
            _ranking = info.ranking;
            _guildMark = info.guild_mark;
            _guildLevel = info.guild_level;
            _guildName = info.guild_name;
            _guildMemberCount = info.member_count;
            _guildRaidBossLevel = info.raid_boss_level;
            _damage = info.damage;
            _playerRanking = playerRanking;
        }
    }
}
