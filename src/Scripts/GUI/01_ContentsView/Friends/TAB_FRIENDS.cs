namespace Creatures
{
	/// <summary>
	/// 친구 화면들의 위쪽 탭 (값은 탭 순서)
	/// </summary>
	public enum TAB_FRIENDS
	{
		MY_FRIEND = 0,
		FIND_FRIEND,
		RESPONSE_FRIEND,
		REQUEST_FRIEND,
	}
}
