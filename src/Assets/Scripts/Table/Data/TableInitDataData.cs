/*
 * Turns one row of text cells, already split into an array, into a fixed set of typed settings and
 * exposes them through read-only properties. The constructor reads the array by position, from
 * index 0 through 196, and converts each cell in one of three ways. Most cells go through
 * Convert.ToInt32, six go through Convert.ToSingle with the invariant culture, and two are stored
 * as raw strings. Three runs of adjacent cells are gathered into lists, and any cell holding
 * exactly "-1" in those runs is dropped instead of added. After construction no member here
 * reassigns a field, so each instance is a snapshot of its row; only the three lists can still
 * change, through the references their getters return.
 */
using System.Collections.Generic;
using System;
using System.Globalization;

namespace Creatures
{
    /// <summary>
    /// Every field is protected and has a public getter-only property, so after the constructor
    /// finishes only a derived class can change a field. There is no parameterless constructor, so
    /// an instance exists only for a row whose cells were all converted without an exception.
    /// </summary>
    public class TableInitDataData
    {
        /// <summary>
        /// _no comes from index 0, the first cell of the row. Nothing in this class checks it for
        /// uniqueness, so two rows with the same value give two independent instances.
        /// </summary>
        protected int _no;
        protected int _apChargeTime;
        protected int _bpChargeTime;
        protected int _gold;
        protected int _cp;
        protected int _gem;
        protected int _startRegion;
        protected int _startDungeon;
        protected int _startRuins;
        protected int _inventorySize;
        protected int _deckSize;
        protected int _fieldSkillListCount;
        protected int _startGetExp;
        protected int _tutorialDefaultRegionNo;
        protected int _startLeagueInfo;
        protected int _startMMR;
        protected int _startLadderPoint;
        protected int _battleReadyTime;
        protected int _turnLimitTime;
        protected int _battleMaxListCount;
        /// <summary>
        /// The three match-range fields are the first float cells, at indices 20, 21 and 22. A
        /// value such as 1.25 is valid here, but the same text in any neighbouring integer cell
        /// would make Convert.ToInt32 throw FormatException.
        /// </summary>
        protected float _matchRangeDefaultRatio;
        protected float _matchRangeAddRatio;
        protected float _matchRangeMaximumRatio;
        protected int _matchWaitingTime;
        protected int _matchBotStandbyTime;
        protected int _pvpDefaultRegionNo;
        protected int _highLeagueInfo;
        protected int _preseasonBattleFieldNo;
        protected int _pVPEnergyChargeMulti;
        protected int _guildGenerableRank;
        protected int _guildMaxMember;
        protected int _guildMaxNoticeCount;
        protected int _guildMarkPrefabName;
        protected int _guildMaxListCount;
        protected int _guildMaxRequestCount;
        protected int _guildContributionMaxCount;
        protected int _guildMaxLogListCount;
        protected int _guildRaidHistoryMaxCount;
        protected int _guildRaidGiveKeyCooldown;
        protected int _guildShareCooldown;
        protected int _guildEnforceSupportMaxCount;
        protected int _guildEnforceRequestMinCount;
        protected int _guildEnforceRequestMaxCount;
        protected int _guildEnforceRequestCooldown;
        protected int _raidDefaultRegionNo;
        protected int _guildContributionSummonRaid;
        protected int _guildContributionEnforceRequest;
        protected int _guildContributionRaidDealing;
        protected int _cpGachaDefaultNo;
        protected int _gemGachaDefaultNo;
        protected int _gachaBonusNo;
        protected int _secondGachaBonusNo;
        protected int _gachaBonusCount;
        protected int _bonusCountResetRarity;
        protected int _gachaDefaultNo;
        /// <summary>
        /// Filled from up to four cells, indices 55 through 58, in index order. A slot whose text
        /// is exactly "-1" is skipped, so the list holds zero to four entries, and an entry's
        /// position need not match the cell it came from. The field initializer creates the list
        /// before the constructor body runs, so it is not null after construction even when all
        /// four slots are skipped.
        /// </summary>
        protected List<int> _dealingForGradeList = new List<int>();
        protected int _fixedRaidListNo;
        protected int _friendAccompanyCooldown;
        protected int _friendAccompanyLimitCount;
        protected int _friendReward;
        protected int _enforceRateTableNo;
        protected int _collectionMaxCount;
        protected int _upgradeCreatureMaxCount;
        protected int _defaultEnergyChargeAmount;
        protected int _requestEnforceRateTableNo;
        /// <summary>
        /// _sameElementalBonusExpMulti and _requestUpgradeBonusExpMulti come from float cells 68
        /// and 69 and are parsed with the invariant culture, like the other float fields.
        /// </summary>
        protected float _sameElementalBonusExpMulti;
        protected float _requestUpgradeBonusExpMulti;
        protected int _startVipGrade;
        /// <summary>
        /// _defaultCriticalRate comes from index 71, the last cell parsed as a float. Every float
        /// field in the class is read the same way, through Convert.ToSingle with
        /// CultureInfo.InvariantCulture.
        /// </summary>
        protected float _defaultCriticalRate;
        protected int _wholeChattingDefaultCount;
        protected int _inventoryIncreaseSize;
        protected int _monthlyRewardNo;
        protected int _dailyAttendanceRewardNo;
        protected int _comeBackRewardNo;
        protected int _gameTipRenewalTime;
        protected int _maxMixableRarity;
        /// <summary>
        /// Filled from indices 79 and 80 with the same "-1" skip rule as _dealingForGradeList, so
        /// it ends with zero, one or two entries.
        /// </summary>
        protected List<int> _connectSNSPopupActivateList = new List<int>();
        protected int _instantPopupDurationTime;
        protected int _tutorialMixNo;
        protected int _startUserRewardNo;
        protected int _maxBuffCount;
        protected int _startChallengeArenaRegionNo;
        protected int _challengeArenaLimitTime;
        protected int _startChallengeTowerRegionNo;
        protected int _startChallengeTowerdungeonNo;
        protected int _chTwTryCount;
        protected int _chTwGoldSweep;
        protected int _challengeArenaMaxWaveCount;
        protected int _challengeArenaMaxFieldCount;
        protected int _dailyRouletteRewardNo;
        protected int _bonusRouletteRewardNo;
        protected int _bonusRouletteCountByConsumeGem;
        protected int _bonusRouletteDefaultCount;
        /// <summary>
        /// Filled from indices 97, 98 and 99 with the "-1" skip rule. For example, cells "10",
        /// "-1", "22" leave the list as [10, 22], so its second entry came from index 99, not 98.
        /// </summary>
        protected List<int> _dailyRouletteinitializationTimeList = new List<int>();
        protected int _dailyRouletteUseableTime;
        protected int _gemRouletteRewardNo;
        protected int _friendDailyPresentAp;
        protected int _requestMakeAFriendCount;
        protected int _requestTakeAFriendCount;
        protected int _dailyDeleteFriendCount;
        protected int _serchFriendStandardRank;
        protected int _recommendFriendMinRank;
        protected int _friendPresentResetTime;
        protected int _sweepTicketMaxCount;
        protected int _recommendFriendRefreshTime;
        protected int _recommendFriendShowUpMaxCount;
        protected int _startHardModeRegionNo;
        protected int _startHardModeDungeonNo;
        protected int _pvPChattingDelayTime;
        protected int _eventGachaShopNo;
        protected int _startWorldNo;
        protected int _startHardModeWorldNo;
        protected int _inviteFriendMaxCount;
        protected int _recommendRewardStartNo;
        protected int _startRuinsWorldNo;
        protected int _startAdventWorldNo;
        protected int _startTutorialWorldNo;
        protected int _startTutorialRegionNo;
        protected int _endDungeonNo;
        protected int _openGiuldRank;
        protected int _openPvpRank;
        protected int _openRuinsRank;
        protected int _openAdventRank;
        protected int _openChallengeArenaRank;
        protected int _openChallengeTowerRank;
        protected int _pvpSeasonTermSec;
        protected int _returnRetentionBoxTime;
        protected int _dialogPassTimeSec;
        protected int _openRecommandUserRank;
        protected int _facebookMaxInviteCount;
        protected int _pvpForceBotMatchingLeaguePoint;
        protected int _freeGemGachaCoolTimeSec;
        protected int _freeCpGachaCoolTimeSec;
        protected int _specialRouletteDefaultTable;
        protected int _userGoldMaxLimit;
        protected int _creatureBookMaxSlotCount;
        protected int _itemBookMaxSlotCount;
        /// <summary>
        /// _mainBGPrefabName and _mainEffectPrefabName are the only string fields. They are copied
        /// from indices 143 and 144 with no conversion or trimming, so surrounding whitespace, or a
        /// "-1" cell, is kept exactly as written.
        /// </summary>
        protected string _mainBGPrefabName;
        protected string _mainEffectPrefabName;
        /// <summary>
        /// _mainEffectPrefabCount follows the two string cells and is parsed as an integer from
        /// index 145.
        /// </summary>
        protected int _mainEffectPrefabCount;
        protected int _highUpgradeSetValue;
        protected int _creatureBookFilterRarityMax;
        protected int _grownUpPackageStartIndex;
        protected int _adventurePackageStartIndex;
        protected int _acquiredRubyTreasureMinMultiple;
        protected int _acquiredRubyTreasureMaxMultiple;
        protected int _maxTranscendCount;
        protected int _startHellModeWorldNo;
        protected int _startHellModeRegionNo;
        protected int _startHellModeDungeonNo;
        protected int _endHardDungeonNo;
        protected int _creatureInventoryExpansion;
        protected int _weaponItemInventoryExpansion;
        protected int _protectInventoryExpansion;
        protected int _accesorryInventoryExpansion;
        protected int _runeInventoryExpansion;
        protected int _dedicatedInventoryExpansion;
        protected int _raidKeyBronze;
        protected int _raidKeySilver;
        protected int _raidKeyGold;
        protected int _upgradeItemMaxCount;
        protected int _afterResetPvpAndRequiredGame;
        protected int _minMixableRarity;
        protected int _gemItemGachaDefaultNo;
        protected int _gemItemGachaBonusNo;
        protected int _secondGemItemGachaBonusNo;
        protected int _freeGemItemGachaCoolTimeSec;
        protected int _eventAllItemGachaShopNo;
        protected int _eventWeaponItemGachaShopNo;
        protected int _eventProtectionItemGachaShopNo;
        protected int _eventAccessoryItemGachaShopNo;
        protected int _eventRuneItemGachaShopNo;
        protected int _eventWPAItemGachaShopNo;
        protected int _freeCpGachaIndex;
        protected int _freeGemCreatureGachaIndex;
        protected int _freeGemItemGachaIndex;
        protected int _runeUnlockTranscendenceCount;
        protected int _welcomeRewardStartNo;
        protected int _maxUserRank;
        protected int _pvPResetMinLadderScore;
        protected int _pvPResetMaxLadderScore;
        protected int _highItemUpgradeSetValue;
        protected int _dailyRetentionReward;
        protected int _gachaPushGemValue1;
        protected int _gachaPushGemValue2;
        protected int _firstPurchaseResetDate;
        protected int _challengeArenaLimitTurn;
        protected int _lastHellWorldNo;
        protected int _lastHellRegionNo;
        protected int _lastHellDungeonNo;
        /// <summary>
        /// _suddenDeathStartTurn is the last field and reads index 196, the highest index the
        /// constructor touches.
        /// </summary>
        protected int _suddenDeathStartTurn;

        /// <summary>
        /// The caller must have already split one row into cells. The array needs at least 197
        /// elements because index 196 is read; a shorter array throws IndexOutOfRangeException at
        /// the first missing index, and extra trailing elements are ignored. Cells are matched
        /// purely by position, so inserting a cell in the source row shifts every later index, and
        /// each following assignment must be renumbered to match.
        /// </summary>
        public TableInitDataData(string[] splitData)
        {
            // Integer cells go through Convert.ToInt32(string), which uses the current culture,
            // accepts surrounding whitespace and a sign, and returns 0 for a null cell. It throws
            // FormatException for text such as 1.5 and OverflowException for values outside the
            // 32-bit range. Any such exception stops the constructor, and no instance is returned.
            _no = Convert.ToInt32(splitData[0]);
            _apChargeTime = Convert.ToInt32(splitData[1]);
            _bpChargeTime = Convert.ToInt32(splitData[2]);
            _gold = Convert.ToInt32(splitData[3]);
            _cp = Convert.ToInt32(splitData[4]);
            _gem = Convert.ToInt32(splitData[5]);
            _startRegion = Convert.ToInt32(splitData[6]);
            _startDungeon = Convert.ToInt32(splitData[7]);
            _startRuins = Convert.ToInt32(splitData[8]);
            _inventorySize = Convert.ToInt32(splitData[9]);
            _deckSize = Convert.ToInt32(splitData[10]);
            _fieldSkillListCount = Convert.ToInt32(splitData[11]);
            _startGetExp = Convert.ToInt32(splitData[12]);
            _tutorialDefaultRegionNo = Convert.ToInt32(splitData[13]);
            _startLeagueInfo = Convert.ToInt32(splitData[14]);
            _startMMR = Convert.ToInt32(splitData[15]);
            _startLadderPoint = Convert.ToInt32(splitData[16]);
            _battleReadyTime = Convert.ToInt32(splitData[17]);
            _turnLimitTime = Convert.ToInt32(splitData[18]);
            _battleMaxListCount = Convert.ToInt32(splitData[19]);
            // Float cells pass CultureInfo.InvariantCulture, so the decimal separator is always a
            // dot. Under a culture that uses a comma for decimals and a dot for thousands, a cell
            // reading 0.5 could otherwise be taken as 5 instead of one half.
            _matchRangeDefaultRatio = Convert.ToSingle(splitData[20], CultureInfo.InvariantCulture);
            _matchRangeAddRatio = Convert.ToSingle(splitData[21], CultureInfo.InvariantCulture);
            _matchRangeMaximumRatio = Convert.ToSingle(splitData[22], CultureInfo.InvariantCulture);
            _matchWaitingTime = Convert.ToInt32(splitData[23]);
            _matchBotStandbyTime = Convert.ToInt32(splitData[24]);
            _pvpDefaultRegionNo = Convert.ToInt32(splitData[25]);
            _highLeagueInfo = Convert.ToInt32(splitData[26]);
            _preseasonBattleFieldNo = Convert.ToInt32(splitData[27]);
            _pVPEnergyChargeMulti = Convert.ToInt32(splitData[28]);
            _guildGenerableRank = Convert.ToInt32(splitData[29]);
            _guildMaxMember = Convert.ToInt32(splitData[30]);
            _guildMaxNoticeCount = Convert.ToInt32(splitData[31]);
            _guildMarkPrefabName = Convert.ToInt32(splitData[32]);
            _guildMaxListCount = Convert.ToInt32(splitData[33]);
            _guildMaxRequestCount = Convert.ToInt32(splitData[34]);
            _guildContributionMaxCount = Convert.ToInt32(splitData[35]);
            _guildMaxLogListCount = Convert.ToInt32(splitData[36]);
            _guildRaidHistoryMaxCount = Convert.ToInt32(splitData[37]);
            _guildRaidGiveKeyCooldown = Convert.ToInt32(splitData[38]);
            _guildShareCooldown = Convert.ToInt32(splitData[39]);
            _guildEnforceSupportMaxCount = Convert.ToInt32(splitData[40]);
            _guildEnforceRequestMinCount = Convert.ToInt32(splitData[41]);
            _guildEnforceRequestMaxCount = Convert.ToInt32(splitData[42]);
            _guildEnforceRequestCooldown = Convert.ToInt32(splitData[43]);
            _raidDefaultRegionNo = Convert.ToInt32(splitData[44]);
            _guildContributionSummonRaid = Convert.ToInt32(splitData[45]);
            _guildContributionEnforceRequest = Convert.ToInt32(splitData[46]);
            _guildContributionRaidDealing = Convert.ToInt32(splitData[47]);
            _cpGachaDefaultNo = Convert.ToInt32(splitData[48]);
            _gemGachaDefaultNo = Convert.ToInt32(splitData[49]);
            _gachaBonusNo = Convert.ToInt32(splitData[50]);
            _secondGachaBonusNo = Convert.ToInt32(splitData[51]);
            _gachaBonusCount = Convert.ToInt32(splitData[52]);
            _bonusCountResetRarity = Convert.ToInt32(splitData[53]);
            _gachaDefaultNo = Convert.ToInt32(splitData[54]);
            // The list cells use the string "-1" as an empty-slot marker. The test is an exact
            // ordinal string comparison made before parsing, so a cell such as " -1" or "-01" does
            // not count as empty; it is parsed and added as -1.
            if (splitData[55] != "-1")
            {
                // Reached only when the slot is not the marker. Add appends, so entries keep the
                // left-to-right order of indices 55 to 58; for example, cells "3", "-1", "7", "-1"
                // give [3, 7].
                _dealingForGradeList.Add(Convert.ToInt32(splitData[55]));
            }
            // Each slot is tested on its own, so a "-1" in an earlier slot does not stop later
            // slots from being read; cells "-1" then "4" still add 4.
            if (splitData[56] != "-1")
            {
                _dealingForGradeList.Add(Convert.ToInt32(splitData[56]));
            }
            if (splitData[57] != "-1")
            {
                _dealingForGradeList.Add(Convert.ToInt32(splitData[57]));
            }
            if (splitData[58] != "-1")
            {
                _dealingForGradeList.Add(Convert.ToInt32(splitData[58]));
            }
            // After the four list slots, fields go back to one cell each, starting at index 59.
            // _fixedRaidListNo therefore depends on exactly four slots having been consumed above,
            // whichever of them were skipped.
            _fixedRaidListNo = Convert.ToInt32(splitData[59]);
            _friendAccompanyCooldown = Convert.ToInt32(splitData[60]);
            _friendAccompanyLimitCount = Convert.ToInt32(splitData[61]);
            _friendReward = Convert.ToInt32(splitData[62]);
            _enforceRateTableNo = Convert.ToInt32(splitData[63]);
            _collectionMaxCount = Convert.ToInt32(splitData[64]);
            _upgradeCreatureMaxCount = Convert.ToInt32(splitData[65]);
            _defaultEnergyChargeAmount = Convert.ToInt32(splitData[66]);
            _requestEnforceRateTableNo = Convert.ToInt32(splitData[67]);
            // These two float cells sit in the middle of a run of integers and, like indices 20 to
            // 22, rely on the invariant culture.
            _sameElementalBonusExpMulti = Convert.ToSingle(splitData[68], CultureInfo.InvariantCulture);
            _requestUpgradeBonusExpMulti = Convert.ToSingle(splitData[69], CultureInfo.InvariantCulture);
            _startVipGrade = Convert.ToInt32(splitData[70]);
            // Index 71 is read as a float between two integer cells, 70 and 72. Moving this cell
            // or changing its type means changing the matching Convert call here.
            _defaultCriticalRate = Convert.ToSingle(splitData[71], CultureInfo.InvariantCulture);
            _wholeChattingDefaultCount = Convert.ToInt32(splitData[72]);
            _inventoryIncreaseSize = Convert.ToInt32(splitData[73]);
            _monthlyRewardNo = Convert.ToInt32(splitData[74]);
            _dailyAttendanceRewardNo = Convert.ToInt32(splitData[75]);
            _comeBackRewardNo = Convert.ToInt32(splitData[76]);
            _gameTipRenewalTime = Convert.ToInt32(splitData[77]);
            _maxMixableRarity = Convert.ToInt32(splitData[78]);
            // The second list group, indices 79 and 80, uses the same check-then-parse pattern as
            // indices 55 to 58.
            if (splitData[79] != "-1")
            {
                _connectSNSPopupActivateList.Add(Convert.ToInt32(splitData[79]));
            }
            if (splitData[80] != "-1")
            {
                _connectSNSPopupActivateList.Add(Convert.ToInt32(splitData[80]));
            }
            // Single-cell fields resume at index 81 once both slots of the second list group are
            // consumed.
            _instantPopupDurationTime = Convert.ToInt32(splitData[81]);
            _tutorialMixNo = Convert.ToInt32(splitData[82]);
            _startUserRewardNo = Convert.ToInt32(splitData[83]);
            _maxBuffCount = Convert.ToInt32(splitData[84]);
            _startChallengeArenaRegionNo = Convert.ToInt32(splitData[85]);
            _challengeArenaLimitTime = Convert.ToInt32(splitData[86]);
            _startChallengeTowerRegionNo = Convert.ToInt32(splitData[87]);
            _startChallengeTowerdungeonNo = Convert.ToInt32(splitData[88]);
            _chTwTryCount = Convert.ToInt32(splitData[89]);
            _chTwGoldSweep = Convert.ToInt32(splitData[90]);
            _challengeArenaMaxWaveCount = Convert.ToInt32(splitData[91]);
            _challengeArenaMaxFieldCount = Convert.ToInt32(splitData[92]);
            _dailyRouletteRewardNo = Convert.ToInt32(splitData[93]);
            _bonusRouletteRewardNo = Convert.ToInt32(splitData[94]);
            _bonusRouletteCountByConsumeGem = Convert.ToInt32(splitData[95]);
            _bonusRouletteDefaultCount = Convert.ToInt32(splitData[96]);
            // The third list group, indices 97 to 99, uses the same "-1" marker. If all three
            // cells are "-1", the list stays empty rather than null.
            if (splitData[97] != "-1")
            {
                _dailyRouletteinitializationTimeList.Add(Convert.ToInt32(splitData[97]));
            }
            if (splitData[98] != "-1")
            {
                _dailyRouletteinitializationTimeList.Add(Convert.ToInt32(splitData[98]));
            }
            if (splitData[99] != "-1")
            {
                _dailyRouletteinitializationTimeList.Add(Convert.ToInt32(splitData[99]));
            }
            // Single-cell fields resume at index 100, right after the last slot of the third list
            // group.
            _dailyRouletteUseableTime = Convert.ToInt32(splitData[100]);
            _gemRouletteRewardNo = Convert.ToInt32(splitData[101]);
            _friendDailyPresentAp = Convert.ToInt32(splitData[102]);
            _requestMakeAFriendCount = Convert.ToInt32(splitData[103]);
            _requestTakeAFriendCount = Convert.ToInt32(splitData[104]);
            _dailyDeleteFriendCount = Convert.ToInt32(splitData[105]);
            _serchFriendStandardRank = Convert.ToInt32(splitData[106]);
            _recommendFriendMinRank = Convert.ToInt32(splitData[107]);
            _friendPresentResetTime = Convert.ToInt32(splitData[108]);
            _sweepTicketMaxCount = Convert.ToInt32(splitData[109]);
            _recommendFriendRefreshTime = Convert.ToInt32(splitData[110]);
            _recommendFriendShowUpMaxCount = Convert.ToInt32(splitData[111]);
            _startHardModeRegionNo = Convert.ToInt32(splitData[112]);
            _startHardModeDungeonNo = Convert.ToInt32(splitData[113]);
            _pvPChattingDelayTime = Convert.ToInt32(splitData[114]);
            _eventGachaShopNo = Convert.ToInt32(splitData[115]);
            _startWorldNo = Convert.ToInt32(splitData[116]);
            _startHardModeWorldNo = Convert.ToInt32(splitData[117]);
            _inviteFriendMaxCount = Convert.ToInt32(splitData[118]);
            _recommendRewardStartNo = Convert.ToInt32(splitData[119]);
            _startRuinsWorldNo = Convert.ToInt32(splitData[120]);
            _startAdventWorldNo = Convert.ToInt32(splitData[121]);
            _startTutorialWorldNo = Convert.ToInt32(splitData[122]);
            _startTutorialRegionNo = Convert.ToInt32(splitData[123]);
            _endDungeonNo = Convert.ToInt32(splitData[124]);
            _openGiuldRank = Convert.ToInt32(splitData[125]);
            _openPvpRank = Convert.ToInt32(splitData[126]);
            _openRuinsRank = Convert.ToInt32(splitData[127]);
            _openAdventRank = Convert.ToInt32(splitData[128]);
            _openChallengeArenaRank = Convert.ToInt32(splitData[129]);
            _openChallengeTowerRank = Convert.ToInt32(splitData[130]);
            _pvpSeasonTermSec = Convert.ToInt32(splitData[131]);
            _returnRetentionBoxTime = Convert.ToInt32(splitData[132]);
            _dialogPassTimeSec = Convert.ToInt32(splitData[133]);
            _openRecommandUserRank = Convert.ToInt32(splitData[134]);
            _facebookMaxInviteCount = Convert.ToInt32(splitData[135]);
            _pvpForceBotMatchingLeaguePoint = Convert.ToInt32(splitData[136]);
            _freeGemGachaCoolTimeSec = Convert.ToInt32(splitData[137]);
            _freeCpGachaCoolTimeSec = Convert.ToInt32(splitData[138]);
            _specialRouletteDefaultTable = Convert.ToInt32(splitData[139]);
            _userGoldMaxLimit = Convert.ToInt32(splitData[140]);
            _creatureBookMaxSlotCount = Convert.ToInt32(splitData[141]);
            _itemBookMaxSlotCount = Convert.ToInt32(splitData[142]);
            // Indices 143 and 144 are assigned directly without Convert, so the strings are stored
            // as given, including a null element if the array holds one. These are the only cells
            // that cannot raise a conversion error.
            _mainBGPrefabName = splitData[143];
            _mainEffectPrefabName = splitData[144];
            _mainEffectPrefabCount = Convert.ToInt32(splitData[145]);
            _highUpgradeSetValue = Convert.ToInt32(splitData[146]);
            _creatureBookFilterRarityMax = Convert.ToInt32(splitData[147]);
            _grownUpPackageStartIndex = Convert.ToInt32(splitData[148]);
            _adventurePackageStartIndex = Convert.ToInt32(splitData[149]);
            // The minimum and maximum multiples come from two separate cells. Nothing here
            // compares them, so both are stored exactly as parsed, whatever their order.
            _acquiredRubyTreasureMinMultiple = Convert.ToInt32(splitData[150]);
            _acquiredRubyTreasureMaxMultiple = Convert.ToInt32(splitData[151]);
            _maxTranscendCount = Convert.ToInt32(splitData[152]);
            _startHellModeWorldNo = Convert.ToInt32(splitData[153]);
            _startHellModeRegionNo = Convert.ToInt32(splitData[154]);
            _startHellModeDungeonNo = Convert.ToInt32(splitData[155]);
            _endHardDungeonNo = Convert.ToInt32(splitData[156]);
            _creatureInventoryExpansion = Convert.ToInt32(splitData[157]);
            _weaponItemInventoryExpansion = Convert.ToInt32(splitData[158]);
            _protectInventoryExpansion = Convert.ToInt32(splitData[159]);
            _accesorryInventoryExpansion = Convert.ToInt32(splitData[160]);
            _runeInventoryExpansion = Convert.ToInt32(splitData[161]);
            _dedicatedInventoryExpansion = Convert.ToInt32(splitData[162]);
            // The three raid key values sit in consecutive indices 163, 164 and 165 but are stored
            // as separate integers, not as a list. No "-1" marker applies to them, so a "-1" cell
            // here is stored as -1.
            _raidKeyBronze = Convert.ToInt32(splitData[163]);
            _raidKeySilver = Convert.ToInt32(splitData[164]);
            _raidKeyGold = Convert.ToInt32(splitData[165]);
            _upgradeItemMaxCount = Convert.ToInt32(splitData[166]);
            _afterResetPvpAndRequiredGame = Convert.ToInt32(splitData[167]);
            _minMixableRarity = Convert.ToInt32(splitData[168]);
            _gemItemGachaDefaultNo = Convert.ToInt32(splitData[169]);
            _gemItemGachaBonusNo = Convert.ToInt32(splitData[170]);
            _secondGemItemGachaBonusNo = Convert.ToInt32(splitData[171]);
            _freeGemItemGachaCoolTimeSec = Convert.ToInt32(splitData[172]);
            _eventAllItemGachaShopNo = Convert.ToInt32(splitData[173]);
            _eventWeaponItemGachaShopNo = Convert.ToInt32(splitData[174]);
            _eventProtectionItemGachaShopNo = Convert.ToInt32(splitData[175]);
            _eventAccessoryItemGachaShopNo = Convert.ToInt32(splitData[176]);
            _eventRuneItemGachaShopNo = Convert.ToInt32(splitData[177]);
            _eventWPAItemGachaShopNo = Convert.ToInt32(splitData[178]);
            // The three free gacha index fields, indices 179 to 181, are plain integer cells and
            // are parsed like the shop number fields read just before them.
            _freeCpGachaIndex = Convert.ToInt32(splitData[179]);
            _freeGemCreatureGachaIndex = Convert.ToInt32(splitData[180]);
            _freeGemItemGachaIndex = Convert.ToInt32(splitData[181]);
            _runeUnlockTranscendenceCount = Convert.ToInt32(splitData[182]);
            _welcomeRewardStartNo = Convert.ToInt32(splitData[183]);
            _maxUserRank = Convert.ToInt32(splitData[184]);
            _pvPResetMinLadderScore = Convert.ToInt32(splitData[185]);
            _pvPResetMaxLadderScore = Convert.ToInt32(splitData[186]);
            _highItemUpgradeSetValue = Convert.ToInt32(splitData[187]);
            _dailyRetentionReward = Convert.ToInt32(splitData[188]);
            _gachaPushGemValue1 = Convert.ToInt32(splitData[189]);
            _gachaPushGemValue2 = Convert.ToInt32(splitData[190]);
            _firstPurchaseResetDate = Convert.ToInt32(splitData[191]);
            _challengeArenaLimitTurn = Convert.ToInt32(splitData[192]);
            _lastHellWorldNo = Convert.ToInt32(splitData[193]);
            _lastHellRegionNo = Convert.ToInt32(splitData[194]);
            _lastHellDungeonNo = Convert.ToInt32(splitData[195]);
            // Index 196 is the last one read; any element at index 197 or beyond is left
            // untouched.
            _suddenDeathStartTurn = Convert.ToInt32(splitData[196]);
        }
        /// <summary>
        /// The properties only return the stored fields, with no parsing, allocation or validation.
        /// Unless a derived class changes a field, repeated reads return the same values for the
        /// life of the instance.
        /// </summary>
        public int no { get { return _no; } }
        public int apChargeTime { get { return _apChargeTime; } }
        public int bpChargeTime { get { return _bpChargeTime; } }
        public int gold { get { return _gold; } }
        public int cp { get { return _cp; } }
        public int gem { get { return _gem; } }
        public int startRegion { get { return _startRegion; } }
        public int startDungeon { get { return _startDungeon; } }
        public int startRuins { get { return _startRuins; } }
        public int inventorySize { get { return _inventorySize; } }
        public int deckSize { get { return _deckSize; } }
        public int fieldSkillListCount { get { return _fieldSkillListCount; } }
        public int startGetExp { get { return _startGetExp; } }
        public int tutorialDefaultRegionNo { get { return _tutorialDefaultRegionNo; } }
        public int startLeagueInfo { get { return _startLeagueInfo; } }
        public int startMMR { get { return _startMMR; } }
        public int startLadderPoint { get { return _startLadderPoint; } }
        public int battleReadyTime { get { return _battleReadyTime; } }
        public int turnLimitTime { get { return _turnLimitTime; } }
        public int battleMaxListCount { get { return _battleMaxListCount; } }
        /// <summary>
        /// The float properties return values exactly as parsed. Equality checks see the binary
        /// float produced by the conversion, which can differ slightly from the decimal text in the
        /// cell, as with 0.1.
        /// </summary>
        public float matchRangeDefaultRatio { get { return _matchRangeDefaultRatio; } }
        public float matchRangeAddRatio { get { return _matchRangeAddRatio; } }
        public float matchRangeMaximumRatio { get { return _matchRangeMaximumRatio; } }
        public int matchWaitingTime { get { return _matchWaitingTime; } }
        public int matchBotStandbyTime { get { return _matchBotStandbyTime; } }
        public int pvpDefaultRegionNo { get { return _pvpDefaultRegionNo; } }
        public int highLeagueInfo { get { return _highLeagueInfo; } }
        public int preseasonBattleFieldNo { get { return _preseasonBattleFieldNo; } }
        public int pVPEnergyChargeMulti { get { return _pVPEnergyChargeMulti; } }
        public int guildGenerableRank { get { return _guildGenerableRank; } }
        public int guildMaxMember { get { return _guildMaxMember; } }
        public int guildMaxNoticeCount { get { return _guildMaxNoticeCount; } }
        public int guildMarkPrefabName { get { return _guildMarkPrefabName; } }
        public int guildMaxListCount { get { return _guildMaxListCount; } }
        public int guildMaxRequestCount { get { return _guildMaxRequestCount; } }
        public int guildContributionMaxCount { get { return _guildContributionMaxCount; } }
        public int guildMaxLogListCount { get { return _guildMaxLogListCount; } }
        public int guildRaidHistoryMaxCount { get { return _guildRaidHistoryMaxCount; } }
        public int guildRaidGiveKeyCooldown { get { return _guildRaidGiveKeyCooldown; } }
        public int guildShareCooldown { get { return _guildShareCooldown; } }
        public int guildEnforceSupportMaxCount { get { return _guildEnforceSupportMaxCount; } }
        public int guildEnforceRequestMinCount { get { return _guildEnforceRequestMinCount; } }
        public int guildEnforceRequestMaxCount { get { return _guildEnforceRequestMaxCount; } }
        public int guildEnforceRequestCooldown { get { return _guildEnforceRequestCooldown; } }
        public int raidDefaultRegionNo { get { return _raidDefaultRegionNo; } }
        public int guildContributionSummonRaid { get { return _guildContributionSummonRaid; } }
        public int guildContributionEnforceRequest { get { return _guildContributionEnforceRequest; } }
        public int guildContributionRaidDealing { get { return _guildContributionRaidDealing; } }
        public int cpGachaDefaultNo { get { return _cpGachaDefaultNo; } }
        public int gemGachaDefaultNo { get { return _gemGachaDefaultNo; } }
        public int gachaBonusNo { get { return _gachaBonusNo; } }
        public int secondGachaBonusNo { get { return _secondGachaBonusNo; } }
        public int gachaBonusCount { get { return _gachaBonusCount; } }
        public int bonusCountResetRarity { get { return _bonusCountResetRarity; } }
        public int gachaDefaultNo { get { return _gachaDefaultNo; } }
        /// <summary>
        /// Returns the list instance itself, not a copy. An Add, Remove or Clear by any caller
        /// changes what every later reader of this property sees, so a caller that needs a separate
        /// copy must make one.
        /// </summary>
        public List<int> dealingForGradeList { get { return _dealingForGradeList; } }
        public int fixedRaidListNo { get { return _fixedRaidListNo; } }
        public int friendAccompanyCooldown { get { return _friendAccompanyCooldown; } }
        public int friendAccompanyLimitCount { get { return _friendAccompanyLimitCount; } }
        public int friendReward { get { return _friendReward; } }
        public int enforceRateTableNo { get { return _enforceRateTableNo; } }
        public int collectionMaxCount { get { return _collectionMaxCount; } }
        public int upgradeCreatureMaxCount { get { return _upgradeCreatureMaxCount; } }
        public int defaultEnergyChargeAmount { get { return _defaultEnergyChargeAmount; } }
        public int requestEnforceRateTableNo { get { return _requestEnforceRateTableNo; } }
        public float sameElementalBonusExpMulti { get { return _sameElementalBonusExpMulti; } }
        public float requestUpgradeBonusExpMulti { get { return _requestUpgradeBonusExpMulti; } }
        public int startVipGrade { get { return _startVipGrade; } }
        public float defaultCriticalRate { get { return _defaultCriticalRate; } }
        public int wholeChattingDefaultCount { get { return _wholeChattingDefaultCount; } }
        public int inventoryIncreaseSize { get { return _inventoryIncreaseSize; } }
        public int monthlyRewardNo { get { return _monthlyRewardNo; } }
        public int dailyAttendanceRewardNo { get { return _dailyAttendanceRewardNo; } }
        public int comeBackRewardNo { get { return _comeBackRewardNo; } }
        public int gameTipRenewalTime { get { return _gameTipRenewalTime; } }
        public int maxMixableRarity { get { return _maxMixableRarity; } }
        /// <summary>
        /// Returns the shared list reference, holding zero to two entries taken from indices 79 and
        /// 80.
        /// </summary>
        public List<int> connectSNSPopupActivateList { get { return _connectSNSPopupActivateList; } }
        public int instantPopupDurationTime { get { return _instantPopupDurationTime; } }
        public int tutorialMixNo { get { return _tutorialMixNo; } }
        public int startUserRewardNo { get { return _startUserRewardNo; } }
        public int maxBuffCount { get { return _maxBuffCount; } }
        public int startChallengeArenaRegionNo { get { return _startChallengeArenaRegionNo; } }
        public int challengeArenaLimitTime { get { return _challengeArenaLimitTime; } }
        public int startChallengeTowerRegionNo { get { return _startChallengeTowerRegionNo; } }
        public int startChallengeTowerdungeonNo { get { return _startChallengeTowerdungeonNo; } }
        public int chTwTryCount { get { return _chTwTryCount; } }
        public int chTwGoldSweep { get { return _chTwGoldSweep; } }
        public int challengeArenaMaxWaveCount { get { return _challengeArenaMaxWaveCount; } }
        public int challengeArenaMaxFieldCount { get { return _challengeArenaMaxFieldCount; } }
        public int dailyRouletteRewardNo { get { return _dailyRouletteRewardNo; } }
        public int bonusRouletteRewardNo { get { return _bonusRouletteRewardNo; } }
        public int bonusRouletteCountByConsumeGem { get { return _bonusRouletteCountByConsumeGem; } }
        public int bonusRouletteDefaultCount { get { return _bonusRouletteDefaultCount; } }
        /// <summary>
        /// Returns the shared list reference, holding zero to three entries from indices 97 to 99
        /// in index order, with skipped slots removed.
        /// </summary>
        public List<int> dailyRouletteinitializationTimeList { get { return _dailyRouletteinitializationTimeList; } }
        public int dailyRouletteUseableTime { get { return _dailyRouletteUseableTime; } }
        public int gemRouletteRewardNo { get { return _gemRouletteRewardNo; } }
        public int friendDailyPresentAp { get { return _friendDailyPresentAp; } }
        public int requestMakeAFriendCount { get { return _requestMakeAFriendCount; } }
        public int requestTakeAFriendCount { get { return _requestTakeAFriendCount; } }
        public int dailyDeleteFriendCount { get { return _dailyDeleteFriendCount; } }
        public int serchFriendStandardRank { get { return _serchFriendStandardRank; } }
        public int recommendFriendMinRank { get { return _recommendFriendMinRank; } }
        public int friendPresentResetTime { get { return _friendPresentResetTime; } }
        public int sweepTicketMaxCount { get { return _sweepTicketMaxCount; } }
        public int recommendFriendRefreshTime { get { return _recommendFriendRefreshTime; } }
        public int recommendFriendShowUpMaxCount { get { return _recommendFriendShowUpMaxCount; } }
        public int startHardModeRegionNo { get { return _startHardModeRegionNo; } }
        public int startHardModeDungeonNo { get { return _startHardModeDungeonNo; } }
        public int pvPChattingDelayTime { get { return _pvPChattingDelayTime; } }
        public int eventGachaShopNo { get { return _eventGachaShopNo; } }
        public int startWorldNo { get { return _startWorldNo; } }
        public int startHardModeWorldNo { get { return _startHardModeWorldNo; } }
        public int inviteFriendMaxCount { get { return _inviteFriendMaxCount; } }
        public int recommendRewardStartNo { get { return _recommendRewardStartNo; } }
        public int startRuinsWorldNo { get { return _startRuinsWorldNo; } }
        public int startAdventWorldNo { get { return _startAdventWorldNo; } }
        public int startTutorialWorldNo { get { return _startTutorialWorldNo; } }
        public int startTutorialRegionNo { get { return _startTutorialRegionNo; } }
        public int endDungeonNo { get { return _endDungeonNo; } }
        public int openGiuldRank { get { return _openGiuldRank; } }
        public int openPvpRank { get { return _openPvpRank; } }
        public int openRuinsRank { get { return _openRuinsRank; } }
        public int openAdventRank { get { return _openAdventRank; } }
        public int openChallengeArenaRank { get { return _openChallengeArenaRank; } }
        public int openChallengeTowerRank { get { return _openChallengeTowerRank; } }
        public int pvpSeasonTermSec { get { return _pvpSeasonTermSec; } }
        public int returnRetentionBoxTime { get { return _returnRetentionBoxTime; } }
        public int dialogPassTimeSec { get { return _dialogPassTimeSec; } }
        public int openRecommandUserRank { get { return _openRecommandUserRank; } }
        public int facebookMaxInviteCount { get { return _facebookMaxInviteCount; } }
        public int pvpForceBotMatchingLeaguePoint { get { return _pvpForceBotMatchingLeaguePoint; } }
        public int freeGemGachaCoolTimeSec { get { return _freeGemGachaCoolTimeSec; } }
        public int freeCpGachaCoolTimeSec { get { return _freeCpGachaCoolTimeSec; } }
        public int specialRouletteDefaultTable { get { return _specialRouletteDefaultTable; } }
        public int userGoldMaxLimit { get { return _userGoldMaxLimit; } }
        public int creatureBookMaxSlotCount { get { return _creatureBookMaxSlotCount; } }
        public int itemBookMaxSlotCount { get { return _itemBookMaxSlotCount; } }
        /// <summary>
        /// The string properties return the raw cell text from indices 143 and 144, with no
        /// trimming or null check here.
        /// </summary>
        public string mainBGPrefabName { get { return _mainBGPrefabName; } }
        public string mainEffectPrefabName { get { return _mainEffectPrefabName; } }
        public int mainEffectPrefabCount { get { return _mainEffectPrefabCount; } }
        public int highUpgradeSetValue { get { return _highUpgradeSetValue; } }
        public int creatureBookFilterRarityMax { get { return _creatureBookFilterRarityMax; } }
        public int grownUpPackageStartIndex { get { return _grownUpPackageStartIndex; } }
        public int adventurePackageStartIndex { get { return _adventurePackageStartIndex; } }
        public int acquiredRubyTreasureMinMultiple { get { return _acquiredRubyTreasureMinMultiple; } }
        public int acquiredRubyTreasureMaxMultiple { get { return _acquiredRubyTreasureMaxMultiple; } }
        public int maxTranscendCount { get { return _maxTranscendCount; } }
        public int startHellModeWorldNo { get { return _startHellModeWorldNo; } }
        public int startHellModeRegionNo { get { return _startHellModeRegionNo; } }
        public int startHellModeDungeonNo { get { return _startHellModeDungeonNo; } }
        public int endHardDungeonNo { get { return _endHardDungeonNo; } }
        public int creatureInventoryExpansion { get { return _creatureInventoryExpansion; } }
        public int weaponItemInventoryExpansion { get { return _weaponItemInventoryExpansion; } }
        public int protectInventoryExpansion { get { return _protectInventoryExpansion; } }
        public int accesorryInventoryExpansion { get { return _accesorryInventoryExpansion; } }
        public int runeInventoryExpansion { get { return _runeInventoryExpansion; } }
        public int dedicatedInventoryExpansion { get { return _dedicatedInventoryExpansion; } }
        public int raidKeyBronze { get { return _raidKeyBronze; } }
        public int raidKeySilver { get { return _raidKeySilver; } }
        public int raidKeyGold { get { return _raidKeyGold; } }
        public int upgradeItemMaxCount { get { return _upgradeItemMaxCount; } }
        public int afterResetPvpAndRequiredGame { get { return _afterResetPvpAndRequiredGame; } }
        public int minMixableRarity { get { return _minMixableRarity; } }
        public int gemItemGachaDefaultNo { get { return _gemItemGachaDefaultNo; } }
        public int gemItemGachaBonusNo { get { return _gemItemGachaBonusNo; } }
        public int secondGemItemGachaBonusNo { get { return _secondGemItemGachaBonusNo; } }
        public int freeGemItemGachaCoolTimeSec { get { return _freeGemItemGachaCoolTimeSec; } }
        public int eventAllItemGachaShopNo { get { return _eventAllItemGachaShopNo; } }
        public int eventWeaponItemGachaShopNo { get { return _eventWeaponItemGachaShopNo; } }
        public int eventProtectionItemGachaShopNo { get { return _eventProtectionItemGachaShopNo; } }
        public int eventAccessoryItemGachaShopNo { get { return _eventAccessoryItemGachaShopNo; } }
        public int eventRuneItemGachaShopNo { get { return _eventRuneItemGachaShopNo; } }
        public int eventWPAItemGachaShopNo { get { return _eventWPAItemGachaShopNo; } }
        public int freeCpGachaIndex { get { return _freeCpGachaIndex; } }
        public int freeGemCreatureGachaIndex { get { return _freeGemCreatureGachaIndex; } }
        public int freeGemItemGachaIndex { get { return _freeGemItemGachaIndex; } }
        public int runeUnlockTranscendenceCount { get { return _runeUnlockTranscendenceCount; } }
        public int welcomeRewardStartNo { get { return _welcomeRewardStartNo; } }
        public int maxUserRank { get { return _maxUserRank; } }
        public int pvPResetMinLadderScore { get { return _pvPResetMinLadderScore; } }
        public int pvPResetMaxLadderScore { get { return _pvPResetMaxLadderScore; } }
        public int highItemUpgradeSetValue { get { return _highItemUpgradeSetValue; } }
        public int dailyRetentionReward { get { return _dailyRetentionReward; } }
        public int gachaPushGemValue1 { get { return _gachaPushGemValue1; } }
        public int gachaPushGemValue2 { get { return _gachaPushGemValue2; } }
        public int firstPurchaseResetDate { get { return _firstPurchaseResetDate; } }
        public int challengeArenaLimitTurn { get { return _challengeArenaLimitTurn; } }
        public int lastHellWorldNo { get { return _lastHellWorldNo; } }
        public int lastHellRegionNo { get { return _lastHellRegionNo; } }
        public int lastHellDungeonNo { get { return _lastHellDungeonNo; } }
        /// <summary>
        /// This last property maps to index 196. Each property above returns the field read at its
        /// matching index, and the properties follow the same order as the constructor's reads.
        /// </summary>
        public int suddenDeathStartTurn { get { return _suddenDeathStartTurn; } }
    }
}
