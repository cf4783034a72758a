/*
 * Builds one row of the guild raid ranking reward table from a reward table id. It reads the rank
 * value and rank type, then merges three parallel lists from TableGuildRaidRankingReward into
 * RaidRewardData entries.
 */
using System.Collections.Generic;

namespace Creatures
{
    public class GuildRaidRewardRankingData : DataStructBase
    {
        public int _ranking = 0;
        public RakingType _rankingType = RakingType.None;
        public List<RaidRewardData> _rewardDataList;

        public GuildRaidRewardRankingData(int rewardTableID)
        {
            _ranking = TableGuildRaidRankingReward.GetRaidRankValue(rewardTableID);
            _rankingType = TableGuildRaidRankingReward.GetRaidRankType(rewardTableID);

            _rewardDataList = new List<RaidRewardData>();

            List<ItemType> itemTypeList = TableGuildRaidRankingReward.GetItemTypeList(rewardTableID);
            List<int> rewardNoList = TableGuildRaidRankingReward.GetRaidRankRewardNoList(rewardTableID);
            List<int> rewardAmountList = TableGuildRaidRankingReward.GetRaidRewardAmountList(rewardTableID);
            // The item type list sets the number of rewards. A shorter number or amount list
            // leaves those fields at their RaidRewardData defaults, and extra entries are ignored.
            // With 3 types and 2 numbers, the third reward keeps the default _rewardNo.
            for (int i = 0; i < itemTypeList.Count; ++i)
            {
                RaidRewardData rewardData = new RaidRewardData();

                if (i < itemTypeList.Count)
                    rewardData._itemType = itemTypeList[i];

                if (i < rewardNoList.Count)
                    rewardData._rewardNo = rewardNoList[i];

                if (i < rewardAmountList.Count)
                    rewardData._rewardAmount = rewardAmountList[i];

                _rewardDataList.Add(rewardData);
            }
        }
    }
}
