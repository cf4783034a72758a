namespace Creatures
{
	/// <summary>
	/// 타일 속성
	/// </summary>
	public enum TileAttr
	{
		Empty = 0,
		Normal = Empty,		//< 빈 타일 (Empty 와 같다)
		Creature,
		BigBoss,
		KnockBackTarget,
	}
}
