namespace Creatures
{
    /// <summary>
    /// 로그 유지 타입
    /// @brief 
    /// </summary>
    public enum LogRemainType
    {
        None = 0, //< 없음
        GuildLog, //< 길드 로그
        GuildExpLog, //< 길드 경험치 로그
        GuildGoldLog, //< 길드 골드 로그
        GuildRaidLog, //< 길드 레이드 로그
        ChatAndGuildLog, //< Chat,Guild 로그
        LuckyRubyFestivalLog, //< 행운의 루비 페스티벌 로그

        Count, //< Count
    }
}
