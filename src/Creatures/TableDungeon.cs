/*
 * Loads a tab-separated dungeon table from a Unity text resource into a dictionary keyed by each
 * row's number, then overlays text from a per-language file. The static accessors read through the
 * singleton instance. GetData, GetSheet, GetDungeonName, GetDungeonDifficulty and
 * GetDungeonDescription first call ReloadStringSheet when StringTableLoader's current language
 * differs from the one last loaded. ReloadStringSheet passes each localized row to the matching
 * TableDungeonData through ChangeLocalizeData. ComposeRandomArea uses the accessors to build the
 * sequence of area numbers for a dungeon run, either by random picks or in table order depending
 * on the dungeon type.
 */
using UnityEngine;
using System.Collections.Generic;
namespace Creatures{
	internal class TableDungeon : GSingleton<TableDungeon>{
		/// <summary>
		/// Starts as NONE, so the first reload with a real language always proceeds. It records the
		/// language currently applied to the rows.
		/// </summary>
		Language _localize = Language.NONE;
		/// <summary>
		/// Maps a row key to that row's localized columns, with the key column left out. It is
		/// rebuilt from scratch on every language change.
		/// </summary>
		Dictionary<int, List<string>> _stringSheet = new Dictionary<int, List<string>>();
		/// <summary>
		/// Keyed by data.no. A duplicate row number makes Dictionary.Add throw while the
		/// constructor runs.
		/// </summary>
		Dictionary<int, TableDungeonData> _sheet = new Dictionary<int, TableDungeonData> ();
		public TableDungeon(){
			TextAsset file = (TextAsset)ResourceLoader.LoadResource("TableData/201_Dungeon", typeof(TextAsset));
			string[] temp = file.text.Split('\n');
			// Starting at 1 skips the header row of the sheet.
			for(int i=1;i<temp.Length;++i){
				// Splitting on '\r' and keeping the first piece strips the carriage return that
				// CRLF line endings leave at the end of each row.
				string[] temp2 = temp[i].Split(new char[]{'\r'});
				string[] temp3 = temp2[0].Split(new char[]{'\t'});
				// Skips rows with at most one column. For example, the empty string after a
				// trailing '\n' splits to [""], which has length 1.
				if(temp3.Length <= 1) continue;
				TableDungeonData data = new TableDungeonData(temp3);
				_sheet.Add(data.no, data);
			}
			// Must run after _sheet is filled, because ReloadStringSheet writes into _sheet[key]
			// for every localized row.
			ReloadStringSheet(StringTableLoader.instance.curLanguage);
		}
		public Language localize{
			get{return _localize;}
		}
		/// <summary>
		/// Only counts rows, so it skips the language check.
		/// </summary>
		public static int GetTableCount(){
			return instance._sheet.Count;
		}
		public static TableDungeonData GetData(int tableNo){
			// Lazy refresh, so callers always receive rows carrying the current language's
			// strings.
			if(instance.localize != StringTableLoader.instance.curLanguage){
				instance.ReloadStringSheet(StringTableLoader.instance.curLanguage);
			}
			return instance._sheet[tableNo];
		}
		public static Dictionary<int, TableDungeonData> GetSheet(){
			if(instance.localize != StringTableLoader.instance.curLanguage){
				instance.ReloadStringSheet(StringTableLoader.instance.curLanguage);
			}
			return instance._sheet;
		}
		/// <summary>
		/// Every per-field getter below follows this pattern. A missing key only logs an error; the
		/// indexer on the next line then throws KeyNotFoundException.
		/// </summary>
		public static int GetNo(int tableNo){
			if(!instance._sheet.ContainsKey(tableNo)){
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return instance._sheet[tableNo].no;
		}
		/// <summary>
		/// The name is localized, so the string sheet is refreshed before the field is read.
		/// </summary>
		public static string GetDungeonName(int tableNo){
			if(!instance._sheet.ContainsKey(tableNo)){
				Debug.LogError("The key is not valid : " + tableNo);
			}
			if(instance.localize != StringTableLoader.instance.curLanguage){
				instance.ReloadStringSheet(StringTableLoader.instance.curLanguage);
			}
			return instance._sheet[tableNo].dungeonName;
		}
		/// <summary>
		/// Like the name, the difficulty text is refreshed for the current language before it is
		/// read.
		/// </summary>
		public static string GetDungeonDifficulty(int tableNo){
			if(!instance._sheet.ContainsKey(tableNo)){
				Debug.LogError("The key is not valid : " + tableNo);
			}
			if(instance.localize != StringTableLoader.instance.curLanguage){
				instance.ReloadStringSheet(StringTableLoader.instance.curLanguage);
			}
			return instance._sheet[tableNo].dungeonDifficulty;
		}
		public static DungeonType GetType(int tableNo){
			if(!instance._sheet.ContainsKey(tableNo)){
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return instance._sheet[tableNo].type;
		}
		public static int GetDungeonOpenRank(int tableNo){
			if(!instance._sheet.ContainsKey(tableNo)){
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return instance._sheet[tableNo].dungeonOpenRank;
		}
		public static int GetRequireVipGrade(int tableNo){
			if(!instance._sheet.ContainsKey(tableNo)){
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return instance._sheet[tableNo].requireVipGrade;
		}
		public static ElementalType GetElemental(int tableNo){
			if(!instance._sheet.ContainsKey(tableNo)){
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return instance._sheet[tableNo].elemental;
		}
		public static int GetDungeonLevel(int tableNo){
			if(!instance._sheet.ContainsKey(tableNo)){
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return instance._sheet[tableNo].dungeonLevel;
		}
		public static int GetReqAp(int tableNo){
			if(!instance._sheet.ContainsKey(tableNo)){
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return instance._sheet[tableNo].reqAp;
		}
		public static int GetRegionNo(int tableNo){
			if(!instance._sheet.ContainsKey(tableNo)){
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return instance._sheet[tableNo].regionNo;
		}
		public static int GetAreaCount(int tableNo){
			if(!instance._sheet.ContainsKey(tableNo)){
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return instance._sheet[tableNo].areaCount;
		}
		public static int GetLinkedDungeonNo(int tableNo){
			if(!instance._sheet.ContainsKey(tableNo)){
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return instance._sheet[tableNo].linkedDungeonNo;
		}
		public static List<int> GetAreaNoList(int tableNo){
			if(!instance._sheet.ContainsKey(tableNo)){
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return instance._sheet[tableNo].areaNoList;
		}
		/// <summary>
		/// order is a zero-based index into areaNoList. A value outside 0..Count-1 throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		public static int GetAreaNoByOrder(int tableNo, int order){
			if(!instance._sheet.ContainsKey(tableNo)){
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return instance._sheet[tableNo].areaNoList[order];
		}
		public static List<int> GetLastAreaNoList(int tableNo){
			if(!instance._sheet.ContainsKey(tableNo)){
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return instance._sheet[tableNo].lastAreaNoList;
		}
		/// <summary>
		/// Same indexing rule as GetAreaNoByOrder, but applied to the list of candidate final
		/// areas.
		/// </summary>
		public static int GetLastAreaNoByOrder(int tableNo, int order){
			if(!instance._sheet.ContainsKey(tableNo)){
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return instance._sheet[tableNo].lastAreaNoList[order];
		}
		public static string GetDungeonFolder(int tableNo){
			if(!instance._sheet.ContainsKey(tableNo)){
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return instance._sheet[tableNo].dungeonFolder;
		}
		public static string GetDungeonBg(int tableNo){
			if(!instance._sheet.ContainsKey(tableNo)){
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return instance._sheet[tableNo].dungeonBg;
		}
		public static string GetDungeonTileName(int tableNo){
			if(!instance._sheet.ContainsKey(tableNo)){
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return instance._sheet[tableNo].dungeonTileName;
		}
		public static string GetFieldIllustImg(int tableNo){
			if(!instance._sheet.ContainsKey(tableNo)){
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return instance._sheet[tableNo].fieldIllustImg;
		}
		public static string GetPreDungeonDialogue(int tableNo){
			if(!instance._sheet.ContainsKey(tableNo)){
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return instance._sheet[tableNo].preDungeonDialogue;
		}
		public static string GetPreBossDialogue(int tableNo){
			if(!instance._sheet.ContainsKey(tableNo)){
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return instance._sheet[tableNo].preBossDialogue;
		}
		public static string GetPostBossDialogue(int tableNo){
			if(!instance._sheet.ContainsKey(tableNo)){
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return instance._sheet[tableNo].postBossDialogue;
		}
		public static string GetPostDungeonDialogue(int tableNo){
			if(!instance._sheet.ContainsKey(tableNo)){
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return instance._sheet[tableNo].postDungeonDialogue;
		}
		public static string GetDungeonBgmName(int tableNo){
			if(!instance._sheet.ContainsKey(tableNo)){
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return instance._sheet[tableNo].dungeonBgmName;
		}
		public static int GetCreatureExp(int tableNo){
			if(!instance._sheet.ContainsKey(tableNo)){
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return instance._sheet[tableNo].creatureExp;
		}
		public static TutorialNo GetGameTutorialNo(int tableNo){
			if(!instance._sheet.ContainsKey(tableNo)){
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return instance._sheet[tableNo].gameTutorialNo;
		}
		public static string GetGameTutorialFile(int tableNo){
			if(!instance._sheet.ContainsKey(tableNo)){
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return instance._sheet[tableNo].gameTutorialFile;
		}
		public static string GetDungeonBannerBoardName(int tableNo){
			if(!instance._sheet.ContainsKey(tableNo)){
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return instance._sheet[tableNo].dungeonBannerBoardName;
		}
		public static string GetDungeonBossPotraitBoardName(int tableNo){
			if(!instance._sheet.ContainsKey(tableNo)){
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return instance._sheet[tableNo].dungeonBossPotraitBoardName;
		}
		public static int GetDungeonSkillForMove(int tableNo){
			if(!instance._sheet.ContainsKey(tableNo)){
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return instance._sheet[tableNo].dungeonSkillForMove;
		}
		public static List<int> GetDungeonBuffList(int tableNo){
			if(!instance._sheet.ContainsKey(tableNo)){
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return instance._sheet[tableNo].dungeonBuffList;
		}
		/// <summary>
		/// order indexes dungeonBuffList from zero, with the same range rule as the area lists.
		/// </summary>
		public static int GetDungeonBuffByOrder(int tableNo, int order){
			if(!instance._sheet.ContainsKey(tableNo)){
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return instance._sheet[tableNo].dungeonBuffList[order];
		}
		/// <summary>
		/// The description is localized, so it gets the same refresh as the name and difficulty.
		/// </summary>
		public static string GetDungeonDescription(int tableNo){
			if(!instance._sheet.ContainsKey(tableNo)){
				Debug.LogError("The key is not valid : " + tableNo);
			}
			if(instance.localize != StringTableLoader.instance.curLanguage){
				instance.ReloadStringSheet(StringTableLoader.instance.curLanguage);
			}
			return instance._sheet[tableNo].dungeonDescription;
		}
		public static int GetEnterCount(int tableNo){
			if(!instance._sheet.ContainsKey(tableNo)){
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return instance._sheet[tableNo].enterCount;
		}
		public static ItemType GetDungeonClearRewardType(int tableNo){
			if(!instance._sheet.ContainsKey(tableNo)){
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return instance._sheet[tableNo].dungeonClearRewardType;
		}
		public static int GetDungeonClearRewardNo(int tableNo){
			if(!instance._sheet.ContainsKey(tableNo)){
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return instance._sheet[tableNo].dungeonClearRewardNo;
		}
		public static int GetDungeonClearRewardAmount(int tableNo){
			if(!instance._sheet.ContainsKey(tableNo)){
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return instance._sheet[tableNo].dungeonClearRewardAmount;
		}
		public static string GetDungeonBannerAddName(int tableNo){
			if(!instance._sheet.ContainsKey(tableNo)){
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return instance._sheet[tableNo].dungeonBannerAddName;
		}
		public static int GetDungeonCreatureReinforce(int tableNo){
			if(!instance._sheet.ContainsKey(tableNo)){
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return instance._sheet[tableNo].dungeonCreatureReinforce;
		}
		public static int GetDungeonCreatureSkillLv(int tableNo){
			if(!instance._sheet.ContainsKey(tableNo)){
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return instance._sheet[tableNo].dungeonCreatureSkillLv;
		}
		public static int GetGoldGradeGold(int tableNo){
			if(!instance._sheet.ContainsKey(tableNo)){
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return instance._sheet[tableNo].goldGradeGold;
		}
		public static int GetSilverGradeGold(int tableNo){
			if(!instance._sheet.ContainsKey(tableNo)){
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return instance._sheet[tableNo].silverGradeGold;
		}
		public static int GetBronzeGradeGold(int tableNo){
			if(!instance._sheet.ContainsKey(tableNo)){
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return instance._sheet[tableNo].bronzeGradeGold;
		}
		/// <summary>
		/// Replaces the localized text of every row listed in the file for nation. It is called
		/// from the constructor and lazily from the text getters.
		/// </summary>
		public void ReloadStringSheet(Language nation){
			// NONE means no language has been chosen yet, so the current strings are kept.
			if(nation == Language.NONE) return;
			// Returns early when the language is unchanged, which keeps the repeated checks in the
			// getters cheap.
			if(_localize == nation) return;
			_localize = nation;
			// Clearing is required because the loop uses Add, which would throw on keys left over
			// from the previous language.
			_stringSheet.Clear();
			// The enum value is appended by name. For a Language member named X, the resource path
			// becomes "TableDataLocalize/201_Dungeon_X".
			string fileName = "TableDataLocalize/201_Dungeon_" + nation;
			TextAsset file = (TextAsset)ResourceLoader.LoadResource(fileName, typeof(TextAsset));
			string[] temp = file.text.Split('\n');
			for(int i=1;i<temp.Length;++i){
				string[] temp2 = temp[i].Split(new char[]{'\r'});
				string[] temp3 = temp2[0].Split(new char[]{'\t'});
				if(temp3.Length <= 1) continue;
				// The first column must be the numeric row key matching data.no. Convert.ToInt32
				// throws FormatException on non-numeric text.
				int key = System.Convert.ToInt32(temp3[0]);
				List<string> localizeStrings = new List<string>();
				// The columns are copied in file order, so localizeStrings[0] is the file's second
				// column. ChangeLocalizeData receives them in that order.
				for(int j = 1; j< temp3.Length; ++j){
					localizeStrings.Add(temp3[j]);
				}
				_stringSheet.Add(key, localizeStrings);
                // The key must already exist in _sheet; a localized row with no base row throws
                // KeyNotFoundException.
                _sheet[key].ChangeLocalizeData(localizeStrings);
			}
		}
        /// <summary>
        /// Returns area numbers in play order; the final entry is drawn from the last-area list
        /// when areaCount is above 1. For example, with areaCount 3 in either mode, two entries
        /// come from areaNoList and one from lastAreaNoList.
        /// </summary>
        public static List<int> ComposeRandomArea(int dungeonNo){
            List<int> result = new List<int>();
            List<int> areaNoList = TableDungeon.GetAreaNoList(dungeonNo);
            int areaCount = TableDungeon.GetAreaCount(dungeonNo);

            // With no areas or no candidates, an empty list is returned and the dungeon type is
            // not consulted.
            if(areaCount == 0 || areaNoList.Count == 0) return result;
            // A single-area dungeon uses only areaNoList[0]; lastAreaNoList is not used in this
            // case.
            if(areaCount == 1) result.Add(areaNoList[0]);
            else if(TableDungeon.GetType(dungeonNo) == DungeonType.RandomArea){
                // Each new Random takes the current seed and then increments it. For example, a
                // tick count of 1000 gives Random(1000), then Random(1001), and so on.
                int seed = System.Environment.TickCount;
                System.Random random = null;
                random = new System.Random(seed++);
                //roulette selection for non-last area (random mode)
                for(int i=0; i<areaCount-1; ++i){
                    // Next(1, Count + 1) yields 1..Count inclusive, and subtracting 1 maps it to
                    // 0..Count-1. For example, Count 3 gives indexes 0, 1 or 2. Nothing is
                    // removed, so the same area can be picked more than once.
                    int index = random.Next(1, areaNoList.Count + 1);
                    result.Add(areaNoList[index-1]);		//preven 0 overflow.
                    // A fresh generator is built for each pick. The generator created in the final
                    // iteration is the one used to choose the last area.
                    random = new System.Random(seed++);
                }
                //find and select last area in the TableArea
                List<int> lastAreaNoList = TableDungeon.GetLastAreaNoList(dungeonNo);
				// Picks uniformly among the candidate final areas. An empty list makes Next(1, 1)
				// return 1, and the access at index 0 then throws.
				int lastIndex = random.Next(1, lastAreaNoList.Count + 1);
                result.Add(lastAreaNoList[lastIndex-1]);
            }
            else if(TableDungeon.GetType(dungeonNo) == DungeonType.InOder){
                // Takes the first areaCount-1 entries of areaNoList in table order. For example,
                // areaCount 4 reads indexes 0, 1 and 2, so areaNoList needs at least areaCount-1
                // entries.
                for(int i=0;i<areaCount-1; ++i){
                    int areaNo = TableDungeon.GetAreaNoByOrder(dungeonNo, i);
                    result.Add(areaNo);
                }
                // In ordered mode the final area is always the first entry of lastAreaNoList.
                result.Add(TableDungeon.GetLastAreaNoByOrder(dungeonNo, 0));
            }
            // For any other dungeon type with more than one area, no branch runs and the list
            // comes back empty.
            return result;
        }
	}
}
