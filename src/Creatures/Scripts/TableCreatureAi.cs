/*
 * Reads a tab-separated table of creature AI settings once, in the TableCreatureAi constructor,
 * into a dictionary keyed by each row's first column. Static methods then serve lookups, all going
 * through the shared instance. Each row becomes a TableCreatureAiData that holds a compacted list
 * of AI types and a separate compacted list of ratios.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace Creatures
{
	public class TableCreatureAiData
	{
		protected		int								_no;
		protected		List<CreatureAIType>			_aITypeList				=	new List<CreatureAIType>();
		protected		List<int>						_aiType1RatioList			=	new List<int>();

		/// <summary>
		/// Needs at least 11 fields, 0 to 10, or an IndexOutOfRangeException escapes. Odd fields
		/// are AI types, even fields from 2 are ratios, and a "-1" cell is skipped. So for "7 2 50
		/// -1 -1 4 30 -1 -1 -1 -1" the types are [2, 4] and the ratios [50, 30]. The two lists line
		/// up by index only while each type and its ratio are both set or both "-1".
		/// </summary>
		public TableCreatureAiData( string[] splitData )
		{
			_no								=  Convert.ToInt32(	splitData[0] );
			if(  splitData[1] != "-1" )
			{
				aITypeList.Add( (CreatureAIType)  Convert.ToInt32( splitData[1] ) );			}
			if(  splitData[2] != "-1" )
			{
				_aiType1RatioList.Add( Convert.ToInt32(splitData[2] )	);			}
			if(  splitData[3] != "-1" )
			{
				aITypeList.Add( (CreatureAIType)  Convert.ToInt32( splitData[3] ) );			}
			if(  splitData[4] != "-1" )
			{
				_aiType1RatioList.Add( Convert.ToInt32(splitData[4] )	);			}
			if(  splitData[5] != "-1" )
			{
				aITypeList.Add( (CreatureAIType)  Convert.ToInt32( splitData[5] ) );			}
			if(  splitData[6] != "-1" )
			{
				_aiType1RatioList.Add( Convert.ToInt32(splitData[6] )	);			}
			if(  splitData[7] != "-1" )
			{
				aITypeList.Add( (CreatureAIType)  Convert.ToInt32( splitData[7] ) );			}
			if(  splitData[8] != "-1" )
			{
				_aiType1RatioList.Add( Convert.ToInt32(splitData[8] )	);			}
			if(  splitData[9] != "-1" )
			{
				aITypeList.Add( (CreatureAIType)  Convert.ToInt32( splitData[9] ) );			}
			if(  splitData[10] != "-1" )
			{
				_aiType1RatioList.Add( Convert.ToInt32(splitData[10] )	);			}
		}

		public int no
		{
			get { return _no; }
		}

		public List<CreatureAIType> aITypeList
		{
			get { return _aITypeList; }
		}

		public List<int> aiType1RatioList
		{
			get { return _aiType1RatioList; }
		}

	}

	class TableCreatureAi : GSingleton<TableCreatureAi>
	{
		Language _localize;
		Dictionary< int, TableCreatureAiData > _sheet = new Dictionary< int, TableCreatureAiData >();
		
		public TableCreatureAi()
		{
			TextAsset data = ResourceLoader.LoadResource("TableData/140_CreatureAi", typeof(TextAsset) )  as TextAsset;
			string[] stringData = data.text.Split('\n');
			
			// Starts at 1 to skip the header row. Cutting at '\r' drops a Windows line ending, and
			// a blank line splits into one field and is skipped.
			for( int i = 1; i < stringData.Length; ++i )
			{
				string[] stringDataSplit = stringData[i].Split('\r');
				string[] splitData = stringDataSplit[0].Split('\t');
				
				if( 1 >= splitData.Length )
					continue;
				
				TableCreatureAiData tableData = new TableCreatureAiData( splitData );
				// Dictionary.Add throws ArgumentException if two rows share the same first column.
				_sheet.Add( tableData.no , tableData );
			}
		}
		
		public Language localize
		{
			get { return _localize; }
		}
		
		public static int GetTableCount()
		{
			return instance._sheet.Count;
		}
		
		public static TableCreatureAiData GetData( int tableNo )
		{
			return instance._sheet[tableNo];
		}
		
		public static Dictionary< int, TableCreatureAiData > GetSheet()
		{
			return instance._sheet;
		}
		
		public static int GetNo( int tableNo )
		{
			// A missing key is only logged; the lookup below still throws KeyNotFoundException.
			if( instance._sheet.ContainsKey( tableNo ) == false )
			{
				Debug.LogError("The key is not valid : " + tableNo );
			}
			return instance._sheet[tableNo].no;
		}

		public static List<CreatureAIType> GetAITypeList( int tableNo )
		{
			if( instance._sheet.ContainsKey( tableNo ) == false )
			{
				Debug.LogError("The key is not valid : " + tableNo );
			}
			return instance._sheet[tableNo].aITypeList;
		}

		public static CreatureAIType GetAITypeByOrder( int tableNo, int order )
		{
			if( instance._sheet.ContainsKey( tableNo ) == false )
			{
				Debug.LogError("The key is not valid : " + tableNo );
			}
			// order indexes the compacted list, not a table column, so in the constructor's
			// example order 1 is type 4, taken from field 5.
			return instance._sheet[tableNo].aITypeList[order];
		}

		public static List<int> GetAiType1RatioList( int tableNo )
		{
			if( instance._sheet.ContainsKey( tableNo ) == false )
			{
				Debug.LogError("The key is not valid : " + tableNo );
			}
			return instance._sheet[tableNo].aiType1RatioList;
		}

		public static int GetAiType1RatioByOrder( int tableNo, int order )
		{
			if( instance._sheet.ContainsKey( tableNo ) == false )
			{
				Debug.LogError("The key is not valid : " + tableNo );
			}
			return instance._sheet[tableNo].aiType1RatioList[order];
		}

	}
}
