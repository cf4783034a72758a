/*
 * Loads the shop category table the same way TableShop loads products. Base rows become
 * TableShopMainData entries keyed by number, and a per-language resource then overwrites each
 * entry's description. GetData, GetSheet and GetShopDescription reload that text when
 * StringTableLoader's language differs from the one last applied. The other getters read fields
 * fixed at construction. GetProductNoByOrder combines a category lookup with a position in that
 * category's product number list.
 */
namespace Creatures
{
	using System.Collections.Generic;
	using System;	
	using Debug = UnityEngine.Debug;
	
	class TableShopMain : GSingleton<TableShopMain>
	{
		private Language _localize = default(Language);
		
		private Dictionary<int, List<string>> _stringSheet = new Dictionary<int, List<string>>();
		private Dictionary<int, TableShopMainData> _sheet = new Dictionary<int, TableShopMainData>();
		
		public TableShopMain()
		{
			//! Data Sheet load --------------------------------------------------------
			UnityEngine.TextAsset textAsset = (UnityEngine.TextAsset)ResourceLoader.LoadResource("TableData/520_ShopMain", typeof(UnityEngine.TextAsset));
			// Same row rules as the product table: the header row is skipped, '\r' is stripped,
			// and lines with at most one column are ignored.
			string[] rowString = textAsset.text.Split('\n');
			
			for (int row = 1; row < rowString.Length; ++row)
			{
				string[] splitData = rowString[row].Split('\r');	
				string[] colString = splitData[0].Split('\t');
				if (colString.Length <= 1)
					continue;
				
				TableShopMainData tableData = new TableShopMainData(colString);
				// A repeated row number makes Add throw ArgumentException.
				_sheet.Add(tableData.no, tableData);
			}
			
			// Must follow the loop, because the reload overwrites the descriptions of entries
			// already in the sheet.
			ReloadStringSheet(StringTableLoader.instance.curLanguage);
		}
		
		public Language localize { get { return _localize; } }
		
		public static int GetTableCount()
		{
			return TableShopMain.instance._sheet.Count;
		}
		
		public static TableShopMainData GetData(int tableNo)
		{
			if (TableShopMain.instance.localize != StringTableLoader.instance.curLanguage)
				TableShopMain.instance.ReloadStringSheet(StringTableLoader.instance.curLanguage);
			
			return TableShopMain.instance._sheet[tableNo];
		}
		
		public static Dictionary<int, TableShopMainData> GetSheet()
		{
			if (TableShopMain.instance.localize != StringTableLoader.instance.curLanguage)
				TableShopMain.instance.ReloadStringSheet(StringTableLoader.instance.curLanguage);
			
			return TableShopMain.instance._sheet;
		}
		
		public static int GetNo(int tableNo)
		{
			// Only logs the key; the indexer below still throws KeyNotFoundException for a missing
			// key, as in every getter here.
			if (TableShopMain.instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			
			return TableShopMain.instance._sheet[tableNo].no;
		}
		
		public static ShopCategory GetShopName(int tableNo)
		{
			if (TableShopMain.instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			
			return TableShopMain.instance._sheet[tableNo].shopName;
		}
		
		public static string GetShopDescription(int tableNo)
		{
			if (TableShopMain.instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			
			// The description is the field the localized file overwrites, so it is refreshed
			// before being read.
			if (TableShopMain.instance.localize != StringTableLoader.instance.curLanguage)
				TableShopMain.instance.ReloadStringSheet(StringTableLoader.instance.curLanguage);
			
			return TableShopMain.instance._sheet[tableNo].shopDescription;
		}
		
		public static List<int> GetProductNoList(int tableNo)
		{
			if (TableShopMain.instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			
			// Returns the entry's own list, so any change made by the caller alters the table.
			return TableShopMain.instance._sheet[tableNo].productNoList;
		}
		
		public static int GetProductNoByOrder(int tableNo, int order)
		{
			if (TableShopMain.instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			
			// order is a zero-based position in the compacted list, not a column number. A
			// position past the end throws ArgumentOutOfRangeException.
			return TableShopMain.instance._sheet[tableNo].productNoList[order];
		}
		
		public void ReloadStringSheet(Language nation)
		{
			if(nation == Language.Undefined)
				return;
			
			// Returns early when this language is already applied. Because _localize starts at
			// default(Language), a first call with that value loads nothing.
			if (_localize == nation)
				return;
			
			_localize = nation;
			_stringSheet.Clear();
			
			//! Data Sheet load --------------------------------------------------------
			string path = "TableDataLocalize/520_ShopMain_" + nation.ToString();
			
			UnityEngine.TextAsset textAsset = (UnityEngine.TextAsset)ResourceLoader.LoadResource(path, typeof(UnityEngine.TextAsset));
			string[] rowString = textAsset.text.Split('\n');
			
			for (int row = 1; row < rowString.Length; ++row)
			{
				string[] splitData = rowString[row].Split('\r');	
				string[] colString = splitData[0].Split('\t');
				if (colString.Length <= 1)
					continue;
				
				int key = System.Convert.ToInt32(colString[0]);
				List<string> temp = new List<string>();
				
				for (int col = 1; col < colString.Length; ++col)
				{
					temp.Add(colString[col]);
				}				
				
				_stringSheet.Add(key, temp);
				
				// Each localized row's first text column becomes the description. A key missing
				// from the base sheet throws KeyNotFoundException.
				_sheet[key].ChangeLocalizeData(temp);
			}
		}
	}
	
	
}
