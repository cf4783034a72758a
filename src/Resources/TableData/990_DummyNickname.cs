/*
 * Loads the 990_DummyNickname table of row numbers and names into a dictionary on the
 * TableDummyNickname singleton and answers lookups through static getters. Names come from the
 * base file only, and no language reload takes place.
 */
#define ENABLE_LOG

using UnityEngine;
using System;
using System.Collections.Generic;

namespace Creatures
{
	/// <summary>
	/// Needs at least two tab fields per row; column 0 must parse as an integer, and column 1 is
	/// stored as it stands.
	/// </summary>
	public class TableDummyNicknameData
	{
		// 행 번호.
		protected int	    _no;
		// 유저 명.
		protected string	    _name;


		// Generation Data.
		public TableDummyNicknameData( string[] splitData )
		{
			// 행 번호.
			_no	= System.Convert.ToInt32(splitData[0]);

			// 유저 명.
			_name	= splitData[1];

		}

		// 행 번호.
		public int no { get{ return _no; } }

		// 유저 명.
		public string name { get{ return _name; } }
	}

	internal class TableDummyNickname : GSingleton<TableDummyNickname>
	{
		Language										_localize = Language.None;

		Dictionary<int, TableDummyNicknameData> 				_sheet = new Dictionary<int, TableDummyNicknameData>();

		// Use this for initialization
		public TableDummyNickname()
		{
			TextAsset csvFile = (TextAsset)ResourceLoader.LoadResource("TableData/" + "990_DummyNickname", typeof(TextAsset));  
			string fileText = csvFile.text;

			string[] textSplit = fileText.Split('\n');

			// 0번째는 타이틀.
			for (int i = 1; i < textSplit.Length; ++i)
			{
				string[] receiveSplit = textSplit[i].Split('\r');
				string[] splitData = receiveSplit[0].Split('\t');

				// 데이터가 없으면 넘어간다.
				if (splitData.Length <= 1)
					continue;

				TableDummyNicknameData newData = new TableDummyNicknameData(splitData);
				// Rows are keyed by column 0, so each number may appear only once or Add throws
				// ArgumentException during construction.
				_sheet.Add(newData.no,  newData);
			}
		}

		public Language localize { get{ return _localize; } }

		#region static function.

		public static int GetTableCount()
		{
			return GSingleton<TableDummyNickname>.instance._sheet.Count;
		}

		public static TableDummyNicknameData GetData( int tableNo )
		{
			return GSingleton<TableDummyNickname>.instance._sheet[tableNo];
		}

		public static Dictionary<int, TableDummyNicknameData> GetSheet()
		{
			return GSingleton<TableDummyNickname>.instance._sheet;
		}

		public static int GetNo(int tableNo)
		{
			if( GSingleton<TableDummyNickname>.instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return GSingleton<TableDummyNickname>.instance._sheet[tableNo].no;
		}

		/// <summary>
		/// Logs an unknown tableNo, after which the indexer throws KeyNotFoundException.
		/// </summary>
		public static string GetName(int tableNo)
		{
			if( GSingleton<TableDummyNickname>.instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return GSingleton<TableDummyNickname>.instance._sheet[tableNo].name;
		}



		#endregion



	}
}
