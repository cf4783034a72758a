/*
 * Pairs a server reward entry with an integer count through plain get/set properties; the reward
 * starts as a newly constructed Reward.
 */
namespace Creatures
{
	public class RewardData : DataStructBase
	{
		private creatures.Response.Reward _rewardData = new creatures.Response.Reward();
		public creatures.Response.Reward reward
		{	
			get { return _rewardData; }
			set	{ _rewardData = value; }
		}

		private int _count;
		public int count
		{
			get { return _count; }
			set { _count = value; }
		}
	}
}
