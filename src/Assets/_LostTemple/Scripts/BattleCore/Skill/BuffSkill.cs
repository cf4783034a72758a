/*
 * Tracks one buff or debuff on a creature and drives its life turn by turn.
 * UpdateBuffValueByStartTurn plays the pre-turn effect and applies any heal- or damage-over-time
 * value. UpdateDuration counts the remaining turns down and releases the buff's values when they
 * run out. The ReleaseBuffSkillFor methods pass the skill to the shared skill handler, but only
 * for the Buff and Debuff primary types. BuffSkillSaveData holds the same numbers except the
 * barrier and the target.
 */
using UnityEngine;
using System;

namespace Creatures{
	public class BuffSkill : IDisposable {
		public BuffSkill(int skillId, int skillIdDuel, int skillLevel, int skillUpgradeLevel, CreatureActivatior target)
		{
			this._skillId				= skillId;
			this._skillIdDuel			= skillIdDuel;
			this._skillLevel			= skillLevel;
			this._skillUpgradeLevel 	= skillUpgradeLevel; 
			// The number of remaining turns comes from the skill table. The barrier and the damage
			// multiplier start at zero and are set later through their setters.
			this._durationCount			= TableCreatureSkill.GetDuration( this._skillId );
			this._target						= target;
		}
		
		int _skillId 					= -1;
		public	int skillId 			{ get { return this._skillId; } } 
		int _skillIdDuel 				= -1;
		public	int skillIdDuel			{ get { return this._skillIdDuel; } }
		int _skillLevel					= 1;
		public	int skillLevel			{ get { return this._skillLevel; } }
		int _skillUpgradeLevel			= 0;
		public	int skillUpgradeLevel	{ get { return this._skillUpgradeLevel; } }
		int	_durationCount				= 0;
		public	int durationCount		{ get { return this._durationCount; } set {this._durationCount = value;} }
		int _barrier					= 0;
		public	int barrier				{ get { return this._barrier; } set {_barrier = value;} }
		float _skillDamageIncreaseMulti	= 0.0f;
		public	float skillDamageIncreaseMulti	{ get { return _skillDamageIncreaseMulti; } set {_skillDamageIncreaseMulti = value;} }
		
		CreatureActivatior _target;
		
		
		public void Dispose()
		{
			// UpdateBuffValueByStartTurn reads the target's transform, so it must not be called
			// once the buff is disposed.
			this._target =null;
		}
		
		public bool UpdateBuffValueByStartTurn()
		{
			if(  this._durationCount <= 0 )
				return false;
			
			// The effect is spawned before the type check. It therefore plays for every buff with
			// turns left, including buffs that then return false.
			GameObject PreturnEffect	= ResourceLoader.CreatePrefab ("EffectCombat" , TableCreatureSkill.GetPreturnEffect(this._skillId)+".prefab", this._target.transform.position);
			if ( PreturnEffect != null)
			{
				Util.Layer.SetSortingLayer (PreturnEffect, "EffectUpper");
				GameHandler.direction.SetEffectParentByTeam(PreturnEffect, this._target);
			}
			
			var seconaryType	= TableCreatureSkill.GetSecondaryType(this._skillId);
			// Only these eight per-turn heal or damage types change values at turn start. Any
			// other type returns false after the effect has played.
			if( seconaryType == SkillSecondaryType.HotRatio				||
				seconaryType == SkillSecondaryType.HealRatioAndHotValueByTarget	||
				seconaryType == SkillSecondaryType.HpRatioAndHotValue		||
				seconaryType == SkillSecondaryType.DamageReduceAndHotValue	||
				seconaryType == SkillSecondaryType.DamageIncreaseAndHotValue||
				seconaryType == SkillSecondaryType.HotValue					||
				seconaryType == SkillSecondaryType.DotValue					||
				seconaryType == SkillSecondaryType.DamageMultiAndDotValueByTarget)
			{
				GameHandler.skill.UpdateBuffValuePerTurn(this._target, this._skillId, this._skillIdDuel, this._skillLevel, this._skillUpgradeLevel, this._skillDamageIncreaseMulti);
				return true;
			}
			
			return false;
		}
		
		public bool UpdateDuration()
		{
			// A count of exactly 99 is never decremented. Such a buff never expires here and
			// returns false on every call.
			if (this._durationCount == 99)
				return false;
			
			// For example, a count of 3 becomes 2 and returns false. A count of 1 becomes 0,
			// releases the buff's values once and returns true.
			this._durationCount--;
			if( this._durationCount <= 0 )
			{
				GameHandler.skill.ReleaseBuffSkillValueForDuration(this._target, this._skillId, this._skillLevel, this._skillUpgradeLevel);
				return true;
			}
			return false;
		}
		
		public void ReleaseBuffSkillForHP()
		{
			if(TableCreatureSkill.GetPrimaryType(this._skillId)==SkillPrimaryType.Buff || TableCreatureSkill.GetPrimaryType(this._skillId)==SkillPrimaryType.Debuff)
			{
				GameHandler.skill.ReleaseBuffSkillValueForHP(this._target, this._skillId, this._skillLevel, this._skillUpgradeLevel);
			}
		}
		
		public void ReleaseBuffSkillForHPGauge()
		{
			if(TableCreatureSkill.GetPrimaryType(this._skillId)==SkillPrimaryType.Buff || TableCreatureSkill.GetPrimaryType(this._skillId)==SkillPrimaryType.Debuff)
			{
				GameHandler.skill.ReleaseBuffSkillValueForHPGauge(this._target, this._skillId);
			}
		}
		
		/// <summary>
		/// Equality compares skillId alone, so two buffs of the same skill with different levels or
		/// durations count as equal.
		/// </summary>
		public bool Equals(BuffSkill other)
		{
			if(other==null)
				return false;
			return this._skillId.Equals( other._skillId );
		}
	}
	
	public struct BuffSkillSaveData
	{
		public int					_skillId;
		public int					_skillIdDuel;
		public int					_skillLevel;
		public int					_skillUpgradeLevel;
		public int					_durationCount;
		public float				_skillDamageIncreaseMulti;
		
		public static int GetDataSize()
		{
			int result	= 0;
			// Five 4-byte ints plus one 4-byte float give 24 bytes. This sum must change whenever
			// a field is added to the struct.
			result		+= sizeof(int) * 5		+ sizeof(float);
			return result;
		}
	}
}
