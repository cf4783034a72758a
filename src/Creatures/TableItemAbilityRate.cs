/*
 * Loads the item ability rate table from a tab-separated text resource, then overlays tooltip text
 * for the current language from a second, per-language resource. Construction parses the main
 * sheet first and then calls ReloadStringSheet, which requires every localized row number to exist
 * already in the main sheet. GetData, GetSheet and the two tooltip getters compare the cached
 * language with StringTableLoader's current one and reload when they differ. A language switch is
 * therefore applied lazily, on the next such call. The other getters read fields that a reload
 * leaves untouched and skip that check.
 */
#define ENABLE_LOG
using UnityEngine;
using System.Collections.Generic;
using System;

namespace Creatures
{
    class TableItemAbilityRate : GSingleton<TableItemAbilityRate>
    {
        private Language _localize;
        /// <summary>
        /// Holds localized row text by number, without column 0; it is cleared and refilled on
        /// every reload.
        /// </summary>
        private Dictionary<int, List<string>> _stringSheet = new Dictionary<int, List<string>>();
        private Dictionary<int, TableItemAbilityRateData> _sheet = new Dictionary<int, TableItemAbilityRateData>();

        public TableItemAbilityRate()
        {
            TextAsset tableData = (TextAsset)ResourceLoader.LoadResource("TableData/513_ItemAbilityRate", typeof(TextAsset));
            string[] lines = tableData.text.Split('\n');
            for (int i = 1; i < lines.Length; ++i)
            {
                string[] splitEnter = lines[i].Split('\r');
                string[] splitTab = splitEnter[0].Split('\t');

                // Blank lines give one field and are skipped before any column is read.
                if (splitTab.Length <= 1) continue;

                TableItemAbilityRateData data = new TableItemAbilityRateData(splitTab);
                _sheet.Add(data.no, data);

            }
            // This call must follow the main-sheet loop, because ReloadStringSheet writes into
            // existing _sheet entries by number.
            ReloadStringSheet(StringTableLoader.instance.curLanguage);
        }

        public Language localize
        {
            get { return _localize; }
        }

        public static int GetTableCount()
        {
            return instance._sheet.Count;
        }

        public static TableItemAbilityRateData GetData(int tableNo)
        {
            // Lazy resync: if the language has changed since the last load, the tooltips are
            // replaced before the row is returned.
            if (instance.localize != StringTableLoader.instance.curLanguage)
            {
                instance.ReloadStringSheet(StringTableLoader.instance.curLanguage);
            }
            return instance._sheet[tableNo];
        }

        public static Dictionary<int, TableItemAbilityRateData> GetSheet()
        {
            if (instance.localize != StringTableLoader.instance.curLanguage)
            {
                instance.ReloadStringSheet(StringTableLoader.instance.curLanguage);
            }
            return instance._sheet;
        }

        public static int GetNo(int tableNo)
        {
            if (!instance._sheet.ContainsKey(tableNo))
            {
                Debug.LogError("The key is not valid : " + tableNo);
            }
            return instance._sheet[tableNo].no;
        }

        public static string GetDescription(int tableNo)
        {
            if (!instance._sheet.ContainsKey(tableNo))
            {
                Debug.LogError("The key is not valid : " + tableNo);
            }
            // The description comes from the main sheet only and a language reload does not touch
            // it, so no language check is done here.
            return instance._sheet[tableNo].description;
        }

        public static List<int> GetCreatureItemOptionList(int tableNo)
        {
            if (!instance._sheet.ContainsKey(tableNo))
            {
                Debug.LogError("The key is not valid : " + tableNo);
            }
            return instance._sheet[tableNo].creatureItemOptionList;
        }
        public static int GetCreatureItemOptionByOrder(int tableNo, int order)
        {
            if (!instance._sheet.ContainsKey(tableNo))
            {
                Debug.LogError("The key is not valid : " + tableNo);
            }
            return instance._sheet[tableNo].creatureItemOptionList[order];
        }

        public static List<int> GetCreatureItemOptionRateList(int tableNo)
        {
            if (!instance._sheet.ContainsKey(tableNo))
            {
                Debug.LogError("The key is not valid : " + tableNo);
            }
            return instance._sheet[tableNo].creatureItemOptionRateList;
        }
        public static int GetCreatureItemOptionRateByOrder(int tableNo, int order)
        {
            if (!instance._sheet.ContainsKey(tableNo))
            {
                Debug.LogError("The key is not valid : " + tableNo);
            }
            return instance._sheet[tableNo].creatureItemOptionRateList[order];
        }

        public static List<string> GetCreatureItemIconInfoList(int tableNo)
        {
            if (!instance._sheet.ContainsKey(tableNo))
            {
                Debug.LogError("The key is not valid : " + tableNo);
            }
            return instance._sheet[tableNo].creatureItemIconInfoList;
        }
        public static string GetCreatureItemIconInfoByOrder(int tableNo, int order)
        {
            if (!instance._sheet.ContainsKey(tableNo))
            {
                Debug.LogError("The key is not valid : " + tableNo);
            }
            return instance._sheet[tableNo].creatureItemIconInfoList[order];
        }

        public static List<GradeType> GetCreatureItemOptionGradeList(int tableNo)
        {
            if (!instance._sheet.ContainsKey(tableNo))
            {
                Debug.LogError("The key is not valid : " + tableNo);
            }
            return instance._sheet[tableNo].creatureItemOptionGradeList;
        }
        public static GradeType GetCreatureItemOptionGradeByOrder(int tableNo, int order)
        {
            if (!instance._sheet.ContainsKey(tableNo))
            {
                Debug.LogError("The key is not valid : " + tableNo);
            }
            return instance._sheet[tableNo].creatureItemOptionGradeList[order];
        }

        public static List<string> GetCreatureItemOptionToolTipList(int tableNo)
        {
            if (!instance._sheet.ContainsKey(tableNo))
            {
                Debug.LogError("The key is not valid : " + tableNo);
            }
            // The language check runs after the key check, so a missing number is logged first and
            // throws KeyNotFoundException only after any reload has finished.
            if (instance.localize != StringTableLoader.instance.curLanguage)
            {
                instance.ReloadStringSheet(StringTableLoader.instance.curLanguage);
            }
            return instance._sheet[tableNo].creatureItemOptionToolTipList;
        }
        public static string GetCreatureItemOptionToolTipByOrder(int tableNo, int order)
        {
            if (!instance._sheet.ContainsKey(tableNo))
            {
                Debug.LogError("The key is not valid : " + tableNo);
            }
            if (instance.localize != StringTableLoader.instance.curLanguage)
            {
                instance.ReloadStringSheet(StringTableLoader.instance.curLanguage);
            }
            return instance._sheet[tableNo].creatureItemOptionToolTipList[order];
        }

        public void ReloadStringSheet(Language nation)
        {
            // ALL is never loaded: the call returns without changing _localize or the tooltips.
            if (nation == Language.ALL)
                return;
            
            // Skips all work when this language is already applied, which keeps the getters'
            // repeated checks cheap.
            if (_localize == nation)
                return;

            // _localize is set before reading, so from here on the early return above treats this
            // language as loaded.
            _localize = nation;
            _stringSheet.Clear();

            // The resource name appends the enum member name, giving
            // TableDataLocalize/513_ItemAbilityRate_ followed by that name.
            string path = "TableDataLocalize/513_ItemAbilityRate" + "_" + nation.ToString();
            TextAsset tableData = (TextAsset)ResourceLoader.LoadResource(path, typeof(TextAsset));
            string[] lines = tableData.text.Split('\n');
            for (int i = 1; i < lines.Length; ++i)
            {
                string[] splitEnter = lines[i].Split('\r');
                string[] splitTab = splitEnter[0].Split('\t');

                if (splitTab.Length <= 1) continue;

                // Column 0 is the row number; Convert.ToInt32 throws FormatException on
                // non-numeric text.
                int no = Convert.ToInt32(splitTab[0]);

                List<string> list = new List<string>();

                for (int j = 1; j < splitTab.Length; ++j)
                {
                    list.Add(splitTab[j]);
                }

                // A number repeated in the localized file throws ArgumentException here.
                _stringSheet.Add(no, list);

                // The number must exist in the main sheet, or this throws KeyNotFoundException.
                // Example: row 7 with columns 7, A, -1, C gives the list A, -1, C, and row 7 gets
                // the tooltips A and C.
                _sheet[no].ChangeLocalizeData(list);
            }
        }
    }
}
