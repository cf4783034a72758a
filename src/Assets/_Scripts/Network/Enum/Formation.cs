namespace Creatures
{
    /// <summary>
    /// 진영 전투 위치
    /// @brief 
    /// </summary>
    public enum Formation
    {
        OverCost = -2,  // 코스트 초과.
        None = -1,  // 없음.
        Leader = 0,
        First,  // 1
        Second, // 2
        Third,  // 3

        Count,
        Max = Count,        // 4
        MaxCount = Count,   // 4
        FRONT = Leader,     // 선두(리더)
    }
}
