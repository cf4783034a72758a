/*
 * Manages one battle creature's skills: its active skill with duel and chained variants, its
 * leader skill, guild ability buffs, skill energy and stacks, and timed buffs and debuffs with
 * their effect objects and icons. Initialize reads skill ids from the creature tables, then
 * UpdateSkillEnergy turns the stored energy into usable stacks and refreshes the portrait.
 * UseActiveSkill spends one stack, applies the skill through the shared skill handler and starts
 * UseSkillCoroutine, which waits for values to apply and for death or revive animations to end
 * before checking for a battle result. Charge-type skills instead set _isCharged and fire later
 * through RunChargedSkill. Static helpers walk GameHandler.data's team lists to apply leader
 * skills, guild abilities, energy and buff durations to a whole team each turn.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using creatures;

namespace Creatures
{
	public class CreatureSkill : CreatureBase
	{
		/// <summary>
		/// Leader skill id from the creature table; -1 means the creature has no leader skill, and
		/// UseLeaderSkill then does nothing for it.
		/// </summary>
		private int _skillIDLeader = -1;
		/// <summary>
		/// Duel variant of the leader skill; only values above zero are used, and UseLeaderSkill
		/// applies it after the main leader skill.
		/// </summary>
		private int _skillIDLeaderDuel = -1;
		private RaceType _targetRaceLeader;
		private RaceType _targetRaceLeaderDuel;
		private ElementalType _targetElementalLeader;
		private ElementalType _targetElementalLeaderDuel;
		/// <summary>
		/// Combo count read from the leader skill's table row in Initialize and
		/// UpdateLeaderSkillDataByEditor; it is only stored and exposed here.
		/// </summary>
		private int _activeCombo;
		private int _activeComboByGuildAbility;

		/// <summary>
		/// Guild ability records built by InitializeGuildBuffSkill: equipped abilities go to this
		/// list and the rest to the next one. Every apply, update and release loop walks the
		/// equipped list first.
		/// </summary>
		private List<GuildAbilitySkillData> _equipGuildAbilitySkillDataList = new List<GuildAbilitySkillData>();
		private List<GuildAbilitySkillData> _nonequipGuildAbilitySkillDataList = new List<GuildAbilitySkillData>();

		/// <summary>
		/// Active skill id; -1 means none and makes UseActiveSkill, ShowSkillRange and
		/// UpdateSkillEnergy return early. SetCreatureSkillIndex and SetBigbossPatternSkill replace
		/// it at run time.
		/// </summary>
		private int _skillID = -1;
		private int _skillIdDuel = -1;
		/// <summary>
		/// Chained follow-up skill; a value of zero or less means there is no chain, and
		/// IsHaveChainSkillChance then returns false.
		/// </summary>
		private int _skillidChain = -1;
		private int _skillLevel = 1;
		private int _skillUpgradeLevel = 1;
		/// <summary>
		/// ActiveType.Charge makes UseActiveSkill take the delayed charge path instead of firing
		/// the skill at once.
		/// </summary>
		private ActiveType _skillActiveType;
		private ActiveType _skillActiveTypeDuel;
		private ActiveType _skillActiveTypeChain;
		
		//SkillEnergy.
		private float _skillEnergy;
		/// <summary>
		/// Energy before the last change. UpdateSkillEnergy prints the difference to this value as
		/// a floating number, so setting it equal to _skillEnergy before an update suppresses that
		/// number.
		/// </summary>
		private float _skillEnergyPrev;
		/// <summary>
		/// Energy earned from attacks and hits that is held back; ChargingEnergyByTurn adds it to
		/// _skillEnergy and then resets it to zero.
		/// </summary>
		private float _gainEnergy;
		/// <summary>
		/// Energy per stack. Full capacity is _skillMaxEnergy * _skillMaxStackCount; for example,
		/// 100 and 3 give 300.
		/// </summary>
		private float _skillMaxEnergy;
		/// <summary>
		/// Derived value that UpdateSkillEnergy recomputes as the number of whole stacks in the
		/// energy. Setting it through the property does not change the energy.
		/// </summary>
		private int _skillStackCount;
		private int _skillMaxStackCount;
		/// <summary>
		/// True while a charge-type skill waits to fire. UseChargeTypeSkill sets it and
		/// RunChargedSkill clears it; while it is set, the range preview and a second skill use are
		/// blocked.
		/// </summary>
		private bool _isCharged = false;
		/// <summary>
		/// Set by UseGuildAbilitySkill and cleared by CancelGuildAbilitySkillForHP.
		/// UpdateGuildAbilitySkill and both cancel methods return early while it is false.
		/// </summary>
		private bool _isEnableGuildAbilitySkill = false;

		//Object.
		private GameObject _chargingEffect;
		/// <summary>
		/// Each effect object is shared by all buffs of its category. AddBuffSkillToUpdater creates
		/// it for the first matching buff, and it is destroyed when the category's summed duration
		/// reaches zero, or on dispel, cure or release.
		/// </summary>
		private GameObject _buffEffectObject;
		private GameObject _debuffEffectObject;
		private GameObject _moveRestrictionEffect;
		private GameObject _stunEffectObject;
		private GameObject _bindEffectObject;
		private GameObject _barrierEffectObject;

		//PortraitReference.
		private InGameCreatureStateViewer _creatureStateViewer;
		/// <summary>
		/// Set in Initialize from the enemy or user portrait arrays, or set elsewhere for NPC
		/// types. Every portrait call here checks it for null.
		/// </summary>
		private InGamePortrait _portrait;

		//Caching
		private float _directionTime;

		//SkillStack.
		private LeaderSkillUpdater _leaderSkillUpdater = new LeaderSkillUpdater();
		/// <summary>
		/// Active timed buffs and debuffs on this creature; a buff's position in the list is also
		/// its icon slot in RenewBuffUI.
		/// </summary>
		private List<BuffSkill> _buffSkills = new List<BuffSkill>();
		/// <summary>
		/// Scratch list reused by the update, dispel, cure and barrier release methods. Entries are
		/// collected here first and removed afterwards, so _buffSkills is never changed while it is
		/// being walked.
		/// </summary>
		private List<BuffSkill> _completeBuffSkills = new List<BuffSkill>();

		//SkillRange.
		private List<SkillRangeMark> _chargingSkillRangeList = new List<SkillRangeMark>();
		private int _chargingSkillTileId = -1;

		/// <summary>
		/// True from UseActiveSkill until UseSkillCoroutine finishes. UseChargeTypeSkill clears it
		/// at once so play can go on while the skill is charged.
		/// </summary>
		private bool _isProcessingSkill = false;

		private List<int> _userBuffSkillList = new List<int>();

		/// <summary>
		/// Shared timer for the 5-second waits in UseSkillCoroutine; it is reset after each wait so
		/// the next wait starts from zero.
		/// </summary>
		private Stopwatch _stopwatch = new Stopwatch();

		/// <summary>
		/// User type of the last UseActiveSkill call, kept so that RunChargedSkill can pass the
		/// same type to UseSkillCoroutine.
		/// </summary>
		private SkillUserType _skilluserType = SkillUserType.None;

		#region PROPERTY
		public bool isEnableGuildAbilitySkill
		{
			get
			{
				return this._isEnableGuildAbilitySkill;
			}
		}

		public bool isCharged 
		{ 
			get 
			{
				return this._isCharged; 
			}
		}

		public int skillIDLeader 
		{ 
			get 
			{
				return this._skillIDLeader; 
			}
			set 
			{
				this._skillIDLeader = value;
			}
		}

		public int skillIDLeaderDuel 
		{ 
			get 
			{
				return this._skillIDLeaderDuel; 
			}
			set 
			{
				this._skillIDLeaderDuel = value;
			}
		}

		public RaceType targetRaceLeader 
		{ 
			get 
			{
				return this._targetRaceLeader; 
			}
			set 
			{
				this._targetRaceLeader = value;
			}
		}

		public RaceType targetRaceLeaderDuel 
		{ 
			get 
			{
				return this._targetRaceLeaderDuel; 
			}
			set 
			{
				this._targetRaceLeaderDuel = value;
			}
		}

		public ElementalType targetElementalLeader 
		{ 
			get 
			{
				return this._targetElementalLeader; 
			}
			set 
			{
				this._targetElementalLeader = value;
			}
		}

		public ElementalType targetElementalLeaderDuel 
		{ 
			get 
			{
				return this._targetElementalLeaderDuel; 
			}
			set 
			{
				this._targetElementalLeaderDuel = value;
			}
		}

		public int skillId 
		{ 
			get 
			{
				return this._skillID; 
			}
			set 
			{
				this._skillID = value;
			}
		}

		public int skillIdDuel 
		{ 
			get 
			{
				return this._skillIdDuel; 
			}
			set 
			{
				this._skillIdDuel = value;
			}
		}

		public int skillidChain 
		{ 
			get 
			{
				return this._skillidChain; 
			}
			set 
			{
				this._skillidChain = value;
			}
		}

		public int skillLevel 
		{ 
			get 
			{
				return this._skillLevel; 
			}
			set 
			{
				this._skillLevel = value;
			}
		}

		public int skillUpgradeLevel 
		{ 
			get 
			{
				return this._skillUpgradeLevel; 
			}
			set 
			{
				this._skillUpgradeLevel = value;
			}
		}

		/// <summary>
		/// The setter stores raw energy without clamping it or recomputing stacks; call
		/// UpdateSkillEnergy afterwards to bring the stack count and UI in line.
		/// </summary>
		public float skillEnergy 
		{ 
			get 
			{
				return this._skillEnergy; 
			}
			set 
			{
				this._skillEnergy = value; 
			}
		}

		public float skillMaxEnergy 
		{ 
			get 
			{
				return this._skillMaxEnergy; 
			}
			set
			{
				this._skillMaxEnergy = value;
			}
		}

		public int skillStackCount 
		{ 
			get 
			{
				return this._skillStackCount; 
			}
			set 
			{
				this._skillStackCount = value;
			}
		}

		public int skillMaxStackCount 
		{ 
			get 
			{
				return this._skillMaxStackCount; 
			}
			set 
			{
				this._skillMaxStackCount = value;
			}
		}

		public int activeCombo 
		{ 
			get 
			{ 
				return this._activeCombo; 
			}
			set
			{
				this._activeCombo = value;
			}
		}

		public int activeComboByGuildAbility
		{
			get
			{ 
				return this._activeComboByGuildAbility; 
			}
			set
			{
				this._activeComboByGuildAbility = value;
			}
		}

		public ActiveType skillActiveType 
		{ 
			get 
			{
				return this._skillActiveType; 
			}
		}

		public ActiveType skillActiveTypeDuel 
		{ 
			get 
			{
				return this._skillActiveTypeDuel; 
			}
		}

		public ActiveType skillActiveTypeChain 
		{ 
			get 
			{
				return this._skillActiveTypeChain; 
			}
		}

		public LeaderSkillUpdater leaderSkillUpdater 
		{ 
			get 
			{ 
				return this._leaderSkillUpdater; 
			}
		}

		/// <summary>
		/// Returns the live list rather than a copy, so callers that change it bypass the
		/// duplicate, barrier and limit rules of AddBuffSkillToUpdater.
		/// </summary>
		public List<BuffSkill> buffSkills 
		{ 
			get
			{
				return this._buffSkills;
			}
		}

		public InGamePortrait portrait
		{
			get
			{
				return this._portrait;
			}
		}

		/// <summary>
		/// Filled by other code while a charge skill is pending; HideChargingSkillRange fades the
		/// marks out and empties the list.
		/// </summary>
		public List<SkillRangeMark> chargingSkillRangeList 
		{ 
			get 
			{ 
				return this._chargingSkillRangeList; 
			}
		}

		public int chargingSkillTileId 
		{ 
			get 
			{ 
				return this._chargingSkillTileId;
			}
			set 
			{
				this._chargingSkillTileId = value;
			}
		}
		#endregion

		#region OVERRIDE
		/// <summary>
		/// Teardown runs in order: buffs are disposed, lists emptied, references dropped and effect
		/// objects destroyed, all before base.OnDestroy. The charging range list is set to null, so
		/// HideChargingSkillRange must not run on this component afterwards.
		/// </summary>
		private void OnDestroy()
		{
			this._chargingEffect = null;

			//LeaderSkillUpdater.
			this._leaderSkillUpdater = null;

			//SkillStack.
			for(int i = 0; i < this._buffSkills.Count; ++i)
			{
				// Each buff is disposed before its slot is cleared.
				this._buffSkills[i].Dispose();
				this._buffSkills[i] = null;
			}

			// Entries of the scratch list are only nulled, without Dispose.
			for(int i = 0; i < this._completeBuffSkills.Count; ++i)
			{
				this._completeBuffSkills[i] = null;
			}

			this._buffSkills.Clear();
			this._completeBuffSkills.Clear();

			for(int i = 0; i < this._chargingSkillRangeList.Count; ++i)
			{
				this._chargingSkillRangeList[i] = null;
			}

			this._chargingSkillRangeList.Clear();
			this._chargingSkillRangeList = null;

			//Portrait.
			this._creatureStateViewer = null;
			this._portrait = null;

			//Effect.
			if (null != this._buffEffectObject)
			{
				Destroy (this._buffEffectObject);
				this._buffEffectObject = null;
			}

			if (null != this._debuffEffectObject)
			{
				Destroy (this._debuffEffectObject);
				this._debuffEffectObject = null;
			}

			if (null != this._moveRestrictionEffect)
			{
				Destroy (this._moveRestrictionEffect);
				this._moveRestrictionEffect = null;
			}

			if (null != this._stunEffectObject)
			{
				Destroy (this._stunEffectObject);
				this._stunEffectObject = null;
			}

			if (null != this._bindEffectObject)
			{
				Destroy (this._bindEffectObject);
				this._bindEffectObject = null;
			}

			if (null != this._barrierEffectObject)
			{
				Destroy (this._barrierEffectObject);
				this._barrierEffectObject = null;
			}

			base.OnDestroy();
		}

		void Awake()
		{
			this._creatureSkill = this;
		}
		#endregion

		#region INIT
		/// <summary>
		/// Big bosses only get their boss portrait opened and hidden; their skill comes later from
		/// SetBigbossPatternSkill, and no energy or leader skill is set up for them. For other
		/// creatures, the table index in the game data gives the leader and active skill ids, then
		/// the energy capacity and the portrait. UpdateSkillEnergy runs last so that stacks and the
		/// portrait UI match the starting energy.
		/// </summary>
		public void Initialize()
		{
			if (true == IsBigBoss()) 
			{
				GameHandler.dungeonUI.OpenBossPortrait (GetCreatureGameData ());
				// The boss portrait is opened with this creature's data and then hidden at once.
				GameHandler.dungeonUI.bossPortrait.gameObject.SetActive (false);
			}
			else
			{
				// -1 from the table means no leader skill; the duel leader id is kept only when it
				// is above zero.
				this._skillIDLeader = TableCreature.GetLeaderSkill(GetCreatureGameData().tableIndex);

				if (-1 != this._skillIDLeader)
				{
					this._targetRaceLeader = TableCreatureSkill.GetTargetRace(this._skillIDLeader);
					this._targetElementalLeader = TableCreatureSkill.GetTargetElemental(this._skillIDLeader);
					this._activeCombo = TableCreatureSkill.GetActiveCombo(this._skillIDLeader);

					this._skillIDLeaderDuel = TableCreatureSkill.GetDuelSkillEffNo(this._skillIDLeader);
					if (0 < this._skillIDLeaderDuel)
					{
						this._targetRaceLeaderDuel = TableCreatureSkill.GetTargetRace(this._skillIDLeaderDuel);
						this._targetElementalLeaderDuel = TableCreatureSkill.GetTargetElemental(this._skillIDLeaderDuel);
					}
				}
				
				this._skillID = TableCreature.GetUnitSkill(GetCreatureGameData().tableIndex);
				
				// Duel and chain ids and their active types are read only when the active skill id
				// is positive; otherwise they keep their earlier values.
				if (0 < this._skillID)
				{
					this._skillActiveType = TableCreatureSkill.GetActivePoint(this._skillID);
					
					this._skillIdDuel = TableCreatureSkill.GetDuelSkillEffNo(this._skillID);
					if (0 < this._skillIdDuel)
					{
						this._skillActiveTypeDuel = TableCreatureSkill.GetActivePoint(this._skillIdDuel);
					}

					this._skillidChain = TableCreatureSkill.GetChainedSkillNo(this._skillID);
					if (0 < this._skillidChain)
					{
						this._skillActiveTypeChain = TableCreatureSkill.GetActivePoint(this._skillidChain);
					}
				}
				
				this._skillLevel = GetCreatureGameData().skillLevel;
				this._skillUpgradeLevel = GetCreatureGameData().skillUpgradeLevel;

				if (-1 != this._skillID)
				{
					this._skillMaxEnergy = TableCreatureSkill.GetMaxEnergy(this._skillID);
					this._skillMaxStackCount = TableCreatureSkill.GetMaxEnergyStackCount(this._skillID);

					// Either team's rule flag fills that team's energy to full capacity at the
					// start. For example, 100 per stack and 3 stacks give 300, which
					// UpdateSkillEnergy turns into three usable stacks.
					if (true == GameHandler.rule._isEnableSkillChargingBlueTeam && TeamEnum.BlueTeam == GetCreatureGameData().teamSide)
					{
						this._skillEnergy = this._skillMaxEnergy * this._skillMaxStackCount;
					}

					if (true == GameHandler.rule._isEnableSkillChargingRedTeam && TeamEnum.RedTeam == GetCreatureGameData().teamSide)
					{
						this._skillEnergy = this._skillMaxEnergy * this._skillMaxStackCount;
					}
				}

				// 일반 적의 초상화를 List에 저장 시키는 부분을 여기서 처리한다.
				switch(GetCreatureGameData().creatureType)
				{
				case CreatureType.Enemy:
					// The formation value indexes the portrait array, so it must be a valid slot
					// of enemyPortraits or userPortraits.
					this._portrait = GameHandler.dungeonUI.enemyPortraits[(int)GetCreatureGameData().formation];
					break;
				case CreatureType.TestEnemy:
				case CreatureType.NormalNPC:
				case CreatureType.DivdeNPC:
					// NPCManager에서 ConnectionCreature() 메소드 수행시 초상화 초기화 부분 설정 함.
					break;
				default:
					this._portrait = GameHandler.dungeonUI.userPortraits[(int)GetCreatureGameData().formation];
					break;
				}

				if(null != this._portrait)
				{
					this._portrait.gameObject.SetActive(true);
					this._portrait.SetPortrait(this);
					// portrait 자체에는 클릭하여 시전할 수 있도록 EventTrigger가 잡혀있어서 여기서 등록시킨다.
					GameHandler.dungeonUI.SetClickUserPortratFunc(this._portrait);
				}
				
				// _skillEnergyPrev is still zero here, so a prefilled creature with a portrait
				// prints its whole starting energy as a gain.
				UpdateSkillEnergy();
			}
		}

		/// <summary>
		/// Runs only when the user belongs to a guild whose data is loaded, and keeps only attack
		/// and defence abilities. Each ability becomes a record holding the guild ability index as
		/// its skill id and the ability level. Equipped abilities go to the equipped list and the
		/// others to the non-equipped list. Every call appends, so calling this twice doubles the
		/// entries.
		/// </summary>
		public void InitializeGuildBuffSkill()
		{
			if(0 < GSingleton<StorageUser>.instance.guildId && null != GSingleton<StorageUser>.instance.guildData)
			{
				int guildAbilityId = -1;
				int guildAbilityLevel = 0;
				
				foreach(KeyValuePair<int, int> pairGuildAbility in GSingleton<StorageUser>.instance.guildData.guildAbilityList)
				{
					guildAbilityId = pairGuildAbility.Key;
					guildAbilityLevel = pairGuildAbility.Value;
					
					GuildAbilityType guildAbilityType = TableGuildAbility.GetAbilityType(guildAbilityId);
					
					if(GuildAbilityType.AttackAbility == guildAbilityType || GuildAbilityType.DefenceAbility == guildAbilityType)
					{
						if(true == GSingleton<StorageUser>.instance.guildData.equipAbilityList.Contains(guildAbilityId))
						{
							GuildAbilitySkillData guildAbilitySkillData = new GuildAbilitySkillData();
							guildAbilitySkillData._skillId = TableGuildAbility.GetGuildAbilityIndex(guildAbilityId);
							guildAbilitySkillData._skillLevel = guildAbilityLevel;
							
							this._equipGuildAbilitySkillDataList.Add(guildAbilitySkillData);
						}
						else
						{
							GuildAbilitySkillData guildAbilitySkillData = new GuildAbilitySkillData();
							guildAbilitySkillData._skillId = TableGuildAbility.GetGuildAbilityIndex(guildAbilityId);
							guildAbilitySkillData._skillLevel = guildAbilityLevel;
							
							if(false == this._equipGuildAbilitySkillDataList.Contains(guildAbilitySkillData))
							{
								this._nonequipGuildAbilitySkillDataList.Add(guildAbilitySkillData);
							}
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Swaps the boss's active skill for the current pattern and refreshes the duel and chain
		/// ids with their active types. Energy and stacks are left alone, because bosses skip the
		/// stack check in UseActiveSkill.
		/// </summary>
		public void SetBigbossPatternSkill(int skillindex)
		{
			_skillID = skillindex;
			
			if (0 < this._skillID)
			{
				this._skillActiveType = TableCreatureSkill.GetActivePoint(this._skillID);
				
				this._skillIdDuel = TableCreatureSkill.GetDuelSkillEffNo(this._skillID);
				if (0 < this._skillIdDuel)
				{
					this._skillActiveTypeDuel = TableCreatureSkill.GetActivePoint(this._skillIdDuel);
				}
				
				this._skillidChain = TableCreatureSkill.GetChainedSkillNo(this._skillID);
				if (0 < this._skillidChain)
				{
					this._skillActiveTypeChain = TableCreatureSkill.GetActivePoint(this._skillidChain);
				}
			}
		}

		/// <summary>
		/// Guild abilities are never applied in BattleField or ChallengeArena regions. Elsewhere
		/// every blue team creature applies its own list, and dead creatures return at once.
		/// </summary>
		public static void UseGuildAbilitySkillMyTeam()
		{
			if(RegionType.BattleField == GameHandler.data.regionType || RegionType.ChallengeArena == GameHandler.data.regionType)
			{
				return;
			}

			for(int i = 0; i < GameHandler.data.blueTeamCreatures.Count; ++i)
			{
				GameHandler.data.blueTeamCreatures[i].GetCreatureskill().UseGuildAbilitySkill();
			}
		}
		
		/// <summary>
		/// Runs only on the blue team's turn. Returns true when at least one creature's per-turn
		/// guild buff update reported an applied value.
		/// </summary>
		public static bool UpdateGuildAbilitySkillMyTeam()
		{
			if(RegionType.BattleField == GameHandler.data.regionType || RegionType.ChallengeArena == GameHandler.data.regionType)
			{
				return false;
			}

			bool applyBuff = false;
			
			if(TeamEnum.BlueTeam == GameHandler.data.currentTeam)
			{
				for(int i = 0; i < GameHandler.data.blueTeamCreatures.Count; ++i)
				{
					if(GameHandler.data.blueTeamCreatures[i].GetCreatureskill().UpdateGuildAbilitySkill())
					{
						applyBuff = true;
					}
				}
			}
			
			return applyBuff;
		}

		/// <summary>
		/// A dead creature neither applies its abilities nor sets the enable flag, so later updates
		/// and cancels skip it too. Each ability is cast from the creature's first tile through the
		/// shared skill handler.
		/// </summary>
		public void UseGuildAbilitySkill()
		{
			if(0 == GetCreatureActivation().GetCreatureHp())
			{
				return;
			}

			this._isEnableGuildAbilitySkill = true;

			for(int i = 0; i < this._equipGuildAbilitySkillDataList.Count; ++i)
			{
				GuildAbilitySkillData guildAbilitySkillData = this._equipGuildAbilitySkillDataList[i];
			
				GameHandler.skill.UseGuildAbilitySkill(GetCreatureActivation(), GetCreatureGameData().tileIndexArray[0], guildAbilitySkillData._skillId, guildAbilitySkillData._skillLevel);
			}
			
			for(int i = 0; i < this._nonequipGuildAbilitySkillDataList.Count; ++i)
			{
				GuildAbilitySkillData guildAbilitySkillData = this._nonequipGuildAbilitySkillDataList[i];
				
				GameHandler.skill.UseGuildAbilitySkill(GetCreatureActivation(), GetCreatureGameData().tileIndexArray[0], guildAbilitySkillData._skillId, guildAbilitySkillData._skillLevel);
			}
		}
		
		/// <summary>
		/// Equipped records are searched first, so when an id appears in both lists the equipped
		/// level wins. A result of 0 means the ability is not held.
		/// </summary>
		public int GetGuildAbilitySkillLevel(int skillId)
		{
			for(int i = 0; i < this._equipGuildAbilitySkillDataList.Count; ++i)
			{
				GuildAbilitySkillData guildAbilitySkillData = this._equipGuildAbilitySkillDataList[i];
				
				if(skillId == guildAbilitySkillData._skillId)
				{
					return guildAbilitySkillData._skillLevel;
				}
			}
			
			// 길드 능력치는 장착 중이 아니어도 레벨을 얻는 것이 가능하다.
			for(int i = 0; i < this._nonequipGuildAbilitySkillDataList.Count; ++i)
			{
				GuildAbilitySkillData guildAbilitySkillData = this._nonequipGuildAbilitySkillDataList[i];
				
				if(skillId == guildAbilitySkillData._skillId)
				{
					return guildAbilitySkillData._skillLevel;
				}
			}
			
			return 0;
		}
		
		public bool IsEquipGuildAbilitySkill(int skillId)
		{
			for(int i = 0; i < this._equipGuildAbilitySkillDataList.Count; ++i)
			{
				GuildAbilitySkillData guildAbilitySkillData = this._equipGuildAbilitySkillDataList[i];
				
				if(skillId == guildAbilitySkillData._skillId)
				{
					return true;
				}
			}
			
			return false;
		}
		
		/// <summary>
		/// Returns true if any ability's per-turn update reported an applied value. It is skipped
		/// while abilities are disabled or the creature is dead.
		/// </summary>
		private bool UpdateGuildAbilitySkill()
		{
			if(false == this._isEnableGuildAbilitySkill)
			{
				return false;
			}

			if(0 == GetCreatureActivation().GetCreatureHp())
			{
				return false;
			}
			
			bool applyBuff = false;
			
			for(int i = 0; i < this._equipGuildAbilitySkillDataList.Count; ++i)
			{
				GuildAbilitySkillData guildAbilitySkillData = this._equipGuildAbilitySkillDataList[i];
			
				if(true == GameHandler.skill.UpdateBuffValuePerTurn(GetCreatureActivation(), guildAbilitySkillData._skillId, -1, guildAbilitySkillData._skillLevel, 0, 0.0f))
				{
					applyBuff = true;
				}
			}
			
			for(int i = 0; i < this._nonequipGuildAbilitySkillDataList.Count; ++i)
			{
				GuildAbilitySkillData guildAbilitySkillData = this._nonequipGuildAbilitySkillDataList[i];
				
				if(true == GameHandler.skill.UpdateBuffValuePerTurn(GetCreatureActivation(), guildAbilitySkillData._skillId, -1, guildAbilitySkillData._skillLevel, 0, 0.0f))
				{
					applyBuff = true;
				}
			}
			
			return applyBuff;
		}
		
		/// <summary>
		/// Clears the enable flag before releasing, then resets the guild buff data.
		/// CancelGuildAbilitySkillForHPGauge returns early once the flag is false, so it has to run
		/// before this method to release anything.
		/// </summary>
		public void CancelGuildAbilitySkillForHP()
		{
			if(RegionType.BattleField == GameHandler.data.regionType || RegionType.ChallengeArena == GameHandler.data.regionType)
			{
				return;
			}

			if(false == this._isEnableGuildAbilitySkill)
			{
				return;
			}
			
			this._isEnableGuildAbilitySkill = false;
			
			for(int i = 0; i < this._equipGuildAbilitySkillDataList.Count; ++i)
			{
				GuildAbilitySkillData guildAbilitySkillData = this._equipGuildAbilitySkillDataList[i];
				
				GameHandler.skill.ReleaseBuffSkillValueForHP(GetCreatureActivation(), guildAbilitySkillData._skillId, guildAbilitySkillData._skillLevel, 0);
			}

			for(int i = 0; i < this._nonequipGuildAbilitySkillDataList.Count; ++i)
			{
				GuildAbilitySkillData guildAbilitySkillData = this._nonequipGuildAbilitySkillDataList[i];
				
				GameHandler.skill.ReleaseBuffSkillValueForHP(GetCreatureActivation(), guildAbilitySkillData._skillId, guildAbilitySkillData._skillLevel, 0);
			}
			
			GetCreatureGameData().buffDataGuild.ResetData();
		}
		
		/// <summary>
		/// Releases the gauge part of each ability but keeps the enable flag set, so the HP release
		/// can still follow.
		/// </summary>
		public void CancelGuildAbilitySkillForHPGauge()
		{
			if(RegionType.BattleField == GameHandler.data.regionType || RegionType.ChallengeArena == GameHandler.data.regionType)
			{
				return;
			}

			if(false == this._isEnableGuildAbilitySkill)
			{
				return;
			}
			
			for(int i = 0; i < this._equipGuildAbilitySkillDataList.Count; ++i)
			{
				GuildAbilitySkillData guildAbilitySkillData = this._equipGuildAbilitySkillDataList[i];
				
				GameHandler.skill.ReleaseBuffSkillValueForHPGauge(GetCreatureActivation(), guildAbilitySkillData._skillId);
			}

			for(int i = 0; i < this._nonequipGuildAbilitySkillDataList.Count; ++i)
			{
				GuildAbilitySkillData guildAbilitySkillData = this._nonequipGuildAbilitySkillDataList[i];
				
				GameHandler.skill.ReleaseBuffSkillValueForHPGauge(GetCreatureActivation(), guildAbilitySkillData._skillId);
			}
		}
		
		/// <summary>
		/// TeamEnum.None fires both teams; any other value fires only the given team. In every case
		/// only creatures in the FRONT formation cast their leader skill.
		/// </summary>
		public static void UseLeaderSkillForTeam(TeamEnum teamSide = TeamEnum.None)
		{
			if(TeamEnum.None == teamSide)
			{
				for(int i = 0; i < GameHandler.data.blueTeamCreatures.Count; ++i)
				{
					CreatureActivatior creatureActivation = GameHandler.data.blueTeamCreatures[i];
					
					if(Formation.FRONT != creatureActivation.GetCreatureGameData().formation)
					{
						continue;
					}
					
					creatureActivation.GetCreatureskill().UseLeaderSkill();
				}
				
				for(int i = 0; i < GameHandler.data.redTeamCreatures.Count; ++i)
				{
					CreatureActivatior creatureActivation = GameHandler.data.redTeamCreatures[i];
					
					if(Formation.FRONT != creatureActivation.GetCreatureGameData().formation)
					{
						continue;
					}
					
					creatureActivation.GetCreatureskill().UseLeaderSkill();
				}
			}
			else
			{
				if(TeamEnum.BlueTeam == teamSide)
				{
					for(int i = 0; i < GameHandler.data.blueTeamCreatures.Count; ++i)
					{
						CreatureActivatior creatureActivation = GameHandler.data.blueTeamCreatures[i];
						
						if(Formation.FRONT != creatureActivation.GetCreatureGameData().formation)
						{
							continue;
						}
						
						creatureActivation.GetCreatureskill().UseLeaderSkill();
					}
				}
				else if(TeamEnum.RedTeam == teamSide)
				{
					for(int i = 0; i < GameHandler.data.redTeamCreatures.Count; ++i)
					{
						CreatureActivatior creatureActivation = GameHandler.data.redTeamCreatures[i];
						
						if(Formation.FRONT != creatureActivation.GetCreatureGameData().formation)
						{
							continue;
						}
						
						creatureActivation.GetCreatureskill().UseLeaderSkill();
					}
				}
			}
		}

		/// <summary>
		/// Runs the leader skill updater of every creature on the side whose turn it is. When
		/// neither side is current, nothing runs and false is returned.
		/// </summary>
		public static bool UpdateAllLeaderSkill()
		{
			bool isBuff = false;
			
			if(TeamEnum.BlueTeam == GameHandler.data.currentTeam)
			{
				for(int i = 0; i < GameHandler.data.blueTeamCreatures.Count; ++i)
				{
					if(GameHandler.data.blueTeamCreatures[i].GetCreatureskill().UpdateLeaderSkill())
					{
						isBuff = true;
					}
				}
			}
			else if(TeamEnum.RedTeam == GameHandler.data.currentTeam)
			{
				for(int i = 0; i < GameHandler.data.redTeamCreatures.Count; ++i)
				{
					if(GameHandler.data.redTeamCreatures[i].GetCreatureskill().UpdateLeaderSkill())
					{
						isBuff = true;
					}
				}	
			}
			
			return isBuff;
		}

		/// <summary>
		/// Any side other than BlueTeam, including None, is treated as the red team. For each
		/// creature the HP release runs before the gauge release.
		/// </summary>
		public static void CancelLeaderSkillAllTeam(TeamEnum teamSide)
		{
			if(TeamEnum.BlueTeam == teamSide)
			{
				for(int i = 0; i < GameHandler.data.blueTeamCreatures.Count; ++i)
				{
					GameHandler.data.blueTeamCreatures[i].GetCreatureskill().CancelLeaderSkillForHP();
					GameHandler.data.blueTeamCreatures[i].GetCreatureskill().CancelLeaderSkillForHPGauge();
				}
			}
			else
			{
				for(int i = 0; i < GameHandler.data.redTeamCreatures.Count; ++i)
				{
					GameHandler.data.redTeamCreatures[i].GetCreatureskill().CancelLeaderSkillForHP();
					GameHandler.data.redTeamCreatures[i].GetCreatureskill().CancelLeaderSkillForHPGauge();
				}
			}
		}

		/// <summary>
		/// A front creature casts its own leader skill and its duel variant, unless it has no
		/// leader skill, is a Friend creature or is dead. Any other creature forwards the call to
		/// the first front creature of its team and refreshes only its own leader UI; that front
		/// creature then refreshes the whole team.
		/// </summary>
		public void UseLeaderSkill()
		{
			if(Formation.FRONT == GetCreatureGameData().formation) 
			{
				if(-1 == this._skillIDLeader)
				{
					return;
				}

				if(CreatureType.Friend == GetCreatureGameData().creatureType)
				{
					return;
				}
				
				if(0 == GetCreatureActivation().GetCreatureHp())
				{
					return;
				}
				
				GameHandler.skill.UseLeaderSkill(GetCreatureActivation(), GetCreatureGameData().tileIndexArray[0], this._skillIDLeader);
				
				if(0 < this._skillIDLeaderDuel)
				{
					GameHandler.skill.UseLeaderSkill(GetCreatureActivation(), GetCreatureGameData().tileIndexArray[0], this._skillIDLeaderDuel);
				}

				SetLeaderSkillUIForTeam(GetCreatureGameData().teamSide);
			}
			else
			{
				if(TeamEnum.BlueTeam == GetCreatureGameData().teamSide)
				{
					foreach(CreatureActivatior creatureActivation in GameHandler.data.blueTeamCreatures)
					{
						if(Formation.FRONT == creatureActivation.GetCreatureGameData().formation)
						{
							creatureActivation.GetCreatureskill().UseLeaderSkill();
							SetLeaderSkillUI();
							break;
						}
					}
				}
				else
				{
					foreach(CreatureActivatior creatureActivation in GameHandler.data.redTeamCreatures)
					{
						if(Formation.FRONT == creatureActivation.GetCreatureGameData().formation)
						{
							creatureActivation.GetCreatureskill().UseLeaderSkill();
							SetLeaderSkillUI();
							break;
						}
					}
				}
			}
		}
		
		public bool UpdateLeaderSkill()
		{
			return this._leaderSkillUpdater.UpdateLeaderSkill();
		}
		
		/// <summary>
		/// Returns false and adds nothing when the updater already holds this skill id, so repeated
		/// casts cannot stack the same leader skill.
		/// </summary>
		public bool AddLeaderSkillToUpdater(int skillId)
		{
			if(this._leaderSkillUpdater.IsAleadyApplyLeaderSkill(skillId))
			{
				// 중복 스킬이므로 추가하지 않고 그대로 빠져나간다.
				return false;
			}
			
			this._leaderSkillUpdater.AddSkill(skillId, GetCreatureActivation());
			
			return true;
		}
		
		/// <summary>
		/// A front creature is the leader, so cancelling it clears the leader buffs of its whole
		/// team; any other creature clears only its own.
		/// </summary>
		public void CancelLeaderSkillForHP()
		{
			if(Formation.FRONT == GetCreatureGameData().formation)
			{
				List<CreatureActivatior> teamList = GameHandler.data.GetTeamList(GetCreatureGameData().teamSide);
				
				for(int i = 0; i < teamList.Count; ++i)
				{
					teamList[i].GetCreatureskill()._leaderSkillUpdater.ReleaseLeaderSkillForHP();
					teamList[i].GetCreatureGameData().buffDataLeader.ResetData();
				}
			}
			else
			{
				this._leaderSkillUpdater.ReleaseLeaderSkillForHP();
				GetCreatureGameData().buffDataLeader.ResetData();
			}
		}
		
		/// <summary>
		/// Uses the same split as the HP cancel. After releasing the gauge part, each updater also
		/// runs Release, and the leader UI is redrawn.
		/// </summary>
		public void CancelLeaderSkillForHPGauge()
		{
			if(Formation.FRONT == GetCreatureGameData().formation)
			{
				List<CreatureActivatior> teamList = GameHandler.data.GetTeamList(GetCreatureGameData().teamSide);
				
				for(int i = 0; i < teamList.Count; ++i)
				{
					teamList[i].GetCreatureskill()._leaderSkillUpdater.ReleaseLeaderSkillForHPGauge();
					teamList[i].GetCreatureskill()._leaderSkillUpdater.Release();
				}
				
				SetLeaderSkillUIForTeam(GetCreatureGameData().teamSide);
			}
			else
			{
				this._leaderSkillUpdater.ReleaseLeaderSkillForHPGauge();
				this._leaderSkillUpdater.Release();
				
				SetLeaderSkillUI();	
			}	
		}
		
		public void SetLeaderSkillUI()
		{
			if(null != this._portrait)
			{
				this._portrait.SetLeaderSkillStateUI();
			}
		}
		
		private void SetLeaderSkillUIForTeam(TeamEnum teamSide)
		{
			if(TeamEnum.BlueTeam == teamSide)
			{
				foreach(CreatureActivatior creatureActivation in GameHandler.data.blueTeamCreatures)
				{
					creatureActivation.GetCreatureskill().SetLeaderSkillUI();
				}
			}
			else
			{
				foreach(CreatureActivatior creatureActivation in GameHandler.data.redTeamCreatures)
				{
					creatureActivation.GetCreatureskill().SetLeaderSkillUI();
				}
			}
		}
		#endregion

		#region USE_NORMAL_SKILL
		/// <summary>
		/// The range is shown only when the creature has a skill, is alive and is not already
		/// charging. Passing isAIState false marks the data as casting a skill; AI calls leave that
		/// flag unset.
		/// </summary>
		public void ShowSkillRange(bool isAIState)
		{
			if (-1 == this._skillID)
			{
				return;
			}

			// The range is drawn only on the creature's own team turn.
			if (GameHandler.data.currentTeam != GetCreatureGameData().teamSide)
			{
				return;
			}

			if (0 == GetCreatureActivation().GetCreatureHp()) 
			{
				return;
			}

			if (true == this._isCharged)
			{
				return;
			}

			if (ActiveType.Charge == this._skillActiveType)
			{
				GameHandler.skillEffect.ShowAttackerChargedSkillRangeDirection(GetCreatureActivation(), GetCreatureGameData().tileIndexArray[0], this._skillID);
			}
			else
			{
				GameHandler.skillEffect.ShowAttackerActiveSkillRangeDirection(GetCreatureActivation());
			}
			
			if (false == isAIState)
			{
				GameHandler.data.isCastingSkill = true;
			}
		}

		/// <summary>
		/// Branches on the main skill's active type, not the chain skill's, to choose between the
		/// charged range display and the chain range display.
		/// </summary>
		private void ShowChainSkillRange()
		{
			if (ActiveType.Charge == this._skillActiveType)
			{
				GameHandler.skillEffect.ShowAttackerChargedSkillRangeDirection(GetCreatureActivation(), GetCreatureGameData().tileIndexArray[0], this._skillidChain);
			}
			else
			{
				GameHandler.skillEffect.ShowAttackerChainSkillRangeDirection(GetCreatureActivation());
			}
		}

		/// <summary>
		/// Charge-type skills draw their ranges into _chargingSkillRangeList, so those marks are
		/// faded out there. Other types clear all range marks through the effect handler. The
		/// current tile mark is hidden in both cases.
		/// </summary>
		public void HideSkillRange()
		{
			if (ActiveType.Charge == this._skillActiveType)
			{
				HideChargingSkillRange();
			}
			else 
			{
				GameHandler.skillEffect.HideAllSkillRangeMark(false);
			}
						
			GameHandler.direction.ShowCurrentTileMark(GetCreatureGameData().tileIndexArray[0], false);
		}

		/// <summary>
		/// Grants one stack's worth of energy with the new skill and forces the stack count to 1.
		/// UpdateSkillEnergy is not called, so nothing is clamped and the UI is not refreshed. The
		/// energy added is the _skillMaxEnergy already stored, not the new skill's table value.
		/// </summary>
		public void SetCreatureSkillIndex(int skillId)
		{
			this._skillID = skillId;

			if (0 < this._skillID)
			{
				this._skillEnergyPrev = this._skillEnergy;
				this._skillEnergy += this._skillMaxEnergy;
				this._skillStackCount = 1;

				this._skillActiveType = TableCreatureSkill.GetActivePoint(this._skillID);
				
				this._skillIdDuel = TableCreatureSkill.GetDuelSkillEffNo(this._skillID);
				if (0 < this._skillIdDuel)
				{
					this._skillActiveTypeDuel = TableCreatureSkill.GetActivePoint(this._skillIdDuel);
				}
				
				this._skillidChain = TableCreatureSkill.GetChainedSkillNo(this._skillID);
				if (0 < this._skillidChain)
				{
					this._skillActiveTypeChain = TableCreatureSkill.GetActivePoint(this._skillidChain);
				}
			}
		}

		public bool isProcessingSkill()
		{
			return this._isProcessingSkill;
		}

		/// <returns>딜레이 타임</returns>
		public float UseActiveSkill(SkillUserType skillusertype)
		{
			// 무조건 현재 턴에만 가능하다.
			if(GameHandler.data.currentTeam != GetCreatureGameData().teamSide)
			{
				// Every failed guard returns 0 as the delay time, so a zero result tells the
				// caller that no skill was used and no stack was spent.
				return 0;
			}

			// 보유중인 스킬 ID가 -1이면 리턴
			if (-1 == this.skillId)
			{
				return 0;
			}

			// HP가 0이면 리턴
			if(0 == GetCreatureActivation().GetCreatureHp())
			{
				return 0;
			}

			// 무장해제 디버프 상태면 리턴
			if (Situation.Disarmament == GetCreatureActivation().situation)
			{
				return 0;
			}

			// 기절 디버프 상태면 리턴
			if (Situation.Stun == GetCreatureActivation().situation)
			{
				return 0;
			}

			// 공중에 떠있는 상태면 리턴
			if (true == this._isCharged)
			{
				return 0;
			}

			// BigBoss가 아니고 스택이 0이면 리턴
			if (false == IsBigBoss() && 0 == this._skillStackCount)
			{
				// Big bosses skip the stack check, so they can cast with no stored energy.
				return 0;
			}

			// 어떠한 타입으로 스킬을 사용하는지 언제든지 체크할수있도록 하자.
			this._skilluserType = skillusertype;

			// 버튼 사용.
			if(SkillUserType.Normal == skillusertype || SkillUserType.EnemyPvP == skillusertype)
			{
				// Player and PvP enemy casts hide the range preview that ShowSkillRange drew.
				HideSkillRange();
			}
			
			// 스택 하나만큼 에너지를 소모한다.
			this._skillEnergy -= this._skillMaxEnergy;

			// When this rule flag is set, energy is put back to full capacity right after
			// spending, so the stack count does not drop; for example, 300 minus 100 becomes 300
			// again.
			if(true == GameHandler.rule._isEnableSkillChargingBlueTeam)
			{
				this._skillEnergy = this._skillMaxEnergy * this._skillMaxStackCount;
			}

			// 사용 즉시 Energy를 업데이트 한다.
			this._skillEnergyPrev = this._skillEnergy;
			// Prev was set equal to the new energy just above, so this update recalculates stacks
			// and the portrait without printing a negative floating number. For example, 250 minus
			// 100 leaves 150, which is one stack.
			UpdateSkillEnergy();

			// Stays true until UseSkillCoroutine ends, unless UseChargeTypeSkill clears it at
			// once.
			this._isProcessingSkill = true;

			this._directionTime = 0;

			if(ActiveType.Charge == this._skillActiveType)
			{
				// Charge skills return here with the charging run time. No coroutine starts;
				// RunChargedSkill applies the skill later.
				return UseChargeTypeSkill(skillusertype);
			}

			// Use skill logic.
			bool isDamageDelay = true;
			// The returned direction time becomes the delay handed back to the caller; damage is
			// applied with a delay.
			this._directionTime += GameHandler.skill.UseSkill(GetCreatureActivation(), this._skillID, GetCreatureGameData().tileIndexArray[0], null, isDamageDelay);
			
			bool isPossibleUseChainSkill = false;
			if(this._skillActiveType != ActiveType.Charge)
			{
				// ChainSkill 확률 검사
				isPossibleUseChainSkill = IsHaveChainSkillChance();
			}

			// 배틀 관련 서버 연결이면 서버에 전송한다.
			if(DungeonProcessorType.ArenaDungeon == GSingleton<StorageDungeon>.instance.dungeonProcessorType)
			{
				// 본인 턴일때만 알림.
				if(GameHandler.data.playerTeam == GameHandler.data.currentTeam)
				{
					// In arena duels a packet goes out on the player's own turn, or on the
					// opponent's turn when the enemy side is run by AI here.
					SendUseSkillPacket();
				}
				// AI 이므로 전송.
				else if(GameHandler.data.isEnemyAIMode)
				{
					SendUseSkillPacket();
				}
			}
			else if(DungeonProcessorType.TutorialDungeon == GSingleton<StorageDungeon>.instance.dungeonProcessorType)
			{
				if(TutorialState.PreprareUseSkill == GameHandler.tutorial.tutorialState)
				{
					GameHandler.tutorial.AfterTutorialUseSkill(this._directionTime);
				}
			}

			// 실제 실행.
			if(SkillUserType.Normal == skillusertype || SkillUserType.EnemyPvP == skillusertype)
			{
				// The current combat state is saved so that the coroutine can restore it once the
				// skill ends.
				GameHandler.data.combatStatePrev = GameHandler.data.combatState;
				GameHandler.data.combatState = CombatState.UseSkill;
			}
			
			// The chain roll happens before the coroutine starts. Its result decides whether the
			// coroutine checks for deaths after the main skill or after the chain.
			StartCoroutine(UseSkillCoroutine(skillusertype, isPossibleUseChainSkill));
			
			return this._directionTime;
		}

		/// <summary>
		/// Puts the creature into the charged state instead of firing. A charging effect is
		/// attached to the creature, the processing flag is cleared so play goes on, and the fixed
		/// charging run time is returned as the delay. The skill itself fires in RunChargedSkill.
		/// </summary>
		private float UseChargeTypeSkill(SkillUserType skillusertype)
		{
			this._directionTime = 0;

			this._isCharged = true;
			
			this._chargingEffect = GameHandler.direction.ShowCreatureEffect("eff_creature_charging_01", GetCreatureActivation(), EffectType.Normal, true);
			// Parenting to the jump transform makes the charging effect follow that transform.
			this._chargingEffect.transform.parent = GetJumpTransform();
			
			this._isProcessingSkill = false;
			
			this._directionTime = GameHandler.direction.skillValue._chargingSkillRunTime;

			// 배틀 관련 서버 연결이면 서버에 전송한다.
			if(DungeonProcessorType.ArenaDungeon == GSingleton<StorageDungeon>.instance.dungeonProcessorType)
			{
				// 본인 턴일때만 알림.
				if(GameHandler.data.playerTeam == GameHandler.data.currentTeam)
				{
					SendUseSkillPacket();
				}
				// AI 이므로 전송.
				else if(GameHandler.data.isEnemyAIMode)
				{
					SendUseSkillPacket();
				}
			}
			
			if(DungeonProcessorType.TutorialDungeon == GSingleton<StorageDungeon>.instance.dungeonProcessorType)
			{
				if(TutorialState.PreprareUseSkill == GameHandler.tutorial.tutorialState)
				{
					GameHandler.tutorial.AfterTutorialUseSkill(this._directionTime);
				}
			}
			
			return this._directionTime;
		}
		
		/// <summary>
		/// Waits in stages, one frame at a time. First it waits up to 5 seconds for this skill's
		/// tracker entry to report its values applied, then removes the entry. Without a chain, it
		/// then waits up to 10 seconds for dying and reviving creatures to finish, and checks for
		/// defeat before victory. With a chain, it shows the chain range for 0.5 seconds, fires the
		/// chain and repeats the waits and checks. At the end it restores the combat state and
		/// clears the processing flag.
		/// </summary>
		private IEnumerator UseSkillCoroutine(SkillUserType skillusetype, bool isPossibleUseChainSkill)
		{
			SkillProcessTrackingData tracking_data = null;
			for (int i = 0; i < GameHandler.skillEffect.skillprocessTracker.trackingDataList.Count; i++)
			{
				if (GameHandler.skillEffect.skillprocessTracker.trackingDataList[i]._skillId == this._skillID)
				{
					tracking_data = GameHandler.skillEffect.skillprocessTracker.trackingDataList[i];
					break;
				}
			}
			// When there is no tracker entry for the skill, there is nothing to wait for.
			if (null != tracking_data)
			{
				this._stopwatch.Start();
				while (tracking_data._isCompleteApplyValue == false)
				{
					yield return null;
					// Elapsed time counts from Start, so the loop gives up 5 seconds after
					// starting even if the value never applies.
					if (this._stopwatch.Elapsed.TotalSeconds > 5.0f)
					{
						break;
					}
				}
				// Reset stops and zeroes the shared stopwatch, ready for the chain wait.
				this._stopwatch.Reset();
				GameHandler.skillEffect.skillprocessTracker.trackingDataList.Remove(tracking_data);
			}
			
			if (SkillUserType.Tutorial != skillusetype && false == isPossibleUseChainSkill) 
			{
				// The death wait runs only when CheckCreatureHp reports a value above zero.
				if(0 < GameHandler.creature.CheckCreatureHp())
				{
					int dyingCount, reviveCount;
					float waitTime = 0.0f;
					while(true)
					{
						dyingCount = 0;
						reviveCount = 0;
						
						for(int i = 0; i < GameHandler.data.dyingCreatures.Count; ++i)
						{
							// A dying or reviving creature counts once it reaches its end state.
							// The wait breaks when every listed creature is done, which includes
							// the case of empty lists.
							if(DieState.EndDie == GameHandler.data.dyingCreatures[i].dieState) ++dyingCount;
						}
						
						for(int j = 0; j < GameHandler.data.reviveCreatures.Count; ++j)
						{
							if(DieState.EndRevive == GameHandler.data.reviveCreatures[j].dieState) ++reviveCount;
						}
						
						if(dyingCount == GameHandler.data.dyingCreatures.Count && reviveCount == GameHandler.data.reviveCreatures.Count)
						{
							break;
						}
						else
						{
							yield return null;
							
							// smoothDeltaTime is summed, so the 10-second limit is measured in
							// smoothed frame time; at 60 frames per second that is about 600
							// frames.
							waitTime += Time.smoothDeltaTime;
							
							if(10.0f <= waitTime)
							{
								break;
							}
						}
					}
				}
				
				if (SkillUserType.Tutorial != skillusetype)
				{
					// Player defeat is checked first, so when both sides are wiped out the result
					// is Defeat.
					if(true == GameHandler.creature.CheckDeadPlayerCreatures())
					{
						GameHandler.data.resultState = ResultState.Defeat;
						GameHandler.combat._changeCombatStateFunc(CombatState.Result);
						// These early exits skip the restore at the end, leaving
						// _isProcessingSkill true and the combat state as set; the Result state
						// takes over from here.
						yield break;
					}

					if(true == GameHandler.creature.CheckDeadEnemyCreatures())
					{
						// ChallengeArena moves to the next wave. Other regions except BattleField
						// choose Victory on the last area and GoNextArea otherwise. In
						// BattleField, resultState keeps its earlier value when Result is entered.
						if(RegionType.ChallengeArena == GameHandler.data.regionType)
						{
							GameHandler.data.resultState = ResultState.GoNextWave;
						}
						else if(RegionType.BattleField != GameHandler.data.regionType)
						{
							if(true == GameHandler.data.isLastArea)
							{
								GameHandler.data.resultState = ResultState.Victory;
							}
							else
							{
								GameHandler.data.resultState = ResultState.GoNextArea;
							}
						}
						
						GameHandler.combat._changeCombatStateFunc(CombatState.Result);
						yield break;
					}
				}
			}

			if(isPossibleUseChainSkill) 
			{
				ShowChainSkillRange();
				
				// The chain range stays visible for 0.5 seconds before the chain skill is used.
				yield return new WaitForSeconds(0.5f);
				HideSkillRange();
				
				// The chain skill is cast from the creature's first tile. Its returned time is not
				// added to the delay that UseActiveSkill already returned.
				float directionTimeChain = GameHandler.skill.UseChainSkill(GetCreatureActivation(), this._skillidChain, GetCreatureGameData().tileIndexArray[0]);
	
				tracking_data = null;
				for (int i = 0; i < GameHandler.skillEffect.skillprocessTracker.trackingDataList.Count; i++)
				{
					if (GameHandler.skillEffect.skillprocessTracker.trackingDataList[i]._skillId == this._skillidChain)
					{
						tracking_data = GameHandler.skillEffect.skillprocessTracker.trackingDataList[i];
						break;
					}
				}
				if (null != tracking_data)
				{
					this._stopwatch.Start();
					while (tracking_data._isCompleteApplyValue == false)
					{
						yield return null;
						if (this._stopwatch.Elapsed.TotalSeconds > 5.0f)
						{
							break;
						}
					}
					this._stopwatch.Reset();
					GameHandler.skillEffect.skillprocessTracker.trackingDataList.Remove(tracking_data);
				}
				
				// The death and result checks after the chain are skipped for charge-type skills.
				if (SkillUserType.Tutorial != skillusetype && ActiveType.Charge != this._skillActiveType)
				{
					if(0 < GameHandler.creature.CheckCreatureHp())
					{
						int dyingCount, reviveCount;
						float waitTime = 0.0f;
						while(true)
						{ 
							dyingCount = 0;
							reviveCount = 0;
							
							for(int i = 0; i < GameHandler.data.dyingCreatures.Count; ++i)
							{
								if(DieState.EndDie == GameHandler.data.dyingCreatures[i].dieState) ++dyingCount;
							}
							
							for(int j = 0; j < GameHandler.data.reviveCreatures.Count; ++j)
							{
								if(DieState.EndRevive == GameHandler.data.reviveCreatures[j].dieState) ++reviveCount;
							}
							
							if(dyingCount == GameHandler.data.dyingCreatures.Count && reviveCount == GameHandler.data.reviveCreatures.Count)
							{
								break;
							}
							else
							{
								yield return null;
								
								waitTime += Time.smoothDeltaTime;
								
								if(10.0f <= waitTime)
								{
									break;
								}
							}
						}
					}

					if(true == GameHandler.creature.CheckDeadPlayerCreatures())
					{
						// Here the result waits 0.5 seconds before the state change, unlike the
						// checks after the main skill.
						yield return new WaitForSeconds(0.5f);
						GameHandler.data.resultState = ResultState.Defeat;
						GameHandler.combat._changeCombatStateFunc(CombatState.Result);
						yield break;
					}
					
					if(true == GameHandler.creature.CheckDeadEnemyCreatures())
					{
						yield return new WaitForSeconds(0.5f);

						if(RegionType.ChallengeArena == GameHandler.data.regionType)
						{
							GameHandler.data.resultState = ResultState.GoNextWave;
						}
						else if(RegionType.BattleField != GameHandler.data.regionType)
						{
							if(true == GameHandler.data.isLastArea)
							{
								GameHandler.data.resultState = ResultState.Victory;
							}
							else
							{
								GameHandler.data.resultState = ResultState.GoNextArea;
							}
						}
						
						GameHandler.combat._changeCombatStateFunc(CombatState.Result);
						yield break;
					}
				}
			}
			
			// Final 0.5-second pause before the saved combat state is restored for player and PvP
			// enemy casts.
			yield return new WaitForSeconds(0.5f);

			if(SkillUserType.Normal == skillusetype || SkillUserType.EnemyPvP == skillusetype)
			{
				GameHandler.data.combatState = GameHandler.data.combatStatePrev;
			}
			
			this._isProcessingSkill = false;
		}

		/// <summary>
		/// Sends a SKILL command and appends the same command object to the duel snapshot, so the
		/// snapshot records what was sent.
		/// </summary>
		private void SendUseSkillPacket()
		{
			Request request = new Request();
			request.command = new Command();
			
			request.command.type = Command.CommandType.SKILL;
			// The formation value identifies which creature cast the skill.
			request.command.target_creature = (int)GetCreatureGameData().formation;
			
			NetSingleton<ArenaNetHandler_Clone>.instance.Send(C2S_Command.DUEL_COMMAND, request, ResponseUseSkill, true, NorreNor.EncryptionMode.kNone);
			
			GSingleton<StorageArena>.instance.duelSnapshot.commands.Add (request.command);
		}
		
		private void ResponseUseSkill(Response msg)
		{
		}
		#endregion

		#region USE_CHARGED_SKILL
		/// <summary>
		/// Fires a charged skill that UseChargeTypeSkill prepared. With no pending charge, it only
		/// clears the processing flag and returns 0. Otherwise it drops the charging effect and
		/// range marks, applies the skill, rolls for the chain and starts UseSkillCoroutine with
		/// the user type stored at charge time.
		/// </summary>
		public float RunChargedSkill(bool isDuelSkill = false)
		{
			if (false == this._isCharged)
			{
				this._isProcessingSkill = false;
				return 0.0f;
			}

			this._isCharged = false;
			this._isProcessingSkill = true;
			
			if(null != this._chargingEffect)
			{
				Destroy(this._chargingEffect);
				this._chargingEffect = null;
			}
			
			HideChargingSkillRange();
			
			this._directionTime = 0;
			
			this._directionTime += GameHandler.skill.UseSkill(GetCreatureActivation(), this._skillID, GetCreatureGameData().tileIndexArray[0], null, true);
			
			// ChainSkill 확률 검사
			bool isPossibleUseChainSkill = IsHaveChainSkillChance();

			StartCoroutine(UseSkillCoroutine(this._skilluserType, isPossibleUseChainSkill));
			
			return this._directionTime;
		}
		#endregion

		#region ACTIVATION_SKILL

		/// <summary>
		/// Runs the same checks as IsEnableUseSkill except stacks and the charged state, so it
		/// tells whether the creature could cast at all in the SelectTile state, even with no
		/// stacks.
		/// </summary>
		public bool IsEnableCastSkill()
		{
			// 무조건 현재 턴에만 가능하다.
			if(GameHandler.data.currentTeam != GetCreatureGameData().teamSide)
			{
				return false;
			}

			if (GameHandler.data.combatState != CombatState.SelectTile)
			{
				return false;
			}

			// 보유중인 스킬 ID가 -1이면 리턴
			if (-1 == this.skillId)
			{
				return false;
			}
			
			// HP가 0이면 리턴
			if(0 == GetCreatureActivation().GetCreatureHp())
			{
				return false;
			}

			// 무장해제 디버프 상태면 리턴
			if (Situation.Disarmament == GetCreatureActivation().situation)
			{
				return false;
			}
			
			// 기절 디버프 상태면 리턴
			if (Situation.Stun == GetCreatureActivation().situation)
			{
				return false;
			}
			
			return true;
		}
		
		/// <summary>
		/// Every check must pass, in the SelectTile state and on the creature's own turn. Unlike
		/// UseActiveSkill, big bosses are not exempt from the stack check here.
		/// </summary>
		public bool IsEnableUseSkill()
		{
			// 무조건 현재 턴에만 가능하다.
			if(GameHandler.data.currentTeam != GetCreatureGameData().teamSide)
			{
				return false;
			}
			
			if (GameHandler.data.combatState != CombatState.SelectTile)
			{
				return false;
			}
			
			// 보유중인 스킬 ID가 -1이면 리턴
			if (-1 == this.skillId)
			{
				return false;
			}
			
			// HP가 0이면 리턴
			if(0 == GetCreatureActivation().GetCreatureHp())
			{
				return false;
			}
			
			// 무장해제 디버프 상태면 리턴
			if (Situation.Disarmament == GetCreatureActivation().situation)
			{
				return false;
			}
			
			// 기절 디버프 상태면 리턴
			if (Situation.Stun == GetCreatureActivation().situation)
			{
				return false;
			}

			// 스택이 0이면 리턴
			if (0 == this._skillStackCount)
			{
				return false;
			}
			
			// 공중에 떠있는 상태면 리턴
			if (true == this._isCharged)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// True when the active skill's table row names a positive duel id.
		/// </summary>
		public bool IsDuelSkill()
		{
			if (-1 == this.skillId)
			{
				return false;
			}
			
			int duelSkilID = TableCreatureSkill.GetDuelSkillEffNo(this.skillId);
			if (0 >= duelSkilID)
			{
				return false;
			}

			return true;
		}
		
		/// <summary>
		/// The probability comes from the main skill's row, not the chain skill's. A chain id of
		/// zero or less means there is no chain and no roll. The table percent is checked against a
		/// scale of 100 through Util.RANDOM.
		/// </summary>
		private bool IsHaveChainSkillChance()
		{
			if(0 >= this._skillidChain)
			{
				return false;
			}
		
			int percent = TableCreatureSkill.GetChainSkillActiveProb(this._skillID);
			if (false == Util.RANDOM.IsProbabilityOK_INT(percent, 100))
			{
				return false;
			}
			
			return true;
		}
		#endregion

		#region ENERGY
		/// <summary>
		/// Adds the turn charge plus any energy held back from attacks, then clears the held
		/// amount. In BattleField the turn charge is multiplied by the PvP factor. For example, a
		/// turn amount of 10, a held 25 and energy 80 give 115. Prev is set again afterwards so
		/// that the next change prints only its own difference.
		/// </summary>
		public void ChargingEnergyByTurn()
		{
			if (false == GameHandler.rule._isEnableTurnEnergy) 
			{
				return;
			}

			if(RegionType.BattleField == GameHandler.data.regionType)
			{
				this._gainEnergy += TableInitData.GetPVPEnergyChargeMulti(1) * TableInitData.GetDefaultEnergyChargeAmount(1);
			}
			else
			{
				this._gainEnergy += TableInitData.GetDefaultEnergyChargeAmount(1);
			}

			this._skillEnergyPrev = this._skillEnergy;
			this._skillEnergy += this._gainEnergy;

			UpdateSkillEnergy ();
			this._gainEnergy = 0;

			this._skillEnergyPrev = this._skillEnergy;
		}

		/// <summary>
		/// The earned amount goes only into _gainEnergy, so it counts once ChargingEnergyByTurn
		/// runs. The base gain is attackCount times the default charge, a combo above 1 adds a
		/// table bonus, and a critical multiplies the total by the default critical rate. For
		/// example, 2 attacks at 10 plus a combo bonus of 5 at rate 1.5 give 37.5, truncated to 37.
		/// </summary>
		public void ChargingEnergyByAttack(int attackCount, int comboCount = 0, bool isCritical = false)
		{
			if (false == GameHandler.rule._isEnableAttackEnergy) 
			{
				return;
			}
			
			// HP가 0이면 에너지 충전 못함.
			if(0 == GetCreatureActivation().GetCreatureHp())
			{
				return;
			}
			
			float energyAmount = 0.0f;
			
			energyAmount += attackCount * TableInitData.GetDefaultEnergyChargeAmount (1);
			
			// 콤보를 적용한 만큼 에너지가 누적되도록 해준다.
			if (comboCount > 1)
			{
				energyAmount += TableBattleAssist.GetComboEnergyCharge(comboCount);
			}
			if(true == isCritical)
			{
				energyAmount = (int)(energyAmount * TableInitData.GetDefaultCriticalRate(1));
			}

			// 스킬 에너지 증가량을 추가시킨다.
			this._gainEnergy += energyAmount;
			
			// Energy has not changed yet at this point, so this call mainly refreshes stacks and
			// the portrait.
			UpdateSkillEnergy ();
		}
		
		/// <summary>
		/// Works like ChargingEnergyByAttack without combo or critical: attackCount times the
		/// default charge is held in _gainEnergy until the next turn charge.
		/// </summary>
		public void ChargingEnergyByUnderAttack(int attackCount)
		{
			if (false == GameHandler.rule._isEnableUnderAttackEnergy) 
			{
				return;
			}
			
			// HP가 0이면 에너지 충전 못함.
			if(0 == GetCreatureActivation().GetCreatureHp())
			{
				return;
			}
			
			// EnergyRate는 우선 1로 계산을 해두자.
			int energyAmount = attackCount * TableInitData.GetDefaultEnergyChargeAmount (1);

			// 스킬 에너지 증가량을 추가시킨다.
			this._gainEnergy += energyAmount;

			UpdateSkillEnergy();
		}
		
		/// <summary>
		/// Holds a fixed gain of two default charges for the next turn charge, gated by its own
		/// rule flag.
		/// </summary>
		public void ChargingEnergyBySkillUnderAttack()
		{
			if (false == GameHandler.rule._isEnableSkillUnderAttackEnergy) 
			{
				return;
			}
			
			// HP가 0이면 에너지 충전 못함.
			if(0 == GetCreatureActivation().GetCreatureHp())
			{
				return;
			}
			
			// EnergyRate는 우선 1로 계산을 해두자.
			int energyAmount = 2 * TableInitData.GetDefaultEnergyChargeAmount (1);

			// 스킬 에너지 증가량을 추가시킨다.
			this._gainEnergy += energyAmount;

			UpdateSkillEnergy();
		}
		
		/// <summary>
		/// Sets energy to full capacity or to zero at once. Prev keeps the old value, so the change
		/// is printed as a floating number.
		/// </summary>
		public void DirectChargeSkillEnergy(bool isEnableCharging)
		{
			this._skillEnergyPrev = this._skillEnergy;

			if(true == isEnableCharging)
			{
				this._skillEnergy = this._skillMaxEnergy * this._skillMaxStackCount;
			}
			else
			{
				this._skillEnergy = 0;
			}
					
			UpdateSkillEnergy();
		}

		/// <summary>
		/// Grants a fraction of full capacity given by the skill's table ratio; for example, 100
		/// per stack, 3 stacks and ratio 0.5 give 150, shown as the floored amount. No rule flag or
		/// HP check runs before the energy is added.
		/// </summary>
		public void SkillChargingBySkill(int skillId)
		{
			float energyAmount = this._skillMaxEnergy * this._skillMaxStackCount * TableCreatureSkill.GetRatio(skillId);
			
			GameHandler.direction.ProduceSkillEnergy(GetCreatureActivation(), Mathf.FloorToInt (energyAmount));
			
			this._skillEnergy += energyAmount;
			
			UpdateSkillEnergy();
			
			this._skillEnergyPrev = this._skillEnergy;
		}
		
		/// <summary>
		/// Shares the under-attack rule flag. It shows the value, adds it at once and then sets
		/// prev so later updates start from the new energy.
		/// </summary>
		public void ChargingEnergyByValue(int chargeValue)
		{
			if (false == GameHandler.rule._isEnableUnderAttackEnergy) 
			{
				return;
			}
			
			// HP가 0이면 에너지 충전 못함.
			if(0 == GetCreatureActivation().GetCreatureHp())
			{
				return;
			}
			
			// 피해를 당하면 에너지 충전 연출을 해준다.
			GameHandler.direction.ProduceSkillEnergy(GetCreatureActivation(), chargeValue);
			
			this._skillEnergyPrev = this._skillEnergy;
			
			this._skillEnergy += chargeValue;
			
			UpdateSkillEnergy();
			
			this._skillEnergyPrev = this._skillEnergy; 
		}

		/// <summary>
		/// Derives the stack count from energy. Energy above capacity is clamped, zero or below
		/// clears both values, and otherwise stacks are whole multiples of _skillMaxEnergy. For
		/// example, with 100 per stack and 3 stacks, 250 gives 2 stacks and 420 is cut to 300 with
		/// 3. With no skill or zero HP, nothing is clamped or recomputed.
		/// </summary>
		public void UpdateSkillEnergy()
		{
			int prevStackCount = this._skillStackCount;

			// 스킬이 없으면 리턴
			if (-1 == this.skillId)
			{
				return;
			}
			
			// HP가 0이면 에너지 충전 못함.
			if (0 == GetCreatureActivation().GetCreatureHp())
			{
				return;
			}

			// 최대치 설정		
			if (this._skillEnergy > this._skillMaxEnergy * this._skillMaxStackCount)
			{
				// Full capacity is the per-stack energy times the stack count.
				this._skillEnergy = this._skillMaxEnergy * this._skillMaxStackCount;
			}

			if (this._skillEnergy <= 0)
			{
				this._skillEnergy = 0;
				this._skillStackCount = 0;
			}
			else
			{
				// Only whole stacks count; the remainder stays in energy toward the next stack.
				this._skillStackCount = (int)(this._skillEnergy / this._skillMaxEnergy);
			}
	
			if (null != this._portrait && false == IsBigBoss())
			{
				if (this._skillEnergyPrev != this._skillEnergy)
				{
					// The difference since _skillEnergyPrev is truncated to int and shown at the
					// creature, using the portrait transform; big bosses show none.
					GameHandler.damage.PrintSkillChargedValue(transform.position, (int)(this._skillEnergy - this._skillEnergyPrev), this._portrait.transform);
				}
				
				this._portrait.UpdateSkillEnergyUI();
			}

			// 스킬 시전 이펙트 프리로드
			if(0 < this._skillStackCount)
			{
				// Once a stack is ready, the skill's active, after and duration effect prefabs are
				// loaded ahead of use.
				string resourceName;
				
				resourceName = TableCreatureSkill.GetActiveEffect(this._skillID);
				ResourceLoader.LoadResource("EffectCombat/", resourceName + ".prefab");
				
				resourceName = TableCreatureSkill.GetAfterEffect(this._skillID);
				ResourceLoader.LoadResource("EffectCombat/", resourceName + ".prefab");
				
				resourceName = TableCreatureSkill.GetDurationEffect(this._skillID);
				ResourceLoader.LoadResource("EffectCombat/", resourceName + ".prefab");
			}
			
			// prevStackCount was read before any change, so the talk box opens only when this
			// update gained a stack.
			if (this._skillStackCount > prevStackCount && null != GetCreatureActivation())
			{
				GetCreatureActivation().ChargingTalkBox();
			}
		}
		#endregion

		#region BUFF_SKILL

		/// <summary>
		/// Tests a buff before it is applied. User-cast skills always pass because they are never
		/// added to the list, while instant skills, duplicates and a full icon list fail. Without a
		/// state viewer there is no icon limit.
		/// </summary>
		public bool IsApplyableBuffSkill(int skillId)
		{
			// 지속턴이 0 이하면 Instant형이므로 리턴한다.
			// 유저 스킬에 의해 적용되는 버프 형식의 스킬은 UpdaterList에 Add할 필요 없이 그대로 데미지만 적용시키면 된다.
			if(SkillCasterType.User == TableCreatureSkill.GetCaster(skillId))
			{
				return true;
			}

			if(0 >= TableCreatureSkill.GetDuration(skillId))
			{
				return false;
			}
			
			// 중복되는 버프 검사.
			for(int i = 0; i < this._buffSkills.Count; ++i)
			{
				if(skillId == this._buffSkills[i].skillId)
				{
					return false;
				}
			}
			// UI가 없으므로 중첩 버프 수 제한에 걸리지 않으니 리턴한다.
			if(null == GetCreatureStateViewer())
			{
				return true;
			}
			
			// 스킬 적용 갯수가 Limit에 도달했으면 리턴.
			if(TableInitData.GetMaxBuffCount(1) == this._buffSkills.Count)
			{
				return false;
			}
			
			return true;
		}
		
		/// <summary>
		/// Returns the new BuffSkill, or null when nothing is added. User and Guild skills, instant
		/// skills, and the listed control or damage types with a failed chain roll all return null.
		/// A buff with the same id is replaced, and a new barrier replaces one existing barrier.
		/// The icon limit is checked after these removals, so a replacement never fails on it. The
		/// category effect object is created only if none exists; the buff is then appended and the
		/// icons redrawn.
		/// </summary>
		public BuffSkill AddBuffSkillToUpdater(int skillId, int skillLevel, int skillUpgradeLevel, float skillDamageIncreaseMulti, bool isOKChainProbability)
		{
			// 지속턴이 0 이하면 Instant형이므로 리턴한다.
			// 유저 스킬에 의해 적용되는 버프 형식의 스킬은 UpdaterList에 Add할 필요 없이 그대로 데미지만 적용시키면 된다.
			if(SkillCasterType.User == TableCreatureSkill.GetCaster(skillId) ||
			   SkillCasterType.Guild == TableCreatureSkill.GetCaster(skillId))
			{
				return null;
			}

			if(0 >= TableCreatureSkill.GetDuration(skillId))
			{
				return null;
			}

			SkillSecondaryType skillsecondarytype = TableCreatureSkill.GetSecondaryType(skillId);

			switch(skillsecondarytype)
			{
			case SkillSecondaryType.HealRatioAndCureByTarget:
			case SkillSecondaryType.BarrierValueAndCureByTarget:
			case SkillSecondaryType.Disarmament:
			case SkillSecondaryType.DotValue:
			case SkillSecondaryType.Bind:
			case SkillSecondaryType.Stun:
			case SkillSecondaryType.Cure:
			case SkillSecondaryType.DamageMultiAndDotValueByTarget:
			case SkillSecondaryType.MovePenalty:
				{
					if(false == isOKChainProbability)
					{
						return null;
					}	
				}			
				break;
			}
	
			// 중복되는 버프 검사.
			bool isDuplication = false;
			// Only the first matching entry is removed. The new buff is added at the end of the
			// list, which also moves its icon slot.
			for(int i = 0; i < this._buffSkills.Count; ++i)
			{
				if(skillId == this._buffSkills[i].skillId)
				{
					this._buffSkills.Remove( this._buffSkills[i] );
					isDuplication = true;
					break;
				}
			}
		
			// 실드류는 한 개만 걸리도록 한다.
			if(false == isDuplication)
			{
				SkillSecondaryType remove_skillSecondaryType = SkillSecondaryType.None;
				// BarrierValue, BarrierRatio and HealRatioAndBarrierValueByTarget form one barrier
				// group, and at most one existing barrier is removed.
				if(SkillSecondaryType.BarrierValue == skillsecondarytype || SkillSecondaryType.BarrierRatio == skillsecondarytype || SkillSecondaryType.HealRatioAndBarrierValueByTarget == skillsecondarytype)
				{
					for(int i = 0; i < this._buffSkills.Count; ++i)
					{
						remove_skillSecondaryType = TableCreatureSkill.GetSecondaryType(this._buffSkills[i].skillId);

						if(SkillSecondaryType.BarrierValue == remove_skillSecondaryType || SkillSecondaryType.BarrierRatio == remove_skillSecondaryType || SkillSecondaryType.HealRatioAndBarrierValueByTarget == remove_skillSecondaryType)
						{
							this._buffSkills.Remove( this._buffSkills[i] );
							break;
						}
					}
				}
			}
		
			// 스킬 적용 갯수가 Limit에 도달했으면 리턴.
			if(null != GetCreatureStateViewer() && TableInitData.GetMaxBuffCount(1) == this._buffSkills.Count)
			{
				return null;
			}
			
			// BigBoss 사이즈에 따른 버프 이펙트 보정
			Vector3 scale = new Vector3(1.0f, 1.0f, 1.0f);
			if (true == IsBigBoss())
			{
				// Big bosses scale their effect objects by the boss scale to match their size.
				scale = GameHandler.direction.creatureValue._bigBossScale;
			}

			// Buff effect.
			SkillPrimaryType skillPrimaryType = TableCreatureSkill.GetPrimaryType(skillId);
			// When the skill has a duel variant, that variant's primary type and duration effect
			// are used for display, and the duel id is stored in the BuffSkill; otherwise -1 is
			// stored.
			int use_skillId = skillId;
			int buffSkillIdDuel = TableCreatureSkill.GetDuelSkillEffNo(skillId);
			if (buffSkillIdDuel > 0)
			{
				skillPrimaryType = TableCreatureSkill.GetPrimaryType(buffSkillIdDuel);
				use_skillId = buffSkillIdDuel;
			}
			else
			{
				buffSkillIdDuel = -1;
			}
			if (SkillPrimaryType.Buff == skillPrimaryType)
			{
				// The barrier check uses the original skill's secondary type, while the debuff
				// branch reads the secondary type of the duel id when one is present.
				if (SkillSecondaryType.BarrierValue == skillsecondarytype || SkillSecondaryType.BarrierRatio == skillsecondarytype || SkillSecondaryType.HealRatioAndBarrierValueByTarget == skillsecondarytype)
				{
					if (null == this._barrierEffectObject)
					{
						string barrierResourceString = TableCreatureSkill.GetDurationEffect(use_skillId);
						// The resource name comes from the table plus the prefab extension. If
						// creation returns null, the field stays null and the next matching buff
						// tries again.
						this._barrierEffectObject = ResourceLoader.CreatePrefab("EffectCombat/", Util.Text.StringFormat(barrierResourceString, ".prefab"));
						
						if(null != this._barrierEffectObject)
						{
							this._barrierEffectObject.transform.localScale = scale;
							this._barrierEffectObject.transform.parent = GetEffectRootBuff();
							this._barrierEffectObject.transform.localPosition = Vector3.zero;
							Util.Layer.SetSortingLayer(this._barrierEffectObject, "EffectUpper");
						}
					}
				}
				else
				{
					if(null == this._buffEffectObject)
					{
						string buffResourceString = TableCreatureSkill.GetDurationEffect(use_skillId);
						this._buffEffectObject = ResourceLoader.CreatePrefab("EffectCombat/", Util.Text.StringFormat(buffResourceString, ".prefab"));
						
						if(null != this._buffEffectObject)
						{
							this._buffEffectObject.transform.localScale = scale;
							this._buffEffectObject.transform.parent = GetEffectRootBuff();
							this._buffEffectObject.transform.localPosition = Vector3.zero;
							Util.Layer.SetSortingLayer(this._buffEffectObject, "EffectUpper");
						}
					}
				}
			}
			else if (SkillPrimaryType.Debuff == skillPrimaryType)
			{
				SkillSecondaryType skillSecondaryType = TableCreatureSkill.GetSecondaryType(use_skillId);
				if (SkillSecondaryType.Stun == skillSecondaryType)
				{
					if(null == this._stunEffectObject)
					{
						string stunResourceString = TableCreatureSkill.GetDurationEffect(use_skillId);
						this._stunEffectObject = ResourceLoader.CreatePrefab("EffectCombat/", Util.Text.StringFormat(stunResourceString, ".prefab"));
						
						if(null != this._stunEffectObject)
						{
							this._stunEffectObject.transform.localScale = scale;
							this._stunEffectObject.transform.parent = GetEffectRootBuff();
							this._stunEffectObject.transform.localPosition = Vector3.zero;
							Util.Layer.SetSortingLayer(this._stunEffectObject, "EffectUpper");
						}
					}
				}
				else if (SkillSecondaryType.Bind == skillSecondaryType)
				{
					if(null == this._bindEffectObject)
					{
						string bindResourceString = TableCreatureSkill.GetDurationEffect(use_skillId);
						this._bindEffectObject = ResourceLoader.CreatePrefab("EffectCombat/", Util.Text.StringFormat(bindResourceString, ".prefab"));
						
						if(null != this._bindEffectObject)
						{
							this._bindEffectObject.transform.localScale = scale;
							this._bindEffectObject.transform.parent = GetEffectRootBuff();
							this._bindEffectObject.transform.localPosition = Vector3.zero;
							Util.Layer.SetSortingLayer(this._bindEffectObject, "EffectUpper");
						}
					}
				}
				else if (SkillSecondaryType.MoveRestricrion == skillSecondaryType)
				{
					if(null == this._moveRestrictionEffect)
					{
						string restrictionResourceString = TableCreatureSkill.GetDurationEffect(use_skillId);
						this._moveRestrictionEffect = ResourceLoader.CreatePrefab("EffectCombat/", Util.Text.StringFormat(restrictionResourceString, ".prefab"));
						
						if(null != this._moveRestrictionEffect)
						{
							this._moveRestrictionEffect.transform.localScale = scale;
							this._moveRestrictionEffect.transform.parent = GetEffectRootBuff();
							this._moveRestrictionEffect.transform.localPosition = Vector3.zero;
							Util.Layer.SetSortingLayer(this._moveRestrictionEffect, "EffectUpper");
						}
					}

					// Move restriction also marks non-boss creatures as opposite elemental and
					// opens a talk box each time such a buff is added.
					if(false == this.IsBigBoss())
					{
						GetCreatureGameData().isOppositeElemental = true;
					}
					
					GetCreatureActivation().OpenTalkBox ("talkbox07");
				}
				else
				{
					if(null == this._debuffEffectObject)
					{
						string debuffResourceString = TableCreatureSkill.GetDurationEffect(use_skillId);
						this._debuffEffectObject = ResourceLoader.CreatePrefab("EffectCombat/", Util.Text.StringFormat(debuffResourceString, ".prefab"));
						
						if(null != this._debuffEffectObject)
						{
							this._debuffEffectObject.transform.localScale = scale;
							this._debuffEffectObject.transform.parent = GetEffectRootBuff();
							this._debuffEffectObject.transform.localPosition = Vector3.zero;
							Util.Layer.SetSortingLayer(this._debuffEffectObject, "EffectUpper");
						}
					}
				}
			}

			// The BuffSkill is built with the original id, the duel id or -1, and both levels.
			BuffSkill buffSkill = new BuffSkill(skillId, buffSkillIdDuel, skillLevel, skillUpgradeLevel, GetCreatureActivation());

			// Only the damage-over-time types keep the caster's damage multiplier.
			if(SkillSecondaryType.DotValue == skillsecondarytype ||
			   SkillSecondaryType.DamageMultiAndDotValueByTarget == skillsecondarytype)
			{
				buffSkill.skillDamageIncreaseMulti = skillDamageIncreaseMulti;
			}
			this._buffSkills.Add(buffSkill);
			
			RenewBuffUI();
						
			return buffSkill;
		}
		
		/// <summary>
		/// Sums the durations of active buffs, reading the primary type from the duel id when one
		/// is present; entries with a duration of 99 or more are left out. RenewEffectByDuration
		/// destroys the buff effect when the sum is zero.
		/// </summary>
		private int GetBuffDurationCount()
		{
			int count = 0;
			
			SkillPrimaryType skillPrimaryType = SkillPrimaryType.None;
			for(int i = 0; i < this._buffSkills.Count; ++i)
			{
				skillPrimaryType = TableCreatureSkill.GetPrimaryType(this._buffSkills[i].skillId);
				if (this._buffSkills[i].skillIdDuel > 0)
				{
					skillPrimaryType = TableCreatureSkill.GetPrimaryType(this._buffSkills[i].skillIdDuel);
				}
				if(SkillPrimaryType.Buff == skillPrimaryType && 99 > this._buffSkills[i].durationCount)
				{
					count += this._buffSkills[i].durationCount;
				}
			}
			
			return count;
		}
		
		/// <summary>
		/// The same sum for debuffs, excluding Bind and Stun, which have their own counts and
		/// effect objects.
		/// </summary>
		private int GetDeBuffDurationCount()
		{
			int count = 0;
			
			SkillPrimaryType skillPrimaryType = SkillPrimaryType.None;
			SkillSecondaryType skillSecondaryType = SkillSecondaryType.None;
			for(int i = 0; i < this._buffSkills.Count; ++i)
			{
				skillSecondaryType = TableCreatureSkill.GetSecondaryType(this._buffSkills[i].skillId);
				if(SkillSecondaryType.Bind == skillSecondaryType || SkillSecondaryType.Stun == skillSecondaryType)
				{
					continue;
				}

				skillPrimaryType = TableCreatureSkill.GetPrimaryType(this._buffSkills[i].skillId);
				if (this._buffSkills[i].skillIdDuel > 0)
				{
					skillPrimaryType = TableCreatureSkill.GetPrimaryType(this._buffSkills[i].skillIdDuel);
				}
				if(SkillPrimaryType.Debuff == skillPrimaryType && 99 > this._buffSkills[i].durationCount)
				{
					count += this._buffSkills[i].durationCount;
				}
			}
			
			return count;
		}
		
		/// <summary>
		/// The bind and stun counts include every duration, with no 99 cut-off.
		/// </summary>
		private int GetBindDebuffDurationCount()
		{
			int count = 0;
			
			SkillSecondaryType skillSecondaryType = SkillSecondaryType.None;
			for(int i = 0; i < this._buffSkills.Count; ++i)
			{
				skillSecondaryType = TableCreatureSkill.GetSecondaryType(this._buffSkills[i].skillId);
				if(SkillSecondaryType.Bind == skillSecondaryType)
				{
					count += this._buffSkills[i].durationCount;
				}
			}
			
			return count;
		}

		private int GetStunDebuffDurationCount()
		{
			int count = 0;
			
			SkillSecondaryType skillSecondaryType = SkillSecondaryType.None;
			for(int i = 0; i < this._buffSkills.Count; ++i)
			{
				skillSecondaryType = TableCreatureSkill.GetSecondaryType(this._buffSkills[i].skillId);
				if(SkillSecondaryType.Stun == skillSecondaryType)
				{
					count += this._buffSkills[i].durationCount;
				}
			}
			
			return count;
		}

		/// <summary>
		/// Sums barrier durations across all three barrier types to decide when the shared barrier
		/// effect is removed.
		/// </summary>
		private int GetBarrierBuffDurationCount()
		{
			int count = 0;
			
			SkillSecondaryType skillSecondaryType = SkillSecondaryType.None;
			for(int i = 0; i < this._buffSkills.Count; ++i)
			{
				skillSecondaryType = TableCreatureSkill.GetSecondaryType(this._buffSkills[i].skillId);
				if(SkillSecondaryType.BarrierValue == skillSecondaryType || SkillSecondaryType.BarrierRatio == skillSecondaryType || SkillSecondaryType.HealRatioAndBarrierValueByTarget == skillSecondaryType)
				{
					count += this._buffSkills[i].durationCount;
				}
			}
			
			return count;
		}
		
		/// <summary>
		/// Each buff ticks its duration. Finished buffs are collected first and removed after the
		/// loop, so the list is not changed while it is being walked. Icons and effect objects are
		/// refreshed afterwards.
		/// </summary>
		public void UpdateBuffDuration()
		{
			this._completeBuffSkills.Clear();
			
			for(int i = 0; i < this._buffSkills.Count; ++i)
			{
				if(this._buffSkills[i].UpdateDuration())
				{
					this._completeBuffSkills.Add(this._buffSkills[i]);
				}
			}
			
			for(int i = 0; i < this._completeBuffSkills.Count; ++i)
			{
				this._buffSkills.Remove( this._completeBuffSkills[i] );
			}
			
			RenewBuffUI();
			RenewEffectByDuration();
		}
		
		/// <summary>
		/// Returns true if any buff applied a value at this turn start; every buff is visited even
		/// after the first true.
		/// </summary>
		public bool UpdateBuffValueByStartTurn()
		{
			bool applyBuff = false;
			
			for(int i = 0; i < this._buffSkills.Count; ++i)
			{
				if(this._buffSkills[i].UpdateBuffValueByStartTurn())
				{
					applyBuff = true;
				}
			}

			RenewBuffUI();
			RenewEffectByDuration();
			
			return applyBuff;
		}
		
		/// <summary>
		/// Slot i shows buff i with its duration, using the duel id when one is present, and slots
		/// from the buff count up to the limit are released. For example, with a limit of 5 and 2
		/// buffs, slots 0 and 1 are set and slots 2 to 4 released.
		/// </summary>
		public void RenewBuffUI()
		{
			if(null == GetCreatureStateViewer())
			{
				return;
			}
			
			if(0 == this._buffSkills.Count)
			{
				for(int i = 0; i < TableInitData.GetMaxBuffCount(1); ++i)
				{
					GetCreatureStateViewer().ReleaseBuffIcon(i);
				}
			}
			else
			{
				for(int i = 0; i < this._buffSkills.Count; ++i)
				{
					if (this._buffSkills[i].skillIdDuel == -1)
					{
						GetCreatureStateViewer().SetBuffIcon(i, this._buffSkills[i].durationCount, this._buffSkills[i].skillId);
					}
					else
					{
						GetCreatureStateViewer().SetBuffIcon(i, this._buffSkills[i].durationCount, this._buffSkills[i].skillIdDuel);
					}
				}
				
				for(int i = this._buffSkills.Count; i < TableInitData.GetMaxBuffCount(1); ++i)
				{
					GetCreatureStateViewer().ReleaseBuffIcon(i);
				}
			}
		}

		public void ShowBuffIcon(bool isShow)
		{
			if(null == GetCreatureStateViewer())
			{
				return;
			}
			
			if(0 == this._buffSkills.Count)
			{
				return;
			}
			
			GetCreatureStateViewer().SetShowBuffIcon(isShow);
		}
		
		/// <summary>
		/// Effects whose summed duration is zero are destroyed. The move restriction effect is not
		/// checked here; ReleaseBuffEffect and OnDestroy remove it.
		/// </summary>
		private void RenewEffectByDuration()
		{
			if ((GetBuffDurationCount() == 0) && (null != this._buffEffectObject))
			{
				Destroy (this._buffEffectObject);
				this._buffEffectObject = null;
			}
			
			if ((GetDeBuffDurationCount() == 0) && (null != this._debuffEffectObject))
			{
				Destroy (this._debuffEffectObject);
				this._debuffEffectObject = null;
			}
			
			if ((GetStunDebuffDurationCount() == 0) && (null != this._stunEffectObject))
			{
				Destroy (this._stunEffectObject);
				this._stunEffectObject = null;
			}
			
			if ((GetBindDebuffDurationCount() == 0) && (null != this._bindEffectObject))
			{
				Destroy (this._bindEffectObject);
				this._bindEffectObject = null;
			}

			if ((GetBarrierBuffDurationCount() == 0) && (null != this._barrierEffectObject))
			{
				Destroy (this._barrierEffectObject);
				this._barrierEffectObject = null;
			}
		}

		/// <summary>
		/// Destroys all six effect objects regardless of the buffs; it runs after every buff is
		/// released.
		/// </summary>
		private void ReleaseBuffEffect()
		{
			if (this._buffEffectObject != null)
			{
				Destroy (this._buffEffectObject);
				this._buffEffectObject = null;
			}
			
			if (this._debuffEffectObject != null)
			{
				Destroy (this._debuffEffectObject);
				this._debuffEffectObject = null;
			}
			
			if (this._stunEffectObject != null)
			{
				Destroy (this._stunEffectObject);
				this._stunEffectObject = null;
			}
			
			if (this._bindEffectObject != null)
			{
				Destroy (this._bindEffectObject);
				this._bindEffectObject = null;
			}
			
			if (this._moveRestrictionEffect != null)
			{
				Destroy (this._moveRestrictionEffect);
				this._moveRestrictionEffect = null;
			}

			if (null != this._barrierEffectObject)
			{
				Destroy (this._barrierEffectObject);
				this._barrierEffectObject = null;
			}
		}

		/// <summary>
		/// Hides or shows the effects without destroying them, so they can be shown again later.
		/// </summary>
		public void EnableBuffEffect(bool isEnable)
		{
			if (null != this._buffEffectObject)
			{
				this._buffEffectObject.SetActive(isEnable);
			}
			
			if (null != this._debuffEffectObject)
			{
				this._debuffEffectObject.SetActive(isEnable);
			}
			
			if (null != this._stunEffectObject)
			{
				this._stunEffectObject.SetActive(isEnable);
			}
			
			if (null != this._bindEffectObject)
			{
				this._bindEffectObject.SetActive(isEnable);
			}
			
			if (null != this._moveRestrictionEffect)
			{
				this._moveRestrictionEffect.SetActive(isEnable);
			}
			
			if (null != this._barrierEffectObject)
			{
				this._barrierEffectObject.SetActive(isEnable);
			}
		}
		
		/// <summary>
		/// Dispel removes only plain buffs, meaning entries without a duel id, whose duration is
		/// between 1 and 98. Each one releases its HP part and then its gauge part before removal.
		/// The buff and barrier effect objects are destroyed even if other buffs remain.
		/// </summary>
		public void RemoveBuffByDispell()
		{
			this._completeBuffSkills.Clear();
			
			SkillPrimaryType skillPrimaryType = SkillPrimaryType.None;
			
			for(int i = 0; i < this._buffSkills.Count; ++i)
			{
				if(-1 == this._buffSkills[i].skillIdDuel)
				{
					skillPrimaryType = TableCreatureSkill.GetPrimaryType(this._buffSkills[i].skillId);
					// Duel-linked buffs are skipped by dispel.
					if(SkillPrimaryType.Buff == skillPrimaryType && 0 < this._buffSkills[i].durationCount && 99 > this._buffSkills[i].durationCount)
					{
						this._completeBuffSkills.Add(this._buffSkills[i]);
					}
				}
			}
			
			for(int i = 0; i < this._completeBuffSkills.Count; ++i)
			{
				this._completeBuffSkills[i].ReleaseBuffSkillForHP();
				this._completeBuffSkills[i].ReleaseBuffSkillForHPGauge();
			}
			
			for(int i = 0; i < this._completeBuffSkills.Count; ++i)
			{
				this._buffSkills.Remove( this._completeBuffSkills[i] );
			}
			
			RenewBuffUI();
			
			if (null != this._buffEffectObject)
			{
				Destroy (this._buffEffectObject);
				this._buffEffectObject = null;
			}
			
			if (null != this._barrierEffectObject)
			{
				Destroy (this._barrierEffectObject);
				this._barrierEffectObject = null;
			}
		}
		
		/// <summary>
		/// Cure removes debuffs with a duration between 1 and 98, reading the type from the duel id
		/// when one is present, so Stun and Bind are removed too. Only the general debuff effect
		/// object is destroyed here.
		/// </summary>
		public void RemoveDebuffByCure()
		{
			this._completeBuffSkills.Clear();
			
			SkillPrimaryType skillPrimaryType = SkillPrimaryType.None;
			
			for(int i = 0; i < this._buffSkills.Count; ++i)
			{
				skillPrimaryType = TableCreatureSkill.GetPrimaryType(this._buffSkills[i].skillId);
				if (this._buffSkills[i].skillIdDuel > 0)
				{
					skillPrimaryType = TableCreatureSkill.GetPrimaryType(this._buffSkills[i].skillIdDuel);
				}
				if(SkillPrimaryType.Debuff == skillPrimaryType && 0 < this._buffSkills[i].durationCount && 99 > this._buffSkills[i].durationCount)
				{
					this._completeBuffSkills.Add(this._buffSkills[i]);
				}
			}
			
			for(int i = 0; i < this._completeBuffSkills.Count; ++i)
			{
				this._completeBuffSkills[i].ReleaseBuffSkillForHP();
				this._completeBuffSkills[i].ReleaseBuffSkillForHPGauge();
			}
			
			for(int i = 0; i < this._completeBuffSkills.Count; ++i)
			{
				this._buffSkills.Remove( this._completeBuffSkills[i] );
			}
			
			RenewBuffUI();
			
			if (null != this._debuffEffectObject)
			{
				Destroy (this._debuffEffectObject);
				this._debuffEffectObject = null;
			}
		}

		/// <summary>
		/// Releases the HP part of every barrier but keeps the entries.
		/// ForceReleaseBarrierBuffForHPGauge removes them, so this method must run first to reach
		/// them.
		/// </summary>
		public void ForceReleaseBarrierBuffForHP()
		{
			SkillSecondaryType skillSecondaryType = SkillSecondaryType.None;
			for(int i = 0; i < this._buffSkills.Count; ++i)
			{
				skillSecondaryType = TableCreatureSkill.GetSecondaryType(this._buffSkills[i].skillId);
				if (SkillSecondaryType.BarrierValue == skillSecondaryType || SkillSecondaryType.BarrierRatio == skillSecondaryType || SkillSecondaryType.HealRatioAndBarrierValueByTarget == skillSecondaryType)
				{
					this._buffSkills[i].ReleaseBuffSkillForHP();
				}
			}
		}
		
		/// <summary>
		/// Releases the gauge part of every barrier and removes the barriers, then drops the
		/// barrier effect once no barrier duration is left.
		/// </summary>
		public void ForceReleaseBarrierBuffForHPGauge()
		{
			this._completeBuffSkills.Clear();
			
			SkillSecondaryType skillSecondaryType = SkillSecondaryType.None;
			for(int i = 0; i < this._buffSkills.Count; ++i)
			{
				skillSecondaryType = TableCreatureSkill.GetSecondaryType(this._buffSkills[i].skillId);
				if (SkillSecondaryType.BarrierValue == skillSecondaryType || SkillSecondaryType.BarrierRatio == skillSecondaryType || SkillSecondaryType.HealRatioAndBarrierValueByTarget == skillSecondaryType)
				{
					this._buffSkills[i].ReleaseBuffSkillForHPGauge();
					this._completeBuffSkills.Add(this._buffSkills[i]);
				}
			}
			
			for(int i = 0; i < this._completeBuffSkills.Count; ++i)
			{
				this._buffSkills.Remove( this._completeBuffSkills[i] );
			}
			
			RenewBuffUI();
			
			if (0 == GetBarrierBuffDurationCount() && null != this._barrierEffectObject)
			{
				Destroy (this._barrierEffectObject);
				this._barrierEffectObject = null;
			}
		}
		
		/// <summary>
		/// Both this method and ReleaseAllBuffSkillForHPGauge empty _buffSkills, so whichever runs
		/// first is the only one that reaches the buffs.
		/// </summary>
		public void ReleaseAllBuffSkillForHP()
		{
			foreach (BuffSkill buffSkill in this._buffSkills)
			{
				buffSkill.ReleaseBuffSkillForHP();
			}

			this._buffSkills.Clear();
			RenewBuffUI();
			ReleaseBuffEffect();
		}
		
		public void ReleaseAllBuffSkillForHPGauge()
		{
			foreach (BuffSkill buffSkill in this._buffSkills)
			{
				buffSkill.ReleaseBuffSkillForHPGauge();
			}

			this._buffSkills.Clear();
			RenewBuffUI();
			ReleaseBuffEffect();
		}
		#endregion

		/// <summary>
		/// Fades out each pending mark and empties the list; the marks are not kept.
		/// </summary>
		public void HideChargingSkillRange()
		{
			foreach(SkillRangeMark mark in this._chargingSkillRangeList)
			{
				mark.FadeOut(true);
			}
			
			this._chargingSkillRangeList.Clear();
		}
		
		/// <summary>
		/// -1 returns the placeholder "Empty" instead of doing a table lookup; the lookups below
		/// follow the same rule, returning None or 0.
		/// </summary>
		public string GetSkillName(int skillID)
		{
			if (-1 == skillID)
			{
				return "Empty";
			}
			
			return TableCreatureSkill.GetName(skillID);
		}
		
		public int GetSkillActiveProb(int skillID)
		{
			if (-1 == skillID)
			{
				return 0;
			}
			
			return TableCreatureSkill.GetChainSkillActiveProb(skillID);
		}

		/// <summary>
		/// The viewer is read from the HP gauge on first use and cached; a null result is looked up
		/// again on the next call.
		/// </summary>
		private InGameCreatureStateViewer GetCreatureStateViewer()
		{
			if(null == this._creatureStateViewer)
			{
				this._creatureStateViewer = GetCreatureHPGauge().creatureStateViewer;
			}
			
			return this._creatureStateViewer;
		}

		public void RunPortraitAnimation()
		{
			if(null != this._portrait)
			{
				// 왔다갔다 하는 애니메이션 실행
				this._portrait.RunPortraitScale();
			}
		}

		public void StopPortraitAnimation()
		{
			if(null != this._portrait)
			{
				// 왔다갔다 하는 애니메이션 정지
				this._portrait.StopPortraitScale();
			}
		}
		
		public void SetPortraitState(bool isDie)
		{
			if(null == this._portrait)
			{
				return;
			}
			
			this._portrait.LifeState(isDie);
		}
		
		/// <summary>
		/// Dead creatures of the current team get no turn charge.
		/// </summary>
		public static void ChargingSkillEnergyCurrentTeamByTurn()
		{
			List<CreatureActivatior> list = GameHandler.data.GetCurrentTeamList();

			for(int i = 0; i < list.Count; ++i)
			{
				if(0 == list[i].GetCreatureHp())
				{
					continue;
				}
				
				list[i].GetCreatureskill().ChargingEnergyByTurn();
			}
		}

		/// <summary>
		/// Only the team whose turn it is ticks its buff durations. Dead creatures are skipped, so
		/// their buffs keep their remaining turns.
		/// </summary>
		public static void UpdateAllBuffDurationByPhase()
		{  
			if(TeamEnum.BlueTeam == GameHandler.data.currentTeam)
			{
				for(int i = 0; i < GameHandler.data.blueTeamCreatures.Count; ++i)
				{
					if(0 == GameHandler.data.blueTeamCreatures[i].GetCreatureHp())
					{
						continue;
					}
					
					GameHandler.data.blueTeamCreatures[i].GetCreatureskill().UpdateBuffDuration();
				}
			}
			else if(TeamEnum.RedTeam == GameHandler.data.currentTeam)
			{
				for(int i = 0; i < GameHandler.data.redTeamCreatures.Count; ++i)
				{
					if(0 == GameHandler.data.redTeamCreatures[i].GetCreatureHp())
					{
						continue;
					}
					
					GameHandler.data.redTeamCreatures[i].GetCreatureskill().UpdateBuffDuration();
				}
			}
		}
		
		/// <summary>
		/// Returns true when any living creature of the current team applied a buff value at turn
		/// start.
		/// </summary>
		public static bool UpdateAllBuffValue()
		{
			bool applyBuff = false;
			
			List<CreatureActivatior> list = GameHandler.data.GetCurrentTeamList();
			
			for(int i = 0; i < list.Count; ++i)
			{
				if(0 == list[i].GetCreatureHp())
				{
					continue;
				}
				
				if(list[i].GetCreatureskill().UpdateBuffValueByStartTurn())
				{
					applyBuff = true;
				}
			}

			return applyBuff;
		}

		public string GetActiveEffectName(int skillID)
		{
			if (-1 == skillID)
			{
				return "Empty";
			}
			
			return TableCreatureSkill.GetActiveEffect(skillID);
		}

		public EffectTargetType GetActiveEffectTargetType(int skillID)
		{
			if (-1 == skillID)
			{
				return EffectTargetType.None;
			}
			
			return TableCreatureSkill.GetActiveEffectTarget(skillID);
		}
		
		public EffectActionType GetActiveEffectActionType(int skillID)
		{
			if (-1 == skillID)
			{
				return EffectActionType.None;
			}
			
			return TableCreatureSkill.GetActiveEffectAction(skillID);
		}

		public EffectSprayType GetActiveEffectSprayType(int skillID)
		{
			if (-1 == skillID)
			{
				return EffectSprayType.None;
			}
			
			return TableCreatureSkill.GetActiveEffectSpray(skillID);
		}

		public string GetAfterEffectName(int skillID)
		{
			if (-1 == skillID)
			{
				return "Empty";
			}
			
			return TableCreatureSkill.GetAfterEffect(skillID);
		}

		public EffectTargetType GetAfterEffectTargetType(int skillID)
		{
			if (-1 == skillID)
			{
				return EffectTargetType.None;
			}
			
			return TableCreatureSkill.GetAfterEffectTarget(skillID);
		}

		public SkillPrimaryType GetSkillPrimaryType(int skillID)
		{
			if (-1 == skillID)
			{
				return SkillPrimaryType.None;
			}
			
			return TableCreatureSkill.GetPrimaryType(skillID);
		}

		public SkillSecondaryType GetSkillSecondaryType(int skillID)
		{
			if (-1 == skillID)
			{
				return SkillSecondaryType.None;
			}
			
			return TableCreatureSkill.GetSecondaryType(skillID);
		}

		/// <summary>
		/// Rereads the active skill's duel, chain, active type and energy data from the table, sets
		/// energy to exactly one stack, then recalculates stacks.
		/// </summary>
		public void UpdateSkillDataByEditor()
		{
			this._skillIdDuel = TableCreatureSkill.GetDuelSkillEffNo(this._skillID);
			this._skillidChain = TableCreatureSkill.GetChainedSkillNo(this._skillID);
			this._skillActiveType = TableCreatureSkill.GetActivePoint(this._skillID);
			this._skillMaxEnergy = TableCreatureSkill.GetMaxEnergy(this._skillID);
			this._skillEnergy = this._skillMaxEnergy;
			
			UpdateSkillEnergy();
		}
		
		/// <summary>
		/// Rereads the target race and element, plus the combo for the non-duel case, for the
		/// chosen leader skill, then reapplies it through UseLeaderSkill.
		/// </summary>
		public void UpdateLeaderSkillDataByEditor(bool isDuel)
		{
			if (isDuel)
			{
				if (0 < this._skillIDLeaderDuel)
				{
					this._targetRaceLeaderDuel = TableCreatureSkill.GetTargetRace(this._skillIDLeaderDuel);
					this._targetElementalLeaderDuel = TableCreatureSkill.GetTargetElemental(this._skillIDLeaderDuel);
				}
			}
			else
			{
				this._targetRaceLeader = TableCreatureSkill.GetTargetRace(this._skillIDLeader);
				this._targetElementalLeader = TableCreatureSkill.GetTargetElemental(this._skillIDLeader);
				this._activeCombo = TableCreatureSkill.GetActiveCombo(this._skillIDLeader);
			}
			
			UseLeaderSkill();
		}
	}
}
