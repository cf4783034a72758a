/*
 * Parses the guild attendance table, where each row gives an attendance count, its display text, a
 * reward description and up to four reward groups, each group a type, an amount and an increase.
 * Rows are stored by number in a singleton dictionary, and static getters return single fields,
 * whole lists or one list element by position. Nothing here is localized, so no getter reloads
 * text.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Creatures {
	public class TableGuildAttendanceData
	{
		protected int				_no;
		protected int				_attendanceCount;
		protected string			_attendanceCountText;
		protected string			_rewardDescript;
		/// <summary>
		/// The three reward lists are filled from columns 4 to 15 read as four groups of type,
		/// amount and increase.
		/// </summary>
		protected List<ItemType>				_rewardTypeList = new List<ItemType>();
		protected List<int>				_rewardAmountList = new List<int>();
		protected List<int>				_rewardIncreaseList = new List<int>();


		/// <summary>
		/// Expects at least 16 fields; a shorter row throws IndexOutOfRangeException.
		/// </summary>
		public TableGuildAttendanceData(string[] splitData)
		{

			_no = System.Convert.ToInt32(splitData[0]);
			_attendanceCount = System.Convert.ToInt32(splitData[1]);
			_attendanceCountText = splitData[2];
			_rewardDescript = splitData[3];
			// Each cell is dropped on its own when it is exactly "-1", so the lists line up by
			// group only when a group is all present or all -1; e.g. group one with type -1 and
			// amount 50 puts 50 at amount index 0 beside group two's type at type index 0.
			if (splitData[4] != "-1") {
				_rewardTypeList.Add ((ItemType)System.Convert.ToInt32(splitData[4]));
			}
			if (splitData[5] != "-1") {
				_rewardAmountList.Add (System.Convert.ToInt32(splitData[5]));
			}
			if (splitData[6] != "-1") {
				_rewardIncreaseList.Add (System.Convert.ToInt32(splitData[6]));
			}
			if (splitData[7] != "-1") {
				_rewardTypeList.Add ((ItemType)System.Convert.ToInt32(splitData[7]));
			}
			if (splitData[8] != "-1") {
				_rewardAmountList.Add (System.Convert.ToInt32(splitData[8]));
			}
			if (splitData[9] != "-1") {
				_rewardIncreaseList.Add (System.Convert.ToInt32(splitData[9]));
			}
			if (splitData[10] != "-1") {
				_rewardTypeList.Add ((ItemType)System.Convert.ToInt32(splitData[10]));
			}
			if (splitData[11] != "-1") {
				_rewardAmountList.Add (System.Convert.ToInt32(splitData[11]));
			}
			if (splitData[12] != "-1") {
				_rewardIncreaseList.Add (System.Convert.ToInt32(splitData[12]));
			}
			if (splitData[13] != "-1") {
				_rewardTypeList.Add ((ItemType)System.Convert.ToInt32(splitData[13]));
			}
			if (splitData[14] != "-1") {
				_rewardAmountList.Add (System.Convert.ToInt32(splitData[14]));
			}
			if (splitData[15] != "-1") {
				_rewardIncreaseList.Add (System.Convert.ToInt32(splitData[15]));
			}
		}

		public int no { get{return _no;} }
		public int attendanceCount { get{return _attendanceCount;} }
		public string attendanceCountText { get{return _attendanceCountText;} }
		public string rewardDescript { get{return _rewardDescript;} }
		public List<ItemType> rewardTypeList { get{return _rewardTypeList;} }
		public List<int> rewardAmountList { get{return _rewardAmountList;} }
		public List<int> rewardIncreaseList { get{return _rewardIncreaseList;} }
	}

#region TableGuildAttendance Table
	internal class TableGuildAttendance : GSingleton<TableGuildAttendance>
	{
		private Language					_localize;
		private	Dictionary<int, TableGuildAttendanceData>	_sheet = new Dictionary<int, TableGuildAttendanceData>();

		// Constructor
		public TableGuildAttendance()
		{
			string fileName = string.Format("TableData/310_GuildAttendance");

			TextAsset textAsset = (TextAsset)ResourceLoader.LoadResource(fileName, typeof(TextAsset));

			// Header row 0 is skipped, a trailing '\r' removed, and rows with at most one field
			// ignored.
			string[] tableList = textAsset.text.Split( '\n' );

			for( int i = 1; i < tableList.Length; ++i )
			{
				string[] lineSplit = tableList[i].Split( '\r' );
				string[] noSplits = lineSplit[0].Split('\t');

				//빈 라인은 넘어간다.
				if (noSplits.Length <= 1) {
					continue;
				}

				TableGuildAttendanceData data = new TableGuildAttendanceData(noSplits);
				// Add throws ArgumentException on a repeated row number.
				_sheet.Add(data.no, data);
			}
		}

		public Language					localize		{   get { return _localize; }		}
		// GetSheet
		public static int GetTableCount()
		{
			return instance._sheet.Count;
		}

		public static TableGuildAttendanceData GetData(int tableNo)
		{
			return instance._sheet[tableNo];
		}

		public static Dictionary<int, TableGuildAttendanceData> GetSheet()
		{
			// Returns the live dictionary, so callers' changes reach every later lookup.
			return instance._sheet;
		}

		public static int GetNo(int tableNo)
		{
			if(!instance._sheet.ContainsKey(tableNo))
			{
				// Only logs; the indexer below still throws KeyNotFoundException, as in each
				// getter that follows.
				Debug.LogError("The key is not valid : " + tableNo);
			}

			return instance._sheet[tableNo].no;
		}

		public static int GetAttendanceCount(int tableNo)
		{
			if(!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}

			return instance._sheet[tableNo].attendanceCount;
		}

		public static string GetAttendanceCountText(int tableNo)
		{
			if(!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}

			return instance._sheet[tableNo].attendanceCountText;
		}

		public static string GetRewardDescript(int tableNo)
		{
			if(!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}

			return instance._sheet[tableNo].rewardDescript;
		}

		public static List<ItemType> GetRewardTypeList(int tableNo)
		{
			if(!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}

			// Returns the row's own list, not a copy.
			return instance._sheet[tableNo].rewardTypeList;
		}

		public static ItemType GetRewardTypeByOrder(int tableNo, int order)
		{
			if(!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}

			// order indexes the compacted type list, not a group number; past its Count it throws
			// ArgumentOutOfRangeException.
			return instance._sheet[tableNo].rewardTypeList[order];
		}

		public static List<int> GetRewardAmountList(int tableNo)
		{
			if(!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}

			return instance._sheet[tableNo].rewardAmountList;
		}

		public static int GetRewardAmountByOrder(int tableNo, int order)
		{
			if(!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}

			// The amount list is compacted separately, so the same order may point at a different
			// group than in the type list.
			return instance._sheet[tableNo].rewardAmountList[order];
		}

		public static List<int> GetRewardIncreaseList(int tableNo)
		{
			if(!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}

			return instance._sheet[tableNo].rewardIncreaseList;
		}

		public static int GetRewardIncreaseByOrder(int tableNo, int order)
		{
			if(!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}

			// The same compaction rule applies to increases; an order beyond the list throws
			// ArgumentOutOfRangeException.
			return instance._sheet[tableNo].rewardIncreaseList[order];
		}
	}
#endregion
}
