/*
 * Defines a user record and the row that displays a guild member from it. UserData is filled from
 * one of two server response shapes; InitUserData resets it, and SetUserData refreshes part of it
 * from MyInfo. GuildMemberSimpleInfo creates a portrait under its creature image part once at
 * initialization. On each binding it writes the rank, name, guild role icon, last-logout age and
 * attendance check, and it highlights the logged-in user's row. A null record clears the texts and
 * the portrait instead.
 */
using UnityEngine;

namespace Creatures
{
    /// <summary>
    /// 유저 데이터.
    /// </summary>
    public class UserData : DataStructBase
    {
        /// <summary>
        /// The defaults of empty text and -1 mark a record with no user; InitUserData restores most
        /// of them.
        /// </summary>
        public string _guildName = string.Empty;
        public string _nickName = string.Empty;
        public int _userId = -1;
        public int _rank = -1;
        public int _prevRank = -1;
        public int _leaderCreatureTableId = -1;
        public float _lastConnectTime = 0f;
        public GuildMemberLevel _memberLevel = GuildMemberLevel.None;

        public int _leagueTableNo = -1;
        public int _successiveVictoryCount = 0;
        public int _ladderPoint = 0;
        public int _win = 0;
        public int _lose = 0;

        //길드멤버가입 2차
        public int _guildMark;
        public int _guildMemberCount;
        public int _guildLevel;

        /// <summary>
        /// GuildMemberSimpleInfo reads this value as elapsed seconds; zero or below shows the
        /// member as online.
        /// </summary>
        public long _lastLogoutTime;
        public bool _isGuildAttended;

        public int _supportedCreatureCount;
        public int _receivedCreatureCount;
        public int _tryRaidCount;
        public long _guildActivityEXP;
        public long _guildDonationGold;
        public bool _isFriend;
        public bool _isOnline;

        /// <summary>
        /// default 생성자.
        /// </summary>
        public UserData()
        {
        }

        /// <summary>
        /// 길드 가입 유저 리스트를 입력받아 생성하는 생성자.
        /// </summary>
        public UserData(creatures.Response.OneLineUserInfo user)
        {
            // _prevRank starts equal to _rank. The guild name, guild mark and ladder stats are
            // left at their field defaults.
            _userId = user.user_id;
            _rank = user.rank;
            _prevRank = user.rank;
            _memberLevel = (GuildMemberLevel)user.guild_member_level;
            _leaderCreatureTableId = user.leader_creature_data_id;
            _nickName = user.nickname;
            _leagueTableNo = user.league;
            _lastLogoutTime = user.last_logout_time;
            _isGuildAttended = user.guild_attended;
           _supportedCreatureCount = user.donation_count;
            _receivedCreatureCount = user.received_creature_count;
            _guildActivityEXP = user.gain_guild_exp;
            _guildDonationGold = user.donation_gold;
            _tryRaidCount = user.try_raid_count;
        }

        public UserData(creatures.Response.UserInfo user)
        {
            _userId = user.user_id;
            _rank = user.rank;
            _prevRank = user.rank;
            _nickName = user.nickname;
            _guildName = user.guild_name;
            _guildMark = user.guild_mark;
            _guildMemberCount = user.guild_member_count;
            _guildLevel = user.guild_level;
            // Takes the first creature in creature_list as the leader, so the list must hold at
            // least one entry.
            _leaderCreatureTableId = user.creature_list[0].creature_data_id;            
            _leagueTableNo = user.league;
            // The streak is reset to 0 rather than read from the response.
            _successiveVictoryCount = 0;
            _ladderPoint = user.ladder_score;
            _win = user.win;
            _lose = user.lose;
            _isFriend = user.is_friend;
            _isOnline = user.is_online;
        }

        /// <summary>
        /// Resets the identity and ladder fields. The league starts at
        /// TableInitData.GetStartLeagueInfo(1) rather than -1, and the guild, attendance and
        /// activity fields keep their values.
        /// </summary>
        public void InitUserData()
        {
            _guildName = string.Empty;
            _nickName = string.Empty;
            _userId = -1;
            _rank = -1;
            _prevRank = -1;
            _lastConnectTime = 0;
            _leaderCreatureTableId = -1;
            _memberLevel = GuildMemberLevel.None;

            _leagueTableNo = TableInitData.GetStartLeagueInfo(1);
            _successiveVictoryCount = 0;
            _ladderPoint = 0;
            _win = 0;
            _lose = 0;
        }

        /// <summary>
        /// Refreshes only the nickname, league and ladder stats from the player's own info; the id,
        /// rank and guild fields are left untouched.
        /// </summary>
        public void SetUserData(creatures.Response.MyInfo info)
        {
            _nickName = info.nickname;
            _leagueTableNo = info.league;
            _successiveVictoryCount = info.successive_victories_count;
            _ladderPoint = info.ladder_score;
            _win = info.win;
            _lose = info.lose;
        }
    }

    /// <summary>
    /// 길드원 심플 인포.
    /// </summary>
    public class GuildMemberSimpleInfo : SimpleInfoBase
    {
        public static GuildMemberSimpleInfo current
        {
            get { return (GuildMemberSimpleInfo)_current; }
        }

        public enum Parts
        {
            Background,
            CreatureImg,
            UserNameLabel,
            RankValueLabel,
            Donation,
            Recieved,
            GuildPosition,
            LastLogoutTime,
            CheckIcon,
        }

        protected UISprite _backgroundSprite = null;
        protected IconPortrait _portrait = null;
        protected UILabel _userNameLabel = null;
        protected UILabel _rankValueLabel = null;
        protected UILabel _donationLabel = null;
        protected UILabel _receivedLabel = null;
        protected UISprite _guildPosition = null;
        protected UILabel _lastLogoutTime = null;
        protected UISprite _checkIcon = null;

        protected override void OnInitialize()
        {
            _backgroundSprite = GetPart<UISprite>(Parts.Background);

            // The portrait is instantiated from a prefab under the creature image part only once,
            // here, and is reused on every binding.
            _portrait = ResourceLoader.CreatePrefab("UI/", "Portrait.prefab", GetPart<GameObject>(Parts.CreatureImg).transform).GetComponent<IconPortrait>();

            _userNameLabel = GetPart<UILabel>(Parts.UserNameLabel);
            _rankValueLabel = GetPart<UILabel>(Parts.RankValueLabel);
            // Key 4 is the value of Parts.Donation. When the composition lacks that key, both
            // donation labels stay null and OnSetSimpleInfo skips them.
            if (composition.ContainsKey(4))
            {
                _donationLabel = GetPart<UILabel>(Parts.Donation);
                _receivedLabel = GetPart<UILabel>(Parts.Recieved);
            }
            _guildPosition = GetPart<UISprite>(Parts.GuildPosition);
            _lastLogoutTime = GetPart<UILabel>(Parts.LastLogoutTime);
            _checkIcon = GetPart<UISprite>(Parts.CheckIcon);
            
            // The row starts with the unchecked image until a member is bound.
            Util.ATLAS.ChangeImageTextAtlas(_checkIcon, "ui_dungeon_image_font_01", "img_item_check_off");
        }

        protected override void OnSetSimpleInfo(DataStructBase data)
        {
            UserData userData = (UserData)data;

            // Casting a null record gives null, which clears the row. The received label is
            // cleared together with the donation label because OnInitialize sets both or neither.
            // The guild position, check icon and background keep their previous state.
            if (userData == null)
            {
                _userId = -1;
                _rankValueLabel.text = string.Empty;
                if (null != _donationLabel)
                { 
                    _donationLabel.text = string.Empty;
                    _receivedLabel.text = string.Empty;
                }
                _portrait.SetPortraitFromTableIndex(-1);
                _userNameLabel.text = string.Empty;
                _lastLogoutTime.text = string.Empty;
            }
            else
            {
                _userId = userData._userId;

                // The rank text is the localized "Rank" word, then ". ", then the number; rank 12
                // gives the word followed by ". 12".
                System.Text.StringBuilder sb = new System.Text.StringBuilder(Localization.Get("Rank"));
                sb .Append(". ");
                sb .Append(userData._rank);
                _rankValueLabel.text = sb.ToString();
                _portrait.SetPortraitFromTableIndex(userData._leaderCreatureTableId);
                if (null != _donationLabel)
                {
                    // The donation label shows _guildActivityEXP and the received label shows
                    // _guildDonationGold, each with thousand separators.
                    _donationLabel.text = UI.AddThousandComma(userData._guildActivityEXP);
                    _receivedLabel.text = UI.AddThousandComma(userData._guildDonationGold);
                }

                _userNameLabel.text = userData._nickName;

                // Role sprite names are built from the enum member's name in lower case; levels
                // whose integer value is zero or below get no sprite.
                if (0 < (int)userData._memberLevel)
                {
                    _guildPosition.spriteName = "icon_guild_member_class_" + userData._memberLevel.ToString().ToLower();
                }
                else
                {
                    _guildPosition.spriteName = string.Empty;
                }

                // The value is converted with FromSeconds as an elapsed duration: 5400 becomes 1
                // hour 30 minutes and shows HoursAgo with 1.
                if (0 < userData._lastLogoutTime)
                {
                    System.TimeSpan loginTimeSpan = System.TimeSpan.FromSeconds(userData._lastLogoutTime);
                    _lastLogoutTime.text = AttendanceTimeString(loginTimeSpan);
                }
                else
                {
                    _lastLogoutTime.text = Localization.Get("Online");
                }

                if (userData._isGuildAttended)
                {
                    Util.ATLAS.ChangeImageTextAtlas(_checkIcon, "ui_dungeon_image_font_01", "img_item_check");
                }
                else
                {
                    Util.ATLAS.ChangeImageTextAtlas(_checkIcon, "ui_dungeon_image_font_01", "img_item_check_off");
                }

                // The logged-in user's row uses the "_my" background, and its check icon is turned
                // on when the local guild data records today's attendance, even if the record's
                // flag is off.
                if (_userId == GSingleton<StorageUser>.instance.userId)
                {
                    _backgroundSprite.spriteName = "img_simpleinfo_02_my";

                    if (GSingleton<StorageUser>.instance.guildData.isTodayAttendance)
                    {
                        Util.ATLAS.ChangeImageTextAtlas(_checkIcon, "ui_dungeon_image_font_01", "img_item_check");
                    }
                }
                else
                {
                    _backgroundSprite.spriteName = "img_simpleinfo_02";
                }
            }
        }

        /// <summary>
        /// Uses the largest non-zero unit: a span of 2 days 5 hours gives DaysAgo with 2. A span
        /// under an hour gives MinsAgo with its minutes, which is 0 for spans under a minute.
        /// </summary>
        private string AttendanceTimeString(System.TimeSpan timeSpan)
        {
            string attendanceTimeString = string.Empty;

            if (1 <= timeSpan.Days)
            {
                attendanceTimeString = Util.Localize.GetLocalizeText("DaysAgo", timeSpan.Days);
            }
            else if (1 <= timeSpan.Hours)
            {
                attendanceTimeString = Util.Localize.GetLocalizeText("HoursAgo", timeSpan.Hours);
            }
            else
            {
                attendanceTimeString = Util.Localize.GetLocalizeText("MinsAgo", timeSpan.Minutes);
            }

            return attendanceTimeString;
        }
    }
}
