namespace Creatures
{
    /// <summary>
    /// 메시지 파싱 타입
    /// @brief 
    /// </summary>
    public enum MessageParsingType
    {
        None = 0,

        Normal,                     // 일반
        LeagueReward,               // 리그 보상
        RaidReward,                 // 레이드 보상
        NewJoinedMember,            // 새로운 멤버가 가입하였습니다.

        ChangeGuildMaster,          // 길드 마스터 변경
        ChangeGuildName,            // 길드 이름이 변경되었습니다.
        SummonedComplete,           // 레이드 보스 소환몬스터가 처치되서 보스가 소환되었습니다.
        SuccessRaid,                // 레이드에 성공하였습니다!
        FailRaid,                   // 레이드에 실패하였습니다!

        JoinRequest,                // 유저님의 가입 신청이 도착하였습니다.
        AcceptRequest,              // 가입 요청이 승인되었습니다.
        RejectRequest,              // 가입 요청이 거부되었습니다.
        GetGoodCreature,            // zsd1의 소환.
        LeaveGuild,                 // 탈퇴

        ChangeMemberLevelUp,        // 길드원 승진.
        ChangeMemberLevelDown,      // 길드원 강등.
        KickOutMember,              // 길드원 추방.

        BonusGemMail,               // 마스터의 격리소 덕택에  혹은 길드 가입으로 보너스.
        SupportRequest,             // 친구 도우미 대여 요청 메일
        ReplayShare,                // 리플레이 공유
        CreatureMaxLevel,           // 영웅 레벨 Max 달성

        AttendanceReward,           //출석 보상
        MonthlyReward,              //월급 보상
        TutorialRewardMail,         //튜토리얼 보상

        GuildAttendanceReward,      //길드 출석 보상
        ComeBackReward,             // 복귀 유저 보상
        CouponReward,               // 쿠폰 보상

        StreakAttendanceReward,     // 연속 출석 보상
        CloseBetaTestReward,        // 크리틀 비공개 테스트 유저 보상
        OpenBetaStartReward,        // 크리틀 오픈 베타 기간동안 게임에 접속한 유저 보상

        ComeBackRetentionReward,    // 복귀 유저 보상
        OpenBetaStartRetentionReward, // 크리틀 오픈 베타 기간동안 게임에 접속한 유저 보상

        PackageItemMail,            // 패키저 아이템 (상점에서 구매할시 바로 우편함으로)
        SupportedCreature,          // 지원받은 영웅들 (배틀시작시 우편함으로 보내는 지원받은 내용)
        GiveKeyCreature,            // 주인공 영웅 수령
        ChallengeArenaReward,       // 도전의 탑 소탕 보상 우편
        FriendPresent,              // 친구 선물 보상

        SweepTicketRewrd,           // 유적던전 소탕권 결과물
        FriendHelpReward,           // 도우미 사용 보상
        RecommendReward,            // 초대 코드에 대한 보상
        TakeRecommendReward,        // 초대 코드를 가진 유저들이 일정 수준의 업적을 달성했을때 지급
        RecommendCumulationReward,  // 초대 코드 일정 인원 당첨.
        FirstPurchaseReward,        // 최초구매 일정 금액 이상 결제 시 5장 보상
        HighUpgradeSuccess,         // 고급 강화성공

        ChangeGuildLevel,           // 길드레벨 변경으로 인한 보상EP를 획득한 유저.
        LearnGuildAbility,          // 길드 스킬을 배운 유저.
        ChangeGuildAbility,         // 1회용 길드 스킬 레벨업권 습득 결과.

        AcquiredPrivateGuildExp,    // 유저가 획득한 개인 길드 경험치.
        AcquiredPrivateGuildGold,   // 유저가 획득한 개인 길드 골드.
        BuyingGuildItem,            // 길드 상점 구매 결과.
        ReceivingGuildItem,         // 길드 레벨을 통해 길드 상점에서 구매하는 아이템
        MasterAuthoriyAutoDelegation,   // 마스터 권한 자동 위임 우편

        TowerFirstClrearReward,     // 무한의 탑 최초 클리어 보상

        LuckyRubyFestivalGainRuby,  // 행운의 루비 페스티벌 보유 루비를 획득한 유저
        RaidLevelDown,              // 레이드 단계 하향
        TranscendSuccess,           // 영웅의 초월
        GiveKeyCreatureReward,      // 최초의 영웅 소환 보상
        DamageTotalReward,          // 레이드/어드벤트 전투 종료 시 유저에게 데미지 총합 보상

        GuildRaidReward,            // 길드레이드
        ArenaClearReward,           // 도전의 탑 보상
        ArenaWaveReward,            // 도전의 탑 소탕
        GetGoodItem,                // 좋은 장비 획득
        ItemEvoSuccess,             // 장비 진화 성공

        WelcomeReward,              // 복귀 유저 보상 이벤트
        HighItemUpgradeSuccess,     // 장비 고급 강화 성공

        RubyKingRankReward,         //루비왕 랭킹 보상 우편
		CreatureGachaPaybackEvent,	// 영웅 가챠 환급 이벤트(cp가챠, 특수가챠, 영웅가챠)
        SubstancePackReward,        // 업적 패키지 (도전과제 달성보상)
		CreatureItemGachaPaybackEvent, // 보유 무기 가챠 환급 이벤트(전용 무기 가챠, 보유 무기 특수가챠, 보유 무기 가챠)
        LimitedPackageItem,         // 한정 패키지 선물 상자 보상

        AccumulationGemChargeReward,    // 누적 보석 충전 보상
        AccumulationGemConsumeReward,   // 누적 보석 소비 보상
        DailyGemChargeReward,           // 일일 보석 충전 보상
        DailyGemConsumeReward,          // 일일 보석 소비 보상

		ItemMaxLevel,               // 유니온 최고레벨 달성
        
        Count,

        // ChatData 가 쓰는 이름 (같은 메시지의 다른 이름)
        NORMAL = Normal,
        UPGRADE_BEST_ONLY = HighUpgradeSuccess,
        ALL_UPGRADE = HighItemUpgradeSuccess,
        CHANGE_NICKNAME = Count + 1, // 닉네임 변경 (이 번호의 메시지는 서버가 보내지 않는다)
    }
}
