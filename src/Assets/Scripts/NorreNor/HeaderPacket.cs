using System.Runtime.InteropServices;

namespace NorreNor
{
	/// <summary>
	/// 패킷 헤더 (20 바이트)
	/// 전송시에는 각 값을 big-endian 으로 쓴다. (NetClient.Send / HandleReadHeader)
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct HeaderPacket
	{
		public int size;        // 헤더를 포함한 전체 크기
		public int encryption;  // EncryptionMode
		public int rmi_id;      // RMI 함수의 ID
		public int sender;      // 송신자
		public int receiver;    // 수신자
	}
}
