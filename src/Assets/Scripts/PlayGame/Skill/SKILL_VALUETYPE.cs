namespace Creatures
{
	/// <summary>
	/// 스킬 수치 종류 (고정값 / 비율)
	/// </summary>
	public enum SKILL_VALUETYPE
	{
		Value = 0,
		Ratio,
	}
}
