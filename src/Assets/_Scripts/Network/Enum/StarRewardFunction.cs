namespace Creatures
{
    /// <summary>
    /// 별 보상 조건 (테이블 열 값)
    /// </summary>
    public enum StarRewardFunction
    {
        NULL = 0,
    }
}
