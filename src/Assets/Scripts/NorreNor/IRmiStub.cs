namespace NorreNor
{
	/// <summary>
	/// 받은 메시지를 처리하는 RMI 스텁
	/// </summary>
	public interface IRmiStub
	{
		/// <returns>처리했으면 true</returns>
		bool ProcessReceivedMessage(ReceivedMessage received);
	}
}
