using System.Net;

namespace NorreNor
{
	/// <summary>
	/// 서버가 알려준 클라이언트 정보 (JOIN_SERVER_COMPLETE)
	/// </summary>
	public class NetClientInfo
	{
		public int host_id;
		public IPEndPoint remote_endpoint;
	}
}
