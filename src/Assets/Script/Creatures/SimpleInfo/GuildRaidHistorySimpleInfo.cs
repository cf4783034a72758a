/*
 * Fills one row of a guild raid history list. GuildRaidHistoryData copies a server RaidMemberInfo
 * record, and OnSetSimpleInfo moves its fields into the row's portrait, labels and sprites.
 * OnInitialize has to run first, because it creates the portrait that every later OnSetSimpleInfo
 * call reuses. Parts values are passed straight to GetPart, so renumbering them changes which part
 * is fetched.
 */
using UnityEngine;

namespace Creatures {
        public class GuildRaidHistorySimpleInfo : SimpleInfoBase {
                /// <summary>
                /// UserNameLabel is pinned to 3, so value 2 is skipped: RankValueLabel is 4,
                /// RaidRank 5, JoinedCount 6, TotalDamage 7, IsSummonedUser 8 and GuildClass 9.
                /// </summary>
                public enum Parts {
                        State,
                        PortraitPos,
                        UserNameLabel = 3,
                        RankValueLabel,
                        RaidRank,
                        JoinedCount,
                        TotalDamage,
                        IsSummonedUser,
                        GuildClass,
                }

                private IconPortrait _portrait;

                /// <summary>
                /// The `as` cast gives null when the shared _current instance is not of this type.
                /// </summary>
                public static GuildRaidHistorySimpleInfo current {
                        get {
                                return _current as GuildRaidHistorySimpleInfo;
                        }
                }

                protected override void OnInitialize ()
                {
                        // Loads the portrait prefab as a child of the PortraitPos part and keeps
                        // its IconPortrait component for each later refresh.
                        _portrait = ResourceLoader.CreatePrefab("UI/", "Portrait.prefab", GetPart<GameObject>(Parts.PortraitPos).transform).GetComponent<IconPortrait>();
                }

                protected override void OnSetSimpleInfo (DataStructBase data)
                {
                        // Expects GuildRaidHistoryData; any other data type yields null here, so
                        // callers must pass this type.
                        var info = data as GuildRaidHistoryData;
                        _userId = info._userId;
                        _portrait.SetPortraitFromTableIndex(info._leaderCreatureTableId);
                        GetPart<UILabel>(Parts.UserNameLabel).text = info._nickName;

                        // Produces the localized Rank text, then ". ", then the number; rank 12
                        // gives "<Rank>. 12".
                        System.Text.StringBuilder builder = new System.Text.StringBuilder(Localization.Get("Rank"));
                        builder.Append(". ");
                        builder.Append(info._rank);
                        GetPart<UILabel>(Parts.RankValueLabel).text = builder.ToString();

                        GetPart<UILabel>(Parts.JoinedCount).text = info._joinedCount.ToString();
                        GetPart<UILabel>(Parts.TotalDamage).text = info._totalDamage.ToString();

                        // _raidRank indexes this array directly, so it must be 0 to 3: 0 picks the
                        // s icon and 3 the c icon, and any other value throws
                        // IndexOutOfRangeException.
                        string[] icons = { "icon_raid_history_rank_s", "icon_raid_history_rank_a", "icon_raid_history_rank_b", "icon_raid_history_rank_c" };
                        GetPart<UISprite>(Parts.RaidRank).spriteName = icons[info._raidRank];
                        GetPart<GameObject>(Parts.IsSummonedUser).SetActive(false);
                        // Only a positive level shows the class icon. Enum ToString gives the
                        // member name, or the number when the value has no named member, and it is
                        // lowercased before being appended to the prefix.
                        if (info._guildMemberLevel > 0) {
                                GetPart<GameObject>(Parts.GuildClass).SetActive(true);
                                GetPart<UISprite>(Parts.GuildClass).spriteName = "icon_guild_member_class_" + info._guildMemberLevel.ToString().ToLower();
                        } else {
                                GetPart<GameObject>(Parts.GuildClass).SetActive(false);
                        }
                }
        }

        /// <summary>
        /// The only constructor assigns every field, so the initial values are always replaced by
        /// the server record.
        /// </summary>
        public class GuildRaidHistoryData : DataStructBase {
                public string _nickName = string.Empty;
                public int _leaderCreatureTableId = -1;
                public int _userId = -1;
                public int _rank = 1;
                public int _joinedCount = 0;
                public int _totalDamage = 0;
                public int _raidRank = 0;
                public bool _isSummonedUser = false;
                public GuildMemberLevel _guildMemberLevel = 0;

                public GuildRaidHistoryData (creatures.Response.RaidMemberInfo user)
                {
                    _nickName = user.nickname;
                    _leaderCreatureTableId = user.leader_creature_data_id;
                    _userId = user.user_id;
                    _rank = user.rank;
                    _joinedCount = user.attack_count;
                    _totalDamage = user.damage;
                    // damage_grade becomes the index into the icons array in OnSetSimpleInfo.
                    _raidRank = user.damage_grade;
                    _isSummonedUser = user.donated_creature;
                    // The raw integer is cast without checking, so a level with no named member
                    // still reaches the sprite name as its number.
                    _guildMemberLevel = (GuildMemberLevel)user.guild_member_level;
                }
        }

}
