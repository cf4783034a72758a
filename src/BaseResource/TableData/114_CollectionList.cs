/*
 * Loads a tab-separated collection table from a text resource into a dictionary keyed by each
 * row's no column, and serves it through static lookups. The TableCollectionList constructor reads
 * the resource once. It turns every data line into a TableCollectionListData and stores it in
 * _sheet. Every static accessor then reads that one dictionary through the singleton instance.
 * Cells are read by position, so the column order in the resource must match the indices in the
 * data constructor.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Creatures
{
	/// <summary>
	/// One table row held as read-only values; nothing in this class changes the fields after the
	/// constructor sets them.
	/// </summary>
	public class TableCollectionListData
	{
		protected int			_no;
		protected int			_collectionCreatureNo;
		protected int			_collectionSort;
		protected ElementalType	_sortFilterElemental;
		protected int			_sortFilterRarity;
		protected CreatureGrade	_sortFilterGrade;
		protected SortRace		_sortFilterRace;
		protected CreatureStatType	_sortFilterJob;
		protected int			_getCreaturePoint;
		protected int			_reachMaxLvGetCreaturePoint;
		protected int			_collectionOnFunction;
		
		/// <summary>
		/// Needs at least 11 cells, with cell 0 as the key. Convert.ToInt32 throws FormatException
		/// on an empty or non-numeric cell, and a shorter array throws IndexOutOfRangeException.
		/// The enum casts are not range-checked, so an integer with no matching member is stored
		/// unchanged.
		/// </summary>
		public TableCollectionListData(string[] splitData)
		{
			_no = Convert.ToInt32(splitData[0]);
			_collectionCreatureNo = Convert.ToInt32(splitData[1]);
			_collectionSort = Convert.ToInt32(splitData[2]);
			_sortFilterElemental = (ElementalType)Convert.ToInt32(splitData[3]);
			_sortFilterRarity = Convert.ToInt32(splitData[4]);
			_sortFilterGrade = (CreatureGrade)Convert.ToInt32(splitData[5]);
			_sortFilterRace = (SortRace)Convert.ToInt32(splitData[6]);
			_sortFilterJob = (CreatureStatType)Convert.ToInt32(splitData[7]);
			_getCreaturePoint = Convert.ToInt32(splitData[8]);
			_reachMaxLvGetCreaturePoint = Convert.ToInt32(splitData[9]);
			_collectionOnFunction = Convert.ToInt32(splitData[10]);
		}
		
        #region Get and Set Values
        public int no
        {
            get { return _no; }
        }
        public int collectionCreatureNo
        {
            get { return _collectionCreatureNo; }
        }
        public int collectionSort
        {
            get { return _collectionSort; }
        }
        public ElementalType sortFilterElemental
        {
            get { return _sortFilterElemental; }
        }
        public int sortFilterRarity
        {
            get { return _sortFilterRarity; }
        }
        public CreatureGrade sortFilterGrade
        {
            get { return _sortFilterGrade; }
        }
        public SortRace sortFilterRace
        {
            get { return _sortFilterRace; }
        }
        public CreatureStatType sortFilterJob
        {
            get { return _sortFilterJob; }
        }
        public int getCreaturePoint
        {
            get { return _getCreaturePoint; }
        }
        public int reachMaxLvGetCreaturePoint
        {
            get { return _reachMaxLvGetCreaturePoint; }
        }
        public int collectionOnFunction
        {
            get { return _collectionOnFunction; }
        }
        #endregion
    };
	
	internal class TableCollectionList : GSingleton<TableCollectionList>
	{
		/// <summary>
		/// Stays Language.None, because nothing in this class assigns it; this table has no
		/// localized text.
		/// </summary>
		Language	_localize		=			Language.None;
		
		/// <summary>
		/// Filled only in the constructor; keys are the parsed no values, so they may be sparse and
		/// need not start at 1.
		/// </summary>
		Dictionary<int, TableCollectionListData>
					_sheet			=			new Dictionary<int, TableCollectionListData>();
		
		public TableCollectionList()
		{
			TextAsset addRef = (TextAsset)ResourceLoader.LoadResource("TableData/114_CollectionList", typeof(TextAsset));
			// Splitting on '\n' alone leaves a trailing '\r' on every line of a CRLF file; the
			// loop removes it before splitting cells.
			string[] lineDatas = addRef.text.Split('\n');
			
			// Starts at 1 because the first line is the column guide, not data.
			for(int i=1; i<lineDatas.Length; i++)
			{
				// Keeps only the text before the first '\r', so "5\t7\r" becomes "5\t7" and the
				// last cell parses as 7, not "7\r".
				string[] splitLineData = lineDatas[i].Split('\r');
				string[] splitData = splitLineData[0].Split('\t');
				// A blank line, such as the empty piece after a final newline, splits into one
				// empty cell and is skipped; any line without a tab is skipped the same way.
				if (splitData.Length <= 1)
				{
					continue;
				}
				
				TableCollectionListData data = new TableCollectionListData(splitData);
				// Dictionary.Add throws ArgumentException if two rows share the same no, which
				// stops the whole load.
				_sheet.Add(data.no, data);
			}
		}
		
		#region Get and Set Values
		public 	Language						localize									{	get { return _localize; 	}	}

		public static	int							GetTableCount()
		{
			return instance._sheet.Count;
		}

		public static	TableCollectionListData GetData(int tableNo)
		{
            // Has no key check; a tableNo absent from the sheet throws KeyNotFoundException.
            return instance._sheet[tableNo];
		}
		
		public static	Dictionary<int, TableCollectionListData>
													GetSheet()
		{
			// Hands out the live dictionary, not a copy, so a caller that adds or removes entries
			// changes what every other lookup sees.
			return instance._sheet;
		}
		
		////////////////////////////TableCollectionListData////////////////////////

		public static int GetNo(int tableNo)
		{
			// The log does not stop the method: for a missing key the indexer below still throws
			// KeyNotFoundException, so the log only records which key was asked for. Every Get*
			// accessor below follows this pattern.
			if(!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return instance._sheet[tableNo].no;
		}
		
		public static int GetCollectionCreatureNo(int tableNo)
		{
			if(!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return instance._sheet[tableNo].collectionCreatureNo;
		}
		
		public static int GetCollectionSort(int tableNo)
		{
			if(!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return instance._sheet[tableNo].collectionSort;
		}
		
		public static ElementalType GetSortFilterElemental(int tableNo)
		{
			if(!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return instance._sheet[tableNo].sortFilterElemental;
		}
		
		public static int GetSortFilterRarity(int tableNo)
		{
			if(!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return instance._sheet[tableNo].sortFilterRarity;
		}
		
		public static CreatureGrade GetSortFilterGrade(int tableNo)
		{
			if(!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return instance._sheet[tableNo].sortFilterGrade;
		}
		
		public static SortRace GetSortFilterRace(int tableNo)
		{
			if(!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return instance._sheet[tableNo].sortFilterRace;
		}
		
		public static CreatureStatType GetSortFilterJob(int tableNo)
		{
			if(!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return instance._sheet[tableNo].sortFilterJob;
		}
		
		public static int GetGetCreaturePoint(int tableNo)
		{
			if(!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return instance._sheet[tableNo].getCreaturePoint;
		}
		
		public static int GetReachMaxLvGetCreaturePoint(int tableNo)
		{
			if(!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return instance._sheet[tableNo].reachMaxLvGetCreaturePoint;
		}
		
		public static int GetCollectionOnFunction(int tableNo)
		{
			if(!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return instance._sheet[tableNo].collectionOnFunction;
		}
		#endregion
	}
}
