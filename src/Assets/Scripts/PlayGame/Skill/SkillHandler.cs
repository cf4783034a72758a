/*
 * Applies creature skills during play and works out how long the caller should wait for their
 * presentation. Every public Use* entry point funnels into RunSkill. RunSkill reads the skill's
 * primary type from TableCreatureSkill and sends active skills to RunActiveSkill and buff or
 * debuff skills to RunBuffSkill. Both of those resolve target tiles and creatures through
 * GameHandler.skillFunc, start effects through GameHandler.skillEffect and return a summed wait
 * time. ApplyActiveSkillTarget applies one skill's damage, heal or knockback to one target.
 * AddBuffSkillValue adds stat changes to a leader, guild or ordinary buff pool on the target's
 * CreatureGameData, the Release methods take the same amounts back out, UpdateBuffValuePerTurn
 * ticks heal-over-time and damage-over-time effects, and GetRecoveryDamageMultiAndRecovery fills
 * the shared _recoverHp total.
 */
#region

using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using static Util;

#endregion

namespace Creatures
{
	/// <summary>
	/// A MonoBehaviour so that ApplyActiveSkillTarget can start the ShowAddDamageEffect coroutine
	/// on it. Apart from _recoverHp the component keeps no state between calls; everything else is
	/// read from the skill table, the creatures or GameHandler.
	/// </summary>
	public class SkillHandler : MonoBehaviour
	{
		/// <summary>
		/// Total HP the caster would recover, as summed by the last
		/// GetRecoveryDamageMultiAndRecovery call. That method is the only writer and resets it to
		/// zero before summing.
		/// </summary>
		private int		_recoverHp;

		#region ## Public 함수 - Property

		/// <summary>
		/// Read-only access to _recoverHp. The value is meaningful only after
		/// GetRecoveryDamageMultiAndRecovery has run for the current chain.
		/// </summary>
		public int recoverHp { get { return _recoverHp; } }

		#endregion

		#region ## Public 함수 - Method ##

		//리더 스킬을 사용합니다.
		public float UseLeaderSkill(CreatureActivatior attacker, int tileId, int skillId)
		{
			// Leader skills pass no target tiles and no cut-in, so RunActiveSkill or RunBuffSkill
			// finds the targets from the skill's range table around tileId.
			return RunSkill(attacker, tileId, skillId);
		}

		//길드 스킬을 사용합니다.
		public float UseGuildAbilitySkill(CreatureActivatior attacker, int tileId, int skillId, int skillLevel)
		{
			// Behaves like a leader skill with no preset targets. In RunBuffSkill's GuildBuff
			// branch the level is read from
			// caster.GetCreatureskill().GetGuildAbilitySkillLevel(skillId), so a caster is
			// required on that path.
			return RunSkill(attacker, tileId, skillId);
		}

		//액션형 스킬을 사용합니다.
		public float UseSkill(CreatureActivatior attacker, int skillId, int tileId, List<int> targetTileIds, bool isShowCutIn)
		{
			// Mind the argument order: this method takes skillId before tileId, and RunSkill takes
			// tileId first, so the call puts them back in RunSkill's order.
			return RunSkill(attacker, tileId, skillId, targetTileIds, isShowCutIn);
		}

		//체인형 스킬을 사용합니다.
		public float UseChainSkill(CreatureActivatior attacker, int skillid, int tileId, List<int> targetTileIds = null, bool isShowCutIn = false)
		{
			// Takes the same argument order as UseSkill. When targetTileIds is left null or empty,
			// the range lookup in RunActiveSkill or RunBuffSkill picks the tiles.
			return RunSkill(attacker, tileId, skillid, targetTileIds, isShowCutIn);
		}

		//필드에서 발동하는 스킬을 사용합니다.
		public float UseFieldSkill(int skillId, int tileId, List<int> targetTileIds, bool isShowCutIn)
		{
			// Field skills have no attacker, so a null caster goes downstream.
			// ApplyActiveSkillTarget copes with this: it skips the caster's ability modifiers in
			// the DamageValue cases, and it returns zero wait without touching the target in the
			// DamageMulti-family cases.
			return RunSkill(null, tileId, skillId, targetTileIds, isShowCutIn);
		}

		#endregion ## Public 함수 - Method ##

		#region ## Private 함수 - Method ##

		/// <summary>
		/// Common dispatcher behind all Use* methods. It returns the seconds the caller should wait
		/// before going on. The value is 0 for the "no skill" id and for any primary type other
		/// than Active, Buff or Debuff.
		/// </summary>
		private float RunSkill(CreatureActivatior attacker,
								  int tileId,
								  int skillId,
								  List<int> targetTileIds = null,
								  bool isShowCutIn = false)
		{
			// A skillId of -1 means no skill. The method returns at once, before any table lookup,
			// so callers can pass -1 without checking first.
			if (skillId == -1)
				return 0;

			// Stays 0 when the primary type matches none of the cases below.
			float waitTime = 0;
			// The table's primary type alone picks the branch. The secondary type is examined
			// later, inside RunBuffSkill and ApplyActiveSkillTarget.
			SkillPrimaryType primaryType = TableCreatureSkill.GetPrimaryType(skillId);

			switch (primaryType)
			{
				case SkillPrimaryType.Active:
						// Active skills start their effect and report timing; their damage and
						// heals are applied per target by ApplyActiveSkillTarget.
						waitTime = RunActiveSkill(attacker, tileId, skillId, targetTileIds, isShowCutIn);
				break;

				// Buff jumps into the Debuff case, so both reach RunBuffSkill. The add-or-subtract
				// decision is made later in AddBuffSkillValue from the primary type.
				case SkillPrimaryType.Buff: goto case SkillPrimaryType.Debuff;
				case SkillPrimaryType.Debuff:
						waitTime = RunBuffSkill(attacker, tileId, skillId, targetTileIds, isShowCutIn);
				break;
			}

			return waitTime;
		}

		/// <summary>
		/// Works out target tiles and creatures, registers leader skills on the targets, starts the
		/// visual effect, and returns cut-in time plus effect wait plus value-application time. It
		/// changes no HP itself.
		/// </summary>
		private float RunActiveSkill(CreatureActivatior caster,
										int tileId,
										int skillId,
										List<int> targetTileIds = null,
										bool isShowCutIn = false)
		{
			// The tile list the effect and timing calls below will use.
			List<int> targetIds = null;

			// A caller's non-empty list is copied into a new list, so later work on targetIds
			// leaves the caller's list untouched. An empty list counts the same as null and makes
			// the skill's range decide the tiles from the caster and tileId.
			if (targetTileIds != null && targetTileIds.Count > 0)
				targetIds = new List<int>(targetTileIds);
			else
				targetIds = GameHandler.skillFunc.FindSkillRangeTileIndexes(caster, tileId, skillId);

			// Creatures standing on the chosen tiles that the skill can affect; this list is
			// handed to both the effect and the timing calls.
			List<CreatureActivatior> targets = GameHandler.skillFunc.FindSkillTargets(caster, targetIds, skillId);
			
			// Active skills flagged as leader skills are added to every found target's updater.
			// The boolean AddLeaderSkillToUpdater returns is not checked on this path;
			// RunBuffSkill checks it.
			if (TableCreatureSkill.GetActivePoint(skillId) == ActiveType.Leader)
			{
				for (int i = 0; i < targets.Count; ++i)
					targets[i].GetCreatureskill().AddLeaderSkillToUpdater(skillId);
			}

			// Skills cast by the field use their own effect routine; all other casters use
			// ShowSkillEffect. Both get the same tiles, targets and cut-in flag.
			if (TableCreatureSkill.GetCaster(skillId) == SkillCasterType.Field)
				GameHandler.skillEffect.ShowFieldSkillEffect(caster, tileId, skillId, targetIds, targets, isShowCutIn);
			else
				GameHandler.skillEffect.ShowSkillEffect(caster, tileId, skillId, targetIds, targets, isShowCutIn);

			// Example: with a cut-in of 1.0 s, an effect wait of 0.5 s and an apply time of 0.3 s,
			// the method returns 1.8 s. Without the cut-in flag it returns 0.8 s.
			float processTime = 0f;

			// The cut-in time comes from the shared direction settings and is the same for every
			// skill.
			if (isShowCutIn)
				processTime += GameHandler.direction.skillValue._skillCutInTime;

			// The effect wait and the apply time both depend on how many tiles and targets were
			// found, so both are taken after the target lookup above.
			processTime += GameHandler.skillFunc.GetSkillEffectWaitTime(skillId, targetIds, targets);
			processTime += GameHandler.skillFunc.GetApplySkillValueTime(caster, skillId, tileId, targetIds);

			return processTime;
		}

		/// <summary>
		/// Has three branches by activation point. Leader and GuildBuff skills apply their values
		/// at once through AddBuffSkillValue, show no effect and return 0. Any other activation
		/// point only starts the effect and returns its timing, without calling AddBuffSkillValue
		/// here.
		/// </summary>
		private float RunBuffSkill(CreatureActivatior caster,
									int tileId,
									int skillId,
									List<int> targetTileIds = null,
									bool isShowCutIn = false)
		{
			// Stays 0 on the leader and guild branches, so those skills add no wait.
			float processTime = 0;

			List<int> targetIds = null;

			// Same target choice as RunActiveSkill: a non-empty caller list is copied, and
			// otherwise the skill range is looked up.
			if (targetTileIds != null && targetTileIds.Count > 0)
				targetIds = new List<int>(targetTileIds);
			else
				targetIds = GameHandler.skillFunc.FindSkillRangeTileIndexes(caster, tileId, skillId);

			// Creatures on the chosen tiles that the skill can affect.
			List<CreatureActivatior> targets = GameHandler.skillFunc.FindSkillTargets(caster, targetIds, skillId);

			// A leader buff is applied to a target only when AddLeaderSkillToUpdater returns true,
			// so a target that refuses the registration gets no stat change from this call.
			if (TableCreatureSkill.GetActivePoint(skillId) == ActiveType.Leader)
			{
				for (int i = 0; i < targets.Count; ++i)
				{
					// Registering first and applying second keeps the updater entry and the
					// applied values together for each target.
					if (targets[i].GetCreatureskill().AddLeaderSkillToUpdater(skillId))
					{
						// In a reconnected PvP game, the skill is still registered, but the six
						// heal-over-time secondary types listed below get no values applied. Every
						// other type is applied as in a normal game.
						if (GameHandler.data.isPvPReconnectGame)
						{
							// The same six types are filtered again in the GuildBuff branch below,
							// so a change to the list must be made in both places.
							if (TableCreatureSkill.GetSecondaryType(skillId) != SkillSecondaryType.HotValue &&
								TableCreatureSkill.GetSecondaryType(skillId) != SkillSecondaryType.HotRatio &&
								TableCreatureSkill.GetSecondaryType(skillId) != SkillSecondaryType.HealRatioAndHotValueByTarget &&
								TableCreatureSkill.GetSecondaryType(skillId) != SkillSecondaryType.HpRatioAndHotValue &&
								TableCreatureSkill.GetSecondaryType(skillId) != SkillSecondaryType.DamageReduceAndHotValue &&
								TableCreatureSkill.GetSecondaryType(skillId) != SkillSecondaryType.DamageIncreaseAndHotValue)
							{
								// Leader values use the default level 1 and upgrade level 0.
								AddBuffSkillValue(caster,
												  targets[i],
												  skillId);
							}
						}
						else
						{
							AddBuffSkillValue(caster,
											  targets[i],
											  skillId);
						}
					}
				}
			}
			else if (TableCreatureSkill.GetActivePoint(skillId) == ActiveType.GuildBuff)
			{
				// Guild buffs are applied to every target with no updater registration check. They
				// use the level the caster reports for this guild ability skill, and the upgrade
				// level stays at its default 0.
				for (int i = 0; i < targets.Count; ++i)
				{
					// Same reconnected PvP filter of the heal-over-time types as in the leader
					// branch.
					if (GameHandler.data.isPvPReconnectGame)
					{
						if (TableCreatureSkill.GetSecondaryType(skillId) != SkillSecondaryType.HotValue &&
							TableCreatureSkill.GetSecondaryType(skillId) != SkillSecondaryType.HotRatio &&
							TableCreatureSkill.GetSecondaryType(skillId) != SkillSecondaryType.HealRatioAndHotValueByTarget &&
							TableCreatureSkill.GetSecondaryType(skillId) != SkillSecondaryType.HpRatioAndHotValue &&
							TableCreatureSkill.GetSecondaryType(skillId) != SkillSecondaryType.DamageReduceAndHotValue &&
							TableCreatureSkill.GetSecondaryType(skillId) != SkillSecondaryType.DamageIncreaseAndHotValue)
						{
							// caster is dereferenced here for the level, so a guild buff needs a
							// non-null caster.
							AddBuffSkillValue(caster,
												targets[i],
												skillId,
												caster.GetCreatureskill().GetGuildAbilitySkillLevel(skillId));
						}
					}
					else
					{
						AddBuffSkillValue(caster,
											targets[i],
											skillId,
											caster.GetCreatureskill().GetGuildAbilitySkillLevel(skillId));
					}
				}
			}
			else
			{
				// Ordinary buffs and debuffs only start their effect here. Timing uses the same
				// formula as RunActiveSkill: cut-in, plus effect wait, plus apply time.
				SkillCasterType castertype = TableCreatureSkill.GetCaster(skillId);

				// Field-cast skills use the field effect routine, as in RunActiveSkill.
				if (castertype == SkillCasterType.Field)
					GameHandler.skillEffect.ShowFieldSkillEffect(caster, tileId, skillId, targetIds, targets, isShowCutIn);
				else
					GameHandler.skillEffect.ShowSkillEffect(caster, tileId, skillId, targetIds, targets, isShowCutIn);

				if (isShowCutIn)
					processTime += GameHandler.direction.skillValue._skillCutInTime;

				processTime += GameHandler.skillFunc.GetSkillEffectWaitTime(skillId, targetIds, targets);
				processTime += GameHandler.skillFunc.GetApplySkillValueTime(caster, skillId, tileId, targetIds);
			}

			// Example: an ordinary buff shown without cut-in, with an effect wait of 0.4 s and an
			// apply time of 0.2 s, returns 0.6 s. A leader or guild buff returns 0.
			return processTime;
		}

		// 스킬 효과를 대상에게 적용시킨다.
		public float ApplyActiveSkillTarget(CreatureActivatior caster, int skillId, int skillLevel, int skillUpgradeLevel,
											int tileId, CreatureActivatior target, int targetTileId)
		{
			// Applies one skill to one target. The secondary type picks the formula. HP is changed
			// and displayed, and the return value is how long the floating number needs, or the
			// add-on effect time if that is longer.
			ElementalType elementalType = TableCreatureSkill.GetElemental(skillId);
			float elementalRate = CreatureDamageBase.GetElementalRate(elementalType, target.GetCreatureGameData().elemental);
			// savedSkillDamage keeps the unrounded damage. DamageMultiAndRecovery still needs it
			// after the integer skillDamage has been taken from it.
			float savedSkillDamage = 0f;

			// Adds up the display times returned by ShowSkillDamage. Heal, knockback and
			// missing-caster cases leave it at 0.
			float showSkillDamageWaitTime = 0f;
			int skillDamage = 0;
			// pureAddDamage stays 0 except in AddDamageMultiByTarget. ShowAddDamageEffect returns
			// at once when it is 0.
			int pureAddDamage = 0;
			int healHP = 0;

			// stype keeps the original secondary type even after a goto case jump, which matters
			// for the camera-shake test after the switch.
			SkillSecondaryType stype = TableCreatureSkill.GetSecondaryType(skillId);

			// Combined types such as DamageValueAndDispellByTarget jump into the plain damage or
			// heal case with goto case. Their second part has its own case in AddBuffSkillValue
			// and is not handled in this method.
			switch (stype)
			{
				case SkillSecondaryType.DamageValueAndHealInterruptRatioByTarget : goto case SkillSecondaryType.DamageValue;
				case SkillSecondaryType.DamageValueAndDispellByTarget : goto case SkillSecondaryType.DamageValue;
				case SkillSecondaryType.DamageValue:
				{
					// Damage pipeline: the flat table value, then the caster's skill damage
					// increase buff, then the target's damage reduction buff. The flat formula
					// takes no caster, so this case also runs for field skills.
					savedSkillDamage = GameHandler.skillFunc.SKILLDAMAGE_FORMULA_DamageValue(skillId, skillLevel, skillUpgradeLevel, target, false);
					savedSkillDamage = GameHandler.skillFunc.SKILLDAMAGE_FORMULA_BuffSkillIncreaseMulti(caster, ref savedSkillDamage);
					savedSkillDamage = GameHandler.skillFunc.SKILLDAMAGE_FORMULA_BuffDamageReduce(target, ref savedSkillDamage);

					// The four race and element ability modifiers need a caster. With no caster,
					// the value after the buff steps is floored as it stands.
					if (caster != null)
					{
						// Order matters for the running value: increases by race and by element
						// come first, then reductions by race and by element, each taking the
						// previous result.
						savedSkillDamage = GameHandler.abilityhandler.UseAbility(caster, target, AbilityType.IncreaseDamageByRace, savedSkillDamage);
						savedSkillDamage = GameHandler.abilityhandler.UseAbility(caster, target, AbilityType.IncreaseDamageByElemental, savedSkillDamage);
						savedSkillDamage = GameHandler.abilityhandler.UseAbility(caster, target, AbilityType.ReduceByRace, savedSkillDamage);
						savedSkillDamage = GameHandler.abilityhandler.UseAbility(caster, target, AbilityType.ReduceByElemental, savedSkillDamage);

						skillDamage = Mathf.FloorToInt(savedSkillDamage);
					}
					else
					{
						skillDamage = Mathf.FloorToInt(savedSkillDamage);
					}

					// A hit never deals less than 1. Example: a final 0.6 floors to 0 and is
					// raised to 1.
					if (skillDamage <= 0)
						skillDamage = 1;

					Util.LOG.DebugSaveLog("Active Skill Damage : caster = " + caster + ", target = " + target + ", skillDamage = " + skillDamage);
					// HP is lowered, the gauge is synced, and then the hit reaction for this skill
					// runs, before the number is shown.
					target.DecreaseHPBySkill(skillDamage);
					target.SyncHPGauge();
					target.UnderAttackBySkill(skillId);
					
					// For a big boss the number is placed at the target tile's position from
					// GameHandler.data. Other targets use their transform position. Both use a
					// 0.75 duration, which is added to the returned wait.
					if (target.IsBigBoss())
						showSkillDamageWaitTime += GameHandler.damage.ShowSkillDamage(skillId, GameHandler.data.GetTilePos(targetTileId), skillDamage, 0.75f);
					else
						showSkillDamageWaitTime += GameHandler.damage.ShowSkillDamage(skillId, target.transform.position, skillDamage, 0.75f);

					break;
				}

				case SkillSecondaryType.DamageMultiAndAtkValueByTarget : goto case SkillSecondaryType.DamageMulti;
				case SkillSecondaryType.DamageMultiAndDefValueByTarget : goto case SkillSecondaryType.DamageMulti;
				case SkillSecondaryType.DamageMultiAndHealInterruptRatioByTarget : goto case SkillSecondaryType.DamageMulti;
				case SkillSecondaryType.DamageMultiAndDotValueByTarget : goto case SkillSecondaryType.DamageMulti;
				case SkillSecondaryType.DamageMultiAndDispellByTarget : goto case SkillSecondaryType.DamageMulti;
				case SkillSecondaryType.DamageMultiAndEnergyChargeValueByTarget : goto case SkillSecondaryType.DamageMulti;
				case SkillSecondaryType.DamageMulti:
				{
					// DamageMulti scales from the caster's stats. With no caster (a field skill)
					// nothing is applied and the wait is 0.
					if (caster == null)
					{
						showSkillDamageWaitTime = 0.0f;
						break;
					}

					// The last argument is false here. IgnoreDefDamageMulti passes true and is
					// otherwise the same pipeline, including the minimum of 1.
					savedSkillDamage = GameHandler.skillFunc.SKILLDAMAGE_FORMULA_DamageMulti(skillId, skillLevel, skillUpgradeLevel, caster, target, false);
					savedSkillDamage = GameHandler.skillFunc.SKILLDAMAGE_FORMULA_BuffSkillIncreaseMulti(caster, ref savedSkillDamage);
					savedSkillDamage = GameHandler.skillFunc.SKILLDAMAGE_FORMULA_BuffDamageReduce(target, ref savedSkillDamage);

					savedSkillDamage = GameHandler.abilityhandler.UseAbility(caster, target, AbilityType.IncreaseDamageByRace, savedSkillDamage);
					savedSkillDamage = GameHandler.abilityhandler.UseAbility(caster, target, AbilityType.IncreaseDamageByElemental, savedSkillDamage);
					savedSkillDamage = GameHandler.abilityhandler.UseAbility(caster, target, AbilityType.ReduceByRace, savedSkillDamage);
					savedSkillDamage = GameHandler.abilityhandler.UseAbility(caster, target, AbilityType.ReduceByElemental, savedSkillDamage);

					// Floor first, then the minimum of 1. Example: 12.9 becomes 12 and 0.4 becomes
					// 1.
					skillDamage = Mathf.FloorToInt(savedSkillDamage);

					if (skillDamage <= 0)
						skillDamage = 1;

					Util.LOG.DebugSaveLog("Active Skill Damage : caster = " + caster + ", target = " + target + ", skillDamage = " + skillDamage);
					target.DecreaseHPBySkill(skillDamage);
					target.SyncHPGauge();
					target.UnderAttackBySkill(skillId);

					if (target.IsBigBoss())
						showSkillDamageWaitTime += GameHandler.damage.ShowSkillDamage(skillId, GameHandler.data.GetTilePos(targetTileId), skillDamage, 0.75f);
					else
						showSkillDamageWaitTime += GameHandler.damage.ShowSkillDamage(skillId, target.transform.position, skillDamage, 0.75f);

					break;
				}

				case SkillSecondaryType.KnockBack:
				{
					// Knockback happens only if a roll against the chain activation probability
					// (out of 100) succeeds. On a failed roll the skill tracker is told the skill
					// is finished, and no movement or wait follows.
					int probability = TableCreatureSkill.GetChainSkillActiveProb(skillId);
					if (!RANDOM.IsProbabilityOK_INT(probability, 100))
					{
						GameHandler.skillEffect.skillprocessTracker.CompleteAfterSkillTracking(skillId);
						break;
					}

					int folwTileId = -1;
					// The skill's range is worked out relative to the caster as a map of
					// directions. GetSkillDirection then finds which direction the target lies in
					// from tileId.
					Dictionary<AttackDir, int> range = GameHandler.skillFunc.GetSkillRangeAndDirection(caster, TableCreatureSkill.GetRange(skillId));

					AttackDir knockDir = AttackDir.Start;
					knockDir = GameHandler.skillFunc.GetSkillDirection(target, tileId, range);

					// The destination tile is computed from the first entry of the target's tile
					// index array in the knock direction.
					folwTileId = GameHandler.skillFunc.FindKnockbackTileIndex(target.GetCreatureGameData().tileIndexArray[0], knockDir);

					// Knockback adds no display time; the add-on effect after the switch is the
					// only thing that can raise the wait.
					target.Knockback(folwTileId, knockDir, skillId);
					break;
				}

				case SkillSecondaryType.HealValue:
				{
					// The heal formula reads the table with SKILL_VALUETYPE.Value. HP rises with
					// no damage number and no wait; ProduceHealing does the display.
					healHP = GameHandler.skillFunc.SKILLDAMAGE_FORMULA_Heal(skillId, skillLevel, skillUpgradeLevel,  target, SKILL_VALUETYPE.Value);
					Util.LOG.DebugSaveLog("Active Skill Damage : caster = " + caster + ", target = " + target + ", healHP = " + healHP);
					target.IncreaseHPBySkill(healHP);
					target.SyncHPGauge();
					GameHandler.direction.ProduceHealing(target, healHP, null);

					break;
				}

				case SkillSecondaryType.HealRatio:
				{
					// Same as HealValue except the formula reads the table with
					// SKILL_VALUETYPE.Ratio.
					healHP = GameHandler.skillFunc.SKILLDAMAGE_FORMULA_Heal(skillId, skillLevel, skillUpgradeLevel,  target, SKILL_VALUETYPE.Ratio);
					Util.LOG.DebugSaveLog("Active Skill Damage : caster = " + caster + ", target = " + target + ", healHP = " + healHP);

					target.IncreaseHPBySkill(healHP);
					target.SyncHPGauge();
					GameHandler.direction.ProduceHealing(target, healHP, null);

					break;
				}

				// Base damage follows DamageMulti but has no minimum of 1: a result of 0 or less
				// deals no hit and shows nothing. No caster means nothing happens.
				case SkillSecondaryType.AddDamageMultiByTarget:
				{
					if (caster == null)
					{
						showSkillDamageWaitTime = 0.0f;
						break;
					}

					savedSkillDamage = GameHandler.skillFunc.SKILLDAMAGE_FORMULA_DamageMulti(skillId, skillLevel, skillUpgradeLevel, caster, target, false);
					savedSkillDamage = GameHandler.skillFunc.SKILLDAMAGE_FORMULA_BuffSkillIncreaseMulti(caster, ref savedSkillDamage);
					savedSkillDamage = GameHandler.skillFunc.SKILLDAMAGE_FORMULA_BuffDamageReduce(target, ref savedSkillDamage);

					savedSkillDamage = GameHandler.abilityhandler.UseAbility(caster, target, AbilityType.IncreaseDamageByRace, savedSkillDamage);
					savedSkillDamage = GameHandler.abilityhandler.UseAbility(caster, target, AbilityType.IncreaseDamageByElemental, savedSkillDamage);
					savedSkillDamage = GameHandler.abilityhandler.UseAbility(caster, target, AbilityType.ReduceByRace, savedSkillDamage);
					savedSkillDamage = GameHandler.abilityhandler.UseAbility(caster, target, AbilityType.ReduceByElemental, savedSkillDamage);

					skillDamage = Mathf.FloorToInt(savedSkillDamage);

					ElementalType add_elementalType;
					add_elementalType = TableCreatureSkill.GetTargetElemental(skillId);
					RaceType add_raceType;
					add_raceType = TableCreatureSkill.GetTargetRace(skillId);
					
					// Extra pure damage is computed only when the target matches both the table's
					// target element and target race. It is dealt later by ShowAddDamageEffect,
					// not here.
					if (target.GetCreatureGameData().elemental == add_elementalType && target.GetCreatureGameData().raceType == add_raceType)
						pureAddDamage = GameHandler.skillFunc.SKILLDAMAGE_FORMULA_PureAddDamage(skillId, skillLevel, skillUpgradeLevel, target);

					if (skillDamage > 0)
					{
						target.DecreaseHPBySkill(skillDamage);
						target.SyncHPGauge();
						target.UnderAttackBySkill(skillId);

						if (target.IsBigBoss())
							showSkillDamageWaitTime += GameHandler.damage.ShowSkillDamage(skillId, GameHandler.data.GetTilePos(targetTileId), skillDamage, 0.75f);
						else
							showSkillDamageWaitTime += GameHandler.damage.ShowSkillDamage(skillId, target.transform.position, skillDamage, 0.75f);
					}

					break;
				}

				// Deals DamageMulti damage with the minimum of 1, then heals the caster by a share
				// of the unrounded damage. No caster means nothing happens.
				case SkillSecondaryType.DamageMultiAndRecovery:
				{
					if (caster == null)
					{
						showSkillDamageWaitTime = 0.0f;
						break;
					}

					savedSkillDamage = GameHandler.skillFunc.SKILLDAMAGE_FORMULA_DamageMulti(skillId, skillLevel, skillUpgradeLevel, caster, target, false);
					savedSkillDamage = GameHandler.skillFunc.SKILLDAMAGE_FORMULA_BuffSkillIncreaseMulti(caster, ref savedSkillDamage);
					savedSkillDamage = GameHandler.skillFunc.SKILLDAMAGE_FORMULA_BuffDamageReduce(target, ref savedSkillDamage);

					savedSkillDamage = GameHandler.abilityhandler.UseAbility(caster, target, AbilityType.IncreaseDamageByRace, savedSkillDamage);
					savedSkillDamage = GameHandler.abilityhandler.UseAbility(caster, target, AbilityType.IncreaseDamageByElemental, savedSkillDamage);
					savedSkillDamage = GameHandler.abilityhandler.UseAbility(caster, target, AbilityType.ReduceByRace, savedSkillDamage);
					savedSkillDamage = GameHandler.abilityhandler.UseAbility(caster, target, AbilityType.ReduceByElemental, savedSkillDamage);

					skillDamage = Mathf.FloorToInt(savedSkillDamage);

					if (skillDamage <= 0)
						skillDamage = 1;

					target.DecreaseHPBySkill(skillDamage);
					target.SyncHPGauge();
					target.UnderAttackBySkill(skillId);

					if (target.IsBigBoss())
						showSkillDamageWaitTime += GameHandler.damage.ShowSkillDamage(skillId, GameHandler.data.GetTilePos(targetTileId), skillDamage, 0.75f);
					else
						showSkillDamageWaitTime += GameHandler.damage.ShowSkillDamage(skillId, target.transform.position, skillDamage, 0.75f);

					// Recovery share: ratio = table ratio + (skillLevel - 1) * increase ratio.
					// This has no upgrade term and no cap, unlike
					// GetRecoveryDamageMultiAndRecovery. Example: 250.7 damage at level 3 with 0.2
					// and 0.05 gives a ratio of 0.3 and 75.21 HP, floored to 75.
					float ratio = TableCreatureSkill.GetRatio(skillId) + ((skillLevel - 1) * TableCreatureSkill.GetIncreaseRatio(skillId));
					float recoveryHealth = savedSkillDamage * ratio;

					caster.IncreaseHPBySkill(Mathf.FloorToInt(recoveryHealth));
					caster.SyncHPGauge();

					break;
				}

				// Same as DamageMulti except the formula's last argument is true. Needs a caster.
				case SkillSecondaryType.IgnoreDefDamageMulti:
				{
					if (caster == null)
					{
						showSkillDamageWaitTime = 0.0f;
						break;
					}

					savedSkillDamage = GameHandler.skillFunc.SKILLDAMAGE_FORMULA_DamageMulti(skillId, skillLevel, skillUpgradeLevel, caster, target, true);
					savedSkillDamage = GameHandler.skillFunc.SKILLDAMAGE_FORMULA_BuffSkillIncreaseMulti(caster, ref savedSkillDamage);
					savedSkillDamage = GameHandler.skillFunc.SKILLDAMAGE_FORMULA_BuffDamageReduce(target, ref savedSkillDamage);

					savedSkillDamage = GameHandler.abilityhandler.UseAbility(caster, target, AbilityType.IncreaseDamageByRace, savedSkillDamage);
					savedSkillDamage = GameHandler.abilityhandler.UseAbility(caster, target, AbilityType.IncreaseDamageByElemental, savedSkillDamage);
					savedSkillDamage = GameHandler.abilityhandler.UseAbility(caster, target, AbilityType.ReduceByRace, savedSkillDamage);
					savedSkillDamage = GameHandler.abilityhandler.UseAbility(caster, target, AbilityType.ReduceByElemental, savedSkillDamage);

					skillDamage = Mathf.FloorToInt(savedSkillDamage);

					if (skillDamage <= 0)
						skillDamage = 1;

					Util.LOG.DebugSaveLog("Active Skill Damage : caster = " + caster + ", target = " + target + ", skillDamage = " + skillDamage);
					target.DecreaseHPBySkill(skillDamage);
					target.SyncHPGauge();
					target.UnderAttackBySkill(skillId);

					if (target.IsBigBoss())
						showSkillDamageWaitTime += GameHandler.damage.ShowSkillDamage(skillId, GameHandler.data.GetTilePos(targetTileId), skillDamage, 0.75f);
					else
						showSkillDamageWaitTime += GameHandler.damage.ShowSkillDamage(skillId, target.transform.position, skillDamage, 0.75f);

					break;
				}

				// Flat damage like DamageValue, but it skips the caster's skill damage increase
				// buff. The target's reduction buff and, with a caster, the ability modifiers
				// still apply, and the minimum of 1 holds.
				case SkillSecondaryType.IgnoreDefDamageValue:
				{
					savedSkillDamage = GameHandler.skillFunc.SKILLDAMAGE_FORMULA_DamageValue(skillId, skillLevel, skillUpgradeLevel, target, true);
					savedSkillDamage = GameHandler.skillFunc.SKILLDAMAGE_FORMULA_BuffDamageReduce(target, ref savedSkillDamage);

					if (caster != null)
					{
						savedSkillDamage = GameHandler.abilityhandler.UseAbility(caster, target, AbilityType.IncreaseDamageByRace, savedSkillDamage);
						savedSkillDamage = GameHandler.abilityhandler.UseAbility(caster, target, AbilityType.IncreaseDamageByElemental, savedSkillDamage);
						savedSkillDamage = GameHandler.abilityhandler.UseAbility(caster, target, AbilityType.ReduceByRace, savedSkillDamage);
						savedSkillDamage = GameHandler.abilityhandler.UseAbility(caster, target, AbilityType.ReduceByElemental, savedSkillDamage);

						skillDamage = Mathf.FloorToInt(savedSkillDamage);
					}
					else
					{
						skillDamage = Mathf.FloorToInt(savedSkillDamage);
					}

					if (skillDamage <= 0)
						skillDamage = 1;

					Util.LOG.DebugSaveLog("Active Skill Damage : caster = " + caster + ", target = " + target + ", skillDamage = " + skillDamage);
					target.DecreaseHPBySkill(skillDamage);
					target.SyncHPGauge();
					target.UnderAttackBySkill(skillId);

					if (target.IsBigBoss())
						showSkillDamageWaitTime += GameHandler.damage.ShowSkillDamage(skillId, GameHandler.data.GetTilePos(targetTileId), skillDamage, 0.75f);
					else
						showSkillDamageWaitTime += GameHandler.damage.ShowSkillDamage(skillId, target.transform.position, skillDamage, 0.75f);

					break;
				}

				// All heal-ratio combined types share this heal. Their second effects (attack,
				// defense, barrier, heal-over-time, cure or energy) have their own cases in
				// AddBuffSkillValue.
				case SkillSecondaryType.HealRatioAndAtkValueByTarget : goto case SkillSecondaryType.HealRatioAndEnergyChargeValueByTarget;
				case SkillSecondaryType.HealRatioAndDefValueByTarget : goto case SkillSecondaryType.HealRatioAndEnergyChargeValueByTarget;
				case SkillSecondaryType.HealRatioAndBarrierValueByTarget : goto case SkillSecondaryType.HealRatioAndEnergyChargeValueByTarget;
				case SkillSecondaryType.HealRatioAndHotValueByTarget : goto case SkillSecondaryType.HealRatioAndEnergyChargeValueByTarget;
				case SkillSecondaryType.HealRatioAndCureByTarget : goto case SkillSecondaryType.HealRatioAndEnergyChargeValueByTarget;
				case SkillSecondaryType.HealRatioAndEnergyChargeValueByTarget :
				{
					// Heal = the table heal ratio of the target's current maxHP plus maxHP *
					// (skillLevel - 1) * increase ratio, then cut by the target's heal interrupt
					// ratio.
					savedSkillDamage = TableCreatureSkill.GetResultHealRatio(skillId, target.GetCreatureGameData().maxHP);
					savedSkillDamage += target.GetCreatureGameData().maxHP * ((skillLevel - 1) * TableCreatureSkill.GetIncreaseRatio(skillId));
					// Example: maxHP 1000, table result 100, level 2, increase 0.05, interrupt 0.2
					// gives (100 + 50) * 0.8 = 120 HP. No number is shown and no wait is added.
					savedSkillDamage = Mathf.FloorToInt(savedSkillDamage * (1f - target.GetCreatureGameData().buffData._healInterruptRatio));

					Util.LOG.DebugSaveLog("Active Skill Damage : caster = " + caster + ", target = " + target + ", HealValue = " + savedSkillDamage);
					target.IncreaseHPBySkill(Mathf.FloorToInt(savedSkillDamage));
					target.SyncHPGauge();

					break;
				}
			}

			// The camera shakes only when TableRange.GetWhole for the skill's range is 1 and the
			// type is exactly DamageMulti or DamageValue. Combined types that jumped into those
			// cases do not shake, because stype still holds the combined type.
			if (TableRange.GetWhole(TableCreatureSkill.GetRange(skillId)) == 1)
			{
				if (stype == SkillSecondaryType.DamageMulti
					|| stype == SkillSecondaryType.DamageValue)
				{
					// camera shake
					GameHandler.direction.ProduceShakeCamera(CameraShakeType.NormalAttack);
				}
			}

			// When the skill names an add-on effect, the coroutine starts now but first waits out
			// the damage display time. The return value becomes the larger of the two times.
			// Example: display 0.75 and effect 1.2 returns 1.2.
			if (!string.IsNullOrEmpty(TableCreatureSkill.GetAddEffectName(skillId)))
			{
				float effectTime = TableCreatureSkill.GetAddEffectTime(skillId);

				StartCoroutine(ShowAddDamageEffect(skillId, pureAddDamage, target, showSkillDamageWaitTime, effectTime));

				if (showSkillDamageWaitTime < effectTime)
					showSkillDamageWaitTime = effectTime;
			}

			return showSkillDamageWaitTime;
		}

		/// <summary>
		/// Coroutine started by ApplyActiveSkillTarget. It does nothing when there is no pure
		/// damage or when the target's HP is 0 at start. The HP check is made before the delay and
		/// is not made again after it.
		/// </summary>
		private IEnumerator ShowAddDamageEffect(int skillId, int pureAddDamage, CreatureActivatior target, float waitTime, float effectTime)
		{
			if (pureAddDamage == 0)
				yield break;

			if (target.GetCreatureHp() == 0.0F)
				yield break;

			// Waiting the display time first places the add-on effect after the main damage
			// number.
			yield return new WaitForSeconds(waitTime);

			// Loads the prefab named by the skill's add-effect name, with ".prefab" appended, from
			// the EffectCombat/ folder. If loading returns null, the pure damage is not dealt
			// either.
			GameObject skillEffect = ResourceLoader.CreatePrefab("EffectCombat/", Util.Text.StringFormat(TableCreatureSkill.GetAddEffectName(skillId), ".prefab"));

			if (skillEffect == null)
				yield break;

			// The prefab is placed at GetCreaturePosition, drawn on the EffectUpper sorting layer,
			// and parented by the target's team.
			skillEffect.transform.position = target.GetCreaturePosition();
			Util.Layer.SetSortingLayer(skillEffect, "EffectUpper");
			GameHandler.direction.SetEffectParentByTeam(skillEffect, target);

			// Only positive pure damage is shown and subtracted. Its number appears at the
			// transform position with a 0.75 duration.
			if (pureAddDamage > 0)
			{
				GameHandler.damage.ShowPureAddDamage(target.transform.position, pureAddDamage, 0.75f);
				target.DecreaseHPBySkill(pureAddDamage);
				target.SyncHPGauge();
			}
		}

		// 스킬에서 요구하는 Buff 값을 대상에게 적용 시킨다.
		public BuffSkill AddBuffSkillValue(CreatureActivatior caster, CreatureActivatior target, int skillId, int skillLevel = 1, int skillUpgradeLevel = 0, float savedSkillDamageIncreaseMulti = 0)
		{
			// Computes per-type increments from the table as base result + (skillLevel - 1) *
			// per-level step + skillUpgradeLevel * upgrade step. It then writes them into the
			// leader, guild or ordinary pool chosen by the activation point. A BuffSkill is
			// returned only on the ordinary path; other paths and early-return types give null.
			float incrAttack	= 0.0f;
			float incrCriticle	= 0.0f;
			float incrDefence	= 0.0f;
			float incrHP		= 0.0f;

			// The combo multiplier for ordinary and leader pools. Guild skills use
			// incrDamageComboReferenceByGuild instead, and each pool reads only its own variable.
			float incrDamageComboReference	= 0.0f;
			float incrDamageComboReferenceByGuild	= 0.0f;
			float incrDamageReduceRatio		= 0.0f;
			float incrHealAmount			= 0.0f;
			float incrHealInterruptRatio	= 0.0f;

			// incrSkillDamageMulti goes into the pools. incrSkillDamageIncreaseMulti is only the
			// caster's current total, handed to AddBuffSkillToUpdater for damage-over-time.
			float incrSkillDamageMulti		= 0.0f;
			float incrSkillDamageIncreaseMulti		= 0.0f;
			float incrCriticalDamageMulti	= 0.0f;

			int incrActiveCombo				= 0;
			int incrActiveComboGuild		= 0;

			// Holds the barrier amount during the switch. On the ordinary paths it is later reused
			// for the HP change.
			int incrHPBarrier				= 0;

			// Set by the crowd-control and damage-over-time cases and passed to
			// AddBuffSkillToUpdater with the registration.
			bool isSwapUseEffect = false;

			// Base stats read from here (baseAttack, baseDefense, baseMaxHp) are the bases for
			// ratio-type increments. The pool fields below are written through it.
			CreatureGameData tempCGameData = target.GetCreatureGameData();

			// incrActiveCombo starts from the target's current activeCombo. For types that do not
			// set it, the leader path writes the same value back.
			if (target != null)
				incrActiveCombo = target.GetCreatureskill().activeCombo;

			ActiveType activeType			= TableCreatureSkill.GetActivePoint(skillId);
			// secondaryType holds the value of GetPrimaryType (Buff or Debuff). It decides whether
			// the pools are added to or subtracted from.
			SkillPrimaryType secondaryType	= TableCreatureSkill.GetPrimaryType(skillId);

			switch (TableCreatureSkill.GetSecondaryType(skillId))
			{
				// Example for attack with baseAttack 200, a table ratio result of 20, level 3,
				// increase ratio 0.05, upgrade level 2 and upgrade ratio 0.5: 20 + 200 * 2 * 0.05
				// + 2 * 0.5 = 41. Defense and max HP follow the same pattern with their own bases.
				case SkillSecondaryType.AllStat:
				{
					incrAttack += TableCreatureSkill.GetResultByRatio(skillId, tempCGameData.baseAttack);
					incrAttack += tempCGameData.baseAttack * ((skillLevel - 1) * TableCreatureSkill.GetIncreaseRatio(skillId));
					incrAttack += skillUpgradeLevel * TableCreatureSkill.GetUpgradeRatio(skillId);

					incrDefence += TableCreatureSkill.GetResultByRatio(skillId, tempCGameData.baseDefense);
					incrDefence += tempCGameData.baseDefense * ((skillLevel - 1) * TableCreatureSkill.GetIncreaseRatio(skillId));
					incrDefence += skillUpgradeLevel * TableCreatureSkill.GetUpgradeRatio(skillId);

					incrHP += TableCreatureSkill.GetResultByRatio(skillId, tempCGameData.baseMaxHp);
					incrHP += tempCGameData.baseMaxHp * ((skillLevel - 1) * TableCreatureSkill.GetIncreaseRatio(skillId));
					incrHP += skillUpgradeLevel * TableCreatureSkill.GetUpgradeRatio(skillId);
					
					break;
				}
				
				// Attack only, with the same ratio-of-base formula as AllStat.
				case SkillSecondaryType.AtkRatio:
				{
					incrAttack += TableCreatureSkill.GetResultByRatio(skillId, tempCGameData.baseAttack);
					incrAttack += tempCGameData.baseAttack * ((skillLevel - 1) * TableCreatureSkill.GetIncreaseRatio(skillId));
					incrAttack += skillUpgradeLevel * TableCreatureSkill.GetUpgradeRatio(skillId);
					
					break;
				}

				// Critical chance is a plain sum with no base stat: table ratio + (level - 1) *
				// increase ratio + upgrade level * upgrade ratio.
				case SkillSecondaryType.CriticalRatio:
				{
					incrCriticle = TableCreatureSkill.GetRatio(skillId);
					incrCriticle += (skillLevel - 1) * TableCreatureSkill.GetIncreaseRatio(skillId);
					incrCriticle += skillUpgradeLevel * TableCreatureSkill.GetUpgradeRatio(skillId);
					
					break;
				}

				// Critical damage multipliers are summed here and reduced by 1 after the switch
				// when above 1, so only the excess over 1x reaches the pool.
				case SkillSecondaryType.CriticalDamageMulti:
				{
					incrCriticalDamageMulti = TableCreatureSkill.GetMulti(skillId);
					incrCriticalDamageMulti += (skillLevel - 1) * TableCreatureSkill.GetIncreaseMulti(skillId);
					incrCriticalDamageMulti += skillUpgradeLevel * TableCreatureSkill.GetUpgradeMulti(skillId);

					break;
				}

				// A flat defense value. The plain, heal-combined and damage-combined defense types
				// share this case through goto case chains.
				case SkillSecondaryType.DefValue : goto case SkillSecondaryType.HealRatioAndDefValueByTarget;
				case SkillSecondaryType.HealRatioAndDefValueByTarget : goto case SkillSecondaryType.DamageMultiAndDefValueByTarget;
				case SkillSecondaryType.DamageMultiAndDefValueByTarget :
				{
					incrDefence += TableCreatureSkill.GetResultByValue(skillId);
					incrDefence += (skillLevel - 1) * TableCreatureSkill.GetIncreaseValue(skillId);
					incrDefence += skillUpgradeLevel * TableCreatureSkill.GetUpgradeValue(skillId);
					
					break;
				}

				// Defense as a ratio of baseDefense, using the same three terms as the attack
				// ratio.
				case SkillSecondaryType.DefRatio :
				{
					incrDefence += TableCreatureSkill.GetResultByRatio(skillId, tempCGameData.baseDefense);
					incrDefence += tempCGameData.baseDefense * ((skillLevel - 1) * TableCreatureSkill.GetIncreaseRatio(skillId));
					incrDefence += skillUpgradeLevel * TableCreatureSkill.GetUpgradeRatio(skillId);
					
					break;
				}

				// Max HP as a ratio of baseMaxHp. The increase goes into _addMaxHp, and on most
				// paths it also raises current HP.
				case SkillSecondaryType.HpRatio:
				{
					incrHP += TableCreatureSkill.GetResultByRatio(skillId, tempCGameData.baseMaxHp);
					incrHP += tempCGameData.baseMaxHp * ((skillLevel - 1) * TableCreatureSkill.GetIncreaseRatio(skillId));
					incrHP += skillUpgradeLevel * TableCreatureSkill.GetUpgradeRatio(skillId);
					
					break;
				}

				// A flat max HP value, with per-level and upgrade steps added as plain values.
				case SkillSecondaryType.HpValue:
				{
					incrHP += TableCreatureSkill.GetResultByValue(skillId);
					incrHP += (skillLevel - 1) * TableCreatureSkill.GetIncreaseValue(skillId);
					incrHP += skillUpgradeLevel * TableCreatureSkill.GetUpgradeValue(skillId);
					
					break;
				}

				// The heal-over-time amount. Besides the per-turn ticks, this method adds it to HP
				// once: in full on leader and guild paths, and after the heal interrupt ratio on
				// the ordinary Buff path.
				case SkillSecondaryType.HotValue : goto case SkillSecondaryType.HealRatioAndHotValueByTarget;
				case SkillSecondaryType.HealRatioAndHotValueByTarget:
				{
					incrHealAmount = TableCreatureSkill.GetResultByValue(skillId);
					incrHealAmount += (skillLevel - 1) * TableCreatureSkill.GetIncreaseValue(skillId);
					incrHealAmount += skillUpgradeLevel * TableCreatureSkill.GetUpgradeValue(skillId);

					break;
				}

				// Heal-over-time as a ratio of baseMaxHp, through the table's heal ratio helper.
				case SkillSecondaryType.HotRatio :
				{
					incrHealAmount = TableCreatureSkill.GetResultHealRatio(skillId, tempCGameData.baseMaxHp);
					incrHealAmount += tempCGameData.baseMaxHp * ((skillLevel - 1) * TableCreatureSkill.GetIncreaseRatio(skillId));
					incrHealAmount += skillUpgradeLevel * TableCreatureSkill.GetUpgradeRatio(skillId);
					
					break;
				}

				// Damage over time. Big bosses resist with a talk box, and other targets are hit
				// only on a successful probability roll. A resist or failed roll just leaves the
				// switch, so the pool code below still runs with zero increments and still
				// registers the skill.
				case SkillSecondaryType.DotValue : goto case SkillSecondaryType.DamageMultiAndDotValueByTarget;
				case SkillSecondaryType.DamageMultiAndDotValueByTarget :
				{
					if (target != null && target.IsBigBoss())
					{
						target.OpenAbilityTalkBox(Localization.Get("Resist"));
						break;
					}

					int probability = TableCreatureSkill.GetChainSkillActiveProb(skillId);
					if (!RANDOM.IsProbabilityOK_INT(probability, 100))
						break;

					// The amount is held in incrHealAmount: table value with steps, minus the
					// target's current defense, times the elemental rate between skill and target.
					incrHealAmount = TableCreatureSkill.GetResultByValue(skillId);
					incrHealAmount += (skillLevel - 1) * TableCreatureSkill.GetIncreaseValue(skillId);
					incrHealAmount += skillUpgradeLevel * TableCreatureSkill.GetUpgradeValue(skillId);
					incrHealAmount -= target.GetCreatureGameData().defense;
					incrHealAmount *= CreatureDamageBase.GetElementalRate(TableCreatureSkill.GetElemental(skillId), target.GetCreatureGameData().elemental);

					if (caster != null)
					{
						incrHealAmount = GameHandler.skillFunc.SKILLDAMAGE_FORMULA_BuffSkillIncreaseMulti(caster, ref incrHealAmount);
						// The caster's skill damage increase from all three pools is kept and
						// passed to AddBuffSkillToUpdater. UpdateBuffValuePerTurn takes a value of
						// that name and scales each tick by (1 + it).
						incrSkillDamageIncreaseMulti = caster.GetCreatureGameData().buffDataLeader._skillDamageIncreaseMulti +
						                                caster.GetCreatureGameData().buffDataGuild._skillDamageIncreaseMulti +
						                                caster.GetCreatureGameData().buffData._skillDamageIncreaseMulti;
					}
					else if (GSingleton<StorageDungeon>.instance.IsHaveSaveData())
					{
						incrHealAmount *= 1f + savedSkillDamageIncreaseMulti;
					}

					incrHealAmount = GameHandler.skillFunc.SKILLDAMAGE_FORMULA_BuffDamageReduce(target, ref incrHealAmount);

					// A negative result becomes 1, while exactly 0 stays 0 because the test is <
					// 0.
					if (incrHealAmount < 0)
						incrHealAmount = 1;

					target.UnderAttackBySkill(skillId);
					// Shown with a 0.5 duration. The time is not returned; HP is lowered later by
					// the ordinary Debuff path.
					GameHandler.damage.ShowSkillDamage(skillId, target.transform.position, incrHealAmount, 0.5f);

					isSwapUseEffect = true;
					break;
				}

				// Needs a caster. Big bosses resist with a talk box, and other targets are bound
				// only on a successful roll.
				case SkillSecondaryType.Bind :
				{
					if (caster == null)
						break;
					
					if (target != null && target.IsBigBoss())
					{
						target.OpenAbilityTalkBox(Localization.Get("Resist"));
						break;
					}

					int probability = TableCreatureSkill.GetChainSkillActiveProb(skillId);
					if (!RANDOM.IsProbabilityOK_INT(probability, 100))
						break;

					target.Bind();

					isSwapUseEffect = true;
					break;
				}

				// Same rules as Bind: a caster is required, big bosses resist with a talk box, and
				// a roll must succeed.
				case SkillSecondaryType.Stun:
				{
					if (caster == null)
						break;
					
					if (target != null && target.IsBigBoss())
					{
						target.OpenAbilityTalkBox(Localization.Get("Resist"));
						break;
					}

					int probability = TableCreatureSkill.GetChainSkillActiveProb(skillId);
					if (!RANDOM.IsProbabilityOK_INT(probability, 100))
						break;

					target.Stun();

					isSwapUseEffect = true;
					break;
				}

				// Needs a caster. A big boss makes the case break without any talk box, and other
				// targets need a successful roll.
				case SkillSecondaryType.Disarmament:
				{
					if (caster == null)
						break;
					
					if (target != null && target.IsBigBoss())
						break;

					int probability = TableCreatureSkill.GetChainSkillActiveProb(skillId);
					if (!RANDOM.IsProbabilityOK_INT(probability, 100))
						break;

					target.Disarmament();

					isSwapUseEffect = true;
					break;
				}

				// The per-level and upgrade terms here are bare ratios, not multiplied by the base
				// stat as in AllStat. ReleaseBuffSkillValueForHP uses the same formula, so release
				// removes the same amounts. No roll or boss check is made.
				case SkillSecondaryType.MoveRestricrion:
				{
					incrAttack += TableCreatureSkill.GetResultByRatio(skillId, tempCGameData.baseAttack);
					incrAttack += (skillLevel - 1) * TableCreatureSkill.GetIncreaseRatio(skillId);
					incrAttack += skillUpgradeLevel * TableCreatureSkill.GetUpgradeRatio(skillId);
					
					incrDefence += TableCreatureSkill.GetResultByRatio(skillId, tempCGameData.baseDefense);
					incrDefence += (skillLevel - 1) * TableCreatureSkill.GetIncreaseRatio(skillId);
					incrDefence += skillUpgradeLevel * TableCreatureSkill.GetUpgradeRatio(skillId);
					
					incrHP += TableCreatureSkill.GetResultByRatio(skillId, tempCGameData.baseMaxHp);
					incrHP += (skillLevel - 1) * TableCreatureSkill.GetIncreaseRatio(skillId);
					incrHP += skillUpgradeLevel * TableCreatureSkill.GetUpgradeRatio(skillId);
					
					isSwapUseEffect = true;
					break;
				}

				// Big bosses resist with a talk box. On a successful roll the stat changes are
				// computed as in MoveRestricrion and the target gets the move penalty state.
				case SkillSecondaryType.MovePenalty:
				{
					if (target != null && target.IsBigBoss())
					{
						target.OpenAbilityTalkBox(Localization.Get("Resist"));
						break;
					}

					int probability = TableCreatureSkill.GetChainSkillActiveProb(skillId);
					if (!RANDOM.IsProbabilityOK_INT(probability, 100))
						break;

					incrAttack += TableCreatureSkill.GetResultByRatio(skillId, tempCGameData.baseAttack);
					incrAttack += (skillLevel - 1) * TableCreatureSkill.GetIncreaseRatio(skillId);
					incrAttack += skillUpgradeLevel * TableCreatureSkill.GetUpgradeRatio(skillId);
					
					incrDefence += TableCreatureSkill.GetResultByRatio(skillId, tempCGameData.baseDefense);
					incrDefence += (skillLevel - 1) * TableCreatureSkill.GetIncreaseRatio(skillId);
					incrDefence += skillUpgradeLevel * TableCreatureSkill.GetUpgradeRatio(skillId);
					
					incrHP += TableCreatureSkill.GetResultByRatio(skillId, tempCGameData.baseMaxHp);
					incrHP += (skillLevel - 1) * TableCreatureSkill.GetIncreaseRatio(skillId);
					incrHP += skillUpgradeLevel * TableCreatureSkill.GetUpgradeRatio(skillId);
					
					target.MovePenalty();

					isSwapUseEffect = true;
					break;
				}

				// Sets the combo multiplier and replaces incrActiveCombo with the table's active
				// combo, which the leader path stores in activeCombo.
				case SkillSecondaryType.DamageIncrease:
				{
					incrDamageComboReference = TableCreatureSkill.GetMulti(skillId);
					incrDamageComboReference += (skillLevel - 1) * TableCreatureSkill.GetIncreaseMulti(skillId);
					incrDamageComboReference += skillUpgradeLevel * TableCreatureSkill.GetUpgradeMulti(skillId);

					incrActiveCombo = TableCreatureSkill.GetActiveCombo(skillId);

					break;
				}

				// Uses separate variables that only the guild path reads. On the leader or
				// ordinary paths this type changes no combo values.
				case SkillSecondaryType.DamageIncreaseByGuild:
				{
					incrDamageComboReferenceByGuild = TableCreatureSkill.GetMulti(skillId);
					incrDamageComboReferenceByGuild += (skillLevel - 1) * TableCreatureSkill.GetIncreaseMulti(skillId);
					incrDamageComboReferenceByGuild += skillUpgradeLevel * TableCreatureSkill.GetUpgradeMulti(skillId);

					incrActiveComboGuild = TableCreatureSkill.GetActiveCombo(skillId);

					break;
				}

				// The damage reduction ratio is a plain sum of ratio, level and upgrade steps,
				// with no base stat.
				case SkillSecondaryType.DamageReduce:
				{
					incrDamageReduceRatio = TableCreatureSkill.GetRatio(skillId);
					incrDamageReduceRatio += (skillLevel - 1) * TableCreatureSkill.GetIncreaseRatio(skillId);
					incrDamageReduceRatio += skillUpgradeLevel * TableCreatureSkill.GetUpgradeRatio(skillId);

					break;
				}

				// Charges the target's skill at once. No pool value changes, but the skill is
				// still registered on the ordinary path.
				case SkillSecondaryType.SkillFullCharge:
				{
					target.GetCreatureskill().SkillChargingBySkill(skillId);
					break;
				}

				case SkillSecondaryType.EnergyChargeValue: goto case SkillSecondaryType.HealRatioAndEnergyChargeValueByTarget;
				case SkillSecondaryType.HealRatioAndEnergyChargeValueByTarget: goto case SkillSecondaryType.DamageMultiAndEnergyChargeValueByTarget;
				// Energy types return early and register nothing. A caster never charges itself. A
				// Buff gives the value, while a debuff is resisted by big bosses and otherwise
				// takes the value away. Example at level 2 with value 10 and step 5: 15 energy.
				case SkillSecondaryType.DamageMultiAndEnergyChargeValueByTarget :
				{
					if (caster != null &&
					    caster == target)
					{
						return null;
					}
					
					incrDamageComboReference = TableCreatureSkill.GetValue(skillId);
					incrDamageComboReference += (skillLevel - 1) * TableCreatureSkill.GetIncreaseValue(skillId);
					incrDamageComboReference += skillUpgradeLevel * TableCreatureSkill.GetUpgradeValue(skillId);
					
					if (secondaryType == SkillPrimaryType.Buff)
						target.GetCreatureskill().ChargingEnergyByValue(Mathf.FloorToInt(incrDamageComboReference));
					else
					{
						if (target != null && target.IsBigBoss())
						{
							target.OpenAbilityTalkBox(Localization.Get("Resist"));
							return null;
						}
						
						target.GetCreatureskill().ChargingEnergyByValue(-Mathf.FloorToInt(incrDamageComboReference));
					}

					return null;
				}

				// Raises the target's skillLevel directly. ReleaseBuffSkillValueForHP subtracts
				// the same table value and clamps at 1.
				case SkillSecondaryType.SkillPlusValue:
				{
					target.GetCreatureGameData().skillLevel += TableCreatureSkill.GetValue(skillId);
					break;
				}

				// Stores the current level in preReduceLvValue, then lowers the level and clamps
				// it at 1. Example: level 5 and value 7 store 5 and leave level 1; release puts
				// back 5.
				case SkillSecondaryType.ReduceLvValue:
				{
					target.GetCreatureGameData().preReduceLvValue = target.GetCreatureGameData().level;
					target.GetCreatureGameData().level -= TableCreatureSkill.GetValue(skillId);
					if (target.GetCreatureGameData().level < 1)
						target.GetCreatureGameData().level = 1;
					break;
				}

				// Writes the ratio to the shared GameHandler.data.challengeArenaScoreBonusRate
				// rather than to the target.
				case SkillSecondaryType.PlusScoreRatio:
				{
					GameHandler.data.challengeArenaScoreBonusRate = TableCreatureSkill.GetRatio(skillId);
					break;
				}

				// Flat attack value, shared by the plain, heal-combined and damage-combined attack
				// types.
				case SkillSecondaryType.AtkValue : goto case SkillSecondaryType.HealRatioAndAtkValueByTarget;
				case SkillSecondaryType.HealRatioAndAtkValueByTarget : goto case SkillSecondaryType.DamageMultiAndAtkValueByTarget;
				case SkillSecondaryType.DamageMultiAndAtkValueByTarget:
				{
					incrAttack += TableCreatureSkill.GetResultByValue(skillId);
					incrAttack += (skillLevel - 1) * TableCreatureSkill.GetIncreaseValue(skillId);
					incrAttack += skillUpgradeLevel * TableCreatureSkill.GetUpgradeValue(skillId);

					break;
				}

				// Heal interrupt goes only into the ordinary pool's _healInterruptRatio, on the
				// Debuff path. Later heals there are scaled by (1 - ratio).
				case SkillSecondaryType.HealInterruptRatio:
					goto case SkillSecondaryType.DamageMultiAndHealInterruptRatioByTarget;
				case SkillSecondaryType.DamageMultiAndHealInterruptRatioByTarget:
					goto case SkillSecondaryType.DamageValueAndHealInterruptRatioByTarget;
				case SkillSecondaryType.DamageValueAndHealInterruptRatioByTarget:
				{
					incrHealInterruptRatio = TableCreatureSkill.GetRatio(skillId);
					incrHealInterruptRatio += (skillLevel - 1) * TableCreatureSkill.GetIncreaseRatio(skillId);
					incrHealInterruptRatio += skillUpgradeLevel * TableCreatureSkill.GetUpgradeRatio(skillId);

					break;
				}

				// On a successful roll, debuffs are removed and null is returned with no pool
				// change. On a failed roll the case breaks, and the pool code still runs with zero
				// increments.
				case SkillSecondaryType.Cure : goto case SkillSecondaryType.HealRatioAndCureByTarget;
				case SkillSecondaryType.HealRatioAndCureByTarget :
				{
					int probability = TableCreatureSkill.GetChainSkillActiveProb(skillId);
					if (!RANDOM.IsProbabilityOK_INT(probability, 100))
						break;

					target.GetCreatureskill().RemoveDebuffByCure();

					return null;
				}

				// Removes the target's buffs with no roll and returns null at once.
				case SkillSecondaryType.Dispell : goto case SkillSecondaryType.DamageMultiAndDispellByTarget;
				case SkillSecondaryType.DamageMultiAndDispellByTarget : goto case SkillSecondaryType.DamageValueAndDispellByTarget;
				case SkillSecondaryType.DamageValueAndDispellByTarget :
				{
					target.GetCreatureskill().RemoveBuffByDispell();

					return null;
				}

				// Barrier amounts reach _hpBarrier and _gaugeBarrier only on the ordinary Buff
				// path, where they replace any earlier value instead of adding to it.
				case SkillSecondaryType.BarrierValue : goto case SkillSecondaryType.HealRatioAndBarrierValueByTarget;
				case SkillSecondaryType.HealRatioAndBarrierValueByTarget:
				{
					incrHPBarrier += TableCreatureSkill.GetValue(skillId) + ((skillLevel - 1) * TableCreatureSkill.GetIncreaseValue(skillId));
					incrHPBarrier += skillUpgradeLevel * TableCreatureSkill.GetUpgradeValue(skillId);

					break;
				}

				// Example: baseMaxHp 1000, ratio 0.1, level 2, increase 0.02, no upgrade gives 100
				// + 20 = 120 barrier, floored before it is added.
				case SkillSecondaryType.BarrierRatio:
				{
					float barrierAmount = tempCGameData.baseMaxHp * TableCreatureSkill.GetRatio(skillId);
					barrierAmount += tempCGameData.baseMaxHp * ((skillLevel - 1) * TableCreatureSkill.GetIncreaseRatio(skillId));
					barrierAmount += skillUpgradeLevel * TableCreatureSkill.GetUpgradeRatio(skillId);

					incrHPBarrier += Mathf.FloorToInt(barrierAmount);

					break;
				}

				// Only the table multiplier is used; level and upgrade have no effect. After the
				// switch, 1.3 becomes 0.3 before it reaches a pool.
				case SkillSecondaryType.SkillDamageIncreaseMulti :
				{
					incrSkillDamageMulti = TableCreatureSkill.GetMulti(skillId);
					break;
				}

				#region SkillSecondaryType.Group

				// Each combined type below simply runs both single formulas it names, with the
				// same level and upgrade terms as the single cases.
				case SkillSecondaryType.HpRatioAndAtkValue :
				{
					incrHP += TableCreatureSkill.GetResultByRatio(skillId, tempCGameData.baseMaxHp);
					incrHP += tempCGameData.baseMaxHp * ((skillLevel - 1) * TableCreatureSkill.GetIncreaseRatio(skillId));
					incrHP += skillUpgradeLevel * TableCreatureSkill.GetUpgradeRatio(skillId);
				
					incrAttack += TableCreatureSkill.GetResultByValue(skillId);
					incrAttack += (skillLevel - 1) * TableCreatureSkill.GetIncreaseValue(skillId);
					incrAttack += skillUpgradeLevel * TableCreatureSkill.GetUpgradeValue(skillId);
				
					break;
				}
				case SkillSecondaryType.HpRatioAndDefValue :
				{
					incrHP += TableCreatureSkill.GetResultByRatio(skillId, tempCGameData.baseMaxHp);
					incrHP += tempCGameData.baseMaxHp * ((skillLevel - 1) * TableCreatureSkill.GetIncreaseRatio(skillId));
					incrHP += skillUpgradeLevel * TableCreatureSkill.GetUpgradeRatio(skillId);
					
					incrDefence += TableCreatureSkill.GetResultByValue(skillId);
					incrDefence += (skillLevel - 1) * TableCreatureSkill.GetIncreaseValue(skillId);
					incrDefence += skillUpgradeLevel * TableCreatureSkill.GetUpgradeValue(skillId);
					
					break;
				}

				// The heal-over-time part of this pair is added to HP once here and ticked per
				// turn in UpdateBuffValuePerTurn.
				case SkillSecondaryType.HpRatioAndHotValue :
				{
					incrHP += TableCreatureSkill.GetResultByRatio(skillId, tempCGameData.baseMaxHp);
					incrHP += tempCGameData.baseMaxHp * ((skillLevel - 1) * TableCreatureSkill.GetIncreaseRatio(skillId));
					incrHP += skillUpgradeLevel * TableCreatureSkill.GetUpgradeRatio(skillId);
					
					incrHealAmount = TableCreatureSkill.GetResultByValue(skillId);
					incrHealAmount += (skillLevel - 1) * TableCreatureSkill.GetIncreaseValue(skillId);
					incrHealAmount += skillUpgradeLevel * TableCreatureSkill.GetUpgradeValue(skillId);
					
					break;
				}
				case SkillSecondaryType.CriticalRatioAndAtkValue :
				{
					incrCriticle = TableCreatureSkill.GetRatio(skillId);
					incrCriticle += (skillLevel - 1) * TableCreatureSkill.GetIncreaseRatio(skillId);
					incrCriticle += skillUpgradeLevel * TableCreatureSkill.GetUpgradeRatio(skillId);
					
					incrAttack = TableCreatureSkill.GetResultByValue(skillId);
					incrAttack += (skillLevel - 1) * TableCreatureSkill.GetIncreaseValue(skillId);
					incrAttack += skillUpgradeLevel * TableCreatureSkill.GetUpgradeValue(skillId);
					
					break;
				}
				case SkillSecondaryType.CriticalRatioAndCriticalDamageMulti :
				{
					incrCriticle = TableCreatureSkill.GetRatio(skillId);
					incrCriticle += (skillLevel - 1) * TableCreatureSkill.GetIncreaseRatio(skillId);
					incrCriticle += skillUpgradeLevel * TableCreatureSkill.GetUpgradeRatio(skillId);
					
					incrCriticalDamageMulti = TableCreatureSkill.GetMulti(skillId);
					incrCriticalDamageMulti += (skillLevel - 1) * TableCreatureSkill.GetIncreaseMulti(skillId);
					incrCriticalDamageMulti += skillUpgradeLevel * TableCreatureSkill.GetUpgradeMulti(skillId);
					
					break;
				}
				case SkillSecondaryType.AtkRatioAndDefValue :
				{
					incrAttack += TableCreatureSkill.GetResultByRatio(skillId, tempCGameData.baseAttack);
					incrAttack += tempCGameData.baseAttack * ((skillLevel - 1) * TableCreatureSkill.GetIncreaseRatio(skillId));
					incrAttack += skillUpgradeLevel * TableCreatureSkill.GetUpgradeRatio(skillId);
					
					incrDefence += TableCreatureSkill.GetResultByValue(skillId);
					incrDefence += (skillLevel - 1) * TableCreatureSkill.GetIncreaseValue(skillId);
					incrDefence += skillUpgradeLevel * TableCreatureSkill.GetUpgradeValue(skillId);
					
					break;
				}
				case SkillSecondaryType.DamageReduceAndAtkValue :
				{
					incrDamageReduceRatio = TableCreatureSkill.GetRatio(skillId);
					incrDamageReduceRatio += (skillLevel - 1) * TableCreatureSkill.GetIncreaseRatio(skillId);
					incrDamageReduceRatio += skillUpgradeLevel * TableCreatureSkill.GetUpgradeRatio(skillId);
					
					incrAttack += TableCreatureSkill.GetResultByValue(skillId);
					incrAttack += (skillLevel - 1) * TableCreatureSkill.GetIncreaseValue(skillId);
					incrAttack += skillUpgradeLevel * TableCreatureSkill.GetUpgradeValue(skillId);
					
					break;
				}
				case SkillSecondaryType.DamageReduceAndDefValue :
				{
					incrDamageReduceRatio = TableCreatureSkill.GetRatio(skillId);
					incrDamageReduceRatio += (skillLevel - 1) * TableCreatureSkill.GetIncreaseRatio(skillId);
					incrDamageReduceRatio += skillUpgradeLevel * TableCreatureSkill.GetUpgradeRatio(skillId);
					
					incrDefence += TableCreatureSkill.GetResultByValue(skillId);
					incrDefence += (skillLevel - 1) * TableCreatureSkill.GetIncreaseValue(skillId);
					incrDefence += skillUpgradeLevel * TableCreatureSkill.GetUpgradeValue(skillId);
					
					break;
				}
				case SkillSecondaryType.DamageReduceAndHotValue :
				{
					incrDamageReduceRatio = TableCreatureSkill.GetRatio(skillId);
					incrDamageReduceRatio += (skillLevel - 1) * TableCreatureSkill.GetIncreaseRatio(skillId);
					incrDamageReduceRatio += skillUpgradeLevel * TableCreatureSkill.GetUpgradeRatio(skillId);
					
					incrHealAmount = TableCreatureSkill.GetResultByValue(skillId);
					incrHealAmount += (skillLevel - 1) * TableCreatureSkill.GetIncreaseValue(skillId);
					incrHealAmount += skillUpgradeLevel * TableCreatureSkill.GetUpgradeValue(skillId);
					
					break;
				}
				
				// Like DamageIncrease plus a flat attack value; the table's active combo is stored
				// too.
				case SkillSecondaryType.DamageIncreaseAndAtkValue :
				{
					incrDamageComboReference = TableCreatureSkill.GetMulti(skillId);
					incrDamageComboReference += (skillLevel - 1) * TableCreatureSkill.GetIncreaseMulti(skillId);
					incrDamageComboReference += skillUpgradeLevel * TableCreatureSkill.GetUpgradeMulti(skillId);
					
					incrAttack += TableCreatureSkill.GetResultByValue(skillId);
					incrAttack += (skillLevel - 1) * TableCreatureSkill.GetIncreaseValue(skillId);
					incrAttack += skillUpgradeLevel * TableCreatureSkill.GetUpgradeValue(skillId);

					incrActiveCombo = TableCreatureSkill.GetActiveCombo(skillId);

					break;
				}
				case SkillSecondaryType.DamageIncreaseAndDefValue :
				{
					incrDamageComboReference = TableCreatureSkill.GetMulti(skillId);
					incrDamageComboReference += (skillLevel - 1) * TableCreatureSkill.GetIncreaseMulti(skillId);
					incrDamageComboReference += skillUpgradeLevel * TableCreatureSkill.GetUpgradeMulti(skillId);
					
					incrDefence += TableCreatureSkill.GetResultByValue(skillId);
					incrDefence += (skillLevel - 1) * TableCreatureSkill.GetIncreaseValue(skillId);
					incrDefence += skillUpgradeLevel * TableCreatureSkill.GetUpgradeValue(skillId);

					incrActiveCombo = TableCreatureSkill.GetActiveCombo(skillId);

					break;
				}
				case SkillSecondaryType.DamageIncreaseAndHotValue :
				{
					incrDamageComboReference = TableCreatureSkill.GetMulti(skillId);
					incrDamageComboReference += (skillLevel - 1) * TableCreatureSkill.GetIncreaseMulti(skillId);
					incrDamageComboReference += skillUpgradeLevel * TableCreatureSkill.GetUpgradeMulti(skillId);

					incrHealAmount = TableCreatureSkill.GetResultByValue(skillId);
					incrHealAmount += (skillLevel - 1) * TableCreatureSkill.GetIncreaseValue(skillId);
					incrHealAmount += skillUpgradeLevel * TableCreatureSkill.GetUpgradeValue(skillId);

					incrActiveCombo = TableCreatureSkill.GetActiveCombo(skillId);

					break;
				}

				#endregion SkillSecondaryType.Group
			}

			// Multipliers above 1 keep only their excess: 1.5 becomes 0.5 before it is added. A
			// value of 1 or below is kept as it is, so a table value of 0.8 adds 0.8.
			if (incrSkillDamageMulti > 1) incrSkillDamageMulti--;
			if (incrDamageComboReference > 1) incrDamageComboReference--;
			if (incrDamageComboReferenceByGuild > 1) incrDamageComboReferenceByGuild--;
			if (incrCriticalDamageMulti > 1) incrCriticalDamageMulti--;
			
			// Leader buffs go into buffDataLeader. Only the Buff primary type changes anything
			// here; a leader debuff reaches the final null return untouched.
			if (TableCreatureSkill.GetActivePoint(skillId) == ActiveType.Leader)
			{
				if (secondaryType == SkillPrimaryType.Buff)
				{
					tempCGameData.buffDataLeader._attack					+= Mathf.FloorToInt(incrAttack);
					tempCGameData.buffDataLeader._criticalChanceRatio		+= incrCriticle;
					tempCGameData.buffDataLeader._defense					+= Mathf.FloorToInt(incrDefence);
					tempCGameData.buffDataLeader._addMaxHp					+= Mathf.FloorToInt(incrHP);
					tempCGameData.buffDataLeader._damageIncreaseCombo		+= incrDamageComboReference;
					tempCGameData.buffDataLeader._damageReduceRatio			+= incrDamageReduceRatio;
					tempCGameData.buffDataLeader._skillDamageIncreaseMulti	+= incrSkillDamageMulti;
					tempCGameData.buffDataLeader._resultCriticalDamageMulti	+= incrCriticalDamageMulti;

					// In a reconnected PvP game only the gauge maximum is refreshed, and current
					// HP is not raised.
					if (GameHandler.data.isPvPReconnectGame)
					{
						target.UpdateHPGaugeMaxHP();
					}
					else
					{
						// A leader skill applied on revive likewise refreshes only the maximum.
						// Otherwise current HP rises by the one-time heal plus the added max HP.
						if (target.isTryUseLeaderSkillByRevive)
							target.UpdateHPGaugeMaxHP();
						else
						{
							// The new HP is computed before the maximum is refreshed and set after
							// it. Example: HP 800 with incrHP 120.6 and no heal becomes 920.
							int incrHP2 = target.GetCreatureHp();

							incrHP2 += Mathf.FloorToInt(incrHealAmount);
							incrHP2 += Mathf.FloorToInt(incrHP);

							target.UpdateHPGaugeMaxHP();
							target.SetCreatureHP(incrHP2);
							target.SyncHPGauge();
						}
					}

					// activeCombo is overwritten, not added to. For types that set no combo, this
					// writes back the value read at the start.
					target.GetCreatureskill().activeCombo					= incrActiveCombo;
				}
			}
			else if (activeType == ActiveType.GuildBuff)
			{
				if (secondaryType == SkillPrimaryType.Buff)
				{
					// When the caster has this guild ability skill equipped, every guild increment
					// and the one-time HP gain are doubled. Release checks
					// IsEquipGuildAbilitySkill on the target instead, so the doubled amounts are
					// removed only when the target reports the skill as equipped.
					bool isEquipEffectLevelUpGuildAbilitySkill = false;

					if (caster != null)
						isEquipEffectLevelUpGuildAbilitySkill = caster.GetCreatureskill().IsEquipGuildAbilitySkill(skillId);

					if (isEquipEffectLevelUpGuildAbilitySkill)
					{
						// Flooring happens after doubling. Example: an attack increment of 10.6
						// adds 21 when doubled, and 10 when not.
						tempCGameData.buffDataGuild._attack					+= Mathf.FloorToInt(incrAttack * 2);
						tempCGameData.buffDataGuild._criticalChanceRatio	+= incrCriticle * 2;
						tempCGameData.buffDataGuild._defense				+= Mathf.FloorToInt(incrDefence * 2);
						tempCGameData.buffDataGuild._addMaxHp				+= Mathf.FloorToInt(incrHP * 2);
						tempCGameData.buffDataGuild._damageIncreaseCombo	+= incrDamageComboReferenceByGuild * 2;
						tempCGameData.buffDataGuild._damageReduceRatio		+= incrDamageReduceRatio * 2;
						tempCGameData.buffDataGuild._skillDamageIncreaseMulti	+= incrSkillDamageMulti * 2;
						tempCGameData.buffDataGuild._resultCriticalDamageMulti	+= incrCriticalDamageMulti * 2;
					}
					else
					{
						tempCGameData.buffDataGuild._attack					+= Mathf.FloorToInt(incrAttack);
						tempCGameData.buffDataGuild._criticalChanceRatio	+= incrCriticle;
						tempCGameData.buffDataGuild._defense				+= Mathf.FloorToInt(incrDefence);
						tempCGameData.buffDataGuild._addMaxHp				+= Mathf.FloorToInt(incrHP);
						tempCGameData.buffDataGuild._damageIncreaseCombo	+= incrDamageComboReferenceByGuild;
						tempCGameData.buffDataGuild._damageReduceRatio		+= incrDamageReduceRatio;
						tempCGameData.buffDataGuild._skillDamageIncreaseMulti	+= incrSkillDamageMulti;
						tempCGameData.buffDataGuild._resultCriticalDamageMulti	+= incrCriticalDamageMulti;
					}

					// Same reconnect and revive rules as the leader path, with the HP gain doubled
					// when the skill is equipped.
					if (GameHandler.data.isPvPReconnectGame)
					{
						target.UpdateHPGaugeMaxHP();
					}
					else
					{
						if (target.isTryUseLeaderSkillByRevive)
							target.UpdateHPGaugeMaxHP();
						else
						{
							int incrHP2 = target.GetCreatureHp();

							if (isEquipEffectLevelUpGuildAbilitySkill)
							{
								incrHP2 += Mathf.FloorToInt(incrHealAmount * 2);
								incrHP2 += Mathf.FloorToInt(incrHP * 2);
							}
							else
							{
								incrHP2 += Mathf.FloorToInt(incrHealAmount);
								incrHP2 += Mathf.FloorToInt(incrHP);
							}

							target.UpdateHPGaugeMaxHP();
							target.SetCreatureHP(incrHP2);
							target.SyncHPGauge();
						}
					}

					// Set from incrActiveComboGuild, which only DamageIncreaseByGuild fills. Any
					// other guild type writes 0.
					target.GetCreatureskill().activeComboByGuildAbility	= incrActiveComboGuild;
				}
			}
			else
			{
				// Ordinary buffs and debuffs change the pool only when IsApplyableBuffSkill
				// accepts the skill. The skill is registered with AddBuffSkillToUpdater either
				// way, and its BuffSkill is returned.
				if (secondaryType == SkillPrimaryType.Buff)
				{
					if (target.GetCreatureskill().IsApplyableBuffSkill(skillId))
					{
						tempCGameData.buffData._attack					+= Mathf.FloorToInt(incrAttack);
						tempCGameData.buffData._criticalChanceRatio		+= incrCriticle;
						tempCGameData.buffData._defense					+= Mathf.FloorToInt(incrDefence);
						tempCGameData.buffData._addMaxHp				+= Mathf.FloorToInt(incrHP);
						tempCGameData.buffData._damageIncreaseCombo		+= incrDamageComboReference;
						tempCGameData.buffData._damageReduceRatio		+= incrDamageReduceRatio;
						// Both barrier fields are assigned, replacing any earlier barrier. The
						// gauge copy is cleared separately by ReleaseBuffSkillValueForHPGauge.
						tempCGameData.buffData._hpBarrier				= incrHPBarrier;
						tempCGameData.buffData._gaugeBarrier			= incrHPBarrier;	// HP Barrier와 값을 맞춘다.
						tempCGameData.buffData._skillDamageIncreaseMulti	+= incrSkillDamageMulti;
						tempCGameData.buffData._resultCriticalDamageMulti	+= incrCriticalDamageMulti;

						// incrHPBarrier is reused as the HP gain: the one-time heal cut by the
						// heal interrupt ratio, plus the max HP increase. Example: heal 100,
						// interrupt 0.3 and incrHP 50 give 70 + 50 = 120.
						incrHPBarrier = Mathf.FloorToInt(incrHealAmount * (1f - tempCGameData.buffData._healInterruptRatio));
						incrHPBarrier += Mathf.FloorToInt(incrHP);

						// HP is compared before and after, so the healing display shows only what
						// was actually gained, for example when the rise is capped.
						int oldHp = target.GetCreatureHp();
						target.UpdateHPGaugeMaxHP();
						target.IncreaseHPBySkill(incrHPBarrier);
						target.SyncHPGauge();

						int curHp = target.GetCreatureHp();

						if (curHp > oldHp)
						{
							GameHandler.direction.ProduceHealing(target, curHp - oldHp);
						}
					}
				}
				else if (secondaryType == SkillPrimaryType.Debuff)
				{
					// Debuffs subtract from the ordinary pool. Only _skillDamageIncreaseMulti is
					// clamped at 0, and the heal interrupt ratio is added rather than subtracted.
					if (target.GetCreatureskill().IsApplyableBuffSkill(skillId))
					{
						tempCGameData.buffData._attack					-= Mathf.FloorToInt(incrAttack);
						tempCGameData.buffData._criticalChanceRatio		-= incrCriticle;
						tempCGameData.buffData._defense					-= Mathf.FloorToInt(incrDefence);
						tempCGameData.buffData._addMaxHp				-= Mathf.FloorToInt(incrHP);
						tempCGameData.buffData._damageIncreaseCombo		-= incrDamageComboReference;
						tempCGameData.buffData._damageReduceRatio		-= incrDamageReduceRatio;
						tempCGameData.buffData._skillDamageIncreaseMulti	-= incrSkillDamageMulti;

						if (tempCGameData.buffData._skillDamageIncreaseMulti < 0)
							tempCGameData.buffData._skillDamageIncreaseMulti = 0;

						tempCGameData.buffData._healInterruptRatio		+= incrHealInterruptRatio;

						// The HP loss is the damage-over-time amount plus the max HP decrease,
						// with no heal interrupt applied. Example: 30 damage and 20 max HP lost
						// remove 50 HP.
						incrHPBarrier = Mathf.FloorToInt(incrHealAmount);
						incrHPBarrier += Mathf.FloorToInt(incrHP);

						target.UpdateHPGaugeMaxHP();
						target.DecreaseHPBySkill(incrHPBarrier);
						target.SyncHPGauge();
					}
				}

				// Only the ordinary path registers the skill with the updater and returns its
				// BuffSkill. The damage-over-time multiplier and the swap-effect flag travel with
				// it.
				return target.GetCreatureskill().AddBuffSkillToUpdater(skillId, skillLevel, skillUpgradeLevel, incrSkillDamageIncreaseMulti, isSwapUseEffect);
			}
			
			return null;
		}

		// 스킬 효과가 끝난 Target 에 대한 Buff 값을 제거 시킨다.
		public void ReleaseBuffSkillValueForHP(CreatureActivatior target, int skillId, int skillLevel = 1, int skillUpgradeLevel = 0)
		{
			// The counterpart of AddBuffSkillValue. It recomputes the same increments from the
			// table, then subtracts them from the matching pool for Buff or adds them back for
			// Debuff, and ends with SynHPToMaxHP. Callers must pass the same skillLevel and
			// skillUpgradeLevel used when applying, or the pools drift.
			float decrAttack			= 0.0f;
			float decrCriticle			= 0.0f;
			float decrDefence			= 0.0f;
			float decrHP				= 0.0f;

			float decrDamageComboReference	= 0.0f;
			float decrHealInterruptRatio	= 0.0f;
			float decrDamageReduceRatio		= 0.0f;

			float decrSkillDamageIncreaseMulti	= 0.0f;
			float decrCriticalDamageMulti		= 0.0f;

			int decrActiveCombo			= 0;

			// decrHPBarrier is never set to anything but 0 in this method.
			int decrHPBarrier			= 0;

			CreatureGameData tempCGameData = target.GetCreatureGameData();

			// decrActiveCombo starts from the current activeCombo, so types that do not touch the
			// combo write it back unchanged in the leader path.
			if (target != null)
				decrActiveCombo = target.GetCreatureskill().activeCombo;

			ActiveType	 activeType = TableCreatureSkill.GetActivePoint(skillId);
			SkillPrimaryType	secondaryType	= TableCreatureSkill.GetPrimaryType(skillId);

			// Each case repeats the formula of the matching case in AddBuffSkillValue, so a
			// formula change must be made in both switches.
			switch (TableCreatureSkill.GetSecondaryType(skillId))
			{
				case SkillSecondaryType.AllStat:
				{
					decrAttack += TableCreatureSkill.GetResultByRatio(skillId, tempCGameData.baseAttack);
					decrAttack += tempCGameData.baseAttack * ((skillLevel - 1) * TableCreatureSkill.GetIncreaseRatio(skillId));
					decrAttack += skillUpgradeLevel * TableCreatureSkill.GetUpgradeRatio(skillId);

					decrDefence += TableCreatureSkill.GetResultByRatio(skillId, tempCGameData.baseDefense);
					decrDefence += tempCGameData.baseDefense * ((skillLevel - 1) * TableCreatureSkill.GetIncreaseRatio(skillId));
					decrDefence += skillUpgradeLevel * TableCreatureSkill.GetUpgradeRatio(skillId);

					decrHP += TableCreatureSkill.GetResultByRatio(skillId, tempCGameData.baseMaxHp);
					decrHP += tempCGameData.baseMaxHp * ((skillLevel - 1) * TableCreatureSkill.GetIncreaseRatio(skillId));
					decrHP += skillUpgradeLevel * TableCreatureSkill.GetUpgradeRatio(skillId);

					break;
				}

				case SkillSecondaryType.AtkRatio:
				{
					decrAttack += TableCreatureSkill.GetResultByRatio(skillId, tempCGameData.baseAttack);
					decrAttack += tempCGameData.baseAttack * ((skillLevel - 1) * TableCreatureSkill.GetIncreaseRatio(skillId));
					decrAttack += skillUpgradeLevel * TableCreatureSkill.GetUpgradeRatio(skillId);

					break;
				}
				
				case SkillSecondaryType.CriticalRatio:
				{
					decrCriticle = TableCreatureSkill.GetRatio(skillId);
					decrCriticle += (skillLevel - 1) * TableCreatureSkill.GetIncreaseRatio(skillId);
					decrCriticle += skillUpgradeLevel * TableCreatureSkill.GetUpgradeRatio(skillId);

					break;
				}

				case SkillSecondaryType.CriticalDamageMulti:
				{
					decrCriticalDamageMulti = TableCreatureSkill.GetMulti(skillId);
					decrCriticalDamageMulti += (skillLevel - 1) * TableCreatureSkill.GetIncreaseMulti(skillId);
					decrCriticalDamageMulti += skillUpgradeLevel * TableCreatureSkill.GetUpgradeMulti(skillId);

					break;
				}
				
				case SkillSecondaryType.DefValue : goto case SkillSecondaryType.HealRatioAndDefValueByTarget;
				case SkillSecondaryType.HealRatioAndDefValueByTarget : goto case SkillSecondaryType.DamageMultiAndDefValueByTarget;
				case SkillSecondaryType.DamageMultiAndDefValueByTarget :
				{
					decrDefence += TableCreatureSkill.GetResultByValue(skillId);
					decrDefence += (skillLevel - 1) * TableCreatureSkill.GetIncreaseValue(skillId);
					decrDefence += skillUpgradeLevel * TableCreatureSkill.GetUpgradeValue(skillId);

					break;
				}

				case SkillSecondaryType.DefRatio:
				{
					decrDefence += TableCreatureSkill.GetResultByRatio(skillId, tempCGameData.baseDefense);
					decrDefence += tempCGameData.baseDefense * ((skillLevel - 1) * TableCreatureSkill.GetIncreaseRatio(skillId));
					decrDefence += skillUpgradeLevel * TableCreatureSkill.GetUpgradeRatio(skillId);

					break;
				}

				case SkillSecondaryType.HpRatio:
				{
					decrHP += TableCreatureSkill.GetResultByRatio(skillId, tempCGameData.baseMaxHp);
					decrHP += tempCGameData.baseMaxHp * ((skillLevel - 1) * TableCreatureSkill.GetIncreaseRatio(skillId));
					decrHP += skillUpgradeLevel * TableCreatureSkill.GetUpgradeRatio(skillId);

					break;
				}

				case SkillSecondaryType.HpValue:
				{
					decrHP += TableCreatureSkill.GetResultByValue(skillId);
					decrHP += (skillLevel - 1) * TableCreatureSkill.GetIncreaseValue(skillId);
					decrHP += skillUpgradeLevel * TableCreatureSkill.GetUpgradeValue(skillId);

					break;
				}
				
				// The crowd-control types release the target's state and change no pool values.
				case SkillSecondaryType.Bind : goto case SkillSecondaryType.Stun;
				case SkillSecondaryType.Disarmament : goto case SkillSecondaryType.Stun;
				case SkillSecondaryType.Stun:
					if (target != null)
						target.ReleaseSituation();
					break;

				// Guild and ordinary damage increase share this release. decrActiveCombo is 0, so
				// the combo counter is cleared.
				case SkillSecondaryType.DamageIncreaseByGuild : goto case SkillSecondaryType.DamageIncrease;
				case SkillSecondaryType.DamageIncrease:
				{
					decrDamageComboReference = TableCreatureSkill.GetMulti(skillId);
					decrDamageComboReference += (skillLevel - 1) * TableCreatureSkill.GetIncreaseMulti(skillId);
					decrDamageComboReference += skillUpgradeLevel * TableCreatureSkill.GetUpgradeMulti(skillId);

					decrActiveCombo = 0;

					break;
				}

				case SkillSecondaryType.DamageReduce:
				{
					decrDamageReduceRatio = TableCreatureSkill.GetRatio(skillId);
					decrDamageReduceRatio += (skillLevel - 1) * TableCreatureSkill.GetIncreaseRatio(skillId);
					decrDamageReduceRatio += skillUpgradeLevel * TableCreatureSkill.GetUpgradeRatio(skillId);

					break;
				}

				// Lowers skillLevel by the table value and clamps it at 1.
				case SkillSecondaryType.SkillPlusValue:
				{
					target.GetCreatureGameData().skillLevel -= TableCreatureSkill.GetValue(skillId);
					if (target.GetCreatureGameData().skillLevel < 1)
						target.GetCreatureGameData().skillLevel = 1;
					break;
				}
				
				case SkillSecondaryType.ReduceLvValue:
				{
					// The saved level is restored only when one was stored (above 0), and it is
					// then reset to 0 so a second release does nothing.
					if (target.GetCreatureGameData().preReduceLvValue > 0)
					{
						target.GetCreatureGameData().level = target.GetCreatureGameData().preReduceLvValue;
						target.GetCreatureGameData().preReduceLvValue = 0;
					}
					break;
				}

				case SkillSecondaryType.PlusScoreRatio:
				{
					GameHandler.data.challengeArenaScoreBonusRate = TableCreatureSkill.GetRatio(skillId);
					break;
				}
				
				// Same bare-ratio per-level terms as on apply, so the same amounts are taken back.
				case SkillSecondaryType.MoveRestricrion:
				{
					decrAttack += TableCreatureSkill.GetResultByRatio(skillId, tempCGameData.baseAttack);
					decrAttack += (skillLevel - 1) * TableCreatureSkill.GetIncreaseRatio(skillId);
					decrAttack += skillUpgradeLevel * TableCreatureSkill.GetUpgradeRatio(skillId);
					
					decrDefence += TableCreatureSkill.GetResultByRatio(skillId, tempCGameData.baseDefense);
					decrDefence += (skillLevel - 1) * TableCreatureSkill.GetIncreaseRatio(skillId);
					decrDefence += skillUpgradeLevel * TableCreatureSkill.GetUpgradeRatio(skillId);
					
					decrHP += TableCreatureSkill.GetResultByRatio(skillId, tempCGameData.baseMaxHp);
					decrHP += (skillLevel - 1) * TableCreatureSkill.GetIncreaseRatio(skillId);
					decrHP += skillUpgradeLevel * TableCreatureSkill.GetUpgradeRatio(skillId);

					break;
				}

				// Takes the stats back and releases the move penalty state.
				case SkillSecondaryType.MovePenalty:
				{
					decrAttack += TableCreatureSkill.GetResultByRatio(skillId, tempCGameData.baseAttack);
					decrAttack += (skillLevel - 1) * TableCreatureSkill.GetIncreaseRatio(skillId);
					decrAttack += skillUpgradeLevel * TableCreatureSkill.GetUpgradeRatio(skillId);
					
					decrDefence += TableCreatureSkill.GetResultByRatio(skillId, tempCGameData.baseDefense);
					decrDefence += (skillLevel - 1) * TableCreatureSkill.GetIncreaseRatio(skillId);
					decrDefence += skillUpgradeLevel * TableCreatureSkill.GetUpgradeRatio(skillId);
					
					decrHP += TableCreatureSkill.GetResultByRatio(skillId, tempCGameData.baseMaxHp);
					decrHP += (skillLevel - 1) * TableCreatureSkill.GetIncreaseRatio(skillId);
					decrHP += skillUpgradeLevel * TableCreatureSkill.GetUpgradeRatio(skillId);
					
					if (target != null)
						target.ReleaseSituation();
					break;
				}

				case SkillSecondaryType.EnergyChargeValue : goto case SkillSecondaryType.HealRatioAndEnergyChargeValueByTarget;
				case SkillSecondaryType.HealRatioAndEnergyChargeValueByTarget : goto case SkillSecondaryType.DamageMultiAndEnergyChargeValueByTarget;
				// These cases compute nothing to take back. Energy changes are one-time, and the
				// heal-over-time, damage-over-time and cure amounts only ever changed HP.
				case SkillSecondaryType.DamageMultiAndEnergyChargeValueByTarget:
				{
					break;
				}

				case SkillSecondaryType.AtkValue : goto case SkillSecondaryType.HealRatioAndAtkValueByTarget;
				case SkillSecondaryType.HealRatioAndAtkValueByTarget : goto case SkillSecondaryType.DamageMultiAndAtkValueByTarget;
				case SkillSecondaryType.DamageMultiAndAtkValueByTarget:
				{
					decrAttack += TableCreatureSkill.GetResultByValue(skillId);
					decrAttack += (skillLevel - 1) * TableCreatureSkill.GetIncreaseValue(skillId);
					decrAttack += skillUpgradeLevel * TableCreatureSkill.GetUpgradeValue(skillId);
					
					break;
				}

				case SkillSecondaryType.HotValue : goto case SkillSecondaryType.HealRatioAndHotValueByTarget;
				case SkillSecondaryType.HealRatioAndHotValueByTarget:
				{
					break;
				}

				case SkillSecondaryType.DotValue: goto case SkillSecondaryType.DamageMultiAndDotValueByTarget;
				case SkillSecondaryType.DamageMultiAndDotValueByTarget :
				{
					break;
				}

				case SkillSecondaryType.HealInterruptRatio : goto case SkillSecondaryType.DamageMultiAndHealInterruptRatioByTarget;
				case SkillSecondaryType.DamageMultiAndHealInterruptRatioByTarget : goto case SkillSecondaryType.DamageValueAndHealInterruptRatioByTarget;
				case SkillSecondaryType.DamageValueAndHealInterruptRatioByTarget:
				{
					decrHealInterruptRatio = TableCreatureSkill.GetRatio(skillId);
					decrHealInterruptRatio += (skillLevel - 1) * TableCreatureSkill.GetIncreaseRatio(skillId);
					decrHealInterruptRatio += skillUpgradeLevel * TableCreatureSkill.GetUpgradeRatio(skillId);

					break;
				}

				case SkillSecondaryType.Cure : goto case SkillSecondaryType.HealRatioAndCureByTarget;
				case SkillSecondaryType.HealRatioAndCureByTarget :
				{
					break;
				}

				// Dispell on release removes buffs again. DamageValueAndDispellByTarget has no
				// case here.
				case SkillSecondaryType.Dispell : goto case SkillSecondaryType.DamageMultiAndDispellByTarget;
				case SkillSecondaryType.DamageMultiAndDispellByTarget :
				{
					target.GetCreatureskill().RemoveBuffByDispell();
					break;
				}

				// The barrier types leave decrHPBarrier at 0. For every Buff release on the leader
				// or ordinary pool, _hpBarrier is set to that 0.
				case SkillSecondaryType.BarrierValue : goto case SkillSecondaryType.BarrierRatio;
				case SkillSecondaryType.BarrierRatio : goto case SkillSecondaryType.HealRatioAndBarrierValueByTarget;
				case SkillSecondaryType.HealRatioAndBarrierValueByTarget:
				{
					decrHPBarrier = 0;
					break;
				}

				// Only the table multiplier, matching the apply side.
				case SkillSecondaryType.SkillDamageIncreaseMulti :
				{
					decrSkillDamageIncreaseMulti = TableCreatureSkill.GetMulti(skillId);
					break;
				}

				#region SkillSecondaryType.Group

				case SkillSecondaryType.HpRatioAndAtkValue :
				{
					decrHP += TableCreatureSkill.GetResultByRatio(skillId, tempCGameData.baseMaxHp);
					decrHP += tempCGameData.baseMaxHp * ((skillLevel - 1) * TableCreatureSkill.GetIncreaseRatio(skillId));
					decrHP += skillUpgradeLevel * TableCreatureSkill.GetUpgradeRatio(skillId);
					
					decrAttack += TableCreatureSkill.GetResultByValue(skillId);
					decrAttack += (skillLevel - 1) * TableCreatureSkill.GetIncreaseValue(skillId);
					decrAttack += skillUpgradeLevel * TableCreatureSkill.GetUpgradeValue(skillId);
					
					break;
				}
				case SkillSecondaryType.HpRatioAndDefValue :
				{
					decrHP += TableCreatureSkill.GetResultByRatio(skillId, tempCGameData.baseMaxHp);
					decrHP += tempCGameData.baseMaxHp * ((skillLevel - 1) * TableCreatureSkill.GetIncreaseRatio(skillId));
					decrHP += skillUpgradeLevel * TableCreatureSkill.GetUpgradeRatio(skillId);
					
					decrDefence += TableCreatureSkill.GetResultByValue(skillId);
					decrDefence += (skillLevel - 1) * TableCreatureSkill.GetIncreaseValue(skillId);
					decrDefence += skillUpgradeLevel * TableCreatureSkill.GetUpgradeValue(skillId);
					
					break;
				}

				case SkillSecondaryType.HpRatioAndHotValue :
				{
					decrHP += TableCreatureSkill.GetResultByRatio(skillId, tempCGameData.baseMaxHp);
					decrHP += tempCGameData.baseMaxHp * ((skillLevel - 1) * TableCreatureSkill.GetIncreaseRatio(skillId));
					decrHP += skillUpgradeLevel * TableCreatureSkill.GetUpgradeRatio(skillId);

					break;
				}
				case SkillSecondaryType.CriticalRatioAndAtkValue :
				{
					decrCriticle = TableCreatureSkill.GetRatio(skillId);
					decrCriticle += (skillLevel - 1) * TableCreatureSkill.GetIncreaseRatio(skillId);
					decrCriticle += skillUpgradeLevel * TableCreatureSkill.GetUpgradeRatio(skillId);
					
					decrAttack += TableCreatureSkill.GetResultByValue(skillId);
					decrAttack += (skillLevel - 1) * TableCreatureSkill.GetIncreaseValue(skillId);
					decrAttack += skillUpgradeLevel * TableCreatureSkill.GetUpgradeValue(skillId);
					
					break;
				}
				case SkillSecondaryType.CriticalRatioAndCriticalDamageMulti :
				{
					decrCriticle = TableCreatureSkill.GetRatio(skillId);
					decrCriticle += (skillLevel - 1) * TableCreatureSkill.GetIncreaseRatio(skillId);
					decrCriticle += skillUpgradeLevel * TableCreatureSkill.GetUpgradeRatio(skillId);
					
					decrCriticalDamageMulti = TableCreatureSkill.GetMulti(skillId);
					decrCriticalDamageMulti += (skillLevel - 1) * TableCreatureSkill.GetIncreaseMulti(skillId);
					decrCriticalDamageMulti += skillUpgradeLevel * TableCreatureSkill.GetUpgradeMulti(skillId);

					break;
				}
				case SkillSecondaryType.AtkRatioAndDefValue :
				{
					decrAttack += TableCreatureSkill.GetResultByRatio(skillId, tempCGameData.baseAttack);
					decrAttack += tempCGameData.baseAttack * ((skillLevel - 1) * TableCreatureSkill.GetIncreaseRatio(skillId));
					decrAttack += skillUpgradeLevel * TableCreatureSkill.GetUpgradeRatio(skillId);
					
					decrDefence += TableCreatureSkill.GetResultByValue(skillId);
					decrDefence += (skillLevel - 1) * TableCreatureSkill.GetIncreaseValue(skillId);
					decrDefence += skillUpgradeLevel * TableCreatureSkill.GetUpgradeValue(skillId);
					
					break;
				}
				case SkillSecondaryType.DamageReduceAndAtkValue :
				{
					decrDamageReduceRatio = TableCreatureSkill.GetRatio(skillId);
					decrDamageReduceRatio += (skillLevel - 1) * TableCreatureSkill.GetIncreaseRatio(skillId);
					decrDamageReduceRatio += skillUpgradeLevel * TableCreatureSkill.GetUpgradeRatio(skillId);
					
					decrAttack += TableCreatureSkill.GetResultByValue(skillId);
					decrAttack += (skillLevel - 1) * TableCreatureSkill.GetIncreaseValue(skillId);
					decrAttack += skillUpgradeLevel * TableCreatureSkill.GetUpgradeValue(skillId);
					
					break;
				}
				case SkillSecondaryType.DamageReduceAndDefValue :
				{
					decrDamageReduceRatio = TableCreatureSkill.GetRatio(skillId);
					decrDamageReduceRatio += (skillLevel - 1) * TableCreatureSkill.GetIncreaseRatio(skillId);
					decrDamageReduceRatio += skillUpgradeLevel * TableCreatureSkill.GetUpgradeRatio(skillId);
					
					decrDefence += TableCreatureSkill.GetResultByValue(skillId);
					decrDefence += (skillLevel - 1) * TableCreatureSkill.GetIncreaseValue(skillId);
					decrDefence += skillUpgradeLevel * TableCreatureSkill.GetUpgradeValue(skillId);
					
					break;
				}
				case SkillSecondaryType.DamageReduceAndHotValue :
				{
					decrDamageReduceRatio = TableCreatureSkill.GetRatio(skillId);
					decrDamageReduceRatio += (skillLevel - 1) * TableCreatureSkill.GetIncreaseRatio(skillId);
					decrDamageReduceRatio += skillUpgradeLevel * TableCreatureSkill.GetUpgradeRatio(skillId);
					
					break;
				}
				
				case SkillSecondaryType.DamageIncreaseAndAtkValue :
				{
					decrDamageComboReference = TableCreatureSkill.GetMulti(skillId);
					decrDamageComboReference += (skillLevel - 1) * TableCreatureSkill.GetIncreaseMulti(skillId);
					decrDamageComboReference += skillUpgradeLevel * TableCreatureSkill.GetUpgradeMulti(skillId);
					
					decrAttack += TableCreatureSkill.GetResultByValue(skillId);
					decrAttack += (skillLevel - 1) * TableCreatureSkill.GetIncreaseValue(skillId);
					decrAttack += skillUpgradeLevel * TableCreatureSkill.GetUpgradeValue(skillId);

					decrActiveCombo = 0;

					break;
				}
				case SkillSecondaryType.DamageIncreaseAndDefValue :
				{
					decrDamageComboReference = TableCreatureSkill.GetMulti(skillId);
					decrDamageComboReference += (skillLevel - 1) * TableCreatureSkill.GetIncreaseMulti(skillId);
					decrDamageComboReference += skillUpgradeLevel * TableCreatureSkill.GetUpgradeMulti(skillId);
					
					decrDefence += TableCreatureSkill.GetResultByValue(skillId);
					decrDefence += (skillLevel - 1) * TableCreatureSkill.GetIncreaseValue(skillId);
					decrDefence += skillUpgradeLevel * TableCreatureSkill.GetUpgradeValue(skillId);

					decrActiveCombo = 0;

					break;
				}
				// On release this type sets the combo counter to the table's active combo.
				case SkillSecondaryType.DamageIncreaseAndHotValue :
				{
					decrDamageComboReference = TableCreatureSkill.GetMulti(skillId);
					decrDamageComboReference += (skillLevel - 1) * TableCreatureSkill.GetIncreaseMulti(skillId);
					decrDamageComboReference += skillUpgradeLevel * TableCreatureSkill.GetUpgradeMulti(skillId);

					decrActiveCombo = TableCreatureSkill.GetActiveCombo(skillId);

					break;
				}

				#endregion SkillSecondaryType.Group
			}

			// The same excess-over-1 reduction as in AddBuffSkillValue, so the amount removed
			// matches the amount added.
			if (decrDamageComboReference > 1) decrDamageComboReference--;
			if (decrCriticalDamageMulti > 1) decrCriticalDamageMulti--;
			if (decrSkillDamageIncreaseMulti > 1) decrSkillDamageIncreaseMulti--;

			// After subtracting, _damageReduceRatio and _skillDamageIncreaseMulti are clamped at 0
			// and _resultCriticalDamageMulti at 1. Attack, defense, critical chance, max HP and
			// combo are not clamped.
			if (secondaryType == SkillPrimaryType.Buff)
			{
				if (activeType == ActiveType.Leader)
				{
					tempCGameData.buffDataLeader._attack					-= Mathf.FloorToInt(decrAttack);
					tempCGameData.buffDataLeader._criticalChanceRatio		-= decrCriticle;
					tempCGameData.buffDataLeader._defense					-= Mathf.FloorToInt(decrDefence);
					tempCGameData.buffDataLeader._addMaxHp					-= Mathf.FloorToInt(decrHP);
					tempCGameData.buffDataLeader._damageIncreaseCombo		-= decrDamageComboReference;

					tempCGameData.buffDataLeader._damageReduceRatio			-= decrDamageReduceRatio;
					if (tempCGameData.buffDataLeader._damageReduceRatio < 0)
						tempCGameData.buffDataLeader._damageReduceRatio = 0;
					tempCGameData.buffDataLeader._hpBarrier					= decrHPBarrier;
					tempCGameData.buffDataLeader._skillDamageIncreaseMulti	-= decrSkillDamageIncreaseMulti;
					if (tempCGameData.buffDataLeader._skillDamageIncreaseMulti < 0)
						tempCGameData.buffDataLeader._skillDamageIncreaseMulti = 0;
					tempCGameData.buffDataLeader._resultCriticalDamageMulti	-= decrCriticalDamageMulti;
					if (tempCGameData.buffDataLeader._resultCriticalDamageMulti < 1)
						tempCGameData.buffDataLeader._resultCriticalDamageMulti = 1;

					// Written back from decrActiveCombo, which is the current value unless a
					// damage-increase case changed it.
					target.GetCreatureskill().activeCombo				= decrActiveCombo;
				}
				else if (activeType == ActiveType.GuildBuff)
				{
					// The doubling check uses the target's equipment here, where the apply side
					// used the caster's.
					bool isEquipEffectLevelUpGuildAbilitySkill = false;

					if (target != null)
						isEquipEffectLevelUpGuildAbilitySkill = target.GetCreatureskill().IsEquipGuildAbilitySkill(skillId);

					if (isEquipEffectLevelUpGuildAbilitySkill)
					{
						tempCGameData.buffDataGuild._attack					-= Mathf.FloorToInt(decrAttack * 2);
						tempCGameData.buffDataGuild._criticalChanceRatio	-= decrCriticle * 2;
						tempCGameData.buffDataGuild._defense				-= Mathf.FloorToInt(decrDefence * 2);
						tempCGameData.buffDataGuild._addMaxHp				-= Mathf.FloorToInt(decrHP * 2);
						tempCGameData.buffDataGuild._damageIncreaseCombo	-= decrDamageComboReference * 2;

						tempCGameData.buffDataGuild._damageReduceRatio		-= decrDamageReduceRatio * 2;
						if (tempCGameData.buffDataGuild._damageReduceRatio < 0)
							tempCGameData.buffDataGuild._damageReduceRatio = 0;
						tempCGameData.buffDataGuild._skillDamageIncreaseMulti	-= decrSkillDamageIncreaseMulti * 2;
						if (tempCGameData.buffDataGuild._skillDamageIncreaseMulti < 0)
							tempCGameData.buffDataGuild._skillDamageIncreaseMulti = 0;
						tempCGameData.buffDataGuild._resultCriticalDamageMulti	-= decrCriticalDamageMulti * 2;
						if (tempCGameData.buffDataGuild._resultCriticalDamageMulti < 1)
							tempCGameData.buffDataGuild._resultCriticalDamageMulti = 1;
					}
					else
					{
						tempCGameData.buffDataGuild._attack					-= Mathf.FloorToInt(decrAttack);
						tempCGameData.buffDataGuild._criticalChanceRatio	-= decrCriticle;
						tempCGameData.buffDataGuild._defense				-= Mathf.FloorToInt(decrDefence);
						tempCGameData.buffDataGuild._addMaxHp				-= Mathf.FloorToInt(decrHP);
						tempCGameData.buffDataGuild._damageIncreaseCombo	-= decrDamageComboReference;

						tempCGameData.buffDataGuild._damageReduceRatio		-= decrDamageReduceRatio;
						if (tempCGameData.buffDataGuild._damageReduceRatio < 0)
							tempCGameData.buffDataGuild._damageReduceRatio = 0;
						tempCGameData.buffDataGuild._skillDamageIncreaseMulti	-= decrSkillDamageIncreaseMulti;
						if (tempCGameData.buffDataGuild._skillDamageIncreaseMulti < 0)
							tempCGameData.buffDataGuild._skillDamageIncreaseMulti = 0;
						tempCGameData.buffDataGuild._resultCriticalDamageMulti	-= decrCriticalDamageMulti;
						if (tempCGameData.buffDataGuild._resultCriticalDamageMulti < 1)
							tempCGameData.buffDataGuild._resultCriticalDamageMulti = 1;
					}

					target.GetCreatureskill().activeComboByGuildAbility	= decrActiveCombo;
				}
				else
				{
					// The ordinary pool loses the same stats it gained. Its barrier is set to
					// decrHPBarrier.
					tempCGameData.buffData._attack					-= Mathf.FloorToInt(decrAttack);
					tempCGameData.buffData._criticalChanceRatio		-= decrCriticle;
					tempCGameData.buffData._defense					-= Mathf.FloorToInt(decrDefence);
					tempCGameData.buffData._addMaxHp				-= Mathf.FloorToInt(decrHP);
					tempCGameData.buffData._damageIncreaseCombo		-= decrDamageComboReference;

					tempCGameData.buffData._damageReduceRatio		-= decrDamageReduceRatio;
					if (tempCGameData.buffData._damageReduceRatio < 0)
						tempCGameData.buffData._damageReduceRatio = 0;
					tempCGameData.buffData._hpBarrier				= decrHPBarrier;
					tempCGameData.buffData._skillDamageIncreaseMulti	-= decrSkillDamageIncreaseMulti;
					if (tempCGameData.buffData._skillDamageIncreaseMulti < 0)
						tempCGameData.buffData._skillDamageIncreaseMulti = 0;
					tempCGameData.buffData._resultCriticalDamageMulti	-= decrCriticalDamageMulti;
					if (tempCGameData.buffData._resultCriticalDamageMulti < 1)
						tempCGameData.buffData._resultCriticalDamageMulti = 1;
				}
			}
			else if (secondaryType == SkillPrimaryType.Debuff)
			{
				// Debuff release adds the values back and lowers the heal interrupt ratio, with no
				// clamps and no barrier write.
				tempCGameData.buffData._attack					+= Mathf.FloorToInt(decrAttack);
				tempCGameData.buffData._criticalChanceRatio		+= decrCriticle;
				tempCGameData.buffData._defense					+= Mathf.FloorToInt(decrDefence);
				tempCGameData.buffData._addMaxHp				+= Mathf.FloorToInt(decrHP);
				tempCGameData.buffData._damageIncreaseCombo		+= decrDamageComboReference;

				tempCGameData.buffData._damageReduceRatio		+= decrDamageReduceRatio;
				tempCGameData.buffData._healInterruptRatio		-= decrHealInterruptRatio;
			}
			// Called for every skill type, after all pool changes.
			target.SynHPToMaxHP();
		}

		// 스킬 효과가 끝난 Target 에 대한 Buff 값을 제거 시킨다.
		public void ReleaseBuffSkillValueForHPGauge(CreatureActivatior target, int skillId)
		{
			// Only barrier-type Buff skills change anything here: the gauge barrier in the pool
			// chosen by activation point is zeroed. UpdateHPGaugeMaxHP runs for every skill.
			SkillPrimaryType secondaryType	= TableCreatureSkill.GetPrimaryType(skillId);
			if (secondaryType == SkillPrimaryType.Buff)
			{
				switch (TableCreatureSkill.GetSecondaryType(skillId))
				{
					case SkillSecondaryType.BarrierValue : goto case SkillSecondaryType.BarrierRatio;
					case SkillSecondaryType.BarrierRatio : goto case SkillSecondaryType.HealRatioAndBarrierValueByTarget;
					case SkillSecondaryType.HealRatioAndBarrierValueByTarget:
					{
						if (TableCreatureSkill.GetActivePoint(skillId) == ActiveType.Leader)
							target.GetCreatureGameData().buffDataLeader._gaugeBarrier	= 0;
						else if (TableCreatureSkill.GetActivePoint(skillId) == ActiveType.GuildBuff)
							target.GetCreatureGameData().buffDataGuild._gaugeBarrier	= 0;
						else
							target.GetCreatureGameData().buffData._gaugeBarrier	= 0;
						break;
					}

					// This combined barrier type has its own case with the same body, and it is
					// cleared here only.
					case SkillSecondaryType.BarrierRatioAndDefValueByTarget:
					{
						if (TableCreatureSkill.GetActivePoint(skillId) == ActiveType.Leader)
							target.GetCreatureGameData().buffDataLeader._gaugeBarrier	= 0;
						else if (TableCreatureSkill.GetActivePoint(skillId) == ActiveType.GuildBuff)
							target.GetCreatureGameData().buffDataGuild._gaugeBarrier	= 0;
						else
							target.GetCreatureGameData().buffData._gaugeBarrier	= 0;
						break;
					}
				}
			}

			target.UpdateHPGaugeMaxHP();
		}

		// 스킬 효과가 끝난 Target 에 대한 Buff 값을 제거 시킨다.
		public void ReleaseBuffSkillValueForDuration(CreatureActivatior target, int skillId, int skillLevel = 1, int skillUpgradeLevel = 0)
		{
			// Pools are released first and the gauge barrier second, so the gauge refresh at the
			// end runs after the stat changes.
			ReleaseBuffSkillValueForHP(target, skillId, skillLevel, skillUpgradeLevel);
			ReleaseBuffSkillValueForHPGauge(target, skillId);
		}

		public bool UpdateBuffValuePerTurn(CreatureActivatior target, int skillId, int skillidDuel, 
											int skillLevel = 1, int skillUpgradeLevel = 0, float savedSkillDamageIncreaseMulti = 0)
		{
			// One tick of a heal- or damage-over-time effect. It returns true when the skill is
			// one of those types and the tick went through; a failed damage roll returns false. A
			// positive skillidDuel replaces skillId for the hit reaction and for choosing heal or
			// damage.
			CreatureGameData tCGameData = target.GetCreatureGameData();

			bool isSkillHotDot = false;

			// Despite its name, this holds the tick's HP amount, heal or damage.
			float incrHealInterruptRatio = 0f;

			switch (TableCreatureSkill.GetSecondaryType(skillId))
			{
				case SkillSecondaryType.HotValue : goto case SkillSecondaryType.HpRatioAndHotValue;
				case SkillSecondaryType.DamageReduceAndHotValue : goto case SkillSecondaryType.HpRatioAndHotValue;
				case SkillSecondaryType.DamageIncreaseAndHotValue : goto case SkillSecondaryType.HpRatioAndHotValue;
				// Example: value 30, level 3, step 5, upgrade 1 at 2 gives 30 + 10 + 2 = 42 per
				// tick. A guild buff the target has equipped doubles it to 84.
				case SkillSecondaryType.HpRatioAndHotValue :
				{
					incrHealInterruptRatio += TableCreatureSkill.GetResultByValue(skillId);
					incrHealInterruptRatio += (skillLevel - 1) * TableCreatureSkill.GetIncreaseValue(skillId);
					incrHealInterruptRatio += skillUpgradeLevel * TableCreatureSkill.GetUpgradeValue(skillId);


					if (TableCreatureSkill.GetActivePoint(skillId) == ActiveType.GuildBuff)
					{
						if (target.GetCreatureskill().IsEquipGuildAbilitySkill(skillId))
							incrHealInterruptRatio = incrHealInterruptRatio * 2;
					}

					isSkillHotDot = true;
					break;
				}

				case SkillSecondaryType.HotRatio : goto case SkillSecondaryType.HealRatioAndHotValueByTarget;
				// Ratio heal-over-time based on baseMaxHp, doubled under the same guild rule.
				case SkillSecondaryType.HealRatioAndHotValueByTarget :
				{
					incrHealInterruptRatio += TableCreatureSkill.GetResultHealRatio(skillId, tCGameData.baseMaxHp);
					incrHealInterruptRatio += tCGameData.baseMaxHp * ((skillLevel - 1) * TableCreatureSkill.GetIncreaseRatio(skillId));
					incrHealInterruptRatio += skillUpgradeLevel * TableCreatureSkill.GetUpgradeRatio(skillId);

					if (TableCreatureSkill.GetActivePoint(skillId) == ActiveType.GuildBuff)
					{
						if (target.GetCreatureskill().IsEquipGuildAbilitySkill(skillId))
							incrHealInterruptRatio = incrHealInterruptRatio * 2;
					}

					isSkillHotDot = true;
					break;
				}

				case SkillSecondaryType.DotValue : goto case SkillSecondaryType.DamageMultiAndDotValueByTarget;
				// Each tick rolls again. Example: value 50, defense 10, elemental rate 1.5 and a
				// saved multiplier of 0.2 give (50 - 10) * 1.5 * 1.2 = 72 before the target's
				// damage reduction.
				case SkillSecondaryType.DamageMultiAndDotValueByTarget :
				{
					int probability = TableCreatureSkill.GetChainSkillActiveProb(skillId);
					if (!RANDOM.IsProbabilityOK_INT(probability, 100))
						break;

					incrHealInterruptRatio = TableCreatureSkill.GetResultByValue(skillId);
					incrHealInterruptRatio += (skillLevel - 1) * TableCreatureSkill.GetIncreaseValue(skillId);
					incrHealInterruptRatio += skillUpgradeLevel * TableCreatureSkill.GetUpgradeValue(skillId);
					incrHealInterruptRatio -= target.GetCreatureGameData().defense;
					incrHealInterruptRatio *= CreatureDamageBase.GetElementalRate(TableCreatureSkill.GetElemental(skillId), target.GetCreatureGameData().elemental);
					incrHealInterruptRatio *= (1 + savedSkillDamageIncreaseMulti);
					incrHealInterruptRatio = GameHandler.skillFunc.SKILLDAMAGE_FORMULA_BuffDamageReduce(target, ref incrHealInterruptRatio);

					// A negative result becomes 1, and exactly 0 stays 0.
					if (incrHealInterruptRatio < 0) incrHealInterruptRatio = 1;

					// With a duel skill id, the hit reaction plays for that skill instead.
					if (skillidDuel > 0)
					{
						target.UnderAttackBySkill(skillidDuel);
					}
					else
					{
						target.UnderAttackBySkill(skillId);
					}

					GameHandler.damage.ShowSkillDamage(skillId, target.transform.position, incrHealInterruptRatio, 0.5f);
					isSkillHotDot = true;
					break;
				}
			}

			if (isSkillHotDot)
			{
				// The heal-or-damage direction comes from the primary type, so a heal-over-time
				// type with a Debuff primary type would lower HP.
				SkillPrimaryType secondaryType = TableCreatureSkill.GetPrimaryType(skillId);

				if (skillidDuel > 0)
					secondaryType = TableCreatureSkill.GetPrimaryType(skillidDuel);

				int targetCreatureHp				= 0;

				if (secondaryType == SkillPrimaryType.Buff)
				{
					// Heal ticks are cut by the ordinary pool's heal interrupt ratio. Example: 42
					// with 0.25 heals 31, and the heal effect plays.
					targetCreatureHp	= Mathf.FloorToInt(incrHealInterruptRatio * (1f - tCGameData.buffData._healInterruptRatio));

					target.IncreaseHPBySkill(targetCreatureHp);
					target.SyncHPGauge();
					GameHandler.direction.ProduceHealing(target, targetCreatureHp);

					GameHandler.direction.ShowCreatureEffect("eff_skill_heal_01", target, EffectType.HealAbility);
				}
				else if (secondaryType == SkillPrimaryType.Debuff)
				{
					// Damage ticks are floored and subtracted with no further reduction.
					targetCreatureHp = Mathf.FloorToInt(incrHealInterruptRatio);
					target.DecreaseHPBySkill(targetCreatureHp);
					target.SyncHPGauge();
				}
			}

			return isSkillHotDot;
		}

		// 연쇄 스킬 성공시 회복량을 계산합니다.
		public void GetRecoveryDamageMultiAndRecovery(CreatureActivatior caster, List<CreatureActivatior> targets, 
			List<int> tileIds, int skillId, int skillLevel, int skillUpgradeLevel)
		{
			// Sums the HP the caster would recover from every tile in tileIds whose linked
			// creature is in targets. It uses the DamageMulti damage times a capped ratio. The
			// total goes to _recoverHp, and no HP changes here.
			if (caster == null)
				return;

			Tile ti = null;
			float savedSkillDamage = 0;
			int skillDamage = 0;
			// Reset only after the null-caster return, so a null caster leaves the previous total
			// in place.
			_recoverHp = 0;

			// Each matching tile-and-creature pair adds its share. A creature linked to two listed
			// tiles, or listed twice in targets, is counted each time.
			for (int i = 0; i < tileIds.Count; ++i)
			{
				ti = GameHandler.data.GetTileInfo(tileIds[i]);

				for (int j = 0; j < targets.Count; ++j)
				{
					// Tiles with no linked creature add nothing.
					if (ti._linkedCreature == null)
						continue;
					
					if (ti._linkedCreature == targets[j])
					{
						// Same damage pipeline as in DamageMultiAndRecovery, computed fresh for
						// this target.
						savedSkillDamage = GameHandler.skillFunc.SKILLDAMAGE_FORMULA_DamageMulti(skillId, skillLevel, skillUpgradeLevel, caster, targets[j], false);
						savedSkillDamage = GameHandler.skillFunc.SKILLDAMAGE_FORMULA_BuffSkillIncreaseMulti(caster, ref savedSkillDamage);
						savedSkillDamage = GameHandler.skillFunc.SKILLDAMAGE_FORMULA_BuffDamageReduce(targets[j], ref savedSkillDamage);
						
						savedSkillDamage = GameHandler.abilityhandler.UseAbility(caster, targets[j], AbilityType.IncreaseDamageByRace, savedSkillDamage);
						savedSkillDamage = GameHandler.abilityhandler.UseAbility(caster, targets[j], AbilityType.IncreaseDamageByElemental, savedSkillDamage);
						savedSkillDamage = GameHandler.abilityhandler.UseAbility(caster, targets[j], AbilityType.ReduceByRace, savedSkillDamage);
						savedSkillDamage = GameHandler.abilityhandler.UseAbility(caster, targets[j], AbilityType.ReduceByElemental, savedSkillDamage);

						skillDamage = Mathf.FloorToInt(savedSkillDamage);
						if (skillDamage <= 0)
							skillDamage = 1;

						// Unlike the recovery inside ApplyActiveSkillTarget, this ratio includes
						// the upgrade term and is capped.
						float ratio = TableCreatureSkill.GetRatio(skillId);
						ratio += (skillLevel - 1) * TableCreatureSkill.GetIncreaseRatio(skillId);
						ratio += skillUpgradeLevel * TableCreatureSkill.GetUpgradeRatio(skillId);

						// Capped at 1, so a target never returns more than its damage. Example:
						// 0.8 + 2 * 0.1 + 1 * 0.1 = 1.1 becomes 1.
						if (ratio > 1f)
							ratio = 1f;

						// Recovery uses the unrounded damage, and each share is floored before it
						// is added. Example: 101.9 at 0.5 adds 50.
						float recoveryHealth = savedSkillDamage * ratio;
						_recoverHp += Mathf.FloorToInt(recoveryHealth);
					}
				}
			}
		}

		#endregion ## Private 함수 - Method ##
	}
}
