/*
 * Loads the tutorial reward table from a tab-separated text resource into a dictionary keyed by
 * each row's number. It then overlays each row's name and description with strings from a
 * language-specific resource. The constructor parses the base rows first and then calls
 * ReloadStringSheet for the loader's current language. The static getters go through the shared
 * instance, and those that return localized fields reload the string sheet first whenever the
 * loader's current language differs from the one last applied. TableTutorialRewardData turns one
 * row of 42 columns into a number, name, tutorial type, three reward lists and a description.
 */
namespace Creatures
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;
	
class TableTutorialReward : GSingleton<TableTutorialReward>
{
    /// <summary>
    /// Language whose strings are currently applied to the rows. It stays NONE until
    /// ReloadStringSheet gets past its early returns, and localized reads compare it with the
    /// loader's current language.
    /// </summary>
    Language _localize = Language.NONE;
    
    /// <summary>
    /// Localized strings per row number from the last language sheet read, without the number
    /// column; cleared at the start of each reload.
    /// </summary>
    Dictionary<int, List<string>> _stringSheet = new Dictionary<int, List<string>>();
    /// <summary>
    /// Parsed rows keyed by their number column; each reload replaces the name and description on
    /// these same data objects rather than building new ones.
    /// </summary>
    Dictionary<int, TableTutorialRewardData> _sheet = new Dictionary<int, TableTutorialRewardData>();

    public TableTutorialReward()
    {
        TextAsset asset = (TextAsset)ResourceLoader.LoadResource("TableData/506_TutorialReward", typeof(TextAsset));
        // Rows are separated by newlines; row 0 is a header, so the loop starts at 1.
        string[] rows = asset.text.Split('\n');
        
        for(int i=1; i<rows.Length; i++)
        {
            // Keeping only the text before a carriage return strips the '\r' left by CRLF line
            // endings, so the last tab field parses cleanly.
            string[] cols = rows[i].Split('\r');
            string[] splitData = cols[0].Split('\t');

            // Blank or single-field lines, such as the empty piece after a final newline, are
            // skipped.
            if(splitData.Length <= 1) continue;

            TableTutorialRewardData data = new TableTutorialRewardData(splitData);
            // Dictionary.Add throws ArgumentException if two rows share a number.
            _sheet.Add(data.no, data);
        }

        // Must run after the base rows are loaded, because ReloadStringSheet writes into existing
        // _sheet entries.
        ReloadStringSheet(GSingleton<StringTableLoader>.instance.curLanguage);
    }

    public Language localize { get { return _localize; } }
    
    public static int GetTableCount()
    {
        return instance._sheet.Count;
    }

    /// <summary>
    /// Reloads strings first when the language has changed, so the returned row's name and
    /// description match the current language.
    /// </summary>
    public static TableTutorialRewardData GetData(int tableNo)
    {
        if(instance.localize != GSingleton<StringTableLoader>.instance.curLanguage)
            instance.ReloadStringSheet(GSingleton<StringTableLoader>.instance.curLanguage);
        return instance._sheet[tableNo];
    }

    public static Dictionary<int, TableTutorialRewardData> GetSheet()
    {
        if(instance.localize != GSingleton<StringTableLoader>.instance.curLanguage)
            instance.ReloadStringSheet(GSingleton<StringTableLoader>.instance.curLanguage);
        return instance._sheet;
    }
    
    /// <summary>
    /// The ContainsKey check only logs; a missing key still reaches the indexer, which throws
    /// KeyNotFoundException. The number, type and reward getters skip the language check because
    /// those values are never localized.
    /// </summary>
    public static int GetNo(int tableNo)
    {
        if(!instance._sheet.ContainsKey(tableNo)) { Debug.LogError("The key is not valid : " + tableNo); }
        return instance._sheet[tableNo].no;
    }

    public static string GetName(int tableNo)
    {
        if(!instance._sheet.ContainsKey(tableNo)) { Debug.LogError("The key is not valid : " + tableNo); }
        if(instance.localize != GSingleton<StringTableLoader>.instance.curLanguage)
            instance.ReloadStringSheet(GSingleton<StringTableLoader>.instance.curLanguage);
        return instance._sheet[tableNo].name;
    }

    public static TutorialNo GetTutorialType(int tableNo)
    {
        if(!instance._sheet.ContainsKey(tableNo)) { Debug.LogError("The key is not valid : " + tableNo); }
        return instance._sheet[tableNo].tutorialType;
    }

    /// <summary>
    /// Returns the row's own list object, so a caller that changes it changes the table data.
    /// </summary>
    public static List<ItemType> GetRewardTypeList(int tableNo)
    {
        if(!instance._sheet.ContainsKey(tableNo)) { Debug.LogError("The key is not valid : " + tableNo); }
        return instance._sheet[tableNo].rewardTypeList;
    }
    /// <summary>
    /// order indexes the filtered list, not the column slot; an order at or past the list's Count
    /// throws ArgumentOutOfRangeException.
    /// </summary>
    public static ItemType GetRewardTypeByOrder(int tableNo, int order = 0)
    {
        if(!instance._sheet.ContainsKey(tableNo)) { Debug.LogError("The key is not valid : " + tableNo); }
        return instance._sheet[tableNo].rewardTypeList[order];
    }

    public static List<int> GetRewardNoList(int tableNo)
    {
        if(!instance._sheet.ContainsKey(tableNo)) { Debug.LogError("The key is not valid : " + tableNo); }
        return instance._sheet[tableNo].rewardNoList;
    }
    public static int GetRewardNoByOrder(int tableNo, int order)
    {
        if(!instance._sheet.ContainsKey(tableNo)) { Debug.LogError("The key is not valid : " + tableNo); }
        return instance._sheet[tableNo].rewardNoList[order];
    }

    public static List<int> GetRewardAmountList(int tableNo)
    {
        if(!instance._sheet.ContainsKey(tableNo)) { Debug.LogError("The key is not valid : " + tableNo); }
        return instance._sheet[tableNo].rewardAmountList;
    }
    public static int GetRewardAmountByOrder(int tableNo, int order)
    {
        if(!instance._sheet.ContainsKey(tableNo)) { Debug.LogError("The key is not valid : " + tableNo); }
        return instance._sheet[tableNo].rewardAmountList[order];
    }

    public static string GetTutorialDescription(int tableNo)
    {
        if(!instance._sheet.ContainsKey(tableNo)) { Debug.LogError("The key is not valid : " + tableNo); }
        if(instance.localize != GSingleton<StringTableLoader>.instance.curLanguage)
            instance.ReloadStringSheet(GSingleton<StringTableLoader>.instance.curLanguage);
        return instance._sheet[tableNo].tutorialDescription;
    }

    
    /// <summary>
    /// Returns early for NONE or for the language already applied, so the repeated calls from
    /// getters only reparse on a real change. Otherwise it loads
    /// TableDataLocalize/506_TutorialReward_ followed by the enum value's name.
    /// </summary>
    public void ReloadStringSheet(Language nation)
    {
        if(nation == Language.NONE) return;
        if(_localize == nation) return;
        _localize = nation;
        _stringSheet.Clear();

        string sheetName = "TableDataLocalize/506_TutorialReward_" + nation.ToString();
        TextAsset asset = (TextAsset)ResourceLoader.LoadResource(sheetName, typeof(TextAsset));
        string[] rows = asset.text.Split('\n');
        
        for(int i=1; i<rows.Length; i++)
        {
            string[] cols = rows[i].Split('\r');
            string[] splitData = cols[0].Split('\t');

            if(splitData.Length <= 1) continue;

            // Column 0 is the row number that links to _sheet. The remaining columns become the
            // string list in order, so index 0 is the name and index 1 the description as
            // ChangeLocalizeData reads them.
            int no = Convert.ToInt32(splitData[0]);
            List<string> localizeString = new List<string>();

            for(int j = 1; j < splitData.Length; j++)
                localizeString.Add(splitData[j]);
            _stringSheet.Add(no, localizeString);
            // The number must already exist in the base table; otherwise the indexer throws
            // KeyNotFoundException.
            _sheet[no].ChangeLocalizeData(localizeString);
        }
    }
}

/// <summary>
/// One parsed row of the base table; its name and description can later be replaced by localized
/// strings.
/// </summary>
public class TableTutorialRewardData
{
    protected int _no;
    protected string _name;
    protected TutorialNo _tutorialType;
    protected List<ItemType> _rewardTypeList = new List<ItemType>();
    protected List<int> _rewardNoList = new List<int>();
    protected List<int> _rewardAmountList = new List<int>();
    protected string _tutorialDescription;

	/// <summary>
	/// Expects at least 42 tab fields; fewer throws IndexOutOfRangeException, and a non-numeric
	/// field in columns 0 and 2 to 40 throws FormatException. Columns 3 to 27 hold 13 type and
	/// number pairs (odd column type, even column number), columns 28 to 40 hold 13 amounts, and -1
	/// marks an empty slot that is dropped. Each list is filtered on its own, so with column 3 = -1
	/// and column 5 = 7, rewardTypeList[0] is (ItemType)7, while rewardNoList[0] still comes from
	/// column 4 if that is not -1.
	/// </summary>
	public TableTutorialRewardData(string[] splitData)
    {
        _no = Convert.ToInt32(splitData[0]);
        _name = splitData[1];
        _tutorialType = (TutorialNo)Convert.ToInt32(splitData[2]);
        if(Convert.ToInt32(splitData[3]) != -1) _rewardTypeList.Add((ItemType)Convert.ToInt32(splitData[3]));
        if(Convert.ToInt32(splitData[5]) != -1) _rewardTypeList.Add((ItemType)Convert.ToInt32(splitData[5]));
        if(Convert.ToInt32(splitData[7]) != -1) _rewardTypeList.Add((ItemType)Convert.ToInt32(splitData[7]));
        if(Convert.ToInt32(splitData[9]) != -1) _rewardTypeList.Add((ItemType)Convert.ToInt32(splitData[9]));
        if(Convert.ToInt32(splitData[11]) != -1) _rewardTypeList.Add((ItemType)Convert.ToInt32(splitData[11]));
        if(Convert.ToInt32(splitData[13]) != -1) _rewardTypeList.Add((ItemType)Convert.ToInt32(splitData[13]));
        if(Convert.ToInt32(splitData[15]) != -1) _rewardTypeList.Add((ItemType)Convert.ToInt32(splitData[15]));
        if(Convert.ToInt32(splitData[17]) != -1) _rewardTypeList.Add((ItemType)Convert.ToInt32(splitData[17]));
        if(Convert.ToInt32(splitData[19]) != -1) _rewardTypeList.Add((ItemType)Convert.ToInt32(splitData[19]));
        if(Convert.ToInt32(splitData[21]) != -1) _rewardTypeList.Add((ItemType)Convert.ToInt32(splitData[21]));
        if(Convert.ToInt32(splitData[23]) != -1) _rewardTypeList.Add((ItemType)Convert.ToInt32(splitData[23]));
        if(Convert.ToInt32(splitData[25]) != -1) _rewardTypeList.Add((ItemType)Convert.ToInt32(splitData[25]));
        if(Convert.ToInt32(splitData[27]) != -1) _rewardTypeList.Add((ItemType)Convert.ToInt32(splitData[27]));
        if(Convert.ToInt32(splitData[4]) != -1) _rewardNoList.Add(Convert.ToInt32(splitData[4]));
        if(Convert.ToInt32(splitData[6]) != -1) _rewardNoList.Add(Convert.ToInt32(splitData[6]));
        if(Convert.ToInt32(splitData[8]) != -1) _rewardNoList.Add(Convert.ToInt32(splitData[8]));
        if(Convert.ToInt32(splitData[10]) != -1) _rewardNoList.Add(Convert.ToInt32(splitData[10]));
        if(Convert.ToInt32(splitData[12]) != -1) _rewardNoList.Add(Convert.ToInt32(splitData[12]));
        if(Convert.ToInt32(splitData[14]) != -1) _rewardNoList.Add(Convert.ToInt32(splitData[14]));
        if(Convert.ToInt32(splitData[16]) != -1) _rewardNoList.Add(Convert.ToInt32(splitData[16]));
        if(Convert.ToInt32(splitData[18]) != -1) _rewardNoList.Add(Convert.ToInt32(splitData[18]));
        if(Convert.ToInt32(splitData[20]) != -1) _rewardNoList.Add(Convert.ToInt32(splitData[20]));
        if(Convert.ToInt32(splitData[22]) != -1) _rewardNoList.Add(Convert.ToInt32(splitData[22]));
        if(Convert.ToInt32(splitData[24]) != -1) _rewardNoList.Add(Convert.ToInt32(splitData[24]));
        if(Convert.ToInt32(splitData[26]) != -1) _rewardNoList.Add(Convert.ToInt32(splitData[26]));
        if(Convert.ToInt32(splitData[28]) != -1) _rewardAmountList.Add(Convert.ToInt32(splitData[28]));
        if(Convert.ToInt32(splitData[29]) != -1) _rewardAmountList.Add(Convert.ToInt32(splitData[29]));
        if(Convert.ToInt32(splitData[30]) != -1) _rewardAmountList.Add(Convert.ToInt32(splitData[30]));
        if(Convert.ToInt32(splitData[31]) != -1) _rewardAmountList.Add(Convert.ToInt32(splitData[31]));
        if(Convert.ToInt32(splitData[32]) != -1) _rewardAmountList.Add(Convert.ToInt32(splitData[32]));
        if(Convert.ToInt32(splitData[33]) != -1) _rewardAmountList.Add(Convert.ToInt32(splitData[33]));
        if(Convert.ToInt32(splitData[34]) != -1) _rewardAmountList.Add(Convert.ToInt32(splitData[34]));
        if(Convert.ToInt32(splitData[35]) != -1) _rewardAmountList.Add(Convert.ToInt32(splitData[35]));
        if(Convert.ToInt32(splitData[36]) != -1) _rewardAmountList.Add(Convert.ToInt32(splitData[36]));
        if(Convert.ToInt32(splitData[37]) != -1) _rewardAmountList.Add(Convert.ToInt32(splitData[37]));
        if(Convert.ToInt32(splitData[38]) != -1) _rewardAmountList.Add(Convert.ToInt32(splitData[38]));
        if(Convert.ToInt32(splitData[39]) != -1) _rewardAmountList.Add(Convert.ToInt32(splitData[39]));
        if(Convert.ToInt32(splitData[40]) != -1) _rewardAmountList.Add(Convert.ToInt32(splitData[40]));
        // Column 41 is the base description, overwritten once a language sheet is applied.
        _tutorialDescription = splitData[41];
    }

    public int no { get { return _no; } }
    public string name { get { return _name; } }
    public TutorialNo tutorialType { get { return _tutorialType; } }
    public List<ItemType> rewardTypeList { get { return _rewardTypeList; } }
    public List<int> rewardNoList { get { return _rewardNoList; } }
    public List<int> rewardAmountList { get { return _rewardAmountList; } }
    public string tutorialDescription { get { return _tutorialDescription; } }

    /// <summary>
    /// Needs at least two strings: index 0 replaces the name and index 1 the description, and any
    /// further columns are ignored.
    /// </summary>
    public void ChangeLocalizeData(List<string> localizeString)
    {
        _name = localizeString[0];
        _tutorialDescription = localizeString[1];
    }
}
}
