using System;

namespace Creatures
{
	/// <summary>
	/// 기간 한정 특수 조합법 한 줄 : 상시 조합법 줄에 남은 기간과 남은 횟수를 더한다
	/// </summary>
	public class SpecialMixLimitedSimpleInfo : SpecialMixFixedSimpleInfo
	{
		enum LimitedParts
		{
			RemainTime = 9,
			RemainCount = 10,
		}

		UILabel _remainTime;
		UILabel _remainCount;

		protected override void OnInitialize()
		{
			base.OnInitialize();

			_remainTime = GetPart<UILabel>(LimitedParts.RemainTime);
			_remainCount = GetPart<UILabel>(LimitedParts.RemainCount);
		}

		protected override void OnSetSimpleInfo(DataStructBase data)
		{
			base.OnSetSimpleInfo(data);

			SpecialMixLimitedSimpleData mixData = (SpecialMixLimitedSimpleData)data;

			TimeSpan remain = TimeSpan.FromSeconds(Math.Max(0, mixData._remainTime));
			if (remain.Days >= 1)
			{
				_remainTime.text = Util.Localize.GetLocalizeText("DaysLeft", new object[] { remain.Days });
			}
			else if (remain.Hours >= 1)
			{
				_remainTime.text = Util.Localize.GetLocalizeText("HoursLeft", new object[] { remain.Hours });
			}
			else
			{
				_remainTime.text = Util.Localize.GetLocalizeText("MinsLeft", new object[] { remain.Minutes });
			}
			_remainCount.text = mixData._remainCount.ToString();
		}
	}
}
