namespace Creatures
{
	/// <summary>
	/// 길드퀘스트
	/// @brief 
	/// </summary>
	public enum GuildQuestFunction
	{
		None,
		//< 후보리스트
		ChallengeArenaEnter,        //1 도전의 탑 입장 장수
		ChallengeTowerEnter,        //2 무한의 탑 입장 장수
		ClearStageDungeon,          //3 유적 던전 클리어 횟수 (3)
		WinThePvp,                  //4 대전 승리 횟수(xxx)
		DonateCreature,             //5 영웅 기부 횟수 (3)
		DonateGold,                 //6 골드 기부 개수(100,000)
		EnterGuildRaid,             //7 길드 레이드 입장 횟수(3)
		ChallengeArenaWaveClear,    //8 도전의 탑 몬스터 웨이브 클리어 횟수(4) 현재는 안 사용함 2017년 12월 1일 11시
		Count,
	};
}
