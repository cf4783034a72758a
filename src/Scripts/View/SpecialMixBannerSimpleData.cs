namespace Creatures
{
	/// <summary>
	/// 특수 조합 목록의 배너 한 줄 (TableMixRecipe 의 bannerList 하나)
	/// </summary>
	public class SpecialMixBannerSimpleData : DataStructBase
	{
		public int _season;                 // bannerList : 같은 배너에 묶인 조합법들
		public int _no;                     // 배너를 처음 연 조합법 번호
		public string _bannerAtlas;
		public string _bannerName;
		public string _bannerImage;
		public MixRecipeType _recipeType;

		public SpecialMixBannerSimpleData(int season, int no, string bannerAtlas, string bannerName, string bannerImage, MixRecipeType recipeType)
		{
			_season = season;
			_no = no;
			_bannerAtlas = bannerAtlas;
			_bannerName = bannerName;
			_bannerImage = bannerImage;
			_recipeType = recipeType;
		}
	}
}
