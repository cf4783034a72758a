/*
 * Gives each creature GameObject cached access to the components and effect anchors on it and
 * under it, plus a few queries built on them. Each getter fills its field on first use, through
 * GetComponent or a named child lookup, and later calls return the stored reference. OnDestroy and
 * Release clear the cache, so the next call looks the component up again. Effect anchors are found
 * under the attack arrow's jumpTransform, so CreatureAttackArrow must be on the same GameObject.
 * GetCreatureTroop reads the game data, activation and skill components to fill a
 * creatures.Creature record with the creature's live state.
 */
using UnityEngine;

using creatures;
using static Util;

namespace Creatures
{
    public class CreatureBase : MonoBehaviour
    {
        /// <summary>
        /// Lazily filled caches: each stays null until its getter runs, so read them through the
        /// getters rather than directly.
        /// </summary>
        protected CreatureGameData _creatureGameData = null;
        protected CreatureActivatior _creatureActivation = null;
        protected CreatureAlphaControl _creatureAlphaControl = null;
        protected CreatureColorControl _creatureColorControl = null;
        protected AbilityIcon _abilityIcon = null;
        protected CreatureSkill _creatureSkill = null;

        protected CreatureHealthGauge _creatureHealthGaugeScript = null;

        protected CreatureAttackArrow _creatureAttackArrow = null;

        protected Transform _effectRoot = null;
        protected Transform _effectRootRevive = null;
        protected Transform _effectRootBuff = null;
        protected Transform _continousEffectRoot = null;


        /// <summary>
        /// Clearing only drops the cached references and destroys nothing. Because every getter
        /// tests for null, a later call simply repeats the lookup.
        /// </summary>
        protected void OnDestroy()
        {
            _creatureGameData = null;
            _creatureActivation = null;
            _creatureAlphaControl = null;
            _creatureColorControl = null;
            _abilityIcon = null;
            _creatureSkill = null;
            _creatureHealthGaugeScript = null;
            _creatureAttackArrow = null;
            _effectRoot = null;
            _effectRootRevive = null;
            _effectRootBuff = null;

            
        }

        /// <summary>
        /// Lets outside code reset the cache without the GameObject being destroyed.
        /// </summary>
        public void Release()
        {
            OnDestroy();
        }






        public CreatureGameData GetCreatureGameData()
        {
            // The comparison uses Unity's overloaded equality, so a component that has been
            // destroyed also counts as null and is fetched again.
            if (null == _creatureGameData)
            {
                _creatureGameData = GetComponent<CreatureGameData>();
            }

            return _creatureGameData;
        }

        public CreatureActivatior GetCreatureActivation()
        {
            if (null == _creatureActivation)
            {
                _creatureActivation = GetComponent<CreatureActivatior>();
            }

            return _creatureActivation;
        }

        public CreatureAlphaControl GetCreatureAlphaControl()
        {
            if (null == _creatureAlphaControl)
            {
                // The alpha and color controls live on the child named creature_jump_position
                // rather than on this GameObject. If that child is missing, FindChild returns null
                // and the GetComponent call throws.
                _creatureAlphaControl = this.transform.FindChild("creature_jump_position").GetComponent<CreatureAlphaControl>();
            }

            return _creatureAlphaControl;
        }

        public CreatureColorControl GetCreatureColorControl()
        {
            if (null == _creatureColorControl)
            {
                _creatureColorControl = this.transform.FindChild("creature_jump_position").GetComponent<CreatureColorControl>();
            }

            return _creatureColorControl;
        }

        public AbilityIcon GetAbilityIcon()
        {
            if (null == _abilityIcon)
            {
                _abilityIcon = GetComponent<AbilityIcon>();
            }

            return _abilityIcon;
        }

        public CreatureSkill GetCreatureskill()
        {
            if (null == _creatureSkill)
            {
                _creatureSkill = GetComponent<CreatureSkill>();
            }

            return _creatureSkill;
        }

        protected CreatureHealthGauge GetCreatureHPGauge()
        {
            if (null == _creatureHealthGaugeScript)
            {
                _creatureHealthGaugeScript = GetComponent<CreatureHealthGauge>();
            }

            return _creatureHealthGaugeScript;
        }

        public CreatureAttackArrow GetAttackArrow()
        {
            if (null == _creatureAttackArrow)
            {
                _creatureAttackArrow = GetComponent<CreatureAttackArrow>();
            }

            return _creatureAttackArrow;
        }

        public Transform GetEffectRoot()
        {
            if(null == _effectRoot)
            {
                // The three effect anchors are direct children of the attack arrow's jumpTransform
                // and are looked up by name. A missing child leaves the field null, and the lookup
                // is retried on the next call.
                _effectRoot = GetAttackArrow().jumpTransform.FindChild("EffectRoot");
            }

            return _effectRoot;
        }

        public Transform GetEffectRootRevive()
        {
            if (null == _effectRootRevive)
            {
                _effectRootRevive = GetAttackArrow().jumpTransform.FindChild("EffectRootRevive");
            }

            return _effectRootRevive;
        }

        public Transform GetEffectRootBuff()
        {
            if (null == _effectRootBuff)
            {
                _effectRootBuff = GetAttackArrow().jumpTransform.FindChild("EffectRootBuff");
            }

            return _effectRootBuff;
        }

        public Transform GetJumpTransform()
        {
            return GetAttackArrow().jumpTransform;
        }

        public Transform GetShadowTransform()
        {
            return GetAttackArrow().GetShadowTransform();
        }

        public void DestroyEffects()
        {
            // Object.Destroy is deferred to the end of the frame, so childCount stays the same
            // while the loop runs and every child of the anchor is visited once. The anchor itself
            // is kept.
            for(int i=0; i<GetEffectRoot().childCount; i++)
            {
                UnityEngine.Object.Destroy(GetEffectRoot().GetChild(i).gameObject);
            }
        }

        public void DestroyReviveEffects()
        {
            for (int i = 0; i < GetEffectRootRevive().childCount; i++)
            {
                UnityEngine.Object.Destroy(GetEffectRootRevive().GetChild(i).gameObject);
            }
        }

        public int GetGaugeHp()
        {
            // With no gauge UI attached the creature reports 0 HP. Otherwise the gauge's current
            // value is floored, so 37.9 gives 37.
            if (null == GetCreatureHPGauge().uiHealthGauge)
            {
                return 0;
            }
            return Mathf.FloorToInt(GetCreatureHPGauge().uiHealthGauge.currentHP);
        }

        public Transform GetGlobalCtrl()
        {
            return GetAttackArrow().GetGlobalCtrl();
        }

        public bool IsFlip()
        {
            return GetAttackArrow().IsFlip();
        }

        public bool IsBigBoss()
        {
            // Both the single big boss and the combined boss count, and these are the two types
            // that CreatureGameData gives a four-tile footprint.
            if(CreatureType.BigBossNPC == GetCreatureGameData().creatureType ||
                CreatureType.BigBossCombineNPC == GetCreatureGameData().creatureType)
            {
                return true;
            }
            else
            {
                return false;
            }

        }

        /// <summary>
        /// 방향에 따른 공격 카운트 리턴
        /// </summary>
        /// <param name="attackDir">공격 방향</param>
        public int GetAttackDirCount(AttackDir attackDir)
        {
            // Start and End are sentinels on either side of the real directions, so only values
            // strictly between them index attackDirArray; anything else yields 0.
            if (attackDir <= AttackDir.Start || AttackDir.End <= attackDir)
            {
                return 0;
            }

            return GetCreatureGameData().attackDirArray[(int)attackDir];
        }


        /// <summary>
        /// Refills attackDirArray from row attackDirTableIndex of the direction table. Every
        /// direction from TopLeft up to End is read. When isFlip is set, each count is stored under
        /// the direction that TableDirection.GetFlipDirection returns for it, so a count the table
        /// gives for one side lands on its mirrored side.
        /// </summary>
        public void UpdateAttackDirection(int attackDirTableIndex, bool isFlip)
        {

            int attackDirCount = 0;

            AttackDir saveAttackDir = AttackDir.Start;

            for (AttackDir attackDir = AttackDir.TopLeft; attackDir < AttackDir.End; attackDir++)
            {
               attackDirCount = TableDirection.GetAttackDirectionCount(attackDir, attackDirTableIndex);

               saveAttackDir = attackDir;

               if(isFlip)
               {
                   saveAttackDir = TableDirection.GetFlipDirection(attackDir);
               }

               GetCreatureGameData().attackDirArray[(int)saveAttackDir] = attackDirCount;
            }
        }
        


        /// <summary>
        /// Packs the creature's current state into a new creatures.Creature. Hp comes from the
        /// activation component rather than from the game data, and skill energy is floored to an
        /// int. Position is the first tile slot, which for a big boss is the tileId it was
        /// initialized with.
        /// </summary>
        public creatures.Creature GetCreatureTroop()
        {
            creatures.Creature creatureTroop = new creatures.Creature();

            creatureTroop.creature_id = GetCreatureGameData().creatureId;
            creatureTroop.creature_data_id = GetCreatureGameData().tableIndex;
            creatureTroop.exp = GetCreatureGameData().exp;
            creatureTroop.hp = GetCreatureActivation().GetCreatureHp();
            creatureTroop.level = GetCreatureGameData().creaturedata.level;
            creatureTroop.position = GetCreatureGameData().tileIndexArray[0];
            creatureTroop.skill_energy = Mathf.FloorToInt(GetCreatureskill().skillEnergy);
            creatureTroop.skill_stack_count = GetCreatureskill().skillStackCount;
            creatureTroop.skill_level = GetCreatureGameData().skillLevel;
            creatureTroop.skill_upgrade_level = GetCreatureGameData().skillUpgradeLevel;
            creatureTroop.plus_level = GetCreatureGameData().plusLevel;
            creatureTroop.transcendence_level = GetCreatureGameData().transcendenceLevel;
            creatureTroop.barrier = GetCreatureGameData().buffData._hpBarrier;
            // Guarded so the list is created only if the constructor left it null; either way the
            // buffs below are appended to it.
            if(null == creatureTroop.buff_list)
            {
                creatureTroop.buff_list = new System.Collections.Generic.List<creatures.Creature.Buff>();
            }
            // One entry per active buff skill, copying its ids, levels, remaining duration and
            // damage multiplier.
            for(int i=0; i<GetCreatureskill().buffSkills.Count; i++)
            {
                creatures.Creature.Buff buffData = new creatures.Creature.Buff();

                buffData.skill_data_id = GetCreatureskill().buffSkills[i].skillId;
                buffData.skill_id_duel = GetCreatureskill().buffSkills[i].skillIdDuel;
                buffData.skill_level = GetCreatureskill().buffSkills[i].skillLevel;
                buffData.skill_upgrade_level = GetCreatureskill().buffSkills[i].skillUpgradeLevel;
                buffData.duration = GetCreatureskill().buffSkills[i].durationCount;
                buffData.skill_damage_increase_multi = GetCreatureskill().buffSkills[i].skillDamageIncreaseMulti;

                creatureTroop.buff_list.Add(buffData);
            }

            // If the creature has a revive ability, it is sent as one extra buff whose
            // skill_data_id is the ability table number and whose duration is 1. Its other fields
            // keep their defaults.
            TableAbilityData tableAbilityData = GetCreatureGameData().creaturedata.ability.GetOverlappedAbilityData(AbilityType.Revive, RaceType.None);
            if(null != tableAbilityData)
            {
                creatures.Creature.Buff reviveData = new creatures.Creature.Buff();

                reviveData.skill_data_id = tableAbilityData.no;
                reviveData.duration = 1;

                creatureTroop.buff_list.Add(reviveData);
            }


            creatureTroop.equip_item_id_weapon = GetCreatureGameData().creaturedata.itemEquipWeapon;
            creatureTroop.equip_item_id_protection = GetCreatureGameData().creaturedata.itemEquipProtection;
            creatureTroop.equip_item_id_accessory = GetCreatureGameData().creaturedata.itemEquipAccessory;
            creatureTroop.equip_item_id_rune = GetCreatureGameData().creaturedata.itemEquipRune;

            return creatureTroop;
        }


     

    }
}
