namespace Creatures
{
	/// <summary>
	/// 타일로 이동했을 때 예상되는 데미지
	/// </summary>
	public struct TileInfoDamage
	{
		public CreatureActivatior _creature;
		public int _tileId;
		public float _damage;

		public TileInfoDamage(CreatureActivatior creature, int tileId, float damage)
		{
			_creature = creature;
			_tileId = tileId;
			_damage = damage;
		}

		public TileInfoDamage(int tileId, float damage)
		{
			_creature = null;
			_tileId = tileId;
			_damage = damage;
		}
	}
}
