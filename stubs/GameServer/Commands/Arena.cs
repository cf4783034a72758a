// Stand-in servers, commands of the arena's start: the match asked on the game server (SearchPopup) is answered with
// the arena server and a duel id, the client logs into the arena server with them (ArenaNetHandler_Clone).
// The duel itself (opponent, loading, turns) is in PvP.cs: the login hands the opponent over (NOTIFY_OPPONENT_INFO).
// A friend's duel waits for the friend's answer (FriendlyMatch).
namespace GameServer
{
	using creatures;

	static class ArenaCommands
	{
		[Command(ServerKind.Game, C2S_Command.REQUEST_MATCH)]
		static void RequestMatch(Call call)
		{
			Account account = call.Account;
			// a duel costs 103_InitCost battleCostBp (PvPViewMain's check); a friend's duel asks none
			int bp = call.Request.friendly_match ? 0 : Tables.Int("103_InitCost", 1, "battleCostBp", 0);
			if (account.MyInfo.battle_point < bp)
			{
				call.Fail(ErrorCode.kInsufficientBattlePoint);
				return;
			}
			account.MyInfo.battle_point -= bp;

			int duelId = account.Get("last_duel_id", 0) + 1;
			account.Set("last_duel_id", duelId);
			account.Set("matching_duel_id", duelId);

			call.Response.arena_server_info = LoginCommands.ServerInfo(call, ServerKind.Arena);
			call.Response.arena_server_info.duel_id = duelId;
			if (call.Request.friendly_match)
			{
				FriendlyMatch(call, duelId);
			}
		}

		/// <summary>
		/// a duel asked of a friend (user_id): answered at once, then the friend's answer follows: an online friend
		/// accepts (a message of REQUEST_MATCH's id with the arena server; the duel is against him), an offline one
		/// refuses (NOTIFY_START_MATCHING_FRIEND)
		/// </summary>
		static void FriendlyMatch(Call call, int duelId)
		{
			Response accept = call.Response;
			call.Response = new Response();
			call.AnswerNow();
			OtherUser friend = Users.Find(call.Account, call.Request.user_id);
			if (friend == null || !friend.is_online)
			{
				call.Session.Send((int)S2C_Command.NOTIFY_START_MATCHING_FRIEND, new Response());
				return;
			}
			call.Account.Set("friendly_duel", new[] { duelId, friend.user_id });
			call.Session.Send((int)C2S_Command.REQUEST_MATCH, accept);
		}

		[Command(ServerKind.Game, C2S_Command.CANCEL_MATCHING)]
		static void CancelMatching(Call call)
		{
			call.Account.Set("matching_duel_id", 0);
			call.AnswerNow();
			call.Session.Send((int)S2C_Command.NOTIFY_CANCEL_MATCHING, new Response());
		}

		[Command(ServerKind.Arena, C2S_Command.ARENA_LOGIN)]
		static void ArenaLogin(Call call)
		{
			Request.ArenaLoginInfo login = call.Request.arena_login_info;
			if (login == null || login.user_id != call.Account.UserId)
			{
				call.Fail(ErrorCode.kWrongAuthInfo);
				return;
			}
			if (login.duel_id != call.Account.Get("matching_duel_id", 0))
			{
				call.Fail(ErrorCode.kInvalidDuelID);
				return;
			}
			call.Session.IsLoggedIn = true;
			call.Session.DuelId = login.duel_id;
			PvPCommands.StartDuel(call);
		}
	}
}
