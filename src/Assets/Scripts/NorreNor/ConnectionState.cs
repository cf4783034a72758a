namespace NorreNor
{
	/// <summary>
	/// 서버와의 연결 상태
	/// </summary>
	public enum ConnectionState
	{
		kDisconnected = 0,
		kConnecting,
		kConnected,
	}
}
