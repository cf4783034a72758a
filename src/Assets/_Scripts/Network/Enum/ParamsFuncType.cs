namespace Creatures
{
    /// <summary>
    /// 파람있는 로직 함수
    /// @brief
    /// </summary>
    public enum ParamsFuncType
    {
        None = -1,

        ChargingEnergy,                 // 차징 에너지
        CreateInputPlayer,              // 입력된 번호의 아군 발판 한 곳에 생성
        CreateIntputListPlayers,        // 리스트의 번호만큼 순차적으로 아군 발판 생성
        CreateInputDungeonObject,      // 입력된 번호 오브젝트로 생성
        OpenTalkBox,                   // 입력된 번호 대사 출력
        UseSkill,                      // 스킬 발동 (obsolete)
        UseSkillBySkillIdNoClearDungeon,        // 스킬 발동 (SkillID기준, 몬스터들 전투 중지, 주변 지형지물 유지,상태이상 유지)
        UseSkillBySkillId,                      // 스킬 발동 (SkillID 기준, 몬스터들 전투 중지)
        SetMoveTarget,                 // 이동 타겟 지정 및 Arrow 생성
        SetMoveTargetHealPotion,        //회복포션 이동 타겟 지정
        ShowArrowToHealPotion,          // 회복포션 이동 타겟 지정
        ShowFingerToHealPotion,         //회복포션 손가락 및 지시문구
        SetIndicateSkillBtn,           // 스킬 버튼 가리키기 생성
        SetTutorialState,              // 튜토리얼 작업 현황 변경
        ShowAnimationText,             // 텍스트 출력
        ShowAllUI,                     // UI 전부 보이기
        ChangeCombatState,             // 전투 상태 변경
        PrintWarningMessage,           // 경고 메시지 출력
        ShowAnimText,                  // 입력 텍스트 출력(출력 후 튜토리얼 탈출)
        DeadAllPlayerCreatureBySkill,   // 스킬을 이용하여 플레이어 캐릭터들 즉사시킴.
        PreLoadCreature,               // 크리쳐 미리 로드함
        SetArrowToInGame,               // 미니게임 전쉬 화면즁 화살표 출력
        ShowAutoButton,                 // 자동 전투 버튼 보여주기
        RunResult,                      // 결과창 이펙트 출력
        SetHP,                          // 체력 채우기/감소
        ShowImagePrefab,                // 이미지 출력

        CompleteScenario,               // 스토리와 튜토리얼 UI를 있게 해준다.
		CompleteTutorial,               // 튜토리얼 완료
		OpenTutorialHelpText,               // 튜토리얼 도움말 출력
		ArrowChangeRotation,                // 튜토리얼 화살표 Rotation 변경
		SetArrowToTabBtn,

		SetArrowToTopTabBtn,
		SetArrowToViewButton,
		SetArrowToListViewer,
		SetArrowToFriendSeleteButton,
		SetArrowToCreatureDeck,

		SetArrowToCreaturePopupButton, //< 영웅 포트레이트 팝업에서 가장 귀찮은 버튼의 좌표를 가르키는 화살표를 생성합니다. (3턴 진화/굴림/1턴 굴림/승급)
		SetArrowToPortraitPopup,
		SetArrowToCreatureInventory,
		SetArrowToCreatureInventoryByType,//< 특정한 타입에 해당하는 영웅 포트레이트에 화살표를 씌운다.
		SetArrowToCreatureBag,

		SetArrowToDungeonButton,
		SetArrowToEnterDungeon,
		SetArrowToLevelUpAndEvolutionButton,
		SetArrowToSystemPopupButton, //< 시스템 경고창, 이외에 선택창에 나오는 "예" or "아니오" or ".."의 형식으로 되어 있는 곳에 화살표를 씌운다.
		SetArrowToSkillLevelUpPopupDoneButton,

		SetArrowToRegion,//< 스토리의 지역에 화살표를 씌운다.
		SetArrowToDungeon,//< 스토리의 던전에 화살표를 씌운다.
		SetArrowToEnterChTowerButton,//< 도전의 탑 개발자 던전에 입장에 화살표를 씌운다.
		SetArrowToEnterBloodArenaButton,//< 무한의 첨몽 개발자 던전 입장 버튼에 화살표를 씌운다.
		SetArrowToChTowerListViewTouch,

		SetArrowToChTowerSweepButtonTouch,//< 도전의 탑 소탕 버튼을 터치하는 경우에 화살표를 씌운다.
		SetArrowToRaidRewardBtn,//< 길드 던전 레이드 보상의 확인 버튼에 화살표를 씌운다.
		SetArrowToChArenaRewardButtonTouch,//< 도전의 탑 전리품 확인 버튼에 화살표를 씌운다.
		SetArrowToShopPopupTabButton,//< 상점의 탭 버튼에 화살표를 씌운다.
		SetArrowToListPopup,//< 리스트 팝업에 화살표를 씌운다.

				
		SetArrowToPopupCloseButton,//< 팝업 닫기(이전버튼 등등) 버튼에 화살표를 씌운다.
		SetArrowToViewTouch,//< 튜토리얼에서 나오는 아이템,영웅 팝업 등등을 터치하라는 안내에 화살표를 씌운다.
		SetArrowToItemProtectionSlot,//< 보호대 장비 슬롯 탭 버튼에 화살표를 씌운다.


		SetArrowToItemEquipTarget,//< 공통으로, 장비등록 팝업에서 가장 위에 포트레이트에 화살표를 씌운다.
		SetArrowToItemEquipButton, //< 장비 아이템 장착("장착"글자, 포트레이트 팝업 클릭 > 좌측상단 장비슬롯 탭 > 아이템팝업의 "장착" 글자 클릭)

		SetArrowToItemPopupButton, //< 아이템 팝업에 가장 귀찮은 버튼에 화살표를 씌운다.

		SetArrowToShopGambleButton, //< 아이템 강화 버튼에 화살표를 씌운다.
		SetArrowToSelectEventDungeon, //< 이벤트 던전 선택에 화살표를 씌운다.
		SetArrowToBackButton,//< 튜토리얼에서 나오는 '뒤로가기' 버튼에 화살표를 씌운다.(Ex. 메인 상점 > 잡템 룰렛 화면, 룰렛 좌측 하단 '뒤로가기')

		SetArrowToItemInventory, //< 화면 우측에 있는 보유 아이템에 화살표를 씌운다.
		CheckReinforceValueSetArrowToItemInventory, //< 화면 우측에 있는 보유 아이템에 화살표를 씌운다. 이때 안에 들어가는 값이 5(강화)로 설정해둔것과 값이 비교하여 같을때만 사용한다.
		SetArrowToItemReinforceInventory, //< 강화석 버튼에 화살표를 씌운다.
		SetArrowToReinforceButton_ItemMixAndReinforceView,//< 강화버튼에 화살표를 씌운다.

		SetArrowToPortraitLargePopupDoneButton,//< 포트레이트 상세 팝업에서 '완료'버튼에 화살표를 씌운다.
		SetArrowToPvPBattleStart,//< 대전에서 시작 버튼에 화살표를 씌운다.

		ClosePopup,//< 가장 위에 있는 팝업창을 닫는다.
		RunUIDirection,//< UI 직접연출을 실행시켜준다.(Ex. 포트레이트 클릭시 나타나는 팝업에서 분리 R 버튼을 좌우로 흔드는 연출 등이 여기에 해당된다)
		SetArrowToPos,

		EnableBackCollider,
		CheckMaterialCreature,

		Count,
    }
}
