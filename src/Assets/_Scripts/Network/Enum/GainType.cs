namespace Creatures
{
	///
	/// @brief 재화 획득 타입
	///
	public enum GainType
	{
		None = 0, //< 없음.		
		GainEventGacha, //< 재화를 이벤트 가챠로 얻음.
		GainPrimiumGacha, //< 재화를 가챠로 얻음.
		GainCpGacha, //< 재화를 CP가챠로 얻음.
		GainBuyInVipShop, //< 재화를 VIP상점 구매로 얻음.
		GainBuyInEventShop, //< 재화를 이벤트 상점으로 얻음.
		GainBuyInGuildShop, //< 재화를 길드 상점으로 얻음.
		GainBuyInRaid, //< 재화를 레이드 상점으로 얻음.
		GainTowerReward, //< 재화를 무한의 탑 보상으로 얻음.
		GainEvolve, //< 재화를 진화로 얻음.
		GainFusion, //< 재화를 합성으로 얻음.
		GainBuyInHardShop, //< 재화를 헬다이브 상점으로 얻음.
		GainSpecialRoulette, //< 재화를 보석 특수 룰렛으로 얻음
		GainMixRecipe, //<재화를 조합법으로 얻음
		Count, //< 개수.
	}
}
