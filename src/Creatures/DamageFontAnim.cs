/*
 * Counts a damage number up from a starting value to a final value on a label. SetFontData turns
 * on the named child font object, resolves its label and critical marker, sets the colour prefix
 * and works out the per-step increment. RunFontAnimation then starts playback and the stopwatch.
 * Each FixedUpdate advances the number and rewrites the text. Once the label's alpha reads 0, it
 * hides the marker and deactivates the whole object, which frees the pool entry.
 */
using UnityEngine;
using System.Text;
using System.Diagnostics;

namespace Creatures
{
	public class DamageFontAnim : MonoBehaviour
	{
		private UILabel _fontLabel;

		private float _baseDamage;

		private float _resultDamage;

		private float _processTime;

		private bool _isPlay;

		private GameObject _fontObject;

		private GameObject _criticalLabelGObject;

		private float _caculateValue;

		private bool _isWeakPoint;

		private string _colorName = string.Empty;

		private StringBuilder _sb = new StringBuilder(50);

		private Stopwatch _stopWatch = new Stopwatch();

		private void FixedUpdate()
		{
			// The count freezes while timeScale is 0. The stopwatch keeps running in real time,
			// though, so after a pause the 0.5 s snap below may fire at once.
			if (Time.timeScale == 0f)
			{
				return;
			}
			if (_isPlay)
			{
				_baseDamage += _caculateValue;
				// The value is clamped so that it never passes the result.
				if (_baseDamage >= _resultDamage)
				{
					_baseDamage = _resultDamage;
				}
				// After 0.5 s of real time the count jumps straight to the result, whatever the
				// increment.
				if (_stopWatch.Elapsed.TotalSeconds >= 0.5)
				{
					_baseDamage = _resultDamage;
				}
				_sb.Remove(0, _sb.Length);
				if (_isWeakPoint)
				{
					_sb.Append(Localization.Get("Img_WeakPointFont"));
					_sb.Append("\n");
				}
				_sb.Append(_colorName);
				_sb.Append((int)_baseDamage);
				_fontLabel.text = _sb.ToString();
				if (_fontLabel.alpha == 0f)
				{
					_isPlay = false;
					if (_criticalLabelGObject != null)
					{
						_criticalLabelGObject.SetActive(false);
					}
					base.gameObject.SetActive(false);
				}
				_processTime += global::UnityEngine.Time.smoothDeltaTime;
			}
		}

		public void SetFontData(ElementalType elemental, float baseDamage, float resultDamage, string fontName, bool isCritical, bool isWeakPoint)
		{
			_isWeakPoint = isWeakPoint;
			if (_isWeakPoint)
			{
				_colorName = "[ffffff]";
			}
			else
			{
				_colorName = TableBattleAssist.GetElementalColorStringForLabel(elemental);
			}
			SetFontObject(fontName);
			_baseDamage = baseDamage;
			_resultDamage = resultDamage;
			// The increment is the difference times fixedDeltaTime, so the full count takes about
			// one second of fixed steps. For example, from 100 to 600 at 0.02 s per step is 10 per
			// step, and the 0.5 s snap cuts in at about 350. When the result is not above the
			// base, the increment becomes 1 and the clamp jumps the count to the result on the
			// first step.
			_caculateValue = (_resultDamage - _baseDamage) * Time.fixedDeltaTime;
			if (_caculateValue <= 0f)
			{
				_caculateValue = 1f;
			}
			_sb.Remove(0, _sb.Length);
			_sb.Append(_colorName);
			_sb.Append((int)baseDamage);
			_fontLabel.text = _sb.ToString();
			if (isCritical && _criticalLabelGObject != null)
			{
				_criticalLabelGObject.SetActive(true);
			}
		}

		public void SetFontData(string colorString, float baseDamage, float resultDamage, string fontName, bool isCritical, int xPos)
		{
			_colorName = colorString;
			SetFontObject(fontName);
			_baseDamage = baseDamage;
			_resultDamage = resultDamage;
			_caculateValue = (_resultDamage - _baseDamage) * Time.fixedDeltaTime;
			if (_caculateValue <= 0f)
			{
				_caculateValue = 1f;
			}
			_sb.Remove(0, _sb.Length);
			_sb.Append(_colorName);
			_sb.Append((int)baseDamage);
			_fontLabel.text = _sb.ToString();
			if (isCritical && _criticalLabelGObject != null)
			{
				_criticalLabelGObject.SetActive(true);
			}
		}

		private void SetFontObject(string fontName)
		{
			// Only the child whose name equals fontName stays active; every other child is hidden.
			for (int i = 0; i < base.transform.childCount; i++)
			{
				GameObject gameObject = base.transform.GetChild(i).gameObject;
				if (gameObject.name == fontName)
				{
					_fontObject = gameObject;
					_fontObject.SetActive(true);
					continue;
				}
				gameObject.SetActive(false);
			}
			if (_fontObject != null)
			{
				_fontLabel = _fontObject.GetComponent<UILabel>();
				// The critical marker starts hidden and is shown only when SetFontData is called
				// with isCritical. Its two sprites are re-pointed to the critical_01 and
				// critical_02 images of the dungeon font atlas.
				_criticalLabelGObject = _fontObject.transform.FindChild("CriticalLabel").gameObject;
				if (_criticalLabelGObject != null)
				{
					_criticalLabelGObject.SetActive(false);
					Transform transform = _criticalLabelGObject.transform.FindChild("critical_01");
					UISprite component = transform.GetComponent<UISprite>();
					Util.ATLAS.ChangeImageTextAtlas(component, "ui_dungeon_image_font_01", "critical_01");
					Transform transform2 = _criticalLabelGObject.transform.FindChild("critical_02");
					UISprite component2 = transform2.GetComponent<UISprite>();
					Util.ATLAS.ChangeImageTextAtlas(component2, "ui_dungeon_image_font_01", "critical_02");
				}
			}
		}

		/// <summary>
		/// SetFontData must be called first, because this uses _fontObject. The stopwatch is reset
		/// so that the 0.5 s snap is measured from this call.
		/// </summary>
		public void RunFontAnimation()
		{
			_isPlay = true;
			_fontObject.SetActive(true);
			_stopWatch.Reset();
			_stopWatch.Start();
		}
	}
}
