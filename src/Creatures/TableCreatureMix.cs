/*
 * Defines the row type for the creature mix table and a singleton that parses that table from a
 * tab-separated text resource into a dictionary keyed by the row's no. The constructor reads each
 * line after the header and passes its tab fields to TableCreatureMixData. That type converts
 * columns 0 to 5 to integers and keeps column 6 as text, and the row is then stored. Static
 * getters look rows up by number; the per-field ones log an unknown key before the dictionary
 * indexer throws.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Creatures;

namespace Creatures
{
	public class TableCreatureMixData
	{
		/// <summary>
		/// The numbered trailing comments count columns from 1, so column N here is splitData[N-1]
		/// in the constructor.
		/// </summary>
		protected int 		_no;														// 1	
		protected int 		_requireCreatureLevel;										// 2	
		protected int 		_requireUpgradeTier;										// 3	
		protected int 		_requireSkillLevel;											// 4	
		protected int 		_resultRate;												// 5	
		protected int 		_remixResultRate;											// 6	
		protected string 	_creatureStoneIconName;										// 7  크리쳐 소환석 아이콘 이름
		
		/// <summary>
		/// Expects at least seven fields: fewer makes splitData[6] throw IndexOutOfRangeException,
		/// and a non-numeric or empty cell in the first six makes Convert.ToInt32 throw
		/// FormatException. For example, the row "12\t30\t2\t5\t80\t40\tstone_a" yields no 12,
		/// requireCreatureLevel 30, resultRate 80 and remixResultRate 40.
		/// </summary>
		public TableCreatureMixData(string[] splitData)
		{
			_no = System.Convert.ToInt32(splitData[0]);									// 1
			_requireCreatureLevel = System.Convert.ToInt32(splitData[1]);				// 2
			_requireUpgradeTier = System.Convert.ToInt32(splitData[2]);					// 3
			_requireSkillLevel = System.Convert.ToInt32(splitData[3]);					// 4
			_resultRate = System.Convert.ToInt32(splitData[4]);							// 5
			_remixResultRate = System.Convert.ToInt32(splitData[5]);					// 6
			// Taken as raw text with no trimming, so any spaces in the cell stay part of the name.
			_creatureStoneIconName = splitData[6];										// 7  크리쳐 소환석 아이콘 이름		
		}
		
		public int no
		{
			get
			{
				return _no;
			}
		}
		
		public int requireCreatureLevel
		{
			get
			{
				return _requireCreatureLevel;
			}
		}
		
		public int requireUpgradeTier
		{
			get
			{
				return _requireUpgradeTier;
			}
		}
		
		public int requireSkillLevel
		{
			get
			{
				return _requireSkillLevel;
			}
		}
		
		public int resultRate
		{
			get
			{
				return _resultRate;
			}
		}
		
		public int remixResultRate
		{
			get
			{
				return _remixResultRate;
			}
		}
		
		public string creatureStoneIconName
		{
			get
			{
				return _creatureStoneIconName;
			}
		}
	}

	internal class TableCreatureMix : GSingleton<TableCreatureMix>
	{
		private Language _localize;
		private Dictionary<int, TableCreatureMixData> _sheet = new Dictionary<int, TableCreatureMixData>(); 
		
		public TableCreatureMix()
		{
			var textAsset = (TextAsset)ResourceLoader.LoadResource(@"TableData/116_CreatureMix", typeof(TextAsset));
			string[] data = textAsset.text.Split('\n');
			
			// Skips the header line at index 0. The '\r' split below strips a Windows line ending
			// before the tab split.
			for (int n=1; n < data.Length; n++)
			{	
				string[] data2 = data[n].Split('\r');
				string[] splitData = data2[0].Split('\t');
				
				// Rows with one field or fewer, such as the empty string left after a final
				// newline, are skipped.
				if(splitData.Length <= 1)
					continue;
				
				TableCreatureMixData tableData = new TableCreatureMixData(splitData) ;
				
				// A repeated no makes Add throw ArgumentException, which stops the load partway.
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
			return TableCreatureMix.instance._sheet.Count;
		}
		
		public static TableCreatureMixData GetData(int tableNo)
		{
			return TableCreatureMix.instance._sheet[tableNo];
		}
		
		public static Dictionary<int, TableCreatureMixData> GetSheet()
		{
			// Hands out the shared dictionary itself, so changes made by a caller are seen by all
			// getters.
			return TableCreatureMix.instance._sheet;
		}
		
		public static int GetNo(int tableNo)
		{
			// Logs only. The indexer on the next line still throws KeyNotFoundException when the
			// key is absent, as in every getter below.
			if(TableCreatureMix.instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError(@"The key is not valid : " + tableNo );
			}
			
			return TableCreatureMix.instance._sheet[tableNo].no;
		}
		
		public static int GetRequireCreatureLevel(int tableNo)
		{
			if(TableCreatureMix.instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError(@"The key is not valid : " + tableNo );
			}
			
			return TableCreatureMix.instance._sheet[tableNo].requireCreatureLevel;
		}
		
		public static int GetRequireUpgradeTier(int tableNo)
		{
			if(TableCreatureMix.instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError(@"The key is not valid : " + tableNo );
			}
			
			return TableCreatureMix.instance._sheet[tableNo].requireUpgradeTier;
		}
		
		public static int GetRequireSkillLevel(int tableNo)
		{
			if(TableCreatureMix.instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError(@"The key is not valid : " + tableNo );
			}
			
			return TableCreatureMix.instance._sheet[tableNo].requireSkillLevel;
		}
		
		public static int GetResultRate(int tableNo)
		{
			if(TableCreatureMix.instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError(@"The key is not valid : " + tableNo );
			}
			
			return TableCreatureMix.instance._sheet[tableNo].resultRate;
		}
		
		public static int GetRemixResultRate(int tableNo)
		{
			if(TableCreatureMix.instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError(@"The key is not valid : " + tableNo );
			}
			
			return TableCreatureMix.instance._sheet[tableNo].remixResultRate;
		}
		
		/// <summary>
		/// Returns the seventh column's text exactly as it was stored at load time.
		/// </summary>
		public static string GetCreatureStoneIconName(int tableNo)
		{
			if(TableCreatureMix.instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError(@"The key is not valid : " + tableNo );
			}
			
			return TableCreatureMix.instance._sheet[tableNo].creatureStoneIconName;
		}
	};
}
