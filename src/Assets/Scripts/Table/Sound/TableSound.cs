/*
 * Loads the sound table from a tab-separated text resource into a dictionary of TableSoundData
 * keyed by row number, using the same row rules as the shop tables. There is no localized file.
 * Nothing here assigns _localize, so localize stays at default(Language). Every static getter
 * reads fields fixed at construction.
 */
namespace Creatures
{
	using System.Collections.Generic;
	using System;
	using Debug = UnityEngine.Debug;
	
	class TableSound : GSingleton<TableSound>
	{
		private Language _localize = default(Language);
		
		private Dictionary<int, TableSoundData> _sheet = new Dictionary<int, TableSoundData>();
		
		public TableSound()
		{
			//! Data Sheet load --------------------------------------------------------
			UnityEngine.TextAsset textAsset = (UnityEngine.TextAsset)ResourceLoader.LoadResource("TableData/900_Sound", typeof(UnityEngine.TextAsset));
			string[] rowString = textAsset.text.Split('\n');
			
			for (int row = 1; row < rowString.Length; ++row)
			{
				// '\r' is stripped and the header is skipped. Lines with at most one column are
				// ignored, and a duplicate row number makes Add throw ArgumentException.
				string[] splitData = rowString[row].Split('\r');	
				string[] colString = splitData[0].Split('\t');
				if (colString.Length <= 1)
					continue;
				
				TableSoundData tableData = new TableSoundData(colString);
				_sheet.Add(tableData.no, tableData);
			}
		}
		
		public Language localize { get { return _localize; } }
		
		public static int GetTableCount()
		{
			return TableSound.instance._sheet.Count;
		}
		
		public static TableSoundData GetData(int tableNo)
		{
			// There is no key check or log here; a missing key throws KeyNotFoundException
			// straight from the indexer.
			return TableSound.instance._sheet[tableNo];
		}
		
		public static Dictionary<int, TableSoundData> GetSheet()
		{
			// Returns the live dictionary, so any change made by the caller alters the table.
			return TableSound.instance._sheet;
		}
		
		public static int GetNo(int tableNo)
		{
			// Only logs the key; the indexer below still throws KeyNotFoundException for a missing
			// key.
			if (TableSound.instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			
			return TableSound.instance._sheet[tableNo].no;
		}
		
		/// <summary>
		/// Being static with an int parameter, this is an overload beside the inherited instance
		/// method object.GetType() and is called as TableSound.GetType(no).
		/// </summary>
		public static string GetType(int tableNo)
		{
			if (TableSound.instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			
			return TableSound.instance._sheet[tableNo].type;
		}
		
		public static int GetLoopable(int tableNo)
		{
			if (TableSound.instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			
			return TableSound.instance._sheet[tableNo].loopable;
		}
		
		public static float GetStartDelay(int tableNo)
		{
			if (TableSound.instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			
			return TableSound.instance._sheet[tableNo].startDelay;
		}
		
		public static float GetLoopDelay(int tableNo)
		{
			if (TableSound.instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			
			return TableSound.instance._sheet[tableNo].loopDelay;
		}
		
		public static float GetVolume(int tableNo)
		{
			if (TableSound.instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			
			return TableSound.instance._sheet[tableNo].volume;
		}
		
		public static string GetResourceName(int tableNo)
		{
			if (TableSound.instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			
			return TableSound.instance._sheet[tableNo].resourceName;
		}
	}
	
	
}
