/*
 * Runs one creature's part of a dungeon battle on the tile grid. It places and moves the creature
 * on tiles, builds attack, pierce and counter damage records, applies them to HP and then plays
 * them out on the HP gauge, and handles status effects, death, speech bubbles and sorting layers.
 * Two HP tracks run side by side: logical HP in the creature's game data changes at once through
 * ApplyAttackDamage and DecreaseHP, while the visible gauge catches up later through the Show
 * coroutines and DecreaseHPGauge. Damage is composed first, Attack then snapshots it per target,
 * ShowAttackDamage and ShowPierceDamage read those snapshots, and ClearDamageData disposes
 * everything before the next action. Tile occupancy is written into GameHandler.data: one tile for
 * an ordinary creature and a 2x2 block for a big boss.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Text;
//> 2018-02-08
using System.Collections;

namespace Creatures {
	/// <summary>
	/// Extends CreatureBase with the per-battle state of a creature. It calls the GameHandler
	/// subsystems (data, direction, damage, abilityhandler) directly without null checks, so most
	/// methods need the dungeon grid to be loaded.
	/// </summary>
	public class CreatureActivatior : CreatureBase {

		// >> 2017-06-26
		private int _underAttackPoint;
		/// <summary>
		/// Hit counter for this creature; ClearCombatData resets it to 0.
		/// </summary>
		public int underAttackPoint {
			get { return _underAttackPoint; }
			set { _underAttackPoint = value; }
		}

		// >> 2017-06-27 피격에 대한 콤보는 여러 타 변수에 변인이 있을 수 있다.
		// 스탯보정, OP스킬, 공격버프 스킬 문제로 일단은 없는 상태로 구성.
		private int _comboPoint;
		/// <summary>
		/// The value of the creature being hit is passed to the attacker's energy charge in
		/// UnderAttack. Die also reads it for a Challenge Arena combo bonus, which applies only
		/// above 1. ClearCombatData resets it to 0.
		/// </summary>
		public int comboPoint {
			get { return _comboPoint; }
			set { _comboPoint = value; }
		}
		// << 2017-06-27 피격에 대한 콤보는 여러 타 변수에 변인이 있을 수 있다.


		//> 2017-06-26 Situation
		private Situation _situation = Situation.None;
		/// <summary>
		/// Holds a single status. A new Bind, Stun, Disarmament or MovePenalty overwrites whatever
		/// was there, and ReleaseSituation, Die and both save/reconnect death paths reset it to
		/// None.
		/// </summary>
		public Situation situation {
			get { return _situation; }
			set { _situation = value; }
		}

		/// <summary>
		/// SetCreatureHP sets DieByHP or ReviveByHP when HP reaches 0. Die moves None to Dying and
		/// ReviveByHP to Reviving. OnDisable and the save/reconnect death paths set EndDie, after
		/// which Start deactivates the object and SetActiveHPGauge ignores calls.
		/// </summary>
		private DieState _dieState = DieState.None;
		public DieState dieState {
			get { return _dieState; }
			set { _dieState = value; }
		}
		//< 2017-06-26 Situation

		bool _isKnockback;
		/// <summary>
		/// Read-only outside this class. It stays true from Knockback until the next completed
		/// Move. While it is set, further knockbacks are ignored and IsMoveableSituation,
		/// IsUsableSkillSituation and IsAttackableCreature all return false.
		/// </summary>
		public bool isKnockback {
			get { return _isKnockback; }
		}

		/// <summary>
		/// -1 marks that no knockback target is set.
		/// </summary>
		private int _knockBackTargetId = -1;
		public int knockBackTargetId {
			get { return _knockBackTargetId; }
			set { _knockBackTargetId = value; }
		}

		/// <summary>
		/// Creatures this one can hit. TileHandler fills the list in FindAttackableTargetList,
		/// which then sorts it by attack direction; IsAttackableTarget searches it.
		/// </summary>
		private List<CreatureActivatior> _attackableTargets = new List<CreatureActivatior>();
		public List<CreatureActivatior> attackableTargets {
			get { return _attackableTargets; }
		}

		/// <summary>
		/// Creatures this one will counter. AddCounterAttackTarget adds them when they attack it,
		/// and it keeps each GameObject at most once.
		/// </summary>
		private List<CreatureActivatior> _counterTargets = new List<CreatureActivatior>();
		public List<CreatureActivatior> counterTargets {
			get { return _counterTargets; }
		}

		/// <summary>
		/// Tiles this one can hit. GetAllCreatureTargetListCurrentTeam uses this list instead of
		/// the creature list for the blue team in BigBoss and RaidBoss areas.
		/// </summary>
		private List<Tile> _attackableTiles = new List<Tile>();
		public List<Tile> attackableTiles {
			get { return _attackableTiles; }
		}

		//> 2017-06-27 공격 대미지 다중 계산
		private Dictionary<CreatureActivatior, List<NormalDamage>> _attackDamageContainer 
			= new Dictionary<CreatureActivatior, List<NormalDamage>>();

		/// <summary>
		/// Works with _attackDamageContainer to hold per-target snapshots that CloneDamageList
		/// makes when Attack runs. The first snapshot for a target is kept, so later Attack calls
		/// on the same target reuse it until ClearDamageData empties both containers.
		/// </summary>
		private Dictionary<CreatureActivatior, List<NormalDamage>> _pierceDamageContainer 
			= new Dictionary<CreatureActivatior, List<NormalDamage>>();

		/// <summary>
		/// Every hit composed for the current action, across all targets. ComposeAttackDamage
		/// appends to it, and ClearDamageData disposes and empties it.
		/// </summary>
		private List<NormalDamage> _attackDamageDataList = new List<NormalDamage>();
		/// <summary>
		/// Pierce hits composed for the current action. Each record names the first target and the
		/// creature standing behind it.
		/// </summary>
		private List<NormalDamage> _pierceDamageDataList = new List<NormalDamage>();
		/// <summary>
		/// Extra weak-point pierce records, keyed by the damageID of the pierce record they belong
		/// to. The apply and show steps look them up by that key.
		/// </summary>
		private Dictionary<int, NormalDamage> _pierceDamageWeakPointDic = new Dictionary<int, NormalDamage>();

		public List<NormalDamage> attackDamageDataList {
			get {
				return _attackDamageDataList;
			}
		}
		public List<NormalDamage> pierceDamageDataList {
			get {
				return _pierceDamageDataList;
			}
		}

		/// <summary>
		/// Scratch sum shared by ApplyAttackDamage, ShowAttackDamage, ApplyPierceDamage and
		/// ShowPierceDamage. Each of them resets it before summing, so its value means something
		/// only right after one of those calls.
		/// </summary>
		private int _totalAttackDamage;

		/// <summary>
		/// Counter damage per attacker, at most one record each, built by ComposeCounterDamage. The
		/// weak-point extras below are keyed by the counter record's damageID.
		/// </summary>
		private Dictionary<CreatureActivatior, NormalDamage> _counterDamagesDic = new Dictionary<CreatureActivatior, NormalDamage>();
		private Dictionary<int, NormalDamage> _weakPointCounterDamageDic = new Dictionary<int, NormalDamage>();

		public Dictionary<CreatureActivatior, NormalDamage> counterDamagesDic {
			get {
				return _counterDamagesDic;
			}
		}
		public Dictionary<int, NormalDamage> weakPointCounterDamageDic {
			get {
				return _weakPointCounterDamageDic;
			}
		}
		//< 2017-06-27 공격 대미지 다중 계산

		private List<int> _moveableTileIds = new List<int>();
		/// <summary>
		/// Tile ids this creature can move to, rebuilt by FindMoveableTiles.
		/// </summary>
		public List<int> moveableTileIds {
			get { return _moveableTileIds; }
		}
		//> 2017-02-10 다음에 움직이는 타일 아이디. 성직자 리노아 3인 보스의 경우 패턴과 타일 연산이 꼬인다.
		private int _nextTileId = -1;
		/// <summary>
		/// -1 means no next tile has been set.
		/// </summary>
		public int nextTileId {
			get { return _nextTileId; }
			set { _nextTileId = value; }
		}
		//< 2017-02-10

		/// <summary>
		/// 공격 상태에 대한 상황. 공격시 OP스킬 발동에 대한 구분 및 UI표시때문에 이 값이 있어야한다.
		/// </summary>
		private AttackState _attackState = AttackState.None;
		public AttackState attackState {
			get { return _attackState; }
			set { _attackState = value; }
		}

		/// <summary>
		/// 리더스킬로 대미지를 입어 되살아났는지의 여부
		/// </summary>
		private bool _isTryUseLeaderSkillByRevive;
		public bool isTryUseLeaderSkillByRevive {
			get { return _isTryUseLeaderSkillByRevive; }
			set { _isTryUseLeaderSkillByRevive = value; }
		}

		/// <summary>
		/// 번개 1/4 파티클 컨트롤러
		/// </summary>
		CreatureParticleController _creatureParticleController;
		/// <summary>
		/// Assigned from outside; UpdateChildParticleScale uses it to match the particle scale to
		/// this creature's scale.
		/// </summary>
		public CreatureParticleController creatureParticleController {
			get { return _creatureParticleController; }
			set { _creatureParticleController = value; }
		}
		

		//> 2017-07-20
		private bool _isAcquireExp;
		/// <summary>
		/// Paired with _isAcquireExp. Once a flag is set, AcquireExp does nothing and AcquireGold
		/// returns 0.
		/// </summary>
		private bool _isAcquireGold;
		//< 2017-07-20

		//> 2018-01-05
		//-- 만약 원보스 일 때, _baseTileId 가 추가된다면, 이 녀석도 타일 개념이 추가 될 수 있고, Animation 이 틀려야 한다.
		private float _moveTime;
		public float moveTime {
			get { return _moveTime; }
			set { _moveTime = value; }
		}
		//< 2018-01-05

		#region anim_variable
		private Animator _animator;
		#endregion

		#region talk_box_variable
		/// <summary>
		/// Three speech bubbles: _talkBox for normal lines, _talkBoxReverse for creatures on the
		/// fixed left-column tiles, and _talkBoxAbility for ability messages. Each has a cached
		/// Transform below, and CreateTalkBox creates all three.
		/// </summary>
		private TalkBox _talkBox;
		private TalkBox _talkBoxReverse;
		private TalkBox _talkBoxAbility;
		private Transform _talkBoxTransfom;
		private Transform _talkBoxTransfomReverse;
		private Transform _talBoxAbilityTransform;
		#endregion

		#region transform_variable
		/// <summary>
		/// Cached in Awake. Methods that return early when it is null treat a missing transform as
		/// not yet initialised.
		/// </summary>
		Transform _myTransform;
		#endregion

		// >> 2017-10-03
		private int _tempCalcDamage;
		/// <summary>
		/// Extra widget depth for the bubbles, set by SetTalkBoxDepthByTileId to the column index
		/// times 10. UpdateTalkBox pushes it to an open bubble only when it differs from
		/// _addDepthPrev.
		/// </summary>
		private int _addDepth = 0;
		private int _addDepthPrev = 0;


		#region creature_activate_method
		/// <summary>
		/// 파괴될시 메모리 해제
		/// </summary>
		void OnDestroy() {
			// Releases references before the base teardown. The list entries are nulled first.
			// ClearCombatData and ClearDamageData then run while the collections still exist,
			// because both call Clear on them or iterate them, and only afterwards are the fields
			// set to null.
			int i = 0;
			i = 0;
			while( i < _attackableTargets.Count ) {
				_attackableTargets[ i ] = null;
				++i;
			}

			i = 0;
			while( i < _attackableTiles.Count ) {
				_attackableTiles[ i ] = null;
				++i;
			}

			i = 0;
			while( i < _counterTargets.Count ) {
				_counterTargets[ i ] = null;
				++i;
			}

			ClearCombatData();
			_attackableTargets = null;
			_attackableTiles = null;
			_counterTargets = null;

			ClearDamageData();
			_attackDamageDataList = null;
			_pierceDamageDataList = null;
			_pierceDamageWeakPointDic.Clear();
			_pierceDamageWeakPointDic = null;
			_attackDamageContainer = null;
			_pierceDamageContainer = null;

			base.OnDestroy();
		}
	
		/// <summary>
		/// Registers this component as the base class's activation reference and caches the
		/// transform that UpdateTalkBox, SetTalkBox and SetCreaturePosition depend on.
		/// </summary>
		void Awake() {
			_creatureActivation = this;
			_myTransform = transform;
		}

		/// <summary>
		/// A creature already marked EndDie before its first frame is deactivated at once.
		/// </summary>
		void Start() {
			if( _dieState == DieState.EndDie ) {
				gameObject.SetActive(false);
			}
		}

		/// <summary>
		/// Any deactivation counts as finished death, so a creature disabled for any reason is
		/// treated as EndDie and its gauge can no longer be toggled.
		/// </summary>
		void OnDisable() {
			_dieState = DieState.EndDie;
		}

		/// <summary>
		/// Keeps open bubbles following the creature every frame.
		/// </summary>
		void Update() {
			UpdateTalkBox();
		}
		#endregion

		/// <summary>
		/// Places the creature on tileId during setup. It rejects ids outside 0 to tile count minus
		/// 1, vacates the tiles it held, writes the new occupancy, and snaps the transform, sorting
		/// layer and bubble depth. It then triggers any object on the tile. That runs twice when
		/// the first pass reports a wait: once with isChainSkill false, then after the wait with
		/// true, waiting again if the second pass also returns a time.
		/// </summary>
		public IEnumerator InitPosition(int tileId) {
			if( tileId < 0 || tileId > GameHandler.data.GetTileCount() - 1 ) {
				Debug.LogError( "(InGame Error)Creature = " + gameObject.name + ", tileId = " + tileId + ", Tile Index is error" );
				yield break;
			}

			Tile nextTile = GameHandler.data.GetTileInfo( tileId );
			if( null == nextTile ) {
				yield break;
			}
			// A previous tile is cleared only if it still links to this creature, so a tile
			// another creature has since taken is left alone. A big boss checks all four of its
			// tiles.
			if( IsBigBoss() ) {
				for( int i = 0; i < 4; ++i ) {
					Tile prevTile = GameHandler.data.GetTileInfo( GetCreatureGameData().tileIndexArray[ i ] );
					if( prevTile._linkedCreature == this ) {
						GameHandler.data.SetTileInfo( GetCreatureGameData().tileIndexArray[ i ]
							, TileAttr.Empty
							, null );
					}
				}

				// The new anchor is written before the loop, so tileIndexArray already holds the
				// four new tiles that get marked BigBoss.
				SetTileIndex( tileId );
				for( int i = 0; i < 4; ++i ) {
					GameHandler.data.SetTileInfo( GetCreatureGameData().tileIndexArray[ i ]
						, TileAttr.BigBoss
						, this );
				}
			} else {
				Tile prevTile = GameHandler.data.GetTileInfo( GetCreatureGameData().tileIndexArray[ 0 ] );
				if( prevTile._linkedCreature == this ) {
					GameHandler.data.SetTileInfo( GetCreatureGameData().tileIndexArray[ 0 ]
						, TileAttr.Empty
						, null );
				}
				SetTileIndex( tileId );
				GameHandler.data.SetTileInfo( tileId
					, TileAttr.Creature
					, this );
			}
			// Runs after SetTileIndex because SetCreaturePosition, UpdateSortingLayer and
			// SetTalkBoxDepthByTileId all read the updated tileIndexArray.
			SetCreaturePosition();
			UpdateSortingLayer();
			SetTalkBoxDepthByTileId();
			float waitTime = 0;
			waitTime = UpdateConsumableObjectSkill( nextTile, false );
			if (waitTime > 0)
			{
				yield return new WaitForSeconds( waitTime );
				waitTime = UpdateConsumableObjectSkill(nextTile, true);
				if (waitTime > 0)
				{
					yield return new WaitForSeconds(waitTime);
				}
			}
		}

		/// <summary>
		/// For a big boss, tileId is the top-left tile of a 2x2 block: with tileXCount 4 and tileId
		/// 5 the array becomes 5, 6, 9, 10. Other creatures store tileId in all four slots, so code
		/// that loops over four entries still reaches only their one tile.
		/// </summary>
		public void SetTileIndex(int tileId) {
			if( IsBigBoss() ) {
				GetCreatureGameData().tileIndexArray[ 0 ] = tileId;
				GetCreatureGameData().tileIndexArray[ 1 ] = tileId + 1;
				GetCreatureGameData().tileIndexArray[ 2 ] = GetCreatureGameData().tileIndexArray[ 0 ] + GameHandler.data.tileXCount;
				GetCreatureGameData().tileIndexArray[ 3 ] = GetCreatureGameData().tileIndexArray[ 1 ] + GameHandler.data.tileXCount;
			} else {
				GetCreatureGameData().tileIndexArray[ 0 ] = tileId;
				GetCreatureGameData().tileIndexArray[ 1 ] = tileId; 
				GetCreatureGameData().tileIndexArray[ 2 ] = tileId; 
				GetCreatureGameData().tileIndexArray[ 3 ] = tileId; 
			}
		}

		/// <summary>
		/// Bind and Stun block voluntary moves, but a knockback move goes through. The id is
		/// range-checked and resolved to a Tile before the Tile overload does the work.
		/// </summary>
		public void Move(int tileId, bool isKnockback) {
			if (isKnockback == false)
			{
				if (_situation == Situation.Bind || _situation == Situation.Stun) // 감전 상태이상 통합
				{
					return;
				}
			}
			if( tileId < 0 || tileId > GameHandler.data.GetTileCount() - 1 ) {
				Debug.LogError( "(InGame Error)Creature = " + gameObject.name + ", tileId = " + tileId + ", Tile Index is error" );
				return;
			}
			Tile moveTile = GameHandler.data.GetTileInfo( tileId );
			if(null == moveTile) {
				return;
			}
			Move( moveTile, isKnockback );
		}

		/// <summary>
		/// Performs the same occupancy update as InitPosition but does not trigger tile objects.
		/// Any completed move also clears the knockback flag, which makes moving, skills and
		/// attacks available again.
		/// </summary>
		public void Move(Tile moveTile, bool isKnockback) {
			if (null == moveTile) {
				return;
			}
			if (isKnockback == false)
			{
				if (_situation == Situation.Bind || _situation == Situation.Stun) // 일단 감전을 기절로 대체해둠.
				{
					return;
				}
			}

			if (IsBigBoss()) {
				for (int i = 0; i < 4; ++i) {
					Tile prevTile = GameHandler.data.GetTileInfo(GetCreatureGameData().tileIndexArray[i]);
					if (prevTile._linkedCreature == this) {
						GameHandler.data.SetTileInfo(GetCreatureGameData().tileIndexArray[i]
							, TileAttr.Empty
							, null);
					}
				}
				SetTileIndex(moveTile._tileId);
				for (int i = 0; i < 4; ++i) {
					GameHandler.data.SetTileInfo(GetCreatureGameData().tileIndexArray[i]
						, TileAttr.BigBoss
						, this);
				}
			} else {
				Tile prevTile = GameHandler.data.GetTileInfo(GetCreatureGameData().tileIndexArray[0]);
				if (prevTile._linkedCreature == this) {
					GameHandler.data.SetTileInfo(GetCreatureGameData().tileIndexArray[0]
						, TileAttr.Empty
						, null);
				}
				SetTileIndex(moveTile._tileId);
				GameHandler.data.SetTileInfo(moveTile._tileId
					, TileAttr.Creature
					, this);
			}
			SetCreaturePosition();
			UpdateSortingLayer();
			SetTalkBoxDepthByTileId();
			if (_isKnockback) {
				_isKnockback = false;
			}
		}

		/// <summary>
		/// Returns the duration the direction handler reports for the jump. The flag picks the boss
		/// variant, and this method itself does not change tile occupancy.
		/// </summary>
		public float Jump( int tileId, bool isBossMoveJump ) {
			if( isBossMoveJump ) {
				return GameHandler.direction.ProduceJumpForBossMove( this, tileId );
			} else {
				return GameHandler.direction.ProduceJump( this, tileId );
			}
		}

		/// <summary>
		/// 기본 위치로, 즉 원보스 출현시 원보스 출현부터의 위치로 바꿔준다.
		/// </summary>
		public float MoveToBasePosByBigBossAppear() {
			// A creature with an empty gauge stays put and returns 0. Otherwise the tile comes
			// from its formation slot resolved on the BlueTeam side, and the jump's returned time
			// is passed back so the caller can wait for it.
			if (GetGaugeHp() == 0) {
				return 0;
			}
			int tmpId = StorageDungeon.GetTileIndexByFormation( GetCreatureGameData().formation, TeamEnum.BlueTeam );
			return GameHandler.direction.ProduceJump( this, tmpId );
		}

		/// <summary>
		/// 아이템 또는 크리처 파워의 NonTarget 상황에서 타일 개체를 선택했을 때 해당
		/// </summary>
		public void ResetPosForCancelTileSelect() {
			// Only snaps the transform back to the tile in tileIndexArray; tile occupancy is not
			// touched.
			SetCreaturePosition();
		}

		/// <summary>
		/// 3덱, 모험던전에서 크리쳐를 앉은 자리에서만 움직일 때. 이전좌표로  재설정
		/// </summary>
		/// <param name="tileId"></param>
		public void ResetPosForContinueGame( int tileId) {
			// Both paths pass isKnockback true so Bind or Stun cannot block the reset. A big boss
			// returns to its baseTileId and ignores tileId.
			if( IsBigBoss() ) {
				Move( GetCreatureGameData().baseTileId , true );
				return;
			} 
			Move( tileId, true );
		}

		//> 2017-10-11
		public float UpdateConsumableObjectSkill( Tile potionTile, bool isChainSkill )
		{
			// Returns the wait time the tile's object reports, or 0 when the tile holds no object.
			// The chain flag is passed through unchanged.
			TileObject tileObject = potionTile._tileObjectInfo;
			if( tileObject.objectType == ObjectType.None ) 
			{
				return 0;
			}
			return tileObject.UpdateObjectSkillByStep(potionTile._tileId, isChainSkill);
		}
		//< 2017-10-11

		/// <summary>
		/// 넉백 발동
		/// </summary>
		/// <param name="knockbackTileIndex"></param>
		/// <param name="attackDir">어떤 공격에 의해 넉백이 가능한가. 공격에 따라 밀어내는 방향이 다르다.</param>
		public void Knockback( int knockbackTileIndex, AttackDir attackDir, int skillId ) 
		{
			// Ignored while a knockback is already running, when the gauge is empty, or for a big
			// boss. Otherwise the flag is raised first so repeat calls stop at the guard, and the
			// destination tile is marked KnockBackTarget with no linked creature before the
			// direction handler plays the knockback.
			if( _isKnockback ) 
			{
				return;
			}
			if (GetGaugeHp() == 0) {
				return;
			}

			if( IsBigBoss() ) {
				// >> 원보스에 대한 처리가 여부가 정해지지 않는 이상 무조건 리턴.
				// 원보스에 대한 타일처리는 설계상 이슈가 있음.
				return;
			}

			_isKnockback = true;
			GameHandler.data.SetTileInfo( knockbackTileIndex
				, TileAttr.KnockBackTarget
				, null );
			GameHandler.direction.ProduceKnockback( this, knockbackTileIndex, skillId );
		}

		#region attack_common_method
		/// <summary>
		/// 공격에 대한 대미지를 산출한다.
		/// 이 산출된 대미지를 평타 또는 카운터에 대한 값으로 사용하면된다.
		/// </summary>
		/// <param name="target"></param>
		/// <param name="attackDir"></param>
		public void ComposeAttackDamage(CreatureActivatior target, AttackDir attackDir, bool isEvasion, bool isTest = false) {
			// Each call appends one hit record, so repeated calls for the same target stack hits.
			// Nothing is deducted until Attack applies them.
			NormalDamage nd 
				= new NormalDamage(this
				, target
				, attackDir
				, false
				, isEvasion
				, false
				, isTest, 0 );
			_attackDamageDataList.Add(nd);
		}

		public void ComposePierceDamage(CreatureActivatior target, AttackDir attackdir, bool isApplyGaugeHP = false) {
			// Proceeds only when this attacker has an enabled Pierce ability and both the first
			// target and the creature behind it still have gauge HP. The pierce record names both
			// creatures.
			if (!GetCreatureGameData().creaturedata.ability.HasAndEnableAbility(AbilityType.Pierce)) {
				return;
			}
			if (target.GetGaugeHp() == 0) {
				return;
			}
			// FindPierceTarget runs on the first target, so its team check compares against the
			// target's team, not the attacker's.
			CreatureActivatior pierceTarget = target.FindPierceTarget(this, attackdir, isApplyGaugeHP);
			if (null == pierceTarget) {
				return;
			}
			if (pierceTarget.GetGaugeHp() == 0) {
				return;
			}
			NormalDamage nd
				= new NormalDamage(this
				, target
				, pierceTarget
				, attackdir
				, false
				, 0);
			_pierceDamageDataList.Add(nd);
			// A weak-point extra is recorded only when the base record reports a positive
			// weak-point amount. It reuses the base damageID so the apply and show steps can find
			// it.
			if( nd.CalcDamageWeakPointPierce() > 0) {
				NormalDamage ndWeakPoint 
					= new NormalDamage( this
					, target
					, pierceTarget
					, attackdir
					, false
					, nd.damageID );
				_pierceDamageWeakPointDic.Add( nd.damageID, ndWeakPoint );
			}
		}

		/// <summary>
		/// Copies every record of the chosen list into a new list through the NormalDamage copy
		/// constructor and files it under target. The copy covers all targets, not just this one,
		/// and an existing entry for target is kept. An empty source list stores nothing, which
		/// later makes GetCloneDamageList return null.
		/// </summary>
		private void CloneDamageList(CreatureActivatior target, bool isPierceDamage) {
			List<NormalDamage> sourceDamageList = null;
			if (isPierceDamage) {
				sourceDamageList = _pierceDamageDataList;
			} else {
				sourceDamageList = _attackDamageDataList;
			}
			if (sourceDamageList.Count == 0) {
				return;
			}
			List<NormalDamage> cloneDamageList = new List<NormalDamage>();
			for (int i = 0; i < sourceDamageList.Count; ++i) {
				NormalDamage nd = new NormalDamage(sourceDamageList[i]);
				cloneDamageList.Add(nd);
			}
			if (isPierceDamage) {
				if (!_pierceDamageContainer.ContainsKey(target)) {
					_pierceDamageContainer.Add(target, cloneDamageList);
				}
			} else {
				if (!_attackDamageContainer.ContainsKey(target)) {
					_attackDamageContainer.Add(target, cloneDamageList);
				}
			}
		}

		/// <summary>
		/// Returns a fresh list holding the same record objects as the stored snapshot, or null
		/// when there is no snapshot. Callers can Clear the returned list without emptying the
		/// snapshot. That is why ShowAttackDamage can still read the snapshot after
		/// ApplyAttackDamage has cleared its own copy.
		/// </summary>
		public List<NormalDamage> GetCloneDamageList(CreatureActivatior target, bool isPierceDamage = false) {
			List<NormalDamage> cloneDamageList = null;
			if (isPierceDamage) {
				if (_pierceDamageContainer.ContainsKey(target)) {
					_pierceDamageContainer.TryGetValue(target, out cloneDamageList);
				}
			} else {
				if (_attackDamageContainer.ContainsKey(target)) {
					_attackDamageContainer.TryGetValue(target, out cloneDamageList);
				}
			}

			if (null != cloneDamageList) {
				List<NormalDamage> cloneDamageList2 = new List<NormalDamage>();
				for (int i = 0; i < cloneDamageList.Count; ++i) {
					cloneDamageList2.Add(cloneDamageList[i]);
				}
				return cloneDamageList2;
			}
			return cloneDamageList;
		}

		/// <summary>
		/// 타겟을 대상으로 크리티컬인가에 대한 여부
		/// </summary>
		/// <returns></returns>
		public bool IsHaveCriticalDamage() {
			// Checks the live list across all targets, not a single one. Returns true as soon as
			// any hit is critical, and false for an empty list.
			for (int i = 0; i < _attackDamageDataList.Count; ++i) {
				if (_attackDamageDataList[i].isCritical) {
					return _attackDamageDataList[i].isCritical;
				}
			}
			return false;
		}

		/// <summary>
		/// 타겟을 대상으로 크리티컬인가에 대한 여부
		/// </summary>
		/// <returns></returns>
		public bool IsHaveCriticalDamageByClone(CreatureActivatior target) {
			// Performs the same check against the snapshot filed for target; returns false when
			// Attack has not yet snapshotted it.
			List<NormalDamage> attackDamageList = null;
			if( false == _attackDamageContainer.ContainsKey( target ) ) {
				return false;
			}
            _attackDamageContainer.TryGetValue( target, out attackDamageList );
			if (null == attackDamageList ) {
				return false;
			}
			for (int i = 0; i < attackDamageList.Count; ++i) {
				if (attackDamageList[i].isCritical) {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// 공격 대상에 대한 대미지의 합을 구한다.
		/// </summary>
		/// <param name="target"></param>
		/// <returns></returns>
		public int GetAllAttackDamage(CreatureActivatior target) {
			// Preview total for one target, taken from the live lists: base attack plus base
			// pierce for each record aimed at target. Unlike ApplyAttackDamage, it does not skip
			// evaded hits, check the attacker, or add ability or weak-point extras.
			int allDamage = 0;
			for (int i = 0; i < _attackDamageDataList.Count; ++i) {
				if (_attackDamageDataList[i].target == null) {
					continue;
				}
				if (_attackDamageDataList[i].target != target) {
					continue;
				}
				allDamage += _attackDamageDataList[i].CalcDamageAttack();
			}
			for (int i = 0; i < _pierceDamageDataList.Count; ++i) {
				if (_pierceDamageDataList[i].target == null) {
					continue;
				}
				if (_pierceDamageDataList[i].target != target) {
					continue;
				}
				allDamage += _pierceDamageDataList[i].CalcDamagePierce();
			}
			return allDamage;
		}

		/// <summary>
		/// Snapshots the live list for target. It then sums hits aimed at target by this attacker
		/// that were not evaded, each counted as base attack plus ability extra, and takes the sum
		/// from logical HP at once. Example: hits of 40 and 25, a 5 extra on the second, and one
		/// evaded hit give 70 through DecreaseHP. The gauge is not touched here.
		/// </summary>
		private void ApplyAttackDamage(CreatureActivatior target) {
			CloneDamageList(target, false);
			List<NormalDamage> attackDamageList = GetCloneDamageList(target, false);
			if( null == attackDamageList ) {
				return;
			}
			_totalAttackDamage = 0;
			for ( int i = 0; i < attackDamageList.Count; ++i) {
				if (attackDamageList[i].target == null) {
					continue;
				}
				if (attackDamageList[i].target != target) {
					continue;
				}
				if (attackDamageList[i].attacker != this) {
					continue;
				}
				if (!attackDamageList[i].isEvasion) {
					_totalAttackDamage += attackDamageList[i].CalcDamageAttack();
					// >> 2017-04-06 : 타격 후 발동 스킬의 대미지 추가 연산.
					_totalAttackDamage += attackDamageList[i].CalcAbilityDamageValue();
					// << 2017-04-06
				}
			}
			target.DecreaseHP(_totalAttackDamage);

			Util.LOG.DebugSaveLog("ApplyAttackDamage() : attacker = " + this + ", target = " + target + ", _totalAttackDamage = " + _totalAttackDamage);
			attackDamageList.Clear();
		}

		/// <summary>
		/// 대상에게 평타 대미지를 보여준다.
		/// </summary>
		/// <param name="target"></param>
		/// <returns></returns>
		public IEnumerator ShowAttackDamage( CreatureActivatior target ) {
			// Plays the snapshot for target. It first lowers the gauge by the same sum
			// ApplyAttackDamage used, then shows each hit in order. An evaded hit triggers the
			// Evasion ability; a landed hit shows a number, shakes the camera harder when
			// critical, and waits 0.1 seconds, so three landed hits take about 0.3 seconds. It
			// ends at once when there is no snapshot for target.
			List<NormalDamage> attackDamageList = GetCloneDamageList(target, false);
			if( null == attackDamageList ) {
				yield break;
			}
			_totalAttackDamage = 0;
			for ( int i = 0; i < attackDamageList.Count; ++i) {
				if (attackDamageList[i].target == null) {
					continue;
				}
				if (attackDamageList[i].target != target) {
					continue;
				}
				if (attackDamageList[i].attacker != this) {
					continue;
				}
				if (!attackDamageList[i].isEvasion) {
					_totalAttackDamage += attackDamageList[i].CalcDamageAttack();
					// >> 2017-04-06 : 타격 후 발동 스킬의 대미지 추가 연산. = 주로 흡수에 대한 예만이지만 그렇지 않을 수도 있다.
					_totalAttackDamage += attackDamageList[i].CalcAbilityDamageValue();
					// << 2017-04-06
				}
			}
			target.DecreaseHPGauge(_totalAttackDamage);

			for ( int i = 0; i < attackDamageList.Count; ++i) {
				if (attackDamageList[i].target == null) {
					continue;
				}
				if (attackDamageList[i].target != target) {
					continue;
				}
				if (attackDamageList[i].attacker != this) {
					continue;
				}
				if (attackDamageList[i].isEvasion) {
					GameHandler.abilityhandler.ProduceAbility(attackDamageList[i].attacker, attackDamageList[i].target, AbilityType.Evasion, 0);
				} else {
					GameHandler.damage.ShowAttackDamage( attackDamageList[i], Vector3.zero, DamageType.Attack );
					// >> 2017-04-??
					float damageValue = GameHandler.abilityhandler.UseAbility(attackDamageList[i].attacker, attackDamageList[i].target, AbilityType.DamageValue, 0.0f);
					float damageValueShieldRatio = GameHandler.abilityhandler.UseAbility(attackDamageList[i].target, null, AbilityType.ShieldRatio, damageValue);
					GameHandler.abilityhandler.ProduceAbility(attackDamageList[i].attacker, attackDamageList[i].target, AbilityType.DamageValue, Mathf.FloorToInt(damageValueShieldRatio));
					if (damageValue > 0) {
						GameHandler.abilityhandler.ProduceAbility(attackDamageList[i].target, null, AbilityType.ShieldRatio, 0);
					}
					// << 2017-04-??
					if (attackDamageList[i].isCritical) {
						GameHandler.direction.ProduceShakeCamera(CameraShakeType.CriticalAttack, 0.0f, 0.0f, 1f, iTween.LoopType.none);
					} else {
						GameHandler.direction.ProduceShakeCamera(CameraShakeType.NormalAttack, 0.0f, 0.0f, 1f, iTween.LoopType.none);
					}
					yield return new WaitForSeconds(0.1f);
				}
			}
			attackDamageList.Clear();

			yield break;
		}

		/// <summary>
		/// 스킬에 의한 관통 대미지
		/// </summary>
		/// <param name="target"></param>
		private void ApplyPierceDamage(CreatureActivatior target) {
			// Sums the records aimed at target by this attacker that have a pierce target. Each
			// contributes its pierce base, its ability extra and any weak-point extra stored under
			// its damageID. The total is deducted from the first pierce target found. Example:
			// pierce 30, extra 0 and weak point 12 take 42 from the creature behind target; target
			// itself loses nothing here.
			CloneDamageList(target, true);
			List<NormalDamage> pierceDamageList = GetCloneDamageList(target, true);
			if (null == pierceDamageList) {
				return;
			}
			_totalAttackDamage = 0;
			CreatureActivatior pierceTarget = null;
			NormalDamage weakpointPierceDamage = null;
			for (int i = 0; i < pierceDamageList.Count; ++i) {
				if (pierceDamageList[i].target == null) {
					continue;
				}
				if (pierceDamageList[i].target != target) {
					continue;
				}
				if (pierceDamageList[i].attacker != this) {
					continue;
				}
				if (pierceDamageList[i].pierceTarget == null) {
					continue;
				}
				if( null == pierceTarget ) {
					pierceTarget =  pierceDamageList[i].pierceTarget;
				}
				_totalAttackDamage += pierceDamageList[i].CalcDamagePierce();
				// >> 2017-04-06 : 타격 후 발동 스킬의 대미지 추가 연산.
				_totalAttackDamage += pierceDamageList[i].CalcAbilityDamageValue();
				// << 2017-04-06
				weakpointPierceDamage = null;
				if( _pierceDamageWeakPointDic.TryGetValue( pierceDamageList[i].damageID, out weakpointPierceDamage) )
				{
					_totalAttackDamage += weakpointPierceDamage.CalcDamageWeakPointPierce();
				}
			}
			if( null != pierceTarget ) {
				pierceTarget.DecreaseHP( _totalAttackDamage );
			}

			pierceDamageList.Clear();
		}

		/// <summary>
		/// 관통 대미지를 보여준다.
		/// </summary>
		/// <param name="target"></param>
		/// <returns></returns>
		public IEnumerator ShowPierceDamage( CreatureActivatior target ) {
			// Mirrors ApplyPierceDamage on the gauge. Then, for each matching record, it shows the
			// pierce number, the weak-point number if there is one, and the
			// DamageValue/ShieldRatio effect. Unlike ShowAttackDamage, it does not wait between
			// records.
			if (target == null) {
				yield break;
			}
			List<NormalDamage> pierceDamageList = GetCloneDamageList(target, true);
			if (null == pierceDamageList) {
				yield break;
			}
			_totalAttackDamage = 0;
			CreatureActivatior pierceTarget = null;
			NormalDamage weakpointPierceDamage = null;
			for (int i = 0; i < pierceDamageList.Count; ++i) {
				if (pierceDamageList[i].target == null) {
					continue;
				}
				if (pierceDamageList[i].target != target) {
					continue;
				}
				if (pierceDamageList[i].attacker != this) {
					continue;
				}
				if (pierceDamageList[i].pierceTarget == null) {
					continue;
				}
				if (null == pierceTarget) {
					pierceTarget = pierceDamageList[i].pierceTarget;
				}
				_totalAttackDamage += pierceDamageList[i].CalcDamagePierce();
				// >> 2017-04-06 : 타격 후 발동 스킬의 대미지 추가 연산.
				_totalAttackDamage += pierceDamageList[i].CalcAbilityDamageValue();
				// << 2017-04-06
				weakpointPierceDamage = null;
				if (_pierceDamageWeakPointDic.TryGetValue(pierceDamageList[i].damageID, out weakpointPierceDamage))
				{
					_totalAttackDamage += weakpointPierceDamage.CalcDamageWeakPointPierce();
				}
			}
			if (null != pierceTarget) {
				pierceTarget.DecreaseHPGauge(_totalAttackDamage);
			}
			for (int i = 0; i < pierceDamageList.Count; ++i) {
				if (pierceDamageList[i].target == null) {
					continue;
				}
				if (pierceDamageList[i].target != target) {
					continue;
				}
				if (pierceDamageList[i].attacker != this) {
					continue;
				}
				if (pierceDamageList[i].pierceTarget == null) {
					continue;
				}
				  GameHandler.damage.ShowAttackDamage( pierceDamageList[ i ], Vector3.zero, DamageType.Pierce );
				  weakpointPierceDamage = null;
				  if( _pierceDamageWeakPointDic.TryGetValue( pierceDamageList[i].damageID, out weakpointPierceDamage) )
				  {
				  	GameHandler.damage.ShowAttackDamage( weakpointPierceDamage, Vector3.zero, DamageType.PierceWeakPoint );
				  }
				// >> 2017-04-??
				float damageValue = GameHandler.abilityhandler.UseAbility(pierceDamageList[i].attacker, pierceDamageList[i].target, AbilityType.DamageValue, 0.0f);
				float damageValueShieldRatio = GameHandler.abilityhandler.UseAbility(pierceDamageList[i].target, null, AbilityType.ShieldRatio, damageValue);
				GameHandler.abilityhandler.ProduceAbility(pierceDamageList[i].attacker, pierceDamageList[i].target, AbilityType.DamageValue, Mathf.FloorToInt(damageValueShieldRatio));
				if (damageValue > 0) {
					GameHandler.abilityhandler.ProduceAbility(pierceDamageList[i].target, null, AbilityType.ShieldRatio, 0);
				}
				// << 2017-04-??
			}
			pierceDamageList.Clear();
		}

		/// <summary>
		/// 공격 대미지 출력 위치값
		/// </summary>
		/// <param name="damage"></param>
		/// <param name="gap"></param>
		/// <returns></returns>
		private Vector3 GetPositionPrintAttackDamage( NormalDamage damage, float gap ) {
			// Returns a point along the attack line: the offset from this creature to the target,
			// scaled by gap and added to the attacker's position. With this creature as attacker
			// at (0,0,0), the target at (100,0,0) and gap 0.5, the result is (50,0,0).
			Vector3 position = damage.target.transform.position - transform.position;
			position *= gap;
			position = damage.attacker.transform.position + position;
			return position;
		}

		/// <summary>
		///  규칙에 의한 평타 대상 데이터
		/// </summary>
		/// <param name="target"></param>
		/// <returns></returns>
		public bool Attack( CreatureActivatior target ) {
			// Resolves a normal attack in data only. The target first registers this creature for
			// a counter, then attack and pierce damage come off logical HP. Returns false without
			// doing anything when this creature cannot attack by logical HP. Presentation is
			// handled separately by AttackDirection and the Show coroutines.
			if( IsAttackableCreature( false ) == false) {
				return false;
			}
			target.AddCounterAttackTarget( this );
			ApplyAttackDamage(target);
			ApplyPierceDamage(target);
			return true;
		}

		/// <summary>
		/// Checks attackability by gauge HP, since it runs at presentation time, then hands
		/// playback to the direction handler with the counter flag off.
		/// </summary>
		public bool AttackDirection( CreatureActivatior target ) {
			if (IsAttackableCreature(true) == false) {
				return false;
			}
			GameHandler.direction.ProduceAttack( this, target, false );
			return true;
		}

		/// <summary>
		/// Same as AttackDirection, with the counter flag on.
		/// </summary>
		public bool CounterAttackDirection( CreatureActivatior target ) {
			if (IsAttackableCreature(true) == false) {
				return false;
			}
			GameHandler.direction.ProduceAttack(this, target, true);
			return true;
		}

		/// <summary>
		/// 평타을 맞았을 때 진행 방향은 따로 한다.
		/// 평타시 방어층이 먼저 나타나며 그에 따르는 팻 및 다른 버프 방어막 강도도 고려해야한다.
		/// 즉, 곧바로 체력 게이지를 깍을수가 없다.
		/// </summary>
		/// <param name="attacker"></param>
		public void UnderAttack(CreatureActivatior attacker, AttackDir attackDir, UnderAttackType underAttackType) {
			// Plays the hit reaction on the defender; inactive creatures ignore it. The hit count
			// comes from the attacker: its whole composed-hit list when this is a big boss,
			// otherwise its hit count in attackDir. The effect is shown only for
			// UnderAttackType.Normal, but the shake and both energy charges happen for every type.
			if (!gameObject.activeSelf) {
				return;
			}
			// >> 2017-07-16 : 공격 색상의 이펙트 출력 2종류 추가
			int squareNum = 0;
			int attackElemental = -1;
			string attackEffectString = string.Empty;
			if (IsBigBoss()) {
				attackElemental = (int)attacker.GetCreatureGameData().elemental;
				squareNum = attacker.attackDamageDataList.Count;
			} else {
				attackElemental = (int)attacker.GetCreatureGameData().elemental;
				squareNum = attacker.GetAttackDirCount(attackDir);
			}
			
			// The effect choice reads the attacker's live list across all targets, while the
			// energy charge below reads only the snapshot filed for this creature.
			if (attacker.IsHaveCriticalDamage()) {
				attackEffectString = TableBattleAssist.GetCriticalEffect(attackElemental);
			} else {
				attackEffectString = TableBattleAssist.GetAttackEffect(attackElemental);
			}

			if (underAttackType == UnderAttackType.Normal) {
				StartCoroutine(GameHandler.direction.ProduceUnderAttackEffect(
					attackEffectString
					, attacker
					, this
					, squareNum));
			}
			GameHandler.direction.ProduceShake(gameObject, false);
			attacker.GetCreatureskill().ChargingEnergyByAttack( squareNum, _comboPoint, attacker.IsHaveCriticalDamageByClone( this ) );
			GetCreatureskill().ChargingEnergyByUnderAttack( squareNum );
		}

		/// <summary>
		/// Uses the skill's element for the effect, always picks the non-critical effect, and
		/// charges energy through the skill path, independent of any composed damage.
		/// </summary>
		public void UnderAttackBySkill( int skillId ) {
			int attackElemental = (int)TableCreatureSkill.GetElemental(skillId);
			string attackEffect = TableBattleAssist.GetAttackEffect( attackElemental );
			GameHandler.direction.ShowCreatureEffect( attackEffect
				, this
				, EffectType.Skill
				, false, 0.0f );
			GameHandler.direction.ProduceShake( gameObject, false );
			GetCreatureskill().ChargingEnergyBySkillUnderAttack();
		}

		/// <summary>
		/// 설정한 칸수에 대한 처리 누적 방식.
		/// </summary>
		/// <param name="attacker"></param>
		/// <param name="attackDir"></param>
		public void UnderAttackPierce( CreatureActivatior attacker, AttackDir attackDir ) {
			// A pierced creature shakes and charges energy as if hit once, whatever the attacker's
			// hit count.
			if (IsBigBoss()) {
				GameHandler.direction.ProduceShake(gameObject, false);
			} else {
				int squareNum = attacker.GetAttackDirCount(attackDir);

				GameHandler.direction.ProduceShake(gameObject, false);
			}
			GetCreatureskill().ChargingEnergyByUnderAttack(1);
		}
		#endregion //#attack_common_method

		/// <summary>
		/// 속박 발동
		/// </summary>
		public void Bind() {
			// Ignored for an empty gauge or a big boss; otherwise sets Bind, replacing any other
			// status.
			if (GetGaugeHp() == 0) {
				return;
			}
			if( IsBigBoss() ) {
				// >> 원보스에 대한 처리가 여부가 정해지지 않는 이상 무조건 리턴.
				// 원보스에 대한 타일처리는 설계상 이슈가 있음.
				return;
			}

			_situation = Situation.Bind;
		}

		/// <summary>
		/// 기절 발동
		/// </summary>
		public void Stun() {
			// Ignored for an empty gauge or a big boss; otherwise sets Stun, which blocks moving,
			// skills and attacks.
			if (GetGaugeHp() == 0) {
				return;
			}
			if( IsBigBoss() ) {
				// >> 원보스에 대한 처리가 여부가 정해지지 않는 이상 무조건 리턴.
				// 원보스에 대한 타일처리는 설계상 이슈가 있음.
				return;
			}
			_situation = Situation.Stun;
		}

		/// <summary>
		/// 무장해제 발동
		/// </summary>
		public void Disarmament() {
			// Ignored for an empty gauge or a big boss; otherwise sets Disarmament, which blocks
			// only attacks.
			if (GetGaugeHp() == 0) {
				return;
			}
			if( IsBigBoss() ) {
				// >> 원보스에 대한 처리가 여부가 정해지지 않는 이상 무조건 리턴.
				// 원보스에 대한 타일처리는 설계상 이슈가 있음.
				return;
			}
			_situation = Situation.Disarmament;
		}

		/// <summary>
		/// 이동 페널티 발동
		/// </summary>
		public void MovePenalty() {
			// Unlike the other statuses, this one also applies to a big boss. None of the checks
			// in this class block on it.
			if (GetGaugeHp() == 0) {
				return;
			}
			_situation = Situation.MovePenalty;
		}

		/// <summary>
		/// Clears the status whatever it was; knockback and death state are separate and stay
		/// unchanged.
		/// </summary>
		public void ReleaseSituation() {
			_situation = Situation.None;
		}

		/// <summary>
		/// 이동 가능한 상황
		/// </summary>
		/// <returns></returns>
		public bool IsMoveableSituation() {
			// Bind and Stun block moving; Disarmament and MovePenalty do not. The HP check uses
			// the gauge.
			if (_situation == Situation.Bind) {
				return false;
			}
			if (_situation == Situation.Stun) {
				return false;
			}
			if (_isKnockback) {
				return false;
			}
			if (GetGaugeHp() == 0) {
				return false;
			}
			return true;
		}

		/// <summary>
		/// 액티브 사용이 가능한 상황
		/// </summary>
		/// <returns></returns>
		public bool IsUsableSkillSituation() {
			// Bind and Disarmament leave skills usable; only Stun, knockback or an empty gauge
			// stop them.
			if (_situation == Situation.Stun) {
				return false;
			}
			if (_isKnockback) {
				return false;
			}
			if (GetGaugeHp() == 0) {
				return false;
			}
			return true;
		}

		/// <summary>
		/// 공격 가능한 크리쳐
		/// </summary>
		/// <returns></returns>
		public bool IsAttackableCreature(bool isApplyGaugeHP = false) {
			// Disarmament, Stun or knockback block attacking. The HP check uses the gauge when
			// isApplyGaugeHP is true and logical HP otherwise, because logical HP drops before the
			// gauge during resolution.
			if (_situation == Situation.Disarmament) {
				return false;
			}
			if (_situation == Situation.Stun) {
				return false;
			}
			if (_isKnockback) {
				return false;
			}
			if (isApplyGaugeHP) {
				if (GetGaugeHp() == 0) {
					return false;
				}
			} else {
				if (GetCreatureHp() == 0) {
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// 던전에 대한 게임 진행중 사망 후 데이터 저장
		/// </summary>
		public void DieForSaveGame() {
			// Puts a creature straight into finished death. Logical HP is written directly to the
			// game data, skipping SetCreatureHP's revive and tile logic, so the tiles are freed
			// explicitly below. The gauge is hidden before _dieState becomes EndDie because
			// SetActiveHPGauge ignores calls once EndDie is set.
			GetCreatureGameData().SetHp( 0 );
			if (null != GetCreatureHPGauge()) {
				GetCreatureHPGauge().SetHPGaugeToDie();
			}
			SetActiveHPGauge( false );
			_situation = Situation.None;
			_dieState = DieState.EndDie;
			GetCreatureGameData().buffData.ResetData();
			GetCreatureskill().ReleaseAllBuffSkillForHP();
			GetCreatureskill().ReleaseAllBuffSkillForHPGauge();
			GetCreatureskill().CancelLeaderSkillForHP();
			GetCreatureskill().CancelLeaderSkillForHPGauge();
			GetCreatureskill().CancelGuildAbilitySkillForHP();
			GetCreatureskill().CancelGuildAbilitySkillForHPGauge();
			GetCreatureskill().SetPortraitState( true );

			if ( IsBigBoss() ) {
				for (int i = 0; i < 4; ++i) {
					GameHandler.data.SetTileInfo(GetCreatureGameData().tileIndexArray[i]
						, TileAttr.Empty
						, null);
				}
			} else {
				GameHandler.data.SetTileInfo(GetCreatureGameData().tileIndexArray[0]
					, TileAttr.Empty
					, null);
			}
		}

		/// <summary>
		/// 진행중인 던전에 대해 서버쪽의 강제연결끊기로 죽는 경우 데이터를 복구한다.
		/// </summary>
		public void DieForReconnect() {
			// Same as DieForSaveGame, plus releasing the Fighter ability.
			GetCreatureGameData().SetHp(0);
			if (null != GetCreatureHPGauge()) {
				GetCreatureHPGauge().SetHPGaugeToDie();
			}
			SetActiveHPGauge( false );
			_situation = Situation.None;
			_dieState = DieState.EndDie;
			GetCreatureGameData().buffData.ResetData();
			GetCreatureskill().ReleaseAllBuffSkillForHP();
			GetCreatureskill().ReleaseAllBuffSkillForHPGauge();
			GetCreatureskill().CancelLeaderSkillForHP();
			GetCreatureskill().CancelLeaderSkillForHPGauge();
			GetCreatureskill().CancelGuildAbilitySkillForHP();
			GetCreatureskill().CancelGuildAbilitySkillForHPGauge();
			GetCreatureskill().SetPortraitState( true );
			GameHandler.abilityhandler.ReleaseAbility(this, AbilityType.Fighter);

			if( IsBigBoss() ) {
				for (int i = 0; i < 4; ++i) {
					GameHandler.data.SetTileInfo(GetCreatureGameData().tileIndexArray[i]
						, TileAttr.Empty
						, null);
				}
			} else {
				GameHandler.data.SetTileInfo(GetCreatureGameData().tileIndexArray[0]
					, TileAttr.Empty
					, null);
			}
		}

		/// <summary>
		/// 죽음 절차?
		/// </summary>
		public void Die() 
		{
			// Calls made while Dying or Reviving are ignored. None becomes Dying and ReviveByHP
			// becomes Reviving; any other state keeps its value. Bubbles close before the death
			// line is shown, the gauge hides, and gauge-side buffs and skills are released. Their
			// HP-side counterparts are released in SetCreatureHP when HP reaches 0.
			if (_dieState == DieState.Dying) {
				return;
			}
			if (_dieState == DieState.Reviving) {
				return;
			}
			// In a raid boss area, the big boss's rage pattern is stopped before anything else
			// happens.
			if( GameHandler.data.GetAreaType() == AreaType.RaidBoss && IsBigBoss() ) {
				GameHandler.data.bossPattern.StopBossRage();
			}
			if( _dieState == DieState.None ) {
				_dieState = DieState.Dying;
			} else if( _dieState == DieState.ReviveByHP ){ 
				_dieState = DieState.Reviving;
			}
			_situation = Situation.None;
			CloseAllTalkBox();
			DeadTalkBox();
			SetActiveHPGauge( false );

			// 버프 정리
			GetCreatureGameData().buffData.ResetData();
			GetCreatureskill().ReleaseAllBuffSkillForHPGauge();
			GetCreatureskill().CancelLeaderSkillForHPGauge();
			GetCreatureskill().CancelGuildAbilitySkillForHPGauge();
			GetCreatureskill().SetPortraitState( true );
			GameHandler.abilityhandler.ReleaseAbility(this, AbilityType.Fighter);

			// A creature with the Revive ability takes the revive presentation and skips rewards
			// and death counters.
			if ( IsReviveAbility() ) {
				StartCoroutine( GameHandler.direction.ProduceDieForRevive(this) );
			} else {
				// A player-side death adds to the dead count and costs one star, never going below
				// 1: 3 stars become 2, then 1, then stay at 1.
				if (GetCreatureGameData().teamSide == GameHandler.data.playerTeam) {
					GameHandler.data.deadCreatureCount += 1;
					GameHandler.data.starAcivementCount -= 1;
					if (GameHandler.data.starAcivementCount < 1) {
						GameHandler.data.starAcivementCount = 1;
					}
				} else {
					// Enemy deaths in the listed regions pay EXP and record a drop. A drop whose
					// table index is -1 means nothing dropped.
					if( GameHandler.data.regionType == RegionType.Advent
						|| GameHandler.data.regionType == RegionType.Normal
						|| GameHandler.data.regionType == RegionType.Ruins
						|| GameHandler.data.regionType == RegionType.Hard
						|| GameHandler.data.regionType == RegionType.Hell ) {
						AcquireExp();
						DungeonDropData data = GetDungeonDropData();
						if( data._tableIndex != -1 ) {
							GameHandler.data.acquireDropDataList.Add( data );
						}
					} else if (GameHandler.data.regionType == RegionType.ChallengeArena) {
						GameHandler.data.enemyKillCount += 1;
						GameHandler.dungeonUI.SetChallengeArenaKillCount(GameHandler.data.enemyKillCount);
						// waveCount is used as 1-based, so wave 1 reads entry 0 of the wave table
						// list.
						int tableId = GSingleton<StorageDungeon>.instance.waveTableIndexList[GameHandler.data.waveCount - 1];
						int defaultKillScore = TableChallengeArenaWaveSetting.GetDefaultKillScore(tableId);

						// Kill score is base × rarity value + base × level × 0.1 + combo bonus,
						// each part truncated to int. With base 100, rarity value 2, level 5 and
						// combo 1: 200 + 50 + 0 = 250 points.
						int creatureRarity = (int)(defaultKillScore * TableCreature.GetRarity(GetCreatureGameData().tableIndex));
						int levelBonus = (int)(defaultKillScore * GetCreatureGameData().level * 0.1f);
						int comboBonus = 0;
						if (_comboPoint > 1) {
							comboBonus = (int)(defaultKillScore * TableBattleAssist.GetComboBonusScore(_comboPoint));
						}
						GameHandler.data.enemyKillPoint += creatureRarity + levelBonus + comboBonus;
						GameHandler.dungeonUI.SetChallengeArenaScore((int)GameHandler.data.enemyKillPoint);
					}
				}
				StartCoroutine(GameHandler.direction.ProduceDie(this));
			}
		}

		/// <summary>
		/// State: 큰보스
		/// 보스 크리처를 쪼갠다.
		/// 특정 횟수, 리프레쉬 하지 않음.
		/// 불변성
		/// </summary>
		/// <param name="divideCount">쪼갤 위력 횟수</param>
		/// <param name="diestate">? , 원래는 sync 데이터 값이나 폐지함.</param>
		public void DivideBigBoss( int divideCount, DieState diestate )
		{
			// 한번만 실행하도록 함.
			if( GameHandler.data.bigBossDivideSaveData._isDivide ) {
				// The flag is read from shared save data on GameHandler.data, not from this
				// creature, so an earlier division blocks this call.
				return;
			}
			// Hides the gauge, records this boss into the save data, frees every entry of
			// tileIndexArray, then lets the direction handler play the split with the given die
			// state.
			SetActiveHPGauge( false );

			// 데이터 설정
			GameHandler.data.bigBossDivideSaveData.Initialize( this );

			for (int i = 0; i < GetCreatureGameData().tileIndexArray.Length; ++i)
			{
				GameHandler.data.SetTileInfo(GetCreatureGameData().tileIndexArray[i]
									, TileAttr.Empty
									, null);
			}
			GameHandler.direction.ProduceDivideBigBoss( this, diestate );
		}


		/// <summary>
		/// 마리오네트 동작 생성
		/// </summary>
		public void StartPuppetAnimation() {
			// Enables the puppet Animator only if the lookup found one; once found, it is cached.
			if (null != GetPuppetAnimator()) {
				_animator.enabled = true;
			}
		}

		/// <summary>
		/// 마리오네트 동작 종료
		/// </summary>
		public void StopPuppetAnimation() {
			// Disables the puppet Animator only if the lookup found one.
			if (null != GetPuppetAnimator()) {
				_animator.enabled = false;
			}
		}

		/// <summary>
		/// Heals logical HP up to maxHP and returns the amount actually restored; non-positive
		/// input returns 0. Example: HP 90, max 100, heal 30 gives 120, clamped to 100, so 10 is
		/// returned.
		/// </summary>
		public int IncreaseHP( int addHp ) {
			if (addHp <= 0) {
				return 0;
			}
			int value = GetCreatureHp();
			value += addHp;
			if (value > GetCreatureGameData().maxHP) {
				value = GetCreatureGameData().maxHP;
			}
			int result = value - GetCreatureHp();

			SetCreatureHP(value);
			
			return result;
		}

		/// <summary>
		/// Skill healing uses the same clamp and return value.
		/// </summary>
		public int IncreaseHPBySkill(int addHp) {
			int healingHP = IncreaseHP(addHp);

			return healingHP;
		}

		/// <summary>
		/// Gauge-side counterpart of IncreaseHP, also clamped to maxHP. It also plays the healing
		/// number and the heal effect for the restored amount, even when that amount is 0 because
		/// the gauge was already full.
		/// </summary>
		public int IncreaseHPGauge(int addHp) {
			if (addHp <= 0) {
				return 0;
			}
			int value = Mathf.FloorToInt(GetCreatureHPGauge().GetGaugeHp());
			value += addHp;
			if (value > GetCreatureGameData().maxHP) {
				value = GetCreatureGameData().maxHP;
			}
			int result = value - Mathf.FloorToInt(GetCreatureHPGauge().GetGaugeHp());

			if (null != GetCreatureHPGauge()) {
				GetCreatureHPGauge().UpdateHPGauge(value);
			}

			GameHandler.direction.ProduceHealing(this, result, null);
			GameHandler.direction.ShowCreatureEffect("eff_skill_heal_01", this, EffectType.Normal, true, 0.0f);
			return result;
		}

		/// <summary>
		/// Takes damage from logical HP, letting the HP barrier absorb it first. Non-positive
		/// damage and the rule's no-damage mode do nothing. Example: a barrier of 30 and damage of
		/// 50 leave the barrier at -20, so 20 reaches HP, the barrier becomes 0 and its buff is
		/// removed. A barrier of 80 and damage of 50 leave 30 and HP unchanged.
		/// </summary>
		public void DecreaseHP( int damage ) {
			if (damage <= 0) {
				return;
			}
			if( null != GameHandler.rule && GameHandler.rule._isEnableNoDamage ) {
				return;
			}
			// The gauge barrier is first overwritten with the HP barrier, so the gauge track later
			// starts from the same shield.
			if( GetCreatureGameData().buffData._hpBarrier != GetCreatureGameData().buffData._gaugeBarrier ) {
				GetCreatureGameData().buffData._gaugeBarrier = GetCreatureGameData().buffData._hpBarrier;
			}
			_tempCalcDamage = 0;
			if (GetCreatureGameData().buffData._hpBarrier > 0) {
				GetCreatureGameData().buffData._hpBarrier -= damage;
				if (GetCreatureGameData().buffData._hpBarrier < 0) {
					_tempCalcDamage = Mathf.Abs(GetCreatureGameData().buffData._hpBarrier);
					GetCreatureGameData().buffData._hpBarrier = 0;
					GetCreatureskill().ForceReleaseBarrierBuffForHP();
				}
				Util.LOG.DebugSaveLog("방어막체력 = " + GetCreatureGameData().buffData._hpBarrier);
			}

			else {
				_tempCalcDamage = damage;
			}

			// HP is floored at 0 and written through SetCreatureHP, which also runs the zero-HP
			// handling.
			int hp = GetCreatureHp() - _tempCalcDamage;
			if(hp < 0) {
				hp = 0;
			}
			SetCreatureHP(hp);
		}

		/// <summary>
		/// 스킬을 통해 CreatureTable의 Hp 값을 변경하는 경우
		/// </summary>
		public void DecreaseHPBySkill(int damage) {
			// Same as DecreaseHP, barrier included.
			DecreaseHP( damage );
		}

		/// <summary>
		/// Gauge-side counterpart of DecreaseHP: the gauge barrier absorbs first, and barriers are
		/// not synced beforehand. If the gauge would reach 0 while logical HP is above 0, the gauge
		/// is resynced to HP and the update stops, so the bar never shows death ahead of the data.
		/// When both reach 0 on a big boss, time slows for the death.
		/// </summary>
		public void DecreaseHPGauge( int damage ) {
			if (damage <= 0) {
				return;
			}
			if( null != GameHandler.rule && GameHandler.rule._isEnableNoDamage ) {
				return;
			}
			_tempCalcDamage = 0;
			if (GetCreatureGameData().buffData._gaugeBarrier > 0) {
				GetCreatureGameData().buffData._gaugeBarrier -= damage;
				if (GetCreatureGameData().buffData._gaugeBarrier < 0) {
					_tempCalcDamage = Mathf.Abs(GetCreatureGameData().buffData._gaugeBarrier);
					GetCreatureGameData().buffData._gaugeBarrier = 0;
					GetCreatureskill().ForceReleaseBarrierBuffForHPGauge();
				}
				Util.LOG.DebugSaveLog("방어막게이지 = " + GetCreatureGameData().buffData._gaugeBarrier);
			}

			else {
				_tempCalcDamage = damage;
			}

			int value = GetCreatureHPGauge().GetGaugeHp();
			int hp = value - _tempCalcDamage;
			if (hp < 0) {
				hp = 0;
			}
			if (hp == 0) {
				if (GetCreatureHp() > 0) {
					Util.LOG.DebugError("체력게이지는 0 이지만 체력은 " + GetCreatureHp() + " 입니다.");
					SyncHPGauge();
					return;
				}
				if( IsBigBoss()) {
					Time.timeScale = GameHandler.direction.creatureValue._bigBossDieTimeScale;
					StartCoroutine(EndOfBigBossTimeScale());
				}
			}
			if (null != GetCreatureHPGauge()) {
				GetCreatureHPGauge().UpdateHPGauge(hp);
			}
		}

		/// <summary>
		/// CreatureTable의 HP값을 Set 하는 경우.
		/// 어릴적 코드를 유지해야하는 것도 있어서이다.
		/// </summary>
		/// <param name="hp"></param>
		public void SetCreatureHP( int hp ) {
			// Writes logical HP, clamped to 0..maxHP. Setting 0 when HP is already 0 returns at
			// once, so the bookkeeping below runs only on the transition to 0. At 0, HP-side
			// buffs, leader and guild skills and Fighter are released. A Revive creature keeps its
			// tiles and becomes ReviveByHP; any other creature frees its tiles and becomes
			// DieByHP.
			if (hp == 0 && GetCreatureHp() == 0) {
				return;
			}
			if(hp < 0) {
				hp = 0;
			}
			if(hp > GetCreatureGameData().maxHP) {
				hp = GetCreatureGameData().maxHP;
			}

			GetCreatureGameData().SetHp( hp );
			if( hp == 0) {
				GetCreatureskill().ReleaseAllBuffSkillForHP();
				GetCreatureskill().CancelLeaderSkillForHP();
				GetCreatureskill().CancelGuildAbilitySkillForHP();
				GameHandler.abilityhandler.ReleaseAbility(this, AbilityType.Fighter);
				if ( IsReviveAbility() ) {
					_dieState = DieState.ReviveByHP;
				} else {
					if (IsBigBoss()) {
						for (int i = 0; i < 4; ++i) {
							GameHandler.data.SetTileInfo(GetCreatureGameData().tileIndexArray[i]
								, TileAttr.Empty
								, null);
						}
					} else {
						GameHandler.data.SetTileInfo(GetCreatureGameData().tileIndexArray[0]
							, TileAttr.Empty
							, null);
					}
					_dieState = DieState.DieByHP;
				}
			}
        }

        /// <summary>
        /// Logical HP, the value combat resolves against; the gauge value can lag behind it.
        /// </summary>
        public int GetCreatureHp() {
			return GetCreatureGameData().GetHp();
		}

		/// <summary>
		/// Only lowers logical HP to maxHP, never raises it, and bypasses the zero-HP handling in
		/// SetCreatureHP.
		/// </summary>
		public void SynHPToMaxHP() {
			int hp = GetCreatureHp();
			if (hp > GetCreatureGameData().maxHP) {
				hp = GetCreatureGameData().maxHP;
			}
			GetCreatureGameData().SetHp(hp);
		}

		/// <summary>
		/// 크리쳐의 Hp 값을 체력 게이지에 동기화 시킨다.
		/// </summary>
		public void SyncHPGauge() {
			// Makes the gauge show logical HP. The gauge barrier is overwritten from the HP
			// barrier, and a non-positive result releases the gauge barrier buff. The big-boss
			// slow motion starts when HP is 0, but only if a gauge exists.
			if( GetCreatureGameData().buffData._gaugeBarrier != GetCreatureGameData().buffData._hpBarrier ) {
				GetCreatureGameData().buffData._gaugeBarrier = GetCreatureGameData().buffData._hpBarrier;
				if( GetCreatureGameData().buffData._gaugeBarrier <= 0 ) {
					GetCreatureGameData().buffData._gaugeBarrier = 0;
					GetCreatureskill().ForceReleaseBarrierBuffForHPGauge();
				}
			}
			if (null != GetCreatureHPGauge()) {
				GetCreatureHPGauge().UpdateHPGauge(GetCreatureHp());
				if (GetCreatureHp() == 0) {
					if( IsBigBoss()) {
						Time.timeScale = GameHandler.direction.creatureValue._bigBossDieTimeScale;
						StartCoroutine(EndOfBigBossTimeScale());
					}

				}
			}
        }

		/// <summary>
		/// 체력 게이지를 죽은 상태로 바로 변경시킨다. 0109
		/// </summary>
		public void SetHPGaugeToDie() {
			// Marks the gauge dead without changing logical HP.
			if (GetCreatureHPGauge() != null)
				GetCreatureHPGauge().SetHPGaugeToDie();
		}

		/// <summary>
		/// 체력 게이지를 죽은 상태로 바로 변경시킨다.
		/// </summary>
		public void SetHPToDieAndCallDieFunc() {
			// Sets logical HP to 0 first so the zero-HP handling runs, then has the gauge show
			// death and invoke its death callback.
			SetCreatureHP(0);
			if (GetCreatureHPGauge() != null)
				GetCreatureHPGauge().SetHPGaugeToDieAndCallDieFunc();
		}

		/// <summary>
		/// 던전 시작시 체력 게이지의 최대 체력에 맞게 초기화 실시
		/// </summary>
		public void UpdateHPGaugeMaxHP() {
			// Rescales the gauge to the current maxHP.
			if (null != GetCreatureHPGauge()) {
				GetCreatureHPGauge().UpdateMaxHpGauge(GetCreatureGameData().maxHP);
			}
		}

		/// <summary>
		/// Sweeps both teams and hides any still-visible gauge whose creature has 0 logical HP. It
		/// calls GetCreatureHPGauge without a null check, so every listed creature needs a gauge.
		/// </summary>
		public static void CheckHealthGaugeForDead() {
			for (int i = 0; i < GameHandler.data.blueTeamCreatures.Count; ++i) {
				if (GameHandler.data.blueTeamCreatures[i].GetCreatureHp() == 0) {
					if (GameHandler.data.blueTeamCreatures[i].GetCreatureHPGauge().healthGaugeObject != null) {
						if (GameHandler.data.blueTeamCreatures[i].GetCreatureHPGauge().healthGaugeObject.activeSelf) {
							GameHandler.data.blueTeamCreatures[i].GetCreatureHPGauge().SetActiveHPGauge(false);
						}
					}
				}
			}
			for (int i = 0; i < GameHandler.data.redTeamCreatures.Count; ++i) {
				if (GameHandler.data.redTeamCreatures[i].GetCreatureHp() == 0) {
					if (GameHandler.data.redTeamCreatures[i].GetCreatureHPGauge().healthGaugeObject != null) {
						if (GameHandler.data.redTeamCreatures[i].GetCreatureHPGauge().healthGaugeObject.activeSelf) {
							GameHandler.data.redTeamCreatures[i].GetCreatureHPGauge().SetActiveHPGauge(false);
						}
					}
				}
			}
		}

		/// <summary>
		/// 체력게이지를 생성한다.
		/// </summary>
		public void CreateHealthGauge() {
			// Builds the gauge from current logical HP and maxHP, so a creature with partial HP
			// starts with a partial bar.
			if (GetCreatureHPGauge() != null) {
				GetCreatureHPGauge().CreateHealthGauge(GetCreatureHp(), GetCreatureGameData().maxHP);
			}
		}

		/// <summary>
		/// 체력게이지를 활성화/비활성화 한다. 
		/// </summary>
		/// <param name="isActive"></param>
		public void SetActiveHPGauge(bool isActive) {
			// Ignored once EndDie is set, so code that also sets EndDie must hide the gauge first.
			if (_dieState == DieState.EndDie) {
				return;
			}
			if (GetCreatureHPGauge() != null) {
				GetCreatureHPGauge().SetActiveHPGauge(isActive);
			}
		}

		/// <summary>
		/// Returns ItemType.None with table index -1 unless this is a red-team, non-Revive creature
		/// in a story dungeon outside Raid regions. In that case creatureId indexes both drop
		/// lists, an id past a list's end counts as no entry, and only values above 0 count. When
		/// both lists give a value, the item entry wins because it is written second.
		/// </summary>
		public DungeonDropData GetDungeonDropData() {
			DungeonDropData data = new DungeonDropData();
			data._itemtype = ItemType.None;
			data._tableIndex = -1;
			if( GetCreatureGameData().teamSide != TeamEnum.RedTeam ) {
				return data;
			}
			if( IsReviveAbility() ) {
				return data;
			}
			if (GSingleton<StorageDungeon>.instance.dungeonProcessorType == DungeonProcessorType.StoryDungeon)
			{
				if(GameHandler.data.regionType == RegionType.Raid ) {
					return data;
				}

				int creatureTableIndex = -1;
				int itemTableIndex = -1;
				if( GetCreatureGameData().creatureId < GSingleton<StorageDungeon>.instance.dropCreatureList.Count )
				{
					creatureTableIndex = GSingleton<StorageDungeon>.instance.dropCreatureList[GetCreatureGameData().creatureId];
				}
				if (GetCreatureGameData().creatureId < GSingleton<StorageDungeon>.instance.dropItemList.Count)
				{
					itemTableIndex = GSingleton<StorageDungeon>.instance.dropItemList[GetCreatureGameData().creatureId];
				}

				if ( creatureTableIndex > 0)
				{
					data._itemtype = ItemType.Creature;
					data._tableIndex = creatureTableIndex;
				}
				if ( itemTableIndex > 0)
				{
					data._itemtype = ItemType.CreatureItem;
					data._tableIndex = itemTableIndex;
				}
			}
			return data;
		}

		//> 2018-02-08
		private IEnumerator EndOfBigBossTimeScale() {
			// Counts real time by summing realtimeSinceStartup deltas, because WaitForSeconds is
			// scaled by the slowed timeScale. After _bigBossDieSlowTime real seconds, it restores
			// timeScale to the UI's auto-speed value.
			float processTime = 0;
			float startTime = Time.realtimeSinceStartup;
			while (processTime < GameHandler.direction.creatureValue._bigBossDieSlowTime) {
				yield return new WaitForSeconds(Time.smoothDeltaTime);
				processTime += (Time.realtimeSinceStartup - startTime);
				startTime = Time.realtimeSinceStartup;
            }
            Time.timeScale = GameHandler.dungeonUI.autoSpeed;
		}


		/// <summary>
		/// 경험치 수치 구함. 체력 0이 될때 발동조건이 주어지므로 중복 체크 필요.
		/// </summary>
		private void AcquireExp() {
			// EXP grows by 10% of the table value for each level above 1, truncated to int. A
			// table value of 100 at level 11 gives 100 + 10 × 0.1 × 100 = 200; a value of 7 at
			// level 2 gives 7.7, stored as 7.
			if (_isAcquireExp) {
				return;
			}

			int defaultExp = TableCreature.GetExp(GetCreatureGameData().tableIndex);
			int realExp = (int)(defaultExp + (GetCreatureGameData().level - 1) * 0.1f * defaultExp);
			GameHandler.data.acquireExp += realExp;
			_isAcquireExp = true;
		}

		/// <summary>
		/// 골드 수치 연산. 체력 0이 될 때 발동 조건이 주어지므로 중복 체크 필요있음.
		/// </summary>
		public int AcquireGold() {
			// Challenge Arena pays no gold. Elsewhere, gold uses the same level formula as EXP, is
			// added to the dungeon total, and plays the gold pick-up effect.
			if (_isAcquireGold) {
				return 0;
			}

			if (GameHandler.data.regionType == RegionType.ChallengeArena) {
				return 0;
			}

			int defaultGold = TableCreature.GetDropGold( GetCreatureGameData().tableIndex );
			int realGold = (int)(defaultGold + (GetCreatureGameData().level - 1) * 0.1f * defaultGold);
			GameHandler.data.acquireGold += realGold;
			GameHandler.dungeonUI.RunAcquireDirection( ResDirectionType.Gold );
			_isAcquireGold = true;
			return defaultGold;
		}
		#region status_check_and_inspection

		/// <summary>
		/// 평타에 대한 대상 목록 추가. Start 부분에서 진행해야함.
		/// </summary>
		/// <param name="target"></param>
		public void AddCounterAttackTarget( CreatureActivatior target ) {
			// Called on the defender with the attacker from Attack. The attacker is added only if
			// this creature has an enabled Counter ability, the attacker has logical HP, it is not
			// already listed, and TileHandler finds a direction to it. AttackDir.Start means no
			// direction, so it cannot be countered.
			if( false == IsCountAttackableTarget(target, false) ) {
				return;
			}
			if( IsOverlapCounterAttackTarget( target ) ) {
				return;
			}
			AttackDir dir = TileHandler.GetAttackDirection(this, target, true);
			if (dir == AttackDir.Start) {
				return;
			}
			_counterTargets.Add(target);
		}

		/// <summary>
		/// 크리쳐 이동에 대한 타일 리스트 작성
		/// </summary>
		/// <returns></returns>
		public int FindMoveableTiles() {
			// Clears and refills the list via TileHandler and returns the count; 0 means no move
			// is possible.
			_moveableTileIds.Clear();
			TileHandler.GetMoveableTileList(this, _moveableTileIds);
			return _moveableTileIds.Count;
		}

		/// <summary>
		/// 타인 목록의 정렬
		/// </summary>
		private void SortAttackTargetList() {
			// Orders targets by the numeric order of their AttackDir from this creature,
			// recomputing both directions on every comparison. List.Sort is not stable, so targets
			// in the same direction can come out in any order.
			AttackDir attackDir01 = AttackDir.Start;
			AttackDir attackDir02 = AttackDir.Start;
			_attackableTargets.Sort( ( CreatureActivatior creature01, CreatureActivatior creature02 ) => {
				attackDir01 = TileHandler.GetAttackDirection( this, creature01, true );
				attackDir02 = TileHandler.GetAttackDirection(this, creature02, true);
				return attackDir01.CompareTo(attackDir02);
			} );
		}

		/// <summary>
		/// 관통 대상 찾기
		/// </summary>
		/// <param name="attackDir"></param>
		/// <returns></returns>
		public CreatureActivatior FindPierceTarget(CreatureActivatior attacker , AttackDir attackDir, bool isApplyGaugeHP) {
			// Called on the first target. It finds the tile two steps from the attacker's anchor
			// in attackDir and returns the creature there if it is on this target's team. Returns
			// null when the target cannot be attacked, the attacker lacks Pierce, the step leaves
			// the grid, or the tile holds no creature or an opposing one.
			if( IsAttackableCreature( isApplyGaugeHP ) == false ) {
				return null;
			}
			if (!attacker.GetCreatureGameData().creaturedata.ability.HasAndEnableAbility(AbilityType.Pierce)) {
				return null;
			}

			int tileCount = GameHandler.data.GetTileCount();
			int xCount = GameHandler.data.tileXCount;
			int prevCount = -1;
			int pierceCount = -1;
			Tile pierceTile = null;
			switch (attackDir) {
			case AttackDir.Bottom:
				// Vertical steps add or subtract tileXCount: with 4 columns, an attacker on 1
				// attacking Bottom passes 5 and pierces 9. Only the far tile is checked against
				// the grid size.
				prevCount = attacker.GetCreatureGameData().tileIndexArray[0] + xCount;
				pierceCount = prevCount + xCount;
				if (pierceCount > tileCount - 1) {
					pierceCount = -1;
				}
				break;
			case AttackDir.Left:
				// A column remainder of tileXCount - 1 means the step wrapped onto the previous
				// row. With 4 columns, an attacker on 5 reaches 4 and then 3, and 3 % 4 == 3, so
				// there is no pierce target.
				prevCount = attacker.GetCreatureGameData().tileIndexArray[0] - 1;
				pierceCount = prevCount - 1;
				if (pierceCount < 0 || pierceCount % xCount == (xCount - 1)) {
					pierceCount = -1;
				}
				break;
			case AttackDir.BottomLeft:
				prevCount = attacker.GetCreatureGameData().tileIndexArray[0] + (xCount) - 1;
				pierceCount = prevCount + (xCount) - 1;
				if (pierceCount < 0 || pierceCount % xCount == (xCount - 1)) {
					pierceCount = -1;
				}
				if (pierceCount > tileCount - 1) {
					pierceCount = -1;
				}
				break;
			case AttackDir.TopLeft:
				prevCount = attacker.GetCreatureGameData().tileIndexArray[0] - (xCount) - 1;
				pierceCount = prevCount - (xCount) - 1;
				if (pierceCount < 0 || pierceCount % xCount == (xCount - 1)) {
					pierceCount = -1;
				}
				break;
			case AttackDir.Right:
				// For rightward steps, a remainder of 0 means the step wrapped onto the next row.
				// With 4 columns, an attacker on 6 passes 7 and reaches 8 in column 0, so the
				// pierce is dropped.
				prevCount = attacker.GetCreatureGameData().tileIndexArray[0] + 1;
				pierceCount = prevCount + 1;
				if (pierceCount > tileCount - 1 || pierceCount % xCount == 0) {
					pierceCount = -1;
				}
				break;
			case AttackDir.BottomRight:
				prevCount = attacker.GetCreatureGameData().tileIndexArray[0] + (xCount) + 1;
				pierceCount = prevCount + (xCount) + 1;
				if (pierceCount > tileCount - 1 || pierceCount % xCount == 0) {
					pierceCount = -1;
				}
				if (pierceCount > tileCount - 1) {
					pierceCount = -1;
				}
				break;
			case AttackDir.TopRight:
				prevCount = attacker.GetCreatureGameData().tileIndexArray[0] - (xCount) + 1;
				pierceCount = prevCount - (xCount) + 1;
				if (pierceCount > tileCount - 1 || pierceCount % xCount == 0) {
					pierceCount = -1;
				}
				if (pierceCount < 0) {
					pierceCount = -1;
				}
				break;
			case AttackDir.Top:
				prevCount = attacker.GetCreatureGameData().tileIndexArray[0] - xCount;
				pierceCount = prevCount - xCount;
				if (pierceCount < 0) {
					pierceCount = -1;
				}
				break;
			default:
				break;
			}

			// Only Creature and BigBoss tiles can yield a target; empty or knockback-reserved
			// tiles yield nothing.
			if (pierceCount != -1) {
				pierceTile = GameHandler.data.GetTileInfo(pierceCount);
				if (pierceTile._attribute == TileAttr.Creature 
					|| pierceTile._attribute == TileAttr.BigBoss) {
					CreatureActivatior foundPierceCreature = pierceTile._linkedCreature;
					if (foundPierceCreature.GetCreatureGameData().teamSide == GetCreatureGameData().teamSide) {
						return foundPierceCreature;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// 모든 대미지에 대한 데이터를 비운다.
		/// </summary>
		public static void ClearAllCreatureDamageData() {
			// Static sweep that disposes damage data for every creature on the current team.
			List<CreatureActivatior> creatureList
				= GameHandler.data.GetCurrentTeamList();
			for (int i = 0; i < creatureList.Count; ++i) {
				creatureList[i].ClearDamageData();
			}
		}

		/// <summary>
		/// counter를 clear시킨다.
		/// </summary>
		public static void ClearCounterDamageData() {
			// Static sweep that clears only counter damage for the current team.
			List<CreatureActivatior> creatureList
				= GameHandler.data.GetCurrentTeamList();
			for (int i = 0; i < creatureList.Count; ++i) {
				creatureList[i].ClearCounterDamage();
			}
		}
		
		/// <summary>
		/// 현재 팀의 모든 대상의 공격대상 찾기
		/// 현재 팀의 크리쳐가 이동을 할 경우 이전 좌표와 현재 좌표의 공격대상을 다시 찾아준다.
		/// </summary>
		/// <param name="exceptCreature"></param>
		public static void GetAllCreatureTargetListCurrentTeam(CreatureActivatior exceptCreature = null, bool isApplyGaugeHP = false) {
			// Recomputes targets for every creature on the team whose turn it is, skipping
			// exceptCreature and passing -1 as targetTileId. Blue-team creatures in BigBoss and
			// RaidBoss areas fill tile lists instead of creature lists; the red team fills
			// creature lists.
			if ( GameHandler.data.currentTeam == TeamEnum.BlueTeam ) {
				for (int i = 0; i < GameHandler.data.blueTeamCreatures.Count; ++i) {
					if ( exceptCreature != null ) {
						if ( GameHandler.data.blueTeamCreatures[i] == exceptCreature ) {
							continue;
						}
					}
					if( GameHandler.data.GetAreaType() == AreaType.BigBoss 
						|| GameHandler.data.GetAreaType() == AreaType.RaidBoss ) {
						GameHandler.data.blueTeamCreatures[i].FindAttackableTileList(-1, isApplyGaugeHP);
					} else {
						GameHandler.data.blueTeamCreatures[i].FindAttackableTargetList(-1, isApplyGaugeHP);
					}
				}
			} else if( GameHandler.data.currentTeam == TeamEnum.RedTeam ) {
				for (int i = 0; i < GameHandler.data.redTeamCreatures.Count; ++i) {
					if (exceptCreature != null) {
						if ( GameHandler.data.redTeamCreatures[i] == exceptCreature ) {
							continue;
						}
					}
					GameHandler.data.redTeamCreatures[i].FindAttackableTargetList(-1, isApplyGaugeHP);
				}
			}
		}

		/// <summary>
		/// 공격 가능한 대상 크리쳐 목록 작성
		/// </summary>
		/// <param name="targetTileId"></param>
		/// <param name="isApplyGaugeHP"></param>
		/// <returns></returns>
		public int FindAttackableTargetList(int targetTileId, bool isApplyGaugeHP) {
			// Returns 0 without touching the list when this creature cannot attack, so an earlier
			// result stays in _attackableTargets. Otherwise TileHandler fills the list and it is
			// sorted by direction.
			if (IsAttackableCreature(isApplyGaugeHP) == false) {
				return 0;
			}
			TileHandler.GetAttackableTargetList(this, targetTileId, _attackableTargets);
			SortAttackTargetList();
			return _attackableTargets.Count;
		}

		/// <summary>
		/// 공격 가능한 타일 목록 작성
		/// </summary>
		/// <param name="targetTileId"></param>
		/// <param name="isApplyGaugeHP"></param>
		/// <returns></returns>
		public int FindAttackableTileList(int targetTileId, bool isApplyGaugeHP) {
			// Tile counterpart of FindAttackableTargetList, without sorting.
			if (IsAttackableCreature(isApplyGaugeHP) == false) {
				return 0;
			}
			TileHandler.GetAttackableTileList(this, targetTileId, _attackableTiles);
			return _attackableTiles.Count;
		}

		/// <summary>
		/// 모든 창조물 1차 전투 계산값을 초기화 시킴
		/// </summary>
		public static void ClearAllCreatureCombatData() {
			// Clears targeting data on every creature of both teams, red team first.
			foreach (CreatureActivatior ca in GameHandler.data.redTeamCreatures) {
				ca.ClearCombatData();
			}

			foreach (CreatureActivatior ca in GameHandler.data.blueTeamCreatures) {
				ca.ClearCombatData();
			}
		}

		/// <summary>
		/// 데이터 초기화. 턴 시작전이 아닌 후. 즉, 행동 결과 발생시 초기화함.
		/// </summary>
		public void ClearCombatData() {
			// Empties the target and counter lists and resets the hit and combo counters. Damage
			// records are left for ClearDamageData.
			_attackableTargets.Clear();
			_attackableTiles.Clear();
			_counterTargets.Clear();
			_underAttackPoint = 0;
			_comboPoint = 0;
		}

		/// <summary>
		/// 대미지 데이터를 비운다.
		/// </summary>
		public void ClearDamageData() {
			// Disposes every live attack and pierce record and every record in both per-target
			// snapshots, then empties all of them and the counter dictionaries. Snapshot records
			// are separate objects made by the copy constructor, so both sets need disposing.
			int i = 0;
			i = 0;
			while (i < _attackDamageDataList.Count) {
				_attackDamageDataList[i].Dispose();
				_attackDamageDataList[i] = null;
				++i;
			}
			i = 0;
			while (i < _pierceDamageDataList.Count) {
				_pierceDamageDataList[i].Dispose();
				_pierceDamageDataList[i] = null;
				++i;
			}
			
			_attackDamageDataList.Clear();
			_pierceDamageDataList.Clear();

			var enumerator = _attackDamageContainer.GetEnumerator();
            while (enumerator.MoveNext()) {
                var pair = enumerator.Current;
				List<NormalDamage> list = pair.Value;
                i = 0;
				while (i < list.Count) {
					list[i].Dispose();
					list[i] = null;
					++i;
				}
            }
			_attackDamageContainer.Clear();

			var enumerator2 = _pierceDamageContainer.GetEnumerator();
			while (enumerator2.MoveNext()) {
				var pair = enumerator2.Current;
				List<NormalDamage> list = pair.Value;
				i = 0;
				while (i < list.Count) {
					list[i].Dispose();
					list[i] = null;
					++i;
				}
			}
			_pierceDamageContainer.Clear();			
			ClearCounterDamage();
		}

		/// <summary>
		/// 평타 발동 대상자로의 중복 여부
		/// </summary>
		/// <param name="target"></param>
		/// <returns></returns>
		private bool IsOverlapCounterAttackTarget( CreatureActivatior target ) 
		{
			// Detects a duplicate by comparing GameObjects, not component references.
			foreach( CreatureActivatior creature in _counterTargets ) {
				if (creature.gameObject == target.gameObject) {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// 파라메터 대상에 대한 평타 및 카운터 대상이 맞는지 체크
		/// </summary>
		/// <param name="target"></param>
		/// <returns></returns>
		public bool IsAttackableTarget(CreatureActivatior target, bool isApplyGaugeHP = false) {
			// True only when this creature can attack, the target has HP on the chosen track, and
			// the target is in the list last built by FindAttackableTargetList.
			if ( IsAttackableCreature( isApplyGaugeHP ) == false ) {
				return false;
			}
			if (isApplyGaugeHP) {
				if (target.GetGaugeHp() == 0) {
					return false;
				}
			} else {
				if (target.GetCreatureHp() == 0) {
					return false;
				}
			}

			foreach (CreatureActivatior creature in _attackableTargets) {
				if (creature == target) {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// 카운터 평타 대상자에 대한 유효성 인식. 
		/// </summary>
		/// <param name="target"></param>
		/// <returns></returns>
		public bool IsCountAttackableTarget(CreatureActivatior target, bool isApplyGauge = false) {
			// Requires an enabled Counter ability on this creature and HP on the chosen track for
			// the target; position is not checked here.
			if (!GetCreatureGameData().creaturedata.ability.HasAndEnableAbility(AbilityType.Counter)) {
				return false;
			}
			if (isApplyGauge) {
				if (target.GetGaugeHp() == 0) {
					return false;
				}
			} else {
				if (target.GetCreatureHp() == 0) {
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// 베픽터 크리쳐인가에 대한
		/// </summary>
		/// <returns></returns>
		public bool IsReviveAbility() {
			// Checked during death handling: a Revive creature keeps its tiles at 0 HP, gets no
			// drop, and takes the revive presentation.
			return GetCreatureGameData().creaturedata.ability.HasAndEnableAbility(AbilityType.Revive);
		}

		/// <summary>
		/// 카운터 평타에 대한 대미지를 미리 계산해 둔다.
		/// </summary>
		/// <param name="target"></param>
		public void ComposeCounterDamage(CreatureActivatior target, AttackDir attackDir) {
			// Builds this creature's counter record against target and runs its counter
			// computation before the duplicate check; only the first record per target is stored.
			// A weak-point extra that shares the base damageID is added when the base record
			// reports a positive weak-point amount.
			NormalDamage nd = new NormalDamage(GetCreatureActivation()
				, target
				, null
				, attackDir
				, true
				, 0);
			nd.ApplyCounterDamage(false);

			if (_counterDamagesDic.ContainsKey(target)) {
				return;
			}
			_counterDamagesDic.Add(target, nd);

			if( nd.CalcDamageWeakPointCounter() > 0 ) {
				NormalDamage ndWeakPoint 
				= new NormalDamage( GetCreatureActivation()
					, target
					, null
					, attackDir
					, true
					, nd.damageID );
				ndWeakPoint.ApplyCounterDamageWeakPoint(false);
				_weakPointCounterDamageDic.Add(nd.damageID, ndWeakPoint);
			}
		}

		/// <summary>
		/// 카운터 대미지 삭제
		/// </summary>
		public void ClearCounterDamage() {
			// Empties both counter dictionaries; the records are not disposed here.
			Dictionary<CreatureActivatior, NormalDamage>.Enumerator enumerator 
				= _counterDamagesDic.GetEnumerator();
			while (enumerator.MoveNext()) {
				var pair = enumerator.Current;
				NormalDamage otherDamage = pair.Value;
				otherDamage = null;
            }
			_counterDamagesDic.Clear();

			var enumerator2 = _weakPointCounterDamageDic.GetEnumerator();
			while (enumerator2.MoveNext()) {
				var pair = enumerator2.Current;
				NormalDamage otherDamage2 = pair.Value;
				otherDamage2 = null;
			}
			_weakPointCounterDamageDic.Clear();
		}

		/// <summary>
		/// 케릭터 활성화 대상 제외 부활하기.
		/// 체력 게이지 동기화 실시.
		/// </summary>
		public void Revive() {
			// Hands revival to the Revive ability; the HP and gauge changes happen there.
			GameHandler.abilityhandler.UseAbility(this, null, AbilityType.Revive, 0.0f);
		}
		#endregion //#status_check_and_inspection

		#region ---------- talk_box_method
		/// <summary>
		/// 대상들의 SetActive 설정을 해서 Creature 가 활성화 될때 이 소스가 적용되어야한다.
		/// 즉, RedCreature, BlueCreature 두개가 활성화 될 때 이 Talk 가 다시 구동해야한다.
		/// </summary>
		public void CreateTalkBox()
		{
			// Instantiates the three bubble prefabs under the shared talk-box root. The normal
			// bubble is created under this creature and then reparented, while the other two are
			// created under the root directly. Each starts hidden, is raised by the boss or normal
			// height gap, and is renamed with this creature's name as a prefix.
			Vector2 talkBoxSize = Vector2.zero;
			Vector3 transformPosition = this.transform.position;

			// talkbox L
			GameObject resultTalk = ResourceLoader.CreatePrefab("SystemPrefab"
					, "TalkBox_01_Nomal", _myTransform);
			if (resultTalk != null)
			{
				resultTalk.transform.parent = GameHandler.direction.talkBoxRoot; 
				_talkBox = resultTalk.GetComponent<TalkBox>();
				_talkBox.HideTalkBox();
				_talkBoxTransfom = _talkBox.transform;

				if( IsBigBoss() ) {
					resultTalk.transform.localPosition = new Vector3(0, GameHandler.direction.textValue._talkboxHeightGapBoss, 0);
				} else {
					resultTalk.transform.localPosition = new Vector3(0, GameHandler.direction.textValue._talkboxHeightGap, 0);
				}
				// 크리쳐가 세팅된후, 이와 같은 조작을 다시 해줘야함.
				StringBuilder sb = new StringBuilder(name);
				sb.Append("_");
				sb.Append(resultTalk.name);
				resultTalk.name = sb.ToString();
			}

			// talkbox R
			GameObject resultTalkReverse = ResourceLoader.CreatePrefab("SystemPrefab"
					, "TalkBox_01_Reverse", GameHandler.direction.talkBoxRoot);
			if (resultTalkReverse != null)
			{
				_talkBoxReverse = resultTalkReverse.GetComponent<TalkBox>();
				_talkBoxReverse.HideTalkBox();
				_talkBoxTransfomReverse = _talkBoxReverse.transform;

				if( IsBigBoss() ) {
					resultTalkReverse.transform.localPosition = new Vector3(0, GameHandler.direction.textValue._talkboxHeightGapBoss, 0);
				} else {
					resultTalkReverse.transform.localPosition = new Vector3(0, GameHandler.direction.textValue._talkboxHeightGap, 0);
				}
				// 크리쳐가 세팅된후, 이와 같은 조작을 다시 해줘야함.
				StringBuilder sb = new StringBuilder(name);
				sb.Append("_");
				sb.Append(resultTalkReverse.name);
				resultTalkReverse.name = sb.ToString();
			}

			// 스킬
			GameObject resultTalk02 = ResourceLoader.CreatePrefab("SystemPrefab"
					, "TalkBox_02", GameHandler.direction.talkBoxRoot);
			if (resultTalk02 != null)
			{
				_talkBoxAbility = resultTalk02.GetComponent<TalkBox>();
				_talkBoxAbility.HideTalkBox();
				_talBoxAbilityTransform = _talkBoxAbility.transform;
				if( IsBigBoss() ) {
					resultTalk02.transform.localPosition = new Vector3(0, GameHandler.direction.textValue._talkboxHeightGapBoss, 0);
				} else {
				    resultTalk02.transform.localPosition = new Vector3(0, GameHandler.direction.textValue._talkboxHeightGap, 0);
				}
				// 크리쳐가 세팅된후, 이와 같은 조작을 다시 해줘야함.
				StringBuilder sb = new StringBuilder(name);
				sb.Append("_");
				sb.Append(resultTalk02.name);
				resultTalk02.name = sb.ToString();
			}
		}

		/// <summary>
		/// Moves each open bubble with the creature. The normal and ability bubbles sit 20 units to
		/// the right and the reverse bubble 20 units to the left, each raised by the height gap. On
		/// tiles 0 to 3, fixed literals not derived from tileXCount, bubbles drop 40 units and the
		/// ability bubble 20.
		/// </summary>
		private void UpdateTalkBox() {
			if (_myTransform == null) {
				return;
			}
			// # 원본
			if (_talkBox != null && _talkBox.IsOpen())
			{
				Vector3 nextPos = _myTransform.position;
				nextPos.x += 20f;
				if( IsBigBoss() ) {
					nextPos.y += GameHandler.direction.textValue._talkboxHeightGapBoss;
				} else {
					nextPos.y += GameHandler.direction.textValue._talkboxHeightGap;
				}
				// 타일 좌상단 일정 부분에 대한 수정 조치.
				if (GetCreatureGameData().tileIndexArray[ 0 ] == 0 || GetCreatureGameData().tileIndexArray[ 0 ] == 1 || 
					GetCreatureGameData().tileIndexArray[ 0 ] == 2 || 
					GetCreatureGameData().tileIndexArray[ 0 ] == 3) {
					nextPos.y -= 40;
				}
				_talkBoxTransfom.localPosition = nextPos;
				if (_addDepthPrev != _addDepth)
				{
					_addDepthPrev = _addDepth;
					_talkBox.SetTalkBoxWidgetDepth(_addDepth);
				}
			}

			// # 이전 버전 TalkBox_01
			if (_talkBoxReverse != null && _talkBoxReverse.IsOpen())
			{
				Vector3 nextPos = _myTransform.position;
				nextPos.x -= 20f;
				if( IsBigBoss() ) {
					nextPos.y += GameHandler.direction.textValue._talkboxHeightGapBoss;
				} else {
					nextPos.y += GameHandler.direction.textValue._talkboxHeightGap;
				}
				// 타일 좌상단 일정 부분에 대한 수정 조치.
				if (GetCreatureGameData().tileIndexArray[ 0 ] == 0 || GetCreatureGameData().tileIndexArray[ 0 ] == 1 || 
					GetCreatureGameData().tileIndexArray[ 0 ] == 2 || 
					GetCreatureGameData().tileIndexArray[ 0 ] == 3) {
					nextPos.y -= 40;
				}
				_talkBoxTransfomReverse.localPosition = nextPos;  
				if (_addDepthPrev != _addDepth)
				{
					_addDepthPrev = _addDepth;
					_talkBoxReverse.SetTalkBoxWidgetDepth(_addDepth);
				}
			}

			// # 능력
			if (_talkBoxAbility != null && _talkBoxAbility.IsOpen())
			{
				Vector3 nextPos = _myTransform.position;
				nextPos.x += 20f;
				if( IsBigBoss() ) {
					nextPos.y += GameHandler.direction.textValue._talkboxHeightGapBoss;
				} else {
					nextPos.y += GameHandler.direction.textValue._talkboxHeightGap;
				}
				// an instant of setting up the tile's upper-left section
				if (GetCreatureGameData().tileIndexArray[ 0 ] == 0 || GetCreatureGameData().tileIndexArray[ 0 ] == 1 || 
					GetCreatureGameData().tileIndexArray[ 0 ] == 2 || 
					GetCreatureGameData().tileIndexArray[ 0 ] == 3) {
					nextPos.y -= 20;
				}
				_talBoxAbilityTransform.localPosition = nextPos;
                if (_addDepthPrev != _addDepth)
				{
					_addDepthPrev = _addDepth;
					_talkBoxAbility.SetTalkBoxWidgetDepth(_addDepth);
				}
			}
		}

		/// <summary>
		/// Destroys the normal and ability bubble GameObjects; the reverse bubble and the cached
		/// transforms are only dereferenced.
		/// </summary>
		public void DestroyTalkBox()
		{
			if (_talkBox != null)
			{
				GameObject.Destroy(_talkBox.gameObject);
				_talkBox = null;
			}
			if (_talkBoxAbility != null)
			{
				GameObject.Destroy(_talkBoxAbility.gameObject);
				_talkBoxAbility = null;
			}
			_talkBoxReverse = null;
			_talkBoxTransfom = null;
			_talkBoxTransfomReverse = null;
			_talBoxAbilityTransform = null;
		}
		/// <summary>
		/// TalkBox 를 나타나게 한다.
		/// </summary>
		public void OpenTalkBox(string key ) {
			// Shows the line for key for the standard time, unless the gauge is empty.
			if (GetGaugeHp() == 0) {
				return;
			}

			SetTalkBox(key, GameHandler.direction.creatureValue._bubbleTextTime, false);
		}

		/// <summary>
		/// Red-team creatures say nothing on appearance in Hard and Hell regions.
		/// </summary>
		public void AppearTalkBox()
		{
			if (GetGaugeHp() == 0) {
				return;
			}
			if( GameHandler.data.regionType == RegionType.Hard
				|| GameHandler.data.regionType == RegionType.Hell ) {
				if (GetCreatureGameData().teamSide == TeamEnum.RedTeam) {
					return;
				}
			}
			SetTalkBox( TableCreature.GetSpeechAppear( GetCreatureGameData().tableIndex ),
				GameHandler.direction.creatureValue._bubbleTextTime, false );
		}

		public void ChargingTalkBox()
		{
			if (GetGaugeHp() == 0) {
				return;
			}
			SetTalkBox( TableCreature.GetSpeechCharging( GetCreatureGameData().tableIndex ),
				GameHandler.direction.creatureValue._bubbleTextTime, false );
		}

		/// <summary>
		/// Has no gauge check, unlike the other line helpers, because Die calls it after HP has
		/// reached 0.
		/// </summary>
		public void DeadTalkBox()
		{
			SetTalkBox( TableCreature.GetSpeechDeath( GetCreatureGameData().tableIndex ),
				GameHandler.direction.creatureValue._bubbleTextTime, false );
		}

		public void CommandWaitTalkBox()
		{
			if (GetGaugeHp() == 0) {
				return;
			}

			SetTalkBox( TableCreature.GetSpeechWait( GetCreatureGameData().tableIndex ),
				GameHandler.direction.creatureValue._bubbleTextTime, false );
		}

		/// <summary>
		/// CreatureSkill 에서 발동시 나타나는 글씨.
		/// </summary>
		/// <param name="message"></param>
		public void OpenAbilityTalkBox(string message) {
			// Sends the message to the ability bubble with its own display time.
			if (GetGaugeHp() == 0) {
				return;
			}
			SetTalkBox( message, GameHandler.direction.creatureValue._bublbeTextTimeAbility, true );
		}

		/// <summary>
		/// talkbox 설정
		/// </summary>
		/// <param name="key"></param>
		/// <param name="closeTime"></param>
		/// <param name="isAbility"></param>
		private void SetTalkBox( string key, float closeTime, bool isAbility) {

			// #나레이션으로 가려지는 경우가 발생하여 처리. ( screen_board_talk )
			if( BossRepresentation._isAppearStart ) {
				return;
			}
			// Does nothing while a boss appearance is running, before Awake, or before
			// CreateTalkBox has made the normal bubble. Ability messages go to the ability bubble.
			// Creatures anchored on 0, 4, 8 or 12, which are fixed literals, use the reverse
			// bubble, and all others use the normal one.
			if (_myTransform == null) { 
				return;
			}
			if( _talkBox == null) {
				return;
			}
			Vector3 currentPosition = _myTransform.position;
			if( IsBigBoss() ) {
				currentPosition.y += GameHandler.direction.textValue._talkboxHeightGapBoss;
			} else {
				currentPosition.y += GameHandler.direction.textValue._talkboxHeightGap;
			}
			_talkBox.transform.localPosition = currentPosition;

			if (isAbility) {
				_talkBoxAbility.OpenTalkBox((Vector2)currentPosition, key, closeTime, TalkBoxType.Ability);
			} else if (GetCreatureGameData().tileIndexArray[ 0 ] == 0 || 
				GetCreatureGameData().tileIndexArray[ 0 ] == 4 || 
				GetCreatureGameData().tileIndexArray[ 0 ] == 8 || 
				GetCreatureGameData().tileIndexArray[ 0 ] == 12) {
				_talkBoxReverse.OpenTalkBox((Vector2)currentPosition, key, closeTime, TalkBoxType.Normal);
			} else {
				_talkBox.OpenTalkBox((Vector2)currentPosition, key, closeTime, TalkBoxType.Normal);
			}
		}

		/// <summary>
		/// Closes only bubbles that are open; missing bubbles are skipped.
		/// </summary>
		public void CloseAllTalkBox()
		{
			if (_talkBox != null && _talkBox.IsOpen())
			{
				_talkBox.CloseBox();
			}
			if (_talkBoxReverse != null && _talkBoxReverse.IsOpen())
			{
				_talkBoxReverse.CloseBox();
			}
			if (_talkBoxAbility != null && _talkBoxAbility.IsOpen())
			{
				_talkBoxAbility.CloseBox();
			}

		}

		/// <summary>
		/// Depth is the column index times 10: with 4 columns, tile 6 is in column 2 and gets depth
		/// 20, so each column has its own depth band.
		/// </summary>
		private void SetTalkBoxDepthByTileId() {
			int result = GetCreatureGameData().tileIndexArray[0] % GameHandler.data.tileXCount;
			_addDepth = result * 10;
		}
		#endregion //#talk_box_method

		#region puppet_animator
		/// <summary>
		/// 마리오네트 액션에 대한 PuppetAnimator 설정
		/// </summary>
		/// <returns></returns>
		private Animator GetPuppetAnimator() {
			// Looks for the first child of creature_jump_position whose name contains Global_CTRL
			// and caches its Animator. If none matches, the search runs again on the next call.
			if (null == _animator) {
				Transform actionTF = gameObject.transform.FindChild("creature_jump_position");
				for (int i = 0; i < actionTF.childCount; ++i) {
					Transform ctrlTF = actionTF.GetChild(i);
					if (ctrlTF.name.Contains("Global_CTRL")) {
						_animator = ctrlTF.GetComponent<Animator>();
						break;
					}
				}
			}
			return _animator;
		}
		#endregion //#puppet_animator


		#region creature_position
		/// <summary>
		/// Puts the transform on the anchor tile. A big boss uses the grid's big-boss position for
		/// its top-left tile, others use the tile's own position, and both are then raised by the
		/// foot height.
		/// </summary>
		public void SetCreaturePosition() {
			if (_myTransform == null) {
				return;
			}
			Vector3 position = new Vector3(0, 0, 0);
			if (IsBigBoss()) {
				position = GameHandler.data.GetBigBossTilePos(GetCreatureGameData().tileIndexArray[0]);
			} else {
				position = GameHandler.data.GetTileInfo(GetCreatureGameData().tileIndexArray[0]).transform.position;
			}
			position.y += GameHandler.direction.creatureValue._creatureFootHeight;
			_myTransform.position = position;
		}

		/// <summary>
		/// Same calculation without moving the transform.
		/// </summary>
		public Vector3 GetCreaturePosition() {
			Vector3 position = new Vector3(0, 0, 0);
			if (IsBigBoss()) {
				position = GameHandler.data.GetBigBossTilePos(GetCreatureGameData().tileIndexArray[0]);
			} else {
				position = GameHandler.data.GetTileInfo(GetCreatureGameData().tileIndexArray[0]).transform.position;
			}

			position.y += GameHandler.direction.creatureValue._creatureFootHeight;
			return position;
		}

		/// <summary>
		/// Same calculation for any tile index, using the big-boss rule when this is a big boss.
		/// </summary>
		public Vector3 GetCreaturePosition(int tileIndex) {
			Vector3 position = new Vector3(0, 0, 0);
			if (IsBigBoss()) {
				position = GameHandler.data.GetBigBossTilePos(tileIndex);
			} else {
				position = GameHandler.data.GetTileInfo(tileIndex).transform.position;
			}

			position.y += GameHandler.direction.creatureValue._creatureFootHeight;
			return position;
		}
		#endregion //#creature_position

		#region sorting_layer

		/// <summary>
		/// 화살표에 대한 차일드 정렬 계층 노출.
		/// </summary>
		public void UpdateSortingLayer() {
			// Chooses the arrow's sorting layer by grid row: row 0 maps to _AvatarLine04, down to
			// row 3 at _AvatarLine01, and rows past 3 keep the current layer. A big boss uses its
			// lower-left tile, so with 4 columns a boss anchored at 5 is judged by tile 9, which
			// is row 2.
			ChildSortingLayer childSortingLayer = GetAttackArrow().GetChildSortingLayer();
			int firstIndex = -1;
			int firstYIndex = -1;
			if (IsBigBoss()) {
				firstIndex = GetCreatureGameData().tileIndexArray[2];
			} else {
				firstIndex = GetCreatureGameData().tileIndexArray[0];
			}
			if (firstIndex == 0) {
				firstYIndex = 0;
			} else {
				firstYIndex = firstIndex / GameHandler.data.tileXCount;
			}

			switch (firstYIndex) {
			case 0:
				childSortingLayer.UpdateSortingLayer("_AvatarLine04");
				break;
			case 1:
				childSortingLayer.UpdateSortingLayer("_AvatarLine03");
				break;
			case 2:
				childSortingLayer.UpdateSortingLayer("_AvatarLine02");
				break;
			case 3:
				childSortingLayer.UpdateSortingLayer("_AvatarLine01");
				break;
			default:
				break;
			}
		}

		/// <summary>
		/// 강제 스프라이트 레이어 설정. #특수 상황, 자유로운 연출 그간 메세지 몰라서 기다린것은 정말 바보같았다.
		/// </summary>
		/// <param name="sortingLayerName"></param>
		public void ForceSetSortingLayer(string sortingLayerName) {
			// The forced layer lasts until UpdateSortingLayer runs again, which happens on every
			// move.
			ChildSortingLayer childLayer = GetAttackArrow().GetChildSortingLayer();
			if (childLayer == null) {
				Debug.LogError(" Err> ForceSetSortingLayer () - Not Find ChildSortingLayer");
				return;
			}

			childLayer.UpdateSortingLayer(sortingLayerName);
		}
		#endregion //#sorting_layer

		/// <summary>
		/// 자식 이펙트 파티클 크기를 부모에 따라 일치시킨다.
		/// </summary>
		public void UpdateChildParticleScale() {
			// Passes this creature's local scale to the particle controller, if one has been
			// assigned.
			if (_myTransform == null) {
				return;
			}
			if (_creatureParticleController != null) {
				_creatureParticleController.SetParticleScaleByCreatureScaleTo(_myTransform.localScale);
			}
		}
	}
}
