/*
 * Loads a tab-separated table of creature assist rows into a dictionary keyed by the first column.
 * It exposes each row's enforce cost by that key through static methods on the shared instance.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace Creatures
{
	public class TableCreatureAssistData
	{
		protected		int								_no;
		protected		int								_enforceCost;

		/// <summary>
		/// Uses only fields 0 and 1, and extra columns are ignored. A non-numeric cell makes
		/// Convert.ToInt32 throw FormatException.
		/// </summary>
		public TableCreatureAssistData( string[] splitData )
		{
			_no								=  Convert.ToInt32(	splitData[0] );
			_enforceCost					=  Convert.ToInt32(	splitData[1] );
		}

		public int no
		{
			get { return _no; }
		}	

		public int enforceCost
		{
			get { return _enforceCost; }
		}

	}

	class TableCreatureAssist : GSingleton<TableCreatureAssist>
	{
		Language _localize;
		Dictionary< int, TableCreatureAssistData > _sheet = new Dictionary< int, TableCreatureAssistData >();
		
		public TableCreatureAssist()
		{
			TextAsset data = ResourceLoader.LoadResource("TableData/113_CreatureAssist", typeof(TextAsset) )  as TextAsset;
			string[] stringData = data.text.Split('\n');
			
			// Skips the header row, strips a trailing '\r' and ignores rows with one field or
			// fewer, such as blank lines. A repeated key makes Add throw.
			for( int i = 1; i < stringData.Length; ++i )
			{
				string[] stringDataSplit = stringData[i].Split('\r');
				string[] splitData = stringDataSplit[0].Split('\t');
				
				if( 1 >= splitData.Length )
					continue;
				
				TableCreatureAssistData tableData = new TableCreatureAssistData( splitData );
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
		
		public static TableCreatureAssistData GetData( int tableNo )
		{
			return instance._sheet[tableNo];
		}
		
		public static Dictionary< int, TableCreatureAssistData > GetSheet()
		{
			return instance._sheet;
		}
		
		public static int GetNo( int tableNo )
		{
			if( instance._sheet.ContainsKey( tableNo ) == false )
			{
				Debug.LogError("The key is not valid : " + tableNo );
			}
			return instance._sheet[tableNo].no;
		}

		public static int GetEnforceCost( int tableNo )
		{
			// A missing key is logged, and the indexer then throws KeyNotFoundException.
			if( instance._sheet.ContainsKey( tableNo ) == false )
			{
				Debug.LogError("The key is not valid : " + tableNo );
			}
			return instance._sheet[tableNo].enforceCost;
		}

	}
}
