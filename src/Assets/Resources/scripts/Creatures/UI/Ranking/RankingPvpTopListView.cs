/*
 * One tab of the ranking screen, listing the top PvP ranks. OpenView marks tab 1 as selected,
 * wires the other tabs to their views, and draws the player's own row with rank 0 before
 * requesting GET_RANKING_LIST with top_ranking set. ResponseGetRankList turns each UserInfo in
 * ranking_list into RankingData, fills the list, sets the row-click handler, and redraws the
 * player's row with the server's rank. Apart from that rank, the row is built from StorageUser:
 * nickname, rank, guild emblem and name, league icons and ladder points.
 */
using System.Text;
using System.Collections.Generic;
using creatures;

namespace Creatures
{
    public class RankingPvpTopListView : ListViewerBase
    {
        /// <summary>
        /// These values are passed to GetPart. The gaps at 10 and 20 separate the player-row
        /// labels, the guild block and the league block.
        /// </summary>
        private enum Parts
        {
            RankingLabel = 0,
            MedalIconSprite,
            UserNameLabel,
            RankLabel,
            
            GuildInfo = 10,
            LeagueTop = 20,
        }

        private UILabel _rankingLabel;
        private UISprite _medalIcon;
        private UILabel _userName;
        private UILabel _rankLabel;

        private UnityEngine.GameObject _guildInfoParent;
        private UILabel _guildName;
        private UISprite _guildIcon;

        private UnityEngine.GameObject _leagueTopParent;
        private UILabel _ladderScore;
        private UISprite _leagueIcon;
        private UISprite _leagueTierIcon;


        public override void OnInitialize()
        {
            base.OnInitialize();

            SetSimpleInfoGap(95, 1);

            _rankingLabel = GetPart<UILabel>(Parts.RankingLabel);
            _medalIcon = GetPart<UISprite>(Parts.MedalIconSprite);
            _userName = GetPart<UILabel>(Parts.UserNameLabel);
            _rankLabel = GetPart<UILabel>(Parts.RankLabel);

            _guildInfoParent = GetPart<UnityEngine.GameObject>(Parts.GuildInfo);
            _guildName = UI.GetUIChildList<UILabel>(_guildInfoParent)[0];
            _guildIcon = UI.GetUIChildList<UISprite>(_guildInfoParent)[1];

            _leagueTopParent = GetPart<UnityEngine.GameObject>(Parts.LeagueTop);
            // The league widgets are picked by position under _leagueTopParent: label 0 is the
            // score, and sprites 1 and 2 are the league icon and the tier icon.
            _ladderScore = UI.GetUIChildList<UILabel>(_leagueTopParent)[0];
            _leagueIcon = UI.GetUIChildList<UISprite>(_leagueTopParent)[1];
            _leagueTierIcon = UI.GetUIChildList<UISprite>(_leagueTopParent)[2];
        }

        public override void OpenView()
        {
            base.OpenView();
            // Index 1 selects "Tab_TOP", the second of the four names, which is this view's tab.
            _contentsFrame.OpenTabFrame(1, "Tab_UserRank", "Tab_TOP", "Tab_BloodyRank", "Tab_RankingBooksPoints");
            // The delegates follow the tab order, and this view's own slot is null.
            _contentsFrame.SetTabdelegate(GetView(ViewNo.RankingUserRankListView).OpenView, null, GetView(ViewNo.RankingArenaListView).OpenView, GetView(ViewNo.RankingBookPointListView).OpenView);
            SetMyRankingInfo(0);
            RequestRankingList();
        }

        private void RequestRankingList()
        {
            Request request = new Request();
            request.serial = 1;
            // This flag is the only difference from a plain GET_RANKING_LIST request in the shown
            // code, and it asks for the top ranking list.
            request.top_ranking = true;
            SendGameServer(C2S_Command.GET_RANKING_LIST, request, ResponseGetRankList);
        }


        /// <summary>
        /// Each UserInfo is wrapped in RankingData in server order. An empty list yields an empty
        /// view.
        /// </summary>
        public void ResponseGetRankList(Response msg)
        {
            List<Response.UserInfo> pack = msg.ranking_list;

            List<RankingData> simpleInfoDatas = new List<RankingData>();

            for (int i = 0; i < pack.Count; ++i)
            {
                simpleInfoDatas.Add(new RankingData(pack[i]));
            }

            SetDataListWithRefresh<RankingData>(ResponsePacketType.RankingSimpleInfo, simpleInfoDatas);
            SetSimpleInfoFunc(RequestUserInfo);
            SetMyRankingInfo(msg.my_ranking);
        }

        private void SetMyRankingInfo(int myRanking)
        {
            _userName.text = StorageUser.instance.nickName;

            var rankingText = new StringBuilder(Localization.Get("Rank"));
            rankingText.Append(". ");
            rankingText.Append(StorageUser.instance.rank);
            _rankLabel.text = rankingText.ToString();

            // There are three cases: 0 shows "-", 1 to 3 show a medal sprite ending in the rank (1
            // gives img_SimpleInfo_Rank_01), and larger ranks are written as a number.
            if (myRanking == 0)
            {
                _medalIcon.gameObject.SetActive(false);
                _rankingLabel.text = "-";
            }
            else if (3 >= myRanking)
            {
                _medalIcon.gameObject.SetActive(true);
                _medalIcon.spriteName = Util.Text.StringFormat("img_SimpleInfo_Rank_0", myRanking.ToString());
            }
            else
            {
                _medalIcon.gameObject.SetActive(false);
                _rankingLabel.text = myRanking.ToString();
            }

            _guildInfoParent.SetActive(true);

            // With no guild, the icon falls back to emblem 00 and the name shows localized text.
            if (StorageUser.instance.guildData == null)
            {
                _guildIcon.spriteName = "icon_guildicon_00";
                _guildName.text = Localization.Get("kNotHaveGuild");
            }
            else
            {
                // D2 pads the emblem number, so emblem 12 gives icon_guildicon_12 and emblem 5
                // gives icon_guildicon_05.
                string spriteName = string.Format("icon_guildicon_{0:D2}", StorageUser.instance.guildData.emblem);
                _guildIcon.spriteName = spriteName;
                _guildName.text = StorageUser.instance.guildData.name;
            }

            // Both league sprites are looked up from the same leagueTableNo, so they change
            // together when the player's league changes.
            _leagueIcon.spriteName = TableLeague.GetIconName(StorageUser.instance.leagueTableNo);
            _leagueTierIcon.spriteName = TableLeague.GetIconTierName(StorageUser.instance.leagueTableNo);
            _ladderScore.text = StorageUser.instance.ladderPoint.ToString();
        }
    }
}
