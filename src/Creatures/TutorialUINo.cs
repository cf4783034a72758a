namespace Creatures
{
	/// <summary>
	/// 전투 밖 튜토리얼을 확인하는 화면
	/// </summary>
	public enum TutorialUINo
	{
		None = 0,
		MainUIView,
		CreatureContentsView,
		RegionListViewer,
		ShopMainView,
		FriendListViewer,
	}
}
