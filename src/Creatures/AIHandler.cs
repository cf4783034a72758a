/*
 * Chooses the computer-controlled move for the team whose turn it is: which creature moves and to
 * which tile. ProcessAI asks FindTileForMaxDamage for each moveable creature's best tile, and that
 * method runs GetAttackDamageToNormal or GetAttackDamageToBigBoss to simulate attack and combo
 * damage from every reachable tile into the shared _tileInfoListForDamageTemp buffer. The highest
 * total wins, ties are broken at random, and SelectRandomMoveCreature is the fallback when no tile
 * deals damage. IsUseableSkillForAI and FindTileIdForChargedSkill decide skill use, and the latter
 * leaves its choice in chargedCreatureTargetTileId. PvPAIFirstMove is a small per-side state that
 * limits the first PvP move to the highest-defense defender.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Creatures
{
	public class AIHandler : MonoBehaviour
	{
		/// <summary>
		/// Holds the best tile found for each candidate creature during one ProcessAI call. It is
		/// cleared at the start of every call, so nothing carries over between turns.
		/// </summary>
		private List<TileInfoDamage> _tileInfoListForDamage = new List<TileInfoDamage>();
		/// <summary>
		/// Scratch buffer for one creature's evaluation. GetAttackDamageToNormal and
		/// GetAttackDamageToBigBoss append one entry per reachable tile whose simulated damage is
		/// above zero, and FindTileForMaxDamage clears it before each use and then reads it.
		/// </summary>
		private List<TileInfoDamage> _tileInfoListForDamageTemp = new List<TileInfoDamage>();

		/// <summary>
		/// Allies of the evaluated creature that join a combo against the current target. It is
		/// rebuilt for every target in GetAttackDamageToNormal.
		/// </summary>
		private List<CreatureActivatior> _comboList = new List<CreatureActivatior>();

		/// <summary>
		/// Tiles with a non-zero charge-skill target count. Both IsUseableSkillForAI and
		/// FindTileIdForChargedSkill clear and refill it, so it only reflects the most recent call.
		/// </summary>
		private List<TileInfoChargingTarget> _tileInfoListForChargingTarget = new List<TileInfoChargingTarget>();
		/// <summary>
		/// Tile ids that tie for the highest charge-skill target count. FindTileIdForChargedSkill
		/// passes them on as the candidate list for the damage comparison.
		/// </summary>
		private List<int> _moveableTileIndexListForChargingSkill = new List<int>();
		/// <summary>
		/// Reachable-tile buffer shared by the skill checks. TileHandler.GetMoveableTileList
		/// appends to it, so it is cleared before every fill.
		/// </summary>
		private List<int> _moveableTileListTemp = new List<int>();
		/// <summary>
		/// Result of FindTileIdForChargedSkill. It stays -1 when the creature cannot reach any tile
		/// from which the charge skill hits a target.
		/// </summary>
		private int _chargedCreatureTargetTileId = -1;

		public bool _isAiTest = false;
		public CreatureAIType _testAIType;

		/// <summary>
		/// Per-side first-move state. ProcessAI reads it and moves it to COMPLETE, and
		/// EnablePvPFirstAIMove arms it.
		/// </summary>
		public PvPAIFirstMove _pvpAIFirstMove = new PvPAIFirstMove();
		/// <summary>
		/// Defender-type creatures of the moving team, sorted so that index 0 has the highest
		/// defense. FindDefenderCreature refills it.
		/// </summary>
		private List<DefenderInfo> _defenderInfoList = new List<DefenderInfo>();

		// get & set
		public int chargedCreatureTargetTileId { get { return _chargedCreatureTargetTileId; } set { _chargedCreatureTargetTileId = value; } }

		/// <summary>
		/// Returns AIResult(null, -1) when no move is possible. Otherwise it returns the creature
		/// and destination tile with the highest simulated damage, or a random legal move when no
		/// tile deals damage.
		/// </summary>
		public AIResult ProcessAI()
		{
			// 이동 가능한 캐릭터
			List<CreatureActivatior> moveableCreatureList = GameHandler.data.GetMoveableCreatureList(GameHandler.data.currentTeam);

			// no moveable creature
			if (moveableCreatureList.Count == 0)
			{
				// A null creature with tile -1 is the "no move" result. Every failure path in this
				// class returns it.
				return new AIResult(null, -1);
			}

			// find maximum damage tile
			_tileInfoListForDamage.Clear();
			// Both branches have the same shape and differ only in which PvP state field they read
			// and reset. On an armed first move, only the top defender is evaluated; otherwise
			// every moveable creature is.
			if (GameHandler.data.currentTeam == GameHandler.data.playerTeam)
			{
				// 이전에 확률을 계산한 방어형 캐릭터의 공격 타일을 저장해 둠
				if (_pvpAIFirstMove._statePlayer == PVP_AIMOVE_STATE.FIRST_DEFENDER_ATK_PLAYER)
				{
					// 방어형 캐릭터를 find
					FindDefenderCreature(moveableCreatureList);

					// 방어형 캐릭터의 max 데미지 찾고 저장
					if (_defenderInfoList.Count > 0)
					{
						// Only the defender with the highest defense is tried. If it has no
						// damaging tile, the list stays empty and the turn falls back to a random
						// move.
						TileInfoDamage tileInfo = FindTileForMaxDamage(_defenderInfoList[0]._creature);

						if (tileInfo._tileId != -1)
						{
							_tileInfoListForDamage.Add(tileInfo);
						}
					}

					// Marking the state COMPLETE here means the defender-only rule applies to a
					// single turn, even when it found no damaging tile.
					_pvpAIFirstMove._statePlayer = PVP_AIMOVE_STATE.COMPLETE;
				}
				else
				{
					for (int i = 0; i < moveableCreatureList.Count; i++)
					{
						TileInfoDamage tileInfo = FindTileForMaxDamage(moveableCreatureList[i]);
						// A result of -1 means this creature reaches no tile that deals damage
						// from here, so it offers no candidate.
						if (tileInfo._tileId == -1) continue;

						_tileInfoListForDamage.Add(tileInfo);
					}
				}
			}
			else
			{
				// 이전에 확률을 계산한 방어형 캐릭터의 공격 타일을 저장해 둠
				if (_pvpAIFirstMove._stateEnemy == PVP_AIMOVE_STATE.FIRST_DEFENDER_ATK_ENEMY)
				{
					// 방어형 캐릭터를 find
					FindDefenderCreature(moveableCreatureList);

					// 방어형 캐릭터의 max 데미지 찾고 저장
					if (_defenderInfoList.Count > 0)
					{
						TileInfoDamage tileInfo = FindTileForMaxDamage(_defenderInfoList[0]._creature);

						if (tileInfo._tileId != -1)
						{
							_tileInfoListForDamage.Add(tileInfo);
						}
					}

					_pvpAIFirstMove._stateEnemy = PVP_AIMOVE_STATE.COMPLETE;
				}
				else
				{
					for (int i = 0; i < moveableCreatureList.Count; i++)
					{
						TileInfoDamage tileInfo = FindTileForMaxDamage(moveableCreatureList[i]);
						if (tileInfo._tileId == -1) continue;

						_tileInfoListForDamage.Add(tileInfo);
					}
				}
			}

			// 타겟이 없으면 랜덤으로 무빙함
			if (_tileInfoListForDamage.Count == 0)
			{
				// No creature can deal damage from any reachable tile, so any creature that can
				// move is picked at random.
				return SelectRandomMoveCreature(moveableCreatureList);
			}
			// 타겟이 1개이면 해당 캐릭터 무빙
			else if (_tileInfoListForDamage.Count == 1)
			{
				//캐릭터가 움직일 수 없는 경우 다른 캐릭터 선택
				if (_tileInfoListForDamage[0]._tileId == _tileInfoListForDamage[0]._creature.GetCreatureGameData().tileIndexArray[0])
				{
					// If the only damaging tile is the tile the creature already occupies, it
					// would not actually move, so a random move is chosen instead. This check runs
					// only for a single candidate and not in the multi-candidate branch below.
					return SelectRandomMoveCreature(moveableCreatureList);
				}

				return new AIResult(_tileInfoListForDamage[0]._creature, _tileInfoListForDamage[0]._tileId);
			}
			else
			{
				// 데미지 높은 순으로 정렬
				_tileInfoListForDamage.Sort((maxDamage1, maxDamage2) => { return maxDamage2._damage.CompareTo(maxDamage1._damage); });

				// 최대값이랑 비교
				List<TileInfoDamage> sameDamageTileList = new List<TileInfoDamage>();
				// Collects every entry equal to the maximum. In the 50, 50, 30 example, two
				// entries are collected and one of them is picked at random.
				for (int i = 0; i < _tileInfoListForDamage.Count; i++)
				{
					if (_tileInfoListForDamage[i]._damage == _tileInfoListForDamage[0]._damage)
					{
						sameDamageTileList.Add(_tileInfoListForDamage[i]);
					}
				}

				// 가장 큰 값만 있으면 바로 결과값 리턴
				TileInfoDamage tileInfoBestDamage;
				if (sameDamageTileList.Count <= 1)
				{
					tileInfoBestDamage = _tileInfoListForDamage[0];
				}
				// 여러개의 큰 값이 있으면 랜덤으로 결과값 리턴
				else
				{
					// GetRandom is called with the list count as its upper value. With two tied
					// entries it picks index 0 or 1.
					int randomTileIndex = Util.RANDOM.GetRandom(0, sameDamageTileList.Count);
					tileInfoBestDamage = sameDamageTileList[randomTileIndex];
				}

				return new AIResult(tileInfoBestDamage._creature, tileInfoBestDamage._tileId);
			}
		}

		/// <summary>
		/// Picks the destination tile for a charge skill and stores it in
		/// _chargedCreatureTargetTileId instead of returning it. Callers read
		/// chargedCreatureTargetTileId afterwards, where -1 means no usable tile.
		/// </summary>
		public void FindTileIdForChargedSkill(CreatureActivatior selectCreature)
		{
			// Resetting first ensures that an early return leaves -1, not the tile from a previous
			// call.
			_chargedCreatureTargetTileId = -1;

			// 이동 가능한 타일 리스트
			_moveableTileListTemp.Clear();
			TileHandler.GetMoveableTileList(selectCreature, _moveableTileListTemp);
			if (_moveableTileListTemp.Count == 0)
			{
				return;
			}

			// 가능한 타일 중 스킬 타겟이 많은 타일
			// 이동 가능한 타일에 각 타일에서 충전 스킬의 타겟수를 구함
			_tileInfoListForChargingTarget.Clear();
			_moveableTileIndexListForChargingSkill.Clear();
			int targetCount = 0;

			for (int i = 0; i < _moveableTileListTemp.Count; i++)
			{
				// Counts how many skill targets would be hit if the creature moved to this tile.
				// Only tiles with at least one target are kept.
				targetCount = GetChargeSkillTargetCount(selectCreature, _moveableTileListTemp[i]);

				if (targetCount > 0)
				{
					TileInfoChargingTarget chargingTarget;
					chargingTarget = new TileInfoChargingTarget();

					chargingTarget._tileId = _moveableTileListTemp[i];
					chargingTarget._targetCount = targetCount;

					_tileInfoListForChargingTarget.Add(chargingTarget);
				}
			}

			// 가장 큰 타겟수를 선택하고 리스트에 넣어놓음
			if (_tileInfoListForChargingTarget.Count > 0)
			{
				// Sorts by target count, highest first. For counts 2, 3 and 3, the maximum is 3
				// and the two tiles with 3 go into the tie list.
				_tileInfoListForChargingTarget.Sort((chargingtargetdata_01, chargingtargetdata_02) => { return chargingtargetdata_02._targetCount.CompareTo(chargingtargetdata_01._targetCount); });
				int maxTargetCount = _tileInfoListForChargingTarget[0]._targetCount;

				for (int i = 0; i < _tileInfoListForChargingTarget.Count; i++)
				{
					if (maxTargetCount == _tileInfoListForChargingTarget[i]._targetCount)
					{
						_moveableTileIndexListForChargingSkill.Add(_tileInfoListForChargingTarget[i]._tileId);
					}
				}

				// 데미지 계산을 넣어서 최대값을 구한다.
				TileInfoDamage damageInfo = FindTileForMaxDamage(selectCreature, _moveableTileIndexListForChargingSkill);

				if (damageInfo._tileId != -1)
				{
					_chargedCreatureTargetTileId = damageInfo._tileId;
				}
				else
				{
					// 아니면 최대 타겟을 잡은 첫번째 타일 값을 넣음.
					_chargedCreatureTargetTileId = _moveableTileIndexListForChargingSkill[0];
				}
			}
		}

		/// <summary>
		/// Decides whether the AI should cast this creature's skill now. It returns false for a
		/// null creature, a big boss, a disarmed or stunned creature, a missing skill (id -1) or
		/// zero skill stacks; otherwise the result depends on whether the skill would hit anything
		/// useful.
		/// </summary>
		public bool IsUseableSkillForAI(CreatureActivatior selectCreature)
		{
			if (null == selectCreature)
			{
				return false;
			}

			// 보스는 스킬 사용 불가
			if (selectCreature.IsBigBoss())
			{
				return false;
			}

			// 스킬 사용 불능, 스턴 상태 상태면 패스
			if (selectCreature.situation == Situation.Disarmament)
			{
				return false;
			}

			if (selectCreature.situation == Situation.Stun)
			{
				return false;
			}

			CreatureSkill selectCreatureSkill = selectCreature.GetCreatureskill();
			if (selectCreatureSkill.skillId == -1)
			{
				return false;
			}

			if (selectCreatureSkill.skillStackCount == 0)
			{
				return false;
			}

			List<int> rangeTileIndex = null;
			List<CreatureActivatior> targetList = null;

			// A charge skill is cast after moving, so it counts targets from every reachable tile.
			// A non-charge skill only counts targets from the creature's current tile.
			if (selectCreatureSkill.skillActiveType == ActiveType.Charge)
			{
				// Reuses the same buffers as FindTileIdForChargedSkill, so calling this method
				// overwrites that method's intermediate lists, but not
				// _chargedCreatureTargetTileId.
				_moveableTileListTemp.Clear();
				TileHandler.GetMoveableTileList(selectCreature, _moveableTileListTemp);

				if (_moveableTileListTemp.Count == 0)
				{
					return false;
				}

				// 이동 가능한 타일에 각 타일에서 충전 스킬의 타겟수를 구함
				_tileInfoListForChargingTarget.Clear();
				_moveableTileIndexListForChargingSkill.Clear();
				int targetCount = 0;

				for (int i = 0; i < _moveableTileListTemp.Count; i++)
				{
					targetCount = GetChargeSkillTargetCount(selectCreature, _moveableTileListTemp[i]);

					if (targetCount == 0)
					{
						continue;
					}
					else
					{
						TileInfoChargingTarget chargingTarget;
						chargingTarget = new TileInfoChargingTarget();

						chargingTarget._tileId = _moveableTileListTemp[i];
						chargingTarget._targetCount = targetCount;

						_tileInfoListForChargingTarget.Add(chargingTarget);
					}
				}

				// The charge skill is usable when at least one reachable tile yields a target.
				// Charge skills return here and never reach the heal and buff checks below.
				if (_tileInfoListForChargingTarget.Count > 0)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			else
			{
				// Range is measured from the creature's current tile, which is index 0 of its tile
				// array.
				rangeTileIndex = GameHandler.skillFunc.FindSkillRangeTileIndexes(selectCreature, selectCreature.GetCreatureGameData().tileIndexArray[0], selectCreatureSkill.skillId);
				targetList = GameHandler.skillFunc.FindSkillTargets(selectCreature, rangeTileIndex, selectCreatureSkill.skillId);
			}


			// No creature in range is a valid target, so there is nothing to cast on.
			if (targetList.Count == 0)
			{
				return false;
			}

			// 스킬 방식, 스킬 종류
			SkillPrimaryType skillPrimaryType = TableCreatureSkill.GetPrimaryType(selectCreatureSkill.skillId);
			SkillSecondaryType skillSecondaryType = TableCreatureSkill.GetSecondaryType(selectCreatureSkill.skillId);

			// 회복 스킬은 아군이 모두 최대 HP인 경우 사용하지 않는다
			int count = 0;
			// Heal and heal-over-time skills count targets already at max HP. The skill is skipped
			// only when that count equals the whole target list.
			if (skillSecondaryType == SkillSecondaryType.HealRatio || skillSecondaryType == SkillSecondaryType.HealValue || skillSecondaryType == SkillSecondaryType.HotRatio || skillSecondaryType == SkillSecondaryType.HotValue)
			{
				List<CreatureActivatior> targetCreatureList = targetList;
				for (int i = 0; i < targetCreatureList.Count; i++)
				{
					// Targets at 0 HP are not counted as full. For example, with 3 targets where 2
					// are at max HP and 1 is at 0, count is 2, which differs from 3, so the skill
					// is used.
					if (targetCreatureList[i].GetCreatureHp() == 0)
					{
						continue;
					}

					if (targetCreatureList[i].GetCreatureHp() == targetCreatureList[i].GetCreatureGameData().maxHP)
					{
						count++;
					}
				}

				// 타겟인 모든 캐릭터의 HP가 최대값인 경우
				if (count == targetList.Count)
				{
					return false;
				}
			}
			// 버프
			else if (skillPrimaryType == SkillPrimaryType.Buff)
			{
				// A buff is skipped when the creature already holds a buff of the same type,
				// judged by IsSameTypeSkill, so it is not cast again on itself.
				for (int i = 0; i < selectCreatureSkill.buffSkills.Count; i++)
				{
					if (Util.GameContents.IsSameTypeSkill(selectCreatureSkill.buffSkills[i].skillId, selectCreatureSkill.skillId))
					{
						return false;
					}
				}
			}

			return true;
		}

		////////////////////////////////////////////////////////////////////////////////////////////////////
		// 최대 데미지 찾기
		private TileInfoDamage FindTileForMaxDamage(CreatureActivatior selectCreature)
		{
			// Clears the shared scratch buffer because both damage simulators only append to it.
			_tileInfoListForDamageTemp.Clear();
			// On boss and raid-boss maps, only the player team's creatures are simulated against
			// the boss. The opposing team, and every team on other maps, uses the normal
			// creature-versus-creature simulation.
			if (GameHandler.data.GetAreaType() == AreaType.BigBoss || GameHandler.data.GetAreaType() == AreaType.RaidBoss)
			{
				if (selectCreature.GetCreatureGameData().teamSide == GameHandler.data.playerTeam)
				{
					GetAttackDamageToBigBoss(selectCreature, null);
				}
				else
				{
					GetAttackDamageToNormal(selectCreature, null);
				}
			}
			else
			{
				GetAttackDamageToNormal(selectCreature, null);
			}

			if (_tileInfoListForDamageTemp.Count == 0)
			{
				// An empty buffer means no reachable tile deals positive damage. The -1 tile id is
				// the signal that ProcessAI and FindTileIdForChargedSkill check for.
				return new TileInfoDamage(null, -1, 0.0f);
			}

			// 데미지 높은 순으로 정렬
			_tileInfoListForDamageTemp.Sort((damage1, damage2) => { return damage2._damage.CompareTo(damage1._damage); });

			// 최대값 찾기
			TileInfoDamage tileInfoDamage = new TileInfoDamage(-1, 0.0f);
			// With one entry, that entry is the maximum; with more, the equal-damage maxima are
			// collected and one is chosen at random.
			if (_tileInfoListForDamageTemp.Count == 1)
			{
				tileInfoDamage = _tileInfoListForDamageTemp[0];
			}
			else if (_tileInfoListForDamageTemp.Count > 1)
			{
				// 최대값이랑 비교
				List<TileInfoDamage> sameDamageTileList = new List<TileInfoDamage>();

				for (int i = 0; i < _tileInfoListForDamageTemp.Count; i++)
				{
					if (_tileInfoListForDamageTemp[i]._damage == _tileInfoListForDamageTemp[0]._damage)
					{
						sameDamageTileList.Add(_tileInfoListForDamageTemp[i]);
					}
				}

				// 가장 큰 값만 있으면 바로 결과값 리턴
				if (sameDamageTileList.Count <= 1)
				{
					tileInfoDamage = _tileInfoListForDamageTemp[0];
				}
				// 여러개의 큰 값이 있으면 랜덤으로 결과값 리턴
				else
				{
					int randomTileIndex = Util.RANDOM.GetRandom(0, sameDamageTileList.Count);
					tileInfoDamage = sameDamageTileList[randomTileIndex];
				}
			}

			return tileInfoDamage;
		}

		/// <summary>
		/// Same as the overload above, but the candidate destinations are limited to tileIndexList
		/// instead of every reachable tile. FindTileIdForChargedSkill uses it to rank its tied
		/// charge tiles.
		/// </summary>
		private TileInfoDamage FindTileForMaxDamage(CreatureActivatior selectCreature, List<int> tileIndexList)
		{
			_tileInfoListForDamageTemp.Clear();
			if (GameHandler.data.GetAreaType() == AreaType.BigBoss || GameHandler.data.GetAreaType() == AreaType.RaidBoss)
			{
				if (selectCreature.GetCreatureGameData().teamSide == GameHandler.data.playerTeam)
				{
					GetAttackDamageToBigBoss(selectCreature, tileIndexList);
				}
				else
				{
					GetAttackDamageToNormal(selectCreature, tileIndexList);
				}
			}
			else
			{
				GetAttackDamageToNormal(selectCreature, tileIndexList);
			}


			if (_tileInfoListForDamageTemp.Count == 0)
			{
				return new TileInfoDamage(null, -1, 0.0f);
			}

			// 데미지 높은 순으로 정렬
			_tileInfoListForDamageTemp.Sort((damage1, damage2) => { return damage2._damage.CompareTo(damage1._damage); });

			// 최대값 찾기
			TileInfoDamage tileInfoDamage = new TileInfoDamage(-1, 0.0f);
			if (_tileInfoListForDamageTemp.Count == 1)
			{
				tileInfoDamage = _tileInfoListForDamageTemp[0];
			}
			else if (_tileInfoListForDamageTemp.Count > 1)
			{
				// 최대값이랑 비교
				List<TileInfoDamage> sameDamageTileList = new List<TileInfoDamage>();

				for (int i = 0; i < _tileInfoListForDamageTemp.Count; i++)
				{
					if (_tileInfoListForDamageTemp[i]._damage == _tileInfoListForDamageTemp[0]._damage)
					{
						sameDamageTileList.Add(_tileInfoListForDamageTemp[i]);
					}
				}

				// 가장 큰 값만 있으면 바로 결과값 리턴
				if (sameDamageTileList.Count <= 1)
				{
					tileInfoDamage = _tileInfoListForDamageTemp[0];
				}
				// 여러개의 큰 값이 있으면 랜덤으로 결과값 리턴
				else
				{
					int randomTileIndex = Util.RANDOM.GetRandom(0, sameDamageTileList.Count);
					tileInfoDamage = sameDamageTileList[randomTileIndex];
				}
			}

			return tileInfoDamage;
		}

		/// <summary>
		/// For each candidate tile, simulates the creature attacking every target it could hit from
		/// there, together with combo attacks by all teammates. Each tile whose summed damage is
		/// above zero is appended to _tileInfoListForDamageTemp.
		/// </summary>
		private void GetAttackDamageToNormal(CreatureActivatior selectCreature, List<int> tileIndexList)
		{

			AttackDir moveCreatureAttackDir = AttackDir.Start;
			int moveCreatureAtkCount = 0;
			AttackDir creatureAttackDir = AttackDir.Start;
			int atkCount = 0;

			List<CreatureActivatior> selectTeamCreatures = GameHandler.data.GetCurrentTeamList();

			_comboList.Clear();

			float eachCreatureAttackDamage = 0.0f;
			float allDamage = 0.0f;
			bool isDone = false;
			CreatureActivatior moveableCreature = null;
			CreatureActivatior allyCreature = null;

			// Runs the team's targeting pass for the evaluated creature before any tile is
			// simulated. The per-ally attack directions computed below are read after it.
			CreatureActivatior.GetAllCreatureTargetListCurrentTeam(selectCreature, false);

			List<int> moveableTileIndexList = null;
			// 타일 인덱스 리스트가 있는 경우 리턴(Ex) 돌진기 사용시 가능 타일 리스트 제공
			if (null != tileIndexList)
			{
				moveableTileIndexList = tileIndexList;
			}
			else
			{
				moveableTileIndexList = new List<int>();
				TileHandler.GetMoveableTileList(selectCreature, moveableTileIndexList);
			}

			for (int i = 0; i < moveableTileIndexList.Count; i++)
			{
				// Finds the targets attackable from this tile and fills
				// selectCreature.attackableTargets. With none, the creature's damage data is
				// cleared and the tile is skipped without an entry.
				if (selectCreature.FindAttackableTargetList(moveableTileIndexList[i], false) == 0)
				{
					selectCreature.ClearDamageData();
					continue;
				}

				for (int j = 0; j < selectCreature.attackableTargets.Count; j++)
				{
					isDone = false;
					moveableCreature = selectCreature.attackableTargets[j];
					// The direction is computed as if the creature stood on the candidate tile.
					// GetAttackDirCount turns it into how many attacks the creature makes in that
					// direction.
					moveCreatureAttackDir = TileHandler.GetAttackDirectionTargetTile(selectCreature, moveableCreature, moveableTileIndexList[i], true);
					moveCreatureAtkCount = selectCreature.GetAttackDirCount(moveCreatureAttackDir);

					if (null != _comboList)
					{
						_comboList.Clear();
					}

					// 콤보 체크
					for (int k = 0; k < selectTeamCreatures.Count; k++)
					{
						if (selectTeamCreatures[k] == selectCreature)
						{
							continue;
						}

						allyCreature = selectTeamCreatures[k];
						_comboList.Add(allyCreature);

						creatureAttackDir = TileHandler.GetAttackDirection(allyCreature, moveableCreature, true);
						atkCount = allyCreature.GetAttackDirCount(creatureAttackDir);
						if (atkCount > 0)
						{
							moveableCreature.comboPoint += atkCount;
						}

						isDone = true;
					}

					if (isDone)
					{
						// When any teammate exists, the mover's own attack count is added as well.
						// For example, a mover with 2 attacks and one ally with 1 raise comboPoint
						// by 3, ally first.
						moveableCreature.comboPoint += moveCreatureAtkCount;
					}

					// 일단 원래 캐릭터가 공격한다
					for (int k = 0; k < moveCreatureAtkCount; k++)
					{
						selectCreature.ComposeAttackDamage(moveableCreature, moveCreatureAttackDir, false, true);
						selectCreature.ComposePierceDamage(moveableCreature, moveCreatureAttackDir, false);
					}

					eachCreatureAttackDamage += selectCreature.GetAllAttackDamage(moveableCreature);

					// 콤보가 된다면 콤보 캐릭터들이 공격
					for (int k = 0; k < _comboList.Count; k++)
					{
						creatureAttackDir = TileHandler.GetAttackDirection(_comboList[k], moveableCreature, true);
						atkCount = _comboList[k].GetAttackDirCount(creatureAttackDir);

						for (int l = 0; l < atkCount; l++)
						{
							_comboList[k].ComposeAttackDamage(moveableCreature, creatureAttackDir, false, true);
							_comboList[k].ComposePierceDamage(moveableCreature, creatureAttackDir, false);
						}

						eachCreatureAttackDamage += _comboList[k].GetAllAttackDamage(moveableCreature);
					}
				}

				// eachCreatureAttackDamage has summed every target hit from this tile, so the
				// tile's score is the total over all targets, not the best single target.
				allDamage += eachCreatureAttackDamage;

				if (allDamage > 0)
				{
					TileInfoDamage tileInfoDamage = new TileInfoDamage(selectCreature, moveableTileIndexList[i], allDamage);

					_tileInfoListForDamageTemp.Add(tileInfoDamage);
				}

				// Resets the sums and all creatures' combat and damage data so the next tile
				// starts from zero rather than stacking this tile's results.
				eachCreatureAttackDamage = 0.0f;
				allDamage = 0.0f;
				CreatureActivatior.ClearAllCreatureCombatData();
				CreatureActivatior.ClearAllCreatureDamageData();
			}
		}

		/// <summary>
		/// Boss-map simulation for a player creature. The target is always the first red-team
		/// creature, and damage is scored per attackable tile, with teammates joining only when
		/// they can also attack that same tile.
		/// </summary>
		private void GetAttackDamageToBigBoss(CreatureActivatior selectCreature, List<int> tileIndexList)
		{
			AttackDir moveCreatureAttackDir = AttackDir.Start;
			int moveCreatureAtkCount = 0;
			AttackDir creatureAttackDir = AttackDir.Start;
			int atkCount = 0;
			CreatureActivatior mimi = null;
			Tile mimiTileInfo = null;
			Tile allyTileInfo = null;
			bool isDone = false;

			float eachCreatureAttackDamage = 0.0f;
			float allDamage = 0.0f;

			List<CreatureActivatior> selectTeamCreatures = GameHandler.data.GetCurrentTeamList();
			// Index 0 of the red team is used as the boss. This assumes the list is non-empty on
			// these maps.
			CreatureActivatior targetCreature = GameHandler.data.redTeamCreatures[0];

			CreatureActivatior.GetAllCreatureTargetListCurrentTeam(selectCreature, false);

			List<int> moveableTileIndexList = null;
			// 타일 인덱스 리스트가 있는 경우 리턴(Ex) 돌진기 사용시 가능 타일 리스트 제공
			if (null != tileIndexList)
			{
				moveableTileIndexList = tileIndexList;
			}
			else
			{
				moveableTileIndexList = new List<int>();
				TileHandler.GetMoveableTileList(selectCreature, moveableTileIndexList);
			}

			for (int i = 0; i < moveableTileIndexList.Count; i++)
			{
				// Per-tile reset of the mover's own data. The team-wide clear happens inside the
				// second pass below.
				selectCreature.ClearCombatData();
				selectCreature.ClearDamageData();

				// Here the creature's reachable attack tiles are collected, not creatures, and
				// they fill selectCreature.attackableTiles. A tile with none gives no entry.
				if (selectCreature.FindAttackableTileList(moveableTileIndexList[i], false) == 0)
				{
					continue;
				}

				// 보스몬스터가 콤보에 해당하는 칸에서 공격하는 경우 콤보 포인트를 추가 해줌
				for (int j = 0; j < selectCreature.attackableTiles.Count; j++)
				{
					mimiTileInfo = selectCreature.attackableTiles[j];
					moveCreatureAttackDir = TileHandler.GetAttackDirection(moveableTileIndexList[i], mimiTileInfo._tileId, selectCreature.GetCreatureGameData(), true);
					moveCreatureAtkCount = selectCreature.GetAttackDirCount(moveCreatureAttackDir);

					isDone = false;
					for (int k = 0; k < selectTeamCreatures.Count; k++)
					{
						mimi = selectTeamCreatures[k];

						if (mimi == selectCreature)
						{
							continue;
						}

						if (!mimi.IsAttackableCreature(false))
						{
							continue;
						}

						for (int l = 0; l < mimi.attackableTiles.Count; l++)
						{
							allyTileInfo = mimi.attackableTiles[l];
							if (mimiTileInfo._tileId != allyTileInfo._tileId)
							{
								continue;
							}

							creatureAttackDir = TileHandler.GetAttackDirection(mimi.GetCreatureGameData(), allyTileInfo._tileId, true);
							atkCount = mimi.GetAttackDirCount(creatureAttackDir);

							targetCreature.comboPoint += atkCount;

							isDone = true;
						}
					}

					if (isDone)
					{
						targetCreature.comboPoint += moveCreatureAtkCount;
					}
				}

				// 1. 보스가 공격할 수 있는 범위 안에 몬스터가 들어 있는 경우
				for (int j = 0; j < selectCreature.attackableTiles.Count; j++)
				{
					mimiTileInfo = selectCreature.attackableTiles[j];
					moveCreatureAttackDir = TileHandler.GetAttackDirection(moveableTileIndexList[i], mimiTileInfo._tileId, selectCreature.GetCreatureGameData(), true);
					moveCreatureAtkCount = selectCreature.GetAttackDirCount(moveCreatureAttackDir);

					// 콤보 체크
					for (int k = 0; k < selectTeamCreatures.Count; k++)
					{
						mimi = selectTeamCreatures[k];

						if (mimi == selectCreature)
						{
							continue;
						}

						if (!mimi.IsAttackableCreature(false))
						{
							continue;
						}

						for (int l = 0; l < mimi.attackableTiles.Count; l++)
						{
							allyTileInfo = mimi.attackableTiles[l];
							if (mimiTileInfo._tileId != allyTileInfo._tileId)
							{
								continue;
							}

							creatureAttackDir = TileHandler.GetAttackDirection(mimi.GetCreatureGameData(), allyTileInfo._tileId, true);
							atkCount = mimi.GetAttackDirCount(creatureAttackDir);

							for (int m = 0; m < atkCount; m++)
							{
								mimi.ComposeAttackDamage(targetCreature, creatureAttackDir, false, true);
								mimi.ComposePierceDamage(targetCreature, creatureAttackDir, false);
							}
						}

						// This runs once per teammate after its tile loop. It adds whatever damage
						// that teammate has composed on the boss so far.
						eachCreatureAttackDamage += mimi.GetAllAttackDamage(targetCreature);
					}

					// 일단 원래 캐릭터가 공격한다
					for (int k = 0; k < moveCreatureAtkCount; k++)
					{
						selectCreature.ComposeAttackDamage(targetCreature, moveCreatureAttackDir, false, true);
						selectCreature.ComposePierceDamage(targetCreature, moveCreatureAttackDir, false);
					}

					eachCreatureAttackDamage += selectCreature.GetAllAttackDamage(targetCreature);

					// Clearing after each attackable tile keeps damage from one attack tile from
					// carrying into the next, since every tile is composed against the same boss
					// creature.
					CreatureActivatior.ClearAllCreatureCombatData();
					CreatureActivatior.ClearAllCreatureDamageData();
				}

				allDamage += eachCreatureAttackDamage;

				// Only tiles with positive total damage become candidates. For example, two attack
				// tiles worth 40 and 25 give a single entry of 65 for this destination.
				if (allDamage > 0.0f)
				{
					TileInfoDamage tileInfoDamage = new TileInfoDamage(selectCreature, moveableTileIndexList[i], allDamage);

					_tileInfoListForDamageTemp.Add(tileInfoDamage);
				}

				eachCreatureAttackDamage = 0.0f;
				allDamage = 0.0f;
			}
		}

		////////////////////////////////////////////////////////////////////////////////////////////////////
		// 무브 크리쳐 찾기
		private AIResult SelectRandomMoveCreature(List<CreatureActivatior> teamCreatures)
		{
			CreatureActivatior selectCreature = null;
			List<int> checkTryIndex = new List<int>();

			List<int> moveableTileIndexList = new List<int>();

			int randomCreatureArr = -1;

			if (teamCreatures.Count == 1)
			{
				// GetMoveableTileList also returns the number of tiles found, so a single creature
				// with no moves ends the search immediately.
				if (TileHandler.GetMoveableTileList(teamCreatures[0], moveableTileIndexList) == 0)
				{
					return new AIResult(null, -1);
				}

				selectCreature = teamCreatures[0];
			}
			else
			{
				// Retries random picks until a creature with moves is found. Indices that had no
				// moves are recorded once each, so the loop stops after every index has failed.
				while (true)
				{
					moveableTileIndexList.Clear();

					randomCreatureArr = Util.RANDOM.GetRandom(0, teamCreatures.Count);

					// Clamps the index in case the random helper returns its upper value, so the
					// list access stays in range.
					if (randomCreatureArr >= teamCreatures.Count)
					{
						randomCreatureArr = teamCreatures.Count - 1;
					}

					selectCreature = teamCreatures[randomCreatureArr];

					TileHandler.GetMoveableTileList(selectCreature, moveableTileIndexList);
					if (moveableTileIndexList.Count == 0)
					{
						// Exists keeps duplicates out, so repeated picks of the same stuck
						// creature do not count twice toward the exit check.
						if (false == checkTryIndex.Exists(x => x == randomCreatureArr))
						{
							checkTryIndex.Add(randomCreatureArr);
						}
					}
					else
					{
						break;
					}

					// 마지막 체크
					if (checkTryIndex.Count == teamCreatures.Count)
					{
						return new AIResult(null, -1);
					}
				}
			}

			// The chosen creature's tile list is non-empty at this point, so the clamped index
			// always names a real tile.
			int randomTileArr = Util.RANDOM.GetRandom(0, moveableTileIndexList.Count);

			if (randomTileArr >= moveableTileIndexList.Count)
			{
				randomTileArr = moveableTileIndexList.Count - 1;
			}

			return new AIResult(selectCreature, moveableTileIndexList[randomTileArr]);
		}

		// 크리쳐 랜덤 무브
		private AIResult RandomMoveCreature(CreatureActivatior selectCreature)
		{
			CreatureActivatior creatureActivator = null;
			List<int> moveableTileIndexList = new List<int>();

			TileHandler.GetMoveableTileList(creatureActivator, moveableTileIndexList);

			if (moveableTileIndexList.Count == 0)
			{
				return new AIResult(null, -1);
			}

			int randomTileArr = Util.RANDOM.GetRandom(0, moveableTileIndexList.Count);

			if (randomTileArr >= moveableTileIndexList.Count)
			{
				randomTileArr = moveableTileIndexList.Count - 1;
			}

			return new AIResult(creatureActivator, moveableTileIndexList[randomTileArr]);
		}

		// 크리쳐 랜덤으로 선택
		private CreatureActivatior SelectRandomCreature(List<CreatureActivatior> teamCreatures)
		{
			CreatureActivatior moveableCreature = null;

			if (teamCreatures.Count == 1)
			{
				moveableCreature = teamCreatures[0];
			}
			else
			{
				int randomCreatureIndex = -1;
				randomCreatureIndex = Util.RANDOM.GetRandom(0, teamCreatures.Count);

				moveableCreature = teamCreatures[randomCreatureIndex];
			}

			return moveableCreature;
		}

		// 특정 타일에 에베완료 스킬 사용시 타겟된 타일 수
		private int GetChargeSkillTargetCount(CreatureActivatior attacker, int moveableTileId)
		{
			List<int> tileIndexList = null;
			tileIndexList = GameHandler.skillFunc.FindSkillRangeTileIndexes(attacker, moveableTileId, attacker.GetCreatureskill().skillId);
			// The target list is computed for the same range. The loop below counts tiles, so a
			// creature spanning several range tiles is counted once per tile.
			List<CreatureActivatior> TargetCreatureList = GameHandler.skillFunc.FindSkillTargets(attacker, tileIndexList, attacker.GetCreatureskill().skillId);

			// 자기 자신의 타일은 제외
			int targetCount = 0;
			for (int i = 0; i < tileIndexList.Count; ++i)
			{
				// Excludes the tile the attacker stands on now, because after the charge move that
				// tile is vacated.
				if (tileIndexList[i] == attacker.GetCreatureGameData().tileIndexArray[0])
				{
					continue;
				}

				if (tileIndexList[i] == moveableTileId)
				{
					continue;
				}

				// 먼저 TileId로 Crearue를 얻어오고
				Tile tileInfo = GameHandler.data.GetTileInfo(tileIndexList[i]);
				if (null == tileInfo)
				{
					continue;
				}

				// 타겟 리스트에 포함되어 있는지 비교!!
				for (int j = 0; j < TargetCreatureList.Count; ++j)
				{
					if (tileInfo._linkedCreature == TargetCreatureList[j])
					{
						targetCount++;
						// Breaks after the first match, so one tile contributes at most 1.
						break;
					}
				}
			}

			return targetCount;
		}

		// Defender형 몬스터 찾기
		private void FindDefenderCreature(List<CreatureActivatior> teamCreatures)
		{
			_defenderInfoList.Clear();

			for (int i = 0; i < teamCreatures.Count; i++)
			{
				if (TableCreature.GetType(teamCreatures[i].GetCreatureGameData().tableIndex) == CreatureStatType.Defender)
				{
					DefenderInfo defenderInfo;
					defenderInfo._creature = teamCreatures[i];
					defenderInfo._defense = teamCreatures[i].GetCreatureGameData().defense;

					_defenderInfoList.Add(defenderInfo);
				}
			}

			// 방어력 높은 순으로 정렬
			if (_defenderInfoList.Count > 1)
			{
				// Sorts by defense, highest first. For example, defenses 12, 20 and 15 become 20,
				// 15, 12.
				_defenderInfoList.Sort((defenderinfo_1, defenderinfo_2) => { return defenderinfo_2._defense.CompareTo(defenderinfo_1._defense); });
			}
		}

		//////////////////////////////////////////////////////////////////////////////////////
		public class PvPAIFirstMove
		{
			public PVP_AIMOVE_STATE _statePlayer = PVP_AIMOVE_STATE.NONE;
			public PVP_AIMOVE_STATE _stateEnemy = PVP_AIMOVE_STATE.NONE;

			// PvP AI - 첫턴에는 탱커 캐릭을 이동시킨다.
			public void EnablePvPFirstAIMove()
			{
				// Arming happens only in the BattleField region, only for the side whose turn it
				// is and that side's AI mode, and only from NONE. Once ProcessAI marks a side
				// COMPLETE, this method does not arm it again.
				if (GameHandler.data.regionType != RegionType.BattleField)
				{
					return;
				}

				// 플레이어의 경우
				if (GameHandler.data.currentTeam == GameHandler.data.playerTeam)
				{
					// 자동이 아니면 리턴
					if (!GameHandler.data.isPlayerAIMode)
					{
						return;
					}

					if (_statePlayer != PVP_AIMOVE_STATE.NONE)
					{
						return;
					}

					_statePlayer = PVP_AIMOVE_STATE.FIRST_DEFENDER_ATK_PLAYER;
				}
				// 에너미의 경우
				else
				{
					// 자동이 아니면 리턴
					if (!GameHandler.data.isEnemyAIMode)
					{
						return;
					}

					if (_stateEnemy != PVP_AIMOVE_STATE.NONE)
					{
						return;
					}

					_stateEnemy = PVP_AIMOVE_STATE.FIRST_DEFENDER_ATK_ENEMY;
				}
			}
		}
	}
}
