namespace Creatures
{
    /// <summary>
    /// 스킬 시전자 (테이블 열 값)
    /// </summary>
    public enum SkillCasterType
    {
        User = 1,
        Guild,
        Field,
    }
}
