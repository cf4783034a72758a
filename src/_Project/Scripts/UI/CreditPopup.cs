using UnityEngine;
using Network;
using Network.Worker;
using Network.Worker.PacketSet;
using Localize.Translate;
using Symenia.Markup;
using Util;
using Data;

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
