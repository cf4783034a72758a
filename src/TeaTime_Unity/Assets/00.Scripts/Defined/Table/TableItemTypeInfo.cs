/*
 * Loads the item type table from a tab-separated text resource into TableItemTypeInfoData rows
 * keyed by number. It then overlays each row's name and description with strings from a resource
 * for the current language. The lookups that return localized text first compare _localize with
 * StringTableLoader's current language and reload when they differ; the number, type and icon
 * lookups read the sheet directly. The two lookups by ItemType scan all rows and return the first
 * match, or an empty string.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Creatures {
	/// <summary>
	/// Item type info data
	/// </summary>
	public class TableItemTypeInfoData { 	
		/// <summary>
		/// Bring the value
		/// </summary>
		protected int _no;
		/// <summary>
		/// Column 1 is cast to the enum with no range check.
		/// </summary>
		protected ItemType _itemType;
		protected string _itemIconName;
		/// <summary>
		/// These two hold the base table's text from columns 3 and 4 until ChangeLocalizeData
		/// replaces them with the current language's strings.
		/// </summary>
		protected string _itemTypeName;
		protected string _itemTypeInfo;
		
	
		/// <summary>
		/// Initializes a new instance of the <see cref="Creatures.TableItemTypeInfoData"/> class.
		/// </summary>
		/// <param name="splitData">Split data.</param>
		public TableItemTypeInfoData(string[] splitData) {
			// The row needs at least five cells, or an IndexOutOfRangeException is thrown. Columns
			// 2 to 4 are kept as raw text.
			_no = Convert.ToInt32(splitData[0]);
			_itemType = (ItemType)Convert.ToInt32(splitData[1]);
			_itemIconName = splitData[2];
			_itemTypeName = splitData[3];
			_itemTypeInfo = splitData[4];
		}
		
		
		/// <summary>
		/// Gets the no data.
		/// </summary>
		/// <value>The no.</value>
		public int no {
			get { return _no; }
		}
		
		
		/// <summary>
		/// Gets the item type data.
		/// </summary>
		/// <value>The item type.</value>
		public ItemType itemType {
			get { return _itemType; }
		}
		
		
		/// <summary>
		/// Gets the item icon name data.
		/// </summary>
		/// <value>The item icon name.</value>
		public string itemIconName {
			get { return _itemIconName; }
		}
		
		
		/// <summary>
		/// Gets the item type name data.
		/// </summary>
		/// <value>The item type name.</value>
		public string itemTypeName {
			get { return _itemTypeName; }
		}
		
		
		/// <summary>
		/// Gets the item type info data.
		/// </summary>
		/// <value>The item type info.</value>
		public string itemTypeInfo {
			get { return _itemTypeInfo; }
		}
		

		/// <summary>
		/// Receives the localized cells that follow the key: index 0 becomes the name and index 1
		/// the info. A list with fewer than two entries throws ArgumentOutOfRangeException, and any
		/// further entries are ignored.
		/// </summary>
		public void ChangeLocalizeData(List<string> localizeString) {
			_itemTypeName = localizeString[0];
			_itemTypeInfo = localizeString[1];
		}

	}
	
	
	
	/// <summary>
	/// Item type info table
	/// </summary>
	internal class TableItemTypeInfo : GSingleton<TableItemTypeInfo> {
		/// <summary>
		/// The language the names and infos currently reflect; ReloadStringSheet compares against
		/// it so the same language is not loaded twice.
		/// </summary>
		private Language _localize;
		/// <summary>
		/// Localized cells for each row number in the current language, cleared and rebuilt on each
		/// language change.
		/// </summary>
		private Dictionary<int, List<string>> _stringSheet = new Dictionary<int, List<string>>();
		private Dictionary<int, TableItemTypeInfoData> _sheet = new Dictionary<int, TableItemTypeInfoData>();

	
		/// <summary>
		/// Initializes a new instance of the <see cref="Creatures.TableItemTypeInfo"/> class.
		/// </summary>
		public TableItemTypeInfo() {

			TextAsset asset = (TextAsset)ResourceLoader.LoadResource("TableData/951_ItemTypeInfo", typeof(TextAsset));
			string[] tuples = asset.text.Split('\n');
			for( int i = 1; i < tuples.Length; ++i ) {
				string[] strings = tuples[i].Split('\r');
				string[] splitData = strings[0].Split('\t');
				if( splitData.Length <= 1 )
					continue;
	
				TableItemTypeInfoData data = new TableItemTypeInfoData(splitData);
				_sheet.Add(data.no, data);
			}

			// Applied only after every base row exists, because the overlay writes into _sheet
			// entries by key.
			ReloadStringSheet(GSingleton<StringTableLoader>.instance.curLanguage);
		}

		public Language localize {
			get { return _localize; }
		}
		
		public static int GetTableCount() {
			return GSingleton<TableItemTypeInfo>.instance._sheet.Count;
		}

		public static TableItemTypeInfoData GetData(int tableNo) {	
			// Reloads first when the language has changed, so the returned row carries the current
			// language's text.
			if( GSingleton<TableItemTypeInfo>.instance.localize != GSingleton<StringTableLoader>.instance.curLanguage )
				GSingleton<TableItemTypeInfo>.instance.ReloadStringSheet( GSingleton<StringTableLoader>.instance.curLanguage );

			return GSingleton<TableItemTypeInfo>.instance._sheet[tableNo];
		}
		
		public static Dictionary<int, TableItemTypeInfoData> GetSheet() {	
			if( GSingleton<TableItemTypeInfo>.instance.localize != GSingleton<StringTableLoader>.instance.curLanguage )
				GSingleton<TableItemTypeInfo>.instance.ReloadStringSheet( GSingleton<StringTableLoader>.instance.curLanguage );

			return GSingleton<TableItemTypeInfo>.instance._sheet;
		}
		
		/// <summary>
		/// Number, type and icon come from the base table only, so these lookups skip the language
		/// check.
		/// </summary>
		public static int GetNo(int tableNo) {
			if( !GSingleton<TableItemTypeInfo>.instance._sheet.ContainsKey(tableNo) )
				Debug.LogError("The key is not valid : " + tableNo);
						
			return GSingleton<TableItemTypeInfo>.instance._sheet[tableNo].no;
		}
		
		
		public static ItemType GetItemType(int tableNo) {
			if( !GSingleton<TableItemTypeInfo>.instance._sheet.ContainsKey(tableNo) )
				Debug.LogError("The key is not valid : " + tableNo);
						
			return GSingleton<TableItemTypeInfo>.instance._sheet[tableNo].itemType;
		}
		
		
		public static string GetItemIconName(int tableNo) {
			if( !GSingleton<TableItemTypeInfo>.instance._sheet.ContainsKey(tableNo) )
				Debug.LogError("The key is not valid : " + tableNo);
						
			return GSingleton<TableItemTypeInfo>.instance._sheet[tableNo].itemIconName;
		}
		
		
		public static string GetItemTypeName(int tableNo) {
			if( !GSingleton<TableItemTypeInfo>.instance._sheet.ContainsKey(tableNo) )
				Debug.LogError("The key is not valid : " + tableNo);
						
			if( GSingleton<TableItemTypeInfo>.instance.localize != GSingleton<StringTableLoader>.instance.curLanguage )
				GSingleton<TableItemTypeInfo>.instance.ReloadStringSheet( GSingleton<StringTableLoader>.instance.curLanguage );
				
			return GSingleton<TableItemTypeInfo>.instance._sheet[tableNo].itemTypeName;
		}
		
		
		public static string GetItemTypeInfo(int tableNo) {
			if( !GSingleton<TableItemTypeInfo>.instance._sheet.ContainsKey(tableNo) )
				Debug.LogError("The key is not valid : " + tableNo);
						
			if( GSingleton<TableItemTypeInfo>.instance.localize != GSingleton<StringTableLoader>.instance.curLanguage )
				GSingleton<TableItemTypeInfo>.instance.ReloadStringSheet( GSingleton<StringTableLoader>.instance.curLanguage );

			return GSingleton<TableItemTypeInfo>.instance._sheet[tableNo].itemTypeInfo;
		}
		
		
		/// <summary>
		/// Language.NONE and the language already loaded both return early. Otherwise the overlay
		/// resource whose path ends in the enum member's name is read.
		/// </summary>
		public void ReloadStringSheet(Language nation) {
			if( nation == Language.NONE )
				return;
				
			if( _localize == nation )
				return;
				
			_localize = nation;
			_stringSheet.Clear();
			
			string stringPath = "TableDataLocalize/951_ItemTypeInfo_" + nation.ToString();
			TextAsset asset = (TextAsset)ResourceLoader.LoadResource(stringPath, typeof(TextAsset));

	
			string[] tuples = asset.text.Split('\n');
			for( int i = 1; i < tuples.Length; ++i ) {
				string[] strings = tuples[i].Split('\r');
				string[] splitData = strings[0].Split('\t');
				if( splitData.Length <= 1 )
					continue;
	
			// Column 0 is the row number, and every later cell goes into the list in order.
			// Example: a row of 3, Sword, Sharp blade gives key 3 and the list ["Sword", "Sharp
			// blade"], and row 3's name and info become those two strings.
			int key = Convert.ToInt32(splitData[0]);
			List<string> value = new List<string>();
			
			for( int j = 1; j < splitData.Length; ++j ) {
				value.Add( splitData[j] );
			}
			
			// Add throws on a repeated key, and the _sheet lookup below throws
			// KeyNotFoundException for a number that the base table lacks.
			_stringSheet.Add(key, value);
			
				// Rows absent from the language file keep whatever text they held before, either
				// the base table text or a previous language's text.
				_sheet[key].ChangeLocalizeData(value);
			}
		}
		
		/// <summary>
		/// Goes through GetSheet so the language check runs first, then scans every row. When
		/// several rows share a type, the first in the dictionary's enumeration order wins;
		/// string.Empty means no row has that type.
		/// </summary>
		public static string GetItemTypeName(ItemType type) {
			Dictionary<int, TableItemTypeInfoData>.Enumerator it = GetSheet().GetEnumerator();
			TableItemTypeInfoData data = null;
			while( it.MoveNext() ) {
				data = it.Current.Value;
				if( data.itemType == type ) {
					return data.itemTypeName;
				}
			}
			
			return string.Empty;
		}
		
		/// <summary>
		/// Same scan as above, returning the description instead of the name.
		/// </summary>
		public static string GetItemTypeInfo(ItemType type) {
			Dictionary<int, TableItemTypeInfoData>.Enumerator it = GetSheet().GetEnumerator();
			TableItemTypeInfoData data = null;
			while( it.MoveNext() ) {
				data = it.Current.Value;
				if( data.itemType == type ) {
					return data.itemTypeInfo;
				}
			}
			
			return string.Empty;
		}
	}
}
