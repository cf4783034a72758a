namespace Creatures
{
	/// <summary>
	/// 등급/희귀도 선택 팝업을 연 판매 종류
	/// </summary>
	public enum SelectType
	{
		SellCreature,
		SellCreatureItem,
		Creature = SellCreature,	// RaritySelectPopup 이 쓰는 이름
	}
}
