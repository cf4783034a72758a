/*
 * UI direction settings set in the inspector: HP gauge delay and time, top UI tween and wait
 * times, result screen stone and point animation timing, and the portrait color used on death.
 */
using UnityEngine;

namespace Creatures {
	public class DirectionUIValue : MonoBehaviour
	{
		public float _hpGaugeDelay = 0.15f;
		public float _hpGaugeTime = 0.25f;
		public float _setTopUITweenTime = 0.5f;
		public float _showTopUIWaitTime = 2f;

		//Result Value
		public float _resultStoneMoveTime = 1.0f;
		public float _resultStoneMoveDelay = 0.15f;
		public float _changePortraitEffectTime = 1f;
		public float _resultPointAnimationTime = 1.0f;

		public Color _portraitDieColor = Color.white;
	}
}
