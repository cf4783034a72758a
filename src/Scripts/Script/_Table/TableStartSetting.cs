/*
 * Loads the start-setting sheet from a tab-separated text resource into a dictionary keyed by each
 * row's no, then answers lookups through static methods on the singleton instance. Each row
 * becomes a TableStartSettingData, and every static accessor reads from that one shared
 * dictionary, so the constructor's parse has to succeed before any lookup works.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Creatures;

namespace Creatures
{
    class TableStartSetting : GSingleton<TableStartSetting>
    {
        Language _localize;
        Dictionary<int, TableStartSettingData> _sheet = new Dictionary<int, TableStartSettingData>();
        
        public TableStartSetting()
        {
            //Data
            TextAsset textAsset = (TextAsset)ResourceLoader.LoadResource("TableData/190_StartSetting", typeof(TextAsset));
            string[] line = textAsset.text.Split('\n');
            for (int i = 1; i < line.Length; ++i)
            {
                string[] row = line[i].Split('\r');
                string[] splitData = row[0].Split('\t');
                if (splitData.Length <= 1)
                {
                    continue;
                }
                TableStartSettingData tableData = new TableStartSettingData(splitData);
                // Add throws ArgumentException if two rows share the same no, so row numbers must
                // be unique in the sheet.
                _sheet.Add(tableData.no, tableData);
            }
        }


        /*-------------------
         * Public Methods
         * -----------------*/
        public Language localize
        {
            get { return _localize; }
        }

        
        public static int GetTableCount()
        {
            return instance._sheet.Count;
        }

        public static TableStartSettingData GetData(int tableNo)
        {
            return instance._sheet[tableNo];
        }

        /// <summary>
        /// Returns the live dictionary, not a copy, so any change a caller makes is seen by every
        /// later lookup.
        /// </summary>
        public static Dictionary<int, TableStartSettingData> GetSheet()
        {
            return instance._sheet;
        }


        /// <summary>
        /// Each checked getter below logs an unknown key but still indexes the dictionary, so a
        /// missing key is reported and then raises KeyNotFoundException.
        /// </summary>
        public static int GetNo(int tableNo)
        {
            if(instance._sheet.ContainsKey(tableNo) == false){
                 Debug.LogError("The key is not valid : " + tableNo);
            }
            return instance._sheet[tableNo].no;
        }

        public static List<int> GetCreatureList(int tableNo)
        {
            if(instance._sheet.ContainsKey(tableNo) == false){
                 Debug.LogError("The key is not valid : " + tableNo);
            }
            return instance._sheet[tableNo].creatureList;
        }

        /// <summary>
        /// order indexes creatureList directly, so a value outside 0 to Count - 1 throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static int GetCreatureByOrder(int tableNo, int order)
        {
            if(instance._sheet.ContainsKey(tableNo) == false){
                 Debug.LogError("The key is not valid : " + tableNo);
            }
            return instance._sheet[tableNo].creatureList[order];
        }

        /// <summary>
        /// With no argument, row 1 is read.
        /// </summary>
        public static List<int> GetSelectCreatureNoList(int tableNo = 1)
        {
            if(instance._sheet.ContainsKey(tableNo) == false){
                 Debug.LogError("The key is not valid : " + tableNo);
            }
            return instance._sheet[tableNo].selectCreatureNoList;
        }

        public static int GetSelectCreatureNoByOrder(int tableNo, int order)
        {
            if(instance._sheet.ContainsKey(tableNo) == false){
                 Debug.LogError("The key is not valid : " + tableNo);
            }
            return instance._sheet[tableNo].selectCreatureNoList[order];
        }

        public static List<int> GetEnforceCreatureNoList(int tableNo = 1)
        {
            if(instance._sheet.ContainsKey(tableNo) == false){
                 Debug.LogError("The key is not valid : " + tableNo);
            }
            return instance._sheet[tableNo].enforceCreatureNoList;
        }

        public static int GetEnforceCreatureNoByOrder(int tableNo, int order)
        {
            if(instance._sheet.ContainsKey(tableNo) == false){
                 Debug.LogError("The key is not valid : " + tableNo);
            }
            return instance._sheet[tableNo].enforceCreatureNoList[order];
        }
    }
}
