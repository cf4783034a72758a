namespace Creatures
{
	/// <summary>
	/// 팝업의 번호 붙은 부모 부품: 0 은 틀(제목 "PopupTitleLabel" 이 든 곳), 1, 2 는 내용 그룹
	/// </summary>
	public enum PopupParts
	{
		Parent = 0,
		Parent1,
		Parent2,
	}
}
