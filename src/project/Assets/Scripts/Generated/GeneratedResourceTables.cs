/*
 * Loads four tab-separated text tables from resources and keeps each one in a singleton class, in
 * a dictionary keyed by the row's first column, with static getters on top. Each table constructor
 * reads its TextAsset, skips the header line, strips carriage returns, splits on tabs, and hands
 * the fields to a row class that parses the columns. Optional columns holding "-1" are left out,
 * so the list properties hold only the filled slots, in column order. Only the ruby king rank
 * reward table has localized text: after loading, it overwrites each row's description from a
 * per-language file, and reloads whenever the current language changes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;
using Debug = UnityEngine.Debug;
using Random = UnityEngine.Random;

namespace Creatures
{
#region TableRewardList
	// 500_RewardList
	public class TableRewardListData
	{
		/// <summary>
		/// Row key: the first column, used by the owning table as the dictionary key, so it must be
		/// unique within the file.
		/// </summary>
		protected int _no;
		/// <summary>
		/// Reward types from columns 1, 3, 5, 7 and 9, with "-1" slots left out, so the list holds
		/// zero to five entries.
		/// </summary>
		protected List<ItemType> _rewardTypeList = new List<ItemType>();
		/// <summary>
		/// Reward amounts from columns 2, 4, 6, 8 and 10; filtered independently of the type list,
		/// so index N pairs with the type at index N only while each type/amount pair is filled or
		/// empty together.
		/// </summary>
		protected List<int> _rewardAmountList = new List<int>();

		/// <summary>
		/// Needs at least 11 fields, or indexing throws IndexOutOfRangeException; a non-numeric
		/// field such as an empty string makes Convert.ToInt32 throw FormatException. Example:
		/// "7\t3\t100\t5\t-1\t-1\t-1\t-1\t-1\t-1\t-1" gives no 7, types [3, 5] and amounts [100].
		/// </summary>
		public TableRewardListData( string[] splitData )
		{
			_no = System.Convert.ToInt32( splitData[ 0 ] );
			// Only the exact string "-1" is skipped; " -1" or "-1.0" go on to Convert.ToInt32,
			// which parses the first and throws on the second.
			if (splitData[1] != "-1")	//Empty data for '-1'.
			{
				// An int cast to an enum is not range checked, so numbers with no matching
				// ItemType member are kept as they are.
				_rewardTypeList.Add((ItemType)System.Convert.ToInt32( splitData[ 1 ] ));
			}
			if (splitData[2] != "-1")	//Empty data for '-1'.
			{
				_rewardAmountList.Add(System.Convert.ToInt32( splitData[ 2 ] ));
			}
			if (splitData[3] != "-1")	//Empty data for '-1'.
			{
				_rewardTypeList.Add((ItemType)System.Convert.ToInt32( splitData[ 3 ] ));
			}
			if (splitData[4] != "-1")	//Empty data for '-1'.
			{
				_rewardAmountList.Add(System.Convert.ToInt32( splitData[ 4 ] ));
			}
			if (splitData[5] != "-1")	//Empty data for '-1'.
			{
				_rewardTypeList.Add((ItemType)System.Convert.ToInt32( splitData[ 5 ] ));
			}
			if (splitData[6] != "-1")	//Empty data for '-1'.
			{
				_rewardAmountList.Add(System.Convert.ToInt32( splitData[ 6 ] ));
			}
			if (splitData[7] != "-1")	//Empty data for '-1'.
			{
				_rewardTypeList.Add((ItemType)System.Convert.ToInt32( splitData[ 7 ] ));
			}
			if (splitData[8] != "-1")	//Empty data for '-1'.
			{
				_rewardAmountList.Add(System.Convert.ToInt32( splitData[ 8 ] ));
			}
			if (splitData[9] != "-1")	//Empty data for '-1'.
			{
				_rewardTypeList.Add((ItemType)System.Convert.ToInt32( splitData[ 9 ] ));
			}
			if (splitData[10] != "-1")	//Empty data for '-1'.
			{
				_rewardAmountList.Add(System.Convert.ToInt32( splitData[ 10 ] ));
			}
		}
		// Variables for accessing table columns
		public int no { get { return _no; } }
		/// <summary>
		/// Returns the row's own list, not a copy, so a caller that adds or removes entries changes
		/// the loaded table for every later reader.
		/// </summary>
		public List<ItemType> rewardTypeList { get { return _rewardTypeList; } }
		public List<int> rewardAmountList { get { return _rewardAmountList; } }
	}
	
	/// <summary>
	/// Singleton holding the 500_RewardList rows; the data file is read once, in the constructor,
	/// and later calls read only the dictionary.
	/// </summary>
	class TableRewardList : GSingleton<TableRewardList>
	{
		/// <summary>
		/// Nothing in this class assigns it after construction, so localize always reports the
		/// default Language value.
		/// </summary>
		Language _localize = new Language();
		/// <summary>
		/// Row no to parsed row, filled once by the constructor.
		/// </summary>
		Dictionary<int, TableRewardListData> _sheet 	= new Dictionary<int, TableRewardListData>();

		public Language localize { get { return _localize; } }

		public TableRewardList()
		{
			// Load the data file, when the instance is created.
			var textFile = (TextAsset)ResourceLoader.LoadResource("TableData/500_RewardList", typeof(TextAsset));
			// Splitting on '\n' leaves a trailing '\r' on each line when the file uses CRLF
			// endings; the next step removes it.
			string[] lines = textFile.text.Split('\n');
			// Starts at 1 so the first line, the column header, is never parsed as data.
			for( int i=1; i<lines.Length; ++i )
			{
				// Keeps the text before the first '\r', which drops the CRLF remainder and
				// anything after a stray carriage return.
				string[] lineSplitData = lines[i].Split('\r');
				string[] splitData = lineSplitData[0].Split('\t');
				// A blank line, including the empty string after a final newline, splits to a
				// single field and is skipped here instead of failing in the row constructor.
				if( splitData.Length <= 1 )
				{
					continue;
				}
				TableRewardListData item = new TableRewardListData( splitData );
				// Dictionary.Add throws ArgumentException on a repeated no, so one duplicate key
				// in the file stops the whole table from loading.
				_sheet.Add( item.no, item );
			}
		}

		public static int GetTableCount() 
		{
			// Counts the parsed rows; the header and skipped blank lines are not included.
			return instance._sheet.Count; 
		}

		/// <summary>
		/// Unlike the column getters it logs nothing; a missing key throws KeyNotFoundException
		/// straight away.
		/// </summary>
		public static TableRewardListData GetData( int tableNo )
		{
			return instance._sheet[tableNo];
		}

		public static Dictionary<int, TableRewardListData> GetSheet()
		{
			// Returns the live dictionary, so adding or removing through it changes what every
			// other getter sees.
			return instance._sheet;
		}

		public static int GetNo(int tableNo)
		{
			// A missing key is logged first and the indexer below still runs, so the caller gets
			// the log line followed by a KeyNotFoundException.
			if( false == instance._sheet.ContainsKey(tableNo) ){ Debug.LogError("The key is not valid : " + tableNo); }
			return instance._sheet[tableNo].no;
		}

		public static List<ItemType> GetRewardTypeList(int tableNo)
		{
			if( false == instance._sheet.ContainsKey(tableNo) ){ Debug.LogError("The key is not valid : " + tableNo); }
			return instance._sheet[tableNo].rewardTypeList;
		}

		/// <summary>
		/// order is a zero-based index into the filtered list, not a column number; with types [3,
		/// 5], order 1 returns 5, and order 2 throws ArgumentOutOfRangeException.
		/// </summary>
		public static ItemType GetRewardTypeByOrder(int tableNo, int order)
		{
			if( false == instance._sheet.ContainsKey(tableNo) ){ Debug.LogError("The key is not valid : " + tableNo); }
			return instance._sheet[tableNo].rewardTypeList[order];
		}		

		public static List<int> GetRewardAmountList(int tableNo)
		{
			if( false == instance._sheet.ContainsKey(tableNo) ){ Debug.LogError("The key is not valid : " + tableNo); }
			return instance._sheet[tableNo].rewardAmountList;
		}

		/// <summary>
		/// Indexes the amount list on its own; since the two lists are filtered separately, the
		/// same order can point at different pairs in each list.
		/// </summary>
		public static int GetRewardAmountByOrder(int tableNo, int order)
		{
			if( false == instance._sheet.ContainsKey(tableNo) ){ Debug.LogError("The key is not valid : " + tableNo); }
			return instance._sheet[tableNo].rewardAmountList[order];
		}		
	}
#endregion
#region TableRubyKingRankReward
	// 519_RubyKingRankReward
	public class TableRubyKingRankRewardData
	{
		protected int _no;
		protected string _description;
		/// <summary>
		/// Column 2, cast from int to RakingType with no range check.
		/// </summary>
		protected RakingType _rankingType;
		protected int _rankValue;
		/// <summary>
		/// Column 4, the only fractional column in the file's tables.
		/// </summary>
		protected float _rubyBackRate;
		protected int _linkReward;

		public TableRubyKingRankRewardData( string[] splitData )
		{
			_no = System.Convert.ToInt32( splitData[ 0 ] );
			_description = splitData[ 1 ];
			_rankingType = (RakingType)System.Convert.ToInt32( splitData[ 2 ] );
			_rankValue = System.Convert.ToInt32( splitData[ 3 ] );
			// InvariantCulture makes "0.5" parse with '.' as the decimal point whatever the
			// device's locale; the int columns use Convert.ToInt32 without a culture argument.
			_rubyBackRate = System.Convert.ToSingle( splitData[ 4 ], System.Globalization.CultureInfo.InvariantCulture );
			_linkReward = System.Convert.ToInt32( splitData[ 5 ] );
		}
		// Variables for accessing table columns
		public int no { get { return _no; } }
		public string description { get { return _description; } }
		public RakingType rankingType { get { return _rankingType; } }
		public int rankValue { get { return _rankValue; } }
		public float rubyBackRate { get { return _rubyBackRate; } }
		public int linkReward { get { return _linkReward; } }

		/// <summary>
		/// Only the first localized column is used; the list always has at least one element,
		/// because ReloadStringSheet skips lines with one field or fewer.
		/// </summary>
		public void ChangeLocalizeData(List<string> localizeString)
		{
			_description = localizeString[0];
		}
	}
	
	class TableRubyKingRankReward : GSingleton<TableRubyKingRankReward>
	{
		Language _localize = new Language();
		/// <summary>
		/// Row no to localized columns from the last loaded language file; cleared and refilled on
		/// each reload.
		/// </summary>
		Dictionary<int, List<string>> _stringSheet = new Dictionary<int, List<string>>();
		Dictionary<int, TableRubyKingRankRewardData> _sheet 	= new Dictionary<int, TableRubyKingRankRewardData>();

		public Language localize { get { return _localize; } }

		public TableRubyKingRankReward()
		{
			// Load the data file, when the instance is created.
			var textFile = (TextAsset)ResourceLoader.LoadResource("TableData/519_RubyKingRankReward", typeof(TextAsset));
			string[] lines = textFile.text.Split('\n');
			for( int i=1; i<lines.Length; ++i )
			{
				string[] lineSplitData = lines[i].Split('\r');
				string[] splitData = lineSplitData[0].Split('\t');
				if( splitData.Length <= 1 )
				{
					continue;
				}
				TableRubyKingRankRewardData item = new TableRubyKingRankRewardData( splitData );
				_sheet.Add( item.no, item );
			}
			// Runs after every row is in _sheet, because the reload looks each localized key up in
			// _sheet and throws KeyNotFoundException for a row that is not there.
			ReloadStringSheet( StringTableLoader.instance.curLanguage );
		}

		public static int GetTableCount() 
		{
			return instance._sheet.Count; 
		}

		public static TableRubyKingRankRewardData GetData( int tableNo )
		{
			// The language check comes before the lookup, so the returned row already carries text
			// in the current language.
			if( instance.localize != StringTableLoader.instance.curLanguage ){ instance.ReloadStringSheet( StringTableLoader.instance.curLanguage ); }
			return instance._sheet[tableNo];
		}

		public static Dictionary<int, TableRubyKingRankRewardData> GetSheet()
		{
			if( instance.localize != StringTableLoader.instance.curLanguage ){ instance.ReloadStringSheet( StringTableLoader.instance.curLanguage ); }
			return instance._sheet;
		}


		public static int GetNo(int tableNo)
		{
			// No language check here or in the other numeric getters, since only the description
			// column is localized.
			if( false == instance._sheet.ContainsKey(tableNo) ){ Debug.LogError("The key is not valid : " + tableNo); }
			return instance._sheet[tableNo].no;
		}

		public static string GetDescription(int tableNo)
		{
			if( false == instance._sheet.ContainsKey(tableNo) ){ Debug.LogError("The key is not valid : " + tableNo); }
			// The key check runs before the reload, so a missing key is logged even if the reload
			// then fails first.
			if( instance.localize != StringTableLoader.instance.curLanguage ){ instance.ReloadStringSheet( StringTableLoader.instance.curLanguage ); }
			return instance._sheet[tableNo].description;
		}

		public static RakingType GetRankingType(int tableNo)
		{
			if( false == instance._sheet.ContainsKey(tableNo) ){ Debug.LogError("The key is not valid : " + tableNo); }
			return instance._sheet[tableNo].rankingType;
		}

		public static int GetRankValue(int tableNo)
		{
			if( false == instance._sheet.ContainsKey(tableNo) ){ Debug.LogError("The key is not valid : " + tableNo); }
			return instance._sheet[tableNo].rankValue;
		}

		public static float GetRubyBackRate(int tableNo)
		{
			if( false == instance._sheet.ContainsKey(tableNo) ){ Debug.LogError("The key is not valid : " + tableNo); }
			return instance._sheet[tableNo].rubyBackRate;
		}

		public static int GetLinkReward(int tableNo)
		{
			if( false == instance._sheet.ContainsKey(tableNo) ){ Debug.LogError("The key is not valid : " + tableNo); }
			return instance._sheet[tableNo].linkReward;
		}
		

		/// <summary>
		/// Replaces each row's description with text from
		/// "TableDataLocalize/519_RubyKingRankReward_" plus the language name; the file follows the
		/// same line and tab layout as the main table.
		/// </summary>
		public void ReloadStringSheet( Language nation )
		{
			// UNKNOWN never triggers a load, so the descriptions keep whatever text they last had.
			if( nation == Language.UNKNOWN ) return;
			// Calling again with the loaded language does nothing, which lets the getters call
			// this on every access cheaply.
			if( _localize == nation ) return;
			
			_localize = nation;

			// Clearing before the loop keeps keys from the previous language from colliding with
			// the new file's keys in the Add below.
			_stringSheet.Clear();

			// The Language value's ToString() text becomes the file suffix, so the resource names
			// must match the enum member names exactly.
			var textFile = (TextAsset)ResourceLoader.LoadResource("TableDataLocalize/519_RubyKingRankReward_"+nation.ToString(), typeof(TextAsset));
			string[] lines = textFile.text.Split('\n');
			for( int i=1; i<lines.Length; ++i )
			{
				string[] lineSplitData = lines[i].Split('\r');
				string[] splitData = lineSplitData[0].Split('\t');
				if( splitData.Length <= 1 )
				{
					continue;
				}
				// Column 0 must be a row no that already exists in _sheet.
				int key = System.Convert.ToInt32( splitData[0] );
				var list = new List<string>();
				// Copies every column after the key, so a line "3\tFirst place" gives the list
				// ["First place"].
				for( int j=1; j<splitData.Length; ++j )
				{
					list.Add(splitData[j]);
				}
				// A repeated key in the localized file makes Add throw ArgumentException partway
				// through, leaving only earlier lines applied.
				_stringSheet.Add( key, list );
				// The row's description is overwritten in place, so rows the file does not mention
				// keep their text from the previous language or the base table.
				_sheet[key].ChangeLocalizeData(list);
			}
		}
	}
#endregion
#region TableSelectTicketCreature
	// 541_SelectTicketCreature
	public class TableSelectTicketCreatureData
	{
		protected int _no;
		/// <summary>
		/// Item numbers from columns 1 through 50, with "-1" slots left out; order follows column
		/// order.
		/// </summary>
		protected List<int> _getItemNoList = new List<int>();

		/// <summary>
		/// Needs at least 51 fields, or indexing throws IndexOutOfRangeException. Example:
		/// "4\t10\t11\t-1…" with the rest "-1" gives no 4 and list [10, 11].
		/// </summary>
		public TableSelectTicketCreatureData( string[] splitData )
		{
			_no = System.Convert.ToInt32( splitData[ 0 ] );
			// Each of the 50 columns is checked on its own, so a "-1" in the middle does not stop
			// later columns being read.
			if (splitData[1] != "-1")	//Empty data for '-1'.
			{
				_getItemNoList.Add(System.Convert.ToInt32( splitData[ 1 ] ));
			}
			if (splitData[2] != "-1")	//Empty data for '-1'.
			{
				_getItemNoList.Add(System.Convert.ToInt32( splitData[ 2 ] ));
			}
			if (splitData[3] != "-1")	//Empty data for '-1'.
			{
				_getItemNoList.Add(System.Convert.ToInt32( splitData[ 3 ] ));
			}
			if (splitData[4] != "-1")	//Empty data for '-1'.
			{
				_getItemNoList.Add(System.Convert.ToInt32( splitData[ 4 ] ));
			}
			if (splitData[5] != "-1")	//Empty data for '-1'.
			{
				_getItemNoList.Add(System.Convert.ToInt32( splitData[ 5 ] ));
			}
			if (splitData[6] != "-1")	//Empty data for '-1'.
			{
				_getItemNoList.Add(System.Convert.ToInt32( splitData[ 6 ] ));
			}
			if (splitData[7] != "-1")	//Empty data for '-1'.
			{
				_getItemNoList.Add(System.Convert.ToInt32( splitData[ 7 ] ));
			}
			if (splitData[8] != "-1")	//Empty data for '-1'.
			{
				_getItemNoList.Add(System.Convert.ToInt32( splitData[ 8 ] ));
			}
			if (splitData[9] != "-1")	//Empty data for '-1'.
			{
				_getItemNoList.Add(System.Convert.ToInt32( splitData[ 9 ] ));
			}
			if (splitData[10] != "-1")	//Empty data for '-1'.
			{
				_getItemNoList.Add(System.Convert.ToInt32( splitData[ 10 ] ));
			}
			if (splitData[11] != "-1")	//Empty data for '-1'.
			{
				_getItemNoList.Add(System.Convert.ToInt32( splitData[ 11 ] ));
			}
			if (splitData[12] != "-1")	//Empty data for '-1'.
			{
				_getItemNoList.Add(System.Convert.ToInt32( splitData[ 12 ] ));
			}
			if (splitData[13] != "-1")	//Empty data for '-1'.
			{
				_getItemNoList.Add(System.Convert.ToInt32( splitData[ 13 ] ));
			}
			if (splitData[14] != "-1")	//Empty data for '-1'.
			{
				_getItemNoList.Add(System.Convert.ToInt32( splitData[ 14 ] ));
			}
			if (splitData[15] != "-1")	//Empty data for '-1'.
			{
				_getItemNoList.Add(System.Convert.ToInt32( splitData[ 15 ] ));
			}
			if (splitData[16] != "-1")	//Empty data for '-1'.
			{
				_getItemNoList.Add(System.Convert.ToInt32( splitData[ 16 ] ));
			}
			if (splitData[17] != "-1")	//Empty data for '-1'.
			{
				_getItemNoList.Add(System.Convert.ToInt32( splitData[ 17 ] ));
			}
			if (splitData[18] != "-1")	//Empty data for '-1'.
			{
				_getItemNoList.Add(System.Convert.ToInt32( splitData[ 18 ] ));
			}
			if (splitData[19] != "-1")	//Empty data for '-1'.
			{
				_getItemNoList.Add(System.Convert.ToInt32( splitData[ 19 ] ));
			}
			if (splitData[20] != "-1")	//Empty data for '-1'.
			{
				_getItemNoList.Add(System.Convert.ToInt32( splitData[ 20 ] ));
			}
			if (splitData[21] != "-1")	//Empty data for '-1'.
			{
				_getItemNoList.Add(System.Convert.ToInt32( splitData[ 21 ] ));
			}
			if (splitData[22] != "-1")	//Empty data for '-1'.
			{
				_getItemNoList.Add(System.Convert.ToInt32( splitData[ 22 ] ));
			}
			if (splitData[23] != "-1")	//Empty data for '-1'.
			{
				_getItemNoList.Add(System.Convert.ToInt32( splitData[ 23 ] ));
			}
			if (splitData[24] != "-1")	//Empty data for '-1'.
			{
				_getItemNoList.Add(System.Convert.ToInt32( splitData[ 24 ] ));
			}
			if (splitData[25] != "-1")	//Empty data for '-1'.
			{
				_getItemNoList.Add(System.Convert.ToInt32( splitData[ 25 ] ));
			}
			if (splitData[26] != "-1")	//Empty data for '-1'.
			{
				_getItemNoList.Add(System.Convert.ToInt32( splitData[ 26 ] ));
			}
			if (splitData[27] != "-1")	//Empty data for '-1'.
			{
				_getItemNoList.Add(System.Convert.ToInt32( splitData[ 27 ] ));
			}
			if (splitData[28] != "-1")	//Empty data for '-1'.
			{
				_getItemNoList.Add(System.Convert.ToInt32( splitData[ 28 ] ));
			}
			if (splitData[29] != "-1")	//Empty data for '-1'.
			{
				_getItemNoList.Add(System.Convert.ToInt32( splitData[ 29 ] ));
			}
			if (splitData[30] != "-1")	//Empty data for '-1'.
			{
				_getItemNoList.Add(System.Convert.ToInt32( splitData[ 30 ] ));
			}
			if (splitData[31] != "-1")	//Empty data for '-1'.
			{
				_getItemNoList.Add(System.Convert.ToInt32( splitData[ 31 ] ));
			}
			if (splitData[32] != "-1")	//Empty data for '-1'.
			{
				_getItemNoList.Add(System.Convert.ToInt32( splitData[ 32 ] ));
			}
			if (splitData[33] != "-1")	//Empty data for '-1'.
			{
				_getItemNoList.Add(System.Convert.ToInt32( splitData[ 33 ] ));
			}
			if (splitData[34] != "-1")	//Empty data for '-1'.
			{
				_getItemNoList.Add(System.Convert.ToInt32( splitData[ 34 ] ));
			}
			if (splitData[35] != "-1")	//Empty data for '-1'.
			{
				_getItemNoList.Add(System.Convert.ToInt32( splitData[ 35 ] ));
			}
			if (splitData[36] != "-1")	//Empty data for '-1'.
			{
				_getItemNoList.Add(System.Convert.ToInt32( splitData[ 36 ] ));
			}
			if (splitData[37] != "-1")	//Empty data for '-1'.
			{
				_getItemNoList.Add(System.Convert.ToInt32( splitData[ 37 ] ));
			}
			if (splitData[38] != "-1")	//Empty data for '-1'.
			{
				_getItemNoList.Add(System.Convert.ToInt32( splitData[ 38 ] ));
			}
			if (splitData[39] != "-1")	//Empty data for '-1'.
			{
				_getItemNoList.Add(System.Convert.ToInt32( splitData[ 39 ] ));
			}
			if (splitData[40] != "-1")	//Empty data for '-1'.
			{
				_getItemNoList.Add(System.Convert.ToInt32( splitData[ 40 ] ));
			}
			if (splitData[41] != "-1")	//Empty data for '-1'.
			{
				_getItemNoList.Add(System.Convert.ToInt32( splitData[ 41 ] ));
			}
			if (splitData[42] != "-1")	//Empty data for '-1'.
			{
				_getItemNoList.Add(System.Convert.ToInt32( splitData[ 42 ] ));
			}
			if (splitData[43] != "-1")	//Empty data for '-1'.
			{
				_getItemNoList.Add(System.Convert.ToInt32( splitData[ 43 ] ));
			}
			if (splitData[44] != "-1")	//Empty data for '-1'.
			{
				_getItemNoList.Add(System.Convert.ToInt32( splitData[ 44 ] ));
			}
			if (splitData[45] != "-1")	//Empty data for '-1'.
			{
				_getItemNoList.Add(System.Convert.ToInt32( splitData[ 45 ] ));
			}
			if (splitData[46] != "-1")	//Empty data for '-1'.
			{
				_getItemNoList.Add(System.Convert.ToInt32( splitData[ 46 ] ));
			}
			if (splitData[47] != "-1")	//Empty data for '-1'.
			{
				_getItemNoList.Add(System.Convert.ToInt32( splitData[ 47 ] ));
			}
			if (splitData[48] != "-1")	//Empty data for '-1'.
			{
				_getItemNoList.Add(System.Convert.ToInt32( splitData[ 48 ] ));
			}
			if (splitData[49] != "-1")	//Empty data for '-1'.
			{
				_getItemNoList.Add(System.Convert.ToInt32( splitData[ 49 ] ));
			}
			if (splitData[50] != "-1")	//Empty data for '-1'.
			{
				_getItemNoList.Add(System.Convert.ToInt32( splitData[ 50 ] ));
			}
		}
		// Variables for accessing table columns
		public int no { get { return _no; } }
		public List<int> getItemNoList { get { return _getItemNoList; } }
	}
	
	/// <summary>
	/// Singleton holding the 541_SelectTicketCreature rows, loaded once in the constructor with the
	/// same line parsing as the reward table.
	/// </summary>
	class TableSelectTicketCreature : GSingleton<TableSelectTicketCreature>
	{
		Language _localize = new Language();
		Dictionary<int, TableSelectTicketCreatureData> _sheet 	= new Dictionary<int, TableSelectTicketCreatureData>();

		public Language localize { get { return _localize; } }

		public TableSelectTicketCreature()
		{
			// Load the data file, when the instance is created.
			var textFile = (TextAsset)ResourceLoader.LoadResource("TableData/541_SelectTicketCreature", typeof(TextAsset));
			string[] lines = textFile.text.Split('\n');
			for( int i=1; i<lines.Length; ++i )
			{
				string[] lineSplitData = lines[i].Split('\r');
				string[] splitData = lineSplitData[0].Split('\t');
				// Blank and single-field lines are skipped; every other line must have all 51
				// columns.
				if( splitData.Length <= 1 )
				{
					continue;
				}
				TableSelectTicketCreatureData item = new TableSelectTicketCreatureData( splitData );
				_sheet.Add( item.no, item );
			}
		}

		public static int GetTableCount() 
		{
			return instance._sheet.Count; 
		}

		public static TableSelectTicketCreatureData GetData( int tableNo )
		{
			// A missing key throws KeyNotFoundException without a log line.
			return instance._sheet[tableNo];
		}

		public static Dictionary<int, TableSelectTicketCreatureData> GetSheet()
		{
			return instance._sheet;
		}

		public static int GetNo(int tableNo)
		{
			if( false == instance._sheet.ContainsKey(tableNo) ){ Debug.LogError("The key is not valid : " + tableNo); }
			return instance._sheet[tableNo].no;
		}

		public static List<int> GetGetItemNoList(int tableNo)
		{
			if( false == instance._sheet.ContainsKey(tableNo) ){ Debug.LogError("The key is not valid : " + tableNo); }
			return instance._sheet[tableNo].getItemNoList;
		}

		/// <summary>
		/// order indexes the filtered list, so it matches the column number minus one only while no
		/// earlier column held "-1".
		/// </summary>
		public static int GetGetItemNoByOrder(int tableNo, int order)
		{
			if( false == instance._sheet.ContainsKey(tableNo) ){ Debug.LogError("The key is not valid : " + tableNo); }
			return instance._sheet[tableNo].getItemNoList[order];
		}		
	}
#endregion
#region TableSelectTicketItem
	// 542_SelectTicketItem
	public class TableSelectTicketItemData
	{
		protected int _no;
		protected List<int> _getItemNoList = new List<int>();

		/// <summary>
		/// Parses the same 51-column layout as the creature table: the key, then up to 50 item
		/// numbers with "-1" slots left out.
		/// </summary>
		public TableSelectTicketItemData( string[] splitData )
		{
			_no = System.Convert.ToInt32( splitData[ 0 ] );
			if (splitData[1] != "-1")	//Empty data for '-1'.
			{
				_getItemNoList.Add(System.Convert.ToInt32( splitData[ 1 ] ));
			}
			if (splitData[2] != "-1")	//Empty data for '-1'.
			{
				_getItemNoList.Add(System.Convert.ToInt32( splitData[ 2 ] ));
			}
			if (splitData[3] != "-1")	//Empty data for '-1'.
			{
				_getItemNoList.Add(System.Convert.ToInt32( splitData[ 3 ] ));
			}
			if (splitData[4] != "-1")	//Empty data for '-1'.
			{
				_getItemNoList.Add(System.Convert.ToInt32( splitData[ 4 ] ));
			}
			if (splitData[5] != "-1")	//Empty data for '-1'.
			{
				_getItemNoList.Add(System.Convert.ToInt32( splitData[ 5 ] ));
			}
			if (splitData[6] != "-1")	//Empty data for '-1'.
			{
				_getItemNoList.Add(System.Convert.ToInt32( splitData[ 6 ] ));
			}
			if (splitData[7] != "-1")	//Empty data for '-1'.
			{
				_getItemNoList.Add(System.Convert.ToInt32( splitData[ 7 ] ));
			}
			if (splitData[8] != "-1")	//Empty data for '-1'.
			{
				_getItemNoList.Add(System.Convert.ToInt32( splitData[ 8 ] ));
			}
			if (splitData[9] != "-1")	//Empty data for '-1'.
			{
				_getItemNoList.Add(System.Convert.ToInt32( splitData[ 9 ] ));
			}
			if (splitData[10] != "-1")	//Empty data for '-1'.
			{
				_getItemNoList.Add(System.Convert.ToInt32( splitData[ 10 ] ));
			}
			if (splitData[11] != "-1")	//Empty data for '-1'.
			{
				_getItemNoList.Add(System.Convert.ToInt32( splitData[ 11 ] ));
			}
			if (splitData[12] != "-1")	//Empty data for '-1'.
			{
				_getItemNoList.Add(System.Convert.ToInt32( splitData[ 12 ] ));
			}
			if (splitData[13] != "-1")	//Empty data for '-1'.
			{
				_getItemNoList.Add(System.Convert.ToInt32( splitData[ 13 ] ));
			}
			if (splitData[14] != "-1")	//Empty data for '-1'.
			{
				_getItemNoList.Add(System.Convert.ToInt32( splitData[ 14 ] ));
			}
			if (splitData[15] != "-1")	//Empty data for '-1'.
			{
				_getItemNoList.Add(System.Convert.ToInt32( splitData[ 15 ] ));
			}
			if (splitData[16] != "-1")	//Empty data for '-1'.
			{
				_getItemNoList.Add(System.Convert.ToInt32( splitData[ 16 ] ));
			}
			if (splitData[17] != "-1")	//Empty data for '-1'.
			{
				_getItemNoList.Add(System.Convert.ToInt32( splitData[ 17 ] ));
			}
			if (splitData[18] != "-1")	//Empty data for '-1'.
			{
				_getItemNoList.Add(System.Convert.ToInt32( splitData[ 18 ] ));
			}
			if (splitData[19] != "-1")	//Empty data for '-1'.
			{
				_getItemNoList.Add(System.Convert.ToInt32( splitData[ 19 ] ));
			}
			if (splitData[20] != "-1")	//Empty data for '-1'.
			{
				_getItemNoList.Add(System.Convert.ToInt32( splitData[ 20 ] ));
			}
			if (splitData[21] != "-1")	//Empty data for '-1'.
			{
				_getItemNoList.Add(System.Convert.ToInt32( splitData[ 21 ] ));
			}
			if (splitData[22] != "-1")	//Empty data for '-1'.
			{
				_getItemNoList.Add(System.Convert.ToInt32( splitData[ 22 ] ));
			}
			if (splitData[23] != "-1")	//Empty data for '-1'.
			{
				_getItemNoList.Add(System.Convert.ToInt32( splitData[ 23 ] ));
			}
			if (splitData[24] != "-1")	//Empty data for '-1'.
			{
				_getItemNoList.Add(System.Convert.ToInt32( splitData[ 24 ] ));
			}
			if (splitData[25] != "-1")	//Empty data for '-1'.
			{
				_getItemNoList.Add(System.Convert.ToInt32( splitData[ 25 ] ));
			}
			if (splitData[26] != "-1")	//Empty data for '-1'.
			{
				_getItemNoList.Add(System.Convert.ToInt32( splitData[ 26 ] ));
			}
			if (splitData[27] != "-1")	//Empty data for '-1'.
			{
				_getItemNoList.Add(System.Convert.ToInt32( splitData[ 27 ] ));
			}
			if (splitData[28] != "-1")	//Empty data for '-1'.
			{
				_getItemNoList.Add(System.Convert.ToInt32( splitData[ 28 ] ));
			}
			if (splitData[29] != "-1")	//Empty data for '-1'.
			{
				_getItemNoList.Add(System.Convert.ToInt32( splitData[ 29 ] ));
			}
			if (splitData[30] != "-1")	//Empty data for '-1'.
			{
				_getItemNoList.Add(System.Convert.ToInt32( splitData[ 30 ] ));
			}
			if (splitData[31] != "-1")	//Empty data for '-1'.
			{
				_getItemNoList.Add(System.Convert.ToInt32( splitData[ 31 ] ));
			}
			if (splitData[32] != "-1")	//Empty data for '-1'.
			{
				_getItemNoList.Add(System.Convert.ToInt32( splitData[ 32 ] ));
			}
			if (splitData[33] != "-1")	//Empty data for '-1'.
			{
				_getItemNoList.Add(System.Convert.ToInt32( splitData[ 33 ] ));
			}
			if (splitData[34] != "-1")	//Empty data for '-1'.
			{
				_getItemNoList.Add(System.Convert.ToInt32( splitData[ 34 ] ));
			}
			if (splitData[35] != "-1")	//Empty data for '-1'.
			{
				_getItemNoList.Add(System.Convert.ToInt32( splitData[ 35 ] ));
			}
			if (splitData[36] != "-1")	//Empty data for '-1'.
			{
				_getItemNoList.Add(System.Convert.ToInt32( splitData[ 36 ] ));
			}
			if (splitData[37] != "-1")	//Empty data for '-1'.
			{
				_getItemNoList.Add(System.Convert.ToInt32( splitData[ 37 ] ));
			}
			if (splitData[38] != "-1")	//Empty data for '-1'.
			{
				_getItemNoList.Add(System.Convert.ToInt32( splitData[ 38 ] ));
			}
			if (splitData[39] != "-1")	//Empty data for '-1'.
			{
				_getItemNoList.Add(System.Convert.ToInt32( splitData[ 39 ] ));
			}
			if (splitData[40] != "-1")	//Empty data for '-1'.
			{
				_getItemNoList.Add(System.Convert.ToInt32( splitData[ 40 ] ));
			}
			if (splitData[41] != "-1")	//Empty data for '-1'.
			{
				_getItemNoList.Add(System.Convert.ToInt32( splitData[ 41 ] ));
			}
			if (splitData[42] != "-1")	//Empty data for '-1'.
			{
				_getItemNoList.Add(System.Convert.ToInt32( splitData[ 42 ] ));
			}
			if (splitData[43] != "-1")	//Empty data for '-1'.
			{
				_getItemNoList.Add(System.Convert.ToInt32( splitData[ 43 ] ));
			}
			if (splitData[44] != "-1")	//Empty data for '-1'.
			{
				_getItemNoList.Add(System.Convert.ToInt32( splitData[ 44 ] ));
			}
			if (splitData[45] != "-1")	//Empty data for '-1'.
			{
				_getItemNoList.Add(System.Convert.ToInt32( splitData[ 45 ] ));
			}
			if (splitData[46] != "-1")	//Empty data for '-1'.
			{
				_getItemNoList.Add(System.Convert.ToInt32( splitData[ 46 ] ));
			}
			if (splitData[47] != "-1")	//Empty data for '-1'.
			{
				_getItemNoList.Add(System.Convert.ToInt32( splitData[ 47 ] ));
			}
			if (splitData[48] != "-1")	//Empty data for '-1'.
			{
				_getItemNoList.Add(System.Convert.ToInt32( splitData[ 48 ] ));
			}
			if (splitData[49] != "-1")	//Empty data for '-1'.
			{
				_getItemNoList.Add(System.Convert.ToInt32( splitData[ 49 ] ));
			}
			if (splitData[50] != "-1")	//Empty data for '-1'.
			{
				_getItemNoList.Add(System.Convert.ToInt32( splitData[ 50 ] ));
			}
		}
		// Variables for accessing table columns
		public int no { get { return _no; } }
		public List<int> getItemNoList { get { return _getItemNoList; } }
	}
	
	/// <summary>
	/// Singleton holding the 542_SelectTicketItem rows; each row key maps to a list of item
	/// numbers, read once in the constructor.
	/// </summary>
	class TableSelectTicketItem : GSingleton<TableSelectTicketItem>
	{
		Language _localize = new Language();
		Dictionary<int, TableSelectTicketItemData> _sheet 	= new Dictionary<int, TableSelectTicketItemData>();

		public Language localize { get { return _localize; } }

		public TableSelectTicketItem()
		{
			// Load the data file, when the instance is created.
			var textFile = (TextAsset)ResourceLoader.LoadResource("TableData/542_SelectTicketItem", typeof(TextAsset));
			string[] lines = textFile.text.Split('\n');
			for( int i=1; i<lines.Length; ++i )
			{
				string[] lineSplitData = lines[i].Split('\r');
				string[] splitData = lineSplitData[0].Split('\t');
				if( splitData.Length <= 1 )
				{
					continue;
				}
				TableSelectTicketItemData item = new TableSelectTicketItemData( splitData );
				_sheet.Add( item.no, item );
			}
		}

		public static int GetTableCount() 
		{
			return instance._sheet.Count; 
		}

		public static TableSelectTicketItemData GetData( int tableNo )
		{
			// Returns the row object itself, so its list is shared with the table.
			return instance._sheet[tableNo];
		}

		public static Dictionary<int, TableSelectTicketItemData> GetSheet()
		{
			return instance._sheet;
		}

		public static int GetNo(int tableNo)
		{
			if( false == instance._sheet.ContainsKey(tableNo) ){ Debug.LogError("The key is not valid : " + tableNo); }
			return instance._sheet[tableNo].no;
		}

		public static List<int> GetGetItemNoList(int tableNo)
		{
			if( false == instance._sheet.ContainsKey(tableNo) ){ Debug.LogError("The key is not valid : " + tableNo); }
			return instance._sheet[tableNo].getItemNoList;
		}

		public static int GetGetItemNoByOrder(int tableNo, int order)
		{
			if( false == instance._sheet.ContainsKey(tableNo) ){ Debug.LogError("The key is not valid : " + tableNo); }
			// Logs a missing key, then throws KeyNotFoundException; an order at or past the list
			// count throws ArgumentOutOfRangeException.
			return instance._sheet[tableNo].getItemNoList[order];
		}		
	}
#endregion
}
