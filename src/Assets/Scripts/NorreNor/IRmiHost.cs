namespace NorreNor
{
	/// <summary>
	/// RMI 메시지를 보내는 쪽
	/// </summary>
	public interface IRmiHost
	{
		bool Send(int receiver, int rmi_id, EncryptionMode encryption, System.IO.MemoryStream stream);
	}
}
