/*
 * Shows a one-off text popup, either a warning taken from Localization or colour-prefixed plain
 * text. An iTween timer runs it for _playTime seconds. A setter first fetches the label through
 * Initialize, and RunText then restores full alpha and starts the timer. The update callback
 * advances elapsed time and, unless the text is marked to continue, fades it during the last 30%.
 * The completion callback destroys the object in that same case.
 */
using System;
using System.Text;
using UnityEngine;

namespace Creatures
{
	public class DamageFontBasic : MonoBehaviour
	{
		public enum TextType
		{
			None,
			Warning,
			Normal,
			Heal,
			Ability
		}

		private TextType _textType;

		private UILabel _textLabel;

		private int _elementalDamage;

		private int _baseVAlue;

		private int _processValue;

		private float _processTime;

		private bool _isContinue;

		private string _colorString = string.Empty;

		private string _markText = string.Empty;

		private float _playTime = 1f;

		public UILabel textLabel
		{
			get
			{
				return _textLabel;
			}
		}

		private void Initialize()
		{
			_textLabel = base.gameObject.GetComponent<UILabel>();
		}

		public void SetWarningText(string keyText, Color textColor, float playTime, bool isContinue)
		{
			Initialize();
			_textType = TextType.Warning;
			// A play time of zero or less keeps the previous value, which starts at 1 second.
			if (playTime > 0f)
			{
				_playTime = playTime;
			}
			_textLabel.text = Localization.Get(keyText);
			_textLabel.color = textColor;
			_isContinue = isContinue;
		}

		public void SetNormalText(string text, string colorString, float playTime, bool isContinue)
		{
			Initialize();
			_textType = TextType.Normal;
			_colorString=colorString;
			if (playTime > 0f)
			{
				_playTime = playTime;
			}
			_textLabel.text = _colorString + text;
			_isContinue = isContinue;
		}

		public void SetFontSize(int iFontSize)
		{
			_textLabel.fontSize = iFontSize;
		}

		private void UpdateHealText()
		{
			// The heal value counts up by 1 per tween update and snaps to the full value once half
			// the play time has passed.
			_processValue++;
			if (_processValue >= _baseVAlue)
			{
				_processValue = _baseVAlue;
			}
			else if (_processTime >= _playTime * 0.5f)
			{
				_processValue = _baseVAlue;
			}
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.Append(_colorString);
			stringBuilder.Append(_markText);
			stringBuilder.Append(_processValue);
			_textLabel.text = stringBuilder.ToString();
		}

		public void RunText()
		{
			_textLabel.alpha = 1f;
			CheckPlayTime();
		}

		private void CheckPlayTime()
		{
			// This is a dummy tween from 0 to _playTime lasting _playTime seconds, used only as a
			// timer. Its callbacks are found by method name, so renaming OnUpatePlayTime or
			// OnCompeltePlayTime breaks it.
			iTween.ValueTo(base.gameObject, iTween.Hash("from", 0, "to", _playTime, "time", _playTime, "onupdate", "OnUpatePlayTime", "OnComplete", "OnCompeltePlayTime", "OnCompleteTarget", base.gameObject));
		}

		private void OnUpatePlayTime()
		{
			if (_textType == TextType.Heal)
			{
				UpdateHealText();
			}
			_processTime += Time.smoothDeltaTime;
			if (!_isContinue)
			{
				// With a play time of 1 s, fading starts at 0.7 s and alpha drops by the frame
				// delta each update. Alpha is clamped at 0.
				if (_processTime >= _playTime * 0.7f)
				{
					_textLabel.alpha -= Time.smoothDeltaTime;
				}
				if (_textLabel.alpha < 0f)
				{
					_textLabel.alpha = 0f;
				}
			}
		}

		private void OnCompeltePlayTime()
		{
			// Text marked to continue is neither faded nor destroyed, so it stays on screen.
			if (!_isContinue)
			{
				DestroyFontObject();
			}
		}

		private void DestroyFontObject()
		{
			iTween.Stop(base.gameObject);
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}
}
