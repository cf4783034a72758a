/*
 * Fills one row of a challenge-arena ranking list from an ArenaRankingData record. OnInitialize
 * resolves the row's sprites and labels by Parts index, and OnSetSimpleInfo later writes the
 * record's values into those cached parts, so it relies on OnInitialize having run first. A row
 * whose userId matches the stored local user's id gets the "my" slot sprite and greener tints;
 * every other row gets the plain sprite and tan tints. Wave counts above the table maximum are
 * shown capped, with the excess in parentheses.
 */
using UnityEngine;
using Creatures;

namespace Creatures
{
    public class ChallengeArenaRankingSimpleInfo : SimpleInfoBase
    {
        /// <summary>
        /// Casts the base class's shared _current to this type, so it only works while the current
        /// simple info is a ranking row.
        /// </summary>
        public static ChallengeArenaRankingSimpleInfo current { get { return (ChallengeArenaRankingSimpleInfo)_current; } }

        /// <summary>
        /// Indexes handed to GetPart. ScoreLabel is pinned to 9, so InfoButton becomes 10 and no
        /// member has the value 8.
        /// </summary>
        private enum Parts
        {
            UserNameBackground,
            RankingBackground,
            SimpleInfoBackground,

            RankingLabel,
            RankLabel,
            NameLabel,
            KillLabel,
            WaveLabel,
            ScoreLabel = 9,
            InfoButton,
        };

        UISprite _userNameBG;
        UISprite _rankingBG;
        UISprite _simpleInfoBG;

        UILabel _userRanking;
        UILabel _userRank;
        UILabel _userName;
        UILabel _userKill;
        UILabel _userWave;
        UILabel _userScore;

        /// <summary>
        /// The "my" colors mark the local user's row and the "user" colors mark all other rows.
        /// </summary>
        Color _myColor                  = new Color32(193, 202, 165, 255);
        Color _userColor                = new Color32(202, 195, 165, 255);
        Color _mySimpleInfoColor        = new Color32(218, 231, 195, 255);
        Color _userSimpleInfoColor      = new Color32(231, 224, 195, 255);

        protected override void OnInitialize()
        {
            _userNameBG         = GetPart<UISprite>(Parts.UserNameBackground);
            _rankingBG          = GetPart<UISprite>(Parts.RankingBackground);
            _simpleInfoBG       = GetPart<UISprite>(Parts.SimpleInfoBackground);

            _userRanking    = GetPart<UILabel>(Parts.RankingLabel);
            _userRank       = GetPart<UILabel>(Parts.RankLabel);
            _userName       = GetPart<UILabel>(Parts.NameLabel);
            _userKill       = GetPart<UILabel>(Parts.KillLabel);
            _userWave       = GetPart<UILabel>(Parts.WaveLabel);
            _userScore      = GetPart<UILabel>(Parts.ScoreLabel);
        }

        protected override void OnSetSimpleInfo(DataStructBase pure)
        {
            ArenaRankingData data = (ArenaRankingData)pure;
            // Keeps this row's user id in the inherited _userId.
            _userId = data.userId;

            if (data.userId == GSingleton<StorageUser>.instance.userId)
            {
                _userNameBG.color = _myColor;
                _rankingBG.spriteName = "img_specialevent_slot_my";
                _simpleInfoBG.color = _mySimpleInfoColor;
            }
            else
            {
                _userNameBG.color = _userColor;
                _rankingBG.spriteName = "img_specialevent_slot";
                _simpleInfoBG.color = _userSimpleInfoColor;
            }

            _userRanking.text = data.userRanking.ToString();
            _userRank.text = data.userRank.ToString();
            _userName.text = data.userName;
            _userKill.text = data.userKill.ToString();
            // With a maximum of 30, a wave of 34 shows "30(+4)". A wave of exactly 30 takes the
            // else branch and shows "30".
            if (data.userWave > TableInitData.GetChallengeArenaMaxWaveCount(1))
            {
                int maxResult = data.userWave - TableInitData.GetChallengeArenaMaxWaveCount(1);
                System.Text.StringBuilder plusResult = new System.Text.StringBuilder();
                plusResult.Append(TableInitData.GetChallengeArenaMaxWaveCount(1));
                plusResult.Append("(+");
                plusResult.Append(maxResult);
                plusResult.Append(")");
                _userWave.text = plusResult.ToString();
            }
            else
            {
                _userWave.text = data.userWave.ToString();
            }
            _userScore.text = data.userScore.ToString();
        }
    }
}
