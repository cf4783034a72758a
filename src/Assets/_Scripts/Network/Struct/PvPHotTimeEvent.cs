using System;

namespace Creatures
{
    /// <summary>
    /// PvP 인게임 node 데이터
    /// @brief 
    /// </summary>
    public struct PvPHotTimeEvent
    {
        public int ladderBonus;
        public int goldBonus;
        public int cpBonus;
        public int bpBonus;
        public int startTime;
        public int endTime;
        public Boolean isActive;
    }
}
