/*
 * Carries the league table id that PvPLeagueInfoSimpleInfo looks up; it starts at -1 until the
 * constructor sets it.
 */
namespace Creatures
{
	public class PvPLeagueInfoData : DataStructBase
	{
		public int _tableIndex = -1;

		public PvPLeagueInfoData(int leagueTableId)
		{
			_tableIndex = leagueTableId;
		}
	}
}
