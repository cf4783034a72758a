/*
 * Loads a tab-separated text resource and builds one TableGuildRaidRankingRewardData per data row,
 * keyed by that row's no. The constructor fills _sheet, and every static method reads that same
 * dictionary through GSingleton<TableGuildRaidRankingReward>.instance, so all callers share one
 * set of rows. Each per-column accessor logs an error for an unknown key before it indexes. The
 * dictionary indexer then still throws KeyNotFoundException for that key, so the log does not stop
 * the failure.
 */
using System.Collections.Generic;

using UnityEngine;

namespace Creatures
{
    internal class TableGuildRaidRankingReward : GSingleton<TableGuildRaidRankingReward>
    {
        private Language _localize;
        /// <summary>
        /// Filled only by the constructor. GetSheet hands out this same object, so any change made
        /// through that reference is seen by every other accessor.
        /// </summary>
        private Dictionary<int, TableGuildRaidRankingRewardData> _sheet = new Dictionary<int, TableGuildRaidRankingRewardData>();

        public Language localize { get { return _localize; } }

        public TableGuildRaidRankingReward()
        {
            // The as-cast gives null if the loaded object is not a TextAsset, and reading
            // asset.text on the next line would then throw NullReferenceException.
            TextAsset asset = ResourceLoader.LoadResource("TableData/515_GuildRaidRankingReward", typeof(TextAsset)) as TextAsset;

            // The loop starts at 1, so row 0 is treated as a header and never parsed. A trailing
            // newline leaves an empty last row.
            string[] rows = asset.text.Split('\n');
            for (int i = 1; i < rows.Length; ++i)
            {
                // Keeping only the part before the first '\r' drops the carriage return that CRLF
                // line endings leave at the end of each row.
                string[] splitRow = rows[i].Split('\r');
                string[] splitData = splitRow[0].Split('\t');

                // A blank row splits into a single empty field, so it is skipped here. For
                // example, the empty last row gives splitData.Length == 1.
                if (splitData.Length <= 1) continue;

                TableGuildRaidRankingRewardData tableData = new TableGuildRaidRankingRewardData(splitData);
                // Dictionary.Add throws ArgumentException when two rows share the same no, which
                // aborts the rest of the load.
                _sheet.Add(tableData.no, tableData);
            }
        }

        /// <summary>
        /// Counts only the parsed rows, so the header and any skipped blank rows are not included.
        /// </summary>
        public static int GetTableCount()
        {
            return GSingleton<TableGuildRaidRankingReward>.instance._sheet.Count;
        }

        public static TableGuildRaidRankingRewardData GetData(int tableNo)
        {
            return GSingleton<TableGuildRaidRankingReward>.instance._sheet[tableNo];
        }

        /// <summary>
        /// Returns the live dictionary, not a copy.
        /// </summary>
        public static Dictionary<int, TableGuildRaidRankingRewardData> GetSheet() { return GSingleton<TableGuildRaidRankingReward>.instance._sheet; }

        public static int GetNo(int tableNo)
        {
            // This check only logs. Execution continues into the indexer, which throws
            // KeyNotFoundException for a missing key, and the same pattern repeats in every
            // accessor below.
            if ( GSingleton<TableGuildRaidRankingReward>.instance._sheet.ContainsKey(tableNo) == false )
            {
                Debug.LogError("The key is not valid : " + tableNo);
            }

            // Equals tableNo for any key that exists, because the constructor keyed each row by
            // its own no.
            return GSingleton<TableGuildRaidRankingReward>.instance._sheet[tableNo].no;
        }

        public static RakingType GetRaidRankType(int tableNo)
        {
            if ( GSingleton<TableGuildRaidRankingReward>.instance._sheet.ContainsKey(tableNo) == false )
            {
                Debug.LogError("The key is not valid : " + tableNo);
            }

            return GSingleton<TableGuildRaidRankingReward>.instance._sheet[tableNo].raidRankType;
        }

        public static int GetRaidRankValue(int tableNo)
        {
            if ( GSingleton<TableGuildRaidRankingReward>.instance._sheet.ContainsKey(tableNo) == false )
            {
                Debug.LogError("The key is not valid : " + tableNo);
            }

            return GSingleton<TableGuildRaidRankingReward>.instance._sheet[tableNo].raidRankValue;
        }

        public static List<ItemType> GetItemTypeList(int tableNo)
        {
            if ( GSingleton<TableGuildRaidRankingReward>.instance._sheet.ContainsKey(tableNo) == false )
            {
                Debug.LogError("The key is not valid : " + tableNo);
            }

            return GSingleton<TableGuildRaidRankingReward>.instance._sheet[tableNo].itemTypeList;
        }

        /// <summary>
        /// order is a zero-based position in the row's item type list. A value outside 0 to Count-1
        /// makes the list indexer throw ArgumentOutOfRangeException.
        /// </summary>
        public static ItemType GetItemTypeByOrder(int tableNo, int order)
        {
            if ( GSingleton<TableGuildRaidRankingReward>.instance._sheet.ContainsKey(tableNo) == false )
            {
                Debug.LogError("The key is not valid : " + tableNo);
            }

            return GSingleton<TableGuildRaidRankingReward>.instance._sheet[tableNo].itemTypeList[order];
        }

        public static List<int> GetRaidRankRewardNoList(int tableNo)
        {
            if ( GSingleton<TableGuildRaidRankingReward>.instance._sheet.ContainsKey(tableNo) == false )
            {
                Debug.LogError("The key is not valid : " + tableNo);
            }

            return GSingleton<TableGuildRaidRankingReward>.instance._sheet[tableNo].raidRankRewardNoList;
        }

        /// <summary>
        /// order is zero-based here too, and it is read from the reward number list independently
        /// of the other lists.
        /// </summary>
        public static int GetRaidRankRewardNoByOrder(int tableNo, int order)
        {
            if ( GSingleton<TableGuildRaidRankingReward>.instance._sheet.ContainsKey(tableNo) == false )
            {
                Debug.LogError("The key is not valid : " + tableNo);
            }

            return GSingleton<TableGuildRaidRankingReward>.instance._sheet[tableNo].raidRankRewardNoList[order];
        }

        public static List<int> GetRaidRewardAmountList(int tableNo)
        {
            if ( GSingleton<TableGuildRaidRankingReward>.instance._sheet.ContainsKey(tableNo) == false )
            {
                Debug.LogError("The key is not valid : " + tableNo);
            }

            return GSingleton<TableGuildRaidRankingReward>.instance._sheet[tableNo].raidRewardAmountList;
        }

        /// <summary>
        /// For a given order, no check here confirms that the amount list and the reward number
        /// list have the same length.
        /// </summary>
        public static int GetRaidRewardAmountByOrder(int tableNo, int order)
        {
            if ( GSingleton<TableGuildRaidRankingReward>.instance._sheet.ContainsKey(tableNo) == false )
            {
                Debug.LogError("The key is not valid : " + tableNo);
            }

            return GSingleton<TableGuildRaidRankingReward>.instance._sheet[tableNo].raidRewardAmountList[order];
        }

        public static int GetLinkedRewardNo(int tableNo)
        {
            if ( GSingleton<TableGuildRaidRankingReward>.instance._sheet.ContainsKey(tableNo) == false )
            {
                Debug.LogError("The key is not valid : " + tableNo);
            }

            return GSingleton<TableGuildRaidRankingReward>.instance._sheet[tableNo].linkedRewardNo;
        }
    }
}
