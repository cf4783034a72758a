/*
 * Shows an animated number label for a heal or skill-charge amount. SetHealText or
 * SetSkillCharedValueText must come first, since they pick the child label, its color prefix, the
 * start and target values and the play time. RunText then pops the scale up and back and starts a
 * value tween over the play time. On each update of that tween, OnUpatePlayTime counts the shown
 * number toward the target and fades the label late in the run. When the tween completes, the
 * object is destroyed unless _isContinue is set.
 */
using UnityEngine;
using System.Text;

namespace Creatures
{
	/// <summary>
	/// 치료 폰트 출력.
	/// </summary>
	public class DamageFontHeal : MonoBehaviour
	{
		private		UILabel			_uiLabel          = null;
		private		int				_elementalDamage  = 0;
		private		int				_baseVAlue        = 0;
		private     int             _processValue     = 0;
		private     int             _attributeValue   = 0;
		private     float			_processTime      = 0f;
		private		string          _colorString      = string.Empty;
		private     string			_markText         = string.Empty;
		private     float           _playTime         = 1f;
		private		bool			_isContinue		  = false;

		public UILabel uiLabel
		{
			get
			{
				return _uiLabel;
			}
		}

		/// <summary>치료 폰트 세팅.</summary>
		public void SetHealText(int preHP, int afterHP, float playTime, string markText)
		{
			_colorString = GameHandler.damage._healFontColorString;

			// A zero or negative playTime keeps the previous value, which is 1 second by default.
			if(0.0f < playTime)
				_playTime = playTime;

			// The shown value starts at preHP, and UpdateHealText moves it toward afterHP.
			_elementalDamage = _processValue = preHP;
			_baseVAlue       = afterHP;

			// The label is taken from the child named "heal_count", so SetFontSize and RunText
			// need this call first.
			_uiLabel         = transform.FindChild("heal_count").GetComponent<UILabel>();
			StringBuilder result = new StringBuilder();
			result.Append(_colorString);
			result.Append(_markText);
			result.Append(_processValue);

			_markText        = markText;
		}

		/// <summary>소모 스킬값.</summary>
		public void SetSkillCharedValueText(int preHP, int afterHP, float playTime, string markText)
		{
			_colorString = GameHandler.damage._skillChargedValueFontColorString;

			if(0.0f < playTime)
				_playTime = playTime;

			_elementalDamage = _processValue = preHP;
			_baseVAlue       = afterHP;
			
			// The skill-charge variant reads its label from the child named "charge_count".
			_uiLabel         = transform.FindChild("charge_count").GetComponent<UILabel>();
			StringBuilder result = new StringBuilder();
			result.Append(_colorString);
			result.Append(_markText);
			result.Append(_processValue);

			_markText        = markText;
		}

		/// <summary>폰트 설정.</summary>
		public void SetFontSize(int iFontSize)
		{
			_uiLabel.fontSize = iFontSize;            
		}

		/// <summary>폰트 값 갱신.</summary>
		private void UpdateHealText()
		{
			// The value rises by 1 per tween update and is capped at the target. Once half the
			// play time has passed, it jumps straight to the target. With 100 to 500 over 1
			// second, it climbs one per frame until 0.5 s, then shows 500.
			_processValue++;

			if (_processValue >= _baseVAlue)
			{
				_processValue = _baseVAlue;
			}
			else if (_processTime >= _playTime * 0.5f)
			{
				_processValue = _baseVAlue;
			}

			StringBuilder healStr = new StringBuilder();
			healStr.Append(_colorString);
			healStr.Append(_markText);
			healStr.Append(_processValue);

			if (0 < _attributeValue)
			{
				healStr.Append("  +");
				healStr.Append(_attributeValue);
			}

			_uiLabel.text = healStr.ToString();
		}

		public void RunText()
		{
			_uiLabel.alpha = 1.0f;
			// The label grows to 1.5x over a quarter of the play time, then shrinks back over
			// another quarter, while the count tween runs at the same time.
			iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(1.5f, 1.5f, 1.5f),
                                                   "easeType", "easeInQuad",
                                                   "time", _playTime * 0.25f,
                                                   "islocal", true,
                                                   "OnComplete", "OnCompleteScale",
                                                   "OnCompleteTarget", gameObject));
			CheckPlayTime();
		}

		private void OnCompleteScale()
		{
			iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(1f, 1f, 1f),
												   "easeType", "easeInQuad",
												   "time", _playTime * 0.25f));
		}

		private void CheckPlayTime()
		{
			iTween.ValueTo(gameObject, iTween.Hash("from", 0,
												  "to", _playTime,
												  "time", _playTime,
												  "onupdate", "OnUpatePlayTime",
												  "OnComplete", "OnCompeltePlayTime",
												  "OnCompleteTarget", gameObject));
		}
		
		/// <summary>하나의 플레이 시간.</summary>
		private void OnUpatePlayTime()
		{
			UpdateHealText();
			_processTime += Time.smoothDeltaTime;
			if(false == _isContinue)
			{
				// Fading starts at 70% of the play time. Alpha drops by the elapsed seconds and is
				// held at 0.
				if(_processTime >= _playTime * 0.7f)
					_uiLabel.alpha -= Time.smoothDeltaTime;

				if(0 > _uiLabel.alpha)
					_uiLabel.alpha = 0f;
			}
		}

		private void OnCompeltePlayTime()
		{
			// With _isContinue set, the label survives the tween and is never faded.
			if(false == _isContinue)
				DestroyFontObject();
		}

		private void DestroyFontObject()
		{
			iTween.Stop(gameObject);
			Destroy(gameObject);
		}
	}
}
