/*
 * Reads a tab-separated text resource into a dictionary of row objects keyed by each row's no
 * value, and answers static queries against the one shared instance. All parsing happens in the
 * constructor, so later static calls read the dictionary it built. Each getter looks up a row by
 * its key, and the ByOrder variants then index one of that row's lists.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Creatures
{
	internal class TableChallengeArenaBot : GSingleton<TableChallengeArenaBot>
		{
		Language _localize;
		Dictionary<int, TableChallengeArenaBotData> _sheet = new Dictionary<int, TableChallengeArenaBotData>();

		public TableChallengeArenaBot()
			{
			TextAsset txt	= (TextAsset)ResourceLoader.LoadResource ("TableData/222_ChallengeArenaBot", typeof(TextAsset));
			string text		= txt.text;
			string[] line	= text.Split('\n');
			// Starting at 1 skips the header line.
			for (int i = 1; i < line.Length; i++)
				{
				// Splitting on '\r' and keeping the first piece drops the carriage return left by
				// Windows line endings.
				string[] col = line[i].Split('\r');
				string[] splitData = col[0].Split('	');
				// Rows with at most one field, such as the empty string after a final newline, are
				// skipped rather than parsed.
				if (splitData.Length <= 1)
					continue;
				TableChallengeArenaBotData data = new TableChallengeArenaBotData(splitData);
				// Add throws if two rows share the same no, so keys in the asset must be unique.
				_sheet.Add(data.no, data);
				}
			}

		public Language localize {get{return _localize;}}

		public static int	GetTableCount ()							{ return instance._sheet.Count;				}
		public static TableChallengeArenaBotData	GetData (int tableNo)	{ return instance._sheet[tableNo];			}

		/// <summary>
		/// Returns the live dictionary, not a copy, so changes made by a caller are seen by every
		/// later lookup.
		/// </summary>
		public static Dictionary<int, TableChallengeArenaBotData> GetSheet ()
			{
			return instance._sheet;
			}

		public static int GetNo (int tableNo)
			{
			// A missing key is only logged; the indexer below still throws KeyNotFoundException.
			if (!instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : " + tableNo);
			return instance._sheet[tableNo].no;
			}

		public static int GetWaveCount (int tableNo)
			{
			if (!instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : " + tableNo);
			return instance._sheet[tableNo].waveCount;
			}

		public static List<int> GetCreatureNoList(int tableNo)
			{
			if (!instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : " + tableNo);
			return instance._sheet[tableNo].creatureNoList;
			}

		public static int GetCreatureNoByOrder(int tableNo, int order)
			{
			if (!instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : " + tableNo);
			// order is a zero-based index into the row's list; past its end the list throws
			// ArgumentOutOfRangeException.
			return instance._sheet[tableNo].creatureNoList[order];
			}

		public static List<int> GetCreatureLevelList(int tableNo)
			{
			if (!instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : " + tableNo);
			return instance._sheet[tableNo].creatureLevelList;
			}

		public static int GetCreatureLevelByOrder(int tableNo, int order)
			{
			if (!instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : " + tableNo);
			return instance._sheet[tableNo].creatureLevelList[order];
			}

		public static List<int> GetCreatureSkillLevelList(int tableNo)
			{
			if (!instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : " + tableNo);
			return instance._sheet[tableNo].creatureSkillLevelList;
			}

		public static int GetCreatureSkillLevelByOrder(int tableNo, int order)
			{
			if (!instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : " + tableNo);
			return instance._sheet[tableNo].creatureSkillLevelList[order];
			}

		public static List<int> GetCreatureUpgradeTierList(int tableNo)
			{
			if (!instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : " + tableNo);
			return instance._sheet[tableNo].creatureUpgradeTierList;
			}

		public static int GetCreatureUpgradeTierByOrder(int tableNo, int order)
			{
			if (!instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : " + tableNo);
			return instance._sheet[tableNo].creatureUpgradeTierList[order];
			}
		}
}
