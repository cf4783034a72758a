/*
 * Loads a tab-separated table that lists, for each creature row, the world ids and region ids it
 * drops in, and serves them by the row's first column through static methods on the shared
 * instance. The TableCreatureDropInfo constructor reads the whole text asset once and turns every
 * data line into a TableCreatureDropInfoData. That data constructor reads fields 1 to 50 into a
 * world list and fields 51 to 100 into a region list, skipping "-1" cells and repeated values.
 * Each list therefore keeps only distinct ids, in first-seen column order. The getters hand out
 * either these lists or one element by position.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace Creatures
{
	/// <summary>
	/// Holds one parsed row. Its two lists are filled only in the constructor and handed out as the
	/// same List objects, so a caller that edits them changes the stored row for every later
	/// reader.
	/// </summary>
	public class TableCreatureDropInfoData
	{
		protected		int								_no;
		/// <summary>
		/// Distinct world ids from fields 1 to 50, in the order of their first occurrence; empty
		/// when every one of those cells is "-1".
		/// </summary>
		protected		List<int>						_dropWorldList				=	new List<int>();
		/// <summary>
		/// Distinct region ids from fields 51 to 100, filled the same way. A value present in the
		/// world list can still appear here, since each list is checked only against itself.
		/// </summary>
		protected		List<int>						_dropRegionList				=	new List<int>();

		/// <summary>
		/// Needs at least 101 fields, indexes 0 to 100, or an IndexOutOfRangeException escapes. A
		/// non-numeric cell, including an empty one, makes Convert.ToInt32 throw FormatException.
		/// Each step compares the raw text with "-1" first, so only an exact "-1" text is skipped.
		/// Only after that comparison passes is the cell parsed, twice: once for the Contains check
		/// and once for Add.
		/// </summary>
		public TableCreatureDropInfoData( string[] splitData )
		{
			// Field 0 becomes the row key that TableCreatureDropInfo stores the row under.
			_no								=  Convert.ToInt32(	splitData[0] );
			// World columns start at field 1. The Contains test keeps the list distinct: if fields
			// 1 to 4 hold "-1", "8", "8", "5", the list becomes [8, 5] and the second 8 is
			// dropped.
			if(  splitData[1] != "-1" && !dropWorldList.Contains( Convert.ToInt32(splitData[1]) ))
			{
				dropWorldList.Add( Convert.ToInt32(splitData[1] )	);			}
			// Each step below repeats the same test on the next field. Since the scan runs in
			// column order, a later duplicate never moves an id already in the list.
			if(  splitData[2] != "-1" && !dropWorldList.Contains( Convert.ToInt32(splitData[2]) ))
			{
				dropWorldList.Add( Convert.ToInt32(splitData[2] )	);			}
			if(  splitData[3] != "-1" && !dropWorldList.Contains( Convert.ToInt32(splitData[3]) ))
			{
				dropWorldList.Add( Convert.ToInt32(splitData[3] )	);			}
			if(  splitData[4] != "-1" && !dropWorldList.Contains( Convert.ToInt32(splitData[4]) ))
			{
				dropWorldList.Add( Convert.ToInt32(splitData[4] )	);			}
			if(  splitData[5] != "-1" && !dropWorldList.Contains( Convert.ToInt32(splitData[5]) ))
			{
				dropWorldList.Add( Convert.ToInt32(splitData[5] )	);			}
			if(  splitData[6] != "-1" && !dropWorldList.Contains( Convert.ToInt32(splitData[6]) ))
			{
				dropWorldList.Add( Convert.ToInt32(splitData[6] )	);			}
			if(  splitData[7] != "-1" && !dropWorldList.Contains( Convert.ToInt32(splitData[7]) ))
			{
				dropWorldList.Add( Convert.ToInt32(splitData[7] )	);			}
			if(  splitData[8] != "-1" && !dropWorldList.Contains( Convert.ToInt32(splitData[8]) ))
			{
				dropWorldList.Add( Convert.ToInt32(splitData[8] )	);			}
			if(  splitData[9] != "-1" && !dropWorldList.Contains( Convert.ToInt32(splitData[9]) ))
			{
				dropWorldList.Add( Convert.ToInt32(splitData[9] )	);			}
			if(  splitData[10] != "-1" && !dropWorldList.Contains( Convert.ToInt32(splitData[10]) ))
			{
				dropWorldList.Add( Convert.ToInt32(splitData[10] )	);			}
			if(  splitData[11] != "-1" && !dropWorldList.Contains( Convert.ToInt32(splitData[11]) ))
			{
				dropWorldList.Add( Convert.ToInt32(splitData[11] )	);			}
			if(  splitData[12] != "-1" && !dropWorldList.Contains( Convert.ToInt32(splitData[12]) ))
			{
				dropWorldList.Add( Convert.ToInt32(splitData[12] )	);			}
			if(  splitData[13] != "-1" && !dropWorldList.Contains( Convert.ToInt32(splitData[13]) ))
			{
				dropWorldList.Add( Convert.ToInt32(splitData[13] )	);			}
			if(  splitData[14] != "-1" && !dropWorldList.Contains( Convert.ToInt32(splitData[14]) ))
			{
				dropWorldList.Add( Convert.ToInt32(splitData[14] )	);			}
			if(  splitData[15] != "-1" && !dropWorldList.Contains( Convert.ToInt32(splitData[15]) ))
			{
				dropWorldList.Add( Convert.ToInt32(splitData[15] )	);			}
			if(  splitData[16] != "-1" && !dropWorldList.Contains( Convert.ToInt32(splitData[16]) ))
			{
				dropWorldList.Add( Convert.ToInt32(splitData[16] )	);			}
			if(  splitData[17] != "-1" && !dropWorldList.Contains( Convert.ToInt32(splitData[17]) ))
			{
				dropWorldList.Add( Convert.ToInt32(splitData[17] )	);			}
			if(  splitData[18] != "-1" && !dropWorldList.Contains( Convert.ToInt32(splitData[18]) ))
			{
				dropWorldList.Add( Convert.ToInt32(splitData[18] )	);			}
			// Columns are handled one block each with no loop, so the world and region ranges are
			// fixed only by these literal indexes.
			if(  splitData[19] != "-1" && !dropWorldList.Contains( Convert.ToInt32(splitData[19]) ))
			{
				dropWorldList.Add( Convert.ToInt32(splitData[19] )	);			}
			if(  splitData[20] != "-1" && !dropWorldList.Contains( Convert.ToInt32(splitData[20]) ))
			{
				dropWorldList.Add( Convert.ToInt32(splitData[20] )	);			}
			if(  splitData[21] != "-1" && !dropWorldList.Contains( Convert.ToInt32(splitData[21]) ))
			{
				dropWorldList.Add( Convert.ToInt32(splitData[21] )	);			}
			if(  splitData[22] != "-1" && !dropWorldList.Contains( Convert.ToInt32(splitData[22]) ))
			{
				dropWorldList.Add( Convert.ToInt32(splitData[22] )	);			}
			if(  splitData[23] != "-1" && !dropWorldList.Contains( Convert.ToInt32(splitData[23]) ))
			{
				dropWorldList.Add( Convert.ToInt32(splitData[23] )	);			}
			if(  splitData[24] != "-1" && !dropWorldList.Contains( Convert.ToInt32(splitData[24]) ))
			{
				dropWorldList.Add( Convert.ToInt32(splitData[24] )	);			}
			if(  splitData[25] != "-1" && !dropWorldList.Contains( Convert.ToInt32(splitData[25]) ))
			{
				dropWorldList.Add( Convert.ToInt32(splitData[25] )	);			}
			// The world list holds at most 50 ids, one per column, and fewer whenever cells are
			// "-1" or repeat.
			if(  splitData[26] != "-1" && !dropWorldList.Contains( Convert.ToInt32(splitData[26]) ))
			{
				dropWorldList.Add( Convert.ToInt32(splitData[26] )	);			}
			if(  splitData[27] != "-1" && !dropWorldList.Contains( Convert.ToInt32(splitData[27]) ))
			{
				dropWorldList.Add( Convert.ToInt32(splitData[27] )	);			}
			if(  splitData[28] != "-1" && !dropWorldList.Contains( Convert.ToInt32(splitData[28]) ))
			{
				dropWorldList.Add( Convert.ToInt32(splitData[28] )	);			}
			if(  splitData[29] != "-1" && !dropWorldList.Contains( Convert.ToInt32(splitData[29]) ))
			{
				dropWorldList.Add( Convert.ToInt32(splitData[29] )	);			}
			if(  splitData[30] != "-1" && !dropWorldList.Contains( Convert.ToInt32(splitData[30]) ))
			{
				dropWorldList.Add( Convert.ToInt32(splitData[30] )	);			}
			if(  splitData[31] != "-1" && !dropWorldList.Contains( Convert.ToInt32(splitData[31]) ))
			{
				dropWorldList.Add( Convert.ToInt32(splitData[31] )	);			}
			if(  splitData[32] != "-1" && !dropWorldList.Contains( Convert.ToInt32(splitData[32]) ))
			{
				dropWorldList.Add( Convert.ToInt32(splitData[32] )	);			}
			if(  splitData[33] != "-1" && !dropWorldList.Contains( Convert.ToInt32(splitData[33]) ))
			{
				dropWorldList.Add( Convert.ToInt32(splitData[33] )	);			}
			if(  splitData[34] != "-1" && !dropWorldList.Contains( Convert.ToInt32(splitData[34]) ))
			{
				dropWorldList.Add( Convert.ToInt32(splitData[34] )	);			}
			if(  splitData[35] != "-1" && !dropWorldList.Contains( Convert.ToInt32(splitData[35]) ))
			{
				dropWorldList.Add( Convert.ToInt32(splitData[35] )	);			}
			if(  splitData[36] != "-1" && !dropWorldList.Contains( Convert.ToInt32(splitData[36]) ))
			{
				dropWorldList.Add( Convert.ToInt32(splitData[36] )	);			}
			if(  splitData[37] != "-1" && !dropWorldList.Contains( Convert.ToInt32(splitData[37]) ))
			{
				dropWorldList.Add( Convert.ToInt32(splitData[37] )	);			}
			if(  splitData[38] != "-1" && !dropWorldList.Contains( Convert.ToInt32(splitData[38]) ))
			{
				dropWorldList.Add( Convert.ToInt32(splitData[38] )	);			}
			if(  splitData[39] != "-1" && !dropWorldList.Contains( Convert.ToInt32(splitData[39]) ))
			{
				dropWorldList.Add( Convert.ToInt32(splitData[39] )	);			}
			if(  splitData[40] != "-1" && !dropWorldList.Contains( Convert.ToInt32(splitData[40]) ))
			{
				dropWorldList.Add( Convert.ToInt32(splitData[40] )	);			}
			if(  splitData[41] != "-1" && !dropWorldList.Contains( Convert.ToInt32(splitData[41]) ))
			{
				dropWorldList.Add( Convert.ToInt32(splitData[41] )	);			}
			if(  splitData[42] != "-1" && !dropWorldList.Contains( Convert.ToInt32(splitData[42]) ))
			{
				dropWorldList.Add( Convert.ToInt32(splitData[42] )	);			}
			if(  splitData[43] != "-1" && !dropWorldList.Contains( Convert.ToInt32(splitData[43]) ))
			{
				dropWorldList.Add( Convert.ToInt32(splitData[43] )	);			}
			if(  splitData[44] != "-1" && !dropWorldList.Contains( Convert.ToInt32(splitData[44]) ))
			{
				dropWorldList.Add( Convert.ToInt32(splitData[44] )	);			}
			if(  splitData[45] != "-1" && !dropWorldList.Contains( Convert.ToInt32(splitData[45]) ))
			{
				dropWorldList.Add( Convert.ToInt32(splitData[45] )	);			}
			if(  splitData[46] != "-1" && !dropWorldList.Contains( Convert.ToInt32(splitData[46]) ))
			{
				dropWorldList.Add( Convert.ToInt32(splitData[46] )	);			}
			if(  splitData[47] != "-1" && !dropWorldList.Contains( Convert.ToInt32(splitData[47]) ))
			{
				dropWorldList.Add( Convert.ToInt32(splitData[47] )	);			}
			if(  splitData[48] != "-1" && !dropWorldList.Contains( Convert.ToInt32(splitData[48]) ))
			{
				dropWorldList.Add( Convert.ToInt32(splitData[48] )	);			}
			if(  splitData[49] != "-1" && !dropWorldList.Contains( Convert.ToInt32(splitData[49]) ))
			{
				dropWorldList.Add( Convert.ToInt32(splitData[49] )	);			}
			// Field 50 is the last world column, and the next field begins the region block.
			// Changing this boundary shifts which field every region column reads.
			if(  splitData[50] != "-1" && !dropWorldList.Contains( Convert.ToInt32(splitData[50]) ))
			{
				dropWorldList.Add( Convert.ToInt32(splitData[50] )	);			}
			// Region columns run from field 51 to 100 and are deduplicated only against
			// dropRegionList, so a region id equal to some world id is still kept.
			if(  splitData[51] != "-1" && !dropRegionList.Contains( Convert.ToInt32(splitData[51]) ))
			{
				dropRegionList.Add( Convert.ToInt32(splitData[51] )	);			}
			if(  splitData[52] != "-1" && !dropRegionList.Contains( Convert.ToInt32(splitData[52]) ))
			{
				dropRegionList.Add( Convert.ToInt32(splitData[52] )	);			}
			if(  splitData[53] != "-1" && !dropRegionList.Contains( Convert.ToInt32(splitData[53]) ))
			{
				dropRegionList.Add( Convert.ToInt32(splitData[53] )	);			}
			if(  splitData[54] != "-1" && !dropRegionList.Contains( Convert.ToInt32(splitData[54]) ))
			{
				dropRegionList.Add( Convert.ToInt32(splitData[54] )	);			}
			if(  splitData[55] != "-1" && !dropRegionList.Contains( Convert.ToInt32(splitData[55]) ))
			{
				dropRegionList.Add( Convert.ToInt32(splitData[55] )	);			}
			if(  splitData[56] != "-1" && !dropRegionList.Contains( Convert.ToInt32(splitData[56]) ))
			{
				dropRegionList.Add( Convert.ToInt32(splitData[56] )	);			}
			if(  splitData[57] != "-1" && !dropRegionList.Contains( Convert.ToInt32(splitData[57]) ))
			{
				dropRegionList.Add( Convert.ToInt32(splitData[57] )	);			}
			if(  splitData[58] != "-1" && !dropRegionList.Contains( Convert.ToInt32(splitData[58]) ))
			{
				dropRegionList.Add( Convert.ToInt32(splitData[58] )	);			}
			if(  splitData[59] != "-1" && !dropRegionList.Contains( Convert.ToInt32(splitData[59]) ))
			{
				dropRegionList.Add( Convert.ToInt32(splitData[59] )	);			}
			if(  splitData[60] != "-1" && !dropRegionList.Contains( Convert.ToInt32(splitData[60]) ))
			{
				dropRegionList.Add( Convert.ToInt32(splitData[60] )	);			}
			if(  splitData[61] != "-1" && !dropRegionList.Contains( Convert.ToInt32(splitData[61]) ))
			{
				dropRegionList.Add( Convert.ToInt32(splitData[61] )	);			}
			if(  splitData[62] != "-1" && !dropRegionList.Contains( Convert.ToInt32(splitData[62]) ))
			{
				dropRegionList.Add( Convert.ToInt32(splitData[62] )	);			}
			if(  splitData[63] != "-1" && !dropRegionList.Contains( Convert.ToInt32(splitData[63]) ))
			{
				dropRegionList.Add( Convert.ToInt32(splitData[63] )	);			}
			if(  splitData[64] != "-1" && !dropRegionList.Contains( Convert.ToInt32(splitData[64]) ))
			{
				dropRegionList.Add( Convert.ToInt32(splitData[64] )	);			}
			if(  splitData[65] != "-1" && !dropRegionList.Contains( Convert.ToInt32(splitData[65]) ))
			{
				dropRegionList.Add( Convert.ToInt32(splitData[65] )	);			}
			if(  splitData[66] != "-1" && !dropRegionList.Contains( Convert.ToInt32(splitData[66]) ))
			{
				dropRegionList.Add( Convert.ToInt32(splitData[66] )	);			}
			if(  splitData[67] != "-1" && !dropRegionList.Contains( Convert.ToInt32(splitData[67]) ))
			{
				dropRegionList.Add( Convert.ToInt32(splitData[67] )	);			}
			if(  splitData[68] != "-1" && !dropRegionList.Contains( Convert.ToInt32(splitData[68]) ))
			{
				dropRegionList.Add( Convert.ToInt32(splitData[68] )	);			}
			if(  splitData[69] != "-1" && !dropRegionList.Contains( Convert.ToInt32(splitData[69]) ))
			{
				dropRegionList.Add( Convert.ToInt32(splitData[69] )	);			}
			if(  splitData[70] != "-1" && !dropRegionList.Contains( Convert.ToInt32(splitData[70]) ))
			{
				dropRegionList.Add( Convert.ToInt32(splitData[70] )	);			}
			if(  splitData[71] != "-1" && !dropRegionList.Contains( Convert.ToInt32(splitData[71]) ))
			{
				dropRegionList.Add( Convert.ToInt32(splitData[71] )	);			}
			if(  splitData[72] != "-1" && !dropRegionList.Contains( Convert.ToInt32(splitData[72]) ))
			{
				dropRegionList.Add( Convert.ToInt32(splitData[72] )	);			}
			if(  splitData[73] != "-1" && !dropRegionList.Contains( Convert.ToInt32(splitData[73]) ))
			{
				dropRegionList.Add( Convert.ToInt32(splitData[73] )	);			}
			if(  splitData[74] != "-1" && !dropRegionList.Contains( Convert.ToInt32(splitData[74]) ))
			{
				dropRegionList.Add( Convert.ToInt32(splitData[74] )	);			}
			if(  splitData[75] != "-1" && !dropRegionList.Contains( Convert.ToInt32(splitData[75]) ))
			{
				dropRegionList.Add( Convert.ToInt32(splitData[75] )	);			}
			if(  splitData[76] != "-1" && !dropRegionList.Contains( Convert.ToInt32(splitData[76]) ))
			{
				dropRegionList.Add( Convert.ToInt32(splitData[76] )	);			}
			if(  splitData[77] != "-1" && !dropRegionList.Contains( Convert.ToInt32(splitData[77]) ))
			{
				dropRegionList.Add( Convert.ToInt32(splitData[77] )	);			}
			if(  splitData[78] != "-1" && !dropRegionList.Contains( Convert.ToInt32(splitData[78]) ))
			{
				dropRegionList.Add( Convert.ToInt32(splitData[78] )	);			}
			if(  splitData[79] != "-1" && !dropRegionList.Contains( Convert.ToInt32(splitData[79]) ))
			{
				dropRegionList.Add( Convert.ToInt32(splitData[79] )	);			}
			if(  splitData[80] != "-1" && !dropRegionList.Contains( Convert.ToInt32(splitData[80]) ))
			{
				dropRegionList.Add( Convert.ToInt32(splitData[80] )	);			}
			if(  splitData[81] != "-1" && !dropRegionList.Contains( Convert.ToInt32(splitData[81]) ))
			{
				dropRegionList.Add( Convert.ToInt32(splitData[81] )	);			}
			if(  splitData[82] != "-1" && !dropRegionList.Contains( Convert.ToInt32(splitData[82]) ))
			{
				dropRegionList.Add( Convert.ToInt32(splitData[82] )	);			}
			if(  splitData[83] != "-1" && !dropRegionList.Contains( Convert.ToInt32(splitData[83]) ))
			{
				dropRegionList.Add( Convert.ToInt32(splitData[83] )	);			}
			if(  splitData[84] != "-1" && !dropRegionList.Contains( Convert.ToInt32(splitData[84]) ))
			{
				dropRegionList.Add( Convert.ToInt32(splitData[84] )	);			}
			if(  splitData[85] != "-1" && !dropRegionList.Contains( Convert.ToInt32(splitData[85]) ))
			{
				dropRegionList.Add( Convert.ToInt32(splitData[85] )	);			}
			if(  splitData[86] != "-1" && !dropRegionList.Contains( Convert.ToInt32(splitData[86]) ))
			{
				dropRegionList.Add( Convert.ToInt32(splitData[86] )	);			}
			if(  splitData[87] != "-1" && !dropRegionList.Contains( Convert.ToInt32(splitData[87]) ))
			{
				dropRegionList.Add( Convert.ToInt32(splitData[87] )	);			}
			if(  splitData[88] != "-1" && !dropRegionList.Contains( Convert.ToInt32(splitData[88]) ))
			{
				dropRegionList.Add( Convert.ToInt32(splitData[88] )	);			}
			if(  splitData[89] != "-1" && !dropRegionList.Contains( Convert.ToInt32(splitData[89]) ))
			{
				dropRegionList.Add( Convert.ToInt32(splitData[89] )	);			}
			if(  splitData[90] != "-1" && !dropRegionList.Contains( Convert.ToInt32(splitData[90]) ))
			{
				dropRegionList.Add( Convert.ToInt32(splitData[90] )	);			}
			if(  splitData[91] != "-1" && !dropRegionList.Contains( Convert.ToInt32(splitData[91]) ))
			{
				dropRegionList.Add( Convert.ToInt32(splitData[91] )	);			}
			if(  splitData[92] != "-1" && !dropRegionList.Contains( Convert.ToInt32(splitData[92]) ))
			{
				dropRegionList.Add( Convert.ToInt32(splitData[92] )	);			}
			if(  splitData[93] != "-1" && !dropRegionList.Contains( Convert.ToInt32(splitData[93]) ))
			{
				dropRegionList.Add( Convert.ToInt32(splitData[93] )	);			}
			if(  splitData[94] != "-1" && !dropRegionList.Contains( Convert.ToInt32(splitData[94]) ))
			{
				dropRegionList.Add( Convert.ToInt32(splitData[94] )	);			}
			if(  splitData[95] != "-1" && !dropRegionList.Contains( Convert.ToInt32(splitData[95]) ))
			{
				dropRegionList.Add( Convert.ToInt32(splitData[95] )	);			}
			if(  splitData[96] != "-1" && !dropRegionList.Contains( Convert.ToInt32(splitData[96]) ))
			{
				dropRegionList.Add( Convert.ToInt32(splitData[96] )	);			}
			if(  splitData[97] != "-1" && !dropRegionList.Contains( Convert.ToInt32(splitData[97]) ))
			{
				dropRegionList.Add( Convert.ToInt32(splitData[97] )	);			}
			if(  splitData[98] != "-1" && !dropRegionList.Contains( Convert.ToInt32(splitData[98]) ))
			{
				dropRegionList.Add( Convert.ToInt32(splitData[98] )	);			}
			if(  splitData[99] != "-1" && !dropRegionList.Contains( Convert.ToInt32(splitData[99]) ))
			{
				dropRegionList.Add( Convert.ToInt32(splitData[99] )	);			}
			// Field 100 is the last column read; anything after it in the row is ignored.
			if(  splitData[100] != "-1" && !dropRegionList.Contains( Convert.ToInt32(splitData[100]) ))
			{
				dropRegionList.Add( Convert.ToInt32(splitData[100] )	);			}

		}

		/// <summary>
		/// Returns field 0, the same value TableCreatureDropInfo uses as the dictionary key.
		/// </summary>
		public int no
		{
			get { return _no; }
		}

		/// <summary>
		/// Returns the stored world list itself, not a copy.
		/// </summary>
		public List<int> dropWorldList
		{
			get { return _dropWorldList; }
		}

		/// <summary>
		/// Returns the stored region list itself, so edits made through it persist in the table.
		/// </summary>
		public List<int> dropRegionList
		{
			get { return _dropRegionList; }
		}

	}

	/// <summary>
	/// Owns the parsed table. Its dictionary is filled only in the constructor and read by every
	/// static getter through instance.
	/// </summary>
	class TableCreatureDropInfo : GSingleton<TableCreatureDropInfo>
	{
		Language _localize;
		Dictionary< int, TableCreatureDropInfoData > _sheet = new Dictionary< int, TableCreatureDropInfoData >();
		
		public TableCreatureDropInfo()
		{
			// If the loaded object is null or not a TextAsset, the as cast gives null and
			// data.text throws NullReferenceException, so the constructor cannot finish.
			TextAsset data = ResourceLoader.LoadResource("TableData/118_CreatureDropInfo.txt", typeof(TextAsset) )  as TextAsset;
			// Splitting on '\n' alone leaves a '\r' at the end of each line of a CRLF file; the
			// loop removes it.
			string[] stringData = data.text.Split('\n');
			
			// Index 0 is the header row and is never parsed.
			for( int i = 1; i < stringData.Length; ++i )
			{
				// Keeps the text before the first '\r', so "3\t10\r" becomes "3\t10"; a line with
				// no '\r' passes through whole.
				string[] stringDataSplit = stringData[i].Split('\r');
				// Field positions follow tab order exactly. An empty cell between two tabs still
				// counts as a field and then fails to parse in the data constructor.
				string[] splitData = stringDataSplit[0].Split('\t');
				
				// An empty line, including the one after a final newline, splits into a single
				// empty field and is skipped here. Any other short row still reaches the data
				// constructor and throws there.
				if( 1 >= splitData.Length )
					continue;
				
				TableCreatureDropInfoData tableData = new TableCreatureDropInfoData( splitData );
				// Add throws ArgumentException on a repeated first column, which stops the load
				// partway.
				_sheet.Add( tableData.no , tableData );
			}
		}
		
		public Language localize
		{
			get { return _localize; }
		}
		
		public static int GetTableCount()
		{
			// Counts loaded rows, not columns or drop entries.
			return instance._sheet.Count;
		}
		
		/// <summary>
		/// No key check here: an unknown tableNo throws KeyNotFoundException without a log line.
		/// </summary>
		public static TableCreatureDropInfoData GetData( int tableNo )
		{
			return instance._sheet[tableNo];
		}
		
		/// <summary>
		/// Returns the live dictionary, so adding or removing entries through it changes what every
		/// getter sees.
		/// </summary>
		public static Dictionary< int, TableCreatureDropInfoData > GetSheet()
		{
			return instance._sheet;
		}
		
		public static int GetNo( int tableNo )
		{
			// The check only logs; for a missing key the indexer on the next line still throws
			// KeyNotFoundException. For a present key the result equals tableNo, since rows are
			// stored under their own no.
			if( instance._sheet.ContainsKey( tableNo ) == false )
			{
				Debug.LogError("The key is not valid : " + tableNo );
			}
			return instance._sheet[tableNo].no;
		}

		/// <summary>
		/// Logs an unknown key, and the indexer then throws KeyNotFoundException, so the caller
		/// never receives null.
		/// </summary>
		public static List<int> GetDropWorldList( int tableNo )
		{
			if( instance._sheet.ContainsKey( tableNo ) == false )
			{
				Debug.LogError("The key is not valid : " + tableNo );
			}
			// Returns the stored list, which is empty, not null, when the row has no world ids.
			return instance._sheet[tableNo].dropWorldList;
		}

		public static int GetDropWorldByOrder( int tableNo, int order )
		{
			if( instance._sheet.ContainsKey( tableNo ) == false )
			{
				Debug.LogError("The key is not valid : " + tableNo );
			}
			// order is a position in the distinct, compacted list, not a column number. With world
			// cells "-1", "8", "8", "5", order 0 is 8, order 1 is 5, and order 2 throws
			// ArgumentOutOfRangeException.
			return instance._sheet[tableNo].dropWorldList[order];
		}

		/// <summary>
		/// Same contract as GetDropWorldList, for ids taken from fields 51 to 100.
		/// </summary>
		public static List<int> GetDropRegionList( int tableNo )
		{
			if( instance._sheet.ContainsKey( tableNo ) == false )
			{
				Debug.LogError("The key is not valid : " + tableNo );
			}
			return instance._sheet[tableNo].dropRegionList;
		}

		public static int GetDropRegionByOrder( int tableNo, int order )
		{
			if( instance._sheet.ContainsKey( tableNo ) == false )
			{
				Debug.LogError("The key is not valid : " + tableNo );
			}
			// order counts from the first kept region id. So order 0 is the first non-"-1" value
			// found from field 51 on, not necessarily field 51 itself.
			return instance._sheet[tableNo].dropRegionList[order];
		}

	}
}
