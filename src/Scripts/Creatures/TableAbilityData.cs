using System;
using System.Collections.Generic;

namespace Creatures
{
	// 어빌리티 테이블 (TableData/121_Ability) 한 줄
	public class TableAbilityData
	{
		#region Field
		protected int _no;
		protected int _iD;						// 어빌리티 종류 (등급만 다른 어빌리티는 같은 ID)
		protected string _name;
		protected AbilityType _ability;
		protected AbilityStatusType _abilityStatus;
		protected RaceType _targetRace;
		protected ElementalType _targetElemental;
		protected GradeType _abilityGradeType;
		protected int _nextGradeType;			// 다음 등급 어빌리티 번호 (없으면 -1)
		protected int _baseValue;
		protected float _baseRatio;
		protected float _baseMulti;
		protected string _description;			// {0} baseValue, {1} baseMulti, {2} baseRatio * 100
		protected string _durationIconName;
		protected string _activeEffect;
		#endregion

		public TableAbilityData(string[] splitData)
		{
			_no = Convert.ToInt32(splitData[0]);
			_iD = Convert.ToInt32(splitData[1]);
			_name = splitData[2];
			_ability = (AbilityType)Convert.ToInt32(splitData[3]);
			_abilityStatus = (AbilityStatusType)Convert.ToInt32(splitData[4]);
			_targetRace = (RaceType)Convert.ToInt32(splitData[5]);
			_targetElemental = (ElementalType)Convert.ToInt32(splitData[6]);
			_abilityGradeType = (GradeType)Convert.ToInt32(splitData[7]);
			_nextGradeType = Convert.ToInt32(splitData[8]);
			_baseValue = Convert.ToInt32(splitData[9]);
			_baseRatio = Convert.ToSingle(splitData[10], System.Globalization.CultureInfo.InvariantCulture);
			_baseMulti = Convert.ToSingle(splitData[11], System.Globalization.CultureInfo.InvariantCulture);
			_description = splitData[12];
			_durationIconName = splitData[13];
			_activeEffect = splitData[14];
		}

		#region Property
		public int no { get { return _no; } }
		public int iD { get { return _iD; } }
		public string name { get { return _name; } }
		public AbilityType ability { get { return _ability; } }
		public AbilityStatusType abilityStatus { get { return _abilityStatus; } }
		public RaceType targetRace { get { return _targetRace; } }
		public ElementalType targetElemental { get { return _targetElemental; } }
		public GradeType abilityGradeType { get { return _abilityGradeType; } }
		public int nextGradeType { get { return _nextGradeType; } }
		public int baseValue { get { return _baseValue; } }
		public float baseRatio { get { return _baseRatio; } }
		public float baseMulti { get { return _baseMulti; } }
		public string description { get { return _description; } }
		public string durationIconName { get { return _durationIconName; } }
		public string activeEffect { get { return _activeEffect; } }
		#endregion

		public void ChangeLocalizeData(List<string> localizeString)
		{
			_name = localizeString[0];
			_description = localizeString[1];
		}
	}
}
