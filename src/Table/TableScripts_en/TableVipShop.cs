/*
 * Loads the VIP shop table from a tab-separated text resource into a dictionary keyed by row
 * number. Each row carries up to six seed numbers. Static getters read a row's seed list, or one
 * seed by position, through the shared instance. This table has no localized overlay.
 */
#region Additional Using

#endregion Additional Using

using System;
using UnityEngine;
using System.Collections.Generic;

namespace Creatures
{
	public class TableVipShopData
	{
		protected int _no;
		protected List<int> _vipShopSeedList = new List<int>();
		
		public TableVipShopData(string[] splitData)
		{
			_no = Convert.ToInt32( splitData[0] );
			// Each of columns 1 to 6 is added only when it is not exactly "-1". For the row
			// "3\t10\t-1\t12\t-1\t-1\t-1" the list is [10, 12], so a seed's position can differ
			// from its column. A row needs at least seven columns or the constructor throws
			// IndexOutOfRangeException.
			if(splitData[1] != "-1") _vipShopSeedList.Add( Convert.ToInt32( splitData[1]) );
			if(splitData[2] != "-1") _vipShopSeedList.Add( Convert.ToInt32( splitData[2]) );
			if(splitData[3] != "-1") _vipShopSeedList.Add( Convert.ToInt32( splitData[3]) );
			if(splitData[4] != "-1") _vipShopSeedList.Add( Convert.ToInt32( splitData[4]) );
			if(splitData[5] != "-1") _vipShopSeedList.Add( Convert.ToInt32( splitData[5]) );
			if(splitData[6] != "-1") _vipShopSeedList.Add( Convert.ToInt32( splitData[6]) );
		}

		public int no
		{
			get{ return _no; }
		}

		public List<int> vipShopSeedList
		{
			get{ return _vipShopSeedList; }
		}
	}

	internal class TableVipShop : GSingleton<TableVipShop>
	{
		Language _localize;

		Dictionary<int, TableVipShopData> _sheet = new Dictionary<int, TableVipShopData>();

		public TableVipShop()
		{
			TextAsset textAsset = (TextAsset)ResourceLoader.LoadResource( "TableData/523_VipShop", typeof(TextAsset) );

			string[] lines = textAsset.text.Split('\n');
			for( int i = 1 ; i < lines.Length ; ++i )
			{
				string[] lineTexts = lines[i].Split('\r');
				string[] splitElements = lineTexts[0].Split('\t');

				if( splitElements.Length <= 1 ) continue;

				TableVipShopData tableData = new TableVipShopData(splitElements);
				// A repeated row number makes Add throw ArgumentException.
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

		public static TableVipShopData GetData( int tableNo )
		{
			return instance._sheet[tableNo];
		}
		
		public static Dictionary<int, TableVipShopData> GetSheet()
		{
			return instance._sheet;
		}
		
		
			
		public static int GetNo( int tableNo )
		{
			if( !instance._sheet.ContainsKey(tableNo) )
			{
				Debug.LogError(string.Concat(  "The key is not valid : " , tableNo));
			}

			return instance._sheet[tableNo].no;
		}
		
		
		public static List<int> GetVipShopSeedList( int tableNo )
		{
			if( !instance._sheet.ContainsKey(tableNo) )
			{
				Debug.LogError(string.Concat(  "The key is not valid : " , tableNo));
			}

			return instance._sheet[tableNo].vipShopSeedList;
		}
		
		public static int GetVipShopSeedByOrder( int tableNo, int order )
		{
			if( !instance._sheet.ContainsKey(tableNo) )
			{
				Debug.LogError(string.Concat(  "The key is not valid : " , tableNo));
			}

			// order counts only the seeds that were kept. For the example row above, order 1
			// returns 12.
			return instance._sheet[tableNo].vipShopSeedList[order];
		}
		
	}
}
