/*
 * Holds the client's copy of the current arena duel and presents it from the local player's point
 * of view. SetBattleFieldData copies an incoming DuelSnapshot into the owned snapshot and works
 * out which of the two duelers is the local user. It then records coin sides, pushes region,
 * dungeon and area into StorageDungeon, builds the opponent's ladder data through SetEnemyData,
 * and may raise the reconnect flag. The player and enemy properties all branch on _isBlueTeam, so
 * they give the right sides only after SetBattleFieldData has run with two duelers.
 */
using System;
using System.Collections.Generic;
using creatures;
using static creatures.Response;

namespace Creatures
{
	/// <summary>
	/// 투기장 데이터 저장용
	/// </summary>
	public class StorageArena : GSingleton<StorageArena> {
		private LadderUserData				_enemyLadderData	= null;
		/// <summary>
		/// This one instance is kept for the singleton's life; SetBattleFieldData overwrites its
		/// fields and list contents instead of replacing it, so a reference taken from duelSnapshot
		/// stays current across updates.
		/// </summary>
		private DuelSnapshot				_duelSnapshot		= new DuelSnapshot();
		private DuelSnapshot.DuelerInfo		_duelPlayerInfo		= null;
		private DuelSnapshot.DuelerInfo		_duelEnemyInfo		= null;
		/// <summary>
		/// True when the local user's id matches dueler slot 0; then slot 0 is the player and slot
		/// 1 the enemy, and the reverse when false.
		/// </summary>
		private bool						_isBlueTeam			= false;
		private bool						_isReconnectSelectDeckView = false;
		/// <summary>
		/// SetBattleFieldData only ever sets this to true, in BATTLE state with a living creature;
		/// it goes back to false only through the setter.
		/// </summary>
		private bool						_isReconnectReceiveDuelSnapShot = false;
		/// <summary>
		/// Taken from the incoming snapshot's current_team before SetBattleFieldData overwrites the
		/// stored current_team, so the two can differ afterwards.
		/// </summary>
		public TeamEnum						_currentTeam		= TeamEnum.None;

		// 코인타입 저장변수
		private DuelSnapshot.CoinSide		_playerCoinSide		= DuelSnapshot.CoinSide.NONE;
		private DuelSnapshot.CoinSide		_enemyCoinSide		= DuelSnapshot.CoinSide.NONE;
		private DuelSnapshot.CoinSide		_selectedCoinSide	= DuelSnapshot.CoinSide.NONE;
		
		public DuelSnapshot					duelSnapshot		{ get { return _duelSnapshot; } }
		public DuelSnapshot.State			duelState			{ get { return _duelSnapshot.state; } }
		/// <summary>
		/// phaseCount and processTurnCount both read the same turn_count.
		/// </summary>
		public int							phaseCount			{ get { return _duelSnapshot.turn_count; } }
		public DuelSnapshot.DuelerInfo		duelPlayerInfo		{ get { return _duelPlayerInfo; } }
		public DuelSnapshot.DuelerInfo		duelEnemyInfo		{ get { return _duelEnemyInfo; } }
		public bool							isReconnectReceiveDuelSnapShot { get { return _isReconnectReceiveDuelSnapShot; } set { _isReconnectReceiveDuelSnapShot = value; } }

		// 상대 레더정보 Get
		public LadderUserData				enemyLadderData		{ get { return _enemyLadderData; } }

		// 스킬 리스트를 보여주는 Get
		public List<int>					fieldSkillList		{ get { return _duelSnapshot.skill_table; } }

		// 업데이트 참조 변수
		public ulong						randomSeed			{ get { return _duelSnapshot.random_seed; } }
		public bool							isBlueTeam			{ get { return _isBlueTeam; } }
		public bool							isReconnectSelectDeckView { get { return _isReconnectSelectDeckView; } set { _isReconnectSelectDeckView = value; } }
		public TeamEnum						currentTeam			{ get { return _currentTeam; } }

		/// <summary>
		/// Slot 0 when the player is blue, otherwise slot 1; the enemy and item lists below use the
		/// same switch, mirrored for the enemy, and all of them index dueler directly, so the
		/// snapshot must hold at least two duelers.
		/// </summary>
		public List<Creature> playerCreatureList {
			get {
				if (_isBlueTeam == true)
				{
					return _duelSnapshot.dueler[ 0 ].troop;
				}
				else
				{
					return _duelSnapshot.dueler[ 1 ].troop;
				}
			}
		}

		public List<Creature> enemyCreatureList {
			get {
				if (_isBlueTeam == true)
				{
					return _duelSnapshot.dueler[ 1 ].troop;
				}
				else 
				{
					return _duelSnapshot.dueler[ 0 ].troop;
				}
			}
		}

		public List<Item> playerItemList {
			get {
				if (_isBlueTeam == true)
				{
					return _duelSnapshot.dueler[ 0 ].troop_equip_item;
				}
				else
				{
					return _duelSnapshot.dueler[ 1 ].troop_equip_item;
				}
			}
		}

		public List<Item> enemyItemList {
			get {
				if (_isBlueTeam == true)
				{
					return _duelSnapshot.dueler[ 1 ].troop_equip_item;
				}
				else
				{
					return _duelSnapshot.dueler[ 0 ].troop_equip_item;
				}
			}
		}

		public List<creatures.Object>		fieldObjectList		{ get { return _duelSnapshot.objects; } }
		public int							processRandomSeed	{ get { return _duelSnapshot.random_count; } }
		public int							fieldSkillArrayIndex{ get { return _duelSnapshot.skill_table_index; } }
		public List<int>					fieldSkillRanges	{ get { return _duelSnapshot.field_skill_position; } }
		public int							processTurnCount	{ get { return _duelSnapshot.turn_count; } }
		public int							syncSerialCount		{ get { return _duelSnapshot.sync_serial; } }
		public List<Command>				commands			{ get { return _duelSnapshot.commands; } }

		// 코인타입
		public DuelSnapshot.CoinSide		playerCoinSide		{ get { return _playerCoinSide; } }
		public DuelSnapshot.CoinSide		enemyCoinSide		{ get { return _enemyCoinSide; } }
		public DuelSnapshot.CoinSide		selectedCoinSide	{ get { return _selectedCoinSide; } }



		/// <summary>
		/// 배틀필드 데이터를 셋팅한다
		/// </summary>
		public void SetBattleFieldData(DuelSnapshot in_duelSnapShot)
		{
			_duelSnapshot.state					= in_duelSnapShot.state;
			_duelSnapshot.dungeon_data_id		= in_duelSnapShot.dungeon_data_id;
			_duelSnapshot.area_data_id			= in_duelSnapShot.area_data_id;
			_duelSnapshot.current_team			= in_duelSnapShot.current_team;

			// Any team other than BLUE, including an unset one, maps to RedTeam.
			if(_duelSnapshot.current_team == DuelSnapshot.Team.BLUE)
				_currentTeam = TeamEnum.BlueTeam;
			else
				_currentTeam = TeamEnum.RedTeam;

			// Each stored list is created on first use and cleared before refilling, so no entries
			// from the previous snapshot remain; the incoming lists are read through Count or
			// AddRange, so they must be non-null.
			if (_duelSnapshot.skill_table == null)
				_duelSnapshot.skill_table = new List<int>();
			
			_duelSnapshot.skill_table.Clear();
			for (int i = 0; i < in_duelSnapShot.skill_table.Count; i++)
			{
				_duelSnapshot.skill_table.Add(in_duelSnapShot.skill_table[i]);
			}

			if (_duelSnapshot.field_skill_position == null)
				_duelSnapshot.field_skill_position	= new List<int>();
			_duelSnapshot.field_skill_position.Clear();
			_duelSnapshot.field_skill_position.AddRange(in_duelSnapShot.field_skill_position);

			_duelSnapshot.random_seed			= in_duelSnapShot.random_seed;

			if (_duelSnapshot.dueler == null)
				_duelSnapshot.dueler				= new List<DuelSnapshot.DuelerInfo>();

			_duelSnapshot.dueler.Clear();
			for (int i = 0; i < in_duelSnapShot.dueler.Count; i++)
			{
				_duelSnapshot.dueler.Add(in_duelSnapShot.dueler[i]);
			}

			if (_duelSnapshot.objects == null)
				_duelSnapshot.objects = new List<creatures.Object>();
			_duelSnapshot.objects.Clear();
			for (int i = 0; i < in_duelSnapShot.objects.Count; i++)
			{
				_duelSnapshot.objects.Add(in_duelSnapShot.objects[i]);
			}

			_duelSnapshot.random_count			= in_duelSnapShot.random_count;
			_duelSnapshot.skill_table_index		= in_duelSnapShot.skill_table_index;
			_duelSnapshot.turn_count			= in_duelSnapShot.turn_count;
			_duelSnapshot.sync_serial			= in_duelSnapShot.sync_serial;

			if (_duelSnapshot.commands == null)
				_duelSnapshot.commands				= new List<Command>();

			_duelSnapshot.commands.Clear();
			for (int i = 0; i < in_duelSnapShot.commands.Count; i++)
			{
				_duelSnapshot.commands.Add(in_duelSnapShot.commands[i]);
			}

			// With fewer than two duelers the method stops here, and team side, player and enemy
			// info, coin sides, StorageDungeon data and enemy ladder data keep their previous
			// values.
			if ( 2 > _duelSnapshot.dueler.Count)
				return;

			if (GSingleton<StorageUser>.instance.userId == _duelSnapshot.dueler[0].user_id)
				_isBlueTeam = true;
			else
				_isBlueTeam = false;

			if (_isBlueTeam == true)
			{
				_duelPlayerInfo									= _duelSnapshot.dueler[0];
				_duelEnemyInfo									= _duelSnapshot.dueler[1];
				// The stored current_team is set to the side opposite the local player: RED when
				// the player is blue, BLUE when red.
				GSingleton<StorageArena>.instance.duelSnapshot.current_team = DuelSnapshot.Team.RED;

				// Coin sides are taken only when slot 0 has one. In both branches
				// _selectedCoinSide ends up equal to slot 0's coin side: blue copies the player's,
				// which is slot 0, and red copies the enemy's, which is also slot 0.
				if(_duelSnapshot.dueler[0].coin_side != DuelSnapshot.CoinSide.NONE)
				{
					_playerCoinSide = _duelSnapshot.dueler[0].coin_side = in_duelSnapShot.dueler[0].coin_side;
					_enemyCoinSide = _duelSnapshot.dueler[1].coin_side = in_duelSnapShot.dueler[1].coin_side;

					_selectedCoinSide = _playerCoinSide;
				}
			}
			else
			{
				_duelPlayerInfo									= _duelSnapshot.dueler[1];
				_duelEnemyInfo									= _duelSnapshot.dueler[0];
				GSingleton<StorageArena>.instance.duelSnapshot.current_team = DuelSnapshot.Team.BLUE;

				if(_duelSnapshot.dueler[0].coin_side != DuelSnapshot.CoinSide.NONE)
				{
					_playerCoinSide = _duelSnapshot.dueler[1].coin_side = in_duelSnapShot.dueler[1].coin_side;
					_enemyCoinSide = _duelSnapshot.dueler[0].coin_side = in_duelSnapShot.dueler[0].coin_side;

					_selectedCoinSide = _enemyCoinSide;
				}
			}

			//임시처리_RegionNo는 PvP로강제셋팅.
			GSingleton<StorageDungeon>.instance.currentRegionNo = TableInitData.GetPvpDefaultRegionNo(PvPContentsType.ARENA);

			//DungeonNo 셋팅.
			GSingleton<StorageDungeon>.instance.currentDungeonNo = in_duelSnapShot.dungeon_data_id;

			//AreaList 셋팅.
			GSingleton<StorageDungeon>.instance.currentAreaList.Clear();
			// Because of the Clear just before, the area list holds only the duel's single area
			// afterwards.
			GSingleton<StorageDungeon>.instance.currentAreaList.Add(in_duelSnapShot.area_data_id);

			//상대에 대한 정보셋팅
			GSingleton<StorageArena>.instance.SetEnemyData( GSingleton<StorageArena>.instance.duelSnapshot );

			// 복귀 가능성 결정
			if (_duelSnapshot.state == DuelSnapshot.State.BATTLE)
			{
				// Scans every troop of both duelers. The first creature with a positive
				// creature_data_id and positive hp sets the reconnect flag and ends the method, so
				// if no creature qualifies, the flag is left as it was.
				for (int i = 0 ; i < _duelSnapshot.dueler.Count ; i++)
				{
					for (int j = 0; j < _duelSnapshot.dueler[i].troop.Count ; j++)
					{
						if (_duelSnapshot.dueler[i].troop[j].creature_data_id > 0 &&
							_duelSnapshot.dueler[i].troop[j].hp > 0)
						{
							_isReconnectReceiveDuelSnapShot = true;
							return;
						}
					}
				}
			}
		}

		/// <summary>
		/// 상대방에 대한 정보셋팅
		/// </summary>
		public LadderUserData SetEnemyData(DuelSnapshot duelSnapShot)
		{
			// Returns null without touching _enemyLadderData when the snapshot or its dueler list
			// is missing or holds fewer than two entries.
			if(duelSnapShot == null)
				return null;

			if(duelSnapShot.dueler == null)
				return null;

			if ( 2 > duelSnapShot.dueler.Count)
				return null;
			
			LadderUserData tmpLadderUserData = null;
			// Needs _isBlueTeam already decided for this snapshot, which SetBattleFieldData
			// ensures by calling this last; the opponent is slot 1 for a blue player and slot 0
			// otherwise.
			if(_isBlueTeam == true)
			{
				tmpLadderUserData = new LadderUserData(duelSnapShot.dueler[ 1 ]);
			}
			else
			{
				tmpLadderUserData = new LadderUserData(duelSnapShot.dueler[ 0 ]);
			}
			
			_enemyLadderData = tmpLadderUserData;
			
			return tmpLadderUserData;
		}
	}
}
