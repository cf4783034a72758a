/*
 * Connects the league screen's My League and Top Ranker buttons to their list viewers, and refuses
 * to open My League when the player has no current league tier.
 */
using UnityEngine;
using creatures;

namespace Creatures
{
    public class LeagueInfoView : ContentsViewBase
    {
        public enum Parts
        {
            MyLeagueButton = 4,
            TopRankerButton = 5,
            InfoButton = 6,
        }

    	/// <summary>
    	/// Handlers are added once, at initialization, and each one opens its viewer through
    	/// GetView.
    	/// </summary>
    	public override void OnInitialize()
    	{     		
            EventDelegate.Add(GetPart<UIButton>(Parts.MyLeagueButton).onClick, OpenMyLeagueView);
            EventDelegate.Add(GetPart<UIButton>(Parts.TopRankerButton).onClick, OpenLeagueTopListView);
		}

        void OpenMyLeagueView()
        {
            // 현재 리그가 없다면 창 안엶
            int currentTier = TableLeague.GetTier(StorageUser.instance.leagueTableNo);
            if (currentTier == -1)
                return;

            LeagueMyListViewer setView = (LeagueMyListViewer)GetView(ViewNo.LeagueMyListViewer);
            setView.OpenView();
        }

        void OpenLeagueTopListView()
        {
            LeagueTopListViewer setView = (LeagueTopListViewer)GetView(ViewNo.LeagueTopListViewer);
            setView.OpenView();
        }
	}
}
