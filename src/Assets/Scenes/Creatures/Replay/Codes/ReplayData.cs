/*
 * Holds the setup and input of one duel so that it can be replayed: dungeon and area indices, a
 * result code, which side the local user is on, the random seed, field skill ids, each team's
 * creatures and items, and the ordered command list. Initialize fills the object from a server
 * DuelSnapshot, SetCommandList appends commands, and SetFileFullPath chooses where the data lives
 * on disk. SaveData and LoadData are overrides that write and read one hand-written binary layout,
 * field by field, so the two must keep the same order and value types. Reset empties the object so
 * it can be filled again.
 */
#define ENABLE_LOG

using System.IO;
using System.Collections.Generic;
using creatures;

namespace Creatures
{
    /// <summary>
    /// The attribute lets serializers that honour it handle the public fields; the binary replay
    /// format below is written by hand and does not depend on it.
    /// </summary>
    [System.Serializable]
    public class ReplayData : GAMEDATA_FILE
    {
        public int _dungeonIndex = -1; //던젼 테이블 인덱스
        public int _areaIndex = -1;    //던젼 에리어 테이블 인덱스
        /// <summary>
        /// LoadData is the only method here that assigns it; SaveData writes whatever value it
        /// holds, so an object filled only through Initialize saves -1.
        /// </summary>
        public int _resultState = -1;  //결과를 나타내는 필드입니다. (승리=1,패배=2,무승부=3)
        public bool _isBlueTeam; //true: BlueTeam, false: RedTeam
        public ulong _randomSeed; //ingame_rule.random_seed 대결별로 랜덤한 정수값

        //FIELD SKILL
        public List<int> _fieldSkills;

        //BLUE TEAM
        public List<creatures.Creature> _blueCreatures;
        /// <summary>
        /// Filled from dueler[0] by Initialize or from the file by LoadData; the blue/red split
        /// follows snapshot order, while the local user's side is recorded separately in
        /// _isBlueTeam.
        /// </summary>
        public List<creatures.Item> _blueitemList;

        //RED TEAM
        public List<creatures.Creature> _redCreatures;
        public List<creatures.Item> _redItemList;

        //COMMANDS
        public List<creatures.Command> _commands;

        /// <summary>
        /// Creates all five lists up front so Reset, Initialize, LoadData and SaveData can call
        /// Clear, Add and Count on them without null checks; the scalar fields keep their declared
        /// defaults of -1 or zero.
        /// </summary>
        public ReplayData(GameDataType dataType) : base(dataType)
        {
            _fieldSkills = new List<int>();

            _blueCreatures = new List<creatures.Creature>();
            _redCreatures = new List<creatures.Creature>();

            _blueitemList = new List<creatures.Item>();
            _redItemList = new List<creatures.Item>();

            _commands = new List<creatures.Command>();
        }

        /// <summary>
        /// Returns the object to its constructed state so it can be reused for another duel:
        /// scalars go back to their declared defaults, and every list is cleared while keeping the
        /// same list instances.
        /// </summary>
        public void Reset()
        {
            _isBlueTeam = false;
            _randomSeed = 0;
            _dungeonIndex = -1;
            _areaIndex = -1;

            _fieldSkills.Clear();

            _blueCreatures.Clear();
            _redCreatures.Clear();

            _blueitemList.Clear();
            _redItemList.Clear();
            _commands.Clear();
        }

        //Initialize with DuelSnapShot
        public void Initialize(creatures.Response.DuelSnapshot duelSnapShot)
        {
            // Clears every list first so a reused instance does not mix the previous duel's
            // entries with this one; the snapshot's values then overwrite the seed and both table
            // indices.
            _fieldSkills.Clear();

            _blueCreatures.Clear();
            _redCreatures.Clear();

            _blueitemList.Clear();
            _redItemList.Clear();

            _commands.Clear();

            _randomSeed = duelSnapShot.random_seed;
            _dungeonIndex = duelSnapShot.dungeon_data_id;
            _areaIndex = duelSnapShot.area_data_id;

            // The calls below always feed dueler[0] into the blue lists and dueler[1] into the red
            // lists, so this flag only records whether the local user is dueler[0]; for example, a
            // local user id equal to dueler[1].user_id gives false while blue is still filled from
            // dueler[0].
            if (GSingleton<StorageUser>.instance.userId == duelSnapShot.dueler[0].user_id)
            {
                _isBlueTeam = true;
            }
            else
            {
                _isBlueTeam = false;
            }

            //필드 스킬 테이블을 저장해요.
            foreach (var skillTable in duelSnapShot.skill_table)
            {
                _fieldSkills.Add(skillTable);
            }
            // Both calls index dueler by position, so the snapshot needs at least two duelers; the
            // first maps to BlueTeam and the second to RedTeam.
            SetCreatureData(TeamEnum.BlueTeam, duelSnapShot.dueler[0].troop, duelSnapShot.dueler[0].troop_equip_item);
            SetCreatureData(TeamEnum.RedTeam, duelSnapShot.dueler[1].troop, duelSnapShot.dueler[1].troop_equip_item);

            UnityEngine.Debug.Log("_fieldSkills.Count = " + _fieldSkills.Count);
        }

        //COMMANDS DATA
        public void SetCommandList(List<Command> commands)
        {
            // Appends after whatever _commands already holds instead of replacing it; only
            // Initialize and Reset empty the list. Input order is kept, and SaveData writes the
            // commands in that order.
            foreach (var command in commands)
            {
                _commands.Add(command);
            }
        }

        //CREATURE_DATA
        void SetCreatureData(TeamEnum teamSide, List<creatures.Creature> creatures, List<creatures.Item> itemList)
        {
            // Picks the destination pair by team: BlueTeam goes to the blue lists and any other
            // TeamEnum value goes to the red lists.
            List<creatures.Creature> creaturesList = null;
            List<creatures.Item> itemsList = null;

            if (teamSide == TeamEnum.BlueTeam)
            {
                creaturesList = _blueCreatures;
                itemsList = _blueitemList;
            }
            else
            {
                creaturesList = _redCreatures;
                itemsList = _redItemList;
            }

            foreach (var creature in creatures)
            {
                // Each source creature is rebuilt as a new Creature with the listed fields copied
                // one by one, so any field not copied here keeps the new object's default; the
                // buff list is created when the constructor leaves it null so the Adds below have
                // a target.
                var _creature = new Creature();
                if (_creature.buff_list == null)
                {
                    _creature.buff_list = new List<Creature.Buff>();
                }
                foreach (var buffInfo in creature.buff_list)
                {
                    _creature.buff_list.Add(buffInfo);
                }

                _creature.creature_id = creature.creature_id;
                _creature.creature_data_id = creature.creature_data_id;
                _creature.exp = creature.exp;
                _creature.hp = creature.hp;
                _creature.level = creature.level;
                _creature.position = creature.position;
                _creature.skill_energy = creature.skill_energy;
                _creature.skill_stack_count = creature.skill_stack_count;
                _creature.skill_level = creature.skill_level;
                _creature.skill_upgrade_level = creature.skill_upgrade_level;
                _creature.plus_bonus_rate = creature.plus_bonus_rate;
                _creature.plus_level = creature.plus_level;
                _creature.transcendence_level = creature.transcendence_level;

                _creature.equip_item_id_weapon = creature.equip_item_id_weapon;
                _creature.equip_item_id_protection = creature.equip_item_id_protection;
                _creature.equip_item_id_accessory = creature.equip_item_id_accessory;
                _creature.equip_item_id_rune = creature.equip_item_id_rune;
                creaturesList.Add(_creature);
            }

            // Items are not rebuilt the way creatures are; the given list's entries are appended
            // as they are.
            itemsList.AddRange(itemList);
        }

        //FILE NAME
        public void SetFileFullPath(long duelId)
        {
            // Builds "<persistentDataPath>/<userId>_<duelId>.replay"; for example, user id 42 and
            // duel id 1001 give ".../42_1001.replay", so saving the same duel again for the same
            // user targets the same file.
            _fileFullPath = string.Format("{0}/{1}_{2}.replay",
                                        UnityEngine.Application.persistentDataPath,
                                        GSingleton<StorageUser>.instance.userId,
                                        duelId);
        }

        /// <summary>
        /// Returns the path stored by SetFileFullPath; until that runs, it returns whatever
        /// _fileFullPath already holds.
        /// </summary>
        protected override string GetFileFullPath()
        {
            return _fileFullPath;
        }

        /// <summary>
        /// Reads the layout SaveData writes, in exactly the same order: a 21-byte header made of a
        /// bool, a ulong and three Int32 values, then six count-prefixed sections for field skills,
        /// blue creatures, blue items, red creatures, red items and commands. Loaded entries are
        /// appended after anything the lists already contain, and the method returns true once all
        /// the reads complete.
        /// </summary>
        protected override bool LoadData(BinaryReader binReader)
        {
            _isBlueTeam = binReader.ReadBoolean();
            _randomSeed = binReader.ReadUInt64();
            _dungeonIndex = binReader.ReadInt32();
            _areaIndex = binReader.ReadInt32();
            _resultState = binReader.ReadInt32();

            int listCount = 0;

            //FIELD SKILL
            listCount = binReader.ReadInt32();

            // A count of zero skips the loop, so an empty list round-trips as a single Int32 zero;
            // two skills, for example, take 4 bytes for the count plus 8 bytes for the ids.
            for (int i = 0; i < listCount; i++)
            {
                int field_skill_table = binReader.ReadInt32();
                _fieldSkills.Add(field_skill_table);
            }

            int buffListCount = 0;

            //BLUE TEAM
            listCount = binReader.ReadInt32();
            for (int i = 0; i < listCount; i++)
            {
                var _creature = new Creature();
                if (_creature.buff_list == null)
                {
                    _creature.buff_list = new List<Creature.Buff>();
                }

                // For each creature, the buff count and its pairs come before the creature's own
                // fields; a creature with two buffs is read as count 2, duration, skill id,
                // duration, skill id, and then the seventeen fields below.
                buffListCount = binReader.ReadInt32();
                for (int j = 0; j < buffListCount; j++)
                {
                    var _buffInfo = new Creature.Buff();
                    _buffInfo.duration = binReader.ReadInt32();
                    _buffInfo.skill_data_id = binReader.ReadInt32();
                    _creature.buff_list.Add(_buffInfo);
                }

                _creature.creature_id = binReader.ReadInt32();
                _creature.creature_data_id = binReader.ReadInt32();
                _creature.exp = binReader.ReadInt32();
                _creature.hp = binReader.ReadInt32();
                _creature.level = binReader.ReadInt32();
                // transcendence_level is read right after level, unlike its place in
                // SetCreatureData; only the order shared by this read and SaveData's write matters
                // for the file.
                _creature.transcendence_level = binReader.ReadInt32();
                _creature.position = binReader.ReadInt32();
                _creature.skill_energy = binReader.ReadInt32();
                _creature.skill_stack_count = binReader.ReadInt32();
                _creature.skill_level = binReader.ReadInt32();
                _creature.skill_upgrade_level = binReader.ReadInt32();
                _creature.plus_bonus_rate = binReader.ReadInt32();
                _creature.plus_level = binReader.ReadInt32();

                _creature.equip_item_id_weapon = binReader.ReadInt32();
                _creature.equip_item_id_protection = binReader.ReadInt32();
                _creature.equip_item_id_accessory = binReader.ReadInt32();
                _creature.equip_item_id_rune = binReader.ReadInt32();
                _blueCreatures.Add(_creature);
            }

            listCount = binReader.ReadInt32();
            for (int i = 0; i < listCount; i++)
            {
                // Each item is six values with item_lock read as a one-byte Boolean between
                // item_id and level, so an item occupies 5 × 4 + 1 = 21 bytes.
                var _item = new creatures.Item();
                _item.item_data_id = binReader.ReadInt32();
                _item.item_id = binReader.ReadInt32();
                _item.item_lock = binReader.ReadBoolean();
                _item.level = binReader.ReadInt32();
                _item.option_data_id = binReader.ReadInt32();
                _item.exp = binReader.ReadInt32();
                _blueitemList.Add(_item);
            }

            //RED TEAM
            listCount = binReader.ReadInt32();
            // Same per-creature layout as the blue team block; a change to one block has to be
            // repeated in the other and in both creature loops of SaveData.
            for (int i = 0; i < listCount; i++)
            {
                var _creature = new Creature();
                if (_creature.buff_list == null)
                {
                    _creature.buff_list = new List<Creature.Buff>();
                }

                buffListCount = binReader.ReadInt32();
                for (int j = 0; j < buffListCount; j++)
                {
                    var _buffInfo = new Creature.Buff();
                    _buffInfo.duration = binReader.ReadInt32();
                    _buffInfo.skill_data_id = binReader.ReadInt32();
                    _creature.buff_list.Add(_buffInfo);
                }

                _creature.creature_id = binReader.ReadInt32();
                _creature.creature_data_id = binReader.ReadInt32();
                _creature.exp = binReader.ReadInt32();
                _creature.hp = binReader.ReadInt32();
                _creature.level = binReader.ReadInt32();
                _creature.transcendence_level = binReader.ReadInt32();
                _creature.position = binReader.ReadInt32();
                _creature.skill_energy = binReader.ReadInt32();
                _creature.skill_stack_count = binReader.ReadInt32();
                _creature.skill_level = binReader.ReadInt32();
                _creature.skill_upgrade_level = binReader.ReadInt32();
                _creature.plus_bonus_rate = binReader.ReadInt32();
                _creature.plus_level = binReader.ReadInt32();

                _creature.equip_item_id_weapon = binReader.ReadInt32();
                _creature.equip_item_id_protection = binReader.ReadInt32();
                _creature.equip_item_id_accessory = binReader.ReadInt32();
                _creature.equip_item_id_rune = binReader.ReadInt32();
                _redCreatures.Add(_creature);
            }

            listCount = binReader.ReadInt32();
            for (int i = 0; i < listCount; i++)
            {
                var _item = new creatures.Item();
                _item.item_data_id = binReader.ReadInt32();
                _item.item_id = binReader.ReadInt32();
                _item.item_lock = binReader.ReadBoolean();
                _item.level = binReader.ReadInt32();
                _item.option_data_id = binReader.ReadInt32();
                _item.exp = binReader.ReadInt32();
                _redItemList.Add(_item);
            }

            //COMMANDS
            listCount = binReader.ReadInt32();
            for (int i = 0; i < listCount; i++)
            {
                var _command = new creatures.Command();
                _command.target_creature = binReader.ReadInt32();
                _command.target_pos = binReader.ReadInt32();
                // The command type is stored as its Int32 value, and a C# enum cast accepts any
                // Int32, so the stored number is kept as read.
                _command.type = (creatures.Command.CommandType)binReader.ReadInt32();
                _commands.Add(_command);
            }

            return true;
        }

        /// <summary>
        /// Writes the replay in the order LoadData expects. BinaryWriter chooses the Write overload
        /// from each value's static type, so changing a field's type changes its width in the file,
        /// and LoadData's matching Read call has to change with it.
        /// </summary>
        protected override void SaveData(BinaryWriter binWriter)
        {
            int i = 0;
            int j = 0;

            // true: BlueTeam, false: RedTeam
            binWriter.Write(_isBlueTeam);
            //ingame_rule.random_seed 대결별로 랜덤한 정수값
            binWriter.Write(_randomSeed);

            //던젼 테이블 인덱스
            binWriter.Write(_dungeonIndex);
            //던젼 에리어 테이블 인덱스
            binWriter.Write(_areaIndex);
            //결과를 나타내는 필드입니다. (승리=1,패배=2,무승부=3)
            binWriter.Write(_resultState);

            //FIELD SKILL
            binWriter.Write(_fieldSkills.Count);
            for (i = 0; i < _fieldSkills.Count; i++)
            {
                binWriter.Write(_fieldSkills[i]);
            }

            //BLUE TEAM
            binWriter.Write(_blueCreatures.Count);
            for (i = 0; i < _blueCreatures.Count; i++)
            {
                // The buff count is written before the buffs and before the creature's own fields,
                // matching the nesting that LoadData reads; buff_list is non-null for creatures
                // built by SetCreatureData or LoadData.
                binWriter.Write(_blueCreatures[i].buff_list.Count);
                for (j = 0; j < _blueCreatures[i].buff_list.Count; j++)
                {
                    binWriter.Write(_blueCreatures[i].buff_list[j].duration);
                    binWriter.Write(_blueCreatures[i].buff_list[j].skill_data_id);
                }

                binWriter.Write(_blueCreatures[i].creature_id);
                binWriter.Write(_blueCreatures[i].creature_data_id);
                binWriter.Write(_blueCreatures[i].exp);
                binWriter.Write(_blueCreatures[i].hp);
                binWriter.Write(_blueCreatures[i].level);
                // transcendence_level follows level here, as LoadData reads it.
                binWriter.Write(_blueCreatures[i].transcendence_level);
                binWriter.Write(_blueCreatures[i].position);
                binWriter.Write(_blueCreatures[i].skill_energy);
                binWriter.Write(_blueCreatures[i].skill_stack_count);
                binWriter.Write(_blueCreatures[i].skill_level);
                binWriter.Write(_blueCreatures[i].skill_upgrade_level);
                binWriter.Write(_blueCreatures[i].plus_bonus_rate);
                binWriter.Write(_blueCreatures[i].plus_level);
                binWriter.Write(_blueCreatures[i].equip_item_id_weapon);
                binWriter.Write(_blueCreatures[i].equip_item_id_protection);
                binWriter.Write(_blueCreatures[i].equip_item_id_accessory);
                binWriter.Write(_blueCreatures[i].equip_item_id_rune);
            }

            binWriter.Write(_blueitemList.Count);
            for (i = 0; i < _blueitemList.Count; i++)
            {
                binWriter.Write(_blueitemList[i].item_data_id);
                binWriter.Write(_blueitemList[i].item_id);
                // item_lock is written as a one-byte bool between two Int32 values, matching
                // ReadBoolean in LoadData.
                binWriter.Write(_blueitemList[i].item_lock);
                binWriter.Write(_blueitemList[i].level);
                binWriter.Write(_blueitemList[i].option_data_id);
                binWriter.Write(_blueitemList[i].exp);
            }

            //RED TEAM
            binWriter.Write(_redCreatures.Count);
            for (i = 0; i < _redCreatures.Count; i++)
            {
                // Same layout as the blue creature loop above, so the two loops must change
                // together.
                binWriter.Write(_redCreatures[i].buff_list.Count);
                for (j = 0; j < _redCreatures[i].buff_list.Count; j++)
                {
                    binWriter.Write(_redCreatures[i].buff_list[j].duration);
                    binWriter.Write(_redCreatures[i].buff_list[j].skill_data_id);
                }

                binWriter.Write(_redCreatures[i].creature_id);
                binWriter.Write(_redCreatures[i].creature_data_id);
                binWriter.Write(_redCreatures[i].exp);
                binWriter.Write(_redCreatures[i].hp);
                binWriter.Write(_redCreatures[i].level);
                binWriter.Write(_redCreatures[i].transcendence_level);
                binWriter.Write(_redCreatures[i].position);
                binWriter.Write(_redCreatures[i].skill_energy);
                binWriter.Write(_redCreatures[i].skill_stack_count);
                binWriter.Write(_redCreatures[i].skill_level);
                binWriter.Write(_redCreatures[i].skill_upgrade_level);
                binWriter.Write(_redCreatures[i].plus_bonus_rate);
                binWriter.Write(_redCreatures[i].plus_level);
                binWriter.Write(_redCreatures[i].equip_item_id_weapon);
                binWriter.Write(_redCreatures[i].equip_item_id_protection);
                binWriter.Write(_redCreatures[i].equip_item_id_accessory);
                binWriter.Write(_redCreatures[i].equip_item_id_rune);
            }

            binWriter.Write(_redItemList.Count);
            for (i = 0; i < _redItemList.Count; i++)
            {
                binWriter.Write(_redItemList[i].item_data_id);
                binWriter.Write(_redItemList[i].item_id);
                binWriter.Write(_redItemList[i].item_lock);
                binWriter.Write(_redItemList[i].level);
                binWriter.Write(_redItemList[i].option_data_id);
                binWriter.Write(_redItemList[i].exp);
            }

            //COMMANDS
            binWriter.Write(_commands.Count);
            for (i = 0; i < _commands.Count; i++)
            {
                binWriter.Write(_commands[i].target_creature);
                binWriter.Write(_commands[i].target_pos);
                // Stored as the enum's int value, so renumbering CommandType would change what
                // existing replay files load as.
                binWriter.Write((int)_commands[i].type);
            }
        }
    }
}
