namespace Creatures
{
	/// <summary>
	/// 툴팁을 어느 쪽에 맞춰 보일지.
	/// </summary>
	public enum ToolTipAlign
	{
		Left,
		Right,
	}
}
