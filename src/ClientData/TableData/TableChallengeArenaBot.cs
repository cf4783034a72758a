/*
 * Holds one parsed row of the challenge arena bot table: a row number, a wave count, and up to
 * four creature slots of four columns each. The constructor spreads each slot's creature number,
 * level, skill level and upgrade tier into four parallel lists, skipping any cell equal to "-1".
 */
namespace Creatures
{
    using UnityEngine;
    using System.Collections.Generic;
    
    /// <summary>
    /// 챌린지 아레나 봇 데이터 클래스
    /// </summary>
    public class TableChallengeArenaBotData
    {
        //---------------------------------------------------------------------
        // Field
        //---------------------------------------------------------------------
        protected int                           _no;
        protected int                           _waveCount;
        protected List<int>                     _creatureNoList      = new List<int>();
        protected List<int>                     _creatureLevelList    = new List<int>();
        protected List<int>                     _creatureSkillLevelList = new List<int>();
        protected List<int>                     _creatureUpgradeTierList = new List<int>();

        //---------------------------------------------------------------------
        // Constructor
        //---------------------------------------------------------------------
        public TableChallengeArenaBotData(string[] splitData)
        {
            // Needs at least 18 columns. Fewer throws IndexOutOfRangeException, and a non-numeric
            // cell makes Convert.ToInt32 throw FormatException.
            _no = System.Convert.ToInt32(splitData[0]);
            _waveCount = System.Convert.ToInt32(splitData[1]);
            // Columns 2–5, 6–9, 10–13 and 14–17 each describe one creature. The four lists share
            // an index only while whole slots are filled or emptied together. For example, a first
            // slot of 2001, 30, 5, 2 and a second slot of -1 in all four cells leaves each list
            // with one entry at index 0.
            if (splitData[2] != "-1") { _creatureNoList.Add(System.Convert.ToInt32(splitData[2])); }
            if (splitData[3] != "-1") { _creatureLevelList.Add(System.Convert.ToInt32(splitData[3])); }
            if (splitData[4] != "-1") { _creatureSkillLevelList.Add(System.Convert.ToInt32(splitData[4])); }
            if (splitData[5] != "-1") { _creatureUpgradeTierList.Add(System.Convert.ToInt32(splitData[5])); }
            if (splitData[6] != "-1") { _creatureNoList.Add(System.Convert.ToInt32(splitData[6])); }
            if (splitData[7] != "-1") { _creatureLevelList.Add(System.Convert.ToInt32(splitData[7])); }
            if (splitData[8] != "-1") { _creatureSkillLevelList.Add(System.Convert.ToInt32(splitData[8])); }
            if (splitData[9] != "-1") { _creatureUpgradeTierList.Add(System.Convert.ToInt32(splitData[9])); }
            if (splitData[10] != "-1") { _creatureNoList.Add(System.Convert.ToInt32(splitData[10])); }
            if (splitData[11] != "-1") { _creatureLevelList.Add(System.Convert.ToInt32(splitData[11])); }
            if (splitData[12] != "-1") { _creatureSkillLevelList.Add(System.Convert.ToInt32(splitData[12])); }
            if (splitData[13] != "-1") { _creatureUpgradeTierList.Add(System.Convert.ToInt32(splitData[13])); }
            if (splitData[14] != "-1") { _creatureNoList.Add(System.Convert.ToInt32(splitData[14])); }
            if (splitData[15] != "-1") { _creatureLevelList.Add(System.Convert.ToInt32(splitData[15])); }
            if (splitData[16] != "-1") { _creatureSkillLevelList.Add(System.Convert.ToInt32(splitData[16])); }
            if (splitData[17] != "-1") { _creatureUpgradeTierList.Add(System.Convert.ToInt32(splitData[17])); }
        }

        //---------------------------------------------------------------------
        // Property
        //---------------------------------------------------------------------
        public int              no                      { get { return _no; } }
        public int              waveCount               { get { return _waveCount;} }
        /// <summary>
        /// Each list property returns the stored list itself, so edits made by callers change this
        /// row.
        /// </summary>
        public List<int>        creatureNoList           { get { return _creatureNoList; } }
        public List<int>        creatureLevelList         { get { return _creatureLevelList; } }
        public List<int>        creatureSkillLevelList     { get { return _creatureSkillLevelList; } }
        public List<int>        creatureUpgradeTierList     { get { return _creatureUpgradeTierList; } }
    }
}
