/*
 * Parses a tab-separated upgrade table into one record per row and serves the records through
 * static lookups on a single shared instance. It follows the same load path as the experience
 * table: skip the header line, strip '\r', split on tabs, build a record and add it under its
 * column 0 key. Each record holds an integer from column 1 and two lists filled from alternating
 * columns 2 to 17. A third list is filled from columns 18 to 32, and exactly "-1" fields are left
 * out of all three lists.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Creatures
{
    // 테이블 클래스
    public class TableCreatureItemUpgradeData
    {
        protected int      _no;
        /// <summary>
        /// Taken from column 1 without a "-1" check, so "-1" here is stored as -1.
        /// </summary>
        protected int      _maxUpgradeItemTier;
        /// <summary>
        /// Filled from the even columns 2 to 16, so it holds at most 8 values.
        /// </summary>
        protected List<int>    _upgradeItemRateList = new List<int>();
        /// <summary>
        /// Filled from the odd columns 3 to 17, at most 8 values. It is compacted separately from
        /// the rate list, so equal indexes in the two lists pair up only when each column pair is
        /// either fully present or fully "-1".
        /// </summary>
        protected List<int>    _upgradeItemFailBonusList = new List<int>();
        /// <summary>
        /// Filled from columns 18 to 32, at most 15 values, with a count independent of the other
        /// two lists.
        /// </summary>
        protected List<int>    _upgradeItemCostGoldList = new List<int>();

        /// <summary>
        /// Needs at least 33 fields or indexing throws IndexOutOfRangeException. Example: columns 2
        /// to 5 holding "50","-1","-1","10" with columns 6 to 17 all "-1" give a rate list [50] and
        /// a fail bonus list [10]. Index 0 of the two lists then came from different column pairs.
        /// </summary>
        public TableCreatureItemUpgradeData( string[] splitData )
        {
            _no = System.Convert.ToInt32(splitData[0]);
            _maxUpgradeItemTier = System.Convert.ToInt32(splitData[1]);
//  강화 성공 확률
            if (splitData[2] != "-1") { _upgradeItemRateList.Add(System.Convert.ToInt32(splitData[2])); }
            if (splitData[3] != "-1") { _upgradeItemFailBonusList.Add(System.Convert.ToInt32(splitData[3])); }
            if (splitData[4] != "-1") { _upgradeItemRateList.Add(System.Convert.ToInt32(splitData[4])); }
            if (splitData[5] != "-1") { _upgradeItemFailBonusList.Add(System.Convert.ToInt32(splitData[5])); }
            if (splitData[6] != "-1") { _upgradeItemRateList.Add(System.Convert.ToInt32(splitData[6])); }
            if (splitData[7] != "-1") { _upgradeItemFailBonusList.Add(System.Convert.ToInt32(splitData[7])); }
            if (splitData[8] != "-1") { _upgradeItemRateList.Add(System.Convert.ToInt32(splitData[8])); }
            if (splitData[9] != "-1") { _upgradeItemFailBonusList.Add(System.Convert.ToInt32(splitData[9])); }
            if (splitData[10] != "-1") { _upgradeItemRateList.Add(System.Convert.ToInt32(splitData[10])); }
            if (splitData[11] != "-1") { _upgradeItemFailBonusList.Add(System.Convert.ToInt32(splitData[11])); }
            if (splitData[12] != "-1") { _upgradeItemRateList.Add(System.Convert.ToInt32(splitData[12])); }
            if (splitData[13] != "-1") { _upgradeItemFailBonusList.Add(System.Convert.ToInt32(splitData[13])); }
            if (splitData[14] != "-1") { _upgradeItemRateList.Add(System.Convert.ToInt32(splitData[14])); }
            if (splitData[15] != "-1") { _upgradeItemFailBonusList.Add(System.Convert.ToInt32(splitData[15])); }
            if (splitData[16] != "-1") { _upgradeItemRateList.Add(System.Convert.ToInt32(splitData[16])); }
            if (splitData[17] != "-1") { _upgradeItemFailBonusList.Add(System.Convert.ToInt32(splitData[17])); }
//  /강화 성공 확률
//  강화 시도당 재화 코스트
            if (splitData[18] != "-1") { _upgradeItemCostGoldList.Add(System.Convert.ToInt32(splitData[18])); }
            if (splitData[19] != "-1") { _upgradeItemCostGoldList.Add(System.Convert.ToInt32(splitData[19])); }
            if (splitData[20] != "-1") { _upgradeItemCostGoldList.Add(System.Convert.ToInt32(splitData[20])); }
            if (splitData[21] != "-1") { _upgradeItemCostGoldList.Add(System.Convert.ToInt32(splitData[21])); }
            if (splitData[22] != "-1") { _upgradeItemCostGoldList.Add(System.Convert.ToInt32(splitData[22])); }
            if (splitData[23] != "-1") { _upgradeItemCostGoldList.Add(System.Convert.ToInt32(splitData[23])); }
            if (splitData[24] != "-1") { _upgradeItemCostGoldList.Add(System.Convert.ToInt32(splitData[24])); }
            if (splitData[25] != "-1") { _upgradeItemCostGoldList.Add(System.Convert.ToInt32(splitData[25])); }
            if (splitData[26] != "-1") { _upgradeItemCostGoldList.Add(System.Convert.ToInt32(splitData[26])); }
            if (splitData[27] != "-1") { _upgradeItemCostGoldList.Add(System.Convert.ToInt32(splitData[27])); }
            if (splitData[28] != "-1") { _upgradeItemCostGoldList.Add(System.Convert.ToInt32(splitData[28])); }
            if (splitData[29] != "-1") { _upgradeItemCostGoldList.Add(System.Convert.ToInt32(splitData[29])); }
            if (splitData[30] != "-1") { _upgradeItemCostGoldList.Add(System.Convert.ToInt32(splitData[30])); }
            if (splitData[31] != "-1") { _upgradeItemCostGoldList.Add(System.Convert.ToInt32(splitData[31])); }
            if (splitData[32] != "-1") { _upgradeItemCostGoldList.Add(System.Convert.ToInt32(splitData[32])); }
//  /강화 시도당 재화 코스트
        }

        // 프로퍼티
        public int      no { get { return _no; } }
        public int      maxUpgradeItemTier { get { return _maxUpgradeItemTier; } }
//  강화 성공 확률
        public List<int>    upgradeItemRateList { get { return _upgradeItemRateList; } }
        public List<int>    upgradeItemFailBonusList { get { return _upgradeItemFailBonusList; } }
//  /강화 성공 확률
//  강화 시도당 재화 코스트
        public List<int>    upgradeItemCostGoldList { get { return _upgradeItemCostGoldList; } }
//  /강화 시도당 재화 코스트
    }

    /// <summary>
    /// Same loading and lookup pattern as TableCreatureItemExp, over rows of
    /// TableCreatureItemUpgradeData.
    /// </summary>
    class TableCreatureItemUpgrade : GSingleton<TableCreatureItemUpgrade>
    {
        private Language _localize;
        private Dictionary<int, TableCreatureItemUpgradeData>  _sheet = new Dictionary<int, TableCreatureItemUpgradeData>();

        public TableCreatureItemUpgrade()
        {
            TextAsset data = ResourceLoader.LoadResource("TableData/163_CreatureItemUpgrade", typeof(TextAsset)) as TextAsset;

            string[] dataArray = data.text.Split ('\n');
            for (int i = 1; i < dataArray.Length; i++)
            {
                string[] splitText = dataArray[i].Split('\r');
                string[] splitData = splitText[0].Split( '\t' );

                // A row with at least two fields but fewer than 33 passes this check and throws
                // inside the record constructor.
                if (splitData.Length <= 1) continue;

                TableCreatureItemUpgradeData creatureItemUpgradeData = new TableCreatureItemUpgradeData( splitData );
                // A repeated column 0 value makes Dictionary.Add throw ArgumentException and stops
                // the load.
                _sheet.Add( creatureItemUpgradeData.no, creatureItemUpgradeData );
            }
        }

        // 프로퍼티
        public Language localize { get { return _localize; } }

        // 테이블이 가지는 데이터의 개수를 반환한다
        public static int GetTableCount() { return instance._sheet.Count; }

        // 테이블 번호에 해당하는 데이터를 반환한다
        public static TableCreatureItemUpgradeData GetData( int tableNo ) { return instance._sheet[tableNo]; }

        // 전체 테이블을 반환한다
        public static Dictionary<int, TableCreatureItemUpgradeData> GetSheet() { return instance._sheet; }

        // 테이블 항목:no
        public static int GetNo( int tableNo )
        {
            if (!instance._sheet.ContainsKey(tableNo))
            {
                Debug.LogError("The key is not valid : " + tableNo );
            }

            return instance._sheet[tableNo].no;
        }

        // 테이블 항목:maxUpgradeItemTier
        public static int GetMaxUpgradeItemTier( int tableNo )
        {
            if (!instance._sheet.ContainsKey(tableNo))
            {
                Debug.LogError("The key is not valid : " + tableNo );
            }

            // Returns whatever column 1 held, including -1, since that column is never filtered.
            return instance._sheet[tableNo].maxUpgradeItemTier;
        }

        // 테이블 항목:upgradeItemRateList
        public static List<int> GetUpgradeItemRateList( int tableNo )
        {
            if (!instance._sheet.ContainsKey(tableNo))
            {
                Debug.LogError("The key is not valid : " + tableNo );
            }

            return instance._sheet[tableNo].upgradeItemRateList;
        }

        // 강화 성공 확률
        public static int GetUpgradeItemRateByOrder( int tableNo, int order )
        {
            if (!instance._sheet.ContainsKey(tableNo))
            {
                Debug.LogError("The key is not valid : " + tableNo );
            }

            // order indexes the compacted rate list. With pairs ("50","5"), ("-1","-1"),
            // ("30","3"), order 1 returns 30, which is the third pair's rate.
            return instance._sheet[tableNo].upgradeItemRateList[order];
        }
//  /강화 성공 확률

        // 테이블 항목:upgradeItemFailBonusList
        public static List<int> GetUpgradeItemFailBonusList( int tableNo )
        {
            if (!instance._sheet.ContainsKey(tableNo))
            {
                Debug.LogError("The key is not valid : " + tableNo );
            }

            return instance._sheet[tableNo].upgradeItemFailBonusList;
        }

        // 강화 실패 보너스
        public static int GetUpgradeItemFailBonusByOrder( int tableNo, int order )
        {
            if (!instance._sheet.ContainsKey(tableNo))
            {
                Debug.LogError("The key is not valid : " + tableNo );
            }

            // Matches the rate lookup for the same order only when both lists were compacted alike
            // for this row; otherwise the same order picks a bonus from a different pair.
            return instance._sheet[tableNo].upgradeItemFailBonusList[order];
        }
//  /강화 실패 보너스

        // 테이블 항목:upgradeItemCostGoldList
        public static List<int> GetUpgradeItemCostGoldList( int tableNo )
        {
            if (!instance._sheet.ContainsKey(tableNo))
            {
                Debug.LogError("The key is not valid : " + tableNo );
            }

            // The returned list is the record's own, so removing an entry changes which cost every
            // later order index maps to.
            return instance._sheet[tableNo].upgradeItemCostGoldList;
        }

        // 강화 시도당 재화 코스트
        public static int GetUpgradeItemCostGoldByOrder( int tableNo, int order )
        {
            if (!instance._sheet.ContainsKey(tableNo))
            {
                Debug.LogError("The key is not valid : " + tableNo );
            }

            // An order past the last kept cost throws ArgumentOutOfRangeException; with all 15
            // costs present the valid range is 0 to 14.
            return instance._sheet[tableNo].upgradeItemCostGoldList[order];
        }
//  /강화 시도당 재화 코스트
    }
}
