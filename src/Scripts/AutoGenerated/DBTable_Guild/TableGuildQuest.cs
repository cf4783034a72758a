/*
 * Loads the guild quest table from a tab-separated resource, then overlays localized name and
 * description text from a per-language resource chosen by StringTableLoader's current language.
 * The constructor fills _sheet first and only then calls ReloadStringSheet, because the reload
 * writes into the existing row objects. GetData, GetSheet, GetName and GetDescription reload when
 * the loaded language differs from the current one, so a language switch takes effect on the next
 * such call. The other getters read whatever text is loaded.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Creatures
{
	internal class TableGuildQuest :  GSingleton<TableGuildQuest>
	{
		Language								_localize;
		/// <summary>
		/// Holds the raw localized fields per row number for the language in _localize; each reload
		/// clears and rebuilds it.
		/// </summary>
		Dictionary<int, List<string>>			_stringSheet = new Dictionary<int, List<string>>();
		Dictionary<int, TableGuildQuestData> _sheet = new Dictionary<int, TableGuildQuestData>();

		public TableGuildQuest()
		{
			var resource = (TextAsset)ResourceLoader.LoadResource("TableData/196_GuildQuest", typeof(TextAsset));
			string[] splitRow = resource.text.Split(new char[] {'\n'});
			for (int rowIndex = 1; rowIndex < splitRow.Length; ++rowIndex) {
				string[] splitColumn = splitRow[rowIndex].Split(new char[] {'\r'});
				string[] splitData = splitColumn[0].Split(new char[] {'\t'});
				if (splitData.Length <= 1)
					continue;

				var data = new TableGuildQuestData(splitData);
				_sheet.Add(data.no, data);
			}

			// This call must come after the loop, because ReloadStringSheet indexes _sheet by each
			// localized row's key.
			ReloadStringSheet(GSingleton<StringTableLoader>.instance.curLanguage);
		}

		public Language localize{ get { return _localize; } }


		public static int GetTableCount()
		{
			return GSingleton<TableGuildQuest>.instance._sheet.Count;
		}

		public static TableGuildQuestData GetData(int tableNo)
		{
			if (GSingleton<TableGuildQuest>.instance.localize != GSingleton<StringTableLoader>.instance.curLanguage)
				GSingleton<TableGuildQuest>.instance.ReloadStringSheet(GSingleton<StringTableLoader>.instance.curLanguage);

			return GSingleton<TableGuildQuest>.instance._sheet[tableNo];
		}

		public static Dictionary<int, TableGuildQuestData> GetSheet()
		{
			// Callers get the live dictionary, whose row objects have their name and description
			// rewritten by later reloads.
			if (GSingleton<TableGuildQuest>.instance.localize != GSingleton<StringTableLoader>.instance.curLanguage)
				GSingleton<TableGuildQuest>.instance.ReloadStringSheet(GSingleton<StringTableLoader>.instance.curLanguage);

			return GSingleton<TableGuildQuest>.instance._sheet;
		}

		public static int GetNo(int tableNo)
		{ 
			if (GSingleton<TableGuildQuest>.instance._sheet.ContainsKey(tableNo) == false)
				Debug.LogError("The key is not valid : " + tableNo);

			return GSingleton<TableGuildQuest>.instance._sheet[tableNo].no; 
		}

		public static string GetName(int tableNo)
		{ 
			if (GSingleton<TableGuildQuest>.instance._sheet.ContainsKey(tableNo) == false)
				Debug.LogError("The key is not valid : " + tableNo);

			// The key check above runs first, so an unknown key is logged before any reload, and
			// the indexer still throws for it.
			if (GSingleton<TableGuildQuest>.instance.localize != GSingleton<StringTableLoader>.instance.curLanguage)
				GSingleton<TableGuildQuest>.instance.ReloadStringSheet(GSingleton<StringTableLoader>.instance.curLanguage);

			return GSingleton<TableGuildQuest>.instance._sheet[tableNo].name; 
		}

		public static int GetTier(int tableNo)
		{ 
			if (GSingleton<TableGuildQuest>.instance._sheet.ContainsKey(tableNo) == false)
				Debug.LogError("The key is not valid : " + tableNo);

			return GSingleton<TableGuildQuest>.instance._sheet[tableNo].tier; 
		}

		public static GuildQuestFunction GetQuestFunction(int tableNo)
		{ 
			if (GSingleton<TableGuildQuest>.instance._sheet.ContainsKey(tableNo) == false)
				Debug.LogError("The key is not valid : " + tableNo);

			return GSingleton<TableGuildQuest>.instance._sheet[tableNo].questFunction; 
		}

		public static int GetLinkedGuildQuestNo(int tableNo)
		{ 
			if (GSingleton<TableGuildQuest>.instance._sheet.ContainsKey(tableNo) == false)
				Debug.LogError("The key is not valid : " + tableNo);

			return GSingleton<TableGuildQuest>.instance._sheet[tableNo].linkedGuildQuestNo; 
		}

		public static int GetFunctionValue(int tableNo)
		{ 
			if (GSingleton<TableGuildQuest>.instance._sheet.ContainsKey(tableNo) == false)
				Debug.LogError("The key is not valid : " + tableNo);

			return GSingleton<TableGuildQuest>.instance._sheet[tableNo].functionValue; 
		}

		public static ItemType GetGuildRewardType(int tableNo)
		{ 
			if (GSingleton<TableGuildQuest>.instance._sheet.ContainsKey(tableNo) == false)
				Debug.LogError("The key is not valid : " + tableNo);

			return GSingleton<TableGuildQuest>.instance._sheet[tableNo].guildRewardType; 
		}

		public static int GetRewardNo(int tableNo)
		{ 
			if (GSingleton<TableGuildQuest>.instance._sheet.ContainsKey(tableNo) == false)
				Debug.LogError("The key is not valid : " + tableNo);

			return GSingleton<TableGuildQuest>.instance._sheet[tableNo].rewardNo; 
		}

		public static int GetRewardAmount(int tableNo)
		{ 
			if (GSingleton<TableGuildQuest>.instance._sheet.ContainsKey(tableNo) == false)
				Debug.LogError("The key is not valid : " + tableNo);

			return GSingleton<TableGuildQuest>.instance._sheet[tableNo].rewardAmount; 
		}

		public static int GetGuildExpValue(int tableNo)
		{ 
			if (GSingleton<TableGuildQuest>.instance._sheet.ContainsKey(tableNo) == false)
				Debug.LogError("The key is not valid : " + tableNo);

			return GSingleton<TableGuildQuest>.instance._sheet[tableNo].guildExpValue; 
		}

		public static string GetDescription(int tableNo)
		{ 
			if (GSingleton<TableGuildQuest>.instance._sheet.ContainsKey(tableNo) == false)
				Debug.LogError("The key is not valid : " + tableNo);

			if (GSingleton<TableGuildQuest>.instance.localize != GSingleton<StringTableLoader>.instance.curLanguage)
				GSingleton<TableGuildQuest>.instance.ReloadStringSheet(GSingleton<StringTableLoader>.instance.curLanguage);

			return GSingleton<TableGuildQuest>.instance._sheet[tableNo].description; 
		}

		public static ContentsType GetContentsView(int tableNo)
		{ 
			if (GSingleton<TableGuildQuest>.instance._sheet.ContainsKey(tableNo) == false)
				Debug.LogError("The key is not valid : " + tableNo);

			return GSingleton<TableGuildQuest>.instance._sheet[tableNo].contentsView; 
		}

		public void ReloadStringSheet(Language nation)
		{
			// For Language.fr nothing is loaded and _localize keeps its value, so rows keep the
			// text from the previous language or from the base table.
			if (nation == Language.fr)
				return;
			// _localize starts at the enum's default value. If the current language equals that
			// default at construction, no localize file is read and the base-table text stays.
			if (_localize == nation)
				return;

			// Recording the language here is what stops later getter calls from reloading the same
			// language.
			_localize = nation;
			_stringSheet.Clear();

			// The enum member name is appended to form the resource path, so each loaded Language
			// value needs its own localize file.
			string fileName = "TableDataLocalize/196_GuildQuest_" + nation.ToString();
			var resource = (TextAsset)ResourceLoader.LoadResource(fileName, typeof(TextAsset));

			string[] splitRow = resource.text.Split(new char[] {'\n'});
			for (int rowIndex = 1; rowIndex < splitRow.Length; ++rowIndex) {
				string[] splitColumn = splitRow[rowIndex].Split(new char[] {'\r'});
				string[] splitData = splitColumn[0].Split(new char[] {'\t'});
				if (splitData.Length <= 1)
					continue;

				// The first field must parse as an integer and match a row number already in
				// _sheet.
				int key = System.Convert.ToInt32(splitData[0]);

				List<string> value = new List<string>();
				// Copies every field after the key, so value[0] and value[1] become the localized
				// name and description.
				for ( int i = 1; i < splitData.Length; i++ )
					value.Add ( splitData[i] );
				// A row number repeated within the localize file throws ArgumentException here.
				_stringSheet.Add(key, value);

				// Throws KeyNotFoundException if the localize file lists a number absent from the
				// base table; a row with only two fields throws inside ChangeLocalizeData.
				_sheet[key].ChangeLocalizeData(value);
			}
		}
	}
}
