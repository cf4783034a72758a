/*
 * Loads a tab-separated creature gain table from a text asset and serves its rows by row number.
 * The TableCreatureGain constructor reads each line after the header and strips the carriage
 * return. It then splits the line on tabs and passes the fields to TableCreatureGainData, which
 * converts the first fourteen columns to integers in fixed order. Rows are stored in one
 * dictionary keyed by the first column. Every static getter reads that dictionary through the
 * shared instance.
 */
using System.Collections.Generic;
using UnityEngine;
using Debug = UnityEngine.Debug;
using System;
using Object = UnityEngine.Object;


namespace Creatures
{
	/// <summary>
	/// Holds one table row; values are set only in the constructor and exposed through read-only
	/// properties.
	/// </summary>
	public class TableCreatureGainData
	{
		protected int _no;
		protected int _gainGacha;
		protected int _gainEventGacha;
		protected int _gainBuyInVipShop;
		protected int _gainBuyInGuildShop;
		protected int _gainBuyInEventShop;
		protected int _gainEvolve;
		protected int _gainTowerReward;
		protected int _gainFusion;
		protected int _gainRaidReward;
		protected int _gainBuyInHardShop;
		protected int _gainSpecialRoulette;
		protected int _gainMixRecipe;
		protected int _gainCpGacha;

		/// <summary>
		/// Index 0 is the row number and indexes 1 to 13 fill the gain fields in declaration order;
		/// later columns are ignored. Non-numeric text throws FormatException, values beyond int
		/// range throw OverflowException, and a row with fewer than fourteen fields throws
		/// IndexOutOfRangeException.
		/// </summary>
		public TableCreatureGainData(string[] splitData)
		{
			_no = System.Convert.ToInt32(splitData[0]);
			_gainGacha = System.Convert.ToInt32(splitData[1]);
			_gainEventGacha = System.Convert.ToInt32(splitData[2]);
			_gainBuyInVipShop = System.Convert.ToInt32(splitData[3]);
			_gainBuyInGuildShop = System.Convert.ToInt32(splitData[4]);
			_gainBuyInEventShop = System.Convert.ToInt32(splitData[5]);
			_gainEvolve = System.Convert.ToInt32(splitData[6]);
			_gainTowerReward = System.Convert.ToInt32(splitData[7]);
			_gainFusion = System.Convert.ToInt32(splitData[8]);
			_gainRaidReward = System.Convert.ToInt32(splitData[9]);
			_gainBuyInHardShop = System.Convert.ToInt32(splitData[10]);
			_gainSpecialRoulette = System.Convert.ToInt32(splitData[11]);
			_gainMixRecipe = System.Convert.ToInt32(splitData[12]);
			_gainCpGacha = System.Convert.ToInt32(splitData[13]);
		}

		public int no { get { return _no; } }
		public int gainGacha { get { return _gainGacha; } }
		public int gainEventGacha { get { return _gainEventGacha; } }
		public int gainBuyInVipShop { get { return _gainBuyInVipShop; } }
		public int gainBuyInGuildShop { get { return _gainBuyInGuildShop; } }
		public int gainBuyInEventShop { get { return _gainBuyInEventShop; } }
		public int gainEvolve { get { return _gainEvolve; } }
		public int gainTowerReward { get { return _gainTowerReward; } }
		public int gainFusion { get { return _gainFusion; } }
		public int gainRaidReward { get { return _gainRaidReward; } }
		public int gainBuyInHardShop { get { return _gainBuyInHardShop; } }
		public int gainSpecialRoulette { get { return _gainSpecialRoulette; } }
		public int gainMixRecipe { get { return _gainMixRecipe; } }
		public int gainCpGacha { get { return _gainCpGacha; } }
	}
	
	internal class TableCreatureGain : GSingleton<TableCreatureGain>
	{
		private Language _localize; 
		/// <summary>
		/// Add throws ArgumentException on a repeated row number, so each number in the file must
		/// be unique.
		/// </summary>
		private Dictionary<int, TableCreatureGainData> _sheet = new Dictionary<int, TableCreatureGainData>();

		public TableCreatureGain()
		{
			// If the loaded object is not a TextAsset the cast throws InvalidCastException; if it
			// is null, reading text below throws NullReferenceException.
			var tableList = (TextAsset)ResourceLoader.LoadResource("TableData/119_CreatureGain", typeof(TextAsset));
			var strList = tableList.text.Split('\n');

			// Starts at 1 so the header line is never parsed as data.
			for (var i = 1; i < strList.Length; i++)
			{
				// Keeps the part before any '\r', dropping the carriage return of CRLF line
				// endings, so "5\t1\t0\r" becomes "5\t1\t0".
				var mmm = strList[i].Split('\r');
				
				var splitData = mmm[0].Split('\t');
				
				// Blank lines, including the empty string after a final newline, yield one field
				// and are skipped; a line with two to thirteen fields still reaches the row
				// constructor and throws there.
				if (splitData.Length <= 1)
				{
					continue;
				}
				
				var data = new TableCreatureGainData(splitData);
				_sheet.Add(data.no, data);
			}
		}
		
		public Language localize { get { return _localize; } }

		public static int GetTableCount()
		{
			// Counts loaded rows, which need not equal the highest row number if numbers have
			// gaps.
			return instance._sheet.Count;
		}

		public static TableCreatureGainData GetData(int tableNo)
		{
			// A missing number throws KeyNotFoundException without logging, unlike the per-column
			// getters below.
			return instance._sheet[tableNo];
		}

		/// <summary>
		/// Returns the live dictionary, so a caller that adds or removes entries changes what every
		/// other getter sees.
		/// </summary>
		public static Dictionary<int, TableCreatureGainData> GetSheet()
		{
			return instance._sheet;
		}
		/// <summary>
		/// The ContainsKey check only logs; the indexer below still throws KeyNotFoundException for
		/// a missing key, so an invalid number produces a log line followed by the exception.
		/// </summary>
		public static int GetNo(int tableNo)
		{
			if(instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError ("The key is not valid : " + tableNo);
			}

			return instance._sheet[tableNo].no;
		}
		/// <summary>
		/// Each getter from here on repeats the log-then-index pattern of GetNo and differs only in
		/// the column returned.
		/// </summary>
		public static int GetGainGacha(int tableNo)
		{
			if(instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError ("The key is not valid : " + tableNo);
			}

			return instance._sheet[tableNo].gainGacha;
		}
		public static int GetGainEventGacha(int tableNo)
		{
			if(instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError ("The key is not valid : " + tableNo);
			}

			return instance._sheet[tableNo].gainEventGacha;
		}
		public static int GetGainBuyInVipShop(int tableNo)
		{
			if(instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError ("The key is not valid : " + tableNo);
			}

			return instance._sheet[tableNo].gainBuyInVipShop;
		}
		public static int GetGainBuyInGuildShop(int tableNo)
		{
			if(instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError ("The key is not valid : " + tableNo);
			}

			return instance._sheet[tableNo].gainBuyInGuildShop;
		}
		public static int GetGainBuyInEventShop(int tableNo)
		{
			if(instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError ("The key is not valid : " + tableNo);
			}

			return instance._sheet[tableNo].gainBuyInEventShop;
		}
		public static int GetGainEvolve(int tableNo)
		{
			if(instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError ("The key is not valid : " + tableNo);
			}

			return instance._sheet[tableNo].gainEvolve;
		}
		public static int GetGainTowerReward(int tableNo)
		{
			if(instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError ("The key is not valid : " + tableNo);
			}

			return instance._sheet[tableNo].gainTowerReward;
		}
		public static int GetGainFusion(int tableNo)
		{
			if(instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError ("The key is not valid : " + tableNo);
			}

			return instance._sheet[tableNo].gainFusion;
		}
		public static int GetGainRaidReward(int tableNo)
		{
			if(instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError ("The key is not valid : " + tableNo);
			}

			return instance._sheet[tableNo].gainRaidReward;
		}
		public static int GetGainBuyInHardShop(int tableNo)
		{
			if(instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError ("The key is not valid : " + tableNo);
			}

			return instance._sheet[tableNo].gainBuyInHardShop;
		}
		public static int GetGainSpecialRoulette(int tableNo)
		{
			if(instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError ("The key is not valid : " + tableNo);
			}

			return instance._sheet[tableNo].gainSpecialRoulette;
		}
		public static int GetGainMixRecipe(int tableNo)
		{
			if(instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError ("The key is not valid : " + tableNo);
			}

			return instance._sheet[tableNo].gainMixRecipe;
		}
		/// <summary>
		/// Returns the last parsed column, index 13 of the row.
		/// </summary>
		public static int GetGainCpGacha(int tableNo)
		{
			if(instance._sheet.ContainsKey(tableNo) == false)
			{
				Debug.LogError ("The key is not valid : " + tableNo);
			}

			return instance._sheet[tableNo].gainCpGacha;
		}
	}
}
