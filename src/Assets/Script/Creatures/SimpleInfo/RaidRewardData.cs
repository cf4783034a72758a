namespace Creatures
{
	/// <summary>
	/// 길드 레이드 보상 한 개 (종류, 번호, 수량)
	/// </summary>
	public class RaidRewardData
	{
		public ItemType _itemType = ItemType.None;
		public int _rewardNo = -1;
		public int _rewardAmount = 0;
	}
}
