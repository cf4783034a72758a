/*
 * Shows payback progress for creature and item gacha events. OpenSubstancePackPopup requests the
 * event info, and the response handler stores it and opens the popup. Opening resets both panels
 * to their no-event state, prints the season dates, and fills a panel for each event in the list.
 * Closing clears the event's new mark and refreshes the main view.
 */
namespace Creatures
{
    using System;
    using creatures;
    using UnityEngine;

    public class GachaPayBackEventPopup : PopupBase
    {
        /// <summary>
        /// GetPart indices; these start at 1.
        /// </summary>
        enum Parts
        {
            EVENT_SEASON = 1,
            CREATURE_PAYBACK = 2,
            ITEM_PAYBACK = 3,
        }

        /// <summary>
        /// Positions within each panel's child lists, used with both the GameObject list and the
        /// UILabel list from UI.GetUIChildList.
        /// </summary>
        enum RootParts
        {
            EVENT_NAME = 1,
            NOW_GACHA = 2,
            MAX_GACHA = 3,
            REWARD_RUBY = 4,
            GET_REWARD = 5,
            NOEVENT = 6
        }

        UILabel _eventSeason;

        GameObject _creaturePayBackInfo;
        GameObject _itemPayBackInfo;

        /// <summary>
        /// Starts as an empty instance so OpenPopup can run before any response; the response
        /// handler replaces it.
        /// </summary>
        creatures.Response.GachaPaybackEventInfo _gachaPaybackEventInfo = new creatures.Response.GachaPaybackEventInfo();

        public override void OnInitialize()
        {
            _eventSeason = GetPart<UILabel>(Parts.EVENT_SEASON);
            _creaturePayBackInfo = GetPart<GameObject>(Parts.CREATURE_PAYBACK);
            _itemPayBackInfo = GetPart<GameObject>(Parts.ITEM_PAYBACK);
        }

        /// <summary>
        /// The bool parameter is not read; the base popup is opened with true.
        /// </summary>
        public override void OpenPopup(bool isUnCheckedRubyKingRank)
        {
            base.OpenPopup(true);

            // Both panels start on the no-event view, and only event types present in the list
            // switch their panel back on.
            AllOffEvent();

            if (_gachaPaybackEventInfo == null) return;

            // 시즌 셋팅            
            DateTime start = new DateTime(1970, 1, 1, 0, 0, 0, 0).AddSeconds(_gachaPaybackEventInfo.start_time).ToLocalTime();
            // Times are seconds since the Unix epoch. The epoch DateTime has unspecified kind,
            // which ToLocalTime treats as UTC, so both ends show in device local time.
            DateTime end = new DateTime(1970, 1, 1, 0, 0, 0, 0).AddSeconds(_gachaPaybackEventInfo.end_time).ToLocalTime();
            // Produces " : yyyy.MM.dd ~ yyyy.MM.dd" with zero padding; the time of day is dropped.
            _eventSeason.text = string.Format(" : {0:0000}.{1:00}.{2:00} ~ {3:0000}.{4:00}.{5:00}",
                start.Year, start.Month, start.Day,
                end.Year, end.Month, end.Day);

            foreach (var e in _gachaPaybackEventInfo.event_list)
            {
                SetEvent(e);
            }

            // The new mark is cleared both on open and on close.
            GSingleton<NewMarkInfo>.instance.SetActiveNewMark(NM_CATEGORY.EVENT_PAYBACK_GACHA, false);
        }

        public override void ClosePopup()
        {
            base.ClosePopup();
            GSingleton<NewMarkInfo>.instance.SetActiveNewMark(NM_CATEGORY.EVENT_PAYBACK_GACHA, false);
            var mainView = ContentsViewBase.GetView(ViewNo.MainUIView) as MainUIView;
            mainView.RefreshLeftButton();
            mainView.RefreshSpecialBox();
        }

        /// <summary>
        /// Sends the info request and leaves opening to the response handler, so the popup appears
        /// only once data has arrived.
        /// </summary>
        public void OpenSubstancePackPopup()
        {
            var request = new creatures.Request();
            request.serial = 1;

            NetSingleton<GameNetHandler_Clone>.instance.Send(
                C2S_Command.GET_GACHA_PAYBACK_EVENT_INFO,
                request,
                ResponseGachaPayBackEvent,
                true,
                NorreNor.EncryptionMode.kNone);
        }

        void ResponseGachaPayBackEvent(creatures.Response msg)
        {
            _gachaPaybackEventInfo = msg.gacha_payback_event_info;
            OpenPopup(false);
        }

        void SetEvent(creatures.Response.GachaPaybackEventInfo.Event gachaPaybackEvent)
        {
            GameObject root = null;
            int baseCost = 0;

            // Each type takes its base cost from the shop entry whose index TableInitCost returns,
            // and writes its localized rate text into label 1 of its panel.
            switch (gachaPaybackEvent.event_type)
            {
                case creatures.Response.GachaPaybackEventInfo.Event.EventType.CREATURE:
                    baseCost = TableShop.GetBuyCostAmount(TableInitCost.GetCreature11GachaStreakIndex(1));
                    root = _creaturePayBackInfo;
                    OnEvent(root);
                    UI.GetUIChildList<UILabel>(root)[1].text = string.Format(Localization.Get("Cont_CreatureGachaPayback"),
                        gachaPaybackEvent.payback_rate);
                    break;

                case creatures.Response.GachaPaybackEventInfo.Event.EventType.ITEM:
                    baseCost = TableShop.GetBuyCostAmount(TableInitCost.GetCreatureItem11GachaStreakIndex(1));
                    root = _itemPayBackInfo;
                    OnEvent(root);
                    UI.GetUIChildList<UILabel>(root)[1].text = string.Format(Localization.Get("Cont_CreatureItemGachaPayback"),
                        gachaPaybackEvent.payback_rate);
                    break;
            }

            int nowGacha = gachaPaybackEvent.purchase_count;
            int maxGacha = gachaPaybackEvent.max_purchase_count;
            // The counts shown are the server's raw values; the cap below affects only the reward.
            UI.GetUIChildList<UILabel>(root)[(int)RootParts.NOW_GACHA].text = nowGacha.ToString();
            UI.GetUIChildList<UILabel>(root)[(int)RootParts.MAX_GACHA].text = maxGacha.ToString();
            if(maxGacha < nowGacha) nowGacha = maxGacha;
            // Example: with baseCost 3000, purchase_count 12, max 10 and rate 10, the count is
            // capped to 10, giving 3000 * 10 * 0.1 = 3000. Dividing by 100f keeps the rate
            // fractional, and the int cast truncates, so 49.95 shows as 49.
            UI.GetUIChildList<UILabel>(root)[(int)RootParts.REWARD_RUBY].text = ((int)(baseCost * nowGacha * (gachaPaybackEvent.payback_rate / 100f))).ToString();
        }

        /// <summary>
        /// Hides the event name, counts and reward on both panels and shows their no-event object;
        /// OnEvent is the exact inverse for one panel.
        /// </summary>
        void AllOffEvent()
        {
            UI.GetUIChildList<GameObject>(_creaturePayBackInfo)[(int)RootParts.EVENT_NAME].SetActive(false);
            UI.GetUIChildList<GameObject>(_creaturePayBackInfo)[(int)RootParts.NOW_GACHA].SetActive(false);
            UI.GetUIChildList<GameObject>(_creaturePayBackInfo)[(int)RootParts.MAX_GACHA].SetActive(false);
            UI.GetUIChildList<GameObject>(_creaturePayBackInfo)[(int)RootParts.REWARD_RUBY].SetActive(false);
            UI.GetUIChildList<GameObject>(_creaturePayBackInfo)[(int)RootParts.NOEVENT].SetActive(true);

            UI.GetUIChildList<GameObject>(_itemPayBackInfo)[(int)RootParts.EVENT_NAME].SetActive(false);
            UI.GetUIChildList<GameObject>(_itemPayBackInfo)[(int)RootParts.NOW_GACHA].SetActive(false);
            UI.GetUIChildList<GameObject>(_itemPayBackInfo)[(int)RootParts.MAX_GACHA].SetActive(false);
            UI.GetUIChildList<GameObject>(_itemPayBackInfo)[(int)RootParts.REWARD_RUBY].SetActive(false);
            UI.GetUIChildList<GameObject>(_itemPayBackInfo)[(int)RootParts.NOEVENT].SetActive(true);
        }

        void OnEvent(GameObject root)
        {
            UI.GetUIChildList<GameObject>(root)[(int)RootParts.EVENT_NAME].SetActive(true);
            UI.GetUIChildList<GameObject>(root)[(int)RootParts.NOW_GACHA].SetActive(true);
            UI.GetUIChildList<GameObject>(root)[(int)RootParts.MAX_GACHA].SetActive(true);
            UI.GetUIChildList<GameObject>(root)[(int)RootParts.REWARD_RUBY].SetActive(true);
            UI.GetUIChildList<GameObject>(root)[(int)RootParts.NOEVENT].SetActive(false);
        }
    }
}
