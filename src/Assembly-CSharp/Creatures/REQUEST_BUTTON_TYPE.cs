namespace Creatures
{
	/// <summary>
	/// 길드 레벨업 요청의 종류 (값은 TableInitData 의 행 번호)
	/// </summary>
	public enum REQUEST_BUTTON_TYPE
	{
		SUPPORT = 1,	// 레벨업 지원
	}
}
