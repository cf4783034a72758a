namespace Creatures
{
    /// <summary>
    /// 랭킹 보상 기준 (테이블 열 값)
    /// </summary>
    public enum RakingType
    {
        None = 0,
        Rank,
        Cumulate,
    }
}
