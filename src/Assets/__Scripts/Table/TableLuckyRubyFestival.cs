/*
 * Loads lucky ruby festival rows from a tab-separated table into a dictionary keyed by row number.
 * The load happens once, when the singleton is constructed. Each row keeps up to twenty integer
 * ratios from columns 1 to 20, skipping cells that read "-1", plus two integers from columns 21
 * and 22. Static getters read through the singleton instance and return either a whole row or one
 * field.
 */
using UnityEngine;
using System.Collections.Generic;
using Creatures;

namespace Creatures
{
	/*===============================================================
	* Summery : Basic Data
	===============================================================*/
	public class TableLuckyRubyFestivalData
	{
		protected	int						_no;
		/// <summary>
		/// Holds only the cells that were not "-1", in column order. Its count ranges from 0 to 20,
		/// and an index matches a column only when no earlier cell was skipped.
		/// </summary>
		protected	List<int>				_acquriedRubyRatioList					= new List<int>();
		protected	int						_logExistCondition;
		protected	int						_acquriedMaxRubyValue;

		/// <summary>
		/// Needs at least 23 fields; fewer throw IndexOutOfRangeException during the table load.
		/// </summary>
		public TableLuckyRubyFestivalData(string[] splitData)
		{
			_no								= System.Convert.ToInt32(splitData[0]);
			// Only the exact text "-1" is skipped. For example, cells 1-3 of "10", "-1", "30",
			// with the rest "-1", give the list [10, 30], so order 1 returns 30, which came from
			// column 3.
			if(splitData[1] != "-1") _acquriedRubyRatioList.Add(System.Convert.ToInt32(splitData[1]));
			if(splitData[2] != "-1") _acquriedRubyRatioList.Add(System.Convert.ToInt32(splitData[2]));
			if(splitData[3] != "-1") _acquriedRubyRatioList.Add(System.Convert.ToInt32(splitData[3]));
			if(splitData[4] != "-1") _acquriedRubyRatioList.Add(System.Convert.ToInt32(splitData[4]));
			if(splitData[5] != "-1") _acquriedRubyRatioList.Add(System.Convert.ToInt32(splitData[5]));
			if(splitData[6] != "-1") _acquriedRubyRatioList.Add(System.Convert.ToInt32(splitData[6]));
			if(splitData[7] != "-1") _acquriedRubyRatioList.Add(System.Convert.ToInt32(splitData[7]));
			if(splitData[8] != "-1") _acquriedRubyRatioList.Add(System.Convert.ToInt32(splitData[8]));
			if(splitData[9] != "-1") _acquriedRubyRatioList.Add(System.Convert.ToInt32(splitData[9]));
			if(splitData[10] != "-1") _acquriedRubyRatioList.Add(System.Convert.ToInt32(splitData[10]));
			if(splitData[11] != "-1") _acquriedRubyRatioList.Add(System.Convert.ToInt32(splitData[11]));
			if(splitData[12] != "-1") _acquriedRubyRatioList.Add(System.Convert.ToInt32(splitData[12]));
			if(splitData[13] != "-1") _acquriedRubyRatioList.Add(System.Convert.ToInt32(splitData[13]));
			if(splitData[14] != "-1") _acquriedRubyRatioList.Add(System.Convert.ToInt32(splitData[14]));
			if(splitData[15] != "-1") _acquriedRubyRatioList.Add(System.Convert.ToInt32(splitData[15]));
			if(splitData[16] != "-1") _acquriedRubyRatioList.Add(System.Convert.ToInt32(splitData[16]));
			if(splitData[17] != "-1") _acquriedRubyRatioList.Add(System.Convert.ToInt32(splitData[17]));
			if(splitData[18] != "-1") _acquriedRubyRatioList.Add(System.Convert.ToInt32(splitData[18]));
			if(splitData[19] != "-1") _acquriedRubyRatioList.Add(System.Convert.ToInt32(splitData[19]));
			if(splitData[20] != "-1") _acquriedRubyRatioList.Add(System.Convert.ToInt32(splitData[20]));
			// These two values follow the ratio columns at fixed positions, so they are read no
			// matter how many ratios were skipped.
			_logExistCondition				= System.Convert.ToInt32(splitData[21]);
			_acquriedMaxRubyValue			= System.Convert.ToInt32(splitData[22]);
		}


		public int								no
		{
			get { return _no; }
		}
		
		public List<int>						acquriedRubyRatioList
		{
			get { return _acquriedRubyRatioList; }
		}

		public int								logExistCondition
		{
			get { return _logExistCondition; }
		}
		
		public int								acquriedMaxRubyValue
		{
			get { return _acquriedMaxRubyValue; }
		}

	}

	/*===============================================================
	* Summery : Direct access static class
	===============================================================*/
	class TableLuckyRubyFestival : GSingleton<TableLuckyRubyFestival>
	{
		private			Language										_localize;
		
		// Basic data table
		private	Dictionary<int, TableLuckyRubyFestivalData>	_sheet		= new Dictionary<int, TableLuckyRubyFestivalData>();


		/*===============================================================
		* Summery : Constructor
		===============================================================*/
    	public TableLuckyRubyFestival()
    	{
			// The first line is skipped as a header, '\r' is trimmed, and lines with one or fewer
			// tab fields are skipped.
			TextAsset text = (TextAsset)ResourceLoader.LoadResource("TableData/502_LuckyRubyFestival", typeof(TextAsset));
				
			string[] lines 			= text.text.Split('\n');
			for (int i=1 ; i<lines.Length; ++i)
			{
				string[] strings	= lines[i].Split('\r');
				string[] splitData 	= strings[0].Split('\t');
				if (1 >= splitData.Length) 
					continue;
				
				TableLuckyRubyFestivalData data = new TableLuckyRubyFestivalData(splitData);
				// A repeated row number makes Dictionary.Add throw ArgumentException and stops the
				// load.
				_sheet.Add(data.no, data);
			}
		
		}

        public Language                                                 localize
        {
            get { return _localize; }
        }


		/*===============================================================
		* Summery : Get table data
		===============================================================*/
		public static int GetTableCount()
		{
			return instance._sheet.Count;
		}


		/*===============================================================
		* Summery : Get table data struct
		===============================================================*/
		public static TableLuckyRubyFestivalData GetData(int tableNo)
		{										  
			// There is no key check here, so a missing number throws KeyNotFoundException
			// directly.
			return instance._sheet[tableNo];
		}


		/*===============================================================
		* Summery : Get table data struct
		===============================================================*/
		public static Dictionary<int, TableLuckyRubyFestivalData> GetSheet()
		{
			// Returns the live dictionary, so changes made through it affect every caller.
			return instance._sheet;
		}


		/*===============================================================
		* Summery : Get basic data
		===============================================================*/

		public static int GetNo(int tableNo)
		{
			if (false == instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : " + tableNo);

			return instance._sheet[tableNo].no;
		}


		public static List<int>	GetAcquriedRubyRatioList(int tableNo)
		{
			if (false == instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : " + tableNo);

			// Returns the stored list itself, so changes made by a caller persist into later
			// lookups.
			return instance._sheet[tableNo].acquriedRubyRatioList;
		}


		public static int	GetAcquriedRubyRatioByOrder(int tableNo, int order)
		{
			if (false == instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : " + tableNo);

			// order is a zero-based index into the filtered list and is valid from 0 to Count - 1.
			// Past that it throws ArgumentOutOfRangeException, since the key check above only
			// logs.
			return instance._sheet[tableNo].acquriedRubyRatioList[order];
		}


		public static int GetLogExistCondition(int tableNo)
		{
			if (false == instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : " + tableNo);

			return instance._sheet[tableNo].logExistCondition;
		}


		public static int GetAcquriedMaxRubyValue(int tableNo)
		{
			// Only logs a missing key; the indexing below still throws KeyNotFoundException for
			// it.
			if (false == instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : " + tableNo);

			return instance._sheet[tableNo].acquriedMaxRubyValue;
		}

	}

}
