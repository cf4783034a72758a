namespace NorreNor
{
	/// <summary>
	/// 네트워크 로그와 처리되지 않은 메시지 이벤트
	/// </summary>
	public interface INetCoreEvent
	{
		void OnError(string error_info);
		void OnWarning(string error_info);
		void OnInfomation(string error_info);
		void OnException(string error_info);
		void OnNoRmiProcessed(int rmi_id);
	}
}
