/*
 * Drives the count node inside one combo-popup variant. SetComoCountData reads its play time and
 * delay from GameHandler.direction settings, finds the txt_combo_count label, restores full alpha
 * and writes the colour-prefixed combo number. RunComboCount starts an iTween timer. When that
 * timer completes, DisableFontObject stops the tweens and deactivates the parent variant, so
 * CachingObjectPoolComboFont can reuse the entry.
 */
using System;
using UnityEngine;

namespace Creatures
{
	public class DamageFontCombo : MonoBehaviour
	{
		public enum TextType
		{
			None,
			ComboDamage,
			ComboCount
		}

		private UILabel _uiLabel;

		private float _destroyDelay;

		private string _ColorString = string.Empty;

		private float _playTime = 0.5f;

		private Color _gradientColor = new Color(255f, 255f, 255f);

		public void SetComoCountData(int comboPoint, string prevColorString)
		{
			_ColorString = prevColorString;
			_gradientColor = TableBattleAssist.GetComboColorRGB(comboPoint);
			_playTime = GameHandler.direction.textValue._comboCountPlayTime;
			_destroyDelay = GameHandler.direction.textValue._comboCountDelay;
			_uiLabel = base.transform.FindChild("txt_combo_count").GetComponent<UILabel>();
			_uiLabel.alpha = 1f;
			_uiLabel.text = _ColorString + comboPoint.ToString();
		}

		/// <summary>
		/// This relies on SetComoCountData having run first, because that is where _uiLabel is
		/// assigned.
		/// </summary>
		public void SetFontSize(int iFontSize)
		{
			_uiLabel.fontSize = iFontSize;
		}

		public void RunComboCount()
		{
			CheckPlayTime();
		}

		private void CheckPlayTime()
		{
			// The tween only serves as a timer over _playTime, and its callbacks are found by
			// method name.
			iTween.ValueTo(base.gameObject, iTween.Hash("from", 0, "to", _playTime, "time", _playTime, "onupdate", "OnUpatePlayTime", "OnComplete", "OnCompeltePlayTime", "OnCompleteTarget", base.gameObject));
		}

		private void OnUpatePlayTime()
		{
		}

		private void OnCompeltePlayTime()
		{
			DisableFontObject();
		}

		private void OnUpateDelay()
		{
		}

		private void OnCompelteDelay()
		{
			DisableFontObject();
		}

		private void DestroyFontObject()
		{
			iTween.Stop(base.gameObject);
			base.transform.parent.gameObject.SetActive(false);
			UnityEngine.Object.Destroy(base.transform.parent.gameObject);
		}

		private void DisableFontObject()
		{
			iTween.Stop(base.gameObject);
			// Deactivating the parent variant rather than this node is what lets the pool count
			// the variant as inactive.
			base.transform.parent.gameObject.SetActive(false);
		}
	}
}
