/*
 * Loads the user rank table from a tab-separated text resource into a dictionary keyed by rank
 * number and serves its columns through static getters on the shared instance. Each row of 12
 * columns becomes a TableUserRankData holding limits, experience values, an unlocked content, a
 * starting tutorial and three quest numbers. No localized strings are applied to this table.
 */
namespace Creatures
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;
	
class TableUserRank : GSingleton<TableUserRank>
{
    /// <summary>
    /// Nothing in this class assigns it, so localize always reports NONE.
    /// </summary>
    Language _localize = Language.NONE;
    Dictionary<int, TableUserRankData> _sheet = new Dictionary<int, TableUserRankData>();

    public TableUserRank()
    {
        TextAsset asset = (TextAsset)ResourceLoader.LoadResource("TableData/101_UserRank", typeof(TextAsset));
        // The first row is a header. Parsing works as in the tutorial reward table: the carriage
        // return is stripped, single-field lines are skipped, and duplicate numbers make Add throw
        // ArgumentException.
        string[] rows = asset.text.Split('\n');
        
        for(int i=1; i<rows.Length; i++)
        {
            string[] cols = rows[i].Split('\r');
            string[] splitData = cols[0].Split('\t');

            if(splitData.Length <= 1) continue;

            TableUserRankData data = new TableUserRankData(splitData);
            _sheet.Add(data.no, data);
        }
    }

    public Language localize { get { return _localize; } }
    
    public static int GetTableCount()
    {
        return instance._sheet.Count;
    }

    /// <summary>
    /// No key check here; a missing number throws KeyNotFoundException straight from the indexer.
    /// </summary>
    public static TableUserRankData GetData(int tableNo)
    {
        return instance._sheet[tableNo];
    }

    public static Dictionary<int, TableUserRankData> GetSheet()
    {
        return instance._sheet;
    }
    
    /// <summary>
    /// Each getter below logs an invalid key but still indexes, so a missing number throws
    /// KeyNotFoundException after the log.
    /// </summary>
    public static int GetNo(int tableNo)
    {
        if(!instance._sheet.ContainsKey(tableNo)) { Debug.LogError("The key is not valid : " + tableNo); }
        return instance._sheet[tableNo].no;
    }

    public static int GetMaxAp(int tableNo)
    {
        if(!instance._sheet.ContainsKey(tableNo)) { Debug.LogError("The key is not valid : " + tableNo); }
        return instance._sheet[tableNo].maxAp;
    }

    public static int GetMaxBp(int tableNo)
    {
        if(!instance._sheet.ContainsKey(tableNo)) { Debug.LogError("The key is not valid : " + tableNo); }
        return instance._sheet[tableNo].maxBp;
    }

    public static int GetMaxCost(int tableNo)
    {
        if(!instance._sheet.ContainsKey(tableNo)) { Debug.LogError("The key is not valid : " + tableNo); }
        return instance._sheet[tableNo].maxCost;
    }

    public static int GetFriendCount(int tableNo)
    {
        if(!instance._sheet.ContainsKey(tableNo)) { Debug.LogError("The key is not valid : " + tableNo); }
        return instance._sheet[tableNo].friendCount;
    }

    public static int GetNextExp(int tableNo)
    {
        if(!instance._sheet.ContainsKey(tableNo)) { Debug.LogError("The key is not valid : " + tableNo); }
        return instance._sheet[tableNo].nextExp;
    }

    /// <summary>
    /// nextExp and accruedExp are read from separate columns; nothing here derives one from the
    /// other.
    /// </summary>
    public static int GetAccruedExp(int tableNo)
    {
        if(!instance._sheet.ContainsKey(tableNo)) { Debug.LogError("The key is not valid : " + tableNo); }
        return instance._sheet[tableNo].accruedExp;
    }

    public static GameContents GetUnlockContents(int tableNo)
    {
        if(!instance._sheet.ContainsKey(tableNo)) { Debug.LogError("The key is not valid : " + tableNo); }
        return instance._sheet[tableNo].unlockContents;
    }

    public static GameTutorial GetStartTutorial(int tableNo)
    {
        if(!instance._sheet.ContainsKey(tableNo)) { Debug.LogError("The key is not valid : " + tableNo); }
        return instance._sheet[tableNo].startTutorial;
    }

    public static int GetMainQuest(int tableNo)
    {
        if(!instance._sheet.ContainsKey(tableNo)) { Debug.LogError("The key is not valid : " + tableNo); }
        return instance._sheet[tableNo].mainQuest;
    }

    public static int GetSubQuest(int tableNo)
    {
        if(!instance._sheet.ContainsKey(tableNo)) { Debug.LogError("The key is not valid : " + tableNo); }
        return instance._sheet[tableNo].subQuest;
    }

    public static int GetContentsQuest(int tableNo)
    {
        if(!instance._sheet.ContainsKey(tableNo)) { Debug.LogError("The key is not valid : " + tableNo); }
        return instance._sheet[tableNo].contentsQuest;
    }


    /// <summary>
    /// Unlike the getters this is an instance method, so it is called through the shared instance.
    /// It scans every row and returns the number of the first one enumerated whose starting
    /// tutorial matches, or -1 when none does. If several ranks share a tutorial, which one is
    /// returned depends on dictionary enumeration order.
    /// </summary>
    public int GetRankByStartTutorial(GameTutorial startgametutorial)
    {
        foreach(var v in _sheet)
            if(v.Value.startTutorial == startgametutorial)
                return v.Value.no;
        return -1;
    }
}

/// <summary>
/// One parsed rank row; its values cannot be changed after construction because the class exposes
/// only getters.
/// </summary>
public class TableUserRankData
{
    protected int _no;
    protected int _maxAp;
    protected int _maxBp;
    protected int _maxCost;
    protected int _friendCount;
    protected int _nextExp;
    protected int _accruedExp;
    protected GameContents _unlockContents;
    protected GameTutorial _startTutorial;
    protected int _mainQuest;
    protected int _subQuest;
    protected int _contentsQuest;

	/// <summary>
	/// Needs at least 12 fields, each an integer. Columns 7 and 8 are cast to GameContents and
	/// GameTutorial without a range check, so a number with no named enum member is stored as is.
	/// </summary>
	public TableUserRankData(string[] splitData)
    {
        _no = Convert.ToInt32(splitData[0]);
        _maxAp = Convert.ToInt32(splitData[1]);
        _maxBp = Convert.ToInt32(splitData[2]);
        _maxCost = Convert.ToInt32(splitData[3]);
        _friendCount = Convert.ToInt32(splitData[4]);
        _nextExp = Convert.ToInt32(splitData[5]);
        _accruedExp = Convert.ToInt32(splitData[6]);
        _unlockContents = (GameContents)Convert.ToInt32(splitData[7]);
        _startTutorial = (GameTutorial)Convert.ToInt32(splitData[8]);
        _mainQuest = Convert.ToInt32(splitData[9]);
        _subQuest = Convert.ToInt32(splitData[10]);
        _contentsQuest = Convert.ToInt32(splitData[11]);
    }

    public int no { get { return _no; } }
    public int maxAp { get { return _maxAp; } }
    public int maxBp { get { return _maxBp; } }
    public int maxCost { get { return _maxCost; } }
    public int friendCount { get { return _friendCount; } }
    public int nextExp { get { return _nextExp; } }
    public int accruedExp { get { return _accruedExp; } }
    public GameContents unlockContents { get { return _unlockContents; } }
    public GameTutorial startTutorial { get { return _startTutorial; } }
    public int mainQuest { get { return _mainQuest; } }
    public int subQuest { get { return _subQuest; } }
    public int contentsQuest { get { return _contentsQuest; } }
}
}
