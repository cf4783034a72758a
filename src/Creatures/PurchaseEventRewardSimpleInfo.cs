/*
 * Drives one reward-tier row in the purchase event popup: it shows the tier's target, a receive
 * button in one of three states and up to four reward icons, and it claims the reward from the
 * server. OnSetSimpleInfo works out the receive state per event category from the row data and
 * from counters held by PurchaseEventPopup. A click runs RequestReward, which sends a
 * category-specific command. ResponseReward then shows the result popup, applies the rewards and
 * server totals to StorageUser and queues gacha tickets. DisableReceiveButton runs when that popup
 * closes: it marks the row as received and plays the queued gacha direction before the event info
 * is reloaded.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static Util;
using creatures;

namespace Creatures
{
    public class PurchaseEventRewardSimpleInfo : SimpleInfoBase
    {
        /// <summary>
        /// Part keys for GetPart; numbering starts at 1, and the four icon keys fill the four slots
        /// in order.
        /// </summary>
        enum Parts
        {
            StandardGemCount = 1,
            RewardIcon_01,
            RewardIcon_02,
            RewardIcon_03,
            RewardIcon_04,
            Button_Receive,
        }

        UILabel _rewardStandardCount;
        /// <summary>
        /// Holds exactly four slots, built in OnInitialize; reward list indexes are used directly
        /// as slot indexes.
        /// </summary>
        List<ParentPortraitUI> _rewardUIList = new List<ParentPortraitUI>();

        UIButton _receiveButton;
        UILabel _receiveLabel;

        /// <summary>
        /// Gacha ticket rewards from the last successful claim. They are kept here until
        /// DisableReceiveButton hands them to the direction popup and clears the list.
        /// </summary>
        List<creatures.Response.Reward> _gachaDirectionList = new List<creatures.Response.Reward>();
        
        #region Implement SimpleInfoBase virtuals

        protected override void OnInitialize()
        {
            _rewardStandardCount = GetPart<UILabel>(Parts.StandardGemCount);

            _rewardUIList.Add(new ParentPortraitUI(GetPart<GameObject>(Parts.RewardIcon_01)));
            _rewardUIList.Add(new ParentPortraitUI(GetPart<GameObject>(Parts.RewardIcon_02)));
            _rewardUIList.Add(new ParentPortraitUI(GetPart<GameObject>(Parts.RewardIcon_03)));
            _rewardUIList.Add(new ParentPortraitUI(GetPart<GameObject>(Parts.RewardIcon_04)));

            _receiveButton = GetPart<UIButton>(Parts.Button_Receive);
            // Every click goes to RequestReward, which reads whatever data the row holds at that
            // moment.
            EventDelegate.Add(_receiveButton.onClick, RequestReward);

            List<UILabel> labelList = UI.GetUIChildList<UILabel>(_receiveButton.gameObject);
            // The first UILabel found under the button is taken as the button's caption.
            _receiveLabel = labelList[0];
        }

        protected override void OnSetSimpleInfo(DataStructBase data)
        {
            // reset
            for (int i = 0; i < _rewardUIList.Count; i++)
            {
                // Every slot is emptied and its check icon hidden first, so slots that this data
                // does not fill show nothing.
                _rewardUIList[i].RemovePortrait();
                _rewardUIList[i].ShowCheckIcon(false, true);
            }

            PurchaseEventPopup popup = (PurchaseEventPopup)PopupBase.GetPopup(PopupUINo.PurchaseEventPopup);
            // The event popup's total clear count is the threshold for the tier categories below;
            // the arena case replaces it with the arena wave count.
            int clearCount = popup.totalAchieveCount;

            PurchaseEventRewardSimpleData eventData = (PurchaseEventRewardSimpleData)data;
            // The state chosen in the switch goes to every icon below, so the icons and the button
            // agree.
            PORTRAIT_RECEIVE_TYPE type = PORTRAIT_RECEIVE_TYPE.CANNOT_RECEIVE;
            switch (eventData._eventType)
            {
                case NM_CATEGORY.EVENT_RANK_ACHIEVE_SYSTEM:
                    {
                        _rewardStandardCount.text = TableAchieveRank.GetName(eventData._rewardNo);
                        // Here the popup's list of already-received tiers is checked first, so a
                        // received tier shows as complete even while its flag is still set.
                        if (popup.rankAchievementSystemReceivedRewards.Contains(eventData._rewardNo))
                        {
                            _receiveButton.isEnabled = false;
                            _receiveLabel.text = Localization.Get("GetRewardComplete");
                            type = PORTRAIT_RECEIVE_TYPE.RECEIVED;
                        }
                        else if (eventData._isEnableReceive)
                        {
                            _receiveButton.isEnabled = true;
                            _receiveLabel.text = Localization.Get("GetReward");
                            type = PORTRAIT_RECEIVE_TYPE.ENABLE_RECEIVE;
                        }
                        else
                        {
                            _receiveButton.isEnabled = false;
                            _receiveLabel.text = Localization.Get("GetReward");
                            type = PORTRAIT_RECEIVE_TYPE.CANNOT_RECEIVE;
                        }
                    }
                    break;
                case NM_CATEGORY.EVENT_RANK_ACHIEVE:
                case NM_CATEGORY.EVENT_ATTANDANCE:
                case NM_CATEGORY.EVENT_GACHA:
                    {
                        _rewardStandardCount.text = eventData._rewardNo.ToString();

                        // In these categories _rewardNo itself is the threshold. With clearCount
                        // 5, tier 3 shows GetReward when its flag is set and GetRewardComplete
                        // when it is not, while tier 7 stays disabled whatever the flag says.
                        if (eventData._rewardNo <= clearCount)
                        {
                            if (eventData._isEnableReceive)
                            {
                                _receiveButton.isEnabled = true;
                                _receiveLabel.text = Localization.Get("GetReward");
                                type = PORTRAIT_RECEIVE_TYPE.ENABLE_RECEIVE;
                            }
                            else
                            {
                                _receiveButton.isEnabled = false;
                                _receiveLabel.text = Localization.Get("GetRewardComplete");
                                type = PORTRAIT_RECEIVE_TYPE.RECEIVED;
                            }
                        }
                        else
                        {
                            _receiveButton.isEnabled = false;
                            _receiveLabel.text = Localization.Get("GetReward");
                            type = PORTRAIT_RECEIVE_TYPE.CANNOT_RECEIVE;
                        }   
                    }
                    break;
                case NM_CATEGORY.CARENA_REWARD:
                    {
                        _rewardStandardCount.text = eventData._description;
                        // The arena compares _rewardValue, not _rewardNo, with the player's arena
                        // wave count, and shows _description as the target text.
                        clearCount = StorageUser.instance.arenaWaveCount;

                        if (eventData._rewardValue <= clearCount)
                        {
                            if (eventData._isEnableReceive)
                            {
                                _receiveButton.isEnabled = true;
                                _receiveLabel.text = Localization.Get("GetReward");
                                type = PORTRAIT_RECEIVE_TYPE.ENABLE_RECEIVE;
                            }
                            else
                            {
                                _receiveButton.isEnabled = false;
                                _receiveLabel.text = Localization.Get("GetRewardComplete");
                                type = PORTRAIT_RECEIVE_TYPE.RECEIVED;
                            }
                        }
                        else
                        {
                            _receiveButton.isEnabled = false;
                            _receiveLabel.text = Localization.Get("GetReward");
                            type = PORTRAIT_RECEIVE_TYPE.CANNOT_RECEIVE;
                        } 
                    }
                    break;
                case NM_CATEGORY.EVENT_DAILY_PURCHASE:
                case NM_CATEGORY.EVENT_DAILY_USE:
                {
                    // Tiers are shown one-based: _rewardNo 0 with _rewardValue 300 gives tier 1
                    // with target 300 in the DailyTierTarget format.
                    _rewardStandardCount.text = string.Format(Localization.Get("DailyTierTarget"), eventData._rewardNo + 1, eventData._rewardValue);
                    if (eventData._isEnableReceive)
                    {
                        _receiveButton.isEnabled = true;
                        type = PORTRAIT_RECEIVE_TYPE.ENABLE_RECEIVE;
                        _receiveLabel.text = Localization.Get("GetReward");
                    }
                    else
                    {
                        PurchaseEventPopup purchaseEventPopup = (PurchaseEventPopup)PopupBase.GetPopup(PopupUINo.PurchaseEventPopup);
                        purchaseEventPopup.RequestEventInfo();
                        
                        int todayEventDay = purchaseEventPopup.todayEventDay;
                        // A tier counts as received only if its day has come and the count stored
                        // at index _rewardNo reaches the target. _rewardNo must therefore be a
                        // valid index into dailyGemAchieveCountList. In every other case the tier
                        // shows as not yet receivable.
                        if ((eventData._day <= todayEventDay) && popup.dailyGemAchieveCountList[eventData._rewardNo] >= eventData._rewardValue)
                        {
                            _receiveButton.isEnabled = false;
                            type = PORTRAIT_RECEIVE_TYPE.RECEIVED;
                            _receiveLabel.text = Localization.Get("GetRewardComplete");
                        }
                        else
                        {
                            _receiveButton.isEnabled = false;
                            type = PORTRAIT_RECEIVE_TYPE.CANNOT_RECEIVE;
                            _receiveLabel.text = Localization.Get("GetReward");
                        }
                    }
                    break;
                }
                default:
                {
                    // Unlike the cases above, the flag is checked before the threshold, so a
                    // cleared flag shows GetRewardComplete even when _rewardValue is above
                    // clearCount. With clearCount 10 and the flag set, a value of 8 is receivable
                    // and a value of 12 is disabled, both captioned GetReward.
                    _rewardStandardCount.text = eventData._rewardValue.ToString();
                    clearCount = ((PurchaseEventPopup)PopupBase.GetPopup(PopupUINo.PurchaseEventPopup)).totalAchieveCount;

                    if (eventData._isEnableReceive)
                    {
                        if (eventData._rewardValue <= clearCount)
                        {
                            _receiveButton.isEnabled = true;
                            type = PORTRAIT_RECEIVE_TYPE.ENABLE_RECEIVE;
                        }
                        else
                        {
                            _receiveButton.isEnabled = false;
                            type = PORTRAIT_RECEIVE_TYPE.CANNOT_RECEIVE;
                        }

                        _receiveLabel.text = Localization.Get("GetReward");
                    }
                    else
                    {
                        _receiveButton.isEnabled = false;
                        _receiveLabel.text = Localization.Get("GetRewardComplete");
                        type = PORTRAIT_RECEIVE_TYPE.RECEIVED;
                    }
                }
                break;
            }

            // The reward list may hold at most four entries, one per slot. Entries of type None
            // leave their slot empty.
            for (int i = 0; i < eventData._eventRewardList.Count; i++)
            {
                _rewardUIList[i].RemovePortrait();

                if (eventData._eventRewardList[i]._item_type == (int)ItemType.None)
                    continue;

                switch(eventData._eventType)
                {
                    // For these two categories the entry's value and sub-value are passed to
                    // SetPortrait unchanged.
                    case NM_CATEGORY.EVENT_RANK_ACHIEVE_SYSTEM:
                    case NM_CATEGORY.CARENA_REWARD:
                        {
                            _rewardUIList[i].SetPortrait((ItemType)eventData._eventRewardList[i]._item_type, eventData._eventRewardList[i]._item_value, eventData._eventRewardList[i]._item_sub_value, type, gameObject.layer);
                        }
                        break;
                    default:
                        {
                            // For other categories, only ticket, creature and creature-item types
                            // pass value as the id and sub-value as the amount. Every other type
                            // passes 0 as the id and item_value as the amount.
                            switch ((ItemType)eventData._eventRewardList[i]._item_type)
                            {
                                case ItemType.SelectTicketCreature:
                                case ItemType.SelectTicketItem:
                                case ItemType.Creature:
                                case ItemType.GachaTicket:
                                case ItemType.ItemGachaTicket:
                                case ItemType.CreatureItem:
                                    _rewardUIList[i].SetPortrait((ItemType)eventData._eventRewardList[i]._item_type, eventData._eventRewardList[i]._item_value, eventData._eventRewardList[i]._item_sub_value, type, gameObject.layer);
                                    break;
                                default:
                                    _rewardUIList[i].SetPortrait((ItemType)eventData._eventRewardList[i]._item_type, 0, eventData._eventRewardList[i]._item_value, type, gameObject.layer);
                                    break;
                            }
                        }
                        break;
                }
            }
        }

        #endregion

        // Network
        private void RequestReward()
        {
            // Reads the row's current data and sends one claim command chosen by category. Every
            // command is answered through ResponseReward.
            PurchaseEventRewardSimpleData eventData = (PurchaseEventRewardSimpleData)infoData;

            Request req = new Request();
            req.serial = 1;

            // Rank-system and arena claims send receive_reward_index. Accumulate and daily claims
            // send purchase_event_reward_no. Rank, attendance and gacha events send
            // receive_event_reward_count. Each of these is set from _rewardNo, and a category with
            // no case here sends nothing.
            switch (eventData._eventType)
            {
                case NM_CATEGORY.EVENT_RANK_ACHIEVE_SYSTEM:
                    req.receive_reward_index = eventData._rewardNo;
                    NetSingleton<GameNetHandler_Clone>.instance.Send(C2S_Command.RECEIVE_USER_RANK_ACHIEVE_REWARD, req, ResponseReward);
                    break;
                case NM_CATEGORY.EVENT_ACCUMULATE_PURCHASE:
                    req.purchase_event_reward_no = eventData._rewardNo;
                    NetSingleton<GameNetHandler_Clone>.instance.Send(C2S_Command.RECEIVE_ACCUMULATE_PURCHASE_EVENT_REWARD, req, ResponseReward);
                    break;
                case NM_CATEGORY.EVENT_ACCUMULATE_USE:
                    req.purchase_event_reward_no = eventData._rewardNo;
                    NetSingleton<GameNetHandler_Clone>.instance.Send(C2S_Command.RECEIVE_ACCUMULATE_USE_EVENT_REWARD, req, ResponseReward);
                    break;
                case NM_CATEGORY.EVENT_RANK_ACHIEVE:
                    req.receive_event_reward_count = eventData._rewardNo;
                     NetSingleton<GameNetHandler_Clone>.instance.Send(C2S_Command.RECEIVE_USER_RANK_ACHIEVE_EVENT_REWARD, req, ResponseReward);
                    break;
                case NM_CATEGORY.EVENT_ATTANDANCE:
                    req.receive_event_reward_count = eventData._rewardNo;
                    NetSingleton<GameNetHandler_Clone>.instance.Send(C2S_Command.RECEIVE_ATTENDANCE_EVENT_REWARD, req, ResponseReward);
                    break;
                case NM_CATEGORY.EVENT_GACHA:
                    req.receive_event_reward_count = eventData._rewardNo;
                    NetSingleton<GameNetHandler_Clone>.instance.Send(C2S_Command.RECEIVE_EVENT_GACHA_REWARD, req, ResponseReward);
                    break;
                case NM_CATEGORY.CARENA_REWARD:
                    req.receive_reward_index = eventData._rewardNo;
                    NetSingleton<GameNetHandler_Clone>.instance.Send(C2S_Command.RECEIVE_CHALLENGE_WAVE_REWARD, req, ResponseReward);
                    break;
                case NM_CATEGORY.EVENT_DAILY_PURCHASE:
                    {
                        req.purchase_event_reward_no = eventData._rewardNo;
                        NetSingleton<GameNetHandler_Clone>.instance.Send(C2S_Command.RECEIVE_DAILY_PURCHASE_EVENT_REWARD, req, ResponseReward);
                    }
                    break;
                case NM_CATEGORY.EVENT_DAILY_USE:
                    {
                        req.purchase_event_reward_no = eventData._rewardNo;
                        NetSingleton<GameNetHandler_Clone>.instance.Send(C2S_Command.RECEIVE_DAILY_USE_EVENT_REWARD, req, ResponseReward);
                    }
                    break;
            }
        }

        private void ResponseReward(creatures.Response msg)
        {
            PurchaseEventRewardSimpleData eventData = (PurchaseEventRewardSimpleData)infoData;

            // On an error code, the caution popup shows the numeric code and nothing else changes,
            // so the row keeps its current button state.
            if (msg.error_code != 0)
            {
                GlobalSystemPopup.OpenPopup(true);
                GlobalSystemPopup.SetPopup("Title_Caution", msg.error_code.ToString(), false);
            }
            else
            {
                PortraitPopup popup = (PortraitPopup)PopupBase.GetPopup(PopupUINo.PortraitSmallPopup);
                popup.OpenPopup();

                // The result text depends on whether the tier contains a select ticket; both texts
                // take welcome_reward_days as their argument.
                bool isSelectPopup = false;
                for (int i = 0; i < eventData._eventRewardList.Count; ++i)
                {
                    if(eventData._eventRewardList[i]._item_type == (int)ItemType.SelectTicketCreature ||
                        eventData._eventRewardList[i]._item_type == (int)ItemType.SelectTicketItem)
                    {
                        isSelectPopup = true;
                        break;
                    }
                }

                if (isSelectPopup)
                    popup.SetPopupLabel(Util.Localize.GetLocalizeText("Title_GetReward", StorageUser.instance.welcome_reward_days), Util.Localize.GetLocalizeText("Cont_GetReward_SelectTicket", StorageUser.instance.welcome_reward_days), "");
                else
                    popup.SetPopupLabel(Util.Localize.GetLocalizeText("Title_GetReward", StorageUser.instance.welcome_reward_days), Util.Localize.GetLocalizeText("Cont_GetReward", StorageUser.instance.welcome_reward_days), "");

                // The row itself is updated only after the player closes the result popup, through
                // DisableReceiveButton.
                popup.SetCloseAfterFunc(DisableReceiveButton);

                ItemType type = ItemType.None;
                // Emptied on each successful response, so only this response's gacha tickets are
                // queued.
                _gachaDirectionList.Clear();

                // The slot index is the reward's position in msg.rewards, so a skipped User_Exp
                // entry leaves its index unused in the popup.
                for (int i = 0; i < msg.rewards.Count; i++)
                {
                    type = (ItemType)msg.rewards[i].type;

                    // Experience rewards are neither displayed nor passed to AddReward.
                    if (type == ItemType.User_Exp)
                        continue;

                    switch (type)
                    {
                        case ItemType.Creature:
                                popup.SetPortraitFromTable(msg.rewards[i].creature.creature_data_id, i, false);
                                break;
                        case ItemType.CreatureItem:
                                popup.SetPortraitFromTableItem(msg.rewards[i].item.item_data_id, i, false);
                                break;
                        case ItemType.GachaTicket:
                            popup.SetSlotFromSprite(type, msg.rewards[i].value, i, false);
                            // A gacha ticket without its creature payload is logged and then
                            // skipped by continue. It is neither queued nor passed to AddReward,
                            // although its sprite slot is already set.
                            if (msg.rewards[i].creature == null)
                            {
                                Debug.LogError("PushEventRewardSimpleInof.cs > Reward creature is null.");
                                continue;
                            }
                            _gachaDirectionList.Add(msg.rewards[i]);
                            break;
                        // Select tickets get no slot in the popup but still reach AddReward below.
                        case ItemType.SelectTicketCreature:
                        case ItemType.SelectTicketItem:
                            // do nothing
                            break;
                        case ItemType.ItemGachaTicket:
                            popup.SetSlotFromSprite(type, msg.rewards[i].value, i, false);
                            // Same handling as the gacha ticket case, but this one checks the item
                            // payload instead.
                            if (msg.rewards[i].item == null)
                            {
                                Debug.LogError("PushEventRewardSimpleInof.cs > Reward creature is null.");
                                continue;
                            }
                            _gachaDirectionList.Add(msg.rewards[i]);
                            break;
                        default:
                            popup.SetSlotFromSprite(type, msg.rewards[i].value, i, false);
                            break;
                        }

                        // Every reward not skipped above is applied to local storage.
                        StorageUser.instance.AddReward(msg.rewards[i]);
                }

                if (eventData != null && eventData._eventType == NM_CATEGORY.CARENA_REWARD)
                {
                    // Records the claimed arena tier in the local list of received arena rewards.
                    StorageUser.instance.arenaRewardIndexList.Add(eventData._rewardNo);
                }

                // sync user assets
                StorageUser.instance.gold = msg.server_gold;
                // These server totals, together with the gold line above, are written after the
                // AddReward loop, so they are the values that remain.
                StorageUser.instance.gem = msg.server_gem;
                StorageUser.instance.creaturePoint = msg.server_cp;
                StorageUser.instance.actionPoint = msg.server_ap;
                StorageUser.instance.battlePoint = msg.server_bp;
                StorageUser.instance.sweep_ticket = msg.server_sweep_ticket;
                StorageUser.instance.guildPoint = msg.server_guild_point;
                StorageUser.instance.token= msg.server_token;
                StorageUser.instance.guildRaidPoint = msg.server_raid_point;
                StorageUser.instance.crystal = msg.server_crystal;
				StorageUser.instance.adventPoint = msg.server_advent_point;

                ContentsViewBase._topUserInfo.RefreshData();

                MainUIView mainUi = (MainUIView)ContentsViewBase.GetView(ViewNo.MainUIView);
                mainUi.RefreshLeftButton();

                creatures.Request req = new creatures.Request();
                req.serial = 1;
                // Requests the new-mark list; RefreshNewIcon applies the answer.
                NetSingleton<GameNetHandler_Clone>.instance.Send(C2S_Command.GET_NEW_MARK_LIST, req, RefreshNewIcon, false);
            }
        }

        private void DisableReceiveButton()
        {
            PurchaseEventRewardSimpleData eventData = (PurchaseEventRewardSimpleData)infoData;
            // Clearing the flag on the row's data object makes later redraws of the same data stop
            // treating the tier as receivable.
            eventData._isEnableReceive = false;

            _receiveButton.isEnabled = false;
            _receiveLabel.text = Localization.Get("GetRewardComplete");
            
            for (int i = 0; i < eventData._eventRewardList.Count; i++)
            {
                // Check marks go only on slots whose reward type is nonzero.
                if (eventData._eventRewardList[i]._item_type != 0)
                {
                    _rewardUIList[i].ShowCheckIcon(true, true);
                }
            }

            // With gacha tickets queued, their direction plays first. The next step then runs when
            // the direction popup closes. Without tickets, the event info is requested at once.
            if (_gachaDirectionList.Count > 0)
            {
                if (eventData._eventType == NM_CATEGORY.CARENA_REWARD)
                {
                    // Show Gacha Direction popup
                    ChallengeArenaRewardPopup popup = (ChallengeArenaRewardPopup)PopupBase.GetPopup(PopupUINo.ChallengeArenaRewardPopup);
                    // The arena reward popup's own close callback is cleared. The direction
                    // popup's close handler reopens that popup through the arena view instead.
                    popup.SetCloseAfterFunc(null);

                    GachaTicketDirectionPopup gachaPopup = (GachaTicketDirectionPopup)PopupBase.GetPopup(PopupUINo.GachaTicketDirectionPopup);
                    gachaPopup.OpenDirection(_gachaDirectionList, false);
                    ChallengeArenaView view = (ChallengeArenaView)ContentsViewBase.GetView(ViewNo.ChallengeArenaView);
                    gachaPopup.SetCloseAfterFunc(view.ReOpenChallengeArenaRewardPopup);
                }
                else
                {
                    // Show Gacha Direction popup
                    GachaTicketDirectionPopup popup = (GachaTicketDirectionPopup)PopupBase.GetPopup(PopupUINo.GachaTicketDirectionPopup);
                    popup.OpenDirection(_gachaDirectionList, true);
                    PurchaseEventPopup purchaseEventPopup = (PurchaseEventPopup)PopupBase.GetPopup(PopupUINo.PurchaseEventPopup);
                    // When the direction closes, RequestEventInfo reloads the purchase event
                    // popup's data.
                    popup.SetCloseAfterFunc(purchaseEventPopup.RequestEventInfo);
                } 
            }
            else
            {
                PurchaseEventPopup purchaseEventPopup = (PurchaseEventPopup)PopupBase.GetPopup(PopupUINo.PurchaseEventPopup);
                purchaseEventPopup.RequestEventInfo();
            }
            _gachaDirectionList.Clear();
        }

        private void SetActivePurchaseEventPopup()
        {
            // Turns the purchase event popup's GameObject back on and then calls
            // ReActiveEventPopup on it.
            PurchaseEventPopup popup = (PurchaseEventPopup)PopupBase.GetPopup(PopupUINo.PurchaseEventPopup);
            popup.gameObject.SetActive(true);
            popup.ReActiveEventPopup();
        }

        private void RefreshNewIcon(creatures.Response msg)
        {
            StorageUser.instance.SetNewMarkInfo(msg);

            // The stored mark info is always updated, but icons are redrawn only when the main
            // view is the current view.
            if (ContentsViewBase.currentView.viewNo == ViewNo.MainUIView)
            {
                MainUIView view = (MainUIView)ContentsViewBase.currentView;
                view.RefreshNewIcon();
            }
        }
    }
}
