/*
 * Loads a tab-separated text table from resources, turns each data row into a read-only record of
 * ten integer columns, and keeps the records in a dictionary keyed by the first column.
 * TableItemCollectionList parses the whole file in its constructor. Callers reach rows through
 * static methods that read the shared instance. TableItemCollectionListData only stores values;
 * all lookup, counting and key checking happen in the singleton's accessors.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace Creatures
{
	/// <summary>
	/// One parsed row. Columns are read by fixed position, so the field order here must match the
	/// column order in the text file.
	/// </summary>
	public class TableItemCollectionListData
	{
		/// <summary>
		/// Key column; the singleton stores the row under this value.
		/// </summary>
		protected int		_no;																																// See NO column in data sheet
		protected int		_collectionItemNo;																										// See ItemCollectionList.xls.
		protected int		_collectionSort;																											// See ItemCollectionList.xls.
		protected CreatureItemType	_sortFilterItemType;																			// See ItemCollectionList.xls.
		protected int		_sortFilterItemRarity;																								// See ItemCollectionList.xls.
		protected CreatureItemGrade	_sortFilterItemGrade;																			// See ItemCollectionList.xls.
		protected CreatureStatType	_sortFilterItemJob;																			// See ItemCollectionList.xls.
		protected int		_getItemPoint;																												// See ItemCollectionList.xls.
		protected int		_reachMaxLvGetItemPoint;																							// See ItemCollectionList.xls.
		protected int		_collectionOnFunction;																								// See ItemCollectionList.xls.

		/// <summary>
		/// Expects at least ten fields in column order, and extra fields are ignored. A shorter
		/// array throws IndexOutOfRangeException, and an empty or non-numeric cell throws
		/// FormatException from Convert.ToInt32. Nothing in the load loop catches either one, so
		/// the table load stops.
		/// </summary>
		public TableItemCollectionListData(string[] splitData)
		{
			_no										= System.Convert.ToInt32(splitData[0]);
			_collectionItemNo						= System.Convert.ToInt32(splitData[1]);
			_collectionSort							= System.Convert.ToInt32(splitData[2]);
			// The enum casts do not check range, so any integer in the sheet becomes an enum value
			// even when no named member matches it.
			_sortFilterItemType						= (CreatureItemType)System.Convert.ToInt32(splitData[3]);
			_sortFilterItemRarity					= System.Convert.ToInt32(splitData[4]);
			_sortFilterItemGrade					= (CreatureItemGrade)System.Convert.ToInt32(splitData[5]);
			_sortFilterItemJob						= (CreatureStatType)System.Convert.ToInt32(splitData[6]);
			_getItemPoint							= System.Convert.ToInt32(splitData[7]);
			_reachMaxLvGetItemPoint					= System.Convert.ToInt32(splitData[8]);
			_collectionOnFunction					= System.Convert.ToInt32(splitData[9]);
		}

		//! Properties
		///////////////////////////////////////////////////////////////////////////////////////////
		public int no { get { return _no; } }
		public int collectionItemNo { get { return _collectionItemNo; } }
		public int collectionSort { get { return _collectionSort; } }
		public CreatureItemType sortFilterItemType { get { return _sortFilterItemType; } }
		public int sortFilterItemRarity { get { return _sortFilterItemRarity; } }
		public CreatureItemGrade sortFilterItemGrade { get { return _sortFilterItemGrade; } }
		public CreatureStatType sortFilterItemJob { get { return _sortFilterItemJob; } }
		public int getItemPoint { get { return _getItemPoint; } }
		public int reachMaxLvGetItemPoint { get { return _reachMaxLvGetItemPoint; } }
		public int collectionOnFunction { get { return _collectionOnFunction; } }

	} // class TableItemCollectionListData

	class TableItemCollectionList : GSingleton< TableItemCollectionList >
	{
		private Language						_localize;
		/// <summary>
		/// Keyed by the row's first column (no), so lookups use that number and not the row's
		/// position in the file.
		/// </summary>
		private Dictionary< int, TableItemCollectionListData >	_sheet		= new Dictionary< int, TableItemCollectionListData >();

		public TableItemCollectionList()
		{
			// The cast assumes the resource exists and is a TextAsset; a null result makes the
			// textAsset.text access throw.
			TextAsset textAsset				= (TextAsset)ResourceLoader.LoadResource("TableData/165_ItemCollectionList", typeof(TextAsset));
			string[] lines					= textAsset.text.Split('\n');
			
			// Skip the first row as it contains only index, type and description.
			// Actual data begins from the second row.
			for (int i = 1; i < lines.Length; ++i)
			{
				// Delete carriage return from the text file.
				string[] rows				= lines[i].Split( '\r' );
				// Splitting on '\r' and keeping the first piece drops a Windows line ending, so it
				// never reaches the last column; tabs then separate the columns.
				string[] splits				= rows[ 0 ].Split( '\t' );
				// A blank line, including the empty string left after a trailing newline, splits
				// into one element and is skipped here instead of failing in the row constructor.
				if (splits.Length <= 1)
					continue;
				
				TableItemCollectionListData data		= new TableItemCollectionListData(splits);
				// Dictionary.Add throws ArgumentException on a repeated no, so a duplicate key in
				// the sheet stops the load.
				_sheet.Add(data.no, data);
			}
		}

		////////////////////////////////////////////////////////////////////////////////////////////
		// Properties

		public Language localize { get { return _localize; } }

		////////////////////////////////////////////////////////////////////////////////////////////
		public static int GetTableCount()	
		{
			// Counts loaded data rows only; the header and skipped blank lines are never added.
			return instance._sheet.Count; 
		}

		/// <summary>
		/// No key check: an unknown tableNo throws KeyNotFoundException without the log line that
		/// the per-column getters write.
		/// </summary>
		public static TableItemCollectionListData GetData(int tableNo)
		{
			return instance._sheet[tableNo];
		}

		public static Dictionary< int, TableItemCollectionListData > GetSheet()
		{
			// Returns the stored dictionary itself, not a copy, so adding or removing entries
			// through it changes what every accessor sees.
			return instance._sheet;
		}

		////////////////////////////////////////////////////////////////////////////////////////////
		public static int GetNo(int tableNo) 
		{
			// The log only reports the bad key. The indexer on the next line still throws
			// KeyNotFoundException, so execution never continues past a missing key.
			if( !instance._sheet.ContainsKey(tableNo) ) { Debug.LogError("The key is not valid : " + tableNo); }
			// Hands back the key it was given, because no is also the row's dictionary key; for
			// example, GetNo(7) returns 7.
			return instance._sheet[tableNo].no; 
		}

		////////////////////////////////////////////////////////////////////////////////////////////
		public static int GetCollectionItemNo(int tableNo) 
		{
			if( !instance._sheet.ContainsKey(tableNo) ) { Debug.LogError("The key is not valid : " + tableNo); }
			return instance._sheet[tableNo].collectionItemNo; 
		}

		////////////////////////////////////////////////////////////////////////////////////////////
		public static int GetCollectionSort(int tableNo) 
		{
			if( !instance._sheet.ContainsKey(tableNo) ) { Debug.LogError("The key is not valid : " + tableNo); }
			return instance._sheet[tableNo].collectionSort; 
		}

		////////////////////////////////////////////////////////////////////////////////////////////
		public static CreatureItemType GetSortFilterItemType(int tableNo) 
		{
			if( !instance._sheet.ContainsKey(tableNo) ) { Debug.LogError("The key is not valid : " + tableNo); }
			return instance._sheet[tableNo].sortFilterItemType; 
		}

		////////////////////////////////////////////////////////////////////////////////////////////
		public static int GetSortFilterItemRarity(int tableNo) 
		{
			if( !instance._sheet.ContainsKey(tableNo) ) { Debug.LogError("The key is not valid : " + tableNo); }
			return instance._sheet[tableNo].sortFilterItemRarity; 
		}

		////////////////////////////////////////////////////////////////////////////////////////////
		public static CreatureItemGrade GetSortFilterItemGrade(int tableNo) 
		{
			if( !instance._sheet.ContainsKey(tableNo) ) { Debug.LogError("The key is not valid : " + tableNo); }
			return instance._sheet[tableNo].sortFilterItemGrade; 
		}

		////////////////////////////////////////////////////////////////////////////////////////////
		public static CreatureStatType GetSortFilterItemJob(int tableNo) 
		{
			if( !instance._sheet.ContainsKey(tableNo) ) { Debug.LogError("The key is not valid : " + tableNo); }
			return instance._sheet[tableNo].sortFilterItemJob; 
		}

		////////////////////////////////////////////////////////////////////////////////////////////
		public static int GetGetItemPoint(int tableNo) 
		{
			if( !instance._sheet.ContainsKey(tableNo) ) { Debug.LogError("The key is not valid : " + tableNo); }
			return instance._sheet[tableNo].getItemPoint; 
		}

		////////////////////////////////////////////////////////////////////////////////////////////
		public static int GetReachMaxLvGetItemPoint(int tableNo) 
		{
			if( !instance._sheet.ContainsKey(tableNo) ) { Debug.LogError("The key is not valid : " + tableNo); }
			return instance._sheet[tableNo].reachMaxLvGetItemPoint; 
		}

		////////////////////////////////////////////////////////////////////////////////////////////
		public static int GetCollectionOnFunction(int tableNo) 
		{
			if( !instance._sheet.ContainsKey(tableNo) ) { Debug.LogError("The key is not valid : " + tableNo); }
			return instance._sheet[tableNo].collectionOnFunction; 
		}

	}
} // namespace Creatures
