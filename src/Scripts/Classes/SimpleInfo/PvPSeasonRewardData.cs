/*
 * Carries the league table id whose season rewards PvPSeasonRewardSimpleInfo shows.
 */
namespace Creatures
{
    public class PvPSeasonRewardData : DataStructBase
    {
        public int _tableIndex = -1;

        public PvPSeasonRewardData(int leagueTableId)
        {
            _tableIndex = leagueTableId;
        }
    }
}
