/*
 * Loads a tab-separated dungeon table from a text resource and keeps each row as a data object
 * keyed by its number. The rows are read once, in the constructor of the GSingleton instance.
 * Every static accessor reads that same dictionary through the instance. The per-field getters
 * look up a row by number, log an error if it is missing, and then return a whole list from that
 * row or one element of it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Debug = UnityEngine.Debug;
using TextAsset = UnityEngine.TextAsset;
using Stopwatch = System.Diagnostics.Stopwatch;

namespace Creatures
{
	internal class TableDungeonInfoReference : GSingleton< TableDungeonInfoReference >
	{
		//-----------------------------------------------------------------------------------------
		private Language _localize;
		/// <summary>
		/// Filled in the constructor. GetSheet hands out this same dictionary, so entries that
		/// callers add or remove change what every later lookup sees.
		/// </summary>
		private Dictionary<int, TableDungeonInfoReferenceData> _sheet = new Dictionary<int, TableDungeonInfoReferenceData> ();
		//-----------------------------------------------------------------------------------------
		public TableDungeonInfoReference ()
		{
			string tableFileName = "TableData/206_DungeonInfoReference";
			TextAsset textAsset = (TextAsset)ResourceLoader.LoadResource (tableFileName, typeof(TextAsset));			
			// The loop starts at index 1, so the first line is treated as a header and never
			// parsed.
			string[] lines = textAsset.text.Split ('\n');
			
			for (int i = 1; i < lines.Length; i++){
				// Splitting on '\r' and keeping the first part strips the carriage return that
				// CRLF files leave at the end of each line, e.g. "3\tA\r" becomes "3\tA".
				string[] lineToken = lines[i].Split ('\r');
				string[] tokens = lineToken[0].Split ('\t');
				
				// Blank lines give a single token and are skipped. This includes the empty string
				// that follows a final newline, as well as lines with no tab.
				if (tokens.Length <= 1){
					continue;
				}
				
				TableDungeonInfoReferenceData data = new TableDungeonInfoReferenceData (tokens);
				
				// Dictionary.Add throws ArgumentException when two rows share the same no, which
				// stops the rest of the file from loading.
				_sheet.Add (data.no, data);
			}
		}
		//-----------------------------------------------------------------------------------------	
		public Language localize { get { return _localize; } }
		//-----------------------------------------------------------------------------------------
		//-----------------------------------------------------------------------------------------
		public static int GetTableCount ()
		{
			return GSingleton<TableDungeonInfoReference>.instance._sheet.Count;
		}
		//-----------------------------------------------------------------------------------------
		public static TableDungeonInfoReferenceData GetData (int tableNo)
		{
			// Unlike the per-field getters, this logs nothing and throws KeyNotFoundException for
			// an unknown number.
			return GSingleton<TableDungeonInfoReference>.instance._sheet [tableNo];
		}
		//-----------------------------------------------------------------------------------------
		public static Dictionary< int, TableDungeonInfoReferenceData > GetSheet ()
		{
			return GSingleton<TableDungeonInfoReference>.instance._sheet;
		}
		//-----------------------------------------------------------------------------------------	
		public static int GetNo (int tableNo)
		{
			// A missing key is only logged here. The indexer on the next statement still throws
			// KeyNotFoundException, so the caller gets both the log line and the exception.
			if (!GSingleton<TableDungeonInfoReference>.instance._sheet.ContainsKey (tableNo)) {
				Debug.LogError ("The key is not valid : " + tableNo);
			}
			return GSingleton<TableDungeonInfoReference>.instance._sheet [tableNo].no;
		}
		//-----------------------------------------------------------------------------------------	
		public static List<int> GetAreaNoList (int tableNo)
		{
			if (!GSingleton<TableDungeonInfoReference>.instance._sheet.ContainsKey (tableNo)) {
				Debug.LogError ("The key is not valid : " + tableNo);
			}
			return GSingleton<TableDungeonInfoReference>.instance._sheet [tableNo].areaNoList;
		}
		//-----------------------------------------------------------------------------------------
		public static int GetAreaNoByOrder (int tableNo, int order)
		{
			if (!GSingleton<TableDungeonInfoReference>.instance._sheet.ContainsKey (tableNo)) {
				Debug.LogError ("The key is not valid : " + tableNo);
			}
			// order is a zero-based index into the row's area list. Values outside 0 to Count-1
			// throw ArgumentOutOfRangeException after the key check.
			return GSingleton<TableDungeonInfoReference>.instance._sheet [tableNo].areaNoList [order];
		}
		//-----------------------------------------------------------------------------------------	
		public static List<int> GetDungeonAppearList (int tableNo)
		{
			if (!GSingleton<TableDungeonInfoReference>.instance._sheet.ContainsKey (tableNo)) {
				Debug.LogError ("The key is not valid : " + tableNo);
			}
			return GSingleton<TableDungeonInfoReference>.instance._sheet [tableNo].dungeonAppearList;
		}
		//-----------------------------------------------------------------------------------------
		public static int GetDungeonAppearByOrder (int tableNo, int order)
		{
			if (!GSingleton<TableDungeonInfoReference>.instance._sheet.ContainsKey (tableNo)) {
				Debug.LogError ("The key is not valid : " + tableNo);
			}
			// Same lookup as the area getter. An unknown tableNo logs and then throws, and an
			// out-of-range order throws ArgumentOutOfRangeException.
			return GSingleton<TableDungeonInfoReference>.instance._sheet [tableNo].dungeonAppearList [order];
		}
		//-----------------------------------------------------------------------------------------	
		public static List<int> GetDungeonDropList (int tableNo)
		{
			if (!GSingleton<TableDungeonInfoReference>.instance._sheet.ContainsKey (tableNo)) {
				Debug.LogError ("The key is not valid : " + tableNo);
			}
			return GSingleton<TableDungeonInfoReference>.instance._sheet [tableNo].dungeonDropList;
		}
		//-----------------------------------------------------------------------------------------
		public static int GetDungeonDropByOrder (int tableNo, int order)
		{
			if (!GSingleton<TableDungeonInfoReference>.instance._sheet.ContainsKey (tableNo)) {
				Debug.LogError ("The key is not valid : " + tableNo);
			}
			// order indexes the drop list alone. Nothing here checks that it lines up with the
			// drop type list read by GetDungeonDropTypeByOrder.
			return GSingleton<TableDungeonInfoReference>.instance._sheet [tableNo].dungeonDropList [order];
		}
		//-----------------------------------------------------------------------------------------	
		public static List<int> GetDungeonDropTypeList (int tableNo)
		{
			if (!GSingleton<TableDungeonInfoReference>.instance._sheet.ContainsKey (tableNo)) {
				Debug.LogError ("The key is not valid : " + tableNo);
			}
			return GSingleton<TableDungeonInfoReference>.instance._sheet [tableNo].dungeonDropTypeList;
		}
		//-----------------------------------------------------------------------------------------
		public static int GetDungeonDropTypeByOrder (int tableNo, int order)
		{
			if (!GSingleton<TableDungeonInfoReference>.instance._sheet.ContainsKey (tableNo)) {
				Debug.LogError ("The key is not valid : " + tableNo);
			}
			// Both key checks and the order range follow the same rules as the other ByOrder
			// getters.
			return GSingleton<TableDungeonInfoReference>.instance._sheet [tableNo].dungeonDropTypeList [order];
		}
		//-----------------------------------------------------------------------------------------	
	}
}
