namespace Creatures
{
    /// <summary>
    /// 가챠 유도 타입
    /// @brief 
    /// </summary>
    public enum InduceGachaType
    {
        None = 0, //< 없음

        RegionClear, //< 스토리 던전 클리어

        Gem150, //< 보석 150개
        Gem250, //< 보석 250개
    }
}
