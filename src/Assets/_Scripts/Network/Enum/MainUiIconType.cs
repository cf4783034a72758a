/*
 * Main UI icon ids, each given an explicit value from 1 to 19, so the numbering does not depend on
 * declaration order.
 */
namespace Creatures
{
    /// <summary>
    /// 메인 UI의 버튼타입
    /// @brief 
    /// </summary>
    public enum MainUiIconType
    {
        None = 0,
        DailyReward = 1,
        SpecialMix = 2,
        DailyRetentionReward = 3,
        PlayTimeReward = 4,
        SpecialRoulette = 5,
        RankUpPackage = 6,
        AdventurePackage = 7,
        AchieveRank = 8,
        MonthlyItemReward = 9,
        SpecialQuestEvent = 10,
        NewUserDayReward = 11,
        RubyKingEvent = 12,
        GachaPaybackEvent = 13,
        HotTimeEvent = 14,
        EventAttendanceReward = 15,
        SubstancePackage = 16,
		LuckySlotMachine = 17,
        FirstTimePurchase = 18,
        LimitedPackage = 19,

        /// <summary>
        /// Count is 20, one past LimitedPackage; a new icon must go before it.
        /// </summary>
        Count,
    }
}
