namespace Creatures
{
    /// <summary>
    /// 도감 정렬 필터 종족 (테이블 열 값, RaceType 과 같은 값) : 글은 BookFilterRace_ 에 멤버 이름
    /// </summary>
    public enum SortRace
    {
        None = 0,
        Phantom,
        Material,
    }
}
