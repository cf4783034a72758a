namespace Internal
{
	/// <summary>
	/// 서버가 보내는 내부 메시지의 RMI ID (게임 메시지 5000~9900 밖)
	/// </summary>
	public enum S2CCommand
	{
		JOIN_SERVER_COMPLETE = 200,
		TIME_OUT = 201,
	}
}
