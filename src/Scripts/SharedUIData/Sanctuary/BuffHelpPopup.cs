/*
 * Lists a dungeon's buffs in up to four slots, each showing the shop product's image, name,
 * tooltip and cost.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Creatures
{
	public class BuffHelpPopup : PopupBase
	{
		private enum BuffChildParts
		{
			Name,
			Contents,
			Cost,
		}
		
		private enum Parts
		{
			BuffList = 1,
			DoneButton,
		}
		
		private GameObject _buffGroup;
		private UIButton _doneButton;
		private List<UISprite> _buffList = new List<UISprite>();
		
		public override void OnInitialize()
		{
			_buffGroup = GetPart<GameObject>(Parts.BuffList);
			
			// The first four sprite children become buff slots and stay hidden until SetPopup
			// fills them.
			for(int i=0; i<4; ++i)
			{
				_buffList.Add(UI.GetUIChildList<UISprite>(_buffGroup)[i]);
				_buffList[i].gameObject.SetActive(false);
			}
			
			_doneButton = GetPart<UIButton>(Parts.DoneButton);
			EventDelegate.Add(_doneButton.onClick, ClosePopup);
		}
		
		public override void OpenPopup(bool isIndependent)
		{
			base.OpenPopup(isIndependent);
			// The cancel button is hidden after the base open, so Done is the only way to close.
			_cancelButton.gameObject.SetActive(false);
		}
		
		public void SetPopup(int dungeonNo)
		{
			List<int> temp = TableDungeon.GetDungeonBuffList(dungeonNo);
			// Fills one slot per buff id in list order; the list is expected to hold at most four
			// ids.
			for(int i=0; i<temp.Count; ++i)
			{
				_buffList[i].spriteName = TableShop.GetProductImage(temp[i]);
				UI.GetUIChildList<UILabel>(_buffList[i].gameObject)[(int)BuffChildParts.Name].text = TableShop.GetProductName(temp[i]);
				UI.GetUIChildList<UILabel>(_buffList[i].gameObject)[(int)BuffChildParts.Contents].text = TableShop.GetProductToolTip(temp[i]);
				UI.GetUIChildList<UILabel>(_buffList[i].gameObject)[(int)BuffChildParts.Cost].text = TableShop.GetBuyCostAmount(temp[i]).ToString();
				_buffList[i].gameObject.SetActive(true);
			}
		}
	}
}
