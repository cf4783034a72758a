/*
 * Loads a tab-separated drop table from resources and turns each row into three parallel lists:
 * item type, ratio and amount. These are read from up to twenty column triples after the key
 * column. TableItemDropRate builds a dictionary keyed by the first column in its constructor, and
 * its static accessors return either whole lists or single entries by position. Cells holding "-1"
 * are left out of their list, so list positions count filled cells, not column slots.
 * TableItemDropRateData does no lookups of its own; it only holds what the constructor parsed.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace Creatures
{
	/// <summary>
	/// One row. Columns 1 to 60 are read as twenty consecutive triples of type, ratio and amount;
	/// for example, columns 4, 5 and 6 form the second triple.
	/// </summary>
	public class TableItemDropRateData
	{
		protected int				_no;																													// See NO column in data sheet
		/// <summary>
		/// Entries appear in column order with "-1" cells skipped; nothing forces the three lists
		/// to the same length.
		/// </summary>
		protected List< ItemType >	_getItemTypeList		= new List<ItemType>();											// See ItemDropRate.xls.
		protected List< int >		_getItemRatioList		= new List<int>();										// See ItemDropRate.xls.
		protected List< int >		_getItemAmountList		= new List<int>();										// See ItemDropRate.xls.

		/// <summary>
		/// Needs at least 61 fields, or indexing throws IndexOutOfRangeException; extra fields are
		/// ignored. Each cell is tested on its own. Example: triples (3, 50, 1), (-1, -1, -1), (4,
		/// 25, 2) give the type list [3, 4], the ratio list [50, 25] and the amount list [1, 2]. A
		/// triple with "-1" only in its ratio column adds a type and an amount but no ratio, and
		/// every later ratio then sits one position lower than its type.
		/// </summary>
		public TableItemDropRateData(string[] splitData)
		{
			_no							= System.Convert.ToInt32(splitData[0]);
			// The test compares the exact text "-1". A cell such as " -1" fails the test, and
			// Convert.ToInt32 accepts surrounding spaces, so it is added as -1. An empty cell is
			// not "-1" either and throws FormatException. The ItemType casts are unchecked, so any
			// integer becomes an enum value.
			if( splitData[1]			!= "-1" )
				_getItemTypeList.Add( (ItemType)System.Convert.ToInt32(splitData[1]) );
			if( splitData[2]			!= "-1" )
				_getItemRatioList.Add( System.Convert.ToInt32(splitData[2]) );
			if( splitData[3]			!= "-1" )
				_getItemAmountList.Add( System.Convert.ToInt32(splitData[3]) );
			if( splitData[4]			!= "-1" )
				_getItemTypeList.Add( (ItemType)System.Convert.ToInt32(splitData[4]) );
			if( splitData[5]			!= "-1" )
				_getItemRatioList.Add( System.Convert.ToInt32(splitData[5]) );
			if( splitData[6]			!= "-1" )
				_getItemAmountList.Add( System.Convert.ToInt32(splitData[6]) );
			if( splitData[7]			!= "-1" )
				_getItemTypeList.Add( (ItemType)System.Convert.ToInt32(splitData[7]) );
			if( splitData[8]			!= "-1" )
				_getItemRatioList.Add( System.Convert.ToInt32(splitData[8]) );
			if( splitData[9]			!= "-1" )
				_getItemAmountList.Add( System.Convert.ToInt32(splitData[9]) );
			if( splitData[10]			!= "-1" )
				_getItemTypeList.Add( (ItemType)System.Convert.ToInt32(splitData[10]) );
			if( splitData[11]			!= "-1" )
				_getItemRatioList.Add( System.Convert.ToInt32(splitData[11]) );
			if( splitData[12]			!= "-1" )
				_getItemAmountList.Add( System.Convert.ToInt32(splitData[12]) );
			if( splitData[13]			!= "-1" )
				_getItemTypeList.Add( (ItemType)System.Convert.ToInt32(splitData[13]) );
			if( splitData[14]			!= "-1" )
				_getItemRatioList.Add( System.Convert.ToInt32(splitData[14]) );
			if( splitData[15]			!= "-1" )
				_getItemAmountList.Add( System.Convert.ToInt32(splitData[15]) );
			if( splitData[16]			!= "-1" )
				_getItemTypeList.Add( (ItemType)System.Convert.ToInt32(splitData[16]) );
			if( splitData[17]			!= "-1" )
				_getItemRatioList.Add( System.Convert.ToInt32(splitData[17]) );
			if( splitData[18]			!= "-1" )
				_getItemAmountList.Add( System.Convert.ToInt32(splitData[18]) );
			if( splitData[19]			!= "-1" )
				_getItemTypeList.Add( (ItemType)System.Convert.ToInt32(splitData[19]) );
			if( splitData[20]			!= "-1" )
				_getItemRatioList.Add( System.Convert.ToInt32(splitData[20]) );
			if( splitData[21]			!= "-1" )
				_getItemAmountList.Add( System.Convert.ToInt32(splitData[21]) );
			if( splitData[22]			!= "-1" )
				_getItemTypeList.Add( (ItemType)System.Convert.ToInt32(splitData[22]) );
			if( splitData[23]			!= "-1" )
				_getItemRatioList.Add( System.Convert.ToInt32(splitData[23]) );
			if( splitData[24]			!= "-1" )
				_getItemAmountList.Add( System.Convert.ToInt32(splitData[24]) );
			if( splitData[25]			!= "-1" )
				_getItemTypeList.Add( (ItemType)System.Convert.ToInt32(splitData[25]) );
			if( splitData[26]			!= "-1" )
				_getItemRatioList.Add( System.Convert.ToInt32(splitData[26]) );
			if( splitData[27]			!= "-1" )
				_getItemAmountList.Add( System.Convert.ToInt32(splitData[27]) );
			if( splitData[28]			!= "-1" )
				_getItemTypeList.Add( (ItemType)System.Convert.ToInt32(splitData[28]) );
			if( splitData[29]			!= "-1" )
				_getItemRatioList.Add( System.Convert.ToInt32(splitData[29]) );
			if( splitData[30]			!= "-1" )
				_getItemAmountList.Add( System.Convert.ToInt32(splitData[30]) );
			if( splitData[31]			!= "-1" )
				_getItemTypeList.Add( (ItemType)System.Convert.ToInt32(splitData[31]) );
			if( splitData[32]			!= "-1" )
				_getItemRatioList.Add( System.Convert.ToInt32(splitData[32]) );
			if( splitData[33]			!= "-1" )
				_getItemAmountList.Add( System.Convert.ToInt32(splitData[33]) );
			if( splitData[34]			!= "-1" )
				_getItemTypeList.Add( (ItemType)System.Convert.ToInt32(splitData[34]) );
			if( splitData[35]			!= "-1" )
				_getItemRatioList.Add( System.Convert.ToInt32(splitData[35]) );
			if( splitData[36]			!= "-1" )
				_getItemAmountList.Add( System.Convert.ToInt32(splitData[36]) );
			if( splitData[37]			!= "-1" )
				_getItemTypeList.Add( (ItemType)System.Convert.ToInt32(splitData[37]) );
			if( splitData[38]			!= "-1" )
				_getItemRatioList.Add( System.Convert.ToInt32(splitData[38]) );
			if( splitData[39]			!= "-1" )
				_getItemAmountList.Add( System.Convert.ToInt32(splitData[39]) );
			if( splitData[40]			!= "-1" )
				_getItemTypeList.Add( (ItemType)System.Convert.ToInt32(splitData[40]) );
			if( splitData[41]			!= "-1" )
				_getItemRatioList.Add( System.Convert.ToInt32(splitData[41]) );
			if( splitData[42]			!= "-1" )
				_getItemAmountList.Add( System.Convert.ToInt32(splitData[42]) );
			if( splitData[43]			!= "-1" )
				_getItemTypeList.Add( (ItemType)System.Convert.ToInt32(splitData[43]) );
			if( splitData[44]			!= "-1" )
				_getItemRatioList.Add( System.Convert.ToInt32(splitData[44]) );
			if( splitData[45]			!= "-1" )
				_getItemAmountList.Add( System.Convert.ToInt32(splitData[45]) );
			if( splitData[46]			!= "-1" )
				_getItemTypeList.Add( (ItemType)System.Convert.ToInt32(splitData[46]) );
			if( splitData[47]			!= "-1" )
				_getItemRatioList.Add( System.Convert.ToInt32(splitData[47]) );
			if( splitData[48]			!= "-1" )
				_getItemAmountList.Add( System.Convert.ToInt32(splitData[48]) );
			if( splitData[49]			!= "-1" )
				_getItemTypeList.Add( (ItemType)System.Convert.ToInt32(splitData[49]) );
			if( splitData[50]			!= "-1" )
				_getItemRatioList.Add( System.Convert.ToInt32(splitData[50]) );
			if( splitData[51]			!= "-1" )
				_getItemAmountList.Add( System.Convert.ToInt32(splitData[51]) );
			if( splitData[52]			!= "-1" )
				_getItemTypeList.Add( (ItemType)System.Convert.ToInt32(splitData[52]) );
			if( splitData[53]			!= "-1" )
				_getItemRatioList.Add( System.Convert.ToInt32(splitData[53]) );
			if( splitData[54]			!= "-1" )
				_getItemAmountList.Add( System.Convert.ToInt32(splitData[54]) );
			if( splitData[55]			!= "-1" )
				_getItemTypeList.Add( (ItemType)System.Convert.ToInt32(splitData[55]) );
			if( splitData[56]			!= "-1" )
				_getItemRatioList.Add( System.Convert.ToInt32(splitData[56]) );
			if( splitData[57]			!= "-1" )
				_getItemAmountList.Add( System.Convert.ToInt32(splitData[57]) );
			if( splitData[58]			!= "-1" )
				_getItemTypeList.Add( (ItemType)System.Convert.ToInt32(splitData[58]) );
			if( splitData[59]			!= "-1" )
				_getItemRatioList.Add( System.Convert.ToInt32(splitData[59]) );
			// The last triple ends at column 60. Adding slots means extending this run with the
			// same type, ratio, amount order and a longer row.
			if( splitData[60]			!= "-1" )
				_getItemAmountList.Add( System.Convert.ToInt32(splitData[60]) );
		}

		//! Properties
		///////////////////////////////////////////////////////////////////////////////////////////
		public int no { get { return _no; } }
		/// <summary>
		/// Returns the list held by the row, not a copy, so a caller that modifies it changes the
		/// cached table data.
		/// </summary>
		public List< ItemType > getItemTypeList { get { return _getItemTypeList; } }
		public List< int > getItemRatioList { get { return _getItemRatioList; } }
		public List< int > getItemAmountList { get { return _getItemAmountList; } }

	} // class TableItemDropRateData

	class TableItemDropRate : GSingleton< TableItemDropRate >
	{
		private Language						_localize;
		private Dictionary< int, TableItemDropRateData >	_sheet		= new Dictionary< int, TableItemDropRateData >();

		public TableItemDropRate()
		{
			// The cast assumes the resource loads as a TextAsset; a null result makes the .text
			// access throw.
			TextAsset textAsset				= (TextAsset)ResourceLoader.LoadResource("TableData/501_ItemDropRate", typeof(TextAsset));
			string[] lines					= textAsset.text.Split('\n');
			
			// Skip the first row as it contains only index, type and description.
			// Actual data begins from the second row.
			for (int i = 1; i < lines.Length; ++i)
			{
				// Delete carriage return from the text file.
				string[] rows				= lines[i].Split( '\r' );
				// Keeps only the text before any '\r' so Windows line endings do not reach the
				// last column, then splits the columns on tabs.
				string[] splits				= rows[ 0 ].Split( '\t' );
				// Blank lines, including the empty one after a final newline, yield a single
				// element and are skipped.
				if (splits.Length <= 1)
					continue;
				
				TableItemDropRateData data		= new TableItemDropRateData(splits);
				// A repeated key makes Dictionary.Add throw ArgumentException and stops the load.
				_sheet.Add(data.no, data);
			}
		}

		////////////////////////////////////////////////////////////////////////////////////////////
		// Properties

		public Language localize { get { return _localize; } }

		////////////////////////////////////////////////////////////////////////////////////////////
		public static int GetTableCount()	
		{
			// Counts data rows only; the header and blank lines are never added.
			return instance._sheet.Count; 
		}

		public static TableItemDropRateData GetData(int tableNo)
		{
			// Indexes without checking or logging, so a missing tableNo throws
			// KeyNotFoundException.
			return instance._sheet[tableNo];
		}

		public static Dictionary< int, TableItemDropRateData > GetSheet()
		{
			// The live dictionary, shared with every accessor, not a copy.
			return instance._sheet;
		}

		////////////////////////////////////////////////////////////////////////////////////////////
		public static int GetNo(int tableNo) 
		{
			// Logging does not stop the lookup; a missing key still throws from the indexer on the
			// next line.
			if( !instance._sheet.ContainsKey(tableNo) ) { Debug.LogError("The key is not valid : " + tableNo); }
			return instance._sheet[tableNo].no; 
		}

		////////////////////////////////////////////////////////////////////////////////////////////
		public static List< ItemType > GetGetItemTypeList(int tableNo) 
		{
			if( !instance._sheet.ContainsKey(tableNo) ) { Debug.LogError("The key is not valid : " + tableNo); }
			return instance._sheet[tableNo].getItemTypeList; 
		}
		
		public static ItemType GetGetItemTypeByOrder(int tableNo, int order) 
		{
			if( !instance._sheet.ContainsKey(tableNo) ) { Debug.LogError("The key is not valid : " + tableNo); }
			// order is a position in the compacted list, not a column slot. With the row (3, 50,
			// 1), (-1, -1, -1), (4, 25, 2), the third triple's type is at order 1, because the
			// empty second triple added nothing. An order at or past the list's Count throws
			// ArgumentOutOfRangeException.
			return instance._sheet[tableNo].getItemTypeList[order]; 
		}
		////////////////////////////////////////////////////////////////////////////////////////////
		public static List< int > GetGetItemRatioList(int tableNo) 
		{
			if( !instance._sheet.ContainsKey(tableNo) ) { Debug.LogError("The key is not valid : " + tableNo); }
			return instance._sheet[tableNo].getItemRatioList; 
		}
		
		public static int GetGetItemRatioByOrder(int tableNo, int order) 
		{
			if( !instance._sheet.ContainsKey(tableNo) ) { Debug.LogError("The key is not valid : " + tableNo); }
			// Matches GetGetItemTypeByOrder at the same order only when the row's "-1" cells line
			// up across each triple. Otherwise the ratio read here belongs to a different slot
			// than the type.
			return instance._sheet[tableNo].getItemRatioList[order]; 
		}
		////////////////////////////////////////////////////////////////////////////////////////////
		public static List< int > GetGetItemAmountList(int tableNo) 
		{
			if( !instance._sheet.ContainsKey(tableNo) ) { Debug.LogError("The key is not valid : " + tableNo); }
			return instance._sheet[tableNo].getItemAmountList; 
		}
		
		public static int GetGetItemAmountByOrder(int tableNo, int order) 
		{
			if( !instance._sheet.ContainsKey(tableNo) ) { Debug.LogError("The key is not valid : " + tableNo); }
			// Same position rule as the other ByOrder getters. An order past the amounts actually
			// kept, for example 2 when only two amounts were filled, throws
			// ArgumentOutOfRangeException.
			return instance._sheet[tableNo].getItemAmountList[order]; 
		}
		////////////////////////////////////////////////////////////////////////////////////////////

	}
} // namespace Creatures
