/*
 * Loads the tab-separated region table from a text resource into a dictionary keyed by region
 * number, then overlays localized region names from a per-language table. TableRegionData turns
 * one row into fields by fixed column position, and TableRegion builds all rows in its constructor
 * before calling ReloadStringSheet for the current language. The static getters look up a row by
 * number through the shared instance. GetData, GetSheet and GetRegionName first reload names when
 * the current language differs from the last one loaded, while the other getters read the rows as
 * they stand. ReloadStringSheet writes into row objects that already exist, so the main table must
 * be built first.
 */
using UnityEngine;
using System.Collections.Generic;


namespace Creatures
{
    //-------------------------------------------------------------------------
    //	200 region_ data structure
    //-------------------------------------------------------------------------
    public class TableRegionData
    {   
        protected int                               _no;
        protected RegionType                        _type;
        protected string                            _regionName;
        protected int                               _linkedRegionNo;
        protected int                               _clearRewardGem;
        protected int                               _dungeonCount;
        protected int                               _startDungeonNo;
        protected int                               _activePeriod;
        protected string                            _regionBG;
        protected string                            _bannerImg;
        protected string                            _bannerBoardName;
        protected ElementalType                     _elemental;
        /// <summary>
        /// Holds up to five event quest ids taken from columns 12 to 16, with "-1" slots skipped,
        /// so list positions are compacted: columns "5","-1","7","-1","-1" give [5, 7], and index 1
        /// is the value from column 14.
        /// </summary>
        protected List<int>                         _eventQuestList = new List<int>();
        
        /// <summary>
        /// Needs at least 17 columns, or indexing throws IndexOutOfRangeException; a non-numeric
        /// value in any numeric column throws FormatException. The casts to RegionType and
        /// ElementalType accept any integer without checking it against the enum.
        /// </summary>
        public TableRegionData(string[] splitData)
        {
            _no = System.Convert.ToInt32(splitData[0]);
            _type = (RegionType)System.Convert.ToInt32(splitData[1]);
            _regionName = splitData[2];
            _linkedRegionNo = System.Convert.ToInt32(splitData[3]);
            _clearRewardGem = System.Convert.ToInt32(splitData[4]);
            _dungeonCount = System.Convert.ToInt32(splitData[5]);
            _startDungeonNo = System.Convert.ToInt32(splitData[6]);
            _activePeriod = System.Convert.ToInt32(splitData[7]);
            _regionBG = splitData[8];
            _bannerImg = splitData[9];
            _bannerBoardName = splitData[10];
            _elemental = (ElementalType)System.Convert.ToInt32(splitData[11]);
            // Only text exactly equal to "-1" marks an empty slot; any other text is parsed as a
            // quest id.
            if(splitData[12] != "-1")
            {
                _eventQuestList.Add(System.Convert.ToInt32(splitData[12]));
            }
            if(splitData[13] != "-1")
            {
                _eventQuestList.Add(System.Convert.ToInt32(splitData[13]));
            }
            if(splitData[14] != "-1")
            {
                _eventQuestList.Add(System.Convert.ToInt32(splitData[14]));
            }
            if(splitData[15] != "-1")
            {
                _eventQuestList.Add(System.Convert.ToInt32(splitData[15]));
            }
            if(splitData[16] != "-1")
            {
                _eventQuestList.Add(System.Convert.ToInt32(splitData[16]));
            }
        }

        public int                                              no { get{ return _no;} }
        public RegionType                                       type { get{ return _type;} }
        public string                                           regionName { get{ return _regionName;} }
        public int                                              linkedRegionNo { get{ return _linkedRegionNo;} }
        public int                                              clearRewardGem { get{ return _clearRewardGem;} }
        public int                                              dungeonCount { get{ return _dungeonCount;} }
        public int                                              startDungeonNo { get{ return _startDungeonNo;} }
        public int                                              activePeriod { get{ return _activePeriod;} }
        public string                                           regionBG { get{ return _regionBG;} }
        public string                                           bannerImg { get{ return _bannerImg;} }
        public string                                           bannerBoardName { get{ return _bannerBoardName;} }
        public ElementalType                                    elemental { get{ return _elemental;} }
        /// <summary>
        /// Returns the stored list itself, so a caller that changes it changes the table for every
        /// later reader.
        /// </summary>
        public List<int>                                        eventQuestList{ get{ return _eventQuestList;} }


        /// <summary>
        /// Only index 0 of the localized row is used and replaces the name in place; any further
        /// localized columns are ignored here, and an empty list throws.
        /// </summary>
        public void ChangeLocalizeData(List<string> localizeString)
        {
            _regionName = localizeString[0];
        }
    }
    
    //-------------------------------------------------------------------------
	//	200_region_ data table
	//-------------------------------------------------------------------------
	class TableRegion : GSingleton<TableRegion>
	{
		/// <summary>
		/// Language whose names were last written into the rows; ReloadStringSheet compares against
		/// it to skip repeat loads.
		/// </summary>
		private Language                                        _localize;
		/// <summary>
		/// Localized columns per region number, holding every column after the key in file order.
		/// </summary>
		private Dictionary<int, List<string>>                   _stringSheet = new Dictionary<int, List<string>>();
        private Dictionary<int, TableRegionData>                _sheet = new Dictionary<int, TableRegionData>();


		public TableRegion()
		{
			// The resource is split into lines on '\n'; the header line at index 0 is skipped by
			// starting the loop at 1.
			TextAsset td = (TextAsset)ResourceLoader.LoadResource("TableData/200_Region", typeof(TextAsset));
			string[] rowTexts = td.text.Split('\n');

			// first row is just schema
			for(int Loop = 1; Loop < rowTexts.Length; Loop++)
            {
                // Taking the first piece of a split on '\r' drops the carriage return of CRLF line
                // endings, so "3\t1\t...\r" becomes "3\t1\t...".
                string[] row = rowTexts[Loop].Split('\r');
                // A line with no tab, such as the empty string after a final newline, splits to a
                // single element and is skipped by the next check.
                string[] temp = row[0].Split('\t');
                // null row 
                if(temp.Length <= 1) continue;
                          
                // insert data into row
                TableRegionData tableData = new TableRegionData(temp);
                // Add throws ArgumentException if two rows share a region number.
                _sheet.Add(tableData.no, tableData);
            }

            // start localize
            ReloadStringSheet(StringTableLoader.instance.curLanguage);
		}

        public Language                                         localize { get{ return _localize;} }
        public static int                                       GetTableCount() { return instance._sheet.Count; }
        /// <summary>
        /// A missing key throws KeyNotFoundException with no log, unlike the per-field getters
        /// below.
        /// </summary>
        public static TableRegionData                           GetData(int tableNo) {  if(instance.localize != StringTableLoader.instance.curLanguage)  instance.ReloadStringSheet(StringTableLoader.instance.curLanguage); return instance._sheet[tableNo]; }
        public static Dictionary<int, TableRegionData>          GetSheet() { if(instance.localize != StringTableLoader.instance.curLanguage)  instance.ReloadStringSheet(StringTableLoader.instance.curLanguage); return instance._sheet; }
        /// <summary>
        /// Each per-field getter logs an error for an unknown key but still indexes the dictionary,
        /// so the call then throws KeyNotFoundException; the log only records the bad number first.
        /// </summary>
        public static int                                       GetNo(int tableNo)
        { 
            if(!instance._sheet.ContainsKey(tableNo))
                Debug.LogError("The key is not valid : " + tableNo);
            return instance._sheet[tableNo].no; 
        }
        public static RegionType                               GetType(int tableNo)
        { 
            if(!instance._sheet.ContainsKey(tableNo))
                Debug.LogError("The key is not valid : " + tableNo);
            return instance._sheet[tableNo].type; 
        }
        public static string                                    GetRegionName(int tableNo)
        { 
            if(!instance._sheet.ContainsKey(tableNo))
                Debug.LogError("The key is not valid : " + tableNo);
            
            // The name is the only field rewritten by localization, so this getter refreshes the
            // language before reading it.
            if(instance.localize != StringTableLoader.instance.curLanguage)
                instance.ReloadStringSheet(StringTableLoader.instance.curLanguage);
            
            return instance._sheet[tableNo].regionName; 
        }
        public static int                                       GetLinkedRegionNo(int tableNo)
        { 
            if(!instance._sheet.ContainsKey(tableNo))
                Debug.LogError("The key is not valid : " + tableNo);
            return instance._sheet[tableNo].linkedRegionNo; 
        }
        public static int                                       GetClearRewardGem(int tableNo)
        { 
            if(!instance._sheet.ContainsKey(tableNo))
                Debug.LogError("The key is not valid : " + tableNo);
            return instance._sheet[tableNo].clearRewardGem; 
        }
        public static int                                       GetDungeonCount(int tableNo)
        { 
            if(!instance._sheet.ContainsKey(tableNo))
                Debug.LogError("The key is not valid : " + tableNo);
            return instance._sheet[tableNo].dungeonCount; 
        }
        public static int                                       GetStartDungeonNo(int tableNo)
        { 
            if(!instance._sheet.ContainsKey(tableNo))
                Debug.LogError("The key is not valid : " + tableNo);
            return instance._sheet[tableNo].startDungeonNo; 
        }
        public static int                                       GetActivePeriod(int tableNo)
        { 
            if(!instance._sheet.ContainsKey(tableNo))
                Debug.LogError("The key is not valid : " + tableNo);
            return instance._sheet[tableNo].activePeriod; 
        }
        public static string                                    GetRegionBG(int tableNo)
        { 
            if(!instance._sheet.ContainsKey(tableNo))
                Debug.LogError("The key is not valid : " + tableNo);
            return instance._sheet[tableNo].regionBG; 
        }
        public static string                                    GetBannerImg(int tableNo)
        { 
            if(!instance._sheet.ContainsKey(tableNo))
                Debug.LogError("The key is not valid : " + tableNo);
            return instance._sheet[tableNo].bannerImg; 
        }
        public static string                                    GetBannerBoardName(int tableNo)
        { 
            if(!instance._sheet.ContainsKey(tableNo))
                Debug.LogError("The key is not valid : " + tableNo);
            return instance._sheet[tableNo].bannerBoardName; 
        }
        public static ElementalType                             GetElemental(int tableNo)
        { 
            if(!instance._sheet.ContainsKey(tableNo))
                Debug.LogError("The key is not valid : " + tableNo);
            return instance._sheet[tableNo].elemental; 
        }
        public static List<int>                                 GetEventQuestList(int tableNo)
        { 
            if(!instance._sheet.ContainsKey(tableNo))
                Debug.LogError("The key is not valid : " + tableNo);
            // Like the eventQuestList property, this hands out the stored list rather than a copy.
            return instance._sheet[tableNo].eventQuestList; 
        }       
        public static int                                       GetEventQuestByOrder(int tableNo, int order)
        { 
            if(!instance._sheet.ContainsKey(tableNo))
                Debug.LogError("The key is not valid : " + tableNo);
            // order indexes the compacted list, not the source column; an order at or past the
            // list's count throws ArgumentOutOfRangeException.
            return instance._sheet[tableNo].eventQuestList[order];
        }

		//-------------------------------------------------------------------------
		//	Localize
		//-------------------------------------------------------------------------
		public void ReloadStringSheet(Language nation)
		{
			// Language.None leaves the current names and _localize unchanged.
			if(Language.None == nation)  return;
			
			// 既にそのLanguageならば、都度ロードしない
			if(_localize == nation) return;
			
			// Recorded before loading, and the string sheet is cleared so the Add calls below
			// cannot collide with keys from a previous language.
			_localize = nation;
			_stringSheet.Clear();
			
			// The enum name is appended to the path, so a value named English would load
			// TableDataLocalize/200_Region_English.
			string resPath = "TableDataLocalize/200_Region" + "_" + nation.ToString();
			TextAsset td = (TextAsset)ResourceLoader.LoadResource(resPath, typeof(TextAsset));
			string[] rowTexts = td.text.Split('\n');

			// first row is just schema
			for(int Loop = 1; Loop < rowTexts.Length; Loop++)
			{
				string[] row = rowTexts[Loop].Split('\r');
				string[] temp = row[0].Split('\t');
				// null row
				if(temp.Length <= 1) continue;
				
				
				// Column 0 is the region number; the remaining columns are copied in order, so
				// localizeData[0] is column 1, the name that ChangeLocalizeData reads.
				int keyNo = System.Convert.ToInt32(temp[0]);
				List<string> localizeData = new List<string>();
				
				
				for(int i=1; i< temp.Length; i++)
				{
					localizeData.Add(temp[i]);
				}
				
				// Throws ArgumentException if the localized file repeats a region number.
				_stringSheet.Add(keyNo, localizeData);
				// A number in the localized file that is missing from the main table throws
				// KeyNotFoundException; regions absent from the localized file keep the name from
				// the previous load or from the main table.
				_sheet[keyNo].ChangeLocalizeData(localizeData);
			}
		}
    }
}
