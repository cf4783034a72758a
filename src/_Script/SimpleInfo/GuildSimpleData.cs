/*
 * Holds one guild's summary for the guild list. It is copied field by field from a server
 * GuildInfo response, together with a ranking that the caller supplies.
 */
namespace Creatures
{
    public class GuildSimpleData : DataStructBase
    {
        public string _name;
        public int _guildRanking;
        public int _mark;
        public string _masterLeagueIconName;
        public string _masterName;
        public int _rankLimit;
        public int _ladderLimit;
        public int _guildLevel;
        public int _guildId = -1;
        public int _memberCount = -1;
        public bool _isPublic = true;
        public int _ability1st = -1;
        public int _ability2nd = -1;

        public GuildSimpleData(creatures.Response.GuildInfo info, int guildRanking)
        {
            _guildId = info.guild_id;
            _name = info.guild_name;
            _guildRanking = guildRanking;
            _mark = info.mark;
            _memberCount = info.member_count;
            _masterName = info.master_name;
            // The server's auto-joining flag is what the UI shows as public or private.
            _isPublic = info.auto_joining;
            _rankLimit = info.rank_condition;
            _ladderLimit = info.ladder_score_condition;
            _guildLevel = info.level;
            // Reads the first two ability slots, so ability_slot needs at least two entries or
            // this throws.
            _ability1st = info.ability_slot[0];
            _ability2nd = info.ability_slot[1];
        }
    }
}
