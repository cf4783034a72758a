namespace Creatures
{
	/// <summary>
	/// 피격 종류
	/// </summary>
	public enum UnderAttackType
	{
		None = 0,
		Normal,
		Pierce,
		Counter,
	}
}
