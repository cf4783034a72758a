using System.Collections.Generic;
using UnityEngine;

namespace Creatures
{
    class TableAchievePackage : GSingleton<TableAchievePackage>
    {
        #region member
        protected Language _localize;
        Dictionary<int/*tableNo*/, TableAchievePackageData> _sheet;
        #endregion

        #region method
        /// <summary>
        /// TableAchievePackage 생성자
        /// </summary>
        public TableAchievePackage()
        {
            TextAsset ta = (TextAsset)ResourceLoader.LoadResource("TableData/526_AchievePackage", typeof(TextAsset));
            string[] split1 = ta.text.Split('\n');

            _sheet = new Dictionary<int, TableAchievePackageData>();
            for (int i = 1; i < split1.Length; i++)
            {
                string[] split2 = split1[i].Split('\r');
                string[] split3 = split2[0].Split('\t');
                if (split3.Length <= 1)
                    continue;

                TableAchievePackageData td = new TableAchievePackageData(split3);
                _sheet.Add(td.no, td); 
            }  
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
            return GSingleton<TableAchievePackage>.instance._sheet.Count;
        }

        /// <summary>
        /// 테이블 번호로 해당 테이블 데이터를 반환합니다.
        /// </summary>
        /// <param name="tableNo">테이블 번호</param>
        /// <returns></returns>
        public static TableAchievePackageData GetData(int tableNo)
        {
            return GSingleton<TableAchievePackage>.instance._sheet[tableNo];
        }

        /// <summary>
        /// 테이블 데이터 시트를 반환합니다.
        /// </summary>
        /// <returns></returns>
        public static Dictionary<int, TableAchievePackageData> GetSheet()
        {
            return GSingleton<TableAchievePackage>.instance._sheet;
        }

        /// <summary>
        /// 테이블 데이터 내 No
        /// </summary>
        /// <param name="tableNo">테이블 번호</param>
        /// <returns></returns>
        public static int GetNo(int tableNo)
        {
            if (GSingleton<TableAchievePackage>.instance._sheet.ContainsKey(tableNo) == false)
                Debug.LogError("The key is not valid : " + tableNo);

            return GSingleton<TableAchievePackage>.instance._sheet[tableNo].no;
        }

        /// <summary>
        /// 테이블 데이터 내 패키지기준
        /// </summary>
        /// <param name="tableNo">테이블 번호</param>
        /// <returns></returns>
        public static PackageStandardType GetPackageType(int tableNo)
        {
            if (GSingleton<TableAchievePackage>.instance._sheet.ContainsKey(tableNo) == false)
                Debug.LogError("The key is not valid : " + tableNo);

            return GSingleton<TableAchievePackage>.instance._sheet[tableNo].packageType;
        }

        /// <summary>
        /// 테이블 데이터 내 패키지기준값
        /// </summary>
        /// <param name="tableNo">테이블 번호</param>
        /// <returns></returns>
        public static int GetPackageStandardValue(int tableNo)
        {
            if (GSingleton<TableAchievePackage>.instance._sheet.ContainsKey(tableNo) == false)
                Debug.LogError("The key is not valid : " + tableNo);

            return GSingleton<TableAchievePackage>.instance._sheet[tableNo].packageStandardValue;
        }

        /// <summary>
        /// 테이블 데이터 내 패키지보상 아이템 종류
        /// </summary>
        /// <param name="tableNo">테이블 번호</param>
        /// <returns></returns>
        public static List<ItemType> GetPackageItemTypeList(int tableNo)
        {
            if (GSingleton<TableAchievePackage>.instance._sheet.ContainsKey(tableNo) == false)
                Debug.LogError("The key is not valid : " + tableNo);

            return GSingleton<TableAchievePackage>.instance._sheet[tableNo].packageItemTypeList;
        }

        /// <summary>
        /// 테이블 데이터 내 패키지보상 아이템 종류
        /// </summary>
        /// <param name="tableNo">테이블 번호</param>
        /// <returns></returns>
        public static ItemType GetPackageItemTypeByOrder(int tableNo, int order)
        {
            if (GSingleton<TableAchievePackage>.instance._sheet.ContainsKey(tableNo) == false)
                Debug.LogError("The key is not valid : " + tableNo);

            return GSingleton<TableAchievePackage>.instance._sheet[tableNo].packageItemTypeList[order];
        }

        /// <summary>
        /// 테이블 데이터 내 패키지보상 아이템 갯수
        /// </summary>
        /// <param name="tableNo">테이블 번호</param>
        /// <returns></returns>
        public static List<int> GetPackageItemValueList(int tableNo)
        {
            if (GSingleton<TableAchievePackage>.instance._sheet.ContainsKey(tableNo) == false)
                Debug.LogError("The key is not valid : " + tableNo);

            return GSingleton<TableAchievePackage>.instance._sheet[tableNo].packageItemValueList;
        }

        /// <summary>
        /// 테이블 데이터 내 패키지보상 아이템 갯수
        /// </summary>
        /// <param name="tableNo">테이블 번호</param>
        /// <returns></returns>
        public static int GetPackageItemValueByOrder(int tableNo, int order)
        {
            if (GSingleton<TableAchievePackage>.instance._sheet.ContainsKey(tableNo) == false)
                Debug.LogError("The key is not valid : " + tableNo);

            return GSingleton<TableAchievePackage>.instance._sheet[tableNo].packageItemValueList[order];
        }

        /// <summary>
        /// 테이블 데이터 내 패키지보상 아이템 번호
        /// </summary>
        /// <param name="tableNo">테이블 번호</param>
        /// <returns></returns>
        public static List<int> GetPackageItemIndexList(int tableNo)
        {
            if (GSingleton<TableAchievePackage>.instance._sheet.ContainsKey(tableNo) == false)
                Debug.LogError("The key is not valid : " + tableNo);

            return GSingleton<TableAchievePackage>.instance._sheet[tableNo].packageItemIndexList;
        }

        /// <summary>
        /// 테이블 데이터 내 패키지보상 아이템 번호
        /// </summary>
        /// <param name="tableNo">테이블 번호</param>
        /// <returns></returns>
        public static int GetPackageItemIndexByOrder(int tableNo, int order)
        {
            if (GSingleton<TableAchievePackage>.instance._sheet.ContainsKey(tableNo) == false)
                Debug.LogError("The key is not valid : " + tableNo);

            return GSingleton<TableAchievePackage>.instance._sheet[tableNo].packageItemIndexList[order];
        }

        /// <summary>
        /// 테이블 데이터 내 다음 패키지 인덱스
        /// </summary>
        /// <param name="tableNo">테이블 번호</param>
        /// <returns></returns>
        public static int GetNextPackageStepIndex(int tableNo)
        {
            if (GSingleton<TableAchievePackage>.instance._sheet.ContainsKey(tableNo) == false)
                Debug.LogError("The key is not valid : " + tableNo);

            return GSingleton<TableAchievePackage>.instance._sheet[tableNo].nextPackageStepIndex;
        }
        #endregion
    }
}
