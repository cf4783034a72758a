/*
 * Shows one row of the guild raid ranking reward table: a rank cell and up to four reward
 * portraits. OnInitialize caches the rank sprite and label and wraps the four reward slots in
 * order. OnSetSimpleInfo then fills them from a GuildRaidRewardRankingData. A Rank row shows a
 * medal or a place number, and a Cumulate row shows a percentage.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Creatures
{
    public class GuildRaidRewardRankingSimpleInfo : SimpleInfoBase
    {
        /// <summary>
        /// Numbering starts at 1, so RewardItem_01 to RewardItem_04 are parts 3 to 6.
        /// </summary>
        private enum Parts
        {
            RankingSprite = 1,
            RankingLabel,
            RewardItem_01,
            RewardItem_02,
            RewardItem_03,
            RewardItem_04,
        }


        private UISprite _spriteRanking;
        private UILabel _labelRanking;

        private List<ParentPortraitUI> _rewardItemUIList = new List<ParentPortraitUI>();


        protected override void OnInitialize()
        {
            _spriteRanking = GetPart<UISprite>((int)Parts.RankingSprite);
            _labelRanking = GetPart<UILabel>((int)Parts.RankingLabel);

            _rewardItemUIList.Add(new ParentPortraitUI(GetPart<GameObject>((int)Parts.RewardItem_01)));
            _rewardItemUIList.Add(new ParentPortraitUI(GetPart<GameObject>((int)Parts.RewardItem_02)));
            _rewardItemUIList.Add(new ParentPortraitUI(GetPart<GameObject>((int)Parts.RewardItem_03)));
            _rewardItemUIList.Add(new ParentPortraitUI(GetPart<GameObject>((int)Parts.RewardItem_04)));
        }

        protected override void OnSetSimpleInfo(DataStructBase data)
        {
            GuildRaidRewardRankingData info = (GuildRaidRewardRankingData)data;

            // Any other rank type leaves the rank sprite and label as the previous data set them.
            if (info._rankingType == RakingType.Rank)
            {
                if (info._ranking >= 1 && info._ranking <= 3)
                {
                    _spriteRanking.enabled = true;
                    _labelRanking.enabled = false;
                    _spriteRanking.spriteName = string.Format("img_SimpleInfo_Rank_{0:D2}", info._ranking);
                }
                else
                {
                    _spriteRanking.enabled = false;
                    _labelRanking.enabled = true;

                    // Places of 10 or more are passed to Util.Text.StringFormat with " " and
                    // "Over". Lower places outside 1 to 3 use the plain RankNumber text.
                    if (info._ranking >= 10)
                    {
                        _labelRanking.text = Util.Text.StringFormat(Util.Localize.GetLocalizeText("RankNumber", info._ranking.ToString()), " ", "Over");
                    }
                    else
                    {
                        _labelRanking.text = string.Format(Localization.Get("RankNumber"), info._ranking.ToString());
                    }
                    
                }                
            }
            else if (info._rankingType == RakingType.Cumulate)
            {
                _spriteRanking.enabled = false;
                _labelRanking.enabled = true;

                // _ranking is scaled by 0.01, so a stored 500 is passed to the RankPercentage text
                // as 5.
                _labelRanking.text = Util.Localize.GetLocalizeText("RankPercentage", info._ranking * 0.01f);
            }


            // The data may hold at most four rewards, one per slot. Each slot is cleared before it
            // is filled, and a None type leaves it empty. Slots past the data's count are not
            // touched.
            for (int i = 0; i < info._rewardDataList.Count; ++i)
            {
                _rewardItemUIList[i].RemovePortrait();

                if (info._rewardDataList[i]._itemType == ItemType.None)
                    continue;

                _rewardItemUIList[i].SetPortrait(info._rewardDataList[i]._itemType, info._rewardDataList[i]._rewardNo, info._rewardDataList[i]._rewardAmount, PORTRAIT_RECEIVE_TYPE.CANNOT_RECEIVE, gameObject.layer, true);
            }
        }
    }
}
