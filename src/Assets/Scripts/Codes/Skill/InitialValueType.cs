namespace Creatures
{
	/// <summary>
	/// 102_InitData 의 행 번호
	/// </summary>
	public enum InitialValueType
	{
		Solo_Mode = 1,
	}
}
