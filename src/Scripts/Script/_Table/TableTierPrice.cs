/*
 * Loads a tab-separated price table from a text resource into a dictionary keyed by row number,
 * and exposes lookups of each row's tier and per-currency prices. TableTierPrice's constructor
 * reads the resource, skips the header line, splits each line into columns and passes them to
 * TableTierPriceData, which parses them by fixed position. The static getters all go through the
 * singleton instance to reach the same dictionary, so every lookup relies on that constructor
 * having loaded it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using Creatures;

namespace Creatures
{
    /// <summary>
    /// One row of the table; its fields are set once in the constructor and are only read
    /// afterwards.
    /// </summary>
    public class TableTierPriceData
    {
        protected int _no; //고유번호
        protected string _tier; //가격대
        protected float _currencyUSD; //USD가격
        protected float _currencyHKD; //HKD가격
        protected float _currencyTWD; //TWD가격
        protected float _currencyKRW; //KRW가격
        protected float _currencyVND; //VND가격
        protected float _currencyTHB; //THB가격
        protected float _currencyMYR; //MYR가격
        protected float _currencyIDR; //IDR가격
        protected float _currencyKORIOS; //KORIOS가격
        protected float _currencyCNY; //CNY가격
        
        /// <summary>
        /// Expects at least 12 columns in fixed order: number, tier, then the ten prices in the
        /// order of the fields above. Fewer columns throw IndexOutOfRangeException, and non-numeric
        /// text throws FormatException.
        /// </summary>
        public TableTierPriceData(string[] splitData)
        {
            // The number is parsed with the current culture, unlike the prices below.
            _no = Convert.ToInt32(splitData[0]);
            _tier = splitData[1];
            // With the invariant culture, "0.99" parses as 0.99 even on devices whose locale uses
            // a comma as the decimal separator.
            _currencyUSD = Convert.ToSingle(splitData[2], CultureInfo.InvariantCulture);
            _currencyHKD = Convert.ToSingle(splitData[3], CultureInfo.InvariantCulture);
            _currencyTWD = Convert.ToSingle(splitData[4], CultureInfo.InvariantCulture);
            _currencyKRW = Convert.ToSingle(splitData[5], CultureInfo.InvariantCulture);
            _currencyVND = Convert.ToSingle(splitData[6], CultureInfo.InvariantCulture);
            _currencyTHB = Convert.ToSingle(splitData[7], CultureInfo.InvariantCulture);
            _currencyMYR = Convert.ToSingle(splitData[8], CultureInfo.InvariantCulture);
            _currencyIDR = Convert.ToSingle(splitData[9], CultureInfo.InvariantCulture);
            _currencyKORIOS = Convert.ToSingle(splitData[10], CultureInfo.InvariantCulture);
            _currencyCNY = Convert.ToSingle(splitData[11], CultureInfo.InvariantCulture);
        }

        
        public int no { get { return _no; } }
        public string tier { get { return _tier; } }
        public float currencyUSD { get { return _currencyUSD; } }
        public float currencyHKD { get { return _currencyHKD; } }
        public float currencyTWD { get { return _currencyTWD; } }
        public float currencyKRW { get { return _currencyKRW; } }
        public float currencyVND { get { return _currencyVND; } }
        public float currencyTHB { get { return _currencyTHB; } }
        public float currencyMYR { get { return _currencyMYR; } }
        public float currencyIDR { get { return _currencyIDR; } }
        public float currencyKORIOS { get { return _currencyKORIOS; } }
        public float currencyCNY { get { return _currencyCNY; } }
    }

    
    class TableTierPrice : GSingleton<TableTierPrice>
    {
        Language _localize;
        /// <summary>
        /// Keyed by each row's no; filled only by the constructor.
        /// </summary>
        Dictionary<int, TableTierPriceData> _sheet = new Dictionary<int, TableTierPriceData>();
        
        public TableTierPrice()
        {
            //Data
            TextAsset textAsset = (TextAsset)ResourceLoader.LoadResource("TableData/525_TierPrice", typeof(TextAsset));
            // Each '\n'-separated piece is one table row.
            string[] line = textAsset.text.Split('\n');
            // Index 0 is the header row, so data starts at 1.
            for (int i = 1; i < line.Length; ++i)
            {
                // Splitting on '\r' and keeping the first piece drops the carriage return of
                // Windows line endings, so "3\tA\t0.99\r" becomes "3\tA\t0.99".
                string[] row = line[i].Split('\r');
                string[] splitData = row[0].Split('\t');
                // A blank line splits into a single empty field and is skipped here. The empty
                // piece after a trailing newline is one such line.
                if (splitData.Length <= 1)
                {
                    continue;
                }
                TableTierPriceData tableData = new TableTierPriceData(splitData);
                // Add throws ArgumentException if two rows share the same no, which stops the
                // load.
                _sheet.Add(tableData.no, tableData);
            }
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
        /// There is no existence check here, so a missing key throws KeyNotFoundException.
        /// </summary>
        public static TableTierPriceData GetData(int tableNo)
        {
            return instance._sheet[tableNo];
        }

        /// <summary>
        /// Returns the dictionary itself, so any change a caller makes is seen by every later
        /// lookup.
        /// </summary>
        public static Dictionary<int, TableTierPriceData> GetSheet()
        {
            return instance._sheet;
        }


        /// <summary>
        /// The check only logs; for a missing key the indexer on the next line still throws
        /// KeyNotFoundException. Every getter below follows the same pattern.
        /// </summary>
        public static int GetNo(int tableNo)
        {
            if(instance._sheet.ContainsKey(tableNo) == false){
                 Debug.LogError("The key is not valid : " + tableNo);
            }
            return instance._sheet[tableNo].no;
        }

        public static string GetTier(int tableNo)
        {
            if(instance._sheet.ContainsKey(tableNo) == false){
                 Debug.LogError("The key is not valid : " + tableNo);
            }
            return instance._sheet[tableNo].tier;
        }

        /// <summary>
        /// Returns the stored column as parsed, with no conversion between currencies.
        /// </summary>
        public static float GetCurrencyUSD(int tableNo)
        {
            if(instance._sheet.ContainsKey(tableNo) == false){
                 Debug.LogError("The key is not valid : " + tableNo);
            }
            return instance._sheet[tableNo].currencyUSD;
        }

        public static float GetCurrencyHKD(int tableNo)
        {
            if(instance._sheet.ContainsKey(tableNo) == false){
                 Debug.LogError("The key is not valid : " + tableNo);
            }
            return instance._sheet[tableNo].currencyHKD;
        }

        public static float GetCurrencyTWD(int tableNo)
        {
            if(instance._sheet.ContainsKey(tableNo) == false){
                 Debug.LogError("The key is not valid : " + tableNo);
            }
            return instance._sheet[tableNo].currencyTWD;
        }

        public static float GetCurrencyKRW(int tableNo)
        {
            if(instance._sheet.ContainsKey(tableNo) == false){
                 Debug.LogError("The key is not valid : " + tableNo);
            }
            return instance._sheet[tableNo].currencyKRW;
        }

        public static float GetCurrencyVND(int tableNo)
        {
            if(instance._sheet.ContainsKey(tableNo) == false){
                 Debug.LogError("The key is not valid : " + tableNo);
            }
            return instance._sheet[tableNo].currencyVND;
        }

        public static float GetCurrencyTHB(int tableNo)
        {
            if(instance._sheet.ContainsKey(tableNo) == false){
                 Debug.LogError("The key is not valid : " + tableNo);
            }
            return instance._sheet[tableNo].currencyTHB;
        }

        public static float GetCurrencyMYR(int tableNo)
        {
            if(instance._sheet.ContainsKey(tableNo) == false){
                 Debug.LogError("The key is not valid : " + tableNo);
            }
            return instance._sheet[tableNo].currencyMYR;
        }

        public static float GetCurrencyIDR(int tableNo)
        {
            if(instance._sheet.ContainsKey(tableNo) == false){
                 Debug.LogError("The key is not valid : " + tableNo);
            }
            return instance._sheet[tableNo].currencyIDR;
        }

        public static float GetCurrencyKORIOS(int tableNo)
        {
            if(instance._sheet.ContainsKey(tableNo) == false){
                 Debug.LogError("The key is not valid : " + tableNo);
            }
            return instance._sheet[tableNo].currencyKORIOS;
        }

        /// <summary>
        /// The last of the per-currency getters; like the others, it reads one fixed column of the
        /// row loaded by the constructor.
        /// </summary>
        public static float GetCurrencyCNY(int tableNo)
        {
            if(instance._sheet.ContainsKey(tableNo) == false){
                 Debug.LogError("The key is not valid : " + tableNo);
            }
            return instance._sheet[tableNo].currencyCNY;
        }
    }
}
