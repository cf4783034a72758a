/*
 * Fills one row of the guild ranking list from a GuildRankingData record. OnInitialize caches the
 * row's sprites and labels once by their Parts ids. OnSetSimpleInfo then writes the rank, mark,
 * level, names, open status, member count and up to two ability icons into those cached parts each
 * time a record is shown. The row for the player's own guild, matched by guild id against
 * StorageUser, gets its own tint and slot sprite, different from every other row.
 */
#define ENABLE_LOG

using UnityEngine;

namespace Creatures
{
    /** 길드 랭킹 */
    public class GuildRankingSimpleInfo : Creatures.SimpleInfoBase
    {
        /// <summary>
        /// Returns the base class's shared _current cast to this type, or null when the current
        /// info is some other kind.
        /// </summary>
        public static GuildRankingSimpleInfo current { get { return _current as GuildRankingSimpleInfo; } }

        /// <summary>
        /// Backgrounds use the values 0 to 4, and content parts start at 10 and run to 18, so the
        /// two groups never share an id.
        /// </summary>
        private enum Parts
        {
            UserNameBackground,         //유저 라인 배경
            RankingBackground,          //랭킹 배경
            SimpleInfoBackground,       //하단길드 정보
            AbilityBg1st,               //능력치 1st 백그라운드
            AbilityBg2st,               //능력치 2st 백그라운드
            GuildRanking = 10,          //길드 랭킹
            GuildMark,                  //길드 마크
            GuildLevel,                 //길드 레벨
            GuildName,                  //길드 이름
            MasterName,                 //길드 마스터 이름
            GuildPublic,                //공개 비공개 여부
            GuildMember,                //길드 소속 인원
            Ability1st,                 //능력치 1st UI 데이터 셋팅
            Ability2nd,                 //능력치 2st UI 데이터 셋팅
        }

        private UISprite _userNameBG;
        private UISprite _rankingBG;
        private UISprite _simpleInfoBG;
        private UISprite _abilityBg1;
        private UISprite _abilityBg2;

        private UILabel _guildRanking;
        private UISprite _guildMark;
        private UILabel _guildLevel;
        private UILabel _guildName;
        private UILabel _masterName;
        private UILabel _guildPublic;
        private UILabel _guildMember;
        private UISprite _ability1st;
        private UISprite _ability2nd;

        /// <summary>
        /// Own-guild colours for the name line and the bottom info background; each Color32 byte
        /// becomes a 0–1 float, e.g. 193/255 is about 0.757.
        /// </summary>
        private UnityEngine.Color _myNameBGColor = new Color32(193, 202, 165, 255);
        private UnityEngine.Color _mysimplenfoBGColor = new Color32(218, 231, 195, 255);

        /// <summary>
        /// Colours used for every other guild's row.
        /// </summary>
        private UnityEngine.Color _userNameBGColor = new Color32(202, 195, 165, 255);
        private UnityEngine.Color _usersimplenfoBGColo = new Color32(231, 224, 195, 255);

        /// <summary>
        /// Caches the part lookups once; OnSetSimpleInfo relies on these fields being filled first.
        /// </summary>
        protected override void OnInitialize()
        {
            _userNameBG = GetPart<UISprite>(Parts.UserNameBackground);
            _rankingBG = GetPart<UISprite>(Parts.RankingBackground);
            _simpleInfoBG = GetPart<UISprite>(Parts.SimpleInfoBackground);
            _abilityBg1 = GetPart<UISprite>(Parts.AbilityBg1st);
            _abilityBg2 = GetPart<UISprite>(Parts.AbilityBg2st);

            _guildRanking = GetPart<UILabel>(Parts.GuildRanking);
            _guildMark = GetPart<UISprite>(Parts.GuildMark);
            _guildLevel = GetPart<UILabel>(Parts.GuildLevel);
            _guildName = GetPart<UILabel>(Parts.GuildName);
            _masterName = GetPart<UILabel>(Parts.MasterName);
            _guildPublic = GetPart<UILabel>(Parts.GuildPublic);
            _guildMember = GetPart<UILabel>(Parts.GuildMember);
            _ability1st = GetPart<UISprite>(Parts.Ability1st);
            _ability2nd = GetPart<UISprite>(Parts.Ability2nd);
        }

        protected override void OnSetSimpleInfo(DataStructBase pure)
        {
            // The cast throws if any other DataStructBase subtype is passed in.
            GuildRankingData data = (GuildRankingData)pure;

            // The player's own guild is picked out by id. This branch sets the tint and the slot
            // sprite, and the same test comes back below for empty ability slots.
            if (data.guildId == StorageUser.instance.guildId)
            {
                _userNameBG.color = _myNameBGColor;

                _rankingBG.spriteName = "img_specialevent_slot_my";
                _simpleInfoBG.color = _mysimplenfoBGColor;
            }
            else
            {
                _userNameBG.color = _userNameBGColor;

                _rankingBG.spriteName = "img_specialevent_slot";
                _simpleInfoBG.color = _usersimplenfoBGColo;
            }

            _guildRanking.text = data.guildRanking.ToString();
            // D2 pads the mark to at least two digits: mark 7 gives icon_guildicon_07, while 123
            // stays icon_guildicon_123.
            _guildMark.spriteName = string.Format("icon_guildicon_{0:D2}", data.guildMark);
            _guildLevel.text = Util.Text.StringFormat("LV.", data.guildLevel.ToString());
            _guildName.text = data.guildName;
            _masterName.text = data.masterName;

            if (data.guildPublic && data.guildPublic == true)
            {
                _guildPublic.text = Localization.Get("PUBLIC");
            }
            else
            {
                _guildPublic.text = Localization.Get("PRIVATE");
            }

            // Shows current members over the cap that TableGuildLevel gives for the guild's level,
            // e.g. 12 members and a cap of 20 show as 12/20.
            _guildMember.text = Util.Text.StringFormat(data.guildMember.ToString(), "/", TableGuildLevel.GetMemberMaxCount(data.guildLevel).ToString());

            // Only ids above 0 count as an unlocked ability. An id of 0 or below hides the icon
            // and gives the empty slot the own-guild or other-guild background.
            if (0 < data.guildAbility1st)
            {
                _ability1st.gameObject.SetActive(true);
                _ability1st.spriteName = TableGuildAbility.GetAbilityicon(data.guildAbility1st);
            }
            else
            {
                _ability1st.gameObject.SetActive(false);

                if (data.guildId == StorageUser.instance.guildId)
                {
                    _abilityBg1.spriteName = "img_specialevent_slot_my";
                }
                else
                {
                    _abilityBg1.spriteName = "img_specialevent_slot";
                }

            }

            // The second ability slot follows the same rule as the first.
            if (0 < data.guildAbility2nd)
            {
                _ability2nd.gameObject.SetActive(true);
                _ability2nd.spriteName = TableGuildAbility.GetAbilityicon(data.guildAbility2nd);
            }
            else
            {
                _ability2nd.gameObject.SetActive(false);


                if (data.guildId == StorageUser.instance.guildId)
                {
                    _abilityBg2.spriteName = "img_specialevent_slot_my";
                }
                else
                {
                    _abilityBg2.spriteName = "img_specialevent_slot";
                }
            }
        }
    }
}
