namespace Creatures
{
	/// <summary>
	/// 스킬 사용 주체
	/// </summary>
	public enum SkillUserType
	{
		None = 0,
		Player = 1,
		Normal = Player,	//< 유저 스킬 (InGamePortrait 는 Player 로 호출한다)
		AI,
		EnemyPvP,
		Tutorial,
	}
}
