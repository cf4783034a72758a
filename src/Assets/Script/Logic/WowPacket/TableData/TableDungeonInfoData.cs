/*
 * Turns one row of a split text table into an object holding a row number and four integer lists.
 * The constructor reads fixed column positions: column 0 is the row number, columns 1 to 16 feed
 * the area list, 17 to 80 the appear list, 81 to 144 the drop list and 145 to 208 the drop type
 * list. A cell equal to the exact string "-1" counts as empty and is skipped, so each list holds
 * only the filled cells, kept in column order. The row is parsed once, in the constructor, and the
 * get-only properties then hand out the same list instances the constructor filled.
 */
using System;
using System.Collections.Generic;

namespace Creatures
{
	/// <summary>
	/// One parsed table row. Its fields are protected, so derived classes can read and change them
	/// directly, without going through the properties.
	/// </summary>
	public class TableDungeonInfoReferenceData
	{
		/// <summary>
		/// Row number taken from column 0. It is set without the "-1" check the other columns get.
		/// </summary>
		protected int _no;

		/// <summary>
		/// Filled from columns 1 to 16, so it holds between 0 and 16 values. It is created at
		/// declaration, so it is never null, even when every area cell is "-1".
		/// </summary>
		protected List<int> _areaNoList = new List<int>();

		/// <summary>
		/// Filled from columns 17 to 80, so it holds between 0 and 64 values, in column order.
		/// </summary>
		protected List<int> _dungeonAppearList = new List<int>();

		/// <summary>
		/// Filled from columns 81 to 144, so it holds between 0 and 64 values, in column order.
		/// </summary>
		protected List<int> _dungeonDropList = new List<int>();

		/// <summary>
		/// Filled from columns 145 to 208, so it holds between 0 and 64 values. It is filled
		/// separately from the drop list, with its own "-1" checks.
		/// </summary>
		protected List<int> _dungeonDropTypeList = new List<int>();

		/// <summary>
		/// Expects splitData to have at least 209 elements, indices 0 through 208. A shorter array
		/// throws IndexOutOfRangeException partway through, and no object is produced. Any element
		/// that is not "-1" and is not a valid 32-bit integer string makes Convert.ToInt32 throw
		/// FormatException or OverflowException, which also ends construction. Elements past index
		/// 208 are never read. A null element is not equal to "-1", so it reaches Convert.ToInt32,
		/// which returns 0 for a null string, and the list gains a 0.
		/// </summary>
		public TableDungeonInfoReferenceData( string[] splitData )
		{
			// No skip rule applies here. A "-1" in column 0 gives a row number of -1 rather than
			// an empty value.
			this._no = System.Convert.ToInt32( splitData[0] );

			// The area block starts here. Only the exact string "-1" is skipped. Other spellings
			// such as " -1" or "-01" fail the comparison, still parse to -1 and are added. Because
			// skipped cells leave no gap, a value's position in the list is not its column offset.
			// For example, columns 1 to 3 holding "5", "-1", "7" give an area list of [5, 7], and
			// 7 sits at index 1, not 2.
			if( splitData[1] != "-1" ) { this._areaNoList.Add( System.Convert.ToInt32( splitData[1] ) ); }
			if( splitData[2] != "-1" ) { this._areaNoList.Add( System.Convert.ToInt32( splitData[2] ) ); }
			if( splitData[3] != "-1" ) { this._areaNoList.Add( System.Convert.ToInt32( splitData[3] ) ); }
			if( splitData[4] != "-1" ) { this._areaNoList.Add( System.Convert.ToInt32( splitData[4] ) ); }
			if( splitData[5] != "-1" ) { this._areaNoList.Add( System.Convert.ToInt32( splitData[5] ) ); }
			if( splitData[6] != "-1" ) { this._areaNoList.Add( System.Convert.ToInt32( splitData[6] ) ); }
			if( splitData[7] != "-1" ) { this._areaNoList.Add( System.Convert.ToInt32( splitData[7] ) ); }
			if( splitData[8] != "-1" ) { this._areaNoList.Add( System.Convert.ToInt32( splitData[8] ) ); }
			if( splitData[9] != "-1" ) { this._areaNoList.Add( System.Convert.ToInt32( splitData[9] ) ); }
			if( splitData[10] != "-1" ) { this._areaNoList.Add( System.Convert.ToInt32( splitData[10] ) ); }
			if( splitData[11] != "-1" ) { this._areaNoList.Add( System.Convert.ToInt32( splitData[11] ) ); }
			if( splitData[12] != "-1" ) { this._areaNoList.Add( System.Convert.ToInt32( splitData[12] ) ); }
			if( splitData[13] != "-1" ) { this._areaNoList.Add( System.Convert.ToInt32( splitData[13] ) ); }
			if( splitData[14] != "-1" ) { this._areaNoList.Add( System.Convert.ToInt32( splitData[14] ) ); }
			if( splitData[15] != "-1" ) { this._areaNoList.Add( System.Convert.ToInt32( splitData[15] ) ); }
			// Index 16 is the last area column, which makes 16 area columns (1 to 16). The appear
			// block starts at the very next index, so shifting either boundary changes which list
			// every later column feeds.
			if( splitData[16] != "-1" ) { this._areaNoList.Add( System.Convert.ToInt32( splitData[16] ) ); }

			// The appear block covers indices 17 through 80, which is 64 columns, with the same
			// skip rule. For example, if only columns 17 and 20 are filled, with "3" and "9", the
			// appear list is [3, 9] and its Count is 2.
			if( splitData[17] != "-1" ) { this._dungeonAppearList.Add( System.Convert.ToInt32( splitData[17] ) ); }
			if( splitData[18] != "-1" ) { this._dungeonAppearList.Add( System.Convert.ToInt32( splitData[18] ) ); }
			if( splitData[19] != "-1" ) { this._dungeonAppearList.Add( System.Convert.ToInt32( splitData[19] ) ); }
			if( splitData[20] != "-1" ) { this._dungeonAppearList.Add( System.Convert.ToInt32( splitData[20] ) ); }
			if( splitData[21] != "-1" ) { this._dungeonAppearList.Add( System.Convert.ToInt32( splitData[21] ) ); }
			if( splitData[22] != "-1" ) { this._dungeonAppearList.Add( System.Convert.ToInt32( splitData[22] ) ); }
			if( splitData[23] != "-1" ) { this._dungeonAppearList.Add( System.Convert.ToInt32( splitData[23] ) ); }
			if( splitData[24] != "-1" ) { this._dungeonAppearList.Add( System.Convert.ToInt32( splitData[24] ) ); }
			if( splitData[25] != "-1" ) { this._dungeonAppearList.Add( System.Convert.ToInt32( splitData[25] ) ); }
			if( splitData[26] != "-1" ) { this._dungeonAppearList.Add( System.Convert.ToInt32( splitData[26] ) ); }
			if( splitData[27] != "-1" ) { this._dungeonAppearList.Add( System.Convert.ToInt32( splitData[27] ) ); }
			if( splitData[28] != "-1" ) { this._dungeonAppearList.Add( System.Convert.ToInt32( splitData[28] ) ); }
			if( splitData[29] != "-1" ) { this._dungeonAppearList.Add( System.Convert.ToInt32( splitData[29] ) ); }
			if( splitData[30] != "-1" ) { this._dungeonAppearList.Add( System.Convert.ToInt32( splitData[30] ) ); }
			if( splitData[31] != "-1" ) { this._dungeonAppearList.Add( System.Convert.ToInt32( splitData[31] ) ); }
			if( splitData[32] != "-1" ) { this._dungeonAppearList.Add( System.Convert.ToInt32( splitData[32] ) ); }
			if( splitData[33] != "-1" ) { this._dungeonAppearList.Add( System.Convert.ToInt32( splitData[33] ) ); }
			if( splitData[34] != "-1" ) { this._dungeonAppearList.Add( System.Convert.ToInt32( splitData[34] ) ); }
			if( splitData[35] != "-1" ) { this._dungeonAppearList.Add( System.Convert.ToInt32( splitData[35] ) ); }
			if( splitData[36] != "-1" ) { this._dungeonAppearList.Add( System.Convert.ToInt32( splitData[36] ) ); }
			if( splitData[37] != "-1" ) { this._dungeonAppearList.Add( System.Convert.ToInt32( splitData[37] ) ); }
			if( splitData[38] != "-1" ) { this._dungeonAppearList.Add( System.Convert.ToInt32( splitData[38] ) ); }
			if( splitData[39] != "-1" ) { this._dungeonAppearList.Add( System.Convert.ToInt32( splitData[39] ) ); }
			if( splitData[40] != "-1" ) { this._dungeonAppearList.Add( System.Convert.ToInt32( splitData[40] ) ); }
			if( splitData[41] != "-1" ) { this._dungeonAppearList.Add( System.Convert.ToInt32( splitData[41] ) ); }
			if( splitData[42] != "-1" ) { this._dungeonAppearList.Add( System.Convert.ToInt32( splitData[42] ) ); }
			if( splitData[43] != "-1" ) { this._dungeonAppearList.Add( System.Convert.ToInt32( splitData[43] ) ); }
			if( splitData[44] != "-1" ) { this._dungeonAppearList.Add( System.Convert.ToInt32( splitData[44] ) ); }
			if( splitData[45] != "-1" ) { this._dungeonAppearList.Add( System.Convert.ToInt32( splitData[45] ) ); }
			if( splitData[46] != "-1" ) { this._dungeonAppearList.Add( System.Convert.ToInt32( splitData[46] ) ); }
			if( splitData[47] != "-1" ) { this._dungeonAppearList.Add( System.Convert.ToInt32( splitData[47] ) ); }
			if( splitData[48] != "-1" ) { this._dungeonAppearList.Add( System.Convert.ToInt32( splitData[48] ) ); }
			if( splitData[49] != "-1" ) { this._dungeonAppearList.Add( System.Convert.ToInt32( splitData[49] ) ); }
			if( splitData[50] != "-1" ) { this._dungeonAppearList.Add( System.Convert.ToInt32( splitData[50] ) ); }
			if( splitData[51] != "-1" ) { this._dungeonAppearList.Add( System.Convert.ToInt32( splitData[51] ) ); }
			if( splitData[52] != "-1" ) { this._dungeonAppearList.Add( System.Convert.ToInt32( splitData[52] ) ); }
			if( splitData[53] != "-1" ) { this._dungeonAppearList.Add( System.Convert.ToInt32( splitData[53] ) ); }
			if( splitData[54] != "-1" ) { this._dungeonAppearList.Add( System.Convert.ToInt32( splitData[54] ) ); }
			if( splitData[55] != "-1" ) { this._dungeonAppearList.Add( System.Convert.ToInt32( splitData[55] ) ); }
			if( splitData[56] != "-1" ) { this._dungeonAppearList.Add( System.Convert.ToInt32( splitData[56] ) ); }
			if( splitData[57] != "-1" ) { this._dungeonAppearList.Add( System.Convert.ToInt32( splitData[57] ) ); }
			if( splitData[58] != "-1" ) { this._dungeonAppearList.Add( System.Convert.ToInt32( splitData[58] ) ); }
			if( splitData[59] != "-1" ) { this._dungeonAppearList.Add( System.Convert.ToInt32( splitData[59] ) ); }
			if( splitData[60] != "-1" ) { this._dungeonAppearList.Add( System.Convert.ToInt32( splitData[60] ) ); }
			if( splitData[61] != "-1" ) { this._dungeonAppearList.Add( System.Convert.ToInt32( splitData[61] ) ); }
			if( splitData[62] != "-1" ) { this._dungeonAppearList.Add( System.Convert.ToInt32( splitData[62] ) ); }
			if( splitData[63] != "-1" ) { this._dungeonAppearList.Add( System.Convert.ToInt32( splitData[63] ) ); }
			if( splitData[64] != "-1" ) { this._dungeonAppearList.Add( System.Convert.ToInt32( splitData[64] ) ); }
			if( splitData[65] != "-1" ) { this._dungeonAppearList.Add( System.Convert.ToInt32( splitData[65] ) ); }
			if( splitData[66] != "-1" ) { this._dungeonAppearList.Add( System.Convert.ToInt32( splitData[66] ) ); }
			if( splitData[67] != "-1" ) { this._dungeonAppearList.Add( System.Convert.ToInt32( splitData[67] ) ); }
			if( splitData[68] != "-1" ) { this._dungeonAppearList.Add( System.Convert.ToInt32( splitData[68] ) ); }
			if( splitData[69] != "-1" ) { this._dungeonAppearList.Add( System.Convert.ToInt32( splitData[69] ) ); }
			if( splitData[70] != "-1" ) { this._dungeonAppearList.Add( System.Convert.ToInt32( splitData[70] ) ); }
			if( splitData[71] != "-1" ) { this._dungeonAppearList.Add( System.Convert.ToInt32( splitData[71] ) ); }
			if( splitData[72] != "-1" ) { this._dungeonAppearList.Add( System.Convert.ToInt32( splitData[72] ) ); }
			if( splitData[73] != "-1" ) { this._dungeonAppearList.Add( System.Convert.ToInt32( splitData[73] ) ); }
			if( splitData[74] != "-1" ) { this._dungeonAppearList.Add( System.Convert.ToInt32( splitData[74] ) ); }
			if( splitData[75] != "-1" ) { this._dungeonAppearList.Add( System.Convert.ToInt32( splitData[75] ) ); }
			if( splitData[76] != "-1" ) { this._dungeonAppearList.Add( System.Convert.ToInt32( splitData[76] ) ); }
			if( splitData[77] != "-1" ) { this._dungeonAppearList.Add( System.Convert.ToInt32( splitData[77] ) ); }
			if( splitData[78] != "-1" ) { this._dungeonAppearList.Add( System.Convert.ToInt32( splitData[78] ) ); }
			if( splitData[79] != "-1" ) { this._dungeonAppearList.Add( System.Convert.ToInt32( splitData[79] ) ); }
			// Index 80 is the last appear column. 80 - 17 + 1 = 64 entries at most.
			if( splitData[80] != "-1" ) { this._dungeonAppearList.Add( System.Convert.ToInt32( splitData[80] ) ); }

			// The drop block covers indices 81 through 144, which is also 64 columns. It is parsed
			// and compacted in the same way as the other blocks.
			if( splitData[81] != "-1" ) { this._dungeonDropList.Add( System.Convert.ToInt32( splitData[81] ) ); }
			if( splitData[82] != "-1" ) { this._dungeonDropList.Add( System.Convert.ToInt32( splitData[82] ) ); }
			if( splitData[83] != "-1" ) { this._dungeonDropList.Add( System.Convert.ToInt32( splitData[83] ) ); }
			if( splitData[84] != "-1" ) { this._dungeonDropList.Add( System.Convert.ToInt32( splitData[84] ) ); }
			if( splitData[85] != "-1" ) { this._dungeonDropList.Add( System.Convert.ToInt32( splitData[85] ) ); }
			if( splitData[86] != "-1" ) { this._dungeonDropList.Add( System.Convert.ToInt32( splitData[86] ) ); }
			if( splitData[87] != "-1" ) { this._dungeonDropList.Add( System.Convert.ToInt32( splitData[87] ) ); }
			if( splitData[88] != "-1" ) { this._dungeonDropList.Add( System.Convert.ToInt32( splitData[88] ) ); }
			if( splitData[89] != "-1" ) { this._dungeonDropList.Add( System.Convert.ToInt32( splitData[89] ) ); }
			if( splitData[90] != "-1" ) { this._dungeonDropList.Add( System.Convert.ToInt32( splitData[90] ) ); }
			if( splitData[91] != "-1" ) { this._dungeonDropList.Add( System.Convert.ToInt32( splitData[91] ) ); }
			if( splitData[92] != "-1" ) { this._dungeonDropList.Add( System.Convert.ToInt32( splitData[92] ) ); }
			if( splitData[93] != "-1" ) { this._dungeonDropList.Add( System.Convert.ToInt32( splitData[93] ) ); }
			if( splitData[94] != "-1" ) { this._dungeonDropList.Add( System.Convert.ToInt32( splitData[94] ) ); }
			if( splitData[95] != "-1" ) { this._dungeonDropList.Add( System.Convert.ToInt32( splitData[95] ) ); }
			if( splitData[96] != "-1" ) { this._dungeonDropList.Add( System.Convert.ToInt32( splitData[96] ) ); }
			if( splitData[97] != "-1" ) { this._dungeonDropList.Add( System.Convert.ToInt32( splitData[97] ) ); }
			if( splitData[98] != "-1" ) { this._dungeonDropList.Add( System.Convert.ToInt32( splitData[98] ) ); }
			if( splitData[99] != "-1" ) { this._dungeonDropList.Add( System.Convert.ToInt32( splitData[99] ) ); }
			if( splitData[100] != "-1" ) { this._dungeonDropList.Add( System.Convert.ToInt32( splitData[100] ) ); }
			if( splitData[101] != "-1" ) { this._dungeonDropList.Add( System.Convert.ToInt32( splitData[101] ) ); }
			if( splitData[102] != "-1" ) { this._dungeonDropList.Add( System.Convert.ToInt32( splitData[102] ) ); }
			if( splitData[103] != "-1" ) { this._dungeonDropList.Add( System.Convert.ToInt32( splitData[103] ) ); }
			if( splitData[104] != "-1" ) { this._dungeonDropList.Add( System.Convert.ToInt32( splitData[104] ) ); }
			if( splitData[105] != "-1" ) { this._dungeonDropList.Add( System.Convert.ToInt32( splitData[105] ) ); }
			if( splitData[106] != "-1" ) { this._dungeonDropList.Add( System.Convert.ToInt32( splitData[106] ) ); }
			if( splitData[107] != "-1" ) { this._dungeonDropList.Add( System.Convert.ToInt32( splitData[107] ) ); }
			if( splitData[108] != "-1" ) { this._dungeonDropList.Add( System.Convert.ToInt32( splitData[108] ) ); }
			if( splitData[109] != "-1" ) { this._dungeonDropList.Add( System.Convert.ToInt32( splitData[109] ) ); }
			if( splitData[110] != "-1" ) { this._dungeonDropList.Add( System.Convert.ToInt32( splitData[110] ) ); }
			if( splitData[111] != "-1" ) { this._dungeonDropList.Add( System.Convert.ToInt32( splitData[111] ) ); }
			if( splitData[112] != "-1" ) { this._dungeonDropList.Add( System.Convert.ToInt32( splitData[112] ) ); }
			if( splitData[113] != "-1" ) { this._dungeonDropList.Add( System.Convert.ToInt32( splitData[113] ) ); }
			if( splitData[114] != "-1" ) { this._dungeonDropList.Add( System.Convert.ToInt32( splitData[114] ) ); }
			if( splitData[115] != "-1" ) { this._dungeonDropList.Add( System.Convert.ToInt32( splitData[115] ) ); }
			if( splitData[116] != "-1" ) { this._dungeonDropList.Add( System.Convert.ToInt32( splitData[116] ) ); }
			if( splitData[117] != "-1" ) { this._dungeonDropList.Add( System.Convert.ToInt32( splitData[117] ) ); }
			if( splitData[118] != "-1" ) { this._dungeonDropList.Add( System.Convert.ToInt32( splitData[118] ) ); }
			if( splitData[119] != "-1" ) { this._dungeonDropList.Add( System.Convert.ToInt32( splitData[119] ) ); }
			if( splitData[120] != "-1" ) { this._dungeonDropList.Add( System.Convert.ToInt32( splitData[120] ) ); }
			if( splitData[121] != "-1" ) { this._dungeonDropList.Add( System.Convert.ToInt32( splitData[121] ) ); }
			if( splitData[122] != "-1" ) { this._dungeonDropList.Add( System.Convert.ToInt32( splitData[122] ) ); }
			if( splitData[123] != "-1" ) { this._dungeonDropList.Add( System.Convert.ToInt32( splitData[123] ) ); }
			if( splitData[124] != "-1" ) { this._dungeonDropList.Add( System.Convert.ToInt32( splitData[124] ) ); }
			if( splitData[125] != "-1" ) { this._dungeonDropList.Add( System.Convert.ToInt32( splitData[125] ) ); }
			if( splitData[126] != "-1" ) { this._dungeonDropList.Add( System.Convert.ToInt32( splitData[126] ) ); }
			if( splitData[127] != "-1" ) { this._dungeonDropList.Add( System.Convert.ToInt32( splitData[127] ) ); }
			if( splitData[128] != "-1" ) { this._dungeonDropList.Add( System.Convert.ToInt32( splitData[128] ) ); }
			if( splitData[129] != "-1" ) { this._dungeonDropList.Add( System.Convert.ToInt32( splitData[129] ) ); }
			if( splitData[130] != "-1" ) { this._dungeonDropList.Add( System.Convert.ToInt32( splitData[130] ) ); }
			if( splitData[131] != "-1" ) { this._dungeonDropList.Add( System.Convert.ToInt32( splitData[131] ) ); }
			if( splitData[132] != "-1" ) { this._dungeonDropList.Add( System.Convert.ToInt32( splitData[132] ) ); }
			if( splitData[133] != "-1" ) { this._dungeonDropList.Add( System.Convert.ToInt32( splitData[133] ) ); }
			if( splitData[134] != "-1" ) { this._dungeonDropList.Add( System.Convert.ToInt32( splitData[134] ) ); }
			if( splitData[135] != "-1" ) { this._dungeonDropList.Add( System.Convert.ToInt32( splitData[135] ) ); }
			if( splitData[136] != "-1" ) { this._dungeonDropList.Add( System.Convert.ToInt32( splitData[136] ) ); }
			if( splitData[137] != "-1" ) { this._dungeonDropList.Add( System.Convert.ToInt32( splitData[137] ) ); }
			if( splitData[138] != "-1" ) { this._dungeonDropList.Add( System.Convert.ToInt32( splitData[138] ) ); }
			if( splitData[139] != "-1" ) { this._dungeonDropList.Add( System.Convert.ToInt32( splitData[139] ) ); }
			if( splitData[140] != "-1" ) { this._dungeonDropList.Add( System.Convert.ToInt32( splitData[140] ) ); }
			if( splitData[141] != "-1" ) { this._dungeonDropList.Add( System.Convert.ToInt32( splitData[141] ) ); }
			if( splitData[142] != "-1" ) { this._dungeonDropList.Add( System.Convert.ToInt32( splitData[142] ) ); }
			if( splitData[143] != "-1" ) { this._dungeonDropList.Add( System.Convert.ToInt32( splitData[143] ) ); }
			// Index 144 is the last drop column, 144 - 81 + 1 = 64. The drop type block starts at
			// the next index, with no separator column.
			if( splitData[144] != "-1" ) { this._dungeonDropList.Add( System.Convert.ToInt32( splitData[144] ) ); }
			// The drop type block covers indices 145 through 208, giving 64 columns, one for each
			// drop column at offset +64 (81 and 145, 82 and 146, and so on). Each list compacts on
			// its own "-1" checks, so a drop and a drop type share a list index only when their
			// "-1" cells fall at the same offsets. For example, drop cells "10", "-1", "12" with
			// type cells "1", "2", "3" give a drop list [10, 12] and a type list [1, 2, 3], and
			// index 1 then pairs 12 with 2.
			if( splitData[145] != "-1" ) { this._dungeonDropTypeList.Add( System.Convert.ToInt32( splitData[145] ) ); }
			if( splitData[146] != "-1" ) { this._dungeonDropTypeList.Add( System.Convert.ToInt32( splitData[146] ) ); }
			if( splitData[147] != "-1" ) { this._dungeonDropTypeList.Add( System.Convert.ToInt32( splitData[147] ) ); }
			if( splitData[148] != "-1" ) { this._dungeonDropTypeList.Add( System.Convert.ToInt32( splitData[148] ) ); }
			if( splitData[149] != "-1" ) { this._dungeonDropTypeList.Add( System.Convert.ToInt32( splitData[149] ) ); }
			if( splitData[150] != "-1" ) { this._dungeonDropTypeList.Add( System.Convert.ToInt32( splitData[150] ) ); }
			if( splitData[151] != "-1" ) { this._dungeonDropTypeList.Add( System.Convert.ToInt32( splitData[151] ) ); }
			if( splitData[152] != "-1" ) { this._dungeonDropTypeList.Add( System.Convert.ToInt32( splitData[152] ) ); }
			if( splitData[153] != "-1" ) { this._dungeonDropTypeList.Add( System.Convert.ToInt32( splitData[153] ) ); }
			if( splitData[154] != "-1" ) { this._dungeonDropTypeList.Add( System.Convert.ToInt32( splitData[154] ) ); }
			if( splitData[155] != "-1" ) { this._dungeonDropTypeList.Add( System.Convert.ToInt32( splitData[155] ) ); }
			if( splitData[156] != "-1" ) { this._dungeonDropTypeList.Add( System.Convert.ToInt32( splitData[156] ) ); }
			if( splitData[157] != "-1" ) { this._dungeonDropTypeList.Add( System.Convert.ToInt32( splitData[157] ) ); }
			if( splitData[158] != "-1" ) { this._dungeonDropTypeList.Add( System.Convert.ToInt32( splitData[158] ) ); }
			if( splitData[159] != "-1" ) { this._dungeonDropTypeList.Add( System.Convert.ToInt32( splitData[159] ) ); }
			if( splitData[160] != "-1" ) { this._dungeonDropTypeList.Add( System.Convert.ToInt32( splitData[160] ) ); }
			if( splitData[161] != "-1" ) { this._dungeonDropTypeList.Add( System.Convert.ToInt32( splitData[161] ) ); }
			if( splitData[162] != "-1" ) { this._dungeonDropTypeList.Add( System.Convert.ToInt32( splitData[162] ) ); }
			if( splitData[163] != "-1" ) { this._dungeonDropTypeList.Add( System.Convert.ToInt32( splitData[163] ) ); }
			if( splitData[164] != "-1" ) { this._dungeonDropTypeList.Add( System.Convert.ToInt32( splitData[164] ) ); }
			if( splitData[165] != "-1" ) { this._dungeonDropTypeList.Add( System.Convert.ToInt32( splitData[165] ) ); }
			if( splitData[166] != "-1" ) { this._dungeonDropTypeList.Add( System.Convert.ToInt32( splitData[166] ) ); }
			if( splitData[167] != "-1" ) { this._dungeonDropTypeList.Add( System.Convert.ToInt32( splitData[167] ) ); }
			if( splitData[168] != "-1" ) { this._dungeonDropTypeList.Add( System.Convert.ToInt32( splitData[168] ) ); }
			if( splitData[169] != "-1" ) { this._dungeonDropTypeList.Add( System.Convert.ToInt32( splitData[169] ) ); }
			if( splitData[170] != "-1" ) { this._dungeonDropTypeList.Add( System.Convert.ToInt32( splitData[170] ) ); }
			if( splitData[171] != "-1" ) { this._dungeonDropTypeList.Add( System.Convert.ToInt32( splitData[171] ) ); }
			if( splitData[172] != "-1" ) { this._dungeonDropTypeList.Add( System.Convert.ToInt32( splitData[172] ) ); }
			if( splitData[173] != "-1" ) { this._dungeonDropTypeList.Add( System.Convert.ToInt32( splitData[173] ) ); }
			if( splitData[174] != "-1" ) { this._dungeonDropTypeList.Add( System.Convert.ToInt32( splitData[174] ) ); }
			if( splitData[175] != "-1" ) { this._dungeonDropTypeList.Add( System.Convert.ToInt32( splitData[175] ) ); }
			if( splitData[176] != "-1" ) { this._dungeonDropTypeList.Add( System.Convert.ToInt32( splitData[176] ) ); }
			if( splitData[177] != "-1" ) { this._dungeonDropTypeList.Add( System.Convert.ToInt32( splitData[177] ) ); }
			if( splitData[178] != "-1" ) { this._dungeonDropTypeList.Add( System.Convert.ToInt32( splitData[178] ) ); }
			if( splitData[179] != "-1" ) { this._dungeonDropTypeList.Add( System.Convert.ToInt32( splitData[179] ) ); }
			if( splitData[180] != "-1" ) { this._dungeonDropTypeList.Add( System.Convert.ToInt32( splitData[180] ) ); }
			if( splitData[181] != "-1" ) { this._dungeonDropTypeList.Add( System.Convert.ToInt32( splitData[181] ) ); }
			if( splitData[182] != "-1" ) { this._dungeonDropTypeList.Add( System.Convert.ToInt32( splitData[182] ) ); }
			if( splitData[183] != "-1" ) { this._dungeonDropTypeList.Add( System.Convert.ToInt32( splitData[183] ) ); }
			if( splitData[184] != "-1" ) { this._dungeonDropTypeList.Add( System.Convert.ToInt32( splitData[184] ) ); }
			if( splitData[185] != "-1" ) { this._dungeonDropTypeList.Add( System.Convert.ToInt32( splitData[185] ) ); }
			if( splitData[186] != "-1" ) { this._dungeonDropTypeList.Add( System.Convert.ToInt32( splitData[186] ) ); }
			if( splitData[187] != "-1" ) { this._dungeonDropTypeList.Add( System.Convert.ToInt32( splitData[187] ) ); }
			if( splitData[188] != "-1" ) { this._dungeonDropTypeList.Add( System.Convert.ToInt32( splitData[188] ) ); }
			if( splitData[189] != "-1" ) { this._dungeonDropTypeList.Add( System.Convert.ToInt32( splitData[189] ) ); }
			if( splitData[190] != "-1" ) { this._dungeonDropTypeList.Add( System.Convert.ToInt32( splitData[190] ) ); }
			if( splitData[191] != "-1" ) { this._dungeonDropTypeList.Add( System.Convert.ToInt32( splitData[191] ) ); }
			if( splitData[192] != "-1" ) { this._dungeonDropTypeList.Add( System.Convert.ToInt32( splitData[192] ) ); }
			if( splitData[193] != "-1" ) { this._dungeonDropTypeList.Add( System.Convert.ToInt32( splitData[193] ) ); }
			if( splitData[194] != "-1" ) { this._dungeonDropTypeList.Add( System.Convert.ToInt32( splitData[194] ) ); }
			if( splitData[195] != "-1" ) { this._dungeonDropTypeList.Add( System.Convert.ToInt32( splitData[195] ) ); }
			if( splitData[196] != "-1" ) { this._dungeonDropTypeList.Add( System.Convert.ToInt32( splitData[196] ) ); }
			if( splitData[197] != "-1" ) { this._dungeonDropTypeList.Add( System.Convert.ToInt32( splitData[197] ) ); }
			if( splitData[198] != "-1" ) { this._dungeonDropTypeList.Add( System.Convert.ToInt32( splitData[198] ) ); }
			if( splitData[199] != "-1" ) { this._dungeonDropTypeList.Add( System.Convert.ToInt32( splitData[199] ) ); }
			if( splitData[200] != "-1" ) { this._dungeonDropTypeList.Add( System.Convert.ToInt32( splitData[200] ) ); }
			if( splitData[201] != "-1" ) { this._dungeonDropTypeList.Add( System.Convert.ToInt32( splitData[201] ) ); }
			if( splitData[202] != "-1" ) { this._dungeonDropTypeList.Add( System.Convert.ToInt32( splitData[202] ) ); }
			if( splitData[203] != "-1" ) { this._dungeonDropTypeList.Add( System.Convert.ToInt32( splitData[203] ) ); }
			if( splitData[204] != "-1" ) { this._dungeonDropTypeList.Add( System.Convert.ToInt32( splitData[204] ) ); }
			if( splitData[205] != "-1" ) { this._dungeonDropTypeList.Add( System.Convert.ToInt32( splitData[205] ) ); }
			if( splitData[206] != "-1" ) { this._dungeonDropTypeList.Add( System.Convert.ToInt32( splitData[206] ) ); }
			if( splitData[207] != "-1" ) { this._dungeonDropTypeList.Add( System.Convert.ToInt32( splitData[207] ) ); }
			// Index 208 is the last column the constructor reads, so any array of 209 or more
			// elements is accepted, and trailing columns are ignored.
			if( splitData[208] != "-1" ) { this._dungeonDropTypeList.Add( System.Convert.ToInt32( splitData[208] ) ); }

		}
		/// <summary>
		/// Returns the row number parsed from column 0, including -1 if the row carried "-1" there.
		/// </summary>
		public int no
		{
			get{ return this._no; }
		}

		/// <summary>
		/// Returns the field itself, not a copy, so Add, Remove or Clear by a caller changes this
		/// row's data for every other reader. Its values keep the order of columns 1 to 16, minus
		/// the skipped cells.
		/// </summary>
		public List<int> areaNoList
		{
			get{ return this._areaNoList; }
		}

		/// <summary>
		/// Returns the same list instance the constructor filled from columns 17 to 80. An empty
		/// list, not null, means every appear cell was "-1".
		/// </summary>
		public List<int> dungeonAppearList
		{
			get{ return this._dungeonAppearList; }
		}

		/// <summary>
		/// Returns the live drop list from columns 81 to 144. Callers that index it together with
		/// dungeonDropTypeList should check both counts first, since each list was compacted on its
		/// own.
		/// </summary>
		public List<int> dungeonDropList
		{
			get{ return this._dungeonDropList; }
		}

		/// <summary>
		/// Returns the live drop type list from columns 145 to 208. Its Count can differ from the
		/// drop list's Count when the two blocks have "-1" in different positions.
		/// </summary>
		public List<int> dungeonDropTypeList
		{
			get{ return this._dungeonDropTypeList; }
		}
	}
}
