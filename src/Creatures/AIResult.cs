namespace Creatures
{
	/// <summary>
	/// AI 가 고른 이동 : 움직일 크리처와 도착 타일
	/// </summary>
	public struct AIResult
	{
		public CreatureActivatior _creature;
		public int _tileId;

		public AIResult(CreatureActivatior creature, int tileId)
		{
			_creature = creature;
			_tileId = tileId;
		}
	}
}
