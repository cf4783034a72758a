/*
 * Lists league tiers from the league table as simple info rows: each table row except the
 * Challenge and Unrank leagues becomes one entry, and the entries are sorted by _tableIndex,
 * largest first, before the list is refreshed.
 */
#define ENABLE_LOG

using UnityEngine;
using System;
using System.Collections.Generic;

namespace Creatures
{
	public class PvPLeagueInfoPopup : ListPopupBase
	{
		public PvPLeagueInfoPopup()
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

			List<PvPLeagueInfoData> simpleInfoList = new List<PvPLeagueInfoData>();
			while( iter.MoveNext() )
			{
				TableLeagueData table = iter.Current.Value;

				// These two league types have no row in this list.
				if( ( table.iD == LeagueType.Challenge ) || table.iD == LeagueType.Unrank )
					continue;

				PvPLeagueInfoData leagueinfoData = new PvPLeagueInfoData( table.no );

				simpleInfoList.Add( leagueinfoData );
			}

			simpleInfoList.Sort( delegate ( PvPLeagueInfoData leagueinfoData_01 , PvPLeagueInfoData leagueinfoData_02 )
			{
				// The arguments are compared in reverse, so the order is descending: indexes 1, 2,
				// 3 are shown as 3, 2, 1.
				return leagueinfoData_02._tableIndex.CompareTo( leagueinfoData_01._tableIndex );
			} );

			SetDataListWithRefresh<PvPLeagueInfoData>( ListPopupType.PvPLeagueInfoSimpleInfo, simpleInfoList );
		}
		#endregion
	}
}
