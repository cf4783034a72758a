/*
 * Effect direction settings set in the inspector: five ability sprites, hit effect and dust
 * timing, arrow animation scale and speed for normal use and per turn, the target arrow color,
 * skill damage timing, and the combo count background scales.
 */
using UnityEngine;
namespace Creatures {
	public class DirectionEffectValue : MonoBehaviour
	{
		public Sprite _ui_ability_s;
		public Sprite _ui_ability_a;
		public Sprite _ui_ability_b;
		public Sprite _ui_ability_c;
		public Sprite _ui_ability_d;

		public float _underAttackEffectDelay = 0.25f;
		public float _dustPlayTime = 0.9f;
		public float _arrowAniScale = 1.3f;
		public float _arrowAniSpeed = 1.3f;
		
		public float _arrowAniScaleByTurn = 1.1f;
		public float _arrowAniSpeedByTurn = 0.2f;
		public Color _arrowTargetColor = new Color(255.0f, 255.0f, 255.0f);

		public float _skillDamageRunTime = 0.1f;
		public float _skillDamageMultiHitDelay = 0.25f; //데미지가 여러번에 걸쳐서 들어갈때의 딜레이값

		//컴보카운트에서 사용될 스케일 수직
		[Tooltip("컴보카운트에서 사용될 스케일 수직")]
		public Vector3 _comboDirectionBgScale01 = new Vector3(1.4f, 1.4f, 1.4f);
		/// <summary>
		/// Second combo background scale, below 1, paired with the larger first scale.
		/// </summary>
		public Vector3 _comboDirectionBgScale02 = new Vector3(0.9f, 0.9f, 0.9f);
	}
}
