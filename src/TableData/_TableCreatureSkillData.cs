using System;
using System.Globalization;

namespace Creatures
{
	/// <summary>
	/// Holds one row of the creature skill table. Values are set once in the constructor and
	/// exposed through get-only properties. Only ChangeLocalizeData changes them afterwards, and
	/// only the name and description.
	/// </summary>
	public class TableCreatureSkillData
	{
		#region Field
		protected int _no;
		protected string _iD;
		protected string _name;

		protected SkillCasterType _caster;
		protected SkillPrimaryType _primaryType;
		protected SkillSecondaryType _secondaryType;
		protected ElementalType _elemental;

		protected int _range;															// Range
		protected int _maxEnergy;														// Max Energy
		protected int _maxEnergyStackCount;												// Max Energy Stack Count
		protected int _maxSkillLevel;													// Max Level
		protected int _duration;														// Duration
		protected int _value;
		protected float _multi;
		protected float _ratio;
		protected int _increaseValue;
		protected float _increaseMulti;
		protected float _increaseRatio;
		protected int _upgradeValue;													// Upgrade Value
		protected float _upgradeMulti;													// Upgrade Multi
		protected float _upgradeRatio;													// Upgrade Ratio
		protected int _chainedSkillNo;													// Chained Skill Num
		protected int _chainSkillActiveProb;											// Chain Skill Active Probability
		protected int _duelSkillEffNo;													// Duel Skill Effect Num
		protected int _skillActivePoint;												// Skill Active Point
		protected int _skillRunCount;													// Skill Roop Count
		protected int _multiHitCount;													// Multi Hit Count
		protected ActiveType _activePoint;												// Active Point
		protected RaceType _targetRace;													// Target Race
		protected ElementalType _targetElemental;										// Target Elemental
		protected CreatureStatType _targetClass;										// Target Class
		protected int _activeCombo;														// Active Combo
		protected int _interval;														// Interval
		protected float _targetHpRatioAbove;											// Target In HP Ratio Above Area
		protected float _targetHpRatioBelow;											// Targer In HP Ratio Below Area
		protected GradeType _creatureAbilityGrade;										// Creature Ability Grade
		protected string _description;													// Description

		protected string _castingEffect;												// Casting Effect
		protected EffectTargetType _activeEffectTarget;									// Active Effect Target
		protected EffectActionType _activeEffectAction;									// Active Effect Action Type
		protected float _activeEffectTime;												// Active Effect Time
		protected float _activeEffectDestroyTime;										// Active Effect Destroy Time
		protected EffectSprayType _activeEffectSpray;									// Active Effect Spray Type
		protected string _activeEffect;													// Active Effect

		protected EffectTargetType _afterEffectTarget;									// After Effect Target
		protected float _afterEffectTime;												// After Effect Time
		protected float _afterEffectDestroyTime;										// After Effect Destroy Time
		protected string _afterEffect;													// After Effect

		protected string _durationEffect;												// Duration Effect

		protected string _preturnEffect;												// Preturn Effect

		protected string _durationIconName;												// Dutarion Icon Name

		protected float _addEffectTime;													// Additional Effect Time
		protected string _addEffectName;												// Additional Effect Name

		protected string _deactiveEffect;												// Deactive Effect

		protected string _sound;														// Skill Effect Sound
		#endregion

		/// <summary>
		/// Reads one split table row by fixed column position, so the row needs at least 55 entries
		/// (indices 0 to 54) or an IndexOutOfRangeException is thrown. Inserting or removing a
		/// column in the table shifts every later index here. Columns past index 54 are ignored.
		/// </summary>
		public TableCreatureSkillData(string[] splitData)
		{
			// Integer columns parse with the current culture. A non-numeric cell throws
			// FormatException, a value outside the int range throws OverflowException, and a null
			// cell gives 0.
			_no = Convert.ToInt32(splitData[0]);											// No
			_iD = splitData[1];																// Id
			_name = splitData[2];															// Name

			// Casting an int to an enum does not check it against the defined members. A number
			// with no matching member is stored as it is and reaches callers through the property
			// unchanged.
			_caster = (SkillCasterType)Convert.ToInt32(splitData[3]);						// Caster
			_primaryType= (SkillPrimaryType)Convert.ToInt32(splitData[4]);					// Primary Type
			_secondaryType = (SkillSecondaryType)Convert.ToInt32(splitData[5]);				// Secondary Type
			_elemental = (ElementalType)Convert.ToInt32(splitData[6]);						// Elemental

			_range = Convert.ToInt32(splitData[7]);											// Range
			_maxEnergy = Convert.ToInt32(splitData[8]);										// Max Energy
			_maxEnergyStackCount = Convert.ToInt32(splitData[9]); 							// Max Energy Stack Count
			_maxSkillLevel = Convert.ToInt32(splitData[10]);								// Max Level
			_duration = Convert.ToInt32(splitData[11]);										// Duration
			_value = Convert.ToInt32(splitData[12]);
			// Float columns parse with the invariant culture, so "0.5" reads as 0.5f even on a
			// machine whose locale uses a comma as the decimal separator. Keep this culture on
			// every Convert.ToSingle call below so all float columns parse the same way on every
			// machine.
			_multi = Convert.ToSingle(splitData[13], CultureInfo.InvariantCulture);
			_ratio = Convert.ToSingle(splitData[14], CultureInfo.InvariantCulture);
			_increaseValue = Convert.ToInt32(splitData[15]);
			_increaseMulti = Convert.ToSingle(splitData[16], CultureInfo.InvariantCulture);
			_increaseRatio = Convert.ToSingle(splitData[17], CultureInfo.InvariantCulture);
			_upgradeValue = Convert.ToInt32(splitData[18]);									// Upgrade Value
			_upgradeMulti = Convert.ToSingle(splitData[19], CultureInfo.InvariantCulture);								// Upgrade Multi
			_upgradeRatio = Convert.ToSingle(splitData[20], CultureInfo.InvariantCulture);								// Upgrade Ratio
			_chainedSkillNo = Convert.ToInt32(splitData[21]);								// Chained Skill Num
			_chainSkillActiveProb = Convert.ToInt32(splitData[22]);							// Chain Skill Active Probability
			_duelSkillEffNo = Convert.ToInt32(splitData[23]);								// Duel Skill Effect Num
			_skillActivePoint = Convert.ToInt32(splitData[24]);								// Skill Active Point
			_skillRunCount = Convert.ToInt32(splitData[25]);								// Skill Roop Count
			_multiHitCount = Convert.ToInt32(splitData[26]);								// Multi Hit Count
			_activePoint = (ActiveType)Convert.ToInt32(splitData[27]);						// Active Point
			_targetRace = (RaceType)Convert.ToInt32(splitData[28]);							// Target Race
			_targetElemental = (ElementalType)Convert.ToInt32(splitData[29]);				// Target Elemental
			_targetClass = (CreatureStatType)Convert.ToInt32(splitData[30]);				// Target Class
			_activeCombo = Convert.ToInt32(splitData[31]);									// ActiveCombo
			_interval = Convert.ToInt32(splitData[32]);										// Interval		
			// The two HP ratio bounds are parsed independently. This constructor does not check
			// that one lies above the other.
			_targetHpRatioAbove = Convert.ToSingle(splitData[33], CultureInfo.InvariantCulture);							// Target In HP Ratio Above Area
			_targetHpRatioBelow = Convert.ToSingle(splitData[34], CultureInfo.InvariantCulture);  						// Targer In HP Ratio Below Area
			_creatureAbilityGrade = (GradeType)Convert.ToInt32(splitData[35]);				// Creature Ability Grade
			// The description is taken from the row as it stands. ChangeLocalizeData may later
			// replace it with localized text.
			_description = splitData[36];													// Description

			// String columns from here on (effects, icon and sound names) are stored exactly as
			// split, with no trimming or lookup.
			_castingEffect = splitData[37];													// Casting Effect
			_activeEffectTarget = (EffectTargetType)Convert.ToInt32(splitData[38]);			// Active Effect Target
			_activeEffectAction = (EffectActionType)Convert.ToInt32(splitData[39]);			// Active Effect Action Type
			_activeEffectTime = Convert.ToSingle(splitData[40], CultureInfo.InvariantCulture);							// Active Effect Time
			_activeEffectDestroyTime = Convert.ToSingle(splitData[41], CultureInfo.InvariantCulture);						// Active Effect Destroy Time
			_activeEffectSpray = (EffectSprayType)Convert.ToInt32(splitData[42]);			// Active Effect Spray Type
			_activeEffect = splitData[43];													// Active Effect
			
			_afterEffectTarget = (EffectTargetType)Convert.ToInt32(splitData[44]);			// After Effect Target
			_afterEffectTime = Convert.ToSingle(splitData[45], CultureInfo.InvariantCulture);								// After Effect Time
			_afterEffectDestroyTime = Convert.ToSingle(splitData[46], CultureInfo.InvariantCulture);						// After Effect Destroy Time
			_afterEffect = splitData[47];													// After Effect

			_durationEffect = splitData[48];												// Duration Effect

			_preturnEffect = splitData[49];													// Preturn Effect

			_durationIconName = splitData[50];												// Dutarion Icon Name
			
			_addEffectTime = Convert.ToSingle(splitData[51], CultureInfo.InvariantCulture);								// Additional Effect Time
			_addEffectName = splitData[52];													// Additional Effect Name
			
			_deactiveEffect = splitData[53];												// Deactive Effect

			// Index 54 is the last column read. It sets the minimum row length of 55.
			_sound = splitData[54];															// Skill Effect Sound		
		}


		#region Property
		public int no
		{
			get{ return _no; }
		}
		public string iD
		{	
			get { return _iD; }
		}
		public string name
		{
			get{ return _name; }
		}

		public SkillCasterType caster
		{
			get{ return _caster; }
		}
		public SkillPrimaryType primaryType
		{
			get{ return _primaryType; }
		}
		public SkillSecondaryType secondaryType
		{
			get{ return _secondaryType; }
		}
		public ElementalType elemental
		{
			get{ return _elemental; }
		}
		public int range
		{
			get{ return _range; }
		}
		public int maxEnergy
		{
			get{ return _maxEnergy; }
		}
		public int maxEnergyStackCount
		{
			get{ return _maxEnergyStackCount; }
		}
		public int maxSkillLevel
		{
			get{ return _maxSkillLevel; }
		}
		public int duration
		{
			get{ return _duration; }
		}
		public int value
		{
			get{ return _value; }
		}
		public float multi
		{
			get{ return _multi; }
		}
		public float ratio
		{
			get{ return _ratio; }
		}
		public int increaseValue
		{
			get{ return _increaseValue; }
		}
		public float increaseMulti
		{
			get{ return _increaseMulti; }
		}
		public float increaseRatio
		{
			get{ return _increaseRatio; }
		}
		public int upgradeValue
		{
			get{ return _upgradeValue; }
		}
		public float upgradeMulti
		{
			get{ return _upgradeMulti; }
		}
		public float upgradeRatio
		{
			get{ return _upgradeRatio; }
		}
		public int chainedSkillNo
		{
			get{ return _chainedSkillNo; }
		}
		public int chainSkillActiveProb
		{
			get{ return _chainSkillActiveProb; }
		}
		public int duelSkillEffNo
		{
			get{ return _duelSkillEffNo; }
		}
		public int skillActivePoint
		{
			get{ return _skillActivePoint; }
		}
		public int skillRunCount
		{
			get{ return _skillRunCount; }
		}
		public int multiHitCount
		{
			get{ return _multiHitCount; }
		}
		public ActiveType activePoint
		{
			get{ return _activePoint; }
		}
		public RaceType targetRace
		{
			get{ return _targetRace; }
		}
		public ElementalType targetElemental
		{
			get{ return _targetElemental; }
		}
		public CreatureStatType targetClass
		{
			get{ return _targetClass; }
		}
		public int activeCombo
		{
			get{ return _activeCombo; }
		}
		public int interval
		{
			get{ return _interval; }
		}
		public float targetHpRatioAbove
		{
			get{ return _targetHpRatioAbove; }
		}
		public float targetHpRatioBelow
		{
			get{ return _targetHpRatioBelow; }
		}
		public GradeType creatureAbilityGrade
		{
			get{ return _creatureAbilityGrade; }
		}
		public string description
		{
			get{ return _description; }
		}

		public string castingEffect
		{
			get{ return _castingEffect; }
		}
		public EffectTargetType activeEffectTarget
		{
			get{ return _activeEffectTarget; }
		}
		public EffectActionType activeEffectAction
		{
			get{ return _activeEffectAction; }
		}
		public float activeEffectTime
		{
			get{ return _activeEffectTime; }
		}
		public float activeEffectDestroyTime
		{
			get{ return _activeEffectDestroyTime; }
		}
		public EffectSprayType activeEffectSpray
		{
			get{ return _activeEffectSpray; }
		}
		public string activeEffect
		{
			get{ return _activeEffect; }
		}

		public EffectTargetType afterEffectTarget
		{
			get{ return _afterEffectTarget; }
		}
		public float afterEffectTime
		{
			get{ return _afterEffectTime; }
		}
		public float afterEffectDestroyTime
		{
			get{ return _afterEffectDestroyTime; }
		}
		public string afterEffect
		{
			get{ return _afterEffect; }
		}

		public string durationEffect
		{
			get{ return _durationEffect; }
		}

		public string preturnEffect
		{
			get{ return _preturnEffect; }
		}

		public string durationIconName
		{
			get{ return _durationIconName; }
		}

		public float addEffectTime
		{
			get{ return _addEffectTime; }
		}
		public string addEffectName
		{
			get{ return _addEffectName; }
		}		
				
		public string deactiveEffect
		{
			get{ return _deactiveEffect; }
		}

		public string sound
		{
			get{ return _sound; }
		}
		#endregion Property

		#region Creature Table Data Change Locailize Data
		/// <summary>
		/// Replaces only the name and description with localized text. Index 0 must hold the name
		/// and index 1 the description, so the list needs at least two entries. Other entries are
		/// ignored, and iD, no and every effect or sound string keep their table values.
		/// </summary>
		public void ChangeLocalizeData(System.Collections.Generic.List<string> localizeString)
		{
			_name  		= localizeString[0];
			_description = localizeString[1];
		}
		#endregion
	}
}
