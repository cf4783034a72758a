/*
 * Shows a standalone dialog for patch errors, built from named child objects that Initialize looks
 * up, so Initialize must run before OpenPatchErrorPopup. The OK button is centred when the cancel
 * button is hidden. Its original X is restored when cancel is shown and again on close. Both
 * button setters finish with ClosePopup, so either button always closes the dialog after the
 * caller's callback.
 */
using UnityEngine;

namespace Creatures
{
	public class PatchErrorPopup : MonoBehaviour
	{
		UILabel _title;
		UILabel _message;
		UIButton _okButton;
		UIButton _cancelButton;

		/// <summary>
		/// OK button's X from Initialize, used to undo the centring.
		/// </summary>
		private float _doneOriginPosX;


		public void Initialize()
		{
			_title = transform.FindChild("01_PopupTitleLabel").GetComponent<UILabel>();
			_message = transform.FindChild("02_MessageLabel").GetComponent<UILabel>();
			_okButton = transform.FindChild("03_DoneButton").GetComponent<UIButton>();
			_cancelButton = transform.FindChild("04_CancleButton").GetComponent<UIButton>();

			if( _okButton != null)
			{
				Transform buttonText = _okButton.transform.FindChild("Label");
				if( buttonText != null)
				{
					UILabel textLabel = buttonText.GetComponent<UILabel>();
					if( textLabel != null)
					{
						textLabel.text = GSingleton<SystemTextLocalize>.instance.GetText("Btn_OK");
					}
				}
				
				buttonText = _cancelButton.transform.FindChild("Label");
				if( buttonText != null)
				{
					UILabel textLabel = buttonText.GetComponent<UILabel>();
					if( textLabel != null)
					{
						textLabel.text = GSingleton<SystemTextLocalize>.instance.GetText("Btn_Cancel");
					}
				}
			}

			_doneOriginPosX = _okButton.transform.localPosition.x;
		}

		public void OpenPatchErrorPopup( string title, string message, bool isCancel)
		{
			gameObject.SetActive(true);
			// Resets OK to close only; callers wanting extra behaviour call SetConfirmationFunc
			// after opening.
			SetConfirmationFunc( ClosePopup);
			_title.text = title;
			_message.text = message;
			_cancelButton.gameObject.SetActive( isCancel);
			if(isCancel == false)
			{
				Vector3 localPos = _okButton.transform.localPosition;
				_okButton.transform.localPosition = new Vector3(0, localPos.y, localPos.z);
			}
			else
			{
				Vector3 localPos = _okButton.transform.localPosition;
				_okButton.transform.localPosition = new Vector3(_doneOriginPosX, localPos.y, localPos.z);
			}

		}

		public void ClosePopup()
		{
			if( null == _okButton) return;
			Vector3 localPos = _okButton.transform.localPosition;
			_okButton.transform.localPosition = new Vector3(_doneOriginPosX, localPos.y, localPos.z);
			gameObject.SetActive(false);

		}


		public void SetCancelFunc(EventDelegate.Callback func) {
			_cancelButton.onClick.Clear();
			// Delegate equality compares target and method, so passing this ClosePopup is skipped
			// rather than added twice.
			if (func != ClosePopup && func != null) {
				EventDelegate.Add(_cancelButton.onClick, func);
			}
			EventDelegate.Add(_cancelButton.onClick, ClosePopup);
		}

		public void SetConfirmationFunc(EventDelegate.Callback func) {
			_okButton.onClick.Clear();
			if (func != ClosePopup && func != null) {
				EventDelegate.Add(_okButton.onClick, func);
			}
			EventDelegate.Add(_okButton.onClick, ClosePopup);
		}
		


	}
}
