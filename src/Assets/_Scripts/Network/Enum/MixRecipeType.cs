namespace Creatures
{
    /// <summary>
    /// 조합법 타입
    /// @brief 
    /// </summary>
    public enum MixRecipeType
    {
        None = 0, //< 없음
        
		FixedMix,	// 상시 조합
		LimitedMix,	// 제한 조합
        
        Count,      // 카운트
    }
}
