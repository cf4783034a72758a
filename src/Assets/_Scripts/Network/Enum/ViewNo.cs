
namespace Creatures
{
    /// <summary>
    /// 로비(Contents 씬)의 뷰 번호.
    /// LayoutRoot 의 3_ContentView 아래 뷰 오브젝트 이름 "<번호>_<이름>" 의 번호이고,
    /// GameContentsViewSetting 테이블(931)과 튜토리얼 데이터가 쓰는 번호이다.
    /// </summary>
    public enum ViewNo
    {
        None = 0,

        MainUIView = 1,             // 로비 메인
        WorldMapView = 2,           // 월드맵

        Creature = 10,              // 크리처 (인벤토리/덱)
        Mix,                        // 합성
        Reinforce,                  // 강화
        Evolution,                  // 진화
        Upgrade,                    // 승급
        Transcendence,              // 초월
        MultipleSell,               // 한꺼번에 팔기
        CreatureBook,               // 도감
        SpecialMixListView,         // 특수 합성

        WeaponInventory = 20,       // 무기 인벤토리
        ProtectionInventory,        // 방어구 인벤토리
        AccessoryInventory,         // 악세서리 인벤토리
        RuneInventory,              // 룬 인벤토리
        ItemEquipView,              // 장비 장착
        ItemReinforce,              // 장비 강화
        ItemEvolution,              // 장비 진화
        ItemUpgrade,                // 장비 레벨업

        PVP = 30,                   // PvP 메인
        PvpSelectDeckView,          // PvP 덱 선택
        BattleRecordListViewer,     // 전투 기록
        LeagueMyListViewer,         // 내 리그
        LeagueTopListViewer,        // 상위 리그

        ChallengeModeView = 40,     // 도전 모드
        ChallengeTowerView,         // 시련의 탑
        ChallengeTowerListView,     // 시련의 탑 층 목록
        ChallengeArenaView,         // 도전의 투기장
        EventDungeonModeView,       // 이벤트 던전
        SupporterSelectListViewer,  // 지원자 선택

        GuildMain = 50,             // 길드 메인
        GuildListViewer,            // 길드 목록
        GuildMemberListViewer,      // 길드원 목록
        GuildAbilityView,           // 길드 스킬
        GuildRaidView,              // 길드 레이드
        GuildRequestUpgradeView,    // 레벨업 요청

        FriendsListView = 60,       // 친구 목록
        FriendsFindListView,        // 친구 찾기
        FriendsRequestListView,     // 보낸 친구 요청
        FriendsResponseListView,    // 받은 친구 요청
        FriendsRemoveListView,      // 친구 삭제
        VisitUIView,                // 다른 유저 정보

        RankingUserRankListView = 70,   // 유저 랭킹
        RankingPvpTopListView,          // PvP 랭킹
        RankingArenaListView,           // 투기장 랭킹
        RankingBookPointListView,       // 도감 랭킹

        Mail = 80,                  // 우편
        AchievementsView,           // 업적
        PurchaseEventListViewer,    // 구매 이벤트
        ShopItemView,               // 상점
        OptionSettingView,          // 설정
    }
}
