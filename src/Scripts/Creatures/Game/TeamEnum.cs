namespace Creatures
{
	/// <summary>
	/// 전투 진영 (세이브 데이터 0 : NPC)
	/// </summary>
	public enum TeamEnum
	{
		None = 0,
		BlueTeam = 1,
		RedTeam = 2,
	}
}
