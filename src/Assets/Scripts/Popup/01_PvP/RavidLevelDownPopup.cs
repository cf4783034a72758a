/*
 * Lets the player spend guild gold to lower the creature level of a raid. Call SetPopup with the
 * raid after initialization. It works out which level-down step comes next, shows the remaining
 * and maximum counts, the guild gold, the level change and the cost, and stores the shop entry for
 * that step. The done button runs RaidLevelDown, which checks the remaining count and then the
 * guild gold, showing a system popup if either check fails. Otherwise it sends a BUY_SHOP_ITEM
 * request, and the response closes the popup.
 */
using static Util;

namespace Creatures
{
    public class RaidLevelDownPopup : PopupBase
    {
        enum Parts
        {
            LevelDown,
            Count,
            GuildGold,
            NeedGold,
            DoneButton,
        }

        UILabel _levelDown;
        UILabel _count;
        UILabel _guildGold;
        UILabel _needGold;
        UIButton _doneButton;

        RaidData _raidData;
        /// <summary>
        /// -1 means no shop entry has been chosen. SetPopup replaces it only when level-downs
        /// remain.
        /// </summary>
        int _shopIndex = -1;

        #region Initialize
        public override void OnInitialize()
        {
            _levelDown = GetPart<UILabel>(Parts.LevelDown);
            _count = GetPart<UILabel>(Parts.Count);
            _guildGold = GetPart<UILabel>(Parts.GuildGold);
            _needGold = GetPart<UILabel>(Parts.NeedGold);
            _doneButton = GetPart<UIButton>(Parts.DoneButton);
            EventDelegate.Add(_doneButton.onClick, RaidLevelDown);
        }

        public override void OpenPopup(bool isIndependent)
        {
            base.OpenPopup(isIndependent);
        }

        public void SetPopup(RaidData raidData)
        {
            _raidData = raidData;

            int maxCount = TableRaidList.GetRaidDownUseableMaxCount(raidData.raidTableID);
            int nowCount = raidData.remainLevelDownCount;
            // The number of steps already used is the index of the next cost entry. For example, a
            // maximum of 3 with 1 remaining gives index 2, which is the third entry.
            int shopIndexInfoIdx = maxCount - nowCount;

            _count.text = Text.StringFormat(nowCount.ToString(), " / ", maxCount.ToString());

            _guildGold.text = UI.AddThousandComma(StorageUser.instance.guildData.guildGold);

            // When no level-downs remain, no shop entry is looked up, and _shopIndex keeps
            // whatever value it already had.
            if (nowCount != 0)
            {
                _shopIndex = TableRaidList.GetRaidDownCostShopNoList(raidData.raidTableID)[shopIndexInfoIdx];
                int decreaseLevel = TableShop.GetItemValue(_shopIndex);
                // The shop item value is the number of levels removed. For example, level 50 with
                // a value of 5 shows "LV. 50 -> LV. 45".
                _levelDown.text = Text.StringFormat("LV. ", raidData.creatureLevel.ToString(), " -> LV. ", (raidData.creatureLevel - decreaseLevel).ToString());
                _needGold.text = UI.AddThousandComma(TableShop.GetBuyCostAmount(_shopIndex));
            }
            else
            {
                _levelDown.text = "-";
                _needGold.text = "0";
            }
        }
        #endregion

        #region Event
        void RaidLevelDown()
        {
            // The remaining count is checked before the gold, so the count-over message takes
            // precedence over the gold-shortage message.
            if (0 >= _raidData.remainLevelDownCount)
            {
                GlobalSystemPopup.OpenPopup();
                GlobalSystemPopup.SetPopup("Title_RaidLevelDownMain", "Cont_RaidLevelDownFailCountOver");

                return;
            }

            int shopIndex = _shopIndex;
            // The step's cost is compared with the guild gold currently held in StorageUser.
            if (TableShop.GetBuyCostAmount(shopIndex) > StorageUser.instance.guildData.guildGold)
            {
                GlobalSystemPopup.OpenPopup();
                GlobalSystemPopup.SetPopup("Title_RaidLevelDownMain", "Cont_RaidLevelDownFailGuildGoldShortage");

                return;
            }

            // A request is only sent once SetPopup has chosen a shop entry.
            if (shopIndex == -1)
            {
                return;
            }

            creatures.Request request = new creatures.Request();
            request.buy_item_info = new creatures.Request.BuyItemInfo();
            request.buy_item_info.shop_data_id = shopIndex;
            // The raid id goes with the shop entry so the purchase applies to this raid.
            request.buy_item_info.raid_id = _raidData.id;
            SendGameServer(creatures.C2S_Command.BUY_SHOP_ITEM, request, ResponseRaidLevelDown, false);
        }
        #endregion

        #region Callback
        void ResponseRaidLevelDown(creatures.Response msg)
        {
            // The popup closes without reading anything from the response.
            ClosePopup();
        }
        #endregion
    }
}
