/*
 * Loads the tab-separated daily retention reward table into rows keyed by each row's number, then
 * lays per-language text over those rows from a second table. The constructor parses the main
 * sheet and then calls ReloadStringSheet with the current language, so the rows carry localized
 * strings from the start. Every static getter reads the instance reached through GSingleton. The
 * ones that return a whole row, the sheet or descriptions first compare the stored language with
 * the loader's current one and reload the text when they differ. The reward time, image, type and
 * amount getters read without that check.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Creatures
{
    internal class TableDailyRetentionReward : GSingleton<TableDailyRetentionReward>
    {
        /// <summary>
        /// Language whose text was last loaded into the rows; ReloadStringSheet compares against it
        /// to skip loading the same language twice.
        /// </summary>
        private Language                              _localize;
        /// <summary>
        /// Raw localized columns per row number, rebuilt on each language change; column 0 of the
        /// localized file is used as the key and is not kept in the list.
        /// </summary>
        private Dictionary<int, List<string>>         _stringSheet = new Dictionary<int, List<string>>();
        /// <summary>
        /// Main table keyed by each row's no value; built once in the constructor and read by every
        /// static getter.
        /// </summary>
        private Dictionary<int, TableDailyRetentionRewardData>     _sheet = new Dictionary<int, TableDailyRetentionRewardData>();

        public TableDailyRetentionReward() 
        {
            TextAsset mainData = (TextAsset)ResourceLoader.LoadResource("TableData/527_DailyRetentionReward", typeof(TextAsset));
            // Rows are split on '\n' and row 0 is skipped as a header; a '\r' left by Windows line
            // endings is dropped by keeping only the text before it.
            string[] row = mainData.text.Split('\n');
            for(int i = 1; i < row.Length; i++)
            {
                var col = row[i].Split('\r');
                var col2 = col[0].Split('\t');
                // A row with one column or fewer, such as the empty string after a trailing
                // newline, is skipped instead of parsed.
                if(col2.Length <= 1) {
					continue;
				}
                var data                        = new TableDailyRetentionRewardData(col2);
                // Add throws ArgumentException on a repeated no, so every row number in the sheet
                // must be unique.
                _sheet.Add(data.no, data);
            }

            // Must run after all rows exist, because ReloadStringSheet writes into _sheet entries
            // by key.
            ReloadStringSheet(GSingleton<StringTableLoader>.instance.curLanguage);
        }

        public Language                               localize { get { return _localize; } }

        static public int GetTableCount()
        {
            return GSingleton<TableDailyRetentionReward>.instance._sheet.Count;
        }

	    static public TableDailyRetentionRewardData GetData(int tableNo)
	    {
            // Refreshes the localized text whenever the global language has changed since the last
            // load, so the returned row reflects the current language.
            if (GSingleton<TableDailyRetentionReward>.instance.localize != GSingleton<StringTableLoader>.instance.curLanguage)
            {
                GSingleton<TableDailyRetentionReward>.instance.ReloadStringSheet(GSingleton<StringTableLoader>.instance.curLanguage);
            }

            // There is no key check here: a missing tableNo throws KeyNotFoundException from the
            // indexer.
            return GSingleton<TableDailyRetentionReward>.instance._sheet[tableNo];
	    }

	    static public Dictionary<int, TableDailyRetentionRewardData> GetSheet()
	    {
            if (GSingleton<TableDailyRetentionReward>.instance.localize != GSingleton<StringTableLoader>.instance.curLanguage)
            {
                GSingleton<TableDailyRetentionReward>.instance.ReloadStringSheet(GSingleton<StringTableLoader>.instance.curLanguage);
            }

		    // Returns the dictionary itself, not a copy, so changes a caller makes affect every
		    // later lookup.
		    return GSingleton<TableDailyRetentionReward>.instance._sheet; 
	    }

		static public int GetNo(int tableNo)
		{
			// A missing key is only logged; execution continues, and the indexer below still
			// throws KeyNotFoundException.
			if(!GSingleton<TableDailyRetentionReward>.instance._sheet.ContainsKey(tableNo)) {
				Debug.LogError("The key is not valid : " + tableNo);  
			}

			return GSingleton<TableDailyRetentionReward>.instance._sheet[tableNo].no;
		}
        static public List<string> GetDescriptionList(int tableNo)
        {
            if(!GSingleton<TableDailyRetentionReward>.instance._sheet.ContainsKey(tableNo)) {
                Debug.LogError("The key is not valid : " + tableNo);  
            }

            if (GSingleton<TableDailyRetentionReward>.instance.localize != GSingleton<StringTableLoader>.instance.curLanguage)
            {
                GSingleton<TableDailyRetentionReward>.instance.ReloadStringSheet(GSingleton<StringTableLoader>.instance.curLanguage);
            }

            return GSingleton<TableDailyRetentionReward>.instance._sheet[tableNo].descriptionList;
        }
        static public string GetDescriptionByOrder(int tableNo, int order)
        {
            if(!GSingleton<TableDailyRetentionReward>.instance._sheet.ContainsKey(tableNo)) {
                Debug.LogError("The key is not valid : " + tableNo);  
            }

            if (GSingleton<TableDailyRetentionReward>.instance.localize != GSingleton<StringTableLoader>.instance.curLanguage)
            {
                GSingleton<TableDailyRetentionReward>.instance.ReloadStringSheet(GSingleton<StringTableLoader>.instance.curLanguage);
            }

            // order is a zero-based list index; a value outside the list throws
            // ArgumentOutOfRangeException.
            return GSingleton<TableDailyRetentionReward>.instance._sheet[tableNo].descriptionList[order];
        }
        static public List<int> GetRewardOpenTimeList(int tableNo)
        {
            if(!GSingleton<TableDailyRetentionReward>.instance._sheet.ContainsKey(tableNo)) {
                Debug.LogError("The key is not valid : " + tableNo);  
            }

            // From here down, the reward getters read the row without checking the current
            // language first.
            return GSingleton<TableDailyRetentionReward>.instance._sheet[tableNo].rewardOpenTimeList;
        }
        static public int GetRewardOpenTimeByOrder(int tableNo, int order)
        {
            if(!GSingleton<TableDailyRetentionReward>.instance._sheet.ContainsKey(tableNo)) {
                Debug.LogError("The key is not valid : " + tableNo);  
            }

            return GSingleton<TableDailyRetentionReward>.instance._sheet[tableNo].rewardOpenTimeList[order];
        }
        static public List<int> GetRewardCloseTimeList(int tableNo)
        {
            if(!GSingleton<TableDailyRetentionReward>.instance._sheet.ContainsKey(tableNo)) {
                Debug.LogError("The key is not valid : " + tableNo);  
            }

            return GSingleton<TableDailyRetentionReward>.instance._sheet[tableNo].rewardCloseTimeList;
        }
        static public int GetRewardCloseTimeByOrder(int tableNo, int order)
        {
            if(!GSingleton<TableDailyRetentionReward>.instance._sheet.ContainsKey(tableNo)) {
                Debug.LogError("The key is not valid : " + tableNo);  
            }

            return GSingleton<TableDailyRetentionReward>.instance._sheet[tableNo].rewardCloseTimeList[order];
        }
        static public List<string> GetRewardImageList(int tableNo)
        {
            if(!GSingleton<TableDailyRetentionReward>.instance._sheet.ContainsKey(tableNo)) {
                Debug.LogError("The key is not valid : " + tableNo);  
            }

            return GSingleton<TableDailyRetentionReward>.instance._sheet[tableNo].rewardImageList;
        }
        static public string GetRewardImageByOrder(int tableNo, int order)
        {
            if(!GSingleton<TableDailyRetentionReward>.instance._sheet.ContainsKey(tableNo)) {
                Debug.LogError("The key is not valid : " + tableNo);  
            }

            return GSingleton<TableDailyRetentionReward>.instance._sheet[tableNo].rewardImageList[order];
        }
        static public List<ItemType> GetRewardTypeList(int tableNo)
        {
            if(!GSingleton<TableDailyRetentionReward>.instance._sheet.ContainsKey(tableNo)) {
                Debug.LogError("The key is not valid : " + tableNo);  
            }

            return GSingleton<TableDailyRetentionReward>.instance._sheet[tableNo].rewardTypeList;
        }
        static public ItemType GetRewardTypeByOrder(int tableNo, int order)
        {
            if(!GSingleton<TableDailyRetentionReward>.instance._sheet.ContainsKey(tableNo)) {
                Debug.LogError("The key is not valid : " + tableNo);  
            }

            return GSingleton<TableDailyRetentionReward>.instance._sheet[tableNo].rewardTypeList[order];
        }
        static public List<int> GetRewardAmountList(int tableNo)
        {
            if(!GSingleton<TableDailyRetentionReward>.instance._sheet.ContainsKey(tableNo)) {
                Debug.LogError("The key is not valid : " + tableNo);  
            }

            return GSingleton<TableDailyRetentionReward>.instance._sheet[tableNo].rewardAmountList;
        }
        static public int GetRewardAmountByOrder(int tableNo, int order)
        {
            if(!GSingleton<TableDailyRetentionReward>.instance._sheet.ContainsKey(tableNo)) {
                Debug.LogError("The key is not valid : " + tableNo);  
            }

            return GSingleton<TableDailyRetentionReward>.instance._sheet[tableNo].rewardAmountList[order];
        }
    

        public void ReloadStringSheet(Language nation)
        {
            // Language.None never triggers a load, and asking for the language already loaded
            // returns without reading the file.
            if (nation == Language.None) return;
            if (_localize == nation) return;

            _localize = nation;
            // Cleared before reading, so that the Add below does not collide with keys from the
            // previously loaded language.
            _stringSheet.Clear();

            // The enum member's name is appended to form the resource path, so each language needs
            // its own text asset named that way.
            string path = "TableDataLocalize/527_DailyRetentionReward_" + nation.ToString();
            TextAsset mainData = (TextAsset)ResourceLoader.LoadResource(path, typeof(TextAsset));
            string[] row = mainData.text.Split('\n');
            for(int i = 1; i < row.Length; i++)
            {
                var col = row[i].Split('\r');
                var col2 = col[0].Split('\t');
                if(col2.Length <= 1) {
					continue;
				}
                // For a row "3\tFoo\tBar" the key is 3 and strings is ["Foo", "Bar"]; a
                // non-numeric first column makes Convert.ToInt32 throw FormatException.
                int key = System.Convert.ToInt32(col2[0]);
                var strings = new List<string>();
                for(int j = 1; j < col2.Length; j++) {
                    strings.Add(col2[j]);
                }
                _stringSheet.Add(key, strings);
                // The key must already exist in the main sheet, or the indexer throws
                // KeyNotFoundException; a repeated key within this file makes the Add above throw
                // first.
                _sheet[key].ChangeLocalizeData(strings);
            }
        }

    }
}
