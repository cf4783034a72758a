using UnityEngine;
using NorreNor;
using creatures;

namespace Creatures
{
	/// <summary>
	/// 아레나(PvP) 서버 접속 (매칭 응답의 arena_server_info, SearchPopup).
	/// 아레나 알림은 NotifyDelegate (SearchPopup, PvpSelectDeckView, DungeonProcessorPvP) 가 처리한다.
	/// </summary>
	public sealed class ArenaNetHandler_Clone : NetHandler
	{
		private bool _isMatchingComplete = false;
		/// <summary> 상대 정보를 받고 대전이 시작되기 전 (LayoutRoot 가 덱 선택 화면을 다시 연다) </summary>
		public bool isMatchingComplete { get { return _isMatchingComplete; } }

		private ArenaNetHandler_Clone()
		{
		}

		protected override void OnInitialize()
		{
			_netHandlerType = NetHandlerType.Arena;
		}

		protected override void OnLoginServer(ResponseDelegate loginCallBack)
		{
			Request request = new Request();
			request.arena_login_info = new Request.ArenaLoginInfo();
			request.arena_login_info.duel_id = _serverInfo.duel_id;
			request.arena_login_info.user_id = _serverInfo.user_id;

			Send(C2S_Command.ARENA_LOGIN, request, loginCallBack, true, EncryptionMode.kNone);
		}

		protected override bool OnChildProcessReceivedMessage(int rmiID, Response msg)
		{
			switch (rmiID)
			{
				case (int)C2S_Command.ARENA_LOGIN:
					if (msg.error_code == 0)
						_isServerLogin = true;
					break;

				case (int)S2C_Command.NOTIFY_OPPONENT_INFO:
					_isMatchingComplete = true;
					break;

				case (int)S2C_Command.START_ARENA_GAME:
				case (int)S2C_Command.NOTIFY_GAME_OVER:
					_isMatchingComplete = false;
					break;
			}
			return false;
		}

		protected override void OnReconnectServer()
		{
			Debug.Log("ArenaNetHandler> Reconnecting");
			DisconnectServer();
			ConnectServer(_serverLoginResponse);
		}

		protected override void OnDisconnectServer()
		{
			_isMatchingComplete = false;
		}

		/// <summary> 아레나 호출부는 대기 표시 여부를 isShowProgress 로 넘긴다 </summary>
		public new void Send(C2S_Command rmiId, Request request, ResponseDelegate callBack = null, bool isShowProgress = true, EncryptionMode encryption = EncryptionMode.kNone)
		{
			base.Send(rmiId, request, callBack, isShowProgress, encryption);
		}
	}
}
