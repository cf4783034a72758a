using UnityEngine;
using Creatures;

namespace AnimationOrTween
{
    public enum Direction
    {
        Reverse = -1,
        Toggle = 0,
        Forward = 1,
    }
    public enum DisableCondition
    {
        DisableAfterReverse = -1,
        DoNotDisable = 0,
        DisableAfterForward = 1,
    }

    public enum EnableCondition
    {
        DoNothing = 0,
        EnableThenPlay = 1,
        IgnoreDisabledState = 2,
    }

    public enum Trigger
    {
        OnClick,
        OnHover,
        OnPress,
        OnHoverTrue,
        OnHoverFalse,
        OnPressTrue,
        OnPressFalse,
        OnActivate,
        OnActivateTrue,
        OnActivateFalse,
        OnDoubleClick,
        OnSelect,
        OnSelectTrue,
        OnSelectFalse,
    }
}


namespace Creatures
{
    public enum AbilityState
    {
        None = 0,
        Enable = 1,
        Disable = 2,

    }
    public enum AbilityStatusType
    {
        None = 0,
        Option = 1,
        Ability = 2,
        Count = 3,
    }
    public enum AbilityType
    {
        None = 0,
        Counter = 1,
        Evasion = 2,
        Fighter = 3,
        Pierce = 4,
        RecoveryIncrease = 5,
        HotRatio = 6,
        Revive = 7,
        AtkRatio = 8,
        AtkValue = 9,
        DefValue = 10,
        HpValue = 11,
        AtkMulti = 12,
        DefMulti = 13,
        DefRatio = 14,
        HpMulti = 15,
        HpRatio = 16,
        HotValue = 17,
        DamageValue = 18,
        CriticalRatio = 19,
        DamageReduce = 20,
        IncreaseDamageByRace = 21,
        ReduceByRace = 22,
        WeakPointCounter = 23,
        WeakPointPierce = 24,
        ShieldRatio = 25,
        IncreaseDamageByElemental = 26,
        ReduceByElemental = 27,
        Count = 28,
    }

    public enum AchieveFunction
    {
        None = 0,
        PvpWin = 1,                     //pvp승리
        GetLadder = 2,                  //pvp승급
        AttainLeague = 3,               //최고league
        SummonSupport1 = 4,             //Normal 지원 소환
        SummonSupport2 = 5,             //Hero 지원 소환
        RaidComplete = 6,               //레이드 클리어
        LastAttack = 7,                 //레이드 최종 보스 공격
        EnforceSupport = 8,             //지원보상
        InventoryCount = 9,             //인벤토리 개수
        EnForceCreature = 10,           //크리처 강화
        EvolutionCount = 11,            //진화
        HighRarityNurture = 12,         //높은 등급 크리처 육성
        ClearRegion = 13,               //리전클리어
        ClearDungeon = 14,              //던전클리어
        ClearAdventDungeon = 15,        //어드밴드클리어
        VipGrade = 16,                  //VIP등급
        UserRank = 17,                  //Player Level
        ContinuePlayCount = 18,          //Continue 여부 체크
        PvpEnter = 19,                  //Pvp 입장
        CreatureUpgradeCount = 20,      //크리처 진화 횟수
        CreatureMixCount = 21,          //크리처 합성 횟수
        ChallengeArenaKill = 22,        //대전상대 처치
        ChallengeTowerFloor = 23,       //도전의 탑 n층 도달
        InviteFriend = 24,              //친구 초대
        HardModeClearRegion = 25,       //어려움 리전 클리어
        HellModeClearRegion = 26,       //악몽의 리전 클리어
        TranscendCreature = 27,         //크리처 초월
        FeedTranscendCount = 28,        //크리처 초월 주입 횟수
        GetCreaturePoint = 29,          //크리처 포인트 획득 (보유)
        ChallengeArenaWaveClear = 30,   //대전 연승기록
        EnForceItem = 31,               //장비 강화 횟수
        FeedItemEvoCount = 32,          //장비 진화
        HighGradeNurtureItem = 33,      //높은 등급 장비 육성
        HighGradeNurtureItemEvo = 34,   //높은 등급 장비 진화
        GetLegendCreature = 35,         //레전드 등급 크리처 소환 (보유)
        GetLegendItem = 36,             //레전드 등급 장비 획득 (보유)
        WeaponInventoryCount = 37,      //무기 인벤토리 개수
        ProtectionInventoryCount = 38,  //방어구 인벤토리 개수
        AccessoryInventoryCount = 39,      //액세서리 인벤토리 개수
        RuneInventoryCount = 40,        //룬 인벤토리 개수
        ItemUpgradeCount = 41,          //크리처 장비 합성 횟수
        GetItemPoint = 42,              //장비 포인트 획득 (보유)
        GetTotalPoint = 43,         //무기,방어구,액세서리,룬,크리처,크리처장비 포인트 합계
        Count = 44,
    }
    public enum ActiveType
    {
        None = 0,
        Instant = 1,
        Charge = 2,
        Leader = 3,//리더 스킬
        Dungeon = 4,
        BuyBuff = 5,//구매 버프 스킬
        GuildBuff = 6,//길드 버프 스킬
        Count = 7,
    }

    public struct AnimImageText
    {
        public AnimTextType _animTextType;
        public GameObject _animTextGObject;
        public SoundSource _soundSource;
        public UISprite _spriteText100;
        public UISprite _spriteText10;
        public UISprite _spriteText1;
        public UIGrid _uiGrid;
    }

    public enum AnimTextType
    {
        None = -1,
        StartGame,
        BattleStart,
        ClearDungeon,
        EnemyTurn,
        PlayerTurn,
        Defeat,
        GiveUp,
        ChallengeArenaTimeOver,
        ChallengeArenaClear,
        BossAreaWarning,
        NextArea,
        WinPvP,
        LosePvP,
        DrawPvP,
        NextWave,
        Blitz,
        Count,
        AllMaxSize = Count,
    }

    public enum AreaType
    {
        None = 0,
        BigBoss = 1,
        Boss = 2,
        Battle = 3,
        Raid = 4,
        RaidBoss = 5,
        Normal = 6,
        Arena = 7,
        Blitz = 8,
        ArenaFire = 9,
        ArenaForest = 10,
        ArenaWater = 11,
        ArenaLight = 12,
        ArenaDark = 13,
        ArenaNeutral = 14,
        Count = 15,
    }

    public enum AttachUINo
    {
        CreatureDeck = 1,
        CreatureInventory = 2,
        ItemWeaponInventory = 3,
        ItemProtectionInventory = 4,
        ItemAccessoryInventory = 5,
        ItemRuneInventory = 6,
        CreatureDeckPopup = 11,
        CreatureInventoryPopup = 12,
        ItemWeaponInventoryPopup = 13,
        ItemProtectionInventoryPopup = 14,
        ItemAccessoryInventoryPopup = 15,
        ItemRuneInventoryPopup = 16
    }

    public enum AttackDir
    {
        Start = -1,
        TopLeft = 0,
        Top = 1,
        TopRight = 2,
        Left = 3,
        Right = 4,
        BottomLeft = 5,
        Bottom = 6,
        BottomRight = 7,
        Count = 8,
        Max = 8,
        End = 8,
    }

    public enum AttackState
    {
        None = -1,
        AttackFront = 0,
        AttackBack = 1,
    }
    public enum AutoButtonStep
    {
        OFF,

        NORMAL_STEP,
        AUTO_STEP01,
        AUTO_STEP02,
        COUNT
    }
    public enum AutoLoopMode
    {
        NONE = 0,   // 아무것도 아님

        DUNGEION,   // 던전 전투
        PvP         // 대전 전투
    }

    //백키 상태
    public enum BACKKEY_STATE
    {
        ENABLE,
        DIALOG_OPEN,
        TUTORIAL_OPEN,
        TUTORIAL_ARROW_OPEN,
        WAIT,
        DISABLE,
    }

    public enum BossMove
    {
        None = 0,
        BossMove00 = 1,
        BossMove01 = 2,
        BossMove02 = 3,
        NotBossMove03 = 4,
        BossMove04 = 5,
        BossMove05 = 6,
        BossMove06 = 7,
        NotBossMove07 = 8,
        BossMove08 = 9,
        BossMove09 = 10,
        BossMove10 = 11,
        Count = 12,
    }
    public enum BossPatternType
    {
        None = 0,
        Shuffle = 1,
        Normal = 2,
        Count = 3,
    }
    public enum ButtonFunc
    {
        None = 0,
        GuildRaidView = 1,          //길드레이드 입장 버튼
        JoinAccept = 2,             //길드가입 수락
        JoinReject = 3,             //길드가입 거절
        CreaturePopupOn = 4,        //길드레이드 슬롯 팝업(크리처 팝업)
        SupportCreatureView = 5,    //장착 창
        PlayReplay = 6,             //리플레이 대전
        ItemPopupOn = 7,            //길드레이드 슬롯 팝업(아이템 팝업)
        Count = 8,
    }

    public enum CallTheEvent
    {
        Active = 0,
        DeActive = 1,
        Destroy = 2,
        Instantiate = 3,
        OpenPopup = 4,
    }

    public enum CameraShakeType
    {
        None = -1,
        NormalAttack = 0,    // 일반 크리티컬
        CriticalAttack = 1,  // 상위 크리티컬
        RangeSkill = 2,  // 스킬 공격
        BigBossAppear = 3,
        Managed = 4,    //관리

    }
    public enum ChatMessageType
    {
        None = 0,
        Mail = 1,
        Log = 2,
        Chat = 3,
        Notice = 4,//공지사항
        ChatLog = 5,
        Count = 6,
    }
    public enum ChatType
    {
        None = 0,
        UserNickNameInput = 1,     //닉네임 입력
        GuildNameInput = 2, //길드 이름 입력
        ChatingInput = 3,   //채팅 입력
        ReplayShareInput = 4,   //리플레이 공유 입력
        RequestInput = 5,       //요청 입력창
        GuildNoticeInput = 6,  //길드 공지사항 입력
        GuildJoinInput = 7,     //길드 가입 인사말 입력
        Count = 8,
    }
    public enum ChattingViewType
    {
        AllChat = 1,
        GuildChat = 2,
    }

    public enum ClearRegionState
    {
        NotClear = 0,
        Clear = 1,
        NotGetReward = 2,
    }
    public enum CombatState
    {
        None = -1,  //dummy
        StartGame = 0, // 전투 시작 및 게임 준비 컷씬 같은 거 제어
        SelectTile = 1,  //타일 선택
        SelectTileEnemy = 2,  //타일 선택 Enemy
        UseSkill = 3,  //스킬 사용
        MoveMouse = 4,   //마우스 이동 처리
        Move = 5, //플레이어 이동
        MovePvP = 6, //플레이어 이동 (PVP)
        Jump = 7, //다른 에어리어로 이동 처리
        AISkill = 8,  //AI 스킬
        AIMove = 9, //몬스터 이동
        PvPEnemyMove = 10, //타겟에게 접근 (PVP)
        ProcessReplayCommand = 11,  //리플레이 처리
        ShowReplayMove = 12, //리플레이 이동
        ShowReplaySkill = 13, //리플레이 스킬
        Stay = 14,	//타일 선택하다 마우스 떄면 제자리로
        RunChargedSkill = 15,  //차징 스킬 실행
        Combat = 16, //임팩트와 연출 처리
        CheckAreaClear = 17, //에어리어 클리어 체크
        UpdateFieldSkill = 18,  //필드 스킬 갱신
        ChangeTurn = 19, //턴 변경하는 부분
        PrepareTurn = 20, //우선권 설정, 현재 턴을 시작해야할 종족 설정
        MoveArea = 21, //에어리어 이동
        Result = 22,
        ResetPickingData = 23,
        OpenPopup = 24,
        SimpleSnapShot = 25, //간략한 스냅샷 처리

        Count,
    }
    public enum ConnectTarget
    {
        None = -1,
        develop = 0,
        qc = 1,
        live = 2,
    }
    public enum ConquestState
    {
        None = 0,
        Open = 1,
        Clear = 2,
    }
    public enum ContentsType
    {
        None = 0,
        PVPMainView = 1,
        RaidView = 2,
        GuildMainView = 3,
        CreatureInvView = 4,
        WorldMapNormalView = 5,
        ShopItemListView = 6,
        ChallengeArenaView = 7,
        ChallengeTowerListView = 8,
        FriendsSearchView = 9,
        ItemWeaponInvView = 10,
        WorldMapRuinsView = 11,
        WorldMapAdventView = 12,
        WorldMapHardView = 13,
        WorldMapHellView = 14,
        DungeonClearView = 15,
        SpecialCreatureView = 16,
        Count,
    }

    public enum CostType
    {
        None = 0,
        Ap = 1,
        Bp = 2,
        Cp = 3,
        Gem = 4,
        Gold = 5,
        Gp = 6,
        Cash = 7,
        Count = 8,
    };

    public enum CreatureAIType
    {
        None = 0,
        MaxDamage = 1,
        SecondDamage = 2,
        ThirdDamage = 3,
        Chaser = 4,
        Recover = 5,
        RandomMove = 6,
        RunAway = 7,
        Count = 8,
    }

    public enum CreatureGrade
    {
        None = 0,
        GradeNormal = 1,
        GradeHero = 2,
        GradeUnique = 3,
        GradeLegend = 4,
        Count = 5
    }

    public enum CreatureItemGrade
    {
        None = 0,
        GradeNormal = 1,
        GradeHero = 2,
        GradeUnique = 3,
        GradeLegend = 4,
        Count = 5,
    }

    public enum CreatureItemType
    {
        None = 0,
        Weapon = 1,//무기
        Protection = 2,//방어구
        Accessory = 3,//액세서리
        Rune = 4,//룬
        Dedicated = 5,//전용장비
        Count = 6,
    }

    public enum CreatureMixType
    {
        None = 0,
        MixNormal = 1,
        MixHero = 2,
        MixUnique = 3,
        MixLegend = 4,
        Count = 5,
    }

    public enum CreaturePopupStyle
    {
        NONE = -1,
        LAYOUT_DEFAULT = 0,
        LAYOUT_INFO = 1,
        LAYOUT_INFO_NOGETINFO = 2, // 추출
        LAYOUT_UPGRADE_CREATURE = 3,
        LAYOUT_CREATUREBOOK = 4,
        Count = 5,

    }

    public enum CreatureRarity
    {
        None = 0,
        E = 1,
        D = 2,
        C = 3,
        B = 4,
        A = 5,
        S = 6,
        SS = 7,
        SSS = 8,
        Count = 9,  //카운트
    }

    public enum CreatureStatType
    {
        None = 0,
        Attacker = 1,   //공격형
        Balance = 2,    //균형형
        Defender = 3,   //방어형
        Healer = 4,     //지원형
        Mage = 5,       //마법형
        All = 6,        //종합
        BossBalance = 7,    //균형형보스
        BossAttacker = 8,   //공격형보스
        BossDefender = 9,   //방어형보스
        BossHealer = 10,    //지원형보스
        BossMage = 11,      //마법형보스
        Count = 12,
    }
    public enum CreatureType
    {
        None = -1,
        Player = 0,
        TestPlayer = 1,
        TestEnemy = 2,
        Enemy = 3,
        Friend = 4,
        NormalNPC = 5,
        DivdeNPC = 6,
        BigBossNPC = 7,
        BigBossCombineNPC = 8,
    }
    public enum CrowdControlType
    {
        None = 0,
        Bind = 1,		// 속박
        Disarmament = 2,	// 무장해제
        Stun = 3,		// 기절
        Count = 4,
    }

    public enum DailyQuestFunction
    {
        None = 0,
        ClearDungeon = 1, // 던전 n클리어(noraml,hard,adven)
        ClearEventDungeon = 2, // 어드벤드 n클리어
        PvpEnter = 3, // 대전 입장 n회
        RaidEnter = 4, // 레이드 입장 n회
        EnForceCreature = 5, //크리처 강화 n회
        SkillUpCount = 6, //스킬 강화 n회
        ChallengeArenaEnter = 7,  //대전 입장
        ChallengeTowerEnter = 8,  //도전의탑 입장
        HardModeClearDungeon = 9, //어려움 리전 클리어
        SnsFriendInvite = 10, //친구초대
        SupportCreature = 11, //지원크리처 사용 n회
        HellModeClearDungeon = 12, //악몽의 리전 클리어
        ChallengeArenaWaveClear = 13, //대전 연승기록
        ChallengeTowerGoldCollect = 14, //도전의 탑 골드 획득
        EnForceItem = 15,  //장비 강화 n회
        DailyQuestCount = 16, //일일퀘스트 개수
        Count = 17,
    }

    // 공격 데미지 출력 폰트 사이즈 종류
    public enum DamageFontSizeType
    {
        None = -1,
        TypePlus = 0,
        TypeMinus = 1,
        TypeDefault = 2,
    }

    public enum DamageType
    {
        None = 0,
        Attack = 1,
        Pierce = 2,
        PierceWeakPoint = 3,
        Counter = 4,
        CounterWeakPoint = 5,
    }
    public struct DefenderInfo
    {
        public CreatureActivatior _creature;
        public float _defense;

    }
    public enum DieState
    {
        None = -1,
        DieByHP = 0,
        ReviveByHP = 1,
        Dying = 2,
        Reviving = 3,
        EndDie = 4,
        EndRevive = 5,
        Divide = 6,
        DivideAndAppear = 7,
    }

    public enum DownloadMode
    {
        None = 0,
        Ftp = 1,
        Http = 2
    }

    public enum DropType
    {
        None = 0,
        DungeonDrop = 1,
        Count = 2,
    }

    public struct DungeonDropData
    {
        public ItemType _itemtype;
        public int _tableIndex;
    }

    public enum DungeonProcessorType
    {
        None = 0,
        StoryDungeon = 1,
        ArenaDungeon = 2,
        ReplayDungeon = 3,
        TutorialDungeon = 4,
        ChallengeArenaDungeon = 5,
        ChallengeTowerDungeon = 6,
    }
    public enum DungeonResultState
    {
        None = 0,
        MainView = 1,
        AgainDungeon = 2,
        AgainAdventDungeonByContinue = 3,
        NextDungeon = 4,
        AbandonDungeon = 5,
        MoveInventory = 6,
        MoveShop = 7,
    }

    public enum DungeonState
    {
        Normal = 0,   //오픈 되었지만 클리어하지 못한 상태
        Cleared = 1,  //클리어 됐음 클리어 표시
        New = 2,      //지역 클리어 후 오픈 된 상태
        Lock = 3,
        NotEnter = 4,
    }

    public enum DungeonType
    {
        None = 0,
        RandomArea = 1,
        InOder = 2,
        Count = 3
    }

    public enum EffectActionType
    {
        None = 0,
        Normal = 1,
        FallDown = 2,
        Straight = 3,
        Count = 4
    }

    public enum EffectSprayType
    {
        None = 0,		//기본 패턴
        Serial = 1,		//연속나오는 패턴
        Once = 2,		//단일 나오는 패턴
        Count = 3,
    }

    public enum EffectTargetType
    {
        None = 0,
        Tile,
        Target,
        WideRandom,
        WideOnce,
        ExceptOnTile,
        Count,
    }

    public enum EffectType
    {
        None = 0,
        Normal = 1,
        Dust = 2,
        Ability = 3,
        Skill = 4,
        Revive = 5,
        HealAbility = 6,
    }
}
