/*
 * Shows an invite-friends popup with Facebook and Zalo buttons whose behavior depends on
 * CreaturesConfig.serviceNation. Initialization wires both clicks, and outside VNM hides the Zalo
 * button and moves the Facebook button alone to x = 0. Opening the popup and clicking Facebook
 * reach the native proxy only for VNM and SEA, while the Zalo click always does.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Creatures
{
	public class InviteSNSFriendsListPopup : PopupBase
	{
		private enum Parts : int
		{
			Btn_Facebook,
			Btn_Zalo,
		}

		private UIButton			_buttonFacebook;
		private UIButton			_buttonZalo;

		private List<string>		_selectedUserNames = new List<string>();
		public List<string> selectedUserNames { get { return _selectedUserNames; } }

		public override void OnInitialize()
		{
			_buttonFacebook = this.GetPart<UIButton>(Parts.Btn_Facebook);
			EventDelegate.Add(_buttonFacebook.onClick, OnClickFacebook);

			_buttonZalo = this.GetPart<UIButton>(Parts.Btn_Zalo);
			EventDelegate.Add(_buttonZalo.onClick, OnClickZalo);

			// Sets the Facebook button's world-space x to 0 so it stands alone once Zalo is
			// hidden.
			if( CreaturesConfig.serviceNation!=ServiceNations.VNM ) {
				Vector3 position = _buttonFacebook.transform.position;
				position.x = 0;
				_buttonFacebook.transform.position = position;

				_buttonZalo.gameObject.SetActive(false);
			}
		}

		public override void OpenPopup(bool isIndependent = true)
		{
			base.OpenPopup(isIndependent);

			// Native invite setup runs on every open, after the base popup has opened.
			if( CreaturesConfig.serviceNation==ServiceNations.VNM || CreaturesConfig.serviceNation==ServiceNations.SEA ) {
				ServiceModule.NativeLog(" Log> Open Invite Friends Popup");
				OblerexNativeProxy.InitializeOpenInviteFriendsPopup();
			}
		}

		private void OnClickFacebook()
		{
			// In any other nation a Facebook click does nothing.
			if( CreaturesConfig.serviceNation==ServiceNations.VNM || CreaturesConfig.serviceNation==ServiceNations.SEA ) {				
				// Invite friends pop-up Facebook
				OblerexNativeProxy.InviteFriendsFacebook();
			}
		}

		private void OnClickZalo()
		{
			// Invite friends pop-up Zalo
			OblerexNativeProxy.InviteFriendsZalo();
		}
	}
} // namespace Creatures
