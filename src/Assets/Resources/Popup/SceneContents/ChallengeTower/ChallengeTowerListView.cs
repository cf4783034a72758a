/*
 * Shows the challenge tower as a vertical list of floors and runs the one-tap sweep that collects
 * gold for cleared floors. OpenView asks the server for tower info, and ResponseTowerInfo stores
 * the reply in StorageUser, builds the floor list from the highest floor down, sets the labels and
 * the sweep button, and scrolls to a chosen floor. Update then moves the background at a quarter
 * of the scroll speed. The sweep runs GetSweepReward, then RequestSweepReward, then
 * StartSweepTower, then NowPositionSet, and finally two coroutines that play per-floor effects,
 * scroll to the target floor and show the gold result. _nowPosition, _maxPositionY and _isCheck
 * are shared across these steps and are first set by ResponseTowerInfo.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using creatures;
using static Util;

namespace Creatures
{
    // 도전의 탑 View
    public class ChallengeTowerListView : ListViewerBase
    {
        private const int TOWER_WIAT_COLLIDER = 112;                // 도전의 탑 리스트 콜라이더 넓이

        private UIScrollView                _uiScrollView;              //UIScrollView
        private GameObject                  _sweepBackground;           // 쓸어담기 UI 페이드인 및 아웃 구현 위함자
        private Transform                   _background;                // 스크롤 백그라운드
        private UISprite                    _spriteBackground;          // 스프라이트 백그라운드
        private UIButton                    _sweepButton;               // 소탕하기 버튼
        private UILabel                     _towerSessionLable;         // 탑 도전 갱신 시간
        private UILabel                     _towerCountLabel;           // 도전 층수 표기

        /// <summary>
        /// Scroll distance from the top of the list to the floor to show; it is stored as a
        /// positive number and negated when written to the panel clip offset.
        /// </summary>
        private float                       _nowPosition = 0.0f;        // 현재 스크롤 뷰 위치
        /// <summary>
        /// Set in ResponseTowerInfo to maxScroll plus _basePositionY; both Update and
        /// MoveProgressTowerNo measure from it.
        /// </summary>
        private float                       _maxPositionY = 0f;         // 스크롤뷰의 최대 포지션 Y값 (스크롤 포지션 - 190) 해주기
        /// <summary>
        /// Update does nothing until ResponseTowerInfo has set up positions and sets this to true.
        /// </summary>
        private bool                        _isCheck = false;           // Update 함수에서 체크를 진행해도 되는지 체크 (true면 진행)
        /// <summary>
        /// Update compares against this so the background moves only on frames where the scroll
        /// view actually moved.
        /// </summary>
        private float                       _lastScrollViewPositionY;    // 이전 스크롤의 Y 값

        /// <summary>
        /// Holds -1 until a sweep response arrives; MoveProgressTowerNo may lower it so the result
        /// popup never shows gold past the cap.
        /// </summary>
        private int                         _gainGold    = -1;          // 쓸어주기에서 얻은 골드 (RequestSweepReward 쓸어주기 요청시 골드 값)
        private int                         _serverGold  = -1;          // 서버에서 받은 골드
        private List<DungeonSimpleData>     _towerList = new List<DungeonSimpleData>();

        /// <summary>
        /// Added to a scroll distance to get the scroll view's local Y; for example, a distance of
        /// 819 gives 1009.
        /// </summary>
        private float                       _basePositionY       = 190f;// BackGround y의 기본 포지션 값
        private int                         _showCount           = 3;   // 현재 화면에 Simpleinfo37가 몇개나 보여지는가
        /// <summary>
        /// Height of one floor entry; every scroll distance in this class is a count of entries
        /// multiplied by this value.
        /// </summary>
        private float                       _simpleinfoSize      = 100;
        /// <summary>
        /// Reused by Update to avoid allocating a new vector each frame; only y is ever written, so
        /// x and z stay 0.
        /// </summary>
        private Vector3                     _tempVector3 = Vector3.zero;// 쓰레기 Vector3
        //--------------------------------------------------------------------
        //  ▶ Enum.
        //--------------------------------------------------------------------
        enum Parts
        {
            /// <summary>
            /// Index passed to GetPart; the order of the values must match the parts the base class
            /// resolves.
            /// </summary>
            SweepBackground = 0,                    // 쓸어주기 배경
            Background,                             // 백그라운드
            SweepTransform,                         // 쓸어주기 관련 트렌스 폼
        }

        enum SweepParts
        {
            /// <summary>
            /// Values match the child indexes that OnInitialize reads from the sweep transform,
            /// which is why 1 is skipped.
            /// </summary>
            SweepButton = 0,                        // 소탕하기 버튼
            TowerSession = 2,                       // 탑 도전 갱신시기
            TowerCount = 3,                         // 탑 도전 층수 표기
        }

        //--------------------------------------------------------------------
        //  ▶ Initialize.
        //--------------------------------------------------------------------
        public override void OnInitialize()
        {
            base.OnInitialize();
            isListAnimation = false;
            _uiScrollView = _simpleViewParent.GetComponent<UIScrollView>(); // UIScrollView를 가져옵니다.
            // Scrolling stops once it reaches the lowest position.
            _uiScrollView.BottomStop = true;                                // 스크롤 뷰 최소 포좌션에 도달하면 멈추게 합니다.

            _sweepBackground = GetPart<GameObject>(Parts.SweepBackground);
            _background = GetPart<Transform>(Parts.Background).transform.GetChild(0).transform;
            _spriteBackground = UI.GetUIChildList<UISprite>(_background.gameObject)[0];
            // Makes the background grow with the number of tower floors; for example, 30 floors
            // gives 30 * 15 + 1000 = 1450.
            _spriteBackground.height = TableRegion.GetDungeonCount(TableInitData.GetStartChallengeTowerRegionNo(1)) * 15 + 1000;

            Transform sweepTransform = GetPart<Transform>(Parts.SweepTransform);
            _sweepButton = UI.GetUIChildList<UIButton>(sweepTransform.gameObject)[0];
            // Indexes 2 and 3 come from the order of labels under the sweep transform and line up
            // with SweepParts.
            _towerSessionLable = UI.GetUIChildList<UILabel>(sweepTransform.gameObject)[2];
            _towerCountLabel = UI.GetUIChildList<UILabel>(sweepTransform.gameObject)[3];

            // For this service nation only, the label is forced to shrink into a fixed rect so a
            // longer localized text still fits.
            if (CreaturesConfig.serviceNation == ServiceNations.GODLIKE)
            {
                UILabel towerSessionLabel = _towerCountLabel.transform.FindChild("Label_TowerSession").GetComponent<UILabel>();

                towerSessionLabel.overflowMethod = UILabel.Overflow.ShrinkContent;
                towerSessionLabel.SetRect(0f, 0f, 130f, 18f);
                towerSessionLabel.transform.localPosition = new Vector3(-217, 0, 0);
            }
        }

        //--------------------------------------------------------------------
        //  ▶ OpenView.
        //--------------------------------------------------------------------
        public override void OpenView()
        {
            // Cleared before base.OpenView runs so the base class keeps the current list while the
            // server reply is awaited.
            isListClear = false;
            base.OpenView();
            creatures.Request msg = new creatures.Request();
            // The reply arrives asynchronously in ResponseTowerInfo, which does all the list and
            // scroll setup.
            NetSingleton<GameNetHandler_Clone>.instance.Send(C2S_Command.GET_CHALLENGE_TOWER_INFO, msg, ResponseTowerInfo);
        }

        //--------------------------------------------------------------------
        // 서버로부터 도전의 탑 정보를 가져옵니다.
        //--------------------------------------------------------------------
        private void ResponseTowerInfo(creatures.Response msg)
        {												// 진행중인 층
            GSingleton<StorageUser>.instance.progressTowerNo = msg.challenge_tower_progress_index;
																					    // 금일 도전 횟수
            GSingleton<StorageUser>.instance.towerEnterCount = msg.challenge_tower_enter_count;
                                                                                        // 소탕하기 횟수
            GSingleton<StorageUser>.instance.sweepTowerCount = msg.challenge_tower_sweep_count;
				        													                // 구매한 추가 도전횟수
            GSingleton<StorageUser>.instance.towerEnterBuyCount = msg.challenge_tower_enter_count_buy_count;
                                                                                        // 리셋시간
            GSingleton<StorageUser>.instance.towerResetTime = msg.challenge_tower_reward_reset_time;
                                                                                        // 아직 수령하지 않은 보상
            GSingleton<StorageUser>.instance.towerRewardIndex = msg.challenge_tower_reward_id;

            // The list is rebuilt from the reply rather than merged, so floors the server no
            // longer reports disappear.
            GSingleton<StorageUser>.instance.enterTowerInfoList.Clear();                // 진입했었던 층수의 정보 초기화
            // 층 진입 정보 가져오기
            for (int i = 0; i < msg.challenge_tower_info_list.Count; i++)
            {
                //유저가 진입한적이 있던 층으로 서버에서 최고 기록을 보내주므로
                //유저가 DB에 기록이 남아있지 않아 등록할 필요가 없음.
                GSingleton<StorageUser>.instance.enterTowerInfoList.Add(msg.challenge_tower_info_list[i]);
            }

            // Daily try limit is the base count plus the VIP bonus; the same sum is computed again
            // below for the count label.
            int maxCount = TableInitData.GetChTwTryCount(1) + TableVipBenefit.GetVipChTwCountAdd(GSingleton<StorageUser>.instance.vipLevel);

            // The new-mark is turned off only when all tries are used and the sweep has also been
            // used; any other case turns it on.
            if (maxCount <= GSingleton<StorageUser>.instance.towerEnterCount && GSingleton<StorageUser>.instance.sweepTowerCount != 0 )
            {
                GSingleton<NewMarkInfo>.instance.SetActiveEvent(NM_CATEGORY.CTOWER_NOTICE, false);
            }
            else
            {
                GSingleton<NewMarkInfo>.instance.SetActiveEvent(NM_CATEGORY.CTOWER_NOTICE, true);
            }

            RegionSimpleData regionSimpleData = new RegionSimpleData(TableInitData.GetStartChallengeTowerRegionNo(1));
            _towerList.Clear();
            int dungeonNo = regionSimpleData.regionData.startDungeonNo; //도전의 탑 1층의 시작 번호

            int cleared = 0;

            // Walks the floor chain from floor 1 through the linked dungeon numbers and stops
            // early on a negative number, which ends the chain.
            for (int i = 0; i < regionSimpleData.regionData.dungeonCount; i++)
            {
                if (0 > dungeonNo)
                {
                    break;
                }

                DungeonSimpleData dungeonSimpleData = new DungeonSimpleData(dungeonNo);

                // Compares dungeon numbers, so floors numbered above the progress floor count as
                // locked and those below count as cleared.
                if(dungeonSimpleData.dungeonData.no == GSingleton<StorageUser>.instance.progressTowerNo)
                {
                    dungeonSimpleData.state = DungeonState.New;
                }
                else if(dungeonSimpleData.dungeonData.no > GSingleton<StorageUser>.instance.progressTowerNo)
                {
                    dungeonSimpleData.state = DungeonState.Lock;
                }
                else
                {
                    dungeonSimpleData.state = DungeonState.Cleared;
                    cleared += 1;
                }
                //도전의 탑은 층이 높은순으로 나열되므로 리스트에서 순서를 맞추기위해 맨 앞에 래퍼런스를 넣는다.
                _towerList.Insert(0, dungeonSimpleData);

                dungeonNo = TableDungeon.GetLinkedDungeonNo(dungeonNo);
            }
            // Adds one more entry at the top for the dungeon linked after the highest built floor.
            DungeonSimpleData simpleData = new DungeonSimpleData(_towerList[0].dungeonData.linkedDungeonNo);
            _towerList.Insert(0, simpleData);
            SetDataListWithRefresh(ResponsePacketType.ChallengeTowerSimpleInfo, _towerList);
            SetSimpleInfoFunc(OpenTowerView);
			_sweepButton.onClick.Clear();
            // onClick is cleared first so repeated tower-info replies do not stack several
            // GetSweepReward handlers.
            EventDelegate.Add(_sweepButton.onClick, GetSweepReward);
            if (GSingleton<StorageUser>.instance.towerResetTime >= 0)
            {
                // towerResetTime is in seconds and TimeSpan.Days truncates, so 200000 seconds
                // shows 2 days.
                _towerSessionLable.text = Util.Localize.GetLocalizeText("ChTw_ChangeDate",(System.DateTime.Now.AddSeconds(GSingleton<StorageUser>.instance.towerResetTime) - System.DateTime.Now).Days);
            }
            else
            {
                _towerSessionLable.text = Localization.Get("ChTw_NoChangePlan");
            }
			
			// "현재 도전 가능 횟수 (오늘 도전 가능한 횟수) / (오늘 도전 가능한 횟수+구입횟수)

			int value = TableInitData.GetChTwTryCount(1) + TableVipBenefit.GetVipChTwCountAdd(GSingleton<StorageUser>.instance.vipLevel);
            // Shows the remaining tries over the daily limit; for example, a limit of 5 with 2
            // entries shows 3 / 5.
            _towerCountLabel.text = Util.Localize.GetLocalizeText("ChTw_NowTryCount", value - GSingleton<StorageUser>.instance.towerEnterCount, value);

            // The sweep button is enabled only when at least one floor is cleared and the sweep
            // has not yet been used.
            if(0 < cleared)
            {
                if(GSingleton<StorageUser>.instance.sweepTowerCount == 0)
                {
                    _sweepButton.isEnabled = true;
                }
                else
                {
                    _sweepButton.isEnabled = false;
                }
            }
            else
            {
                _sweepButton.isEnabled = false;
            }

            int simpleIdx = 0;
            int saveFloorNo = -1;

            //마지막 도전한 층이 없으면서 수령한 보상도 없을때
            if (GSingleton<StorageDungeon>.instance.lastPlayChallengeTowerNo == -1)
            {
                saveFloorNo = GSingleton<StorageUser>.instance.progressTowerNo;
            }
            else
            {
                saveFloorNo = GSingleton<StorageDungeon>.instance.lastPlayChallengeTowerNo;
            }

            bool check = false;

            // A remembered floor that is now locked is treated like having none, and the first New
            // floor from the top is used instead.
            if (saveFloorNo != -1)
            {
                for (int i = 0; i < _towerList.Count; i++)
                {
                    if (saveFloorNo == _towerList[i].dungeonData.no && _towerList[i].state == DungeonState.Lock)
                    {
                        check = true;
                        break;
                    }
                }
            }

            if (saveFloorNo == -1 || check ==true)
            {
                for (int i = 0; i < _towerList.Count; i++)
                {
                   if(_towerList[i].state == DungeonState.New)
                   {
                       saveFloorNo = _towerList[i].dungeonData.no;
                       break;
                   }
                }
            }

            // With no floor found, the index equals the list size, which scrolls as far down as
            // the clamp allows.
            if (saveFloorNo == -1)
            {
                simpleIdx = _towerList.Count;
            }
            else
            {
                for (int i = 0; i < _towerList.Count; i++)
                {
                    if(saveFloorNo == _towerList[i].dungeonData.no)
                    {
                        // Uses i + 1, so the scroll distance is measured to the bottom edge of the
                        // chosen entry; if the floor is not in the list, the index stays 0.
                        simpleIdx = i + 1;
                        break;
                    }
                }
            }


            // Worked example with 31 entries and simpleIdx 11: 1100 - 300 = 800, and maxScroll =
            // (31 - 5) * 100 = 2600.
            _nowPosition = ((simpleIdx * _simpleinfoSize) - (_simpleinfoSize * _showCount));

            float maxScroll = (_towerList.Count - 5) * _simpleinfoSize;





            // Clamps to the last full screen; a result of 200 or less, including negative values,
            // snaps to the top.
            if (_nowPosition > maxScroll)
            {
                _nowPosition = maxScroll;
            }
            else if (_nowPosition <= (_simpleinfoSize * (_showCount - 1)))
            {
                _nowPosition = 0;
            }

            // Continuing the example, 800 becomes 819 and _maxPositionY becomes 2790.
            _nowPosition += 19;

            _maxPositionY = maxScroll + _basePositionY;

            // Clip offset and local position must move together in opposite directions, or the
            // panel content would shift relative to its clip area.
            _uiScrollView.GetComponent<UIPanel>().clipOffset = new Vector2(0, _nowPosition * -1.0f );
            _uiScrollView.transform.localPosition = new Vector3(0, Mathf.Abs(_nowPosition + _basePositionY), 0.0f);
            // Continuing the example, the background Y is -((2790 - 1009) * 0.25) = -445.25, the
            // same formula Update uses.
            _background.localPosition = new Vector3(0.0f, -((_maxPositionY - _uiScrollView.transform.localPosition.y) * 0.25f), 0.0f);
            _lastScrollViewPositionY = _uiScrollView.gameObject.transform.localPosition.y;
            // Update starts tracking only after the scroll view and background are in place.
            _isCheck = true;

            MonoSingleton<TutorialHandler>.instance.CheckRunTutorial(ViewNo.ChallengeTowerListView);

        }

        //--------------------------------------------------------------------
        //  뷰 닫기.
        //--------------------------------------------------------------------
        public override void CloseView()
        {
            base.CloseView();
            // Zeroing the momentum keeps leftover drag motion from carrying over when the view
            // opens again.
            _uiScrollView.currentMomentum = Vector3.zero;
        }

        //--------------------------------------------------------------------
        //  ▶ Update.
        //--------------------------------------------------------------------
        void Update()
        {
            #region 스크롤 뷰를 바탕화면만 움직이기 위한 함수
            if (_isCheck) 
            {
                // Background Y is a quarter of the scroll view's offset from _maxPositionY, which
                // gives the slower parallax motion.
                if (_lastScrollViewPositionY != _uiScrollView.gameObject.transform.localPosition.y)
                {
                    float tempPosY = _uiScrollView.gameObject.transform.localPosition.y - _maxPositionY;
                    tempPosY *= 0.25f;
                    _tempVector3.y = tempPosY;
                    _background.localPosition = _tempVector3;
                    _lastScrollViewPositionY = _uiScrollView.gameObject.transform.localPosition.y;
                }
            }
            #endregion
        }

        //--------------------------------------------------------------------
        // 쓸어담기 UI 작동시키기 위한 함수
        //--------------------------------------------------------------------
        //  쓸어 담기 버튼을 눌렀을 때
        void GetSweepReward()
        {
            // If the sweep has already been used, a caution popup is shown; if gold is exactly at
            // the cap, a popup with no confirm action is shown; otherwise confirming sends the
            // sweep request.
            if (GSingleton<StorageUser>.instance.sweepTowerCount > 0)
            {
                GlobalSystemPopup.OpenPopup(true);
                GlobalSystemPopup.SetPopup("Title_Caution", "Cont_NotEnoughTryCount", true);
                GlobalSystemPopup.SetConfirmationFunc(EnterCreatureInven);
            }
            else if(TableInitData.GetUserGoldMaxLimit(1) == GSingleton<StorageUser>.instance.gold)
            {
                GlobalSystemPopup.OpenPopup(true);
                GlobalSystemPopup.SetPopup("Title_OverInven", "Cont_CantUseSweepTower", false);
            }
            else
            {
                GlobalSystemPopup.OpenPopup(true);
                GlobalSystemPopup.SetPopup("Title_GoldCollect", "Cont_GoldCollect", true);
                GlobalSystemPopup.SetConfirmationFunc(RequestSweepReward);
            }
        }

        //--------------------------------------------------------------------
        // 쓸어 담기 서버에 요청 보내기
        //--------------------------------------------------------------------
        void RequestSweepReward()
        {
            // Removing the click handler stops a second sweep while this one is running; only the
            // next ResponseTowerInfo adds it back.
            _sweepButton.onClick.Clear();
            creatures.Request msg = new creatures.Request();
            msg.serial = 1;
            // StartSweepTower handles the reply and starts the animation chain.
            SendGameServer(C2S_Command.SWEEP_CHALLENGE_TOWER, msg, StartSweepTower, false);
        }

        //--------------------------------------------------------------------
        // 제일 첫빠따 
        //--------------------------------------------------------------------
        void StartSweepTower(creatures.Response msg)
        {
            _gainGold = msg.sweep_dungeon_result.gain_gold;
            _serverGold = msg.server_gold;

            // Guild experience is copied only when the user belongs to a guild, meaning guildId is
            // positive.
            if (0 < GSingleton<StorageUser>.instance.guildId)
                GSingleton<StorageUser>.instance.guildData.guildExp = msg.server_guild_exp;

            // Back is blocked and the button hidden until MoveProgressTowerNo finishes and
            // restores them.
            _backController.isNotBackKey = true;
            _sweepButton.gameObject.SetActive(false);
            _sweepBackground.GetComponent<UIPanel>().alpha = 1.0f;
            // The sweep overlay starts fully visible and fades to transparent over 0.3 seconds.
            TweenAlpha.Begin(_sweepBackground, 0.3f, 0.0f);
            if (null != _uiScrollView.GetComponent<SpringPanel>()) 
            {
                // The spring panel is disabled so it does not pull the scroll view back while the
                // coroutines move it by hand.
                _uiScrollView.GetComponent<SpringPanel>().enabled = false;
            }
            _uiScrollView.currentMomentum = Vector3.zero;
            NowPositionSet();
        }

        //--------------------------------------------------------------------
        // 마지막 층으로 밀기 위한 설정
        //--------------------------------------------------------------------
        void NowPositionSet()
        {
            // Jumps first to the bottom of the list, where floor 1 sits, so the animation can
            // scroll upward from there.
            float maxScroll = (_towerList.Count - 5) * _simpleinfoSize;
            maxScroll += 19;
            _uiScrollView.transform.localPosition = new Vector3(0, Mathf.Abs(maxScroll + _basePositionY), 0.0f);
            _uiScrollView.GetComponent<UIPanel>().clipOffset = new Vector2(0, maxScroll * -1.0f);

            int simpleIdx = 0;

            if (GSingleton<StorageUser>.instance.progressTowerNo == -1)
            {
                simpleIdx = _towerList.Count;
            }
            else
            {
                for (int i = 0; i < _towerList.Count; i++)
                {
                    if (GSingleton<StorageUser>.instance.progressTowerNo == _towerList[i].dungeonData.no)
                    {
                        // Uses i + 2, one entry more than OpenView uses, so the target position
                        // sits one entry lower than after a normal open.
                        simpleIdx = i + 2;
                        break;
                    }
                }
            }



            // Same clamping as in ResponseTowerInfo; this overwrites _nowPosition, which becomes
            // MoveProgressTowerNo's stopping point.
            _nowPosition = ((simpleIdx * _simpleinfoSize) - (_simpleinfoSize * _showCount));

            float maxScroll2 = (_towerList.Count - 5) * _simpleinfoSize;

            if (_nowPosition > maxScroll2)
            {
                _nowPosition = maxScroll2;
            }
            else if (_nowPosition <= (_simpleinfoSize * (_showCount - 1)))
            {
                _nowPosition = 0;
            }

            _nowPosition += 19;
            // Unity cannot start a coroutine on an inactive object, so the effect is skipped when
            // the view is closed.
            if (isActiveAndEnabled)
            {
                StartCoroutine("FirstSweepEffect");
            }
        }

        //--------------------------------------------------------------------
        // 소탕한 층마다 연출을 보여줍니다.
        //--------------------------------------------------------------------
        IEnumerator FirstSweepEffect()
        {
            yield return new WaitForSeconds(0.2f);

            float testY = _uiScrollView.GetComponent<UIPanel>().clipOffset.y;
            // Starts at the last entry, which is floor 1, and steps toward the top, wrapping to
            // the end after index 0.
            int simpleInfoIndex = _simpleInfoList.Count - 1;
            int floorIndex = 0;
            _isCheck = true;
            int targetFloor = TableDungeon.GetLinkedDungeonNo(GSingleton<StorageUser>.instance.progressTowerNo);

            // Number of floors to animate: the whole region when the progress floor has no next
            // link, or else the progress floor's name read as a number.
            if (TableDungeon.GetLinkedDungeonNo(GSingleton<StorageUser>.instance.progressTowerNo) == -1)
            {                            
                targetFloor = TableRegion.GetDungeonCount(TableInitData.GetStartChallengeTowerRegionNo(1));
            }
            else
            {
                targetFloor = UI.ToInt(TableDungeon.GetDungeonName(GSingleton<StorageUser>.instance.progressTowerNo));
            }

            // At most 7 floors are animated; below that, one is subtracted. For example, a name of
            // "5" gives 4 floors and "12" gives 7.
            if (targetFloor > 7)
            {
                targetFloor = 7;
            }
            else
            {
                targetFloor--;
            }

            while(floorIndex < targetFloor)
            {
                // Shows an effect only when the entry's floor equals the next expected floor, so
                // the effects play in order 1, 2, 3 and so on, one every 0.1 seconds.
                if (((ChallengeTowerSimpleInfo)_simpleInfoList[simpleInfoIndex]).GetFloorInt() == (floorIndex + 1))
                {
                    ((ChallengeTowerSimpleInfo)_simpleInfoList[simpleInfoIndex]).ShowTestEffect();
                    floorIndex++;
                }
                if ((simpleInfoIndex - 1) == -1)
                {
                    simpleInfoIndex = _simpleInfoList.Count - 1;
                }
                else
                {
                    simpleInfoIndex--;
                }
                // The scroll is started when this check finds floorIndex at 1, so scrolling runs
                // alongside the remaining floor effects.
                if (floorIndex == 1)
                {
                    StartCoroutine("MoveProgressTowerNo");
                }
                yield return new WaitForSeconds(0.1f);
            }
        }

        IEnumerator MoveProgressTowerNo()
        {
            // Starts from the bottom offset set by NowPositionSet, which is negative, and moves
            // toward -_nowPosition.
            float testY = _uiScrollView.GetComponent<UIPanel>().clipOffset.y;
            int testValue = 2;
            int simpleInfoIndex = _simpleInfoList.Count - 1;
            _isCheck = true;

            int targetY =0;
            int floorInt =0;


            while (testY < -_nowPosition)
            {
                //현재 목표로 옮겨야하는 층으로 갈 동안에 층이 변경됨을 알려줘서
                //UI에 보여주도록 변경한다.

                //스크롤뷰를 이동시킨다
                _uiScrollView.GetComponent<UIPanel>().clipOffset = new Vector2(0, testY);
                // Moves the clip offset and the local position together, as OpenView does, so the
                // content stays aligned while it scrolls.
                _uiScrollView.transform.localPosition = new Vector3(0, Mathf.Abs(Mathf.Abs(testY) + _basePositionY), 0.0f);
                //현재 보이는 층이무슨 층인지에 대한 로직
                targetY = (int)((System.Math.Abs(_maxPositionY) - System.Math.Abs(testY) +200) / 100);

                if (((ChallengeTowerSimpleInfo)_simpleInfoList[simpleInfoIndex]).GetFloorInt() == targetY)
                {
                    floorInt =((ChallengeTowerSimpleInfo)_simpleInfoList[simpleInfoIndex]).GetFloorInt() - 1;
                    ((ChallengeTowerSimpleInfo)_simpleInfoList[simpleInfoIndex]).ShowTestEffect();
                    // After a floor's effect plays, the next entry up becomes the next candidate,
                    // with the same wrap to the end of the list.
                    if ((simpleInfoIndex - 1) == -1)
                    {
                        simpleInfoIndex = _simpleInfoList.Count - 1;
                    }
                    else
                    {
                        simpleInfoIndex--;
                    }
                }

                // The step grows by 1 each frame, so the scroll speeds up: 2, then 3, then 4, and
                // so on, every 0.02 seconds.
                testY += testValue;
                testValue+=1;
                yield return new WaitForSeconds(0.02f);
            }
            //목표 층에 도달했으면

            _uiScrollView.GetComponent<UIPanel>().clipOffset = new Vector2(0, _nowPosition * -1.0f);
            // Snaps to the exact target, because the last step usually overshoots it.
            _uiScrollView.transform.localPosition = new Vector3(0, Mathf.Abs(_nowPosition + _basePositionY), 0.0f);
            #region 쓸어담기 향상 된 골드 결과창
            yield return new WaitForSeconds(0.5f);
            _backController.isNotBackKey = false;
            // The button is shown again but stays disabled, since the sweep has now been used.
            _sweepButton.gameObject.SetActive(true);
            _sweepButton.isEnabled = false;
            //_gainGold 는 회득 골드
            //_serverGold 서버가 지정해준 유저 골드
            //스토리지 서버골드는 유저 골드
            if (TableInitData.GetUserGoldMaxLimit(1) <= GSingleton<StorageUser>.instance.gold + _gainGold)
            {
                _gainGold = TableInitData.GetUserGoldMaxLimit(1) - UI.ToInt(GSingleton<StorageUser>.instance.gold);
            }
            PortraitPopup portraitPopup = (PortraitPopup)PopupBase.GetPopup(PopupUINo.PortraitSmallPopup);
            portraitPopup.OpenPopup(true);
            portraitPopup.SetPopupLabel("Title_GoldCollectDone", "Cont_GoldCollectDone", string.Empty, false);
            portraitPopup.SetSlotFromSprite(ItemType.Gold, _gainGold);
            portraitPopup.RefreshPortrait(1);

            // The stored gold is replaced with the server's value rather than adding the gain, and
            // only after the popup has used the old value.
            GSingleton<StorageUser>.instance.gold = _serverGold;
            _topUserInfo.RefreshData(ItemType.Gold);

            #endregion
        }

        #region 기타 쓸데 없는것들

        // 다시 도전하기 버튼을 눌렀을 때
        public void AgainTower()
        {
            // Requests friend rankings for the dungeon stored as current in StorageDungeon; the
            // reply opens the tower view the same way as GetRankingList.
            creatures.Request msg = new creatures.Request();
            msg.get_challenge_tower_friend_info = new creatures.Request.GetChallengeTowerFriendInfo();
            msg.get_challenge_tower_friend_info.dungeon_id = GSingleton<StorageDungeon>.instance.currentDungeonNo;
            SendGameServer(C2S_Command.GET_CHALLENGE_TOWER_FRIEND_INFO, msg, ResponseTowerRankingList, false);
        }

        //--------------------------------------------------------------------
        // 도전하기 버튼을 눌렀을 때
        //--------------------------------------------------------------------
        void GetRankingList()
        {
            // Reads the floor from whichever list entry was last selected, so it must only be
            // called from an entry's click.
            DungeonSimpleData dungeonSimpleData = (DungeonSimpleData)SimpleInfoBase.current.infoData;

            creatures.Request msg = new creatures.Request();
            msg.get_challenge_tower_friend_info = new creatures.Request.GetChallengeTowerFriendInfo();
            msg.get_challenge_tower_friend_info.dungeon_id = dungeonSimpleData.dungeonNo;
            SendGameServer(C2S_Command.GET_CHALLENGE_TOWER_FRIEND_INFO, msg, ResponseTowerRankingList, false);
        }

        //--------------------------------------------------------------------
        // 서버로부터 도전의 탑 친구랭킹 가져오기
        //--------------------------------------------------------------------
        void ResponseTowerRankingList(creatures.Response msg)
        {
            // The detail view is opened before it receives the friend data.
            ChallengeTowerView challengeTowerView = (ChallengeTowerView)ContentsViewBase.GetView(ViewNo.ChallengeTowerView);
            challengeTowerView.OpenView();
            challengeTowerView.SetFriend(msg);
        }

        /// <summary>
        /// Registered in ResponseTowerInfo as the click handler for each floor entry.
        /// </summary>
        void OpenTowerView()
        {
            DungeonSimpleData dungeonSimpleData = (DungeonSimpleData)SimpleInfoBase.current.infoData;
            // Entries with no next dungeon linked do nothing when tapped.
            if (dungeonSimpleData.dungeonData.linkedDungeonNo == -1)
                return;
            if (dungeonSimpleData.state != DungeonState.Lock)
            {
                GetRankingList();
            }
            else
            {
                GlobalSystemPopup.OpenPopup(true);
                GlobalSystemPopup.SetPopup("Title_Caution", "kCannotEnterFloor", false);
            }
        }
        #endregion

        //--------------------------------------------------------------------
        // Public Get Func.
        //--------------------------------------------------------------------
        public float nowPosition
        {
            get { return _nowPosition; }
        }

        public float basePositionY
        {
            get { return _basePositionY; }
        }

        //--------------------------------------------------------------------
        // SimpleInfo를 반환합니다.
        //--------------------------------------------------------------------
        public ChallengeTowerSimpleInfo GetChTowerFloorTransform(int floor)
        {
            ChallengeTowerSimpleInfo challengeTowerSimpleInfo = null;
            Transform b = null;
            // Returns the first entry whose floor number matches, searching in list order from the
            // highest floor down.
            for (int i = 0; i < _simpleInfoList.Count; i++ )
            {
                challengeTowerSimpleInfo = (ChallengeTowerSimpleInfo)_simpleInfoList[i];
                if(challengeTowerSimpleInfo.GetFloorInt() == floor)
                {
                    b = challengeTowerSimpleInfo.gameObject.transform;
                    break;
                }
            }
            return challengeTowerSimpleInfo;
        }

        //--------------------------------------------------------------------
        // 도전의 탑 SweepButton (소탕하기) 버튼을 반환합니다.
        //--------------------------------------------------------------------
        public UIButton GetChTowerSweepButton()
        {
            if (_sweepButton != null)
            {
                return _sweepButton;
            }
            return null;
        }
    }
}
