/*
 * Turns one tab-separated row of the challenge tower reward set table into an object holding a
 * number, a description and up to 45 rewards. Columns 2 to 136 form 45 consecutive triples of item
 * type, item number and amount. Each column is appended to its own list only when its text is not
 * exactly -1. The lists are read back through getters that return the lists themselves. The caller
 * must pass an array of at least 137 columns, or reading the first missing index throws
 * IndexOutOfRangeException.
 */
using System;
using System.Collections.Generic;

namespace Creatures
{
	/// <summary>
	/// Holds one row. No member after the constructor assigns the fields, but anyone holding a list
	/// can still change it.
	/// </summary>
	public class TableChallengeTowerRewardSetData
	{
		protected int _no;

		/// <summary>
		/// Stored as the raw text of column 1, with no trimming or parsing.
		/// </summary>
		protected string _description;

		/// <summary>
		/// The three lists grow independently. Index k in each refers to the same triple only if
		/// every earlier triple was entirely -1 or entirely set.
		/// </summary>
		protected List<ItemType> _chTwItemTypeList = new List<ItemType>();

		protected List<int> _chTwItemNoList = new List<int>();

		protected List<int> _chTwItemAmountList = new List<int>();

		public int no
		{
			get
			{
				return this._no;
			}
		}

		public string description
		{
			get
			{
				return this._description;
			}
		}

		/// <summary>
		/// Returns the stored list itself, so adding to it changes this row for every later reader.
		/// </summary>
		public List<ItemType> chTwItemTypeList
		{
			get
			{
				return this._chTwItemTypeList;
			}
		}

		/// <summary>
		/// Holds the item numbers of kept slots, in slot order, with -1 cells left out.
		/// </summary>
		public List<int> chTwItemNoList
		{
			get
			{
				return this._chTwItemNoList;
			}
		}

		/// <summary>
		/// Holds the amounts of kept slots, in slot order, counted separately from the other two
		/// lists.
		/// </summary>
		public List<int> chTwItemAmountList
		{
			get
			{
				return this._chTwItemAmountList;
			}
		}

		/// <summary>
		/// Slot k, counting from 1, uses type column 3k - 1, number column 3k and amount column 3k
		/// + 1. For k = 1 that is columns 2, 3 and 4, and for k = 45 it is columns 134, 135 and
		/// 136.
		/// </summary>
		public TableChallengeTowerRewardSetData(string[] splitData)
		{
			// Convert.ToInt32 throws FormatException on an empty or non-numeric cell and
			// OverflowException outside the Int32 range.
			this._no = Convert.ToInt32(splitData[0]);
			this._description = splitData[1];
			// Slot 1. Only the exact string -1 is skipped. Text such as " -1" passes this test, is
			// parsed as -1 and is stored.
			if (splitData[2] != "-1")
			{
				// The enum cast keeps any integer, whether or not ItemType defines it.
				this._chTwItemTypeList.Add((ItemType)Convert.ToInt32(splitData[2]));
			}
			if (splitData[3] != "-1")
			{
				this._chTwItemNoList.Add(Convert.ToInt32(splitData[3]));
			}
			if (splitData[4] != "-1")
			{
				this._chTwItemAmountList.Add(Convert.ToInt32(splitData[4]));
			}
			// Slot 2, columns 5 to 7. If slot 1 was all -1, these values become index 0 of each
			// list.
			if (splitData[5] != "-1")
			{
				this._chTwItemTypeList.Add((ItemType)Convert.ToInt32(splitData[5]));
			}
			if (splitData[6] != "-1")
			{
				this._chTwItemNoList.Add(Convert.ToInt32(splitData[6]));
			}
			if (splitData[7] != "-1")
			{
				this._chTwItemAmountList.Add(Convert.ToInt32(splitData[7]));
			}
			// Slot 3, columns 8 to 10.
			if (splitData[8] != "-1")
			{
				this._chTwItemTypeList.Add((ItemType)Convert.ToInt32(splitData[8]));
			}
			if (splitData[9] != "-1")
			{
				this._chTwItemNoList.Add(Convert.ToInt32(splitData[9]));
			}
			if (splitData[10] != "-1")
			{
				this._chTwItemAmountList.Add(Convert.ToInt32(splitData[10]));
			}
			// Slot 4, columns 11 to 13.
			if (splitData[11] != "-1")
			{
				this._chTwItemTypeList.Add((ItemType)Convert.ToInt32(splitData[11]));
			}
			if (splitData[12] != "-1")
			{
				this._chTwItemNoList.Add(Convert.ToInt32(splitData[12]));
			}
			if (splitData[13] != "-1")
			{
				this._chTwItemAmountList.Add(Convert.ToInt32(splitData[13]));
			}
			if (splitData[14] != "-1")
			{
				this._chTwItemTypeList.Add((ItemType)Convert.ToInt32(splitData[14]));
			}
			if (splitData[15] != "-1")
			{
				this._chTwItemNoList.Add(Convert.ToInt32(splitData[15]));
			}
			if (splitData[16] != "-1")
			{
				this._chTwItemAmountList.Add(Convert.ToInt32(splitData[16]));
			}
			// Slot 6, columns 17 to 19. A row with its first five slots set and every later slot
			// -1 ends with lists of length 5.
			if (splitData[17] != "-1")
			{
				this._chTwItemTypeList.Add((ItemType)Convert.ToInt32(splitData[17]));
			}
			if (splitData[18] != "-1")
			{
				this._chTwItemNoList.Add(Convert.ToInt32(splitData[18]));
			}
			if (splitData[19] != "-1")
			{
				this._chTwItemAmountList.Add(Convert.ToInt32(splitData[19]));
			}
			// Slot 7, columns 20 to 22.
			if (splitData[20] != "-1")
			{
				this._chTwItemTypeList.Add((ItemType)Convert.ToInt32(splitData[20]));
			}
			if (splitData[21] != "-1")
			{
				this._chTwItemNoList.Add(Convert.ToInt32(splitData[21]));
			}
			if (splitData[22] != "-1")
			{
				this._chTwItemAmountList.Add(Convert.ToInt32(splitData[22]));
			}
			if (splitData[23] != "-1")
			{
				this._chTwItemTypeList.Add((ItemType)Convert.ToInt32(splitData[23]));
			}
			if (splitData[24] != "-1")
			{
				this._chTwItemNoList.Add(Convert.ToInt32(splitData[24]));
			}
			if (splitData[25] != "-1")
			{
				this._chTwItemAmountList.Add(Convert.ToInt32(splitData[25]));
			}
			// Slot 9, columns 26 to 28.
			if (splitData[26] != "-1")
			{
				this._chTwItemTypeList.Add((ItemType)Convert.ToInt32(splitData[26]));
			}
			if (splitData[27] != "-1")
			{
				this._chTwItemNoList.Add(Convert.ToInt32(splitData[27]));
			}
			if (splitData[28] != "-1")
			{
				this._chTwItemAmountList.Add(Convert.ToInt32(splitData[28]));
			}
			// Slot 10, columns 29 to 31, since 3 × 10 - 1 = 29.
			if (splitData[29] != "-1")
			{
				this._chTwItemTypeList.Add((ItemType)Convert.ToInt32(splitData[29]));
			}
			if (splitData[30] != "-1")
			{
				this._chTwItemNoList.Add(Convert.ToInt32(splitData[30]));
			}
			if (splitData[31] != "-1")
			{
				this._chTwItemAmountList.Add(Convert.ToInt32(splitData[31]));
			}
			if (splitData[32] != "-1")
			{
				this._chTwItemTypeList.Add((ItemType)Convert.ToInt32(splitData[32]));
			}
			if (splitData[33] != "-1")
			{
				this._chTwItemNoList.Add(Convert.ToInt32(splitData[33]));
			}
			if (splitData[34] != "-1")
			{
				this._chTwItemAmountList.Add(Convert.ToInt32(splitData[34]));
			}
			if (splitData[35] != "-1")
			{
				this._chTwItemTypeList.Add((ItemType)Convert.ToInt32(splitData[35]));
			}
			if (splitData[36] != "-1")
			{
				this._chTwItemNoList.Add(Convert.ToInt32(splitData[36]));
			}
			if (splitData[37] != "-1")
			{
				this._chTwItemAmountList.Add(Convert.ToInt32(splitData[37]));
			}
			// Slot 13, columns 38 to 40. If slot 12 had type -1 but number 700, the number list
			// would hold 700 one position ahead of the type list from this slot onward.
			if (splitData[38] != "-1")
			{
				this._chTwItemTypeList.Add((ItemType)Convert.ToInt32(splitData[38]));
			}
			if (splitData[39] != "-1")
			{
				this._chTwItemNoList.Add(Convert.ToInt32(splitData[39]));
			}
			if (splitData[40] != "-1")
			{
				this._chTwItemAmountList.Add(Convert.ToInt32(splitData[40]));
			}
			// Slot 14, columns 41 to 43.
			if (splitData[41] != "-1")
			{
				this._chTwItemTypeList.Add((ItemType)Convert.ToInt32(splitData[41]));
			}
			if (splitData[42] != "-1")
			{
				this._chTwItemNoList.Add(Convert.ToInt32(splitData[42]));
			}
			if (splitData[43] != "-1")
			{
				this._chTwItemAmountList.Add(Convert.ToInt32(splitData[43]));
			}
			if (splitData[44] != "-1")
			{
				this._chTwItemTypeList.Add((ItemType)Convert.ToInt32(splitData[44]));
			}
			if (splitData[45] != "-1")
			{
				this._chTwItemNoList.Add(Convert.ToInt32(splitData[45]));
			}
			if (splitData[46] != "-1")
			{
				this._chTwItemAmountList.Add(Convert.ToInt32(splitData[46]));
			}
			// Slot 16, columns 47 to 49.
			if (splitData[47] != "-1")
			{
				this._chTwItemTypeList.Add((ItemType)Convert.ToInt32(splitData[47]));
			}
			if (splitData[48] != "-1")
			{
				this._chTwItemNoList.Add(Convert.ToInt32(splitData[48]));
			}
			if (splitData[49] != "-1")
			{
				this._chTwItemAmountList.Add(Convert.ToInt32(splitData[49]));
			}
			// Slot 17, columns 50 to 52.
			if (splitData[50] != "-1")
			{
				this._chTwItemTypeList.Add((ItemType)Convert.ToInt32(splitData[50]));
			}
			if (splitData[51] != "-1")
			{
				this._chTwItemNoList.Add(Convert.ToInt32(splitData[51]));
			}
			if (splitData[52] != "-1")
			{
				this._chTwItemAmountList.Add(Convert.ToInt32(splitData[52]));
			}
			if (splitData[53] != "-1")
			{
				this._chTwItemTypeList.Add((ItemType)Convert.ToInt32(splitData[53]));
			}
			if (splitData[54] != "-1")
			{
				this._chTwItemNoList.Add(Convert.ToInt32(splitData[54]));
			}
			if (splitData[55] != "-1")
			{
				this._chTwItemAmountList.Add(Convert.ToInt32(splitData[55]));
			}
			if (splitData[56] != "-1")
			{
				this._chTwItemTypeList.Add((ItemType)Convert.ToInt32(splitData[56]));
			}
			if (splitData[57] != "-1")
			{
				this._chTwItemNoList.Add(Convert.ToInt32(splitData[57]));
			}
			if (splitData[58] != "-1")
			{
				this._chTwItemAmountList.Add(Convert.ToInt32(splitData[58]));
			}
			// Slot 20, columns 59 to 61. Every slot gets the same three checks, so a row can leave
			// any slot empty, not only the trailing ones.
			if (splitData[59] != "-1")
			{
				this._chTwItemTypeList.Add((ItemType)Convert.ToInt32(splitData[59]));
			}
			if (splitData[60] != "-1")
			{
				this._chTwItemNoList.Add(Convert.ToInt32(splitData[60]));
			}
			if (splitData[61] != "-1")
			{
				this._chTwItemAmountList.Add(Convert.ToInt32(splitData[61]));
			}
			if (splitData[62] != "-1")
			{
				this._chTwItemTypeList.Add((ItemType)Convert.ToInt32(splitData[62]));
			}
			if (splitData[63] != "-1")
			{
				this._chTwItemNoList.Add(Convert.ToInt32(splitData[63]));
			}
			if (splitData[64] != "-1")
			{
				this._chTwItemAmountList.Add(Convert.ToInt32(splitData[64]));
			}
			// Slot 22, columns 65 to 67.
			if (splitData[65] != "-1")
			{
				this._chTwItemTypeList.Add((ItemType)Convert.ToInt32(splitData[65]));
			}
			if (splitData[66] != "-1")
			{
				this._chTwItemNoList.Add(Convert.ToInt32(splitData[66]));
			}
			if (splitData[67] != "-1")
			{
				this._chTwItemAmountList.Add(Convert.ToInt32(splitData[67]));
			}
			// Slot 23, columns 68 to 70, which is the middle of the 45 slots.
			if (splitData[68] != "-1")
			{
				this._chTwItemTypeList.Add((ItemType)Convert.ToInt32(splitData[68]));
			}
			if (splitData[69] != "-1")
			{
				this._chTwItemNoList.Add(Convert.ToInt32(splitData[69]));
			}
			if (splitData[70] != "-1")
			{
				this._chTwItemAmountList.Add(Convert.ToInt32(splitData[70]));
			}
			// Slot 24, columns 71 to 73.
			if (splitData[71] != "-1")
			{
				this._chTwItemTypeList.Add((ItemType)Convert.ToInt32(splitData[71]));
			}
			if (splitData[72] != "-1")
			{
				this._chTwItemNoList.Add(Convert.ToInt32(splitData[72]));
			}
			if (splitData[73] != "-1")
			{
				this._chTwItemAmountList.Add(Convert.ToInt32(splitData[73]));
			}
			if (splitData[74] != "-1")
			{
				this._chTwItemTypeList.Add((ItemType)Convert.ToInt32(splitData[74]));
			}
			if (splitData[75] != "-1")
			{
				this._chTwItemNoList.Add(Convert.ToInt32(splitData[75]));
			}
			if (splitData[76] != "-1")
			{
				this._chTwItemAmountList.Add(Convert.ToInt32(splitData[76]));
			}
			// Slot 26, columns 77 to 79.
			if (splitData[77] != "-1")
			{
				this._chTwItemTypeList.Add((ItemType)Convert.ToInt32(splitData[77]));
			}
			if (splitData[78] != "-1")
			{
				this._chTwItemNoList.Add(Convert.ToInt32(splitData[78]));
			}
			if (splitData[79] != "-1")
			{
				this._chTwItemAmountList.Add(Convert.ToInt32(splitData[79]));
			}
			if (splitData[80] != "-1")
			{
				this._chTwItemTypeList.Add((ItemType)Convert.ToInt32(splitData[80]));
			}
			if (splitData[81] != "-1")
			{
				this._chTwItemNoList.Add(Convert.ToInt32(splitData[81]));
			}
			if (splitData[82] != "-1")
			{
				this._chTwItemAmountList.Add(Convert.ToInt32(splitData[82]));
			}
			// Slot 28, columns 83 to 85.
			if (splitData[83] != "-1")
			{
				this._chTwItemTypeList.Add((ItemType)Convert.ToInt32(splitData[83]));
			}
			if (splitData[84] != "-1")
			{
				this._chTwItemNoList.Add(Convert.ToInt32(splitData[84]));
			}
			if (splitData[85] != "-1")
			{
				this._chTwItemAmountList.Add(Convert.ToInt32(splitData[85]));
			}
			if (splitData[86] != "-1")
			{
				this._chTwItemTypeList.Add((ItemType)Convert.ToInt32(splitData[86]));
			}
			if (splitData[87] != "-1")
			{
				this._chTwItemNoList.Add(Convert.ToInt32(splitData[87]));
			}
			if (splitData[88] != "-1")
			{
				this._chTwItemAmountList.Add(Convert.ToInt32(splitData[88]));
			}
			// Slot 30, columns 89 to 91. These checks run in column order, so slot 30's entries
			// always come after those of slots 1 to 29.
			if (splitData[89] != "-1")
			{
				this._chTwItemTypeList.Add((ItemType)Convert.ToInt32(splitData[89]));
			}
			if (splitData[90] != "-1")
			{
				this._chTwItemNoList.Add(Convert.ToInt32(splitData[90]));
			}
			if (splitData[91] != "-1")
			{
				this._chTwItemAmountList.Add(Convert.ToInt32(splitData[91]));
			}
			if (splitData[92] != "-1")
			{
				this._chTwItemTypeList.Add((ItemType)Convert.ToInt32(splitData[92]));
			}
			if (splitData[93] != "-1")
			{
				this._chTwItemNoList.Add(Convert.ToInt32(splitData[93]));
			}
			if (splitData[94] != "-1")
			{
				this._chTwItemAmountList.Add(Convert.ToInt32(splitData[94]));
			}
			// Slot 32, columns 95 to 97.
			if (splitData[95] != "-1")
			{
				this._chTwItemTypeList.Add((ItemType)Convert.ToInt32(splitData[95]));
			}
			if (splitData[96] != "-1")
			{
				this._chTwItemNoList.Add(Convert.ToInt32(splitData[96]));
			}
			if (splitData[97] != "-1")
			{
				this._chTwItemAmountList.Add(Convert.ToInt32(splitData[97]));
			}
			// Slot 33, columns 98 to 100.
			if (splitData[98] != "-1")
			{
				this._chTwItemTypeList.Add((ItemType)Convert.ToInt32(splitData[98]));
			}
			if (splitData[99] != "-1")
			{
				this._chTwItemNoList.Add(Convert.ToInt32(splitData[99]));
			}
			if (splitData[100] != "-1")
			{
				this._chTwItemAmountList.Add(Convert.ToInt32(splitData[100]));
			}
			if (splitData[101] != "-1")
			{
				this._chTwItemTypeList.Add((ItemType)Convert.ToInt32(splitData[101]));
			}
			if (splitData[102] != "-1")
			{
				this._chTwItemNoList.Add(Convert.ToInt32(splitData[102]));
			}
			if (splitData[103] != "-1")
			{
				this._chTwItemAmountList.Add(Convert.ToInt32(splitData[103]));
			}
			// Slot 35, columns 104 to 106.
			if (splitData[104] != "-1")
			{
				this._chTwItemTypeList.Add((ItemType)Convert.ToInt32(splitData[104]));
			}
			if (splitData[105] != "-1")
			{
				this._chTwItemNoList.Add(Convert.ToInt32(splitData[105]));
			}
			if (splitData[106] != "-1")
			{
				this._chTwItemAmountList.Add(Convert.ToInt32(splitData[106]));
			}
			// Slot 36, columns 107 to 109.
			if (splitData[107] != "-1")
			{
				this._chTwItemTypeList.Add((ItemType)Convert.ToInt32(splitData[107]));
			}
			if (splitData[108] != "-1")
			{
				this._chTwItemNoList.Add(Convert.ToInt32(splitData[108]));
			}
			if (splitData[109] != "-1")
			{
				this._chTwItemAmountList.Add(Convert.ToInt32(splitData[109]));
			}
			if (splitData[110] != "-1")
			{
				this._chTwItemTypeList.Add((ItemType)Convert.ToInt32(splitData[110]));
			}
			if (splitData[111] != "-1")
			{
				this._chTwItemNoList.Add(Convert.ToInt32(splitData[111]));
			}
			if (splitData[112] != "-1")
			{
				this._chTwItemAmountList.Add(Convert.ToInt32(splitData[112]));
			}
			// Slot 38, columns 113 to 115.
			if (splitData[113] != "-1")
			{
				this._chTwItemTypeList.Add((ItemType)Convert.ToInt32(splitData[113]));
			}
			if (splitData[114] != "-1")
			{
				this._chTwItemNoList.Add(Convert.ToInt32(splitData[114]));
			}
			if (splitData[115] != "-1")
			{
				this._chTwItemAmountList.Add(Convert.ToInt32(splitData[115]));
			}
			if (splitData[116] != "-1")
			{
				this._chTwItemTypeList.Add((ItemType)Convert.ToInt32(splitData[116]));
			}
			if (splitData[117] != "-1")
			{
				this._chTwItemNoList.Add(Convert.ToInt32(splitData[117]));
			}
			if (splitData[118] != "-1")
			{
				this._chTwItemAmountList.Add(Convert.ToInt32(splitData[118]));
			}
			// Slot 40, columns 119 to 121.
			if (splitData[119] != "-1")
			{
				this._chTwItemTypeList.Add((ItemType)Convert.ToInt32(splitData[119]));
			}
			if (splitData[120] != "-1")
			{
				this._chTwItemNoList.Add(Convert.ToInt32(splitData[120]));
			}
			if (splitData[121] != "-1")
			{
				this._chTwItemAmountList.Add(Convert.ToInt32(splitData[121]));
			}
			if (splitData[122] != "-1")
			{
				this._chTwItemTypeList.Add((ItemType)Convert.ToInt32(splitData[122]));
			}
			if (splitData[123] != "-1")
			{
				this._chTwItemNoList.Add(Convert.ToInt32(splitData[123]));
			}
			if (splitData[124] != "-1")
			{
				this._chTwItemAmountList.Add(Convert.ToInt32(splitData[124]));
			}
			// Slot 42, columns 125 to 127.
			if (splitData[125] != "-1")
			{
				this._chTwItemTypeList.Add((ItemType)Convert.ToInt32(splitData[125]));
			}
			if (splitData[126] != "-1")
			{
				this._chTwItemNoList.Add(Convert.ToInt32(splitData[126]));
			}
			if (splitData[127] != "-1")
			{
				this._chTwItemAmountList.Add(Convert.ToInt32(splitData[127]));
			}
			// Slot 43, columns 128 to 130.
			if (splitData[128] != "-1")
			{
				this._chTwItemTypeList.Add((ItemType)Convert.ToInt32(splitData[128]));
			}
			if (splitData[129] != "-1")
			{
				this._chTwItemNoList.Add(Convert.ToInt32(splitData[129]));
			}
			if (splitData[130] != "-1")
			{
				this._chTwItemAmountList.Add(Convert.ToInt32(splitData[130]));
			}
			// Slot 44, columns 131 to 133.
			if (splitData[131] != "-1")
			{
				this._chTwItemTypeList.Add((ItemType)Convert.ToInt32(splitData[131]));
			}
			if (splitData[132] != "-1")
			{
				this._chTwItemNoList.Add(Convert.ToInt32(splitData[132]));
			}
			if (splitData[133] != "-1")
			{
				this._chTwItemAmountList.Add(Convert.ToInt32(splitData[133]));
			}
			// Slot 45, the last, columns 134 to 136. A row filled in every slot gives each list 45
			// entries.
			if (splitData[134] != "-1")
			{
				this._chTwItemTypeList.Add((ItemType)Convert.ToInt32(splitData[134]));
			}
			if (splitData[135] != "-1")
			{
				this._chTwItemNoList.Add(Convert.ToInt32(splitData[135]));
			}
			// Column 136 is the highest index read, so any columns past it in the row are ignored.
			if (splitData[136] != "-1")
			{
				this._chTwItemAmountList.Add(Convert.ToInt32(splitData[136]));
			}
		}
	}
}
