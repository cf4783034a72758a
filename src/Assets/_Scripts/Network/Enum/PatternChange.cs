namespace Creatures
{
	public enum PatternChange
	{
		None,

		//< 확률
		ChanceRate,
		//< 남은 HP
		HpRemain,

		//< 시작 Area의 번호
		StartArea,

		//< 턴 수
		TurnCount,

		Count,
	}
}
