/*
 * Loads the guild assist ability table and overlays each row's name and description with text from
 * a per-language file. The constructor parses the base table first, then calls ReloadStringSheet,
 * which looks rows up by number and calls ChangeLocalizeData on them. Getters for the whole sheet,
 * a row, the name or the description check StringTableLoader's current language and reload on a
 * change; numeric getters skip that check since reloading only replaces text.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Creatures {
	/// <summary>
	/// One row parsed from seven fields; name and description start as base-table text and are
	/// replaced by ChangeLocalizeData.
	/// </summary>
	public class TableGuildAssistAbilityData
	{
		protected int				_no;
		protected string			_name;
		protected SubAbilityType	_skillSecondaryType;
		protected int				_maxSkillLevel;
		protected int				_ratio;
		protected int				_increaseRatio;
		protected string			_description;


		public TableGuildAssistAbilityData(string[] splitData)
		{

			_no = System.Convert.ToInt32(splitData[0]);
			_name = splitData[1];
			_skillSecondaryType = (SubAbilityType)System.Convert.ToInt32(splitData[2]);
			_maxSkillLevel = System.Convert.ToInt32(splitData[3]);
			_ratio = System.Convert.ToInt32(splitData[4]);
			_increaseRatio = System.Convert.ToInt32(splitData[5]);
			_description = splitData[6];
		}

		public int no { get{return _no;} }
		public string name { get{return _name;} }
		public SubAbilityType skillSecondaryType { get{return _skillSecondaryType;} }
		public int maxSkillLevel { get{return _maxSkillLevel;} }
		public int ratio { get{return _ratio;} }
		public int increaseRatio { get{return _increaseRatio;} }
		public string description { get{return _description;} }

		/// <summary>
		/// Takes the localized cells after the row number: index 0 becomes the name and index 1 the
		/// description, e.g. a row "5\tA\tB" yields A and B; a list shorter than two throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		public void ChangeLocalizeData(List<string> localizeString)
		{

			_name = localizeString[0];
			_description = localizeString[1];
		}

	}

#region TableGuildAssistAbility Table
	internal class TableGuildAssistAbility : GSingleton<TableGuildAssistAbility>
	{
		private Language					_localize;
		/// <summary>
		/// Localized cells per row number, cleared and refilled by each reload.
		/// </summary>
		private Dictionary<int, List<string>>		_stringSheet = new Dictionary<int, List<string>>();
		private	Dictionary<int, TableGuildAssistAbilityData>	_sheet = new Dictionary<int, TableGuildAssistAbilityData>();

		// Constructor
		public TableGuildAssistAbility()
		{
			string fileName = string.Format("TableData/341_GuildAssistAbility");

			TextAsset textAsset = (TextAsset)ResourceLoader.LoadResource(fileName, typeof(TextAsset));

			// Skips the header at index 0, drops a trailing '\r', and ignores rows with at most
			// one field.
			string[] tableList = textAsset.text.Split( '\n' );

			for( int i = 1; i < tableList.Length; ++i )
			{
				string[] lineSplit = tableList[i].Split( '\r' );
				string[] noSplits = lineSplit[0].Split('\t');

				//빈 라인은 넘어간다.
				if (noSplits.Length <= 1) {
					continue;
				}

				TableGuildAssistAbilityData data = new TableGuildAssistAbilityData(noSplits);
				// A repeated row number throws ArgumentException here.
				_sheet.Add(data.no, data);
			}

			// Must follow the parsing loop, because the reload writes into _sheet entries by
			// number.
			ReloadStringSheet(StringTableLoader.instance.curLanguage);
		}

		public Language					localize		{   get { return _localize; }		}
		// GetSheet
		public static int GetTableCount()
		{
			return instance._sheet.Count;
		}

		public static TableGuildAssistAbilityData GetData(int tableNo)
		{
			if (instance.localize != StringTableLoader.instance.curLanguage) {
				instance.ReloadStringSheet(StringTableLoader.instance.curLanguage);
			}

			return instance._sheet[tableNo];
		}

		public static Dictionary<int, TableGuildAssistAbilityData> GetSheet()
		{
			if (instance.localize != StringTableLoader.instance.curLanguage) {
				instance.ReloadStringSheet(StringTableLoader.instance.curLanguage);
			}

			return instance._sheet;
		}

		public static int GetNo(int tableNo)
		{
			if(!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}

			return instance._sheet[tableNo].no;
		}

		public static string GetName(int tableNo)
		{
			if(!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}

			// The reload comes after the key check but before the read, so a language switch since
			// the last call shows in the returned text.
			if (instance.localize != StringTableLoader.instance.curLanguage) {
				instance.ReloadStringSheet(StringTableLoader.instance.curLanguage);
			}

			return instance._sheet[tableNo].name;
		}

		public static SubAbilityType GetSkillSecondaryType(int tableNo)
		{
			if(!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}

			return instance._sheet[tableNo].skillSecondaryType;
		}

		public static int GetMaxSkillLevel(int tableNo)
		{
			if(!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}

			return instance._sheet[tableNo].maxSkillLevel;
		}

		public static int GetRatio(int tableNo)
		{
			if(!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}

			return instance._sheet[tableNo].ratio;
		}

		public static int GetIncreaseRatio(int tableNo)
		{
			if(!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}

			return instance._sheet[tableNo].increaseRatio;
		}

		public static string GetDescription(int tableNo)
		{
			if(!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}

			if (instance.localize != StringTableLoader.instance.curLanguage) {
				instance.ReloadStringSheet(StringTableLoader.instance.curLanguage);
			}

			return instance._sheet[tableNo].description;
		}


		public void	ReloadStringSheet(Language nation)
		{
			// Language.NONE leaves the current text in place.
			if (nation == Language.NONE)
				return;

			if (_localize == nation)
				return;

			// Assigned before the file is read, so another call for the same language returns at
			// the check above.
			_localize = nation;

			// Initialize
			_stringSheet.Clear();

			// Load Localize Table
			string fileName = "TableDataLocalize/341_GuildAssistAbility_"+nation.ToString();

			// The file name ends with the enum member's name, so each Language value needs its own
			// resource.
			TextAsset textAsset = (TextAsset)ResourceLoader.LoadResource(fileName, typeof(TextAsset));

			string[] tableList = textAsset.text.Split( '\n' );
			//리스트의 길이가 무조건 1 이상이어서 1번(엑셀에서는 2)째 부터 읽는다.
			for( int i = 1; i < tableList.Length; ++i )
			{
				string[] lineSplit = tableList[i].Split( '\r' );
				string[] tabSplits = lineSplit[0].Split('\t');

				//빈 라인은 넘어간다.
				if (tabSplits.Length <= 1) {
					continue;
				}

				int no = System.Convert.ToInt32(tabSplits[0]);

				List<string> data = new List<string>();								

				for(int j=1; j<tabSplits.Length;++j)
					data.Add(tabSplits[j]);

				// A duplicate number in the localized file makes Add throw; a number missing from
				// the base table makes _sheet[no] throw KeyNotFoundException.
				_stringSheet.Add(no, data);

				//실제 테이블에 덮어씌운다.
				_sheet[no].ChangeLocalizeData(data);
			}
		}

	}
#endregion
}
