using System.Collections.Generic;
using creatures;

namespace Creatures
{
	/// <summary>
	/// 특별 업적 이벤트의 단계 한 줄 (GET_SPECIAL_ACHIEVE_EVENT_INFO 의 tier_list 하나) : 미션들과 진행, 보상, 받았는지
	/// </summary>
	public class SpecialQuestSimpleData : DataStructBase
	{
		public int _tier;
		public string _tierName;
		public List<int> _achieveType;              // SpecialQuestFunction
		public List<int> _achieveCondition;
		public List<int> _maxAchieveCount;
		public List<int> _achieveCount;
		public List<Response.EventReward> _rewardList;
		public bool _isRewardRecieve;

		public SpecialQuestSimpleData(Response.SpecialAchieveEventInfo.TierInfo tierInfo)
		{
			_tier = tierInfo.tier;
			_tierName = tierInfo.tier_name;
			_achieveType = tierInfo.achieve_type;
			_achieveCondition = tierInfo.achieve_condition;
			_maxAchieveCount = tierInfo.max_achieve_count;
			_achieveCount = tierInfo.achieve_count;
			_rewardList = tierInfo.reward_list;
			_isRewardRecieve = tierInfo.receive_reward;
		}
	}
}
