namespace Creatures
{
	/// <summary>
	/// 전투 중 획득 연출 종류
	/// </summary>
	public enum ResDirectionType
	{
		All = 0,
		Gold,
		Area,
		Bag,
	}
}
