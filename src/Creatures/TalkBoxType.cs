namespace Creatures
{
	/// <summary>
	/// 말풍선 종류
	/// </summary>
	public enum TalkBoxType
	{
		None = 0,
		Normal,
		Ability,
		MainUI,
	}
}
