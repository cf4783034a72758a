/*
 * Loads a tab-separated object set sheet into a dictionary keyed by each row's number and serves
 * it through static lookups on the singleton instance. The constructor reads the text asset, skips
 * the header line, and hands each data row to TableObjectSetData. That type turns up to eight
 * column pairs into an object-number list and a spawn-point list. Every getter reads the same
 * dictionary, so rows and lists returned by GetData, GetSheet or the list getters are the stored
 * objects, not copies.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Creatures
{
	public class TableObjectSetData 
	{
		protected int _no;
		protected ObjectSetType _setType;
		/// <summary>
		/// Filled from columns 2, 4, ... 16; a "-1" cell adds nothing, so the list holds zero to
		/// eight entries.
		/// </summary>
		protected List<int> _objectNoList = new List<int>();
		/// <summary>
		/// Filled from columns 3, 5, ... 17, skipping independently of _objectNoList. With columns
		/// 2 to 5 as 10, -1, 11, 7, objects become [10, 11] and spawn points [7], so index 0 pairs
		/// 10 with 7.
		/// </summary>
		protected List<int> _objectSpawnPointList = new List<int>();
		
		/// <summary>
		/// Needs at least 18 columns; fewer throws IndexOutOfRangeException, and a non-numeric cell
		/// throws FormatException from Convert.ToInt32. The "-1" test is an exact string match.
		/// </summary>
		public TableObjectSetData(string[] splitData)
		{
			_no = Convert.ToInt32(splitData[0]);
			_setType = (ObjectSetType)Convert.ToInt32(splitData[1]);
			if(splitData[2] != "-1"){
				_objectNoList.Add(Convert.ToInt32(splitData[2]));
			}
			if(splitData[3] != "-1"){
				_objectSpawnPointList.Add(Convert.ToInt32(splitData[3]));
			}
			if(splitData[4] != "-1"){
				_objectNoList.Add(Convert.ToInt32(splitData[4]));
			}
			if(splitData[5] != "-1"){
				_objectSpawnPointList.Add(Convert.ToInt32(splitData[5]));
			}
			if(splitData[6] != "-1"){
				_objectNoList.Add(Convert.ToInt32(splitData[6]));
			}
			if(splitData[7] != "-1"){
				_objectSpawnPointList.Add(Convert.ToInt32(splitData[7]));
			}
			if(splitData[8] != "-1"){
				_objectNoList.Add(Convert.ToInt32(splitData[8]));
			}
			if(splitData[9] != "-1"){
				_objectSpawnPointList.Add(Convert.ToInt32(splitData[9]));
			}
			if(splitData[10] != "-1"){
				_objectNoList.Add(Convert.ToInt32(splitData[10]));
			}
			if(splitData[11] != "-1"){
				_objectSpawnPointList.Add(Convert.ToInt32(splitData[11]));
			}
			if(splitData[12] != "-1"){
				_objectNoList.Add(Convert.ToInt32(splitData[12]));
			}
			if(splitData[13] != "-1"){
				_objectSpawnPointList.Add(Convert.ToInt32(splitData[13]));
			}
			if(splitData[14] != "-1"){
				_objectNoList.Add(Convert.ToInt32(splitData[14]));
			}
			if(splitData[15] != "-1"){
				_objectSpawnPointList.Add(Convert.ToInt32(splitData[15]));
			}
			if(splitData[16] != "-1"){
				_objectNoList.Add(Convert.ToInt32(splitData[16]));
			}
			if(splitData[17] != "-1"){
				_objectSpawnPointList.Add(Convert.ToInt32(splitData[17]));
			}
			
		}
		
		public int no
		{
			get {
				return _no;
			}
		}
		
		public ObjectSetType setType
		{
			get {
				return _setType;
			}
		}
		
		public List<int> objectNoList
		{
			get {
				return _objectNoList;
			}
		}
		
		public List<int> objectSpawnPointList
		{
			get {
				return _objectSpawnPointList;
			}
		}
		
	}

	class TableObjectSet : GSingleton<TableObjectSet>
	{
		
		/// <summary>
		/// Enum.Parse on the string "0" yields the Language value 0, and nothing in this class
		/// changes it.
		/// </summary>
		private Language _localize = (Language)System.Enum.Parse(typeof(Language),0.ToString());
		private Dictionary<int, TableObjectSetData> _sheet = new Dictionary<int, TableObjectSetData>();
		
		public Language localize {
			get {
				return _localize;
			}
		}
		
		public TableObjectSet()
		{
			
			var textAsset = (TextAsset)ResourceLoader.LoadResource("TableData/211_ObjectSet", typeof(TextAsset));
			var lines = textAsset.text.Split('\n');
			
			// Starts at 1 so the header line is never parsed.
			for(int i = 1; i < lines.Length; i++)
			{
				// Keeps only the text before any '\r', so CRLF files parse the same as LF files.
				var lineData = lines[i].Split('\r');
				var splitData = lineData[0].Split('\t');
				// A blank line splits into a single field, so empty lines, including the one after
				// a trailing newline, are skipped.
				if(splitData.Length <= 1)
					continue;
				TableObjectSetData t = new TableObjectSetData(splitData);
				// Dictionary.Add throws ArgumentException when two rows share a number, which
				// stops construction.
				_sheet.Add(t.no, t);
			}
		}
		
		// Sheet Attribute
		public static int GetTableCount()
		{
			return instance._sheet.Count;
		}
		
		public static TableObjectSetData GetData(int tableNo)
		{
			return instance._sheet[tableNo];
		}
		
		public static Dictionary<int, TableObjectSetData> GetSheet()
		{
			return instance._sheet;
		}
		
		// Table Attribute
		public static int GetNo(int tableNo)
		{
			// The log does not stop the call; a missing key still throws KeyNotFoundException on
			// the next line.
			if(!instance._sheet.ContainsKey(tableNo)) { Debug.LogError("The key is not valid : " + tableNo); }	
			return instance._sheet[tableNo].no;
		}	
		public static ObjectSetType GetSetType(int tableNo)
		{
			if(!instance._sheet.ContainsKey(tableNo)) { Debug.LogError("The key is not valid : " + tableNo); }	
			return instance._sheet[tableNo].setType;
		}	
		public static List<int> GetObjectNoList(int tableNo)
		{
			if(!instance._sheet.ContainsKey(tableNo)) { Debug.LogError("The key is not valid : " + tableNo); }	
			return instance._sheet[tableNo].objectNoList;
		}	
		public static int GetObjectNoByOrder(int tableNo, int order)
		{
			if(!instance._sheet.ContainsKey(tableNo)) { Debug.LogError("The key is not valid : " + tableNo); }	
			// order indexes the filtered list, so it must be below that list's Count; it is not a
			// column position.
			return instance._sheet[tableNo].objectNoList[order];
		}	
		public static List<int> GetObjectSpawnPointList(int tableNo)
		{
			if(!instance._sheet.ContainsKey(tableNo)) { Debug.LogError("The key is not valid : " + tableNo); }	
			return instance._sheet[tableNo].objectSpawnPointList;
		}	
		public static int GetObjectSpawnPointByOrder(int tableNo, int order)
		{
			if(!instance._sheet.ContainsKey(tableNo)) { Debug.LogError("The key is not valid : " + tableNo); }	
			return instance._sheet[tableNo].objectSpawnPointList[order];
		}	
	}
	
}
