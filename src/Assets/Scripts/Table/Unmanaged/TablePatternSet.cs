/*
 * Reads the pattern set sheet into a number-keyed dictionary of TablePatternSetData rows, each
 * built from five fixed columns, and exposes them through static getters on the singleton
 * instance. Parsing happens once, in the constructor, and every getter then reads that same
 * dictionary.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Creatures
{
	public class TablePatternSetData 
	{
		protected int _no;
		protected string _patternName;
		protected int _attackDirectionNo;
		protected int _skillNo;
		protected int _duration;
		
		/// <summary>
		/// Columns 0, 2, 3 and 4 go through Convert.ToInt32 and throw FormatException on
		/// non-numeric text, while column 1 is kept as the raw string. A row with fewer than five
		/// columns throws IndexOutOfRangeException.
		/// </summary>
		public TablePatternSetData(string[] splitData)
		{
			_no = Convert.ToInt32(splitData[0]);
			_patternName = splitData[1];
			_attackDirectionNo = Convert.ToInt32(splitData[2]);
			_skillNo = Convert.ToInt32(splitData[3]);
			_duration = Convert.ToInt32(splitData[4]);
			
		}
		
		public int no
		{
			get {
				return _no;
			}
		}
		
		public string patternName
		{
			get {
				return _patternName;
			}
		}
		
		public int attackDirectionNo
		{
			get {
				return _attackDirectionNo;
			}
		}
		
		public int skillNo
		{
			get {
				return _skillNo;
			}
		}
		
		public int duration
		{
			get {
				return _duration;
			}
		}
		
	}

	class TablePatternSet : GSingleton<TablePatternSet>
	{
		
		/// <summary>
		/// Parsed from "0", so it holds the Language value 0 for the life of this table.
		/// </summary>
		private Language _localize = (Language)System.Enum.Parse(typeof(Language),0.ToString());
		private Dictionary<int, TablePatternSetData> _sheet = new Dictionary<int, TablePatternSetData>();
		
		public Language localize {
			get {
				return _localize;
			}
		}
		
		public TablePatternSet()
		{
			
			var textAsset = (TextAsset)ResourceLoader.LoadResource("TableData/131_PatternSet", typeof(TextAsset));
			var lines = textAsset.text.Split('\n');
			
			// Index 0 is the header row and is skipped.
			for(int i = 1; i < lines.Length; i++)
			{
				var lineData = lines[i].Split('\r');
				var splitData = lineData[0].Split('\t');
				// Catches empty lines, including the one left after a trailing newline.
				if(splitData.Length <= 1)
					continue;
				TablePatternSetData t = new TablePatternSetData(splitData);
				// A repeated number aborts construction with ArgumentException.
				_sheet.Add(t.no, t);
			}
		}
		
		// Sheet Attribute
		public static int GetTableCount()
		{
			return instance._sheet.Count;
		}
		
		public static TablePatternSetData GetData(int tableNo)
		{
			// Unlike the typed getters below, this logs nothing first; a missing key throws
			// KeyNotFoundException directly.
			return instance._sheet[tableNo];
		}
		
		public static Dictionary<int, TablePatternSetData> GetSheet()
		{
			return instance._sheet;
		}
		
		// Table Attribute
		public static int GetNo(int tableNo)
		{
			// Logs a missing key, then the indexer still throws KeyNotFoundException.
			if(!instance._sheet.ContainsKey(tableNo)) { Debug.LogError("The key is not valid : " + tableNo); }	
			return instance._sheet[tableNo].no;
		}	
		public static string GetPatternName(int tableNo)
		{
			if(!instance._sheet.ContainsKey(tableNo)) { Debug.LogError("The key is not valid : " + tableNo); }	
			return instance._sheet[tableNo].patternName;
		}	
		public static int GetAttackDirectionNo(int tableNo)
		{
			if(!instance._sheet.ContainsKey(tableNo)) { Debug.LogError("The key is not valid : " + tableNo); }	
			return instance._sheet[tableNo].attackDirectionNo;
		}	
		public static int GetSkillNo(int tableNo)
		{
			if(!instance._sheet.ContainsKey(tableNo)) { Debug.LogError("The key is not valid : " + tableNo); }	
			return instance._sheet[tableNo].skillNo;
		}	
		public static int GetDuration(int tableNo)
		{
			if(!instance._sheet.ContainsKey(tableNo)) { Debug.LogError("The key is not valid : " + tableNo); }	
			return instance._sheet[tableNo].duration;
		}	
	}
	
}
