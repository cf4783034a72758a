namespace Creatures
{
    /// <summary>
    /// PvP 매크로 종류 (코드에서 쓰는 멤버 없음) (테이블 열 값)
    /// </summary>
    public enum PvpMacroType
    {
    }
}
