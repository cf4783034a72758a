/*
 * Loads the weekly event dungeon table from a tab-separated text resource into a dictionary keyed
 * by row number. Each row holds a region value and a clear reward made of an item type, a number
 * and an amount. Static getters return one field of a row through the shared instance. Nothing
 * here loads localized text, so localize keeps the enum's default value.
 */
#region Additional Using

#endregion Additional Using

using System;
using UnityEngine;
using System.Collections.Generic;

namespace Creatures
{
	public class TableWeeklyEventDungeonListData
	{
		protected int _no;
		protected int _openRegion;
		protected ItemType _arenaClearRewardType;
		protected int _arenaClearRewardNo;
		protected int _arenaClearRewardAmount;
		
		/// <summary>
		/// Reads five fixed columns in order. A row with fewer than five columns throws
		/// IndexOutOfRangeException, and a non-numeric column throws FormatException from
		/// Convert.ToInt32.
		/// </summary>
		public TableWeeklyEventDungeonListData(string[] splitData)
		{
			_no = Convert.ToInt32( splitData[0] );
			_openRegion = Convert.ToInt32( splitData[1] );
			// The integer is cast to ItemType without checking it against the enum's defined
			// members.
			_arenaClearRewardType = (ItemType)(Convert.ToInt32( splitData[2] ));
			_arenaClearRewardNo = Convert.ToInt32( splitData[3] );
			_arenaClearRewardAmount = Convert.ToInt32( splitData[4] );
		}

		public int no
		{
			get{ return _no; }
		}

		public int openRegion
		{
			get{ return _openRegion; }
		}

		public ItemType arenaClearRewardType
		{
			get{ return _arenaClearRewardType; }
		}

		public int arenaClearRewardNo
		{
			get{ return _arenaClearRewardNo; }
		}

		public int arenaClearRewardAmount
		{
			get{ return _arenaClearRewardAmount; }
		}
	}

	internal class TableWeeklyEventDungeonList : GSingleton<TableWeeklyEventDungeonList>
	{
		Language _localize;

		Dictionary<int, TableWeeklyEventDungeonListData> _sheet = new Dictionary<int, TableWeeklyEventDungeonListData>();

		public TableWeeklyEventDungeonList()
		{
			TextAsset textAsset = (TextAsset)ResourceLoader.LoadResource( "TableData/203_WeeklyEventDungeonList", typeof(TextAsset) );

			string[] lines = textAsset.text.Split('\n');
			// Starts at 1 to skip the header line. Text after a '\r' is dropped, and lines with at
			// most one tab-separated element are ignored.
			for( int i = 1 ; i < lines.Length ; ++i )
			{
				string[] lineTexts = lines[i].Split('\r');
				string[] splitElements = lineTexts[0].Split('\t');

				if( splitElements.Length <= 1 ) continue;

				TableWeeklyEventDungeonListData tableData = new TableWeeklyEventDungeonListData(splitElements);
				// A duplicate row number throws ArgumentException from Add.
				_sheet.Add( tableData.no, tableData );
			}
		}

		public Language localize
		{
			get{ return _localize; }
		}	
		
		public static int GetTableCount()
		{
			return instance._sheet.Count;
		}

		public static TableWeeklyEventDungeonListData GetData( int tableNo )
		{
			// An unknown tableNo throws KeyNotFoundException without the log line the field
			// getters write first.
			return instance._sheet[tableNo];
		}
		
		public static Dictionary<int, TableWeeklyEventDungeonListData> GetSheet()
		{
			return instance._sheet;
		}
		
		
			
		public static int GetNo( int tableNo )
		{
			// A missing key is logged here, and the indexer below then still throws
			// KeyNotFoundException.
			if( !instance._sheet.ContainsKey(tableNo) )
			{
				Debug.LogError(string.Concat(  "The key is not valid : " , tableNo));
			}

			return instance._sheet[tableNo].no;
		}
		
			
		public static int GetOpenRegion( int tableNo )
		{
			if( !instance._sheet.ContainsKey(tableNo) )
			{
				Debug.LogError(string.Concat(  "The key is not valid : " , tableNo));
			}

			return instance._sheet[tableNo].openRegion;
		}
		
		
		public static ItemType GetArenaClearRewardType( int tableNo )
		{
			if( !instance._sheet.ContainsKey(tableNo) )
			{
				Debug.LogError(string.Concat(  "The key is not valid : " , tableNo));
			}

			return instance._sheet[tableNo].arenaClearRewardType;
		}
		
			
		public static int GetArenaClearRewardNo( int tableNo )
		{
			if( !instance._sheet.ContainsKey(tableNo) )
			{
				Debug.LogError(string.Concat(  "The key is not valid : " , tableNo));
			}

			return instance._sheet[tableNo].arenaClearRewardNo;
		}
		
			
		public static int GetArenaClearRewardAmount( int tableNo )
		{
			if( !instance._sheet.ContainsKey(tableNo) )
			{
				Debug.LogError(string.Concat(  "The key is not valid : " , tableNo));
			}

			return instance._sheet[tableNo].arenaClearRewardAmount;
		}
		
		
	}
}
