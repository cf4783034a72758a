/*
 * Skill direction settings set in the inspector: run times and delays for active, wide-area, buff
 * and charging skills, and range display times. It also holds field skill damage delay, ability
 * casting, revive, cut-in and knockback timing, the field skill tile mark color, and skill amount
 * thresholds.
 */
using UnityEngine;

namespace Creatures {
	public class DirectionSkillValue : MonoBehaviour
	{
		[Space(10)] 
		public float _activeSkillRunTime = 1.5f;
		public float _activeSkillRunDelay = 0.125f;
		
		/// <summary>
		/// The wide-area run time is three times the normal active skill run time of 1.5.
		/// </summary>
		public float _activeSkillWideAreaRunTime = 4.5f;
		
		[Space(10)]	
		public float _buffSkillRunTime = 0.5f;
		public float _buffSkillRunDelay = 0.1f;

		[Space(10)] 
		public float _recoverHpTime = 0.5f;//게이지 회복시킬 시간
		
		[Space(10)]	
		public float _chargingSkillRunTime = 1f;

		[Space(10)]	
		public float _showSkillRangeTime = 0.5f;
		[Space(10)]
		public float _showFieldSkillRangeTime = 1f; 
		public float _fieldSkillDamageDealy = 0.5f;             // 필드 스킬 덱덱거리는 시간
		public float _abilityCastingTime = 1f;

		public float _reviveDelay = 0.25f;
		
		[Space(10)]	
		public float _skillCutInTime = 1f;
		public float _skillCutInPlayTime = 1.6f;
		public float _skillSerialDelay = 0.15f;

		[Space(10)]
		public float _knockbackTime = 0.25f;
		public float _knockbackWaitTime = 3f;

		//필드스킬에의해 타일색상변경될때
		public Color _fieldSkillMarkColor = new Color(1.0f, 0f, 0f, 0f);

		public float _skillAmountMin = 0.22f; // 5타일스킬 의뢰 기준치
		public float _skillAmountMax = 0.84f; // 전체타일 강화스킬 기준치
	}
}
