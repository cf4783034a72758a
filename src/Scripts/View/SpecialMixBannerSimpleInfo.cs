namespace Creatures
{
	/// <summary>
	/// 특수 조합 배너 : 배너 그림과 이름. 누르면 그 배너의 조합법 팝업 (SpecialMixListView.OnBanner)
	/// </summary>
	public class SpecialMixBannerSimpleInfo : SimpleInfoBase
	{
		enum Parts
		{
			Banner = 0,
			BannerName = 1,
		}

		UISprite _banner;
		UILabel _bannerName;

		protected override void OnInitialize()
		{
			_banner = GetPart<UISprite>(Parts.Banner);
			_bannerName = GetPart<UILabel>(Parts.BannerName);
		}

		protected override void OnSetSimpleInfo(DataStructBase data)
		{
			SpecialMixBannerSimpleData bannerData = (SpecialMixBannerSimpleData)data;

			Util.ATLAS.ChangeAtlasWithSprite(_banner, bannerData._bannerAtlas, bannerData._bannerImage);
			_bannerName.text = bannerData._bannerName;
		}
	}
}
