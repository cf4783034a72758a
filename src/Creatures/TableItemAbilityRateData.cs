/*
 * Holds one parsed row of the item ability rate table and turns fixed column positions into lists.
 * The constructor reads 21 columns, 0 to 20. Columns 2 to 11 alternate option and rate, and
 * columns 12 to 20 repeat icon info, grade and tooltip three times. Any column whose text is
 * exactly "-1" is left out. ChangeLocalizeData later replaces only the tooltip list, in place.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Creatures
{
    public class TableItemAbilityRateData
    {
        protected int _no;
        protected string _description;
        protected List<int> _creatureItemOptionList = new List<int>();
        protected List<int> _creatureItemOptionRateList = new List<int>();
        protected List<string> _creatureItemIconInfoList = new List<string>();
        protected List<GradeType> _creatureItemOptionGradeList = new List<GradeType>();
        protected List<string> _creatureItemOptionToolTipList = new List<string>();

        /// <summary>
        /// splitData needs at least 21 entries, or indexing throws IndexOutOfRangeException. The
        /// numeric columns throw FormatException on non-numeric text.
        /// </summary>
        public TableItemAbilityRateData(string[] splitData)
        {
            _no = Convert.ToInt32(splitData[0]);
            _description = splitData[1];
            // Each column is checked on its own, so the option and rate lists stay index-aligned
            // only when both columns of a pair are present or both are "-1". For example, option
            // 5, rate -1, option 8, rate 30 gives options 5 and 8 but only rate 30.
            if(splitData[2] != "-1")
            {
                _creatureItemOptionList.Add(Convert.ToInt32(splitData[2]));
            }
            if(splitData[3] != "-1")
            {
                _creatureItemOptionRateList.Add(Convert.ToInt32(splitData[3]));
            }
            if(splitData[4] != "-1")
            {
                _creatureItemOptionList.Add(Convert.ToInt32(splitData[4]));
            }
            if(splitData[5] != "-1")
            {
                _creatureItemOptionRateList.Add(Convert.ToInt32(splitData[5]));
            }
            if(splitData[6] != "-1")
            {
                _creatureItemOptionList.Add(Convert.ToInt32(splitData[6]));
            }
            if(splitData[7] != "-1")
            {
                _creatureItemOptionRateList.Add(Convert.ToInt32(splitData[7]));
            }
            if(splitData[8] != "-1")
            {
                _creatureItemOptionList.Add(Convert.ToInt32(splitData[8]));
            }
            if(splitData[9] != "-1")
            {
                _creatureItemOptionRateList.Add(Convert.ToInt32(splitData[9]));
            }
            if(splitData[10] != "-1")
            {
                _creatureItemOptionList.Add(Convert.ToInt32(splitData[10]));
            }
            if(splitData[11] != "-1")
            {
                _creatureItemOptionRateList.Add(Convert.ToInt32(splitData[11]));
            }
            if(splitData[12] != "-1")
            {
                _creatureItemIconInfoList.Add(splitData[12]);
            }
            if(splitData[13] != "-1")
            {
                // The number is cast to GradeType without a range check, so any integer is stored.
                _creatureItemOptionGradeList.Add((GradeType)Convert.ToInt32(splitData[13]));
            }
            if(splitData[14] != "-1")
            {
                _creatureItemOptionToolTipList.Add(splitData[14]);
            }
            if(splitData[15] != "-1")
            {
                _creatureItemIconInfoList.Add(splitData[15]);
            }
            if(splitData[16] != "-1")
            {
                _creatureItemOptionGradeList.Add((GradeType)Convert.ToInt32(splitData[16]));
            }
            if(splitData[17] != "-1")
            {
                _creatureItemOptionToolTipList.Add(splitData[17]);
            }
            if(splitData[18] != "-1")
            {
                _creatureItemIconInfoList.Add(splitData[18]);
            }
            if(splitData[19] != "-1")
            {
                _creatureItemOptionGradeList.Add((GradeType)Convert.ToInt32(splitData[19]));
            }
            if(splitData[20] != "-1")
            {
                _creatureItemOptionToolTipList.Add(splitData[20]);
            }
        }

        public int no
        {
            get { return _no; }
        }

        public string description
        {
            get { return _description; }
        }

        /// <summary>
        /// Each property returns the field's own list, so a caller that changes the list changes
        /// this row.
        /// </summary>
        public List<int> creatureItemOptionList
        {
            get { return _creatureItemOptionList; }
        }

        public List<int> creatureItemOptionRateList
        {
            get { return _creatureItemOptionRateList; }
        }

        public List<string> creatureItemIconInfoList
        {
            get { return _creatureItemIconInfoList; }
        }

        public List<GradeType> creatureItemOptionGradeList
        {
            get { return _creatureItemOptionGradeList; }
        }

        public List<string> creatureItemOptionToolTipList
        {
            get { return _creatureItemOptionToolTipList; }
        }
        
        /// <summary>
        /// Only the first three localized entries are read; a shorter list throws
        /// ArgumentOutOfRangeException, and extra entries are ignored. Clearing in place means a
        /// list taken earlier from creatureItemOptionToolTipList shows the new text. The icon and
        /// grade lists are not touched, so a tooltip that is "-1" in only one language shifts which
        /// icon the later tooltips line up with.
        /// </summary>
        public void ChangeLocalizeData(List<string> localizeString)
        {
            // 메인 시트처럼 "-1" 칸은 빼고 다시 채운다
            _creatureItemOptionToolTipList.Clear();
            for (int i = 0; i < 3; ++i)
                if (localizeString[i] != "-1") _creatureItemOptionToolTipList.Add(localizeString[i]);
        }
    }
}
