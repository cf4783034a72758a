/*
 * Loads the main quest table from a tab-separated text resource into row objects keyed by quest
 * number, then overwrites each row's text fields with strings from a per-language resource.
 * TableMainQuest is reached through GSingleton. Its constructor parses every base row first, then
 * calls ReloadStringSheet for the current language, which rewrites name, target description,
 * description and NPC name on the existing rows. The static getters for localized text (GetData,
 * GetSheet, GetName, GetQuestTargetDescription, GetQuestDescription, GetNPCName) reload first when
 * the cached language differs from StringTableLoader's current language; the other getters read
 * the stored rows as they are. Row objects are shared, so a reload also changes rows a caller
 * already holds.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Creatures
{	 
	/// <summary>
	/// One parsed table row: cells 0 to 16 are single fields, cells 17 to 28 are four reward slots
	/// of (type, number, amount), and cell 29 is the contents view.
	/// </summary>
	public class TableMainQuestData
	{
		protected int _no;
		protected string _name;
        protected int _tier;
		protected QuestType _type;
		protected QuestFunction _questFunc;
		protected int _functionNo;
		protected int _functionValue;
		protected int _linkedQuestNo;
		protected string _questDialogStart;
		protected string _questDialogEnd;
		protected string _questIllustName;
        protected string _questIllustAtlasName;
        protected string _questIconName;
        protected string _questIconAtlasName;
		protected string _questTargetDescription;
		protected string _questDescription;
		protected string _nPCName;
        protected ContentsType _contentsView;

        /// <summary>
        /// These three lists are filled independently, each only from cells that are not "-1", so
        /// an index lines up across them only when the same slots are filled in all three. Example:
        /// slots 1 and 3 set and slot 2 all "-1" gives two entries per list, and index 1 holds slot
        /// 3.
        /// </summary>
        protected List<ItemType> _questRewardTypeList = new List<ItemType>();
        protected List<int> _questRewardNoList = new List<int>();
        protected List<int> _questRewardAmountList = new List<int>(); //보상 갯수

		/// <summary>
		/// The row must have at least 30 cells, or indexing throws IndexOutOfRangeException; a
		/// numeric cell that is not an integer makes Convert.ToInt32 throw FormatException. Enum
		/// casts take any integer without checking it against the enum's members.
		/// </summary>
		public TableMainQuestData(string[]splitData)
		{
			_no = System.Convert.ToInt32(splitData[0]);
            _name = splitData[1];
            _tier = System.Convert.ToInt32(splitData[2]);
            _type = (QuestType)System.Convert.ToInt32(splitData[3]);
            _questFunc = (QuestFunction)System.Convert.ToInt32(splitData[4]);
			_functionNo = System.Convert.ToInt32(splitData[5]);
			_functionValue = System.Convert.ToInt32(splitData[6]);
			_linkedQuestNo = System.Convert.ToInt32(splitData[7]);
			_questDialogStart = splitData[8];
			_questDialogEnd = splitData[9];
			_questIllustName = splitData[10];
            _questIllustAtlasName = splitData[11];
            _questIconName = splitData[12];
            _questIconAtlasName = splitData[13];
            _questTargetDescription = splitData[14];
			_questDescription = splitData[15];
			_nPCName = splitData[16];

            // Only the exact text "-1" marks an empty reward cell; any other integer, including 0,
            // is appended.
            if (splitData[17] != "-1")
                _questRewardTypeList.Add((ItemType)System.Convert.ToInt32(splitData[17]));

            if (splitData[18] != "-1")
                _questRewardNoList.Add(System.Convert.ToInt32(splitData[18]));

            if (splitData[19] != "-1")
                _questRewardAmountList.Add(System.Convert.ToInt32(splitData[19]));

            if (splitData[20] != "-1")
                _questRewardTypeList.Add((ItemType)System.Convert.ToInt32(splitData[20]));

            if (splitData[21] != "-1")
                _questRewardNoList.Add(System.Convert.ToInt32(splitData[21]));

            if (splitData[22] != "-1")
                _questRewardAmountList.Add(System.Convert.ToInt32(splitData[22]));

            if (splitData[23] != "-1")
                _questRewardTypeList.Add((ItemType)System.Convert.ToInt32(splitData[23]));

            if (splitData[24] != "-1")
                _questRewardNoList.Add(System.Convert.ToInt32(splitData[24]));

            if (splitData[25] != "-1")
                _questRewardAmountList.Add(System.Convert.ToInt32(splitData[25]));

            if (splitData[26] != "-1")
                _questRewardTypeList.Add((ItemType)System.Convert.ToInt32(splitData[26]));

            if (splitData[27] != "-1")
                _questRewardNoList.Add(System.Convert.ToInt32(splitData[27]));

            if (splitData[28] != "-1")
                _questRewardAmountList.Add(System.Convert.ToInt32(splitData[28]));

            // The contents view is parsed unconditionally, so cell 29 must always hold an integer.
            _contentsView = (ContentsType)System.Convert.ToInt32(splitData[29]);
        }

		public int no {
			get { return _no; }
		}

		public string name {
			get { return _name; }
		}

        public int tier
        {
            get { return _tier; }
        }

        public QuestType type
        {
            get { return _type; }
        }

        public QuestFunction questFunc
        {
			get { return _questFunc; }
		}

		public int functionNo {
			get { return _functionNo; }
		}

		public int functionValue {
			get { return _functionValue; }
		}

		public int linkedQuestNo {
			get { return _linkedQuestNo; }
		}

		public string questDialogStart {
			get { return _questDialogStart; }
		}

		public string questDialogEnd {
			get { return _questDialogEnd; }
		}

		public string questIllustName {
			get { return _questIllustName; }
		}

        public string questIllustAtlasName
        {
            get { return _questIllustAtlasName; }
        }

        public string questIconName
        {
            get { return _questIconName; }
        }

        public string questIconAtlasName
        {
            get { return _questIconAtlasName; }
        }

        public string questTargetDescription
        {
			get { return _questTargetDescription; }
		}

		public string questDescription {
			get { return _questDescription; }
		}

		public string nPCName {
			get { return _nPCName; }
		}

		/// <summary>
		/// Returns the row's own list rather than a copy, so changes a caller makes show up in the
		/// table.
		/// </summary>
		public List<ItemType> questRewardTypeList {
            get { return _questRewardTypeList; }
        }

        public List<int> questRewardNoList
        {
            get { return _questRewardNoList; }
        }

        public List<int> questRewardAmountList
        {
            get { return _questRewardAmountList; }
        }

        public ContentsType contentsView
        {
            get { return _contentsView; }
        }

        /// <summary>
        /// Expects at least four strings in the order name, target description, description, NPC
        /// name, and throws ArgumentOutOfRangeException on fewer. Extra entries are ignored, and
        /// all other fields keep their base-table values.
        /// </summary>
        public void ChangeLocalizeData(List<string> localizeString)
        {
            _name = localizeString[0];
            _questTargetDescription = localizeString[1];
            _questDescription = localizeString[2];
            _nPCName = localizeString[3];
        }
	}
	
	/// <summary>
	/// Single shared instance that holds the parsed rows and tracks which language's strings have
	/// been applied to them.
	/// </summary>
	internal class TableMainQuest : GSingleton<TableMainQuest>
	{
		/// <summary>
		/// Language last applied by ReloadStringSheet; until the first successful reload it keeps
		/// the enum's default value.
		/// </summary>
		private Language _localize;
        /// <summary>
        /// Localized cells per quest number, excluding the key cell. The sheet is cleared and
        /// refilled on every language change.
        /// </summary>
        private Dictionary<int, List<string>> _stringSheet = new Dictionary<int, List<string>>();
		private Dictionary<int, TableMainQuestData>	_sheet = new Dictionary<int, TableMainQuestData>();
		
		public TableMainQuest()
		{
			TextAsset	text_asset = (TextAsset)ResourceLoader.LoadResource("TableData/197_MainQuest", typeof(TextAsset));
			string[] 	text_line  = text_asset.text.Split(new char[]{'\n'});
			for (int i = 1; i < text_line.Length; ++i) 
			{
				string[] 				split_data = text_line[i].Split(new char[]{'\r'});
				string[] 				split_line	= split_data[0].Split(new char[]{'\t'});
				
				// A blank or trailing line splits into one cell and is skipped. A duplicate quest
				// number makes Dictionary.Add throw ArgumentException.
				if (split_line.Length <= 1)
					continue;
				
				TableMainQuestData 	data = new TableMainQuestData(split_line);
				_sheet.Add(data.no, data);
				
			}
			
			// This must run after _sheet is filled, because the reload writes into existing rows
			// by key.
			ReloadStringSheet(StringTableLoader.instance.curLanguage);
		}

		public Language localize {
			get { return _localize; }
		}
		
		/// <summary>
		/// Counts rows only, so it needs no language check.
		/// </summary>
		public static int GetTableCount()
		{
			return GSingleton<TableMainQuest>.instance._sheet.Count;
		}
		
		public static TableMainQuestData GetData(int tableNo)
		{
			// Reloads lazily so that a language change made elsewhere shows up on the next lookup.
			if (GSingleton<TableMainQuest>.instance.localize != StringTableLoader.instance.curLanguage)
				GSingleton<TableMainQuest>.instance.ReloadStringSheet(StringTableLoader.instance.curLanguage);
			
			return GSingleton<TableMainQuest>.instance._sheet[tableNo];
		}
		
		/// <summary>
		/// Returns the live dictionary; its rows carry whichever language was last applied.
		/// </summary>
		public static Dictionary<int, TableMainQuestData> GetSheet()
		{
			if (GSingleton<TableMainQuest>.instance.localize != StringTableLoader.instance.curLanguage)
				GSingleton<TableMainQuest>.instance.ReloadStringSheet(StringTableLoader.instance.curLanguage);
			
			return GSingleton<TableMainQuest>.instance._sheet;
		}

		/// <summary>
		/// The ContainsKey check only logs. The indexer on the next line still throws
		/// KeyNotFoundException for a missing key, and every getter below follows the same pattern.
		/// </summary>
		public static int GetNo(int tableNo)
		{
			if (!GSingleton<TableMainQuest>.instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : "+tableNo);
			return GSingleton<TableMainQuest>.instance._sheet[tableNo].no;
		}

		/// <summary>
		/// The key check runs before the reload, which is fine because a reload changes only row
		/// text and never the set of keys.
		/// </summary>
		public static string GetName(int tableNo)
		{
			if (!GSingleton<TableMainQuest>.instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : "+tableNo);
			
			if (GSingleton<TableMainQuest>.instance.localize != StringTableLoader.instance.curLanguage)
				GSingleton<TableMainQuest>.instance.ReloadStringSheet(StringTableLoader.instance.curLanguage);
			return GSingleton<TableMainQuest>.instance._sheet[tableNo].name;
		}

        public static int GetTier(int tableNo)
        {
            if (!GSingleton<TableMainQuest>.instance._sheet.ContainsKey(tableNo))
                Debug.LogError("The key is not valid : " + tableNo);
            return GSingleton<TableMainQuest>.instance._sheet[tableNo].tier;
        }

        /// <summary>
        /// This static GetType(int) hides object.GetType only by name; it takes a quest number and
        /// returns the row's QuestType.
        /// </summary>
        public static QuestType GetType(int tableNo) {
            if (!GSingleton<TableMainQuest>.instance._sheet.ContainsKey(tableNo))
                Debug.LogError("The key is not valid : " + tableNo);
			return GSingleton<TableMainQuest>.instance._sheet[tableNo].type;
		}

        public static QuestFunction GetQuestFunc(int tableNo) {
			if (!GSingleton<TableMainQuest>.instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : "+tableNo);
			return GSingleton<TableMainQuest>.instance._sheet[tableNo].questFunc;
		}

		public static int GetFunctionNo(int tableNo)
		{
			if (!GSingleton<TableMainQuest>.instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : "+tableNo);
			return GSingleton<TableMainQuest>.instance._sheet[tableNo].functionNo;
		}

		public static int GetFunctionValue(int tableNo)
		{
			if (!GSingleton<TableMainQuest>.instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : "+tableNo);
			return GSingleton<TableMainQuest>.instance._sheet[tableNo].functionValue;
		}

		public static int GetLinkedQuestNo(int tableNo)
		{
			if (!GSingleton<TableMainQuest>.instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : "+tableNo);
			return GSingleton<TableMainQuest>.instance._sheet[tableNo].linkedQuestNo;
		}

		/// <summary>
		/// Dialog, illustration and icon fields are not localized, so these getters skip the
		/// language check.
		/// </summary>
		public static string GetQuestDialogStart(int tableNo)
		{
			if (!GSingleton<TableMainQuest>.instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : "+tableNo);
			return GSingleton<TableMainQuest>.instance._sheet[tableNo].questDialogStart;
		}

		public static string GetQuestDialogEnd(int tableNo)
		{
			if (!GSingleton<TableMainQuest>.instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : "+tableNo);
			return GSingleton<TableMainQuest>.instance._sheet[tableNo].questDialogEnd;
		}

		public static string GetQuestIllustName(int tableNo)
		{
			if (!GSingleton<TableMainQuest>.instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : "+tableNo);
			return GSingleton<TableMainQuest>.instance._sheet[tableNo].questIllustName;
		}

        public static string GetQuestIllustAtlasName(int tableNo)
        {
            if (!GSingleton<TableMainQuest>.instance._sheet.ContainsKey(tableNo))
                Debug.LogError("The key is not valid : " + tableNo);
            return GSingleton<TableMainQuest>.instance._sheet[tableNo].questIllustAtlasName;
        }

        public static string GetQuestIconName(int tableNo)
        {
            if (!GSingleton<TableMainQuest>.instance._sheet.ContainsKey(tableNo))
                Debug.LogError("The key is not valid : " + tableNo);
            return GSingleton<TableMainQuest>.instance._sheet[tableNo].questIconName;
        }

        public static string GetQuestIconAtlasName(int tableNo)
        {
            if (!GSingleton<TableMainQuest>.instance._sheet.ContainsKey(tableNo))
                Debug.LogError("The key is not valid : " + tableNo);
            return GSingleton<TableMainQuest>.instance._sheet[tableNo].questIconAtlasName;
        }

        public static string GetQuestTargetDescription(int tableNo)
        {
			if (!GSingleton<TableMainQuest>.instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : "+tableNo);
			
			if (GSingleton<TableMainQuest>.instance.localize != StringTableLoader.instance.curLanguage)
				GSingleton<TableMainQuest>.instance.ReloadStringSheet(StringTableLoader.instance.curLanguage);
			return GSingleton<TableMainQuest>.instance._sheet[tableNo].questTargetDescription;
		}

		public static string GetQuestDescription(int tableNo)
		{
			if (!GSingleton<TableMainQuest>.instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : "+tableNo);
			
			if (GSingleton<TableMainQuest>.instance.localize != StringTableLoader.instance.curLanguage)
				GSingleton<TableMainQuest>.instance.ReloadStringSheet(StringTableLoader.instance.curLanguage);
			return GSingleton<TableMainQuest>.instance._sheet[tableNo].questDescription;
		}

		public static string GetNPCName(int tableNo)
		{
			if (!GSingleton<TableMainQuest>.instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : "+tableNo);
			
			if (GSingleton<TableMainQuest>.instance.localize != StringTableLoader.instance.curLanguage)
				GSingleton<TableMainQuest>.instance.ReloadStringSheet(StringTableLoader.instance.curLanguage);
			return GSingleton<TableMainQuest>.instance._sheet[tableNo].nPCName;
		}

		public static List<ItemType> GetQuestRewardTypeList(int tableNo)
		{
			if (!GSingleton<TableMainQuest>.instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : "+tableNo);
			return GSingleton<TableMainQuest>.instance._sheet[tableNo].questRewardTypeList;
		}

		/// <summary>
		/// The order argument indexes the compacted list described at the reward fields, not the
		/// reward slot number, and an out-of-range order throws ArgumentOutOfRangeException.
		/// </summary>
		public static ItemType GetQuestRewardTypeByOrder(int tableNo, int order) {
			if (!GSingleton<TableMainQuest>.instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : "+tableNo);
			return GSingleton<TableMainQuest>.instance._sheet[tableNo].questRewardTypeList[order];
		}

		public static List<int> GetQuestRewardNoList(int tableNo) {
			if (!GSingleton<TableMainQuest>.instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : "+tableNo);
			return GSingleton<TableMainQuest>.instance._sheet[tableNo].questRewardNoList;
		}

		/// <summary>
		/// This uses the same compacted indexing as GetQuestRewardTypeByOrder; the same order may
		/// point at a different slot here if the two lists skipped different cells.
		/// </summary>
		public static int GetQuestRewardNoByOrder(int tableNo, int order) {
			if (!GSingleton<TableMainQuest>.instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : "+tableNo);
			return GSingleton<TableMainQuest>.instance._sheet[tableNo].questRewardNoList[order];
		}

		public static List<int> GetQuestRewardAmountList(int tableNo) {
			if (!GSingleton<TableMainQuest>.instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : "+tableNo);
			return GSingleton<TableMainQuest>.instance._sheet[tableNo].questRewardAmountList;
		}

		public static int GetQuestRewardAmountByOrder(int tableNo, int order) {
			if (!GSingleton<TableMainQuest>.instance._sheet.ContainsKey(tableNo))
				Debug.LogError("The key is not valid : "+tableNo);
			return GSingleton<TableMainQuest>.instance._sheet[tableNo].questRewardAmountList[order];
		}

        public static ContentsType GetContentsView(int tableNo)
        {
            if (!GSingleton<TableMainQuest>.instance._sheet.ContainsKey(tableNo))
                Debug.LogError("The key is not valid : " + tableNo);
            return GSingleton<TableMainQuest>.instance._sheet[tableNo].contentsView;
        }

        /// <summary>
        /// Does nothing for Language.Invalid or when this language is already applied, so repeated
        /// calls from the getters cost only a comparison.
        /// </summary>
        public void ReloadStringSheet(Language nation)
		{
			if (nation == Language.Invalid)
				return;
			
			if (_localize == nation)
				return;

            _localize = nation;
            _stringSheet.Clear();

            // The resource path ends with the enum member's name, so each Language value needs a
            // matching resource under TableDataLocalize.
            string resourcePath = "TableDataLocalize/197_MainQuest_" + nation.ToString();
			TextAsset 	text_asset = (TextAsset)ResourceLoader.LoadResource(resourcePath, typeof(TextAsset));
			string[]    text_line  = text_asset.text.Split(new char[]{'\n'});
			for (int i = 1; i < text_line.Length; ++i) 
			{
				string[] 				split_data = text_line[i].Split(new char[]{'\r'});
				string[] 				split_line = split_data[0].Split(new char[]{'\t'});

                if (split_line.Length <= 1)
					continue;

				// The first cell is the quest number and the rest, in column order, become the
				// localized strings. Example: "1001\tA\tB\tC\tD" gives key 1001 and the list [A,
				// B, C, D].
				int		key = System.Convert.ToInt32(split_line[0]);
				var 	table_data = new List<string>();

				for (int j = 1; j < split_line.Length; ++j)
				{
					table_data.Add(split_line[j]);
				}

                // A quest number repeated in the localized file throws ArgumentException here.
                _stringSheet.Add(key, table_data);
				
				// The key must already exist in the base table, or this throws
				// KeyNotFoundException. The row is updated in place, so every holder of that row
				// sees the new text.
				_sheet[key].ChangeLocalizeData(table_data);
				
			}

		}

	}
	
}
