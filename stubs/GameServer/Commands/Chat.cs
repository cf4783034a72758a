// Stand-in servers, commands of the chat: the chat server's login, and CHAT sent to the game server, which goes out
// as NOTIFY_CHANNEL_CHAT to the chat connections (channel and gem chat) or NOTIFY_CHAT to the game connections
// (guild chat, for a guild member).
namespace GameServer
{
	using creatures;

	static class ChatCommands
	{
		[Command(ServerKind.Chat, C2S_Command.CHATTING_LOGIN)]
		static void ChattingLogin(Call call)
		{
			LoginCommands.CheckLogin(call, call.Request.user_id, call.Request.auth_id);
		}

		[Command(ServerKind.Game, C2S_Command.CHAT)]
		static void Chat(Call call)
		{
			Account account = call.Account;
			Response.MyInfo info = account.MyInfo;
			if (string.IsNullOrEmpty(call.Request.chat_ment))
			{
				call.Fail(ErrorCode.kFieldMissing);
				return;
			}

			if (call.Request.chat_type == Request.ChatType.GUILD_CHAT && info.guild_id <= 0)
			{
				call.Fail(ErrorCode.kNotBelongGuild);
				return;
			}
			if (call.Request.chat_type == Request.ChatType.GEM_CHAT)
			{
				int cost = Tables.Int("103_InitCost", 1, "overChatGem", 0);
				if (info.gem < cost)
				{
					call.Fail(ErrorCode.kInsufficientGem);
					return;
				}
				info.gem -= cost;
				call.Response.server_gem = info.gem;
			}

			long chatId = account.Get("last_chat_id", 0L) + 1;
			account.Set("last_chat_id", chatId);

			Response push = new Response();
			push.chat_msg = new Response.ChatMessage();
			push.chat_msg.chat_id = chatId;
			push.chat_msg.writer_id = account.UserId;
			push.chat_msg.writer_name = info.nickname ?? string.Empty;
			push.chat_msg.written_time = 0;     // seconds ago
			push.chat_msg.ment = call.Request.chat_ment;
			push.chat_msg.league = info.league;
			push.chat_msg.leader_creature_data_id = LeaderCreatureDataId(account);

			call.AnswerNow();
			if (call.Request.chat_type == Request.ChatType.GUILD_CHAT)
			{
				call.Server.Push(ServerKind.Game, S2C_Command.NOTIFY_SEND_GUILD_MESSAGE, push);
			}
			else
			{
				call.Server.Push(ServerKind.Chat, S2C_Command.NOTIFY_CHANNEL_CHAT, push);
			}
		}

		/// <summary> the data id of the selected deck's leader, 0 for none </summary>
		static int LeaderCreatureDataId(Account account)
		{
			Response.MyInfo info = account.MyInfo;
			if (info.decks == null)
			{
				return 0;
			}
			Response.Deck deck = info.decks.Find(d => d.deck_id == info.selected_deck_id);
			if (deck == null)
			{
				return 0;
			}
			Creature leader = account.State.creature_list.Find(c => c.creature_id == deck.creature1_id);
			return (leader != null) ? leader.creature_data_id : 0;
		}
	}
}
