/*
 * Shows the top league rankers as the third of four PvP tabs, using 93-unit rows. Each open sets
 * up the tab frame with this tab selected and requests the ranking list with top_ranking true. The
 * reply is converted to RankingData and shown as RankingSimpleInfo rows, and tapping a row
 * requests that user's info.
 */
using UnityEngine;
using System.Collections.Generic;
using creatures;

namespace Creatures
{
    public class LeagueTopListViewer : ListViewerBase
    {
        public override void OnInitialize()
        {
            base.OnInitialize();

            SetSimpleInfoGap(93);
        }

        public override void OpenView()
        {
            base.OpenView();

            _contentsFrame.OpenTabFrame(2, "Tab_PVP"
                                         , "Tab_MyLeague"
                                         , "Tab_TOP"
                                         , "Tab_Record");

            // This tab's own slot is null; the other three open their views.
            _contentsFrame.SetTabdelegate(new EventDelegate.Callback(ContentsViewBase.GetView(ViewNo.PVP).OpenView),
                              new EventDelegate.Callback(ContentsViewBase.GetView(ViewNo.LeagueMyListViewer).OpenView),
                              null,
                              new EventDelegate.Callback(ContentsViewBase.GetView(ViewNo.BattleRecordListViewer).OpenView));

            RequestRankingList();
        }

        void RequestRankingList()
        {
            Request msg = new Request();
            msg.serial = 1;
            // This flag is the only field that differs from the My League tab's request.
            msg.top_ranking = true;

            SendGameServer(C2S_Command.GET_RANKING_LIST, msg, ResponseGetRankList);

            SetSimpleInfoFunc(RequestUserInfo);
        }

        public void ResponseGetRankList(Response msg)
        {
            List<Response.UserInfo> userList = msg.ranking_list;
            List<RankingData> dataList = new List<RankingData>();

            for (int i = 0; i < userList.Count; i++)
            {
                dataList.Add(new RankingData(userList[i]));
            }

            SetDataListWithRefresh(ResponsePacketType.RankingSimpleInfo, dataList);
        }
	}
}
