/*
 * Shuffle is 1 and Normal is 2; None is 0 and Count is 3.
 */
namespace Creatures
{
	public enum PatternType
	{
		None,

		//< 셔플
		Shuffle,		
		//< 일반
		Normal,

		Count,
	}
}
