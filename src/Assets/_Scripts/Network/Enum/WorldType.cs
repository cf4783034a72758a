namespace Creatures
{
    /// <summary>
    /// 월드 종류 (테이블 열 값)
    /// </summary>
    public enum WorldType
    {
        World = 0,
        NormalWorld,
        HardWorld,
        HellWorld,
    }
}
