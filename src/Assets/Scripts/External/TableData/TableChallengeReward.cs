/*
 * Parses a tab-separated challenge arena reward table into TableChallengeRewardData rows keyed by
 * no. The rows live in the shared GSingleton<TableChallengeReward>.instance. Each row has a rank
 * type, a rank value, up to four rewards held in three parallel lists (type, number, amount), and
 * a rinkedRewardNo. The TableChallengeReward constructor reads every line once. All static getters
 * then read that dictionary, and the ByOrder variants index into the compacted reward lists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Creatures
{
	/// <summary>
	/// One parsed row, which needs at least 16 columns (indices 0 to 15). A shorter array throws
	/// IndexOutOfRangeException.
	/// </summary>
	public class TableChallengeRewardData
	{
		protected int _no;

		protected RakingType _arenaRankType;

		protected int _arenaRankValue;

		/// <summary>
		/// The three reward lists each grow by one entry per column that is not -1. They therefore
		/// stay index-aligned only when each reward triple is either all -1 or all set.
		/// </summary>
		protected List<ItemType> _challengeArenaRewardTypeList = new List<ItemType>();

		protected List<int> _challengeArenaRewardNoList = new List<int>();

		protected List<int> _challengeArenaRewardAmountList = new List<int>();

		protected int _rinkedRewardNo;

		public int no
		{
			get
			{
				return this._no;
			}
		}

		public RakingType arenaRankType
		{
			get
			{
				return this._arenaRankType;
			}
		}

		public int arenaRankValue
		{
			get
			{
				return this._arenaRankValue;
			}
		}

		public List<ItemType> challengeArenaRewardTypeList
		{
			get
			{
				return this._challengeArenaRewardTypeList;
			}
		}

		public List<int> challengeArenaRewardNoList
		{
			get
			{
				return this._challengeArenaRewardNoList;
			}
		}

		public List<int> challengeArenaRewardAmountList
		{
			get
			{
				return this._challengeArenaRewardAmountList;
			}
		}

		public int rinkedRewardNo
		{
			get
			{
				return this._rinkedRewardNo;
			}
		}

		/// <summary>
		/// Columns 0 to 2 are no, rank type and rank value. Columns 3 to 14 are four triples of
		/// type, number and amount. Column 15 is rinkedRewardNo.
		/// </summary>
		public TableChallengeRewardData(string[] splitData)
		{
			this._no = Convert.ToInt32(splitData[0]);
			// The enum cast accepts any integer, so a value that names no RakingType member is
			// stored as it is.
			this._arenaRankType = (RakingType)Convert.ToInt32(splitData[1]);
			this._arenaRankValue = Convert.ToInt32(splitData[2]);
			// Only the exact text -1 marks an empty cell. Any other text goes to Convert.ToInt32,
			// which throws FormatException on non-numeric text such as an empty cell.
			if (splitData[3] != "-1")
			{
				this._challengeArenaRewardTypeList.Add((ItemType)Convert.ToInt32(splitData[3]));
			}
			if (splitData[4] != "-1")
			{
				this._challengeArenaRewardNoList.Add(Convert.ToInt32(splitData[4]));
			}
			if (splitData[5] != "-1")
			{
				this._challengeArenaRewardAmountList.Add(Convert.ToInt32(splitData[5]));
			}
			// Second triple, columns 6 to 8. Entries are appended, so if the first triple was all
			// -1 these values land at index 0.
			if (splitData[6] != "-1")
			{
				this._challengeArenaRewardTypeList.Add((ItemType)Convert.ToInt32(splitData[6]));
			}
			if (splitData[7] != "-1")
			{
				this._challengeArenaRewardNoList.Add(Convert.ToInt32(splitData[7]));
			}
			if (splitData[8] != "-1")
			{
				this._challengeArenaRewardAmountList.Add(Convert.ToInt32(splitData[8]));
			}
			if (splitData[9] != "-1")
			{
				this._challengeArenaRewardTypeList.Add((ItemType)Convert.ToInt32(splitData[9]));
			}
			if (splitData[10] != "-1")
			{
				this._challengeArenaRewardNoList.Add(Convert.ToInt32(splitData[10]));
			}
			if (splitData[11] != "-1")
			{
				this._challengeArenaRewardAmountList.Add(Convert.ToInt32(splitData[11]));
			}
			// Fourth and last triple, columns 12 to 14. A row with every triple set gives each
			// list a length of 4.
			if (splitData[12] != "-1")
			{
				this._challengeArenaRewardTypeList.Add((ItemType)Convert.ToInt32(splitData[12]));
			}
			if (splitData[13] != "-1")
			{
				this._challengeArenaRewardNoList.Add(Convert.ToInt32(splitData[13]));
			}
			if (splitData[14] != "-1")
			{
				this._challengeArenaRewardAmountList.Add(Convert.ToInt32(splitData[14]));
			}
			// Column 15 is read without the -1 test, so a -1 here is stored as -1.
			this._rinkedRewardNo = Convert.ToInt32(splitData[15]);
		}
	}

	internal class TableChallengeReward : GSingleton<TableChallengeReward>
	{
		private Language _localize;

		private Dictionary<int, TableChallengeRewardData> _sheet = new Dictionary<int, TableChallengeRewardData>();

		public Language localize
		{
			get
			{
				return this._localize;
			}
		}

		public TableChallengeReward()
		{
			TextAsset textAsset = (TextAsset)ResourceLoader.LoadResource("TableData/507_ChallengeReward", typeof(TextAsset));
			string[] array = textAsset.text.Split(new char[]{ '\n' });
			for (int i = 1; i < array.Length; i++)
			{
				string[] array2 = array[i].Split(new char[]{ '\r' });
				string[] array3 = array2[0].Split(new char[]{ '\t' });
				if (array3.Length > 1)
				{
					TableChallengeRewardData tableChallengeRewardData = new TableChallengeRewardData(array3);
					// Add throws ArgumentException on a repeated no.
					this._sheet.Add(tableChallengeRewardData.no, tableChallengeRewardData);
				}
			}
		}
		public static int GetTableCount()
		{
			return GSingleton<TableChallengeReward>.instance._sheet.Count;
		}

		public static TableChallengeRewardData GetData(int tableNo)
		{
			return GSingleton<TableChallengeReward>.instance._sheet[tableNo];
		}

		public static Dictionary<int, TableChallengeRewardData> GetSheet()
		{
			// Returns the live dictionary, not a copy.
			return GSingleton<TableChallengeReward>.instance._sheet;
		}

		public static int GetNo(int tableNo)
		{
			// A missing key is only logged, and the indexer that follows still throws
			// KeyNotFoundException.
			if (!GSingleton<TableChallengeReward>.instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return GSingleton<TableChallengeReward>.instance._sheet[tableNo].no;
		}

		public static RakingType GetArenaRankType(int tableNo)
		{
			if (!GSingleton<TableChallengeReward>.instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return GSingleton<TableChallengeReward>.instance._sheet[tableNo].arenaRankType;
		}

		public static int GetArenaRankValue(int tableNo)
		{
			if (!GSingleton<TableChallengeReward>.instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return GSingleton<TableChallengeReward>.instance._sheet[tableNo].arenaRankValue;
		}

		public static List<ItemType> GetChallengeArenaRewardTypeList(int tableNo)
		{
			if (!GSingleton<TableChallengeReward>.instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			// Returns the row's own list, so edits by the caller change the cached table.
			return GSingleton<TableChallengeReward>.instance._sheet[tableNo].challengeArenaRewardTypeList;
		}

		public static ItemType GetChallengeArenaRewardTypeByOrder(int tableNo, int order)
		{
			if (!GSingleton<TableChallengeReward>.instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			// order counts only the kept entries. For example, if a row has columns 3 to 5 set to
			// -1 and columns 6 to 8 filled, order 0 returns column 6's type. An order at or past
			// Count throws ArgumentOutOfRangeException.
			return GSingleton<TableChallengeReward>.instance._sheet[tableNo].challengeArenaRewardTypeList[order];
		}

		public static List<int> GetChallengeArenaRewardNoList(int tableNo)
		{
			if (!GSingleton<TableChallengeReward>.instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return GSingleton<TableChallengeReward>.instance._sheet[tableNo].challengeArenaRewardNoList;
		}

		public static int GetChallengeArenaRewardNoByOrder(int tableNo, int order)
		{
			if (!GSingleton<TableChallengeReward>.instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			// Indexes the compacted number list the same way the type lookup does.
			return GSingleton<TableChallengeReward>.instance._sheet[tableNo].challengeArenaRewardNoList[order];
		}

		public static List<int> GetChallengeArenaRewardAmountList(int tableNo)
		{
			if (!GSingleton<TableChallengeReward>.instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return GSingleton<TableChallengeReward>.instance._sheet[tableNo].challengeArenaRewardAmountList;
		}

		public static int GetChallengeArenaRewardAmountByOrder(int tableNo, int order)
		{
			if (!GSingleton<TableChallengeReward>.instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			// Indexes the compacted amount list the same way as the type and number lookups.
			return GSingleton<TableChallengeReward>.instance._sheet[tableNo].challengeArenaRewardAmountList[order];
		}

		public static int GetRinkedRewardNo(int tableNo)
		{
			if (!GSingleton<TableChallengeReward>.instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return GSingleton<TableChallengeReward>.instance._sheet[tableNo].rinkedRewardNo;
		}
	}
}
