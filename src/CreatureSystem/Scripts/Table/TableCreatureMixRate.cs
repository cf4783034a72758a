/*
 * Loads a tab-separated resource table once, turns each data row into a TableCreatureMixRateData
 * record and serves static lookups by row number through the singleton instance. The constructor
 * splits the text into lines, skips the header line, strips carriage returns, splits each line on
 * tabs and hands the fields to the record constructor, which reads fixed column positions. Every
 * lookup goes through the same dictionary. Missing keys are logged by most accessors and then
 * still indexed, so they throw.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Creatures;

namespace Creatures
{
	/// <summary>
	/// Immutable view of one table row; the numbered trailing comments give each field's 1-based
	/// column.
	/// </summary>
	public class TableCreatureMixRateData
	{
		protected int 				_no;												// 1	
		protected int 				_seedRarity;										// 2	
		protected int 				_seedGachaType;										// 3	
		/// <summary>
		/// Holds only the non "-1" values of columns 4, 6, 8 and 10, in column order, so it has 0
		/// to 4 entries.
		/// </summary>
		protected List<CreatureMixType> _getCreatureMixList = new List<CreatureMixType>();
		/// <summary>
		/// Filled from columns 5, 7, 9 and 11 independently of the mix list, so index i here pairs
		/// with index i there only when both columns of a slot are set or both are "-1". For
		/// example, column 4 "-1" and column 5 "2" give an empty mix list and a rarity list of [2].
		/// </summary>
		protected List<int> 		_getCreatureRarityList = new List<int>();
		protected int 				_mixResultCreatureLv;								// 12	
		protected int 				_mixResultCreatureEnforce;							// 13	
		
		/// <summary>
		/// Needs at least 13 fields: fewer throw IndexOutOfRangeException, and non-numeric text
		/// throws FormatException. The "-1" test is an exact string match, so " -1" with spaces is
		/// parsed and added as -1.
		/// </summary>
		public TableCreatureMixRateData(string[] splitData)
		{
			_no = System.Convert.ToInt32(splitData[0]);									// 1
			_seedRarity = System.Convert.ToInt32(splitData[1]);							// 2
			_seedGachaType = System.Convert.ToInt32(splitData[2]);						// 3
			
			if( splitData[3] != "-1" )
				_getCreatureMixList.Add( (CreatureMixType)System.Convert.ToInt32(splitData[3]) );					// 4
			
			if( splitData[4] != "-1" )
				_getCreatureRarityList.Add( System.Convert.ToInt32(splitData[4]) );			// 5
			
			if( splitData[5] != "-1" )
				_getCreatureMixList.Add( (CreatureMixType)System.Convert.ToInt32(splitData[5]) );					// 6
			
			if( splitData[6] != "-1" )
				_getCreatureRarityList.Add( System.Convert.ToInt32(splitData[6]) );			// 7
			
			if( splitData[7] != "-1" )
				_getCreatureMixList.Add( (CreatureMixType)System.Convert.ToInt32(splitData[7]) );					// 8
			
			if( splitData[8] != "-1" )
				_getCreatureRarityList.Add( System.Convert.ToInt32(splitData[8]) );			// 9
			
			if( splitData[9] != "-1" )
				_getCreatureMixList.Add( (CreatureMixType)System.Convert.ToInt32(splitData[9]) );					// 10
			
			if( splitData[10] != "-1" )
				_getCreatureRarityList.Add( System.Convert.ToInt32(splitData[10]) );		// 11
			
			_mixResultCreatureLv = System.Convert.ToInt32(splitData[11]);				// 12
			_mixResultCreatureEnforce = System.Convert.ToInt32(splitData[12]);			// 13		
		}
		
		public int no
		{
			get
			{
				return _no;
			}
		}
		
		public int seedRarity
		{
			get
			{
				return _seedRarity;
			}
		}
		
		public int seedGachaType
		{
			get
			{
				return _seedGachaType;
			}
		}
		
		/// <summary>
		/// Returns the stored list itself, so a caller that edits it changes the cached row for
		/// every later lookup.
		/// </summary>
		public List<CreatureMixType> getCreatureMixList
		{
			get
			{
				return _getCreatureMixList;
			}
		}
		
		public List<int> getCreatureRarityList
		{
			get
			{
				return _getCreatureRarityList;
			}
		}
		
		public int mixResultCreatureLv
		{
			get
			{
				return _mixResultCreatureLv;
			}
		}
		
		public int mixResultCreatureEnforce
		{
			get
			{
				return _mixResultCreatureEnforce;
			}
		}
	}

	internal class TableCreatureMixRate : GSingleton<TableCreatureMixRate>
	{
		private Language _localize;
		/// <summary>
		/// Keyed by each row's first column; a repeated number makes Add throw during loading.
		/// </summary>
		private Dictionary<int, TableCreatureMixRateData> _sheet = new Dictionary<int, TableCreatureMixRateData>(); 
		
		/// <summary>
		/// All file reading and parsing happens here, so a bad row fails construction of the whole
		/// table.
		/// </summary>
		public TableCreatureMixRate()
		{
			var textAsset = (TextAsset)ResourceLoader.LoadResource(@"TableData/516_CreatureMixRate", typeof(TextAsset));
			string[] data = textAsset.text.Split('\n');
			
			// Starts at 1 because the first line is the column header.
			for (int n=1; n < data.Length; n++)
			{	
				// Keeps only the text before any '\r', which removes Windows line endings before
				// the tab split.
				string[] data2 = data[n].Split('\r');
				string[] splitData = data2[0].Split('\t');
				
				// Blank lines, such as the one after a trailing newline, yield a single field and
				// are skipped.
				if(splitData.Length <= 1)
					continue;
				
				TableCreatureMixRateData tableData = new TableCreatureMixRateData(splitData) ;
				
				_sheet.Add(tableData.no, tableData);
			}
		}

		public Language localize
		{
			get
			{
				return _localize;
			}
		}
		
		public static int GetTableCount()
		{
			return TableCreatureMixRate.instance._sheet.Count;
		}
		
		public static TableCreatureMixRateData GetData(int tableNo)
		{
			// Has no key check, so a missing number throws KeyNotFoundException without a log
			// entry.
			return TableCreatureMixRate.instance._sheet[tableNo];
		}
		
		public static Dictionary<int, TableCreatureMixRateData> GetSheet()
		{
			return TableCreatureMixRate.instance._sheet;
		}
		
		public static int GetNo(int tableNo)
		{
			// Only logs and does not return, so the indexer below still throws
			// KeyNotFoundException for a missing key; the same holds for each accessor after this
			// one.
			if(TableCreatureMixRate.instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError(@"The key is not valid : " + tableNo );
			}
			
			return TableCreatureMixRate.instance._sheet[tableNo].no;
		}
		
		public static int GetSeedRarity(int tableNo)
		{
			if(TableCreatureMixRate.instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError(@"The key is not valid : " + tableNo );
			}
			
			return TableCreatureMixRate.instance._sheet[tableNo].seedRarity;
		}
		
		public static int GetSeedGachaType(int tableNo)
		{
			if(TableCreatureMixRate.instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError(@"The key is not valid : " + tableNo );
			}
			
			return TableCreatureMixRate.instance._sheet[tableNo].seedGachaType;
		}
		
		public static List<CreatureMixType> GetGetCreatureMixList(int tableNo)
		{
			if(TableCreatureMixRate.instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError(@"The key is not valid : " + tableNo );
			}
			
			return TableCreatureMixRate.instance._sheet[tableNo].getCreatureMixList;
		}
		
		/// <summary>
		/// order is a position in the compacted list, not a column slot, and a value past its end
		/// throws ArgumentOutOfRangeException.
		/// </summary>
		public static CreatureMixType GetGetCreatureMixByOrder(int tableNo, int order)
		{
			if(TableCreatureMixRate.instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError(@"The key is not valid : " + tableNo );
			}
			
			return TableCreatureMixRate.instance._sheet[tableNo].getCreatureMixList[order];
		}
		
		public static List<int> GetGetCreatureRarityList(int tableNo)
		{
			if(TableCreatureMixRate.instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError(@"The key is not valid : " + tableNo );
			}
			
			return TableCreatureMixRate.instance._sheet[tableNo].getCreatureRarityList;
		}
		
		/// <summary>
		/// As with the mix lookup, order counts only the rarity columns that were not "-1".
		/// </summary>
		public static int GetGetCreatureRarityByOrder(int tableNo, int order)
		{
			if(TableCreatureMixRate.instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError(@"The key is not valid : " + tableNo );
			}
			
			return TableCreatureMixRate.instance._sheet[tableNo].getCreatureRarityList[order];
		}
		
		public static int GetMixResultCreatureLv(int tableNo)
		{
			if(TableCreatureMixRate.instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError(@"The key is not valid : " + tableNo );
			}
			
			return TableCreatureMixRate.instance._sheet[tableNo].mixResultCreatureLv;
		}
		
		public static int GetMixResultCreatureEnforce(int tableNo)
		{
			if(TableCreatureMixRate.instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError(@"The key is not valid : " + tableNo );
			}
			
			return TableCreatureMixRate.instance._sheet[tableNo].mixResultCreatureEnforce;
		}		
	};
}
