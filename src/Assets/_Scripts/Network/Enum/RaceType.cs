namespace Creatures
{
    /// <summary>
    /// 종족 (테이블 열 값)
    /// </summary>
    public enum RaceType
    {
        None = 0,
        Phantom,
        Material,
    }
}
