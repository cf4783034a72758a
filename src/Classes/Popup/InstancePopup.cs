/*
 * Shows a short-lived message popup. Awake builds the popup prefab under the UI root, and
 * OpenAndSetPopup fills the label, sizes the background, fades the popup in and slides it into
 * place. When the slide ends, the popup waits _retainTime seconds, then fades out. When the
 * fade-out finishes, the next queued message appears 0.2 seconds later, or everything is hidden if
 * none is waiting. Static fields hold the shared popup objects and the open flag, so a call made
 * while a popup is showing is queued rather than replacing it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Creatures
{
	public class InstancePopup : MonoSingleton<InstancePopup> 
	{

		public static GameObject _popup = null;
		public static UILabel _message = null;
		public static UISprite _contentBase = null;
		public static bool _isOpen = false;
		public static Queue<string> _instanceMessageList = new Queue<string>();
		/// <summary>
		/// Seconds the popup stays up after sliding in. Only direct OpenAndSetPopup calls overwrite
		/// it, so queued messages reuse the last value.
		/// </summary>
		public static float _retainTime = 3.0f;


		public void Awake()
		{			
			_popup = ResourceLoader.CreatePrefab("UI/", "InstancePopup.prefab", transform);
			
			_message = _popup.GetComponentInChildren<UILabel>();
			
			_contentBase = _popup.GetComponentInChildren<UISprite>();

			_instanceMessageList.Clear();

			// Parents the popup to the first UIRoot found, if any, so the start position of y 500
			// is local to that root.
			if(null != FindObjectOfType<UIRoot>())
			{
				transform.parent = FindObjectOfType<UIRoot>().transform;
			}
			
			transform.localPosition = new Vector3(0,500,0);
			transform.localScale = Vector3.one;	

			_isOpen = false;
		}

		public static void OpenAndSetPopup(string keyOrMsg, bool isUseLocalize = true, float retainTime = 3.0f)
		{
			// Activating the object lets Unity run Awake, which creates _popup, _message and
			// _contentBase before they are used below.
			if(null == _popup)
			{
				MonoSingleton<InstancePopup>.instance.gameObject.SetActive(true);
			}

			// Only the text is queued, so this call's isUseLocalize and retainTime are not kept
			// for it.
			if(_isOpen == true)
			{
				_instanceMessageList.Enqueue(keyOrMsg);
				return;
			}

			if(isUseLocalize)
			{
				_message.text = Localization.Get(keyOrMsg);
			}
			else
			{
				_message.text = keyOrMsg;
			}
			
			// The background grows with the label: a 40-high label gives a base 90 high.
			_contentBase.height = _message.height + 50;

			MonoSingleton<InstancePopup>.instance.gameObject.SetActive(true);
			
			_popup.SetActive(true);
			
			_retainTime = retainTime;

		
			MonoSingleton<InstancePopup>.instance.OpenDirection();
		}

		private void OpenNextPopup()
		{
			_message.text = Localization.Get(_instanceMessageList.Dequeue());

			_contentBase.height = _message.height + 50;
			
			MonoSingleton<InstancePopup>.instance.gameObject.SetActive(true);
			_popup.SetActive(true);

			MonoSingleton<InstancePopup>.instance.OpenDirection();
		}

		public static void ClosePopup()
		{
			_isOpen = false;
			
			MonoSingleton<InstancePopup>.instance.transform.localPosition = new Vector3(0,Screen.height,0);

			MonoSingleton<InstancePopup>.instance.gameObject.SetActive(false);

			_popup.SetActive(false);
		}

		private void OpenDirection()
		{
			// Later OpenAndSetPopup calls queue until ClosePopup clears this flag.
			_isOpen = true;

			TweenAlpha.Begin(MonoSingleton<InstancePopup>.instance.gameObject, 0.2f, 1.0f);

			// iTween calls WaitInstancePopup by name on the target object when the move ends,
			// which starts the timed close.
			iTween.MoveTo(MonoSingleton<InstancePopup>.instance.gameObject,
			              iTween.Hash("position", new Vector3(0,300,0),
			                          "time", .5f,
			                          "easeType", iTween.EaseType.easeOutQuad,
			                          "OnComplete", "WaitInstancePopup",
			                          "OnCompleteTarget", MonoSingleton<InstancePopup>.instance.gameObject));
		}

		private void WaitInstancePopup()
		{
			// Invoke looks the method up by name, so renaming CloseDirection breaks the close
			// chain without a compile error.
			Invoke("CloseDirection", _retainTime);
		}

		private void CloseDirection()
		{
			TweenAlpha.Begin(MonoSingleton<InstancePopup>.instance.gameObject, 0.2f, 0.0f);
			
			iTween.MoveTo(MonoSingleton<InstancePopup>.instance.gameObject,
			              iTween.Hash("position", MonoSingleton<InstancePopup>.instance.transform.localPosition,
			                          "time", 0.2f,
			                          "delay", 0.2f,
			                          "easeType", iTween.EaseType.easeOutQuad,
			                          "OnComplete", "CloseInstancePopup",
			                          "OnCompleteTarget", MonoSingleton<InstancePopup>.instance.gameObject));
		}

		private void CloseInstancePopup()
		{
			// While messages are pending, _isOpen stays true, so new calls keep queuing.
			if(_instanceMessageList.Count > 0)
			{
				Invoke("OpenNextPopup", 0.2f);
				
			}
			else
			{
				ClosePopup();
			}
		}

		public void ForceCloseInstacnePopup()
		{
			CloseDirection();
		}

	}
} // namespace Creatures
