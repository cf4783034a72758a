namespace Creatures
{
    /// <summary>
    /// 상품 타입
    /// @brief 
    /// </summary>
    public enum ProductType
    {
        None = 0,//< 없음
        Normal,    //< 일반
        Event,     //< 이벤트
        Vip,       //< Vip
        Hard,      //< 하드
        GuildGift, //< 길드선물
        RubyFestival,  //< 루비페스티발
		Hell,
        SpecialMixRecipe,   // 특수 조합
        Advent,
		Raid,			// 길드 레이드 상점
		SpecialBox,
        Count, // 카운트
    }
}
