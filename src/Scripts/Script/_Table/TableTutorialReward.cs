/*
 * Turns one tab-separated tutorial reward row into a TableTutorialRewardData holding a number, a
 * name, a tutorial type, up to four rewards and a description. Each reward is spread over three
 * lists: types, item numbers and amounts. ChangeLocalizeData later replaces the name and
 * description with localized text.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.Collections.Generic;
using UnityEngine;
using Creatures;

namespace Creatures
{
    public class TableTutorialRewardData
    {
        protected int _no; //고유번호
        protected string _name; //이름
        protected TutorialNo _tutorialType; //투토리얼종류
        /// <summary>
        /// The three reward lists are filled in parallel from column triples, so index i of each
        /// list normally describes one reward.
        /// </summary>
        protected List<ItemType> _rewardTypeList = new List<ItemType>();
        protected List<int> _rewardNoList = new List<int>();
        protected List<int> _rewardAmountList = new List<int>();
        protected string _tutorialDescription; //투토리얼설명
        
        public TableTutorialRewardData(string[] splitData)
        {
            _no = Convert.ToInt32(splitData[0]);
            _name = splitData[1];
            _tutorialType = (TutorialNo)Convert.ToInt32(splitData[2]);
            // Columns 3-5, 6-8, 9-11 and 12-14 are four (type, no, amount) slots, and each field
            // is skipped on its own when its text is exactly -1. Example: slot one holding 2, 100,
            // 5 with the rest all -1 gives the lists [2], [100] and [5]. A -1 in only part of a
            // slot leaves the lists with different lengths.
            if(splitData[3] != "-1")
            {
                _rewardTypeList.Add((ItemType)Convert.ToInt32(splitData[3]));
            }
            if(splitData[4] != "-1")
            {
                _rewardNoList.Add(Convert.ToInt32(splitData[4]));
            }
            if(splitData[5] != "-1")
            {
                _rewardAmountList.Add(Convert.ToInt32(splitData[5]));
            }
            if(splitData[6] != "-1")
            {
                _rewardTypeList.Add((ItemType)Convert.ToInt32(splitData[6]));
            }
            if(splitData[7] != "-1")
            {
                _rewardNoList.Add(Convert.ToInt32(splitData[7]));
            }
            if(splitData[8] != "-1")
            {
                _rewardAmountList.Add(Convert.ToInt32(splitData[8]));
            }
            if(splitData[9] != "-1")
            {
                _rewardTypeList.Add((ItemType)Convert.ToInt32(splitData[9]));
            }
            if(splitData[10] != "-1")
            {
                _rewardNoList.Add(Convert.ToInt32(splitData[10]));
            }
            if(splitData[11] != "-1")
            {
                _rewardAmountList.Add(Convert.ToInt32(splitData[11]));
            }
            if(splitData[12] != "-1")
            {
                _rewardTypeList.Add((ItemType)Convert.ToInt32(splitData[12]));
            }
            if(splitData[13] != "-1")
            {
                _rewardNoList.Add(Convert.ToInt32(splitData[13]));
            }
            if(splitData[14] != "-1")
            {
                _rewardAmountList.Add(Convert.ToInt32(splitData[14]));
            }
            // The description comes from column 15, so a row needs sixteen fields.
            _tutorialDescription = splitData[15];
        }

        
        public int no { get { return _no; } }
        public string name { get { return _name; } }
        public TutorialNo tutorialType { get { return _tutorialType; } }
        public List<ItemType> rewardTypeList { get { return _rewardTypeList; } }
        public List<int> rewardNoList { get { return _rewardNoList; } }
        public List<int> rewardAmountList { get { return _rewardAmountList; } }
        public string tutorialDescription { get { return _tutorialDescription; } }

        
        /// <summary>
        /// Entry 0 replaces the name and entry 1 the description; a shorter list throws.
        /// </summary>
        public void ChangeLocalizeData(List<string> localizeString)
        {
            _name = localizeString[0];
            _tutorialDescription = localizeString[1];
        }
    }
}
