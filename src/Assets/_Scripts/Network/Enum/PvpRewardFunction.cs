namespace Creatures
{
    /// <summary>
    /// PvP 보상 조건 (코드에서 쓰는 멤버 없음) (테이블 열 값)
    /// </summary>
    public enum PvpRewardFunction
    {
    }
}
