/*
 * Parses the special roulette reward table from a tab-separated text resource into one data object
 * per row, held in a dictionary keyed by row number. Each row holds a direct reward plus up to ten
 * roulette slots. Each slot spreads its item type, item number, amount, rate and point across five
 * parallel lists. The static getters on the manager read from the shared instance. The "ByOrder"
 * variants index into those lists by position, so they rely on the lists staying aligned.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Creatures
{
    /// <summary>
    /// One parsed row: fixed reward fields in columns 0 to 5, followed by ten five-column roulette
    /// slots in columns 6 to 55.
    /// </summary>
    public class TableSpecialRouletteRewardData
    {
        #region Protected Variables
        protected int _no = 0;
        protected string _description = "";
        protected int _buyPoint = 0;
        protected ItemType _rewardItem = ItemType.None;
        protected int _rewardItemNo = 0;
        protected int _rewardItemAmount = 0;
        /// <summary>
        /// The five roulette lists are parallel, so index k in each list describes the same slot
        /// only while the slots have been filled consistently.
        /// </summary>
        protected List<ItemType> _rouletteItemTypeList = new List<ItemType>();
        protected List<int> _rouletteItemNoList = new List<int>();
        protected List<int> _rouletteItemAmountList = new List<int>();
        protected List<int> _rouletteItemRateList = new List<int>();
        protected List<int> _rouletteItemPointList = new List<int>();
        #endregion
        #region Constructor
        /// <summary>
        /// The row must have at least 56 fields, or the later column reads throw
        /// IndexOutOfRangeException. Any non-numeric field other than the description makes
        /// Convert.ToInt32 throw FormatException.
        /// </summary>
        public TableSpecialRouletteRewardData(string[] splitData)
        {
            _no = System.Convert.ToInt32(splitData[0]);
            // The description is the only column kept as raw text. It is not localized here.
            _description = splitData[1];
            _buyPoint = System.Convert.ToInt32(splitData[2]);
            // Casting an int to an enum never fails in C#, so a number with no ItemType member is
            // stored as is.
            _rewardItem = (ItemType)System.Convert.ToInt32(splitData[3]);
            _rewardItemNo = System.Convert.ToInt32(splitData[4]);
            _rewardItemAmount = System.Convert.ToInt32(splitData[5]);
            // Slot 1 starts here. Each column is compared with the exact text "-1", and a match
            // leaves that list untouched. For example, columns 6 to 10 of "3 1001 5 20 10" add
            // (ItemType)3, 1001, 5, 20 and 10 to the five lists.
            if (splitData[6] != "-1")
                _rouletteItemTypeList.Add((ItemType)System.Convert.ToInt32(splitData[6]));
            if (splitData[7] != "-1")
                _rouletteItemNoList.Add(System.Convert.ToInt32(splitData[7]));
            if (splitData[8] != "-1")
                _rouletteItemAmountList.Add(System.Convert.ToInt32(splitData[8]));
            if (splitData[9] != "-1")
                _rouletteItemRateList.Add(System.Convert.ToInt32(splitData[9]));
            if (splitData[10] != "-1")
                _rouletteItemPointList.Add(System.Convert.ToInt32(splitData[10]));
            // Slot 2 uses columns 11 to 15. Each further slot shifts by five, up to slot 10 in
            // columns 51 to 55.
            if (splitData[11] != "-1")
                _rouletteItemTypeList.Add((ItemType)System.Convert.ToInt32(splitData[11]));
            if (splitData[12] != "-1")
                _rouletteItemNoList.Add(System.Convert.ToInt32(splitData[12]));
            if (splitData[13] != "-1")
                _rouletteItemAmountList.Add(System.Convert.ToInt32(splitData[13]));
            if (splitData[14] != "-1")
                _rouletteItemRateList.Add(System.Convert.ToInt32(splitData[14]));
            if (splitData[15] != "-1")
                _rouletteItemPointList.Add(System.Convert.ToInt32(splitData[15]));
            if (splitData[16] != "-1")
                _rouletteItemTypeList.Add((ItemType)System.Convert.ToInt32(splitData[16]));
            if (splitData[17] != "-1")
                _rouletteItemNoList.Add(System.Convert.ToInt32(splitData[17]));
            if (splitData[18] != "-1")
                _rouletteItemAmountList.Add(System.Convert.ToInt32(splitData[18]));
            if (splitData[19] != "-1")
                _rouletteItemRateList.Add(System.Convert.ToInt32(splitData[19]));
            // A -1 in only some columns of a slot shortens only those lists. The later entries
            // then shift down one index in those lists and fall out of step with the others.
            if (splitData[20] != "-1")
                _rouletteItemPointList.Add(System.Convert.ToInt32(splitData[20]));
            if (splitData[21] != "-1")
                _rouletteItemTypeList.Add((ItemType)System.Convert.ToInt32(splitData[21]));
            if (splitData[22] != "-1")
                _rouletteItemNoList.Add(System.Convert.ToInt32(splitData[22]));
            if (splitData[23] != "-1")
                _rouletteItemAmountList.Add(System.Convert.ToInt32(splitData[23]));
            if (splitData[24] != "-1")
                _rouletteItemRateList.Add(System.Convert.ToInt32(splitData[24]));
            if (splitData[25] != "-1")
                _rouletteItemPointList.Add(System.Convert.ToInt32(splitData[25]));
            if (splitData[26] != "-1")
                _rouletteItemTypeList.Add((ItemType)System.Convert.ToInt32(splitData[26]));
            if (splitData[27] != "-1")
                _rouletteItemNoList.Add(System.Convert.ToInt32(splitData[27]));
            if (splitData[28] != "-1")
                _rouletteItemAmountList.Add(System.Convert.ToInt32(splitData[28]));
            if (splitData[29] != "-1")
                _rouletteItemRateList.Add(System.Convert.ToInt32(splitData[29]));
            if (splitData[30] != "-1")
                _rouletteItemPointList.Add(System.Convert.ToInt32(splitData[30]));
            if (splitData[31] != "-1")
                _rouletteItemTypeList.Add((ItemType)System.Convert.ToInt32(splitData[31]));
            if (splitData[32] != "-1")
                _rouletteItemNoList.Add(System.Convert.ToInt32(splitData[32]));
            if (splitData[33] != "-1")
                _rouletteItemAmountList.Add(System.Convert.ToInt32(splitData[33]));
            if (splitData[34] != "-1")
                _rouletteItemRateList.Add(System.Convert.ToInt32(splitData[34]));
            if (splitData[35] != "-1")
                _rouletteItemPointList.Add(System.Convert.ToInt32(splitData[35]));
            // Slot 7 uses columns 36 to 40, checked one column at a time like every other slot.
            if (splitData[36] != "-1")
                _rouletteItemTypeList.Add((ItemType)System.Convert.ToInt32(splitData[36]));
            if (splitData[37] != "-1")
                _rouletteItemNoList.Add(System.Convert.ToInt32(splitData[37]));
            if (splitData[38] != "-1")
                _rouletteItemAmountList.Add(System.Convert.ToInt32(splitData[38]));
            if (splitData[39] != "-1")
                _rouletteItemRateList.Add(System.Convert.ToInt32(splitData[39]));
            if (splitData[40] != "-1")
                _rouletteItemPointList.Add(System.Convert.ToInt32(splitData[40]));
            if (splitData[41] != "-1")
                _rouletteItemTypeList.Add((ItemType)System.Convert.ToInt32(splitData[41]));
            if (splitData[42] != "-1")
                _rouletteItemNoList.Add(System.Convert.ToInt32(splitData[42]));
            if (splitData[43] != "-1")
                _rouletteItemAmountList.Add(System.Convert.ToInt32(splitData[43]));
            if (splitData[44] != "-1")
                _rouletteItemRateList.Add(System.Convert.ToInt32(splitData[44]));
            if (splitData[45] != "-1")
                _rouletteItemPointList.Add(System.Convert.ToInt32(splitData[45]));
            if (splitData[46] != "-1")
                _rouletteItemTypeList.Add((ItemType)System.Convert.ToInt32(splitData[46]));
            if (splitData[47] != "-1")
                _rouletteItemNoList.Add(System.Convert.ToInt32(splitData[47]));
            if (splitData[48] != "-1")
                _rouletteItemAmountList.Add(System.Convert.ToInt32(splitData[48]));
            if (splitData[49] != "-1")
                _rouletteItemRateList.Add(System.Convert.ToInt32(splitData[49]));
            // Slots whose columns are all -1 add nothing, so the list length equals the number of
            // filled slots, anywhere from 0 to 10.
            if (splitData[50] != "-1")
                _rouletteItemPointList.Add(System.Convert.ToInt32(splitData[50]));
            if (splitData[51] != "-1")
                _rouletteItemTypeList.Add((ItemType)System.Convert.ToInt32(splitData[51]));
            if (splitData[52] != "-1")
                _rouletteItemNoList.Add(System.Convert.ToInt32(splitData[52]));
            if (splitData[53] != "-1")
                _rouletteItemAmountList.Add(System.Convert.ToInt32(splitData[53]));
            if (splitData[54] != "-1")
                _rouletteItemRateList.Add(System.Convert.ToInt32(splitData[54]));
            // Slot 10 ends at column 55, the last column read. Any extra columns in the row are
            // ignored.
            if (splitData[55] != "-1")
                _rouletteItemPointList.Add(System.Convert.ToInt32(splitData[55]));

        }
        #endregion
        #region Accessories
        public int no { get { return _no; } }
        public string description { get { return _description; } }
        public int buyPoint { get { return _buyPoint; } }
        public ItemType rewardItem { get { return _rewardItem; } }
        public int rewardItemNo { get { return _rewardItemNo; } }
        public int rewardItemAmount { get { return _rewardItemAmount; } }
        /// <summary>
        /// These accessors return the stored lists themselves, so a caller that changes one changes
        /// the table for every later reader.
        /// </summary>
        public List<ItemType> rouletteItemTypeList { get { return _rouletteItemTypeList; } }
        public List<int> rouletteItemNoList { get { return _rouletteItemNoList; } }
        public List<int> rouletteItemAmountList { get { return _rouletteItemAmountList; } }
        public List<int> rouletteItemRateList { get { return _rouletteItemRateList; } }
        public List<int> rouletteItemPointList { get { return _rouletteItemPointList; } }
        #endregion
    }

    // Table data manager
    class TableSpecialRouletteReward : GSingleton<TableSpecialRouletteReward>
    {
        #region Private Variables
        Language _localize;   // A current localized language
        /// <summary>
        /// Rows keyed by their column-0 number. The dictionary is filled once in the constructor
        /// and never reloaded.
        /// </summary>
        Dictionary<int, TableSpecialRouletteRewardData> _sheet = new Dictionary<int, TableSpecialRouletteRewardData>();
        #endregion
        #region Constructor
        public TableSpecialRouletteReward()
        {
            // The table has no localized counterpart, so no string sheet is loaded after the rows.
            TextAsset table = (TextAsset)ResourceLoader.LoadResource("TableData/511_SpecialRouletteReward", typeof(TextAsset));
            string[] rows = table.text.Split('\n');

            // Row 0 is skipped as a header.
            for (int i = 1; i < rows.Length; ++i)
            {
                string[] splitData = rows[i].Split('\r');
                // The '\r' split removes the CRLF carriage return before the tab split, so the
                // last slot's point column parses cleanly.
                string[] splitString = splitData[0].Split('\t');

                // Blank rows and rows without a tab are skipped instead of reaching the
                // constructor's fixed column reads.
                if (splitString.Length <= 1)
                    continue;

                TableSpecialRouletteRewardData data = new TableSpecialRouletteRewardData(splitString);
                // A duplicate row number makes Add throw ArgumentException during construction.
                _sheet.Add(data.no, data);
            }
        }
        #endregion
        #region Accessories
        public Language localize { get { return _localize; } }

        public static int GetTableCount()
        {
            return (GSingleton<TableSpecialRouletteReward>.instance._sheet.Count);
        }

        /// <summary>
        /// Unlike the per-field getters, this logs nothing on a missing key. The indexer throws
        /// KeyNotFoundException directly.
        /// </summary>
        public static TableSpecialRouletteRewardData GetData(int tableNo)
        {
            return (GSingleton<TableSpecialRouletteReward>.instance._sheet[tableNo]);
        }

        /// <summary>
        /// Returns the live dictionary, so any changes a caller makes affect every later lookup.
        /// </summary>
        public static Dictionary<int, TableSpecialRouletteRewardData> GetSheet()
        {
            return (GSingleton<TableSpecialRouletteReward>.instance._sheet);
        }

        public static int GetNo(int tableNo)
        {
            // A missing key is logged with its value, and then the indexer throws
            // KeyNotFoundException.
            if (!GSingleton<TableSpecialRouletteReward>.instance._sheet.ContainsKey(tableNo))
                Debug.LogError("The key is not valid : " + tableNo);
            return (GSingleton<TableSpecialRouletteReward>.instance._sheet[tableNo].no);
        }

        public static string GetDescription(int tableNo)
        {
            if (!GSingleton<TableSpecialRouletteReward>.instance._sheet.ContainsKey(tableNo))
                Debug.LogError("The key is not valid : " + tableNo);
            return (GSingleton<TableSpecialRouletteReward>.instance._sheet[tableNo].description);
        }

        public static int GetBuyPoint(int tableNo)
        {
            if (!GSingleton<TableSpecialRouletteReward>.instance._sheet.ContainsKey(tableNo))
                Debug.LogError("The key is not valid : " + tableNo);
            return (GSingleton<TableSpecialRouletteReward>.instance._sheet[tableNo].buyPoint);
        }
        public static ItemType GetRewardItem(int tableNo)
        {
            if (!GSingleton<TableSpecialRouletteReward>.instance._sheet.ContainsKey(tableNo))
                Debug.LogError("The key is not valid : " + tableNo);
            return (GSingleton<TableSpecialRouletteReward>.instance._sheet[tableNo].rewardItem);
        }

        public static int GetRewardItemNo(int tableNo)
        {
            if (!GSingleton<TableSpecialRouletteReward>.instance._sheet.ContainsKey(tableNo))
                Debug.LogError("The key is not valid : " + tableNo);
            return (GSingleton<TableSpecialRouletteReward>.instance._sheet[tableNo].rewardItemNo);
        }

        public static int GetRewardItemAmount(int tableNo)
        {
            if (!GSingleton<TableSpecialRouletteReward>.instance._sheet.ContainsKey(tableNo))
                Debug.LogError("The key is not valid : " + tableNo);
            return (GSingleton<TableSpecialRouletteReward>.instance._sheet[tableNo].rewardItemAmount);
        }

        /// <summary>
        /// Returns the stored list, not a copy.
        /// </summary>
        public static List<ItemType> GetRouletteItemTypeList(int tableNo)
        {
            if (!GSingleton<TableSpecialRouletteReward>.instance._sheet.ContainsKey(tableNo))
                Debug.LogError("The key is not valid : " + tableNo);
            return (GSingleton<TableSpecialRouletteReward>.instance._sheet[tableNo].rouletteItemTypeList);
        }

        /// <summary>
        /// order is a position in the filtered list, from 0 to count minus 1, not a slot number. An
        /// out-of-range order throws ArgumentOutOfRangeException.
        /// </summary>
        public static ItemType GetRouletteItemTypeByOrder(int tableNo, int order)
        {
            if (!GSingleton<TableSpecialRouletteReward>.instance._sheet.ContainsKey(tableNo))
                Debug.LogError("The key is not valid : " + tableNo);
            return (GSingleton<TableSpecialRouletteReward>.instance._sheet[tableNo].rouletteItemTypeList[order]);
        }

        public static List<int> GetRouletteItemNoList(int tableNo)
        {
            if (!GSingleton<TableSpecialRouletteReward>.instance._sheet.ContainsKey(tableNo))
                Debug.LogError("The key is not valid : " + tableNo);
            return (GSingleton<TableSpecialRouletteReward>.instance._sheet[tableNo].rouletteItemNoList);
        }

        /// <summary>
        /// The same order value is meant to address the matching entry in each parallel list, which
        /// holds only while the slots are filled consistently.
        /// </summary>
        public static int GetRouletteItemNoByOrder(int tableNo, int order)
        {
            if (!GSingleton<TableSpecialRouletteReward>.instance._sheet.ContainsKey(tableNo))
                Debug.LogError("The key is not valid : " + tableNo);
            return (GSingleton<TableSpecialRouletteReward>.instance._sheet[tableNo].rouletteItemNoList[order]);
        }

        public static List<int> GetRouletteItemAmountList(int tableNo)
        {
            if (!GSingleton<TableSpecialRouletteReward>.instance._sheet.ContainsKey(tableNo))
                Debug.LogError("The key is not valid : " + tableNo);
            return (GSingleton<TableSpecialRouletteReward>.instance._sheet[tableNo].rouletteItemAmountList);
        }

        public static int GetRouletteItemAmountByOrder(int tableNo, int order)
        {
            if (!GSingleton<TableSpecialRouletteReward>.instance._sheet.ContainsKey(tableNo))
                Debug.LogError("The key is not valid : " + tableNo);
            return (GSingleton<TableSpecialRouletteReward>.instance._sheet[tableNo].rouletteItemAmountList[order]);
        }

        public static List<int> GetRouletteItemRateList(int tableNo)
        {
            if (!GSingleton<TableSpecialRouletteReward>.instance._sheet.ContainsKey(tableNo))
                Debug.LogError("The key is not valid : " + tableNo);
            return (GSingleton<TableSpecialRouletteReward>.instance._sheet[tableNo].rouletteItemRateList);
        }

        /// <summary>
        /// Returns the raw integer from the rate column. Nothing here sums or normalizes the rates
        /// across slots.
        /// </summary>
        public static int GetRouletteItemRateByOrder(int tableNo, int order)
        {
            if (!GSingleton<TableSpecialRouletteReward>.instance._sheet.ContainsKey(tableNo))
                Debug.LogError("The key is not valid : " + tableNo);
            return (GSingleton<TableSpecialRouletteReward>.instance._sheet[tableNo].rouletteItemRateList[order]);
        }

        public static List<int> GetRouletteItemPointList(int tableNo)
        {
            if (!GSingleton<TableSpecialRouletteReward>.instance._sheet.ContainsKey(tableNo))
                Debug.LogError("The key is not valid : " + tableNo);
            return (GSingleton<TableSpecialRouletteReward>.instance._sheet[tableNo].rouletteItemPointList);
        }

        /// <summary>
        /// Returns the raw integer from the point column for the slot at the given position.
        /// </summary>
        public static int GetRouletteItemPointByOrder(int tableNo, int order)
        {
            if (!GSingleton<TableSpecialRouletteReward>.instance._sheet.ContainsKey(tableNo))
                Debug.LogError("The key is not valid : " + tableNo);
            return (GSingleton<TableSpecialRouletteReward>.instance._sheet[tableNo].rouletteItemPointList[order]);
        }
        #endregion
    }
}
