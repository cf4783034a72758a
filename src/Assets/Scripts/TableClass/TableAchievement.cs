/*
 * Reads the achievement table from a tab-separated text resource into TableAchievementData rows
 * keyed by the first column. It then overlays each row's name and description from a resource
 * chosen by language. The constructor fills _sheet before calling ReloadStringSheet, which updates
 * the stored rows by key. GetData, GetSheet, GetName and GetAcheivementDescription reload the
 * strings when StringTableLoader's current language differs from the cached one. The other getters
 * return fields parsed once, without that check.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Creatures
{
    public class TableAchievementData
    {
        protected int _no;
        protected string _name;
        protected int _tier;
        protected int _maxTier;
        /// <summary>
        /// AchieveFunction and ContentsType are set by casting integer columns, with no check that
        /// the number is a defined member.
        /// </summary>
        protected AchieveFunction _achieveFunc;
        protected int _value;
        protected int _linkedAchieveNo;
        protected int _acheiveRewardGem;
        protected string _acheivementDescription;
        protected ContentsType _contentsView;
    
        /// <summary>
        /// TableAchievementData 생성자
        /// </summary>
        /// <param name="splitData">파싱된 줄바꿈된 문자열</param>
        public TableAchievementData(string[] splitData)
        {
            // Each column maps to exactly one field by fixed index, and no "-1" is skipped. A row
            // needs at least 10 columns or the constructor throws IndexOutOfRangeException. A
            // non-numeric value in a numeric column throws FormatException, which stops the whole
            // table load.
            _no = System.Convert.ToInt32(splitData[0]);
            // The name (column 1) and the description (column 8) keep the main table's text until
            // ChangeLocalizeData replaces them.
            _name = splitData[1];
            _tier = System.Convert.ToInt32(splitData[2]);
            _maxTier = System.Convert.ToInt32(splitData[3]);
            _achieveFunc = (AchieveFunction)System.Convert.ToInt32(splitData[4]);
            _value = System.Convert.ToInt32(splitData[5]);
            _linkedAchieveNo = System.Convert.ToInt32(splitData[6]);
            _acheiveRewardGem = System.Convert.ToInt32(splitData[7]);
            _acheivementDescription = splitData[8];
            _contentsView = (ContentsType)System.Convert.ToInt32(splitData[9]);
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

        public int tier
        {
            get
            {
                return _tier;
            }
        }

        public int maxTier
        {
            get
            {
                return _maxTier;
            }
        }

        public AchieveFunction achieveFunc
        {
            get
            {
                return _achieveFunc;
            }
        }

        public int value
        {
            get
            {
                return _value;
            }
        }

        public int linkedAchieveNo
        {
            get
            {
                return _linkedAchieveNo;
            }
        }

        public int acheiveRewardGem
        {
            get
            {
                return _acheiveRewardGem;
            }
        }

        public string acheivementDescription
        {
            get
            {
                return _acheivementDescription;
            }
        }

        public ContentsType contentsView
        {
            get
            {
                return _contentsView;
            }
        }


        /// <summary>
        /// 테이블 데이터를 새로운 언어팩으로 다시 불러옵니다.
        /// </summary>
        /// <param name="localizeString">로컬라이즈 변경될 문자열</param>
        public void ChangeLocalizeData(List<string> localizeString)
        {
            // The localized row needs at least two value columns: index 0 becomes the name and
            // index 1 the description. A row with only one value column throws
            // ArgumentOutOfRangeException here, after the name has already been replaced.
            _name = localizeString[0];
            _acheivementDescription = localizeString[1];
        }
    }
    class TableAchievement : GSingleton<TableAchievement>
    {
        #region member
        /// <summary>
        /// Holds the language currently applied to the rows. ReloadStringSheet and the string
        /// getters compare it with StringTableLoader's current language.
        /// </summary>
        protected Language _localize;
        /// <summary>
        /// Maps each row number to all columns after the key from the last localized file. It is
        /// cleared at the start of every reload.
        /// </summary>
        Dictionary<int, List<string>> _stringSheet = new Dictionary<int, List<string>>();
        Dictionary<int, TableAchievementData> _sheet;
        #endregion

        #region method
        /// <summary>
        /// TableAchievement 생성자
        /// </summary>
        public TableAchievement()
        {
            TextAsset ta = (TextAsset)ResourceLoader.LoadResource("TableData/191_Achievement", typeof(TextAsset));
            string[] split1 = ta.text.Split('\n');

            _sheet = new Dictionary<int, TableAchievementData>();
            for (int i = 1; i < split1.Length; i++)
            {
                // Keeping the piece before '\r' drops a Windows line ending. Blank or trailing
                // lines become a single empty field and are skipped by the Length check.
                string[] split2 = split1[i].Split('\r');
                string[] split3 = split2[0].Split('\t');
                if (split3.Length <= 1)
                    continue;

                TableAchievementData td = new TableAchievementData(split3);
                // A repeated row number makes Dictionary.Add throw ArgumentException and stops the
                // load.
                _sheet.Add(td.no, td);
            }

            // This call must follow the loop, because ReloadStringSheet writes into _sheet[key]
            // for each localized row.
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
            return GSingleton<TableAchievement>.instance._sheet.Count;
        }

        /// <summary>
        /// 테이블 번호로 해당 테이블 데이터를 반환합니다.
        /// </summary>
        /// <param name="tableNo">테이블 번호</param>
        /// <returns></returns>
        public static TableAchievementData GetData(int tableNo)
        {
            // Reloads the strings first, so the returned row carries the name and description of
            // the current language.
            if (GSingleton<TableAchievement>.instance.localize != StringTableLoader.instance.curLanguage)
                GSingleton<TableAchievement>.instance.ReloadStringSheet(StringTableLoader.instance.curLanguage);

            return GSingleton<TableAchievement>.instance._sheet[tableNo];
        }

        /// <summary>
        /// 테이블 데이터 시트를 반환합니다.
        /// </summary>
        /// <returns></returns>
        public static Dictionary<int, TableAchievementData> GetSheet()
        {
            if (GSingleton<TableAchievement>.instance.localize != StringTableLoader.instance.curLanguage)
                GSingleton<TableAchievement>.instance.ReloadStringSheet(StringTableLoader.instance.curLanguage);

            // Returns the live dictionary. Any later reload rewrites the text fields of the rows
            // it already holds.
            return GSingleton<TableAchievement>.instance._sheet;
        }

        /// <summary>
        /// 테이블 데이터 내 No
        /// </summary>
        /// <param name="tableNo">테이블 번호</param>
        /// <returns></returns>
        public static int GetNo(int tableNo)
        {
            // A missing key is only logged. The indexer then throws KeyNotFoundException.
            if (GSingleton<TableAchievement>.instance._sheet.ContainsKey(tableNo) == false)
                Debug.LogError("The key is not valid : " + tableNo);

            return GSingleton<TableAchievement>.instance._sheet[tableNo].no;
        }

        /// <summary>
        /// 테이블 데이터 내 업적명
        /// </summary>
        /// <param name="tableNo">테이블 번호</param>
        /// <returns></returns>
        public static string GetName(int tableNo)
        {
            if (GSingleton<TableAchievement>.instance._sheet.ContainsKey(tableNo) == false)
                Debug.LogError("The key is not valid : " + tableNo);

			// The reload happens after the key check. It never adds or removes rows, so the result
			// of the check still holds.
			if (GSingleton<TableAchievement>.instance.localize != StringTableLoader.instance.curLanguage)
				GSingleton<TableAchievement>.instance.ReloadStringSheet(StringTableLoader.instance.curLanguage);

            return GSingleton<TableAchievement>.instance._sheet[tableNo].name;
        }

        /// <summary>
        /// 테이블 데이터 내 업적단계
        /// </summary>
        /// <param name="tableNo">테이블 번호</param>
        /// <returns></returns>
        public static int GetTier(int tableNo)
        {
            if (GSingleton<TableAchievement>.instance._sheet.ContainsKey(tableNo) == false)
                Debug.LogError("The key is not valid : " + tableNo);

            return GSingleton<TableAchievement>.instance._sheet[tableNo].tier;
        }

        /// <summary>
        /// 테이블 데이터 내 업적최대단계
        /// </summary>
        /// <param name="tableNo">테이블 번호</param>
        /// <returns></returns>
        public static int GetMaxTier(int tableNo)
        {
            if (GSingleton<TableAchievement>.instance._sheet.ContainsKey(tableNo) == false)
                Debug.LogError("The key is not valid : " + tableNo);

            return GSingleton<TableAchievement>.instance._sheet[tableNo].maxTier;
        }

        /// <summary>
        /// 테이블 데이터 내 AchieveFunc
        /// </summary>
        /// <param name="tableNo">테이블 번호</param>
        /// <returns></returns>
        public static AchieveFunction GetAchieveFunc(int tableNo)
        {
            if (GSingleton<TableAchievement>.instance._sheet.ContainsKey(tableNo) == false)
                Debug.LogError("The key is not valid : " + tableNo);

            return GSingleton<TableAchievement>.instance._sheet[tableNo].achieveFunc;
        }

        /// <summary>
        /// 테이블 데이터 내 업적값
        /// </summary>
        /// <param name="tableNo">테이블 번호</param>
        /// <returns></returns>
        public static int GetValue(int tableNo)
        {
            if (GSingleton<TableAchievement>.instance._sheet.ContainsKey(tableNo) == false)
                Debug.LogError("The key is not valid : " + tableNo);

            return GSingleton<TableAchievement>.instance._sheet[tableNo].value;
        }

        /// <summary>
        /// 테이블 데이터 내 묶인업적
        /// </summary>
        /// <param name="tableNo">테이블 번호</param>
        /// <returns></returns>
        public static int GetLinkedAchieveNo(int tableNo)
        {
            if (GSingleton<TableAchievement>.instance._sheet.ContainsKey(tableNo) == false)
                Debug.LogError("The key is not valid : " + tableNo);

            return GSingleton<TableAchievement>.instance._sheet[tableNo].linkedAchieveNo;
        }

        /// <summary>
        /// 테이블 데이터 내 성취보상보옥
        /// </summary>
        /// <param name="tableNo">테이블 번호</param>
        /// <returns></returns>
        public static int GetAcheiveRewardGem(int tableNo)
        {
            if (GSingleton<TableAchievement>.instance._sheet.ContainsKey(tableNo) == false)
                Debug.LogError("The key is not valid : " + tableNo);

            return GSingleton<TableAchievement>.instance._sheet[tableNo].acheiveRewardGem;
        }

        /// <summary>
        /// 테이블 데이터 내 업적설명
        /// </summary>
        /// <param name="tableNo">테이블 번호</param>
        /// <returns></returns>
        public static string GetAcheivementDescription(int tableNo)
        {
            if (GSingleton<TableAchievement>.instance._sheet.ContainsKey(tableNo) == false)
                Debug.LogError("The key is not valid : " + tableNo);

			// One reload refreshes both the name and the description, because ChangeLocalizeData
			// sets both fields together.
			if (GSingleton<TableAchievement>.instance.localize != StringTableLoader.instance.curLanguage)
				GSingleton<TableAchievement>.instance.ReloadStringSheet(StringTableLoader.instance.curLanguage);

            return GSingleton<TableAchievement>.instance._sheet[tableNo].acheivementDescription;
        }

        /// <summary>
        /// 테이블 데이터 내 컨텐츠뷰
        /// </summary>
        /// <param name="tableNo">테이블 번호</param>
        /// <returns></returns>
        public static ContentsType GetContentsView(int tableNo)
        {
            if (GSingleton<TableAchievement>.instance._sheet.ContainsKey(tableNo) == false)
                Debug.LogError("The key is not valid : " + tableNo);

            return GSingleton<TableAchievement>.instance._sheet[tableNo].contentsView;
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

            // _localize is updated before the file is read, so the check above returns early for
            // this language from now on.
            _localize = nation;

            _stringSheet.Clear();
            // The resource name ends with nation.ToString(), so each language member needs a
            // matching localized file.
            string path = "TableDataLocalize/191_Achievement_" + nation.ToString();
            TextAsset ta = (TextAsset)ResourceLoader.LoadResource(path, typeof(TextAsset));
            string[] split1 = ta.text.Split('\n');

            for (int i = 1; i < split1.Length; i++)
            {
                string[] split2 = split1[i].Split('\r');
                string[] split3 = split2[0].Split('\t');
                if (split3.Length <= 1)
                    continue;

                // Column 0 is the row number that ties this localized row to the row with the same
                // number in _sheet.
                int key = System.Convert.ToInt32(split3[0]);
                List<string> valueList = new List<string>();
                for (int j = 1; j < split3.Length; j++)
                {
                    valueList.Add(split3[j]);
                }
                // _stringSheet.Add throws ArgumentException on a repeated number. _sheet[key]
                // throws KeyNotFoundException for a number that the main table lacks.
                _stringSheet.Add(key, valueList);
                // The row is changed in place, so references that callers already hold see the new
                // text.
                _sheet[key].ChangeLocalizeData(valueList);
            }
        }
        #endregion
    }

}
