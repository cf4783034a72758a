namespace Creatures
{
    /// <summary>
    /// 파람없는 로직 함수
    /// @brief 
    /// </summary>
    public enum NoParamsFuncType
    {
        None = -1,

        CloseTutorialHelpText,          // 도움 말풍선 닫기
        HideArrow,                      // 화살표 숨기기
        CreateDungeonObject,                // 튜토리얼 오브젝트 생성
        CreateNpcEnemy,                     // NPC, Enemy 생성
        CreatePlayer,                       // 연습용 플레이어 생성
        CreateFriend,						// 연습용 도우미 생성
        ApplyLeaderSkill,                   // 리더 스킬 적용
        ChangeTurn,                         // 턴 변경
        SetPlayerTurnEffect,                // 턴 이팩트 세팅
        SetEnemyTurnEffect,                 // 턴 이팩트 세팅
        CombatStateNone,                // 전투 상태 none 으로 변경
        ReviveAllPlayerCreature,        // 플레이어 전치 부활
        DestroyAllDeadPlayer,           // 죽은 플레이어 처리
        RunResult,                      // 결과창
        ChargingEnergyAllPlayer,        // 플레이어 전체 에너지 차징
        ShowMoveableMark,               // 이동가능 좌표 생성
        ShowSelectTileMark,             // 선택가능 좌표 생성
        CheckDeadEnemyFreeCombat,           // 사망자수 체크 버튼 연출
        ResetArrowRotation,                 // Rotation 초기화
        CheckAutoButton,                 // 특정 UI 오브젝트에 특정한 연출 실행 후 엔터를 등록한다.
        GoToMainMenu,                  // 메인 씬으로 이동하기
        ForceCloseTutorialButton,       // 튜토리얼을 중단하는 버튼 연출.
        CheckWithDirection,             // 특정 UI 오브젝트에 특정한 연출 실행 후 엔터를 등록한다.


        HideContentArrow,               // 컨텐츠 화살표 끄기
        ContinueTutorial,               // 튜토리얼 계속 진행.
        EnableOpenDirection,            // UI오브젝트 컨텐츠 오픈 접근 허용
        SetGambleDirection,             // 강화 화면 연출.
        ClearTutorialGuildJoin,         // 튜토리얼 길드 가입
        OpenRecommendEventPopup,        // 추천인 이벤트로 연결
        SetWaitForResponseMsg,          // 응답대기

        CloseAllPopup, //모든 팝업창 닫기(퀘스트 튜토리얼 작업 중 발생되는 팝업창, 혹은 유저가 작업중인 팝업창을 모두 닫는다.)
        ShowStoryArrow,

        //xml 필수 아님
        ShowMainQuestArrow,
        SetArrowToGambleDirectionCloseButton,

		CheckEquipItemForHeroine,

		Count,
    }
}
