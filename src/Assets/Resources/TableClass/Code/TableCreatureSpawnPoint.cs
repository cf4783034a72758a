/*
 * Loads the creature spawn point table from a tab-separated text resource into records keyed by
 * row number. Each record holds a name and the spawn point numbers for team A and team B. Static
 * getters on the shared instance return whole records, whole lists, or one list entry by position.
 * No localized resource is loaded here, so no lookup triggers a reload.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace Creatures
{
    /// <summary>
    /// One parsed row. It needs at least ten columns, reading columns 2 to 5 as team A and columns
    /// 6 to 9 as team B; fewer columns throw IndexOutOfRangeException.
    /// </summary>
    public class TableCreatureSpawnPointData
    {
        #region Variables
        protected int _no;
        protected string _spawnPointName;
        protected List<int> _aTeamSpawnPointList = new List<int>();
        protected List<int> _bTeamSpawnPointList = new List<int>();
        #endregion

        #region Constructor
        public TableCreatureSpawnPointData(string[] splitData)
        {
            _no = Convert.ToInt32(splitData[0]);
            _spawnPointName = splitData[1];
            // "-1" marks an empty slot and is left out rather than stored, so each list holds zero
            // to four numbers and later entries shift down. Columns 2 to 5 of 7, -1, 9, -1 give
            // [7, 9], with 9 at index 1. The comparison is exact, and it holds for column 9 only
            // because the loader has already stripped '\r'.
            if (splitData[2] != "-1") { _aTeamSpawnPointList.Add(Convert.ToInt32(splitData[2])); }
            if (splitData[3] != "-1") { _aTeamSpawnPointList.Add(Convert.ToInt32(splitData[3])); }
            if (splitData[4] != "-1") { _aTeamSpawnPointList.Add(Convert.ToInt32(splitData[4])); }
            if (splitData[5] != "-1") { _aTeamSpawnPointList.Add(Convert.ToInt32(splitData[5])); }
            if (splitData[6] != "-1") { _bTeamSpawnPointList.Add(Convert.ToInt32(splitData[6])); }
            if (splitData[7] != "-1") { _bTeamSpawnPointList.Add(Convert.ToInt32(splitData[7])); }
            if (splitData[8] != "-1") { _bTeamSpawnPointList.Add(Convert.ToInt32(splitData[8])); }
            if (splitData[9] != "-1") { _bTeamSpawnPointList.Add(Convert.ToInt32(splitData[9])); }

        }
        #endregion

        #region Properties
        public int no { get { return _no; } }
        public string spawnPointName { get { return _spawnPointName; } }
        /// <summary>
        /// Returns the stored list itself, so a caller that edits it changes the table for every
        /// later reader.
        /// </summary>
        public List<int> aTeamSpawnPointList { get { return _aTeamSpawnPointList; } }
        public List<int> bTeamSpawnPointList { get { return _bTeamSpawnPointList; } }
        #endregion
    }

    internal class TableCreatureSpawnPoint : GSingleton<TableCreatureSpawnPoint>
    {
        #region Variables
        private Language _localize;
        private Dictionary<int, TableCreatureSpawnPointData> _sheet = new Dictionary<int, TableCreatureSpawnPointData>();
        #endregion

        #region Properties
        public Language localize { get { return _localize; } }
        #endregion

        #region Constructor & Destructor
        /// <summary>
        /// Same line handling as the skill table: the header is skipped, text after '\r' is
        /// dropped, lines with one field are ignored, and a repeated no throws from Dictionary.Add.
        /// </summary>
        public TableCreatureSpawnPoint()
        {
            TextAsset textAsset = (TextAsset)ResourceLoader.LoadResource("TableData/204_CreatureSpawnPoint", typeof(TextAsset));
            string[] lineSplit = textAsset.text.Split('\n');
            for (int i = 1; i < lineSplit.Length; i++)
            {
                string[] line = lineSplit[i].Split('\r');
                string[] splitData = line[0].Split('\t');
                if (splitData.Length <= 1) { continue; }
                TableCreatureSpawnPointData data = new TableCreatureSpawnPointData(splitData);
                _sheet.Add(data.no, data);
            }
        }
        #endregion

        #region Table data controll functions
        public static int GetTableCount()
        {
            return instance._sheet.Count;
        }

        /// <summary>
        /// No key check or log here; a missing tableNo throws KeyNotFoundException.
        /// </summary>
        public static TableCreatureSpawnPointData GetData(int tableNo)
        {
            return instance._sheet[tableNo];
        }

        public static Dictionary<int, TableCreatureSpawnPointData> GetSheet()
        {
            return instance._sheet;
        }

        public static int GetNo(int tableNo)
        {
            if (!instance._sheet.ContainsKey(tableNo))
            { Debug.LogError("The key is not valid : " + tableNo); }
            return instance._sheet[tableNo].no;
        }

        public static string GetSpawnPointName(int tableNo)
        {
            if (!instance._sheet.ContainsKey(tableNo))
            { Debug.LogError("The key is not valid : " + tableNo); }
            return instance._sheet[tableNo].spawnPointName;
        }

        public static List<int> GetATeamSpawnPointList(int tableNo)
        {
            if (!instance._sheet.ContainsKey(tableNo))
            { Debug.LogError("The key is not valid : " + tableNo); }
            return instance._sheet[tableNo].aTeamSpawnPointList;
        }

        /// <summary>
        /// order indexes the compacted list, not the column, so with the [7, 9] example order 1
        /// returns 9. An order at or past the list's count throws ArgumentOutOfRangeException.
        /// </summary>
        public static int GetATeamSpawnPointByOrder(int tableNo, int order)
        {
            if (!instance._sheet.ContainsKey(tableNo))
            { Debug.LogError("The key is not valid : " + tableNo); }
            return instance._sheet[tableNo].aTeamSpawnPointList[order];
        }

        public static List<int> GetBTeamSpawnPointList(int tableNo)
        {
            if (!instance._sheet.ContainsKey(tableNo))
            { Debug.LogError("The key is not valid : " + tableNo); }
            return instance._sheet[tableNo].bTeamSpawnPointList;
        }

        /// <summary>
        /// Same as GetATeamSpawnPointByOrder, but for the B team list.
        /// </summary>
        public static int GetBTeamSpawnPointByOrder(int tableNo, int order)
        {
            if (!instance._sheet.ContainsKey(tableNo))
            { Debug.LogError("The key is not valid : " + tableNo); }
            return instance._sheet[tableNo].bTeamSpawnPointList[order];
        }
        #endregion
    }
}
