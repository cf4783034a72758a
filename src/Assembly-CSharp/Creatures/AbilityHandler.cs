/*
 * Resolves creature abilities during a battle. UseAbility applies an ability type's numeric
 * effect: damage multipliers and reductions, heals, revive, stat buffs and shields. It returns a
 * value that callers fold into their own damage or heal math. ProduceAbility and its coroutine
 * then play the matching effect, floating number and talk box, and several UseAbility branches
 * call ProduceAbility themselves after changing HP. ReleaseAbility reverses Fighter buffs,
 * UpdateAbility runs the current team's per-turn heal-over-time, and CheckEvasion and
 * IsHavePierceTarget answer yes/no questions for the attack code. State is shared through
 * GameHandler.data (tiles, team lists, revived tile ids) and through each creature's game data and
 * buffData.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;


namespace Creatures
{
	/// <summary>
	/// A MonoBehaviour so it can run presentation coroutines with StartCoroutine; the code itself
	/// reaches its instance through GameHandler.abilityhandler, including a recursive UseAbility
	/// call.
	/// </summary>
	public class AbilityHandler : MonoBehaviour
	{
		/// <summary>
		/// Result depends on type: for most types 0 means the ability did not apply and 1 is
		/// neutral. Damage and reduction types return a rescaled inputValue, heal types return the
		/// heal amount, and DamageValue returns a flat bonus. For example, IncreaseDamageByRace
		/// with inputValue 100 and a multiplier of 1.2 returns 120.
		/// </summary>
		public float UseAbility(CreatureActivatior attacker, CreatureActivatior target, AbilityType type, float inputValue = 0)
		{
			// Each creature's ability set is read only when that creature exists; every branch
			// that dereferences one of these first checks its owner for null.
			Ability attackerAbility = null;
			Ability targetAbility = null;

			if(attacker != null)
			{
				attackerAbility = attacker.GetCreatureGameData().creaturedata.ability;
			}

			if(target != null)
			{
				targetAbility = target.GetCreatureGameData().creaturedata.ability;
			}

			// Kept as 1 for Pierce, for Evasion with a living attacker, for Fighter and for any
			// type with no case below.
			float returnValue = 1.0f;

			switch(type)
			{
				case AbilityType.Pierce:
					break;
				// No dice roll here (CheckEvasion does that); this only reports 0 when the
				// attacker is missing or already at 0 HP.
				case AbilityType.Evasion:
				{
					if(attacker == null || attacker.GetCreatureHp() == 0)
					{
						returnValue = 0;
					}
				}
				break;
				case AbilityType.Revive:
				{
					// Revive only fires for a creature whose HP is exactly 0; any living creature
					// gets 0 back and nothing changes.
					if(attacker == null || attacker.GetCreatureHp() != 0)
					{
						returnValue = 0;
					}
					else
					{
						// A big boss is registered on all four entries of its tileIndexArray,
						// while a normal creature takes only the first entry.
						if(attacker.IsBigBoss())
						{
							for(int i = 0; i < 4; ++i)
							{
								GameHandler.data.SetTileInfo(attacker.GetCreatureGameData().tileIndexArray[i], TileAttr.BigBoss, attacker);
							}
						}
						else
						{
							GameHandler.data.SetTileInfo(attacker.GetCreatureGameData().tileIndexArray[0], TileAttr.Creature, attacker);
						}

						gameObject.SetActive(true);
						attacker.GetJumpTransform().gameObject.SetActive(true);
						attacker.GetCreatureAlphaControl().gameObject.SetActive(true);

						attacker.situation = Situation.None;
						attacker.SetActiveHPGauge(true);

						// Revived HP is a share of maxHP, e.g. maxHP 1000 with an ability value of
						// 0.3 gives 300, floored and added through IncreaseHP.
						float hpMaxHp = 0.0f;
						hpMaxHp = attacker.GetCreatureGameData().maxHP * attackerAbility.GetAbilityValue(type, RaceType.None, ElementalType.None);
						attacker.IncreaseHP(Mathf.FloorToInt(hpMaxHp));
						attacker.SyncHPGauge();

						//	어빌리티 1회용 이기 때문에 끄도록함
						attackerAbility.SetEnableAbility(attacker, AbilityType.Revive, false);
						attacker.GetAbilityIcon().SetAbilityIconState(AbilityType.Revive, false);

						// The flag is raised only around the leader and guild ability skill calls,
						// so those skills can tell they were triggered by a revive; it is cleared
						// right after.
						attacker.isTryUseLeaderSkillByRevive = true;
						attacker.GetCreatureskill().UseLeaderSkill();
						attacker.GetCreatureskill().UseGuildAbilitySkill();
						attacker.isTryUseLeaderSkillByRevive = false;

						// Fighter is re-enabled and then applied through the Fighter case of this
						// same method, which adds its attack, defense, critical and max HP buffs
						// and raises current HP.
						attackerAbility.SetEnableAbility(attacker, AbilityType.Fighter, true);
						GameHandler.abilityhandler.UseAbility(attacker, target, AbilityType.Fighter);

						attacker.GetCreatureskill().SetPortraitState(false);

						// The revived creature's first tile is appended to
						// GameHandler.data.reviveCreatureTileIds.
						GameHandler.data.reviveCreatureTileIds.Add(attacker.GetCreatureGameData().tileIndexArray[0]);

						// Starts the revive presentation, whose coroutine sets dieState to
						// EndRevive only after the revive process time has passed.
						ProduceAbility(attacker, target, type, 0);
					}
				}
				break;
				// Counter needs both creatures, a target that IsCountAttackableTarget accepts, and
				// a real attack direction.
				case AbilityType.Counter:
				{
					if(attacker == null || target == null)
					{
						returnValue = 0;
					}
					else
					{
						if(attacker.IsCountAttackableTarget(target) == false)
						{
							returnValue = 0;
						}
						else
						{
							AttackDir dir = AttackDir.Start;

							if(null != target)
							{
								dir = TileHandler.GetAttackDirection(attacker, target);

								if(dir == AttackDir.Start)
								{
									returnValue = 0;
									// This break leaves the switch with returnValue 0, so no
									// counter damage is composed and no energy is charged.
									break;
								}
							}

							attacker.ComposeCounterDamage(target, dir);
							// A successful counter charges one unit of energy to the countering
							// creature and one to the creature being hit.
							attacker.GetCreatureskill().ChargingEnergyByAttack(1);
							target.GetCreatureskill().ChargingEnergyByUnderAttack(1);
						}
					}
				}
				break;
				// Scales an incoming heal by the ability value, then cuts it by the heal interrupt
				// ratio and floors it at 0. For example, inputValue 200 × 1.5 = 300, and an
				// interrupt of 0.2 gives 240.
				case AbilityType.RecoveryIncrease:
				{
					if(attacker == null)
					{
						returnValue = 0;
					}
					else
					{
						TableAbilityData tableAbilityData = attackerAbility.GetOverlappedAbilityData(type, attacker.GetCreatureGameData().creaturedata.race);

						if(tableAbilityData == null)
						{
							returnValue = 0;
						}
						else
						{
							float realHealValue = 0.0f;
							float applyHealValue = 0.0f;
							float curHp = 0.0f;
							realHealValue = inputValue * attackerAbility.GetAbilityValue(type, RaceType.None, ElementalType.None);
							realHealValue = realHealValue * (1.0f - attacker.GetCreatureGameData().buffData._healInterruptRatio);

							if(0.0f > realHealValue)
							{
								realHealValue = 0.0f;
							}

							// With HP 900 and maxHP 1000, the 240 heal would give 1140, so HP is
							// capped at 1000; the method still returns and displays 240, not the
							// 100 actually gained.
							curHp = attacker.GetCreatureHp() + realHealValue;

							if(attacker.GetCreatureGameData().maxHP < curHp)
							{
								curHp = attacker.GetCreatureGameData().maxHP;
								applyHealValue = curHp - attacker.GetCreatureHp();
							}
							else
							{
								applyHealValue = realHealValue;
							}

							attacker.SetCreatureHP(Mathf.FloorToInt(curHp));
							attacker.SyncHPGauge();

							// The defense bonus multiplies the unclamped heal by the ability value
							// a second time (240 × 1.5 = 360). UpdateAbility resets
							// recoverIncreaseDefense to 0 for living creatures of the current
							// team.
							int recoveryIncreaseDefenseValue = Mathf.FloorToInt(realHealValue * attackerAbility.GetAbilityValue(type, RaceType.None, ElementalType.None));
							attacker.GetCreatureGameData().recoverIncreaseDefense += recoveryIncreaseDefenseValue;

							ProduceAbility(attacker, target, type, Mathf.FloorToInt(realHealValue));
							returnValue = realHealValue;
						}
					}
				}
				break;
				// HotValue heals a flat amount from the ability value; HP is set here but the
				// gauge is synced later in ProduceAbilityCoroutine after the damage-font delay.
				case AbilityType.HotValue:
				{
					if(attacker == null)
					{
						returnValue = 0;
					}
					else
					{
						TableAbilityData tableAbilityData = attackerAbility.GetOverlappedAbilityData(type, attacker.GetCreatureGameData().creaturedata.race);

						if(tableAbilityData == null)
						{
							returnValue = 0;
						}
						else
						{
							float realHealValue = attackerAbility.GetAbilityValue(AbilityType.HotValue, RaceType.None, ElementalType.None);
							realHealValue = realHealValue * (1.0f - attacker.GetCreatureGameData().buffData._healInterruptRatio);

							if(0.0f > realHealValue)
							{
								realHealValue = 0.0f;
							}
							
							float curHp = attacker.GetCreatureHp() + realHealValue;

							if(attacker.GetCreatureGameData().maxHP < curHp)
							{
								curHp = attacker.GetCreatureGameData().maxHP;
							}

							attacker.SetCreatureHP(Mathf.FloorToInt(curHp));

							ProduceAbility(attacker, target, type, Mathf.FloorToInt(realHealValue));
							returnValue = realHealValue;
						}
					}
				}
				break;
				// HotRatio heals maxHP × baseRatio, e.g. 1000 × 0.05 = 50 before the interrupt
				// ratio; like HotValue it leaves the gauge sync to the coroutine.
				case AbilityType.HotRatio:
				{
					if(attacker == null)
					{
						returnValue = 0;
					}
					else
					{
						TableAbilityData tableAbilityData = attackerAbility.GetOverlappedAbilityData(type, attacker.GetCreatureGameData().creaturedata.race);

						if(tableAbilityData == null)
						{
							returnValue = 0;
						}
						else
						{
							float realHealValue = attacker.GetCreatureGameData().maxHP * tableAbilityData.baseRatio;
							realHealValue = realHealValue * (1.0f - attacker.GetCreatureGameData().buffData._healInterruptRatio);

							if(0.0f > realHealValue)
							{
								realHealValue = 0.0f;
							}
							
							float curHp = attacker.GetCreatureHp() + realHealValue;

							if(attacker.GetCreatureGameData().maxHP < curHp)
							{
								curHp = attacker.GetCreatureGameData().maxHP;
							}

							attacker.SetCreatureHP(Mathf.FloorToInt(curHp));

							ProduceAbility(attacker, target, type, Mathf.FloorToInt(realHealValue));
							returnValue = realHealValue;
						}
					}
				}
				break;
				// The multiplier is looked up by the target's race; a value of 0 or less is
				// treated as no bonus and inputValue passes through unchanged.
				case AbilityType.IncreaseDamageByRace:
				{
					if(attacker == null || target == null)
					{
						returnValue = 0;
					}
					else
					{
						float damage = attackerAbility.GetAbilityValue(type, target.GetCreatureGameData().creaturedata.race, ElementalType.None);

						if(damage > 0)
						{
							returnValue = inputValue * damage;
						}
						else
						{
							returnValue = inputValue;
						}
					}
				}
				break;
				// Same pattern as the race bonus, keyed on the target's elemental type instead.
				case AbilityType.IncreaseDamageByElemental:
				{
					if(attacker == null || target == null)
					{
						returnValue = 0;
					}
					else
					{
						float damage = attackerAbility.GetAbilityValue(type, RaceType.None, target.GetCreatureGameData().creaturedata.elemental);

						if(damage > 0)
						{
							returnValue = inputValue * damage;
						}
						else
						{
							returnValue = inputValue;
						}
					}
				}
				break;
				// Reduction comes from the target's abilities keyed on the attacker's race: 100 -
				// 100 × 0.25 = 75. A value of 0 leaves the damage unchanged.
				case AbilityType.ReduceByRace:
				{
					if(attacker == null || target == null)
					{
						returnValue = 0;
					}
					else
					{
						returnValue = inputValue - inputValue * targetAbility.GetAbilityValue(type, attacker.GetCreatureGameData().creaturedata.race, ElementalType.None);
					}
				}
				break;
				// Same reduction as ReduceByRace, keyed on the attacker's elemental type.
				case AbilityType.ReduceByElemental:
				{
					if(attacker == null || target == null)
					{
						returnValue = 0;
					}
					else
					{
						returnValue = inputValue - inputValue * targetAbility.GetAbilityValue(type, RaceType.None, attacker.GetCreatureGameData().creaturedata.elemental);
					}
				}
				break;
				// Attack, defense and critical chance rise by baseRatio, while max HP rises by
				// baseMaxHp × the ability value. For example, baseAttack 500 with ratio 0.1 adds
				// 50 to the attack buff. Missing data breaks out with returnValue still 1.
				case AbilityType.Fighter:
				{
					if(attacker == null)
					{
						returnValue = 0;
					}
					else
					{
						TableAbilityData tableAbilityData = attackerAbility.GetOverlappedAbilityData(type, attacker.GetCreatureGameData().creaturedata.race);

						if(tableAbilityData == null)
						{
							break;
						}

						float maxhp = attacker.GetCreatureGameData().baseMaxHp * attackerAbility.GetAbilityValue(type, RaceType.None, ElementalType.None);

						attacker.GetCreatureGameData().buffData._attack += Mathf.FloorToInt(attacker.GetCreatureGameData().baseAttack * tableAbilityData.baseRatio);
						attacker.GetCreatureGameData().buffData._defense += Mathf.FloorToInt(attacker.GetCreatureGameData().baseDefense * tableAbilityData.baseRatio);
						attacker.GetCreatureGameData().buffData._criticalChanceRatio += tableAbilityData.baseRatio;
						attacker.GetCreatureGameData().buffData._addMaxHp += Mathf.FloorToInt(maxhp);

						if(GameHandler.data.isPvPReconnectGame)	//PvP 다시하기라면 hp 업데이트만..
						{
							attacker.UpdateHPGaugeMaxHP();
						}
						else
						{
							// Outside a PvP reconnect, current HP is raised by the same amount
							// added to max HP, so the creature's missing HP stays the same.
							int hp = attacker.GetCreatureHp() + Mathf.FloorToInt(maxhp);

							attacker.SetCreatureHP(hp);
							attacker.UpdateHPGaugeMaxHP();
							attacker.SyncHPGauge();
						}
					}
				}
				break;
				// Returns the table's flat baseValue, looked up by the target's race, rather than
				// a multiplier of inputValue.
				case AbilityType.DamageValue:
				{
					if(attacker == null || target == null)
					{
						returnValue = 0;
					}
					else
					{
						TableAbilityData tableAbilityData = attackerAbility.GetOverlappedAbilityData(type, target.GetCreatureGameData().creaturedata.race);

						if(tableAbilityData == null)
						{
							returnValue = 0;
						}
						else
						{
							returnValue = tableAbilityData.baseValue;
						}
					}
				}
				break;
				// Reduces an incoming amount by baseRatio, e.g. 100 × (1 - 0.3) = 70. Without a
				// creature or ability data, inputValue is returned unchanged rather than 0.
				case AbilityType.ShieldRatio:
				{
					if(attacker == null)
					{
						returnValue = inputValue;
					}
					else
					{
						TableAbilityData tableAbilityData = attackerAbility.GetOverlappedAbilityData(type, attacker.GetCreatureGameData().creaturedata.race);

						if(tableAbilityData == null)
						{
							returnValue = inputValue;
						}
						else
						{
							returnValue = inputValue * (1.0f - tableAbilityData.baseRatio);
						}
					}
				}
				break;
			}

			return returnValue;
		}

		/// <summary>
		/// Walks every overlapped ability of the creature and sets each entry of the given type to
		/// Disable. For Fighter it subtracts the same attack, defense and critical amounts
		/// UseAbility added from baseRatio, and removes baseMaxHp × baseRatio from the max HP buff
		/// before resyncing HP and the gauge.
		/// </summary>
		public void ReleaseAbility(CreatureActivatior creatureact, AbilityType type)
		{
			foreach(KeyValuePair<int, OverlappedAbility> a in creatureact.GetCreatureGameData().creaturedata.ability.dicAbility)
			{
				OverlappedAbility ab = a.Value;
				if(ab == null)
					continue;

				if(ab.tableabilityData == null)
					continue;

				if(type != ab.tableabilityData.ability)
					continue;

				ab.state = AbilityState.Disable;

				switch(type)
				{
					case AbilityType.Fighter:
					{
						float ratio = ab.tableabilityData.baseRatio;
						float maxhp = creatureact.GetCreatureGameData().baseMaxHp * ratio;

						creatureact.GetCreatureGameData().buffData._attack -= Mathf.FloorToInt(creatureact.GetCreatureGameData().baseAttack * ratio);
						creatureact.GetCreatureGameData().buffData._defense -= Mathf.FloorToInt(creatureact.GetCreatureGameData().baseDefense * ratio);
						creatureact.GetCreatureGameData().buffData._criticalChanceRatio -= ratio;
						creatureact.GetCreatureGameData().buffData._addMaxHp -= Mathf.FloorToInt(maxhp);
						
						creatureact.SynHPToMaxHP();
						creatureact.UpdateHPGaugeMaxHP();
					}
					break;
				}
			}
		}

		/// <summary>
		/// Only the team whose turn it is in GameHandler.data is processed, and creatures at 0 HP
		/// are skipped entirely. They keep their recoverIncreaseDefense.
		/// </summary>
		public bool UpdateAbility(bool isHpAbility = false)
		{
			float UseAbilityResult = 0;

			if(GameHandler.data.currentTeam == TeamEnum.BlueTeam)
			{
				for(int i=0; i<GameHandler.data.blueTeamCreatures.Count; ++i)
				{
					if(GameHandler.data.blueTeamCreatures[i].GetCreatureHp() == 0)
						continue;

					// Both heal-over-time types are tried on every living creature, and their
					// returned heal amounts are summed; a missing ability contributes 0.
					if(isHpAbility)
					{
						UseAbilityResult += GameHandler.abilityhandler.UseAbility(GameHandler.data.blueTeamCreatures[i], null, AbilityType.HotValue);			//	hot
						UseAbilityResult += GameHandler.abilityhandler.UseAbility(GameHandler.data.blueTeamCreatures[i], null, AbilityType.HotRatio);			//	hot
					}

					// The recovery defense bonus is cleared for every living creature of the team
					// whether or not isHpAbility is set.
					GameHandler.data.blueTeamCreatures[i].GetCreatureGameData().recoverIncreaseDefense = 0;
				}
			}
			else if(GameHandler.data.currentTeam == TeamEnum.RedTeam)
			{
				for(int i=0; i<GameHandler.data.redTeamCreatures.Count; ++i)
				{
					if(GameHandler.data.redTeamCreatures[i].GetCreatureHp() == 0)
						continue;

					if(isHpAbility)
					{
						UseAbilityResult += GameHandler.abilityhandler.UseAbility(GameHandler.data.redTeamCreatures[i], null, AbilityType.HotValue);			//	hot
						UseAbilityResult += GameHandler.abilityhandler.UseAbility(GameHandler.data.redTeamCreatures[i], null, AbilityType.HotRatio);			//	hot
					}

					GameHandler.data.redTeamCreatures[i].GetCreatureGameData().recoverIncreaseDefense = 0;
				}
			}

			// True only when some heal was nonzero; a heal fully cancelled by the interrupt ratio
			// also counts as not used.
			if(UseAbilityResult == 0)
				return false;      //	어빌리티를 사용안햇음

			return true;           //	어비리리 사용했음
		}

		/// <summary>
		/// Plays an ability's presentation and returns false when the owning creature has no data
		/// for that type. Pierce returns whether any clone damage hit the target, and every other
		/// path that gets past its data check returns true.
		/// </summary>
		public bool ProduceAbility(CreatureActivatior attacker, CreatureActivatior target, AbilityType type, int inputValue = 0)
		{
			switch(type)
			{
				case AbilityType.RecoveryIncrease:
				case AbilityType.HotRatio:
				case AbilityType.Revive:
				case AbilityType.HotValue:
				case AbilityType.DamageValue:
				case AbilityType.ShieldRatio:
				{
					Ability attackerAbility = attacker.GetCreatureGameData().creaturedata.ability;
					TableAbilityData tableAbilityData = attackerAbility.GetOverlappedAbilityData(type, RaceType.None);

					if(tableAbilityData == null)
					{
						return false;
					}

					// These types only start the coroutine, which handles timing, numbers and talk
					// boxes.
					StartCoroutine(ProduceAbilityCoroutine(attacker, target, type, inputValue));
				}
				break;
				case AbilityType.Evasion:
				{
					// Evasion belongs to the defender, so data and effects come from the target; a
					// fixed evasion effect plays and then the table's activeEffect.
					Ability targetAbility = target.GetCreatureGameData().creaturedata.ability;
					TableAbilityData tableAbilityData = targetAbility.GetOverlappedAbilityData(type, RaceType.None);

					if(tableAbilityData == null)
					{
						return false;
					}

					string effName = tableAbilityData.activeEffect;
					string toolTipKeyName = tableAbilityData.name;
					GameHandler.direction.ShowCreatureEffect("eff_ability_evasion_01", target, EffectType.Ability);
					GameHandler.direction.ShowCreatureEffect(effName, target, EffectType.Ability);

					StartCoroutine(ProduceAbilityCoroutine(attacker, target, type, inputValue));
				}
				break;
				case AbilityType.Pierce:
				{
					Ability attackerAbility = attacker.GetCreatureGameData().creaturedata.ability;
					TableAbilityData tableAbilityData = attackerAbility.GetOverlappedAbilityData(type, RaceType.None);

					if(tableAbilityData == null)
					{
						return false;
					}

					// No pierce presentation once the target's gauge already shows 0 HP.
					if(target.GetGaugeHp() == 0)
					{
						return false;
					}

					List<NormalDamage> cloneDamageList = attacker.GetCloneDamageList(target);

					if (null == cloneDamageList)
						return false;

					if(cloneDamageList.Count == 0)
					{
						return false;
					}

					bool isTruePierce = false;
					// Only clone damages aimed at this exact target count. Each one shows an
					// effect on the attacker's team layer and passes a pierce hit to that damage's
					// pierceTarget.
					for (int i = 0; i < cloneDamageList.Count; ++i)
					{
						if(cloneDamageList[i].target == target)
						{
							isTruePierce = true;
							GameObject effObj = GameHandler.direction.ShowCreatureEffect(tableAbilityData.activeEffect, attacker, EffectType.Ability, false);
							GameHandler.direction.SetEffectParentByTeam(effObj, attacker);
							Util.Layer.SetSortingLayer(effObj, "EffectUpper");

							float rotateValue = 0;
							// The effect is rotated around Z by a fixed angle per direction, e.g.
							// Bottom 90 and Top -90; directions not listed keep 0.
							switch (cloneDamageList[i].attackDir)
							{
								case AttackDir.Bottom:
									rotateValue = 90;
									break;
								case AttackDir.BottomLeft:
									rotateValue = 45;
									break;
								case AttackDir.BottomRight:
									rotateValue = 135;
									break;
								case AttackDir.Left:
									rotateValue = 0;
									break;
								case AttackDir.Right:
									rotateValue = 180;
									break;
								case AttackDir.Top:
									rotateValue = -90;
									break;
								case AttackDir.TopLeft:
									rotateValue = -45;
									break;
								case AttackDir.TopRight:
									rotateValue = -135;
									break;
							}


							effObj.transform.Rotate(0, 0, rotateValue);
							cloneDamageList[i].pierceTarget.UnderAttackPierce(attacker, cloneDamageList[i].attackDir);
						}
					}

					return isTruePierce;
				}
				// The stored counter damage is applied and shown only if a counter direction
				// exists, the target has an entry in counterDamagesDic, and that entry's attacker
				// is this creature.
				case AbilityType.Counter:
				{
					Ability targetAbility = attacker.GetCreatureGameData().creaturedata.ability;
					TableAbilityData tableAbilityData = targetAbility.GetOverlappedAbilityData(type, RaceType.None);

					if(tableAbilityData == null)
					{
						return false;
					}

					// Each break in this case skips the coroutine and its talk box but still
					// returns true.
					if(!attacker.CounterAttackDirection(target))
						break;

					if (false == attacker.counterDamagesDic.ContainsKey(target))
						break;

					NormalDamage counterDamage = null;
					if (false == attacker.counterDamagesDic.TryGetValue(target, out counterDamage))
						break;

					if(attacker != counterDamage.attacker)
						break;

					counterDamage.ApplyCounterDamage(true);
					GameHandler.damage.ShowCounterDamage(counterDamage, target.transform.position, DamageType.Counter);
					NormalDamage counterDamageWeakPoint = null;
					// A weak-point counter stored under the same damageID is applied as well and
					// shown as a CounterWeakPoint number.
					if (attacker.weakPointCounterDamageDic.TryGetValue(counterDamage.damageID, out counterDamageWeakPoint))
					{
						counterDamageWeakPoint.ApplyCounterDamageWeakPoint(true);
						GameHandler.damage.ShowCounterDamage(counterDamage, target.transform.position, DamageType.CounterWeakPoint);
					}
				}

				// Reached only by Counter after every check passes.
				StartCoroutine(ProduceAbilityCoroutine(attacker, target, type, inputValue));

				break;
			}

			return true;
		}

		/// <summary>
		/// Presentation per type. Heal types wait baseDamageFontEffectTime first so their number
		/// follows the damage font. Revive waits the revive process time before marking dieState
		/// EndRevive. Types without a case, such as Evasion and Counter, only open the talk box.
		/// </summary>
		private IEnumerator ProduceAbilityCoroutine(CreatureActivatior attacker, CreatureActivatior target, AbilityType type, int inputValue)
		{
			switch(type)				//	어빌리티 연출
			{
				case AbilityType.DamageValue:
				{
					GameHandler.damage.ShowPureAddDamage(target.transform.position, inputValue);
					ProduceAbilityTalkBox(attacker, target, type);
				}
				break;
				case AbilityType.ShieldRatio:
				{
					Ability attackerAbility = attacker.GetCreatureGameData().creaturedata.ability;
					TableAbilityData tableAbilityData = attackerAbility.GetOverlappedAbilityData(type, RaceType.None);

					if(tableAbilityData == null)
					{
						yield break;
					}

					ProduceAbilityTalkBox(attacker, target, type);
				}
				break;
				case AbilityType.RecoveryIncrease:
				{
					yield return new WaitForSeconds(GameHandler.damage.baseDamageFontEffectTime);

					Ability attackerAbility = attacker.GetCreatureGameData().creaturedata.ability;
					TableAbilityData tableAbilityData = attackerAbility.GetOverlappedAbilityData(type, RaceType.None);

					if(tableAbilityData == null)
					{
						yield break;
					}

					string effectName = tableAbilityData.activeEffect;
					GameHandler.direction.ShowCreatureEffect(effectName, attacker, EffectType.HealAbility);
					GameHandler.damage.PrintHealing(attacker.transform.position, inputValue);

					ProduceAbilityTalkBox(attacker, target, type);
				}
				break;
				case AbilityType.Revive:
				{
					Ability attackerAbility = attacker.GetCreatureGameData().creaturedata.ability;
					TableAbilityData tableAbilityData = attackerAbility.GetOverlappedAbilityData(type, RaceType.None);

					if(tableAbilityData == null)
					{
						yield break;
					}

					string effectName = tableAbilityData.activeEffect;
					GameHandler.direction.ProduceReviveCreature(attacker, effectName, EffectType.Revive);
					yield return new WaitForSeconds(GameHandler.direction.creatureValue._reviveProcessTime);
					attacker.dieState = DieState.EndRevive;

					ProduceAbilityTalkBox(attacker, target, type);
				}
				break;
				case AbilityType.HotRatio:
				case AbilityType.HotValue:
				{
					yield return new WaitForSeconds(GameHandler.damage.baseDamageFontEffectTime);

					Ability attackerAbility = attacker.GetCreatureGameData().creaturedata.ability;
					TableAbilityData tableAbilityData = attackerAbility.GetOverlappedAbilityData(type, RaceType.None);

					if(tableAbilityData == null)
					{
						yield break;
					}

					string effectName = tableAbilityData.activeEffect;
					GameHandler.direction.ShowCreatureEffect(effectName, attacker, EffectType.HealAbility);
					// The gauge is synced here, after the delay, because the HotValue and HotRatio
					// branches of UseAbility set HP without syncing it.
					GameHandler.damage.PrintHealing(attacker.transform.position, inputValue);
					attacker.SyncHPGauge();

					ProduceAbilityTalkBox(attacker, target, type);
				}
				break;
				default:
					ProduceAbilityTalkBox(attacker, target, type);
					break;
			}
		}

		/// <summary>
		/// Opens a talk box with the ability name over the creature that owns the ability: the
		/// target for Evasion, the attacker otherwise. Pierce and Counter repeat ProduceAbility's
		/// checks so no box appears for an unapplied ability.
		/// </summary>
		public bool ProduceAbilityTalkBox(CreatureActivatior attacker, CreatureActivatior target, AbilityType type)
		{
			switch(type)
			{
				case AbilityType.Pierce:
				{
					Ability attackerAbility = attacker.GetCreatureGameData().creaturedata.ability;
					TableAbilityData tableAbilityData = attackerAbility.GetOverlappedAbilityData(type, RaceType.None);

					if(tableAbilityData == null)
					{
						return false;
					}

					List<NormalDamage> cloneDamageList = attacker.GetCloneDamageList(target);

					if (null == cloneDamageList)
						return false;

					if (cloneDamageList.Count == 0)
					{
						return false;
					}

					attacker.OpenAbilityTalkBox(tableAbilityData.name);
				}
				break;
				case AbilityType.Counter:
				{
					Ability targetAbility = attacker.GetCreatureGameData().creaturedata.ability;
					TableAbilityData tableAbilityData = targetAbility.GetOverlappedAbilityData(type, RaceType.None);

					if(tableAbilityData == null)
					{
						return false;
					}

					if(!attacker.CounterAttackDirection(target))
						return false;

					if (false == attacker.counterDamagesDic.ContainsKey(target))
						return false;

					attacker.OpenAbilityTalkBox(tableAbilityData.name);
				}
				break;
				case AbilityType.Evasion:
				{
					Ability targetAbility = target.GetCreatureGameData().creaturedata.ability;
					TableAbilityData tableAbilityData = targetAbility.GetOverlappedAbilityData(type, RaceType.None);

					if(tableAbilityData == null)
					{
						return false;
					}

					target.OpenAbilityTalkBox(tableAbilityData.name);
				}
				break;
				default:
				{
					Ability attackerAbility = attacker.GetCreatureGameData().creaturedata.ability;
					TableAbilityData tableAbilityData = attackerAbility.GetOverlappedAbilityData(type, RaceType.None);

					if(tableAbilityData == null)
					{
						return false;
					}

					attacker.OpenAbilityTalkBox(tableAbilityData.name);
				}
				break;
			}

			return true;
		}

		/// <summary>
		/// Rolls the target's Evasion baseRatio as a probability; false when the target has no
		/// evasion data.
		/// </summary>
		public bool CheckEvasion(CreatureActivatior target)
		{
			Ability ability = target.GetCreatureGameData().creaturedata.ability;
			TableAbilityData tableAbilityData = ability.GetOverlappedAbilityData(AbilityType.Evasion, RaceType.None);

			if(tableAbilityData == null)
			{
				return false;
			}

			float probablity = tableAbilityData.baseRatio;

			if(Util.RANDOM.IsProbabilityOK_FLOAT(probablity))
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// For a big boss, an attack direction is computed toward each occupied tile, returning
		/// true on the first one where FindPierceTarget finds something. A normal creature gets a
		/// single direction check.
		/// </summary>
		public bool IsHavePierceTarget(CreatureActivatior attacker, CreatureActivatior target, bool isCheckArrow, bool isApplyGaugeHP)
		{
			AttackDir dir = AttackDir.Count;

			if(target.IsBigBoss())
			{
				for(int i = 0; i < target.GetCreatureGameData().tileIndexArray.Length; ++i)
				{
					dir = TileHandler.GetAttackDirection(attacker.GetCreatureGameData(), target.GetCreatureGameData().tileIndexArray[i], isCheckArrow);

					if (null != target.FindPierceTarget(attacker, dir, isApplyGaugeHP))
						return true;
				}
			}
			else
			{
				dir = TileHandler.GetAttackDirection(attacker, target, isCheckArrow);

				if (null != target.FindPierceTarget(attacker, dir, isApplyGaugeHP))
					return true;
			}

			return false;
		}
	}
}
