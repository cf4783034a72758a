/*
 * Loads league daily-reward rows from a tab-separated table into a dictionary keyed by row number.
 * It then overwrites each row's name with text from a per-language file, chosen by the current
 * language of the StringTableLoader singleton. ReloadStringSheet runs once from the constructor.
 * GetData, GetSheet and GetName call it again whenever the stored language differs from the
 * current one, so those three return names in the current language. The other getters read fields
 * that never change after loading.
 */
using UnityEngine;
using System.Collections.Generic;
using Creatures;

namespace Creatures
{
	/*===============================================================
	* Summery : Basic Data
	===============================================================*/
	public class TableLeagueDailyRewardData
	{
		protected	int						_no;
		protected	string					_name;
		protected	PvpRewardFunction		_questFunction;
		protected	int						_functionValue;
		protected	ItemType				_rewardType;
		protected	int						_rewardAmount;
		protected	int						_linkedQuestFunction;

		/// <summary>
		/// Needs at least seven tab-split fields. Columns 2 and 4 are cast to their enums without
		/// range checks. Non-integer text in any numeric column throws FormatException.
		/// </summary>
		public TableLeagueDailyRewardData(string[] splitData)
		{
			_no								= System.Convert.ToInt32(splitData[0]);
			_name							= splitData[1];
			_questFunction					= (PvpRewardFunction)System.Convert.ToInt32(splitData[2]);
			_functionValue					= System.Convert.ToInt32(splitData[3]);
			_rewardType						= (ItemType)System.Convert.ToInt32(splitData[4]);
			_rewardAmount					= System.Convert.ToInt32(splitData[5]);
			_linkedQuestFunction				= System.Convert.ToInt32(splitData[6]);
		}


		public int								no
		{
			get { return _no; }
		}
		
		public string							name
		{
			get { return _name; }
		}
		
		public PvpRewardFunction				questFunction
		{
			get { return _questFunction; }
		}
		
		public int								functionValue
		{
			get { return _functionValue; }
		}
		
		public ItemType							rewardType
		{
			get { return _rewardType; }
		}
		
		public int								rewardAmount
		{
			get { return _rewardAmount; }
		}
		
		public int								linkedQuestFunction
		{
			get { return _linkedQuestFunction; }
		}


		/// <summary>
		/// Uses only the first string after the number column, replacing the name taken from column
		/// 1 of the base table. An empty list throws ArgumentOutOfRangeException.
		/// </summary>
		public void ChangeLocalizeData(List<string> localizeString)
		{
			_name							= localizeString[0];
		}
	}

	/*===============================================================
	* Summery : Direct access static class
	===============================================================*/
	class TableLeagueDailyReward : GSingleton<TableLeagueDailyReward>
	{
		private			Language										_localize;
		
		// Basic data table
		private	Dictionary<int, List<string>>							_stringSheet	= new Dictionary<int, List<string>>();
		/// <summary>
		/// Keyed by column 0 of the base table, so the rows of each language file must use the same
		/// numbers.
		/// </summary>
		private	Dictionary<int, TableLeagueDailyRewardData>		_sheet		= new Dictionary<int, TableLeagueDailyRewardData>();

		public Language localize
        {
			get { return _localize; }
		}


		/*===============================================================
		* Summery : Constructor
		===============================================================*/
    	public TableLeagueDailyReward()
    	{
			// Uses the same line format as the other table loaders: the header line is skipped,
			// '\r' is trimmed, and rows with one or fewer fields are skipped.
			TextAsset text = (TextAsset)ResourceLoader.LoadResource("TableData/410_LeagueDailyReward", typeof(TextAsset));
				
			string[] lines 			= text.text.Split('\n');
			for (int i=1 ; i<lines.Length; ++i)
			{
				string[] strings	= lines[i].Split('\r');
				string[] splitData 	= strings[0].Split('\t');
				if (1 >= splitData.Length) 
					continue;
				
				TableLeagueDailyRewardData data = new TableLeagueDailyRewardData(splitData);
				// A repeated row number makes Dictionary.Add throw ArgumentException.
				_sheet.Add(data.no, data);
			}

			// Default localize string
			ReloadStringSheet(GSingleton<StringTableLoader>.instance.curLanguage);
		}


		/*===============================================================
		* Summery : Get table data
		===============================================================*/
		public static int GetTableCount()
		{
			return instance._sheet.Count;
		}
		
		
		/*===============================================================
		* Summery : Get table data struct
		===============================================================*/
		public static TableLeagueDailyRewardData GetData(int tableNo)
		{
			// Checking before every lookup keeps names in step when the language changes at
			// runtime. ReloadStringSheet also returns early when the language matches, so this
			// check only saves the call.
			if (instance.localize != GSingleton<StringTableLoader>.instance.curLanguage)
				instance.ReloadStringSheet( GSingleton<StringTableLoader>.instance.curLanguage );

			return instance._sheet[tableNo];
		}


		/*===============================================================
		* Summery : Get table data struct
		===============================================================*/
		public static Dictionary<int, TableLeagueDailyRewardData> GetSheet()
		{
			if (instance.localize != GSingleton<StringTableLoader>.instance.curLanguage)
				instance.ReloadStringSheet( GSingleton<StringTableLoader>.instance.curLanguage );
			
			return instance._sheet;
		}
		
		
		/*===============================================================
		* Summery : Get basic data
		===============================================================*/

		public static int GetNo(int tableNo)
		{
			if (false == instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : " + tableNo);

			return instance._sheet[tableNo].no;
		}


		public static string GetName(int tableNo)
		{
			if (false == instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : " + tableNo);

			// The key check runs before the reload and only logs, so the final indexing still
			// throws for a missing number.
			if (instance.localize != GSingleton<StringTableLoader>.instance.curLanguage)
				instance.ReloadStringSheet( GSingleton<StringTableLoader>.instance.curLanguage );

			return instance._sheet[tableNo].name;
		}


		public static PvpRewardFunction GetQuestFunction(int tableNo)
		{
			if (false == instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : " + tableNo);

			return instance._sheet[tableNo].questFunction;
		}


		public static int GetFunctionValue(int tableNo)
		{
			if (false == instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : " + tableNo);

			return instance._sheet[tableNo].functionValue;
		}

		
		public static ItemType GetRewardType(int tableNo)
		{
			if (false == instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : " + tableNo);

			return instance._sheet[tableNo].rewardType;
		}


		public static int GetRewardAmount(int tableNo)
		{
			if (false == instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : " + tableNo);

			return instance._sheet[tableNo].rewardAmount;
		}
		
		
		public static int GetLinkedQuestFunction(int tableNo)
		{
			if (false == instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : " + tableNo);

			return instance._sheet[tableNo].linkedQuestFunction;
		}


		/*===============================================================
		* Summery : Load language string
		===============================================================*/
		public void ReloadStringSheet(Language nation)
		{
			// With Language.None, every name stays as it was: either the base-table text or the
			// previous language's text.
			if (nation == Language.None) return;
			// _localize is assigned before the file is read, so if reading fails partway, a later
			// call for the same language returns here without retrying.
			if (_localize == nation) return;

			_localize				= nation;

			// Get basic string
			_stringSheet.Clear();
			
			// The file name ends with the enum member's name from ToString, so each Language
			// member passed here needs a matching asset.
			string filePath = "TableDataLocalize/410_LeagueDailyReward_" + nation.ToString();
			TextAsset text = (TextAsset)ResourceLoader.LoadResource(filePath, typeof(TextAsset));
			
			string[] lines 			= text.text.Split('\n');
			for (int i=1 ; i<lines.Length; ++i)
			{
				string[] strings	= lines[i].Split('\r');
				string[] splitData 	= strings[0].Split('\t');
				if (1 >= splitData.Length) 
					continue;
				
				int no						= System.Convert.ToInt32(splitData[0]);
				List<string> data			= new List<string>();
				
				// Columns 1 onward are kept in order, so column 1 becomes index 0, which
				// ChangeLocalizeData uses as the name.
				for (int index=1 ; index<splitData.Length ; ++index)
				{
					data.Add(splitData[index]);
				}
				
				// _stringSheet was cleared above, so Add throws ArgumentException only for a
				// number repeated within this file.
				_stringSheet.Add(no, data);
				
				// A number absent from the base table throws KeyNotFoundException here. Base-table
				// rows absent from this file keep whatever name they already had.
				_sheet[no].ChangeLocalizeData( data );
			}
			
		}

	}

}
