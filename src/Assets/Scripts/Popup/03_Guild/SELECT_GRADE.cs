namespace Creatures
{
	/// <summary>
	/// 일괄 판매의 등급 선택 버튼 (값은 버튼 순서: 0 재료(크리스탈), 1~4 CreatureGrade / CreatureItemGrade)
	/// </summary>
	public enum SELECT_GRADE
	{
		NONE = -1,
		MATERIAL = 0,
		NORMAL = 1,
		MAX = 5,
	}
}
