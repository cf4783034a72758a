using UnityEngine;

namespace Creatures
{
	/// <summary>
	/// 던전 전투 규칙 설정 (씬의 "-----DungeonRule" 오브젝트, 인스펙터 값).
	/// 테스트 모드가 아니면 테스트용 설정은 꺼진다.
	/// </summary>
	public class DungeonRule : MonoBehaviour
	{
		public bool _isEnableTurnEnergy = true;					//턴마다 스킬 에너지 충전
		public bool _isEnableAttackEnergy = true;				//공격하면 스킬 에너지 충전
		public bool _isEnableUnderAttackEnergy = true;			//공격 받으면 스킬 에너지 충전
		public bool _isEnableSkillUnderAttackEnergy = true;		//스킬에 맞으면 스킬 에너지 충전

		public bool _isEnableSkillAIForSingle = true;			//스토리 던전에서 적이 스킬을 쓴다
		public bool _isEnableFieldSkillForSingle = true;		//스토리 던전에서 필드 스킬을 쓴다

		public bool _isEnableSkillChargingBlueTeam = false;		//블루팀 스킬 에너지 항상 가득
		public bool _isEnableSkillChargingRedTeam = false;		//레드팀 스킬 에너지 항상 가득
		public bool _isEnableNoDamage = false;					//데미지 없음
		public bool _isEnableCriticalDamage = false;			//항상 치명타
		public bool _isEnableTestFieldSkill = false;			//_battleFieldListIndex 의 필드 스킬 사용
		public int _battleFieldListIndex = 1;					//테스트 필드 스킬 목록 (420_BattleFieldList)
		public int _ObjectProbability = 0;						//테스트 소모 오브젝트 생성 확률 (10000 분율)

		private bool _isTestMode = false;

		public bool isTestMode
		{
			get { return _isTestMode; }
			set
			{
				_isTestMode = value;
				Initialize();
			}
		}

		/// <summary>
		/// 테스트 모드가 아니면 테스트용 설정을 끈다.
		/// </summary>
		public void Initialize()
		{
			if (_isTestMode)
				return;

			_isEnableSkillChargingBlueTeam = false;
			_isEnableSkillChargingRedTeam = false;
			_isEnableNoDamage = false;
			_isEnableCriticalDamage = false;
			_isEnableTestFieldSkill = false;
		}
	}
}
