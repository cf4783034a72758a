/*
 * Builds a lookup of special quest rows from a tab-separated text resource, keyed by each row's
 * number, then applies localized strings from a per-language resource to those same rows. The
 * constructor must fill _sheet before it calls ReloadStringSheet, because the reload writes into
 * entries that already exist. GetData, GetSheet and GetQuestNameUI compare the cached language
 * with StringTableLoader's current language and reload on a mismatch, so any of them can trigger a
 * resource load. The other static getters read whatever strings were last applied.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Creatures
{
    // Table data manager
    class TableSpecialQuest : GSingleton<TableSpecialQuest>
    {
        #region Private Variables
        /// <summary>
        /// Language whose strings were last applied to the rows. The getters compare it with the
        /// loader's current language to decide whether to reload.
        /// </summary>
        Language _localize;   // A current localized language
        /// <summary>
        /// Localized columns per row number, cleared and rebuilt on each language change.
        /// </summary>
        Dictionary<int, List<string>> _stringSheet = new Dictionary<int, List<string>>(); // String sheet
        Dictionary<int, TableSpecialQuestData> _sheet = new Dictionary<int, TableSpecialQuestData>();
        #endregion
        #region Constructor
        public TableSpecialQuest()
        {
            TextAsset table = (TextAsset)ResourceLoader.LoadResource("TableData/104_SpecialQuest", typeof(TextAsset));
            string[] rows = table.text.Split('\n');

            // Starting at 1 skips row 0, which is treated as a header.
            for (int i = 1; i < rows.Length; ++i)
            {
                // Keeping only the text before '\r' drops the carriage return of CRLF line
                // endings, so "5\tx\r" becomes "5\tx".
                string[] splitData = rows[i].Split('\r');
                string[] splitString = splitData[0].Split('\t');

                // Rows without a tab are skipped, such as the empty string left after a trailing
                // newline.
                if (splitString.Length <= 1)
                    continue;

                TableSpecialQuestData data = new TableSpecialQuestData(splitString);
                // A repeated row number makes Add throw ArgumentException, which aborts the whole
                // load.
                _sheet.Add(data.no, data);
            }

            // This must run after every base row is in _sheet, because the reload looks up
            // _sheet[no] for each localized row.
            ReloadStringSheet(GSingleton<StringTableLoader>.instance.curLanguage);
        }
        #endregion
        #region Accessories
        public Language localize { get { return _localize; } }

        public static int GetTableCount()
        {
            return (GSingleton<TableSpecialQuest>.instance._sheet.Count);
        }

        public static TableSpecialQuestData GetData(int tableNo)
        {
            // Refreshes the strings first, so the returned row carries text for the current
            // language.
            if (GSingleton<TableSpecialQuest>.instance.localize != GSingleton<StringTableLoader>.instance.curLanguage)
                GSingleton<TableSpecialQuest>.instance.ReloadStringSheet(GSingleton<StringTableLoader>.instance.curLanguage);
            return (GSingleton<TableSpecialQuest>.instance._sheet[tableNo]);
        }

        public static Dictionary<int, TableSpecialQuestData> GetSheet()
        {
            if (GSingleton<TableSpecialQuest>.instance.localize != GSingleton<StringTableLoader>.instance.curLanguage)
                GSingleton<TableSpecialQuest>.instance.ReloadStringSheet(GSingleton<StringTableLoader>.instance.curLanguage);
            return (GSingleton<TableSpecialQuest>.instance._sheet);
        }

        public static int GetNo(int tableNo)
        {
            // A missing key is logged with its value, and then the indexer below throws
            // KeyNotFoundException.
            if (!GSingleton<TableSpecialQuest>.instance._sheet.ContainsKey(tableNo))
                Debug.LogError("The key is not valid : " + tableNo);
            return (GSingleton<TableSpecialQuest>.instance._sheet[tableNo].no);
        }

        public static SpecialQuestFunction GetQuestType(int tableNo)
        {
            if (!GSingleton<TableSpecialQuest>.instance._sheet.ContainsKey(tableNo))
                Debug.LogError("The key is not valid : " + tableNo);
            return (GSingleton<TableSpecialQuest>.instance._sheet[tableNo].questType);
        }

        public static string GetQuestSubType(int tableNo)
        {
            if (!GSingleton<TableSpecialQuest>.instance._sheet.ContainsKey(tableNo))
                Debug.LogError("The key is not valid : " + tableNo);
            return (GSingleton<TableSpecialQuest>.instance._sheet[tableNo].questSubType);
        }

        public static string GetQuestName(int tableNo)
        {
            if (!GSingleton<TableSpecialQuest>.instance._sheet.ContainsKey(tableNo))
                Debug.LogError("The key is not valid : " + tableNo);
            return (GSingleton<TableSpecialQuest>.instance._sheet[tableNo].questName);
        }

        public static string GetQuestNameUI(int tableNo)
        {
            if (!GSingleton<TableSpecialQuest>.instance._sheet.ContainsKey(tableNo))
                Debug.LogError("The key is not valid : " + tableNo);

            // Of the per-field getters, only this one refreshes the language before reading, since
            // it returns localized text.
            if (GSingleton<TableSpecialQuest>.instance.localize != GSingleton<StringTableLoader>.instance.curLanguage)
                GSingleton<TableSpecialQuest>.instance.ReloadStringSheet(GSingleton<StringTableLoader>.instance.curLanguage);
            return (GSingleton<TableSpecialQuest>.instance._sheet[tableNo].questNameUI);
        }
        #endregion
        #region Private Functions
        // Loading string sheet by language
        public void ReloadStringSheet(Language nation)
        {
            // __NULL means no language is selected, so the current strings are left as they are.
            if (nation == Language.__NULL)
                return;

            // An unchanged language needs no reload, which keeps repeated getter calls cheap.
            if (_localize == nation)
                return;

            _localize = nation;
            _stringSheet.Clear();

            // The resource name is built from the enum member's name, so a language member needs a
            // matching localized file.
            string path = "TableDataLocalize/104_SpecialQuest_" + nation.ToString();
            TextAsset table = (TextAsset)ResourceLoader.LoadResource(path, typeof(TextAsset));
            string[] rows = table.text.Split('\n');

            for (int i = 1; i < rows.Length; ++i)
            {
                string[] splitData = rows[i].Split('\r');
                string[] splitString = splitData[0].Split('\t');

                if (splitString.Length <= 1)
                    continue;

                // Column 0 is the row number that links this localized row to the base row of the
                // same number.
                int no = System.Convert.ToInt32(splitString[0]);

                List<string> valueList = new List<string>();

                // Every column after the first is kept in order. For example, "7\tA\tB" yields no
                // 7 with values ["A","B"].
                for (int j = 1; j < splitString.Length; ++j)
                {
                    valueList.Add(splitString[j]);
                }

                _stringSheet.Add(no, valueList);

                // A localized row whose number has no base row makes this indexer throw
                // KeyNotFoundException.
                _sheet[no].ChangeLocalizeData(valueList);
            }
        }
        #endregion
    }
}
