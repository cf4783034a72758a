namespace NorreNor
{
	/// <summary>
	/// 서버 접속 완료와 접속 끊김 이벤트
	/// </summary>
	public interface INetClientEvent : INetCoreEvent
	{
		void OnJoinServerComplete(ErrorCode error_code);
		void OnLeaveServer(string error_info);
	}
}
