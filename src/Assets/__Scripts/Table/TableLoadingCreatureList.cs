/*
 * Loads a two-column tab-separated table once, when the TableLoadingCreatureList singleton is
 * built. It maps each row number to a loading creature number and exposes the result through
 * static getters on that instance.
 */
using UnityEngine;
using System.Collections.Generic;
using Creatures;

namespace Creatures
{
	/*===============================================================
	* Summery : Basic Data
	===============================================================*/
	public class TableLoadingCreatureListData
	{
		protected	int						_no;
		protected	int						_loadingCreatureNo;

		/// <summary>
		/// Reads only columns 0 and 1 and ignores any extra columns. Non-integer text throws
		/// FormatException during the load.
		/// </summary>
		public TableLoadingCreatureListData(string[] splitData)
		{
			_no								= System.Convert.ToInt32(splitData[0]);
			_loadingCreatureNo				= System.Convert.ToInt32(splitData[1]);
		}


		public int								no
		{
			get { return _no; }
		}
		
		public int								loadingCreatureNo
		{
			get { return _loadingCreatureNo; }
		}

	}

	/*===============================================================
	* Summery : Direct access static class
	===============================================================*/
	class TableLoadingCreatureList : GSingleton<TableLoadingCreatureList>
	{
		private			Language										_localize;
		
		// Basic data table
		private	Dictionary<int, TableLoadingCreatureListData>	_sheet		= new Dictionary<int, TableLoadingCreatureListData>();


		/*===============================================================
		* Summery : Constructor
		===============================================================*/
    	public TableLoadingCreatureList()
    	{
			// Lines are parsed as in the other tables: the first line is skipped as a header, '\r'
			// is trimmed, and lines with one or fewer tab fields are skipped.
			TextAsset text = (TextAsset)ResourceLoader.LoadResource("TableData/117_LoadingCreatureList", typeof(TextAsset));
				
			string[] lines 			= text.text.Split('\n');
			for (int i=1 ; i<lines.Length; ++i)
			{
				string[] strings	= lines[i].Split('\r');
				string[] splitData 	= strings[0].Split('\t');
				if (1 >= splitData.Length) 
					continue;
				
				TableLoadingCreatureListData data = new TableLoadingCreatureListData(splitData);
				// A repeated row number makes Dictionary.Add throw ArgumentException.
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
		public static TableLoadingCreatureListData GetData(int tableNo)
		{										  
			// There is no key check here, so a missing number throws KeyNotFoundException.
			return instance._sheet[tableNo];
		}


		/*===============================================================
		* Summery : Get table data struct
		===============================================================*/
		public static Dictionary<int, TableLoadingCreatureListData> GetSheet()
		{
			// Returns the live dictionary rather than a copy, so changes made through it affect
			// every caller.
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


		public static int GetLoadingCreatureNo(int tableNo)
		{
			// The check only logs a missing key, and the indexing below still throws for it.
			if (false == instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : " + tableNo);

			return instance._sheet[tableNo].loadingCreatureNo;
		}

	}

}
