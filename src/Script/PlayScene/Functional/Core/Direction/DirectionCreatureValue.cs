/*
 * Creature direction settings set in the inspector: the default and gray sprite shaders, hit
 * shake, appear and die times, stone drop motion, big boss appearance and death slow-motion,
 * selection heights, and bubble text durations.
 */
using UnityEngine;
namespace Creatures {
	public class DirectionCreatureValue : MonoBehaviour
	{
		[Space(10)] 
		public Shader _spriteDefaultShader;
		public Shader _grayColorShader;
		
		[Space(10)]
		[Tooltip("크리처가 피격시 흔들리는 시간설정")]
		public float _shakeTime = 0.2f;
		[Tooltip("크리처가 피격시 흔들리는 x축 범위설정")]
		public float _shakeRangeX = 10.0f;
		[Tooltip("거대보스가 광포화될 때 컬러가 깜박이는 속도가중치 설정")]
		public int _bigBossFlickeringSpeedWeight = 10;

		[Space(10)]	
		public float _appearTime = 0.5f;
		public float _appearAlphaTime = 0.5f;
		public float _stoneAppearDelay = 0.4f;
		public float _stoneAppearTime = 0.3f;
		public float _stoneDestroyDelay = 2.0f;

		public float _dieStep01Time = 0.7f;
		public float _dieStep02Time = 2.5f;
		
		public float _dieStoneExplosionEffectTime = 0.5f;
		public float _dieStoneDisappearAlphaTime = 0.5f;
		
		[Space(10)] 
		public float _dieEffectDestroyTime = 1f;
		public float _dieProcessTime = 0.5f;
		public float _reviveProcessTime = 1.25f;

		[Space(10)]	
		public float _stoneAnimationTime = 0.6f;
		public float _stoneMoveTime = 0.3f;

		/// <summary>
		/// A fixed position vector that stones move toward over _stoneMoveTime.
		/// </summary>
		public Vector3 _stoneMoveTarget = new Vector3(-35, 380, 0);
		public float _dropProcessScaleTime = 0.3f;
		
		[Space(10)]	 
		public float _bigBossAppearTime = 1f;
		public float _bigBossAppearDlay = 1f;

		/// <summary>
		/// A time-scale factor below 1 slows play for the big boss death; 0.4 runs it at 40 percent
		/// speed.
		/// </summary>
		public float _bigBossDieTimeScale = 0.4f;
		public float _bigBossDieSlowTime = 5f;
		
		/// <summary>
		/// Doubles x and y and leaves z at 1.
		/// </summary>
		public Vector3 _bigBossScale = new Vector3(2, 2, 1);
		
		[Space(10)] 
		public float _nextAreaEnemyAppearDelay = 0.3f;
		
		public float _selectHeight = 40;
		public float _creatureFootHeight = 15;

		[Space(10)]
		public float _bubbleTextTime = 1f;
		public float _bublbeTextTimeAbility = 1.5f;
	}
}
