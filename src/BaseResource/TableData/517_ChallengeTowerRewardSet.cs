/*
 * Loads the challenge tower reward set table into a dictionary keyed by row no, and serves it
 * through static getters on the singleton. The constructor reads the resource once and turns each
 * data line into a TableChallengeTowerRewardSetData. The getters return a row's description and
 * its item type, item no and amount lists, either as whole lists or as one element by position.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Creatures
{
	internal class TableChallengeTowerRewardSet : GSingleton<TableChallengeTowerRewardSet>
	{
		/// <summary>
		/// Never assigned in this class, so it always reads Language.None.
		/// </summary>
		Language	_localize		=			Language.None;
		
		Dictionary<int, TableChallengeTowerRewardSetData>
					_sheet			=			new Dictionary<int, TableChallengeTowerRewardSetData>();

		public TableChallengeTowerRewardSet()
		{
			TextAsset addRef = (TextAsset)ResourceLoader.LoadResource("TableData/517_ChallengeTowerRewardSet", typeof(TextAsset));
			string[] lineDatas = addRef.text.Split('\n');
			
			for(int i=1; i<lineDatas.Length; i++)
			{
				string[] splitLineData = lineDatas[i].Split('\r');
				// The text after the first '\r' is dropped before the tab split, so CRLF endings
				// don't leak into the last cell.
				string[] splitData = splitLineData[0].Split('\t');
				// Blank lines and lines with no tab give one cell and are skipped.
				if (splitData.Length <= 1)
				{
					continue;
				}
				
				TableChallengeTowerRewardSetData data = new TableChallengeTowerRewardSetData(splitData);
				// A no value that appears twice makes Add throw ArgumentException.
				_sheet.Add(data.no, data);
			}
		}
		
		#region Get and Set Values
		public 	Language						localize									{	get { return _localize; 	}	}

		public static	int							GetTableCount()
		{
			return instance._sheet.Count;
		}

		public static	TableChallengeTowerRewardSetData GetData(int tableNo)
		{
            // Unchecked; an absent tableNo throws KeyNotFoundException.
            return instance._sheet[tableNo];
		}
		
		public static	Dictionary<int, TableChallengeTowerRewardSetData>
													GetSheet()
		{
			// Returns the dictionary this singleton holds, so changes a caller makes reach every
			// other lookup.
			return instance._sheet;
		}
		
		////////////////////////////TableChallengeTowerRewardSetData////////////////////////

		public static int GetNo(int tableNo)
		{
			// Logs the key and then still throws KeyNotFoundException from the indexer; the other
			// getters repeat this.
			if(!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return instance._sheet[tableNo].no;
		}
		
		public static string GetDescription(int tableNo)
		{
			if(!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return instance._sheet[tableNo].description;
		}
		
		public static List<ItemType> GetChTwItemTypeList(int tableNo)
		{
			if(!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return instance._sheet[tableNo].chTwItemTypeList;
		}
		
		public static ItemType GetChTwItemTypeByOrder(int tableNo, int order)
		{
			if(!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			// order indexes the row's item type list directly; an order at or past the list's
			// count throws.
			return instance._sheet[tableNo].chTwItemTypeList[order];
		}
		public static List<int> GetChTwItemNoList(int tableNo)
		{
			if(!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return instance._sheet[tableNo].chTwItemNoList;
		}
		
		public static int GetChTwItemNoByOrder(int tableNo,int order)
		{
			if(!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			// The same order in the type, no and amount lists is read as one reward, so callers
			// rely on the three lists lining up.
			return instance._sheet[tableNo].chTwItemNoList[order];
		}
		public static List<int> GetChTwItemAmountList(int tableNo)
		{
			if(!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return instance._sheet[tableNo].chTwItemAmountList;
		}
		
		public static int GetChTwItemAmountByOrder(int tableNo,int order)
		{
			if(!instance._sheet.ContainsKey(tableNo))
			{
				Debug.LogError("The key is not valid : " + tableNo);
			}
			return instance._sheet[tableNo].chTwItemAmountList[order];
		}
		
#endregion
	}
}
