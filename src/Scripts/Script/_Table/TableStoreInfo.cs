/*
 * Holds the store product sheet. Each tab-separated row becomes a TableStoreInfoData keyed by its
 * no, and the display name and description are then overwritten from a per-language text resource.
 * The singleton remembers which language it last applied. GetData, GetSheet, GetName and
 * GetDescription compare that language with the current one and reload the strings when they
 * differ, while the other getters return fields that do not change after parsing. The base sheet
 * must be loaded before any language file, because localized text is written into rows that
 * already exist.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Creatures;

namespace Creatures
{
    public class TableStoreInfoData
    {
        protected int _no; //고유번호
        protected string _referenceName; //참조명
        protected string _name; //이름
        protected string _currencyType; //통화
        protected int _amount; //판매가
        protected string _productIdForIOS; //IOS
        protected string _productIdForAndroid; //Android
        protected string _priceTier; //가격대
        protected string _description; //스트링
        protected int _priceTierNo; //가격대번호
        protected ShopCategory _storeType; //StoreType
        
        /// <summary>
        /// Columns are read by fixed position, 0 through 10, so a row needs at least eleven fields
        /// or indexing throws. Numeric columns go through Convert.ToInt32, which throws
        /// FormatException on non-numeric text. The last column is cast to ShopCategory without
        /// checking that the value is a defined member.
        /// </summary>
        public TableStoreInfoData(string[] splitData)
        {
            _no = Convert.ToInt32(splitData[0]);
            _referenceName = splitData[1];
            _name = splitData[2];
            _currencyType = splitData[3];
            _amount = Convert.ToInt32(splitData[4]);
            _productIdForIOS = splitData[5];
            _productIdForAndroid = splitData[6];
            _priceTier = splitData[7];
            _description = splitData[8];
            _priceTierNo = Convert.ToInt32(splitData[9]);
            _storeType = (ShopCategory)Convert.ToInt32(splitData[10]);
        }

        
        public int no { get { return _no; } }
        public string referenceName { get { return _referenceName; } }
        public string name { get { return _name; } }
        public string currencyType { get { return _currencyType; } }
        public int amount { get { return _amount; } }
        public string productIdForIOS { get { return _productIdForIOS; } }
        public string productIdForAndroid { get { return _productIdForAndroid; } }
        public string priceTier { get { return _priceTier; } }
        public string description { get { return _description; } }
        public int priceTierNo { get { return _priceTierNo; } }
        public ShopCategory storeType { get { return _storeType; } }

        
        /// <summary>
        /// Only the first two entries are used, in the order name then description, and a list
        /// shorter than two throws ArgumentOutOfRangeException. Every other field keeps its parsed
        /// value.
        /// </summary>
        public void ChangeLocalizeData(List<string> localizeString)
        {
            _name = localizeString[0];
            _description = localizeString[1];
        }
    }

    
    class TableStoreInfo : GSingleton<TableStoreInfo>
    {
        Language _localize;
        /// <summary>
        /// Localized strings for the language in _localize, keyed by row no; each list holds every
        /// column after the key.
        /// </summary>
        Dictionary<int, List<string>> _stringSheet = new Dictionary<int, List<string>>();
        Dictionary<int, TableStoreInfoData> _sheet = new Dictionary<int, TableStoreInfoData>();
        
        /// <summary>
        /// Parses the base sheet first and applies the current language only after that, because
        /// the string reload writes into rows that must already be in _sheet.
        /// </summary>
        public TableStoreInfo()
        {
            //Data
            TextAsset textAsset = (TextAsset)ResourceLoader.LoadResource("TableData/524_StoreInfo", typeof(TextAsset));
            string[] line = textAsset.text.Split('\n');
            for (int i = 1; i < line.Length; ++i)
            {
                string[] row = line[i].Split('\r');
                string[] splitData = row[0].Split('\t');
                if (splitData.Length <= 1)
                {
                    continue;
                }
                TableStoreInfoData tableData = new TableStoreInfoData(splitData);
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
        /// Reloads the strings first if the language has changed since the last reload, so the
        /// returned row carries current text. An unknown tableNo throws KeyNotFoundException
        /// without a log.
        /// </summary>
        public static TableStoreInfoData GetData(int tableNo)
        {
            if (instance.localize != StringTableLoader.instance.curLanguage)
            {
                instance.ReloadStringSheet(StringTableLoader.instance.curLanguage);
            }
            return instance._sheet[tableNo];
        }

        /// <summary>
        /// Returns the live dictionary after the same language check, so callers see current names
        /// and share the same row objects.
        /// </summary>
        public static Dictionary<int, TableStoreInfoData> GetSheet()
        {
            if (instance.localize != StringTableLoader.instance.curLanguage)
            {
                instance.ReloadStringSheet(StringTableLoader.instance.curLanguage);
            }
            return instance._sheet;
        }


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
        /// The key check runs before the language check, so an unknown key is logged even when a
        /// reload follows. The indexer then throws.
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

        public static string GetProductIdForIOS(int tableNo)
        {
            if(instance._sheet.ContainsKey(tableNo) == false){
                 Debug.LogError("The key is not valid : " + tableNo);
            }
            return instance._sheet[tableNo].productIdForIOS;
        }

        public static string GetProductIdForAndroid(int tableNo)
        {
            if(instance._sheet.ContainsKey(tableNo) == false){
                 Debug.LogError("The key is not valid : " + tableNo);
            }
            return instance._sheet[tableNo].productIdForAndroid;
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

        public static ShopCategory GetStoreType(int tableNo)
        {
            if(instance._sheet.ContainsKey(tableNo) == false){
                 Debug.LogError("The key is not valid : " + tableNo);
            }
            return instance._sheet[tableNo].storeType;
        }


        /// <summary>
        /// Does nothing for Language.NONE or for the language already applied. Repeated calls
        /// therefore cost nothing, and NONE leaves the previous text in place.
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
            // _localize is set before the file is read, so if loading throws, a later call with
            // the same language returns at the check above.
            _localize = nation;
            _stringSheet.Clear();

            // The enum name is appended after an underscore, so a member named X loads the
            // resource TableDataLocalize/524_StoreInfo_X.
            string languageFilePath = "TableDataLocalize/524_StoreInfo" + "_" + nation.ToString();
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
                int key = Convert.ToInt32(splitData[0]);

                List<string> strList = new List<string>();
                for (int j = 1; j < splitData.Length; j++)
                {
                    strList.Add(splitData[j]);
                }
                _stringSheet.Add(key, strList);
                // The key must already exist in _sheet, or the indexer throws after the entry has
                // been added to _stringSheet. A repeated key in the language file makes Add throw
                // first.
                _sheet[key].ChangeLocalizeData(strList);
            }
        }
    }
}
