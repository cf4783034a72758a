using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using creatures;

namespace Creatures {

    public class DungeonResultPopup : PopupBase {
        List<PortraitUI> _portraitUIList = new List<PortraitUI> ();

        /// <summary>
        /// 0 ~ 3
        /// </summary>
        int _currentRank = 1;

        /// <summary>
        /// 드랍 될수 있는 최대 몬스터 마릿수
        /// </summary>
        /// <remarks>
        /// 1명	드래곤 슬레이어
        /// 3명	트리폴보스
        /// 5명	안티그라비티
        /// 8명	던전
        /// </remarks>
        int _maxDropCreatureCount = 8;

        eClearState _clearState;

        public enum Parts {
            RankLabel = 1, // 랭크 표시 라벨
            RankGague = 2, // 랭크 경험치 잔량 표시 없으면 해제 처리 필요
            NextRankExp = 3, // 다음 랭크 경험치량 표시 라벨
            AcquireExp = 4, // 플레이어 경험치 획득량 표시 라벨
            AcquireGold = 5, // 훈련비 획득량 표시 라벨
            CreatureStoneList = 6, // 획득한 몬스터 석판 액자 리스트
            ExitButton = 7, // 마을로 버튼
            RetryButton = 8, // 던전 재도전 버튼
            NextButton = 9, // 다음 스테이지(던전)으로 이동
            Portrait1 = 11, // 클로버 로드 브라운
            Portrait2 = 12, // 클로버 조커
            Portrait3 = 13, // 클로버 스페이드
            Portrait4 = 14, // 클로버 하트
            ResultStar = 15,
            AcquireToken = 16,
            Bonus_List = 21, // 결과 팝업의 보너스 관련 글자 그리드 컴퍼넌트
            Label_Result = 22, // 결과창 타이틀 글자

            BonusGold = 30, // 훈련비 보너스 라벨
            BonusExp = 31, // 경험치 보너스 라벨
            BonusAd = 32, // 공격력 보너스 라벨
            BonusCp = 33, // 전투력 보너스 라벨
            BonusLadder = 34, // 사다리 점수 보너스
            BonusToken = 35, // 일반 유니온 토큰
            BonusCrystal = 36, // 헬 유니온 토큰
        }

        enum ChildParts {
            Star01 = 1,
            Star02 = 2,
            Star03 = 3,

            Star01_Bg = 4,
            Star02_Bg = 5,
            Star03_Bg = 6
        }

        class PortraitUI : UIBaseObject {
            public UISprite _sprPortrait;
            public UILabel _labelLevel;
            public UILabel _labelTitle;

            public Formation _formation = Formation.None;

            public override void OnInit() {
                if (_isInitialize) {
                    return;
                }

                base.OnInit();

                _openStyle = OPEN_STYLE.PUNCHSCALE;

                _sprPortrait = UI.GetUIChildList<UISprite>(gameObject)[(int)ChildParts.Star01];
                _labelLevel = UI.GetUIChildList<UILabel>(gameObject)[(int)ChildParts.Star02];
                _labelTitle = UI.GetUIChildList<UILabel>(gameObject)[(int)ChildParts.Star03];

                _labelLevel.enabled = false;
                _labelTitle.enabled = false;
            }

            public override void OpenUI(bool isApplyOpenStyle = true) {
                // 유닛이 없으면 열지 않는다.
                if (_formation == Formation.None) {
                    return;
                }

                base.OpenUI(isApplyOpenStyle);

                _labelLevel.enabled = true;
                _labelTitle.enabled = true;
            }
        }

        public enum StarAchivement {
            None = 0,
            OneStar = 1,
            TwoStar = 2,
            ThreeStar = 3,
        }

        public enum eClearState {
            None,
            RequestClear,
            SuccessClear,
            ReadDataClear,
        }

        void OnClick() {
            if (_isSkipDirection) {
                return;
            }
            _isSkipDirection = true;
        }

        List<UISprite> _portraitSlotList = new List<UISprite> ();

        List<UISprite> _creatureStoneImages = new List<UISprite> ();
        /// <summary>
        /// 리워드 나오기전 이펙트 위해 RewardCreatureStone 받아오기
        /// </summary>
        List<RewardCreatureStone> _rewardBoxList = new List<RewardCreatureStone> ();

        UILabel _rankLabel;
        UISprite _rankGague;
        UILabel _nextRankExpLabel;
        UILabel _acquireRankExpLabel;
        UILabel _acquireGoldLabel;

        UIButton _exitButton;
        UIButton _retryButton;
        UIButton _nextButton;
        UnityEngine.GameObject[] _star_GObject = new GameObject[3];
        UILabel _acquireTokenCount;
        UISprite _acquireTokenSprite;

        UIGrid _bonus_List_Grid;
        UnityEngine.GameObject _hotTimeEventIcon;
        UnityEngine.GameObject _GuildAbilityIconGObject;
        UnityEngine.GameObject _vipIconGObject;

        UILabel _vipGradeLabel;

        int _enableBonusCount = 0;

        Transform _resultLabelTransform;

        List<RewardCreatureLevelup> _rewardCreatureLevelUp = new List<RewardCreatureLevelup> ();
        List<Creature> _levelupCreature = new List<Creature> ();
        List<Response.Reward> _responseRewardList = new List<Response.Reward> ();

        long _acquireUserExp;
        int _acquireGold;
        int _acquireCreatureExp;

        long _currentRankExp;
        long _needRankExpCounter;

        GameObject _bonusGoldObj;
        GameObject _bonusExpObj;
        GameObject _bonusAdObj;
        GameObject _bonusCpObj;
        GameObject _bonusLadderObj;
        GameObject _bonusTokenObj;
        GameObject _bonusCrystalObj;

        UILabel _bonusGoldLabel;
        UILabel _bonusExpLabel;
        UILabel _bonusAdLabel;
        UILabel _bonusCpLabel;
        UILabel _bonusLadderLabel;
        UILabel _bonusTokenLabel;
        UILabel _bonusCrystalLabel;

        bool _isCompleteExpDirection = false;
        bool _isCompleteCreatureLevelup = false;
        bool _isCompleteRewardStone = false;
        bool _isSkipDirection = false;

        double _loopCalcValue = 0;

        public override void OnInitialize() {
            _rankLabel = GetPart<UILabel> ( Parts.RankLabel );
            _rankGague = GetPart<UISprite> ( Parts.RankGague );
            _nextRankExpLabel = GetPart<UILabel> ( Parts.NextRankExp );
            _acquireRankExpLabel = GetPart<UILabel> ( Parts.AcquireExp );
            _acquireGoldLabel = GetPart<UILabel> ( Parts.AcquireGold );

            // 석판Slot Sprite
            Transform portraitFrameParent = GetPart<Transform>( Parts.CreatureStoneList );
            for (int i = 0; i < portraitFrameParent.childCount; i++) {
                _portraitSlotList.Add(portraitFrameParent.GetChild(i).GetComponent<UISprite>());
            }

            // 드랍포탈 Sprite
            for (int i = 0; i < _portraitSlotList.Count; i++) {
                Util.ATLAS.ChangeAtlasWithSprite(_portraitSlotList[i], "PortraitAtlas_01", "img_contents_portrait_empty");

                // 석판 Sprite
                var creatureStoneSprite = _portraitSlotList[i].transform.GetChild(0).GetComponent<UISprite>();
                creatureStoneSprite.gameObject.SetActive(false);
                _creatureStoneImages.Add(creatureStoneSprite);

                var rewardList = _portraitSlotList[i].transform.GetChild(0).GetComponent<RewardCreatureStone>();
                _rewardBoxList.Add(rewardList);
            }

            _exitButton = GetPart<UIButton> ( Parts.ExitButton );
            EventDelegate.Add( _exitButton.onClick, GoToMain );
            _exitButton.isEnabled = false;
            _retryButton = GetPart<UIButton> ( Parts.RetryButton );
            EventDelegate.Add( _retryButton.onClick, RetryDungeon );
            _retryButton.isEnabled = false;
            _nextButton = GetPart<UIButton> ( Parts.NextButton );
            EventDelegate.Add(_nextButton.onClick, NextDungeon );
            _nextButton.isEnabled = false;
            _rewardCreatureLevelUp.Add(GetPart<RewardCreatureLevelup>(Parts.Portrait1));
            _rewardCreatureLevelUp.Add(GetPart<RewardCreatureLevelup>(Parts.Portrait2));
            _rewardCreatureLevelUp.Add(GetPart<RewardCreatureLevelup>(Parts.Portrait3));
            _rewardCreatureLevelUp.Add(GetPart<RewardCreatureLevelup>(Parts.Portrait4));

            if (GameHandler.data.regionType == RegionType.Normal
                || GameHandler.data.regionType == RegionType.Ruins
                || GameHandler.data.regionType == RegionType.Advent
                || GameHandler.data.regionType == RegionType.Hard
                || GameHandler.data.regionType == RegionType.Hell
                || GameHandler.data.regionType == RegionType.Tutorial) {
                _clearState = eClearState.RequestClear;
            }

            // 튜토리얼 던전 이었을 경우 다음 튜토리얼 해금 체크 단계.
            TutorialNo tutorialNo = TableDungeon.GetGameTutorialNo( GameHandler.data._currentDungeonNo );
            if ( tutorialNo == TutorialNo.CombatBigboss ) {
                _clearState = eClearState.None;
            }

            if ( GameHandler.rule.isTestMode ) {
                _clearState = eClearState.None;
            }

            if ( tutorialNo != TutorialNo.CombatBigboss && tutorialNo != TutorialNo.None ) {
                GSingleton< StorageScenario >.instance.CompleteTutorial( tutorialNo );
            }

            if (_clearState == eClearState.RequestClear) {
                RequestClearDungeon ();

                _currentRank = GSingleton< StorageUser >.instance.rank;

                _currentRankExp = _needRankExpCounter = GSingleton< StorageUser >.instance.exp;

                _rankLabel.text = _currentRank.ToString ();
                if( TableUserRank.GetNextExp( _currentRank ) == 0 ) {
                    _rankGague.fillAmount = 1.0f;
                } else {
                    _rankGague.fillAmount = ( ( float ) _currentRankExp / TableUserRank.GetNextExp( _currentRank ) );
                }
            } else {
                _exitButton.isEnabled = true;
            }

            if (GameHandler.data.regionType != RegionType.Advent)
            {
                GameObject starArchivementParentObj = GetPart<GameObject>(Parts.ResultStar);

                Dictionary<int, GameObject> starArchivementContainer = UI.GetUIChildList<GameObject>(starArchivementParentObj);
                for (int i = 0; i < 3; i++)
                {
                    _star_GObject[i] = starArchivementContainer[i + 1];
                }
            }

            if (GameHandler.data.regionType == RegionType.Hard
                 || GameHandler.data.regionType == RegionType.Hell) {
                // 획득 토큰 
                _acquireTokenCount = GetPart< UILabel >( Parts.AcquireToken );
            }else if(GameHandler.data.regionType == RegionType.Advent)
            {
                _acquireTokenCount = GetPart<UILabel>(Parts.AcquireToken);
            }

            if (GameHandler.data.regionType == RegionType.Advent || GameHandler.data.regionType == RegionType.Ruins) {
                _nextButton.gameObject.SetActive(false);

                _exitButton.transform.position = new Vector3(- 86f, -400f, 0f);
                _retryButton.transform.position = new Vector3(86f, -400f, 0f);
            }

            // 보너스를 보여줄 GameObject
            GameObject uiBonusList = GetPart<GameObject>(Parts.Bonus_List);
            _bonus_List_Grid= uiBonusList.GetComponent<UIGrid>();

            if (uiBonusList != null) {
              // 보너스 글자를 보여주는 것들의 리스트 가져오기 
                Dictionary<int, GameObject> bonus_list = UI.GetUIChildList<GameObject>(uiBonusList);
                foreach (KeyValuePair<int, GameObject> item in bonus_list) {
                    // key가 0 : 이벤트 던전 
                    // key가 1 : 길드 지원 버프 
                    // key가 2 : VIP 혜택
                    switch (item.Key) {
                        case 0:
                            _hotTimeEventIcon = item.Value;
                            if (_hotTimeEventIcon != null) {
                                _hotTimeEventIcon.SetActive(false);
                            }
                            // hot_time 글자 이미지 atlas변경
                            UISprite hot_timeSprite = UI.GetUIChildList<UISprite>(_hotTimeEventIcon)[0];
                            Util.ATLAS.ChangeImageTextAtlas(hot_timeSprite, "ui_dungeon_image_font_01", "btn_hot_time");

                            break;
                        case 1:
                            _GuildAbilityIconGObject = item.Value;
                            _GuildAbilityIconGObject.SetActive(false);
                            break;
                        case 2:
                            _vipIconGObject = item.Value;
                            _vipIconGObject.SetActive(false);

                            if (_vipIconGObject != null) {
                                _vipGradeLabel = _vipIconGObject.transform.FindChild("00_Label_VipLevel").GetComponent<UILabel>();                                
                            }
                            break;
                        default:
                            break;
                    }
                }
            }

            _resultLabelTransform = GetPart< Transform >( Parts.Label_Result );

            // 보너스 훈련비 UI
            _bonusGoldObj = GetPart<GameObject>( Parts.BonusGold );
            if (_bonusGoldObj != null) {
                _bonusGoldObj.SetActive(false);
                _bonusGoldLabel = _bonusGoldObj.GetComponent<UILabel>();
            }
            // 보너스 경험치 UI
            _bonusExpObj = GetPart<GameObject>(Parts.BonusExp);
            if (_bonusExpObj != null) {
                _bonusExpObj.SetActive(false);
                _bonusExpLabel = _bonusExpObj.GetComponent<UILabel>();
            }
            // 보너스 공격력 UI
            _bonusAdObj = GetPart<GameObject>(Parts.BonusAd);
            if (_bonusAdObj != null) {
                _bonusAdObj.SetActive(false);
                _bonusAdLabel = _bonusAdObj.GetComponent<UILabel>();
            }
            // 보너스 전투력 UI
            _bonusCpObj = GetPart<GameObject>(Parts.BonusCp);
            if (_bonusCpObj != null) {

                _bonusCpObj.SetActive(false);
                _bonusCpLabel = _bonusCpObj.GetComponent<UILabel>();
            }
            // 보너스 사다리 점수
            _bonusLadderObj = GetPart<GameObject>(Parts.BonusLadder);
            if (_bonusLadderObj != null) {
                _bonusLadderObj.SetActive(false);
                _bonusLadderLabel = _bonusLadderObj.GetComponent<UILabel>();
            }

            // 보너스 기본 유니온 토큰
            _bonusTokenObj = GetPart<GameObject>(Parts.BonusToken);
            if (_bonusTokenObj != null) {
                _bonusTokenObj.SetActive(false);
                _bonusTokenLabel = _bonusTokenObj.GetComponent<UILabel>();
            }
            // 보너스 헬 유니온 토큰
            _bonusCrystalObj = GetPart<GameObject>(Parts.BonusCrystal);
            if (_bonusCrystalObj != null) {
                _bonusCrystalObj.SetActive(false);
                _bonusCrystalLabel = _bonusCrystalObj.GetComponent<UILabel>();
            }
        }
        void RequestClearDungeon() {
            GSingleton< StorageUser >.instance.lastDungeonNo = GameHandler.data._currentDungeonNo;

            GameHandler.data.DeleteSaveData();

            if ( GameHandler.data.storyDialogList.Count > 0 ) {
                for ( int i = 0 ; i < GameHandler.data.storyDialogList.Count ; i++ ) {
                    GSingleton< StorageScenario >.instance.AddScenarioProcess( GameHandler.data.storyDialogList[ i ] );
                }

                GSingleton< StorageScenario >.instance.SaveScenarioProcess();
            }

            Request request = new Request();

            // 던전 클리어 메시지.
            if ( request.dungeon_info == null ) {
                request.dungeon_info = new Request.Dungeon();
            }
            request.dungeon_info.dungeon_type = ( int ) TableRegion.GetType( GameHandler.data._currentRegionNo ); // 던전 타입
            request.dungeon_info.dungeon_id = GameHandler.data._currentDungeonNo;

            if( GameHandler.data._currentWorldNo == -1 ) {
                request.dungeon_info.world_id = 0;
            } else {
                request.dungeon_info.world_id = GameHandler.data._currentWorldNo;
            }

            request.dungeon_info.dead_creature_count = GameHandler.data.deadCreatureCount;

            if ( request.read_data == null ) {
                request.read_data = new List< Request.ReadData >();
            }

            for ( int i = 0 ; i < GameHandler.data.blueTeamCreatures.Count ; i++ ) {
                Request.ReadData read_data = new Request.ReadData();
                if ( GameHandler.data.blueTeamCreatures[i].GetCreatureGameData().creatureType == CreatureType.Friend ) {
                    CreatureGameData cg = GameHandler.data.blueTeamCreatures[ i ].GetCreatureGameData();
                    CreatureData creatureData = FormationDeck.current.GetCreatureData( cg.formation );
                    if( creatureData == null ) {
                        continue;
                    } else {
                        read_data.creature_id = GameHandler.creature.prevCreatureGameData._creatureId;
                        read_data.attack = Util.GameContents.GetCreatureBaseAttack( creatureData, false );
                        read_data.defence = Util.GameContents.GetCreatureBaseDefense( creatureData, false );
                        read_data.hp = Util.GameContents.GetCreatureBaseHp( creatureData, false );
                        read_data.critical = Util.GameContents.GetCreatureCriticalChance( creatureData, false );
                        read_data.level = GameHandler.creature.prevCreatureGameData._level;
                        read_data.plus_level = GameHandler.creature.prevCreatureGameData._plusLevel;
                        read_data.transcendence_level = GameHandler.creature.prevCreatureGameData._transcendenceLevel;
                        request.read_data.Add( read_data );
                    }
                } else {
                    CreatureData creatureData = GameHandler.data.blueTeamCreatures[ i ].GetCreatureGameData().creaturedata;
                    Util.GameContents.SetHackingCheckData( creatureData, read_data, false );

                    request.read_data.Add( read_data );
                }
            }

            SendGameServer( C2S_Command.CLEAR_DUNGEON, request, ResponseClearDungeon , false);
        }

        void ResponseClearDungeon( Response msg ) {
            if ( msg.error_code == 700 ) {
                GameHandler.dungeonUI.OpenHackWarningPopup();
            }

            _clearState = eClearState.SuccessClear;

            GameHandler.data.isPReceiveResult = true;

            _levelupCreature.AddRange( msg.levelup_creature_info );
            PrepareCreatureLevelup();

            _responseRewardList.AddRange( msg.rewards );

            switch ( GameHandler.data.regionType ) {
                case RegionType.Hard:
                    _acquireTokenCount.text = ( msg.server_token  - GSingleton< StorageUser >.instance.token ).ToString();
                    break;
                case RegionType.Hell:
                    _acquireTokenCount.text = ( msg.server_crystal - GSingleton< StorageUser >.instance.crystal ).ToString();
                    if (msg.dungeon_gain_crystal_bonus > 0 && _bonusCrystalObj != null && _bonusCrystalLabel != null) {
                        _bonusCrystalLabel.text = msg.dungeon_gain_crystal_bonus.ToString();
                        _bonusCrystalObj.SetActive(true);
                    }
                    break;
                case RegionType.Advent:
                    _acquireTokenCount.text = (msg.server_advent_point - GSingleton<StorageUser>.instance.adventPoint).ToString();
                        GSingleton<StorageUser>.instance.SetClearAdventDungeon(GSingleton<StorageDungeon>.instance.currentRegionNo, GSingleton<StorageDungeon>.instance.currentDungeonNo);
                        break;
                case RegionType.Ruins:
                    GSingleton<StorageUser>.instance.SetClearRuinDungeonProgress(GSingleton<StorageDungeon>.instance.currentRegionNo, GSingleton<StorageDungeon>.instance.currentDungeonNo);
                    break;
            }

            // 서버로 부터 응답 받은 획득값 보관.
            _acquireUserExp = msg.dungeon_gain_user_exp;
            _acquireGold = msg.dungeon_gain_gold;
            _acquireCreatureExp = msg.dungeon_gain_creature_exp;

            // 보너스 경험치 획득량 세팅
            long bonusExp = 0;
            if ( _acquireUserExp > GameHandler.data.acquireExp ) {
                bonusExp = _acquireUserExp - GameHandler.data.acquireExp;
            }
            if( bonusExp > 0 ) {
                if ( _bonusExpObj != null && _bonusExpLabel != null ) {
                    _bonusExpObj.SetActive(true);
                    _bonusExpLabel.text = "[b4fe90]" + bonusExp.ToString();

                }
            }
            


            // 경험치 획득량 표시 라벨
            _acquireRankExpLabel.text = _acquireUserExp.ToString();

            // 보너스 훈련비 획득 라벨 활성화 및 세팅 
            int bonusGold = 0;
            if ( _acquireGold > GameHandler.data.acquireGold ) {
                bonusGold = _acquireGold - GameHandler.data.acquireGold;
            }
            if ( bonusGold > 0 ) {
                if ( _bonusGoldObj != null && _bonusGoldLabel != null ) {
                    _bonusGoldObj.SetActive(true);
                    _bonusGoldLabel.text = "[b4fe90]" + bonusGold.ToString();
                }
            }
            
            // 훈련비 획득량 표시 라벨
            _acquireGoldLabel.text = _acquireGold.ToString();

            _loopCalcValue = ( ( double ) _acquireUserExp * ( double ) Time.fixedDeltaTime ) / GameHandler.direction.uiValue._resultPointAnimationTime;
            if ( _loopCalcValue < 1 ) {
                _loopCalcValue = 1;
            }
        }

        public override void OpenPopup( bool isIndependent ) {
            TutorialNo tutorialNo = TableDungeon.GetGameTutorialNo( GameHandler.data._currentDungeonNo );

            if ( tutorialNo == TutorialNo.CombatBigboss ) {
                GoToMain();
                return;
            }

            base.OpenPopup( isIndependent );

            if( GSingleton< StorageUser >.instance.IsRepetitionBattle )
            {
                if (GameHandler.dungeonUI.autoLoopSystemPopup != null)
                    GameHandler.dungeonUI.autoLoopSystemPopup.SetLabelDesc("AutoLoopBackToLobby");
            }

            //획득한 훈련비= 기본 훈련비 + 기본 훈련비*(던전 일반 명 /100)*(VIP보너스/100) 
            int bonus_gold = GameHandler.data.acquireGold;
            
            // VIP 단계에 따른 훈련비 보상 보너스 
            int vipGold = (int)(bonus_gold * TableVipBenefit.GetVipDungeonGoldBonus(GSingleton<StorageUser>.instance.vipLevel));

            float _upValue =0;
            int hotEventGold = 0;
            for (int i = 0; i < GSingleton<StorageDungeon>.instance.activeEventRegionList.Count; i++) {
                // 전체 던전이 적용될 경우 regionIndex == 0 
                if (GSingleton<StorageDungeon>.instance.activeEventRegionList[i].regionIndex == 0) {
                    _upValue = GSingleton<StorageDungeon>.instance.activeEventRegionList[i].goldBonus * 0.01f;
                    hotEventGold = hotEventGold + (int)(bonus_gold * _upValue);
                    
                    // 전체 적용 HotTime event 표시
                    _hotTimeEventIcon.SetActive(true);
                }

                // 현재 던전 타입이 적용될 경우 
                if (GSingleton<StorageDungeon>.instance.activeEventRegionList[i].regionIndex == GameHandler.data._currentRegionNo) {
                    _upValue = GSingleton<StorageDungeon>.instance.activeEventRegionList[i].goldBonus * 0.01f;
                    hotEventGold = hotEventGold + (int)(bonus_gold * _upValue);

                    _hotTimeEventIcon.SetActive(true);
                }
            }

            //  길드 어빌리티에 훈련비 보상, 경험치 보상이 있으면 _GuildAbilityIconGObject 활성화
            if (GSingleton<StorageUser>.instance.guildId > 0
                && GSingleton<StorageUser>.instance.guildData != null
                && GameHandler.data.regionType != RegionType.BattleField  // 대결전
                && GameHandler.data.regionType != RegionType.ChallengeArena// 챌린지 대전
                && GameHandler.data.regionType != RegionType.ChallengeTower// 챌린지 타워
                && GameHandler.data.regionType != RegionType.Raid       // 레이드 던전
                && GameHandler.data.regionType != RegionType.Tutorial   // 튜토리얼 던전
                ) {

                // 있을 경우 표시.

                int abilityKey = -1;
                int abilityValue = 0;

                SubAbilityType type = SubAbilityType.None;

                using (Dictionary<int, int>.Enumerator abilityItor = GSingleton<StorageUser>.instance.guildData.guildAbilityList.GetEnumerator()) {
                    while (abilityItor.MoveNext()) {
                        
                        KeyValuePair<int,int> _info = abilityItor.Current;
                        abilityKey = _info.Key;
                        abilityValue = _info.Value;

                        // 보조 어빌리티인 경우 보조 어빌리티 접근
                        if (TableGuildAbility.GetAbilityType(abilityKey) == GuildAbilityType.AssistAbility) {
                            type = SubAbilityType.None;
                            int abilityIndex = TableGuildAbility.GetGuildAbilityIndex(abilityKey);
                            if (abilityIndex > 0) {
                                type = TableGuildAssistAbility.GetSkillSecondaryType(abilityIndex);
                                // 보조 어빌리티에 유저경험치 또는 크리처 경험치 증가가 있는지 체크 
                                if (type == SubAbilityType.CreatureExpRatio
                                        || type == SubAbilityType.UserExpRatio) {
                                    _GuildAbilityIconGObject.SetActive(true);
                                    break;
                                }
                            } 
                        }
                    }
                }
            }

            if (1 <= GSingleton<StorageUser>.instance.vipLevel) {
                _vipIconGObject.SetActive(true);

                _vipGradeLabel.text = Util.Text.StringFormat(new string[] { "VIP ", GSingleton<StorageUser>.instance.vipLevel.ToString() });
            }

            _rankLabel.text = _currentRank.ToString ();
            long maxExp = TableUserRank.GetNextExp( _currentRank );

            if( maxExp == 0 ) {
                _rankGague.fillAmount = 0.0f;
            } else {
                _rankGague.fillAmount = ( ( float ) _currentRankExp / ( float ) maxExp );
            }
            

            if ( _vipIconGObject.activeSelf == true ) {
                _enableBonusCount += 1;
            }

            if (_GuildAbilityIconGObject.activeSelf == true) {
                _enableBonusCount += 1;
            }

            if (_hotTimeEventIcon.activeSelf == true) {
                _enableBonusCount += 1;
            }

            if ( _enableBonusCount == 0 ) {
                // 보너스 정보 유무에 따른 결과 타이틀 글자 높이 조정.
                Vector3 resultTitleLocalPosition = _resultLabelTransform.localPosition;
                resultTitleLocalPosition.y = 350;
                _resultLabelTransform.localPosition = resultTitleLocalPosition;

                if (GameHandler.data.regionType != RegionType.Advent)
                {
                    // 보너스 정보 유무에 따른 팝업 y 위치 높이 조정, 상단에서부터 보내기
                    resultTitleLocalPosition = transform.localPosition;
                    resultTitleLocalPosition.y = 30;
                    transform.localPosition = resultTitleLocalPosition;
                }
            }else {
                // 보너스 그리드 컴퍼넌트 활성화
                _bonus_List_Grid.enabled = true;
            }

            if (GameHandler.data.regionType != RegionType.Advent)
            {
                StarArchivementDirection();
            }

            // 경험치, 훈련비 획득에 의한 자동 증가 연출.
            InitializeCreatureData();

            StartCoroutine ( ProcessGameResultDirection() );
        }

        IEnumerator ProcessGameResultDirection() {
            if ( ( int ) _clearState == 0 ) {
                yield break;
            }

            float delayTime = 0.5f;
            float processPopupTime = 0.0f;
            float processErrorPopupTime = 0.0f;

            bool isNeedToRestart = false;

            while ( _clearState != eClearState.SuccessClear ) {
                if ( _clearState == eClearState.ReadDataClear ) {
                    yield break;
                }

                if ( processErrorPopupTime >= 20.0f ) {
                    isNeedToRestart = true;
                    break;
                }

                yield return new WaitForSeconds ( delayTime );

                processPopupTime += delayTime;
                processErrorPopupTime += delayTime;
            }

            if ( isNeedToRestart ) {
                InstancePopup.OpenAndSetPopup( "Cont_Reconnect_01", true, 2.0f );

                yield return new WaitForSeconds(2.0f);

                if ( CreaturesConfig.MarketPlatform == MarketPlatform.PG ) {
                    YcAccount.YcLogout();
                }
                else if ( CreaturesConfig.MarketPlatform == MarketPlatform.MJ ) {
                    MJAccount.MJLogout();
                }
                else {
#if UNITY_EDITOR
                    NetSingleton<GameNetHandler_Clone>.instance.ReStartGame();
#elif UNITY_ANDROID
                    NetSingleton<AndroidNetHandler_Clone>.instance.ReStartGame();
#else
                    NetSingleton<GameNetHandler_Clone>.instance.ReStartGame();
#endif
                }

                yield break;
            }

            // 리워드 받아올때 딜레이 발생하길래 0.25초후 실행
            yield return new WaitForSeconds( 0.25f);

            int rairity = -1;
            int dropTableIndex = -1;

            for ( int i = 0 ; i < _responseRewardList.Count ; i++ ) {
                if ( i >= _maxDropCreatureCount ) {
                    continue;
                }

                _creatureStoneImages[ i ].gameObject.SetActive( true );

                // 등장연출 리워드 정보 갱신
                if ( _rewardBoxList[ i ] != null ) {

                    if ( _responseRewardList[ i ].type == ( int ) ItemType.Creature ) {
                        _rewardBoxList[ i ].RenewStoneIcon( ( ItemType ) _responseRewardList[ i ].type, _responseRewardList[ i ].creature.creature_data_id);
                        rairity = TableCreature.GetRarity(_responseRewardList[i].creature.creature_data_id);
                        dropTableIndex = _responseRewardList[i].creature.creature_data_id;
                    }
                    else if ( _responseRewardList[ i ].type == ( int ) ItemType.CreatureItem) {
                        _rewardBoxList[ i ].RenewStoneIcon( ( ItemType )_responseRewardList[ i ].type, _responseRewardList[ i ].item.item_data_id);
                        rairity = TableCreatureItem.GetItemRarity( _responseRewardList[ i ].item.item_data_id );
                        dropTableIndex = _responseRewardList[ i ].item.item_data_id;
                    }
                }
            }

            SetAcquireCreatureExp();

            StartCoroutine( ProcessRankUpDirection() );
            StartCoroutine( ProcessRewardCreatureStoneDirection() );
            StartCoroutine( ProcessLevelupDirection() );
            StartCoroutine( CheckDirectionComplete() );
        }

        IEnumerator ProcessRankUpDirection() {
            List<double> needExpList = new List<double> ();
            long tempAcquireRankExp = _acquireUserExp;
            long tempCurrentRankExp = _currentRankExp;
            long tempNextRankExp = 0;
            int tempCurrentRank = _currentRank;

            if ( TableUserRank.GetNextExp( _currentRank ) == 0 ) {
                _rankGague.fillAmount = 1.0f;
                _rankLabel.text = _currentRank.ToString ();
                _nextRankExpLabel.text = TableUserRank.GetNextExp( _currentRank ).ToString ();

                _isCompleteExpDirection = true;
                yield break;
            }

            int loopValue = ( int ) _loopCalcValue;
            bool isLoop = true;

            long loopValueCurrentRankExp = 0;
            // 랭크에 대한 퍼센테이지 계산 하여 랭크 경험치 증가
            while ( isLoop ) {
                if ( tempAcquireRankExp < loopValue ) {
                    loopValue -= loopValue;
                    loopValueCurrentRankExp = tempAcquireRankExp;

                    tempAcquireRankExp = 0;
                } else {
                    tempAcquireRankExp -= loopValue;

                    loopValueCurrentRankExp = loopValue;
                }

                tempCurrentRankExp += loopValueCurrentRankExp;
                tempNextRankExp = TableUserRank.GetNextExp( tempCurrentRank );

                if ( tempCurrentRankExp >= tempNextRankExp ) {
                    tempCurrentRankExp -= tempNextRankExp;

                    tempCurrentRank += 1;

                    GSingleton< DirectionFlags >.instance.ChageRankDirectionInfo( tempCurrentRank );
                }

                float expRate = 0.0f;

                if ( TableUserRank.GetNextExp( tempCurrentRank ) == 0 ) {
                    expRate = 1.0f;
                    isLoop = false;
                } else {
                    expRate = ( float ) ( ( ( double ) tempCurrentRankExp ) / ( double ) TableUserRank.GetNextExp( tempCurrentRank ) );

                    // 1보다 작은 수 일 때
                    if ( expRate >= 1 ) {
                        expRate = 0;
                    }
                }

                _rankGague.fillAmount = expRate;
                _rankLabel.text = tempCurrentRank.ToString ();
                _nextRankExpLabel.text = TableUserRank.GetNextExp( tempCurrentRank ).ToString ();

                yield return new WaitForSeconds( Time.smoothDeltaTime );

                if ( tempAcquireRankExp <= 0 ) {
                    isLoop = false;
                }
            }

            _isCompleteExpDirection = true;
        }

        void CompleteRankUpDirection() {
            int tempCurrentRank = _currentRank;
            long tempAcquireRankExp = _acquireUserExp;
            long tempCurrentRankExp = _currentRankExp;
            long tempNextRankExp = 0;

            bool isLoop = true;

            while ( isLoop ) {
                tempNextRankExp = TableUserRank.GetNextExp( _currentRank );
                tempAcquireRankExp -= ( tempNextRankExp - tempCurrentRankExp );

                if ( tempAcquireRankExp > 0 ) {
                    tempCurrentRank += 1;

                    tempCurrentRankExp = 0;
                } else if ( tempAcquireRankExp == 0 ) {
                    tempCurrentRank += 1;

                    tempCurrentRankExp = 0;

                    isLoop = false;
                } else {
                    isLoop = false;
                }
            }

            float expRate = ( float ) ( ( ( double ) tempCurrentRankExp ) / ( double ) TableUserRank.GetNextExp( tempCurrentRank ) );
            // 1보다 작은 수 일 때
            if ( expRate >= 1 ) {
                expRate = 0;
            }

            _rankGague.fillAmount = expRate;
            _rankLabel.text = tempCurrentRank.ToString ();
            _nextRankExpLabel.text = TableUserRank.GetNextExp( tempCurrentRank ).ToString ();
        }

        IEnumerator ProcessRewardCreatureStoneDirection() {
            RewardCreatureStone rewardStone = null;

            // 캐싱해둔 리워드에 따라 Effect 실행
            for (int i = 0; i < _responseRewardList.Count; i++)
            {
                if (i >= _maxDropCreatureCount)
                {
                    _isCompleteRewardStone = true;
                    yield break;
                }

                rewardStone = _creatureStoneImages[i].GetComponent<RewardCreatureStone>();

                // 연출 시작.
                StartCoroutine(rewardStone.RunAcquireCreatureDirection());
                // 각 리워드마다 0.15초 주기로 실행
                yield return new WaitForSeconds(0.15f);
            }


            int completeCount = 0;

            while ( true ) {
                completeCount = 0;

                for( int i = 0; i < GameHandler.data.acquireDropDataList.Count; i++) {
                    rewardStone = _creatureStoneImages[ i ].GetComponent<RewardCreatureStone>();
                    if ( rewardStone.isCompleteDirection ) {
                        completeCount += 1;
                    }
                }

                // 전부 연출 완료시 연출 종료.
                if ( completeCount == GameHandler.data.acquireDropDataList.Count ) {
                    break;
                }

                yield return null;
            }

            _isCompleteRewardStone = true;
        }

        void InitializeCreatureData() {
            GameHandler.data.blueTeamCreatures.Sort( delegate ( CreatureActivatior creature01, CreatureActivatior creature02 ) {
                return creature01.GetCreatureGameData().formation.CompareTo( creature02.GetCreatureGameData().formation );
            } );

            bool isNull = true;

            for ( Formation i = Formation.Leader ; ( int ) i < ( int ) Formation.Max ; i++ ) {
                isNull = true;

                for ( int j = 0 ; j < GameHandler.data.blueTeamCreatures.Count ; j++ ) {
                    if ( i == GameHandler.data.blueTeamCreatures[ j ].GetCreatureGameData().formation ) {
                        if ( GameHandler.data.blueTeamCreatures[ j ].GetCreatureGameData().creatureType == CreatureType.Friend ) {
                            CreatureData data = FormationDeck.current.GetCreatureData( i );

                            if ( data != null ) {
                                isNull = false;
                                _rewardCreatureLevelUp[ ( int ) i ].InitializeCreatureData( null, GameHandler.data.blueTeamCreatures[ j ] );
                            }
                        } else {
                            isNull = false;
                            _rewardCreatureLevelUp[ ( int ) i ].InitializeCreatureData( null, GameHandler.data.blueTeamCreatures[ j ] );
                        }

                        break;
                    }
                }

                if ( isNull ) {
                    _rewardCreatureLevelUp[ ( int ) i ].gameObject.SetActive( false );
                }
            }
        }

        void SetAcquireCreatureExp() {
            bool isNull = true;

            for ( Formation i = Formation.Leader ; ( int ) i < ( int ) Formation.Max ; i++ ) {
                isNull = true;

                for ( int j = 0 ; j < GameHandler.data.blueTeamCreatures.Count ; j++ ) {
                    if ( i == GameHandler.data.blueTeamCreatures[ j ].GetCreatureGameData().formation ) {
                        if ( GameHandler.data.blueTeamCreatures[ j ].GetCreatureGameData().creatureType == CreatureType.Friend ) {
                            CreatureData data = FormationDeck.current.GetCreatureData( i );

                            if ( data != null ) {
                                isNull = false;
                                _rewardCreatureLevelUp[ ( int ) i ].SetAcquireCreatureExp( ref _loopCalcValue, _acquireCreatureExp );
                            }
                        } else {
                            isNull = false;
                            _rewardCreatureLevelUp[ ( int ) i ].SetAcquireCreatureExp( ref _loopCalcValue, _acquireCreatureExp );
                        }

                        break;
                    }
                }

                if ( isNull ) {
                    _rewardCreatureLevelUp[ ( int ) i ].gameObject.SetActive( false );
                }
            }
        }

        void PrepareCreatureLevelup() {
            if ( ( int ) _clearState == 0 ) {
                return;
            }

            for ( Formation i = Formation.Leader ; ( int ) i < ( int ) Formation.Max ; i++ ) {
                for ( int j = 0 ; j < _levelupCreature.Count ; j++ ) {
                    // null 일 경우 중지
                    if ( _rewardCreatureLevelUp[ ( int ) i ].creatureData == null ){
                        break;
                    }

                    if ( _rewardCreatureLevelUp[ ( int ) i ].creatureData.creatureId == _levelupCreature[ j ].creature_id ) {
                        _rewardCreatureLevelUp[ ( int ) i ].PrepareLevelUp( _levelupCreature[ j ] );
                    }
                }
            }
        }

        IEnumerator ProcessLevelupDirection() {
            if ( ( int ) _clearState == 0 ) {
                yield break;
            }

            int levelUpCreatureCount = 0;

            for ( Formation i = Formation.Leader ; ( int ) i < ( int ) Formation.Max ; i++ ) {
                for ( int j = 0 ; j < _levelupCreature.Count ; j++ ) {
                    if ( _rewardCreatureLevelUp[ ( int ) i ].creatureData == null ) {
                        break;
                    }

                    if ( _rewardCreatureLevelUp[ ( int ) i ].creatureData.creatureId == _levelupCreature[ j ].creature_id ) {
                        StartCoroutine( _rewardCreatureLevelUp[ ( int ) i ].RunLevelUpDirection() );

                        levelUpCreatureCount += 1;
                    }
                }
            }

            int completeCount = 0;

            while ( true ) {
                completeCount = 0;

                for ( Formation i = Formation.Leader ; ( int ) i < ( int ) Formation.Max ; i++ ) {
                    for ( int j = 0 ; j < _levelupCreature.Count ; j++ ) {
                        if ( _rewardCreatureLevelUp[ ( int ) i ].creatureData == null ) {
                            break;
                        }

                        if ( _rewardCreatureLevelUp[ ( int ) i ].creatureData.creatureId == _levelupCreature[ j ].creature_id ) {
                            if ( _rewardCreatureLevelUp[ ( int ) i ].isCompleteLevelup ) {
                                completeCount += 1;
                            }
                        }
                    }
                }

                if ( completeCount == levelUpCreatureCount ) {
                    break;
                }


                yield return null;
            }

            _isCompleteCreatureLevelup = true;
        }

        void StarArchivementDirection() {
            for (int i = 0; i < GameHandler.data.starAcivementCount; i++)
            {
                _star_GObject[i].SetActive(true);
            }
        }

        IEnumerator CheckDirectionComplete() {
            while ( !_isCompleteExpDirection || !_isCompleteCreatureLevelup || !_isCompleteRewardStone ) {
                yield return null;
            }

            if( !GSingleton< StorageUser >.instance.IsRepetitionBattle ) {
                _exitButton.isEnabled = true;
            }

            // 튜토리얼 던전
            if ( GSingleton< StorageDungeon >.instance.dungeonProcessorType == DungeonProcessorType.TutorialDungeon ) {
                
                Vector3 arrowPos = _exitButton.transform.position;
                // 40 - 9 = 31 
                GameHandler.tutorial.ShowTutorialArrow( arrowPos, 0, 31 , false);

                _nextButton.isEnabled = false;
                _retryButton.isEnabled = false;
            }
            else // 일반 던전.
            {
                // 다음 단계가 존재하지 않는 경우 다음 단계 버튼으로 넘어가기 못하도록 비활성화 처리.
                int nextDungeonIndex = TableDungeon.GetLinkedDungeonNo(GSingleton<StorageDungeon>.instance.currentDungeonNo);
                if (nextDungeonIndex != -1 && TableDungeon.GetLinkedDungeonNo(nextDungeonIndex) != -1 
                    && !GSingleton<StorageUser>.instance.IsRepetitionBattle) { // 보스중에서 다음 레벨의 보스가 0으로 존재하는 경우 

                    if (GameHandler.data.regionType != RegionType.Hell) {
                        _nextButton.isEnabled = true;    
                    } else if (nextDungeonIndex <= TableInitData.GetLastHellDungeonNo(1)) {
                        // 헬 모드에서 24가 던전인 경우 다음 던전 없음.
                        _nextButton.isEnabled = true;
                    }
                }
                if( !GSingleton< StorageUser >.instance.IsRepetitionBattle)
                {
                    _retryButton.isEnabled = true;
                }
            }

            // 복수전의 경우 리트라이 비활성화
            if (!GSingleton<StorageScenario>.instance.IsCompletedTutorial(TutorialNo.RevengeBigboss)) {
                _nextButton.isEnabled = false;
                _retryButton.isEnabled = false;
            }

            if( GSingleton< StorageUser >.instance.IsRepetitionBattle == true  )
            {
                yield return new WaitForSeconds(1.5f);
                GSingleton<StorageUser>.instance.repetitionCount++;

                RetryDungeon();
            }

        }

        public void GoToMain() {
            
            if (GSingleton<StorageDungeon>.instance.dungeonProcessorType == DungeonProcessorType.ReplayDungeon) {
                // 튜토리얼 N-1-Lvl5 우리 마을에서 최초 재생에서 표시한 화살표 지우기.
                GameHandler.tutorial.HideTutorialArrow();
            }

            // 결과창에서 확인을 눌러서 메인화면으로 이동
            GSingleton< StorageDungeon >.instance.dungeonResultState = DungeonResultState.MainView;

            GameHandler.dungeonUI.GotoContentsScene();

            _exitButton.onClick.Clear();
        }

        void RetryDungeon() {
            if ( GameHandler.data.isContinuGameBySaveFile ) {
                GSingleton< StorageDungeon >.instance.lastViewNo = ViewNo.SupporterSelectListViewer;
            }

            // 재도전
            GSingleton< StorageDungeon >.instance.dungeonResultState = DungeonResultState.AgainDungeon;

            // Advent Mode Continue case
            if (GameHandler.data.regionType == RegionType.Advent && GameHandler.data.isContinuGameBySaveFile)
            {
                GSingleton<StorageDungeon>.instance.dungeonResultState = DungeonResultState.AgainAdventDungeonByContinue;

            }

            GameHandler.dungeonUI.GotoContentsScene();

            _retryButton.onClick.Clear();
        }

        public void NextDungeon() {
            if ( GameHandler.data.isContinuGameBySaveFile ) {
                GSingleton< StorageDungeon >.instance.lastViewNo = ViewNo.SupporterSelectListViewer;
            }

            GSingleton<StorageDungeon>.instance.dungeonResultState = DungeonResultState.NextDungeon;

            GameHandler.dungeonUI.GotoContentsScene();

            _nextButton.onClick.Clear();
        }
    }
}
