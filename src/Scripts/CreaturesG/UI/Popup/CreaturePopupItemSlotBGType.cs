namespace Creatures
{
	/// <summary>
	/// 크리처 팝업 장비 슬롯 버튼의 자식 스프라이트 순서
	/// </summary>
	public enum CreaturePopupItemSlotBGType
	{
		UIITEMSLOTBG_BG = 0,
	}
}
