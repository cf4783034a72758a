/*
 * A result popup with a title, a message, a try-again button and an optional cancel button, whose
 * parts are fetched by enum id in OnInitialize. SetPopup fills both labels from localization keys
 * and centers the try-again button when cancel is hidden. ClosePopup moves the button back to its
 * recorded x. Both handler setters clear old delegates and then append ClosePopup last, so any
 * click closes the popup after the added callback runs.
 */
namespace Creatures
{
	using UnityEngine;

	public class DungeonReplayResultPopup : PopupBase
	{
		public enum Parts
		{
			Title = 1,
			Message,
			
			TryAgain,
			Cancel = 99,
		}

		UILabel			_title;
		UILabel			_message;

		UILabel			_tryAgainBtnLocalize;

		UIButton		_tryAgainButton;
		/// <summary>
		/// Local x of the try-again button as laid out in the prefab, captured once in OnInitialize
		/// so later centering can be undone.
		/// </summary>
		float			_doneOriginPosX;

		public void EnableDoneButton(bool isEnable)
		{
			if(isEnable == false)
			{
				_tryAgainButton.enabled = false;
				_tryAgainButton.SetState(UIButtonColor.State.Disabled, true);
			}
			else
			{
				_tryAgainButton.enabled = true;
				_tryAgainButton.SetState(UIButtonColor.State.Normal, true);
			}
		}

		public override void OnInitialize()
		{
			_title      = GetPart<UILabel>(Parts.Title);
			_message    = GetPart<UILabel>(Parts.Message);

			_tryAgainButton = GetPart<UIButton>(Parts.TryAgain);
			_tryAgainBtnLocalize = _tryAgainButton.transform.FindChild("Label").GetComponent<UILabel>();

			_doneOriginPosX = _tryAgainButton.transform.localPosition.x;

			SetConfirmationFunc(ClosePopup);
		}

		public override void OpenPopup(bool isIndependent)
		{
			base.OpenPopup(isIndependent);
			// Resets the handler on every open, so a callback set for an earlier showing does not
			// carry over.
			SetConfirmationFunc(ClosePopup);
		}

		public override void ClosePopup()
		{
			// Returns before base.ClosePopup when OnInitialize has not yet fetched the button.
			if(null == _tryAgainButton)
				return;

			Vector3 pos = _tryAgainButton.transform.localPosition;
			_tryAgainButton.transform.localPosition = new Vector3(_doneOriginPosX, pos.y, pos.z);
			base.ClosePopup();
		}

		public virtual void SetCancelFunc( EventDelegate.Callback func)
		{
			_cancelButton.onClick.Clear();

			// Excludes ClosePopup here because it is appended unconditionally below, which keeps
			// it from being added twice.
			if( func != this.ClosePopup && func != null)
			{
				EventDelegate.Add(_cancelButton.onClick, func);
			}

			EventDelegate.Add(_cancelButton.onClick, ClosePopup);
		}

		public virtual void SetConfirmationFunc( EventDelegate.Callback func)
		{
			_tryAgainButton.onClick.Clear();
			if( func != this.ClosePopup && func != null)
			{
				EventDelegate.Add(_tryAgainButton.onClick, func);
			}

			EventDelegate.Add(_tryAgainButton.onClick, ClosePopup);
		}

		public void SetPopup ( string titleKey, string messageKey, bool isCancel = true)
		{
			_title.text     = Localization.Get(titleKey);
			_message.text   = Localization.Get(messageKey);

			GetPart<UIButton>(Parts.Cancel).gameObject.SetActive(isCancel);
			if(!isCancel)
			{
				Vector3 tryAginPos = _tryAgainButton.transform.localPosition;
				// With cancel hidden, the try-again button is moved to x = 0, the horizontal
				// center.
				_tryAgainButton.transform.localPosition = new Vector3(0f, tryAginPos.y, tryAginPos.z);
			}
			else
			{
				Vector3 tryAginPos = _tryAgainButton.transform.localPosition;
				_tryAgainButton.transform.localPosition = new Vector3(_doneOriginPosX,tryAginPos.y, tryAginPos.z);
			}
		}




		public void DisableDoneButton()
		{
			Debug.LogWarning("_doneButton : " + _tryAgainButton);
			// Hides the whole button object, whereas EnableDoneButton only disables it and changes
			// its look.
			_tryAgainButton.gameObject.SetActive(false);
			
		}
		
	}
	
}
