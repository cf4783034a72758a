namespace Creatures
{
    /// <summary>
    /// 오브젝트 설정 형태 (튜토리얼 전투용)
    /// @brief 
    /// </summary>
    public enum ObjectSetType
    {
        None = 0,           // 없음
        Construct,          // 생성 스타일
        Consumable,         // 소모성 스킬 형식
        FieldSkill,         // 한턴 종료형 스킬 형식
        Count = 4,          // 개수
    }
}
