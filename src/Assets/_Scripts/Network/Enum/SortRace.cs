namespace Creatures
{
    /// <summary>
    /// 도감 정렬 필터 종족 (코드에서 쓰는 멤버 없음) (테이블 열 값)
    /// </summary>
    public enum SortRace
    {
    }
}
