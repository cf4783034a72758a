/*
 * Holds one arena ranking row (user id, two ranking figures, name, kills, wave, time and score),
 * all set by the constructor and exposed through read-write properties that map directly onto the
 * private fields.
 */
using UnityEngine;
using Creatures;

namespace Creatures
{
    public class ArenaRankingData : DataStructBase
    {
        int _userId;
        int _userRanking;
        /// <summary>
        /// Separate from _userRanking; the two are filled from distinct constructor arguments and
        /// never related here.
        /// </summary>
        int _userRank;
        string _userName;
        int _userKill;
        int _userWave;
        int _userTime;
        int _userScore;

        /// <summary>
        /// Arguments are stored in the order given with no validation, so userName may be null.
        /// </summary>
        public ArenaRankingData(int userId, int userRanking, int userRank, string userName, int userKill, int userWave, int userTime, int userScore)
        {
            _userId = userId;
            _userRanking = userRanking;
            _userRank = userRank;
            _userName = userName;
            _userKill = userKill;
            _userWave = userWave;
            _userTime = userTime;
            _userScore = userScore;
        }

        public int userId
        {
            get { return _userId; }
            set { _userId = value;}
        }

        public int userRanking
        {
            get { return _userRanking; }
            set { _userRanking = value;}
        }

        public int userRank
        {
            get { return _userRank; }
            set { _userRank = value;}
        }

        public string userName
        {
            get { return _userName; }
            set { _userName = value;}
        }

        public int userKill
        {
            get { return _userKill; }
            set { _userKill = value;}
        }

        public int userWave
        {
            get { return _userWave; }
            set { _userWave = value; }
        }

        public int userTime
        {
            get { return _userTime; }
            set { _userTime = value; }
        }

        public int userScore
        {
            get { return _userScore; }
            set { _userScore = value; }
        }
    }
}
