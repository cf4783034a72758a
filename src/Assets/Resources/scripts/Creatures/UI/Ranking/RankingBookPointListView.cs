/*
 * One tab of the ranking screen, listing collection-book point ranks. OpenView marks tab 3 as
 * selected, wires the other tabs to their views, and draws the player's own row with rank 0 and 0
 * points before requesting the list. ResponseGetRankList turns each entry into RankingData, fills
 * the list, sets the row-click handler, and redraws the player's row with the rank and book points
 * from the response. The row also shows the leader portrait and the player's guild from
 * StorageUser.
 */
using System.Text;
using System.Collections.Generic;
using creatures;

namespace Creatures
{
    public class RankingBookPointListView : ListViewerBase
    {
        /// <summary>
        /// These values are passed to GetPart. The gaps at 10 and 20 separate the player-row
        /// labels, the portrait and the guild block.
        /// </summary>
        private enum Parts
        {
            RankingLabel = 0,
            MedalIconSprite,
            UserNameLabel,
            RankLabel,
            BookPoint,


            Portrait = 10,
            
            GuildInfo = 20,
        }

        private UILabel _rankingLabel;
        private UISprite _medalIcon;
        private UILabel _userName;
        private UILabel _rankLabel;
        private UILabel _bookPointLabel;

        private ParentPortraitUI _portraitParent;
        private UnityEngine.GameObject _guildInfoParent;
        private UILabel _guildName;
        private UISprite _guildIcon;

        public override void OnInitialize()
        {
            base.OnInitialize();

            SetSimpleInfoGap(95, 1);

            _rankingLabel = GetPart<UILabel>(Parts.RankingLabel);
            _medalIcon = GetPart<UISprite>(Parts.MedalIconSprite);
            _userName = GetPart<UILabel>(Parts.UserNameLabel);
            _rankLabel = GetPart<UILabel>(Parts.RankLabel);
            _bookPointLabel = GetPart<UILabel>(Parts.BookPoint);

            _portraitParent = new ParentPortraitUI(GetPart<UnityEngine.GameObject>(Parts.Portrait));

            _guildInfoParent = GetPart<UnityEngine.GameObject>(Parts.GuildInfo);
            // The guild label and icon are picked by their positions under _guildInfoParent.
            _guildName = UI.GetUIChildList<UILabel>(_guildInfoParent)[0];
            _guildIcon = UI.GetUIChildList<UISprite>(_guildInfoParent)[1];
        }

        public override void OpenView()
        {
            base.OpenView();
            // Index 3 selects "Tab_RankingBooksPoints", the last of the four names, which is this
            // view's tab.
            _contentsFrame.OpenTabFrame(3, "Tab_UserRank", "Tab_TOP", "Tab_BloodyRank", "Tab_RankingBooksPoints");
            // The delegates follow the tab order, and the null is this view's own slot.
            _contentsFrame.SetTabdelegate(GetView(ViewNo.RankingUserRankListView).OpenView, GetView(ViewNo.RankingPvpTopListView).OpenView, GetView(ViewNo.RankingArenaListView).OpenView, null);
            SetMyRankingInfo(0);
            RequestRankingList();
        }

        /// <summary>
        /// Stops every coroutine running on this component before opening the view given by _value.
        /// </summary>
        public void OpenTabView(ViewNo _value)
        {
            StopAllCoroutines();
            GetView(_value).OpenView();
        }

        private void RequestRankingList()
        {
            Request request = new Request();
            request.serial = 1;
            SendGameServer(C2S_Command.GET_COLLECTION_BOOK_POINT_RANKING, request, ResponseGetRankList);
        }

        public void ResponseGetRankList(Response msg)
        {
            // Each rank entry is wrapped in RankingData in server order. An empty list yields an
            // empty view.
            List<Response.CollectionBookPointRankInfo> pack = msg.collection_book_point_rank_list;

            List<RankingData> simpleInfoDatas = new List<RankingData>();

            for (int i = 0; i < pack.Count; ++i)
            {
                simpleInfoDatas.Add(new RankingData(pack[i]));
            }

            SetDataListWithRefresh<RankingData>(ResponsePacketType.RankingSimpleInfo, simpleInfoDatas);
            SetSimpleInfoFunc(RequestUserInfo);
            // The player's points come from the response. Before it arrives they default to 0.
            SetMyRankingInfo(msg.my_ranking, msg.collection_book_point);
        }

        private void SetMyRankingInfo(int myRanking, int bookPoint = 0)
        {
            _userName.text = StorageUser.instance.nickName;

            var rankingText = new StringBuilder(Localization.Get("Rank"));
            rankingText.Append(". ");
            rankingText.Append(StorageUser.instance.rank);
            _rankLabel.text = rankingText.ToString();

            _bookPointLabel.text = bookPoint.ToString();

            // There are three cases: 0 shows "-", 1 to 3 show a medal sprite ending in the rank (3
            // gives img_SimpleInfo_Rank_03), and larger ranks are written as a number.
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

            // The portrait shows the leader creature of the current formation deck.
            var tableIndex = FormationDeck.current.GetCreatureData(Formation.Leader).tableIndex;
            _portraitParent.SetPortrait(ItemType.Creature, tableIndex, -1, PORTRAIT_RECEIVE_TYPE.CANNOT_RECEIVE, gameObject.layer, false);

            _guildInfoParent.SetActive(true);

            // With no guild, the icon falls back to emblem 00 and the name shows localized text.
            if (StorageUser.instance.guildData == null)
            {
                _guildIcon.spriteName = "icon_guildicon_00";
                _guildName.text = Localization.Get("kNotHaveGuild");
            }
            else
            {
                // D2 pads the emblem number, so emblem 7 gives icon_guildicon_07.
                string spriteName = string.Format("icon_guildicon_{0:D2}", StorageUser.instance.guildData.emblem);
                _guildIcon.spriteName = spriteName;
                _guildName.text = StorageUser.instance.guildData.name;
            }
        }
    }
}
