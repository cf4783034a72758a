/*
 * Loads a tab-separated world table from a TextAsset resource into TableWorldData rows keyed by
 * row number, then overlays localized world names from a per-language sheet. The singleton
 * constructor parses the base table once and immediately loads the names for StringTableLoader's
 * current language. GetData, GetSheet and GetWorldName compare the applied language with the
 * current one and reload the names when they differ. The other getters read the cached fields
 * directly. For a missing key, the getters log an error and then still index the dictionary, which
 * throws KeyNotFoundException.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Creatures
{
	/// <summary>
	/// One row of the world table. The constructor reads columns 0 to 9 in fixed order, so
	/// splitData needs at least ten entries, and each numeric column must parse as an integer or
	/// Convert.ToInt32 throws.
	/// </summary>
	public class TableWorldData
	{
		protected int _no = 0;
		protected WorldType _type = WorldType.World;
		protected string _worldName = string.Empty;
		protected int _linkedWorldNo = 0;
		protected int _regionCount = 0;
		protected int _startRegionNo = 0;
		protected string _worldPrefabFolderName = string.Empty;
		protected int _gainStarRewardNo = 0;
		protected int _linkedToggleWorld = 0;
		protected int _worldMaxStarAmount = 0;

		public TableWorldData(string[] splitData)
		{
			_no = System.Convert.ToInt32(splitData[0]);
			// The number is cast to WorldType without a range check, so an unknown value becomes
			// an undefined enum value.
			_type = (WorldType)System.Convert.ToInt32(splitData[1]);
			_worldName = splitData[2];
			_linkedWorldNo = System.Convert.ToInt32(splitData[3]);
			_regionCount = System.Convert.ToInt32(splitData[4]);
			_startRegionNo = System.Convert.ToInt32(splitData[5]);
			_worldPrefabFolderName = splitData[6];
			_gainStarRewardNo = System.Convert.ToInt32(splitData[7]);
			_linkedToggleWorld = System.Convert.ToInt32(splitData[8]);
			_worldMaxStarAmount = System.Convert.ToInt32(splitData[9]);
		}

		public int no { get { return _no; } }
		public WorldType type { get { return _type; } }
		public string worldName { get { return _worldName; } }
		public int linkedWorldNo { get { return _linkedWorldNo; } }
		public int regionCount { get { return _regionCount; } }
		public int startRegionNo { get { return _startRegionNo; } }
		public string worldPrefabFolderName { get { return _worldPrefabFolderName; } }
		public int gainStarRewardNo { get { return _gainStarRewardNo; } }
		public int linkedToggleWorld { get { return _linkedToggleWorld; } }
		public int worldMaxStarAmount { get { return _worldMaxStarAmount; } }

		/// <summary>
		/// Only the first localized column replaces the name; any further columns are ignored here.
		/// </summary>
		public void ChangeLocalizeData(List<string> localizeString)
		{
			_worldName = localizeString[0];
		}
	}
	
	internal class TableWorld : GSingleton<TableWorld>
	{
		/// <summary>
		/// Localized columns keyed by row number, rebuilt on each language change.
		/// </summary>
		Dictionary<int, List<string>> _stringSheet = new Dictionary<int, List<string>>();
		Dictionary<int, TableWorldData> _sheet = new Dictionary<int, TableWorldData>();
		/// <summary>
		/// The language whose names are currently applied to _sheet. It stays NONE until the first
		/// reload that goes through.
		/// </summary>
		Language _localize = Language.NONE;
		
		public Language localize { get { return _localize; } }
		
		public TableWorld()
		{
			TextAsset textAsset = (TextAsset)ResourceLoader.LoadResource("TableData/209_World", typeof(TextAsset));
			// Splitting on '\n' and then keeping the text before '\r' accepts both LF and CRLF
			// line endings. The loop starts at 1 to skip the header line.
			string[] line = textAsset.text.Split(new char[] { '\n' });

			for (int index = 1; index < line.Length; ++index)
			{
				string[] divide = line[index].Split(new char[] { '\r' });
				string[] splitData = divide[0].Split(new char[] { '\t' });

				// Skips blank or single-field lines, such as a trailing empty line at the end of
				// the file.
				if (splitData.Length <= 1)
				{
					continue;
				}

				TableWorldData tableWorld = new TableWorldData(splitData);
				// Dictionary.Add throws if two rows share the same number.
				_sheet.Add(tableWorld.no, tableWorld);
			}

			ReloadStringSheet(GSingleton<StringTableLoader>.instance.curLanguage);
		}
		
		public static int GetTableCount()
		{
			// Counts base rows only, so no language check is needed.
			return GSingleton<TableWorld>.instance._sheet.Count;
		}

		public static TableWorldData GetData(int tableNo)
		{
			if (GSingleton<TableWorld>.instance.localize != GSingleton<StringTableLoader>.instance.curLanguage)
			{
				GSingleton<TableWorld>.instance.ReloadStringSheet(GSingleton<StringTableLoader>.instance.curLanguage);
			}

			return GSingleton<TableWorld>.instance._sheet[tableNo];
		}

		public static Dictionary<int, TableWorldData> GetSheet()
		{
			if (GSingleton<TableWorld>.instance.localize != GSingleton<StringTableLoader>.instance.curLanguage)
			{
				GSingleton<TableWorld>.instance.ReloadStringSheet(GSingleton<StringTableLoader>.instance.curLanguage);
			}

			return GSingleton<TableWorld>.instance._sheet;
		}

		public static int GetNo(int tableNo)
		{
			// This check only logs an error; the indexer below still throws for the missing key.
			if (false == GSingleton<TableWorld>.instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}

			return GSingleton<TableWorld>.instance._sheet[tableNo].no;
		}

		public static WorldType GetType(int tableNo)
		{
			if (false == GSingleton<TableWorld>.instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}

			return GSingleton<TableWorld>.instance._sheet[tableNo].type;
		}

		public static string GetWorldName(int tableNo)
		{
			if (false == GSingleton<TableWorld>.instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}

			// Among the per-field getters, only this one refreshes the language, because the name
			// is the only field that ChangeLocalizeData overwrites.
			if (GSingleton<TableWorld>.instance.localize != GSingleton<StringTableLoader>.instance.curLanguage)
			{
				GSingleton<TableWorld>.instance.ReloadStringSheet(GSingleton<StringTableLoader>.instance.curLanguage);
			}

			return GSingleton<TableWorld>.instance._sheet[tableNo].worldName;
		}

		public static int GetLinkedWorldNo(int tableNo)
		{
			if (false == GSingleton<TableWorld>.instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}

			return GSingleton<TableWorld>.instance._sheet[tableNo].linkedWorldNo;
		}

		public static int GetRegionCount(int tableNo)
		{
			if (false == GSingleton<TableWorld>.instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}

			return GSingleton<TableWorld>.instance._sheet[tableNo].regionCount;
		}

		public static int GetStartRegionNo(int tableNo)
		{
			if (false == GSingleton<TableWorld>.instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}

			return GSingleton<TableWorld>.instance._sheet[tableNo].startRegionNo;
		}

		public static string GetWorldPrefabFolderName(int tableNo)
		{
			if (false == GSingleton<TableWorld>.instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}

			return GSingleton<TableWorld>.instance._sheet[tableNo].worldPrefabFolderName;
		}

		public static int GetGainStarRewardNo(int tableNo)
		{
			if (false == GSingleton<TableWorld>.instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}

			return GSingleton<TableWorld>.instance._sheet[tableNo].gainStarRewardNo;
		}

		public static int GetLinkedToggleWorld(int tableNo)
		{
			if (false == GSingleton<TableWorld>.instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}

			return GSingleton<TableWorld>.instance._sheet[tableNo].linkedToggleWorld;
		}

		public static int GetWorldMaxStarAmount(int tableNo)
		{
			if (false == GSingleton<TableWorld>.instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}

			return GSingleton<TableWorld>.instance._sheet[tableNo].worldMaxStarAmount;
		}
		
		/// <summary>
		/// Returns early for NONE or for the language already applied, so repeated calls cost only
		/// two comparisons. Otherwise it records the new language first, clears the string sheet
		/// and rebuilds it from the resource named after the language.
		/// </summary>
		public void ReloadStringSheet(Language nation)
		{
			if (nation == Language.NONE)
				return;

			if (_localize == nation)
				return;

			_localize = nation;

			_stringSheet.Clear();

			// The path is built from the enum name, for example "TableDataLocalize/209_World_"
			// followed by the value's ToString.
			string path = "TableDataLocalize/209_World_" + nation.ToString();

			TextAsset textAsset = (TextAsset)ResourceLoader.LoadResource(path, typeof(TextAsset));
			string[] line = textAsset.text.Split(new char[] { '\n' });

			for (int index = 1; index < line.Length; ++index)
			{
				string[] divide = line[index].Split(new char[] { '\r' });
				string[] splitData = divide[0].Split(new char[] { '\t' });

				if (splitData.Length <= 1)
				{
					continue;
				}

				// Every localized row number must exist in the base table; otherwise _sheet[key]
				// below throws. A duplicate number makes _stringSheet.Add throw.
				int key = System.Convert.ToInt32(splitData[0]);
				List<string> value = new List<string>();

				for (int subIndex = 1; subIndex < splitData.Length; ++subIndex)
				{
					value.Add(splitData[subIndex]);
				}

				_stringSheet.Add(key, value);
				_sheet[key].ChangeLocalizeData(value);
			}
		}
	}
}
