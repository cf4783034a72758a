namespace Creatures
{
	/// <summary>
	/// 길드 화면들의 위쪽 탭 (값은 탭 순서, 이름은 탭 제목의 로컬라이즈 키)
	/// </summary>
	public enum WildTab
	{
		Tab_Guild = 0,
		Tab_GuildAbility,
		Tab_Raid,
		Tab_MEMBER,
		Tab_Request,
	}
}
