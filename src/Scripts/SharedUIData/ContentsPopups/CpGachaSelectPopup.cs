/*
 * Offers the choice between a single and a ten-times gacha purchase. SetPopup fills the title and
 * both cost displays from shop product indices, and SetButtonDelegate binds what each button does.
 * OnInitialize binds no click handlers, so SetButtonDelegate has to run before the buttons do
 * anything.
 */
using UnityEngine;

namespace Creatures
{
	public class CpGachaSelectPopup : PopupBase
	{
		private enum Parts
		{
			Title = 1,
			OneButton = 3,
			TenButton = 4,
		}
		/// <summary>
		/// Indices into each button's child sprite and label lists.
		/// </summary>
		private enum ChildParts
		{
			CostIcon,
			CostValue,
			ButtonName,
		}
		
		private UILabel _titleLabel;
		private UIButton _oneButton;
		private UIButton _tenButton;
		
		private EventDelegate.Callback _oneButtonFunc;
		private EventDelegate.Callback _tenButtonFunc;
		
		public override void OnInitialize()
		{
			_titleLabel = GetPart<UILabel>(Parts.Title);
			_oneButton = GetPart<UIButton>(Parts.OneButton);
			_tenButton = GetPart<UIButton>(Parts.TenButton);
		}
		
		public override void OpenPopup(bool isIndependant)
		{
			base.OpenPopup(isIndependant);
		}
		
		public void SetPopup(int oneIndex, int tenIndex, bool isFree)
		{
			_titleLabel.text = TableShop.GetProductName(oneIndex);
			
			Util.ATLAS.ChangeAtlasWithSprite( UI.GetUIChildList<UISprite>(_oneButton.gameObject)[(int)ChildParts.CostIcon], UI.GetUIChildList<UISprite>(_oneButton.gameObject)[(int)ChildParts.CostIcon].atlas.name, Util.GameContents.GetItemTypeSpriteName(TableShop.GetBuyCostType(oneIndex)));
			// Only the single purchase can show "Free"; the ten-times purchase always shows its
			// table cost.
			if(isFree)
			{
				UI.GetUIChildList<UILabel>(_oneButton.gameObject)[(int)ChildParts.CostValue].text = "Free";
			}
			else
			{
				UI.GetUIChildList<UILabel>(_oneButton.gameObject)[(int)ChildParts.CostValue].text = TableShop.GetBuyCostAmount(oneIndex).ToString();
			}

			Util.ATLAS.ChangeAtlasWithSprite( UI.GetUIChildList<UISprite>(_tenButton.gameObject)[(int)ChildParts.CostIcon], UI.GetUIChildList<UISprite>(_tenButton.gameObject)[(int)ChildParts.CostIcon].atlas.name, Util.GameContents.GetItemTypeSpriteName(TableShop.GetBuyCostType(tenIndex)));
			UI.GetUIChildList<UILabel>(_tenButton.gameObject)[(int)ChildParts.CostValue].text = TableShop.GetBuyCostAmount(tenIndex).ToString();
		}
		
		public void SetButtonDelegate(EventDelegate.Callback oneButtonFunc, EventDelegate.Callback tenButtonFunc)
		{
			// Old handlers are cleared so repeat calls don't stack. The given callback is added
			// before ClosePopup, so it runs first and the popup then closes.
			_oneButton.onClick.Clear();
			EventDelegate.Add(_oneButton.onClick, oneButtonFunc);
			_tenButton.onClick.Clear();
			EventDelegate.Add(_tenButton.onClick, tenButtonFunc);
			EventDelegate.Add(_oneButton.onClick, ClosePopup);
			EventDelegate.Add(_tenButton.onClick, ClosePopup);
		}
	}
}
