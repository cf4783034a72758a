
namespace Creatures
{
    /// <summary>
    /// Popup no Class
    /// @brief 
    /// </summary>
    public enum PopupUINo
    {
        SystemSmallPopup = 1,       // 시스템 팝업 Small - 조건 없음 (설명/확인 버튼)
        SearchPopup,                // 검색 팝업
        HelpPopup,                  // 다목저 보급용 도움말 팝업
        IconCostValuePopup = 10,    // 아이콘을 눌렀을 때 출력하는 팝업 - 잡다한 거 (보유/비용 버튼)


        PortraitSmallPopup = 20,    // 컴팩트한 포트레이트 팝업 (Small)
        PortraitLargePopup,         // 컴팩트한 포트레이트 팝업 (Large)
        PortraitMailPopup,         // 컴팩트한 포트레이트 팝업 (우편에서 일일 뽑기 결과 전체 출력시 사용을 위해서 새로 추가)
        ItemInfoPopup,              // 아이템 정보보는 팝업
        SelectTicketPopup,          // 선택권(무기/방어구/전설 무기/악세서리/어둠의 인장/형상석/영광의 증표/영웅/전설 영웅/이벤트 던전 입장권) 팝업


        InputSmallPopup = 30,       // 입력창 팝업 (Small)
        InputMiddlePopup,           // 입력창 팝업 (Middle)
        InputLargePopup,            // 입력창 팝업 (Large)


        BenefitPopup = 40,

        GuildOptionPopup = 51,                // 길드 옵션 창
        GuildAbilityEquipPopup,              // 길드 스킬 장착 팝업
        GuildGoldDonatePopup,                // 골드 기부 팝업
        GuildAttendanceRewardPopup,          // 출석 보상 팝업
        GuildRankingPopup,                  // 길드 랭킹
        GuildActivityLogListPopup,           // 길드 활동 기록
        GuildRaidHistoryPopup = 58,          //레이드 기록 팝업
        GuildRaidRankingPoup,                //레이드 랭킹 팝업
        GuildRaidRewardPopup,                //레이드 보상 팝업

        ShopPopup = 61,                 // 상점 팝업
        PackageInfoPopup,               // 패키지 정보 보기 팝업

        DailyRewardPopup = 70,              // 일일 보상

        SkillLevelUpPopup = 80,             // 스킬창
        SkillUpgradeLevelUpPopup,           //스킬 레벨업 팝업

        BuffHelpPopup = 90,

        ChallengeArenaRankingPopup = 91,    // 도전의 탑 랭킹
        ChallengeArenaRewardPopup,          // 도전의 탑 보상
        ChallengeArenaDeckPopup,            // 도전의 탑 보스        

        CreaturePopup = 100,
        GambleDirectionPopup,               // 강화 연출용 팝업.
		EvolutionDirectionPopup,            // 진화 연출용 팝업.
		UpgradeDirectionPopup,              // 승급 연출용 팝업.
		BigGambleDirectionPopup,            // 큰 강화 연출용 팝업.
		CpGambleDirectionPopup,             // Cp 강화 연출용 팝업.
		MixDirectionPopup,              // 합성 연출용 팝업.
		ReinforceDirectionPopup,    // 강화 연출용 팝업.
		BigCpGambleDirectionPopup,  // 큰 Cp 강화 연출용 팝업.
		TranscendenceDirectionPopup,     // 초월 연출용 팝업.
		GachaTicketDirectionPopup,      // 뽑기권 연출용 팝업.


		SpecialMixPopup = 120,

        ItemPopup = 150,                    // 장비 팝업

		ItemLevelUpDirectionPopup, //< 레벨업 연출용 팝업.
		ItemEvolutionDirectionPopup, //< 진화 연출용 팝업.
		ItemGambleDirectionPopup, //< 강화 연출용 팝업.
		ItemBigGambleDirectionPopup, //< 튜토 전용 강화 연출용 팝업.
		ItemReinforceDirectionPopup, //< 강화하기 연출용 팝업. (에너지죽 쒒당)
		
        CreditPopup = 200,

        BonusRoulettePopup = 300,

        SelectLanguagePopup = 301,

        StarRewardPopup = 303,

		FirstPurchaseEventPopup = 306,

        LevelUpRequestPopup = 310,          // 레벨업 재촉 팝업
        LevelUpSupportPopup = 311,			// 파티원 Support 팝업

        StoryModeSelectPopup = 320,
        
        DungeonHelpPopup = 330,            // 일일 도전 보상 팝업
        GetInfoCreaturePopup = 400,         // 영웅 획득 정보 팝업

        RecommendEventPopup = 401,          // 추천인 이벤트
        InviteSNSFriendsListPopup = 402,    // SNS 게임 친구 추천 팝업

        PurchaseEventPopup = 403,           //구매 유도 팝업
        NewUserDailyRewardpopup = 404,		//신규 유저 웰컴 보상 팝업

        SweepTicketPopup = 500,


        HotTimePopup = 602,
        MailReceiveAllPopup = 603,          // 우편 전체 받기 팝업
        SMSPurchasePopup = 604,             // SMS 결제 사용시 동의 팝업

        RaritySelectPopup = 605,            // 한꺼번에 팔기 레어리티 선택
        MultipleSellPopup = 606,
        PopupShop = 607,

        FacebookFriendListPopup = 609,
		RubyBoxPopup = 610,

        CpGachaSelectPopup = 611,
		ChallengeTowerSweepPopup = 612,		// 무한의 탑 소탕권 팝업

        AttainmentPackagePopup = 620,		// 업적 패키지 (도전과제 달성보상)

        PlayTimeRewardPopup = 630,

		AutoLoopSystemPopup = 640,				//자동 루프 팝업
		
		PvPAttackChoicePopup = 641,				// pvp 선공/후공 선택 팝업

		LuckyRubyFestivalPopup = 650,

		RaidLevelDownPopup = 660,					// 길드 레이드 단계하향 팝업
		
		PvPLeagueInfoPoup = 670,				// PVP 리그 정보 팝업
		PvPSeasonRewardPopup = 671,				// PVP 시즌 보상 팝업

		SubstancePackagePopup = 680,			// 업무 케이스 패키지 (도전과제 달성보상)

		RubyKingEventPopup = 681,				// 흔들어라 루비킹의 도전장 팝업
		GachaPayBackEventPopup = 682,			// 보석 환급 이벤트 팝업

		QuestSystemPopup = 683,				// 퀘스트 시스템 팝업
		DailyRetentionRewardPopup = 684, 

		QuestBoxPopup = 685,			// 퀘스트 박스 팝업
    }
}
