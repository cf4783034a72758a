/*
 * Runs the challenge arena lobby screen. OnInitialize looks up the UI parts by index and wires the
 * buttons. OpenView then fills them from the StorageUser and StorageDungeon singletons and from
 * table lookups. The buff buttons toggle buff ids in StorageDungeon.userBuffList, which StartGame
 * checks against enter count, inventory, gold and deck duplicates before sending the enter
 * request. ResponseEnterArena stores the returned arena results, picks the wave list for the first
 * area and starts a fade-out coroutine that changes to the dungeon scene. The reward and team
 * popups hide the deck while open and restore it through DeckOn when they close.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using creatures;
using NorreNor;

namespace Creatures
{
    public class ChallengeArenaView : ContentsViewBase
    {
        /// <summary>
        /// Id shared by WaitCollider.Open in GetArenaRanking and WaitCollider.Close in
        /// OpenArenaRankingPopup; both calls must use the same value.
        /// </summary>
        private const int ARENA_WIAT_COLLIDER = 114;

        //정원 ▶ 배틀 시작 1.정원 2.배틀시작 3.챌린지 아레나 상세 정보 팝업 4.시즌 종료 카운트 타운 5.맵 정보
        //덱 포지션
        private CreatureDeck _deck = null;

        //시즌 종료 까지 남은 시간
        private UILabel _seasonTime = null;
        //맵 이미지
        private UISprite _mapIllust = null;
        //원소
        private UISprite _mapElemental = null;
        //맵의 이름
        private UILabel _mapName = null;
        //나의 랭킹 정보
        private GameObject _myInfo = null;
        //유저이름
        private UILabel _myName = null;
        //레벨
        private UILabel _myRank = null;
        //랭킹
        private UILabel _myRanking = null;
        //점수
        private UILabel _myMaxScore = null;
        //웨이브
        private UILabel _myMaxWave = null;
        //처치
        private UILabel _myKillCount = null;
        //파티셋
        private UIButton _teamSettingButton = null;
        //배틀 시작 버튼
        private UIButton _startButton = null;
        //랭킹 버튼
        private UIButton _rankingButton = null;
        //누적보상 버튼
        private UIButton _rewardButton = null;
        //new 버튼
        private GameObject _newRewardIcon = null;
        //입장 가능 횟수
        private UILabel _enterCount = null;
        //버프 그룹
        private GameObject _userBuffGroup = null;
        //버프 설명 버튼
        private UIButton _buffHelpButton = null;
        //다음 시간 대기
        private GameObject _waitingState;


        /// <summary>
        /// Shop product ids of the dungeon's buffs, taken from the current dungeon data in
        /// OpenView; index i matches buff button i.
        /// </summary>
        private List<int> _buffList = new List<int>();
        /// <summary>
        /// The next three lists are filled in parallel in OnInitialize, so index i in each refers
        /// to the same buff button.
        /// </summary>
        private List<UIButton> _buffButtonList = new List<UIButton>();
        private List<GameObject> _buffCheckIconList = new List<GameObject>();
        private List<UILabel> _buffGoldCostList = new List<UILabel>();

        public override void OnInitialize()
        {
            _seasonTime = GetPart<UILabel>((int)ChallengeArenaViewParts.SeasonTime);
            _mapIllust = GetPart<UISprite>((int)ChallengeArenaViewParts.MapIllust);
            _mapElemental = GetPart<UISprite>((int)ChallengeArenaViewParts.MapElemental);
            _mapName = GetPart<UILabel>((int)ChallengeArenaViewParts.MapName);

            _myInfo = GetPart<GameObject>((int)ChallengeArenaViewParts.MyRankingInfo);
            // Each label is picked by its position in the child list of the ranking info object,
            // using the MyRankingParts values 0 to 5.
            _myName = _myInfo.GetUIChildList<UILabel>()[(int)MyRankingParts.UserName];
            _myRank = _myInfo.GetUIChildList<UILabel>()[(int)MyRankingParts.UserRank];
            _myRanking = _myInfo.GetUIChildList<UILabel>()[(int)MyRankingParts.Ranking];
            _myMaxScore = _myInfo.GetUIChildList<UILabel>()[(int)MyRankingParts.Score];
            _myMaxWave = _myInfo.GetUIChildList<UILabel>()[(int)MyRankingParts.Wave];
            _myKillCount = _myInfo.GetUIChildList<UILabel>()[(int)MyRankingParts.Kill];

            _startButton = GetPart<UIButton>((int)ChallengeArenaViewParts.StartButton);
			EventDelegate.Add(_startButton.onClick, StartGame);

            _rankingButton = GetPart<UIButton>((int)ChallengeArenaViewParts.RankingButton);
            EventDelegate.Add(_rankingButton.onClick, GetArenaRanking);

            _rewardButton = GetPart<UIButton>((int)ChallengeArenaViewParts.RewardButton);
            EventDelegate.Add(_rewardButton.onClick, OpenArenaRewardPopup);

            _teamSettingButton = GetPart<UIButton>((int)ChallengeArenaViewParts.TeamSettingButton);
            EventDelegate.Add(_teamSettingButton.onClick, OpenTeamSettingPopup);

            // Index 99 comes from the NewIcon enum and is used as a position in the reward
            // button's child list.
            _newRewardIcon = _rewardButton.gameObject.GetUIChildList<GameObject>()[(int)NewIcon.NewIcon];
            // The first label under the start button shows the remaining entries, in the form
            // "remaining/limit".
            _enterCount = _startButton.gameObject.GetUIChildList<UILabel>()[0];

            // Clears any buff selection left in the shared dungeon storage before the buff buttons
            // are wired.
            GSingleton<StorageDungeon>.instance.userBuffList.Clear();

            _userBuffGroup = GetPart<GameObject>((int)ChallengeArenaViewParts.UserBuffGroup);
            _buffButtonList.Clear();
            _buffCheckIconList.Clear();
            _buffGoldCostList.Clear();
            // Exactly four buff buttons are assumed, so the group needs at least four UIButton
            // children.
            for (int i = 0; i < 4; ++i)
            {
                // The delegate is bound by method name, so BuffButtonClick must keep that name and
                // its single int parameter. Its first parameter is set to the loop index, so each
                // button reports its own position.
                EventDelegate tempButtonDelegate = new EventDelegate(this, "BuffButtonClick");
                tempButtonDelegate.parameters[0].value = i;
                _buffButtonList.Add(_userBuffGroup.GetUIChildList<UIButton>()[i]);
                _buffGoldCostList.Add(_buffButtonList[i].gameObject.GetUIChildList<UILabel>()[(int)BuffChildParts.GoldCost]);
                _buffCheckIconList.Add(_buffButtonList[i].gameObject.GetUIChildList<GameObject>()[(int)BuffChildParts.CheckIcon]);
                EventDelegate.Add(_buffButtonList[i].onClick, tempButtonDelegate);
            }

            _buffHelpButton = GetPart<UIButton>((int)ChallengeArenaViewParts.BuffHelpButton);
            EventDelegate.Add(_buffHelpButton.onClick, OpenBuffPopup);

            _waitingState = GetPart<GameObject>((int)ChallengeArenaViewParts.WaitingState);
        }

        //서버 통신 더 필요할 시
        public void AgainChallengeArena()
        {
            creatures.Request req = new creatures.Request();
            req.serial = 1;

            NetSingleton<GameNetHandler_Clone>.instance.Send(creatures.C2S_Command.GET_CHALLENGE_ARENA_INFO, req, ResponseGetChallengeArenaInfo, true);
        }

        /// <summary>
        /// Stores the arena info, then resets region and dungeon to the arena's start region before
        /// OpenView reads them.
        /// </summary>
        private void ResponseGetChallengeArenaInfo(creatures.Response msg)
        {
            GSingleton<StorageUser>.instance.SetChallengeArenaData(msg);
            GSingleton<StorageDungeon>.instance.currentRegionNo = TableInitData.GetStartChallengeArenaRegionNo(1);
            GSingleton<StorageDungeon>.instance.currentDungeonNo = TableRegion.GetStartDungeonNo(GSingleton<StorageDungeon>.instance.currentRegionNo);
            OpenView();
        }

        public override void OpenView()
        {
            base.OpenView();

            // Entry counts and buffs come from currentDungeonNo, while the deck element, map image
            // and name come from StorageUser.arenaDungeonNo.
            DungeonSimpleData rightNowData = new DungeonSimpleData(GSingleton<StorageDungeon>.instance.currentDungeonNo);
            // A deck UI is attached at the DeckPosition part each time the view opens, and it is
            // filled from the arena deck list.
            this._deck = (CreatureDeck)AddAttachUI(AttachUINo.CreatureDeck, GetPart<Transform>((int)ChallengeArenaViewParts.DeckPosition));
            this._deck.EnableArenaModeUI(true);
            this._deck.SetCustomFormationDeck(GSingleton<StorageUser>.instance.arenaDeckInfoList);
            // The elemental value of the arena dungeon, cast to int, is passed minus one; for
            // example, an elemental value of 3 passes 2.
            this._deck.RefreshDeck((int)TableDungeon.GetElemental(GSingleton<StorageUser>.instance.arenaDungeonNo) - 1);
            this._deck.DisableAnimPortraitBoxCollider(false);

            // 계정 정보
            _myName.text = GSingleton<StorageUser>.instance.nickName;
            _myRank.text = GSingleton<StorageUser>.instance.rank.ToString();
            _myRanking.text = GSingleton<StorageUser>.instance.arenaMyRanking.ToString();
            _myMaxScore.text = GSingleton<StorageUser>.instance.arenaMaxScore.ToString();
            _myMaxWave.text = GSingleton<StorageUser>.instance.arenaWaveCount.ToString();
            _myKillCount.text = GSingleton<StorageUser>.instance.arenaKillCount.ToString();

            //몇번 입장했나
            int remain = TableDungeon.GetEnterCount(rightNowData.dungeonNo) - GSingleton<StorageUser>.instance.arenaEntercount;
            // Example: a table limit of 5 with 2 entries used gives remain 3, and the label shows
            // "3/5".
            _enterCount.text = string.Format("{0}/{1}", remain, TableDungeon.GetEnterCount(rightNowData.dungeonNo));

            // 버프 리스트 정보
            _buffList = rightNowData.dungeonData.dungeonBuffList;
            GSingleton<StorageDungeon>.instance.userBuffList.Clear();
            for (int i = 0; i < 4; ++i)
            {
                _buffButtonList[i].gameObject.GetComponent<UISprite>().spriteName = TableShop.GetProductImage(_buffList[i]);
                _buffGoldCostList[i].text = TableShop.GetBuyCostAmount(_buffList[i]).ToString();
                _buffCheckIconList[i].SetActive(false);
            }

            //다음 시즌 까지 남은 시간
            _seasonTime.text = Localization.Get("Cont_ArenaEndNotify");

            _mapIllust.spriteName = TableDungeon.GetFieldIllustImg(GSingleton<StorageUser>.instance.arenaDungeonNo);
            _mapElemental.spriteName = UIFindFileName.GetElementalIconFileName(TableDungeon.GetElemental(GSingleton<StorageUser>.instance.arenaDungeonNo));
            _mapName.text = TableDungeon.GetDungeonName(GSingleton<StorageUser>.instance.arenaDungeonNo);

            //정원 확인
            //정원이 없는 경우 - > 게임시작 버튼 회색
            if (GSingleton<StorageUser>.instance.customFormationDeck.GetCreatureData(Formation.Leader) == null)
            {
                _startButton.isEnabled = false;
            }
            else
            {
                _startButton.isEnabled = true;
            }

            // Any state other than Open shows the waiting overlay and disables both the reward and
            // start buttons.
            if (GSingleton<StorageUser>.instance.arenaState == creatures.Response.ChallengeArena.State.Open)
            {
                _waitingState.SetActive(false);             //오픈 상태
                _rewardButton.isEnabled = true;
            }
            else
            {
                _waitingState.SetActive(true);             //대기 상태
                _rewardButton.isEnabled = false;
                _startButton.isEnabled = false;
            }

            RefreshNewButton();
        }

        public override void CloseView()
        {
            // Reverses the false passed to DisableAnimPortraitBoxCollider in OpenView. It relies
            // on _deck having been set by OpenView.
            _deck.DisableAnimPortraitBoxCollider(true);
            base.CloseView();
        }

        /// <summary>
        /// The checks run in a fixed order and each one returns early with its own popup: entry
        /// limit, inventory overflow, gold for the selected buffs, then duplicate creatures. The
        /// request is sent only when all of them pass.
        /// </summary>
        private void StartGame()
        {

            //입장할 수 있는지 체크 함수
            if (GSingleton<StorageUser>.instance.arenaEntercount >= TableDungeon.GetEnterCount(GSingleton<StorageDungeon>.instance.currentDungeonNo))
            {
                GlobalSystemPopup.OpenPopup(true);
                GlobalSystemPopup.SetPopup("Title_Caution", "kNotEnoughEnterChance", false);
                return;
            }



            if (GSingleton<StorageUser>.instance.IsInvenOver())
            {
                // The confirm button of this popup leads to EnterCreatureInven.
                GlobalSystemPopup.OpenPopup(true);
                GlobalSystemPopup.SetPopup("Title_OverInven", "Cont_OverInven", true);
                GlobalSystemPopup.SetConfirmationFunc(EnterCreatureInven);
                return;
            }

            //골드 보유량 체크
            if (0 < GSingleton<StorageDungeon>.instance.userBuffList.Count)
            {
                // Adds up the shop cost of every selected buff. Example: buffs costing 100 and 250
                // need 350, so a user with 300 gold gets the popup whose confirm opens the gold
                // shop.
                int useGoldAmount = 0;
                for (int i = 0; i < GSingleton<StorageDungeon>.instance.userBuffList.Count; i++)
                {
                    useGoldAmount += TableShop.GetBuyCostAmount(GSingleton<StorageDungeon>.instance.userBuffList[i]);
                }

                if (useGoldAmount > GSingleton<StorageUser>.instance.gold)
                {
                    GlobalSystemPopup.OpenPopup(true);
                    GlobalSystemPopup.SetPopup("Title_Caution","Cont_NotEnoughGold", true);
                    GlobalSystemPopup.SetConfirmationFunc(EnterChargeShop);
                    return;
                }
            }


            if (GSingleton<StorageUser>.instance.customFormationDeck.IsDuplicationCheckForGameStart())
            {
                GlobalSystemPopup.OpenPopup(true);
                GlobalSystemPopup.SetPopup("Title_Caution", "Cont_DuplicationCreature", false);
                return;
            }

            GSingleton<StorageDungeon>.instance.currentRegionNo = TableInitData.GetStartChallengeArenaRegionNo(1);

            creatures.Request request = new creatures.Request();

            // Sends the shared selection list itself, so later toggles would change the same list
            // object.
            request.user_buff_list = GSingleton<StorageDungeon>.instance.userBuffList;

            request.dungeon_info = new Request.Dungeon();
            request.dungeon_info.dungeon_type = (int)TableRegion.GetType(GSingleton<StorageDungeon>.instance.currentRegionNo);
            request.dungeon_info.dungeon_id = GSingleton<StorageDungeon>.instance.currentDungeonNo;

            if (request.read_data == null)
            {
                request.read_data = new List<Request.ReadData>();
            }

            CreatureData tempData = null;
            // Walks the formation slots from Leader while the integer value stays below 4. Empty
            // slots are skipped, and each filled slot adds one ReadData entry built from its
            // creature.
            for (Formation fm = Formation.Leader; (int)fm < 4; ++fm)
            {
                tempData = GSingleton<StorageUser>.instance.customFormationDeck.GetCreatureData(fm);
                if (tempData == null)
                {
                    continue;
                }
                tempData.ComposeItemDataList(null);
                Request.ReadData readData = new Request.ReadData();
                Util.GameContents.SetHackingCheckData(tempData, readData, false);
                request.read_data.Add(readData);
            }

            SendGameServer(creatures.C2S_Command.ENTER_CHALLENGE_ARENA, request, ResponseEnterArena, false);
            // Removes every start handler once the request is sent, so further clicks do nothing.
            // Only the error-700 branch of ResponseEnterArena adds StartGame back.
            _startButton.onClick.Clear();
        }

        private void ResponseEnterArena(creatures.Response msg)
        {
            // On error code 700 a warning popup is shown, the start handler is restored and the
            // scene does not change.
            if (msg.error_code == 700)
            {
                GlobalSystemPopup.OpenPopup(true);
                GlobalSystemPopup.SetPopup("Title_DetectHackWarning", "Cont_EnterChallengeArenaHack", false);
                EventDelegate.Add(_startButton.onClick, StartGame);
                return;
            }

            // These three settings tell later code that the dungeon was entered from this view, as
            // an arena run, with the arena processor.
            GSingleton<StorageDungeon>.instance.lastViewNo = ViewNo.ChallengeArenaView;
            GSingleton<StorageDungeon>.instance.lastRegion = RegionType.ChallengeArena;
            GSingleton<StorageDungeon>.instance.dungeonProcessorType = DungeonProcessorType.ChallengeArenaDungeon;


            GSingleton<StorageUser>.instance.battlePoint = msg.server_bp;
            GSingleton<StorageUser>.instance.arenaWaveCount = msg.challenge_arena_info.wave_count;
            GSingleton<StorageUser>.instance.arenaKillCount = msg.challenge_arena_info.kill_count;
            GSingleton<StorageUser>.instance.arenaMaxScore = msg.challenge_arena_info.rank_point;
            GSingleton<StorageUser>.instance.arenaDayOfWeek = msg.challenge_arena_info.day_of_week;
            GSingleton<StorageUser>.instance.arenaRegionTableIndex = msg.challenge_arena_info.region_id;

            //스테이지 웨이브 시작지점들 설정
            GSingleton<StorageDungeon>.instance.currentRegionNo = msg.challenge_arena_info.region_id;
            GSingleton<StorageDungeon>.instance.currentDungeonNo = TableRegion.GetStartDungeonNo(GSingleton<StorageDungeon>.instance.currentRegionNo);
            GSingleton<StorageDungeon>.instance.currentAreaList = TableDungeon.ComposeRandomArea(GSingleton<StorageDungeon>.instance.currentDungeonNo);
            // Stays -1 when the random area list is empty, and -1 is then passed to
            // TableArea.GetType.
            int areaBase = -1;
            if (0 < GSingleton<StorageDungeon>.instance.currentAreaList.Count)
            {
                areaBase = GSingleton<StorageDungeon>.instance.currentAreaList[0];
            }

            AreaType curAreaType = TableArea.GetType(areaBase);
            Dictionary<int, TableChallengeArenaWaveListData> sheet = TableChallengeArenaWaveList.GetSheet();
            Dictionary<int, TableChallengeArenaWaveListData>.Enumerator enumer = sheet.GetEnumerator();
            // Takes the first row the enumerator yields whose type matches the first area's type,
            // and copies its wave numbers into the shared list. If no row matches, the list keeps
            // its previous contents.
            while (enumer.MoveNext())
            {
                TableChallengeArenaWaveListData row = enumer.Current.Value;
                if (row.type == curAreaType)
                {
                    GSingleton<StorageDungeon>.instance.waveTableIndexList.Clear();
                    GSingleton<StorageDungeon>.instance.waveTableIndexList.AddRange(row.waveNoList);
                    break;
                }
            }


            StartCoroutine(GoToDungeonCoroutine());
        }

        IEnumerator GoToDungeonCoroutine()
        {
            // Fades the screen from transparent to opaque black and sets the static fade-out flag.
            // After 0.2 seconds of scaled time it loads the dungeon scene.
            Color colFrom = new Color(0.0f, 0.0f, 0.0f, 0.0f);
            Color colTo = new Color(0.0f, 0.0f, 0.0f, 1.0f);
            MonoSingleton<Directors>.instance.ScreenColorTo(colFrom, colTo, 0.1f, 0.0f);
            Directors._isFadeOut = true;
            yield return new WaitForSeconds(0.2f);
            SceneChanger.ChangeScene(SceneList.Dungeon);
        }

        /// <summary>
        /// The check icon's active state decides the action. A shown icon is hidden and the buff id
        /// removed from the shared list, which removes the first matching entry. A hidden icon is
        /// shown and the id appended.
        /// </summary>
        private void BuffButtonClick(int buttonIndex)
        {
            if (_buffCheckIconList[buttonIndex].activeSelf == true)
            {
                _buffCheckIconList[buttonIndex].SetActive(false);
                GSingleton<StorageDungeon>.instance.userBuffList.Remove(_buffList[buttonIndex]);
            }
            else
            {
                _buffCheckIconList[buttonIndex].SetActive(true);
                GSingleton<StorageDungeon>.instance.userBuffList.Add(_buffList[buttonIndex]);
            }
        }

        private void GetArenaRanking()
        {
            // Blocks input while the ranking request is pending; OpenArenaRankingPopup closes the
            // block with the same id.
            WaitCollider.Open(ARENA_WIAT_COLLIDER);

            creatures.Request req = new creatures.Request();
            req.serial = 1;

            SendGameServer(creatures.C2S_Command.GET_RANKING_CHALLENGE_ARENA, req, OpenArenaRankingPopup, false);
        }

        private void OpenArenaRankingPopup(creatures.Response msg)
        {
            // Replaces the stored ranking list with the server's list, copying the fields in the
            // order the ArenaRankingData constructor takes them.
            GSingleton<StorageUser>.instance.arenaRankingList.Clear();
            for (int i = 0; i < msg.challenge_rank_list.Count; ++i)
            {
                GSingleton<StorageUser>.instance.arenaRankingList.Add(new ArenaRankingData(
                    msg.challenge_rank_list[i].user_id,
                    msg.challenge_rank_list[i].rank,
                    msg.challenge_rank_list[i].user_rank,
                    msg.challenge_rank_list[i].nickname,
                    msg.challenge_rank_list[i].kill_count,
                    msg.challenge_rank_list[i].wave_count,
                    msg.challenge_rank_list[i].play_time,
                    msg.challenge_rank_list[i].rank_point));
            }

            GSingleton<StorageUser>.instance.arenaMyRanking = msg.my_ranking;
            // Updates the ranking label right away, so the lobby shows the new ranking without
            // reopening the view.
            _myRanking.text = GSingleton<StorageUser>.instance.arenaMyRanking.ToString();

            ChallengeArenaRankingPopup rankingPopup = (ChallengeArenaRankingPopup)PopupBase.GetPopup(PopupUINo.ChallengeArenaRankingPopup);
            rankingPopup.OpenPopup(true);
            rankingPopup.SetPopup();

            WaitCollider.Close(ARENA_WIAT_COLLIDER);
        }

        //누적보상 팝업 열기
        private void OpenArenaRewardPopup()
        {
            ChallengeArenaRewardPopup rewardPopup = (ChallengeArenaRewardPopup)PopupBase.GetPopup(PopupUINo.ChallengeArenaRewardPopup);
            rewardPopup.OpenPopup(true);
            // DeckOn runs when the popup closes, which shows the deck again and refreshes the
            // new-reward icon.
            rewardPopup.SetCloseAfterFunc(DeckOn);
            DeckOff(); //정원 끄기
        }

        //파티셋 팝업 열기
        private void OpenTeamSettingPopup()
        {
            ChallengeArenaDeckPopup teamPopup = (ChallengeArenaDeckPopup)PopupBase.GetPopup(PopupUINo.ChallengeArenaDeckPopup);
            teamPopup.OpenPopup(true);
            teamPopup.SetCloseAfterFunc(DeckOn);
            DeckOff(); //정원 끄기
        }

        //버프 설명 팝업 열기
        private void OpenBuffPopup()
        {
            BuffHelpPopup buffPopup = (BuffHelpPopup)PopupBase.GetPopup(PopupUINo.BuffHelpPopup);
            buffPopup.OpenPopup(true);
            buffPopup.SetPopup(GSingleton<StorageDungeon>.instance.currentDungeonNo);
        }

        //AP BP 상점
        private void EnterApBpShop()
        {
            ShopPopup shopPopup = (ShopPopup)PopupBase.GetPopup(PopupUINo.ShopPopup);
            shopPopup.OpenPopup(ShopCategory.ApBp, true);
        }

        //충전소 상점
        private void EnterChargeShop()
        {
            ShopPopup shopPopup = (ShopPopup)PopupBase.GetPopup(PopupUINo.ShopPopup);
            shopPopup.OpenPopup(ShopCategory.GoldShop, true);
        }

        //보상 팝업 여는 함수(재활성화 버튼 때문에)
        public void ReOpenChallengeArenaRewardPopup()
        {
            ChallengeArenaRewardPopup rewardPopup = (ChallengeArenaRewardPopup)PopupBase.GetPopup(PopupUINo.ChallengeArenaRewardPopup);
            // Unlike OpenArenaRewardPopup, this opens the popup directly on the wave reward type.
            rewardPopup.OpenPopup(ChallengeArenaRewardPopup.ARENA_REWARDTYPE.WAVE, true);
            rewardPopup.SetCloseAfterFunc(DeckOn);
            DeckOff(); //정원 끄기
        }

        //정원 켜기
        public void DeckOn()
        {
            if (_deck != null)
            {
                _deck.gameObject.SetActive(true);
            }
            // The new-reward icon is checked again here because DeckOn runs when the reward and
            // team popups close.
            RefreshNewButton();
        }

        //정원 끄기
        public void DeckOff()
        {
            if (_deck != null)
            {
                _deck.gameObject.SetActive(false);
            }
        }

        //정원 재설정
        public void RefreshDeck()
        {
            if (_deck != null)
            {
                this._deck.SetCustomFormationDeck(GSingleton<StorageUser>.instance.arenaDeckInfoList);
                this._deck.RefreshDeck((int)TableDungeon.GetElemental(GSingleton<StorageUser>.instance.arenaDungeonNo) - 1);

                if (GSingleton<StorageUser>.instance.customFormationDeck.GetCreatureData(Formation.Leader) == null)
                {
                    _startButton.isEnabled = false;
                }
                else
                {
                    _startButton.isEnabled = true;
                }
            }
        }

        //새로운 보상이 있는지 없는지 검사
        public void RefreshNewButton()
        {
            if (GSingleton<NewMarkInfo>.instance.IsShowNewMark(NM_CATEGORY.CARENA_REWARD) == true)
            {
                _newRewardIcon.SetActive(true);
            }
            else
            {
                _newRewardIcon.SetActive(false);
            }
        }

        /// <summary>
        /// Lets other code reach any part by its raw index, such as the ChallengeArenaViewParts
        /// values.
        /// </summary>
        public UIButton GetButton(int partsNo)
        {
            return GetPart<UIButton>(partsNo);
        }

        /// <summary>
        /// The values are part indexes passed to GetPart. They start at 1 and count upward, so
        /// StartButton is 12 and WaitingState is 13. Inserting a member shifts every later index.
        /// </summary>
        private enum ChallengeArenaViewParts
        {
            DeckPosition = 1,
            SeasonTime,
            MapIllust,
            MapElemental,
            MapName,
            RankingButton,
            RewardButton,
            MyRankingInfo,
            TeamSettingButton,
            BuffHelpButton,
            UserBuffGroup,
            StartButton,
            WaitingState
        }

        /// <summary>
        /// Positions in the UILabel child list of the MyRankingInfo part.
        /// </summary>
        private enum MyRankingParts
        {
            UserName = 0,
            UserRank,
            Ranking,
            Score,
            Wave,
            Kill
        }

        /// <summary>
        /// Positions in each buff button's child lists: GoldCost indexes the labels and CheckIcon
        /// indexes the game objects.
        /// </summary>
        private enum BuffChildParts
        {
            GoldCost = 0,
            CheckIcon
        }

        private enum NewIcon
        {
            NewIcon = 99,
        }
    }
}
