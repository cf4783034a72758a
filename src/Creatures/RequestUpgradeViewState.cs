namespace Creatures
{
	/// <summary>
	/// 길드 레벨업 요청 화면의 상태
	/// </summary>
	public enum RequestUpgradeViewState
	{
		ReceivedList,	// 내 요청과 받은 크리처 목록
		SelectSupport,	// 다른 길드원에게 보낼 크리처 선택
	}
}
