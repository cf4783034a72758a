namespace Creatures
{
    /// <summary>
    /// 지역 종류 (테이블 열 값)
    /// </summary>
    public enum RegionType
    {
        Null = 0,
        Normal,
        Hard,
        Hell,
        Advent,
        Ruins,
        Raid,
        ChallengeArena,
        ChallengeTower,
        BattleField,
        Tutorial,
    }
}
