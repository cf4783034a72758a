/*
 * Combat timing settings set in the inspector: the attack lunge distance and times, counterattack
 * timing, delays for changing target or attacker, and the waits before and after AI actions.
 */
using UnityEngine;

namespace Creatures {
	public class DirectionCombatValue : MonoBehaviour
	{
		[Space(10)] 
		public float _fingerDelay = 0.25f;
		public float _attackDistance = 40;
		public float _frontTime = 0.1f;
		public float _backTime = 0.1f;
		public float _couterAttackDelay = 1.0f;
		public float _couterFrontTime = 0.25f;
		
		[Space(10)]
		public float _targetChangeDelay = 0.1f;
		public float _attackerChangeDelay = 0.1f;
		public float _combatAfterDelay = 0.5f;
		public float _areaClearDelay = 0.1f;

		[Space(10)]
		public float _aiPreDelayTime = 0.5f;
		public float _aiPostDelayTime = 0.5f;
	}
}
