/*
 * Runs the PvP screen shown before a match, where the player waits with their current deck and
 * presses ready. OpenView sets up the screen. If repetition battle is on, it goes straight to
 * ready; otherwise it starts UpdateLimitTimer, which presses ready automatically when the
 * countdown reaches the table's limit. The ready path sends a READY request to the arena server
 * with one check entry per filled formation slot. The server's START_ARENA_GAME notification,
 * received through the delegate registered in OnEnable, opens the coin popup, and closing that
 * popup fades to black and loads the Dungeon scene. The shared _isClickReadyButton flag makes
 * ready happen at most once and stops the timer loop.
 */
namespace Creatures
{
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;

    public class PvpSelectDeckView : ContentsViewBase
    {
        private UISprite _enemyBackground;
        private CreatureDeck _myDeckViewPage;
        private Transform _myDeckViewTrs;
        private UISprite _limitTimeProgress;
        private UILabel _limitTimeLabel;

        private UILabel _mapName;
        private UISprite _mapImage;
        private UIButton _readyButton;
        private GameObject _holdCollider;
        private UILabel _mapInfo;

        private PvpEnemySimpleInfo _pvpEnemySimpleInfo;
        public PvpEnemySimpleInfo pvpEnemySimpleInfo { get { return _pvpEnemySimpleInfo; } }

        /// <summary>
        /// Countdown state: _startTime is the Time.time when counting began, _limitTime is the
        /// total seconds, and _processTime is the last whole second drawn, so the UI only changes
        /// once per second.
        /// </summary>
        private float _startTime;
        private float _limitTime;
        private float _processTime;
        // 준비 완료 버튼 클릭
        private bool _isClickReadyButton;

        #region mono

        public enum Parts
        {
            EnemyDeckBackground = 0,
            MyDeckViewPage = 3,
            MyLeaderSkillLabel = 5,
            // 타임리밋
            LimitTimeProgress = 7,
            LimitTimeLabel = 8,
            // 배틀시작 버튼 누르기 전 상태
            MapName = 9,
            MapImage = 10,
            ReadyButton = 11,
            // 배틀시작 버튼 누르고 상태
            EnemyLadder = 12,
            HoldCollider = 13,
            EnemyState = 15,
            MapInfo = 16,
        };

        /// <summary>
        /// Caches each part by its Parts index and wires the ready button, whose handler is also
        /// called directly by the timer and by repetition mode.
        /// </summary>
        public override void OnInitialize()
        {
            _enemyBackground = GetPart<UISprite>(Parts.EnemyDeckBackground);
            _myDeckViewTrs = GetPart<Transform>(Parts.MyDeckViewPage);
            _limitTimeProgress = GetPart<UISprite>(Parts.LimitTimeProgress);
            _limitTimeLabel = GetPart<UILabel>(Parts.LimitTimeLabel);
            _mapName = GetPart<UILabel>(Parts.MapName);
            _mapImage = GetPart<UISprite>(Parts.MapImage);
            _readyButton = GetPart<UIButton>(Parts.ReadyButton);
            _holdCollider = GetPart<GameObject>(Parts.HoldCollider);
            _pvpEnemySimpleInfo = GetPart<PvpEnemySimpleInfo>(Parts.EnemyLadder);
            _mapInfo = GetPart<UILabel>(Parts.MapInfo);

            EventDelegate.Add(_readyButton.onClick, new EventDelegate.Callback(OnClickReadyButton));
        }

        public override void CloseView()
        {
            base.CloseView();
        }

        #endregion

        public override void OpenView()
        {
            base.OpenView();

            // Popups and chat are closed first so nothing covers the deck screen while waiting for
            // a match.
            if (PopupBase.isOpenPopup) PopupBase.CloseAllPopup();
            if (_chatView.isOpen) _chatView.CloseChat();

            // The back key stays disabled until GoToDungeonCoroutine clears the flag just before
            // the scene change.
            _backController.isNotBackKey = true;
            MonoSingleton<TutorialHandler>.instance.SetActiveBackCollider(false);

            #region 배경 이미지
            // The random number picks one of the numbered deck backgrounds, padded to two digits;
            // for example, 3 becomes "img_deck_03".
            int rand = Util.RANDOM.GetRandom(1, 5);
            _enemyBackground.spriteName = string.Format("img_deck_{0:D2}", rand);
            #endregion

            // 초기화
            _holdCollider.SetActive(false);

            // The deck page is attached under the MyDeckViewPage transform, and its panel depth is
            // forced to 102 so it draws at a fixed layer.
            _myDeckViewPage = (CreatureDeck)AddAttachUI(AttachUINo.CreatureDeck, _myDeckViewTrs);
            _myDeckViewPage.GetComponent<UIPanel>().depth = 102;

            _mapName.text = TableDungeon.GetDungeonName(GSingleton<StorageDungeon>.instance.currentDungeonNo);
            _mapImage.spriteName = TableDungeon.GetFieldIllustImg(GSingleton<StorageDungeon>.instance.currentDungeonNo);
            _mapInfo.text = TableDungeon.GetDungeonDescription(GSingleton<StorageDungeon>.instance.currentDungeonNo);

            // In repetition battle the auto-loop popup is opened in PvP mode and ready is sent
            // immediately, so no countdown coroutine runs.
            if (GSingleton<StorageUser>.instance.IsRepetitionBattle)
            {
                var popup = (PopupBase.GetPopup(PopupUINo.AutoLoopSystemPopup) as AutoLoopSystemPopup);

                popup.OpenAutoLoopSystemPopup(true, AutoLoopMode.PvP);

                OnClickReadyButton();
            }
            else
            {
                StartCoroutine(UpdateLimitTimer());
            }
        }

        void OnClickReadyButton()
        {
            // Guards against a second ready from the button, the timer or repetition mode; the
            // flag is never cleared in this class.
            if (_isClickReadyButton) return;

            _readyButton.isEnabled = false;
            _readyButton.GetComponentInChildren<UILabel>().text = Localization.Get("WaitingBattle");
            _holdCollider.SetActive(true);
            _isClickReadyButton = true;

            // A friend match sets the return view to None and consumes the one-shot friend flag;
            // any other match returns to the PVP view.
            if (SearchPopup.isFriendMatch)
            {
                GSingleton<StorageDungeon>.instance.lastViewNo = ViewNo.None;
                SearchPopup.isFriendMatch = false;
            }
            else
            {
                GSingleton<StorageDungeon>.instance.lastViewNo = ViewNo.PVP;
            }

            // Send Ready()
            SendReady();
        }

        void SendReady()
        {
            creatures.Request req = new creatures.Request();
            req.serial = 1;

            //hacking check send data
            if(req.read_data == null)
                req.read_data = new List<creatures.Request.ReadData>();
            FormationDeck formationDeck = FormationDeck.current;
            CreatureData cData = null;
            // Walks every formation slot from Leader up to MaxCount, skips empty slots, and adds
            // one check entry per filled slot, built with the flag true.
            for (Formation i = Formation.Leader; i < Formation.MaxCount; ++i)
            {
                cData = formationDeck.GetCreatureData(i);
                if (cData == null)
                {
                    continue;
                }
                creatures.Request.ReadData checkData = new creatures.Request.ReadData();
                Util.GameContents.SetHackingCheckData(cData, checkData, true);
                req.read_data.Add(checkData);
            }

            SendArenaServer(creatures.C2S_Command.READY, req, ResponseReady, false);
        }

        void ResponseReady(creatures.Response msg)
        {
            // Only error code 700 is handled. It shows the warning popup, and its confirm button
            // logs out on the PG or MJ platform or restarts the game elsewhere; any other response
            // is ignored here.
            if (msg.error_code == 700)
            {
                GlobalSystemPopup.OpenPopup(true);
                GlobalSystemPopup.SetPopup("Title_DetectHackWarning", "Cont_PlayPvPHack", false);
                if (CreaturesConfig.MarketPlatform == MarketPlatform.PG)
                    GlobalSystemPopup.SetConfirmationFunc(YcAccount.YcLogout);
                else if (CreaturesConfig.MarketPlatform == MarketPlatform.MJ)
                    GlobalSystemPopup.SetConfirmationFunc(MJAccount.MJLogout);
                else
                    GlobalSystemPopup.SetConfirmationFunc(NetSingleton<ArenaNetHandler_Clone>.instance.ReStartGame);
            }
        }

        private void ResponseChangeDeck(creatures.Response msg)
        {
        }

        #region notify

        /// <summary>
        /// The notify delegate exists only while the view is enabled, so arena notifications reach
        /// OnNotifyDelegate only during that time.
        /// </summary>
        public void OnEnable()
        {
            // 넷릴리에 덱정보 변경이 왔는지 확인
            NetSingleton<ArenaNetHandler_Clone>.instance.SetNotifyDelegate(OnNotifyDelegate);
        }

        public void OnDisable()
        {
            NetSingleton<ArenaNetHandler_Clone>.instance.ResetNotifyDelegate();
        }

        #endregion

        #region 리미트 타임

        /// <summary>
        /// Waits one second, then polls every 0.05 s until ready is pressed. With a 30 s limit, at
        /// 12.4 s elapsed the whole-second value is 12, so the fill becomes 18/30 = 0.6 and the
        /// label shows "18".
        /// </summary>
        IEnumerator UpdateLimitTimer()
        {
            yield return new WaitForSeconds(1f);

            _limitTime = TableInitData.GetBattleReadyTime(1);
            _limitTimeLabel.text = ((int)_limitTime).ToString();
            _startTime = Time.time;

            while (!_isClickReadyButton)
            {
                var time = (int)(Time.time - _startTime);

                if (_processTime != time)
                {
                    _processTime = time;
                    _limitTimeProgress.fillAmount = (_limitTime - _processTime) / _limitTime;

                    _limitTimeLabel.text = ((int)_limitTime - (int)_processTime).ToString();
                }

                // When elapsed whole seconds equal the table limit, the fields are zeroed and
                // ready is pressed automatically; break ends the coroutine immediately.
                if (_processTime == TableInitData.GetBattleReadyTime(1))
                {
                    _startTime = 0;
                    _limitTime = 0;
                    _processTime = 0;

                    OnClickReadyButton();
                    break;
                }

                yield return new WaitForSeconds(0.05f);
            }
        }

        /// <summary>
        /// Returns true for commands this screen consumes and false so the handler can route others
        /// elsewhere.
        /// </summary>
        public bool OnNotifyDelegate(int rmiId, creatures.Response msg)
        {
            switch (rmiId)
            {
                // A deck-change notice is consumed without any screen update.
                case (int)creatures.S2C_Command.CHANGE_ARENA_DECK:
                    break;

                case (int)creatures.S2C_Command.START_ARENA_GAME:

                    // If the popup cannot be fetched, nothing happens and the scene is not
                    // changed.
                    PvPAttackChoicePopup popup = (PvPAttackChoicePopup)PopupBase.GetPopup(PopupUINo.PvPAttackChoicePopup);
                    if (popup != null)
                    {
                        popup._closeCallback = GoToArenaDungeon;
                        popup.SetCardSide(GSingleton<StorageArena>.instance.selectedCoinSide, 
                            GSingleton<StorageArena>.instance.playerCoinSide,
                            GSingleton<StorageArena>.instance.enemyCoinSide);
                        popup.OpenPopup(true);
                    }
                    break;

                default: return false;
            }

            return true;
        }

        void GoToArenaDungeon()
        {
            StartCoroutine(GoToDungeonCoroutine());
        }

        /// <summary>
        /// Fades the screen from clear to opaque black over 0.1 s and waits 0.2 s so the fade
        /// finishes. It then restores the back key, marks the dungeon as an arena dungeon and loads
        /// the Dungeon scene.
        /// </summary>
        IEnumerator GoToDungeonCoroutine()
        {
            Color colFrom = new Color(0f, 0f, 0f, 0f);
            Color colTo = new Color(0f, 0f, 0f, 1f);

            MonoSingleton<Directors>.instance.ScreenColorTo(colFrom, colTo, 0.1f, 0);
            Directors._isFadeOut = true;

            yield return new WaitForSeconds(0.2f);

            _backController.isNotBackKey = false;
            GSingleton<StorageDungeon>.instance.dungeonProcessorType = DungeonProcessorType.ArenaDungeon;
            SceneChanger.ChangeScene(SceneList.Dungeon);
        }

        #endregion
    }
}
