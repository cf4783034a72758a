namespace Creatures
{
    /// <summary>
    /// 길드 스킬 타입
    /// @brief 
    /// </summary>
    public enum GuildAbilityType
    {
        None = 0,                   //< 없음

        AttackAbility,              //< 공격 (ID: 901)
        DefenceAbility,             //< 방어 (ID: 902)
        AssistAbility,              //< 보조 (ID: 903)
        ConvenienceAbility,         //< 편리 (ID: 904)

        Count,
    }

	//< 길드 스킬
	public struct GuildAbilitySkillData
	{
		public int _skillId;		//< 아이디
		public int _skillLevel;		//< 레벨
	}
}
