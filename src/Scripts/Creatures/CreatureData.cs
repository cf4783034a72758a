/*
 * Holds one owned creature's progress, lock flag and equipped item ids, and reads its element,
 * race, grade, rarity and cost from the creature table by table index on every access. Both
 * parameterized constructors, UpdateCreatureData and Evolution funnel into InitializeCreature,
 * which writes every field and then rebuilds the Ability from the table index and the current item
 * list. Ability only sees item abilities already present in itemDataList, so ComposeItemDataList
 * refills that list and rebuilds the Ability again afterwards. PostCalculateUpgrade turns gained
 * experience into a new level without changing the stored level itself.
 */
using System.Collections.Generic;

using UnityEngine;

using creatures;

namespace Creatures
{
    /// <summary>
    /// 몬스터 데이타
    /// </summary>
    public class CreatureData : DataStructBase
    {
        int             _creatureId     = -1; // 유저가 보유중인 몬스터 고유 아이디
        int             _tableIndex     = -1; // 테이블에서 읽은 해당 몬스터의 구조체 인덱스
        int             _level          = 1; // 몬스터의 레벨
        /// <summary>
        /// Raises the level cap in PostCalculateUpgrade one for one: a table maximum of 30 with
        /// transcendence level 2 gives a cap of 32.
        /// </summary>
        int             _transcendenceLevel = 0;// 진급 레벨
        int             _skillLevel     = 1; // 몬스터의 스킬레벨
        /// <summary>
        /// Experience already earned inside the current level; PostCalculateUpgrade adds it to
        /// newly gained experience before spending any.
        /// </summary>
        int             _curLevelExp    = 0;
        int             _transcendenceExp = 0;
        int             _plusLevel      = 0; // 몬스터의 강화 단계
        int             _plusBonusRate  = 0; // 강화 될 확률
        bool            _isLock         = false; // 진화 재료 잠금..
        int             _skillUpgradeLevel = 0; // 스킬 강화 레벨
        int             _itemDedicated = 0;
        int             _itemEquipWeapon = 0;
        int             _itemEquipProtection = 0;
        int             _itemEquipAccessory = 0;
        int             _itemEquipRune = 0;

        /// <summary>
        /// Source of the item abilities that Ability.AddAbility reads; it is filled only by
        /// ComposeItemDataList and Clone, so an Ability rebuild before either call counts no item
        /// abilities.
        /// </summary>
        List< ItemData > _itemDataList = new List< ItemData >();

        /// <summary>
        /// Created once per instance and never replaced; every rebuild goes through AddAbility,
        /// which clears and refills its contents.
        /// </summary>
        Ability         _ability = new Ability();

        /// <summary>
        /// Leaves every field at its initializer and does not build abilities; Clone relies on this
        /// and builds them itself at the end.
        /// </summary>
        public CreatureData() {  }

        // 몬스터 생성자
        public CreatureData( int creatureId, int tableIndex, 
                            int level = 1, int skillLevel = 1, int exp = 0,
                            int plusLevel = 0, int plusBonusRate = 0, bool isLock = false,
                            int transcendenceLevel = 0, int transcendenceExp = 0,
                            int skillUpgradeLevel = 0, int itemEquipDedicated = 0,
                            int itemEquipWeapon = 0, int itemEquipProtection = 0,
                            int itemEquipAccessory = 0, int itemEquipRune = 0 )
        {
            InitializeCreature( creatureId, tableIndex, level, skillLevel, exp,
                                plusLevel, plusBonusRate, isLock,
                                transcendenceLevel, transcendenceExp,
                                skillUpgradeLevel, itemEquipDedicated,
                                itemEquipWeapon, itemEquipProtection,
                                itemEquipAccessory, itemEquipRune );
        }
        
        // 프로토콜 버퍼로 받은 몬스터 생성자
        public CreatureData( creatures.Creature data )
        {
            // The dedicated slot is passed as 0 on this path, so IsItem for such a creature
            // depends only on the four equipment ids.
            InitializeCreature( data.creature_id,
                                data.creature_data_id,
                                data.level,
                                data.skill_level,
                                data.exp,
                                data.plus_level,
                                data.plus_bonus_rate,
                                data.creature_lock,
                                data.transcendence_level,
                                data.transcendence_exp,
                                data.skill_upgrade_level,
                                0,
                                data.equip_item_id_weapon,
                                data.equip_item_id_protection,
                                data.equip_item_id_accessory,
                                data.equip_item_id_rune );
        }

        public Ability ability
        {
            get { return _ability; }
        }

        public int creatureId
        {
            get { return _creatureId; }
            set { _creatureId = value; }      

        }

        /// <summary>
        /// Setting this alone does not rebuild the Ability; the table-backed properties below
        /// follow the new index at once, while abilities keep the old index until
        /// InitializeCreature or AddAbility runs again.
        /// </summary>
        public int tableIndex
        {
            get { return _tableIndex; }
            set { _tableIndex = value; }
        }

        //몬스터 레벨이 변경되면
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }

        public int transcendenceLevel
        {
            get { return _transcendenceLevel; }
            set { _transcendenceLevel = value; }
        }

        public int skillLevel
        {
            get { return _skillLevel; }
            set { _skillLevel = value; }
        }

        public int curLevelExp
        {
            get { return _curLevelExp; }
            set { _curLevelExp = value; }
        }

        public int transcendenceExp
        {
            get { return _transcendenceExp; }
            set { _transcendenceExp = value; }

        }

        public int plusLevel
        {
            get { return _plusLevel; }
            set { _plusLevel = value; }
        }

        public int plusBonusRate
        {
            get { return _plusBonusRate; }
            set { _plusBonusRate = value; }
        }

        public bool isLock
        {
            get { return _isLock; }
            set { _isLock = value; }
        }

        public int skillUpgradeLevel
        {
            get { return _skillUpgradeLevel; }
            set { _skillUpgradeLevel = value; }
        }

        public int itemDedicated
        {
            get { return _itemDedicated; }
            set { _itemDedicated = value; }
        }

        public int itemEquipWeapon
        {
            get { return _itemEquipWeapon; }
            set { _itemEquipWeapon = value; }
        }

        public int itemEquipProtection
        {
            get { return _itemEquipProtection; }
            set { _itemEquipProtection = value; }
        }

        public int itemEquipAccessory
        {
            get { return _itemEquipAccessory; }
            set { _itemEquipAccessory = value; }
        }

        public int itemEquipRune
        {
            get { return _itemEquipRune; }
            set { _itemEquipRune = value; }
        }

        /// <summary>
        /// Treats any positive id in any of the five slots as an equipped item; zero or a negative
        /// id counts as an empty slot.
        /// </summary>
        public bool IsItem()
        {
            if (_itemDedicated > 0)
                return true;

            if (_itemEquipWeapon > 0)
                return true;

            if (_itemEquipProtection > 0)
                return true;

            if (_itemEquipAccessory > 0)
                return true;

            if (_itemEquipRune > 0)
                return true;

            return false;
        }

        public List< ItemData > itemDataList
        {
            get { return _itemDataList; }
        }

        //몬스터 이름
        public string creatureName
        {
            get
            {
                return Util.GameContents.GetCreatureGradeColorName( _tableIndex );
            }
        }
        

        //원소
        public ElementalType elemental
        {
            // Looked up in the creature table on each read rather than cached, so it always
            // matches the current _tableIndex.
            get { return TableCreature.GetElemental( _tableIndex ); }
        }

        //몬스터종족 : GardenType
        public RaceType race
        {
            get { return TableCreature.GetRace( _tableIndex ); }
        }

        //몬스터 타입(어태커, 에너지.. 등 : CreatureStatType
        public CreatureStatType jobType
        {
            get { return TableCreature.GetType( _tableIndex ); }
        }

        //몬스터 등급
        public CreatureGrade gradeType
        {
            get { return TableCreature.GetGradeType( _tableIndex ); }
        }

        //몬스터 분류
        public int rarity
        {
            get { return TableCreature.GetRarity( _tableIndex ); }
        }

        //가격
        public int cost
        {
            get { return TableCreature.GetCost( _tableIndex ); }
        }









        // 데이터 초기화
        public void InitializeCreature( int creatureId, int tableIndex,
                                        int level, int skillLevel, int exp,
                                        int plusLevel, int plusBonusRate, bool isLock,
                                        int transcendenceLevel, int transcendenceExp, int skillUpgradeLevel,
                                        int itemEquipDedicated, int itemEquipWeapon, int itemEquipProtection,
                                        int itemEquipAccessory, int itemEquipRune)
        {
            _creatureId = creatureId;
            _tableIndex = tableIndex;
            _level = level;
            _skillLevel = skillLevel;
            _curLevelExp = exp;
            _plusLevel = plusLevel;
            _plusBonusRate = plusBonusRate;
            _transcendenceLevel = transcendenceLevel;
            _transcendenceExp = transcendenceExp;
            _skillUpgradeLevel = skillUpgradeLevel;

            _itemDedicated = itemEquipDedicated;

            _itemEquipWeapon = itemEquipWeapon;
            _itemEquipProtection = itemEquipProtection;
            _itemEquipAccessory = itemEquipAccessory;
            _itemEquipRune = itemEquipRune;
            
            // A skill level of 0 or below is stored as 1, e.g. a creature sent with skill level 0
            // starts at 1.
            if( 0 >= skillLevel )
            {
                _skillLevel = 1;
            }
            // Rebuilding abilities comes after all fields are set so AddAbility reads the new
            // table index; items come from whatever itemDataList already holds, since this method
            // never touches it.
            _isLock = isLock;

            // 갱신되기 전에 어빌리티 초기화
            _ability.AddAbility( this );
        }


        // 겜블이나 진급 승급 등으로 어빌리티를 재 추가 시켜줄 때 사용
        public void UpdateCreatureData()
        {
            // Re-runs initialization with the current field values, mainly so the Ability is
            // rebuilt after the table index or items change.
            InitializeCreature( _creatureId,
                                _tableIndex, 
                                _level,
                                _skillLevel,
                                _curLevelExp,
                                _plusLevel,
                                _plusBonusRate,
                                _isLock,
                                _transcendenceLevel,
                                _transcendenceExp,
                                _skillUpgradeLevel,
                                _itemDedicated,
                                _itemEquipWeapon,
                                _itemEquipProtection,
                                _itemEquipAccessory,
                                _itemEquipRune );
        }

        /// <summary>
        /// outlevel is both the starting level for the scan and the resulting level; the stored
        /// _level is left unchanged for the caller to apply. The return value is the leftover
        /// experience.
        /// </summary>
        public int PostCalculateUpgrade( ref int outlevel, int curLevelExp, int gainExp )
        {
            // Zero or negative gains return unchanged and leave outlevel alone, e.g. a gain of -5
            // returns -5.
            if( gainExp <= 0 )
                return gainExp;

            gainExp += curLevelExp;

            // 크리처 진화 가능한 최고 레벨
            int max = TableCreature.GetMaxLevel( _tableIndex ) + _transcendenceLevel;
            // The cap test uses the stored _level, not outlevel; at or above the cap outlevel is
            // forced to max and all experience is dropped by returning 0.
            if ( _level >= max )
            {
                outlevel = max;
                return 0;
            }

            // Each pass pays the experience needed for level i and advances one level. Example
            // with table costs 50, 60 and 80 for levels 5, 6 and 7: curLevelExp 30 plus gain 100
            // gives 130, level 5 costs 50 leaving 80, level 6 costs 60 leaving 20, 20 is below 80
            // so the loop stops with outlevel 7 and returns 20.
            for( int i = outlevel; i < max+1; ++i )
            {
                int nextLevelExp = TableCreature.GetExpFromExpTable( _tableIndex, i, _transcendenceLevel );
                if( gainExp < nextLevelExp )
                {
                    break;
                }

                gainExp -= nextLevelExp;
                outlevel += 1;

                // 최고 레벨까지 진급시킨 몬스터의 레벨이 테이블에서 설정한 max 레벨보다 높아지면 그냥 탈출!
                // max 값이 실제 Lv.40 인데 Lv.41 이런식으로 레벨이 갱신되면 안된당
                if ( outlevel > max )
                {
                    // Keeps outlevel at the cap while the loop may still subtract experience for
                    // the remaining levels up to max.
                    outlevel = max;
                }
            }

            return gainExp;
        }


        // 크리처 진화
        public CreatureData Evolution( int evolutionTableIndex )
        {
            // Mutates and returns this same instance, not a copy.
            this._tableIndex = evolutionTableIndex;
            // 진화하므로 초기화


            this._level = 1;
            // Skill level, plus level, bonus rate, lock state and equipped item ids carry over
            // through evolution; only level progress, transcendence and skill upgrade are reset.
            this._curLevelExp = 0;
            this._transcendenceLevel = 0;
            this._transcendenceExp = 0;
            this._skillUpgradeLevel = 0;

            // Rebuilds abilities so they come from the evolved table index instead of the previous
            // one.
            UpdateCreatureData();

            return this;
        }


        public CreatureData Clone()
        {
            // Built through the empty constructor and property setters, so InitializeCreature
            // never runs for the copy.
            CreatureData tempdata = new CreatureData();

            tempdata.creatureId = this.creatureId;
            tempdata.tableIndex = this.tableIndex;
            tempdata.level = this.level;
            tempdata.skillLevel = this.skillLevel;
            tempdata.curLevelExp = this.curLevelExp;
            tempdata.plusLevel = this.plusLevel;
            tempdata.plusBonusRate = this.plusBonusRate;
            tempdata.isLock = this.isLock;
            tempdata.transcendenceLevel = this.transcendenceLevel;
            tempdata.transcendenceExp = this.transcendenceExp;
            tempdata.skillUpgradeLevel = this.skillUpgradeLevel;
            // Copies the current entries of the item list so the rebuilt abilities of the copy
            // include item abilities.
            tempdata.itemDataList.AddRange( this.itemDataList );

            tempdata.itemEquipWeapon = this.itemEquipWeapon;
            tempdata.itemEquipProtection = this.itemEquipProtection;
            tempdata.itemEquipAccessory = this.itemEquipAccessory;
            tempdata.itemEquipRune = this.itemEquipRune;

            // The copy gets its own Ability instance, rebuilt last so it sees the copied table
            // index and item list.
            tempdata._ability.AddAbility( tempdata );
            return tempdata;
        }


       
        // 아이템 리스트를 구성하기 위해 아이템 장착되어있는지 확인
        // itemList 가 null일 때 사용하면 최신 정보로 update 하도록 수정
        public void ComposeItemDataList( List<Item> itemList = null )
        {
            // The list is always emptied first, so an empty itemList or no equipped items leaves
            // no item abilities.
            _itemDataList.Clear();

            if( itemList != null )
            {
                // Each supplied Item is wrapped in a new ItemData in list order; the equipment id
                // fields are not consulted on this path.
                for( int i = 0; i < itemList.Count; ++i )
                {
                    ItemData myItem = new ItemData( itemList[i] );
                    _itemDataList.Add( myItem );
                }
            }
            else
            {
                // Without a list, the four equipment slots are resolved from the user's inventory;
                // ids of zero or below and ids not found in the inventory are skipped, and the
                // dedicated slot is not looked up.
                if( _itemEquipWeapon > 0 && StorageUser.instance.GetInvenItemDataAsNo( _itemEquipWeapon ) != null )
                {
                    ItemData weapon = StorageUser.instance.GetInvenItemDataAsNo( _itemEquipWeapon );
                    // Each found item refreshes its own data before it is added, so the abilities
                    // read from it reflect its current state.
                    weapon.UpdateItemData();
                    _itemDataList.Add( weapon );
                }
                if( _itemEquipProtection > 0 && StorageUser.instance.GetInvenItemDataAsNo( _itemEquipProtection ) != null )
                {
                    ItemData protection = StorageUser.instance.GetInvenItemDataAsNo( _itemEquipProtection );
                    protection.UpdateItemData();
                    _itemDataList.Add( protection );
                }
                if( _itemEquipAccessory > 0 && StorageUser.instance.GetInvenItemDataAsNo( _itemEquipAccessory ) != null )
                {
                    ItemData accessory = StorageUser.instance.GetInvenItemDataAsNo( _itemEquipAccessory );
                    accessory.UpdateItemData();
                    _itemDataList.Add( accessory );
                }
                if( _itemEquipRune > 0 && StorageUser.instance.GetInvenItemDataAsNo( _itemEquipRune ) != null )
                {
                    ItemData rune = StorageUser.instance.GetInvenItemDataAsNo( _itemEquipRune );
                    rune.UpdateItemData();
                    _itemDataList.Add( rune );
                }
               
            }
            // 갱신된 후에 어빌리티 초기화
            _ability.AddAbility( this );
        }




        
    }
}
