/*
 * Shows an inventory in multi-sell mode so the player can pick creatures or items to sell
 * together. OpenView attaches the inventory widget chosen by type, hides equipped and locked
 * entries, and routes portrait taps to SelectFeeder, which toggles ids in the inventory's shared
 * selectedIds list. The buttons open a rarity popup for auto-selection, clear the selection, or
 * pass the inventory to a confirmation popup. RarityCheck turns that rarity popup's checked
 * buttons into filter lists. OnInitialize must run before OpenView, and OpenView before any other
 * member, since they use the buttons or the _inventory it sets.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Creatures
{
	public class MuiltipleSellView : ContentsViewBase
	{
		/// <summary>
		/// Part ids passed to GetPart to fetch the view's child objects.
		/// </summary>
		protected enum Parts
		{
			InventoryPos = 1,
			AutoSelect = 2,
			SelectCancel = 3,
			Sell = 4,
			NoData = 99
		}
		
		
		#region InspectorVariables
		/// <summary>
		/// Decides between the creature and item branches throughout this class, so set it before
		/// OpenView.
		/// </summary>
		private InventoryType _type = InventoryType.CreatureInv;
		
		#endregion


		#region Variables
		public InventoryType type
		{
			get { return _type; }
			set { _type = value; }
		}
		
		protected Inventory _inventory = null;
		
		/// <summary>
		/// Upper limit on selectedIds: SelectFeeder stops adding once the list holds 50 ids, but
		/// removal is still allowed.
		/// </summary>
		protected int _maxFeedingCount = 50;
		
		private UIButton _btnAutoSelect = null;
		private UIButton _btnSelectCancel = null;
		private UIButton _btnSell = null;
		private GameObject _noDataGObj = null;
		#endregion


		#region BaseFunction
		public override void OnInitialize()
		{
			_btnAutoSelect = GetPart<UIButton>(Parts.AutoSelect);
			EventDelegate.Add(_btnAutoSelect.onClick, BtnAutoSelectFunc);
			
			// For this service nation only, the auto-select label is shrunk to fit and moved to a
			// fixed position.
			if (CreaturesConfig.serviceNation == ServiceNations.GODLIKE)
			{
				UILabel label = _btnAutoSelect.GetComponent<UILabel>();
				label.overflowMethod = UILabel.Overflow.ShrinkContent;
				label.SetRect(0f, 0f, 110f, 16f);
				label.transform.localPosition = new Vector3(-112f, -266f, 0f);
			}
			
			_btnSelectCancel = GetPart<UIButton>(Parts.SelectCancel);
			EventDelegate.Add(_btnSelectCancel.onClick, BtnSelectCancelFunc);
			
			_btnSell = GetPart<UIButton>(Parts.Sell);
			EventDelegate.Add(_btnSell.onClick, BtnSellFunc);
			
			_noDataGObj = GetPart<GameObject>(Parts.NoData);
			// Stays hidden until OpenView finds the inventory empty, and nothing in this class
			// hides it again.
			_noDataGObj.SetActive(false);
		}
		
		public override void OpenView()
		{
			base.OpenView();
			
			if( type == InventoryType.CreatureInv )
			{
				_inventory = (CreatureInventory)AddAttachUI(AttachUINo.CreatureInventory, GetPart<Transform>(Parts.InventoryPos));
			}
			else
			{
				// An item inventory uses the attach UI number two above the type's integer value.
				// The result is cast to ItemInventory, so that number must name an item inventory
				// UI.
				_inventory = (ItemInventory)AddAttachUI((AttachUINo)(2 + (int)type), GetPart<Transform>(Parts.InventoryPos));
			}
			
			_inventory.inventoryType = type;
			
			_inventory.RefreshAllDeckWithCheckState();
			_inventory.SetMultiSell(true);

			
			// The ids of equipped and locked entries are handed to SetInvenType, and the deck is
			// refreshed again so the change shows.
			List<int> ids = _inventory.GetHideIds(new InvenHideType[]{InvenHideType.Equipped, InvenHideType.Lock});
			
			_inventory.SetInvenType(true, ids.ToArray());
			
			_inventory.RefreshAllDeckWithCheckState();
			_inventory.MultiSellCount();
			
			_inventory.ResetPosition();
			_inventory.SetPortraitFunc(SelectFeeder);
			// Checked after the filter is applied, so the marker also appears when every entry was
			// hidden.
			if(_inventory.invenIds.Count == 0)
			{
				_noDataGObj.SetActive(true);
			}
		}
		
		public void ResetView()
		{
			_inventory.RefreshAllDeckWithCheckState();
			_inventory.ResetPosition();
			_inventory.ResetSelected();
			_inventory.ClearSelectCreatureIds();
			_inventory.MultiSellCount();
			
			// _tabView comes from the base view, and its menu icons are refreshed after the
			// selection is cleared.
			_tabView.MenuIconRefresh();
		}

		public override void CloseView()
		{
			base.CloseView();
			// Runs after the base close and needs _inventory, so CloseView must follow OpenView.
			_inventory.SetMultiSell(false);
		}
		
		protected void SelectFeeder()
		{
			if( type == InventoryType.CreatureInv )
			{
				if( null == PortraitBase.current ) return;
				// Portraits in System state or higher cannot be toggled.
				if( PortraitBase.current.state >= PortraitBase.State.System ) return;
				
				if( _inventory.selectedIds.Contains(PortraitBase.current.creatureId) )
				{
					_inventory.selectedIds.Remove(PortraitBase.current.creatureId);
					PortraitBase.current.SelectSlot(false);
				}
				else
				{
					// At the cap a new pick is ignored and the slot stays unselected.
					if(_inventory.selectedIds.Count >= _maxFeedingCount)return;
					
					_inventory.selectedIds.Add(PortraitBase.current.creatureId);
					PortraitBase.current.SelectSlot(true);
				}
			}
			else
			{
				if( null == ItemPortraitBase.current ) return;
				if( ItemPortraitBase.current.state >= ItemPortraitBase.State.System ) return;
				
				if( _inventory.selectedIds.Contains(ItemPortraitBase.current.itemId) )
				{
					_inventory.selectedIds.Remove(ItemPortraitBase.current.itemId);
					ItemPortraitBase.current.SelectSlot(false);
				}
				else
				{
					if(_inventory.selectedIds.Count >= _maxFeedingCount)return;
					
					_inventory.selectedIds.Add(ItemPortraitBase.current.itemId);
					ItemPortraitBase.current.SelectSlot(true);
				}
			}
			
			// The sell count updates only after a toggle; the early returns above leave it
			// unchanged.
			_inventory.MultiSellCount();
		}

		//--------------------------------------------------
        // ボタン処理
        //--------------------------------------------------
		public void BtnAutoSelectFunc()
		{
			RaritySelectPopup popup = (RaritySelectPopup)PopupBase.GetPopup(PopupUINo.RaritySelectPopup);
			if(type == InventoryType.CreatureInv)
			{
				popup.OpenRairitySelectPopup(false, SelectType.SellCreature);
			}
			else
			{
				popup.OpenRairitySelectPopup(false, SelectType.SellCreatureItem);
			}
		}
		
		public void BtnSelectCancelFunc()
		{
			// Empties the shared selection, unmarks the slots and recounts.
			_inventory.selectedIds.Clear();
			_inventory.ResetSelected();
			_inventory.MultiSellCount();
		}
		
		public void BtnSellFunc()
		{
			// With nothing selected, a caution popup is shown instead, with its text key chosen by
			// inventory type.
			if(_inventory.selectedIds.Count > 0)
			{
				MultipleSellPopup popup = (MultipleSellPopup)PopupBase.GetPopup(PopupUINo.MultipleSellPopup);
				popup.type = type;
				// The popup gets the inventory itself, so it works on the same selectedIds list.
				popup.SetInventory(_inventory);
				popup.OpenPopup(false);
			}
			else
			{
				GlobalSystemPopup.OpenPopup(true);

				if( type == InventoryType.CreatureInv )
				{
					GlobalSystemPopup.SetPopup("Title_Caution", "Cont_CreatureNoSelect", false);
				}
				else
				{
					GlobalSystemPopup.SetPopup("Title_Caution", "Cont_ItemNoSelect", false);
				}
			}
		}
		//--------------------------------------------------
		public void RarityCheck(List<SelectButton> gradeSelectBtnList, List<SelectButton> rairitySelectBtnList)
		{
			// Turns the rarity popup's checked buttons into grade and rarity lists plus hide
			// types, lets the inventory apply them, then recounts.
			List<int> selectGradeList = new List<int>();
			List<int> selectRarityList = new List<int>();
			List<InvenHideType> ids = new List<InvenHideType>();
	
			ids.Add(InvenHideType.MaxLevel);
			ids.Add(InvenHideType.Equipped);
			ids.Add(InvenHideType.Upgrade);
			ids.Add(InvenHideType.Lock);
			bool crystalSelect = false;

			if(type == InventoryType.CreatureInv)
			{
				// Creature grades use the button index as it is, so checking the first and third
				// buttons yields 0 and 2.
				for(int i = 0 ; i < gradeSelectBtnList.Count; i++)
				{
					if(gradeSelectBtnList[i]._isCheck)
					{
						if(gradeSelectBtnList[i].selectGrade == SELECT_GRADE.MATERIAL)
						{
							crystalSelect = true;
						}
						selectGradeList.Add(i);
					}
				}
			}
			else
			{
				for(int i = 0 ; i < gradeSelectBtnList.Count; i++)
				{
					if(gradeSelectBtnList[i]._isCheck)
					{
						// Item grades are one-based, so checking the first and third buttons
						// yields 1 and 3.
						selectGradeList.Add(i+1);
					}
				}
			}
			
			for(int i = 0; i < rairitySelectBtnList.Count; i++)
			{
				if(rairitySelectBtnList[i]._isCheck)
				{
					// Rarities are one-based as well, so checking the first and third buttons
					// gives 1 and 3.
					selectRarityList.Add(i+1);
				}
			}
			
			// Material creatures stay hidden unless a MATERIAL grade was checked. For items,
			// crystalSelect never becomes true, so this hide type is always added.
			if(!crystalSelect)
			{
				ids.Add(InvenHideType.MaterialCreature);
			}
			
			_inventory.RarityCheck(selectGradeList, selectRarityList, ids);
			_inventory.MultiSellCount();
		}
		#endregion
	}
}
