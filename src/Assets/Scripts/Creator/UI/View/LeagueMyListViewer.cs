/*
 * Shows the player's own league ranking as a list with 93-unit rows, as the second of four PvP
 * tabs. Opening the view rebuilds the base list, sets up the tab frame with this tab selected,
 * toggles the no-data marker and asks the server for the ranking list with top_ranking false. The
 * reply becomes RankingData records, which the base class shows as RankingSimpleInfo rows, and
 * tapping a row requests that user's info.
 */
using UnityEngine;
using System.Collections.Generic;
using creatures;

namespace Creatures
{
    public class LeagueMyListViewer : ListViewerBase
    {
        /// <summary>
        /// Entry count of the last ranking reply; SetViewType reads it before the new reply
        /// arrives.
        /// </summary>
        int _listCount;

        public override void OnInitialize()
        {
            base.OnInitialize();

            SetSimpleInfoGap(93);
        }

        public override void OpenView()
        {
            base.OpenView();

            // Index 1 matches this tab's 0-based position among the four tab keys.
            _contentsFrame.OpenTabFrame(1, "Tab_PVP"
                                         , "Tab_MyLeague"
                                         , "Tab_TOP"
                                         , "Tab_Record");

            // The other three tabs open their views, while this tab's own slot is left null.
            _contentsFrame.SetTabdelegate(new EventDelegate.Callback(ContentsViewBase.GetView(ViewNo.PVP).OpenView),
                                          null,
                                          new EventDelegate.Callback(ContentsViewBase.GetView(ViewNo.LeagueTopListViewer).OpenView),
                                          new EventDelegate.Callback(ContentsViewBase.GetView(ViewNo.BattleRecordListViewer).OpenView));
            
            SetViewType(true);

            RequestRankingList();
        }

        /// <summary>
        /// With isListViewer true, the marker shows only while _listCount is zero or less; with
        /// false it is always hidden.
        /// </summary>
        void SetViewType(bool isListViewer)
        {
            if (isListViewer == true)
            {
                if (_listCount <= 0)
                {
                    _noData.SetActive(isListViewer);
                }
                else
                {
                    _noData.SetActive(false);
                }
            }
            else
            {
                _noData.SetActive(isListViewer);
            }
        }

        void RequestRankingList()
        {
            Request msg = new Request();
            msg.serial = 1;
            msg.top_ranking = false;

            SendGameServer(C2S_Command.GET_RANKING_LIST, msg, ResponseGetRankingList);

            SetSimpleInfoFunc(RequestUserInfo);
        }

        void ResponseGetRankingList(Response msg)
        {
            List<Response.UserInfo> userList = msg.ranking_list;
            List<RankingData> dataList = new List<RankingData>();

            for (int i = 0; i < userList.Count; i++)
            {
                dataList.Add(new RankingData(userList[i]));
            }

            _listCount = dataList.Count;
            SetDataListWithRefresh(ResponsePacketType.RankingSimpleInfo, dataList);
        }
    }
}
