/*
 * Holds one ranking row in a single shape for four kinds of ranking response. Each constructor
 * copies what its response carries and sets _rankingType, which RankingSimpleInfo uses to choose
 * which fields to show. Fields a response does not carry keep their initial values.
 */
namespace Creatures
{
	public class RankingData : DataStructBase
	{
		public enum RankingType
		{
			UserRankRanking,
			LeagueTopRanking,
			ArenaRanking,
            BookPointRanking,
		}

		public RankingType _rankingType;
		public int _userRank;
		public int _ranking;
		
		public int _league;
		public int _ladderPoint;

        public int _bookPoint;

		public int _arenaScore;
		public int _arenaWave;
		public int _arenaKill;

		/// <summary>
		/// Each constructor overwrites the -1 start value; the userId property can change it
		/// afterwards.
		/// </summary>
		private int _userId = -1;
		public int _leaderCreatureDataId = -1;
		public string _nickName = string.Empty;
		public string _guildName = string.Empty;
		public int _guildIcon = -1;


        public RankingData(creatures.Response.UserRankInfo rankingInfo)
        {
            // User-rank rows fill rank, names, guild and leader creature, but no league, arena or
            // book-point values.
            _rankingType = RankingType.UserRankRanking;
            _userId = rankingInfo.user_id;
            _userRank = rankingInfo.user_rank;
            _ranking = rankingInfo.rank;

            _nickName = rankingInfo.nickname;
            _guildIcon = rankingInfo.guild_mark;
            _guildName = rankingInfo.guild_name;
            _leaderCreatureDataId = rankingInfo.leader_creature_data_id;
        }

        public RankingData(creatures.Response.UserInfo rankingInfo)
        {
            // Only this kind fills _league and _ladderPoint; the other kinds leave both at 0.
            _rankingType = RankingType.LeagueTopRanking;
            _userId = rankingInfo.user_id;
            _leaderCreatureDataId = rankingInfo.leader_creature_data_id;            
            _guildName = rankingInfo.guild_name;
            _guildIcon = rankingInfo.guild_mark;
            _ladderPoint = rankingInfo.ladder_score;
            _league = rankingInfo.league;
            _nickName = rankingInfo.nickname;
            _userRank = rankingInfo.rank;            
            _ranking = rankingInfo.ranking;
        }

        public RankingData(creatures.Response.ChallengeArenaRankInfo rankingInfo)
        {
            // Arena rows carry no guild data, so _guildName stays empty and _guildIcon stays -1.
            _rankingType = RankingType.ArenaRanking;
            _leaderCreatureDataId = rankingInfo.leader_creatures_data_id;
            _ranking = rankingInfo.rank;
            _userId = rankingInfo.user_id;
            _userRank = rankingInfo.user_rank;
            _nickName = rankingInfo.nickname;
            _arenaScore = rankingInfo.rank_point;
            _arenaWave = rankingInfo.wave_count;
            _arenaKill = rankingInfo.kill_count;
        }

        public RankingData(creatures.Response.CollectionBookPointRankInfo rankingInfo)
        {
            // Only this kind fills _bookPoint.
            _rankingType = RankingType.BookPointRanking;
            _userId = rankingInfo.user_id;
            _userRank = rankingInfo.user_rank;
            _ranking = rankingInfo.rank;
            _nickName = rankingInfo.nickname;
            _guildIcon = rankingInfo.guild_mark;
            _guildName = rankingInfo.guild_name;
            _leaderCreatureDataId = rankingInfo.leader_creature_data_id;
            _bookPoint = rankingInfo.collection_book_point;
        }

		public int userId
		{
			get{ return _userId; }
			set { _userId = value; }
		}
    }
}
