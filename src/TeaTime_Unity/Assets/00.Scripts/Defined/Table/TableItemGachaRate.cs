/*
 * Loads the tab-separated gacha rate table from a text resource and turns each data row into a
 * TableItemGachaRateData keyed by its first column. Static accessors on the singleton instance
 * serve the rows. Each row is read by fixed column position: five scalar columns, eight rarity
 * cells, four type-rate cells, then fifty alternating item-number and frequency cells, with the
 * text -1 marking an empty cell. All accessors read the dictionary built in the constructor, and
 * no method of this class changes it after that.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Creatures {
	/// <summary>
	/// Item gacha rate data
	/// </summary>
	public class TableItemGachaRateData { 	
		/// <summary>
		/// Bring the value
		/// </summary>
		protected int _no;
		/// <summary>
		/// Columns 1, 2 and 3 of the row, parsed as integers and handed out unchanged by their
		/// getters.
		/// </summary>
		protected int _seedRarity;
		protected int _seedGachaType;
		protected int _itemLvMax;
		/// <summary>
		/// Column 4 is parsed as an integer and cast to the enum; the cast does not check that the
		/// number is a defined member, so any integer is accepted.
		/// </summary>
		protected ItemGachaSecondType _gachaSecondType;
		/// <summary>
		/// Filled from columns 5 to 12, keeping only cells that are not -1, so it holds 0 to 8
		/// entries and later values shift left past any skipped cell.
		/// </summary>
		protected List<int> _getItemRarityList = new List<int>();
		/// <summary>
		/// Filled from columns 13 to 16 with the same skip rule, so it holds 0 to 4 entries.
		/// </summary>
		protected List<int> _getItemTypeRateList = new List<int>();
		/// <summary>
		/// Item numbers from the odd columns 17, 19, up to 115, so at most 50 entries.
		/// </summary>
		protected List<int> _getItemNoList = new List<int>();
		/// <summary>
		/// Frequencies from the even columns 18, 20, up to 116; entry i lines up with entry i of
		/// the item number list only while every earlier pair was either kept whole or skipped
		/// whole.
		/// </summary>
		protected List<int> _getItemFrequencyList = new List<int>();
		
	
		/// <summary>
		/// Initializes a new instance of the <see cref="Creatures.TableItemGachaRateData"/> class.
		/// </summary>
		/// <param name="splitData">Split data.</param>
		public TableItemGachaRateData(string[] splitData) {
			// The row must have at least 117 cells (indices 0 to 116), or an
			// IndexOutOfRangeException is thrown. Any kept cell that is not an integer makes
			// Convert.ToInt32 throw FormatException. Either exception leaves this constructor and
			// the table constructor that called it.
			_no = Convert.ToInt32(splitData[0]);
			_seedRarity = Convert.ToInt32(splitData[1]);
			_seedGachaType = Convert.ToInt32(splitData[2]);
			_itemLvMax = Convert.ToInt32(splitData[3]);
			_gachaSecondType = (ItemGachaSecondType)Convert.ToInt32(splitData[4]);
			// Only the exact text -1 counts as empty; -1 with surrounding spaces is parsed and
			// added as the number -1. Example: cells 5 to 12 holding 1, -1, 3, -1, -1, -1, -1, -1
			// give a rarity list of [1, 3].
			if (splitData[5] != "-1"){
			_getItemRarityList.Add(Convert.ToInt32(splitData[5]));
			}
			if (splitData[6] != "-1"){
			_getItemRarityList.Add(Convert.ToInt32(splitData[6]));
			}
			if (splitData[7] != "-1"){
			_getItemRarityList.Add(Convert.ToInt32(splitData[7]));
			}
			if (splitData[8] != "-1"){
			_getItemRarityList.Add(Convert.ToInt32(splitData[8]));
			}
			if (splitData[9] != "-1"){
			_getItemRarityList.Add(Convert.ToInt32(splitData[9]));
			}
			if (splitData[10] != "-1"){
			_getItemRarityList.Add(Convert.ToInt32(splitData[10]));
			}
			if (splitData[11] != "-1"){
			_getItemRarityList.Add(Convert.ToInt32(splitData[11]));
			}
			if (splitData[12] != "-1"){
			_getItemRarityList.Add(Convert.ToInt32(splitData[12]));
			}
			// Columns 13 to 16 feed the type-rate list, using the same skip rule.
			if (splitData[13] != "-1"){
			_getItemTypeRateList.Add(Convert.ToInt32(splitData[13]));
			}
			if (splitData[14] != "-1"){
			_getItemTypeRateList.Add(Convert.ToInt32(splitData[14]));
			}
			if (splitData[15] != "-1"){
			_getItemTypeRateList.Add(Convert.ToInt32(splitData[15]));
			}
			if (splitData[16] != "-1"){
			_getItemTypeRateList.Add(Convert.ToInt32(splitData[16]));
			}
			// From here on the cells come in pairs: an odd column gives an item number and the
			// next even column gives its frequency. Example: 17=1001, 18=50, 19=-1, 20=-1,
			// 21=1002, 22=30 gives item numbers [1001, 1002] and frequencies [50, 30].
			if (splitData[17] != "-1"){
			_getItemNoList.Add(Convert.ToInt32(splitData[17]));
			}
			if (splitData[18] != "-1"){
			_getItemFrequencyList.Add(Convert.ToInt32(splitData[18]));
			}
			if (splitData[19] != "-1"){
			_getItemNoList.Add(Convert.ToInt32(splitData[19]));
			}
			if (splitData[20] != "-1"){
			_getItemFrequencyList.Add(Convert.ToInt32(splitData[20]));
			}
			if (splitData[21] != "-1"){
			_getItemNoList.Add(Convert.ToInt32(splitData[21]));
			}
			if (splitData[22] != "-1"){
			_getItemFrequencyList.Add(Convert.ToInt32(splitData[22]));
			}
			if (splitData[23] != "-1"){
			_getItemNoList.Add(Convert.ToInt32(splitData[23]));
			}
			if (splitData[24] != "-1"){
			_getItemFrequencyList.Add(Convert.ToInt32(splitData[24]));
			}
			if (splitData[25] != "-1"){
			_getItemNoList.Add(Convert.ToInt32(splitData[25]));
			}
			if (splitData[26] != "-1"){
			_getItemFrequencyList.Add(Convert.ToInt32(splitData[26]));
			}
			if (splitData[27] != "-1"){
			_getItemNoList.Add(Convert.ToInt32(splitData[27]));
			}
			if (splitData[28] != "-1"){
			_getItemFrequencyList.Add(Convert.ToInt32(splitData[28]));
			}
			if (splitData[29] != "-1"){
			_getItemNoList.Add(Convert.ToInt32(splitData[29]));
			}
			if (splitData[30] != "-1"){
			_getItemFrequencyList.Add(Convert.ToInt32(splitData[30]));
			}
			if (splitData[31] != "-1"){
			_getItemNoList.Add(Convert.ToInt32(splitData[31]));
			}
			if (splitData[32] != "-1"){
			_getItemFrequencyList.Add(Convert.ToInt32(splitData[32]));
			}
			if (splitData[33] != "-1"){
			_getItemNoList.Add(Convert.ToInt32(splitData[33]));
			}
			if (splitData[34] != "-1"){
			_getItemFrequencyList.Add(Convert.ToInt32(splitData[34]));
			}
			if (splitData[35] != "-1"){
			_getItemNoList.Add(Convert.ToInt32(splitData[35]));
			}
			if (splitData[36] != "-1"){
			_getItemFrequencyList.Add(Convert.ToInt32(splitData[36]));
			}
			if (splitData[37] != "-1"){
			_getItemNoList.Add(Convert.ToInt32(splitData[37]));
			}
			if (splitData[38] != "-1"){
			_getItemFrequencyList.Add(Convert.ToInt32(splitData[38]));
			}
			if (splitData[39] != "-1"){
			_getItemNoList.Add(Convert.ToInt32(splitData[39]));
			}
			if (splitData[40] != "-1"){
			_getItemFrequencyList.Add(Convert.ToInt32(splitData[40]));
			}
			if (splitData[41] != "-1"){
			_getItemNoList.Add(Convert.ToInt32(splitData[41]));
			}
			if (splitData[42] != "-1"){
			_getItemFrequencyList.Add(Convert.ToInt32(splitData[42]));
			}
			if (splitData[43] != "-1"){
			_getItemNoList.Add(Convert.ToInt32(splitData[43]));
			}
			if (splitData[44] != "-1"){
			_getItemFrequencyList.Add(Convert.ToInt32(splitData[44]));
			}
			if (splitData[45] != "-1"){
			_getItemNoList.Add(Convert.ToInt32(splitData[45]));
			}
			if (splitData[46] != "-1"){
			_getItemFrequencyList.Add(Convert.ToInt32(splitData[46]));
			}
			if (splitData[47] != "-1"){
			_getItemNoList.Add(Convert.ToInt32(splitData[47]));
			}
			if (splitData[48] != "-1"){
			_getItemFrequencyList.Add(Convert.ToInt32(splitData[48]));
			}
			if (splitData[49] != "-1"){
			_getItemNoList.Add(Convert.ToInt32(splitData[49]));
			}
			if (splitData[50] != "-1"){
			_getItemFrequencyList.Add(Convert.ToInt32(splitData[50]));
			}
			if (splitData[51] != "-1"){
			_getItemNoList.Add(Convert.ToInt32(splitData[51]));
			}
			if (splitData[52] != "-1"){
			_getItemFrequencyList.Add(Convert.ToInt32(splitData[52]));
			}
			if (splitData[53] != "-1"){
			_getItemNoList.Add(Convert.ToInt32(splitData[53]));
			}
			if (splitData[54] != "-1"){
			_getItemFrequencyList.Add(Convert.ToInt32(splitData[54]));
			}
			if (splitData[55] != "-1"){
			_getItemNoList.Add(Convert.ToInt32(splitData[55]));
			}
			if (splitData[56] != "-1"){
			_getItemFrequencyList.Add(Convert.ToInt32(splitData[56]));
			}
			if (splitData[57] != "-1"){
			_getItemNoList.Add(Convert.ToInt32(splitData[57]));
			}
			if (splitData[58] != "-1"){
			_getItemFrequencyList.Add(Convert.ToInt32(splitData[58]));
			}
			if (splitData[59] != "-1"){
			_getItemNoList.Add(Convert.ToInt32(splitData[59]));
			}
			if (splitData[60] != "-1"){
			_getItemFrequencyList.Add(Convert.ToInt32(splitData[60]));
			}
			if (splitData[61] != "-1"){
			_getItemNoList.Add(Convert.ToInt32(splitData[61]));
			}
			if (splitData[62] != "-1"){
			_getItemFrequencyList.Add(Convert.ToInt32(splitData[62]));
			}
			if (splitData[63] != "-1"){
			_getItemNoList.Add(Convert.ToInt32(splitData[63]));
			}
			if (splitData[64] != "-1"){
			_getItemFrequencyList.Add(Convert.ToInt32(splitData[64]));
			}
			if (splitData[65] != "-1"){
			_getItemNoList.Add(Convert.ToInt32(splitData[65]));
			}
			if (splitData[66] != "-1"){
			_getItemFrequencyList.Add(Convert.ToInt32(splitData[66]));
			}
			if (splitData[67] != "-1"){
			_getItemNoList.Add(Convert.ToInt32(splitData[67]));
			}
			if (splitData[68] != "-1"){
			_getItemFrequencyList.Add(Convert.ToInt32(splitData[68]));
			}
			if (splitData[69] != "-1"){
			_getItemNoList.Add(Convert.ToInt32(splitData[69]));
			}
			if (splitData[70] != "-1"){
			_getItemFrequencyList.Add(Convert.ToInt32(splitData[70]));
			}
			if (splitData[71] != "-1"){
			_getItemNoList.Add(Convert.ToInt32(splitData[71]));
			}
			if (splitData[72] != "-1"){
			_getItemFrequencyList.Add(Convert.ToInt32(splitData[72]));
			}
			if (splitData[73] != "-1"){
			_getItemNoList.Add(Convert.ToInt32(splitData[73]));
			}
			if (splitData[74] != "-1"){
			_getItemFrequencyList.Add(Convert.ToInt32(splitData[74]));
			}
			if (splitData[75] != "-1"){
			_getItemNoList.Add(Convert.ToInt32(splitData[75]));
			}
			if (splitData[76] != "-1"){
			_getItemFrequencyList.Add(Convert.ToInt32(splitData[76]));
			}
			if (splitData[77] != "-1"){
			_getItemNoList.Add(Convert.ToInt32(splitData[77]));
			}
			if (splitData[78] != "-1"){
			_getItemFrequencyList.Add(Convert.ToInt32(splitData[78]));
			}
			if (splitData[79] != "-1"){
			_getItemNoList.Add(Convert.ToInt32(splitData[79]));
			}
			if (splitData[80] != "-1"){
			_getItemFrequencyList.Add(Convert.ToInt32(splitData[80]));
			}
			if (splitData[81] != "-1"){
			_getItemNoList.Add(Convert.ToInt32(splitData[81]));
			}
			if (splitData[82] != "-1"){
			_getItemFrequencyList.Add(Convert.ToInt32(splitData[82]));
			}
			if (splitData[83] != "-1"){
			_getItemNoList.Add(Convert.ToInt32(splitData[83]));
			}
			if (splitData[84] != "-1"){
			_getItemFrequencyList.Add(Convert.ToInt32(splitData[84]));
			}
			if (splitData[85] != "-1"){
			_getItemNoList.Add(Convert.ToInt32(splitData[85]));
			}
			if (splitData[86] != "-1"){
			_getItemFrequencyList.Add(Convert.ToInt32(splitData[86]));
			}
			if (splitData[87] != "-1"){
			_getItemNoList.Add(Convert.ToInt32(splitData[87]));
			}
			if (splitData[88] != "-1"){
			_getItemFrequencyList.Add(Convert.ToInt32(splitData[88]));
			}
			if (splitData[89] != "-1"){
			_getItemNoList.Add(Convert.ToInt32(splitData[89]));
			}
			if (splitData[90] != "-1"){
			_getItemFrequencyList.Add(Convert.ToInt32(splitData[90]));
			}
			if (splitData[91] != "-1"){
			_getItemNoList.Add(Convert.ToInt32(splitData[91]));
			}
			if (splitData[92] != "-1"){
			_getItemFrequencyList.Add(Convert.ToInt32(splitData[92]));
			}
			if (splitData[93] != "-1"){
			_getItemNoList.Add(Convert.ToInt32(splitData[93]));
			}
			if (splitData[94] != "-1"){
			_getItemFrequencyList.Add(Convert.ToInt32(splitData[94]));
			}
			if (splitData[95] != "-1"){
			_getItemNoList.Add(Convert.ToInt32(splitData[95]));
			}
			if (splitData[96] != "-1"){
			_getItemFrequencyList.Add(Convert.ToInt32(splitData[96]));
			}
			if (splitData[97] != "-1"){
			_getItemNoList.Add(Convert.ToInt32(splitData[97]));
			}
			if (splitData[98] != "-1"){
			_getItemFrequencyList.Add(Convert.ToInt32(splitData[98]));
			}
			if (splitData[99] != "-1"){
			_getItemNoList.Add(Convert.ToInt32(splitData[99]));
			}
			if (splitData[100] != "-1"){
			_getItemFrequencyList.Add(Convert.ToInt32(splitData[100]));
			}
			if (splitData[101] != "-1"){
			_getItemNoList.Add(Convert.ToInt32(splitData[101]));
			}
			if (splitData[102] != "-1"){
			_getItemFrequencyList.Add(Convert.ToInt32(splitData[102]));
			}
			if (splitData[103] != "-1"){
			_getItemNoList.Add(Convert.ToInt32(splitData[103]));
			}
			if (splitData[104] != "-1"){
			_getItemFrequencyList.Add(Convert.ToInt32(splitData[104]));
			}
			if (splitData[105] != "-1"){
			_getItemNoList.Add(Convert.ToInt32(splitData[105]));
			}
			if (splitData[106] != "-1"){
			_getItemFrequencyList.Add(Convert.ToInt32(splitData[106]));
			}
			if (splitData[107] != "-1"){
			_getItemNoList.Add(Convert.ToInt32(splitData[107]));
			}
			if (splitData[108] != "-1"){
			_getItemFrequencyList.Add(Convert.ToInt32(splitData[108]));
			}
			if (splitData[109] != "-1"){
			_getItemNoList.Add(Convert.ToInt32(splitData[109]));
			}
			if (splitData[110] != "-1"){
			_getItemFrequencyList.Add(Convert.ToInt32(splitData[110]));
			}
			if (splitData[111] != "-1"){
			_getItemNoList.Add(Convert.ToInt32(splitData[111]));
			}
			if (splitData[112] != "-1"){
			_getItemFrequencyList.Add(Convert.ToInt32(splitData[112]));
			}
			if (splitData[113] != "-1"){
			_getItemNoList.Add(Convert.ToInt32(splitData[113]));
			}
			if (splitData[114] != "-1"){
			_getItemFrequencyList.Add(Convert.ToInt32(splitData[114]));
			}
			if (splitData[115] != "-1"){
			_getItemNoList.Add(Convert.ToInt32(splitData[115]));
			}
			if (splitData[116] != "-1"){
			// Column 116 is the last cell read; any cells after it in the row are ignored.
			_getItemFrequencyList.Add(Convert.ToInt32(splitData[116]));
			}
		}
		
		
		/// <summary>
		/// Gets the no data.
		/// </summary>
		/// <value>The no.</value>
		public int no {
			// Used as the dictionary key when the table is built, so two rows with the same value
			// make the load fail.
			get { return _no; }
		}
		
		
		/// <summary>
		/// Gets the seed rarity data.
		/// </summary>
		/// <value>The seed rarity.</value>
		public int seedRarity {
			get { return _seedRarity; }
		}
		
		
		/// <summary>
		/// Gets the seed gacha type data.
		/// </summary>
		/// <value>The seed gacha type.</value>
		public int seedGachaType {
			get { return _seedGachaType; }
		}
		
		
		/// <summary>
		/// Gets the item lv max data.
		/// </summary>
		/// <value>The item lv max.</value>
		public int itemLvMax {
			get { return _itemLvMax; }
		}
		
		
		/// <summary>
		/// Gets the gacha second type data.
		/// </summary>
		/// <value>The gacha second type.</value>
		public ItemGachaSecondType gachaSecondType {
			get { return _gachaSecondType; }
		}
		
		
		/// <summary>
		/// Gets the get item rarity list data.
		/// </summary>
		/// <value>The get item rarity list.</value>
		public List<int> getItemRarityList {
			// Returns the stored list itself, not a copy, so a caller that adds or removes entries
			// changes what every later lookup of this row sees.
			get { return _getItemRarityList; }
		}
		
		
		/// <summary>
		/// Gets the get item type rate list data.
		/// </summary>
		/// <value>The get item type rate list.</value>
		public List<int> getItemTypeRateList {
			// The same live list that was filled by the constructor; its indices count only kept
			// cells, not columns.
			get { return _getItemTypeRateList; }
		}
		
		
		/// <summary>
		/// Gets the get item no list data.
		/// </summary>
		/// <value>The get item no list.</value>
		public List<int> getItemNoList {
			// Live list of kept item numbers, in column order.
			get { return _getItemNoList; }
		}
		
		
		/// <summary>
		/// Gets the get item frequency list data.
		/// </summary>
		/// <value>The get item frequency list.</value>
		public List<int> getItemFrequencyList {
			// Live list of kept frequencies, in column order.
			get { return _getItemFrequencyList; }
		}
		
	}
	
	
	
	/// <summary>
	/// Item gacha rate table
	/// </summary>
	internal class TableItemGachaRate : GSingleton<TableItemGachaRate> {
		private Language _localize;
		/// <summary>
		/// Rows keyed by column 0, filled once in the constructor.
		/// </summary>
		private Dictionary<int, TableItemGachaRateData> _sheet = new Dictionary<int, TableItemGachaRateData>();

	
		/// <summary>
		/// Initializes a new instance of the <see cref="Creatures.TableItemGachaRate"/> class.
		/// </summary>
		public TableItemGachaRate() {

			TextAsset asset = (TextAsset)ResourceLoader.LoadResource("TableData/532_ItemGachaRate", typeof(TextAsset));
			string[] tuples = asset.text.Split('\n');
			for( int i = 1; i < tuples.Length; ++i ) {
				// Splitting on '\r' and taking the first piece drops the trailing carriage return
				// left by CRLF line ends.
				string[] strings = tuples[i].Split('\r');
				string[] splitData = strings[0].Split('\t');
				// Blank lines, such as the empty piece after a final newline, split into a single
				// cell and are skipped here.
				if( splitData.Length <= 1 )
					continue;
	
				TableItemGachaRateData data = new TableItemGachaRateData(splitData);
				// Dictionary.Add throws ArgumentException if two rows share the same number, which
				// stops construction of the table.
				_sheet.Add(data.no, data);
			}
		}

		public Language localize {
			get { return _localize; }
		}
		
		/// <summary>
		/// Number of rows kept after the header and blank lines were skipped.
		/// </summary>
		public static int GetTableCount() {
			return GSingleton<TableItemGachaRate>.instance._sheet.Count;
		}

		public static TableItemGachaRateData GetData(int tableNo) {	
			// Has no key check, so an unknown tableNo throws KeyNotFoundException without the
			// console message that the GetX accessors below write.
			return GSingleton<TableItemGachaRate>.instance._sheet[tableNo];
		}
		
		/// <summary>
		/// Returns the live dictionary, so changes made by the caller affect every other lookup.
		/// </summary>
		public static Dictionary<int, TableItemGachaRateData> GetSheet() {	
			return GSingleton<TableItemGachaRate>.instance._sheet;
		}
		
		/// <summary>
		/// An unknown key is logged and then still used as an index, so the call ends in
		/// KeyNotFoundException; the log only records which key was asked for. Every accessor below
		/// follows this same pattern.
		/// </summary>
		public static int GetNo(int tableNo) {
			if( !GSingleton<TableItemGachaRate>.instance._sheet.ContainsKey(tableNo) )
				Debug.LogError("The key is not valid : " + tableNo);
						
			return GSingleton<TableItemGachaRate>.instance._sheet[tableNo].no;
		}
		
		
		public static int GetSeedRarity(int tableNo) {
			if( !GSingleton<TableItemGachaRate>.instance._sheet.ContainsKey(tableNo) )
				Debug.LogError("The key is not valid : " + tableNo);
						
			return GSingleton<TableItemGachaRate>.instance._sheet[tableNo].seedRarity;
		}
		
		
		public static int GetSeedGachaType(int tableNo) {
			if( !GSingleton<TableItemGachaRate>.instance._sheet.ContainsKey(tableNo) )
				Debug.LogError("The key is not valid : " + tableNo);
						
			return GSingleton<TableItemGachaRate>.instance._sheet[tableNo].seedGachaType;
		}
		
		
		public static int GetItemLvMax(int tableNo) {
			if( !GSingleton<TableItemGachaRate>.instance._sheet.ContainsKey(tableNo) )
				Debug.LogError("The key is not valid : " + tableNo);
						
			return GSingleton<TableItemGachaRate>.instance._sheet[tableNo].itemLvMax;
		}
		
		
		public static ItemGachaSecondType GetGachaSecondType(int tableNo) {
			if( !GSingleton<TableItemGachaRate>.instance._sheet.ContainsKey(tableNo) )
				Debug.LogError("The key is not valid : " + tableNo);
						
			return GSingleton<TableItemGachaRate>.instance._sheet[tableNo].gachaSecondType;
		}
		
		
		public static List<int> GetGetItemRarityList(int tableNo) {
			if( !GSingleton<TableItemGachaRate>.instance._sheet.ContainsKey(tableNo) )
				Debug.LogError("The key is not valid : " + tableNo);
						
			return GSingleton<TableItemGachaRate>.instance._sheet[tableNo].getItemRarityList;
		}
		/// <summary>
		/// order indexes the compacted list, not the column. With rarity cells 1, -1, 3, order 1
		/// returns 3 and order 2 throws ArgumentOutOfRangeException.
		/// </summary>
		public static int GetGetItemRarityByOrder(int tableNo, int order) {
			if( !GSingleton<TableItemGachaRate>.instance._sheet.ContainsKey(tableNo) )
				Debug.LogError("The key is not valid : " + tableNo);
						
			return GSingleton<TableItemGachaRate>.instance._sheet[tableNo].getItemRarityList[order];
		}
		
		
		public static List<int> GetGetItemTypeRateList(int tableNo) {
			if( !GSingleton<TableItemGachaRate>.instance._sheet.ContainsKey(tableNo) )
				Debug.LogError("The key is not valid : " + tableNo);
						
			return GSingleton<TableItemGachaRate>.instance._sheet[tableNo].getItemTypeRateList;
		}
		/// <summary>
		/// Uses the same compacted indexing over the type-rate values, of which there are at most
		/// four.
		/// </summary>
		public static int GetGetItemTypeRateByOrder(int tableNo, int order) {
			if( !GSingleton<TableItemGachaRate>.instance._sheet.ContainsKey(tableNo) )
				Debug.LogError("The key is not valid : " + tableNo);
						
			return GSingleton<TableItemGachaRate>.instance._sheet[tableNo].getItemTypeRateList[order];
		}
		
		
		public static List<int> GetGetItemNoList(int tableNo) {
			if( !GSingleton<TableItemGachaRate>.instance._sheet.ContainsKey(tableNo) )
				Debug.LogError("The key is not valid : " + tableNo);
						
			return GSingleton<TableItemGachaRate>.instance._sheet[tableNo].getItemNoList;
		}
		/// <summary>
		/// order 0 is the first kept item number, whichever pair column it came from.
		/// </summary>
		public static int GetGetItemNoByOrder(int tableNo, int order) {
			if( !GSingleton<TableItemGachaRate>.instance._sheet.ContainsKey(tableNo) )
				Debug.LogError("The key is not valid : " + tableNo);
						
			return GSingleton<TableItemGachaRate>.instance._sheet[tableNo].getItemNoList[order];
		}
		
		
		public static List<int> GetGetItemFrequencyList(int tableNo) {
			if( !GSingleton<TableItemGachaRate>.instance._sheet.ContainsKey(tableNo) )
				Debug.LogError("The key is not valid : " + tableNo);
						
			return GSingleton<TableItemGachaRate>.instance._sheet[tableNo].getItemFrequencyList;
		}
		/// <summary>
		/// Called with the same order as GetGetItemNoByOrder, it gives that item's frequency, but
		/// the two only match while no pair is half -1.
		/// </summary>
		public static int GetGetItemFrequencyByOrder(int tableNo, int order) {
			if( !GSingleton<TableItemGachaRate>.instance._sheet.ContainsKey(tableNo) )
				Debug.LogError("The key is not valid : " + tableNo);
						
			return GSingleton<TableItemGachaRate>.instance._sheet[tableNo].getItemFrequencyList[order];
		}
		
	}
}
