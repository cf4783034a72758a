/*
 * Drives a continue prompt with a confirm button, a cancel button and a shop button, plus optional
 * labels for remaining chances and the gem balance. OnInitialize binds the child widgets once.
 * OpenContinuePopup shows the popup with the button's plain label, and SetCostValue can then swap
 * that label for a cost display. The Set*Func methods rebuild the button handlers. ClosePopup
 * wipes the confirm handlers, so a caller reopening the popup is expected to set the confirm
 * action again.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Creatures
{
	public class ContinuePopup : PopupBase
	{
		public enum Parts
		{
			PopupTitle = 1,
			DescTitle,
			IconDesc,
			DoneButton,
			ContinueCount,
			LeftGemCount,
			ShopButton
		}

		private UILabel _popupTitle;

		private UILabel _descTitle;

		private UILabel _iconDesc;

		private UIButton _doneButton;

		private UILabel _continueCount;

		private UILabel _leftGemCount;

		private UIButton _shopButton;

		public override void OnInitialize()
		{
			Dictionary<int, GameObject> dictionary = new Dictionary<int, GameObject>();
			// Children are keyed by number; keys 1–4 and 7 must exist or the lookup throws, while
			// 5 and 6 are optional and leave their labels null.
			UI.GetUIChildList(dictionary, base.gameObject);
			_popupTitle = dictionary[1].GetComponent<UILabel>();
			_descTitle = dictionary[2].GetComponent<UILabel>();
			_iconDesc = dictionary[3].GetComponent<UILabel>();
			_doneButton = dictionary[4].GetComponent<UIButton>();
			EventDelegate.Add(_doneButton.onClick, ClosePopup);
			EventDelegate.Add(_cancelButton.onClick, ClosePopup);
			if (dictionary.ContainsKey(5))
			{
				_continueCount = dictionary[5].GetComponent<UILabel>();
			}
			if (dictionary.ContainsKey(6))
			{
				_leftGemCount = dictionary[6].GetComponent<UILabel>();
			}
			_shopButton = dictionary[7].GetComponent<UIButton>();
			EventDelegate.Add(_shopButton.onClick, OpenCashShop);
		}

		public void EnableConfirmButton(bool isEnable)
		{
			_doneButton.isEnabled = isEnable;
		}

		public void OpenContinuePopup(int remainChance)
		{
			OpenPopup();
			// Shows the confirm button's first child label and hides the cost label, undoing any
			// earlier SetCostValue, so SetCostValue must come after this call to take effect.
			UI.GetUIChildList<UILabel>(_doneButton.gameObject)[0].gameObject.SetActive(true);
			if (null != _costValue)
			{
				_costValue.gameObject.SetActive(false);
			}
			if (_continueCount != null)
			{
				_continueCount.text = Util.Localize.GetLocalizeText("Cont_RemainChance", remainChance);
			}
			if (_leftGemCount != null)
			{
				_leftGemCount.text = Util.Localize.GetLocalizeText("Cont_RemainGem", GSingleton<StorageUser>.instance.gem);
			}
		}

		public void SetCostValue(int value, ItemType itemType = ItemType.Gold)
		{
			if (null != _costValue)
			{
				// Hides the button's plain label so only the cost and its item icon show, e.g.
				// value 300 with Gold gives "300" beside the gold sprite.
				UI.GetUIChildList<UILabel>(_doneButton.gameObject)[0].gameObject.SetActive(false);
				_costValue.gameObject.SetActive(true);
				_costValue.text = value.ToString();
				UI.GetUIChildList<UISprite>(_costValue.gameObject)[0].spriteName = Util.GameContents.GetItemTypeSpriteName(itemType);
			}
		}

		public void SetPopupTitleKey(string key)
		{
			if (!string.IsNullOrEmpty(key))
			{
				_popupTitle.text = Localization.Get(key);
			}
		}

		public void SetIconDescTitleKey(string key, params object[] args)
		{
			Util.Text.SetLocalizeFormat(_descTitle, key, args);
		}

		public override void ClosePopup()
		{
			if (null != _doneButton)
			{
				// Removes every confirm handler, including the ClosePopup added in OnInitialize,
				// so the next opening needs SetConfirmationFunc.
				_doneButton.onClick.Clear();
			}
			base.ClosePopup();
		}

		public virtual void SetConfirmationFunc(EventDelegate.Callback func)
		{
			_doneButton.onClick.Clear();
			// ClosePopup is appended below in every non-null case, so it is skipped here to avoid
			// adding it twice. A null func leaves the button with no handler at all.
			if (func != ClosePopup && func != null)
			{
				EventDelegate.Add(_doneButton.onClick, func);
			}
			if (func != null)
			{
				// Added after func, so the custom action runs before the popup closes.
				EventDelegate.Add(_doneButton.onClick, ClosePopup);
			}
		}

		public virtual void SetCancelFunc(EventDelegate.Callback func)
		{
			_cancelButton.onClick.Clear();
			if (func != ClosePopup && func != null)
			{
				EventDelegate.Add(_cancelButton.onClick, func);
			}
			// Unlike the confirm button, close is added even for a null func, so cancel always
			// closes the popup.
			EventDelegate.Add(_cancelButton.onClick, ClosePopup);
		}

		public void SetOkBtnName(string name)
		{
			Transform transform = _doneButton.transform.FindChild("txt_DoneButton");
			if (null != transform)
			{
				UILabel component = transform.GetComponent<UILabel>();
				if (null != component)
				{
					component.text = name;
				}
			}
		}

		public void SetCancelBtnName(string name)
		{
			Transform transform = _cancelButton.transform.FindChild("txt_CancleButton");
			if (null != transform)
			{
				UILabel component = transform.GetComponent<UILabel>();
				if (null != component)
				{
					component.text = name;
				}
			}
		}

		private void OpenCashShop()
		{
			// UpdateGemValue is passed as the callback so the gem label can refresh from the shop
			// popup.
			GameHandler.dungeonUI.OpenDungeonShopPopup(UpdateGemValue);
		}

		public void UpdateGemValue()
		{
			if (_leftGemCount != null)
			{
				_leftGemCount.text = Util.Localize.GetLocalizeText("Cont_RemainGem", GSingleton<StorageUser>.instance.gem);
			}
		}
	}
}
