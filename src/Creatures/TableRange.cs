/*
 * Reads a tab-separated table from a text resource once, turns each data row into a TableRangeData
 * keyed by its first column, and answers lookups through static methods that all read that one
 * dictionary on the shared instance. Every row holds one text column and nine integer columns, and
 * nothing in this class reloads or replaces rows after construction.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
namespace Creatures
{
	#region TableClass
	internal class TableRange : GSingleton< TableRange >
	{
		Language _localize;
		#region Private Variables
		private Dictionary< int , TableRangeData > _sheet = new Dictionary<int , TableRangeData >();

		#endregion Private Variables

		/// <summary>
		/// Parsing happens here, so a malformed row, or a first-column value that appears twice,
		/// makes building the instance throw; Dictionary.Add rejects the repeated key with
		/// ArgumentException.
		/// </summary>
		public TableRange()
		{
			TextAsset asset = (TextAsset)ResourceLoader.LoadResource( "TableData/123_Range", typeof(TextAsset));
			string[] rows = asset.text.Split( '\n' );
			
			// Row 0 is the header and is skipped; only the text before any '\r' is kept, so files
			// with CRLF line endings parse the same as files with LF endings.
			for( int i = 1; i < rows.Length; i++ )
			{
				string[] indexData = rows[i].Split( '\r' );
				string[] columns = indexData[0].Split('\t');
				
				// Blank lines, including the empty piece left after a trailing newline, split into
				// a single column and are skipped here.
				if( columns.Length <= 1 )
					continue;
				
				TableRangeData data = new TableRangeData(columns);
				_sheet.Add( data.no , data );
			}
		}
		public Language localize
		{
			get{ return _localize; }
		}
		
		#region Public Functions

		public static int GetTableCount() { return instance._sheet.Count; }

		/// <summary>
		/// Unlike the getters below, there is no key check or log here; a missing key goes straight
		/// to KeyNotFoundException.
		/// </summary>
		public static TableRangeData GetData( int tableNo )
		{
			return instance._sheet[tableNo];
		}
		/// <summary>
		/// Returns the live dictionary, so a caller that adds or removes entries changes what every
		/// other lookup sees.
		/// </summary>
		public static Dictionary< int , TableRangeData > GetSheet() { return instance._sheet; }
		public static int GetNo( int tableNo )
		{
			// A missing key is only logged; the indexer on the next line still throws
			// KeyNotFoundException, and every getter in this class follows the same pattern.
			if( !instance._sheet.ContainsKey( tableNo ) )
				Debug.LogError( "The key is not valid : " + tableNo );
			
			return instance._sheet[tableNo].no;
		}
		public static string GetID( int tableNo )
		{
			if( !instance._sheet.ContainsKey( tableNo ) )
				Debug.LogError( "The key is not valid : " + tableNo );
			
			return instance._sheet[tableNo].iD;
		}
		public static int GetTileLT( int tableNo )
		{
			if( !instance._sheet.ContainsKey( tableNo ) )
				Debug.LogError( "The key is not valid : " + tableNo );
			
			return instance._sheet[tableNo].tileLT;
		}
		public static int GetTileT( int tableNo )
		{
			if( !instance._sheet.ContainsKey( tableNo ) )
				Debug.LogError( "The key is not valid : " + tableNo );
			
			return instance._sheet[tableNo].tileT;
		}
		public static int GetTileRT( int tableNo )
		{
			if( !instance._sheet.ContainsKey( tableNo ) )
				Debug.LogError( "The key is not valid : " + tableNo );
			
			return instance._sheet[tableNo].tileRT;
		}
		public static int GetTileL( int tableNo )
		{
			if( !instance._sheet.ContainsKey( tableNo ) )
				Debug.LogError( "The key is not valid : " + tableNo );
			
			return instance._sheet[tableNo].tileL;
		}
		public static int GetTileR( int tableNo )
		{
			if( !instance._sheet.ContainsKey( tableNo ) )
				Debug.LogError( "The key is not valid : " + tableNo );
			
			return instance._sheet[tableNo].tileR;
		}
		public static int GetTileLB( int tableNo )
		{
			if( !instance._sheet.ContainsKey( tableNo ) )
				Debug.LogError( "The key is not valid : " + tableNo );
			
			return instance._sheet[tableNo].tileLB;
		}
		public static int GetTileB( int tableNo )
		{
			if( !instance._sheet.ContainsKey( tableNo ) )
				Debug.LogError( "The key is not valid : " + tableNo );
			
			return instance._sheet[tableNo].tileB;
		}
		public static int GetTileRB( int tableNo )
		{
			if( !instance._sheet.ContainsKey( tableNo ) )
				Debug.LogError( "The key is not valid : " + tableNo );
			
			return instance._sheet[tableNo].tileRB;
		}
		public static int GetWhole( int tableNo )
		{
			if( !instance._sheet.ContainsKey( tableNo ) )
				Debug.LogError( "The key is not valid : " + tableNo );
			
			return instance._sheet[tableNo].whole;
		}

		#endregion Public Functions
	}
	#endregion TableClass

	#region TableData
	public class TableRangeData
	{
		protected int _no;
		protected string _iD;
		protected int _tileLT;
		protected int _tileT;
		protected int _tileRT;
		protected int _tileL;
		protected int _tileR;
		protected int _tileLB;
		protected int _tileB;
		protected int _tileRB;
		protected int _whole;

		/// <summary>
		/// Maps columns by position: 0 is the key, 1 stays as text, and 2 through 10 go through
		/// Convert.ToInt32, so an empty or non-numeric cell throws FormatException and a row
		/// shorter than 11 columns throws IndexOutOfRangeException.
		/// </summary>
		public TableRangeData(string[] splitData)
		{
			_no = Convert.ToInt32(splitData[0]);
			_iD = splitData[1];
			_tileLT = Convert.ToInt32(splitData[2]);
			_tileT = Convert.ToInt32(splitData[3]);
			_tileRT = Convert.ToInt32(splitData[4]);
			_tileL = Convert.ToInt32(splitData[5]);
			_tileR = Convert.ToInt32(splitData[6]);
			_tileLB = Convert.ToInt32(splitData[7]);
			_tileB = Convert.ToInt32(splitData[8]);
			_tileRB = Convert.ToInt32(splitData[9]);
			_whole = Convert.ToInt32(splitData[10]);
		}

		public int no { get{ return _no; }}
		public string iD { get{ return _iD; }}
		public int tileLT { get{ return _tileLT; }}
		public int tileT { get{ return _tileT; }}
		public int tileRT { get{ return _tileRT; }}
		public int tileL { get{ return _tileL; }}
		public int tileR { get{ return _tileR; }}
		public int tileLB { get{ return _tileLB; }}
		public int tileB { get{ return _tileB; }}
		public int tileRB { get{ return _tileRB; }}
		public int whole { get{ return _whole; }}
	}
	#endregion TableData
}
