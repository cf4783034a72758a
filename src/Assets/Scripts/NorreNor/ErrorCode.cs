namespace NorreNor
{
	/// <summary>
	/// 서버 접속 결과 (JoinServerComplete.ErrorCode)
	/// </summary>
	public enum ErrorCode
	{
		kOk = 0,
	}
}
