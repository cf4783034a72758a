/*
 * Loads the 950_DisplayMainUiIcon table, one record per main UI icon with its detail name,
 * MainUiIconType and an on/off value, and serves it through static getters on the
 * TableDisplayMainUiIcon singleton. Rows are parsed once in the constructor into _sheet and never
 * reloaded; no localize file is read for this table.
 */
#define ENABLE_LOG

using UnityEngine;
using System;
using System.Collections.Generic;

namespace Creatures
{
	/// <summary>
	/// Column 2 is cast from an int to MainUiIconType, so a number with no matching enum member is
	/// kept as that raw value rather than rejected. Fields 1 to 3 must exist, and columns 0, 2 and
	/// 3 must be integers or Convert.ToInt32 throws FormatException.
	/// </summary>
	public class TableDisplayMainUiIconData
	{
		// 행 번호.
		protected int	    _no;
		// 아이콘 상세 명.
		protected string	    _iconDetailName;
		// 아이콘 종류.
		protected MainUiIconType	    _iconName;
		// 단계별 온 오프.
		protected int	    _turnOnOff;


		// Generation Data.
		public TableDisplayMainUiIconData( string[] splitData )
		{
			// 행 번호.
			_no	= System.Convert.ToInt32(splitData[0]);

			// 아이콘 상세 명.
			_iconDetailName	= splitData[1];

			// 아이콘 종류.
			_iconName	= (MainUiIconType)System.Convert.ToInt32(splitData[2]);

			// 단계별 온 오프.
			_turnOnOff	= System.Convert.ToInt32(splitData[3]);

		}

		// 행 번호.
		public int no { get{ return _no; } }

		// 아이콘 상세 명.
		public string iconDetailName { get{ return _iconDetailName; } }

		// 아이콘 종류.
		public MainUiIconType iconName { get{ return _iconName; } }

		// 단계별 온 오프.
		public int turnOnOff { get{ return _turnOnOff; } }
	}

	internal class TableDisplayMainUiIcon : GSingleton<TableDisplayMainUiIcon>
	{
		Language										_localize = Language.None;

		Dictionary<int, TableDisplayMainUiIconData> 				_sheet = new Dictionary<int, TableDisplayMainUiIconData>();

		// Use this for initialization
		public TableDisplayMainUiIcon()
		{
			TextAsset csvFile = (TextAsset)ResourceLoader.LoadResource("TableData/" + "950_DisplayMainUiIcon", typeof(TextAsset));  
			string fileText = csvFile.text;

			string[] textSplit = fileText.Split('\n');

			// 0번째는 타이틀.
			for (int i = 1; i < textSplit.Length; ++i)
			{
				string[] receiveSplit = textSplit[i].Split('\r');
				// Only the text before a carriage return is kept, and a line with at most one
				// field, such as a blank last line, yields a single empty field and is skipped.
				string[] splitData = receiveSplit[0].Split('\t');

				// 데이터가 없으면 넘어간다.
				if (splitData.Length <= 1)
					continue;

				TableDisplayMainUiIconData newData = new TableDisplayMainUiIconData(splitData);
				// A duplicate row number makes Add throw ArgumentException and stops construction.
				_sheet.Add(newData.no,  newData);
			}
		}

		public Language localize { get{ return _localize; } }

		#region static function.

		public static int GetTableCount()
		{
			return GSingleton<TableDisplayMainUiIcon>.instance._sheet.Count;
		}

		public static TableDisplayMainUiIconData GetData( int tableNo )
		{
			// Unlike the per-column getters, no error is logged; a missing key throws
			// KeyNotFoundException straight away.
			return GSingleton<TableDisplayMainUiIcon>.instance._sheet[tableNo];
		}

		public static Dictionary<int, TableDisplayMainUiIconData> GetSheet()
		{
			return GSingleton<TableDisplayMainUiIcon>.instance._sheet;
		}

		public static int GetNo(int tableNo)
		{
			if( GSingleton<TableDisplayMainUiIcon>.instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return GSingleton<TableDisplayMainUiIcon>.instance._sheet[tableNo].no;
		}

		public static string GetIconDetailName(int tableNo)
		{
			if( GSingleton<TableDisplayMainUiIcon>.instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return GSingleton<TableDisplayMainUiIcon>.instance._sheet[tableNo].iconDetailName;
		}

		public static MainUiIconType GetIconName(int tableNo)
		{
			if( GSingleton<TableDisplayMainUiIcon>.instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return GSingleton<TableDisplayMainUiIcon>.instance._sheet[tableNo].iconName;
		}

		/// <summary>
		/// Returns the raw integer from column 3; an unknown tableNo is logged and then still
		/// throws at the indexer.
		/// </summary>
		public static int GetTurnOnOff(int tableNo)
		{
			if( GSingleton<TableDisplayMainUiIcon>.instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return GSingleton<TableDisplayMainUiIcon>.instance._sheet[tableNo].turnOnOff;
		}

		#endregion



	}
}
