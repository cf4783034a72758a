namespace Creatures
{
	/// <summary>
	/// 기간 한정 특수 조합법 한 줄 : 조합법(TableMixRecipe) 에 서버가 준 기간과 남은 횟수 (GET_SPECIAL_MIX_RECIPE)
	/// </summary>
	public class SpecialMixLimitedSimpleData : SpecialMixFixedSimpleData
	{
		public long _startTime;
		public long _endTime;
		public long _remainTime;            // 남은 초
		public bool _mixRecipeEnabled;
		public int _remainCount;            // 남은 조합 횟수

		public SpecialMixLimitedSimpleData(TableMixRecipeData data, long startTime, long endTime, long remainTime, bool mixRecipeEnabled, int remainCount)
			: base(data)
		{
			_startTime = startTime;
			_endTime = endTime;
			_remainTime = remainTime;
			_mixRecipeEnabled = mixRecipeEnabled;
			_remainCount = remainCount;
		}
	}
}
