/*
 * Shows the player's mail list and claims mail rewards, one mail at a time or all at once. Opening
 * the view asks the server for mail, and the reply rebuilds the shared mail dictionary in
 * StorageUser, which feeds the list rows. Clicking a row stores the mail in _selectedMailData and
 * opens a detail popup whose confirm button either claims that mail or opens a ticket chooser. A
 * single claim runs a coroutine that plays any reward direction, applies the rewards and removes
 * the mail. Claiming all pages the returned rewards through a popup, 12 per page, then clears
 * local mail and fetches the list again.
 */
#define ENABLE_LOG
using UnityEngine;

using System.Collections;
using System.Collections.Generic;

using System.Linq;


namespace Creatures
{
    public class MailListViewer : ListViewerBase
    {
        /// <summary>
        /// Values are keys passed to GetPart to find child widgets of this view.
        /// </summary>
        private enum Parts
        {
            AllReceiveButton = 1
        }
        private UIButton _allReceiveButton;

        /// <summary>
        /// Set by OpenMailPopup and read by GetMailItem and the claim coroutine; nulled once the
        /// claimed mail has been removed, so a later GetMailItem does nothing.
        /// </summary>
        private MailData _selectedMailData;
        
        /// <summary>
        /// Paging state for the receive-all popup: _rewards keeps every reward from the reply,
        /// _rewardCount is how far the pages have got, and _limitRewardCount is the page size.
        /// </summary>
        private List<creatures.Response.Reward> _rewards = new List<creatures.Response.Reward>();
        private int _rewardCount;
        private int _limitRewardCount = 12;
        private ItemType _selectTicketType;
        /// <summary>
        /// Copied from the selected mail because OpenSelectTicketPopup runs later as a confirm
        /// callback and reads only these fields; -1 means no ticket has been chosen yet.
        /// </summary>
        private long _selectMail_id = -1;
        private int _selectTicketValue = -1;

        public MailListViewer()
        {
        }

        public override void OnInitialize()
        {
            base.OnInitialize();

            SetSimpleInfoGap(94, 1);

            _allReceiveButton = GetPart<UIButton>(Parts.AllReceiveButton);
            // This button claims every mail in one request.
            EventDelegate.Add(_allReceiveButton.onClick, GetMailAllItem);
        }

        public override void OpenView()
        {
            base.OpenView();

            // 메일 리스트 생성
            RequestGetMail();
        }

        private void RequestGetMail()
        {
            creatures.Request request = new creatures.Request();
            request.mail_id = 0;
            SendGameServer(creatures.C2S_Command.GET_MAIL, request, ResponseGetMail);
        }

        private void ResponseGetMail(creatures.Response msg)
        {
            // Cleared first so the dictionary holds exactly what the server returned; if two mails
            // share an id, only the first is kept.
            GSingleton<StorageUser>.instance.mailList.Clear();

            for (int i = 0; i < msg.mails.Count; i++)
            {
                MailData mailData = new MailData(msg.mails[i]);

                if (GSingleton<StorageUser>.instance.mailList.ContainsKey(mailData._mailId) == false)
                {
                    GSingleton<StorageUser>.instance.mailList.Add(mailData._mailId, mailData);
                }
            }

            Enumerable.Reverse(GSingleton<StorageUser>.instance.mailList);
            SetDataListWithRefresh<MailData>(ResponsePacketType.MailSimpleInfo, GSingleton<StorageUser>.instance.mailList.Values.ToList<MailData>());
            
            // Row clicks open the detail popup for the clicked mail.
            SetSimpleInfoFunc(OpenMailPopup);

            GSingleton<StorageUser>.instance.mailCount = GSingleton<StorageUser>.instance.mailList.Count;
            MailData.WriteMailData();

            // Receive-all is enabled only while at least one mail is stored.
            if (0 < GSingleton<StorageUser>.instance.mailCount)
            {
                _allReceiveButton.isEnabled = true;
            }
            else
            {
                _allReceiveButton.isEnabled = false;
            }
        }

        public override void Refresh()
        {
            base.Refresh();
        }

        public void OpenMailPopup()
        {
            _selectedMailData = (MailData)MailSimpleInfo.current.infoData;

            string fromName = null;
            string title = null;
            string content = null;

            // A table number above 1 means sender, title and body come from the message table.
            // Otherwise the title may hold "sender|title": "Shop|Sale" gives sender "Shop" and
            // title "Sale", "Sale" alone gives title "Sale" and no sender, and any parts after the
            // second are dropped.
            if (_selectedMailData._parsingMsgTableNo > 1)
            {
                fromName = TableMessageParser.GetFromNickName(_selectedMailData._parsingMsgTableNo);
                title = TableMessageParser.GetTitle(_selectedMailData._parsingMsgTableNo);
                content = TableMessageParser.GetParsingMessage(_selectedMailData._parsingMsgTableNo, _selectedMailData._content);

            }
            else
            {
                var temp = _selectedMailData._title.Split('|');

                if(2 > temp.Length)
                {
                    title = _selectedMailData._title;
                }
                else
                {
                    fromName = temp[0];
                    title = temp[1];
                }
                content = _selectedMailData._content;
            }

            var popup = (PortraitPopup)PopupBase.GetPopup(PopupUINo.PortraitMailPopup);
            popup.OpenPopup(false);

            popup.SetPopupLabel(title, content, fromName, true);

            // The confirm callback is set once per reward and each call replaces the last, so the
            // last non-None reward decides the action. A ticket in slot 0 followed by a creature
            // in slot 1 ends up claiming directly.
            for (int i = 0; i < _selectedMailData.rewardCount; ++i)
            {
                Debug.LogWarning("_selectedMailData.GetItemType(i) : " + _selectedMailData.GetItemType(i));
                Debug.LogWarning("_selectedMailData.GetItemValue(i) : " + _selectedMailData.GetItemValue(i));

                switch (_selectedMailData.GetItemType(i))
                {
                    case ItemType.None:
                        break;

                    case ItemType.Creature:
                        popup.SetPortraitFromTable(_selectedMailData.GetItemValue(i), i, true);
                        popup.SetConfirmationFunc(GetMailItem);
                        break;

                    case ItemType.CreatureItem:
                        popup.SetPortraitFromTableItem(_selectedMailData.GetItemValue(i), i, true);
                        popup.SetConfirmationFunc(GetMailItem);
                        break;

                    // A ticket reward makes confirm open the chooser instead of claiming, so its
                    // mail id, type and value are kept for that popup.
                    case ItemType.SelectTicketCreature:
                    case ItemType.SelectTicketItem:
                        _selectMail_id = _selectedMailData._mailId;
                        _selectTicketType = _selectedMailData.GetItemType(i);
                        _selectTicketValue = _selectedMailData.GetItemValue(i);
                        popup.SetSlotFromSprite(_selectTicketType, _selectTicketValue, i, true);
                        popup.SetConfirmationFunc(OpenSelectTicketPopup);
                        break;
                    default:
                        popup.SetSlotFromSprite(_selectedMailData.GetItemType(i), _selectedMailData.GetItemValue(i), i, true);
                        popup.SetConfirmationFunc(GetMailItem);
                        break;
                }
            }
        }

        public void OpenSelectTicketPopup()
        {
            var popup = (SelectTicketPopup)PopupBase.GetPopup(PopupUINo.SelectTicketPopup);

            // If the popup lookup returns null, nothing opens and the ticket stays unclaimed.
            if (popup != null)
            {
                popup.SetPopup(_selectMail_id, _selectTicketType, _selectTicketValue);
                popup.OpenPopup(true);
            }
        }

        public void GetMailItem()
        {
            if (_selectedMailData == null)
                return;

            creatures.Request request = new creatures.Request();
            request.mail_id = _selectedMailData._mailId;
            request.receive_mail_all = false;
            SendGameServer(creatures.C2S_Command.RECEIVE_ITEM_OF_MAIL, request, ResponseRecieveItemOfMail);
        }

        /// <summary>
        /// Only receive_mail_all is set and no mail id is given, so the server picks every mail.
        /// </summary>
        void GetMailAllItem()
        {
            creatures.Request request = new creatures.Request();
            request.receive_mail_all = true;
            SendGameServer(creatures.C2S_Command.RECEIVE_ITEM_OF_MAIL, request, ResponseRecieveAllItemOfMail);
        }

        public void ResponseRecieveItemOfMail(creatures.Response msg)
        {
            // A coroutine lets the claim wait for the direction popup to close before rewards are
            // applied.
            StartCoroutine(ReceiveDirectionCoroutine(msg));
        }


        IEnumerator ReceiveDirectionCoroutine(creatures.Response msg)
        {

            bool isReceiptPopup = false;
            //뽑기연출
            List<creatures.Response.Reward> gachRewardList = new List<creatures.Response.Reward>();

            // Rewards of type 23 or 49 are collected and played in the direction popup.
            for (int i = 0; i < msg.rewards.Count; ++i)
            {
                if (msg.rewards[i].type == 23 || msg.rewards[i].type == 49)
                {
                    gachRewardList.Add(msg.rewards[i]);
                }
            }
            
            if (gachRewardList.Count > 0)
            {
                GachaTicketDirectionPopup directionpopup = (GachaTicketDirectionPopup)PopupBase.GetPopup(PopupUINo.GachaTicketDirectionPopup);
                directionpopup.OpenDirection(gachRewardList, true);

                // Waits one frame at a time until the player closes the direction popup.
                while (directionpopup.isOpen)
                {
                    yield return null;
                }
            }

            for (int i = 0; i < msg.rewards.Count; i++)
            {
                switch ((ItemType)msg.rewards[i].type)
                {
                    case ItemType.InventoryExpansion:
                    case ItemType.WeaponInventoryExpansion:
                    case ItemType.ProtectionInventoryExpansion:
                    case ItemType.AccessoryInventoryExpansion:
                    case ItemType.RuneInventoryExpansion:

                        // Inventory expansions trigger the closing receipt popup. When gems were
                        // returned, a popup showing that amount opens right away.
                        isReceiptPopup = true;
                        if(msg.rewards[i].expansion_return_gem > 0)
                        {
                            string messge = Util.Localize.GetLocalizeText("Cont_GetExpansionItemReturnRuby", msg.rewards[i].expansion_return_gem);
                            GlobalSystemPopup.OpenPopup(true);
                            GlobalSystemPopup.SetPopup("Title_GetItem", messge, false);
                        }
                        break;

                    case ItemType.SelectTicketCreature:
                    case ItemType.SelectTicketItem:
                        GlobalSystemPopup.OpenPopup(true);
                        GlobalSystemPopup.SetPopup("!", "Cont_SelectTicket_Done", false);
                        break;
                }

                // Every reward is added to storage and the top bar, inventory badges and tab icons
                // are refreshed for each one.
                GSingleton<StorageUser>.instance.AddReward(msg.rewards[i]);
                ContentsViewBase._topUserInfo.RefreshData((ItemType)msg.rewards[i].type, ItemType.Gem);
                ContentsViewBase._contentsFrame.RefreshNewIconAllInventory();
                if (ContentsViewBase._tabView != null)
                {
                    ContentsViewBase._tabView.MenuIconRefresh();
                }
            }

            // The claimed mail leaves the list, the stored dictionary and the saved copy before
            // the selection is nulled, since its id is still needed here.
            _dataList.Remove(_selectedMailData);
            GSingleton<StorageUser>.instance.mailList.Remove(_selectedMailData._mailId);
            MailData.WriteMailData();
            _selectedMailData = null;
            Refresh();
            // The count is decremented here instead of being recomputed from the dictionary.
            GSingleton<StorageUser>.instance.mailCount--;

            if (0 < GSingleton<StorageUser>.instance.mailList.Count)
            {
                _allReceiveButton.isEnabled = true;
            }
            else
            {
                _allReceiveButton.isEnabled = false;
            }

            // The receipt popup opens last, after the list has already been updated.
            if(isReceiptPopup)
            {
                GlobalSystemPopup.OpenPopup(true);
                GlobalSystemPopup.SetPopup("Title_GetItem", "Cont_GetItem", false);
            }
        }

        private void ResponseRecieveAllItemOfMail(creatures.Response msg)
        {
            // Resets the paging state so OpenReceiveAllPopup continues from this reply.
            _rewardCount = 0;
            _rewards.Clear();
            _rewards.AddRange(msg.rewards);
            ItemType type = ItemType.None;

            MailReceiveAllPopup popup = (MailReceiveAllPopup)PopupBase.GetPopup(PopupUINo.MailReceiveAllPopup);
            popup.OpenPopup(false);
            popup.SetDoenButtonText(Localization.Get("Confirm"));

            for (int i = 0; i < msg.rewards.Count; ++i)
            {
                type = (ItemType)msg.rewards[i].type;

                // Type 0 rewards are skipped and do not use a popup slot.
                if ((int)type == 0)
                    continue;

                popup.SetRewardData(msg.rewards[i], _rewardCount);
                _rewardCount++;

                // When a page fills, it ends with Confirm if every reward has been shown.
                // Otherwise Next chains OpenReceiveAllPopup. With 12 rewards the count reaches 12,
                // equal to the total, and Confirm stays; with 20 rewards Next shows 12 to 19.
                if (_rewardCount == _limitRewardCount)
                {
                    if (_rewardCount == msg.rewards.Count)
                        break;

                    popup.SetDoenButtonText(Localization.Get("NextButton"));
                    popup.AddCallback(OpenReceiveAllPopup);
                    break;
                }
            }
            // Resets the mail order counter and local data, then requests the list again so the
            // view shows what the server still holds.
            MailData._lastOrder = 0;
            GSingleton<StorageUser>.instance.mailList.Clear();

            _selectedMailData = null;
            
            ClearAllDataList();
            RequestGetMail();
        }

        private void OpenReceiveAllPopup()
        {
            MailReceiveAllPopup popup = (MailReceiveAllPopup)PopupBase.GetPopup(PopupUINo.MailReceiveAllPopup);
            popup.OpenPopup(false);
            popup.SetDoenButtonText(Localization.Get("Confirm"));

            int j = 0;
            // Each page starts from _rewardCount while slots restart at 0. With 30 rewards the
            // second page shows 12 to 23 in slots 0 to 11 and offers Next, and the third shows 24
            // to 29 and stops when the list runs out, leaving Confirm.
            for (int i = _rewardCount, limitCount = _rewardCount + _limitRewardCount; i < limitCount; ++i)
            {
                if (i >= _rewards.Count)
                    break;

                popup.SetRewardData(_rewards[i], j);
                _rewardCount++;
                j++;

                if (_rewardCount == limitCount)
                {
                    if (_rewardCount == _rewards.Count)
                        break;

                    popup.SetDoenButtonText(Localization.Get("NextButton"));
                    popup.AddCallback(OpenReceiveAllPopup);
                    break;
                }
            }
        }


    }
}
