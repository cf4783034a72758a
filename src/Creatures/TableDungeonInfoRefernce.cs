/*
 * Loads a tab-separated text table from resources into a dictionary of
 * TableDungeonInfoRefernceData rows keyed by each row's no, and exposes static lookups over the
 * singleton instance. The constructor does all the parsing once, and every getter then reads the
 * shared _sheet. The per-field getters check the key and log an error first, but they still index
 * the dictionary, so a missing key is logged and then throws KeyNotFoundException. The ByOrder
 * getters index into a row's list, so order must lie in 0..Count-1.
 */
namespace Creatures
{
	using System.Collections.Generic;
	using System;
	using Debug = UnityEngine.Debug;


	internal class TableDungeonInfoRefernce  : GSingleton< TableDungeonInfoRefernce  >
	{
		private Language _localize;

		/// <summary>
		/// Rows keyed by their no column; filled only in the constructor.
		/// </summary>
		private Dictionary<int, TableDungeonInfoRefernceData> _sheet = new Dictionary<int, TableDungeonInfoRefernceData>();
	
		public TableDungeonInfoRefernce()
		{
			UnityEngine.TextAsset table = (UnityEngine.TextAsset)ResourceLoader.LoadResource("TableData/205_DungeonInfoRefernce.txt" , typeof(UnityEngine.TextAsset));

			string[] words = table.text.Split('\n');
			for (int line = 1; line < words.Length; ++line)
			{
				string[] splitData  = words[line].Split('\r');
				string[] splitData1 = splitData[0].Split('\t');
				// Blank lines, such as the empty string after a final newline, have at most one
				// field and are skipped.
				if (splitData1.Length <= 1)
				continue;
		
				TableDungeonInfoRefernceData data = new TableDungeonInfoRefernceData(splitData1);
				// Add throws ArgumentException if two rows share the same no, so a duplicate key
				// stops the load.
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
		
		public static TableDungeonInfoRefernceData GetData(int tableNo)
		{			
				   return instance._sheet[tableNo];
		}
		
		/// <summary>
		/// Returns the live dictionary, not a copy, so a caller's changes affect every later
		/// lookup.
		/// </summary>
		public static Dictionary<int, TableDungeonInfoRefernceData> GetSheet()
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
			
			
		public static List<int> GetAreaNoList( int tableNo )
		{						
			if(instance._sheet.ContainsKey( tableNo ) == false)
			{
				Debug.LogError("The key is not valid : " + tableNo );							
			}
			
		    return instance._sheet[tableNo].areaNoList;
		}
			
		public static int GetAreaNoByOrder(int tableNo , int order)
		{						
			if(instance._sheet.ContainsKey( tableNo ) == false)
			{
				Debug.LogError("The key is not valid : " + tableNo );							
			}
			
		    // order is a zero-based index into the row's list; a value out of range throws
		    // ArgumentOutOfRangeException.
		    return instance._sheet[tableNo].areaNoList[order];
		}
			
		public static List<int> GetDungeonAppearList( int tableNo )
		{						
			if(instance._sheet.ContainsKey( tableNo ) == false)
			{
				Debug.LogError("The key is not valid : " + tableNo );							
			}
			
		    return instance._sheet[tableNo].dungeonAppearList;
		}
			
		public static int GetDungeonAppearByOrder(int tableNo , int order)
		{						
			if(instance._sheet.ContainsKey( tableNo ) == false)
			{
				Debug.LogError("The key is not valid : " + tableNo );							
			}
			
		    return instance._sheet[tableNo].dungeonAppearList[order];
		}
			
		public static List<int> GetDungeonDropList( int tableNo )
		{						
			if(instance._sheet.ContainsKey( tableNo ) == false)
			{
				Debug.LogError("The key is not valid : " + tableNo );							
			}
			
		    return instance._sheet[tableNo].dungeonDropList;
		}
			
		public static int GetDungeonDropByOrder(int tableNo , int order)
		{						
			if(instance._sheet.ContainsKey( tableNo ) == false)
			{
				Debug.LogError("The key is not valid : " + tableNo );							
			}
			
		    return instance._sheet[tableNo].dungeonDropList[order];
		}
			
		public static List<int> GetDungeonDropTypeList( int tableNo )
		{						
			if(instance._sheet.ContainsKey( tableNo ) == false)
			{
				Debug.LogError("The key is not valid : " + tableNo );							
			}
			
		    return instance._sheet[tableNo].dungeonDropTypeList;
		}
			
		public static int GetDungeonDropTypeByOrder(int tableNo , int order)
		{						
			if(instance._sheet.ContainsKey( tableNo ) == false)
			{
				Debug.LogError("The key is not valid : " + tableNo );							
			}
			
		    return instance._sheet[tableNo].dungeonDropTypeList[order];
		}
		
	
	}
}
