/*
 * Keeps one system popup, created from a prefab when the singleton awakes and placed under the
 * scene's UIRoot. Static methods forward labels, button texts, cost, callbacks and depth to that
 * popup. Most setters log an error and do nothing while the popup is null. A separate static id
 * records which popup is in use, and the parameterless ClosePopup resets it to 0.
 */
using UnityEngine;

namespace Creatures
{

	public class GlobalSystemPopup : MonoSingleton<GlobalSystemPopup>
	{
		public static SystemPopup popup;


		public void Awake()
		{
			popup = ResourceLoader.CreatePrefab("UI/Popup/", "00_SystemSmallPopup.prefab", transform).GetComponent<SystemPopup>();

			// parent 연결
			if (null != FindObjectOfType<UIRoot>())
			{
				transform.parent = FindObjectOfType<UIRoot>().transform;
			}

			// Reparenting keeps the world position, so local position and scale are reset to place
			// the popup at the parent's origin at unit size.
			transform.localPosition = Vector3.zero;
			transform.localScale = Vector3.one;
			popup.OpenPopup();
		}

		static int _id = 0;







		public static void SetOneButtonLayout(bool isTrue)
		{
			if (isTrue)
			{
				popup.HideCancelButton(true);
			}
			else
			{
				popup.HideCancelButton(false);
			}
		}

		public static void SetButtonLocalizingKey(string btnDoneKey, string btnCancelKey)
		{
			popup.SetBtnLocalizingText(btnDoneKey, btnCancelKey);
		}


		public static void OpenPopup(bool isOverlapped = true)
		{
			// Reactivates both the host object and the popup before opening.
			MonoSingleton<GlobalSystemPopup>.instance.gameObject.SetActive(true);
			popup.gameObject.SetActive(true);
			popup.OpenPopup(isOverlapped);
		}

		public static void ClosePopup()
		{
			_id = 0;

			if (null != popup)
			{
				popup.ClosePopup();
			}
		}


		/// <summary>
		/// Returns early when the popup is not open and, unlike the parameterless overload, leaves
		/// the stored id unchanged.
		/// </summary>
		public static void ClosePopup(int closeKey)
		{
			if (!popup.isOpen)
				return;


			if (null != popup)
			{
				popup.ClosePopup();
			}
		}

		public static void SetPopup(string title, string message, bool isCancel = true)
		{
			if (popup == null)
			{
				Debug.LogError(" Err> GlobalSystemPopup : popup is null");
				return;
			}

			popup.SetPopupLabel(title, message, isCancel);
		}


		public static void SetCostValue(string value, ItemType itemType = ItemType.Gold)
		{
			if (popup == null)
			{
				Debug.LogError(" Err> GlobalSystemPopup : popup is null");
				return;
			}

			// Cash costs are not shown: the call only logs and leaves the popup's cost as it was.
			if (itemType == ItemType.Cash)
			{
				Debug.Log(" GlobalSystemPopup : cash type");
				return;
			}
			
			popup.SetCostValue(value, itemType);
		}


		public static void SetConfirmationFunc(EventDelegate.Callback func)
		{
			if (popup == null)
			{
				Debug.LogError(" Err> GlobalSystemPopup : popup is null");
				return;
			}

			popup.SetConfirmationFunc(func);
		}


		public static void SetCancelFunc(EventDelegate.Callback func)
		{
			if (popup == null)
			{
				Debug.LogError(" Err> GlobalSystemPopup : popup is null");
				return;
			}

			popup.SetCancelFunc(func);
		}
		

		public static void SetCloseAfterFunc(EventDelegate.Callback func)
		{
			if (popup == null)
			{
				Debug.LogError(" Err> GlobalSystemPopup : popup is null");
				return;
			}

			popup.SetCloseAfterFunc(func);
		}


		public static void SetDepth(int depth)
		{
			if (popup == null)
			{
				Debug.LogError(" Err> GlobalSystemPopup : popup is null");
				return;
			}

			popup.GetComponent<UIPanel>().depth = depth;
		}


		public static void SetPopupId(int popupId)
		{
			_id = popupId;
		}

		public static int GetPopupId()
		{
			return _id;
		}
	}

}
