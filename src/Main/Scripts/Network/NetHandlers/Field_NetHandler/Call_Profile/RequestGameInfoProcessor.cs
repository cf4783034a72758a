/*
 * Loads the player's game state from the server before a scene change, one command at a time. Each
 * request class sends its own command through the RequestGameInfo base. Its CallbackFunc copies
 * the reply into shared singletons such as StorageUser, StorageDungeon and DirectionFlags.
 * RequestGameInfoProcessor, a MonoBehaviour, fills a queue in a fixed order, and a coroutine sends
 * each request only after the previous one's reply has arrived. After each reply,
 * CheckExitCondition may choose the next scene and drop the remaining requests. Once the queue is
 * empty, saved dungeon data can redirect to the story dungeon, new marks may be loaded, game data
 * is saved and isCompleteProcess turns true.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using creatures;
using NorreNor;

namespace Creatures
{
	/// <summary>
	/// Rebuilds three lists from the reply: hot-time regions, active event regions and PvP hot-time
	/// events. Each list is cleared first, so an empty list in the reply leaves an empty list in
	/// storage.
	/// </summary>
	public class RequsetEventRegions : RequestGameInfo
	{
		public RequsetEventRegions(RequestGameInfoProcessor requestProcessor)
			: base(C2S_Command.GET_EVENT_REGIONS, RequestGameInfo.REQUEST_TARGET.GAME, requestProcessor)
		{
		}

		public override void CallbackFunc(Response msg)
		{
			StorageDungeon.instance.hotTimeEventList.Clear();
			for (int i = 0; i < msg.hottime_event_list.Count; i++)
			{
				EventRegion addEventRegion = new EventRegion();
				addEventRegion.regionIndex = msg.hottime_event_list[i].region_index;
				addEventRegion.apBonus = msg.hottime_event_list[i].action_point_bonus;
				addEventRegion.expBonus = msg.hottime_event_list[i].exp_bonus;
				addEventRegion.goldBonus = msg.hottime_event_list[i].gold_bonus;
				addEventRegion.dropBonus = msg.hottime_event_list[i].drop_bonus;
				addEventRegion.startTime = msg.hottime_event_list[i].start_time;
				addEventRegion.endTime = msg.hottime_event_list[i].end_time;
				addEventRegion.crystalBonus = msg.hottime_event_list[i].crystal_bonus;
				StorageDungeon.instance.hotTimeEventList.Add(addEventRegion);
			}

			StorageDungeon.instance.activeEventRegionList.Clear();
			for (int i = 0; i < msg.active_event_regions.Count; i++)
			{
				EventRegion addEventRegion = new EventRegion();
				addEventRegion.regionIndex = msg.active_event_regions[i].region_index;
				addEventRegion.apBonus = msg.active_event_regions[i].action_point_bonus;
				addEventRegion.expBonus = msg.active_event_regions[i].exp_bonus;
				addEventRegion.goldBonus = msg.active_event_regions[i].gold_bonus;
				addEventRegion.dropBonus = msg.active_event_regions[i].drop_bonus;
				addEventRegion.startTime = msg.active_event_regions[i].start_time;
				addEventRegion.endTime = msg.active_event_regions[i].end_time;
				addEventRegion.crystalBonus = msg.active_event_regions[i].crystal_bonus;
				StorageDungeon.instance.activeEventRegionList.Add(addEventRegion);
			}

			StorageDungeon.instance.pvpHotTimeEventList.Clear();
			for (int i = 0; i < msg.pvp_event_list.Count; i++)
			{
				PvPHotTimeEvent addHotTime = new PvPHotTimeEvent();
				addHotTime.ladderBonus = msg.pvp_event_list[i].ladder_bonus;
				addHotTime.goldBonus = msg.pvp_event_list[i].gold_bonus;
				addHotTime.cpBonus = msg.pvp_event_list[i].creature_point_bonus;
				addHotTime.bpBonus = msg.pvp_event_list[i].battle_point_bonus;
				// PvP start and end times are cast to int here, while region times are copied as
				// they come.
				addHotTime.startTime = (int)msg.pvp_event_list[i].start_time;
				addHotTime.endTime = (int)msg.pvp_event_list[i].end_time;
				addHotTime.isActive = msg.pvp_event_list[i].active;
				StorageDungeon.instance.pvpHotTimeEventList.Add(addHotTime);
			}
		}
	}

	public class RequestGetWelcomeRewardInfo : RequestGameInfo
	{

		public RequestGetWelcomeRewardInfo(RequestGameInfoProcessor requestProcessor)
			: base(C2S_Command.GET_WELCOME_REWARD_INFO, RequestGameInfo.REQUEST_TARGET.GAME, requestProcessor)
		{
		}

		/// <summary>
		/// isReceivedAllRewards starts true and turns false if any received flag is false, so an
		/// empty flag list counts as all received. For example, flags [true, false, true] give
		/// false, and on the day's first login the welcome popup flag becomes true.
		/// </summary>
		public override void CallbackFunc(Response msg)
		{
			StorageUser.instance.welcome_reward_days = msg.welcome_reward_days;
			StorageUser.instance.welcome_reward_receiveFlagList.Clear();
			StorageUser.instance.welcome_reward_receiveFlagList.AddRange(msg.received_welcome_rewards);
			StorageUser.instance.isReceivedAllRewards = true;

			for (int i = 0; i < StorageUser.instance.welcome_reward_receiveFlagList.Count; i++)
			{
				if (StorageUser.instance.welcome_reward_receiveFlagList[i] == false)
				{
					StorageUser.instance.isReceivedAllRewards = false;
				}
			}

			// The welcome popup is flagged only on the day's first login while a reward is still
			// unclaimed; in every other case it is cleared.
			if (StorageUser.instance.isTodayFirstLogin)
			{
				if (StorageUser.instance.isReceivedAllRewards)
				{
					DirectionFlags.instance.isNewUserWelcomePopup = false;
				}
				else
				{
					DirectionFlags.instance.isNewUserWelcomePopup = true;
				}
			}
			else
			{
				DirectionFlags.instance.isNewUserWelcomePopup = false;
			}
		}
	}

	// upgradeplus 이벤트 정보 얻어오기
	public class RequsetUpgradePlusBonusEvent : RequestGameInfo
	{
		public RequsetUpgradePlusBonusEvent(RequestGameInfoProcessor requestProcessor)
			: base(C2S_Command.GET_UPGRADE_PLUS_EVENT_LIST, RequestGameInfo.REQUEST_TARGET.GAME, requestProcessor)
		{
		}

		/// <summary>
		/// The whole bonus event list is replaced by the reply's list.
		/// </summary>
		public override void CallbackFunc(Response msg)
		{
			StorageUser.instance.upgradePlusBonusEventList.Clear();
			StorageUser.instance.upgradePlusBonusEventList.AddRange(msg.upgrade_plus_bonus_event_list);
		}
	}

	public class RequsetNewMark : RequestGameInfo
	{
		public RequsetNewMark(RequestGameInfoProcessor requestProcessor)
			: base(C2S_Command.GET_NEW_MARK_LIST, RequestGameInfo.REQUEST_TARGET.GAME, requestProcessor)
		{
		}

		public override void CallbackFunc(Response msg)
		{
			StorageUser.instance.SetNewMarkInfo(msg);
		}
	}

	public class RequestContentsOnOff : RequestGameInfo
	{
		public RequestContentsOnOff(RequestGameInfoProcessor requestProcessor)
			: base(C2S_Command.GET_CONTENTS_CONTROL, RequestGameInfo.REQUEST_TARGET.GAME, requestProcessor)
		{
		}

		/// <summary>
		/// After the content switches are applied, SceneLoader._isOneTimeRequest is set to true.
		/// </summary>
		public override void CallbackFunc(Response msg)
		{
			StorageUser.instance.contentsOnOff.SetContentsOnOff(msg.contents_control);			
			SceneLoader._isOneTimeRequest = true;
		}
	}

	public class RequestCreatureCollection : RequestGameInfo
	{
		public RequestCreatureCollection(RequestGameInfoProcessor requestProcessor)
			: base(C2S_Command.GET_CREATURE_BOOK, RequestGameInfo.REQUEST_TARGET.GAME, requestProcessor)
		{
		}

		/// <summary>
		/// Keeps the raw book list and also passes it to creatureBookData, so the two stay in step.
		/// </summary>
		public override void CallbackFunc(Response msg)
		{
			StorageUser.instance.creatureBookList = msg.creature_book;
			StorageUser.instance.creatureBookData.SetCreatureBookData(msg.creature_book);
		}
	}

	public class RequestItemCollection : RequestGameInfo
	{
		public RequestItemCollection(RequestGameInfoProcessor requestProcessor)
			: base(C2S_Command.GET_ITEM_BOOK, RequestGameInfo.REQUEST_TARGET.GAME, requestProcessor)
		{
		}

		public override void CallbackFunc(Response msg)
		{
			StorageUser.instance.itemBookList = msg.item_book;
			StorageUser.instance.itemBookData.SetItemBookData(msg.item_book);
		}
	}

	public class RequestAttainmentPackage : RequestGameInfo
	{
		public RequestAttainmentPackage(RequestGameInfoProcessor requestProcessor)
			: base(C2S_Command.GET_ACHIEVE_PACKAGE, RequestGameInfo.REQUEST_TARGET.GAME, requestProcessor)
		{
		}

		/// <summary>
		/// Reloads the creature book as RequestCreatureCollection does, then splits the bought
		/// packages by type.
		/// </summary>
		public override void CallbackFunc(Response msg)
		{
			StorageUser.instance.creatureBookList = msg.creature_book;
			StorageUser.instance.creatureBookData.SetCreatureBookData(msg.creature_book);

			StorageUser.instance.rankupPackageDataList.Clear();
			StorageUser.instance.adventurePackageDataList.Clear();
			// package_type 1 goes to the rankup list and 2 to the adventure list; any other type
			// is dropped. For example, types [1, 3, 2] give one rankup entry and one adventure
			// entry.
			for (int i = 0; i < msg.buy_package_info.Count; i++)
			{
				if (msg.buy_package_info[i].package_type == 1)
				{
					StorageUser.instance.rankupPackageDataList.Add(msg.buy_package_info[i]);			
				}
				else if (msg.buy_package_info[i].package_type == 2)
				{
					StorageUser.instance.adventurePackageDataList.Add(msg.buy_package_info[i]);			
				}			
			}

			// Outside the editor, on the PG or MJ market platform, this reply also starts the
			// LoginBoxSDK user login.
			if (!Application.isEditor)
			{
				if (CreaturesConfig.MarketPlatform == MarketPlatform.PG || CreaturesConfig.MarketPlatform == MarketPlatform.MJ)
				{
					LoginBoxSDK.instance.UserLogin();
				}
			}
		}
	}

	public class RequestGetMainQuestProgress : RequestGameInfo
	{
		public RequestGetMainQuestProgress(RequestGameInfoProcessor requestProcessor)
			: base(C2S_Command.GET_MAIN_QUEST_PROGRESS, RequestGameInfo.REQUEST_TARGET.GAME, requestProcessor)
		{
		}

		public override void CallbackFunc(Response msg)
		{
			StorageUser.instance.SetGuideMisstionState(msg);
		}
	}

	public class RequestGetDailyRetentionRewardInfo : RequestGameInfo
	{
		public RequestGetDailyRetentionRewardInfo(RequestGameInfoProcessor requestProcessor)
			: base(C2S_Command.GET_DAILY_RETENTION_REWARD_INFO, RequestGameInfo.REQUEST_TARGET.GAME, requestProcessor)
		{
		}

		public override void CallbackFunc(Response msg)
		{
			StorageUser.instance.isDailyRetentionRewards = msg.enable_daily_retention_rewards;
			StorageUser.instance.isReceivedDailyRetentionRewards = msg.received_daily_retention_rewards;
		}
	}

	public class RequestGetRubyKingRewardInfo : RequestGameInfo
	{
		public RequestGetRubyKingRewardInfo(RequestGameInfoProcessor requestProcessor)
			: base(C2S_Command.GET_RUBY_KING_EVENT_REWARD_INFO, RequestGameInfo.REQUEST_TARGET.GAME, requestProcessor)
		{
		}

		public override void CallbackFunc(Response msg)
		{
			// The reward list is replaced, and the event window times are stored with it.
			StorageUser.instance.rubyKingRewardDataList.Clear();
			StorageUser.instance.rubyKingRewardDataList.AddRange(msg.ruby_king_reward_list);
			StorageUser.instance.rubyKingEvent_StartTime = msg.ruby_king_event_start_time;
			StorageUser.instance.rubyKingEvent_EndTime = msg.ruby_king_event_end_time;
		}
	}

	public class RequestGetMyGuildInfo : RequestGameInfo
	{
		public RequestGetMyGuildInfo(RequestGameInfoProcessor requestProcessor)
			: base(C2S_Command.GET_MY_GUILD_INFO, RequestGameInfo.REQUEST_TARGET.GAME, requestProcessor)
		{
		}

		public override void CallbackFunc(Response msg)
		{
			StorageUser.instance.SetGuildData(msg.my_guild_info);
		}
	}

	public class RequestGameInfoProcessor : MonoBehaviour
	{
		/// <summary>
		/// First in, first out, so the enqueue order in StartProcess is the order in which commands
		/// are sent.
		/// </summary>
		Queue<RequestGameInfo> _requestGameInfoQueue = new Queue<RequestGameInfo>();
		/// <summary>
		/// Write-only from outside; read in CheckExitCondition when the GET_MY_INFO reply arrives.
		/// </summary>
		bool _isMyInfoEmpty = false;

		/// <summary>
		/// Read only on the GET_MY_INFO path when the previous scene was Title.
		/// </summary>
		bool _isReconnectArena = false;
		bool _isJoinGuild = false;
		/// <summary>
		/// Becomes true only at the very end of ProcessingCoroutine; callers poll isCompleteProcess
		/// to know when loading can proceed.
		/// </summary>
		bool _isCompleteProcess = false;	// 마지막 응답과 다음 씬 결정까지 끝났는지

		public Queue<RequestGameInfo> requestGameInfoQueue
		{
			get { return _requestGameInfoQueue; }
		}

		public bool isMyInfoEmpty
		{
			set { _isMyInfoEmpty = value; }
		}

		public bool isReconnectArena
		{
			get { return _isReconnectArena; }
			set { _isReconnectArena = value; }
		}

		public bool isJoinGuild
		{
			get { return _isJoinGuild; }
			set { _isJoinGuild = value; }
		}

		public bool isCompleteProcess
		{
			get { return _isCompleteProcess; }
		}

		/// <summary>
		/// Going from Prologue to Dungeon, or from Contents to Dungeon, enqueues nothing. The
		/// coroutine then handles whatever is already queued, possibly nothing, and goes straight
		/// to the final steps.
		/// </summary>
		public void StartProcess(EventDelegate.Callback updateLoadingProgressFunc)
		{
			if (SceneChanger.curScene == SceneList.Prologue && SceneChanger.nextScene == SceneList.Dungeon)
			{
				StartCoroutine(ProcessingCoroutine());
			}
			else if (SceneChanger.preScene == SceneList.Contents && SceneChanger.nextScene == SceneList.Dungeon)
			{
				StartCoroutine(ProcessingCoroutine());
			}
			else
			{
				// GET_MY_INFO is queued first so that CheckExitCondition can cancel every later
				// request when the player has no data.
				_requestGameInfoQueue.Enqueue(new RequestGetMyInfo(this));
				_requestGameInfoQueue.Enqueue(new RequestCreatureList(this));
				_requestGameInfoQueue.Enqueue(new RequestItemList(this));
				_requestGameInfoQueue.Enqueue(new RequsetEventRegions(this));
				_requestGameInfoQueue.Enqueue(new RequestGetWelcomeRewardInfo(this));
				_requestGameInfoQueue.Enqueue(new RequsetUpgradePlusBonusEvent(this));
				_requestGameInfoQueue.Enqueue(new RequsetNewMark(this));
				_requestGameInfoQueue.Enqueue(new RequestGetMainQuestProgress(this));
				_requestGameInfoQueue.Enqueue(new RequestGetDailyRetentionRewardInfo(this));
				_requestGameInfoQueue.Enqueue(new RequestContentsOnOff(this));
				_requestGameInfoQueue.Enqueue(new RequestCreatureCollection(this));
				_requestGameInfoQueue.Enqueue(new RequestItemCollection(this));
				_requestGameInfoQueue.Enqueue(new RequestAttainmentPackage(this));
				_requestGameInfoQueue.Enqueue(new RequestGetRubyKingRewardInfo(this));
				_requestGameInfoQueue.Enqueue(new RequestGetMyGuildInfo(this));
				
				StartCoroutine(ProcessingCoroutine());
			}
		}

		IEnumerator ProcessingCoroutine()
		{
			RequestGameInfo currnetRequestGameInfo = null;

			while (_requestGameInfoQueue.Count > 0)
			{
				currnetRequestGameInfo = _requestGameInfoQueue.Dequeue();
				// One request is in flight at a time. If isReceived is never set, the coroutine
				// waits indefinitely and isCompleteProcess stays false.
				currnetRequestGameInfo.Request();

				while (currnetRequestGameInfo.isReceived == false)
				{
					yield return null;
				}
				// This can clear the queue, which ends the loop after the current request.
				CheckExitCondition(currnetRequestGameInfo.command);

				// Waits one extra frame before the next request is sent.
				yield return null;
			}

			// Saved dungeon data sends the player to the story dungeon, overriding whatever scene
			// CheckExitCondition chose.
			if (StorageDungeon.instance.IsHaveSaveData())
			{
				StorageDungeon.instance.dungeonProcessorType = DungeonProcessorType.StoryDungeon;
				SceneChanger.nextScene = SceneList.Dungeon;
			}

			// New marks are loaded from storage only when this is not the day's first login.
			if (StorageUser.instance.isTodayFirstLogin == false)
			{
				NewMarkInfo.instance.Load();
			}

			// Saving happens before isCompleteProcess is set, so callers see completion only after
			// the save call.
			UserSaveGameData.instance.Save();
			_isCompleteProcess = true;
		}

		/// <summary>
		/// Only the GET_MY_INFO reply changes anything here; every other command leaves the queue
		/// and scene as they are.
		/// </summary>
		public void CheckExitCondition(C2S_Command currnetcommand)
		{
			switch (currnetcommand)
			{
				case C2S_Command.GET_MY_INFO:
					// For a player with no data, the next scene follows tutorial progress.
					// CreatureCreate done means Contents plus a chat connection, CombatBigboss
					// done means Create, and otherwise the tutorial dungeon.
					if (_isMyInfoEmpty)
					{
						if (StorageScenario.instance.IsCompletedTutorial(TutorialNo.CreatureCreate))
						{
							SceneChanger.nextScene = SceneList.Contents;

							NetSingleton<ChatNetHandler_Clone>.instance.ConnectServer(null);
						}
						else if (StorageScenario.instance.IsCompletedTutorial(TutorialNo.CombatBigboss))
						{
							SceneChanger.nextScene = SceneList.Create;
						}
						else
						{
							StorageDungeon.instance.dungeonProcessorType = DungeonProcessorType.TutorialDungeon;
							SceneChanger.nextScene = SceneList.Dungeon;

							StorageDungeon storageDungeonData = StorageDungeon.instance;
							// The tutorial dungeon starts from the default region for tutorial 1,
							// then that region's start dungeon and a freshly composed random area
							// list.
							storageDungeonData.currentRegionNo = TableInitData.GetTutorialDefaultRegionNo(1);
							storageDungeonData.currentDungeonNo = TableRegion.GetStartDungeonNo(StorageDungeon.instance.currentRegionNo);

							// The old area list is cleared before it is replaced, so any other
							// holder of that list also sees it emptied.
							storageDungeonData.currentAreaList.Clear();
							storageDungeonData.currentAreaList = TableDungeon.ComposeRandomArea(storageDungeonData.currentDungeonNo);							
						}

						// Dropping the rest of the queue skips every later request for a player
						// with no data.
						_requestGameInfoQueue.Clear();
					}
					else if (SceneChanger.preScene == SceneList.Title)
					{
						// An arena reconnect from Title also drops the remaining requests, but
						// leaves the next scene unchanged here.
						if (_isReconnectArena)
						{
							_requestGameInfoQueue.Clear();
						}
					}
					break;
			}
		}
	}
}
