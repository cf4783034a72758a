/*
 * Builds an ordered list of FieldSkill entries and tracks the current entry with _orderIndex. A
 * list can be copied from another set, made from raw skill ids, drawn at random against the battle
 * field table, or, once sudden death begins, built from per-map turn and skill lists. In the
 * normal step UpdateFieldSkill cycles the index through the list. In sudden death it picks the
 * entry whose target phase equals the current phase, or -1 if none does. Range display, range
 * restore, running and id lookup act only on the current entry and do nothing when the list is
 * empty or the index is -1.
 */
using Creatures;
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Creatures
{
	public class FieldSkillSet : IDisposable
	{
		private int _orderIndex = 0;
		private FIELD_SKILL_STEP _fieldSkillStep;
		private List<FieldSkill> _fieldSkillList = new List<FieldSkill>();

		public FieldSkillSet()
		{
		}

		/// <summary>
		/// Copies only the skill ids. Target phases are reset to -1 and drawn random tiles are not
		/// carried over.
		/// </summary>
		public FieldSkillSet(List<FieldSkill> otherFieldSkillList)
		{
			for (int index = 0; index < otherFieldSkillList.Count; ++index)
			{
				FieldSkill fieldSkillTmp = new FieldSkill(otherFieldSkillList[index].skillId, -1);
				_fieldSkillList.Add(fieldSkillTmp);
			}
		}

		public FieldSkillSet(List<int> skillList)
		{
			foreach (var skillId in skillList)
			{
				FieldSkill fieldSkillTmp = new FieldSkill(skillId, -1);
				_fieldSkillList.Add(fieldSkillTmp);
			}
		}

		/// <summary>
		/// Fills as many slots as the solo-mode init data specifies. Each slot draws a random order
		/// index and tests that entry's ratio against 10000. On a pass, the drawn skill is kept
		/// unless both previous slots already hold it, in which case it is redrawn until the id
		/// differs. On a fail, the slot becomes -1 unless both previous slots are already -1, in
		/// which case the drawn skill is kept. For example, [5, 5] followed by a passing 5 triggers
		/// a redraw, and [-1, -1] followed by a fail keeps the drawn skill.
		/// </summary>
		public FieldSkillSet(int fieldSkllSetId)
		{
			int fieldSkillOrderIndex = -1;
			int fieldSkillNo = -1;
			int previousFieldSkillId = -1;
			int randRatio = -1;
			int startIndex = 0;
			int sameSkillNoCount = 0;
			List<int> fieldSkillNoList = TableBattleFieldList.GetFieldSkillNoList(fieldSkllSetId);

			int fieldSKillCountTmp = TableInitData.GetFieldSkillListCount((int)InitialValueType.Solo_Mode);
			for (int index = 0; index < fieldSKillCountTmp; ++index)
			{
				fieldSkillOrderIndex = Util.RANDOM.GetRandomInGame(0, fieldSkillNoList.Count);
				fieldSkillNo = fieldSkillNoList[fieldSkillOrderIndex];
				randRatio = TableBattleFieldList.GetFieldSkillRatioByOrder(fieldSkllSetId, fieldSkillOrderIndex);
				
				// 필드 스킬의 중복 정책.
				// -3개 연속해서 같은 필드 스킬이 나오지 않도록 한다.-
				//
				// 완전 중복 배제가 아니라, 적절히 중복을 허용하도록 한다.
				// 
				// 중복을 배제하면 플레이 감이 이상하게 나온다는 개발팀의 판단.
				sameSkillNoCount = 0;
				if (Util.RANDOM.IsProbabilityOK_INT(randRatio, 10000))
				{
					startIndex = index - 2;
					if (startIndex >= 0)
					{
						for (int subIndex = startIndex; subIndex < index; ++subIndex)
						{
							if (fieldSkillNo == _fieldSkillList[subIndex].skillId)
							{
								++sameSkillNoCount;
							}
						}

						if (sameSkillNoCount == 2)
						{
							previousFieldSkillId = fieldSkillNo;
							// Repeats until a different id comes up, so fieldSkillNoList must
							// contain at least one other id. The redrawn skill's ratio is not
							// tested again.
							do 
							{
								// 그럴리는 없겠지만 그래도 while문을 돈다는 것.
								fieldSkillOrderIndex = Util.RANDOM.GetRandomInGame(0, fieldSkillNoList.Count);
								fieldSkillNo = fieldSkillNoList[fieldSkillOrderIndex];
							} while (fieldSkillNo == previousFieldSkillId);
						}
					}
				}
				else
				{
					startIndex = index - 2;
					if (startIndex >= 0)
					{
						for (int subIndex = startIndex; subIndex < index; ++subIndex)
						{
							if (_fieldSkillList[subIndex].skillId == -1)
							{
								++sameSkillNoCount;
							}
						}

						if (sameSkillNoCount != 2)
						{
							fieldSkillNo = -1;
						}
					}
					else
					{
						// The first two slots have no two predecessors to check, so a failed test
						// always leaves them empty.
						fieldSkillNo = -1;
					}
				}

				FieldSkill fieldSkillTmp = new FieldSkill(fieldSkillNo, -1);
				_fieldSkillList.Add(fieldSkillTmp);
			}
		}
		
		public int orderIndex { get { return _orderIndex; } }
		public List<FieldSkill> fieldSkillList { get { return _fieldSkillList; } }
		public FIELD_SKILL_STEP fieldSkillStep { get { return _fieldSkillStep;} }

		/// <summary>
		/// Rebuilds the list for sudden death and returns true only on a BattleField region, when
		/// sudden death has not started yet, and once the phase count reaches the configured start
		/// turn.
		/// </summary>
		public bool ComposeSuddenDeathFieldSkill()
		{
			if (GameHandler.data.regionType != RegionType.BattleField)
			{
				return false;
			}

			// This reads the step of the set held in GameHandler's process data, not this
			// instance's own field.
			if (GameHandler.data.gameProcessData.fieldSkillSet.fieldSkillStep == FIELD_SKILL_STEP.SUDDEN_DEATH)
			{
				return false;
			}

			if (GameHandler.data.phaseCount < TableInitData.GetSuddenDeathStartTurn((int)InitialValueType.Solo_Mode))
			{
				return false;
			}

			// An index of -1 means no entry is current until UpdateFieldSkill finds one whose
			// target phase matches the current phase.
			_orderIndex = -1;
			_fieldSkillStep = FIELD_SKILL_STEP.SUDDEN_DEATH;
			_fieldSkillList.Clear();
			int mapNo = GSingleton<StorageUser>.instance.pvpMapNo;
			List<int> startFsTurnList = TableBattleFieldList.GetSuddenDeathTurnList(mapNo);
			List<int> skillNoList = TableBattleFieldList.GetSuddenDeathSkillList(mapNo);
			// skillNoList must be at least as long as the turn list, because both are read with
			// the same index.
			for (int index = 0; index < startFsTurnList.Count; ++index)
			{
				FieldSkill fieldSkillTmp = new FieldSkill(skillNoList[index], startFsTurnList[index]);
				_fieldSkillList.Add(fieldSkillTmp);
			}

			return true;
		}

		/// <summary>
		/// Writes the count, then each id, then the order index. When the count is zero the index
		/// is left out, and LoadFieldskill returns before reading it. The step and target phases
		/// are not written.
		/// </summary>
		public void SaveFieldSkill(BinaryWriter binWriter)
		{
			binWriter.Write(_fieldSkillList.Count);
			if (_fieldSkillList.Count == 0)
			{
				return;
			}

			for (int index = 0; index < _fieldSkillList.Count; index++)
			{
				binWriter.Write(_fieldSkillList[index].skillId);
			}

			binWriter.Write(_orderIndex);
		}

		/// <summary>
		/// Loaded entries get target phase -1. The step is not read, so it keeps whatever value
		/// this set already had.
		/// </summary>
		public void LoadFieldskill(BinaryReader binReader)
		{
			_fieldSkillList.Clear();
			int fieldSkillListCount = binReader.ReadInt32();
			if (fieldSkillListCount == 0)
			{
				return;
			}
			for (int index = 0; index < fieldSkillListCount; index++)
			{
				int skillId = binReader.ReadInt32();
				FieldSkill fieldSkillTmp = new FieldSkill(skillId, -1);
				_fieldSkillList.Add(fieldSkillTmp);
			}

			_orderIndex = binReader.ReadInt32();
		}

		/// <summary>
		/// After this the list field is null, so any later call on the set throws.
		/// </summary>
		public void Dispose()
		{
			for (int index = 0; index < _fieldSkillList.Count; ++index)
			{
				_fieldSkillList[index].Dispose();
			}
			_fieldSkillList.Clear();

			_fieldSkillList = null;
		}

		public void SetFieldSkillOrderIndex(int orderIndex)
		{
			_orderIndex = orderIndex;
		}

		/// <summary>
		/// For example, in the normal step with three entries, index 2 wraps to 0.
		/// </summary>
		public void UpdateFieldSkill()
		{
			if (_fieldSkillStep == FIELD_SKILL_STEP.NORMAL)
			{
				++_orderIndex;
				if (_orderIndex >= _fieldSkillList.Count)
				{
					_orderIndex = 0;
				}
			}
			else
			{
				_orderIndex = -1;
				for (int index = 0; index < _fieldSkillList.Count; ++index)
				{
					if (_fieldSkillList[index].targetPhaseCount == GameHandler.data.phaseCount)
					{
						_orderIndex = index;
						break;
					}
				}
			}
		}

		public bool ShowFieldSkillRange()
		{
			if (_fieldSkillList.Count == 0)
			{
				return false;
			}

			if (_orderIndex == -1)
			{
				return false;
			}

			return _fieldSkillList[_orderIndex].ShowFieldSkillRange();
		}

		public void SetFieldSkillRangePvPReconnect(List<int> fieldSkillRanges)
		{
			if (_fieldSkillList.Count == 0)
				return;

			if (_orderIndex == -1)
				return;

			_fieldSkillList[_orderIndex].SetFieldSkillRange(fieldSkillRanges);
		}

		public List<int> GetFieldSkillRanges()
		{
			if (_fieldSkillList.Count == 0)
			{
				return null;
			}

			if (_orderIndex == -1)
			{
				return null;
			}

			return _fieldSkillList[_orderIndex].GetFieldSkillRange();
		}

		/// <summary>
		/// Returns the delay reported by the current entry's run, or 0 when nothing runs.
		/// </summary>
		public float UseFieldSkillSet(bool isChainSkill)
		{
			if (_fieldSkillList.Count == 0)
			{
				return 0;
			}

			if (_orderIndex == -1)
			{
				return 0;
			}

			return _fieldSkillList[_orderIndex].RunFieldSkill(isChainSkill);
		}

		public int GetCastableSkillId()
		{
			if (_fieldSkillList.Count == 0)			//던전 필드 스킬 실행이 만들어지지 않았을때
			{
				return -1;
			}

			// Only this method checks the upper bound, so it returns -1 instead of throwing for an
			// out-of-range index.
			if (_orderIndex >= _fieldSkillList.Count)//배틀 필드 스킬 실행이 만들어지지 않았을때
			{
				return -1;
			}

			if (_orderIndex == -1)
			{
				return -1;
			}

			return _fieldSkillList[_orderIndex].skillId;
		}
	}
}
