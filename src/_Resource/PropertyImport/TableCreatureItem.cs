/*
 * Loads the creature item table from a tab-separated text asset into a dictionary of
 * TableCreatureItemData keyed by each row's number. Static accessors reach the one shared instance
 * through GSingleton<TableCreatureItem>.instance. During construction every data row becomes one
 * record, and then the localized file for StringTableLoader's current language overwrites each
 * record's name and description. GetData, GetSheet, GetName and GetSimpleItemDescription compare
 * the applied language with the current one and reload the localized file when they differ; the
 * other accessors read non-localized fields and skip that check. A few helpers derive values:
 * experience for the next level, a level-scaled sell price, and portrait or illustration names.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Creatures {
	/// <summary>
	/// All file loading happens in the constructor. After that, only the localized text is re-read,
	/// and only when the language changes.
	/// </summary>
	class TableCreatureItem : GSingleton<TableCreatureItem>
	{	
		/// <summary>
		/// Language whose localized text was last applied to the records. ReloadStringSheet
		/// compares against it to skip a repeated load, and the accessors compare it with
		/// StringTableLoader's current language.
		/// </summary>
		private Language _localize;
		/// <summary>
		/// Localized columns per table number, rebuilt on each reload. List order follows columns 1
		/// onward of the localized file, so index 0 becomes the name and index 1 the description in
		/// ChangeLocalizeData.
		/// </summary>
		private Dictionary<int, List<string>> _stringSheet = new Dictionary<int, List<string>>(); 
	
		/// <summary>
		/// Main table keyed by column 0 of each row (TableCreatureItemData.no). Every accessor
		/// indexes it directly.
		/// </summary>
		private Dictionary<int, TableCreatureItemData> _sheet = new Dictionary<int, TableCreatureItemData>();
		
		/// <summary>
		/// Any parse failure here throws out of the constructor: a non-integer cell, a row with too
		/// few columns, or a repeated number.
		/// </summary>
		public TableCreatureItem()
		{
			// The loaded resource is cast to TextAsset without a type check.
			TextAsset asset = (TextAsset)ResourceLoader.LoadResource( "TableData/160_CreatureItem", typeof( TextAsset ) );		
			// Splitting on '\n' leaves the '\r' of Windows line endings at the end of each row;
			// the loop strips it below.
			string[] rows = asset.text.Split('\n');
			// Starts at 1 so the header row is never parsed as data.
			for( int i = 1; i < rows.Length; ++i )
			{				
				string[] col = rows[i].Split('\r');
				// Keeping only the text before the first '\r' drops a trailing carriage return, so
				// the last column parses cleanly.
				string[] splitData = col[0].Split('\t');
				// Blank lines, such as the empty string after a final newline, split into a single
				// field and are skipped. Any row with two or more fields is parsed and must carry
				// every column TableCreatureItemData reads.
				if ( splitData.Length <= 1 )
					continue;
				TableCreatureItemData data = new  TableCreatureItemData( splitData );	
				// Dictionary.Add throws ArgumentException if two rows share a number, which aborts
				// construction.
				_sheet.Add( data.no, data );
			}	
			
			// Applies localized names and descriptions immediately after loading. If the current
			// language is NONE, ReloadStringSheet returns without changing anything and records
			// keep the main file's text.
			ReloadStringSheet( GSingleton<StringTableLoader>.instance.curLanguage );
		}
		
		/// <summary>
		/// Read by the accessors to decide whether localized text must be reloaded before returning
		/// a record.
		/// </summary>
		public Language localize {
			get { return _localize; }
		}
		
		/// <summary>
		/// Counts records in the main table without any localization check.
		/// </summary>
		public static int GetTableCount()
		{
			return GSingleton<TableCreatureItem>.instance._sheet.Count;
		}
		
		/// <summary>
		/// Returns the shared record object itself after bringing its name and description up to
		/// the current language. An unknown number throws KeyNotFoundException here with no prior
		/// log.
		/// </summary>
		public static TableCreatureItemData GetData( int tableNo )
		{
			// The reload runs inside the getter, so the first such call after a language switch
			// also pays for reading the localized file.
			if( GSingleton<TableCreatureItem>.instance.localize != GSingleton<StringTableLoader>.instance.curLanguage )
			{
				GSingleton<TableCreatureItem>.instance.ReloadStringSheet( GSingleton<StringTableLoader>.instance.curLanguage );	
			}
			
			return GSingleton<TableCreatureItem>.instance._sheet[tableNo];
		}

		/// <summary>
		/// Returns the live dictionary, so additions or removals made by a caller change what every
		/// accessor sees.
		/// </summary>
		public static Dictionary<int, TableCreatureItemData> GetSheet()
		{
			if( GSingleton<TableCreatureItem>.instance.localize != GSingleton<StringTableLoader>.instance.curLanguage )
			{
				GSingleton<TableCreatureItem>.instance.ReloadStringSheet( GSingleton<StringTableLoader>.instance.curLanguage );	
			}
			
			return GSingleton<TableCreatureItem>.instance._sheet;
		}
		
		//크리처 고유번호			
		public static int GetNo( int tableNo )
		{
			// The error log does not stop execution; the indexer on the next line still throws
			// KeyNotFoundException for the same missing key. Every per-field getter below follows
			// this pattern.
			if(!GSingleton<TableCreatureItem>.instance._sheet.ContainsKey( tableNo )) 
				Debug.LogError("The key is not valid : " + tableNo );
			return GSingleton<TableCreatureItem>.instance._sheet[ tableNo ].no;
		}

		//고유ID			
		public static string GetID( int tableNo )
		{
			if(!GSingleton<TableCreatureItem>.instance._sheet.ContainsKey( tableNo )) 
				Debug.LogError("The key is not valid : " + tableNo );
			return GSingleton<TableCreatureItem>.instance._sheet[ tableNo ].iD;
		}

		//아이템이름			
		public static string GetName( int tableNo )
		{
			if(!GSingleton<TableCreatureItem>.instance._sheet.ContainsKey( tableNo )) 
				Debug.LogError("The key is not valid : " + tableNo );
			
			// Name is a localized field, so this getter reloads localized text when the language
			// has changed before reading it.
			if( GSingleton<TableCreatureItem>.instance.localize != GSingleton<StringTableLoader>.instance.curLanguage )
			{
				GSingleton<TableCreatureItem>.instance.ReloadStringSheet( GSingleton<StringTableLoader>.instance.curLanguage );	
			}
			
			return GSingleton<TableCreatureItem>.instance._sheet[ tableNo ].name;
		}

		//아이템타입 (CreatureItemType)			
		public static CreatureItemType GetItemType( int tableNo )
		{
			if(!GSingleton<TableCreatureItem>.instance._sheet.ContainsKey( tableNo )) 
				Debug.LogError("The key is not valid : " + tableNo );
			return GSingleton<TableCreatureItem>.instance._sheet[ tableNo ].itemType;
		}

		//아이템레어도			
		public static int GetItemRarity( int tableNo )
		{
			if(!GSingleton<TableCreatureItem>.instance._sheet.ContainsKey( tableNo )) 
				Debug.LogError("The key is not valid : " + tableNo );
			return GSingleton<TableCreatureItem>.instance._sheet[ tableNo ].itemRarity;
		}

		//가챠클래스			
		public static ItemGachaType GetGachaClass( int tableNo )
		{
			if(!GSingleton<TableCreatureItem>.instance._sheet.ContainsKey( tableNo )) 
				Debug.LogError("The key is not valid : " + tableNo );
			return GSingleton<TableCreatureItem>.instance._sheet[ tableNo ].gachaClass;
		}

		//아이템획득빈도			
		public static int GetItemGetFrequency( int tableNo )
		{
			if(!GSingleton<TableCreatureItem>.instance._sheet.ContainsKey( tableNo )) 
				Debug.LogError("The key is not valid : " + tableNo );
			return GSingleton<TableCreatureItem>.instance._sheet[ tableNo ].itemGetFrequency;
		}

		//착용제한타입 (CreatureStatType)			
		public static CreatureStatType GetItemRestrictType( int tableNo )
		{
			if(!GSingleton<TableCreatureItem>.instance._sheet.ContainsKey( tableNo )) 
				Debug.LogError("The key is not valid : " + tableNo );
			return GSingleton<TableCreatureItem>.instance._sheet[ tableNo ].itemRestrictType;
		}

		//초월제한카운트			
		public static int GetCheckTranscendenCount( int tableNo )
		{
			if(!GSingleton<TableCreatureItem>.instance._sheet.ContainsKey( tableNo )) 
				Debug.LogError("The key is not valid : " + tableNo );
			return GSingleton<TableCreatureItem>.instance._sheet[ tableNo ].checkTranscendenCount;
		}

		//레벨업max값			
		public static int GetItemMaxLevel( int tableNo )
		{
			if(!GSingleton<TableCreatureItem>.instance._sheet.ContainsKey( tableNo )) 
				Debug.LogError("The key is not valid : " + tableNo );
			return GSingleton<TableCreatureItem>.instance._sheet[ tableNo ].itemMaxLevel;
		}

		//아이템경험치테이블			
		public static int GetCreatureItemExpTable( int tableNo )
		{
			if(!GSingleton<TableCreatureItem>.instance._sheet.ContainsKey( tableNo )) 
				Debug.LogError("The key is not valid : " + tableNo );
			return GSingleton<TableCreatureItem>.instance._sheet[ tableNo ].creatureItemExpTable;
		}

		//아이템기본경험치			
		public static int GetItemBasicExp( int tableNo )
		{
			if(!GSingleton<TableCreatureItem>.instance._sheet.ContainsKey( tableNo )) 
				Debug.LogError("The key is not valid : " + tableNo );
			return GSingleton<TableCreatureItem>.instance._sheet[ tableNo ].itemBasicExp;
		}

		//레벨업비용골드			
		public static int GetItemLevelUpCostGold( int tableNo )
		{
			if(!GSingleton<TableCreatureItem>.instance._sheet.ContainsKey( tableNo )) 
				Debug.LogError("The key is not valid : " + tableNo );
			return GSingleton<TableCreatureItem>.instance._sheet[ tableNo ].itemLevelUpCostGold;
		}

		//능력치분류 (AbilityStatusType)			
		public static AbilityStatusType GetAbilityStatus( int tableNo )
		{
			if(!GSingleton<TableCreatureItem>.instance._sheet.ContainsKey( tableNo )) 
				Debug.LogError("The key is not valid : " + tableNo );
			return GSingleton<TableCreatureItem>.instance._sheet[ tableNo ].abilityStatus;
		}

		//어빌리티			
		public static AbilityType GetAbility( int tableNo )
		{
			if(!GSingleton<TableCreatureItem>.instance._sheet.ContainsKey( tableNo )) 
				Debug.LogError("The key is not valid : " + tableNo );
			return GSingleton<TableCreatureItem>.instance._sheet[ tableNo ].ability;
		}

		//아이템기본값			
		public static int GetItemBaseValue( int tableNo )
		{
			if(!GSingleton<TableCreatureItem>.instance._sheet.ContainsKey( tableNo )) 
				Debug.LogError("The key is not valid : " + tableNo );
			return GSingleton<TableCreatureItem>.instance._sheet[ tableNo ].itemBaseValue;
		}

		//아이템증가값(0.01!!)			
		public static int GetItemIncreaseValue( int tableNo )
		{
			if(!GSingleton<TableCreatureItem>.instance._sheet.ContainsKey( tableNo )) 
				Debug.LogError("The key is not valid : " + tableNo );
			return GSingleton<TableCreatureItem>.instance._sheet[ tableNo ].itemIncreaseValue;
		}

		//아이템강화값			
		public static int GetItemUpgradeValue( int tableNo )
		{
			if(!GSingleton<TableCreatureItem>.instance._sheet.ContainsKey( tableNo )) 
				Debug.LogError("The key is not valid : " + tableNo );
			return GSingleton<TableCreatureItem>.instance._sheet[ tableNo ].itemUpgradeValue;
		}

		//아이템어빌리티리스트			
		public static List<int> GetItemAbilityList( int tableNo )
		{
			if(!GSingleton<TableCreatureItem>.instance._sheet.ContainsKey( tableNo )) 
				Debug.LogError("The key is not valid : " + tableNo );
			return GSingleton<TableCreatureItem>.instance._sheet[ tableNo ].itemAbilityList;
		}
		public static int GetItemAbilityByOrder(int tableNo, int order)
		{
			if(!GSingleton<TableCreatureItem>.instance._sheet.ContainsKey( tableNo )) 
				Debug.LogError("The key is not valid : " + tableNo );
		 	// The ability list is filled from a single column and holds zero or one entry, so any
		 	// order other than 0 throws ArgumentOutOfRangeException.
		 	return GSingleton<TableCreatureItem>.instance._sheet[ tableNo ].itemAbilityList[order];
		}

		//아이템랜덤어빌리티개수			
		public static int GetRandomItemAbility( int tableNo )
		{
			if(!GSingleton<TableCreatureItem>.instance._sheet.ContainsKey( tableNo )) 
				Debug.LogError("The key is not valid : " + tableNo );
			return GSingleton<TableCreatureItem>.instance._sheet[ tableNo ].randomItemAbility;
		}

		//아이템진화티어			
		public static int GetItemEvoTier( int tableNo )
		{
			if(!GSingleton<TableCreatureItem>.instance._sheet.ContainsKey( tableNo )) 
				Debug.LogError("The key is not valid : " + tableNo );
			return GSingleton<TableCreatureItem>.instance._sheet[ tableNo ].itemEvoTier;
		}

		//아이템진화			
		public static int GetItemEvolution( int tableNo )
		{
			if(!GSingleton<TableCreatureItem>.instance._sheet.ContainsKey( tableNo )) 
				Debug.LogError("The key is not valid : " + tableNo );
			return GSingleton<TableCreatureItem>.instance._sheet[ tableNo ].itemEvolution;
		}

		//진화크리처리스트A			
		public static List<int> GetItemEvoCreatureList( int tableNo )
		{
			if(!GSingleton<TableCreatureItem>.instance._sheet.ContainsKey( tableNo )) 
				Debug.LogError("The key is not valid : " + tableNo );
			return GSingleton<TableCreatureItem>.instance._sheet[ tableNo ].itemEvoCreatureList;
		}
		public static int GetItemEvoCreatureByOrder(int tableNo, int order)
		{
			if(!GSingleton<TableCreatureItem>.instance._sheet.ContainsKey( tableNo )) 
				Debug.LogError("The key is not valid : " + tableNo );
		 	// The evolution creature list holds up to five values, packed without gaps because
		 	// "-1" cells are left out. Order is therefore a position among the present values, not
		 	// a column offset.
		 	return GSingleton<TableCreatureItem>.instance._sheet[ tableNo ].itemEvoCreatureList[order];
		}

		//진화소재리스트A			
		public static List<int> GetItemEvoMaterialList( int tableNo )
		{
			if(!GSingleton<TableCreatureItem>.instance._sheet.ContainsKey( tableNo )) 
				Debug.LogError("The key is not valid : " + tableNo );
			return GSingleton<TableCreatureItem>.instance._sheet[ tableNo ].itemEvoMaterialList;
		}
		public static int GetItemEvoMaterialByOrder(int tableNo, int order)
		{
			if(!GSingleton<TableCreatureItem>.instance._sheet.ContainsKey( tableNo )) 
				Debug.LogError("The key is not valid : " + tableNo );
		 	// Same packing as the creature list: up to five material values, with "-1" cells left
		 	// out, so order counts only the present values.
		 	return GSingleton<TableCreatureItem>.instance._sheet[ tableNo ].itemEvoMaterialList[order];
		}

		//진화비용골드			
		public static int GetItemEvoGold( int tableNo )
		{
			if(!GSingleton<TableCreatureItem>.instance._sheet.ContainsKey( tableNo )) 
				Debug.LogError("The key is not valid : " + tableNo );
			return GSingleton<TableCreatureItem>.instance._sheet[ tableNo ].itemEvoGold;
		}

		//판매가격골드			
		public static int GetItemSellGold( int tableNo )
		{
			if(!GSingleton<TableCreatureItem>.instance._sheet.ContainsKey( tableNo )) 
				Debug.LogError("The key is not valid : " + tableNo );
			return GSingleton<TableCreatureItem>.instance._sheet[ tableNo ].itemSellGold;
		}

		//아이템리소스번호			
		public static string GetItemResourceNo( int tableNo )
		{
			if(!GSingleton<TableCreatureItem>.instance._sheet.ContainsKey( tableNo )) 
				Debug.LogError("The key is not valid : " + tableNo );
			return GSingleton<TableCreatureItem>.instance._sheet[ tableNo ].itemResourceNo;
		}

		//아이템일러스트명			
		public static string GetItemIllustName( int tableNo )
		{
			if(!GSingleton<TableCreatureItem>.instance._sheet.ContainsKey( tableNo )) 
				Debug.LogError("The key is not valid : " + tableNo );
			return GSingleton<TableCreatureItem>.instance._sheet[ tableNo ].itemIllustName;
		}

		//아이템일러스트아틀라스명			
		public static string GetItemIllustAtlasName( int tableNo )
		{
			if(!GSingleton<TableCreatureItem>.instance._sheet.ContainsKey( tableNo )) 
				Debug.LogError("The key is not valid : " + tableNo );
			return GSingleton<TableCreatureItem>.instance._sheet[ tableNo ].itemIllustAtlasName;
		}

		//아이템포트레이트명			
		public static string GetItemPotraitName( int tableNo )
		{
			if(!GSingleton<TableCreatureItem>.instance._sheet.ContainsKey( tableNo )) 
				Debug.LogError("The key is not valid : " + tableNo );
			return GSingleton<TableCreatureItem>.instance._sheet[ tableNo ].itemPotraitName;
		}

		//아이템포트레이트아틀라스명			
		public static string GetItemPotraitAtlasName( int tableNo )
		{
			if(!GSingleton<TableCreatureItem>.instance._sheet.ContainsKey( tableNo )) 
				Debug.LogError("The key is not valid : " + tableNo );
			return GSingleton<TableCreatureItem>.instance._sheet[ tableNo ].itemPotraitAtlasName;
		}

		//아이템드롭이미지명			
		public static string GetItemDropImgName( int tableNo )
		{
			if(!GSingleton<TableCreatureItem>.instance._sheet.ContainsKey( tableNo )) 
				Debug.LogError("The key is not valid : " + tableNo );
			return GSingleton<TableCreatureItem>.instance._sheet[ tableNo ].itemDropImgName;
		}

		//진화소재라운지재료			
		public static int GetItemNo( int tableNo )
		{
			if(!GSingleton<TableCreatureItem>.instance._sheet.ContainsKey( tableNo )) 
				Debug.LogError("The key is not valid : " + tableNo );
			return GSingleton<TableCreatureItem>.instance._sheet[ tableNo ].itemNo;
		}

		//아이템설명			
		public static string GetSimpleItemDescription( int tableNo )
		{
			if(!GSingleton<TableCreatureItem>.instance._sheet.ContainsKey( tableNo )) 
				Debug.LogError("The key is not valid : " + tableNo );
			
			// Description is the other localized field, so it gets the same language check as
			// GetName.
			if( GSingleton<TableCreatureItem>.instance.localize != GSingleton<StringTableLoader>.instance.curLanguage )
			{
				GSingleton<TableCreatureItem>.instance.ReloadStringSheet( GSingleton<StringTableLoader>.instance.curLanguage );	
			}
			return GSingleton<TableCreatureItem>.instance._sheet[ tableNo ].simpleItemDescription;
		}

		//최대가능레어등급(레어도)			
		public static int GetMaxRarity( int tableNo )
		{
			if(!GSingleton<TableCreatureItem>.instance._sheet.ContainsKey( tableNo )) 
				Debug.LogError("The key is not valid : " + tableNo );
			return GSingleton<TableCreatureItem>.instance._sheet[ tableNo ].maxRarity;
		}

		//아이템드랍바로가기			
		public static int GetItemDropInfoNo( int tableNo )
		{
			if(!GSingleton<TableCreatureItem>.instance._sheet.ContainsKey( tableNo )) 
				Debug.LogError("The key is not valid : " + tableNo );
			return GSingleton<TableCreatureItem>.instance._sheet[ tableNo ].itemDropInfoNo;
		}

		//아이템획득정보			
		public static int GetItemGainInfoNo( int tableNo )
		{
			if(!GSingleton<TableCreatureItem>.instance._sheet.ContainsKey( tableNo )) 
				Debug.LogError("The key is not valid : " + tableNo );
			return GSingleton<TableCreatureItem>.instance._sheet[ tableNo ].itemGainInfoNo;
		}

		//강화재료등급			
		public static CreatureItemGrade GetItemGradeType( int tableNo )
		{
			if(!GSingleton<TableCreatureItem>.instance._sheet.ContainsKey( tableNo )) 
				Debug.LogError("The key is not valid : " + tableNo );
			return GSingleton<TableCreatureItem>.instance._sheet[ tableNo ].itemGradeType;
		}

		//장착해제비용			
		public static int GetUnequipItemCost( int tableNo )
		{
			if(!GSingleton<TableCreatureItem>.instance._sheet.ContainsKey( tableNo )) 
				Debug.LogError("The key is not valid : " + tableNo );
			return GSingleton<TableCreatureItem>.instance._sheet[ tableNo ].unequipItemCost;
		}

		//강화보정치			
		public static int GetItemUpgradeCorrectionRate( int tableNo )
		{
			if(!GSingleton<TableCreatureItem>.instance._sheet.ContainsKey( tableNo )) 
				Debug.LogError("The key is not valid : " + tableNo );
			return GSingleton<TableCreatureItem>.instance._sheet[ tableNo ].itemUpgradeCorrectionRate;
		}

		//가챠획득제2타입 (ItemGachaSecondType)			
		public static List<int> GetGachaSecondTypeList( int tableNo )
		{
			if(!GSingleton<TableCreatureItem>.instance._sheet.ContainsKey( tableNo )) 
				Debug.LogError("The key is not valid : " + tableNo );
			return GSingleton<TableCreatureItem>.instance._sheet[ tableNo ].gachaSecondTypeList;
		}
		public static int GetGachaSecondTypeByOrder(int tableNo, int order)
		{
			if(!GSingleton<TableCreatureItem>.instance._sheet.ContainsKey( tableNo )) 
				Debug.LogError("The key is not valid : " + tableNo );
		 	// The second gacha type list holds up to seven packed values, so order counts only the
		 	// cells that were not "-1".
		 	return GSingleton<TableCreatureItem>.instance._sheet[ tableNo ].gachaSecondTypeList[order];
		}

		/// <summary>
		/// Loads the localized file for the given language and copies each row's strings into the
		/// matching record. Column 0 of each row is the table number, and the remaining columns are
		/// localized strings in order.
		/// </summary>
		public void ReloadStringSheet( Language nation )
		{
			// NONE leaves both the text and _localize unchanged. While the current language stays
			// NONE, each checking accessor calls in here and returns at once.
			if( nation == Language.NONE ) return;
			// Skips the load when this language is already applied.
			if( _localize == nation ) return;
			// Recorded before the file is read, so from this point the same language counts as
			// applied.
			_localize = nation;
			
			// Clearing first keeps the previous language's rows out, which would otherwise make
			// Add throw on repeated numbers.
			_stringSheet.Clear();
						
			// nation.ToString() yields the enum member name, which becomes the file-name suffix.
			string assetPath = "TableDataLocalize/160_CreatureItem_" + nation.ToString();
			TextAsset asset = (TextAsset)ResourceLoader.LoadResource( assetPath, typeof( TextAsset ) );		
			string[] rows = asset.text.Split('\n');
			
			// Uses the same row rules as the constructor: the header is skipped, a trailing '\r'
			// is dropped, and single-field rows are ignored.
			for( int i = 1; i < rows.Length; ++i )
			{				
				string[] col = rows[i].Split('\r');
				string[] splitData = col[0].Split('\t');
				if ( splitData.Length <= 1 )
					continue;
				
				// Convert.ToInt32 throws FormatException if column 0 is not an integer.
				int tableNo = Convert.ToInt32( splitData[0] );
				List<string> localizedStringList = new List<string>();
				// Copies columns 1 onward. For example, a row "1001", "Name", "Desc" yields
				// ["Name", "Desc"].
				for( int localizeIndex = 1; localizeIndex < splitData.Length; ++localizeIndex )
				{					
					localizedStringList.Add( splitData[localizeIndex] );
				}				
				// Add throws ArgumentException if the localized file repeats a number.
				_stringSheet.Add( tableNo, localizedStringList );	
				
				// Every localized row must match a number already in the main table, or the
				// indexer throws KeyNotFoundException. Records missing from the localized file
				// keep whatever text they held before.
				_sheet[tableNo].ChangeLocalizeData( localizedStringList );
			}		
		}
	
		
		/// <summary>
		/// Returns -1 when there is no next level; otherwise asks the item's experience table for
		/// entry level - 1, so level 1 maps to order 0. Example: with max level 10, level 3 gives
		/// order 2 and level 10 gives -1.
		/// </summary>
		public static int GetExpFromExpTable( int itemTableIndex, int level )
		{
			// GetItemMaxLevel logs and throws for an unknown item before the experience lookup is
			// reached.
			int	maxLevel = GetItemMaxLevel( itemTableIndex );
			
			if( level >= maxLevel ) return -1;
			
			return TableCreatureItemExp.GetNextItemLevelExpByOrder( GetCreatureItemExpTable( itemTableIndex ), level - 1 );
		}

		/// <summary>
		/// Adds 1% of the base sell price for each level above 1, then truncates toward zero.
		/// Example: base 150 at level 4 gives 150 + 3 × 0.01 × 150 = 154.5, returned as 154. Level
		/// 1 returns the base price, and levels below 1 lower it.
		/// </summary>
		public static int GetSellGoldWithLevel( int itemTableNo, int level )
		{
			float defaultSellPrice = GetItemSellGold( itemTableNo );
			
			float result = defaultSellPrice + (level - 1) * 0.01f * defaultSellPrice;
			
			return (int)result;
		}
		
		public static string GetPortraitName( int tableIndex )
		{
			string resourceNo = GetItemResourceNo( tableIndex );
			// Builds the portrait name from a fixed prefix and the item's resource number through
			// Util.Text.StringFormat. It does not read the record's portrait name column.
			return Util.Text.StringFormat( "ui_itemportrait_", resourceNo );
		}
		
		public static string GetIllustName( int tableIndex )
		{
			string resourceNo = GetItemResourceNo( tableIndex );
			// Same construction with the illustration prefix; the record's illustration name
			// column is not used here.
			return Util.Text.StringFormat( "ui_itemillust_", resourceNo );
		}
	}
}
