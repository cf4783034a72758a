/*
 * Parses the fixed raid list table into rows, each holding a no and up to eight raid numbers, and
 * keeps them in a singleton dictionary keyed by no. The constructor reads the resource once, and
 * the static getters return a row, its list or one list entry. A missing key is logged, and then
 * the indexer throws KeyNotFoundException.
 */
namespace Creatures
{
	using System.Collections.Generic;
	using System;
	using Debug = UnityEngine.Debug;

	
	public class TableFixedRaidListData
	{
		protected int _no;
		protected List<int> _fixedRaidNoList = new List<int>();
	
		/// <summary>
		/// Columns 1 through 8 are appended in order, skipping any "-1" cell, so the list is packed
		/// with no gaps. Example: the fields 2,101,-1,103,-1,-1,-1,-1,-1 give no 2 and the list
		/// [101,103], where index 1 came from column 3. A row needs nine fields, or
		/// IndexOutOfRangeException is thrown.
		/// </summary>
		public TableFixedRaidListData(string[] splitData)
		{
			_no = Convert.ToInt32( splitData[0]);
			if(splitData[1] != "-1")
			{
				_fixedRaidNoList.Add(Convert.ToInt32( splitData[1]));
			}
			if(splitData[2] != "-1")
			{
				_fixedRaidNoList.Add(Convert.ToInt32( splitData[2]));
			}
			if(splitData[3] != "-1")
			{
				_fixedRaidNoList.Add(Convert.ToInt32( splitData[3]));
			}
			if(splitData[4] != "-1")
			{
				_fixedRaidNoList.Add(Convert.ToInt32( splitData[4]));
			}
			if(splitData[5] != "-1")
			{
				_fixedRaidNoList.Add(Convert.ToInt32( splitData[5]));
			}
			if(splitData[6] != "-1")
			{
				_fixedRaidNoList.Add(Convert.ToInt32( splitData[6]));
			}
			if(splitData[7] != "-1")
			{
				_fixedRaidNoList.Add(Convert.ToInt32( splitData[7]));
			}
			if(splitData[8] != "-1")
			{
				_fixedRaidNoList.Add(Convert.ToInt32( splitData[8]));
			}
		}

		public int no						        { get { return _no;						 	} }
		public List<int> fixedRaidNoList			{ get { return _fixedRaidNoList;		    } }
	}
				
	
	internal class TableFixedRaidList  : GSingleton< TableFixedRaidList  >
	{
		private Language _localize;

		private Dictionary<int, TableFixedRaidListData> _sheet = new Dictionary<int, TableFixedRaidListData>();
	
		public TableFixedRaidList()
		{
			UnityEngine.TextAsset table = (UnityEngine.TextAsset)ResourceLoader.LoadResource("TableData/321_FixedRaidList" , typeof(UnityEngine.TextAsset));

			// The header line is skipped; '\r' is stripped, and lines with at most one tab field
			// are ignored.
			string[] words = table.text.Split('\n');
			for (int line = 1; line < words.Length; ++line)
			{
				string[] splitData  = words[line].Split('\r');
				string[] splitData1 = splitData[0].Split('\t');
				if (splitData1.Length <= 1)
				continue;
		
				TableFixedRaidListData data = new TableFixedRaidListData(splitData1);
				// A repeated no throws ArgumentException from Add.
				_sheet.Add(data.no , data);		
					                                                                                                                                                                            
			}
		}
		
		public Language localize 
		{
			get { return _localize; }
		}
		
		public static int GetTableCount()
		{			
				   return instance._sheet.Count;
		}
		
		public static TableFixedRaidListData GetData(int tableNo)
		{			
				   return instance._sheet[tableNo];
		}
		
		/// <summary>
		/// Returns the live dictionary, not a copy.
		/// </summary>
		public static Dictionary<int, TableFixedRaidListData> GetSheet()
		{			
				   return instance._sheet;
		}
		
			      
		public static int GetNo( int tableNo )
		{						
			if(instance._sheet.ContainsKey( tableNo ) == false)
			{
				Debug.LogError("The key is not valid : " + tableNo );							
			}
			
		    return instance._sheet[tableNo].no;
		}
			
			
		public static List<int> GetFixedRaidNoList( int tableNo )
		{						
			if(instance._sheet.ContainsKey( tableNo ) == false)
			{
				Debug.LogError("The key is not valid : " + tableNo );							
			}
			
		    return instance._sheet[tableNo].fixedRaidNoList;
		}
			
		/// <summary>
		/// order indexes the packed list, not the column, and an out-of-range value throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		public static int GetFixedRaidNoByOrder(int tableNo , int order)
		{						
			if(instance._sheet.ContainsKey( tableNo ) == false)
			{
				Debug.LogError("The key is not valid : " + tableNo );							
			}
			
		    return instance._sheet[tableNo].fixedRaidNoList[order];
		}
		
	
	}
}
