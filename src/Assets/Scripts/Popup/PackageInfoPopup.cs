/*
 * Shows a purchasable package, with its title, tooltip text, price, background art and a grid of
 * item or creature portrait slots. OnInitialize caches every widget by index, using the popup's
 * parts and the child lists of the background and buy button, so the enum values must match those
 * positions. Callers fill slots one by one; each setter activates its slot and resizes the
 * background. Opening and closing both clear and hide all slots, so nothing carries over between
 * packages. SetTexture reads _shopIndex, so SetPopup has to run before it.
 */
using UnityEngine;
using System.Collections.Generic;
using static Util;

namespace Creatures
{
	public class PackageInfoPopup : PopupBase
	{
		private enum BackgroundParts
		{
			BackgroundImg,
			BackgroundTexture,
		}

		private enum BuyParts
		{
			Price,
			Currency,
		}

		/// <summary>
		/// Values are part indices passed to GetPart; Portrait is pinned to 5, so index 4 has no
		/// name here.
		/// </summary>
		private enum Parts
		{
			Background,
			PackageName,
			ItemInfo,
			BuyBtn,
			Portrait = 5,
		}

		private UISprite _background;
		private UISprite _backgroundImg;
		private UITexture _backgroundTexture;
		private UILabel _packageNameLabel;
		private UILabel _itemInfoLabel;
		private UIButton _buyBtn;
		private UILabel _btnPrice;
		private UILabel _btnCurrency;
		/// <summary>
		/// -1 until SetPopup stores a real shop index.
		/// </summary>
		private int _shopIndex = -1;

		private List<ParentPortraitUI> _parentPortraits = new List<ParentPortraitUI>();

		public override void OnInitialize()
		{
			_packageNameLabel = GetPart<UILabel>((int)Parts.PackageName);
			_itemInfoLabel = GetPart<UILabel>((int)Parts.ItemInfo);
			_background = GetPart<UISprite>((int)Parts.Background);

			_backgroundImg = UI.GetUIChildList<UISprite>(_background.gameObject)[(int)BackgroundParts.BackgroundImg];
			_backgroundTexture = UI.GetUIChildList<UITexture>(_background.gameObject)[(int)BackgroundParts.BackgroundTexture];
			
			_buyBtn = GetPart<UIButton>((int)Parts.BuyBtn);
			_btnPrice = UI.GetUIChildList<UILabel>(_buyBtn.gameObject)[(int)BuyParts.Price];
			_btnCurrency = UI.GetUIChildList<UILabel>(_buyBtn.gameObject)[(int)BuyParts.Currency];

			// Every child of the portrait part becomes one slot, so the slot count equals that
			// child count.
			Dictionary<int, GameObject> childList = UI.GetUIChildList<GameObject>(GetPart<GameObject>((int)Parts.Portrait));
			foreach (GameObject childObj in childList.Values)
			{
				_parentPortraits.Add(new ParentPortraitUI(childObj));
			}
		}

		public override void OpenPopup(bool isIndependent)
		{
			base.OpenPopup (isIndependent);

			// Clears any portraits left over from an earlier opening before callers fill the slots
			// again.
			for (int i = 0; i < _parentPortraits.Count; i++)
			{
				_parentPortraits[i].RemovePortrait();
				_parentPortraits[i]._parent.SetActive(false);
			}
		}

		public void RefreshPortrait(int portraitCount)
		{
			for (int i = 0; i < _parentPortraits.Count; i++)
			{
				if (i < portraitCount) continue;
			}

			// Integer division grows the background one 80-unit row per five: 0–4 gives 300, 5–9
			// gives 380. The setters pass the slot index just filled, so filling slot 7 gives 380.
			if (null != _background)
				_background.height = 300 + (80 * (portraitCount / 5));
			// Re-enables the grid component on the portrait part if it has one.
			if (null != GetPart<UIGrid>((int)Parts.Portrait))
				GetPart<UIGrid>((int)Parts.Portrait).enabled = true;
		}

		public virtual void SetConfirmationFunc(List<EventDelegate> func)
		{
			// Clear drops earlier handlers. ClosePopup is added first, so it runs before the
			// caller's delegates; a null list leaves a close-only button.
			_buyBtn.onClick.Clear();
			EventDelegate.Add(_buyBtn.onClick, ClosePopup);
			if (func != null)
			{
				foreach (EventDelegate d in func)
				{
					EventDelegate.Add(_buyBtn.onClick, d);
				}
			}
		}

		public void SetPopup(int shopIndex, string titleName)
		{
			_shopIndex = shopIndex;
			_packageNameLabel.text = titleName;
			_itemInfoLabel.text =  TableShop.GetProductToolTip(_shopIndex);
			// Re-shows the price label fetched again from the buy button's children.
			UI.GetUIChildList<UILabel>(_buyBtn.gameObject)[(int)BuyParts.Price].gameObject.SetActive(true);
			if (null != _costValue) 
				_costValue.gameObject.SetActive(false);
		}

		public void SetCost(string price, string currency)
		{
			_btnPrice.text = price;
			_btnCurrency.text = currency;
		}

		public void SetTexture(Texture texture)
		{
			// A supplied texture replaces the sprite; with null, the sprite is loaded from an
			// atlas using the product background for _shopIndex.
			if (texture != null) {
				_backgroundImg.gameObject.SetActive(false);
				_backgroundTexture.gameObject.SetActive(true);
				_backgroundTexture.mainTexture = texture;
			} else {
				_backgroundImg.gameObject.SetActive(true);
				_backgroundTexture.gameObject.SetActive(false);
				ATLAS.ChangeAtlasWithSprite(_backgroundImg, Path.GetEffectNGUIPath(), Path.GetEffectNGUIPrefabName("Launched_FirstPurchaseAtlas", false), TableShop.GetProductBackGround(_shopIndex));
			}
		}

		public void SetSlotFromSprite( ItemType itemtype, int value, int slotNumber, string atlasName = null)
		{		
			// slotNumber must be below the slot count or the list index throws.
			_parentPortraits[ slotNumber]._parent.SetActive(true);
			switch(itemtype)
			{
				// Ticket types pass value as the table index with a count of 1; every other type
				// passes -1 as the index and value as the count.
				case ItemType.SelectTicketCreature:
				case ItemType.SelectTicketItem:
				case ItemType.GachaTicket:
				case ItemType.ItemGachaTicket:
					_parentPortraits[ slotNumber].SetPortrait( itemtype, value, 1, PORTRAIT_RECEIVE_TYPE.CANNOT_RECEIVE, gameObject.layer);
					break;
				default:
					_parentPortraits[ slotNumber].SetPortrait( itemtype, -1, value, PORTRAIT_RECEIVE_TYPE.CANNOT_RECEIVE, gameObject.layer);
					break;
			}
			RefreshPortrait( slotNumber);
		}

		public void SetPortraitFromMyCreature( int creatureNo, int slotNumber)
		{
			_parentPortraits[slotNumber]._parent.SetActive(true);
			// Unlike the table-based setters, these use SetNoPortrait with the owned creature or
			// item number.
			_parentPortraits[slotNumber].SetNoPortrait(ItemType.Creature, creatureNo, PORTRAIT_RECEIVE_TYPE.CANNOT_RECEIVE, gameObject.layer);
			RefreshPortrait( slotNumber);
		}
		
		public void SetPortraitFromTable( int creatureTableIndex, int slotNumber)
		{
			_parentPortraits[slotNumber]._parent.SetActive(true);
			_parentPortraits[slotNumber].SetPortrait(ItemType.Creature, creatureTableIndex, -1, PORTRAIT_RECEIVE_TYPE.CANNOT_RECEIVE, gameObject.layer);
			RefreshPortrait( slotNumber);
		}

		public void SetPortraitFromMyItem( int itemNo, int slotNumber)
		{
			_parentPortraits[slotNumber]._parent.SetActive(true);
			_parentPortraits[slotNumber].SetNoPortrait(ItemType.CreatureItem, itemNo, PORTRAIT_RECEIVE_TYPE.CANNOT_RECEIVE, gameObject.layer);
			RefreshPortrait( slotNumber);
		}
		
		public void SetPortraitFromTableItem( int itemTableIndex, int slotNumber)
		{
			_parentPortraits[slotNumber]._parent.SetActive(true);
			_parentPortraits[slotNumber].SetPortrait(ItemType.CreatureItem, itemTableIndex, -1, PORTRAIT_RECEIVE_TYPE.CANNOT_RECEIVE, gameObject.layer);
			RefreshPortrait( slotNumber);
		}

		public override void ClosePopup()
		{
			// Unity's overloaded equality makes this true once the component is destroyed, which
			// stops the cleanup from touching it.
			if( null == this) return;
			for (int i = 0; i < _parentPortraits.Count; i++)
			{
				_parentPortraits[i].RemovePortrait();
				_parentPortraits[i]._parent.SetActive(false);
			}
			base.ClosePopup();
		}
	}
}
