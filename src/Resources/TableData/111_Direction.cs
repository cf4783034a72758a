/*
 * Loads the tab-separated 111_Direction table into a dictionary of per-row records keyed by row
 * number, and answers lookups through static methods on the TableDirection singleton. The
 * constructor parses every data row once, and all static getters then read the same _sheet, so
 * nothing is reloaded after construction. GetAttackDirectionCount sends an AttackDir to the
 * matching one of the eight per-direction columns. GetFlipDirection swaps the left and right
 * variants of a direction.
 */
#define ENABLE_LOG

using UnityEngine;
using System;
using System.Collections.Generic;

namespace Creatures
{
	/// <summary>
	/// Holds one row. Column 0 is the key, and columns 1 to 8 are the eight direction values in the
	/// order top-left, top, top-right, left, right, bottom-left, bottom, bottom-right. Every column
	/// is parsed with Convert.ToInt32, so a row with fewer than nine fields throws
	/// IndexOutOfRangeException and a non-numeric cell throws FormatException.
	/// </summary>
	public class TableDirectionData
	{
		// 행 번호.
		protected int	    _no;
		// 좌상.
		protected int	    _directionLT;
		// 상.
		protected int	    _directionT;
		// 우상.
		protected int	    _directionRT;
		// 좌.
		protected int	    _directionL;
		// 우.
		protected int	    _directionR;
		// 좌하.
		protected int	    _directionLB;
		// 하.
		protected int	    _directionB;
		// 우하.
		protected int	    _directionRB;


		// Generation Data.
		public TableDirectionData( string[] splitData )
		{
			// 행 번호.
			_no	= System.Convert.ToInt32(splitData[0]);

			// 좌상.
			_directionLT	= System.Convert.ToInt32(splitData[1]);

			// 상.
			_directionT	= System.Convert.ToInt32(splitData[2]);

			// 우상.
			_directionRT	= System.Convert.ToInt32(splitData[3]);

			// 좌.
			_directionL	= System.Convert.ToInt32(splitData[4]);

			// 우.
			_directionR	= System.Convert.ToInt32(splitData[5]);

			// 좌하.
			_directionLB	= System.Convert.ToInt32(splitData[6]);

			// 하.
			_directionB	= System.Convert.ToInt32(splitData[7]);

			// 우하.
			_directionRB	= System.Convert.ToInt32(splitData[8]);

		}

		// 행 번호.
		public int no { get{ return _no; } }

		// 좌상.
		public int directionLT { get{ return _directionLT; } }

		// 상.
		public int directionT { get{ return _directionT; } }

		// 우상.
		public int directionRT { get{ return _directionRT; } }

		// 좌.
		public int directionL { get{ return _directionL; } }

		// 우.
		public int directionR { get{ return _directionR; } }

		// 좌하.
		public int directionLB { get{ return _directionLB; } }

		// 하.
		public int directionB { get{ return _directionB; } }

		// 우하.
		public int directionRB { get{ return _directionRB; } }
	}

	internal class TableDirection : GSingleton<TableDirection>
	{
		/// <summary>
		/// Nothing in this class assigns it, so localize always reports Language.None for this
		/// table.
		/// </summary>
		Language										_localize = Language.None;

		Dictionary<int, TableDirectionData> 				_sheet = new Dictionary<int, TableDirectionData>();

		// Use this for initialization
		public TableDirection()
		{
			TextAsset csvFile = (TextAsset)ResourceLoader.LoadResource("TableData/" + "111_Direction", typeof(TextAsset));  
			string fileText = csvFile.text;

			string[] textSplit = fileText.Split('\n');

			// 0번째는 타이틀.
			for (int i = 1; i < textSplit.Length; ++i)
			{
				// Splitting on '\r' and keeping piece 0 drops the carriage return of CRLF line
				// endings, so the last column parses as a plain number.
				string[] receiveSplit = textSplit[i].Split('\r');
				string[] splitData = receiveSplit[0].Split('\t');

				// 데이터가 없으면 넘어간다.
				if (splitData.Length <= 1)
					continue;

				TableDirectionData newData = new TableDirectionData(splitData);
				// Dictionary.Add throws ArgumentException if two rows share the same number, so
				// row numbers in the file must be unique.
				_sheet.Add(newData.no,  newData);
			}
		}

		public Language localize { get{ return _localize; } }

		#region static function.

		public static int GetTableCount()
		{
			return GSingleton<TableDirection>.instance._sheet.Count;
		}

		public static TableDirectionData GetData( int tableNo )
		{
			// Uses the indexer directly, so an unknown tableNo throws KeyNotFoundException without
			// the log message that the per-column getters write.
			return GSingleton<TableDirection>.instance._sheet[tableNo];
		}

		public static Dictionary<int, TableDirectionData> GetSheet()
		{
			return GSingleton<TableDirection>.instance._sheet;
		}

		/// <summary>
		/// Each per-column getter logs an unknown key first but still indexes the dictionary
		/// afterward, so the call then throws KeyNotFoundException.
		/// </summary>
		public static int GetNo(int tableNo)
		{
			if( GSingleton<TableDirection>.instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return GSingleton<TableDirection>.instance._sheet[tableNo].no;
		}

		public static int GetDirectionLT(int tableNo)
		{
			if( GSingleton<TableDirection>.instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return GSingleton<TableDirection>.instance._sheet[tableNo].directionLT;
		}

		public static int GetDirectionT(int tableNo)
		{
			if( GSingleton<TableDirection>.instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return GSingleton<TableDirection>.instance._sheet[tableNo].directionT;
		}

		public static int GetDirectionRT(int tableNo)
		{
			if( GSingleton<TableDirection>.instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return GSingleton<TableDirection>.instance._sheet[tableNo].directionRT;
		}

		public static int GetDirectionL(int tableNo)
		{
			if( GSingleton<TableDirection>.instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return GSingleton<TableDirection>.instance._sheet[tableNo].directionL;
		}

		public static int GetDirectionR(int tableNo)
		{
			if( GSingleton<TableDirection>.instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return GSingleton<TableDirection>.instance._sheet[tableNo].directionR;
		}

		public static int GetDirectionLB(int tableNo)
		{
			if( GSingleton<TableDirection>.instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return GSingleton<TableDirection>.instance._sheet[tableNo].directionLB;
		}

		public static int GetDirectionB(int tableNo)
		{
			if( GSingleton<TableDirection>.instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return GSingleton<TableDirection>.instance._sheet[tableNo].directionB;
		}

		public static int GetDirectionRB(int tableNo)
		{
			if( GSingleton<TableDirection>.instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return GSingleton<TableDirection>.instance._sheet[tableNo].directionRB;
		}

		/// <summary>
		/// Picks the column matching attackDir and returns that row's value; for example,
		/// AttackDir.TopLeft reads directionLT of row attackDirTableIndex. Any AttackDir value not
		/// among the eight cases falls through to 0, while an unknown row still logs and throws
		/// inside the chosen getter.
		/// </summary>
		public static int GetAttackDirectionCount(AttackDir attackDir, int attackDirTableIndex)
		{
			switch(attackDir)
			{
			case AttackDir.Bottom:		return GetDirectionB(attackDirTableIndex);
			case AttackDir.Left:		return GetDirectionL(attackDirTableIndex);
			case AttackDir.BottomLeft:	return GetDirectionLB(attackDirTableIndex);
			case AttackDir.TopLeft:		return GetDirectionLT(attackDirTableIndex);
			case AttackDir.Right:		return GetDirectionR(attackDirTableIndex);
			case AttackDir.BottomRight:	return GetDirectionRB(attackDirTableIndex);
			case AttackDir.TopRight:	return GetDirectionRT(attackDirTableIndex);
			case AttackDir.Top:			return GetDirectionT(attackDirTableIndex);
			}

			return 0;
		}

		/// <summary>
		/// Mirrors horizontally: Left, TopLeft and BottomLeft swap with Right, TopRight and
		/// BottomRight. Top, Bottom and any other value come back unchanged because flipDir starts
		/// as the input.
		/// </summary>
		public static AttackDir GetFlipDirection(AttackDir attackDir)
		{
			AttackDir flipDir = attackDir;
			switch(attackDir)
			{
			case AttackDir.Left:		flipDir = AttackDir.Right;		break;
			case AttackDir.BottomLeft:	flipDir = AttackDir.BottomRight;break;
			case AttackDir.TopLeft:		flipDir = AttackDir.TopRight;	break;
			case AttackDir.Right:		flipDir = AttackDir.Left;		break;
			case AttackDir.BottomRight:	flipDir = AttackDir.BottomLeft;	break;
			case AttackDir.TopRight:	flipDir = AttackDir.TopLeft;	break;
			}

			return flipDir;
		}

		#endregion



	}
}
