/*
 * One tab of the ranking screen, listing challenge-arena ranks. OpenView marks tab 2 as selected
 * and wires the other three tabs to their own views. It draws the player's own row with rank 0,
 * which shows "-", then requests the list. ResponseGetRankList turns each server entry into
 * RankingData, fills the list, sets the row-click handler and redraws the player's row with the
 * server's rank. The arena score, wave and kill values come from StorageUser, not from the
 * response.
 */
using System.Text;
using System.Collections.Generic;
using creatures;

namespace Creatures
{
    public class RankingArenaListView : ListViewerBase
    {
        /// <summary>
        /// These values are passed to GetPart. The jumps to 10 and 20 separate the player-row
        /// labels, the portrait and the arena block.
        /// </summary>
        private enum Parts
        {
            RankingLabel = 0,
            MedalIconSprite,
            UserNameLabel,
            RankLabel,

            Portrait = 10,

            Arena = 20,
        }

        private UILabel _rankingLabel;
        private UISprite _medalIcon;
        private UILabel _userName;
        private UILabel _rankLabel;

        private ParentPortraitUI _portraitParent;
        private UnityEngine.GameObject _arenaParent;
        private UILabel _arenaScore;
        private UILabel _arenaWave;
        private UILabel _arenaKill;

        public override void OnInitialize()
        {
            base.OnInitialize();

            SetSimpleInfoGap(95, 1);

            _rankingLabel = GetPart<UILabel>(Parts.RankingLabel);
            _medalIcon = GetPart<UISprite>(Parts.MedalIconSprite);
            _userName = GetPart<UILabel>(Parts.UserNameLabel);
            _rankLabel = GetPart<UILabel>(Parts.RankLabel);

            _portraitParent = new ParentPortraitUI(GetPart<UnityEngine.GameObject>(Parts.Portrait));

            _arenaParent = GetPart<UnityEngine.GameObject>(Parts.Arena);
            // The arena labels are picked by position under _arenaParent; label index 1 is not
            // used.
            _arenaScore = UI.GetUIChildList<UILabel>(_arenaParent)[0];
            _arenaWave = UI.GetUIChildList<UILabel>(_arenaParent)[2];
            _arenaKill = UI.GetUIChildList<UILabel>(_arenaParent)[3];
        }

        public override void OpenView()
        {
            base.OpenView();
            // Tab indices are 0-based, so 2 selects "Tab_BloodyRank", the third of the four names.
            _contentsFrame.OpenTabFrame(2, "Tab_UserRank", "Tab_TOP", "Tab_BloodyRank", "Tab_RankingBooksPoints");
            // The delegates follow the tab order, and this view's own slot is null.
            _contentsFrame.SetTabdelegate(GetView(ViewNo.RankingUserRankListView).OpenView, GetView(ViewNo.RankingPvpTopListView).OpenView, null, GetView(ViewNo.RankingBookPointListView).OpenView);
            // Rank 0 draws the row with "-" until the response arrives.
            SetMyRankingInfo(0);
            RequestRankingList();
        }

        private void RequestRankingList()
        {
            Request request = new Request();
            request.serial = 1;
            SendGameServer(C2S_Command.GET_RANKING_CHALLENGE_ARENA, request, ResponseGetRankList);
        }


        /// <summary>
        /// Wraps each server entry in RankingData in server order. An empty list yields an empty
        /// view.
        /// </summary>
        public void ResponseGetRankList(Response msg)
        {
            List<Response.ChallengeArenaRankInfo> pack = msg.challenge_rank_list;

            List<RankingData> simpleInfoDatas = new List<RankingData>();

            for (int i = 0; i < pack.Count; ++i)
            {
                simpleInfoDatas.Add(new RankingData(pack[i]));
            }

            SetDataListWithRefresh<RankingData>(ResponsePacketType.RankingSimpleInfo, simpleInfoDatas);
            SetSimpleInfoFunc(RequestUserInfo);
            // A my_ranking of 0 from the server is shown as "-", the same as before the response.
            SetMyRankingInfo(msg.my_ranking);
        }

        private void SetMyRankingInfo(int myRanking)
        {
            _userName.text = StorageUser.instance.nickName;

            var rankingText = new StringBuilder(Localization.Get("Rank"));
            rankingText.Append(". ");
            rankingText.Append(StorageUser.instance.rank);
            _rankLabel.text = rankingText.ToString();
            
            // There are three cases: 0 means not ranked, 1 to 3 show a medal sprite whose name
            // ends in the rank (2 gives img_SimpleInfo_Rank_02), and larger ranks are written as a
            // number.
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

            // A value of zero or below is shown as "0".
            if (StorageUser.instance.arenaKillCount <= 0)
                _arenaKill.text = "0";
            else
                _arenaKill.text = StorageUser.instance.arenaKillCount.ToString();

            _arenaWave.text = StorageUser.instance.arenaWaveCount.ToString();

            if (StorageUser.instance.arenaMaxScore <= 0)
                _arenaScore.text = "0";
            else
                _arenaScore.text = StorageUser.instance.arenaMaxScore.ToString();
        }
    }
}
