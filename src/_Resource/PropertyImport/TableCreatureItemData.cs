/*
 * Holds one row of the creature item table, parsed by the constructor from the tab-split fields of
 * the main data file and later patched with localized text. Columns are read by fixed position 0
 * to 54, so a row needs at least 55 fields or indexing throws. Integer columns go through
 * Convert.ToInt32, and enum columns are plain casts of those integers. Cells equal to "-1" are
 * left out of the four list fields rather than stored. Within this class, after construction, only
 * ChangeLocalizeData assigns fields: it replaces the name and the description.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Creatures {
	/// <summary>
	/// Fields are protected, so derived classes can read and assign them directly. The public
	/// surface is the getter-only properties.
	/// </summary>
	public class TableCreatureItemData
	{
		//크리처 고유번호	
		protected int							_no;
		//고유ID	
		protected string						_iD;
		//아이템이름	
		protected string						_name;
		//아이템타입 (CreatureItemType)	
		protected CreatureItemType				_itemType;
		//아이템레어도	
		protected int							_itemRarity;
		//가챠클래스	
		protected ItemGachaType					_gachaClass;
		//아이템획득빈도	
		protected int							_itemGetFrequency;
		//착용제한타입 (CreatureStatType)	
		protected CreatureStatType				_itemRestrictType;
		//초월제한카운트	
		protected int							_checkTranscendenCount;
		//레벨업max값	
		protected int							_itemMaxLevel;
		//아이템경험치테이블	
		protected int							_creatureItemExpTable;
		//아이템기본경험치	
		protected int							_itemBasicExp;
		//레벨업비용골드	
		protected int							_itemLevelUpCostGold;
		//능력치분류 (AbilityStatusType)	
		protected AbilityStatusType				_abilityStatus;
		//어빌리티	
		protected AbilityType					_ability;
		//아이템기본값	
		protected int							_itemBaseValue;
		//아이템증가값(0.01!!)	
		protected int							_itemIncreaseValue;
		//아이템강화값	
		protected int							_itemUpgradeValue;
		//아이템어빌리티리스트	
		protected List<int>						_itemAbilityList = new List<int>();	
		//아이템랜덤어빌리티개수	
		protected int							_randomItemAbility;
		//아이템진화티어	
		protected int							_itemEvoTier;
		//아이템진화	
		protected int							_itemEvolution;
		//진화크리처리스트A	
		protected List<int>						_itemEvoCreatureList = new List<int>();
		//진화소재리스트A	
		protected List<int>						_itemEvoMaterialList = new List<int>();	
		//진화비용골드	
		protected int							_itemEvoGold;
		//판매가격골드	
		protected int							_itemSellGold;
		//아이템리소스번호	
		protected string						_itemResourceNo;
		//아이템일러스트명	
		protected string						_itemIllustName;
		//아이템일러스트아틀라스명	
		protected string						_itemIllustAtlasName;
		//아이템포트레이트명	
		protected string						_itemPotraitName;
		//아이템포트레이트아틀라스명	
		protected string						_itemPotraitAtlasName;
		//아이템드롭이미지명	
		protected string						_itemDropImgName;
		//진화소재라운지재료	
		protected int							_itemNo;
		//아이템설명	
		protected string						_simpleItemDescription;
		//최대가능레어등급(레어도)	
		protected int							_maxRarity;
		//아이템드랍바로가기	
		protected int							_itemDropInfoNo;
		//아이템획득정보	
		protected int							_itemGainInfoNo;
		//강화재료등급	
		protected CreatureItemGrade				_itemGradeType;
		//장착해제비용	
		protected int							_unequipItemCost;
		//강화보정치	
		protected int							_itemUpgradeCorrectionRate;
		//가챠획득제2타입 (ItemGachaSecondType)	
		protected List<int>						_gachaSecondTypeList = new List<int>();
		
		
		
		///////////////////
		///	   GET    ///
		/////////////////
		
		//크리처 고유번호		
		public int no {
			get {
				// TableCreatureItem uses this value as its dictionary key, so it must be unique
				// across rows of the main file.
				return _no;
			}
		}
		
		//고유ID		
		public string iD {
			get {
				return _iD;
			}
		}
		
		//아이템이름		
		public string name {
			get {
				// Starts as column 2 of the main file and is replaced by the first localized
				// string when ChangeLocalizeData runs.
				return _name;
			}
		}
		
		//아이템타입 (CreatureItemType)		
		public CreatureItemType itemType {
			get {
				// Cast from the raw integer without a range check, so an undefined number gives an
				// enum value matching no named member. The same holds for the other enum-typed
				// properties.
				return _itemType;
			}
		}
		
		//아이템레어도		
		public int itemRarity {
			get {
				return _itemRarity;
			}
		}
		
		//가챠클래스		
		public ItemGachaType gachaClass {
			get {
				return _gachaClass;
			}
		}
		
		//아이템획득빈도		
		public int itemGetFrequency {
			get {
				return _itemGetFrequency;
			}
		}
		
		//착용제한타입 (CreatureStatType)		
		public CreatureStatType itemRestrictType {
			get {
				return _itemRestrictType;
			}
		}
		
		//초월제한카운트		
		public int checkTranscendenCount {
			get {
				return _checkTranscendenCount;
			}
		}
		
		//레벨업max값		
		public int itemMaxLevel {
			get {
				// TableCreatureItem.GetExpFromExpTable treats any level at or above this value as
				// having no next level and returns -1.
				return _itemMaxLevel;
			}
		}
		
		//아이템경험치테이블		
		public int creatureItemExpTable {
			get {
				// Passed by GetExpFromExpTable as the first argument to
				// TableCreatureItemExp.GetNextItemLevelExpByOrder.
				return _creatureItemExpTable;
			}
		}
		
		//아이템기본경험치		
		public int itemBasicExp {
			get {
				return _itemBasicExp;
			}
		}
		
		//레벨업비용골드		
		public int itemLevelUpCostGold {
			get {
				return _itemLevelUpCostGold;
			}
		}
		
		//능력치분류 (AbilityStatusType)		
		public AbilityStatusType abilityStatus {
			get {
				return _abilityStatus;
			}
		}
		
		//어빌리티		
		public AbilityType ability {
			get {
				return _ability;
			}
		}
		
		//아이템기본값		
		public int itemBaseValue {
			get {
				return _itemBaseValue;
			}
		}
		
		//아이템증가값(0.01!!)		
		public int itemIncreaseValue {
			get {
				return _itemIncreaseValue;
			}
		}
		
		//아이템강화값		
		public int itemUpgradeValue {
			get {
				return _itemUpgradeValue;
			}
		}
		
		//아이템어빌리티리스트		
		public List<int> itemAbilityList {
			get {
				// Returns the record's own list rather than a copy, so changes made through it
				// persist in the shared table. It holds at most one value, taken from column 18.
				return _itemAbilityList;
			}
		}
		
		//아이템랜덤어빌리티개수		
		public int randomItemAbility {
			get {
				return _randomItemAbility;
			}
		}
		
		//아이템진화티어		
		public int itemEvoTier {
			get {
				return _itemEvoTier;
			}
		}
		
		//아이템진화		
		public int itemEvolution {
			get {
				return _itemEvolution;
			}
		}
		
		//진화크리처리스트A		
		public List<int> itemEvoCreatureList {
			get {
				// The record's own list with up to five values from columns 22 to 26, in column
				// order.
				return _itemEvoCreatureList;
			}
		}
		
		//진화소재리스트A		
		public List<int> itemEvoMaterialList {
			get {
				// The record's own list with up to five values from columns 27 to 31, in column
				// order.
				return _itemEvoMaterialList;
			}
		}
		
		//진화비용골드		
		public int itemEvoGold {
			get {
				return _itemEvoGold;
			}
		}
		
		//판매가격골드		
		public int itemSellGold {
			get {
				// Base price that GetSellGoldWithLevel scales by level.
				return _itemSellGold;
			}
		}
		
		//아이템리소스번호		
		public string itemResourceNo {
			get {
				// Kept as text and used as the suffix of the names built by GetPortraitName and
				// GetIllustName.
				return _itemResourceNo;
			}
		}
		
		//아이템일러스트명		
		public string itemIllustName {
			get {
				return _itemIllustName;
			}
		}
		
		//아이템일러스트아틀라스명		
		public string itemIllustAtlasName {
			get {
				return _itemIllustAtlasName;
			}
		}
		
		//아이템포트레이트명		
		public string itemPotraitName {
			get {
				return _itemPotraitName;
			}
		}
		
		//아이템포트레이트아틀라스명		
		public string itemPotraitAtlasName {
			get {
				return _itemPotraitAtlasName;
			}
		}
		
		//아이템드롭이미지명		
		public string itemDropImgName {
			get {
				return _itemDropImgName;
			}
		}
		
		//진화소재라운지재료		
		public int itemNo {
			get {
				return _itemNo;
			}
		}
		
		//아이템설명		
		public string simpleItemDescription {
			get {
				// Starts as column 41 of the main file and is replaced by the second localized
				// string when ChangeLocalizeData runs.
				return _simpleItemDescription;
			}
		}
		
		//최대가능레어등급(레어도)		
		public int maxRarity {
			get {
				return _maxRarity;
			}
		}
		
		//아이템드랍바로가기		
		public int itemDropInfoNo {
			get {
				return _itemDropInfoNo;
			}
		}
		
		//아이템획득정보		
		public int itemGainInfoNo {
			get {
				return _itemGainInfoNo;
			}
		}
		
		//강화재료등급		
		public CreatureItemGrade itemGradeType {
			get {
				return _itemGradeType;
			}
		}
		
		//장착해제비용		
		public int unequipItemCost {
			get {
				return _unequipItemCost;
			}
		}
		
		//강화보정치		
		public int itemUpgradeCorrectionRate {
			get {
				return _itemUpgradeCorrectionRate;
			}
		}
		
		//가챠획득제2타입 (ItemGachaSecondType)		
		public List<int> gachaSecondTypeList {
			get {
				// The record's own list with up to seven values from columns 48 to 54, in column
				// order.
				return _gachaSecondTypeList;
			}
		}
		
		
		//csv main string send
		public TableCreatureItemData( string[] splitData )
		{
			//크리처 고유번호
			_no							= Convert.ToInt32( splitData[ 0 ] );
			//고유ID
			_iD							= splitData[ 1 ];
			//아이템이름
			_name							= splitData[ 2 ];
			//아이템타입 (CreatureItemType)
			_itemType							= ( CreatureItemType )Convert.ToInt32( splitData[ 3 ] );
			//아이템레어도
			_itemRarity							= Convert.ToInt32( splitData[ 4 ] );
			//가챠클래스
			_gachaClass							= ( ItemGachaType )Convert.ToInt32( splitData[ 5 ] );
			//아이템획득빈도
			_itemGetFrequency							= Convert.ToInt32( splitData[ 6 ] );
			//착용제한타입 (CreatureStatType)
			_itemRestrictType							= ( CreatureStatType )Convert.ToInt32( splitData[ 7 ] );
			//초월제한카운트
			_checkTranscendenCount							= Convert.ToInt32( splitData[ 8 ] );
			//레벨업max값
			_itemMaxLevel							= Convert.ToInt32( splitData[ 9 ] );
			//아이템경험치테이블
			_creatureItemExpTable							= Convert.ToInt32( splitData[ 10 ] );
			//아이템기본경험치
			_itemBasicExp							= Convert.ToInt32( splitData[ 11 ] );
			//레벨업비용골드
			_itemLevelUpCostGold							= Convert.ToInt32( splitData[ 12 ] );
			//능력치분류 (AbilityStatusType)
			_abilityStatus							= ( AbilityStatusType )Convert.ToInt32( splitData[ 13 ] );
			//어빌리티
			_ability							= ( AbilityType )Convert.ToInt32( splitData[ 14 ] );
			//아이템기본값
			_itemBaseValue							= Convert.ToInt32( splitData[ 15 ] );
			//아이템증가값(0.01!!)
			_itemIncreaseValue							= Convert.ToInt32( splitData[ 16 ] );
			//아이템강화값
			_itemUpgradeValue							= Convert.ToInt32( splitData[ 17 ] );
			//아이템어빌리티리스트
			if( splitData[ 18 ] != "-1" )
			{							_itemAbilityList.Add( Convert.ToInt32( splitData[ 18 ] ) );
			}
			//아이템랜덤어빌리티개수
			_randomItemAbility							= Convert.ToInt32( splitData[ 19 ] );
			//아이템진화티어
			_itemEvoTier							= Convert.ToInt32( splitData[ 20 ] );
			//아이템진화
			_itemEvolution							= Convert.ToInt32( splitData[ 21 ] );
			//진화크리처리스트A
			if( splitData[ 22 ] != "-1" )
			{						_itemEvoCreatureList.Add( Convert.ToInt32( splitData[ 22 ] ) );
			}
			// Columns 22 to 26 each add one creature entry unless the cell text is exactly "-1",
			// so values are appended in column order with no placeholders. Example: cells 5, -1,
			// 7, -1, -1 give [5, 7], and order 1 then refers to column 24.
			if( splitData[ 23 ] != "-1" )
			{						_itemEvoCreatureList.Add( Convert.ToInt32( splitData[ 23 ] ) );
			}
			if( splitData[ 24 ] != "-1" )
			{						_itemEvoCreatureList.Add( Convert.ToInt32( splitData[ 24 ] ) );
			}
			if( splitData[ 25 ] != "-1" )
			{						_itemEvoCreatureList.Add( Convert.ToInt32( splitData[ 25 ] ) );
			}
			if( splitData[ 26 ] != "-1" )
			{						_itemEvoCreatureList.Add( Convert.ToInt32( splitData[ 26 ] ) );
			}
			//진화소재리스트A
			if( splitData[ 27 ] != "-1" )
			{						_itemEvoMaterialList.Add( Convert.ToInt32( splitData[ 27 ] ) );
			}
			// Columns 27 to 31 fill the material list with the same "-1" rule, so a gap in the
			// middle shifts later values forward.
			if( splitData[ 28 ] != "-1" )
			{						_itemEvoMaterialList.Add( Convert.ToInt32( splitData[ 28 ] ) );
			}
			if( splitData[ 29 ] != "-1" )
			{						_itemEvoMaterialList.Add( Convert.ToInt32( splitData[ 29 ] ) );
			}
			if( splitData[ 30 ] != "-1" )
			{						_itemEvoMaterialList.Add( Convert.ToInt32( splitData[ 30 ] ) );
			}
			if( splitData[ 31 ] != "-1" )
			{						_itemEvoMaterialList.Add( Convert.ToInt32( splitData[ 31 ] ) );
			}
			//진화비용골드
			_itemEvoGold							= Convert.ToInt32( splitData[ 32 ] );
			//판매가격골드
			_itemSellGold							= Convert.ToInt32( splitData[ 33 ] );
			//아이템리소스번호
			_itemResourceNo							= splitData[ 34 ];
			//아이템일러스트명
			_itemIllustName							= splitData[ 35 ];
			//아이템일러스트아틀라스명
			_itemIllustAtlasName							= splitData[ 36 ];
			//아이템포트레이트명
			_itemPotraitName							= splitData[ 37 ];
			//아이템포트레이트아틀라스명
			_itemPotraitAtlasName							= splitData[ 38 ];
			//아이템드롭이미지명
			_itemDropImgName							= splitData[ 39 ];
			//진화소재라운지재료
			_itemNo							= Convert.ToInt32( splitData[ 40 ] );
			//아이템설명
			_simpleItemDescription							= splitData[ 41 ];
			//최대가능레어등급(레어도)
			_maxRarity							= Convert.ToInt32( splitData[ 42 ] );
			//아이템드랍바로가기
			_itemDropInfoNo							= Convert.ToInt32( splitData[ 43 ] );
			//아이템획득정보
			_itemGainInfoNo							= Convert.ToInt32( splitData[ 44 ] );
			//강화재료등급
			_itemGradeType							= ( CreatureItemGrade )Convert.ToInt32( splitData[ 45 ] );
			//장착해제비용
			_unequipItemCost							= Convert.ToInt32( splitData[ 46 ] );
			//강화보정치
			_itemUpgradeCorrectionRate							= Convert.ToInt32( splitData[ 47 ] );
			//가챠획득제2타입 (ItemGachaSecondType)
			if( splitData[ 48 ] != "-1" )
			{						_gachaSecondTypeList.Add( Convert.ToInt32( splitData[ 48 ] ) );
			}
			// Columns 48 to 54 fill the second gacha type list with the same "-1" rule; up to
			// seven values are kept, in column order.
			if( splitData[ 49 ] != "-1" )
			{						_gachaSecondTypeList.Add( Convert.ToInt32( splitData[ 49 ] ) );
			}
			if( splitData[ 50 ] != "-1" )
			{						_gachaSecondTypeList.Add( Convert.ToInt32( splitData[ 50 ] ) );
			}
			if( splitData[ 51 ] != "-1" )
			{						_gachaSecondTypeList.Add( Convert.ToInt32( splitData[ 51 ] ) );
			}
			if( splitData[ 52 ] != "-1" )
			{						_gachaSecondTypeList.Add( Convert.ToInt32( splitData[ 52 ] ) );
			}
			if( splitData[ 53 ] != "-1" )
			{						_gachaSecondTypeList.Add( Convert.ToInt32( splitData[ 53 ] ) );
			}
			if( splitData[ 54 ] != "-1" )
			{						_gachaSecondTypeList.Add( Convert.ToInt32( splitData[ 54 ] ) );
			}
		}
		
		/// <summary>
		/// Called by TableCreatureItem.ReloadStringSheet with the localized columns that follow the
		/// table number. The list needs at least two entries, or indexing throws
		/// ArgumentOutOfRangeException; entries past the second are ignored.
		/// </summary>
		public void ChangeLocalizeData( List<string> localizeString )
		{
			_name							= localizeString[ 0 ];
			_simpleItemDescription							= localizeString[ 1 ];
		}
	}
}
