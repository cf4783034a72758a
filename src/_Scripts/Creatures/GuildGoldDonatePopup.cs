/*
 * Shows the guild vault gold against its capacity, the player's gold and their donated total, and
 * offers one donate button per row of the guild donation table. A click passes the button's
 * zero-based index to DonateGold, which checks the player's gold and the vault capacity and opens
 * a system popup. Only the plain donate confirmation leads to SendDonateGold. _selectIndex carries
 * the chosen index from the click to the request and the response, and table rows are numbered
 * from 1. The response replaces the stored gold values and refreshes this popup, the top user info
 * and the guild main view.
 */
using UnityEngine;
using creatures;
using System.Collections.Generic;

namespace Creatures
{
    public class GuildGoldDonatePopup : PopupBase
    {
        private enum Parts
        {
            GuildGold, 
            MyGold, 
            DonateGold, 
            /// <summary>
            /// Button parts are found at id 10 + i, so the first three buttons are parts 10, 11 and
            /// 12.
            /// </summary>
            DonateGoldButtonList = 10, 
        }

        UILabel              _guildGoldText;
        UILabel              _myGoldText;
        UILabel              _donateGoldText;
        List<UIButton>       _donateButtonList = new List<UIButton>();
        /// <summary>
        /// Stays -1 until a button is clicked, then holds the zero-based index that SendDonateGold
        /// and ResponseDonateGold turn into a row id.
        /// </summary>
        int                  _selectIndex = -1;
        EventDelegate.Callback _func;

        public override void OnInitialize()
        {
            _guildGoldText = GetPart<UILabel>(Parts.GuildGold);
            _myGoldText = GetPart<UILabel>(Parts.MyGold);
            _donateGoldText = GetPart<UILabel>(Parts.DonateGold);             

            // Button i shows the amount of table row i + 1, because row ids start at 1.
            for (int i = 0; i < TableGuildDonate.GetSheet().Count; ++i)
            {
                _donateButtonList.Add(GetPart<UIButton>(Parts.DonateGoldButtonList + i));
                List<UILabel> _list = UI.GetUIChildList<UILabel>(_donateButtonList[i].gameObject);
                _list[0].text = UI.AddThousandComma(TableGuildDonate.GetDonateGolds(i + 1));

                // The delegate binds to DonateGold by name, and setting parameter 0 makes each
                // click pass its own button index.
                EventDelegate del = new EventDelegate(this, "DonateGold");
                del.parameters[0].value = i;                
                EventDelegate.Add(_donateButtonList[i].onClick, del);
            }
            
        }

        public override void OpenPopup(bool isIndependent)
        {
            base.OpenPopup(isIndependent);
            Refresh();
        }

        void Refresh()
        {
            // Shows the text as "current/capacity", with the capacity taken from the guild's
            // current level.
            _guildGoldText.text = Util.Text.StringFormat(UI.AddThousandComma(GSingleton<StorageUser>.instance.guildData.guildGold), "/", UI.AddThousandComma(TableGuildLevel.GetValutCapacity(GSingleton<StorageUser>.instance.guildData.guildLevel)));
            _myGoldText.text = UI.AddThousandComma(GSingleton<StorageUser>.instance.gold);
            _donateGoldText.text = UI.AddThousandComma(GSingleton<StorageUser>.instance.guildData.guildDonateGold);
        }

        public void SetDonateGoldComplete(EventDelegate.Callback func)
        {
            _func = func;
        }

        void DonateGold(int buttonIndex)
        {
            _selectIndex = buttonIndex;
            int donateGold = TableGuildDonate.GetDonateGolds(buttonIndex + 1);

            if (donateGold > GSingleton<StorageUser>.instance.gold)
            {
                //골드 부족
                GlobalSystemPopup.OpenPopup(true);
                GlobalSystemPopup.SetPopup("Title_Caution", "Cont_NotEnoughDonateGold", true);
                GlobalSystemPopup.SetConfirmationFunc(EnterGoldShop);
            }
            else if (TableGuildLevel.GetValutCapacity(GSingleton<StorageUser>.instance.guildData.guildLevel) < GSingleton<StorageUser>.instance.guildData.guildGold + donateGold)
            {
                //기부한도 부족
                GlobalSystemPopup.OpenPopup(true);
                // Reached when the donation would push the vault past capacity: with capacity
                // 10,000, vault 9,500 and a donation of 1,000, the total of 10,500 is refused,
                // while a total of exactly 10,000 passes.
                GlobalSystemPopup.SetPopup("Title_Caution", "Cont_CantDonateGold", false);
            }
            else {
                //기부
                GlobalSystemPopup.OpenPopup(true);
                GlobalSystemPopup.SetPopup("Title_GuildGoldDonate", Util.Localize.GetLocalizeText("Cont_DonateGoldCheck", donateGold), true);
                GlobalSystemPopup.SetConfirmationFunc(SendDonateGold);
            }

        }

        void SendDonateGold()
        {
            Request request = new Request();
            // The server is sent the one-based row id, not the button index.
            request.gold_index = _selectIndex + 1;
            SendGameServer(C2S_Command.DONATE_GOLD, request, ResponseDonateGold);
        }

        void ResponseDonateGold(Response msg)
        {
            GlobalSystemPopup.OpenPopup(true);
            GlobalSystemPopup.SetPopup("Title_GuildGoldDonate", Util.Localize.GetLocalizeText("Cont_FinishDonateGold", TableGuildDonate.GetDonateGolds(_selectIndex + 1)), false);
            // Takes the totals from the server instead of subtracting locally, so the local values
            // match the server's after each donation.
            GSingleton<StorageUser>.instance.gold = msg.server_gold;
            GSingleton<StorageUser>.instance.guildData.guildGold = msg.server_guild_gold;
            GSingleton<StorageUser>.instance.guildData.guildDonateGold = msg.donation_gold;
            ContentsViewBase._topUserInfo.RefreshData(ItemType.Gold);
            Refresh();
            GuildMainView _view = (GuildMainView)ContentsViewBase.GetView(ViewNo.GuildMain);
            _view.Refresh();
            
        }
    }
}
