/*
 * Drives a speech bubble attached to a label. OpenTalkBox sets the text, sizes the background for
 * ability bubbles and schedules CloseBox, which fades the background out over 0.3 s and then
 * deactivates the object. _type doubles as the open flag, so only one message shows at a time
 * until the fade completes or HideTalkBox cuts it short. _state keeps CloseBox from starting a
 * second fade.
 */
using UnityEngine;

namespace Creatures
{
	public class TalkBox : MonoBehaviour
	{
		/// <summary>
		/// Open while shown, CloseStart during the fade, CloseEnd once hidden.
		/// </summary>
		public enum TaklBoxState
		{
			Open = 0,
			CloseStart,
			CloseEnd,
		}

		private UILabel _talkLabel;
		private UISprite _bgSprite;
		private UIWidget _talkLabelWidget;
		private int _talkLabelWidgetOriginDepth;
		private UIWidget _bgSpriteWidget;
		private int _bgSpriteWidgetOriginDepth;
		private TalkBoxType _type;
		/// <summary>
		/// Default display time in seconds for the overload that takes no time.
		/// </summary>
		private float _leftTime = 111f;
		private TaklBoxState _state = TaklBoxState.CloseEnd;

		public bool IsOpen()
		{
			return _type == TalkBoxType.None ? false : true;
		}

		void Awake()
		{
			_talkLabel = GetComponent<UILabel>();
			_talkLabelWidget = GetComponent<UIWidget>();
			// Original depths are kept so SetTalkBoxWidgetDepth always offsets from them instead
			// of stacking offsets.
			_talkLabelWidgetOriginDepth = _talkLabelWidget.depth;

			Transform box = transform.FindChild("Box");
			_bgSprite = box.GetComponent<UISprite>();
			_bgSpriteWidget = box.GetComponent<UIWidget>();
			_bgSpriteWidgetOriginDepth = _bgSpriteWidget.depth;
		}

		public void OpenTalkBox(Vector2 pos, string message, TalkBoxType type)
		{
			// The Vector2 position converts to a Vector3 with a z of 0.
			OpenTalkBox(pos, message, _leftTime, false, type);
		}

		public void OpenTalkBox(Vector2 pos, string key, float time, TalkBoxType type)
		{
			OpenTalkBox(pos, key, time, false, type);
		}

		public void OpenTalkBox(Vector3 pos, string key, float time, bool isFlip, TalkBoxType type)
		{
			// A request made while a bubble is still shown or fading is ignored.
			if(_type != TalkBoxType.None)
			{
				return;
			}

			_type = type;
			_state = TaklBoxState.Open;
			// A null or empty key destroys the whole object instead of opening the bubble.
			if(string.IsNullOrEmpty(key) == false)
			{
				// Text is wrapped by the line-change helper with 10 as its argument, except for
				// ability bubbles in one service nation, which show the raw localized text.
				if(CreaturesConfig.serviceNation != ServiceNations.GODLIKE)
				{
					_talkLabel.text = Util.Text.GetLineChange(10, Localization.Get(key));
				}
				else
				{
					if(type == TalkBoxType.Ability)
					{
						_talkLabel.text = Localization.Get(key);
					}
					else
					{
						_talkLabel.text = Util.Text.GetLineChange(10, Localization.Get(key));
					}
				}

				_bgSprite.gameObject.SetActive(true);

				float flipScale = 0.5f;
				_bgSprite.MakePixelPerfect();
				// Ability bubbles choose a background by label width: under 40 small, under 54
				// middle, otherwise large, and from 80 up the large sprite is also scaled to 0.65
				// instead of 0.5. A negative x scale mirrors it when flipped, and only these
				// bubbles are moved, and only for a non-zero position.
				if(type == TalkBoxType.Ability)
				{
					if(_talkLabel.localSize.x < 40f)
					{
						_bgSprite.spriteName = "img_talkbox_ability_small";
					}
					else if(_talkLabel.localSize.x < 54f)
					{
						_bgSprite.spriteName = "img_talkbox_ability_middle";
					}
					else if(_talkLabel.localSize.x < 80f)
					{
						_bgSprite.spriteName = "img_talkbox_ability_large";
					}
					else
					{
						_bgSprite.spriteName = "img_talkbox_ability_large";
						flipScale = 0.65f;
					}

					if(isFlip == true)
					{
						_bgSprite.transform.localScale = new Vector3(-flipScale,  flipScale);
					}
					else
					{
						_bgSprite.transform.localScale = new Vector3(flipScale,  flipScale);
					}

					if(pos != Vector3.zero)
					{
						transform.position = pos;
					}
				}

				gameObject.SetActive(true);
				// The fade leaves alpha at 0, so it is restored to 1 on every open.
				Color newColor = _bgSprite.color;
				newColor.a = 1f;
				_bgSprite.color = newColor;

				// A zero or negative time starts the fade at once.
				if(0f < time)
				{
					Invoke("CloseBox", time);
				}
				else
				{
					CloseBox();
				}
			}
			else
			{
				Destroy(gameObject);
			}
		}

		public void CloseBox()
		{
			if(_state != TaklBoxState.Open)
			{
				return;
			}

			_state = TaklBoxState.CloseStart;

			// The tween calls OnUpateCloseBox with alpha running from 1 to 0, then
			// OnCompleteCloseBox, which clears _type so a new message can open.
			iTween.ValueTo(gameObject, iTween.Hash(
				"from", 1f,
				"to", 0f,
				"time", 0.3f,
				"onupdate", "OnUpateCloseBox",
				"OnComplete", "OnCompleteCloseBox",
				"OnCompleteTarget", gameObject
				));
		}

		void OnUpateCloseBox(float alpha)
		{
			Color newColor = _bgSprite.color;
			newColor.a = alpha;
			_bgSprite.color = newColor;
		}

		void OnCompleteCloseBox()
		{
			_type = TalkBoxType.None;
			_state = TaklBoxState.CloseEnd;
			gameObject.SetActive(false);
		}

		/// <summary>
		/// Closes at once with no fade, cancelling any scheduled CloseBox and any running tween so
		/// neither acts on the hidden object later.
		/// </summary>
		public void HideTalkBox()
		{
			CancelInvoke("CloseBox");
			iTween.Stop(gameObject);
			_type = TalkBoxType.None;
			_state = TaklBoxState.CloseEnd;
			gameObject.SetActive(false);
		}

		/// <summary>
		/// An original depth of 5 with addDepth 10 gives 15, and calling again with 10 still gives
		/// 15.
		/// </summary>
		public void SetTalkBoxWidgetDepth(int addDepth)
		{
			if(_talkLabelWidget != null)
			{
				_talkLabelWidget.depth = _talkLabelWidgetOriginDepth + addDepth;
			}

			if(_bgSpriteWidget != null)
			{
				_bgSpriteWidget.depth = _bgSpriteWidgetOriginDepth + addDepth;
			}
		}

		/// <summary>
		/// Fades in over 0.15 s while scaling from 0.98 to 1.01 over 0.1 s, then calls
		/// SecondOpenAnimation, which does nothing.
		/// </summary>
		void PlayOpenAnimation()
		{
			TweenAlpha.Begin(gameObject, 0.15f, 1f);
			transform.localScale = new Vector3(0.98f, 0.98f, 1f);
			iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(1.01f, 1.01f, 1f),
					"time", 0.1f,
					"oncomplete", "SecondOpenAnimation",
					"oncompletetarget", gameObject,
					"easeType", iTween.EaseType.easeInOutBounce));
		}
		
		void SecondOpenAnimation()
		{
		}
	}
}
