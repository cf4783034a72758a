using UnityEngine;
using NorreNor;
using creatures;

namespace Creatures
{
	/// <summary>
	/// 채팅 서버 접속 (LOGIN 응답의 chatting_server_info).
	/// 채널 채팅 알림을 받아 StorageUser.allChatList 에 넣는다. (ChatView.UpdateAllChat 이 읽는다)
	/// </summary>
	public sealed class ChatNetHandler_Clone : NetHandler
	{
		/// <summary> 채팅창을 보지 않는 동안 온 길드 채팅 수 (GameNetHandler_Clone 가 올리고 ChatView 가 보여준다) </summary>
		public int newChatCount = 0;

		private ChatNetHandler_Clone()
		{
		}

		public void ResetNewChatCount()
		{
			newChatCount = 0;
		}

		protected override void OnInitialize()
		{
			_netHandlerType = NetHandlerType.Chat;
		}

		protected override void OnLoginServer(ResponseDelegate loginCallBack)
		{
			Request request = new Request();
			request.user_id = _chatting_serverInfo.user_id;
			request.auth_id = _chatting_serverInfo.auth_id;

			Send(C2S_Command.CHATTING_LOGIN, request, loginCallBack, false, EncryptionMode.kNone);
		}

		protected override bool OnChildProcessReceivedMessage(int rmiID, Response msg)
		{
			switch (rmiID)
			{
				case (int)S2C_Command.NOTIFY_CHANNEL_CHAT:
					ChatData chatData = new ChatData(msg.chat_msg, false);
					GSingleton<StorageUser>.instance.allChatList[chatData.chatId] = chatData;
					return true;

				case (int)C2S_Command.CHATTING_LOGIN:
					if (msg.error_code == 0)
						_isServerLogin = true;
					break;
			}
			return false;
		}

		protected override void OnReconnectServer()
		{
			Debug.Log("ChatNetHandler> Reconnecting");
			DisconnectServer();
			ConnectServer(_serverLoginResponse);
		}
	}
}
