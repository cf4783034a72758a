/*
 * Lists season reward rows, one per league table row except the Challenge and Unrank leagues. The
 * rows are sorted by _tableIndex, largest first, in the same way as the league info list.
 */
#define ENABLE_LOG

using UnityEngine;
using System;
using System.Collections.Generic;

namespace Creatures
{
	public class PvPSeasonRewardPopup : ListPopupBase
	{
		public PvPSeasonRewardPopup()
		{

		}

		#region inherit
		public override void OnInitialize()
		{
			base.OnInitialize();

			//Column, Row
			SetSimpleInfoGap( 80, 1 );
		}

		public override void OpenPopup( bool isIndependent )
		{
			base.OpenPopup( isIndependent );
			if( scrollView != null ) scrollView.ResetPosition();
			_simpleViewParent.SetActive( true );

			Dictionary<int, TableLeagueData> sheet = TableLeague.GetSheet();
			Dictionary<int, TableLeagueData>.Enumerator iter = sheet.GetEnumerator();

			List<PvPSeasonRewardData> simpleInfoList = new List<PvPSeasonRewardData>();
			while( iter.MoveNext() )
			{
				TableLeagueData table = iter.Current.Value;

				// Leagues of these two types get no reward row.
				if( ( table.iD == LeagueType.Challenge ) || table.iD == LeagueType.Unrank )
					continue;

				PvPSeasonRewardData leagueinfoData = new PvPSeasonRewardData( table.no );

				simpleInfoList.Add( leagueinfoData );
			}

			simpleInfoList.Sort( delegate ( PvPSeasonRewardData seasonRewardData_01 , PvPSeasonRewardData seasonRewardData_02 )
			{
				// Second compared to first gives descending order, so an entry with index 5 comes
				// before one with index 2.
				return seasonRewardData_02._tableIndex.CompareTo( seasonRewardData_01._tableIndex );
			} );

			SetDataListWithRefresh<PvPSeasonRewardData>( ListPopupType.PvPSeasonRewardSimpleInfo, simpleInfoList );
		}
		#endregion
	}
}
