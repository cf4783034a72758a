namespace Creatures
{
    public enum ItemType
    {
        None = 0,
        Ap,                             // 배틀 어택 포인트
        Bp,                             // 배틀 배틀 포인트
        Cp,                             // 영웅 배틀 포인트
        Gem,                            // 보석
        Gold,                           // 재화
        Gp,                             // 길드 가입 한 사람만 받을 수 있는 포인트. 길드 컨텐츠 기본 재화 이 포인트가 있어야 길드 가입 및 길드 스킬 구매가 가능
        Cash,                           // 실제 현금으로 구매한 한 결재내역
        Creature,                       // 유저 수령용
        User_Exp,                       // 유저 경험치
        ChangeNickName,                 // 이름 변경권
        ChangeGuildName,                // 길드 이름 변경권
        GuildBuff,                      // 길드 박사님 초위압 버프
        Gacha,                          // 직업 가챠
        DeckExpantion,                  // 영웅 덱 확장권
        InventoryExpantion,             // 아이템 인벤 확장권
        ContinuePlay,                   // 유적 컨티 뉴 게임
        RaidLastAttack,                 // 자유패 소환권 (길드 레이드)
        ExtraEnforce,                   // 강화석
        ResetRequestEnforce,            // 초기화권
        ResetFriendAccompany,           // 여신강림
        RetentionGem,                   // 잔류 복귀 보상 보석
        OverChat,                       // 1000자 이상 넘어간 채팅 텍스트 받아드리는 아이템
        GachaTicket,                    // 보유 영웅 뽑기 티켓
        CreatureMix,                    // 영웅 합치기 매트리얼
        CreateGuild,                    // 길드 생성권
        RetentionBox,                   // 잔류 복귀 상자
        VipRefresh,                     // VIP 상점 리프래쉬권
        PackageItem,                    // 패키지 아이템
        CpGacha,                        // CP 가챠권
        GoldBuff,                       // 광부의 개미굴
        GemRoulette,                    // 작은 쥐덫
        SweepTicket,                    // 소탕권
        EventGacha,                     // 이벤트 가챠 보석 증정
        StreakGacha,                    // 연속출석 영웅 뽑기 티켓
        Token,                          // 지정된 종류 조각 조합
        RandomToken,                    // 하나의 조각만을 조합
        AgainMix,                       // 초월
        GemSpecialRoulette,             // 보석 특수 룰렛
        RetryRoulette,                  // 재도전 룰렛
        SpecialRoulettePoint,           // 보석 룰렛 포인트
        GuildGold,                      // 길드 골드
        ChangeGuildAbility,             // 1회용 길드 스킬 레벨업권
        AchievePackageItem,             // 업적 패키지 아이템(도전과제 달성보상)
        LuckyRubyFestivalItem,          // 행운의 루비 페스티벌 보상 아이템
        RaidDown,                       // 레이드 단계 하향
        DC,                             // 장비 배틀 포인트
        RandomDC,                       // 장비 배틀 포인트를 뽑기 수만큼 지급하는 뽑기권
        RP,                             // 보석 룰렛 포인트
        ItemGachaTicket,                // 보유 무기 뽑기 티켓

        InventoryExpansion,             // 일반 인벤토리 확장권
        WeaponInventoryExpansion,       // 무기 인벤토리 확장권
        ProtectionInventoryExpansion,   // 방어구 인벤토리 확장권
        AccessoryInventoryExpansion,    // 악세사리 인벤토리 확장권
        RuneInventoryExpansion,         // 룬 인벤토리 확장권
        DedicatedInventoryExpansion,    // 전용 인벤토리 확장권

        CreatureItem,                   // 영웅 유저 수령용

        MixRecipe,                      // 장비 조합법
        AD,                             // 어둠의 인장
        RandomAD,                       // 어둠의 인장

        ChTwRecharge,                   // 도전의탑 팩의 재도전 횟수 충전 아이템
        ChTwSet,                        // 도전의탑 팩의 초기화 아이템

        ItemGacha,                      // 통합 장비 가챠
        StreakItemGacha,                // 연속출석 무기 뽑기 티켓
        EventItemGacha,                 // 이벤트 통합 장비 가챠

        UnequipItem,                    // 전특탑에서 얻어오는 장비해제권(type:22)

        TutorialMix,                   // 튜토리얼 합치기 매트리얼

        SubstancePackageItem,           // 업무 케이스 패키지의 선물 개념 아이템

        SpecialBox,                     // 특별 상자

        LimitedPackageItem,             // 한정 패키지의 선물 개념 아이템
		SelectTicketCreature,			// 영웅/전설 영웅 선택 티켓
		SelectTicketItem,               // 무기/전설 무기 선택 티켓

        Count,
    }
}
