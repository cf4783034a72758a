/*
 * Reads a tab-separated text resource once, when the singleton instance is built, and caches each
 * data row as a TableMixRateData under its row number. The static getters all read that shared
 * dictionary through instance. Each named getter logs an error for an unknown key and then indexes
 * anyway, so a missing key still ends in KeyNotFoundException. GetData and GetSheet skip the log
 * entirely.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Creatures
{
	class TableMixRate : GSingleton<TableMixRate>
	{
		private Language		_localize = Language.None;
		private Dictionary< int, TableMixRateData >	_sheet = new Dictionary< int, TableMixRateData >();
		public Language localize { get { return this._localize; } }

		public TableMixRate()
		{
			//load textasset
			TextAsset textAsset = (TextAsset)ResourceLoader.LoadResource("TableData/516_MixRate", typeof(TextAsset));

			//parse data
			string[] strArray = textAsset.text.Split(new Char[]{'\n'});
			// The index starts at 1, so the first line of the text is treated as a header and is
			// never parsed.
			for(int i = 1; i < strArray.Length; i++)
			{
				// Splitting on '\r' and keeping piece 0 drops the carriage return that CRLF line
				// endings leave at the end of each line.
				string[] str2 = strArray[i].Split(new Char[]{'\r'});
				string[] splitData = str2[0].Split(new Char[]{'\t'});

				// Empty lines, such as the one after a trailing newline, give a single field and
				// are skipped. Any other short row reaches the constructor and fails there.
				if(splitData.Length <= 1)
					continue;

				TableMixRateData tempData = new TableMixRateData(splitData);
				// Dictionary.Add throws ArgumentException if two rows share a number.
				this._sheet.Add(tempData.no , tempData);
			}
		}

		public static int GetTableCount() { return instance._sheet.Count; }
		public static TableMixRateData GetData( int tableNo ) { return instance._sheet[ tableNo ]; }
		public static Dictionary< int, TableMixRateData > GetSheet() { return instance._sheet; }

		public static int GetNo( int tableNo )
		{
			if(!instance._sheet.ContainsKey(tableNo))
			{ Debug.LogError( "The key is not valid : " + tableNo ); }

			return instance._sheet[ tableNo ].no;
		}

		public static int GetSeedRarity( int tableNo )
		{
			if(!instance._sheet.ContainsKey(tableNo))
			{ Debug.LogError( "The key is not valid : " + tableNo ); }

			return instance._sheet[ tableNo ].seedRarity;
		}

		public static int GetSeedGachaType( int tableNo )
		{
			if(!instance._sheet.ContainsKey(tableNo))
			{ Debug.LogError( "The key is not valid : " + tableNo ); }

			return instance._sheet[ tableNo ].seedGachaType;
		}

		public static int GetCreatureLvMax( int tableNo )
		{
			if(!instance._sheet.ContainsKey(tableNo))
			{ Debug.LogError( "The key is not valid : " + tableNo ); }

			return instance._sheet[ tableNo ].creatureLvMax;
		}

		public static List<CreatureGrade> GetCreatureGradeList( int tableNo )
		{
			if(!instance._sheet.ContainsKey(tableNo))
			{ Debug.LogError( "The key is not valid : " + tableNo ); }

			return instance._sheet[ tableNo ].creatureGradeList;
		}

		public static CreatureGrade GetCreatureGradeByOrder( int tableNo, int order )
		{
			if(!instance._sheet.ContainsKey(tableNo))
			{ Debug.LogError( "The key is not valid : " + tableNo ); }

			// order counts only the grade cells that were not "-1", so it is a position in the
			// compacted list, not a column. An order past the end throws
			// ArgumentOutOfRangeException.
			return instance._sheet[ tableNo ].creatureGradeList[order];
		}

		public static List<int> GetGetCreatureRarityList( int tableNo )
		{
			if(!instance._sheet.ContainsKey(tableNo))
			{ Debug.LogError( "The key is not valid : " + tableNo ); }

			return instance._sheet[ tableNo ].getCreatureRarityList;
		}

		public static int GetGetCreatureRarityByOrder( int tableNo, int order )
		{
			if(!instance._sheet.ContainsKey(tableNo))
			{ Debug.LogError( "The key is not valid : " + tableNo ); }

			return instance._sheet[ tableNo ].getCreatureRarityList[order];
		}

	}
}
