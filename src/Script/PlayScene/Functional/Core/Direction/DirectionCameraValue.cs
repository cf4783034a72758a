/*
 * Camera direction settings set in the inspector: shake strength and duration for attacks,
 * criticals, range skills and the big boss appearance, plus zoom rates, zoom times and the
 * orthographic size.
 */
using UnityEngine;

namespace Creatures {
	public class DirectionCameraValue : MonoBehaviour
	{
		[Space(10)]
		public float _shakeValueForAttack = 10;
		public float _shakeForCritical = 20;
		public float _shakeForRangeSkill = 15;
		public float _shakeForBigBossAppear = 15;

		[Space(10)] 
		public float _shakeTimeForAttack = 0.15f;
		public float _shakeTimeForCritical = 0.25f;
		public float _shakeTimeForRangeSkill = 3.5f;
		public float _shakeTimeForBigBossAppear = 0.5f;

		[Space(10)] 
		public float _zoomRate = 0.9f;
		public float _zoomRateBigBoss = 0.95f;
		public float _zoomInTime = 0.05f;
		public float _zoomOutTime = 0.2f;

		public float _zoomRate02 = 0.7f;
		
		[Space(10)]
		public float _cameraOrthoSize = 440f;
	}
}
