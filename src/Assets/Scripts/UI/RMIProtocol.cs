namespace Creatures
{
	/// <summary>
	/// 매칭 (SearchPopup.OnNotifyDelegate) 에서 보는 게임 서버 메시지 ID
	/// </summary>
	public enum RMIProtocol
	{
		Matching = (int)creatures.C2S_Command.REQUEST_MATCH,              // 매칭 요청의 응답 (매칭 성공: arena_server_info)
		CancelMatching = (int)creatures.C2S_Command.CANCEL_MATCHING,      // 매칭 취소 요청의 응답
		MatchingSuccess = (int)creatures.S2C_Command.NOTIFY_SUCCEED_MATCHING,
	}
}
