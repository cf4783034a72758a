/*
 * Holds one parsed row of the AI bot table. The row has five fixed integer columns followed by up
 * to four creature slots, whose values are spread over four parallel lists. The constructor reads
 * a tab-split row by fixed column index and exposes every value through read-only properties; no
 * resource loading or localization happens in this type.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Creatures
{
    public class TableAiBotDummyData
    {
        protected int _no;
        protected int _rank;
        protected int _mMR;
        protected int _ladderScore;
        protected int _leagueNo;
        /// <summary>
        /// The four lists start empty and only the constructor appends to them, so a slot whose
        /// columns are all "-1" adds nothing.
        /// </summary>
        protected List<int> _creatureNoList = new List<int>();
        protected List<int> _creatureLevelList = new List<int>();
        protected List<int> _creatureSkillLevelList = new List<int>();
        protected List<int> _creatureUpgradeTierList = new List<int>();
    
        /// <summary>
        /// TableAiBotDummyData 생성자
        /// </summary>
        /// <param name="splitData">파싱된 줄바꿈된 문자열</param>
        public TableAiBotDummyData(string[] splitData)
        {
            // The row needs at least 21 columns, or the constructor throws
            // IndexOutOfRangeException. A non-numeric value throws FormatException.
            _no = System.Convert.ToInt32(splitData[0]);
            _rank = System.Convert.ToInt32(splitData[1]);
            _mMR = System.Convert.ToInt32(splitData[2]);
            _ladderScore = System.Convert.ToInt32(splitData[3]);
            _leagueNo = System.Convert.ToInt32(splitData[4]);
        // Columns 5 to 20 form four slots of four columns each (creature number, level, skill
        // level, upgrade tier), and the exact text "-1" leaves that column out. The lists are
        // filled independently, so index i lines up across them only when each slot is entirely
        // set or entirely "-1". Example: slots 1 to 3 set and slot 4 all "-1" give four lists with
        // Count 3.
        if (!System.String.Equals(splitData[5], "-1"))
            {
                _creatureNoList.Add(System.Convert.ToInt32(splitData[5]));
            }
        
        if (!System.String.Equals(splitData[6], "-1"))
            {
                _creatureLevelList.Add(System.Convert.ToInt32(splitData[6]));
            }
        
        if (!System.String.Equals(splitData[7], "-1"))
            {
                _creatureSkillLevelList.Add(System.Convert.ToInt32(splitData[7]));
            }
        
        if (!System.String.Equals(splitData[8], "-1"))
            {
                _creatureUpgradeTierList.Add(System.Convert.ToInt32(splitData[8]));
            }
        
        if (!System.String.Equals(splitData[9], "-1"))
            {
                _creatureNoList.Add(System.Convert.ToInt32(splitData[9]));
            }
        
        if (!System.String.Equals(splitData[10], "-1"))
            {
                _creatureLevelList.Add(System.Convert.ToInt32(splitData[10]));
            }
        
        if (!System.String.Equals(splitData[11], "-1"))
            {
                _creatureSkillLevelList.Add(System.Convert.ToInt32(splitData[11]));
            }
        
        if (!System.String.Equals(splitData[12], "-1"))
            {
                _creatureUpgradeTierList.Add(System.Convert.ToInt32(splitData[12]));
            }
        
        if (!System.String.Equals(splitData[13], "-1"))
            {
                _creatureNoList.Add(System.Convert.ToInt32(splitData[13]));
            }
        
        if (!System.String.Equals(splitData[14], "-1"))
            {
                _creatureLevelList.Add(System.Convert.ToInt32(splitData[14]));
            }
        
        if (!System.String.Equals(splitData[15], "-1"))
            {
                _creatureSkillLevelList.Add(System.Convert.ToInt32(splitData[15]));
            }
        
        if (!System.String.Equals(splitData[16], "-1"))
            {
                _creatureUpgradeTierList.Add(System.Convert.ToInt32(splitData[16]));
            }
        
        if (!System.String.Equals(splitData[17], "-1"))
            {
                _creatureNoList.Add(System.Convert.ToInt32(splitData[17]));
            }
        
        if (!System.String.Equals(splitData[18], "-1"))
            {
                _creatureLevelList.Add(System.Convert.ToInt32(splitData[18]));
            }
        
        if (!System.String.Equals(splitData[19], "-1"))
            {
                _creatureSkillLevelList.Add(System.Convert.ToInt32(splitData[19]));
            }
        
        if (!System.String.Equals(splitData[20], "-1"))
            {
                _creatureUpgradeTierList.Add(System.Convert.ToInt32(splitData[20]));
            }
        }

        public int no
        {
            get
            {
                return _no;
            }
        }

        public int rank
        {
            get
            {
                return _rank;
            }
        }

        public int mMR
        {
            get
            {
                return _mMR;
            }
        }

        public int ladderScore
        {
            get
            {
                return _ladderScore;
            }
        }

        public int leagueNo
        {
            get
            {
                return _leagueNo;
            }
        }

        /// <summary>
        /// Returns the stored list itself, so a caller's changes are visible to every later reader
        /// of this row.
        /// </summary>
        public List<int> creatureNoList
        {
            get
            {
                return _creatureNoList;
            }
        }

        public List<int> creatureLevelList
        {
            get
            {
                return _creatureLevelList;
            }
        }

        public List<int> creatureSkillLevelList
        {
            get
            {
                return _creatureSkillLevelList;
            }
        }

        public List<int> creatureUpgradeTierList
        {
            get
            {
                return _creatureUpgradeTierList;
            }
        }
    }
}
