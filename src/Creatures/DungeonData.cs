using System.Collections.Generic;
using UnityEngine;

namespace Creatures
{
	/// <summary>
	/// 던전 전투의 상태 (Logic_Game/DungeonData).
	/// 보드 타일, 양 팀 크리처, 진행 상태, 획득 보상, 이어하기 저장 데이터, 테스트 모드 크리처 번호, AI 모드를 가진다.
	/// </summary>
	public class DungeonData : MonoBehaviour
	{
		#region 인스펙터
		public int tileXCount = 4;										//보드 가로 칸 수
		public int tileYCount = 4;										//보드 세로 칸 수
		public float tileWidth = 150.0f;								//타일 폭
		public float tileHeight = 130.0f;								//타일 높이
		public float spacing = 4.0f;									//타일 간격
		public List<int> testPlayerCreatureIds = new List<int>();		//테스트 모드 아군 크리처 번호 (110_Creature)
		public List<int> testEnemyCreatureIds = new List<int>();		//테스트 모드 적 크리처 번호 (110_Creature)
		#endregion

		#region 보드
		private Dictionary<int, Tile> _tileInfos = new Dictionary<int, Tile>();
		private Dictionary<int, int> _dicfirstTileIndex = new Dictionary<int, int>();
		#endregion

		#region 팀
		private List<CreatureActivatior> _blueTeamCreatures = new List<CreatureActivatior>();
		private List<CreatureActivatior> _redTeamCreatures = new List<CreatureActivatior>();
		private List<CreatureActivatior> _dyingCreatures = new List<CreatureActivatior>();
		private List<CreatureActivatior> _reviveCreatures = new List<CreatureActivatior>();
		private List<CreatureActivatior> _deadNpcCreatures = new List<CreatureActivatior>();
		private TeamEnum _playerTeam = TeamEnum.BlueTeam;
		private TeamEnum _enemyTeam = TeamEnum.RedTeam;
		private TeamEnum _currentTeam = TeamEnum.BlueTeam;
		private CreatureActivatior _bigBoss = null;
		#endregion

		#region 진행
		public int _currentWorldNo = -1;
		public int _currentRegionNo = -1;
		public int _currentDungeonNo = -1;
		private List<int> _areaList = new List<int>();
		private RegionType _regionType = RegionType.Null;
		private CombatState _combatState = CombatState.None;
		private CombatState _combatStatePrev = CombatState.None;
		private ResultState _resultState = ResultState.None;
		private DungeonProcessor _dungeonProcessor = null;

		private int _currentAreaOrder = 0;
		private int _phaseCount = 1;
		private int _playerTurnCount = 0;
		private int _enemyTurnCount = 0;
		private int _waveCount = 1;
		private int _carenaLimitTurnCount = 0;
		private int _npcCreateOrder = 0;
		private int _fieldSkillLevel = 1;
		private int _syncCount = 0;
		private int _vipContinueCount = 0;
		private int _currentLeagueId = 0;

		private bool _isReadyToStartGame = false;
		private bool _isEnemyAIMode = true;
		private bool _isPlayerAIMode = false;
		private bool _isPvPReconnectGame = false;
		private bool _isContinueGameByAllDie = false;
		private bool _isContinuGameBySaveFile = false;
		private bool _isCastingSkill = false;
		private bool _isCompleteWaveCreaturPreLoad = true;
		private bool _isPReceiveResult = false;
		private bool _isFriendJoinCombat = false;
		private bool _isLoadedArea = false;
		private bool _isOriginMultiTouchEnabled = true;
		private bool _isEnableBuyingUserBuff = false;

		private float _baseGameSpeed = 1.0f;
		private float _gameProcessTime = 0.0f;
		private float _challengeArenaScoreBonusRate = 0.0f;
		#endregion

		#region 획득
		private int _acquireGold = 0;
		private int _acquireExp = 0;
		private int _acquireCp = 0;
		private int _ladderScore = 0;
		private int _deadCreatureCount = 0;
		private int _starAcivementCount = 3;
		private int _enemyKillCount = 0;
		private long _enemyKillPoint = 0;
		private List<DungeonDropData> _acquireDropDataList = new List<DungeonDropData>();
		private List<string> _storyDialogList = new List<string>();
		private List<int> _userBuffSkillIdList = new List<int>();
		private List<int> _reviveCreatureTileIds = new List<int>();
		#endregion

		#region 하위 데이터
		private GameProcessData _gameProcessData = new GameProcessData();
		private BossPattern _bossPattern = new BossPattern();
		private BigBossDivideSaveData _bigBossDivideSaveData = new BigBossDivideSaveData();
		private List<TileObject> _dungeonObjectList = new List<TileObject>();
		private List<TileObjectData> _dungeonObjectSaveDataList = new List<TileObjectData>();
		private List<CreatureSaveData> _continuePlayerDataList = new List<CreatureSaveData>();
		private List<CreatureSaveData> _continueEnemyDataList = new List<CreatureSaveData>();
		private ServerRandom _serverRandom = new ServerRandom(0);

		//이어하기 저장 : 턴 시작마다 상태를 담아두고 포커스를 잃거나 끝날 때 파일로 쓴다.
		private GameSaveDataForProcess _processSaveCashing = null;
		private GameSaveDataForCreature _creatureSaveCashing = null;
		private bool _isHaveSaveData = false;
		#endregion

		#region 프로퍼티
		public Dictionary<int, Tile> tileInfos { get { return _tileInfos; } }
		public Dictionary<int, int> dicfirstTileIndex { get { return _dicfirstTileIndex; } }

		public List<CreatureActivatior> blueTeamCreatures { get { return _blueTeamCreatures; } }
		public List<CreatureActivatior> redTeamCreatures { get { return _redTeamCreatures; } }
		public List<CreatureActivatior> dyingCreatures { get { return _dyingCreatures; } }
		public List<CreatureActivatior> reviveCreatures { get { return _reviveCreatures; } }
		public List<CreatureActivatior> deadNpcCreatures { get { return _deadNpcCreatures; } }
		public TeamEnum playerTeam { get { return _playerTeam; } set { _playerTeam = value; } }
		public TeamEnum enemyTeam { get { return _enemyTeam; } set { _enemyTeam = value; } }
		public TeamEnum currentTeam { get { return _currentTeam; } set { _currentTeam = value; } }
		public CreatureActivatior bigBoss { get { return _bigBoss; } set { _bigBoss = value; } }

		public RegionType regionType { get { return _regionType; } set { _regionType = value; } }
		public CombatState combatState { get { return _combatState; } set { _combatState = value; } }
		public CombatState combatStatePrev { get { return _combatStatePrev; } set { _combatStatePrev = value; } }
		public ResultState resultState { get { return _resultState; } set { _resultState = value; } }
		public DungeonProcessor dungeonProcessor { get { return _dungeonProcessor; } set { _dungeonProcessor = value; } }

		public int areaCount { get { return _areaList.Count; } }
		public int currentAreaOrder { get { return _currentAreaOrder; } set { _currentAreaOrder = value; } }
		public bool isLastArea { get { return _currentAreaOrder >= _areaList.Count - 1; } }
		/// <summary>
		/// 이동할 (지금 순서의) 에리어 번호, 없으면 -1
		/// </summary>
		public int nextAreaNo { get { return (_currentAreaOrder >= 0 && _currentAreaOrder < _areaList.Count) ? _areaList[_currentAreaOrder] : -1; } }
		public int phaseCount { get { return _phaseCount; } set { _phaseCount = value; } }
		public int playerTurnCount { get { return _playerTurnCount; } set { _playerTurnCount = value; } }
		public int enemyTurnCount { get { return _enemyTurnCount; } set { _enemyTurnCount = value; } }
		public int waveCount { get { return _waveCount; } set { _waveCount = value; } }
		public int carenaLimitTurnCount { get { return _carenaLimitTurnCount; } set { _carenaLimitTurnCount = value; } }
		public int npcCreateOrder { get { return _npcCreateOrder; } set { _npcCreateOrder = value; } }
		public int fieldSkillLevel { get { return _fieldSkillLevel; } set { _fieldSkillLevel = value; } }
		public int syncCount { get { return _syncCount; } set { _syncCount = value; } }
		public int vipContinueCount { get { return _vipContinueCount; } set { _vipContinueCount = value; } }
		public int currentLeagueId { get { return _currentLeagueId; } set { _currentLeagueId = value; } }

		public bool isReadyToStartGame { get { return _isReadyToStartGame; } set { _isReadyToStartGame = value; } }
		public bool isEnemyAIMode { get { return _isEnemyAIMode; } set { _isEnemyAIMode = value; } }
		public bool isPlayerAIMode { get { return _isPlayerAIMode; } set { _isPlayerAIMode = value; } }
		public bool isPvPReconnectGame { get { return _isPvPReconnectGame; } set { _isPvPReconnectGame = value; } }
		public bool isContinueGameByAllDie { get { return _isContinueGameByAllDie; } set { _isContinueGameByAllDie = value; } }
		public bool isContinuGameBySaveFile { get { return _isContinuGameBySaveFile; } set { _isContinuGameBySaveFile = value; } }
		public bool isCastingSkill { get { return _isCastingSkill; } set { _isCastingSkill = value; } }
		public bool isCompleteWaveCreaturPreLoad { get { return _isCompleteWaveCreaturPreLoad; } set { _isCompleteWaveCreaturPreLoad = value; } }
		public bool isPReceiveResult { get { return _isPReceiveResult; } set { _isPReceiveResult = value; } }
		public bool isFriendJoinCombat { get { return _isFriendJoinCombat; } set { _isFriendJoinCombat = value; } }
		public bool isLoadedArea { get { return _isLoadedArea; } set { _isLoadedArea = value; } }
		public bool isOriginMultiTouchEnabled { get { return _isOriginMultiTouchEnabled; } set { _isOriginMultiTouchEnabled = value; } }
		public bool isEnableBuyingUserBuff { get { return _isEnableBuyingUserBuff; } set { _isEnableBuyingUserBuff = value; } }

		public float baseGameSpeed { get { return _baseGameSpeed; } set { _baseGameSpeed = value; } }
		public float gameProcessTime { get { return _gameProcessTime; } set { _gameProcessTime = value; } }
		public float challengeArenaScoreBonusRate { get { return _challengeArenaScoreBonusRate; } set { _challengeArenaScoreBonusRate = value; } }

		public int acquireGold { get { return _acquireGold; } set { _acquireGold = value; } }
		public int acquireExp { get { return _acquireExp; } set { _acquireExp = value; } }
		public int acquireCp { get { return _acquireCp; } set { _acquireCp = value; } }
		public int ladderScore { get { return _ladderScore; } set { _ladderScore = value; } }
		public int deadCreatureCount { get { return _deadCreatureCount; } set { _deadCreatureCount = value; } }
		public int starAcivementCount { get { return _starAcivementCount; } set { _starAcivementCount = value; } }
		public int enemyKillCount { get { return _enemyKillCount; } set { _enemyKillCount = value; } }
		public long enemyKillPoint { get { return _enemyKillPoint; } set { _enemyKillPoint = value; } }
		public List<DungeonDropData> acquireDropDataList { get { return _acquireDropDataList; } }
		public List<string> storyDialogList { get { return _storyDialogList; } }
		public List<int> userBuffSkillIdList { get { return _userBuffSkillIdList; } }
		public List<int> reviveCreatureTileIds { get { return _reviveCreatureTileIds; } }

		public GameProcessData gameProcessData { get { return _gameProcessData; } }
		public BossPattern bossPattern { get { return _bossPattern; } }
		public BigBossDivideSaveData bigBossDivideSaveData { get { return _bigBossDivideSaveData; } set { _bigBossDivideSaveData = value; } }
		public List<TileObject> dungeonObjectList { get { return _dungeonObjectList; } }
		public List<TileObjectData> dungeonObjectSaveDataList { get { return _dungeonObjectSaveDataList; } }
		public List<CreatureSaveData> continuePlayerDataList { get { return _continuePlayerDataList; } }
		public List<CreatureSaveData> continueEnemyDataList { get { return _continueEnemyDataList; } }
		public ServerRandom serverRandom { get { return _serverRandom; } }
		#endregion

		private void OnDestroy()
		{
			_tileInfos.Clear();
			_blueTeamCreatures.Clear();
			_redTeamCreatures.Clear();
			_dyingCreatures.Clear();
			_reviveCreatures.Clear();
			_deadNpcCreatures.Clear();
			_dungeonObjectList.Clear();
			_bigBoss = null;
			_dungeonProcessor = null;
		}

		#region 초기화

		/// <summary>
		/// 던전 정보 (StorageDungeon / StorageArena / 리플레이 / 저장 파일)로 전투 상태를 만든다.
		/// 잘못된 정보면 false.
		/// </summary>
		public bool InitDungeonData()
		{
			StorageDungeon storageDungeon = GSingleton<StorageDungeon>.instance;
			DungeonProcessorType processorType = storageDungeon.dungeonProcessorType;

			//이어하기 저장 파일 : 스토리 던전만 (다른 던전의 파일이면 버린다)
			_isHaveSaveData = false;
			if (storageDungeon.IsHaveSaveData())
			{
				if (processorType == DungeonProcessorType.StoryDungeon && LoadSaveData(storageDungeon))
				{
					_isHaveSaveData = true;
				}
				else
				{
					DeleteSaveData();
				}
			}

			_currentWorldNo = storageDungeon.currentWorldNo;
			_currentRegionNo = storageDungeon.currentRegionNo;
			_currentDungeonNo = storageDungeon.currentDungeonNo;

			if (_currentDungeonNo == -1 || storageDungeon.currentAreaList == null || storageDungeon.currentAreaList.Count == 0)
			{
				Debug.LogError("DungeonData.cs> InitDungeonData() : no dungeon data");
				return false;
			}

			if (!_isHaveSaveData)
			{
				_areaList.Clear();
				_areaList.AddRange(storageDungeon.currentAreaList);
				_currentAreaOrder = 0;
			}

			_regionType = TableRegion.GetType(_currentRegionNo);

			//팀 : 기본은 플레이어 블루, 적 레드
			_playerTeam = TeamEnum.BlueTeam;
			_enemyTeam = TeamEnum.RedTeam;
			_isEnemyAIMode = true;
			_isPvPReconnectGame = false;
			_currentLeagueId = GSingleton<StorageUser>.instance.leagueTableNo;

			switch (processorType)
			{
				case DungeonProcessorType.ArenaDungeon:
				{
					StorageArena storageArena = GSingleton<StorageArena>.instance;
					if (!storageArena.isBlueTeam)
					{
						_playerTeam = TeamEnum.RedTeam;
						_enemyTeam = TeamEnum.BlueTeam;
					}
					_isEnemyAIMode = false;
					_isPvPReconnectGame = storageArena.duelState == creatures.Response.DuelSnapshot.State.BATTLE && storageArena.isReconnectReceiveDuelSnapShot;
					_serverRandom = new ServerRandom(storageArena.randomSeed);
					break;
				}

				case DungeonProcessorType.ReplayDungeon:
				{
					ReplayData replay = GameHandler.replay.currentReplay;
					if (null == replay)
					{
						Debug.LogError("DungeonData.cs> InitDungeonData() : no replay data");
						return false;
					}
					if (!replay._isBlueTeam)
					{
						_playerTeam = TeamEnum.RedTeam;
						_enemyTeam = TeamEnum.BlueTeam;
					}
					_isEnemyAIMode = false;
					_serverRandom = new ServerRandom(replay._randomSeed);
					break;
				}
			}

			if (!_isHaveSaveData)
			{
				_currentTeam = _playerTeam;
				_phaseCount = 1;
				_playerTurnCount = 0;
				_enemyTurnCount = 0;
				_npcCreateOrder = 0;
				_acquireGold = 0;
				_acquireExp = 0;
				_deadCreatureCount = 0;
				_starAcivementCount = 3;
				_isFriendJoinCombat = false;

				//구매 버프 (상점 상품 번호 -> 스킬 번호)
				_userBuffSkillIdList.Clear();
				for (int i = 0; i < storageDungeon.userBuffList.Count; i++)
				{
					int shopNo = storageDungeon.userBuffList[i];
					if (TableShop.GetSheet().ContainsKey(shopNo))
						_userBuffSkillIdList.Add(TableShop.GetItemIndex(shopNo));
				}
				_isEnableBuyingUserBuff = _userBuffSkillIdList.Count > 0;

				int vipLevel = GSingleton<StorageUser>.instance.vipLevel;
				_vipContinueCount = TableVipBenefit.GetSheet().ContainsKey(vipLevel) ? TableVipBenefit.GetVipContinueCount(vipLevel) : 0;
			}

			_resultState = ResultState.None;
			//리플레이 : 기록된 결과 (대결 결과는 서버가 정했으므로 재생이 끝나면 이 결과로 연출한다)
			if (processorType == DungeonProcessorType.ReplayDungeon)
				_resultState = (ResultState)GameHandler.replay.currentReplay._resultState;
			_combatState = CombatState.None;
			_combatStatePrev = CombatState.None;
			_waveCount = 1;
			_syncCount = 0;
			_enemyKillCount = 0;
			_enemyKillPoint = 0;
			_acquireCp = 0;
			_ladderScore = 0;
			_isReadyToStartGame = false;
			_isCastingSkill = false;
			_isPReceiveResult = false;
			_isContinueGameByAllDie = false;
			_isContinuGameBySaveFile = false;
			_baseGameSpeed = 1.0f;
			_challengeArenaScoreBonusRate = 0.0f;

			if (_regionType == RegionType.ChallengeArena)
				_carenaLimitTurnCount = TableInitData.GetChallengeArenaLimitTurn(1);

			//자동 진행 : 반복 전투 중이면 처음부터 켠다 (자동 버튼은 DungeonUI 가 맞춘다)
			_isPlayerAIMode = GSingleton<StorageUser>.instance.IsRepetitionBattle;

			//저장 파일로 시작하면 보드와 배경을 여기서 만든다.
			if (_isHaveSaveData)
			{
				GameHandler.dungeon.CreateDungeonBackground();
				_isLoadedArea = true;
			}

			return true;
		}

		/// <summary>
		/// PvP 재접속 : 서버 스냅샷의 턴, 동기화 번호, 난수 진행을 맞춘다.
		/// </summary>
		public void InitPvPDataReconnect()
		{
			StorageArena storageArena = GSingleton<StorageArena>.instance;
			_phaseCount = storageArena.processTurnCount;
			_syncCount = storageArena.syncSerialCount;
			if (storageArena.currentTeam != TeamEnum.None)
				_currentTeam = storageArena.currentTeam;

			_serverRandom = new ServerRandom(storageArena.randomSeed);
			_serverRandom.Skip(storageArena.processRandomSeed);
		}

		/// <summary>
		/// 서버 시드의 난수 (PvP, 리플레이)
		/// </summary>
		public int GetRandomByServer(int minValue, int maxValue)
		{
			return _serverRandom.Next(minValue, maxValue);
		}

		#endregion

		#region 타일

		public int GetTileCount()
		{
			return tileXCount * tileYCount;
		}

		public Tile GetTileInfo(int tileId)
		{
			Tile tile = null;
			_tileInfos.TryGetValue(tileId, out tile);
			return tile;
		}

		public void SetTileInfo(int tileId, TileAttr attr, CreatureActivatior creature)
		{
			Tile tile = GetTileInfo(tileId);
			if (null == tile)
				return;

			tile._attribute = attr;
			tile._linkedCreature = creature;
		}

		public void ReleaseAllTileInfo()
		{
			foreach (Tile tile in _tileInfos.Values)
			{
				tile._attribute = TileAttr.Empty;
				tile._linkedCreature = null;
			}
		}

		public Vector3 GetTilePos(int tileId)
		{
			Tile tile = GetTileInfo(tileId);
			if (null == tile)
				return Vector3.zero;

			return tile.transform.position;
		}

		/// <summary>
		/// 2x2 빅보스 자리의 가운데
		/// </summary>
		public Vector3 GetBigBossTilePos(int tileId)
		{
			int[] tileIds = new int[] { tileId, tileId + 1, tileId + tileXCount, tileId + tileXCount + 1 };
			Vector3 position = Vector3.zero;
			int count = 0;

			for (int i = 0; i < tileIds.Length; i++)
			{
				Tile tile = GetTileInfo(tileIds[i]);
				if (null == tile)
					continue;

				position += tile.transform.position;
				count++;
			}

			if (count > 0)
				position /= count;

			return position;
		}

		#endregion

		#region 에리어

		public int GetcurrentAreaNo()
		{
			if (_currentAreaOrder < 0 || _currentAreaOrder >= _areaList.Count)
				return -1;

			return _areaList[_currentAreaOrder];
		}

		public AreaType GetAreaType()
		{
			int areaNo = GetcurrentAreaNo();
			if (areaNo == -1 || !TableArea.GetSheet().ContainsKey(areaNo))
				return AreaType.None;

			return TableArea.GetType(areaNo);
		}

		#endregion

		#region 팀

		public List<CreatureActivatior> GetTeamList(TeamEnum team)
		{
			switch (team)
			{
				case TeamEnum.BlueTeam: return _blueTeamCreatures;
				case TeamEnum.RedTeam: return _redTeamCreatures;
			}

			return new List<CreatureActivatior>();
		}

		public List<CreatureActivatior> GetCurrentTeamList()
		{
			return GetTeamList(_currentTeam);
		}

		public TeamEnum GetCurrentOppositeTeam()
		{
			return _currentTeam == TeamEnum.BlueTeam ? TeamEnum.RedTeam : TeamEnum.BlueTeam;
		}

		public List<CreatureActivatior> GetCurrentOppositeTeamList()
		{
			return GetTeamList(GetCurrentOppositeTeam());
		}

		public List<CreatureActivatior> GetPlayerTeamList()
		{
			return GetTeamList(_playerTeam);
		}

		public List<CreatureActivatior> GetEnemyTeamList()
		{
			return GetTeamList(_enemyTeam);
		}

		public List<CreatureActivatior> GetAliveCreatureList(TeamEnum team)
		{
			List<CreatureActivatior> list = new List<CreatureActivatior>();
			List<CreatureActivatior> teamList = GetTeamList(team);
			for (int i = 0; i < teamList.Count; i++)
			{
				if (null != teamList[i] && teamList[i].GetCreatureHp() > 0)
					list.Add(teamList[i]);
			}

			return list;
		}

		/// <summary>
		/// 살아 있고, 움직일 수 있는 상태이며, 갈 타일이 있는 크리처
		/// </summary>
		public List<CreatureActivatior> GetMoveableCreatureList(TeamEnum team)
		{
			List<CreatureActivatior> list = new List<CreatureActivatior>();
			List<CreatureActivatior> aliveList = GetAliveCreatureList(team);
			for (int i = 0; i < aliveList.Count; i++)
			{
				if (!aliveList[i].IsMoveableSituation())
					continue;

				if (aliveList[i].FindMoveableTiles() <= 0)
					continue;

				list.Add(aliveList[i]);
			}

			return list;
		}

		/// <summary>
		/// 살아 있고 스킬이 쌓인 크리처
		/// </summary>
		public List<CreatureActivatior> GetUseableSkillCreatureList(TeamEnum team)
		{
			List<CreatureActivatior> list = new List<CreatureActivatior>();
			List<CreatureActivatior> aliveList = GetAliveCreatureList(team);
			for (int i = 0; i < aliveList.Count; i++)
			{
				CreatureSkill skill = aliveList[i].GetCreatureskill();
				if (null == skill || skill.skillId <= 0 || skill.skillStackCount <= 0)
					continue;

				list.Add(aliveList[i]);
			}

			return list;
		}

		public CreatureActivatior GetCreature(Formation formation, TeamEnum team)
		{
			List<CreatureActivatior> teamList = GetTeamList(team);
			for (int i = 0; i < teamList.Count; i++)
			{
				if (null != teamList[i] && teamList[i].GetCreatureGameData().formation == formation)
					return teamList[i];
			}

			return null;
		}

		public CreatureActivatior GetCurrentCreature(Formation formation)
		{
			return GetCreature(formation, _currentTeam);
		}

		/// <summary>
		/// 팀에서 아무도 차지하지 않은 자리, 없으면 None
		/// </summary>
		public Formation GetEmptyFormation(TeamEnum team)
		{
			List<CreatureActivatior> teamList = GetTeamList(team);
			for (Formation formation = Formation.Leader; formation < Formation.Count; formation++)
			{
				bool isUsed = false;
				for (int i = 0; i < teamList.Count; i++)
				{
					if (null != teamList[i] && teamList[i].GetCreatureGameData().formation == formation)
					{
						isUsed = true;
						break;
					}
				}

				if (!isUsed)
					return formation;
			}

			return Formation.None;
		}

		#endregion

		#region 구매 버프

		/// <summary>
		/// 던전 시작 때 산 버프를 아군 모두에게 건다 (한 번만, 저장 파일로 이어하면 이미 걸려 있다)
		/// </summary>
		public void ApplyBuyingBuffSkillForPlayerCreature()
		{
			if (!_isEnableBuyingUserBuff)
				return;

			List<CreatureActivatior> playerList = GetAliveCreatureList(_playerTeam);
			for (int i = 0; i < playerList.Count; i++)
				ApplyBuyingBuffSkill(playerList[i]);

			_isEnableBuyingUserBuff = false;
		}

		/// <summary>
		/// 산 버프를 크리처 하나에 건다 (나중에 합류한 친구 크리처)
		/// </summary>
		public void ApplyBuyingBuffSkill(CreatureActivatior creature)
		{
			if (null == creature)
				return;

			for (int i = 0; i < _userBuffSkillIdList.Count; i++)
			{
				int skillId = _userBuffSkillIdList[i];
				if (skillId <= 0 || !TableCreatureSkill.GetSheet().ContainsKey(skillId))
					continue;

				GameHandler.skill.AddBuffSkillValue(null, creature, skillId);
			}
		}

		#endregion

		#region 획득

		/// <summary>
		/// 던전 클리어 : 마지막 에리어의 황금 상자 (202_Area 의 확률 10000 분율, 양)
		/// </summary>
		public void UpdateGainData()
		{
			StorageDungeon storageDungeon = GSingleton<StorageDungeon>.instance;
			storageDungeon.isDropGoldBox = false;
			storageDungeon.goldBoxAmount = -1;

			int areaNo = GetcurrentAreaNo();
			if (areaNo == -1 || !TableArea.GetSheet().ContainsKey(areaNo))
				return;

			int rate = TableArea.GetGoldChestRate(areaNo);
			if (rate <= 0)
				return;

			if (Util.RANDOM.GetRandomInGame(0, 10000) >= rate)
				return;

			int amount = TableArea.GetGoldChestAmount(areaNo);
			storageDungeon.isDropGoldBox = true;
			storageDungeon.goldBoxAmount = amount;
			_acquireGold += amount;
		}

		#endregion

		#region 이어하기 저장

		/// <summary>
		/// 이 던전을 저장 파일에서 시작했는지 (보드는 InitDungeonData 가 만들었다)
		/// </summary>
		public bool IsHaveSaveData()
		{
			return _isHaveSaveData;
		}

		/// <summary>
		/// 새 에리어/던전 시작 : 저장할 상태를 새로 담는다.
		/// </summary>
		public void InitializeSaveCashingData()
		{
			_processSaveCashing = null;
			_creatureSaveCashing = null;
			UpdateSaveCashingData();
		}

		/// <summary>
		/// 턴 시작 : 지금 상태를 담아둔다 (연출 중간이 아닌 턴 경계의 상태를 저장하기 위해)
		/// </summary>
		public void UpdateSaveCashingData()
		{
			if (!IsSaveableDungeon())
				return;

			GameSaveDataForProcess processData = new GameSaveDataForProcess();
			processData.Compose(this);

			GameSaveDataForCreature creatureData = new GameSaveDataForCreature();
			creatureData.Compose(this);

			_processSaveCashing = processData;
			_creatureSaveCashing = creatureData;
		}

		/// <summary>
		/// 담아둔 상태를 파일로 쓴다 (포커스를 잃거나 앱을 끌 때)
		/// </summary>
		public void SaveGameData()
		{
			if (!IsSaveableDungeon())
				return;

			if (_combatState == CombatState.Result || _resultState != ResultState.None)
				return;

			if (null == _processSaveCashing || null == _creatureSaveCashing)
				UpdateSaveCashingData();

			if (null == _processSaveCashing || null == _creatureSaveCashing)
				return;

			_processSaveCashing.SaveFile();
			_creatureSaveCashing.SaveFile();
		}

		public void DeleteSaveData()
		{
			GameSaveDataForProcess.DeleteSaveFile();
			GameSaveDataForCreature.DeleteSaveFile();
		}

		/// <summary>
		/// 저장하는 던전 : 스토리 던전 (레이드 제외), 테스트 모드 아님
		/// </summary>
		private bool IsSaveableDungeon()
		{
			if (GSingleton<StorageDungeon>.instance.dungeonProcessorType != DungeonProcessorType.StoryDungeon)
				return false;

			if (_regionType == RegionType.Raid)
				return false;

			if (null != GameHandler.rule && GameHandler.rule.isTestMode)
				return false;

			return true;
		}

		/// <summary>
		/// 저장 파일을 읽어 진행 상태와 크리처 목록을 채운다.
		/// </summary>
		private bool LoadSaveData(StorageDungeon storageDungeon)
		{
			GameSaveDataForProcess processData = new GameSaveDataForProcess();
			if (processData.LoadFile() != GameDataError.LoadSuccess)
				return false;

			//다른 던전에 들어가는 중이면 저장 파일을 쓰지 않는다
			if (storageDungeon.currentDungeonNo != -1 && storageDungeon.currentDungeonNo != processData._dungeonNo)
				return false;

			GameSaveDataForCreature creatureData = new GameSaveDataForCreature();
			_userBuffSkillIdList.Clear();
			if (creatureData.LoadFile() != GameDataError.LoadSuccess)
				return false;

			storageDungeon.currentWorldNo = processData._worldNo;
			storageDungeon.currentRegionNo = processData._regionNo;
			storageDungeon.currentDungeonNo = processData._dungeonNo;
			storageDungeon.currentAreaList = new List<int>(processData._areaList);

			_areaList.Clear();
			_areaList.AddRange(processData._areaList);
			processData.Apply(this);

			_continuePlayerDataList.Clear();
			_continueEnemyDataList.Clear();
			for (int i = 0; i < creatureData._creatureList.Count; i++)
			{
				CreatureSaveData saveData = creatureData._creatureList[i];

				//친구 크리처는 적 목록 쪽에서 먼저 만든다 (StorageDungeon.friendCreature 를 채운 뒤 생성)
				if (saveData._team == _playerTeam && saveData._creatureType != CreatureType.Friend)
					_continuePlayerDataList.Add(saveData);
				else
					_continueEnemyDataList.Add(saveData);
			}

			return true;
		}

		#endregion
	}
}
