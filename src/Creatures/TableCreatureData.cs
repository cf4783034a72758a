/*
 * Turns one row of a creature data table, already split into an array of text cells, into a typed
 * record, then serves those values through read-only properties. The constructor reads the cells
 * by fixed position: integers, enum codes, culture-invariant floats, plain strings, and three
 * groups of optional id columns that are collected into lists. After construction, the only way to
 * change state is ChangeLocalizeData, which swaps the six display text fields for another set of
 * strings. A caller builds the object from a complete row first and may then apply localized text
 * any number of times.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Creatures
{
    /// <summary>
    /// Each instance holds exactly one row. Column positions are fixed, so adding, removing or
    /// reordering a column in the source table means changing the matching index in the
    /// constructor.
    /// </summary>
    public class TableCreatureData
    {
        /// <summary>
        /// The backing fields are protected, so a subclass can read or reassign them. The public
        /// properties below only read them.
        /// </summary>
        protected int _no;
        protected string _iD;
        protected string _name;
        protected RaceType _race;
        protected CreatureGrade _gradeType;
        protected string _creatureGradeInfo;
        protected int _rarity;
        protected int _maxRarity;
        protected ElementalType _elemental;
        protected int _cost;
        protected int _maxLevel;
        protected CreatureStatType _type;
        protected int _attackDirection;
        protected GachaType _gachaClass;
        protected int _getFrequency;
        protected CreatureMixType _creatureMixClass;
        protected int _mixGetFrequency;
        protected int _expTable;
        protected int _basicExp;
        protected int _levelUpCostGold;
        protected int _exp;
        protected int _dropGold;
        protected int _creatureAi;
        protected int _bigBossPatternNo;
        protected int _creatureNo;
        protected int _creatureSpeciesSort;
        protected int _creatureDropInfoNo;
        protected int _creatureGainInfoNo;
        protected int _grownUpType;
        protected int _upgradeCorrectionRate;
        protected int _creatureAppearanceInfo;
        /// <summary>
        /// The hp, atk and def stats are floats, but each crt stat is an int. A crt cell such as
        /// "5.5" therefore makes Convert.ToInt32 throw FormatException, while the same text in an
        /// hp, atk or def cell parses.
        /// </summary>
        protected float _baseHp;
        protected float _baseAtk;
        protected float _baseDef;
        protected int _baseCrt;
        protected float _increaseHp;
        protected float _increaseAtk;
        protected float _increaseDef;
        protected int _increaseCrt;
        protected float _upgradeHp;
        protected float _upgradeAtk;
        protected float _upgradeDef;
        protected int _upgradeCrt;
        protected float _transcendHp;
        protected float _transcendAtk;
        protected float _transcendDef;
        protected int _transcendCrt;
        protected int _transcendCostGold;
        protected int _maxTranscendCount;
        protected int _skillUpgradeCostDC;
        protected int _skillLevelupCostGold;
        protected int _unitSkill;
        protected int _leaderSkill;
        /// <summary>
        /// The list is created where it is declared, so a row whose three ability cells are all
        /// "-1" still leaves an empty list, never a null one. The same holds for the two material
        /// lists below.
        /// </summary>
        protected List<int> _abilityList = new List<int>();
        protected int _evoTier;
        protected int _evolution;
        protected List<int> _evoMaterialList = new List<int>();
        protected int _evoGold;
        protected int _sellGold;
        protected List<int> _transcendMaterialList = new List<int>();
        protected int _transcendAddMaxLevel;
        protected string _resource;
        protected string _creatureResourceNo;
        protected string _potraitAtlasName;
        protected string _ingamePotraitAtlasName;
        protected string _illustAtlasName;
        protected string _dialogIllustAtlasName;
        protected string _appearImgName;
        protected string _dropImgName;
        protected string _simpleDescription;
        protected string _speechCharging;
        protected string _speechAppear;
        protected string _speechWait;
        protected string _speechDeath;
        /// <summary>
        /// The row must have at least 83 cells, indices 0 through 82, or indexing throws
        /// IndexOutOfRangeException partway through, leaving nothing built. A cell that is not a
        /// number throws FormatException. A null cell gives 0 from Convert.ToInt32 or
        /// Convert.ToSingle, and null from a plain string copy. Cells are not trimmed before
        /// parsing.
        /// </summary>
        public TableCreatureData(string[] splitData)
        {
            // Integer cells are parsed with the current culture, which accepts plain digit strings
            // such as "42" or "-3". Only the float columns pin the culture explicitly.
            _no = System.Convert.ToInt32(splitData[0]);
            // The id is kept as raw text, while the row number in cell 0 is parsed to an int. They
            // are separate values, and nothing here checks that either one is unique.
            _iD = splitData[1];
            _name = splitData[2];
            // Casting an int to an enum does not check that the value is a defined member. A code
            // the enum does not define is stored as is and does not raise an error.
            _race = (RaceType)System.Convert.ToInt32(splitData[3]);
            _gradeType = (CreatureGrade)System.Convert.ToInt32(splitData[4]);
            _creatureGradeInfo = splitData[5];
            _rarity = System.Convert.ToInt32(splitData[6]);
            _maxRarity = System.Convert.ToInt32(splitData[7]);
            _elemental = (ElementalType)System.Convert.ToInt32(splitData[8]);
            _cost = System.Convert.ToInt32(splitData[9]);
            _maxLevel = System.Convert.ToInt32(splitData[10]);
            _type = (CreatureStatType)System.Convert.ToInt32(splitData[11]);
            _attackDirection = System.Convert.ToInt32(splitData[12]);
            _gachaClass = (GachaType)System.Convert.ToInt32(splitData[13]);
            _getFrequency = System.Convert.ToInt32(splitData[14]);
            _creatureMixClass = (CreatureMixType)System.Convert.ToInt32(splitData[15]);
            _mixGetFrequency = System.Convert.ToInt32(splitData[16]);
            _expTable = System.Convert.ToInt32(splitData[17]);
            _basicExp = System.Convert.ToInt32(splitData[18]);
            _levelUpCostGold = System.Convert.ToInt32(splitData[19]);
            _exp = System.Convert.ToInt32(splitData[20]);
            _dropGold = System.Convert.ToInt32(splitData[21]);
            _creatureAi = System.Convert.ToInt32(splitData[22]);
            _bigBossPatternNo = System.Convert.ToInt32(splitData[23]);
            _creatureNo = System.Convert.ToInt32(splitData[24]);
            _creatureSpeciesSort = System.Convert.ToInt32(splitData[25]);
            _creatureDropInfoNo = System.Convert.ToInt32(splitData[26]);
            _creatureGainInfoNo = System.Convert.ToInt32(splitData[27]);
            _grownUpType = System.Convert.ToInt32(splitData[28]);
            _upgradeCorrectionRate = System.Convert.ToInt32(splitData[29]);
            _creatureAppearanceInfo = System.Convert.ToInt32(splitData[30]);
            // InvariantCulture makes "1.5" parse as one and a half on any device. Under a locale
            // that uses a comma as the decimal separator, the same call without it would misread
            // or reject the dot.
            _baseHp = System.Convert.ToSingle(splitData[31], System.Globalization.CultureInfo.InvariantCulture);
            _baseAtk = System.Convert.ToSingle(splitData[32], System.Globalization.CultureInfo.InvariantCulture);
            _baseDef = System.Convert.ToSingle(splitData[33], System.Globalization.CultureInfo.InvariantCulture);
            _baseCrt = System.Convert.ToInt32(splitData[34]);
            _increaseHp = System.Convert.ToSingle(splitData[35], System.Globalization.CultureInfo.InvariantCulture);
            _increaseAtk = System.Convert.ToSingle(splitData[36], System.Globalization.CultureInfo.InvariantCulture);
            _increaseDef = System.Convert.ToSingle(splitData[37], System.Globalization.CultureInfo.InvariantCulture);
            _increaseCrt = System.Convert.ToInt32(splitData[38]);
            _upgradeHp = System.Convert.ToSingle(splitData[39], System.Globalization.CultureInfo.InvariantCulture);
            _upgradeAtk = System.Convert.ToSingle(splitData[40], System.Globalization.CultureInfo.InvariantCulture);
            _upgradeDef = System.Convert.ToSingle(splitData[41], System.Globalization.CultureInfo.InvariantCulture);
            _upgradeCrt = System.Convert.ToInt32(splitData[42]);
            _transcendHp = System.Convert.ToSingle(splitData[43], System.Globalization.CultureInfo.InvariantCulture);
            _transcendAtk = System.Convert.ToSingle(splitData[44], System.Globalization.CultureInfo.InvariantCulture);
            _transcendDef = System.Convert.ToSingle(splitData[45], System.Globalization.CultureInfo.InvariantCulture);
            _transcendCrt = System.Convert.ToInt32(splitData[46]);
            _transcendCostGold = System.Convert.ToInt32(splitData[47]);
            // The transcend count limit is stored as read. Nothing in this class compares it
            // against the transcend material list or the transcendAddMaxLevel value.
            _maxTranscendCount = System.Convert.ToInt32(splitData[48]);
            _skillUpgradeCostDC = System.Convert.ToInt32(splitData[49]);
            _skillLevelupCostGold = System.Convert.ToInt32(splitData[50]);
            _unitSkill = System.Convert.ToInt32(splitData[51]);
            _leaderSkill = System.Convert.ToInt32(splitData[52]);
            // "-1" marks an empty slot and is compared as exact text, so " -1" or "-1.0" is not
            // treated as empty and is passed to Convert.ToInt32 instead. Example: cells 53..55
            // holding "101", "-1", "205" give an ability list of [101, 205]. Gaps are dropped and
            // order is kept, so a list index does not tell which column a value came from.
            if (splitData[53] != "-1")
            {
                _abilityList.Add(System.Convert.ToInt32(splitData[53]));
            }
            if (splitData[54] != "-1")
            {
                _abilityList.Add(System.Convert.ToInt32(splitData[54]));
            }
            if (splitData[55] != "-1")
            {
                _abilityList.Add(System.Convert.ToInt32(splitData[55]));
            }
            // Cells 56 and 57 sit between the ability group and the evolution material group, so
            // they are parsed as ordinary integers, with no "-1" check.
            _evoTier = System.Convert.ToInt32(splitData[56]);
            _evolution = System.Convert.ToInt32(splitData[57]);
            // The evolution material group spans five cells, 58 through 62. Each one uses the same
            // exact "-1" skip rule, so the list ends up with zero to five entries in column order.
            if (splitData[58] != "-1")
            {
                _evoMaterialList.Add(System.Convert.ToInt32(splitData[58]));
            }
            if (splitData[59] != "-1")
            {
                _evoMaterialList.Add(System.Convert.ToInt32(splitData[59]));
            }
            if (splitData[60] != "-1")
            {
                _evoMaterialList.Add(System.Convert.ToInt32(splitData[60]));
            }
            if (splitData[61] != "-1")
            {
                _evoMaterialList.Add(System.Convert.ToInt32(splitData[61]));
            }
            if (splitData[62] != "-1")
            {
                _evoMaterialList.Add(System.Convert.ToInt32(splitData[62]));
            }
            // After the material cells, parsing goes back to single fields at 63 and 64. Any
            // change to the width of the material group shifts every index from here on.
            _evoGold = System.Convert.ToInt32(splitData[63]);
            _sellGold = System.Convert.ToInt32(splitData[64]);
            // The transcend material group spans four cells, 65 through 68, one fewer than the
            // evolution group. It uses the same skip rule, so the list holds zero to four ids.
            if (splitData[65] != "-1")
            {
                _transcendMaterialList.Add(System.Convert.ToInt32(splitData[65]));
            }
            if (splitData[66] != "-1")
            {
                _transcendMaterialList.Add(System.Convert.ToInt32(splitData[66]));
            }
            if (splitData[67] != "-1")
            {
                _transcendMaterialList.Add(System.Convert.ToInt32(splitData[67]));
            }
            if (splitData[68] != "-1")
            {
                _transcendMaterialList.Add(System.Convert.ToInt32(splitData[68]));
            }
            // The remaining cells, from 70 on, are copied as raw strings with no parsing. An empty
            // cell stays an empty string, and text with a comma or other separator is stored
            // exactly as split upstream.
            _transcendAddMaxLevel = System.Convert.ToInt32(splitData[69]);
            _resource = splitData[70];
            _creatureResourceNo = splitData[71];
            _potraitAtlasName = splitData[72];
            _ingamePotraitAtlasName = splitData[73];
            _illustAtlasName = splitData[74];
            _dialogIllustAtlasName = splitData[75];
            _appearImgName = splitData[76];
            _dropImgName = splitData[77];
            // The name from cell 2 and the five text cells from 78 to 82 are the exact fields that
            // ChangeLocalizeData overwrites. Until it is called, they hold whatever the table row
            // contained.
            _simpleDescription = splitData[78];
            _speechCharging = splitData[79];
            _speechAppear = splitData[80];
            _speechWait = splitData[81];
            _speechDeath = splitData[82];
        }
        #region get set
        /// <summary>
        /// Every property in this region has only a getter, so the constructor and
        /// ChangeLocalizeData are the only code in the class that assigns the fields.
        /// </summary>
        public int no
        {
            get
            {
                return _no;
            }
        }
        public string iD
        {
            get
            {
                return _iD;
            }
        }
        /// <summary>
        /// The value returned depends on whether ChangeLocalizeData has run. It is the table's cell
        /// 2 before the call and localizeString[0] after it.
        /// </summary>
        public string name
        {
            get
            {
                return _name;
            }
        }
        public RaceType race
        {
            get
            {
                return _race;
            }
        }
        public CreatureGrade gradeType
        {
            get
            {
                return _gradeType;
            }
        }
        public string creatureGradeInfo
        {
            get
            {
                return _creatureGradeInfo;
            }
        }
        public int rarity
        {
            get
            {
                return _rarity;
            }
        }
        public int maxRarity
        {
            get
            {
                return _maxRarity;
            }
        }
        public ElementalType elemental
        {
            get
            {
                return _elemental;
            }
        }
        public int cost
        {
            get
            {
                return _cost;
            }
        }
        public int maxLevel
        {
            get
            {
                return _maxLevel;
            }
        }
        public CreatureStatType type
        {
            get
            {
                return _type;
            }
        }
        public int attackDirection
        {
            get
            {
                return _attackDirection;
            }
        }
        public GachaType gachaClass
        {
            get
            {
                return _gachaClass;
            }
        }
        public int getFrequency
        {
            get
            {
                return _getFrequency;
            }
        }
        public CreatureMixType creatureMixClass
        {
            get
            {
                return _creatureMixClass;
            }
        }
        public int mixGetFrequency
        {
            get
            {
                return _mixGetFrequency;
            }
        }
        public int expTable
        {
            get
            {
                return _expTable;
            }
        }
        public int basicExp
        {
            get
            {
                return _basicExp;
            }
        }
        public int levelUpCostGold
        {
            get
            {
                return _levelUpCostGold;
            }
        }
        public int exp
        {
            get
            {
                return _exp;
            }
        }
        public int dropGold
        {
            get
            {
                return _dropGold;
            }
        }
        public int creatureAi
        {
            get
            {
                return _creatureAi;
            }
        }
        public int bigBossPatternNo
        {
            get
            {
                return _bigBossPatternNo;
            }
        }
        public int creatureNo
        {
            get
            {
                return _creatureNo;
            }
        }
        public int creatureSpeciesSort
        {
            get
            {
                return _creatureSpeciesSort;
            }
        }
        public int creatureDropInfoNo
        {
            get
            {
                return _creatureDropInfoNo;
            }
        }
        public int creatureGainInfoNo
        {
            get
            {
                return _creatureGainInfoNo;
            }
        }
        public int grownUpType
        {
            get
            {
                return _grownUpType;
            }
        }
        public int upgradeCorrectionRate
        {
            get
            {
                return _upgradeCorrectionRate;
            }
        }
        public int creatureAppearanceInfo
        {
            get
            {
                return _creatureAppearanceInfo;
            }
        }
        public float baseHp
        {
            get
            {
                return _baseHp;
            }
        }
        public float baseAtk
        {
            get
            {
                return _baseAtk;
            }
        }
        public float baseDef
        {
            get
            {
                return _baseDef;
            }
        }
        public int baseCrt
        {
            get
            {
                return _baseCrt;
            }
        }
        public float increaseHp
        {
            get
            {
                return _increaseHp;
            }
        }
        public float increaseAtk
        {
            get
            {
                return _increaseAtk;
            }
        }
        public float increaseDef
        {
            get
            {
                return _increaseDef;
            }
        }
        public int increaseCrt
        {
            get
            {
                return _increaseCrt;
            }
        }
        public float upgradeHp
        {
            get
            {
                return _upgradeHp;
            }
        }
        public float upgradeAtk
        {
            get
            {
                return _upgradeAtk;
            }
        }
        public float upgradeDef
        {
            get
            {
                return _upgradeDef;
            }
        }
        public int upgradeCrt
        {
            get
            {
                return _upgradeCrt;
            }
        }
        public float transcendHp
        {
            get
            {
                return _transcendHp;
            }
        }
        public float transcendAtk
        {
            get
            {
                return _transcendAtk;
            }
        }
        public float transcendDef
        {
            get
            {
                return _transcendDef;
            }
        }
        public int transcendCrt
        {
            get
            {
                return _transcendCrt;
            }
        }
        public int transcendCostGold
        {
            get
            {
                return _transcendCostGold;
            }
        }
        public int maxTranscendCount
        {
            get
            {
                return _maxTranscendCount;
            }
        }
        public int skillUpgradeCostDC
        {
            get
            {
                return _skillUpgradeCostDC;
            }
        }
        public int skillLevelupCostGold
        {
            get
            {
                return _skillLevelupCostGold;
            }
        }
        public int unitSkill
        {
            get
            {
                return _unitSkill;
            }
        }
        public int leaderSkill
        {
            get
            {
                return _leaderSkill;
            }
        }
        /// <summary>
        /// The getter returns the list instance the object holds, not a copy. Any Add or Remove a
        /// caller makes on it changes this record for everyone who reads the property later.
        /// </summary>
        public List<int> abilityList
        {
            get
            {
                return _abilityList;
            }
        }
        public int evoTier
        {
            get
            {
                return _evoTier;
            }
        }
        public int evolution
        {
            get
            {
                return _evolution;
            }
        }
        /// <summary>
        /// This is the same live list the constructor filled from cells 58 to 62. Its Count is the
        /// number of non-"-1" cells, from zero to five.
        /// </summary>
        public List<int> evoMaterialList
        {
            get
            {
                return _evoMaterialList;
            }
        }
        public int evoGold
        {
            get
            {
                return _evoGold;
            }
        }
        public int sellGold
        {
            get
            {
                return _sellGold;
            }
        }
        /// <summary>
        /// This is the same live list the constructor filled from cells 65 to 68. Its Count runs
        /// from zero to four, and changes made by callers stay in this instance.
        /// </summary>
        public List<int> transcendMaterialList
        {
            get
            {
                return _transcendMaterialList;
            }
        }
        public int transcendAddMaxLevel
        {
            get
            {
                return _transcendAddMaxLevel;
            }
        }
        /// <summary>
        /// The resource and atlas name strings are stored as read, with no check that any matching
        /// asset exists. A lookup that uses them works only with the exact text in the table.
        /// </summary>
        public string resource
        {
            get
            {
                return _resource;
            }
        }
        public string creatureResourceNo
        {
            get
            {
                return _creatureResourceNo;
            }
        }
        public string potraitAtlasName
        {
            get
            {
                return _potraitAtlasName;
            }
        }
        public string ingamePotraitAtlasName
        {
            get
            {
                return _ingamePotraitAtlasName;
            }
        }
        public string illustAtlasName
        {
            get
            {
                return _illustAtlasName;
            }
        }
        public string dialogIllustAtlasName
        {
            get
            {
                return _dialogIllustAtlasName;
            }
        }
        public string appearImgName
        {
            get
            {
                return _appearImgName;
            }
        }
        public string dropImgName
        {
            get
            {
                return _dropImgName;
            }
        }
        /// <summary>
        /// simpleDescription and the four speech properties below it are among the localized
        /// fields. Their values are the table text until ChangeLocalizeData replaces them.
        /// </summary>
        public string simpleDescription
        {
            get
            {
                return _simpleDescription;
            }
        }
        public string speechCharging
        {
            get
            {
                return _speechCharging;
            }
        }
        public string speechAppear
        {
            get
            {
                return _speechAppear;
            }
        }
        public string speechWait
        {
            get
            {
                return _speechWait;
            }
        }
        public string speechDeath
        {
            get
            {
                return _speechDeath;
            }
        }
        #endregion

        /// <summary>
        /// The method reads six entries by position: name, simple description, then the charging,
        /// appear, wait and death speech lines. A list with fewer than six entries throws
        /// ArgumentOutOfRangeException after the earlier fields are already overwritten. Entries
        /// past index 5 are ignored, and null entries are stored as null. Each call replaces the
        /// previous values outright, so the last call wins, and no other field changes.
        /// </summary>
        public void ChangeLocalizeData(List<string> localizeString)
        {
            // The previous values are not saved anywhere. To show the table's original text again,
            // the record has to be rebuilt from its row, or the original strings have to be passed
            // back in.
            _name = localizeString[0];
            _simpleDescription = localizeString[1];
            _speechCharging = localizeString[2];
            _speechAppear = localizeString[3];
            _speechWait = localizeString[4];
            _speechDeath = localizeString[5];
        }
    }

}
