using System.Collections.Generic;
using UnityEngine;

namespace Creatures
{
	/// <summary>
	/// 스킬 범위, 대상, 데미지 공식.
	/// 범위는 123_Range 의 방향별 길이(레드팀은 좌우 반전, whole == 1 이면 전체)로 시전 타일에서 펼친다.
	/// </summary>
	public class SkillHandlerFunc : MonoBehaviour
	{
		#region 범위

		/// <summary>
		/// 스킬 범위 타일 (시전 타일 포함, 빅보스는 2x2 전체에서 펼친다). 필드/오브젝트 스킬은 caster 가 null.
		/// </summary>
		public List<int> FindSkillRangeTileIndexes(CreatureActivatior caster, int tileId, int skillId)
		{
			return FindRangeTileIndexes(caster, tileId, TableCreatureSkill.GetRange(skillId));
		}

		/// <summary>
		/// 오브젝트 발동 범위 (210_Object 의 activeRange)
		/// </summary>
		public List<int> FindActiveRangeTileIndexes(int baseTileId, int activeRangeIndex)
		{
			return FindRangeTileIndexes(null, baseTileId, activeRangeIndex);
		}

		/// <summary>
		/// 방향별 범위 길이 (레드팀은 좌우 반전)
		/// </summary>
		public Dictionary<AttackDir, int> GetSkillRangeAndDirection(CreatureActivatior caster, int rangeNo)
		{
			Dictionary<AttackDir, int> range = new Dictionary<AttackDir, int>();
			for (AttackDir dir = AttackDir.TopLeft; dir < AttackDir.End; dir++)
				range[dir] = 0;

			if (!TableRange.GetSheet().ContainsKey(rangeNo))
				return range;

			bool isFlip = null != caster && caster.GetCreatureGameData().teamSide == TeamEnum.RedTeam;

			SetRangeLength(range, AttackDir.TopLeft, TableRange.GetTileLT(rangeNo), isFlip);
			SetRangeLength(range, AttackDir.Top, TableRange.GetTileT(rangeNo), isFlip);
			SetRangeLength(range, AttackDir.TopRight, TableRange.GetTileRT(rangeNo), isFlip);
			SetRangeLength(range, AttackDir.Left, TableRange.GetTileL(rangeNo), isFlip);
			SetRangeLength(range, AttackDir.Right, TableRange.GetTileR(rangeNo), isFlip);
			SetRangeLength(range, AttackDir.BottomLeft, TableRange.GetTileLB(rangeNo), isFlip);
			SetRangeLength(range, AttackDir.Bottom, TableRange.GetTileB(rangeNo), isFlip);
			SetRangeLength(range, AttackDir.BottomRight, TableRange.GetTileRB(rangeNo), isFlip);

			return range;
		}

		/// <summary>
		/// 각 방향 범위의 끝 타일 (직선 이펙트 위치)
		/// </summary>
		public List<int> GetSkillRangeLastTiles(CreatureActivatior caster, int tileId, int skillId)
		{
			List<int> lastTiles = new List<int>();
			int rangeNo = TableCreatureSkill.GetRange(skillId);
			Dictionary<AttackDir, int> range = GetSkillRangeAndDirection(caster, rangeNo);
			List<int> origins = GetOriginTiles(caster, tileId);

			foreach (KeyValuePair<AttackDir, int> pair in range)
			{
				if (pair.Value <= 0)
					continue;

				for (int o = 0; o < origins.Count; o++)
				{
					int lastTile = -1;
					int current = origins[o];
					for (int step = 0; step < pair.Value; step++)
					{
						int next = GetNextTileId(current, pair.Key);
						if (next == -1)
							break;

						current = next;
						if (!origins.Contains(current))
							lastTile = current;
					}

					if (lastTile != -1 && !lastTiles.Contains(lastTile))
						lastTiles.Add(lastTile);
				}
			}

			return lastTiles;
		}

		/// <summary>
		/// 시전 타일에서 대상이 있는 방향
		/// </summary>
		public AttackDir GetSkillDirection(CreatureActivatior target, int tileId, Dictionary<AttackDir, int> range)
		{
			int targetTileId = target.GetCreatureGameData().tileIndexArray[0];

			//범위의 어느 방향 줄에 있는지
			foreach (KeyValuePair<AttackDir, int> pair in range)
			{
				int current = tileId;
				for (int step = 0; step < pair.Value; step++)
				{
					current = GetNextTileId(current, pair.Key);
					if (current == -1)
						break;

					if (current == targetTileId)
						return pair.Key;
				}
			}

			//줄 밖이면 좌표 차이로
			int xCount = GameHandler.data.tileXCount;
			int dx = (targetTileId % xCount) - (tileId % xCount);
			int dy = (targetTileId / xCount) - (tileId / xCount);
			return GetDirByDelta(dx, dy);
		}

		/// <summary>
		/// 넉백 도착 타일 : 방향의 다음 타일이 비어있으면 그 타일, 아니면 제자리
		/// </summary>
		public int FindKnockbackTileIndex(int tileIndex, AttackDir dir)
		{
			if (dir <= AttackDir.Start || dir >= AttackDir.End)
				return tileIndex;

			Tile next = GameHandler.data.GetTileInfo(GetNextTileId(tileIndex, dir));
			if (null == next)
				return tileIndex;

			if (next._attribute != TileAttr.Empty || null != next._linkedCreature)
				return tileIndex;

			if (null != next._tileObjectInfo && !next._tileObjectInfo.IsMoveableObject())
				return tileIndex;

			return next._tileId;
		}

		#endregion

		#region 대상

		/// <summary>
		/// 범위 타일 위의 스킬 대상
		/// </summary>
		public List<CreatureActivatior> FindSkillTargets(CreatureActivatior caster, List<int> tileIds, int skillId)
		{
			return FindTargets(caster, tileIds, skillId, false);
		}

		/// <summary>
		/// 범위 표시용 대상 (게이지 체력 기준)
		/// </summary>
		public List<CreatureActivatior> FindSkillRangeTargets(CreatureActivatior caster, List<int> tileIds, int skillId)
		{
			return FindTargets(caster, tileIds, skillId, true);
		}

		/// <summary>
		/// 대상 타일 표시 (차지 스킬)
		/// </summary>
		public SkillRangeMark CheckSkillTargetTileCharging(int tileId, int skillId, TeamEnum currentTeam, bool isChain)
		{
			Tile tile = GameHandler.data.GetTileInfo(tileId);
			if (null == tile)
				return null;

			return GameHandler.skillEffect.ShowSkillTargetMark(tile, GameHandler.skillEffect.skillMarkRootcharging, IsEnemyMark(tile, skillId, currentTeam));
		}

		/// <summary>
		/// 대상 타일 표시
		/// </summary>
		public SkillRangeMark CheckSkillTargetTile(int tileId, int skillId, TeamEnum currentTeam, bool isChain)
		{
			Tile tile = GameHandler.data.GetTileInfo(tileId);
			if (null == tile)
				return null;

			return GameHandler.skillEffect.ShowSkillTargetMark(tile, null, IsEnemyMark(tile, skillId, currentTeam));
		}

		public bool IsHaveChainSkill(int skillId)
		{
			if (skillId <= 0)
				return false;

			return TableCreatureSkill.GetChainedSkillNo(skillId) > 0;
		}

		#endregion

		#region 시간

		/// <summary>
		/// 이펙트 시작부터 수치 적용까지 (발동 이펙트, 연속 분사 지연, 후속 이펙트)
		/// </summary>
		public float GetSkillEffectWaitTime(int skillId, List<int> rangeTileIds, List<CreatureActivatior> targets)
		{
			float waitTime = TableCreatureSkill.GetActiveEffectTime(skillId);

			int sprayCount = 1;
			switch (TableCreatureSkill.GetActiveEffectTarget(skillId))
			{
				case EffectTargetType.Target:
					sprayCount = (null != targets && targets.Count > 0) ? targets.Count : (null != rangeTileIds ? rangeTileIds.Count : 0);
					break;
				case EffectTargetType.Tile:
				case EffectTargetType.ExceptOnTile:
					sprayCount = null != rangeTileIds ? rangeTileIds.Count : 0;
					break;
				case EffectTargetType.WideRandom:
					sprayCount = GameHandler.skillEffect.posArray.Count;
					break;
			}

			if (TableCreatureSkill.GetActiveEffectSpray(skillId) == EffectSprayType.Serial && sprayCount > 1)
				waitTime += (sprayCount - 1) * GameHandler.direction.skillValue._skillSerialDelay;

			waitTime += TableCreatureSkill.GetAfterEffectTime(skillId);

			return waitTime;
		}

		/// <summary>
		/// 수치 적용 연출 시간 (데미지 글자, 흡혈 회복, 넉백, 버프)
		/// </summary>
		public float GetApplySkillValueTime(CreatureActivatior caster, int skillId, int tileId, List<int> targetIds)
		{
			bool isHaveTarget = false;
			if (null != targetIds)
			{
				for (int i = 0; i < targetIds.Count; i++)
				{
					Tile tile = GameHandler.data.GetTileInfo(targetIds[i]);
					if (null != tile && null != tile._linkedCreature)
					{
						isHaveTarget = true;
						break;
					}
				}
			}

			if (TableCreatureSkill.GetPrimaryType(skillId) != SkillPrimaryType.Active)
				return 1.0f;

			if (!isHaveTarget)
				return 0.0f;

			float applyTime = GameHandler.damage.GetShowSkillDamageTime(skillId, 0.75f);

			switch (TableCreatureSkill.GetSecondaryType(skillId))
			{
				case SkillSecondaryType.DamageMultiAndRecovery:
					applyTime += GameHandler.direction.skillValue._recoverHpTime;
					break;
				case SkillSecondaryType.KnockBack:
					applyTime += GameHandler.direction.skillValue._knockbackTime;
					break;
			}

			if (applyTime < TableCreatureSkill.GetAddEffectTime(skillId))
				applyTime = TableCreatureSkill.GetAddEffectTime(skillId);

			return applyTime;
		}

		#endregion

		#region 공식

		/// <summary>
		/// 고정 데미지 : (값 + 레벨 증가 + 강화 증가 - 방어력) x 속성
		/// </summary>
		public float SKILLDAMAGE_FORMULA_DamageValue(int skillId, int skillLevel, int skillUpgradeLevel, CreatureActivatior target, bool isIgnoreDefense)
		{
			float damage = Util.GameContents.GetSkillValue(skillId, skillLevel, skillUpgradeLevel);

			if (!isIgnoreDefense)
				damage -= target.GetCreatureGameData().defense;

			damage *= CreatureDamageBase.GetElementalRate(TableCreatureSkill.GetElemental(skillId), target.GetCreatureGameData().elemental);

			return damage;
		}

		/// <summary>
		/// 배수 데미지 : (공격력 x (배수 + 레벨 증가 + 강화 증가) - 방어력) x 속성
		/// </summary>
		public float SKILLDAMAGE_FORMULA_DamageMulti(int skillId, int skillLevel, int skillUpgradeLevel, CreatureActivatior caster, CreatureActivatior target, bool isIgnoreDefense)
		{
			float damage = caster.GetCreatureGameData().attack * Util.GameContents.GetSkillMulti(skillId, skillLevel, skillUpgradeLevel);

			if (!isIgnoreDefense)
				damage -= target.GetCreatureGameData().defense;

			damage *= CreatureDamageBase.GetElementalRate(TableCreatureSkill.GetElemental(skillId), target.GetCreatureGameData().elemental);

			return damage;
		}

		/// <summary>
		/// 시전자의 스킬 데미지 증가 버프 (리더 + 길드 + 버프)
		/// </summary>
		public float SKILLDAMAGE_FORMULA_BuffSkillIncreaseMulti(CreatureActivatior caster, ref float value)
		{
			if (null == caster)
				return value;

			CreatureGameData gameData = caster.GetCreatureGameData();
			float increaseMulti = gameData.buffDataLeader._skillDamageIncreaseMulti +
								  gameData.buffDataGuild._skillDamageIncreaseMulti +
								  gameData.buffData._skillDamageIncreaseMulti;

			value *= 1.0f + increaseMulti;
			return value;
		}

		/// <summary>
		/// 대상의 데미지 감소 버프 (리더 + 길드 + 버프, 최대 100%)
		/// </summary>
		public float SKILLDAMAGE_FORMULA_BuffDamageReduce(CreatureActivatior target, ref float value)
		{
			if (null == target)
				return value;

			CreatureGameData gameData = target.GetCreatureGameData();
			float reduceRatio = gameData.buffDataLeader._damageReduceRatio +
								gameData.buffDataGuild._damageReduceRatio +
								gameData.buffData._damageReduceRatio;

			reduceRatio = Mathf.Clamp(reduceRatio, 0.0f, 1.0f);

			value *= 1.0f - reduceRatio;
			return value;
		}

		/// <summary>
		/// 회복량 : 고정값 또는 최대 체력 비율, 회복 방해만큼 줄어든다.
		/// </summary>
		public int SKILLDAMAGE_FORMULA_Heal(int skillId, int skillLevel, int skillUpgradeLevel, CreatureActivatior target, SKILL_VALUETYPE valueType)
		{
			float heal = 0.0f;
			int maxHP = target.GetCreatureGameData().maxHP;

			if (valueType == SKILL_VALUETYPE.Value)
			{
				heal = Util.GameContents.GetSkillValue(skillId, skillLevel, skillUpgradeLevel);
			}
			else
			{
				heal = TableCreatureSkill.GetResultHealRatio(skillId, maxHP);
				heal += maxHP * ((skillLevel - 1) * TableCreatureSkill.GetIncreaseRatio(skillId));
			}

			heal *= 1.0f - target.GetCreatureGameData().buffData._healInterruptRatio;

			int result = Mathf.FloorToInt(heal);
			if (result < 0)
				result = 0;

			return result;
		}

		/// <summary>
		/// 추가 고정 데미지 (방어력, 속성 무시)
		/// </summary>
		public int SKILLDAMAGE_FORMULA_PureAddDamage(int skillId, int skillLevel, int skillUpgradeLevel, CreatureActivatior target)
		{
			int damage = Mathf.FloorToInt(Util.GameContents.GetSkillValue(skillId, skillLevel, skillUpgradeLevel));
			if (damage < 0)
				damage = 0;

			return damage;
		}

		#endregion

		#region private

		private List<int> FindRangeTileIndexes(CreatureActivatior caster, int tileId, int rangeNo)
		{
			List<int> tileIds = new List<int>();
			int tileCount = GameHandler.data.GetTileCount();

			if (TableRange.GetSheet().ContainsKey(rangeNo) && TableRange.GetWhole(rangeNo) == 1)
			{
				for (int i = 0; i < tileCount; i++)
					tileIds.Add(i);

				return tileIds;
			}

			List<int> origins = GetOriginTiles(caster, tileId);
			tileIds.AddRange(origins);

			Dictionary<AttackDir, int> range = GetSkillRangeAndDirection(caster, rangeNo);
			foreach (KeyValuePair<AttackDir, int> pair in range)
			{
				for (int o = 0; o < origins.Count; o++)
				{
					int current = origins[o];
					for (int step = 0; step < pair.Value; step++)
					{
						current = GetNextTileId(current, pair.Key);
						if (current == -1)
							break;

						if (!tileIds.Contains(current))
							tileIds.Add(current);
					}
				}
			}

			return tileIds;
		}

		/// <summary>
		/// 범위의 시작 타일 : 빅보스는 2x2, 그 밖에는 한 칸
		/// </summary>
		private List<int> GetOriginTiles(CreatureActivatior caster, int tileId)
		{
			List<int> origins = new List<int>();
			if (!TileHandler.VerifyTileInMaxTile(tileId))
				return origins;

			origins.Add(tileId);

			if (null != caster && caster.IsBigBoss())
			{
				int xCount = GameHandler.data.tileXCount;
				int[] blockTiles = new int[] { tileId + 1, tileId + xCount, tileId + xCount + 1 };
				for (int i = 0; i < blockTiles.Length; i++)
				{
					if (TileHandler.VerifyTileInMaxTile(blockTiles[i]) && !origins.Contains(blockTiles[i]))
						origins.Add(blockTiles[i]);
				}
			}

			return origins;
		}

		/// <summary>
		/// 방향의 다음 칸 (비어 있어도), 보드 밖이면 -1 (TileHandler.FindTileByAttackDir 는 빈 칸이면 null 이다)
		/// </summary>
		private static int GetNextTileId(int tileId, AttackDir dir)
		{
			int xCount = GameHandler.data.tileXCount;
			int x = tileId % xCount;
			int y = tileId / xCount;

			switch (dir)
			{
				case AttackDir.TopLeft:		x--; y--;	break;
				case AttackDir.Top:			y--;		break;
				case AttackDir.TopRight:	x++; y--;	break;
				case AttackDir.Left:		x--;		break;
				case AttackDir.Right:		x++;		break;
				case AttackDir.BottomLeft:	x--; y++;	break;
				case AttackDir.Bottom:		y++;		break;
				case AttackDir.BottomRight:	x++; y++;	break;
				default:					return -1;
			}

			if (tileId < 0 || x < 0 || x >= xCount || y < 0 || y >= GameHandler.data.tileYCount)
				return -1;

			return y * xCount + x;
		}

		private void SetRangeLength(Dictionary<AttackDir, int> range, AttackDir dir, int length, bool isFlip)
		{
			if (length < 0)
				length = 0;

			AttackDir saveDir = isFlip ? TableDirection.GetFlipDirection(dir) : dir;
			range[saveDir] = length;
		}

		private List<CreatureActivatior> FindTargets(CreatureActivatior caster, List<int> tileIds, int skillId, bool isApplyGaugeHP)
		{
			List<CreatureActivatior> targets = new List<CreatureActivatior>();
			if (null == tileIds || skillId <= 0)
				return targets;

			SkillPrimaryType primaryType = TableCreatureSkill.GetPrimaryType(skillId);
			SkillSecondaryType secondaryType = TableCreatureSkill.GetSecondaryType(skillId);
			RaceType targetRace = TableCreatureSkill.GetTargetRace(skillId);
			ElementalType targetElemental = TableCreatureSkill.GetTargetElemental(skillId);
			CreatureStatType targetClass = TableCreatureSkill.GetTargetClass(skillId);
			float hpRatioAbove = TableCreatureSkill.GetTargetHpRatioAbove(skillId);
			float hpRatioBelow = TableCreatureSkill.GetTargetHpRatioBelow(skillId);

			for (int i = 0; i < tileIds.Count; i++)
			{
				Tile tile = GameHandler.data.GetTileInfo(tileIds[i]);
				if (null == tile || null == tile._linkedCreature)
					continue;

				CreatureActivatior target = tile._linkedCreature;
				if (targets.Contains(target))
					continue;

				//살아있는 대상
				int hp = isApplyGaugeHP ? target.GetGaugeHp() : target.GetCreatureHp();
				if (hp <= 0)
					continue;

				//팀 : 공격/디버프는 상대팀, 버프는 같은팀 (필드 스킬은 양팀)
				if (null != caster)
				{
					bool isSameTeam = target.GetCreatureGameData().teamSide == caster.GetCreatureGameData().teamSide;
					if (primaryType == SkillPrimaryType.Buff && !isSameTeam)
						continue;
					if (primaryType != SkillPrimaryType.Buff && isSameTeam)
						continue;
				}

				//종족, 속성 (AddDamageMultiByTarget 은 추가 데미지 조건으로만 쓴다)
				if (secondaryType != SkillSecondaryType.AddDamageMultiByTarget)
				{
					if (targetRace != RaceType.None && target.GetCreatureGameData().raceType != targetRace)
						continue;
					if (targetElemental != ElementalType.None && target.GetCreatureGameData().elemental != targetElemental)
						continue;
				}

				//클래스
				if (targetClass != CreatureStatType.None && targetClass != CreatureStatType.All &&
					TableCreature.GetType(target.GetCreatureGameData().tableIndex) != targetClass)
					continue;

				//체력 비율
				float hpRatio = (float)hp / Mathf.Max(1, target.GetCreatureGameData().maxHP);
				if (hpRatioAbove > 0.0f && hpRatio < hpRatioAbove)
					continue;
				if (hpRatioBelow > 0.0f && hpRatio > hpRatioBelow)
					continue;

				targets.Add(target);
			}

			return targets;
		}

		/// <summary>
		/// 표시 색 : 현재 팀에게 해로운 스킬이면 적 표시
		/// </summary>
		private bool IsEnemyMark(Tile tile, int skillId, TeamEnum currentTeam)
		{
			if (null != tile._linkedCreature)
				return tile._linkedCreature.GetCreatureGameData().teamSide != currentTeam;

			return TableCreatureSkill.GetPrimaryType(skillId) != SkillPrimaryType.Buff;
		}

		private static AttackDir GetDirByDelta(int dx, int dy)
		{
			int sx = dx > 0 ? 1 : (dx < 0 ? -1 : 0);
			int sy = dy > 0 ? 1 : (dy < 0 ? -1 : 0);

			if (sy < 0)
			{
				if (sx < 0) return AttackDir.TopLeft;
				if (sx > 0) return AttackDir.TopRight;
				return AttackDir.Top;
			}
			if (sy > 0)
			{
				if (sx < 0) return AttackDir.BottomLeft;
				if (sx > 0) return AttackDir.BottomRight;
				return AttackDir.Bottom;
			}
			if (sx < 0) return AttackDir.Left;
			if (sx > 0) return AttackDir.Right;

			return AttackDir.Start;
		}

		#endregion
	}
}
