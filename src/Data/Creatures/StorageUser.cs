/*
 * Keeps the client copy of the signed-in player's state in one singleton: currencies, action and
 * battle points, creature and equipment inventories, decks, story and side-dungeon progress,
 * guild, arena, tower and event flags. Server responses are copied in by SetMyInfo,
 * SetNewMarkInfo, SetCreatureList, SetItemList, SetGuildData and the other Set methods. Most
 * getters hand out the live collections, so callers read and change the same instances this class
 * holds. Creatures and items are held twice, in dictionaries keyed by id and in lists kept in
 * display order, and _itemEquipList holds the ids of equipped items; the add, equip and remove
 * methods update these together. Story progress is rebuilt by walking linked dungeon numbers from
 * a start dungeon, and region lists are then derived from the cleared-dungeon lists, so the
 * dungeon lists must be generated before the region lists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

using NorreNor;
using static Util;

using UnityEngine;

/// <summary>
/// 유저 개인 정보
/// </summary>
namespace Creatures
{
	/// <summary>
	/// The shared instance comes from GSingleton&lt;StorageUser&gt;. Code here reaches it both as
	/// StorageUser.instance and as GSingleton&lt;StorageUser&gt;.instance; these are the same
	/// inherited static member, so those calls act on this same object.
	/// </summary>
	public class StorageUser : GSingleton<StorageUser>
	{
		#region Initialization Variables
		/// <summary>
		/// Row of TableInitData that InitUserData reads for starting gold, gem, creature points,
		/// deck size, slot counts and start dungeons. Other lookups in this class pass the literal
		/// row 1, so the two agree only while this value stays 1.
		/// </summary>
		private int _initializeTableIndex = 1;
		#endregion

		#region BasicInformation
		/// <summary>
		/// Holds rank, nickname, league number, ladder points and win/lose counts. The properties
		/// below forward to its fields instead of keeping their own copies.
		/// </summary>
		private UserData _userData = new UserData();
		/// <summary>
		/// Rank experience toward the next rank; AddRankExp spends it as ranks are gained and
		/// InitUserData sets it back to 0.
		/// </summary>
		private long _exp = 0;
		/// <summary>
		/// Slot counts come from the server in SetMyInfo. They grow through the Add*Slot methods
		/// and through inventory-expansion rewards in AddReward, and IsInvenOver compares them with
		/// what is held.
		/// </summary>
		private int _creatureSlotCount = 0;
		private int _itemWeaponSlotCount = 0;
		private int _itemProtectionSlotCount = 0;
		private int _itemAccessorySlotCount = 0;
		private int _itemRuneSlotCount = 0;
		/// <summary>
		/// Current action and battle points. ChangeRank refills both to the rank maximum, AddReward
		/// and AddActionPoint/AddBattlePoint add without a cap, and
		/// UpdateActionPoint/UpdateBattlePoint add one point when a charge interval has elapsed.
		/// </summary>
		private int _actionPoint = 0;					//활동력 (AP == ActionPoint)
		private int _battlePoint = 0;					//전투력 (BP == BattlePoint)
		private int _requestedCreatureId = 0;			//크리쳐 추천 Id
		/// <summary>
		/// Set by SetMyInfo to local DateTime.Now plus the server's remaining seconds, so it holds
		/// an absolute local time rather than a duration.
		/// </summary>
		private DateTime _requestUpgradeCoolTime = new DateTime();	// 크리쳐 추천 갱신 시간
		private int _requestedItemId = 0;
		/// <summary>
		/// Gold is a long while the other currencies are int. AddReward compares it against the
		/// TableInitData gold limit.
		/// </summary>
		private long _gold = 0;
		private int _gem = 0;
		private int _creaturePoint = 0;
		private int _guildPoint = 0;
		private int _guildRaidPoint = 0;
		private int _freeCpGambleCount = 0;				//크리쳐 구매 남은 횟수;
		private int _token = 0;	//교역소 화폐
		private int _crystal = 0;	// 교역소 화폐
		private int _freeChatCount = 0;							//무료 채팅 가능 횟수
		private int _receivedLoginRewardCount = 0;  //누적 출석 횟수
		/// <summary>
		/// Copied from the server in SetMyInfo; a value of -1 or lower turns on the monthly-package
		/// new mark there.
		/// </summary>
		private int _remainDaysOfLimitedItem = 0;				//월정액 남은 시간
		/// <summary>
		/// Overwritten in SetMyInfo only when the server includes a monthly reward; otherwise the
		/// previous value stays.
		/// </summary>
		private int _remainRewardGem = 0;						//월정액 - 아직 받지 않은 GEM
		private int _startItemDays = 0;
		/// <summary>
		/// Reward objects are stored exactly as received from the server and may be null.
		/// </summary>
		private creatures.Response.Reward _startItemReward = null;
		private int _comebackItemDays = 0;
		private creatures.Response.Reward _comebackItemReward = null;
		private int _pvpMapNo = 0;
		private int _vipLevel = 0;						// 빅터 레벨
		private int _vipPoint = 0;						// 빅터 포인트
		private bool _isVipLevelUp = false;				// 빅터 레벨업 여부
		/// <summary>
		/// Reset from TableInitData in InitUserData.
		/// </summary>
		private int _defaultDeckCount = 4;
		/// <summary>
		/// SetMyInfo stores 1 when the server reports a pending achievement reward and 0 otherwise,
		/// so after a sync it acts as a flag.
		/// </summary>
		private int _achievementRewardCount = 0;		// 누적 보상 완료 갯수
		#endregion

		#region InventoryVariables
		/// <summary>
		/// Holds the same CreatureData objects as _invenCreatures, in display order.
		/// AddCreature(int ...) re-sorts it with SortCreatures after each insert, while
		/// AddCreature(creatures.Creature) appends without sorting.
		/// </summary>
		private List<CreatureData> _creatureSort = new List<CreatureData>();			//근위병, id번호 소팅
		/// <summary>
		/// Loaded from UserSaveGameData in SetMyInfo and passed to the SortCreatures comparers
		/// built in this class.
		/// </summary>
		private InvenSortType _lastSortType;											//마지막 Sort 타입
		private bool _lastSortOrder = false;											//마지막 Sort Order
		/// <summary>
		/// Keyed by creatureId. Dictionary.Add throws on a repeated id, so
		/// AddCreature(creatures.Creature) checks for the id first and returns false if it is
		/// present.
		/// </summary>
		private Dictionary<int, CreatureData> _invenCreatures = new Dictionary<int, CreatureData>();　//key값은 id으로, 고유값으로 CreatureData 만들어짐

		/// <summary>
		/// Deck id selected on the server. It is -1 until SetFormationDeckList runs, and
		/// SetFormationDeckListData uses it to pick the current deck only when it lies between 0
		/// and the number of decks minus one.
		/// </summary>
		private int	_selected_Deck_id				= -1;
		/// <summary>
		/// Raw server decks, kept between SetMyInfo and SetCreatureList. Deck slots name creature
		/// ids, so FormationDeck objects can only be built after the creature inventory is filled.
		/// </summary>
		private List<creatures.Response.Deck>		_srcDeckList	= new List<creatures.Response.Deck>();
		/// <summary>
		/// Built by SetFormationDeckListData and keyed by deck_id, so iteration runs in ascending
		/// deck id.
		/// </summary>
		private SortedDictionary<int, FormationDeck> _formationDeckList = new SortedDictionary<int, FormationDeck>();

		/// <summary>
		/// One dictionary per equipment kind, keyed by item id. GetInvenItemDataAsNo and
		/// InvenItemDataAsRemove search them in the order weapon, protection, accessory, rune.
		/// </summary>
		private Dictionary<int, ItemData> _invenItemWeapon = new Dictionary<int, ItemData>();				//key값 아이템 결정구슬 ID로 고유값
		private Dictionary<int, ItemData> _invenItemProtection = new Dictionary<int, ItemData>();			//key값 아이템 결정구슬 ID로 고유값
		private Dictionary<int, ItemData> _invenItemAccessory = new Dictionary<int, ItemData>();			//key값 아이템 결정구슬 ID로 고유값
		private Dictionary<int, ItemData> _invenItemRune = new Dictionary<int, ItemData>();					//key값 아이템 결정구슬 ID로 고유값
		/// <summary>
		/// Hold the same ItemData objects as the matching dictionary. AddItem re-sorts a list with
		/// SortItem after each insert; removals go through SortItemDataAsRemove.
		/// </summary>
		private List<ItemData> _itemWeaponSort = new List<ItemData>();
		private List<ItemData> _itemProtectionSort = new List<ItemData>();
		private List<ItemData> _itemAccessorySort = new List<ItemData>();
		private List<ItemData> _itemRuneSort = new List<ItemData>();
		/// <summary>
		/// Item sort settings loaded from UserSaveGameData in SetMyInfo and used by every SortItem
		/// built here.
		/// </summary>
		private ItemInvenSortType _lastItemSortType;
		private bool _lastItemSortOrder;
		/// <summary>
		/// Ids of items currently equipped on a creature; IsInvenOver leaves these out when it
		/// counts used item slots. It is rebuilt from creature equip fields in
		/// AddCreature(creatures.Creature) and updated by AddCreatureItem and
		/// InvenCreatureAsRemove.
		/// </summary>
		private List<int> _itemEquipList = new List<int>();

		/// <summary>
		/// Set to true at the end of SetMyInfo.
		/// </summary>
		private bool _isInitialize = false;
		#endregion

		#region ActionPointVariable
		/// <summary>
		/// Absolute time, in DFTime seconds, at which the next action point arrives.
		/// UpdateActionPoint subtracts the current time from it to get the countdown.
		/// </summary>
		private DFTime _endAPTime = new DFTime();						//최대치가 아닐때 다음 충전 시간
		#endregion

		#region BattlePointVariable
		/// <summary>
		/// Battle-point counterpart of _endAPTime, read by UpdateBattlePoint.
		/// </summary>
		private DFTime _endBPTime = new DFTime();						//최대치가 아닐때 다음 충전 시간
		#endregion

		#region ChargeApTime
		/// <summary>
		/// Seconds per regained action point. It is -1 until SetMyInfo or SetApChargeTime sets it,
		/// and AddReward multiplies it by the missing points to get the push delay.
		/// </summary>
		private int _chargeApTime = -1;
		#endregion

		#region ChargeBpTime
		/// <summary>
		/// Seconds per regained battle point; -1 until SetMyInfo or SetBpChargeTime sets it.
		/// </summary>
		private int _chargeBpTime = -1;
		#endregion

		#region Unlock Contents Variable
		private int _unlockPvpRank = 0;
		private int _unlockGuildRank = 0;
		private int _unlockAdventRank = 0;
		private int _unlockRuinsRank = 0;
		#endregion

		#region StoryRegionVariable
		/// <summary>
		/// Copied from the server in SetMyInfo. When true it raises the daily-reward and SNS-login
		/// direction flags there, and SetNewMarkInfo lights the advent new mark only while it is
		/// true.
		/// </summary>
		private bool _isTodayFirstLogin = false;
		private int _attendanceDataId = 0;
		/// <summary>
		/// Region ids from the server's region_reward list, stored without duplicates.
		/// IsNotRewardGetClearRegion tests membership and RemoveRewardClearRegion deletes an entry.
		/// </summary>
		private List<int> _clearRegionIDList = new List<int>();
		/// <summary>
		/// Region lists rebuilt by the Generate*Region methods and GenerateRegionByType; each call
		/// clears the list before refilling it.
		/// </summary>
		private List<RegionSimpleData> _normalRegionList = new List<RegionSimpleData>();
		private List<RegionSimpleData> _hardRegionList = new List<RegionSimpleData>();
		private List<RegionSimpleData> _hellRegionList = new List<RegionSimpleData>();
		private List<RegionSimpleData> _ruinsRegionList = new List<RegionSimpleData>();
		private List<RegionSimpleData> _adventRegionList = new List<RegionSimpleData>();   // 이주의 정벌
		/// <summary>
		/// Keyed by dungeon number. Each entry carries a DungeonState of Cleared, New or Lock set
		/// by GenerateNormalDungeonList; the hard and hell dictionaries below use the same layout.
		/// </summary>
		private Dictionary<int, DungeonSimpleData> _normalDungeonList = new Dictionary<int, DungeonSimpleData>();
		private Dictionary<int, DungeonSimpleData> _hardDungeonList = new Dictionary<int, DungeonSimpleData>();
		private Dictionary<int, DungeonSimpleData> _hellDungeonList = new Dictionary<int, DungeonSimpleData>();
		/// <summary>
		/// Filled by SetRuinDungeonClearProgress; SetClearRuinDungeonProgress moves the stored
		/// dungeon forward along the linked chain.
		/// </summary>
		private Dictionary<int, DungeonProgressInfo> _dicRuinClearProgressInfo = new Dictionary<int, DungeonProgressInfo>(); //key : regionIndex, value : DungeonProgressInfo(최근 도달한 던젼), 필드는 던전IDx 그래서 지역(region)ID로 검색
		private Dictionary<int, DungeonProgressInfo> _dicAdventProgressInfo	= new Dictionary<int, DungeonProgressInfo>(); // 이주의 정벌 key : regionIndex, value : DungeonProgressInfo(최근 도달한 던젼), 필드는 던전IDx 그래서 지역(region)ID로 검색
		/// <summary>
		/// Number of the first region that is not fully cleared, set by the Generate*Region methods
		/// and -1 until they run. SetNewMarkInfo compares one of these with a saved value to decide
		/// the story-region mark.
		/// </summary>
		private int _lastNormalRegionNo = -1;
		private int _lastHardRegionNo = -1;
		private int _lastHellRegionNo = -1;
		private int _lastDungeonNo = -1;
		#endregion

		#region MailVariable
		/// <summary>
		/// ReverseComparer wrapping the default long comparer makes iteration run from the largest
		/// key down.
		/// </summary>
		private SortedDictionary<long, MailData> _mailList = new SortedDictionary<long, MailData>(new ReverseComparer<long>(Comparer<long>.Default)); //key : mailId, value mailData, datetime 역순으로 정렬
		private int _mailCount = 0;
		#endregion

		#region BookVariable
		/// <summary>
		/// Book data of opened creatures and items; SetCreatureList, SetItemList, AddReward and
		/// AddCreature ask it whether an entry is opened before adding a book new mark.
		/// </summary>
		private CreatureBookData _creatureBookData = new CreatureBookData();
		private List<uint> _creatureBookList = new List<uint>();
		/// <summary>
		/// Built in SetMyInfo from the server's max-level list. The matching list field is replaced
		/// by the server's list object itself.
		/// </summary>
		private CreatureBookData _creatureMaxLevelData = new CreatureBookData();
		private List<uint> _creatureMaxLevelList = new List<uint>();
		private ItemBookData _itemBookData = new ItemBookData();
		private List<uint> _itemBookList = new List<uint>();
		private ItemBookData _itemMaxLevelData = new ItemBookData();
		private List<uint> _itemMaxLevelList = new List<uint>();
		#endregion

		#region New
		/// <summary>
		/// Ids added since the list was last cleared, used for new marks. SetCreatureList,
		/// SetItemList, AddReward and AddCreature append to these lists, and
		/// ClearNewCreatureItemList empties the item ones.
		/// </summary>
		private List<int> _newCreatureList = new List<int>();
		private List<int> _newWeaponList = new List<int>();
		private List<int> _newProtectionList = new List<int>();
		private List<int> _newAccesaryList = new List<int>();
		private List<int> _newRuneList = new List<int>();
		/// <summary>
		/// Book new-mark lists hold table data ids, not the per-instance ids held by the lists
		/// above.
		/// </summary>
		private List<int> _newBookCreatureList = new List<int>();
		private List<int> _newBookItemList = new List<int>();
		#endregion

		#region Guild
		/// <summary>
		/// -1 means no guild. SetApChargeTime and SetBpChargeTime read _guildData whenever this is
		/// above 0, and SetRaidList refuses to run while it is negative.
		/// </summary>
		private int _guildId = -1;
		private GuildData _guildData = null;
		/// <summary>
		/// Guild chat ordered from the largest chat id down; SetGuildData adds to it and clears it
		/// when the guild is gone.
		/// </summary>
		private SortedDictionary<long, ChatData> _guildChatList = new SortedDictionary<long, ChatData>(new ReverseComparer<long>(Comparer<long>.Default));
		private List<RaidData> _raidDataList = new List<RaidData>();
		#endregion

		#region ChatVariable
		private SortedDictionary<long, ChatData> _allChatList = new SortedDictionary<long, ChatData>(new ReverseComparer<long>(Comparer<long>.Default));
		#endregion
		
		#region Shop
		private bool _isShopFirstOpen = false;
		#endregion

		#region FailPup
		/// <summary>
		/// Starts true, unlike the other first-open flags, which start false.
		/// </summary>
		private bool _isFailFirstOpen = true;
		#endregion

		#region TrainingSkill
		private int _lastSelectCreatureNo = -1;
		private int _prevLastSelectCreatureNo = -1;
		private int _lastSelectItemNo = -1;
		
		private bool _isDoRecommend = false;
		private int _recommendedCount = 0;
		#endregion

		#region Repetition Battle
		bool _isRepetitionBattle = false;
		int _repetitionCount = 0;
		#endregion
		
		#region NewDungeon
		/// <summary>
		/// Dungeon numbers that come before the last opened one on the linked chain, filled by the
		/// Generate*DungeonList methods. The IsClear*Region and IsClear*Dungeon checks read only
		/// these lists.
		/// </summary>
		private List<int> _clearNormalDungeonList = new List<int>();
		private List<int> _clearHardDungeonList = new List<int>();
		private List<int> _clearHellDungeonList = new List<int>();
		/// <summary>
		/// Copied from the hasNewDungeon argument of the matching Generate*DungeonList. The region
		/// builders read it to give the first uncleared region the New state.
		/// </summary>
		private bool _hasNewNormalDungeon = false;
		private bool _hasNewHardDungeon = false;
		private bool _hasNewHellDungeon = false;
		#endregion
		
		#region RaidData
		/// <summary>
		/// Raid id from SetNewMarkInfo; a value above 0 turns the raid-open new mark on.
		/// </summary>
		private int _raidOpenId = -1;
		#endregion

		#region Advent Point
		/// <summary>
		/// Increased by AD rewards in AddReward and overwritten from the server in SetMyInfo.
		/// </summary>
		private int _adventPoint = 0;
		#endregion
		
		#region RubyKingVariable
		private List<creatures.Response.RubyKingRewardInfo> _rubyKingRewardDataList = new List<creatures.Response.RubyKingRewardInfo>();
		private long _rubyKingEvent_StartTime = 0;
		private long _rubyKingEvent_EndTime = 0;
		#endregion

		#region Tower
		/// <summary>
		/// Tower fields use -1 as "not yet received" and are written only through their properties.
		/// </summary>
		private int _progressTowerNo = -1;
		private int _towerEnterCount = 0;
		private int _sweepTowerCount = 0;
		private int _towerEnterBuyCount = 0;
		private long _towerResetTime = -1;
		private int _towerRewardIndex = -1;
		// 수동으로 진행한 대기리스트
		private List<creatures.Response.ChallengeTowerInfo> _enterTowerInfoList = new List<creatures.Response.ChallengeTowerInfo>();
		#endregion

		#region Arena
		/// <summary>
		/// Arena fields are filled by SetChallengeArenaData; the -1 starting values mean no arena
		/// data has arrived yet.
		/// </summary>
		private int _arenaWaveCount = 0;
		private int _arenaKillCount = -1;
		private int _arenaMaxScore = -1;
		private int _arenaMyRanking = -1;
		private int _arenaEnterCount = -1;
		private int _arenaDayOfWeek = -1;
		private int _arenaRegionTableIndex = -1;
		/// <summary>
		/// Derived in SetChallengeArenaData as the first dungeon of the arena region the server
		/// chose.
		/// </summary>
		private int _arenaDungeonNo = -1;
		private List<int> _arenaDeckInfoList = new List<int>();
		private FormationDeck _customFormationDeck = new FormationDeck();
		private List<int> _arenaRewardIndexList = new List<int>();
		private long _arenaRemainTime = 0;
		/// <summary>
		/// Starts as Open until SetChallengeArenaData copies the server state.
		/// </summary>
		private creatures.Response.ChallengeArena.State _arenaState = creatures.Response.ChallengeArena.State.Open;
		private List<ArenaRankingData> _arenaRankingList = new List<ArenaRankingData>();
		#endregion

		#region Movie
		private List<string> _moveNoticeList = new List<string>();
		private bool _isMoveNotice = false;
		#endregion

		#region Sweep Item
		/// <summary>
		/// AddReward caps this at the TableInitData maximum when tickets are granted.
		/// </summary>
		private int _sweep_ticket = 0;											// 소탕권 보유 수
		#endregion

		#region Friend Point
		private int _friend_count = 0;																// 친구들이 보낸 우정포인트 보유 수			
		#endregion

		#region FirstPurchase
		private List<int> _first_purchase_index = new List<int>();												//	구매한 보석상점
		private bool _isFirst_gacha = false;
		private bool _isFirst_itemGacha = false;
		#endregion
		
		#region FriendListVariable
		private bool _isGetFriendList = false;
		private List<FriendSimpleData> _friendList = new List<FriendSimpleData>();
		#endregion
		
		#region AccumulatePurchase
		private bool _isPurchasedSubstancePackage = false;
		private int _substacnePackageEventId = -1;
		#endregion
		
		#region RuckyRuby
		private int _purchase_bonus_percent = 0;
		private long _purchase_bonus_end_date = 0;
		/// <summary>
		/// Starts at the local time when this object is created.
		/// </summary>
		private System.DateTime _purchase_bonus_end_data_time = DateTime.Now;
		#endregion

		#region Settingviable
		private bool _isPassTutorial = false;
		#endregion

		#region StarReward
		List<creatures.Response.Achievement> _starRewardInfoList = new List<creatures.Response.Achievement>();
		//key : dungeon_ids, value : star_count         해당던젼 텍스틑 별3개 dungeon_ids : 라스트 보스 던전 아이디
		Dictionary<int, int> _starCountList = new Dictionary<int, int>();
		#endregion

		#region ContentsOpenData
		private ContentsOnOff	_contentsOnOff = new ContentsOnOff();
		#endregion
		
		#region AD&IOSPopupValue
		private string _closePopupWebURL = string.Empty;
		private string _closePopupMoreGameURL = string.Empty;
		#endregion
		
		#region HardData
		/// <summary>
		/// Copied raw from the server's hard progress index, before GenerateHardDungeonList may put
		/// the start dungeon in place of 0.
		/// </summary>
		private int _hardProgressIndex = -1;
		#endregion

		#region FreeGambleTime
		/// <summary>
		/// Remaining seconds until free draws, cast from long in SetNewMarkInfo; -1 until then.
		/// </summary>
		private int _freeGemGachaTime = -1;
		private int _freeGemItemGachaTime = -1;
		private int _freeCpGachaTime = -1;
		#endregion

		#region HardshopData
		private bool _isHardShop = false;
		#endregion
		
		#region GuildData
		private List<GuildRankingData> _guildRankingList = new List<GuildRankingData>();
		private List<GuildActivityLogData> _guildActivityLogList = new List<GuildActivityLogData>();
		private List<GuildActivityLogData> _guildRaidLogList = new List<GuildActivityLogData>();
		private List<GuildActivityLogData> _guildExpLogList = new List<GuildActivityLogData>();
		private List<GuildActivityLogData> _guildGoldLogList = new List<GuildActivityLogData>();
        #endregion

		#region RankUpPackage
		List<creatures.Response.AchievePackage> _rankupPackageDataList = new List<creatures.Response.AchievePackage>();
		#endregion

		#region AdventurePackage
		List<creatures.Response.AchievePackage> _adventurePackageDataList = new List<creatures.Response.AchievePackage>();
        #endregion

		#region LuckyRubyHistory
		private long _luckyRubyChatID = 0;
		private List<creatures.Response.ChatMessage> _luckyRubyLogList = new List<creatures.Response.ChatMessage>();
		#endregion

		#region PlayTimeCompensation
		private int		_playTime = 0;
		/// <summary>
		/// Restarted in SetNewMarkInfo right after playTime is copied, so the elapsed time is
		/// measured from the moment the server's value arrived.
		/// </summary>
		private Stopwatch _getNowPlayTime = new Stopwatch();
		private List<int> _playTimeGetRewards = new List<int>();
		#endregion

		#region AppsflyerAdsCheck
		private double _createTimeStamp = 0.0;
		#endregion

		#region MainUI
		/// <summary>
		/// Rebuilt in SetNewMarkInfo by casting each server int to MainUiIconType.
		/// </summary>
		private List<MainUiIconType> _mainUIIconTypeList = new List<MainUiIconType>();
		private bool _isNaverCafeButtonEnable = false;
		private bool _isLeftGroupOpen = true;

		private bool _isWorldMapButtonLock = false;
		#endregion

		#region Welcome Reward List
		private int _welcome_reward_days = -1;
		private List<bool> _welcome_reward_receiveFlagList = new List<bool>();
		private bool _isReceivedAllRewards = false;
		#endregion

		#region AchievementPopup
		private List<int> _rankUpTableIndexList = new List<int>();
		private List<int> _adventureTableIndexList = new List<int>();
		#endregion

		#region UpgradePlusBonus
		private List<creatures.Response.UpgradePlusBonusEvent> _upgradePlusBonusEventList = new List<creatures.Response.UpgradePlusBonusEvent>();
		#endregion

		#region GuideMission
		/// <summary>
		/// Quest states are read by UpdateGuidMissionNewMark, where values 1 and 3 light the
		/// matching mark.
		/// </summary>
		private int _mainQuestState				= 0 ;			// 메인 퀘스트 상태
		private int _subQuestState				= 0 ;			// 서브 퀘스트 상태
		private int _contentsQuestState			= 0 ;			// 컨텐츠 퀘스트 상태
		private creatures.Response.Achievement	_mainQuestProgress		= new creatures.Response.Achievement();   // 메인 퀘스트 진행 사항
		private creatures.Response.Achievement	_subQuestProgress		= new creatures.Response.Achievement();		// 서브 퀘스트 진행 사항
		private creatures.Response.Achievement	_contentsQuestProgress	= new creatures.Response.Achievement();	// 컨텐츠 퀘스트 진행 사항

		#endregion
		
		# region Retention
		private List<bool> _isDailyRetentionRewards = new List<bool>();
		private List<bool> _isReceivedDailyRetentionRewards = new List<bool>();
		#endregion
		
		#region FreeWorldBoss
		private bool _isFreeSeason			= false;		// 해당 시즌 처음 매칭 보상을 받음
		/// <summary>
		/// Season times are copied from the server in SetMyInfo and SetNewSeasonData.
		/// </summary>
		private long _seasonStartTime		= 0;			// 해당 시즌 시작 시간
		private long _seasonRemainTime		= 0;			// 해당 시즌의 남은 시간 (sec단위)
		/// <summary>
		/// Reset to 0 by InitUserData and SetMyInfo; callers write it through leaguePastTicks.
		/// </summary>
		private long _leaguePastTicks		= 0;			// 리그 경과 시간 Ticks
		#endregion
		
		/// <summary>
		/// 기본 생성자
		/// </summary>
		public StorageUser()
		{
		}
		
		#region Properties
		// UserData
		public UserData userData
		{
			// Returns the live UserData object, so writes through it change this player's state
			// directly.
			get { return _userData; }
		}
		
		public int userId
		{
			get { return _userData._userId; }
			set { _userData._userId = value; }
		}
		
		public string nickName
		{
			get
			{
				return _userData._nickName;
			}
			set
			{ _userData._nickName = value; }
		}
		
		public int rank
		{
			get
			{
				return _userData._rank;
			}
			set { _userData._rank = value; }
		}
		
		public int prevRank
		{
			get
			{
				return _userData._prevRank;
			}
			set
			{
				_userData._prevRank = value;
			}
		}
		
		public int leagueTableNo
		{
			get {
				// When the stored league number is -1, the start league from TableInitData row 1
				// is returned, so callers get a table value in place of -1.
				return (_userData._leagueTableNo == -1) ? TableInitData.GetStartLeagueInfo(1) : _userData._leagueTableNo;
			}
			
		}
		
		public int successiveVictoryCount
		{
			get { return _userData._successiveVictoryCount; }
		}

		// rank에 따른 승점
		public int ladderPoint
		{
			get { return _userData._ladderPoint; }
			set { _userData._ladderPoint = value; }
		}

		// 승리 횟수
		public int win
		{
			get { return _userData._win; }
		}

		// 패배 횟수
		public int lose
		{
			get { return _userData._lose; }
		}
		
		public long exp
		{
			get { return _exp; }
			set { _exp = value; }
		}
		
		public int remainMonthlyItemDays
		{
			get { return _remainDaysOfLimitedItem; }
			set { _remainDaysOfLimitedItem = value; }
		}
		
		// Inventory
		public List<CreatureData> creatureSort
		{
			// Returns the live display list; sorting or editing it changes the order this class
			// keeps.
			get { return _creatureSort; }
		}
		
		public InvenSortType lastSortType
		{
			get { return _lastSortType; }
			set { _lastSortType = value; }
		}
		
		public bool lastSortOrder
		{
			get { return _lastSortOrder; }
			set { _lastSortOrder = value; }
		}
		
		public List<ItemData> itemWeaponSort
		{
			get { return _itemWeaponSort; }
		}
		
		public List<ItemData> itemProtectionSort
		{
			get { return _itemProtectionSort; }
		}
		
		public List<ItemData> itemAccessorySort
		{
			get { return _itemAccessorySort; }
		}
		
		public List<ItemData> itemRuneSort
		{
			get { return _itemRuneSort; }
		}
		
		public ItemInvenSortType lastItemSortType
		{
			get { return _lastItemSortType; }
			set { _lastItemSortType = value; }
		}
		
		public bool lastItemSortOrder
		{
			get { return _lastItemSortOrder; }
			set { _lastItemSortOrder = value; }
		}
		
		/// <summary>
		/// The setter swaps the list object. Later equip bookkeeping in this class writes to the
		/// field, so the new list is the one updated afterwards.
		/// </summary>
		public List<int> itemEquipList
		{
			get { return _itemEquipList; }
			set { _itemEquipList = value; }
		}

		// ActionPoint
		public int chargeApTime
		{
			// -1 until SetMyInfo or SetApChargeTime runs.
			get { return _chargeApTime; }
		}

		// BattlePoint
		public int chargeBpTime
		{
			get { return _chargeBpTime; }
		}
		
		public bool isTodayFirstLogin
		{
			get { return _isTodayFirstLogin; }
			set { _isTodayFirstLogin = value; }
		}
		
		public int attendanceDataId
		{
			get { return _attendanceDataId; }
		}
		
		// Story
		public List<RegionSimpleData> normalRegionList
		{
			get { return _normalRegionList; }
		}
		
		public List<RegionSimpleData> hardRegionList
		{
			get { return _hardRegionList; }
		}
		
		public List<RegionSimpleData> hellRegionList
		{
			get { return _hellRegionList; }
		}
		
		public List<RegionSimpleData> ruinsRegionList
		{
			get { return _ruinsRegionList; }
		}
		
		public List<RegionSimpleData> adventRegionList
		{
			get { return _adventRegionList; }
		}
		
		public Dictionary<int, DungeonSimpleData> normalDungeonList
		{
			get { return _normalDungeonList; }
		}
		
		public Dictionary<int, DungeonSimpleData> hardDungeonList
		{
			get { return _hardDungeonList; }
		}
		
		public Dictionary<int, DungeonSimpleData> hellDungeonList
		{
			get { return _hellDungeonList; }
		}
		
		public Dictionary<int, DungeonProgressInfo> dicAdventProgressInfo
		{
			get { return _dicAdventProgressInfo; }
		}
		
		/// <summary>
		/// Stays -1 until GenerateNormalRegion or GenerateRegionByType(Normal) finds an uncleared
		/// region.
		/// </summary>
		public int lastNormalRegionNo
		{
			get { return _lastNormalRegionNo; }
		}
		
		public int lastHardRegionNo
		{
			get { return _lastHardRegionNo; }
		}
		
		public int lastHellRegionNo
		{
			get { return _lastHellRegionNo; }
		}
		
		public int lastDungeonNo
		{
			get { return _lastDungeonNo; }
			set { _lastDungeonNo = value; }
		}
		
		public List<int> newCreatureList
		{
			get { return _newCreatureList; }
			// Setters on the new-mark lists replace the list object that AddCreature, AddItem and
			// the Set*List methods append to.
			set { _newCreatureList = value; }
		}
		
		public List<int> newWeaponList
		{
			get { return _newWeaponList; }
			set { _newWeaponList = value; }
		}
		
		public List<int> newProtectionList
		{
			get { return _newProtectionList; }
			set { _newProtectionList = value; }
		}
		
		public List<int> newAccesaryList
		{
			get { return _newAccesaryList; }
			set { _newAccesaryList = value; }
		}
		
		public List<int> newRuneList
		{
			get { return _newRuneList; }
			set { _newRuneList = value; }
		}
		
		public List<int> newBookCreatureList
		{
			get { return _newBookCreatureList; }
			set { _newBookCreatureList = value; }
		}
		
		public List<int> newBookItemList
		{
			get { return _newBookItemList; }
			set { _newBookItemList = value; }
		}

		// GuildChat
		public SortedDictionary<long, ChatData> guildChatList
		{
			get { return _guildChatList; }
			set { _guildChatList = value; }
		}
		
		// Chat
		public SortedDictionary<long, ChatData> allChatList
		{
			get { return _allChatList; }
			set { _allChatList = value; }
		}
		
		public bool isShopFirstOpen
		{
			get { return _isShopFirstOpen; }
			set { _isShopFirstOpen = value; }
		}
		
		public bool isFailFirstOpen
		{
			get { return _isFailFirstOpen; }
			set { _isFailFirstOpen = value; }
		}
		
		public int lastSelectCreatureNo
		{
			get { return _lastSelectCreatureNo; }
			set { _lastSelectCreatureNo = value; }
		}
		
		public int prevLastSelectCreatureNo
		{
			get { return _prevLastSelectCreatureNo; }
			set { _prevLastSelectCreatureNo = value; }
		}
		
		public int lastSelectItemNo
		{
			get { return _lastSelectItemNo; }
			set { _lastSelectItemNo = value; }
		}
		
		public bool isDoRecommend
		{
			get { return _isDoRecommend; }
			set { _isDoRecommend = value; }
		}
		
		public int recommendedCount
		{
			get { return _recommendedCount; }
			set { _recommendedCount = value; }
		}
		
		public bool IsRepetitionBattle
		{
			get { return _isRepetitionBattle; }
			set { _isRepetitionBattle = value; }
		}
		
		public int repetitionCount
		{
			get { return _repetitionCount; }
			set { _repetitionCount = value; }
		}
		
		// Inventory Size
		public int creatureSlotCount { get { return _creatureSlotCount; } }
		public int itemWeaponSlotCount { get { return _itemWeaponSlotCount; } }
		public int itemProtectionSlotCount { get { return _itemProtectionSlotCount; } }
		public int itemAccessorySlotCount { get { return _itemAccessorySlotCount; } }
		public int itemRuneSlotCount { get { return _itemRuneSlotCount; } }
		/// <summary>
		/// Adds to the slot count with no cap; a negative count lowers it.
		/// </summary>
		public void AddCreatureSlot(int count)
		{
			_creatureSlotCount += count;
		}
		public void AddItemWeaponSlot(int count)
		{
			_itemWeaponSlotCount += count;
		}
		public void AddItemProtectionSlot(int count)
		{
			_itemProtectionSlotCount += count;
		}
		public void AddItemAccessorySlot(int count)
		{
			_itemAccessorySlotCount += count;
		}
		public void AddItemRuneSlot(int count)
		{
			_itemRuneSlotCount += count;
		}
		
		// BasicInformation
		public int actionPoint
		{
			get { return _actionPoint; }
			set { _actionPoint = value; }
		}
		
		public int battlePoint
		{
			get { return _battlePoint; }
			set { _battlePoint = value; }
		}

		public int creaturePoint
		{
			get { return _creaturePoint; }
			set { _creaturePoint = value; }
		}

		public int guildPoint
		{
			get { return _guildPoint; }
			set { _guildPoint = value; }
		}

		public int guildRaidPoint
		{
			get { return _guildRaidPoint; }
			set { _guildRaidPoint = value; }
		}

		public int freeCpGambleCount
		{
			get { return _freeCpGambleCount; }
			set { _freeCpGambleCount = value; }
		}

		public int freeChatCount
		{
			get { return _freeChatCount; }
			set { _freeChatCount = value; }
		}
		
		public int receivedLoginRewardCount
		{
			get { return _receivedLoginRewardCount; }
			set { _receivedLoginRewardCount = value; }
		}
		
		public int remainRewardGem
		{
			get { return _remainRewardGem; }
			set { _remainRewardGem = value; }
		}
		
		public int startItemDays
		{
			get { return _startItemDays; }
			set { _startItemDays = value; }
		}

		public creatures.Response.Reward startItemReward
		{
			get { return _startItemReward; }
			set { _startItemReward = value; }
		}

		public int comebackItemDays
		{
			get { return _comebackItemDays; }
			set { _comebackItemDays = value; }
		}

		public creatures.Response.Reward comebackItemRward
		{
			get { return _comebackItemReward; }
			set { _comebackItemReward = value; }
		}

		public int pvpMapNo
		{
			get { return _pvpMapNo; }
			set { _pvpMapNo = value; }
		}

		public int maxDeckCost
		{
			// Sum of the rank's maximum cost and the VIP cost increase cast to int, which drops
			// any fraction: a rank cost of 30 with an increase of 2.5 gives 32.
			get { return TableUserRank.GetMaxCost(rank) + (int)TableVipBenefit.GetVipCostIncrease(_vipLevel); }
		}
		
		public int achievementCount
		{
			get { return _achievementRewardCount; }
			set { _achievementRewardCount = value; }
		}

		// Creature Recommend Id
		public int requestedCreatureId
		{
			get { return _requestedCreatureId; }
			set { _requestedCreatureId = value; }
		}
		
		// Creature Recommend Id
		public DateTime requestUpgradeCoolTime
		{
			get { return _requestUpgradeCoolTime; }
			set { _requestUpgradeCoolTime = value; }
		}
		
		public int requestedItemId
		{
			get { return _requestedItemId; }
			set { _requestedItemId = value; }
		}

		public long gold
		{
			get { return _gold; }
			set { _gold = value; }
		}

		public int gem
		{
			get { return _gem; }
			set { _gem = value; }
		}

		public int token
		{
			get { return _token; }
			set { _token = value; }
		}

		public int crystal
		{
			get { return _crystal; }
			set { _crystal = value; }
		}
		
		public int vipLevel
		{
			get { return _vipLevel; }
			set { _vipLevel = value; }
		}
		
		public int vipPoint
		{
			get { return _vipPoint; }
			set { _vipPoint = value; }
		}
		
		public bool isVipLevelUp
		{
			get { return _isVipLevelUp; }
			set { _isVipLevelUp = value; }
		}
		
		public int unlockPvpRank
		{
			get { return _unlockPvpRank; }
			set { _unlockPvpRank = value; }
		}
		
		public int unlockGuildRank
		{
			get { return _unlockGuildRank; }
			set { _unlockGuildRank = value; }
		}
		
		public int unlockAdventRank
		{
			get { return _unlockAdventRank; }
			set { _unlockAdventRank = value; }
		}
		
		public int unlockRuinsRank
		{
			get { return _unlockRuinsRank; }
			set { _unlockRuinsRank = value; }
		}
		
		public Dictionary<int, CreatureData> invenCreatures
		{
			get { return _invenCreatures; }
		}
		
		public List<creatures.Response.Deck> srcDeckList
		{
			get { return _srcDeckList; }
		}
		
		public SortedDictionary<int, FormationDeck> formationDeckList
		{
			get { return _formationDeckList; }
		}
		
		public Dictionary<int, ItemData> invenItemWeapon
		{
			get { return _invenItemWeapon; }
		}
		
		public Dictionary<int, ItemData> invenItemProtection
		{
			get { return _invenItemProtection; }
		}
		
		public Dictionary<int, ItemData> invenItemAccessory
		{
			get { return _invenItemAccessory; }
		}
		
		public Dictionary<int, ItemData> invenItemRune
		{
			get { return _invenItemRune; }
		}
		
		public SortedDictionary<long, MailData> mailList
		{
			get { return _mailList; }
			set { _mailList = value; }
		}
		
		public int mailCount
		{
			get { return _mailCount; }
			set { _mailCount = value; }
		}
		
		public CreatureBookData creatureBookData
		{
			get { return _creatureBookData; }
			set { _creatureBookData = value; }
		}
		
		public List<uint> creatureBookList
		{
			get { return _creatureBookList; }
			set { _creatureBookList = value; }
		}
		
		public CreatureBookData creatureMaxLevelData
		{
			get { return _creatureMaxLevelData; }
		}
		
		public List<uint> creatureMaxLevelList
		{
			get { return _creatureMaxLevelList; }
		}
		
		public ItemBookData itemBookData
		{
			get { return _itemBookData; }
			set { _itemBookData = value; }
		}
		
		public List<uint> itemBookList
		{
			get { return _itemBookList; }
			set { _itemBookList = value; }
		}
		
		public ItemBookData itemMaxLevelData
		{
			get { return _itemMaxLevelData; }
		}
		
		public List<uint> itemMaxLevelList
		{
			get { return _itemMaxLevelList; }
		}
		
		// Dungeon
		public bool hasNewNormalDungeon
		{
			get { return _hasNewNormalDungeon; }
			set { _hasNewNormalDungeon = value; }
		}
		
		public bool hasNewHardDungeon
		{
			get { return _hasNewHardDungeon; }
			set { _hasNewHardDungeon = value; }
		}
		
		public bool hasNewHellDungeon
		{
			get { return _hasNewHellDungeon; }
			set { _hasNewHellDungeon = value; }
		}
		
		public int raidOpenId
		{
			get { return _raidOpenId; }
			set { _raidOpenId = value; }
		}
		
		public int adventPoint
		{
			get { return _adventPoint; }
			set { _adventPoint = value; }
		}
		
		public List<creatures.Response.RubyKingRewardInfo> rubyKingRewardDataList
		{
			get { return _rubyKingRewardDataList; }
		}
		
		public long rubyKingEvent_StartTime
		{
			get { return _rubyKingEvent_StartTime; }
			set { _rubyKingEvent_StartTime = value; }
		}
		
		public long rubyKingEvent_EndTime
		{
			get { return _rubyKingEvent_EndTime; }
			set { _rubyKingEvent_EndTime = value; }
		}
		
		public int progressTowerNo
		{
			get { return _progressTowerNo; }
			set { _progressTowerNo = value; }
		}
		
		public int towerEnterCount
		{
			get { return _towerEnterCount; }
			set { _towerEnterCount = value; }
		}
		
		public int sweepTowerCount
		{
			get { return _sweepTowerCount; }
			set { _sweepTowerCount = value; }
		}
		
		public int towerEnterBuyCount
		{
			get { return _towerEnterBuyCount; }
			set { _towerEnterBuyCount = value; }
		}
		
		public long towerResetTime
		{
			get { return _towerResetTime; }
			set { _towerResetTime = value; }
		}
		
		public int towerRewardIndex
		{
			get { return _towerRewardIndex; }
			set { _towerRewardIndex = value; }
		}
		
		public List<creatures.Response.ChallengeTowerInfo> enterTowerInfoList
		{
			get { return _enterTowerInfoList; }
		}
		
		public int arenaWaveCount
		{
			get { return _arenaWaveCount; }
			set { _arenaWaveCount = value; }
		}
		
		public int arenaKillCount
		{
			get { return _arenaKillCount; }
			set { _arenaKillCount = value; }
		}
		
		public int arenaMaxScore
		{
			get { return _arenaMaxScore; }
			set { _arenaMaxScore = value; }
		}
		
		public int arenaMyRanking
		{
			get { return _arenaMyRanking; }
			set { _arenaMyRanking = value; }
		}
		
		public int arenaEntercount
		{
			get { return _arenaEnterCount; }
			set { _arenaEnterCount = value; }
		}
		
		public int arenaDayOfWeek
		{
			get { return _arenaDayOfWeek; }
			set { _arenaDayOfWeek = value; }
		}
		
		public int arenaRegionTableIndex
		{
			get { return _arenaRegionTableIndex; }
			set { _arenaRegionTableIndex = value; }
		}
		
		public int arenaDungeonNo
		{
			get { return _arenaDungeonNo; }
			set { _arenaDungeonNo = value; }
		}
		
		public List<int> arenaDeckInfoList
		{
			get { return _arenaDeckInfoList; }
			set { _arenaDeckInfoList = value; }
		}
		
		public FormationDeck customFormationDeck
		{
			get { return _customFormationDeck; }
			set { _customFormationDeck = value; }
		}
		
		public List<int> arenaRewardIndexList
		{
			get { return _arenaRewardIndexList; }
		}
		
		public long arenaRemainTime
		{
			get { return _arenaRemainTime; }
			set { _arenaRemainTime = value; }
		}
		
		public creatures.Response.ChallengeArena.State arenaState
		{
			get { return _arenaState; }
		}
		
		public List<ArenaRankingData> arenaRankingList
		{
			get { return _arenaRankingList; }
		}
		
		public List<string> moveNoticeList
		{
			get { return _moveNoticeList; }
		}
		
		public bool isMoveNotice
		{
			get { return _isMoveNotice; }
			set { _isMoveNotice = value; }
		}
		
		public int sweep_ticket
		{
			get { return _sweep_ticket; }
			set { _sweep_ticket = value; }
		}
		
		public int friend_count
		{
			get { return _friend_count; }
			set { _friend_count = value; }
		}
		
		public List<int> first_purchase_index
		{
			get { return _first_purchase_index; }
			set { _first_purchase_index = value; }
		}
		
		public bool isFirst_gacha
		{
			get { return _isFirst_gacha; }
			set { _isFirst_gacha = value; }
		}
		
		public bool isFirst_itemGacha
		{
			get { return _isFirst_itemGacha; }
			set { _isFirst_itemGacha = value; }
		}
		
		public bool isPurchasedSubstancePackage
		{
			get { return _isPurchasedSubstancePackage; }
			set { _isPurchasedSubstancePackage = value; }
		}
		
		public int substacnePackageEventId
		{
			get { return _substacnePackageEventId; }
			set { _substacnePackageEventId = value; }
		}
		
		public int purchase_bonus_percent
		{
			get { return _purchase_bonus_percent; }
			set { _purchase_bonus_percent = value; }
		}
		
		public long purchase_bonus_end_date
		{
			get { return _purchase_bonus_end_date; }
			set { _purchase_bonus_end_date = value; }
		}
		
		public DateTime purchase_bonus_end_data_time
		{
			get { return _purchase_bonus_end_data_time; }
			set { _purchase_bonus_end_data_time = value; }
		}
		
		public bool isPassTutorial
		{
			get { return _isPassTutorial; }
			set { _isPassTutorial = value; }
		}
		
		public List<creatures.Response.Achievement> starRewardInfoList
		{
			get { return _starRewardInfoList; }
		}
		
		public Dictionary<int, int> starCountList
		{
			get { return _starCountList; }
		}
		
		public ContentsOnOff contentsOnOff
		{
			get { return _contentsOnOff; }
		}
		
		public string closePopupWebURL
		{
			get { return _closePopupWebURL; }
			set
			{
				_closePopupWebURL = value;
			}
		}
		public string closePopupMoreGameURL
		{
			get { return _closePopupMoreGameURL; }
			set
			{
				_closePopupMoreGameURL = value;
			}
		}
		
		public int hardProgressIndex
		{
			get { return _hardProgressIndex; }
			set { _hardProgressIndex = value; }
		}
		
		public int freeGemGachaTime
		{
			get { return _freeGemGachaTime; }
			set { _freeGemGachaTime = value; }
		}
		
		public int freeGemItemGachaTime
		{
			get { return _freeGemItemGachaTime; }
			set { _freeGemItemGachaTime = value; }
		}
		
		public int freeCpGachaTime
		{
			get { return _freeCpGachaTime; }
			set { _freeCpGachaTime = value; }
		}
		
		public bool isHardShop
		{
			get { return _isHardShop; }
			set { _isHardShop = value; }
		}
		
		public List<GuildRankingData> guildRankingList
       {
			get { return _guildRankingList; }
		}
       
		public List<GuildActivityLogData> guildActivityLogList
		{
			get { return _guildActivityLogList; }
		}
		
		public List<GuildActivityLogData> guildRaidLogList
		{
			get { return _guildRaidLogList; }
		}
		
		public List<GuildActivityLogData> guildExpLogList
		{
			get { return _guildExpLogList; }
		}
		
		public List<GuildActivityLogData> guildGoldLogList
		{
			get { return _guildGoldLogList; }
		}
		
		public List<creatures.Response.AchievePackage> rankupPackageDataList
		{
			get { return _rankupPackageDataList; }
		}
		
		public List<creatures.Response.AchievePackage> adventurePackageDataList
		{
			get { return _adventurePackageDataList; }
		}
		
		public long luckyRubyChatID
		{
			get { return _luckyRubyChatID; }
			set { _luckyRubyChatID = value; }
		}
		
		public List<creatures.Response.ChatMessage> luckyRubyLogList
		{
			get { return _luckyRubyLogList; }
		}
		
		public int playTime
		{
			get { return _playTime; }
			set { _playTime = value; }
		}
		
		public Stopwatch getNowPlayTime
		{
			get { return _getNowPlayTime; }
			set { _getNowPlayTime = value; }
		}
		
		public List<int> playTimeGetRewards
		{
			get { return _playTimeGetRewards; }
		}
		
		public double createTimeStamp
		{
			get { return _createTimeStamp; }
			set { _createTimeStamp = value; }
		}
		
		public List<MainUiIconType> mainUIIconTypeList
		{
			get { return _mainUIIconTypeList; }
		}
		
		public bool isNaverCafeButtonEnable
		{
			get { return _isNaverCafeButtonEnable; }
			set { _isNaverCafeButtonEnable = value; }
		}

		public bool isLeftGroupOpen
		{
			get { return _isLeftGroupOpen; }
			set { _isLeftGroupOpen = value; }
		}

		public bool isWorldMapButtonLock
		{
			get { return _isWorldMapButtonLock; }
			set { _isWorldMapButtonLock = value; }
		}
		
		public int welcome_reward_days
		{
			get { return _welcome_reward_days; }
			set { _welcome_reward_days = value; }
		}
		
		public List<bool> welcome_reward_receiveFlagList
		{
			get { return _welcome_reward_receiveFlagList; }
		}
		
		public bool isReceivedAllRewards
		{
			get { return _isReceivedAllRewards; }
			set { _isReceivedAllRewards = value; }
		}
		
		public List<int> rankUpTableIndexList
		{
			get { return _rankUpTableIndexList; }
		}
		
		public List<int> adventureTableIndexList
		{
			get { return _adventureTableIndexList; }
		}
		
		public List<creatures.Response.UpgradePlusBonusEvent> upgradePlusBonusEventList
		{
			get { return _upgradePlusBonusEventList; }
		}
		
		public int mainQuestState
		{
			get { return _mainQuestState; }
			set { _mainQuestState = value; }
		}

		public int subQuestState
		{
			get { return _subQuestState; }
			set { _subQuestState = value; }
		}

		public int contentsQuestState
		{
			get { return _contentsQuestState; }
			set { _contentsQuestState = value; }
		}

		public creatures.Response.Achievement mainQuestProgress
		{
			get { return _mainQuestProgress; }
			set { _mainQuestProgress = value; }
		}

		public creatures.Response.Achievement subQuestProgress
		{
			get { return _subQuestProgress; }
			set { _subQuestProgress = value; }
		}

		public creatures.Response.Achievement contentsQuestProgress
		{
			get { return _contentsQuestProgress; }
			set { _contentsQuestProgress = value; }
		}
		
		public List<bool> isDailyRetentionRewards
		{
			get { return _isDailyRetentionRewards; }
			set { _isDailyRetentionRewards = value; }
		}
		
		public List<bool> isReceivedDailyRetentionRewards
		{
			get { return _isReceivedDailyRetentionRewards; }
			set { _isReceivedDailyRetentionRewards = value; }
		}

        #endregion

        #region Methods
        
		/// <summary>
		/// UserData 초기화
		/// </summary>
		/// <param name="nickName">닉네입</param>
        /// <returns>true: 성공, false: 실패</returns>
		public bool InitUserData(string nickName)
		{
			// The nickname is written into UserData first, then the parameterless reset runs and
			// its result is returned.
			_userData._nickName = nickName;
			return InitUserData();
		}
		
		/// <summary>
		/// UserData 초기화
        /// </summary>
        /// <returns>true: 성공, false: 실패</returns>
		public bool InitUserData()
		{
			// set members with data of TableInitData
			ChangeRank(rank);
			// The ChangeRank call just above feeds the current rank back in. The previous rank
			// therefore becomes the current one and, for a rank above 0, action and battle points
			// are refilled to the rank maximum before UserData itself is reset.
			_userData.InitUserData();
			_exp = 0;
			// Starting currencies come from TableInitData row _initializeTableIndex.
			_gold = TableInitData.GetGold(_initializeTableIndex);
			_gem = TableInitData.GetGem(_initializeTableIndex);
			_creaturePoint = TableInitData.GetCp(_initializeTableIndex);
			_vipLevel = 1;		// 기획에서는 1 렙을 고정 값으로 사용하기로 함
			// 빅터 레벨 1에 대한 테이블에 준비되어있던 값.
			_vipPoint = 100;
			_defaultDeckCount = TableInitData.GetDeckSize(_initializeTableIndex);
			// All five slot counts start from the same inventory size value.
			_creatureSlotCount = TableInitData.GetInventorySize(_initializeTableIndex);
			_itemWeaponSlotCount = TableInitData.GetInventorySize(_initializeTableIndex);
			_itemProtectionSlotCount = TableInitData.GetInventorySize(_initializeTableIndex);
			_itemAccessorySlotCount = TableInitData.GetInventorySize(_initializeTableIndex);
			_itemRuneSlotCount = TableInitData.GetInventorySize(_initializeTableIndex);
			_guildId = -1;
			_guildPoint = 0;
			_guildRaidPoint = 0;
			// Each mode's start dungeon is passed as the last opened one with hasNewDungeon true.
			// That yields lists where nothing is cleared, the start dungeon is New and the rest of
			// its chain is Lock.
			GenerateNormalDungeonList(TableInitData.GetStartDungeon(_initializeTableIndex), true);
			GenerateHardDungeonList(TableInitData.GetStartHardModeDungeonNo(_initializeTableIndex), true);
			GenerateHellDungeonList(TableInitData.GetStartHellModeDungeonNo(_initializeTableIndex), true);

			_requestedCreatureId = -1;
			_achievementRewardCount = 0;
			_isFreeSeason = false;
			_seasonRemainTime = 0;
			_leaguePastTicks = 0;

			// Inventory dictionaries, decks and the friend list are emptied here.
			_invenCreatures.Clear();
			_invenItemWeapon.Clear();
			_invenItemProtection.Clear();
			_invenItemAccessory.Clear();
			_invenItemRune.Clear();
			_srcDeckList.Clear();
			_formationDeckList.Clear();
			_friendList.Clear();

			// The method has no failing path and returns true.
			return true;
		}
		
		/// <summary>
		/// 해당 Region이 Clear 되었는지 확인한다.
		/// </summary>
		/// <param name="regionNo">해당 region index</param>
		/// <returns>true : Clear, false : Not Cleared</returns>
		public bool IsClearNormalRegion(int regionNo)
		{
			// Walks at most GetDungeonCount(regionNo) dungeons from the region's start along
			// TableDungeon links and returns false at the first one missing from
			// _clearNormalDungeonList. A negative dungeon number ends the walk as cleared, and a
			// count of 0 also returns true. Example: start 1001, count 3, links 1001→1002→1003,
			// with 1001 and 1002 cleared, reaches 1003, finds it missing and returns false.
			int dungeonNo = TableRegion.GetStartDungeonNo(regionNo);
			int length = TableRegion.GetDungeonCount(regionNo);
			for (int i = 0; i < length; ++i)
			{
				if (0 > dungeonNo)
				{
					return true;
				}
				
				if (!_clearNormalDungeonList.Contains(dungeonNo))
				{
					return false;
				}
				
				dungeonNo = TableDungeon.GetLinkedDungeonNo(dungeonNo);
			}
			
			return true;
		}

		/// <summary>
		/// 해당 Region이 Clear 되었는지 확인한다.
		/// </summary>
		/// <param name="regionNo">해당 region index</param>
		/// <returns>true : Clear, false : Not Cleared</returns>
		public bool IsClearHardRegion(int regionNo)
		{
			// Same walk as IsClearNormalRegion, checked against the hard-mode cleared list.
			int dungeonNo = TableRegion.GetStartDungeonNo(regionNo);
			int length = TableRegion.GetDungeonCount(regionNo);
			for (int i = 0; i < length; ++i)
			{
				if (0 > dungeonNo)
				{
					return true;
				}
				
				if (!_clearHardDungeonList.Contains(dungeonNo))
				{
					return false;
				}
				
				dungeonNo = TableDungeon.GetLinkedDungeonNo(dungeonNo);
			}
			
			return true;
		}
		
		/// <summary>
		/// 해당 Region이 Clear 되었는지 확인한다.
		/// </summary>
		/// <param name="regionNo">해당 region index</param>
		/// <returns>true : Clear, false : Not Cleared</returns>
		public bool IsClearHellRegion(int regionNo)
		{
			// Same walk as IsClearNormalRegion, checked against the hell-mode cleared list.
			int dungeonNo = TableRegion.GetStartDungeonNo(regionNo);
			int length = TableRegion.GetDungeonCount(regionNo);
			for (int i = 0; i < length; ++i)
			{
				if (0 > dungeonNo)
				{
					return true;
				}
				
				if (!_clearHellDungeonList.Contains(dungeonNo))
				{
					return false;
				}
				
				dungeonNo = TableDungeon.GetLinkedDungeonNo(dungeonNo);
			}
			
			return true;
		}
		
		public bool IsClearNormalDungeon()
		{
			// True once the end dungeon of TableInitData row 1 is in the cleared list, which
			// GenerateNormalDungeonList fills only with dungeons walked before the last opened
			// one.
			return _clearNormalDungeonList.Contains(TableInitData.GetEndDungeonNo(1));
		}
		
		public bool IsClearNormalDungeon(int dungeonNo)
		{
			return _clearNormalDungeonList.Contains(dungeonNo);
		}
		
		public bool IsClearHardDungeon()
		{
			// Hard-mode counterpart, using the hard end dungeon of row 1.
			return _clearHardDungeonList.Contains(TableInitData.GetEndHardDungeonNo(1));
		}
		
		public bool IsClearHardDungeon(int dungeonNo)
		{
			return _clearHardDungeonList.Contains(dungeonNo);
		}
		
		public bool IsClearHellDungeon(int dungeonNo)
		{
			return _clearHellDungeonList.Contains(dungeonNo);
		}
		
		/// <summary>
		/// 일반 Dungeon을 생성한다.
		/// </summary>
		/// <param name="lastOpenedDungeonIndex">마지막 도달 site</param>
		public void GenerateNormalDungeonList(int lastOpenedDungeonIndex, bool hasNewDungeon)
		{
			// The dictionary and the cleared list are rebuilt from scratch on each call.
			_hasNewNormalDungeon = hasNewDungeon;
			_normalDungeonList.Clear();
			_clearNormalDungeonList.Clear();
			
			// The walk starts at the start dungeon of TableInitData row 1 whatever the caller
			// passed; the passed number only marks where clearing stops.
			int dungeonIndex = TableInitData.GetStartDungeon(1);
			while (true)
			{
				// Each visited number is added before any check, so a negative number that ends
				// the chain also becomes a key. Dictionary.Add throws if the chain visits a number
				// twice.
				DungeonSimpleData dungeonSimpleData = new DungeonSimpleData(dungeonIndex);
				_normalDungeonList.Add(dungeonIndex, dungeonSimpleData);
				
				if (0 > dungeonIndex)
				{
					break;
				}
				
				// Reaching the last opened dungeon stops the walk. That dungeon becomes New when
				// hasNewDungeon is true, otherwise keeps the state DungeonSimpleData gave it, and
				// it is not added to the cleared list.
				if (dungeonIndex == lastOpenedDungeonIndex)
				{
					if (hasNewDungeon)
					{
						dungeonSimpleData.state = DungeonState.New;
					}
					
					break;
				}
				
				// Dungeons before the last opened one count as cleared. Example: chain 10→11→12→13
				// then -1, with lastOpened 12 and hasNewDungeon true, gives 10 and 11 Cleared, 12
				// New, then 13 and -1 as Lock from the loop below.
				_clearNormalDungeonList.Add(dungeonIndex);
				dungeonSimpleData.state = DungeonState.Cleared;
				dungeonIndex = TableDungeon.GetLinkedDungeonNo(dungeonIndex);
			}
			
			// Follows the chain past the last opened dungeon and adds each link as Lock. The link
			// is fetched and added before the loop test, so the final non-positive link is added
			// too. When the first loop ended on a negative number, this loop does not run.
			while (0 < dungeonIndex)
			{
				dungeonIndex = TableDungeon.GetLinkedDungeonNo(dungeonIndex);
				DungeonSimpleData dungeonSimpleData = new DungeonSimpleData(dungeonIndex);
				_normalDungeonList.Add(dungeonIndex, dungeonSimpleData);
				dungeonSimpleData.state = DungeonState.Lock;
			}
		}

		/// <summary>
		/// 하드 Dungeon을 생성한다.
		/// </summary>
		public void GenerateHardDungeonList(int lastOpenedDungeonIndex, bool hasNewDungeon)
		{
			if (lastOpenedDungeonIndex == 0)
			{	// 최초 해리드(나메크) 모드 컨텐츠가 오픈됐을 때 해리드 모드가 클리어된적이 없으면 클라이언트가
			 	// 해리드 모드 1스테이지에 처음 진입할 수 있도록, 1스테이지로 처리되는 tableindex로 우회처리해준다
				lastOpenedDungeonIndex = TableInitData.GetStartHardModeDungeonNo(1);
			}
			
			// Example for the substitution above: a hard progress index of 0 becomes the hard
			// start dungeon, so the walk below stops at its first entry, clears nothing and locks
			// the rest.
			_hasNewHardDungeon = hasNewDungeon;
			_hardDungeonList.Clear();
			_clearHardDungeonList.Clear();
			
			// Same walk as GenerateNormalDungeonList, starting from the hard-mode start dungeon
			// and filling the hard-mode collections.
			int dungeonIndex = TableInitData.GetStartHardModeDungeonNo(1);
			while (true)
			{
				DungeonSimpleData dungeonSimpleData = new DungeonSimpleData(dungeonIndex);
				_hardDungeonList.Add(dungeonIndex, dungeonSimpleData);
				
				if (0 > dungeonIndex)
				{
					break;
				}
				
				if (dungeonIndex == lastOpenedDungeonIndex)
				{
					if (hasNewDungeon)
					{
						dungeonSimpleData.state = DungeonState.New;
					}
					
					break;
				}
				
				_clearHardDungeonList.Add(dungeonIndex);
				dungeonSimpleData.state = DungeonState.Cleared;
				dungeonIndex = TableDungeon.GetLinkedDungeonNo(dungeonIndex);
			}
			
			while (0 < dungeonIndex)
			{
				dungeonIndex = TableDungeon.GetLinkedDungeonNo(dungeonIndex);
				DungeonSimpleData dungeonSimpleData = new DungeonSimpleData(dungeonIndex);
				_hardDungeonList.Add(dungeonIndex, dungeonSimpleData);
				dungeonSimpleData.state = DungeonState.Lock;
			}
		}
		
		/// <summary>
		/// 헬 Dungeon을 생성한다.
		/// </summary>
		public void GenerateHellDungeonList(int lastOpenedDungeonIndex, bool hasNewDungeon)
		{
			if( lastOpenedDungeonIndex == 0 )
			{	// 최초 세계수 모드 컨텐츠가 오픈됐을 때 세계수 모드가 클리어된적이 없으면 클라이언트가
				// 세계수 모드 1스테이지에 처음 진입할 수 있도록, 1스테이지로 처리되는 tableindex로 우회처리해준다
				lastOpenedDungeonIndex = TableInitData.GetStartHellModeDungeonNo(1);
			}

			_hasNewHellDungeon = hasNewDungeon;
			_hellDungeonList.Clear();
			_clearHellDungeonList.Clear();
			
			// Same walk as GenerateNormalDungeonList, starting from the hell-mode start dungeon
			// and filling the hell-mode collections.
			int dungeonIndex = TableInitData.GetStartHellModeDungeonNo(1);
			while (true)
			{
				DungeonSimpleData dungeonSimpleData = new DungeonSimpleData(dungeonIndex);
				_hellDungeonList.Add(dungeonIndex, dungeonSimpleData);
				
				if (0 > dungeonIndex)
				{
					break;
				}
				
				if (dungeonIndex == lastOpenedDungeonIndex)
				{
					if (hasNewDungeon)
					{
						dungeonSimpleData.state = DungeonState.New;
					}
					break;
				}
				
				_clearHellDungeonList.Add(dungeonIndex);
				dungeonSimpleData.state = DungeonState.Cleared;
				dungeonIndex = TableDungeon.GetLinkedDungeonNo(dungeonIndex);
			}
			
			while (0 < dungeonIndex)
			{
				dungeonIndex = TableDungeon.GetLinkedDungeonNo(dungeonIndex);
				DungeonSimpleData dungeonSimpleData = new DungeonSimpleData(dungeonIndex);
				_hellDungeonList.Add(dungeonIndex, dungeonSimpleData);
				dungeonSimpleData.state = DungeonState.Lock;
			}
		}

		/// <summary>
		/// 유물던전 진행 정보 설정
		/// </summary>
		/// <param name="regionList"> 지역 리스트</param>
		/// <param name="clearDungeonList"> 지역별 클리어 던전 리스트 </param>
		private void SetRuinDungeonClearProgress(List<int> regionList, List<int> clearDungeonList)
		{
			// regionList and clearDungeonList are parallel: entry i of the second is the progress
			// dungeon for region i. The second list must be at least as long as the first, and a
			// repeated region makes Dictionary.Add throw.
			_dicRuinClearProgressInfo.Clear();
			for (int i = 0; i < regionList.Count; ++i)
			{
				DungeonProgressInfo info = new DungeonProgressInfo(regionList[i], clearDungeonList[i]);
				_dicRuinClearProgressInfo.Add(regionList[i], info);
			}
		}
		
		/// <summary>
		/// 유물던전 입장 가능 판단
		/// </summary>
		/// <param name="regionIndex"> 지역번호 </param>
		/// <param name="dungeonIndex"> 던전 인덱스 </param>
		/// <returns>true: 가능, false: 불가능</returns>
		public bool IsPossibleEnterRuinDungeon(int regionIndex, int dungeonIndex)
		{
			DungeonProgressInfo dungeonProgressInfo = null;
			// A region that is not in the dictionary is not enterable.
			if (!_dicRuinClearProgressInfo.TryGetValue(regionIndex, out dungeonProgressInfo))
				return false;
			
			// Enterable when the dungeon number is at most the stored progress dungeon. The test
			// is numeric, so it follows chain order where linked dungeon numbers rise. Example:
			// progress 3005 allows 3001 to 3005 and refuses 3006.
			if (dungeonProgressInfo._progressDungeonIndex >= dungeonIndex)
				return true;
			
			return false;
		}

		public void SetClearRuinDungeonProgress(int regionIndex, int clearDungeonIndex)
		{
			DungeonProgressInfo dungeonProgressInfo = null;
			
			// Regions that are not in the dictionary are ignored.
			if (_dicRuinClearProgressInfo.TryGetValue(regionIndex, out dungeonProgressInfo))
			{
				// 오류 체크. 클리어 된 던전의 최근 도달한 던전이 아니면 리턴.
				if ( dungeonProgressInfo._progressDungeonIndex != clearDungeonIndex )
					return;

				// Moves progress to the next linked dungeon. When there is no positive link, the
				// index stays on the last dungeon and the region is marked cleared. Example:
				// clearing 3005 with link 3006 moves progress to 3006; clearing a last dungeon
				// whose link is -1 sets _isCleared.
				int nextDungeonIndex = TableDungeon.GetLinkedDungeonNo(dungeonProgressInfo._progressDungeonIndex);
				if (nextDungeonIndex > 0)
					dungeonProgressInfo._progressDungeonIndex = nextDungeonIndex;
				else
					dungeonProgressInfo._isCleared = true;		// 지역 완료
			}
		}
		
		/// <summary>
		/// 이주의 정벌 입장 가능 판단
		/// </summary>
		/// <param name="regionIndex"> 지역번호 </param>
		/// <param name="dungeonIndex"> 던전 인덱스 </param>
		/// <returns>true: 가능, false: 불가능</returns>
		public bool IsPossibleEnterAdventDungeon(int regionIndex, int dungeonIndex)
		{
			DungeonProgressInfo dungeonProgressInfo = null;
			
			if (!_dicAdventProgressInfo.TryGetValue(regionIndex, out dungeonProgressInfo))
				return false;						// 등록되지 않은 Region
			
			// Same numeric rule as the ruins check, applied to advent progress.
			if (dungeonProgressInfo._progressDungeonIndex >= dungeonIndex)
				return true;
			
			return false;
		}
		
		/// <summary>
		/// 이주의 정벌 클리어 되었는지 확인.
		/// </summary>
		/// <param name="regionIndex"> 지역번호 </param>
		/// <param name="dungeonIndex"> 던전 인덱스 </param>
		/// <returns>true: 가능, false: 불가능</returns>
		public bool IsClearAdventDungeon(int regionIndex, int dungeonIndex)
		{
			DungeonProgressInfo dungeonProgressInfo = null;
			
			if (!_dicAdventProgressInfo.TryGetValue(regionIndex, out dungeonProgressInfo))
			{
				return false;						// 등록되지 않은 Region
			}
			
			// A progress dungeon beyond the asked one means the asked one has been passed.
			if (dungeonProgressInfo._progressDungeonIndex > dungeonIndex)
				return true;
			
			// When the asked dungeon is the progress dungeon, it counts as cleared only if it is
			// the region's last dungeon and the region is flagged cleared.
			if (dungeonProgressInfo._progressDungeonIndex == dungeonIndex)
			{
				int currentDungeonNo = dungeonIndex;
				int endDungeonNo = dungeonIndex;
				
				// Follows links for up to the region's dungeon count and remembers the last
				// positive number reached; if the asked dungeon has no positive link, endDungeonNo
				// stays equal to it. Example: asked 4003 with link -1 keeps endDungeonNo 4003, so
				// _isCleared decides; asked 4002 with link 4003 gives 4003 and falls through to
				// false.
				for (int i = 0; i < TableRegion.GetDungeonCount(regionIndex); ++i)
				{
					currentDungeonNo = TableDungeon.GetLinkedDungeonNo(currentDungeonNo);
					if (currentDungeonNo <= 0)
						break;
					
					endDungeonNo = currentDungeonNo;
				}
				
				if (dungeonIndex == endDungeonNo)
					return dungeonProgressInfo._isCleared;
			}
			return false;
		}
		
		/// <summary>
		/// 이주의 정벌 던전 클리어 확인.
		/// </summary>
		/// <param name="regionIndex"> 지역번호 </param>
		/// <param name="clearDungeonIndex"> 던전 인덱스 </param>
		public void SetClearAdventDungeon(int regionIndex, int clearDungeonIndex)
		{
			DungeonProgressInfo dungeonProgressInfo = null;
			
			if (_dicAdventProgressInfo.TryGetValue(regionIndex, out dungeonProgressInfo))
			{
				// 오류 체크. 클리어 된 던전의 최근 도달한 던전이 아니면 리턴.
				if (dungeonProgressInfo._progressDungeonIndex != clearDungeonIndex)
					return;
				
				// Same advance rule as SetClearRuinDungeonProgress, applied to the advent
				// dictionary; a clear for a dungeon other than the stored progress one is ignored.
				int nextDungeonIndex = TableDungeon.GetLinkedDungeonNo(dungeonProgressInfo._progressDungeonIndex);
				if (nextDungeonIndex > 0)
					dungeonProgressInfo._progressDungeonIndex = nextDungeonIndex;
				else
					dungeonProgressInfo._isCleared = true;      // 지역 완료
			}
		}
		
		public bool IsNotRewardGetClearRegion(int regionNo)
		{
			// True while the region id is still in the list copied from region_reward in
			// SetMyInfo.
			return _clearRegionIDList.Contains(regionNo);
		}
		
		public void RemoveRewardClearRegion(int regionNo)
		{
			// Once removed, IsNotRewardGetClearRegion returns false for that region until
			// SetMyInfo reloads the list.
			if (_clearRegionIDList.Contains(regionNo))
				_clearRegionIDList.Remove(regionNo);
		}

		/// <summary>
		/// 서버 데이터로부터 MyInfo 정보 설정
		/// </summary>
		/// <param name="myinfo">서버 데이터</param>
		/// <returns>true: 성공, false:실패</returns>
		public bool SetMyInfo(creatures.Response.MyInfo myinfo)
		{	// rank 변화를 체크해야하기떄문에 기존 table 참조를 위해 _userData.SetUserData(myinfo) 호출보다 먼저 처리해준다
			ChangeRank(myinfo.rank);

			_userData.SetUserData(myinfo);

			// 기본 정보 설정
			_exp = myinfo.exp;
			// Saved sort settings are loaded and the lists already held are re-sorted with them.
			_lastSortType = UserSaveGameData.instance.sortType;
			_lastSortOrder = UserSaveGameData.instance.sortOrder;
			_lastItemSortType = UserSaveGameData.instance.itemSortType;
			_lastItemSortOrder = UserSaveGameData.instance.itemSortOrder;
			_creatureSort.Sort(new SortCreatures(_lastSortType, _lastSortOrder));
			_itemWeaponSort.Sort(new SortItem(_lastItemSortType, _lastItemSortOrder));
			_itemProtectionSort.Sort(new SortItem(_lastItemSortType, _lastItemSortOrder));
			_itemAccessorySort.Sort(new SortItem(_lastItemSortType, _lastItemSortOrder));
			_itemRuneSort.Sort(new SortItem(_lastItemSortType, _lastItemSortOrder));
			// Only the raw decks are stored here; FormationDeck objects are built later by
			// SetFormationDeckListData from SetCreatureList, once creatures exist.
			SetFormationDeckList(myinfo);
			_guildId = myinfo.guild_id;
			_gold = myinfo.gold;
			_gem = myinfo.gem;
			_creaturePoint = myinfo.creature_point;
			_guildPoint = myinfo.guild_point;
			_guildRaidPoint = myinfo.raid_point;
			_token = myinfo.token;
			_crystal = myinfo.crystal;

			_creatureMaxLevelList.Clear();
			// Clear empties the previous list object, then the field takes the server's list
			// instance itself. The same happens for the item max-level list below.
			_creatureMaxLevelList = myinfo.creature_max_level;
			_creatureMaxLevelData.SetCreatureBookData(myinfo.creature_max_level);
			_itemMaxLevelList.Clear();
			_itemMaxLevelList = myinfo.item_max_level;
			_itemMaxLevelData.SetItemBookData(myinfo.item_max_level);
			_freeCpGambleCount = myinfo.free_cp_gacha_count;

			_receivedLoginRewardCount = myinfo.attendance_days;

			_remainDaysOfLimitedItem = myinfo.monthly_item_remain_days;

			// The monthly-package mark is lit when the remaining days are -1 or lower and cleared
			// otherwise.
			NewMarkInfo.instance.SetActiveEvent(NM_CATEGORY.MONTHLY_PACKAGE, (_remainDaysOfLimitedItem <= -1) ? true : false);

			_startItemDays = myinfo.start_item_days;
			_startItemReward = myinfo.received_start_item_reward;
			_comebackItemDays = myinfo.comeback_item_days;
			_comebackItemReward = myinfo.received_comeback_item_reward;

			_pvpMapNo = myinfo.battle_field_no;
			
			if (myinfo.received_monthly_item_reward != null)
			{
				_remainRewardGem = myinfo.received_monthly_item_reward.value;
			}
			
			// Slot counts are replaced by the server's values, dropping any local additions.
			_creatureSlotCount = myinfo.inventory_size;
			_itemWeaponSlotCount = myinfo.item_inventory_size_weapon;
			_itemProtectionSlotCount = myinfo.item_inventory_size_protection;
			_itemAccessorySlotCount = myinfo.item_inventory_size_accessory;
			_itemRuneSlotCount = myinfo.item_inventory_size_rune;
			_vipLevel = myinfo.vip_grade;
			_vipPoint = myinfo.vip_point;
			_adventPoint = myinfo.advent_point;

			_isTodayFirstLogin = myinfo.today_first_login;
			if (_isTodayFirstLogin)
			{
				// 첫 로그인시에는 데일리 보상 팝업이 있으니 SNS 로그인 팝업이 띄워지지 않도록 한다.
				GSingleton<DirectionFlags>.instance.isDailyRewardPopup = true;
				GSingleton<DirectionFlags>.instance.isSNSLoginPopup = true;
			}
			
			_attendanceDataId = myinfo.attendance_data_id;

			// Dungeon lists are rebuilt before GenerateRegionByType and the Generate*Region calls
			// below, which classify regions from the cleared lists these fill.
			GenerateNormalDungeonList(myinfo.dungeon_progress_index, myinfo.new_dungeon);
			GenerateHardDungeonList(myinfo.hard_progress_index, myinfo.new_hard_dungeon);
			GenerateHellDungeonList(myinfo.hell_progress_index, myinfo.new_hell_dungeon);
			_hardProgressIndex = myinfo.hard_progress_index;
			SetRuinDungeonClearProgress(myinfo.ruin_region_index, myinfo.ruin_progress_index);

			_clearRegionIDList.Clear();

			// Region ids are copied without duplicates.
			for (int i = 0; i < myinfo.region_reward.Count; ++i)
			{
				if (!_clearRegionIDList.Contains(myinfo.region_reward[i]))
				{
					_clearRegionIDList.Add(myinfo.region_reward[i]);
				}
			}

			// The table interval is used here without the guild reduction; SetApChargeTime and
			// SetBpChargeTime apply that reduction.
			_chargeApTime = TableInitData.GetApChargeTime(1);
			_actionPoint = myinfo.action_point;
			// The end time is now plus the server's remaining seconds: 120 seconds left at a
			// current time of 1000 gives 1120.
			_endAPTime.sec = myinfo.action_point_time + DFTime.GetCurrentTime().sec;
			_chargeBpTime = TableInitData.GetBpChargeTime(1);
			_battlePoint = myinfo.battle_point;
			_endBPTime.sec = myinfo.battle_point_time + DFTime.GetCurrentTime().sec;

			// 누적된 던전 카운트에 따른 던전 노출 설정
			GSingleton<StorageUser>.instance.GenerateRegionByType(RegionType.Ruins);
			
			_requestedCreatureId = myinfo.requested_creature_id;
			_requestUpgradeCoolTime = System.DateTime.Now.AddSeconds(myinfo.requested_creature_time);
			
			// Marks the first full sync as done.
			_isInitialize = true;

			_achievementRewardCount = (myinfo.has_achievement_reward == true) ? 1 : 0;

			NewMarkInfo.instance.SetActiveEvent(NM_CATEGORY.DAILY_QUEST_REWARD, myinfo.has_quest_reward);
			NewMarkInfo.instance.SetActiveEvent(NM_CATEGORY.GUILD_QUEST_REWARD, myinfo.has_guild_quest_reward);
			NewMarkInfo.instance.SetActiveEvent(NM_CATEGORY.EVENT_QUEST_REWARD, myinfo.has_event_quest_reward);

			// Season values are assigned here and assigned again near the end of the method.
			_isFreeSeason			= myinfo.free_season;
			_seasonRemainTime		= myinfo.season_remain_time;
			_leaguePastTicks		= 0;
			sweep_ticket			= myinfo.sweep_ticket;// 소탕권 개수 업데이트
			// Region lists are derived from the dungeon lists generated above.
			GenerateNormalRegion();
			GenerateHardRegion();
			GenerateHellRegion();

			// 완료된 튜토리얼 정보 처리
			for( TutorialNo tuto = TutorialNo.CombatBigboss ; (int)tuto < 36 ; ++tuto )
			{
				if( tuto == TutorialNo.CombatBigboss )
					continue;
					
				if( (int)tuto >= myinfo.clear_tutorial.Count )
					continue;

				// A tutorial the server reports as cleared is marked complete. Otherwise it is
				// completed locally only when the tutorial-pass flag is set.
				if( myinfo.clear_tutorial[(int)tuto] )
				{
					// 자기 튜토리얼만 정보로 튜토리얼 완료여부 갱신
					GSingleton<StorageScenario>.instance.SetTutorialCompleteState(tuto, myinfo.clear_tutorial[(int)tuto]);
				} else
				{
					// 튜토리얼을 직접 진행하지 못하고 건너띄었다면 다 완료 처리
					if(GSingleton<StorageUser>.instance.isPassTutorial)
                    {
                        GSingleton<StorageScenario>.instance.CompleteTutorial(tuto);
                        GSingleton<StorageScenario>.instance.SetTutorialCompleteState(tuto, true);
                    }   
				}
			}
	
			// 튜토리얼을 다 건너띄었다면 내 던젼정보를 강제로 튜토리얼 클리어 판정인 '에인션트 오크' 존 3 스테이지로 변경해준다
			if( GSingleton<StorageUser>.instance.isPassTutorial )
			{
				// With the tutorial-pass flag set, a Cheat request of type ClearDungeon with this
				// fixed dungeon number is sent. The local normal-dungeon list is then rebuilt with
				// that number as the last opened one, marked New.
				int clearingDungeon = 201000002;

				creatures.Request c_request = new creatures.Request();
				c_request.cheat						= new creatures.Request.Cheat();
				c_request.cheat.type                = creatures.Request.Cheat.CheatType.ClearDungeon;
				c_request.cheat.value               = clearingDungeon;
				c_request.cheat.creature_level      = 0;
				c_request.cheat.upgrade_level       = 0;
				c_request.cheat.skill_level         = 0;
				NetSingleton<GameNetHandler_Clone>.instance.Send(creatures.C2S_Command.CHEAT, c_request);

				GSingleton<StorageUser>.instance.GenerateNormalDungeonList(clearingDungeon, true);
			}

			NewMarkInfo.instance.SetActiveEvent(NM_CATEGORY.FREE_ROULETTE, myinfo.daily_roulette);
			
			// The star progress list becomes the server's list instance.
			_starRewardInfoList = myinfo.star_progress;
			_starCountList.Clear();
			for (int i = 0; i < myinfo.star_dungeon_ids.Count; i++)
			{
				if (!_starCountList.ContainsKey(myinfo.star_dungeon_ids[i]))
					_starCountList.Add(myinfo.star_dungeon_ids[i], myinfo.star_count[i]);
			}

			// Recommendation flag and count are copied as sent.
			_isDoRecommend = myinfo.is_recommended;
			_recommendedCount = myinfo.recommended_count;

			_seasonStartTime = myinfo.season_start_time;
			_seasonRemainTime = myinfo.season_remain_time;

			return true;
		}
		
		/// <summary>
		/// Set New Mark Info
		/// </summary>
		public void SetNewMarkInfo(creatures.Response msg)
		{
			// NewMarkInfo
			creatures.Response.NewMarkInfo info = msg.new_mark_info;
			// Copies new-mark related state from a response and switches many NM_CATEGORY marks to
			// match it.
			NewMarkInfo newMarkInfo = NewMarkInfo.instance;

			// 우편
			mailCount = info.mail_count;

			// 이주의정벌
			for (int i = 0; i < info.advent_dungeon_list.Count; i++)
			{
				if (!UserSaveGameData.instance.newAdventDungeonList.Contains(info.advent_dungeon_list[i]))
				{
					if (_isTodayFirstLogin)
						newMarkInfo.SetActiveEvent(NM_CATEGORY.ADVENT_DUNGEON_OPEN, true);

					break;
				}
			}
			
			// While the advent mark is showing, the saved list is overwritten with the current
			// ids, so those ids are treated as already seen on the next call.
			if (newMarkInfo.IsShowNewMark(NM_CATEGORY.ADVENT_DUNGEON_OPEN))
			{
				UserSaveGameData.instance.newAdventDungeonList.Clear();
				for (int i = 0; i < info.advent_dungeon_list.Count; i++)
				{
					UserSaveGameData.instance.newAdventDungeonList.Add(info.advent_dungeon_list[i]);
				}
			}
			
			// 레이드배틀
			_raidOpenId = info.battling_raid_id;
			newMarkInfo.SetActiveEvent(NM_CATEGORY.RAID_BATTLE_OPEN, (_raidOpenId > 0) ? true : false);
			
			// 스토리 지역
			int newStoryRegionIndex = lastNormalRegionNo;
			if (IsClearNormalDungeon())
				newStoryRegionIndex = lastHardRegionNo;

			if (IsClearHardDungeon())
				newStoryRegionIndex = lastHellRegionNo;

			// A change from the saved index lights the story-region mark and saves the new index;
			// an unchanged index turns the mark off.
			if (UserSaveGameData.instance.newStoryRegionIndex != newStoryRegionIndex)
			{
				newMarkInfo.SetActiveEvent(NM_CATEGORY.STORY_REGION_OPEN, true);
				UserSaveGameData.instance.newStoryRegionIndex = newStoryRegionIndex;
			} else 
            {
                newMarkInfo.SetActiveEvent(NM_CATEGORY.STORY_REGION_OPEN, false);
            }
			
			// 친구 요청
			newMarkInfo.SetActiveEvent(NM_CATEGORY.FRIEND_REQUEST, info.has_response_friend);
			
			// 누적 구입 이벤트
			newMarkInfo.SetActiveEvent(NM_CATEGORY.EVENT_ACCUMULATE_PURCHASE, info.enable_accumulate_purchase_event);
			newMarkInfo.SetActiveEvent(NM_CATEGORY.EVENT_ACCUMULATE_PURCHASE_REWARD, info.has_accumulate_purchase_receive_reward);
			newMarkInfo.SetActiveEvent(NM_CATEGORY.EVENT_ACCUMULATE_USE, info.enable_accumulate_use_event);
			newMarkInfo.SetActiveEvent(NM_CATEGORY.EVENT_ACCUMULATE_USE_REWARD, info.has_accumulate_use_receive_reward);
			
			// 일간 구입 이벤트
			newMarkInfo.SetActiveEvent(NM_CATEGORY.EVENT_DAILY_PURCHASE, info.enable_daily_purchase_event);
			newMarkInfo.SetActiveEvent(NM_CATEGORY.EVENT_DAILY_PURCHASE_REWARD, info.has_daily_purchase_receive_reward);
			newMarkInfo.SetActiveEvent(NM_CATEGORY.EVENT_DAILY_USE, info.enable_daily_use_event);
			newMarkInfo.SetActiveEvent(NM_CATEGORY.EVENT_DAILY_USE_REWARD, info.has_daily_use_receive_reward);
			
			// 유저 승급 이벤트
			newMarkInfo.SetActiveEvent(NM_CATEGORY.EVENT_RANK_ACHIEVE, info.enable_rank_achieve_event);
			
			// 출석 이벤트
			newMarkInfo.SetActiveEvent(NM_CATEGORY.EVENT_ATTANDANCE, info.enable_attendance_event);
			newMarkInfo.SetActiveEvent(NM_CATEGORY.EVENT_ATTANDANCE_REWARD, info.has_receive_attendance_event_reward);
			
			// 가챠 이벤트
			newMarkInfo.SetActiveEvent(NM_CATEGORY.EVENT_GACHA, info.enable_event_gacha_event);
			newMarkInfo.SetActiveEvent(NM_CATEGORY.EVENT_GACHA_REWARD, info.has_receive_event_gacha_event_reward);
			
			// 루비킹
			newMarkInfo.SetActiveEvent(NM_CATEGORY.EVENT_RUBYKING, info.enable_ruby_king_event);
			newMarkInfo.SetActiveEvent(NM_CATEGORY.EVENT_RUBYKINGRANK, info.has_unchecked_ruby_king_rank_info);
			
			// 젬 페이백
			newMarkInfo.SetActiveEvent(NM_CATEGORY.EVENT_PAYBACK_GEM, info.enable_gem_payback_event);
			newMarkInfo.SetActiveEvent(NM_CATEGORY.EVENT_PAYBACK_GACHA, info.enable_gacha_payback_event);
			
			// 특별 업적
			newMarkInfo.SetActiveEvent(NM_CATEGORY.EVENT_SPECIAL_ARCHIEVE, info.enable_special_achieve_event);
			newMarkInfo.SetActiveEvent(NM_CATEGORY.EVENT_SPECIAL_ARCHIEVE_REWARD, info.has_receive_special_achieve_event_reward);
			
			// Vip
			newMarkInfo.SetActiveEvent(NM_CATEGORY.VIP_REWARD, info.has_receive_vip_creature);
			
			// 무료 가챠 시간
			freeGemGachaTime = (int)msg.gem_free_gacha_remain_time;
			freeGemItemGachaTime = (int)msg.gem_free_item_gacha_remain_time;
			freeCpGachaTime = (int)msg.cp_free_gacha_remain_time;

			newMarkInfo.SetActiveEvent(NM_CATEGORY.NEW_HARDHOP_GOODS, info.enable_hard_mode_shop);

			// 호밀빵주세요 이벤트
			// 언락 조건이 하드샵 오픈 조건과 동일해서 short pointer로 잡아놨어요!
			newMarkInfo.SetActiveEvent(NM_CATEGORY.EVENT_RUCKYRUBY_COUNT, info.enable_hard_mode_shop); 
			newMarkInfo.SetActiveEvent(NM_CATEGORY.EVENT_RUCKYRUBY_COUNT, info.remain_lucky_ruby_count == 0 ? false : true);
			newMarkInfo.SetActiveEvent(NM_CATEGORY.EVENT_RUCKYRUBY, info.enable_lucky_ruby_event);

			// 이주의 정벌
			newMarkInfo.SetActiveEvent(NM_CATEGORY.ADVENTSHOP_PERIOD_GOODS, info.enable_advent_shop);
			
			// 챌린지 아레나
			newMarkInfo.SetActiveEvent(NM_CATEGORY.CARENA_NOTICE, info.has_challenge_arena_notice);
			newMarkInfo.SetActiveEvent(NM_CATEGORY.CARENA_REWARD, info.has_challenge_arena_wave_reward);

			// 챌린지 타워
			newMarkInfo.SetActiveEvent(NM_CATEGORY.CTOWER_NOTICE, info.has_challenge_tower_notice);
			
			// 메인 상점 배너
			newMarkInfo.SetActiveEvent(NM_CATEGORY.MAINSHOP_BANNER, info.enable_main_shop_banner);

			// 유저 랭크 관련 보상
			newMarkInfo.SetActiveEvent(NM_CATEGORY.RANK_ACHIEVEMENT_REWARD, info.has_user_rank_achieve_reward);

			newMarkInfo.SetActiveEvent(NM_CATEGORY.NEWUSER_WELCOME_REWARD, info.has_receive_welcome_reward);

			// 한정 판매 중인 상품
			newMarkInfo.SetActiveEvent(NM_CATEGORY.UNPURCHASED_SPECIALBOX, info.has_unpurchased_special_box);
			newMarkInfo.SetActiveEvent(NM_CATEGORY.UNPURCHASED_LIMITEDPACKAGE, info.has_unpurchased_limited_package );
			
			// 플레이타임 사용을 위한 셋팅
			playTime = msg.play_time;
			// The stopwatch is reset and started so its elapsed time counts from this sync on top
			// of the server's playTime.
			getNowPlayTime.Reset();
			getNowPlayTime.Start();
			// The received play-time reward list replaces the local one.
			playTimeGetRewards.Clear();
			playTimeGetRewards.AddRange(msg.receive_play_time_rewards);
				
			// MainUI에 출력될 IconType들을 리스트에 등록
			_mainUIIconTypeList.Clear();
			// Icon types arrive as ints and are cast to MainUiIconType in server order.
			for (int i = 0; i < msg.display_main_ui_icon_list.Count; ++i)
			{
				_mainUIIconTypeList.Add((MainUiIconType)msg.display_main_ui_icon_list[i]);
			}
		}
		
		/// <summary>
		/// 가이드미션 퀘스트 진행 사항을 설정
		/// </summary>
		public void SetGuideMisstionState( creatures.Response msg )
		{
			// Copies the three quest states and progress objects, then refreshes the matching
			// marks.
			_mainQuestState				= msg.main_quest_state;			// 메인 퀘스트 상태
			_mainQuestProgress			= msg.main_quest_progress;		// 메인 퀘스트 진행 사항
			
			_subQuestState				= msg.sub_quest_state;			// 서브 퀘스트 상태
			_subQuestProgress			= msg.sub_quest_progress;		// 서브 퀘스트 진행 사항

			_contentsQuestState			= msg.contents_quest_state;		// 게임 퀘스트 상태			
			_contentsQuestProgress		= msg.contents_quest_progress;	// 게임 퀘스트 진행 사항

			// 데이터 결과에 따라서 가이드미션 New마크 노출 처리
			UpdateGuidMissionNewMark();
		}

		/// <summary>
		/// 가이드미션 New마크 함수
		/// </summary>
		public void UpdateGuidMissionNewMark()
		{
			// State values 1 and 3 light the matching guide-mission mark; any other value turns it
			// off. The same rule applies to all three quests.
			if( _mainQuestState == 1 || _mainQuestState == 3 )
			{
				NewMarkInfo.instance.SetActiveEvent( NM_CATEGORY.NEWMARK_MAINQUEST, true );
			}
			else
			{
				NewMarkInfo.instance.SetActiveEvent( NM_CATEGORY.NEWMARK_MAINQUEST, false );
			}
			
			if( _subQuestState == 1 || _subQuestState == 3 )
			{
				NewMarkInfo.instance.SetActiveEvent( NM_CATEGORY.NEWMARK_SUBQUEST, true );
			}
			else
			{
				NewMarkInfo.instance.SetActiveEvent( NM_CATEGORY.NEWMARK_SUBQUEST, false );
			}
			
			if( _contentsQuestState == 1 || _contentsQuestState == 3 )
			{
				NewMarkInfo.instance.SetActiveEvent( NM_CATEGORY.NEWMARK_CONTENTSQUEST, true);
			}
			else
			{
				NewMarkInfo.instance.SetActiveEvent( NM_CATEGORY.NEWMARK_CONTENTSQUEST, false );
			}
		}
		
		public void SetCreatureList(creatures.Response msg)
		{
			// New-creature detection runs only when the inventory is not empty and the server
			// count differs from it, so a first load or an equal-count refresh marks nothing.
			// Otherwise each server creature whose id is not yet held goes into _newCreatureList,
			// and into _newBookCreatureList when the book has not opened its data id.
			if (0 != _invenCreatures.Count && _invenCreatures.Count != msg.creature_list.Count )
			{
				for (int i = 0; i < msg.creature_list.Count; i++)
				{
					if (!_invenCreatures.ContainsKey(msg.creature_list[i].creature_id))
					{
						_newCreatureList.Add(msg.creature_list[i].creature_id);

						if (!_creatureBookData.IsOpenedCreature(msg.creature_list[i].creature_data_id))
							_newBookCreatureList.Add(msg.creature_list[i].creature_data_id);
					}
				}
			}

			// The inventory, the display list and the equip list are rebuilt from the server list.
			// AddCreature(creatures.Creature) refills _itemEquipList from each creature's equip
			// fields and appends to _creatureSort without sorting.
			_invenCreatures.Clear();
			_creatureSort.Clear();
			_itemEquipList.Clear();

			// set returned CreatureData
			if (null != msg.creature_list)
			{
				foreach (creatures.Creature c in msg.creature_list)
				{
					AddCreature(c);
				}
			}

			// Decks stored by SetFormationDeckList are resolved against the fresh inventory here.
			SetFormationDeckListData();
		}
		
		public void SetItemList(creatures.Response msg)
		{
			// set returned ItemData
			for (int i = 0; i < msg.item_list.Count; i++)
			{
				// The kind comes from the item table by data id. An item counts as new only when
				// that kind's dictionary already holds something and lacks this id, so the first
				// load of a kind marks nothing.
				switch(TableCreatureItem.GetItemType(msg.item_list[i].item_data_id))
				{
					case CreatureItemType.Weapon:
						if (0 != _invenItemWeapon.Count && !_invenItemWeapon.ContainsKey(msg.item_list[i].item_id))
						{
							_newWeaponList.Add(msg.item_list[i].item_id);
							if (!_itemBookData.IsOpenedItem(msg.item_list[i].item_data_id))
								_newBookItemList.Add(msg.item_list[i].item_data_id); 
						}
						break;

					case CreatureItemType.Protection:
						if (0 != _invenItemProtection.Count && !_invenItemProtection.ContainsKey(msg.item_list[i].item_id))
						{
							_newProtectionList.Add(msg.item_list[i].item_id);
							if (!_itemBookData.IsOpenedItem(msg.item_list[i].item_data_id))
								_newBookItemList.Add(msg.item_list[i].item_data_id);
						}
						break;

					case CreatureItemType.Accessory:
						if (0 != _invenItemAccessory.Count && !_invenItemAccessory.ContainsKey(msg.item_list[i].item_id))
						{
							_newAccesaryList.Add(msg.item_list[i].item_id);
							if (!_itemBookData.IsOpenedItem(msg.item_list[i].item_data_id))
								_newBookItemList.Add(msg.item_list[i].item_data_id);
						}
						break;

					case CreatureItemType.Rune:
						if (0 != _invenItemRune.Count && !_invenItemRune.ContainsKey(msg.item_list[i].item_id))
						{
							_newRuneList.Add(msg.item_list[i].item_id);
							if (!_itemBookData.IsOpenedItem(msg.item_list[i].item_data_id))
								_newBookItemList.Add(msg.item_list[i].item_data_id);
						}
						break;
				}
			}

			// Dictionaries and sort lists are emptied and then refilled through AddItem, which
			// re-sorts the matching list after every insert.
			_invenItemWeapon.Clear();
			_invenItemProtection.Clear();
			_invenItemAccessory.Clear();
			_invenItemRune.Clear();
			_itemWeaponSort.Clear();
			_itemProtectionSort.Clear();
			_itemAccessorySort.Clear();
			_itemRuneSort.Clear();

			if( null != msg.item_list )
			{
				for (int i = 0; i < msg.item_list.Count; i++)
				{
					AddItem(msg.item_list[i]);
				}
			}
			
			// 아이템 생성 정보 설정
			foreach (CreatureData creature in _invenCreatures.Values)
			{
				creature.ComposeItemDataList();
			}

		}
		
		public void SetChallengeArenaData(creatures.Response msg)
		{
			_arenaWaveCount = msg.challenge_arena_info.wave_count;
			_arenaKillCount = msg.challenge_arena_info.kill_count;
			_arenaMaxScore = msg.challenge_arena_info.rank_point;

			_arenaMyRanking = msg.challenge_arena_info.my_rank;
			_arenaEnterCount = msg.challenge_arena_info.dungeon_enter_count;
			_arenaDayOfWeek = msg.challenge_arena_info.day_of_week;
			_arenaRegionTableIndex = msg.challenge_arena_info.region_id;
			// The dungeon to enter is the first dungeon of the arena region the server chose.
			_arenaDungeonNo = TableRegion.GetStartDungeonNo(_arenaRegionTableIndex);

			// 덱 설정
			_arenaDeckInfoList.Clear();
			// Deck and received-reward lists are cleared and refilled, keeping the same list
			// objects.
			_arenaDeckInfoList.AddRange(msg.challenge_arena_info.deck_info);

			_arenaRewardIndexList.Clear();
			_arenaRewardIndexList.AddRange(msg.challenge_arena_info.received_rewards);

			_arenaRemainTime = msg.challenge_arena_info.remain_time;
			_arenaState = msg.challenge_arena_info.state;

			// The notice mark is switched off once the enter count reaches the enter limit of the
			// first dungeon of the start arena region in TableInitData row 1. This method does not
			// switch it on.
			int regionNo = TableInitData.GetStartChallengeArenaRegionNo(1);
			int dungeonNo = TableRegion.GetStartDungeonNo(regionNo);
			if (_arenaEnterCount >= TableDungeon.GetEnterCount(dungeonNo))
			{
				NewMarkInfo.instance.SetActiveEvent(NM_CATEGORY.CARENA_NOTICE, false);
			}
		}
		
		/// <summary>
		/// 일반 Dungeon 정보를 기반으로 일반 Region 정보를 생성한다.
		/// </summary>
		public void GenerateNormalRegion()
		{
			int regionTableIndex = TableInitData.GetStartRegion(1);
			bool isWorking = false;
			
			_normalRegionList.Clear();
			
			while (true)
			{
				// A region is added only when its own link is not negative, so the loop stops at
				// the first region whose next link is negative without adding that region.
				int nextRegion  = TableRegion.GetLinkedRegionNo(regionTableIndex);
				if (0 > nextRegion)
				{
					break;
				}
				
				RegionState state = RegionState.Normal;
				
				// Cleared regions become Cleared. The first uncleared region becomes New if
				// hasNewNormalDungeon is set, otherwise stays Normal, and is stored as
				// _lastNormalRegionNo; later uncleared regions are Lock. Example: A cleared, B and
				// C not, with the flag set, gives A Cleared, B New, C Lock and _lastNormalRegionNo
				// set to B.
				if (IsClearNormalRegion(regionTableIndex))
				{
					state = RegionState.Cleared;
				}
				else
				{
					if (isWorking)
					{
						state = RegionState.Lock;
					}
					else
					{
						if (StorageUser.instance.hasNewNormalDungeon)
						{
							state = RegionState.New;
						}
						_lastNormalRegionNo = regionTableIndex;
						isWorking = true;
					}
				}
				
				RegionSimpleData regionSimpleData = new RegionSimpleData(regionTableIndex, state);
				_normalRegionList.Add(regionSimpleData);
				regionTableIndex = nextRegion;
			}
		}

		/// <summary>
		/// 하드 Dungeon 정보를 기반으로 하드 Region 정보를 생성한다.
		/// </summary>
		public void GenerateHardRegion()
		{
			// Same classification as GenerateNormalRegion over the hard-mode region chain, using
			// the hard cleared list and flag.
			int regionTableIndex = TableInitData.GetStartHardModeRegionNo(1);
			bool isWorking = false;
			
			_hardRegionList.Clear();
			
			while (true)
			{
				int nextRegion  = TableRegion.GetLinkedRegionNo(regionTableIndex);
				if (0 > nextRegion)
				{
					break;
				}
				
				RegionState state = RegionState.Normal;
				
				if (IsClearHardRegion(regionTableIndex))
				{
					state = RegionState.Cleared;
				}
				else
				{
					if (isWorking)
					{
						state = RegionState.Lock;
					}
					else
					{
						if (StorageUser.instance.hasNewHardDungeon)
						{
							state = RegionState.New;
						}
						_lastHardRegionNo = regionTableIndex;
						isWorking = true;
					}
				}
				
				RegionSimpleData regionSimpleData = new RegionSimpleData(regionTableIndex, state);
				_hardRegionList.Add(regionSimpleData);
				regionTableIndex = nextRegion;
			}
		}
		
		/// <summary>
		/// 헬 Dungeon 정보를 기반으로 헬 Region 정보를 생성한다.
		/// </summary>
		public void GenerateHellRegion()
		{
			// Same classification as GenerateNormalRegion for hell-mode regions, with one extra
			// stop below.
			int regionTableIndex = TableInitData.GetStartHellModeRegionNo(1);
			bool isWorking = false;
			
			_hellRegionList.Clear();
			
			while (true)
			{
				int nextRegion  = TableRegion.GetLinkedRegionNo(regionTableIndex);
				if (0 > nextRegion)
				{
					break;
				}
				
				RegionState state = RegionState.Normal;

				if (IsClearHellRegion(regionTableIndex))
				{
					state = RegionState.Cleared;
				}
				else
				{
					if (isWorking)
					{
						state = RegionState.Lock;
					}
					else
					{
						if (StorageUser.instance.hasNewHellDungeon)
						{
							state = RegionState.New;
						}
						_lastHellRegionNo = regionTableIndex;
						isWorking = true;
					}
				}
				
				RegionSimpleData regionSimpleData = new RegionSimpleData(regionTableIndex, state);
				_hellRegionList.Add(regionSimpleData);
				
				// The walk also ends after adding a region whose next link is above the last hell
				// region number in TableInitData row 1.
				if (nextRegion > TableInitData.GetLastHellRegionNo(1))
					break;
					
				regionTableIndex = nextRegion;
			}
		}
		
		/// <summary>
		/// 특정 Region 정보 생성
		/// </summary>
		/// <param name="regionType">생성하고자 하는 Region Type</param>
		public void GenerateRegionByType(RegionType regionType)
		{
			int regionTableIndex = -1;
			int nextRegion = 0;
			bool isWorking = false;
			RegionState state = RegionState.Normal;
			
			// Only Normal and Ruins pick a start region and clear their list; other types keep the
			// starting index -1.
			if (regionType == RegionType.Normal)
			{
				regionTableIndex = TableInitData.GetStartRegion(1);
				_normalRegionList.Clear();
			}
			else if (regionType == RegionType.Ruins)
			{
				regionTableIndex = TableInitData.GetStartRuins(1);
				_ruinsRegionList.Clear();
			}
			
			while (true)
			{
				nextRegion = TableRegion.GetLinkedRegionNo(regionTableIndex);
				// Regions of another type are passed over by following their link before the
				// negative-link test, so nothing is added for them.
				if (regionType != TableRegion.GetType(regionTableIndex))
				{
					regionTableIndex = nextRegion;
					continue;
				}
				
				if (0 > nextRegion)
				{
					break;
				}
				
				// Normal regions get the same Cleared, New, Normal or Lock states as in
				// GenerateNormalRegion.
				if (regionType == RegionType.Normal)
				{
					state = RegionState.Normal;
					
					if (IsClearNormalRegion(regionTableIndex))
					{
						state = RegionState.Cleared;
					}
					else
					{
						if (isWorking)
						{
							state = RegionState.Lock;
						}
						else
						{
							if (StorageUser.instance.hasNewNormalDungeon)
							{
								state = RegionState.New;
							}
							_lastNormalRegionNo = regionTableIndex;
							isWorking = true;
						}
					}
					
					RegionSimpleData regionSimpleData = new RegionSimpleData(regionTableIndex, state);
					_normalRegionList.Add(regionSimpleData);
				}
				else if (regionType == RegionType.Ruins)
				{
					// Ruins regions are added with the default state of the RegionSimpleData
					// constructor.
					RegionSimpleData ruinRegionSimpleData = new RegionSimpleData(regionTableIndex);
					_ruinsRegionList.Add(ruinRegionSimpleData);
				}
				
				regionTableIndex = nextRegion;
			}
		}
		#endregion
		
		#region Inven
		/// <summary>
		/// Add VIP Point
		/// </summary>
		public void AddVipPoint(int point)
		{
			// Points are added first. At level 8 or above, level and points are pinned to level 8
			// and the method returns without setting the level-up flag.
			_vipPoint += point;
			
			if (_vipLevel >= 8)
			{
				_vipPoint = TableVipBenefit.GetVipRequirePoint(_vipLevel);
				_vipLevel = 8;
				return;
			}
			
			// Climbs one level at a time while the points reach the next level's requirement and
			// the level is below the table count minus one, setting isVipLevelUp on each step.
			// Example: level 2 with 450 points, needing 400 for level 3 and 900 for level 4, ends
			// at level 3 with the flag set.
			while (true)
			{
				if (_vipLevel >= TableVipBenefit.GetTableCount() - 1)
				{
					break;
				}
				
				int requirePoint = TableVipBenefit.GetVipRequirePoint(vipLevel + 1);
				if (_vipPoint >= requirePoint)
				{
					_vipLevel++;
					isVipLevelUp = true;
				}
				else
				{
					break;
				}
			}
		}
		
		/// <summary>
		/// Add Reward
		/// </summary>
		public void AddReward(creatures.Response.Reward reward)
		{
			// The reward type is cast to ItemType. RetentionGem and types with no case change
			// nothing.
			switch ((ItemType)reward.type)
			{
				case ItemType.Ap:
					_actionPoint += reward.value;
					if (StorageGameOption.instance.isPushOn)
					{
						// The push delay is the missing points times the seconds per point: a
						// maximum of 60 with 55 held and 300 seconds per point schedules a push
						// 1500 seconds away. At or above the maximum, the pending push is
						// cancelled.
						int currentAp = TableUserRank.GetMaxAp(rank) - _actionPoint;
						int watingTime = currentAp * _chargeApTime;
						
						// 최대치 이하일때만 PUSH 보냄
						if (0 < currentAp)
						{
							ServiceModule.AddLocalPushActionPoint(watingTime);
						}
						else
						{
							ServiceModule.CancelLocalPushActionPoint();
						}
					}
					break;
					
				case ItemType.Bp:
					_battlePoint += reward.value;
					if (StorageGameOption.instance.isPushOn)
					{
						// Same push rule for battle points, using the rank's battle-point maximum
						// and interval.
						int currentBp = TableUserRank.GetMaxBp(rank) - _battlePoint;
						int watingTime = currentBp * _chargeBpTime;
						
						// 최대치 이하일때만 PUSH 보냄
						if (0 < currentBp)
						{
							ServiceModule.AddLocalPushBattlePoint(watingTime);
						}
						else
						{
							ServiceModule.CancelLocalPushBattlePoint();
						}
					}
					break;
					
				case ItemType.Cp:
					_creaturePoint += reward.value;
					break;
					
				case ItemType.Creature:
				case ItemType.GachaTicket:
				case ItemType.SelectTicketCreature:
					// Creature rewards and creature tickets go through the five-int AddCreature
					// overload, which stores them as Player creatures, marks them new and re-sorts
					// the creature list.
					AddCreature(reward.creature.creature_id
						, reward.creature.creature_data_id
						, reward.creature.level
						, reward.creature.exp
						, reward.creature.skill_level);

					if (!creatureBookData.IsOpenedCreature(reward.creature.creature_data_id))
						_newBookCreatureList.Add(reward.creature.creature_data_id);

					break;
					
				case ItemType.ItemGachaTicket:
				case ItemType.CreatureItem:
				case ItemType.SelectTicketItem:
					// Item rewards are marked new by kind before AddItem stores them.
					AddCreatureItemForNewMark(reward.item);
					AddItem(reward.item);

					if (!itemBookData.IsOpenedItem(reward.item.item_data_id))
						_newBookItemList.Add(reward.item.item_data_id);

					break;
					
				case ItemType.Gem:
					_gem += reward.value;
					break;
					
				case ItemType.Gold:
					// The popup opens when gold is already at the limit or would reach it; the
					// gold is still added afterwards.
					if (TableInitData.GetUserGoldMaxLimit(1) <= _gold ||
					    TableInitData.GetUserGoldMaxLimit(1) <= _gold + reward.value)
					{
						InstancePopup.OpenAndSetPopup("CannotTakeGold", true, 3.0f);
					}
					
					_gold += reward.value;
					break;
					
				case ItemType.Gp:
					_guildPoint += reward.value;
					break;
					
				case ItemType.User_Exp:
					// User experience goes through AddRankExp, which can raise the rank several
					// times in one reward.
					AddRankExp(reward.value);
					break;
					
				case ItemType.RetentionGem:
					break;
					
				case ItemType.SweepTicket:
					// Tickets are capped at the table maximum: with a cap of 10, 8 held and 5
					// granted, the count becomes 10.
					if (TableInitData.GetSweepTicketMaxCount(1) <= _sweep_ticket + reward.value)
					{
						_sweep_ticket = TableInitData.GetSweepTicketMaxCount(1);
					}
					else
					{
						_sweep_ticket += reward.value;
					}
					break;
					
				case ItemType.Token:
					_token += reward.value;
					break;
					
				case ItemType.DC:
					_crystal += reward.value;
					break;
					
				case ItemType.InventoryExpansion:
					// Expansions add slots to the matching inventory, credit the returned gem
					// amount and refresh the full-inventory icon when a contents frame exists.
					_creatureSlotCount += reward.value;
					_gem += reward.expansion_return_gem;
					if (ContentsViewBase._contentsFrame != null)
						ContentsViewBase._contentsFrame.RefreshFullIconInventory();
					break;
					
				case ItemType.WeaponInventoryExpansion:
					_itemWeaponSlotCount += reward.value;
					_gem += reward.expansion_return_gem;
					if (ContentsViewBase._contentsFrame != null)
						ContentsViewBase._contentsFrame.RefreshFullIconInventory();
					break;
					
				case ItemType.ProtectionInventoryExpansion:
					_itemProtectionSlotCount += reward.value;
					_gem += reward.expansion_return_gem;
					if (ContentsViewBase._contentsFrame != null)
						ContentsViewBase._contentsFrame.RefreshFullIconInventory();
					break;
					
				case ItemType.AccessoryInventoryExpansion:
					_itemAccessorySlotCount += reward.value;
					_gem += reward.expansion_return_gem;
					if (ContentsViewBase._contentsFrame != null)
						ContentsViewBase._contentsFrame.RefreshFullIconInventory();
					break;
					
				case ItemType.RuneInventoryExpansion:
					_itemRuneSlotCount += reward.value;
					_gem += reward.expansion_return_gem;
					if (ContentsViewBase._contentsFrame != null)
						ContentsViewBase._contentsFrame.RefreshFullIconInventory();
					break;
					
				case ItemType.AD:
					_adventPoint += reward.value;
					break;
					
				case ItemType.RP:
					_guildRaidPoint += reward.value;
					break;
			}
		}
		
		
		/// <summary>
		/// 내부 사용자 Creature Inventory에 CreatureData를 추가
		/// </summary>
		/// <param name="src">서버 크리쳐 정보</param>
		/// <returns>true: 성공, false: 이미 존재</returns>
		public bool AddCreature(creatures.Creature src)
		{
			CreatureData newCreatureData = new CreatureData(
			                                               src.creature_id,
			                                               src.creature_data_id,
			                                               src.level,
			                                               src.skill_level,
			                                               src.exp,
			                                               src.plus_level,
			                                               src.plus_bonus_rate,
			                                               src.creature_lock,
			                                               src.transcendence_level,
			                                               src.transcendence_exp,
			                                               src.skill_upgrade_level,
			                                               0,
			                                               src.equip_item_id_weapon,
			                                               src.equip_item_id_protection,
			                                               src.equip_item_id_accessory,
			                                               src.equip_item_id_rune);

			// Items are composed right after construction; on a repeated creature id the new
			// object is dropped and false is returned.
			newCreatureData.ComposeItemDataList();

			// 이미 데이터가 있다면 
			if (_invenCreatures.ContainsKey(newCreatureData.creatureId))
			{
				Util.LOG.DebugError("Same key aleady exist in dictionary : creatureid = " + newCreatureData.creatureId);
				return false;
			}

			// The same object goes into the dictionary and the display list, so a change through
			// either is seen by both; the list is not re-sorted here.
			_invenCreatures.Add(newCreatureData.creatureId, newCreatureData);
			_creatureSort.Add(newCreatureData);

			// Equip ids above 0 are recorded as equipped; 0 or less means an empty slot.
			if (newCreatureData.itemEquipWeapon > 0)
				_itemEquipList.Add(newCreatureData.itemEquipWeapon);
			if (newCreatureData.itemEquipProtection > 0)
				_itemEquipList.Add(newCreatureData.itemEquipProtection);
			if (newCreatureData.itemEquipAccessory > 0)
				_itemEquipList.Add(newCreatureData.itemEquipAccessory);
			if (newCreatureData.itemEquipRune > 0)
				_itemEquipList.Add(newCreatureData.itemEquipRune);

			return true;
		}
		
		public void AddCreatureItemForNewMark(ItemData itemdata)
		{
			// Marks an already built item as new by its kind; other kinds are ignored.
			switch(itemdata.type)
			{
			case CreatureItemType.Weapon:
				_newWeaponList.Add(itemdata.itemId);
				break;
				
			case CreatureItemType.Protection:
				_newProtectionList.Add(itemdata.itemId);
				break;
				
			case CreatureItemType.Accessory:
				_newAccesaryList.Add(itemdata.itemId);
				break;
				
			case CreatureItemType.Rune:
				_newRuneList.Add(itemdata.itemId);
				break;
			}
		}
		
		public void AddCreatureItemForNewMark(creatures.Item src)
		{
			// Same marking for a server item, with the kind looked up from the item table by data
			// id.
			switch(TableCreatureItem.GetItemType(src.item_data_id))
			{
			case CreatureItemType.Weapon:
				_newWeaponList.Add(src.item_id);
				break;
				
			case CreatureItemType.Protection:
				_newProtectionList.Add(src.item_id);
				break;
				
			case CreatureItemType.Accessory:
				_newAccesaryList.Add(src.item_id);
				break;
				
			case CreatureItemType.Rune:
				_newRuneList.Add(src.item_id);
				break;
			}
		}
		
		/// <summary>
		/// 내부 사용자 Item Inventory에 ItemData를 추가
		/// </summary>
		/// <param name="src">서버 아이템 정보</param>
		/// <returns>추가된 아이템 정보, 실패시 null</returns>
		public ItemData AddItem(creatures.Item src)
		{
			ItemData newItemData = new ItemData(
			                                   src.item_id,
			                                   src.item_data_id,
			                                   src.level,
			                                   src.exp,
			                                   src.option_data_id,
			                                   src.plus_level,
			                                   src.plus_bonus_rate,
			                                   src.item_lock);
			
			// A repeated id in that kind's dictionary, or a kind outside the four handled, returns
			// null and stores nothing.
			switch (newItemData.type)
			{
				case CreatureItemType.Weapon:
					if (_invenItemWeapon.ContainsKey(newItemData.itemId))
					{
						Util.LOG.DebugError("Same key aleady exist in dictionary : Weapon itemid = " + newItemData.itemId);
						return null;
					}
					
					_invenItemWeapon.Add(newItemData.itemId, newItemData);
					_itemWeaponSort.Add(newItemData);
					// The whole list is re-sorted after each insert, using the last item sort
					// settings.
					_itemWeaponSort.Sort(new SortItem(lastItemSortType, lastItemSortOrder));
					break;
					
				case CreatureItemType.Protection:
					if (_invenItemProtection.ContainsKey(newItemData.itemId))
					{
						Util.LOG.DebugError("Same key aleady exist in dictionary : Protection itemid = " + newItemData.itemId);
						return null;
					}
					
					_invenItemProtection.Add(newItemData.itemId, newItemData);
					_itemProtectionSort.Add(newItemData);
					_itemProtectionSort.Sort(new SortItem(lastItemSortType, lastItemSortOrder));
					break;
					
				case CreatureItemType.Accessory:
					if (_invenItemAccessory.ContainsKey(newItemData.itemId))
					{
						Util.LOG.DebugError("Same key aleady exist in dictionary : Accessory itemid = " + newItemData.itemId);
						return null;
					}
					
					_invenItemAccessory.Add(newItemData.itemId, newItemData);
					_itemAccessorySort.Add(newItemData);
					_itemAccessorySort.Sort(new SortItem(lastItemSortType, lastItemSortOrder));
					break;
					
				case CreatureItemType.Rune:
					if (_invenItemRune.ContainsKey(newItemData.itemId))
					{
						Util.LOG.DebugError("Same key aleady exist in dictionary : Rune itemid = " + newItemData.itemId);
						return null;
					}
					
					_invenItemRune.Add(newItemData.itemId, newItemData);
					_itemRuneSort.Add(newItemData);
					_itemRuneSort.Sort(new SortItem(lastItemSortType, lastItemSortOrder));
					break;
					
				default:
					Util.LOG.DebugError("Same key aleady exist in dictionary : null itemid = " + newItemData.itemId);
					return null;
			}
			// Tab menu icons are refreshed after a successful add when the tab view exists.
			if (ContentsViewBase._tabView != null)
				ContentsViewBase._tabView.MenuIconRefresh();

			return newItemData;
		}
		
		/// <summary>
		/// 내부 사용자 Deck에 Deck을 추가
		/// </summary>
		/// <param name="myinfo">서버 데이터</param>
		public void SetFormationDeckList(creatures.Response.MyInfo myinfo)
		{
			// A missing info or deck list leaves the stored decks and the selected id unchanged.
			if (null == myinfo)
				return;
			if (null == myinfo.decks)
				return;

			_selected_Deck_id = myinfo.selected_deck_id;
			_srcDeckList.Clear();
			// Only the raw decks are kept; SetFormationDeckListData turns them into FormationDeck
			// objects after the creature inventory is loaded.
			_srcDeckList.AddRange(myinfo.decks);
		}

		public void SetFormationDeckListData()
		{
			if (null == _srcDeckList)
				return;

			// With no stored decks, the existing formation decks are kept.
			if (_srcDeckList.Count == 0)
				return;

			_formationDeckList.Clear();

			foreach (creatures.Response.Deck deckData in _srcDeckList)
			{	// deck별 관리하는 FormationDeck 객체 정의
				FormationDeck deck = new FormationDeck(deckData.deck_id);

				// Slots 1 to 4 map to Leader, First, Second and Third. A slot id of 0 or less
				// leaves that position unset, and an id missing from the inventory passes null.
				if (0 < deckData.creature1_id)
					deck.SetFormationDeck(GetCreatureDataAsNo(deckData.creature1_id), Formation.Leader);
					
				if (0 < deckData.creature2_id)
					deck.SetFormationDeck(GetCreatureDataAsNo(deckData.creature2_id), Formation.First);

				if (0 < deckData.creature3_id)
					deck.SetFormationDeck(GetCreatureDataAsNo(deckData.creature3_id), Formation.Second);

				if (0 < deckData.creature4_id)
					deck.SetFormationDeck(GetCreatureDataAsNo(deckData.creature4_id), Formation.Third);
 
				_formationDeckList.Add(deckData.deck_id, deck);
			}
			// The selected id is range-tested against the number of decks and then looked up as a
			// deck_id key.
			if( 0 < _formationDeckList.Count && _selected_Deck_id >= 0 && _selected_Deck_id < _formationDeckList.Count )
			{
				FormationDeck.ChangeCurrentDeck( _formationDeckList[_selected_Deck_id] );
			}
		}
		
		private void RemoveDeck()
		{
			// Removes the entry whose key equals the number of decks minus one;
			// SortedDictionary.Remove does nothing when that key is absent.
			int key = _formationDeckList.Count - 1;
			_formationDeckList.Remove(key);
		}

		private void ChangeRank(int rank)
		{
			// The old rank becomes the previous rank before the new one is stored.
			_userData._prevRank = _userData._rank;
			_userData._rank = rank;

			// A previous rank of -1 with a positive new rank means no earlier rank was known, so
			// the previous rank is set one below the new one. Example: a first load at rank 7
			// gives prevRank 6.
			if (_userData._prevRank == -1 && _userData._rank > 0)
			{
				_userData._prevRank = _userData._rank - 1;
			}
			else if(_userData._prevRank != rank && !Application.isEditor) // 레벨 체크
			{
			    // Outside the editor, a changed rank triggers a UserLevel call on the PG and MJ
			    // market platforms.
			    if( CreaturesConfig.MarketPlatform == MarketPlatform.PG || CreaturesConfig.MarketPlatform == MarketPlatform.MJ)
			    {
			        LoginBoxSDK.instance.UserLevel();
			    }
			}
			
			// get raise base and table
			if (0 < _userData._rank)
			{
				// A positive rank refills action and battle points to that rank's maximum and
				// cancels pending point pushes. This runs on each ChangeRank call, including those
				// from InitUserData, SetMyInfo and each step of AddRankExp.
				_actionPoint = TableUserRank.GetMaxAp(rank);
				_battlePoint = TableUserRank.GetMaxBp(rank);
				ServiceModule.CancelLocalPushActionPoint();
				ServiceModule.CancelLocalPushBattlePoint();
			}
		}
		
		/// <summary>
		/// 내부 사용자 Creature Inventory에 CreatureData를 추가
		/// </summary>
		/// <param name="creatureId">id of creature</param>
		/// <param name="tableIndex">테이블파일의 index</param>
		/// <param name="level">레벨</param>
		/// <param name="creatureType">유저가 소유하는 Player 타입이면 Inventory에 등록 아닐시 null 리턴</param>
		/// <returns>생성된 크리쳐정보 null 이면 등록 실패</returns>
		public CreatureData AddCreature(int creatureId, int tableIndex, int level, CreatureType creatureType, int reinforceLevel = 0)
		{
			// Adds with exp 0 and skill level 1 through the full overload, keeping the given
			// creature type.
			return AddCreature(creatureId, tableIndex, level, 0, 1, creatureType, reinforceLevel);
		}

		/// <summary>
		/// 내부 사용자 Creature Inventory에 CreatureData를 추가
		/// </summary>
		/// <param name="creatureId">id of creature</param>
		/// <param name="tableIndex">테이블파일의 index</param>
		/// <param name="level">레벨</param>
		/// <param name="exp">랜덤, 석상 판매가격등에 쓰입니다.</param>
		/// <param name="skillLevel">스킬 레벨</param>
		/// <returns>생성된 크리쳐정보 null 이면 등록 실패</returns>
		public CreatureData AddCreature(int creatureId, int tableIndex, int level, int exp, int skillLevel, int reinforceLevel = 0, int reinforceBonusPercent = 0, bool isLock = false, int transLevel = 0, int curTransLevelExp = 0)
		{
			// Adds as CreatureType.Player through the full overload.
			return AddCreature(creatureId, tableIndex, level, exp, skillLevel, CreatureType.Player, reinforceLevel, reinforceBonusPercent, isLock, transLevel, curTransLevelExp);
		}

		/// <summary>
		/// 내부 사용자 Creature Inventory에 CreatureData를 추가
		/// </summary>
		/// <param name="creatureId">id of creature</param>
		/// <param name="tableIndex">테이블파일의 index</param>
		/// <param name="level">레벨</param>
		/// <param name="exp">랜덤, 석상 판매가격등에 쓰입니다.</param>
		/// <param name="skillLevel">스킬 레벨</param>
		/// <param name="creatureType">유저가 소유하는 Player 타입이면 Inventory에 등록 아닐시 null 리턴</param>
		/// <returns>생성된 크리쳐정보 null 이면 등록 실패</returns>
		public CreatureData AddCreature(int creatureId, int tableIndex, int level, int exp, int skillLevel, CreatureType creatureType, int reinforceLevel = 0, int reinforceBonusPercent = 0, bool isLock = false, int transLevel = 0, int curTransLevelExp = 0)
		{
			// A negative id is replaced by one from UniqueIDGenerator.
			if (0 > creatureId)
			{
				creatureId = UniqueIDGenerator.instance.GetUniqueID();
			}

			CreatureData newCreatureData = new CreatureData(creatureId, tableIndex, level, skillLevel, exp, reinforceLevel, reinforceBonusPercent, isLock, transLevel, curTransLevelExp);

			// 사용자 게임 내 데이터 관리 그라운드	// PC or NPC or OPPONENT
			if (CreatureType.Player == creatureType)
			{
				// Only Player creatures are stored: they are marked new (and new in the book when
				// needed), added to the dictionary, where Add throws on a repeated id, and the
				// display list is re-sorted. Other types return null without storing anything.
				if (!creatureBookData.IsOpenedCreature(tableIndex))
					_newBookCreatureList.Add(tableIndex);

				_newCreatureList.Add(newCreatureData.creatureId);
				_invenCreatures.Add(newCreatureData.creatureId, newCreatureData);
				_creatureSort.Add(newCreatureData);
				_creatureSort.Sort (new SortCreatures(lastSortType, lastSortOrder));
			}
			else
			{
				return null;
			}

			if( ContentsViewBase._tabView != null )
				ContentsViewBase._tabView.MenuIconRefresh();
			return newCreatureData;
		}
		
		/// <summary>
		/// Add Item To Creature
		/// </summary>
		/// <param name="creatureId">크리쳐 id</param>
		/// <param name="itemId">아이템 id</param>
		public void AddCreatureItem(int creatureId, int itemId)
		{
			// Returns early when the creature or the item is unknown.
			if (!_invenCreatures.ContainsKey(creatureId))
				return;
			
			ItemData item = GetInvenItemDataAsNo(itemId);
			if (item == null)
				return;
				
			// The creature is found in the display list by id so that entry is updated alongside
			// the dictionary entry. Both normally point to the same object, so the paired writes
			// and compositions repeat each other.
			for (int i = 0; i < _creatureSort.Count; i++)
			{
				if (creatureId == _creatureSort[i].creatureId)
				{
					switch (item.type)
					{
						case CreatureItemType.Weapon:
							// An item already in this slot leaves the equipped list, its sort list
							// and the inventory, so the replaced item does not return to the
							// inventory.
							if (_invenCreatures[creatureId].itemEquipWeapon > 0)
							{
								if (_itemEquipList.Contains(_invenCreatures[creatureId].itemEquipWeapon))
									_itemEquipList.Remove(_invenCreatures[creatureId].itemEquipWeapon);
								SortItemDataAsRemove(GetInvenItemDataAsNo(_invenCreatures[creatureId].itemEquipWeapon));
								InvenItemDataAsRemove(_invenCreatures[creatureId].itemEquipWeapon);							
							}
							
							_invenCreatures[creatureId].itemEquipWeapon = item.itemId;
							_creatureSort[i].itemEquipWeapon = item.itemId;

							_invenCreatures[creatureId].ComposeItemDataList();
							_creatureSort[i].ComposeItemDataList();
							break;
							
						case CreatureItemType.Protection:
							if (_invenCreatures[creatureId].itemEquipProtection > 0)
							{
								if (_itemEquipList.Contains(_invenCreatures[creatureId].itemEquipProtection))
									_itemEquipList.Remove(_invenCreatures[creatureId].itemEquipProtection);
								SortItemDataAsRemove(GetInvenItemDataAsNo(_invenCreatures[creatureId].itemEquipProtection));
								InvenItemDataAsRemove(_invenCreatures[creatureId].itemEquipProtection);
							}

							_invenCreatures[creatureId].itemEquipProtection = item.itemId;
							_creatureSort[i].itemEquipProtection = item.itemId;

							_invenCreatures[creatureId].ComposeItemDataList();
							_creatureSort[i].ComposeItemDataList();
							break;
							
						case CreatureItemType.Accessory:
							if (_invenCreatures[creatureId].itemEquipAccessory > 0)
							{
								if (_itemEquipList.Contains(_invenCreatures[creatureId].itemEquipAccessory))
									_itemEquipList.Remove(_invenCreatures[creatureId].itemEquipAccessory);
								SortItemDataAsRemove(GetInvenItemDataAsNo(_invenCreatures[creatureId].itemEquipAccessory));
								InvenItemDataAsRemove(_invenCreatures[creatureId].itemEquipAccessory);
							}

							_invenCreatures[creatureId].itemEquipAccessory = item.itemId;
							_creatureSort[i].itemEquipAccessory = item.itemId;

							_invenCreatures[creatureId].ComposeItemDataList();
							_creatureSort[i].ComposeItemDataList();
							break;
							
						case CreatureItemType.Rune:
							if (_invenCreatures[creatureId].itemEquipRune > 0)
							{
								if (_itemEquipList.Contains(_invenCreatures[creatureId].itemEquipRune))
									_itemEquipList.Remove(_invenCreatures[creatureId].itemEquipRune);
								SortItemDataAsRemove(GetInvenItemDataAsNo(_invenCreatures[creatureId].itemEquipRune));
								InvenItemDataAsRemove(_invenCreatures[creatureId].itemEquipRune);
							}

							_invenCreatures[creatureId].itemEquipRune = item.itemId;
							_creatureSort[i].itemEquipRune = item.itemId;

							_invenCreatures[creatureId].ComposeItemDataList();
							_creatureSort[i].ComposeItemDataList();
							break;
					}
					break;
				}
			}
			
			// The new item is unlocked and recorded as equipped after the search, whether or not
			// the creature was found in the display list.
			item.isLock = false;
			_itemEquipList.Add(item.itemId);
		}
		
        /// <summary>
        /// 내부 사용자 Creature Inventory에 CreatureData를 요청
        /// </summary>
        /// <param name="creatureId">id of creature</param>
        /// <param name="creatureData">null이 리턴됨에 대비</param>
        /// <returns>true: 존재, false: 미존재</returns>
		public bool GetCreatureDataAsNo(int creatureId, out CreatureData creatureData)
		{
			return _invenCreatures.TryGetValue(creatureId, out creatureData);
		}
		
		/// <summary>
		/// 내부 사용자 Creature Inventory에 CreatureData에 MaxLevel 값을 체크한다.
		/// </summary>
		/// <param name="unigueId">id of creature</param>
		/// <returns>T/F</returns>
		public bool MaxLevelCracking(int unigueId)
		{
			bool maxLevel = false;

			CreatureData crea;
			_invenCreatures.TryGetValue(unigueId, out crea);

			// The max level is the table maximum plus the transcendence level: a table maximum of
			// 60 with transcendence 2 gives 62, and only an exact match returns true.
			if( crea.level == TableCreature.GetMaxLevel(crea.tableIndex) + crea.transcendenceLevel )
				maxLevel = true;
	
			return maxLevel;
		}
		
		/// <summary>
		/// 내부 사용자 Creature Inventory에 CreatureData를 요청
		/// </summary>
		/// <param name="creatureId">id of creature</param>
		/// <returns>크리쳐 정보, 없으면 null</returns>
		public CreatureData GetCreatureDataAsNo(int creatureId)
		{
			if (!_invenCreatures.ContainsKey(creatureId))
				return null;
				
			return _invenCreatures[creatureId];
		}
		
		/// <summary>
		/// 내부 사용자 Item Inventory에 ItemData를 요청
		/// </summary>
		/// <param name="itemId">Item id</param>
		/// <returns>아이템 정보, 없으면 null</returns>
		public ItemData GetInvenItemDataAsNo(int itemId)
		{
			// Searches weapon, protection, accessory and rune in turn and returns the first match.
			if (_invenItemWeapon.ContainsKey(itemId))
				return _invenItemWeapon[itemId];
				
			if (_invenItemProtection.ContainsKey(itemId))
				return _invenItemProtection[itemId];
				
			if (_invenItemAccessory.ContainsKey(itemId))
				return _invenItemAccessory[itemId];
				
			if (_invenItemRune.ContainsKey(itemId))
				return _invenItemRune[itemId];
				
			return null;
		}
		
		/// <summary>
		/// 아이템 ID로 인벤토리에 보유중인 갯구수 카운트
		/// </summary>
		/// <param name="index"> 아이템 ID</param>
		/// <returns>보유 갯수</returns>
		public int GetInvenItemCount(int index)
		{
			// Counts items in the four dictionaries whose tableIndex equals the argument, so the
			// argument is compared with the item table index, not with item ids; equipped items
			// are counted too.
			int itemCount = 0;

			IDictionaryEnumerator enumerator = _invenItemWeapon.GetEnumerator();
			while (enumerator.MoveNext())
			{
				ItemData itemweapon = (ItemData)enumerator.Value;
				if (itemweapon.tableIndex != index)
					continue;
	
				itemCount++;
			}
			
			enumerator = _invenItemProtection.GetEnumerator();
			while (enumerator.MoveNext())
			{
				ItemData itemProtection = (ItemData)enumerator.Value;
				if (itemProtection.tableIndex != index)
					continue;
	
				itemCount++;
			}
			
			enumerator = _invenItemAccessory.GetEnumerator();
			while (enumerator.MoveNext())
			{
				ItemData itemAccessory = (ItemData)enumerator.Value;
				if (itemAccessory.tableIndex != index)
					continue;
				
				itemCount++;
			}
			
			enumerator = _invenItemRune.GetEnumerator();
			while (enumerator.MoveNext())
			{
				ItemData itemRune = (ItemData)enumerator.Value;
				if (itemRune.tableIndex != index)
					continue;
				
				itemCount++;
			}

			return itemCount;
		}
		
		/// <summary>
		/// 내부 사용자 Creature Inventory에 CreatureData를 제거 요청
		/// </summary>
		/// <param name="creatureId">크리쳐 id</param>
		/// <returns>true: 삭제 성공, false: 삭제실패</returns>
		public bool InvenCreatureAsRemove(int creatureId)
		{
			// An id of 0 is refused.
			if (creatureId == 0)
				return false;
				
			CreatureData creatureData = GetCreatureDataAsNo(creatureId);
					
			// If any equipped item is locked, the creature is kept and false is returned before
			// anything is removed.
			if (creatureData.itemEquipWeapon > 0 && (GetInvenItemDataAsNo(creatureData.itemEquipWeapon).isLock == true))
				return false;
			if (creatureData.itemEquipProtection > 0 && (GetInvenItemDataAsNo(creatureData.itemEquipProtection).isLock == true))
				return false;
			if (creatureData.itemEquipAccessory > 0 && (GetInvenItemDataAsNo(creatureData.itemEquipAccessory).isLock == true))
				return false;
			if (creatureData.itemEquipRune > 0 && (GetInvenItemDataAsNo(creatureData.itemEquipRune).isLock == true))
				return false;
				
			// Equipped items are deleted together with the creature: each leaves the equipped
			// list, its sort list and its dictionary.
			if (creatureData.itemEquipWeapon > 0)
			{
				_itemEquipList.Remove(creatureData.itemEquipWeapon);
				SortItemDataAsRemove(GetInvenItemDataAsNo(creatureData.itemEquipWeapon));
				InvenItemDataAsRemove(creatureData.itemEquipWeapon);
			}
			if (creatureData.itemEquipProtection > 0)
			{
				_itemEquipList.Remove(creatureData.itemEquipProtection);
				SortItemDataAsRemove(GetInvenItemDataAsNo(creatureData.itemEquipProtection));
				InvenItemDataAsRemove(creatureData.itemEquipProtection);
			}
			if (creatureData.itemEquipAccessory > 0)
			{
				_itemEquipList.Remove(creatureData.itemEquipAccessory);
				SortItemDataAsRemove(GetInvenItemDataAsNo(creatureData.itemEquipAccessory));
				InvenItemDataAsRemove(creatureData.itemEquipAccessory);
			}
			if (creatureData.itemEquipRune > 0)
			{
				_itemEquipList.Remove(creatureData.itemEquipRune);
				SortItemDataAsRemove(GetInvenItemDataAsNo(creatureData.itemEquipRune));
				InvenItemDataAsRemove(creatureData.itemEquipRune);
			}
				
			// The display-list entry is found through the dictionary lookup, so this step must run
			// before the dictionary removal.
			_creatureSort.Remove(GetCreatureDataAsNo(creatureId));
			_invenCreatures.Remove(creatureId);
			
			return true;
		}
		
		/// <summary>
		/// 내부 사용자 Creature Inventory에 CreatureData를 제거 요청
		/// </summary>
		/// <param name="creatureId">크리쳐 id</param>
		/// <param name="itemId">아이템 id</param>
		public void InvenCreatureItemAsRemove(int creatureId, int itemId)
		{
			ItemData item = GetInvenItemDataAsNo(itemId);
			CreatureData creatureData = GetCreatureDataAsNo(creatureId);
			
			if (creatureData == null)
				return;
			
			// Clears only the creature's slot for the item's kind, in the dictionary entry and in
			// matching display entries. The item stays in the inventory and _itemEquipList is not
			// changed here.
			switch (item.type)
			{
				case CreatureItemType.Weapon:
					creatureData.itemEquipWeapon = 0;
					for (int i = 0; creatureSort.Count > i; i++)
					{
						if (creatureSort[i].creatureId == creatureId)
						{
							creatureSort[i].itemEquipWeapon = 0;
						}
					}
					break;
				
				case CreatureItemType.Protection:
					creatureData.itemEquipProtection = 0;
					for (int i = 0; creatureSort.Count > i; i++)
					{
						if (creatureSort[i].creatureId == creatureId)
						{
							creatureSort[i].itemEquipProtection = 0;
						}
					}
					break;
				
				case CreatureItemType.Accessory:
					creatureData.itemEquipAccessory = 0;
					for (int i = 0; creatureSort.Count > i; i++)
					{
						if (creatureSort[i].creatureId == creatureId)
						{
							creatureSort[i].itemEquipAccessory = 0;
						}
					}
					break;
				
				case CreatureItemType.Rune:
					creatureData.itemEquipRune = 0;
					for (int i = 0; creatureSort.Count > i; i++)
					{
						if (creatureSort[i].creatureId == creatureId)
						{
							creatureSort[i].itemEquipRune = 0;
						}
					}
					break;
			}
			creatureData.ComposeItemDataList();
		}
		
		/// <summary>
		/// 내부 사용자 Item Inventory에 ItemData를 제거 요청
		/// </summary>
		/// <param name="itemId">아이템 id</param>
		public void InvenItemDataAsRemove(int itemId)
		{
			// Removes the id from the first dictionary that holds it, in weapon, protection,
			// accessory, rune order.
			if (_invenItemWeapon.ContainsKey(itemId))
				_invenItemWeapon.Remove(itemId);
			else if (_invenItemProtection.ContainsKey(itemId))
				_invenItemProtection.Remove(itemId);
			else if (_invenItemAccessory.ContainsKey(itemId))
				_invenItemAccessory.Remove(itemId);
			else if (_invenItemRune.ContainsKey(itemId))
				_invenItemRune.Remove(itemId);
		}
		
		/// <summary>
		/// 내부 사용자 Item 소팅 List에 관련 아이템을 제거 요청
		/// </summary>
		/// <param name="itemData">아이템 정보</param>
		public void SortItemDataAsRemove(ItemData itemData)
		{
			// Removes the object from the first sort list that contains it.
			if (_itemWeaponSort.Contains(itemData))
				_itemWeaponSort.Remove(itemData);
			else if (_itemProtectionSort.Contains(itemData))
				_itemProtectionSort.Remove(itemData);
			else if (_itemAccessorySort.Contains(itemData))
				_itemAccessorySort.Remove(itemData);
			else if (_itemRuneSort.Contains(itemData))
				_itemRuneSort.Remove(itemData);
		}
		
		/// <summary>
		/// 인벤토리가 가득차는 지 확인(장비아이템용)
		/// </summary>
		/// <param name="inventype">인벤토리 타입</param>
		/// <returns>true: full, false : isn't full</returns>
		public bool IsInvenOver(InventoryType inventype)
		{
			bool isInvenFull = false;
			int slotCount = 0;
			IDictionaryEnumerator tempDit = null;
			
			switch (inventype)
			{
				case InventoryType.CreatureInv:
					// Creature storage is full when the creature count reaches the slot count.
					if (_creatureSlotCount <= _invenCreatures.Count)
					{
						isInvenFull = true;
					}
					break;
				case InventoryType.WeaponInv:
					// Item kinds count only items that are not in _itemEquipList. Example: 50
					// weapon slots with 52 weapons, 3 of them equipped, counts 49, so the weapon
					// inventory is not full.
					tempDit = _invenItemWeapon.GetEnumerator();
					while (tempDit.MoveNext())
					{
						ItemData tempData = (ItemData)tempDit.Value;
						if (_itemEquipList.Contains(tempData.itemId) == true)
						{
							continue;
						}

						slotCount++;
					}
					if (_itemWeaponSlotCount <= slotCount)
					{
						isInvenFull = true;
					}
					break;
				case InventoryType.ProtectionInv:
					tempDit = _invenItemProtection.GetEnumerator();
					while (tempDit.MoveNext())
					{
						ItemData tempData = (ItemData)tempDit.Value;
						if (_itemEquipList.Contains(tempData.itemId) == true)
						{
							continue;
						}

						slotCount++;
					}
					if (_itemProtectionSlotCount <= slotCount)
					{
						isInvenFull = true;
					}
					break;
				case InventoryType.AccessoryInv:
					tempDit = _invenItemAccessory.GetEnumerator();
					while (tempDit.MoveNext())
					{
						ItemData tempData = (ItemData)tempDit.Value;
						if (_itemEquipList.Contains(tempData.itemId) == true)
						{
							continue;
						}

						slotCount++;
					}
					if (_itemAccessorySlotCount <= slotCount)
					{
						isInvenFull = true;
					}
					break;
				case InventoryType.RuneInv:
					tempDit = _invenItemRune.GetEnumerator();
					while (tempDit.MoveNext())
					{
						ItemData tempData = (ItemData)tempDit.Value;
						if (_itemEquipList.Contains(tempData.itemId) == true)
						{
							continue;
						}

						slotCount++;
					}
					if (_itemRuneSlotCount <= slotCount)
					{
						isInvenFull = true;
					}
					break;
			}

			return isInvenFull;
		}
		
		/// <summary>
		/// 인벤토리가 가득차는 지 확인(장비아이템용)
		/// </summary>
		/// <returns>true: full, false : isn't full</returns>
		public bool IsInvenOver()
		{
			// Returns true as soon as creatures or any one item kind is full, using the same
			// counting as the typed overload; slotCount is reset between kinds.
			if (_creatureSlotCount <= _invenCreatures.Count)
			{
				return true;
			}

			int slotCount = 0;

			IDictionaryEnumerator tempDit = _invenItemWeapon.GetEnumerator();
			while (tempDit.MoveNext())
			{
				ItemData tempData = (ItemData)tempDit.Value;
				if (_itemEquipList.Contains(tempData.itemId) == true)
				{
					continue;
				}

				slotCount++;
			}

			if (_itemWeaponSlotCount <= slotCount)
			{
				return true;
			}

			slotCount = 0;

			tempDit = _invenItemProtection.GetEnumerator();
			while (tempDit.MoveNext())
			{
				ItemData tempData = (ItemData)tempDit.Value;
				if (_itemEquipList.Contains(tempData.itemId) == true)
				{
					continue;
				}

				slotCount++;
			}

			if (_itemProtectionSlotCount <= slotCount)
			{
				return true;
			}

			slotCount = 0;

			tempDit = _invenItemAccessory.GetEnumerator();
			while (tempDit.MoveNext())
			{
				ItemData tempData = (ItemData)tempDit.Value;
				if (_itemEquipList.Contains(tempData.itemId) == true)
				{
					continue;
				}

				slotCount++;
			}

			if (_itemAccessorySlotCount <= slotCount)
			{
				return true;
			}

			slotCount = 0;

			tempDit = _invenItemRune.GetEnumerator();
			while (tempDit.MoveNext())
			{
				ItemData tempData = (ItemData)tempDit.Value;
				if (_itemEquipList.Contains(tempData.itemId) == true)
				{
					continue;
				}

				slotCount++;
			}

			if (_itemRuneSlotCount <= slotCount)
			{
				return true;
			}

			return false;
		}
		
		/// <summary>
		/// 활동력 충전시간 갱신 요청
		/// </summary>
		/// <returns>MAXAP 값 or 다음 충전 cooltime</returns>
		public long UpdateActionPoint()
		{
			long remainTime = _chargeApTime;

			// 최대 보유치 이상은 업데이트 중지
			if (_actionPoint >= TableUserRank.GetMaxAp(rank))
				return -1;
			
			// Returns -1 at or above the rank maximum. Otherwise the countdown is the end time
			// minus now; at 0 or below, one point is added, the interval is recomputed with any
			// guild reduction and a full interval is returned. Example: end 1120 at now 1130 gives
			// -10, so one point is added and 300 is returned for a 300-second interval.
			remainTime = _endAPTime.sec - DFTime.GetCurrentTime().sec;
			if (0 >= remainTime)
			{
				AddActionPoint(1);
				SetApChargeTime();
				_endAPTime.SetTime(_chargeApTime);
				remainTime = _chargeApTime;
			}
			
			return remainTime;
		}
		
		public void ResetApEndTime()
		{
			// Restarts the action-point countdown from a full, guild-adjusted interval.
			SetApChargeTime();
			_endAPTime.SetTime(_chargeApTime);
		}

		/// <summary>
		/// 전투력 충전시간 갱신 요청
		/// </summary>
		/// <returns>MAXBP 값 or 다음 충전 cooltime</returns>
		public long UpdateBattlePoint()
		{
			long remainTime = _chargeBpTime;

			// 최대 보유치 이상은 업데이트 중지
			if (_battlePoint >= TableUserRank.GetMaxBp(rank))
				return -1;
			
			// Same countdown as UpdateActionPoint, for battle points and the battle-point maximum.
			remainTime = _endBPTime.sec - DFTime.GetCurrentTime().sec;
			if (0 >= remainTime)
			{
				AddBattlePoint(1);
				SetBpChargeTime();
				_endBPTime.SetTime(_chargeBpTime);
				remainTime = _chargeBpTime;
			}
			
			return remainTime;
		}
		
		public void ResetBpEndTime()
		{
			SetBpChargeTime();
			_endBPTime.SetTime(_chargeBpTime);
		}

		/// <summary>
		/// 활동력 변경 요청
		/// </summary>
		/// <param name="point">증가된 point</param>
		/// <returns>ap 총합</returns>
		public int AddActionPoint(int point)
		{
			// Adds without a cap; a negative point lowers the count.
			_actionPoint += point;
			return _actionPoint;
		}
		
		/// <summary>
		/// 전투력 변경 요청
		/// </summary>
		/// <param name="point">증가된 point</param>
		/// <returns>bp 총합</returns>
		public int AddBattlePoint(int point)
		{
			_battlePoint += point;
			return _battlePoint;
		}
		
		/// <summary>
		/// 랭크 경험치 변경 요청
		/// </summary>
		/// <param name="addExp">증가된 exp</param>
		/// <returns>rank 값</returns>
		public int AddRankExp(int addExp)
		{
			// Experience is added, then each loop step spends the current rank's requirement and
			// raises the rank by one. Example: rank 5 needing 100, with 80 held and 50 added,
			// gives 130, spends 100 and reaches rank 6 with 30; if rank 6 needs 200, the loop
			// stops.
			exp += addExp;
			while (true)
			{
				if (exp < TableUserRank.GetNextExp(rank))
				{
					break;
				}
				
				// At the TableInitData maximum rank, experience is pinned to that rank's
				// requirement and no further rank is gained.
				if (TableInitData.GetMaxUserRank(1) == rank)
				{
					exp = TableUserRank.GetNextExp(rank);
					break;
				}
				
				exp -= TableUserRank.GetNextExp(rank);
				
				// Each step goes through ChangeRank, which also refills action and battle points.
				ChangeRank(rank + 1);
				DirectionFlags.instance.ChageRankDirectionInfo(rank+1);
			}
			return rank;
		}

		/// <summary>
		/// CreatureNo List For Sorting
		/// </summary>
		/// <param name="idList">정렬할 크리쳐 id 리스트</param>
		/// <param name="sortType">정렬 기준</param>
		public void MakeCreatureNoListForSort(List<int> idList, InvenSortType sortType)
		{
			// Builds a multi-key order by running single-key passes from least to most important.
			// MakeSingleSorting swaps only on a strict difference, so later passes keep the order
			// of equal entries and earlier keys act as tie-breakers. Example for Cost: equal costs
			// stay ordered by element, then rarity, then grade, then level.
			switch (sortType)
			{
				case InvenSortType.Cost:
					MakeSingleSorting(idList, InvenSortType.Level);
					MakeSingleSorting(idList, InvenSortType.Grade);
					MakeSingleSorting(idList, InvenSortType.Rarity);
					MakeSingleSorting(idList, InvenSortType.Elemental);
					MakeSingleSorting(idList, InvenSortType.Cost);
					break;
					
				case InvenSortType.Elemental:
					MakeSingleSorting(idList, InvenSortType.Level);
					MakeSingleSorting(idList, InvenSortType.Grade);
					MakeSingleSorting(idList, InvenSortType.Rarity);
					MakeSingleSorting(idList, InvenSortType.Cost);
					MakeSingleSorting(idList, InvenSortType.Elemental);
					break;
					
				case InvenSortType.Level:
					MakeSingleSorting(idList, InvenSortType.Grade);
					MakeSingleSorting(idList, InvenSortType.Rarity);
					MakeSingleSorting(idList, InvenSortType.Cost);
					MakeSingleSorting(idList, InvenSortType.Elemental);
					MakeSingleSorting(idList, InvenSortType.Level);
					break;
					
				case InvenSortType.Rarity:
					MakeSingleSorting(idList, InvenSortType.Level);
					MakeSingleSorting(idList, InvenSortType.Grade);
					MakeSingleSorting(idList, InvenSortType.Cost);
					MakeSingleSorting(idList, InvenSortType.Elemental);
					MakeSingleSorting(idList, InvenSortType.Rarity);
					break;
					
				case InvenSortType.Grade:
					MakeSingleSorting(idList, InvenSortType.Level);
					MakeSingleSorting(idList, InvenSortType.Rarity);
					MakeSingleSorting(idList, InvenSortType.Cost);
					MakeSingleSorting(idList, InvenSortType.Elemental);
					MakeSingleSorting(idList, InvenSortType.Grade);
					break;
					
				// Other sort types leave the list unchanged.
				default:
					break;
			}
		}
		
		/// <summary>
		/// new creatrue and item list, clear
		/// </summary>
		public void ClearNewCreatureItemList(InventoryType inventorytype)
		{
			// Only the four item kinds are handled; CreatureInv and other values change nothing.
			switch (inventorytype)
			{
				case InventoryType.WeaponInv:
					_newWeaponList.Clear();
					break;
					
				case InventoryType.ProtectionInv:
					_newProtectionList.Clear();
					break;
					
				case InventoryType.AccessoryInv:
					_newAccesaryList.Clear();
					break;
					
				case InventoryType.RuneInv:
					_newRuneList.Clear();
					break;
			}
		}
		
		private void MakeSingleSorting (List<int> idList, InvenSortType sortType)
		{
			// Bubble sort over creature ids, running idList.Count passes of adjacent comparisons
			// with each id looked up in the inventory. Cost, level, rarity and grade end highest
			// first; element, and the default case by raw id, end lowest first.
			for (int j = 0; j < idList.Count; j++)
			{
				for (int i = 0; i < idList.Count - 1; i++)
				{
					CreatureData creatureData1 = GetCreatureDataAsNo(idList[i]);
					CreatureData creatureData2 = GetCreatureDataAsNo(idList[i + 1]);

					switch (sortType)
					{
						case InvenSortType.Cost:
							int tempCost1 = TableCreature.GetCost(creatureData1.tableIndex);
							int tempCost2 = TableCreature.GetCost(creatureData2.tableIndex);
							if (tempCost1 < tempCost2)
							{
								// Three XOR steps exchange the two neighbouring ids without a
								// temporary; this works because the two list positions are
								// distinct.
								idList[i] = idList[i] ^ idList[i + 1];
								idList[i + 1] = idList[i] ^ idList[i + 1];
								idList[i] = idList[i] ^ idList[i + 1];
							}
							break;
							
						case InvenSortType.Elemental:
							if (creatureData1.elemental > creatureData2.elemental)
							{
								idList[i] = idList[i] ^ idList[i + 1];
								idList[i + 1] = idList[i] ^ idList[i + 1];
								idList[i] = idList[i] ^ idList[i + 1];
							}
							break;
							
						case InvenSortType.Level:
							if (creatureData1.level < creatureData2.level)
							{
								idList[i] = idList[i] ^ idList[i + 1];
								idList[i + 1] = idList[i] ^ idList[i + 1];
								idList[i] = idList[i] ^ idList[i + 1];
							}
							break;
							
						case InvenSortType.Rarity:
							int tempRarity1 = TableCreature.GetRarity(creatureData1.tableIndex);
							int tempRarity2 = TableCreature.GetRarity(creatureData2.tableIndex);
							if (tempRarity1 < tempRarity2)
							{
								idList[i] = idList[i] ^ idList[i + 1];
								idList[i + 1] = idList[i] ^ idList[i + 1];
								idList[i] = idList[i] ^ idList[i + 1];
							}
							break;
							
						case InvenSortType.Grade:
							int tempGrade1 = (int)TableCreature.GetGradeType(creatureData1.tableIndex);
							int tempGrade2 = (int)TableCreature.GetGradeType(creatureData2.tableIndex);
							if (tempGrade1 < tempGrade2)
							{
								idList[i] = idList[i] ^ idList[i + 1];
								idList[i + 1] = idList[i] ^ idList[i + 1];
								idList[i] = idList[i] ^ idList[i + 1];
							}
							break;
							
						default:
							if (idList[i] > idList[i + 1])
							{
								idList[i] = idList[i] ^ idList[i + 1];
								idList[i + 1] = idList[i] ^ idList[i + 1];
								idList[i] = idList[i] ^ idList[i + 1];
							}
							break;
					}
				}
			}
		}
		
		public int guildId
		{
			get { return _guildId; }
			set { _guildId = value; }
		}
		
		public GuildData guildData
		{
			get { return _guildData; }
		}
		
		public bool isRecievedData
		{
			get
			{ 
				// True when no guild data is held.
				return ( _guildData == null ) ? true : false;
			}
		}

		public GuildData SetGuildData(creatures.Response.GuildInfo info)
		{
			if (null == info)
			{	// Guild 정보가 사라졌다.
				// With no info the guild is treated as gone. Nothing happens if there was no guild
				// data; otherwise some settings on the old object are reset, the data and guild
				// chat are dropped, and the guild id and requested creature id return to -1.
				if (null == _guildData)
					return null;

				// 정리한다.
				_guildData.rankLimit = 0;
				_guildData.ladderLimit = 0;
				_guildData.emblem = 1;
				_guildData.isPublic = true;
				_guildData = null;
                _guildChatList.Clear();
				_guildId = -1;
				_requestedCreatureId = -1;

				return null;
			}

			_guildId = info.guild_id;
			// A new GuildData replaces the old one on each non-null call, while guild chat keeps
			// its earlier entries.
			_guildData = new GuildData(info);

			if (null != info.chat_list)
			{
				foreach (creatures.Response.ChatMessage chatInfo in info.chat_list)
				{
					ChatData newChatData = new ChatData(chatInfo, true);
					// SortedDictionary.Add throws if a chat id is already present.
					_guildChatList.Add(newChatData.chatId, newChatData);
				}
			}

			if (null != info.modified_chat_list)
			{
				// Keys are gathered first because removing from _guildChatList while enumerating
				// its Keys would make the enumerator throw.
				List<long> removedKey = new List<long>();
				
				// Four passes collect join, accept, reject and support request messages; all of
				// them are then removed and replaced by the modified list.
				foreach (long key in _guildChatList.Keys)
				{
					if (_guildChatList[key].parsingType == MessageParsingType.JoinRequest)
						removedKey.Add(_guildChatList[key].chatId);
				}
				
				foreach (long key in _guildChatList.Keys)
				{
					if (_guildChatList[key].parsingType == MessageParsingType.AcceptRequest)
						removedKey.Add(_guildChatList[key].chatId);
				}

				foreach (long key in _guildChatList.Keys)
				{
					if (_guildChatList[key].parsingType == MessageParsingType.RejectRequest)
						removedKey.Add(_guildChatList[key].chatId);
				}

				foreach (long key in _guildChatList.Keys)
				{
					if (_guildChatList[key].parsingType == MessageParsingType.SupportRequest)
						removedKey.Add(_guildChatList[key].chatId);
				}
				
				for(int key = 0; key < removedKey.Count; key++)
				{
					_guildChatList.Remove(removedKey[key]);
				}

				foreach (creatures.Response.ChatMessage chatInfo in info.modified_chat_list)
				{
					ChatData newChatData = new ChatData(chatInfo, true);
					_guildChatList.Add(newChatData.chatId, newChatData);
				}
			}

			return _guildData;
		}

		public List<RaidData> SetRaidList(List<creatures.Response.RaidInfo> list)
		{
			// Without a guild it warns and returns null, keeping the old raid list. With a guild
			// the list is cleared first, so a null argument leaves it empty and returns null.
			if (0 > _guildId)
			{
				UnityEngine.Debug.LogWarning("No have a guild.");
				return null;
			}

			_raidDataList.Clear();
			if (null == list)
			{
				return null;
			}

			foreach (creatures.Response.RaidInfo raid in list)
			{
				RaidData newRaidData = new RaidData(raid);
				_raidDataList.Add(newRaidData);
			}

			return _raidDataList;
		}

		public void SetApChargeTime()
		{
			// Starts from the table interval. In a guild, the first assist ability of the AP
			// increase type subtracts its ratio as a percentage, rounded down. Example: 300
			// seconds with a ratio of 10 gives 300 - floor(30) = 270. _guildData must be set
			// whenever _guildId is above 0.
			int apChargeTime = TableInitData.GetApChargeTime(1);
			// 길드활동력소요시간감소 어빌리티 적용
			if (_guildId > 0)
			{
				foreach (int key in _guildData.guildAbilityList.Keys)
				{
					if (TableGuildAbility.GetAbilityType(key) == GuildAbilityType.AssistAbility)
					{
						if (TableGuildAssistAbility.GetSkillSecondaryType(TableGuildAbility.GetGuildAbilityIndex(key)) == SubAbilityType.ApIncreaseRatio)
						{
							apChargeTime -= Mathf.FloorToInt(apChargeTime * (Util.GameContents.GetGuildAssistAbilityRatio(TableGuildAbility.GetGuildAbilityIndex(key), _guildData.guildAbilityList[key]) * 0.01f));
							break;
						}
					}
				}
			}
			
			// Stores the interval and restarts the countdown from it.
			_chargeApTime = apChargeTime;
			_endAPTime.SetTime(_chargeApTime);
		}
		
		public void SetBpChargeTime()
		{
			// Same calculation for battle points, using the BP increase assist ability.
			int bpChargeTime = TableInitData.GetBpChargeTime(1);
			// 길드활동력소요시간감소 어빌리티 적용
			if (_guildId > 0)
			{
				foreach (int key in _guildData.guildAbilityList.Keys)
				{
					if (TableGuildAbility.GetAbilityType(key) == GuildAbilityType.AssistAbility)
					{
						if (TableGuildAssistAbility.GetSkillSecondaryType(TableGuildAbility.GetGuildAbilityIndex(key)) == SubAbilityType.BpIncareseRatio)
						{
							bpChargeTime -= Mathf.FloorToInt(bpChargeTime * (Util.GameContents.GetGuildAssistAbilityRatio(TableGuildAbility.GetGuildAbilityIndex(key), _guildData.guildAbilityList[key]) * 0.01f));
							break;
						}
					}
				}
			}
			
			_chargeBpTime = bpChargeTime;
			_endBPTime.SetTime(_chargeBpTime);
		}

		public bool isFreeSeason { get { return _isFreeSeason; } }
		public long seasonStartTime { get { return _seasonStartTime; } }
		public long seasonRemainTime { get { return _seasonRemainTime; } }
		public long leaguePastTicks { get { return _leaguePastTicks; } set { _leaguePastTicks = value; } }
		public void SetDuelResultData(creatures.Response.DuelResult result)
		{
			// League number and totals are overwritten; the streak count changes only when
			// straight_win is true, otherwise the old value stays.
			_userData._leagueTableNo		= result.league;
			_userData._win					= result.win;
			_userData._lose					= result.lose;

			if (result.straight_win == true)
				_userData._successiveVictoryCount = result.straight_count;
		}

        public void SetNewSeasonData(creatures.Response msg)
        {
			// A new season takes the season times and ladder score from the server and resets wins
			// and losses to 0 and the league number to 1.
			_seasonStartTime				= msg.season_start_time;
			_seasonRemainTime				= msg.season_remain_time;
			_userData._ladderPoint			= msg.ladder_score;
			_userData._win					= 0;
			_userData._lose					= 0;
			_userData._leagueTableNo		= 1;
        }

		public bool isGetFriendList
		{
			get { return _isGetFriendList; }
			set { _isGetFriendList = value; }
		}
		
		public List<FriendSimpleData> friendList
		{
			get { return _friendList; }
		}
		
		public List<FriendSimpleData> SetFriendList(List<creatures.Response.FriendInfo> list)
		{
			// The list is cleared first, so a null argument leaves it empty and returns null.
			_friendList.Clear();
			if (null == list)
			{
				return null;
			}
			
			foreach (creatures.Response.FriendInfo friend in list)
			{
				FriendSimpleData newFriendData = new FriendSimpleData(friend);
				_friendList.Add(newFriendData);
			}
			
			return _friendList;
		}
		
		/// <summary>
		/// Snapshot of one guild built from a GuildInfo response, including the player's own member
		/// level, guild abilities and master-shop state.
		/// </summary>
		public class GuildData
		{
			private string _name = "Creatures Guild";
			/// <summary>
			/// _ranking stays -1 unless it is set through its property; the constructor does not
			/// fill it.
			/// </summary>
			private int _ranking = -1;
			private string _masterName = "Creatures Master";
			private int _masterId = 0;
			private LeagueType _masterLeagueType;
			private GuildMemberLevel _memberGrade = GuildMemberLevel.Normal;
			private int _memberCount = 0;
			private bool _hasApplicants;
			private DFTime _createDate = new DFTime();
			
			private string _notice = string.Empty;
			private bool _isPublic = true;
			private int _rankLimit = 0;
			private int _ladderLimit = 0;
			private int _emblem = 1;
			
			private int _currentFixedRaidNo = 0;
			private int _todayAttendanceCount = 0;
			private int _yesterdayAttendanceCount = 0;
			private bool _isTodayAttendance = false;

			private int _guildLevel = 0;
			private long _guildExp = 0;
			private long _guildGold = 0;
			private long _guildDonateGold = 0;

			private List<int> _equipAbilityList = new List<int>();
			private List<long> _changeDelaySecond = new List<long>();
			private List<System.DateTime> _changeDelayTime = new List<System.DateTime>();

			/// <summary>
			/// Keyed by guild ability table key, with the ability level as value; SetApChargeTime
			/// and SetBpChargeTime read it to shorten point charging.
			/// </summary>
			private Dictionary<int, int> _guildAbilityList = new Dictionary<int, int>();
			
			// key: table index, value: enable
			private Dictionary<int, bool> _shopMasterShopEnableList = new Dictionary<int, bool>();
			
			// key: table index, value: remain count
			private Dictionary<int, int> _shopMasterShopRemainCountList = new Dictionary<int, int>();
			
			public GuildData(creatures.Response.GuildInfo info)
			{
				_name = info.guild_name;
				_masterId = info.master_id;
				_masterName = info.master_name;
				_emblem = info.mark;
				_isPublic = info.auto_joining;
				_memberCount = info.member_count;
				_rankLimit = info.rank_condition;
				_ladderLimit = info.ladder_score_condition;

				_notice = info.notice;
				_currentFixedRaidNo = info.fixed_raid_list_no;
				_todayAttendanceCount = info.attendance_count;
				_yesterdayAttendanceCount = info.last_attendance_count;
				_isTodayAttendance = info.attended;

				_memberGrade = (GuildMemberLevel)info.my_member_level;
				_guildLevel = info.level;
				_guildExp = info.exp;
				_guildGold = info.gold;
				_guildDonateGold = info.donation_gold;
				
				_equipAbilityList.Clear();
				_equipAbilityList.AddRange(info.ability_slot);

				_changeDelaySecond.Clear();
				_changeDelaySecond.AddRange(info.last_ability_time);
				
				// Each delay in seconds becomes an absolute local time by adding it to
				// DateTime.Now at construction.
				_changeDelayTime.Clear();
				for (int i = 0; i < _changeDelaySecond.Count; i++)
					_changeDelayTime.Add(System.DateTime.Now.AddSeconds(_changeDelaySecond[i]));
				
				_guildAbilityList.Clear();
				// ability_index and ability_level are parallel lists: ability i has level i, so
				// ability_level must be at least as long, and a repeated index makes Add throw.
				for(int i = 0; i < info.ability_index.Count; i++)
				{
					_guildAbilityList.Add(info.ability_index[i], info.ability_level[i]);
				}
			}
			
			public string name 
			{ 
				get { return _name; }
				set { _name = value; }
			}

			public int ranking
			{
				get { return _ranking; }
				set { _ranking = value; }
			}
			
			public string masterName
			{
				get { return _masterName; }
				set { _masterName = value; }
			}
			
			public int masterId
			{
				get { return _masterId; }
				set { _masterId = value; }
			}

			public int memberCount
			{
				get { return _memberCount; }
				set { _memberCount = value; }
			}

			public bool hasApplicants
			{
				get { return _hasApplicants; }
				set { _hasApplicants = value; }
			}

			public string notice
			{
				get { return _notice; }
				set { _notice = value; }
			}

			public GuildMemberLevel memberType 
			{
				get { return _memberGrade; }
				set { _memberGrade = value; }
			}
			
			public bool isPublic
			{
				get { return _isPublic; }
				set { _isPublic = value; }
			}
			
			public int rankLimit
			{
				get { return _rankLimit; }
				set { _rankLimit = value; }
			}

			public int ladderLimit
			{
				get { return _ladderLimit; }
				set { _ladderLimit = value; }
			}
			
			public int emblem
			{
				get { return _emblem; }
				set { _emblem = value; }
			}
			
			public int currentFixedRaidNo
			{
				get { return _currentFixedRaidNo; }
			}
			
			public int todayAttendanceCount
			{
				get { return _todayAttendanceCount; }
				set { _todayAttendanceCount = value; }
			}
			
			public int yesterdayAttendanceCount
			{
				get{ return _yesterdayAttendanceCount; }
			}
			
			public bool isTodayAttendance
			{
				get{ return _isTodayAttendance; }
				set { _isTodayAttendance = value; }
			}
			
			public DFTime createDate
			{
				get { return _createDate; }
			}

			public int memberCountLimit
			{
				// The limit comes from TableInitData row 1.
				get { return TableInitData.GetGuildMaxMember(1); }
			}

			public int guildLevel
			{
				get { return _guildLevel; }
				set { _guildLevel = value; }
			}
			
			public long guildExp
			{
				get { return _guildExp; }
				set { _guildExp = value; }
			}
			
			public long guildGold
			{
				get { return _guildGold; }
				set { _guildGold = value; }
			}
			
			public long guildDonateGold
			{
				get { return _guildDonateGold; }
				set { _guildDonateGold = value; }
			}

			public List<int> equipAbilityList
			{
				get{ return _equipAbilityList; }
			}

			public List<long> changeDelaySecond
			{
				get{return _changeDelaySecond;}
			}

			public List<System.DateTime> changeDelayTime
			{
				get{return _changeDelayTime;}
			}
			
			public Dictionary<int, int> guildAbilityList
			{
				get{ return _guildAbilityList; }
			}
			
			public Dictionary<int, bool> shopMasterShopEnableList
			{
				get { return _shopMasterShopEnableList; }
			}
			
			public Dictionary<int, int> shopMasterShopRemainCountList
			{
				get { return _shopMasterShopRemainCountList; }
			}
			
			
			public void SetMasterShop(creatures.Response.GuildInfo info)
			{
				// master_shop_ids, master_shop_enabled and master_shop_remain_count are parallel
				// lists; both dictionaries are rebuilt keyed by shop table index, and a repeated
				// id makes Add throw.
				_shopMasterShopEnableList.Clear();
				_shopMasterShopRemainCountList.Clear();
				
				for (int i = 0; i < info.master_shop_ids.Count; i++)
				{
					_shopMasterShopEnableList.Add(info.master_shop_ids[i], info.master_shop_enabled[i]);
					_shopMasterShopRemainCountList.Add(info.master_shop_ids[i], info.master_shop_remain_count[i]);
				}
			}
		}
		#endregion
	}
}
