namespace Creatures
{
    /// <summary>
    /// 메시지 템플릿 {n} 자리의 값 종류 (테이블 열 값)
    /// </summary>
    public enum WordParsingType
    {
        None = 0,
        LeagueType,
        CreatureName,
        ItemName,
        GuildMemberLevel,
        GuildSkillName,
        GuildItem,
        ClearTowerFloor,
        RaidGrade,
    }
}
