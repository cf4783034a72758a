/*
 * Represents one field-triggered skill: its id, run count and target tile from TableCreatureSkill,
 * plus any random tiles it will hit. A run count of 0 means a single target point, fixed by the
 * table or picked with GetRandomInGame(0, 16) when the range is shown, and expanded by
 * FindSkillRangeTileIndexes. Any other run count draws that many random tiles from the dungeon.
 * ShowFieldSkillRange chooses and displays the tiles, and RunFieldSkill later casts on those same
 * stored tiles. Skill id -1 marks an empty slot that shows and runs nothing.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace Creatures
{
	public class FieldSkill : IDisposable
	{
		private int _skillId = -1;
		private int _skillRunCount = -1;
		private int _tileId = -1;
		private int _targetPhaseCount = -1;
		private List<int> _randomTileIndexes = new List<int>();

		public FieldSkill(int skillId, int targetPhaseCount)
		{
			_skillId = skillId;

			// For -1 the constructor returns early, so the run count, tile and target phase all
			// stay at -1.
			if (_skillId == -1)
			{
				return;
			}

			_skillRunCount = TableCreatureSkill.GetSkillRunCount(skillId);

			// An active point of RANDOM leaves _tileId at -1 until ShowFieldSkillRange picks one;
			// any other value is used directly as the tile id.
			if (TableCreatureSkill.GetSkillActivePoint(_skillId) != (int)ACTIVE_POINT.RANDOM)
			{
				_tileId = TableCreatureSkill.GetSkillActivePoint(_skillId);
			}

			_targetPhaseCount = targetPhaseCount;
		}

		public int skillId { get { return _skillId; } }
		public int targetPhaseCount { get { return _targetPhaseCount; } }
		public List<int> randomTileIndexes { get { return _randomTileIndexes; } }

		public void Dispose()
		{
			_randomTileIndexes.Clear();
			_randomTileIndexes = null;
		}

		/// <summary>
		/// For single-point skills this returns true when the range contains any tile. For
		/// random-tile skills it always returns false.
		/// </summary>
		public bool ShowFieldSkillRange()
		{
			if (_skillId == -1)
			{
				return false;
			}

			bool isTileControllingInRange = false;

			if (_skillRunCount == 0)
			{
				if (TableCreatureSkill.GetSkillActivePoint(_skillId) == (int)ACTIVE_POINT.RANDOM)
				{
					_tileId = Util.RANDOM.GetRandomInGame(0, 16);
				}

				List<int> skillRangeInTileIndexes = GameHandler.skillFunc.FindSkillRangeTileIndexes(null, _tileId, _skillId);

				if (skillRangeInTileIndexes.Count > 0)
				{
					isTileControllingInRange = true;
				}

				List<CreatureActivatior> skillTargets = GameHandler.skillFunc.FindSkillTargets(null, skillRangeInTileIndexes, _skillId);

				GameHandler.skillEffect.ShowFieldSkillRange(_tileId, skillRangeInTileIndexes, skillTargets);
			}
			else
			{
				// The list is cleared and refilled, so each call draws a new set of random tiles.
				_randomTileIndexes.Clear();
				GameHandler.dungeon.GetRandomTileList(_skillRunCount, _randomTileIndexes, false);

				List<CreatureActivatior> skillTargets = GameHandler.skillFunc.FindSkillTargets(null, _randomTileIndexes, _skillId);

				GameHandler.skillEffect.ShowFieldSkillRange(_tileId, _randomTileIndexes, skillTargets);
			}

			return isTileControllingInRange;
		}

		/// <summary>
		/// Restores the random tiles from given data. Single-point skills ignore it, because their
		/// tiles come from _tileId.
		/// </summary>
		public void SetFieldSkillRange(List<int> fieldSkillRanges)
		{
			if (_skillRunCount == 0)
				return;

			_randomTileIndexes.Clear();
			_randomTileIndexes.AddRange(fieldSkillRanges);
		}

		public List<int> GetFieldSkillRange()
		{
			// Returns the live list, so changes made by the caller affect later runs.
			return _randomTileIndexes;
		}

		/// <summary>
		/// A chain run casts only when the table gives a chained id above 0; otherwise the delay
		/// stays 0. A normal run passes true to UseFieldSkill when at least one target is found.
		/// </summary>
		public float RunFieldSkill(bool isChainSkill)
		{
			if (_skillId == -1)
			{
				return 0f;
			}

			float fieldSkilldelay = 0f;

			if (_skillRunCount == 0)
			{
				if (isChainSkill)
				{
					int chainedSkillId = TableCreatureSkill.GetChainedSkillNo(skillId);

					if (chainedSkillId > 0)
					{
						fieldSkilldelay += GameHandler.skill.UseChainSkill(
																/*creature*/null, 
																chainedSkillId, 
																_tileId, 
																null,
																false);
					}
				}
				else
				{
					bool isTileControllingInRange = false;

					List<int> skillRangeInTileIndexes = GameHandler.skillFunc.FindSkillRangeTileIndexes(null, _tileId, skillId);

					List<CreatureActivatior> skillTargets = GameHandler.skillFunc.FindSkillTargets(null, skillRangeInTileIndexes, skillId);

					if (skillTargets.Count > 0)
					{
						isTileControllingInRange = true;
					}

					fieldSkilldelay += GameHandler.skill.UseFieldSkill(skillId, _tileId, null, isTileControllingInRange);
				}
			}
			else
			{
				bool isTileControllingInRange = false;
				
				if (isChainSkill)
				{
					int chainedSkillId = TableCreatureSkill.GetChainedSkillNo(skillId);

					if (chainedSkillId > 0)
					{
						// Random-tile chains pass -1 as the tile and the stored random tiles
						// instead.
						fieldSkilldelay = GameHandler.skill.UseChainSkill(
																/*creature*/null, 
																chainedSkillId, 
																-1, 
																_randomTileIndexes,
																false);
					}
				}
				else
				{
					List<CreatureActivatior> skillTargets = GameHandler.skillFunc.FindSkillTargets(null, _randomTileIndexes, skillId);

					if (skillTargets.Count > 0)
					{
						isTileControllingInRange = true;
					}

					fieldSkilldelay = GameHandler.skill.UseFieldSkill(skillId, -1, _randomTileIndexes, isTileControllingInRange);
				}
			}
			
			return fieldSkilldelay;
		}

		/// <summary>
		/// A skill is usable when it has a real id, meaning the slot is not empty (-1).
		/// </summary>
		public bool IsUseableSkill()
		{
			return _skillId != -1;
		}
	}
}
