using creatures;
using NorreNor;

namespace Creatures
{
	/// <summary>
	/// SNS 계정 연동과 로그아웃.
	/// 연동 : 그 SNS 에 로그인해 받은 id 를 지금 게임 계정에 묶고(SNS_LOGIN) 계정 파일에 적는다.
	/// 로그아웃 : 서버에 알리고(SNS_LOGOUT) 계정 정보를 지운 뒤 처음부터 다시 시작해 다시 로그인한다.
	/// </summary>
	public static class AccountManager
	{
		public static void AccountConnect(Request.SnsType snsType)
		{
			string snsId = GetLoginSnsId(snsType);
			if (string.IsNullOrEmpty(snsId))
			{
				GlobalSystemPopup.OpenPopup(true);
				GlobalSystemPopup.SetPopup("!", creatures.ErrorCode.kNeedSnsLogin.ToString(), false);
				return;
			}

			Request req = new Request();
			req.sns_id = snsId;
			req.sns_type = snsType;
			NetSingleton<GameNetHandler_Clone>.instance.Send(C2S_Command.SNS_LOGIN, req, delegate (Response msg)
			{
				// 이미 다른 게임 계정에 묶인 SNS 계정(kExistSnsAccount) 등은 묶지 않는다
				if (null == msg || msg.error_code != 0)
				{
					return;
				}
				GSingleton<AccountInfo>.instance.WriteUserAccount(snsId, snsId, snsType);
			}, true, EncryptionMode.kNone);
		}

		public static void AccountLogOut(Request.SnsType snsType)
		{
			switch (snsType)
			{
				case Request.SnsType.PG:
					YcAccount.YcLogout();
					return;
				case Request.SnsType.MJ:
					MJAccount.MJLogout();
					return;
			}

			Request req = new Request();
			req.sns_type = snsType;
			NetSingleton<GameNetHandler_Clone>.instance.Send(C2S_Command.SNS_LOGOUT, req, delegate (Response msg)
			{
				GSingleton<AccountInfo>.instance.ClearAccountInfo();
				GSingleton<AccountInfo>.instance.DeleteAccountInfo();
				NetSingleton<GameNetHandler_Clone>.instance.ReStartGame();
			}, true, EncryptionMode.kNone);
		}

		// 그 SNS 에 로그인한 id : 이 게임이 가진 SNS 로그인은 게임 센터뿐이다 (다른 SNS 의 SDK 는 게임에 없다)
		static string GetLoginSnsId(Request.SnsType snsType)
		{
			switch (snsType)
			{
				case Request.SnsType.IOS:
					if (GameCenterManager.IsPlayerAuthenticated && null != GameCenterManager.Player)
					{
						return GameCenterManager.Player.Id;
					}
					break;
			}
			return null;
		}
	}
}
