/*
 * Keeps a list of leader skills, each bound to a target creature, and reapplies the per-turn ones.
 * AddSkill wraps a skill id and its target in a SkillUpdateData. UpdateLeaderSkill and the two
 * release methods then call every entry in the order the entries were added. An entry released for
 * the HP gauge gets id -1. After that, its update and release calls do nothing and
 * IsAleadyApplyLeaderSkill no longer matches it.
 */
using System.Collections.Generic;

namespace Creatures
{
	public class LeaderSkillUpdater
	{
		public List<SkillUpdateData> _skillUpdateDataList = new List<SkillUpdateData>();
		
		public LeaderSkillUpdater()
		{
			
		}
		
		public void AddSkill( int skillId, CreatureActivatior target)
		{
			// Nothing here checks for duplicates. IsAleadyApplyLeaderSkill tests whether an id is
			// already present.
			SkillUpdateData	skillUpdate		= new SkillUpdateData( skillId, target );
			this._skillUpdateDataList.Add( skillUpdate );
		}
		
		public bool UpdateLeaderSkill()
		{
			var result		= false;
			for(var i = 0; i < this._skillUpdateDataList.Count; i++)
			{
				// Every entry is updated even after one succeeds. The result is true if at least
				// one entry applied a per-turn value.
				if(this._skillUpdateDataList[i].Update())
					result	= true;
			}
			return result;
		}
		
		public void ReleaseLeaderSkillForHP()
		{
			for(var i = 0; i < this._skillUpdateDataList.Count; i++)
			{
				this._skillUpdateDataList[i].ReleaseForHP();
			}
		}
		
		public void ReleaseLeaderSkillForHPGauge()
		{
			for(var i = 0; i < this._skillUpdateDataList.Count; i++)
			{
				this._skillUpdateDataList[i].ReleaseForHPGauge();
			}
		}
		
		public int GetLeaderSkillIndex()
		{
			if(this._skillUpdateDataList.Count == 0)
				return -1;
			// The first entry added is reported, even if a gauge release has reset its id to -1.
			return this._skillUpdateDataList[0]._skillId;
		}
		
		public void Release()
		{
			// The entries are dropped without calling their release methods, so nothing they
			// applied is undone here.
			this._skillUpdateDataList.Clear();
		}
		
		public bool IsAleadyApplyLeaderSkill( int skillid )
		{
			if(this._skillUpdateDataList.Count == 0)
				return false;
			
			for(var i = 0; i < this._skillUpdateDataList.Count; i++)
			{
				if(this._skillUpdateDataList[i]._skillId == skillid)
					return true;
			}
			return false;
		}
	}
	
	public class SkillUpdateData
	{
		public int 					_skillId 	= -1;
		public int					_interval	= 0;
		public int					_turnCount	= 0;
		public CreatureActivatior	_target;
		
		public SkillUpdateData ( int skillId, CreatureActivatior target)
		{
			this._skillId				= skillId;
			this._target				= target;
			this._interval				= TableCreatureSkill.GetInterval( this._skillId );
		}
		
		public bool Update()
		{
			if(this._target == null)
				return false;
			if(this._skillId == -1)
				return false;
			// A target at exactly 0 HP gets no per-turn value.
			if(this._target.GetCreatureHp() == 0)
				return false;
			
			if(!IsUpdatableLeaderSkill())
				return false;
			
			// Leader skills always apply at level 1 and upgrade 0, with no duel skill id and a
			// damage multiplier of zero.
			return GameHandler.skill.UpdateBuffValuePerTurn(this._target, this._skillId, -1, 1, 0, 0);
		}
		
		public void ReleaseForHP()
		{
			if(this._skillId == -1)
				return;
			
			if(TableCreatureSkill.GetPrimaryType(this._skillId)==SkillPrimaryType.Buff || TableCreatureSkill.GetPrimaryType(this._skillId)==SkillPrimaryType.Debuff)
			{
				GameHandler.skill.ReleaseBuffSkillValueForHP(this._target, this._skillId, 1, 0);
			}		
		}
		
		public void ReleaseForHPGauge()
		{
			if(this._skillId == -1)
				return;
			
			if(TableCreatureSkill.GetPrimaryType(this._skillId)==SkillPrimaryType.Buff || TableCreatureSkill.GetPrimaryType(this._skillId)==SkillPrimaryType.Debuff)
			{
				GameHandler.skill.ReleaseBuffSkillValueForHPGauge(this._target, this._skillId);
			}		
			// Marks the entry as spent, so later Update, ReleaseForHP and ReleaseForHPGauge calls
			// return early. ReleaseForHP does not do this, so it can run again.
			this._skillId = -1;
		}
		
		/// <summary>
		/// Accepts the same eight per-turn heal and damage secondary types that BuffSkill applies
		/// at turn start.
		/// </summary>
		private bool IsUpdatableLeaderSkill()
		{
			switch (TableCreatureSkill.GetSecondaryType(this._skillId))
			{
				case SkillSecondaryType.DotValue:
				case SkillSecondaryType.HotRatio:
				case SkillSecondaryType.HotValue:
				case SkillSecondaryType.DamageReduceAndHotValue:
				case SkillSecondaryType.DamageIncreaseAndHotValue:
				case SkillSecondaryType.HealRatioAndHotValueByTarget:
				case SkillSecondaryType.DamageMultiAndDotValueByTarget:
				case SkillSecondaryType.HpRatioAndHotValue:
				
				return true;
				
				default:
				return false;
			}
		}
	}
}
