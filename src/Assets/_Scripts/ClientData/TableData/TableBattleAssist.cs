/*
 * Loads the battle assist table from a tab-separated text resource into a dictionary keyed by each
 * row's number, then serves its columns through static getters that all read the one sheet held by
 * the singleton instance. Each per-column getter checks the key, logs an error for a missing one,
 * and then indexes the dictionary anyway, so a bad key produces both a log line and a
 * KeyNotFoundException. A few helpers build display values on top of those getters. One makes a
 * Unity Color from three 0–255 channel columns, and two return bracket-wrapped color strings for
 * labels, keyed by element or by combo point.
 */
namespace Creatures
{
    using UnityEngine;
    using System.Text;
    using System.Collections.Generic;
    
    /// <summary>
    /// 전투 보조 정보 테이블
    /// </summary>
    internal class TableBattleAssist : GSingleton<TableBattleAssist>
    {
        //---------------------------------------------------------------------
        // Field
        //---------------------------------------------------------------------
        Language                                    _localize;
        /// <summary>
        /// Maps row number to parsed row. It is filled once in the constructor and never changed by
        /// the code here. Keys come from each row's own no value, not from the line's position in
        /// the resource.
        /// </summary>
        Dictionary<int, TableBattleAssistData>      _sheet = new Dictionary<int, TableBattleAssistData>();
        
        //---------------------------------------------------------------------
        // Constructor
        //---------------------------------------------------------------------
        public TableBattleAssist()
        {
            // Loaded once per singleton instance, and every getter below depends on this parse
            // having completed.
            TextAsset table = (TextAsset)ResourceLoader.LoadResource("TableData/199_BattleAssist", typeof(TextAsset));
        
            // Splitting on '\n' alone leaves a trailing '\r' on each line of a CRLF file, which
            // the next steps strip.
            string[] lineData = table.text.Split('\n');
        
            // Starts at 1 to skip the first line, which is treated as the column header row.
            for (int i = 1; i < lineData.Length; ++i)
            {
                // Keeping only the part before any '\r' removes the CRLF remainder, so the last
                // column does not carry a carriage return into number parsing.
                string[] cData = lineData[i].Split('\r');
                string[] splitData = cData[0].Split('\t');
        
                // Skips blank lines, such as the empty line after a final newline, which splits
                // into a single empty field of length 1.
                if (splitData.Length <= 1)
                    continue;
        
                TableBattleAssistData data = new TableBattleAssistData(splitData);
                
                // Dictionary.Add throws ArgumentException if two rows share the same no, so row
                // numbers must be unique in the resource.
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
        public static TableBattleAssistData GetData(int tableNo) { return instance._sheet[tableNo]; }

        /// <summary>
        /// 시트 가져오기
        /// </summary>
        public static Dictionary<int, TableBattleAssistData> GetSheet() { return instance._sheet; }
        
        /// <summary>
        /// ID
        /// </summary>
        public static int GetNo(int tableNo)
        {
            // A missing key is only logged, and the indexer below still throws
            // KeyNotFoundException. The same check, log and index pattern repeats in every
            // per-column getter of this class.
            if(instance._sheet.ContainsKey(tableNo) == false)
                Debug.LogError("The key is not valid : " + tableNo);

            return instance._sheet[tableNo].no;
        }
        
        /// <summary>
        /// 속성
        /// </summary>
        public static ElementalType GetElemental(int tableNo)
        {
            if(instance._sheet.ContainsKey(tableNo) == false)
                Debug.LogError("The key is not valid : " + tableNo);

            return instance._sheet[tableNo].elemental;
        }
        
        /// <summary>
        /// 속성 아이콘
        /// </summary>
        public static string GetElementalIcon(int tableNo)
        {
            if(instance._sheet.ContainsKey(tableNo) == false)
                Debug.LogError("The key is not valid : " + tableNo);

            return instance._sheet[tableNo].elementalIcon;
        }
        
        /// <summary>
        /// 불속성에 대한 상성 배율
        /// </summary>
        public static float GetvsFire(int tableNo)
        {
            if(instance._sheet.ContainsKey(tableNo) == false)
                Debug.LogError("The key is not valid : " + tableNo);

            return instance._sheet[tableNo].vsFire;
        }
        
        /// <summary>
        /// 물속성에 대한 상성 배율
        /// </summary>
        public static float GetvsWater(int tableNo)
        {
            if(instance._sheet.ContainsKey(tableNo) == false)
                Debug.LogError("The key is not valid : " + tableNo);

            return instance._sheet[tableNo].vsWater;
        }
        
        /// <summary>
        /// 풀속성에 대한 상성 배율
        /// </summary>
        public static float GetvsForest(int tableNo)
        {
            if(instance._sheet.ContainsKey(tableNo) == false)
                Debug.LogError("The key is not valid : " + tableNo);

            return instance._sheet[tableNo].vsForest;
        }
        
        /// <summary>
        /// 빛속성에 대한 상성 배율
        /// </summary>
        public static float GetvsLight(int tableNo)
        {
            if(instance._sheet.ContainsKey(tableNo) == false)
                Debug.LogError("The key is not valid : " + tableNo);

            return instance._sheet[tableNo].vsLight;
        }
        
        /// <summary>
        /// 암속성에 대한 상성 배율
        /// </summary>
        public static float GetvsDark(int tableNo)
        {
            if(instance._sheet.ContainsKey(tableNo) == false)
                Debug.LogError("The key is not valid : " + tableNo);

            return instance._sheet[tableNo].vsDark;
        }
        
        /// <summary>
        /// 무속성에 대한 상성 배율
        /// </summary>
        public static float GetvsNeutral(int tableNo)
        {
            if(instance._sheet.ContainsKey(tableNo) == false)
                Debug.LogError("The key is not valid : " + tableNo);

            return instance._sheet[tableNo].vsNeutral;
        }
        
        /// <summary>
        /// 콤보에 따른 데미지 증가 배율
        /// </summary>
        public static float GetComboRate(int tableNo)
        {
            if(instance._sheet.ContainsKey(tableNo) == false)
                Debug.LogError("The key is not valid : " + tableNo);

            return instance._sheet[tableNo].comboRate;
        }
        
        /// <summary>
        /// 콤보에 따른 에너지 충전량
        /// </summary>
        public static int GetComboEnergyCharge(int tableNo)
        {
            if(instance._sheet.ContainsKey(tableNo) == false)
                Debug.LogError("The key is not valid : " + tableNo);

            return instance._sheet[tableNo].comboEnergyCharge;
        }
        
        /// <summary>
        /// 캐릭터 공격 이펙트
        /// </summary>
        public static string GetAttackEffect(int tableNo)
        {
            if(instance._sheet.ContainsKey(tableNo) == false)
                Debug.LogError("The key is not valid : " + tableNo);

            return instance._sheet[tableNo].attackEffect;
        }
        
        /// <summary>
        /// 캐릭터 크리티컬 공격 이펙트
        /// </summary>
        public static string GetCriticalEffect(int tableNo)
        {
            if(instance._sheet.ContainsKey(tableNo) == false)
                Debug.LogError("The key is not valid : " + tableNo);

            return instance._sheet[tableNo].criticalEffect;
        }
        
        /// <summary>
        /// 속성 색
        /// </summary>
        public static string GetElementalColor(int tableNo)
        {
            // Raw color text for an element row, which GetElementalColorStringForLabel wraps in
            // square brackets.
            if(instance._sheet.ContainsKey(tableNo) == false)
                Debug.LogError("The key is not valid : " + tableNo);

            return instance._sheet[tableNo].elementalColor;
        }
        
        /// <summary>
        /// 콤보 구간 RGB
        /// </summary>
        public static int GetComboColorR(int tableNo)
        {
            // GetComboColorRGB divides this channel by 255, so a stored 255 becomes full intensity
            // 1.0.
            if(instance._sheet.ContainsKey(tableNo) == false)
                Debug.LogError("The key is not valid : " + tableNo);

            return instance._sheet[tableNo].comboColorR;
        }
        
        /// <summary>
        /// 콤보 구간 RGB
        /// </summary>
        public static int GetComboColorG(int tableNo)
        {
            if(instance._sheet.ContainsKey(tableNo) == false)
                Debug.LogError("The key is not valid : " + tableNo);

            return instance._sheet[tableNo].comboColorG;
        }
        
        /// <summary>
        /// 콤보 구간 RGB
        /// </summary>
        public static int GetComboColorB(int tableNo)
        {
            if(instance._sheet.ContainsKey(tableNo) == false)
                Debug.LogError("The key is not valid : " + tableNo);

            return instance._sheet[tableNo].comboColorB;
        }
        
        /// <summary>
        /// 공격 계산식 인풋 색
        /// </summary>
        public static string GetAttackColor(int tableNo)
        {
            if(instance._sheet.ContainsKey(tableNo) == false)
                Debug.LogError("The key is not valid : " + tableNo);

            return instance._sheet[tableNo].attackColor;
        }
        
        /// <summary>
        /// 콤보 구간에 따른 색상
        /// </summary>
        public static string GetComboColor(int tableNo)
        {
            // Raw color text for a combo row, which GetExpectComboColorString wraps in square
            // brackets.
            if(instance._sheet.ContainsKey(tableNo) == false)
                Debug.LogError("The key is not valid : " + tableNo);

            return instance._sheet[tableNo].comboColor;
        }
        
        /// <summary>
        /// 콤보 구간에 따른 보너스 점수
        /// </summary>
        public static float GetComboBonusScore(int tableNo)
        {
            if(instance._sheet.ContainsKey(tableNo) == false)
                Debug.LogError("The key is not valid : " + tableNo);

            return instance._sheet[tableNo].comboBonusScore;
        }

        //---------------------------------------------------------------------
        // Method
        //---------------------------------------------------------------------
        /// <summary>
        /// 콤보 구간에 따른 색상
        /// </summary>
        public static Color GetComboColorRGB(int comboPoint)
        {
            // comboPoint is used directly as the row key for all three channel lookups, so each
            // combo value needs its own row. Each int channel is divided by 255.0f to reach
            // Unity's 0–1 range. For example, R=255, G=128, B=0 gives (1.0, about 0.502, 0.0). The
            // three-argument constructor leaves alpha at 1.
            Color clr = new Color(TableBattleAssist.GetComboColorR(comboPoint) / 255.0f , TableBattleAssist.GetComboColorG(comboPoint) / 255.0f, TableBattleAssist.GetComboColorB(comboPoint) / 255.0f);
            return clr;
        }
        
        /// <summary>
        /// 속성에 따른 색상 텍스트
        /// </summary>
        public static string GetElementalColorStringForLabel(ElementalType elemental)
        {
            // None returns an empty string without touching the table, so no row needs to exist
            // for it.
            if (elemental == ElementalType.None)
                return string.Empty;
                
            StringBuilder sb = new StringBuilder();
            
            sb.Append("[");
            // The enum value cast to int is the row key, so each non-None element's numeric value
            // must match a row no in the sheet. An unknown value is logged and then throws through
            // GetElementalColor.
            sb.Append(GetElementalColor((int)elemental));
            sb.Append("]");
            
            // The result is the stored color text inside square brackets, so a row holding abc
            // yields "[abc]".
            return sb.ToString();
        }
        
        /// <summary>
        /// Wraps GetComboColor's text in square brackets the same way, using comboPoint as the row
        /// number. Unlike the element version there is no early return, so every combo point passed
        /// in must have a row.
        /// </summary>
        public static string GetExpectComboColorString(int comboPoint)
        {
            StringBuilder sb = new StringBuilder();
            
            sb.Append("[");
            sb.Append(GetComboColor(comboPoint));
            sb.Append("]");

            return sb.ToString();        
        }
    }
}
