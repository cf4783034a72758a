namespace Creatures
{
	/// <summary>
	/// PvP 컨텐츠 종류 (값은 TableInitData 의 행 번호)
	/// </summary>
	public static class PvPContentsType
	{
		public const int ARENA = 1;	// 아레나(실시간 PvP)
	}
}
