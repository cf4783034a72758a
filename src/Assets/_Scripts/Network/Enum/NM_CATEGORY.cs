namespace Creatures
{
    /// <summary>
    /// 뉴마크 타입
    /// @brief 
    /// </summary>
    public enum NM_CATEGORY
    {
        NONE = -1,

        STORY_REGION_OPEN,                  // 스토리 제한 오픈 컨텐츠
        RAID_BATTLE_OPEN,                   // 레이드 제한 오픈 컨텐츠
        FRIEND_REQUEST,                     // 친구 요청 오픈 컨텐츠
        EVENT_ACCUMULATE_PURCHASE,          // 누적 결제 EVENT 뉴마크
        EVENT_ACCUMULATE_PURCHASE_REWARD,   // 누적 결제 EVENT 보상 뉴마크
        EVENT_ACCUMULATE_USE,               // 누적 소모 EVENT 뉴마크
        EVENT_ACCUMULATE_USE_REWARD,        // 누적 소모 EVENT 보상 뉴마크
        EVENT_DAILY_PURCHASE,               // 일일 결제 EVENT 뉴마크
        EVENT_DAILY_PURCHASE_REWARD,        // 일일 결제 EVENT 보상 뉴마크
        EVENT_DAILY_USE,                    // 일일 소모 EVENT 뉴마크
        EVENT_DAILY_USE_REWARD,             // 일일 소모 EVENT 보상 뉴마크
        EVENT_RANK_ACHIEVE_SYSTEM,          // 랭킹 달성 EVENT 뉴마크
        EVENT_RANK_ACHIEVE_SYSTEM_REWARD,   // 랭킹 달성 EVENT 보상 뉴마크
        EVENT_RANK_ACHIEVE,                 // 누적 랭크 달성 EVENT 뉴마크
        RANK_ACHIEVEMENT_REWARD,            // 누적 랭크 달성 EVENT 보상 뉴마크
        EVENT_ATTANDANCE,                   // 출석 EVENT 뉴마크
        EVENT_ATTANDANCE_REWARD,            // 출석 EVENT 보상 뉴마크
        EVENT_GACHA,                        // 가챠 EVENT 뉴마크
        EVENT_GACHA_REWARD,                 // 가챠 EVENT 보상 뉴마크
        EVENT_SPECIAL_ARCHIEVE,             // 흔들어라 루비킹의 도전장 뉴마크
        EVENT_SPECIAL_ARCHIEVE_REWARD,      // 흔들어라 루비킹의 도전장 보상 뉴마크
        EVENT_PAYBACK_GEM,                  // 보석 환급 EVENT 뉴마크
        EVENT_PAYBACK_GACHA,                // 가챠 환급 EVENT 뉴마크
        EVENT_RUBYKING,                     // 흔들어라 루비킹 뉴마크
        EVENT_RUBYKINGRANK,                 // 루비왕 랭킹 전용 뉴마크
        EVENT_PACKAGE_BUY_RANKUP,           // 랭크업 패키지 뉴마크
        EVENT_PACKAGE_BUY_ADVENT,           // 실마릴 파편의 비밀 뉴마크
        EVENT_FIRST_PURCHASE,               // 최초 구매 뉴마크
        EVENT_RUCKYRUBY,                    // 행운의 루비 뉴마크
        EVENT_RUCKYRUBY_COUNT,              // 행운의 루비 턴 카운트 뉴마크
        VIP_REWARD,                         // VIP 뉴마크
        NEW_HARDHOP_GOODS,                  // HELLDIVE 상품 뉴마크
        ADVENT_DUNGEON_OPEN,                // ADVENT 던전 뉴마크
        ADVENTSHOP_PERIOD_GOODS,            // ADVENT상점 기간 한정 구매 뉴마크
        CARENA_NOTICE,                      // CARENA 컨텐츠 뉴마크
        CARENA_REWARD,                      // CARENA 보상 뉴마크
        CTOWER_NOTICE,                      // CTOWER 컨텐츠 뉴마크
        MAINSHOP_BANNER,                    // 메인상점 배너 뉴마크
        NEWUSER_WELCOME_EVENT,              // 신규유저 웰컴이벤트 뉴마크
        NEWUSER_WELCOME_REWARD,             // 신규유저 웰컴이벤트 보상 획득 함박 웃음 뉴마크
        FREE_ROULETTE,                      // 보석룰렛 무료이벤트 뉴마크
        MONTHLY_PACKAGE,                    // 한달 패키지
        DAILY_QUEST_REWARD,                 // 일일퀘스트 보상 알림
        GUILD_QUEST_REWARD,                 // 길드퀘스트 보상 알림
        EVENT_QUEST_REWARD,                 // 이벤트퀘스트 보상 알림
        NEWMARK_MAINQUEST,                  // 메인퀘스트(귀찮음 이벤트) 보상 알림
        NEWMARK_SUBQUEST,                   // 서브퀘스트(도전과제) 보상 알림
        NEWMARK_CONTENTSQUEST,              // 컨텐츠별 퀘스트 보상 알림
        UNPURCHASED_SPECIALBOX,             //미구입 특별 상자 알림
        UNPURCHASED_LIMITEDPACKAGE,         // 미구입 한정 패키지 알림
        EVENT_SUBSTANCE_PACKAGE,            // 누적 업무 케이스 패키지 뉴마크 (도전과제 달성보상)
    }
}
