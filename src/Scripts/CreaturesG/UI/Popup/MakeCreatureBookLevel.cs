namespace Creatures
{
	/// <summary>
	/// 크리처 팝업(도감)에서 보여주는 레벨 단계: 버튼을 누를 때마다 다음 단계로 바뀐다
	/// </summary>
	public enum MakeCreatureBookLevel
	{
		NomalLevel = 0,		// 1 레벨
		MaxLevel,			// 최고 레벨
		MaxTransLevel,		// 초월 최고 레벨
	}
}
