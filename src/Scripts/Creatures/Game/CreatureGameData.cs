/*
 * Holds the per-battle state of one creature: its CreatureData, current HP, team, formation, tile
 * footprint, attack-direction counts and three BuffData bonus sets. InitCreatureGameData or
 * InitPvPCreatureGameData must run first, since most properties read through _creaturedata and
 * throw while it is null. Stats are derived on every read, from the table-based base value in
 * Util.GameContents plus the leader, guild and general buff sets, so a change to a BuffData field
 * takes effect at once. CreatureBase reads this component for its snapshots and its direction
 * counts.
 */
using UnityEngine;
using System.Collections.Generic;
using creatures;
using static Util;

namespace Creatures
{
    /// <summary>
    /// Additive stat bonuses from one source. CreatureGameData keeps three of these and sums them
    /// into its stat properties.
    /// </summary>
    public class BuffData
    {
        public int _attack;
        public int _defense;
        public float _criticalChanceRatio;
        public int _addMaxHp;
        public float _damageIncreaseCombo;
        public float _skillDamageIncreaseMulti;
        public float _resultCriticalDamageMulti;

        public float _damageReduceRatio;
        public float _healInterruptRatio;

        public int _hpBarrier;
        public int _gaugeBarrier;


        /// <summary>
        /// Returns every bonus to zero, the neutral value for the additive sums.
        /// </summary>
        public void ResetData()
        {
            _attack = 0;
            _defense = 0;
            _criticalChanceRatio = 0.0f;
            _addMaxHp = 0;
            _damageIncreaseCombo = 0.0f;

            _damageReduceRatio = 0.0f;
            _healInterruptRatio = 0.0f;

            _hpBarrier = 0;
            _gaugeBarrier = 0;

            _skillDamageIncreaseMulti = 0.0f;
            _resultCriticalDamageMulti = 0.0f;
        }

        /// <summary>
        /// Raises each field to a minimum of 0. Until it is called a field can hold a penalty, and
        /// the attack property treats a negative leader value specially.
        /// </summary>
        public void CheckMinusValue()
        {
            if (_attack < 0)
            {
                _attack = 0;
            }
            if (_defense < 0)
            {
                _defense = 0;
            }
            if (_criticalChanceRatio < 0.0f)
            {
                _criticalChanceRatio = 0.0f;
            }
            if (_addMaxHp < 0)
            {
                _addMaxHp = 0;
            }
            if (_damageIncreaseCombo < 0.0f)
            {
                _damageIncreaseCombo = 0.0f;
            }
            if(_skillDamageIncreaseMulti < 0.0f)
            {
                _skillDamageIncreaseMulti = 0.0f;
            }
            if (_damageReduceRatio < 0.0f)
            {
                _damageReduceRatio = 0.0f;
            }
            if (_healInterruptRatio < 0.0f)
            {
                _healInterruptRatio = 0.0f;
            }
            if(_resultCriticalDamageMulti < 0.0f)
            {
                _resultCriticalDamageMulti = 0.0f;
            }
            if(_hpBarrier < 0)
            {
                _hpBarrier = 0;
            }
            if(_gaugeBarrier < 0)
            {
                _gaugeBarrier = 0;
            }
        }
    }
    
    [System.Serializable]
    public class CreatureGameData : MonoBehaviour
    {
        /// <summary>
        /// Current HP, kept apart from maxHP and changed only through the init methods and SetHp.
        /// </summary>
        int _hp;
        int _itemAttack;
        int _itemDefense;
        int _itemHp;
        float _itemCriticalChanceRatio;


        CreatureData _creaturedata = null;

        BuffData _buffDataLeader = new BuffData();
        BuffData _buffDataGuild = new BuffData();
        BuffData _buffData = new BuffData();

        TeamEnum _team = TeamEnum.None;
        CreatureType _creatureType = CreatureType.None;

        /// <summary>
        /// Four tile slots. A big boss fills them with its 2x2 block, and any other creature
        /// repeats one tile in all four.
        /// </summary>
        int[] _tileIndexArray = new int[4];
        /// <summary>
        /// Indexed by (int)AttackDir. Only values strictly between AttackDir.Start and
        /// AttackDir.End are read through GetAttackDirCount.
        /// </summary>
        int[] _attackDirArray = new int[8];

        /// <summary>
        /// Stays -1 until something assigns it.
        /// </summary>
        int _baseTileId = -1;


        Formation _formation = Formation.None;

        int _recoverIncreaseDefense;

        bool _isOppositeElemental;

        int _preReduceLvValue;

        

        public List<ItemData> itemDataList
        {
            get
            {
                // Without creature data a new empty list is returned, so callers can iterate
                // without a null check, but anything added to that list is discarded.
                if (null == _creaturedata)
                {
                    return new List<ItemData>();
                }

                return _creaturedata.itemDataList;
            }
        }

        public int preReduceLvValue
        {
            get
            {
                return _preReduceLvValue;
            }
            set
            {
                _preReduceLvValue = value;
            }
        }

        public CreatureData creaturedata
        {
            get {return _creaturedata;}
            set { _creaturedata = value;}
        }





        public BuffData buffDataLeader
        {
            get
            {
                return _buffDataLeader;
            }
        }

        public BuffData  buffDataGuild
        {
            get
            {
                return _buffDataGuild;
            }
        }

        public BuffData buffData
        {
            get
            {
                return _buffData;
            }
        }


        public int creatureId
        {
            // These pass-through properties dereference _creaturedata without a check and throw
            // before initialization.
            get { return _creaturedata.creatureId; }
        }

        public int tableIndex
        {
            get { return _creaturedata.tableIndex; }
        }

        public string creatureName
        {
            get { return _creaturedata.creatureName; }
        }

        public int level
        {
            get { return _creaturedata.level; }
            set { _creaturedata.level = value; }
        }

        public int exp
        {
            get { return _creaturedata.curLevelExp; }
            set { _creaturedata.curLevelExp = value; }
        }

        public int skillLevel
        {
            get { return _creaturedata.skillLevel; }
            set { _creaturedata.skillLevel = value; }
        }

        public int skillUpgradeLevel
        {
            get {return _creaturedata.skillUpgradeLevel;}
            set { _creaturedata.skillUpgradeLevel = value; }
        }





        public int plusLevel
        {
            get { return _creaturedata.plusLevel; }
            set { _creaturedata.plusLevel = value; }
        }

        public int transcendenceLevel
        {
            get { return _creaturedata.transcendenceLevel; }
        }


        public int baseAttack
        {
            get { return Util.GameContents.GetCreatureBaseAttack(_creaturedata, false); }
        }

        public int baseDefense
        {
            get { return Util.GameContents.GetCreatureBaseDefense(_creaturedata, false); }
        }

        public int baseMaxHp
        {
            get
            {
                int hp = Util.GameContents.GetCreatureBaseHp(_creaturedata, false);
                
                return hp;
            }
        }

        public int maxHP
        {
            // Sums the base with all three buff sets. For example, 1000 base + 50 leader + 0 guild
            // + 20 general gives 1070.
            get { return baseMaxHp + _buffDataLeader._addMaxHp + _buffDataGuild._addMaxHp + _buffData._addMaxHp; }

        }

        public int halfBaseAttack
        {
            get { return Util.GameContents.GetCreatureHalfBaseAttack(_creaturedata, false); }
        }

        public float attack
        {
            get {
                int attack = 0;
                // A leader penalty larger than halfBaseAttack is capped at halfBaseAttack. With
                // base 200, halfBaseAttack 100 and a leader value of -150, the result is 200 - 100
                // plus the guild and general bonuses. A leader value of -80 gives 200 - 80
                // instead.
                if (_buffDataLeader._attack < 0 && -_buffDataLeader._attack > halfBaseAttack)
                {
                    attack = baseAttack - halfBaseAttack + _buffDataGuild._attack + _buffData._attack;
                }
                else
                {
                    attack = baseAttack + _buffDataLeader._attack + _buffDataGuild._attack + _buffData._attack;
                }
                return attack;
            }
        }

        public float defense
        {
            get
            { 
               // Also adds the defense gained from recovery, then floors the total at 0, so base
               // 30 with a -50 buff gives 0.
               int resultDefense = baseDefense + _buffData._defense + _buffDataLeader._defense + _buffDataGuild._defense + _recoverIncreaseDefense;

               if(resultDefense < 0)
               {
                   resultDefense = 0;
               }

               return resultDefense; 
            }
        }

        public int criticalChance
        {
            get 
            {
                float criticalRatio = _buffDataLeader._criticalChanceRatio + buffDataGuild._criticalChanceRatio + _buffData._criticalChanceRatio;
               
                // The summed ratios scale the base multiplicatively and the result is floored.
                // Base 15 with ratios 0.2 and 0.1 gives 15 × 1.3 = 19.5, returned as 19. A
                // combined ratio of -1 or below gives 0 or less.
                float criticalCance = baseCriticalChange * (1.0f + criticalRatio);
              
                return Mathf.FloorToInt(criticalCance);
            }
        }


        public int baseCriticalChange
        {
            get { return Util.GameContents.GetCreatureCriticalChance(_creaturedata, false); }
        }

        public int recoverIncreaseDefense
        {
            get { return _recoverIncreaseDefense; }
            set { _recoverIncreaseDefense = value; }
        }

        public ElementalType elemental
        {
            // Looked up in the creature table by tableIndex on every read.
            get { return TableCreature.GetElemental(this.tableIndex); }
        }

        public RaceType raceType
        {
            get { return TableCreature.GetRace(this.tableIndex); }
        }

        public CreatureStatType classType
        {
            get { return TableCreature.GetType(this.tableIndex); }
        }

        public Formation formation
        {
            get { return _formation; }
        }

        public TeamEnum teamSide
        {
            get { return _team; }
        }

        public CreatureType creatureType
        {
            get { return _creatureType; }
        }

        public int[] tileIndexArray
        {
            get { return _tileIndexArray; }
            set { _tileIndexArray = value; }
        }

        public int[] attackDirArray
        {
            get { return _attackDirArray; }
        }

        public int baseTileId
        {
            get { return _baseTileId; }
            set { _baseTileId = value; }
        }

        public bool isOppositeElemental
        {
            get { return _isOppositeElemental; }
            set { _isOppositeElemental = value; }
        }

        /// <summary>
        /// Builds CreatureData from the received record and places the creature on a single tile,
        /// repeated in all four slots with no big-boss layout. HP starts at the new data's base
        /// maximum; on reconnect it is replaced by the record's hp, floored.
        /// </summary>
        public void InitPvPCreatureGameData(creatures.Creature creatureData , int tileId, CreatureType creatureType,  Formation formation, TeamEnum teamSide, bool isReconnect)
        {
            _creaturedata = new CreatureData(creatureData);

            // Must follow the assignment above, since baseMaxHp is computed from _creaturedata.
            _hp = baseMaxHp;

            if(isReconnect)
            {
                _hp = Mathf.FloorToInt(creatureData.hp);
            }

            _team = teamSide;
            _creatureType = creatureType;
            _formation = formation;

            _tileIndexArray[0] = tileId;
            _tileIndexArray[1] = tileId;
            _tileIndexArray[2] = tileId;
            _tileIndexArray[3] = tileId;
        }



        /// <summary>
        /// Picks the creature's data by type and game mode, then sets HP, team, formation and tile
        /// footprint. For NPC and test types the passed level, skill level and plus level can be
        /// replaced by dungeon or raid values. Player and enemy data come from the arena lists, the
        /// current replay or the user's storage. Any data still missing is built from the
        /// parameters at the end.
        /// </summary>
        public void InitCreatureGameData(int creatureId, int tableIndex, int tileId, int level, int skillLevel, int plus_Level, int transcendence_Level, CreatureType creatureType, Formation formation, TeamEnum teamSide)
        {
            _creaturedata = null;

            switch (creatureType)
            {
                case CreatureType.TestPlayer:
                case CreatureType.TestEnemy:
                case CreatureType.NormalNPC:
                case CreatureType.BigBossNPC:
                    // Raid bosses take the stored raid level. Other NPC and test types take the
                    // current dungeon's level, except in the ChallengeArena region, where the
                    // passed level is kept.
                    if (creatureType == CreatureType.BigBossNPC && GameHandler.data.GetAreaType() == AreaType.RaidBoss)
                    {
                        level = GSingleton<StorageDungeon>.instance.raidBossLevel;
                    }
                    else
                    {
                        if (GameHandler.data.regionType != RegionType.ChallengeArena)
                        {
                            level = TableDungeon.GetDungeonLevel(GameHandler.data._currentDungeonNo);
                        }
                    }

                    break;
            }

            switch(creatureType)
            {
                case CreatureType.TestPlayer:
                case CreatureType.TestEnemy:
                case CreatureType.NormalNPC:
                case CreatureType.BigBossNPC:


                    // Outside ChallengeArena the current dungeon also overrides the skill level
                    // and plus level for these types.
                    if(GameHandler.data.regionType != RegionType.ChallengeArena)
                    {
                        skillLevel = TableDungeon.GetDungeonCreatureSkillLv(GameHandler.data._currentDungeonNo);
                        plus_Level = TableDungeon.GetDungeonCreatureReinforce(GameHandler.data._currentDungeonNo);
                        transcendence_Level = 0;
                    }

                    _creaturedata = new CreatureData(creatureId, tableIndex, level, skillLevel, 0, plus_Level, 0, false, 0, 0, 0, 0, 0, 0, 0, 0);

                    break;
                case CreatureType.Player:
                    
                    if(GSingleton<StorageDungeon>.instance.dungeonProcessorType == DungeonProcessorType.ArenaDungeon)
                    {
                        // In an arena battle the formation value is cast to an index into the
                        // arena list, so it must fall within that list. An empty list leaves the
                        // data null for the fallback below.
                        if(0 == GSingleton<StorageArena>.instance.playerCreatureList.Count)
                        {
                            _creaturedata = null;
                        }
                        else
                        {
                            _creaturedata = new CreatureData(GSingleton<StorageArena>.instance.playerCreatureList[(int)formation]);
                        }
                    }
                    else if(GSingleton<StorageDungeon>.instance.dungeonProcessorType == DungeonProcessorType.ReplayDungeon)
                    {
                        // A replay stores both sides. The player side is the blue list when the
                        // replay's own team was blue, and the enemy case below reads the opposite
                        // list.
                        if(true == GameHandler.replay.currentReplay._isBlueTeam )
                        {
                            _creaturedata = new CreatureData(GameHandler.replay.currentReplay._blueCreatures[(int)formation]);
                        }
                        else
                        {
                            _creaturedata = new CreatureData(GameHandler.replay.currentReplay._redCreatures[(int)formation]);
                        }
                    }
                    else
                    {
                        // Unlike the arena and replay branches, no new CreatureData is built here.
                        // The returned object is kept as is, so the level, exp and skill setters
                        // write to that same object. UpdateCreatureData is called on it before
                        // use.
                        _creaturedata = GSingleton<StorageUser>.instance.GetCreatureDataAsNo(creatureId);
                        _creaturedata.UpdateCreatureData();
                    }
                    
                    break;
                case CreatureType.Enemy:

                    // Outside arena and replay dungeons this case leaves the data null, so the
                    // enemy is then built from the parameters by the fallback.
                    if(GSingleton<StorageDungeon>.instance.dungeonProcessorType == DungeonProcessorType.ArenaDungeon)
                    {
                        if(0 == GSingleton<StorageArena>.instance.enemyCreatureList.Count)
                        {
                            _creaturedata = null;
                        }
                        else
                        {
                            _creaturedata = new CreatureData(GSingleton<StorageArena>.instance.enemyCreatureList[(int)formation]);
                        }
                    }
                    else if(GSingleton<StorageDungeon>.instance.dungeonProcessorType == DungeonProcessorType.ReplayDungeon)
                    {
                        if(true == GameHandler.replay.currentReplay._isBlueTeam)
                        {
                            _creaturedata = new CreatureData(GameHandler.replay.currentReplay._redCreatures[(int)formation]);
                        }
                        else
                        {
                            _creaturedata = new CreatureData(GameHandler.replay.currentReplay._blueCreatures[(int)formation]);
                        }

                    }

                    break;
                case CreatureType.Friend:
                    _creaturedata = GSingleton<StorageDungeon>.instance.friendCreature;
                    break;
                case CreatureType.DivdeNPC:

                    // A split NPC always takes the current dungeon's level, skill level and plus
                    // level, even in ChallengeArena.
                    level = TableDungeon.GetDungeonLevel(GameHandler.data._currentDungeonNo);
                    skillLevel = TableDungeon.GetDungeonCreatureSkillLv(GameHandler.data._currentDungeonNo);
                    plus_Level = TableDungeon.GetDungeonCreatureReinforce(GameHandler.data._currentDungeonNo);
                    transcendence_Level = 0;

                    _creaturedata = new CreatureData(creatureId, tableIndex, level, skillLevel, 0, plus_Level, 0, false, 0, 0, 0, 0, 0, 0, 0, 0);
                    break;

                case CreatureType.BigBossCombineNPC:
                    // The combined boss keeps the values passed in, including a level that the
                    // first switch left unchanged.
                    _creaturedata = new CreatureData(creatureId, tableIndex, level, skillLevel, 0, plus_Level, 0, false, 0, 0, 0, 0, 0, 0, 0, 0);
                    break;
            }

            // Catches empty arena lists, enemies outside arena and replay modes, a null friend
            // creature, and any type not listed above.
            if (null == _creaturedata)
            {
                _creaturedata = new CreatureData(creatureId, tableIndex, level, skillLevel, 0, plus_Level, 0, false, 0, 0, 0, 0, 0, 0, 0, 0);
            }



            // Starts at full base HP, and the boss types below override it.
            _hp = baseMaxHp;

            switch (creatureType)
            {
                case CreatureType.BigBossNPC:

                    if (GameHandler.data.GetAreaType() == AreaType.RaidBoss)
                    {

                        // The stored raid HP is cast to int, which drops any fraction.
                        _hp = (int)GSingleton<StorageDungeon>.instance.raidBossHp;
                    }

                    break;
                case CreatureType.DivdeNPC:


                    break;
                case CreatureType.BigBossCombineNPC:
                    {
                        // The combined boss gets the saved HP minus four times the split
                        // creature's HP. A saved 10000 with 1500 per split creature leaves 10000 -
                        // 6000 = 4000.
                        _hp = Mathf.FloorToInt((float)GameHandler.data.bigBossDivideSaveData._hp);
                        _hp -= (GameHandler.data.bigBossDivideSaveData._divideCreatureHp * 4);
                    }

                    break;
            }




            _team = teamSide;
            _creatureType = creatureType;
            _formation = formation;




            // Big bosses take tileId, tileId + 1, and the two tiles one row of tileXCount further
            // on. With tileXCount 8 and tileId 10 the slots are 10, 11, 18 and 19.
            if (_creatureType == CreatureType.BigBossNPC || _creatureType == CreatureType.BigBossCombineNPC)
            {
                _tileIndexArray[0] = tileId;
                _tileIndexArray[1] = tileId + 1;
                _tileIndexArray[2] = _tileIndexArray[0] + GameHandler.data.tileXCount;
                _tileIndexArray[3] = _tileIndexArray[1] + GameHandler.data.tileXCount;
            }
            else
            {
                _tileIndexArray[0] = tileId;
                _tileIndexArray[1] = tileId;
                _tileIndexArray[2] = tileId;
                _tileIndexArray[3] = tileId;
            }
        }

        public int GetAttackDirCount(AttackDir attackDir)
        {
             // Unlike the CreatureBase version, an out-of-range direction is logged before 0 is
             // returned.
             if (attackDir <= AttackDir.Start || AttackDir.End <= attackDir)
            {
                Debug.Log(gameObject.name + " : GetAttackDirCount() is 0 : attackDir = " + attackDir);
                return 0;
            }

            return _attackDirArray[(int)attackDir];
        }

        /// <summary>
        /// Stores the value as given, with no clamp to 0 or to maxHP.
        /// </summary>
        public void SetHp(int hp)
        {
            _hp = hp;
        }

        public int GetHp()
        {
            return _hp;
        }
    }
}
