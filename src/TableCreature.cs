/*
 * Loads a tab-separated creature table from a text resource into a dictionary of records keyed by
 * row number. It then overlays text for the current language from a per-language companion table.
 * Static accessors reach the data through the GSingleton instance. Accessors that return localized
 * text first compare the cached language with StringTableLoader's current language and reload the
 * strings when they differ. On top of the raw columns, the class derives values: stat totals from
 * base, per-level, upgrade and transcend columns; sell gold scaled by level; experience lookups
 * through TableCreatureExp; and image resource names built from a row's resource number.
 */
using System.Collections.Generic;
using Creatures;
using UnityEngine;

namespace Creatures
{
/// <summary>
/// Holds every creature row for the process, plus the language its localized columns were last
/// filled with; all public lookups are static and go through the single instance.
/// </summary>
internal class TableCreature : GSingleton<TableCreature>
{
	/// <summary>
	/// Language whose strings were last applied to the records; compared with
	/// StringTableLoader.curLanguage to decide whether a reload is needed.
	/// </summary>
	private Language					_localize;
	/// <summary>
	/// Localized columns of the last loaded language, keyed by row number, each list holding every
	/// column after the first in file order; cleared and refilled on each reload.
	/// </summary>
	private Dictionary<int, List<string>>	_stringSheet = new Dictionary<int, List<string>>();
	/// <summary>
	/// Every creature record, keyed by the record's own no field, so a lookup by tableNo and the
	/// returned record's no always agree.
	/// </summary>
	private Dictionary<int, TableCreatureData>	_sheet = new Dictionary<int, TableCreatureData>();
			
	/// <summary>
	/// Parses the base table once, then applies the current language, so the records hold localized
	/// strings before any accessor returns.
	/// </summary>
	public TableCreature()
	{
		TextAsset text = (TextAsset)ResourceLoader.LoadResource("TableData/110_Creature", typeof(TextAsset));
		// Each line is one row; the header is dropped by starting the loop at index 1 below.
		string[] strArr = text.text.Split('\n');

		for (int i=1; i < strArr.Length; i++)
		{
			// Splitting on '\r' and keeping the first piece drops a trailing carriage return, so
			// files with CRLF line endings parse the same as LF files.
			string[] datas = strArr[i].Split('\r');
			string[] data = datas[0].Split('\t');
			
			// A blank line, such as the empty string after a final newline, splits into a single
			// element and is skipped, so it never reaches the record constructor.
			if (data.Length <= 1)
				continue;

			TableCreatureData dataRec = new TableCreatureData(data);
			// Dictionary.Add throws ArgumentException if two rows carry the same no, which stops
			// construction of the table.
			_sheet.Add(dataRec.no, dataRec);		
		}
		
		// Passing the current language fills the localized columns right away; ReloadStringSheet
		// returns early for Language.none, and then the records keep whatever the base table gave
		// them.
		ReloadStringSheet(GSingleton<StringTableLoader>.instance.curLanguage);
	}
	
	/// <summary>
	/// Read by the string getters to detect a language change since the last reload.
	/// </summary>
	public Language localize
	{
		get
		{
			return _localize;
		}
	}

	/// <summary>
	/// Number of rows loaded, after header and blank lines are skipped.
	/// </summary>
	public static int GetTableCount()
	{
		return GSingleton<TableCreature>.instance._sheet.Count;
	}

	/// <summary>
	/// The language check runs before the lookup, so the returned record already carries strings
	/// for the current language; an unknown tableNo throws KeyNotFoundException without a log line.
	/// </summary>
	public static TableCreatureData GetData( int tableNo  )
	{
		if( GSingleton<TableCreature>.instance.localize != GSingleton<StringTableLoader>.instance.curLanguage ) 
			GSingleton<TableCreature>.instance.ReloadStringSheet( GSingleton<StringTableLoader>.instance.curLanguage );			
		
		return GSingleton<TableCreature>.instance._sheet[ tableNo ];
	}

	/// <summary>
	/// Returns the live dictionary rather than a copy, so any change a caller makes to it is seen
	/// by every other accessor; strings are refreshed first as in GetData.
	/// </summary>
	public static Dictionary< int, TableCreatureData > GetSheet()
	{
		if( GSingleton<TableCreature>.instance.localize != GSingleton<StringTableLoader>.instance.curLanguage ) 
			GSingleton<TableCreature>.instance.ReloadStringSheet( GSingleton<StringTableLoader>.instance.curLanguage );			
		
		return GSingleton<TableCreature>.instance._sheet;
	}

	/// <summary>
	/// Like most accessors below, this logs an error for an unknown key and then still indexes the
	/// dictionary, which throws KeyNotFoundException for that key. The log line is written just
	/// before that exception, so the failing tableNo shows up in the log.
	/// </summary>
	public static int GetNo( int tableNo)
	{
		if( GSingleton<TableCreature>.instance._sheet.ContainsKey( tableNo ) == false)
		{
			Debug.LogError("The key is not valid : "+tableNo);
		}
		
		return GSingleton<TableCreature>.instance._sheet[ tableNo ].no;
	}
	public static string GetID( int tableNo)
	{
		if( GSingleton<TableCreature>.instance._sheet.ContainsKey( tableNo ) == false)
		{
			Debug.LogError("The key is not valid : "+tableNo);
		}
		
		return GSingleton<TableCreature>.instance._sheet[ tableNo ].iD;
	}
	/// <summary>
	/// One of the localized getters: besides the key check, it reloads the string sheet when the
	/// language has changed, so the name matches the current language.
	/// </summary>
	public static string GetName( int tableNo)
	{
		if( GSingleton<TableCreature>.instance._sheet.ContainsKey( tableNo ) == false)
		{
			Debug.LogError("The key is not valid : "+tableNo);
		}
		
		if( GSingleton<TableCreature>.instance.localize != GSingleton<StringTableLoader>.instance.curLanguage ) 
			GSingleton<TableCreature>.instance.ReloadStringSheet( GSingleton<StringTableLoader>.instance.curLanguage );			
		
		return GSingleton<TableCreature>.instance._sheet[ tableNo ].name;
	}
	/// <summary>
	/// The getters from here to GetDropImgName read one column each and do not check the language,
	/// because they return values that are not localized.
	/// </summary>
	public static Creatures.RaceType GetRace( int tableNo)
	{
		if( GSingleton<TableCreature>.instance._sheet.ContainsKey( tableNo ) == false)
		{
			Debug.LogError("The key is not valid : "+tableNo);
		}
		
		return GSingleton<TableCreature>.instance._sheet[ tableNo ].race;
	}
	public static Creatures.CreatureGrade GetGradeType( int tableNo)
	{
		if( GSingleton<TableCreature>.instance._sheet.ContainsKey( tableNo ) == false)
		{
			Debug.LogError("The key is not valid : "+tableNo);
		}
		
		return GSingleton<TableCreature>.instance._sheet[ tableNo ].gradeType;
	}
	public static string GetCreatureGradeInfo( int tableNo)
	{
		if( GSingleton<TableCreature>.instance._sheet.ContainsKey( tableNo ) == false)
		{
			Debug.LogError("The key is not valid : "+tableNo);
		}
		
		return GSingleton<TableCreature>.instance._sheet[ tableNo ].creatureGradeInfo;
	}
	public static int GetRarity( int tableNo)
	{
		if( GSingleton<TableCreature>.instance._sheet.ContainsKey( tableNo ) == false)
		{
			Debug.LogError("The key is not valid : "+tableNo);
		}
		
		return GSingleton<TableCreature>.instance._sheet[ tableNo ].rarity;
	}
	public static int GetMaxRarity( int tableNo)
	{
		if( GSingleton<TableCreature>.instance._sheet.ContainsKey( tableNo ) == false)
		{
			Debug.LogError("The key is not valid : "+tableNo);
		}
		
		return GSingleton<TableCreature>.instance._sheet[ tableNo ].maxRarity;
	}
	public static Creatures.ElementalType GetElemental( int tableNo)
	{
		if( GSingleton<TableCreature>.instance._sheet.ContainsKey( tableNo ) == false)
		{
			Debug.LogError("The key is not valid : "+tableNo);
		}
		
		return GSingleton<TableCreature>.instance._sheet[ tableNo ].elemental;
	}
	public static int GetCost( int tableNo)
	{
		if( GSingleton<TableCreature>.instance._sheet.ContainsKey( tableNo ) == false)
		{
			Debug.LogError("The key is not valid : "+tableNo);
		}
		
		return GSingleton<TableCreature>.instance._sheet[ tableNo ].cost;
	}
	
	public static int GetMaxLevel( int tableNo)
	{
		if( GSingleton<TableCreature>.instance._sheet.ContainsKey( tableNo ) == false)
		{
			Debug.LogError("The key is not valid : "+tableNo);
		}
		
		return GSingleton<TableCreature>.instance._sheet[ tableNo ].maxLevel;
	}
	/// <summary>
	/// A static overload taking an int, so it does not replace object.GetType(); calls must pass a
	/// table number to reach this one.
	/// </summary>
	public static Creatures.CreatureStatType GetType( int tableNo)
	{
		if( GSingleton<TableCreature>.instance._sheet.ContainsKey( tableNo ) == false)
		{
			Debug.LogError("The key is not valid : "+tableNo);
		}
		
		return GSingleton<TableCreature>.instance._sheet[ tableNo ].type;
	}
	public static int GetAttackDirection( int tableNo)
	{
		if( GSingleton<TableCreature>.instance._sheet.ContainsKey( tableNo ) == false)
		{
			Debug.LogError("The key is not valid : "+tableNo);
		}
		
		return GSingleton<TableCreature>.instance._sheet[ tableNo ].attackDirection;
	}
	public static Creatures.GachaType GetGachaClass( int tableNo)
	{
		if( GSingleton<TableCreature>.instance._sheet.ContainsKey( tableNo ) == false)
		{
			Debug.LogError("The key is not valid : "+tableNo);
		}
		
		return GSingleton<TableCreature>.instance._sheet[ tableNo ].gachaClass;
	}
	public static int GetGetFrequency( int tableNo)
	{
		if( GSingleton<TableCreature>.instance._sheet.ContainsKey( tableNo ) == false)
		{
			Debug.LogError("The key is not valid : "+tableNo);
		}
		
		return GSingleton<TableCreature>.instance._sheet[ tableNo ].getFrequency;
	}
	public static Creatures.CreatureMixType GetCreatureMixClass( int tableNo)
	{
		if( GSingleton<TableCreature>.instance._sheet.ContainsKey( tableNo ) == false)
		{
			Debug.LogError("The key is not valid : "+tableNo);
		}
		
		return GSingleton<TableCreature>.instance._sheet[ tableNo ].creatureMixClass;
	}
	public static int GetMixGetFrequency( int tableNo)
	{
		if( GSingleton<TableCreature>.instance._sheet.ContainsKey( tableNo ) == false)
		{
			Debug.LogError("The key is not valid : "+tableNo);
		}
		
		return GSingleton<TableCreature>.instance._sheet[ tableNo ].mixGetFrequency;
	}
	public static int GetExpTable( int tableNo)
	{
		if( GSingleton<TableCreature>.instance._sheet.ContainsKey( tableNo ) == false)
		{
			Debug.LogError("The key is not valid : "+tableNo);
		}
		
		return GSingleton<TableCreature>.instance._sheet[ tableNo ].expTable;
	}
	public static int GetBasicExp( int tableNo)
	{
		if( GSingleton<TableCreature>.instance._sheet.ContainsKey( tableNo ) == false)
		{
			Debug.LogError("The key is not valid : "+tableNo);
		}
		
		return GSingleton<TableCreature>.instance._sheet[ tableNo ].basicExp;
	}
	public static int GetLevelUpCostGold( int tableNo)
	{
		if( GSingleton<TableCreature>.instance._sheet.ContainsKey( tableNo ) == false)
		{
			Debug.LogError("The key is not valid : "+tableNo);
		}
		
		return GSingleton<TableCreature>.instance._sheet[ tableNo ].levelUpCostGold;
	}
	public static int GetExp( int tableNo)
	{
		if( GSingleton<TableCreature>.instance._sheet.ContainsKey( tableNo ) == false)
		{
			Debug.LogError("The key is not valid : "+tableNo);
		}
		
		return GSingleton<TableCreature>.instance._sheet[ tableNo ].exp;
	}
	public static int GetDropGold( int tableNo)
	{
		if( GSingleton<TableCreature>.instance._sheet.ContainsKey( tableNo ) == false)
		{
			Debug.LogError("The key is not valid : "+tableNo);
		}
		
		return GSingleton<TableCreature>.instance._sheet[ tableNo ].dropGold;
	}
	public static int GetCreatureAi( int tableNo)
	{
		if( GSingleton<TableCreature>.instance._sheet.ContainsKey( tableNo ) == false)
		{
			Debug.LogError("The key is not valid : "+tableNo);
		}
		
		return GSingleton<TableCreature>.instance._sheet[ tableNo ].creatureAi;
	}
	public static int GetBigBossPatternNo( int tableNo)
	{
		if( GSingleton<TableCreature>.instance._sheet.ContainsKey( tableNo ) == false)
		{
			Debug.LogError("The key is not valid : "+tableNo);
		}
		
		return GSingleton<TableCreature>.instance._sheet[ tableNo ].bigBossPatternNo;
	}
	public static int GetCreatureNo( int tableNo)
	{
		if( GSingleton<TableCreature>.instance._sheet.ContainsKey( tableNo ) == false)
		{
			Debug.LogError("The key is not valid : "+tableNo);
		}
		
		return GSingleton<TableCreature>.instance._sheet[ tableNo ].creatureNo;
	}
	public static int GetCreatureSpeciesSort( int tableNo)
	{
		if( GSingleton<TableCreature>.instance._sheet.ContainsKey( tableNo ) == false)
		{
			Debug.LogError("The key is not valid : "+tableNo);
		}
		
		return GSingleton<TableCreature>.instance._sheet[ tableNo ].creatureSpeciesSort;
	}
	public static int GetCreatureDropInfoNo( int tableNo)
	{
		if( GSingleton<TableCreature>.instance._sheet.ContainsKey( tableNo ) == false)
		{
			Debug.LogError("The key is not valid : "+tableNo);
		}
		
		return GSingleton<TableCreature>.instance._sheet[ tableNo ].creatureDropInfoNo;
	}
	public static int GetCreatureGainInfoNo( int tableNo)
	{
		if( GSingleton<TableCreature>.instance._sheet.ContainsKey( tableNo ) == false)
		{
			Debug.LogError("The key is not valid : "+tableNo);
		}
		
		return GSingleton<TableCreature>.instance._sheet[ tableNo ].creatureGainInfoNo;
	}
	public static int GetGrownUpType( int tableNo)
	{
		if( GSingleton<TableCreature>.instance._sheet.ContainsKey( tableNo ) == false)
		{
			Debug.LogError("The key is not valid : "+tableNo);
		}
		
		return GSingleton<TableCreature>.instance._sheet[ tableNo ].grownUpType;
	}
	public static int GetUpgradeCorrectionRate( int tableNo)
	{
		if( GSingleton<TableCreature>.instance._sheet.ContainsKey( tableNo ) == false)
		{
			Debug.LogError("The key is not valid : "+tableNo);
		}
		
		return GSingleton<TableCreature>.instance._sheet[ tableNo ].upgradeCorrectionRate;
	}
	public static int GetCreatureAppearanceInfo( int tableNo)
	{
		if( GSingleton<TableCreature>.instance._sheet.ContainsKey( tableNo ) == false)
		{
			Debug.LogError("The key is not valid : "+tableNo);
		}
		
		return GSingleton<TableCreature>.instance._sheet[ tableNo ].creatureAppearanceInfo;
	}
	/// <summary>
	/// The stat columns come in four groups (base, increase, upgrade, transcend), each with HP,
	/// attack and defence as float and critical as int; the GetCreature* methods below combine
	/// them.
	/// </summary>
	public static float GetBaseHp( int tableNo)
	{
		if( GSingleton<TableCreature>.instance._sheet.ContainsKey( tableNo ) == false)
		{
			Debug.LogError("The key is not valid : "+tableNo);
		}
		
		return GSingleton<TableCreature>.instance._sheet[ tableNo ].baseHp;
	}
	public static float GetBaseAtk( int tableNo)
	{
		if( GSingleton<TableCreature>.instance._sheet.ContainsKey( tableNo ) == false)
		{
			Debug.LogError("The key is not valid : "+tableNo);
		}
		
		return GSingleton<TableCreature>.instance._sheet[ tableNo ].baseAtk;
	}
	public static float GetBaseDef( int tableNo)
	{
		if( GSingleton<TableCreature>.instance._sheet.ContainsKey( tableNo ) == false)
		{
			Debug.LogError("The key is not valid : "+tableNo);
		}
		
		return GSingleton<TableCreature>.instance._sheet[ tableNo ].baseDef;
	}
	public static int GetBaseCrt( int tableNo)
	{
		if( GSingleton<TableCreature>.instance._sheet.ContainsKey( tableNo ) == false)
		{
			Debug.LogError("The key is not valid : "+tableNo);
		}
		
		return GSingleton<TableCreature>.instance._sheet[ tableNo ].baseCrt;
	}
	public static float GetIncreaseHp( int tableNo)
	{
		if( GSingleton<TableCreature>.instance._sheet.ContainsKey( tableNo ) == false)
		{
			Debug.LogError("The key is not valid : "+tableNo);
		}
		
		return GSingleton<TableCreature>.instance._sheet[ tableNo ].increaseHp;
	}
	public static float GetIncreaseAtk( int tableNo)
	{
		if( GSingleton<TableCreature>.instance._sheet.ContainsKey( tableNo ) == false)
		{
			Debug.LogError("The key is not valid : "+tableNo);
		}
		
		return GSingleton<TableCreature>.instance._sheet[ tableNo ].increaseAtk;
	}
	public static float GetIncreaseDef( int tableNo)
	{
		if( GSingleton<TableCreature>.instance._sheet.ContainsKey( tableNo ) == false)
		{
			Debug.LogError("The key is not valid : "+tableNo);
		}
		
		return GSingleton<TableCreature>.instance._sheet[ tableNo ].increaseDef;
	}
	public static int GetIncreaseCrt( int tableNo)
	{
		if( GSingleton<TableCreature>.instance._sheet.ContainsKey( tableNo ) == false)
		{
			Debug.LogError("The key is not valid : "+tableNo);
		}
		
		return GSingleton<TableCreature>.instance._sheet[ tableNo ].increaseCrt;
	}
	public static float GetUpgradeHp( int tableNo)
	{
		if( GSingleton<TableCreature>.instance._sheet.ContainsKey( tableNo ) == false)
		{
			Debug.LogError("The key is not valid : "+tableNo);
		}
		
		return GSingleton<TableCreature>.instance._sheet[ tableNo ].upgradeHp;
	}
	public static float GetUpgradeAtk( int tableNo)
	{
		if( GSingleton<TableCreature>.instance._sheet.ContainsKey( tableNo ) == false)
		{
			Debug.LogError("The key is not valid : "+tableNo);
		}
		
		return GSingleton<TableCreature>.instance._sheet[ tableNo ].upgradeAtk;
	}
	public static float GetUpgradeDef( int tableNo)
	{
		if( GSingleton<TableCreature>.instance._sheet.ContainsKey( tableNo ) == false)
		{
			Debug.LogError("The key is not valid : "+tableNo);
		}
		
		return GSingleton<TableCreature>.instance._sheet[ tableNo ].upgradeDef;
	}
	public static int GetUpgradeCrt( int tableNo)
	{
		if( GSingleton<TableCreature>.instance._sheet.ContainsKey( tableNo ) == false)
		{
			Debug.LogError("The key is not valid : "+tableNo);
		}
		
		return GSingleton<TableCreature>.instance._sheet[ tableNo ].upgradeCrt;
	}
	public static float GetTranscendHp( int tableNo)
	{
		if( GSingleton<TableCreature>.instance._sheet.ContainsKey( tableNo ) == false)
		{
			Debug.LogError("The key is not valid : "+tableNo);
		}
		
		return GSingleton<TableCreature>.instance._sheet[ tableNo ].transcendHp;
	}
	public static float GetTranscendAtk( int tableNo)
	{
		if( GSingleton<TableCreature>.instance._sheet.ContainsKey( tableNo ) == false)
		{
			Debug.LogError("The key is not valid : "+tableNo);
		}
		
		return GSingleton<TableCreature>.instance._sheet[ tableNo ].transcendAtk;
	}
	public static float GetTranscendDef( int tableNo)
	{
		if( GSingleton<TableCreature>.instance._sheet.ContainsKey( tableNo ) == false)
		{
			Debug.LogError("The key is not valid : "+tableNo);
		}
		
		return GSingleton<TableCreature>.instance._sheet[ tableNo ].transcendDef;
	}
	public static int GetTranscendCrt( int tableNo)
	{
		if( GSingleton<TableCreature>.instance._sheet.ContainsKey( tableNo ) == false)
		{
			Debug.LogError("The key is not valid : "+tableNo);
		}
		
		return GSingleton<TableCreature>.instance._sheet[ tableNo ].transcendCrt;
	}
	public static int GetTranscendCostGold( int tableNo)
	{
		if( GSingleton<TableCreature>.instance._sheet.ContainsKey( tableNo ) == false)
		{
			Debug.LogError("The key is not valid : "+tableNo);
		}
		
		return GSingleton<TableCreature>.instance._sheet[ tableNo ].transcendCostGold;
	}
	public static int GetMaxTranscendCount( int tableNo)
	{
		if( GSingleton<TableCreature>.instance._sheet.ContainsKey( tableNo ) == false)
		{
			Debug.LogError("The key is not valid : "+tableNo);
		}
		
		return GSingleton<TableCreature>.instance._sheet[ tableNo ].maxTranscendCount;
	}
	public static int GetSkillUpgradeCostDC( int tableNo)
	{
		if( GSingleton<TableCreature>.instance._sheet.ContainsKey( tableNo ) == false)
		{
			Debug.LogError("The key is not valid : "+tableNo);
		}
		
		return GSingleton<TableCreature>.instance._sheet[ tableNo ].skillUpgradeCostDC;
	}
	public static int GetSkillLevelupCostGold( int tableNo)
	{
		if( GSingleton<TableCreature>.instance._sheet.ContainsKey( tableNo ) == false)
		{
			Debug.LogError("The key is not valid : "+tableNo);
		}
		
		return GSingleton<TableCreature>.instance._sheet[ tableNo ].skillLevelupCostGold;
	}
	public static int GetUnitSkill( int tableNo)
	{
		if( GSingleton<TableCreature>.instance._sheet.ContainsKey( tableNo ) == false)
		{
			Debug.LogError("The key is not valid : "+tableNo);
		}
		
		return GSingleton<TableCreature>.instance._sheet[ tableNo ].unitSkill;
	}
	public static int GetLeaderSkill( int tableNo)
	{
		if( GSingleton<TableCreature>.instance._sheet.ContainsKey( tableNo ) == false)
		{
			Debug.LogError("The key is not valid : "+tableNo);
		}
		
		return GSingleton<TableCreature>.instance._sheet[ tableNo ].leaderSkill;
	}
	/// <summary>
	/// Returns the record's own list, so changes made to it by a caller persist in the table.
	/// </summary>
	public static List< int > GetAbilityList( int tableNo)
	{
		if( GSingleton<TableCreature>.instance._sheet.ContainsKey( tableNo ) == false)
		{
			Debug.LogError("The key is not valid : "+tableNo);
		}
		
		return GSingleton<TableCreature>.instance._sheet[ tableNo ].abilityList;
	}
	/// <summary>
	/// order is a zero-based index into the ability list; an index outside the list throws
	/// ArgumentOutOfRangeException after the key check.
	/// </summary>
	public static int GetAbilityByOrder( int tableNo, int order )
	{
		if( GSingleton<TableCreature>.instance._sheet.ContainsKey( tableNo ) == false)
		{
			Debug.LogError("The key is not valid : "+tableNo);
		}
		
		return GSingleton<TableCreature>.instance._sheet[ tableNo ].abilityList[order];
	}
	public static int GetEvoTier( int tableNo)
	{
		if( GSingleton<TableCreature>.instance._sheet.ContainsKey( tableNo ) == false)
		{
			Debug.LogError("The key is not valid : "+tableNo);
		}
		
		return GSingleton<TableCreature>.instance._sheet[ tableNo ].evoTier;
	}
	public static int GetEvolution( int tableNo)
	{
		if( GSingleton<TableCreature>.instance._sheet.ContainsKey( tableNo ) == false)
		{
			Debug.LogError("The key is not valid : "+tableNo);
		}
		
		return GSingleton<TableCreature>.instance._sheet[ tableNo ].evolution;
	}
	public static List< int > GetEvoMaterialList( int tableNo)
	{
		if( GSingleton<TableCreature>.instance._sheet.ContainsKey( tableNo ) == false)
		{
			Debug.LogError("The key is not valid : "+tableNo);
		}
		
		return GSingleton<TableCreature>.instance._sheet[ tableNo ].evoMaterialList;
	}
	/// <summary>
	/// Same indexing rule as GetAbilityByOrder, applied to the evolution material list.
	/// </summary>
	public static int GetEvoMaterialByOrder( int tableNo, int order )
	{
		if( GSingleton<TableCreature>.instance._sheet.ContainsKey( tableNo ) == false)
		{
			Debug.LogError("The key is not valid : "+tableNo);
		}
		
		return GSingleton<TableCreature>.instance._sheet[ tableNo ].evoMaterialList[order];
	}
	public static int GetEvoGold( int tableNo)
	{
		if( GSingleton<TableCreature>.instance._sheet.ContainsKey( tableNo ) == false)
		{
			Debug.LogError("The key is not valid : "+tableNo);
		}
		
		return GSingleton<TableCreature>.instance._sheet[ tableNo ].evoGold;
	}
	public static int GetSellGold( int tableNo)
	{
		if( GSingleton<TableCreature>.instance._sheet.ContainsKey( tableNo ) == false)
		{
			Debug.LogError("The key is not valid : "+tableNo);
		}
		
		return GSingleton<TableCreature>.instance._sheet[ tableNo ].sellGold;
	}
	public static List< int > GetTranscendMaterialList( int tableNo)
	{
		if( GSingleton<TableCreature>.instance._sheet.ContainsKey( tableNo ) == false)
		{
			Debug.LogError("The key is not valid : "+tableNo);
		}
		
		return GSingleton<TableCreature>.instance._sheet[ tableNo ].transcendMaterialList;
	}
	/// <summary>
	/// Same indexing rule as GetAbilityByOrder, applied to the transcend material list.
	/// </summary>
	public static int GetTranscendMaterialByOrder( int tableNo, int order )
	{
		if( GSingleton<TableCreature>.instance._sheet.ContainsKey( tableNo ) == false)
		{
			Debug.LogError("The key is not valid : "+tableNo);
		}
		
		return GSingleton<TableCreature>.instance._sheet[ tableNo ].transcendMaterialList[order];
	}
	public static int GetTranscendAddMaxLevel( int tableNo)
	{
		if( GSingleton<TableCreature>.instance._sheet.ContainsKey( tableNo ) == false)
		{
			Debug.LogError("The key is not valid : "+tableNo);
		}
		
		return GSingleton<TableCreature>.instance._sheet[ tableNo ].transcendAddMaxLevel;
	}
	public static string GetResource( int tableNo)
	{
		if( GSingleton<TableCreature>.instance._sheet.ContainsKey( tableNo ) == false)
		{
			Debug.LogError("The key is not valid : "+tableNo);
		}
		
		return GSingleton<TableCreature>.instance._sheet[ tableNo ].resource;
	}
	/// <summary>
	/// Returned as a string; the GetPortraitName family below appends it to fixed prefixes to build
	/// image resource names.
	/// </summary>
	public static string GetCreatureResourceNo( int tableNo)
	{
		if( GSingleton<TableCreature>.instance._sheet.ContainsKey( tableNo ) == false)
		{
			Debug.LogError("The key is not valid : "+tableNo);
		}
		
		return GSingleton<TableCreature>.instance._sheet[ tableNo ].creatureResourceNo;
	}
	public static string GetPotraitAtlasName( int tableNo)
	{
		if( GSingleton<TableCreature>.instance._sheet.ContainsKey( tableNo ) == false)
		{
			Debug.LogError("The key is not valid : "+tableNo);
		}
		
		return GSingleton<TableCreature>.instance._sheet[ tableNo ].potraitAtlasName;
	}
	public static string GetIngamePotraitAtlasName( int tableNo)
	{
		if( GSingleton<TableCreature>.instance._sheet.ContainsKey( tableNo ) == false)
		{
			Debug.LogError("The key is not valid : "+tableNo);
		}
		
		return GSingleton<TableCreature>.instance._sheet[ tableNo ].ingamePotraitAtlasName;
	}
	public static string GetIllustAtlasName( int tableNo)
	{
		if( GSingleton<TableCreature>.instance._sheet.ContainsKey( tableNo ) == false)
		{
			Debug.LogError("The key is not valid : "+tableNo);
		}
		
		return GSingleton<TableCreature>.instance._sheet[ tableNo ].illustAtlasName;
	}
	public static string GetDialogIllustAtlasName( int tableNo)
	{
		if( GSingleton<TableCreature>.instance._sheet.ContainsKey( tableNo ) == false)
		{
			Debug.LogError("The key is not valid : "+tableNo);
		}
		
		return GSingleton<TableCreature>.instance._sheet[ tableNo ].dialogIllustAtlasName;
	}
	public static string GetAppearImgName( int tableNo)
	{
		if( GSingleton<TableCreature>.instance._sheet.ContainsKey( tableNo ) == false)
		{
			Debug.LogError("The key is not valid : "+tableNo);
		}
		
		return GSingleton<TableCreature>.instance._sheet[ tableNo ].appearImgName;
	}
	public static string GetDropImgName( int tableNo)
	{
		if( GSingleton<TableCreature>.instance._sheet.ContainsKey( tableNo ) == false)
		{
			Debug.LogError("The key is not valid : "+tableNo);
		}
		
		return GSingleton<TableCreature>.instance._sheet[ tableNo ].dropImgName;
	}

	/// <summary>
	/// Localized like GetName: the strings are reloaded when the current language differs from the
	/// one last applied.
	/// </summary>
	public static string GetSimpleDescription( int tableNo )
	{
		if( GSingleton<TableCreature>.instance._sheet.ContainsKey( tableNo ) == false)
		{
			Debug.LogError("The key is not valid : "+tableNo);
		}
		
		if( GSingleton<TableCreature>.instance.localize != GSingleton<StringTableLoader>.instance.curLanguage ) 
			GSingleton<TableCreature>.instance.ReloadStringSheet( GSingleton<StringTableLoader>.instance.curLanguage );			
				
		return GSingleton<TableCreature>.instance._sheet[ tableNo ].simpleDescription;
	}
	
	/// <summary>
	/// Localized; same key check and language refresh as GetSimpleDescription.
	/// </summary>
	public static string GetSpeechCharging( int tableNo )
	{
		if( GSingleton<TableCreature>.instance._sheet.ContainsKey( tableNo ) == false)
		{
			Debug.LogError("The key is not valid : "+tableNo);
		}
		
		if( GSingleton<TableCreature>.instance.localize != GSingleton<StringTableLoader>.instance.curLanguage ) 
			GSingleton<TableCreature>.instance.ReloadStringSheet( GSingleton<StringTableLoader>.instance.curLanguage );			
				
		return GSingleton<TableCreature>.instance._sheet[ tableNo ].speechCharging;
	}
	
	/// <summary>
	/// Localized; same key check and language refresh as GetSimpleDescription.
	/// </summary>
	public static string GetSpeechAppear( int tableNo )
	{
		if( GSingleton<TableCreature>.instance._sheet.ContainsKey( tableNo ) == false)
		{
			Debug.LogError("The key is not valid : "+tableNo);
		}
		
		if( GSingleton<TableCreature>.instance.localize != GSingleton<StringTableLoader>.instance.curLanguage ) 
			GSingleton<TableCreature>.instance.ReloadStringSheet( GSingleton<StringTableLoader>.instance.curLanguage );			
				
		return GSingleton<TableCreature>.instance._sheet[ tableNo ].speechAppear;
	}
	
	/// <summary>
	/// Localized; same key check and language refresh as GetSimpleDescription.
	/// </summary>
	public static string GetSpeechWait( int tableNo )
	{
		if( GSingleton<TableCreature>.instance._sheet.ContainsKey( tableNo ) == false)
		{
			Debug.LogError("The key is not valid : "+tableNo);
		}
		
		if( GSingleton<TableCreature>.instance.localize != GSingleton<StringTableLoader>.instance.curLanguage ) 
			GSingleton<TableCreature>.instance.ReloadStringSheet( GSingleton<StringTableLoader>.instance.curLanguage );			
				
		return GSingleton<TableCreature>.instance._sheet[ tableNo ].speechWait;
	}
	
	/// <summary>
	/// Localized; same key check and language refresh as GetSimpleDescription.
	/// </summary>
	public static string GetSpeechDeath( int tableNo )
	{
		if( GSingleton<TableCreature>.instance._sheet.ContainsKey( tableNo ) == false)
		{
			Debug.LogError("The key is not valid : "+tableNo);
		}
		
		if( GSingleton<TableCreature>.instance.localize != GSingleton<StringTableLoader>.instance.curLanguage ) 
			GSingleton<TableCreature>.instance.ReloadStringSheet( GSingleton<StringTableLoader>.instance.curLanguage );			
				
		return GSingleton<TableCreature>.instance._sheet[ tableNo ].speechDeath;
	}
	
	/// <summary>
	/// Replaces the localized columns of every record listed in the language file for the given
	/// language. Records whose rows are absent from that file keep their previous strings.
	/// </summary>
	public void ReloadStringSheet(Language nation)
	{
		// Language.none leaves both the cached language and the records unchanged.
		if( nation == Language.none )
			return;
		
		// The same language twice in a row is a no-op, which keeps the frequent checks in the
		// getters cheap.
		if( _localize == nation )
			return;
		
		_localize = nation;
		
		_stringSheet.Clear();
		
		// The resource name is the fixed path plus the enum member's name, so each Language value
		// needs a matching localized file.
		string resString = "TableDataLocalize/110_Creature_"+nation.ToString();
		
		TextAsset text = (TextAsset)ResourceLoader.LoadResource( resString , typeof(TextAsset));
		string[] strArr = text.text.Split('\n');
		
		// Starts at 1 to skip the header row; line ending and blank-line handling match the
		// constructor.
		for( int i=1; i < strArr.Length; i++ )
		{
			string[] datas = strArr[i].Split('\r');
			string[] data = datas[0].Split('\t');
			
			if( data.Length <= 1 )
				continue;
				
			// The first column is the row number; a non-numeric value makes Convert.ToInt32 throw
			// FormatException.
			int no = System.Convert.ToInt32( data[0] );
			
			List< string > strList = new List< string >();
			
			// Every column after the number is kept in order, so the position in strList matches
			// the column position in the file minus one.
			for( int j = 1; j < data.Length; ++j )
			{
				strList.Add( data[ j ] );				
			}
			
			// A repeated row number in the localized file throws ArgumentException here.
			_stringSheet.Add( no, strList );
			
			// Each localized row must have a matching base row; otherwise the indexer throws
			// KeyNotFoundException.
			_sheet[ no ].ChangeLocalizeData( strList );
		}
	}

	/// <summary>
	/// Returns the experience needed to reach the next level, or -1 when no further level exists.
	/// The level cap is the row's max level plus transLevel. For example, with maxLevel 30 and
	/// transLevel 2 the cap is 32. Level 32 returns -1, and level 5 reads order 4 of the row's exp
	/// table, because orders are zero-based while levels start at 1.
	/// </summary>
	public static int GetExpFromExpTable(int creatureTableIndex, int level, int transLevel)
	{
		int maxLevel = GetMaxLevel(creatureTableIndex);
		maxLevel += transLevel;
		if (level >= maxLevel)
		{
			return -1;
		}

		return TableCreatureExp.GetNextLevelExpByOrder(GetExpTable(creatureTableIndex), level - 1);
		}

	/// <summary>
	/// Each level above 1 adds 1% of the base sell gold. For example, with base 200 at level 11 the
	/// result is 200 + 10 × 0.01 × 200 = 220. The cast truncates toward zero, so fractional gold is
	/// dropped.
	/// </summary>
	public static int GetSellGoldWithLevel(int creatureTableNo, int level)
	{
		float fBase = GetSellGold(creatureTableNo);
		float result = fBase + (level-1) * 0.01f * fBase;

		return (int)result;
	}



	// 포트레이트 리소스 이름 불러오기 
	public static string GetPortraitName(int tableIndex)
	{
		// The resource number comes from the table row, so an unknown tableIndex fails in
		// GetCreatureResourceNo before any name is built.
		string resourceNo = GetCreatureResourceNo(tableIndex);

		return Util.Text.StringFormat("ui_icon_", resourceNo);
	}

	/// <summary>
	/// Same resource number as GetPortraitName, with the in-game portrait prefix.
	/// </summary>
	public static string GetInGamePortraitName(int tableIndex)
	{
		string resourceNo = GetCreatureResourceNo(tableIndex);

		return Util.Text.StringFormat("ui_portrait_", resourceNo);
	}

	/// <summary>
	/// Same resource number as GetPortraitName, with the illustration prefix.
	/// </summary>
	public static string GetIllustName(int tableIndex)
	{
		string resourceNo = GetCreatureResourceNo(tableIndex);

		return Util.Text.StringFormat("ui_illust_", resourceNo);
	}
	/// <summary>
	/// Same resource number as GetPortraitName, with the dialog illustration prefix.
	/// </summary>
	public static string GetDialogIllustName(int tableIndex)
	{
		string resourceNo = GetCreatureResourceNo(tableIndex);

		return Util.Text.StringFormat("ui_dialogillust_", resourceNo);
	}

	/// <summary>
	/// HP is the sum of four parts, and each flag can leave one part out, such as a preview without
	/// upgrades. The parts are the base value; the per-level increase for each level above 1; the
	/// upgrade amount times plusLevel; and the transcend amount times each level beyond the row's
	/// max level. The total is floored to an int.
	/// </summary>
	public static int GetCreatureHP(CreatureData creatureData, bool isIncrease = true, bool isUpgrade = true, bool isTrancend = true)
	{
		float hp = 0;
		int level = creatureData.level;
		int translevel = 0;
		int maxLevel = GetMaxLevel(creatureData.tableIndex);

		// Levels past the max level count as transcend levels, and the level used for the increase
		// part stops at the max. For example, with maxLevel 30, level 33 becomes level 30 with
		// translevel 3. HP is then base + increase × 29 + upgrade × plusLevel + transcend × 3.
		if (level > maxLevel)
		{
			translevel = level - maxLevel;
			level = maxLevel;
		}

		hp += GetBaseHp(creatureData.tableIndex);
		if (isIncrease == true)
		{
			hp += GetIncreaseHp(creatureData.tableIndex) * (level - 1);
		}
		if (isUpgrade == true)
		{
			hp += GetUpgradeHp(creatureData.tableIndex) * creatureData.plusLevel;
		}
		if (isTrancend == true)
		{
			hp += GetTranscendHp(creatureData.tableIndex) * translevel;
		}

		return Mathf.FloorToInt(hp);
	}

	/// <summary>
	/// Same formula as the CreatureData overload with every part included, taking reinforceLevel in
	/// place of plusLevel; reinforceLevel defaults to 0, so callers can omit the upgrade part.
	/// </summary>
	public static int GetCreatureHP(int tableIndex, int level, int reinforceLevel = 0)
	{
		float hp = 0;

		int maxLevel = GetMaxLevel(tableIndex);

		int translevel = 0;

		if (level > maxLevel)
		{
			translevel = level - maxLevel;
			level = maxLevel;
		}

		hp += GetBaseHp(tableIndex);
		hp += GetIncreaseHp(tableIndex) * (level - 1);
		hp += GetUpgradeHp(tableIndex) * reinforceLevel;
		hp += GetTranscendHp(tableIndex) * translevel;

		return Mathf.FloorToInt(hp);
	}

	/// <summary>
	/// Attack uses the same four-part sum and level split as GetCreatureHP, with the attack
	/// columns, and is floored to an int.
	/// </summary>
	public static int GetCreatureAttack(CreatureData creatureData, bool isIncrease = true, bool isUpgrade = true, bool isTrancend = true)
	{
		float attack = 0;
		int level = creatureData.level;
		int translevel = 0;
		int maxLevel = GetMaxLevel(creatureData.tableIndex);

		if (level > maxLevel)
		{
			translevel = level - maxLevel;
			level = maxLevel;
		}

		attack += GetBaseAtk(creatureData.tableIndex);

		if (isIncrease == true)
		{
			attack += GetIncreaseAtk(creatureData.tableIndex) * (level - 1);
		}

		if (isUpgrade == true)
		{
			attack += GetUpgradeAtk(creatureData.tableIndex) * creatureData.plusLevel;
		}

		if (isTrancend == true)
		{
			attack += GetTranscendAtk(creatureData.tableIndex) * translevel;
		}

		return Mathf.FloorToInt(attack);
	}

	/// <summary>
	/// Attack with every part included, taking reinforceLevel as the upgrade multiplier; unlike the
	/// HP overload, reinforceLevel has no default here.
	/// </summary>
	public static int GetCreatureAttack(int tableIndex, int level, int reinforceLevel)
	{
		float attack = 0;
		int maxLevel = GetMaxLevel(tableIndex);
		int translevel = 0;

		if (level > maxLevel)
		{
			translevel = level - maxLevel;
			level = maxLevel;
		}

		attack += GetBaseAtk(tableIndex);
		attack += GetIncreaseAtk(tableIndex) * (level - 1);
		attack += GetUpgradeAtk(tableIndex) * reinforceLevel;
		attack += GetTranscendAtk(tableIndex) * translevel;

		return Mathf.FloorToInt(attack);
	}

	/// <summary>
	/// Defence uses the same four-part sum and level split as GetCreatureHP, with the defence
	/// columns, and is floored to an int.
	/// </summary>
	public static int GetCreatureDef(CreatureData creatureData, bool isIncrease = true, bool isUpgrade = true, bool isTrancend = true)
	{
		float defence = 0;
		int level = creatureData.level;
		int translevel = 0;
		int maxLevel = GetMaxLevel(creatureData.tableIndex);

		if (level > maxLevel)
		{
			translevel = level - maxLevel;
			level = maxLevel;
		}

		defence += GetBaseDef(creatureData.tableIndex);

		if (isIncrease == true)
		{
			defence += GetIncreaseDef(creatureData.tableIndex) * (level - 1);
		}

		if (isUpgrade == true)
		{
			defence += GetUpgradeDef(creatureData.tableIndex) * creatureData.plusLevel;
		}

		if (isTrancend == true)
		{
			defence += GetTranscendDef(creatureData.tableIndex) * translevel;
		}

		return Mathf.FloorToInt(defence);
	}

	/// <summary>
	/// Defence with every part included, taking reinforceLevel as the upgrade multiplier, as in the
	/// attack overload.
	/// </summary>
	public static int GetCreatureDef(int tableIndex, int level, int reinforceLevel)
	{
		float defence = 0;

		int maxLevel = GetMaxLevel(tableIndex);

		int translevel = 0;

		if (level > maxLevel)
		{
			translevel = level - maxLevel;
			level = maxLevel;
		}

		defence += GetBaseDef(tableIndex);
		defence += GetIncreaseDef(tableIndex) * (level - 1);
		defence += GetUpgradeDef(tableIndex) * reinforceLevel;
		defence += GetTranscendDef(tableIndex) * translevel;

		return Mathf.FloorToInt(defence);
	}

	/// <summary>
	/// Critical uses the same four-part sum and level split as GetCreatureHP, but every critical
	/// column is an int, so the sum is exact and needs no flooring.
	/// </summary>
	public static int GetCreatureCritical(CreatureData creatureData, bool isIncrease = true, bool isUpgrade = true,
		bool isTrancend = true)
	{
		int critical = 0;
		int level = creatureData.level;
		int translevel = 0;
		int maxLevel = GetMaxLevel(creatureData.tableIndex);

		if (level > maxLevel)
		{
			translevel = level - maxLevel;
			level = maxLevel;
		}

		critical += GetBaseCrt(creatureData.tableIndex);
		if (isIncrease == true)
		{
			critical += GetIncreaseCrt(creatureData.tableIndex) * (level - 1);
		}

		if (isUpgrade == true)
		{
			critical += GetUpgradeCrt(creatureData.tableIndex) * creatureData.plusLevel;
		}

		if (isTrancend == true)
		{
			critical += GetTranscendCrt(creatureData.tableIndex) * translevel;
		}

		return critical;

	}
}
}
