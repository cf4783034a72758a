/*
 * Loads the challenge wave reward table into a dictionary keyed by row no. Each row holds a
 * weekday, a description, a rank type and value, up to four rewards, and a linked row number. The
 * data constructor spreads the reward cells into three lists (item type, item no, amount) and
 * leaves out any cell that is "-1". The static getters hand out either a whole list or one element
 * by position. The table is read once in the constructor and shared through the singleton
 * instance.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Creatures
{
	public class TableChallengeWaveRewardData
	{
		protected int			_no;
		protected int			_weekday;
		protected string		_waveRewardDescription;
		protected RakingType	_arenaRankType;
		protected int			_arenaRankValue;
		/// <summary>
		/// The three lists are filled separately. Index i means the same reward in all three only
		/// when the table puts -1 in the same slots of every column; a -1 in one column alone
		/// shifts that list's later entries down by one.
		/// </summary>
		protected List<ItemType>	_challengeArenaRewardTypeList	= new List<ItemType>();
		protected List<int>		_challengeArenaRewardNoList		= new List<int>();
		protected List<int>		_challengeArenaRewardAmountList	= new List<int>();
		protected int			_linkedRewardNo;
		
		/// <summary>
		/// Needs at least 18 cells. Cells 5–16 form four reward slots of three cells each: type,
		/// no, amount. For example, slots (3,1001,10), (-1,-1,-1), (4,2002,5), (-1,-1,-1) give
		/// types [3,4], nos [1001,2002] and amounts [10,5].
		/// </summary>
		public TableChallengeWaveRewardData(string[] splitData)
		{
			_no = Convert.ToInt32(splitData[0]);
			_weekday = Convert.ToInt32(splitData[1]);
			_waveRewardDescription = splitData[2];
			_arenaRankType = (RakingType)Convert.ToInt32(splitData[3]);
			_arenaRankValue = Convert.ToInt32(splitData[4]);
			// This is a text comparison, so only a cell that is exactly "-1" is skipped. A cell
			// such as " -1" fails the match, and Convert.ToInt32 accepts the spaces, so it is
			// added as -1.
			if(splitData[5] != "-1")
			{
				_challengeArenaRewardTypeList.Add((ItemType)Convert.ToInt32(splitData[5]));
			}
			if(splitData[6] != "-1")
			{
				_challengeArenaRewardNoList.Add(Convert.ToInt32(splitData[6]));
			}
			if(splitData[7] != "-1")
			{
				_challengeArenaRewardAmountList.Add(Convert.ToInt32(splitData[7]));
			}
			if(splitData[8] != "-1")
			{
				_challengeArenaRewardTypeList.Add((ItemType)Convert.ToInt32(splitData[8]));
			}
			if(splitData[9] != "-1")
			{
				_challengeArenaRewardNoList.Add(Convert.ToInt32(splitData[9]));
			}
			if(splitData[10] != "-1")
			{
				_challengeArenaRewardAmountList.Add(Convert.ToInt32(splitData[10]));
			}
			if(splitData[11] != "-1")
			{
				_challengeArenaRewardTypeList.Add((ItemType)Convert.ToInt32(splitData[11]));
			}
			if(splitData[12] != "-1")
			{
				_challengeArenaRewardNoList.Add(Convert.ToInt32(splitData[12]));
			}
			if(splitData[13] != "-1")
			{
				_challengeArenaRewardAmountList.Add(Convert.ToInt32(splitData[13]));
			}
			if(splitData[14] != "-1")
			{
				_challengeArenaRewardTypeList.Add((ItemType)Convert.ToInt32(splitData[14]));
			}
			if(splitData[15] != "-1")
			{
				_challengeArenaRewardNoList.Add(Convert.ToInt32(splitData[15]));
			}
			if(splitData[16] != "-1")
			{
				_challengeArenaRewardAmountList.Add(Convert.ToInt32(splitData[16]));
			}
			// Cell 17 is always parsed; a -1 here is stored as -1, not left out.
			_linkedRewardNo = Convert.ToInt32(splitData[17]);
		}
		
        #region Get and Set Values
        public int no
        {
            get { return _no; }
        }
        public int weekday
        {
            get { return _weekday; }
        }
        public string waveRewardDescription
        {
            get { return _waveRewardDescription; }
        }
        public RakingType arenaRankType
        {
            get { return _arenaRankType; }
        }
        public int arenaRankValue
        {
            get { return _arenaRankValue; }
        }
        /// <summary>
        /// Returns the row's own list, so a caller's changes persist in the table.
        /// </summary>
        public List<ItemType> challengeArenaRewardTypeList
        {
            get { return _challengeArenaRewardTypeList; }
        }
        public List<int> challengeArenaRewardNoList
        {
            get { return _challengeArenaRewardNoList; }
        }
        public List<int> challengeArenaRewardAmountList
        {
            get { return _challengeArenaRewardAmountList; }
        }
        public int linkedRewardNo
        {
            get { return _linkedRewardNo; }
        }
        #endregion
    };
	
	internal class TableChallengeWaveReward : GSingleton<TableChallengeWaveReward>
	{
		/// <summary>
		/// Never assigned here, so it always reads Language.None.
		/// </summary>
		Language	_localize		=			Language.None;
		
		Dictionary<int, TableChallengeWaveRewardData>
					_sheet			=			new Dictionary<int, TableChallengeWaveRewardData>();
		
		public TableChallengeWaveReward()
		{
			TextAsset addRef = (TextAsset)ResourceLoader.LoadResource("TableData/508_ChallengeWaveReward", typeof(TextAsset));
			string[] lineDatas = addRef.text.Split('\n');
			
			// Skips the header line; each line loses its trailing '\r' before the tab split, and
			// lines with one cell or fewer are ignored.
			for(int i=1; i<lineDatas.Length; i++)
			{
				string[] splitLineData = lineDatas[i].Split('\r');
				string[] splitData = splitLineData[0].Split('\t');
				if (splitData.Length <= 1)
				{
					continue;
				}
				
				TableChallengeWaveRewardData data = new TableChallengeWaveRewardData(splitData);
				// Two rows with the same no make Add throw ArgumentException.
				_sheet.Add(data.no, data);
			}
		}
		
		#region Get and Set Values
		public 	Language						localize									{	get { return _localize; 	}	}

		public static	int							GetTableCount()
		{
			return instance._sheet.Count;
		}

		public static	TableChallengeWaveRewardData GetData(int tableNo)
		{
            // No key check; a missing key throws KeyNotFoundException.
            return instance._sheet[tableNo];
		}
		
		public static	Dictionary<int, TableChallengeWaveRewardData>
													GetSheet()
		{
			// Returns the live dictionary, not a copy.
			return instance._sheet;
		}
		
		////////////////////////////TableChallengeWaveRewardData////////////////////////

		public static int GetNo(int tableNo)
		{
			// The error log does not prevent the exception: the indexer below throws for a missing
			// key. The same holds in each getter that follows.
			if(!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return instance._sheet[tableNo].no;
		}
		
		public static int GetWeekday(int tableNo)
		{
			if(!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return instance._sheet[tableNo].weekday;
		}
		
		public static string GetWaveRewardDescription(int tableNo)
		{
			if(!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return instance._sheet[tableNo].waveRewardDescription;
		}
		
		public static RakingType GetArenaRankType(int tableNo)
		{
			if(!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return instance._sheet[tableNo].arenaRankType;
		}
		
		public static int GetArenaRankValue(int tableNo)
		{
			if(!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return instance._sheet[tableNo].arenaRankValue;
		}
		
		public static List<ItemType> GetChallengeArenaRewardTypeList(int tableNo)
		{
			if(!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return instance._sheet[tableNo].challengeArenaRewardTypeList;
		}
		
		/// <summary>
		/// order is a position in the filtered list, not a slot number in the table. With the
		/// example slots above, order 1 returns type 4 from the third slot. An order at or past
		/// Count throws ArgumentOutOfRangeException.
		/// </summary>
		public static ItemType GetChallengeArenaRewardTypeByOrder(int tableNo, int order)
		{
			if(!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return instance._sheet[tableNo].challengeArenaRewardTypeList[order];
		}
		
		public static List<int> GetChallengeArenaRewardNoList(int tableNo)
		{
			if(!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return instance._sheet[tableNo].challengeArenaRewardNoList;
		}
		
		/// <summary>
		/// Uses the same position rules as the type list; the item no matches the type at the same
		/// order only when -1 cells line up across the columns.
		/// </summary>
		public static int GetChallengeArenaRewardNoByOrder(int tableNo, int order)
		{
			if(!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return instance._sheet[tableNo].challengeArenaRewardNoList[order];
		}
		
		public static List<int> GetChallengeArenaRewardAmountList(int tableNo)
		{
			if(!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return instance._sheet[tableNo].challengeArenaRewardAmountList;
		}
		
		public static int GetChallengeArenaRewardAmountByOrder(int tableNo, int order)
		{
			if(!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return instance._sheet[tableNo].challengeArenaRewardAmountList[order];
		}
		
		public static int GetLinkedRewardNo(int tableNo)
		{
			if(!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return instance._sheet[tableNo].linkedRewardNo;
		}
		#endregion
	}
}
