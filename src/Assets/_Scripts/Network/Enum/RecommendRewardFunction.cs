namespace Creatures
{
    /// <summary>
    /// 추천 보상 조건 (코드에서 쓰는 멤버 없음) (테이블 열 값)
    /// </summary>
    public enum RecommendRewardFunction
    {
    }
}
