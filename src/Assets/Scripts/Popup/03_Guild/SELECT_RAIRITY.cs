namespace Creatures
{
	/// <summary>
	/// 일괄 판매의 희귀도(별) 선택 버튼 (값은 버튼 순서: 0 은 1성, 최고 6성)
	/// </summary>
	public enum SELECT_RAIRITY
	{
		NONE = -1,
		RAIRITY_1 = 0,
		MAX = 6,
	}
}
