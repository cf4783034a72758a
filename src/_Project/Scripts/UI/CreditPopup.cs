/*
 * Closes this popup when its single button part is clicked; the handler is wired once at
 * initialization.
 */
using UnityEngine;
using static Util;

namespace Creatures //Credit Button
{
	public class CreditPopup : PopupBase
	{
		private UIButton _buttonSprite;

		public enum Parts
		{
			ButtonSprite = 1,
		}

		public override void OnInitialize()
		{
			_buttonSprite = GetPart<UIButton>(Parts.ButtonSprite);
			EventDelegate.Add(_buttonSprite.onClick, ClosePopup);
		}
	}
}
