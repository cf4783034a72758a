/*
 * Holds the state of one shop entry, keyed by its shop table number, for the shop UI to read. Each
 * constructor fills only the fields its kind of entry needs. Every other field keeps its
 * initializer: -1 for the retention day and guild master count, empty strings, an empty reward
 * list and a default DateTime. Time limits arrive as seconds remaining and are turned into a local
 * deadline at construction.
 */
namespace Creatures
{
    using static creatures.Response;
    using System;
    using System.Collections.Generic;

    public class ShopItemData : DataStructBase
    {
        public int _tableNo;
        public bool _isSoldOut;
        public bool _isTimeLimitItem;
        public int _shopType;
        public bool _isVip;
        public bool _isRetentionGemSoldOut;
        public int _eventID;
        public int _eventPrice;
        public bool _isPopUpOut;
        public DateTime _time = new DateTime();
        /// <summary>
        /// -1 means no retention day was given; the constructor taking retentionGemDay replaces it
        /// only for values of 0 or more.
        /// </summary>
        public int _retentionGemDay = -1;
        public string _url = string.Empty;
        public string _eventName = string.Empty;
        public int _guildMasterCount = -1;
        public List<EventReward> _rewardList = new List<EventReward>();

        public ShopItemData(int tableNo, int eventPrice)
        {
            this._tableNo = tableNo;
            this._eventPrice = eventPrice;
        }

        public ShopItemData(int tableNo, int eventPrice, bool isSoldOut)
        {
            this._tableNo = tableNo;
            this._eventPrice = eventPrice;
            this._isSoldOut = isSoldOut;
        }

        public ShopItemData(int tableNo, int eventPrice, int retentionGemDay)
        {
            this._tableNo = tableNo;
            this._eventPrice = eventPrice;
            // For example, 0 stores day 0 and marks the retention gem sold out, while -1 leaves
            // both fields at their defaults.
            if (retentionGemDay > -1)
            {
                this._retentionGemDay = retentionGemDay;
                this._isRetentionGemSoldOut = true;
            }
        }

        public ShopItemData(int tableNo, int eventPrice, int guildMasterCount, bool isSoldOut)
        {
            this._tableNo = tableNo;
            this._eventPrice = eventPrice;
            this._guildMasterCount = guildMasterCount;
            this._isSoldOut = isSoldOut;
        }

        public ShopItemData(int tableNo, bool isSoldOut, long leftTime, int eventPrice, int eventID, List<EventReward> rewardList)
        {
            this._tableNo = tableNo;
            this._isSoldOut = isSoldOut;
            this._eventPrice = eventPrice;
            this._eventID = eventID;
            // AddRange copies the given items into this instance's own list, so later changes to
            // the caller's list do not show here; a null list throws ArgumentNullException.
            this._rewardList.AddRange(rewardList);
            // Only a positive leftTime makes the item time-limited; for example, 3600 sets the
            // deadline one hour after construction, while 0 leaves _time at its default and the
            // flag false.
            if (leftTime > 0L)
            {
                this._time = DateTime.Now.AddSeconds((double) leftTime);
                this._isTimeLimitItem = true;
            }
        }

        public ShopItemData(int tableNo, bool isSoldOut, int eventID, string eventName, string url, List<EventReward> rewardList)
        {
            this._tableNo = tableNo;
            this._isSoldOut = isSoldOut;
            this._eventID = eventID;
            this._eventName = eventName;
            this._url = url;
            this._rewardList.AddRange(rewardList);
        }

        public ShopItemData(int tableNo, bool isSoldOut, long leftTime, int shopType, bool isVip = false)
        {
            this._tableNo = tableNo;
            this._isSoldOut = isSoldOut;
            this._shopType = shopType;
            this._isVip = isVip;
            if (leftTime > 0L)
            {
                this._time = DateTime.Now.AddSeconds((double) leftTime);
                this._isTimeLimitItem = true;
            }
        }
    }
}
