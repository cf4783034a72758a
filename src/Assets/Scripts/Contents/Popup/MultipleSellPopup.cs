/*
 * Confirms and performs a multi-sell of the creatures or items selected in an inventory, with type
 * choosing creature or item tables throughout. SetInventory must be called before OpenPopup,
 * because every step reads _inventory.selectedIds. OpenPopup sums the sell gold and shows
 * warnings. BtnDone recomputes the total, refuses a sale that would pass the gold cap, and may ask
 * for confirmation before SendMuiltiSell posts the ids. ResponseSellCreature then removes the sold
 * entries locally, takes the server's gold, resets the MultipleSell view and closes.
 */
using System.Collections.Generic;
using creatures;
using Enum = System.Enum;

namespace Creatures
{
    public class MultipleSellPopup : PopupBase
    {
        /// <summary>
        /// Values are GetPart indices. Message01 is 10, so Message02 and Message03 are 11 and 12.
        /// </summary>
        public enum Parts
        {
            Title = 0,
            TotalGoldValue = 1,

            Done = 3,
            Message01 = 10,
            Message02,
            Message03,
        }

        private InventoryType _type;
        /// <summary>
        /// Set by the caller. CreatureInv uses creature data, and any other value is treated as an
        /// item inventory.
        /// </summary>
        public InventoryType type
        {
            get { return _type; }
            set { _type = value; }
        }

        private UILabel _labelTitle;

        private UILabel _labelDesc01;
        private UILabel _labelDesc02;
        private UILabel _labelDesc03;

        private UILabel _labelGold;
        private UIButton _btnDone;

        private Inventory _inventory;

        public override void OnInitialize()
        {
            _labelTitle = GetPart<UILabel>(Parts.Title);

            _labelDesc01 = GetPart<UILabel>(Parts.Message01);
            _labelDesc02 = GetPart<UILabel>(Parts.Message02);
            _labelDesc03 = GetPart<UILabel>(Parts.Message03);

            _labelGold = GetPart<UILabel>(Parts.TotalGoldValue);
            _btnDone = GetPart<UIButton>(Parts.Done);

            EventDelegate.Add(_btnDone.onClick, BtnDone);
        }

        public override void OpenPopup(bool isIndependent)
        {
            base.OpenPopup(isIndependent);
          
           double _totalGold = 0;
           bool _useSpecialItem = false;

           // Every selected id adds its level-based sell price. A single flagged entry is enough
           // to show the warning.
           for (int i = 0; i < _inventory.selectedIds.Count; ++i)
           {
               if (type == InventoryType.CreatureInv)
               { 
                   CreatureData crtData = GSingleton<StorageUser>.instance.invenCreatures[_inventory.selectedIds[i]];
                   float creatureGold = TableCreature.GetSellGoldWithLevel(crtData.tableIndex, crtData.level);
                   _totalGold += creatureGold;

			   		// A creature is flagged if its rarity is at least 3, its level has reached max
			   		// level plus transcendence, or its plusLevel is above 0. For example, max 30
			   		// with transcendence 2 is flagged at level 32.
			   		if(TableCreature.GetRarity(crtData.tableIndex) >= 3)
			   		{
				   		_useSpecialItem = true;
			   		}
					else if( TableCreature.GetMaxLevel(crtData.tableIndex) + crtData.transcendenceLevel <= crtData.level)
					{
						_useSpecialItem = true;
					}
					else if( crtData.plusLevel > 0 )
					{
						_useSpecialItem = true;
					}
               }
               else
               {
                   ItemData itemData = GSingleton<StorageUser>.instance.GetInvenItemDataAsNo(_inventory.selectedIds[i]);
                   float creatureItemGold = TableCreatureItem.GetSellGoldWithLevel(itemData.tableIndex, itemData.level);
                   _totalGold += creatureItemGold;
                   
			   		// An item is flagged if its rarity is at least 3 or its level has reached its
			   		// max level.
			   		if(TableCreatureItem.GetItemRarity(itemData.tableIndex)>= 3)
			   		{
				   		_useSpecialItem = true;
			   		}
					else if( TableCreatureItem.GetItemMaxLevel(itemData.tableIndex) <= itemData.level)
					{
						_useSpecialItem = true;
					}
               }
           }

			_labelGold.text =  ""+_totalGold; 


			if(type == InventoryType.CreatureInv)
			{ 
				_labelTitle.text = Localization.Get("Title_CreatureSell");
			}
			else
			{
				_labelTitle.text = Localization.Get("Title_CreatureItemSell");
			}


			// The first message is shown only when some selected entry was flagged.
			if(_useSpecialItem == true)
			{
				if(type == InventoryType.CreatureInv)
				{ 
					_labelDesc01.text = Localization.Get("Cont_CreatureSellWarning3");
				}
				else
				{
					_labelDesc01.text = Localization.Get("Cont_CreatureItemSellWarning1");
				}
				_labelDesc01.gameObject.SetActive(true);
			}
			else
			{
				_labelDesc01.gameObject.SetActive(false);
			}

			if(type == InventoryType.CreatureInv)
			{ 
           		// The second message is filled with the number of selected entries.
           		_labelDesc02.text = Util.Localize.GetLocalizeText("Cont_CreatureSellWarning4",_inventory.selectedIds.Count);
			}
			else
			{
				_labelDesc02.text = Util.Localize.GetLocalizeText("Cont_CreatureItemSellWarning2",_inventory.selectedIds.Count);
			}
           
        }

        public void BtnDone()
        {
            // The total is recomputed here as an int rather than reusing the figure shown in the
            // label.
            int getGoldTotal = 0;
			bool isItem = false;
			
            for (int i = 0; i < _inventory.selectedIds.Count; ++i)
            {
                if (type == InventoryType.CreatureInv)
                {
                    CreatureData crtData = GSingleton<StorageUser>.instance.invenCreatures[_inventory.selectedIds[i]];
                    getGoldTotal += TableCreature.GetSellGoldWithLevel(crtData.tableIndex, crtData.level);
					
					// Any selected creature whose IsItem is true sends the sale through a
					// confirmation popup.
					if(crtData.IsItem() == true)
					{
						isItem = true;
					}
                }
                else
                {
                    ItemData itemdata = GSingleton<StorageUser>.instance.GetInvenItemDataAsNo(_inventory.selectedIds[i]);
                    getGoldTotal += TableCreatureItem.GetSellGoldWithLevel(itemdata.tableIndex, itemdata.level);
                }
            }
			
			// The sale is refused only if current gold plus the total exceeds the cap. With a cap
			// of 1000, 900 gold plus 100 equals 1000 and is allowed.
			if(TableInitData.GetUserGoldMaxLimit(1) < GSingleton<StorageUser>.instance.gold + getGoldTotal)
			{
				GlobalSystemPopup.OpenPopup(true);
				
				if(type == InventoryType.CreatureInv)
				{
					GlobalSystemPopup.SetPopup("Title_CannotSellProduct", "Cont_CannotSellCreature", false);
				}
				else
				{
					GlobalSystemPopup.SetPopup("Title_CannotSellProduct", "Cont_CannotSellItem", false);
				}
				return;
			}
			
			// 아이템 여부에 따른 경고 문구 출력 
			if(isItem == true)
			{
				GlobalSystemPopup.OpenPopup(true);
				GlobalSystemPopup.SetPopup("Title_Caution", "Cont_CreatureSellWarning3", true);
				// SendMuiltiSell runs only if the player confirms.
				GlobalSystemPopup.SetConfirmationFunc(SendMuiltiSell);
				return;
			}
			
			SendMuiltiSell();
		}

        public void SetInventory(Inventory _Inventory)
        {
            _inventory = _Inventory;
        }

        private void SendMuiltiSell()
        {
            Request request = new Request();
            
            // The selected ids are copied into a new list for the request.
            List<int> _senddatalist = new List<int>();
            
            for (int i = 0; i < _inventory.selectedIds.Count; ++i)
            {
                _senddatalist.Add(_inventory.selectedIds[i]);
            }
            
            if(type == InventoryType.CreatureInv)
            {
                request.creature_list = _senddatalist;
                // Both commands share ResponseSellCreature, which branches on type again.
                SendGameServer(C2S_Command.SELL_CREATURE, request, ResponseSellCreature, false);
            }
            else
            {
                request.item_list = _senddatalist;
                SendGameServer(C2S_Command.SELL_ITEM, request, ResponseSellCreature, false);
            }
        }

        private void ResponseSellCreature(Response msg)
        {
            for (int i = 0; i < _inventory.selectedIds.Count; ++i)
            {
                if (type == InventoryType.CreatureInv)
                {
                    // The data is looked up before it is removed, because its creatureId is needed
                    // for the inventory removal. The list is re-sorted with the last sort settings
                    // after each removal.
                    CreatureData cd = GSingleton<StorageUser>.instance.GetCreatureDataAsNo(_inventory.selectedIds[i]);
                    GSingleton<StorageUser>.instance.creatureSort.Remove(cd);
                    GSingleton<StorageUser>.instance.invenCreatures.Remove(cd.creatureId);
					GSingleton<StorageUser>.instance.creatureSort.Sort(new SortCreatures(GSingleton<StorageUser>.instance.lastSortType , GSingleton<StorageUser>.instance.lastSortOrder));
                }
                else
                {
                    ItemData _itemdata = GSingleton<StorageUser>.instance.GetInvenItemDataAsNo(_inventory.selectedIds[i]);
                    GSingleton<StorageUser>.instance.SortItemDataAsRemove(_itemdata);
                    GSingleton<StorageUser>.instance.InvenItemDataAsRemove(_itemdata.itemId);
                }
            }

            // Gold is taken from the server response rather than added from the local total.
            GSingleton<StorageUser>.instance.gold = msg.server_gold;
            _topUserInfo.RefreshData();


            // The view is given the current type before its reset so it rebuilds the matching
            // inventory.
            MuiltipleSellView view = GetView<MuiltipleSellView>(ViewNo.MultipleSell);
            view.type = type;
            view.ResetView();

            ClosePopup();
        }
    }
}
