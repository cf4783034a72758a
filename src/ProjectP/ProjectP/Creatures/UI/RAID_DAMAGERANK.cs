namespace Creatures
{
	/// <summary>
	/// 레이드 데미지 등급
	/// </summary>
	public enum RAID_DAMAGERANK
	{
		RANK_S = 0,
		RANK_A,
		RANK_B,
		RANK_C,
		COUNT,
	}
}
