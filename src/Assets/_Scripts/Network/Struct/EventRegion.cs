namespace Creatures
{
	/// 
	/// @brief 이벤트 지역 구조체.
	///
	public struct EventRegion
	{
		public int regionIndex; //< 지역 인덱스.
		public int apBonus; //< AP 보너스.
		public int expBonus; //< 경험치 보너스.
		public int goldBonus; //< 골드 보너스.
		public int dropBonus; //< 드롭 보너스.
		public long startTime; //< 시작 시간.
		public long endTime; //< 종료 시간.
		public int crystalBonus; //< 크리스탈 보너스.
	}
}
