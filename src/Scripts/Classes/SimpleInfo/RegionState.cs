namespace Creatures
{
	/// <summary>
	/// 지역(Region) 상태
	/// </summary>
	public enum RegionState
	{
		None = 0,	// 상태 없음 (새 지역처럼 보임)
		Normal,		// 오픈 되었지만 클리어하지 못한 상태
		Cleared,	// 클리어 됐음
		New,		// 새로 오픈 된 상태
		Lock,		// 잠김
	}
}
