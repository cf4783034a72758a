namespace Creatures
{
	/// <summary>
	/// 타일에서 차지 스킬을 쓸 때 맞는 대상 수
	/// </summary>
	public struct TileInfoChargingTarget
	{
		public int _tileId;
		public int _targetCount;
	}
}
