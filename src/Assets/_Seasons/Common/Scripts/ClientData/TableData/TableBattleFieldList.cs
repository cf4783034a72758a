/*
 * Parses the battle field list table, where each row ties a row number to a battle field, an
 * active field skill value, up to five field skill slots and up to ten sudden-death slots. The
 * data class turns fixed column pairs into compacted lists, dropping any cell that holds exactly
 * "-1". The table class loads every row once into a dictionary keyed by row number. Static getters
 * return whole lists, or single list entries by position. Each getter logs a missing key before
 * indexing, so a bad key still ends in KeyNotFoundException.
 */
namespace Creatures
{
    using UnityEngine;
    using System.Collections.Generic;
    
    /// <summary>
    /// 배틀필드 리스트 데이터 클래스
    /// </summary>
    public class TableBattleFieldListData
    {
        //---------------------------------------------------------------------
        // Field
        //---------------------------------------------------------------------
        protected int                           _no;
        protected int                           _battleFieldNo;
        protected int                           _activeFieldSkill;
        /// <summary>
        /// Filled from columns 3, 5, 7, 9 and 11. Index i pairs with _fieldSkillRatioList[i] only
        /// while both lists skipped the same slots.
        /// </summary>
        protected List<int>                     _fieldSkillNoList   = new List<int>();
        /// <summary>
        /// Filled from columns 4, 6, 8, 10 and 12, the partner cell of each field skill column.
        /// </summary>
        protected List<int>                     _fieldSkillRatioList = new List<int>();
        /// <summary>
        /// Filled from the odd columns 13 through 31.
        /// </summary>
        protected List<int>                     _suddenDeathTurnList = new List<int>();
        /// <summary>
        /// Filled from the even columns 14 through 32, each paired with the turn column just before
        /// it.
        /// </summary>
        protected List<int>                     _suddenDeathSkillList = new List<int>();

        //---------------------------------------------------------------------
        // Constructor
        //---------------------------------------------------------------------
        public TableBattleFieldListData(string[] splitData)
        {
            // The row needs at least 33 tab-separated columns. A shorter row throws
            // IndexOutOfRangeException, and a non-numeric cell makes Convert.ToInt32 throw
            // FormatException.
            _no = System.Convert.ToInt32(splitData[0]);
            _battleFieldNo = System.Convert.ToInt32(splitData[1]);
            _activeFieldSkill = System.Convert.ToInt32(splitData[2]);
            // Empty slots are marked with the exact string "-1" and are skipped rather than
            // stored, so each list holds only filled slots in column order. For example, if
            // columns 3–12 hold 101, 30, -1, -1, 105, 70, -1, -1, -1, -1, the skill numbers become
            // [101, 105] and the ratios [30, 70]. The second filled slot's 105 lands at index 1,
            // not 2.
            if (splitData[3] != "-1") { _fieldSkillNoList.Add(System.Convert.ToInt32(splitData[3]));  }
            if (splitData[4] != "-1") { _fieldSkillRatioList.Add(System.Convert.ToInt32(splitData[4]));  }
            if (splitData[5] != "-1") { _fieldSkillNoList.Add(System.Convert.ToInt32(splitData[5]));  }
            if (splitData[6] != "-1") { _fieldSkillRatioList.Add(System.Convert.ToInt32(splitData[6]));  }
            if (splitData[7] != "-1") { _fieldSkillNoList.Add(System.Convert.ToInt32(splitData[7]));  }
            if (splitData[8] != "-1") { _fieldSkillRatioList.Add(System.Convert.ToInt32(splitData[8]));  }
            if (splitData[9] != "-1") { _fieldSkillNoList.Add(System.Convert.ToInt32(splitData[9]));  }
            if (splitData[10] != "-1") { _fieldSkillRatioList.Add(System.Convert.ToInt32(splitData[10]));  }
            if (splitData[11] != "-1") { _fieldSkillNoList.Add(System.Convert.ToInt32(splitData[11]));  }
            if (splitData[12] != "-1") { _fieldSkillRatioList.Add(System.Convert.ToInt32(splitData[12]));  }
            // Sudden-death slots follow the same pattern in ten turn and skill pairs. If only one
            // cell of a pair is "-1", the turn and skill lists drift out of step for every later
            // index.
            if (splitData[13] != "-1") { _suddenDeathTurnList.Add(System.Convert.ToInt32(splitData[13]));  }
            if (splitData[14] != "-1") { _suddenDeathSkillList.Add(System.Convert.ToInt32(splitData[14])); }
            if (splitData[15] != "-1") { _suddenDeathTurnList.Add(System.Convert.ToInt32(splitData[15]));  }
            if (splitData[16] != "-1") { _suddenDeathSkillList.Add(System.Convert.ToInt32(splitData[16])); }
            if (splitData[17] != "-1") { _suddenDeathTurnList.Add(System.Convert.ToInt32(splitData[17]));  }
            if (splitData[18] != "-1") { _suddenDeathSkillList.Add(System.Convert.ToInt32(splitData[18])); }
            if (splitData[19] != "-1") { _suddenDeathTurnList.Add(System.Convert.ToInt32(splitData[19]));  }
            if (splitData[20] != "-1") { _suddenDeathSkillList.Add(System.Convert.ToInt32(splitData[20])); }
            if (splitData[21] != "-1") { _suddenDeathTurnList.Add(System.Convert.ToInt32(splitData[21]));  }
            if (splitData[22] != "-1") { _suddenDeathSkillList.Add(System.Convert.ToInt32(splitData[22])); }
            if (splitData[23] != "-1") { _suddenDeathTurnList.Add(System.Convert.ToInt32(splitData[23]));  }
            if (splitData[24] != "-1") { _suddenDeathSkillList.Add(System.Convert.ToInt32(splitData[24])); }
            if (splitData[25] != "-1") { _suddenDeathTurnList.Add(System.Convert.ToInt32(splitData[25]));  }
            if (splitData[26] != "-1") { _suddenDeathSkillList.Add(System.Convert.ToInt32(splitData[26])); }
            if (splitData[27] != "-1") { _suddenDeathTurnList.Add(System.Convert.ToInt32(splitData[27]));  }
            if (splitData[28] != "-1") { _suddenDeathSkillList.Add(System.Convert.ToInt32(splitData[28])); }
            if (splitData[29] != "-1") { _suddenDeathTurnList.Add(System.Convert.ToInt32(splitData[29]));  }
            if (splitData[30] != "-1") { _suddenDeathSkillList.Add(System.Convert.ToInt32(splitData[30])); }
            if (splitData[31] != "-1") { _suddenDeathTurnList.Add(System.Convert.ToInt32(splitData[31]));  }
            if (splitData[32] != "-1") { _suddenDeathSkillList.Add(System.Convert.ToInt32(splitData[32])); }
        }

        //---------------------------------------------------------------------
        // Property
        //---------------------------------------------------------------------
        public int          no              { get { return _no; } }
        public int          battleFieldNo   { get { return _battleFieldNo; } }
        public int          activeFieldSkill      { get { return _activeFieldSkill; } }
        /// <summary>
        /// Returns the row's own list, not a copy, so changes made by a caller show up in every
        /// later lookup of this row.
        /// </summary>
        public List<int>    fieldSkillNoList  { get { return _fieldSkillNoList; } }
        public List<int>    fieldSkillRatioList  { get { return _fieldSkillRatioList; } }
        public List<int>    suddenDeathTurnList  { get { return _suddenDeathTurnList; } }
        public List<int>    suddenDeathSkillList  { get { return _suddenDeathSkillList; } }
    }
    
    /// <summary>
    /// 배틀필드 리스트 테이블 클래스
    /// </summary>
    internal class TableBattleFieldList : GSingleton<TableBattleFieldList>
    {
        //---------------------------------------------------------------------
        // Field
        //---------------------------------------------------------------------
        private Language                                    _localize;
        /// <summary>
        /// Maps row number to parsed row, filled once by the constructor. The key is each row's
        /// column-0 value.
        /// </summary>
        private Dictionary<int, TableBattleFieldListData>      _sheet = new Dictionary<int, TableBattleFieldListData>();
        
        //---------------------------------------------------------------------
        // Constructor
        //---------------------------------------------------------------------
        public TableBattleFieldList() : base()
        {
            // Uses the same line-parsing steps as TableBattleAssist: header line skipped, CR
            // stripped, tab split and blank lines dropped.
            TextAsset table = (TextAsset)ResourceLoader.LoadResource("TableData/420_BattleFieldList", typeof(TextAsset));
        
            string[] lineData = table.text.Split('\n');
        
            for (int i = 1; i < lineData.Length; ++i)
            {
                string[] cData = lineData[i].Split('\r');
                string[] splitData = cData[0].Split('\t');
        
                if(splitData.Length <= 1)
                    continue;
        
                // A row with two or more fields but fewer than 33 throws here, which aborts the
                // whole load.
                TableBattleFieldListData data = new TableBattleFieldListData(splitData);
                
                // Duplicate row numbers make Add throw ArgumentException.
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
        public static TableBattleFieldListData GetData(int tableNo) { return instance._sheet[tableNo]; }

        /// <summary>
        /// 시트 가져오기
        /// </summary>
        public static Dictionary<int, TableBattleFieldListData> GetSheet() { return instance._sheet; }
        
        /// <summary>
        /// 번호
        /// </summary>
        public static int GetNo(int tableNo)
        {
            // A missing key is only logged, and the indexer still throws KeyNotFoundException.
            // Every getter below repeats this check.
            if(instance._sheet.ContainsKey(tableNo) == false)
                Debug.LogError("The key is not valid : " + tableNo);

            return instance._sheet[tableNo].no;
        }
        
        /// <summary>
        /// 배틀필드
        /// </summary>
        public static int GetBattleFieldNo(int tableNo)
        {
            if(instance._sheet.ContainsKey(tableNo) == false)
                Debug.LogError("The key is not valid : " + tableNo);

            return instance._sheet[tableNo].battleFieldNo;
        }
        
        /// <summary>
        /// 필드 스킬 액티브
        /// </summary>
        public static int GetActiveFieldSkill(int tableNo)
        {
            if(instance._sheet.ContainsKey(tableNo) == false)
                Debug.LogError("The key is not valid : " + tableNo);

            return instance._sheet[tableNo].activeFieldSkill;
        }
        
        /// <summary>
        /// 필드 스킬들 번호 리스트
        /// </summary>
        public static List<int> GetFieldSkillNoList(int tableNo)
        {
            if(instance._sheet.ContainsKey(tableNo) == false)
                Debug.LogError("The key is not valid : " + tableNo);

            // Hands out the live list, so editing it changes the loaded table for all later
            // callers.
            return instance._sheet[tableNo].fieldSkillNoList;
        }
        
        /// <summary>
        /// 번째별 필드 스킬들 번호
        /// </summary>
        public static int GetFieldSkillNoByOrder(int tableNo, int order)
        {
            if(instance._sheet.ContainsKey(tableNo) == false)
                Debug.LogError("The key is not valid : " + tableNo);

            // order indexes the compacted list, not the original slot. It must be below the list's
            // Count, or the list throws ArgumentOutOfRangeException.
            return instance._sheet[tableNo].fieldSkillNoList[order];
        }
        
        /// <summary>
        /// 필드 스킬 등장 비율
        /// </summary>
        public static List<int> GetFieldSkillRatioList(int tableNo)
        {
            if(instance._sheet.ContainsKey(tableNo) == false)
                Debug.LogError("The key is not valid : " + tableNo);

            return instance._sheet[tableNo].fieldSkillRatioList;
        }
        
        /// <summary>
        /// 번째별 필드 스킬 등장 비율
        /// </summary>
        public static int GetFieldSkillRatioByOrder(int tableNo, int order)
        {
            if(instance._sheet.ContainsKey(tableNo) == false)
                Debug.LogError("The key is not valid : " + tableNo);

            // Use the same order as GetFieldSkillNoByOrder to get that skill's ratio. The two stay
            // matched only when each pair's cells were filled or emptied together.
            return instance._sheet[tableNo].fieldSkillRatioList[order];
        }
        
        /// <summary>
        /// 서든 데스 턴들
        /// </summary>
        public static List<int> GetSuddenDeathTurnList(int tableNo)
        {
            if(instance._sheet.ContainsKey(tableNo) == false)
                Debug.LogError("The key is not valid : " + tableNo);

            return instance._sheet[tableNo].suddenDeathTurnList;
        }
        
        /// <summary>
        /// 번째별 서든 데스 턴
        /// </summary>
        public static int GetSuddenDeathTurnByOrder(int tableNo, int order)
        {
            if(instance._sheet.ContainsKey(tableNo) == false)
                Debug.LogError("The key is not valid : " + tableNo);

            // Uses the same compacted indexing. With turns in columns 13 and 17 filled and column
            // 15 empty, order 1 returns the column-17 value.
            return instance._sheet[tableNo].suddenDeathTurnList[order];
        }
        
        /// <summary>
        /// 서든 데스 스킬들 번호 리스트
        /// </summary>
        public static List<int> GetSuddenDeathSkillList(int tableNo)
        {
            if(instance._sheet.ContainsKey(tableNo) == false)
                Debug.LogError("The key is not valid : " + tableNo);

            return instance._sheet[tableNo].suddenDeathSkillList;
        }
        
        /// <summary>
        /// 번째별 서든 데스 스킬들 번호
        /// </summary>
        public static int GetSuddenDeathSkillByOrder(int tableNo, int order)
        {
            if(instance._sheet.ContainsKey(tableNo) == false)
                Debug.LogError("The key is not valid : " + tableNo);

            // Pairs with GetSuddenDeathTurnByOrder at the same order, under the same pairing
            // condition as the field skill lists.
            return instance._sheet[tableNo].suddenDeathSkillList[order];
        }
    }
}
