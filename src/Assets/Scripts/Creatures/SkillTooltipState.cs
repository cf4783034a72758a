namespace Creatures
{
	/// <summary>
	/// 스킬 툴팁 상태
	/// </summary>
	public enum SkillTooltipState
	{
		Close = 0,
		Open,
		Doing,		//열고 닫는 연출 중
	}
}
