namespace Creatures
{
	/// <summary>
	/// 게임 센터(iOS) 계정 : 게임 센터 로그인을 취소했는지 (그러면 연동 전에 인증부터 본다 : OptionSettingView)
	/// </summary>
	public static class IOSGameCenterAccount
	{
		public static bool _isCancelGameCenterLogin = false;
	}
}
