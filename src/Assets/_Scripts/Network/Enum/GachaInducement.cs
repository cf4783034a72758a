namespace Creatures
{
	/// <summary>
	/// 가챠 유도
	/// @brief 
	/// </summary>
	public enum GachaInducement
	{
		None = 0, //< 없음

		EnterDungeonCheck, //< 1. 던전 입장시 (젬이 150개 이하면 가챠 유도)
		EnterShopCheck, //< 2. 상점 입장시 (젬이 250개 이하면 가챠 유도)

		DungeonFailCheck, //< 3. 던전 실패시 실패 체크 (결과 가챠 유도)
		DungeonContinueCheck, //< 3. 던전 이어하기 체크 (젬이 8개 이하면 가챠 유도)
		FirstDungeonClearCheck, //< 4. 90영웅 보스 던전 클리어 (첫 패키지 클리어시, 가챠 유도)
		FirstRegionClearCheck, //< 5. 트로이 던전 클리어 시 (첫 미션 클리어시 강제 가챠 유도)
		GemCheck, //< 7. 젬 체크
		Count, //< 개수

	}
}
