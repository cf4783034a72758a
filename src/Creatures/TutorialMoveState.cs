namespace Creatures
{
	/// <summary>
	/// 전투 튜토리얼 이동 횟수
	/// </summary>
	public enum TutorialMoveState
	{
		None = 0,
		FirstMove,
		SecondMove,
		ThirdMove,
		Count,
	}
}
