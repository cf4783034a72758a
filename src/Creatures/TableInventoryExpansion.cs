/*
 * Loads the inventory expansion table from a tab-separated text resource into a dictionary keyed
 * by row number, and serves it through static lookups on the singleton instance. The whole file is
 * parsed in the constructor, so every static getter works on data already in memory. No method
 * here reloads or changes the sheet after that. Each field getter takes a row number and reads one
 * field, or one list entry, of that row.
 */
#define ENABLE_LOG
using UnityEngine;
using System.Collections.Generic;
using System;

namespace Creatures
{
    class TableInventoryExpansion : GSingleton<TableInventoryExpansion>
    {
        private Language _localize;
        /// <summary>
        /// Rows are keyed by their own no column. Dictionary.Add throws ArgumentException if two
        /// rows share a number, which stops construction.
        /// </summary>
        private Dictionary<int, TableInventoryExpansionData> _sheet = new Dictionary<int, TableInventoryExpansionData>();

        public TableInventoryExpansion()
        {
            TextAsset tableData = (TextAsset)ResourceLoader.LoadResource("TableData/550_InventoryExpansion", typeof(TextAsset));
            string[] lines = tableData.text.Split('\n');
            // Starting at 1 skips row 0 as the header.
            for (int i = 1; i < lines.Length; ++i)
            {
                // Splitting on '\r' and keeping the first piece drops the carriage return of CRLF
                // line endings before the tab split.
                string[] splitEnter = lines[i].Split('\r');
                string[] splitTab = splitEnter[0].Split('\t');

                // Blank lines, including the empty piece after a final newline, yield one field
                // and are skipped.
                if (splitTab.Length <= 1) continue;

                TableInventoryExpansionData data = new TableInventoryExpansionData(splitTab);
                _sheet.Add(data.no, data);
            }
        }

        public Language localize
        {
            get { return _localize; }
        }

        public static int GetTableCount()
        {
            return instance._sheet.Count;
        }

        public static TableInventoryExpansionData GetData(int tableNo)
        {
            // Unlike the field getters, this writes no log; a missing number throws
            // KeyNotFoundException straight away.
            return instance._sheet[tableNo];
        }

        public static Dictionary<int, TableInventoryExpansionData> GetSheet()
        {
            return instance._sheet;
        }

        public static int GetNo(int tableNo)
        {
            // A missing number is logged, and then the indexer below still throws
            // KeyNotFoundException. The log only puts the number in the output before the
            // exception.
            if (!instance._sheet.ContainsKey(tableNo))
            {
                Debug.LogError("The key is not valid : " + tableNo);
            }
            return instance._sheet[tableNo].no;
        }

        public static InventoryExpansionType GetExpansionType(int tableNo)
        {
            if (!instance._sheet.ContainsKey(tableNo))
            {
                Debug.LogError("The key is not valid : " + tableNo);
            }
            return instance._sheet[tableNo].expansionType;
        }

        public static int GetFirstInventoryAmount(int tableNo)
        {
            if (!instance._sheet.ContainsKey(tableNo))
            {
                Debug.LogError("The key is not valid : " + tableNo);
            }
            return instance._sheet[tableNo].firstInventoryAmount;
        }

        public static int GetMaxInventoryAmount(int tableNo)
        {
            if (!instance._sheet.ContainsKey(tableNo))
            {
                Debug.LogError("The key is not valid : " + tableNo);
            }
            return instance._sheet[tableNo].maxInventoryAmount;
        }

        public static List<ItemType> GetInventoryExpansionCostTypeList(int tableNo)
        {
            if (!instance._sheet.ContainsKey(tableNo))
            {
                Debug.LogError("The key is not valid : " + tableNo);
            }
            return instance._sheet[tableNo].inventoryExpansionCostTypeList;
        }
        public static ItemType GetInventoryExpansionCostTypeByOrder(int tableNo, int order)
        {
            if (!instance._sheet.ContainsKey(tableNo))
            {
                Debug.LogError("The key is not valid : " + tableNo);
            }
            // order indexes the cost type list directly; a value outside 0 to Count-1 throws
            // ArgumentOutOfRangeException.
            return instance._sheet[tableNo].inventoryExpansionCostTypeList[order];
        }

        public static List<int> GetInventoryExpansionCostAmountList(int tableNo)
        {
            if (!instance._sheet.ContainsKey(tableNo))
            {
                Debug.LogError("The key is not valid : " + tableNo);
            }
            return instance._sheet[tableNo].inventoryExpansionCostAmountList;
        }
        public static int GetInventoryExpansionCostAmountByOrder(int tableNo, int order)
        {
            if (!instance._sheet.ContainsKey(tableNo))
            {
                Debug.LogError("The key is not valid : " + tableNo);
            }
            return instance._sheet[tableNo].inventoryExpansionCostAmountList[order];
        }

    }
}
