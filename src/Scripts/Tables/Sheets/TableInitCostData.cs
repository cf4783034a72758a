/*
 * Holds one data row as 77 integers, each parsed by fixed column position in the constructor and
 * exposed through a read-only property of the same name. Field order, constructor index order and
 * property order match, so column n is stored in the nth declared field. The constructor is the
 * only place in this class that sets values. After construction, only subclasses can change them,
 * through the protected fields.
 */
using System;

namespace Creatures
{
    /// <summary>
    /// Nothing here checks the row's length or content. The constructor relies on the caller
    /// supplying at least 77 fields in the expected order.
    /// </summary>
    public class TableInitCostData
    {
        /// <summary>
        /// Column 0. Each field below takes the column whose index equals its position in
        /// declaration order, so _inventoryExpantionGem is column 1 and _glSubstancePackageNo is
        /// column 76.
        /// </summary>
        protected int _no;
        protected int _inventoryExpantionGem;
        protected int _deckExpationGem;
        protected int _continuePlayGem;
        protected int _raidLastAttackGem;
        protected int _guildCreateGold;
        protected int _battleCostBp;
        protected int _cooldownBaseTime;
        protected int _cooldownResetCostGem;
        protected int _continueGachaGem;
        protected int _maxUpgradeRewardGem;
        protected int _overChatGem;
        /// <summary>
        /// Columns 12 to 17 hold the six _test fields, in the order declared.
        /// </summary>
        protected int _testCpGachaNo;
        protected int _testGemGachaNo;
        protected int _testGemChargeNo;
        protected int _testGoldChargeNo;
        protected int _testApChargeNo;
        protected int _testBpCharge;
        /// <summary>
        /// Columns 18 to 31 run from _requestCollTimeReset down to _retrySpecialRoulette.
        /// </summary>
        protected int _requestCollTimeReset;
        protected int _friendJoinCoolTimeReset;
        protected int _nickNameChangGem;
        protected int _guildNameChangeGem;
        protected int _dummyFriendJoinGold;
        protected int _vipRefreshGem;
        protected int _challengeArenaEnterBp;
        protected int _useRouletteFree;
        protected int _useRouletteGem;
        protected int _inviteFriendReward;
        protected int _firstPurchaseRewardNo;
        protected int _smsPurchaseItemNo;
        protected int _useSpecialRouletteGem;
        protected int _retrySpecialRoulette;
        /// <summary>
        /// Columns 32 to 42 run from _cpStreakGachaItemNo down to _continueItemGachaGem.
        /// </summary>
        protected int _cpStreakGachaItemNo;
        protected int _changeAbilityCooltime;
        protected int _changeAbilityCooltimeRubyValue;
        protected int _challengeTowerSweepTicket;
        protected int _guildRejoinCoolTime;
        protected int _guildMasterAuthorityAutoDelegation;
        protected int _guildMaxLevelControl;
        protected int _sweepInfiniteTowerControlGoldChest;
        protected int _luckyRubyFestivalItemFirstIndex;
        protected int _chTwTryCountRecharge;
        protected int _continueItemGachaGem;
        /// <summary>
        /// Columns 43 to 47 are the five _full...InventoryReturnCost fields, in the order declared
        /// here.
        /// </summary>
        protected int _fullCreatueInventoryReturnCost;
        protected int _fullWeaponInventoryReturnCost;
        protected int _fullProtectionInventoryReturnCost;
        protected int _fullAccessoryInventoryReturnCost;
        protected int _fullRuneInventoryReturnCost;
        /// <summary>
        /// Columns 48 to 53 run from _cpStreakCreatureGachaItemNo down to _specialCreatureFixIndex.
        /// </summary>
        protected int _cpStreakCreatureGachaItemNo;
        protected int _creature11GachaStreakIndex;
        protected int _creatureItem11GachaStreakIndex;
        protected int _creatureGachaIndex;
        protected int _creatureItemGachaIndex;
        protected int _specialCreatureFixIndex;
        /// <summary>
        /// Columns 54 to 76 fall into groups by name prefix. The groups starting at columns 54 and
        /// 57 have three fields each, the one at 60 has five, and those at 65, 69 and 73 have four
        /// each.
        /// </summary>
        protected int _oneStoreMonthlyTicketItemNo;
        protected int _oneStoreGrownupPackageNo;
        protected int _oneStoreAdventurePackageNo;
        protected int _globalMonthlyTicketItemNo;
        protected int _globalGrownUpPackageNo;
        protected int _globalAdventurePackageNo;
        protected int _korIOSMonthlyTicketItemNo;
        protected int _korGoogleMonthlyTicketItemNo;
        protected int _korGoogleGrownUpPackageNo;
        protected int _korGoogleAdventurePackageNo;
        protected int _korGoogleSubstancePackageNo;
        protected int _pGMonthlyTicketItemNo;
        protected int _pgAdventurePackageNo;
        protected int _pgGrownUpPackageNo;
        protected int _pgSubstancePackageNo;
        protected int _mjMonthlyTicketItemNo;
        protected int _mjAdventurePackageNo;
        protected int _mjGrownUpPackageNo;
        protected int _mjSubstancePackageNo;
        protected int _glMonthlyTicketItemNo;
        protected int _glAdventurePackageNo;
        protected int _glGrownUpPackageNo;
        /// <summary>
        /// Column 76, the last one read. Adding a column means adding a field here, a Convert line
        /// reading index 77, and a property, keeping all three in the same order.
        /// </summary>
        protected int _glSubstancePackageNo;

        /// <summary>
        /// Reads columns by fixed index with no length check. A row with fewer than 77 fields
        /// throws IndexOutOfRangeException at the first missing index, and any fields past index 76
        /// are ignored. If any parse throws, the constructor does not complete and no object is
        /// returned.
        /// </summary>
        public TableInitCostData(string[] splitData)
        {
            // Convert.ToInt32 parses with the current culture and allows a leading sign and
            // surrounding whitespace. It returns 0 for a null string and throws FormatException
            // for an empty or non-numeric cell. It throws OverflowException for a value outside
            // the Int32 range. For example, " 120 " gives 120 and "-3" gives -3, while "1.5"
            // throws.
            this._no = Convert.ToInt32(splitData[0]);
            // For a row whose first three cells are 1, 50 and 10, _no becomes 1,
            // _inventoryExpantionGem 50 and _deckExpationGem 10.
            this._inventoryExpantionGem = Convert.ToInt32(splitData[1]);
            this._deckExpationGem = Convert.ToInt32(splitData[2]);
            this._continuePlayGem = Convert.ToInt32(splitData[3]);
            this._raidLastAttackGem = Convert.ToInt32(splitData[4]);
            this._guildCreateGold = Convert.ToInt32(splitData[5]);
            this._battleCostBp = Convert.ToInt32(splitData[6]);
            this._cooldownBaseTime = Convert.ToInt32(splitData[7]);
            this._cooldownResetCostGem = Convert.ToInt32(splitData[8]);
            this._continueGachaGem = Convert.ToInt32(splitData[9]);
            this._maxUpgradeRewardGem = Convert.ToInt32(splitData[10]);
            this._overChatGem = Convert.ToInt32(splitData[11]);
            // The indices must stay in step with the field order above. Every column is an int and
            // nothing checks which is which, so swapping two indices silently stores each value in
            // the other's field.
            this._testCpGachaNo = Convert.ToInt32(splitData[12]);
            this._testGemGachaNo = Convert.ToInt32(splitData[13]);
            this._testGemChargeNo = Convert.ToInt32(splitData[14]);
            this._testGoldChargeNo = Convert.ToInt32(splitData[15]);
            this._testApChargeNo = Convert.ToInt32(splitData[16]);
            this._testBpCharge = Convert.ToInt32(splitData[17]);
            this._requestCollTimeReset = Convert.ToInt32(splitData[18]);
            this._friendJoinCoolTimeReset = Convert.ToInt32(splitData[19]);
            this._nickNameChangGem = Convert.ToInt32(splitData[20]);
            this._guildNameChangeGem = Convert.ToInt32(splitData[21]);
            this._dummyFriendJoinGold = Convert.ToInt32(splitData[22]);
            this._vipRefreshGem = Convert.ToInt32(splitData[23]);
            // Negative numbers parse without error here, and nothing in this class limits any cost
            // or count to zero or above.
            this._challengeArenaEnterBp = Convert.ToInt32(splitData[24]);
            this._useRouletteFree = Convert.ToInt32(splitData[25]);
            this._useRouletteGem = Convert.ToInt32(splitData[26]);
            this._inviteFriendReward = Convert.ToInt32(splitData[27]);
            this._firstPurchaseRewardNo = Convert.ToInt32(splitData[28]);
            this._smsPurchaseItemNo = Convert.ToInt32(splitData[29]);
            this._useSpecialRouletteGem = Convert.ToInt32(splitData[30]);
            this._retrySpecialRoulette = Convert.ToInt32(splitData[31]);
            this._cpStreakGachaItemNo = Convert.ToInt32(splitData[32]);
            this._changeAbilityCooltime = Convert.ToInt32(splitData[33]);
            this._changeAbilityCooltimeRubyValue = Convert.ToInt32(splitData[34]);
            this._challengeTowerSweepTicket = Convert.ToInt32(splitData[35]);
            this._guildRejoinCoolTime = Convert.ToInt32(splitData[36]);
            this._guildMasterAuthorityAutoDelegation = Convert.ToInt32(splitData[37]);
            this._guildMaxLevelControl = Convert.ToInt32(splitData[38]);
            this._sweepInfiniteTowerControlGoldChest = Convert.ToInt32(splitData[39]);
            this._luckyRubyFestivalItemFirstIndex = Convert.ToInt32(splitData[40]);
            this._chTwTryCountRecharge = Convert.ToInt32(splitData[41]);
            this._continueItemGachaGem = Convert.ToInt32(splitData[42]);
            this._fullCreatueInventoryReturnCost = Convert.ToInt32(splitData[43]);
            this._fullWeaponInventoryReturnCost = Convert.ToInt32(splitData[44]);
            this._fullProtectionInventoryReturnCost = Convert.ToInt32(splitData[45]);
            this._fullAccessoryInventoryReturnCost = Convert.ToInt32(splitData[46]);
            this._fullRuneInventoryReturnCost = Convert.ToInt32(splitData[47]);
            this._cpStreakCreatureGachaItemNo = Convert.ToInt32(splitData[48]);
            this._creature11GachaStreakIndex = Convert.ToInt32(splitData[49]);
            this._creatureItem11GachaStreakIndex = Convert.ToInt32(splitData[50]);
            this._creatureGachaIndex = Convert.ToInt32(splitData[51]);
            this._creatureItemGachaIndex = Convert.ToInt32(splitData[52]);
            this._specialCreatureFixIndex = Convert.ToInt32(splitData[53]);
            // From here the indices follow the item and package groups listed with the fields,
            // starting at column 54.
            this._oneStoreMonthlyTicketItemNo = Convert.ToInt32(splitData[54]);
            this._oneStoreGrownupPackageNo = Convert.ToInt32(splitData[55]);
            this._oneStoreAdventurePackageNo = Convert.ToInt32(splitData[56]);
            this._globalMonthlyTicketItemNo = Convert.ToInt32(splitData[57]);
            this._globalGrownUpPackageNo = Convert.ToInt32(splitData[58]);
            this._globalAdventurePackageNo = Convert.ToInt32(splitData[59]);
            this._korIOSMonthlyTicketItemNo = Convert.ToInt32(splitData[60]);
            this._korGoogleMonthlyTicketItemNo = Convert.ToInt32(splitData[61]);
            this._korGoogleGrownUpPackageNo = Convert.ToInt32(splitData[62]);
            this._korGoogleAdventurePackageNo = Convert.ToInt32(splitData[63]);
            this._korGoogleSubstancePackageNo = Convert.ToInt32(splitData[64]);
            this._pGMonthlyTicketItemNo = Convert.ToInt32(splitData[65]);
            this._pgAdventurePackageNo = Convert.ToInt32(splitData[66]);
            this._pgGrownUpPackageNo = Convert.ToInt32(splitData[67]);
            this._pgSubstancePackageNo = Convert.ToInt32(splitData[68]);
            this._mjMonthlyTicketItemNo = Convert.ToInt32(splitData[69]);
            this._mjAdventurePackageNo = Convert.ToInt32(splitData[70]);
            this._mjGrownUpPackageNo = Convert.ToInt32(splitData[71]);
            this._mjSubstancePackageNo = Convert.ToInt32(splitData[72]);
            this._glMonthlyTicketItemNo = Convert.ToInt32(splitData[73]);
            this._glAdventurePackageNo = Convert.ToInt32(splitData[74]);
            this._glGrownUpPackageNo = Convert.ToInt32(splitData[75]);
            // The last cell still parses if it ends with a carriage return, because Int32 parsing
            // accepts trailing characters U+0009 to U+000D and spaces.
            this._glSubstancePackageNo = Convert.ToInt32(splitData[76]);
        }

        /// <summary>
        /// Each property returns its field unchanged and has no setter, so outside code sees the
        /// row's values as fixed once it is built.
        /// </summary>
        public int no { get { return this._no; } }
        public int inventoryExpantionGem { get { return this._inventoryExpantionGem; } }
        public int deckExpationGem { get { return this._deckExpationGem; } }
        public int continuePlayGem { get { return this._continuePlayGem; } }
        public int raidLastAttackGem { get { return this._raidLastAttackGem; } }
        public int guildCreateGold { get { return this._guildCreateGold; } }
        public int battleCostBp { get { return this._battleCostBp; } }
        public int cooldownBaseTime { get { return this._cooldownBaseTime; } }
        public int cooldownResetCostGem { get { return this._cooldownResetCostGem; } }
        public int continueGachaGem { get { return this._continueGachaGem; } }
        public int maxUpgradeRewardGem { get { return this._maxUpgradeRewardGem; } }
        public int overChatGem { get { return this._overChatGem; } }
        /// <summary>
        /// These six return the values from columns 12 to 17 and are plain numbers like the rest,
        /// with no special handling in this class.
        /// </summary>
        public int testCpGachaNo { get { return this._testCpGachaNo; } }
        public int testGemGachaNo { get { return this._testGemGachaNo; } }
        public int testGemChargeNo { get { return this._testGemChargeNo; } }
        public int testGoldChargeNo { get { return this._testGoldChargeNo; } }
        public int testApChargeNo { get { return this._testApChargeNo; } }
        public int testBpCharge { get { return this._testBpCharge; } }
        public int requestCollTimeReset { get { return this._requestCollTimeReset; } }
        public int friendJoinCoolTimeReset { get { return this._friendJoinCoolTimeReset; } }
        public int nickNameChangGem { get { return this._nickNameChangGem; } }
        public int guildNameChangeGem { get { return this._guildNameChangeGem; } }
        public int dummyFriendJoinGold { get { return this._dummyFriendJoinGold; } }
        public int vipRefreshGem { get { return this._vipRefreshGem; } }
        public int challengeArenaEnterBp { get { return this._challengeArenaEnterBp; } }
        public int useRouletteFree { get { return this._useRouletteFree; } }
        public int useRouletteGem { get { return this._useRouletteGem; } }
        public int inviteFriendReward { get { return this._inviteFriendReward; } }
        public int firstPurchaseRewardNo { get { return this._firstPurchaseRewardNo; } }
        public int smsPurchaseItemNo { get { return this._smsPurchaseItemNo; } }
        public int useSpecialRouletteGem { get { return this._useSpecialRouletteGem; } }
        public int retrySpecialRoulette { get { return this._retrySpecialRoulette; } }
        public int cpStreakGachaItemNo { get { return this._cpStreakGachaItemNo; } }
        public int changeAbilityCooltime { get { return this._changeAbilityCooltime; } }
        public int changeAbilityCooltimeRubyValue { get { return this._changeAbilityCooltimeRubyValue; } }
        public int challengeTowerSweepTicket { get { return this._challengeTowerSweepTicket; } }
        public int guildRejoinCoolTime { get { return this._guildRejoinCoolTime; } }
        public int guildMasterAuthorityAutoDelegation { get { return this._guildMasterAuthorityAutoDelegation; } }
        public int guildMaxLevelControl { get { return this._guildMaxLevelControl; } }
        public int sweepInfiniteTowerControlGoldChest { get { return this._sweepInfiniteTowerControlGoldChest; } }
        public int luckyRubyFestivalItemFirstIndex { get { return this._luckyRubyFestivalItemFirstIndex; } }
        public int chTwTryCountRecharge { get { return this._chTwTryCountRecharge; } }
        public int continueItemGachaGem { get { return this._continueItemGachaGem; } }
        public int fullCreatueInventoryReturnCost { get { return this._fullCreatueInventoryReturnCost; } }
        public int fullWeaponInventoryReturnCost { get { return this._fullWeaponInventoryReturnCost; } }
        public int fullProtectionInventoryReturnCost { get { return this._fullProtectionInventoryReturnCost; } }
        public int fullAccessoryInventoryReturnCost { get { return this._fullAccessoryInventoryReturnCost; } }
        public int fullRuneInventoryReturnCost { get { return this._fullRuneInventoryReturnCost; } }
        public int cpStreakCreatureGachaItemNo { get { return this._cpStreakCreatureGachaItemNo; } }
        public int creature11GachaStreakIndex { get { return this._creature11GachaStreakIndex; } }
        public int creatureItem11GachaStreakIndex { get { return this._creatureItem11GachaStreakIndex; } }
        public int creatureGachaIndex { get { return this._creatureGachaIndex; } }
        public int creatureItemGachaIndex { get { return this._creatureItemGachaIndex; } }
        public int specialCreatureFixIndex { get { return this._specialCreatureFixIndex; } }
        /// <summary>
        /// These return plain numbers. Nothing in this class checks that they match any existing
        /// item or package entry.
        /// </summary>
        public int oneStoreMonthlyTicketItemNo { get { return this._oneStoreMonthlyTicketItemNo; } }
        public int oneStoreGrownupPackageNo { get { return this._oneStoreGrownupPackageNo; } }
        public int oneStoreAdventurePackageNo { get { return this._oneStoreAdventurePackageNo; } }
        public int globalMonthlyTicketItemNo { get { return this._globalMonthlyTicketItemNo; } }
        public int globalGrownUpPackageNo { get { return this._globalGrownUpPackageNo; } }
        public int globalAdventurePackageNo { get { return this._globalAdventurePackageNo; } }
        public int korIOSMonthlyTicketItemNo { get { return this._korIOSMonthlyTicketItemNo; } }
        public int korGoogleMonthlyTicketItemNo { get { return this._korGoogleMonthlyTicketItemNo; } }
        public int korGoogleGrownUpPackageNo { get { return this._korGoogleGrownUpPackageNo; } }
        public int korGoogleAdventurePackageNo { get { return this._korGoogleAdventurePackageNo; } }
        public int korGoogleSubstancePackageNo { get { return this._korGoogleSubstancePackageNo; } }
        public int pGMonthlyTicketItemNo { get { return this._pGMonthlyTicketItemNo; } }
        public int pgAdventurePackageNo { get { return this._pgAdventurePackageNo; } }
        public int pgGrownUpPackageNo { get { return this._pgGrownUpPackageNo; } }
        public int pgSubstancePackageNo { get { return this._pgSubstancePackageNo; } }
        public int mjMonthlyTicketItemNo { get { return this._mjMonthlyTicketItemNo; } }
        public int mjAdventurePackageNo { get { return this._mjAdventurePackageNo; } }
        public int mjGrownUpPackageNo { get { return this._mjGrownUpPackageNo; } }
        public int mjSubstancePackageNo { get { return this._mjSubstancePackageNo; } }
        public int glMonthlyTicketItemNo { get { return this._glMonthlyTicketItemNo; } }
        public int glAdventurePackageNo { get { return this._glAdventurePackageNo; } }
        public int glGrownUpPackageNo { get { return this._glGrownUpPackageNo; } }
        /// <summary>
        /// Last of the 77 properties, one per field, in the same order as the columns.
        /// </summary>
        public int glSubstancePackageNo { get { return this._glSubstancePackageNo; } }
    }
}
