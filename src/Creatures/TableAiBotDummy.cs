/*
 * Loads a tab-separated table resource into a dictionary of row objects keyed by each row's `no`
 * value, and serves it through static getters. The constructor fills the dictionary once. Every
 * static method reaches it through `GSingleton<TableAiBotDummy>.instance`. Most per-field getters
 * first log an error for an unknown key and then index the dictionary anyway, so a missing key
 * still ends in a `KeyNotFoundException` after the log. The `...ByOrder` getters index into one
 * row's lists by a zero-based position.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Creatures
{
	class TableAiBotDummy : GSingleton<TableAiBotDummy> 
	{
		/// <summary>
		/// Nothing in this class assigns this field, so `localize` reports `Language.None` unless a
		/// subclass sets it.
		/// </summary>
		protected Language _localize = Language.None;
		Dictionary<int, TableAiBotDummyData> _sheet = new Dictionary<int, TableAiBotDummyData>();

		public TableAiBotDummy()
		{
			// The cast assumes the resource loads as a `TextAsset`. A null result makes the
			// `.text` access below throw.
			TextAsset tablefile = (TextAsset)ResourceLoader.LoadResource(@"TableData/430_AiBotDummy", typeof(TextAsset));
			string[] lines = tablefile.text.Split('\n');
			// Starting at 1 skips the first line of the file, which is treated as a header and
			// never parsed.
			for(int i=1; i<lines.Length; i++)
			{
				// Keeping only the text before any carriage return lets files saved with `\r\n`
				// endings parse the same as `\n` files.
				string[] row_1 = lines[i].Split('\r');
				string[] split = row_1[0].Split('\t');

				// Blank lines, including the empty piece after a trailing newline, split into a
				// single field and are skipped here rather than handed to the row parser.
				if (split.Length <= 1)
					continue;

				TableAiBotDummyData data = new TableAiBotDummyData(split);
				// `Dictionary.Add` throws `ArgumentException` if two rows share the same `no`, so
				// row numbers must be unique in the file.
				_sheet.Add(data.no, data);
				
			}
		}
		public Language localize
		{
			get {return _localize;}
		}

		static public int GetTableCount()
		{
			// Counts parsed rows only; the header and skipped blank lines are not included.
			return GSingleton<TableAiBotDummy>.instance._sheet.Count;
		}
		
		static public TableAiBotDummyData GetData(int tableNo)
		{
			// Indexes directly with no logging, so an unknown `tableNo` throws
			// `KeyNotFoundException` straight away.
			return GSingleton<TableAiBotDummy>.instance._sheet[tableNo];
		}
		
		static public Dictionary<int, TableAiBotDummyData> GetSheet()
		{
			// Returns the live dictionary rather than a copy, so any change a caller makes is seen
			// by every later lookup.
			return GSingleton<TableAiBotDummy>.instance._sheet;
		}
		
		static public int GetNo(int tableNo)
		{
			// The check only logs. Execution continues to the indexer, which throws for the same
			// missing key.
			if (!GSingleton<TableAiBotDummy>.instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : " + tableNo);
			
			return GSingleton<TableAiBotDummy>.instance._sheet[tableNo].no;
		}
		
		static public int GetRank(int tableNo)
		{
			if (!GSingleton<TableAiBotDummy>.instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : " + tableNo);
			
			return GSingleton<TableAiBotDummy>.instance._sheet[tableNo].rank;
		}
		
		static public int GetMMR(int tableNo)
		{
			if (!GSingleton<TableAiBotDummy>.instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : " + tableNo);
			
			return GSingleton<TableAiBotDummy>.instance._sheet[tableNo].mMR;
		}
		
		static public int GetLadderScore(int tableNo)
		{
			if (!GSingleton<TableAiBotDummy>.instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : " + tableNo);
			
			return GSingleton<TableAiBotDummy>.instance._sheet[tableNo].ladderScore;
		}
		
		static public int GetLeagueNo(int tableNo)
		{
			if (!GSingleton<TableAiBotDummy>.instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : " + tableNo);
			
			return GSingleton<TableAiBotDummy>.instance._sheet[tableNo].leagueNo;
		}
		
		static public List<int> GetCreatureNoList(int tableNo)
		{
			if (!GSingleton<TableAiBotDummy>.instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : " + tableNo);
			
			// Returns the row's own list, so callers that modify it change the cached table data.
			return GSingleton<TableAiBotDummy>.instance._sheet[tableNo].creatureNoList;
		}
		static public int GetCreatureNoByOrder(int tableNo, int order)
		{
			if (!GSingleton<TableAiBotDummy>.instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : " + tableNo);
			
			// `order` is zero-based; a value outside the list throws
			// `ArgumentOutOfRangeException`.
			return GSingleton<TableAiBotDummy>.instance._sheet[tableNo].creatureNoList[order];
		}
		
		static public List<int> GetCreatureLevelList(int tableNo)
		{
			if (!GSingleton<TableAiBotDummy>.instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : " + tableNo);
			
			return GSingleton<TableAiBotDummy>.instance._sheet[tableNo].creatureLevelList;
		}
		static public int GetCreatureLevelByOrder(int tableNo, int order)
		{
			if (!GSingleton<TableAiBotDummy>.instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : " + tableNo);
			
			// Same lookup as the creature list above, but reads the level list. Its length comes
			// from the row parser, so it need not match the creature list's length.
			return GSingleton<TableAiBotDummy>.instance._sheet[tableNo].creatureLevelList[order];
		}
		
		static public List<int> GetCreatureSkillLevelList(int tableNo)
		{
			if (!GSingleton<TableAiBotDummy>.instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : " + tableNo);
			
			return GSingleton<TableAiBotDummy>.instance._sheet[tableNo].creatureSkillLevelList;
		}
		static public int GetCreatureSkillLevelByOrder(int tableNo, int order)
		{
			if (!GSingleton<TableAiBotDummy>.instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : " + tableNo);
			
			return GSingleton<TableAiBotDummy>.instance._sheet[tableNo].creatureSkillLevelList[order];
		}
		
		static public List<int> GetCreatureUpgradeTierList(int tableNo)
		{
			if (!GSingleton<TableAiBotDummy>.instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : " + tableNo);
			
			return GSingleton<TableAiBotDummy>.instance._sheet[tableNo].creatureUpgradeTierList;
		}
		static public int GetCreatureUpgradeTierByOrder(int tableNo, int order)
		{
			if (!GSingleton<TableAiBotDummy>.instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : " + tableNo);
			
			// As with the other `...ByOrder` getters, an unknown key is logged and then throws,
			// and a bad `order` throws an out-of-range exception.
			return GSingleton<TableAiBotDummy>.instance._sheet[tableNo].creatureUpgradeTierList[order];
		}
		
	}
}
