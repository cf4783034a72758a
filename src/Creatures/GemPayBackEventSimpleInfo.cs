/*
 * Builds one day's row of a gem payback event: GemPayBackEventSimpleData carries the day number,
 * the user's amount, the day's target and a reward rate, and GemPayBackEventSimpleInfo shows them.
 * OnInitialize looks up the labels and gauge once, and OnSetSimpleInfo then fills them for each
 * data object it is given. The gauge is scaled to the user's share of the target, and the count
 * and reward both use the user's amount capped at the target.
 */
using System;
using UnityEngine;

namespace Creatures
{
	public class GemPayBackEventSimpleData : DataStructBase
	{
		public int _dayNo;
		public int _userValue;
		public int _maxValue;
		public int _rewardRate;
		
		public GemPayBackEventSimpleData(int dayNo, int userValue, int maxValue, int rewardRate)
		{
			_dayNo = dayNo;
			_userValue = userValue;
			_maxValue = maxValue;
			_rewardRate = rewardRate;
		}
	}
	
	public class GemPayBackEventSimpleInfo : SimpleInfoBase
	{
		private enum Parts
		{
			DayTitle = 1,
			Day,
			RewardGemValue,
			Progress,
		}
		
		private enum ProgressParts
		{
			Bar = 0,
			Count,
		}
		
		private UILabel _dayTitle = null;
		private UILabel _day = null;
		private UILabel _rewardGemValue = null;
		private GameObject _progressObj = null;
		private UISprite _gauge = null;
		/// <summary>
		/// Full width of the gauge as laid out in the prefab, used as the 100% reference for every
		/// row.
		/// </summary>
		private int _gaugeWidth = 0;
		private UILabel _gaugeCount = null;

		private GemPayBackEventSimpleData simpledata = null;

		protected override void OnInitialize()
		{
			this._dayTitle = this.GetPart<UILabel>(Parts.DayTitle);
			this._day = this.GetPart<UILabel>(Parts.Day);
			this._rewardGemValue = this.GetPart<UILabel>(Parts.RewardGemValue);
			this._progressObj = this.GetPart<GameObject>(Parts.Progress);
			this._gauge = UI.GetUIChildList<UISprite>(this._progressObj)[(int)ProgressParts.Bar];
			// Read before OnSetSimpleInfo ever resizes the gauge, so it keeps the unscaled width.
			this._gaugeWidth = this._gauge.width;
			this._gaugeCount = UI.GetUIChildList<UILabel>(this._progressObj)[(int)ProgressParts.Count];
		}

		protected override void OnSetSimpleInfo(DataStructBase data)
		{
			simpledata = (GemPayBackEventSimpleData)data;
			
			this._dayTitle.text = string.Format(Localization.Get("Cont_GemPayBack_TierDayAmountLabel"), simpledata._dayNo);
			this._day.text = string.Format(Localization.Get("Cont_GemPayBack_TierDayLabel"), simpledata._dayNo);
			if (simpledata._userValue == 0)
			{
				this._gauge.gameObject.SetActive(false);
			}
			else
			{
				this._gauge.gameObject.SetActive(true);
				// The float cast avoids integer division; e.g. userValue 30, maxValue 120, full
				// width 200 gives 0.25 × 200 = 50.
				this._gauge.width = (int)(((float)simpledata._userValue / simpledata._maxValue) * this._gaugeWidth);
				if (this._gauge.width > this._gaugeWidth) { this._gauge.width = this._gaugeWidth; }
			}
			int value = simpledata._userValue;
			// Capping keeps the count label and the reward from going past the day's target.
			if (value > simpledata._maxValue) { value = simpledata._maxValue; }
			this._gaugeCount.text = string.Format(Localization.Get("Cont_GemPayBack_TierDayAmount"), value, simpledata._maxValue);
			// Reward is rate percent of the capped amount, rounded up; e.g. 75 at rate 10 gives
			// 7.5, shown as 8.
			this._rewardGemValue.text = Math.Ceiling(((float)value * simpledata._rewardRate / 100.0f)).ToString();
		}
	}
}
