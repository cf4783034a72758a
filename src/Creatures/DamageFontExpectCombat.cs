/*
 * Fills in a predicted-attack indicator from three named children: a sprite, a count label and a
 * rate label. The children are looked up again on every call. A combo above 1 shows the combo
 * image, a coloured combo count and the combo rate. Anything else shows the attack image, the
 * plain under-attack value and an empty rate.
 */
using System.Text;
using UnityEngine;

namespace Creatures
{
	public class DamageFontExpectCombat : MonoBehaviour
	{
		private UISprite _basicSprite;

		private UILabel _countLabel;

		private UILabel _rateLabel;

		public void SetExpectCombatText(int comboPoint, int underAttackPoint)
		{
			_basicSprite = base.transform.FindChild("ui_damage_font_basic_text").GetComponent<UISprite>();
			_countLabel = base.transform.FindChild("ui_damage_font_basic_count").GetComponent<UILabel>();
			_rateLabel = base.transform.FindChild("ui_damage_font_basic_xx").GetComponent<UILabel>();
			string text = "[ffffff]";
			// A combo of 0 or 1 falls through to the plain attack display.
			if (comboPoint > 1)
			{
				text = TableBattleAssist.GetExpectComboColorString(comboPoint);
				StringBuilder stringBuilder = new StringBuilder(string.Empty);
				stringBuilder.Append(text);
				stringBuilder.Append(comboPoint);
				float comboRate = TableBattleAssist.GetComboRate(comboPoint);
				StringBuilder stringBuilder2 = new StringBuilder(string.Empty);
				stringBuilder2.Append(text);
				// {1:F2} formats comboRate, the second argument, with two decimals, so a rate of
				// 1.25 becomes "X1.25" after the colour prefix.
				stringBuilder2.Append(string.Format("X{1:F2}", comboPoint, comboRate));
				_basicSprite.spriteName = "img_combo_01";
				_countLabel.text = stringBuilder.ToString();
				_rateLabel.text = stringBuilder2.ToString();
			}
			else
			{
				_basicSprite.spriteName = "img_attack_01";
				_countLabel.text = underAttackPoint.ToString();
				_rateLabel.text = string.Empty;
			}
		}
	}
}
