/*
 * Turns one tab-split daily retention reward row into a record of up to two descriptions, two
 * open/close time pairs, two images and two reward type/amount pairs, dropping any cell equal to
 * "-1". ChangeLocalizeData later replaces the descriptions from a localized row.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Creatures
{
	public class TableDailyRetentionRewardData
	{
		/// <summary>復龋 </summary>
		protected int _no;
		/// <summary>汲疙 </summary>
		protected List<string> _descriptionList = new List<string>();
		/// <summary>焊惑 坷屏 矫累 矫埃(盒) </summary>
		protected List<int> _rewardOpenTimeList = new List<int>();
		/// <summary>焊惑 坷屏 辆丰 矫埃(盒) </summary>
		protected List<int> _rewardCloseTimeList = new List<int>();
		/// <summary>焊惑 捞固瘤 </summary>
		protected List<string> _rewardImageList = new List<string>();
		/// <summary>焊惑 鸥涝 </summary>
		protected List<ItemType> _rewardTypeList = new List<ItemType>();
		/// <summary>焊惑 荐樊 </summary>
		protected List<int> _rewardAmountList = new List<int>();
		
		/// <summary>
		/// TableDailyRetentionRewardData
		/// </summary>
		public TableDailyRetentionRewardData(string[] splitData)
		{
			// A row needs at least 13 fields, or it throws IndexOutOfRangeException; a non-numeric
			// cell in a numeric column throws FormatException.
			_no = Convert.ToInt32(splitData[0]);
			
			if (splitData[1] != "-1")
			{
				_descriptionList.Add( (splitData[1]) );
			} 
			if (splitData[2] != "-1")
			{
				_descriptionList.Add( (splitData[2]) );
			} 
			// Columns 3 and 5 hold open times and columns 4 and 6 close times. Each list drops
			// "-1" on its own, so if column 3 is "-1" and column 5 is "600", rewardOpenTimeList[0]
			// is 600 while rewardCloseTimeList[0] still comes from column 4.
			if (splitData[3] != "-1")
			{
				_rewardOpenTimeList.Add( Convert.ToInt32(splitData[3]) );
			} 
			if (splitData[4] != "-1")
			{
				_rewardCloseTimeList.Add( Convert.ToInt32(splitData[4]) );
			} 
			if (splitData[5] != "-1")
			{
				_rewardOpenTimeList.Add( Convert.ToInt32(splitData[5]) );
			} 
			if (splitData[6] != "-1")
			{
				_rewardCloseTimeList.Add( Convert.ToInt32(splitData[6]) );
			} 
			if (splitData[7] != "-1")
			{
				_rewardImageList.Add( (splitData[7]) );
			} 
			if (splitData[8] != "-1")
			{
				_rewardImageList.Add( (splitData[8]) );
			} 
			// Types come from columns 9 and 11 and amounts from columns 10 and 12. The cast to
			// ItemType has no range check, so any integer becomes an ItemType value.
			if (splitData[9] != "-1")
			{
				_rewardTypeList.Add( (ItemType)Convert.ToInt32(splitData[9]) );
			} 
			if (splitData[10] != "-1")
			{
				_rewardAmountList.Add( Convert.ToInt32(splitData[10]) );
			} 
			if (splitData[11] != "-1")
			{
				_rewardTypeList.Add( (ItemType)Convert.ToInt32(splitData[11]) );
			} 
			if (splitData[12] != "-1")
			{
				_rewardAmountList.Add( Convert.ToInt32(splitData[12]) );
			} 
		}
		
		/// <summary>復龋 橇肺某萍</summary>
		public int no
		{
			get { return _no; }
		}
		
		/// <summary>汲疙 橇肺某萍</summary>
		public List<string> descriptionList
		{
			get { return _descriptionList; }
		}
		
		/// <summary>焊惑 坷屏 矫累 矫埃(盒) 橇肺某萍</summary>
		public List<int> rewardOpenTimeList
		{
			get { return _rewardOpenTimeList; }
		}
		
		/// <summary>焊惑 坷屏 辆丰 矫埃(盒) 橇肺某萍</summary>
		public List<int> rewardCloseTimeList
		{
			get { return _rewardCloseTimeList; }
		}
		
		/// <summary>焊惑 捞固瘤 橇肺某萍</summary>
		public List<string> rewardImageList
		{
			get { return _rewardImageList; }
		}
		
		/// <summary>焊惑 鸥涝 橇肺某萍</summary>
		public List<ItemType> rewardTypeList
		{
			get { return _rewardTypeList; }
		}
		
		/// <summary>焊惑 荐樊 橇肺某萍</summary>
		public List<int> rewardAmountList
		{
			get { return _rewardAmountList; }
		}
		
		/// <summary>
		/// localizeString must hold at least two entries, or indexing throws
		/// ArgumentOutOfRangeException; entries past index 1 are ignored.
		/// </summary>
		public void ChangeLocalizeData(List<string> localizeString)
		{
			// 메인 시트처럼 "-1" 칸은 빼고 다시 채운다
			_descriptionList.Clear();
			for (int i = 0; i < 2; ++i)
				if (localizeString[i] != "-1") _descriptionList.Add(localizeString[i]);
		}
	}
}
