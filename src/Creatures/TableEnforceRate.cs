/*
 * Parses the enforce-rate table into TableEnforceRateData rows, each holding two int lists built
 * from alternating columns, and keeps them in a singleton dictionary keyed by no. The constructor
 * reads the resource once, and the static getters look up a row and return its lists or a single
 * list entry. A missing key is logged, and then the dictionary indexer throws
 * KeyNotFoundException.
 */
namespace Creatures
{
	using System.Collections.Generic;
	using System;
	using Debug = UnityEngine.Debug;

	
	public class TableEnforceRateData
	{
		protected int _no;
		protected List<int> _enforceSuccessRateList = new List<int>();
		protected List<int> _successExpRateList = new List<int>();
	
		/// <summary>
		/// Columns 1, 3 and 5 feed enforceSuccessRateList, and columns 2, 4 and 6 feed
		/// successExpRateList. A "-1" cell is left out, so each list holds zero to three values
		/// packed without gaps. Example: the fields 3,50,10,-1,20,30,-1 give no 3, an enforce list
		/// [50,30] and an exp list [10,20]; index 1 of the enforce list therefore comes from column
		/// 5, not column 3.
		/// </summary>
		public TableEnforceRateData(string[] splitData)
		{
			// Needs at least seven fields: a shorter row throws IndexOutOfRangeException, and
			// non-numeric text throws FormatException.
			_no = Convert.ToInt32( splitData[0]);
			if(splitData[1] != "-1")
			{
				_enforceSuccessRateList.Add(Convert.ToInt32( splitData[1]));
			}
			if(splitData[2] != "-1")
			{
				_successExpRateList.Add(Convert.ToInt32( splitData[2]));
			}
			if(splitData[3] != "-1")
			{
				_enforceSuccessRateList.Add(Convert.ToInt32( splitData[3]));
			}
			if(splitData[4] != "-1")
			{
				_successExpRateList.Add(Convert.ToInt32( splitData[4]));
			}
			if(splitData[5] != "-1")
			{
				_enforceSuccessRateList.Add(Convert.ToInt32( splitData[5]));
			}
			if(splitData[6] != "-1")
			{
				_successExpRateList.Add(Convert.ToInt32( splitData[6]));
			}
		}

		public int no						        { get { return _no;						 	} }
		public List<int> enforceSuccessRateList		{ get { return _enforceSuccessRateList;		} }
		public List<int> successExpRateList		    { get { return _successExpRateList;	 	    } }
	}
				
	
	internal class TableEnforceRate  : GSingleton< TableEnforceRate  >
	{
		private Language _localize;

		private Dictionary<int, TableEnforceRateData> _sheet = new Dictionary<int, TableEnforceRateData>();
	
		public TableEnforceRate()
		{
			UnityEngine.TextAsset table = (UnityEngine.TextAsset)ResourceLoader.LoadResource("TableData/531_EnforceRate" , typeof(UnityEngine.TextAsset));

			string[] words = table.text.Split('\n');
			for (int line = 1; line < words.Length; ++line)
			{
				string[] splitData  = words[line].Split('\r');
				string[] splitData1 = splitData[0].Split('\t');
				if (splitData1.Length <= 1)
				continue;
		
				TableEnforceRateData data = new TableEnforceRateData(splitData1);
				// A repeated no throws ArgumentException from Add and aborts the load.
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
		
		public static TableEnforceRateData GetData(int tableNo)
		{			
				   return instance._sheet[tableNo];
		}
		
		/// <summary>
		/// Returns the live dictionary, not a copy.
		/// </summary>
		public static Dictionary<int, TableEnforceRateData> GetSheet()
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
			
			
		public static List<int> GetEnforceSuccessRateList( int tableNo )
		{						
			if(instance._sheet.ContainsKey( tableNo ) == false)
			{
				Debug.LogError("The key is not valid : " + tableNo );							
			}
			
		    return instance._sheet[tableNo].enforceSuccessRateList;
		}
			
		/// <summary>
		/// order indexes the compacted list, so after a skipped "-1" cell it no longer matches the
		/// column position. A value out of range throws ArgumentOutOfRangeException.
		/// </summary>
		public static int GetEnforceSuccessRateByOrder(int tableNo , int order)
		{						
			if(instance._sheet.ContainsKey( tableNo ) == false)
			{
				Debug.LogError("The key is not valid : " + tableNo );							
			}
			
		    return instance._sheet[tableNo].enforceSuccessRateList[order];
		}
			
		public static List<int> GetSuccessExpRateList( int tableNo )
		{						
			if(instance._sheet.ContainsKey( tableNo ) == false)
			{
				Debug.LogError("The key is not valid : " + tableNo );							
			}
			
		    return instance._sheet[tableNo].successExpRateList;
		}
			
		public static int GetSuccessExpRateByOrder(int tableNo , int order)
		{						
			if(instance._sheet.ContainsKey( tableNo ) == false)
			{
				Debug.LogError("The key is not valid : " + tableNo );							
			}
			
		    return instance._sheet[tableNo].successExpRateList[order];
		}
		
	
	}
}
