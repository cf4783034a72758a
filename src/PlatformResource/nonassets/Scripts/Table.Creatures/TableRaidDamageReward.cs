/*
 * Loads a tab-separated raid damage reward table from a text asset into a singleton map keyed by
 * each row's number, then overlays translated text for the current language. The constructor
 * parses the base rows first and only then calls ReloadStringSheet, which needs every localized
 * row number to already be in the map. GetData, GetSheet and GetRaidRankRewardDescription compare
 * the cached language with StringTableLoader's current one and reload on a change before reading.
 * The other getters read the map as it stands.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Creatures
{
	class TableRaidDamageReward : GSingleton<TableRaidDamageReward>
	{
		/// <summary>
		/// Language whose localized texts were last applied. ReloadStringSheet sets it, and the
		/// getters compare it with the current language to decide on a reload.
		/// </summary>
		private Language _localize;
		/// <summary>
		/// Localized columns per row number, in file order from the second column on. It is cleared
		/// and refilled on each reload.
		/// </summary>
		Dictionary<int, List<string>> _stringSheet = new Dictionary<int, List<string> >();
		Dictionary<int, TableRaidDamageRewardData> _sheet = new Dictionary<int, TableRaidDamageRewardData>();
		public TableRaidDamageReward()
		{
			TextAsset asset = (TextAsset)ResourceLoader.LoadResource("TableData/514_RaidDamageReward", typeof(TextAsset));
			string[] array = asset.text.Split('\n');

			// Row 0 is skipped as a header. Each line is cut at its first carriage return, so
			// Windows line endings leave no stray character in the last field.
			for(int i = 1; i < array.Length; ++i)
			{
				string[] splitlist = array[i].Split('\r');
				string[] elem = splitlist[0].Split('\t');
				
				// Lines with one field or none, such as a trailing empty line, are skipped.
				if(elem.Length <= 1)
					continue;
				
				TableRaidDamageRewardData data = new TableRaidDamageRewardData(elem);
				// Dictionary.Add throws on a repeated number, so every row must carry a distinct
				// number.
				_sheet.Add(data.no, data);
			}
			ReloadStringSheet(StringTableLoader.instance.curLanguage);
		}
		
		public Language localize{
			get{return _localize;}
		}
		
		public static int GetTableCount()
		{
			return instance._sheet.Count;
		}
		
		public static TableRaidDamageRewardData GetData(int tableNo)
		{
			// ReloadStringSheet returns for kor without updating _localize, so while kor is
			// current this check can keep entering it, and each call returns at once.
			if(instance.localize != StringTableLoader.instance.curLanguage)
				instance.ReloadStringSheet(StringTableLoader.instance.curLanguage);
			
			return instance._sheet[tableNo];
		}

		public static Dictionary<int, TableRaidDamageRewardData> GetSheet()
		{
			if(instance.localize != StringTableLoader.instance.curLanguage)
				instance.ReloadStringSheet(StringTableLoader.instance.curLanguage);
			
			return instance._sheet;
		}
				
		public static int GetNo(int tableNo)
		{
			// A missing key is only logged. The indexer below then throws KeyNotFoundException, so
			// the log line comes right before the exception.
			if(!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : " + tableNo.ToString());
			}
			return instance._sheet[tableNo].no;
		}
						
		public static string GetRaidRankRewardDescription(int tableNo)
		{
			if(!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : " + tableNo.ToString());
			}
			// Unlike the other per-field getters, this one reloads the localized texts before
			// reading its field.
			if(instance.localize != StringTableLoader.instance.curLanguage)
				instance.ReloadStringSheet(StringTableLoader.instance.curLanguage);
			
			return instance._sheet[tableNo].raidRankRewardDescription;
		}
						
		public static RakingType GetRaidRankType(int tableNo)
		{
			if(!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : " + tableNo.ToString());
			}
			return instance._sheet[tableNo].raidRankType;
		}
						
		public static int GetDamageRankValue(int tableNo)
		{
			if(!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : " + tableNo.ToString());
			}
			return instance._sheet[tableNo].damageRankValue;
		}
						
		public static List<ItemType> GetItemTypeList(int tableNo)
		{
			if(!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : " + tableNo.ToString());
			}
			return instance._sheet[tableNo].itemTypeList;
		}
		
		/// <summary>
		/// order is a zero-based index into the row's list, and a value past its end throws
		/// ArgumentOutOfRangeException. For example, with two item types, order 1 returns the
		/// second and order 2 throws.
		/// </summary>
		public static ItemType GetItemTypeByOrder(int tableNo, int order)
		{
			if(!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : " + tableNo.ToString());
			}
			return instance._sheet[tableNo].itemTypeList[order];
		}
		
		public static List<int> GetDamageRankRewardNoList(int tableNo)
		{
			if(!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : " + tableNo.ToString());
			}
			return instance._sheet[tableNo].damageRankRewardNoList;
		}
		
		public static int GetDamageRankRewardNoByOrder(int tableNo, int order)
		{
			if(!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : " + tableNo.ToString());
			}
			return instance._sheet[tableNo].damageRankRewardNoList[order];
		}
		
		public static List<int> GetDamageRankRewardAmountList(int tableNo)
		{
			if(!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : " + tableNo.ToString());
			}
			return instance._sheet[tableNo].damageRankRewardAmountList;
		}
		
		public static int GetDamageRankRewardAmountByOrder(int tableNo, int order)
		{
			if(!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : " + tableNo.ToString());
			}
			return instance._sheet[tableNo].damageRankRewardAmountList[order];
		}
						
		public static int GetLinkedRewardNo(int tableNo)
		{
			if(!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : " + tableNo.ToString());
			}
			return instance._sheet[tableNo].linkedRewardNo;
		}
		

		/// <summary>
		/// Replaces the localized texts for nation. The kor case and an already applied language
		/// return without work. Otherwise the file named by the prefix plus the enum name is parsed
		/// the same way as the base table. Each row's values after the number are stored and passed
		/// to the matching base row.
		/// </summary>
		public void ReloadStringSheet(Language nation)
		{
			if(nation == Language.kor)
				return;
			
			if(_localize == nation)
				return;
			
			_localize = nation;
			_stringSheet.Clear();
			
			string path = "TableDataLocalize/514_RaidDamageReward_" + nation.ToString();
			
			TextAsset asset = (TextAsset)ResourceLoader.LoadResource(path, typeof(TextAsset));
			string[] array = asset.text.Split('\n');
			
			for(int i = 1; i < array.Length; ++i)
			{
				string[] splitlist = array[i].Split('\r');
				string[] elem = splitlist[0].Split('\t');
				
				if(elem.Length <= 1)
					continue;

				// Column 0 is the row number and must parse as an integer, or Convert throws
				// FormatException.
				int no = System.Convert.ToInt32(elem[0]);

				List<string> localizeValues = new List<string>();

				for(int order = 1; order < elem.Length; ++order)
				{
					localizeValues.Add(elem[order]);
				}

				// Add throws on a number repeated in the localized file, and the indexer below
				// throws if the number has no base row.
				_stringSheet.Add(no, localizeValues);

				_sheet[no].ChangeLocalizeData (localizeValues);
			}
		}
	}
}
