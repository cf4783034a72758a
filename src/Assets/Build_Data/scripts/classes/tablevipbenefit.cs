/*
 * Holds one parsed row of the VIP benefit table, built from a string array already split into
 * columns and read by fixed position. The constructor converts each column to its field type and
 * collects the fifteen optional bonus-script columns into a list, dropping "-1" placeholders.
 * Floats are parsed with the invariant culture; integers use Convert's default, culture-dependent
 * parsing. Read-only properties expose the values. ChangeLocalizeData can later overwrite the
 * grade name and the bonus-script list with localized text, leaving every other field as parsed.
 */
namespace Creatures
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;
	
/// <summary>
/// No property has a setter, so after construction only ChangeLocalizeData changes an instance's
/// state.
/// </summary>
public class TableVipBenefitData
{
    protected int _no;
    protected string _vipGrade;
    protected int _vipRequirePoint;
    protected float _vipAutoSpeedRate;
    protected int _vipMarketEnable;
    protected int _vipAttendDoubleBonus;
    protected int _vipEventDungeon;
    protected float _vipCostIncrease;
    protected int _vipGemAttackChance;
    protected float _vipCashbackRatio;
    protected float _vipDungeonGoldBonus;
    protected float _vipDungeonExpBonus;
    protected float _vipCreatureDropBonus;
    protected float _vipPvpVictoryBonus;
    protected int _vipContinueCount;
    protected int _vipFreeGachaCount;
    protected int _vipSweepTicketConsumeMaxCount;
    protected int _vipSweepTicketProvideAmount;
    protected ItemType _vipAchieveRewardType;
    protected int _vipAchieveRewardIndex;
    protected int _vipLuckyRubyFestivalChallengeMaxCount;
    /// <summary>
    /// Created at declaration so the constructor can append to it. It keeps only the non-"-1"
    /// entries in column order, so a list index does not equal a column offset.
    /// </summary>
    protected List<string> _vipGradeBonusScriptList = new List<string>();
    protected string _vipSpeedDisplay;
    protected int _vipChTwCountAdd;
    protected int _vipChTwCountRecharge;

	/// <summary>
	/// splitData needs at least 39 entries (indices 0 to 38). A shorter row throws
	/// IndexOutOfRangeException, and non-numeric text in a numeric column throws FormatException.
	/// </summary>
	public TableVipBenefitData(string[] splitData)
    {
        _no = Convert.ToInt32(splitData[0]);
        _vipGrade = splitData[1];
        _vipRequirePoint = Convert.ToInt32(splitData[2]);
        // The invariant culture makes "1.5" parse as 1.5 whatever the device locale; the integer
        // columns pass no culture.
        _vipAutoSpeedRate = Convert.ToSingle(splitData[3], System.Globalization.CultureInfo.InvariantCulture);
        _vipMarketEnable = Convert.ToInt32(splitData[4]);
        _vipAttendDoubleBonus = Convert.ToInt32(splitData[5]);
        _vipEventDungeon = Convert.ToInt32(splitData[6]);
        _vipCostIncrease = Convert.ToSingle(splitData[7], System.Globalization.CultureInfo.InvariantCulture);
        _vipGemAttackChance = Convert.ToInt32(splitData[8]);
        _vipCashbackRatio = Convert.ToSingle(splitData[9], System.Globalization.CultureInfo.InvariantCulture);
        _vipDungeonGoldBonus = Convert.ToSingle(splitData[10], System.Globalization.CultureInfo.InvariantCulture);
        _vipDungeonExpBonus = Convert.ToSingle(splitData[11], System.Globalization.CultureInfo.InvariantCulture);
        _vipCreatureDropBonus = Convert.ToSingle(splitData[12], System.Globalization.CultureInfo.InvariantCulture);
        _vipPvpVictoryBonus = Convert.ToSingle(splitData[13], System.Globalization.CultureInfo.InvariantCulture);
        _vipContinueCount = Convert.ToInt32(splitData[14]);
        _vipFreeGachaCount = Convert.ToInt32(splitData[15]);
        _vipSweepTicketConsumeMaxCount = Convert.ToInt32(splitData[16]);
        _vipSweepTicketProvideAmount = Convert.ToInt32(splitData[17]);
        // The cast accepts any integer, including values with no named ItemType member.
        _vipAchieveRewardType = (ItemType)Convert.ToInt32(splitData[18]);
        _vipAchieveRewardIndex = Convert.ToInt32(splitData[19]);
        _vipLuckyRubyFestivalChallengeMaxCount = Convert.ToInt32(splitData[20]);
        // Each slot is compared with the exact string "-1", so " -1" or "-1.0" would be kept.
        // Example: if columns 21, 22 and 23 hold "A", "-1" and "B" and the rest hold "-1", the
        // list is [A, B], and B sits at list index 1 although it came from column 23.
        if(splitData[21] != "-1") _vipGradeBonusScriptList.Add(splitData[21]);
        if(splitData[22] != "-1") _vipGradeBonusScriptList.Add(splitData[22]);
        if(splitData[23] != "-1") _vipGradeBonusScriptList.Add(splitData[23]);
        if(splitData[24] != "-1") _vipGradeBonusScriptList.Add(splitData[24]);
        if(splitData[25] != "-1") _vipGradeBonusScriptList.Add(splitData[25]);
        if(splitData[26] != "-1") _vipGradeBonusScriptList.Add(splitData[26]);
        if(splitData[27] != "-1") _vipGradeBonusScriptList.Add(splitData[27]);
        if(splitData[28] != "-1") _vipGradeBonusScriptList.Add(splitData[28]);
        if(splitData[29] != "-1") _vipGradeBonusScriptList.Add(splitData[29]);
        if(splitData[30] != "-1") _vipGradeBonusScriptList.Add(splitData[30]);
        if(splitData[31] != "-1") _vipGradeBonusScriptList.Add(splitData[31]);
        if(splitData[32] != "-1") _vipGradeBonusScriptList.Add(splitData[32]);
        if(splitData[33] != "-1") _vipGradeBonusScriptList.Add(splitData[33]);
        if(splitData[34] != "-1") _vipGradeBonusScriptList.Add(splitData[34]);
        if(splitData[35] != "-1") _vipGradeBonusScriptList.Add(splitData[35]);
        // Kept as raw text, apart from the numeric speed rate parsed from column 3.
        _vipSpeedDisplay = splitData[36];
        _vipChTwCountAdd = Convert.ToInt32(splitData[37]);
        _vipChTwCountRecharge = Convert.ToInt32(splitData[38]);
    }

    public int no { get { return _no; } }
    public string vipGrade { get { return _vipGrade; } }
    public int vipRequirePoint { get { return _vipRequirePoint; } }
    public float vipAutoSpeedRate { get { return _vipAutoSpeedRate; } }
    public int vipMarketEnable { get { return _vipMarketEnable; } }
    public int vipAttendDoubleBonus { get { return _vipAttendDoubleBonus; } }
    public int vipEventDungeon { get { return _vipEventDungeon; } }
    public float vipCostIncrease { get { return _vipCostIncrease; } }
    public int vipGemAttackChance { get { return _vipGemAttackChance; } }
    public float vipCashbackRatio { get { return _vipCashbackRatio; } }
    public float vipDungeonGoldBonus { get { return _vipDungeonGoldBonus; } }
    public float vipDungeonExpBonus { get { return _vipDungeonExpBonus; } }
    public float vipCreatureDropBonus { get { return _vipCreatureDropBonus; } }
    public float vipPvpVictoryBonus { get { return _vipPvpVictoryBonus; } }
    public int vipContinueCount { get { return _vipContinueCount; } }
    public int vipFreeGachaCount { get { return _vipFreeGachaCount; } }
    public int vipSweepTicketConsumeMaxCount { get { return _vipSweepTicketConsumeMaxCount; } }
    public int vipSweepTicketProvideAmount { get { return _vipSweepTicketProvideAmount; } }
    public ItemType vipAchieveRewardType { get { return _vipAchieveRewardType; } }
    public int vipAchieveRewardIndex { get { return _vipAchieveRewardIndex; } }
    public int vipLuckyRubyFestivalChallengeMaxCount { get { return _vipLuckyRubyFestivalChallengeMaxCount; } }
    /// <summary>
    /// Returns the live list, not a copy. Callers that modify it change this row, and any reference
    /// they keep sees the clear and refill done by ChangeLocalizeData.
    /// </summary>
    public List<string> vipGradeBonusScriptList { get { return _vipGradeBonusScriptList; } }
    public string vipSpeedDisplay { get { return _vipSpeedDisplay; } }
    public int vipChTwCountAdd { get { return _vipChTwCountAdd; } }
    public int vipChTwCountRecharge { get { return _vipChTwCountRecharge; } }

    /// <summary>
    /// localizeString needs at least 16 entries: index 0 for the grade name and 1 to 15 mirroring
    /// columns 21 to 35. Fewer entries throw ArgumentOutOfRangeException. No other field,
    /// vipSpeedDisplay included, is localized here.
    /// </summary>
    public void ChangeLocalizeData(List<string> localizeString)
    {
        _vipGrade = localizeString[0];
        // 메인 시트처럼 "-1" 칸은 빼고 다시 채운다
        _vipGradeBonusScriptList.Clear();
        // Because the list is cleared first, repeated calls do not duplicate entries. The list
        // length becomes the number of non-"-1" slots in the localized row.
        for (int i = 1; i <= 15; ++i)
            if (localizeString[i] != "-1") _vipGradeBonusScriptList.Add(localizeString[i]);
    }
}
}
