namespace Creatures
{
	/// <summary>
	/// 웹뷰 팝업의 종류.
	/// </summary>
	public enum WebViewType
	{
		Normal,			// 공지, 도움말, 약관 ...
		ClosePopup,		// 게임 종료 때 보이는 페이지
		GodlikePopup,	// Godlike 로그인 페이지
	}
}
