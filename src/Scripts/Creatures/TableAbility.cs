using UnityEngine;
using System.Collections.Generic;
using System;

namespace Creatures
{
	// 몬스터/아이템 어빌리티 테이블
	internal class TableAbility : GSingleton<TableAbility>
	{
		private Language _localize;
		private Dictionary<int, List<string>> _stringSheet = new Dictionary<int, List<string>>();
		private Dictionary<int, TableAbilityData> _sheet = new Dictionary<int, TableAbilityData>();

		public Language localize { get { return _localize; } }

		public TableAbility()
		{
			TextAsset textAsset = (TextAsset)ResourceLoader.LoadResource("TableData/121_Ability", typeof(TextAsset));
			string[] lineSplit = textAsset.text.Split('\n');
			for (int i = 1; i < lineSplit.Length; i++)
			{
				string[] line = lineSplit[i].Split('\r');
				string[] splitData = line[0].Split('\t');
				if (splitData.Length <= 1) { continue; }
				TableAbilityData data = new TableAbilityData(splitData);
				_sheet.Add(data.no, data);
			}

			ReloadStringSheet(StringTableLoader.instance.curLanguage);
		}

		static TableAbilityData Row(int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{ Debug.LogError("The key is not valid : " + tableNo); }
			return instance._sheet[tableNo];
		}

		static TableAbilityData LocalizedRow(int tableNo)
		{
			if (!instance._sheet.ContainsKey(tableNo))
			{ Debug.LogError("The key is not valid : " + tableNo); }
			if (instance.localize != StringTableLoader.instance.curLanguage)
			{
				instance.ReloadStringSheet(StringTableLoader.instance.curLanguage);
			}
			return instance._sheet[tableNo];
		}

		public static TableAbilityData GetData(int tableNo) { return LocalizedRow(tableNo); }
		public static int GetID(int tableNo) { return Row(tableNo).iD; }
		public static string GetName(int tableNo) { return LocalizedRow(tableNo).name; }
		public static AbilityType GetAbility(int tableNo) { return Row(tableNo).ability; }
		public static AbilityStatusType GetAbilityStatus(int tableNo) { return Row(tableNo).abilityStatus; }
		public static RaceType GetTargetRace(int tableNo) { return Row(tableNo).targetRace; }
		public static GradeType GetAbilityGradeType(int tableNo) { return Row(tableNo).abilityGradeType; }
		public static int GetNextGradeType(int tableNo) { return Row(tableNo).nextGradeType; }
		public static int GetBaseValue(int tableNo) { return Row(tableNo).baseValue; }
		public static float GetBaseRatio(int tableNo) { return Row(tableNo).baseRatio; }
		public static float GetBaseMulti(int tableNo) { return Row(tableNo).baseMulti; }
		public static string GetDescription(int tableNo) { return LocalizedRow(tableNo).description; }
		public static string GetDurationIconName(int tableNo) { return Row(tableNo).durationIconName; }

		public void ReloadStringSheet(Language nation)
		{
			if (nation == Language.None)
			{
				return;
			}

			if (_localize == nation)
			{
				return;
			}

			_localize = nation;
			_stringSheet.Clear();
			TextAsset textAsset = (TextAsset)ResourceLoader.LoadResource("TableDataLocalize/121_Ability_" + nation, typeof(TextAsset));
			string[] lineSplit = textAsset.text.Split('\n');
			for (int i = 1; i < lineSplit.Length; i++)
			{
				string[] line = lineSplit[i].Split('\r');
				string[] splitData = line[0].Split('\t');
				if (splitData.Length <= 1) { continue; }
				int lineNo = Convert.ToInt32(splitData[0]);
				List<string> localData = new List<string>();
				for (int tempIndex = 1; tempIndex < splitData.Length; tempIndex++)
				{
					localData.Add(splitData[tempIndex]);
				}
				_stringSheet.Add(lineNo, localData);
				_sheet[lineNo].ChangeLocalizeData(localData);
			}
		}
	}
}
