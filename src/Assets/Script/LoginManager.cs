using creatures;

namespace Creatures
{
	/// <summary>
	/// 로그인 진행: 로그인 서버 (CREATE_USER) LOGIN → 게임 서버 SERVER_LOGIN → 컨텐츠 씬으로.
	/// LOGIN 응답 이후는 재접속(GameNetHandler_Clone.ReconnectLoginServer)과 같은 과정을 쓴다.
	/// </summary>
	public static class LoginManager
	{
		// 타이틀 씬이 넣어 준다 (TitleSceneUI.GoToContentsScene)
		public static EventDelegate.Callback _callbackGoToCotentsScene;

		/// <summary>
		/// AccountInfo 의 계정으로 로그인. isCreateAccount 면 계정을 만들고 로그인한다.
		/// </summary>
		public static void Login(bool isCreateAccount)
		{
			LoginNetHandlder_Clone loginNetHandler = NetSingleton<LoginNetHandlder_Clone>.instance;

			// 이관 팝업이 로그인 없이 접속해 둔 연결은 끊고 다시 접속한다.
			loginNetHandler.DisconnectServer();

			if (isCreateAccount)
			{
				loginNetHandler.ConnectWithCreateAccount(ResponseLogin);
			}
			else
			{
				loginNetHandler.ConnectServer(ResponseLogin);
			}
		}

		static void ResponseLogin(Response msg)
		{
			NetSingleton<GameNetHandler_Clone>.instance.LoginGameServer(msg, ResponseGameServerLogin);
		}

		static void ResponseGameServerLogin(Response msg)
		{
			if (_callbackGoToCotentsScene != null)
			{
				_callbackGoToCotentsScene();
			}
		}
	}
}
