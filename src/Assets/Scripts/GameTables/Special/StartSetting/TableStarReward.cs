/*
 * Parses the star reward table from a tab-separated text resource into one data object per row,
 * held in a dictionary keyed by row number. Each row holds eight integer columns, some cast to
 * enums, and is built by TableStarRewardData's constructor. The manager fills the dictionary once
 * when it is constructed. Its static getters read from the shared instance, logging a missing key
 * before the dictionary indexer throws.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Creatures
{
    /// <summary>
    /// One parsed row with eight columns, all converted to integers or integer-backed enums.
    /// </summary>
    public class TableStarRewardData
    {
        #region Protected Variables
        protected int _no = 0;
        protected int _tier = 0;
        protected StarRewardFunction _questFunction = StarRewardFunction.NULL;
        protected int _functionValue = 0;
        protected ItemType _rewardType = ItemType.None;
        protected int _rewardNo = 0;
        protected int _rewardAmount = 0;
        protected int _linkedRewardNo = 0;
        #endregion
        #region Constructor
        /// <summary>
        /// The row needs at least eight fields, or reading column 7 throws
        /// IndexOutOfRangeException. A non-numeric field makes Convert.ToInt32 throw
        /// FormatException.
        /// </summary>
        public TableStarRewardData(string[] splitData)
        {
            _no = System.Convert.ToInt32(splitData[0]);
            _tier = System.Convert.ToInt32(splitData[1]);
            // Enum casts accept any integer, so an undefined StarRewardFunction or ItemType value
            // is stored without error.
            _questFunction = (StarRewardFunction)System.Convert.ToInt32(splitData[2]);
            _functionValue = System.Convert.ToInt32(splitData[3]);
            _rewardType = (ItemType)System.Convert.ToInt32(splitData[4]);
            _rewardNo = System.Convert.ToInt32(splitData[5]);
            _rewardAmount = System.Convert.ToInt32(splitData[6]);
            // Column 7 is stored as a plain number. Nothing here checks that another row with that
            // number exists.
            _linkedRewardNo = System.Convert.ToInt32(splitData[7]);
        }
        #endregion
        #region Accessories
        public int no { get { return _no; } }
        public int tier { get { return _tier; } }
        public StarRewardFunction questFunction { get { return _questFunction; } }
        public int functionValue { get { return _functionValue; } }
        public ItemType rewardType { get { return _rewardType; } }
        public int rewardNo { get { return _rewardNo; } }
        public int rewardAmount { get { return _rewardAmount; } }
        public int linkedRewardNo { get { return _linkedRewardNo; } }
        #endregion
    }

    // Table data manager
    class TableStarReward : GSingleton<TableStarReward>
    {
        #region Private Variables
        Language _localize;   // A current localized language
        /// <summary>
        /// Rows keyed by their column-0 number. A duplicate number makes Add throw during
        /// construction.
        /// </summary>
        Dictionary<int, TableStarRewardData> _sheet = new Dictionary<int, TableStarRewardData>();
        #endregion
        #region Constructor
        public TableStarReward()
        {
            // Row 0 of this resource is skipped as a header by the loop below.
            TextAsset table = (TextAsset)ResourceLoader.LoadResource("TableData/509_StarReward", typeof(TextAsset));
            string[] rows = table.text.Split('\n');

            for (int i = 1; i < rows.Length; ++i)
            {
                // Dropping everything after '\r' strips the carriage return of CRLF lines before
                // the tab split.
                string[] splitData = rows[i].Split('\r');
                string[] splitString = splitData[0].Split('\t');

                // Rows without a tab are skipped, such as the empty string left after a trailing
                // newline.
                if (splitString.Length <= 1)
                    continue;

                TableStarRewardData data = new TableStarRewardData(splitString);
                _sheet.Add(data.no, data);
            }
        }
        #endregion
        #region Accessories
        public Language localize { get { return _localize; } }

        public static int GetTableCount()
        {
            return (GSingleton<TableStarReward>.instance._sheet.Count);
        }

        /// <summary>
        /// No key check here, so a missing number throws KeyNotFoundException without a log line.
        /// </summary>
        public static TableStarRewardData GetData(int tableNo)
        {
            return (GSingleton<TableStarReward>.instance._sheet[tableNo]);
        }

        /// <summary>
        /// Returns the live dictionary, not a copy.
        /// </summary>
        public static Dictionary<int, TableStarRewardData> GetSheet()
        {
            return (GSingleton<TableStarReward>.instance._sheet);
        }

        public static int GetNo(int tableNo)
        {
            // A missing key is logged with its value, and then the indexer throws
            // KeyNotFoundException.
            if (!GSingleton<TableStarReward>.instance._sheet.ContainsKey(tableNo))
                Debug.LogError("The key is not valid : " + tableNo);
            return (GSingleton<TableStarReward>.instance._sheet[tableNo].no);
        }

        public static int GetTier(int tableNo)
        {
            if (!GSingleton<TableStarReward>.instance._sheet.ContainsKey(tableNo))
                Debug.LogError("The key is not valid : " + tableNo);
            return (GSingleton<TableStarReward>.instance._sheet[tableNo].tier);
        }

        public static StarRewardFunction GetQuestFunction(int tableNo)
        {
            if (!GSingleton<TableStarReward>.instance._sheet.ContainsKey(tableNo))
                Debug.LogError("The key is not valid : " + tableNo);
            return (GSingleton<TableStarReward>.instance._sheet[tableNo].questFunction);
        }

        public static int GetFunctionValue(int tableNo)
        {
            if (!GSingleton<TableStarReward>.instance._sheet.ContainsKey(tableNo))
                Debug.LogError("The key is not valid : " + tableNo);
            return (GSingleton<TableStarReward>.instance._sheet[tableNo].functionValue);
        }

        public static ItemType GetRewardType(int tableNo)
        {
            if (!GSingleton<TableStarReward>.instance._sheet.ContainsKey(tableNo))
                Debug.LogError("The key is not valid : " + tableNo);
            return (GSingleton<TableStarReward>.instance._sheet[tableNo].rewardType);
        }

        public static int GetRewardNo(int tableNo)
        {
            if (!GSingleton<TableStarReward>.instance._sheet.ContainsKey(tableNo))
                Debug.LogError("The key is not valid : " + tableNo);
            return (GSingleton<TableStarReward>.instance._sheet[tableNo].rewardNo);
        }

        public static int GetRewardAmount(int tableNo)
        {
            if (!GSingleton<TableStarReward>.instance._sheet.ContainsKey(tableNo))
                Debug.LogError("The key is not valid : " + tableNo);
            return (GSingleton<TableStarReward>.instance._sheet[tableNo].rewardAmount);
        }

        /// <summary>
        /// Returns column 7 of the row. Following it to another row is left to the caller.
        /// </summary>
        public static int GetLinkedRewardNo(int tableNo)
        {
            if (!GSingleton<TableStarReward>.instance._sheet.ContainsKey(tableNo))
                Debug.LogError("The key is not valid : " + tableNo);
            return (GSingleton<TableStarReward>.instance._sheet[tableNo].linkedRewardNo);
        }
        #endregion
    }
}
