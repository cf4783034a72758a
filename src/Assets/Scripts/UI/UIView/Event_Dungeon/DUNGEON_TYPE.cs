namespace Creatures
{
	/// <summary>
	/// GET_EVENT_DUNGEON_LIST 의 event_dungeon_type (다른 호출들은 강림에 3 을 보낸다)
	/// </summary>
	public enum DUNGEON_TYPE
	{
		DUNGEON_TYPE_ADVENT = 3,	// 강림 던전
	}
}
