/*
 * Reads the achievement-rank table from a tab-separated text resource and stores one
 * TableAchieveRankData per row in _sheet, keyed by the row's first column. It then overlays each
 * row's name from a resource chosen by language. The TableAchieveRank constructor parses the main
 * table first and then calls ReloadStringSheet, which writes into the rows already in _sheet.
 * GetData, GetSheet and GetName compare the cached language with StringTableLoader's current one
 * and reload when they differ, rewriting names in the stored row objects. The numeric getters read
 * the rows without that check.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Creatures
{
    public class TableAchieveRankData
    {
        protected int _no;
        protected string _name;
        protected int _achieveRankValue;
        /// <summary>
        /// The three reward lists start empty and only the constructor appends to them, so a row
        /// whose reward columns are all "-1" ends with three empty lists.
        /// </summary>
        protected List<ItemType> _rewardTypeList = new List<ItemType>();
        protected List<int> _rewardNoList = new List<int>();
        protected List<int> _rewardAmountList = new List<int>();
    
        /// <summary>
        /// TableAchieveRankData 생성자
        /// </summary>
        /// <param name="splitData">파싱된 줄바꿈된 문자열</param>
        public TableAchieveRankData(string[] splitData)
        {
            // Columns 0 to 2 are parsed by fixed index. A non-numeric value makes Convert.ToInt32
            // throw FormatException, and a row with fewer than 15 columns throws
            // IndexOutOfRangeException; either one stops the whole table load in the
            // TableAchieveRank constructor.
            _no = System.Convert.ToInt32(splitData[0]);
            _name = splitData[1];
            _achieveRankValue = System.Convert.ToInt32(splitData[2]);
        // Columns 3 to 14 form four reward slots of three columns each (type, number, amount), and
        // the exact text "-1" leaves that column out. Each list is appended to on its own, so
        // index i of the three lists refers to the same slot only when each slot is either fully
        // set or fully "-1". Example: slots 1 and 2 filled and slots 3 and 4 all "-1" give three
        // lists with Count 2.
        if (!System.String.Equals(splitData[3], "-1"))
            {
                // The integer is cast to ItemType without checking that it is a defined member, so
                // an unknown number is kept as it is.
                _rewardTypeList.Add((ItemType)System.Convert.ToInt32(splitData[3]));
            }
        
        if (!System.String.Equals(splitData[4], "-1"))
            {
                _rewardNoList.Add(System.Convert.ToInt32(splitData[4]));
            }
        
        if (!System.String.Equals(splitData[5], "-1"))
            {
                _rewardAmountList.Add(System.Convert.ToInt32(splitData[5]));
            }
        
        if (!System.String.Equals(splitData[6], "-1"))
            {
                _rewardTypeList.Add((ItemType)System.Convert.ToInt32(splitData[6]));
            }
        
        if (!System.String.Equals(splitData[7], "-1"))
            {
                _rewardNoList.Add(System.Convert.ToInt32(splitData[7]));
            }
        
        if (!System.String.Equals(splitData[8], "-1"))
            {
                _rewardAmountList.Add(System.Convert.ToInt32(splitData[8]));
            }
        
        if (!System.String.Equals(splitData[9], "-1"))
            {
                _rewardTypeList.Add((ItemType)System.Convert.ToInt32(splitData[9]));
            }
        
        if (!System.String.Equals(splitData[10], "-1"))
            {
                _rewardNoList.Add(System.Convert.ToInt32(splitData[10]));
            }
        
        if (!System.String.Equals(splitData[11], "-1"))
            {
                _rewardAmountList.Add(System.Convert.ToInt32(splitData[11]));
            }
        
        if (!System.String.Equals(splitData[12], "-1"))
            {
                _rewardTypeList.Add((ItemType)System.Convert.ToInt32(splitData[12]));
            }
        
        if (!System.String.Equals(splitData[13], "-1"))
            {
                _rewardNoList.Add(System.Convert.ToInt32(splitData[13]));
            }
        
        if (!System.String.Equals(splitData[14], "-1"))
            {
                _rewardAmountList.Add(System.Convert.ToInt32(splitData[14]));
            }
        }

        public int no
        {
            get
            {
                return _no;
            }
        }

        public string name
        {
            get
            {
                return _name;
            }
        }

        public int achieveRankValue
        {
            get
            {
                return _achieveRankValue;
            }
        }

        /// <summary>
        /// Returns the stored list itself, so any change a caller makes is seen by every later
        /// reader of this row.
        /// </summary>
        public List<ItemType> rewardTypeList
        {
            get
            {
                return _rewardTypeList;
            }
        }

        public List<int> rewardNoList
        {
            get
            {
                return _rewardNoList;
            }
        }

        public List<int> rewardAmountList
        {
            get
            {
                return _rewardAmountList;
            }
        }


        /// <summary>
        /// 테이블 데이터를 새로운 언어팩으로 다시 불러옵니다.
        /// </summary>
        /// <param name="localizeString">로컬라이즈 변경될 문자열</param>
        public void ChangeLocalizeData(List<string> localizeString)
        {
            // Only the first localized value replaces the name, and any further columns are
            // ignored. ReloadStringSheet passes only rows with at least one value column, so index
            // 0 always exists on that path.
            _name = localizeString[0];
        }
    }
    class TableAchieveRank : GSingleton<TableAchieveRank>
    {
        #region member
        /// <summary>
        /// Holds the language whose strings are currently applied to _sheet. ReloadStringSheet
        /// compares against it to skip a repeated load of the same language.
        /// </summary>
        protected Language _localize;
        /// <summary>
        /// Maps each row number to all columns after the key from the last localized file. It is
        /// cleared at the start of every reload.
        /// </summary>
        Dictionary<int, List<string>> _stringSheet = new Dictionary<int, List<string>>();
        Dictionary<int, TableAchieveRankData> _sheet;
        #endregion

        #region method
        /// <summary>
        /// TableAchieveRank 생성자
        /// </summary>
        public TableAchieveRank()
        {
            TextAsset ta = (TextAsset)ResourceLoader.LoadResource("TableData/198_AchieveRank", typeof(TextAsset));
            string[] split1 = ta.text.Split('\n');

            _sheet = new Dictionary<int, TableAchieveRankData>();
            for (int i = 1; i < split1.Length; i++)
            {
                // Splitting on '\r' and keeping the first piece drops a Windows line ending. A
                // blank or trailing line splits into a single empty field, and the Length check
                // skips it.
                string[] split2 = split1[i].Split('\r');
                string[] split3 = split2[0].Split('\t');
                if (split3.Length <= 1)
                    continue;

                TableAchieveRankData td = new TableAchieveRankData(split3);
                // Dictionary.Add throws ArgumentException when two rows share a number, so row
                // numbers must be unique.
                _sheet.Add(td.no, td);
            }

            // This call must come after _sheet is filled, because ReloadStringSheet looks up
            // _sheet[key] for every localized row.
            ReloadStringSheet(StringTableLoader.instance.curLanguage);
        }

        public Language localize
        {
            get
            {
                return _localize;
            }
        }

        /// <summary>
        /// 테이블 데이터 갯수를 반환합니다.
        /// </summary>
        /// <returns></returns>
        public static int GetTableCount()
        {
            // Counts the rows in _sheet. No language check is needed because the count does not
            // depend on strings.
            return GSingleton<TableAchieveRank>.instance._sheet.Count;
        }

        /// <summary>
        /// 테이블 번호로 해당 테이블 데이터를 반환합니다.
        /// </summary>
        /// <param name="tableNo">테이블 번호</param>
        /// <returns></returns>
        public static TableAchieveRankData GetData(int tableNo)
        {
            // Refreshes the localized names before returning the row, so the caller receives the
            // name in the current language.
            if (GSingleton<TableAchieveRank>.instance.localize != StringTableLoader.instance.curLanguage)
                GSingleton<TableAchieveRank>.instance.ReloadStringSheet(StringTableLoader.instance.curLanguage);

            return GSingleton<TableAchieveRank>.instance._sheet[tableNo];
        }

        /// <summary>
        /// 테이블 데이터 시트를 반환합니다.
        /// </summary>
        /// <returns></returns>
        public static Dictionary<int, TableAchieveRankData> GetSheet()
        {
            if (GSingleton<TableAchieveRank>.instance.localize != StringTableLoader.instance.curLanguage)
                GSingleton<TableAchieveRank>.instance.ReloadStringSheet(StringTableLoader.instance.curLanguage);

            // Returns the live dictionary. A later reload changes the names inside the rows it
            // already holds.
            return GSingleton<TableAchieveRank>.instance._sheet;
        }

        /// <summary>
        /// 테이블 데이터 내 No
        /// </summary>
        /// <param name="tableNo">테이블 번호</param>
        /// <returns></returns>
        public static int GetNo(int tableNo)
        {
            // A missing key is only logged. The indexer on the next statement then throws
            // KeyNotFoundException.
            if (GSingleton<TableAchieveRank>.instance._sheet.ContainsKey(tableNo) == false)
                Debug.LogError("The key is not valid : " + tableNo);

            return GSingleton<TableAchieveRank>.instance._sheet[tableNo].no;
        }

        /// <summary>
        /// 테이블 데이터 내 칭호이름
        /// </summary>
        /// <param name="tableNo">테이블 번호</param>
        /// <returns></returns>
        public static string GetName(int tableNo)
        {
            if (GSingleton<TableAchieveRank>.instance._sheet.ContainsKey(tableNo) == false)
                Debug.LogError("The key is not valid : " + tableNo);

			// The reload runs after the key check. It never adds or removes rows, so the result of
			// the check stays valid.
			if (GSingleton<TableAchieveRank>.instance.localize != StringTableLoader.instance.curLanguage)
				GSingleton<TableAchieveRank>.instance.ReloadStringSheet(StringTableLoader.instance.curLanguage);

            return GSingleton<TableAchieveRank>.instance._sheet[tableNo].name;
        }

        /// <summary>
        /// 테이블 데이터 내 칭호달성값
        /// </summary>
        /// <param name="tableNo">테이블 번호</param>
        /// <returns></returns>
        public static int GetAchieveRankValue(int tableNo)
        {
            if (GSingleton<TableAchieveRank>.instance._sheet.ContainsKey(tableNo) == false)
                Debug.LogError("The key is not valid : " + tableNo);

            return GSingleton<TableAchieveRank>.instance._sheet[tableNo].achieveRankValue;
        }

        /// <summary>
        /// 테이블 데이터 내 보상종류
        /// </summary>
        /// <param name="tableNo">테이블 번호</param>
        /// <returns></returns>
        public static List<ItemType> GetRewardTypeList(int tableNo)
        {
            if (GSingleton<TableAchieveRank>.instance._sheet.ContainsKey(tableNo) == false)
                Debug.LogError("The key is not valid : " + tableNo);

            return GSingleton<TableAchieveRank>.instance._sheet[tableNo].rewardTypeList;
        }

        /// <summary>
        /// 테이블 데이터 내 보상종류
        /// </summary>
        /// <param name="tableNo">테이블 번호</param>
        /// <returns></returns>
        public static ItemType GetRewardTypeByOrder(int tableNo, int order)
        {
            if (GSingleton<TableAchieveRank>.instance._sheet.ContainsKey(tableNo) == false)
                Debug.LogError("The key is not valid : " + tableNo);

            // order is a zero-based index into rewardTypeList. It throws
            // ArgumentOutOfRangeException at or beyond the list's Count, which is below 4 when
            // some type columns were "-1".
            return GSingleton<TableAchieveRank>.instance._sheet[tableNo].rewardTypeList[order];
        }

        /// <summary>
        /// 테이블 데이터 내 보상No
        /// </summary>
        /// <param name="tableNo">테이블 번호</param>
        /// <returns></returns>
        public static List<int> GetRewardNoList(int tableNo)
        {
            if (GSingleton<TableAchieveRank>.instance._sheet.ContainsKey(tableNo) == false)
                Debug.LogError("The key is not valid : " + tableNo);

            return GSingleton<TableAchieveRank>.instance._sheet[tableNo].rewardNoList;
        }

        /// <summary>
        /// 테이블 데이터 내 보상No
        /// </summary>
        /// <param name="tableNo">테이블 번호</param>
        /// <returns></returns>
        public static int GetRewardNoByOrder(int tableNo, int order)
        {
            if (GSingleton<TableAchieveRank>.instance._sheet.ContainsKey(tableNo) == false)
                Debug.LogError("The key is not valid : " + tableNo);

            return GSingleton<TableAchieveRank>.instance._sheet[tableNo].rewardNoList[order];
        }

        /// <summary>
        /// 테이블 데이터 내 보상수량
        /// </summary>
        /// <param name="tableNo">테이블 번호</param>
        /// <returns></returns>
        public static List<int> GetRewardAmountList(int tableNo)
        {
            if (GSingleton<TableAchieveRank>.instance._sheet.ContainsKey(tableNo) == false)
                Debug.LogError("The key is not valid : " + tableNo);

            return GSingleton<TableAchieveRank>.instance._sheet[tableNo].rewardAmountList;
        }

        /// <summary>
        /// 테이블 데이터 내 보상수량
        /// </summary>
        /// <param name="tableNo">테이블 번호</param>
        /// <returns></returns>
        public static int GetRewardAmountByOrder(int tableNo, int order)
        {
            if (GSingleton<TableAchieveRank>.instance._sheet.ContainsKey(tableNo) == false)
                Debug.LogError("The key is not valid : " + tableNo);

            return GSingleton<TableAchieveRank>.instance._sheet[tableNo].rewardAmountList[order];
        }


        /// <summary>
        /// 테이블 데이터를 새로운 언어팩으로 다시 불러옵니다.
        /// </summary>
        /// <param name="nation">불러올 언어 종류</param>
        public void ReloadStringSheet(Language nation)
        {
            // Language.None returns without touching either sheet, and so does the language that
            // is already applied.
            if (nation == Language.None)
                return;

            if (_localize == nation)
                return;

            // _localize is updated before the file is read, so from now on the check above returns
            // early for this language.
            _localize = nation;

            _stringSheet.Clear();
            // The resource name ends with nation.ToString(), so each language member needs a
            // matching localized file.
            string path = "TableDataLocalize/198_AchieveRank_" + nation.ToString();
            TextAsset ta = (TextAsset)ResourceLoader.LoadResource(path, typeof(TextAsset));
            string[] split1 = ta.text.Split('\n');

            for (int i = 1; i < split1.Length; i++)
            {
                string[] split2 = split1[i].Split('\r');
                string[] split3 = split2[0].Split('\t');
                if (split3.Length <= 1)
                    continue;

                // Column 0 is the row number that links this localized row to the row with the
                // same number in _sheet.
                int key = System.Convert.ToInt32(split3[0]);
                List<string> valueList = new List<string>();
                for (int j = 1; j < split3.Length; j++)
                {
                    valueList.Add(split3[j]);
                }
                // _stringSheet.Add throws ArgumentException on a repeated number in the localized
                // file. _sheet[key] throws KeyNotFoundException for a number that the main table
                // lacks.
                _stringSheet.Add(key, valueList);
                // The row object is changed in place, so references obtained earlier from GetData
                // or GetSheet also show the new name.
                _sheet[key].ChangeLocalizeData(valueList);
            }
        }
        #endregion
    }

}
