/*
 * Holds one reward tier for the event reward rows: a tier number, a threshold or target value, a
 * receive flag, the event category and a list of EventReward entries that the row turns into
 * icons. Each constructor fills a different subset of fields from a different source. Fields a
 * constructor does not set keep their defaults, for example _rewardValue or _day staying 0. The
 * last constructor builds its entries from rank table data, pairing each reward type with an id
 * and an amount taken from parallel lists.
 */
using System;
using System.Collections.Generic;

namespace Creatures
{
    public class PurchaseEventRewardSimpleData : DataStructBase
    {
        /// <summary>
        /// One reward slot: a type plus a value and a sub-value. What the two numbers mean depends
        /// on the type and on which constructor built the entry.
        /// </summary>
        public struct EventReward
        {
            public int _item_type;
            public int _item_value;
            public int _item_sub_value;

            public EventReward(int type, int value, int sub_value)
            {
                _item_type = type;
                _item_value = value;
                _item_sub_value = sub_value;
            }
        }

        public int _rewardNo;
        public int _rewardValue;
        public string _description;
        public bool _isEnableReceive;
        public int _day;

        public NM_CATEGORY _eventType = NM_CATEGORY.NONE;
        public List<creatures.Response.PurchaseEventReward> _rewardDataList = new List<creatures.Response.PurchaseEventReward>();
        public List<creatures.Response.EventReward> _rankRewardDataList = new List<creatures.Response.EventReward>();
        
        public List<EventReward> _eventRewardList = new List<EventReward>();
        
        public PurchaseEventRewardSimpleData(NM_CATEGORY eventType, int rewardNo, int value, string description, bool isEnableReceive, List<creatures.Response.PurchaseEventReward> rewardList)
        {
            _eventType = eventType;
            _rewardNo = rewardNo;
            _rewardValue = value;
            _description = description;
            _isEnableReceive = isEnableReceive;

            // When the list has any entries, the result is always exactly four entries. 2 rewards
            // give those 2 plus 2 padding entries of (0, 0, 0), and 6 rewards keep only the first
            // 4. A null or empty list leaves _eventRewardList empty.
            if (rewardList != null && rewardList.Count > 0)
            {
                int maxRewardListCount = 4;
                for (int i = 0; i < maxRewardListCount; i++)
                {
                    if (i >= rewardList.Count)
                    {
                        _eventRewardList.Add(new EventReward(0, 0, 0));
                    }
                    else
                    {
                        _eventRewardList.Add(new EventReward(rewardList[i].item_type, rewardList[i].item_value, rewardList[i].item_sub_value));
                    }
                }
            }
        }

        /// <summary>
        /// Stores the gem threshold in _rewardValue and copies every reward, with no padding and no
        /// cap; _day stays 0.
        /// </summary>
        public PurchaseEventRewardSimpleData(NM_CATEGORY eventType, int rewardNo, int standardGemCount, bool isEnableReceive, List<creatures.Response.PurchaseEventReward> rewardList)
        {
            _eventType = eventType;
            _rewardNo = rewardNo;
            _rewardValue = standardGemCount;
            _isEnableReceive = isEnableReceive;

            if (rewardList != null && rewardList.Count > 0)
            {
                for (int i = 0; i < rewardList.Count; i++)
                {
                    _eventRewardList.Add(new EventReward(rewardList[i].item_type, rewardList[i].item_value, rewardList[i].item_sub_value));
                }
            }
        }

        /// <summary>
        /// Same as the previous overload, but it also records the tier's _day, which the daily
        /// categories compare with the current event day.
        /// </summary>
        public PurchaseEventRewardSimpleData(NM_CATEGORY eventType, int day, int rewardNo, int standardGemCount, bool isEnableReceive, List<creatures.Response.PurchaseEventReward> rewardList)
        {
            _day = day;
            _eventType = eventType;
            _rewardNo = rewardNo;
            _rewardValue = standardGemCount;
            _isEnableReceive = isEnableReceive;

            if (rewardList != null && rewardList.Count > 0)
            {
                for (int i = 0; i < rewardList.Count; i++)
                {
                    _eventRewardList.Add(new EventReward(rewardList[i].item_type, rewardList[i].item_value, rewardList[i].item_sub_value));
                }
            }
        }

        /// <summary>
        /// Takes rewards in the server EventReward shape. _rewardValue is not set here and stays 0.
        /// </summary>
        public PurchaseEventRewardSimpleData(NM_CATEGORY eventType, int rewardNo, bool isEnableReceive, List<creatures.Response.EventReward> rewardList)
        {
            _eventType = eventType;
            _rewardNo = rewardNo;
            _isEnableReceive = isEnableReceive;

            if (rewardList != null && rewardList.Count > 0)
            {
                for (int i = 0; i < rewardList.Count; i++)
                {
                    _eventRewardList.Add(new EventReward(rewardList[i].item_type, rewardList[i].item_value, rewardList[i].item_sub_value));
                }
            }
        }

        public PurchaseEventRewardSimpleData(NM_CATEGORY eventType, bool isEnableReceive, TableAchieveRankData archieve_rank_data)
        {
            _eventType = eventType;
            _rewardNo = archieve_rank_data.no;
            _isEnableReceive = isEnableReceive;

            // noIndex walks rewardNoList and advances only for types that carry an id, so
            // rewardNoList is expected to hold just those ids, in order.
            int item_value = -1;
            int sub_value = 0;
            int noIndex = 0;
            int amountIndex = 0;
            // Example with types [Creature, None, Creature]. The first entry reads rewardNoList[0]
            // and rewardAmountList[0]. None becomes (-1, 0) without touching either index. The
            // third entry reads rewardNoList[1] and rewardAmountList[1].
            for (int i = 0; i < archieve_rank_data.rewardTypeList.Count; ++i)
            {
                switch (archieve_rank_data.rewardTypeList[i])
                {
                    case ItemType.SelectTicketCreature:
                    case ItemType.SelectTicketItem:
                    case ItemType.Creature:
                    case ItemType.GachaTicket:
                    case ItemType.ItemGachaTicket:
                    case ItemType.CreatureItem:
                        item_value = archieve_rank_data.rewardNoList[noIndex];
                        sub_value = archieve_rank_data.rewardAmountList[amountIndex];
                        noIndex++;
                        amountIndex++;
                        break;
                    case ItemType.None:
                        item_value = -1;
                        sub_value = 0;
                        break;
                    // Types without an id get -1 as their value and read their amount at position
                    // i, the same position as their type.
                    default:
                        item_value = -1;
                        sub_value = archieve_rank_data.rewardAmountList[i];
                        amountIndex++;
                        break;
                }

                // An entry is added for every type, None included, so the list length always
                // equals rewardTypeList.Count.
                _eventRewardList.Add(new EventReward((int)archieve_rank_data.rewardTypeList[i], item_value, sub_value));
            }
        }
    }
}
