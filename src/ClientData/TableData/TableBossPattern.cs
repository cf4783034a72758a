/*
 * Loads the boss pattern table from a tab-separated text resource and serves its rows by number
 * through static getters. The TableBossPattern constructor splits the text into lines, skips the
 * header line and any line with one field or fewer, and passes each row's fields to
 * TableBossPatternData. That class parses the fields into typed values and keeps them, and each
 * row is stored in a dictionary keyed by its first column. Every getter reads that shared
 * dictionary through the singleton instance.
 */
namespace Creatures
{
    using UnityEngine;
    using System.Collections.Generic;
    
    /// <summary>
    /// 보스 패턴 데이터 클래스
    /// </summary>
    public class TableBossPatternData
    {
        //---------------------------------------------------------------------
        // Field
        //---------------------------------------------------------------------
        protected int                           _no;
        protected BossPatternType               _type;
        protected PatternChange                 _phaseChange;
        protected float                         _phaseChangeValue;
        protected int                           _phaseChangeNo;
        protected int                           _phaseRage;
        /// <summary>
        /// Filled from five slots of three columns each, one slot per group, so a row holds at most
        /// five entries in each of the three lists.
        /// </summary>
        protected List<int>                     _patternList     = new List<int>();
        protected List<int>                     _pattenRateList   = new List<int>();
        protected List<int>                     _patternMoveList   = new List<int>();

        //---------------------------------------------------------------------
        // Constructor
        //---------------------------------------------------------------------
        public TableBossPatternData(string[] splitData)
        {
            // Columns 0 and 1 are the row number and pattern type, columns 2 to 16 are five slots
            // of pattern, rate and move, and columns 17 to 20 are the phase values.
            _no = System.Convert.ToInt32(splitData[0]);
            _type = (BossPatternType)System.Convert.ToInt32(splitData[1]);
            // A slot column of exactly "-1" is skipped, and each list skips on its own. If column
            // 3 is "-1" but column 6 is "10", pattenRateList[0] is 10 while patternList[0] still
            // comes from column 2, so the lists only line up by index when a slot's three columns
            // are blank together.
            if (splitData[2] != "-1") { _patternList.Add(System.Convert.ToInt32(splitData[2]));  }
            if (splitData[3] != "-1") { _pattenRateList.Add(System.Convert.ToInt32(splitData[3])); }
            if (splitData[4] != "-1") { _patternMoveList.Add(System.Convert.ToInt32(splitData[4]));  }
            if (splitData[5] != "-1") { _patternList.Add(System.Convert.ToInt32(splitData[5]));  }
            if (splitData[6] != "-1") { _pattenRateList.Add(System.Convert.ToInt32(splitData[6])); }
            if (splitData[7] != "-1") { _patternMoveList.Add(System.Convert.ToInt32(splitData[7]));  }
            if (splitData[8] != "-1") { _patternList.Add(System.Convert.ToInt32(splitData[8]));  }
            if (splitData[9] != "-1") { _pattenRateList.Add(System.Convert.ToInt32(splitData[9])); }
            if (splitData[10] != "-1") { _patternMoveList.Add(System.Convert.ToInt32(splitData[10]));  }
            if (splitData[11] != "-1") { _patternList.Add(System.Convert.ToInt32(splitData[11]));  }
            if (splitData[12] != "-1") { _pattenRateList.Add(System.Convert.ToInt32(splitData[12])); }
            if (splitData[13] != "-1") { _patternMoveList.Add(System.Convert.ToInt32(splitData[13]));  }
            if (splitData[14] != "-1") { _patternList.Add(System.Convert.ToInt32(splitData[14]));  }
            if (splitData[15] != "-1") { _pattenRateList.Add(System.Convert.ToInt32(splitData[15])); }
            if (splitData[16] != "-1") { _patternMoveList.Add(System.Convert.ToInt32(splitData[16]));  }
            // Columns 17 to 20 are read without a "-1" check, so every row needs at least 21
            // fields or the indexing throws IndexOutOfRangeException.
            _phaseChange = (PatternChange)System.Convert.ToInt32(splitData[17]);
            // Invariant culture makes "0.5" parse the same whatever locale the device uses.
            _phaseChangeValue = System.Convert.ToSingle(splitData[18], System.Globalization.CultureInfo.InvariantCulture);
            _phaseChangeNo = System.Convert.ToInt32(splitData[19]);
            _phaseRage = System.Convert.ToInt32(splitData[20]);
        }

        //---------------------------------------------------------------------
        // Property
        //---------------------------------------------------------------------
        public int                  no              { get { return _no; } }
        public BossPatternType      type            { get { return _type;} }
        /// <summary>
        /// The live list is returned, so a caller that changes it changes the data every later
        /// lookup sees.
        /// </summary>
        public List<int>            patternList      { get { return _patternList; } }
        public List<int>            pattenRateList    { get { return _pattenRateList;} }
        public List<int>            patternMoveList    { get { return _patternMoveList;} }
        public PatternChange        phaseChange     { get { return _phaseChange; } }
        public float                phaseChangeValue  { get { return _phaseChangeValue; } }
        public int                  phaseChangeNo   { get { return _phaseChangeNo; } }
        public int                  phaseRage       { get { return _phaseRage; } }
    }
    
    /// <summary>
    /// 보스 패턴 테이블 클래스
    /// </summary>
    internal class TableBossPattern : GSingleton<TableBossPattern>
    {
        //---------------------------------------------------------------------
        // Field
        //---------------------------------------------------------------------
        private Language                                    _localize;
        /// <summary>
        /// Keyed by each row's first column.
        /// </summary>
        private Dictionary<int, TableBossPatternData>      _sheet = new Dictionary<int, TableBossPatternData>();
        
        //---------------------------------------------------------------------
        // Constructor
        //---------------------------------------------------------------------
        public TableBossPattern() : base()
        {
            // The cast assumes the resource loads as a TextAsset.
            TextAsset table = (TextAsset)ResourceLoader.LoadResource("TableData/130_BossPattern", typeof(TextAsset));
        
            string[] lineData = table.text.Split('\n');
        
            // Starts at 1 so the first line, the header, is never parsed as data.
            for (int i = 1; i < lineData.Length; ++i)
            {
                // Takes the text before any '\r', which strips the carriage return from lines that
                // end in CRLF.
                string[] cData = lineData[i].Split('\r');
                string[] splitData = cData[0].Split('\t');
        
                // A blank line, such as the empty string after a trailing newline, splits into a
                // single field and is skipped here.
                if(splitData.Length <= 1)
                    continue;
        
                TableBossPatternData data = new TableBossPatternData(splitData);
                
                // Dictionary.Add throws ArgumentException if two rows share the same number, so
                // row numbers must be unique.
                _sheet.Add(data.no, data);
            }
            
        }
        
        //---------------------------------------------------------------------
        // Property
        //---------------------------------------------------------------------
        public Language localize { get { return _localize; } }

		//---------------------------------------------------------------------
        // Get Method
        //---------------------------------------------------------------------
        /// <summary>
        /// 테이블의 총 데이터 개수
        /// </summary>
        public static int GetTableCount() { return instance._sheet.Count; }
        
        /// <summary>
        /// 테이블 번호로 데이터 얻기
        /// </summary>
        public static TableBossPatternData GetData(int tableNo) { return instance._sheet[tableNo]; }

        /// <summary>
        /// 시트 가져오기
        /// </summary>
        public static Dictionary<int, TableBossPatternData> GetSheet() { return instance._sheet; }
        
        /// <summary>
        /// 번호
        /// </summary>
        public static int GetNo(int tableNo)
        {
            // The check only logs. The indexer on the next line still throws KeyNotFoundException
            // for a missing key, and every getter below works the same way.
            if(instance._sheet.ContainsKey(tableNo) == false)
                Debug.LogError("The key is not valid : " + tableNo);

            return instance._sheet[tableNo].no;
        }
        
        /// <summary>
        /// 보스 패턴 타입
        /// </summary>
        public static BossPatternType Gettype(int tableNo)
        {
            if(instance._sheet.ContainsKey(tableNo) == false)
                Debug.LogError("The key is not valid : " + tableNo);

            return instance._sheet[tableNo].type;
        }
        
        /// <summary>
        /// 패턴 번호 리스트
        /// </summary>
        public static List<int> GetPatternList(int tableNo)
        {
            if(instance._sheet.ContainsKey(tableNo) == false)
                Debug.LogError("The key is not valid : " + tableNo);

            return instance._sheet[tableNo].patternList;
        }
        
        /// <summary>
        /// 번째별 패턴 번호
        /// </summary>
        public static int GetPatternByOrder(int tableNo, int order)
        {
            if(instance._sheet.ContainsKey(tableNo) == false)
                Debug.LogError("The key is not valid : " + tableNo);

            // order is a zero-based index into the list after its "-1" slots are removed, so a
            // value of 5 or more, or past the last filled slot, throws
            // ArgumentOutOfRangeException.
            return instance._sheet[tableNo].patternList[order];
        }
        
        /// <summary>
        /// 패턴 비율 리스트
        /// </summary>
        public static List<int> GetPattenRateList(int tableNo)
        {
            if(instance._sheet.ContainsKey(tableNo) == false)
                Debug.LogError("The key is not valid : " + tableNo);

            return instance._sheet[tableNo].pattenRateList;
        }
        
        /// <summary>
        /// 번째별 패턴 비율
        /// </summary>
        public static int GetPattenRateByOrder(int tableNo, int order)
        {
            if(instance._sheet.ContainsKey(tableNo) == false)
                Debug.LogError("The key is not valid : " + tableNo);

            // Because the rate list is compacted on its own, the same order can point to a
            // different slot here than in GetPatternByOrder.
            return instance._sheet[tableNo].pattenRateList[order];
        }
        
        /// <summary>
        /// 패턴 이동 리스트
        /// </summary>
        public static List<int> GetPatternMoveList(int tableNo)
        {
            if(instance._sheet.ContainsKey(tableNo) == false)
                Debug.LogError("The key is not valid : " + tableNo);

            return instance._sheet[tableNo].patternMoveList;
        }
        
        /// <summary>
        /// 번째별 패턴 이동
        /// </summary>
        public static int GetPatternMoveByOrder(int tableNo, int order)
        {
            if(instance._sheet.ContainsKey(tableNo) == false)
                Debug.LogError("The key is not valid : " + tableNo);

            // Indexed the same way as the other two by-order getters, with the same out-of-range
            // behaviour.
            return instance._sheet[tableNo].patternMoveList[order];
        }
        
        /// <summary>
        /// 페이즈 체인지 조건
        /// </summary>
        public static PatternChange GetPhaseChange(int tableNo)
        {
            if(instance._sheet.ContainsKey(tableNo) == false)
                Debug.LogError("The key is not valid : " + tableNo);

            return instance._sheet[tableNo].phaseChange;
        }
        
        /// <summary>
        /// 페이즈 체인지 기준 수치
        /// </summary>
        public static float GetPhaseChangeValue(int tableNo)
        {
            if(instance._sheet.ContainsKey(tableNo) == false)
                Debug.LogError("The key is not valid : " + tableNo);

            // Returns the float parsed from column 18.
            return instance._sheet[tableNo].phaseChangeValue;
        }
        
        /// <summary>
        /// 페이즈 체인지 시 바뀔 테이블 번호
        /// </summary>
        public static int GetPhaseChangeNo(int tableNo)
        {
            if(instance._sheet.ContainsKey(tableNo) == false)
                Debug.LogError("The key is not valid : " + tableNo);

            // Returns column 19 as parsed. Nothing checks that this number is a key in the sheet.
            return instance._sheet[tableNo].phaseChangeNo;
        }
        
        /// <summary>
        /// 페이즈 체인지 될 경우 줄 레이지
        /// </summary>
        public static int GetPhaseRage(int tableNo)
        {
            if(instance._sheet.ContainsKey(tableNo) == false)
                Debug.LogError("The key is not valid : " + tableNo);

            // Returns column 20 as parsed, with no range check.
            return instance._sheet[tableNo].phaseRage;
        }
    }
}
