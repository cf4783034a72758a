/*
 * Loads the shop product table from a tab-separated text resource into a dictionary keyed by each
 * row's number. It then overlays each product's name and tooltip from a per-language resource. The
 * constructor parses the base rows into TableShopData objects and then calls ReloadStringSheet
 * with StringTableLoader's current language. The static getters work through the singleton
 * instance. GetData, GetSheet, GetProductName and GetProductToolTip first compare the applied
 * language with the current one and reload if they differ, so localized text follows language
 * changes. The other getters read columns that do not change after construction.
 */
namespace Creatures
{
	using System.Collections.Generic;
	using System;	
	using Debug = UnityEngine.Debug;
	
	class TableShop : GSingleton<TableShop>
	{
		/// <summary>
		/// Language whose text is currently applied to the sheet. It starts at default(Language)
		/// and ReloadStringSheet sets it before reading that language's file.
		/// </summary>
		private Language _localize = default(Language);
		
		/// <summary>
		/// Raw localized columns per row number for the applied language, cleared and refilled on
		/// each reload.
		/// </summary>
		private Dictionary<int, List<string>> _stringSheet = new Dictionary<int, List<string>>();
		/// <summary>
		/// Parsed rows keyed by their number column. Entries are created once in the constructor,
		/// and each reload overwrites their localized fields in place.
		/// </summary>
		private Dictionary<int, TableShopData> _sheet = new Dictionary<int, TableShopData>();
		
		public TableShop()
		{
			//! Data Sheet load --------------------------------------------------------
			UnityEngine.TextAsset textAsset = (UnityEngine.TextAsset)ResourceLoader.LoadResource("TableData/521_Shop", typeof(UnityEngine.TextAsset));
			// Each line is one row. Row 0 is the header, which the loop skips by starting at 1.
			string[] rowString = textAsset.text.Split('\n');
			
			for (int row = 1; row < rowString.Length; ++row)
			{
				// Splitting on '\r' and keeping the first piece drops a Windows line ending, so
				// "1001\t...\r" parses like "1001\t...".
				string[] splitData = rowString[row].Split('\r');	
				string[] colString = splitData[0].Split('\t');
				// A blank or trailing line splits into a single empty column, so any line with at
				// most one column is skipped rather than parsed.
				if (colString.Length <= 1)
					continue;
				
				TableShopData tableData = new TableShopData(colString);
				// Dictionary.Add throws ArgumentException if two rows share the same number.
				_sheet.Add(tableData.no, tableData);
			}
			
			// This must run after the sheet is filled, because the reload writes into existing
			// entries and would find no keys in an empty dictionary.
			ReloadStringSheet(StringTableLoader.instance.curLanguage);
		}
		
		public Language localize { get { return _localize; } }
		
		public static int GetTableCount()
		{
			// Counts parsed rows only; the header and skipped blank lines are not included.
			return TableShop.instance._sheet.Count;
		}
		
		public static TableShopData GetData(int tableNo)
		{
			// Localized text is refreshed lazily: if the language changed since the last reload,
			// the whole localized file is reapplied before the entry is returned.
			if (TableShop.instance.localize != StringTableLoader.instance.curLanguage)
				TableShop.instance.ReloadStringSheet(StringTableLoader.instance.curLanguage);
			
			return TableShop.instance._sheet[tableNo];
		}
		
		public static Dictionary<int, TableShopData> GetSheet()
		{
			if (TableShop.instance.localize != StringTableLoader.instance.curLanguage)
				TableShop.instance.ReloadStringSheet(StringTableLoader.instance.curLanguage);
			
			// Returns the live dictionary, so callers see later localized updates and any change
			// they make alters the table itself.
			return TableShop.instance._sheet;
		}
		
		public static int GetNo(int tableNo)
		{
			if (TableShop.instance._sheet.ContainsKey(tableNo) == false)
			{
				// Only logs the key; the indexer below still throws KeyNotFoundException for a
				// missing key. Every getter with this check behaves the same way.
				Debug.LogError("The key is not valid : " + tableNo);
			}
			
			return TableShop.instance._sheet[tableNo].no;
		}
		
		public static string GetProductName(int tableNo)
		{
			if (TableShop.instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			
			// The reload sits between the key check and the read because productName is one of the
			// two fields the localized file overwrites.
			if (TableShop.instance.localize != StringTableLoader.instance.curLanguage)
				TableShop.instance.ReloadStringSheet(StringTableLoader.instance.curLanguage);
			
			return TableShop.instance._sheet[tableNo].productName;
		}
		
		public static string GetProductBonusValue(int tableNo)
		{
			if (TableShop.instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			
			return TableShop.instance._sheet[tableNo].productBonusValue;
		}
		
		public static string GetProductToolTip(int tableNo)
		{
			if (TableShop.instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			
			// Same lazy reload as GetProductName, since productToolTip is the other localized
			// field.
			if (TableShop.instance.localize != StringTableLoader.instance.curLanguage)
				TableShop.instance.ReloadStringSheet(StringTableLoader.instance.curLanguage);
			
			return TableShop.instance._sheet[tableNo].productToolTip;
		}
		
		public static string GetProductBackGround(int tableNo)
		{
			if (TableShop.instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			
			return TableShop.instance._sheet[tableNo].productBackGround;
		}
		
		public static string GetProductImage(int tableNo)
		{
			if (TableShop.instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			
			return TableShop.instance._sheet[tableNo].productImage;
		}
		
		public static string GetProductFrameImage(int tableNo)
		{
			if (TableShop.instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			
			return TableShop.instance._sheet[tableNo].productFrameImage;
		}
		
		public static string GetProductButtonImage(int tableNo)
		{
			if (TableShop.instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			
			return TableShop.instance._sheet[tableNo].productButtonImage;
		}
		
		public static ProductType GetShopEventGroup(int tableNo)
		{
			if (TableShop.instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			
			return TableShop.instance._sheet[tableNo].shopEventGroup;
		}
		
		public static string GetSaleValue(int tableNo)
		{
			if (TableShop.instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			
			return TableShop.instance._sheet[tableNo].saleValue;
		}
		
		public static string GetSaleType(int tableNo)
		{
			if (TableShop.instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			
			return TableShop.instance._sheet[tableNo].saleType;
		}
		
		public static ShopCategory GetLinkedShop(int tableNo)
		{
			if (TableShop.instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			
			return TableShop.instance._sheet[tableNo].linkedShop;
		}
		
		public static int GetStoreTableId(int tableNo)
		{
			if (TableShop.instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			
			return TableShop.instance._sheet[tableNo].storeTableId;
		}
		
		public static string GetCostWonForAndroid(int tableNo)
		{
			if (TableShop.instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			
			// Prices come back as the raw sheet text; nothing here parses or formats them.
			return TableShop.instance._sheet[tableNo].costWonForAndroid;
		}
		
		public static string GetCostDollorForIOS(int tableNo)
		{
			if (TableShop.instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			
			return TableShop.instance._sheet[tableNo].costDollorForIOS;
		}
		
		public static ItemType GetBuyCostType(int tableNo)
		{
			if (TableShop.instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			
			return TableShop.instance._sheet[tableNo].buyCostType;
		}
		
		public static int GetBuyCostAmount(int tableNo)
		{
			if (TableShop.instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			
			return TableShop.instance._sheet[tableNo].buyCostAmount;
		}
		
		public static ItemType GetItem(int tableNo)
		{
			if (TableShop.instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			
			return TableShop.instance._sheet[tableNo].item;
		}
		
		public static int GetItemIndex(int tableNo)
		{
			if (TableShop.instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			
			return TableShop.instance._sheet[tableNo].itemIndex;
		}
		
		public static int GetItemValue(int tableNo)
		{
			if (TableShop.instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			
			return TableShop.instance._sheet[tableNo].itemValue;
		}
		
		public static int GetItemSubValue(int tableNo)
		{
			if (TableShop.instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			
			return TableShop.instance._sheet[tableNo].itemSubValue;
		}
		
		public static int GetLinkReward(int tableNo)
		{
			if (TableShop.instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			
			return TableShop.instance._sheet[tableNo].linkReward;
		}
		
		public static int GetLinkRewardMail(int tableNo)
		{
			if (TableShop.instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			
			return TableShop.instance._sheet[tableNo].linkRewardMail;
		}
		
		public static int GetLinkRetentionItem(int tableNo)
		{
			if (TableShop.instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			
			return TableShop.instance._sheet[tableNo].linkRetentionItem;
		}
		
		public static int GetProductVipPoint(int tableNo)
		{
			if (TableShop.instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			
			return TableShop.instance._sheet[tableNo].productVipPoint;
		}
		
		public static string GetProductImgUrl(int tableNo)
		{
			if (TableShop.instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			
			return TableShop.instance._sheet[tableNo].productImgUrl;
		}
		
		public static ProductBadgeType GetProductBadgeShow(int tableNo)
		{
			if (TableShop.instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			
			return TableShop.instance._sheet[tableNo].productBadgeShow;
		}
		
		public static int GetProductChainIndex(int tableNo)
		{
			if (TableShop.instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			
			return TableShop.instance._sheet[tableNo].productChainIndex;
		}
		
		public static int GetProductBuyLimit(int tableNo)
		{
			if (TableShop.instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			
			return TableShop.instance._sheet[tableNo].productBuyLimit;
		}
		
		public void ReloadStringSheet(Language nation)
		{
			// Undefined leaves the currently applied text unchanged.
			if(nation == Language.Undefined)
				return;
			
			// Skips the work when this language is already applied. Because _localize starts at
			// default(Language), a first call with that same value also returns here, and the
			// base-sheet text stays in place.
			if (_localize == nation)
				return;
			
			// The language is recorded before the file is read, so if loading or parsing throws,
			// later calls treat this language as applied and do not load it again.
			_localize = nation;
			_stringSheet.Clear();
			
			//! Data Sheet load --------------------------------------------------------
			string path = "TableDataLocalize/521_Shop_" + nation.ToString();
			
			UnityEngine.TextAsset textAsset = (UnityEngine.TextAsset)ResourceLoader.LoadResource(path, typeof(UnityEngine.TextAsset));
			string[] rowString = textAsset.text.Split('\n');
			
			for (int row = 1; row < rowString.Length; ++row)
			{
				string[] splitData = rowString[row].Split('\r');	
				string[] colString = splitData[0].Split('\t');
				if (colString.Length <= 1)
					continue;
				
				// Column 0 is the row number, matching a base-sheet key. Convert.ToInt32 throws
				// FormatException on non-numeric text.
				int key = System.Convert.ToInt32(colString[0]);
				List<string> temp = new List<string>();
				
				// Every column after the key goes into the list in file order. For example,
				// "1001\tName\tTip" yields key 1001 and the list ["Name", "Tip"].
				for (int col = 1; col < colString.Length; ++col)
				{
					temp.Add(colString[col]);
				}				
				
				// Add throws ArgumentException if the localized file repeats a key.
				_stringSheet.Add(key, temp);
				
				// Overwrites the name and tooltip of the existing entry. A key that is absent from
				// the base sheet throws KeyNotFoundException.
				_sheet[key].ChangeLocalizeData(temp);
			}
		}
	}
	
	
}
