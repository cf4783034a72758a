// Stand-in servers, commands of the new account: INIT_USER (nickname and the starting creature picked in CreateSceneUI)
// and CLEAR_TUTORIAL (a tutorial done, with its rewards of 506_TutorialReward).
using System.Collections.Generic;

namespace GameServer
{
	using creatures;

	static class CreateCommands
	{
		[Command(ServerKind.Game, C2S_Command.INIT_USER)]
		static void InitUser(Call call)
		{
			Request.InitUser init = call.Request.init_user;
			Response.MyInfo info = call.Account.MyInfo;
			if (init == null || string.IsNullOrEmpty(init.nickname))
			{
				call.Fail(ErrorCode.kInvalidNickname);
				return;
			}
			if (!info.empty)
			{
				call.Fail(ErrorCode.kNotAbleInCurrentState);
				return;
			}

			// the pick is the order on the screen: 190_StartSetting selectCreatureNoList1..
			int creatureDataId = Tables.Int("190_StartSetting", 1, "selectCreatureNoList" + (init.selected_creature + 1));
			if (creatureDataId <= 0)
			{
				call.Fail(ErrorCode.kInvalidCreatureIndex);
				return;
			}

			info.nickname = init.nickname;
			info.empty = false;
			Creature creature = call.Account.AddCreature(creatureDataId);

			// the creature leads the selected deck
			if (info.decks == null)
			{
				info.decks = new List<Response.Deck>();
			}
			Response.Deck deck = info.decks.Find(d => d.deck_id == info.selected_deck_id);
			if (deck == null)
			{
				deck = new Response.Deck { deck_id = info.selected_deck_id };
				info.decks.Add(deck);
			}
			deck.creature1_id = creature.creature_id;
		}

		[Command(ServerKind.Game, C2S_Command.CLEAR_TUTORIAL)]
		static void ClearTutorial(Call call)
		{
			Response.MyInfo info = call.Account.MyInfo;
			int index = call.Request.tutorial_index;
			if (index <= 0 || index >= (int)Creatures.TutorialNo.Count)
			{
				call.Fail(ErrorCode.kInvalidIndex);
				return;
			}
			if (info.clear_tutorial == null)
			{
				info.clear_tutorial = new List<bool>();
			}
			while (info.clear_tutorial.Count <= index)
			{
				info.clear_tutorial.Add(false);
			}

			call.Response.rewards = new List<Response.Reward>();
			bool isFirstClear = !info.clear_tutorial[index];
			info.clear_tutorial[index] = true;
			if (!isFirstClear || call.Request.refuse_tutorial_reward)
			{
				return;
			}

			// the rewards of the tutorial's row (no = tutorial index)
			for (int i = 1; i <= 12; i++)
			{
				int type = Tables.Int("506_TutorialReward", index, "rewardTypeList" + i);
				int no = Tables.Int("506_TutorialReward", index, "rewardNoList" + i);
				int amount = Tables.Int("506_TutorialReward", index, "rewardAmountList" + i);
				if (type <= 0 || amount <= 0)
				{
					continue;
				}
				call.Response.rewards.AddRange(call.Account.Give(type, no, amount));
			}
		}
	}
}
