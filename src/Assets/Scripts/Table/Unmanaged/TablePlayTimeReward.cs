/*
 * Holds the play-time reward sheet. Each data row gives a needed play time, an image name, and the
 * reward's item type, number and amount. The constructor parses the resource once into a
 * dictionary keyed by row number. The static getters look rows up on the singleton instance by
 * that number.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Creatures
{
	public class TablePlayTimeRewardData 
	{
		protected int _no;
		protected int _needPlayTime;
		protected string _rewardImage;
		protected ItemType _playTimeRewardType;
		protected int _playTimeRewardNo;
		protected int _playTimeRewardAmount;
		
		/// <summary>
		/// Reads six fixed columns. The item type is cast from the parsed integer, and C# allows
		/// casting a value with no matching ItemType member. An unknown code such as 99 is
		/// therefore stored as (ItemType)99 rather than rejected.
		/// </summary>
		public TablePlayTimeRewardData(string[] splitData)
		{
			_no = Convert.ToInt32(splitData[0]);
			_needPlayTime = Convert.ToInt32(splitData[1]);
			// Kept verbatim from the cell, without trimming or checking.
			_rewardImage = splitData[2];
			_playTimeRewardType = (ItemType)Convert.ToInt32(splitData[3]);
			_playTimeRewardNo = Convert.ToInt32(splitData[4]);
			_playTimeRewardAmount = Convert.ToInt32(splitData[5]);
			
		}
		
		public int no
		{
			get {
				return _no;
			}
		}
		
		public int needPlayTime
		{
			get {
				return _needPlayTime;
			}
		}
		
		public string rewardImage
		{
			get {
				return _rewardImage;
			}
		}
		
		public ItemType playTimeRewardType
		{
			get {
				return _playTimeRewardType;
			}
		}
		
		public int playTimeRewardNo
		{
			get {
				return _playTimeRewardNo;
			}
		}
		
		public int playTimeRewardAmount
		{
			get {
				return _playTimeRewardAmount;
			}
		}
		
	}

	class TablePlayTimeReward : GSingleton<TablePlayTimeReward>
	{
		
		/// <summary>
		/// Always the Language value 0, because this class has no method that changes it.
		/// </summary>
		private Language _localize = (Language)System.Enum.Parse(typeof(Language),0.ToString());
		private Dictionary<int, TablePlayTimeRewardData> _sheet = new Dictionary<int, TablePlayTimeRewardData>();
		
		public Language localize {
			get {
				return _localize;
			}
		}
		
		public TablePlayTimeReward()
		{
			
			var textAsset = (TextAsset)ResourceLoader.LoadResource("TableData/512_PlayTimeReward", typeof(TextAsset));
			var lines = textAsset.text.Split('\n');
			
			// Begins at 1 so the header row is skipped.
			for(int i = 1; i < lines.Length; i++)
			{
				// Drops the '\r' of CRLF line endings before splitting on tabs.
				var lineData = lines[i].Split('\r');
				var splitData = lineData[0].Split('\t');
				if(splitData.Length <= 1)
					continue;
				TablePlayTimeRewardData t = new TablePlayTimeRewardData(splitData);
				// Keys must be unique; a duplicate number throws ArgumentException and stops
				// loading.
				_sheet.Add(t.no, t);
			}
		}
		
		// Sheet Attribute
		public static int GetTableCount()
		{
			return instance._sheet.Count;
		}
		
		public static TablePlayTimeRewardData GetData(int tableNo)
		{
			return instance._sheet[tableNo];
		}
		
		/// <summary>
		/// Returns the live dictionary, so a caller that adds or removes entries changes what every
		/// getter sees.
		/// </summary>
		public static Dictionary<int, TablePlayTimeRewardData> GetSheet()
		{
			return instance._sheet;
		}
		
		// Table Attribute
		public static int GetNo(int tableNo)
		{
			// A missing key is logged, and then the indexer throws KeyNotFoundException anyway.
			if(!instance._sheet.ContainsKey(tableNo)) { Debug.LogError("The key is not valid : " + tableNo); }	
			return instance._sheet[tableNo].no;
		}	
		public static int GetNeedPlayTime(int tableNo)
		{
			if(!instance._sheet.ContainsKey(tableNo)) { Debug.LogError("The key is not valid : " + tableNo); }	
			return instance._sheet[tableNo].needPlayTime;
		}	
		public static string GetRewardImage(int tableNo)
		{
			if(!instance._sheet.ContainsKey(tableNo)) { Debug.LogError("The key is not valid : " + tableNo); }	
			return instance._sheet[tableNo].rewardImage;
		}	
		public static ItemType GetPlayTimeRewardType(int tableNo)
		{
			if(!instance._sheet.ContainsKey(tableNo)) { Debug.LogError("The key is not valid : " + tableNo); }	
			return instance._sheet[tableNo].playTimeRewardType;
		}	
		public static int GetPlayTimeRewardNo(int tableNo)
		{
			if(!instance._sheet.ContainsKey(tableNo)) { Debug.LogError("The key is not valid : " + tableNo); }	
			return instance._sheet[tableNo].playTimeRewardNo;
		}	
		public static int GetPlayTimeRewardAmount(int tableNo)
		{
			if(!instance._sheet.ContainsKey(tableNo)) { Debug.LogError("The key is not valid : " + tableNo); }	
			return instance._sheet[tableNo].playTimeRewardAmount;
		}	
	}
	
}
