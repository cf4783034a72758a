/*
 * Defines the row type for the creature mix process table and a singleton that loads it from a
 * tab-separated text resource into a dictionary keyed by each row's no. Rows go through the same
 * header skip, carriage-return strip and tab split as the other tables.
 * TableCreatureMixProcessData then converts them, turning two grade columns into a list that
 * leaves out -1 cells. The per-field getters log an unknown key and then let the indexer throw;
 * GetMixCreatureGradeByOrder also indexes into the grade list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Creatures;

namespace Creatures
{
	public class TableCreatureMixProcessData
	{
		protected int 				_no;												// 1	
		protected int 				_rarity;											// 2	
		protected int 				_requireCreatureLevel;								// 3	
		protected int 				_requireUpgradeTier;								// 4	
		protected int 				_requireSkillLevel;									// 5	
		/// <summary>
		/// Holds zero, one or two grades from columns 6 and 7, in column order. It has no numbered
		/// column of its own, which is why the next field is column 8.
		/// </summary>
		protected List<Creatures.CreatureGrade> _mixCreatureGradeList = new List<Creatures.CreatureGrade>();
		protected int 				_resultMixRate;										// 8	
		
		/// <summary>
		/// Reads eight fields, index 0 to 7, and throws IndexOutOfRangeException if the row is
		/// shorter. For the row "5\t3\t30\t2\t4\t2\t-1\t50", no is 5, the grade list holds only
		/// (CreatureGrade)2, and resultMixRate is 50.
		/// </summary>
		public TableCreatureMixProcessData(string[] splitData)
		{
			_no = System.Convert.ToInt32(splitData[0]);									// 1
			_rarity = System.Convert.ToInt32(splitData[1]);								// 2
			_requireCreatureLevel = System.Convert.ToInt32(splitData[2]);				// 3
			_requireUpgradeTier = System.Convert.ToInt32(splitData[3]);					// 4
			_requireSkillLevel = System.Convert.ToInt32(splitData[4]);					// 5
			
			// The test is an exact string match against "-1", and such a cell adds nothing. Any
			// other text must parse as an integer and is cast straight to CreatureGrade.
			if( splitData[5] != "-1" )
				_mixCreatureGradeList.Add( (Creatures.CreatureGrade)System.Convert.ToInt32(splitData[5]) );		// 6
			
			// Checked after column 6, so when column 6 is -1 and column 7 is not, column 7's grade
			// lands at index 0.
			if( splitData[6] != "-1" )
				_mixCreatureGradeList.Add( (Creatures.CreatureGrade)System.Convert.ToInt32(splitData[6]) );		// 7
			
			_resultMixRate = System.Convert.ToInt32(splitData[7]);						// 8		
		}
		
		public int no
		{
			get
			{
				return _no;
			}
		}
		
		public int rarity
		{
			get
			{
				return _rarity;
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
		
		/// <summary>
		/// Returns the row's own list rather than a copy, so changes made by a caller persist in
		/// the table.
		/// </summary>
		public List<Creatures.CreatureGrade> mixCreatureGradeList
		{
			get
			{
				return _mixCreatureGradeList;
			}
		}
		
		public int resultMixRate
		{
			get
			{
				return _resultMixRate;
			}
		}
	}

	internal class TableCreatureMixProcess : GSingleton<TableCreatureMixProcess>
	{
		private Language _localize;
		private Dictionary<int, TableCreatureMixProcessData> _sheet = new Dictionary<int, TableCreatureMixProcessData>(); 
		
		public TableCreatureMixProcess()
		{
			var textAsset = (TextAsset)ResourceLoader.LoadResource(@"TableData/151_CreatureMixProcess", typeof(TextAsset));
			string[] data = textAsset.text.Split('\n');
			
			// Index 0 is the header row and is never parsed.
			for (int n=1; n < data.Length; n++)
			{	
				string[] data2 = data[n].Split('\r');
				string[] splitData = data2[0].Split('\t');
				
				// A trailing empty line splits into one field and is skipped.
				if(splitData.Length <= 1)
					continue;
				
				TableCreatureMixProcessData tableData = new TableCreatureMixProcessData(splitData) ;
				
				// A duplicate no throws ArgumentException from Add and stops the load.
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
			return TableCreatureMixProcess.instance._sheet.Count;
		}
		
		public static TableCreatureMixProcessData GetData(int tableNo)
		{
			return TableCreatureMixProcess.instance._sheet[tableNo];
		}
		
		public static Dictionary<int, TableCreatureMixProcessData> GetSheet()
		{
			return TableCreatureMixProcess.instance._sheet;
		}
		
		public static int GetNo(int tableNo)
		{
			// Only logs. The indexer that follows still throws KeyNotFoundException, and each
			// getter below does the same.
			if(TableCreatureMixProcess.instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError(@"The key is not valid : " + tableNo );
			}
			
			return TableCreatureMixProcess.instance._sheet[tableNo].no;
		}
		
		public static int GetRarity(int tableNo)
		{
			if(TableCreatureMixProcess.instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError(@"The key is not valid : " + tableNo );
			}
			
			return TableCreatureMixProcess.instance._sheet[tableNo].rarity;
		}
		
		public static int GetRequireCreatureLevel(int tableNo)
		{
			if(TableCreatureMixProcess.instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError(@"The key is not valid : " + tableNo );
			}
			
			return TableCreatureMixProcess.instance._sheet[tableNo].requireCreatureLevel;
		}
		
		public static int GetRequireUpgradeTier(int tableNo)
		{
			if(TableCreatureMixProcess.instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError(@"The key is not valid : " + tableNo );
			}
			
			return TableCreatureMixProcess.instance._sheet[tableNo].requireUpgradeTier;
		}
		
		public static int GetRequireSkillLevel(int tableNo)
		{
			if(TableCreatureMixProcess.instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError(@"The key is not valid : " + tableNo );
			}
			
			return TableCreatureMixProcess.instance._sheet[tableNo].requireSkillLevel;
		}
		
		public static List<Creatures.CreatureGrade> GetMixCreatureGradeList(int tableNo)
		{
			if(TableCreatureMixProcess.instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError(@"The key is not valid : " + tableNo );
			}
			
			return TableCreatureMixProcess.instance._sheet[tableNo].mixCreatureGradeList;
		}
		
		/// <summary>
		/// order is a zero-based index into the filtered list, so the valid values depend on how
		/// many grade cells were not -1. For example, order 1 on a row with one grade throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		public static Creatures.CreatureGrade GetMixCreatureGradeByOrder(int tableNo, int order)
		{
			if(TableCreatureMixProcess.instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError(@"The key is not valid : " + tableNo );
			}
			
			return TableCreatureMixProcess.instance._sheet[tableNo].mixCreatureGradeList[order];
		}
		
		/// <summary>
		/// Reads column 8, which the constructor took from splitData[7].
		/// </summary>
		public static int GetResultMixRate(int tableNo)
		{
			if(TableCreatureMixProcess.instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError(@"The key is not valid : " + tableNo );
			}
			
			return TableCreatureMixProcess.instance._sheet[tableNo].resultMixRate;
		}
	};
}
