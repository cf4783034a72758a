namespace Creatures
{
	/// <summary>
	/// 전투 결과 (리플레이 파일에 int 로 저장된다 : 1 승리, 2 패배, 3 무승부)
	/// </summary>
	public enum ResultState
	{
		None = 0,
		Victory = 1,
		Defeat = 2,
		Draw = 3,
		GoNextArea,
		GoNextWave,
		ChallengeArenaClear,
		ChallengeArenaTurnOver,
		Giveup,
		Continue,
	}
}
