using UnityEngine;

namespace Creatures {
	//보통 공격에 대한 데미지 계산 특수화 클래스.
	public class NormalDamage : CreatureDamageBase {
		/// <summary>
		/// Explicit values: BaseDamage is -1, Pierce is 0, Critical is 1 and Count is 2, so Count
		/// equals the number of entries from Pierce onward.
		/// </summary>
		public enum Order : int {
			BaseDamage = -1,
			  Pierce = 0,
			Critical,
			Count,
		}

		/// <summary>
		/// Shared by every instance. Each constructor that takes an attacker and target takes the
		/// next value as its damage ID, while the copy constructor reuses the original's ID.
		/// </summary>
		static int _ID_Counter = 0;

		int _damageID;
		int _linkedID;
		AttackDir _attackDir = AttackDir.Start;
		CreatureActivatior _pierceTarget;
		bool _isCounter = false;
		bool _isCritical = false;
		bool _isEvasion = false;		
		bool _isPlayerAI = false;

		public int damageID { get { return _damageID; } }
		public int linkedID { get { return _linkedID; } }
		public AttackDir attackDir { get { return _attackDir; } }
		public AttackDir reverseDirection {
			get {
				// Mirrors the direction's integer value around 4, so a value of 1 maps to 7, 3
				// maps to 5, and 4 maps to itself.
				return (AttackDir)(8 - (int)_attackDir);
			}
		}
		public CreatureActivatior pierceTarget { get { return _pierceTarget; } }
		public bool isCounter { get { return _isCounter; } }
		public bool isCritical { get { return _isCritical; } }
		public bool isEvasion { get { return _isEvasion; } }
		public bool isPlayerAI { get { return _isPlayerAI; } }
		public float comboRate { get { return _comboRate; } }
		public float elementalRate { get { return _elementalRate; } }

		public NormalDamage() {}

		public NormalDamage(NormalDamage origin) {
			// The critical flag is copied before BakeDamage runs. With isTest passed as true, no
			// new critical roll is made, so the copy keeps the original's result unless the rule
			// flag forces a critical.
			base.Create(origin.attacker, origin.target);
			this._damageID = origin.damageID;
			this._pierceTarget = origin.pierceTarget;
			this._isCritical = origin.isCritical;
			BakeDamage(origin.attackDir, origin.pierceTarget, origin.isCounter, origin.isEvasion, origin.isPlayerAI, true);			
		}

		//카운터와 피어스 전용 생성자.
		public NormalDamage(CreatureActivatior attacker, CreatureActivatior target, CreatureActivatior pierceTarget, AttackDir direction, bool isCounter, int linkedID) {
			// Create must run before BakeDamage, because BakeDamage reads _attacker and _target.
			this._damageID = _ID_Counter++;
			this._linkedID = linkedID;
			base.Create(attacker, target);
			this._pierceTarget = pierceTarget;
			// A pierce target or the counter flag turns off the random critical roll in
			// BakeDamage.
			BakeDamage(direction, pierceTarget, isCounter, false, false, false);
		}

		//원래 일반적인 공격 데미지 계산용 생성자.
		public NormalDamage(CreatureActivatior attacker, CreatureActivatior target, AttackDir direction, bool isCounter, bool isEvasion, bool isPlayerAI, bool isTest, int linkedID) {
			this._damageID = _ID_Counter++;
			this._linkedID = linkedID;
			base.Create(attacker, target);
			BakeDamage(direction, null, isCounter, isEvasion, isPlayerAI, isTest);
		}

		public override void Dispose() {
			base.Dispose();
			_pierceTarget = null;
		}

		void BakeDamage(AttackDir attackDir, CreatureActivatior pierceTarget, bool isCounter, bool isEvasion, bool isPlayerAI, bool isTest) {
			// With no target nothing is filled in: the direction stays at Start and the rates keep
			// their defaults of 1.
			if(null == _target)
			{
				return;
			}

			_attackDir = attackDir;
			_baseDamage = _attacker.GetCreatureGameData().attack;
			_isCounter = isCounter;
			_isEvasion = isEvasion;
			_isPlayerAI = isPlayerAI;

			//회피이면 다른 계산 아무것도 할 필요가 엄따.
			if(true == isEvasion) {
				// For an evasion, _elementalRate stays at its default of 1 and no critical roll
				// happens.
				return;
			}

			_elementalRate = CreatureDamageBase.GetElementalRate(_attacker.GetCreatureGameData().elemental, _target.GetCreatureGameData().elemental);

			//_isTest true라면 크리치명타율 보지마셈.
			if(false == isTest && false == isCounter && null == pierceTarget) {
				// A roll of 0 never gives a critical. Otherwise the hit is critical when
				// criticalChance is at least the roll; for example, a chance of 2500 with a roll
				// of 1800 is critical.
				int ranTemp = Util.RANDOM.GetRandomInGame(0, 10000);
				if( ranTemp != 0 && _attacker.GetCreatureGameData().criticalChance != 0 && _attacker.GetCreatureGameData().criticalChance >= ranTemp ) {
					_isCritical = true;
				}
			}

			// This rule flag forces a critical regardless of the roll, isTest or the pierce and
			// counter cases, but not on evasion, which returned earlier.
			if(GameHandler.rule._isEnableCriticalDamage) {
				_isCritical = true;
			}
		}

		/// <summary>
		/// Refreshes both combo multipliers from the target's current combo points, so it runs
		/// again on each damage calculation.
		/// </summary>
		public void UpdateCombo()
		{
			int combo = 0;

			//콤보포인트보고 콤보데미지 넣기.
			if(null != target) {
				combo = target.comboPoint;
				// A combo of 0 or 1 leaves _comboRate at whatever it already held, which is 1
				// unless an earlier call raised it.
				if(1 < combo) {
					_comboRate = TableBattleAssist.GetComboRate(combo);
				}
			}

			//콤보카운트데미지
			_comboRateIncrease = 1.0f;
			if( _attacker.GetCreatureskill().activeCombo <= combo ) {
				_comboRateIncrease += _attacker.GetCreatureGameData().buffDataLeader._damageIncreaseCombo;
			}
			if( _attacker.GetCreatureskill().activeComboByGuildAbility <= combo ) {
				_comboRateIncrease += _attacker.GetCreatureGameData().buffDataGuild._damageIncreaseCombo;
			}
		}

		/// <summary>
		/// Order of steps: attack times combo rate, minus defense, times elemental rate and combo
		/// increase, buff reduction, critical, then the race and element abilities. For example,
		/// attack 100 with combo rate 1.2 gives 120. Defense 50 with a pierce baseRatio of 0.4
		/// subtracts 30, leaving 90. An elemental rate of 1.5 gives 135, and a combo increase of
		/// 1.1 gives 148.5.
		/// </summary>
		public int CalcDamageAttack() {
			//회피면 걍 0
			if(true == _isEvasion) {
				return 0;
			}

			float damage = 0f;
			
			UpdateCombo();

			//공격력 가져오기
			damage = _attacker.GetCreatureGameData().attack;
			damage *= _comboRate;

			//방어력 반영
			TableAbilityData data = _attacker.GetCreatureGameData().creaturedata.ability.GetOverlappedAbilityData( AbilityType.Pierce, RaceType.None );
			// An overlapped Pierce ability lets the attacker ignore the baseRatio share of the
			// target's defense.
			if(null != data) {
				damage -= _target.GetCreatureGameData().defense * (1f - data.baseRatio);
			} else {
				damage -= _target.GetCreatureGameData().defense;
			}

			//속성 반영
			damage *= _elementalRate;

			damage *= _comboRateIncrease;

			//버프 감소량 곱해주기
			GameHandler.skillFunc.SKILLDAMAGE_FORMULA_BuffDamageReduce(_target , ref damage);

			//치명타!
			if(_isCritical) {
				// Leader and guild multipliers add onto 1, and the result is raised to the table's
				// default if lower. For example, 0.2 plus 0.1 gives 1.3, which becomes 1.5 if the
				// default is 1.5.
				float criticalRate = 1f + (attacker.GetCreatureGameData().buffDataLeader._resultCriticalDamageMulti + attacker.GetCreatureGameData().buffDataGuild._resultCriticalDamageMulti);
				if(criticalRate < TableInitData.GetDefaultCriticalRate(1)) {
					criticalRate = TableInitData.GetDefaultCriticalRate(1);
				}
				damage *= criticalRate;
			}

			//데미지 증감 어빌리티
			damage = GameHandler.abilityhandler.UseAbility(_attacker, _target, AbilityType.IncreaseDamageByRace, damage);
			damage = GameHandler.abilityhandler.UseAbility(_attacker, _target, AbilityType.IncreaseDamageByElemental, damage);

			//데미지 감소 어빌리티
			damage = GameHandler.abilityhandler.UseAbility(_attacker, _target, AbilityType.ReduceByRace, damage);
			damage = GameHandler.abilityhandler.UseAbility(_attacker, _target, AbilityType.ReduceByElemental, damage);

			//최종 데미지 1 이하면 1
			if(damage <= 0)
			{
				// A result of zero or below becomes 1, so a hit that isn't evaded deals at least
				// 1.
				damage = 1;
			}

			return Mathf.FloorToInt(damage);
		}

		//어빌리티 데미지 계산.
		public int CalcAbilityDamageValue() {
			// Starts from 0, so the DamageValue ability alone supplies the amount. The target's
			// ShieldRatio ability is then applied with no second creature.
			float damage = GameHandler.abilityhandler.UseAbility(_attacker, _target, AbilityType.DamageValue, 0f);
			float damage2 = GameHandler.abilityhandler.UseAbility(_target, null, AbilityType.ShieldRatio, damage);
			return Mathf.FloorToInt( damage2 );
		}

		/// <summary>
		/// Works like CalcDamageAttack, but against _pierceTarget. The attack is scaled by the
		/// Pierce ability value, and there is no combo or critical step.
		/// </summary>
		public int CalcDamagePierce() {
			//관통 타겟이 비었으면 0
			if(null == _pierceTarget) {
				return 0;
			}

			float damage = 0f;

			//관통 어빌리티 검사
			if(false == _attacker.GetCreatureGameData().creaturedata.ability.HasAndEnableAbility(AbilityType.Pierce)) {
				// With a pierce target but no enabled Pierce ability, the result is a flat 1.
				return 1; //없으면 걍 1
			}

			//데미지 계산...
			damage = _attacker.GetCreatureGameData().attack * _attacker.GetCreatureGameData().creaturedata.ability.GetAbilityValue(AbilityType.Pierce, RaceType.None, ElementalType.None);
			
			//방어력 반영
			TableAbilityData data = attacker.GetCreatureGameData().creaturedata.ability.GetOverlappedAbilityData( AbilityType.Pierce, RaceType.None );
			if(null != data) {
				damage -= _pierceTarget.GetCreatureGameData().defense * (1f - data.baseRatio);
			} else {
				damage -= _pierceTarget.GetCreatureGameData().defense;
			}

			//속성 반영
			damage *= CreatureDamageBase.GetElementalRate(_attacker.GetCreatureGameData().elemental, _pierceTarget.GetCreatureGameData().elemental);

			//버프 감소량 곱해주기
			GameHandler.skillFunc.SKILLDAMAGE_FORMULA_BuffDamageReduce(_pierceTarget , ref damage);

			//데미지 증감 어빌리티
			damage = GameHandler.abilityhandler.UseAbility(_attacker, _pierceTarget, AbilityType.IncreaseDamageByRace, damage);
			damage = GameHandler.abilityhandler.UseAbility(_attacker, _pierceTarget, AbilityType.IncreaseDamageByElemental, damage);

			//데미지 감소 어빌리티
			damage = GameHandler.abilityhandler.UseAbility(_attacker, _pierceTarget, AbilityType.ReduceByRace, damage);
			damage = GameHandler.abilityhandler.UseAbility(_attacker, _pierceTarget, AbilityType.ReduceByElemental, damage);

			//최종 데미지 1 이하면 1
			if(damage <= 0)
			{
				damage = 1;
			}

			return Mathf.FloorToInt(damage);
		}

		/// <summary>
		/// Checks the main target's WeakPointPierce ability, not the pierce target's. The result is
		/// 0 when that ability is absent and at least 1 when it is present.
		/// </summary>
		public int CalcDamageWeakPointPierce() {
			int damage = 0;

			//약점 관통 어빌리티 유무 검사
			if(_target.GetCreatureGameData().creaturedata.ability.HasAndEnableAbility(AbilityType.WeakPointPierce)) {
				float dataValue = _target.GetCreatureGameData().creaturedata.ability.GetAbilityValue(AbilityType.WeakPointPierce, RaceType.None, ElementalType.None);
				damage = Mathf.FloorToInt(CalcDamagePierce() * dataValue);

				if(damage <= 0) {
					damage = 1;
				}
			}

			return damage;
		}

		public int CalcDamageCounter() {
			float damage = 0f;
			// Uses the _elementalRate set in BakeDamage. There is no evasion check here, so after
			// an evasion this rate is still 1.
			damage = (_attacker.GetCreatureGameData().attack - _target.GetCreatureGameData().defense) * _elementalRate;
			GameHandler.skillFunc.SKILLDAMAGE_FORMULA_BuffDamageReduce(_target , ref damage);
			// The counter ability's value scales the damage after the buff reduction.
			damage *= _attacker.GetCreatureGameData().creaturedata.ability.GetAbilityValue(AbilityType.Counter, RaceType.None, ElementalType.None);

			//데미지 증감 어빌리티
			damage = GameHandler.abilityhandler.UseAbility(_attacker, _target, AbilityType.IncreaseDamageByRace, damage);
			damage = GameHandler.abilityhandler.UseAbility(_attacker, _target, AbilityType.IncreaseDamageByElemental, damage);

			//데미지 감소 어빌리티
			damage = GameHandler.abilityhandler.UseAbility(_attacker, _target, AbilityType.ReduceByRace, damage);
			damage = GameHandler.abilityhandler.UseAbility(_attacker, _target, AbilityType.ReduceByElemental, damage);

			//최종 데미지 1 이하면 1
			if(damage <= 0)
			{
				damage = 1;
			}

			return Mathf.FloorToInt(damage);
		}

		/// <summary>
		/// Returns 0 when the target lacks WeakPointCounter, unlike ApplyCounterDamageWeakPoint,
		/// which still deals 1 in that case.
		/// </summary>
		public int CalcDamageWeakPointCounter() {
			int damage = 0;

			//약점 카운터 어빌리티 유무 검사
			if(_target.GetCreatureGameData().creaturedata.ability.HasAndEnableAbility(AbilityType.WeakPointCounter)) {
				float dataValue = _target.GetCreatureGameData().creaturedata.ability.GetAbilityValue(AbilityType.WeakPointCounter, RaceType.None, ElementalType.None);
				damage = Mathf.FloorToInt(CalcDamageCounter() * dataValue);

				if(damage <= 0) {
					damage = 1;
				}
			}

			return damage;
		}

		/// <summary>
		/// The damage always goes to _target; the flag only chooses between the HP gauge and HP.
		/// </summary>
		public void ApplyCounterDamage(bool isApplyGaugeHP) {
			int damage = CalcDamageCounter();

			//데미지 적용
			if( isApplyGaugeHP ) {
				_target.DecreaseHPGauge( damage );
			} else {
				_target.DecreaseHP(damage);
			}
		}

		public void ApplyCounterDamageWeakPoint(bool isApplyGaugeHP) {
			int damage = 0;

			//약점 카운터 어빌리티 유무 검사
			if(_target.GetCreatureGameData().creaturedata.ability.HasAndEnableAbility(AbilityType.WeakPointCounter)) {
				float dataValue = _target.GetCreatureGameData().creaturedata.ability.GetAbilityValue(AbilityType.WeakPointCounter, RaceType.None, ElementalType.None);
				damage = Mathf.FloorToInt(CalcDamageCounter() * dataValue);
			}

			//Damage가 0일 경우, 모든 타입의 공격에 대해 1을 가산한다. 이유 : 이글 무적
			if(damage <= 0) {
				damage = 1;
			}

			//데미지 적용
			if( isApplyGaugeHP ) {
				_target.DecreaseHPGauge( damage  );
			} else {
				_target.DecreaseHP ( damage );
			}
		}

		/// <summary>
		/// Only attack times combo rate, with no defense, element, buff, critical or ability steps;
		/// the result is at least 1 unless the hit is evaded.
		/// </summary>
		public int CalcDamageBase() {
			//회피면 걍 0
			if(true == _isEvasion) {
				return 0;
			}

			float damage = 0f;
			
			UpdateCombo();

			//공격력 가져오기
			damage = _attacker.GetCreatureGameData().attack;
			damage *= _comboRate;

			//최종 데미지 1 이하면 1
			if(damage <= 0)
			{
				damage = 1;
			}

			return Mathf.FloorToInt(damage);
		}
	}

	//사용할 곳에 딱 적합한 생명력 계산기.
	public class CreatureDamageBase : System.IDisposable {
		/// <summary>
		/// Both are set only through Create and cleared by Dispose. The derived calculations read
		/// them without null checks, apart from the target check in BakeDamage.
		/// </summary>
		protected CreatureActivatior _attacker;
		protected CreatureActivatior _target;
		protected float _baseDamage;
		/// <summary>
		/// The three rates are multipliers that default to 1, so an unset rate leaves the damage
		/// unchanged.
		/// </summary>
		protected float _comboRate = 1f;
		protected float _elementalRate = 1f;
		protected float _comboRateIncrease = 1f; //콤보 카운트 증가량

		public float baseDamage { get { return _baseDamage; } }
		public CreatureActivatior attacker {
			get {return _attacker;}
		}
		public CreatureActivatior target { get { return _target; } }

		public CreatureDamageBase() {}

		public virtual void Dispose() {
			_attacker = null;
			_target = null;
		}

		/// <summary>
		/// Virtual, so a derived class can add setup, but the derived constructors rely on both
		/// references being set before they compute anything.
		/// </summary>
		protected virtual void Create(CreatureActivatior attacker, CreatureActivatior target) {
			this._attacker = attacker;
			this._target = target;
		}

		/// <summary>
		/// The defender's element picks the table row and the attacker's element, cast to an
		/// integer, picks the entry within it.
		/// </summary>
		public static float GetElementalRate(ElementalType attackerElem, ElementalType defenderElem) {
			switch(defenderElem) {
				case ElementalType.Dark   :	return TableBattleAssist.GetvsDark((int)attackerElem);
				case ElementalType.Fire   :	return TableBattleAssist.GetvsFire((int)attackerElem);
				case ElementalType.Forest :	return TableBattleAssist.GetvsForest((int)attackerElem);
				case ElementalType.Light  :	return TableBattleAssist.GetvsLight((int)attackerElem);
				case ElementalType.Neutral:	return TableBattleAssist.GetvsNeutral((int)attackerElem);
				case ElementalType.Water  :	return TableBattleAssist.GetvsWater((int)attackerElem);
			}
			// Any defender element not listed above gives a neutral rate of 1.
			return 1f;
		}
	}
}
