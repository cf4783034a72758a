namespace Creatures
{
    /// <summary>
    /// 게임 튜토리얼
    /// @brief 
    /// </summary>
    public enum GameTutorial
    {
        None = 0,//< 없음

        TutorialFirstRuins,     //< 제일 처음 유적 입장시

        TutorialFirstAdvent,    //< 제일 처음 어드벤트 입장시
		
        TutorialFirstGuild,     //< 제일 처음 길드 입장시

		TutorialFirstPvP,       //< 제일 처음 PvP 입장시

		TutorialFirstRaid,      //< 제일 처음 레이드 입장시

        TutorialFirstChArena,   //< 제일 처음 도전의 탑 입장시

        TutorialFirstChTower,   //< 제일 처음 도전의 탑 입장시

        TutorialItemGachaBegin, //< 아이템 가챠 시작시

        Count,//< Count
    }
}
