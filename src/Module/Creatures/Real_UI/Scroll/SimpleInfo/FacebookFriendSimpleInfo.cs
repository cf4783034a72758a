/*
 * Shows one friend in a selectable friend list: name, a profile picture downloaded from its URL,
 * and a check mark. Both the check mark and the toggle read and update the selection held by the
 * FacebookFriendListPopup, which must be PopupBase.current while entries are bound or clicked.
 */
using UnityEngine;
using System.Collections;

namespace Creatures
{
	public class FacebookFriendData : DataStructBase
	{
		public Texture2D _picture;
		public string _facebookID			= string.Empty;
		public string _friendName 			= string.Empty;
		public string _pictureURL			= string.Empty;

		public FacebookFriendData(string facebookID, string friendName, string pictureURL)
		{
			_facebookID = facebookID;
			_friendName = friendName;
			_pictureURL = pictureURL;
		}
	}

	public class FacebookFriendSimpleInfo : SimpleInfoBase
	{
		enum Parts{Picture, FriendName, CheckIcon, SelectButton}

		UITexture 			_picture;
		UILabel 			_friendName;
		GameObject 			_checkIcon;
		UIButton 			_checkButton;

		FacebookFriendData 	_currentData;

		public static FacebookFriendSimpleInfo current
		{
			get { return (FacebookFriendSimpleInfo)_current; }
		}

		protected override void OnInitialize ()
		{
			_picture  = GetPart<UITexture>(Parts.Picture);
			_friendName  = GetPart<UILabel>(Parts.FriendName);
			_checkIcon  = GetPart<GameObject>(Parts.CheckIcon);
			_checkButton = GetPart<UIButton>(Parts.SelectButton);

			_checkButton.onClick.Clear();
			EventDelegate.Add (_checkButton.onClick, SelectFriend);
		}

		protected override void OnSetSimpleInfo(DataStructBase data)
		{
			_currentData = (FacebookFriendData)data;

			// A null input reaches this check. Input of another type would already have thrown at
			// the cast.
			if(_currentData == null)
			{
				// Error
				return;
			}

			_friendName.text = _currentData._friendName;
			// Clears the old picture so a reused entry does not show the previous friend while the
			// download runs.
			_picture.mainTexture = null;

			StartCoroutine(GetFriendPicture(_currentData));

			if(((FacebookFriendListPopup)PopupBase.current)._selectFriendList.Contains(_currentData._facebookID))
			{
				_checkIcon.SetActive(true);
			}
			else
			{
				_checkIcon.SetActive(false);
			}
		}

		IEnumerator GetFriendPicture(FacebookFriendData data)
		{
			WWW picture = new WWW(data._pictureURL);
			yield return picture;

			// Entries are reused while downloads are still pending. The texture is applied only if
			// the entry still shows the friend it was requested for.
			if(data == _currentData)
				_picture.mainTexture = picture.texture;
		}

		public void SelectFriend()
		{
			// Flips the check mark right away, then passes the friend's ID to the popup's
			// SelectFriend.
			_checkIcon.SetActive(!_checkIcon.activeSelf);
			((FacebookFriendListPopup)PopupBase.current).SelectFriend(_currentData._facebookID);
		}

	}
}
