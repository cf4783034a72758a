/*
 * Asks the server for the purchase-event banners when the view opens, turns the reply into one
 * list entry per banner string it carries, and gives that list to the base viewer to build its
 * rows. Each row then gets a click handler that opens the purchase-event popup for that row's
 * banner texture and category. The last banner and category opened are kept so the same popup can
 * be reopened later, and closing the view clears them.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Creatures
{
    public class PurchaseEventListViewer : ListViewerBase
    {
        /// <summary>
        /// Banner texture of the last row clicked; it is null until a row is clicked and again
        /// after CloseView.
        /// </summary>
        public UITexture _lastBanner;
        /// <summary>
        /// NONE means no popup has been opened since the view last closed, and
        /// OpenLastPurchaseEventPopup checks for it.
        /// </summary>
        public NM_CATEGORY _category = NM_CATEGORY.NONE;

        public override void OnInitialize()
        {
            base.OnInitialize();
        }

        public override void OpenView()
        {
            base.OpenView();
            
            var request = new creatures.Request();
            request.serial = 1;
            // The rows are built only when the reply reaches ResponseOpenView.
            NetSingleton<GameNetHandler_Clone>.instance.Send(creatures.C2S_Command.GET_PURCHASE_EVENT_BANNER,
                request,
                this.ResponseOpenView, true, NorreNor.EncryptionMode.kNone);
        }
        
        public override void CloseView()
        {
            // These are reset before base.CloseView, so OpenLastPurchaseEventPopup does nothing
            // until a row is clicked again.
            _lastBanner = null;
            _category = NM_CATEGORY.NONE;

            base.CloseView();
        }

        private void ResponseOpenView(creatures.Response msg)
        {
            List<PurchaseEventSimpleData> list = new List<PurchaseEventSimpleData>();

            PurchaseEventSimpleData temp = null;

            // The system rank-achieve entry is added first and always, with an empty banner
            // string, so the list is never empty and this entry always leads.
            temp = new PurchaseEventSimpleData(string.Empty, NM_CATEGORY.EVENT_RANK_ACHIEVE_SYSTEM);
            list.Add(temp);

            // Each block below adds an entry only when its banner string is non-empty, and the
            // order of the checks sets the row order. For example, if the reply has only
            // use_event_banner and attendance_event, the list holds three entries: system rank,
            // accumulate use and attendance.
            if (string.IsNullOrEmpty(msg.purchase_event_banner.purchase_event_banner) == false)
            {
                temp = new PurchaseEventSimpleData(msg.purchase_event_banner.purchase_event_banner, NM_CATEGORY.EVENT_ACCUMULATE_PURCHASE);
                list.Add(temp);
            }
            
            if (string.IsNullOrEmpty(msg.purchase_event_banner.use_event_banner) == false)
            {
                temp = new PurchaseEventSimpleData(msg.purchase_event_banner.use_event_banner, NM_CATEGORY.EVENT_ACCUMULATE_USE);
                list.Add(temp);
            }
            
            if (string.IsNullOrEmpty(msg.purchase_event_banner.user_rank_achieve) == false)
            {
                temp = new PurchaseEventSimpleData(msg.purchase_event_banner.user_rank_achieve, NM_CATEGORY.EVENT_RANK_ACHIEVE);
                list.Add(temp);
            }
            
            if (string.IsNullOrEmpty(msg.purchase_event_banner.attendance_event) == false)
            {
                temp = new PurchaseEventSimpleData(msg.purchase_event_banner.attendance_event, NM_CATEGORY.EVENT_ATTANDANCE);
                list.Add(temp);
            }
            
            if (string.IsNullOrEmpty(msg.purchase_event_banner.event_gacha_achieve) == false)
            {
                temp = new PurchaseEventSimpleData(msg.purchase_event_banner.event_gacha_achieve, NM_CATEGORY.EVENT_GACHA);
                list.Add(temp);
            }

            if (string.IsNullOrEmpty(msg.purchase_event_banner.daily_purchase_event_banner) == false)
            {
                temp = new PurchaseEventSimpleData(msg.purchase_event_banner.daily_purchase_event_banner, NM_CATEGORY.EVENT_DAILY_PURCHASE);
                list.Add(temp);
            }

            if (string.IsNullOrEmpty(msg.purchase_event_banner.daily_use_event_banner) == false)
            {
                temp = new PurchaseEventSimpleData(msg.purchase_event_banner.daily_use_event_banner, NM_CATEGORY.EVENT_DAILY_USE);
                list.Add(temp);
            }
            
            if (string.IsNullOrEmpty(msg.purchase_event_banner.gem_payback_event_banner) == false)
            {
                temp = new PurchaseEventSimpleData(msg.purchase_event_banner.gem_payback_event_banner, NM_CATEGORY.EVENT_PAYBACK_GEM);
                list.Add(temp);
            }

            if (string.IsNullOrEmpty(msg.purchase_event_banner.special_achieve_event_banner) == false)
            {
                temp = new PurchaseEventSimpleData(msg.purchase_event_banner.special_achieve_event_banner, NM_CATEGORY.EVENT_SPECIAL_ARCHIEVE);
                list.Add(temp);
            }

            SetSimpleInfoGap(122, 1);
            SetDataListWithRefresh<PurchaseEventSimpleData>(ListViewerBase.ResponsePacketType.PurchaseEventSimpleInfo, list);

            PurchaseEventSimpleInfo simpleInfo = null;
            // The cast assumes every row in _simpleInfoList is a PurchaseEventSimpleInfo, and it
            // throws InvalidCastException if one is not.
            for (int i = 0; i < _simpleInfoList.Count; ++i)
            {
                simpleInfo = (PurchaseEventSimpleInfo)_simpleInfoList[i];
                // The delegate finds its method by its name string, so renaming
                // OpenPurchaseEventPopup or changing its parameters breaks it. parameters[0] and
                // parameters[1] are its banner and category, in the order they are declared.
                EventDelegate del = new EventDelegate(this, "OpenPurchaseEventPopup");
                del.parameters[0].value = simpleInfo.uiTexureBanner;
                del.parameters[1].value = simpleInfo.category;
                _simpleInfoList[i].SetSimpleInfoFuncUnit(del);
            }
        }
        
        public void OpenPurchaseEventPopup(UITexture banner, NM_CATEGORY category)
        {
            PurchaseEventPopup popup = (PurchaseEventPopup)PopupBase.GetPopup(PopupUINo.PurchaseEventPopup);
            popup.OpenPurchaseEventPopup(banner, category);
            
            // The pair is stored after the popup opens so that OpenLastPurchaseEventPopup can
            // reopen the same banner.
            _lastBanner = banner;
            _category = category;
        }

        public void OpenLastPurchaseEventPopup()
        {
            // Both checks must pass, so nothing reopens before the first click or after CloseView.
            if (null != _lastBanner && _category != NM_CATEGORY.NONE)
            {
                PurchaseEventPopup popup = (PurchaseEventPopup)PopupBase.GetPopup(PopupUINo.PurchaseEventPopup);
                popup.OpenPurchaseEventPopup(_lastBanner, _category);
            }
        }
    }
}
