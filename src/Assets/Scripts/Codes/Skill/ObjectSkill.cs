/*
 * Models a map object on a tile that casts its table-defined creature skill at creatures inside
 * its range. The constructor reads the object's type, range index and skill number from
 * TableObject and caches the range tiles once. UpdateSkillByStep serves only ActiveAndDestroy
 * objects and UpdateSkillByTurn serves every other type. In raid regions neither path fires for a
 * big boss. Destroy empties the cached range, after which no tile counts as in range.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Creatures
{
	public class ObjectSkill
	{
		private int _baseTileId = -1;
		private int _objectId = -1;
		private ObjectType _objectType;
		private int _activeRangeIndex = -1;
		private int _skillId = -1;
		/// <summary>
		/// Tiles covered by the active range around the base tile, filled once in the constructor.
		/// </summary>
		private List<int> _rangeTileIds;

		public ObjectSkill(int objectIndex, int tileId)
		{
			_baseTileId = tileId;
			_objectId = objectIndex;
			_objectType = TableObject.GetType(_objectId);
			_activeRangeIndex = TableObject.GetActiveRange(_objectId);
			_skillId = TableObject.GetObjectSkillNo(_objectId);
			_rangeTileIds = GameHandler.skillFunc.FindActiveRangeTileIndexes(_baseTileId, _activeRangeIndex);
		}

		public int baseTileId { get { return _baseTileId; } }
		public int objectId { get { return _objectId; } }
		public ObjectType objectType { get { return _objectType; } set { _objectType = value; } }
		public int activeRangeIndex { get { return _activeRangeIndex; } }
		public int skillId { get { return _skillId; } }
		public List<int> rangeTileIds { get { return _rangeTileIds; } }

		public string skillName()
		{
			// A skill number of -1 means the object has no skill, so the name is empty.
			if (_skillId == -1)
			{
				return string.Empty;
			}

			return TableCreatureSkill.GetName(_skillId);
		}

		public void Destroy()
		{
			_rangeTileIds.Clear();
		}

		/// <summary>
		/// Returns the delay reported by the skill call, or 0 when the object type, range or raid
		/// big-boss check rejects the creature.
		/// </summary>
		public float UpdateSkillByStep(int creatureTileIndex, bool isChainSkill)
		{
			if (_objectType != ObjectType.ActiveAndDestroy)
			{
				return 0;
			}

			if (IsInSkillRange(creatureTileIndex) == false)
			{
				return 0;
			}

			if (GameHandler.data.regionType == RegionType.Raid)
			{
				Tile tileTmp = GameHandler.data.GetTileInfo(creatureTileIndex);
				if (tileTmp._linkedCreature != null)
				{
					if (tileTmp._linkedCreature.IsBigBoss() == true)
					{
						return 0;
					}
				}
			}

			float skillDelay = 0;
			if (isChainSkill)
			{
				// The chained skill number comes from this object's skill, and the skill is cast
				// from the base tile with no activator.
				skillDelay = GameHandler.skill.UseChainSkill(/*creatureActivator*/null, TableCreatureSkill.GetChainedSkillNo(_skillId), _baseTileId, null, false);
			}
			else
			{
				skillDelay = GameHandler.skill.UseSkill(/*creatureActivator*/null, _skillId, _baseTileId, null, false);
			}

			return skillDelay;
		}

		public float UpdateSkillByTurn(List<CreatureActivatior> targets, bool isChainSkill)
		{
			if (_objectType == ObjectType.ActiveAndDestroy)
			{
				return 0;
			}

			float skillDelay = 0;
			// The first target that is in range and not a raid big boss casts the skill and ends
			// the loop, so one call casts at most once. Only the target's first tile index is
			// tested.
			for (int index = 0, loopCount = targets.Count; index < loopCount; ++index)
			{
				if (IsInSkillRange(targets[index].GetCreatureGameData().tileIndexArray[0]) == false)
				{
					continue;
				}
				if ((targets[index].IsBigBoss() == true) &&
					(GameHandler.data.regionType == RegionType.Raid))
				{
					continue;
				}

				if (isChainSkill)
				{
					GameHandler.skill.UseChainSkill(/*creatureActivator*/null, TableCreatureSkill.GetChainedSkillNo(_skillId), _baseTileId, null, false);
				}
				else
				{
					GameHandler.skill.UseSkill(/*creatureActivator*/null, _skillId, _baseTileId, null, false);
				}

				// The delay comes from the skill's run time, not from the skill call's return
				// value.
				skillDelay = GameHandler.direction.GetSkillRunTime(_skillId, isChainSkill);
				break;
			}

			return skillDelay;
		}

		/// <summary>
		/// Both ratio and value variants of heal-over-time and direct heal count as healing.
		/// </summary>
		public bool IsHealSkill()
		{
			SkillSecondaryType secondaryType = TableCreatureSkill.GetSecondaryType(_skillId);

			if (secondaryType == SkillSecondaryType.HotRatio)
				return true;

			if (secondaryType == SkillSecondaryType.HotValue)
				return true;

			if (secondaryType == SkillSecondaryType.HealRatio)
				return true;

			if (secondaryType == SkillSecondaryType.HealValue)
				return true;

			return false;
		}

		private bool IsInSkillRange(int creatureTileIndex)
		{
			return _rangeTileIds.Exists(delegate(int x){return x == creatureTileIndex;});
		}
	}
}
