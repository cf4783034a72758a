namespace Creatures
{
	/// <summary>
	/// 전투 튜토리얼 상태 (스크립트는 이름을 Contains 로 찾는다 : UseSkill 은 PreprareUseSkill, AfterUseSkill 뒤에 둔다)
	/// </summary>
	public enum TutorialState
	{
		None = 0,
		Move,
		PreprareUseSkill,
		AfterUseSkill,
		UseSkill,
		Count,
	}
}
