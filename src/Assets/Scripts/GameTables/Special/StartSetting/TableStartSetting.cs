/*
 * Parses one start-setting row, split on tabs, into a row number and three lists of creature
 * numbers. Each list is filled from fixed column ranges, and any "-1" entries are left out.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Creatures
{
    public class TableStartSettingData
    {
        #region Protected Variables
        protected int _no = 0;
        protected List<int> _creatureList = new List<int>();
        protected List<int> _selectCreatureNoList = new List<int>();
        protected List<int> _enforceCreatureNoList = new List<int>();
        #endregion
        #region Constructor
        /// <summary>
        /// The row needs at least 15 fields, or reading column 14 throws IndexOutOfRangeException.
        /// </summary>
        public TableStartSettingData(string[] splitData)
        {
            _no = System.Convert.ToInt32(splitData[0]);
            // Columns 1 to 4 fill creatureList. For example, "12 -1 30 -1" gives [12, 30].
            if (splitData[1] != "-1")
                _creatureList.Add(System.Convert.ToInt32(splitData[1]));
            if (splitData[2] != "-1")
                _creatureList.Add(System.Convert.ToInt32(splitData[2]));
            if (splitData[3] != "-1")
                _creatureList.Add(System.Convert.ToInt32(splitData[3]));
            if (splitData[4] != "-1")
                _creatureList.Add(System.Convert.ToInt32(splitData[4]));
            // Columns 5 to 9 fill selectCreatureNoList, which holds up to five entries.
            if (splitData[5] != "-1")
                _selectCreatureNoList.Add(System.Convert.ToInt32(splitData[5]));
            if (splitData[6] != "-1")
                _selectCreatureNoList.Add(System.Convert.ToInt32(splitData[6]));
            if (splitData[7] != "-1")
                _selectCreatureNoList.Add(System.Convert.ToInt32(splitData[7]));
            if (splitData[8] != "-1")
                _selectCreatureNoList.Add(System.Convert.ToInt32(splitData[8]));
            if (splitData[9] != "-1")
                _selectCreatureNoList.Add(System.Convert.ToInt32(splitData[9]));
            // Columns 10 to 14 fill enforceCreatureNoList. Only the exact text "-1" is skipped.
            if (splitData[10] != "-1")
                _enforceCreatureNoList.Add(System.Convert.ToInt32(splitData[10]));
            if (splitData[11] != "-1")
                _enforceCreatureNoList.Add(System.Convert.ToInt32(splitData[11]));
            if (splitData[12] != "-1")
                _enforceCreatureNoList.Add(System.Convert.ToInt32(splitData[12]));
            if (splitData[13] != "-1")
                _enforceCreatureNoList.Add(System.Convert.ToInt32(splitData[13]));
            if (splitData[14] != "-1")
                _enforceCreatureNoList.Add(System.Convert.ToInt32(splitData[14]));
        }
        #endregion
        #region Accessories
        public int no { get { return _no; } }
        /// <summary>
        /// These accessors return the stored lists themselves, so a caller that changes one changes
        /// this row.
        /// </summary>
        public List<int> creatureList { get { return _creatureList; } }
        public List<int> selectCreatureNoList { get { return _selectCreatureNoList; } }
        public List<int> enforceCreatureNoList { get { return _enforceCreatureNoList; } }
        #endregion
    }
}
