/*
 * Keeps the Mycard store sheet in the same shape as the other store table. Tab-separated rows
 * become TableStoreInfoMycardData keyed by no, and name and description are replaced from a
 * per-language resource. The singleton tracks the language last applied in _localize. GetData,
 * GetSheet, GetName and GetDescription reload the strings when the current language differs, and
 * the remaining getters read values fixed at parse time. Construction loads the base rows first,
 * since each localized row is written into an existing row by key.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Creatures;

namespace Creatures
{
    public class TableStoreInfoMycardData
    {
        protected int _no; //고유번호
        protected string _referenceName; //참조명
        protected string _name; //이름
        protected string _currencyType; //통화
        protected int _amount; //판매가
        protected string _productIdForMycard; //Mycard
        protected string _priceTier; //가격대
        protected string _description; //스트링
        protected int _priceTierNo; //가격대번호
        
        /// <summary>
        /// Nine fixed columns, 0 through 8, with the product id at 5. Fewer fields throw
        /// IndexOutOfRangeException, and non-numeric text in column 0, 4 or 8 throws
        /// FormatException.
        /// </summary>
        public TableStoreInfoMycardData(string[] splitData)
        {
            _no = Convert.ToInt32(splitData[0]);
            _referenceName = splitData[1];
            _name = splitData[2];
            _currencyType = splitData[3];
            _amount = Convert.ToInt32(splitData[4]);
            _productIdForMycard = splitData[5];
            _priceTier = splitData[6];
            _description = splitData[7];
            _priceTierNo = Convert.ToInt32(splitData[8]);
        }

        
        public int no { get { return _no; } }
        public string referenceName { get { return _referenceName; } }
        public string name { get { return _name; } }
        public string currencyType { get { return _currencyType; } }
        public int amount { get { return _amount; } }
        public string productIdForMycard { get { return _productIdForMycard; } }
        public string priceTier { get { return _priceTier; } }
        public string description { get { return _description; } }
        public int priceTierNo { get { return _priceTierNo; } }

        
        /// <summary>
        /// localizeString[0] becomes the name and [1] the description. Any further entries are
        /// ignored, and fewer than two throw.
        /// </summary>
        public void ChangeLocalizeData(List<string> localizeString)
        {
            _name = localizeString[0];
            _description = localizeString[1];
        }
    }

    
    class TableStoreInfoMycard : GSingleton<TableStoreInfoMycard>
    {
        Language _localize;
        /// <summary>
        /// Per-language strings keyed by row no, cleared and refilled on each reload that changes
        /// the language.
        /// </summary>
        Dictionary<int, List<string>> _stringSheet = new Dictionary<int, List<string>>();
        Dictionary<int, TableStoreInfoMycardData> _sheet = new Dictionary<int, TableStoreInfoMycardData>();
        
        public TableStoreInfoMycard()
        {
            //Data
            TextAsset textAsset = (TextAsset)ResourceLoader.LoadResource("TableData/540_StoreInfoMycard", typeof(TextAsset));
            string[] line = textAsset.text.Split('\n');
            for (int i = 1; i < line.Length; ++i)
            {
                string[] row = line[i].Split('\r');
                string[] splitData = row[0].Split('\t');
                if (splitData.Length <= 1)
                {
                    continue;
                }
                TableStoreInfoMycardData tableData = new TableStoreInfoMycardData(splitData);
                _sheet.Add(tableData.no, tableData);
            }

            //String
            ReloadStringSheet(StringTableLoader.instance.curLanguage);
        }


        /*-------------------
         * Public Methods
         * -----------------*/
        public Language localize
        {
            get { return _localize; }
        }

        
        public static int GetTableCount()
        {
            return instance._sheet.Count;
        }

        /// <summary>
        /// The reload check comes before the lookup, so the row returned already holds text for the
        /// current language. This getter does not log an unknown key.
        /// </summary>
        public static TableStoreInfoMycardData GetData(int tableNo)
        {
            if (instance.localize != StringTableLoader.instance.curLanguage)
            {
                instance.ReloadStringSheet(StringTableLoader.instance.curLanguage);
            }
            return instance._sheet[tableNo];
        }

        public static Dictionary<int, TableStoreInfoMycardData> GetSheet()
        {
            if (instance.localize != StringTableLoader.instance.curLanguage)
            {
                instance.ReloadStringSheet(StringTableLoader.instance.curLanguage);
            }
            return instance._sheet;
        }


        /// <summary>
        /// Checked getters log an unknown key and then index anyway, so the call still ends in
        /// KeyNotFoundException.
        /// </summary>
        public static int GetNo(int tableNo)
        {
            if(instance._sheet.ContainsKey(tableNo) == false){
                 Debug.LogError("The key is not valid : " + tableNo);
            }
            return instance._sheet[tableNo].no;
        }

        public static string GetReferenceName(int tableNo)
        {
            if(instance._sheet.ContainsKey(tableNo) == false){
                 Debug.LogError("The key is not valid : " + tableNo);
            }
            return instance._sheet[tableNo].referenceName;
        }

        /// <summary>
        /// Only name and description depend on language, so only this getter and GetDescription
        /// check for a language change.
        /// </summary>
        public static string GetName(int tableNo)
        {
            if(instance._sheet.ContainsKey(tableNo) == false){
                 Debug.LogError("The key is not valid : " + tableNo);
            }
            if (instance.localize != StringTableLoader.instance.curLanguage)
            {
                instance.ReloadStringSheet(StringTableLoader.instance.curLanguage);
            }
            return instance._sheet[tableNo].name;
        }

        public static string GetCurrencyType(int tableNo)
        {
            if(instance._sheet.ContainsKey(tableNo) == false){
                 Debug.LogError("The key is not valid : " + tableNo);
            }
            return instance._sheet[tableNo].currencyType;
        }

        public static int GetAmount(int tableNo)
        {
            if(instance._sheet.ContainsKey(tableNo) == false){
                 Debug.LogError("The key is not valid : " + tableNo);
            }
            return instance._sheet[tableNo].amount;
        }

        public static string GetProductIdForMycard(int tableNo)
        {
            if(instance._sheet.ContainsKey(tableNo) == false){
                 Debug.LogError("The key is not valid : " + tableNo);
            }
            return instance._sheet[tableNo].productIdForMycard;
        }

        public static string GetPriceTier(int tableNo)
        {
            if(instance._sheet.ContainsKey(tableNo) == false){
                 Debug.LogError("The key is not valid : " + tableNo);
            }
            return instance._sheet[tableNo].priceTier;
        }

        public static string GetDescription(int tableNo)
        {
            if(instance._sheet.ContainsKey(tableNo) == false){
                 Debug.LogError("The key is not valid : " + tableNo);
            }
            if (instance.localize != StringTableLoader.instance.curLanguage)
            {
                instance.ReloadStringSheet(StringTableLoader.instance.curLanguage);
            }
            return instance._sheet[tableNo].description;
        }

        public static int GetPriceTierNo(int tableNo)
        {
            if(instance._sheet.ContainsKey(tableNo) == false){
                 Debug.LogError("The key is not valid : " + tableNo);
            }
            return instance._sheet[tableNo].priceTierNo;
        }


        /// <summary>
        /// Returns early for Language.NONE and for the language already in _localize, so text from
        /// the last applied language stays until a different real language arrives.
        /// </summary>
        public void ReloadStringSheet(Language nation)
        {
            if (nation == Language.NONE)
            {
                return;
            }
            if (_localize == nation)
            {
                return;
            }
            // Rows the language file does not list are left untouched, so they keep whatever text
            // was applied before.
            _localize = nation;
            _stringSheet.Clear();

            // Builds TableDataLocalize/540_StoreInfoMycard_ followed by the enum name of nation.
            string languageFilePath = "TableDataLocalize/540_StoreInfoMycard" + "_" + nation.ToString();
            TextAsset textAsset = (TextAsset)ResourceLoader.LoadResource(languageFilePath, typeof(TextAsset));
            string[] line = textAsset.text.Split('\n');
            for (int i = 1; i < line.Length; ++i)
            {
                string[] row = line[i].Split('\r');
                string[] splitData = row[0].Split('\t');
                if (splitData.Length <= 1)
                {
                    continue;
                }
                // Column 0 is the row key and every later column goes into the list. For a line
                // with key 12 and two text columns, row 12 gets those two values as its name and
                // description.
                int key = Convert.ToInt32(splitData[0]);

                List<string> strList = new List<string>();
                for (int j = 1; j < splitData.Length; j++)
                {
                    strList.Add(splitData[j]);
                }
                _stringSheet.Add(key, strList);
                // A key missing from the base sheet throws here, after _localize has already
                // changed, so the checks above will not retry the same language.
                _sheet[key].ChangeLocalizeData(strList);
            }
        }
    }
}
