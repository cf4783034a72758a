/*
 * Builds one row of the weekly raid damage reward table from a reward table id. It reads a
 * description text, then merges three parallel lists from TableRaidDamageReward into
 * RaidRewardData entries.
 */
using System.Collections.Generic;

namespace Creatures
{
    public class GuildRaidRewardWeeklyData : DataStructBase
    {
        public string _damageDescription = string.Empty;
        public List<RaidRewardData> _rewardDataList;

        public GuildRaidRewardWeeklyData(int rewardTableID)
        {
            _damageDescription = TableRaidDamageReward.GetRaidRankRewardDescription(rewardTableID);

            _rewardDataList = new List<RaidRewardData>();

            List<ItemType> itemTypeList = TableRaidDamageReward.GetItemTypeList(rewardTableID);
            List<int> rewardNoList = TableRaidDamageReward.GetDamageRankRewardNoList(rewardTableID);
            List<int> rewardAmountList = TableRaidDamageReward.GetDamageRankRewardAmountList(rewardTableID);
            // The item type list sets the row count. Missing number or amount entries leave
            // RaidRewardData defaults, and extra entries are ignored.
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
