/*
 * Shows one row of the weekly raid damage reward table: a description label and up to four reward
 * portraits. OnInitialize must run before OnSetSimpleInfo, because it creates, in order, the four
 * slots that the fill loop indexes by position.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Creatures
{
    public class GuildRaidRewardWeeklySimpleInfo : SimpleInfoBase
    {
        /// <summary>
        /// Numbering starts at 1, so the reward slots are parts 2 to 5.
        /// </summary>
        private enum Parts
        {
            DamageLabel = 1,
            RewardItem_01,
            RewardItem_02,
            RewardItem_03,
            RewardItem_04,
        }


        private UILabel _labelDamage;

        private List<ParentPortraitUI> _simpleinforewardUIList = new List<ParentPortraitUI>();


        protected override void OnInitialize()
        {
            _labelDamage = GetPart<UILabel>((int)Parts.DamageLabel);

            _simpleinforewardUIList.Add(new ParentPortraitUI(GetPart<GameObject>((int)Parts.RewardItem_01)));
            _simpleinforewardUIList.Add(new ParentPortraitUI(GetPart<GameObject>((int)Parts.RewardItem_02)));
            _simpleinforewardUIList.Add(new ParentPortraitUI(GetPart<GameObject>((int)Parts.RewardItem_03)));
            _simpleinforewardUIList.Add(new ParentPortraitUI(GetPart<GameObject>((int)Parts.RewardItem_04)));
        }

        protected override void OnSetSimpleInfo(DataStructBase data)
        {
            GuildRaidRewardWeeklyData info = (GuildRaidRewardWeeklyData)data;

            _labelDamage.text = info._damageDescription;

            // Each slot is cleared, then filled unless its type is None. The data may hold at most
            // four rewards, and slots past its count keep what they showed before.
            for (int i = 0; i < info._rewardDataList.Count; ++i)
            {
                _simpleinforewardUIList[i].RemovePortrait();

                if (info._rewardDataList[i]._itemType == ItemType.None)
                    continue;

                _simpleinforewardUIList[i].SetPortrait(info._rewardDataList[i]._itemType, info._rewardDataList[i]._rewardNo, info._rewardDataList[i]._rewardAmount, PORTRAIT_RECEIVE_TYPE.CANNOT_RECEIVE, gameObject.layer, true);
            }
        }
    }
}
