namespace Creatures
{
    /// <summary>
    /// 레이드 종류 (코드에서 쓰는 멤버 없음) (테이블 열 값)
    /// </summary>
    public enum RaidType
    {
    }
}
