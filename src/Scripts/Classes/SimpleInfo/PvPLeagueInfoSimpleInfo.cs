/*
 * Fills a league info row from a PvPLeagueInfoData. OnInitialize caches the three sprites and
 * three labels, and OnSetSimpleInfo looks up every shown value in TableLeague by the data's table
 * id.
 */
namespace Creatures
{
	public class PvPLeagueInfoSimpleInfo : SimpleInfoBase
	{
		private UISprite _leagueIcon;
		private UISprite _leagueTierIcon;
		private UISprite _leagueNameIcon;
		private UILabel _ladderPoint;
		private UILabel _winBonusGold;
		private UILabel _winBonusCp;

		protected override void OnInitialize()
		{
			_leagueIcon = GetPart<UISprite>(Parts.LeagueIcon);
			_leagueTierIcon = GetPart<UISprite>(Parts.LeagueTierIcon);
			_leagueNameIcon = GetPart<UISprite>(Parts.LeagueNameIcon);
			_ladderPoint = GetPart<UILabel>(Parts.LadderPoint);
			_winBonusGold = GetPart<UILabel>(Parts.WinBonusGold);
			_winBonusCp = GetPart<UILabel>(Parts.WinBonusCp);

		}

		protected override void OnSetSimpleInfo(DataStructBase data)
		{
			PvPLeagueInfoData leagueData = data as PvPLeagueInfoData;
			int tableId = leagueData._tableIndex;

			_leagueIcon.spriteName = TableLeague.GetIconName(tableId);
			_leagueTierIcon.spriteName = TableLeague.GetIconTierName(tableId);
			// The league name is drawn as an image taken from the named atlas through Util.ATLAS.
			Util.ATLAS.ChangeImageTextAtlas(_leagueNameIcon, "Laubched_ImageText_PVP", TableLeague.GetImgLeagueText(tableId));

			// The promotion ladder points and the win bonuses are formatted through
			// UI.AddThousandComma before display.
			_ladderPoint.text = UI.AddThousandComma(TableLeague.GetLadderPointForPromotion(tableId));
			_winBonusGold.text = UI.AddThousandComma(TableLeague.GetBonusRewardGold(tableId));
			_winBonusCp.text = UI.AddThousandComma(TableLeague.GetBonusRewardCp(tableId));

		}

		/// <summary>
		/// Values are the part indices passed to GetPart; 3 is not used by this row.
		/// </summary>
		private enum Parts
		{
			LeagueIcon = 0,
			LeagueTierIcon = 1,
			LeagueNameIcon = 2,
			LadderPoint = 4,
			WinBonusGold = 5,
			WinBonusCp = 6,
		}
	}
}
