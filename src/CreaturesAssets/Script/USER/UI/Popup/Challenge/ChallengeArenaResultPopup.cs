/*
 * Shows the challenge arena result. RequestClear sends the kill count, rank points, a computed
 * wave count and per-creature check data to the game server, and ResponseChallengeArenaResult then
 * either opens a hack warning or opens this popup. OnInitialize attaches a label component to each
 * stat part and reads the clear reward for the user's arena region from the weekly event table. It
 * also builds four hidden reward slots. Opening runs a coroutine that reveals the stat labels one
 * by one, then the filled reward slots with an effect, and only then the main and retry buttons,
 * which store a dungeon result state and leave for the contents scene.
 */
namespace Creatures
{
    /// <summary>
    /// 챌린지 아레나 결과 팝업
    /// </summary>
    public class ChallengeArenaResultPopup : PopupBase
    {
        /// <summary>
        /// Each value is passed to GetPart in OnInitialize to fetch the object for that section of
        /// the popup.
        /// </summary>
        public enum Parts
        {
            AcquireGold = 1,        // 획득골드
            KillCount = 3,          // 처치수
            WaveCount = 4,          // 웨이브수
            Score = 5,              // 점수
            HighScore = 6,          // 최고기록
            RewardList = 7,           // 보상리스트
            MainButton = 8,           // 메인으로 버튼
            RetryButton = 9,          // 재도전 버튼
        }

        /// <summary>
        /// Fills its label with acquireGold from GameHandler.data the first time it is initialized;
        /// if the object carries no UILabel the text is left unchanged.
        /// </summary>
        private class DropGoldUI : UIBaseObject
        {
            UILabel _labelAcquireGold;
            public override void OnInit()
            {
                // Returns at once when already initialized, so the label is written from game data
                // only once even if OnInit is called again.
                if (_isInitialize == true)
                    return;

                base.OnInit();
                _openStyle = OPEN_STYLE.NONE;

                _labelAcquireGold = gameObject.GetComponent<UILabel>();

                if (_labelAcquireGold != null)
                    _labelAcquireGold.text = GameHandler.data.acquireGold.ToString();
            }
        }

        /// <summary>
        /// Same pattern as DropGoldUI, showing enemyKillCount.
        /// </summary>
        private class KillCountUI : UIBaseObject
        {
            UILabel _labelKillCount;
            public override void OnInit()
            {
                if (_isInitialize == true)
                    return;

                base.OnInit();
                _openStyle = OPEN_STYLE.NONE;

                _labelKillCount = gameObject.GetComponent<UILabel>();

                if (_labelKillCount != null)
                    _labelKillCount.text = GameHandler.data.enemyKillCount.ToString();
            }
        }

        /// <summary>
        /// Same pattern, showing the waveCount held in GameHandler.data, not the adjusted total
        /// that RequestClear sends to the server.
        /// </summary>
        private class WaveCountUI : UIBaseObject
        {
            UILabel _labelWaveCount;
            public override void OnInit()
            {
                if (_isInitialize == true)
                    return;

                base.OnInit();
                _openStyle = OPEN_STYLE.NONE;

                _labelWaveCount = gameObject.GetComponent<UILabel>();

                if (_labelWaveCount != null)
                    _labelWaveCount.text = GameHandler.data.waveCount.ToString();
            }
        }

        private class ScoreUI : UIBaseObject
        {
            UILabel _labelScore;
            public override void OnInit()
            {
                if (_isInitialize == true)
                    return;

                base.OnInit();
                _openStyle = OPEN_STYLE.NONE;

                _labelScore = gameObject.GetComponent<UILabel>();

                if (_labelScore != null)
                {
                    // The score is kill points plus kill points times the bonus rate, that is
                    // points × (1 + rate). For 120 points and a rate of 0.25 that is 120 + 30 =
                    // 150. For 7 points at 0.1 it is 7.7, shown as 7 after flooring.
                    float score = GameHandler.data.enemyKillPoint + (GameHandler.data.enemyKillPoint * GameHandler.data.challengeArenaScoreBonusRate);
                    int scoreToInt = UnityEngine.Mathf.FloorToInt(score);
                    _labelScore.text = scoreToInt.ToString();
                }
            }
        }

        private class HighScoreUI : UIBaseObject
        {
            UILabel _labelHighScore;
            public override void OnInit()
            {
                if (_isInitialize == true)
                    return;

                base.OnInit();
                _openStyle = OPEN_STYLE.NONE;

                _labelHighScore = gameObject.GetComponent<UILabel>();

                if(_labelHighScore != null)
                {
                    float score = GameHandler.data.enemyKillPoint + (GameHandler.data.enemyKillPoint * GameHandler.data.challengeArenaScoreBonusRate);
                    int scoreToInt = UnityEngine.Mathf.FloorToInt(score);
                    // The shown value is this run's floored score added to arenaMaxScore from
                    // StorageUser, e.g. 150 + 900 = 1050.
                    int highScore = scoreToInt + GSingleton<StorageUser>.instance.arenaMaxScore;
                    _labelHighScore.text = highScore.ToString();
                }
            }
        }

        /// <summary>
        /// Builds one reward icon from four child sprites; which sprites stay visible depends on
        /// the reward's ItemType.
        /// </summary>
        private class ResultRewardUI : UIBaseObject
        {
            public bool _isHaveReward;
            public UISprite _sprCreatureIcon;
            public UISprite _sprRairityStar;
            public UISprite _sprRairityStartMax;
            public UISprite _sprRewardIcon;
            public ItemType _itemtype;
            public int _rewardTableIndex = -1;
            public UIAtlas _launchedIconAtlas;

            public override void OnInit()
            {
                if (_isInitialize == true)
                    return;

                base.OnInit();
                _openStyle = OPEN_STYLE.NONE;

                // Sprites are taken by position among the child UISprites, so the first four must
                // be the creature icon, rarity star, max rarity star and reward icon in that
                // order; fewer than four children throws.
                _sprCreatureIcon = UI.GetUIChildList<UISprite>(gameObject)[0];
                _sprRairityStar = UI.GetUIChildList<UISprite>(gameObject)[1];
                _sprRairityStartMax = UI.GetUIChildList<UISprite>(gameObject)[2];
                _sprRewardIcon = UI.GetUIChildList<UISprite>(gameObject)[3];

                // SetClearRewardIcon must run before OnInit, because OnInit reads these fields
                // once and returns early afterwards; without it every sprite is hidden.
                if (_isHaveReward == false)
                {
                    _sprCreatureIcon.enabled = false;
                    _sprRairityStar.enabled = false;
                    _sprRairityStartMax.enabled = false;
                    _sprRewardIcon.enabled = false;
                    return;
                }

                int rarity = 0;

                switch (_itemtype)
                {
                    case ItemType.Creature:
                        rarity = TableCreature.GetRarity(_rewardTableIndex);
                        Util.ATLAS.ChangeAtlasWithSprite(_sprCreatureIcon, TableCreature.GetPotraitAtlasName(_rewardTableIndex), TableCreature.GetPortraitName(_rewardTableIndex));
                        _sprRairityStar.spriteName = Util.GameContents.GetFixedStarImgNameForPortrait(TableCreature.GetRarity(_rewardTableIndex), 0);
                        // The max rarity is zero-padded to two digits, so 5 becomes
                        // "img_contents_portrait_maxraritystar_05".
                        _sprRairityStartMax.spriteName = string.Format("img_contents_portrait_maxraritystar_{0:D2}", TableCreature.GetMaxRarity(_rewardTableIndex));
                        _sprRewardIcon.enabled = false;
                        break;
                    case ItemType.CreatureItem:
                        rarity = TableCreatureItem.GetItemRarity(_rewardTableIndex);
                        Util.ATLAS.ChangeAtlasWithSprite(_sprCreatureIcon, TableCreatureItem.GetItemPotraitAtlasName(_rewardTableIndex), TableCreatureItem.GetPortraitName(_rewardTableIndex));
                        _sprRairityStar.spriteName = Util.GameContents.GetFixedStarImgNameForPortrait(TableCreatureItem.GetItemRarity(_rewardTableIndex), 0);
                        _sprRairityStartMax.spriteName = string.Format("img_contents_portrait_maxraritystar_{0:D2}", TableCreatureItem.GetMaxRarity(_rewardTableIndex));
                        _sprRewardIcon.enabled = false;
                        break;
                    // Both ticket types show the shop product image looked up by table index and
                    // hide the portrait sprites.
                    case ItemType.GachaTicket:
                    case ItemType.ItemGachaTicket:
                        _sprRewardIcon.spriteName = TableShop.GetProductImage(_rewardTableIndex);
                        _sprCreatureIcon.enabled = false;
                        _sprRairityStar.enabled = false;
                        _sprRairityStartMax.enabled = false;
                        break;
                    default:
                        // Any other reward type gets a generic icon chosen by its item type, with
                        // -1 as the second argument.
                        _sprRewardIcon.spriteName = Util.GameContents.GetItemTypeSpriteName(_itemtype, -1);
                        _sprCreatureIcon.enabled = false;
                        _sprRairityStar.enabled = false;
                        _sprRairityStartMax.enabled = false;
                        break;
                }
            }

            /// <summary>
            /// Stores the reward to display and marks that a reward exists; it only has an effect
            /// if called before OnInit.
            /// </summary>
            public void SetClearRewardIcon(ItemType rewardtype, int rewardTableIndex, UIAtlas launchedIconAtlas)
            {
                _itemtype = rewardtype;
                _rewardTableIndex = rewardTableIndex;
                _launchedIconAtlas = launchedIconAtlas;
                _isHaveReward = true;
            }
        }

        public UIAtlas _launchedIconAtlas;

        // 보상
        private int _clearRewardAmount;
        /// <summary>
        /// Stays -1 unless a table row matches the user's arena region; with no match the amount
        /// also stays 0 and no slot gets a portrait.
        /// </summary>
        private int _clearRewardTableIndex = -1;
        private ItemType _clearRewarditemType;

        /// <summary>
        /// Keyed by each nested type's name, so every stat component can be added only once; a
        /// second OnInitialize would throw on the duplicate key.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, UIBaseObject> _dicUIObjectList = new System.Collections.Generic.Dictionary<string, UIBaseObject>();
        /// <summary>
        /// Holds exactly four slots after OnInitialize, one per child of the reward list part.
        /// </summary>
        private System.Collections.Generic.List<ParentPortraitUI> _rewardUIList = new System.Collections.Generic.List<ParentPortraitUI>();
        private UIButton _mainButton;
        private UIButton _retryButton;

        public override void OnInitialize()
        {
            // Each stat part gets its label component here and is registered in the dictionary
            // that the opening coroutine walks.
            UnityEngine.GameObject goAcquiredGold = GetPart<UnityEngine.GameObject>(Parts.AcquireGold);
            var dropGoldUI = goAcquiredGold.AddComponent<DropGoldUI>();
            _dicUIObjectList.Add(typeof(DropGoldUI).ToString(), dropGoldUI);

            UnityEngine.GameObject goKillCountUI = GetPart<UnityEngine.GameObject>(Parts.KillCount);
            var killCountUI = goKillCountUI.AddComponent<KillCountUI>();
            _dicUIObjectList.Add(typeof(KillCountUI).ToString(), killCountUI);

            UnityEngine.GameObject goWaveCountUI = GetPart<UnityEngine.GameObject>(Parts.WaveCount);
            var waveCountUI = goWaveCountUI.AddComponent<WaveCountUI>();
            _dicUIObjectList.Add(typeof(WaveCountUI).ToString(), waveCountUI);

            UnityEngine.GameObject goScoreUI = GetPart<UnityEngine.GameObject>(Parts.Score);
            var scoreUI = goScoreUI.AddComponent<ScoreUI>();
            _dicUIObjectList.Add(typeof(ScoreUI).ToString(), scoreUI);

            UnityEngine.GameObject goHighScoreUI = GetPart<UnityEngine.GameObject>(Parts.HighScore);
            var highScoreUI = goHighScoreUI.AddComponent<HighScoreUI>();
            _dicUIObjectList.Add(typeof(HighScoreUI).ToString(), highScoreUI);

            #region [ 도전 메인보상 읽기 ]
            var weeklyEventMainBossList = TableWeeklyEventDungeonList.GetSheet();
            // Takes the first row whose openRegion equals the user's arena region and stops; later
            // matching rows are ignored.
            foreach (var tableList in weeklyEventMainBossList)
            {
                if (tableList.Value.openRegion == GSingleton<StorageUser>.instance.arenaRegionTableIndex)
                {
                    _clearRewardAmount = tableList.Value.arenaClearRewardAmount;
                    _clearRewardTableIndex = tableList.Value.arenaClearRewardNo;
                    _clearRewarditemType = tableList.Value.arenaClearRewardType;
                    break;
                }
            }
            #endregion

            #region [ 정보전달 보상 ]
            // Four slots are built whatever the reward amount. Only the first _clearRewardAmount
            // get a portrait, so an amount of 2 fills slots 0 and 1, and an amount above 4 still
            // fills four. The reward list part needs at least four children.
            for (int i = 0; i < 4; i++)
            {
                UnityEngine.GameObject rewardList = GetPart<UnityEngine.GameObject>(Parts.RewardList);
                _rewardUIList.Add(new ParentPortraitUI(UI.GetUIChildList<UnityEngine.GameObject>(rewardList)[i]));
                if (i < _clearRewardAmount)
                {
                    _rewardUIList[i].SetPortrait(_clearRewarditemType, _clearRewardTableIndex, -1, PORTRAIT_RECEIVE_TYPE.CANNOT_RECEIVE, gameObject.layer, false);
                }
                // Every slot starts hidden; only the opening coroutine shows them.
                _rewardUIList[i]._parent.SetActive(false);
            }
            #endregion

            _mainButton = GetPart<UIButton>(Parts.MainButton);
            EventDelegate.Add(_mainButton.onClick, MainDungeon);
            // Both buttons stay hidden until the opening coroutine ends, so the player cannot
            // leave during the reveal.
            _mainButton.gameObject.SetActive(false);

            _retryButton = GetPart<UIButton>(Parts.RetryButton);
            EventDelegate.Add(_retryButton.onClick, RetryDungeon);
            _retryButton.gameObject.SetActive(false);
        }

        public override void OpenPopup(bool isIndependent)
        {
            base.OpenPopup(isIndependent);
           
            // The reveal runs as a coroutine on this component, so it stops if the popup's
            // GameObject is deactivated before it finishes.
            StartCoroutine(OpenDirectionCoroutine());
        }

        private System.Collections.IEnumerator OpenDirectionCoroutine()
        {
            #region [ 화면 리스트 연출 ]
            var enumer = _dicUIObjectList.GetEnumerator();
            while (enumer.MoveNext())
            {
                // Each registered stat label opens with 0.1 s between them, so the five labels
                // take about 0.5 s.
                enumer.Current.Value.OpenUI(true);
                yield return new UnityEngine.WaitForSeconds(0.1f);
            }
            #endregion

            #region [ 보상 리스트 연출 ]
            yield return new UnityEngine.WaitForSeconds(0.15f);

            for (int i = 0; i < _rewardUIList.Count; i++)
            {
                // Slots without a _slotBase are skipped and stay hidden. For every other slot, the
                // effect is spawned under it and the slot itself appears 0.25 s later.
                if (_rewardUIList[i]._slotBase != null)
                {
                    UnityEngine.GameObject effectObject = ResourceLoader.CreatePrefab("EffectCombat/", "eff_ui_getcreature_01.prefab", _rewardUIList[i]._parent.transform);
                    Util.Layer.SetSortingLayer(effectObject, "EffectUpper");
                    yield return new UnityEngine.WaitForSeconds(0.25f);
                    _rewardUIList[i]._parent.SetActive(true);
                }
            }
            #endregion

            // Reached only after every label and slot has been revealed.
            _mainButton.gameObject.SetActive(true);
            _retryButton.gameObject.SetActive(true);
        }

        /// <summary>
        /// 메인으로 버튼 클릭 시 실행되는 함수
        /// </summary>
        public void MainDungeon()
        {
            // The state is stored before the scene change, so it is already set when
            // GotoContentsScene runs. RetryDungeon sets AgainDungeon the same way.
            GSingleton<StorageDungeon>.instance.dungeonResultState = DungeonResultState.MainView;
            GameHandler.dungeonUI.GotoContentsScene();
        }

        /// <summary>
        /// 다시 도전 버튼 클릭 시 실행되는 함수
        /// </summary>
        void RetryDungeon()
        {
            GSingleton<StorageDungeon>.instance.dungeonResultState = DungeonResultState.AgainDungeon;
            GameHandler.dungeonUI.GotoContentsScene();
        }

        #region CS - 던전 클리어 성공
        public void RequestClear()
        {
            // 챌린지 아레나 클리어 요청 패킷
            creatures.Request req = new creatures.Request();

            if (req.challenge_arena_info == null)
                req.challenge_arena_info = new creatures.Request.ChallengeArena();

            req.challenge_arena_info.kill_count = GameHandler.data.enemyKillCount;
            // The cast truncates the raw kill points, and unlike the displayed score it adds no
            // bonus rate.
            req.challenge_arena_info.rank_point = (int)GameHandler.data.enemyKillPoint;

            // 게임서버에 웨이브 수 여기서 계산해서 네트워킹 중복되지 않게끔
            if (GSingleton<StorageUser>.instance.arenaWaveCount >= TableInitData.GetChallengeArenaMaxWaveCount(1))
            {
                // Once the stored wave count has reached the max from TableInitData, this run is
                // added on top. With a max of 10 and 10 stored, a clear sends 20, and any other
                // result during wave 4 sends 10 + 3 = 13.
                if (GameHandler.data.resultState == ResultState.ChallengeArenaClear)
                {
                    req.challenge_arena_info.wave_count = GSingleton<StorageUser>.instance.arenaWaveCount + TableInitData.GetChallengeArenaMaxWaveCount(1);
                }
                else
                {
                    req.challenge_arena_info.wave_count = GSingleton<StorageUser>.instance.arenaWaveCount + (GameHandler.data.waveCount - 1);
                }
            }
            else
            {
                // Below the max, only this run counts: a clear sends the max, and any other result
                // during wave 4 sends 4 - 1 = 3.
                if (GameHandler.data.resultState == ResultState.ChallengeArenaClear)
                {
                    req.challenge_arena_info.wave_count = TableInitData.GetChallengeArenaMaxWaveCount(1);
                }
                else
                {
                    req.challenge_arena_info.wave_count = GameHandler.data.waveCount - 1;
                }
            }

            if (req.read_data == null)
                req.read_data = new System.Collections.Generic.List<creatures.Request.ReadData>();

            CreatureData creaturedata = null;
            // Adds one ReadData per blue team creature in team order, each filled by
            // SetHackingCheckData from that creature's data.
            for (int i = 0; i < GameHandler.data.blueTeamCreatures.Count; i++)
            {
                creaturedata = GameHandler.data.blueTeamCreatures[i].GetCreatureGameData().creaturedata;
                creatures.Request.ReadData rd = new creatures.Request.ReadData();
                Util.GameContents.SetHackingCheckData(creaturedata, rd, false);
                req.read_data.Add(rd);
            }
            // The server reply goes to ResponseChallengeArenaResult, which is the only place here
            // that opens the popup.
            SendGameServer(creatures.C2S_Command.CLEAR_CHALLENGE_ARENA, req, ResponseChallengeArenaResult, false);
        }
        #endregion


        #region CS - 던전 클리어 결과를 받습니다.
        void ResponseChallengeArenaResult(creatures.Response msg)
        {
            // Error code 700 shows the hack warning and the result popup never opens; any other
            // code, whether an error or not, opens it.
            if (msg.error_code == 700)
            {
                GameHandler.dungeonUI.OpenHackWarningPopup();
                return;
            }

            OpenPopup(false);
        }
        #endregion
    }
}
