namespace Creatures
{
	/// <summary>
	/// 사운드 분류
	/// </summary>
	public enum SoundCategory
	{
		None = 0,
		BgmDungeon,
	}
}
