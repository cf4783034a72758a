/*
 * Shows a titled popup with one item-type icon, a formatted amount and up to three localized
 * messages. OnInitialize caches the parts, and SetConfirmationFunc decides what the done button
 * does. OpenPopup resets the button to close-only, so a custom callback has to be set after
 * opening.
 */
using UnityEngine;
using Creatures;
using creatures;
using System;

namespace Creatures
{
	/**
   * 증감 수치 표기 팝업
   */
	public class IconCostValuePopup : PopupBase
	{
		public enum Parts
		{
			Title = 0,
			Icon,
			IconValue,
			DoneButton,
			Message01 = 10,
			Message02,
			Message03,
			Cancel = 99,
		}

		private UILabel _title;
		private UISprite _icon;
		private UILabel _iconValue;

		private UILabel _message01;
		private UILabel _message02;
		private UILabel _message03;

		private UIButton _btnDone;

		public override void OnInitialize()
		{
			_title = GetPart<UILabel>(Parts.Title);
			_icon = GetPart<UISprite>(Parts.Icon);
			_iconValue = GetPart<UILabel>(Parts.IconValue);

			_message01 = GetPart<UILabel>(Parts.Message01);
			_message02 = GetPart<UILabel>(Parts.Message02);
			_message03 = GetPart<UILabel>(Parts.Message03);

			_btnDone = GetPart<UIButton>(Parts.DoneButton);

			SetConfirmationFunc(ClosePopup);
		}

		public override void OpenPopup(bool isIndependent)
		{
			base.OpenPopup(isIndependent);
			SetConfirmationFunc(ClosePopup);
		}

		/// <summary>
		/// Rebuilds the button's handlers from scratch: an optional custom callback first, then
		/// ClosePopup. ClosePopup is therefore registered exactly once and always runs last, even
		/// when null or ClosePopup itself is passed.
		/// </summary>
		public virtual void SetConfirmationFunc(EventDelegate.Callback func)
		{
			_btnDone.onClick.Clear();

			if ((func != ClosePopup) && (func != null))
			{
				EventDelegate.Add(_btnDone.onClick, func);
			}
			
			EventDelegate.Add(_btnDone.onClick, ClosePopup);
		}

		/// <summary>
		/// Each string argument is a localization key. An empty title, second or third message
		/// leaves that label's earlier text in place, while an empty first message hides its label.
		/// </summary>
		public void SetPopup(string titleKey, ItemType iconType, int iconValue, 
			string message1, string message2,string message3)
		{
			if (!string.IsNullOrEmpty(titleKey))
			{
				_title.text = Localization.Get(titleKey);
			}
			
			_icon.spriteName = Util.GameContents.GetItemTypeSpriteName(iconType, -1);
			// The amount is formatted with thousands separators by UI.AddThousandComma.
			_iconValue.text = UI.AddThousandComma(iconValue);
			
			// The first message is made visible before the check, so a label hidden by an earlier
			// call with an empty key comes back when a key is given.
			_message01.gameObject.SetActive(true);
			if (!string.IsNullOrEmpty(message1))
			{
				_message01.text = Localization.Get(message1);
			}
			else
			{
				_message01.gameObject.SetActive(false);
			}
			
			if (!string.IsNullOrEmpty(message2))
			{
				_message02.text = Localization.Get(message2);
			}
			
			if (!string.IsNullOrEmpty(message3))
			{
				_message03.text = Localization.Get(message3);
			}
		}
	}
}
