// Stand-in servers, commands of the login path: the login server (account creation, login, guest migration,
// maintenance and forced update) and the game server's login (SERVER_LOGIN) and migration code.
using System;
using System.Collections.Generic;
using System.Text;

namespace GameServer
{
	using creatures;

	static class LoginCommands
	{
		// every answer of the login server carries the market link: with a forced update (CreaturesConfig._isForceUpdate)
		// LoginNetHandlder_Clone opens the version-update popup on whichever answer comes first

		[Command(ServerKind.Login, C2S_Command.CREATE_USER)]
		static void CreateUser(Call call)
		{
			call.Response.url_info = MarketUrl(call);
			Request.Account info = call.Request.account_info;
			if (info != null)
			{
				call.Account.Set("sns_id", info.sns_id);
				call.Account.Set("sns_type", (int)info.sns_type);
				call.Account.Set("email", info.email);
			}
		}

		[Command(ServerKind.Login, C2S_Command.LOGIN)]
		static void Login(Call call)
		{
			Account account = call.Account;

			// under maintenance: the notice instead of the login (LoginNetHandlder_Clone shows it and quits)
			string maintenance = account.Get<string>("maintenance", null);
			if (!string.IsNullOrEmpty(maintenance))
			{
				Response notice = new Response();
				notice.server_notice = new List<Response.ServerNotice>();
				notice.server_notice.Add(new Response.ServerNotice { notice_type = Response.ServerNotice.NoticeType.MAINTENANCE, content = maintenance });
				call.Session.Send((int)S2C_Command.NOTIFY_NOTICE, notice);
				call.NoAnswer = true;
				return;
			}

			call.Response.url_info = MarketUrl(call);
			string version = account.Get<string>("protocol_version", null);
			if (!string.IsNullOrEmpty(version) && call.Request.version != version)
			{
				call.Fail(ErrorCode.kNeedUpdate);
				return;
			}

			account.AuthId = Guid.NewGuid().ToString("N");
			call.Response.server_info = ServerInfo(call, ServerKind.Game);
			call.Response.server_info.guild_id = account.MyInfo.guild_id;
			call.Response.server_info.has_user_info = !account.MyInfo.empty;
			call.Response.chatting_server_info = ServerInfo(call, ServerKind.Chat);
			call.Response.server_notice = account.State.server_notice;
			call.Response.option_view = account.State.option_view;
		}

		static string MarketUrl(Call call)
		{
			return call.Account.Get("market_url", string.Empty);
		}

		/// <summary> where a server of this stand-in is, for the account's login </summary>
		public static Response.ServerInfo ServerInfo(Call call, ServerKind kind)
		{
			Response.ServerInfo info = new Response.ServerInfo();
			info.server_ip = "127.0.0.1";
			info.server_port = call.Server.Ports.Of(kind);
			info.user_id = call.Account.UserId;
			info.auth_id = call.Account.AuthId;
			return info;
		}

		/// <summary> the login that the game, chat and arena servers check: the user and the auth id the LOGIN gave </summary>
		public static bool CheckLogin(Call call, int userId, string authId)
		{
			if (userId != call.Account.UserId || authId != call.Account.AuthId)
			{
				call.Fail(ErrorCode.kWrongAuthInfo);
				return false;
			}
			call.Session.IsLoggedIn = true;
			return true;
		}

		[Command(ServerKind.Login, C2S_Command.VERIFY_GUEST_SERIAL)]
		static void VerifyGuestSerial(Call call)
		{
			Account account = call.Account;
			call.Response.url_info = MarketUrl(call);
			if (string.IsNullOrEmpty(account.State.guest_serial) || call.Request.guest_serial != account.State.guest_serial)
			{
				call.Fail(ErrorCode.kInvalidGuestSerial);
				return;
			}
			call.Response.guest_info = new Response.Guest();
			call.Response.guest_info.user_id = account.UserId;
			call.Response.guest_info.nickname = account.MyInfo.nickname ?? string.Empty;
			call.Response.guest_info.rank = account.MyInfo.rank;
		}

		[Command(ServerKind.Login, C2S_Command.CHANGE_GUEST)]
		static void ChangeGuest(Call call)
		{
			call.Response.url_info = MarketUrl(call);
			Request.Guest guest = call.Request.guest_info;
			if (guest == null || guest.base_user_id != call.Account.UserId)
			{
				call.Fail(ErrorCode.kInvalidUserId);
				return;
			}
			// the account now belongs to this device
			call.Account.Set("sns_id", guest.sns_id);
			call.Account.Set("sns_type", (int)Request.SnsType.GUEST);
		}

		[Command(ServerKind.Game, C2S_Command.SERVER_LOGIN)]
		static void ServerLogin(Call call)
		{
			if (!CheckLogin(call, call.Request.user_id, call.Request.auth_id))
			{
				return;
			}
			Response state = call.Account.State;
			call.Response.popup_list = state.popup_list;
			// the close-game page that KOR's back key on the main view opens (BackButtonController): the seed's paths on the
			// web side (the client reads the more-game address only as "the close page is on")
			call.Response.end_popup_more_game_url = WebUrl(call, state.end_popup_more_game_url);
			call.Response.end_popup_web_view_url = WebUrl(call, state.end_popup_web_view_url);
		}

		static string WebUrl(Call call, string path)
		{
			return string.IsNullOrEmpty(path) ? path : "http://127.0.0.1:" + call.Server.Ports.Http + "/" + path;
		}

		/// <summary> logout (option view): the game connection is no longer logged in; the client then leaves </summary>
		[Command(ServerKind.Game, C2S_Command.SNS_LOGOUT)]
		static void Logout(Call call)
		{
			call.Session.IsLoggedIn = false;
		}

		/// <summary> the guest's migration code (option view); made once, then the same </summary>
		[Command(ServerKind.Game, C2S_Command.GET_GUEST_SERIAL)]
		static void GetGuestSerial(Call call)
		{
			Response state = call.Account.State;
			if (string.IsNullOrEmpty(state.guest_serial))
			{
				const string letters = "ABCDEFGHJKLMNPQRSTUVWXYZ23456789";
				Random random = new Random();
				StringBuilder serial = new StringBuilder();
				for (int i = 0; i < 9; i++)
				{
					serial.Append(letters[random.Next(letters.Length)]);
				}
				state.guest_serial = serial.ToString();
			}
			call.Response.guest_serial = state.guest_serial;
		}
	}
}
