/*
 * Keeps the client's current dungeon context: the region, dungeon and areas being played, raid
 * boss state, drop lists, event bonuses, view and processor state, and assorted result flags. Most
 * members are plain get/set pairs. The logic lies in SetCurrentDungeonData, which
 * SetRaidDataWithSetDungeonData uses to load a raid's location, and in the event queries that scan
 * _activeEventRegionList. StorageArena writes region, dungeon and area through the same properties
 * instead.
 */
using System;
using System.Collections.Generic;

namespace Creatures
{
	/// <summary>
	/// 던전 필드 데이터 저장용
	/// </summary>
	public class StorageDungeon : GSingleton<StorageDungeon>
	{
		private bool							_isPvpEvent				= false;
		private CreatureData					_friendCreature			;
		private bool							_isHaveSaveData			= false;
		/// <summary>
		/// Location numbers stay -1 until SetCurrentDungeonData or a setter assigns them.
		/// </summary>
		private int								_currentWorldNo			= -1;
		private int								_currentRegionNo		= -1;
		private int 							_currentDungeonNo		= -1;
		/// <summary>
		/// Area and drop lists are created once and refilled in place by SetCurrentDungeonData,
		/// though the currentAreaList setter can swap in a different list instance, which is then
		/// the one cleared next time.
		/// </summary>
		private List<int>						_currentAreaList		= new List<int>();
		private List<int>						_dropCreatureList		= new List<int>();
		private List<int>						_dropItemList			= new List<int>();
		private List<EventRegion>				_hotTimeEventList		= new List<EventRegion>();
		/// <summary>
		/// Entries here feed IsActiveEventRegion and GetTotalBonusByType, where an entry whose
		/// regionIndex is 0 matches every region.
		/// </summary>
		private List<EventRegion>				_activeEventRegionList	= new List<EventRegion>();
		private List<PvPHotTimeEvent>			_pvpHotTimeEventList	= new List<PvPHotTimeEvent>();
			
		private bool							_isInitialize			= false;
		/// <summary>
		/// Raid id and table number stay -1 until SetRaidDataWithSetDungeonData runs, and boss
		/// level starts at 1.
		/// </summary>
		private long							_currentRaidId			= -1;
		private int								_currentRaidTableNo		= -1;
		private int								_raidBossLevel			= 1;
		private float							_raidBossHp				= default(float);
		private float							_raidTotalDamage		= 0f;
		private int								_lastAttackTableNo		= -1;
		private int								_fileVersion_gamedata	= 0;

		// 뷰 정보
		private bool							_isOpenPostDungeonDialog= false;
		private DungeonResultState				_dungeonResultState;


		// 던전프로세서 정보
		private RegionType						_lastRegion				= RegionType.Null;
		private RegionSimpleInfo				_lastRegionSimpleInfo	;
		private ViewNo							_lastViewNo				= ViewNo.None;
		private int								_lastPlayChallengeTowerNo = -1;
		private DungeonProcessorType			_dungeonProcessorType	;
		private string							_testReplayFileName		= string.Empty;


		// 버프정보
		private List<int>						_userBuffList			= new List<int>();

		// 드롭 골드박스
		private bool							_isDropGoldBox			= false;
		private int								_goldBoxAmount			= -1;

		// 전투 패배 정보
		private bool							_isBattleFail			= false;

		//웨이브.
		private List<int>						_waveTableIndexList		= new List<int>();
		public List<EventRegion>				hotTimeEventList		{ get { return _hotTimeEventList; } }
		public List<EventRegion>				activeEventRegionList	{ get { return _activeEventRegionList; } }
		public List<PvPHotTimeEvent>			pvpHotTimeEventList		{ get { return _pvpHotTimeEventList; } }

		//월드맵뷰(GlobalArea> LocalArea)
		private WorldMapView.WorldMapViewType	_worldmapViewtype;

		public bool			isPvpEvent					{ get { return _isPvpEvent; } set { _isPvpEvent = value; } }
		public CreatureData friendCreature				{ get { return _friendCreature; } set { _friendCreature = value; } }
		public int							currentWorldNo			{ get { return _currentWorldNo; } set { _currentWorldNo = value; } }
		public int							currentRegionNo			{ get { return _currentRegionNo; } set { _currentRegionNo = value; } }
		public bool							isInitialize			{ get { return _isInitialize; } }
		public int							currentDungeonNo		{ get { return _currentDungeonNo; } set { _currentDungeonNo = value; } }
		
		public List<int>					currentAreaList			{ get { return _currentAreaList; } set { _currentAreaList = value; } }
		
		public List<int>					dropCreatureList		{ get { return _dropCreatureList; } }
		public List<int>					dropItemList			{ get { return _dropItemList; } }

		public long							currentRaidId			{ get { return _currentRaidId; } }
		public int							currentRaidTableNo		{ get { return _currentRaidTableNo; } }
		public int							raidBossLevel			{ get { return _raidBossLevel; } }
		public float						raidBossHp				{ get { return _raidBossHp; } }
		public float						raidTotalDamage			{ get { return _raidTotalDamage;} set { _raidTotalDamage = value; } }
		public int							lastAttackTableNo		{ get { return _lastAttackTableNo;} set { _lastAttackTableNo = value; } }

		public int							fileVersion_gamedata	{ get { return _fileVersion_gamedata; } set { _fileVersion_gamedata = value; } }

		public bool							isOpenPostDungeonDialog	{ get { return _isOpenPostDungeonDialog; } set { _isOpenPostDungeonDialog = value; } }
		public DungeonResultState			dungeonResultState		{ get { return _dungeonResultState; } set { _dungeonResultState = value; } }

		public ViewNo						lastViewNo				{ get { return _lastViewNo; } set { _lastViewNo = value; } }
		public RegionType					lastRegion				{ get { return _lastRegion; } set { _lastRegion = value; } }
		public RegionSimpleInfo				lastRegionSimpleInfo	{ get { return _lastRegionSimpleInfo; } set { _lastRegionSimpleInfo = value; } }

		public int							lastPlayChallengeTowerNo{ get { return _lastPlayChallengeTowerNo; } set { _lastPlayChallengeTowerNo = value; } }

		public DungeonProcessorType			dungeonProcessorType	{ get { return _dungeonProcessorType; } set { _dungeonProcessorType = value; } }

		public string						testReplayFileName		{ get { return _testReplayFileName; } set { _testReplayFileName = value; ; } }

		public List<int>					userBuffList			{ get { return _userBuffList; } }

		public bool							isDropGoldBox			{ get { return _isDropGoldBox ; } set { _isDropGoldBox = value; } }

		public int							goldBoxAmount			{ get { return _goldBoxAmount; } set { _goldBoxAmount = value; } }

		public bool							isBattleFail			{ get { return _isBattleFail ; } set { _isBattleFail = value; } }

		public List<int>					waveTableIndexList		{ get { return _waveTableIndexList; } }

		public WorldMapView.WorldMapViewType worldmapviewType		{ get { return _worldmapViewtype; } set { _worldmapViewtype = value; } }

		/// <summary>
		/// 필드 정보 셋팅.
		/// </summary>
		public void SetCurrentDungeonData( int regionNo, int dungeonNo, List<int> areaSet, List<int> dropCreatureList, List<int> dropItemList )
		{
			_currentRegionNo = regionNo;
			_currentDungeonNo = dungeonNo;
		
			// The area list is emptied and refilled from areaSet, which must be non-null because
			// AddRange rejects null.
			_currentAreaList.Clear();
			_currentAreaList.AddRange( areaSet );
			
			// A null drop list keeps the previous drop contents instead of clearing them; passing
			// an empty list is what clears one.
			if ( null != dropCreatureList )
			{
				_dropCreatureList.Clear();
				_dropCreatureList.AddRange( dropCreatureList );
			}

			if ( null != dropItemList )
			{
				_dropItemList.Clear();
				_dropItemList.AddRange( dropItemList );
			}
		}



		public void SetRaidDataWithSetDungeonData( long raidId, int raidTableNo, int bossLevel, float hp )
		{
			_currentRaidId		= raidId;
			_currentRaidTableNo = raidTableNo;
			// The location comes from a chain of table lookups: the raid table gives the region,
			// the region its start dungeon, the dungeon its area list. It is then loaded with null
			// drop lists, so earlier drop lists are kept.
			int tmpRegionNo		= TableRaidList.GetRaidRegionNo( raidTableNo );
			int tmpDungeonNo	= TableRegion.GetStartDungeonNo( tmpRegionNo );
			List<int> tmpAreaSet= TableDungeon.GetAreaNoList( tmpDungeonNo );
			_raidBossHp			= hp;
			_raidBossLevel		= bossLevel;
			SetCurrentDungeonData( tmpRegionNo, tmpDungeonNo, tmpAreaSet, null, null );
		}

		/// <summary>
		/// Returns the drop entry at position order, or -1 when the list is null, empty or too
		/// short. Only the upper bound is checked, so order must not be negative. With three
		/// entries, order 2 returns the last one and order 3 gives -1.
		/// </summary>
		public int GetDropCreatureIndexAsOrder( int order )
		{
			if ( null == _dropCreatureList )
				return -1;

			if ( 0 == _dropCreatureList.Count )
				return -1;

			if ( order > _dropCreatureList.Count - 1 )
				return -1;
 
			return _dropCreatureList[ order ];
		}

		/// <summary>
		/// 스토리디비 데이타 체크
		/// </summary>
		public bool IsHaveSaveData()
		{
			// Both save files must exist; the result is also stored in _isHaveSaveData.
			if ( true == GameSaveDataForProcess.IsHaveFile() && 
				true == GameSaveDataForCreature.IsHaveFile() )
			{
				_isHaveSaveData = true;
			}
			else
			{
				_isHaveSaveData = false;
			}

			return _isHaveSaveData;
		}



		/// <summary>
		/// Formation을 인덱스로 변환한다.
		/// </summary>
		public static int GetTileIndexByFormation(Formation formation, TeamEnum teamEnum)
		{
			// Each team has its own fixed tile per formation slot; any other formation, or a team
			// that is neither BlueTeam nor RedTeam, falls through to -1. For example,
			// Formation.Second gives 15 for blue and 0 for red.
			if (teamEnum == TeamEnum.BlueTeam)
			{
				switch (formation)
				{
					case Formation.Leader:
						return 7;
					case Formation.First:
						return 11;
					case Formation.Second:
						return 15;
					case Formation.Third:
						return 14;
				}
			}
			else if (teamEnum == TeamEnum.RedTeam)
			{
				switch (formation)
				{
					case Formation.Leader:
						return 8;
					case Formation.First:
						return 4;
					case Formation.Second:
						return 0;
					case Formation.Third:
						return 1;
				}
			}

			return -1;
		}

		public bool IsActiveEventRegion( int regionNo )
		{
			// Returns true at the first entry that matches regionNo or has regionIndex 0, so while
			// a regionIndex-0 entry exists every regionNo counts as active; an empty list gives
			// false.
			for (int i = 0 ; i < _activeEventRegionList.Count ; i++ )
			{
				if (regionNo == _activeEventRegionList[i].regionIndex)
				{
					return true;
				}
				else if (_activeEventRegionList[i].regionIndex == 0)
				{
					return true;
				}
			}

			return false;
		}
		
		public int GetTotalBonusByType(EventBonusType type, int regionNo = -1)
		{
			// Two passes over the active list. The first sums the requested bonus over
			// regionIndex-0 entries; a regionNo of -1 returns that sum, and any other value adds
			// entries whose regionIndex equals regionNo. Types missing from the switch add
			// nothing. With entries (region 0, exp 10), (region 5, exp 20), (region 7, exp 30),
			// ExpBonus gives 30 for region 5 and 10 for -1.
			int tmpBonus = 0;
			for (int i = 0 ; i < _activeEventRegionList.Count ; i++ )
			{
				if (_activeEventRegionList[i].regionIndex == 0)
				{
					switch (type)
					{
						case EventBonusType.ApBonus:
							tmpBonus += _activeEventRegionList[i].apBonus;
							break;
						case EventBonusType.ExpBonus:
							tmpBonus += _activeEventRegionList[i].expBonus;
							break;
						case EventBonusType.GoldBonus:
							tmpBonus += _activeEventRegionList[i].goldBonus;
							break;
						case EventBonusType.DropBonus:
							tmpBonus += _activeEventRegionList[i].dropBonus;
							break;
						case EventBonusType.CrystalBonus:
							tmpBonus += _activeEventRegionList[i].crystalBonus;
							break;
					}
				}
			}

			if (regionNo == -1)
				return tmpBonus;

			for (int i = 0 ; i < _activeEventRegionList.Count ; i++ )
			{
				if (regionNo == _activeEventRegionList[i].regionIndex)
				{
					switch (type)
					{
						case EventBonusType.ApBonus:
							tmpBonus += _activeEventRegionList[i].apBonus;
							break;
						case EventBonusType.ExpBonus:
							tmpBonus += _activeEventRegionList[i].expBonus;
							break;
						case EventBonusType.GoldBonus:
							tmpBonus += _activeEventRegionList[i].goldBonus;
							break;
						case EventBonusType.DropBonus:
							tmpBonus += _activeEventRegionList[i].dropBonus;
							break;
						case EventBonusType.CrystalBonus:
							tmpBonus += _activeEventRegionList[i].crystalBonus;
							break;
					}
				}
			}
			
			return tmpBonus;
		}
	}
}
