namespace Creatures
{
	/// <summary>
	/// 퀘스트 상자 팝업의 탭 (값은 탭 버튼 순서)
	/// </summary>
	public enum TABTYPE_QUESTBOX
	{
		NONE = -1,
		DAILY_QUEST = 0,
		GUILD_QUEST = 1,
		EVENT_QUEST = 2,
	}
}
