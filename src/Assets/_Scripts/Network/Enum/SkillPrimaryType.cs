namespace Creatures
{
    /// <summary>
    /// 스킬 1차 분류 (테이블 열 값)
    /// </summary>
    public enum SkillPrimaryType
    {
        None = 0,
        Active,
        Buff,
        Debuff,
    }
}
