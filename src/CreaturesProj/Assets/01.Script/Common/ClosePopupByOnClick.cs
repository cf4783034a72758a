/*
 * On click, closes the PopupBase taken from the assigned object in Awake, but only while it is
 * open; with no object assigned, clicks do nothing.
 */
namespace Creatures
{
	using UnityEngine;

	public class ClosePopupByOnClick : MonoBehaviour
	{
		public GameObject _popupGameObject;

		PopupBase _popup;

		// Use this for initialization
		void Awake()
		{
			if (_popupGameObject != null)
			{
				_popup = _popupGameObject.GetComponent<PopupBase>();
			}
		}

		void OnClick()
		{
			if (_popup != null && _popup.isOpen)
			{
				_popup.ClosePopup();
			}
		}
	}
}
