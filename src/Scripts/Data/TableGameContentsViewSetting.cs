/*
 * Loads a tab-separated resource table of game-content guide settings into a dictionary keyed by
 * row number, then replaces each row's title and description with text from a per-language table.
 * The singleton constructor parses the base table once and then loads the current language. The
 * static getters for data, the sheet, title and description compare the cached language with the
 * loader's current one, and reload when it differs, so text follows language switches on the next
 * read. GetNo and GetGuideBtnActivate skip that check because their fields are never localized.
 */
#define ENABLE_LOG

using System.Collections.Generic;
using Debug = UnityEngine.Debug;
namespace Creatures
{
    /// <summary>
    /// One table row: the numbers come from the base table, and the two strings are overwritten in
    /// place when localized text is loaded.
    /// </summary>
    public class TableGameContentsViewSettingData
    {
        protected int _no;
        protected int _guideBtnActivate;
        protected string _gameGuideTitle;
        protected string _gameGuideDescription;

        public int no { get { return _no; } }
        public int guideBtnActivate { get { return _guideBtnActivate; } }
        public string gameGuideTitle { get { return _gameGuideTitle; } }
        public string gameGuideDescription { get { return _gameGuideDescription; } }

        /// <summary>
        /// Expects at least four columns in the order row number, guide button flag, title,
        /// description; Convert.ToInt32 throws FormatException on non-numeric text.
        /// </summary>
        public TableGameContentsViewSettingData(string[] splitData)
        {
            _no = System.Convert.ToInt32(splitData[0]);
            _guideBtnActivate = System.Convert.ToInt32(splitData[1]);
            _gameGuideTitle = splitData[2];
            _gameGuideDescription = splitData[3];
        }

        /// <summary>
        /// Index 0 is the title and index 1 the description, because the localize table's key
        /// column is dropped before this list is built.
        /// </summary>
        public void ChangeLocalizeData(List<string> localizeString)
        {
            _gameGuideTitle = localizeString[0];
            _gameGuideDescription = localizeString[1];
        }
    }

    class TableGameContentsViewSetting : GSingleton<TableGameContentsViewSetting>
    {
        private Language _localize;

        /// <summary>
        /// Localized columns per row number, emptied before each reload.
        /// </summary>
        private Dictionary<int, List<string>> _stringSheet = new Dictionary<int, List<string>>();
        private Dictionary<int, TableGameContentsViewSettingData> _sheet = new Dictionary<int, TableGameContentsViewSettingData>();


        public Language localize { get { return _localize; } }

        public TableGameContentsViewSetting()
        {
            UnityEngine.TextAsset textAsset = ResourceLoader.LoadResource("TableData/931_GameContentsViewSetting", typeof(UnityEngine.TextAsset)) as UnityEngine.TextAsset;

            string[] contents = textAsset.text.Split('\n');

            // Starts at 1 to skip the header line; splitting on '\r' keeps only the text before a
            // carriage return, so CRLF line endings parse the same as LF.
            for (int i = 1; i < contents.Length; ++i)
            {
                string[] data = contents[i].Split('\r');
                string[] splitData = data[0].Split('\t');

                // 남는 Data 제거
                if (splitData.Length <= 1)
                    continue;

                TableGameContentsViewSettingData value = new TableGameContentsViewSettingData(splitData);
                // A repeated row number makes Add throw ArgumentException.
                _sheet.Add(value.no, value);
            }

            // Overlays localized text for whatever language is active when the singleton is first
            // built.
            ReloadStringSheet(StringTableLoader.instance.curLanguage);
        }

        // Size
        public static int GetTableCount() { return instance._sheet.Count; }

        // Data
        public static TableGameContentsViewSettingData GetData(int tableNo)
        {
            if (instance.localize != StringTableLoader.instance.curLanguage)
            {
                instance.ReloadStringSheet(StringTableLoader.instance.curLanguage);
            }
            // An unknown tableNo makes the indexer throw KeyNotFoundException.
            return instance._sheet[tableNo];
        }

        // Sheet
        public static Dictionary<int, TableGameContentsViewSettingData> GetSheet()
        {
            if (instance.localize != StringTableLoader.instance.curLanguage)
            {
                instance.ReloadStringSheet(StringTableLoader.instance.curLanguage);
            }

            return instance._sheet;
        }

        // No
        public static int GetNo(int tableNo)
        {
            // On a missing key this logs, and the indexer below then throws KeyNotFoundException.
            if (instance._sheet.ContainsKey(tableNo) == false)
            {
                Debug.LogError("The key is not valid : " + tableNo);
            }
            return instance._sheet[tableNo].no;
        }

        // Guide Button Activate
        public static int GetGuideBtnActivate(int tableNo)
        {
            if (instance._sheet.ContainsKey(tableNo) == false)
            {
                Debug.LogError("The key is not valid : " + tableNo);
            }
            return instance._sheet[tableNo].guideBtnActivate;
        }

        // Game Guide Title
        public static string GetGameGuideTitle(int tableNo)
        {
            if (instance._sheet.ContainsKey(tableNo) == false)
            {
                Debug.LogError("The key is not valid : " + tableNo);
            }
            if(instance.localize != StringTableLoader.instance.curLanguage)
            {
                instance.ReloadStringSheet(StringTableLoader.instance.curLanguage);
            }
            return instance._sheet[tableNo].gameGuideTitle;
        }

        // Game Guide Description
        public static string GetGameGuideDescription(int tableNo)
        {
            if (instance._sheet.ContainsKey(tableNo) == false)
            {
                Debug.LogError("The key is not valid : " + tableNo);
            }
            if (instance.localize != StringTableLoader.instance.curLanguage)
            {
                instance.ReloadStringSheet(StringTableLoader.instance.curLanguage);
            }
            return instance._sheet[tableNo].gameGuideDescription;
        }


        /// <summary>
        /// Returns early for Language.None or an unchanged language, so with None the base table
        /// strings stay in place. _localize is set before the file is read.
        /// </summary>
        public void ReloadStringSheet(Language nation)
        {
            if (nation == Language.None)
                return;

            if (_localize == nation)
                return;

            _localize = nation;

            _stringSheet.Clear();

            string path = "TableDataLocalize/931_GameContentsViewSetting_" + nation.ToString();
            UnityEngine.TextAsset textAsset = ResourceLoader.LoadResource(path, typeof(UnityEngine.TextAsset)) as UnityEngine.TextAsset;

            string[] contents = textAsset.text.Split('\n');

            for (int i = 1; i < contents.Length; ++i)
            {
                string[] data = contents[i].Split('\r');
                string[] splitData = data[0].Split('\t');

                // 남는 Data 제거
                if (splitData.Length <= 1)
                    continue;

                // The key must also exist in the base table, or the _sheet indexer below throws.
                int key = System.Convert.ToInt32(splitData[0]);
                List<string> value = new List<string>();

                // Example: the line "5\tTitle\tDesc" gives key 5 and the list ["Title", "Desc"].
                for (int index = 1; index < splitData.Length; ++index)
                    value.Add(splitData[index]);

                _stringSheet.Add(key, value);

                // 각 Data 교체
                _sheet[key].ChangeLocalizeData(value);
            }
        }
    }
}
