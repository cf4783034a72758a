/*
 * Builds a read-only lookup of league rows from a tab-separated text table. The table is loaded
 * once, when the TableLeague singleton is constructed, and is exposed through static getters that
 * go through that singleton instance. Each data row becomes a TableLeagueData keyed by its number
 * in column 0. Its four season-close reward slots are collapsed into three parallel lists. The
 * getters return either a whole row or one field of it. Every per-field getter logs a missing key
 * before indexing, but the indexing still throws, so callers must pass a number that is present in
 * the table.
 */
using UnityEngine;
using System.Collections.Generic;
using Creatures;

namespace Creatures
{
	/*===============================================================
	* Summery : Basic Data
	===============================================================*/
	public class TableLeagueData
	{
		/// <summary>
		/// Comes from column 0 and is also the dictionary key, so it must be unique across all
		/// rows.
		/// </summary>
		protected	int						_no;
		protected	LeagueType				_iD;
		protected	string					_name;
		protected	int						_tier;
		protected	int						_ladderPointForPromotion;
		protected	int						_promotionLeagueNo;
		protected	int						_ladderPointForRelegation;
		protected	int						_relegationLeagueNo;
		protected	int						_seasonCloseRewardGem;
		protected	int						_bonusRewardCp;
		protected	int						_bonusRewardGold;
		protected	int						_battleFieldSkillLevel;
		/// <summary>
		/// These three lists are filled independently from four (type, number, amount) column
		/// slots. An index refers to the same slot in all three lists only when each slot is either
		/// fully given or fully "-1".
		/// </summary>
		protected	List<ItemType>			_seasonCloseRewardTypeList			= new List<ItemType>();
		protected	List<int>				_seasonCloseRewardNoList			= new List<int>();
		protected	List<int>				_seasonCloseRewardAmountList		= new List<int>();
		protected	string					_iconName;
		protected	string					_iconTierName;
		protected	string					_imgLeagueText;
		protected	string					_smallIconName;
		protected	string					_leagueDescription;

		/// <summary>
		/// Expects at least 29 tab-split fields in fixed column order. Fewer fields throw
		/// IndexOutOfRangeException. Non-integer text in a numeric column makes Convert.ToInt32
		/// throw FormatException. Either failure aborts the whole table load in the TableLeague
		/// constructor.
		/// </summary>
		public TableLeagueData(string[] splitData)
		{
			_no								= System.Convert.ToInt32(splitData[0]);
			// Column 1 is cast to LeagueType without a range check, so an integer with no matching
			// enum member is stored as it is.
			_iD								= (LeagueType)System.Convert.ToInt32(splitData[1]);
			_name							= splitData[2];
			_tier							= System.Convert.ToInt32(splitData[3]);
			_ladderPointForPromotion		= System.Convert.ToInt32(splitData[4]);
			_promotionLeagueNo				= System.Convert.ToInt32(splitData[5]);
			_ladderPointForRelegation		= System.Convert.ToInt32(splitData[6]);
			_relegationLeagueNo				= System.Convert.ToInt32(splitData[7]);
			_seasonCloseRewardGem			= System.Convert.ToInt32(splitData[8]);
			_bonusRewardCp					= System.Convert.ToInt32(splitData[9]);
			_bonusRewardGold				= System.Convert.ToInt32(splitData[10]);
			_battleFieldSkillLevel			= System.Convert.ToInt32(splitData[11]);
			// The slots sit at columns 12-14, 15-17, 18-20 and 21-23, and a cell is skipped only
			// when its text is exactly "-1". For example, cells 12-14 of "3", "-1", "500" add 3 to
			// the type list and 500 to the amount list but nothing to the number list. The numbers
			// of all later slots then sit one index lower than their types and amounts.
			if(splitData[12] != "-1") _seasonCloseRewardTypeList.Add((ItemType)System.Convert.ToInt32(splitData[12]));
			if(splitData[13] != "-1") _seasonCloseRewardNoList.Add(System.Convert.ToInt32(splitData[13]));
			if(splitData[14] != "-1") _seasonCloseRewardAmountList.Add(System.Convert.ToInt32(splitData[14]));
			if(splitData[15] != "-1") _seasonCloseRewardTypeList.Add((ItemType)System.Convert.ToInt32(splitData[15]));
			if(splitData[16] != "-1") _seasonCloseRewardNoList.Add(System.Convert.ToInt32(splitData[16]));
			if(splitData[17] != "-1") _seasonCloseRewardAmountList.Add(System.Convert.ToInt32(splitData[17]));
			if(splitData[18] != "-1") _seasonCloseRewardTypeList.Add((ItemType)System.Convert.ToInt32(splitData[18]));
			if(splitData[19] != "-1") _seasonCloseRewardNoList.Add(System.Convert.ToInt32(splitData[19]));
			if(splitData[20] != "-1") _seasonCloseRewardAmountList.Add(System.Convert.ToInt32(splitData[20]));
			if(splitData[21] != "-1") _seasonCloseRewardTypeList.Add((ItemType)System.Convert.ToInt32(splitData[21]));
			if(splitData[22] != "-1") _seasonCloseRewardNoList.Add(System.Convert.ToInt32(splitData[22]));
			if(splitData[23] != "-1") _seasonCloseRewardAmountList.Add(System.Convert.ToInt32(splitData[23]));
			// The last five columns are kept as raw text. The carriage return that ends a CRLF
			// line has already been removed by the loader.
			_iconName						= splitData[24];
			_iconTierName					= splitData[25];
			_imgLeagueText					= splitData[26];
			_smallIconName					= splitData[27];
			_leagueDescription				= splitData[28];
		}


		public int								no
		{
			get { return _no; }
		}
		
		public LeagueType						iD
		{
			get { return _iD; }
		}

		public string							name
		{
			get { return _name; }
		}

		public int								tier
		{
			get { return _tier; }
		}

		public int								ladderPointForPromotion
		{
			get { return _ladderPointForPromotion; }
		}
		
		public int								promotionLeagueNo
		{
			get { return _promotionLeagueNo; }
		}

		public int								ladderPointForRelegation
		{
			get { return _ladderPointForRelegation; }
		}
		
		public int								relegationLeagueNo
		{
			get { return _relegationLeagueNo; }
		}

		public int								seasonCloseRewardGem
		{
			get { return _seasonCloseRewardGem; }
		}
		
		public int								bonusRewardCp
		{
			get { return _bonusRewardCp; }
		}

		public int								bonusRewardGold
		{
			get { return _bonusRewardGold; }
		}
		
		public int								battleFieldSkillLevel
		{
			get { return _battleFieldSkillLevel; }
		}

		/// <summary>
		/// Returns the stored list itself rather than a copy, so changes made by a caller show up
		/// in every later lookup of this row.
		/// </summary>
		public List<ItemType>					seasonCloseRewardTypeList
		{
			get { return _seasonCloseRewardTypeList; }
		}
		
		public List<int>						seasonCloseRewardNoList
		{
			get { return _seasonCloseRewardNoList; }
		}
		
		public List<int>						seasonCloseRewardAmountList
		{
			get { return _seasonCloseRewardAmountList; }
		}

		public string							iconName
		{
			get { return _iconName; }
		}

		public string							iconTierName
		{
			get { return _iconTierName; }
		}

		public string							imgLeagueText
		{
			get { return _imgLeagueText; }
		}

		public string							smallIconName
		{
			get { return _smallIconName; }
		}
		
		public string							leagueDescription
		{
			get { return _leagueDescription; }
		}

	}

	/*===============================================================
	* Summery : Direct access static class
	===============================================================*/
	class TableLeague : GSingleton<TableLeague>
	{
		private			Language										_localize;
		
		// Basic data table
		private	Dictionary<int, TableLeagueData>	_sheet		= new Dictionary<int, TableLeagueData>();


		/*===============================================================
		* Summery : Constructor
		===============================================================*/
    	public TableLeague()
    	{
			// The asset path is fixed, and text.text is read without a null check, so a text asset
			// must be present at this path.
			TextAsset text = (TextAsset)ResourceLoader.LoadResource("TableData/400_League", typeof(TextAsset));
				
			string[] lines 			= text.text.Split('\n');
			// Starting at index 1 skips the first line, which is treated as a header row.
			for (int i=1 ; i<lines.Length; ++i)
			{
				// Splitting on '\r' and keeping the first piece removes the carriage return from
				// CRLF-terminated lines, so the last column does not end in '\r'.
				string[] strings	= lines[i].Split('\r');
				string[] splitData 	= strings[0].Split('\t');
				// An empty line, such as the one after a final newline, splits into a single empty
				// field and is skipped here rather than failing in the data constructor.
				if (1 >= splitData.Length) 
					continue;
				
				TableLeagueData data = new TableLeagueData(splitData);
				// Dictionary.Add throws ArgumentException on a repeated number, so a duplicate row
				// stops the load instead of overwriting the earlier one.
				_sheet.Add(data.no, data);
			}
		
		}

        public Language                                                 localize
        {
            get { return _localize; }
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
		public static TableLeagueData GetData(int tableNo)
		{										  
			// Unlike the per-field getters, this does no ContainsKey check or logging, so a
			// missing number throws KeyNotFoundException directly.
			return instance._sheet[tableNo];
		}


		/*===============================================================
		* Summery : Get table data struct
		===============================================================*/
		public static Dictionary<int, TableLeagueData> GetSheet()
		{
			// Hands out the live dictionary, so adding or removing entries through it changes the
			// table for every caller.
			return instance._sheet;
		}


		/*===============================================================
		* Summery : Get basic data
		===============================================================*/

		public static int GetNo(int tableNo)
		{
			// The check only logs, and execution continues into the indexer, which throws
			// KeyNotFoundException for the same missing number. Every getter below follows this
			// pattern.
			if (false == instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : " + tableNo);

			return instance._sheet[tableNo].no;
		}


		public static LeagueType GetID(int tableNo)
		{
			if (false == instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : " + tableNo);

			return instance._sheet[tableNo].iD;
		}


		public static string GetName(int tableNo)
		{
			if (false == instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : " + tableNo);

			return instance._sheet[tableNo].name;
		}


		public static int GetTier(int tableNo)
		{
			if (false == instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : " + tableNo);

			return instance._sheet[tableNo].tier;
		}


		public static int GetLadderPointForPromotion(int tableNo)
		{
			if (false == instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : " + tableNo);

			return instance._sheet[tableNo].ladderPointForPromotion;
		}


		public static int GetPromotionLeagueNo(int tableNo)
		{
			if (false == instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : " + tableNo);

			return instance._sheet[tableNo].promotionLeagueNo;
		}


		public static int GetLadderPointForRelegation(int tableNo)
		{
			if (false == instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : " + tableNo);

			return instance._sheet[tableNo].ladderPointForRelegation;
		}


		public static int GetRelegationLeagueNo(int tableNo)
		{
			if (false == instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : " + tableNo);

			return instance._sheet[tableNo].relegationLeagueNo;
		}


		public static int GetSeasonCloseRewardGem(int tableNo)
		{
			if (false == instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : " + tableNo);

			return instance._sheet[tableNo].seasonCloseRewardGem;
		}


		public static int GetBonusRewardCp(int tableNo)
		{
			if (false == instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : " + tableNo);

			return instance._sheet[tableNo].bonusRewardCp;
		}


		public static int GetBonusRewardGold(int tableNo)
		{
			if (false == instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : " + tableNo);

			return instance._sheet[tableNo].bonusRewardGold;
		}


		public static int GetBattleFieldSkillLevel(int tableNo)
		{
			if (false == instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : " + tableNo);

			return instance._sheet[tableNo].battleFieldSkillLevel;
		}


		public static List<ItemType>	GetSeasonCloseRewardTypeList(int tableNo)
		{
			if (false == instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : " + tableNo);

			return instance._sheet[tableNo].seasonCloseRewardTypeList;
		}


		public static ItemType	GetSeasonCloseRewardTypeByOrder(int tableNo, int order)
		{
			if (false == instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : " + tableNo);

			// order is a zero-based index into the filtered type list and is valid from 0 to Count
			// - 1. Count is at most 4, because there are four slots. Any other value throws
			// ArgumentOutOfRangeException.
			return instance._sheet[tableNo].seasonCloseRewardTypeList[order];
		}


		public static List<int>	GetSeasonCloseRewardNoList(int tableNo)
		{
			if (false == instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : " + tableNo);

			return instance._sheet[tableNo].seasonCloseRewardNoList;
		}


		public static int	GetSeasonCloseRewardNoByOrder(int tableNo, int order)
		{
			if (false == instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : " + tableNo);

			// Indexes the number list on its own, so when some cells were "-1" the same order can
			// point at a different slot than it does in the type or amount list.
			return instance._sheet[tableNo].seasonCloseRewardNoList[order];
		}


		public static List<int>	GetSeasonCloseRewardAmountList(int tableNo)
		{
			if (false == instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : " + tableNo);

			return instance._sheet[tableNo].seasonCloseRewardAmountList;
		}


		public static int	GetSeasonCloseRewardAmountByOrder(int tableNo, int order)
		{
			if (false == instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : " + tableNo);

			// Follows the same zero-based rule as the other ByOrder getters, checked against the
			// amount list's own count.
			return instance._sheet[tableNo].seasonCloseRewardAmountList[order];
		}


		public static string GetIconName(int tableNo)
		{
			if (false == instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : " + tableNo);

			return instance._sheet[tableNo].iconName;
		}


		public static string GetIconTierName(int tableNo)
		{
			if (false == instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : " + tableNo);

			return instance._sheet[tableNo].iconTierName;
		}


		public static string GetImgLeagueText(int tableNo)
		{
			if (false == instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : " + tableNo);

			return instance._sheet[tableNo].imgLeagueText;
		}


		public static string GetSmallIconName(int tableNo)
		{
			if (false == instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : " + tableNo);

			return instance._sheet[tableNo].smallIconName;
		}


		public static string GetLeagueDescription(int tableNo)
		{
			if (false == instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : " + tableNo);

			return instance._sheet[tableNo].leagueDescription;
		}

	}

}
